/*
 * Turns each requested map grid cell into a tile that points at an image address on one of three
 * fixed tile hosts. GetTileCore passes the cell to MergeTileUri and wraps the resulting address
 * with the cell's row, column, extent and the drawing level. MergeTileUri spreads cells over the
 * hosts by cell index and builds the path as zoom/column/row.png. The zoom in the path is derived
 * from the cell's own scale, not from the level argument.
 */
namespace AlneRia.SilverlightViewer
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Text;
    using AlneRia.Core;

    /// <summary>
    /// Open Street地图。
    /// </summary>
    public class HOpenStreetOverlay : HGridOverlay
    {
        #region 字段

        /// <summary>
        /// Host roots for tile requests, chosen per cell by index modulo the list count, so their
        /// order decides which cell goes to which host.
        /// </summary>
        private Collection<Uri> _urls;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构建HOpenStreetOverlay的新实例。
        /// </summary>
        public HOpenStreetOverlay()
            : this(Guid.NewGuid().ToString())
        {
        }

        /// <summary>
        /// 构建HOpenStreetOverlay的新实例。
        /// </summary>
        /// <param name="id">Id。</param>
        public HOpenStreetOverlay(string id)
            : base(id)
        {
            this._urls = new Collection<Uri>();
            this._urls.Add(new Uri("http://a.tile.openstreetmap.org"));
            this._urls.Add(new Uri("http://b.tile.openstreetmap.org"));
            this._urls.Add(new Uri("http://c.tile.openstreetmap.org"));
        }

        #endregion

        #region 方法

        /// <summary>
        /// 获取瓦片的核心实现。
        /// </summary>
        /// <param name="cell">瓦片单元。</param>
        /// <param name="level">当前空间分辨率等级。</param>
        /// <returns>瓦片。</returns>
        protected override HTile GetTileCore(HCell cell, int level)
        {
            // The level argument is stored on the tile only; the address is built from the cell
            // alone.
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

        /// <summary>
        /// 合并瓦片Uri。
        /// </summary>
        /// <param name="cell">瓦片单元。</param>
        /// <returns>瓦片Uri。</returns>
        protected virtual Uri MergeTileUri(HCell cell)
        {
            // Example: cell index 7 with 3 hosts gives 7 % 3 = 1, so the second host is used.
            int i = (int)(cell.Index % _urls.Count);
            StringBuilder sb = new StringBuilder();
            // AbsoluteUri of a host-only Uri ends with a slash, so the zoom level can be appended
            // directly.
            sb.Append(_urls[i].AbsoluteUri);
            // The zoom in the path comes from snapping the cell's map scale to the nearest
            // configured client scale, so tiles follow the client scale list rather than the level
            // passed to GetTileCore.
            double scale = HCalculator.GetScale(cell.BoundingBox, this.MapOptions.MapUnit, this.TileSize.Width, this.TileSize.Height);
            int snapedLevel = HCalculator.GetSnapedZoomLevel(scale, this.MapOptions.ClientScales);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}", snapedLevel);
            sb.AppendFormat(CultureInfo.InvariantCulture, "/{0}", cell.Column);
            sb.AppendFormat(CultureInfo.InvariantCulture, "/{0}.png", cell.Row);
            Uri uri = new Uri(sb.ToString());
            return uri;
        }

        #endregion
    }
}
