/*
 * Event data that carries a stream which handlers can read or replace; the parameterless
 * constructor leaves the stream null.
 */
using System;
using System.IO;
namespace AlneRia.Core
{
	public class HFetchIdxStreamEventArgs : EventArgs
	{
		Stream iStream;
		public HFetchIdxStreamEventArgs()
			: this(null)
		{
		}
		public HFetchIdxStreamEventArgs(Stream input)
		{
			Stream = input;
		}
		public Stream Stream
		{
			get { return iStream; }
			set { iStream = value; }
		}
	}
}
