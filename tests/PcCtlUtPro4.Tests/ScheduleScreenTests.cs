/*
 * Drives the main window's schedule screens through their own controls. Each test builds a
 * MainWindowRig on a fresh settings store and opens dialogs from the Schedule menu with
 * WithDialog, which hands each dialog to a callback on the window's thread once it is shown. The
 * callbacks set control values or raise protected handlers by reflection. Results are checked in
 * the dialog's list, in the schedule file reread from disk, and in the main window's
 * running-schedule pane, which fills in later and so is polled with WaitFor. One test moves the
 * projector thread's virtual clock so that a task falls due, then checks that the simulator was
 * powered on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ScheduleFile;
using VirtualTime;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>
	/// The schedule list, the schedule editor and the calendar, opened from the main window's
	/// Schedule menu and driven through their own handlers under Xvfb.
	/// </summary>
	public class ScheduleScreenTests
	{
		/// <summary>
		/// DURATION and TIME index the schedule dialog's list columns, while PANE_STATUS indexes
		/// the main window's own schedule pane.
		/// </summary>
		const int DURATION = (int)FormSchedule.SCHEDULELIST_SUBITEMS.DURATION, TIME = (int)FormSchedule.SCHEDULELIST_SUBITEMS.TIME;
		const int PANE_STATUS = (int)CPcCtlUtPro4Data.SCHEDULELIST_SUBITEMS.STATUS;

		static T C<T>(Control form, string name) where T : Control
		{
			// Searches every level below the form; if no control has the name, the empty array's
			// index throws and the test fails there.
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>Raises a control's event as a user action would (OnClick, OnDoubleClick...).</summary>
		static void Raise(Control control, string strMethod, EventArgs e)
		{
			// The lookup matches the argument's runtime type, so a ColumnClickEventArgs finds
			// OnColumnClick(ColumnClickEventArgs); if no such method exists, Invoke is called on
			// null and throws.
			control.GetType().GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		/// <summary>A day of the shown month in the calendar (other months' days are grey).</summary>
		static Label Day(Form calendar, int intDay)
		{
			// The colour test matters because days of the neighbouring months also appear, so a
			// number such as 30 can show twice; First throws if the shown month lacks the day.
			return calendar.Controls.OfType<Label>().First(l => l.Name.StartsWith("lblCalendarDay") && l.Text == intDay.ToString() && l.ForeColor != SystemColors.GrayText);
		}

		/// <summary>Picks a day in the calendar that the button opens, intMonths months away.</summary>
		static void Pick(MainWindowRig rig, Button button, int intMonths, int intDay)
		{
			// The calendar is shown from inside the button's click, so the whole pick runs in the
			// WithDialog callback. Nothing here closes the calendar, so the double-click must, or
			// the click never returns. A positive count pages forward, a negative one back; for
			// example, -1 clicks btnLastMonth once.
			rig.WithDialog<FormSettingNoOperatingDate>(() => button.PerformClick(), calendar =>
			{
				for (int i = 0; i < Math.Abs(intMonths); i++)
				{
					C<Button>(calendar, intMonths > 0 ? "btnNextMonth" : "btnLastMonth").PerformClick();
				}
				Label day = Day(calendar, intDay);
				Raise(day, "OnClick", EventArgs.Empty);
				Raise(day, "OnDoubleClick", EventArgs.Empty);
			});
		}

		static CScheduleData[] Saved(MainWindowRig rig)
		{
			string strPath = rig.Data.ScheduleFilePath;
			var file = new CScheduleFile(Path.GetDirectoryName(strPath), Path.GetFileName(strPath));
			// Reads the file the program wrote, not the in-memory list, so the asserts prove the
			// submit saved it.
			Assert.True(file.LoadScheduleFile(false));
			return file.Schedule.ScheduleData.Values.Cast<CScheduleData>().ToArray();
		}

		[Fact]
		public void ScheduleMadeInTheEditorIsListedSavedAndEditedToADatedTaskWithinTheLimits()
		{
			using (var rig = new MainWindowRig(1))
			{
				// The schedule is started first, so that submitting the list has a running
				// schedule to rebuild.
				rig.Form.mnuScheduleStart.PerformClick();
				rig.WithDialog<FormSchedule>(() => rig.Form.mnuScheduleSetting.PerformClick(), list =>
				{
					rig.WithDialog<FormScheduleEdit>(() => C<Button>(list, "btnNew").PerformClick(), edit =>
					{
						// The task is Power On every Monday and Friday at 08:30, which the list
						// shows as "Mon, Fri" and "08:30".
						C<ComboBox>(edit, "cmbAdvancedSetting").SelectedValue = (int)CScheduleData.ADVANCED_ID.ID_POWERON;
						foreach (string strDay in new[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" })
						{
							C<CheckBox>(edit, "chk" + strDay).Checked = strDay == "Monday" || strDay == "Friday";
						}
						C<NumericUpDown>(edit, "udcHour").Value = 8;
						C<NumericUpDown>(edit, "udcMinute").Value = 30;
						C<Button>(edit, "btnEntry").PerformClick();
					});
					ListViewItem row = C<ListView>(list, "lsvSchedule").Items[0];
					Assert.Equal(new[] { "Power On", "Mon, Fri", "08:30" }, new[] { row.SubItems[(int)FormSchedule.SCHEDULELIST_SUBITEMS.ADVANCED].Text, row.SubItems[DURATION].Text, row.SubItems[TIME].Text });
					C<Button>(list, "btnSubmit").PerformClick();
				});
				CScheduleData saved = Saved(rig).Single();
				// Weekdays are stored as one byte of DAYOFWEEK_BIT flags.
				Assert.Equal((byte)(CScheduleData.DAYOFWEEK_BIT.DBIT_MONDAY | CScheduleData.DAYOFWEEK_BIT.DBIT_FRIDAY), saved.DayOfWeekBits);
				Assert.Equal(new TimeSpan(8, 30, 0), saved.Time);
				// The running schedule is rebuilt: a Monday and a Friday in the coming week.
				Assert.True(rig.WaitFor(() => rig.Form.lsvSchedule.Items.Count == 2));

				// Starting from any day in month M, dtStart is the 15th of month M+2 and dtFinish
				// is the 20th of that month.
				DateTime dtMonth = DateTime.Today.AddMonths(2);
				DateTime dtStart = new DateTime(dtMonth.Year, dtMonth.Month, 15), dtFinish = dtStart.AddDays(5);
				rig.WithDialog<FormSchedule>(() => rig.Form.mnuScheduleSetting.PerformClick(), list =>
				{
					ListView lsvSchedule = C<ListView>(list, "lsvSchedule");
					rig.WithDialog<FormScheduleEdit>(() => C<Button>(list, "btnNew").PerformClick(), edit =>
					{
						C<NumericUpDown>(edit, "udcHour").Value = 7;
						C<NumericUpDown>(edit, "udcMinute").Value = 0;
						C<Button>(edit, "btnEntry").PerformClick();
					});
					// Sorted by time, the 08:30 task is the second row; edited to 06:00 it moves up.
					Raise(lsvSchedule, "OnColumnClick", new ColumnClickEventArgs(TIME));
					// Sorted ascending, the new 07:00 task is row 0, which leaves the 08:30 task
					// at row 1.
					lsvSchedule.Items[1].Selected = true;
					rig.WithDialog<FormScheduleEdit>(() => C<Button>(list, "btnEdit").PerformClick(), edit =>
					{
						// Index 1 chooses the dated duration, which is saved as DT_DATE and
						// asserted below.
						C<ComboBox>(edit, "cmbDayOfTheWeekDate").SelectedIndex = 1;
						C<CheckBox>(edit, "chkFinishDate").Checked = true;
						TextBox edtStart = C<TextBox>(edit, "edtStart"), edtFinish = C<TextBox>(edit, "edtFinish");
						// Day 1 of the previous month always lies before today, so a start in the
						// past is raised to today.
						Pick(rig, C<Button>(edit, "btnStart"), -1, 1);
						Assert.Equal(DateTime.Today.ToShortDateString(), edtStart.Text);
						Pick(rig, C<Button>(edit, "btnStart"), 2, 15);
						Assert.Equal(dtStart.ToShortDateString(), edtStart.Text);
						// A finish before the start is raised to the start. The month-0 pick that
						// follows lands on the start's month, so the finish calendar opens there.
						Pick(rig, C<Button>(edit, "btnFinish"), -1, 20);
						Assert.Equal(dtStart.ToShortDateString(), edtFinish.Text);
						Pick(rig, C<Button>(edit, "btnFinish"), 0, 20);
						Assert.Equal(dtFinish.ToShortDateString(), edtFinish.Text);
						C<NumericUpDown>(edit, "udcHour").Value = 6;
						C<NumericUpDown>(edit, "udcMinute").Value = 0;
						C<Button>(edit, "btnEntry").PerformClick();
					});
					ListViewItem row = lsvSchedule.SelectedItems[0];
					// The edited row keeps its key "0", so editing replaces the task rather than
					// adding one, and Saved(rig)[0] is that task.
					Assert.Equal("0", row.Name);
					Assert.Equal(dtStart.ToShortDateString() + " - " + dtFinish.ToShortDateString(), row.SubItems[DURATION].Text);
					Assert.Equal("06:00", row.SubItems[TIME].Text);
					C<Button>(list, "btnSubmit").PerformClick();
				});
				CScheduleData dated = Saved(rig)[0];
				Assert.Equal(CScheduleData.DURATION_TYPE.DT_DATE, dated.DurationType);
				Assert.True(dated.UseFinishDay);
				Assert.Equal(new[] { dtStart, dtFinish }, new[] { ((DateTime)dated.StartDay).Date, ((DateTime)dated.FinishDay).Date });
				// Only the 07:00 task runs in the coming week.
				Assert.True(rig.WaitFor(() => rig.Form.lsvSchedule.Items.Count == 1));
			}
		}

		[Fact]
		public void StartedScheduleSkipsTheNoOperatingDateAndRunsTheTaskTheNextDay()
		{
			using (var rig = new MainWindowRig(1))
			{
				// Column 7 is the status column; waiting for "Standby" means the simulator has
				// answered.
				Assert.True(rig.WaitFor(() => rig.Cell(1, 7) == "Standby"));
				DateTime dtToday = DateTime.Today;
				// Clicks on a grey day change nothing, so only the double-click on today marks a
				// no-operating date, and btnOK keeps it.
				rig.WithDialog<FormSettingNoOperatingDate>(() => rig.Form.mnuScheduleNoOperatingDate.PerformClick(), calendar =>
				{
					// A grey day of another month takes no double-click.
					Label grey = calendar.Controls.OfType<Label>().First(l => l.Name.StartsWith("lblCalendarDay") && l.ForeColor == SystemColors.GrayText);
					Raise(grey, "OnClick", EventArgs.Empty);
					Raise(grey, "OnDoubleClick", EventArgs.Empty);
					Raise(Day(calendar, dtToday.Day), "OnDoubleClick", EventArgs.Empty);
					C<Button>(calendar, "btnOK").PerformClick();
				});
				Assert.True(rig.Data.NoOperatingDate.IsNoOperatingDate(dtToday));

				CScheduleData task = new CScheduleData(dtToday);
				// 127 sets the seven low bits, so the task runs every day at 08:30.
				task.DayOfWeekBits = 127;
				task.Time = new TimeSpan(8, 30, 0);
				rig.Data.ScheduleManager.f_AddSchedule(task, false);
				CVirtualTime clock = rig.Form.DataThread.VirtualTime;
				// Both jumps below go through this lambda, so they set the same clock fields each
				// time.
				Action<DateTime> setClock = dt =>
				{
					clock.VirtualDate = dt;
					clock.VirtualSecond = 0;
					clock.VirtualTimeIncrease = 5;
					clock.VirtualTimeApplay = true;
				};
				// This is ten seconds before today's 08:30. The wait allows 15 seconds of drift,
				// because the clock only takes the value at its next tick.
				setClock(dtToday.AddHours(8).AddMinutes(29).AddSeconds(50));
				// The clock takes the set time at its next tick; the schedule starts from there.
				Assert.True(rig.WaitFor(() => Math.Abs(((DateTime)clock.GetNowTime() - dtToday.AddHours(8).AddMinutes(30)).TotalSeconds) < 15));
				rig.Form.mnuScheduleStart.PerformClick();
				// A second data object rereads the store, which shows that the started schedule
				// and the no-operating date were saved, not just held in memory.
				using (var reread = new CPcCtlUtPro4Data(new string[0]))
				{
					Assert.True(reread.ScheduleAutoExecute);
					Assert.True(reread.NoOperatingDate.IsNoOperatingDate(dtToday));
				}

				// The pane has one row per day of the coming week. Today's 08:30 row stays "Not
				// run", and the simulator stays at RunningState 0, because today is a no-operating
				// date.
				Assert.True(rig.WaitFor(() => rig.Form.lsvSchedule.Items.Count == 7 && rig.Form.lsvSchedule.Items[0].SubItems[PANE_STATUS].Text == "Not run"));
				Assert.Equal(0, rig.Sims[0].State.RunningState);

				// The next day rebuilds the coming tasks and runs the first.
				setClock(dtToday.AddDays(1).AddHours(8).AddMinutes(29).AddSeconds(30));
				// The setup tests treat RunningState 4 as a projector showing "Power on".
				Assert.True(rig.WaitFor(() => rig.Sims[0].State.RunningState == 4));
				Assert.True(rig.WaitFor(() => rig.Form.lsvSchedule.Items[0].SubItems[PANE_STATUS].Text == "OK"));

				rig.Form.mnuScheduleStop.PerformClick();
				// These asserts come straight after the click with no WaitFor, so stopping takes
				// effect at once.
				Assert.False(rig.Data.ScheduleIsInExecution);
				Assert.True(rig.Form.mnuScheduleStart.Enabled);
			}
		}

		[Fact]
		public void ShowingOnlyTheChosenProjectorListsItsSchedulesOnly()
		{
			// PJ2 is a host-name entry on port 1 that no simulator serves; it only needs to appear
			// as a choosable target.
			using (var rig = new MainWindowRig(1, "[Setting 002]\r\nSettingName=PJ2\r\nDeviceType=LAN\r\nLanType=HOST\r\nHostName=localhost\r\nLanPort=1\r\nEnabled=True\r\n"))
			{
				foreach (string strTarget in new[] { "127.0.0.1", "localhost", "All Projectors" })
				{
					// Each task's comment repeats its target, so the list rows can be identified
					// by the COMMENT column.
					var task = new CScheduleData(DateTime.Now) { TargetName = strTarget, Comment = strTarget };
					task.TargetType = strTarget == "All Projectors" ? CScheduleData.TARGET_TYPE.TT_GROUP : CScheduleData.TARGET_TYPE.TT_PROJECTOR;
					rig.Data.ScheduleManager.f_AddSchedule(task, false);
				}
				rig.WithDialog<FormSchedule>(() => rig.Form.mnuScheduleSetting.PerformClick(), list =>
				{
					ComboBox cmbTargetProjector = C<ComboBox>(list, "cmbTargetProjector");
					Assert.Equal("All Projectors", C<ComboBox>(list, "cmbTargetGroup").Text);
					// The combo holds one entry per projector, and it stays disabled while the
					// group option is chosen.
					Assert.Equal(2, cmbTargetProjector.Items.Count);
					Assert.False(cmbTargetProjector.Enabled);
					C<RadioButton>(list, "optTargetProjector").Checked = true;
					// Projector entries read as host or address followed by the setting name in
					// brackets.
					cmbTargetProjector.SelectedIndex = cmbTargetProjector.FindStringExact("localhost(PJ2)");
					C<CheckBox>(list, "chkShowOnlySelectedTarget").Checked = true;
					ListView lsvSchedule = C<ListView>(list, "lsvSchedule");
					Assert.Equal(new[] { "localhost" }, lsvSchedule.Items.Cast<ListViewItem>().Select(row => row.SubItems[(int)FormSchedule.SCHEDULELIST_SUBITEMS.COMMENT].Text));
					C<RadioButton>(list, "optTargetGroup").Checked = true;
					Assert.Equal(new[] { "All Projectors" }, lsvSchedule.Items.Cast<ListViewItem>().Select(row => row.SubItems[(int)FormSchedule.SCHEDULELIST_SUBITEMS.COMMENT].Text));
					// Closing without btnSubmit lets the click that opened the dialog return, and
					// nothing is saved.
					list.Close();
				});
			}
		}
	}
}
