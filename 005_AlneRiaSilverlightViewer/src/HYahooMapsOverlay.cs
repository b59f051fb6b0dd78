/*
 * Supplies tiles for the grid overlay from request URIs built from each cell's centre point, the
 * tile size and a zoom value. GetTileCore gives each tile the cell's row, column, level and
 * extent, plus the URI from MergeTileUri. MergeTileUri inverse-projects the cell's centroid and
 * derives the zoom from the cell's snapped scale, and AppId is inserted into every URI.
 */
using System;
using System.Globalization;
using System.Windows;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
	public class HYahooMapsOverlay : HGridOverlay
	{
		private const string yahooMapUrlTemplate = "http://tiles.example/api/yahoomaps.ashx?action=getbitmapurl&appid={0}&latitude={1}&longitude={2}&image_type=png&image_height={3}&image_width={4}&zoom={5}&output=xml";
		private const string defaultAppId = "YOUR_YAHOO_APP_ID";

		private HMercatorProjection projection;
		private string appId;

		public HYahooMapsOverlay()
			: this(Guid.NewGuid().ToString())
		{
		}

		public HYahooMapsOverlay(string id)
			: base(id)
		{
			this.AppId = defaultAppId;
			this.projection = new HMercatorProjection();
		}

		public string AppId
		{
			get
			{
				return this.appId;
			}
			set
			{
				this.appId = value;
			}
		}

		/// <summary>
		/// Builds one digit per level, from the highest bit down, as '0' + row bit + 2 × column
		/// bit. Row 3, column 1, level 2 gives '1' then '3', so "13"; a level of 0 or less gives an
		/// empty string.
		/// </summary>
		private string Merge(int row, int column, int level)
		{
			System.Text.StringBuilder quadKey = new System.Text.StringBuilder();
			for (int i = level; i > 0; i--)
			{
				char digit = '0';
				int mask = 1 << (i - 1);

				if ((row & mask) != 0)
				{
					digit++;
				}

				if ((column & mask) != 0)
				{
					digit++;
					digit++;
				}

				quadKey.Append(digit);
			}

			return quadKey.ToString();
		}

		protected override HTile GetTileCore(HCell cell, int level)
		{
			Uri uri = this.MergeTileUri(cell);

			HYahooMapsTile tile =
				new HYahooMapsTile
				{
					RowIndex = (int)cell.Row,
					ColumnIndex = (int)cell.Column,
					DrawingLevelIndex = level,
					DrawingExtent = cell.BoundingBox,
					Uri = uri
				};

			return tile;
		}

		protected virtual Uri MergeTileUri(HCell cell)
		{
			// The projected centroid's Y fills the template's latitude slot and X fills its
			// longitude slot.
			HPoint centerPoint = this.projection.InverseProjection(cell.BoundingBox.Centroid);
			// The scale comes from the cell's own extent drawn at TileSize, then is snapped
			// against ClientScales.
			double scale = HCalculator.GetScale(cell.BoundingBox, this.MapOptions.MapUnit, this.TileSize.Width, this.TileSize.Height);
			int snappedLevel = HCalculator.GetSnapedZoomLevel(scale, (this.MapOptions.ClientScales));

			// The zoom value runs in the opposite direction to the snapped level: level 3 gives 9,
			// and level 12 gives 0.
			int zoomLevel = 12 - snappedLevel;
			// Invariant culture keeps decimal points in the coordinates whatever the current
			// culture.
			string uriString = string.Format(CultureInfo.InvariantCulture, yahooMapUrlTemplate, this.AppId, centerPoint.Y, centerPoint.X, (int)this.TileSize.Height, (int)this.TileSize.Width, zoomLevel);

			return new Uri(uriString);
		}
	}
}
