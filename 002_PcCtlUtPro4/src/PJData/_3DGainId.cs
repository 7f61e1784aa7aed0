/*
 * Byte codes for 3D adjustment: whether a setting is adjustable, the gain ids, the sync and
 * dark-time parameter ids, and the white-balance subids.
 */
namespace PJData
{
	public enum _3D_ADJ_STATUS : byte
	{
		ADJUSTABLE = 0x01,
		NOT_ADJUSTABLE = 0x00,
	}

	public enum _3D_COL_TEMP_SUBID : byte
	{
		NONE = 0x00,
	}

	public enum _3D_GAIN_ID : byte
	{
		WHITE_BALANCE = 0x14,
		COLOR_TEMPERATURE = 0x13
	}

	public enum _3D_PARAM_ID : byte
	{
		SYNC_REFERENCE = 0x04,
		SYNC_DELAY = 0x03,
		SYNC_INVERT = 0x02,
		DARK_TIME = 0x01,
	}

	public enum _3D_WHTBAL_SUBID : byte
	{
		/// <summary>
		/// Subids run red, green, blue for brightness (0x00 to 0x02), then for contrast (0x03 to
		/// 0x05).
		/// </summary>
		CONTRAST_B = 0x05,
		CONTRAST_G = 0x04,
		CONTRAST_R = 0x03,
		BRIGHTNESS_B = 0x02,
		BRIGHTNESS_G = 0x01,
		BRIGHTNESS_R = 0x00,
	}
}
