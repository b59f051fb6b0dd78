using System;
using System.Collections.Generic;
using AlneRia.Core;
using Xunit;

namespace AlneRia.Tests
{
	public class CoreTypesTests
	{
		class Named : IRequireId
		{
			public string Id { get; set; }
		}

		[Fact]
		public void KeyedCollectionRaisesItsEventsBeforeTheChange()
		{
			HKeyedCollection<Named> items = new HKeyedCollection<Named>();
			items.Add(new Named { Id = "a" });
			items.Add(new Named { Id = "b" });
			List<string> seen = new List<string>();
			// Both handlers read Count, so they show whether the event fires before or after the
			// collection changes.
			items.RemovingItem += (sender, e) => seen.Add("removing " + ((Named)e.Item).Id + " of " + items.Count);
			items.ClearingItems += (sender, e) => seen.Add("clearing " + items.Count);

			items.Remove(items["a"]);
			items.Clear();

			// Counts 2 and 1 mean each event fires before its change takes effect.
			Assert.Equal(new[] { "removing a of 2", "clearing 1" }, seen);
		}

		[Fact]
		public void KeyedCollectionFindsAnItemUnderItsNewId()
		{
			HKeyedCollection<Named> items = new HKeyedCollection<Named>();
			Named item = new Named { Id = "guid" };
			items.Add(item);
			// Changing Id after adding re-keys the item: the new key finds it, the old one is
			// gone, and a second item under the new key is refused.
			item.Id = "FeatureOverlay";
			Assert.Same(item, items["FeatureOverlay"]);
			Assert.False(items.Contains("guid"));
			Assert.Throws<ArgumentException>(() => items.Add(new Named { Id = "FeatureOverlay" }));
		}

		[Fact]
		public void WindowSystemColourIsWhite()
		{
			Assert.Equal(HColor.FromArgb(255, 255, 255, 255), HColors.Window);
		}
	}
}
