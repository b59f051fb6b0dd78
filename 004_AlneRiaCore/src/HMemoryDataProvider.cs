using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// Features held in memory.
	public class HMemoryDataProvider : HDataProvider
	{
		HKeyedCollection<HFeature> myInternalFeatures = new HKeyedCollection<HFeature>();
		Collection<string> myFieldNames = new Collection<string>();
		public HKeyedCollection<HFeature> InternalFeatures
		{
			get { return myInternalFeatures; }
		}
		public Collection<string> FieldNames
		{
			get { return myFieldNames; }
		}
		protected override IEnumerable<HFeature> GetAllFeaturesCore()
		{
			return myInternalFeatures;
		}
	}
}
