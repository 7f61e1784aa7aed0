/*
 * Int ids for geometric gains, holding only keystone, plus the keystone axis subids.
 */
namespace PJData
{
	public enum GEOMETRIC_GAIN_ID : int
	{
		KEYSTONE = 0x15,
	}

	public enum KEYSTONE_SUBID : int
	{
		VERTICAL = 0x01,
		HORIZONTAL = 0x00
	}
}
