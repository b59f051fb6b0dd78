using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// The base of the tiles: a control that shows its image (Source) under its Content, and raises TileImageOpened
    /// once the image has opened.
    /// </summary>
    public abstract class HTile : ContentControl, IDisposable
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            "Source", typeof(ImageSource), typeof(HTile), new PropertyMetadata(null, OnSourceChanged));

        private HRectangle drawingExtent;
        private HGeographyUnit drawingUnit;
        private int drawingLevelIndex;
        private int rowIndex;
        private int columnIndex;

        protected HTile()
        {
            this.DefaultStyleKey = typeof(HTile);
        }

        public event RoutedEventHandler TileImageOpened;

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public HRectangle DrawingExtent
        {
            get { return this.drawingExtent; }
            set { this.drawingExtent = value; }
        }

        public HGeographyUnit DrawingUnit
        {
            get { return this.drawingUnit; }
            set { this.drawingUnit = value; }
        }

        public int DrawingLevelIndex
        {
            get { return this.drawingLevelIndex; }
            set { this.drawingLevelIndex = value; }
        }

        public int RowIndex
        {
            get { return this.rowIndex; }
            set { this.rowIndex = value; }
        }

        public int ColumnIndex
        {
            get { return this.columnIndex; }
            set { this.columnIndex = value; }
        }

        public void Draw()
        {
            this.DrawCore();
        }

        public HTile Clone()
        {
            return this.CloneCore();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected abstract void DrawCore();

        protected abstract HTile CloneCore();

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Source = null;
            }
        }

        protected virtual void OnImageOpened(RoutedEventArgs e)
        {
            RoutedEventHandler handler = this.TileImageOpened;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        // A downloaded image raises TileImageOpened when it has opened; a drawn one is raised by its tile (HDataTile).
        private static void OnSourceChanged(DependencyObject context, DependencyPropertyChangedEventArgs args)
        {
            HTile tile = (HTile)context;
            BitmapImage oldImage = args.OldValue as BitmapImage;
            if (oldImage != null)
            {
                oldImage.ImageOpened -= tile.OnBitmapImageOpened;
            }
            BitmapImage newImage = args.NewValue as BitmapImage;
            if (newImage != null)
            {
                newImage.ImageOpened += tile.OnBitmapImageOpened;
            }
        }

        private void OnBitmapImageOpened(object sender, RoutedEventArgs e)
        {
            this.OnImageOpened(e);
        }
    }
}
