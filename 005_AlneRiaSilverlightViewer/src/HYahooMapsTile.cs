/*
 * Loads a tile image in two steps: it downloads the text at Uri, then reads an image address out
 * of that text and sets it as the tile's Source. Clones copy the drawing fields and share the same
 * Source and Uri objects.
 */
using System;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Net;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 表示雅虎地图瓦片类
    /// </summary>
    public class HYahooMapsTile : HTile
    {
        /// <summary>
        /// 获取或设置雅虎地图的网页源地址
        /// </summary>
        public Uri Uri
        {
            get;
            set;
        }

        protected override void DrawCore()
        {
            WebClient doc = new WebClient();
            doc.DownloadStringCompleted += (sender, evt) =>
            {
                // On error or cancellation the handler returns, and the tile keeps its previous
                // Source.
                if (evt.Error != null || evt.Cancelled)
                {
                    return;
                }
                string result = evt.Result;
                // The image address is the text between the first "\">" and the first "</Result>";
                // if either is missing or they overlap or are out of order, nothing is loaded.
                int firstPosition = result.IndexOf("\">");
                int secondPosition = result.IndexOf("</Result>");
                if (firstPosition < 0 || secondPosition < firstPosition + 2)
                {
                    return;
                }
                // For example, with "\">" at index 20 and "</Result>" at 50, characters 22 to 49
                // are taken.
                string uriString = result.Substring(0, secondPosition).Substring(firstPosition + 2);
                Uri uri = new Uri(uriString, UriKind.Absolute);
                
                BitmapImage bitmapImage = new BitmapImage(uri);
                
                this.Source = bitmapImage;
            };
            doc.DownloadStringAsync(new Uri(this.Uri.AbsoluteUri, UriKind.Absolute));
        }

        protected override HTile CloneCore()
        {
            HYahooMapsTile tile = new HYahooMapsTile()
            {
                DrawingUnit = this.DrawingUnit,
                DrawingExtent = this.DrawingExtent,
                DrawingLevelIndex = this.DrawingLevelIndex,
                RowIndex = this.RowIndex,
                ColumnIndex = this.ColumnIndex,
                Source = this.Source,
                Uri = this.Uri
            };

            return tile;
        }
    }
}
