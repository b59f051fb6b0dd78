/*
 * Builds the tile requests for a grid overlay. GetTileCore wraps the URI from MergeTileUri in an
 * HUriTile that carries the cell's row, column, drawing level and extent. MergeTileUri adds a
 * level, row and column query to a fixed base address. It gets the level by computing the scale of
 * the cell's box at the overlay tile size, then snapping that scale to the map's client scales.
 */
using System;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer {
    public class HAlneRiaWorldOverlay : HGridOverlay {

        private const string DefaultUriTemplate = @"http://tiles.example/mapserver/default.aspx";

        public HAlneRiaWorldOverlay()
            : this(Guid.NewGuid().ToString()) {
        }

        public HAlneRiaWorldOverlay(string id)
            : base(id) {
        }

        /// <summary>
        /// The level argument is stored only as the drawing level index. The level in the URI is
        /// computed again from the cell's own extent.
        /// </summary>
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

        protected virtual Uri MergeTileUri(HCell cell) {
            var tileRequest = new System.Text.StringBuilder();
            tileRequest.Append(DefaultUriTemplate);
            var resultBox = cell.BoundingBox;
            var mapUnit = MapOptions.MapUnit;
            var currentScale = HCalculator.GetScale(resultBox, mapUnit, this.TileSize.Width, this.TileSize.Height);
            var currentLevel = HCalculator.GetSnapedZoomLevel(currentScale, MapOptions.ClientScales);
            // Invariant culture keeps the row, column and level digits free of locale-specific
            // formatting in the query.
            tileRequest.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "?l={0}&r={1}&c={2}", currentLevel, cell.Row, cell.Column);
            var result = new Uri(tileRequest.ToString());
            return result;
        }
    }
}
