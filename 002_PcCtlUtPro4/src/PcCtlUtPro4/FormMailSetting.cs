using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using CommonLib;
using SMTPThreads;

namespace PcCtlUtPro4
{
	/// <summary>
	/// Mail alert settings: edits a copy of a CMailSetting and sends a test mail.
	/// </summary>
	/// <remarks>
	/// The caller sets MailSetting and SendRequest, calls ShowDialog and, on DialogResult.OK,
	/// takes MailSetting back. The test mail goes through SendRequest (the data thread) and the
	/// dialog waits for its result with CMailSetting.SendMailProcessEndWait. The layout is made
	/// here in code; the texts come from PcCtlUtPro4Res.
	/// </remarks>
	public class FormMailSetting : FormRowDialog
	{
		private CMailSetting m_MailSetting;		// 編集中の設定(コピー)
		private Action<CDataThreadEventSMTPSend> m_SendRequest;	// データスレッドへの送信依頼

		private CheckBox chkSendEnable;
		private CheckBox chkStop;
		private TextBox edtToAddress;
		private TextBox edtComment;
		private TextBox edtSMTPServer;
		private TextBox edtPOP3Server;
		private TextBox edtUserName;
		private TextBox edtPassword;
		private TextBox edtSenderAddress;
		private ComboBox cmbAuthorityMethod;
		private Button btnTest;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// The settings being edited. Setting it takes a copy and shows it; after OK the copy holds
		/// what was entered.
		/// </summary>
		public CMailSetting MailSetting
		{
			get { return m_MailSetting; }
			set
			{
				m_MailSetting = new CMailSetting(value);
				f_ShowSetting();
			}
		}

		/// <summary>
		/// Hands a mail request to the data thread; the main window sets it. The test mail button
		/// works only when it is set.
		/// </summary>
		public Action<CDataThreadEventSMTPSend> SendRequest
		{
			get { return m_SendRequest; }
			set
			{
				m_SendRequest = value;
				btnTest.Enabled = (value != null);
			}
		}

		/// <summary>
		/// Builds the dialog, showing empty settings.
		/// </summary>
		public FormMailSetting()
			: base(130, 260)
		{
			f_InitControls();
			this.MailSetting = new CMailSetting();
			this.SendRequest = null;
		}

		/// <summary>
		/// Lays out the controls: a row per setting, then the buttons.
		/// </summary>
		private void f_InitControls()
		{
			int intY = MARGIN;
			this.SuspendLayout();
			chkSendEnable = f_AddRow(new CheckBox(), "chkSendEnable", "MailSettingSendEnable", 0, 1, ref intY);
			chkStop = f_AddRow(new CheckBox(), "chkStop", "MailSettingStop", 0, 1, ref intY);
			edtToAddress = f_AddRow(new TextBox(), "edtToAddress", "MailSettingToAddress", 0, 4, ref intY);
			edtToAddress.Multiline = true;
			edtToAddress.AcceptsReturn = true;
			edtToAddress.ScrollBars = ScrollBars.Vertical;
			edtComment = f_AddRow(new TextBox(), "edtComment", "MailSettingComment", 0, 1, ref intY);
			edtSMTPServer = f_AddRow(new TextBox(), "edtSMTPServer", "MailSettingSMTPServer", 0, 1, ref intY);
			edtSenderAddress = f_AddRow(new TextBox(), "edtSenderAddress", "MailSettingSenderAddress", 0, 1, ref intY);
			cmbAuthorityMethod = f_AddRow(new ComboBox(), "cmbAuthorityMethod", "MailSettingAuthorityMethod", 0, 1, ref intY);
			cmbAuthorityMethod.DropDownStyle = ComboBoxStyle.DropDownList;
			// In the order of CMailSetting.AuthorityMethod, so the index is the value.
			cmbAuthorityMethod.Items.AddRange(new object[] {
				m_Resources.GetString("MailSettingAuthorityNone"),
				m_Resources.GetString("MailSettingAuthorityPopBeforeSmtp"),
				m_Resources.GetString("MailSettingAuthoritySmtpAuth") });
			edtPOP3Server = f_AddRow(new TextBox(), "edtPOP3Server", "MailSettingPOP3Server", 0, 1, ref intY);
			edtUserName = f_AddRow(new TextBox(), "edtUserName", "MailSettingUserName", 0, 1, ref intY);
			edtPassword = f_AddRow(new TextBox(), "edtPassword", "MailSettingPassword", 0, 1, ref intY);
			edtPassword.UseSystemPasswordChar = true;

			intY += MARGIN;
			btnTest = f_AddButton("btnTest", "MailSettingButtonTest", MARGIN, intY, 130);
			btnTest.Click += new EventHandler(this.btnTest_Click);
			f_FinishLayout(out btnOK, "MailSettingButtonOK", out btnCancel, "MailSettingButtonCancel", intY, "MailSettingWindowTitle");
			btnOK.Click += new EventHandler(this.btnOK_Click);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the settings being edited in the controls.
		/// </summary>
		private void f_ShowSetting()
		{
			chkSendEnable.Checked = m_MailSetting.IsSendEnable;
			chkStop.Checked = m_MailSetting.Stop;
			edtToAddress.Lines = (string[])m_MailSetting.ToAddress.ToArray(typeof(string));
			edtComment.Text = m_MailSetting.Comment;
			edtSMTPServer.Text = m_MailSetting.SMTPServer;
			edtPOP3Server.Text = m_MailSetting.POP3Server;
			edtUserName.Text = m_MailSetting.UserName;
			edtPassword.Text = m_MailSetting.Password;
			edtSenderAddress.Text = m_MailSetting.SenderAddress;
			int intMethod = m_MailSetting.nAuthorityMethod;
			cmbAuthorityMethod.SelectedIndex = (intMethod >= 0 && intMethod < cmbAuthorityMethod.Items.Count) ? intMethod : 0;
		}

		/// <summary>
		/// Writes what the controls hold into a setting: one recipient per non-empty line.
		/// </summary>
		private void f_ReadSetting(CMailSetting setting)
		{
			setting.IsSendEnable = chkSendEnable.Checked;
			setting.Stop = chkStop.Checked;
			ArrayList aryToAddress = new ArrayList();
			foreach (string strLine in edtToAddress.Lines)
			{
				if (strLine.Trim().Length > 0)
				{
					aryToAddress.Add(strLine.Trim());
				}
			}
			setting.ToAddress = aryToAddress;
			setting.Comment = edtComment.Text;
			setting.SMTPServer = edtSMTPServer.Text.Trim();
			setting.POP3Server = edtPOP3Server.Text.Trim();
			setting.UserName = edtUserName.Text;
			setting.Password = edtPassword.Text;
			setting.SenderAddress = edtSenderAddress.Text.Trim();
			setting.nAuthorityMethod = cmbAuthorityMethod.SelectedIndex;
		}

		/// <summary>
		/// btnOK_Clickイベント: keeps what was entered.
		/// </summary>
		private void btnOK_Click(Object sender, EventArgs e)
		{
			f_ReadSetting(m_MailSetting);
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// btnTest_Clickイベント: sends a test mail with what is entered now and shows its result.
		/// </summary>
		private void btnTest_Click(Object sender, EventArgs e)
		{
			CMailSetting objSetting = new CMailSetting(m_MailSetting);
			f_ReadSetting(objSetting);
			CDataThreadEventSMTPSend evt = new CDataThreadEventSMTPSend();
			evt.ThreadEvent = CDataThreadEventBase.DataThreadEvent.SMTPSend;
			evt.MailSetting = objSetting;
			evt.Subject = m_Resources.GetString("MailTestSubject");
			evt.Body = m_Resources.GetString("MailTestBody") + "\r\n\r\n" + objSetting.Comment;
			// Before the send is queued, so a result that comes at once is kept for the wait.
			objSetting.ProcessEndHanler(SMTP_RESULT.SR_EXECUTING);
			m_SendRequest(evt);
			objSetting.SendMailProcessEndWait();
		}
	}
}
