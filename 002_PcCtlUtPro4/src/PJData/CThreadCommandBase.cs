/*
 * Defines the common base for thread control commands: ThreadCommand names every command kind, the
 * protected m_command field records which kind an object is, and the Command property reads or
 * replaces it. Each derived class in this document sets m_command in its constructor. Each one
 * adds the parameters its kind needs as plain stored properties with no checks. Command therefore
 * tells which derived class, and so which parameter set, an object carries. GAIN_DETAIL_NO and
 * GAIN_ADJUST_MODE supply the item and mode codes that the gain command classes store, and
 * PICTUREGAINADJUST_SUBNO is an int constant of 255.
 */
namespace PJData
{
    /// <summary>
    /// ThreadCommand members take implicit values counting up from 0 in declaration order, so
    /// ThreadCommandMax equals the number of kinds declared before it. Inserting a member anywhere
    /// but the end shifts the integer value of every later member. GAIN_DETAIL_NO works the same
    /// way in spirit: MAX_GDN = 6 is one past the last item, GDN_VOLUME (5), so the items run 0 to
    /// 5. Dispose is virtual and empty, so a derived class that holds a resource must override it.
    /// </summary>
    public class CThreadCommandBase : System.IDisposable
    {
        /// <summary>ゲイン値調整ゲイン明細No</summary>
        public enum GAIN_DETAIL_NO
        {
            /// <summary>ＢＲＩＧＨＴ</summary>
            GDN_BRIGHT = 0,
            /// <summary>コントラスト</summary>
            GDN_CONTRAST = 1,
            /// <summary>色の濃さ</summary>
            GDN_COLOR = 2,
            /// <summary>色あい</summary>
            GDN_HUE = 3,
            /// <summary>シャープ</summary>
            GDN_SHARP = 4,
            /// <summary>音量</summary>
            GDN_VOLUME = 5,
            /// <summary>最大値</summary>
            MAX_GDN = 6,
        }

        /// <summary>ゲイン値調整モード</summary>
        public enum GAIN_ADJUST_MODE
        {
            /// <summary>絶対値</summary>
            GAM_ABSOLUTE = 0,
            /// <summary>相対値（+/-）</summary>
            GAM_RELATIVE = 1,
        }

        /// <summary>サブ番号 画質調整</summary>
        public const int PICTUREGAINADJUST_SUBNO = 255;

        /// <summary>スレッド制御コマンド種別</summary>
        public enum ThreadCommand
        {
            /// <summary>接続</summary>
            Connect,
            /// <summary>切断</summary>
            Disconnect,
            /// <summary>リコネクト(異り解像度弾き無し)</summary>
            ReConnect,
            /// <summary>電源設定</summary>
            SetPower,
            /// <summary>入力チャンネルの切り替え</summary>
            SetInputTerminal,
            /// <summary>投写画面消音設定</summary>
            SetPictureMute,
            /// <summary>スピーカー音消音設定</summary>
            SetSoundMute,
            /// <summary>OSD表示消音設定</summary>
            SetOSDMute,
            /// <summary>静止画設定</summary>
            SetFreeze,
            /// <summary>SetGain</summary>
            SetGain,
            /// <summary>GetStatus</summary>
            GetStatus,
            /// <summary>GetRunningStatus</summary>
            GetRunningStatus,
            /// <summary>GetBrightness</summary>
            GetBrightness,
            /// <summary>GetContrast</summary>
            GetContrast,
            /// <summary>GetColor</summary>
            GetColor,
            /// <summary>GetHue</summary>
            GetHue,
            /// <summary>GetSharp</summary>
            GetSharp,
            /// <summary>GetVolume</summary>
            GetVolume,
            /// <summary>GetHourMeter</summary>
            GetHourMeter,
            /// <summary>GetProjectorHourMeter</summary>
            GetProjectorHourMeter,
            /// <summary>コマンドを送出</summary>
            SendCommand,
            // <summary>中断</summary>
            Abort,
            /// <summary>GetMacAddress</summary>
            GetMacAddress,
            /// <summary>GetLampRemainTime</summary>
            GetLampRemainTime,
            /// <summary>GetLampRemainPercent</summary>
            GetLampRemainPercent,
            /// <summary>GetLampRemainPercent2</summary>
            GetLampRemainPercent2,
            /// <summary>GetUsageInformation</summary>
            GetUsageInformation,
            /// <summary>GetLampTimeInformation</summary>
            GetLampTimeInformation,
            /// <summary>SetPowerToggle</summary>
            SetPowerToggle,
            /// <summary>全取得</summary>
            AllUpdate,
            /// <summary>GetAllGain</summary>
            GetAllGain,
            /// <summary>GetGain</summary>
            GetGain,
            /// <summary>プロジェクター名設定</summary>
            SetProjectorName,
            /// <summary>プロジェクター名取得</summary>
            GetProjectorName,
            /// <summary>GetSourceInformation2</summary>
            GetSourceInformation2,
            /// <summary>エラー情報取得</summary>
            GetErrorStatus,
            /// <summary>ランプモード取得</summary>
            GetLampMode,
            /// <summary>レンズカバー状態取得</summary>
            GetLensCoverState,
            /// <summary>電源設定(スケジュール指定)</summary>
            SetPowerSchedule,
            /// <summary>IN端子選択(スケジュール指定)</summary>
            SetInputTerminalSchedule,
            /// <summary>投写画面消音設定(スケジュール指定)</summary>
            SetPictureMuteSchedule,
            /// <summary>スピーカ消音設定(スケジュール指定)</summary>
            SetSoundMuteSchedule,
            /// <summary>OSD消音設定(スケジュール指定)</summary>
            SetOSDMuteSchedule,
            /// <summary>消音設定(スケジュール指定)</summary>
            SetMuteAllSchedule,
            /// <summary>3DGain取得</summary>
            Get3DGain,
            /// <summary>3Dオプション設定取得</summary>
            Get3DOption,
            /// <summary>3DGain設定</summary>
            Set3DGain,
            /// <summary>3Dオプション設定</summary>
            Set3DOption,
            /// <summary>設定メニュー状態取得</summary>
            GetSetupOptions,
            /// <summary>ランプ設定取得</summary>
            GetLampSetups,
            /// <summary>台形補正値取得</summary>
            GetKeystons,
            /// <summary>レンズシャッター</summary>
            SetLensShutter,
            /// <summary>レンズ操作</summary>
            SetLensControl,
            /// <summary>ランプ設定</summary>
            SetLampSetups,
            /// <summary>台形補正</summary>
           SetKeyston,
            // <summary>MAX</summary>
            ThreadCommandMax,
        }
        /// <summary>スレッド制御コマンド</summary>
        protected ThreadCommand m_command;

        /// <summary>
        /// スレッド制御コマンド
        /// </summary>
        public ThreadCommand Command
        {
            // A bare base instance never assigns m_command, so it reports the enum default 0,
            // which is Connect; every derived class overwrites it in its constructor.
            get
            {
                return m_command;
            }
            // Writing a new kind here leaves the object's runtime type and its parameter
            // properties unchanged, so Command and the derived class only match if the caller
            // keeps them in step.
            set
            {
                // There is no range check: any integer cast to ThreadCommand, including values at
                // or past ThreadCommandMax, is stored as given.
                m_command = value;
            }
        }

        /// <summary>
        /// A command holds no unmanaged resource; this lets callers scope one with using.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
