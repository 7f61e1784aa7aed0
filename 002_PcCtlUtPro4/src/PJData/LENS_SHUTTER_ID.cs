/*
 * Int ids for the lens shutter command: open is 0 and close is 1.
 */
namespace PJData
{
	public enum LENS_SHUTTER_ID : int
	{
		CLOSE = 0x01,
		OPEN = 0x00
	}
}
