/*
 * Holds one projector model's capability profile: a set of per-command enable flags, a list of
 * input terminals, an optional list of ecological marks and an image path, all read from an INI
 * file through CIniFileAccess. f_LoadProfile packs a 6- or 8-digit hex model code into an int with
 * f_IsEffectMdlCode. It looks that code up in the Models section to get a section-name prefix,
 * then reads the prefixed Functions, InputTerminal, EcologicalMark and Image sections in that
 * order. If the lookup succeeds but a later step fails, f_SetDefault clears the flags and lists
 * again. The constructors without an INI file instead fill a dummy profile from the
 * PROFILE_DEFAULT_* constants and from default terminal names in the Profile resources. In
 * single-profile mode each terminal name holds one comma-separated entry per language, and only
 * the entry for the chosen language is kept.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PJData
{
    using System.Runtime.InteropServices;
    using CommonLib;
    using CultureLib;
    using IniFile;

    /// <summary>
    /// CProfile クラスは、プロファイル情報を保持する機能を提供し、そのプロファイル情報を利用した機能を提供します。
    /// </summary>
    public class CProfile : IDisposable
    {
        #region 定数

        /// <summary>
        /// 言語を表す定数です。
        /// </summary>
        public enum PROFILE_LANGUAGE_CODE
        {
            /// <summary>"英語" </summary>
            PLC_ENGLISH = 0,
            /// <summary>"日本語" </summary>
            PLC_JAPANESE,
            /// <summary>"中国語" </summary>
            PLC_CHINESE,
            /// <summary>"ドイツ語" </summary>
            PLC_GERMAN,
            /// <summary>"フランス語" </summary>
            PLC_FRENCH,
            /// <summary>"イタリア語" </summary>
            PLC_ITALIAN,
            /// <summary>"スペイン語" </summary>
            PLC_SPANISH,
            /// <summary>"スウェーデン語" </summary>
            PLC_SWEDISH,
            /// <summary>"フィンランド語" </summary>
            PLC_FINNISH,
            /// <summary>"ノルウェー語" </summary>
            PLC_NORWEGIAN,
            /// <summary>"オランダ語" </summary>
            PLC_DUTCH,
            /// <summary>"トルコ語" </summary>
            PLC_TURKISH,
            /// <summary>"ポーランド語" </summary>
            PLC_POLISH,
            /// <summary>"ロシア語" </summary>
            PLC_RUSSIAN,
            /// <summary>"ギリシア語" </summary>
            PLC_GREEK,
            /// <summary>"韓国語" </summary>
            PLC_KOREAN,
            /// <summary>"ハンガリー語" </summary>
            PLC_HUNGARIAN,
            /// <summary>"ポルトガル語" </summary>
            PLC_PORTUGUESE,
            /// <summary>"チェコ語" </summary>
            PLC_CZECH,
            /// <summary>"アラビア語" </summary>
            PLC_ARABIC,
            /// <summary>"デンマーク語" </summary>
            PLC_DANISH,
        }

        /// <summary>
        /// プロファイル情報を保持するファイル上の文字列を表す定数です。
        /// </summary>
        /// <remarks>
        /// 各機種のプロファイルを指定します。プロファイル情報を保持している iniファイルのセクション名です。</remarks>
        public const string HEAD_SECTION = "Header Info";
        /// <summary>
        /// 機種セクションを表す文字列定数です。
        /// </summary>
        public const string MODELS_SECTION = "Models";
        /// <summary>
        /// 機能セクションを表す文字列定数です。
        /// </summary>
        public const string FUNC_SECTION = "Functions";
        /// <summary>
        /// 入力端子セクションを表す文字列定数です。
        /// </summary>
        public const string TERM_SECTION = "InputTerminal";
        /// <summary>
        /// エコロジカルマークセクションを表す文字列定数です。
        /// </summary>
        public const string ECO_SECTION = "EcologicalMark";
        /// <summary>
        /// 画像セクションを表す文字列定数です。
        /// </summary>
        public const string IMAGE_SECTION = "Image";
        /// <summary>
        /// ダミープロファイルコードの値を保持する定数です。
        /// </summary>
        public const int    DUMMY_PROFILECODE   = -1;

        #region プロファイルキー
        /// <summary>プロジェクター名要求拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQPROJECTORNAME							="FALSE";	
        /// <summary>プロジェクター名設定拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETPROJECTORNAME							="FALSE";	
        /// <summary>ランプ時間要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQREMAININGLAMPTIME						="TRUE";	
        /// <summary>ランプ2時間要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQREMAININGLAMP2TIME						="FALSE";	
        /// <summary>フィルター使用要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQREMAININGFILTERUSAGE						="TRUE";	
        /// <summary>入力端子要求拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQINPUTTERMINAL							="TRUE";	
        /// <summary>入力端子設定拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETINPUTTERMINAL							="TRUE";	
        /// <summary>備考要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQREMARK									="TRUE";	
        /// <summary>電源ステータス要求拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQPOWERSTS									="TRUE";	
        /// <summary>電源ＯＮ設定時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETPOWERON									="TRUE";	
        /// <summary>電源ＯＦＦ設定時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETPOWEROFF									="TRUE";	
        /// <summary>画映要求拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQPICMUTESTS								="TRUE";	
        /// <summary>映像画面ミュート設定時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETPICMUTEON								="TRUE";	
        /// <summary>映像画面ミュート解除時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETPICMUTEOFF								="TRUE";	
        /// <summary>音声要求拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQSNDMUTESTS								="TRUE";	
        /// <summary>映像音声ミュート設定時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETSNDMUTEON								="TRUE";	
        /// <summary>映像音声ミュート解除時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETSNDMUTEOFF								="TRUE";	
        /// <summary>OSD要求拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQOSDMUTESTS								="TRUE";	
        /// <summary>OSD表示設定時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETOSDMUTEON								="TRUE";	
        /// <summary>OSD非表示設定時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETOSDMUTEOFF								="TRUE";	
        /// <summary>入力端子名称要求拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQSOURCENAME								="FALSE";	
        /// <summary>水平信号周波数要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQHORIZONTALFREQUENCY						="FALSE";	
        /// <summary>垂直信号周波数要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQVERTICALFREQUENCY						="FALSE";	
        /// <summary>シンク極性要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQSYNCPOLARITY								="FALSE";	
        /// <summary>画質要求拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQGAINPICTURE								="TRUE";	
        /// <summary>画質設定拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETGAINPICTURE								="TRUE";	
        /// <summary>音量要求拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQGAINVOLUME								="TRUE";	
        /// <summary>音量設定拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETGAINVOLUME								="TRUE";	
        /// <summary>静止画設定拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_SETFREEZESUPPORTED							="TRUE";	
        /// <summary>メーカー名付き機種名ロングリード要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQLONGMODELNAME							="FALSE";	
        /// <summary>LANポートMACアドレス要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQMACADDRESS								="TRUE";	
        /// <summary>ランプモード要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_REQLAMPMODE									="TRUE";	
        /// <summary>エコモード複数モードキーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_USEMULTIPLEECOMODE							="FALSE";	
        /// <summary>レンズカバー状態要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_CHKLENSCOVERSTS                             ="FALSE";
        /// <summary>LANポート2 MACアドレス要求時NACKが返される機種のキーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_ISERRORNACKOFMAC2							="TRUE";	
        /// <summary>拡張機能で、プロジェクター名を使用するかどうかのキーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_USENEWCOMMANDPROJECTORNAME                  ="TRUE"  ;
        /// <summary>拡張機能で、残り時間を使用するかどうかのキーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_USENEWCOMMANDREQREMAININGLAMPTIME          ="TRUE"  ;
        /// <summary>プロジェクター名が定義されていない場合での、拡張機能で、プロジェクター名を使用するかどうかのキーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_UNDEFINED_USENEWCOMMANDPROJECTORNAME                ="FALSE"  ;
        /// <summary>ランプ時間未定義時での、拡張機能で、ランプ時間を使用するかどうかのキーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_UNDEFINED_USENEWCOMMANDREQREMAININGLAMPTIME        ="FALSE"  ;
        /// <summary>3D映像調整拡張機能有効性キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_3DADJUSTMENT        					="FALSE";	
		/// <summary>同時LANポートMACアドレス要求時有効性キーのデフォルト値を保持する文字列定数です。 </summary>
		public const string PROFILE_DEFAULT_REQMACADDRESS3                          = "FALSE"  ;
		/// <summary>レーザー光照射インジケータの表記有効性キーのデフォルト値を保持する文字列定数です。 </summary>
		public const string PROFILE_DEFAULT_LASERBEAM        						= "FALSE"  ;
        /// <summary>エコモード範囲チェック有無キーのデフォルト値を保持する文字列定数です。 </summary>
        public const string PROFILE_DEFAULT_ECOMODEVALUERANGECHECK 					= "TRUE"  ;
        #endregion

        #endregion

        #region 変数

        /// <summary>CResourceAccess クラスを保持します。</summary>
        /// <remarks>プロファイルリソースファイルの識別子名に「Profile」を指定して、リソースアクセス機能の初期化を行います。</remarks>
        protected CResourceAccess m_Resources;
        /// <summary>CIniFileAccess クラスを保持します。</summary>
        protected CIniFileAccess m_IniFileAccess;

        /// <summary>CProfile オブジェクトがダミー情報を保持しているかどうかを保持します。</summary>
        protected bool m_blnDummyProfile;

        /// <summary>プロジェクター名要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqProjectorName;
        /// <summary>プロジェクター名設定時有効性フラグを保持します。</summary>
        protected bool m_blnSetProjectorName;
        /// <summary>ランプ時間要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqRemainingLampTime;
        /// <summary>ランプ２時間要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqRemainingLamp2Time;
        /// <summary>フィルター使用時間要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqRemainingFilterUsage;
        /// <summary>入力端子要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqInputTerminal;
        /// <summary>入力端子設定時有効性フラグを保持します。</summary>
        protected bool m_blnSetInputTerminal;
        /// <summary>備考欄要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqRemark;
        /// <summary>電源ステータス要求有効性フラグを保持します。</summary>
        protected bool m_blnReqPowerSts;
        /// <summary>電源ＯＮ設定時有効性フラグを保持します。</summary>
        protected bool m_blnSetPowerOn;
        /// <summary>電源ＯＦＦ設定時有効性フラグを保持します。</summary>
        protected bool m_blnSetPowerOff;
        /// <summary>画映要求有効性フラグを保持します。</summary>
        protected bool m_blnReqPicMuteSts;
        /// <summary>画映ＯＮ設定時有効性フラグを保持します。</summary>
        protected bool m_blnSetPicMuteOn;
        /// <summary>画映ＯＮ解除時有効性フラグを保持します。</summary>
        protected bool m_blnSetPicMuteOff;
        /// <summary>音声要求有効性フラグを保持します。</summary>
        protected bool m_blnReqSndMuteSts;
        /// <summary>音声ＯＦＦ設定時有効性フラグを保持します。</summary>
        protected bool m_blnSetSndMuteOn;
        /// <summary>音声ＯＮ解除時有効性フラグを保持します。</summary>
        protected bool m_blnSetSndMuteOff;
        /// <summary>OSD要求有効性フラグを保持します。</summary>
        protected bool m_blnReqOsdMuteSts;
        /// <summary>OSD表示ＯＮ設定時有効性フラグを保持します。</summary>
        protected bool m_blnSetOsdMuteOn;
        /// <summary>OSD非表示ＯＦＦ解除時有効性フラグを保持します。</summary>
        protected bool m_blnSetOsdMuteOff;
        /// <summary>入力端子名称要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqSourceName;
        /// <summary>水平信号周波数要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqHFrequency;
        /// <summary>垂直信号周波数要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqVFrequency;
        /// <summary>シンク極性要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqSyncPolarity;
        /// <summary>画質要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqGainPicture;
        /// <summary>画質設定時有効性フラグを保持します。</summary>
        protected bool m_blnSetGainPicture;
        /// <summary>音量要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqGainVolume;
        /// <summary>音量設定時有効性フラグを保持します。</summary>
        protected bool m_blnSetGainVolume;
        /// <summary>静止画設定時有効性フラグを保持します。</summary>
        protected int m_intFreezeSupported;
        /// <summary>メーカー名付き機種名ロングリード要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqLongModelName;
        /// <summary>同時LANポートMACアドレス要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqMACAddress;
		/// <summary>LANポート2 MACアドレス要求時有効性フラグを保持します。</summary>
		protected bool m_blnReqMACAddress3;
        /// <summary>ランプモード要求時有効性フラグを保持します。</summary>
        protected bool m_blnReqLampMode;
		/// <summary>レンズカバー状態要求時有効性フラグを保持します。</summary>
		protected bool m_blnChkLensCoverSts;
        /// <summary>複数エコモードを使用します。</summary>
        protected bool m_blnUseMultipleEcoMode;
        /// <summary>エコロジカルマーク有効性フラグを保持します。</summary>
        protected bool m_blnUseEcoLite;
        /// <summary>LANポート2 MACアドレス要求時NACKが返される機種の有効性フラグを保持します。</summary>
        protected bool m_blnIsErrorNackOfMAC2;
        /// <summary>拡張機能で、プロジェクター名を使用するかどうかのフラグを保持します。</summary>
        protected bool m_blnUseNewCommandProjectorName;
        /// <summary>拡張機能で、残り時間を使用するかどうかのフラグを保持します。</summary>
        protected bool m_blnUseNewCommandReqRemainingLampTime;
        /// <summary>画像ファイルのパスを保持します。</summary>
        protected string m_strModelImage;
        /// <summary>3D映像調整拡張機能有効性フラグを保持します。</summary>
        protected bool m_bln3DAdjustment;
		/// <summary>レーザー光照射インジケータの表記有効性フラグを保持します。</summary>
		protected bool m_blnLaserBeam;
        /// <summary>エコモード範囲チェック有無フラグを保持します。</summary>
        protected bool m_blnEcoModeValueRangeCheck;

        /// <summary>入力端子のエントリー数を保持します。</summary>
        protected int                   m_intTerminalCount;
        /// <summary>入力端子の一覧を保持します。</summary>
        protected CInputTerminalList    m_itTerminals;

        /// <summary>エコロジカルマークのエントリー数を保持します。</summary>
        protected int                   m_intEcoCount;
        /// <summary>エコロジカルマークの一覧を保持します。</summary>
        protected CInputTerminalList    m_itEcoMarks;

        /// <summary>現在の機種の「機種コード」の長さを保持します。</summary>
        protected int m_intModelCodeLen;
        /// <summary>現在の機種の「機種コード」を保持します。</summary>
        protected int m_lngModelCode;
        /// <summary>CProfile クラスを単一プロファイル定義のためだけに使用しているかどうかを保持します。</summary>
        protected bool m_blnSingleProfileMode;

        /// <summary>CProfile クラスで使用するプロファイルの言語です。</summary>
        protected CLanguageCodeTable.LANGUAGE_CODE m_lcLanguageCode;

        #endregion

        #region PublicProperty

        /// <summary>
        /// CProfile オブジェクトがダミー情報を保持しているかどうかを参照する読取り専用プロパティです。
        /// </summary>
        public bool IsDummyProfile
        {
            // Set only by the constructors: true for the two that take no CIniFileAccess and call
            // f_SetDummy, false for the two that do. f_LoadProfile never changes it, whether or
            // not loading succeeds. The U1 marshaling on this and the other bool members makes the
            // value a single byte when it crosses interop.
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnDummyProfile; }
        }
        /// <summary>
        /// プロジェクター名問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqProjectorNameEnabled
        {
            // Like the other capability flags, this comes from f_SetDummy on a dummy object and
            // from the matching key in the Functions section after f_LoadProfile. It is false
            // after f_SetDefault.
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqProjectorName; }
        }
        /// <summary>
        /// プロジェクター名設定コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetProjectorNameEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetProjectorName; }
        }
        /// <summary>
        /// ランプ時間問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqRemainingLampTimeEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqRemainingLampTime; }
        }
        /// <summary>
        /// ランプ２時間問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqRemainingLamp2TimeEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqRemainingLamp2Time; }
        }
        /// <summary>
        /// フィルター使用時間問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqRemainingFilterUsageEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqRemainingFilterUsage; }
        }
        /// <summary>
        /// 入力端子状態問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqInputTerminalEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqInputTerminal; }
        }
        /// <summary>
        /// 入力端子設定コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetInputTerminalEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetInputTerminal; }
        }
        /// <summary>
        /// 備考欄問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqRemarkEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqRemark; }
        }
        /// <summary>
        /// 電源ステータス問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqPowerStsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqPowerSts; }
        }
        /// <summary>
        /// 電源ＯＮ設定コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetPowerOnEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetPowerOn; }
        }
        /// <summary>
        /// 電源ＯＦＦ設定コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetPowerOffEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetPowerOff; }
        }
        /// <summary>
        /// 画映問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqPicMuteStsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqPicMuteSts; }
        }
        /// <summary>
        /// 画映ＯＮ設定コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetPicMuteOnEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetPicMuteOn; }
        }
        /// <summary>
        /// 画映ＯＮ解除コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetPicMuteOffEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetPicMuteOff; }
        }
        /// <summary>
        /// 音声問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqSndMuteStsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqSndMuteSts; }
        }
        /// <summary>
        /// 音声ＯＦＦ設定コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetSndMuteOnEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetSndMuteOn; }
        }
        /// <summary>
        /// 音声ＯＮ解除コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetSndMuteOffEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetSndMuteOff; }
        }
        /// <summary>
        /// OSD問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqOsdMuteStsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqOsdMuteSts; }
        }
        /// <summary>
        /// OSD表示ＯＮ設定コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetOsdMuteOnEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetOsdMuteOn; }
        }
        /// <summary>
        /// OSD非表示ＯＦＦ解除コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetOsdMuteOffEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetOsdMuteOff; }
        }
        /// <summary>
        /// 入力端子名称問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqSourceNameEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqSourceName; }
        }
        /// <summary>
        /// 水平信号周波数問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqHFrequencyEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqHFrequency; }
        }
        /// <summary>
        /// 垂直信号周波数問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqVFrequencyEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqVFrequency; }
        }
        /// <summary>
        /// シンク極性問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqSyncPolarityEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqSyncPolarity; }
        }
        /// <summary>
        /// 画質問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqGainPictureEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqGainPicture; }
        }
        /// <summary>
        /// 画質設定コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetGainPictureEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetGainPicture; }
        }
        /// <summary>
        /// 音量問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqGainVolumeEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqGainVolume; }
        }
        /// <summary>
        /// 音量設定コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool SetGainVolumeEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnSetGainVolume; }
        }
        /// <summary>
        /// 静止画設定コマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public int FreezeSupported
        {
            // An int rather than a bool: f_SetDummy and f_LoadProfileFunction store 1 when the
            // source value is TRUE and 0 otherwise, and f_SetDefault stores 0. The shown code
            // therefore only ever sets 0 or 1.
            get { return m_intFreezeSupported; }
        }
        /// <summary>
        /// メーカー名付き機種名ロングリード問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqLongModelNameEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqLongModelName; }
        }
		/// <summary>
		/// 同時LANポートMACアドレス問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
		/// </summary>
		public bool ReqMACAddressEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqMACAddress; }
		}
		/// <summary>
		/// LANポート2 MACアドレス問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
		/// </summary>
		public bool ReqMACAddress3Enabled
		{
			[return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqMACAddress3; }
		}
        /// <summary>
        /// ランプモード配問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool ReqLampMode
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnReqLampMode; }
        }
		/// <summary>
		/// レンズカバー状態問い合わせコマンドの有効／無効状態を参照する読取り専用プロパティです。
		/// </summary>
		public bool ChkLensCoverSts
		{
			[return: MarshalAs(UnmanagedType.U1)] get { return m_blnChkLensCoverSts; }
		}
        /// <summary>
        /// 複数エコモードを使用するかどうかを参照する読取り専用プロパティです。
        /// </summary>
        public bool UseMultipleEcoMode
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnUseMultipleEcoMode; }
        }
        /// <summary>
        /// エコロジカルマークの有効／無効状態を参照する読取り専用プロパティです。
        /// </summary>
        public bool UseEcoLite
        {
            // Set only by f_LoadProfile: it is true when the EcologicalMark section added at least
            // one entry. Neither f_SetDummy nor f_SetDefault assigns it, so a dummy object reports
            // the field default of false.
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnUseEcoLite; }
        }
        /// <summary>
        /// LANポート2 MACアドレス問い合わせコマンドに対してNACKが返術機種からの問い合わせかどうかを参照する読取り専用プロパティです。
        /// </summary>
        public bool IsErrorNackOfMAC2
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnIsErrorNackOfMAC2; }
        }
        /// <summary>
        /// 拡張機能で、プロジェクター名を使用するかどうかを参照する読取り専用プロパティです。
        /// </summary>
        public bool UseNewCommandProjectorName
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnUseNewCommandProjectorName;}
        }
        /// <summary>
        /// 拡張機能で、残り時間を使用するかどうかを参照する読取り専用プロパティです。
        /// </summary>
        public bool UseNewCommandReqRemainingLampTime
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnUseNewCommandReqRemainingLampTime;}
        }
        /// <summary>
        /// 画像ファイルのパスを参照する読取り専用プロパティです。
        /// </summary>
        public string ModelImage
        {
            // Holds the last value read. f_LoadProfileFunction first sets it from the Functions
            // section's ModelImage key, then f_LoadProfileModelImage overwrites it with the Image
            // section's File key, so the Image section wins even when its File key is empty. On a
            // dummy object neither loader runs and the field stays null.
            get { return m_strModelImage; }
        }
        /// <summary>
        /// 3D映像調整拡張機能有効性フラグを参照する読み取り専用プロパティです。
        /// </summary>
        public bool Adjustment3D
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_bln3DAdjustment; }
        }
		/// <summary>
		/// レーザー光照射インジケータの表記有効性フラグを参照する読み取り専用プロパティです。
		/// </summary>
		public bool IsLaserBeam
		{
			[return: MarshalAs(UnmanagedType.U1)] get { return m_blnLaserBeam; }
		}
        /// <summary>
        /// エコモード範囲チェック有無フラグを参照する読み取り専用プロパティです。
        /// </summary>
        public bool IsEcoModeValueRangeCheck
        {
            // Its reset state differs from the other flags: f_SetDefault sets it to true, and both
            // the dummy and the INI fallback constants are TRUE. After a load it is therefore
            // false only when the INI value is present and is not TRUE.
            [return: MarshalAs(UnmanagedType.U1)] get { return m_blnEcoModeValueRangeCheck;}
        }

        /// <summary>
        /// 入力端子のエントリー数を参照する読取り専用プロパティです。
        /// </summary>
        public int InputTerminalCount
        {
            // Equals the number of entries actually added to Terminals. That is 8 for a dummy
            // profile, the count returned by f_LoadProfileSectionItems after a successful load,
            // and 0 after f_SetDefault.
            get { return m_intTerminalCount; }
        }
        /// <summary>
        /// 入力端子のエントリー内の「CInputTerminalList」オブジェクトを参照する読取り専用プロパティです。
        /// </summary>
        public CInputTerminalList Terminals
        {
            // Returns the held list object itself, not a copy, so a caller's changes affect this
            // profile. The same object is cleared by f_SetDefault and f_SetDummy and disposed by
            // Dispose.
            get { return m_itTerminals; }
        }
        /// <summary>
        /// エコロジカルマークのエントリー数を参照する読取り専用プロパティです。
        /// </summary>
        public int EcoMarkCount
        {
            get { return m_intEcoCount; }
        }
        /// <summary>
        /// エコロジカルマークのエントリー内の「CInputTerminalList」オブジェクトを参照する読取り専用プロパティです。
        /// </summary>
        public CInputTerminalList EcoMarks
        {
            // Filled only by f_LoadProfile, from the EcologicalMark section through the same
            // reader as the terminals. Dummy objects leave it empty with EcoMarkCount 0.
            get { return m_itEcoMarks; }
        }
        /// <summary>
        /// 現在の機種の「機種コード」の長さを参照する読取り専用プロパティです。
        /// </summary>
        public int ModelCodeLen
        {
            // Becomes 6 or 8 as soon as f_IsEffectMdlCode accepts the length, and stays 0 before
            // that. f_SetDefault does not reset it, and a code with a valid length but non-hex
            // digits still updates it before being rejected.
            get { return m_intModelCodeLen; }
        }
        /// <summary>
        /// 現在の機種の「機種コード」を参照する読取り専用プロパティです。
        /// </summary>
        public int ModelCode
        {
            // Packed as model<<24 | type<<16 | year<<8 | base by f_IsEffectMdlCode. It is stored
            // as soon as the code parses, before the Models lookup, so it changes even when
            // f_LoadProfile later returns false. A model byte of 80 hex or above makes the int
            // negative.
            get { return m_lngModelCode; }
        }
        /// <summary>
        /// The model byte of the model code (its first two hex digits).
        /// </summary>
        public byte Model
        {
            // The arithmetic shift copies the sign bit, but the byte cast drops everything above
            // the low eight bits. A negative ModelCode therefore still yields the correct model
            // byte.
            get { return (byte)(m_lngModelCode >> 24); }
        }
        /// <summary>
        /// The type byte of the model code (its third and fourth hex digits).
        /// </summary>
        public byte Type
        {
            // Shifting by 16 leaves the model and type bytes in the low 16 bits, and the cast
            // keeps only the type. For 0x0A1B2CFF that gives 0x1B.
            get { return (byte)(m_lngModelCode >> 16); }
        }
        /// <summary>
        /// 現在の機種の「機種コード」の年度を参照する読取り専用プロパティです。
        /// </summary>
        public byte Year
        {
            // Example: ModelCode 0x0A1B2CFF shifted right by 8 is 0x0A1B2C, whose low byte 0x2C is
            // the year field.
            get { return (byte)(m_lngModelCode >> 8); }
        }
        /// <summary>
        /// 現在の機種の「機種コード」の機種符号を参照する読取り専用プロパティです。
        /// </summary>
        public byte Base
        {
            // The cast alone keeps the low byte. For a six-digit code f_IsEffectMdlCode fills this
            // byte with FF hex, so Base is 0xFF whenever ModelCodeLen is 6.
            get { return (byte)(m_lngModelCode); }
        }
        #endregion //PublicProperty

        #region コンストラクタ・デストラクタ

        /// <summary>CProfile クラスを初期化します。</summary>
        /// <param name="iniFile">使用する CIniFileAccess クラスのオブジェクト</param>
        /// <param name="lcLanguage">使用する言語</param>
        public CProfile(CIniFileAccess iniFile, CLanguageCodeTable.LANGUAGE_CODE lcLanguage)
        {
            // Single-profile mode with a caller-chosen language: when f_LoadProfile runs, names in
            // the terminal and eco sections are split by this language. No flags are read here, so
            // every bool flag stays false and FreezeSupported stays 0 until f_LoadProfile is
            // called.
            this.m_Resources = new CResourceAccess("Profile");
            this.m_itTerminals = new CInputTerminalList();
            this.m_itEcoMarks = new CInputTerminalList();
            this.m_blnSingleProfileMode = true;
            this.m_lcLanguageCode = lcLanguage;
            this.m_IniFileAccess = iniFile;
            this.m_lngModelCode = 0;
            this.m_blnDummyProfile = false;
        }
        /// <summary>CProfile クラスを初期化します。</summary>
        /// <param name="iniFile">使用する CIniFileAccess クラスのオブジェクト</param>
        public CProfile(CIniFileAccess iniFile)
        {
            // Multi-profile mode. The language is fixed to English but has no effect on names,
            // because f_LoadProfileSectionItems keeps the whole comma-separated name string when
            // m_blnSingleProfileMode is false.
            this.m_Resources = new CResourceAccess("Profile");
            this.m_itTerminals = new CInputTerminalList();
            this.m_itEcoMarks = new CInputTerminalList();
            this.m_blnSingleProfileMode = false;
            this.m_lcLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
            this.m_IniFileAccess = iniFile;
            this.m_lngModelCode = 0;
            this.m_blnDummyProfile = false;
        }
        /// <summary>CProfile クラス を初期化します。(IDispatch ベース用)</summary>
        /// <param name="lcLanguage">使用する言語</param>
        public CProfile(CLanguageCodeTable.LANGUAGE_CODE lcLanguage)
        {
            // With no INI file this object serves the dummy profile only. f_LoadProfile needs
            // m_IniFileAccess, so it is meant for objects built by the two constructors that take
            // a CIniFileAccess.
            this.m_Resources = new CResourceAccess("Profile");
            this.m_itTerminals = new CInputTerminalList();
            this.m_itEcoMarks = new CInputTerminalList();
            this.m_blnSingleProfileMode = true;
            this.m_lcLanguageCode = lcLanguage;
            this.m_IniFileAccess = null;
            this.m_lngModelCode = 0;
            this.m_blnDummyProfile = true;

            // Must run after m_Resources and m_itTerminals are created, because f_SetDummy clears
            // that list and refills it with names looked up in the Profile resources.
            f_SetDummy();
        }
        /// <summary>CProfile クラス を初期化します。(IDispatch ベース用)</summary>
        public CProfile()
        {
            // Same as the language constructor but in multi-profile mode with English. The mode
            // flag does not matter for the dummy data, since those terminal names come from
            // resources rather than from comma-separated INI values.
            this.m_Resources = new CResourceAccess("Profile");
            this.m_itTerminals = new CInputTerminalList();
            this.m_itEcoMarks = new CInputTerminalList();
            this.m_blnSingleProfileMode = false;
            this.m_lcLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
            this.m_IniFileAccess = null;
            this.m_lngModelCode = 0;
            this.m_blnDummyProfile = true;

            f_SetDummy();
        }

        /// <summary>
        /// Disposes the terminal list through IDisposable after a null check; Dispose(false) uses
        /// it.
        /// </summary>
        private void f_DisposeTerminals()
        {
            IDisposable disposable = this.m_itTerminals;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        /// <summary>
        /// このクラスのデフォルト初期化を行います。
        /// </summary>
        /// <remarks>
        /// プロファイルの内容のいずれかが無効な場合に、このメソッドを呼び出し、デフォルトのプロファイルを生成することを
        /// 目的としています。 <c>CProfile.f_LoadProfile メソッド</c>から呼ばれています。
        /// </remarks>
        protected void f_SetDefault()
        {
            // Clears the capability flags and empties both lists, so that a failed or partial load
            // does not keep values from a previous model. f_LoadProfile calls it before reading
            // and again on failure after the model lookup. m_blnUseEcoLite, m_strModelImage and
            // the model-code fields are not assigned here.
            this.m_blnReqProjectorName = false;
            this.m_blnSetProjectorName = false;
            this.m_blnReqRemainingLampTime = false;
            this.m_blnReqRemainingLamp2Time = false;
            this.m_blnReqRemainingFilterUsage = false;
            this.m_blnReqInputTerminal = false;
            this.m_blnSetInputTerminal = false;
            this.m_blnReqRemark = false;
            this.m_blnReqPowerSts = false;
            this.m_blnSetPowerOn = false;
            this.m_blnSetPowerOff = false;
            this.m_blnReqPicMuteSts = false;
            this.m_blnSetPicMuteOn = false;
            this.m_blnSetPicMuteOff = false;
            this.m_blnReqSndMuteSts = false;
            this.m_blnSetSndMuteOn = false;
            this.m_blnSetSndMuteOff = false;
            this.m_blnReqOsdMuteSts = false;
            this.m_blnSetOsdMuteOn = false;
            this.m_blnSetOsdMuteOff = false;
            this.m_blnReqSourceName = false;
            this.m_blnReqHFrequency = false;
            this.m_blnReqVFrequency = false;
            this.m_blnReqSyncPolarity = false;
            this.m_blnReqGainPicture = false;
            this.m_blnSetGainPicture = false;
            this.m_blnReqGainVolume = false;
            this.m_blnSetGainVolume = false;
            this.m_intFreezeSupported = 0;
            this.m_blnReqLongModelName = false;
            this.m_blnReqMACAddress = false;
            this.m_blnReqLampMode = false;
            this.m_blnChkLensCoverSts = false;
            this.m_blnUseMultipleEcoMode = false;
            this.m_blnIsErrorNackOfMAC2 = false;
            this.m_blnUseNewCommandProjectorName = false ;
            this.m_blnUseNewCommandReqRemainingLampTime = false ;   
            this.m_intTerminalCount = 0;
            // Clear keeps the same list objects, so references already handed out through
            // Terminals and EcoMarks see the emptied list rather than an old one.
            this.m_itTerminals.Clear();
            this.m_intEcoCount = 0;
            this.m_itEcoMarks.Clear();
            m_bln3DAdjustment = false;
            m_blnReqMACAddress3 = false;
			m_blnLaserBeam = false;
            // This flag goes back to true, not false, matching its TRUE default constant, so range
            // checking stays on after a reset.
            this.m_blnEcoModeValueRangeCheck = true;
        }
        /// <summary>
        /// このクラスをダミー情報で初期化します。
        /// </summary>
        /// <remarks>
        /// 機種情報が取得できない場合に使用する、ダミーのプロファイルを生成します。
        /// </remarks>
        protected void f_SetDummy()
        {
            // Each flag is its PROFILE_DEFAULT_* constant compared with "TRUE" exactly, which is
            // case-sensitive, unlike the INI path that upper-cases first. A constant written as
            // "true" would therefore give false here.
            this.m_blnReqProjectorName = (PROFILE_DEFAULT_REQPROJECTORNAME == "TRUE");
            this.m_blnSetProjectorName = (PROFILE_DEFAULT_SETPROJECTORNAME == "TRUE");
            bool blnEnabled = (PROFILE_DEFAULT_REQREMAININGLAMPTIME == "TRUE");
            this.m_blnReqRemainingLampTime = blnEnabled;
            this.m_blnReqRemainingLamp2Time = (PROFILE_DEFAULT_REQREMAININGLAMP2TIME == "TRUE");
            blnEnabled = (PROFILE_DEFAULT_REQREMAININGFILTERUSAGE == "TRUE");
            this.m_blnReqRemainingFilterUsage = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_REQINPUTTERMINAL == "TRUE");
            this.m_blnReqInputTerminal = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETINPUTTERMINAL == "TRUE");
            this.m_blnSetInputTerminal = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_REQREMARK == "TRUE");
            this.m_blnReqRemark = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_REQPOWERSTS == "TRUE");
            this.m_blnReqPowerSts = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETPOWERON == "TRUE");
            this.m_blnSetPowerOn = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETPOWEROFF == "TRUE");
            this.m_blnSetPowerOff = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_REQPICMUTESTS == "TRUE");
            this.m_blnReqPicMuteSts = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETPICMUTEON == "TRUE");
            this.m_blnSetPicMuteOn = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETPICMUTEOFF == "TRUE");
            this.m_blnSetPicMuteOff = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_REQSNDMUTESTS == "TRUE");
            this.m_blnReqSndMuteSts = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETSNDMUTEON == "TRUE");
            this.m_blnSetSndMuteOn = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETSNDMUTEOFF == "TRUE");
            this.m_blnSetSndMuteOff = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_REQOSDMUTESTS == "TRUE");
            this.m_blnReqOsdMuteSts = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETOSDMUTEON == "TRUE");
            this.m_blnSetOsdMuteOn = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETOSDMUTEOFF == "TRUE");
            this.m_blnSetOsdMuteOff = blnEnabled;
            this.m_blnReqSourceName = (PROFILE_DEFAULT_REQSOURCENAME == "TRUE");
            this.m_blnReqHFrequency = (PROFILE_DEFAULT_REQHORIZONTALFREQUENCY == "TRUE");
            this.m_blnReqVFrequency = (PROFILE_DEFAULT_REQVERTICALFREQUENCY == "TRUE");
            this.m_blnReqSyncPolarity = (PROFILE_DEFAULT_REQSYNCPOLARITY == "TRUE");
            blnEnabled = (PROFILE_DEFAULT_REQGAINPICTURE == "TRUE");
            this.m_blnReqGainPicture = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETGAINPICTURE == "TRUE");
            this.m_blnSetGainPicture = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_REQGAINVOLUME == "TRUE");
            this.m_blnReqGainVolume = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_SETGAINVOLUME == "TRUE");
            this.m_blnSetGainVolume = blnEnabled;
            // Freeze support is stored as 1 or 0 to match the int field behind FreezeSupported.
            int intFreezeSupported = (PROFILE_DEFAULT_SETFREEZESUPPORTED == "TRUE") ? 1 : 0;
            this.m_intFreezeSupported = intFreezeSupported;
            this.m_blnReqLongModelName = (PROFILE_DEFAULT_REQLONGMODELNAME == "TRUE");
            blnEnabled = (PROFILE_DEFAULT_REQMACADDRESS == "TRUE");
            this.m_blnReqMACAddress = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_REQLAMPMODE == "TRUE");
            this.m_blnReqLampMode = blnEnabled;
            this.m_blnChkLensCoverSts = (PROFILE_DEFAULT_CHKLENSCOVERSTS == "TRUE");
            this.m_blnUseMultipleEcoMode = (PROFILE_DEFAULT_USEMULTIPLEECOMODE == "TRUE");
            blnEnabled = (PROFILE_DEFAULT_ISERRORNACKOFMAC2 == "TRUE");
            this.m_blnIsErrorNackOfMAC2 = blnEnabled;
            // The dummy profile takes the DEFAULT constants for the two UseNewCommand flags, which
            // are TRUE. f_LoadProfileFunction instead falls back to the UNDEFINED constants for
            // these keys.
            blnEnabled = (PROFILE_DEFAULT_USENEWCOMMANDPROJECTORNAME == "TRUE");
            this.m_blnUseNewCommandProjectorName = blnEnabled;
            blnEnabled = (PROFILE_DEFAULT_USENEWCOMMANDREQREMAININGLAMPTIME == "TRUE");
            this.m_blnUseNewCommandReqRemainingLampTime = blnEnabled;
            this.m_bln3DAdjustment = (PROFILE_DEFAULT_3DADJUSTMENT == "TRUE");
            this.m_blnReqMACAddress3 = (PROFILE_DEFAULT_REQMACADDRESS3 == "TRUE");
            this.m_blnLaserBeam = (PROFILE_DEFAULT_LASERBEAM == "TRUE");
            this.m_blnEcoModeValueRangeCheck = (PROFILE_DEFAULT_ECOMODEVALUERANGECHECK == "TRUE");
            // The count is set by hand and must stay equal to the number of Add calls below, which
            // is eight. Adding or removing a default terminal means updating both.
            this.m_intTerminalCount = 8;
            this.m_itTerminals.Clear();
            // Each default terminal pairs a code parsed from a two-digit hex string with a display
            // name from the Profile resources. The resource key is built from the same hex digits
            // plus H.
            byte bytCode = Convert.ToByte("01", 16);
            string strName = this.m_Resources.GetString("DefaultInputTerminal01H");
            this.m_itTerminals.Add(bytCode, strName);
            bytCode = Convert.ToByte("02", 16);
            strName = this.m_Resources.GetString("DefaultInputTerminal02H");
            this.m_itTerminals.Add(bytCode, strName);
            bytCode = Convert.ToByte("1A", 16);
            strName = this.m_Resources.GetString("DefaultInputTerminal1AH");
            this.m_itTerminals.Add(bytCode, strName);
            bytCode = Convert.ToByte("06", 16);
            strName = this.m_Resources.GetString("DefaultInputTerminal06H");
            this.m_itTerminals.Add(bytCode, strName);
            bytCode = Convert.ToByte("0B", 16);
            strName = this.m_Resources.GetString("DefaultInputTerminal0BH");
            this.m_itTerminals.Add(bytCode, strName);
            bytCode = Convert.ToByte("12", 16);
            strName = this.m_Resources.GetString("DefaultInputTerminal12H");
            this.m_itTerminals.Add(bytCode, strName);
            bytCode = Convert.ToByte("1F", 16);
            strName = this.m_Resources.GetString("DefaultInputTerminal1FH");
            this.m_itTerminals.Add(bytCode, strName);
            bytCode = Convert.ToByte("20", 16);
            strName = this.m_Resources.GetString("DefaultInputTerminal20H");
            this.m_itTerminals.Add(bytCode, strName);
        }

        #endregion //コンストラクタ

        #region PrivateFunction

        /// <summary>
        /// 機種コードが有効かどうかをチェックするメソッドです。
        /// </summary>
        /// <param name="strMdlCode">機種コードを保持する文字列型</param>
        /// <returns>
        /// 成功した場合は、機種コードを表す整数型を返します。
        /// </returns>
        /// <remarks>
        /// 機種コード長が異常か、数値としての変換に失敗した時は、-1 を返します。
        /// </remarks>
        protected int f_IsEffectMdlCode(string strMdlCode)
        {
            // The model code is read as 2-digit hex fields: model, type, year and an optional
            // base byte. Only lengths of 6 and 8 are accepted.
            int lngLen = strMdlCode.Length;
            // Only lengths 6 and 8 pass; anything else returns -1 before m_intModelCodeLen is
            // touched. A null string throws at Length, since nothing here catches it.
            if (lngLen != 6 && lngLen != 8)
            {
                return -1;
            }
            // Stored before the digits are checked, so a code like "12ZZ56" with a valid length
            // but bad digits still leaves m_intModelCodeLen at 6 even though -1 is returned.
            m_intModelCodeLen = lngLen;

            string sBaseCode, sModelCode, sTypeCode, sYearCode;
            sModelCode = strMdlCode.Substring(0, 2);
            sTypeCode = strMdlCode.Substring(2, 2);
            sYearCode = strMdlCode.Substring(4, 2);
            // A six-digit code gets FF hex as its base byte so that both forms pack into the same
            // 32-bit layout. f_LoadProfile uses m_intModelCodeLen to cut that byte off again when
            // it builds the INI key.
            if (m_intModelCodeLen == 8)
                sBaseCode = strMdlCode.Substring(6, 2);
            else
                sBaseCode = "FF";

            // 16進数から10進数に変換して数値に格納
            int lngModelCode;
            int lngTypeCode;
            int lngYearCode;
            int lngBaseCode;

            try
            {
                // Each two-character field is parsed as unsigned hex and then narrowed to int. Two
                // hex digits never exceed 255, so the narrowing cannot overflow, and a non-hex
                // character throws and is caught below.
                lngModelCode = Convert.ToInt32(Convert.ToUInt32(sModelCode, 16));
                lngTypeCode = Convert.ToInt32(Convert.ToUInt32(sTypeCode, 16));
                lngYearCode = Convert.ToInt32(Convert.ToUInt32(sYearCode, 16));
                lngBaseCode = Convert.ToInt32(Convert.ToUInt32(sBaseCode, 16));
            }
            catch (Exception)
            {
                // -1 equals DUMMY_PROFILECODE, which f_LoadProfile tests to reject the code. The
                // packing below shifts each field into its own byte: "0A1B2C" gives 0x0A, 0x1B,
                // 0x2C plus base 0xFF, i.e. 0x0A1B2CFF. A code whose fields are all FF, such as
                // "FFFFFF", also packs to -1 and is rejected the same way.
                return -1;
            }
            // ロングモデルコード設定処理
            return ((lngModelCode << 8 | lngTypeCode) << 8 | lngYearCode) << 8 | lngBaseCode;
        }

        /// <summary>
        /// プロファイル情報のファンクションセクションの読み込みを行うメソッドです。
        /// </summary>
        /// <param name="strSection">プロファイルセクション名を保持する文字列型</param>
        /// <returns>
        /// プロファイル情報のファンクションセクションの読み込みに成功した場合は TRUE を返します。
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool f_LoadProfileFunction(string strSection)
        {
            // Every key follows one pattern: read with an empty default, substitute the matching
            // constant when the result is empty, then compare the upper-cased value with TRUE. So
            // "true" or "True" enables a flag, while any other text such as "1" or "YES" disables
            // it.
            string sValue = null;

            // ***************************
            // プロジェクター名
            // ***************************
            // プロジェクター名問い合わせコマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqProjectorName", "", ref sValue);
            // The empty string passed as default in the read above is what marks a key as unset,
            // so the constant supplies the value in that case.
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQPROJECTORNAME;
            m_blnReqProjectorName = (sValue.ToUpper() == "TRUE");
            // プロジェクター名設定コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetProjectorName", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETPROJECTORNAME;
            m_blnSetProjectorName = (sValue.ToUpper() == "TRUE");

            // ***************************
            // ランプ時間
            // ***************************
            // ランプ時間要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqRemainingLampTime", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQREMAININGLAMPTIME;
            m_blnReqRemainingLampTime = (sValue.ToUpper() == "TRUE");
            // ランプ２時間要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqRemainingLamp2Time", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQREMAININGLAMP2TIME;
            m_blnReqRemainingLamp2Time = (sValue.ToUpper() == "TRUE");

            // ***************************
            // フィルター使用時間
            // ***************************
            // フィルター使用時間要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqRemainingFilterUsage", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQREMAININGFILTERUSAGE;
            m_blnReqRemainingFilterUsage = (sValue.ToUpper() == "TRUE");

            // ***************************
            // 入力端子
            // ***************************
            // 入力端子要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqInputTerminal", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQINPUTTERMINAL;
            m_blnReqInputTerminal = (sValue.ToUpper() == "TRUE");
            // 入力端子設定コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetInputTerminal", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETINPUTTERMINAL;
            m_blnSetInputTerminal = (sValue.ToUpper() == "TRUE");

            // ***************************
            // 備考欄
            // ***************************
            // 備考欄要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqRemark", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQREMARK;
            m_blnReqRemark = (sValue.ToUpper() == "TRUE");

            // ***************************
            // ダイレクトパワーオンオフ
            // ***************************
            // 電源ステータス要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqPowerSts", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQPOWERSTS;
            m_blnReqPowerSts = (sValue.ToUpper() == "TRUE");
            // 電源ＯＮ設定コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetPowerOn", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETPOWERON;
            m_blnSetPowerOn = (sValue.ToUpper() == "TRUE");
            // 電源ＯＦＦ設定コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetPowerOff", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETPOWEROFF;
            m_blnSetPowerOff = (sValue.ToUpper() == "TRUE");

            // ***************************
            // 画面音声ミュート
            // ***************************
            // 画映要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqPicMuteSts", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQPICMUTESTS;
            m_blnReqPicMuteSts = (sValue.ToUpper() == "TRUE");
            // 画映ＯＮ設定コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetPicMuteOn", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETPICMUTEON;
            m_blnSetPicMuteOn = (sValue.ToUpper() == "TRUE");
            // 画映ＯＮ解除コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetPicMuteOff", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETPICMUTEOFF;
            m_blnSetPicMuteOff = (sValue.ToUpper() == "TRUE");

            // 音声要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqSndMuteSts", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQSNDMUTESTS;
            m_blnReqSndMuteSts = (sValue.ToUpper() == "TRUE");
            // 音声ＯＦＦ設定コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetSndMuteOn", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETSNDMUTEON;
            m_blnSetSndMuteOn = (sValue.ToUpper() == "TRUE");
            // 音声ＯＮ解除コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetSndMuteOff", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETSNDMUTEOFF;
            m_blnSetSndMuteOff = (sValue.ToUpper() == "TRUE");

            // OSD要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqOsdMuteSts", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQOSDMUTESTS;
            m_blnReqOsdMuteSts = (sValue.ToUpper() == "TRUE");
            // OSD表示ＯＮ設定コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetOsdMuteOn", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETOSDMUTEON;
            m_blnSetOsdMuteOn = (sValue.ToUpper() == "TRUE");
            // OSD非表示ＯＦＦ解除コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetOsdMuteOff", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETOSDMUTEOFF;
            m_blnSetOsdMuteOff = (sValue.ToUpper() == "TRUE");

            // ***************************
            // 解像度
            // ***************************
            // 入力端子名称要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqSourceName", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQSOURCENAME;
            m_blnReqSourceName = (sValue.ToUpper() == "TRUE");
            // 水平信号周波数要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqHorizontalFrequency", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQHORIZONTALFREQUENCY;
            m_blnReqHFrequency = (sValue.ToUpper() == "TRUE");
            // 垂直信号周波数要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqVerticalFrequency", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQVERTICALFREQUENCY;
            m_blnReqVFrequency = (sValue.ToUpper() == "TRUE");
            // シンク極性要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqSyncPolarity", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQSYNCPOLARITY;
            m_blnReqSyncPolarity = (sValue.ToUpper() == "TRUE");

            // ***************************
            // 映像調整
            // ***************************
            // 画質要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqGainPicture", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQGAINPICTURE;
            m_blnReqGainPicture = (sValue.ToUpper() == "TRUE");
            // 画質設定コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetGainPicture", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETGAINPICTURE;
            m_blnSetGainPicture = (sValue.ToUpper() == "TRUE");
            // 音量要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqGainVolume", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQGAINVOLUME;
            m_blnReqGainVolume = (sValue.ToUpper() == "TRUE");
            // 音量設定コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetGainVolume", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETGAINVOLUME;
            m_blnSetGainVolume = (sValue.ToUpper() == "TRUE");
            // 静止画設定コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "SetFreezeSupported", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_SETFREEZESUPPORTED;
            // Stored as 1 or 0 rather than a bool, to match the int field read by FreezeSupported.
            int intFreezeSupported = (sValue.ToUpper() == "TRUE") ? 1 : 0;
            m_intFreezeSupported = intFreezeSupported;

            // ***************************
            // 共通機能
            // ***************************
            // メーカー名付き機種名ロングリード要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqLongModelName", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQLONGMODELNAME;
            m_blnReqLongModelName = (sValue.ToUpper() == "TRUE");
            // 同時LANポートMACアドレス要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqMACAddress", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQMACADDRESS;
            m_blnReqMACAddress = (sValue.ToUpper() == "TRUE");
            // ランプモード要求コマンド有効性
            m_IniFileAccess.GetIniString(strSection, "ReqLampMode", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQLAMPMODE;
            m_blnReqLampMode = (sValue.ToUpper() == "TRUE");
			// レンズカバー状態要求コマンド有効性
			m_IniFileAccess.GetIniString(strSection, "ChkLensCoverSts", "", ref sValue);
			if (sValue == "")
				sValue = PROFILE_DEFAULT_CHKLENSCOVERSTS;
			m_blnChkLensCoverSts = (sValue.ToUpper() == "TRUE");
            // エコモード複数モードキー
            m_IniFileAccess.GetIniString(strSection, "UseMultipleEcoMode", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_USEMULTIPLEECOMODE;
            m_blnUseMultipleEcoMode = (sValue.ToUpper() == "TRUE");
            // LANポート2 MACアドレス要求時NACK返却機種キー
            m_IniFileAccess.GetIniString(strSection, "IsErrorNackOfMAC2", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_ISERRORNACKOFMAC2;
            m_blnIsErrorNackOfMAC2 = (sValue.ToUpper() == "TRUE");
            // プロジェクター名コマンド種類キー
            m_IniFileAccess.GetIniString(strSection, "UseNewCommandProjectorName", "", ref sValue);
            // These two keys fall back to the UNDEFINED constants, which are FALSE, rather than
            // the TRUE DEFAULT constants the dummy profile uses. An INI profile must therefore say
            // TRUE explicitly to enable the new commands.
            if (sValue == "")
                sValue = PROFILE_UNDEFINED_USENEWCOMMANDPROJECTORNAME;
            m_blnUseNewCommandProjectorName = (sValue.ToUpper() == "TRUE");
            // 残り時間コマンド種類キー
            m_IniFileAccess.GetIniString(strSection, "UseNewCommandReqRemainingLampTime", "", ref  sValue);
            if (sValue == "")
                sValue = PROFILE_UNDEFINED_USENEWCOMMANDREQREMAININGLAMPTIME;
            m_blnUseNewCommandReqRemainingLampTime = (sValue.ToUpper() == "TRUE");

            // ModelImage has no default constant, so whatever the read returns is stored as is.
            // f_LoadProfileModelImage later replaces it with the Image section's File key.
            m_IniFileAccess.GetIniString(strSection, "ModelImage", "", ref sValue);
            m_strModelImage = sValue;

			m_IniFileAccess.GetIniString(strSection, "3DAdjustmentSupported", "", ref sValue);
			if (sValue == "")
                sValue = PROFILE_DEFAULT_3DADJUSTMENT;
			m_bln3DAdjustment = (sValue.ToUpper() == "TRUE");
			
            // ReqMACAddress3, LaserBeam and EcoModeValueRangeCheck use the same pattern. Of these,
            // only EcoModeValueRangeCheck defaults to TRUE when the key is missing.
            m_IniFileAccess.GetIniString(strSection, "ReqMACAddress3", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_REQMACADDRESS3;
            m_blnReqMACAddress3 = (sValue.ToUpper() == "TRUE");
			
			m_IniFileAccess.GetIniString(strSection, "LaserBeam", "", ref sValue);
			if (sValue == "")
				sValue = PROFILE_DEFAULT_LASERBEAM;
			m_blnLaserBeam = (sValue.ToUpper() == "TRUE");

            m_IniFileAccess.GetIniString(strSection, "EcoModeValueRangeCheck", "", ref sValue);
            if (sValue == "")
                sValue = PROFILE_DEFAULT_ECOMODEVALUERANGECHECK;
            m_blnEcoModeValueRangeCheck = (sValue.ToUpper() == "TRUE");

            // The method returns true unconditionally: missing keys take defaults instead of
            // failing, so this result never stops f_LoadProfile.
            return true;
        }
        /// <summary>プロファイル情報のセクションの読み込みを行うメソッドです。</summary>
        /// <param name="strSection">プロファイルセクション名を保持する文字列型</param>
        /// <param name="itemCount">取得したプロファイル「項目数」を保持する整数型 (ByRef)</param>
        /// <param name="items">取得したプロファイル項目を保持する CInputTerminalList 型(ByRef)</param>
        /// <returns> セクションの読み込みに成功した場合は TRUE を返します。</returns>
        /// <remarks>
        /// セクションの「Count」キーの値（最大35）を項目数として、「Coden」「Namen」「CodenSub」の各キーを読み込み、
        /// 項目を List に格納します。
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool f_LoadProfileSectionItems(string strSection, ref int itemCount, ref CInputTerminalList items)
        {
            string sValue = null;
            string subValue = null;
            string[] stResult;
            int intI;
            int intMaxCount;
            int intCount;
            string strCode;
            PROFILE_LANGUAGE_CODE lcCode;
            // Starts false and becomes true only when at least one entry was added. f_LoadProfile
            // uses that to decide whether the terminal section succeeded and whether UseEcoLite is
            // set.
            bool bRet = false;

            // A missing or zero Count returns false at once and leaves itemCount and items
            // untouched; the caller's earlier f_SetDefault is what keeps them empty then. A
            // negative Count skips the loop, sets itemCount to 0 and also returns false.
            intMaxCount = m_IniFileAccess.GetIniInt(strSection, "Count", 0);
            if (intMaxCount == 0)
            {
                return bRet;
            }
            // Counts above CInputTerminalList.TERM_MAX are clamped, so keys numbered beyond that
            // limit are not read even if present.
            if (intMaxCount > CInputTerminalList.TERM_MAX)
            {
                intMaxCount = CInputTerminalList.TERM_MAX;
            }

            intCount = 0;

            // Keys are numbered from 1 to the clamped Count, and gaps are allowed. A missing
            // Coden, a Coden not ending in H, or an empty Namen just skips that number. Example:
            // with Count=3 and only Code1/Name1 and Code3/Name3 present, two items are added and
            // itemCount is 2.
            for (intI = 1; intI <= intMaxCount; ++intI)
            {
                string sKeyCode = "Code" + intI;
                string sKeyName = "Name" + intI;
                // The sub-code key puts Sub after the number, e.g. Code3Sub for the third entry.
                string sKeyCodeSub = "Code" + intI + "Sub";

                m_IniFileAccess.GetIniString(strSection, sKeyCode, "", ref sValue);
                if (sValue != "")
                {
                    // Only codes ending in an upper-case H are accepted. The H is stripped and the
                    // rest parsed as hex when the item is added, e.g. "2BH" gives 0x2B. A code
                    // without the trailing H is ignored.
                    if (sValue.Substring(sValue.Length - 1) == "H")
                    {
                        // 16進表記である場合(where sValue = "～H")
                        strCode = sValue.Substring(0, sValue.Length - 1);
                        // sValue is reused for the name, so after this call it holds Namen;
                        // strCode keeps the stripped code.
                        m_IniFileAccess.GetIniString(strSection, sKeyName, "", ref sValue);
                        if (sValue != "")
                        {
                            // The sub-code is optional. When present, its last character is
                            // dropped, expecting the same trailing H as the main code.
                            m_IniFileAccess.GetIniString(strSection, sKeyCodeSub, "", ref subValue);
                            if (subValue != "")
                            {
                                // 末尾文字列Hを削除する
                                subValue = subValue.Substring(0, subValue.Length - 1);
                            }

                            // In single-profile mode Namen holds one name per language separated
                            // by commas, in PROFILE_LANGUAGE_CODE order. In multi-profile mode the
                            // whole string is stored unsplit.
                            if (m_blnSingleProfileMode == true)
                            {
                                // 言語に対応した名称を取得する
                                char[] delSplitStr = { ',' };
                                // Split keeps empty parts, so "A,,C" yields three parts with an
                                // empty middle slot, which triggers the fallback below for the
                                // language at index 1.
                                stResult = sValue.Split(delSplitStr);
                                lcCode = f_LC2PLC(m_lcLanguageCode);
                                // Falls back to the first entry, the English slot, when the list
                                // is too short for the language or that slot is empty. Example:
                                // "A,B" with Japanese (index 1) keeps "B". With German (index 3)
                                // there are only 2 parts, so "A" is kept.
                                if (stResult.Length <= (int)lcCode)
                                {
                                    sValue = stResult[0];
                                }
                                else if (stResult[(int)lcCode] != "")
                                {
                                    sValue = stResult[(int)lcCode];
                                }
                                else
                                {
                                    sValue = stResult[0];
                                }
                            }

                            // Entries with a sub-code use the three-argument Add. Both forms parse
                            // hex with Convert.ToByte, which throws on non-hex text or values
                            // above FF, and that exception is caught neither here nor in
                            // f_LoadProfile.
                            if (subValue != "")
                            {
                                items.Add(Convert.ToByte(strCode, 16), sValue, Convert.ToByte(subValue, 16));
                            }
                            else
                            {
                                items.Add(Convert.ToByte(strCode, 16), sValue);
                            }

                            // Counted only after Add, so itemCount matches the number of entries
                            // this call added.
                            intCount += 1;
                        }
                    }
                }
            }
            // items is not cleared in this method. New entries are appended to whatever the list
            // holds, which is why f_LoadProfile runs f_SetDefault first.
            itemCount = intCount;
            if (intCount > 0)
            {
                bRet = true;
            }
            return bRet;
        }
        /// <summary>
        /// Reads the Image section's File key into m_strModelImage with no default substitution and
        /// always returns true, so a missing Image section never makes f_LoadProfile fail.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool f_LoadProfileModelImage(string strSection)
        {
            string sValue = null;

            m_IniFileAccess.GetIniString(strSection, "File", "", ref sValue);
            m_strModelImage = sValue;
            return true;
        }
        /// <summary>
        /// Takes a section name and returns true without reading anything.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool f_LoadProfileAppData(string strSection)
        {
            return true;
        }

        /// <summary>
        /// Maps the application's language code to the index of that language's entry in a
        /// comma-separated Namen value. The enum's order, not the switch order, sets the index:
        /// English 0, Japanese 1, Chinese 2, German 3 and so on.
        /// </summary>
        protected PROFILE_LANGUAGE_CODE f_LC2PLC(CLanguageCodeTable.LANGUAGE_CODE lc)
        {
            switch (lc)
            {
                case CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH:
                    return PROFILE_LANGUAGE_CODE.PLC_ENGLISH;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_JAPANESE:
                    return PROFILE_LANGUAGE_CODE.PLC_JAPANESE;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_GERMAN:
                    return PROFILE_LANGUAGE_CODE.PLC_GERMAN;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_FRENCH:
                    return PROFILE_LANGUAGE_CODE.PLC_FRENCH;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_ITALIAN:
                    return PROFILE_LANGUAGE_CODE.PLC_ITALIAN;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_SPANISH:
                    return PROFILE_LANGUAGE_CODE.PLC_SPANISH;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_SWEDISH:
                    return PROFILE_LANGUAGE_CODE.PLC_SWEDISH;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_CHINESE:
                    return PROFILE_LANGUAGE_CODE.PLC_CHINESE;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_FINNISH:
                    return PROFILE_LANGUAGE_CODE.PLC_FINNISH;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_NORWEGIAN:
                    return PROFILE_LANGUAGE_CODE.PLC_NORWEGIAN;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_DUTCH:
                    return PROFILE_LANGUAGE_CODE.PLC_DUTCH;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_TURKISH:
                    return PROFILE_LANGUAGE_CODE.PLC_TURKISH;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_POLISH:
                    return PROFILE_LANGUAGE_CODE.PLC_POLISH;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_RUSSIAN:
                    return PROFILE_LANGUAGE_CODE.PLC_RUSSIAN;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_GREEK:
                    return PROFILE_LANGUAGE_CODE.PLC_GREEK;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_KOREAN:
                    return PROFILE_LANGUAGE_CODE.PLC_KOREAN;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_HUNGARIAN:
                    return PROFILE_LANGUAGE_CODE.PLC_HUNGARIAN;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_PORTUGUESE:
                    return PROFILE_LANGUAGE_CODE.PLC_PORTUGUESE;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_CZECH:
                    return PROFILE_LANGUAGE_CODE.PLC_CZECH;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_ARABIC:
                    return PROFILE_LANGUAGE_CODE.PLC_ARABIC;
                case CLanguageCodeTable.LANGUAGE_CODE.LC_DANISH:
                    return PROFILE_LANGUAGE_CODE.PLC_DANISH;
                // Any other language code falls back to English, index 0, the one slot that always
                // exists after Split.
                default:
                    return PROFILE_LANGUAGE_CODE.PLC_ENGLISH;
            }
        }

        #endregion //PrivateFunction

        #region PublicFunction

        /// <summary>
        /// 指定した機種コードのプロファイルを読み込むメソッドです。
        /// </summary>
        /// <param name="strModel">機種コードを保持する文字列型</param>
        /// <returns>
        /// 指定した機種コードのプロファイルを読み込みに成功した場合は　TRUE　を返します。
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool f_LoadProfile(string strModel)
        {
            int lngMdlCode;
            string strSection = null;
            string strLongModelCode;

            // -1 covers a wrong length, non-hex digits and codes whose fields are all FF.
            lngMdlCode = f_IsEffectMdlCode(strModel);
            if (lngMdlCode == DUMMY_PROFILECODE)
            {
                return false;
            }

            // The packed code is kept before the Models lookup, so ModelCode and its byte
            // properties report this code even if loading then fails.
            m_lngModelCode = lngMdlCode;
            // X8 gives eight upper-case hex digits, including for negative values: 0x0A1B2CFF
            // becomes "0A1B2CFF".
            strLongModelCode = string.Format("{0:X8}", lngMdlCode);
            // For six-digit input the appended FF base byte is cut off again, so the key matches
            // the input's six digits. Example: "0a1b2c" packs to 0x0A1B2CFF, formats to "0A1B2CFF"
            // and looks up "0A1B2C".
            if (m_intModelCodeLen == 6)
            {
                strLongModelCode = strLongModelCode.Substring(0, 6);
            }
            // The Models section maps each model-code key to a prefix. The four profile sections
            // are named by that prefix, a space and a section suffix, e.g. prefix P1 gives "P1
            // Functions".
            m_IniFileAccess.GetIniString(MODELS_SECTION, strLongModelCode, "", ref strSection);
            // An unknown model code returns false before f_SetDefault runs, so flags and lists
            // from the previous load or from the dummy setup stay as they were.
            if (strSection == "")
            {
                return false;
            }

            // Clears everything first, so that the values read below are the only ones present
            // when loading succeeds.
            f_SetDefault();
            if (f_LoadProfileFunction(strSection + " " + FUNC_SECTION))
            {
                // The terminal section is required: if it yields no usable Coden/Namen pair, the
                // load fails and the cleared state is restored.
                if (f_LoadProfileSectionItems(strSection + " " + TERM_SECTION, ref m_intTerminalCount, ref m_itTerminals))
                {
                    // The eco-mark section is optional. Its result only sets UseEcoLite and does
                    // not affect success; the count and list are passed by ref into the fields
                    // themselves.
                    m_blnUseEcoLite = f_LoadProfileSectionItems(strSection + " " + ECO_SECTION, ref m_intEcoCount, ref m_itEcoMarks);
                    // f_LoadProfileFunction and f_LoadProfileModelImage both return true in the
                    // shown code, so success depends on the model lookup and on at least one
                    // terminal entry.
                    if (f_LoadProfileModelImage(strSection + " " + IMAGE_SECTION))
                    {
                        return true;
                    }
                }
            }
            // Clears again, dropping the flags read from the Functions section before the terminal
            // check failed. m_strModelImage keeps the Functions section's ModelImage value and
            // m_blnUseEcoLite its previous value, since f_SetDefault assigns neither.
            f_SetDefault();
            return false;
        }

        #endregion //PublicFunction

        /// <summary>
        /// メモリを解放する
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The true branch disposes the terminal list inline and the false branch does the same
            // through f_DisposeTerminals, so the list is released whichever way Dispose is
            // reached.
            if (disposing)
            {
                IDisposable tempVar = m_itTerminals;
                if (tempVar != null)
                {
                    tempVar.Dispose();
                }
            }
            else
            {
                f_DisposeTerminals();
            }
        }

        /// <summary>
        /// Public IDisposable entry point: calls Dispose(true), then tells the garbage collector
        /// not to run a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
