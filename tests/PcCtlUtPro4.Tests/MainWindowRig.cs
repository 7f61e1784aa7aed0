using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ProjectorSimulator;

namespace PcCtlUtPro4.Tests
{
	/// <summary>
	/// The main window as the program opens it, on a fresh settings store and a user list of LAN
	/// projectors, each served by a simulator (or by nothing, for a port given as 0).
	/// </summary>
	public sealed class MainWindowRig : IDisposable
	{
		public readonly List<Simulator> Sims = new List<Simulator>();
		public readonly CPcCtlUtPro4Data Data;
		public readonly FormMain Form;

		public MainWindowRig(int intProjectors = 2, string strExtraUserList = "", Action<List<Simulator>> prepare = null)
		{
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\PcCtlUtPro4", false);
			File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CPcCtlUtPro4Data.SCHEDULE_FILE_NAME));
			StringBuilder sbList = new StringBuilder("[Header Info]\r\nMagicCode=258-0017-686-1-5F\r\nRevCode=Rev.1.0\r\n");
			for (int i = 1; i <= intProjectors; i++)
			{
				Simulator sim = new Simulator();
				Sims.Add(sim);
				sbList.AppendFormat("[Setting {0:D3}]\r\nSettingName=PJ{0}\r\nDeviceType=LAN\r\nLanType=IP\r\nIPAddress=127.0.0.1\r\nLanPort={1}\r\nEnabled=True\r\n", i, sim.Start(0));
			}
			sbList.Append(strExtraUserList);
			if (prepare != null)
			{
				prepare(Sims);
			}
			WriteUserList(sbList.ToString());
			Data = new CPcCtlUtPro4Data(new string[0]);
			Form = new FormMain(Data);
			Form.Show();
		}

		/// <summary>Writes the default user list (the program runs with MONO_IOMAP=all).</summary>
		public static void WriteUserList(string strText)
		{
			string strPath = CPcCtlUtPro4Data.GetDefaultUserListPath();
			Directory.CreateDirectory(strPath.Substring(0, strPath.LastIndexOf('\\')));
			File.WriteAllText(strPath, strText, Encoding.GetEncoding(932));
		}

		/// <summary>Pumps the window's messages until the condition holds (false after 15 s).</summary>
		public bool WaitFor(Func<bool> condition)
		{
			DateTime dtEnd = DateTime.Now.AddSeconds(15);
			while (!condition())
			{
				if (DateTime.Now > dtEnd)
				{
					return false;
				}
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>The text of a column (by column ID) in the row of a projector.</summary>
		public string Cell(int intID, int intColumn)
		{
			foreach (ListViewItem item in Form.lsvPjList.Items)
			{
				if ((int)item.Tag == intID)
				{
					return item.SubItems[intColumn].Text;
				}
			}
			return null;
		}

		/// <summary>Selects the rows of these projectors only.</summary>
		public void Select(params int[] ids)
		{
			foreach (ListViewItem item in Form.lsvPjList.Items)
			{
				item.Selected = Array.IndexOf(ids, (int)item.Tag) >= 0;
			}
		}

		/// <summary>
		/// Runs the dialog that the action opens: handle gets the dialog (the first shown T
		/// that match accepts) once it is shown, on the window's thread, and closes it.
		/// </summary>
		public void WithDialog<T>(Action open, Action<T> handle, Func<T, bool> match = null) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is T dialog && dialog.Visible && dialog.IsHandleCreated && (match == null || match(dialog)))
					{
						timer.Stop();
						handle(dialog);
						return;
					}
				}
			};
			timer.Start();
			open();
			timer.Dispose();
		}

		/// <summary>
		/// Answers the message box that the action shows; returns its text (null when none
		/// was shown).
		/// </summary>
		public string WithMessageBox(Action open, DialogResult answer = DialogResult.OK)
		{
			string strText = null;
			WithDialog<Form>(open, box =>
			{
				// Mono's message box keeps its text in a field.
				strText = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
				box.DialogResult = answer;
			}, form => form.GetType().Name == "MessageBoxForm");
			return strText;
		}

		public void Dispose()
		{
			if (!Form.IsDisposed)
			{
				Form.m_blnExit = true;
				Form.Close();
			}
			Form.Dispose();
			Data.Dispose();
			foreach (Simulator sim in Sims)
			{
				sim.Dispose();
			}
		}
	}
}
