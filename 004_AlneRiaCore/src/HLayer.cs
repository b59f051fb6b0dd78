using System;
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// A data provider's features drawn with symbol levels: each level that applies at the renderer's scale
	/// draws every feature, the first level under the next.
	public class HLayer : IRequireId
	{
		string myId = Guid.NewGuid().ToString();
		HDataProvider myDataProvider;
		Collection<HSymbolLevel> mySymbolLevels = new Collection<HSymbolLevel>();
		public HLayer(HDataProvider dataProvider)
		{
			myDataProvider = dataProvider;
		}
		public string Id
		{
			get { return myId; }
			set { myId = value; }
		}
		public HDataProvider DataProvider
		{
			get { return myDataProvider; }
			set { myDataProvider = value; }
		}
		public Collection<HSymbolLevel> SymbolLevels
		{
			get { return mySymbolLevels; }
		}
		public bool IsOpened
		{
			get { return myDataProvider.IsOpened; }
		}
		public void Open()
		{
			myDataProvider.Open();
		}
		public void Close()
		{
			myDataProvider.Close();
		}
		public void Draw(HRenderer renderer)
		{
			double scale = renderer.Scale;
			Collection<HFeature> features = myDataProvider.GetAllFeatures();
			foreach (HSymbolLevel level in mySymbolLevels)
			{
				if (!level.IsApplicable(scale))
				{
					continue;
				}
				foreach (HFeature feature in features)
				{
					level.Symbol.Draw(feature, renderer);
				}
			}
		}
	}
}
