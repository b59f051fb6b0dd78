/*
 * Render quality choices; Default is 0, so an unset value reads as Default.
 */
namespace AlneRia.Core
{
	public enum HRenderQuality
	{
		Default,
		HighSpeed,
		HighQuality
	}
}
