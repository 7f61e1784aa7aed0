/*
 * Lets callers queue projector commands, runs the lamp-control and keystone read sequences, starts
 * and stops the worker, and builds checksums and error message lists. Each public Command method
 * fills a command object and passes it to ThreadEnqueue, which hands it to the worker queued on
 * the thread pool by CreateThread. The lamp and keystone reads share the offline-mode state:
 * offline fills defaults, a pending mode change reconnects first, and each device read is followed
 * by a stop check. ThreadAbort sets the abort and stop flags, then waits on the named mutex keyed
 * by m_DataID until the worker has left.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;

namespace PJData
{
	/// <summary>
	/// スレッド処理管理クラス
	/// </summary>
	public partial class CProjectorDataThread : CProjectorData, IDisposable
	{
		#region <スレッド以外で使用する向けプロシージャ>


		/// <summary>
		/// ランプコントロール取得プロシージャ
		/// </summary>
		/// <param name="blProcessError">エラー発生時にエラープロセスを実行するか</param>
		/// <param name="command">スレッドコマンド</param>
		/// <returns>0:正常終了 -1:例外エラー -100:通信タイムアウト -127:受信GIROASTC</returns>
		protected int _GetLampSetups(bool blProcessError, CThreadCommandBase command)
		{
			// intResult stays 0 unless a reconnect runs; a reconnect result that is not negative
			// is what the method finally returns.
			int intResult = 0;

			// Offline means the device is not queried: the lamp fields get fixed defaults and
			// progress is set to its maximum, so anyone watching progress sees the job as
			// finished, and the call reports success.
			if (m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)			//ｵﾌﾗｲﾝ状態ならpj切断
			{
				// These defaults match the ones set in the unsupported-model branch below; keep
				// the two sets in step.
				m_LampMode = LAMP_MODE.LM_NORMAL;
				m_LampSelect = 0;
				m_LampIntervalMode = 8;
				m_LampSwitchingTime = 0;
				m_LampSwitchingDay = 0;

				m_intMaxProgress = PelviNex.PjControl.PROGRESS_MAX;
				m_intValueProgress = PelviNex.PjControl.PROGRESS_MAX;

				return 0;
			}
			else
			{
				// The mode is set back to ONLINE before _ConnectProc runs; a negative reconnect
				// result is returned unchanged, so -100 or -127 reach the caller as they are.
				if (m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)	//切断処理ﾁｭｰ
				{
					m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;	//正常起動ｺﾝﾄﾛｰﾙをｵﾝﾗｲﾝに設定しなおして正常処理実行

					intResult = _ConnectProc(blProcessError, command);	//再接続処理
					if (intResult < 0) return intResult;
				}
			}

			//レンズコントロール非対応モデルならコントロール不可
			CProfileList lst = m_Profiles;
			// A null profile list does not block the reads; only a loaded profile whose IsLensCtrl
			// flag is false stops them here, after the defaults are filled.
			if (lst != null && lst.IsLensCtrl == false)
			{
				m_LampMode = LAMP_MODE.LM_NORMAL;
				m_LampSelect = 0;
				m_LampIntervalMode = 8;
				m_LampSwitchingTime = 0;
				m_LampSwitchingDay = 0;

				// The not-supported message is shown only when the caller asked for error
				// processing, but the CommandNotSupported code is returned either way.
				if (blProcessError == true) f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"), m_DataID, command, 0);

				return (int)PelviNex.PjException.ErrorCode.CommandNotSupported;
			}


			//ランプコントロール取得
			if (_GetLampModeProc(true, command) < 0)
			{
				// Each sub-read is called with error processing on, so it reports its own failure;
				// here any negative code, including a timeout, becomes -1.
				return -1;
			}
			// A stop check after each device exchange lets a stop request end the sequence between
			// reads; this message is always reported, whatever blProcessError is, and values read
			// so far stay stored.
			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, 0);
				return -1;
			}

			// The reads run in a fixed order: mode, selection, interval, switching time, switching
			// day. A failure part way leaves the earlier fields updated and the later ones as they
			// were.
			if (_GetLampSelectProc(true, command) < 0)
			{
				return -1;
			}
			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, 0);
				return -1;
			}

			if (_GetLampIntervalProc(true, command) < 0)
			{
				return -1;
			}
			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, 0);
				return -1;
			}

			if (_GetLampSwitchingTimeProc(true, command) < 0)
			{
				return -1;
			}
			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, 0);
				return -1;
			}

			if (_GetLampSwitchingDayProc(true, command) < 0)
			{
				return -1;
			}
			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, 0);
				return -1;
			}

			// Reached only when all five reads and stop checks pass; the result is 0, or the
			// non-negative reconnect result.
			return intResult;
		}

		/// <summary>
		/// キーストン取得プロシージャ
		/// </summary>
		/// <param name="blProcessError">エラー発生時にエラープロセスを実行するか</param>
		/// <param name="command">スレッドコマンド</param>
		/// <returns>0:正常終了 -1:例外エラー -100:通信タイムアウト -127:受信GIROASTC</returns>
		protected int _GetKeystons(bool blProcessError, CThreadCommandBase command)
		{
			// Same flow as _GetLampSetups: offline defaults, optional reconnect, model check, then
			// the reads with stop checks.
			int intResult = 0;

			if (m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)			//ｵﾌﾗｲﾝ状態ならpj切断
			{
				// Offline marks both axes NOT_SUPPORT and zeroes every range and step value, so
				// the UI sees no usable keystone range, yet the call still returns 0.
				m_KeystoneH.Status = CProjectorData.STSVALUE.NOT_SUPPORT;
				m_KeystoneH.MaxVal = 0;
				m_KeystoneH.MinVal = 0;
				m_KeystoneH.CenterVal = 0;
				m_KeystoneH.CurrentVal = 0;
				m_KeystoneH.LargeChange = 0;
				m_KeystoneH.SmallChange = 0;
				m_KeystoneV.Status = CProjectorData.STSVALUE.NOT_SUPPORT;
				m_KeystoneV.MaxVal = 0;
				m_KeystoneV.MinVal = 0;
				m_KeystoneV.CenterVal = 0;
				m_KeystoneV.CurrentVal = 0;
				m_KeystoneV.LargeChange = 0;
				m_KeystoneV.SmallChange = 0;

				m_intMaxProgress = PelviNex.PjControl.PROGRESS_MAX;
				m_intValueProgress = PelviNex.PjControl.PROGRESS_MAX;

				return 0;
			}
			else
			{
				if (m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)	//切断処理ﾁｭｰ
				{
					// The reconnect follows the same rule as in the lamp sequence: switch to
					// ONLINE first, then return any negative _ConnectProc code as it is.
					m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;	//正常起動ｺﾝﾄﾛｰﾙをｵﾝﾗｲﾝに設定しなおして正常処理実行

					intResult = _ConnectProc(blProcessError, command);	//再接続処理
					if (intResult < 0) return intResult;
				}
			}

			//レンズコントロール非対応モデルならコントロール不可
			CProfileList lst = m_Profiles;
			// The keystone reads are gated on the same IsLensCtrl profile flag; a null list again
			// lets the reads go ahead.
			if (lst != null && lst.IsLensCtrl == false)
			{
				m_KeystoneH.Status = CProjectorData.STSVALUE.NOT_SUPPORT;
				m_KeystoneH.MaxVal = 0;
				m_KeystoneH.MinVal = 0;
				m_KeystoneH.CenterVal = 0;
				m_KeystoneH.CurrentVal = 0;
				m_KeystoneH.LargeChange = 0;
				m_KeystoneH.SmallChange = 0;
				m_KeystoneV.Status = CProjectorData.STSVALUE.NOT_SUPPORT;
				m_KeystoneV.MaxVal = 0;
				m_KeystoneV.MinVal = 0;
				m_KeystoneV.CenterVal = 0;
				m_KeystoneV.CurrentVal = 0;
				m_KeystoneV.LargeChange = 0;
				m_KeystoneV.SmallChange = 0;

				// The reset to NOT_SUPPORT above happens whether or not the error is reported.
				if (blProcessError == true) f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"), m_DataID, command, 0);

				return (int)PelviNex.PjException.ErrorCode.CommandNotSupported;
			}


			//キーストン取得
			if (_GetKeystoneHProc(true, command) < 0)
			{
				// The horizontal value is read before the vertical one; a failure or stop after
				// the first read leaves only m_KeystoneH refreshed.
				return -1;
			}
			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, 0);
				return -1;
			}

			if (_GetKeystoneVProc(true, command) < 0)
			{
				return -1;
			}
			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, 0);
				return -1;
			}

			// Success returns 0, or the non-negative reconnect result.
			return intResult;
		}
		#endregion

		#region <スレッド実装向けプロシージャ>
		/// <summary>
		/// スレッドを中断する
		/// </summary>
		protected void ThreadAbort()
		{
			// The worker runs on the thread pool, so WorkThread is normally null. The flags end
			// its loop after the command it is running (whose next stop check ends it early),
			// and the worker's own mutex, held for its whole run, tells when it has left.
			m_blThreadAbort = true;
			// The stop flag is what CheckStop sees, so a running multi-step read such as
			// _GetLampSetups ends at its next check instead of finishing.
			m_blnStop = true;
			// A named system mutex keyed by the data ID lets this method wait for the worker,
			// which holds a mutex of the same name while it runs.
			using (Mutex mutex1 = new Mutex(false, m_DataID.ToString()))
			{
				// The wait is bounded at twice m_TimeOut. If the mutex is gained it is released at
				// once, since it only serves as a signal; on timeout the method goes on without
				// it.
				if (mutex1.WaitOne(m_TimeOut * 2, false))
				{
					mutex1.ReleaseMutex();
				}
			}
			// Abort is tried only when a dedicated thread object exists; the flags above are what
			// end a thread-pool worker.
			if (WorkThread != null)
			{
				try
				{
					WorkThread.Abort();
				}
				catch (Exception ex)
				{
					// A temporary abort command gives the error report a command context and is
					// disposed right after.
					using (CThreadCommandAbort command = new CThreadCommandAbort())
					{
						f_ProcessError(ex.Message, m_DataID, command, 0);
					}
				}
			}
		}

		/// <summary>
		/// スレッドを作成する
		/// </summary>
		protected int CreateThread()
		{
			// The abort flag is cleared before queuing, so a new worker does not end at once
			// because of an earlier ThreadAbort.
			m_blThreadAbort = false;

			try
			{
				// Only OutOfMemoryException is turned into -1; any other exception from queuing
				// reaches the caller.
				ThreadPool.QueueUserWorkItem(WorkThreadProc);
			}	
			catch (OutOfMemoryException)
			{
				return (-1);
			}

            // The existence flag is set only after queuing succeeds, so a failed start leaves it
            // unchanged.
            m_blnThreadExist = true;

			return 0;
		}
		#endregion

		#region <スレッドコマンドプロシージャ>
		/// <summary>
		/// コマンド: 接続
		/// </summary>
		/// <param name="type">デバイスタイプ</param>
		/// <param name="name">プロジェクタ名</param>
		/// <param name="number">プロジェクタ番号</param>
		public void CommandConnect(PelviNex.DeviceType type, string name, string number)
		{
			// Connect is the only command here marked Blocking.
			CThreadCommandConnect command = new CThreadCommandConnect();
			command.Type = type;
			command.Name = name;
			command.Number = number;
			command.Blocking = true;

			// The type is always stored, while name and number are stored only when not null, so a
			// null argument keeps the previous value for later reconnects.
			m_ConnectType = type;

			if (name != null)
				m_ConnectName = name;

			if (number != null)
				m_ConnectNumber = number;

			// The connect settings above are stored at once on the caller's thread, before the
			// worker runs the queued command.
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 切断
		/// </summary>
		public void CommandDisconnect()
		{
			CThreadCommandDisconnect command = new CThreadCommandDisconnect();

			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 再接続
		/// </summary>
		public void CommandReConnect()
		{
			CThreadCommandReConnect command = new CThreadCommandReConnect();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 電源設定
		/// </summary>
		/// <param name="state">0:OFF 1:ON</param>
		public void CommandSetPower(int state)
		{
			CThreadCommandSetPower command = new CThreadCommandSetPower();
			// State is passed through with no range check; the comment gives 0 for OFF and 1 for
			// ON.
			command.State = state;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: プロジェクタ名設定
		/// </summary>
		/// <param name="name"></param>
		public void CommandSetProjectorName(string name)
		{
			CThreadCommandSetProjectorName command = new CThreadCommandSetProjectorName();
			// A null or empty name is passed on as given; this method does no check.
			command.ProjectorName = name;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 入力信号設定
		/// </summary>
		/// <param name="signal">入力信号</param>
		public void CommandSetInputTerminal(int signal)
		{
			CThreadCommandSetInputTerminal command = new CThreadCommandSetInputTerminal();
			// The signal number goes into the command as given, with no mapping here.
			command.Signal = signal;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ピクチャーミュート設定
		/// </summary>
		/// <param name="state">0:OFF 1:ON</param>
		public void CommandSetPictureMute(int state)
		{
			CThreadCommandSetPictureMute command = new CThreadCommandSetPictureMute();
			command.State = state;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: サウンドミュート設定
		/// </summary>
		/// <param name="state">0:OFF 1:ON</param>
		public void CommandSetSoundMute(int state)
		{
			CThreadCommandSetSoundMute command = new CThreadCommandSetSoundMute();
			command.State = state;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: OSD-ミュート設定
		/// </summary>
		/// <param name="state">0:OFF 1:ON</param>
		public void CommandSetOSDMute(int state)
		{
			CThreadCommandSetOSDMute command = new CThreadCommandSetOSDMute();
			command.State = state;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: フリーズ設定
		/// </summary>
		/// <param name="state">0:OFF 1:ON</param>
		public void CommandSetFreeze(int state)
		{
			CThreadCommandSetFreeze command = new CThreadCommandSetFreeze();
			command.State = state;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ゲイン設定
		/// </summary>
		/// <param name="gainID">ゲインID</param>
		/// <param name="subNo">サブナンバー</param>
		/// <param name="mode">調整モード</param>
		/// <param name="value">パラメータ</param>
		public void CommandSetGain(CThreadCommandBase.GAIN_DETAIL_NO gainID, int subNo, CThreadCommandBase.GAIN_ADJUST_MODE mode, short value)
		{
			CThreadCommandSetGain command = new CThreadCommandSetGain();
			// The 2D gain uses the GAIN_DETAIL_NO and GAIN_ADJUST_MODE enums, while the 3D and
			// keystone setters below take plain ints for the same kinds of values.
			command.GainID = gainID;
			command.SubNumber = subNo;
			command.Mode = mode;
			command.Value = value;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ステータス取得
		/// </summary>
		public void CommandGetStatus()
		{
			CThreadCommandGetStatus command = new CThreadCommandGetStatus();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: プロジェクタ名取得
		/// </summary>
		public void CommandGetProjectorName()
		{
			CThreadCommandGetProjectorName command = new CThreadCommandGetProjectorName();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ランニングステータス取得
		/// </summary>
		public void CommandGetRunningStatus()
		{
			CThreadCommandGetRunningStatus command = new CThreadCommandGetRunningStatus();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 輝度取得
		/// </summary>
		public void CommandGetBrightness()
		{
			CThreadCommandGetBrightness command = new CThreadCommandGetBrightness();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: コントラスト取得
		/// </summary>
		public void CommandGetContrast()
		{
			CThreadCommandGetContrast command = new CThreadCommandGetContrast();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 色の濃さ取得
		/// </summary>
		public void CommandGetColor()
		{
			CThreadCommandGetColor command = new CThreadCommandGetColor();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 色あい取得
		/// </summary>
		public void CommandGetHue()
		{
			CThreadCommandGetHue command = new CThreadCommandGetHue();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: シャープネス取得
		/// </summary>
		public void CommandGetSharp()
		{
			CThreadCommandGetSharp command = new CThreadCommandGetSharp();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 音量取得
		/// </summary>
		public void CommandGetVolume()
		{
			CThreadCommandGetVolume command = new CThreadCommandGetVolume();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ランプ時間取得
		/// </summary>
		public void CommandGetHourMeter()
		{
			// The value for this read, like every Get command here, is fetched later by the
			// worker; this method only queues the request and returns.
			CThreadCommandGetHourMeter command = new CThreadCommandGetHourMeter();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 光源累積時間取得
		/// </summary>
		public void CommandGetProjectorHourMeter()
		{
			CThreadCommandGetProjectorHourMeter command = new CThreadCommandGetProjectorHourMeter();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ソース情報取得
		/// </summary>
		public void CommandGetSourceInformation2()
		{
			CThreadCommandGetSourceInformation2 command = new CThreadCommandGetSourceInformation2();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: エラー情報取得
		/// </summary>
		public void CommandGetErrorStatus()
		{
			CThreadCommandGetErrorStatus command = new CThreadCommandGetErrorStatus();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ランプコントロール取得
		/// </summary>
		public void CommandGetLampMode()
		{
			CThreadCommandGetLampMode command = new CThreadCommandGetLampMode();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: レンズカバーステート取得
		/// </summary>
		public void CommandGetLensCoverState()
		{
			CThreadCommandGetLensCoverState command = new CThreadCommandGetLensCoverState();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 使用日数取得
		/// </summary>
		public void CommandGetUsageInformation()
		{
			CThreadCommandGetUsageInformation command = new CThreadCommandGetUsageInformation();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ランプ時間取得
		/// </summary>
		public void CommandGetLampTimeInformation(byte bytLamp)
		{
			CThreadCommandGetLampTimeInformation command = new CThreadCommandGetLampTimeInformation();
			// The lamp index byte goes into the command as given; which lamps are valid is not
			// checked here.
			command.Lamp = bytLamp;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: コマンド送信
		/// </summary>
		public void CommandSendCommand(byte[] command)
		{
			CThreadCommandSendCommand cmd = new CThreadCommandSendCommand();
			// The caller's byte array is handed to the command, and the message is sent by the
			// worker after this method has returned.
			cmd.SendCommand = command;
			ThreadEnqueue(cmd);
		}

		/// <summary>
		/// コマンド: すべて中止
		/// </summary>
		public void CommandAbort()
		{
			// Unlike ThreadAbort, this stop request is only queued, with no flag set and no wait,
			// and is handled by the worker like any other command.
			CThreadCommandAbort command = new CThreadCommandAbort();

			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: MACアドレス取得
		/// </summary>
		public void CommandGetMacAddress()
		{
			CThreadCommandGetMacAddress command = new CThreadCommandGetMacAddress();

			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ランプ残時間取得
		/// </summary>
		public void CommandGetLampRemainTime(byte bytLamp)
		{
			CThreadCommandGetLampRemainTime command = new CThreadCommandGetLampRemainTime();
			command.Lamp = bytLamp;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ランプ残量取得(%)
		/// </summary>
		public void CommandGetLampRemainPercent(byte bytLamp)
		{
			CThreadCommandGetLampRemainPercent command = new CThreadCommandGetLampRemainPercent();
			command.Lamp = bytLamp;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ランプ残量取得2(%)
		/// </summary>
		public void CommandGetLampRemainPercent2(byte bytLamp)
		{
			CThreadCommandGetLampRemainPercent2 command = new CThreadCommandGetLampRemainPercent2();
			command.Lamp = bytLamp;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 電源トグル
		/// </summary>
		public void CommandSetPowerToggle()
		{
			CThreadCommandSetPowerToggle command = new CThreadCommandSetPowerToggle();

			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: すべて取得
		/// </summary>
		public void CommandAllUpdate()
		{
			CThreadCommandAllUpdate command = new CThreadCommandAllUpdate();

			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ゲインすべて取得
		/// </summary>
		public void CommandGetAllGain(bool Ge3DGain)
		{
			CThreadCommandGetAllGain command = new CThreadCommandGetAllGain();
			// The flag picks whether the all-gain read also covers the 3D gains.
			command.Gain3D = Ge3DGain;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 3Dゲイン取得
		/// </summary>
		public void CommandGet3DGain(int gid, int gsid)
		{
			CThreadCommandGet3DGain command = new CThreadCommandGet3DGain();
			command.GainId = gid;
			command.SubNumber = gsid;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 3Dオプション取得
		/// </summary>
		public void CommandGet3DOption(int id)
		{
			CThreadCommandGet3DOption command = new CThreadCommandGet3DOption();
			command.Id = id;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 3Dゲイン設定
		/// </summary>
		/// <param name="gid">ゲインID</param>
		/// <param name="gsid">サブナンバー</param>
		/// <param name="mode">調整モード</param>
		/// <param name="value">パラメータ</param>
		public void CommandSet3DGain(int gid, int gsid, int mode, short value)
		{
			CThreadCommandSet3DGain command = new CThreadCommandSet3DGain();
			command.GainId = gid;
			command.SubNumber = gsid;
			// AdjMode is a plain int here, not the GAIN_ADJUST_MODE enum used by CommandSetGain.
			command.AdjMode = mode;
			command.Value = value;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 3Dオプション設定
		/// </summary>
		/// <param name="id">オプションID</param>
		/// <param name="value">パラメータ</param>
		public void CommandSet3DOption(int id, int value)
		{
			CThreadCommandSet3DOption command = new CThreadCommandSet3DOption();
			// The option id and value go into the command as given, with no range check.
			command.Id = id;
			command.Value = value;
			ThreadEnqueue(command);
		}
		/// <summary>
		/// コマンド: 機種依存オプション情報取得
		/// </summary>
		public void CommandGetSetupOptions()
		{
			CThreadCommandGetSetupOptions command = new CThreadCommandGetSetupOptions();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// ランプコントロール取得
		/// </summary>
		public void CommandGetLampSetups()
		{
			CThreadCommandGetLampSetups command = new CThreadCommandGetLampSetups();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// キーストン取得
		/// </summary>
		public void CommandGetKeystons()
		{
			CThreadCommandGetKeystons command = new CThreadCommandGetKeystons();
			ThreadEnqueue(command);
		}

		/// <summary>
		/// レンズシャッター制御
		/// </summary>
		/// <param name="ctl">0:Close 1:Open</param>
		public void CommandSetLensShutter(int ctl)
		{
			CThreadCommandSetLensShutter command = new CThreadCommandSetLensShutter();
			// The control value goes into the command as given; the comment gives 0 for close and
			// 1 for open.
			command.Control = ctl;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// レンズ制御
		/// </summary>
		/// <param name="ctl">0:レンズシフト+レンズ調整 1:レンズ調整のみ 2:レンズシフトのみ</param>
		public void CommandSetLensControl(int ctl, int dir)
		{
			CThreadCommandSetLensControl command = new CThreadCommandSetLensControl();
			command.Control = ctl;
			// The direction value is passed through with no check here.
			command.Direction = dir;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// ランプコントロール設定
		/// </summary>
		/// <param name="args">設定配列</param>
		public void CommandSetLampSetups(ArrayList args)
		{
			CThreadCommandSetLampSetups command = new CThreadCommandSetLampSetups();
			// The ArrayList goes into the command as given; its layout is read only when the
			// worker handles the command.
			command.ArgsList = args;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// キーストン設定
		/// </summary>
		/// <param name="gid">調整ID</param>
		/// <param name="gsid">サブID</param>
		/// <param name="mode">調整方向</param>
		/// <param name="value">値</param>
		/// <param name="adjreq">調整後リクエスト</param>
		public void CommandSetKeyston(int gid, int gsid, int mode, short value, bool adjreq)
		{
			CThreadCommandSetKeyston command = new CThreadCommandSetKeyston();
			command.GainId = gid;
			command.SubNumber = gsid;
			command.AdjMode = mode;
			command.Value = value;
			// ReqAfterAdj carries the caller's request for a follow-up after the adjustment into
			// the queued command.
			command.ReqAfterAdj = adjreq;
			ThreadEnqueue(command);
		}
		#endregion


		#region <スレッド以外のプロシージャ>
		/// <summary>
		/// チェックサムを計算
		/// </summary>
		/// <param name="bytSrc">演目配列</param>
		/// <param name="intBegin">開始位置</param>
		/// <param name="intEnd">終了位置</param>
		/// <returns>SUMチェック結果</returns>
		protected byte f_GetSum(byte[] bytSrc, int intBegin, int intEnd)
		{
			// A null array or a range that fails the check leaves the sum at 0, so a 0 checksum
			// can mean either empty input or a real sum.
			int intTmp = 0;

			if (bytSrc != null)
			{
				//sumを計算
				if (intBegin <= intEnd && intEnd < bytSrc.Length)
				{
					// Both ends are inclusive: begin 0 and end 2 add three bytes.
					for (int intCount = intBegin; intCount <= intEnd; ++intCount)
					{
						intTmp += bytSrc[intCount];
					}
					// Only the low byte is kept. Example: 0x80 + 0x90 + 0x10 = 0x120, masked to
					// 0x20. An int total cannot overflow until the range is over about 8.4 million
					// bytes.
					intTmp &= 0xff;
				}
			}

			return (byte)intTmp;
		}


		/// <summary>
		/// ProjectorData.cs GetPjErrMessageのスレッド版ここから引用
		/// ででている全てのエラー情報の解析結果を組み合わせたエラー情報を取得する。
		/// </summary>
		/// <param name="intMode">unit</param>
		/// <param name="blnNewErrorOnly">true:前回取得したものと今回取得したものが同じならﾌﾞﾚﾝｸﾘｽﾄ</param>
		/// <returns>エラー情報リスト</returns>
		public CPJErrorStatusList GetPjErrMessage(int intMode, bool blnNewErrorOnly)
		{
			// Each stored status is compared with its Current field; with new-only mode, an empty
			// list is returned when all five match.
			if (blnNewErrorOnly == true
				&& m_lngErrorSts == m_lngErrorStsCurrent
				&& m_srtDmdErrorSts == m_srtDmdErrorStsCurrent
				&& m_bytSwErrorSts == m_bytSwErrorStsCurrent
				&& m_bytPcErrorSts == m_bytPcErrorStsCurrent
				&& m_lngOtherErrorSts == m_lngOtherErrorStsCurrent)
			{
				return new CPJErrorStatusList();
			}

			// A zero main status gives an empty list even when the DMD, switch, PC or other status
			// fields are not zero.
			if (m_lngErrorSts == 0) return new CPJErrorStatusList();

			//システムメッセージに対する改行
			string sNewLine = "";
			// Mode 0 joins messages with CRLF; any other value joins them with a comma and a
			// space.
			if (intMode == 0)
				sNewLine = "\r\n";
			else
				sNewLine = ", ";

			// CommonErrSts builds the list, and it gets the same new-only flag.
			return CommonErrSts(sNewLine, blnNewErrorOnly);
		}
		#endregion
	}
}
