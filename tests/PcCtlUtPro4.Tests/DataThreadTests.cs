/*
 * Runs CDataThread against two projector simulators on free loopback ports, each added to a fresh
 * CPcCtlUtPro4Data as a LAN projector. Every reply the thread raises is stored in m_Replies. Wait
 * picks out and removes the completed or error ends of one command, so each test enqueues events
 * and then waits for their ends. The constructor connects both projectors before any test runs.
 * The schedule tests drive the thread's virtual clock through StartGroupTask, so a 10:00 task
 * comes due within seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using PJData;
using ProjectorSimulator;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>CDataThread with real projector threads, each talking to a simulator.</summary>
	public sealed class DataThreadTests : IDisposable
	{
		readonly List<Simulator> m_Sims = new List<Simulator>();
		readonly List<CDataThreadEventBase> m_Replies = new List<CDataThreadEventBase>();
		readonly CPcCtlUtPro4Data m_Data;
		readonly CDataThread m_Thread;
		readonly int[] m_IDs;
		readonly int[] m_Ports = new int[2];

		public DataThreadTests()
		{
			// Passing false lets this succeed when the key is missing; the data object then starts
			// without settings saved by an earlier run.
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\PcCtlUtPro4", false);
			m_Data = new CPcCtlUtPro4Data(new string[0]);
			m_IDs = new int[2];
			for (int i = 0; i < 2; i++)
			{
				Simulator sim = new Simulator();
				m_Sims.Add(sim);
				// Port 0 lets each simulator take a free port, which Start returns and which the
				// projector entry gets as text.
				m_Ports[i] = sim.Start(0);
				m_IDs[i] = m_Data.AddProjector("PJ" + i, PelviNex.DeviceType.LAN, CProjectorData.TYPE_LAN.IP, "127.0.0.1", m_Ports[i].ToString(), true, "").DataID;
			}
			m_Thread = new CDataThread(m_Data);
			// Replies come from the thread's side; the lock guards the list against Wait, and
			// PulseAll wakes a waiting Wait so it counts again.
			m_Thread.ReplyReceived += reply =>
			{
				lock (m_Replies)
				{
					m_Replies.Add(reply);
					Monitor.PulseAll(m_Replies);
				}
			};
			m_Thread.Enqueue(new CDataThreadEventConnect { TargetList = m_IDs });
			// Waits up to 10 s for both Connect ends without checking whether they completed or
			// failed.
			Wait(CThreadCommandBase.ThreadCommand.Connect, 2);
		}

		public void Dispose()
		{
			m_Thread.Dispose();
			m_Data.DeleteAllProjectors();
			m_Data.Dispose();
			foreach (Simulator sim in m_Sims)
			{
				sim.Dispose();
			}
		}

		/// <summary>The ends (completed or error) of a command, once count of them came (10 s at most).</summary>
		List<CDataThreadEventBase> Wait(CThreadCommandBase.ThreadCommand command, int count)
		{
			DateTime dtEnd = DateTime.Now.AddSeconds(10);
			lock (m_Replies)
			{
				while (true)
				{
					List<CDataThreadEventBase> ends = m_Replies.FindAll(r =>
						(r is CDataThreadEventCommandCompleted c && c.CmdId == command) || (r is CDataThreadEventCommandErrorEnd e && e.CmdId == command));
					// Returns once count ends are in, or when Monitor.Wait times out on the time
					// left (clamped to zero), in which case fewer than count may come back.
					if (ends.Count >= count || !Monitor.Wait(m_Replies, dtEnd - DateTime.Now > TimeSpan.Zero ? dtEnd - DateTime.Now : TimeSpan.Zero))
					{
						// The ends are removed so a later Wait for the same command counts only
						// new ones; the transport log test waits for SetPower twice and needs a
						// second end.
						m_Replies.RemoveAll(ends.Contains);
						return ends;
					}
				}
			}
		}

		[Fact]
		public void RequestForTwoProjectorsSwitchesBothAndEachReplyNamesTheCommand()
		{
			m_Thread.Enqueue(new CDataThreadEventSetPower { TargetList = m_IDs, PowerStatus = 1 });

			List<CDataThreadEventBase> ends = Wait(CThreadCommandBase.ThreadCommand.SetPower, 2);
			Assert.Equal(2, ends.Count);
			Assert.All(ends, r => Assert.IsType<CDataThreadEventCommandCompleted>(r));
			int[] ids = { ((CDataThreadEventCommandCompleted)ends[0]).ItemID, ((CDataThreadEventCommandCompleted)ends[1]).ItemID };
			Array.Sort(ids);
			Assert.Equal(m_IDs, ids);
			Assert.All(m_Sims, sim => Assert.Equal(4, sim.State.RunningState));
		}

		[Fact]
		public void RequestForAnUnknownProjectorEndsInAnError()
		{
			m_Thread.Enqueue(new CDataThreadEventSetPictureMute { TargetList = new[] { 999 }, PictureMuteStatus = 1 });

			CDataThreadEventCommandErrorEnd error = Assert.IsType<CDataThreadEventCommandErrorEnd>(Assert.Single(Wait(CThreadCommandBase.ThreadCommand.SetPictureMute, 1)));
			Assert.Equal(999, error.ItemID);
			Assert.False(string.IsNullOrEmpty(error.ErrorMsg));
		}

		[Fact]
		public void TransportLogHoldsTheFramesOnlyWhileEnabled()
		{
			string strDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			// The log name carries today's date as yyyyMMdd, in a new directory, so no file left
			// from before can satisfy the checks.
			string strLog = Path.Combine(strDir, "Transport_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
			m_Thread.Enqueue(new CDataThreadEventChangeLogPath { Path = strDir });
			// Logging is off for the first power-on; all three events are enqueued in this order
			// before anything is awaited.
			m_Thread.Enqueue(new CDataThreadEventLogEnable { Enable = false });
			m_Thread.Enqueue(new CDataThreadEventSetPower { TargetList = new[] { m_IDs[0] }, PowerStatus = 1 });
			Wait(CThreadCommandBase.ThreadCommand.SetPower, 1);
			// A short pause gives a late log write the chance to appear before its absence is
			// checked.
			Thread.Sleep(300);
			Assert.False(File.Exists(strLog));

			m_Thread.Enqueue(new CDataThreadEventLogEnable { Enable = true });
			m_Thread.Enqueue(new CDataThreadEventSetPower { TargetList = new[] { m_IDs[0] }, PowerStatus = 0 });
			Wait(CThreadCommandBase.ThreadCommand.SetPower, 1);
			// Read as an editor would, letting the log go on writing: a read that barred writing
			// would cost the log its next line.
			Func<string> read = () =>
			{
				using (var reader = new StreamReader(new FileStream(strLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				{
					return reader.ReadToEnd();
				}
			};
			// Polls for up to 15 s until the reply to the second request is in the file.
			Assert.True(SpinWait.SpinUntil(() => File.Exists(strLog) && read().Contains("\tReceive\t22 01"), 15000));
			string[] lines = File.ReadAllLines(strLog);
			// Two lines: the frame sent and the reply of the logged request, and nothing from the
			// first request.
			Assert.Equal(2, lines.Length);
			Assert.EndsWith("\t127.0.0.1:" + m_Ports[0] + "\tSend\t02 01 00 00 00 03", lines[0]);
		}

		/// <summary>
		/// A task at 10:00 today for a group of the given projectors, started on a clock that runs
		/// five seconds a tick from just before 10:00.
		/// </summary>
		CScheduleData StartGroupTask(CScheduleData.FUNCTION_ID function, params int[] ids)
		{
			VirtualTime.CVirtualTime clock = m_Thread.VirtualTime;
			// With 20 s to go and 5 s added per tick, the virtual clock passes 10:00 after four
			// ticks, about four seconds at one tick a second.
			DateTime dtStart = DateTime.Today.AddHours(10).AddSeconds(-20);
			clock.VirtualDate = dtStart;
			clock.VirtualSecond = 0;
			clock.VirtualTimeIncrease = 5;
			clock.VirtualTimeApplay = true;
			// Waits until GetNowTime reports the virtual time, within 15 s of the start, before
			// anything depends on it.
			Assert.True(SpinWait.SpinUntil(() => Math.Abs(((DateTime)clock.GetNowTime() - dtStart).TotalSeconds) < 15, 5000));
			int intGroup = m_Data.UpdateGroupDataAtCreateGroup("Hall");
			foreach (CProjectorGroup group in m_Data.m_ProjectorGroups)
			{
				if (group.m_intGroupID == intGroup)
				{
					foreach (int id in ids)
					{
						group.m_RegisteredProjectorID.Add(id, id);
					}
				}
			}
			var task = new CScheduleData(dtStart);
			task.TargetType = CScheduleData.TARGET_TYPE.TT_GROUP;
			// The target is named by the group tree's root text from the resources followed by the
			// group name.
			task.TargetName = new CommonLib.CResourceAccess("PcCtlUtPro4Res").GetString("GroupTreeGroup") + "\\Hall";
			task.Function = function;
			task.DurationType = CScheduleData.DURATION_TYPE.DT_DAYOFWEEK;
			// One bit per weekday, shifted by DayOfWeek: on a Wednesday (3) this gives 8, so the
			// task is due on today's weekday only.
			task.DayOfWeekBits = (byte)(1 << (int)dtStart.DayOfWeek);
			task.Time = new TimeSpan(10, 0, 0);
			m_Data.ScheduleManager.f_AddSchedule(task, false);
			m_Thread.Enqueue(new CDataThreadEventScheduleStart { Date = clock.GetNowTime() });
			// The task is taken from the execute list once ScheduleStart has put it there; it is
			// the only one, so index 0.
			Assert.True(SpinWait.SpinUntil(() => m_Data.ExcuteSchedule.ScheduleData.Count > 0, 15000));
			return (CScheduleData)m_Data.ExcuteSchedule.ScheduleData.GetByIndex(0);
		}

		[Fact]
		public void DueTaskRunsOnItsProjectorAndEndsCompleted()
		{
			CScheduleData run = StartGroupTask(CScheduleData.FUNCTION_ID.FID_POWERON, m_IDs[1]);

			Assert.True(SpinWait.SpinUntil(() => run.Status == CScheduleData.STATUS_TYPE.ST_COMPLETED, 15000));
			// Only the second projector is in the group, so the first keeps its RunningState.
			Assert.Equal(0, m_Sims[0].State.RunningState);
			Assert.Equal(4, m_Sims[1].State.RunningState);
		}

		[Fact]
		public void TaskIsNotCompletedWhileAProjectorWaitsForItsRetry()
		{
			// Both projectors are in standby and refuse picture mute; the first is powered on
			// before its retry, the second runs out of retries.
			CScheduleData run = StartGroupTask(CScheduleData.FUNCTION_ID.FID_PICMUTEON, m_IDs);
			// Both projectors must have a detail entry and be in EX_RETRY before the first
			// simulator is changed.
			Assert.True(SpinWait.SpinUntil(() => run.ExcuteAdminInfo.Detailes.Count == 2 && Array.TrueForAll(m_IDs, id =>
				((CScheduleExcuteAdminInfoSub)run.ExcuteAdminInfo.Detailes[id]).Status == CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_RETRY), 15000));
			// Changes the first simulator's RunningState so that its retry of picture mute
			// succeeds.
			m_Sims[0].State.RunningState = 4;

			Assert.True(SpinWait.SpinUntil(() => m_Sims[0].State.PictureMute == 1, 15000));
			// For one more second the task must stay unexecuted while the second projector still
			// waits for its retry.
			Assert.False(SpinWait.SpinUntil(() => run.Status != CScheduleData.STATUS_TYPE.ST_UNEXECUTION, 1000));
			// Once the second projector's retries run out, the task ends failed, although the
			// first succeeded.
			Assert.True(SpinWait.SpinUntil(() => run.Status == CScheduleData.STATUS_TYPE.ST_FAILED, 30000));
		}
	}
}
