using System.Collections.ObjectModel;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 默认地图工具
    /// </summary>
    public class HDefaultTools : HTool
    {
        private HKeyedCollection<HTool> _inners;

        private HLogoTool _logo;
        private HScaleLineTool _scaleLine;
        private HNavigationTool _navigation;
        private HCoordinateTool _coordinate;
        private HPanZoomBarTool _panzoom;

        #region Ctor

        /// <summary>
        /// 构造函数
        /// </summary>
        protected HDefaultTools()
            : this(new MapViewer())
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="viewer"></param>
        public HDefaultTools(MapViewer viewer)
            : base(viewer, "DefaultTools")
        {
            Logo = new HLogoTool(viewer);
            ScaleLine = new HScaleLineTool(viewer);
            Coordinate = new HCoordinateTool(viewer);
            Navigation = new HNavigationTool(viewer);
            PanZoomBar = new HPanZoomBarTool(viewer);

            _inners = new HKeyedCollection<HTool>();
            _inners.Add(Logo);
            _inners.Add(ScaleLine);
            _inners.Add(Coordinate);
            _inners.Add(Navigation);
            _inners.Add(PanZoomBar);

            Logo.IsEnabled = true;
            ScaleLine.IsEnabled = false;
            Coordinate.IsEnabled = false;
            Navigation.IsEnabled = true;
            PanZoomBar.IsEnabled = true;
        }

        #endregion

        #region Init

        protected override void InitCore(Grid layout)
        {
            foreach (var tool in _inners)
            {
                tool.Init(layout);
            }
        }

        protected override void RedrawCore()
        {
            foreach (var tool in Inners)
            {
                if (tool.IsAutoRefresh)
                {
                    tool.Redraw();
                }
            }
        }

        #endregion

        #region Logo

        public HLogoTool Logo
        {
            get { return _logo; }
            set { _logo = value; }
        }

        #endregion

        #region ScaleLine

        public HScaleLineTool ScaleLine
        {
            get { return _scaleLine; }
            set { _scaleLine = value; }
        }

        #endregion

        #region Navigation

        public HNavigationTool Navigation
        {
            get { return _navigation; }
            set { _navigation = value; }
        }

        #endregion

        #region Coordinate

        public HCoordinateTool Coordinate
        {
            get { return _coordinate; }
            set { _coordinate = value; }
        }

        #endregion

        #region Zoom

        public HPanZoomBarTool PanZoomBar
        {
            get { return _panzoom; }
            set { _panzoom = value; }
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

        #region Inner

        internal Collection<HTool> Inners
        {
            get { return _inners; }
        }

        #endregion
    }
}
