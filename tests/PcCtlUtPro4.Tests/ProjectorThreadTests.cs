/*
 * Exercises CProjectorDataThread against the simulator through ProjectorRig. The rig supplies a
 * thread already connected to the simulator, unless blnConnect is false. It also gives access to
 * the simulator's State and to helpers that issue a command and return the event it ended with: Ok
 * for success and Fails for an error. Assertions on the thread's properties come only after that
 * event, because each command runs as a queued job on the worker. Simulator State is read under
 * lock because the simulator answers on its own thread. Results are checked in three places: the
 * thread's properties, the simulator's state, and the list view cells read through rig.Column.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PelviNex;
using PJData;
using Xunit;
using Cmd = PJData.CThreadCommandBase.ThreadCommand;
using Col = PJData.CProjectorDataThread.VIEWITEM_COLUMN;

namespace PcCtlUtPro4.Tests
{
	/// <summary>
	/// The projector thread's jobs, through CProjectorDataThread as the program creates it,
	/// against the simulator.
	/// </summary>
	public class ProjectorThreadTests
	{
		[Fact]
		public void ConnectThenPowerOnIsReadBackAndShown()
		{
			using (var rig = new ProjectorRig())
			{
				CProjectorDataThread pj = rig.Pj;
				Assert.True(pj.IsConnected);
				Assert.Equal("PJ-SIMULATOR", pj.LastModelName);
				Assert.True(pj.CurrentProfile.Adjustment3D);
				Assert.Equal(0, pj.PowerState);

				// Power value 1 leaves the simulator's RunningState at 4, which the next status
				// read reports as PowerState 1.
				rig.Ok(() => pj.CommandSetPower(1), Cmd.SetPower);
				lock (rig.Sim.State) Assert.Equal(4, rig.Sim.State.RunningState);
				rig.Ok(pj.CommandGetStatus, Cmd.GetStatus);
				Assert.Equal(1, pj.PowerState);
				Assert.Equal("Power on", pj.f_GetStatusString());
				Assert.Equal("Power on", rig.Column(Col.STATUS));
				// The SETTING column shows the address the rig connected to.
				Assert.Equal("127.0.0.1", rig.Column(Col.SETTING));

				// The toggle reads the running state first, then switches the other way.
				rig.Ok(pj.CommandSetPowerToggle, Cmd.SetPowerToggle);
				lock (rig.Sim.State) Assert.Equal(0, rig.Sim.State.RunningState);
			}
		}

		[Fact]
		public void InputAndMutesAreSetAndReadBackAndRefusedInStandby()
		{
			using (var rig = new ProjectorRig())
			{
				CProjectorDataThread pj = rig.Pj;
				// In standby the simulator refuses the mute: Code maps to BusCommandInvalid and
				// the error text carries the projector's own code -123 in parentheses.
				PjEvent refused = rig.Fails(() => pj.CommandSetPictureMute(1), Cmd.SetPictureMute);
				Assert.Equal((int)PjException.ErrorCode.BusCommandInvalid, refused.Code);
				Assert.Contains("(-123)", refused.Error);

				rig.Ok(() => pj.CommandSetPower(1), Cmd.SetPower);
				// Terminal 6 reads back as source 2 and slot 1, and is shown as Video.
				rig.Ok(() => pj.CommandSetInputTerminal(6), Cmd.SetInputTerminal);
				rig.Ok(() => pj.CommandSetPictureMute(1), Cmd.SetPictureMute);
				rig.Ok(pj.CommandGetStatus, Cmd.GetStatus);
				Assert.Equal(6, pj.InputSignal);
				Assert.Equal(2, pj.InputSource);
				Assert.Equal(1, pj.InputSlot);
				Assert.Equal("Video", pj.f_GetInputTerminalString());
				Assert.Equal(1, pj.PictureMuteState);
				Assert.Equal("On", rig.Column(Col.PICTUREMUTE));
				rig.Ok(() => pj.CommandSetPictureMute(0), Cmd.SetPictureMute);
				rig.Ok(pj.CommandGetStatus, Cmd.GetStatus);
				Assert.Equal(0, pj.PictureMuteState);
				lock (rig.Sim.State) Assert.Equal(0, rig.Sim.State.PictureMute);
			}
		}

		[Fact]
		public void ComponentGoesOutAsComputer1OnBothInputPathsAndScheduleEventsCarryTheirId()
		{
			// The profile of the simulated model lists Computer 1 and no component input.
			using (var rig = new ProjectorRig())
			{
				CProjectorDataThread pj = rig.Pj;
				rig.Ok(() => pj.CommandSetPower(1), Cmd.SetPower);
				rig.Ok(() => pj.CommandSetInputTerminal(6), Cmd.SetInputTerminal);
				// The profile lacks a component input, so ComponentOrYPbPr goes out as Computer 1:
				// the simulator's Input becomes 1 and InputSignal becomes 16.
				rig.Ok(() => pj.CommandSetInputTerminal(InputTerminal.ComponentOrYPbPr), Cmd.SetInputTerminal);
				lock (rig.Sim.State) Assert.Equal(1, rig.Sim.State.Input);
				Assert.Equal(16, pj.InputSignal);

				// Switching back to 6 first makes the scheduled path's change to input 1
				// observable.
				rig.Ok(() => pj.CommandSetInputTerminal(6), Cmd.SetInputTerminal);
				var when = new DateTime(2024, 5, 6, 7, 8, 0);
				// The scheduled variant takes an IMTYPE and timer ID 7, and its event echoes the
				// ID as TimerID and the time as Tag.
				PjEvent ev = rig.Ok(() => pj.CommandSetInputTerminalSchedule(IMTYPE.IM_COMPONENT1, 7, when), Cmd.SetInputTerminalSchedule);
				Assert.Equal(7, ev.TimerID);
				Assert.Equal(when, ev.Tag);
				lock (rig.Sim.State) Assert.Equal(1, rig.Sim.State.Input);
				Assert.Equal(16, pj.InputSignal);

				// A refused scheduled command reports through the schedule's error event.
				ev = rig.Fails(() => pj.CommandSetInputTerminalSchedule(0, 8, when), Cmd.SetInputTerminalSchedule);
				// IMTYPE 0 is rejected as ErrInvalidParam, and the event still carries timer ID 8.
				Assert.Equal(8, ev.TimerID);
				Assert.Equal((int)PjException.ErrorCode.ErrInvalidParam, ev.Code);
			}
		}

		[Fact]
		public void ProjectorNameIsSetAndReadBack()
		{
			using (var rig = new ProjectorRig())
			{
				CProjectorDataThread pj = rig.Pj;
				rig.Ok(() => pj.CommandSetPower(1), Cmd.SetPower);
				rig.Ok(() => pj.CommandSetProjectorName("Hall 2"), Cmd.SetProjectorName);
				// The simulator keeps the name as ASCII bytes.
				lock (rig.Sim.State) Assert.Equal("Hall 2", Encoding.ASCII.GetString(rig.Sim.State.Name));
				rig.Ok(pj.CommandGetProjectorName, Cmd.GetProjectorName);
				Assert.Equal("Hall 2", pj.ProjectorName);
				Assert.Equal("Hall 2", rig.Column(Col.PJNAME));
			}
		}

		[Fact]
		public void ErrorStatusBecomesRemarksAndNewErrorsOnlyLeavesOutTheKnownOnes()
		{
			using (var rig = new ProjectorRig())
			{
				CProjectorDataThread pj = rig.Pj;
				// Bit 0 of the first error byte reads back as a cover error.
				lock (rig.Sim.State) rig.Sim.State.ErrorStatus[0] = 0x01;
				rig.Ok(pj.CommandGetErrorStatus, Cmd.GetErrorStatus);
				CPJErrorStatusList remarks = pj.f_GetRemarkString(false, false);
				Assert.Single(remarks.ErrorsList);
				Assert.Equal("Cover error", ((CPJErrorStatus)remarks.ErrorsList[0]).ErrorString);
				Assert.Equal("!", rig.Column(Col.ERROR));
				Assert.Equal("Cover error", rig.Column(Col.REMARK));

				// 0x03 adds bit 1, a temperature error, beside the cover error.
				lock (rig.Sim.State) rig.Sim.State.ErrorStatus[0] = 0x03;
				rig.Ok(pj.CommandGetErrorStatus, Cmd.GetErrorStatus);
				Assert.Equal(2, pj.f_GetRemarkString(false, false).ErrorsList.Count);
				// GetPjErrMessage(1, true) returns only the error not reported before, so the
				// cover error is left out.
				CPJErrorStatusList fresh = pj.GetPjErrMessage(1, true);
				Assert.Single(fresh.ErrorsList);
				Assert.Equal("Temperature error", ((CPJErrorStatus)fresh.ErrorsList[0]).ErrorString);

				rig.Ok(pj.CommandGetErrorStatus, Cmd.GetErrorStatus);
				// A third read with unchanged bits gives no new errors.
				Assert.Empty(pj.f_GetRemarkString(true, true).ErrorsList);
			}
		}

		[Fact]
		public void UnreachableProjectorEndsInErrorsNotAHang()
		{
			// Binding port 0 and stopping again yields a loopback port with most likely no
			// listener, so the connect is refused instead of waiting.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string strPort = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
			probe.Stop();
			using (var rig = new ProjectorRig(blnConnect: false))
			{
				CProjectorDataThread pj = rig.Pj;
				PjEvent ev = rig.Fails(() => pj.CommandConnect(DeviceType.LAN, "127.0.0.1", strPort), Cmd.Connect);
				Assert.Equal((int)PjException.ErrorCode.InterfaceError, ev.Code);
				// The error text names the address and the port, separated by a space.
				Assert.Contains("127.0.0.1 " + strPort, ev.Error);
				Assert.False(pj.IsConnected);
				// The thread reports the error before it marks the connection failed.
				Assert.True(SpinWait.SpinUntil(() => pj.f_GetStatusString() == "Connection failed", 5000), pj.f_GetStatusString());

				// A later command on the unconnected thread fails with the same InterfaceError.
				ev = rig.Fails(() => pj.CommandSetPower(1), Cmd.SetPower);
				Assert.Equal((int)PjException.ErrorCode.InterfaceError, ev.Code);
			}
		}

		[Fact]
		public void StopRequestDropsTheQueueAndDisposeEndsTheWorker()
		{
			using (var rig = new ProjectorRig())
			using (var gate = new ManualResetEventSlim(false))
			{
				CProjectorDataThread pj = rig.Pj;
				bool blnStopped = false;
				// The first status read holds the worker until the queue is filled, then asks for
				// a stop from its own completion.
				pj.ProcessCompleted += (result, id, cmd) =>
				{
					// The handler runs on the worker, and blnStopped blocks only the first
					// GetStatus. Because the worker is held there, the other two commands are
					// still queued when the stop is requested.
					if (cmd == Cmd.GetStatus && !blnStopped)
					{
						blnStopped = true;
						// The 10 second limit keeps the test from hanging if gate.Set is never
						// reached.
						gate.Wait(10000);
						pj.f_RequestStop();
					}
				};
				pj.CommandGetStatus();
				pj.CommandGetRunningStatus();
				pj.CommandGetProjectorName();
				gate.Set();
				Assert.True(rig.Wait(Cmd.GetStatus).Completed);
				// The queued running-status read reports the stop as an error, while the name read
				// behind it raises no event at all.
				Assert.Equal("The operation was stopped by the user.", rig.Wait(Cmd.GetRunningStatus).Error);
				// Commands queued after the stop are served again.
				rig.Ok(pj.CommandGetErrorStatus, Cmd.GetErrorStatus);
				// Connect, the three results above; the name read was dropped.
				Assert.Equal(4, rig.EventCount);

				for (int i = 0; i < 50; i++)
				{
					pj.CommandGetStatus();
				}
				// Dispose is called with 50 status reads still queued.
				pj.Dispose();
				int intEvents = rig.EventCount;
				// The mutex named by rig.ID is taken without waiting, which must succeed once the
				// worker has ended.
				using (var worker = new Mutex(false, rig.ID.ToString()))
				{
					Assert.True(worker.WaitOne(0));
					worker.ReleaseMutex();
				}
				// Fewer than 54 events shows part of the queue was dropped, and an unchanged count
				// shows nothing ran after Dispose returned.
				Assert.True(intEvents < 4 + 50);
				Assert.Equal(intEvents, rig.EventCount);
			}
		}
	}
}
