/*
 * Opens the property and adjustment screens of a running main window against projector simulators
 * and checks what they show and send. OpenPoweredOn builds a MainWindowRig whose simulators all
 * start powered on, then waits until every row reads "Power on" before a test touches a screen.
 * Find, Call and PressKeys reach controls and their protected handlers through reflection, so a
 * test can act as a user would. Each step that reaches a simulator is followed by rig.WaitFor,
 * which pumps messages until the simulator's state and the controls agree.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ProjectorSimulator;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>The property and adjustment screens, opened from the main window against simulators.</summary>
	public class AdjustmentTests
	{
		/// <summary>
		/// Column IDs passed to rig.Cell: 7 holds the status text and 16 the input terminal.
		/// </summary>
		const int COLUMN_STATUS = 7, COLUMN_INPUT = 16;

		static T Find<T>(Form form, string strName) where T : Control
		{
			// Searches nested containers too; a missing name leaves an empty array, so [0] throws
			// instead of returning null.
			return (T)form.Controls.Find(strName, true)[0];
		}

		/// <summary>Calls a control's protected On* method, as a user's action would.</summary>
		static void Call(Control control, string strMethod, EventArgs e)
		{
			// The lookup matches the exact runtime type of e, so a KeyEventArgs picks
			// OnKeyUp(KeyEventArgs) and an EventArgs picks OnClick(EventArgs).
			control.GetType().GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		/// <summary>A key as the form's message loop hands it over (true when something took it).</summary>
		static bool PressKeys(Form form, Keys keys)
		{
			// The message carries only the key-code part, while the full value with its Control
			// modifier goes in as ProcessCmdKey's second argument.
			Message msg = Message.Create(form.Handle, 0x100, (IntPtr)(int)(keys & Keys.KeyCode), IntPtr.Zero);
			object[] args = { msg, keys };
			// Invoking the Form method runs the derived form's override, so FormAdjustment's own
			// shortcut handling answers.
			MethodInfo method = typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
			return (bool)method.Invoke(form, args);
		}

		/// <summary>
		/// Sets RunningState 4 on every simulator before the caller's prepare runs, so prepare can
		/// still change it; prepare gets the states in row order.
		/// </summary>
		static MainWindowRig OpenPoweredOn(int intProjectors, Action<ProjectorState[]> prepare)
		{
			var rig = new MainWindowRig(intProjectors, prepare: sims =>
			{
				sims.ForEach(sim => sim.State.RunningState = 4);
				prepare(sims.Select(sim => sim.State).ToArray());
			});
			// Row IDs are taken to be 1..n, in the order the rig wrote the projectors to the user
			// list.
			Assert.True(rig.WaitFor(() => Enumerable.Range(1, intProjectors).All(id => rig.Cell(id, COLUMN_STATUS) == "Power on")));
			return rig;
		}

		[Fact]
		public void AdjustmentShowsTheGainsSendsAChangeAndUndoesAndRedoesIt()
		{
			// Gains[0] is the gain the screen shows in hscrollBrightness, as the wait below
			// checks.
			using (var rig = OpenPoweredOn(1, states => states[0].Gains[0].Current = 37))
			{
				SimGain simBrightness = rig.Sims[0].State.Gains[0];
				rig.Select(1);
				rig.Form.mnuProjectorAdjustment.PerformClick();
				FormAdjustment form = rig.Form.m_AdjustmentForms.GetAdjustmentForm(1);
				HScrollBar brightness = Find<HScrollBar>(form, "hscrollBrightness");
				HScrollBar volume = Find<HScrollBar>(form, "hscrollVolume");
				Button undo = Find<Button>(form, "btnUndo"), redo = Find<Button>(form, "btnRedo");
				Assert.True(rig.WaitFor(() => brightness.Value == 37 && brightness.Enabled));
				// The volume bar takes its range and value from the simulator's defaults: 0 to 63,
				// at 10.
				Assert.Equal(new[] { 0, 63, 10 }, new[] { volume.Minimum, volume.Maximum, volume.Value });
				Assert.False(undo.Enabled);

				// Setting Value alone sends nothing; the key-up raised next is what sends the new
				// value.
				brightness.Value = 60;
				Call(brightness, "OnKeyUp", new KeyEventArgs(Keys.Right));
				// Waiting for Enabled as well keeps the next click from landing before the bar
				// accepts input.
				Assert.True(rig.WaitFor(() => simBrightness.Current == 60 && undo.Enabled && brightness.Enabled));

				// Undo sends the earlier 37 and also moves the bar back, which makes redo
				// available.
				undo.PerformClick();
				Assert.True(rig.WaitFor(() => simBrightness.Current == 37 && redo.Enabled && brightness.Enabled));
				Assert.Equal(37, brightness.Value);

				// True means the form consumed Ctrl+Y as its redo shortcut; the wait then sees 60
				// again.
				Assert.True(PressKeys(form, Keys.Control | Keys.Y));
				Assert.True(rig.WaitFor(() => simBrightness.Current == 60 && undo.Enabled && brightness.Enabled));
				Assert.True(PressKeys(form, Keys.Control | Keys.Z));
				Assert.True(rig.WaitFor(() => simBrightness.Current == 37 && brightness.Value == 37 && brightness.Enabled));

			}
		}

		[Fact]
		public void ThreeDTabsShowAndSendOnlyForAProfileWithThreeDAdjustment()
		{
			using (var rig = OpenPoweredOn(2, states =>
			{
				// Gain keys are built as (group << 8) | sub: here 20 << 8 | 2 = 5122, which the
				// screen shows in hsbBrightnessB.
				states[0].Gains[(20 << 8) | 2].Current = 7;
				states[0].Params3D[3].Current = 40;
				// These model fields give the second projector a profile without 3D adjustment, as
				// the single tab checked at the end shows.
				states[1].ModelYear = 0x08;
				states[1].ModelBase = 0x01;
			}))
			{
				ProjectorState state = rig.Sims[0].State;
				rig.Select(1);
				rig.Form.mnuProjectorAdjustment.PerformClick();
				FormAdjustment form = rig.Form.m_AdjustmentForms.GetAdjustmentForm(1);
				HScrollBar brightnessB = Find<HScrollBar>(form, "hsbBrightnessB"), contrastR = Find<HScrollBar>(form, "hsbContrastR");
				Assert.True(rig.WaitFor(() => brightnessB.Value == 7 && Find<HScrollBar>(form, "hsbSyncDelay").Value == 40 && contrastR.Enabled));
				// A profile with 3D adjustment gives four tabs.
				Assert.Equal(4, Find<TabControl>(form, "tabControl").TabPages.Count);

				// -5 set on hsbContrastR reaches the simulator at key 20 << 8 | 3 = 5123 after the
				// key-up.
				contrastR.Value = -5;
				Call(contrastR, "OnKeyUp", new KeyEventArgs(Keys.Left));
				Assert.True(rig.WaitFor(() => state.Gains[(20 << 8) | 3].Current == -5 && contrastR.Enabled));
				RadioButton invertOn = Find<RadioButton>(form, "optSyncInvertOn");
				invertOn.Checked = true;
				// Checking the radio button alone sends nothing; the click handler sends the value
				// that appears as Params3D[2] = 1.
				Call(invertOn, "OnClick", EventArgs.Empty);
				Assert.True(rig.WaitFor(() => state.Params3D[2].Current == 1 && invertOn.Enabled));
				// Closed first, so the second projector's screen opens on its own.
				form.Close();

				rig.Select(2);
				rig.Form.mnuProjectorAdjustment.PerformClick();
				form = rig.Form.m_AdjustmentForms.GetAdjustmentForm(2);
				Assert.True(rig.WaitFor(() => Find<HScrollBar>(form, "hscrollBrightness").Enabled));
				Assert.Single(Find<TabControl>(form, "tabControl").TabPages);
			}
		}

		[Fact]
		public void PropertiesShowTheProjectorAndItsErrorsAndASecondOpenFrontsTheFirst()
		{
			// Input 6 reads as "Video" in the list and on the property screen.
			using (var rig = OpenPoweredOn(1, states => states[0].Input = 6))
			{
				Assert.True(rig.WaitFor(() => rig.Cell(1, COLUMN_INPUT) == "Video"));
				rig.Select(1);
				// A double-click on the list opens the property screen of the selected row.
				Call(rig.Form.lsvPjList, "OnDoubleClick", EventArgs.Empty);
				FormProperty form = rig.Form.m_PropertyForms.GetPropertyForm(1);
				Assert.True(form.Visible);
				Assert.Equal("PROJECTOR", Find<Label>(form, "lblParamProjectorName").Text);
				Assert.Equal("PJ-SIMULATOR", Find<Label>(form, "lblParamModelName").Text);
				// Only the start is checked, so text after the hour count does not matter.
				Assert.StartsWith("2800", Find<Label>(form, "lblParamRemainingLampTime").Text);
				Assert.Equal("Video", Find<Label>(form, "lblParamInputTerminal").Text);
				Assert.Equal("", Find<TextBox>(form, "edtRemark").Text);

				// The simulator's thread reads this state while it answers, so both changes are
				// made under its lock.
				lock (rig.Sims[0].State)
				{
					rig.Sims[0].State.ErrorStatus[0] = 0x01;
					rig.Sims[0].State.Input = 2;
				}
				Button refresh = Find<Button>(form, "btnRefresh");
				refresh.PerformClick();
				// The button disables itself at once and stays off until the refresh finishes.
				Assert.False(refresh.Enabled);
				Assert.True(rig.WaitFor(() => Find<TextBox>(form, "edtRemark").Text == "Cover error\r\n" && refresh.Enabled));
				Assert.True(rig.WaitFor(() => Find<Label>(form, "lblParamInputTerminal").Text == "Computer 2"));

				rig.Form.mnuProjectorProperty.PerformClick();
				// A second open returns the same form, and only one property form is open.
				Assert.Same(form, rig.Form.m_PropertyForms.GetPropertyForm(1));
				Assert.Single(Application.OpenForms.OfType<FormProperty>());
			}
		}

		[Fact]
		public void ScreensOfAnUnreachableProjectorOpenAndStopWaitingAndAFailedOpenBlocksNothing()
		{
			// Disposing the only simulator before the window opens leaves its port unanswered, so
			// the row ends at "Connection failed".
			using (var rig = new MainWindowRig(1, prepare: sims => sims[0].Dispose()))
			{
				Assert.True(rig.WaitFor(() => rig.Cell(1, COLUMN_STATUS) == "Connection failed"));
				rig.Select(1);
				rig.Form.mnuProjectorAdjustment.PerformClick();
				FormAdjustment adjustment = rig.Form.m_AdjustmentForms.GetAdjustmentForm(1);
				// With no answer from the projector, the adjustment screen keeps a single tab.
				Assert.Single(Find<TabControl>(adjustment, "tabControl").TabPages);
				Assert.True(rig.WaitFor(() => Find<Button>(adjustment, "btnRefresh").Enabled));

				rig.Form.mnuProjectorProperty.PerformClick();
				Button refresh = Find<Button>(rig.Form.m_PropertyForms.GetPropertyForm(1), "btnRefresh");
				refresh.PerformClick();
				Assert.False(refresh.Enabled);
				Assert.True(rig.WaitFor(() => refresh.Enabled));

				using (var manager = new CPropertyFormManager { ProjectorList = new System.Collections.SortedList() })
				{
					// A manager whose projector list lacks ID 1 throws; the same manager then
					// opens the form once it has the program's list.
					Assert.ThrowsAny<ArgumentException>(() => manager.OpenChild(1, rig.Form, false));
					manager.ProjectorList = rig.Data.m_colPjDatas;
					Assert.True(manager.OpenChild(1, rig.Form, false));
					Assert.True(manager.GetPropertyForm(1).Visible);
				}
			}
		}
	}
}
