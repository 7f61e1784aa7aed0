/*
 * Byte codes for lamp modes, with LM_INVALID as the highest value, and int ids of lamp setup
 * items.
 */
namespace PJData
{
	public enum LAMP_MODE : byte
	{
		LM_INVALID = 0x04,
		LM_MULTIPLEECO2 = 0x03,
		LM_MULTIPLEECO1 = 0x02,
		LM_ECO = 0x01,
		LM_NORMAL = 0x00,
	}

	public enum LAMP_SETUP_ID : int
	{
		SWITCHING_DAY = 0xD8,
		SWITCHING_TIME = 0xD7,
		INTERVAL_MODE = 0x58,
		SELECT = 0x57,
		MODE = 0x07,
	}
}
