/*
 * Runs the mail alert path against Python helper scripts started as child processes: smtp_sink.py
 * writes one tab-separated line per received mail and pop3_server.py answers logins, each read
 * through Server.Next. CSMTPSendThread takes commands through f_Enqueue, built as the data thread
 * would, and its results come back through ProcessEndEvent into a BlockingCollection that f_Take
 * drains with a timeout. Dialog tests show FormMailSetting and press its buttons with f_Click,
 * whose timer closes any modal box the click opens. The SMTP port picked at run time reaches the
 * sender only through the cached configuration section that f_StartSmtp edits.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Configuration;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using CommonLib;
using PJData;
using SMTPThreads;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>
	/// A fact that is skipped when port 110, which CPop3Client always uses, cannot be bound.
	/// </summary>
	public sealed class Pop3FactAttribute : FactAttribute
	{
		/// <summary>
		/// The probe runs when the attribute is built, as tests are discovered; setting Skip makes
		/// xunit skip the test instead of failing it.
		/// </summary>
		public Pop3FactAttribute()
		{
			try
			{
				var probe = new TcpListener(IPAddress.Loopback, 110);
				// As the stand-in does: a closed session's TIME_WAIT does not make the port busy.
				probe.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				probe.Start();
				// Bound and released at once; only whether the bind succeeds matters.
				probe.Stop();
			}
			catch (SocketException e)
			{
				Skip = "POP3 port 110 (fixed in CPop3Client) cannot be bound here: " + e.Message;
			}
		}
	}

	/// <summary>
	/// Mail alerts: test mails from the settings dialog through CSMTPSendThread to an aiosmtpd
	/// server, POP-before-SMTP against stubs/Pop3Server, the dialog and the alert composer.
	/// </summary>
	public class MailTests
	{
		const string USER = "alert";
		const string PASSWORD = "s3cret";
		const string COMMENT = "Hall 3, second floor";

		/// <summary>
		/// A server script run by Debian's python3 (which has python3-aiosmtpd), its output lines
		/// collected; it stops when its input closes.
		/// </summary>
		sealed class Server : IDisposable
		{
			readonly Process m_Process;
			readonly BlockingCollection<string> m_Lines = new BlockingCollection<string>();

			public Server(string script, params string[] args)
			{
				// The script is taken from the test output directory, and the arguments are joined
				// with spaces into one command line.
				var info = new ProcessStartInfo("/usr/bin/python3",
					Path.Combine(AppDomain.CurrentDomain.BaseDirectory, script) + " " + string.Join(" ", args));
				info.UseShellExecute = false;
				info.RedirectStandardInput = true;
				info.RedirectStandardOutput = true;
				info.StandardOutputEncoding = Encoding.UTF8;
				m_Process = Process.Start(info);
				// A null Data marks the end of the output and is not stored.
				m_Process.OutputDataReceived += (s, e) => { if (e.Data != null) m_Lines.Add(e.Data); };
				m_Process.BeginOutputReadLine();
			}

			/// <summary>
			/// Lines are taken in order, each once; null comes back if none arrives within the
			/// timeout.
			/// </summary>
			public string Next(int intTimeout = 15000)
			{
				string line;
				return m_Lines.TryTake(out line, intTimeout) ? line : null;
			}

			public void Dispose()
			{
				// Closing stdin is the script's stop signal; it is killed if it has not exited
				// within 5 s.
				m_Process.StandardInput.Close();
				if (!m_Process.WaitForExit(5000)) m_Process.Kill();
				m_Process.Dispose();
			}
		}

		/// <summary>
		/// Starts the SMTP server and points the sender at it. CSMTPSendThread sets only the host
		/// on SmtpClient; the port comes from system.net/mailSettings/smtp/network in the
		/// configuration (here the test dll's .config). Mono reads that section once and hands out
		/// the cached object, which SmtpClient reads, so the port picked at run time goes there.
		/// </summary>
		static Server f_StartSmtp()
		{
			var smtp = new Server("smtp_sink.py", USER, PASSWORD);
			// The sink's first line names its port as the second space-separated word.
			string[] ready = smtp.Next().Split(' ');
			((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).Network.Port = int.Parse(ready[1]);
			return smtp;
		}

		/// <summary>
		/// Results of the sender, which also go to CMailSetting as the main window joins them.
		/// </summary>
		static BlockingCollection<SMTP_RESULT> f_Results(CSMTPSendThread sender)
		{
			var results = new BlockingCollection<SMTP_RESULT>();
			// Multicast handlers run in subscription order, so CMailSetting sees each result
			// before the collection gets it.
			sender.ProcessEndEvent += new CMailSetting().ProcessEndHanler;
			sender.ProcessEndEvent += results.Add;
			return results;
		}

		static SMTP_RESULT f_Take(BlockingCollection<SMTP_RESULT> results)
		{
			SMTP_RESULT result;
			// 20 s per result; a missing result fails the test here rather than hanging it.
			Assert.True(results.TryTake(out result, 20000), "no result from the sender");
			return result;
		}

		/// <summary>
		/// What the data thread does with a CDataThreadEventSMTPSend.
		/// </summary>
		static void f_Enqueue(CSMTPSendThread sender, CDataThreadEventSMTPSend evt)
		{
			// Only the setting, subject and body pass to the sender command.
			var cmd = new CSMTPSendThreadEventSMTPSend();
			cmd.MailSetting = evt.MailSetting;
			cmd.Subject = evt.Subject;
			cmd.Body = evt.Body;
			sender.EnqueCommand(cmd);
		}

		static CMailSetting f_Setting(CMailSetting.AuthorityMethod method, string password)
		{
			var setting = new CMailSetting();
			setting.SMTPServer = "127.0.0.1";
			setting.POP3Server = "127.0.0.1";
			setting.SenderAddress = "projectors@example.test";
			setting.ToAddress.Add("ops1@example.test");
			setting.ToAddress.Add("ops2@example.test");
			setting.Comment = COMMENT;
			setting.UserName = USER;
			setting.Password = password;
			// The method goes in as its integer value, which matches the combo box index the
			// dialog test selects.
			setting.nAuthorityMethod = (int)method;
			return setting;
		}

		/// <summary>
		/// Clicks a button of a shown form; a timer closes the message box that it may open.
		/// </summary>
		static void f_Click(Form form, string name)
		{
			using (var timer = new System.Windows.Forms.Timer())
			{
				timer.Interval = 100;
				// This Windows Forms timer ticks on the UI thread, which keeps pumping messages
				// while a modal box is open; each tick closes the first modal form it finds.
				timer.Tick += (s, e) =>
				{
					foreach (Form open in Application.OpenForms)
					{
						if (open.Modal) { open.Close(); break; }
					}
				};
				// PerformClick returns only after the button's handler, including any box it
				// shows, so the timer is disposed once the click is done.
				timer.Start();
				((Button)form.Controls[name]).PerformClick();
			}
		}

		[Fact]
		public void TestMailWithSmtpAuthReachesTheServer()
		{
			using (Server smtp = f_StartSmtp())
			using (var sender = new CSMTPSendThread())
			using (var form = new FormMailSetting())
			{
				var results = f_Results(sender);
				form.SendRequest = evt => f_Enqueue(sender, evt);
				form.MailSetting = f_Setting(CMailSetting.AuthorityMethod.SMTP_AUTH, PASSWORD);
				form.Show();
				f_Click(form, "btnTest");

				// The sink's line holds, separated by tabs, the authenticated user, the recipients
				// joined by commas, the subject and the body.
				Assert.Equal(SMTP_RESULT.SR_COMPLETED, f_Take(results));
				string[] mail = smtp.Next().Split('\t');
				Assert.Equal(USER, mail[0]);
				Assert.Equal("ops1@example.test,ops2@example.test", mail[1]);
				Assert.Equal(new CResourceAccess("PcCtlUtPro4Res").GetString("MailTestSubject"), mail[2]);
				// The comment from the setting ends the body.
				Assert.EndsWith(COMMENT, mail[3]);
			}
		}

		[Fact]
		public void EmptyServerOrSenderGivesAResultThatTheWaitKeeps()
		{
			using (var sender = new CSMTPSendThread())
			using (var form = new FormMailSetting())
			{
				var results = f_Results(sender);
				var got = new List<SMTP_RESULT>();
				// The request returns once the sender has answered, so the result is in before
				// the dialog starts to wait.
				form.SendRequest = evt => { f_Enqueue(sender, evt); got.Add(f_Take(results)); };
				CMailSetting setting = f_Setting(CMailSetting.AuthorityMethod.NONE, "");
				// An empty SMTP server makes the sender answer SR_INVALIDSETTING.
				setting.SMTPServer = "";
				form.MailSetting = setting;
				form.Show();
				bool blnReleased = false;
				// Should the wait miss that result, this ends it after 20 s and the test fails.
				using (new System.Threading.Timer(s => { blnReleased = true; new CMailSetting().ProcessEndHanler(SMTP_RESULT.SR_FAILED); },
					null, 20000, System.Threading.Timeout.Infinite))
				{
					f_Click(form, "btnTest");
				}
				Assert.False(blnReleased, "the wait missed a result that came before it");
				// Exactly one result reached the request, and it was the refusal.
				Assert.Equal(new[] { SMTP_RESULT.SR_INVALIDSETTING }, got.ToArray());

				// The worker lives on.
				setting.SMTPServer = "127.0.0.1";
				setting.SenderAddress = "";
				// An empty sender address is refused the same way, which shows the worker still
				// takes commands after a refusal.
				f_Enqueue(sender, new CDataThreadEventSMTPSend { MailSetting = setting });
				Assert.Equal(SMTP_RESULT.SR_INVALIDSETTING, f_Take(results));
			}
		}

		[Pop3Fact]
		public void PopBeforeSmtpSendsOnlyAfterAPop3Login()
		{
			using (Server smtp = f_StartSmtp())
			using (var pop3 = new Server("pop3_server.py", "110", USER, PASSWORD))
			using (var sender = new CSMTPSendThread())
			{
				// The server announces its port once it listens, so the logins below do not race
				// its start.
				Assert.Equal("listening 110", pop3.Next());
				var results = f_Results(sender);
				CMailSetting setting = f_Setting(CMailSetting.AuthorityMethod.POP_BEFORE_SMTP, "wrong");
				// Each attempt fixes one field: an unknown user, then a known user with the wrong
				// password, then both right.
				setting.UserName = "nobody";
				f_Enqueue(sender, new CDataThreadEventSMTPSend { MailSetting = setting, Subject = "1" });
				Assert.Equal(SMTP_RESULT.SR_POP3_NOT_USERNAME, f_Take(results));
				setting.UserName = USER;
				// The shared setting object is changed only after f_Take has the previous result.
				f_Enqueue(sender, new CDataThreadEventSMTPSend { MailSetting = setting, Subject = "2" });
				Assert.Equal(SMTP_RESULT.SR_POP3_NOT_PASSWORD, f_Take(results));
				setting.Password = PASSWORD;
				f_Enqueue(sender, new CDataThreadEventSMTPSend { MailSetting = setting, Subject = "3" });
				Assert.Equal(SMTP_RESULT.SR_COMPLETED, f_Take(results));

				// The first mail that arrives is the third: the refused logins sent nothing.
				string[] mail = smtp.Next().Split('\t');
				// The user field is empty since this method does not log in over SMTP, and subject
				// 3 marks the last attempt.
				Assert.Equal(new[] { "", "3" }, new[] { mail[0], mail[2] });
			}
		}

		[Fact]
		public void Pop3ClientTakesOnlyTheBytesReadAndDisposeClosesItsConnection()
		{
			// Port 0 lets the listener take a free loopback port.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			try
			{
				var pop3 = new CPop3Client();
				// Connect waits for the greeting, so it runs on a task while the test accepts and
				// writes the greeting.
				var connect = System.Threading.Tasks.Task.Run(() => pop3.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
				NetworkStream server = listener.AcceptTcpClient().GetStream();
				// A stalled client makes the server's reads fail after 10 s instead of blocking
				// the test.
				server.ReadTimeout = 10000;
				// The client's own WriteLine and ReadLine serve the server end of the stream as
				// well.
				pop3.WriteLine(server, "+OK ready");
				Assert.Equal(SMTP_RESULT.SR_COMPLETED, connect.Result);

				var login = System.Threading.Tasks.Task.Run(() => pop3.Login(USER, PASSWORD));
				string strLine = null;
				Assert.Equal(SMTP_RESULT.SR_COMPLETED, pop3.ReadLine(server, ref strLine));
				// The line read includes its CRLF.
				Assert.Equal("USER " + USER + "\r\n", strLine);
				pop3.WriteLine(server, "-ERR no such mailbox");
				Assert.Equal(SMTP_RESULT.SR_POP3_NOT_USERNAME, login.Result);

				// Disposed without Close: the server sees the connection end.
				pop3.Dispose();
				// A read of 0 bytes means the client closed its end.
				Assert.Equal(0, server.Read(new byte[16], 0, 16));
			}
			finally
			{
				listener.Stop();
			}
		}

		[Fact]
		public void AlertOnlyForNewErrorsWhileSendingIsOn()
		{
			CMailSetting setting = f_Setting(CMailSetting.AuthorityMethod.NONE, "");
			setting.IsSendEnable = true;
			var remarks = new CPJErrorStatusList();
			// An empty error list gives no alert.
			Assert.Null(setting.f_CreateAlert("Hall 3 left", remarks));

			remarks.Add(new CPJErrorStatus { ErrorString = "Cover error" });
			remarks.Add(new CPJErrorStatus { ErrorString = "Temperature error" });
			CDataThreadEventSMTPSend mail = setting.f_CreateAlert("Hall 3 left", remarks);
			Assert.Equal(CDataThreadEventBase.DataThreadEvent.SMTPSend, mail.ThreadEvent);
			Assert.Equal(setting.ToAddress, mail.MailSetting.ToAddress);
			Assert.Contains("Hall 3 left", mail.Subject);
			Assert.Contains("Hall 3 left", mail.Body);
			// Each error text follows on its own CRLF-ended line, in the order added.
			Assert.Contains("Cover error\r\nTemperature error\r\n", mail.Body);
			Assert.EndsWith(COMMENT, mail.Body);

			setting.Stop = true;
			// Stop, and then a cleared IsSendEnable, each suppress the alert even with errors
			// present.
			Assert.Null(setting.f_CreateAlert("Hall 3 left", remarks));
			setting.Stop = false;
			setting.IsSendEnable = false;
			Assert.Null(setting.f_CreateAlert("Hall 3 left", remarks));
		}

		[Fact]
		public void ProjectorErrorGivesOneAlertMailAndTheSameErrorNoMore()
		{
			using (Server smtp = f_StartSmtp())
			using (var rig = new MainWindowRig(1))
			{
				int updates = 0;
				// Counts completed AllUpdate replies; the first is awaited before any setting or
				// error is changed.
				rig.Form.ReplyProcessed += reply =>
				{
					if (reply is CDataThreadEventCommandCompleted completed && completed.CmdId == CThreadCommandBase.ThreadCommand.AllUpdate)
					{
						updates++;
					}
				};
				Assert.True(rig.WaitFor(() => updates == 1));
				CMailSetting setting = rig.Data.MailSetting;
				setting.IsSendEnable = true;
				setting.SMTPServer = "127.0.0.1";
				setting.SenderAddress = "pj@example.com";
				setting.ToAddress.Add("desk@example.com");
				setting.Comment = COMMENT;
				// Locked on the same object that the simulator's control path locks.
				lock (rig.Sims[0].State)
				{
					// Sets a bit in the first byte of the 12-byte error status.
					rig.Sims[0].State.ErrorStatus[0] = 0x02;
				}

				rig.Form.f_ConnectAndUpdate(new[] { 1 });
				Assert.True(rig.WaitFor(() => updates == 2));
				// The update that finds the error sends one mail to the configured recipient,
				// naming the projector in the subject.
				string[] mail = smtp.Next().Split('\t');
				Assert.Equal("desk@example.com", mail[1]);
				Assert.Contains("PJ1", mail[2]);
				Assert.Contains(COMMENT, mail[3]);

				rig.Form.f_ConnectAndUpdate(new[] { 1 });
				Assert.True(rig.WaitFor(() => updates == 3));
				// The next update sees the same error and no mail arrives within 2 s.
				Assert.Null(smtp.Next(2000));
			}
		}

		[Fact]
		public void DialogEditsACopyAndKeepsItOnOK()
		{
			CMailSetting given = f_Setting(CMailSetting.AuthorityMethod.NONE, "");
			using (var form = new FormMailSetting())
			{
				form.MailSetting = given;
				form.Show();
				Func<string, Control> control = name => form.Controls[name];
				// Each recipient is shown on its own line, and the password is masked.
				Assert.Equal(new[] { "ops1@example.test", "ops2@example.test" }, ((TextBox)control("edtToAddress")).Lines);
				Assert.True(((TextBox)control("edtPassword")).UseSystemPasswordChar);

				((CheckBox)control("chkSendEnable")).Checked = true;
				((CheckBox)control("chkStop")).Checked = true;
				// Blank lines are dropped and spaces around each address trimmed, as the check on
				// ToAddress shows.
				control("edtToAddress").Text = "a@example.test\r\n\r\n b@example.test \r\n";
				control("edtComment").Text = "Lobby";
				control("edtSMTPServer").Text = "smtp.example.test";
				control("edtPOP3Server").Text = "pop.example.test";
				control("edtUserName").Text = "ops";
				control("edtPassword").Text = "pw";
				control("edtSenderAddress").Text = "pj@example.test";
				((ComboBox)control("cmbAuthorityMethod")).SelectedIndex = (int)CMailSetting.AuthorityMethod.SMTP_AUTH;
				f_Click(form, "btnOK");

				Assert.Equal(DialogResult.OK, form.DialogResult);
				CMailSetting got = form.MailSetting;
				Assert.True(got.IsSendEnable && got.Stop);
				Assert.Equal(new object[] { "a@example.test", "b@example.test" }, got.ToAddress.ToArray());
				Assert.Equal(new[] { "Lobby", "smtp.example.test", "pop.example.test", "ops", "pw", "pj@example.test" },
					new[] { got.Comment, got.SMTPServer, got.POP3Server, got.UserName, got.Password, got.SenderAddress });
				Assert.Equal((int)CMailSetting.AuthorityMethod.SMTP_AUTH, got.nAuthorityMethod);
				// The object handed in keeps its values: the dialog worked on a copy and returns
				// that copy from MailSetting.
				Assert.Equal("127.0.0.1", given.SMTPServer);
				Assert.False(given.IsSendEnable);
			}
		}
	}
}
