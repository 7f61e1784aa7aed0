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
	public class FormProjectorSetting : FormRowDialog
	{
		private const int INDENT = 20;			// 接続先の字下げ
		private const int DEFAULT_LANPORT = 7142;	// LANポートの既定値
		/// <summary>The serial speed: the user list keeps none and reads serial entries back at this one.</summary>
		private const string SERIAL_BAUDRATE = "38400";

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
			: base(190, 220)
		{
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
			edtSettingName = f_AddRow(new TextBox(), "edtSettingName", "ProjectorSettingSettingName", 0, 1, ref intY);
			edtSettingName.MaxLength = CPcCtlUtPro4Data.MAX_SETTINGNAMELENGTH;
			edtComment = f_AddRow(new TextBox(), "edtComment", "ProjectorSettingComment", 0, 1, ref intY);
			edtComment.MaxLength = CPcCtlUtPro4Data.MAX_COMMENTLENGTH;
			rdoLAN = f_AddRow(new RadioButton(), "rdoLAN", "ProjectorSettingLAN", 0, 1, ref intY);
			edtAddress = f_AddRow(new TextBox(), "edtAddress", "ProjectorSettingAddress", INDENT, 1, ref intY);
			edtAddress.MaxLength = CPcCtlUtPro4Data.MAX_HOSTNAMELENGTH;
			nudPort = f_AddRow(new NumericUpDown(), "nudPort", "ProjectorSettingPort", INDENT, 1, ref intY);
			nudPort.Maximum = 65535;
			rdoSerial = f_AddRow(new RadioButton(), "rdoSerial", "ProjectorSettingSerial", 0, 1, ref intY);
			cmbComPort = f_AddRow(new ComboBox(), "cmbComPort", "ProjectorSettingComPort", INDENT, 1, ref intY);
			cmbComPort.DropDownStyle = ComboBoxStyle.DropDownList;
			for (int i = 1; i <= CPcCtlUtPro4Data.MAX_COMPORTNUM; i++)
			{
				cmbComPort.Items.Add(string.Format("COM{0}", i));
			}
			cmbBaudRate = f_AddRow(new ComboBox(), "cmbBaudRate", "ProjectorSettingBaudRate", INDENT, 1, ref intY);
			cmbBaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbBaudRate.Items.Add(SERIAL_BAUDRATE);
			cmbBaudRate.SelectedIndex = 0;
			chkEnabled = f_AddRow(new CheckBox(), "chkEnabled", "ProjectorSettingEnabled", 0, 1, ref intY);
			rdoLAN.CheckedChanged += (s, e) => f_EnableConnection();

			intY += MARGIN;
			f_FinishLayout(out btnOK, "ProjectorSettingButtonOK", out btnCancel, "MainButtonCancel", intY, "ProjectorSettingWindowTitle");
			btnOK.Click += new EventHandler(this.btnOK_Click);
			this.ResumeLayout(false);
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
