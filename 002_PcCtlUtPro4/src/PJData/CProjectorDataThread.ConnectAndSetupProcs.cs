/*
 * Runs projector work on the data thread: lamp and keystone get and set commands, connect and
 * reconnect, and reads of source information, error status and projector name. The command methods
 * check for a stop request, an existing connection, a lens-control profile and the 1W standby flag
 * before they touch m_Transport. They report failures through f_ProcessError and success through
 * f_ProcessCompleted. The underscore helpers take blProcessError to choose between reporting an
 * error themselves and only returning its code, and the reading helpers first leave
 * OM_ONLINE_CHANGING by reconnecting through _ConnectProc. In OM_OFFLINE mode nothing is sent:
 * values are copied from m_opOfflineProjector or only cached, and progress is set to full.
 * Connection state lives in shared fields such as m_Transport, m_intOfflineMode,
 * m_csConnectionStatus and m_CurrentProfile, so a connect must succeed before a read uses
 * m_Transport.
 */
using System;
using PelviNex;
using CommonLib;
using System.Diagnostics;
using RS232C;
using System.Text;
using System.Data;
using System.Windows.Forms;

namespace PJData
{
	/// <summary>
	/// スレッド実行データ処理モジュールクラス
	/// </summary>
	public partial class CProjectorDataThread : CProjectorData, IDisposable
	{
//#region メソッド (GetCommand)

		/// <summary>
		/// 光源情報取得スレッド処理
		/// </summary>
		/// <param name="command">取得コマンド情報(CThreadCommand)</param>
		protected void GetLampSetupsProc(CThreadCommandBase command)
		{
			// A pending stop request is reported as a user stop with error code None before any
			// connection check, so a stopped thread sends nothing to the projector.
			if( this.CheckStop( true ) ){
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, (int)PjException.ErrorCode.None);
				return;
			}

			// When there is no connection the method returns here without calling
			// f_ProcessCompleted.
			if( !this.f_IsConnectionExist( true, command ) )
				return;
            // In 1W standby the read is refused with a ResponseError result and nothing is sent.
            if (m_blnIsIn1WStandby)
            {
                PjException pje = new PjException(PjException.ErrorCode.ResponseError);
                f_ProcessError(f_CreateResultString(command, pje), m_DataID, command, (pje == null) ? 0 : (int)pje.Code);
                return;
            }

			// A negative result ends the method without f_ProcessCompleted; zero or positive
			// counts as success.
			if( this._GetLampSetups( true, command ) < 0 )
				return;

			//処理正常終了
			f_ProcessCompleted(null, m_DataID, command);
		}

		/// <summary>
		/// キーストン情報取得スレッド処理
		/// </summary>
		/// <param name="command">取得コマンド情報(CThreadCommand)</param>
		protected void GetKeystonsProc(CThreadCommandBase command)
		{
			// The checks run in the same order as in GetLampSetupsProc: stop request, connection,
			// 1W standby, then the read through _GetKeystons.
			if( this.CheckStop( true ) ){
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, (int)PjException.ErrorCode.None);
				return;
			}

			if( !this.f_IsConnectionExist( true, command ) )
				return;

            // The standby refusal uses the same ResponseError result as the lamp read.
            if (m_blnIsIn1WStandby)
            {
                PjException pje = new PjException(PjException.ErrorCode.ResponseError);
                f_ProcessError(f_CreateResultString(command, pje), m_DataID, command, (pje == null) ? 0 : (int)pje.Code);
                return;
            }

            if (this._GetKeystons(true, command) < 0)
                return;

			//処理正常終了
			f_ProcessCompleted(null, m_DataID, command);
		}

		/// <summary>
		/// 光源情報設定スレッド処理
		/// </summary>
		/// <param name="command">設定コマンド情報(CThreadCommandSetLampSetups)</param>
		protected void SetLampSetupsProc(CThreadCommandBase command)
		{
			// The command must be a CThreadCommandSetLampSetups, or this cast throws. Its list can
			// hold CSetupOptionsArgs of several kinds, and only SAK_LAMP items are used.
			System.Collections.ArrayList alKey = ((CThreadCommandSetLampSetups)command).ArgsList;

			//オフライン時は保持データのみ更新する
			if( CProjectorDataThread.OFFLINE_MODE.OM_OFFLINE == this.m_intOfflineMode ){
				// Offline there is no projector I/O. Each lamp item only overwrites the matching
				// cached field, so a later item with the same Id wins, and an Id outside the five
				// cases is ignored.
				foreach( CSetupOptionsArgs opset in alKey ){
					if( opset.Kind != CSetupArgsKind.SAK_LAMP )
						continue;

					LAMP_SETUP_PARAMETER pr = (LAMP_SETUP_PARAMETER)opset.Param;

					switch( pr.Id ){
						case LAMP_SETUP_ID.MODE:
							this.m_LampMode = (LAMP_MODE)pr.Value;
							break;
						case LAMP_SETUP_ID.SELECT:
							this.m_LampSelect = pr.Value;
							break;
						case LAMP_SETUP_ID.INTERVAL_MODE:
							this.m_LampIntervalMode = pr.Value;
							break;
						case LAMP_SETUP_ID.SWITCHING_TIME:
							this.m_LampSwitchingTime = pr.Value;
							break;
						case LAMP_SETUP_ID.SWITCHING_DAY:
							this.m_LampSwitchingDay = pr.Value;
							break;
					}
				}
				// Progress is set to its maximum so the offline update reads as finished.
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;

				//処理正常終了
				f_ProcessCompleted(null, m_DataID, command);
				return;
			}

			//スリープ・１Ｗスタンバイ状態のときは、プロジェクタ接続状態に戻す
			if( CProjectorDataThread.OFFLINE_MODE.OM_ONLINE_CHANGING == this.m_intOfflineMode ){
				// Leaving sleep or 1W standby: the mode is set to online first, then a full
				// _ConnectProc builds a new transport, and a negative result ends the method.
				this.m_intOfflineMode = CProjectorDataThread.OFFLINE_MODE.OM_ONLINE;
				if (0 > this._ConnectProc(true, command))	// 2.149.115
					return;
			}

			if( this.CheckStop( true ) ){
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, (int)PjException.ErrorCode.None);
				return;
			}

			if( !this.f_IsConnectionExist( true, command ) )
				return;
            // A loaded profile without IsLensCtrl rejects the command as not supported. With no
            // profile loaded, the command goes on.
            CProfileList pfl = m_Profiles;
            if ((pfl != null) && (!pfl.IsLensCtrl)){
                f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"), m_DataID, command, (int)PjException.ErrorCode.None);
                return;
            }

            // Standby is checked after the reconnect above, so a projector still in 1W standby
            // gets a ResponseError result.
            if (m_blnIsIn1WStandby)
            {
                PjException pje = new PjException(PjException.ErrorCode.ResponseError);
                f_ProcessError(f_CreateResultString(command, pje), m_DataID, command, (pje == null) ? 0 : (int)pje.Code);
                return;
            }

			// Items are sent one at a time. The first failed send stops the loop, so earlier items
			// stay applied on the projector and in the cached fields, and later items are never
			// sent.
			foreach( CSetupOptionsArgs opset in alKey ){
				if( opset.Kind != CSetupArgsKind.SAK_LAMP )
					continue;

				LAMP_SETUP_PARAMETER pr = (LAMP_SETUP_PARAMETER)opset.Param;

				// The cached field for this item changes only after _SetLampSetupsProc succeeds.
				if (this._SetLampSetupsProc(command, pr) < 0)
					return;

				switch( pr.Id ){
					case LAMP_SETUP_ID.MODE:
						this.m_LampMode = (LAMP_MODE)pr.Value;
						break;
					case LAMP_SETUP_ID.SELECT:
						this.m_LampSelect = pr.Value;
						break;
					case LAMP_SETUP_ID.INTERVAL_MODE:
						this.m_LampIntervalMode = pr.Value;
						break;
					case LAMP_SETUP_ID.SWITCHING_TIME:
						// Online, the switching time is stored with the value in both bytes: 5
						// gives (5<<8)|5 = 0x0505 = 1285. The offline branch stores the raw value
						// instead.
						int intSec = pr.Value;
						this.m_LampSwitchingTime = (short)((short)(intSec<<8) | (short)(intSec));
						break;
					case LAMP_SETUP_ID.SWITCHING_DAY:
						this.m_LampSwitchingDay = pr.Value;
						break;
				}
			}

			//処理正常終了
			f_ProcessCompleted(null, m_DataID, command);
		}

		/// <summary>
		/// キーストン調整スレッド処理
		/// </summary>
		/// <param name="command">設定コマンド情報(CThreadCommandSetKeyston)</param>
		protected void SetKeystonProc(CThreadCommandBase command)
		{
			// The command must be a CThreadCommandSetKeyston, or this cast throws.
			CThreadCommandSetKeyston cm = (CThreadCommandSetKeyston)command;

			//オフライン時は保持データのみ更新する
			if( CProjectorDataThread.OFFLINE_MODE.OM_OFFLINE == this.m_intOfflineMode ){
				// Offline, only gain 21 with sub number 0 or 1 is mirrored into m_KeystoneH or
				// m_KeystoneV. Any other gain is not stored, yet the command still completes
				// successfully.
				if( cm.GainId == 21 && cm.SubNumber == 0 )
					this.m_KeystoneH.CurrentVal = cm.Value;
				else if( cm.GainId == 21 && cm.SubNumber == 1 )
					this.m_KeystoneV.CurrentVal = cm.Value;

				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;

				//処理正常終了
				f_ProcessCompleted(null, m_DataID, command);
				return;
			}

			// Same return from standby as in SetLampSetupsProc: switch to online, reconnect, and
			// stop on a negative result.
			if( CProjectorDataThread.OFFLINE_MODE.OM_ONLINE_CHANGING == this.m_intOfflineMode ){
				this.m_intOfflineMode = CProjectorDataThread.OFFLINE_MODE.OM_ONLINE;
				if (0>this._ConnectProc(true, command))		// 2.149.115
					return;
			}

			if( this.CheckStop( true ) ){
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command, (int)PjException.ErrorCode.None);
				return;
			}

			if( !this.f_IsConnectionExist( true, command ) )
				return;

			// The keystone command is also gated on IsLensCtrl when a profile is loaded.
			CProfileList pfl = m_Profiles;
            if ((pfl != null) && !pfl.IsLensCtrl){
                f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"), m_DataID, command, (int)PjException.ErrorCode.None);
                return;
            }

            if (m_blnIsIn1WStandby)
            {
                PjException pje = new PjException(PjException.ErrorCode.ResponseError);
                f_ProcessError(f_CreateResultString(command, pje), m_DataID, command, (pje == null) ? 0 : (int)pje.Code);
                return;
            }

			// SetGain's return value is not used; success is judged only by LastError afterwards.
			m_Transport.SetGain(cm.GainId, cm.SubNumber, cm.AdjMode ,cm.Value, this.m_TimeOut);

			// A transport error is reported with the text from f_CreateResultString and the
			// transport's error code.
			if( PjException.ErrorCode.None != m_Transport.LastError.Code ){
				PjException pje = m_Transport.LastError;

				//PJ異常通知(エラー文字列取得:スレッド処理可能)
				f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (pje == null) ? 0 : (int)pje.Code);
				return;
			}

			// With ReqAfterAdj set, the adjusted keystone is read back so the cached H or V value
			// matches the projector. Other gain ids are not read back.
			if (cm.ReqAfterAdj)
			{
				if( cm.GainId == 21 && cm.SubNumber == 0 &&
					this._GetKeystoneHProc(true, command) < 0 )
					return;

				if( cm.GainId == 21 && cm.SubNumber == 1 &&
					this._GetKeystoneVProc(true, command) < 0 )
					return;
			}

			//処理正常終了
			f_ProcessCompleted(null, m_DataID, command);
		}

//#endregion

//#region メソッド (GetProc)

		/// <summary>
		/// プロジェクタとシリアル接続する(スレッド処理)
		/// </summary>
		/// <param name="blProcessError">エラー時の処理フラグ(true:スレッド処理でエラー処理と実行中止,false:戻り値でエラーを判断)</param>
		/// <param name="command">接続するポート番号(CThreadCommandConnect)</param>
		/// <returns>成功：0以外 失敗：0以下(interger)</returns>
		protected int _ConnectProc(bool blProcessError, CThreadCommandBase command)
		{
			// The connection data comes from the fields CommandConnect stored, so callers such as
			// SetLampSetupsProc can pass their own command here when they leave OM_ONLINE_CHANGING.
			if( CProjectorDataThread.OFFLINE_MODE.OM_OFFLINE != this.m_intOfflineMode ){
				// Any mode other than OM_OFFLINE connects for real. OM_ONLINE_CHANGING is cleared
				// first, so helpers that check for it do not call _ConnectProc again.
				if( CProjectorDataThread.OFFLINE_MODE.OM_ONLINE_CHANGING == this.m_intOfflineMode )
					this.m_intOfflineMode = CProjectorDataThread.OFFLINE_MODE.OM_ONLINE;

				//接続文字列作成
				if(m_Transport!=null){
					// The previous transport is disposed before a new one is made, so only one
					// transport is held at a time.
					m_Transport.Dispose();
					m_Transport=null;
				}

				PjControl pjc = _Connect( blProcessError, this.m_ConnectType, this.m_ConnectName, this.m_ConnectNumber, command );
				// The field is assigned even when null, so later code sees no transport after a
				// failed connect.
				this.m_Transport = pjc;
				// A null result from _Connect marks the status CS_CONNECTFAILED and returns -1.
				if( pjc == null ){
					this.m_csConnectionStatus = CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED;
					return -1;
				}

				// A transport can exist and still carry an error. Its code is kept in
				// m_LastPjException and returned as the result, and the status becomes
				// CS_CONNECTFAILED.
				if( this.m_Transport.LastError.Code != PjException.ErrorCode.None ){
					m_LastPjException = this.m_Transport.LastError;

					//PJ異常通知(エラー文字列取得:スレッド処理可能)
					if( blProcessError ){
						// The error is reported only when blProcessError is true; otherwise the
						// caller judges it from the returned code.
						PjException pje = m_LastPjException;
						f_ProcessError(f_CreateResultString(command, m_LastPjException), m_DataID, command, (pje == null) ? 0 : (int)pje.Code);
					}
					PjException.ErrorCode ecd = m_Transport.LastError.Code;

					this.m_csConnectionStatus = CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED;
		            return (int)ecd;                            // '03.05.19
				}
				//プログレスバー更新イベントプロシージャ作成
                // DLLイベント登録 '08.11.19
                if (m_Transport != null)                    // '08.11.25
                {
                    // Progress, send and response events are wired to each new transport. The old
                    // transport was disposed, so handlers are not added twice to one object.
                    m_Transport.OnProgress += new PjControl.ProgressEventHandler(this.f_ProgressUpdate);
                    m_Transport.OnSend += new PjControl.SendEventHandler(this.f_OnSendProc);
                    m_Transport.OnResponse += new PjControl.ResponseEventHandler(this.f_OnResponseProc);
                }

				// The status is CS_CONNECTED before _GetPjSettingInfo runs, and that read's result
				// becomes the return value of the whole connect.
				this.m_csConnectionStatus = CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED;

		        int int_res = this._GetPjSettingInfo(blProcessError, command);

                // 送受信Ｉ／Ｆエラー発生時は、切断しておく '08.12.17
                if (int_res == (int)PjException.ErrorCode.InterfaceError)
                {
		            this.m_csConnectionStatus = CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION;
                    m_blnTransportError = true;
                    this.m_Transport.Disconnect();
                    if(m_Transport!=null){
						m_Transport.Dispose();
						m_Transport=null;
					}
					
					this.m_Transport = null;
                }
                return int_res;
			}else{
				// Offline connect: there is no I/O, and the model identity and name are copied
				// from m_opOfflineProjector. The ID is marked valid before UpdateCurrentProfile
				// runs, its result is not used, and the method returns 0.
				this.m_csConnectionStatus = CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED;

				this.m_bytModelBase = m_opOfflineProjector.m_bytModelBase;
				this.m_bytModelID = m_opOfflineProjector.m_bytModelID;
				this.m_bytModelType = m_opOfflineProjector.m_bytModelType;
				this.m_bytModelYear = m_opOfflineProjector.m_bytModelYear;
				m_LastModelName = m_opOfflineProjector.m_LastModelName;
                m_blnProjectorIDValidate = true;
				UpdateCurrentProfile(blProcessError, command);
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;

				return 0;
			}
		}

		/// <summary>
		/// プロジェクタと再度シリアル接続する(スレッド処理)
		/// </summary>
		/// <param name="blProcessError">エラー時の処理フラグ(true:スレッド処理でエラー処理と実行中止,false:戻り値でエラーを判断)</param>
		/// <param name="command">接続するポート番号(CThreadCommandConnect)</param>
		/// <returns>成功：0以外 失敗：0以下(interger)</returns>
		protected int _ReConnectProc(bool blProcessError ,CThreadCommandBase command)
		{
			// There are three paths: offline copies the stored data, OM_ONLINE_CHANGING does a
			// full _ConnectProc, and plain online reconnects the existing transport.
			if(CProjectorDataThread.OFFLINE_MODE.OM_OFFLINE != this.m_intOfflineMode ){
				if(CProjectorDataThread.OFFLINE_MODE.OM_ONLINE_CHANGING != this.m_intOfflineMode ){
					//再接続
					if( this.m_Transport == null ){
						//m_Transportがnullになる状況というのはおかしい
						//一旦接続してみる
						if( this.m_ConnectName == null || this.m_ConnectNumber == null){
							// Without a stored m_ConnectName and m_ConnectNumber there is nothing
							// to reconnect to, so -1 is returned with only a debug print and no
							// error report.
							System.Diagnostics.Debug.Print("■ Reconnect Error : This connection has never been connected.");
							return -1;
						}
						else{
							// A missing transport is rebuilt through _Connect with error reporting
							// forced on, whatever blProcessError says. Events are then wired as in
							// _ConnectProc.
							this.m_Transport = this._Connect(true, this.m_ConnectType, this.m_ConnectName, this.m_ConnectNumber, command);
							if( this.m_Transport==null )
								return -1;

                            // DLLイベント登録 '08.11.19
                            if (m_Transport != null)                    // '08.11.25
                            {
                                m_Transport.OnProgress += new PjControl.ProgressEventHandler(this.f_ProgressUpdate);
                                m_Transport.OnSend += new PjControl.SendEventHandler(this.f_OnSendProc);
                                m_Transport.OnResponse += new PjControl.ResponseEventHandler(this.f_OnResponseProc);
                            }
                        }
                    }else{
						// An existing transport is reconnected in place, and no handlers are added
						// again.
						this.m_Transport.Reconnect();
					}
					// On failure, the profile and the ID validation flag are cleared and the
					// transport is disposed, so the next call takes the null-transport path. The
					// profile itself belongs to the profile list and stays undisposed.
					if( this.m_Transport.LastError.Code != PjException.ErrorCode.None ){
						// On failure the profile and the ID flag are cleared, then the transport
						// is disposed below, so the next call takes the null-transport path.
						this.f_ConnectFailedInit();
						this.m_blnTransportError = true;
                        this.m_blnProjectorIDValidate = false;
                        m_CurrentProfile = null;

		                //PJ異常通知(エラー文字列取得:スレッド処理可能)
						if (blProcessError)
						{
                            PjException pje = m_Transport.LastError;
						    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (pje == null) ? 0 : (int)pje.Code);							
						}

                        // The error code is read before the transport is disposed, and it is
                        // returned as the result.
                        PjException.ErrorCode ecdReconnect = m_Transport.LastError.Code;

                        //再接続失敗なら切断する                        '02.10.03
                        if( this.m_Transport != null )
                        {
                            this.m_Transport.Disconnect();
							if(m_Transport!=null){
								m_Transport.Dispose();
								m_Transport=null;
							}
							
                            this.m_Transport = null;
                        }
		                
                        return (int)ecdReconnect;
					}
					else
						this.m_csConnectionStatus = CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED;
				        int int_res = this._GetPjSettingInfo(blProcessError, command);

                        // 送受信Ｉ／Ｆエラー発生時は、切断しておく '08.12.17
                        if (int_res == (int)PjException.ErrorCode.InterfaceError)
                        {
		                    this.m_csConnectionStatus = CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION;
                            this.m_blnTransportError = true;
                            this.m_Transport.Disconnect();
                            if (this.m_Transport != null)
                            {
                                this.m_Transport.Dispose();
                                this.m_Transport = null;
                            }
                        }
                        return int_res;
				}else{
					// Leaving sleep or 1W standby needs a new connection: the mode is set to
					// online and _ConnectProc builds a new transport, with true passed for error
					// handling.
					this.m_intOfflineMode =CProjectorDataThread.OFFLINE_MODE.OM_ONLINE;	// 2.150.99
					return this._ConnectProc(true, command);
				}
			}else{
				this.m_csConnectionStatus = CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED;

				this.m_bytModelBase = m_opOfflineProjector.m_bytModelBase;
				this.m_bytModelID = m_opOfflineProjector.m_bytModelID;
				this.m_bytModelType = m_opOfflineProjector.m_bytModelType;
				this.m_bytModelYear = m_opOfflineProjector.m_bytModelYear;
				this.m_LastModelName = m_opOfflineProjector.m_LastModelName;
				// Unlike the offline path of _ConnectProc, the ID flag here takes the result of
				// UpdateCurrentProfile.
				this.m_blnProjectorIDValidate = UpdateCurrentProfile(blProcessError, command);
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
		}

		/// <summary>
		/// ソース信号情報取得2を実行し戻り値保持(スレッド処理)
		/// </summary>
		/// <param name="blProcessError">エラー時の処理フラグ(true:スレッド処理でエラー処理と実行中止,false:戻り値でエラーを判断)</param>
		/// <returns>PJ通信エラー：0以外(int) 成功：0</returns>
		/// <param name="command">コマンド情報(CThreadCommand)</param>
		protected int _GetSourceInformation2Proc(bool blProcessError, CThreadCommandBase command)
		{
			// Fills m_LastSignalName, m_LastFreqH, m_LastFreqV and m_LastSyncPol, either from the
			// projector or, offline, from m_opOfflineProjector.
			byte[] bSrcName=null, bSrcFreqH=null, bSrcFreqV=null, bSrcSyncPol=null;
			if( this.m_intOfflineMode != OFFLINE_MODE.OM_OFFLINE ){
				// When leaving standby, the method reconnects first, and a negative connect result
				// is passed back unchanged.
				if( CProjectorDataThread.OFFLINE_MODE.OM_ONLINE_CHANGING == this.m_intOfflineMode ){
					this.m_intOfflineMode = CProjectorDataThread.OFFLINE_MODE.OM_ONLINE;
					int intConRet = this._ConnectProc(blProcessError, command);
					if(0>intConRet)
						return intConRet;
				}

                // A profile with all four items disabled shows "---" without asking. Without a
                // profile the request is sent and the null branches below decode every string.
                if (m_CurrentProfile != null &&
                    !m_CurrentProfile.ReqSourceNameEnabled &&
                    !m_CurrentProfile.ReqHFrequencyEnabled &&
                    !m_CurrentProfile.ReqVFrequencyEnabled &&
                    !m_CurrentProfile.ReqSyncPolarityEnabled)
                {
                    this.m_LastSignalName = "---";
                    this.m_LastFreqH = "---";
                    this.m_LastFreqV = "---";
                    this.m_LastSyncPol = "---";
                    return 0;
                }
                CProfile pfl = m_CurrentProfile;
                if (pfl != null && !pfl.ReqSourceNameEnabled && !pfl.ReqHFrequencyEnabled && !pfl.ReqVFrequencyEnabled && !pfl.ReqSyncPolarityEnabled)
                {
                    this.m_LastSignalName = "---";
                    this.m_LastFreqH = "---";
                    this.m_LastFreqV = "---";
                    this.m_LastSyncPol = "---";
                    return 0;
                }   
				// Each of the four values is read into its own 16-byte buffer.
				bSrcName	 = new byte[16];
				bSrcFreqH	 = new byte[16];
				bSrcFreqV	 = new byte[16];
				bSrcSyncPol	 = new byte[16];
				// m_intPJCodepage goes to the transport, while the decoding below uses
				// m_intPJEncodingCodepage.
				int nRet = m_Transport.GetSourceInformation2(m_intPJCodepage, ref bSrcName, ref bSrcFreqH, ref bSrcFreqV, ref bSrcSyncPol, m_TimeOut);	// Encoding対応 '03.12.11
			
				//戻り値エラーの場合
				if (m_Transport.LastError.Code != PjException.ErrorCode.None){
					if (blProcessError){
                        PjException pje = m_Transport.LastError;
	                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (pje == null) ? 0 : (int)pje.Code);
					}
					return (int)m_Transport.LastError.Code;
				}

				//信号名
                if (m_CurrentProfile == null)
                {
                    // The bytes are decoded whole, then cut at the first NUL. For example, "ABC"
                    // followed by zero bytes gives "ABC", and a buffer without a NUL keeps the
                    // full decoded string.
                    m_LastSignalName = System.Text.Encoding.GetEncoding(m_intPJEncodingCodepage).GetString(bSrcName);
                    //NULL文字を除算
                    if (m_LastSignalName.IndexOf('\0') >= 0)
                    {
                        m_LastSignalName = m_LastSignalName.Substring(0, m_LastSignalName.IndexOf('\0'));
                    }
                }
                else
                {
                    // With a profile, each item is decoded only when its Req flag is on. A
                    // disabled item shows "---" even though all four items were requested.
                    if (m_CurrentProfile.ReqSourceNameEnabled)
                    {
                        m_LastSignalName = System.Text.Encoding.GetEncoding(m_intPJEncodingCodepage).GetString(bSrcName);
                        //NULL文字を除算
                        if (m_LastSignalName.IndexOf('\0') >= 0)
                        {
                            m_LastSignalName = m_LastSignalName.Substring(0, m_LastSignalName.IndexOf('\0'));
                        }
                    }
                    else
                    {
                        m_LastSignalName = "---";
                    }
                }
                //水平周波数
                if (m_CurrentProfile == null)
                {
                    m_LastFreqH = System.Text.Encoding.GetEncoding(m_intPJEncodingCodepage).GetString(bSrcFreqH);
                    //NULL文字を除算
                    if (m_LastFreqH.IndexOf('\0') >= 0)
                    {
                        m_LastFreqH = m_LastFreqH.Substring(0, m_LastFreqH.IndexOf('\0'));
                    }
                }
                else
                {
                    if (m_CurrentProfile.ReqHFrequencyEnabled)
                    {
                        m_LastFreqH = System.Text.Encoding.GetEncoding(m_intPJEncodingCodepage).GetString(bSrcFreqH);
                        //NULL文字を除算
                        if (m_LastFreqH.IndexOf('\0') >= 0)
                        {
                            m_LastFreqH = m_LastFreqH.Substring(0, m_LastFreqH.IndexOf('\0'));
                        }
                    }
                    else
                    {
                        m_LastFreqH = "---";
                    }
                }
				//垂直周波数
                if (m_CurrentProfile == null)
                {
                    m_LastFreqV = System.Text.Encoding.GetEncoding(m_intPJEncodingCodepage).GetString(bSrcFreqV);
                    //NULL文字を除算
                    if (m_LastFreqV.IndexOf('\0') >= 0)
                    {
                        m_LastFreqV = m_LastFreqV.Substring(0, m_LastFreqV.IndexOf('\0'));
                    }
                }
                else
                {
                    if (m_CurrentProfile.ReqVFrequencyEnabled)
                    {
                        m_LastFreqV = System.Text.Encoding.GetEncoding(m_intPJEncodingCodepage).GetString(bSrcFreqV);
                        //NULL文字を除算
                        if (m_LastFreqV.IndexOf('\0') >= 0)
                        {
                            m_LastFreqV = m_LastFreqV.Substring(0, m_LastFreqV.IndexOf('\0'));
                        }
                    }
                    else
                    {
                        m_LastFreqV = "---";
                    }
                }
				//同期極性
                if (m_CurrentProfile == null)
                {
                    m_LastSyncPol = System.Text.Encoding.GetEncoding(m_intPJEncodingCodepage).GetString(bSrcSyncPol);
                    //NULL文字を除算
                    if (m_LastSyncPol.IndexOf('\0') >= 0)
                    {
                        m_LastSyncPol = m_LastSyncPol.Substring(0, m_LastSyncPol.IndexOf('\0'));
                    }
                }
                else
                {
                    if (m_CurrentProfile.ReqSyncPolarityEnabled)
                    {
                        m_LastSyncPol = System.Text.Encoding.GetEncoding(m_intPJEncodingCodepage).GetString(bSrcSyncPol);
                        //NULL文字を除算
                        if (m_LastSyncPol.IndexOf('\0') >= 0)
                        {
                            m_LastSyncPol = m_LastSyncPol.Substring(0, m_LastSyncPol.IndexOf('\0'));
                        }
                    }
                    else
                    {
                        m_LastSyncPol = "---";
                    }
                }
				// Success returns the return value of GetSourceInformation2.
				return nRet;
			}else{
                // Offline, the four strings are copied from m_opOfflineProjector and progress is
                // set to full.
                m_LastSignalName = m_opOfflineProjector.m_LastSignalName;
                m_LastFreqH = m_opOfflineProjector.m_LastFreqH;
				m_LastFreqV = m_opOfflineProjector.m_LastFreqV;
				m_LastSyncPol = m_opOfflineProjector.m_LastSyncPol;
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
		}

		/// <summary>
		/// エラー状態取得を実行し戻り値保持(スレッド処理)
		/// </summary>
		/// <param name="blProcessError">エラー時の処理フラグ(true:スレッド処理でエラー処理と実行中止,false:戻り値でエラーを判断)</param>
		/// <returns>PJ通信エラー：0以外(int) 成功：0</returns>
		/// <param name="command">コマンド情報(CThreadCommand)</param>
		protected int _GetErrorStatusProc(bool blProcessError, CThreadCommandBase command)
		{
			byte[] bRemarks = null;
			// The values of the previous read become the snapshot that GetPjErrMessage compares
			// with when it is asked for new errors only.
			this.m_lngErrorStsCurrent = this.m_lngErrorSts;
			this.m_srtDmdErrorStsCurrent = this.m_srtDmdErrorSts;
			this.m_bytSwErrorStsCurrent = this.m_bytSwErrorSts;
			this.m_bytPcErrorStsCurrent = this.m_bytPcErrorSts;
			this.m_lngOtherErrorStsCurrent = this.m_lngOtherErrorSts;
			if( this.m_intOfflineMode != OFFLINE_MODE.OM_OFFLINE ){
				// When leaving standby, the method reconnects first, and a negative connect result
				// is passed back unchanged.
				if(m_intOfflineMode ==OFFLINE_MODE.OM_ONLINE_CHANGING){
					m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
					int intConRet = this._ConnectProc(blProcessError, command);
					if(0>intConRet)
						return intConRet;
				}
                // A profile without ReqRemarkEnabled skips the request and sets all five status
                // fields to 0. The earlier values were already saved in the *Current snapshot
                // above.
                if( m_CurrentProfile != null && !m_CurrentProfile.ReqRemarkEnabled)
                {
                    this.m_lngErrorSts = 0;
                    this.m_srtDmdErrorSts = 0;
                    this.m_bytSwErrorSts = 0;
                    this.m_bytPcErrorSts = 0;
                    this.m_lngOtherErrorSts = 0;
                    return 0;
                }
				// The 12 bytes are laid out as follows: bytes 0-3 hold m_lngErrorSts, 4-5
				// m_srtDmdErrorSts, 6 m_bytSwErrorSts, 7 m_bytPcErrorSts and 8-11
				// m_lngOtherErrorSts.
				bRemarks	 = new byte[12];		
				int nRet = m_Transport.GetErrorStatus(ref bRemarks, m_TimeOut);
				//戻り値エラーの場合
				if (m_Transport.LastError.Code != PjException.ErrorCode.None){
					// On a transport error the status fields keep their previous values, and the
					// error code is returned.
					if(blProcessError){
                        PjException pje = m_Transport.LastError;
	                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (pje == null) ? 0 : (int)pje.Code);
					}
					return (int)m_Transport.LastError.Code;
				}
                // Multi-byte fields are little-endian: bytes 01 02 00 00 give 0x00000201 = 513.
                this.m_lngErrorSts = ( ( ( bRemarks[3] << 8 ) | bRemarks[2] ) << 8 | bRemarks[1] ) << 8 | bRemarks[0];
                // Bytes 4 and 5 form a short the same way, so 0x34 then 0x12 gives 0x1234.
                this.m_srtDmdErrorSts = (short)(( bRemarks[5] << 8 ) | bRemarks[4] );
                this.m_bytSwErrorSts = bRemarks[6];
                this.m_bytPcErrorSts = bRemarks[7];
                this.m_lngOtherErrorSts = ( ( ( bRemarks[11] << 8 ) | bRemarks[10] ) << 8 | bRemarks[9] ) << 8 | bRemarks[8];

				return nRet;
			}else{
                // Offline, nothing is read and all status fields are set to 0.
                this.m_lngErrorSts = 0;
                this.m_srtDmdErrorSts = 0;
                this.m_bytSwErrorSts = 0;
                this.m_bytPcErrorSts = 0;
                this.m_lngOtherErrorSts = 0;
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
		}

		/// <summary>
		/// プロジェクタ名情報取得を実行する(スレッド処理)
		/// </summary>
		/// <param name="blProcessError">エラー時の処理フラグ(true:スレッド処理でエラー処理と実行中止,false:戻り値でエラーを判断)</param>
		/// <param name="command">コマンド情報(CThreadCommand)</param>
		/// <returns>PJ通信エラー：0以外(int) 成功:0</returns>
		protected int _GetProjectorNameProc(bool blProcessError, CThreadCommandBase command)
		{
			// The name is read into a 50-byte buffer, decoded with m_intPJEncodingCodepage and cut
			// at the first NUL.
			byte[] bPJName = new byte[50];
			if(this.m_intOfflineMode != OFFLINE_MODE.OM_OFFLINE ){
				if(CProjectorDataThread.OFFLINE_MODE.OM_ONLINE_CHANGING == this.m_intOfflineMode ){
					this.m_intOfflineMode = CProjectorDataThread.OFFLINE_MODE.OM_ONLINE;
					// When leaving standby, the method reconnects first, and a negative connect
					// result is passed back unchanged.
					int intConRet = this._ConnectProc(blProcessError, command);
					if(0>intConRet)	// 2.136.38
						return intConRet;
				}
                // When the profile disables the name request, the name becomes empty rather than
                // "---". Without a profile the name is asked for.
                if (m_CurrentProfile != null && !m_CurrentProfile.ReqProjectorNameEnabled)
                {
                    m_LastProjectorName = "";
                    return 0;
                }
				// On error m_LastProjectorName keeps its previous value, and the error code is
				// returned.
				int nRet = m_Transport.GetProjectorName(ref bPJName, m_TimeOut);
				if (m_Transport.LastError.Code != PjException.ErrorCode.None){
					//戻り値エラーの場合
					if (blProcessError){
                        PjException pje = m_Transport.LastError;
	                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (pje == null) ? 0 : (int)pje.Code);
					}
					return (int)m_Transport.LastError.Code;
				}
				m_LastProjectorName = System.Text.Encoding.GetEncoding(m_intPJEncodingCodepage).GetString(bPJName);      // Encoding対応 '03.12.11
                //NULL文字を除算
                if (m_LastProjectorName.IndexOf('\0') >= 0)
                {
                    m_LastProjectorName = m_LastProjectorName.Substring(0, m_LastProjectorName.IndexOf('\0'));
                }
                return nRet;
			}else{
				// Offline, the name is copied from m_opOfflineProjector and progress is set to
				// full.
				m_LastProjectorName = m_opOfflineProjector.m_LastProjectorName;
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
		}

		/// <summary>
		/// 機械識別子－機種名テーブルより、機種名を取得。
		/// </summary>
		/// <param name="id">機械識別子（0x00～）</param>
		/// <param name="type">機器識別子（プロジェクタタイプ）（0x00～）</param>
		/// <param name="ver">機器識別子（プロジェクタバージョン）（0x00～）</param>
		/// <param name="base">機器識別子（表示デバイスベース情報 ）（0x00～）</param>
		/// <returns>機種名</returns>
		protected string _GetModelName(byte id, byte type, byte ver, byte @base)
		{
			// The machine id, type and version are packed into 24 bits with id highest: id 2, type
			// 1 and ver 3 give 0x020103.
			int nModelData = ((id << 8 | type) << 8 | ver);
	
			// An exact match of the packed value returns the listed name.
			switch(nModelData){
				//'ModelName
				case 0x000000:	return "XT5000";
				case 0x000001:	return "SX6000";
				case 0x000100:	return "XT5100";
				case 0x000101:	return "SX6000DC";
				case 0x000200:	return "XT9000";
				case 0x000201:	return "SX4000";
				case 0x000300:	return "XT5100DC";
				case 0x000301:	return "SX10000";
				case 0x000400:	return "XT9000DC";
				case 0x000500:	return "XT4100";
				case 0x010000:	return "MT840/1040/1045";
				case 0x010001:	return "MT850/1050/1055/1056";
				case 0x010003:	return "MT1060/1065";
				case 0x010103:	return "MT860";
				case 0x010203:	return "MT1075";
				case 0x020000:	return "LT84/140";
				case 0x020001:	return "LT85/150";
				case 0x020003:	return "LT240/260";
				case 0x020005:	return "LT245/265";
				case 0x020101:	return "LT154/155";
				case 0x020103:	return "LT220";
				case 0x020201:	return "LT156/157/158";
				case 0x020203:	return "LT240K/260K";
				case 0x020301:	return "LT150Z";
				case 0x030000:	return "VT440/540";
				case 0x030004:	return "VT770";
				case 0x030100:	return "RT50X";
				case 0x040001:	return "GT1150";
				case 0x040002:	return "GT950";
				case 0x040003:	return "GT5000";
				case 0x040101:	return "GT2150";
				case 0x040103:	return "GT6000";
				case 0x050003:	return "HT1000";
				case 0x050004:	return "HT1100";
				case 0x060003:	return "WT600";
				case 0x060005:	return "WT610/615";
				default:
					// With no exact match, a series prefix is chosen from the m_bytModelID field;
					// an unknown value there gives null.
					switch(m_bytModelID){
						case 0x00:	return "XT";
						case 0x01:	return "MT";
						case 0x02:	return "LT";
						case 0x03:	return "VT";
						case 0x04:	return "GT";
						case 0x05:	return "HT";
						case 0x06:	return "WT";
						default:
							return null;
					}
			}
		}

//#endregion

	}
}
