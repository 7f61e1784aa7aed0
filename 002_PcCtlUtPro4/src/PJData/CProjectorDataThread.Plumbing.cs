using System;
using System.Text;
using PelviNex;

namespace PJData
{
	/// <summary>
	/// The worker's plumbing: result events, connection checks, transport error reporting, the
	/// transport's event handlers, and the connect-time readers.
	/// </summary>
	public partial class CProjectorDataThread : CProjectorData, IDisposable
	{
		/// <summary>The command the worker is running; UpdateProgress carries it.</summary>
		private CThreadCommandBase.ThreadCommand m_RunningCommand;

		#region Result events

		/// <summary>
		/// Reports a failed command: ProcessErrorInSchedule for a *Schedule command (timerID =
		/// ScheduleId, tag = ExcDateTime), ProcessError for any other. The view item is refreshed
		/// and the progress marked complete, so a waiting window stops waiting.
		/// </summary>
		protected void f_ProcessError(string strError, int dataID, CThreadCommandBase command, int intCode = 0)
		{
			int intScheduleId;
			ValueType vtExcDateTime;

			if (this.m_intMaxProgress != 0)
			{
				this.m_intValueProgress = this.m_intMaxProgress;
			}
			this.UpdateViewItem();
			if (f_GetScheduleInfo(command, out intScheduleId, out vtExcDateTime))
			{
				this.raise_ProcessErrorInSchedule(strError, dataID, command.Command, intScheduleId, intCode, vtExcDateTime);
			}
			else
			{
				this.raise_ProcessError(strError, dataID, command.Command, intCode);
			}
		}

		/// <summary>
		/// Reports a completed command, split like f_ProcessError, after refreshing the view item.
		/// </summary>
		protected void f_ProcessCompleted(object result, int dataID, CThreadCommandBase command)
		{
			int intScheduleId;
			ValueType vtExcDateTime;

			this.UpdateViewItem();
			if (f_GetScheduleInfo(command, out intScheduleId, out vtExcDateTime))
			{
				this.raise_ProcessCompletedInSchedule(result, dataID, command.Command, intScheduleId, vtExcDateTime);
			}
			else
			{
				this.raise_ProcessCompleted(result, dataID, command.Command);
			}
		}

		/// <summary>
		/// True for the six *Schedule commands, which carry the schedule's id and run time.
		/// </summary>
		private static bool f_GetScheduleInfo(CThreadCommandBase command, out int intScheduleId, out ValueType vtExcDateTime)
		{
			IThreadCommandSchedule schedule = command as IThreadCommandSchedule;
			intScheduleId = (schedule != null) ? schedule.ScheduleId : 0;
			vtExcDateTime = (schedule != null) ? schedule.ExcDateTime : null;
			return schedule != null;
		}

		/// <summary>
		/// The text of a transport error for the error events: the command, then the error's
		/// message (which ends with its code).
		/// </summary>
		protected string f_CreateResultString(CThreadCommandBase command, PjException error)
		{
			string strMessage = (error != null) ? error.Message : "";
			return (command != null) ? command.Command.ToString() + ": " + strMessage : strMessage;
		}

		/// <summary>
		/// Reports the transport's last error, if any, and returns its code (0 on success).
		/// </summary>
		protected int f_CheckTransportError(bool blProcessError, CThreadCommandBase command)
		{
			PjException pje = this.m_Transport.LastError;
			if (pje.Code == PjException.ErrorCode.None)
			{
				return 0;
			}
			this.m_LastPjException = pje;
			if (blProcessError)
			{
				this.f_ProcessError(this.f_CreateResultString(command, pje), this.m_DataID, command, (int)pje.Code);
			}
			return (int)pje.Code;
		}

		/// <summary>
		/// Reports a command the profile does not support.
		/// </summary>
		protected void f_ProcessNotSupported(CThreadCommandBase command)
		{
			this.f_ProcessError(this.m_Resources.GetString("MsgCommandNotSupport"), this.m_DataID, command, 0);
		}

		#endregion

		#region Connection

		/// <summary>
		/// True when a command can reach the projector: always offline (the offline projector
		/// answers) and while leaving offline (the reader connects first); online only with an
		/// open transport after a successful connect. Otherwise the error is reported if asked.
		/// </summary>
		protected bool f_IsConnectionExist(bool blProcessError, CThreadCommandBase command)
		{
			if (this.m_intOfflineMode != OFFLINE_MODE.OM_ONLINE)
			{
				return true;
			}
			PjControl control1 = this.m_Transport;
			if (control1 != null && control1.IsConnected && this.m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTED)
			{
				return true;
			}
			if (blProcessError)
			{
				PjException pje = new PjException(PjException.ErrorCode.InterfaceError, this.m_ConnectName + " " + this.m_ConnectNumber);
				this.f_ProcessError(this.f_CreateResultString(command, pje), this.m_DataID, command, (int)pje.Code);
			}
			return false;
		}

		/// <summary>
		/// The checks a request makes before it is sent: a pending stop, the connection and 1W
		/// standby, each reported. False means the command ends here.
		/// </summary>
		protected bool f_IsRequestAllowed(CThreadCommandBase command)
		{
			if (this.CheckStop(true))
			{
				this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), this.m_DataID, command, 0);
				return false;
			}
			if (!this.f_IsConnectionExist(true, command))
			{
				return false;
			}
			if (this.m_blnIsIn1WStandby)
			{
				PjException pje = new PjException(PjException.ErrorCode.Err1WStandby);
				this.f_ProcessError(this.f_CreateResultString(command, pje), this.m_DataID, command, (int)pje.Code);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Leaves OM_ONLINE_CHANGING by connecting again from the stored connection data; 0 when
		/// there was nothing to do, else _ConnectProc's result.
		/// </summary>
		protected int f_ChangeOnline(bool blProcessError, CThreadCommandBase command)
		{
			if (this.m_intOfflineMode != OFFLINE_MODE.OM_ONLINE_CHANGING)
			{
				return 0;
			}
			this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
			return this._ConnectProc(blProcessError, command);
		}

		/// <summary>
		/// Connects through the manager. The manager drops the failed control and its LastError,
		/// so the failure is reported here with the manager's code and the destination.
		/// </summary>
		protected PjControl _Connect(bool blProcessError, DeviceType type, string name, string number, CThreadCommandBase command)
		{
			PjControl control1 = null;
			PjManager.ERROR_CODE ecd = this.m_PjManager.Connect(type, name, number, true, ref control1);
			if (ecd == PjManager.ERROR_CODE.EC_NONE && control1 != null)
			{
				this.m_blnTransportError = false;
				return control1;
			}
			PjException pje = new PjException(
				(ecd == PjManager.ERROR_CODE.EC_CONNECTERROR) ? PjException.ErrorCode.InterfaceError : PjException.ErrorCode.Exception,
				string.Format("{0} {1} ({2})", name, number, ecd));
			this.m_LastPjException = pje;
			this.m_blnTransportError = true;
			if (blProcessError)
			{
				this.f_ProcessError(this.f_CreateResultString(command, pje), this.m_DataID, command, (int)pje.Code);
			}
			return null;
		}

		/// <summary>
		/// Reads what a connect learns: the model bytes and name, then the current profile (whose
		/// flag may ask for the long model name), then the running state and 1W standby. Returns 0,
		/// or the transport's error code (-5 for an interface error).
		/// </summary>
		protected int _GetPjSettingInfo(bool blProcessError, CThreadCommandBase command)
		{
			PJ_SETTING_INFO info = new PJ_SETTING_INFO();
			this.m_Transport.GetPjSettingInfo(ref info, this.m_TimeOut);
			int intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			this.m_PjSettingInfo = info;
			this.m_bytModelID = info.ModelID;
			this.m_bytModelType = info.ModelType;
			this.m_bytModelYear = info.ModelYear;
			this.m_bytModelBase = info.ModelBase;
			this.m_LastModelName = this.f_DecodeText(info.ModelName);
			if (this.m_LastModelName.Length == 0)
			{
				this.m_LastModelName = this._GetModelName(info.ModelID, info.ModelType, info.ModelYear, info.ModelBase) ?? "";
			}
			this.m_blnProjectorIDValidate = true;
			this.UpdateCurrentProfile(blProcessError, command);

			if (this.m_CurrentProfile != null && this.m_CurrentProfile.ReqLongModelNameEnabled)
			{
				byte[] bytName = null;
				this.m_Transport.GetModelName(ref bytName, this.m_TimeOut);
				intRet = this.f_CheckTransportError(blProcessError, command);
				if (intRet < 0)
				{
					return intRet;
				}
				this.m_LastModelName = this.f_DecodeText(bytName);
			}
			return this._ProjectorInfoReqProc(blProcessError, command);
		}

		/// <summary>
		/// Picks the profile of the model bytes read last; false when the list has none for them
		/// (m_CurrentProfile is then the list's first, dummy entry).
		/// </summary>
		protected bool UpdateCurrentProfile(bool blProcessError, CThreadCommandBase command)
		{
			CProfileList list = this.m_Profiles;
			if (list == null || list.Profiles == null || list.Profiles.Count == 0)
			{
				return false;
			}
			return list.f_GetProfile(this.m_bytModelID, this.m_bytModelType, this.m_bytModelYear, this.m_bytModelBase, ref this.m_CurrentProfile);
		}

		/// <summary>
		/// True when the profile lists Computer 1 but no component input: such a model takes its
		/// component signal on the Computer 1 connector, so both input paths send Computer 1 for
		/// a component request.
		/// </summary>
		protected bool f_NeedExchangeComponentTerminal()
		{
			CProfile prof = this.m_CurrentProfile;
			if (prof == null || prof.Terminals == null)
			{
				return false;
			}
			bool blnComponent = false;
			bool blnComputer1 = false;
			foreach (CInputTerminal terminal in prof.Terminals.Terminals)
			{
				blnComponent |= (terminal.Number == PJData.InputTerminal.ComponentOrYPbPr);
				blnComputer1 |= (terminal.Number == PJData.InputTerminal.Computer1);
			}
			return blnComputer1 && !blnComponent;
		}

		/// <summary>
		/// The one rule of both input paths for an error that counts as success: two models
		/// answer -111 for an input they have, one for the network input, one for Component 3.
		/// </summary>
		protected bool f_IsIgnoredInputTerminalError(int intSignal)
		{
			CProfile prof = this.m_CurrentProfile;
			if (prof == null || this.m_Transport.LastError.Code != PjException.ErrorCode.ErrInvalidParam)
			{
				return false;
			}
			return (prof.Model == 6 && prof.Type == 0 && prof.Year == 5 && intSignal == PJData.InputTerminal.PjLink)
				|| (prof.Model == (uint)ModelConst.Fixed.NP_PX700 && prof.Type == (uint)PJData.ModelType.NP_PX700_FIX.NORMAL
					&& prof.Year == (uint)Year.Y2005 && intSignal == IMTYPE.IM_COMPONENT3);
		}

		/// <summary>
		/// Text the projector sent in its code page (m_intPJEncodingCodepage), cut at the first NUL.
		/// </summary>
		protected string f_DecodeText(byte[] bytText)
		{
			if (bytText == null)
			{
				return "";
			}
			string strText = Encoding.GetEncoding(this.m_intPJEncodingCodepage).GetString(bytText);
			int intNul = strText.IndexOf('\0');
			return (intNul >= 0) ? strText.Substring(0, intNul) : strText;
		}

		#endregion

		#region Transport events

		/// <summary>Keeps the transport's progress and raises UpdateProgress.</summary>
		protected void f_ProgressUpdate(int intMax, int intValue)
		{
			this.m_intMaxProgress = intMax;
			this.m_intValueProgress = intValue;
			this.raise_UpdateProgress(this.m_DataID, intMax, intValue, this.m_RunningCommand);
		}

		/// <summary>Raises OnSend for each frame written.</summary>
		protected void f_OnSendProc(ValueType time, string strTarget, byte[] bytPacket, int intLength)
		{
			this.raise_OnSend(time, strTarget, this.m_DataID, bytPacket, intLength);
		}

		/// <summary>Keeps the last reply (ReceiveData/ReceiveDataLen) and raises OnReceive.</summary>
		protected void f_OnResponseProc(ValueType time, string strTarget, byte[] bytPacket, int intLength)
		{
			this.m_ReceiveData = bytPacket;
			this.m_ReceiveDataLen = intLength;
			this.raise_OnReceive(time, strTarget, this.m_DataID, bytPacket, intLength);
		}

		#endregion

		#region Readers

		/// <summary>
		/// Reads the running state, input, the three mutes, freeze and 1W standby.
		/// </summary>
		protected int _ProjectorInfoReqProc(bool blProcessError, CThreadCommandBase command)
		{
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				COfflineProjector projector1 = this.m_opOfflineProjector;
				this.m_LastRunningState = projector1.m_LastRunningState;
				this.m_LastInputSignal = projector1.m_LastInputSignal;
				this.m_LastInputSource = projector1.m_LastInputSource;
				this.m_LastInputSlot = projector1.m_LastInputSlot;
				this.m_LastPictureMuteState = projector1.m_LastPictureMuteState;
				this.m_LastSoundMuteState = projector1.m_LastSoundMuteState;
				this.m_LastOSDMuteState = projector1.m_LastOSDMuteState;
				this.m_blnFreezed = projector1.m_blnFreezed;
				this.m_LastExMode = projector1.m_LastExMode;
				this.m_blnIsIn1WStandby = false;
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
			int intRet = this.f_ChangeOnline(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			PJ_PROJECTOR_INFO info = new PJ_PROJECTOR_INFO();
			this.m_Transport.GetProjectorInfo(ref info, this.m_TimeOut);
			intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			this.m_LastRunningState = info.RunningState;
			// The signal packs source and slot five per source, as in SetInputTerminalProc.
			int intSlotIndex = (info.InputSignal - 1) % 5;
			this.m_LastInputSignal = info.InputSignal;
			this.m_LastInputSource = ((info.InputSignal - intSlotIndex - 1) / 5) + 1;
			this.m_LastInputSlot = intSlotIndex + 1;
			this.m_LastPictureMuteState = info.PictureMute;
			this.m_LastSoundMuteState = info.SoundMute;
			this.m_LastOSDMuteState = info.OSDMute;
			this.m_blnFreezed = (info.Freeze == 1);
			this.m_blnIsIn1WStandby = (info.Standby1W == 1);
			return 0;
		}

		/// <summary>
		/// Reads the running sense bits (02h = power on).
		/// </summary>
		protected int _GetRunningSenceProc(bool blProcessError, CThreadCommandBase command)
		{
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				this.m_bytRunningSense = this.m_opOfflineProjector.m_bytRunningSense;
				this.m_blnRunningStateAvailable = true;
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
			int intRet = this.f_ChangeOnline(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			byte bytSense;
			this.m_Transport.GetRunningSense(out bytSense, this.m_TimeOut);
			intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			this.m_bytRunningSense = bytSense;
			this.m_blnRunningStateAvailable = true;
			return 0;
		}

		/// <summary>
		/// The name read of the profiles that use the new name command. The transport answers
		/// both name commands with the same request, so this is _GetProjectorNameProc, offline
		/// branch and profile flag included.
		/// </summary>
		protected int _GetProjectorNameProc2(bool blProcessError, CThreadCommandBase command)
		{
			return this._GetProjectorNameProc(blProcessError, command);
		}

		/// <summary>
		/// Reads the hour meters: lamp 1 (light source) usage, filter usage and warning time, and,
		/// as the profile asks, the remaining time of lamp 1 and lamp 2. Times are in seconds.
		/// </summary>
		protected int _GetProjectorHourMeterProc(bool blProcessError, CThreadCommandBase command)
		{
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				this.f_CopyOfflineLampTimes();
				this.m_lngFilterUsage = this.m_opOfflineProjector.m_lngFilterUsage;
				this.m_lngFilterWarnTime = this.m_opOfflineProjector.m_lngFilterWarnTime;
				this.m_bytDspFilterType = this.m_opOfflineProjector.m_bytDspFilterType;
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
			int intRet = this.f_ChangeOnline(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			int intProjector, intLamp, intFilter, intWarnTime;
			this.m_Transport.GetHourMeters(out intProjector, out intLamp, out intFilter, this.m_TimeOut);
			intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			this.m_lngLampHourMeter = intLamp;
			this.m_lngFilterUsage = intFilter;
			this.m_Transport.GetFilterInformation(out intFilter, out intWarnTime, this.m_TimeOut);
			intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			this.m_lngFilterWarnTime = intWarnTime;
			this.m_bytDspFilterType = 0;

			// The transport answers the old and the new remaining-time command with the same
			// lamp information request, so UseNewCommandReqRemainingLampTime changes nothing here.
			CProfile prof = this.m_CurrentProfile;
			PjControl.LAMP_INFO_ITEM item = PjControl.LAMP_INFO_ITEM.REMAIN_TIME;
			if (prof == null || prof.ReqRemainingLampTimeEnabled)
			{
				intRet = this.f_ReadLampInformation(blProcessError, command, 0, item);
				if (intRet < 0)
				{
					return intRet;
				}
			}
			if (prof != null && prof.ReqRemainingLamp2TimeEnabled)
			{
				intRet = this.f_ReadLampInformation(blProcessError, command, 1, PjControl.LAMP_INFO_ITEM.USAGE_TIME);
				if (intRet >= 0)
				{
					intRet = this.f_ReadLampInformation(blProcessError, command, 1, item);
				}
			}
			return (intRet < 0) ? intRet : 0;
		}

		/// <summary>
		/// Reads one lamp value (intLamp 0 = lamp 1, 1 = lamp 2) into its field. A remaining time
		/// makes the lamp's display type 0 (hours); a percentage alone makes it 1.
		/// </summary>
		protected int f_ReadLampInformation(bool blProcessError, CThreadCommandBase command, int intLamp, PjControl.LAMP_INFO_ITEM item)
		{
			int intValue;
			this.m_Transport.GetLampInformation(intLamp, item, out intValue, this.m_TimeOut);
			int intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			byte bytType = (intLamp == 0) ? this.m_bytDspLampType : this.m_bytDspLamp2Type;
			switch (item)
			{
				case PjControl.LAMP_INFO_ITEM.USAGE_TIME:
					if (intLamp == 0) this.m_lngLampHourMeter = intValue; else this.m_lngLamp2HourMeter = intValue;
					break;
				case PjControl.LAMP_INFO_ITEM.REMAIN_TIME:
					if (intLamp == 0) this.m_lngLampRemainTime = intValue; else this.m_lngLamp2RemainTime = intValue;
					bytType = 0;
					break;
				case PjControl.LAMP_INFO_ITEM.REMAIN_PERCENT:
					if (intLamp == 0) this.m_lngLampRemainPercent = intValue; else this.m_lngLamp2RemainPercent = intValue;
					bytType = (bytType == 0) ? (byte)0 : (byte)1;
					break;
			}
			if (intLamp == 0) this.m_bytDspLampType = bytType; else this.m_bytDspLamp2Type = bytType;
			return 0;
		}

		/// <summary>
		/// Offline, the lamp times and their display types are the offline projector's.
		/// </summary>
		private void f_CopyOfflineLampTimes()
		{
			COfflineProjector projector1 = this.m_opOfflineProjector;
			this.m_lngLampHourMeter = projector1.m_lngLampHourMeter;
			this.m_lngLampRemainTime = projector1.m_lngLampRemainTime;
			this.m_lngLampRemainPercent = projector1.m_lngLampRemainPercent;
			this.m_lngLamp2HourMeter = projector1.m_lngLamp2HourMeter;
			this.m_lngLamp2RemainTime = projector1.m_lngLamp2RemainTime;
			this.m_lngLamp2RemainPercent = projector1.m_lngLamp2RemainPercent;
			this.m_bytDspLampType = projector1.m_bytDspLampType;
			this.m_bytDspLamp2Type = projector1.m_bytDspLamp2Type;
		}

		#endregion

		#region Dispatch targets

		/// <summary>
		/// Freezes (State 1) or releases the picture.
		/// </summary>
		protected void SetFreezeProc(CThreadCommandBase command)
		{
			CThreadCommandSetFreeze lcCommand = (CThreadCommandSetFreeze)command;
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				this.m_opOfflineProjector.CommandSetFreeze(lcCommand.State);
				this.m_blnFreezed = (lcCommand.State == 1);
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				this.f_ProcessCompleted(null, this.m_DataID, command);
				return;
			}
			if (this.f_ChangeOnline(true, command) < 0 || !this.f_IsRequestAllowed(command))
			{
				return;
			}
			if (this.m_CurrentProfile != null && this.m_CurrentProfile.FreezeSupported == 0)
			{
				this.f_ProcessNotSupported(command);
				return;
			}
			this.m_Transport.SetFreeze(lcCommand.State, this.m_TimeOut);
			if (this.f_CheckTransportError(true, command) < 0)
			{
				return;
			}
			this.m_blnFreezed = (lcCommand.State == 1);
			this.f_ProcessCompleted(null, this.m_DataID, command);
		}

		/// <summary>
		/// Sets the name for the profiles that use the new name command (SetProjectorNameProc
		/// hands them over whole, offline saving included). The transport sends both name
		/// commands with the same request.
		/// </summary>
		protected void SetProjectorNameProc2(CThreadCommandBase command)
		{
			CThreadCommandSetProjectorName lcCommand = (CThreadCommandSetProjectorName)command;
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				this.m_opOfflineProjector.CommandSetProjectorName(lcCommand.ProjectorName);
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				this.f_ProcessCompleted(null, this.m_DataID, command);
				return;
			}
			if (this.f_ChangeOnline(true, command) < 0 || !this.f_IsRequestAllowed(command))
			{
				return;
			}
			if (this.m_CurrentProfile != null && !this.m_CurrentProfile.SetProjectorNameEnabled)
			{
				this.f_ProcessNotSupported(command);
				return;
			}
			byte[] bytName = Encoding.GetEncoding(this.m_intPJEncodingCodepage).GetBytes(lcCommand.ProjectorName);
			this.m_Transport.SetProjectorName(bytName, this.m_TimeOut);
			if (this.f_CheckTransportError(true, command) >= 0)
			{
				this.f_ProcessCompleted(null, this.m_DataID, command);
			}
		}

		/// <summary>
		/// Reads the hour meters (_GetProjectorHourMeterProc).
		/// </summary>
		protected void GetHourMeterProc(CThreadCommandBase command)
		{
			if (this.f_IsRequestAllowed(command) && this._GetProjectorHourMeterProc(true, command) >= 0)
			{
				this.f_ProcessCompleted(null, this.m_DataID, command);
			}
		}

		#endregion
	}
}
