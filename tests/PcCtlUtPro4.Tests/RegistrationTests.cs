/*
 * Drives the main window through its menus, tree and dialogs via MainWindowRig, which starts the
 * given number of simulated projectors named PJ1, PJ2 and so on. Results are checked in the live
 * projector collection, in the list view and tree, and in the user list file read back through
 * Ini. WithDialog acts on the dialog an action opens. WithMessageBox runs an action and returns
 * the text of the message box it raised, or null when none appeared. File choices go through the
 * form's m_ChooseListFile hook instead of a file dialog. Each test instance writes its lists and
 * CSV into its own temporary folder, which Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IniFile;
using PJData;
using ProjectorSimulator;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>
	/// Projector registration, groups, user list import and export, and the CSV export, driven
	/// through the main window's menus and tree.
	/// </summary>
	public class RegistrationTests : IDisposable
	{
		/// <summary>
		/// Indexes of the setting name and status columns in lsvPjList, and also the IDs used in
		/// m_arrPjListDetailColumns.
		/// </summary>
		const int COLUMN_SETTINGNAME = 2, COLUMN_STATUS = 7;
		/// <summary>
		/// The header an import needs to accept a list; a file with another MagicCode is refused
		/// with MsgNotUserList.
		/// </summary>
		const string HEADER = "[Header Info]\r\nMagicCode=258-0017-686-1-5F\r\nRevCode=Rev.1.0\r\n";

		readonly string m_strDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

		public void Dispose()
		{
			Directory.Delete(m_strDir, true);
		}

		/// <summary>A value of the default user list (or of another file), null when absent.</summary>
		static string Ini(string strSection, string strKey, string strPath = null)
		{
			string strValue = null;
			new CIniFileAccess(strPath ?? CPcCtlUtPro4Data.GetDefaultUserListPath()).GetIniString(strSection, strKey, null, ref strValue);
			return strValue;
		}

		static T Find<T>(Form form, string strName) where T : Control
		{
			// Searches nested controls too, and throws IndexOutOfRangeException when no control
			// has that name.
			return (T)form.Controls.Find(strName, true)[0];
		}

		/// <summary>Fills the projector dialog with a LAN projector.</summary>
		static void Fill(FormProjectorSetting form, string strName, string strAddress, int intPort)
		{
			Find<TextBox>(form, "edtSettingName").Text = strName;
			Find<TextBox>(form, "edtComment").Text = "comment of " + strName;
			Find<RadioButton>(form, "rdoLAN").Checked = true;
			Find<TextBox>(form, "edtAddress").Text = strAddress;
			Find<NumericUpDown>(form, "nudPort").Value = intPort;
			Find<CheckBox>(form, "chkEnabled").Checked = true;
		}

		/// <summary>Types a name into the input box that the action opens.</summary>
		static void Input(MainWindowRig rig, Action open, string strText)
		{
			// The input box is told apart from the program's own dialogs by being exactly a Form;
			// its first text box takes the name and its accept button commits it.
			rig.WithDialog<Form>(open, box =>
			{
				box.Controls.OfType<TextBox>().First().Text = strText;
				((Button)box.AcceptButton).PerformClick();
			}, form => form.GetType() == typeof(Form));
		}

		static void SelectNode(MainWindowRig rig, string strPath)
		{
			// f_AllNodes flattens each root's subtree, and nodes are matched on their Tag, which
			// holds the group path such as C\B.
			rig.Form.trvGroups.SelectedNode = rig.Form.trvGroups.Nodes.Cast<TreeNode>().SelectMany(FormMain.f_AllNodes).First(n => (string)n.Tag == strPath);
		}

		[Fact]
		public void ProjectorAddedEditedAndDeletedEndsInTheUserListAndTheLiveList()
		{
			using (var rig = new MainWindowRig(1))
			{
				Simulator sim2 = new Simulator(), sim3 = new Simulator();
				rig.Sims.Add(sim2);
				rig.Sims.Add(sim3);
				int intPort2 = sim2.Start(0), intPort3 = sim3.Start(0);
				// sim3 reports power on from the start, so switching a projector to its port shows
				// up as a status change.
				sim3.State.RunningState = 4;

				// An address that is no IP address nor host name is refused; a used name is made
				// unique; the new projector is stored and connects.
				string strRefusal = null;
				rig.WithDialog<FormProjectorSetting>(() => rig.Form.mnuProjectorAdd.PerformClick(), form =>
				{
					// 1.2.3 is refused, and the message box leaves the dialog open for the second
					// fill.
					Fill(form, "PJ1", "1.2.3", intPort2);
					strRefusal = rig.WithMessageBox(() => Find<Button>(form, "btnOK").PerformClick());
					Fill(form, "PJ1", "127.0.0.1", intPort2);
					Find<Button>(form, "btnOK").PerformClick();
				});
				Assert.Equal(rig.Form.m_Resources.GetString("MsgInvalidAddress"), strRefusal);
				CProjectorDataThread added = rig.Data.f_GetProjectorData(rig.Data.PjListLastAddItemID);
				// The new projector follows ID 1 in the collection and gets its own list row.
				Assert.Equal(new[] { 1, added.DataID }, rig.Data.m_colPjDatas.Keys.Cast<int>());
				Assert.Equal(2, rig.Form.lsvPjList.Items.Count);
				// PJ1 is already taken by the rig's projector, so the stored name becomes PJ11.
				Assert.Equal("PJ11", Ini(added.SectionName, "SettingName"));
				Assert.Equal("comment of PJ1", Ini(added.SectionName, "Comment"));
				Assert.Equal("127.0.0.1", Ini(added.SectionName, "IPAddress"));
				Assert.Equal(intPort2.ToString(), Ini(added.SectionName, "LanPort"));
				// Standby shows the new thread connected to sim2.
				Assert.True(rig.WaitFor(() => rig.Cell(added.DataID, COLUMN_STATUS) == "Standby"));

				// An emptied name becomes SettingN; a new destination is connected again.
				rig.Select(added.DataID);
				rig.WithDialog<FormProjectorSetting>(() => rig.Form.mnuProjectorEdit.PerformClick(), form =>
				{
					// An emptied name is stored as Setting1.
					Fill(form, "", "127.0.0.1", intPort3);
					Find<Button>(form, "btnOK").PerformClick();
				});
				// Editing keeps the same thread object and reconnects it to sim3, which is why the
				// status turns to Power on.
				Assert.Same(added, rig.Data.f_GetProjectorData(added.DataID));
				Assert.Equal("Setting1", Ini(added.SectionName, "SettingName"));
				Assert.Equal(intPort3.ToString(), Ini(added.SectionName, "LanPort"));
				Assert.True(rig.WaitFor(() => rig.Cell(added.DataID, COLUMN_STATUS) == "Power on"));

				rig.Select(1);
				// Delete needs Yes in its confirmation box. Afterwards section Setting 001 is gone
				// from the file, while the edited projector's section stays.
				Assert.NotNull(rig.WithMessageBox(() => rig.Form.mnuProjectorDelete.PerformClick(), DialogResult.Yes));
				Assert.Equal(new[] { added.DataID }, rig.Data.m_colPjDatas.Keys.Cast<int>());
				Assert.Equal(added.DataID, (int)rig.Form.lsvPjList.Items.Cast<ListViewItem>().Single().Tag);
				Assert.Null(Ini("Setting 001", "SettingName"));
				Assert.Equal("Setting1", Ini(added.SectionName, "SettingName"));
			}
		}

		[Fact]
		public void GroupCreatedRenamedGivenAProjectorAndDeletedKeepsTheUserListConsistent()
		{
			using (var rig = new MainWindowRig(2))
			{
				rig.Form.trvGroups.SelectedNode = rig.Form.trvGroups.Nodes[1];
				// A new group is created under the selected node and then selected, so B lands
				// inside A.
				Input(rig, () => rig.Form.mnuGroupCreate.PerformClick(), "A");
				Input(rig, () => rig.Form.mnuGroupCreate.PerformClick(), "B");
				Assert.Equal("A\\B", rig.Form.f_SelectedGroupPath());
				// A name that is used beside it is refused.
				rig.Form.trvGroups.SelectedNode = rig.Form.trvGroups.Nodes[1];
				// A under the root again clashes with the existing A.
				Assert.Equal(rig.Form.m_Resources.GetString("MsgGroupName"),
					rig.WithMessageBox(() => Input(rig, () => rig.Form.mnuGroupCreate.PerformClick(), "A")));
				// So is an empty name.
				Assert.Equal(rig.Form.m_Resources.GetString("MsgGroupName"),
					rig.WithMessageBox(() => Input(rig, () => rig.Form.mnuGroupCreate.PerformClick(), " ")));

				// The renamed group's subgroup follows.
				SelectNode(rig, "A");
				// Renaming rewrites the group's own entry and its subgroup's path in the Group
				// section, keyed by three-digit group number.
				Input(rig, () => rig.Form.mnuGroupRename.PerformClick(), "C");
				Assert.Equal("C", Ini("Group", "001"));
				Assert.Equal("C\\B", Ini("Group", "002"));

				rig.Form.trvGroups.SelectedNode = rig.Form.trvGroups.Nodes[0];
				rig.Select(2);
				// Projector 2 is copied with node 0 selected and pasted into C\B, which holds
				// group ID 2.
				rig.Form.mnuProjectorCopy.PerformClick();
				SelectNode(rig, "C\\B");
				rig.Form.mnuGroupPaste.PerformClick();
				// GroupList stores group IDs, and m_GroupList is keyed by the same ID.
				Assert.Equal("2", Ini("Setting 002", "GroupList"));
				Assert.Equal("C\\B", rig.Data.f_GetProjectorData(2).m_GroupList[2]);
				// With C\B selected, the list shows only its one member.
				Assert.Equal(2, (int)rig.Form.lsvPjList.Items.Cast<ListViewItem>().Single().Tag);

				SelectNode(rig, "C");
				// Deleting C takes its subgroup along: the Group entries are emptied rather than
				// removed, and the projector loses its membership.
				Assert.NotNull(rig.WithMessageBox(() => rig.Form.mnuGroupDelete.PerformClick(), DialogResult.Yes));
				Assert.Equal("", Ini("Group", "001"));
				Assert.Equal("", Ini("Group", "002"));
				Assert.Equal("", Ini("Setting 002", "GroupList"));
				Assert.Empty(rig.Data.f_GetProjectorData(2).m_GroupList);
				Assert.Empty(rig.Form.trvGroups.Nodes[1].Nodes);
			}
		}

		/// <summary>The live projectors and groups, as text.</summary>
		static string Describe(CPcCtlUtPro4Data data)
		{
			// One line per projector with its fields and group paths joined by |, then one ID=path
			// line per group, so two states compare as plain strings.
			return string.Join("\n", data.m_colPjDatas.Values.Cast<CProjectorDataThread>().Select(t => string.Join("|", t.DataID, t.SettingName,
				t.Comment, t.ConnectType, t.LanType, t.ConnectName, t.ConnectNumber, t.CheckEnabled, string.Join(",", t.m_GroupList.Values.Cast<string>())))
				.Concat(data.m_ProjectorGroups.Cast<CProjectorGroup>().Select(g => g.m_intGroupID + "=" + g.m_FullPath)));
		}

		[Fact]
		public void ImportReplacesTheProjectorsAndAnExportImportsBackEqual()
		{
			using (var rig = new MainWindowRig(2))
			{
				string strWrong = Path.Combine(m_strDir, "wrong.lst");
				File.WriteAllText(strWrong, "[Header Info]\r\nMagicCode=0\r\n[Setting 001]\r\nSettingName=X\r\nIPAddress=127.0.0.1\r\n");
				rig.Form.m_ChooseListFile = dialog => strWrong;
				// MagicCode=0 fails the header check, so the import is refused and the rig's two
				// projectors stay.
				Assert.Equal(rig.Form.m_Resources.GetString("MsgNotUserList"), rig.WithMessageBox(() => rig.Form.mnuFileImport.PerformClick()));
				Assert.Equal(new[] { 1, 2 }, rig.Data.m_colPjDatas.Keys.Cast<int>());

				// The imported LAN entry reuses simulator 1's port so that it can connect.
				string strPort = rig.Data.f_GetProjectorData(1).ConnectNumber;
				string strImport = Path.Combine(m_strDir, "import.lst");
				// Written in code page 932. Section numbers 007 and 008 become DataIDs 7 and 8,
				// and GroupList=1 puts Imported into group G.
				File.WriteAllText(strImport, HEADER + "[Group]\r\n001=\"G\"\r\n"
					+ "[Setting 007]\r\nSettingName=Imported\r\nComment=c\r\nLanType=IP\r\nIPAddress=127.0.0.1\r\nLanPort=" + strPort + "\r\nEnabled=True\r\nGroupList=1\r\n"
					+ "[Setting 008]\r\nSettingName=Serial\r\nDeviceType=Serial\r\nCommPort=COM3\r\nEnabled=False\r\n", Encoding.GetEncoding(932));
				rig.Form.m_ChooseListFile = dialog => strImport;
				// A successful import raises no message box and replaces both rig projectors.
				Assert.Null(rig.WithMessageBox(() => rig.Form.mnuFileImport.PerformClick()));
				Assert.Equal(new[] { 7, 8 }, rig.Data.m_colPjDatas.Keys.Cast<int>());
				Assert.Equal("G", rig.Form.trvGroups.Nodes[1].Nodes[0].Text);
				Assert.True(rig.WaitFor(() => rig.Cell(7, COLUMN_STATUS) == "Standby"));
				// The old list's sections do not come back with a save.
				rig.Data.SaveUserList();
				// Setting 001 belonged to the list before the import.
				Assert.Null(Ini("Setting 001", "SettingName"));
				Assert.Equal("Imported", Ini("Setting 007", "SettingName"));

				// Exported under a bare name, into the current folder.
				string strDescription = Describe(rig.Data);
				string strCurrent = Environment.CurrentDirectory;
				// The bare file name resolves against the current directory, so that is switched
				// to the temp folder and restored in finally even when the export throws.
				Environment.CurrentDirectory = m_strDir;
				try
				{
					rig.Form.m_ChooseListFile = dialog => CPcCtlUtPro4Data.DEF_EXPORTUSERLIST_NAME;
					Assert.Null(rig.WithMessageBox(() => rig.Form.mnuFileExport.PerformClick()));
				}
				finally
				{
					Environment.CurrentDirectory = strCurrent;
				}
				rig.Form.m_ChooseListFile = dialog => Path.Combine(m_strDir, CPcCtlUtPro4Data.DEF_EXPORTUSERLIST_NAME);
				// Importing the export must rebuild the same projectors, settings and groups.
				Assert.Null(rig.WithMessageBox(() => rig.Form.mnuFileImport.PerformClick()));
				Assert.Equal(strDescription, Describe(rig.Data));
			}
		}

		[Fact]
		public void ListHandedOverByASecondStartIsImportedAndConnected()
		{
			using (var rig = new MainWindowRig(1))
			{
				string strWrong = Path.Combine(m_strDir, "wrong.lst");
				File.WriteAllText(strWrong, "[Header Info]\r\nMagicCode=0\r\n");
				Assert.Equal(rig.Form.m_Resources.GetString("MsgNotUserList"),
					rig.WithMessageBox(() => new StartServices.CStartService().Start(new[] { strWrong })));
				Assert.Equal(new[] { 1 }, rig.Data.m_colPjDatas.Keys.Cast<int>());

				string strImport = Path.Combine(m_strDir, "handed.lst");
				File.WriteAllText(strImport, HEADER + "[Setting 005]\r\nSettingName=Handed\r\nLanType=IP\r\nIPAddress=127.0.0.1\r\nLanPort="
					+ rig.Data.f_GetProjectorData(1).ConnectNumber + "\r\nEnabled=True\r\n", Encoding.GetEncoding(932));
				// An option such as /lang:en travels with the path; the list replaces the
				// projectors, and section 005 becomes DataID 5.
				new StartServices.CStartService().Start(new[] { "/lang:en", strImport });
				Assert.Equal(new[] { 5 }, rig.Data.m_colPjDatas.Keys.Cast<int>());
				Assert.True(rig.WaitFor(() => rig.Cell(5, COLUMN_STATUS) == "Standby"));
			}
		}

		[Fact]
		public void CsvHoldsAHeaderAndALinePerProjectorWithTheVisibleColumnsInDisplayOrder()
		{
			using (var rig = new MainWindowRig(2))
			{
				Assert.True(rig.WaitFor(() => rig.Cell(1, COLUMN_STATUS) == "Standby" && rig.Cell(2, COLUMN_STATUS) == "Standby"));
				// Moving the status column to display position 0 checks that the CSV follows
				// display order, not column index.
				rig.Form.lsvPjList.Columns[COLUMN_STATUS].DisplayIndex = 0;
				string strCSV = Path.Combine(m_strDir, "list.csv");
				rig.Form.m_ChooseListFile = dialog => strCSV;
				rig.Form.mnuFileCSVExport.PerformClick();

				// Expected order: status first, then the other visible columns sorted by their
				// stored DisplayIndex.
				int[] columns = new[] { COLUMN_STATUS }.Concat(rig.Data.m_arrPjListDetailColumns.Cast<CListViewColumnStatus>()
					.Where(s => s.Visible && s.ID != COLUMN_STATUS).OrderBy(s => s.DisplayIndex).Select(s => s.ID)).ToArray();
				// Three lines: the header and one per projector.
				string[] lines = File.ReadAllLines(strCSV, Encoding.UTF8);
				Assert.Equal(3, lines.Length);
				Assert.Equal(string.Join(",", columns.Select(id => "\"" + rig.Form.lsvPjList.Columns[id].Text + "\"")), lines[0]);
				for (int i = 1; i <= 2; i++)
				{
					// Every field is quoted, so trimming the outer quotes and splitting on ","
					// yields the fields.
					string[] fields = lines[i].Trim('"').Split(new[] { "\",\"" }, StringSplitOptions.None);
					Assert.Equal(columns.Length, fields.Length);
					Assert.Equal("Standby", fields[0]);
					Assert.Equal("PJ" + i, fields[Array.IndexOf(columns, COLUMN_SETTINGNAME)]);
				}
			}
		}
	}
}
