using System.Linq;
using System.Text;
using System.Text.Json;
using AlneRia.WebMaps.Google;
using Xunit;

namespace AlneRia.Tests
{
	// The JSON keys are the hidden ones, as the model classes write them (nothing is decoded).
	public class GoogleMapModelTests
	{
		/// <summary>
		/// Parsing with System.Text.Json makes any malformed output, such as a missing comma or a
		/// bad escape, fail here.
		/// </summary>
		static JsonElement Write(IJsonObject model)
		{
			StringBuilder json = new StringBuilder();
			model.WriteJson(json);
			return JsonDocument.Parse(json.ToString()).RootElement;
		}

		[Fact]
		public void MapModelWithMarkersAndInfoWindowIsWrittenAsJson()
		{
			HMapModel map = new HMapModel();
			map.Center = new HLatLng(48.85, 2.29);
			map.Zoom = 12;
			// HMarker takes longitude first, while HLatLng takes latitude first; both give the
			// same position here.
			HMarker marker = new HMarker(2.29, 48.85);
			marker.Title = "Tower";
			marker.Icon = new HMarkerImage("http://example.com/tower.png");
			map.Markers.Add(marker);
			map.Markers.Add(new HMarker(2.33, 48.86));
			map.InfoWindows.Add(new HInfoWindow(2.29, 48.85, "<b>Tower</b>"));

			JsonElement root = Write(map);

			Assert.Equal(48.85, root.GetProperty("YwB0AHIA").GetProperty("bABhAHQA").GetDouble());
			Assert.Equal(2.29, root.GetProperty("YwB0AHIA").GetProperty("bABuAGcA").GetDouble());
			Assert.Equal(12, root.GetProperty("egBtAA==").GetInt32());
			// A map type that is never set is written as RoadMap.
			Assert.Equal("RoadMap", root.GetProperty("bQB0AHkAcABlAA==").GetString());
			JsonElement[] markers = root.GetProperty("bQBhAHIAawBlAHIAcwA=").EnumerateArray().ToArray();
			Assert.Equal(2, markers.Length);
			Assert.Equal("Tower", markers[0].GetProperty("dABsAGUA").GetString());
			Assert.Equal(48.85, markers[0].GetProperty("cABvAHMA").GetProperty("bABhAHQA").GetDouble());
			Assert.Equal("http://example.com/tower.png", markers[0].GetProperty("aQBjAG8A").GetProperty("dQByAGkA").GetString());
			Assert.Equal(2.33, markers[1].GetProperty("cABvAHMA").GetProperty("bABuAGcA").GetDouble());
			JsonElement info = root.GetProperty("aQBuAGYAbwBzAA==")[0];
			Assert.Equal("<b>Tower</b>", info.GetProperty("aAB0AG0AbAA=").GetString());
			// 100 is written even though the info window never sets it.
			Assert.Equal(100, info.GetProperty("bQB3AA==").GetInt32());
		}

		[Fact]
		public void StringsAreEscapedAndNullIsJsonNull()
		{
			HInfoWindow info = new HInfoWindow(0, 0, "<a href=\"x\">a\\b</a>\r\n\tend\u0001");
			// Quotes, backslash, CR, LF, tab and the control character must all survive the round
			// trip. If one were unescaped, the parse would fail.
			Assert.Equal("<a href=\"x\">a\\b</a>\r\n\tend\u0001", Write(info).GetProperty("aAB0AG0AbAA=").GetString());

			HMarker marker = new HMarker();
			// An unset title is written as JSON null, unlike the optional members below, which are
			// left out.
			Assert.Equal(JsonValueKind.Null, Write(marker).GetProperty("dABsAGUA").ValueKind);
		}

		[Fact]
		public void MembersAppendedByWriteJsonCoreAndWriteExtraJsonGetTheirSeparators()
		{
			HMapModel map = new HMapModel();
			// These members must be joined to the built-in ones by commas, or the parse fails.
			map.WriteExtraJson = json =>
			{
				JsonWriter.WriteString(json, "key", "abc");
				JsonWriter.WriteValue(json, "n", 1.5);
			};
			JsonElement root = Write(map);

			Assert.Equal("abc", root.GetProperty("key").GetString());
			Assert.Equal(1.5, root.GetProperty("n").GetDouble());
			JsonElement control = root.GetProperty("YwB0AHIAcwA=").GetProperty("mapTypeControl");
			Assert.True(control.GetProperty("ZQBuAA==").GetBoolean());
			Assert.Equal("Default", control.GetProperty("cwB0AHkA").GetString());
		}

		[Fact]
		public void OptionalMembersAreLeftOutWhenUnset()
		{
			JsonElement marker = Write(new HMarker(1, 2));
			// Unset optional members are left out entirely.
			foreach (string key in new[] { "cwBoAHAA", "aQBjAG8A", "cwBkAHcA", "YwB1AHIA", "YwBsAGsAaABhAG4AZABsAGUAcgBzAA==" })
			{
				Assert.False(marker.TryGetProperty(key, out _), key);
			}
			JsonElement image = Write(new HMarkerImage("i.png"));
			// An image with only a URL writes that one member and nothing else.
			Assert.Equal(new[] { "dQByAGkA" }, image.EnumerateObject().Select(p => p.Name).ToArray());

			HMarker clickable = new HMarker(1, 2);
			clickable.ClientClick.Add("onClick");
			clickable.Shape = new HMarkerShape { Type = "circle" };
			clickable.Shape.Coords.Add(5);
			JsonElement written = Write(clickable);
			Assert.Equal("onClick", written.GetProperty("YwBsAGsAaABhAG4AZABsAGUAcgBzAA==")[0].GetString());
			Assert.Equal(5, written.GetProperty("cwBoAHAA").GetProperty("coords")[0].GetInt32());
		}

		[Fact]
		public void NumbersAreWrittenInTheInvariantCulture()
		{
			System.Globalization.CultureInfo current = System.Globalization.CultureInfo.CurrentCulture;
			try
			{
				// de-DE uses a comma as the decimal separator. A number written in it would break
				// the parse or read as a different value.
				System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
				JsonElement bounds = Write(new HLatLngBounds(new HLatLng(-1.25, 2.5), new HLatLng(3.75, 4.5)));
				// 2.5 is the first corner's longitude and 3.75 the second corner's latitude.
				Assert.Equal(2.5, bounds.GetProperty("eAAxAA==").GetDouble());
				Assert.Equal(3.75, bounds.GetProperty("eQAyAA==").GetDouble());
			}
			finally
			{
				// CurrentCulture is per-thread state, so it is restored even when an assertion
				// fails.
				System.Globalization.CultureInfo.CurrentCulture = current;
			}
		}
	}
}
