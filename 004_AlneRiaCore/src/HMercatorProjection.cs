using System;
namespace AlneRia.Core
{
	/// Spherical (web) Mercator, EPSG:3857: longitude and latitude in degrees to metres and back.
	public class HMercatorProjection
	{
		const double Radius = 6378137;
		public HPoint ForwardProjection(HPoint lonLat)
		{
			double x = lonLat.X * Math.PI / 180 * Radius;
			double sin = Math.Sin(lonLat.Y * Math.PI / 180);
			double y = 0.5 * Math.Log((1 + sin) / (1 - sin)) * Radius;
			return new HPoint(x, y);
		}
		public HPoint InverseProjection(HPoint point)
		{
			return InverseProjection(point.X, point.Y);
		}
		public HPoint InverseProjection(double x, double y)
		{
			double lon = x / Radius * 180 / Math.PI;
			double lat = (2 * Math.Atan(Math.Exp(y / Radius)) - Math.PI / 2) * 180 / Math.PI;
			return new HPoint(lon, lat);
		}
	}
}
