/*
 * Describes a marker image: an address plus an optional size, origin, anchor and scaled size.
 * WriteJson writes it as a JSON object that contains only the parts that are set. HMarker uses
 * this type for both its icon and its shadow.
 */
namespace AlneRia.WebMaps.Google
{
    using System;
    using System.Text;

    [Serializable]
    public class HMarkerImage : IJsonObject
    {
        /// <summary>
        /// These are nullable so that "not set" differs from a zero size or point; WriteJson leaves
        /// out each unset member.
        /// </summary>
        private HSize? size;
        private HPoint2D? origin;
        private HPoint2D? anchor;
        private HSize? scaledSize;
        private Uri uri;

        /// <summary>
        /// Accepts relative or absolute text. A null string makes the Uri constructor throw
        /// ArgumentNullException, whereas the other constructor accepts a null Uri.
        /// </summary>
        public HMarkerImage(string uri) : this(new Uri(uri, UriKind.RelativeOrAbsolute))
        {
        }

        public HMarkerImage(Uri uri = null)
        {
            this.Uri = uri;
        }

        public HSize? Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }

        public HPoint2D? Origin
        {
            get
            {
                return this.origin;
            }
            set
            {
                this.origin = value;
            }
        }

        public HPoint2D? Anchor
        {
            get
            {
                return this.anchor;
            }
            set
            {
                this.anchor = value;
            }
        }

        public HSize? ScaledSize
        {
            get
            {
                return this.scaledSize;
            }
            set
            {
                this.scaledSize = value;
            }
        }

        public Uri Uri
        {
            get
            {
                return this.uri;
            }
            set
            {
                this.uri = value;
            }
        }

        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            // If nothing is set, only the opening and closing of the object are written.
            if (this.Size != null)
            {
                JsonWriter.WriteObject(json, StringDecoder.Decode("cwB6AA=="), this.Size.Value);
            }
            if (this.Origin != null)
            {
                JsonWriter.WriteObject(json, StringDecoder.Decode("bwBnAA=="), this.Origin.Value);
            }
            if (this.Anchor != null)
            {
                JsonWriter.WriteObject(json, StringDecoder.Decode("YQBjAGgA"), this.Anchor.Value);
            }
            if (this.ScaledSize != null)
            {
                JsonWriter.WriteObject(json, StringDecoder.Decode("cwBzAHoA"), this.ScaledSize.Value);
            }
            if (this.Uri != null)
            {
                // OriginalString is used rather than AbsoluteUri, so a relative address is written
                // exactly as given instead of throwing.
                JsonWriter.WriteString(json, StringDecoder.Decode("dQByAGkA"), this.Uri.OriginalString);
            }
            JsonWriter.EndObject(json);
        }
    }
}
