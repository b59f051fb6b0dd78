/*
 * Value types for a latitude/longitude point and for a bounding box made of a south-west and a
 * north-east point. Each one serializes itself as a flat JSON object. Because these are structs, a
 * point read from a bounds property is a copy, so a corner is changed by assigning a whole new
 * point.
 */
using System;
using System.Text;

namespace AlneRia.WebMaps.Google
{
    /// <summary>
    /// 纬度/经度坐标点.
    /// </summary>
    [Serializable]
    public struct HLatLng : IJsonObject
    {
        // Members.
        double latitude;
        double longitude;

        /// <summary>
        /// Latitude comes first here, while HInfoWindow's x/y constructor takes longitude first.
        /// </summary>
        public HLatLng(double latitude, double longitude)
        {
            this.latitude = latitude;
            this.longitude = longitude;
        }

        public double Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        public double Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }

        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            JsonWriter.WriteValue(json, StringDecoder.Decode("bABhAHQA"), Latitude);
            JsonWriter.WriteValue(json, StringDecoder.Decode("bABuAGcA"), Longitude);
            JsonWriter.EndObject(json);
        }
    }

    /// <summary>
    /// 坐标矩形区域（由纬度/经度坐标点构成）.
    /// </summary>
    [Serializable]
    public struct HLatLngBounds : IJsonObject
    {
        // Members.
        HLatLng southWestPoint;
        HLatLng northEastPoint;

        /// <summary>
        /// The corners are stored exactly as given; nothing checks that the south-west point really
        /// lies south and west of the north-east point.
        /// </summary>
        public HLatLngBounds(HLatLng southWestPoint, HLatLng northEastPoint)
        {
            this.southWestPoint = southWestPoint;
            this.northEastPoint = northEastPoint;
        }

        public HLatLng SouthWestPoint
        {
            get { return southWestPoint; }
            set { southWestPoint = value; }
        }

        public HLatLng NorthEastPoint
        {
            get { return northEastPoint; }
            set { northEastPoint = value; }
        }

        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            // The bounds are written flat, not as two nested points: four numeric keys, with the
            // south-west corner first, and longitude before latitude within each corner.
            JsonWriter.WriteValue(json, StringDecoder.Decode("eAAxAA=="), SouthWestPoint.Longitude);
            JsonWriter.WriteValue(json, StringDecoder.Decode("eQAxAA=="), SouthWestPoint.Latitude);
            JsonWriter.WriteValue(json, StringDecoder.Decode("eAAyAA=="), NorthEastPoint.Longitude);
            JsonWriter.WriteValue(json, StringDecoder.Decode("eQAyAA=="), NorthEastPoint.Latitude);
            JsonWriter.EndObject(json);
        }
    }
}
