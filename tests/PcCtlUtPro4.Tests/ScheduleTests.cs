/*
 * Tests of the schedule model: a schedule file with its no-operating dates is saved and loaded
 * back, weekly and dated schedules are expanded into single dated runs, the manager reuses keys
 * and stops at its count limit, and the virtual clock raises its minute and date events. Both
 * helpers build schedules from the same fixed Monday, 2025-01-06 10:00:20, so every expected run
 * date below is counted from that time. The file test works in a fresh temporary folder and
 * deletes it at the end. The clock test waits up to ten seconds for three events that are raised
 * off the test thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ScheduleFile;
using VirtualTime;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	public class ScheduleTests
	{
		// A Monday.
		static readonly DateTime Monday = new DateTime(2025, 1, 6, 10, 0, 20);

		/// <summary>
		/// Builds a weekly schedule that runs at hour:minute on each day whose DAYOFWEEK_BIT flag
		/// is set in bits; seconds are zero, so every run falls on a whole minute.
		/// </summary>
		static CScheduleData Weekly(string target, byte bits, int hour, int minute)
		{
			var data = new CScheduleData(Monday);
			data.TargetName = target;
			data.DurationType = CScheduleData.DURATION_TYPE.DT_DAYOFWEEK;
			data.DayOfWeekBits = bits;
			data.Time = new TimeSpan(hour, minute, 0);
			return data;
		}

		/// <summary>
		/// Builds a date schedule from start; a finish day is set only when one is given, and
		/// UseFinishDay follows whether it was given.
		/// </summary>
		static CScheduleData Dated(string target, DateTime start, DateTime? finish, int hour, int minute)
		{
			var data = new CScheduleData(Monday);
			data.TargetName = target;
			data.DurationType = CScheduleData.DURATION_TYPE.DT_DATE;
			data.StartDay = start;
			data.UseFinishDay = finish.HasValue;
			if (finish.HasValue)
			{
				data.FinishDay = finish.Value;
			}
			data.Time = new TimeSpan(hour, minute, 0);
			return data;
		}

		[Fact]
		public void ScheduleFileKeepsSchedulesAndNoOperatingDates()
		{
			// A random folder name keeps runs apart; the file is written there and read back from
			// there.
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			// The target name holds a backslash, a semicolon and spaces, so saving and loading
			// must keep those characters intact.
			var weekly = Weekly("Group\\Hall; east", (byte)(CScheduleData.DAYOFWEEK_BIT.DBIT_MONDAY | CScheduleData.DAYOFWEEK_BIT.DBIT_FRIDAY), 8, 30);
			weekly.Function = CScheduleData.FUNCTION_ID.FID_INPUTCHANGE;
			weekly.InputTerminal = CScheduleData.INPUTTERMINAL_ID.IID_LAN2;
			// The leading and trailing spaces must survive the round trip as well.
			weekly.Comment = " morning input ";
			// Start and finish carry a time of day, 07:05:09, that differs from the run time
			// 21:15, so StartDay and FinishDay are compared down to the second.
			var dated = Dated("192.168.0.10", new DateTime(2025, 2, 3, 7, 5, 9), new DateTime(2025, 2, 7, 7, 5, 9), 21, 15);
			dated.TargetType = CScheduleData.TARGET_TYPE.TT_PROJECTOR;
			dated.Function = CScheduleData.FUNCTION_ID.FID_POWEROFF;
			dated.Enable = false;
			dated.Status = CScheduleData.STATUS_TYPE.ST_FAILED;
			var holidays = new CNoOperatingDate();
			// One holiday has an afternoon time and one lies far in the past; both must come back,
			// as the count of two below checks.
			holidays.Add(new DateTime(2025, 2, 5, 13, 0, 0));
			holidays.Add(new DateTime(2000, 1, 1));

			var save = new CScheduleFile(dir, "Schedule.scd");
			save.Schedule.f_AddSchedule(weekly, false);
			save.Schedule.f_AddSchedule(dated, false);
			save.SetHolidayParam(holidays);
			Assert.True(save.SaveScheduleFile(Path.Combine(dir, "Schedule.scd"), true));

			var load = new CScheduleFile(dir, "Schedule.scd");
			Assert.True(load.LoadScheduleFile(true));
			Assert.Equal(2, load.Schedule.ScheduleData.Count);
			// ScheduleData is keyed by uint, so the keys are written 0u and 1u; they follow the
			// order of the f_AddSchedule calls.
			var back = new[] { (CScheduleData)load.Schedule.ScheduleData[0u], (CScheduleData)load.Schedule.ScheduleData[1u] };
			var sent = new[] { weekly, dated };
			for (int i = 0; i < 2; i++)
			{
				Assert.Equal(sent[i].TargetType, back[i].TargetType);
				Assert.Equal(sent[i].TargetName, back[i].TargetName);
				Assert.Equal(sent[i].Function, back[i].Function);
				Assert.Equal(sent[i].InputTerminal, back[i].InputTerminal);
				Assert.Equal(sent[i].DurationType, back[i].DurationType);
				Assert.Equal(sent[i].StartDay, back[i].StartDay);
				Assert.Equal(sent[i].FinishDay, back[i].FinishDay);
				Assert.Equal(sent[i].Time, back[i].Time);
				Assert.Equal(sent[i].DayOfWeekBits, back[i].DayOfWeekBits);
				Assert.Equal(sent[i].Enable, back[i].Enable);
				Assert.Equal(sent[i].UseFinishDay, back[i].UseFinishDay);
				Assert.Equal(sent[i].Comment, back[i].Comment);
				Assert.Equal(sent[i].Status, back[i].Status);
			}

			Assert.Equal(2, load.HolidayCnt);
			var loaded = new CNoOperatingDate();
			// HolidayData is read by index up to HolidayCnt and fed into a fresh CNoOperatingDate
			// so that its lookups can be tested.
			for (int i = 0; i < load.HolidayCnt; i++)
			{
				loaded.Add(load.HolidayData[i]);
			}
			// The lookup matches by day: 23:59 on 5 February hits the holiday stored at 13:00,
			// while the day before misses.
			Assert.True(loaded.IsNoOperatingDate(new DateTime(2025, 2, 5, 23, 59, 0)));
			Assert.False(loaded.IsNoOperatingDate(new DateTime(2025, 2, 4)));
			Assert.True(loaded.IsNoOperatingDate(0));
			// Remove also goes by day: 08:00 clears the entry that was added at 13:00.
			loaded.Remove(new DateTime(2025, 2, 5, 8, 0, 0));
			Assert.False(loaded.IsNoOperatingDate(new DateTime(2025, 2, 5)));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void ExpandingGivesEachRunOfTheComingSevenDays()
		{
			var manager = new CScheduleManager();
			// Monday and Wednesday at 09:00: this Monday's run is past, next Monday's is inside.
			manager.f_AddSchedule(Weekly("A", (byte)(CScheduleData.DAYOFWEEK_BIT.DBIT_MONDAY | CScheduleData.DAYOFWEEK_BIT.DBIT_WEDNESDAY), 9, 0), false);
			// The current minute counts.
			manager.f_AddSchedule(Weekly("B", (byte)CScheduleData.DAYOFWEEK_BIT.DBIT_MONDAY, 10, 0), false);
			// C yields a single run, on Thursday 9 January at 18:30.
			manager.f_AddSchedule(Dated("C", new DateTime(2025, 1, 9), null, 18, 30), false);
			// Sunday to the Friday after: only Sunday and the Monday morning are in the window.
			manager.f_AddSchedule(Dated("D", new DateTime(2025, 1, 12), new DateTime(2025, 1, 17), 7, 0), false);
			// E at 10:00 on the next Monday is left out, while B at 10:00 on this Monday is kept:
			// the window starts at the current minute and ends before that same minute seven days
			// later.
			manager.f_AddSchedule(Dated("E", new DateTime(2025, 1, 13), null, 10, 0), false);
			// F would run at noon on the days set in 0x7f, but a disabled schedule yields no runs
			// at all.
			var disabled = Weekly("F", 0x7f, 12, 0);
			disabled.Enable = false;
			manager.f_AddSchedule(disabled, false);

			// Each run becomes its own DT_DATE entry, with StartDay holding the run's date and
			// time and the status ST_UNEXECUTION, as the loop checks.
			SortedList expanded = manager.MakeExpandSchedules(Monday, false);

			var runs = new List<string>();
			var execute = new CScheduleManager();
			foreach (CScheduleData data in expanded.Values)
			{
				Assert.Equal(CScheduleData.DURATION_TYPE.DT_DATE, data.DurationType);
				Assert.Equal(CScheduleData.STATUS_TYPE.ST_UNEXECUTION, data.Status);
				runs.Add(data.TargetName + " " + ((DateTime)data.StartDay).ToString("MM-dd HH:mm"));
				// The runs are fed to a second manager so that its lookup by day can be tested.
				execute.f_AddExpandSchedule(data);
			}
			// The runs are sorted as text, so the order of the expanded list does not matter.
			runs.Sort();
			Assert.Equal(new[] { "A 01-08 09:00", "A 01-13 09:00", "B 01-06 10:00", "C 01-09 18:30", "D 01-12 07:00", "D 01-13 07:00" }, runs);

			// The engine's list for one day: that day's runs only, time of day left out.
			SortedList wednesday = execute.GetSpecifiedDateTimeSchedule(new DateTime(2025, 1, 8, 23, 0, 0));
			Assert.Single(wednesday);
			Assert.Equal("A", ((CScheduleData)wednesday.GetByIndex(0)).TargetName);
		}

		[Fact]
		public void ManagerStopsAtItsLimitAndReusesAFreedKey()
		{
			// Keys 0, 1 and 2 are taken and key 1 is freed; the next add fills that gap rather
			// than taking 3.
			var manager = new CScheduleManager();
			for (int i = 0; i < 3; i++)
			{
				manager.f_AddSchedule(Weekly("T" + i, 1, 9, 0), false);
			}
			manager.f_RemoveSchedule(1);
			manager.f_AddSchedule(Weekly("T3", 1, 9, 0), false);
			Assert.Equal(new object[] { 0u, 1u, 2u }, new ArrayList(manager.ScheduleData.Keys).ToArray());
			Assert.Equal("T3", ((CScheduleData)manager.ScheduleData[1u]).TargetName);

			// This loop adds five past SCHEDULECOUNT_MAX; the extra adds are refused and the count
			// stays at the limit.
			for (int i = 3; i < CScheduleManager.SCHEDULECOUNT_MAX + 5; i++)
			{
				manager.f_AddSchedule(Weekly("T", 1, 9, 0), false);
			}
			Assert.Equal(CScheduleManager.SCHEDULECOUNT_MAX, manager.ScheduleData.Count);
			Assert.True(manager.f_IsMaxSchedule("T", true));
		}

		[Fact]
		public void VirtualClockRaisesMinuteAndDateChanges()
		{
			// Each tick moves the virtual time on by one minute: two ticks take 23:58:30 to
			// 00:00:30.
			var clock = new CVirtualTime();
			clock.VirtualTimeApplay = true;
			clock.VirtualTimeIncrease = 60;
			clock.VirtualDate = new DateTime(2025, 1, 6, 23, 58, 30);
			clock.LastDateTime = clock.VirtualDate;
			var events = new List<string>();
			var threeDone = new ManualResetEvent(false);
			// The handlers run off the test thread, so each add and the final read lock the list.
			clock.OnDateChange += now => { lock (events) events.Add("date " + ((DateTime)now).ToString("dd HH:mm")); };
			clock.OnMinuteChange += now =>
			{
				lock (events)
				{
					events.Add("minute " + ((DateTime)now).ToString("dd HH:mm"));
					// Three events are expected: the minute into 23:59, then at midnight the date
					// change ahead of its minute change.
					if (events.Count >= 3)
					{
						threeDone.Set();
					}
				}
			};
			clock.Start();
			bool done = threeDone.WaitOne(10000);
			// Stop runs whether or not the wait succeeded, so the clock does not keep ticking
			// after the test.
			clock.Stop();

			Assert.True(done);
			lock (events)
			{
				Assert.Equal(new[] { "minute 06 23:59", "date 07 00:00", "minute 07 00:00" }, events);
			}
			Assert.True(clock.DateChangeEvent);
			Assert.Equal(new DateTime(2025, 1, 7, 0, 0, 30), clock.GetNowTime());
		}
	}
}
