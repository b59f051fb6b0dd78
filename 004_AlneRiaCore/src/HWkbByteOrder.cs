/*
 * Byte order with implicit values: LittleEndian is 0 and BigEndian is 1.
 */
namespace AlneRia.Core
{
	public enum HWkbByteOrder
	{
		LittleEndian,
		BigEndian,
	}
}
