using System;
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 地图工具源
    /// </summary>
    public abstract class HTool : Control, IRequireId
    {
        private MapViewer _parentMap;
        private Grid _layoutContainer;
        private HMouseHandler _handler;
        private string _id;

        #region Ctor

        /// <summary>
        /// 构造函数
        /// </summary>
        protected HTool()
            : this(new MapViewer())
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="viewer"></param>
        protected HTool(MapViewer viewer)
            : this(viewer, Guid.NewGuid().ToString())
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="viewer"></param>
        /// <param name="id"></param>
        protected HTool(MapViewer viewer, string id)
        {
            HPrecondition.CheckArgumentNull(viewer, "viewer");
            HPrecondition.CheckArgumentNullOrEmpty(id, "id");

            _parentMap = viewer;
            Id = id;
            IsEnabledChanged += (o, e) =>
            {
                bool newIEValue = (bool)e.NewValue;
                Visibility = newIEValue ? Visibility.Visible : Visibility.Collapsed;
                IsEnabledChangedCore(newIEValue);
            };
        }

        #endregion

        public void Init(Grid layout)
        {
            if (_layoutContainer == null)
            {
                InitCore(layout);
                _layoutContainer = layout;
            }
        }

        protected abstract void InitCore(Grid layout);

        public void Redraw()
        {
            RedrawCore();
        }

        protected virtual void RedrawCore()
        { }

        #region Destory

        /// <summary>
        /// 从容器控件删除
        /// </summary>
        /// <param name="e"></param>
        internal void Destory(Grid e)
        {
            DestroyCore(e);
        }

        /// <summary>
        /// 从容器控件删除
        /// </summary>
        /// <param name="parent"></param>
        protected virtual void DestroyCore(Grid parent)
        {
            if (parent.Children.Contains(this))
            {
                parent.Children.Remove(this);
            }
        }

        #endregion

        #region Parent

        /// <summary>
        /// 父级地图控件
        /// </summary>
        public MapViewer ParentMap
        {
            get { return _parentMap; }
            set { _parentMap = value; }
        }

        /// <summary>
        /// layout容器
        /// </summary>
        public Grid LayoutContainer
        {
            get { return _layoutContainer; }
        }

        #endregion

        #region IsEnabled

        /// <summary>
        /// 是否开启
        /// </summary>
        protected virtual void IsEnabledChangedCore(bool newValue)
        { }

        #endregion

        #region Id

        /// <summary>
        /// 工具唯一标识
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion

        #region Mouse Handler

        /// <summary>
        /// 地图鼠标事件的处理
        /// </summary>
        public HMouseHandler MouseHandler
        {
            get { return _handler; }
            set
            {
                HPrecondition.CheckArgumentNull(ParentMap, "MapViewer");

                _handler = value;

                if (value != null)
                {
                    _handler.ParentTool = this;
                }
            }
        }

        #endregion

        #region IsAutoRefresh

        public virtual bool IsAutoRefresh
        {
            get { return true; }
        }

        #endregion
    }
}
