/*
 * Draws a templated balloon anchored at a world position on the map. OnApplyTemplate fetches the
 * named template parts, hooks the close button, flags the panel as changed and redraws. RedrawCore
 * then picks the side the balloon opens toward, using JudgeRelatedPosition with the viewport. It
 * lays out the background, content, close button and arrow triangle around the anchor, turns the
 * world position into canvas pixels and starts the animation. Clicking close removes the popup
 * from its parent's placements, refreshes the parent and raises Closed. RelatedPosition raises
 * RelatedPositionChanged only when its value actually changes.
 */
namespace AlneRia.SilverlightViewer
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using AlneRia.Core;

    /// <summary>
    /// 地图上的弹出框（气泡）。
    /// </summary>
    public class HPopup : HPlacement, IRequireId
    {
        #region 常量定义

        // 气泡小三角的宽度。
        private const double TriangleWidth = 40;

        // 气泡小三角的高度。
        private const double TriangleHeight = 30;

        // 气泡小三角与边缘的最小空间距离。
        private const double MarginToRadius = TriangleHeight - 10;

        #endregion

        #region 字段

        /// <summary>
        /// Panel部分发生了变化。
        /// </summary>
        private bool _panelChanged;

        /// <summary>
        /// 容纳气泡的Border对象。
        /// </summary>
        private Border _popupBackground;

        /// <summary>
        /// 气泡小三角。
        /// </summary>
        private Polyline _popupArrow;

        /// <summary>
        /// 气泡内容容器。
        /// </summary>
        private ContentControl _popupContent;

        /// <summary>
        /// 气泡动画。
        /// </summary>
        private Storyboard _storyboard;

        /// <summary>
        /// 关闭按钮。
        /// </summary>
        private Button _closeButton;

        /// <summary>
        /// 气泡相对位置。
        /// </summary>
        private HPopupRelatedPosition _relatedPosition;

        #endregion

        #region 构造函数

        /// <summary>
        /// Every overload ends in the (worldX, worldY, id) constructor; overloads without an id get
        /// a new GUID string, and those without a position start at (0, 0).
        /// </summary>
        public HPopup()
            : this(new Point())
        {
        }

        public HPopup(Point position)
            : this(position.X, position.Y)
        {
        }

        public HPopup(HPoint position)
            : this(position.X, position.Y)
        {
        }

        public HPopup(double worldX, double worldY)
            : this(worldX, worldY, Guid.NewGuid().ToString())
        {
        }

        public HPopup(string id)
            : this(new Point(), id)
        {
        }

        public HPopup(Point position, string id)
            : this(position.X, position.Y, id)
        {
        }

        public HPopup(HPoint position, string id)
            : this(position.X, position.Y, id)
        {
        }

        public HPopup(double worldX, double worldY, string id)
            : base(id)
        {
            // The style key ties the control to the HPopup template, which must supply the
            // PopupBackground, PopupArrow, PopupContent, Storyboard and CloseButton parts used
            // below.
            this.DefaultStyleKey = typeof(HPopup);
            this.Position = new Point(worldX, worldY);
            this.Width = 400;
            this.Height = 200;
            this.Background = new SolidColorBrush(Colors.White);
        }

        #endregion

        #region CloseButtonVisibility属性

        /// <summary>
        /// CloseButtonVisibility依赖属性。
        /// </summary>
        public static readonly DependencyProperty CloseButtonVisibilityProperty = DependencyProperty.Register("CloseButtonVisibility", typeof(Visibility), typeof(HPopup), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 关闭按钮的可视属性。
        /// </summary>
        public Visibility CloseButtonVisibility
        {
            get
            {
                return (Visibility)base.GetValue(CloseButtonVisibilityProperty);
            }

            set
            {
                base.SetValue(CloseButtonVisibilityProperty, value);
            }
        }

        #endregion

        #region RelatedPosition属性

        /// <summary>
        /// 获取或设置气泡与其锚点的相对位置。
        /// </summary>

        public HPopupRelatedPosition RelatedPosition
        {
            get
            {
                return this._relatedPosition;
            }

            set
            {
                if (value != this._relatedPosition)
                {
                    // The event args are built before assignment so they carry both the old and
                    // the new value.
                    HRelatedPositionChangedEventArgs e = new HRelatedPositionChangedEventArgs(this._relatedPosition, value);
                    this._relatedPosition = value;
                    this.OnRelatedPositionChanged(e);
                }
            }
        }

        #endregion

        #region RelatedPositionChanged事件

        /// <summary>
        /// 气泡相对位置发生改变。
        /// </summary>
        public event EventHandler<HRelatedPositionChangedEventArgs> RelatedPositionChanged;

        #endregion

        #region Closed事件

        /// <summary>
        /// 关闭按钮被点击了。
        /// </summary>
        public event EventHandler Closed;

        #endregion

        #region 方法

        /// <summary>
        /// 准备模板。
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Each part is cast to its expected type; the close button is used at once and the
            // other parts in RedrawCore, so the template must provide all of them.
            this._popupBackground = (Border)this.GetTemplateChild("PopupBackground");
            this._popupArrow = (Polyline)this.GetTemplateChild("PopupArrow");
            this._popupContent = (ContentControl)this.GetTemplateChild("PopupContent");
            this._storyboard = (Storyboard)this.GetTemplateChild("Storyboard");
            this._closeButton = (Button)this.GetTemplateChild("CloseButton");
            this._closeButton.Click += new RoutedEventHandler(this.OnCloseButtonClick);
            // Forces RedrawCore to recompute the layout against the freshly fetched parts.
            this._panelChanged = true;
            this.Redraw();
        }

        /// <summary>
        /// 关闭按钮点击事件。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件数据。</param>
        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            // ParentObject must be set; the popup leaves the parent's placements and the parent
            // refreshes before Closed is raised with the click's args.
            this.ParentObject.Placements.Remove(this);
            this.ParentObject.Refresh();
            this.OnClosed(e);
        }

        /// <summary>
        /// 引发Closed事件。
        /// </summary>
        /// <param name="e">事件数据。</param>
        protected virtual void OnClosed(RoutedEventArgs e)
        {
             // Copying the delegate first means a handler removed between the check and the call
             // cannot cause a null invocation.
             EventHandler handler = this.Closed;
             if (handler != null)
             {
                 handler(this, e);
             }
         }

        /// <summary>
        /// 引发RelatedPositionChanged事件。
        /// </summary>
        /// <param name="e">事件数据。</param>
        protected virtual void OnRelatedPositionChanged(HRelatedPositionChangedEventArgs e)
        {
            EventHandler<HRelatedPositionChangedEventArgs> handler = this.RelatedPositionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 核心重绘方法。
        /// </summary>
        protected override void RedrawCore()
        {
            base.RedrawCore();

            if (this._panelChanged)
            {
                // The placement side is decided before the offsets below, which all depend on it.
                this.RelatedPosition = JudgeRelatedPosition(this.Position, this.ParentObject.MapOptions.ViewportExtent);
                // Offsets are relative to the anchor at (0, 0), which is also the arrow tip
                // (second point). Example with the default 400 x 200 size and LowerLeft: left =
                // -200 + 40 = -160 and top = -200 - 30 = -230. The balloon then spans x -160..240
                // and y -230..-30 above the anchor, and the arrow base runs from (20, -30) to (60,
                // -30).
                double left = 0 - (this.Width / 2) + TriangleWidth;
                double top = 0 - this.Height - TriangleHeight;
                Point triangleFirstPoint = new Point();
                Point triangleSecondPoint = new Point(0, 0);
                Point triangleThridPoint = new Point();
                if (this.RelatedPosition == HPopupRelatedPosition.LowerLeft)
                {
                    left = 0 - (this.Width / 2) + TriangleWidth;
                    top = 0 - this.Height - TriangleHeight;
                    triangleFirstPoint = new Point(TriangleWidth / 2, -TriangleHeight);
                    triangleThridPoint = new Point((TriangleWidth / 2) * 3, -TriangleHeight);
                }

                if (this.RelatedPosition == HPopupRelatedPosition.UpperLeft)
                {
                    left = 0 - (this.Width / 2) + TriangleWidth;
                    // Upper cases put the balloon below the anchor, starting 30 px down, so the
                    // arrow base sits on its top edge.
                    top = TriangleHeight;
                    triangleFirstPoint = new Point(TriangleWidth / 2, TriangleHeight);
                    triangleThridPoint = new Point((TriangleWidth / 2) * 3, TriangleHeight);
                }

                if (this.RelatedPosition == HPopupRelatedPosition.LowerRight)
                {
                    // Right cases shift the balloon left: -200 - 40 = -240, so it spans x
                    // -240..160 and the arrow base runs from (-60, ±30) to (-20, ±30).
                    left = 0 - (this.Width / 2) - TriangleWidth;
                    top = 0 - this.Height - TriangleHeight;
                    triangleFirstPoint = new Point(-(TriangleWidth / 2) * 3, -TriangleHeight);
                    triangleThridPoint = new Point(-TriangleWidth / 2, -TriangleHeight);
                }

                if (this.RelatedPosition == HPopupRelatedPosition.UpperRight)
                {
                    top = TriangleHeight;
                    left = 0 - (this.Width / 2) - TriangleWidth;
                    triangleFirstPoint = new Point(-(TriangleWidth / 2) * 3, TriangleHeight);
                    triangleThridPoint = new Point(-TriangleWidth / 2, TriangleHeight);
                }

                this._popupBackground.Margin = this._popupContent.Margin = new Thickness(left, top, 0, 0);
                // Places the close button 24 px in from the balloon's right edge and 4 px below
                // its top. In the LowerLeft example this is (216, -226).
                this._closeButton.Margin = new Thickness(left + this.Width - 24, top + 4, 0, 0);

                // The arrow is rebuilt from scratch, so redraws never stack extra points.
                this._popupArrow.Points.Clear();
                this._popupArrow.Points.Add(triangleFirstPoint);
                this._popupArrow.Points.Add(triangleSecondPoint);
                this._popupArrow.Points.Add(triangleThridPoint);

                // Turns the world anchor into canvas pixels. Y is measured down from the viewport
                // top because world Y grows upward. Example: viewport left 0 and top 100,
                // resolution 0.5, position (10, 80) gives canvas (20, 40).
                double resolution = HCalculator.GetResolution(this.ParentObject.MapOptions.ViewportExtent, this.ParentObject.MapOptions.ActualWidth, this.ParentObject.MapOptions.ActualHeight);
                double canvasX = (this.Position.X - this.ParentObject.MapOptions.ViewportExtent.Left) / resolution;
                double canvasY = (this.ParentObject.MapOptions.ViewportExtent.Top - this.Position.Y) / resolution;
                this.SetValue(Canvas.LeftProperty, canvasX);
                this.SetValue(Canvas.TopProperty, canvasY);
                // The animation restarts each time the layout is recomputed.
                this._storyboard.Begin();
            }
        }

        /// <summary>
        /// 度量元素的期望大小。
        /// </summary>
        /// <param name="availableSize">已算计过的可用大小。</param>
        /// <returns>元素的期望大小。</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size returndSize = base.MeasureOverride(availableSize);
            return returndSize;
        }

        /// <summary>
        /// 判断锚点相对气泡的位置。
        /// </summary>
        /// <param name="position">锚点位置。</param>
        /// <param name="viewportExtent">当前viewport的范围。</param>
        /// <returns>相对位置。</returns>
        private static HPopupRelatedPosition JudgeRelatedPosition(Point position, HRectangle viewportExtent)
        {
            // The four branches below cover every true/false combination, so this default is
            // always replaced.
            HPopupRelatedPosition relatedPosition = HPopupRelatedPosition.UpperRight;
            bool top = false;
            bool right = false;
            // Right means more room to the right: the anchor is nearer the left edge. The strict <
            // sends a horizontally centred anchor to the left.
            if (position.X - viewportExtent.Left < viewportExtent.Right - position.X)
            {
                right = true;
            }

            // Top means more room above. Because of <=, a vertically centred anchor opens upward.
            // Example: bottom 0, top 100, Y 30 gives 30 <= 70, so top is true.
            if (position.Y - viewportExtent.Bottom <= viewportExtent.Top - position.Y)
            {
                top = true;
            }

            // The name gives where the anchor sits on the balloon: opening up and to the right
            // puts the anchor at the balloon's lower left.
            if (top == true && right != false)
            {
                relatedPosition = HPopupRelatedPosition.LowerLeft;
            }
            else if (top == false && right == false)
            {
                relatedPosition = HPopupRelatedPosition.UpperRight;
            }
            else if (top == false && right != false)
            {
                relatedPosition = HPopupRelatedPosition.UpperLeft;
            }
            else if (top == true && right == false)
            {
                relatedPosition = HPopupRelatedPosition.LowerRight;
            }

            return relatedPosition;
        }

        #endregion
    }
}
