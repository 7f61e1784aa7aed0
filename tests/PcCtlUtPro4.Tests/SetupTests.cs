using System.Windows.Forms;
using PJData;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>The setup window, opened from the main window on projectors served by simulators.</summary>
	public class SetupTests
	{
		const int COLUMN_STATUS = 7;
		const int KEYSTONE_H = 21 << 8, KEYSTONE_V = (21 << 8) | 1;

		/// <summary>Opens the setup window of a projector from the Projector menu and waits for its first read.</summary>
		static FormSetup OpenSetup(MainWindowRig rig, int intID)
		{
			rig.Select(intID);
			rig.Form.mnuProjectorSetup.PerformClick();
			FormSetup form = rig.Form.m_SetupFormManager.GetSetupForm(intID);
			Assert.NotNull(form);
			Assert.True(rig.WaitFor(() => form.btnRefresh.Enabled));
			return form;
		}

		/// <summary>A powered projector of the first model (lamp mode and two lamps in its profile).</summary>
		static MainWindowRig PoweredRig()
		{
			MainWindowRig rig = new MainWindowRig(1, prepare: sims => sims[0].State.RunningState = 4);
			Assert.True(rig.WaitFor(() => rig.Cell(1, COLUMN_STATUS) == "Power on"));
			return rig;
		}

		[Fact]
		public void ShowsTheLampModeAndKeystonesReadAndDisablesWhatTheProfileLacks()
		{
			using (var rig = new MainWindowRig(2, prepare: sims =>
			{
				sims[0].State.LampSetups[0x07] = 1;
				sims[0].State.Gains[KEYSTONE_V].Current = -7;
				sims[1].State.ModelYear = 0x08;
				sims[1].State.ModelBase = 0x01;
			}))
			{
				Assert.True(rig.WaitFor(() => rig.Cell(1, COLUMN_STATUS) == "Standby" && rig.Cell(2, COLUMN_STATUS) == "Standby"));
				FormSetup form = OpenSetup(rig, 1);
				Assert.Equal("Eco", form.cmbLampMode.Text);
				Assert.Equal(-7, form.hsbKeystoneV.Value);
				Assert.Equal("-7", form.lblKeystoneVValue.Text);
				Assert.Equal(0, form.hsbKeystoneH.Value);
				Assert.Equal(8, form.nudLampInterval.Value);
				Assert.True(form.cmbLampMode.Enabled && form.nudLampSelect.Enabled && form.hsbKeystoneH.Enabled);
				form.btnClose.PerformClick();
				Assert.Null(rig.Form.m_SetupFormManager.GetSetupForm(1));

				// The second model asks for no lamp mode and has one lamp; lens and keystone stay.
				form = OpenSetup(rig, 2);
				Assert.False(form.cmbLampMode.Enabled);
				Assert.False(form.nudLampSelect.Enabled);
				Assert.False(form.btnLampApply.Enabled);
				Assert.True(form.grpLens.Enabled && form.hsbKeystoneV.Enabled);
			}
		}

		[Fact]
		public void ShutterKeystoneAndLensButtonsChangeTheProjector()
		{
			using (var rig = PoweredRig())
			{
				FormSetup form = OpenSetup(rig, 1);
				var state = rig.Sims[0].State;

				form.btnShutterClose.PerformClick();
				Assert.True(rig.WaitFor(() => state.Shutter == 1));
				form.btnShutterOpen.PerformClick();
				Assert.True(rig.WaitFor(() => state.Shutter == 0));

				// Released at 12: the value is sent, then read back.
				form.hsbKeystoneH.Value = 12;
				form.hsbKeystone_MouseCaptureChanged(form.hsbKeystoneH, null);
				Assert.False(form.btnRefresh.Enabled);
				Assert.True(rig.WaitFor(() => state.Gains[KEYSTONE_H].Current == 12 && form.btnRefresh.Enabled));
				Assert.Equal(12, rig.Data.f_GetProjectorData(1).KeystoneH.CurrentVal);
				Assert.Equal("12", form.lblKeystoneHValue.Text);

				// A press runs the lens, the release stops it.
				Button btnFocusMinus = (Button)form.Controls.Find("btnFocusMinus", true)[0];
				MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
				form.btnLens_MouseDown(btnFocusMinus, left);
				Assert.True(rig.WaitFor(() => state.LensMotion[(int)LENS_CTRL_ID.FOCUS] == -1));
				form.btnLens_MouseUp(btnFocusMinus, left);
				Assert.True(rig.WaitFor(() => state.LensMotion[(int)LENS_CTRL_ID.FOCUS] == 0));
			}
		}

		[Fact]
		public void AppliedLampSettingsAreReadBack()
		{
			using (var rig = PoweredRig())
			{
				FormSetup form = OpenSetup(rig, 1);
				form.cmbLampMode.SelectedIndex = 1;
				form.nudLampSelect.Value = 2;
				form.nudLampSwitchingTime.Value = 5;
				// Typed, as a user does: the box's Value is not told.
				form.nudLampSwitchingDay.Text = "3";
				form.btnLampApply.PerformClick();
				Assert.True(rig.WaitFor(() => form.btnRefresh.Enabled));

				var setups = rig.Sims[0].State.LampSetups;
				Assert.Equal(new[] { 1, 2, 8, 5, 3 }, new[] { setups[0x07], setups[0x57], setups[0x58], setups[0xD7], setups[0xD8] });
				// Setting the switching time stores it in another form; the read after the set gives it back.
				CProjectorDataThread pj = rig.Data.f_GetProjectorData(1);
				Assert.Equal(LAMP_MODE.LM_ECO, pj.LampMode);
				Assert.Equal(5, pj.LampSwitchingTime);
				Assert.Equal(5, form.nudLampSwitchingTime.Value);
			}
		}
	}
}
