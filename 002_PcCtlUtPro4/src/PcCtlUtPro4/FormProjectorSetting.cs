using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CommonLib;
using PJData;

namespace PcCtlUtPro4
{
	/// <summary>
	/// One projector's registration: setting name, comment, LAN (host name or IP address, port)
	/// or serial (COM port, baud rate) connection, and the enabled switch.
	/// </summary>
	/// <remarks>
	/// The caller sets ProjectorData (the dialog takes a copy), calls ShowDialog and, on
	/// DialogResult.OK, takes ProjectorData back. The layout is made here in code; the texts come
	/// from PcCtlUtPro4Res.
	/// </remarks>
	public class FormProjectorSetting : Form
	{
		private const int LABEL_WIDTH = 190;		// 項目名の幅
		private const int EDIT_WIDTH = 220;		// 入力欄の幅
		private const int ROW_HEIGHT = 22;		// 1行の高さ
		private const int MARGIN = 12;			// 余白
		private const int INDENT = 20;			// 接続先の字下げ
		private const int DEFAULT_LANPORT = 7142;	// LANポートの既定値
		/// <summary>The serial speed: the user list keeps none and reads serial entries back at this one.</summary>
		private const string SERIAL_BAUDRATE = "38400";

		private CResourceAccess m_Resources;	// リソース管理クラス
		private CProjectorData m_ProjectorData;	// 編集中の設定(コピー)

		private TextBox edtSettingName;
		private TextBox edtComment;
		private RadioButton rdoLAN;
		private TextBox edtAddress;
		private NumericUpDown nudPort;
		private RadioButton rdoSerial;
		private ComboBox cmbComPort;
		private ComboBox cmbBaudRate;
		private CheckBox chkEnabled;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// The projector being edited. Setting it takes a copy of its connection, names and
		/// enabled switch and shows them; after OK the copy holds what was entered.
		/// </summary>
		public CProjectorData ProjectorData
		{
			get { return m_ProjectorData; }
			set
			{
				m_ProjectorData = value.CopyConnection();
				m_ProjectorData.CheckEnabled = value.CheckEnabled;
				f_ShowData();
			}
		}

		/// <summary>
		/// Builds the dialog, showing a new LAN projector.
		/// </summary>
		public FormProjectorSetting()
		{
			m_Resources = new CResourceAccess("PcCtlUtPro4Res");
			f_InitControls();
			CProjectorData data = new CProjectorData();
			data.ConnectName = "";
			data.SettingName = "";
			data.Comment = "";
			this.ProjectorData = data;
		}

		/// <summary>
		/// Lays out the controls: the names, the LAN and serial connections, the switch, then
		/// the buttons.
		/// </summary>
		private void f_InitControls()
		{
			int intY = MARGIN;
			this.SuspendLayout();
			edtSettingName = f_AddRow(new TextBox(), "edtSettingName", "ProjectorSettingSettingName", 0, ref intY);
			edtSettingName.MaxLength = CPcCtlUtPro4Data.MAX_SETTINGNAMELENGTH;
			edtComment = f_AddRow(new TextBox(), "edtComment", "ProjectorSettingComment", 0, ref intY);
			edtComment.MaxLength = CPcCtlUtPro4Data.MAX_COMMENTLENGTH;
			rdoLAN = f_AddRow(new RadioButton(), "rdoLAN", "ProjectorSettingLAN", 0, ref intY);
			edtAddress = f_AddRow(new TextBox(), "edtAddress", "ProjectorSettingAddress", INDENT, ref intY);
			edtAddress.MaxLength = CPcCtlUtPro4Data.MAX_HOSTNAMELENGTH;
			nudPort = f_AddRow(new NumericUpDown(), "nudPort", "ProjectorSettingPort", INDENT, ref intY);
			nudPort.Maximum = 65535;
			rdoSerial = f_AddRow(new RadioButton(), "rdoSerial", "ProjectorSettingSerial", 0, ref intY);
			cmbComPort = f_AddRow(new ComboBox(), "cmbComPort", "ProjectorSettingComPort", INDENT, ref intY);
			cmbComPort.DropDownStyle = ComboBoxStyle.DropDownList;
			for (int i = 1; i <= CPcCtlUtPro4Data.MAX_COMPORTNUM; i++)
			{
				cmbComPort.Items.Add(string.Format("COM{0}", i));
			}
			cmbBaudRate = f_AddRow(new ComboBox(), "cmbBaudRate", "ProjectorSettingBaudRate", INDENT, ref intY);
			cmbBaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbBaudRate.Items.Add(SERIAL_BAUDRATE);
			cmbBaudRate.SelectedIndex = 0;
			chkEnabled = f_AddRow(new CheckBox(), "chkEnabled", "ProjectorSettingEnabled", 0, ref intY);
			rdoLAN.CheckedChanged += (s, e) => f_EnableConnection();

			int intWidth = MARGIN + LABEL_WIDTH + EDIT_WIDTH + MARGIN;
			intY += MARGIN;
			btnCancel = f_AddButton("btnCancel", "MainButtonCancel", intWidth - MARGIN - 80, intY);
			btnOK = f_AddButton("btnOK", "ProjectorSettingButtonOK", intWidth - MARGIN - 166, intY);
			btnOK.Click += new EventHandler(this.btnOK_Click);
			btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(intWidth, intY + btnOK.Height + MARGIN);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = m_Resources.GetString("ProjectorSettingWindowTitle");
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Adds a control with its caption: a radio button or check box takes the caption itself
		/// and the whole width, any other control gets a label on its left.
		/// </summary>
		/// <param name="intIndent">how far the row is moved right</param>
		private T f_AddRow<T>(T ctl, string strName, string strKey, int intIndent, ref int intY) where T : Control
		{
			ctl.Name = strName;
			if (ctl is ButtonBase)
			{
				ctl.Text = m_Resources.GetString(strKey);
				ctl.SetBounds(MARGIN + intIndent, intY, LABEL_WIDTH + EDIT_WIDTH - intIndent, ROW_HEIGHT);
			}
			else
			{
				Label lbl = new Label();
				lbl.Name = "lbl" + strName.Substring(3);
				lbl.Text = m_Resources.GetString(strKey);
				lbl.SetBounds(MARGIN + intIndent, intY + 3, LABEL_WIDTH - intIndent - 6, ROW_HEIGHT);
				this.Controls.Add(lbl);
				ctl.SetBounds(MARGIN + LABEL_WIDTH, intY, EDIT_WIDTH, ROW_HEIGHT);
			}
			this.Controls.Add(ctl);
			intY += ROW_HEIGHT + 6;
			return ctl;
		}

		/// <summary>
		/// Adds a button at the given place.
		/// </summary>
		private Button f_AddButton(string strName, string strKey, int intX, int intY)
		{
			Button btn = new Button();
			btn.Name = strName;
			btn.Text = m_Resources.GetString(strKey);
			btn.SetBounds(intX, intY, 80, 26);
			this.Controls.Add(btn);
			return btn;
		}

		/// <summary>
		/// Only the chosen connection's fields can be edited.
		/// </summary>
		private void f_EnableConnection()
		{
			edtAddress.Enabled = nudPort.Enabled = rdoLAN.Checked;
			cmbComPort.Enabled = cmbBaudRate.Enabled = !rdoLAN.Checked;
		}

		/// <summary>
		/// Shows the projector being edited in the controls; the other connection shows its
		/// defaults.
		/// </summary>
		private void f_ShowData()
		{
			bool blnLAN = (m_ProjectorData.ConnectType == PelviNex.DeviceType.LAN);
			edtSettingName.Text = m_ProjectorData.SettingName;
			edtComment.Text = m_ProjectorData.Comment;
			rdoLAN.Checked = blnLAN;
			rdoSerial.Checked = !blnLAN;
			edtAddress.Text = blnLAN ? m_ProjectorData.ConnectName : "";
			int intPort;
			nudPort.Value = (blnLAN && int.TryParse(m_ProjectorData.ConnectNumber, out intPort)) ? intPort : DEFAULT_LANPORT;
			cmbComPort.SelectedIndex = Math.Max(0, cmbComPort.Items.IndexOf(blnLAN ? "" : m_ProjectorData.ConnectName));
			chkEnabled.Checked = m_ProjectorData.CheckEnabled;
			f_EnableConnection();
		}

		/// <summary>
		/// btnOK_Clickイベント: keeps what was entered. A LAN address must be an IP address
		/// (CProjectorData.f_IPAdrrCheck) or a host name; digits and dots alone are taken as an
		/// IP address.
		/// </summary>
		private void btnOK_Click(Object sender, EventArgs e)
		{
			string strAddress = edtAddress.Text.Trim();
			CProjectorData.TYPE_LAN typeLAN = CProjectorData.TYPE_LAN.IP;
			if (rdoLAN.Checked && !CProjectorData.f_IPAdrrCheck(strAddress, typeLAN))
			{
				typeLAN = CProjectorData.TYPE_LAN.HOST;
				if (strAddress.All(c => char.IsDigit(c) || c == '.') || Uri.CheckHostName(strAddress) != UriHostNameType.Dns)
				{
					MessageBox.Show(this, m_Resources.GetString("MsgInvalidAddress"), m_Resources.GetString("PcCtlUtPro4MsgTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					edtAddress.Focus();
					return;
				}
			}
			m_ProjectorData.SettingName = edtSettingName.Text.Trim();
			m_ProjectorData.Comment = edtComment.Text;
			if (rdoLAN.Checked)
			{
				m_ProjectorData.ConnectType = PelviNex.DeviceType.LAN;
				m_ProjectorData.LanType = typeLAN;
				m_ProjectorData.ConnectName = strAddress;
				m_ProjectorData.ConnectNumber = nudPort.Value.ToString();
			}
			else
			{
				m_ProjectorData.ConnectType = PelviNex.DeviceType.SERIAL;
				m_ProjectorData.ConnectName = (string)cmbComPort.SelectedItem;
				m_ProjectorData.ConnectNumber = (string)cmbBaudRate.SelectedItem;
			}
			m_ProjectorData.CheckEnabled = chkEnabled.Checked;
			this.DialogResult = DialogResult.OK;
		}
	}
}
