/*
 * Supplies ArcGIS Online map tiles for a grid overlay. GetTileCore and RefreshTileCore follow the
 * same path. ParseMapType strips "Labels" from MapType to get the base style, and MergeTileUri
 * turns that style into the tile's Uri. AddImageToTile then sets the label layer as the tile's
 * content for the two Labels types, or clears the content for any other type. MergeTileUri takes
 * its zoom level from the cell's own extent snapped to the client scales, not from the level it is
 * passed. The only state shared between calls is _mapType.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HArcGISMercatorOverlay : HGridOverlay
    {
        #region fields

        /// <summary>
        /// Filled by MergeTileUri in this order: service name, zoom level, cell row, cell column.
        /// </summary>
        const string _arcgisview = "http://services.arcgisonline.com/ArcGIS/rest/services/{0}/MapServer/tile/{1}/{2}/{3}";
        /// <summary>
        /// Used instead of the plain template when the style is ImageryLabels or TerrainLabels.
        /// </summary>
        const string _arcgisviewReference = "http://services.arcgisonline.com/ArcGIS/rest/services/Reference/{0}/MapServer/tile/{1}/{2}/{3}";

        private HArcGISMercatorMapType _mapType;

        #endregion

        #region constructor

        public HArcGISMercatorOverlay() : this(HArcGISMercatorMapType.Default, Guid.NewGuid().ToString()) { }

        public HArcGISMercatorOverlay(HArcGISMercatorMapType mapType) : this(mapType, Guid.NewGuid().ToString()) { }

        /// <summary>
        /// The other constructors pass a fresh Guid string as the id, so every overlay built
        /// without one gets a distinct id.
        /// </summary>
        public HArcGISMercatorOverlay(HArcGISMercatorMapType mapType, string id)
            : base(id)
        {
            this.MapType = mapType;
        }

        #endregion

        #region public property

        public HArcGISMercatorMapType MapType
        {
            get
            {
                return _mapType;
            }
            set
            {
                _mapType = value;
            }
        }

        #endregion

        /// <summary>
        /// The tile's Uri always shows the base style. For example, ImageryLabels is parsed to
        /// Imagery, which maps to World_Imagery. The label layer, if any, is added separately as
        /// the tile's Content.
        /// </summary>
        protected override HTile GetTileCore(HCell cell, int level)
        {
            HUriTile tile = new HUriTile()
            {
                RowIndex = (int)cell.Row,
                ColumnIndex = (int)cell.Column,
                DrawingLevelIndex = level,
                DrawingExtent = cell.BoundingBox,
            };

            HArcGISMercatorMapType mapType = ParseMapType();
            Uri uri = this.MergeTileUri(cell, mapType);
            tile.Uri = uri;

            this.AddImageToTile(cell, tile);

            return tile;
        }

        /// <summary>
        /// For the two Labels types, builds a second Uri from the unstripped type, which selects
        /// the Reference path and the label service. Any other type clears Content, so a refreshed
        /// tile drops a label image left from an earlier MapType.
        /// </summary>
        private void AddImageToTile(HCell cell, HUriTile tile)
        {
            //------------------------------------
            // 目的：为标记图中添加Image
            //------------------------------------
            if (this.MapType == HArcGISMercatorMapType.TerrainLabels || this.MapType == HArcGISMercatorMapType.ImageryLabels)
            {
                Uri uri = this.MergeTileUri(cell, this.MapType);
                Image image = new Image() { Source = new BitmapImage(uri) };
                tile.Content = image;
            }
            else
            {
                if (tile.Content != null)
                {
                    tile.Content = null;
                }
            }
        }
        /// <summary>
        /// Recomputes the Uri and label content of an existing tile, then redraws it. The cast
        /// requires the tile to be an HUriTile, which is what GetTileCore creates.
        /// </summary>
        protected override void RefreshTileCore(HTile tile)
        {
            base.RefreshTileCore(tile);

            HUriTile uriTile = (HUriTile)tile;
            HArcGISMercatorMapType mapType = this.ParseMapType();
            // MergeTileUri and AddImageToTile work on a cell, so one is rebuilt from the tile's
            // stored row, column and extent.
            HCell cell = new HCell(tile.RowIndex, tile.ColumnIndex, tile.DrawingExtent);

            uriTile.Uri = this.MergeTileUri(cell, mapType);

            this.AddImageToTile(cell, uriTile);

            uriTile.Draw();
        }

        /// <summary>
        /// Virtual, so a subclass can change how tile addresses are built.
        /// </summary>
        protected virtual Uri MergeTileUri(HCell cell, HArcGISMercatorMapType mapType)
        {
            string mapTypeValue = GetMapTypeValue(mapType);
            HRectangle extent = cell.BoundingBox;
            HGeographyUnit unit = MapOptions.MapUnit;
            // The level comes from the extent's scale at the tile's pixel size, snapped to the
            // nearest of MapOptions.ClientScales.
            double scale = HCalculator.GetScale(extent, unit, TileSize.Width, TileSize.Height);
            int levelIndex = HCalculator.GetSnapedZoomLevel(scale, MapOptions.ClientScales);
            string thisTileUri = _arcgisview;
            if (mapType == HArcGISMercatorMapType.ImageryLabels || mapType == HArcGISMercatorMapType.TerrainLabels)
            {
                thisTileUri = _arcgisviewReference;
            }

            // InvariantCulture keeps the level, row and column as plain digits whatever the user's
            // locale.
            string uriString = string.Format(CultureInfo.InvariantCulture, thisTileUri, mapTypeValue, levelIndex, cell.Row, cell.Column);
            Uri uri = new Uri(uriString);
            return uri;
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here. Every current Labels name leaves a valid base name
        /// (Imagery, Terrain), but a future member whose stripped name is not a member would make
        /// Parse throw.
        /// </summary>
        private HArcGISMercatorMapType ParseMapType()
        {
            //------------------------------------------------
            // 目的：去掉MapType名称中的Labels后缀，
            // 得到对应的底图类型。
            //------------------------------------------------
            return (HArcGISMercatorMapType)Enum.Parse(typeof(HArcGISMercatorMapType), this.MapType.ToString().Replace("Labels", ""), false);
        }

        private static string GetMapTypeValue(HArcGISMercatorMapType mapType)
        {
            // Default and Imagery have no case of their own and fall through to this initial
            // value.
            string result = "World_Imagery";
            switch (mapType)
            {
                case HArcGISMercatorMapType.ImageryLabels:
                    result = "World_Boundaries_and_Places";
                    break;
                case HArcGISMercatorMapType.Streets:
                    result = "World_Street_Map";
                    break;
                case HArcGISMercatorMapType.Topographic:
                    result = "World_Topo_Map";
                    break;
                case HArcGISMercatorMapType.USATopoMap:
                    result = "USA_Topo_Maps";
                    break;
                case HArcGISMercatorMapType.Terrain:
                    result = "World_Terrain_Base";
                    break;
                case HArcGISMercatorMapType.TerrainLabels:
                    result = "World_Reference_Overlay";
                    break;
            }
            return result;
        }
    }
}
