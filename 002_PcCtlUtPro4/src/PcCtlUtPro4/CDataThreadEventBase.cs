namespace PcCtlUtPro4
{
    /// <summary>
    /// データスレット用イベント派生元メッセージクラス
    /// </summary>
    public class CDataThreadEventBase
    {
        #region メンバ変数宣言
        /// <summary>
        /// UI-メインスレッド間連絡用イベントＩＤ
        /// </summary>
        protected DataThreadEvent m_ThreadEvent;
        /// <summary>
        /// コマンドＩＤ
        /// </summary>
        protected int m_EventID;
        /// <summary>
        /// 受け渡しに使用するデータクラス
        /// </summary>
        #endregion
		public byte[] TargetList;
        #region  インターフェイス設計
        #region プロパティ

        /// <summary>
        /// イベントＩＤ
        /// </summary>
        public DataThreadEvent ThreadEvent
        {
            get { return m_ThreadEvent; }
            set { m_ThreadEvent = value; }
        }
        /// <summary>
        /// コマンドＩＤ
        /// </summary>
        public int EventID
        {
            get { return m_EventID; }
            set { m_EventID = value; }
        }

        #endregion
        #region パブリック関数
        #endregion
        #endregion
		#region 定数定義
		#region イベント定義
		/// <summary>
		/// スレットイベント定義
		/// </summary>
		public enum DataThreadEvent
		{
			/// <summary>
			/// 接続
			/// </summary>
			Connect,
			/// <summary>
			/// 未使用
			/// </summary>
			Disconnect,
			/// <summary>
			/// 未使用
			/// </summary>
			ReConnect,
			/// <summary>
			/// 電源ＯＮ・ＯＦＦ
			/// </summary>
			SetPower,
			/// <summary>
			/// 入力端子切替
			/// </summary>
			SetInputTerminal,
			/// <summary>
			/// 映像ミュート設定
			/// </summary>
			SetPictureMute,
			/// <summary>
			/// 音声ミュート設定
			/// </summary>
			SetSoundMute,
			/// <summary>
			/// OSDミュート設定
			/// </summary>
			SetOSDMute,
			/// <summary>
			/// フリーズ設定
			/// </summary>
			SetFreeze,
			/// <summary>
			/// 未使用
			/// </summary>
			SetGain,
			/// <summary>
			/// ステイタス
			/// </summary>
			GetStatus,
			/// <summary>
			/// 未使用
			/// </summary>
			GetRunningStatus,
			/// <summary>
			/// 未使用
			/// </summary>
			GetGain,
			/// <summary>
			/// HourMeterGet
			/// </summary>
			GetHourMeter,
			/// <summary>
			/// コマンドダイレクト
			/// </summary>
			SendCommand,
			/// <summary>
			/// 未使用
			/// </summary>
			GetMacAddress,
			/// <summary>
			/// AC電源トグルスイッチ送信
			/// </summary>
			SetPowerToggle,
			/// <summary>
			/// 各調整情報更新
			/// </summary>
			AutoAllUpdate,
			/// <summary>
			/// シャープネス取得
			/// </summary>
			GetSharpness = 21,
			/// <summary>
			/// ゲイン取得
			/// </summary>
			GetAllGain = 18,
			/// <summary>
			/// 明るさ取得
			/// </summary>
			GetBrightness,
			/// <summary>
			/// コントラスト取得
			/// </summary>
			GetContrast,
			/// <summary>
			/// 色取得
			/// </summary>
			GetHue = 22,
			/// <summary>
			/// 濃さ取得
			/// </summary>
			GetColor,
			/// <summary>
			/// 音声取得
			/// </summary>
			GetVolume,
			/// <summary>
			/// プロジェクタ名称変更
			/// </summary>
			SetProjectorName = 31,
			/// <summary>
			/// 3Dパラメータ取得
			/// </summary>
			Get3DGain = 33,
			/// <summary>
			/// 3Dオプション取得
			/// </summary>
			Get3DOption,
			/// <summary>
			/// 3Dパラメータ設定
			/// </summary>
			Set3DGain,
			/// <summary>
			/// 3Dオプション設定
			/// </summary>
			Set3DOption,
			/// <summary>
			/// セットアップオプション取得
			/// </summary>
			GetSetupOptions,
			/// <summary>
			/// ランプ切替状態取得
			/// </summary>
			GetLampSetups,
			/// <summary>
			/// 取得
			/// </summary>
			GetKeystons,
			/// <summary>
			/// シャッター調整
			/// </summary>
			SetLensShutter,
			/// <summary>
			/// レンズ調整
			/// </summary>
			SetLensControl,
			/// <summary>
			/// ランプ切替状態設定
			/// </summary>
			SetLampSetups,
			/// <summary>
			/// 設定
			/// </summary>
			SetKeyston,
            /// <summary>
            /// 明るさ設定
            /// </summary>
            SetBrightness = 25,
            /// <summary>
            /// コントラスト設定
            /// </summary>
            SetContrast,
            /// <summary>
            /// 色設定
            /// </summary>
            SetColor,
            /// <summary>
            /// 濃さ設定
            /// </summary>
            SetHue,
            /// <summary>
            /// シャープネス設定
            /// </summary>
            SetSharpness,
            /// <summary>
            /// 音量設定
            /// </summary>
            SetVolume,
			#region スレッド強制停止
			/// <summary>
			/// スレッド停止（接続切断時にコールする）
			/// </summary>
			Stop = 0x20,
			#endregion
			#region 内部タスク制御
			/// <summary>
			/// ログファイル切替
			/// </summary>
			ChangeLogPath = 46,
			/// <summary>
			/// ログ記録有効設定
			/// </summary>
			LogEnable,
			/// <summary>
			/// ログデータ追加
			/// </summary>
			AddLog = 45,
			/// <summary>
			/// メール出力
			/// </summary>
			SMTPSend = 44,
			/// <summary>
			/// データ削除
			/// </summary>
			Delete = 49,
			/// <summary>
			/// スレット中止
			/// </summary>
			Abort = 48,
			#endregion
			#region スケジュール処理
			/// <summary>
			/// スケジュール処理開始
			/// </summary>
			ScheduleStart = 57,
			/// <summary>
			/// スケジュール処理停止
			/// </summary>
			ScheduleStop,
			/// <summary>
			/// スケジュールログ切替有効/無効設定
			/// </summary>
			ScheduleLogEnable,
			/// <summary>
			/// スケジュールログ出力先変更
			/// </summary>
			ScheduleChangeLogPath,
			/// <summary>
			/// スケジュールされたスレッド実行
			/// </summary>
			ScheduleExecute,
			#endregion
			#region スレット通信
			/// <summary>
			/// 処理完了
			/// </summary>
			CommandCompleted = 50,
			/// <summary>
			/// 異常終了
			/// </summary>
			CommandErrorEnd,
			/// <summary>
			/// 処理状態
			/// </summary>
			CommandProgress,
			/// <summary>
			/// 送信
			/// </summary>
			CommandSend,
			/// <summary>
			/// 受信
			/// </summary>
			CommandReceived,
			/// <summary>
			/// スケジュール　処理完了
			/// </summary>
			CommandCompletedSchedule,		
			/// <summary>
			/// スケジュール　異常終了
			/// </summary>
			CommandErrorEndSchedule		
			#endregion
			#endregion
		}
		#endregion
    }
}
