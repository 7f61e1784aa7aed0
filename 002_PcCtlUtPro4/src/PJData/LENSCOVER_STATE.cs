/*
 * Byte states of the lens cover: open 0, closed 1, LCS_INVALID 2.
 */
namespace PJData
{
	public enum LENSCOVER_STATE : byte
	{
		LCS_INVALID = 0x02,
		LCS_CLOSE = 0x01,
		LCS_OPEN = 0x00
	}
}
