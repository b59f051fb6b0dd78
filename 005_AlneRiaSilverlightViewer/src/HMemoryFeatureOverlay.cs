/*
 * Creates an in-memory data provider and gives it to the base class as DataProvider; the two
 * properties expose that same provider's feature collection and field names for callers to fill.
 */
using System;
using System.Collections.ObjectModel;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
	public class HMemoryFeatureOverlay : HFeatureOverlay
	{
		private HMemoryDataProvider provider;

		public HMemoryFeatureOverlay()
			: this(Guid.NewGuid().ToString())
		{
		}

		public HMemoryFeatureOverlay(string id)
			: base(id)
		{
			this.provider = new HMemoryDataProvider();
			this.DataProvider = this.provider;
		}

		public HKeyedCollection<HFeature> InternalFeatures
		{
			get
			{
				return this.provider.InternalFeatures;
			}
		}

		public Collection<string> FieldNames
		{
			get
			{
				return this.provider.FieldNames;
			}
		}
	}
}
