namespace PelviNex
{
	using System.IO.Ports;
	using System.Net.Sockets;

	//ポートタイプ
	public enum DeviceType
	{
		/// <summary>
		/// Selects network or serial transport; MAX_DEV marks the count of types.
		/// </summary>
		LAN_DEV = 0,
		RS232C_DEV,
		MAX_DEV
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
		CMD_END		//コマンド管理テーブルエンド
	}
}
