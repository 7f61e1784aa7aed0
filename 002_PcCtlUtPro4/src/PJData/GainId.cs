/*
 * Byte codes for picture and sound gains and their volume subcategories.
 */
namespace PJData
{
	public enum GAIN_ID : byte
	{
		/// <summary>The 3D gain ids (_3D_GAIN_ID) under the names GetAllGainProc uses.</summary>
		GID_WHITEBALANCE_ADJ = (byte)_3D_GAIN_ID.WHITE_BALANCE,
		GID_C_WHITEBALANCE3D = (byte)_3D_GAIN_ID.COLOR_TEMPERATURE,
		GID_VOLUME = 0x05,
		GID_SHARPNESS = 0x04,
		GID_HUE = 0x03,
		GID_COLOR = 0x02,
		GID_CONTRAST = 0x01,
		GID_BRIGHTNESS = 0x00,
	}

	public enum GAIN_SUBCAT : byte
	{
		GSUB_VOLUME_BALANCE = 0x03,
		GSUB_VOLUME_TREBLE = 0x02,
		GSUB_VOLUME_BASS = 0x01,
		GSUB_VOLUME_VOLUME = 0x00,
		/// <summary>
		/// GSUB_NONE shares 0x00 with GSUB_VOLUME_VOLUME, so the two compare equal.
		/// </summary>
		GSUB_NONE = 0x00,
	}

}
