using System;
using PelviNex;

namespace PJData
{
	/// <summary>
	/// The readers and commands of gains, 3D, keystone, lamp set-ups, lens, lamp times, MAC
	/// addresses and raw commands. Offline, readers give the offline projector's values, or,
	/// for what it does not model (3D, keystone, lamp set-ups, lens), the values the offline
	/// commands stored here.
	/// </summary>
	public partial class CProjectorDataThread : CProjectorData, IDisposable
	{
		#region Gain readers

		protected int _GetBrightnessProc(bool blProcessError, CThreadCommandBase command)
		{
			return this.f_GetGainProc(blProcessError, command, GAIN_ID.GID_BRIGHTNESS);
		}

		protected int _GetContrastProc(bool blProcessError, CThreadCommandBase command)
		{
			return this.f_GetGainProc(blProcessError, command, GAIN_ID.GID_CONTRAST);
		}

		protected int _GetColorProc(bool blProcessError, CThreadCommandBase command)
		{
			return this.f_GetGainProc(blProcessError, command, GAIN_ID.GID_COLOR);
		}

		protected int _GetHueProc(bool blProcessError, CThreadCommandBase command)
		{
			return this.f_GetGainProc(blProcessError, command, GAIN_ID.GID_HUE);
		}

		protected int _GetSharpProc(bool blProcessError, CThreadCommandBase command)
		{
			return this.f_GetGainProc(blProcessError, command, GAIN_ID.GID_SHARPNESS);
		}

		protected int _GetVolumeProc(bool blProcessError, CThreadCommandBase command)
		{
			return this.f_GetGainProc(blProcessError, command, GAIN_ID.GID_VOLUME);
		}

		/// <summary>
		/// Reads one picture gain or the volume into its GAIN_INFO entry. A profile that does not
		/// ask for picture gains or volume leaves the entry as it is.
		/// </summary>
		private int f_GetGainProc(bool blProcessError, CThreadCommandBase command, GAIN_ID id)
		{
			GAIN_INFO gain = f_FindGain(this.m_GainCollection, id);
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				GAIN_INFO offline = f_FindGain(this.m_opOfflineProjector.m_GainCollection, id);
				gain.intMin = offline.intMin;
				gain.intMax = offline.intMax;
				gain.intCurrent = offline.intCurrent;
				gain.intCenterAct = offline.intCenterAct;
				gain.intCenterVal = offline.intCenterVal;
				gain.intStatus = offline.intStatus;
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
			CProfile prof = this.m_CurrentProfile;
			if (prof != null && !((id == GAIN_ID.GID_VOLUME) ? prof.ReqGainVolumeEnabled : prof.ReqGainPictureEnabled))
			{
				return 0;
			}
			int intRet = this.f_ChangeOnline(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			PJ_GAIN_PARAMETER param = new PJ_GAIN_PARAMETER();
			this.m_Transport.GetGainParameter((int)id, 0, ref param, this.m_TimeOut);
			intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			gain.intMin = param.MinVal;
			gain.intMax = param.MaxVal;
			gain.intCurrent = param.CurrentVal;
			// The volume has no centre position, as in the offline projector's tables.
			gain.intCenterAct = (id == GAIN_ID.GID_VOLUME) ? 0 : 1;
			gain.intCenterVal = param.CenterVal;
			gain.intStatus = param.Status;
			return 0;
		}

		private static GAIN_INFO f_FindGain(System.Collections.ArrayList gains, GAIN_ID id)
		{
			foreach (GAIN_INFO gain in gains)
			{
				if (gain.ID == id && gain.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME)
				{
					return gain;
				}
			}
			return null;
		}

		/// <summary>
		/// Offline SetGain: sub number 255 (picture adjust) is the gain's only entry, a relative
		/// value moves the current one and stays in range, as the projector does.
		/// </summary>
		protected void f_OfflineSetGain(CThreadCommandSetGain command)
		{
			GAIN_INFO gain = f_FindGain(this.m_opOfflineProjector.m_GainCollection, (GAIN_ID)command.GainID);
			int intSub = (command.SubNumber == CThreadCommandBase.PICTUREGAINADJUST_SUBNO) ? 0 : command.SubNumber;
			if (gain == null || intSub != 0)
			{
				return;
			}
			int intValue = command.Value;
			if (command.Mode == CThreadCommandBase.GAIN_ADJUST_MODE.GAM_RELATIVE)
			{
				intValue = Math.Max(gain.intMin, Math.Min(gain.intMax, gain.intCurrent + command.Value));
			}
			this.m_opOfflineProjector.CommandSetGain(gain.ID, gain.SubCat, intValue);
		}

		/// <summary>
		/// Reads a range (gain id, sub number) into a GAIN_INFO2 entry.
		/// </summary>
		private int f_ReadGainInfo2(bool blProcessError, CThreadCommandBase command, int intId, int intSub, GAIN_INFO2 dst)
		{
			int intRet = this.f_ChangeOnline(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			PJ_GAIN_PARAMETER param = new PJ_GAIN_PARAMETER();
			this.m_Transport.GetGainParameter(intId, intSub, ref param, this.m_TimeOut);
			intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			dst.Status = param.Status;
			dst.MinVal = param.MinVal;
			dst.MaxVal = param.MaxVal;
			dst.CenterVal = param.CenterVal;
			dst.CurrentVal = param.CurrentVal;
			dst.LargeChange = param.LargeChange;
			dst.SmallChange = param.SmallChange;
			return 0;
		}

		protected int _GetKeystoneHProc(bool blProcessError, CThreadCommandBase command)
		{
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				return 0;
			}
			return this.f_ReadGainInfo2(blProcessError, command, (int)GEOMETRIC_GAIN_ID.KEYSTONE, (int)KEYSTONE_SUBID.HORIZONTAL, this.m_KeystoneH);
		}

		protected int _GetKeystoneVProc(bool blProcessError, CThreadCommandBase command)
		{
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				return 0;
			}
			return this.f_ReadGainInfo2(blProcessError, command, (int)GEOMETRIC_GAIN_ID.KEYSTONE, (int)KEYSTONE_SUBID.VERTICAL, this.m_KeystoneV);
		}

		#endregion

		#region 3D

		/// <summary>
		/// Reads a 3D white balance or colour temperature gain (GainId, SubNumber of a
		/// CThreadCommandGet3DGain) into its extra-adjustment entry. A profile without 3D marks
		/// the entry not supported.
		/// </summary>
		protected int _Get3DGainProc(bool blProcessError, CThreadCommandBase command)
		{
			CThreadCommandGet3DGain lcCommand = (CThreadCommandGet3DGain)command;
			GAIN_INFO2 gain = null;
			foreach (CExtraAdjustmentData exAdj in this.m_ExtraAdjCollection)
			{
				GAIN_INFO2 g = exAdj.Param as GAIN_INFO2;
				if (g != null && g.Id == lcCommand.GainId && g.SubCat == lcCommand.SubNumber)
				{
					gain = g;
					break;
				}
			}
			if (gain == null || this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				return 0;
			}
			if (this.m_CurrentProfile != null && !this.m_CurrentProfile.Adjustment3D)
			{
				gain.Status = CProjectorData.STSVALUE.NOT_SUPPORT;
				return 0;
			}
			return this.f_ReadGainInfo2(blProcessError, command, lcCommand.GainId, lcCommand.SubNumber, gain);
		}

		/// <summary>
		/// Reads a 3D option (_3D_PARAM_ID, the Id of a CThreadCommandGet3DOption).
		/// </summary>
		protected int _Get3DOptionProc(bool blProcessError, CThreadCommandBase command)
		{
			CThreadCommandGet3DOption lcCommand = (CThreadCommandGet3DOption)command;
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				return 0;
			}
			if (this.m_CurrentProfile != null && !this.m_CurrentProfile.Adjustment3D)
			{
				this.f_Store3DOption(lcCommand.Id, null);
				return 0;
			}
			int intRet = this.f_ChangeOnline(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			PJ_GAIN_PARAMETER param = new PJ_GAIN_PARAMETER();
			this.m_Transport.Get3DParameter(lcCommand.Id, ref param, this.m_TimeOut);
			intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			this.f_Store3DOption(lcCommand.Id, param);
			return 0;
		}

		/// <summary>
		/// Stores a 3D option read (a null read marks it not supported) into its entry.
		/// </summary>
		private void f_Store3DOption(int intId, PJ_GAIN_PARAMETER? read)
		{
			foreach (CExtraAdjustmentData exAdj in this.m_ExtraAdjCollection)
			{
				_3D_PARAMETER p = exAdj.Param as _3D_PARAMETER;
				_3D_PARAMETER2 p2 = exAdj.Param as _3D_PARAMETER2;
				if (p != null && (int)p.Id == intId)
				{
					p.Status = read.HasValue ? read.Value.Status : CProjectorData.STSVALUE.NOT_SUPPORT;
					p.CurrentVal = read.HasValue ? (byte)read.Value.CurrentVal : p.CurrentVal;
				}
				else if (p2 != null && (int)p2.Id == intId)
				{
					p2.Status = read.HasValue ? read.Value.Status : CProjectorData.STSVALUE.NOT_SUPPORT;
					if (read.HasValue)
					{
						p2.MinVal = read.Value.MinVal;
						p2.MaxVal = read.Value.MaxVal;
						p2.CenterVal = read.Value.CenterVal;
						p2.CurrentVal = read.Value.CurrentVal;
						p2.LargeChange = read.Value.LargeChange;
						p2.SmallChange = read.Value.SmallChange;
					}
				}
			}
		}

		/// <summary>
		/// Stores a 3D option's new value into its entry.
		/// </summary>
		private void f_Store3DOptionValue(int intId, int intValue)
		{
			foreach (CExtraAdjustmentData exAdj in this.m_ExtraAdjCollection)
			{
				_3D_PARAMETER p = exAdj.Param as _3D_PARAMETER;
				_3D_PARAMETER2 p2 = exAdj.Param as _3D_PARAMETER2;
				if (p != null && (int)p.Id == intId)
				{
					p.CurrentVal = (byte)intValue;
				}
				else if (p2 != null && (int)p2.Id == intId)
				{
					p2.CurrentVal = (short)intValue;
				}
			}
		}

		/// <summary>
		/// Sets a 3D option (Id, Value of a CThreadCommandSet3DOption).
		/// </summary>
		protected void Set3DOptionProc(CThreadCommandBase command)
		{
			CThreadCommandSet3DOption lcCommand = (CThreadCommandSet3DOption)command;
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				this.f_Store3DOptionValue(lcCommand.Id, lcCommand.Value);
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				this.f_ProcessCompleted(null, this.m_DataID, command);
				return;
			}
			if (this.f_ChangeOnline(true, command) < 0 || !this.f_IsRequestAllowed(command))
			{
				return;
			}
			if (this.m_CurrentProfile != null && !this.m_CurrentProfile.Adjustment3D)
			{
				this.f_ProcessNotSupported(command);
				return;
			}
			this.m_Transport.Set3DParameter(lcCommand.Id, lcCommand.Value, this.m_TimeOut);
			if (this.f_CheckTransportError(true, command) < 0)
			{
				return;
			}
			this.f_Store3DOptionValue(lcCommand.Id, lcCommand.Value);
			this.f_ProcessCompleted(null, this.m_DataID, command);
		}

		#endregion

		#region Lamp set-ups and lens

		/// <summary>
		/// Reads one lamp set-up value (LAMP_SETUP_ID).
		/// </summary>
		private int f_GetLampSetup(bool blProcessError, CThreadCommandBase command, LAMP_SETUP_ID id, out int intValue)
		{
			intValue = 0;
			int intRet = this.f_ChangeOnline(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			this.m_Transport.GetLampSetup((int)id, out intValue, this.m_TimeOut);
			return this.f_CheckTransportError(blProcessError, command);
		}

		/// <summary>
		/// Reads the lamp (eco) mode; LM_INVALID when the profile does not ask for it. Offline the
		/// mode stays as set, normal at first.
		/// </summary>
		protected int _GetLampModeProc(bool blProcessError, CThreadCommandBase command)
		{
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				if (this.m_LampMode == LAMP_MODE.LM_INVALID)
				{
					this.m_LampMode = LAMP_MODE.LM_NORMAL;
				}
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
			if (this.m_CurrentProfile != null && !this.m_CurrentProfile.ReqLampMode)
			{
				this.m_LampMode = LAMP_MODE.LM_INVALID;
				return 0;
			}
			int intValue;
			int intRet = this.f_GetLampSetup(blProcessError, command, LAMP_SETUP_ID.MODE, out intValue);
			if (intRet == 0)
			{
				this.m_LampMode = (LAMP_MODE)intValue;
			}
			return intRet;
		}

		protected int _GetLampSelectProc(bool blProcessError, CThreadCommandBase command)
		{
			return this.f_ReadLampSetup(blProcessError, command, LAMP_SETUP_ID.SELECT, ref this.m_LampSelect);
		}

		protected int _GetLampIntervalProc(bool blProcessError, CThreadCommandBase command)
		{
			return this.f_ReadLampSetup(blProcessError, command, LAMP_SETUP_ID.INTERVAL_MODE, ref this.m_LampIntervalMode);
		}

		protected int _GetLampSwitchingTimeProc(bool blProcessError, CThreadCommandBase command)
		{
			return this.f_ReadLampSetup(blProcessError, command, LAMP_SETUP_ID.SWITCHING_TIME, ref this.m_LampSwitchingTime);
		}

		protected int _GetLampSwitchingDayProc(bool blProcessError, CThreadCommandBase command)
		{
			return this.f_ReadLampSetup(blProcessError, command, LAMP_SETUP_ID.SWITCHING_DAY, ref this.m_LampSwitchingDay);
		}

		/// <summary>
		/// Reads a lamp set-up value into intField; offline the field keeps what was set.
		/// </summary>
		private int f_ReadLampSetup(bool blProcessError, CThreadCommandBase command, LAMP_SETUP_ID id, ref int intField)
		{
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				return 0;
			}
			int intValue;
			int intRet = this.f_GetLampSetup(blProcessError, command, id, out intValue);
			if (intRet == 0)
			{
				intField = intValue;
			}
			return intRet;
		}

		/// <summary>
		/// Sends one lamp set-up value; SetLampSetupsProc stores it on success.
		/// </summary>
		protected int _SetLampSetupsProc(CThreadCommandBase command, LAMP_SETUP_PARAMETER param)
		{
			this.m_Transport.SetLampSetup((int)param.Id, param.Value, this.m_TimeOut);
			return this.f_CheckTransportError(true, command);
		}

		/// <summary>
		/// Reads whether the lens cover is open or closed; LCS_INVALID when the profile does not
		/// ask. Offline the cover is open.
		/// </summary>
		protected int _GetLensCoverStateProc(bool blProcessError, CThreadCommandBase command)
		{
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				this.m_LensCoverState = LENSCOVER_STATE.LCS_OPEN;
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
			if (this.m_CurrentProfile != null && !this.m_CurrentProfile.ChkLensCoverSts)
			{
				this.m_LensCoverState = LENSCOVER_STATE.LCS_INVALID;
				return 0;
			}
			int intRet = this.f_ChangeOnline(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			int intState;
			this.m_Transport.GetLensCoverState(out intState, this.m_TimeOut);
			intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet == 0)
			{
				this.m_LensCoverState = (LENSCOVER_STATE)intState;
			}
			return intRet;
		}

		/// <summary>
		/// Closes or opens the lens shutter (Control, LENS_SHUTTER_ID).
		/// </summary>
		protected void SetLensShutterProc(CThreadCommandBase command)
		{
			CThreadCommandSetLensShutter lcCommand = (CThreadCommandSetLensShutter)command;
			if (this.f_IsLensCommandReady(command))
			{
				this.m_Transport.SetLensShutter(lcCommand.Control, this.m_TimeOut);
				if (this.f_CheckTransportError(true, command) >= 0)
				{
					this.f_ProcessCompleted(null, this.m_DataID, command);
				}
			}
		}

		/// <summary>
		/// Moves or stops a lens motor (Control, LENS_CTRL_ID; Direction, LENS_CTRL_SUBID).
		/// </summary>
		protected void SetLensControlProc(CThreadCommandBase command)
		{
			CThreadCommandSetLensControl lcCommand = (CThreadCommandSetLensControl)command;
			if (this.f_IsLensCommandReady(command))
			{
				this.m_Transport.SetLensControl(lcCommand.Control, lcCommand.Direction, this.m_TimeOut);
				if (this.f_CheckTransportError(true, command) >= 0)
				{
					this.f_ProcessCompleted(null, this.m_DataID, command);
				}
			}
		}

		/// <summary>
		/// The lens commands' common part: offline they complete with nothing to move; online the
		/// profile list must have lens control, as for the keystone. False means done.
		/// </summary>
		private bool f_IsLensCommandReady(CThreadCommandBase command)
		{
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				this.f_ProcessCompleted(null, this.m_DataID, command);
				return false;
			}
			if (this.f_ChangeOnline(true, command) < 0 || !this.f_IsRequestAllowed(command))
			{
				return false;
			}
			if (this.m_Profiles != null && !this.m_Profiles.IsLensCtrl)
			{
				this.f_ProcessNotSupported(command);
				return false;
			}
			return true;
		}

		#endregion

		#region MAC address

		/// <summary>
		/// Reads MAC address bytIndex (0 to 2) and marks it available. The profile decides
		/// which are asked for; on a model that refuses the second one, a refusal leaves it
		/// unavailable without an error.
		/// </summary>
		protected int _GetMacAddressProc(bool blProcessError, CThreadCommandBase command, byte bytIndex)
		{
			COfflineProjector projector1 = this.m_opOfflineProjector;
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				f_StoreMacAddress(bytIndex, (bytIndex == 0) ? projector1.m_MacAddress : (bytIndex == 1) ? projector1.m_MacAddress2 : projector1.m_MacAddress3);
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				return 0;
			}
			CProfile prof = this.m_CurrentProfile;
			if (prof != null && !((bytIndex == 2) ? prof.ReqMACAddress3Enabled : prof.ReqMACAddressEnabled))
			{
				f_StoreMacAddress(bytIndex, null);
				return 0;
			}
			int intRet = this.f_ChangeOnline(blProcessError, command);
			if (intRet < 0)
			{
				return intRet;
			}
			byte[] bytMac = new byte[6];
			this.m_Transport.GetMacAddress(bytIndex, ref bytMac, this.m_TimeOut);
			PjException.ErrorCode ecd = this.m_Transport.LastError.Code;
			if (bytIndex == 1 && prof != null && prof.IsErrorNackOfMAC2
				&& (ecd == PjException.ErrorCode.CommandNotSupported || ecd == PjException.ErrorCode.ResponseError || ecd == PjException.ErrorCode.ErrInvalidParam))
			{
				f_StoreMacAddress(bytIndex, null);
				return 0;
			}
			intRet = this.f_CheckTransportError(blProcessError, command);
			if (intRet == 0)
			{
				f_StoreMacAddress(bytIndex, bytMac);
			}
			return intRet;
		}

		/// <summary>Stores MAC address bytIndex; null marks it unavailable.</summary>
		private void f_StoreMacAddress(byte bytIndex, byte[] bytMac)
		{
			switch (bytIndex)
			{
				case 0:
					this.m_MacAddress = bytMac ?? this.m_MacAddress;
					this.m_blnMacAddressAvailable = (bytMac != null);
					break;
				case 1:
					this.m_MacAddress2 = bytMac ?? this.m_MacAddress2;
					this.m_blnMacAddress2Available = (bytMac != null);
					break;
				case 2:
					this.m_MacAddress3 = bytMac ?? this.m_MacAddress3;
					this.m_blnMacAddress3Available = (bytMac != null);
					break;
			}
		}

		#endregion

		#region Lamp times

		/// <summary>Lamp 0 (all), 1 or 2: the remaining time.</summary>
		protected void GetLampRemainTimeProc(CThreadCommandBase command)
		{
			this.f_LampInformationProc(command, ((CThreadCommandGetLampRemainTime)command).Lamp, PjControl.LAMP_INFO_ITEM.REMAIN_TIME);
		}

		/// <summary>Lamp 0 (all), 1 or 2: the remaining percentage.</summary>
		protected void GetLampRemainPercentProc(CThreadCommandBase command)
		{
			this.f_LampInformationProc(command, ((CThreadCommandGetLampRemainPercent)command).Lamp, PjControl.LAMP_INFO_ITEM.REMAIN_PERCENT);
		}

		/// <summary>
		/// The remaining percentage by the second command; the transport answers both with the
		/// same lamp information request.
		/// </summary>
		protected void GetLampRemainPercentProc2(CThreadCommandBase command)
		{
			this.f_LampInformationProc(command, ((CThreadCommandGetLampRemainPercent2)command).Lamp, PjControl.LAMP_INFO_ITEM.REMAIN_PERCENT);
		}

		/// <summary>Every lamp's usage time.</summary>
		protected void GetUsageInformationProc(CThreadCommandBase command)
		{
			this.f_LampInformationProc(command, 0, PjControl.LAMP_INFO_ITEM.USAGE_TIME);
		}

		/// <summary>Lamp 0 (all), 1 or 2: usage and remaining time.</summary>
		protected void GetLampTimeInformationProc(CThreadCommandBase command)
		{
			this.f_LampInformationProc(command, ((CThreadCommandGetLampTimeInformation)command).Lamp,
				PjControl.LAMP_INFO_ITEM.USAGE_TIME, PjControl.LAMP_INFO_ITEM.REMAIN_TIME);
		}

		/// <summary>
		/// Reads the items of lamp bytLamp (1 = lamp 1, 2 = lamp 2, 0 = lamp 1 and, when the
		/// profile has it, lamp 2). Offline the lamp times are the offline projector's.
		/// </summary>
		private void f_LampInformationProc(CThreadCommandBase command, byte bytLamp, params PjControl.LAMP_INFO_ITEM[] items)
		{
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				this.f_CopyOfflineLampTimes();
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				this.f_ProcessCompleted(null, this.m_DataID, command);
				return;
			}
			if (this.f_ChangeOnline(true, command) < 0 || !this.f_IsRequestAllowed(command))
			{
				return;
			}
			bool blnLamp2 = (bytLamp == 2) || (bytLamp == 0 && this.m_CurrentProfile != null && this.m_CurrentProfile.ReqRemainingLamp2TimeEnabled);
			for (int intLamp = 0; intLamp < 2; intLamp++)
			{
				if ((intLamp == 0) ? (bytLamp == 2) : !blnLamp2)
				{
					continue;
				}
				foreach (PjControl.LAMP_INFO_ITEM item in items)
				{
					if (this.f_ReadLampInformation(true, command, intLamp, item) < 0)
					{
						return;
					}
				}
			}
			this.f_ProcessCompleted(null, this.m_DataID, command);
		}

		#endregion

		#region Raw command

		/// <summary>
		/// Sends SendCommand's bytes with f_GetSum's checksum added as the last byte; the reply
		/// frame (also an error reply) is kept in ReceiveData/ReceiveDataLen. The offline
		/// projector answers no raw command.
		/// </summary>
		protected void SendCommandProc(CThreadCommandBase command)
		{
			byte[] bytCommand = ((CThreadCommandSendCommand)command).SendCommand;
			if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE || bytCommand == null || bytCommand.Length == 0)
			{
				this.m_ReceiveDataLen = 0;
				this.f_ProcessNotSupported(command);
				return;
			}
			if (this.f_ChangeOnline(true, command) < 0)
			{
				return;
			}
			if (this.CheckStop(true))
			{
				this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), this.m_DataID, command, 0);
				return;
			}
			if (!this.f_IsConnectionExist(true, command))
			{
				return;
			}
			byte[] bytFrame = new byte[bytCommand.Length + 1];
			Array.Copy(bytCommand, bytFrame, bytCommand.Length);
			bytFrame[bytCommand.Length] = this.f_GetSum(bytCommand, 0, bytCommand.Length - 1);
			byte[] bytResponse = null;
			int intLength = 0;
			this.m_Transport.SendCommand(bytFrame, ref bytResponse, ref intLength, this.m_TimeOut);
			this.m_ReceiveData = bytResponse;
			this.m_ReceiveDataLen = intLength;
			if (this.f_CheckTransportError(true, command) >= 0)
			{
				this.f_ProcessCompleted(null, this.m_DataID, command);
			}
		}

		#endregion
	}
}
