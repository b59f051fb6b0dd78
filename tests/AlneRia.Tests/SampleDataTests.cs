using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aa5i4e0g4XQYAj0ASpx5APDa1;
using AlneRia.Core;
using Xunit;

namespace AlneRia.Tests
{
	// The data the samples (003) load, read as the samples read it.
	public class SampleDataTests
	{
		static string DataFile(string name)
		{
			return Path.Combine(TestFiles.Root, "003_SilverlightViewerGetStartSamples", "Data", name);
		}

		[Fact]
		public void LoadKmlShowsTheSundialsProjectedOntoTheMap()
		{
			AMTJSXC0JuAnmbIZq reader = new AMTJSXC0JuAnmbIZq(XDocument.Load(DataFile("sundials.kml")));
			reader.nw();
			HMemoryDataProvider provider = new HMemoryDataProvider();
			foreach (HFeature feature in reader.qr)
			{
				provider.InternalFeatures.Add(feature);
			}
			provider.Projection = new HMercatorProjection();

			HFeature[] features = provider.GetAllFeatures().ToArray();

			Assert.Equal(5, features.Length);
			Assert.All(reader.qs.SymbolItems.Take(4), item => Assert.IsType<HBitmapPointSymbol>(item.Symbol));
			HPoint garden = (HPoint)features[0].Shape;
			Assert.InRange(garden.X, -13610000, -13600000);
			Assert.InRange(garden.Y, 4560000, 4565000);
		}

		[Fact]
		public void MovingVehicleReadsItsRouteInMercatorMetres()
		{
			XDocument resources = XDocument.Load(Path.Combine(TestFiles.Root, "003_SilverlightViewerGetStartSamples", "SampleResources.resx"));
			string route = resources.Root.Elements("data").Single(e => (string)e.Attribute("name") == "VehiclePosition").Element("value").Value;
			HPolygon polygon = new HPolygon();
			StringReader reader = new StringReader(route);
			string line;
			while (!string.IsNullOrEmpty(line = reader.ReadLine()))
			{
				string[] position = line.Split(',');
				polygon.OuterRing.Points.Add(new HPoint(double.Parse(position[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(position[1], System.Globalization.CultureInfo.InvariantCulture)));
			}

			Assert.Equal(route.Split('\n').Length, polygon.OuterRing.Points.Count);
			HPoint center = new HMercatorProjection().InverseProjection(polygon.GetEnvelope().Centroid);
			Assert.Equal(-77.02, center.X, 1);
			Assert.Equal(38.89, center.Y, 1);
		}

		[Fact]
		public void UseProjectedMapReadsOneStateALine()
		{
			string[] lines = File.ReadAllLines(DataFile("States.txt"));
			HMemoryDataProvider provider = new HMemoryDataProvider();
			foreach (string line in lines.TakeWhile(line => line.Length > 0))
			{
				provider.InternalFeatures.Add(new HFeature(line));
			}
			provider.Projection = new HMercatorProjection();

			Assert.Equal(lines.Length, provider.InternalFeatures.Count);
			Assert.All(provider.GetAllFeatures(), feature =>
			{
				Assert.Equal(HWellKnownType.Polygon, feature.WellKnownType);
				HRectangle envelope = feature.GetEnvelope();
				Assert.InRange(envelope.Left, -13000000, -10000000);
				Assert.InRange(envelope.Top, 3500000, 6300000);
			});
		}
	}
}
