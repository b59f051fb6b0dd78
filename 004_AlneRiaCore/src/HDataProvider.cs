using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// The base of the feature sources. With a projection set, the features it gives are projected onto the map;
	/// the features it holds stay as they are.
	public abstract class HDataProvider
	{
		bool myIsOpened;
		HMercatorProjection myProjection;
		public bool IsOpened
		{
			get { return myIsOpened; }
		}
		public HMercatorProjection Projection
		{
			get { return myProjection; }
			set { myProjection = value; }
		}
		public void Open()
		{
			myIsOpened = true;
		}
		public void Close()
		{
			myIsOpened = false;
		}
		public Collection<HFeature> GetAllFeatures()
		{
			Collection<HFeature> features = new Collection<HFeature>();
			foreach (HFeature feature in GetAllFeaturesCore())
			{
				if (myProjection == null)
				{
					features.Add(feature);
					continue;
				}
				HShape shape = feature.Shape.CloneDeep();
				shape.Transform(myProjection.ForwardProjection);
				HFeature projected = new HFeature(feature.Id, shape);
				foreach (KeyValuePair<string, string> fieldValue in feature.FieldValues)
				{
					projected.FieldValues.Add(fieldValue.Key, fieldValue.Value);
				}
				features.Add(projected);
			}
			return features;
		}
		protected abstract IEnumerable<HFeature> GetAllFeaturesCore();
	}
}
