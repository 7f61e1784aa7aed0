/*
 * Runs CProjectorDataThread's worker-thread handlers for a full refresh, gain reads, scheduled set
 * commands (power, input terminal, picture/sound/OSD mute, 3D gain) and setup reads. Each handler
 * takes a CThreadCommandBase and casts it to its own command type where needed. It then ends by
 * calling f_ProcessError or f_ProcessCompleted with m_DataID, or returns early when a helper step
 * reports a negative result. The set handlers keep a fixed order: offline simulation, pending
 * online reconnect, stop request, connection check, profile support, 1W standby, then the
 * m_Transport call with LastError checked. The handlers share the offline mode, m_CurrentProfile,
 * the standby flag and the m_Last cached states.
 */
using System;
using PelviNex;
using CommonLib;
using PJData;


#pragma warning disable 1591

namespace PJData
{
	public partial class CProjectorDataThread: CProjectorData, IDisposable
	{
        /// <summary>
        /// Refreshes the cached projector readings in a fixed order: name, MAC addresses (Auto
        /// connections only), lamp mode, lens cover, hour meter, source information and error
        /// status. A stop check follows each read, so a stop request ends the sequence with the
        /// user-stopped message. When a read returns a negative value, the method returns without
        /// calling f_ProcessCompleted or f_ProcessError itself.
        /// </summary>
        protected void AllUpdateProc(CThreadCommandBase command)
        {

	        if( CheckStop(true) )
	        {
                f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
		        return;
	        }

	        // When f_IsConnectionExist returns false, the method returns at once without a
	        // completion call here.
	        if (f_IsConnectionExist(true,command) == false)
	        {
		        return;
	        }

	        // In 1W standby nothing is read and the command completes successfully. The gain and
	        // set handlers below instead report Err1WStandby in this state.
	        if(m_blnIsIn1WStandby)
	        {
                f_ProcessCompleted(null, m_DataID, command);
		        return;
	        }

	        if (_GetProjectorNameProc2(true,command) < 0)
	        {
		        return;
	        }

	        if( CheckStop(true) )
	        {
                f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
		        return;
	        }

	        // MAC addresses are fetched only when the connection type is Auto, once for each index
	        // 0, 1 and 2. For any other type, the stop check after this block directly follows the
	        // one above, with no read between them.
	        if(m_ConnectType == DeviceType.Auto)
            {
		        if (_GetMacAddressProc(true,command,0) < 0)
		        {
			        return;
		        }

		        if( CheckStop(true) )
		        {
                    f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
			        return;
		        }

		        if (_GetMacAddressProc(true,command,1) < 0)
		        {
			        return;
		        }

		        if( CheckStop(true) )
		        {
                    f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
			        return;
		        }

		        if (_GetMacAddressProc(true,command,2) < 0)
		        {
			        return;
		        }
	        }

	        if( CheckStop(true) )
	        {
                f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
		        return;
	        }

	        if (_GetLampModeProc(true,command) < 0)
	        {
		        return;
	        }

	        if( CheckStop(true) )
	        {
                f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
		        return;
	        }

	        if (_GetLensCoverStateProc(true,command) < 0)
	        {
		        return;
	        }

	        if( CheckStop(true) )
	        {
                f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
		        return;
	        }

	        if (_GetProjectorHourMeterProc(true,command) < 0)
	        {
		        return;
	        }

	        if( CheckStop(true) )
	        {
                f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
		        return;
	        }

	        if (_GetSourceInformation2Proc(true,command) < 0)
	        {
		        return;
	        }

	        if( CheckStop(true) )
	        {
                f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
		        return;
	        }

	        if (_GetErrorStatusProc(true,command) < 0)
	        {
		        return;
	        }

            // Reached only when every read returned zero or more and no stop was requested.
            f_ProcessCompleted(null, m_DataID, command);
        }

		//--------------------------------------------------------------------
		// ゲイン取得の処理(スレッド専用) 
		//--------------------------------------------------------------------
		protected void GetAllGainProc(CThreadCommandBase command)
		{
			// Reads all six basic gains and, when Gain3D is set, the dynamic 3D gains and options.
			// The return values of the single-gain reads are not checked here, so the sequence
			// goes on past a failed read. Only a stop request or the connection and standby checks
			// end it early.
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}
	
			if (f_IsConnectionExist(true,command) == false)
			{
				return;
			}
		
			//1W待機状態の場合
			if(m_blnIsIn1WStandby)
			{
				// Standby is reported as an error, with the Err1WStandby exception supplying both
				// the result text and the numeric code.
				PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
				f_ProcessError(f_CreateResultString(command, error), m_DataID, command, (int)(error==null?0:error.Code));
				return;
			}
			//BRIGHT
			_GetBrightnessProc(true,command);
		
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			//CONTRAST
			_GetContrastProc(true,command);
		
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			//COLOR
			_GetColorProc(true,command);
		
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			//HUE
			_GetHueProc(true,command);
		
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			//SHARP
			_GetSharpProc(true,command);
		
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			//VOLUME
			_GetVolumeProc(true,command);

			// The cast requires a CThreadCommandGetAllGain; any other command type throws
			// InvalidCastException here. When Gain3D is false, both 3D loops are skipped.
			if (((CThreadCommandGetAllGain)command).Gain3D)
			{
				//動的3D取得
				using (CThreadCommandGet3DGain c2 = new CThreadCommandGet3DGain())
				{
					// One CThreadCommandGet3DGain object is reused for every kind and disposed
					// after the loop. Each iteration overwrites GainId and SubNumber before the
					// read.
					int iSubNumber = 0;
					// kind++ steps through every integer value from EX_WHTBAL_BRIGHTNESS_R up to
					// and including EX_COLOR_TEMPERATURE. iSubNumber counts iterations from 0, so
					// the first kind is read as GID_WHITEBALANCE_ADJ sub 0, the second as sub 1,
					// and so on. The last kind instead uses GID_C_WHITEBALANCE3D with sub 0.
					for (CExtraAdjustmentData.EXTRA_ADJ_ID kind = CExtraAdjustmentData.EXTRA_ADJ_ID.EX_WHTBAL_BRIGHTNESS_R;
						kind <= CExtraAdjustmentData.EXTRA_ADJ_ID.EX_COLOR_TEMPERATURE; kind++)
					{
						if (kind == CExtraAdjustmentData.EXTRA_ADJ_ID.EX_COLOR_TEMPERATURE)
						{
							c2.GainId = (int)GAIN_ID.GID_C_WHITEBALANCE3D;
							c2.SubNumber = 0;
						}
						else
						{
							c2.GainId = (int)GAIN_ID.GID_WHITEBALANCE_ADJ;
							c2.SubNumber = iSubNumber;
						}

						//動的3D取得処理
						_Get3DGainProc(true, c2);

						//中止要求
						if (this.CheckStop(true))
						{
							// The stop is reported with the outer command rather than the
							// sub-command c2. The results of the 3D reads themselves are not
							// checked.
							f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"),
								m_DataID, command);
							return;
						}
						iSubNumber++;
					}
				}

				//動的3Dオプション取得
				using (CThreadCommandGet3DOption c3 = new CThreadCommandGet3DOption())
				{
					// Options are read for each item from OPTION_3D_TYPE up to, but not including,
					// INFO_3D_VALUE_MIN, reusing one CThreadCommandGet3DOption.
					for (int iOption = (int)GET_3D_KIND_ITEM.OPTION_3D_TYPE;
						iOption < (int)GET_3D_KIND_ITEM.INFO_3D_VALUE_MIN; iOption++)
					{
						// Id is the item's offset from INFO_3D_GAIN_MAX; for example, an item two
						// above INFO_3D_GAIN_MAX is sent as Id 2.
						c3.Id = iOption - (int)GET_3D_KIND_ITEM.INFO_3D_GAIN_MAX;

						//動的3Dオプション取得
						_Get3DOptionProc(true, c3);

						//中止要求
						if (this.CheckStop(true))
						{
							f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"),
								m_DataID, command);
							return;
						}
					}
				}
			}

			// Completion is reported even when single reads failed, since their results are
			// ignored above.
			f_ProcessCompleted(null,m_DataID,command);
		}

		//--------------------------------------------------------------------
		// (単体)ゲイン取得の処理(スレッド専用) 
		//--------------------------------------------------------------------
		protected void GetGainProc(CThreadCommandBase command)
		{
			// Reads only the gains named in GainIDList, in list order. An empty list completes at
			// once, and a repeated entry is read again. A value that matches none of the six cases
			// reads nothing but still gets the stop check. As in GetAllGainProc, the outer command
			// is passed to each read.
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}
	
			if (f_IsConnectionExist(true,command) == false)
			{
				return;
			}
		
			//1W待機状態の場合
			if(m_blnIsIn1WStandby)
			{
				PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
				f_ProcessError(f_CreateResultString(command, error), m_DataID, command, (int)(error==null?0:error.Code));
				return;
			}

			// The cast requires a CThreadCommandGetGain. GainIDList is enumerated directly, so a
			// null list throws when the loop starts.
			CThreadCommandGetGain getCommand = (CThreadCommandGetGain)command;

			foreach (CThreadCommandBase.GAIN_DETAIL_NO cat in getCommand.GainIDList)
			{
				switch (cat)
				{
					case CThreadCommandBase.GAIN_DETAIL_NO.GDN_BRIGHT:	//BRIGHT
						_GetBrightnessProc(true,command);
						break;
					case CThreadCommandBase.GAIN_DETAIL_NO.GDN_CONTRAST:	//CONTRAST
						_GetContrastProc(true,command);
						break;
					case CThreadCommandBase.GAIN_DETAIL_NO.GDN_COLOR:	//COLOR
						_GetColorProc(true,command);
						break;
					case CThreadCommandBase.GAIN_DETAIL_NO.GDN_HUE:	//HUE
						_GetHueProc(true,command);
						break;
					case CThreadCommandBase.GAIN_DETAIL_NO.GDN_SHARP:	//SHARP
						_GetSharpProc(true,command);
						break;
					case CThreadCommandBase.GAIN_DETAIL_NO.GDN_VOLUME:	//VOLUME
						_GetVolumeProc(true,command);
						break;
				}
				// The stop check runs after every list entry, including entries that matched no
				// case.
				if( CheckStop(true) )
				{
					f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
					return;
				}
			}

			f_ProcessCompleted(null,m_DataID,command);
		}
		
		//--------------------------------------------------------------------
		// プロジェクタの電源状態設定の処理(スレッド専用) 
		// ASYNC or SYNC命令用
		//--------------------------------------------------------------------
		protected void SetPowerProcSchedule(CThreadCommandBase command)
		{
			// The command must be a CThreadCommandSetPowerSchedule. Its State is compared with
			// PowerOn, and the profile and standby checks below treat every other value as a
			// power-off request.
			CThreadCommandSetPowerSchedule c = (CThreadCommandSetPowerSchedule)command;

			//オフライン時
			if(m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				// Offline, the command only changes the simulated state. Power on is shown as
				// Warming, and any other request as Standby. Progress is marked complete at 128 of
				// 128. The offline projector takes the state too, so a later read agrees.
				m_opOfflineProjector.CommandSetPower(c.State);
				if( c.State == DevicePowerStatus.PowerOn )
					m_LastRunningState = PjRunningState.Warming;
				else
					m_LastRunningState = PjRunningState.Standby;
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;
				f_ProcessCompleted(null,m_DataID,command);
				return;
			}
			//Online->Onlineへの遷移によるConnect待ち状態
			else if(m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)
			{
				//接続処理
				m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
				// The mode is set to OM_ONLINE before connecting, so a failed connect still leaves
				// OM_ONLINE. The next command then skips this branch and goes straight to the
				// connection check. A negative result returns without a completion call here.
				if (_ConnectProc(true,command) < 0)
				{
					return;
				}
			}
			
			// The stop check comes after a possible reconnect, so a stop requested during the
			// connect is still caught before anything is sent.
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			if (f_IsConnectionExist(true,command) == false)
			{
				return;
			}
			
			//Profile情報でサポート確認
			CProfile prof = m_CurrentProfile;
			// A null profile skips the support check, so every state is sent. With a profile,
			// PowerOn needs SetPowerOnEnabled and any other state needs SetPowerOffEnabled.
			if(prof != null)
			{
				if((prof.SetPowerOnEnabled == false && c.State == DevicePowerStatus.PowerOn) ||
					(prof.SetPowerOffEnabled == false && c.State != DevicePowerStatus.PowerOn))
				{
					f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"), m_DataID, command);
					return;
				}
			}

			//1W待機状態の場合
			if(m_blnIsIn1WStandby && (c.State != DevicePowerStatus.PowerOn))
			{
                // Only power-on may pass in 1W standby; any other state is refused with
                // Err1WStandby before it reaches the transport.
                PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
                f_ProcessError(f_CreateResultString(command, error), m_DataID, command, (int)(error == null ? 0 : error.Code));
				return;
			}

			// The result is read from m_Transport.LastError after the call, and any code other
			// than SUCCESS is reported with that error's text and code. On this online path,
			// m_LastRunningState is not changed.
			m_Transport.SetPower(c.State,m_TimeOut);
			if(m_Transport.LastError.Code != PjException.ErrorCode.SUCCESS)
			{
                f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (int)(m_Transport.LastError == null ? 0 : m_Transport.LastError.Code));
				return;			
			}

			f_ProcessCompleted(null,m_DataID,command);
		}

		//--------------------------------------------------------------------
		// プロジェクタ入力端子の設定の処理(スレッド専用) 
		// ASYNC or SYNC命令用
		//--------------------------------------------------------------------
		protected void SetInputTerminalProcSchedule(CThreadCommandBase command)
		{
			// The command must be a CThreadCommandSetInputTerminalSchedule. The terminal exchange
			// below rewrites its Signal in place, so the command object carries the value actually
			// sent between the two exchange checks.
			CThreadCommandSetInputTerminalSchedule c = (CThreadCommandSetInputTerminalSchedule)command;


			//オフライン時
			if(m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				// The simulated projector takes the input too, as in SetInputTerminalProc.
				m_opOfflineProjector.CommandSetInputTerminal(c.Signal);
				// Offline, only m_LastInputTerminal is set, and no terminal exchange is applied.
				// The signal, source and slot fields at the end are updated only on the online
				// path.
				m_LastInputTerminal = c.Signal;
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;
				f_ProcessCompleted(null,m_DataID,command);
				return;
			}
			//Online->Onlineへの遷移によるConnect待ち状態
			else if(m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)
			{
				//接続処理
				m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
				// As in SetPowerProcSchedule, the mode is already OM_ONLINE if this connect fails.
				if (_ConnectProc(true,command) < 0)
				{
					return;
				}
			}
			
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			if (f_IsConnectionExist(true,command) == false)
			{
				return;
			}
			
			//Profile情報でサポート確認
			CProfile prof = m_CurrentProfile;
			if(prof != null)
			{
				// SetInputTerminalEnabled is a single flag, so a profile that clears it refuses
				// every input.
				if(prof.SetInputTerminalEnabled == false)
				{
					f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"), m_DataID, command);
					return;
				}
				// On models that need the terminal exchange, Component 1 is sent to the projector
				// as Computer 1, as in SetInputTerminalProc. It is mapped back after the call, so
				// the stored last-input values keep the number the caller asked for.
				if(f_NeedExchangeComponentTerminal() && c.Signal == IMTYPE.IM_COMPONENT1)
				{
					c.Signal = IMTYPE.IM_COMPUTER1;
				}
			}
			
            //1W待機状態である場合
            if (m_blnIsIn1WStandby)
            {
                // A standby return happens after the exchange above, so in that case c.Signal
                // keeps the exchanged Computer 1 value.
                PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
                f_ProcessError(f_CreateResultString(command, error), m_DataID, command, (int)(error == null ? 0 : error.Code));
                return;
            }

			m_Transport.SetInputTerminal(c.Signal,m_TimeOut);
			if(m_Transport.LastError.Code != PjException.ErrorCode.SUCCESS)
			{
				//Component非対応機材のチェック
				bool ignoreError = f_IsIgnoredInputTerminalError(c.Signal);
				// When f_IsIgnoredInputTerminalError accepts the transport error for this signal,
				// the method goes on to record the input and complete as if the call had
				// succeeded.
				if(!ignoreError)
				{
					f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (int)(m_Transport.LastError == null ? 0 : m_Transport.LastError.Code));
					return;
				}
			}

			// This restores the caller's Component 1 number after the exchange above. On those
			// models a request for Computer 1 is recorded as Component 1 too.
			if(f_NeedExchangeComponentTerminal() && c.Signal == IMTYPE.IM_COMPUTER1)
			{
				c.Signal = IMTYPE.IM_COMPONENT1;
			}

			// The signal number is split into a source group and a slot, with five slots per
			// group. For signal 7: slot = 6 % 5 = 1 and source = (7 - 1 - 1) / 5 + 1 = 2, and the
			// stored slot is 2. Signal 5 gives source 1, slot 5; signal 6 gives source 2, slot 1.
			// Signal 0 gives -1 % 5 = -1 in C#, hence source 1, slot 0.
			int signal = c.Signal;
			m_LastInputSignal = signal;
			int slot = (signal - 1) % 5;
			m_LastInputSource = (signal - slot - 1) / 5 + 1;
			m_LastInputSlot = slot + 1;
			f_ProcessCompleted(null,m_DataID,command);
		}
		
		//--------------------------------------------------------------------
		// プロジェクタ画像ミュート状態設定の処理(スレッド専用) 
		// ASYNC or SYNC命令用
		//--------------------------------------------------------------------
		protected void SetPictureMuteProcSchedule(CThreadCommandBase command)
		{
			// State uses DevicePowerStatus values: the profile check below treats PowerOn as a
			// mute-on request and any other value as mute-off.
			CThreadCommandSetPictureMuteSchedule c = (CThreadCommandSetPictureMuteSchedule)command;

			//オフライン時
			if(m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				// Offline, the simulated projector and m_LastPictureMuteState both take the state,
				// and progress is set to its maximum before completion.
				m_opOfflineProjector.CommandSetPictureMute(c.State);
				m_LastPictureMuteState = c.State;
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;
				f_ProcessCompleted(null,m_DataID,command);
				return;
			}
			//Online->Onlineへの遷移によるConnect待ち状態
			else if(m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)
			{
				//接続処理
				m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
				// Same reconnect rule as in SetPowerProcSchedule.
				if (_ConnectProc(true,command) < 0)
				{
					return;
				}
			}
			
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			if (f_IsConnectionExist(true,command) == false)
			{
				return;
			}
			
			//Profile情報でサポート確認
			CProfile prof = m_CurrentProfile;
			if(prof != null)
			{
				// A null profile skips this check. PowerOn needs SetPicMuteOnEnabled; any other
				// state needs SetPicMuteOffEnabled.
				if((prof.SetPicMuteOnEnabled == false && c.State == DevicePowerStatus.PowerOn) ||
					(prof.SetPicMuteOffEnabled == false && c.State != DevicePowerStatus.PowerOn))
				{
					f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"), m_DataID, command);
					return;
				}
			}

			//1W待機状態である場合
			if(m_blnIsIn1WStandby)
            {
				// Unlike the power handler, standby here refuses both mute on and mute off.
				PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
				f_ProcessError(f_CreateResultString(command, error), m_DataID, command, (int)(error==null?0:error.Code));
                return;
            }

			m_Transport.SetPictureMute(c.State,m_TimeOut);
			if(m_Transport.LastError.Code != PjException.ErrorCode.SUCCESS)
			{
                f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (int)(m_Transport.LastError == null ? 0 : m_Transport.LastError.Code));
				return;
			}

			// The cached state changes only after the transport call succeeds; a failure above
			// leaves the previous value.
			m_LastPictureMuteState = c.State;
			f_ProcessCompleted(null,m_DataID,command);
		}
		
		//--------------------------------------------------------------------
		// プロジェクタ音声ミュート状態設定の処理(スレッド専用) 
		// ASYNC or SYNC命令用
		//--------------------------------------------------------------------
		protected void SetSoundMuteProcSchedule(CThreadCommandBase command)
		{
			// Follows the same flow as the picture-mute handler, with the sound profile flags,
			// SetSoundMute and m_LastSoundMuteState.
			CThreadCommandSetSoundMuteSchedule c = (CThreadCommandSetSoundMuteSchedule)command;

			//オフライン時
			if(m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				m_opOfflineProjector.CommandSetSoundMute(c.State);
				m_LastSoundMuteState = c.State;
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;
				f_ProcessCompleted(null,m_DataID,command);
				return;
			}
			//Online->Onlineへの遷移によるConnect待ち状態
			else if(m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)
			{
				//接続処理
				m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
				if (_ConnectProc(true,command) < 0)
				{
					return;
				}
			}
			
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			if (f_IsConnectionExist(true,command) == false)
			{
				return;
			}
			
			//Profile情報でサポート確認
			CProfile prof = m_CurrentProfile;
			if(prof != null)
			{
				if((prof.SetSndMuteOnEnabled == false && c.State == DevicePowerStatus.PowerOn) ||
					(prof.SetSndMuteOffEnabled == false && c.State != DevicePowerStatus.PowerOn))
				{
					f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"), m_DataID, command);
					return;
				}
			}

			//1W待機状態である場合
			if(m_blnIsIn1WStandby)
			{
				PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
				f_ProcessError(f_CreateResultString(command, error), m_DataID, command, (int)(error==null?0:error.Code));
				return;
			}

			m_Transport.SetSoundMute(c.State,m_TimeOut);
			if(m_Transport.LastError.Code != PjException.ErrorCode.SUCCESS)
			{
                f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (int)(m_Transport.LastError == null ? 0 : m_Transport.LastError.Code));
				return;
			}

			m_LastSoundMuteState = c.State;
			f_ProcessCompleted(null,m_DataID,command);
		}
		
		//--------------------------------------------------------------------
		// プロジェクタＯＳＤミュート状態設定の処理(スレッド専用) 
		// ASYNC or SYNC命令用
		//--------------------------------------------------------------------
		protected void SetOSDMuteProcSchedule(CThreadCommandBase command)
		{
			// Follows the same flow as the picture-mute handler, with the OSD profile flags,
			// SetOSDMute and m_LastOSDMuteState.
			CThreadCommandSetOSDMuteSchedule c = (CThreadCommandSetOSDMuteSchedule)command;

			//オフライン時
			if(m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				m_opOfflineProjector.CommandSetOSDMute(c.State);
				m_LastOSDMuteState = c.State;
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;
				f_ProcessCompleted(null,m_DataID,command);
				return;
			}
			//Online->Onlineへの遷移によるConnect待ち状態
			else if(m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)
			{
				//接続処理
				m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
				if (_ConnectProc(true,command) < 0)
				{
					return;
				}
			}
			
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			if (f_IsConnectionExist(true,command) == false)
			{
				return;
			}
			
			//Profile情報でサポート確認
			CProfile prof = m_CurrentProfile;
			if(prof != null)
			{
				if((prof.SetOsdMuteOnEnabled == false && c.State == DevicePowerStatus.PowerOn) ||
					(prof.SetOsdMuteOffEnabled == false && c.State != DevicePowerStatus.PowerOn))
				{
					f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"), m_DataID, command);
					return;
				}
			}

			//1W待機状態である場合
			if(m_blnIsIn1WStandby)
			{
				PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
				f_ProcessError(f_CreateResultString(command, error), m_DataID, command, (int)(error==null?0:error.Code));
				return;
			}

			m_Transport.SetOSDMute(c.State,m_TimeOut);
			if(m_Transport.LastError.Code != PjException.ErrorCode.SUCCESS)
			{
                f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (int)(m_Transport.LastError == null ? 0 : m_Transport.LastError.Code));
				return;
			}

			m_LastOSDMuteState = c.State;
			f_ProcessCompleted(null,m_DataID,command);
		}
		
		//--------------------------------------------------------------------
		// プロジェクタミュート状態設定の処理(スレッド専用) 
		// (画像＆音声＆ＯＳＤの３つを同時に実行する)
		// ASYNC or SYNC命令用
		//--------------------------------------------------------------------
		protected void SetMuteAllProcSchedule(CThreadCommandBase command)
		{
			// Applies one state to picture, sound and OSD mute, in that order. The profile check
			// refuses the command only when none of the three supports the requested direction.
			// After that, each mute is sent only if the profile supports it, or if there is no
			// profile.
			CThreadCommandSetMuteAllSchedule c = (CThreadCommandSetMuteAllSchedule)command;
			CProfile targetProf;

			//オフライン時
			if(m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				m_opOfflineProjector.CommandSetPictureMute(c.State);
				m_opOfflineProjector.CommandSetSoundMute(c.State);
				m_opOfflineProjector.CommandSetOSDMute(c.State);
				m_LastPictureMuteState = c.State;
				m_LastSoundMuteState = c.State;
				m_LastOSDMuteState = c.State;
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;
				f_ProcessCompleted(null,m_DataID,command);
				return;
			}
			//Online->Onlineへの遷移によるConnect待ち状態
			else if(m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)
			{
				//接続処理
				m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
				if (_ConnectProc(true,command) < 0)
				{
					return;
				}
			}
			
			if( CheckStop(true) )
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"), m_DataID, command);
				return;
			}

			if (f_IsConnectionExist(true,command) == false)
			{
				return;
			}
			
			//Profile情報でサポート確認
			targetProf = m_CurrentProfile;
			if(targetProf != null)
			{
				// The nested conditions mean all three mutes must be unsupported for the requested
				// direction before MsgCommandNotSupport is reported. For example, a profile that
				// allows only sound mute on still lets a PowerOn request through.
				if((targetProf.SetPicMuteOnEnabled == false && c.State == DevicePowerStatus.PowerOn) ||
					(targetProf.SetPicMuteOffEnabled == false && c.State != DevicePowerStatus.PowerOn))
				{
					if((targetProf.SetSndMuteOnEnabled == false && c.State == DevicePowerStatus.PowerOn) ||
						(targetProf.SetSndMuteOffEnabled == false && c.State != DevicePowerStatus.PowerOn))
					{
						if((targetProf.SetOsdMuteOnEnabled == false && c.State == DevicePowerStatus.PowerOn) ||
							(targetProf.SetOsdMuteOffEnabled == false && c.State != DevicePowerStatus.PowerOn))
						{
							f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"), m_DataID, command);
							return;
						}
					}
				}
			}

			//1W待機状態である場合
			if(m_blnIsIn1WStandby)
			{
				PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
                f_ProcessError(f_CreateResultString(command, error), m_DataID, command, (int)(error == null ? 0 : error.Code));
				return;
			}

			//映像ミュート
			if(targetProf == null || targetProf.SetPicMuteOnEnabled || c.State != DevicePowerStatus.PowerOn)
			{
				if(targetProf == null || targetProf.SetPicMuteOffEnabled || c.State == DevicePowerStatus.PowerOn)
				{
					m_Transport.SetPictureMute(c.State,m_TimeOut);
					// A failure stops the handler before the later mutes are sent. Mutes already
					// sent are not undone, and none of the three cached states is updated.
					if(m_Transport.LastError.Code != PjException.ErrorCode.SUCCESS)
					{
                        f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (int)(m_Transport.LastError == null ? 0 : m_Transport.LastError.Code));
						return;
					}
				}
			}
			
			//音声ミュート
			targetProf = m_CurrentProfile;
			// m_CurrentProfile is read again before each mute, so each block uses the profile
			// current at that point.
			if(targetProf == null || targetProf.SetSndMuteOnEnabled || c.State != DevicePowerStatus.PowerOn)
			{
				if(targetProf == null || targetProf.SetSndMuteOffEnabled || c.State == DevicePowerStatus.PowerOn)
				{
					m_Transport.SetSoundMute(c.State,m_TimeOut);
					if(m_Transport.LastError.Code != PjException.ErrorCode.SUCCESS)
					{
                        f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (int)(m_Transport.LastError == null ? 0 : m_Transport.LastError.Code));
						return;
					}
				}
			}
			
			//ＯＳＤミュート
			targetProf = m_CurrentProfile;
			if(targetProf == null || targetProf.SetOsdMuteOnEnabled || c.State != DevicePowerStatus.PowerOn)
			{
				if(targetProf == null || targetProf.SetOsdMuteOffEnabled || c.State == DevicePowerStatus.PowerOn)
				{
					m_Transport.SetOSDMute(c.State,m_TimeOut);
					if(m_Transport.LastError.Code != PjException.ErrorCode.SUCCESS)
					{
                        f_ProcessError(f_CreateResultString(command, m_Transport.LastError), m_DataID, command, (int)(m_Transport.LastError == null ? 0 : m_Transport.LastError.Code));
						return;
					}
				}
			}
			// All three cached states take the requested state, including any mute skipped above
			// as unsupported.
			m_LastPictureMuteState = c.State;
			m_LastSoundMuteState = c.State;
			m_LastOSDMuteState = c.State;
			f_ProcessCompleted(null,m_DataID,command);
		}

		//--------------------------------------------------------------------
		// ３Ｄゲイン取得の処理(スレッド専用) 
		// ASYNC or SYNC命令用
		//--------------------------------------------------------------------
		protected void Get3DGainProc(CThreadCommandBase command)
		{
			// The command goes straight to _Get3DGainProc, with no offline branch and no profile
			// check. Completion is reported only when that call returns zero or more; a negative
			// result returns without a completion call here.
			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"),
					m_DataID, command);
				return;
			}

			if (f_IsConnectionExist(true, command) == false)
			{
				return;
			}

			//1W待機状態の場合
			if (m_blnIsIn1WStandby)
			{
				PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
				f_ProcessError(f_CreateResultString(command, error), m_DataID, command,
					(int)(error == null ? 0 : error.Code));
				return;
			}

			//動的3D(3D Sync LCD)取得処理
			if (_Get3DGainProc(true, command) >= 0)
			{
				f_ProcessCompleted(null, m_DataID, command);
			}
		}

		//--------------------------------------------------------------------
		// 3Dオプション取得の処理(スレッド専用) 
		// ASYNC or SYNC命令用
		//--------------------------------------------------------------------
		protected void Get3DOptionProc(CThreadCommandBase command)
		{
			// Same flow as Get3DGainProc, using _Get3DOptionProc for the final step.
			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"),
					m_DataID, command);
				return;
			}

			if (f_IsConnectionExist(true, command) == false)
			{
				return;
			}

			//1W待機状態の場合
			if (m_blnIsIn1WStandby)
			{
				PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
				f_ProcessError(f_CreateResultString(command, error), m_DataID, command,
					(int)(error == null ? 0 : error.Code));
				return;
			}

			//動的3Dオプション取得処理
			if (_Get3DOptionProc(true, command) >= 0)
			{
				f_ProcessCompleted(null, m_DataID, command);
			}
		}

		//--------------------------------------------------------------------
		// プロジェクタ３Ｄゲインの設定の処理(スレッド専用) 
		// ASYNC or SYNC命令用
		//--------------------------------------------------------------------
		protected void Set3DGainProc(CThreadCommandBase command)
		{
			// The command must be a CThreadCommandSet3DGain. Offline, no profile or standby check
			// is made; only the simulated adjustment data is updated.
			CThreadCommandSet3DGain c = (CThreadCommandSet3DGain)command;
			GAIN_INFO2 g;

			//オフライン時
			if (m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				//疑似データを更新する
				foreach (CExtraAdjustmentData exAdj in m_ExtraAdjCollection)
				{
					// Entries whose Kind lies outside 0 to 6 are skipped, and each remaining Param
					// is cast to GAIN_INFO2.
					if ((int)exAdj.Kind < 0 || 6 < (int)exAdj.Kind)
					{
						continue;
					}
					g = (GAIN_INFO2)exAdj.Param;
					// The first entry matching both GainId and SubNumber takes the value and the
					// loop stops, so at most one entry changes.
					if ((g.Id == c.GainId && g.SubCat == c.SubNumber))
					{
						// GAIN_INFO2 is a class, so this writes through g to the stored entry.
						g.CurrentVal = c.Value;
						break;
					}
					else if (c.GainId == (int)GAIN_ID.GID_C_WHITEBALANCE3D &&
						c.SubNumber == 255 && 6 <= (int)exAdj.Kind)
					{
						//仮想色温度のとき
						g.CurrentVal = c.Value;
						// This branch handles a GID_C_WHITEBALANCE3D request with SubNumber 255.
						// With the range filter above, 6 <= Kind leaves only Kind 6, so the first
						// Kind 6 entry not already matched takes the value.
						break;
					}
				}

				// If no entry matched, the data is left as it was and the command still completes.
				m_intMaxProgress = PjControl.PROGRESS_MAX;
				m_intValueProgress = PjControl.PROGRESS_MAX;
				f_ProcessCompleted(null, m_DataID, command);
				return;
			}
			//Online->Onlineへの遷移によるConnect待ち状態
			else if (m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)
			{
				//接続処理
				m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
				if (_ConnectProc(true, command) < 0)
				{
					return;
				}
			}

			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"),
					m_DataID, command);
				return;
			}

			if (f_IsConnectionExist(true, command) == false)
			{
				return;
			}

			//Profile情報でサポート確認
			CProfile prof = m_CurrentProfile;
			// A null profile passes; only a profile with Adjustment3D false refuses the command.
			if (prof != null && prof.Adjustment3D == false)
			{
				f_ProcessError(m_Resources.GetString("MsgCommandNotSupport"),
					m_DataID, command);
				return;
			}

			//1W待機状態である場合
			if (m_blnIsIn1WStandby)
			{
				PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
				f_ProcessError(f_CreateResultString(command, error), m_DataID, command,
					(int)(error == null ? 0 : error.Code));
				return;
			}

			// GainId, SubNumber, AdjMode and Value go to the transport unchanged. The online path
			// leaves m_ExtraAdjCollection untouched.
			m_Transport.SetGain(c.GainId, c.SubNumber, c.AdjMode, c.Value, m_TimeOut);
			if (m_Transport.LastError.Code != PjException.ErrorCode.SUCCESS)
			{
				f_ProcessError(f_CreateResultString(command, m_Transport.LastError),
					m_DataID, command, (int)(m_Transport.LastError == null ? 0 : m_Transport.LastError.Code));
				return;
			}

			f_ProcessCompleted(null, m_DataID, command);
		}

		//--------------------------------------------------------------------
		// プロジェクタの初回セットアップに必要な情報を取得する
		// ASYNC or SYNC命令用
		//--------------------------------------------------------------------
		protected void GetSetupOptionsProc(CThreadCommandBase command)
		{
			// Reads the lamp setups and then the keystone values. There is no offline branch and
			// no profile check.
			if (CheckStop(true))
			{
				f_ProcessError(m_Resources.GetString("MsgUserStoppedMessage"),
					m_DataID, command);
				return;
			}

			if (f_IsConnectionExist(true, command) == false)
			{
				return;
			}

			//1W待機状態の場合
			if (m_blnIsIn1WStandby)
			{
				PjException error = new PjException(PjException.ErrorCode.Err1WStandby);
				f_ProcessError(f_CreateResultString(command, error), m_DataID, command,
					(int)(error == null ? 0 : error.Code));
				return;
			}

			//情報取得
			if ((_GetLampSetups(true, command) < 0) || (_GetKeystons(true, command) < 0))
			{
				// The || short-circuits, so the keystone read runs only if the lamp read returned
				// zero or more. Either negative result returns without a completion call.
				return;
			}

			f_ProcessCompleted(null, m_DataID, command);
		}
	}
}
