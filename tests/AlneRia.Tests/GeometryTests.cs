using System;
using AlneRia.Core;
using Xunit;

namespace AlneRia.Tests
{
	public class GeometryTests
	{
		/// <summary>
		/// A square of side 2 * half around (x, y). HRectangle takes left, top, right, bottom, so
		/// top is the larger y.
		/// </summary>
		static HRectangle ClickBox(double x, double y, double half)
		{
			return new HRectangle(x - half, y + half, x + half, y - half);
		}

		static HPolygon Square(double left, double bottom, double size)
		{
			return new HRectangle(left, bottom + size, left + size, bottom).ToPolygon();
		}

		[Fact]
		public void ModifyToolEditsShapesInPlace()
		{
			// Hit test: the click box crosses the line between its vertices.
			HLineString line = new HLineString();
			line.Points.Add(new HPoint(0, 0));
			line.Points.Add(new HPoint(10, 0));
			// The first box spans y -0.5 to 1.5 and crosses y = 0; the second spans 2 to 4 and
			// misses the line.
			Assert.True(line.IsIntersected(ClickBox(5, 0.5, 1)));
			Assert.False(line.IsIntersected(ClickBox(5, 3, 1)));

			// The vertex of a multipoint nearest a click, equal by value to the multipoint's own point.
			HMultipoint multipoint = new HMultipoint();
			multipoint.Points.Add(new HPoint(0, 0));
			multipoint.Points.Add(new HPoint(10, 10));
			Assert.True(new HPoint(10, 10).Equals(multipoint.GetClosestPointTo(new HPoint(9, 8), HGeographyUnit.Meter)));

			// Rotation by 90 degrees about the centre, counter-clockwise with y up; the ring stays closed.
			HPolygon square = Square(0, 0, 2);
			// With y up, a 90 degree turn about (1, 1) takes (0, 2) to (0, 0), which becomes the
			// ring's first point.
			square.Rotate(new HPoint(1, 1), 90);
			Assert.Equal(0, square.OuterRing.Points[0].X, 9);
			Assert.Equal(0, square.OuterRing.Points[0].Y, 9);
			Assert.Equal(square.OuterRing.Points[0], square.OuterRing.Points[4]);

			// Translation moves a point that stands twice in the ring only once.
			HPolygon shared = new HPolygon();
			// The same HPoint object stands at index 0 and index 3.
			HPoint first = new HPoint(0, 0);
			shared.OuterRing.Points.Add(first);
			shared.OuterRing.Points.Add(new HPoint(4, 0));
			shared.OuterRing.Points.Add(new HPoint(4, 4));
			shared.OuterRing.Points.Add(first);
			// If the shared point moved twice, it would end at (2, 4) rather than (1, 2).
			shared.TranslateByOffset(1, 2, HGeographyUnit.Meter, HDistanceUnit.Meter);
			Assert.Equal(new HPoint(1, 2), shared.OuterRing.Points[0]);
			Assert.Equal(new HPoint(1, 2), shared.OuterRing.Points[3]);
			Assert.Equal(new HPoint(5, 6), shared.OuterRing.Points[2]);

			// Scaling gives a new shape of the same type about the envelope's centre.
			HPolygon original = Square(0, 0, 2);
			// Factor 2 about the centre (1, 1) turns the 0 to 2 square into -1 to 3; the original
			// keeps its width of 2.
			HShape scaled = HShape.ScaleTo(original, 2);
			Assert.IsType<HPolygon>(scaled);
			HRectangle envelope = scaled.GetEnvelope();
			Assert.Equal(new double[] { -1, 3, 3, -1 }, new[] { envelope.Left, envelope.Top, envelope.Right, envelope.Bottom });
			Assert.Equal(2, original.GetEnvelope().Width);
		}

		[Fact]
		public void FeaturesFromWellKnownTextHaveTheirEnvelopes()
		{
			HFeature point = new HFeature("POINT(-80.5 29.25)");
			Assert.Equal(HWellKnownType.Point, point.WellKnownType);
			Assert.Equal(new HPoint(-80.5, 29.25), point.Shape);

			// The repeated vertex (10 5) is kept, so there are 4 points; the envelope runs from y
			// -3 to y 5.
			HFeature line = new HFeature("LINESTRING(0 0, 10 5, 10 5, 20 -3)");
			Assert.Equal(4, ((HLineString)line.Shape).Points.Count);
			HRectangle lineEnvelope = line.GetEnvelope();
			Assert.Equal(new double[] { 0, 5, 20, -3 }, new[] { lineEnvelope.Left, lineEnvelope.Top, lineEnvelope.Right, lineEnvelope.Bottom });

			HFeature polygon = new HFeature("POLYGON((0 0, 10 0, 10 10, 0 10, 0 0), (2 2, 4 2, 4 4, 2 2))");
			HPolygon shape = (HPolygon)polygon.Shape;
			Assert.Equal(5, shape.OuterRing.Points.Count);
			Assert.Single(shape.InnerRings);
			Assert.Equal(10, polygon.GetEnvelope().Top);
			Assert.NotEqual(point.Id, line.Id);
		}

		[Fact]
		public void WellKnownTextThatCannotBeReadIsRefused()
		{
			// An unknown geometry type gives NotSupportedException. Missing parentheses, or a
			// coordinate with one number, give FormatException.
			Assert.Throws<NotSupportedException>(() => new HFeature("CIRCLE(0 0, 5)"));
			Assert.Throws<FormatException>(() => new HFeature("POINT 1 2"));
			Assert.Throws<FormatException>(() => new HFeature("LINESTRING(1 2, 3)"));
		}

		[Fact]
		public void RectanglePolygonBeginsAtTheFirstCorner()
		{
			// The ring starts at the first corner given, even though the envelope orders the
			// corners as left 0, top 10.
			HPolygon dragged = new HRectangle(new HPoint(10, 0), new HPoint(0, 10)).ToPolygon();
			Assert.Equal(new HPoint(10, 0), dragged.OuterRing.Points[0]);
			Assert.Equal(dragged.OuterRing.Points[0], dragged.OuterRing.Points[4]);
			HRectangle envelope = dragged.GetEnvelope();
			Assert.Equal(new double[] { 0, 10, 10, 0 }, new[] { envelope.Left, envelope.Top, envelope.Right, envelope.Bottom });
		}

		[Fact]
		public void IntersectionCountsTouchingAndLyingInside()
		{
			HPolygon big = Square(0, 0, 100);
			Assert.True(big.IsIntersected(ClickBox(50, 50, 1)));
			Assert.True(ClickBox(50, 50, 1).IsIntersected(big));
			// Rectangles that share only the edge x = 10 count as intersecting; a gap of 1 makes
			// them disjoint.
			Assert.True(new HRectangle(0, 10, 10, 0).IsIntersected(new HRectangle(10, 20, 20, 10)));
			Assert.True(new HRectangle(0, 10, 10, 0).IsDisjointed(new HRectangle(11, 20, 20, 11)));

			HPolygon holed = new HFeature("POLYGON((0 0, 10 0, 10 10, 0 10, 0 0), (2 2, 8 2, 8 8, 2 8, 2 2))").Shape as HPolygon;
			// The box from 4 to 6 lies wholly in the hole from 2 to 8, so it does not hit the
			// polygon.
			Assert.False(holed.IsIntersected(ClickBox(5, 5, 1)));
			Assert.True(new HPoint(5, 5).IsIntersected(new HPoint(5, 5)));
		}

		[Fact]
		public void RectangleContainsShapesOnItsEdges()
		{
			HRectangle box = new HRectangle(0, 10, 10, 0);
			Assert.True(box.Contains(new HPoint(10, 10)));
			// Points on the edges count as inside; x = 10.5 is outside.
			Assert.False(box.Contains(new HPoint(10.5, 5)));
			Assert.Equal(new HPoint(10, 0), box.LowerRightPoint);
			Assert.Equal(new HPoint(5, 5), box.Centroid);
		}

		[Fact]
		public void ClosestPointOnALineLiesBetweenItsVertices()
		{
			HLineString segment = new HLineString();
			segment.Points.Add(new HPoint(0, 0));
			segment.Points.Add(new HPoint(10, 0));
			// (4, 0) is the foot of the perpendicular from (4, 3).
			Assert.Equal(new HPoint(4, 0), segment.GetClosestPointTo(new HPoint(4, 3), HGeographyUnit.Meter));
			Assert.Equal(new HPoint(4, 3), new HPoint(4, 3).GetClosestPointTo(segment, HGeographyUnit.Meter));
		}

		[Fact]
		public void TranslationConvertsTheDistanceUnit()
		{
			HPoint point = new HPoint(0, 0);
			// Offsets are in the distance unit and are converted to the map unit: 1 km becomes
			// 1000 m.
			point.TranslateByOffset(1, 2, HGeographyUnit.Meter, HDistanceUnit.Kilometer);
			Assert.Equal(new HPoint(1000, 2000), point);
			Assert.Throws<NotSupportedException>(() => point.TranslateByOffset(1, 1, HGeographyUnit.Unknown, HDistanceUnit.Meter));
		}

		[Fact]
		public void EllipsePolygonIsClosedAndSpansTheAxes()
		{
			// An envelope of 6 to 14 about x = 10 and a top of 22 about y = 20 show that 8 and 4
			// are full widths, with half axes of 4 and 2.
			HPolygon ellipse = new HEllipse(new HPoint(10, 20), 8, 4).ToPolygon();
			HRectangle envelope = ellipse.GetEnvelope();
			Assert.Equal(ellipse.OuterRing.Points[0], ellipse.OuterRing.Points[ellipse.OuterRing.Points.Count - 1]);
			Assert.Equal(6, envelope.Left, 9);
			Assert.Equal(14, envelope.Right, 9);
			Assert.Equal(22, envelope.Top, 9);
		}

		[Fact]
		public void CloneDeepKeepsTheTypeAndSharesNoPoint()
		{
			HRing ring = new HRing(new[] { new HPoint(0, 0), new HPoint(1, 0), new HPoint(0, 0) });
			HRing copy = (HRing)ring.CloneDeep();
			// The copy owns new points, so changing one leaves the source ring unchanged.
			copy.Points[0].X = 5;
			Assert.Equal(0, ring.Points[0].X);
			Assert.IsType<HRectangle>(new HRectangle(0, 1, 1, 0).CloneDeep());
		}
	}
}
