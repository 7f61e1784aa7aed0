using System;
using System.Xml;					//	XMLDocument
using System.Diagnostics;			//	Debug

namespace PcCtlUtPro4
{
	//
	// PC Control Utility Pro 4クラスの設定情報管理
	//
	public class COptionSetting:IDisposable
	{
		/// <summary>
		/// Path length limits: 242 leaves room below the 259-character path limit for the log file
		/// name appended later; the import path may use the full 259.
		/// </summary>
		public	const int MAX_TRANSPORTLOGPATH = 242;
		public	const int MAX_SCHEDULELOGPATH = 242;
		public	const int MAX_BOOTIMPORTPATH = 259;

		/// <summary>
		/// Default status refresh interval; the unit is set by the code that reads
		/// AutoUpdateInterval.
		/// </summary>
		public	const int AUTOUPDATEINTERVAL_DEFAULT = 10;
		public	const bool RESIDENT_DEFAULT = false;
		public	const bool SAVETRANSPORTLOG_DEFAULT = false;
		public	const bool PROJECTORINFOAUTOUPDATE_DEFAULT = false;
		public	const bool SAVESCHEDULELOG_DEFAULT = false;
		public	const bool SHOWIMPORTOPTION_DEFAULT = false;
		public	const bool BOOTIMPORT_DEFAULT = false;

		/// <summary>
		/// Appended to the documents folder, so the leading backslash is required to form a
		/// subfolder.
		/// </summary>
		public	const string DEF_TRANSPORTLOGPATH = @"\Vendor Projector User Supportware\PC Control Utility Pro 4";
		public	const string DEF_SCHEDULELOGPATH = @"\Vendor Projector User Supportware\PC Control Utility Pro 4";
		public	const string DEF_BOOTIMPORTPATH = "";

		//	常駐の状態
		protected bool	m_blnResident;
		//	転送ログを保存する設定（デフォルトでは保存しない）
		protected bool	m_blnSaveTransportLog;
		//	ステータスを定期更新する設定
		protected bool	m_blnProjectorInfoAutoUpdate;
		//	ログ保存先のパス
		protected string m_strTransportLogPath;
		//	ステータス定期更新の間隔
		protected int	m_intAutoUpdateInterval;

		//	スケジュールログを保存する設定（デフォルトでは保存しない）
		protected bool	m_blnSaveScheduleLog;
		//	スケジュールログ保存先のパス
		protected string m_strScheduleLogPath;

		//	インポート時のオプションが必要になるとき表示する設定（デフォルトでは常にしない）
		protected bool	m_blnShowImportOption;
		//	起動時にインポートする設定（デフォルトではしない）
		protected bool	m_blnBootImport;
		//	起動時にインポートする先のパス
		protected string m_strBootImportPath;


		//	常駐の状態
		public bool	Resident 
		{ 
			get { return m_blnResident; } 
			set { m_blnResident = value; } 
		}
		//	転送ログを保存する設定（デフォルトでは保存しない）
		public bool	SaveTransportLog 
		{ 
			get { return m_blnSaveTransportLog; } 
			set { m_blnSaveTransportLog = value; } 
		}
		//	ステータスを定期更新する設定
		public bool	ProjectorInfoAutoUpdate 
		{ 
			get { return m_blnProjectorInfoAutoUpdate; } 
			set { m_blnProjectorInfoAutoUpdate = value; } 
		}
		//	ログ保存先のパス
		public string TransportLogPath 
		{ 
			get { return m_strTransportLogPath; } 
			set { m_strTransportLogPath = value; } 
		}
		//	ステータス定期更新の間隔
		public int AutoUpdateInterval 
		{ 
			get { return m_intAutoUpdateInterval; } 
			set { m_intAutoUpdateInterval = value; } 
		}

		//	スケジュールログを保存する設定（デフォルトでは保存しない）
		public bool	SaveScheduleLog 
		{ 
			get { return m_blnSaveScheduleLog; } 
			set { m_blnSaveScheduleLog = value; } 
		}
		//	スケジュールログ保存先のパス
		public string ScheduleLogPath 
		{ 
			get { return m_strScheduleLogPath; } 
			set { m_strScheduleLogPath = value; } 
		}

		//	インポート時のオプションが必要になるとき表示する設定（デフォルトでは常にしない）
		public bool	ShowImportOption 
		{ 
			get { return m_blnShowImportOption; } 
			set { m_blnShowImportOption = value; } 
		}
		//	起動時にインポートする設定（デフォルトではしない）
		public bool	BootImport 
		{ 
			get { return m_blnBootImport; } 
			set { m_blnBootImport = value; } 
		}
		//	起動時にインポートする先のパス
		public string BootImportPath 
		{ 
			get { return m_strBootImportPath; } 
			set { m_strBootImportPath = value; } 
		}
		
		// コンストラクタ.
		public COptionSetting ( COptionSetting setting)
		{
			m_intAutoUpdateInterval = setting.m_intAutoUpdateInterval;
			m_strTransportLogPath = setting.m_strTransportLogPath;
			m_blnResident = setting.m_blnResident;
			m_blnSaveTransportLog = setting.m_blnSaveTransportLog;
			m_blnProjectorInfoAutoUpdate = setting.m_blnProjectorInfoAutoUpdate;
			m_blnSaveScheduleLog = setting.m_blnSaveScheduleLog;
			m_strScheduleLogPath = setting.m_strScheduleLogPath;
			m_blnShowImportOption = setting.m_blnShowImportOption;
			m_blnBootImport = setting.m_blnBootImport;
			m_strBootImportPath = setting.m_strBootImportPath;
		}
		
		/// <summary>
		/// Defaults: no residency, no logs saved, no auto refresh, no import on start, with both
		/// log paths under the user's documents folder.
		/// </summary>
		public COptionSetting ()
		{
			m_intAutoUpdateInterval = AUTOUPDATEINTERVAL_DEFAULT;
			// Real folders under the user's documents, on any system's separator.
			m_strTransportLogPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + DEF_TRANSPORTLOGPATH.Replace('\\', System.IO.Path.DirectorySeparatorChar);
			m_blnResident = RESIDENT_DEFAULT;
			m_blnSaveTransportLog = SAVETRANSPORTLOG_DEFAULT;
			m_blnProjectorInfoAutoUpdate = PROJECTORINFOAUTOUPDATE_DEFAULT;
			m_blnSaveScheduleLog = SAVESCHEDULELOG_DEFAULT;
			m_strScheduleLogPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + DEF_SCHEDULELOGPATH.Replace('\\', System.IO.Path.DirectorySeparatorChar);
			m_blnShowImportOption = SHOWIMPORTOPTION_DEFAULT;
			m_blnBootImport = BOOTIMPORT_DEFAULT;
			m_strBootImportPath = DEF_BOOTIMPORTPATH;
		}
		
		// Use C# destructor syntax for finalization code.
		~COptionSetting ()
		{
			// Simply call Dispose(false).
			Dispose (false);
		}
		// Implement IDisposable.
		public void Dispose ()
		{
			Dispose (true);
			// Take yourself off the Finalization queue 
			// to prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize (this);
		}

		/// <summary>
		/// Holds nothing disposable; the pattern exists only to satisfy IDisposable.
		/// </summary>
		protected virtual void Dispose (bool disposing)
		{
			if (disposing)
			{
			}
			// Release unmanaged resources. If disposing is false, 
			// only the following code is executed. 
		}
	}
}
