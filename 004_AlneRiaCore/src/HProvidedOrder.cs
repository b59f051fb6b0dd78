/*
 * Byte order with explicit values: Big is 0 and Little is 1, the reverse of the numbering in
 * HWkbByteOrder.
 */
namespace AlneRia.Core
{
	public enum HProvidedOrder
	{
		Big = 0,
		Little = 1,
	}
}
