/*
 * Map tile whose image comes from a web URI. DrawCore builds a BitmapImage from Uri and assigns it
 * to Source, and CloneCore copies the URI together with the tile's position and drawing
 * properties.
 */
using System;


namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 表示请求网站瓦片的对象。
    /// </summary>
    public class HUriTile : HTile
    {
        private Uri uri;


        /// <summary>
        /// 初始化 AlneRia.SilverlightViewer.HUriTile 类的新实例。
        /// </summary>
        public HUriTile()
            : this(null)
        {
        }


        /// <summary>
        /// 初始化 AlneRia.SilverlightViewer.HUriTile 类的新实例。
        /// </summary>
        /// <param name="uri">网站的 URI（统一资源标识符）。</param>
        public HUriTile(Uri uri)
        {
            this.uri = uri;
        }


        #region 属性

        /// <summary>
        /// 获取或设置网站的 URI（统一资源标识符）。
        /// </summary>
        public Uri Uri
        {
            get { return this.uri; }
            set { this.uri = value; }
        }

        #endregion


        #region 受保护的方法

        /// <summary>
        /// 开始绘制的回调函数。
        /// </summary>
        /// <remarks>
        /// 派生类覆盖此方法并在此方法中引发绘制完成事件。
        /// </remarks>
        protected override void DrawCore()
        {
            // With a null Uri, as the parameterless constructor leaves it, drawing leaves Source
            // untouched; set Uri before drawing.
            if (this.Uri != null)
            {
                var img = new System.Windows.Media.Imaging.BitmapImage();
                img.UriSource = this.Uri;

                // Loading is left to the BitmapImage through its UriSource; this method only
                // assigns the image.
                this.Source = img;
            }
        }


        /// <summary>
        /// 根据当前实例，创建一个副本。
        /// </summary>
        /// <returns>返回当前实例的副本。</returns>
        protected override HTile CloneCore()
        {
            // The clone receives this tile's current Source along with its URI, level, row, column
            // and drawing extent.
            HUriTile uriTile = new HUriTile(this.Uri)
            {
                DrawingUnit = this.DrawingUnit,
                DrawingExtent = this.DrawingExtent,
                DrawingLevelIndex = this.DrawingLevelIndex,
                RowIndex = this.RowIndex,
                ColumnIndex = this.ColumnIndex,
                Source = this.Source,
            };
            return uriTile;
        }

        #endregion
    }
}
