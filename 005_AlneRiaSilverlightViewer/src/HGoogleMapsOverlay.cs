/*
 * Requests static map images per grid cell, centred on each cell's midpoint. Drawing first checks
 * the map unit through HPrecondition. GetTileCore and RefreshTileCore both get their URI from
 * MergeTileUri. MergeTileUri inverse-projects the cell centroid through a Mercator projection,
 * snaps the cell's scale to a client zoom level, and fills the query template with that centre,
 * the level, the tile size, the lower-case map type and the key. Because MapType and Key are read
 * at request time, changing them affects tiles that are refreshed afterwards.
 */
using System;
using System.Globalization;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer {
    public class HGoogleMapsOverlay : HGridOverlay {
        private const string QueryTemplate =
            @"http://maps.google.com/staticmap?center={0},{1}&zoom={2}&size={3}x{4}&maptype={5}&key={6}&format=png32";
        private const string DefaultKey = @"YOUR_GOOGLE_MAPS_API_KEY";
        /// <summary>
        /// Converts projected cell centroids back into the longitude/latitude pairs the query
        /// needs.
        /// </summary>
        private HMercatorProjection forward;
        private HGoogleMapType mapType;
        private string key;

        public HGoogleMapsOverlay()
            : this(DefaultKey, Guid.NewGuid().ToString()) {
        }

        public HGoogleMapsOverlay(string key)
            : this(key, Guid.NewGuid().ToString()) {
        }

        /// <summary>
        /// New overlays start with the Roadmap map type.
        /// </summary>
        public HGoogleMapsOverlay(string key, string id)
            : base(id) {
            this.MapType = HGoogleMapType.Roadmap;
            this.Key = key;
            this.forward = new HMercatorProjection();
        }

        public HGoogleMapType MapType {
            get { return mapType; }
            set { mapType = value; }
        }

        public string Key {
            get { return key; }
            set { key = value; }
        }

        protected override void DrawCore(HRectangle boundingBox) {
            // The map unit is checked before any tile is drawn. MergeTileUri treats cell
            // coordinates as Mercator-projected values.
            HPrecondition.CheckArgumentGeographyUnitMetre(this.MapOptions.MapUnit, "mapUnit");
            base.DrawCore(boundingBox);
        }

        protected override HTile GetTileCore(HCell cell, int level) {
            Uri tileUri = MergeTileUri(cell);
            HUriTile result = new HUriTile {
                RowIndex = (int)cell.Row,
                ColumnIndex = (int)cell.Column,
                DrawingLevelIndex = level,
                DrawingExtent = cell.BoundingBox,
                Uri = tileUri
            };
            return result;
        }

        /// <summary>
        /// Rebuilds a cell from the tile's stored row, column and extent, so the URI picks up the
        /// current MapType and Key before the tile redraws. The cast expects the tile to be an
        /// HUriTile, as GetTileCore produces.
        /// </summary>
        protected override void RefreshTileCore(HTile tile) {
            base.RefreshTileCore(tile);
            var tempCell = new HCell(tile.RowIndex, tile.ColumnIndex, tile.DrawingExtent);
            var realTile = (HUriTile)tile;
            realTile.Uri = MergeTileUri(tempCell);
            realTile.Draw();
        }

        protected virtual Uri MergeTileUri(HCell cell) {
            Uri uri = null;
            var currentPosition = this.forward.InverseProjection(cell.BoundingBox.Centroid);
            // A URI is built only when both inverse-projected coordinates fall within -180 to 180.
            // Otherwise null is returned, and the tile receives a null Uri.
            if (currentPosition.X >= -180 && currentPosition.X <= 180 &&
                currentPosition.Y <= 180 && currentPosition.Y >= -180) {
                var resultBox = cell.BoundingBox;
                var mapUnit = MapOptions.MapUnit;
                var currentScale = HCalculator.GetScale(resultBox, mapUnit, this.TileSize.Width, this.TileSize.Height);
                var currentLevel = HCalculator.GetSnapedZoomLevel(currentScale, MapOptions.ClientScales);

                // The enum name is lower-cased, so Roadmap becomes "roadmap".
                string currentType = (MapType.ToString()).ToLower(CultureInfo.InvariantCulture);

                // Y goes first, as latitude, and X second, as longitude. A centroid that
                // inverse-projects to X = 10, Y = 50 gives center=50,10.
                string uriString =
                  string.Format(CultureInfo.InvariantCulture, QueryTemplate, currentPosition.Y,
                    currentPosition.X, currentLevel, TileSize.Width, TileSize.Height, currentType, Key);
                uri = new Uri(uriString);
            }
            return uri;
        }
    }
}
