using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// Track地图工具
    /// </summary>
    public class HTrackTool : HTool
    {
        HMemoryFeatureOverlay _processOverlay;
        HMemoryFeatureOverlay _result;
        HMemoryFeatureOverlay _verticeOverlay;

        HTrackMode _trackMode;

        #region Ctor

        /// <summary>
        /// 构造函数
        /// </summary>
        protected HTrackTool()
            : this(new MapViewer())
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="viewer"></param>
        public HTrackTool(MapViewer viewer)
            : this(viewer, "TrackTool")
        {

        }

        //结果--红色的面
        private readonly HBrush _hollowBrush = new HSolidColorBrush(HColor.FromArgb(100, HColors.Red));
        private readonly HPen _hollowPen = new HPen(new HSolidColorBrush(HColor.FromArgb(255, HColors.Red)), 2);
        //顶点--白底黑线的圆点
        private readonly HBrush _hollowBrushVertex = new HSolidColorBrush(HColor.FromArgb(100, HColors.White));
        private readonly HPen _hollowPenVertex = new HPen(new HSolidColorBrush(HColor.FromArgb(255, HColors.Black)), 1);
        //过程--浅绿的面
        private readonly HBrush _hollowBrushProcess = new HSolidColorBrush(HColor.FromArgb(100, HColors.Green));
        private readonly HPen _hollowPenProcess = new HPen(new HSolidColorBrush(HColor.FromArgb(255, HColors.Green)), 2);

        private readonly Dictionary<HTrackMode, HTrackMouseHandler> _HashMouseHandler = new Dictionary<HTrackMode, HTrackMouseHandler>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="viewer"></param>
        public HTrackTool(MapViewer viewer, string id)
            : base(viewer, id)
        {
            _trackMode = HTrackMode.None;
            _HashMouseHandler.Add(HTrackMode.None, null);
            _HashMouseHandler.Add(HTrackMode.Point, new HPointTrackMouseHandler());
            _HashMouseHandler.Add(HTrackMode.LineString, new HLineTrackMouseHandler());
            _HashMouseHandler.Add(HTrackMode.Polygon, new HPolygonTrackMouseHandler());
            _HashMouseHandler.Add(HTrackMode.Rectangle, new HRectangleTrackMouseHandler());
            _HashMouseHandler.Add(HTrackMode.Square, new HSquareTrackMouseHandler());
            _HashMouseHandler.Add(HTrackMode.Ellipse, new HEllipseTrackMouseHandler());
            _HashMouseHandler.Add(HTrackMode.Circle, new HCircleTrackMouseHandler());

            //顶点层
            _verticeOverlay = new HMemoryFeatureOverlay();
            _verticeOverlay.SymbolLevels.Add(new HSymbolLevel(1, 1e9, getHollowPointSymbolVertex()));
            _verticeOverlay.SymbolLevels.Add(new HSymbolLevel(1, 1e9, getHollowLineSymbol()));
            _verticeOverlay.SymbolLevels.Add(new HSymbolLevel(1, 1e9, getHollowAreaSymbol()));
            _verticeOverlay.Element.SetValue(Canvas.ZIndexProperty, 1002);

            //叠加层(过程)
            _processOverlay = new HMemoryFeatureOverlay();
            _processOverlay.SymbolLevels.Add(new HSymbolLevel(1, 1e9, getHollowPointSymbolProcess()));
            _processOverlay.SymbolLevels.Add(new HSymbolLevel(1, 1e9, getHollowLineSymbolProcess()));
            _processOverlay.SymbolLevels.Add(new HSymbolLevel(1, 1e9, getHollowAreaSymbolProcess()));
            _processOverlay.Element.SetValue(Canvas.ZIndexProperty, 1001);

            //叠加次(结果)
            _result = new HMemoryFeatureOverlay();
            _result.SymbolLevels.Add(new HSymbolLevel(1, 1e9, getHollowPointSymbol()));
            _result.SymbolLevels.Add(new HSymbolLevel(1, 1e9, getHollowLineSymbol()));
            _result.SymbolLevels.Add(new HSymbolLevel(1, 1e9, getHollowAreaSymbol()));
            _result.Element.SetValue(Canvas.ZIndexProperty, 1000);
            _result.Element.Opacity = 0.8;
        }

        #endregion

        protected override void IsEnabledChangedCore(bool newValue)
        {
            base.IsEnabledChangedCore(newValue);

            if (!newValue)
            {
                this.TrackMode = HTrackMode.None;
            }
        }

        #region Init

        protected override void InitCore(Grid layout)
        {
        }

        protected override void RedrawCore()
        {
            base.RedrawCore();
            ParentMap.Refresh(_result);
            ParentMap.Refresh(_processOverlay);
            ParentMap.Refresh(_verticeOverlay);
        }
        #endregion

        #region getSymbol

        private HSimplePointSymbol getHollowPointSymbol()
        {
            return new HSimplePointSymbol(_hollowBrush, 15, _hollowPen);
        }
        private HSimplePointSymbol getHollowPointSymbolProcess()
        {
            return new HSimplePointSymbol(_hollowBrushProcess, 15, _hollowPenProcess);
        }

        private HAreaSymbol getHollowAreaSymbol()
        {
            return new HAreaSymbol(_hollowBrush, _hollowPen);
        }
        private HAreaSymbol getHollowAreaSymbolProcess()
        {
            return new HAreaSymbol(_hollowBrushProcess, _hollowPenProcess);
        }

        private HLineSymbol getHollowLineSymbol()
        {
            return new HLineSymbol(_hollowPen);
        }
        private HLineSymbol getHollowLineSymbolProcess()
        {
            return new HLineSymbol(_hollowPenProcess);
        }

        private HSimplePointSymbol getHollowPointSymbolVertex()
        {
            return new HSimplePointSymbol(_hollowBrushVertex, 15, _hollowPenVertex);
        }
        #endregion

        #region ProcessOverlay

        public HMemoryFeatureOverlay ProcessOverlay
        {
            get { return _processOverlay; }
        }
        #endregion

        #region ResultOverlay

        public HMemoryFeatureOverlay FeatureOverlay
        {
            get { return _result; }
        }
        #endregion

        #region VerticeOverlay

        public HMemoryFeatureOverlay VerticeOverlay
        {
            get { return _verticeOverlay; }
        }
        #endregion

        #region IsAutoRefresh

        /// <summary>
        /// 自动刷新
        /// </summary>
        public override bool IsAutoRefresh
        {
            get { return true; }
        }
        #endregion

        #region TrackMode
        public HTrackMode TrackMode
        {
            get { return _trackMode; }
            set
            {
                this._trackMode = value;
                if (_HashMouseHandler.ContainsKey(_trackMode))
                    this.MouseHandler = _HashMouseHandler[_trackMode];
            }
        }
        #endregion

        #region TrackFinished
        public event EventHandler<HTrackFinishedEventArgs> TrackFinished;

        internal void OnTrackFinished(HTrackFinishedEventArgs e)
        {
            EventHandler<HTrackFinishedEventArgs> handler = TrackFinished;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        #region Features
        public HKeyedCollection<HFeature> Features
        {
            get { return FeatureOverlay.InternalFeatures; }
        }
        #endregion
    }
}
