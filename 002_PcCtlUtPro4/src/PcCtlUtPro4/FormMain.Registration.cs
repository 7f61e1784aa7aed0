using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PJData;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The main window's part for the registration: projectors added, edited and deleted, the
	/// groups of the tree, the user list imported and exported, and the list exported as CSV.
	/// Each change is stored at once (SaveUserList).
	/// </summary>
	public partial class FormMain
	{
		/// <summary>The CSV file's name offered first.</summary>
		protected internal const string DEF_CSVEXPORT_NAME = "ProjectorList.csv";

		protected internal ToolStripMenuItem mnuFileImport;
		protected internal ToolStripMenuItem mnuFileExport;
		protected internal ToolStripMenuItem mnuFileCSVExport;
		protected internal ToolStripMenuItem mnuProjectorAdd;
		protected internal ToolStripMenuItem mnuProjectorEdit;
		protected internal ToolStripMenuItem mnuProjectorDelete;
		protected internal ToolStripMenuItem mnuProjectorCopy;
		protected internal ToolStripMenuItem mnuProjectorRemoveFromGroup;
		protected internal ContextMenuStrip cmnGroups;
		protected internal ToolStripMenuItem mnuGroupCreate;
		protected internal ToolStripMenuItem mnuGroupRename;
		protected internal ToolStripMenuItem mnuGroupDelete;
		protected internal ToolStripMenuItem mnuGroupPaste;

		/// <summary>Shows a prepared file dialog; returns the chosen path, or null when cancelled.</summary>
		protected internal Func<FileDialog, string> m_ChooseListFile;

		partial void f_InitRegistration()
		{
			m_ChooseListFile = dialog => (dialog.ShowDialog(this) == DialogResult.OK) ? dialog.FileName : null;

			// The list's files come first in the File menu.
			mnuFileImport = f_AddMenuItem(mnuFile.DropDownItems, "MainMenuFileImport", mnuFileImport_Click);
			mnuFileExport = f_AddMenuItem(mnuFile.DropDownItems, "MainMenuFileExport", mnuFileExport_Click);
			mnuFileCSVExport = f_AddMenuItem(mnuFile.DropDownItems, "MainMenuFileCSVExport", mnuFileCSVExport_Click);
			ToolStripItem[] fileItems = { mnuFileImport, mnuFileExport, mnuFileCSVExport };
			for (int i = 0; i < fileItems.Length; i++)
			{
				mnuFile.DropDownItems.Insert(i, fileItems[i]);
			}

			mnuProjectorAdd = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorAdd", mnuProjectorAdd_Click);
			mnuProjectorEdit = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorEdit", mnuProjectorEdit_Click);
			mnuProjectorDelete = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorDelete", mnuProjectorDelete_Click);
			mnuProjectorCopy = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorCopy", mnuProjectorCopy_Click);
			mnuProjectorRemoveFromGroup = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorRemoveFromGroup", mnuProjectorRemoveFromGroup_Click);
			mnuProjector.DropDownItems.Add(new ToolStripSeparator());

			cmnGroups = new ContextMenuStrip();
			mnuGroupCreate = f_AddMenuItem(cmnGroups.Items, "GroupMenuCreate", mnuGroupCreate_Click);
			mnuGroupRename = f_AddMenuItem(cmnGroups.Items, "GroupMenuRename", mnuGroupRename_Click);
			mnuGroupDelete = f_AddMenuItem(cmnGroups.Items, "GroupMenuDelete", mnuGroupDelete_Click);
			mnuGroupPaste = f_AddMenuItem(cmnGroups.Items, "GroupMenuPaste", mnuGroupPaste_Click);
			cmnGroups.Opening += (s, e) =>
			{
				// A right click works on the node under it.
				TreeNode node = trvGroups.GetNodeAt(trvGroups.PointToClient(Cursor.Position));
				if (node != null)
				{
					trvGroups.SelectedNode = node;
				}
				mnuGroupRename.Enabled = mnuGroupDelete.Enabled = (f_SelectedGroupPath() != null);
				mnuGroupPaste.Enabled = mnuGroupRename.Enabled && m_Data.m_arrCopyProjectors.Count > 0;
			};
			trvGroups.ContextMenuStrip = cmnGroups;
		}

		#region Projectors
		/// <summary>
		/// A new projector: registered (AddProjector), stored, shown, and, when enabled,
		/// connected and read as at start.
		/// </summary>
		protected internal void mnuProjectorAdd_Click(object sender, EventArgs e)
		{
			using (FormProjectorSetting form = new FormProjectorSetting())
			{
				if (form.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				CProjectorData data = form.ProjectorData;
				CProjectorDataThread thread = m_Data.AddProjector(f_GetUniqueSettingName(data.SettingName, -1), data.ConnectType, data.LanType,
					data.ConnectName, data.ConnectNumber, data.CheckEnabled, data.Comment);
				if (thread == null)
				{
					f_ShowListMessage("MsgNoFreeProjectorID", MessageBoxButtons.OK);
					return;
				}
				m_Data.SaveUserList();
				f_UpdateList();
				if (thread.CheckEnabled)
				{
					f_ConnectAndUpdate(new int[] { thread.DataID });
				}
			}
		}

		/// <summary>
		/// The selected projector's settings: changed in place (DeleteModifyProjectors), stored,
		/// and, when its destination changed, connected again.
		/// </summary>
		protected internal void mnuProjectorEdit_Click(object sender, EventArgs e)
		{
			int[] ids = f_GetSelectedIDs();
			CProjectorDataThread thread = (ids.Length == 1) ? m_Data.f_GetProjectorData(ids[0]) : null;
			if (thread == null)
			{
				return;
			}
			using (FormProjectorSetting form = new FormProjectorSetting())
			{
				form.ProjectorData = thread;
				if (form.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				CProjectorData data = form.ProjectorData;
				data.SettingName = f_GetUniqueSettingName(data.SettingName, thread.DataID);
				thread.CheckEnabled = data.CheckEnabled;
				bool[] modify = new bool[CPcCtlUtPro4Data.MAX_PROJECTORIDNUM + 1];
				modify[thread.DataID] = true;
				SortedList newDatas = new SortedList();
				newDatas.Add(thread.DataID, data);
				ArrayList reconnect = new ArrayList();
				m_Data.DeleteModifyProjectors(new ArrayList(ids), modify, newDatas, ref reconnect);
				m_Data.SaveUserList();
				f_UpdateList();
				if (reconnect.Count > 0)
				{
					f_ConnectAndUpdate(reconnect.Cast<CProjectorDataThread>().Select(t => t.DataID).ToArray());
				}
			}
		}

		/// <summary>
		/// The selected projectors, once confirmed, leave their groups and the list, and their
		/// sections leave the user list.
		/// </summary>
		protected internal void mnuProjectorDelete_Click(object sender, EventArgs e)
		{
			int[] ids = f_GetSelectedIDs();
			if (ids.Length == 0 || f_ShowListMessage("MsgDeleteProjectors", MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}
			// The groups let go of the projectors first, so that their IDs can be given again.
			foreach (int intID in ids)
			{
				foreach (string strPath in new ArrayList(m_Data.f_GetProjectorData(intID).m_GroupList.Values))
				{
					m_Data.UpdateGroupDataAtDeleteProjector(strPath, intID);
				}
			}
			ArrayList reconnect = new ArrayList();
			m_Data.DeleteModifyProjectors(new ArrayList(ids), null, null, ref reconnect);
			m_Data.SaveUserList();
			f_UpdateList();
		}

		/// <summary>
		/// The setting name made unique among the other projectors by a number after it
		/// (GetUniqueSettingNameFromTemp, on the stored list); an empty name becomes "SettingN".
		/// </summary>
		/// <param name="intID">the projector whose name it is, or -1 for a new one</param>
		protected internal string f_GetUniqueSettingName(string strName, int intID)
		{
			bool blnUsed = (strName.Length == 0);
			foreach (CProjectorDataThread thread in m_Data.m_colPjDatas.Values)
			{
				blnUsed |= (thread.DataID != intID && thread.SettingName == strName);
			}
			if (!blnUsed)
			{
				return strName;
			}
			m_Data.LoadTempUserList();
			return m_Data.GetUniqueSettingNameFromTemp((strName.Length == 0) ? "Setting" : strName);
		}
		#endregion

		#region Groups
		/// <summary>The selected tree node's group path; null for the two top nodes.</summary>
		protected internal string f_SelectedGroupPath()
		{
			return (trvGroups.SelectedNode == null) ? null : (string)trvGroups.SelectedNode.Tag;
		}

		/// <summary>The selected projectors are kept for pasting into a group.</summary>
		protected internal void mnuProjectorCopy_Click(object sender, EventArgs e)
		{
			int[] ids = f_GetSelectedIDs();
			if (ids.Length > 0)
			{
				m_Data.m_arrCopyProjectors.Clear();
				m_Data.m_arrCopyProjectors.AddRange(ids);
			}
		}

		/// <summary>The selected projectors leave the group that the list shows.</summary>
		protected internal void mnuProjectorRemoveFromGroup_Click(object sender, EventArgs e)
		{
			if (m_strGroupPath == null)
			{
				return;
			}
			foreach (int intID in f_GetSelectedIDs())
			{
				m_Data.UpdateGroupDataAtDeleteProjector(m_strGroupPath, intID);
			}
			m_Data.SaveUserList();
			f_UpdateList();
		}

		/// <summary>
		/// A new group under the selected one (at the top for the top nodes), within
		/// MAX_GROUP_COUNT groups and MAX_GROUP_DEPTH levels.
		/// </summary>
		protected internal void mnuGroupCreate_Click(object sender, EventArgs e)
		{
			string strParent = f_SelectedGroupPath();
			if (m_Data.m_ProjectorGroups.Cast<CProjectorGroup>().Count(g => g.IsAvailable) >= CPcCtlUtPro4Data.MAX_GROUP_COUNT)
			{
				f_ShowListMessage("MsgGroupCount", MessageBoxButtons.OK, CPcCtlUtPro4Data.MAX_GROUP_COUNT);
				return;
			}
			if (strParent != null && strParent.Split('\\').Length >= CPcCtlUtPro4Data.MAX_GROUP_DEPTH)
			{
				f_ShowListMessage("MsgGroupDepth", MessageBoxButtons.OK, CPcCtlUtPro4Data.MAX_GROUP_DEPTH);
				return;
			}
			string strName = f_InputGroupName("GroupMenuCreate", strParent, "");
			if (strName == null)
			{
				return;
			}
			string strPath = f_JoinGroupPath(strParent, strName);
			if (m_Data.UpdateGroupDataAtCreateGroup(strPath) < 0)
			{
				f_ShowListMessage("MsgGroupCount", MessageBoxButtons.OK, CPcCtlUtPro4Data.MAX_GROUP_COUNT);
				return;
			}
			f_SaveGroups(strPath);
		}

		/// <summary>The selected group takes a new name; its subgroups follow.</summary>
		protected internal void mnuGroupRename_Click(object sender, EventArgs e)
		{
			string strPath = f_SelectedGroupPath();
			if (strPath == null)
			{
				return;
			}
			int intLast = strPath.LastIndexOf('\\');
			string strParent = (intLast < 0) ? null : strPath.Substring(0, intLast);
			string strName = f_InputGroupName("GroupMenuRename", strParent, strPath.Substring(intLast + 1));
			if (strName != null)
			{
				m_Data.UpdateGroupDataAtChangeGroupName(strName, strPath);
				f_SaveGroups(f_JoinGroupPath(strParent, strName));
			}
		}

		/// <summary>The selected group and its subgroups, once confirmed, are deleted.</summary>
		protected internal void mnuGroupDelete_Click(object sender, EventArgs e)
		{
			string strPath = f_SelectedGroupPath();
			if (strPath != null && f_ShowListMessage("MsgDeleteGroup", MessageBoxButtons.YesNo, strPath) == DialogResult.Yes)
			{
				m_Data.UpdateGroupDataAtDeleteGroup(strPath);
				f_SaveGroups(null);
			}
		}

		/// <summary>The copied projectors join the selected group.</summary>
		protected internal void mnuGroupPaste_Click(object sender, EventArgs e)
		{
			string strPath = f_SelectedGroupPath();
			if (strPath == null || m_Data.m_arrCopyProjectors.Count == 0)
			{
				return;
			}
			switch (m_Data.UpdateGroupDataAtPasteProjector(strPath))
			{
				case -1:
					f_ShowListMessage("MsgGroupNotFound", MessageBoxButtons.OK);
					return;
				case -2:
					f_ShowListMessage("MsgProjectorNotFound", MessageBoxButtons.OK);
					return;
				case -3:
					f_ShowListMessage("MsgGroupProjectorLimit", MessageBoxButtons.OK);
					return;
			}
			f_SaveGroups(strPath);
		}

		protected internal static string f_JoinGroupPath(string strParent, string strName)
		{
			return (strParent == null) ? strName : strParent + "\\" + strName;
		}

		/// <summary>
		/// Asks for a group name of at most MAX_GROUP_STRLEN characters; returns null when
		/// cancelled, unchanged or refused (empty, with '\', or already used beside it).
		/// </summary>
		protected internal string f_InputGroupName(string strTitleKey, string strParent, string strOldName)
		{
			string strName = f_InputBox(m_Resources.GetString(strTitleKey).Replace("&", ""), strOldName, CPcCtlUtPro4Data.MAX_GROUP_STRLEN);
			// An empty name is refused even when the old one is empty too.
			if (strName == null || ((strName = strName.Trim()) == strOldName && strName.Length > 0))
			{
				return null;
			}
			string strPath = f_JoinGroupPath(strParent, strName);
			if (strName.Length == 0 || strName.IndexOf('\\') >= 0 || m_Data.m_ProjectorGroups.Cast<CProjectorGroup>().Any(
				g => g.IsAvailable && (g.m_FullPath == strPath || g.m_FullPath.StartsWith(strPath + "\\"))))
			{
				f_ShowListMessage("MsgGroupName", MessageBoxButtons.OK);
				return null;
			}
			return strName;
		}

		/// <summary>Stores the groups and shows them, with the node of strPath selected.</summary>
		protected internal void f_SaveGroups(string strPath)
		{
			m_Data.SaveUserList();
			f_UpdateTree();
			TreeNode[] nodes = trvGroups.Nodes.Cast<TreeNode>().SelectMany(f_AllNodes).Where(n => (string)n.Tag == strPath).ToArray();
			if (strPath != null && nodes.Length > 0)
			{
				trvGroups.SelectedNode = nodes[0];
			}
		}

		protected internal static System.Collections.Generic.IEnumerable<TreeNode> f_AllNodes(TreeNode node)
		{
			return new TreeNode[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(f_AllNodes));
		}
		#endregion

		#region Files
		/// <summary>Imports the user list chosen in a file dialog.</summary>
		protected internal void mnuFileImport_Click(object sender, EventArgs e)
		{
			string strPath = f_ChooseListFile(new OpenFileDialog(), "UserListFileFilter", m_Data.UserListImportPath, "");
			if (strPath != null)
			{
				f_ImportUserList(strPath);
			}
		}

		/// <summary>
		/// Imports a user list (File > Import, or a second start's argument): a file without the
		/// user list's header is refused; otherwise it replaces the projectors and groups, which
		/// connect as at start.
		/// </summary>
		protected internal void f_ImportUserList(string strPath)
		{
			int intErr = m_Data.CheckUserList(strPath);
			if (intErr == 0)
			{
				intErr = m_Data.LoadUserList(strPath);
				m_Data.UserListImportPath = Path.GetDirectoryName(Path.GetFullPath(strPath));
				f_UpdateTree();
				f_UpdateList();
				f_ConnectAndUpdate(m_Data.m_colPjDatas.Values.Cast<CProjectorDataThread>().Where(t => t.CheckEnabled).Select(t => t.DataID).ToArray());
			}
			f_ShowListFileError(intErr);
		}

		/// <summary>Stores the user list, then writes it to a file of the user's choice.</summary>
		protected internal void mnuFileExport_Click(object sender, EventArgs e)
		{
			string strPath = f_ChooseListFile(new SaveFileDialog(), "UserListFileFilter", m_Data.UserListExportPath, CPcCtlUtPro4Data.DEF_EXPORTUSERLIST_NAME);
			if (strPath != null)
			{
				m_Data.SaveUserList();
				int intErr = m_Data.ExportUserList(strPath);
				f_ShowListFileError(intErr);
				if (intErr == 0)
				{
					m_Data.UserListExportPath = Path.GetDirectoryName(Path.GetFullPath(strPath));
				}
			}
		}

		/// <summary>
		/// Writes the list as CSV: the visible columns in display order, a header line, then a
		/// line per row, each field quoted.
		/// </summary>
		protected internal void mnuFileCSVExport_Click(object sender, EventArgs e)
		{
			string strPath = f_ChooseListFile(new SaveFileDialog(), "CSVFileFilter", m_Data.CSVExportPath, DEF_CSVEXPORT_NAME);
			if (strPath == null)
			{
				return;
			}
			ColumnHeader[] columns = lsvPjList.Columns.Cast<ColumnHeader>()
				.Where(c => ((CListViewColumnStatus)m_Data.m_arrPjListDetailColumns[c.Index]).Visible)
				.OrderBy(c => c.DisplayIndex).ToArray();
			Func<Func<ColumnHeader, string>, string> line = text => string.Join(",", columns.Select(c => "\"" + text(c).Replace("\"", "\"\"") + "\"")) + "\r\n";
			StringBuilder sbCSV = new StringBuilder(line(c => c.Text));
			foreach (ListViewItem item in lsvPjList.Items)
			{
				sbCSV.Append(line(c => item.SubItems[c.Index].Text));
			}
			try
			{
				File.WriteAllText(strPath, sbCSV.ToString(), Encoding.UTF8);
				m_Data.CSVExportPath = Path.GetDirectoryName(Path.GetFullPath(strPath));
			}
			catch (Exception)
			{
				f_ShowListFileError(-3);
			}
		}

		/// <summary>Prepares a file dialog in the folder, lets the user choose, and disposes it.</summary>
		protected internal string f_ChooseListFile(FileDialog dialog, string strFilterKey, string strFolder, string strFileName)
		{
			using (dialog)
			{
				dialog.Filter = m_Resources.GetString(strFilterKey);
				dialog.InitialDirectory = strFolder ?? "";
				dialog.FileName = strFileName;
				return m_ChooseListFile(dialog);
			}
		}

		/// <summary>The message for a user list's error code (-1 read, -2 not a user list, -3 write).</summary>
		protected internal void f_ShowListFileError(int intErr)
		{
			if (intErr < 0)
			{
				f_ShowListMessage((intErr == -2) ? "MsgNotUserList" : (intErr == -3) ? "MsgFileWriteError" : "MsgFileReadError", MessageBoxButtons.OK);
			}
		}
		#endregion

		/// <summary>A message box with the program's title and a text of PcCtlUtPro4Res ({0}... from args).</summary>
		protected internal DialogResult f_ShowListMessage(string strKey, MessageBoxButtons buttons, params object[] args)
		{
			return MessageBox.Show(this, string.Format(m_Resources.GetString(strKey), args), m_Resources.GetString("PcCtlUtPro4MsgTitle"),
				buttons, (buttons == MessageBoxButtons.OK) ? MessageBoxIcon.Error : MessageBoxIcon.Question);
		}
	}
}
