/*
 * Drives the main window through its menus and handlers against simulators, checking the projector
 * list, power commands, the column chooser and what closing stores. Every test builds a
 * MainWindowRig and waits with WaitFor for the background updates to reach the list.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PJData;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>The main window, driven through its own menus and handlers under Xvfb.</summary>
	public class MainWindowTests
	{
		/// <summary>
		/// Column IDs of the list: setting name, status and input.
		/// </summary>
		const int COLUMN_SETTINGNAME = 2, COLUMN_STATUS = 7, COLUMN_INPUT = 16;

		[Fact]
		public void ListShowsTheProjectorsAndTheirStateAfterConnectAndUpdate()
		{
			using (var rig = new MainWindowRig(prepare: sims =>
			{
				sims[1].State.RunningState = 4;
				sims[1].State.Input = 6;
			}))
			{
				Assert.Equal(2, rig.Form.lsvPjList.Items.Count);
				Assert.Equal("PJ1", rig.Cell(1, COLUMN_SETTINGNAME));
				// A visible column has its stored width and a hidden one has width 0.
				foreach (CListViewColumnStatus status in rig.Data.m_arrPjListDetailColumns)
				{
					Assert.Equal(status.Visible ? status.Width : 0, rig.Form.lsvPjList.Columns[status.ID].Width);
				}

				Assert.True(rig.WaitFor(() => rig.Cell(1, COLUMN_STATUS) == "Standby" && rig.Cell(2, COLUMN_INPUT) == "Video"));
				// RunningState 4 shows as "Power on", and the default 0 as "Standby".
				Assert.Equal("Power on", rig.Cell(2, COLUMN_STATUS));
			}
		}

		[Fact]
		public void PowerOnGoesToTheSelectedProjectorOnly()
		{
			using (var rig = new MainWindowRig())
			{
				Assert.True(rig.WaitFor(() => rig.Cell(2, COLUMN_STATUS) == "Standby"));
				rig.Select(2);
				rig.Form.mnuProjectorPowerOn.PerformClick();

				Assert.True(rig.WaitFor(() => rig.Sims[1].State.RunningState == 4));
				Assert.True(rig.WaitFor(() => rig.Cell(2, COLUMN_STATUS) == "Power on"), rig.Cell(2, COLUMN_STATUS));
				// The first simulator, not selected, stays at 0.
				Assert.Equal(0, rig.Sims[0].State.RunningState);
			}
		}

		[Fact]
		public void ColumnChooserResultBecomesTheListColumns()
		{
			using (var rig = new MainWindowRig(1))
			{
				rig.WithDialog<FormChooseProjectorListColumn>(() => rig.Form.mnuViewColumns.PerformClick(), dialog =>
				{
					ListView details = (ListView)dialog.Controls.Find("lsvDetails", true)[0];
					foreach (ListViewItem item in details.Items)
					{
						// Ticks the entry named like column 1 in the program's column list, then
						// accepts the dialog.
						if (item.Text == ((CListViewColumnStatus)rig.Data.m_arrPjListDetailColumns[1]).Name)
						{
							item.Checked = true;
						}
					}
					((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
				});

				CListViewColumnStatus pjName = (CListViewColumnStatus)rig.Data.m_arrPjListDetailColumns[1];
				Assert.True(pjName.Visible);
				Assert.Equal(pjName.Width, rig.Form.lsvPjList.Columns[1].Width);
				Assert.NotEqual(0, pjName.Width);
			}
		}

		[Fact]
		public void ClosingStoresTheSettingsAndEndsTheWorkers()
		{
			// try/finally instead of using, because the test closes the form itself before Dispose
			// runs.
			var rig = new MainWindowRig(1);
			try
			{
				Assert.True(rig.WaitFor(() => rig.Cell(1, COLUMN_STATUS) == "Standby"));
				rig.Form.lsvPjList.Columns[COLUMN_SETTINGNAME].Width = 222;
				rig.Form.f_ShowPanes(true, false);
				CDataThread dataThread = rig.Form.DataThread;
				CProjectorDataThread pj = rig.Data.f_GetProjectorData(1);
				// Set as MainWindowRig.Dispose does, before Close.
				rig.Form.m_blnExit = true;
				rig.Form.Close();

				// The data thread's private worker field shows whether closing has ended it.
				Thread worker = (Thread)typeof(CDataThread).GetField("m_WorkThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dataThread);
				Assert.False(worker.IsAlive);
				Assert.Null(rig.Data.f_GetProjectorData(1));
				// A fresh data object reads back what closing wrote: pane visibility, the 222
				// width and the user list.
				using (var reread = new CPcCtlUtPro4Data(new string[0]))
				{
					Assert.False(reread.ErrorPainVisible);
					Assert.Equal(222, ((CListViewColumnStatus)reread.m_arrPjListDetailColumns[COLUMN_SETTINGNAME]).Width);
					Assert.Equal(0, reread.LoadUserList());
					Assert.Equal("PJ1", reread.f_GetProjectorData(1).SettingName);
					// Removes the projectors read back, so the rig's cleanup is not left with
					// them.
					reread.DeleteAllProjectors();
				}
			}
			finally
			{
				rig.Dispose();
			}
		}
	}
}
