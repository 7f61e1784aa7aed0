/*
 * Builds the main window in code and drives it. The constructor lays out the menus, the group
 * tree, the projector list and the two bottom panes; OnLoad then loads profiles, window placement
 * and the user list, creates the data thread, loads the schedule file, runs the f_Init* parts and
 * connects the enabled projectors. Commands on the selected rows become data-thread events passed
 * to Enqueue, and replies come back to the window's thread through f_Post into f_OnReply, which
 * refreshes the row and the error pane before raising ReplyProcessed. Each row's Tag holds its
 * projector's DataID, which f_GetSelectedIDs, f_UpdateRow and the check handler rely on. On close
 * the layout and columns are written back to m_Data before the data thread is disposed and the
 * projectors are deleted.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommonLib;
using PJData;
using ScheduleFile;
using StartServices;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The main window: the projector list, the group tree, the schedule and error panes, and the
	/// commands on the selected projectors, each sent to the data thread. Its layout is built in
	/// code; its texts come from PcCtlUtPro4Res. The screens and dialogs of the other parts join it
	/// through the f_Init* partial methods, called once the data thread exists.
	/// </summary>
	public partial class FormMain : Form
	{
		#region Members
		/// <summary>
		/// The program's data, handed in by the constructor; the window reads and writes its
		/// settings, projector threads, groups and column statuses directly.
		/// </summary>
		protected internal CPcCtlUtPro4Data m_Data;
		/// <summary>
		/// Null until OnLoad creates it, so every path that calls Enqueue expects the window to
		/// have loaded; OnFormClosed checks it before disposing.
		/// </summary>
		protected internal CDataThread m_DataThread;
		/// <summary>
		/// Its keys also serve as the Name of each menu item built by f_AddMenuItem.
		/// </summary>
		protected internal CResourceAccess m_Resources;
		/// <summary>The group path whose projectors the list shows; null for all projectors.</summary>
		protected internal string m_strGroupPath;
		/// <summary>Set when the window really closes rather than staying resident.</summary>
		protected internal bool m_blnExit;

		/// <summary>
		/// Built in f_InitializeLayout; the other parts add or insert their items into mnuFile,
		/// mnuProjector and mnuTools later, so these must exist before any f_Init* call.
		/// </summary>
		protected internal MenuStrip mnuMain;
		protected internal ToolStripMenuItem mnuFile;
		protected internal ToolStripMenuItem mnuFileWorkOffline;
		protected internal ToolStripMenuItem mnuFileExit;
		protected internal ToolStripMenuItem mnuProjector;
		protected internal ToolStripMenuItem mnuProjectorConnect;
		protected internal ToolStripMenuItem mnuProjectorPowerOn;
		protected internal ToolStripMenuItem mnuProjectorPowerOff;
		protected internal ToolStripMenuItem mnuProjectorPowerToggle;
		protected internal ToolStripMenuItem mnuProjectorInput;
		protected internal ToolStripMenuItem mnuProjectorMute;
		protected internal ToolStripMenuItem mnuProjectorFreeze;
		protected internal ToolStripMenuItem mnuProjectorName;
		protected internal ToolStripMenuItem mnuView;
		protected internal ToolStripMenuItem mnuViewColumns;
		protected internal ToolStripMenuItem mnuViewSchedulePane;
		protected internal ToolStripMenuItem mnuViewErrorPane;
		protected internal ToolStripMenuItem mnuTools;
		protected internal ToolStripMenuItem mnuHelp;
		/// <summary>
		/// Left panel holds the tree, right panel the projector list.
		/// </summary>
		protected internal SplitContainer splMain;
		protected internal TreeView trvGroups;
		/// <summary>
		/// Its rows are the projector threads' own ViewItem objects, each tagged with the thread's
		/// DataID.
		/// </summary>
		protected internal CCustomListView lsvPjList;
		/// <summary>
		/// Each pane is a bottom-docked panel with its own splitter, shown or hidden together by
		/// f_ShowPanes.
		/// </summary>
		protected internal Panel pnlSchedule;
		protected internal Splitter splSchedule;
		protected internal ListView lsvSchedule;
		protected internal Panel pnlError;
		protected internal Splitter splError;
		protected internal ListView lsvError;
		#endregion

		/// <summary>
		/// Raised on the window's thread for each reply of the data thread, after the list has
		/// taken it: the screens joined to the window route what concerns them.
		/// </summary>
		protected internal event CDataThread.ReplyReceivedDelegate ReplyProcessed;

		/// <summary>
		/// Each is called once from OnLoad, in the order listed there, after the data thread
		/// exists.
		/// </summary>
		partial void f_InitRegistration();
		partial void f_InitAdjustment();
		partial void f_InitSetup();
		partial void f_InitSchedule();
		partial void f_InitOptions();
		partial void f_InitMail();
		partial void f_InitSerialSearch();

		/// <summary>
		/// Only the layout is built here; profiles, the user list and the data thread wait for
		/// OnLoad.
		/// </summary>
		public FormMain(CPcCtlUtPro4Data data)
		{
			m_Data = data;
			m_Resources = new CResourceAccess("PcCtlUtPro4Res");
			f_InitializeLayout();
		}

		/// <summary>The data thread, created when the window loads.</summary>
		public CDataThread DataThread
		{
			get { return m_DataThread; }
		}

		#region Layout
		/// <summary>
		/// The item goes to the end of the collection; callers that need another position move it
		/// with Insert. A null handler leaves an item that only holds a submenu.
		/// </summary>
		protected internal ToolStripMenuItem f_AddMenuItem(ToolStripItemCollection items, string strKey, EventHandler handler)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(m_Resources.GetString(strKey));
			item.Name = strKey;
			if (handler != null)
			{
				item.Click += handler;
			}
			items.Add(item);
			return item;
		}

		/// <summary>Adds a command that sends a request built for the selected projectors.</summary>
		protected internal ToolStripMenuItem f_AddRequestItem(ToolStripItemCollection items, string strKey, Func<int[], CDataThreadEventBase> request)
		{
			// The lambda reads the selection at click time, not when the item is built.
			return f_AddMenuItem(items, strKey, (s, e) => f_SendToSelected(request));
		}

		protected internal void f_InitializeLayout()
		{
			SuspendLayout();
			Text = m_Resources.GetString("MainWindowTitle");
			// Replaced by the stored size in OnLoad when ReadSizeMain is set.
			ClientSize = new Size(1000, 600);
			StartPosition = FormStartPosition.WindowsDefaultLocation;

			mnuMain = new MenuStrip();
			mnuFile = f_AddMenuItem(mnuMain.Items, "MainMenuFile", null);
			mnuFileWorkOffline = f_AddMenuItem(mnuFile.DropDownItems, "MainMenuFileWorkOffline", mnuFileWorkOffline_Click);
			mnuFile.DropDownItems.Add(new ToolStripSeparator());
			// m_blnExit is set before Close so that OnFormClosing closes for real instead of
			// hiding a resident window.
			mnuFileExit = f_AddMenuItem(mnuFile.DropDownItems, "MainMenuFileExit", (s, e) => { m_blnExit = true; Close(); });

			mnuProjector = f_AddMenuItem(mnuMain.Items, "MainMenuProjector", null);
			// The input submenu is rebuilt each time this menu opens.
			mnuProjector.DropDownOpening += mnuProjector_DropDownOpening;
			mnuProjectorConnect = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorConnect", (s, e) => f_ConnectAndUpdate(f_GetSelectedIDs()));
			mnuProjector.DropDownItems.Add(new ToolStripSeparator());
			// Each request item builds its event from the IDs selected at click time; the 1 and 0
			// values pair with the On and Off keys.
			mnuProjectorPowerOn = f_AddRequestItem(mnuProjector.DropDownItems, "MainMenuProjectorPowerOn", ids => new CDataThreadEventSetPower { TargetList = ids, PowerStatus = 1 });
			mnuProjectorPowerOff = f_AddRequestItem(mnuProjector.DropDownItems, "MainMenuProjectorPowerOff", ids => new CDataThreadEventSetPower { TargetList = ids, PowerStatus = 0 });
			mnuProjectorPowerToggle = f_AddRequestItem(mnuProjector.DropDownItems, "MainMenuProjectorPowerToggle", ids => new CDataThreadEventSetPowerToggle { TargetList = ids });
			// Input, Mute and Freeze have no handler: they only hold submenus, and Input's entries
			// are filled in mnuProjector_DropDownOpening.
			mnuProjectorInput = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorInput", null);
			mnuProjectorMute = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorMute", null);
			f_AddRequestItem(mnuProjectorMute.DropDownItems, "MainMenuProjectorPictureMuteOn", ids => new CDataThreadEventSetPictureMute { TargetList = ids, PictureMuteStatus = 1 });
			f_AddRequestItem(mnuProjectorMute.DropDownItems, "MainMenuProjectorPictureMuteOff", ids => new CDataThreadEventSetPictureMute { TargetList = ids, PictureMuteStatus = 0 });
			f_AddRequestItem(mnuProjectorMute.DropDownItems, "MainMenuProjectorSoundMuteOn", ids => new CDataThreadEventSetSoundMute { TargetList = ids, SoundMuteStatus = 1 });
			f_AddRequestItem(mnuProjectorMute.DropDownItems, "MainMenuProjectorSoundMuteOff", ids => new CDataThreadEventSetSoundMute { TargetList = ids, SoundMuteStatus = 0 });
			f_AddRequestItem(mnuProjectorMute.DropDownItems, "MainMenuProjectorOSDMuteOn", ids => new CDataThreadEventSetOSDMute { TargetList = ids, OSDMuteStatus = 1 });
			f_AddRequestItem(mnuProjectorMute.DropDownItems, "MainMenuProjectorOSDMuteOff", ids => new CDataThreadEventSetOSDMute { TargetList = ids, OSDMuteStatus = 0 });
			mnuProjectorFreeze = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorFreeze", null);
			f_AddRequestItem(mnuProjectorFreeze.DropDownItems, "MainMenuProjectorFreezeOn", ids => new CDataThreadEventSetFreeze { TargetList = ids, FreezeStatus = 1 });
			f_AddRequestItem(mnuProjectorFreeze.DropDownItems, "MainMenuProjectorFreezeOff", ids => new CDataThreadEventSetFreeze { TargetList = ids, FreezeStatus = 0 });
			mnuProjectorName = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorName", mnuProjectorName_Click);
			mnuProjector.DropDownItems.Add(new ToolStripSeparator());

			mnuView = f_AddMenuItem(mnuMain.Items, "MainMenuView", null);
			mnuViewColumns = f_AddMenuItem(mnuView.DropDownItems, "MainMenuViewColumns", mnuViewColumns_Click);
			// Each toggle flips its own pane and passes the other's current visibility unchanged.
			mnuViewSchedulePane = f_AddMenuItem(mnuView.DropDownItems, "MainMenuViewSchedulePane", (s, e) => f_ShowPanes(!pnlSchedule.Visible, pnlError.Visible));
			mnuViewErrorPane = f_AddMenuItem(mnuView.DropDownItems, "MainMenuViewErrorPane", (s, e) => f_ShowPanes(pnlSchedule.Visible, !pnlError.Visible));

			mnuTools = f_AddMenuItem(mnuMain.Items, "MainMenuTools", null);
			mnuHelp = f_AddMenuItem(mnuMain.Items, "MainMenuHelp", null);
			f_AddMenuItem(mnuHelp.DropDownItems, "MainMenuHelpAbout", mnuHelpAbout_Click);

			trvGroups = new TreeView();
			trvGroups.Dock = DockStyle.Fill;
			// The selected group stays highlighted while focus is in the list.
			trvGroups.HideSelection = false;
			// Setting SelectedNode in f_UpdateTree also lands here, so rebuilding the tree resets
			// the list to the selected node's projectors.
			trvGroups.AfterSelect += (s, e) => f_SelectGroup(e.Node);

			lsvPjList = new CCustomListView();
			lsvPjList.Dock = DockStyle.Fill;
			lsvPjList.View = View.Details;
			lsvPjList.FullRowSelect = true;
			lsvPjList.HideSelection = false;
			// The check marks mirror each projector's CheckEnabled; lsvPjList_ItemChecked writes a
			// change back.
			lsvPjList.CheckBoxes = true;
			// The order the user drags into is kept as DisplayIndex on close.
			lsvPjList.AllowColumnReorder = true;
			lsvPjList.ItemChecked += lsvPjList_ItemChecked;
			lsvPjList.ColumnClick += lsvPjList_ColumnClick;

			splMain = new SplitContainer();
			splMain.Dock = DockStyle.Fill;
			// The tree keeps its width when the window is resized; only the list grows.
			splMain.FixedPanel = FixedPanel.Panel1;
			splMain.Panel1.Controls.Add(trvGroups);
			splMain.Panel2.Controls.Add(lsvPjList);

			lsvSchedule = f_CreatePaneList(new string[] {
				"MainScheduleColumnTarget", "MainScheduleColumnDate", "MainScheduleColumnTime",
				"MainScheduleColumnTask", "MainScheduleColumnStatus", "MainScheduleColumnComment" });
			pnlSchedule = f_CreatePane(lsvSchedule, out splSchedule);
			lsvError = f_CreatePaneList(new string[] { "MainErrorColumnSettingName", "MainErrorColumnRemark" });
			// The remark column is widened from the 110 every pane column starts with.
			lsvError.Columns[1].Width = 500;
			pnlError = f_CreatePane(lsvError, out splError);

			// Docking runs from the last control added to the first: the menu is placed first,
			// the fill last.
			Controls.Add(splMain);
			// Each splitter is added just before its panel so it docks right above it; the
			// schedule pane ends at the very bottom, the error pane above it, and splMain fills
			// the rest.
			Controls.Add(splError);
			Controls.Add(pnlError);
			Controls.Add(splSchedule);
			Controls.Add(pnlSchedule);
			Controls.Add(mnuMain);
			// Lets the form treat this strip as its main menu.
			MainMenuStrip = mnuMain;
			// Layout is held until every control is in place, then done once.
			ResumeLayout(false);
			PerformLayout();
		}

		protected internal ListView f_CreatePaneList(string[] columnKeys)
		{
			ListView list = new ListView();
			list.Dock = DockStyle.Fill;
			list.View = View.Details;
			list.FullRowSelect = true;
			foreach (string strKey in columnKeys)
			{
				list.Columns.Add(m_Resources.GetString(strKey), 110);
			}
			return list;
		}

		/// <summary>
		/// The splitter is not put into the pane; the caller adds it to the form so it sits between
		/// the pane and the controls above.
		/// </summary>
		protected internal Panel f_CreatePane(ListView list, out Splitter splitter)
		{
			Panel pane = new Panel();
			pane.Dock = DockStyle.Bottom;
			pane.Controls.Add(list);
			splitter = new Splitter();
			splitter.Dock = DockStyle.Bottom;
			return pane;
		}

		protected internal void f_ShowPanes(bool blnSchedule, bool blnError)
		{
			// A splitter is hidden with its pane so no empty bar is left behind.
			pnlSchedule.Visible = splSchedule.Visible = blnSchedule;
			pnlError.Visible = splError.Visible = blnError;
			mnuViewSchedulePane.Checked = blnSchedule;
			mnuViewErrorPane.Checked = blnError;
		}
		#endregion

		#region Load and close
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Later starts of the program reach this window through the start service, handled by
			// f_OnStartService; both links are undone in OnFormClosed.
			CStartServiceCtrl.GetInstance().SetControl(this);
			CStartServiceCtrl.GetInstance().StartServiceEvent += f_OnStartService;

			// The profiles are loaded in the user's language before any projector thread holds
			// them.
			m_Data.LoadProfile(true);
			// The stored position and size are applied only when they were read.
			if (m_Data.ReadPosMain)
			{
				Location = new Point(m_Data.MainPosX, m_Data.MainPosY);
			}
			if (m_Data.ReadSizeMain)
			{
				Size = new Size(m_Data.MainPosWidth, m_Data.MainPosHeight);
			}
			// The tree's starting width in pixels.
			splMain.SplitterDistance = 180;
			pnlSchedule.Height = m_Data.SchedulePainHeight;
			pnlError.Height = m_Data.ErrorPainHeight;
			f_ShowPanes(m_Data.SchedulePainVisible, m_Data.ErrorPainVisible);
			mnuFileWorkOffline.Visible = m_Data.WorkOfflineVisible;
			mnuFileWorkOffline.Checked = m_Data.WorkOfflineEnabled;

			// The user list is loaded before the data thread is built around m_Data and before the
			// columns, tree and list are drawn from it.
			m_Data.LoadUserList();
			m_DataThread = new CDataThread(m_Data);
			// Replies and schedule-list changes may be raised off the window's thread, so both are
			// posted to it through f_Post.
			m_DataThread.ReplyReceived += reply => f_Post(() => f_OnReply(reply));
			m_DataThread.ScheduleThread.UpdateScheduleList += () => f_Post(f_UpdateScheduleList);

			f_MakeListColumns();
			f_UpdateTree();
			f_UpdateList();

			// Without a schedule file, or when loading fails, the current ScheduleManager stays;
			// the file object is disposed either way.
			if (File.Exists(m_Data.ScheduleFilePath))
			{
				CScheduleFile file = new CScheduleFile(Path.GetDirectoryName(m_Data.ScheduleFilePath), Path.GetFileName(m_Data.ScheduleFilePath));
				if (file.LoadScheduleFile(false))
				{
					m_Data.ScheduleManager = file.Schedule;
				}
				file.Dispose();
			}
			// The start is queued now, but its reply comes through f_Post, which queues it behind
			// the running OnLoad, so the handler that f_InitSchedule adds still sees it.
			if (m_Data.ScheduleAutoExecute)
			{
				m_DataThread.Enqueue(new CDataThreadEventScheduleStart { Date = m_DataThread.VirtualTime.GetNowTime() });
			}

			// The parts run after the data thread exists because they queue events (the options
			// part sends the log settings). Their order is the order of their items in the shared
			// menus: the Projector menu gets registration's items, then Setup's, then the serial
			// search's.
			f_InitRegistration();
			f_InitAdjustment();
			f_InitSetup();
			f_InitSchedule();
			f_InitOptions();
			f_InitMail();
			f_InitSerialSearch();

			// Collected after the parts run, so a list imported at start by the options part is
			// the one that gets connected.
			ArrayList enabled = new ArrayList();
			foreach (CProjectorDataThread thread in m_Data.m_colPjDatas.Values)
			{
				if (thread.CheckEnabled)
				{
					enabled.Add(thread.DataID);
				}
			}
			// An empty array still queues both events.
			f_ConnectAndUpdate((int[])enabled.ToArray(typeof(int)));
		}

		/// <summary>
		/// Only the user's own close is turned into a hide; a shutdown or a programmatic close goes
		/// through.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// A resident window only hides; a second start shows it again.
			if (!m_blnExit && e.CloseReason == CloseReason.UserClosing && m_Data.OptionSetting.Resident)
			{
				e.Cancel = true;
				Hide();
				return;
			}
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// RestoreBounds keeps the normal-state bounds when the window closes maximized or
			// minimized.
			Rectangle bounds = (WindowState == FormWindowState.Normal) ? Bounds : RestoreBounds;
			m_Data.MainPosX = bounds.X;
			m_Data.MainPosY = bounds.Y;
			m_Data.MainPosWidth = bounds.Width;
			m_Data.MainPosHeight = bounds.Height;
			m_Data.SchedulePainVisible = pnlSchedule.Visible;
			m_Data.ErrorPainVisible = pnlError.Visible;
			m_Data.SchedulePainHeight = pnlSchedule.Height;
			m_Data.ErrorPainHeight = pnlError.Height;
			// A hidden column has width 0 in the list, so only visible columns update their stored
			// width; hidden ones keep the width they return with.
			foreach (ColumnHeader column in lsvPjList.Columns)
			{
				CListViewColumnStatus status = (CListViewColumnStatus)m_Data.m_arrPjListDetailColumns[column.Index];
				status.DisplayIndex = column.DisplayIndex;
				if (status.Visible)
				{
					status.Width = column.Width;
				}
			}
			// Settings and the user list are stored before the data thread and projectors are torn
			// down.
			m_Data.WriteRegistryAll();
			m_Data.SaveUserList();
			// Detached so that a later start no longer reaches a closed window.
			CStartServiceCtrl.GetInstance().StartServiceEvent -= f_OnStartService;
			CStartServiceCtrl.GetInstance().SetControl(null);
			if (m_DataThread != null)
			{
				m_DataThread.Dispose();
			}
			m_Data.DeleteAllProjectors();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// A second start hands its arguments here: the window comes to the front, and a user
		/// list given on its command line is imported.
		/// </summary>
		protected internal void f_OnStartService(object sender, CStartServiceEventArgs e)
		{
			// Show is needed because a resident window may only have been hidden.
			Show();
			if (WindowState == FormWindowState.Minimized)
			{
				WindowState = FormWindowState.Normal;
			}
			Activate();
			foreach (string strArg in e.Args)
			{
				// Only existing files ending in .lst are imported, in argument order; each import
				// replaces the projectors, so with several the last one stays.
				if (strArg.EndsWith(".lst", StringComparison.OrdinalIgnoreCase) && File.Exists(strArg))
				{
					f_ImportUserList(strArg);
				}
			}
		}

		/// <summary>Runs action on the window's thread.</summary>
		protected internal void f_Post(Action action)
		{
			// Calls made before the handle exists or after the window is disposed are dropped.
			if (IsHandleCreated && !IsDisposed)
			{
				BeginInvoke(action);
			}
		}
		#endregion

		#region Projector list
		/// <summary>
		/// One column per entry of m_arrPjListDetailColumns, in ID order (the order of the
		/// projector threads' view item subitems); a hidden column has no width.
		/// </summary>
		protected internal void f_MakeListColumns()
		{
			// Columns are added in list order, but DisplayIndex uses status.ID as the column
			// index, so an entry's ID must equal its position. The display order is set in a
			// second pass, once every column exists.
			lsvPjList.BeginUpdate();
			lsvPjList.Columns.Clear();
			foreach (CListViewColumnStatus status in m_Data.m_arrPjListDetailColumns)
			{
				lsvPjList.Columns.Add(status.Name, status.Visible ? status.Width : 0);
			}
			foreach (CListViewColumnStatus status in m_Data.m_arrPjListDetailColumns)
			{
				lsvPjList.Columns[status.ID].DisplayIndex = status.DisplayIndex;
			}
			// The sorter compares text, using the stored sort column and direction.
			lsvPjList.ListViewItemSorter = new CListViewItemComparer(m_Data.PjListSortID,
				m_Data.IsPjListSortAssending ? SortOrder.Ascending : SortOrder.Descending,
				CListViewItemComparer.ComparerMode.String);
			lsvPjList.EndUpdate();
		}

		/// <summary>Fills the list with the projectors of the chosen group.</summary>
		protected internal void f_UpdateList()
		{
			lsvPjList.BeginUpdate();
			// Rows are rebuilt from scratch; each thread refreshes its own item first, and the
			// item is tagged with the DataID the other handlers read.
			lsvPjList.Items.Clear();
			foreach (CProjectorDataThread thread in f_GetGroupProjectors())
			{
				thread.UpdateViewItem();
				ListViewItem item = thread.ViewItem;
				item.Tag = thread.DataID;
				item.Checked = thread.CheckEnabled;
				lsvPjList.Items.Add(item);
			}
			lsvPjList.EndUpdate();
			// The error pane lists every projector, not just the shown group.
			f_UpdateErrorPane();
		}

		/// <summary>The projector threads of the chosen group (all for no group).</summary>
		protected internal ArrayList f_GetGroupProjectors()
		{
			ArrayList threads = new ArrayList();
			// With no group, every projector, in the order of m_colPjDatas.
			if (m_strGroupPath == null)
			{
				threads.AddRange(m_Data.m_colPjDatas.Values);
				return threads;
			}
			// Every group with the path adds its projectors; an ID without a projector thread is
			// skipped.
			foreach (CProjectorGroup group in m_Data.m_ProjectorGroups)
			{
				if (group.m_FullPath == m_strGroupPath)
				{
					foreach (int intID in group.m_RegisteredProjectorID.Values)
					{
						CProjectorDataThread thread = m_Data.f_GetProjectorData(intID);
						if (thread != null)
						{
							threads.Add(thread);
						}
					}
				}
			}
			return threads;
		}

		/// <summary>The projector's row takes a new view item built from its current state.</summary>
		protected internal void f_UpdateRow(CProjectorDataThread thread)
		{
			// A projector that is not shown in the list is left alone.
			foreach (ListViewItem old in lsvPjList.Items)
			{
				if ((int)old.Tag == thread.DataID)
				{
					thread.UpdateViewItem();
					ListViewItem item = thread.ViewItem;
					item.Tag = thread.DataID;
					item.Checked = thread.CheckEnabled;
					item.Selected = old.Selected;
					// Replacing by index keeps the row's position; its selection was copied from
					// the old item.
					lsvPjList.Items[old.Index] = item;
					return;
				}
			}
		}

		/// <summary>Connects the projectors, then reads all their state.</summary>
		protected internal void f_ConnectAndUpdate(int[] ids)
		{
			// Connect is queued before the full read, so the data thread works through them in
			// that order.
			m_DataThread.Enqueue(new CDataThreadEventConnect { TargetList = ids });
			m_DataThread.Enqueue(new CDataThreadEventAutoAllUpdate { TargetList = ids });
		}

		/// <summary>The IDs of the selected rows.</summary>
		protected internal int[] f_GetSelectedIDs()
		{
			// IDs come in the list's order of selected items; an empty selection gives an empty
			// array.
			int[] ids = new int[lsvPjList.SelectedItems.Count];
			for (int i = 0; i < ids.Length; i++)
			{
				ids[i] = (int)lsvPjList.SelectedItems[i].Tag;
			}
			return ids;
		}

		protected internal void f_SendToSelected(Func<int[], CDataThreadEventBase> request)
		{
			int[] ids = f_GetSelectedIDs();
			if (ids.Length > 0)
			{
				// Nothing is queued when no row is selected.
				m_DataThread.Enqueue(request(ids));
			}
		}

		protected internal void lsvPjList_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// The flag is written straight into the projector thread, which the auto update and
			// start-up connect read.
			CProjectorDataThread thread = m_Data.f_GetProjectorData((int)e.Item.Tag);
			if (thread != null)
			{
				thread.CheckEnabled = e.Item.Checked;
			}
		}

		protected internal void lsvPjList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the same column flips the direction; another column starts ascending. For
			// example, two clicks on column 2 give ascending, then descending.
			m_Data.IsPjListSortAssending = (m_Data.PjListSortID == e.Column) ? !m_Data.IsPjListSortAssending : true;
			m_Data.PjListSortID = e.Column;
			// The comparer was set by f_MakeListColumns; it is changed in place rather than
			// replaced.
			CListViewItemComparer comparer = (CListViewItemComparer)lsvPjList.ListViewItemSorter;
			comparer.Column = e.Column;
			comparer.Order = m_Data.IsPjListSortAssending ? SortOrder.Ascending : SortOrder.Descending;
			lsvPjList.Sort();
		}

		/// <summary>The commands after which the projector's state is read again.</summary>
		protected internal static readonly CThreadCommandBase.ThreadCommand[] STATUS_CHANGING_COMMANDS = {
			CThreadCommandBase.ThreadCommand.SetPower, CThreadCommandBase.ThreadCommand.SetPowerToggle,
			CThreadCommandBase.ThreadCommand.SetInputTerminal, CThreadCommandBase.ThreadCommand.SetPictureMute,
			CThreadCommandBase.ThreadCommand.SetSoundMute, CThreadCommandBase.ThreadCommand.SetOSDMute,
			CThreadCommandBase.ThreadCommand.SetFreeze };

		/// <summary>
		/// A reply of the data thread: the projector's row and its remarks follow what the
		/// command read, then the joined screens see the reply.
		/// </summary>
		protected internal void f_OnReply(CDataThreadEventBase reply)
		{
			// Stays -1 for replies that are neither a completion nor an error end; those reach
			// only ReplyProcessed.
			int intID = -1;
			CDataThreadEventCommandCompleted completed = reply as CDataThreadEventCommandCompleted;
			if (completed != null)
			{
				intID = completed.ItemID;
			}
			else if (reply is CDataThreadEventCommandErrorEnd errorEnd)
			{
				intID = errorEnd.ItemID;
			}
			CProjectorDataThread thread = (intID < 0) ? null : m_Data.f_GetProjectorData(intID);
			if (thread != null)
			{
				f_UpdateRow(thread);
				f_UpdateErrorPane();
			}
			// What a command changed is read back, so the row shows it.
			if (completed != null && Array.IndexOf(STATUS_CHANGING_COMMANDS, completed.CmdId) >= 0)
			{
				// The status read of the row's own projector; GetStatus is not in the list, so its
				// own completion queues nothing more.
				m_DataThread.Enqueue(new CDataThreadEventGetStatus { TargetList = new int[] { intID } });
			}
			// The event is copied to a local so the null check and the call see the same handlers.
			CDataThread.ReplyReceivedDelegate handler = ReplyProcessed;
			if (handler != null)
			{
				handler(reply);
			}
		}

		/// <summary>The input menu lists the selected projector's terminals, or for several
		/// projectors the common list.</summary>
		protected internal void mnuProjector_DropDownOpening(object sender, EventArgs e)
		{
			mnuProjectorInput.DropDownItems.Clear();
			// By default the common terminal list; a single selection with a profile uses that
			// profile's terminals.
			CInputTerminalList terminals = m_Data.MultiInputTerminalList;
			if (lsvPjList.SelectedItems.Count == 1)
			{
				CProjectorDataThread thread = m_Data.f_GetProjectorData((int)lsvPjList.SelectedItems[0].Tag);
				if (thread != null && thread.CurrentProfile != null)
				{
					terminals = thread.CurrentProfile.Terminals;
				}
			}
			foreach (CInputTerminal terminal in terminals.Terminals)
			{
				// The number is copied so each item sends its own terminal.
				int intSignal = terminal.Number;
				ToolStripMenuItem item = new ToolStripMenuItem(terminal.Name);
				item.Click += (s, a) => f_SendToSelected(ids => new CDataThreadEventSetInputTerminal { TargetList = ids, InputTerminal = intSignal });
				mnuProjectorInput.DropDownItems.Add(item);
			}
		}

		protected internal void mnuProjectorName_Click(object sender, EventArgs e)
		{
			int[] ids = f_GetSelectedIDs();
			if (ids.Length == 0)
			{
				return;
			}
			// The box is prefilled from the first selected projector, but the name goes to every
			// selected one.
			CProjectorDataThread thread = m_Data.f_GetProjectorData(ids[0]);
			// The text is limited to MAX_LASTPJNAMELENGTH characters.
			string strName = f_InputBox(m_Resources.GetString("MainMenuProjectorName"), thread.ProjectorName, CPcCtlUtPro4Data.MAX_LASTPJNAMELENGTH);
			if (strName != null)
			{
				m_DataThread.Enqueue(new CDataThreadEventSetProjectorName { TargetList = ids, ProjectorName = strName });
			}
		}

		/// <summary>
		/// A small dialog with one text box; returns the text, or null when cancelled.
		/// </summary>
		protected internal string f_InputBox(string strTitle, string strText, int intMaxLength)
		{
			using (Form dialog = new Form())
			{
				TextBox edtText = new TextBox { Text = strText ?? "", MaxLength = intMaxLength, Location = new Point(12, 12), Width = 276 };
				Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 44) };
				Button btnCancel = new Button { Text = m_Resources.GetString("MainButtonCancel"), DialogResult = DialogResult.Cancel, Location = new Point(213, 44) };
				dialog.Text = strTitle;
				dialog.ClientSize = new Size(300, 80);
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.MinimizeBox = dialog.MaximizeBox = false;
				dialog.Controls.AddRange(new Control[] { edtText, btnOK, btnCancel });
				// Enter confirms and Esc cancels.
				dialog.AcceptButton = btnOK;
				dialog.CancelButton = btnCancel;
				// The text is returned as typed; callers such as f_InputGroupName trim it.
				return (dialog.ShowDialog(this) == DialogResult.OK) ? edtText.Text : null;
			}
		}
		#endregion

		#region Group tree
		/// <summary>
		/// The tree holds "all projectors", then the groups under their paths ('\' separates
		/// the levels), as the schedule names its targets.
		/// </summary>
		protected internal void f_UpdateTree()
		{
			trvGroups.BeginUpdate();
			trvGroups.Nodes.Clear();
			// Both top nodes have no Tag, so f_SelectedGroupPath and f_SelectGroup treat them as
			// "no group".
			TreeNode nodeAll = trvGroups.Nodes.Add(m_Resources.GetString("GroupTreeAllProjectors"));
			TreeNode nodeGroups = trvGroups.Nodes.Add(m_Resources.GetString("GroupTreeGroup"));
			foreach (CProjectorGroup group in m_Data.m_ProjectorGroups)
			{
				// A deleted group stays in the list, without a path, until its ID is used again.
				if (!group.IsAvailable)
				{
					continue;
				}
				TreeNode parent = nodeGroups;
				string strPath = null;
				// Each level's node is found or created under its parent. For example, "A\B" gives
				// node "A" (Tag "A") with child "B" (Tag "A\B"), reusing "A" if an earlier group
				// made it; siblings follow the order of m_ProjectorGroups.
				foreach (string strName in group.m_FullPath.Split('\\'))
				{
					strPath = (strPath == null) ? strName : strPath + "\\" + strName;
					TreeNode node = null;
					foreach (TreeNode child in parent.Nodes)
					{
						if ((string)child.Tag == strPath)
						{
							node = child;
						}
					}
					if (node == null)
					{
						node = parent.Nodes.Add(strName);
						node.Tag = strPath;
					}
					parent = node;
				}
			}
			trvGroups.ExpandAll();
			trvGroups.EndUpdate();
			// Selecting "all projectors" after the rebuild clears m_strGroupPath through
			// AfterSelect and refills the list.
			trvGroups.SelectedNode = nodeAll;
		}

		protected internal void f_SelectGroup(TreeNode node)
		{
			// A node without Tag sets the path to null, so both top nodes show every projector.
			m_strGroupPath = (string)node.Tag;
			f_UpdateList();
		}
		#endregion

		#region Panes
		/// <summary>Each projector's remarks, one row a remark.</summary>
		protected internal void f_UpdateErrorPane()
		{
			lsvError.BeginUpdate();
			lsvError.Items.Clear();
			// Rows come from every projector, one per remark, whatever group is shown.
			foreach (CProjectorDataThread thread in m_Data.m_colPjDatas.Values)
			{
				CPJErrorStatusList remarks = thread.f_GetRemarkString(false, false);
				foreach (CPJErrorStatus remark in remarks.ErrorsList)
				{
					lsvError.Items.Add(new ListViewItem(new string[] { thread.SettingName, remark.ErrorString }));
				}
			}
			lsvError.EndUpdate();
		}

		/// <summary>The coming tasks of the schedule, with their results.</summary>
		protected internal void f_UpdateScheduleList()
		{
			lsvSchedule.BeginUpdate();
			lsvSchedule.Items.Clear();
			// One row per coming task, in the order of ExcuteSchedule's ScheduleData.
			foreach (CScheduleData data in m_Data.ExcuteSchedule.ScheduleData.Values)
			{
				DateTime dtStart = (DateTime)data.StartDay;
				string[] subitems = new string[(int)CPcCtlUtPro4Data.SCHEDULELIST_SUBITEMS.MAX_SUBITEM];
				subitems[(int)CPcCtlUtPro4Data.SCHEDULELIST_SUBITEMS.TARGET] = data.TargetName;
				subitems[(int)CPcCtlUtPro4Data.SCHEDULELIST_SUBITEMS.DATE] = dtStart.ToShortDateString();
				// The time is shown as 24-hour hours and minutes.
				subitems[(int)CPcCtlUtPro4Data.SCHEDULELIST_SUBITEMS.TIME] = dtStart.ToString("HH:mm");
				subitems[(int)CPcCtlUtPro4Data.SCHEDULELIST_SUBITEMS.TASK] = m_DataThread.ScheduleThread.f_GetScheduleTaskString(data);
				// The status string's trailing commas and spaces are cut, so "Done, " becomes
				// "Done".
				subitems[(int)CPcCtlUtPro4Data.SCHEDULELIST_SUBITEMS.STATUS] = m_DataThread.ScheduleThread.f_GetScheduleStatusString(data.Status).TrimEnd(',', ' ');
				subitems[(int)CPcCtlUtPro4Data.SCHEDULELIST_SUBITEMS.COMMENT] = data.Comment;
				lsvSchedule.Items.Add(new ListViewItem(subitems));
			}
			lsvSchedule.EndUpdate();
		}
		#endregion

		#region Menu commands
		protected internal void mnuFileWorkOffline_Click(object sender, EventArgs e)
		{
			// Only the offline setting is stored, then the list redraws the rows.
			m_Data.SetOfflineMode(!m_Data.WorkOfflineEnabled);
			m_Data.WriteRegistryFunc(CPcCtlUtPro4Reg.MODE_OFFLINE);
			mnuFileWorkOffline.Checked = m_Data.WorkOfflineEnabled;
			f_UpdateList();
		}

		/// <summary>
		/// The column chooser works on copies of both column lists; on OK they become the
		/// list's columns.
		/// </summary>
		protected internal void mnuViewColumns_Click(object sender, EventArgs e)
		{
			using (FormChooseProjectorListColumn form = new FormChooseProjectorListColumn())
			{
				foreach (CListViewColumnStatus status in m_Data.m_arrPjListDetailColumns)
				{
					// The dialog gets copies so Cancel leaves the columns unchanged; the default
					// list is only read by the dialog, never taken back.
					form.m_arrPjListDetailColumns.Add(new CListViewColumnStatus(status));
				}
				foreach (CListViewColumnStatus status in m_Data.m_arrPjListDetailColumnsDefault)
				{
					form.m_arrPjListDetailColumnsDefault.Add(new CListViewColumnStatus(status));
				}
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					m_Data.m_arrPjListDetailColumns.Clear();
					m_Data.m_arrPjListDetailColumns.AddRange(form.m_arrPjListDetailColumns);
					// The columns are rebuilt from the new statuses; the rows are left as they
					// are.
					f_MakeListColumns();
				}
			}
		}

		protected internal void mnuHelpAbout_Click(object sender, EventArgs e)
		{
			using (About about = new About())
			{
				// Missing version strings are shown as empty.
				about.ProfileVersion = m_Data.Profiles.ProfileVersion ?? "";
				about.ProfileExtraVersion = m_Data.Profiles.ExtraVersion ?? "";
				about.CopyrightYear = m_Data.Profiles.CopyrightYear ?? "";
				about.ShowDialog(this);
			}
		}
		#endregion
	}
}
