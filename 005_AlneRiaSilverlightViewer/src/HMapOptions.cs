using System.Collections.ObjectModel;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 地图状态类
    /// </summary>
    public class HMapOptions
    {
        private Collection<double> _clientScales;
        private HGeographyUnit _mapUnit;
        private HRectangle _viewportExtent;
        private double _actualWidth;
        private double _actualHeight;
        private MapViewer _parentMap;

        /// <summary>
        /// 地图状态类构造函数
        /// </summary>
        public HMapOptions()
        {
            _clientScales = new Collection<double>();
        }

        public HGeographyUnit MapUnit
        {
            get { return _mapUnit; }
            set { _mapUnit = value; }
        }

        public HRectangle ViewportExtent
        {
            get { return _viewportExtent; }
            set { _viewportExtent = value; }
        }

        public double ActualWidth
        {
            get { return _actualWidth; }
            set { _actualWidth = value; }
        }

        public double ActualHeight
        {
            get { return _actualHeight; }
            set { _actualHeight = value; }
        }

        public MapViewer ParentMap
        {
            get { return _parentMap; }
            set { _parentMap = value; }
        }

        public double Resolution
        {
            get { return HCalculator.GetResolution(ViewportExtent, ActualWidth, ActualHeight); }
        }

        public double Scale
        {
            get { return HCalculator.ConvertToScale(this.Resolution, MapUnit); }
        }

        public int ZoomLevel
        {
            get { return HCalculator.GetSnapedZoomLevel(this.Scale, this.ClientScales); }
        }

        public Collection<double> ClientScales
        {
            get { return _clientScales; }
        }
    }
}
