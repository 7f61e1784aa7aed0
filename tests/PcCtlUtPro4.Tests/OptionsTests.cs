/*
 * Opens the options dialog from the main window, fills it and checks that each setting acts at
 * once and survives a restart. Fill sets the log, schedule-log and automatic-update fields and
 * presses a button; WithDialog runs it on the window's thread while the dialog is modal. A fresh
 * CPcCtlUtPro4Data created after the rig is gone shows what was stored. The schedule test runs the
 * data thread's virtual clock to trigger a task without waiting for real time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PJData;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>The options dialog from the main window, and what each setting does.</summary>
	public class OptionsTests
	{
		/// <summary>
		/// Only a name under the temp folder; nothing creates the folder here.
		/// </summary>
		static string NewFolder()
		{
			return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		}

		static T Control<T>(Form form, string strName) where T : Control
		{
			return (T)form.Controls.Find(strName, true)[0];
		}

		/// <summary>Fills the dialog's log and update fields, then presses the button.</summary>
		static void Fill(Form dialog, string strTransportLog, string strScheduleLog, string strButton)
		{
			Control<CheckBox>(dialog, "chkSaveTransportLog").Checked = true;
			Control<TextBox>(dialog, "edtSaveTransportLog").Text = strTransportLog;
			Control<CheckBox>(dialog, "chkSaveScheduleLog").Checked = true;
			Control<TextBox>(dialog, "edtSaveScheduleLog").Text = strScheduleLog;
			Control<CheckBox>(dialog, "chkAutoUpdate").Checked = true;
			// The interval is in minutes: 1 becomes the 60000 ms timer interval checked after OK.
			Control<TextBox>(dialog, "edtAutoUpdateInterval").Text = "1";
			Control<Button>(dialog, strButton).PerformClick();
		}

		[Fact]
		public void SettingsTakeEffectAtOnceAndComeBackAfterARestart()
		{
			string strTransportLog = NewFolder(), strScheduleLog = NewFolder();
			using (var rig = new MainWindowRig(1))
			{
				Assert.True(rig.WaitFor(() => rig.Cell(1, 7) == "Standby"));
				// The menu handler is called directly instead of through a menu item.
				rig.WithDialog<FormOptionSetting>(() => rig.Form.mnuToolsOption_Click(null, EventArgs.Empty),
					dialog => Fill(dialog, strTransportLog, strScheduleLog, "btnOK"));

				Assert.True(rig.Form.m_AutoUpdateTimer.Enabled);
				Assert.Equal(60000, rig.Form.m_AutoUpdateTimer.Interval);
				rig.Select(1);
				rig.Form.mnuProjectorPowerOn.PerformClick();
				// The transport log is named by today's date in the chosen folder.
				string strLog = Path.Combine(strTransportLog, "Transport_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
				// The power-on frame, with its checksum.
				Assert.True(rig.WaitFor(() => File.Exists(strLog) && File.ReadAllText(strLog).Contains("\tSend\t02 00 00 00 00 02")));
				// The simulator's reply is logged too, in the same file.
				Assert.Contains("\tReceive\t22 00 00 00 00 22", File.ReadAllText(strLog));
			}
			// Opened after the rig is disposed, so these values come from the stored settings.
			using (var reread = new CPcCtlUtPro4Data(new string[0]))
			{
				Assert.True(reread.OptionSetting.SaveTransportLog);
				Assert.Equal(strTransportLog, reread.OptionSetting.TransportLogPath);
				Assert.True(reread.OptionSetting.SaveScheduleLog);
				Assert.Equal(strScheduleLog, reread.OptionSetting.ScheduleLogPath);
				Assert.True(reread.OptionSetting.ProjectorInfoAutoUpdate);
				Assert.Equal(1, reread.OptionSetting.AutoUpdateInterval);
			}
		}

		[Fact]
		public void RelativeFolderIsRefusedAndNothingIsStored()
		{
			using (var rig = new MainWindowRig(1))
			{
				Form box = null;
				// OK with a bad path shows a modal message box over the modal dialog, so this
				// timer finds the box, keeps it and closes it.
				var watch = new Timer { Interval = 100 };
				watch.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms)
					{
						if (form.GetType().Name.Contains("MessageBox") && form.Visible)
						{
							watch.Stop();
							box = form;
							form.Close();
							return;
						}
					}
				};
				rig.WithDialog<FormOptionSetting>(() => rig.Form.mnuToolsOption_Click(null, EventArgs.Empty), dialog =>
				{
					watch.Start();
					// "logs" is relative, so OK is refused and the dialog stays open.
					Fill(dialog, "logs", NewFolder(), "btnOK");
					Assert.True(dialog.Visible);
					// Cancel leaves the earlier settings untouched.
					Control<Button>(dialog, "btnCancel").PerformClick();
				});
				watch.Dispose();

				// Mono's message box draws its text itself: the text is found among its fields.
				string strExpected = new CommonLib.CResourceAccess("PcCtlUtPro4Res").GetString("OptionMsgTransportLogPathErrorMessage");
				Assert.NotNull(box);
				Assert.Contains(box.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
					field => field.GetValue(box) is string strText && strText.Contains(strExpected));
				// Nothing from the refused dialog was applied: transport logging and the update
				// timer stay off.
				Assert.False(rig.Data.OptionSetting.SaveTransportLog);
				Assert.False(rig.Form.m_AutoUpdateTimer.Enabled);
			}
			using (var reread = new CPcCtlUtPro4Data(new string[0]))
			{
				Assert.False(reread.OptionSetting.SaveTransportLog);
				Assert.True(Path.IsPathRooted(reread.OptionSetting.TransportLogPath));
			}
		}

		[Fact]
		public void AutomaticUpdateGoesToTheEnabledProjectorsOnly()
		{
			using (var rig = new MainWindowRig(2))
			{
				Assert.True(rig.WaitFor(() => rig.Cell(2, 7) == "Standby" && rig.Cell(1, 7) == "Standby"));
				// Unchecking the second row clears that projector's CheckEnabled.
				rig.Form.lsvPjList.Items[1].Checked = false;
				Assert.False(rig.Data.f_GetProjectorData((int)rig.Form.lsvPjList.Items[1].Tag).CheckEnabled);
				var updated = new List<int>();
				// Collects the row ID of each completed full update, on the window's thread.
				rig.Form.ReplyProcessed += reply =>
				{
					if (reply is CDataThreadEventCommandCompleted completed && completed.CmdId == CThreadCommandBase.ThreadCommand.AllUpdate)
					{
						updated.Add(completed.ItemID);
					}
				};
				// Powered on at the projector: the update reads the state too.
				lock (rig.Sims[0].State) rig.Sims[0].State.RunningState = 4;
				// Two calls, so two full updates are expected, both for the first row.
				rig.Form.f_AutoUpdate();
				rig.Form.f_AutoUpdate();

				Assert.True(rig.WaitFor(() => updated.Count == 2));
				// The first row's ID twice; the unchecked second row gets none.
				Assert.Equal(new List<int> { (int)rig.Form.lsvPjList.Items[0].Tag, (int)rig.Form.lsvPjList.Items[0].Tag }, updated);
				Assert.True(rig.WaitFor(() => rig.Cell(1, 7) == "Power on"));
			}
		}

		[Fact]
		public void ScheduleLogGetsALineWhenATaskRuns()
		{
			string strScheduleLog = NewFolder();
			using (var rig = new MainWindowRig(1))
			{
				rig.WithDialog<FormOptionSetting>(() => rig.Form.mnuToolsOption_Click(null, EventArgs.Empty),
					dialog => Fill(dialog, NewFolder(), strScheduleLog, "btnOK"));
				// The clock runs five seconds a tick from just before 10:00 today.
				VirtualTime.CVirtualTime clock = rig.Form.DataThread.VirtualTime;
				// Starts the virtual clock 20 seconds before 10:00 today, at 5 seconds a tick.
				DateTime dtStart = DateTime.Today.AddHours(10).AddSeconds(-20);
				clock.VirtualDate = dtStart;
				clock.VirtualSecond = 0;
				clock.VirtualTimeIncrease = 5;
				clock.VirtualTimeApplay = true;
				// Waits until the running clock reads within 15 seconds of the start.
				Assert.True(rig.WaitFor(() => Math.Abs(((DateTime)clock.GetNowTime() - dtStart).TotalSeconds) < 15));

				var task = new CScheduleData(dtStart);
				task.TargetType = CScheduleData.TARGET_TYPE.TT_PROJECTOR;
				task.TargetName = "127.0.0.1";
				task.Function = CScheduleData.FUNCTION_ID.FID_POWERON;
				task.DurationType = CScheduleData.DURATION_TYPE.DT_DAYOFWEEK;
				// One bit per weekday, shifted by DayOfWeek: Sunday gives 1, Monday 2, Saturday
				// 64.
				task.DayOfWeekBits = (byte)(1 << (int)dtStart.DayOfWeek);
				task.Time = new TimeSpan(10, 0, 0);
				rig.Data.ScheduleManager.f_AddSchedule(task, false);
				// The schedule-start event makes the data thread work from the virtual time.
				rig.Form.DataThread.Enqueue(new CDataThreadEventScheduleStart { Date = clock.GetNowTime() });

				// The file name uses the virtual date, dtStart, not the real one.
				string strLog = Path.Combine(strScheduleLog, "Schedule_" + dtStart.ToString("yyyyMMdd") + ".log");
				Assert.True(rig.WaitFor(() => File.Exists(strLog)));
				Assert.Equal(4, rig.Sims[0].State.RunningState);
				// The log is read with code page 932, the encoding the program writes it with.
				string strLine = File.ReadAllLines(strLog, System.Text.Encoding.GetEncoding(932))[0];
				Assert.Contains("PJ1", strLine);
				// The OK status text is followed by a comma, the field separator of the line.
				Assert.Contains(new CommonLib.CResourceAccess("PcCtlUtPro4Res").GetString("ScheduleStatusOK") + ",", strLine);
			}
		}
	}
}
