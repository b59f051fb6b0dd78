/*
 * Draws point placements clustered by screen-sized grid cells. Each DrawCore rebuilds _grids to
 * cover the target extent and assigns every placement to the cell containing it. It then fills
 * _innerPlacements with what will be shown. Cells with fewer placements than the smallest
 * class-break minimum keep their placements individually. Any other cell becomes one HGraphic at
 * its centroid, labelled with the count and styled by the matching break. Clicking a cluster zooms
 * in one level and keeps it at the same screen point.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HClusterPlacementOverlay : HPlacementOverlay
    {
        private const string _Count = "COUNT";

        /// <summary>
        /// Keyed by "col_row" ids and rebuilt on every draw.
        /// </summary>
        private HKeyedCollection<HClusterGrid> _grids;

        /// <summary>
        /// The objects actually added to the container: original placements from small cells plus
        /// cluster graphics.
        /// </summary>
        private HKeyedCollection<HPlacement> _innerPlacements;

        private HClassBreakSymbol _symbol;
        private HTextSymbol _textSymbol;

        private Size _clusterGridSize;

        public HClusterPlacementOverlay() : this(Guid.NewGuid().ToString()) { }
        public HClusterPlacementOverlay(string id) : base(id) 
        {
            _innerPlacements = new HKeyedCollection<HPlacement>();

            // Measured in screen pixels; DivideInterestAreaByGrids converts it to map units using
            // the current resolution.
            this.ClusterGridSize = new Size(50, 50);
            _symbol = new HClassBreakSymbol();
            _textSymbol = new HTextSymbol();
        }

        public Size ClusterGridSize
        {
            get
            {
                return _clusterGridSize;
            }
            set
            {
                _clusterGridSize = value;
            }
        }

        public HTextSymbol TextSymbol
        {
            get
            {
                return _textSymbol;
            }
        }

        /// <summary>
        /// These class breaks do two jobs: they choose each cluster's symbol, and their smallest
        /// minimum sets the clustering threshold.
        /// </summary>
        public Collection<HClassBreakSymbolItem> SymbolItems
        {
            get
            {
                return _symbol.SymbolItems;
            }
        }

        protected override void DrawCore(HRectangle targetExtent)
        {
            HPrecondition.CheckArgumentNull(targetExtent, "teargetExtent");

            // Grids and clusters are recomputed from scratch each draw, so the container is
            // emptied and refilled with the new set.
            this.ResetPosition();

            this.DivideInterestAreaByGrids(targetExtent);

            this.PlacementContainer.Children.Clear();
            foreach (HPlacement placement in _innerPlacements)
            {
                this.PlacementContainer.Children.Add(placement);
                placement.ParentObject = this;
                placement.Redraw();
            }
        }

        private void DivideInterestAreaByGrids(HRectangle interestArea)
        {
            //-------------------------------------------------
            // 目的：根据需要显示的范围，以及网格大小，进行分割
            //-------------------------------------------------
            double resolution = this.MapOptions.Resolution;
            // For example, 50 pixels at a resolution of 2 map units per pixel gives cells 100 map
            // units wide.
            double gridWidth = this.ClusterGridSize.Width * resolution;
            double gridHeight = this.ClusterGridSize.Height * resolution;
            HRectangle maxExtent = HCalculator.GetMaxExtent(this.MapOptions.MapUnit);

            // Columns count rightward from the left of the maximum extent. Example: left -180,
            // area left -30, width 100 gives floor(150/100) = 1; area right 95 gives
            // floor(275/100) = 2, so columns 1 to 2. Rows count downward from the top because map
            // y grows upward.
            long colBegin = Convert.ToInt64(Math.Floor((interestArea.Left - maxExtent.Left) / gridWidth));
            long colEnd = Convert.ToInt64(Math.Floor((interestArea.Right - maxExtent.Left) / gridWidth));
            long rowBegin = Convert.ToInt64(Math.Floor((maxExtent.Top - interestArea.Top) / gridHeight));
            long rowEnd = Convert.ToInt64(Math.Floor((maxExtent.Top - interestArea.Bottom) / gridHeight));

            // Edge cells that only partly overlap the area are included, so placements near the
            // border still find a cell.
            _grids = this.CreateGrids(colBegin, colEnd, rowBegin, rowEnd, gridWidth, gridHeight, maxExtent);

            // Must run after CreateGrids. A placement whose cell was not created is assigned
            // nowhere and is not shown in this draw.
            this.CountPlacementsInEachGrid(gridWidth, gridHeight, maxExtent);

            // 如下逻辑：小于minCount的，不合并；大于minCount的，合并。
            int minCount = this.GetMinCount();
            this.CreateInnerPlacementsByGrids(minCount);
        }

        private void CreateInnerPlacementsByGrids(int minCount) 
        {
            //------------------------------------
            // 目的：将遍历网格，然后生成相应的Placement
            //------------------------------------
            _innerPlacements.Clear();

            int count;
            HPointSymbol symbol;
            HGraphic graphic;
            foreach (HClusterGrid grid in _grids)
            {
                // Empty cells fall through here and add nothing.
                if (grid.Placements.Count < minCount) 
                {
                    // 小于minCount的直接追加到显示列中。
                    foreach (HPlacement placement in grid.Placements) 
                    {
                        _innerPlacements.Add(placement);
                    }
                    continue;
                }
                if (grid.Placements.Count >= minCount)
                {
                    count = grid.Placements.Count;

                    symbol = null;
                    // 大于minCount的合并追加到显示列中。
                    foreach (HClassBreakSymbolItem item in this.SymbolItems)
                    {
                        // Each break covers a half-open range. A break from 2 to 10 matches counts
                        // 2 through 9, and 10 needs the next break. If no break matches with a
                        // point symbol, the cell's placements are not shown at all.
                        if (count >= item.MinimumValue && count < item.MaximumValue && item.Symbol is HPointSymbol)
                        {
                            symbol = (HPointSymbol)item.Symbol;
                            break;
                        }
                    }
                    if (symbol != null)
                    {
                        // The cluster graphic reuses the grid id as its key.
                        graphic = new HGraphic(grid.Centroid, symbol, grid.Id);
                        // 设置聚合显示的数目
                        graphic.Text = count.ToString(CultureInfo.InvariantCulture);
                        // 鼠标点击事件
                        graphic.Cursor = Cursors.Hand;
                        graphic.MouseLeftButtonDown += this.Placement_MouseLeftButtonDown;

                        this._textSymbol.ApplyTextSymbol(graphic);

                        _innerPlacements.Add(graphic);
                    }
                }
            } // ~~foreach
        }

        /// <summary>
        /// Zooms one level in around the clicked cluster. It shifts the new center so the cluster
        /// stays at the pixel where it was clicked. The event is marked handled even at the last
        /// level, so the click does not reach parent elements.
        /// </summary>
        private void Placement_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            HGraphic placement = (HGraphic)sender;
            int levelIndex = MapOptions.ZoomLevel;
            double offsetX, offsetY;
            double newScale;
            double newResolution;
            double center_x, center_y;
            HRectangle newExtent;

            if (levelIndex < MapOptions.ClientScales.Count - 1)
            {
                HPoint point = HCalculator.GetScreenCoordinate(MapOptions.ViewportExtent, placement.Position.X, placement.Position.Y, MapOptions.ActualWidth, MapOptions.ActualHeight);
                // Pixel offset from the cluster to the viewport center.
                offsetX = MapOptions.ActualWidth * 0.5 - point.X;
                offsetY = MapOptions.ActualHeight * 0.5 - point.Y;

                levelIndex++;
                newScale = MapOptions.ClientScales[levelIndex];
                newResolution = HCalculator.ConvertToResolution(newScale, MapOptions.MapUnit);

                // The offset is scaled by the new resolution. Y is subtracted because screen y
                // runs down while map y runs up. Example: a cluster 100 pixels left of center at
                // resolution 0.5 puts the new center 50 map units right of it.
                center_x = placement.Position.X + offsetX * newResolution;
                center_y = placement.Position.Y - offsetY * newResolution;
                newExtent = HCalculator.GetBoundingBox(new HPoint(center_x, center_y), newScale, MapOptions.MapUnit, MapOptions.ActualWidth, MapOptions.ActualHeight);
                MapOptions.ParentMap.Refresh(newExtent);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Uses the same floor formulas as DivideInterestAreaByGrids, so a placement's computed id
        /// matches the id of the grid cell that covers it.
        /// </summary>
        private void CountPlacementsInEachGrid(double gridWidth, double gridHeight, HRectangle maxExtent)
        {
            //--------------------------------------------
            // 目的：遍历各个Placement，让其附属于相应的网格
            //--------------------------------------------
            long column;
            long row;
            string gridId;
            foreach (HPlacement placement in this.Placements)
            {
                column = Convert.ToInt64(Math.Floor((placement.Position.X - maxExtent.Left) / gridWidth));
                row = Convert.ToInt64(Math.Floor((maxExtent.Top - placement.Position.Y) / gridHeight));
                gridId = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", column, row);
                if (_grids.Contains(gridId))
                {
                    _grids[gridId].Placements.Add(placement);
                }
            }
        }

        /// <summary>
        /// With no symbol items this returns int.MaxValue, so no cell reaches the threshold and
        /// every placement in a created cell is shown singly.
        /// </summary>
        private int GetMinCount()
        {
            //--------------------------------------------------------
            // 目的：获取断点值中最小的那个
            //--------------------------------------------------------
            int min = int.MaxValue;
            foreach (HClassBreakSymbolItem item in this.SymbolItems)
            {
                min = Math.Min(min, (int)item.MinimumValue);
            }
            return min;
        }

        /// <summary>
        /// Both ranges are inclusive, giving (rowEnd - rowBegin + 1) × (colEnd - colBegin + 1)
        /// cells. HRectangle receives left, top, right, bottom. For example, column 1 with width
        /// 100 and left -180 spans -80 to 20.
        /// </summary>
        private HKeyedCollection<HClusterGrid> CreateGrids(long colBegin, long colEnd, long rowBegin, long rowEnd, double gridWidth, double gridHeight, HRectangle maxExtent)
        {
            HKeyedCollection<HClusterGrid> result = new HKeyedCollection<HClusterGrid>();
            for (long row = rowBegin; row <= rowEnd; row++)
            {
                for (long col = colBegin; col <= colEnd; col++)
                {
                    double minX = (double)(maxExtent.Left + col * gridWidth);
                    double maxY = (double)(maxExtent.Top - row * gridHeight);
                    double maxX = (double)(minX + gridWidth);
                    double minY = (double)(maxY - gridHeight);
                    string gridId = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", col, row);
                    HRectangle area = new HRectangle(minX, maxY, maxX, minY);
                    result.Add(new HClusterGrid(gridId, area));
                }
            }
            return result;
        }
    }
}
