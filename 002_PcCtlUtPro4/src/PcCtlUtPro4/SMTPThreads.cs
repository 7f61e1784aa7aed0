/*
 * Sends mail on a dedicated worker thread that starts in the CSMTPSendThread constructor. Callers
 * hand in command objects through EnqueCommand, which puts them on a synchronized queue and sets a
 * manual-reset event to wake the worker. The worker dequeues items one at a time. A SMTPSend
 * command goes to SMTPSendProc, which builds the message, optionally does POP-before-SMTP or SMTP
 * AUTH, sends it, and raises ProcessEndEvent with a result code on the worker thread. Any other
 * command, ThreadAbort or Dispose stops the loop.
 */
using System;
using System.Threading;
using System.Collections;
using System.Net;
using System.Net.Mail;
using System.Diagnostics;
using System.Text;

namespace PcCtlUtPro4
{
	/// <summary>
	/// スレッド通知イベント処理(パラメータ継承元用)
	/// </summary>
	public class CSMTPSendThreadEventBase
	{
		/// <summary>
		/// メール送信イベント
		/// </summary>
		public enum SMTPSendThreadEvent		 // Command
		{
			/// <summary>
			/// メール送信
			/// </summary>
			SMTPSend = 0,
			/// <summary>
			/// 中断
			/// </summary>
			Abort = 1
		};

		/// <summary>
		///  スレッド通知イベント
		/// </summary>
		protected SMTPSendThreadEvent m_ThreadEvent;		// Command

		/// <summary>
		///  スレッド通知イベント
		/// </summary>
		public SMTPSendThreadEvent ThreadEvent
		{
			// The worker checks this value on every dequeued item. SMTPSend is handed to
			// SMTPSendProc, and any other value ends the worker loop.
			get { return m_ThreadEvent; }
			set { m_ThreadEvent = value; }
		}
	}

	/// <summary>
	/// メール送信イベントパラメータクラス
	/// </summary>
	/// <remarks>
	/// 継承: SMTPSendThreadEventBase<br></br>
	/// 特記事項: なし
	/// </remarks>
	public class CSMTPSendThreadEventSMTPSend
		: CSMTPSendThreadEventBase
	{
		/// <summary>
		/// These fields are read by SMTPSendProc on the worker thread after the object is dequeued,
		/// and they are not locked.
		/// </summary>
		protected CMailSetting m_MailSetting;	// メール設定
		protected string m_strSubject;			// 件名
		protected string m_strBody;				// 本文

		/// <summary>
		/// メール設定
		/// </summary>
		public CMailSetting MailSetting
		{
			get { return m_MailSetting; }
			set { m_MailSetting = value; }
		}

		/// <summary>
		/// 件名
		/// </summary>
		public string Subject
		{
			get { return m_strSubject; }
			set { m_strSubject = value; }
		}

		/// <summary>
		/// 本文
		/// </summary>
		public string Body
		{
			get { return m_strBody;	}
			set { m_strBody = value; }
		}
	}

	/// <summary>
	/// SMTP送信スレッド処理クラス
	/// </summary>
	/// <remarks>
	/// 継承: なし<br></br>
	/// 特記事項: なし
	/// </remarks>
	public class CSMTPSendThread
		: IDisposable
	{
		/// <summary>
		/// コマンドキューオブジェクト
		/// </summary>
		/// <value>CSMTPSendThreadEventBase <br></br></value>
		/// <remarks>
		/// CSMTPSendThreadEventBaseの継承オブジェクトを格納する。<br></br>
		/// 特記事項: なし<br></br>
		/// </remarks>
		private Queue m_ThreadEventQueue;

		/// <summary>
		/// コマンドキューオブジェクト(同期オブジェクト)
		/// </summary>
		/// <value>CSMTPSendThreadEventBase <br></br></value>
		/// <remarks>
		/// CSMTPSendThreadEventBaseの継承オブジェクトを格納する。<br></br>
		/// 特記事項: なし<br></br>
		/// </remarks>
		private Queue m_ThreadEventQueueSync;

		/// <summary>
		/// 処理スレッド
		/// </summary>
		/// <value>Thread <br></br></value>
		/// <remarks>
		///  処理スレッドを格納する。<br></br>
		/// 特記事項: なし<br></br>
		/// </remarks>
		private Thread m_WorkThread;

		/// <summary>
		/// スレッド待機イベント
		/// </summary>
		/// <value>ManualResetEvent <br></br></value>
		/// <remarks>
		/// 特記事項: なし<br></br>
		/// </remarks>
		private ManualResetEvent m_ThreadWait;

		/// <summary>
		/// スレッド処理停止フラグ
		/// </summary>
		/// <value>bool <br></br></value>
		/// <remarks>
		/// ThreadAbortメソッドを実行するとtrueがセットされる。<br></br>
		/// 特記事項: なし<br></br>
		/// </remarks>
		private volatile bool m_blThreadAbort;

		/// <summary>
		/// リソースアクセス
		/// </summary>
		private CommonLib.CResourceAccess m_Resources;

		/// <summary>
		/// Handlers receive one result code per processed send request. They run on the worker
		/// thread, not on the thread that enqueued the request.
		/// </summary>
		public delegate void ProcessEndEventDelegate(SMTPThreads.SMTP_RESULT evt);
		/// <summary>
		/// メール送信終了イベントデリゲート
		/// </summary>
		public event ProcessEndEventDelegate ProcessEndEvent;

		/// <summary>
		/// メール送信スレッド処理終了イベント発生
		/// </summary>
		/// <param name="evt">結果</param>
		protected void raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT evt)
		{
			// Skips raising the event when no handler is subscribed.
			if (ProcessEndEvent != null)
			{
				ProcessEndEvent(evt);
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CSMTPSendThread()
		{
			// リソース
			m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res");
			// イベントキューの生成
			m_ThreadEventQueue = new Queue();
			// The caller threads and the worker share the queue only through this synchronized
			// wrapper, whose Enqueue, Dequeue and Count each take a lock.
			m_ThreadEventQueueSync = Queue.Synchronized(m_ThreadEventQueue);
			// スレッド待機イベントの生成
			this.m_ThreadWait = new ManualResetEvent(false);
			// スレッドの生成
			Thread thread = new Thread(this.CSMTPSendThreadProc);
			this.m_WorkThread = thread;
			// The thread starts here, so commands can be enqueued as soon as construction returns.
			// As a foreground thread, which is the default, it keeps the process alive until its
			// loop ends.
			thread.Start();
		}

		/// <summary>
		/// スレッド処理内部停止関数
		/// </summary>
		private void ThreadAbortbody()
		{
			if (m_WorkThread != null)
			{
				// The flag is set before Set so that the woken worker sees it at the loop test.
				// The volatile field makes the write visible to the worker. Neither step waits for
				// the thread or interrupts a send that is already running.
				this.m_blThreadAbort = true;
				this.m_ThreadWait.Set();
			}
		}

		/// <summary>
		/// スレッド処理内部停止関数(ファイナライズ用)
		/// </summary>
		private void ThreadAbortOnFinalize()
		{
			if (m_WorkThread != null)
			{
				this.m_blThreadAbort = true;
				this.m_ThreadWait.Set();
			}
		}

		/// <summary>
		/// メール送信スレッド処理
		/// </summary>
		/// <remarks>
		/// キューに積まれたイベントを順に処理する。<br></br>
		/// 特記事項: なし<br></br>
		/// </remarks>
		private void CSMTPSendThreadProc()
		{
			// ループ
			while (!this.m_blThreadAbort)
			{
				// キュー取出し
				if (this.m_ThreadEventQueueSync == null)
				{// スレッド処理継続中にデストラクタが実行された場合
					break;
				}

				// Handles one item per pass and re-tests the abort flag between items. Items still
				// queued when the flag is raised are never processed.
				if (this.m_ThreadEventQueueSync.Count > 0)
				{
					// キュー取出し
					CSMTPSendThreadEventBase evt = (CSMTPSendThreadEventBase)this.m_ThreadEventQueueSync.Dequeue();
					// イベント毎処理
					if (evt.ThreadEvent != CSMTPSendThreadEventBase.SMTPSendThreadEvent.SMTPSend)
					{
						// スレッド処理イベントのループを抜ける
						break;
					}
					// メール送信実行
					SMTPSendProc(evt);
				}
				else
				{
					// Because this is a manual-reset event, a Set made after the Count check stays
					// signalled and WaitOne returns at once. A Reset that clears a later Set does
					// no harm: that item was enqueued before its Set, and the loop rechecks Count.
					this.m_ThreadWait.WaitOne();
					this.m_ThreadWait.Reset();
				}
			}
			// スレッド処理を終了させる
			this.m_WorkThread = null;
		}

		/// <summary>
		/// メール送信
		/// </summary>
		/// <param name="evt">メール送信パラメータ</param>
		private void SMTPSendProc(CSMTPSendThreadEventBase evt)
		{
			try
			{
				// The cast relies on every SMTPSend command being a CSMTPSendThreadEventSMTPSend.
				CSMTPSendThreadEventSMTPSend param = (CSMTPSendThreadEventSMTPSend)evt;
				// MailMessageの生成
				MailMessage oMessage = new MailMessage();
				// 送信元メールアドレス
				oMessage.From = new MailAddress(param.MailSetting.SenderAddress);
				// 送信先メールアドレス
				if (param.MailSetting.ToAddress.Count > 0)
				{
					// Blank entries are skipped. A list holding only blank entries reaches the
					// SR_INVALIDSETTING return below before any server is contacted.
					foreach (string ToAddress in param.MailSetting.ToAddress)
					{
						if (ToAddress.Length > 0)
						{
							oMessage.To.Add(new MailAddress(ToAddress));
						}
					}
				}
				if (oMessage.To.Count == 0)// toアドレス設定されていないとき
				{
					raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING);
					return;
				}
				// 件名設定
				oMessage.SubjectEncoding = System.Text.Encoding.GetEncoding(m_Resources.GetString("MailEncode"));
				// The encoding name comes from the "MailEncode" resource string. A name that
				// Encoding.GetEncoding rejects raises ArgumentException, which is reported as
				// SR_INVALIDSETTING.
				oMessage.Subject = param.Subject;
				// 本文設定
				oMessage.BodyEncoding = System.Text.Encoding.GetEncoding(m_Resources.GetString("MailEncode"));
				oMessage.Body = param.Body;
				// SmtpClientの生成
				SmtpClient oSmtpClient = new SmtpClient();
				//SMTPサーバーが設定されているか確認
				if (param.MailSetting.SMTPServer != null)
				{
					oSmtpClient.Host = param.MailSetting.SMTPServer;
					// For POP-before-SMTP, the code connects to POP3Server on port 110, logs in
					// and closes before sending. The first step that does not return SR_COMPLETED
					// is reported as-is and the send is abandoned. After a failed login the
					// connection is closed after reporting, and the result of that close is
					// ignored. On success the SMTP timeout becomes 10,000 ms.
					if (param.MailSetting.nAuthorityMethod == (int)CMailSetting.AuthorityMethod.POP_BEFORE_SMTP)
					{//送信時認証の確認
						// 別クライアント
						CPop3Client oPop3 = new CPop3Client();
						// 接続
						SMTPThreads.SMTP_RESULT enRet;
						enRet = oPop3.Connect(param.MailSetting.POP3Server, 110);
						if (enRet != SMTPThreads.SMTP_RESULT.SR_COMPLETED)
						{
							raise_ProcessEndEvent(enRet);
							return;
						}
						// ユーザー確認
						enRet = oPop3.Login(param.MailSetting.UserName, param.MailSetting.Password);
						if (enRet != SMTPThreads.SMTP_RESULT.SR_COMPLETED)
						{
							raise_ProcessEndEvent(enRet);
							oPop3.Close();
							return;
						}
						// 切断
						enRet = oPop3.Close();
						if (enRet != SMTPThreads.SMTP_RESULT.SR_COMPLETED)
						{
							raise_ProcessEndEvent(enRet);
							return;
						}

						//タイムアウト設定
						oSmtpClient.Timeout = 10 * 1000;
					}
					// SMTP AUTH is used only when the user name and the password are both
					// non-null. Otherwise the message is sent with no credentials set here and
					// with the default timeout.
					if (param.MailSetting.nAuthorityMethod == (int)CMailSetting.AuthorityMethod.SMTP_AUTH
						&& param.MailSetting.UserName != null && param.MailSetting.Password != null)
					{//SMTP認証の確認
						//SMTP認証を使う
						oSmtpClient.UseDefaultCredentials = false;
						//認証情報の設定
						oSmtpClient.Credentials = new NetworkCredential(param.MailSetting.UserName, param.MailSetting.Password); //クレデンシャルはネットワークの使用認証情報

						//タイムアウト設定
						oSmtpClient.Timeout = 10 * 1000;
					}

					// Send blocks the worker, so later queued commands wait until it returns or
					// times out. SR_COMPLETED is raised only when it returns without an exception.
					oSmtpClient.Send(oMessage);	// メール送信
					// メール送信終了
					raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_COMPLETED);
				}
				else
				{
					raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING);
				}
			}
			catch (ArgumentNullException ex)
			{
				// The order of these handlers matters. ArgumentNullException and
				// ArgumentOutOfRangeException derive from ArgumentException, and
				// SmtpFailedRecipientsException derives from SmtpFailedRecipientException, which
				// derives from SmtpException. Argument and format errors map to SR_INVALIDSETTING,
				// disposed-object and invalid-operation errors to SR_FAILED, recipient rejections
				// to SR_FAILEDRECIPIENT, and other SMTP errors to SR_SMTPEXCEPTION.
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING);
			}
			catch (ArgumentOutOfRangeException ex)
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING);
			}
			catch (ArgumentException ex)	// an empty sender address or server
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING);
			}
			catch (ObjectDisposedException ex)
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_FAILED);
			}
			catch (InvalidOperationException ex)
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_FAILED);
			}
			catch (SmtpFailedRecipientsException ex)
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_FAILEDRECIPIENT);
			}
			catch (SmtpFailedRecipientException ex)
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_FAILEDRECIPIENT);
			}
			catch (SmtpException ex)
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_SMTPEXCEPTION);
			}
			catch (FormatException ex)
			{
				// Raised when MailAddress rejects a malformed sender or recipient address.
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING);
			}
		}

		/// <summary>
		///  メール送信スレッド処理中断処理
		/// </summary>
		public void ThreadAbort()
		{
			// Once the worker has left its loop, m_WorkThread is null and this call does nothing.
			if (m_WorkThread != null)
			{
				this.m_blThreadAbort = true;
				this.m_ThreadWait.Set();
			}
		}

		/// <summary>
		///  メール送信スレッド処理イベントセット
		/// </summary>
		/// <param name="obj">イベントパラメータ</param>
		public void EnqueCommand(Object obj)
		{
			// The worker later casts each object to CSMTPSendThreadEventBase. One whose
			// ThreadEvent is not SMTPSend stops the worker once the items ahead of it have been
			// handled.
			if (this.m_ThreadEventQueueSync != null)
			{
				this.m_ThreadEventQueueSync.Enqueue(obj);
			}
			this.m_ThreadWait.Set();
		}

		/// <summary>
		/// Both branches raise the abort flag and signal the worker. Neither waits for the thread
		/// to end.
		/// </summary>
		protected virtual void Dispose(bool fDispose)
		{
			if (fDispose == true)
			{
				ThreadAbortbody();
			}
			else
			{
				ThreadAbortOnFinalize();
			}
		}

		#region IDisposable メンバ

		public void Dispose()
		{
			// Stops the worker through the abort flag, then suppresses finalization.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
		
}
