using System.IO;
namespace AlneRia.Core
{
	/// An image read from a stream.
	public class HStreamImageSource : HImageSource
	{
		Stream myStreamSource;
		public HStreamImageSource(Stream streamSource)
		{
			myStreamSource = streamSource;
		}
		public Stream StreamSource
		{
			get { return myStreamSource; }
		}
	}
}
