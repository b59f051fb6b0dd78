/*
 * Shows an overview map aligned to the bottom left of the viewer's layout. Its overlays are drawn
 * at a zoom level three steps below the main map's snapped level, and a rectangle marks where the
 * main map's viewport lies. Redraws come from RedrawCore and, while the tool is enabled, from each
 * viewport-extent change of the parent map. Dragging the rectangle moves it on the canvas, and
 * releasing the left button over the canvas pans the main map to the world point under the
 * rectangle's centre. The world extent from the last draw is kept and reused to turn canvas pixels
 * back into world coordinates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 表示小地图工具。
    /// </summary>
    public class HMinimapTool : HTool
    {
        /// <summary>
        /// Pixel size of the minimap surface, used both to compute its world extent and to map
        /// canvas points back to world coordinates.
        /// </summary>
        private const double defaultWidth = 200d;
        private const double defaultHeight = 160d;
        /// <summary>
        /// Number of zoom levels subtracted from the main map's snapped level before the minimap
        /// scale is picked.
        /// </summary>
        private const int snapZoomOffset = 3;

        private HKeyedCollection<HOverlay> overlays;
        private Canvas minimapCanvas;
        private Rectangle box;
        /// <summary>
        /// World extent drawn by the last DrawMinimapCanvas call; CalculateWorldPoint reads it, so
        /// a draw must have happened first.
        /// </summary>
        private HRectangle minimapExtent;
        /// <summary>
        /// True from a press on the box until the next left-button release on the canvas.
        /// </summary>
        private bool dragging;
        /// <summary>
        /// Canvas position at the previous drag step, so each move shifts the box by the pointer's
        /// change since then.
        /// </summary>
        private Point lastPosition;

        #region 构造函数

        /// <summary>
        /// 初始化HMinimapTool类的新实例。
        /// </summary>
        public HMinimapTool() : this(new MapViewer(), Guid.NewGuid().ToString()) { }

        /// <summary>
        /// 初始化HMinimapTool类的新实例。
        /// </summary>
        /// <param name="parentViewer">父级地图。</param>
        public HMinimapTool(MapViewer parentViewer) : this(parentViewer, Guid.NewGuid().ToString()) { }

        /// <summary>
        /// 初始化HMinimapTool类的新实例。
        /// </summary>
        /// <param name="parentViewer">父级地图。</param>
        /// <param name="id">工具标识。</param>
        public HMinimapTool(MapViewer parentViewer, string id) : base(parentViewer, id)
        {
            base.DefaultStyleKey = typeof(HMinimapTool);

            this.overlays = new HKeyedCollection<HOverlay>();
            // Removing or clearing overlays also takes their elements off the minimap canvas;
            // adding is handled by the next draw.
            this.overlays.RemovingItem += this.RemoveOverlay;
            this.overlays.ClearingItems += this.ClearOverlays;

            base.HorizontalAlignment = HorizontalAlignment.Left;
            base.VerticalAlignment = VerticalAlignment.Bottom;
            // A z-index of 1000 places the minimap above siblings that have a lower z-index.
            base.SetValue(Canvas.ZIndexProperty, 1000);
        }

        #endregion

        #region TemplateBindling

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The control template must supply a Canvas named MinimapCanvas and a Rectangle named
            // Box; the casts and event hookups below depend on both.
            this.minimapCanvas = (Canvas)this.GetTemplateChild("MinimapCanvas");
            this.minimapCanvas.MouseMove += this.MinimapCanvas_MouseMove;
            this.minimapCanvas.MouseLeftButtonUp += this.MinimapCanvas_MouseLeftButtonUp;

            this.box = (Rectangle)this.GetTemplateChild("Box");
            this.box.MouseLeftButtonDown += this.Box_MouseLeftButtonDown;
        }

        #endregion

        private void Box_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.dragging = true;
            // Positions are taken relative to the canvas so they match the box's Canvas.Left and
            // Canvas.Top values.
            this.lastPosition = e.GetPosition(this.minimapCanvas);
        }

        private void MinimapCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Runs on any left-button release over the canvas and passes the world point under the
            // box's centre to PanByWorldCoordinate.
            this.dragging = false;

            // 居中地图。
            double left = (double)this.box.GetValue(Canvas.LeftProperty);
            double top = (double)this.box.GetValue(Canvas.TopProperty);
            Point newPoint = new Point(left + this.box.Width * 0.5, top + this.box.Height * 0.5);
            this.ParentMap.PanByWorldCoordinate(this.CalculateWorldPoint(newPoint));
        }

        private void MinimapCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.dragging)
            {
                Point newPosition = e.GetPosition(this.minimapCanvas);
                double deltaX = newPosition.X - this.lastPosition.X;
                double deltaY = newPosition.Y - this.lastPosition.Y;

                double left = (double)this.box.GetValue(Canvas.LeftProperty);
                double top = (double)this.box.GetValue(Canvas.TopProperty);
                this.box.SetValue(Canvas.LeftProperty, left + deltaX);
                this.box.SetValue(Canvas.TopProperty, top + deltaY);
                this.lastPosition = newPosition;
            }
        }

        protected override void InitCore(Grid layout)
        {
            // The check keeps repeated initialisation from adding the tool to the layout twice.
            if (!layout.Children.Contains(this))
            {
                layout.Children.Add(this);
            }
        }

        protected override void IsEnabledChangedCore(bool newValue)
        {
            base.IsEnabledChangedCore(newValue);

            // The extent handler is attached only while enabled, so the minimap follows the main
            // map only then.
            if (newValue)
            {
                this.ParentMap.ViewportExtentChanged += HViewer_ViewportExtentChanged;
            }
            else
            {
                this.ParentMap.ViewportExtentChanged -= HViewer_ViewportExtentChanged;
            }
        }

        private void HViewer_ViewportExtentChanged(object sender, HViewportExtentChangedEventArgs e)
        {
            if (this.minimapCanvas != null)
            {
                Point center = e.NewExtent.ParsePoint();
                this.DrawMinimapCanvas(this.ParentMap.CurrentScale, center);
            }
        }

        protected override void RedrawCore()
        {
            if (this.minimapCanvas != null)
            {
                this.DrawMinimapCanvas(this.ParentMap.CurrentScale, this.ParentMap.Center);
            }
            else
            {
                // Before the template is applied the canvas is null, so drawing is queued on the
                // dispatcher and tried once more; if the canvas is still missing then, nothing is
                // drawn.
                this.Dispatcher.BeginInvoke(new Action<object>((m) =>
                {
                    if (this.minimapCanvas != null)
                    {
                        this.DrawMinimapCanvas(this.ParentMap.CurrentScale, this.ParentMap.Center);
                    }
                }), this);
            }
        }

        public override bool IsAutoRefresh
        {
            get { return true; }
        }

        /// <summary>
        /// The first parameter is used as a map scale: callers pass the parent map's CurrentScale,
        /// and its snapped zoom level picks the minimap's own scale.
        /// </summary>
        private void DrawMinimapCanvas(double center, Point point)
        {
            HRectangle viewportExtent = this.ParentMap.ViewportExtent;

            // calc extent
            int zoomLevel = this.ParentMap.GetSnapedZoomLevel(center);
            zoomLevel -= snapZoomOffset;
            // For example, a snapped level of 5 gives minimap level 2, while level 1 would give -2
            // and is clamped to 0, the first entry of ClientScales.
            zoomLevel = zoomLevel < 0 ? 0 : zoomLevel;
            double scale = this.ParentMap.ClientScales[zoomLevel];

            double resolution = HCalculator.ConvertToResolution(scale, this.ParentMap.MapUnit);
            this.minimapExtent = HCalculator.GetBoundingBox(point.ParseHPoint(), scale, this.ParentMap.MapUnit, HMinimapTool.defaultWidth, HMinimapTool.defaultHeight);
            HMapOptions mapOptions = this.CreateMapOptions();

            // draw overlays
            foreach (var item in this.Overlays)
            {
                // An overlay's element is attached to the canvas on its first draw; later draws
                // reuse it.
                if (!this.minimapCanvas.Children.Contains(item.Element))
                {
                    this.minimapCanvas.Children.Add(item.Element);
                }

                item.Init(mapOptions);
                item.Draw(this.minimapExtent);
            }

            // calc position & draw box
            double left = ((viewportExtent.Left - this.minimapExtent.Left) / resolution);
            double top = ((this.minimapExtent.Top - viewportExtent.Top) / resolution);
            double width = (viewportExtent.Width / resolution);
            double height = (viewportExtent.Height / resolution);
            this.box.SetValue(Canvas.LeftProperty, left);
            this.box.SetValue(Canvas.TopProperty, top);
            this.box.Width = width;
            this.box.Height = height;
        }

        private void ClearOverlays(object sender, EventArgs e)
        {
            if (this.minimapCanvas != null)
            {
                foreach (var item in this.Overlays)
                {
                    if (this.minimapCanvas.Children.Contains(item.Element))
                    {
                        this.minimapCanvas.Children.Remove(item.Element);
                    }
                }
            }
        }

        private void RemoveOverlay(object sender, HRemovingItemEventArgs e)
        {
            HOverlay overlay = (HOverlay)e.Item;
            if (this.minimapCanvas != null && this.minimapCanvas.Children.Contains(overlay.Element))
            {
                this.minimapCanvas.Children.Remove(overlay.Element);
            }
        }

        private Point CalculateWorldPoint(Point screenPoint)
        {
            // Inverse of the box placement: canvas X grows from the minimap's left edge and canvas
            // Y grows downward from its top, each scaled by the resolution of the stored extent
            // over the 200 by 160 surface.
            double resolution = HCalculator.GetResolution(this.minimapExtent, HMinimapTool.defaultWidth, HMinimapTool.defaultHeight);

            double wolrdX = this.minimapExtent.Left + screenPoint.X * resolution;
            double worldY = this.minimapExtent.Top - screenPoint.Y * resolution;

            return new Point(wolrdX, worldY);
        }

        private HMapOptions CreateMapOptions()
        {
            HMapOptions options = new HMapOptions()
            {
                ActualWidth = HMinimapTool.defaultWidth,
                ActualHeight = HMinimapTool.defaultHeight,
                MapUnit = this.ParentMap.MapUnit,
                ViewportExtent = (HRectangle)this.ParentMap.ViewportExtent.CloneDeep(),
                ParentMap = this.ParentMap
            };

            options.ClientScales.Clear();

            foreach (double scale in this.ParentMap.ClientScales)
            {
                double clientScale = (double)scale;
                options.ClientScales.Add(clientScale);
            }

            return options;
        }

        /// <summary>
        /// 获取叠加层集合。
        /// </summary>
        public HKeyedCollection<HOverlay> Overlays
        {
            get
            {
                return this.overlays;
            }
        }
    }
}
