using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// A collection of items found by their Id. The key is read from the item at each look-up, so an item
	/// whose Id changes after it was added is found under its new Id. RemovingItem and ClearingItems are raised
	/// before the change, while the items are still in the collection.
	public class HKeyedCollection<T> : KeyedCollection<string, T>
		where T : IRequireId
	{
		public HKeyedCollection()
			: base(null, -1)
		{
		}
		public event EventHandler<HRemovingItemEventArgs> RemovingItem;
		public event EventHandler ClearingItems;
		protected override string GetKeyForItem(T item)
		{
			return item.Id;
		}
		protected override void RemoveItem(int index)
		{
			EventHandler<HRemovingItemEventArgs> handler = RemovingItem;
			if (handler != null)
			{
				handler(this, new HRemovingItemEventArgs(this[index]));
			}
			base.RemoveItem(index);
		}
		protected override void ClearItems()
		{
			EventHandler handler = ClearingItems;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
			base.ClearItems();
		}
	}
}
