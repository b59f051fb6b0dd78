using System;
using System.Collections.Generic;
using System.Globalization;
namespace AlneRia.Core
{
	/// A shape with field values. Its id is unique unless one is given.
	public class HFeature : IRequireId
	{
		string myId;
		HShape myShape;
		Dictionary<string, string> myFieldValues = new Dictionary<string, string>();
		public HFeature(string id, HShape shape)
		{
			myId = id;
			myShape = shape;
		}
		public HFeature(HShape shape)
			: this(Guid.NewGuid().ToString(), shape)
		{
		}
		public HFeature(double x, double y)
			: this(new HPoint(x, y))
		{
		}
		/// A feature of well-known text: POINT(x y), LINESTRING(x y, ...) or POLYGON((x y, ...), ...).
		public HFeature(string wellKnownText)
			: this(ParseWellKnownText(wellKnownText))
		{
		}
		public string Id
		{
			get { return myId; }
			set { myId = value; }
		}
		/// The shape itself, not a copy: what is done to it is done to the feature.
		public HShape Shape
		{
			get { return myShape; }
			set { myShape = value; }
		}
		public Dictionary<string, string> FieldValues
		{
			get { return myFieldValues; }
		}
		public HWellKnownType WellKnownType
		{
			get { return myShape.WellKnownType; }
		}
		public HRectangle GetEnvelope()
		{
			return myShape.GetEnvelope();
		}
		static HShape ParseWellKnownText(string wellKnownText)
		{
			string text = wellKnownText.Trim();
			int open = text.IndexOf('(');
			if (open < 0 || !text.EndsWith(")", StringComparison.Ordinal))
			{
				throw new FormatException(wellKnownText);
			}
			string body = text.Substring(open + 1, text.Length - open - 2);
			switch (text.Substring(0, open).Trim().ToUpperInvariant())
			{
				case "POINT":
					return ParsePoints(body)[0];
				case "LINESTRING":
					return new HLineString(ParsePoints(body));
				case "POLYGON":
					HPolygon polygon = new HPolygon();
					string[] rings = body.Split(new string[] { ")" }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string ring in rings)
					{
						string points = ring.Trim().TrimStart(',').Trim().TrimStart('(');
						if (points.Trim().Length == 0)
						{
							continue;
						}
						if (polygon.OuterRing.Points.Count == 0)
						{
							polygon.OuterRing = new HRing(ParsePoints(points));
						}
						else
						{
							polygon.InnerRings.Add(new HRing(ParsePoints(points)));
						}
					}
					return polygon;
				default:
					throw new NotSupportedException(wellKnownText);
			}
		}
		static List<HPoint> ParsePoints(string text)
		{
			List<HPoint> points = new List<HPoint>();
			foreach (string pair in text.Split(','))
			{
				string[] values = pair.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (values.Length < 2)
				{
					throw new FormatException(text);
				}
				points.Add(new HPoint(double.Parse(values[0], CultureInfo.InvariantCulture), double.Parse(values[1], CultureInfo.InvariantCulture)));
			}
			return points;
		}
	}
}
