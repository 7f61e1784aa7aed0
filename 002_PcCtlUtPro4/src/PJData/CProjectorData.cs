/*
 * Keeps one projector's state: naming and connection settings, model identity bytes, the last
 * status values read back, lamp and filter counters, MAC addresses, six gain entries, eleven
 * extended white-balance, color-temperature and 3D entries, and two keystone entries. Many fields
 * are protected internal, so code in the same assembly can fill them while properties stay
 * read-only. Both constructors seed identical defaults and lists. Gain lookups keep the last match
 * in m_GainCollection, and extended lookups return the first match in m_ExtraAdjCollection.
 * CopyConnection clones only connection and naming fields, and f_IPAdrrCheck filters characters
 * through f_SDecCheck before range-testing each dotted part.
 */
#define DEBUG
#define TEST_UT		//V2.20 // COMPILE OPTION (JDS->MDB -> CTRLPJ)
#define NO_WARNING
#define USE_3D

using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;

using PelviNex;

namespace PJData
{
	/// <summary>
	/// CProjectorData の概要の説明です。
	/// </summary>
	public class CProjectorData
	{
		#region Enum	// --------------------------------------------------
		/// <summary>
		/// Model family codes. Values 0 to 6 are followed directly by 18, so 7 to 17 have no name.
		/// A raw value cast to this enum may be unnamed, and the enum cannot index a dense array.
		/// </summary>
		public enum PJ_MODEL
		{
			XT_MODEL	= 0,
			MT_MODEL	= 1,
			LT_MODEL	= 2,
			VT_MODEL	= 3,
			GT_MODEL	= 4,
			HT_MODEL	= 5,
			WT_MODEL	= 6,
			NP_MODEL	= 18,
		}

		/// <summary>
		/// Sub-model codes for one family. Each family enum here starts again at 0 with a BASIC
		/// member, so a sub-model value must be read together with its PJ_MODEL family.
		/// </summary>
		public enum XT_PJ_MODEL
		{
			MDL_SX_BASIC	= 0,
			MDL_SX_DC		= 1,
			MDL_SX4100		= 2,
			MDL_SX10000		= 3,
		}

		public enum MT_PJ_MODEL
		{
			MDL_MT_BASIC	= 0,
		}

		/// <summary>
		/// The longest sub-model list: nine members numbered without gaps from 0 to 8.
		/// </summary>
		public enum LT_PJ_MODEL
		{
			MDL_LT_BASIC		= 0,
			MDL_LT155			= 1,
			MDL_LT156			= 2,
			MDL_LT150Z			= 3,
			MDL_LT150Z_U2		= 4,
			MDL_LT150Z_VELROMEX	= 5,
			MDL_LT150Z_RENVEZA	= 6,
			MDL_LT157			= 7,
			MDL_LT158			= 8,
		}

		public enum VT_PJ_MODEL
		{
			MDL_VT_BASIC	= 0,
		}

		public enum GT_PJ_MODEL
		{
			MDL_GT_BASIC	= 0,
			MDL_GT2150		= 1,
		}

		public enum WT_PJ_MODEL
		{
			MDL_WT_BASIC	= 0,
		}

		/// <summary>
		/// Three sub-models, 0 to 2, belonging to the NP_MODEL family, whose code is 18.
		/// </summary>
		public enum NP_PJ_MODEL
		{
			MDL_NP_BASIC	= 0,
			MDL_NP3151W		= 1,
			MDL_NP_VT800	= 2,
		}

		/// <summary>
		/// Each value is the year minus 1999. For example, MODEL_2003 is 2003 - 1999 = 4, and
		/// MODEL_2008 is 9.
		/// </summary>
		public enum PJ_MODEL_YEAR
		{
			MODEL_1999	= 0,
			MODEL_2000	= 1,
			MODEL_2001	= 2,
			MODEL_2002	= 3,
			MODEL_2003	= 4,
			MODEL_2004	= 5,
			MODEL_2005	= 6,
			/// <summary>
			/// Keeping slot 7 means MODEL_2007 and MODEL_2008 still follow the year-minus-1999
			/// rule.
			/// </summary>
			MODEL_2006	= 7,	// now don't exist (2006)
			MODEL_2007	= 8,
			MODEL_2008	= 9,
		}

		/// <summary>
		/// Decides which separators the address checks accept. A hyphen is allowed only for RANGE
		/// and a slash only for NETWORK, and a last part of 0 is allowed only for NETWORK. HOST
		/// gets no special case in either method.
		/// </summary>
		public enum TYPE_LAN
		{
			HOST	= 0,	// Hostname (DNS/DDNS support)
			IP		= 1,	// IP address
			NETWORK	= 2,	// Network address
			RANGE	= 3,	// IP address range
		}
		#endregion	// ------ ***** ------

		#region Public Const	// --------------------------------------------------
		/// <summary>
		/// Single-bit masks where ERRBITn is 1 &lt;&lt; n. For example, ERRBIT4 is 1 &lt;&lt; 4 =
		/// 0x10 = 16, so (word &amp; ERRBIT4) != 0 tests bit 4.
		/// </summary>
		public const int ERRBIT0	= 0x00000001;
		public const int ERRBIT1	= 0x00000002;
		public const int ERRBIT2	= 0x00000004;
		public const int ERRBIT3	= 0x00000008;
		public const int ERRBIT4	= 0x00000010;
		public const int ERRBIT5	= 0x00000020;
		public const int ERRBIT6	= 0x00000040;
		public const int ERRBIT7	= 0x00000080;
		public const int ERRBIT8	= 0x00000100;
		public const int ERRBIT9	= 0x00000200;
		public const int ERRBIT10	= 0x00000400;
		public const int ERRBIT11	= 0x00000800;
		public const int ERRBIT12	= 0x00001000;
		public const int ERRBIT13	= 0x00002000;
		public const int ERRBIT14	= 0x00004000;
		public const int ERRBIT15	= 0x00008000;
		public const int ERRBIT16	= 0x00010000;
		public const int ERRBIT17	= 0x00020000;
		public const int ERRBIT18	= 0x00040000;
		public const int ERRBIT19	= 0x00080000;
		public const int ERRBIT20	= 0x00100000;
		public const int ERRBIT21	= 0x00200000;
		public const int ERRBIT22	= 0x00400000;
		public const int ERRBIT23	= 0x00800000;
		public const int ERRBIT24	= 0x01000000;
		public const int ERRBIT25	= 0x02000000;
		public const int ERRBIT26	= 0x04000000;
		public const int ERRBIT27	= 0x08000000;
		public const int ERRBIT28	= 0x10000000;
		public const int ERRBIT29	= 0x20000000;
		public const int ERRBIT30	= 0x40000000;
		/// <summary>
		/// 0x80000000 exceeds int.MaxValue, so the literal needs an unchecked conversion. The
		/// stored value is int.MinValue, -2147483648, which is the sign bit.
		/// </summary>
		public const int ERRBIT31	= unchecked((int)0x80000000);

		/// 最大同時登録グループ数
		public const int MAX_REGISTGROUPS = 10;		// 1～10 (10 is XGA Ezo's value)
		/// 最大プロジェクタ名称文字数(写像系プロジェクタのみ)
		public const int MAX_PJNAMELEN = 16;
		
		/// <summary>
		/// Flags meant for OR-ing. Both lamp flags together give 0x01 | 0x02 = 0x03, and 0 means no
		/// flag.
		/// </summary>
		public enum LAMP_FILTER_ERROR {
			LFE_NOERROR			= 0x00,
			LFE_LAMP1ERROR		= 0x01,	/// Lamp時間超過
			LFE_LAMP2ERROR		= 0x02,	/// Lamp時間超過エラー(2灯目)
			LFE_FILTERERROR		= 0x04	/// Filter時間超過エラー
		};

		/// <summary>
		/// Status values of a GAIN_INFO2 entry; NOT_SUPPORT is _3D_ADJ_STATUS.NOT_ADJUSTABLE.
		/// </summary>
		public static class STSVALUE
		{
			/// <summary>
			/// A const cast from an enum member, usable wherever a byte constant is needed. The
			/// enum value must fit in 0 to 255, or the constant does not compile.
			/// </summary>
			public const byte NOT_SUPPORT = (byte)_3D_ADJ_STATUS.NOT_ADJUSTABLE;
		}
		#endregion	// ------ ***** ------

		#region Protected Member	// --------------------------------------------------
		//--- 機種設定 ---
		protected int		m_DataID;			///< プロジェクタＩＤ（リストに表示している順番に、１から連番を振る）
		/// <summary>
		/// Both constructors default it to "Setting1". DisplayString, f_IsOtherSettingCompare and
		/// CopyConnection all read it.
		/// </summary>
		protected string	m_SettingName;		///< 設定名
		protected string	m_LocalProjectorName;	
		/// <summary>
		/// Assigned by the SectionName setter and by CopyConnection. Both of these also set
		/// m_SectionNum from the characters after the first eight.
		/// </summary>
		protected string	m_SectionName;		///< レジストリーのセクション名
		protected string	m_Comment;			///< コメント

		/// <summary>
		/// Mirrors m_SectionName as the integer that follows its first eight characters. It stays 0
		/// until a section name is stored.
		/// </summary>
		protected int		m_SectionNum;		///< セクション番号
		/// <summary>
		/// Read and written through PreSection. Neither constructor touches it, so it starts false.
		/// </summary>
		protected bool		m_blPreSection;		///< 検出プロジェクタ保持フラグ
		/// <summary>
		/// Both constructors set this to true, so new records start included.
		/// </summary>
		protected bool		m_blCheckEnabled;	///< 一括制御チェックフラグ（Checkすると制御対象）
		//--- 接続設定 ---
		protected TYPE_LAN				m_LanType;			///< TYPE_LAN
		/// <summary>
		/// Defaults to its enum's zero value through default(...), and CopyConnection copies it.
		/// </summary>
		protected PelviNex.DeviceType		m_ConnectType;		///< LAN,シリアル,RS232C,OPTICAL
		/// <summary>
		/// Appears before the parentheses in DisplayString. Both constructors give it a fixed
		/// dotted default.
		/// </summary>
		protected string		m_ConnectName;		///< LANなら"192.168.2.10" or "pj_name"
		/// <summary>
		/// Held as a string and never parsed in this class.
		/// </summary>
		protected string		m_ConnectNumber;	///< "7142" TCPポート
		//--- プロジェクタ Identification
		protected internal byte		m_bytModelID;
		protected internal byte		m_bytModelType;
		protected internal byte		m_bytModelYear;
		protected internal byte		m_bytModelBase;

		/// <summary>
		/// Status strings start null and status integers start 0. A record that has never been
		/// filled reads as null or 0 throughout.
		/// </summary>
		protected internal string	m_LastProjectorName;	///< PROJECTOR_NAME_INFO(ASCIIDATA[16])
		protected internal string	m_LastSignalName;		///< SIGNAL_NAME_INFO(ASCIIDATA[9])
		protected internal string	m_LastFreqH;			///< SIGNAL_FREQ_INFO(ASCIIDATA[6])
		protected internal string	m_LastFreqV;
		protected internal string	m_LastSyncPol;
		protected internal int		m_LastInputSlot;		///< INPUT_SLOT_INFO(UBYTE),0以上
		/// <summary>
		/// IsNotSourceInput reads the value 255 here as no source input, while the initial 0 counts
		/// as an ordinary source.
		/// </summary>
		protected internal int		m_LastInputSource;		///< INPUT_SOURCE_INFO(UBYTE),0以上
		protected internal int		m_LastInputSignal;		///< INPUT_SIGNAL_INFO(UBYTE),0以上
		/// <summary>
		/// Unlike its neighbours this field is plain protected, so only this class and its
		/// subclasses can assign it.
		/// </summary>
		protected int		m_LastInputTerminal;	///< INPUT_TERMINAL_INFO(UBYTE),0以上
		protected internal int		m_LastPictureMuteState;	///< PICTURE_MUTE_INFO(0:off state, 1:on state),0以上
		protected internal int		m_LastSoundMuteState;	///< SOUND_MUTE_INFO(0:off state, 1:on state),0以上
		protected internal int		m_LastOSDMuteState;		///< OSD_MUTE_INFO(0:off state, 1:on state),0以上
		/// <summary>
		/// PowerState turns 1 through 5 into 1 and any other value, including the initial 0, into
		/// 0.
		/// </summary>
		protected internal int		m_LastRunningState;		///< RUNNING_STATE_INFO(UBYTE),0以上
		/// <summary>
		/// Plain protected and never set by the constructors, so LastConnectState reads 0 on a new
		/// record.
		/// </summary>
		protected int		m_LastConnectState;		///< LAN接続状態を表す,0:未接続、1:接続中
		protected internal int		m_LastExMode;			///< EXECUTION_MODE_INFO(0:conmunication, 1:Presentation),0以上

		/// <summary>
		/// Must hold GAIN_INFO elements only. Each gain property's foreach casts every element to
		/// GAIN_INFO, so an element of another type throws InvalidCastException.
		/// </summary>
		protected internal ArrayList	m_GainCollection;		/// 調整表（明るさ/コントラスト/ガンマ/鮮鋭度/白バランス）
		/// <summary>
		/// The hour meter is open to the assembly, while the warn and protect times beside it are
		/// plain protected. Each property returns its field unchanged.
		/// </summary>
		protected internal int		m_lngLampHourMeter;	
		protected int		m_lngLampWarnTime;	
		protected int		m_lngLampProtectTime;
		protected internal int		m_lngFilterUsage;
		protected internal int		m_lngFilterWarnTime;
		protected internal int		m_lngLampRemainTime;
		protected internal int		m_lngLampRemainPercent;
		/// <summary>
		/// The lamp 2 fields mirror lamp 1 and start at 0.
		/// </summary>
		protected internal byte		m_bytDspLamp2Type;
		protected internal int		m_lngLamp2HourMeter;
		protected int		m_lngLamp2WarnTime;
		protected int		m_lngLamp2ProtectTime;
		protected internal int		m_lngLamp2RemainTime;
		protected internal int		m_lngLamp2RemainPercent;
		protected internal byte		m_bytDspLampType;
		protected internal byte		m_bytDspFilterType;

		protected internal string	m_LastModelName;		///< MODEL_NAME_INFO(ASCIIDATA[51])

		/// <summary>
		/// Ten status words, a plain set and a Current set, all zeroed by both constructors.
		/// </summary>
		protected int		m_lngErrorSts;			///< Protector:アンドセーフ温度上昇警告
		protected short		m_srtDmdErrorSts;		///< DMD Error Status
		protected byte		m_bytSwErrorSts;		///< Software Error Status
		protected byte		m_bytPcErrorSts;		///< Projector Condition Status
		protected int		m_lngOtherErrorSts;		///< その他のエラー(結露など)
		protected int		m_lngErrorStsCurrent;	///< Protector:アンドセーフ温度上昇警告
		protected short		m_srtDmdErrorStsCurrent;///< DMD Error Status
		protected byte		m_bytSwErrorStsCurrent;	///< Software Error Status
		protected byte		m_bytPcErrorStsCurrent;	///< Projector Condition Status
		protected int		m_lngOtherErrorStsCurrent;///< その他のエラー(結露など)

		/// <summary>
		/// Stores LAMP_FILTER_ERROR flags as an int. It starts at LFE_NOERROR, which is 0.
		/// </summary>
		protected int		m_LampFilterTimeErrorStatusCurrent;		///< ランプ切れ予告

		/// <summary>
		/// Starts at LM_INVALID, and the lens cover state at LCS_INVALID.
		/// </summary>
		protected LAMP_MODE		m_LampMode;				///< Lamp Mode
		protected int			m_LampSelect;			///< Lamp Select
		/// <summary>
		/// Both constructors set this to 8, while the other lamp switching values start at 0.
		/// </summary>
		protected int			m_LampIntervalMode;		///< Lamp Switching Mode
		protected int			m_LampSwitchingTime;	///< Lamp Operation Time Setting
		protected int			m_LampSwitchingDay;		///< Lamp Operation Day Setting
		protected LENSCOVER_STATE	m_LensCoverState;		///< LENSCOVER_STATE
		/// <summary>
		/// Returned unchanged by RunningSense and left at 0 by the constructors.
		/// </summary>
		protected internal byte		m_bytRunningSense;		///< フィルタ時計通知間隔
		protected byte		m_bytScnNo;				///< スケジュールＮｏ: 1 ～ 10 
		/// <summary>
		/// Set to false explicitly by both constructors and reported by IsFreezed.
		/// </summary>
		protected internal bool		m_blnFreezed;			///< Freezed 状態
		/// <summary>
		/// Left false by the constructors and reported by IsProjectorIDValid.
		/// </summary>
		protected bool		m_blnProjectorIDValidate;///< プロジェクタＩＤ有効

		/// <summary>
		/// The three MAC arrays can be assigned from within the assembly, but each is shown as text
		/// only when its plain protected availability flag is true.
		/// </summary>
		protected internal byte[]	m_MacAddress;			///< Mac address
		protected internal byte[]	m_MacAddress2;			///< Mac address 2（有線/無線LAN）
		protected internal byte[]	m_MacAddress3;			///< Mac address 3（無線LANワンタイムパスワード認証方式）
		/// <summary>
		/// The availability flags start false, so every MacAddress...String property returns "---"
		/// on a new record.
		/// </summary>
		protected bool		m_blnMacAddressAvailable;	///< Mac address 有効
		protected bool		m_blnMacAddress2Available;	///< Mac address 2 有効
		protected bool		m_blnMacAddress3Available;	///< Mac address 3 有効
		/// <summary>
		/// Set to false explicitly by both constructors.
		/// </summary>
		protected bool		m_blnRunningStateAvailable;	///< Running State 有効
		protected bool		m_blnIsIn1WStandby;		///< ０．５Ｗスタンバイ時の状態

		/// <summary>
		/// Returned unchanged by PjSettingInfo. Neither constructor assigns it.
		/// </summary>
		protected PelviNex.PJ_SETTING_INFO			m_PjSettingInfo;

		protected byte[]		m_aryModelField;
		protected byte[]		m_aryOEMField;
		protected byte[]		m_aryDerivField;
		/// <summary>
		/// Elements are CExtraAdjustmentData items identified by Kind. Depending on the Kind, Param
		/// is a GAIN_INFO2, _3D_PARAMETER or _3D_PARAMETER2, and the typed properties cast it to
		/// match.
		/// </summary>
		protected ArrayList		m_ExtraAdjCollection;		///< 拡張調整値（白バランス明るさ/コントラスト、カラーテンプレート、３Ｄ用）

		/// <summary>
		/// Both keystone entries are created by the constructors with Status 0, so KeystoneH and
		/// KeystoneV return an object from the start.
		/// </summary>
		protected GAIN_INFO2	m_KeystoneH;
		protected GAIN_INFO2	m_KeystoneV;

		/// <summary>
		/// A public SortedList that both constructors create empty. m_blGroupListChanged starts
		/// false beside it.
		/// </summary>
		public SortedList		m_GroupList;				///< Data Group Sort list
		public bool				m_blGroupListChanged;		///< Grouping State Flag
		#endregion	// ------ ***** ------

		#region Public Property	// --------------------------------------------------
		//////////////////////////////////////////////////////////////////////
		/// @brief	プロジェクタＩＤ(文字列型)プロパティ
		/// 
		/// @date	2007.10.1	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string ProjectorIDString
		{ get { return m_DataID.ToString(); } }

		//////////////////////////////////////////////////////////////////////
		/// @brief	プロジェクタ設定情報プロパティ
		/// 
		/// @date	2007.10.1	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public PelviNex.PJ_SETTING_INFO PjSettingInfo
		{ get { return m_PjSettingInfo; } }

		//////////////////////////////////////////////////////////////////////
		/// @brief	一括制御用チェックフラグプロパティ
		/// 
		/// @date	2007.10.1	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public bool CheckEnabled
		{
			get {return m_blCheckEnabled;}
			set {m_blCheckEnabled = value;}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	セクション番号プロパティ
		/// 
		/// @date	2007.10.1	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int SectionNum
		{get{return m_SectionNum;}}

		//////////////////////////////////////////////////////////////////////
		/// @brief	機種名取得（機種登録&幾つかのInvoke処理用）プロパティ
		/// 
		/// @date	2007.10.1	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string LastModelName
		{get{return m_LastModelName;}}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプモード情報プロパティ
		/// 
		/// @date	2007.10.1	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public LAMP_MODE LampMode
		{get{return m_LampMode;}}

		//////////////////////////////////////////////////////////////////////
		/// @brief	レンズカバー情報プロパティ
		/// 
		/// @date	2007.10.1	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public LENSCOVER_STATE LensCoverState
		{get{return m_LensCoverState;}}

		//////////////////////////////////////////////////////////////////////
		/// @brief	フィルタ時計通知間隔取得　Protectorのずれを防ぐため Homeで設定した値を 機種のモード毎に設定し直すのでは Homeと同じ値が表示されない ex)ハイブリッドはProtactorの送り返す値が小さい
		/// 
		/// @date	2007.10.1	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public byte RunningSense
		{get{return m_bytRunningSense;}}

		//////////////////////////////////////////////////////////////////////
		/// @brief	Freezeプロパティ
		/// 
		/// @date	2007.10.1	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public bool IsFreezed
		{get{return m_blnFreezed;}}

		//////////////////////////////////////////////////////////////////////
		/// @brief	プロジェクタＩＤ有効プロパティ
		/// 
		/// @date	2007.10.1	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public bool IsProjectorIDValid
		{get{return m_blnProjectorIDValidate;}}
		#endregion	// ------ ***** ------

		#region Public methods	// --------------------------------------------------
		//////////////////////////////////////////////////////////////////////
		/// @brief	コメント プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string Comment { 
			// f_IsOtherSettingCompare compares this value, and CopyConnection copies it.
			get{ return m_Comment; }
			set{ m_Comment = value; } 
		}
		
		//////////////////////////////////////////////////////////////////////
		/// @brief	LANタイプ プロパティ
		/// 
		/// @date	2008.7.31	機種設定ファイルのタイプでみるように変更
		//////////////////////////////////////////////////////////////////////
		public TYPE_LAN LanType {
			get{ return m_LanType; }
			set{ m_LanType = value; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	設定名称プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string SettingName {
			// DisplayString places this inside its parentheses, and f_IsOtherSettingCompare
			// compares it.
			get{ return m_SettingName; }
			set{ m_SettingName = value; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	検出プロジェクタ保持フラグプロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public bool PreSection {
			get{return (m_blPreSection);}
			set{m_blPreSection = value;}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	機種ＩＤプロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public byte ModelID {
			get{ return m_bytModelID; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	機種タイププロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public byte ModelType {
			get{ return m_bytModelType; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	機種年式プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public byte ModelYear {
			get{ return m_bytModelYear; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	機種ベースプロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public byte ModelBase {
			get{ return m_bytModelBase; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ローカルプロジェクタ設定名プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string LocalProjectorName {
			get{ return m_LocalProjectorName; }
			set{ m_LocalProjectorName = value; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	セクション名プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string SectionName {
			get{ return m_SectionName; }
			set{
				// A null value leaves both the name and the number unchanged.
				if( value != null ) {
					// The name is stored before parsing. If the parse below throws, the new name
					// is kept while m_SectionNum stays at its old value.
					m_SectionName = value;
					// Skips the first eight characters and parses the remainder as a decimal
					// integer. For example, "ABCDEFGH7" gives 7. A value of eight characters or
					// fewer, or a non-numeric remainder, throws.
					m_SectionNum = Int32.Parse( value.Substring( 8 ) );
				}
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	DataのＩＤプロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int DataID {
			// Only the int constructor assigns it in this class. Records made by the parameterless
			// constructor report 0.
			get{ return m_DataID; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	接続タイプ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public PelviNex.DeviceType ConnectType
		{
			// Nothing ties this value to m_LanType, so the two change independently.
			get{ return m_ConnectType; }
			set{ m_ConnectType = value; }
		}


		//////////////////////////////////////////////////////////////////////
		/// @brief	接続名 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string ConnectName { 
			// Changing it also changes DisplayString, which starts with this value.
			get{ return m_ConnectName; }
			set{ m_ConnectName = value; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	TCP Port プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string ConnectNumber { 
			// Any string is accepted, and no check for a valid port number happens here.
			get{ return m_ConnectNumber; }
			set{ m_ConnectNumber = value; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	プロジェクタ名 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string ProjectorName { 
			get{ return m_LastProjectorName; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	信号名 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string SignalName {
			get{ return m_LastSignalName; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	周波数(Ｈ) プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string FreqH {
			get{ return m_LastFreqH; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	周波数(Ｖ) プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string FreqV {
			get{ return m_LastFreqV; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	同期極性 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public string SyncPol {
			get{ return m_LastSyncPol; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	パワー状態 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int PowerState {
			// Values 1 through 5 give 1. For example, 0 gives 0, 5 gives 1 and 6 gives 0.
			get{ return ((m_LastRunningState >= 1) && (m_LastRunningState <= 5)) ? 1 : 0; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	入力端子 false == OnLine == open CtrlPort
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public bool IsNotSourceInput {
			// Only the exact value 255 gives true. Every other source number, including 0, gives
			// false.
			get{ return m_LastInputSource == 255; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	入力ソース プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int InputSource {
			get{ return m_LastInputSource; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	入力スロット プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int InputSlot {
			get{ return m_LastInputSlot; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	入力信号 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int InputSignal {
			get{ return m_LastInputSignal; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	入力端子 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int InputTerminal {
			get{ return m_LastInputTerminal; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	PictureMute State プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int PictureMuteState {
			get{ return m_LastPictureMuteState; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	m_LastSoundMuteState プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int SoundMuteState {
			get{ return m_LastSoundMuteState; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	m_LastOSDMuteState プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int OSDMuteState {
			get{ return m_LastOSDMuteState; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランニング状態 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int LastRunningState {
			get{ return m_LastRunningState; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	接続状態 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int LastConnectState {
			get{ return (m_LastConnectState); }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	EX-Mode プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int LastExMode {
			get{ return m_LastExMode; }
		}

		#region // ---------- Link2MDB -----
		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、現在値 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int BrightnessCurrent {
			// Every gain property works the same way: start at 0, scan the whole list, and
			// overwrite on each match. So 0 may mean either a stored 0 or a missing entry.
			get{
				int intReturn = 0;

				// There is no break, so when several entries match, the last one in list order
				// wins.
				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Requires both the ID and the sub-category to match. Entries with this ID but
					// another sub-category are passed over.
					if( (iGainInfo.ID == GAIN_ID.GID_BRIGHTNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )) {
						intReturn = iGainInfo.intCurrent;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、Max プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int BrightnessMax {
			get{
				int intReturn = 0;

				// Reads intMax from the brightness entry that BrightnessCurrent also finds.
				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					if( (iGainInfo.ID == GAIN_ID.GID_BRIGHTNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )) {
						intReturn = iGainInfo.intMax;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、Min プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int BrightnessMin {
			get{
				int intReturn = 0;

				// The list is walked in full on every read, so reading all six brightness values
				// costs six full scans.
				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					if( (iGainInfo.ID == GAIN_ID.GID_BRIGHTNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )) {
						intReturn = iGainInfo.intMin;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、固定値存在フラグプロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int BrightnessStatus {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Returns intStatus as-is. No meaning is given to its values in this class.
					if( (iGainInfo.ID == GAIN_ID.GID_BRIGHTNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )) {
						intReturn = iGainInfo.intStatus;
					}
				}
				return intReturn;
			}
		}


		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、Auto取得設定フラグプロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int BrightnessCenterAct {
			get{
				int intReturn = 0;

				// Center flag of the brightness entry. Its companion intCenterVal needs a separate
				// scan.
				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					if( (iGainInfo.ID == GAIN_ID.GID_BRIGHTNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )) {
						intReturn = iGainInfo.intCenterAct;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、Auto取得値プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int BrightnessCenterVal {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Brightness center value. It returns 0 when no brightness entry exists.
					if( (iGainInfo.ID == GAIN_ID.GID_BRIGHTNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )) {
						intReturn = iGainInfo.intCenterVal;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	コントラスト、現在値プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ContrastCurrent {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Matches GID_CONTRAST, which is seeded second in the list.
					if(( iGainInfo.ID == GAIN_ID.GID_CONTRAST && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCurrent;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	コントラスト、Max プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ContrastMax {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Contrast upper bound. The match is the same as in ContrastCurrent, so both
					// read one entry.
					if(( iGainInfo.ID == GAIN_ID.GID_CONTRAST && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intMax;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	コントラスト、Min プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ContrastMin {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Contrast lower bound, with 0 as the fallback.
					if(( iGainInfo.ID == GAIN_ID.GID_CONTRAST && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intMin;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	コントラスト、固定値存在フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ContrastStatus {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Contrast status, passed through without interpretation.
					if(( iGainInfo.ID == GAIN_ID.GID_CONTRAST && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intStatus;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	コントラスト、Auto取得設定フラグプロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ContrastCenterAct {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Contrast center flag from the last matching element.
					if(( iGainInfo.ID == GAIN_ID.GID_CONTRAST && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCenterAct;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	コントラスト、Auto取得値 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ContrastCenterVal {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Contrast center value from the last matching element.
					if(( iGainInfo.ID == GAIN_ID.GID_CONTRAST && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCenterVal;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色、現在値 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ColorCurrent {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Matches GID_COLOR, the third seeded entry.
					if( ( iGainInfo.ID == GAIN_ID.GID_COLOR && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )) {
						intReturn = iGainInfo.intCurrent;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色、Max プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ColorMax {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Color upper bound, or 0 when no color entry is present.
					if(( iGainInfo.ID == GAIN_ID.GID_COLOR && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intMax;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色、Min プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ColorMin {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Color lower bound.
					if(( iGainInfo.ID == GAIN_ID.GID_COLOR && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intMin;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色、固定値存在フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ColorStatus {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Color status, returned unchanged.
					if(( iGainInfo.ID == GAIN_ID.GID_COLOR && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intStatus;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色、Auto取得設定フラグプロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ColorCenterAct {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Color center flag under the last-match rule.
					if(( iGainInfo.ID == GAIN_ID.GID_COLOR && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCenterAct;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色、Auto取得値 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int ColorCenterVal {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Color center value under the last-match rule.
					if(( iGainInfo.ID == GAIN_ID.GID_COLOR && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCenterVal;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色合い、現在値 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int HueCurrent {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Matches GID_HUE, the fourth seeded entry.
					if( ( iGainInfo.ID == GAIN_ID.GID_HUE && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )) {
						intReturn = iGainInfo.intCurrent;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色合い、Max プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int HueMax {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Hue upper bound.
					if(( iGainInfo.ID == GAIN_ID.GID_HUE && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intMax;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色合い、Min プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int HueMin {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Hue lower bound. A 0 here may mean either a stored 0 or a missing entry.
					if(( iGainInfo.ID == GAIN_ID.GID_HUE && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intMin;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色合い、固定値存在フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int HueStatus {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Hue status as an int.
					if(( iGainInfo.ID == GAIN_ID.GID_HUE && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intStatus;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色合い、Auto取得設定フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int HueCenterAct {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Hue center flag.
					if(( iGainInfo.ID == GAIN_ID.GID_HUE && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCenterAct;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	色合い、Auto取得値 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int HueCenterVal {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Hue center value.
					if(( iGainInfo.ID == GAIN_ID.GID_HUE && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCenterVal;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	鮮鋭度、現在値 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int SharpCurrent {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Matches GID_SHARPNESS, the fifth seeded entry.
					if(( iGainInfo.ID == GAIN_ID.GID_SHARPNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCurrent;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	鮮鋭度、Max プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int SharpMax {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Sharpness upper bound.
					if(( iGainInfo.ID == GAIN_ID.GID_SHARPNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intMax;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	鮮鋭度、Min プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int SharpMin {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Sharpness lower bound.
					if(( iGainInfo.ID == GAIN_ID.GID_SHARPNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intMin;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	鮮鋭度、固定値存在フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int SharpStatus {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Sharpness status, unchanged.
					if(( iGainInfo.ID == GAIN_ID.GID_SHARPNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intStatus;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	鮮鋭度、Auto取得設定フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int SharpCenterAct {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Sharpness center flag from the last match.
					if(( iGainInfo.ID == GAIN_ID.GID_SHARPNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCenterAct;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	鮮鋭度、Auto取得値 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int SharpCenterVal {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Sharpness center value from the last match.
					if(( iGainInfo.ID == GAIN_ID.GID_SHARPNESS && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCenterVal;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	音量、現在値 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int VolumeCurrent {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Matches GID_VOLUME, the final seeded entry. Like every seeded gain entry, it
					// uses the GSUB_VOLUME_VOLUME sub-category.
					if(( iGainInfo.ID == GAIN_ID.GID_VOLUME && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCurrent;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	音量、Max プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int VolumeMax {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Volume upper bound.
					if(( iGainInfo.ID == GAIN_ID.GID_VOLUME && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intMax;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	音量、Min プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int VolumeMin {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Volume lower bound.
					if(( iGainInfo.ID == GAIN_ID.GID_VOLUME && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intMin;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	音量、固定値存在フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int VolumeStatus {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Volume status, returned without interpretation.
					if(( iGainInfo.ID == GAIN_ID.GID_VOLUME && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intStatus;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	音量、Auto取得設定フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int VolumeCenterAct {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Volume center flag.
					if(( iGainInfo.ID == GAIN_ID.GID_VOLUME && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCenterAct;
					}
				}
				return intReturn;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	音量、Auto取得値 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int VolumeCenterVal {
			get{
				int intReturn = 0;

				foreach( GAIN_INFO iGainInfo in m_GainCollection ) {
					// Volume center value. It is the last of thirty gain properties that share the
					// same scan-and-overwrite pattern.
					if(( iGainInfo.ID == GAIN_ID.GID_VOLUME && iGainInfo.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME )){
						intReturn = iGainInfo.intCenterVal;
					}
				}
				return intReturn;
			}
		}
		#endregion	// ---------- Link2MDB -----

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ使用時間 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int LampHourMeter {
			// Returns the raw counter with no conversion. The warn and protect limits are separate
			// fields read the same way.
			get{ return m_lngLampHourMeter; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ使用時間（通知値）プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int LampWarnTime {
			get{ return m_lngLampWarnTime; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ使用時間（限界値）プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int LampProtectTime {
			get{ return m_lngLampProtectTime; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	フィルタ使用時間プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int FilterUsage {
			get{ return m_lngFilterUsage; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	フィルタ使用時間（通知値）プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int FilterWarnTime {
			get{ return m_lngFilterWarnTime; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ残り時間プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int LampRemainTime {
			get{ return m_lngLampRemainTime; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ残りパーセント プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int LampRemainPercent {
			// Returned as stored. Nothing here computes it from the hour meter or the limits.
			get{ return m_lngLampRemainPercent; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ２型 プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public byte DspLamp2Type {
			get{ return m_bytDspLamp2Type; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ２使用時間プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int Lamp2HourMeter {
			get{ return m_lngLamp2HourMeter; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ２使用時間（通知値）プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int Lamp2WarnTime {
			get{ return m_lngLamp2WarnTime; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ２使用時間（限界値）プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int lngLamp2ProtectTime {
			get{ return m_lngLamp2ProtectTime; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ２残り時間プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01002>
		//////////////////////////////////////////////////////////////////////
		public int Lamp2RemainTime {
			get{ return m_lngLamp2RemainTime; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ２残りパーセントプロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public int Lamp2RemainPercent {
			// Returned as stored, in the same way as the lamp 1 percentage.
			get{ return m_lngLamp2RemainPercent; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ型番 プロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public byte DspLampType {
			get{ return m_bytDspLampType; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	MacAddressプロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public byte[] MacAddress {
			// Returns the field itself, so changes a caller makes to the array's bytes show up in
			// this record.
			get{ return m_MacAddress; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	MacAddress2プロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public byte[] MacAddress2 {
			get{ return m_MacAddress2; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	MacAddress3プロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public byte[] MacAddress3 {
			get{ return m_MacAddress3; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	MacAddressプロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public string MacAddressString {
			// Formats bytes 0 to 5 as uppercase two-digit hex separated by hyphens. For example,
			// bytes 16, 32, 171, 0, 1, 254 give "10-20-AB-00-01-FE". An array shorter than six
			// bytes throws IndexOutOfRangeException.
			get{
				// Requires a non-null array and a true flag. Otherwise the fixed text "---" is
				// returned.
				if(( m_MacAddress != null ) && m_blnMacAddressAvailable )
					return String.Format( "{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}"
						, m_MacAddress[0], m_MacAddress[1], m_MacAddress[2], m_MacAddress[3], m_MacAddress[4], m_MacAddress[5] );
				else return "---"; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	MacAddress2（有線/無線LAN）プロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public string MacAddress2String {
			get{
				// Same six-byte format for the second address, gated by its own flag.
				if(( m_MacAddress2 != null ) && m_blnMacAddress2Available )
					return String.Format( "{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}"
						, m_MacAddress2[0], m_MacAddress2[1], m_MacAddress2[2], m_MacAddress2[3], m_MacAddress2[4], m_MacAddress2[5] );
				else return "---"; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	MacAddress3（無線LANワンタイムパスワード認証方式）プロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public string MacAddress3String {
			get{
				// Same six-byte format for the third address. It returns "---" unless both the
				// array and its flag are present.
				if(( m_MacAddress3 != null ) && m_blnMacAddress3Available )
					return String.Format( "{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}"
						, m_MacAddress3[0], m_MacAddress3[1], m_MacAddress3[2], m_MacAddress3[3], m_MacAddress3[4], m_MacAddress3[5] );
				else return "---"; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	MacAddress有効フラグプロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public bool IsMacAddressAvailable {
			get{return m_blnMacAddressAvailable;}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	MacAddress2（有線/無線LAN）有効フラグプロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public bool IsMacAddress2Available {
			get{return m_blnMacAddress2Available;}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	MacAddress3（無線LANワンタイムパスワード認証方式）有効フラグプロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public bool IsMacAddress3Available {
			get{return m_blnMacAddress3Available;}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランニング状態有効フラグプロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public bool IsRunningStateAvailable {
			get{return m_blnRunningStateAvailable;}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	０．５Ｗスタンバイ時の状態プロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public bool IsIn1WStandby {
			get{return m_blnIsIn1WStandby;}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	デバイス名プロパティ
		/// 
		/// @date	2007.9.28	作成 
		//////////////////////////////////////////////////////////////////////
		public string DisplayString { get { return( m_ConnectName + "(" + m_SettingName + ")" ); } }

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ WhtBalBrightnessR_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public GAIN_INFO2 WhtBalBrightnessR_3D {
			get
			{
				// Returns the first element whose Kind matches, unlike the gain lookups, which
				// keep the last match. It returns null when no element matches.
				foreach( CExtraAdjustmentData iExAdj  in m_ExtraAdjCollection ) {
					// Only Kind is compared. The Id and SubCat inside Param play no part in the
					// match.
					if( iExAdj.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_BRIGHTNESS_R ) {
						// For this Kind, Param is cast straight to GAIN_INFO2. Any other type
						// stored under this Kind throws InvalidCastException.
						return ((GAIN_INFO2)iExAdj.Param);
					}
				}
				// The null result lets IsAdjWhtBalBrightnessR_3D and other callers detect a
				// missing entry.
				return null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ WhtBalBrightnessG_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public GAIN_INFO2 WhtBalBrightnessG_3D {
			get
			{ 
				// First-match search for the green brightness entry, which is seeded with SubCat
				// 1.
				foreach( CExtraAdjustmentData iEx in m_ExtraAdjCollection ) {
					if( iEx.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_BRIGHTNESS_G ) {
						return ((GAIN_INFO2)iEx.Param);
					}
				}
				return null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ WhtBalBrightnessB_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public GAIN_INFO2 WhtBalBrightnessB_3D {
			get
			{
				// First-match search for the blue brightness entry, which is seeded with SubCat 2.
				foreach( CExtraAdjustmentData iEx in m_ExtraAdjCollection ) {
					if( iEx.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_BRIGHTNESS_B ) {
						return ((GAIN_INFO2)iEx.Param);
					}
				}
				return null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ WhtBalContrastR_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public GAIN_INFO2 WhtBalContrastR_3D {
			get
			{
				// First-match search for the red contrast entry, which is seeded with SubCat 3.
				foreach( CExtraAdjustmentData iEx in m_ExtraAdjCollection ) {
					if( iEx.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_CONTRAST_R ) {
						return ((GAIN_INFO2)iEx.Param);
					}
				}
				return null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ WhtBalContrastG_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public GAIN_INFO2 WhtBalContrastG_3D {
			get
			{
				// First-match search for the green contrast entry, which is seeded with SubCat 4.
				foreach( CExtraAdjustmentData iEx in m_ExtraAdjCollection ) {
					if( iEx.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_CONTRAST_G ) {
						return ((GAIN_INFO2)iEx.Param);
					}
				}
				return null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ WhtBalContrastB_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public GAIN_INFO2 WhtBalContrastB_3D {
			get
			{
				// First-match search for the blue contrast entry, which is seeded with SubCat 5.
				foreach( CExtraAdjustmentData iEx in m_ExtraAdjCollection ) {
					if( iEx.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_CONTRAST_B ) {
						return ((GAIN_INFO2)iEx.Param);
					}
				}
				return null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ ColorTemperature_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public GAIN_INFO2 ColorTemperature_3D {
			get
			{
				// The color temperature entry is the one seeded GAIN_INFO2 with Id 19, but here it
				// is located by Kind.
				foreach( CExtraAdjustmentData iEx in m_ExtraAdjCollection ) {
					if( iEx.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_COLOR_TEMPERATURE ) {
						return ((GAIN_INFO2)iEx.Param);
					}
				}
				return null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ DarkTime_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public _3D_PARAMETER DarkTime_3D {
			get
			{
				// Dark time is a _3D_PARAMETER. Its seeded entry has CurrentVal 2 and Status 0.
				foreach( CExtraAdjustmentData iEx in m_ExtraAdjCollection ) {
					if( iEx.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_DARK_TIME ) {
						// The Kind and the Param type must stay paired, because a mismatched Param
						// makes this cast throw.
						return ((_3D_PARAMETER)iEx.Param);
					}
				}
				return null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ SyncInvert_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public _3D_PARAMETER SyncInvert_3D {
			get
			{
				// Sync invert entry, seeded with CurrentVal 0 and Status 0.
				foreach( CExtraAdjustmentData iEx in m_ExtraAdjCollection ) {
					if( iEx.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_SYNC_INVERT ) {
						return ((_3D_PARAMETER)iEx.Param);
					}
				}
				return null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ SyncDelay_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public _3D_PARAMETER2 SyncDelay_3D {
			get
			{
				// Sync delay is the only 3D entry of type _3D_PARAMETER2. It has MaxVal and MinVal
				// but no CurrentVal.
				foreach( CExtraAdjustmentData iEx in m_ExtraAdjCollection ) {
					if( iEx.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_SYNC_DELAY ) {
						return ((_3D_PARAMETER2)iEx.Param);
					}
				}
				return (_3D_PARAMETER2)null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	明るさ、２ SyncReference_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public _3D_PARAMETER SyncReference_3D {
			get
			{
				// Sync reference entry, found by the same first-match scan.
				foreach( CExtraAdjustmentData iEx in m_ExtraAdjCollection ) {
					if( iEx.Kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_SYNC_REFERENCE ) {
						return ((_3D_PARAMETER)iEx.Param);
					}
				}
				return null;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	WhtBal 明るさ、２(Ｒ) 調整フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjWhtBalBrightnessR_3D {
			get
			{
				// Starts false, so a missing entry or any Status other than 1 yields false. The
				// seeded Status 0 therefore reads as not adjustable.
				bool blretval = false;
				GAIN_INFO2 paGain = WhtBalBrightnessR_3D;
				// The short-circuit && means Status is never read on a null entry.
				if( (paGain != null) && (paGain.Status == 1) ) {
					blretval = true;
				}
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	WhtBal 明るさ、２(Ｇ) 調整フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjWhtBalBrightnessG_3D {
			get
			{
				bool blretval = false;
				// Same test for the green brightness entry: it must be present and have Status
				// exactly 1.
				GAIN_INFO2 paGain = WhtBalBrightnessG_3D;
				if( (paGain != null) && (paGain.Status == 1) ) {
					blretval = true;
				}
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	WhtBal 明るさ、２(Ｂ) 調整フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjWhtBalBrightnessB_3D {
			get
			{
				bool blretval = false;
				// Same test for the blue brightness entry.
				GAIN_INFO2 paGain = WhtBalBrightnessB_3D;
				if( (paGain != null) && (paGain.Status == 1) ) {
					blretval = true;
				}
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	WhtBal コントラスト、２(Ｒ) 調整フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjWhtBalContrastR_3D {
			get
			{
				bool blretval = false;
				// Same test for the red contrast entry.
				GAIN_INFO2 paGain = WhtBalContrastR_3D;
				if( (paGain != null) && (paGain.Status == 1) ) {
					blretval = true;
				}
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	WhtBal コントラスト、２(Ｇ) 調整フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjWhtBalContrastG_3D {
			get
			{
				bool blretval = false;
				// Same test for the green contrast entry.
				GAIN_INFO2 paGain = WhtBalContrastG_3D;
				if( (paGain != null) && (paGain.Status == 1) ) {
					blretval = true;
				}
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	WhtBal コントラスト、２(Ｂ) 調整フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjWhtBalContrastB_3D {
			get
			{
				bool blretval = false;
				// Same test for the blue contrast entry.
				GAIN_INFO2 paGain = WhtBalContrastB_3D;
				if( (paGain != null) && (paGain.Status == 1) ) {
					blretval = true;
				}
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	３Ｄ カラーテンプレート調整フラグ プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjColorTemperature_3D {
			get
			{
				bool blretval = false;
				// True only when the color temperature entry exists with Status 1.
				GAIN_INFO2 paGain = ColorTemperature_3D;
				if( (paGain != null) && (paGain.Status == 1) ) {
					blretval = true;
				}
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	AdjDarkTime_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjDarkTime_3D {
			get
			{
				bool blretval = false;
				// Applies the present-and-Status-1 test to the _3D_PARAMETER's own Status field.
				_3D_PARAMETER paPram = DarkTime_3D;
				if( (paPram != null) && (paPram.Status == 1) )
					blretval = true;
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	３Ｄ 明るさ、２ IsAdjSyncInvert_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjSyncInvert_3D {
			get
			{
				bool blretval = false;
				// The sync invert flag is true only when the entry exists and its Status is 1.
				_3D_PARAMETER paPram = SyncInvert_3D;
				if( (paPram != null) && (paPram.Status == 1) )
					blretval = true;
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	３Ｄ 明るさ、２ IsAdjSyncDelay_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjSyncDelay_3D {
			get
			{
				bool blretval = false;
				// Reads Status from the _3D_PARAMETER2 delay entry under the same rule.
				_3D_PARAMETER2 paPram = SyncDelay_3D;
				if( (paPram != null) && (paPram.Status == 1) ) {
					blretval = true;
				}
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	３Ｄ 明るさ、２ IsAdjSyncReference_3D プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01026>
		//////////////////////////////////////////////////////////////////////
		public bool IsAdjSyncReference_3D {
			get
			{
				bool blretval = false;
				// The sync reference flag follows the same rule. It is the last of the eleven
				// adjustability flags.
				_3D_PARAMETER paPram = SyncReference_3D;
				if( (paPram != null) && (paPram.Status == 1) ) {
					blretval = true;
				}
				return blretval;
			}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ選択プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-R-01005>
		//////////////////////////////////////////////////////////////////////
		public int LampSelect {
			get{ return m_LampSelect; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ交換モード プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01001>
		//////////////////////////////////////////////////////////////////////
		public int LampIntervalMode {
			// Reads 8 on a new record, while selection, time and day read 0.
			get{ return m_LampIntervalMode; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ動作時間設定プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01001>
		//////////////////////////////////////////////////////////////////////
		public int LampSwitchingTime {
			get{ return m_LampSwitchingTime; }
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	ランプ動作日設定プロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01001>
		//////////////////////////////////////////////////////////////////////
		public int LampSwitchingDay {
			get{ return m_LampSwitchingDay; }
		}


		//////////////////////////////////////////////////////////////////////
		/// @brief	台形補正ＨプロパティＨ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01008>
		//////////////////////////////////////////////////////////////////////
		public GAIN_INFO2 KeystoneH {
			// Seeded with Id 21 and SubCat 0. KeystoneV uses Id 21 with SubCat 1.
			get{ return m_KeystoneH;}
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	台形補正Ｖプロパティ
		/// 
		/// @date	2007.9.28	作成 新規<D-M-01008>
		//////////////////////////////////////////////////////////////////////
		public GAIN_INFO2 KeystoneV {
			get{ return m_KeystoneV;}
		}

		
		#endregion Public methods

		#region Constructor	// --------------------------------------------------
		//////////////////////////////////////////////////////////////////////
		/// @brief	コンストラクタ
		/// 
		/// @date	2007.9.26	作成 新規
		//////////////////////////////////////////////////////////////////////
		public CProjectorData( int intID )
		{
			// Stores the ID first. The parameterless constructor leaves m_DataID at 0.
			m_DataID = intID;

			// Reference fields are null on a fresh object, so these checks always succeed here and
			// every instance gets its own lists.
			if( m_GroupList == null ) {
				m_GroupList = new SortedList();
			}

			if( m_GainCollection == null ) {
				// Seeds one entry per gain ID, six in all, each with sub-category
				// GSUB_VOLUME_VOLUME. Without them, every gain property would fall back to 0.
				m_GainCollection = new ArrayList();

				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_BRIGHTNESS, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_CONTRAST, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_COLOR, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_HUE, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_SHARPNESS, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_VOLUME, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
			}
			if( m_ExtraAdjCollection == null ) {
				// Seeds eleven entries in Kind order. Six white-balance GAIN_INFO2 entries (Id 20,
				// SubCat 0 to 5) come first, then color temperature (Id 19), then four 3D
				// parameters.
				m_ExtraAdjCollection = new ArrayList();

				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_BRIGHTNESS_R, Param = new GAIN_INFO2 { Id = 20, SubCat = 0, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_BRIGHTNESS_G, Param = new GAIN_INFO2 { Id = 20, SubCat = 1, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_BRIGHTNESS_B, Param = new GAIN_INFO2 { Id = 20, SubCat = 2, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_CONTRAST_R, Param = new GAIN_INFO2 { Id = 20, SubCat = 3, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_CONTRAST_G, Param = new GAIN_INFO2 { Id = 20, SubCat = 4, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_CONTRAST_B, Param = new GAIN_INFO2 { Id = 20, SubCat = 5, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_COLOR_TEMPERATURE, Param = new GAIN_INFO2 { Id = 19, SubCat = 0, Status = 0, MaxVal = 0, MinVal = 0 } } );
				// Dark time is the only seeded entry whose current value is not 0; it starts at 2.
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_DARK_TIME, Param = new _3D_PARAMETER { Id = _3D_PARAM_ID.DARK_TIME, CurrentVal = 2, Status = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_SYNC_INVERT, Param = new _3D_PARAMETER { Id = _3D_PARAM_ID.SYNC_INVERT, CurrentVal = 0, Status = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_SYNC_DELAY, Param = new _3D_PARAMETER2 { Id = _3D_PARAM_ID.SYNC_DELAY, MaxVal = 0, MinVal = 0, Status = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_SYNC_REFERENCE, Param = new _3D_PARAMETER { Id = _3D_PARAM_ID.SYNC_REFERENCE, CurrentVal = 0, Status = 0 } } );
			}
		
			// Zeroes the ten error words and the lamp and filter flags, so a new record reports no
			// error.
			m_lngErrorSts				= 0;
			m_srtDmdErrorSts			= 0;
			m_bytSwErrorSts				= 0;
			m_bytPcErrorSts				= 0;
			m_lngOtherErrorSts			= 0;
			m_lngErrorStsCurrent		= 0;
			m_srtDmdErrorStsCurrent		= 0;
			m_bytSwErrorStsCurrent		= 0;
			m_bytPcErrorStsCurrent		= 0;
			m_lngOtherErrorStsCurrent	= 0;
			m_LampFilterTimeErrorStatusCurrent = (int)LAMP_FILTER_ERROR.LFE_NOERROR;

			m_blnFreezed				= false;
			// New records start included and not frozen.
			m_blCheckEnabled			= true;

			m_blGroupListChanged		= false;
			m_blnRunningStateAvailable	= false;

			// Fixed defaults for the connection name, the port string and the setting name.
			// CopyConnection replaces them with the source record's values.
			m_ConnectName				= "192.168.0.10";
			m_ConnectNumber				= "7142";
			m_ConnectType				= default( PelviNex.DeviceType );
			m_LanType					= TYPE_LAN.IP;
			m_SettingName				= "Setting1";
	
			// Lamp mode and lens cover start at their INVALID members.
			m_LampMode					= LAMP_MODE.LM_INVALID;
			m_LensCoverState			= LENSCOVER_STATE.LCS_INVALID;

			m_LampSelect				= 0;
			// The interval mode starts at 8, and the other switching values at 0.
			m_LampIntervalMode			= 8;
			m_LampSwitchingTime			= 0;
			m_LampSwitchingDay			= 0;

			//--- 台形補正Ｈ情報 ---
			m_KeystoneH					= new GAIN_INFO2 { Id = 21, SubCat = 0, Status = 0, MaxVal = 0, MinVal = 0 };

			//--- 台形補正Ｖ情報 ---
			m_KeystoneV					= new GAIN_INFO2 { Id = 21, SubCat = 1, Status = 0, MaxVal = 0, MinVal = 0 };

			// DEBUG is defined at the top of this file, so this trace call is compiled in for
			// every build configuration.
			Debug.Print( "CProjectorData::CProjectorData()" );

		}
		//////////////////////////////////////////////////////////////////////
		/// @brief	コンストラクタ
		/// 
		/// @date	2007.9.26	作成 新規
		//////////////////////////////////////////////////////////////////////
		public CProjectorData()
		{
			// Repeats the int constructor's setup but does not assign m_DataID, so DataID reads 0
			// and ProjectorIDString reads "0".
			if( m_GroupList == null ) {
				m_GroupList = new SortedList();
			}

			if( m_GainCollection == null ) {
				// The same six gain entries as the int constructor, so gain lookups behave
				// identically on records from either constructor.
				m_GainCollection = new ArrayList();

				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_BRIGHTNESS, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_CONTRAST, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_COLOR, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_HUE, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_SHARPNESS, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
				m_GainCollection.Add( new GAIN_INFO { ID = GAIN_ID.GID_VOLUME, SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME } );
			}
			if( m_ExtraAdjCollection == null ) {
				// The same eleven extended entries, in the same order and with the same seed
				// values.
				m_ExtraAdjCollection = new ArrayList();

				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_BRIGHTNESS_R, Param = new GAIN_INFO2 { Id = 20, SubCat = 0, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_BRIGHTNESS_G, Param = new GAIN_INFO2 { Id = 20, SubCat = 1, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_BRIGHTNESS_B, Param = new GAIN_INFO2 { Id = 20, SubCat = 2, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_CONTRAST_R, Param = new GAIN_INFO2 { Id = 20, SubCat = 3, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_CONTRAST_G, Param = new GAIN_INFO2 { Id = 20, SubCat = 4, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_CONTRAST_B, Param = new GAIN_INFO2 { Id = 20, SubCat = 5, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_COLOR_TEMPERATURE, Param = new GAIN_INFO2 { Id = 19, SubCat = 0, Status = 0, MaxVal = 0, MinVal = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_DARK_TIME, Param = new _3D_PARAMETER { Id = _3D_PARAM_ID.DARK_TIME, CurrentVal = 2, Status = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_SYNC_INVERT, Param = new _3D_PARAMETER { Id = _3D_PARAM_ID.SYNC_INVERT, CurrentVal = 0, Status = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_SYNC_DELAY, Param = new _3D_PARAMETER2 { Id = _3D_PARAM_ID.SYNC_DELAY, MaxVal = 0, MinVal = 0, Status = 0 } } );
				m_ExtraAdjCollection.Add( new CExtraAdjustmentData { Kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_3D_SYNC_REFERENCE, Param = new _3D_PARAMETER { Id = _3D_PARAM_ID.SYNC_REFERENCE, CurrentVal = 0, Status = 0 } } );
			}
		
			// Zeroes every error word, as the int constructor does.
			m_lngErrorSts				= 0;
			m_srtDmdErrorSts			= 0;
			m_bytSwErrorSts				= 0;
			m_bytPcErrorSts				= 0;
			m_lngOtherErrorSts			= 0;
			m_lngErrorStsCurrent		= 0;
			m_srtDmdErrorStsCurrent		= 0;
			m_bytSwErrorStsCurrent		= 0;
			m_bytPcErrorStsCurrent		= 0;
			m_lngOtherErrorStsCurrent	= 0;
			m_LampFilterTimeErrorStatusCurrent = (int)LAMP_FILTER_ERROR.LFE_NOERROR;

			m_blnFreezed				= false;
			// Check flag true and freeze flag false, as in the int constructor.
			m_blCheckEnabled			= true;

			m_blGroupListChanged		= false;
			m_blnRunningStateAvailable	= false;

			// Same fixed connection defaults as the int constructor.
			m_ConnectName				= "192.168.0.10";
			m_ConnectNumber				= "7142";
			m_ConnectType				= default( PelviNex.DeviceType );
			m_LanType					= TYPE_LAN.IP;
			m_SettingName				= "Setting1";
	
			// Lamp mode and lens cover start INVALID here as well.
			m_LampMode					= LAMP_MODE.LM_INVALID;
			m_LensCoverState			= LENSCOVER_STATE.LCS_INVALID;

			m_LampSelect				= 0;
			// Lamp interval mode 8, with the other switching values at 0.
			m_LampIntervalMode			= 8;
			m_LampSwitchingTime			= 0;
			m_LampSwitchingDay			= 0;

			//--- 台形補正Ｈ情報 ---
			m_KeystoneH					= new GAIN_INFO2 { Id = 21, SubCat = 0, Status = 0, MaxVal = 0, MinVal = 0 };

			//--- 台形補正Ｖ情報 ---
			m_KeystoneV					= new GAIN_INFO2 { Id = 21, SubCat = 1, Status = 0, MaxVal = 0, MinVal = 0 };

			// Prints the same trace text as the int constructor, so the two constructors cannot be
			// told apart in the log.
			Debug.Print( "CProjectorData::CProjectorData()" );

		}
		#endregion	// Constructor
		

		#region Public Method	// --------------------------------------------------
		//////////////////////////////////////////////////////////////////////
		/// @brief	Connectionをコピーするやつ
		/// 
		/// @date	2007.9.27	作成 新規行10000(行10223よりの移管・修正)
		//////////////////////////////////////////////////////////////////////
		public CProjectorData CopyConnection()
		{
			// Created through the int constructor, so the copy has its own fresh gain, extended
			// and group lists and the same DataID.
			CProjectorData PjData = new CProjectorData( this.m_DataID );

			// Only the connection type, LAN type, name, port, comment and setting name are copied.
			// Model, status, lamp and MAC data keep constructor defaults.
			PjData.m_ConnectType	= this.m_ConnectType;
			PjData.m_LanType		= this.m_LanType;
			PjData.m_ConnectName	= this.m_ConnectName;
			PjData.m_ConnectNumber	= this.m_ConnectNumber;
			PjData.m_Comment		= this.m_Comment;
			PjData.m_SettingName	= this.m_SettingName;

			// When the source has no section name, the copy keeps null and a SectionNum of 0.
			if( this.m_SectionName != null ) {
				PjData.m_SectionName = this.m_SectionName;
				// Re-parses the number using the setter's rule, the digits after the first eight
				// characters. A short or non-numeric name throws here as well.
				PjData.m_SectionNum = Int32.Parse( this.m_SectionName.Substring( 8 ) );
			}
			return PjData;
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	設定名・コメントの一致チェック
		/// 
		/// @date	2007.9.27	作成 新規行10000(行10260よりの移管・修正)
		//////////////////////////////////////////////////////////////////////
		public bool f_IsOtherSettingCompare( CProjectorData data )
		{
			bool blReturn;
			// Starts true and can only become false, so the result is true only when both the
			// setting names and the comments match.
			blReturn = true;

			// The string != operator compares contents ordinally. null equals null, but null does
			// not equal "". A null data argument throws NullReferenceException here.
			if( this.m_SettingName != data.m_SettingName ) {
				blReturn = false;
			}

			// Both comparisons always run, with no early return.
			if( this.m_Comment != data.m_Comment ) {
				blReturn = false;
			}

			return blReturn;
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	IPアドレス形式チェック
		/// 
		/// @date	2007.9.27	作成 新規行10000(行10356よりの移管・修正)
		//////////////////////////////////////////////////////////////////////
		public static bool f_IPAdrrCheck( string ipaddr, TYPE_LAN CheckMode )
		{
			int cntByte;
			bool blReturn = false;
			// The character filter runs first, so each part below contains only digits. Parsing
			// can then fail only on an empty part or an overflowing digit run.
			if( !f_SDecCheck( ipaddr, CheckMode ) ) {
				return false;
			}

			// Keeps the text before the first '/', so whatever follows the slash is not checked.
			string[] ipmask = ipaddr.Split( new Char[]{'/'} );
			// Then keeps the text before the first '-', so only the start of a range is checked.
			ipmask = ipmask[0].Split( new Char[]{'-'} );
			string[] ip_byte=ipmask[0].Split( new Char[]{'.'} );	//	ip_byte : 0～255 OR 0 <= ip_byte <= 255 を満たす文字列が ip_byte.Length == 4

			// Exactly four dot-separated parts are required. A trailing dot produces five parts
			// and fails, and two adjacent dots leave an empty part that fails to parse.
			if( ip_byte.Length != 4 ) return false;

			for( cntByte=0; cntByte<4; cntByte++ ) {
				int val;
				try {
					val = Int32.Parse( ip_byte[cntByte] );
				} catch{
					// A parse failure returns false instead of propagating the exception.
					return blReturn;
				}
				if( cntByte == 0 ) {
					// The first part must be 1 to 223, so both 0 and 224 fail.
					if(!( (val >= 1) && (val <= 223) )){
						return blReturn;
					}
				}else if( cntByte == 3 ) {
					// The last part may be 0 only in NETWORK mode and never 255. A last part of 0
					// fails in IP mode but passes in NETWORK mode, while 255 fails everywhere.
					if( (val < (CheckMode == TYPE_LAN.NETWORK ? 0 : 1)) || (val > 254) ) {
						return blReturn;
					}
				}
				// The middle two parts only need to fall within 0 to 255, so 300 there fails.
				if( (val < 0) || (val > 255) ) {
					return blReturn;
				}
			}
			// Reached only when all four parts pass.
			return true;
		}
		#endregion	// ------ ***** ------

		#region Private Method	// --------------------------------------------------
		//////////////////////////////////////////////////////////////////////
		/// @brief	使用可能文字チェック
		/// 
		/// @date	2007.9.27	作成 新規行10000(行10330よりの移管・修正)
		//////////////////////////////////////////////////////////////////////
		protected static bool f_SDecCheck( string sdec, TYPE_LAN CheckMode )
		{
			int i;
			// Stays false until some character is accepted, so an empty string returns false.
			bool blReturn = false;

			// A null argument throws NullReferenceException here.
			int len = sdec.Length;
			int cntchar;

			for( i= 0; i<len; i++ ) {
				// The char widens to int to match the int-cast cases below.
				cntchar = sdec[i];
				switch( cntchar )
				{
				// A dot is accepted in every mode.
				case (int)'.':
					blReturn = true;
					break;
				case (int)'-':
					// A hyphen returns false unless the mode is RANGE. The same text passes in
					// RANGE and fails in IP or NETWORK.
					if( CheckMode != TYPE_LAN.RANGE ) {
						return false;
					}
					blReturn = true;
					break;
				case (int)'/':
					// A slash returns false unless the mode is NETWORK.
					if( CheckMode != TYPE_LAN.NETWORK ) {
						return false;
					}
					blReturn = true;
					break;
				// Only ASCII digits 0 to 9 are accepted. Other Unicode digits fall through to the
				// default case.
				case (int)'0':
				case (int)'1':
				case (int)'2':
				case (int)'3':
				case (int)'4':
				case (int)'5':
				case (int)'6':
				case (int)'7':
				case (int)'8':
				case (int)'9':
					blReturn = true;
					break;
				default:
					// Any other character, including letters and spaces, rejects the whole string.
					// So in HOST mode a name containing letters returns false.
					return false;
				}
			}
			// True only when the string is non-empty and every character was accepted for the
			// given mode.
			return blReturn;
		}
		#endregion	// ------ ***** ------
	}
}
