namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 工具栏鼠标
    /// </summary>
    public class HMouseHandler
    {
        private HTool _tool;

        /// <summary>
        /// 构造函数
        /// </summary>
        protected HMouseHandler()
        {
        }

        #region Redraw

        public void Redraw()
        {
            RedrawCore();
        }

        /// <summary>
        /// 刷新当前状态
        /// </summary>
        protected virtual void RedrawCore()
        {

        }

        #endregion

        /// <summary>
        /// Refreshes the overlays that the redraw mode names: the process, feature and vertice overlays, the feature
        /// overlay alone, or the process and vertice overlays.
        /// </summary>
        protected static void RefreshOverlays(HHandlerRedrawMode mode, HOverlay processOverlay, HOverlay featureOverlay, HOverlay verticeOverlay)
        {
            switch (mode)
            {
                case HHandlerRedrawMode.RedrawBoth:
                    processOverlay.Refresh();
                    featureOverlay.Refresh();
                    verticeOverlay.Refresh();
                    break;
                case HHandlerRedrawMode.RedrawHistoryOverlay:
                    featureOverlay.Refresh();
                    break;
                case HHandlerRedrawMode.RedrawTrackOverlay:
                    processOverlay.Refresh();
                    verticeOverlay.Refresh();
                    break;
                default:
                    break;
            }
        }

        #region Mouse Event

        #region MouseMove

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public HMouseToolResult ViewerMouseMove(HMouseToolEventArgs args)
        {
            return ViewerMouseMoveCore(args);
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected virtual HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args)
        {
            return new HMouseToolResult();
        }

        #endregion

        #region LeftButtonDown

        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public HMouseToolResult ViewerMouseLeftButtonDown(HMouseToolEventArgs args)
        {
            return ViewerMouseLeftButtonDownCore(args);
        }

        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected virtual HMouseToolResult ViewerMouseLeftButtonDownCore(HMouseToolEventArgs args)
        {
            return new HMouseToolResult();
        }

        #endregion

        #region LeftButtonUp

        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public HMouseToolResult ViewerMouseLeftButtonUp(HMouseToolEventArgs args)
        {
            return ViewerMouseLeftButtonUpCore(args);
        }

        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected virtual HMouseToolResult ViewerMouseLeftButtonUpCore(HMouseToolEventArgs args)
        {
            return new HMouseToolResult();
        }

        #endregion

        #region LeftClick

        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public HMouseToolResult ViewerMouseLeftClick(HMouseToolEventArgs args)
        {
            return ViewerMouseLeftClickCore(args);
        }

        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected virtual HMouseToolResult ViewerMouseLeftClickCore(HMouseToolEventArgs args)
        {
            return new HMouseToolResult();
        }

        #endregion

        #region LeftDoubleClick

        /// <summary>
        /// 鼠标双击
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public HMouseToolResult ViewerMouseLeftDoubleClick(HMouseToolEventArgs args)
        {
            return ViewerMouseLeftDoubleClickCore(args);
        }

        /// <summary>
        /// 鼠标双击
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected virtual HMouseToolResult ViewerMouseLeftDoubleClickCore(HMouseToolEventArgs args)
        {
            return new HMouseToolResult();
        }

        #endregion

        #region MouseWheel

        /// <summary>
        /// 鼠标滚动
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public HMouseToolResult ViewerMouseWheel(HMouseToolEventArgs args)
        {
            return ViewerMouseWheelCore(args);
        }

        /// <summary>
        /// 鼠标滚动
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected virtual HMouseToolResult ViewerMouseWheelCore(HMouseToolEventArgs args)
        {
            return new HMouseToolResult();
        }

        #endregion

        #region MouseLeave

        /// <summary>
        /// 鼠标离开地图
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public HMouseToolResult ViewerMouseLeave(HMouseToolEventArgs args)
        {
            return ViewerMouseLeaveCore(args);
        }

        /// <summary>
        /// 鼠标离开地图
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected virtual HMouseToolResult ViewerMouseLeaveCore(HMouseToolEventArgs args)
        {
            return new HMouseToolResult();
        }

        #endregion

        #endregion

        #region Parent

        /// <summary>
        /// 父级工具
        /// </summary>
        public HTool ParentTool
        {
            get { return _tool; }
            set { _tool = value; }
        }

        /// <summary>
        /// 控件
        /// </summary>
        public MapViewer ParentMap
        {
            get { return ParentTool == null ? null : ParentTool.ParentMap; }
        }
        #endregion
    }
}
