namespace AlneRia.Core
{
	/// Where an image comes from: an address or a stream.
	public abstract class HImageSource
	{
	}
}
