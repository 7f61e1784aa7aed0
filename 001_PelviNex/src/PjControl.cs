namespace PelviNex
{
	using System;
	using System.IO;
	using System.IO.Ports;
	using System.Net.Sockets;
	using System.Threading;
	using PelviNexCtlPort;
	using RS232C;

	//ポートタイプ
	public enum DeviceType
	{
		/// <summary>
		/// Selects network or serial transport; MAX_DEV marks the count of types.
		/// </summary>
		LAN_DEV = 0,
		RS232C_DEV,
		MAX_DEV,
		// Names the callers write for the same two transports.
		LAN = LAN_DEV,
		IpProjector = LAN_DEV,
		Auto = LAN_DEV,
		SERIAL = RS232C_DEV,
		CT_RS232C = RS232C_DEV
	}

	//レコードフォーマット(テーブル内での位置)
	internal enum HeadTableFormat
	{
		Command1 = 0,
		Command2,
		PjConnectID,
		PjType,
		AckCommand1,
		AckCommand2,
		MaxHeadTableFormat
	}

	/// <summary>
	/// Command indexes run from zero in table order; inserting an entry shifts every later index.
	/// </summary>
	internal enum CMD_INDEX
	{
		CMD_POWER_ON = 0,	//電源ON
		CMD_POWER_OFF,		//電源OFF
		CMD_INPUT,		//入力切替
		CMD_PICTURE_MUTE_ON,	//ピクチャーミュート（静止画）
		CMD_PICTURE_MUTE_OFF,	//ピクチャーミュート解除
		CMD_SOUND_MUTE_ON,	//サウンドミュート
		CMD_SOUND_MUTE_OFF,	//サウンドミュート解除
		CMD_OSD_MUTE_ON,	//OSDデータ出力OFF
		CMD_OSD_MUTE_OFF,	//OSDデータ出力ON
		CMD_GAIN,
		CMD_COMMON_DATA_REQ,	//共通コマンドデータ要求
		CMD_GAIN_PARA_REQ,	//ゲイン/音量設定値要求
		CMD_GAIN_PARA_REQ_2,
		CMD_PJ_INFO_REQ,	//プロジェクタ情報要求
		CMD_LAMP_INFO_REQ,
		CMD_INPUT_HEAD_REQ,
		CMD_ERROR_REQ,
		CMD_LOGO_START,
		CMD_LOGO_INFO_SET,
		CMD_LOGO_DATA_SET,
		CMD_LOGO_CHECK_SUM_REQ,
		CMD_LOGO_STATUS_SENSE,
		CMD_LOGO_END,
		CMD_RUNNING_SENSE,
		CMD_PCVIEW_CONTROL,
		CMD_PCVIEW_INFO_REQ,
		CMD_PCVIEW_FILE_CONTROL,
		CMD_PCVIEW_FILE_SET,
		CMD_PJ_RUNNING_SENSE_2,
		CMD_FILTER_WARNTIME_REQ,
		CMD_INP_TERM_REQ,
		CMD_INP_TERM_NAME_REQ,
		CMD_PJ_INFO_SET,
		CMD_GAIN_PARA_REQ_3,
		CMD_INFO_STR_REQ,
		CMD_LOGO_PASS,
		CMD_VIEWER_CONTROL,
		CMD_I_SENSOR_CONTROL_SET,
		CMD_I_SENSOR_INFO_REQ,
		CMD_I_SENSOR_DATA_REQ,
		CMD_LAMP_INFO_REQ_2,
		CMD_BASEMODELTYPE_REQ,
		CMD_FREEZE,		//フリーズ
		CMD_SHUTTER_CLOSE,	//レンズシャッター閉
		CMD_SHUTTER_OPEN,	//レンズシャッター開
		CMD_LENS_CTRL,		//レンズコントロール
		CMD_LENS_COVER_REQ,	//レンズカバー状態要求
		CMD_SETTING_REQ,	//ランプ設定要求
		CMD_SETTING_SET,	//ランプ設定
		CMD_3D_PARAM_REQ,	//3Dパラメータ要求
		CMD_3D_PARAM_SET,	//3Dパラメータ設定
		CMD_END		//コマンド管理テーブルエンド
	}

	/// <summary>
	/// One projector connection over LAN (TCP) or RS-232C. Every call takes its timeout in
	/// milliseconds (0 or less means DEFAULT_TIMEOUT), returns 0 or a PjException.ErrorCode and
	/// leaves the same result in LastError.
	/// </summary>
	public class PjControl : IDisposable
	{
		/// <summary>Timeout of the TCP connect and of the serial probe, in milliseconds.</summary>
		public const int DEFAULT_TIMEOUT = 5000;
		/// <summary>OnProgress reports value of max = PROGRESS_MAX during one exchange.</summary>
		public const int PROGRESS_MAX = 128;

		/// <summary>Items of GetLampInformation.</summary>
		public enum LAMP_INFO_ITEM
		{
			/// <summary>Lamp usage time in seconds.</summary>
			USAGE_TIME = 0x01,
			/// <summary>Remaining lamp life in percent.</summary>
			REMAIN_PERCENT = 0x04,
			/// <summary>Remaining lamp life in seconds.</summary>
			REMAIN_TIME = 0x08
		}

		public delegate void ExternalFinalizerDelegate(int devid);
		public delegate void ProgressEventHandler(int max, int value);
		public delegate void SendEventHandler(ValueType time, string target, byte[] pkt, int len);
		public delegate void ResponseEventHandler(ValueType time, string target, byte[] pkt, int len);

		/// <summary>Raised once with DeviceID when the control is disposed or finalized.</summary>
		public event ExternalFinalizerDelegate ExternalFinalizer;
		public event ProgressEventHandler OnProgress;
		/// <summary>Raised with each frame sent; target is "host:port" or "COMn".</summary>
		public event SendEventHandler OnSend;
		/// <summary>Raised with each frame received.</summary>
		public event ResponseEventHandler OnResponse;

		private readonly object m_Lock = new object();
		private int m_intDeviceID;
		private int m_intFinalized;
		private DeviceType m_Type;
		private string m_strName;
		private string m_strNumber;
		private bool m_blnNoBaudCheck;
		private Stream m_Stream;
		private TcpClient m_Client;
		private bool m_blnStale;
		private string m_strTarget = "";
		private DateTime m_dtLastAccess = DateTime.MinValue;
		private PjException m_LastError = new PjException(PjException.ErrorCode.SUCCESS);

		~PjControl()
		{
			f_RaiseFinalizer();
		}

		public void Dispose()
		{
			lock (m_Lock)
			{
				f_Close();
			}
			f_RaiseFinalizer();
			GC.SuppressFinalize(this);
		}

		public int DeviceID
		{
			get { return m_intDeviceID; }
			set { m_intDeviceID = value; }
		}

		public bool IsConnected
		{
			get { return m_Stream != null; }
		}

		/// <summary>A boxed DateTime: the last connect or reply, DateTime.MinValue before.</summary>
		public ValueType LastAccessDateTime
		{
			get { return m_dtLastAccess; }
		}

		/// <summary>The result of the last call; never null, Code 0 after a success.</summary>
		public PjException LastError
		{
			get { return m_LastError; }
		}

		#region Connection

		/// <summary>
		/// LAN: strName is the host or IP address, strNumber the TCP port. RS-232C: strName is
		/// "COMn" (see CComPortName) and strNumber the baud rate; unless blnNoBaudCheck, a running
		/// sense request must then be answered. The call always waits for the connection, whatever
		/// blnBlocking says.
		/// </summary>
		public int Connect(DeviceType type, string strName, string strNumber, bool blnBlocking, bool blnNoBaudCheck)
		{
			lock (m_Lock)
			{
				f_Close();
				m_Type = type;
				m_strName = strName;
				m_strNumber = strNumber;
				m_blnNoBaudCheck = blnNoBaudCheck;
				return f_Open();
			}
		}

		public void Disconnect()
		{
			lock (m_Lock)
			{
				f_Close();
				f_SetError(PjException.ErrorCode.SUCCESS, null);
			}
		}

		/// <summary>Closes and connects again with the last Connect's arguments.</summary>
		public void Reconnect()
		{
			lock (m_Lock)
			{
				f_Close();
				f_Open();
			}
		}

		private int f_Open()
		{
			int intNumber;
			if (m_strName == null || !int.TryParse(m_strNumber, out intNumber) || intNumber <= 0)
			{
				return f_SetError(PjException.ErrorCode.ErrInvalidParam, "Name " + m_strName + ", number " + m_strNumber + ".");
			}
			try
			{
				if (m_Type == DeviceType.RS232C_DEV)
				{
					m_strTarget = m_strName;
					m_Stream = CSerialLine.Open(CComPortName.ToDevicePath(m_strName), intNumber);
				}
				else
				{
					m_strTarget = m_strName + ":" + intNumber;
					TcpClient client = new TcpClient();
					IAsyncResult ar = client.BeginConnect(m_strName, intNumber, null, null);
					if (!ar.AsyncWaitHandle.WaitOne(DEFAULT_TIMEOUT))
					{
						client.Close();
						return f_SetError(PjException.ErrorCode.CommTimeout, m_strTarget);
					}
					client.EndConnect(ar);
					client.NoDelay = true;
					m_Client = client;
					m_Stream = client.GetStream();
				}
			}
			catch (Exception ex)
			{
				f_Close();
				return f_SetError(PjException.ErrorCode.InterfaceError, m_strTarget + ": " + ex.Message);
			}
			m_dtLastAccess = DateTime.Now;
			if (m_Type == DeviceType.RS232C_DEV && !m_blnNoBaudCheck)
			{
				// Any reply, an error reply included, shows that the baud rate is right.
				byte[] bytData = null;
				int intRet = f_Request(CMD_INDEX.CMD_RUNNING_SENSE, null, 0, ref bytData, DEFAULT_TIMEOUT);
				if (intRet == (int)PjException.ErrorCode.Timeout || intRet == (int)PjException.ErrorCode.NAK ||
					intRet == (int)PjException.ErrorCode.InterfaceError)
				{
					f_Close();
					return intRet;
				}
			}
			return f_SetError(PjException.ErrorCode.SUCCESS, null);
		}

		private void f_Close()
		{
			Stream stream = m_Stream;
			m_Stream = null;
			m_blnStale = false;
			try
			{
				if (stream != null)
				{
					stream.Close();
				}
				if (m_Client != null)
				{
					m_Client.Close();
				}
			}
			catch (Exception)
			{
			}
			m_Client = null;
		}

		private void f_RaiseFinalizer()
		{
			if (Interlocked.Exchange(ref m_intFinalized, 1) == 0)
			{
				ExternalFinalizerDelegate handler = ExternalFinalizer;
				if (handler != null)
				{
					handler(m_intDeviceID);
				}
			}
		}

		#endregion

		#region Set commands

		/// <summary>1 = power on, any other value = power off.</summary>
		public int SetPower(int intState, int intTimeout)
		{
			return f_Command(intState == 1 ? CMD_INDEX.CMD_POWER_ON : CMD_INDEX.CMD_POWER_OFF, null, intTimeout);
		}

		/// <summary>
		/// intSignal is the projector's one-byte input code, as the program's input lists give it
		/// (1 = computer 1, 6 = video, 46 = stereo DVI, 191 = LAN 2...).
		/// </summary>
		public int SetInputTerminal(int intSignal, int intTimeout)
		{
			return f_Command(CMD_INDEX.CMD_INPUT, new byte[] { 0x01, (byte)intSignal }, intTimeout);
		}

		/// <summary>1 = mute on, any other value = off; the same for the next two.</summary>
		public int SetPictureMute(int intState, int intTimeout)
		{
			return f_Command(intState == 1 ? CMD_INDEX.CMD_PICTURE_MUTE_ON : CMD_INDEX.CMD_PICTURE_MUTE_OFF, null, intTimeout);
		}

		public int SetSoundMute(int intState, int intTimeout)
		{
			return f_Command(intState == 1 ? CMD_INDEX.CMD_SOUND_MUTE_ON : CMD_INDEX.CMD_SOUND_MUTE_OFF, null, intTimeout);
		}

		public int SetOSDMute(int intState, int intTimeout)
		{
			return f_Command(intState == 1 ? CMD_INDEX.CMD_OSD_MUTE_ON : CMD_INDEX.CMD_OSD_MUTE_OFF, null, intTimeout);
		}

		/// <summary>1 = freeze the picture, any other value = release.</summary>
		public int SetFreeze(int intState, int intTimeout)
		{
			return f_Command(CMD_INDEX.CMD_FREEZE, new byte[] { (byte)(intState == 1 ? 0x01 : 0x02) }, intTimeout);
		}

		/// <summary>
		/// intGainId: 0-5 brightness, contrast, color, hue, sharpness, volume (sub 0, or 255 for
		/// a picture gain), 19 colour temperature (sub 0), 20 white balance (sub 0-5), 21 keystone
		/// (sub 0 = H, 1 = V). intMode: 0 = absolute, 1 = relative to the current value.
		/// </summary>
		public int SetGain(int intGainId, int intSubNo, int intMode, short shtValue, int intTimeout)
		{
			return f_Command(CMD_INDEX.CMD_GAIN,
				new byte[] { (byte)intGainId, (byte)intSubNo, (byte)intMode, (byte)shtValue, (byte)(shtValue >> 8) }, intTimeout);
		}

		/// <summary>bytName is the encoded name, at most 49 bytes.</summary>
		public int SetProjectorName(byte[] bytName, int intTimeout)
		{
			if (bytName == null)
			{
				return f_SetError(PjException.ErrorCode.ErrInvalidParam, null);
			}
			return f_Command(CMD_INDEX.CMD_PJ_INFO_SET, bytName, intTimeout);
		}

		/// <summary>intControl: 1 = close the lens shutter, 0 = open it (LENS_SHUTTER_ID).</summary>
		public int SetLensShutter(int intControl, int intTimeout)
		{
			return f_Command(intControl == 1 ? CMD_INDEX.CMD_SHUTTER_CLOSE : CMD_INDEX.CMD_SHUTTER_OPEN, null, intTimeout);
		}

		/// <summary>
		/// intTarget: 0 zoom, 1 focus, 2 shift H, 3 shift V (LENS_CTRL_ID); intSubId: 7Fh plus
		/// free-run, 81h minus free-run, 0 stop (LENS_CTRL_SUBID).
		/// </summary>
		public int SetLensControl(int intTarget, int intSubId, int intTimeout)
		{
			return f_Command(CMD_INDEX.CMD_LENS_CTRL, new byte[] { (byte)intTarget, (byte)intSubId }, intTimeout);
		}

		/// <summary>intId is a LAMP_SETUP_ID (07h, 57h, 58h, D7h, D8h); intValue 0-65535.</summary>
		public int SetLampSetup(int intId, int intValue, int intTimeout)
		{
			return f_Command(CMD_INDEX.CMD_SETTING_SET, new byte[] { (byte)intId, (byte)intValue, (byte)(intValue >> 8) }, intTimeout);
		}

		/// <summary>intId is a _3D_PARAM_ID (1-4).</summary>
		public int Set3DParameter(int intId, int intValue, int intTimeout)
		{
			return f_Command(CMD_INDEX.CMD_3D_PARAM_SET, new byte[] { (byte)intId, (byte)intValue, (byte)(intValue >> 8) }, intTimeout);
		}

		#endregion

		#region Requests

		/// <summary>The projector name, NUL-padded into bytName (50 bytes if null).</summary>
		public int GetProjectorName(ref byte[] bytName, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_LAMP_INFO_REQ, null, PjCommandTable.NAME_LENGTH + 12, ref bytData, intTimeout);
			if (intRet == 0)
			{
				f_CopyOut(bytData, 0, PjCommandTable.NAME_LENGTH, ref bytName, 50);
			}
			return intRet;
		}

		/// <summary>The hour meters in seconds: projector, lamp 1 and filter usage.</summary>
		public int GetHourMeters(out int intProjector, out int intLamp, out int intFilter, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_LAMP_INFO_REQ, null, PjCommandTable.NAME_LENGTH + 12, ref bytData, intTimeout);
			int i = PjCommandTable.NAME_LENGTH;
			intProjector = (intRet == 0) ? BitConverter.ToInt32(bytData, i) : 0;
			intLamp = (intRet == 0) ? BitConverter.ToInt32(bytData, i + 4) : 0;
			intFilter = (intRet == 0) ? BitConverter.ToInt32(bytData, i + 8) : 0;
			return intRet;
		}

		/// <summary>
		/// 12 bytes: 0-3 error word, 4-5 DMD, 6 SW, 7 PC condition, 8-11 extended word (words
		/// little-endian).
		/// </summary>
		public int GetErrorStatus(ref byte[] bytStatus, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_ERROR_REQ, null, 12, ref bytData, intTimeout);
			if (intRet == 0)
			{
				f_CopyOut(bytData, 0, 12, ref bytStatus, 12);
			}
			return intRet;
		}

		/// <summary>
		/// The input's signal name, horizontal and vertical frequency and sync polarity, each
		/// 16 NUL-padded bytes as the projector sends them; intCodepage is not sent.
		/// </summary>
		public int GetSourceInformation2(int intCodepage, ref byte[] bytName, ref byte[] bytFreqH, ref byte[] bytFreqV, ref byte[] bytSyncPol, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_COMMON_DATA_REQ, null, 64, ref bytData, intTimeout);
			if (intRet == 0)
			{
				f_CopyOut(bytData, 0, 16, ref bytName, 16);
				f_CopyOut(bytData, 16, 16, ref bytFreqH, 16);
				f_CopyOut(bytData, 32, 16, ref bytFreqV, 16);
				f_CopyOut(bytData, 48, 16, ref bytSyncPol, 16);
			}
			return intRet;
		}

		/// <summary>
		/// The model name into bytName (50 bytes if null). The five values are sent as the
		/// request's data bytes; all 0 asks for the base model type.
		/// </summary>
		public int GetBaseModelType(int intData1, int intData2, int intData3, int intData4, int intData5, ref byte[] bytName, int intTimeout)
		{
			PJ_SETTING_INFO info = new PJ_SETTING_INFO();
			int intRet = f_GetBaseModelType(new byte[] { (byte)intData1, (byte)intData2, (byte)intData3, (byte)intData4, (byte)intData5 }, ref info, intTimeout);
			if (intRet == 0)
			{
				f_CopyOut(info.ModelName, 0, info.ModelName.Length, ref bytName, 50);
			}
			return intRet;
		}

		/// <summary>The model ID, type, year, base and name (the base model type request).</summary>
		public int GetPjSettingInfo(ref PJ_SETTING_INFO info, int intTimeout)
		{
			return f_GetBaseModelType(new byte[5], ref info, intTimeout);
		}

		private int f_GetBaseModelType(byte[] bytRequest, ref PJ_SETTING_INFO info, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_BASEMODELTYPE_REQ, bytRequest, 4, ref bytData, intTimeout);
			if (intRet == 0)
			{
				info.ModelID = bytData[0];
				info.ModelType = bytData[1];
				info.ModelYear = bytData[2];
				info.ModelBase = bytData[3];
				info.ModelName = null;
				f_CopyOut(bytData, 4, bytData.Length - 4, ref info.ModelName, 50);
			}
			return intRet;
		}

		/// <summary>The long model name into bytName (50 bytes if null).</summary>
		public int GetModelName(ref byte[] bytName, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_INFO_STR_REQ, new byte[] { PjCommandTable.INFO_STR_MODEL_NAME }, 0, ref bytData, intTimeout);
			if (intRet == 0)
			{
				f_CopyOut(bytData, 0, bytData.Length, ref bytName, 50);
			}
			return intRet;
		}

		/// <summary>MAC address intIndex (0-2) into bytMac (6 bytes if null).</summary>
		public int GetMacAddress(int intIndex, ref byte[] bytMac, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_INFO_STR_REQ, new byte[] { (byte)(PjCommandTable.INFO_STR_MAC + intIndex) }, 6, ref bytData, intTimeout);
			if (intRet == 0)
			{
				f_CopyOut(bytData, 0, 6, ref bytMac, 6);
			}
			return intRet;
		}

		public int GetProjectorInfo(ref PJ_PROJECTOR_INFO info, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_PJ_INFO_REQ, null, 8, ref bytData, intTimeout);
			if (intRet == 0)
			{
				info.RunningState = bytData[0];
				info.Power = bytData[1];
				info.InputSignal = bytData[2];
				info.PictureMute = bytData[3];
				info.SoundMute = bytData[4];
				info.OSDMute = bytData[5];
				info.Freeze = bytData[6];
				info.Standby1W = bytData[7];
			}
			return intRet;
		}

		/// <summary>The running sense bits: 02h = power on.</summary>
		public int GetRunningSense(out byte bytSense, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_RUNNING_SENSE, null, 1, ref bytData, intTimeout);
			bytSense = (intRet == 0) ? bytData[0] : (byte)0;
			return intRet;
		}

		/// <summary>The range and value of a gain (ids and subs as in SetGain).</summary>
		public int GetGainParameter(int intGainId, int intSubNo, ref PJ_GAIN_PARAMETER gain, int intTimeout)
		{
			return f_GetRange(CMD_INDEX.CMD_GAIN_PARA_REQ_3, new byte[] { (byte)intGainId, (byte)intSubNo }, ref gain, intTimeout);
		}

		/// <summary>The range and value of a 3D parameter (_3D_PARAM_ID 1-4).</summary>
		public int Get3DParameter(int intId, ref PJ_GAIN_PARAMETER param, int intTimeout)
		{
			return f_GetRange(CMD_INDEX.CMD_3D_PARAM_REQ, new byte[] { (byte)intId }, ref param, intTimeout);
		}

		private int f_GetRange(CMD_INDEX index, byte[] bytRequest, ref PJ_GAIN_PARAMETER range, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(index, bytRequest, 13, ref bytData, intTimeout);
			if (intRet == 0)
			{
				range.Status = bytData[0];
				range.MinVal = BitConverter.ToInt16(bytData, 1);
				range.MaxVal = BitConverter.ToInt16(bytData, 3);
				range.CenterVal = BitConverter.ToInt16(bytData, 5);
				range.CurrentVal = BitConverter.ToInt16(bytData, 7);
				range.LargeChange = BitConverter.ToInt16(bytData, 9);
				range.SmallChange = BitConverter.ToInt16(bytData, 11);
			}
			return intRet;
		}

		/// <summary>intLamp: 0 = lamp 1, 1 = lamp 2.</summary>
		public int GetLampInformation(int intLamp, LAMP_INFO_ITEM item, out int intValue, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_LAMP_INFO_REQ_2, new byte[] { (byte)intLamp, (byte)item }, 6, ref bytData, intTimeout);
			intValue = (intRet == 0) ? BitConverter.ToInt32(bytData, 2) : 0;
			return intRet;
		}

		/// <summary>Filter usage and filter warning time, in seconds.</summary>
		public int GetFilterInformation(out int intUsage, out int intWarnTime, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_FILTER_WARNTIME_REQ, null, 8, ref bytData, intTimeout);
			intUsage = (intRet == 0) ? BitConverter.ToInt32(bytData, 0) : 0;
			intWarnTime = (intRet == 0) ? BitConverter.ToInt32(bytData, 4) : 0;
			return intRet;
		}

		/// <summary>0 = lens cover open, 1 = closed (LENSCOVER_STATE).</summary>
		public int GetLensCoverState(out int intState, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_LENS_COVER_REQ, null, 1, ref bytData, intTimeout);
			intState = (intRet == 0) ? bytData[0] : 0;
			return intRet;
		}

		/// <summary>intId is a LAMP_SETUP_ID.</summary>
		public int GetLampSetup(int intId, out int intValue, int intTimeout)
		{
			byte[] bytData = null;
			int intRet = f_Request(CMD_INDEX.CMD_SETTING_REQ, new byte[] { (byte)intId }, 3, ref bytData, intTimeout);
			intValue = (intRet == 0) ? BitConverter.ToUInt16(bytData, 1) : 0;
			return intRet;
		}

		/// <summary>
		/// Sends bytCommand as it is (a whole frame, checksum included) and returns the reply
		/// frame in bytResponse/intLength; an error reply is returned too, with its code.
		/// </summary>
		public int SendCommand(byte[] bytCommand, ref byte[] bytResponse, ref int intLength, int intTimeout)
		{
			if (bytCommand == null || bytCommand.Length < 2)
			{
				return f_SetError(PjException.ErrorCode.ErrInvalidParam, null);
			}
			lock (m_Lock)
			{
				int intRet = f_Exchange(bytCommand, ref bytResponse, ref intLength, intTimeout);
				if (intRet != 0)
				{
					return intRet;
				}
				return f_CheckReply(bytCommand[0], bytCommand[1], (byte)(bytCommand[0] | 0x20), bytCommand[1], bytResponse);
			}
		}

		#endregion

		#region I/O core

		private int f_Command(CMD_INDEX index, byte[] bytRequest, int intTimeout)
		{
			byte[] bytData = null;
			return f_Request(index, bytRequest, 0, ref bytData, intTimeout);
		}

		/// <summary>
		/// Sends a table command and checks the reply; bytData gets the reply's data, which must
		/// hold at least intMinLength bytes.
		/// </summary>
		private int f_Request(CMD_INDEX index, byte[] bytRequest, int intMinLength, ref byte[] bytData, int intTimeout)
		{
			int i = (int)index;
			byte[] bytFrame = PjCommandTable.BuildRequest(index, bytRequest);
			lock (m_Lock)
			{
				byte[] bytReply = null;
				int intLength = 0;
				int intRet = f_Exchange(bytFrame, ref bytReply, ref intLength, intTimeout);
				if (intRet == 0)
				{
					intRet = f_CheckReply(bytFrame[0], bytFrame[1], PjCommandTable.Table[i, (int)HeadTableFormat.AckCommand1],
						PjCommandTable.Table[i, (int)HeadTableFormat.AckCommand2], bytReply);
				}
				if (intRet != 0)
				{
					return intRet;
				}
				bytData = new byte[bytReply[4]];
				Array.Copy(bytReply, PjCommandTable.HEAD_LENGTH, bytData, 0, bytData.Length);
				if (bytData.Length < intMinLength)
				{
					return f_SetError(PjException.ErrorCode.ResponseError, "The reply is too short.");
				}
				return 0;
			}
		}

		/// <summary>
		/// Maps a checked reply frame: the ack bytes give success, an error reply its code,
		/// anything else NAK.
		/// </summary>
		private int f_CheckReply(byte bytCmd1, byte bytCmd2, byte bytAck1, byte bytAck2, byte[] bytReply)
		{
			if (bytReply[0] == bytAck1 && bytReply[1] == bytAck2)
			{
				return f_SetError(PjException.ErrorCode.SUCCESS, null);
			}
			if (bytReply[0] == (bytCmd1 | PjCommandTable.ERR_BITS) && bytReply[1] == bytCmd2 && bytReply[4] >= 2)
			{
				byte bytErr1 = bytReply[PjCommandTable.HEAD_LENGTH];
				byte bytErr2 = bytReply[PjCommandTable.HEAD_LENGTH + 1];
				string strDetail = string.Format("Error {0:X2}h {1:X2}h.", bytErr1, bytErr2);
				if (bytErr1 == PjCommandTable.ERR_COMMAND)
				{
					return f_SetError(PjException.ErrorCode.CommandNotSupported, strDetail);
				}
				if (bytErr1 == PjCommandTable.ERR_PARAM || bytErr1 == 0x03)
				{
					return f_SetError(PjException.ErrorCode.ErrInvalidParam, strDetail);
				}
				if (bytErr1 == PjCommandTable.ERR_STATE && bytErr2 == PjCommandTable.ERR_STATE_POWER_OFF)
				{
					return f_SetError(PjException.ErrorCode.BusCommandInvalid, strDetail);
				}
				return f_SetError(PjException.ErrorCode.ResponseError, strDetail);
			}
			return f_SetError(PjException.ErrorCode.NAK, string.Format("Reply {0:X2}h {1:X2}h.", bytReply[0], bytReply[1]));
		}

		/// <summary>
		/// Writes one frame and reads one reply frame (head, data length, data, checksum) within
		/// intTimeout. Returns 0 with the reply, or a code already set in LastError.
		/// </summary>
		private int f_Exchange(byte[] bytFrame, ref byte[] bytReply, ref int intLength, int intTimeout)
		{
			if (m_Stream == null)
			{
				return f_SetError(PjException.ErrorCode.InterfaceError, "Not connected.");
			}
			int intDeadline = Environment.TickCount + ((intTimeout > 0) ? intTimeout : DEFAULT_TIMEOUT);
			try
			{
				if (m_blnStale)
				{
					f_Drain();
				}
				f_RaiseProgress(0);
				m_Stream.Write(bytFrame, 0, bytFrame.Length);
				m_Stream.Flush();
				SendEventHandler sendHandler = OnSend;
				if (sendHandler != null)
				{
					sendHandler(DateTime.Now, m_strTarget, bytFrame, bytFrame.Length);
				}
				f_RaiseProgress(PROGRESS_MAX / 2);
				byte[] bytHead = new byte[PjCommandTable.HEAD_LENGTH];
				byte[] bytBuf = null;
				if (f_Read(bytHead, 0, bytHead.Length, intDeadline))
				{
					bytBuf = new byte[PjCommandTable.HEAD_LENGTH + bytHead[4] + 1];
					bytHead.CopyTo(bytBuf, 0);
					if (!f_Read(bytBuf, PjCommandTable.HEAD_LENGTH, bytBuf.Length - PjCommandTable.HEAD_LENGTH, intDeadline))
					{
						bytBuf = null;
					}
				}
				if (bytBuf == null)
				{
					// A late reply would be taken for the next one: it is drained first.
					m_blnStale = true;
					return f_SetError(PjException.ErrorCode.Timeout, m_strTarget);
				}
				m_dtLastAccess = DateTime.Now;
				ResponseEventHandler responseHandler = OnResponse;
				if (responseHandler != null)
				{
					responseHandler(m_dtLastAccess, m_strTarget, bytBuf, bytBuf.Length);
				}
				f_RaiseProgress(PROGRESS_MAX);
				bytReply = bytBuf;
				intLength = bytBuf.Length;
				if (PjCommandTable.GetSum(bytBuf, 0, bytBuf.Length - 2) != bytBuf[bytBuf.Length - 1])
				{
					m_blnStale = true;
					return f_SetError(PjException.ErrorCode.NAK, "Checksum.");
				}
				return 0;
			}
			catch (Exception ex)
			{
				f_Close();
				return f_SetError(PjException.ErrorCode.InterfaceError, m_strTarget + ": " + ex.Message);
			}
		}

		/// <summary>
		/// Reads exactly intCount bytes; false when the deadline passes first.
		/// </summary>
		private bool f_Read(byte[] bytBuf, int intOffset, int intCount, int intDeadline)
		{
			while (intCount > 0)
			{
				int intRemain = intDeadline - Environment.TickCount;
				if (intRemain <= 0)
				{
					return false;
				}
				int intRead;
				m_Stream.ReadTimeout = intRemain;
				try
				{
					intRead = m_Stream.Read(bytBuf, intOffset, intCount);
				}
				catch (Exception ex) when (f_IsTimeout(ex))
				{
					return false;
				}
				if (intRead <= 0)
				{
					throw new IOException("The projector closed the connection.");
				}
				intOffset += intRead;
				intCount -= intRead;
			}
			return true;
		}

		/// <summary>Reads and drops what is waiting, until 50 ms pass with nothing.</summary>
		private void f_Drain()
		{
			byte[] bytBuf = new byte[256];
			m_blnStale = false;
			while (f_Read(bytBuf, 0, 1, Environment.TickCount + 50))
			{
			}
		}

		private static bool f_IsTimeout(Exception ex)
		{
			if (ex is TimeoutException)
			{
				return true;
			}
			SocketException se = ex.InnerException as SocketException;
			return ex is IOException && se != null &&
				(se.SocketErrorCode == SocketError.TimedOut || se.SocketErrorCode == SocketError.WouldBlock);
		}

		private void f_RaiseProgress(int intValue)
		{
			ProgressEventHandler handler = OnProgress;
			if (handler != null)
			{
				handler(PROGRESS_MAX, intValue);
			}
		}

		private int f_SetError(PjException.ErrorCode code, string strDetail)
		{
			m_LastError = new PjException(code, strDetail);
			return (int)code;
		}

		/// <summary>
		/// Copies intCount bytes of bytSrc from intOffset into bytDest (allocated with
		/// intDefaultSize bytes when null) and pads the rest with NULs.
		/// </summary>
		private static void f_CopyOut(byte[] bytSrc, int intOffset, int intCount, ref byte[] bytDest, int intDefaultSize)
		{
			if (bytDest == null)
			{
				bytDest = new byte[intDefaultSize];
			}
			Array.Clear(bytDest, 0, bytDest.Length);
			Array.Copy(bytSrc, intOffset, bytDest, 0, Math.Min(intCount, bytDest.Length));
		}

		#endregion
	}
}
