namespace PelviNex
{
	/// <summary>
	/// The command table indexed by CMD_INDEX and the frame rules. PjControl builds and checks
	/// frames with it, and the projector simulator (stubs/ProjectorSimulator) answers with it.
	/// A frame is: Command1, Command2, connect ID, type, data length, data, checksum; the
	/// checksum is the low byte of the sum of every byte before it. A success reply carries
	/// AckCommand1/AckCommand2 (Command1 | 20h, Command2); an error reply carries Command1 | A0h,
	/// Command2 and two error bytes.
	/// </summary>
	internal static class PjCommandTable
	{
		/// <summary>Bytes before the data: two command bytes, connect ID, type and data length.</summary>
		internal const int HEAD_LENGTH = 5;
		/// <summary>Command1 | ERR_BITS marks an error reply.</summary>
		internal const byte ERR_BITS = 0xA0;
		/// <summary>First error byte: the command is unknown or not supported.</summary>
		internal const byte ERR_COMMAND = 0x00;
		/// <summary>First error byte: a value, terminal or gain number is invalid.</summary>
		internal const byte ERR_PARAM = 0x01;
		/// <summary>First error byte: the projector's state refuses the command.</summary>
		internal const byte ERR_STATE = 0x02;
		/// <summary>Second error byte with ERR_STATE: the power is off (standby).</summary>
		internal const byte ERR_STATE_POWER_OFF = 0x0D;
		/// <summary>Bytes of a projector or model name on the wire.</summary>
		internal const int NAME_LENGTH = 49;
		/// <summary>CMD_INFO_STR_REQ selector: the long model name; MAC address n is INFO_STR_MAC + n.</summary>
		internal const byte INFO_STR_MODEL_NAME = 0x00;
		internal const byte INFO_STR_MAC = 0x01;

		/// <summary>
		/// One row per CMD_INDEX: Command1, Command2, PjConnectID, PjType, AckCommand1, AckCommand2.
		/// Rows of zeros belong to commands that no caller sends. The rows from CMD_LENS_COVER_REQ,
		/// CMD_INFO_STR_REQ, CMD_PJ_INFO_SET and CMD_3D_PARAM_* were chosen in the family's numbering
		/// and have not been checked against a device.
		/// </summary>
		internal static readonly byte[,] Table =
		{
			{ 0x02, 0x00, 0x00, 0x00, 0x22, 0x00 },	// CMD_POWER_ON
			{ 0x02, 0x01, 0x00, 0x00, 0x22, 0x01 },	// CMD_POWER_OFF
			{ 0x02, 0x03, 0x00, 0x00, 0x22, 0x03 },	// CMD_INPUT
			{ 0x02, 0x10, 0x00, 0x00, 0x22, 0x10 },	// CMD_PICTURE_MUTE_ON
			{ 0x02, 0x11, 0x00, 0x00, 0x22, 0x11 },	// CMD_PICTURE_MUTE_OFF
			{ 0x02, 0x12, 0x00, 0x00, 0x22, 0x12 },	// CMD_SOUND_MUTE_ON
			{ 0x02, 0x13, 0x00, 0x00, 0x22, 0x13 },	// CMD_SOUND_MUTE_OFF
			{ 0x02, 0x14, 0x00, 0x00, 0x22, 0x14 },	// CMD_OSD_MUTE_ON
			{ 0x02, 0x15, 0x00, 0x00, 0x22, 0x15 },	// CMD_OSD_MUTE_OFF
			{ 0x03, 0x10, 0x00, 0x00, 0x23, 0x10 },	// CMD_GAIN
			{ 0x00, 0xC0, 0x00, 0x00, 0x20, 0xC0 },	// CMD_COMMON_DATA_REQ (source information)
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_GAIN_PARA_REQ
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_GAIN_PARA_REQ_2
			{ 0x00, 0x85, 0x00, 0x00, 0x20, 0x85 },	// CMD_PJ_INFO_REQ
			{ 0x03, 0x8A, 0x00, 0x00, 0x23, 0x8A },	// CMD_LAMP_INFO_REQ (name and hour meters)
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_INPUT_HEAD_REQ
			{ 0x00, 0x88, 0x00, 0x00, 0x20, 0x88 },	// CMD_ERROR_REQ
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_LOGO_START
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_LOGO_INFO_SET
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_LOGO_DATA_SET
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_LOGO_CHECK_SUM_REQ
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_LOGO_STATUS_SENSE
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_LOGO_END
			{ 0x00, 0x81, 0x00, 0x00, 0x20, 0x81 },	// CMD_RUNNING_SENSE
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_PCVIEW_CONTROL
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_PCVIEW_INFO_REQ
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_PCVIEW_FILE_CONTROL
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_PCVIEW_FILE_SET
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_PJ_RUNNING_SENSE_2
			{ 0x03, 0x95, 0x00, 0x00, 0x23, 0x95 },	// CMD_FILTER_WARNTIME_REQ
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_INP_TERM_REQ
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_INP_TERM_NAME_REQ
			{ 0x03, 0xB3, 0x00, 0x00, 0x23, 0xB3 },	// CMD_PJ_INFO_SET (projector name)
			{ 0x03, 0x05, 0x00, 0x00, 0x23, 0x05 },	// CMD_GAIN_PARA_REQ_3
			{ 0x00, 0xD0, 0x00, 0x00, 0x20, 0xD0 },	// CMD_INFO_STR_REQ
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_LOGO_PASS
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_VIEWER_CONTROL
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_I_SENSOR_CONTROL_SET
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_I_SENSOR_INFO_REQ
			{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },	// CMD_I_SENSOR_DATA_REQ
			{ 0x03, 0x96, 0x00, 0x00, 0x23, 0x96 },	// CMD_LAMP_INFO_REQ_2
			{ 0x00, 0xBF, 0x00, 0x00, 0x20, 0xBF },	// CMD_BASEMODELTYPE_REQ
			{ 0x01, 0x98, 0x00, 0x00, 0x21, 0x98 },	// CMD_FREEZE
			{ 0x02, 0x16, 0x00, 0x00, 0x22, 0x16 },	// CMD_SHUTTER_CLOSE
			{ 0x02, 0x17, 0x00, 0x00, 0x22, 0x17 },	// CMD_SHUTTER_OPEN
			{ 0x02, 0x18, 0x00, 0x00, 0x22, 0x18 },	// CMD_LENS_CTRL
			{ 0x00, 0xC5, 0x00, 0x00, 0x20, 0xC5 },	// CMD_LENS_COVER_REQ
			{ 0x03, 0xB0, 0x00, 0x00, 0x23, 0xB0 },	// CMD_SETTING_REQ
			{ 0x03, 0xB1, 0x00, 0x00, 0x23, 0xB1 },	// CMD_SETTING_SET
			{ 0x03, 0xC8, 0x00, 0x00, 0x23, 0xC8 },	// CMD_3D_PARAM_REQ
			{ 0x03, 0xC9, 0x00, 0x00, 0x23, 0xC9 },	// CMD_3D_PARAM_SET
		};

		/// <summary>
		/// Low byte of the sum of bytSrc[intBegin..intEnd], both ends included (the rule of
		/// CProjectorDataThread.f_GetSum).
		/// </summary>
		internal static byte GetSum(byte[] bytSrc, int intBegin, int intEnd)
		{
			int intSum = 0;
			for (int i = intBegin; i <= intEnd; i++)
			{
				intSum += bytSrc[i];
			}
			return (byte)(intSum & 0xFF);
		}

		/// <summary>
		/// Builds a frame with its length byte and checksum; bytData may be null.
		/// </summary>
		internal static byte[] BuildFrame(byte bytCmd1, byte bytCmd2, byte bytID, byte bytType, byte[] bytData)
		{
			int intLen = (bytData == null) ? 0 : bytData.Length;
			byte[] bytFrame = new byte[HEAD_LENGTH + intLen + 1];
			bytFrame[0] = bytCmd1;
			bytFrame[1] = bytCmd2;
			bytFrame[2] = bytID;
			bytFrame[3] = bytType;
			bytFrame[4] = (byte)intLen;
			if (intLen > 0)
			{
				bytData.CopyTo(bytFrame, HEAD_LENGTH);
			}
			bytFrame[bytFrame.Length - 1] = GetSum(bytFrame, 0, bytFrame.Length - 2);
			return bytFrame;
		}

		/// <summary>
		/// Builds the request frame of a table row.
		/// </summary>
		internal static byte[] BuildRequest(CMD_INDEX index, byte[] bytData)
		{
			int i = (int)index;
			return BuildFrame(Table[i, (int)HeadTableFormat.Command1], Table[i, (int)HeadTableFormat.Command2],
				Table[i, (int)HeadTableFormat.PjConnectID], Table[i, (int)HeadTableFormat.PjType], bytData);
		}

		/// <summary>
		/// The row whose command bytes are bytCmd1/bytCmd2, or -1 when no row has them.
		/// </summary>
		internal static int Find(byte bytCmd1, byte bytCmd2)
		{
			for (int i = 0; i < (int)CMD_INDEX.CMD_END; i++)
			{
				if (Table[i, (int)HeadTableFormat.AckCommand1] != 0 &&
					Table[i, (int)HeadTableFormat.Command1] == bytCmd1 && Table[i, (int)HeadTableFormat.Command2] == bytCmd2)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
