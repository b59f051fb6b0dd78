using System;
namespace AlneRia.Core
{
	/// An image at an address, absolute or relative to the application.
	public class HUriImageSource : HImageSource
	{
		Uri myUriSource;
		public HUriImageSource(Uri uriSource)
		{
			myUriSource = uriSource;
		}
		/// <summary>
		/// Relative text is accepted because of RelativeOrAbsolute. Malformed text throws when the
		/// Uri is built.
		/// </summary>
		public HUriImageSource(string uriSource)
			: this(new Uri(uriSource, UriKind.RelativeOrAbsolute))
		{
		}
		public Uri UriSource
		{
			get { return myUriSource; }
		}
	}
}
