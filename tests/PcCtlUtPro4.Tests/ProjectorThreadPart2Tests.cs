/*
 * Drives CProjectorDataThread directly against a simulator through ProjectorRig and checks gains,
 * 3D options, keystone, lamp and lens commands, full updates, raw commands and offline mode. Each
 * command is queued and its result event awaited with Ok or Fails, after which the thread's
 * properties, its list-view columns or the simulator's state under lock are compared. PoweredRig
 * gives most tests a connected projector that has already been powered on.
 */
using System;
using System.Collections;
using PelviNex;
using PJData;
using Xunit;
using Cmd = PJData.CThreadCommandBase.ThreadCommand;
using Col = PJData.CProjectorDataThread.VIEWITEM_COLUMN;

namespace PcCtlUtPro4.Tests
{
	/// <summary>
	/// Gains, 3D and keystone, lamp and lens, hour meters, MAC, raw command and offline mode,
	/// through CProjectorDataThread against the simulator.
	/// </summary>
	public class ProjectorThreadPart2Tests
	{
		/// <summary>
		/// Connects through ProjectorRig, then powers the simulator on.
		/// </summary>
		private static ProjectorRig PoweredRig()
		{
			var rig = new ProjectorRig();
			rig.Ok(() => rig.Pj.CommandSetPower(1), Cmd.SetPower);
			return rig;
		}

		[Fact]
		public void AllGainsAreReadAndOneIsSetAbsoluteAndRelative()
		{
			using (var rig = PoweredRig())
			{
				CProjectorDataThread pj = rig.Pj;
				// After this, the thread holds each gain's value, range and 3D flags as the
				// simulator reports them.
				rig.Ok(() => pj.CommandGetAllGain(true), Cmd.GetAllGain);
				Assert.Equal(50, pj.BrightnessCurrent);
				Assert.Equal(-50, pj.HueMin);
				Assert.Equal(63, pj.VolumeMax);
				Assert.Equal(1, pj.ColorTemperature_3D.CurrentVal);
				Assert.True(pj.IsAdjWhtBalContrastB_3D);
				Assert.True(pj.IsAdjSyncDelay_3D);

				rig.Ok(() => pj.CommandSetGain(CThreadCommandBase.GAIN_DETAIL_NO.GDN_BRIGHT, CThreadCommandBase.PICTUREGAINADJUST_SUBNO,
					CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE, 70), Cmd.SetGain);
				// Relative mode adds the step to the current value: 70 then -5 gives 65, as read
				// back.
				rig.Ok(() => pj.CommandSetGain(CThreadCommandBase.GAIN_DETAIL_NO.GDN_BRIGHT, CThreadCommandBase.PICTUREGAINADJUST_SUBNO,
					CThreadCommandBase.GAIN_ADJUST_MODE.GAM_RELATIVE, -5), Cmd.SetGain);
				rig.Ok(pj.CommandGetBrightness, Cmd.GetBrightness);
				Assert.Equal(65, pj.BrightnessCurrent);
				// 64 is past the volume maximum of 63 read above, so the command fails with
				// ErrInvalidParam.
				PjEvent ev = rig.Fails(() => pj.CommandSetGain(CThreadCommandBase.GAIN_DETAIL_NO.GDN_VOLUME, 0,
					CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE, 64), Cmd.SetGain);
				Assert.Equal((int)PjException.ErrorCode.ErrInvalidParam, ev.Code);
			}
		}

		[Fact]
		public void ThreeDGainAndOptionAndKeystoneAreSetAndReadBack()
		{
			using (var rig = PoweredRig())
			{
				CProjectorDataThread pj = rig.Pj;
				// Setting the green brightness leaves the red one at 0.
				rig.Ok(() => pj.CommandSet3DGain((int)_3D_GAIN_ID.WHITE_BALANCE, (int)_3D_WHTBAL_SUBID.BRIGHTNESS_G, 0, -7), Cmd.Set3DGain);
				rig.Ok(() => pj.CommandGet3DGain((int)_3D_GAIN_ID.WHITE_BALANCE, (int)_3D_WHTBAL_SUBID.BRIGHTNESS_G), Cmd.Get3DGain);
				Assert.Equal(-7, pj.WhtBalBrightnessG_3D.CurrentVal);
				Assert.Equal(0, pj.WhtBalBrightnessR_3D.CurrentVal);

				rig.Ok(() => pj.CommandSet3DOption((int)_3D_PARAM_ID.SYNC_DELAY, 40), Cmd.Set3DOption);
				// The sync-delay option is stored in the simulator's Params3D[3].
				lock (rig.Sim.State) Assert.Equal(40, rig.Sim.State.Params3D[3].Current);
				rig.Ok(() => pj.CommandGet3DOption((int)_3D_PARAM_ID.SYNC_DELAY), Cmd.Get3DOption);
				Assert.Equal(40, pj.SyncDelay_3D.CurrentVal);
				Assert.Equal(100, pj.SyncDelay_3D.MaxVal);

				rig.Ok(() => pj.CommandSetKeyston((int)GEOMETRIC_GAIN_ID.KEYSTONE, (int)KEYSTONE_SUBID.HORIZONTAL, 0, 12, true), Cmd.SetKeyston);
				// The horizontal keystone sits under key 21 << 8 = 5376, and the thread's own
				// value is updated without a separate read.
				lock (rig.Sim.State) Assert.Equal(12, rig.Sim.State.Gains[21 << 8].Current);
				Assert.Equal(12, pj.KeystoneH.CurrentVal);
				Assert.Equal(-30, pj.KeystoneH.MinVal);
			}
		}

		[Fact]
		public void LampSetupsAreReadAndWrittenAndTheShutterCloses()
		{
			using (var rig = PoweredRig())
			{
				CProjectorDataThread pj = rig.Pj;
				rig.Ok(pj.CommandGetLampSetups, Cmd.GetLampSetups);
				Assert.Equal(LAMP_MODE.LM_NORMAL, pj.LampMode);
				Assert.Equal(8, pj.LampIntervalMode);

				// One entry that asks for eco lamp mode.
				var args = new ArrayList { new CSetupOptionsArgs { Kind = CSetupArgsKind.SAK_LAMP, Param = new LAMP_SETUP_PARAMETER { Id = LAMP_SETUP_ID.MODE, Value = (int)LAMP_MODE.LM_ECO } } };
				rig.Ok(() => pj.CommandSetLampSetups(args), Cmd.SetLampSetups);
				lock (rig.Sim.State) Assert.Equal(1, rig.Sim.State.LampSetups[0x07]);
				rig.Ok(pj.CommandGetLampMode, Cmd.GetLampMode);
				Assert.Equal(LAMP_MODE.LM_ECO, pj.LampMode);
				// The lamp-mode column of the list view reads "Eco".
				Assert.Equal("Eco", rig.Column(Col.LAMPMODE));

				rig.Ok(() => pj.CommandSetLensShutter((int)LENS_SHUTTER_ID.CLOSE), Cmd.SetLensShutter);
				lock (rig.Sim.State) Assert.Equal(1, rig.Sim.State.Shutter);
				rig.Ok(() => pj.CommandSetLensControl((int)LENS_CTRL_ID.FOCUS, (int)LENS_CTRL_SUBID.PLUS_FREERUN), Cmd.SetLensControl);
				// Focus plus in free-run mode shows as motion on the simulator's second lens axis.
				lock (rig.Sim.State) Assert.Equal(1, rig.Sim.State.LensMotion[1]);
			}
		}

		[Fact]
		public void FullUpdateReadsMacAddressesHourMetersAndLampTimes()
		{
			using (var rig = PoweredRig())
			{
				CProjectorDataThread pj = rig.Pj;
				rig.Ok(pj.CommandAllUpdate, Cmd.AllUpdate);
				Assert.Equal("02-00-00-00-00-01", pj.MacAddressString);
				Assert.Equal("02-00-00-00-00-02", rig.Column(Col.MACADDRESS2));
				// A MAC address the projector does not report shows as "---".
				Assert.Equal("---", pj.MacAddress3String);
				Assert.Equal("1200", pj.f_GetLightUseTimeString());
				Assert.Equal("2800", pj.f_GetRemainingLampTimeString());
				Assert.Equal("3400", rig.Column(Col.LAMP2));
				Assert.Equal("100", pj.f_GetRemainingFilterUsageString());
				Assert.Equal(LENSCOVER_STATE.LCS_OPEN, pj.LensCoverState);

				rig.Ok(() => pj.CommandGetLampRemainPercent(0), Cmd.GetLampRemainPercent);
				Assert.Equal(70, pj.LampRemainPercent);
				Assert.Equal(85, pj.Lamp2RemainPercent);
				// Adds 100 hours in seconds, 360000, to the second lamp: its meter goes from 600
				// to 700 hours and its remaining time from 3400 to 3300.
				lock (rig.Sim.State) rig.Sim.State.LampUsage[1] += 100 * 3600;
				rig.Ok(() => pj.CommandGetLampTimeInformation(2), Cmd.GetLampTimeInformation);
				Assert.Equal(700 * 3600, pj.Lamp2HourMeter);
				Assert.Equal("3300", pj.f_GetRemainingLamp2TimeString());
			}
		}

		[Fact]
		public void RawCommandGetsItsChecksumAndKeepsTheReply()
		{
			using (var rig = PoweredRig())
			{
				CProjectorDataThread pj = rig.Pj;
				// The five bytes are sent without a checksum; the thread adds one and keeps the
				// 14-byte reply.
				rig.Ok(() => pj.CommandSendCommand(new byte[] { 0x00, 0x85, 0x00, 0x00, 0x00 }), Cmd.SendCommand);
				Assert.Equal(14, pj.ReceiveDataLen);
				Assert.Equal(new byte[] { 0x20, 0x85 }, new[] { pj.ReceiveData[0], pj.ReceiveData[1] });
				Assert.Equal(4, pj.ReceiveData[5]);

				// An unsupported command fails with CommandNotSupported, yet its reply, starting
				// 0xA0, is kept.
				PjEvent ev = rig.Fails(() => pj.CommandSendCommand(new byte[] { 0x00, 0x7F, 0x00, 0x00, 0x00 }), Cmd.SendCommand);
				Assert.Equal((int)PjException.ErrorCode.CommandNotSupported, ev.Code);
				Assert.Equal(0xA0, pj.ReceiveData[0]);
			}
		}

		[Fact]
		public void OfflineTheOfflineProjectorAnswersAndGoingBackOnlineConnectsAgain()
		{
			// An offline rig has no simulator; the thread answers each command itself.
			using (var offline = new ProjectorRig(blnOffline: true))
			{
				CProjectorDataThread pj = offline.Pj;
				offline.Ok(() => pj.CommandSetPower(0), Cmd.SetPower);
				offline.Ok(() => pj.CommandSetPower(1), Cmd.SetPower);
				offline.Ok(pj.CommandGetStatus, Cmd.GetStatus);
				Assert.Equal(1, pj.PowerState);
				offline.Ok(() => pj.CommandGetAllGain(false), Cmd.GetAllGain);
				Assert.Equal(50, pj.BrightnessCurrent);
				// The offline projector takes its range's ends and relative steps.
				offline.Ok(() => pj.CommandSetGain(CThreadCommandBase.GAIN_DETAIL_NO.GDN_BRIGHT, CThreadCommandBase.PICTUREGAINADJUST_SUBNO,
					CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE, 100), Cmd.SetGain);
				offline.Ok(() => pj.CommandSetGain(CThreadCommandBase.GAIN_DETAIL_NO.GDN_VOLUME, 0,
					CThreadCommandBase.GAIN_ADJUST_MODE.GAM_RELATIVE, -20), Cmd.SetGain);
				offline.Ok(() => pj.CommandGetAllGain(false), Cmd.GetAllGain);
				Assert.Equal(100, pj.BrightnessCurrent);
				Assert.Equal(0, pj.VolumeCurrent);
				// The input set through the schedule command shows up in the next status read.
				offline.Ok(() => pj.CommandSetInputTerminalSchedule(11, 1, DateTime.Now), Cmd.SetInputTerminalSchedule);
				offline.Ok(pj.CommandGetStatus, Cmd.GetStatus);
				Assert.Equal(11, pj.InputSignal);
			}

			using (var rig = new ProjectorRig())
			{
				CProjectorDataThread pj = rig.Pj;
				// Switching a connected thread offline makes power commands change only its own
				// state, not the simulator's.
				pj.f_SetOfflineMode(true);
				rig.Ok(() => pj.CommandSetPower(1), Cmd.SetPower);
				Assert.Equal(1, pj.PowerState);
				lock (rig.Sim.State) Assert.Equal(0, rig.Sim.State.RunningState);

				pj.f_SetOfflineMode(false);
				// Back online, a status read returns the simulator's real power state and model
				// name.
				rig.Ok(pj.CommandGetStatus, Cmd.GetStatus);
				Assert.Equal(0, pj.PowerState);
				Assert.Equal("PJ-SIMULATOR", pj.LastModelName);
			}
		}
	}
}
