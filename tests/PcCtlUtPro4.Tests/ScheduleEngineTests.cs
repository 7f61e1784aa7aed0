/*
 * Runs CScheduleThread the way the data thread does, on a CPcCtlUtPro4Data holding three LAN
 * projectors and a power-on task. Two of the projectors are in group Hall, and the task is aimed
 * at that group on Mondays at 10:00. StartEngine expands the stored schedule for the Start day
 * into ExcuteSchedule, then queues commands to set the log path, enable the log and execute. The
 * tests feed times through UpdateTime and watch the ExecuteSchedule callbacks, each carrying the
 * task key and one projector ID. Report then plays the data thread's part, either queueing a retry
 * or setting the final status and queueing a log entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using CommonLib;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>
	/// The schedule engine (CScheduleThread) driven as the data thread drives it.
	/// </summary>
	public class ScheduleEngineTests : IDisposable
	{
		// A Monday; the task runs at 10:00.
		static readonly DateTime Start = new DateTime(2025, 1, 6, 9, 59, 40);
		/// <summary>
		/// Five seconds into the task's minute; used both as the time fed to the engine and as the
		/// logged time.
		/// </summary>
		static readonly DateTime Due = new DateTime(2025, 1, 6, 10, 0, 5);

		readonly CResourceAccess m_Res = new CResourceAccess("PcCtlUtPro4Res");
		readonly CPcCtlUtPro4Data m_Data = new CPcCtlUtPro4Data(new string[0]);
		readonly string m_LogDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		readonly int m_Pj1, m_Pj2;
		CScheduleThread m_Thread;
		uint m_Key;

		public ScheduleEngineTests()
		{
			m_Pj1 = m_Data.AddProjector("Hall left", PelviNex.DeviceType.LAN, PJData.CProjectorData.TYPE_LAN.IP, "127.0.0.1", "7142", true, "").DataID;
			// Cut at the log field's width inside a two-byte character.
			m_Pj2 = m_Data.AddProjector("a" + new string('メ', 24), PelviNex.DeviceType.LAN, PJData.CProjectorData.TYPE_LAN.IP, "127.0.0.2", "7142", true, "").DataID;
			m_Data.AddProjector("Lobby", PelviNex.DeviceType.LAN, PJData.CProjectorData.TYPE_LAN.IP, "127.0.0.3", "7142", true, "");
			// The new group's ID is looked up to register projectors 1 and 2 in it. Lobby stays
			// outside, so it must never run.
			int groupID = m_Data.UpdateGroupDataAtCreateGroup("Hall");
			foreach (CProjectorGroup group in m_Data.m_ProjectorGroups)
			{
				if (group.m_intGroupID == groupID)
				{
					group.m_RegisteredProjectorID.Add(m_Pj1, m_Pj1);
					group.m_RegisteredProjectorID.Add(m_Pj2, m_Pj2);
				}
			}

			var task = new CScheduleData(Start);
			task.TargetType = CScheduleData.TARGET_TYPE.TT_GROUP;
			// A group target is named by the resource's root node text plus the group path.
			task.TargetName = m_Res.GetString("GroupTreeGroup") + "\\Hall";
			task.Function = CScheduleData.FUNCTION_ID.FID_POWERON;
			task.DurationType = CScheduleData.DURATION_TYPE.DT_DAYOFWEEK;
			task.DayOfWeekBits = (byte)CScheduleData.DAYOFWEEK_BIT.DBIT_MONDAY;
			task.Time = new TimeSpan(10, 0, 0);
			task.Comment = "open";
			m_Data.ScheduleManager.f_AddSchedule(task, false);
		}

		public void Dispose()
		{
			if (m_Thread != null)
			{
				m_Thread.Dispose();
			}
			m_Data.Dispose();
		}

		/// <summary>What the data thread does to start the engine for a day.</summary>
		void StartEngine(CScheduleThread.ScheduleExecuteEventDelegate onExecute)
		{
			m_Data.ExcuteSchedule = new CScheduleManager();
			foreach (CScheduleData run in m_Data.ScheduleManager.MakeExpandSchedules(Start, false).Values)
			{
				m_Data.ExcuteSchedule.f_AddExpandSchedule(run);
			}
			// The first key of the expanded runs; the single task gives a single run.
			m_Key = (uint)m_Data.ExcuteSchedule.ScheduleData.GetKey(0);
			m_Thread = new CScheduleThread(m_Data);
			m_Thread.ExecuteSchedule += onExecute;
			// Log path and log enable are queued ahead of the execute command.
			m_Thread.EnqueCommand(new CScheduleThreadCommandSetLogPath { LogPath = m_LogDir });
			m_Thread.EnqueCommand(new CScheduleThreadCommandSetLogEnable { LogEnable = true });
			m_Thread.EnqueCommand(new CScheduleThreadCommandExecute { Date = Start });
		}

		/// <summary>
		/// The data thread's handling of one projector's result: a failure is retried while retries
		/// are left, a final result is logged.
		/// </summary>
		void Report(uint key, int commID, bool ok)
		{
			var task = (CScheduleData)m_Data.ExcuteSchedule.ScheduleData[key];
			var sub = (CScheduleExcuteAdminInfoSub)task.ExcuteAdminInfo.Detailes[commID];
			// IsRetryMax ends the loop, so a projector that always fails is called three times:
			// the first call and two retries.
			if (!ok && !sub.IsRetryMax())
			{
				sub.Status = CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_RETRY;
				m_Thread.EnqueCommand(new CScheduleThreadCommandExcuteRetry { IdxKey = key, CommID = commID });
				return;
			}
			// The final status is set before the log command is queued.
			sub.Status = ok ? CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_SUCCESS : CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_ERROR;
			m_Thread.EnqueCommand(new CScheduleThreadCommandAddLog
			{
				CommID = commID,
				ScheduleData = task,
				dtTime = Due,
				Status = ok ? CScheduleData.STATUS_TYPE.ST_COMPLETED : CScheduleData.STATUS_TYPE.ST_FAILED,
				ErrorMsg = ok ? "" : "no answer"
			});
		}

		[Fact]
		public void DueGroupTaskRunsOncePerProjectorAtItsMinute()
		{
			var calls = new List<string>();
			StartEngine((key, commID) => { lock (calls) calls.Add(key + "/" + commID); });
			// Fifteen seconds past Start the task's minute has not begun, so nothing runs.
			m_Thread.UpdateTime(Start.AddSeconds(15));
			Thread.Sleep(300);
			lock (calls) Assert.Empty(calls);

			// An update inside the due minute and one 30 seconds later must still run each group
			// member exactly once, and never Lobby.
			m_Thread.UpdateTime(Due);
			m_Thread.UpdateTime(Due.AddSeconds(30));
			Thread.Sleep(300);
			lock (calls)
			{
				calls.Sort();
				var expected = new List<string> { m_Key + "/" + m_Pj1, m_Key + "/" + m_Pj2 };
				expected.Sort();
				Assert.Equal(expected, calls);
			}
		}

		[Fact]
		public void NoOperatingDateRunsNothingAndEndsAsNoAction()
		{
			// Marking the due day as a no-operating date skips the run and leaves the task at
			// ST_NOACTION.
			m_Data.NoOperatingDate.Add(Due);
			int calls = 0;
			StartEngine((key, commID) => Interlocked.Increment(ref calls));
			m_Thread.UpdateTime(Due);
			Thread.Sleep(300);

			Assert.Equal(0, calls);
			Assert.Equal(CScheduleData.STATUS_TYPE.ST_NOACTION, ((CScheduleData)m_Data.ExcuteSchedule.ScheduleData[m_Key]).Status);
		}

		[Fact]
		public void FailureIsRetriedTwiceThenBothResultsAreLogged()
		{
			var attempts = new Dictionary<int, int>();
			// Counts one ScheduleLogSaved per projector's final result.
			var twoLogs = new CountdownEvent(2);
			StartEngine((key, commID) =>
			{
				lock (attempts)
				{
					attempts[commID] = attempts.ContainsKey(commID) ? attempts[commID] + 1 : 1;
				}
				// Only projector 1 succeeds; projector 2 fails on every attempt.
				Report(key, commID, commID == m_Pj1);
			});
			m_Thread.ScheduleLogSaved += () => twoLogs.Signal();
			m_Thread.UpdateTime(Due);

			Assert.True(twoLogs.Wait(20000));
			Assert.Equal(1, attempts[m_Pj1]);
			Assert.Equal(3, attempts[m_Pj2]);
			// The log file is named after the day and read in code page 932.
			string[] lines = File.ReadAllLines(Path.Combine(m_LogDir, "Schedule_20250106.log"), Encoding.GetEncoding(932));
			Assert.Equal(2, lines.Length);
			string ok = Array.Find(lines, l => l.Contains("Hall left,"));
			string failed = Array.Find(lines, l => l.Contains("a" + new string('メ', 19) + ","));
			Assert.StartsWith("2025/01/06 10:00:05, " + m_Res.GetString("GroupTreeGroup") + "\\Hall,", ok);
			Assert.Contains(m_Res.GetString("ScheduleEditComboItemPowerOn") + ",", ok);
			Assert.Contains(m_Res.GetString("ScheduleStatusOK") + ",", ok);
			Assert.EndsWith(", open", ok);
			// The failed line carries the NG status, the error text after three padding spaces,
			// and the comment.
			Assert.Contains(m_Res.GetString("ScheduleStatusNG") + ",   no answer, open", failed);
		}
	}
}
