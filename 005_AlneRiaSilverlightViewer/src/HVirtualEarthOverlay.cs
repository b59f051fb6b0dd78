/*
 * Builds tiles for a grid overlay whose addresses encode column, row and zoom level as a single
 * digit string. Each bit level contributes one digit, 0 to 3, from the matching column and row
 * bits. MergeTileUri combines that code with a map-type letter, a file extension and the token.
 * GetTileCore makes new address tiles, and RefreshTileCore rebuilds an existing tile's address
 * from its stored indices and extent before redrawing. Because of that, changes to MapType or
 * Token reach tiles on refresh.
 */
namespace AlneRia.SilverlightViewer
{
    using System;
    using System.Globalization;
    using System.Text;
    using AlneRia.Core;

    /// <summary>
    /// Virtual Earth图层。
    /// </summary>
    public class HVirtualEarthOverlay : HGridOverlay
    {
        /// <summary>
        /// Placeholders: 0 is the map-type letter (used twice), 1 is the code's last digit, 2 the
        /// full code, 3 the extension, 4 a fixed number and 5 the token.
        /// </summary>
        private const string UrlTemplate = "http://{0}{1}.ortho.tiles.virtualearth.net/tiles/{0}{2}.{3}?g={4}&token={5}";
        private const string DefaultToken = "1234567";

        private HVirtualEarthMapType _mapType;
        private string _token;

        /// <summary>
        /// 构建HVirtualEarthOverlay的新实例。
        /// </summary>
        public HVirtualEarthOverlay()
            : this(DefaultToken, Guid.NewGuid().ToString())
        {
        }

        /// <summary>
        /// 构建HVirtualEarthOverlay的新实例。
        /// </summary>
        /// <param name="token">令牌。</param>
        public HVirtualEarthOverlay(string token)
            : this(token, Guid.NewGuid().ToString())
        {
        }

        /// <summary>
        /// 构建HVirtualEarthOverlay的新实例。
        /// </summary>
        /// <param name="token">令牌。</param>
        /// <param name="id">Id。</param>
        public HVirtualEarthOverlay(string token, string id)
            : base(id)
        {
            this.MapType = HVirtualEarthMapType.Map;
            this.Token = token;
        }

        public HVirtualEarthMapType MapType
        {
            get { return this._mapType; }
            set { this._mapType = value; }
        }

        public string Token
        {
            get { return this._token; }
            set { this._token = value; }
        }

        protected override HTile GetTileCore(HCell cell, int level)
        {
            Uri uri = this.MergeTileUri(cell);
            HUriTile tile = new HUriTile()
            {
                RowIndex = (int)cell.Row,
                ColumnIndex = (int)cell.Column,
                DrawingLevelIndex = level,
                DrawingExtent = cell.BoundingBox,
                Uri = uri,
            };

            return tile;
        }

        protected override void RefreshTileCore(HTile tile)
        {
            base.RefreshTileCore(tile);
            // The cell is rebuilt from the tile's stored row, column and extent. The cast requires
            // the tile to be an HUriTile.
            HCell cell = new HCell(tile.RowIndex, tile.ColumnIndex, tile.DrawingExtent);
            HUriTile newTile = (HUriTile)tile;
            newTile.Uri = this.MergeTileUri(cell);
            newTile.Draw();
        }

        protected virtual Uri MergeTileUri(HCell cell)
        {
            // The zoom comes from snapping the cell's scale to the client scales, not from the
            // drawing level.
            double scale = HCalculator.GetScale(cell.BoundingBox, this.MapOptions.MapUnit, this.TileSize.Width, this.TileSize.Height);
            int snapedLevel = HCalculator.GetSnapedZoomLevel(scale, this.MapOptions.ClientScales);
            // These defaults apply when MapType matches none of the three branches.
            string suffix = "a";
            string extension = "jpeg";
            if (this.MapType == HVirtualEarthMapType.Hybrid)
            {
                suffix = "h";
                extension = "jpeg";
            }
            else if (this.MapType == HVirtualEarthMapType.Map)
            {
                suffix = "r";
                extension = "png";
            }
            else if (this.MapType == HVirtualEarthMapType.Satellite)
            {
                extension = "jpeg";
                suffix = "a";
            }

            Uri uri = null;
            // A snapped level of 0 or below gives an empty code, so the tile gets a null Uri.
            string tileCode = this.TransformTileCode((int)cell.Column, (int)cell.Row, snapedLevel);
            if (!string.IsNullOrEmpty(tileCode))
            {
                // The last digit (0 to 3) picks the host number.
                string url = string.Format(CultureInfo.InvariantCulture, UrlTemplate, suffix, tileCode[tileCode.Length - 1], tileCode, extension, 45, this.Token);
                uri = new Uri(url);
            }

            return uri;
        }

        private string TransformTileCode(int x, int y, int level)
        {
            StringBuilder tileCode = new StringBuilder();
            // Walks bits from the highest level down; the column bit adds 1 and the row bit adds
            // 2. Example: x = 3, y = 1, level 2 gives '1' for mask 2 and '3' for mask 1, so the
            // code is "13".
            for (int i = level; i > 0; i--)
            {
                char digit = '0';
                int mask = 1 << (i - 1);
                if ((x & mask) != 0)
                {
                    digit++;
                }

                if ((y & mask) != 0)
                {
                    digit++;
                    digit++;
                }

                tileCode.Append(digit);
            }

            return tileCode.ToString();
        }
    }
}
