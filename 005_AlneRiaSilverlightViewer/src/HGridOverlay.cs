/*
 * Draws a map layer from fixed-size image tiles on two stacked canvases, and keeps earlier imagery
 * visible while new tiles load. Each DrawCore call first moves the tiles on the lower stretch
 * canvas to the new extent. DrawTiles then compares the previous and new map scale. When the scale
 * is unchanged, it keeps and repositions tiles still near the view and requests only the missing
 * cells. Otherwise it copies the old tiles, resized, onto the stretch canvas, adds tiles from
 * coarser client scales there, clears the drawing canvas and requests every cell. New tiles start
 * invisible and fade in when their image opens, which also drives the DownloadProgress percentage,
 * and subclasses supply each cell's tile through GetTileCore.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Resources;
using System.Xml.Linq;
using System.Globalization;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
	// 2011.02.13 - Bing과 Google처럼 그리드 Zoom 개념이 있는 Overlay에 대한 Base Class.
	public abstract class HGridOverlay : HOverlay
	{
		/// <summary>
		/// Holds the tiles for the current extent; z-index 2 places it above stretchCanvas.
		/// </summary>
		private Canvas drawingCanvas;
		/// <summary>
		/// Holds resized copies of earlier tiles and coarser-scale tiles, shown behind the drawing
		/// canvas while new tiles load; TransformTile moves them on every draw.
		/// </summary>
		private Canvas stretchCanvas;
		/// <summary>
		/// True only while RefreshCore runs base.RefreshCore, so tiles kept by DrawTiles in that
		/// window are dimmed and passed to RefreshTileCore.
		/// </summary>
		private bool isRefresh;
		private Size tileSize;

		// 2011.02.13 - Bing같은 경우에는 Download 진행상황을 표시해야 한다.
		public event EventHandler<HDownloadProgressEventArgs> DownloadProgress;

		protected HGridOverlay()
			: this(Guid.NewGuid().ToString())
		{
		}

		protected HGridOverlay(string id)
			: base(id)
		{
			// The default is 256 by 256 pixels; CreatePreviousTiles also uses the width squared
			// (65536 for this default) as the limit on a coarse tile's pixel size.
			this.TileSize = new Size(256, 256);

			// 2014.11.04 - Tile을 Draw할 때 Easing 용도로 사용하는 Canvas.
			this.stretchCanvas = new Canvas();
			this.stretchCanvas.SetValue(Canvas.ZIndexProperty, 1);
			this.Element.Children.Add(this.stretchCanvas);

			// 2014.11.04 - Tile을 Draw하기 위해 사용되는 Canvas.
			this.drawingCanvas = new Canvas();
			this.drawingCanvas.SetValue(Canvas.ZIndexProperty, 2);
			this.Element.Children.Add(this.drawingCanvas);
		}

		public Size TileSize
		{
			get { return this.tileSize; }
			set { this.tileSize = value; }
		}

		// 2011.02.14 - Crop과 Easing효과를 제거하기 위한 작업.
		public bool IsStretchEffectDisabled
		{
			get { return this.StretchCanvas.Visibility == Visibility.Collapsed; }
			// Hiding the stretch canvas hides the resized old tiles and the coarse tiles; they are
			// still created and moved on each draw.
			set { this.StretchCanvas.Visibility = value ? Visibility.Collapsed : Visibility.Visible; }
		}

		protected Canvas DrawingCanvas
		{
			get
			{
				return this.drawingCanvas;
			}
		}

		protected Canvas StretchCanvas
		{
			get
			{
				return this.stretchCanvas;
			}
		}

		// 2014.09.05 - 재로딩시 Fade In 되어야 할 타일에 대한 여부를 판단하기 위해 Refresh 여부 변수 추가.
		protected override void RefreshCore()
		{
			isRefresh = true;

			base.RefreshCore();

			isRefresh = false;
		}

		protected override void DrawCore(HRectangle targetExtent)
		{
			// 2014.11.18 - Overlay 맵 상에서 zoom 시 텍스트 찌그러짐 현상 개선을 위해 StretchCanvas 타일 위치 처리 함수 호출.
			TransformTile(targetExtent);

			// 2014.09.05 - 재로딩시 이전 flash 타일 삭제 및 타일 fade in 효과 처리를 위한 함수.
			DrawTiles(targetExtent);
		}

		// 2014.09.04 - 재로딩시 이전 flash 타일 삭제 및 타일 fade in 효과 처리를 위한 함수.
		private void DrawTiles(HRectangle extent)
		{
			// Keys are level_row_column built from each tile's own level, so a kept tile matches a
			// new cell only at the same zoom level; a later tile with the same key replaces an
			// earlier one here.
			Dictionary<string, HTile> drawingCanvasTiles = GetTilesFromCanvas(this.drawingCanvas);

			// NaN when PreviousExtent is null.
			double previousResolution = GetPreviousResolution();
			double downloadScreenResolution = HCalculator.GetResolution(extent, this.MapOptions.ActualWidth, this.MapOptions.ActualHeight);
			Collection<HCell> cellCollection = CalculateCells(extent);

			double drawingMapScale = HCalculator.ConvertToScale(previousResolution, this.MapOptions.MapUnit);
			double downloadMapScale = HCalculator.ConvertToScale(downloadScreenResolution, this.MapOptions.MapUnit);

			// True means the two scales differ by less than one unit, i.e. the map was panned; the
			// else branch handles a scale change.
			if (ContainsScaleDiff(drawingMapScale, downloadMapScale))
			{
				int downloadZoomLevel = HCalculator.GetSnapedZoomLevel(downloadMapScale, MapOptions.ClientScales);
				Dictionary<string, HCell> cellsFromCollection = GetCellsFromCollection(cellCollection, downloadZoomLevel);

				// Tile size in map units at the new resolution, e.g. 256 px × 10 units per px =
				// 2560 units; this is the margin used to decide which tiles to drop.
				double tileWidth = this.TileSize.Width * downloadScreenResolution;
				double tileHeight = this.TileSize.Height * downloadScreenResolution;

				foreach (string key in drawingCanvasTiles.Keys)
				{
					HTile drawingTile = drawingCanvasTiles[key];
					HRectangle drawingTileExtent = drawingTile.DrawingExtent;

					if (null != drawingTileExtent)
					{
						// Tiles lying more than one tile beyond any edge of the view are detached,
						// unhooked and disposed; the others stay and are moved.
						if (IsOverTileNotContains(drawingTileExtent, extent, tileWidth, tileHeight))
						{
							if (this.drawingCanvas.Children.Contains(drawingTile))
							{
								this.drawingCanvas.Children.Remove(drawingTile);
								drawingTile.TileImageOpened -= tile_FilppedBitmapOpened;
								drawingTile.TileImageOpened -= tile_DownloadBitmapOpened;
								drawingTile.Dispose();
							}
							drawingTile = null;
						}
						else
						{
							// Pixel offset from the view's top-left, scaled by the tile's own
							// extent: a tile Left of 1000, view Left of 0 and tile Width of 2560
							// units at 256 px gives round(1000/2560*256) = 100. Map Y grows
							// upward, so top is extent.Top minus the tile's Top.
							double left = Math.Round((drawingTileExtent.Left - extent.Left) / drawingTileExtent.Width * this.TileSize.Width);
							double top = Math.Round((extent.Top - drawingTileExtent.Top) / drawingTileExtent.Height * this.TileSize.Height);

							drawingTile.SetValue(Canvas.LeftProperty, left);
							drawingTile.SetValue(Canvas.TopProperty, top);

							if (isRefresh)
							{
								RefreshTile(drawingTile);
							}

							// The kept tile already covers this cell, so the cell is removed and
							// CreateNewTiles does not request it again.
							if (cellsFromCollection.ContainsKey(key))
							{
								cellCollection.Remove(cellsFromCollection[key]);
							}
						}
					}
				}

				CreateNewTiles(extent, cellCollection);
			}
			else
			{
				// The old tiles must be cloned onto the stretch canvas before RemoveTiles disposes
				// them.
				CreatePreviousTiles(extent);
				RemoveTiles(this.drawingCanvas);
				CreateNewTiles(extent, cellCollection);
			}
		}

		private void RefreshTile(HTile tile)
		{
			// Uses the same dimmed value as tile_FilppedBitmapOpened, so OnDownloadProgress counts
			// the tile as loaded; the base RefreshTileCore does nothing further.
			tile.Opacity = 0.1;

			RefreshTileCore(tile);
		}

		protected virtual void RefreshTileCore(HTile tile)
		{
		}

		private Collection<HCell> CalculateCells(HRectangle extent)
		{
			return this.CalculateCellsCore(extent);
		}

		/// <summary>
		/// Lays out cells from the extent's resolution and the tile size; override this to change
		/// the grid.
		/// </summary>
		protected virtual Collection<HCell> CalculateCellsCore(HRectangle targetExtent)
		{
			double resolution = AlneRia.Core.HCalculator.GetResolution(targetExtent, this.MapOptions.ActualWidth, this.MapOptions.ActualHeight);
			return AlneRia.Core.HCalculator.GetCells(resolution, targetExtent, this.MapOptions.MapUnit, this.TileSize.Width, this.TileSize.Height);
		}

		// 2014.09.05 - 타일이 진행중인 경우 프로그래스바 컨트롤 갱신을 위한 함수.
		protected virtual void OnDownloadProgress(HDownloadProgressEventArgs args)
		{
			// Progress is computed only when a handler is attached.
			if (this.DownloadProgress != null)
			{
				int totalCount = 0;
				int fadeinTileCount = 0;
				// Every child must be an HTile, or the cast throws.
				foreach (HTile tile in this.drawingCanvas.Children)
				{
					totalCount++;
					if (tile.Opacity != 0)
					{
						fadeinTileCount++;
					}
				}

				if (totalCount == 0)
				{
					args.Progress = 0;
				}
				else
				{
					// Percentage of drawing-canvas tiles whose opacity is no longer 0, truncated
					// by integer division: 3 of 8 gives 37. An empty canvas reports 0.
					args.Progress = (fadeinTileCount * 100) / totalCount;
				}

				this.DownloadProgress(this, args);
			}
		}

		protected HTile GetTile(HCell cell, int level)
		{
			return this.GetTileCore(cell, level);
		}

		protected abstract HTile GetTileCore(HCell cell, int level);

		// 2014.09.05 - 재로딩시 fade in 되는 페이드인 타일에 페이딩 효과를 주기 위한 메소드 오버로딩.
		private static void TileFadeInAnimation(HTile tile)
		{
			// The storyboard is not kept. With no From value, the animation runs from the current
			// opacity (0.1 when called from tile_FilppedBitmapOpened) to 1 over 500 ms.
			Storyboard storyboard = new Storyboard();
			DoubleAnimation doubleAnimation = new DoubleAnimation();
			Storyboard.SetTarget(doubleAnimation, tile);
			Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("Opacity"));
			doubleAnimation.To = 1;
			doubleAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(500));
			storyboard.Children.Add(doubleAnimation);
			storyboard.Begin();
		}

		// 2014.09.04 - 재로딩시 flash 타일을 다운로드 및 드로잉하는 메소드.
		private void CreateNewTiles(HRectangle extent, Collection<HCell> cells)
		{
			// 2014.11.26 - 작업중인 타일 갯수를 주는 함수 오버로딩.
			OnDownloadProgress(new HDownloadProgressEventArgs());

			// Cells that lie wholly outside the map unit's maximum extent are skipped, so no tile
			// is requested for them.
			HRectangle maxExtent = HCalculator.GetMaxExtent(this.MapOptions.MapUnit);
			double scale = HCalculator.GetScale(extent, this.MapOptions.MapUnit, this.MapOptions.ActualWidth, this.MapOptions.ActualHeight);
			// One zoom level is snapped from the view's scale against ClientScales, and every tile
			// in this call uses it.
			int level = HCalculator.GetSnapedZoomLevel(scale, this.MapOptions.ClientScales);

			for (int i = 0; i < cells.Count; i++)
			{
				HCell cell = cells[i];

				if (!maxExtent.IsDisjointed(cell.BoundingBox))
				{
					HTile tile = this.GetTile(cell, level);
					tile.Width = this.TileSize.Width;
					tile.Height = this.TileSize.Height;
					// Opacity 0 marks the tile as pending. When its image opens,
					// tile_DownloadBitmapOpened dims it to 0.1, starts the fade and reports
					// progress.
					tile.TileImageOpened += tile_DownloadBitmapOpened;
					tile.Opacity = 0;
					tile.Draw();

					// Uses the same rounded pixel placement as kept tiles in DrawTiles.
					double left = Math.Round((cell.BoundingBox.Left - extent.Left) / cell.BoundingBox.Width * this.TileSize.Width);
					double top = Math.Round((extent.Top - cell.BoundingBox.Top) / cell.BoundingBox.Height * this.TileSize.Height);

					tile.SetValue(Canvas.LeftProperty, left);
					tile.SetValue(Canvas.TopProperty, top);

					this.drawingCanvas.Children.Add(tile);
				}
			}
		}

		// 2014.09.05 - 재로딩시 flash 타일 삭제 및 fade in 효과 처리를 위한 함수.
		private Dictionary<string, HCell> GetCellsFromCollection(Collection<HCell> cells, int level)
		{
			Dictionary<string, HCell> dic = new Dictionary<string, HCell>();

			foreach (HCell cell in cells)
			{
				string key = CreateTileKey(level, cell.Row, cell.Column);

				// Add throws if two cells share the same row and column.
				dic.Add(key, cell);
			}

			return dic;
		}

		// 2014.09.04 - 재로딩시 flash 타일 삭제 및 fade in 효과 처리를 위한 함수.
		private static bool IsOverTileNotContains(HRectangle drawingTileExtent, HRectangle downloadedTileExtent, double tileWidth, double tileHeight)
		{
			// Returns true when the drawn tile lies more than one tile beyond the view on any
			// side. With tileWidth 2560 and a view Left of 10000, a tile at Left 7000 is dropped
			// (3000 > 2560) and one at 8000 is kept. Checks stop at the first matching side.
			bool isOver = false;

			// 2014.09.05 - 지도 이동 위치가 타일 width보다 클 때 좌상단 타일 삭제.
			if ((downloadedTileExtent.Left - drawingTileExtent.Left) > tileWidth)
			{
				isOver = true;
			}
			// 2014.09.04 - 지도 이동 위치가 타일 height보다 클 때 상단 타일 삭제.
			else if ((drawingTileExtent.Top - downloadedTileExtent.Top) > tileHeight)
			{
				isOver = true;
			}
			// 2014.09.05 - 지도 이동 위치가 타일 width보다 클 때 우하단 타일 삭제.
			else if ((drawingTileExtent.Right - downloadedTileExtent.Right) > tileWidth)
			{
				isOver = true;
			}
			// 2014.09.05 - 지도 이동 위치가 타일 height보다 클 때 하단 타일 삭제.
			else if ((downloadedTileExtent.Bottom - drawingTileExtent.Bottom) > tileHeight)
			{
				isOver = true;
			}

			return isOver;
		}

		private double GetPreviousResolution()
		{
			double resolution = double.NaN;

			if (this.PreviousExtent != null)
			{
				resolution = AlneRia.Core.HCalculator.GetResolution(this.PreviousExtent, this.MapOptions.ActualWidth, this.MapOptions.ActualHeight);
			}

			return resolution;
		}

		private Dictionary<string, HTile> GetTilesFromCanvas(Canvas canvas)
		{
			Dictionary<string, HTile> dic = new Dictionary<string, HTile>();

			foreach (HTile tile in canvas.Children)
			{
				string key = CreateTileKey(tile.DrawingLevelIndex, tile.RowIndex, tile.ColumnIndex);
				dic[key] = tile;
			}

			return dic;
		}

		private void tile_DownloadBitmapOpened(object sender, RoutedEventArgs e)
		{
			// Download tiles get the same fade as coarse tiles and also report progress.
			tile_FilppedBitmapOpened(sender, e);

			// 2011.05.08 - Bing Map을 불러올 때의 프로그래스바 구현.
			OnDownloadProgress(new HDownloadProgressEventArgs());
		}

		private void tile_FilppedBitmapOpened(object sender, RoutedEventArgs e)
		{
			HTile tile = (HTile)sender;
			// Raising the opacity from 0 takes the tile out of the pending count in
			// OnDownloadProgress before the fade brings it to 1.
			tile.Opacity = 0.1;

			TileFadeInAnimation(tile);
		}

		private static bool ContainsScaleDiff(double drawingMapScale, double downloadMapScale)
		{
			bool isContains = false;

			// Scales within one unit count as equal; a NaN argument makes this comparison false,
			// so the scale-change path runs.
			if (Math.Abs(drawingMapScale - downloadMapScale) < 1)
			{
				isContains = true;
			}

			return isContains;
		}

		private void CreatePreviousTiles(HRectangle extent)
		{
			// Clears the previous round of clones and coarse tiles, unhooking and disposing each
			// one.
			this.RemoveTiles(this.stretchCanvas);

			double screenScale = HCalculator.GetScale(extent, this.MapOptions.MapUnit, this.MapOptions.ActualWidth, this.MapOptions.ActualHeight);
			double screenResolution = HCalculator.GetResolution(extent, this.MapOptions.ActualWidth, this.MapOptions.ActualHeight);

			// Largest scale among the drawn tiles. It stays at double.MinValue when no tile has an
			// extent, which blocks every coarse level in the loop below.
			double maxScale = double.MinValue;

			foreach (HTile drawingTile in this.drawingCanvas.Children)
			{
				if (null != drawingTile.DrawingExtent)
				{
					double scaleOfTile = AlneRia.Core.HCalculator.GetScale(drawingTile.DrawingExtent, this.MapOptions.MapUnit, drawingTile.Width, drawingTile.Height);

					// Resizes the old tile to the new resolution: a 2560-unit tile at 5 units per
					// px becomes 512 px wide.
					double width = drawingTile.DrawingExtent.Width / screenResolution;
					double height = drawingTile.DrawingExtent.Height / screenResolution;
					double left = (drawingTile.DrawingExtent.Left - extent.Left) / screenResolution;
					double top = (extent.Top - drawingTile.DrawingExtent.Top) / screenResolution;

					maxScale = Math.Max(scaleOfTile, maxScale);

					// Clones only tiles whose right edge lies past the view's left edge and whose
					// bottom lies below the view's top.
					if (-width < left && -height < top)
					{
						HTile clonedPreviousTile = drawingTile.Clone();
						clonedPreviousTile.Width = width;
						clonedPreviousTile.Height = height;
						clonedPreviousTile.SetValue(Canvas.LeftProperty, left);
						clonedPreviousTile.SetValue(Canvas.TopProperty, top);
						// Z-index 1 inside the stretch canvas keeps the clones beneath the coarse
						// tiles, which get 100.
						clonedPreviousTile.SetValue(Canvas.ZIndexProperty, 1);

						this.stretchCanvas.Children.Add(clonedPreviousTile);
					}
				}
			}

			int clientScaleIndex = 0;
			double maxTileCount = Math.Pow(TileSize.Width, 2);

			// The do-while reads ClientScales[0] before checking Count, so ClientScales must have
			// at least one entry.
			do
			{
				double clientScale = MapOptions.ClientScales[clientScaleIndex];
				// Sets the coarse tile's size in current pixels: a client scale of 20000 over a
				// screen scale of 5000 stretches a 256 px tile to 1024 px.
				double tileWidth = Math.Ceiling(clientScale * this.TileSize.Width / screenScale);
				double tileHeight = Math.Ceiling(clientScale * this.TileSize.Height / screenScale);

				// Uses only scales coarser than the view and finer than the coarsest old tile,
				// within the size limit; each qualifying level adds a full grid of cells for the
				// extent.
				if (!(clientScale > screenScale && clientScale < maxScale && tileWidth < maxTileCount && tileHeight < maxTileCount))
				{
					clientScaleIndex++;
					continue;
				}

				// 2011.02.09 - 큰 Zoom 레벨에서도 캐시를 이용할 수 있는 Grid 셀 생성.
				double r = HCalculator.ConvertToResolution(clientScale, MapOptions.MapUnit);
				Collection<HCell> collection = HCalculator.GetCells(r, extent, MapOptions.MapUnit, TileSize.Width, TileSize.Height);

				// 2011.06.12 - 기존 Fore Tile에서 받아온 Zoom Level에 해당하는 캐시된 이미지들을 가져온다.
				foreach (HCell cell in collection)
				{
					// The client scale's list index is passed as the zoom level; these tiles fade
					// in on load but do not report progress.
					HTile previousTile = GetTile(cell, clientScaleIndex);
					previousTile.TileImageOpened += tile_FilppedBitmapOpened;
					previousTile.Width = tileWidth;
					previousTile.Height = tileHeight;
					previousTile.Opacity = 0d;
					previousTile.SetValue(Canvas.ZIndexProperty, 100);
					previousTile.Draw();

					double left = (previousTile.DrawingExtent.Left - extent.Left) / screenResolution;
					double top = (extent.Top - previousTile.DrawingExtent.Top) / screenResolution;

					previousTile.SetValue(Canvas.LeftProperty, left);
					previousTile.SetValue(Canvas.TopProperty, top);
					this.stretchCanvas.Children.Add(previousTile);
				}

				clientScaleIndex++;
			}
			while (clientScaleIndex < MapOptions.ClientScales.Count);
		}

		private void TransformTile(HRectangle extent)
		{
			foreach (HTile tile in this.stretchCanvas.Children)
			{
				if (null != tile.DrawingExtent)
				{
					// Inverse resolution, i.e. pixels per map unit from the tile's own extent and
					// size, so each tile keeps its size and only its position follows the new
					// extent.
					double screenResolution = 1 / HCalculator.GetResolution(tile.DrawingExtent, tile.Width, tile.Height);

					double left = (tile.DrawingExtent.Left - extent.Left) * screenResolution;
					double top = (extent.Top - tile.DrawingExtent.Top) * screenResolution;

					tile.SetValue(Canvas.LeftProperty, left);
					tile.SetValue(Canvas.TopProperty, top);
				}
			}
		}

		protected void RemoveTiles(Canvas canvas)
		{
			// Removes tiles from the front until the canvas is empty, unhooking both handlers
			// because either may be attached, then disposes each; a child that is not an HTile
			// makes the cast throw.
			while (canvas.Children.Count > 0)
			{
				HTile tile = (HTile)canvas.Children[0];
				tile.TileImageOpened -= tile_FilppedBitmapOpened;
				tile.TileImageOpened -= tile_DownloadBitmapOpened;
				canvas.Children.Remove(tile);
				tile.Dispose();
				tile = null;
			}
		}

		private static string CreateTileKey(int level, long row, long column)
		{
			// Invariant culture keeps keys independent of the current culture; level 3, row 5,
			// column 7 gives "3_5_7".
			return string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", level, row, column);
		}
	}
}
