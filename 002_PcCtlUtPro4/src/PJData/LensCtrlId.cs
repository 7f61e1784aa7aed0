/*
 * Int ids for lens motion controls and their drive subids.
 */
namespace PJData
{
	public enum LENS_CTRL_ID : int
	{
		SHIFT_V = 0x03,
		SHIFT_H = 0x02,
		FOCUS = 0x01,
		ZOOM = 0x00,
	}

	public enum LENS_CTRL_SUBID : int
	{
		/// <summary>
		/// Read as a signed byte, 0x7F is +127 and 0x81 is -127.
		/// </summary>
		MINUS_FREERUN = 0x81,
		PLUS_FREERUN = 0x7F,
		STOP = 0x00,
	}
}
