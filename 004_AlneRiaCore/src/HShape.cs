using System;
using System.Collections.Generic;
namespace AlneRia.Core
{
	/// The base of the geometries. World coordinates are y-up: a rectangle's top is its largest y.
	public abstract class HShape
	{
		public abstract HWellKnownType WellKnownType { get; }
		/// A deep copy of the same type.
		public abstract HShape CloneDeep();
		/// Every vertex list of the shape: a point, a line or a ring.
		internal abstract IEnumerable<IList<HPoint>> GetPaths();
		/// Puts what the function makes of each vertex in its place. A shape of several vertices takes new point
		/// objects, because one point object may stand in it twice (a ring's first and last point).
		internal abstract void Transform(Func<HPoint, HPoint> transform);
		/// Whether the point lies in the shape's area; a shape without an area has none.
		internal virtual bool IsInside(HPoint point)
		{
			return false;
		}
		public HRectangle GetEnvelope()
		{
			double left = double.MaxValue, right = double.MinValue, top = double.MinValue, bottom = double.MaxValue;
			foreach (IList<HPoint> path in GetPaths())
			{
				foreach (HPoint point in path)
				{
					left = Math.Min(left, point.X);
					right = Math.Max(right, point.X);
					top = Math.Max(top, point.Y);
					bottom = Math.Min(bottom, point.Y);
				}
			}
			return new HRectangle(left, top, right, bottom);
		}
		/// The point of this shape that is closest to the target shape.
		public HPoint GetClosestPointTo(HShape targetShape, HGeographyUnit shapeUnit)
		{
			List<HPoint> candidates = new List<HPoint>();
			foreach (IList<HPoint> path in GetPaths())
			{
				candidates.AddRange(path);
				foreach (HPoint[] segment in GetSegments(path))
				{
					foreach (IList<HPoint> targetPath in targetShape.GetPaths())
					{
						foreach (HPoint targetPoint in targetPath)
						{
							candidates.Add(GetClosestPointOnSegment(targetPoint, segment[0], segment[1]));
						}
					}
				}
			}
			HPoint closest = null;
			double closestDistance = double.MaxValue;
			foreach (HPoint candidate in candidates)
			{
				double distance = GetDistance(candidate, targetShape);
				if (distance < closestDistance)
				{
					closest = candidate;
					closestDistance = distance;
				}
			}
			return closest == null ? null : new HPoint(closest.X, closest.Y);
		}
		/// Whether the two shapes touch, cross, or one lies in the other's area.
		public bool IsIntersected(HShape targetShape)
		{
			foreach (IList<HPoint> path in GetPaths())
			{
				foreach (IList<HPoint> targetPath in targetShape.GetPaths())
				{
					foreach (HPoint[] segment in GetSegments(path))
					{
						foreach (HPoint[] targetSegment in GetSegments(targetPath))
						{
							if (AreSegmentsIntersected(segment[0], segment[1], targetSegment[0], targetSegment[1]))
							{
								return true;
							}
						}
					}
					if ((path.Count > 0 && targetShape.IsInside(path[0])) || (targetPath.Count > 0 && IsInside(targetPath[0])))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// Turns the shape in place about the pivot point, counter-clockwise by the angle in degrees.
		public void Rotate(HPoint pivotPoint, double degreeAngle)
		{
			double radian = degreeAngle * Math.PI / 180;
			double cos = Math.Cos(radian), sin = Math.Sin(radian);
			double pivotX = pivotPoint.X, pivotY = pivotPoint.Y;
			Transform(point => new HPoint(
				pivotX + (point.X - pivotX) * cos - (point.Y - pivotY) * sin,
				pivotY + (point.X - pivotX) * sin + (point.Y - pivotY) * cos));
		}
		/// Moves the shape in place by offsets given in the distance unit, on a map in the shape unit.
		public void TranslateByOffset(double xOffset, double yOffset, HGeographyUnit shapeUnit, HDistanceUnit distanceUnit)
		{
			double ratio = GetMeters(distanceUnit) / HCalculator.GetMetersPerUnit(shapeUnit);
			Transform(point => new HPoint(point.X + xOffset * ratio, point.Y + yOffset * ratio));
		}
		/// A copy of the shape, scaled by the ratio about the centre of its envelope.
		public static HShape ScaleTo(HShape shape, double ratio)
		{
			HShape result = shape.CloneDeep();
			HPoint center = result.GetEnvelope().Centroid;
			result.Transform(point => new HPoint(center.X + (point.X - center.X) * ratio, center.Y + (point.Y - center.Y) * ratio));
			return result;
		}
		/// Even-odd rule over all rings: inside the outer ring and outside its holes.
		internal static bool IsInsideRings(HPoint point, IEnumerable<IList<HPoint>> rings)
		{
			bool inside = false;
			foreach (IList<HPoint> ring in rings)
			{
				for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
				{
					if ((ring[i].Y > point.Y) != (ring[j].Y > point.Y)
						&& point.X < (ring[j].X - ring[i].X) * (point.Y - ring[i].Y) / (ring[j].Y - ring[i].Y) + ring[i].X)
					{
						inside = !inside;
					}
				}
			}
			return inside;
		}
		static double GetMeters(HDistanceUnit unit)
		{
			switch (unit)
			{
				case HDistanceUnit.Meter: return 1;
				case HDistanceUnit.Feet: return 0.3048;
				case HDistanceUnit.Kilometer: return 1000;
				case HDistanceUnit.Mile: return 1609.344;
				case HDistanceUnit.UsSurveyFeet: return 1200.0 / 3937;
				case HDistanceUnit.Yard: return 0.9144;
				default: throw new NotSupportedException(unit.ToString());
			}
		}
		static double GetDistance(HPoint point, HShape shape)
		{
			if (shape.IsInside(point))
			{
				return 0;
			}
			double distance = double.MaxValue;
			foreach (IList<HPoint> path in shape.GetPaths())
			{
				foreach (HPoint[] segment in GetSegments(path))
				{
					distance = Math.Min(distance, HCalculator.GetDistance(point, GetClosestPointOnSegment(point, segment[0], segment[1])));
				}
			}
			return distance;
		}
		/// The path's segments; a path of one point is one segment of no length.
		static IEnumerable<HPoint[]> GetSegments(IList<HPoint> path)
		{
			if (path.Count == 1)
			{
				yield return new HPoint[] { path[0], path[0] };
			}
			for (int i = 1; i < path.Count; i++)
			{
				yield return new HPoint[] { path[i - 1], path[i] };
			}
		}
		static HPoint GetClosestPointOnSegment(HPoint point, HPoint start, HPoint end)
		{
			double dx = end.X - start.X, dy = end.Y - start.Y;
			double length = dx * dx + dy * dy;
			double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / length));
			return new HPoint(start.X + t * dx, start.Y + t * dy);
		}
		static bool AreSegmentsIntersected(HPoint p1, HPoint p2, HPoint q1, HPoint q2)
		{
			int o1 = GetOrientation(p1, p2, q1), o2 = GetOrientation(p1, p2, q2);
			int o3 = GetOrientation(q1, q2, p1), o4 = GetOrientation(q1, q2, p2);
			return (o1 != o2 && o3 != o4)
				|| (o1 == 0 && IsWithin(q1, p1, p2)) || (o2 == 0 && IsWithin(q2, p1, p2))
				|| (o3 == 0 && IsWithin(p1, q1, q2)) || (o4 == 0 && IsWithin(p2, q1, q2));
		}
		static int GetOrientation(HPoint a, HPoint b, HPoint c)
		{
			double cross = (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
			return cross > 0 ? 1 : cross < 0 ? -1 : 0;
		}
		static bool IsWithin(HPoint point, HPoint a, HPoint b)
		{
			return point.X >= Math.Min(a.X, b.X) && point.X <= Math.Max(a.X, b.X) && point.Y >= Math.Min(a.Y, b.Y) && point.Y <= Math.Max(a.Y, b.Y);
		}
	}
}
