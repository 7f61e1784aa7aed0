using CommonLib;
using System;
using System.Windows.Forms;
using System.Data.Common;
using System.Data;
using System.Diagnostics;		//	Debug
using System.Threading;
using System.Net.Sockets;
using System.Text;
using System.Collections;
using System.Configuration;				//	Configfurationクラスを持つ
using System.Xml;						//	XMLDocumentクラスを持つ
using SMTPThreads;
namespace PcCtlUtPro4
{
	/// <summary>
	/// CMailSetting の概要の説明です。
	/// </summary>
	public class CMailSetting : IDisposable
	{
		/// <summary>
		/// Values of nAuthorityMethod: how the sender authenticates before sending.
		/// </summary>
		public enum AuthorityMethod
		{
			NONE = 0,
			POP_BEFORE_SMTP,
			SMTP_AUTH,
		}

		/// <summary>
		/// Resource strings used for the result message and the message box title.
		/// </summary>
		public CResourceAccess		m_Resources;
		//送信させるか
		protected bool		m_blnSendEnable;
		//送信停止中か
		protected bool		m_blnStop;
		//宛先アドレスコレクションオブジェクト
		protected ArrayList	m_aryToAddress;
		//プルーフ送信用のコメント
		protected string		m_strComment;
		//メール送信サーバ
		protected string		m_strSMTPServer;
		//メール受信サーバ
		protected string		m_strPOP3Server;

		//POP before SMTP追加
		//ユーザ名
		protected string m_strUserName;
		//パスワード
		protected string m_strPassword;
		//送信元
		protected string m_strSenderAddress;
		//認証方式
		protected int m_nAuthorityMethod;

		//送信処理実行結果
		protected static SMTP_RESULT m_ExecStatus;

		// public accessor methods.
		public bool Stop
		{ 
			get { return m_blnStop; } 
			set { m_blnStop = value; } 
		}

		public bool IsSendEnable
		{ 
			get { return m_blnSendEnable; } 
			set { m_blnSendEnable = value; }
		}
		public ArrayList ToAddress
		{ 
			get { return m_aryToAddress; } 
			set { m_aryToAddress = value; }
		}
		public string Comment
		{ 
			get { return m_strComment; } 
			set { m_strComment = value; }
		}
		public string SMTPServer
		{ 
			get { return m_strSMTPServer; } 
			set { m_strSMTPServer = value; }
		}
		public string POP3Server
		{ 
			get { return m_strPOP3Server; } 
			set { m_strPOP3Server = value; }
		}

		//POP before SMTP追加
		//ユーザ名
		public string UserName
		{ 
			get { return m_strUserName; } 
			set { m_strUserName = value; }
		}
		//パスワード
		public string Password
		{ 
			get { return m_strPassword; } 
			set { m_strPassword = value; }
		}
		//送信元
		public string SenderAddress
		{ 
			get { return m_strSenderAddress; } 
			set { m_strSenderAddress = value; }
		}
		//認証方式
		public int nAuthorityMethod
		{ 
			get { return m_nAuthorityMethod; } 
			set { m_nAuthorityMethod = value; }
		}

	
		/// <summary>
		/// CMailSetting コンストラクタです。
		/// </summary>
		public CMailSetting(CMailSetting setting)
		{
            m_Resources = new CResourceAccess("PcCtlUtPro4Res");
			this.m_aryToAddress = new ArrayList();
			// A null address list in the source throws here; an empty one just leaves the copy
			// empty.
			if(setting.m_aryToAddress.Count != 0)
			{
				IEnumerator e = setting.m_aryToAddress.GetEnumerator();
				while(e.MoveNext())
				{
					String wk = (String)e.Current;
					m_aryToAddress.Add(wk);
				}
			}
			this.m_blnSendEnable = setting.m_blnSendEnable;
			this.m_blnStop = setting.m_blnStop;
			this.m_strComment = setting.m_strComment;
			this.m_strPassword = setting.m_strPassword;
			this.m_strSenderAddress = setting.m_strSenderAddress;
			this.m_strSMTPServer = setting.m_strSMTPServer;
			this.m_strPOP3Server = setting.m_strPOP3Server;
			this.m_strUserName = setting.m_strUserName;
			this.m_nAuthorityMethod = setting.m_nAuthorityMethod;
		}
		/// <summary>
		/// CMailSetting コンストラクタです。
		/// </summary>
		public CMailSetting()
		{
			this.m_Resources = new CResourceAccess("PcCtlUtPro4Res");
            m_aryToAddress = new ArrayList();
		}



		// Use C# destructor syntax for finalization code.
		~CMailSetting ()
		{
			// Simply call Dispose(false).
			Dispose (false);
		}
		// Implement IDisposable.
		public void Dispose ()
		{
			Dispose (true);
			// Take yourself off the Finalization queue 
			// to prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (disposing)
			{
				// Release disposable objects used by this instance.
				if(m_aryToAddress != null)
				{
					if (m_aryToAddress is IDisposable)
					{
						((IDisposable) m_aryToAddress).Dispose ();
					}
				}
			}
			// Release unmanaged resources. If disposing is false, 
			// only the following code is executed. 
		}

		/// <summary>
		/// Composes the alert mail for a projector whose error status has gained errors: one mail
		/// to the recipients with the projector's setting name, the text of each new error on a
		/// line of its own, and the comment. The main window hands the result to the data thread.
		/// </summary>
		/// <param name="settingName">the projector's setting name</param>
		/// <param name="remarks">the new errors only, as the projector thread reports them
		/// (GetPjErrMessage(0, true))</param>
		/// <returns>the mail request, or null when sending is off or stopped or no error is
		/// new</returns>
		public CDataThreadEventSMTPSend f_CreateAlert(string settingName, PJData.CPJErrorStatusList remarks)
		{
			if (!m_blnSendEnable || m_blnStop || remarks.ErrorsList.Count == 0)
			{
				return null;
			}
			StringBuilder sbBody = new StringBuilder(String.Format(m_Resources.GetString("MailAlertBody"), settingName));
			sbBody.Append("\r\n\r\n");
			foreach (PJData.CPJErrorStatus objError in remarks.ErrorsList)
			{
				sbBody.Append(objError.ErrorString).Append("\r\n");
			}
			sbBody.Append("\r\n").Append(m_strComment);
			CDataThreadEventSMTPSend evt = new CDataThreadEventSMTPSend();
			evt.ThreadEvent = CDataThreadEventBase.DataThreadEvent.SMTPSend;
			// The sender reads its own copy, so a later change of the settings leaves a queued mail alone.
			evt.MailSetting = new CMailSetting(this);
			evt.Subject = String.Format(m_Resources.GetString("MailAlertSubject"), settingName);
			evt.Body = sbBody.ToString();
			return evt;
		}

		/// <summary>
		/// Called by the sending side when it finishes; storing any value other than SR_EXECUTING
		/// releases the wait loop.
		/// </summary>
		public	void ProcessEndHanler(SMTP_RESULT evt)
		{
			m_ExecStatus = evt;
			Debug.Print("CMailSetting::ProcessEndHanler:{0}",evt);
		}

		/// <summary>
		/// Blocks the calling thread, polling every 100 ms, until ProcessEndHanler stores a final
		/// result, then shows a message for it. There is no timeout, so if the handler is never
		/// called the wait never ends. The caller stores SR_EXECUTING through ProcessEndHanler
		/// before it queues the send, so a result that comes before this call is kept.
		/// </summary>
		public void SendMailProcessEndWait()
		{
			Cursor.Current = Cursors.WaitCursor;
			while (m_ExecStatus == SMTP_RESULT.SR_EXECUTING)
			{
				Thread.Sleep(100);
			}
			Cursor.Current = Cursors.Default;
			string strMsg;
			//メッセージ文字列の作成
			switch(m_ExecStatus)
			{
				case SMTP_RESULT.SR_COMPLETED:
					strMsg = m_Resources.GetString("SMTPMsgCompleted");
					break;
				// Unreachable after the loop, yet kept so an executing state would show the
				// generic error text.
				case SMTP_RESULT.SR_EXECUTING:
					strMsg = m_Resources.GetString("SMTPMsgError");
					break;
				case SMTP_RESULT.SR_INVALIDSETTING:
					strMsg = m_Resources.GetString("SMTPMsgInvalidSetting");
					break;
				case SMTP_RESULT.SR_FAILED:
					strMsg = m_Resources.GetString("SMTPMsgFailed");
					break;
				case SMTP_RESULT.SR_ARGNULL:
					strMsg = m_Resources.GetString("SMTPMsgArgNull");
					break;
				case SMTP_RESULT.SR_ARGOUTOFRANGE:
					strMsg = m_Resources.GetString("SMTPMsgArgOutOfRange");
					break;
				case SMTP_RESULT.SR_INVALIDOPERATION:
					strMsg = m_Resources.GetString("SMTPMsgInvalidOperation");
					break;
				case SMTP_RESULT.SR_SMTPEXCEPTION:
					strMsg = m_Resources.GetString("SMTPMsgSmtpException");
					break;
				case SMTP_RESULT.SR_FAILEDRECIPIENT:
					strMsg = m_Resources.GetString("SMTPMsgFaildRecipient");
					break;
				case SMTP_RESULT.SR_POP3_NOT_OK:
					strMsg = m_Resources.GetString("SMTPMsgPop3NG");
					break;
				case SMTP_RESULT.SR_POP3_NOT_FOUND:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotFound");
					break;
				case SMTP_RESULT.SR_POP3_NOT_CONNECT:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotConnect");
					break;
				case SMTP_RESULT.SR_POP3_NOT_USERNAME:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotUserName");
					break;
				case SMTP_RESULT.SR_POP3_NOT_PASSWORD:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotPassword");
					break;
				case SMTP_RESULT.SR_POP3_NOT_LOGIN:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotLogin");
					break;
				case SMTP_RESULT.SR_POP3_NOT_WRITE:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotWrite");
					break;
				case SMTP_RESULT.SR_POP3_NOT_READ:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotRead");
					break;
				case SMTP_RESULT.SR_POP3_NOT_TCP:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotTcp");
					break;
				case SMTP_RESULT.SR_POP3_NOT_QUIT:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotQuit");
					break;
				case SMTP_RESULT.SR_POP3_NOT_SOCKET:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotSocket");
					break;
				case SMTP_RESULT.SR_POP3_NOT_RESPONSE:
					strMsg = m_Resources.GetString("SMTPMsgPop3NotResponse");
					break;
				default :
					strMsg = m_Resources.GetString("SMTPMsgError");
					break;
			}
			MessageBoxIcon icon;

			// Every result other than SR_COMPLETED, including unknown ones, is reported with the
			// error icon.
			if (m_ExecStatus != SMTP_RESULT.SR_COMPLETED)
			{
				icon = MessageBoxIcon.Error;
			}
			else
			{
				icon = MessageBoxIcon.Information;
			}
			MessageBox.Show(strMsg, m_Resources.GetString("PcCtlUtPro4MsgTitle"),MessageBoxButtons.OK,icon);
		}
	}
}
