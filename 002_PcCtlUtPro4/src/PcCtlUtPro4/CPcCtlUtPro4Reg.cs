/*
 * Keeps the program's settings in fields and copies them to and from the current user's registry.
 * Read opens the root key and then the Columns, Option, Mail and NoOperatingDate subkeys in turn,
 * each for reading only. It overwrites a field only where a value of the expected kind is stored,
 * so the field's prior contents act as the default, and a subkey that does not exist leaves all of
 * its fields unchanged. Write creates the root key and writes only the groups whose MODE_* bit is
 * set in its argument. The no-operating dates go through partial methods implemented in the
 * companion part.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The settings store: the program's settings under HKEY_CURRENT_USER\Software\PcCtlUtPro4
	/// (on Mono, $HOME/.mono/registry). Values:
	/// <list type="bullet">
	/// <item>Software\PcCtlUtPro4: CSVExportPath, UserListExportPath, ScheduleFilePath (strings);
	/// MainX, MainY, MainW, MainH, ErrorVisible, ScheduleVisible, OfflineModeOffline,
	/// OfflineModeMenu, ScheduleAutoExecute (DWORDs, 0/1 for flags)</item>
	/// <item>...\Columns: PjListSortID, PjListSortAscending, and ColumnNN ("width,display index,
	/// visible 0/1") for the column whose ID is NN</item>
	/// <item>...\Option: the COptionSetting properties under their own names</item>
	/// <item>...\Mail: the CMailSetting properties under their own names, ToAddress as a
	/// multi-string, AuthorityMethod as a DWORD</item>
	/// <item>...\NoOperatingDate: Days, a multi-string of day offsets from 2000-01-01</item>
	/// </list>
	/// Read takes what is stored; a value that is not stored leaves the property as it was, so
	/// whatever the caller set before (the seeded column list, say) serves as the default.
	/// </summary>
	public partial class CPcCtlUtPro4Reg : IDisposable
	{
		public const string REG_ROOT = @"Software\PcCtlUtPro4";

		/// <summary>Write mode bits; -1 writes everything.</summary>
		public const int MODE_PATHS = 1;
		public const int MODE_WINDOW = 2;
		public const int MODE_COLUMNS = 4;
		public const int MODE_OPTION = 8;
		public const int MODE_NOOPERATINGDATE = 16;
		public const int MODE_MAIL = 32;
		/// <summary>
		/// Both of these groups, like paths and window, are written to the root key, not to a
		/// subkey.
		/// </summary>
		public const int MODE_OFFLINE = 256;
		public const int MODE_SCHEDULEAUTOEXECUTE = 512;

		/// <summary>
		/// Paths start empty, and Read and Write both substitute "" for null, so no path comes out
		/// of Read as null or goes to the registry as null.
		/// </summary>
		private string m_strCSVExportPath = "";
		private string m_strUserListExportPath = "";
		private string m_strScheduleFilePath = "";
		private int m_intMainX;
		private int m_intMainY;
		private int m_intMainW;
		private int m_intMainH;
		/// <summary>
		/// Set only by Read, so the caller can tell a stored zero from a value that was never
		/// saved.
		/// </summary>
		private bool m_blnReadPosMain;
		private bool m_blnReadSizeMain;
		/// <summary>
		/// Both panes count as visible when nothing is stored.
		/// </summary>
		private bool m_blnErrorVisible = true;
		private bool m_blnScheduleVisible = true;
		private bool m_blnOfflineModeOffline;
		private bool m_blnOfflineModeMenu;
		private bool m_blnScheduleAutoExecute;
		/// <summary>
		/// Sort by column ID 2, ascending, until a stored value says otherwise.
		/// </summary>
		private int m_intPjListSortID = 2;
		private bool m_blnPjListSortAssending = true;
		/// <summary>
		/// Read never adds or removes items here, it only updates those present, so the caller
		/// fills the list before calling Read.
		/// </summary>
		private ArrayList m_arrPjListColumnStatus = new ArrayList();
		/// <summary>
		/// Fresh objects, so their own defaults apply to any value Read does not find.
		/// </summary>
		private CMailSetting m_MailSetting = new CMailSetting();
		private COptionSetting m_optOptionSetting = new COptionSetting();

		public string CSVExportPath { get { return m_strCSVExportPath; } set { m_strCSVExportPath = value; } }
		public string UserListExportPath { get { return m_strUserListExportPath; } set { m_strUserListExportPath = value; } }
		public string ScheduleFilePath { get { return m_strScheduleFilePath; } set { m_strScheduleFilePath = value; } }
		public int MainX { get { return m_intMainX; } set { m_intMainX = value; } }
		public int MainY { get { return m_intMainY; } set { m_intMainY = value; } }
		public int MainW { get { return m_intMainW; } set { m_intMainW = value; } }
		public int MainH { get { return m_intMainH; } set { m_intMainH = value; } }
		/// <summary>True when the last Read found the main window's position.</summary>
		public bool ReadPosMain { get { return m_blnReadPosMain; } }
		/// <summary>True when the last Read found the main window's size.</summary>
		public bool ReadSizeMain { get { return m_blnReadSizeMain; } }
		public bool ErrorVisible { get { return m_blnErrorVisible; } set { m_blnErrorVisible = value; } }
		public bool ScheduleVisible { get { return m_blnScheduleVisible; } set { m_blnScheduleVisible = value; } }
		public bool OfflineModeOffline { get { return m_blnOfflineModeOffline; } set { m_blnOfflineModeOffline = value; } }
		public bool OfflineModeMenu { get { return m_blnOfflineModeMenu; } set { m_blnOfflineModeMenu = value; } }
		public bool ScheduleAutoExecute { get { return m_blnScheduleAutoExecute; } set { m_blnScheduleAutoExecute = value; } }
		public int PjListSortID { get { return m_intPjListSortID; } set { m_intPjListSortID = value; } }
		public bool IsPjListSortAssending { get { return m_blnPjListSortAssending; } set { m_blnPjListSortAssending = value; } }
		/// <summary>CListViewColumnStatus items; Read updates the items it holds, found by ID.</summary>
		public ArrayList PjListColumnStatus { get { return m_arrPjListColumnStatus; } set { m_arrPjListColumnStatus = value; } }
		public CMailSetting MailSetting { get { return m_MailSetting; } set { m_MailSetting = value; } }
		public COptionSetting OptionSetting { get { return m_optOptionSetting; } set { m_optOptionSetting = value; } }

		// The no-operating dates are read and written in CPcCtlUtPro4Reg.NoOperatingDate.cs.
		partial void f_ReadNoOperatingDate(RegistryKey key);
		partial void f_WriteNoOperatingDate(RegistryKey key);

		/// <summary>
		/// Reads every setting. Afterwards none of the object properties is null.
		/// </summary>
		public void Read()
		{
			// Replacing null objects first lets the blocks below use them without null checks.
			if (m_arrPjListColumnStatus == null) m_arrPjListColumnStatus = new ArrayList();
			if (m_MailSetting == null) m_MailSetting = new CMailSetting();
			if (m_optOptionSetting == null) m_optOptionSetting = new COptionSetting();

			// OpenSubKey returns null when the key does not exist; every helper takes a null key
			// as an absent value and returns the default.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REG_ROOT))
			{
				// The ?? "" stops a null property from passing through as the default, so the path
				// fields leave Read non-null.
				m_strCSVExportPath = f_GetString(key, "CSVExportPath", m_strCSVExportPath ?? "");
				m_strUserListExportPath = f_GetString(key, "UserListExportPath", m_strUserListExportPath ?? "");
				m_strScheduleFilePath = f_GetString(key, "ScheduleFilePath", m_strScheduleFilePath ?? "");
				// Taken from the stored values alone: a stored MainX without MainY still updates
				// m_intMainX but leaves ReadPosMain false.
				m_blnReadPosMain = f_Exists(key, "MainX") && f_Exists(key, "MainY");
				m_blnReadSizeMain = f_Exists(key, "MainW") && f_Exists(key, "MainH");
				m_intMainX = f_GetInt(key, "MainX", m_intMainX);
				m_intMainY = f_GetInt(key, "MainY", m_intMainY);
				m_intMainW = f_GetInt(key, "MainW", m_intMainW);
				m_intMainH = f_GetInt(key, "MainH", m_intMainH);
				m_blnErrorVisible = f_GetBool(key, "ErrorVisible", m_blnErrorVisible);
				m_blnScheduleVisible = f_GetBool(key, "ScheduleVisible", m_blnScheduleVisible);
				m_blnOfflineModeOffline = f_GetBool(key, "OfflineModeOffline", m_blnOfflineModeOffline);
				m_blnOfflineModeMenu = f_GetBool(key, "OfflineModeMenu", m_blnOfflineModeMenu);
				m_blnScheduleAutoExecute = f_GetBool(key, "ScheduleAutoExecute", m_blnScheduleAutoExecute);
			}
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REG_ROOT + @"\Columns"))
			{
				m_intPjListSortID = f_GetInt(key, "PjListSortID", m_intPjListSortID);
				m_blnPjListSortAssending = f_GetBool(key, "PjListSortAscending", m_blnPjListSortAssending);
				// For example, a column with ID 5 and a stored Column05 of "120,3,1" gets Width
				// 120, DisplayIndex 3, Visible true; any third part other than "1" reads as
				// hidden. Stored values for IDs that are not in the list are ignored.
				foreach (CListViewColumnStatus column in m_arrPjListColumnStatus)
				{
					// An absent value gives "", which splits into one part, fails the length check
					// and leaves the column untouched, as does a non-integer width or index.
					string[] strParts = f_GetString(key, string.Format("Column{0:D2}", column.ID), "").Split(',');
					int intWidth, intIndex;
					if (strParts.Length == 3 && int.TryParse(strParts[0], out intWidth) && int.TryParse(strParts[1], out intIndex))
					{
						column.Width = intWidth;
						column.DisplayIndex = intIndex;
						column.Visible = (strParts[2] == "1");
					}
				}
			}
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REG_ROOT + @"\Option"))
			{
				// The object is changed in place, so references the caller already holds see the
				// new values.
				COptionSetting opt = m_optOptionSetting;
				opt.Resident = f_GetBool(key, "Resident", opt.Resident);
				opt.SaveTransportLog = f_GetBool(key, "SaveTransportLog", opt.SaveTransportLog);
				opt.TransportLogPath = f_GetString(key, "TransportLogPath", opt.TransportLogPath);
				opt.ProjectorInfoAutoUpdate = f_GetBool(key, "ProjectorInfoAutoUpdate", opt.ProjectorInfoAutoUpdate);
				opt.AutoUpdateInterval = f_GetInt(key, "AutoUpdateInterval", opt.AutoUpdateInterval);
				opt.SaveScheduleLog = f_GetBool(key, "SaveScheduleLog", opt.SaveScheduleLog);
				opt.ScheduleLogPath = f_GetString(key, "ScheduleLogPath", opt.ScheduleLogPath);
				opt.ShowImportOption = f_GetBool(key, "ShowImportOption", opt.ShowImportOption);
				opt.BootImport = f_GetBool(key, "BootImport", opt.BootImport);
				opt.BootImportPath = f_GetString(key, "BootImportPath", opt.BootImportPath);
			}
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REG_ROOT + @"\Mail"))
			{
				CMailSetting mail = m_MailSetting;
				mail.IsSendEnable = f_GetBool(key, "SendEnable", mail.IsSendEnable);
				mail.Stop = f_GetBool(key, "Stop", mail.Stop);
				// A multi-string comes back as string[], so it is read directly; a stored list
				// replaces the old one, and an empty list is put in only when none is stored and
				// the old one is null.
				string[] strTo = (key == null) ? null : key.GetValue("ToAddress") as string[];
				if (strTo != null)
				{
					mail.ToAddress = new ArrayList(strTo);
				}
				else if (mail.ToAddress == null)
				{
					mail.ToAddress = new ArrayList();
				}
				mail.Comment = f_GetString(key, "Comment", mail.Comment);
				mail.SMTPServer = f_GetString(key, "SMTPServer", mail.SMTPServer);
				mail.POP3Server = f_GetString(key, "POP3Server", mail.POP3Server);
				mail.UserName = f_GetString(key, "UserName", mail.UserName);
				mail.Password = f_GetString(key, "Password", mail.Password);
				mail.SenderAddress = f_GetString(key, "SenderAddress", mail.SenderAddress);
				mail.nAuthorityMethod = f_GetInt(key, "AuthorityMethod", mail.nAuthorityMethod);
			}
			// The key is passed even when it is null, so f_ReadNoOperatingDate can keep the
			// current dates.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REG_ROOT + @"\NoOperatingDate"))
			{
				f_ReadNoOperatingDate(key);
			}
		}

		/// <summary>
		/// Writes the settings that the mode selects: the MODE_* bits, or -1 for all.
		/// </summary>
		public void Write(int mode)
		{
			// CreateSubKey opens the key for writing and creates it if needed, so the root key is
			// created even when only subkey bits are set.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REG_ROOT))
			{
				// A mode of -1 has every bit set and writes every group; 0 writes no group.
				if ((mode & MODE_PATHS) != 0)
				{
					key.SetValue("CSVExportPath", m_strCSVExportPath ?? "");
					key.SetValue("UserListExportPath", m_strUserListExportPath ?? "");
					key.SetValue("ScheduleFilePath", m_strScheduleFilePath ?? "");
				}
				if ((mode & MODE_WINDOW) != 0)
				{
					// SetValue with an int stores a DWORD, the only kind f_GetInt reads back.
					key.SetValue("MainX", m_intMainX);
					key.SetValue("MainY", m_intMainY);
					key.SetValue("MainW", m_intMainW);
					key.SetValue("MainH", m_intMainH);
					f_SetBool(key, "ErrorVisible", m_blnErrorVisible);
					f_SetBool(key, "ScheduleVisible", m_blnScheduleVisible);
				}
				if ((mode & MODE_OFFLINE) != 0)
				{
					f_SetBool(key, "OfflineModeOffline", m_blnOfflineModeOffline);
					f_SetBool(key, "OfflineModeMenu", m_blnOfflineModeMenu);
				}
				if ((mode & MODE_SCHEDULEAUTOEXECUTE) != 0)
				{
					f_SetBool(key, "ScheduleAutoExecute", m_blnScheduleAutoExecute);
				}
				if ((mode & MODE_COLUMNS) != 0)
				{
					// Only items in the list are written; ColumnNN values of columns no longer in
					// the list stay stored. The name uses at least two digits: ID 7 gives
					// Column07, ID 123 gives Column123.
					using (RegistryKey sub = key.CreateSubKey("Columns"))
					{
						sub.SetValue("PjListSortID", m_intPjListSortID);
						f_SetBool(sub, "PjListSortAscending", m_blnPjListSortAssending);
						if (m_arrPjListColumnStatus != null)
						{
							foreach (CListViewColumnStatus column in m_arrPjListColumnStatus)
							{
								// Visible goes out as 1 or 0, matching Read's test for "1".
								sub.SetValue(string.Format("Column{0:D2}", column.ID),
									string.Format("{0},{1},{2}", column.Width, column.DisplayIndex, column.Visible ? 1 : 0));
							}
						}
					}
				}
				// A null object skips its whole group rather than writing defaults, so the stored
				// values stay as they were.
				if ((mode & MODE_OPTION) != 0 && m_optOptionSetting != null)
				{
					using (RegistryKey sub = key.CreateSubKey("Option"))
					{
						COptionSetting opt = m_optOptionSetting;
						f_SetBool(sub, "Resident", opt.Resident);
						f_SetBool(sub, "SaveTransportLog", opt.SaveTransportLog);
						sub.SetValue("TransportLogPath", opt.TransportLogPath ?? "");
						f_SetBool(sub, "ProjectorInfoAutoUpdate", opt.ProjectorInfoAutoUpdate);
						sub.SetValue("AutoUpdateInterval", opt.AutoUpdateInterval);
						f_SetBool(sub, "SaveScheduleLog", opt.SaveScheduleLog);
						sub.SetValue("ScheduleLogPath", opt.ScheduleLogPath ?? "");
						f_SetBool(sub, "ShowImportOption", opt.ShowImportOption);
						f_SetBool(sub, "BootImport", opt.BootImport);
						sub.SetValue("BootImportPath", opt.BootImportPath ?? "");
					}
				}
				if ((mode & MODE_MAIL) != 0 && m_MailSetting != null)
				{
					using (RegistryKey sub = key.CreateSubKey("Mail"))
					{
						CMailSetting mail = m_MailSetting;
						f_SetBool(sub, "SendEnable", mail.IsSendEnable);
						f_SetBool(sub, "Stop", mail.Stop);
						// ArrayList.ToArray(typeof(string)) throws InvalidCastException if the
						// list holds an item that is not a string.
						string[] strTo = (mail.ToAddress == null) ? new string[0] : (string[])mail.ToAddress.ToArray(typeof(string));
						sub.SetValue("ToAddress", strTo, RegistryValueKind.MultiString);
						sub.SetValue("Comment", mail.Comment ?? "");
						sub.SetValue("SMTPServer", mail.SMTPServer ?? "");
						sub.SetValue("POP3Server", mail.POP3Server ?? "");
						sub.SetValue("UserName", mail.UserName ?? "");
						sub.SetValue("Password", mail.Password ?? "");
						sub.SetValue("SenderAddress", mail.SenderAddress ?? "");
						sub.SetValue("AuthorityMethod", mail.nAuthorityMethod);
					}
				}
				// The subkey is created first; when the date object is null the partial method
				// returns without writing, leaving any earlier Days value in place.
				if ((mode & MODE_NOOPERATINGDATE) != 0)
				{
					using (RegistryKey sub = key.CreateSubKey("NoOperatingDate"))
					{
						f_WriteNoOperatingDate(sub);
					}
				}
				// Flush is called once, on the root key, after every selected group has been
				// written.
				key.Flush();
			}
		}

		/// <summary>Keys are opened and closed by each Read and Write; nothing is held.</summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// A stored value of any kind counts as present.
		/// </summary>
		private static bool f_Exists(RegistryKey key, string name)
		{
			return key != null && key.GetValue(name) != null;
		}

		/// <summary>
		/// A value of another kind, such as a DWORD, gives the default, as do a missing value and a
		/// null key.
		/// </summary>
		private static string f_GetString(RegistryKey key, string name, string def)
		{
			string str = (key == null) ? null : key.GetValue(name) as string;
			return str ?? def;
		}

		/// <summary>
		/// Only a DWORD, which comes back as a boxed int, is accepted; a QWORD comes back as long
		/// and the string "5" as string, and both give the default.
		/// </summary>
		private static int f_GetInt(RegistryKey key, string name, int def)
		{
			object obj = (key == null) ? null : key.GetValue(name);
			return (obj is int) ? (int)obj : def;
		}

		/// <summary>
		/// The default goes in as 1 or 0, so an absent value returns it unchanged, while any
		/// non-zero stored DWORD reads as true.
		/// </summary>
		private static bool f_GetBool(RegistryKey key, string name, bool def)
		{
			return f_GetInt(key, name, def ? 1 : 0) != 0;
		}

		/// <summary>
		/// Booleans are stored as DWORD 1 or 0, which f_GetBool reads back.
		/// </summary>
		private static void f_SetBool(RegistryKey key, string name, bool value)
		{
			key.SetValue(name, value ? 1 : 0);
		}
	}
}
