/*
 * Loads and saves a schedule file in INI form through CIniFileAccess. The file holds a header
 * section with a magic string, a revision string and the schedule count, then one numbered section
 * per schedule entry, converted by f_GetScheduleData and f_SetScheduleData, and optionally a
 * holiday section. LoadScheduleFile reads from FilePath joined with FileName and adds the entries
 * to Schedule, while SaveScheduleFile writes to whatever path it is given. Holiday day indices
 * pass from a CNoOperatingDate, through SetHolidayParam, into the packed m_HolidayData array with
 * count m_HolidayCnt, and from there to and from the file.
 */
using System;
using PcCtlUtPro4;
using System.Runtime.InteropServices;
using CommonLib;
using IniFile;

namespace ScheduleFile
{
	public partial class CScheduleFile
		: IDisposable
	{
		/// <summary>
		/// The default file name, paired with the Personal folder by the parameterless constructor.
		/// </summary>
		public const string DEF_SCHEDULE_NAME		= "Schedule.scd";

		public const string HEAD_SECTION			= "Header Info";
		/// <summary>
		/// The trailing space is part of the name. Entry 7 is stored under "ScheduleData 007".
		/// </summary>
		public const string SCHEDULE_DATA_SECTION	= "ScheduleData ";
		public const string HOLIDAY_SECTION			= "Holiday";

		public const string MagicCode_Key			= "MagicCode";
		public const string RevCode_Key				= "RevCode";
		public const string ScheduleCount_Key		= "ScheduleCount";
		public const string TargetType_Key			= "TargetType";
		public const string TargetName_Key			= "TargetName";
		public const string Function_Key			= "Function";
		public const string InputTerminal_Key		= "InputTerminal";
		public const string DurationType_Key		= "DurationType";
		public const string StartDayYear_Key		= "StartDay Year";
		public const string StartDayMonth_Key		= "StartDay Month";
		public const string StartDayDay_Key			= "StartDay Day";
		public const string StartDayHour_Key		= "StartDay Hour";
		public const string StartDayMinute_Key		= "StartDay Minute";
		public const string StartDaySecond_Key		= "StartDay Second";
		public const string FinishDayYear_Key		= "FinishDay Year";
		public const string FinishDayMonth_Key		= "FinishDay Month";
		public const string FinishDayDay_Key		= "FinishDay Day";
		public const string FinishDayHour_Key		= "FinishDay Hour";
		public const string FinishDayMinute_Key		= "FinishDay Minute";
		public const string FinishDaySecond_Key		= "FinishDay Second";
		public const string ExecuteTimeHour_Key		= "ExecuteTime Hour";
		public const string ExecuteTimeMinute_Key	= "ExecuteTime Minute";
		public const string ExecuteTimeSecond_Key	= "ExecuteTime Second";
		public const string DayOfWeek_Key			= "DayOfWeek";
		public const string Enable_Key				= "Enable";
		public const string UseFinishDay_Key		= "UseFinishDay";
		public const string Comment_Key				= "Comment";
		public const string ExecuteStatus_Key		= "ExecuteStatus";
        public const string HolidayCount_Key        = "Count";
        /// <summary>
        /// The trailing space is part of the key. The first holiday is stored under "DayData
        /// 00001".
        /// </summary>
        public const string HolidayDayData_Key      = "DayData ";

		/// <summary>
		/// マジック文字列
		/// </summary>
		protected const string	MAGIC_CODE     = "ScheduleData";
		/// <summary>
		/// プログラムのリビジョン
		/// </summary>
		protected const string REVISION_CODE   = "Rev.1.0";

		/// <summary>
		/// INIファイルアクセスインスタンスのポインタ
		/// </summary>
		protected CIniFileAccess m_IniFileAccess;
		protected string	m_FilePath;
		protected string	m_FileName;

		protected CScheduleManager m_Schedule;

        /// <summary>
        /// The number of valid leading entries in m_HolidayData. Slots beyond it may hold old
        /// values and are ignored.
        /// </summary>
        protected int		m_HolidayCnt;
        protected int[]		m_HolidayData;

		public string FilePath
		{
			get { return m_FilePath; }
			set { m_FilePath = value; }
		}

		public string FileName
		{
			get { return m_FileName; }
			set { m_FileName = value; }
		}

		public CScheduleManager Schedule
		{
			get { return m_Schedule; }
			set { m_Schedule = value; }
		}

		public int HolidayCnt
		{
			get { return m_HolidayCnt; }
		}

		public int[] HolidayData
		{
			get { return m_HolidayData; }
		}

		public CScheduleFile(string FilePath ,string FileName)
		{
			m_FilePath = FilePath;
			m_FileName = FileName;

			m_IniFileAccess = new CIniFileAccess();

			m_Schedule = new CScheduleManager();

            m_HolidayCnt = 0;

            // There is one slot per calendar day from 1 Jan 2000 to 31 Dec 2050. That span covers
            // 51 years with 13 leap years, or 18,628 days, so the difference's Days is 18,627 and
            // adding one gives 18,628 slots. Even if every day is a holiday, they all fit.
            TimeSpan diff = new DateTime(2050, 12, 31) - new DateTime(2000, 1, 1);	// 差を取る

            m_HolidayData = new int[diff.Days + 1];
		}

		public CScheduleFile()
		{
			m_IniFileAccess = new CIniFileAccess();

            // The user's Personal (documents) folder.
            m_FilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			m_FileName = DEF_SCHEDULE_NAME;

			m_Schedule = new CScheduleManager();

			m_HolidayCnt = 0;

            TimeSpan diff = new DateTime(2050, 12, 31) - new DateTime(2000, 1, 1);	// 差を取る

            m_HolidayData = new int[diff.Days + 1];
		}

        private void ReleaseOnFinalize()
        {
            ReleaseResources();
        }

        /// <summary>
        /// The INI accessor is disposed only if it implements IDisposable. The schedule manager is
        /// always disposed when present.
        /// </summary>
        private void ReleaseResources()
        {
            if (m_IniFileAccess != null)
            {
                IDisposable disposable = m_IniFileAccess as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            if (m_Schedule != null)
            {
                m_Schedule.Dispose();
            }

            if (m_HolidayData != null)
            {
                m_HolidayData = null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool LoadScheduleFile([MarshalAs(UnmanagedType.U1)] bool Holiday)
        {
            string strSectionName;
            int sc;
            CScheduleData SchData;
            string strMagicCode = null;
            string strRevisionCode = null;


            // The directory and the name are joined with a single backslash. For example,
            // "C:\Data" and "Schedule.scd" give "C:\Data\Schedule.scd".
            string PathName = string.Format("{0}\\{1}", this.m_FilePath, this.m_FileName);
            // Any exception while reading, such as a missing file on first launch, is treated as a
            // first run. The header values are set through the accessor but not written to disk
            // here, false is returned, and Schedule is left unchanged.
            try
            {
                m_IniFileAccess.ReadIniFile(PathName);
            }
            catch (Exception)
            {
                // 初回起動としてファイルを作る
                m_IniFileAccess.SetIniString(null, null, null);
                m_IniFileAccess.SetIniString(HEAD_SECTION, MagicCode_Key, MAGIC_CODE);
                m_IniFileAccess.SetIniString(HEAD_SECTION, RevCode_Key, REVISION_CODE);
                return false;
            }

            m_IniFileAccess.GetIniString(HEAD_SECTION, MagicCode_Key, "", ref strMagicCode);
            m_IniFileAccess.GetIniString(HEAD_SECTION, RevCode_Key, "", ref strRevisionCode);
            // Both header strings must match, ignoring case. "scheduledata" with "REV.1.0" is
            // accepted, but any other revision counts as unrecognized.
            if (String.Compare(strMagicCode, MAGIC_CODE, true) == 0 && string.Compare(strRevisionCode, REVISION_CODE, true) == 0)
            {	// ファイル自体は認識できた
                sc = m_IniFileAccess.GetIniInt(HEAD_SECTION, ScheduleCount_Key, 0);

                // Sections 000 to sc-1 are read in order. A missing count key gives 0, and then no
                // entries are loaded.
                for (int i = 0; i < sc; ++i)
                {
                    strSectionName = string.Format("{0}{1:d3}", SCHEDULE_DATA_SECTION, i);
                    SchData = f_GetScheduleData(strSectionName);
                    this.Schedule.f_AddSchedule(SchData, false);
                }

                // Holidays are loaded only on request, after the schedule entries.
                if (Holiday == true)
                {
                    f_GetHolidayData();
                }

                return true;	// 正常終了
            }
            else
            {	// ファイルを認識できなかった
                // 初回起動としてファイルを作る
                m_IniFileAccess.SetIniString(null, null, null, false);
                // An unrecognized file gets a fresh header and false is returned, and none of its
                // entries are loaded.
                m_IniFileAccess.SetIniString(HEAD_SECTION, MagicCode_Key, MAGIC_CODE, false);
                m_IniFileAccess.SetIniString(HEAD_SECTION, RevCode_Key, REVISION_CODE, false);
                return false;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SaveScheduleFile(String path, [MarshalAs(UnmanagedType.U1)] bool Holiday)
        {
            m_IniFileAccess.SetIniString(null, null, null, false);

            m_IniFileAccess.SetIniString(HEAD_SECTION, MagicCode_Key, MAGIC_CODE, false);
            m_IniFileAccess.SetIniString(HEAD_SECTION, RevCode_Key, REVISION_CODE, false);
            // The count is written before the sections, and load reads exactly that many sections.
            int sc = this.Schedule.ScheduleData.Count;
            m_IniFileAccess.SetIniInt(HEAD_SECTION, ScheduleCount_Key, sc);

            foreach (CScheduleData SchData in Schedule.ScheduleData.Values)
            {
                // The section number comes from IndexOfValue rather than a loop counter. Load
                // reads sections 0 to Count-1, so the two line up when the indices run 0 to
                // Count-1.
                string strSectionName = string.Format("{0}{1:d3}", SCHEDULE_DATA_SECTION, this.Schedule.ScheduleData.IndexOfValue(SchData));
                f_SetScheduleData(strSectionName, SchData);
            }

            if (Holiday == true)
            {
                f_SetHolidayData();
            }
            try
            {
                // A write failure returns false instead of throwing. The holiday and schedule
                // values have already been set on the accessor by this point.
                m_IniFileAccess.WriteIniFile(path);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the packed list from day index 0 up to 18,627, storing the indices in ascending
        /// order. If only days 3 and 10 are non-operating, m_HolidayData starts with [3, 10] and
        /// m_HolidayCnt is 2.
        /// </summary>
        public void SetHolidayParam(PcCtlUtPro4.CNoOperatingDate NoOperatingDate)
        {
            m_HolidayCnt = 0;
            for (int nDay = 0; nDay < m_HolidayData.Length; nDay++)
            {
                if (NoOperatingDate.IsNoOperatingDate(nDay) == true)
                {
                    m_HolidayData[m_HolidayCnt] = nDay;
                    ++m_HolidayCnt;
                }
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected bool f_SetHolidayData()
        {
            string strKeyName;
            // Writes the count, then one key per entry numbered from 1: "DayData 00001", "DayData
            // 00002", and so on.
            m_IniFileAccess.SetIniInt(HOLIDAY_SECTION, HolidayCount_Key, m_HolidayCnt);

            for (int i = 0; i < m_HolidayCnt; i++)
            {
                strKeyName = string.Format("{0}{1:d5}", HolidayDayData_Key, i + 1);
                m_IniFileAccess.SetIniInt(HOLIDAY_SECTION, strKeyName, m_HolidayData[i]);
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected bool f_GetHolidayData()
        {
            int holidayDay;
            string strKeyName;

            // A missing count key gives 0, so no holidays are loaded.
            int HolidayDayCount = m_IniFileAccess.GetIniInt(HOLIDAY_SECTION, HolidayCount_Key, 0);

            m_HolidayCnt = 0;
            for (int i = 0; i < HolidayDayCount; i++)
            {
                strKeyName = string.Format("{0}{1:d5}", HolidayDayData_Key, i + 1);
                // A missing key returns -1 and is skipped, as is any negative value, so valid days
                // are packed to the front. For example, Count=3 with "DayData 00002" absent leaves
                // two entries and m_HolidayCnt=2.
                holidayDay = m_IniFileAccess.GetIniInt(HOLIDAY_SECTION, strKeyName, -1);
                if (holidayDay >= 0)
                {
                    m_HolidayData[m_HolidayCnt] = holidayDay;
                    ++m_HolidayCnt;
                }
            }
            return true;
        }

        protected int f_GetHoliday(string Section, string Key)
        {
            // Returns -1 when the key is missing.
            return m_IniFileAccess.GetIniInt(Section, Key, -1);
        }

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDispose)
		{
			// Both values of fDispose lead to the same ReleaseResources call.
			if (fDispose == true)
			{
                ReleaseResources();
            }
            else
            {
                ReleaseResources();
            }
		}
		#region IDisposable メンバ

        public void Dispose()
        {
            // Releases the resources, then suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
		#endregion
	}
}
