using System;
using System.Text;
using AlneRia.WebMaps.Google;

// Builds a Google map model and prints the JSON that the page script reads.
class Program
{
	static void Main()
	{
		HMapModel map = new HMapModel();
		map.Center = new HLatLng(48.8584, 2.2945);
		map.Zoom = 12;
		map.MapType = HMapType.Hybrid;
		map.MapControls.MapTypeControl.Position = HControlPosition.TopRight;
		map.MapControls.MapTypeControl.Style = HMapTypeControlStyle.DropdownMenu;

		HMarker tower = new HMarker(2.2945, 48.8584);
		tower.Title = "Eiffel Tower";
		tower.Icon = new HMarkerImage("http://example.com/icons/tower.png");
		tower.Icon.Size = new HSize(32, 37);
		tower.Icon.Anchor = new HPoint2D(16, 37);
		map.Markers.Add(tower);
		map.Markers.Add(new HMarker(2.3376, 48.8606));

		HInfoWindow info = new HInfoWindow(2.2945, 48.8584, "<b>Eiffel Tower</b><br/><a href=\"http://example.com\">324 m</a>");
		info.MaxWidth = 200;
		map.InfoWindows.Add(info);

		StringBuilder json = new StringBuilder();
		map.WriteJson(json);
		Console.WriteLine(json.ToString());
	}
}
