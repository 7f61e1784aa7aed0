/*
 * Holds the program-wide state of a projector control utility. That state covers the live
 * projector list, whose entries own connection threads, and a temporary list of plain projector
 * records for editing. It also covers the ID-usage flag arrays, the group table, the list-view
 * column layouts, the schedule managers, and settings read from and written to the registry
 * helper. The projector list is kept in an INI-style user list file: ReadUserListFile loads it
 * into m_UserList, and UpdatePjListByUserList turns its "Setting NNN" and "Group" sections into
 * projector and group objects. SaveUserList runs DeletedPjSettings, SetPjList, SetGroupList and a
 * write in that order, because group lists go to the sections SetPjList assigns. Many members that
 * touch the live list m_colPjDatas first take the named mutex MUTEXKEYWORD_PJLISTACCESS, while the
 * temporary list is used without it. The #define DEBUG line makes the Debug.Print calls in this
 * file compile in every build configuration.
 */
#define DEBUG
using System;
using System.Collections;
using System.Diagnostics;
using System.Net.Sockets;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading;
using Microsoft.Win32;

using System.Windows.Forms;
using PelviNex;
using PJData;
using IniFile;
using CultureLib;
using CommonLib;

namespace PcCtlUtPro4
{
    public class CPcCtlUtPro4Data : System.IDisposable
    {
        /// <summary>
        /// Positions of the sub-items in one schedule list row, counted from 0 for TARGET;
        /// MAX_SUBITEM follows the last one and so equals the number of sub-items, 6.
        /// </summary>
        public enum SCHEDULELIST_SUBITEMS : int
        {
            TARGET = 0,
            DATE,
            TIME,
            TASK,
            STATUS,
            COMMENT,

            MAX_SUBITEM
        }

        /// <summary>
        /// Relative folder appended to the application-data folder; it begins with a backslash so
        /// plain concatenation, as in GetDefaultUserListPath, yields a valid path, and
        /// USERLIST_NAME begins with one for the same reason.
        /// </summary>
        public const string USERLIST_PATH = @"\NEC Projector User Supportware\Communication Settings";
		public const string USERLIST_NAME = @"\user.lst";
		/// <summary>
		/// Expected value of MagicCode in the [Header Info] section. ReadUserListFile and
		/// CheckUserList compare it ignoring case, f_IsUserList compares it exactly, and
		/// SetHeaderData writes it together with USERLIST_REVISION_CODE.
		/// </summary>
		public const string USERLIST_MAGIC_CODE    = "258-0017-686-1-5F";
		public const string USERLIST_REVISION_CODE = "Rev.1.0";
		/// <summary>
		/// Bare file name with no leading backslash, unlike USERLIST_NAME, so it cannot be appended
		/// directly to a folder path the way USERLIST_NAME is.
		/// </summary>
		public const string DEF_EXPORTUSERLIST_NAME = "user.lst";
		/// <summary>
		/// Highest projector ID and section number. The ID flag arrays have MAX_PROJECTORIDNUM + 1
		/// slots so an ID indexes them directly; IDs are handed out from 1, and sections are named
		/// with at least three digits, so ID 7 is "Setting 007" and ID 1234 is "Setting 1234".
		/// </summary>
		public const int    MAX_PROJECTORIDNUM		= 2256;
		/// <summary>
		/// Number of group IDs, 1 to 256; each is a three-digit key of the [Group] section and owns
		/// slot ID - 1 in m_arrGroupIDUsed.
		/// </summary>
		public const int    MAX_GROUPNUM			= 256;
		public const int    MAX_GROUP_STRLEN		= 64;
		public const int    MAX_GROUP_DEPTH			= 5;
		public const int    MAX_GROUP_COUNT			= 100;
		/// <summary>
		/// Lengths beyond which UpdatePjListByUserList cuts the setting name, host name, last
		/// projector name and comment read from the file; a 40-character comment, for example,
		/// keeps its first 32 characters.
		/// </summary>
		public const int    MAX_SETTINGNAMELENGTH	= 32;
		public const int    MAX_HOSTNAMELENGTH		= 32;
		public const int    MAX_LASTPJNAMELENGTH	= 48;
		public const int    MAX_COMMENTLENGTH		= 32;
		/// <summary>
		/// Serial ports COM1 to COM256 are accepted when a section is read; any other number skips
		/// the section.
		/// </summary>
		public const int    MAX_COMPORTNUM			= 256;
		/// <summary>
		/// Cap on how many valid sections one read turns into projectors, lower than
		/// MAX_PROJECTORIDNUM; when a 2001st valid section is reached the reading loop stops, so
		/// later sections are ignored.
		/// </summary>
		public const int    MAX_PROJECTORS			= 2000;
		/// <summary>
		/// Starting heights of the schedule and error panes; the error pane gets 179 - 116 = 63.
		/// </summary>
		public const int	INIT_SCHEDULEPAIN		= 179;
		public const int	INIT_ERRORPAIN			= 179 - 116;

		/// <summary>
		/// Default visibility of each projector list column. f_MakePjListColumns passes literal
		/// booleans that carry the same values, so a change here has to be repeated there.
		/// </summary>
		public const bool	COLUMN_ERRORICONS_DEFAULT_VISIBLE		= true;
		public const bool	COLUMN_PJNAME_DEFAULT_VISIBLE			= false;
		public const bool	COLUMN_SETTINGNAME_DEFAULT_VISIBLE		= true;
		public const bool	COLUMN_DEVICE_DEFAULT_VISIBLE			= false;
		public const bool	COLUMN_SETTING_DEFAULT_VISIBLE			= true;
		public const bool	COLUMN_PORT_DEFAULT_VISIBLE				= false;
		public const bool	COLUMN_MODELNAME_DEFAULT_VISIBLE		= false;
		public const bool	COLUMN_STATUS_DEFAULT_VISIBLE			= true;
		public const bool	COLUMN_PICMUTE_DEFAULT_VISIBLE			= false;
		public const bool	COLUMN_SNDMUTE_DEFAULT_VISIBLE			= false;
		public const bool	COLUMN_OSDMUTE_DEFAULT_VISIBLE			= false;
		public const bool	COLUMN_LAMPMODE_DEFAULT_VISIBLE			= true;
		public const bool	COLUMN_LAMP1_DEFAULT_VISIBLE			= true;
		public const bool	COLUMN_LAMP2_DEFAULT_VISIBLE			= false;
		public const bool	COLUMN_LIGHT_DEFAULT_VISIBLE			= true;
		public const bool	COLUMN_FILTER_DEFAULT_VISIBLE			= true;
		public const bool	COLUMN_INPUT_DEFAULT_VISIBLE			= true;
		public const bool	COLUMN_MAC_DEFAULT_VISIBLE				= true;
		public const bool	COLUMN_MAC2_DEFAULT_VISIBLE				= false;
		public const bool	COLUMN_MAC3_DEFAULT_VISIBLE				= false;
		public const bool	COLUMN_LENSCOVERSTATE_DEFAULT_VISIBLE	= false;
		public const bool	COLUMN_COMMENT_DEFAULT_VISIBLE			= false;
		public const bool	COLUMN_TIME_DEFAULT_VISIBLE				= false;
		public const bool	COLUMN_REMARK_DEFAULT_VISIBLE			= false;

		/// <summary>
		/// Default widths handed to CListViewColumnStatus, one per column in the same order as the
		/// visibility flags.
		/// </summary>
		public const int	COLUMN_ERRORICONS_DEFAULT_WIDTH			= 28;
		public const int	COLUMN_PJNAME_DEFAULT_WIDTH				= 131;
		public const int	COLUMN_SETTINGNAME_DEFAULT_WIDTH		= 120;
		public const int	COLUMN_DEVICE_DEFAULT_WIDTH				= 60;
		public const int	COLUMN_SETTING_DEFAULT_WIDTH			= 94;
		public const int	COLUMN_PORT_DEFAULT_WIDTH				= 60;
		public const int	COLUMN_MODELNAME_DEFAULT_WIDTH			= 120;
		public const int	COLUMN_STATUS_DEFAULT_WIDTH				= 70;
		public const int	COLUMN_PICMUTE_DEFAULT_WIDTH			= 34;
		public const int	COLUMN_SNDMUTE_DEFAULT_WIDTH			= 34;
		public const int	COLUMN_OSDMUTE_DEFAULT_WIDTH			= 34;
		public const int	COLUMN_LAMPMODE_DEFAULT_WIDTH			= 76;
		public const int	COLUMN_LAMP1_DEFAULT_WIDTH				= 48;
		public const int	COLUMN_LAMP2_DEFAULT_WIDTH				= 48;
		public const int	COLUMN_LIGHT_DEFAULT_WIDTH				= 48;
		public const int	COLUMN_FILTER_DEFAULT_WIDTH				= 48;
		public const int	COLUMN_INPUT_DEFAULT_WIDTH				= 76;
		public const int	COLUMN_MAC_DEFAULT_WIDTH				= 120;
		public const int	COLUMN_MAC2_DEFAULT_WIDTH				= 120;
		public const int	COLUMN_MAC3_DEFAULT_WIDTH				= 120;
		public const int	COLUMN_LENSCOVERSTATE_DEFAULT_WIDTH		= 76;
		public const int	COLUMN_COMMENT_DEFAULT_WIDTH			= 76;
		public const int	COLUMN_TIME_DEFAULT_WIDTH				= 120;
		public const int	COLUMN_REMARK_DEFAULT_WIDTH				= 200;

		/// <summary>
		/// Default display positions. The ten columns visible by default take positions 0 to 9 and
		/// the hidden ones 10 to 23, each position used once; a column's ID is separate and equals
		/// its insertion order in f_MakePjListColumns, so the projector name column has ID 1 but
		/// position 10.
		/// </summary>
		public const int	COLUMN_ERRORICONS_DEFAULT_INDEX			= 0;
		public const int	COLUMN_PJNAME_DEFAULT_INDEX				= 10;
		public const int	COLUMN_SETTINGNAME_DEFAULT_INDEX		= 1;
		public const int	COLUMN_DEVICE_DEFAULT_INDEX				= 11;
		public const int	COLUMN_SETTING_DEFAULT_INDEX			= 2;
		public const int	COLUMN_PORT_DEFAULT_INDEX				= 12;
		public const int	COLUMN_MODELNAME_DEFAULT_INDEX			= 13;
		public const int	COLUMN_STATUS_DEFAULT_INDEX				= 3;
		public const int	COLUMN_PICMUTE_DEFAULT_INDEX			= 14;
		public const int	COLUMN_SNDMUTE_DEFAULT_INDEX			= 15;
		public const int	COLUMN_OSDMUTE_DEFAULT_INDEX			= 16;
		public const int	COLUMN_LAMPMODE_DEFAULT_INDEX			= 4;
		public const int	COLUMN_LAMP1_DEFAULT_INDEX				= 5;
		public const int	COLUMN_LAMP2_DEFAULT_INDEX				= 17;
		public const int	COLUMN_LIGHT_DEFAULT_INDEX				= 6;
		public const int	COLUMN_FILTER_DEFAULT_INDEX				= 7;
		public const int	COLUMN_INPUT_DEFAULT_INDEX				= 8;
		public const int	COLUMN_MAC_DEFAULT_INDEX				= 9;
		public const int	COLUMN_MAC2_DEFAULT_INDEX				= 18;
		public const int	COLUMN_MAC3_DEFAULT_INDEX				= 19;
		public const int	COLUMN_LENSCOVERSTATE_DEFAULT_INDEX		= 20;
		public const int	COLUMN_COMMENT_DEFAULT_INDEX			= 21;
		public const int	COLUMN_TIME_DEFAULT_INDEX				= 22;
		public const int	COLUMN_REMARK_DEFAULT_INDEX				= 23;

		/// <summary>
		/// Folder under the application-data folder used by GetDefaultScheduleFilePath; the
		/// constructor's starting schedule path uses the Personal folder instead.
		/// </summary>
		public const string SCHEDULE_FILE_PATH = @"\NEC Projector User Supportware\PC Control Utility Pro 4";
		public const string SCHEDULE_FILE_NAME = "Schedule.scd";
		/// <summary>
		/// Name of the system mutex guarding m_colPjDatas. Each locking method opens it by name
		/// with new Mutex(false, name) and waits without timeout, so it is shared by every process
		/// that opens the same name.
		/// </summary>
		public const string MUTEXKEYWORD_PJLISTACCESS = "ProjectorListAccess";

		private int 		m_MainPosX;
		private int 		m_MainPosY;
		private int 		m_MainPosWidth;
		private int 		m_MainPosHeight;

		/// <summary>
		/// Created first in the constructor because f_SelectLanguage writes the chosen language
		/// into it before the culture is applied.
		/// </summary>
		public readonly CultureLib.CLanguageCodeTable m_LanguageCode;

		/// <summary>
		/// In-memory image of the user list file. All section reads and writes go through it, and
		/// f_ClearUserList and f_DeleteUserListFileData replace it with a fresh, empty instance.
		/// </summary>
		private IniFile.CIniFileAccess m_UserList;
		/// <summary>
		/// Shared manager handed to every CProjectorDataThread created in f_AddProjectorThread.
		/// </summary>
		private PelviNex.PjManager m_PjManager;

		/// <summary>
		/// Live projector list keyed by projector ID; its values are cast to CProjectorDataThread
		/// throughout, so only entries made by f_AddProjectorThread belong here. m_colTempPjDatas
		/// holds plain CProjectorData records for editing and is filled without threads.
		/// </summary>
		public System.Collections.SortedList	m_colPjDatas;
		public System.Collections.SortedList	m_colTempPjDatas;
		/// <summary>
		/// Flags indexed by projector ID: true when the ID is held by the live list or by a Setting
		/// section on file, which is what f_GetUnusedID scans. m_usedDataIDTemp does the same for
		/// the temporary list, and m_deletedDataID marks IDs whose sections DeletedPjSettings
		/// removes on the next save.
		/// </summary>
		public bool[]							m_usedDataID;
		public bool[]							m_usedDataIDTemp;
		public bool[]							m_deletedDataID;
		/// <summary>
		/// Group objects read from the [Group] section or created later; deleted groups stay in the
		/// list with IsAvailable false and an empty path.
		/// </summary>
		public System.Collections.ArrayList	m_ProjectorGroups;
		/// <summary>
		/// Entries appended by LoadModelImageNames.
		/// </summary>
		public System.Collections.ArrayList	m_PjModelImageInfo;

		/// <summary>現在有効なグループ or 名称変更が発生したグループの、使用状態を保存</summary>
		private System.Collections.ArrayList m_arrGroupIDUsed;

		private PJData.CProfileList m_Profiles;
		/// <summary>
		/// Filled by f_InitMultiInputTerminalList and refilled on every call, so the names follow
		/// the current language.
		/// </summary>
		private PJData.CInputTerminalList m_itMultiInputTerminalList = null;
		private CommonLib.CResourceAccess m_Resources;
		private CMailSetting m_MailSetting;

		private COptionSetting m_optOptionSetting;

		/// <summary>
		/// Registry helper; ReadRegistryAll copies its values into the fields here, and
		/// WriteRegistryAll and WriteRegistryFunc copy them back before writing.
		/// </summary>
		private CPcCtlUtPro4Reg	m_Registry;

		/// <summary>
		/// Parsed command line; supplies the language for f_SelectLanguage and the BootImport flag
		/// for the import option.
		/// </summary>
		public CPcCtlUtPro4Arguments	m_Arguments;

		private string m_strCSVExportPath;

		/// <summary>休止期間情報</summary>
		private CNoOperatingDate m_nodNoOperatingDate;

		/// <summary>スケジュール情報</summary>
		private CScheduleManager m_smScheduleManager;

		/// <summary>過去スケジュール情報（タスク実行待ちの情報ではない）</summary>
		private CScheduleManager m_smPassedSchedule;

		/// <summary>実行中・実行待ちのスケジュール情報</summary>
		private CScheduleManager m_smExcuteSchedule;

		/// <summary>
		/// Starts as Schedule.scd in the Personal folder and is replaced by the registry value when
		/// that is not empty.
		/// </summary>
		private string m_ScheduleFilePath;

		/// スケジュールファイル管理・スケジュール実行の制御
		private bool m_ScheduleFileSaved;

		private string m_strUserListExportPath;
		private string m_strUserListImportPath;

		/// <summary>
		/// Stored to the registry only by WriteRegistryFunc, and only when its mode equals
		/// MODE_SCHEDULEAUTOEXECUTE.
		/// </summary>
		private bool m_blnScheduleIsInExecution;


		/// <summary>プロジェクタ一覧詳細表示情報</summary>
		public System.Collections.ArrayList m_arrCopyProjectors;
		/// <summary>
		/// Current column layout; ReadRegistryAll replaces it with the list held by the registry
		/// helper. The Default list is built the same way and is left alone by the registry read.
		/// </summary>
		public System.Collections.ArrayList m_arrPjListDetailColumns;
		public System.Collections.ArrayList m_arrPjListDetailColumnsDefault;
		/// <summary>
		/// Set by AddProjector to the ID it chose, before it knows whether the entry was created.
		/// </summary>
		private int m_intPjListLastAddItemID;
		/// <summary>
		/// Column ID used for sorting; the constructor sets 2, the setting name column in
		/// f_MakePjListColumns's insertion order.
		/// </summary>
		private int m_intPjListSortID;
		private bool m_blnPjListSortAssending;

		public bool WorkOfflineVisible
		{
			get{return(m_blnWorkOfflineVisible);}
			set{m_blnWorkOfflineVisible = value;}
		}
		private bool m_blnWorkOfflineVisible;

		public bool WorkOfflineEnabled
		{
			get{return(m_blnWorkOfflineEnabled);}
			set{m_blnWorkOfflineEnabled = value;}
		}
		private bool m_blnWorkOfflineEnabled;

		public bool ScheduleIsInExecution
		{
			get{return(m_blnScheduleIsInExecution);}
			set{m_blnScheduleIsInExecution = value;}
		}

		public bool SchedulePainVisible
		{
			get{return(m_blnSchedulePainVisible);}
			set{m_blnSchedulePainVisible = value;}
		}
		private bool m_blnSchedulePainVisible;

		public bool ErrorPainVisible
		{
			get{return(m_blnErrorPainVisible);}
			set{m_blnErrorPainVisible = value;}
		}
		private bool m_blnErrorPainVisible;

		public bool ErrorPainAlertEnable
		{
			get{return(m_blnErrorPainAlertEnable);}
			set{m_blnErrorPainAlertEnable = value;}
		}
		private bool m_blnErrorPainAlertEnable;

		public bool IsModalChildExist
		{
			get{return(m_blnModalChildExist);}
			set{m_blnModalChildExist = value;}
		}
		private bool m_blnModalChildExist;

		public int SchedulePainHeight
		{
			get{return(m_intSchedulePainHeight);}
			set{m_intSchedulePainHeight = value;}
		}
		private int m_intSchedulePainHeight;

		public int ErrorPainHeight
		{
			get{return(m_intErrorPainHeight);}
			set{m_intErrorPainHeight = value;}
		}
		private int m_intErrorPainHeight;

		public int MainPosX
		{
			get{return(m_MainPosX);}
			set{m_MainPosX = value;}
		}

		public int MainPosY
		{
			get{return(m_MainPosY);}
			set{m_MainPosY = value;}
		}

		public int MainPosWidth
		{
			get{return(m_MainPosWidth);}
			set{m_MainPosWidth = value;}
		}

		public int MainPosHeight
		{
			get{return(m_MainPosHeight);}
			set{m_MainPosHeight = value;}
		}

		public PJData.CProfileList Profiles
		{
			get{return(m_Profiles);}
		}

		public PJData.CInputTerminalList MultiInputTerminalList
		{
			get{return(m_itMultiInputTerminalList);}
		}

		public CMailSetting MailSetting
		{
			get{return(m_MailSetting);}
			set{m_MailSetting = value;}
		}

		public COptionSetting OptionSetting
		{
			get{return(m_optOptionSetting);}
			set{m_optOptionSetting = value;}
		}

		/// <summary>
		/// Comes from the registry helper, so it reflects the helper's last Read, not a field of
		/// this class.
		/// </summary>
		public bool ReadPosMain
		{
			get{return(m_Registry.ReadPosMain);}
		}

		public bool ReadSizeMain
		{
			get{return(m_Registry.ReadSizeMain);}
		}

		/// <summary>CSVファイル出力先パス</summary>
		public string CSVExportPath
		{
			get{return(m_strCSVExportPath);}
			set{m_strCSVExportPath = value;}
		}

		/// <summary>休止期間情報</summary>
		public CNoOperatingDate NoOperatingDate
		{
			get{return(m_nodNoOperatingDate);}
			set{m_nodNoOperatingDate = value;}
		}

		/// <summary>スケジュール情報</summary>
		public CScheduleManager ScheduleManager
		{
			get{return(m_smScheduleManager);}
			set{m_smScheduleManager = value;}
		}

		/// <summary>過去スケジュール情報（タスク実行待ちの情報ではない）</summary>
		public CScheduleManager PassedSchedule
		{
			get{return(m_smPassedSchedule);}
			set{m_smPassedSchedule = value;}
		}

		/// <summary>実行中・実行待ちのスケジュール情報</summary>
		public CScheduleManager ExcuteSchedule
		{
			get{return(m_smExcuteSchedule);}
			set{m_smExcuteSchedule = value;}
		}

		public string ScheduleFilePath
		{
			get{return(m_ScheduleFilePath);}
			set{m_ScheduleFilePath = value;}
		}

		/// <summary>
		/// Returns the registry helper's value; ScheduleIsInExecution is copied into it only by
		/// WriteRegistryFunc with MODE_SCHEDULEAUTOEXECUTE.
		/// </summary>
		public bool ScheduleAutoExecute
		{
			get{return(m_Registry.ScheduleAutoExecute);}
		}

		public string UserListExportPath
		{
			get{return(m_strUserListExportPath);}
			set{m_strUserListExportPath = value;}
		}

		public string UserListImportPath
		{
			get{return(m_strUserListImportPath);}
			set{m_strUserListImportPath = value;}
		}

		/// スケジュールファイル管理・スケジュール実行の制御
		public bool ScheduleFileSaved
		{
			get{return(m_ScheduleFileSaved);}
			set{m_ScheduleFileSaved = value;}
		}

		/// <summary>プロジェクタ一覧詳細表示 最後に追加したプロジェクタID</summary>
		public int PjListLastAddItemID
		{
			// Read-only here; AddProjector is what sets it.
			get{return(m_intPjListLastAddItemID);}
		}

		/// <summary>プロジェクタ一覧詳細表示 ソート対象項目ID</summary>
		public int PjListSortID
		{
			get{return(m_intPjListSortID);}
			set{m_intPjListSortID = value;}
		}

		/// <summary>プロジェクタ一覧詳細表示 昇順？ソート</summary>
		public bool IsPjListSortAssending
		{
			get{return(m_blnPjListSortAssending);}
			set{m_blnPjListSortAssending = value;}
		}

        /// <summary>
		/// CPcCtlUtPro4Data クラスの初期化
		/// </summary>
		/// <param name="args">起動時の引数</param>
		public CPcCtlUtPro4Data(string[] args)
		{
			// The language table is created before anything else because the language selection
			// below writes into it.
			m_LanguageCode = new CultureLib.CLanguageCodeTable();

			// Arguments must be parsed before f_SelectLanguage, which reads the language given on
			// the command line.
			m_Arguments = new CPcCtlUtPro4Arguments(args);

			//言語の選択
			f_SelectLanguage();
			// The culture is applied before any resource string below is read, such as the column
			// titles and the input terminal names.
			m_LanguageCode.SetCulture();

			m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res");

			// メンバー変数の初期化
			m_UserList = new CIniFileAccess();
			m_PjManager = new PelviNex.PjManager();

			// Sized MAX_PROJECTORIDNUM + 1 so index equals ID; f_GetUnusedID and f_GetUnusedIDTemp
			// start at 1, so slot 0 is never handed out.
			m_deletedDataID = new bool[MAX_PROJECTORIDNUM+1];
			m_usedDataID = new bool[MAX_PROJECTORIDNUM+1];
			m_usedDataIDTemp = new bool[MAX_PROJECTORIDNUM+1];

			m_ProjectorGroups = new System.Collections.ArrayList();
			m_colTempPjDatas = new System.Collections.SortedList();
			m_colPjDatas = new System.Collections.SortedList();
			m_PjModelImageInfo = new System.Collections.ArrayList();

			m_arrGroupIDUsed = new System.Collections.ArrayList();

			m_arrCopyProjectors = new System.Collections.ArrayList();

			m_arrPjListDetailColumns = new System.Collections.ArrayList();
			m_arrPjListDetailColumnsDefault = new System.Collections.ArrayList();
			// Default sort on column ID 2, the setting name column, ascending; ReadRegistryAll may
			// replace both.
			m_intPjListSortID = 2;
			m_blnPjListSortAssending = true;

			m_MailSetting = new CMailSetting();
			m_optOptionSetting = new COptionSetting();
			m_nodNoOperatingDate = new CNoOperatingDate();

			m_smScheduleManager = new CScheduleManager();
			m_smPassedSchedule = new CScheduleManager();
			m_smExcuteSchedule = new CScheduleManager();

			// Both export paths default to the Personal folder and keep that value when the
			// registry holds an empty string for them.
			m_strCSVExportPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			m_strUserListExportPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

			// The Personal folder followed by \Schedule.scd; GetDefaultScheduleFilePath builds a
			// different path under the application-data folder.
			m_ScheduleFilePath = string.Format("{0}\\{1}",System.Environment.GetFolderPath(Environment.SpecialFolder.Personal),CPcCtlUtPro4Data.SCHEDULE_FILE_NAME);

			// True means there are no unsaved schedule changes at start.
			m_ScheduleFileSaved = true;

			m_blnWorkOfflineVisible = false;
			m_blnWorkOfflineEnabled = false;
			m_blnScheduleIsInExecution = false;
			m_blnSchedulePainVisible = true;
			m_blnErrorPainVisible = true;
			m_blnErrorPainAlertEnable = false;
			m_blnModalChildExist = false;
			// The pane heights start at 179 and 63; ReadRegistryAll does not set them.
			m_intSchedulePainHeight = INIT_SCHEDULEPAIN;
			m_intErrorPainHeight = INIT_ERRORPAIN;

			// The helper is created before the column lists and the registry read. Both column
			// lists are built first because ReadRegistryAll copies m_arrPjListDetailColumns into
			// the helper as the starting point of its read.
			m_Registry = new CPcCtlUtPro4Reg();
			f_MakePjListColumns(m_arrPjListDetailColumnsDefault);
			f_MakePjListColumns(m_arrPjListDetailColumns);

			//レジストリ情報を元に、環境設定情報を更新
			ReadRegistryAll();

			// Set after ReadRegistryAll because that call replaces m_optOptionSetting with the
			// registry helper's object, which would discard a value set earlier; the command line
			// thus overrides the stored option.
			m_optOptionSetting.ShowImportOption = m_Arguments.BootImport;

			// English profiles are loaded at start; since m_Profiles is still null here, the new
			// list is kept even when it reports an error.
			LoadProfile(false);
			f_InitMultiInputTerminalList();

			//グループIDの割り当て状態を初期化
			InitGroupIDUsedList();
		}

		/// <summary>
		/// メンバー変数とリソースの開放
		/// </summary>
		private void Destruct()
		{
			ReleaseMembers();
		}

		#region IDisposable Support
		/// <summary>
		/// The disposing flag is not consulted; both Dispose and Destruct release every member
		/// through ReleaseMembers.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			ReleaseMembers();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
		/// <summary>
		/// Releases members in field order. Each collection is disposed only if it implements
		/// IDisposable, the ID flag arrays are dropped by setting them to null, and the profile,
		/// registry, settings and schedule objects are disposed when not null.
		/// </summary>
		private void ReleaseMembers()
		{
			IDisposable disposable;

			disposable = m_colTempPjDatas as IDisposable;
			if( disposable != null)
			{
				disposable.Dispose();
			}
			disposable = m_colPjDatas as IDisposable;
			if( disposable != null)
			{
				disposable.Dispose();
			}
			disposable = m_PjManager as IDisposable;
			if( disposable != null)
			{
				disposable.Dispose();
			}
			disposable = m_ProjectorGroups as IDisposable;
			if( disposable != null)
			{
				disposable.Dispose();
			}
			if( m_deletedDataID != null)
			{
				m_deletedDataID = null;
			}
			disposable = m_UserList as IDisposable;
			if( disposable != null)
			{
				disposable.Dispose();
			}
			if( m_usedDataID != null)
			{
				m_usedDataID = null;
			}
			if( m_usedDataIDTemp != null)
			{
				m_usedDataIDTemp = null;
			}
			disposable = m_PjModelImageInfo as IDisposable;
			if( disposable != null)
			{
				disposable.Dispose();
			}
			disposable = m_arrGroupIDUsed as IDisposable;
			if( disposable != null)
			{
				disposable.Dispose();
			}
			disposable = m_arrCopyProjectors as IDisposable;
			if( disposable != null)
			{
				disposable.Dispose();
			}
			disposable = m_arrPjListDetailColumns as IDisposable;
			if( disposable != null)
			{
				disposable.Dispose();
			}
			disposable = m_arrPjListDetailColumnsDefault as IDisposable;
			if( disposable != null)
			{
				disposable.Dispose();
			}
			if( m_Profiles != null)
			{
				m_Profiles.Dispose();
			}
			if( m_Registry != null)
			{
				m_Registry.Dispose();
			}
			if( m_MailSetting != null)
			{
				m_MailSetting.Dispose();
			}
			if( m_optOptionSetting != null)
			{
				m_optOptionSetting.Dispose();
			}
			if( m_nodNoOperatingDate != null)
			{
				m_nodNoOperatingDate.Dispose();
			}
			if( m_smScheduleManager != null)
			{
				m_smScheduleManager.Dispose();
			}
			if( m_smPassedSchedule != null)
			{
				m_smPassedSchedule.Dispose();
			}
			if( m_smExcuteSchedule != null)
			{
				m_smExcuteSchedule.Dispose();
			}
		}

        /// <summary>
		/// 設定ファイルの整合性をチェックする
		/// </summary>
		/// <param name="path">検査するファイルのパス</param>
		/// <returns>
		/// int   -1 : アクセスエラー
		///       -2 : ユーザーリストではない
		/// </returns>
		private int ReadUserListFile(string path)
		{
			// Loads path into m_UserList and checks its header. Returns 0 on success, -1 when
			// reading throws and -2 when MagicCode differs. In every case the header values are
			// then written into m_UserList, so the image can be saved as a valid user list.
			// SyncUserList goes on after -1, while LoadUserList stops on any negative value.
			string strMagicCode=null;

			try
			{
				m_UserList.ReadIniFile(path);
			}
			catch(Exception)
			{
				//読み込みに失敗した時
				SetHeaderData();
				return (-1);
			}

			// A missing key yields the default "", which fails the comparison and gives -2.
			m_UserList.GetIniString("Header Info", "MagicCode", "", ref strMagicCode);
			if(string.Compare(strMagicCode, USERLIST_MAGIC_CODE, true) != 0)
			{
				//ヘッダー文字列が異なった時（ユーザーリストファイルでない時）
				m_UserList.SetIniString(null, null, null, false);
				SetHeaderData();
				return (-2);
			}

			//読み込み成功時
			SetHeaderData();
			return (0);
		}

		/// <summary>
		/// 削除するデータを、ユーザーリストファイルから削除
		/// </summary>
		/// <param name="deletedPj">削除するセクション</param>
		private void DeletedPjSettings(bool[] deletedPj)
		{
			//先に、ユーザーリストから削除するプロジェクタのデータを、削除しておく
			int len = deletedPj.Length;
			// Each flag set in deletedPj removes the section of that number.
			for(int i=0;i<len;++i)
			{
				// For example, flag 12 gives "Setting 012" and flag 1500 gives "Setting 1500".
				if(deletedPj[i])
				{
					//削除されるプロジェクタなので、セクションを削除
					string strSettingSect = string.Format("Setting {0:D3}",i);
					m_UserList.SetIniString(strSettingSect, null, null, false);
				}
			}
		}

		/// <summary>
		/// 情報をユーザーリストファイルに登録
		/// </summary>
		/// <param name="syncSrc">登録するプロジェクタのリスト</param>
		private void SetPjList(ref System.Collections.SortedList syncSrc)
		{
			// Writes every entry of syncSrc to its section in m_UserList. Entries with PreSection
			// set have no section yet. The first of them builds, once, the set of section numbers
			// taken either in the file or by entries with fixed sections. Each such entry then
			// takes the lowest free number from 1, which is marked taken for the next. With
			// Setting 001 and 002 in the file and a fixed entry on 004, two new entries get 003
			// and 005.
			string strSettingSect=null;
			int i;
			PJData.CProjectorData pjData;
			bool[] aryCopyUsedSectionIDList = null;
			bool[] aryUsedSectionIDList_User = null;
			bool[] aryUsedSectionIDList_Temp = null;

			int intListCount = syncSrc.Count;
			for(int intListNum = 0; intListNum < intListCount; intListNum++)
			{
				pjData = (PJData.CProjectorData)syncSrc.GetByIndex(intListNum);
				if(pjData.PreSection == true)
				{
					if(aryCopyUsedSectionIDList == null)
					{
						//プロジェクタ設定のセクション使用状態を取得
						GetSectionIDUsedList("Setting ", ref aryUsedSectionIDList_User, MAX_PROJECTORIDNUM);
						//プロジェクタ設定データ一時領域のセクション使用状態を取得
						GetSectionIDUsedListByPJData(ref aryUsedSectionIDList_Temp, MAX_PROJECTORIDNUM, syncSrc);
						//プロジェクタ設定データファイルとプロジェクタ設定データ一時領域の
						//いずれかで使用中になっているセクションを抜き出し
						aryCopyUsedSectionIDList = new bool[MAX_PROJECTORIDNUM + 1];
						// Union of both maps, from index 0 so that index equals section number.
						for(i=0;i<=MAX_PROJECTORIDNUM;i++)
						{
							if((true == aryUsedSectionIDList_User[i]) ||
							   (true == aryUsedSectionIDList_Temp[i]))
							{
								aryCopyUsedSectionIDList[i] = true;
							}
						}
					}
					//Section指定が'自動'の場合
					for(i = 1;i <= MAX_PROJECTORIDNUM;i++)
					{
						if(aryCopyUsedSectionIDList[i] != true)
						{
							//データ情報が保存されていないセクションが見つかったら

							strSettingSect = string.Format("Setting {0:D3}",i);
							//セクション名を変更
							pjData.SectionName = strSettingSect;
							pjData.PreSection = false;

							//セクションのIDを、使用中に変更
							aryCopyUsedSectionIDList[i] = true;

							break;
						}
					}
				}
				else
				{
					//Section指定範囲が"自動"ではない場合
					strSettingSect = pjData.SectionName;
				}


				//Basic部
				m_UserList.SetIniString(strSettingSect, "SettingName", pjData.SettingName);
				// Group membership is not written here; SetGroupList does that after the sections
				// are fixed.
				m_UserList.SetIniString(strSettingSect, "Comment", pjData.Comment);

				// LAN entries store the address under a key that depends on the LAN type. HOST
				// writes HostName, IP writes IPAddress, and both NETWORK and RANGE write Network,
				// told apart only by the LanType value, which is what UpdatePjListByUserList reads
				// back.
				if(pjData.ConnectType == PelviNex.DeviceType.LAN)
				{
					m_UserList.SetIniString(strSettingSect, "DeviceType", "LAN");

					switch(pjData.LanType)
					{
						case PJData.CProjectorData.TYPE_LAN.HOST:
							m_UserList.SetIniString(strSettingSect, "LanType", "HOST");
							m_UserList.SetIniString(strSettingSect, "HostName", pjData.ConnectName);
							break;
						case PJData.CProjectorData.TYPE_LAN.IP:
							m_UserList.SetIniString(strSettingSect, "LanType", "IP");
							m_UserList.SetIniString(strSettingSect, "IPAddress", pjData.ConnectName);
							break;
						case PJData.CProjectorData.TYPE_LAN.NETWORK:
							m_UserList.SetIniString(strSettingSect, "LanType", "Network");
							m_UserList.SetIniString(strSettingSect, "Network", pjData.ConnectName);
							break;
						case PJData.CProjectorData.TYPE_LAN.RANGE:
							m_UserList.SetIniString(strSettingSect, "LanType", "RANGE");
							m_UserList.SetIniString(strSettingSect, "Network", pjData.ConnectName);
							break;
					}
					// The port is written for every LAN type.
					m_UserList.SetIniString(strSettingSect, "LanPort", pjData.ConnectNumber);
				}
				else
				{
					// Serial entries store only the port name; the reader fixes their connect
					// number at 38400.
					m_UserList.SetIniString(strSettingSect, "DeviceType", "Serial");
					m_UserList.SetIniString(strSettingSect, "CommPort", pjData.ConnectName);
				}

				// The name reported by the projector is preferred; without it, the name last read
				// from the file is written back.
				if(pjData.ProjectorName != null)
					m_UserList.SetIniString(strSettingSect, "LastPjName", pjData.ProjectorName);
				else
					m_UserList.SetIniString(strSettingSect, "LastPjName", pjData.LocalProjectorName);

				// Written as True or False; the reader accepts True in any letter case and treats
				// anything else as disabled.
				if(pjData.CheckEnabled)
				{
					m_UserList.SetIniString(strSettingSect, "Enabled", "True");
				}
				else
				{
					m_UserList.SetIniString(strSettingSect, "Enabled", "False");
				}
			}
		}

		/// <summary>
		/// 指定されたパス名でユーザーリストファイルに設定を保存
		/// </summary>
		/// <param name="path">保存先のファイルパス名</param>
		/// <returns>
		/// int   -3 : ファイルの書き込みに失敗
		/// </returns>
		private int WriteUserList(string path)
		{
			// Any exception from the write becomes -3, the code the public save methods document
			// for a failed write; the parameterless overload below differs only in not naming the
			// target.
			try
			{
				m_UserList.WriteIniFile(path);
			}
			catch(Exception)
			{
				return (-3);
			}
			return (0);
		}

		/// <summary>
		/// ユーザーリストファイルに設定を保存
		/// </summary>
		/// <returns>
		/// int   -3 : ファイルの書き込みに失敗
		/// </returns>
		private int WriteUserList()
		{
			try
			{
				m_UserList.WriteIniFile();
			}
			catch(Exception)
			{
				return (-3);
			}
			return (0);
		}

		/// <summary>
		/// ユーザーリストファイルからプロジェクターリストを作成する。
		/// </summary>
		/// <param name="syncDst">プロジェクターリスト</param>
		/// <param name="blDstThread">スレッド対応のプロジェクタ情報を作成する時true</param>
		private void UpdatePjListByUserList(ref System.Collections.SortedList syncDst, bool blDstThread)
		{
			// Rebuilds syncDst and the group table from m_UserList. Each section from Setting 001
			// to Setting 2256 is validated, any invalid field skips that section, and the section
			// number becomes the projector ID. blDstThread chooses between thread-backed entries
			// made through f_AddProjectorThread and plain CProjectorData entries added to syncDst.
			PJData.CProjectorData.TYPE_LAN	typeLAN = PJData.CProjectorData.TYPE_LAN.IP;
			// Default port used when a LAN section has no LanPort key.
			int								portNum = 7142;
			string							strHostName=null;
			string							strIPAddress=null;
			string							strNetwork=null;
			string							strCommPort=null;
			string							strLastPjName=null;
			string							strSettingName=null;
			string							strEnablePj=null;
			string							strGroupList=null;
			string							strComment=null;
			string							strLocalComment;
			PJData.CProjectorData			pjData=null;
			string							strDeviceType=null;
			string							strLanType=null;
			string							strTopSection;
			CProjectorGroup					PjGroupData;
			int[]							aryGroupID = new int[10];
			int 							Num;
			int								tempPostion;
			bool							blEnable;
			int								PjCount;
			System.Collections.IEnumerator e;

			PelviNex.DeviceType				DeviceType;

			//syncDst内情報の消去
			if(blDstThread && syncDst.Count > 0)
			{
				// Live projector objects are deleted before the list is cleared, so that their
				// threads and resources are released. A list without threads (the temporary
				// list) leaves the live projectors alone.
				DeleteAllProjectors();
			}
			// Entries of a list without threads are dropped here without being disposed.
			syncDst.Clear();


			//プロジェクタ情報を作成
			strTopSection = "Group";
			// The group table is rebuilt from the file on every call, including loads into the
			// temporary list. m_arrGroupIDUsed is not reset here: AddProjectorGroups only marks
			// the IDs it finds, and callers such as f_ClearUserList reset the slots first.
			m_ProjectorGroups.Clear();
			// Group names are read from the [Group] keys "001" to "256", the group IDs. Empty
			// values mean the ID is unused.
			for(Num = 1;Num <= CPcCtlUtPro4Data.MAX_GROUPNUM;Num++)
			{
				m_UserList.GetIniString(strTopSection, string.Format("{0:D3}",Num), "", ref strComment);
				if(strComment.Length != 0)
				{
					AddProjectorGroups(strComment, Num);
				}
			}

			// Counts only sections that passed validation, for the MAX_PROJECTORS cap.
			PjCount = 0;

			//m_UserListから、構造体にプロジェクタ情報を読み込む
			for(int i=1; i <= CPcCtlUtPro4Data.MAX_PROJECTORIDNUM; ++i)
			{
				// The lookup below upper-cases this name, so ID 5 is looked up as "SETTING 005".
				strTopSection = string.Format("Setting {0:D3}",i);
		
				//[Setting {Num}]セクションが有れば、
				if(m_UserList.SectionList.IndexOfKey(strTopSection.ToUpper()) != -1)
				{
                    m_UserList.GetIniString(strTopSection, "SettingName", "", ref strSettingName);
                    // Names longer than 32 characters are cut, not rejected.
                    if(strSettingName.Length > CPcCtlUtPro4Data.MAX_SETTINGNAMELENGTH)
                        strSettingName = strSettingName.Substring(0,CPcCtlUtPro4Data.MAX_SETTINGNAMELENGTH);

                    // ■デバイスタイプ
					m_UserList.GetIniString(strTopSection, "DeviceType", "", ref strDeviceType);
					// A missing or empty DeviceType counts as LAN.
					if(strDeviceType.Length == 0)
					{
						strDeviceType = "LAN";
					}

					// Upper-cased first, so values such as "lan" or "Serial" still match the exact
					// compares that follow.
					strDeviceType = strDeviceType.ToUpper();
					if(string.Compare(strDeviceType, "LAN", false) == 0)		// LAN
					{
						DeviceType = PelviNex.DeviceType.LAN;
                        // ■LANデバイスタイプ
						m_UserList.GetIniString(strTopSection, "LanType", "IP", ref strLanType);
						strLanType = strLanType.ToUpper();
						if(string.Compare(strLanType, "HOST", false) == 0)
						{
							typeLAN = PJData.CProjectorData.TYPE_LAN.HOST;
							// A null default makes a missing HostName detectable, and such a
							// section is skipped. A present name, cut to 32 characters, is kept in
							// strNetwork, which the assignment switch below uses for HOST.
							m_UserList.GetIniString(strTopSection, "HostName", null, ref strHostName);
							if(strHostName == null)
							{
								continue;
							}
							else
							{
								if(strHostName.Length > CPcCtlUtPro4Data.MAX_HOSTNAMELENGTH)
								{
									strNetwork = strHostName.Substring(0,CPcCtlUtPro4Data.MAX_HOSTNAMELENGTH);
								}
								else
								{
									strNetwork = strHostName;
								}
								strIPAddress = null;
							}
						}
						else if(string.Compare(strLanType, "IP", false) == 0)
						{
							typeLAN = PJData.CProjectorData.TYPE_LAN.IP;
							m_UserList.GetIniString(strTopSection, "IPAddress", "", ref strIPAddress);
							// The validation rules for each LAN type live in
							// CProjectorData.f_IPAdrrCheck; a failing address skips the section.
							if(!CProjectorData.f_IPAdrrCheck(strIPAddress, PJData.CProjectorData.TYPE_LAN.IP))
							{
								continue;
							}
						}
						else if(string.Compare(strLanType, "NETWORK", false) == 0)
						{
							typeLAN = PJData.CProjectorData.TYPE_LAN.NETWORK;
							m_UserList.GetIniString(strTopSection, "Network", "", ref strNetwork);
							if(!CProjectorData.f_IPAdrrCheck(strNetwork, PJData.CProjectorData.TYPE_LAN.NETWORK))
							{
								continue;
							}
						}
						else if(string.Compare(strLanType, "RANGE", false) == 0)
						{
							typeLAN = PJData.CProjectorData.TYPE_LAN.RANGE;
							m_UserList.GetIniString(strTopSection, "Network", "", ref strNetwork);
							if(!CProjectorData.f_IPAdrrCheck(strNetwork, PJData.CProjectorData.TYPE_LAN.RANGE))
							{
								continue;
							}
						}
						else
						{
							// Any other LanType skips the section.
							continue;
						}

						// ■ポート番号
						tempPostion = m_UserList.GetIniInt(strTopSection, "LanPort", 7142);
						if(0 > tempPostion || tempPostion > 65535)
						{
							continue;
						}
						else
						{
							portNum = tempPostion;
						}
					}
					else if(string.Compare(strDeviceType, "SERIAL", false) == 0)	//Serial
					{
						DeviceType = PelviNex.DeviceType.SERIAL;
						// ■シリアルの場合
						m_UserList.GetIniString(strTopSection, "CommPort", "COM1", ref strCommPort);
						if(strCommPort.Length == 0)
						{
							strCommPort = "COM1";
						}
						try
						{
							// The digits after the first three characters are parsed, so "COM12"
							// gives 12. The check below then requires 1 to 256 and an exact round
							// trip, so "COM012" (rebuilt as "COM12") and "com3" (rebuilt as "COM3"
							// and compared with case) are skipped.
							if(strCommPort.Length > 3)
							{
								Num = Int32.Parse(strCommPort.Substring(3));
							}
							else
							{
								Num = Int32.Parse(strCommPort);
							}
						}
						catch(System.Exception)
						{
							continue;
						}
						if(Num-1 < 0 || Num-1 > CPcCtlUtPro4Data.MAX_COMPORTNUM-1
						|| string.Compare(string.Format("COM{0}",Num), strCommPort) != 0)
						{
							continue;
						}
					}
					else
					{
						// Device types other than LAN and SERIAL skip the section.
						continue;
					}

                    // ■最後に接続したプロジェクタ名
					m_UserList.GetIniString(strTopSection, "LastPjName", "", ref strLastPjName);
					if(strLastPjName.Length > CPcCtlUtPro4Data.MAX_LASTPJNAMELENGTH)
					{
						strLastPjName = strLastPjName.Substring(0,CPcCtlUtPro4Data.MAX_LASTPJNAMELENGTH);
					}

                    // ■有効かどうか
					m_UserList.GetIniString(strTopSection, "Enabled", "False", ref strEnablePj);
					// Only "True", in any letter case, enables the projector; a missing key gives
					// "False".
					blEnable = (string.Compare(strEnablePj, "True",true) == 0 ? true : false);

                    // ■コメント情報
					m_UserList.GetIniString(strTopSection, "Comment", "", ref strComment);
					if(strComment.Length > CPcCtlUtPro4Data.MAX_COMMENTLENGTH)
					{
						strLocalComment = strComment.Substring(0,CPcCtlUtPro4Data.MAX_COMMENTLENGTH);
					}
					else
					{
                        strLocalComment = strComment;
					}
					
					// ■グループ情報
					for(int j = 0;j < aryGroupID.Length;j++)
					{
						// Reset for each section because GroupListGet writes only the IDs it
						// parses, and the attach loop below stops at the first 0.
						aryGroupID[j] = 0;
					}
					m_UserList.GetIniString(strTopSection, "GroupList", "", ref strGroupList);
					GroupListGet(strGroupList, ref aryGroupID);

					// Counted only after every field is valid; the break ends the whole read, not
					// just this section.
					PjCount++;
					if(PjCount > CPcCtlUtPro4Data.MAX_PROJECTORS)
					{
						break;
					}

					try
					{
						// The thread branch adds to m_colPjDatas and marks m_usedDataID itself,
						// whatever list came in as syncDst; the methods in this class that pass
						// true also pass m_colPjDatas. The plain branch adds to syncDst, where a
						// duplicate key throws.
						if(blDstThread == true)
						{
							pjData = f_AddProjectorThread(i);
						}
						else
						{
							pjData = new PJData.CProjectorData(i);
							syncDst.Add(i, pjData);
						}
					}
					catch(System.Exception)
					{
						// A failed creation ends the read, and sections not yet reached are not
						// loaded.
						break;
					}
					if(pjData == null)
					{
						break;
					}

                    // ■取得したパラメータをセット
					// 設定名
					pjData.SettingName = strSettingName;
					// セクション
					pjData.SectionName = strTopSection;
					// ConnectType
					pjData.ConnectType = DeviceType;
					// LanType
					if(DeviceType == PelviNex.DeviceType.LAN)
					{	
						// HOST, NETWORK and RANGE all take strNetwork; only IP takes strIPAddress.
						pjData.LanType = typeLAN;
						switch (typeLAN)
						{
						case PJData.CProjectorData.TYPE_LAN.HOST:
							pjData.ConnectName = strNetwork;
							break;
						case PJData.CProjectorData.TYPE_LAN.IP:
							pjData.ConnectName = strIPAddress;
							break;
						case PJData.CProjectorData.TYPE_LAN.NETWORK:
							pjData.ConnectName = strNetwork;
							break;
						case PJData.CProjectorData.TYPE_LAN.RANGE:
							pjData.ConnectName = strNetwork;
							break;
						}
						// Stored as text, so 7142 becomes "7142".
						pjData.ConnectNumber = string.Format("{0}", portNum);
					}
					else
					{
						pjData.ConnectName = strCommPort;
						// Fixed connect number for serial entries; the file holds no value for it.
						pjData.ConnectNumber = "38400";
					}
					// 最後に接続したプロジェクタ名
					pjData.LocalProjectorName = strLastPjName;
					// Enabled
					pjData.CheckEnabled = blEnable;
					// Comment
					pjData.Comment = strLocalComment;
					// グループ情報
					for(int j = 0;j < aryGroupID.Length && aryGroupID[j] != 0;j++)
					{
						// プロジェクタが所属しているグループを探し
						// グループに対してプロジェクタを登録
						e = m_ProjectorGroups.GetEnumerator();
						while(e.MoveNext() == true)
						{
							PjGroupData = (CProjectorGroup)e.Current;
							if(PjGroupData.m_intGroupID == aryGroupID[j])
							{
								// グループへの登録
								PjGroupData.m_RegisteredProjectorID.Add(i, i);

								// プロジェクタ情報にグループ情報をセット
								try
								{
									// A second entry for the same group ID throws here and is
									// ignored, so each group is listed once on the projector.
									pjData.m_GroupList.Add(aryGroupID[j], PjGroupData.m_FullPath);
								}
								catch(System.Exception)
								{
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// ユーザー情報ファイルのヘッダー情報（マジックコード、リビジョンコード）を更新
		/// </summary>
		private void SetHeaderData()
		{
			// Written after every read attempt in ReadUserListFile and by CheckUserList on
			// failure, so m_UserList carries the expected header when it is saved.
			m_UserList.SetIniString("Header Info", "MagicCode", CPcCtlUtPro4Data.USERLIST_MAGIC_CODE, false);
			m_UserList.SetIniString("Header Info", "RevCode", CPcCtlUtPro4Data.USERLIST_REVISION_CODE, false);
		}

		/// <summary>
		/// 接頭辞を持つセクションのID使用状態を配列に格納
		/// </summary>
		/// <param name="topName">接頭辞</param>
		/// <param name="idList">格納先配列参照</param>
		/// <param name="maxnum">最大格納数</param>
		private void GetSectionIDUsedList(string topName, ref bool[] idList, int maxnum)
		{
			// Marks in idList the IDs of sections named topName plus a number. The number is
			// parsed from the text after the prefix and accepted only when the prefix plus the
			// number in D3 format equals the name, ignoring case. "Setting 007" gives 7 and
			// "Setting 1234" gives 1234, but "Setting 7" rebuilds as "Setting 007" and is ignored.
			// IDs outside 1 to maxnum are ignored, and a null array or one shorter than maxnum is
			// replaced, hence ref.
			int id;
			string secName;

			//idListの確保
			if(idList == null)
			{
				idList = new bool[maxnum+1];
			}
			else
			{
				if(idList.Length < maxnum)
				{
					idList = new bool[maxnum+1];
				}
			}
			//idListの初期化
			int topLen = topName.Length;
			for(int i=0; i < maxnum; ++i)
			{
				idList[i] = false;
			}

			int keyCount = m_UserList.SectionList.Count;
			for(int i=0; i < keyCount; ++i)
			{
				secName = (string)m_UserList.SectionList.GetKey(i);
				try
				{
					if(secName.Length > topLen)
					{
						id = Int32.Parse(secName.Substring(topLen));
					}
					else
					{
						id = Int32.Parse(secName);
					}
				}
				catch(System.Exception)
				{
					continue;
				}

				//IDが曖昧な物は、認識しない
				if(string.Compare((topName + string.Format("{0:D3}", id)).ToUpper(), secName.ToUpper(), true) == 0)
				{
					if(id > 0 && id <= maxnum)
					{
						idList[id] = true;
					}
				}
			}
		}

		/// <summary>
		/// プロジェクトデータ内のセクション使用状態を配列に格納
		/// </summary>
		/// <param name="idList">格納先配列参照</param>
		/// <param name="maxnum">最大格納数</param>
		/// <param name="pjDatas">チェック対象のプロジェクタデータコレクション</param>
		private void GetSectionIDUsedListByPJData(ref bool[] idList, int maxnum, System.Collections.SortedList pjDatas)
		{
			// The same map built from the entries themselves: only entries with a fixed section
			// (PreSection false) mark their SectionNum, within 1 to maxnum.
			int id, numCount;
			PJData.CProjectorData pjData;

			//idListの確保
			if(idList == null)
			{
				idList = new bool[maxnum+1];
			}
			else
			{
				if(idList.Length < maxnum)
				{
					idList = new bool[maxnum+1];
				}
			}
			//idListの初期化
			for(int i=0; i < maxnum; ++i)
			{
				idList[i] = false;
			}

			numCount = pjDatas.Count;
			for(int i=0; i < numCount; ++i)
			{
				pjData = (PJData.CProjectorData)pjDatas.GetByIndex(i);
				//セクション未指定はスキップ
				if(pjData.PreSection == false)
				{
					id = pjData.SectionNum;
					if(id > 0 && id <= maxnum)
					{
						idList[id] = true;
					}
				}
			}
		}

		/// <summary>
		/// UserListからのグループリスト取得
		/// </summary>
		/// <param name="strGroupListKey">UserListに記載されているグループリスト文字列</param>
		/// <param name="groupList">取得したグループリスト</param>
		/// <returns>常に0</returns>
		private int GroupListGet(string strGroupListKey, ref int[] groupList)
		{
			// Parses the file's GroupList value into groupList, which must hold at least 10 slots.
			// Items are split on commas or the vertical-tab character, and only the first 10 are
			// tried. Unparsable items are skipped, with later values moved down, and the parsed
			// values are sorted ascending. For example, "3,x,1" stores 3 then 1 and sorts them to
			// 1, 3.
			int max, protect;
			string[]	strGroupList;
			char[] delimiter = new char[2];
			delimiter[0] = ',';
			delimiter[1] = (char)0x000B;
			if(strGroupListKey == null || strGroupListKey.Length == 0)
				return(0);
			strGroupList = strGroupListKey.Split(delimiter);
			max = strGroupList.Length;
			if(max > 10)
				max = 10;
			// protect counts failed items and is the gap between the read index and the write
			// index.
			protect = 0;
			for(int i = 0;i < max;++i)
			{
				try
				{
					groupList[i-protect] = Int32.Parse(strGroupList[i]);
				}
				catch(System.Exception)
				{
					//変換できないデータは無視する。
					++protect;
				}
			}
			// Only the parsed prefix is sorted; the zero slots after it stay in place.
			max -= protect;
			if(max != 0)
				System.Array.Sort(groupList, 0, max);
			return(0);
		}

		/// <summary>
		/// UserListへのグループ情報保存
		/// </summary>
		/// <param name="syncSrc">グループ情報構造体</param>
		private void SetGroupList(ref System.Collections.SortedList syncSrc)
		{
			// Writes group changes and each projector's group list into m_UserList. Every group
			// whose mode is not NOCHANGE has its [Group] key rewritten with its current path; a
			// deleted group has an empty path, which the reader treats as an unused ID. Modes are
			// then reset to NOCHANGE in both the group and m_arrGroupIDUsed, so after a save
			// UpdateGroupDataAtCreateGroup treats a deleted group's ID as taken.
			CProjectorGroup					PjGroupData;
			PJData.CProjectorData			pjData;
			System.Collections.IEnumerator e;
			string	strCode;
			string	strNewLabel = null;

			strCode = "Group";

			// 変更のあったグループ情報をUserListに反映
			e = m_ProjectorGroups.GetEnumerator();
			while(e.MoveNext() == true)
			{
				PjGroupData = (CProjectorGroup)e.Current;
				if(PjGroupData.m_intGroupNameEditMode != CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE)
				{
					// 要変更のグループ
					string idStr = string.Format("{0:D3}",PjGroupData.m_intGroupID);
					strNewLabel = PjGroupData.m_FullPath;
					m_UserList.SetIniString(strCode, idStr, strNewLabel, true);
					PjGroupData.m_intGroupNameEditMode = CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE;
					m_arrGroupIDUsed[PjGroupData.m_intGroupID - 1] = CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE;
				}
			}

			// グループ情報の登録
			e = syncSrc.Values.GetEnumerator();
			// Each entry writes GroupList to its SectionName, so SetPjList must have run first to
			// give new entries their real sections; the changed flag is cleared afterwards.
			while(e.MoveNext() == true)
			{
				pjData = (PJData.CProjectorData)e.Current;
				strCode = pjData.SectionName;
				string strKey = "GroupList";
				GetGroupListString(pjData.m_GroupList, ref strNewLabel);
				m_UserList.SetIniString(strCode, strKey, strNewLabel);
				pjData.m_blGroupListChanged = false;
			}
			return;
		}

		/// <summary>
		/// 登録されているグループリストから、グループリスト文字列を作成する
		/// </summary>
		/// <param name="srcGroupList">登録されているグループリスト</param>
		/// <param name="dstGroupListStr">グループリスト文字列</param>
		private void GetGroupListString(System.Collections.SortedList srcGroupList, ref string dstGroupListStr)
		{
			//プロジェクタデータのグループリストから、グループリスト文字列作成
			System.Collections.IEnumerator e;
			// Joins the group IDs in key order with commas, so {2, 5} gives "2,5" and an empty
			// list gives ""; protect only tells the first item from the rest.
			int protect = 0;
			dstGroupListStr = "";
			e = srcGroupList.Keys.GetEnumerator();
			while(e.MoveNext() == true)
			{
				string	strBuf;
				int		Num;
				Num = (int)e.Current;
				if(protect != 0)
				{
					strBuf = string.Format(",{0}",Num);
				}
				else
				{
					strBuf = string.Format("{0}", Num);
				}
				dstGroupListStr += strBuf;
				++protect;
			}
		}

		/// <summary>GroupListの初期化</summary>
		private void InitGroupIDUsedList()
		{
			// Refills the slot table with MAX_GROUPNUM entries, all GROUP_NOUSE, where slot ID - 1
			// belongs to group ID. The do-while runs for i = 256 down to 1, so exactly 256 entries
			// are added.
			m_arrGroupIDUsed.Clear();
			uint i = (uint)MAX_GROUPNUM;
			do
			{
				m_arrGroupIDUsed.Add(CProjectorGroup.GroupNameEditMode.GROUP_NOUSE);
			}while(--i > 0);
		}

		/// <summary>グループ情報の追加</summary>
		private void AddProjectorGroups(string fullPath, int id)
		{
			// Groups read from the file enter with NOCHANGE.
			AddProjectorGroups(fullPath, id, CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE);
		}

		/// <summary>グループ情報の追加</summary>
		private void AddProjectorGroups(string fullPath, int id, CProjectorGroup.GroupNameEditMode mode)
		{
			// Appends a group and records its mode in slot id - 1, so an id outside 1 to 256 makes
			// the ArrayList indexer throw. No existing entry with the same ID is looked up.
			CProjectorGroup	PjGroupData = new CProjectorGroup();
			PjGroupData.m_intGroupID = id;
			PjGroupData.m_FullPath = fullPath;
			PjGroupData.m_intGroupNameEditMode = mode;
			PjGroupData.IsAvailable = true;
			m_ProjectorGroups.Add(PjGroupData);
			m_arrGroupIDUsed[PjGroupData.m_intGroupID - 1] = PjGroupData.m_intGroupNameEditMode;
		}

		/// <summary>グループ情報の変更</summary>
		private int ChangeProjectorGroups(string fullPath, int id)
		{
			return(ChangeProjectorGroups(fullPath, id, CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE));
		}

		/// <summary>グループ情報の変更</summary>
		private int ChangeProjectorGroups(string fullPath, int id, CProjectorGroup.GroupNameEditMode mode)
		{
			// Finds the first group with id, gives it the new path and mode, and makes it
			// available again. It then replaces the group's entry in every registered live
			// projector so their listed paths follow, and flags their group lists as changed.
			// Returns 0, or -1 when no group has that ID; only m_colPjDatas is consulted, through
			// f_GetProjectorData.
			CProjectorGroup			PjGroupData;
			System.Collections.IEnumerator e, Rel;
			PJData.CProjectorDataThread	pData;
			int						ret = -1;
			int						ID;

			e = m_ProjectorGroups.GetEnumerator();
			while(e.MoveNext() == true)
			{
				PjGroupData = (CProjectorGroup)e.Current;
				if(PjGroupData.m_intGroupID == id)
				{
					PjGroupData.m_FullPath = fullPath;
					PjGroupData.m_intGroupNameEditMode = mode;
					PjGroupData.IsAvailable = true;

					// プロジェクタへの該当グループ変更通知
					Rel = PjGroupData.m_RegisteredProjectorID.Values.GetEnumerator();
					while(Rel.MoveNext() == true)
					{
						ID = (int)Rel.Current;
						pData = f_GetProjectorData(ID);
						if(pData != null)
						{
							// 登録済みのグループ情報を再登録
							pData.m_GroupList.Remove(id);
							// Remove then Add replaces the path; Add alone would throw on the
							// existing key.
							pData.m_GroupList.Add(id, fullPath);
							pData.m_blGroupListChanged = true;
						}
					}
					m_arrGroupIDUsed[PjGroupData.m_intGroupID - 1] = PjGroupData.m_intGroupNameEditMode;
					ret = 0;
					break;
				}
			}
			return(ret);
		}

		/// <summary>グループ情報の削除</summary>
		private int DeleteProjectorGroups(int id)
		{
			// Marks the group deleted in place: empty path, DELETE mode and not available, while
			// the object stays in m_ProjectorGroups. Each registered projector is then removed
			// from the group, and the group from the projector. Returns 0, or -1 when no group has
			// that ID.
			CProjectorGroup			PjGroupData;
			System.Collections.IEnumerator e, Rel;
			int						ret = -1;
			System.Collections.ArrayList tmp;

			e = m_ProjectorGroups.GetEnumerator();
			while(e.MoveNext() == true)
			{
				PjGroupData = (CProjectorGroup)e.Current;
				if(PjGroupData.m_intGroupID == id)
				{
					PjGroupData.m_FullPath = "";
					PjGroupData.m_intGroupNameEditMode = CProjectorGroup.GroupNameEditMode.GROUP_DELETE;
					PjGroupData.IsAvailable = false;

					// 該当グループに登録されているプロジェクタを探索
					tmp = new System.Collections.ArrayList();
					// The IDs are copied first because DeleteRegisteredProjector removes from the
					// collection being read, and changing a collection while enumerating it makes
					// the enumerator throw.
					Rel = PjGroupData.m_RegisteredProjectorID.Values.GetEnumerator();
					while(Rel.MoveNext() == true)
					{
						int	regID;
						regID = (int)Rel.Current;
						tmp.Add(regID);
					}
					Rel = tmp.GetEnumerator();
					while(Rel.MoveNext() == true)
					{
						int	regID;
						// 該当グループからプロジェクタ情報削除
						regID = (int)Rel.Current;
						DeleteRegisteredProjector(regID, id);
						// プロジェクタからグループ情報削除
						RemoveGroupToProjectorData(regID, PjGroupData);
						// Every pass removes one ID, so a count of 0 means all are done.
						if(PjGroupData.m_RegisteredProjectorID.Count == 0)
							break;
					}
					m_arrGroupIDUsed[PjGroupData.m_intGroupID - 1] = PjGroupData.m_intGroupNameEditMode;
					ret = 0;
					break;
				}
			}
			return(ret);
		}

		/// <summary> プロジェクタ情報にグループ情報の登録 </summary>
		private int AddGroupToProjectorData(int idPj, CProjectorGroup gData)
		{
			// Adds the group to the live projector whose DataID equals idPj, under the list mutex.
			// Returns 0 when the projector is found, whether or not it already had the group, and
			// -1 when it is not in m_colPjDatas; only a real addition sets the changed flag.
			int ret = -1;
			PJData.CProjectorData pData;
			System.Collections.IEnumerator e;

			System.Threading.Mutex m = new System.Threading.Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
			if(m.WaitOne(-1, false))
			{
				try
				{
					e = m_colPjDatas.Values.GetEnumerator();
					while(e.MoveNext() == true)
					{
						pData = (PJData.CProjectorData)e.Current;
						if(pData.DataID == idPj)
						{
							// 登録
							if(!pData.m_GroupList.ContainsKey(gData.m_intGroupID))
							{
								pData.m_GroupList.Add(gData.m_intGroupID, gData.m_FullPath);
								pData.m_blGroupListChanged = true;
							}
							ret = 0;
							break;
						}
					}
				}
				finally
				{
					m.ReleaseMutex();
				}
			}
			return(ret);
		}

		/// <summary> プロジェクタ情報からグループ情報を削除 </summary>
		private int RemoveGroupToProjectorData(int idPj, CProjectorGroup gData)
		{
			// Removes the group from the live projector with DataID idPj, under the list mutex,
			// and flags its list as changed even when the group was absent. Returns 0 when the
			// projector is found, else -1.
			int ret = -1;
			PJData.CProjectorData pData;

			System.Collections.IEnumerator e;
			System.Threading.Mutex m = new System.Threading.Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
			if(m.WaitOne(-1, false))
			{
				try
				{
					e = m_colPjDatas.Values.GetEnumerator();
					while(e.MoveNext() == true)
					{
						pData = (PJData.CProjectorData)e.Current;
						if(pData.DataID == idPj)
						{
							pData.m_GroupList.Remove(gData.m_intGroupID);
							pData.m_blGroupListChanged = true;
							ret = 0;
							break;
						}
					}
				}
				finally
				{
					m.ReleaseMutex();
				}
			}
			return(ret);
		}

		/// <summary> グループ情報にプロジェクタ情報の登録 </summary>
		private int AddRegisteredProjector(int idPj, int idGroup)
		{
			// Adds idPj to the group's registered set. Returns 0, -2 when it is already there, or
			// -1 when no group has ID idGroup.
			int ret = -1;
			CProjectorGroup gData;
			System.Collections.IEnumerator e;

			e = m_ProjectorGroups.GetEnumerator();
			while(e.MoveNext() == true)
			{
				gData = (CProjectorGroup)e.Current;
				if(gData.m_intGroupID == idGroup)
				{
					if(gData.m_RegisteredProjectorID.ContainsKey(idPj))
					{
						ret = -2;	// すでに登録済み
						break;
					}
					gData.m_RegisteredProjectorID.Add(idPj, idPj);
					ret = 0;
					break;
				}
			}
			return(ret);
		}

		/// <summary> グループ情報からプロジェクタ情報の削除 </summary>
		private int DeleteRegisteredProjector(int idPj, int idGroup)
		{
			// Removes idPj from the group with ID idGroup. Returns 0 when the group exists, even
			// if the projector was not registered, and -1 when it does not.
			int ret = -1;
			CProjectorGroup gData;
			System.Collections.IEnumerator e;

			e = m_ProjectorGroups.GetEnumerator();
			while(e.MoveNext() == true)
			{
				gData = (CProjectorGroup)e.Current;
				if(gData.m_intGroupID == idGroup)
				{
					gData.m_RegisteredProjectorID.Remove(idPj);
					ret = 0;
					break;
				}
			}
			return(ret);
		}

		/// <summary>
		/// Rebuilds list with the 24 projector list columns. A column's ID is its insertion order,
		/// from 0 for the error icons to 23 for the remark, and is the ID PjListSortID refers to.
		/// Width, display position and visibility come from the constants, and titles from the
		/// resources in the current culture.
		/// </summary>
		private void f_MakePjListColumns( System.Collections.ArrayList list)
		{
			// Cleared first so a rebuilt list never keeps columns from before.
			list.Clear();

			string	strColumnError = m_Resources.GetString("MainPjListColumnError");
			string	strColumnStatus = m_Resources.GetString("MainPjListColumnStatus");
			string	strColumnLamp = m_Resources.GetString("MainPjListColumnLampTime");
			string	strColumnModelName = m_Resources.GetString("MainPjListColumnModel");
			string	strColumnPjName = m_Resources.GetString("MainPjListColumnPjName");
			string	strColumnDevice = m_Resources.GetString("MainPjListColumnDevice");
			string	strColumnPort = m_Resources.GetString("MainPjListColumnPort");
			string	strColumnPictureMute = m_Resources.GetString("MainPjListColumnPictureMute");
			string	strColumnSoundMute = m_Resources.GetString("MainPjListColumnSoundMute");
			string	strColumnOSDMute = m_Resources.GetString("MainPjListColumnOSDMute");
			string	strColumnLampMode = m_Resources.GetString("MainPjListColumnLampMode");
			string	strColumnLamp2 = m_Resources.GetString("MainPjListColumnLamp2Time");
			string	strColumnLightTime = m_Resources.GetString("MainPjListLightUseTime");
			string	strColumnFilterUsage = m_Resources.GetString("MainPjListColumnFilterUsage");
			string	strColumnInputTerminal = m_Resources.GetString("MainPjListColumnInputTerminal");
			string	strColumnMACAddress = m_Resources.GetString("MainPjListColumnMACAddress");
			string	strColumnMACAddress2 = m_Resources.GetString("MainPjListColumnMACAddress2");
			string	strColumnMACAddress3 = m_Resources.GetString("MainPjListColumnMACAddress3");
			string	strColumnLensCoverState = m_Resources.GetString("MainPjListColumnLensCoverState");
			string	strColumnComment = m_Resources.GetString("MainPjListColumnComment");
			string	strColumnLastUpdate = m_Resources.GetString("MainPjListColumnLastUpdate");
			string	strColumnSetting = m_Resources.GetString("MainPjListColumnSetting");
			string  strColumnSettingName = m_Resources.GetString("MainPjListColumnSettingName");

			list.Add( new CListViewColumnStatus( list.Count, strColumnError,
				COLUMN_ERRORICONS_DEFAULT_WIDTH, COLUMN_ERRORICONS_DEFAULT_INDEX, true) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnPjName,
				COLUMN_PJNAME_DEFAULT_WIDTH, COLUMN_PJNAME_DEFAULT_INDEX, false) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnSettingName,
				COLUMN_SETTINGNAME_DEFAULT_WIDTH, COLUMN_SETTINGNAME_DEFAULT_INDEX, true) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnDevice,
				COLUMN_DEVICE_DEFAULT_WIDTH, COLUMN_DEVICE_DEFAULT_INDEX, false) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnSetting,
				COLUMN_SETTING_DEFAULT_WIDTH, COLUMN_SETTING_DEFAULT_INDEX, true) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnPort,
				COLUMN_PORT_DEFAULT_WIDTH, COLUMN_PORT_DEFAULT_INDEX, false) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnModelName,
				COLUMN_MODELNAME_DEFAULT_WIDTH, COLUMN_MODELNAME_DEFAULT_INDEX, false) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnStatus,
				COLUMN_STATUS_DEFAULT_WIDTH, COLUMN_STATUS_DEFAULT_INDEX, true) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnPictureMute,
				COLUMN_PICMUTE_DEFAULT_WIDTH, COLUMN_PICMUTE_DEFAULT_INDEX, false) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnSoundMute,
				COLUMN_SNDMUTE_DEFAULT_WIDTH, COLUMN_SNDMUTE_DEFAULT_INDEX, false) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnOSDMute,
				COLUMN_OSDMUTE_DEFAULT_WIDTH, COLUMN_OSDMUTE_DEFAULT_INDEX, false) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnLampMode,
				COLUMN_LAMPMODE_DEFAULT_WIDTH, COLUMN_LAMPMODE_DEFAULT_INDEX, true) );
			list.Add( new CListViewColumnStatus( list.Count, strColumnLamp,
				COLUMN_LAMP1_DEFAULT_WIDTH, COLUMN_LAMP1_DEFAULT_INDEX, true) );
			// The helper assigns list.Count as the ID, just as the direct Add calls above do, so
			// the numbering runs on unchanged.
			f_AddPjListColumns( list, strColumnLamp2, COLUMN_LAMP2_DEFAULT_WIDTH, COLUMN_LAMP2_DEFAULT_INDEX, false);
			f_AddPjListColumns( list, strColumnLightTime,  COLUMN_LIGHT_DEFAULT_WIDTH, COLUMN_LIGHT_DEFAULT_INDEX, true);
			f_AddPjListColumns( list, strColumnFilterUsage,  COLUMN_FILTER_DEFAULT_WIDTH, COLUMN_FILTER_DEFAULT_INDEX, true);
			f_AddPjListColumns( list, strColumnInputTerminal,  COLUMN_INPUT_DEFAULT_WIDTH, COLUMN_INPUT_DEFAULT_INDEX, true);
			f_AddPjListColumns( list, strColumnMACAddress,  COLUMN_MAC_DEFAULT_WIDTH, COLUMN_MAC_DEFAULT_INDEX, true);
			f_AddPjListColumns( list, strColumnMACAddress2, COLUMN_MAC2_DEFAULT_WIDTH, COLUMN_MAC2_DEFAULT_INDEX, false);
			f_AddPjListColumns( list, strColumnMACAddress3, COLUMN_MAC3_DEFAULT_WIDTH, COLUMN_MAC3_DEFAULT_INDEX, false);
			f_AddPjListColumns( list, strColumnLensCoverState, COLUMN_LENSCOVERSTATE_DEFAULT_WIDTH, COLUMN_LENSCOVERSTATE_DEFAULT_INDEX, false);
			f_AddPjListColumns( list, strColumnComment, COLUMN_COMMENT_DEFAULT_WIDTH, COLUMN_COMMENT_DEFAULT_INDEX, false);
			f_AddPjListColumns( list, strColumnLastUpdate, COLUMN_TIME_DEFAULT_WIDTH, COLUMN_TIME_DEFAULT_INDEX, false);
			f_AddPjListColumns( list, m_Resources.GetString("MainPjListColumnRemark"), COLUMN_REMARK_DEFAULT_WIDTH, COLUMN_REMARK_DEFAULT_INDEX, false);
		}

		/// <summary>
		/// Overload with an explicit column ID; the other overload takes the next insertion index.
		/// </summary>
		private void f_AddPjListColumns( System.Collections.ArrayList list, int intID, string strName, int intWidth, int intDisplayIndex, bool blVisible)
		{
			list.Add(new CListViewColumnStatus(intID, strName, intWidth,intDisplayIndex,  blVisible));
		}

		private void f_AddPjListColumns( System.Collections.ArrayList list,  string strName, int intWidth, int intDisplayIndex, bool blVisible)
		{
			int		intID = list.Count;

			list.Add(new CListViewColumnStatus(intID, strName, intWidth, intDisplayIndex, blVisible));
		}

		/// <summary>
		/// A language named on the command line wins. When SetLanguageCodeByArg reports a negative
		/// result, the application's current culture decides: Japanese for 0x0411, Chinese for
		/// 0x0804 and 0x1004, English otherwise.
		/// </summary>
		private void f_SelectLanguage()
		{
			if (m_LanguageCode.SetLanguageCodeByArg(m_Arguments.Language) < 0)
			{
				//実行者のＯＳの言語の取得

				int LocaleID = Application.CurrentCulture.LCID;
				switch(LocaleID)
				{
					case 0x0411:	//日本語の場合
						m_LanguageCode.CurrentLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_JAPANESE;
						break;

					case 0x0804:	//中国語の場合
						m_LanguageCode.CurrentLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_CHINESE;
						break;

					case 0x1004:	//シンガポール
						m_LanguageCode.CurrentLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_CHINESE;
						break;

					default:
						m_LanguageCode.CurrentLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
						break;
				}
			}
		}

		/// <summary>
		/// プロジェクタ情報の新規追加
		/// </summary>
		/// <returns>追加したプロジェクタのデータ情報</returns>
		private PJData.CProjectorDataThread f_AddProjectorThread()
		{
			// Takes the lowest free ID from m_usedDataID; null when all 2256 are in use.
			int newID = f_GetUnusedID(m_colPjDatas);
			if(newID < 0)
			{
				//IDに空きが無いとき
				return(null);
			}
			return(f_AddProjectorThread(newID));
		}

		/// <summary>
		/// プロジェクタ情報の新規追加
		/// </summary>
		/// <param name="intID">追加時のプロジェクタID</param>
		/// <returns>追加したプロジェクタのデータ情報</returns>
		private PJData.CProjectorDataThread f_AddProjectorThread(int intID)
		{
			// Creates the thread-backed entry for intID and adds it to m_colPjDatas under the list
			// mutex, passing the current offline flag so the entry starts in that mode. Any
			// exception, such as a duplicate key on Add, returns null, and the return inside try
			// still releases the mutex through finally. The ID is marked used only after the entry
			// is stored.
			PJData.CProjectorDataThread returnData = null;

			System.Threading.Mutex m;
			m = new System.Threading.Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);

			if(m.WaitOne(-1, false))
			{
				try
				{
					//メモリを確保
					try
					{
						returnData = new PJData.CProjectorDataThread(m_PjManager, m_Profiles, intID, m_blnWorkOfflineEnabled);

						
						m_colPjDatas.Add( intID, returnData);
					}
					catch(System.Exception)
					{
						return null;
					}

					m_usedDataID[intID] = true;

				}
				finally
				{
					m.ReleaseMutex();
				}
			}

			return(returnData);
		}

		/// <summary>
		/// 使用可能なID値を取得する
		/// </summary>
		/// <returns>使用可能なID値。IDに空きが無い場合-1</returns>
		public int f_GetUnusedID()
		{
			return(f_GetUnusedID(m_colPjDatas));
		}

		/// <summary>
		/// 使用可能なID値を取得する
		/// </summary>
		/// <param name="syncDst">参照先のリスト</param>
		/// <returns>使用可能なID値。IDに空きが無い場合-1</returns>
		private int f_GetUnusedID(System.Collections.SortedList syncDst)
		{
			// Scans m_usedDataID from 1 and returns the first false slot: with IDs 1, 2 and 4 used
			// it returns 3, and -1 when every ID up to MAX_PROJECTORIDNUM is taken. The syncDst
			// argument is not read; the result depends on m_usedDataID alone.
			int newID = 1;
			int maxCount;
			bool[] aryUsedDataID = m_usedDataID;


			maxCount = aryUsedDataID.Length;
			for(newID = 1;newID < maxCount;++newID)
			{
				if(!aryUsedDataID[newID])
				{
					return(newID);
				}
			}
			//全てのプロジェクタ情報が、使われている状態の時
			return(-1);
		}

		/// <summary>
		/// 新規作成時のプロジェクタ設定名を作成する
		/// </summary>
		/// <param name="baseName">設定名の元になる文字列</param>
		/// <returns>使用した設定名</returns>
		private string GetUniqueSettingName(string baseName)
		{
			return GetUniqueSettingName(ref m_colPjDatas, baseName);
		}

		/// <summary>
		/// 新規作成時のプロジェクタ設定名を作成する
		/// </summary>
		/// <param name="colDatas">コレクション</param>
		/// <param name="baseName">設定名の元になる文字列</param>
		/// <returns>使用した設定名</returns>
		private string GetUniqueSettingName(ref System.Collections.SortedList colDatas,
											string baseName)
		{
			// Builds baseName plus the smallest number from 1 not already used after baseName in
			// colDatas. A name counts only when its tail parses as an integer whose plain text
			// equals the tail, within 0 to MAX_PROJECTORIDNUM. With base "Setting" and names
			// "Setting1", "Setting3", "Setting03" and "SettingX", only 1 and 3 are taken, so
			// "Setting2" is returned. Null comes back when 1 to 2256 are all taken.
			int i;
			string strSearchTarget;
			int settingNameCount;
			int usedNum;
			int targetLen;
			int localNum;
			string returnName = null;
			bool[] aryUsedSettingName = new bool[MAX_PROJECTORIDNUM + 1];
			string strBuffer;

			targetLen = baseName.Length;

			settingNameCount = colDatas.Count;
			for(i = 0;i < settingNameCount;i++)
			{
				// baseNameの後ろにつく数字をチェック
				strSearchTarget = ((PJData.CProjectorData)colDatas.GetByIndex(i)).SettingName;
				// Names no longer than the base cannot carry a number and are passed over, which
				// is why AddProjector gives its new entry an empty name before calling this.
				if(strSearchTarget.Length > targetLen)
				{
					strBuffer = strSearchTarget.Substring(targetLen);
					try
					{
						localNum = Int32.Parse(strBuffer);
					}
					catch(System.Exception)
					{
						continue;
					}

					//"a1", "a45", "aK2", "a001"（ただし検索対象文字が"a"の場合）などのパターンを飛ばす
					if(localNum.ToString() == strBuffer && baseName == strSearchTarget.Substring(0, targetLen)
					&& localNum >= 0 && localNum <= MAX_PROJECTORIDNUM)
					{
						//存在しているデータに情報名がある時、該当位置をtrueにする
						aryUsedSettingName[localNum] = true;
					}
				}
			}

			// ベース名と重ならない数字の中で、一番最初の数字を探す
			for(usedNum = 1;usedNum <= MAX_PROJECTORIDNUM; ++usedNum)
			{
				if(aryUsedSettingName[usedNum] != true)
				{
				    //　baseName 後ろにつける数字 (1～MAX_PROJECTORIDNUM で構成される文字列)
					strBuffer = string.Format("{0}",usedNum);
					returnName = baseName + strBuffer;
					break;
				}
			}
			return returnName;
		}

		/// <summary>プロジェクタ情報の破棄</summary>
		/// <param name="intKey">プロジェクタID</param>
		private void DeleteProjector(ref System.Collections.SortedList colDatas, int intKey)
		{
			// intKey must be present: IndexOfKey returns -1 for a missing key, and GetByIndex(-1)
			// throws. The entry is removed, disposed when it implements IDisposable, marked
			// deleted for the next save, and its temporary ID freed.
			CProjectorData data;
			data = (PJData.CProjectorData)colDatas.GetByIndex(colDatas.IndexOfKey(intKey));
			colDatas.Remove(intKey);
			IDisposable disposable = data as IDisposable;
			if(disposable != null)
			{
				disposable.Dispose();
			}
			m_deletedDataID[intKey] = true;
			m_usedDataIDTemp[intKey] = false;
		}

		/// <summary>
		/// プロジェクタ情報の取得（スレッド移行用）
		/// </summary>
		/// <param name="intKey">プロジェクタID</param>
		/// <returns>CProjectorDataThread</returns>
		private PJData.CProjectorDataThread GetProjectorDataThread(int intKey)
		{
			// Looks up the live entry under the list mutex; null when the ID is absent, with the
			// mutex released by finally.
			PJData.CProjectorDataThread data = null;
			int i;
			System.Threading.Mutex m;
			m = new System.Threading.Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
			if(m.WaitOne(-1, false))
			{
				try
				{
					i = m_colPjDatas.IndexOfKey( intKey);
					if( i < 0)
					{
						return(null);
					}
					data = (PJData.CProjectorDataThread)m_colPjDatas.GetByIndex(i);
				}
				finally
				{
					m.ReleaseMutex();
				}
			}
	
			return(data);
		}

		/// <summary>
		/// スケジュール実行状態(m_blnScheduleIsInExecution)の値を取得する
		/// </summary>
		/// <returns>設定情報の保存用</returns>
		private bool GetScheduleAutoExecuteForWriteReg()
		{
			// Returns the in-execution flag itself, the same value WriteRegistryFunc stores for
			// automatic execution.
			return(m_blnScheduleIsInExecution);
		}

		/// <summary>
		/// プロジェクタの情報ファイルの読み込み
		/// </summary>
		/// <param name="blnRefLanguage">true:アプリケーションの言語情報を参照する false:すべてを英語に固定読み込みをする</param>
		/// <returns>情報読み込みの可否</returns>
		public bool LoadProfile(bool blnRefLanguage)
		{
			// Builds a new profile list in the current language or in English. The first load is
			// always kept. Later loads replace m_Profiles only when the new list reports no error;
			// otherwise a message from the mail settings' resources is shown, false is returned
			// and the previous profiles stay.
			bool	blRet = true;
			PJData.CProfileList	list;

			if(blnRefLanguage)
			{
				//アプリケーション内部の言語情報を参照し、情報読み込みを行う。
				list = new CProfileList(m_LanguageCode.CurrentLanguageCode);
			}
			else
			{
				//ソフトの言語情報を英語に固定して、読み込みを行う。
				//プロジェクタの項目選択で参照する
				list = new CProfileList(CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH);
			}


			if( m_Profiles == null)
			{
				m_Profiles = list;
			}
			else
			{
				if(!list.IsError)
				{
					m_Profiles = list;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(
						m_MailSetting.m_Resources.GetString("MsgProfileError"),
						m_MailSetting.m_Resources.GetString("PcCtlUtPro4MsgTitle"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					blRet = false;
				}
			}

			return(blRet);
		}

		public void f_InitMultiInputTerminalList()
		{
			// Created once, then cleared and refilled on each call, so LoadResource can call this
			// again after a language change.
			if(m_itMultiInputTerminalList == null)
			{
				m_itMultiInputTerminalList = new PJData.CInputTerminalList();
			}

			m_itMultiInputTerminalList.Clear();
			// Each numeric key is paired with a name read from the resources in the current
			// culture; the keys are used as given.
			m_itMultiInputTerminalList.Add(1, m_Resources.GetString("MainMultiSignalSelectComputer1"));
			m_itMultiInputTerminalList.Add(2, m_Resources.GetString("MainMultiSignalSelectComputer2"));
			m_itMultiInputTerminalList.Add(3, m_Resources.GetString("MainMultiSignalSelectComputer3"));
			m_itMultiInputTerminalList.Add(26, m_Resources.GetString("MainMultiSignalSelectDigital"));
			m_itMultiInputTerminalList.Add(27, m_Resources.GetString("MainMultiSignalSelectDigital2"));
			m_itMultiInputTerminalList.Add(28, m_Resources.GetString("MainMultiSignalSelectDigital3"));
			m_itMultiInputTerminalList.Add(6, m_Resources.GetString("MainMultiSignalSelectVideo1"));
			m_itMultiInputTerminalList.Add(11, m_Resources.GetString("MainMultiSignalSelectSVideo1"));
			m_itMultiInputTerminalList.Add(18, m_Resources.GetString("MainMultiSignalSelectComponent3"));
			m_itMultiInputTerminalList.Add(31, m_Resources.GetString("MainMultiSignalSelectViewer"));
			m_itMultiInputTerminalList.Add(32, m_Resources.GetString("MainMultiSignalSelectLAN1"));
			m_itMultiInputTerminalList.Add(191, m_Resources.GetString("MainMultiSignalSelectLAN2"));
			m_itMultiInputTerminalList.Add(34, m_Resources.GetString("MainMultiSignalSelectUSBDisplay"));
			m_itMultiInputTerminalList.Add(46, m_Resources.GetString("MainMultiSignalSelectStereoDVI"));
			m_itMultiInputTerminalList.Add(35, m_Resources.GetString("MainMultiSignalSelectAPPS"));
		}

		/// <summary>
		/// 登録されているプロジェクタ情報を全て削除する
		/// </summary>
		/// <returns>戻り値</returns>
		public int DeleteAllProjectors()
		{
			// The keys are copied into a new list because the deletion removes entries from
			// m_colPjDatas while the list is walked; with no modify flags, every listed projector
			// is deleted.
			System.Collections.ArrayList delList = new System.Collections.ArrayList(m_colPjDatas.Keys);
			System.Collections.ArrayList reConnectList = new System.Collections.ArrayList();
			return(DeleteModifyProjectors(delList, null, null, ref reConnectList));
		}

		/// <summary>
		/// プロジェクタ情報管理用クラスの更新
		/// </summary>
		/// <param name="targetList">更新対象のプロジェクタID</param>
		/// <param name="aryModifyProjectorsID">プロジェクタ情報更新の可否を示す配列参照</param>
		/// <param name="aryNewDatas">プロジェクタ情報配列</param>
		/// <param name="aryReconnectList">再接続するプロジェクタ情報の格納先</param>
		/// <returns>常に0</returns>
		public int DeleteModifyProjectors(System.Collections.ArrayList targetList,
										  bool[] aryModifyProjectorsID,
										  System.Collections.SortedList aryNewDatas,
										  ref System.Collections.ArrayList aryReconnectList)
		{
			// Walks targetList under the list mutex and skips IDs not in m_colPjDatas. An ID
			// flagged in aryModifyProjectorsID is updated from its aryNewDatas entry: a changed
			// destination resets the connection and, if enabled, queues the projector in
			// aryReconnectList; otherwise only comment and setting name are copied. That entry
			// then leaves aryNewDatas. Unflagged IDs are stopped, disposed, marked deleted and
			// freed. Always returns 0.
			int i;
			PJData.CProjectorDataThread	temp;
			PJData.CProjectorData		src;
			System.Collections.IEnumerator	e;
			int index;
			System.Collections.ArrayList	buffer;
			System.Threading.Mutex m;
			m = new System.Threading.Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
			if(m.WaitOne(-1, false))
			{
				try
				{
					//プロジェクタの削除処理
					e = targetList.GetEnumerator();
					while(e.MoveNext() == true)
					{
						i = (int)e.Current;
						// index first holds the position in m_colPjDatas, used by the delete
						// branch; the modify branch reuses it for the position in aryNewDatas.
						index = m_colPjDatas.IndexOfKey(i);
						if(index >= 0)
						{
                            //繋がっているプロジェクタから削除
							temp = (PJData.CProjectorDataThread)m_colPjDatas.GetByIndex(index);
							// A null flag array, or one too short to hold the ID, counts as no
							// flag, so the projector is deleted.
							if(aryModifyProjectorsID != null 
							&& aryModifyProjectorsID.Length > i
							&& aryModifyProjectorsID[i] == true)
							{
								//プロジェクタの設定変更
								index = aryNewDatas.IndexOfKey(i);
								if(index >= 0)
								{
									src = (PJData.CProjectorData)aryNewDatas.GetByIndex(index);
				
									//通信先の設定が変更された
									if(!temp.f_IsConnectDestinationCompare(src))
									{
										//切断して再接続する
										temp.ConnectionReset(src);
										//割り込みで再接続するプロジェクタを検出
										buffer = aryReconnectList;
										if(buffer != null)
										{
											// Disabled projectors are reset but not queued for
											// reconnection.
											if(temp.CheckEnabled == true)
											{
												buffer.Add(temp);
											}
										}
									}
									else
									{
										//ユーザー情報のみ変更
										temp.Comment = src.Comment;
										temp.SettingName = src.SettingName;
                                        temp.UpdateViewItem();
									}
									//リストクリア
									aryNewDatas.RemoveAt(index);
								}
							}
							else
							{
								// The entry is stopped and disposed before it leaves the list;
								// m_deletedDataID makes the next save drop its section, and
								// clearing m_usedDataID lets f_GetUnusedID hand the ID out again.
								temp.Delete();
								((IDisposable)temp).Dispose();
								m_deletedDataID[i] = true;
								m_colPjDatas.RemoveAt(index);
								m_usedDataID[i] = false;
								Debug.Print("■ Delete : {0}", i);
							}
						}
					}
				}
				finally
				{
					m.ReleaseMutex();
				}
			}
			return(0);
		}

		/// <summary>
		/// ユーザー情報ファイルとリストを更新
		/// </summary>
		/// <param name="path">ユーザー情報ファイルのパス名</param>
		/// <param name="syncSrc">更新元の情報</param>
		/// <param name="syncDst">更新先の情報</param>
		/// <param name="blDstThread">dstでスレッドを使用する時true</param>
		/// <param name="deleteID">削除するデータIDの配列 / nullの場合は、ファイル更新せず</param>
		/// <returns>-1:アクセスエラー, -2:不正ファイル, -3:ファイルの書き込みに失敗</returns>
		public int SyncUserList(string path,
								ref System.Collections.SortedList syncSrc,
								ref System.Collections.SortedList syncDst,
								bool blDstThread, bool[] deleteID)
		{
			// Writes syncSrc into the user list file, then reloads the live projectors and syncDst
			// from it. A file that cannot be read (-1) is treated as new and written with the
			// header and the entries. A file with the wrong header returns -2 before the entries
			// are written. A failed write returns -3 and leaves the projectors as they were. Group
			// lists are not written here.
			int err;

			if(path == null)
			{
				string dirPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				dirPath += USERLIST_PATH;
				path = dirPath + USERLIST_NAME;
			}

			//存在確認
			err = ReadUserListFile(path);
			if(err < -1)
			{
				//存在しない時
				return(err);
			}

			//プロジェクタ情報を登録する。
			if(deleteID != null)
			{
				DeletedPjSettings(deleteID);
			}
			SetPjList(ref syncSrc);


			//書き込み
			err = WriteUserList();
			if(err < 0)
			{
				//書き込みエラーの時
				return(err);
			}

			//プロジェクタ情報の削除
			DeleteAllProjectors();

			//プロジェクタ情報を更新
			UpdatePjListByUserList(ref syncDst, blDstThread);
			return(0);
		}


		/// <summary>
		/// プロジェクタ情報をグローバル変数に取得する
		/// </summary>
		/// <param name="path">ユーザー情報ファイルのパス名</param>
		/// <returns>-1:アクセスエラー, -2:不正ファイル, -3:ファイルの書き込みに失敗</returns>
		public int LoadUserList(string path)
		{
			// Imports the file at path as the live projector list. CheckUserList validates it in a
			// separate object first, so a missing or foreign file returns -1 or -2 with the
			// current projectors and groups untouched. Otherwise everything is cleared, the file
			// is loaded, and it is exported over the default user list, with a failed export
			// turned into -3. The ID flags are then rebuilt.
			int index;
			int err;
			System.Collections.IEnumerator e;
			bool[]	userUsedSectionIDList = null;

			// 事前に判定を行う
			err = CheckUserList(path);
			if(err < 0)
			{
				return(err);
			}

			// ユーザー情報をクリアする
			f_ClearUserList();

			// 事前判定が通ったものだけ処理を行う
			err = LoadUserList(path, ref m_colPjDatas, true);
			// The imported list replaces the default file whole, so a later save does not merge
			// the old file's sections back.
			if(err == 0 && ExportUserList(GetDefaultUserListPath()) < 0)
			{
				err = -3;
			}

			// Rebuilt from scratch: every slot is cleared, then each loaded ID is marked.
			for(index=m_usedDataID.Length-1;index >=0;--index)
			{
				m_usedDataID[index] = false;
			}
			e = m_colPjDatas.Keys.GetEnumerator();
			while(e.MoveNext() == true)
			{
				index = (int)e.Current;
				m_usedDataID[index] = true;
			}

			//プロジェクタ設定のセクション使用状態を取得
			GetSectionIDUsedList("Setting ", ref userUsedSectionIDList, MAX_PROJECTORIDNUM);
			// Sections that exist in the file but failed validation keep their number reserved, so
			// a new projector is never given the ID of, for example, a "Setting 001" whose IP
			// address was invalid.
			for(index = 0; index <= MAX_PROJECTORIDNUM; index++)
			{
				if(userUsedSectionIDList[index] == true)
				{
					if(m_usedDataID[index] == false)
					{
						//プロジェクタ設定にセクション情報はあるが、接続情報が無い設定が
						//あったときは、セクション情報が使用されているにする
						//Sectionが、"Setting 001"で、プロジェクタ設定が無い場合など
						m_usedDataID[index] = true;
					}
				}
			}

			return(err);
		}

		/// <summary>
		/// プロジェクタ情報をグローバル変数に取得する
		/// </summary>
		/// <returns>-1:アクセスエラー, -2:不正ファイル, -3:ファイルの書き込みに失敗</returns>
		public int LoadUserList()
		{
			// Reloads the live list from the default user list file, without the check, clearing
			// or export of the path overload, then rebuilds m_usedDataID the same way. Existing
			// live entries are deleted inside UpdatePjListByUserList when the list is not empty.
			int index;
			int err;
			System.Collections.IEnumerator e;
			bool[]	userUsedSectionIDList = null;

			err = LoadUserList(null, ref m_colPjDatas, true);

			for(index=m_usedDataID.Length-1;index >=0;--index)
			{
				m_usedDataID[index] = false;
			}
			e = m_colPjDatas.Keys.GetEnumerator();
			while(e.MoveNext() == true)
			{
				index = (int)e.Current;
				m_usedDataID[index] = true;
			}

			//プロジェクタ設定のセクション使用状態を取得
			GetSectionIDUsedList("Setting ", ref userUsedSectionIDList, MAX_PROJECTORIDNUM);
			for(index = 0; index <= MAX_PROJECTORIDNUM; index++)
			{
				if(userUsedSectionIDList[index] == true)
				{
					if(m_usedDataID[index] == false)
					{
						//プロジェクタ設定にセクション情報はあるが、接続情報が無い設定が
						//あったときは、セクション情報が使用されているにする
						//Sectionが、"Setting 001"で、プロジェクタ設定が無い場合など
						m_usedDataID[index] = true;
					}
				}
			}

			return(err);
		}

		/// <summary>
		/// 使用しているユーザー情報ファイルから編集情報を別の情報の領域に取得する(CProjectorDataThread参照差し替えタイプに対し拡張)
		/// </summary>
		/// <param name="path">対象のファイルパス</param>
		/// <param name="listDst">対象のレジスト領域</param>
		/// <param name="blDstThread">dstでスレッドを使用する時true</param>
		/// <returns>-1:アクセスエラー, -2:不正ファイル, -3:ファイルの書き込みに失敗</returns>
		public int LoadUserList(string path, ref System.Collections.SortedList listDst, bool blDstThread)
		{
			// Resolves a null path to the default file, reads it into m_UserList and rebuilds
			// listDst from it. Any negative read result is returned as is, so, unlike
			// SyncUserList, a missing file stops here with -1.
			string	strDirPath;
			int     intReturn;

			if(path == null)
			{
				strDirPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				strDirPath += USERLIST_PATH;
				path = strDirPath + USERLIST_NAME;
			}

			//存在確認
			intReturn = ReadUserListFile(path);
			if(intReturn < 0)
			{
				//存在しない時
				return(intReturn);
			}

			UpdatePjListByUserList(ref listDst, blDstThread);
			return(0);
		}

		/// <summary>
		/// ユーザーリストファイルの有効性判定
		/// </summary>
		/// <param name="path">ユーザー情報ファイルのパス名</param>
		/// <returns>エラー情報 -2 不正ファイル, -1 アクセスエラー</returns>
		public int CheckUserList(string path)
		{
			// Reads path into its own CIniFileAccess, so m_UserList keeps its content apart from
			// the header SetHeaderData writes on failure. Returns -1 when reading throws, -2 when
			// MagicCode differs ignoring case, else 0.
			IniFile.CIniFileAccess	userlist = null;
			string strMagicCode = null;

			try
			{
				userlist = new CIniFileAccess();
				userlist.ReadIniFile(path);
			}
			catch(Exception)
			{
				//読み込みに失敗した場合
				SetHeaderData();
				return (-1);
			}
			userlist.GetIniString("Header Info", "MagicCode", "", ref strMagicCode);
			if(string.Compare(strMagicCode, USERLIST_MAGIC_CODE, true) != 0)
			{
				//ヘッダー文字列が異なる場合（ユーザーリストファイルでない場合）
				userlist.SetIniString(null, null, null, false);
				SetHeaderData();
				return (-2);
			}
			return (0);
		}

		/// <summary>
		/// ユーザー情報外部変数の初期化
		/// </summary>
		public void f_ClearUserList()
		{
			// Empties the user data in memory. f_DeleteAllProjectors clears the live projectors,
			// the copy list and the deletion flags. The group slots are reset, and the group list
			// and the INI image are replaced by new, empty objects.
			IDisposable disposable;

			//プロジェクタ情報を消去
			f_DeleteAllProjectors();

			// グループ使用情報の初期化
			InitGroupIDUsedList();

			// グループ情報を初期化
			if(this.m_ProjectorGroups != null)
			{
				disposable = m_ProjectorGroups as IDisposable;
				if(disposable != null)
				{
					disposable.Dispose();
				}
				m_ProjectorGroups = new System.Collections.ArrayList();
			}

			//ユーザーリストファイル内データの消去
			if( m_UserList != null)
			{
				disposable = m_UserList as IDisposable;
				if(disposable != null)
				{
					disposable.Dispose();
				}
				m_UserList = new CIniFileAccess();
			}
		}

		/// <summary>
		/// ユーザーリストファイル内データを消去する
		/// </summary>
		public void f_DeleteUserListFileData()
		{
			//ユーザーリストファイル内データの消去
			if(m_UserList != null)
			{
				// Only the INI image is replaced; projectors and groups in memory stay.
				IDisposable disposable = m_UserList as IDisposable;
				if(disposable != null)
				{
					disposable.Dispose();
				}
				m_UserList = new CIniFileAccess();
			}
		}

		/// <summary>
		/// ユーザー情報のグループ情報を消去
		/// </summary>
		public void f_DeleteAllGroups()
		{
			//グループ使用情報の初期化
			InitGroupIDUsedList();

			// グループ情報を初期化
			if(this.m_ProjectorGroups != null)
			{
				// Groups and their slot table are reset, but the group entries held in each
				// projector's m_GroupList are left as they are.
				IDisposable disposable = m_ProjectorGroups as IDisposable;
				if(disposable != null)
				{
					disposable.Dispose();
				}
				m_ProjectorGroups = new System.Collections.ArrayList();
			}
		}

		/// <summary>
		/// ユーザー情報のプロジェクタ情報を全て削除する
		/// </summary>
		public void f_DeleteAllProjectors()
		{
			//プロジェクタ情報を消去
			System.Collections.ArrayList delList = new System.Collections.ArrayList(m_colPjDatas.Keys);
			System.Collections.ArrayList reConnectList = new System.Collections.ArrayList();
			DeleteModifyProjectors(delList, null, null, ref reConnectList);


			//プロジェクタ一覧詳細表示で扱っている、情報を削除する
			if(m_arrCopyProjectors != null)
			{
				// The copy list holds projector IDs, which no longer exist after the deletion
				// above, so it is replaced with an empty one.
				IDisposable disposable = m_arrCopyProjectors as IDisposable;
				if(disposable != null)
				{
					disposable.Dispose();
				}
				m_arrCopyProjectors = new System.Collections.ArrayList();
			}


			//削除指示情報を初期化
			bool[] aryDeleted = this.m_deletedDataID;
			// Deleting sets m_deletedDataID for each ID; the flags are cleared here so a later
			// save does not strip the removed projectors' sections from the file.
			if(aryDeleted != null)
			{
				Array.Clear(aryDeleted, 0, aryDeleted.Length);
			}
		}

		/// <summary>
		/// 使用しているユーザー情報ファイルから編集情報を一時領域に取得する
		/// </summary>
		/// <returns>-1:アクセスエラー, -2:不正ファイル</returns>
		public int LoadTempUserList()
		{
			// Loads the default file into the temporary list as plain records, then rebuilds
			// m_usedDataIDTemp from the loaded IDs and the Setting sections on file, as
			// LoadUserList does for the live flags. The group table is rebuilt from the file as
			// well, since UpdatePjListByUserList always does that.
			int index;
			int err;
			System.Collections.IEnumerator e;

			bool[]	userUsedSectionIDList = null;

			err = LoadUserList(null, ref m_colTempPjDatas, false);

			for(index=m_usedDataIDTemp.Length-1;index >=0;--index)
			{
				m_usedDataIDTemp[index] = false;
			}
			e = m_colTempPjDatas.Keys.GetEnumerator();
			while(e.MoveNext() == true)
			{
				index = (int)e.Current;
				m_usedDataIDTemp[index] = true;
			}

			//プロジェクタ設定のセクション使用状態を取得
			GetSectionIDUsedList("Setting ", ref userUsedSectionIDList, MAX_PROJECTORIDNUM);
			for(index = 0; index <= MAX_PROJECTORIDNUM; index++)
			{
				if(userUsedSectionIDList[index] == true)
				{
					if(m_usedDataIDTemp[index] == false)
					{
						//プロジェクタ設定にセクション情報はあるが、接続情報が無い設定が
						//あったときは、セクション情報が使用されているにする
						//Sectionが、"Setting 001"で、プロジェクタ設定が無い場合など
						m_usedDataIDTemp[index] = true;
					}
				}
			}

			return(err);
		}

		/// <summary>
		/// グローバル変数のユーザー情報ファイルに編集情報を保存
		/// </summary>
		/// <returns>-1:アクセスエラー, -2:不正ファイル, -3:ファイルの書き込みに失敗</returns>
		public int SaveUserList()
		{
			// Saves the live list to the default file, removing the sections flagged in
			// m_deletedDataID.
			return SaveUserList(null, ref m_colPjDatas, m_deletedDataID);
		}

		/// <summary>
		/// 使用しているユーザー情報ファイルに編集情報を保存
		/// </summary>
		/// <param name="path">保存するファイルパス名</param>
		/// <param name="listSrc">コレクション</param>
		/// <param name="deleteID">削除するデータIDの配列 / nullの場合は、ファイル更新せず</param>
		/// <returns>-1:アクセスエラー, -2:不正ファイル, -3:ファイルの書き込みに失敗</returns>
		public int SaveUserList(string path, ref System.Collections.SortedList listSrc, bool[] deleteID)
		{
			// Applies deletions, then writes the entries and their group lists into m_UserList, in
			// that order because group lists go to the sections SetPjList assigns. The file is
			// written unless f_IsUserList finds an existing file with a different header (-2). A
			// missing or unreadable target (-1) is still written, and a failed write gives -3.
			// m_UserList keeps the changes even when -2 is returned.
			int err;
			if(path == null)
			{
				string dirPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				dirPath += USERLIST_PATH;
				path = dirPath + USERLIST_NAME;
			}

			//プロジェクタ情報を登録
			if(deleteID != null)
			{
				DeletedPjSettings(deleteID);
			}
			SetPjList(ref listSrc);
			//グループ情報を登録
			SetGroupList(ref listSrc);

			//書き込み
			err = f_IsUserList(path);
			if(err != -2)
			{
				err = WriteUserList(path);
			}

			return err;
		}

		/// <summary>
		/// 一時領域に格納されている編集情報をユーザー情報ファイルに保存
		/// </summary>
		/// <returns>-1:アクセスエラー, -2:不正ファイル, -3:ファイルの書き込みに失敗</returns>
		public int SaveTempUserList()
		{
			// Saves the temporary list with the same deletion flags the live save uses.
			return SaveUserList(null, ref m_colTempPjDatas, m_deletedDataID);
		}

        /// <summary>
		/// デフォルトユーザ情報ファイルのパスを取得
		/// </summary>
		/// <returns>
		/// ユーザー情報ファイルの絶対パス
		/// </returns>
		public static string GetDefaultUserListPath()
		{
			// Static, so it works without an instance; the constants carry their own backslashes.
			string path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			path = path + CPcCtlUtPro4Data.USERLIST_PATH;

			return path + CPcCtlUtPro4Data.USERLIST_NAME;
		}
        /// <summary>
		/// グローバル変数のユーザー情報ファイルを指定された場所にエクスポートする
		/// </summary>
		/// <param name="strPathName">エクスポートするユーザーリストファイルのフルパス付きファイル名</param>
		/// <returns>-3:ファイルの書き込みに失敗 0:正常</returns>
		public int ExportUserList(string strPathName)
		{
			// LoadUserList(path) calls this with the default path so the imported list replaces
			// that file.
			try
			{
				// 書き出し先からユーザーリストを参照できるようにファイルを閉じずに書き出す
				m_UserList.WriteIniFile(strPathName, true);
			}
			catch(Exception)
			{
				return (-3);
			}
			return (0);
		}

		/// <summary>グループ操作時の参照テーブル対応</summary>
		public int UpdateGroupDataAtCreateGroup(string fullPath)
		{
			// Gives a new group the lowest ID whose slot is DELETE, reusing its object through
			// ChangeProjectorGroups, or NOUSE, adding a new object; either way the mode becomes
			// CREATE. Returns the ID, or -1 when all 256 slots hold other modes. For example, with
			// slots 1 to 3 in use and slot 4 in DELETE, the group gets ID 4.
			int index;
			int ret = 0;

			index = 0;
			for(int i = 1; i <= CPcCtlUtPro4Data.MAX_GROUPNUM; i++)
			{
				switch((CProjectorGroup.GroupNameEditMode)m_arrGroupIDUsed[index])
				{
					case CProjectorGroup.GroupNameEditMode.GROUP_DELETE:
						ret = i;
						ChangeProjectorGroups(fullPath, i, CProjectorGroup.GroupNameEditMode.GROUP_CREATE);
						break;
					case CProjectorGroup.GroupNameEditMode.GROUP_NOUSE:
						ret = i;
						AddProjectorGroups(fullPath, i, CProjectorGroup.GroupNameEditMode.GROUP_CREATE);
						break;
				}
				if(ret != 0)
					break;
				++index;
			}
			// index reaches 256 only when the loop ran out without a match; a match at ID 256
			// breaks before the increment, leaving 255.
			if(index == CPcCtlUtPro4Data.MAX_GROUPNUM)
			{
				ret = -1;
			}
			return(ret);
		}

		/// <summary>グループ操作時の参照テーブル対応</summary>
		public int UpdateGroupDataAtChangeGroupName(string strLabel, string strTargetPath)
		{
			// Renames the group at strTargetPath, and every group below it, so the path's last
			// element becomes strLabel. A group matches when its path begins with all elements of
			// the target path. Its new path is the kept elements before the renamed one, then
			// strLabel, then the group's remaining elements. With target A\B and label C, A\B
			// becomes A\C and A\B\D becomes A\C\D, while A\BX and A stay. Returns 0 if any group
			// was renamed, else -1.
			char delimit = '\\';
			System.Collections.IEnumerator e;
			string	strGroupOld, strGroupOld2;
			bool	ret = false;
			int		retValue = -1;
			string[]	gpNew;

			gpNew = strTargetPath.Split(delimit);

			// 該当グループを名称変更するために、フルパスで比較を行う
			e = m_ProjectorGroups.GetEnumerator();
			while(e.MoveNext() == true)
			{
				CProjectorGroup	PjGroupData;
				int		index;
				PjGroupData = (CProjectorGroup)e.Current;

				System.Collections.IEnumerator	ee = PjGroupData.m_FullPath.Split(delimit).GetEnumerator();
				ret = false;
				strGroupOld = "";
				strGroupOld2 = strGroupOld;
				string[] s = gpNew;
				for(index = 0; index < s.Length; ++index)
				{
					string	p = s[index];
					if(!ee.MoveNext())
					{
						ret = true;
						break;
					}
					if(p != (string)ee.Current)
					{
						ret = true;
						break;
					}
					// strGroupOld2 lags one element behind, so the last matched element, the one
					// being renamed, is never appended.
					strGroupOld += strGroupOld2;
					if(strGroupOld != "")
						strGroupOld += delimit;
					strGroupOld2 = (string)ee.Current;
				}
				if(ret)
					continue;
				strGroupOld += strLabel;
				while(ee.MoveNext() == true)
				{
					strGroupOld += delimit;
					strGroupOld += (string)ee.Current;
				}
				ChangeProjectorGroups(strGroupOld, PjGroupData.m_intGroupID, CProjectorGroup.GroupNameEditMode.GROUP_RENAME);
				retValue = 0;
			}
			return(retValue);
		}

		/// <summary>グループ操作時の参照テーブル対応</summary>
		public int UpdateGroupDataAtDeleteGroup(string strTargetPath)
		{
			// Deletes every group whose path begins with all elements of strTargetPath, so the
			// group and its whole subtree go: A\B removes A\B and A\B\C but not A\BX.
			// DeleteProjectorGroups changes the group objects, not m_ProjectorGroups itself, so
			// the walk can continue. Returns 0 if any group was deleted, else -1.
			int retValue = -1;
			char delimit = '\\';
			bool ret;
			string[] groupTarget = strTargetPath.Split(delimit);

			System.Collections.IEnumerator	e;
			e = m_ProjectorGroups.GetEnumerator();
			while(e.MoveNext() == true)
			{
				CProjectorGroup PjGroupData = (CProjectorGroup)e.Current;

				System.Collections.IEnumerator	ee = PjGroupData.m_FullPath.Split(delimit).GetEnumerator();
				ret = false;
				foreach(string  str in groupTarget)
				{
					if(!ee.MoveNext())
					{
						ret = true;
						break;
					}
					if(str != (string)ee.Current)
					{
						ret = true;
						break;
					}
				}
				if(ret)
					continue;
				DeleteProjectorGroups(PjGroupData.m_intGroupID);
				retValue = 0;
			}
			return(retValue);
		}

		/// <summary>グループ操作時の参照テーブル対応</summary>
		public int UpdateGroupDataAtPasteProjector(string pathGroup)
		{
			// Adds every projector in m_arrCopyProjectors to the group whose path equals
			// pathGroup. All are checked before anything changes: -2 when one is not in the live
			// list, and -3 when one already has 10 groups, the most a GroupList value is read
			// with. -1 means no group has that exact path.
			int				retVal = -1;
			System.Collections.IEnumerator	e;
			int			projID;
			CProjectorGroup		pGroup;
			PJData.CProjectorData		pPjData;

			foreach(int id in m_arrCopyProjectors)
			{
				pPjData = f_GetProjectorData(id);
				if(pPjData == null)
				{
					retVal = -2;
					break;
				}
				if(pPjData.m_GroupList.Count >= 10)
				{
					retVal = -3;
					break;
				}
			}
			if(retVal == -1)
			{
				// 指定されたパス名を検索
				e = m_ProjectorGroups.GetEnumerator();
				while(e.MoveNext() == true)
				{
					pGroup = (CProjectorGroup)e.Current;
					if(pGroup.m_FullPath == pathGroup)
					{
						// ヒットしたグループに該当コピーID情報登録
						foreach(int id in m_arrCopyProjectors)
						{
							projID = id;
							AddRegisteredProjector(projID, pGroup.m_intGroupID);
							AddGroupToProjectorData(projID, pGroup);
						}
						retVal = 0;
						break;
					}
				}
			}
			return(retVal);
		}

		/// <summary>グループ操作時の参照テーブル対応</summary>
		public int UpdateGroupDataAtDeleteProjector(string pathGroup, int idPj)
		{
			// Removes one live projector from the group whose path equals pathGroup, on both
			// sides; -1 when no group has that path.
			CProjectorGroup		pGroup;
			System.Collections.IEnumerator	e;
			int					retVal = -1;

			// 指定されたパス名を検索
			e = m_ProjectorGroups.GetEnumerator();
			while(e.MoveNext() == true)
			{
				pGroup = (CProjectorGroup)e.Current;
				if(pGroup.m_FullPath == pathGroup)
				{
					// ヒットしたグループの該当プロジェクタ情報登録解除
					DeleteRegisteredProjector(idPj, pGroup.m_intGroupID);
					RemoveGroupToProjectorData(idPj, pGroup);
					retVal = 0;
					break;
				}
			}
			return(retVal);
		}

		/// <summary>
		/// ユーザリストファイルであるかどうかの判定
		/// </summary>
		/// <param name="path">判定対象のファイルパス</param>
		/// <returns>正常(0) / 異常(-1,-2)</returns>
		public int f_IsUserList(string path)
		{
			// Returns 0 when the file's MagicCode equals USERLIST_MAGIC_CODE exactly, -2 when it
			// differs, and -1 when opening the file throws.
			int retValue;
			string	strMagicCode = null;

			retValue = -1;
			try
			{
				CIniFileAccess	userlist = new CIniFileAccess(path);
				userlist.GetIniString("Header Info", "MagicCode", "", ref strMagicCode);
				retValue = ((strMagicCode == CPcCtlUtPro4Data.USERLIST_MAGIC_CODE) ? 0: (-2));
			}
			catch(System.Exception)
			{
				retValue = -1;
			}

			return(retValue);
		}


		/// <summary>
		/// 言語情報データの最新化
		/// </summary>
		public void LoadResource()
		{
			// A null accessor is created, and an existing one is refreshed to the current culture.
			// The input terminal names are then rebuilt; the column titles are not.
			if(m_Resources == null)
			{
				m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res");
			}
			else
			{
				m_Resources.InitCulture();
			}
			f_InitMultiInputTerminalList();
		}

		/// <summary>
		/// プロジェクタ情報ファイルの判定
		/// </summary>
		/// <param name="path">対象のファイルパス</param>
		public void LoadModelImageNames(string path)
		{
			// Reads pairs of keys PJ1, PJ2 and so on from the [Projector Models] and [Model
			// Images] sections and appends one entry per pair to m_PjModelImageInfo without
			// clearing it; the first key missing from either section ends the read.
			PJ_MODEL_IMAGE_INFO	image;
			string	modelID = null;
			int year;
			int index;
			string key;
			CIniFileAccess _ini = new CIniFileAccess(path);

			for(index = 1;index < 65536;++index)
			{
				// Projector Modelsの取得
				key = string.Format("PJ{0}", index);
				_ini.GetIniString("Projector Models", key, null, ref modelID);
				if(modelID == null)
					break;

				image = new PJ_MODEL_IMAGE_INFO();
				image.strModelID = modelID;
				// A model ID in parentheses is a common model: the two letters after '(' choose
				// bytCmnModelID through the chain below, unknown letters leave it unset, and the
				// four characters from index 3 are read as a year.
				if(modelID[0] == '(' && modelID[modelID.Length - 1] == ')')
				{
					// 共通モデル表記の認識
					image.blnCommon = true;

					if(modelID.Substring(1, 2).ToUpper() == "XT")
					{
						image.bytCmnModelID = 0;
					}
					else if(modelID.Substring(1, 2).ToUpper() == "MT")
					{
						image.bytCmnModelID = 1;
					}
					else if(modelID.Substring(1, 2).ToUpper() == "LT")
					{
						image.bytCmnModelID = 2;
					}
					else if(modelID.Substring(1, 2).ToUpper() == "VT")
					{
						image.bytCmnModelID = 3;
					}
					else if(modelID.Substring(1, 2).ToUpper() == "GT")
					{
						image.bytCmnModelID = 4;
					}
					else if(modelID.Substring(1, 2).ToUpper() == "HT")
					{
						image.bytCmnModelID = 5;
					}
					else if(modelID.Substring(1, 2).ToUpper() == "WT")
					{
						image.bytCmnModelID = 6;
					}
					else if(modelID.Substring(1, 2).ToUpper() == "CE")
					{
						image.bytCmnModelID = 18;
					}
					try
					{
						year = int.Parse(image.strModelID.Substring(3, 4));
					}
					catch(System.Exception)
					{
						year = -1;
					}
					// Stored as an offset, so "(MT2005)" gives 2005 - 1999 = 6. Text that is not a
					// number becomes -1, then -2000, and the offset is left unset, as it is for
					// any year before 1999 or after 2253.
					year = year - 1999;
					if(year >= 0 && year <= 254)
					{
						image.bytCmnModelYear = (byte)year;
					}
				}
				else
				{
					// 共通モデル表記では無い
					image.blnCommon = false;
				}

				// ModelImagesの取得
				_ini.GetIniString("Model Images", key, null, ref modelID);
				// modelID is reused for the image name; a model without an image ends the read and
				// is not added.
				if(modelID == null)
					break;
				image.strModelImage = modelID;
				m_PjModelImageInfo.Add(image);
			}
			return;
		}

		/// <summary>
		/// オフラインモードの有効化
		/// </summary>
		/// <param name="blnOfflineMode">モード</param>
		public void SetOfflineMode(bool blnOfflineMode)
		{
			PJData.CProjectorDataThread temp;
			System.Collections.IEnumerator	e;


			// Set before the walk so entries created later by f_AddProjectorThread also start in
			// this mode; the walk then applies it to every live entry under the list mutex.
			m_blnWorkOfflineEnabled = blnOfflineMode;
			System.Threading.Mutex m;
			m = new System.Threading.Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
			if(m.WaitOne(-1, false))
			{
				try
				{
					e = m_colPjDatas.Values.GetEnumerator();
					while(e.MoveNext() == true)
					{
						temp = (PJData.CProjectorDataThread)e.Current;
						temp.f_SetOfflineMode(blnOfflineMode);					//オフラインの状態
					}
				}
				finally
				{
					m.ReleaseMutex();
				}
			}
		}

		/// <summary>
		/// 全ての情報設定をレジストリ最新化
		/// </summary>
		public void WriteRegistryAll()
		{
			// Copies every setting into the registry helper and writes with mode -1. The schedule
			// auto-execute flag is not among them; WriteRegistryFunc stores that one.
			m_Registry.CSVExportPath = m_strCSVExportPath;
			m_Registry.UserListExportPath = m_strUserListExportPath;
			m_Registry.MainX = MainPosX;
			m_Registry.MainY = MainPosY;
			m_Registry.MainW = MainPosWidth;
			m_Registry.MainH = MainPosHeight;
			m_Registry.ErrorVisible = m_blnErrorPainVisible;
			m_Registry.ScheduleVisible = m_blnSchedulePainVisible;
			m_Registry.MailSetting = m_MailSetting;
			m_Registry.PjListColumnStatus = m_arrPjListDetailColumns;
			m_Registry.PjListSortID = m_intPjListSortID;
			m_Registry.IsPjListSortAssending = m_blnPjListSortAssending;
			m_Registry.OptionSetting = m_optOptionSetting;

			m_Registry.NoOperatingDate = m_nodNoOperatingDate;
			m_Registry.ScheduleFilePath = m_ScheduleFilePath;

			m_Registry.OfflineModeOffline = m_blnWorkOfflineEnabled;
			m_Registry.OfflineModeMenu = m_blnWorkOfflineVisible;

			m_Registry.Write(-1);
		}

        /// <summary>
		/// 機能を選択したレジストリ情報の最新化
		/// </summary>
		/// <param name="mode">更新する機能</param>
		public void WriteRegistryFunc(int mode)
		{
			//メール
			if((mode & CPcCtlUtPro4Reg.MODE_MAIL)==CPcCtlUtPro4Reg.MODE_MAIL){
					// Mail settings are copied when the MODE_MAIL bit is set in mode.
					m_Registry.MailSetting = m_MailSetting;
				}
			//スケジュール自動実行
			if(mode == CPcCtlUtPro4Reg.MODE_SCHEDULEAUTOEXECUTE){
					// Copied only when mode equals MODE_SCHEDULEAUTOEXECUTE exactly, so combining
					// it with another flag skips it.
					m_Registry.ScheduleAutoExecute = m_blnScheduleIsInExecution;
				}
			//オフラインモード
			if((mode & CPcCtlUtPro4Reg.MODE_OFFLINE)==CPcCtlUtPro4Reg.MODE_OFFLINE){
				m_Registry.OfflineModeOffline = m_blnWorkOfflineEnabled;
				m_Registry.OfflineModeMenu = m_blnWorkOfflineVisible;
				}

				// The helper writes with the same mode that was tested above.
				m_Registry.Write(mode);	
			}


		/// <summary>
		/// レジストリから情報設定を読み込む
		/// </summary>
		public void ReadRegistryAll()
		{
			// プロジェクタ一覧詳細情報を最新をCPCRegistryへの突込みに使用するため、先に項目に積み込む
			m_Registry.PjListColumnStatus = new System.Collections.ArrayList(m_arrPjListDetailColumns);

			// レジストリから情報の読み込み
			m_Registry.Read();

			// The export paths keep their Personal-folder defaults when the registry holds an
			// empty string.
			if(m_Registry.CSVExportPath != "")
			{
				m_strCSVExportPath = m_Registry.CSVExportPath;
			}

			if(m_Registry.UserListExportPath != "")
			{
				m_strUserListExportPath = m_Registry.UserListExportPath;
			}


			CPcCtlUtPro4Reg	regs = m_Registry;
			// Window position and size are copied as they are, with no check for empty values.
			MainPosX = regs.MainX;
			MainPosY = regs.MainY;
			MainPosWidth = regs.MainW;
			MainPosHeight = regs.MainH;
			m_blnErrorPainVisible = regs.ErrorVisible;
			m_blnSchedulePainVisible = regs.ScheduleVisible;
			// The mail, option and NoOperatingDate settings are taken from the helper, replacing
			// the objects made in the constructor.
			m_MailSetting = m_Registry.MailSetting;

			m_optOptionSetting = regs.OptionSetting;

			m_nodNoOperatingDate = regs.NoOperatingDate;
			// The schedule path changes only for a non-empty registry value.
			if(regs.ScheduleFilePath != "")
			{
				m_ScheduleFilePath = m_Registry.ScheduleFilePath;
			}

			// プロジェクタ一覧詳細情報の取得
			m_arrPjListDetailColumns = regs.PjListColumnStatus;
			// The column list read by the helper replaces the current one, together with the sort
			// column and direction.
			m_intPjListSortID = regs.PjListSortID;
			m_blnPjListSortAssending = regs.IsPjListSortAssending;

			// オフラインモードの取得
			m_blnWorkOfflineEnabled = regs.OfflineModeOffline;
			m_blnWorkOfflineVisible = regs.OfflineModeMenu;
		}

        /// <summary>
		/// プロジェクタ情報の追加
		/// </summary>
		/// <param name="strSettingName">設定名（nullの時は自動生成）</param>
		/// <param name="dtType">接続デバイス（LAN = 0, SERIAL = 1）</param>
		/// <param name="ltLanType">LAN種別</param>
		/// <param name="strConnectName">接続名</param>
		/// <param name="strConnectNum">接続番号</param>
		/// <param name="blnEnabled">有効かどうか</param>
		/// <param name="strComment">コメント</param>
		/// <returns>追加したプロジェクタ情報。IDに空きが無い時null</returns>
		public PJData.CProjectorDataThread AddProjector(
			string strSettingName, PelviNex.DeviceType dtType, PJData.CProjectorData.TYPE_LAN ltLanType, string strConnectName, string strConnectNum,
			bool blnEnabled, string strComment)
		{
			// Creates a live projector on the lowest free ID and fills in its settings; null when
			// no ID is free or creation fails. A null strSettingName gets "Setting" plus the
			// lowest free number, such as "Setting3". The section is left to SetPjList: PreSection
			// is set and SectionName holds an unpadded placeholder such as "Setting 5", which the
			// next save replaces with the first free "Setting NNN", not necessarily "Setting 005".
			PJData.CProjectorDataThread returnData;

			int	pjid = f_GetUnusedID(m_colPjDatas);
			if(pjid < 0)
			{
				//IDに空きが無いとき
				return(null);
			}

			returnData = f_AddProjectorThread(pjid);
			// Recorded before the null check below, so it names the chosen ID even when creation
			// failed.
			m_intPjListLastAddItemID = pjid;

			if(returnData != null)
			{
				//設定名
				if(strSettingName != null)
				{
					returnData.SettingName = strSettingName;

				}
				else
				{
					//設定名が指定されていない時は、自動生成して割り当てる
					returnData.SettingName = "";				//設定情報の本体が作られていないので"Setting"を参照するのを避ける
					returnData.SettingName = GetUniqueSettingName(ref m_colPjDatas, "Setting");
				}

				// セクション
				returnData.PreSection = true;
				returnData.SectionName = string.Format("Setting {0}", pjid);
				// 接続デバイス
				returnData.ConnectType = dtType;
				// LAN種別
				returnData.LanType = ltLanType;
				// 接続名
				returnData.ConnectName = strConnectName;
				// 接続番号
				returnData.ConnectNumber = strConnectNum;
				// Checkon
				returnData.CheckEnabled = blnEnabled;
				// コメント
				returnData.Comment = strComment;
			}
			return(returnData);
		}

		/// <summary>
		/// 接続先情報から、プロジェクタ情報の取得
		/// </summary>
		/// <param name="strName">ホスト名orIPアドレスorシリアルポート</param>
		/// <returns>見つからなかった時、null</returns>
		public PJData.CProjectorData GetProjectorDataByConnectName(string strName)
		{
			// Returns the first live entry, in ID order, whose ConnectName equals strName exactly,
			// such as "COM3"; null when none matches. The return inside try releases the mutex
			// through finally.
			System.Collections.IEnumerator e;
			PJData.CProjectorData		data;

			System.Threading.Mutex m;
			m = new System.Threading.Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
			if(m.WaitOne(-1, false))
			{
				try
				{
					e = m_colPjDatas.Values.GetEnumerator();
					while(e.MoveNext() == true)
					{
						data = (PJData.CProjectorData)e.Current;
						if(data.ConnectName == strName)
						{
							return(data);
						}
					}
				}
				finally
				{
					m.ReleaseMutex();
				}
			}
			return(null);
		}

		/// <summary>
		/// プロジェクタ情報データの追加
		/// </summary>
		/// <param name="intID">プロジェクタID</param>
		/// <param name="data">参照先プロジェクタ情報</param>
		/// <returns>-1:失敗 0:成功</returns>
		public int f_AddProjectorTemp(int intID, PJData.CProjectorData data)
		{
			// Adds an existing record to the temporary list. A duplicate ID makes SortedList.Add
			// throw, and -1 is returned with the flags unchanged.
			try
			{
				m_colTempPjDatas.Add(intID, data);
			}
			catch( System.Exception)
			{
				return(-1);
			}
			m_usedDataIDTemp[intID] = true;
			return(0);
		}

		/// <summary>
		/// 使用可能なID値を取得する
		/// </summary>
		/// <returns>使用可能なID値。IDに空きが無い場合-1</returns>
		public int f_GetUnusedIDTemp()
		{
			// Temporary-list counterpart of f_GetUnusedID, scanning m_usedDataIDTemp from 1; -1
			// when all IDs are taken.
			int index = 1;
			int maxCount;
			bool[] aryUsedDataIDTemp = m_usedDataIDTemp;

			maxCount = aryUsedDataIDTemp.Length;
			for(index = 1; index < maxCount; ++index)
			{
				if(!aryUsedDataIDTemp[index])
				{
					return(index);
				}
			}
			//全てのプロジェクタ情報が、使われている状態の時
			return(-1);
		}

		/// <summary>
		/// 新規作成時のプロジェクタ設定名を作成する（一時領域からチェック）
		/// </summary>
		/// <param name="baseName">設定名の元になる文字列</param>
		/// <returns>使用した設定名</returns>
		public string GetUniqueSettingNameFromTemp(string baseName)
		{
			return GetUniqueSettingName(ref m_colTempPjDatas, baseName);
		}

		/// <summary>
		/// プロジェクタ情報の取得
		/// </summary>
		/// <param name="intKey">プロジェクタID</param>
		/// <returns>見つからなかった時、null</returns>
		public PJData.CProjectorData GetProjectorDataTemp(int intKey)
		{
			// No mutex is taken for the temporary list; null when the ID is absent.
			int i = m_colTempPjDatas.IndexOfKey(intKey);
			if(i < 0)
			{
				return(null);
			}
			return((PJData.CProjectorData)m_colTempPjDatas.GetByIndex(i));
		}

		/// <summary>
		/// 接続先情報から、プロジェクタ情報の取得
		/// </summary>
		/// <param name="strName">ホスト名orIPアドレスorシリアルポート</param>
		/// <returns>見つからなかった時、null</returns>
		public PJData.CProjectorData GetProjectorDataByConnectNameTemp(string strName)
		{
			System.Collections.IEnumerator e;
			PJData.CProjectorData		data;

			// The same first-exact-match search as GetProjectorDataByConnectName, over the
			// temporary list and without the mutex.
			e = m_colTempPjDatas.Values.GetEnumerator();
			while(e.MoveNext() == true)
			{
				data = (PJData.CProjectorData)e.Current;
				if(data.ConnectName == strName)
				{
					return(data);
				}
			}
			return(null);
		}

		/// <summary>
		/// プロジェクタ情報の初期化
		/// </summary>
		public void f_InitProjectorDataTemp()
		{
			//プロジェクタ削除状態を初期化
			for(int i = CPcCtlUtPro4Data.MAX_PROJECTORIDNUM; i >= 0; i--)
			{
				// Starts a new edit session: deletion flags, the temporary list and its ID flags
				// are all cleared, slots 0 to 2256 inclusive.
				m_deletedDataID[i] = false;
			}

			m_colTempPjDatas.Clear();

			//プロジェクタID使用状態を初期化
			for(int i = CPcCtlUtPro4Data.MAX_PROJECTORIDNUM; i >= 0; i--)
			{
				m_usedDataIDTemp[i] = false;
			}
		}

		/// <summary>プロジェクタ情報の破棄</summary>
		/// <param name="intKey">プロジェクタID</param>
		public void DeleteProjectorTemp(int intKey)
		{
			// The ID must be in the temporary list, as DeleteProjector requires.
			DeleteProjector(ref m_colTempPjDatas, intKey);
		}

		/// <summary>
		/// デフォルトスケジュールファイルのパスを取得
		/// </summary>
		/// <returns>スケジュールファイルの絶対パス</returns>
		public string GetDefaultScheduleFilePath()
		{
			string path;

			// The application-data folder, then SCHEDULE_FILE_PATH, a backslash and Schedule.scd;
			// the constructor's starting schedule path is in the Personal folder instead.
			path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			path = path + CPcCtlUtPro4Data.SCHEDULE_FILE_PATH;
			path = path + "\\";
			return path + CPcCtlUtPro4Data.SCHEDULE_FILE_NAME;
		}
					 
		/// <summary>
		/// プロジェクタ情報の取得
		/// </summary>
		/// <param name="key">プロジェクタID</param>
		/// <returns>見つからなかった時、null</returns>
		public PJData.CProjectorDataThread f_GetProjectorData(int key)
		{
			// Live-list lookup under the mutex; null when the ID is absent.
			int i = 0;
			PJData.CProjectorDataThread	data = null;

			System.Threading.Mutex m;
			m = new System.Threading.Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
			if(m.WaitOne(-1, false))
			{
				try
				{
					i = m_colPjDatas.IndexOfKey( key);
					if( i < 0)
					{
						return(null);
					}
					data = (PJData.CProjectorDataThread)m_colPjDatas.GetByIndex(i);
				}
				finally
				{
					m.ReleaseMutex();
				}
			}
			return(data);
		}

		/// <summary>
		/// プロジェクタ情報の取得
		/// </summary>
		/// <param name="key">プロジェクタID(文字列で渡す)</param>
		/// <returns>見つからなかった時、null</returns>
		public PJData.CProjectorDataThread f_GetProjectorData(string key)
		{
			PJData.CProjectorDataThread data = null;

			// A key that does not parse, such as "abc", gives null; "12" looks up ID 12.
			try
			{
				data = f_GetProjectorData(Int32.Parse(key));
			}
			catch(Exception)
			{
			}
			return(data);
		}

		public int f_GetProjectorCount()
		{
			// The count is read under the mutex, so it is not taken while another holder is
			// changing the list.
			int i = 0;
			System.Threading.Mutex m = new System.Threading.Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
			if(m.WaitOne(-1, false))
			{
				try
				{
					i = m_colPjDatas.Count;
				}
				finally
				{
					m.ReleaseMutex();
				}
			}
			return (i);
		}
	}
}
