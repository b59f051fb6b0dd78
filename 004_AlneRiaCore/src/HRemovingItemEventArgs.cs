using System;
namespace AlneRia.Core
{
	/// The item that is about to be removed from a keyed collection.
	public class HRemovingItemEventArgs : EventArgs
	{
		object myItem;
		public HRemovingItemEventArgs(object item)
		{
			myItem = item;
		}
		public object Item
		{
			get { return myItem; }
		}
	}
}
