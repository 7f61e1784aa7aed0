using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using CommonLib;
using PJData;

namespace PcCtlUtPro4
{
	/// <summary>
	/// Setup window of one projector: lens shutter, lens control (zoom, focus, shifts), lamp
	/// set-ups and keystone.
	/// </summary>
	/// <remarks>
	/// CSetupFormManager sets ProjectorData, ID, lsvPjList and the request events before it shows
	/// the window. Every request names the projector by ID. A lamp or keystone change is followed
	/// by a setup-options read, and the window waits until the host reports that read with
	/// f_CompleteGetSetup; it then shows what was read. The lens buttons act while pressed: a
	/// press sends a free-run, the release a stop. The layout is made here in code; the texts
	/// come from PcCtlUtPro4Res.
	/// </remarks>
	public class FormSetup : Form
	{
		/// <summary>Reads the lamp set-ups and keystones (CDataThreadEventGetSetupOptions).</summary>
		public delegate void GetSetupRequestDelegate(int intID);
		/// <summary>intControl: LENS_SHUTTER_ID (CDataThreadEventSetLensShutter).</summary>
		public delegate void SetLensShutterDelegate(int intID, int intControl);
		/// <summary>intControl: LENS_CTRL_ID; intDirection: LENS_CTRL_SUBID (CDataThreadEventSetLensControl).</summary>
		public delegate void SetLensControlDelegate(int intID, int intControl, int intDirection);
		/// <summary>arrArgs: CSetupOptionsArgs of kind EXSTUP_LAMP holding a LAMP_SETUP_PARAMETER (CDataThreadEventSetLampSetups).</summary>
		public delegate void SetLampModesDelegate(int intID, ArrayList arrArgs);
		/// <summary>GEOMETRIC_GAIN_ID, KEYSTONE_SUBID, GAIN_ADJUST_MODE and the value (CDataThreadEventSetKeyston).</summary>
		public delegate void SetKeystonDelegate(int intID, int intGainId, int intSubNumber, int intAdjMode, short shtValue, bool blnReqAfterAdj);

		/// <summary>Empty delegates, so a request with no handler attached does nothing.</summary>
		public event GetSetupRequestDelegate OnGetSetupRequest = delegate { };
		public event SetLensShutterDelegate OnSetLensShutter = delegate { };
		public event SetLensControlDelegate OnSetLensControl = delegate { };
		public event SetLampModesDelegate OnSetLampModes = delegate { };
		public event SetKeystonDelegate OnSetKeyston = delegate { };

		private const int MARGIN = 12;			// 余白
		private const int COLUMN_WIDTH = 310;	// グループの幅
		private const int LABEL_WIDTH = 120;	// 項目名の幅
		private const int ROW_HEIGHT = 28;		// 1行の高さ
		private const int NUMERIC_MAX = 65535;	// ランプ設定値の上限(2バイト)

		protected CResourceAccess m_Resources;			// リソース管理クラス
		protected CProjectorDataThread m_ProjectorData;	// プロジェクタデータ
		protected int m_intID;							// プロジェクタＩＤ
		protected ListView m_lsvPjList;					// メイン画面のプロジェクタ一覧
		/// <summary>True from a request until the host reports the read that follows it.</summary>
		protected bool m_blnWaiting;

		protected internal GroupBox grpShutter;
		protected internal GroupBox grpLens;
		protected internal GroupBox grpLamp;
		protected internal GroupBox grpKeystone;
		protected internal Button btnShutterOpen;
		protected internal Button btnShutterClose;
		protected internal ComboBox cmbLampMode;
		protected internal NumericUpDown nudLampSelect;
		protected internal NumericUpDown nudLampInterval;
		protected internal NumericUpDown nudLampSwitchingTime;
		protected internal NumericUpDown nudLampSwitchingDay;
		protected internal Button btnLampApply;
		protected internal HScrollBar hsbKeystoneH;
		protected internal HScrollBar hsbKeystoneV;
		protected internal Label lblKeystoneHValue;
		protected internal Label lblKeystoneVValue;
		protected internal Button btnRefresh;
		protected internal Button btnClose;

		/// <summary>The projector the window works on.</summary>
		public CProjectorDataThread ProjectorData
		{
			get { return m_ProjectorData; }
			set { m_ProjectorData = value; }
		}

		/// <summary>The projector's ID, passed with every request.</summary>
		public int ID
		{
			get { return m_intID; }
			set { m_intID = value; }
		}

		/// <summary>The main window's projector list.</summary>
		public ListView lsvPjList
		{
			get { return m_lsvPjList; }
			set { m_lsvPjList = value; }
		}

		public FormSetup()
		{
			m_Resources = new CResourceAccess("PcCtlUtPro4Res");
			f_InitControls();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Resources != null)
			{
				m_Resources.Dispose();
				m_Resources = null;
			}
			base.Dispose(disposing);
		}

		#region Layout

		/// <summary>
		/// Lays out the controls: shutter and lens on the left, lamp and keystone on the right,
		/// refresh and close below.
		/// </summary>
		private void f_InitControls()
		{
			this.SuspendLayout();
			int intRightX = MARGIN * 2 + COLUMN_WIDTH;

			grpShutter = f_AddGroup("grpShutter", "SetupGroupShutter", MARGIN, MARGIN, 1);
			btnShutterOpen = f_AddButton(grpShutter, "btnShutterOpen", "SetupButtonShutterOpen", 10, 20, 90);
			btnShutterClose = f_AddButton(grpShutter, "btnShutterClose", "SetupButtonShutterClose", 110, 20, 90);
			btnShutterOpen.Click += (s, e) => OnSetLensShutter(m_intID, (int)LENS_SHUTTER_ID.OPEN);
			btnShutterClose.Click += (s, e) => OnSetLensShutter(m_intID, (int)LENS_SHUTTER_ID.CLOSE);

			grpLens = f_AddGroup("grpLens", "SetupGroupLens", MARGIN, grpShutter.Bottom + MARGIN, 4);
			f_AddLensRow("Zoom", "SetupLensZoom", LENS_CTRL_ID.ZOOM, 0);
			f_AddLensRow("Focus", "SetupLensFocus", LENS_CTRL_ID.FOCUS, 1);
			f_AddLensRow("ShiftH", "SetupLensShiftH", LENS_CTRL_ID.SHIFT_H, 2);
			f_AddLensRow("ShiftV", "SetupLensShiftV", LENS_CTRL_ID.SHIFT_V, 3);

			grpLamp = f_AddGroup("grpLamp", "SetupGroupLamp", intRightX, MARGIN, 6);
			cmbLampMode = f_AddRow(grpLamp, new ComboBox(), "cmbLampMode", "SetupLampMode", 0);
			cmbLampMode.DropDownStyle = ComboBoxStyle.DropDownList;
			nudLampSelect = f_AddRow(grpLamp, new NumericUpDown(), "nudLampSelect", "SetupLampSelect", 1);
			nudLampInterval = f_AddRow(grpLamp, new NumericUpDown(), "nudLampInterval", "SetupLampInterval", 2);
			nudLampSwitchingTime = f_AddRow(grpLamp, new NumericUpDown(), "nudLampSwitchingTime", "SetupLampSwitchingTime", 3);
			nudLampSwitchingDay = f_AddRow(grpLamp, new NumericUpDown(), "nudLampSwitchingDay", "SetupLampSwitchingDay", 4);
			foreach (NumericUpDown nud in new NumericUpDown[] { nudLampSelect, nudLampInterval, nudLampSwitchingTime, nudLampSwitchingDay })
			{
				nud.Maximum = NUMERIC_MAX;
			}
			btnLampApply = f_AddButton(grpLamp, "btnLampApply", "SetupButtonApply", COLUMN_WIDTH - 100, 20 + ROW_HEIGHT * 5, 90);
			btnLampApply.Click += new EventHandler(this.btnLampApply_Click);

			grpKeystone = f_AddGroup("grpKeystone", "SetupGroupKeystone", intRightX, grpLamp.Bottom + MARGIN, 2);
			hsbKeystoneH = f_AddKeystoneRow("H", "SetupKeystoneH", 0, out lblKeystoneHValue);
			hsbKeystoneV = f_AddKeystoneRow("V", "SetupKeystoneV", 1, out lblKeystoneVValue);

			int intWidth = MARGIN * 3 + COLUMN_WIDTH * 2;
			int intY = Math.Max(grpLens.Bottom, grpKeystone.Bottom) + MARGIN;
			btnClose = f_AddButton(this, "btnClose", "SetupButtonClose", intWidth - MARGIN - 90, intY, 90);
			btnRefresh = f_AddButton(this, "btnRefresh", "SetupButtonRefresh", intWidth - MARGIN - 186, intY, 90);
			btnRefresh.Click += (s, e) => f_GetSetup();
			btnClose.Click += (s, e) => Close();

			this.CancelButton = btnClose;
			this.ClientSize = new Size(intWidth, intY + btnClose.Height + MARGIN);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = m_Resources.GetString("SetupWindowTitle");
			this.ResumeLayout(false);
		}

		/// <summary>Adds a group box of the column's width, tall enough for intRows rows.</summary>
		private GroupBox f_AddGroup(string strName, string strKey, int intX, int intY, int intRows)
		{
			GroupBox grp = new GroupBox();
			grp.Name = strName;
			grp.Text = m_Resources.GetString(strKey);
			grp.SetBounds(intX, intY, COLUMN_WIDTH, 20 + ROW_HEIGHT * intRows + 8);
			this.Controls.Add(grp);
			return grp;
		}

		/// <summary>Adds a caption in row intRow of a group.</summary>
		private void f_AddCaption(GroupBox grp, string strKey, int intRow)
		{
			Label lbl = new Label();
			lbl.Text = m_Resources.GetString(strKey);
			lbl.SetBounds(10, 20 + ROW_HEIGHT * intRow + 4, LABEL_WIDTH - 6, ROW_HEIGHT - 6);
			grp.Controls.Add(lbl);
		}

		/// <summary>Adds a control with its caption on its left in row intRow of a group.</summary>
		private T f_AddRow<T>(GroupBox grp, T ctl, string strName, string strKey, int intRow) where T : Control
		{
			f_AddCaption(grp, strKey, intRow);
			ctl.Name = strName;
			ctl.SetBounds(10 + LABEL_WIDTH, 20 + ROW_HEIGHT * intRow, 150, ROW_HEIGHT - 4);
			grp.Controls.Add(ctl);
			return ctl;
		}

		/// <summary>Adds a button at the given place of a container.</summary>
		private Button f_AddButton(Control parent, string strName, string strKey, int intX, int intY, int intWidth)
		{
			Button btn = new Button();
			btn.Name = strName;
			btn.Text = m_Resources.GetString(strKey);
			btn.SetBounds(intX, intY, intWidth, 26);
			parent.Controls.Add(btn);
			return btn;
		}

		/// <summary>
		/// Adds a lens row: a minus and a plus button (btn&lt;name&gt;Minus, btn&lt;name&gt;Plus) whose Tag
		/// holds the LENS_CTRL_ID and the free-run LENS_CTRL_SUBID they send while pressed.
		/// </summary>
		private void f_AddLensRow(string strName, string strKey, LENS_CTRL_ID target, int intRow)
		{
			f_AddCaption(grpLens, strKey, intRow);
			Button btnMinus = f_AddButton(grpLens, "btn" + strName + "Minus", "SetupLensMinus", 10 + LABEL_WIDTH, 20 + ROW_HEIGHT * intRow, 60);
			Button btnPlus = f_AddButton(grpLens, "btn" + strName + "Plus", "SetupLensPlus", 10 + LABEL_WIDTH + 70, 20 + ROW_HEIGHT * intRow, 60);
			btnMinus.Tag = new int[] { (int)target, (int)LENS_CTRL_SUBID.MINUS_FREERUN };
			btnPlus.Tag = new int[] { (int)target, (int)LENS_CTRL_SUBID.PLUS_FREERUN };
			foreach (Button btn in new Button[] { btnMinus, btnPlus })
			{
				btn.MouseDown += new MouseEventHandler(this.btnLens_MouseDown);
				btn.MouseUp += new MouseEventHandler(this.btnLens_MouseUp);
			}
		}

		/// <summary>Adds a keystone row: caption, slider sent on release, and its value.</summary>
		private HScrollBar f_AddKeystoneRow(string strName, string strKey, int intRow, out Label lblValue)
		{
			HScrollBar hsb = f_AddRow(grpKeystone, new HScrollBar(), "hsbKeystone" + strName, strKey, intRow);
			hsb.SetBounds(hsb.Left, hsb.Top + 2, 120, 18);
			lblValue = new Label();
			lblValue.Name = "lblKeystone" + strName + "Value";
			lblValue.SetBounds(hsb.Right + 8, 20 + ROW_HEIGHT * intRow + 4, 40, ROW_HEIGHT - 6);
			grpKeystone.Controls.Add(lblValue);
			Label lbl = lblValue;
			hsb.ValueChanged += (s, e) => lbl.Text = hsb.Value.ToString();
			hsb.MouseCaptureChanged += new EventHandler(this.hsbKeystone_MouseCaptureChanged);
			hsb.KeyUp += (s, e) => f_SetKeystone(hsb);
			return hsb;
		}

		#endregion

		#region Events

		/// <summary>
		/// The modes the profile knows, in LAMP_MODE order so that the index is the value; then
		/// the first read.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			CProfile prof = m_ProjectorData.CurrentProfile;
			cmbLampMode.Items.Add(m_Resources.GetString("SetupLampModeNormal"));
			cmbLampMode.Items.Add(m_Resources.GetString("SetupLampModeEco"));
			if (prof != null && prof.UseMultipleEcoMode)
			{
				cmbLampMode.Items.Add(m_Resources.GetString("SetupLampModeEco1"));
				cmbLampMode.Items.Add(m_Resources.GetString("SetupLampModeEco2"));
			}
			f_UpdateParam();
			f_GetSetup();
		}

		/// <summary>A lens button pressed: the lens runs in the button's direction.</summary>
		protected internal void btnLens_MouseDown(object sender, MouseEventArgs e)
		{
			int[] intTag = (int[])((Control)sender).Tag;
			if (e.Button == MouseButtons.Left)
			{
				OnSetLensControl(m_intID, intTag[0], intTag[1]);
			}
		}

		/// <summary>A lens button released: the lens stops.</summary>
		protected internal void btnLens_MouseUp(object sender, MouseEventArgs e)
		{
			int[] intTag = (int[])((Control)sender).Tag;
			if (e.Button == MouseButtons.Left)
			{
				OnSetLensControl(m_intID, intTag[0], (int)LENS_CTRL_SUBID.STOP);
			}
		}

		/// <summary>
		/// Capture changes when the slider is taken and when it is let go; only the release
		/// sends, so a drag makes one request.
		/// </summary>
		protected internal void hsbKeystone_MouseCaptureChanged(object sender, EventArgs e)
		{
			HScrollBar hsb = (HScrollBar)sender;
			if (!hsb.Capture)
			{
				f_SetKeystone(hsb);
			}
		}

		/// <summary>
		/// Sends the lamp settings the profile allows, then reads them back.
		/// </summary>
		protected internal void btnLampApply_Click(object sender, EventArgs e)
		{
			// Mono's up-down box can leave typed text out of Value until the focus moves on to
			// another box: the values sent are the ones the boxes show.
			foreach (NumericUpDown nud in new NumericUpDown[] { nudLampSelect, nudLampInterval, nudLampSwitchingTime, nudLampSwitchingDay })
			{
				int intShown;
				if (int.TryParse(nud.Text, out intShown))
				{
					f_SetNumeric(nud, intShown);
				}
			}
			ArrayList arrArgs = new ArrayList();
			if (cmbLampMode.Enabled && cmbLampMode.SelectedIndex >= 0)
			{
				f_AddLampArg(arrArgs, LAMP_SETUP_ID.MODE, cmbLampMode.SelectedIndex);
			}
			if (nudLampSelect.Enabled)
			{
				f_AddLampArg(arrArgs, LAMP_SETUP_ID.SELECT, (int)nudLampSelect.Value);
				f_AddLampArg(arrArgs, LAMP_SETUP_ID.INTERVAL_MODE, (int)nudLampInterval.Value);
				f_AddLampArg(arrArgs, LAMP_SETUP_ID.SWITCHING_TIME, (int)nudLampSwitchingTime.Value);
				f_AddLampArg(arrArgs, LAMP_SETUP_ID.SWITCHING_DAY, (int)nudLampSwitchingDay.Value);
			}
			if (arrArgs.Count == 0)
			{
				return;
			}
			f_WaitingControl(true);
			OnSetLampModes(m_intID, arrArgs);
			OnGetSetupRequest(m_intID);
		}

		#endregion

		#region Requests and results

		/// <summary>Reads the lamp set-ups and keystones; the window waits for the result.</summary>
		private void f_GetSetup()
		{
			f_WaitingControl(true);
			OnGetSetupRequest(m_intID);
		}

		private static void f_AddLampArg(ArrayList arrArgs, LAMP_SETUP_ID id, int intValue)
		{
			CSetupOptionsArgs args = new CSetupOptionsArgs();
			args.Kind = CSetupArgsKind.SAK_LAMP;
			args.Param = new LAMP_SETUP_PARAMETER { Id = id, Value = intValue };
			arrArgs.Add(args);
		}

		/// <summary>
		/// Sends a keystone slider's value when it differs from the projector's, then reads back.
		/// </summary>
		private void f_SetKeystone(HScrollBar hsb)
		{
			bool blnH = (hsb == hsbKeystoneH);
			GAIN_INFO2 gain = blnH ? m_ProjectorData.KeystoneH : m_ProjectorData.KeystoneV;
			if (m_blnWaiting || hsb.Value == gain.CurrentVal)
			{
				return;
			}
			f_WaitingControl(true);
			OnSetKeyston(m_intID, (int)GEOMETRIC_GAIN_ID.KEYSTONE, (int)(blnH ? KEYSTONE_SUBID.HORIZONTAL : KEYSTONE_SUBID.VERTICAL),
				(int)CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE, (short)hsb.Value, false);
			OnGetSetupRequest(m_intID);
		}

		/// <summary>
		/// The host reports a finished setup-options read of projector dataID (errsts: it
		/// failed). For this window's projector the wait ends, and a good read is shown.
		/// </summary>
		public void f_CompleteGetSetup(int dataID, bool errsts)
		{
			if (dataID != m_intID)
			{
				return;
			}
			f_WaitingControl(false);
			if (!errsts)
			{
				f_UpdateParam();
			}
		}

		/// <summary>Shows the projector's last read values.</summary>
		private void f_UpdateParam()
		{
			this.Text = m_Resources.GetString("SetupWindowTitle") + " - " + m_ProjectorData.SettingName;
			int intMode = (int)m_ProjectorData.LampMode;
			cmbLampMode.SelectedIndex = (intMode < cmbLampMode.Items.Count) ? intMode : -1;
			f_SetNumeric(nudLampSelect, m_ProjectorData.LampSelect);
			f_SetNumeric(nudLampInterval, m_ProjectorData.LampIntervalMode);
			f_SetNumeric(nudLampSwitchingTime, m_ProjectorData.LampSwitchingTime);
			f_SetNumeric(nudLampSwitchingDay, m_ProjectorData.LampSwitchingDay);
			f_ShowKeystone(hsbKeystoneH, lblKeystoneHValue, m_ProjectorData.KeystoneH);
			f_ShowKeystone(hsbKeystoneV, lblKeystoneVValue, m_ProjectorData.KeystoneV);
			f_SetControlEnabled();
		}

		private static void f_SetNumeric(NumericUpDown nud, int intValue)
		{
			nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, intValue));
		}

		/// <summary>
		/// Sets a slider to a keystone's range and value. The range's top is reachable only when
		/// Maximum takes LargeChange - 1 more. An unread keystone (empty range) shows "---".
		/// </summary>
		private static void f_ShowKeystone(HScrollBar hsb, Label lblValue, GAIN_INFO2 gain)
		{
			if (gain.MaxVal <= gain.MinVal)
			{
				lblValue.Text = CProjectorDataThread.NO_VALUE;
				return;
			}
			hsb.LargeChange = Math.Max((int)gain.LargeChange, 1);
			hsb.SmallChange = Math.Max((int)gain.SmallChange, 1);
			hsb.Minimum = gain.MinVal;
			hsb.Maximum = gain.MaxVal + hsb.LargeChange - 1;
			hsb.Value = Math.Max(gain.MinVal, Math.Min(gain.MaxVal, gain.CurrentVal));
			lblValue.Text = hsb.Value.ToString();
		}

		/// <summary>Wait cursor and disabled requests while a read is outstanding.</summary>
		private void f_WaitingControl(bool blnWaiting)
		{
			m_blnWaiting = blnWaiting;
			this.Cursor = blnWaiting ? Cursors.WaitCursor : Cursors.Default;
			f_SetControlEnabled();
		}

		/// <summary>
		/// Without lens control in the profile list (the projector thread then refuses the lens,
		/// lamp set-up and keystone commands) every section is disabled. The lamp mode needs the
		/// profile's ReqLampMode; lamp select, interval and switching need a second lamp
		/// (ReqRemainingLamp2Time). A keystone is adjustable once its range is read.
		/// </summary>
		private void f_SetControlEnabled()
		{
			CProfileList list = m_ProjectorData.Profiles;
			CProfile prof = m_ProjectorData.CurrentProfile;
			bool blnLensCtrl = (list == null || list.IsLensCtrl);
			grpShutter.Enabled = grpLens.Enabled = grpLamp.Enabled = grpKeystone.Enabled = blnLensCtrl;
			cmbLampMode.Enabled = (prof == null || prof.ReqLampMode);
			nudLampSelect.Enabled = nudLampInterval.Enabled = nudLampSwitchingTime.Enabled = nudLampSwitchingDay.Enabled
				= (prof == null || prof.ReqRemainingLamp2TimeEnabled);
			btnLampApply.Enabled = !m_blnWaiting && (cmbLampMode.Enabled || nudLampSelect.Enabled);
			hsbKeystoneH.Enabled = !m_blnWaiting && m_ProjectorData.KeystoneH.MaxVal > m_ProjectorData.KeystoneH.MinVal;
			hsbKeystoneV.Enabled = !m_blnWaiting && m_ProjectorData.KeystoneV.MaxVal > m_ProjectorData.KeystoneV.MinVal;
			btnRefresh.Enabled = !m_blnWaiting;
		}

		#endregion
	}
}
