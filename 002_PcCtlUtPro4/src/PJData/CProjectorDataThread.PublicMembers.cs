using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using CommonLib;
using PelviNex;

namespace PJData
{
	/// <summary>
	/// The members the data thread and the windows call: the schedule enqueuers, the stop
	/// request, offline switching, the projector list's view item and the display strings.
	/// </summary>
	public partial class CProjectorDataThread : CProjectorData, IDisposable
	{
		/// <summary>
		/// The subitems of ViewItem, in the order of CPcCtlUtPro4Data's 24 list columns.
		/// </summary>
		public enum VIEWITEM_COLUMN
		{
			ERROR = 0, PJNAME, SETTINGNAME, DEVICE, SETTING, PORT, MODELNAME, STATUS,
			PICTUREMUTE, SOUNDMUTE, OSDMUTE, LAMPMODE, LAMP1, LAMP2, LIGHTUSETIME, FILTERUSAGE,
			INPUTTERMINAL, MACADDRESS, MACADDRESS2, MACADDRESS3, LENSCOVERSTATE, COMMENT, LASTUPDATE,
			REMARK, MAX
		}

		/// <summary>The text of a value that is not known.</summary>
		public const string NO_VALUE = "---";

		#region Schedule commands

		/// <summary>
		/// コマンド: 電源設定(スケジュール指定)
		/// </summary>
		/// <param name="state">0:OFF 1:ON</param>
		/// <param name="scheduleId">ProcessCompleted/ErrorInSchedule の timerID</param>
		/// <param name="excDateTime">ProcessCompleted/ErrorInSchedule の tag</param>
		public void CommandSetPowerSchedule(int state, int scheduleId, ValueType excDateTime)
		{
			CThreadCommandSetPowerSchedule command = new CThreadCommandSetPowerSchedule();
			command.State = state;
			command.ScheduleId = scheduleId;
			command.ExcDateTime = excDateTime;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 入力信号設定(スケジュール指定)
		/// </summary>
		public void CommandSetInputTerminalSchedule(int signal, int scheduleId, ValueType excDateTime)
		{
			CThreadCommandSetInputTerminalSchedule command = new CThreadCommandSetInputTerminalSchedule();
			command.Signal = signal;
			command.ScheduleId = scheduleId;
			command.ExcDateTime = excDateTime;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: ピクチャーミュート設定(スケジュール指定)
		/// </summary>
		public void CommandSetPictureMuteSchedule(int state, int scheduleId, ValueType excDateTime)
		{
			CThreadCommandSetPictureMuteSchedule command = new CThreadCommandSetPictureMuteSchedule();
			command.State = state;
			command.ScheduleId = scheduleId;
			command.ExcDateTime = excDateTime;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: サウンドミュート設定(スケジュール指定)
		/// </summary>
		public void CommandSetSoundMuteSchedule(int state, int scheduleId, ValueType excDateTime)
		{
			CThreadCommandSetSoundMuteSchedule command = new CThreadCommandSetSoundMuteSchedule();
			command.State = state;
			command.ScheduleId = scheduleId;
			command.ExcDateTime = excDateTime;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: OSD-ミュート設定(スケジュール指定)
		/// </summary>
		public void CommandSetOSDMuteSchedule(int state, int scheduleId, ValueType excDateTime)
		{
			CThreadCommandSetOSDMuteSchedule command = new CThreadCommandSetOSDMuteSchedule();
			command.State = state;
			command.ScheduleId = scheduleId;
			command.ExcDateTime = excDateTime;
			ThreadEnqueue(command);
		}

		/// <summary>
		/// コマンド: 全ミュート設定(スケジュール指定)
		/// </summary>
		public void CommandSetMuteAllSchedule(int state, int scheduleId, ValueType excDateTime)
		{
			CThreadCommandSetMuteAllSchedule command = new CThreadCommandSetMuteAllSchedule();
			command.State = state;
			command.ScheduleId = scheduleId;
			command.ExcDateTime = excDateTime;
			ThreadEnqueue(command);
		}

		#endregion

		#region Control from the data thread

		/// <summary>
		/// Asks the running worker to stop: the next stop check reports MsgUserStoppedMessage,
		/// drops the queued commands and ends the worker. Without a worker there is nothing to stop.
		/// </summary>
		public void f_RequestStop()
		{
			Mutex mutex1 = new Mutex(false, (this.m_DataID.ToString() + MUTEXKEYWORD_QUEUE));
			if (mutex1.WaitOne(-1, false))
			{
				if (this.m_blnThreadExist)
				{
					this.m_blnStop = true;
				}
				mutex1.ReleaseMutex();
			}
		}

		/// <summary>
		/// Switches to the offline projector (true) or back (false). Going back leaves
		/// OM_ONLINE_CHANGING, so the next command connects again from the stored destination.
		/// </summary>
		public void f_SetOfflineMode(bool blnOfflineMode)
		{
			if (blnOfflineMode)
			{
				this.m_intOfflineMode = OFFLINE_MODE.OM_OFFLINE;
			}
			else if (this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE)
			{
				this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE_CHANGING;
			}
			this.UpdateViewItem();
		}

		/// <summary>
		/// True when data has the same connection type, name and number.
		/// </summary>
		public bool f_IsConnectDestinationCompare(CProjectorData data)
		{
			return this.m_ConnectType == data.ConnectType
				&& this.m_ConnectName == data.ConnectName
				&& this.m_ConnectNumber == data.ConnectNumber;
		}

		/// <summary>
		/// Takes data's destination and user settings and queues a disconnect; the caller
		/// connects again (CommandConnect with ConnectType, ConnectName, ConnectNumber).
		/// </summary>
		public void ConnectionReset(CProjectorData data)
		{
			this.m_ConnectType = data.ConnectType;
			this.m_LanType = data.LanType;
			this.m_ConnectName = data.ConnectName;
			this.m_ConnectNumber = data.ConnectNumber;
			this.m_Comment = data.Comment;
			this.m_SettingName = data.SettingName;
			this.CommandDisconnect();
			this.UpdateViewItem();
		}

		/// <summary>
		/// Prepares the removal of this projector before Dispose: stops the worker's queue and
		/// takes the view item out of its list.
		/// </summary>
		public void Delete()
		{
			this.f_RequestStop();
			ListViewItem item = this.m_ViewItem;
			this.m_ViewItem = null;
			this.m_ListViewItemUpdate = false;
			ListView view = (item != null) ? item.ListView : null;
			if (view != null)
			{
				if (view.InvokeRequired)
				{
					view.BeginInvoke(new MethodInvoker(item.Remove));
				}
				else
				{
					item.Remove();
				}
			}
		}

		#endregion

		#region View item and display strings

		/// <summary>
		/// Builds a new ViewItem from the current data (subitems as VIEWITEM_COLUMN; Name is the
		/// projector ID, Tag the data ID) and sets ListViewItemUpdate.
		/// </summary>
		public void UpdateViewItem()
		{
			string[] strItems = new string[(int)VIEWITEM_COLUMN.MAX];
			bool blnPowered = (this.m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTED) && (this.PowerState == 1) && !this.m_blnIsIn1WStandby;
			CPJErrorStatusList remarks = this.f_GetRemarkString(true, false);
			string strRemark = "";
			foreach (CPJErrorStatus status in remarks.ErrorsList)
			{
				strRemark += ((strRemark.Length > 0) ? ", " : "") + status.ErrorString;
			}

			strItems[(int)VIEWITEM_COLUMN.ERROR] = (remarks.ErrorsList.Count > 0 || this.m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED) ? "!" : "";
			strItems[(int)VIEWITEM_COLUMN.PJNAME] = this.m_LastProjectorName ?? "";
			strItems[(int)VIEWITEM_COLUMN.SETTINGNAME] = this.m_SettingName ?? "";
			strItems[(int)VIEWITEM_COLUMN.DEVICE] = this.f_GetResString((this.m_ConnectType == DeviceType.RS232C_DEV) ? "ListDeviceRS232C" : "ListDeviceLAN");
			strItems[(int)VIEWITEM_COLUMN.SETTING] = this.m_ConnectName ?? "";
			strItems[(int)VIEWITEM_COLUMN.PORT] = this.m_ConnectNumber ?? "";
			strItems[(int)VIEWITEM_COLUMN.MODELNAME] = this.m_LastModelName ?? "";
			strItems[(int)VIEWITEM_COLUMN.STATUS] = this.f_GetStatusString();
			strItems[(int)VIEWITEM_COLUMN.PICTUREMUTE] = this.f_GetOnOffString(blnPowered, this.m_LastPictureMuteState);
			strItems[(int)VIEWITEM_COLUMN.SOUNDMUTE] = this.f_GetOnOffString(blnPowered, this.m_LastSoundMuteState);
			strItems[(int)VIEWITEM_COLUMN.OSDMUTE] = this.f_GetOnOffString(blnPowered, this.m_LastOSDMuteState);
			strItems[(int)VIEWITEM_COLUMN.LAMPMODE] = this.f_GetLampModeString();
			strItems[(int)VIEWITEM_COLUMN.LAMP1] = this.f_GetRemainingLampTimeString();
			strItems[(int)VIEWITEM_COLUMN.LAMP2] = this.f_GetRemainingLamp2TimeString();
			strItems[(int)VIEWITEM_COLUMN.LIGHTUSETIME] = this.f_GetLightUseTimeString();
			strItems[(int)VIEWITEM_COLUMN.FILTERUSAGE] = this.f_GetRemainingFilterUsageString();
			strItems[(int)VIEWITEM_COLUMN.INPUTTERMINAL] = blnPowered ? this.f_GetInputTerminalString() : NO_VALUE;
			strItems[(int)VIEWITEM_COLUMN.MACADDRESS] = this.MacAddressString;
			strItems[(int)VIEWITEM_COLUMN.MACADDRESS2] = this.MacAddress2String;
			strItems[(int)VIEWITEM_COLUMN.MACADDRESS3] = this.MacAddress3String;
			strItems[(int)VIEWITEM_COLUMN.LENSCOVERSTATE] = (this.m_LensCoverState == LENSCOVER_STATE.LCS_INVALID) ? NO_VALUE
				: this.f_GetResString((this.m_LensCoverState == LENSCOVER_STATE.LCS_CLOSE) ? "ListLensCoverClose" : "ListLensCoverOpen");
			strItems[(int)VIEWITEM_COLUMN.COMMENT] = this.m_Comment ?? "";
			DateTime dtLast = (DateTime)this.LastAccessDateTime;
			strItems[(int)VIEWITEM_COLUMN.LASTUPDATE] = (dtLast == DateTime.MinValue) ? NO_VALUE : dtLast.ToString();
			strItems[(int)VIEWITEM_COLUMN.REMARK] = strRemark;

			ListViewItem item = new ListViewItem(strItems);
			item.Name = this.ProjectorIDString;
			item.Tag = this.m_DataID;
			item.Checked = this.m_blCheckEnabled;
			this.m_ViewItem = item;
			this.m_ListViewItemUpdate = true;
		}

		/// <summary>
		/// Connection and power: not connected, connection failed, power on or standby.
		/// </summary>
		public string f_GetStatusString()
		{
			switch (this.m_csConnectionStatus)
			{
				case CONNECTION_STATUS.CS_CONNECTED:
					return this.f_GetResString((this.PowerState == 1 && !this.m_blnIsIn1WStandby) ? "StatusPowerOn" : "StatusStandby");
				case CONNECTION_STATUS.CS_CONNECTFAILED:
					return this.f_GetResString("StatusConnectFailed");
				default:
					return this.f_GetResString("StatusNotConnected");
			}
		}

		/// <summary>
		/// Lamp 1: the remaining hours (display type 0), else the remaining percentage with "%";
		/// "---" when not read or not asked for by the profile.
		/// </summary>
		public string f_GetRemainingLampTimeString()
		{
			if (this.m_bytDspLampType == 9 || (this.m_CurrentProfile != null && !this.m_CurrentProfile.ReqRemainingLampTimeEnabled))
			{
				return NO_VALUE;
			}
			return (this.m_bytDspLampType == 0) ? (this.m_lngLampRemainTime / 3600).ToString() : this.m_lngLampRemainPercent.ToString() + "%";
		}

		/// <summary>
		/// Lamp 2, as f_GetRemainingLampTimeString; "---" unless the profile has a second lamp.
		/// </summary>
		public string f_GetRemainingLamp2TimeString()
		{
			if (this.m_bytDspLamp2Type == 9 || this.m_CurrentProfile == null || !this.m_CurrentProfile.ReqRemainingLamp2TimeEnabled)
			{
				return NO_VALUE;
			}
			return (this.m_bytDspLamp2Type == 0) ? (this.m_lngLamp2RemainTime / 3600).ToString() : this.m_lngLamp2RemainPercent.ToString() + "%";
		}

		/// <summary>
		/// The light source (lamp 1) usage in hours; "---" before the hour meters are read.
		/// </summary>
		public string f_GetLightUseTimeString()
		{
			return (this.m_bytDspFilterType == 9) ? NO_VALUE : (this.m_lngLampHourMeter / 3600).ToString();
		}

		/// <summary>
		/// The filter usage in hours; "---" before it is read or when the profile does not ask.
		/// </summary>
		public string f_GetRemainingFilterUsageString()
		{
			if (this.m_bytDspFilterType == 9 || (this.m_CurrentProfile != null && !this.m_CurrentProfile.ReqRemainingFilterUsageEnabled))
			{
				return NO_VALUE;
			}
			return (this.m_lngFilterUsage / 3600).ToString();
		}

		/// <summary>
		/// The profile's name of the current input; "---" when the profile has none for it.
		/// </summary>
		public string f_GetInputTerminalString()
		{
			CProfile prof = this.m_CurrentProfile;
			if (prof != null && prof.ReqInputTerminalEnabled && prof.Terminals != null)
			{
				foreach (CInputTerminal terminal in prof.Terminals.Terminals)
				{
					if (terminal.Number == this.m_LastInputSignal)
					{
						return terminal.Name;
					}
				}
			}
			return NO_VALUE;
		}

		/// <summary>
		/// The full paths of the groups this projector belongs to, separated by ", ".
		/// </summary>
		public string f_GetGroupString()
		{
			string strGroups = "";
			foreach (object path in this.m_GroupList.Values)
			{
				strGroups += ((strGroups.Length > 0) ? ", " : "") + path;
			}
			return strGroups;
		}

		/// <summary>
		/// The projector's error messages (GetPjErrMessage): blnOneLine joins a message's lines
		/// with ", " (mode 1) instead of CR/LF (mode 0); blnNewErrorOnly leaves out the errors the
		/// previous error status read already had.
		/// </summary>
		public CPJErrorStatusList f_GetRemarkString(bool blnOneLine, bool blnNewErrorOnly)
		{
			return this.GetPjErrMessage(blnOneLine ? 1 : 0, blnNewErrorOnly);
		}

		/// <summary>On or Off for a mute state, "---" while the projector is not powered.</summary>
		private string f_GetOnOffString(bool blnPowered, int intState)
		{
			return blnPowered ? this.f_GetResString((intState == 1) ? "ListOn" : "ListOff") : NO_VALUE;
		}

		/// <summary>The lamp mode's name, "---" when not read.</summary>
		private string f_GetLampModeString()
		{
			switch (this.m_LampMode)
			{
				case LAMP_MODE.LM_NORMAL: return this.f_GetResString("ListLampModeNormal");
				case LAMP_MODE.LM_ECO: return this.f_GetResString("ListLampModeEco");
				case LAMP_MODE.LM_MULTIPLEECO1: return this.f_GetResString("ListLampModeEco1");
				case LAMP_MODE.LM_MULTIPLEECO2: return this.f_GetResString("ListLampModeEco2");
				default: return NO_VALUE;
			}
		}

		/// <summary>A PJDataRes string; its key once the resources are disposed.</summary>
		private string f_GetResString(string strKey)
		{
			CResourceAccess access1 = this.m_Resources;
			return (access1 != null) ? access1.GetString(strKey) : strKey;
		}

		#endregion
	}
}
