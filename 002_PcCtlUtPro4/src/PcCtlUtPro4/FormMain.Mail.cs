using System;
using System.Windows.Forms;
using PJData;

namespace PcCtlUtPro4
{
	/// <summary>The main window's part for the mail settings and the error alert mails.</summary>
	public partial class FormMain
	{
		partial void f_InitMail()
		{
			f_AddMenuItem(mnuTools.DropDownItems, "MainMenuToolsMailSetting", mnuToolsMailSetting_Click);
			ReplyProcessed += f_SendErrorAlert;
		}

		/// <summary>
		/// The dialog edits a copy of the mail settings; its test mail goes through the data
		/// thread. On OK the copy becomes the settings and is stored.
		/// </summary>
		protected internal void mnuToolsMailSetting_Click(object sender, EventArgs e)
		{
			using (FormMailSetting form = new FormMailSetting())
			{
				form.MailSetting = m_Data.MailSetting;
				form.SendRequest = request => m_DataThread.Enqueue(request);
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					m_Data.MailSetting = form.MailSetting;
					m_Data.WriteRegistryFunc(CPcCtlUtPro4Reg.MODE_MAIL);
				}
			}
		}

		/// <summary>
		/// When a read of a projector's error status completes and shows errors that are new,
		/// one alert mail goes to the recipients.
		/// </summary>
		protected internal void f_SendErrorAlert(CDataThreadEventBase reply)
		{
			CDataThreadEventCommandCompleted completed = reply as CDataThreadEventCommandCompleted;
			if (completed == null
				|| (completed.CmdId != CThreadCommandBase.ThreadCommand.GetErrorStatus && completed.CmdId != CThreadCommandBase.ThreadCommand.AllUpdate))
			{
				return;
			}
			CProjectorDataThread thread = m_Data.f_GetProjectorData(completed.ItemID);
			if (thread == null)
			{
				return;
			}
			CDataThreadEventSMTPSend alert = m_Data.MailSetting.f_CreateAlert(thread.SettingName, thread.GetPjErrMessage(0, true));
			if (alert != null)
			{
				m_DataThread.Enqueue(alert);
			}
		}
	}
}
