/*
 * Keeps a map view, which is a world-space rectangle built from a centre point, a scale, the map
 * unit and the control's pixel size, and redraws overlays and tools when that view changes. The
 * centre lives in a dependency property, and setting it (directly or through the pan animation)
 * runs OnCurrentCenterChanged, which rebuilds the extent, raises events and calls Refresh. Refresh
 * snaps a requested extent to the nearest ClientScales entry. A scale change plays the template's
 * scale storyboard and is applied in scaleStoryboard_Completed; an unchanged scale draws the
 * overlays and tools at once. Mouse input from the overlay container passes through custom, then
 * default, tool handlers, whose results may pan, zoom or redraw. Work that needs a non-zero size
 * is posted again to the Dispatcher until IsReady holds, and OnApplyTemplate must run first to
 * supply the containers and storyboards.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using AlneRia.Core;
using System.Collections.Generic;
using System.Windows.Threading;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// Templated control: its look comes from the default style keyed to its own type. Its named
    /// template parts are read in OnApplyTemplate. Deferred work is queued on the control's own
    /// Dispatcher rather than run inline.
    /// </summary>
    public class MapViewer : Control
    {
        #region Fields

        /// <summary>
        /// Registered under the name "CurrentCenter" so the pan storyboard can target it by that
        /// property path; the CurrentCenter and Center properties both read and write this one
        /// property. The default of (+infinity, +infinity) is what MapViewer_SizeChanged takes to
        /// mean no centre has been set yet. Every change of value runs OnCurrentCenterChanged.
        /// </summary>
        public static readonly DependencyProperty CenterProperty = DependencyProperty.Register(
            "CurrentCenter",
            typeof(Point),
            typeof(MapViewer),
            new PropertyMetadata(new Point(double.PositiveInfinity, double.PositiveInfinity), OnCurrentCenterChanged));

        /// <summary>
        /// Backing store of the visible world extent. It stays null until the ViewportExtent getter
        /// builds it lazily, its setter assigns it, or OnCurrentCenterChanged replaces it. Refresh
        /// reads this field directly when it works out the zoom origin.
        /// </summary>
        private HRectangle viewportExtent;

        /// <summary>
        /// The zoom levels, where the index is the zoom level: ZoomIn moves to index + 1 and
        /// ZoomOut to index - 1. SyncClientScales refills this one instance in place, so the
        /// reference handed out by ClientScales stays valid.
        /// </summary>
        private readonly Collection<double> clientScales;
        /// <summary>
        /// Removing an overlay or clearing the collection detaches its element from the overlay
        /// container through the handlers hooked in the constructor.
        /// </summary>
        private readonly HKeyedCollection<HOverlay> overlays;
        /// <summary>
        /// Built in the constructor with this viewer. Refresh initialises and redraws it on every
        /// same-scale redraw, and its inner tools' mouse handlers run after those of the custom
        /// tools.
        /// </summary>
        private HDefaultTools defaultTools;
        /// <summary>
        /// Removing or clearing a tool calls its Destory with layoutContainer, but only once the
        /// template has supplied that container.
        /// </summary>
        private readonly HKeyedCollection<HTool> customTools;
        /// <summary>
        /// The named template parts are null until OnApplyTemplate runs. customContainer is created
        /// there instead and placed inside overlayContainer.
        /// </summary>
        private Canvas mapContainer;
        private Canvas overlayContainer;
        private Canvas customContainer;
        private Canvas eventContainer;
        private Grid layoutContainer;

        /// <summary>
        /// Comes from the template and scales the overlay container transform for the zoom effect.
        /// Its Completed handler applies the final extent.
        /// </summary>
        private Storyboard scaleStoryboard;
        /// <summary>
        /// Built in code by ConfigPanStoryBoard. It animates the CurrentCenter property, so each
        /// animation frame passes through OnCurrentCenterChanged.
        /// </summary>
        private Storyboard panStoryboard;
        private ScaleTransform overlayScaleTransform;
        /// <summary>
        /// The end values of the scale animation. DoPanByScreenCoordinate sets them to the ratio of
        /// the old scale to the new one.
        /// </summary>
        private SplineDoubleKeyFrame scaleTimelineX;
        private SplineDoubleKeyFrame scaleTimelineY;
        /// <summary>
        /// The single keyframe of the pan animation. PanCenterTo sets its value to the target world
        /// point.
        /// </summary>
        private SplinePointKeyFrame panTimelineCenter;
        /// <summary>
        /// Centre of the extent last snapped by Refresh. scaleStoryboard_Completed rebuilds the
        /// final view around it.
        /// </summary>
        private Point beginCenter;
        /// <summary>
        /// Position recorded on mouse down. The click, double-click and left-button-down paths
        /// report this point rather than the position carried by their own events.
        /// </summary>
        private Point lastMouseDown;
        /// <summary>
        /// Scale of the extent last snapped by Refresh, and the Scale passed to mouse tools. It is
        /// 0 until the first Refresh.
        /// </summary>
        private double finishScale;
        /// <summary>
        /// 0 means unset; the CurrentScale getter then falls back to the first client scale.
        /// </summary>
        private double currentScale;
        /// <summary>
        /// Guard flags that keep a repeated OnApplyTemplate from subscribing the mouse and
        /// storyboard handlers twice.
        /// </summary>
        private bool viewerMouseEventInitialed;
        private bool ScaleStoryboardInitialed;
        /// <summary>
        /// Set by PanCenterTo and cleared when the pan storyboard completes. While it is set,
        /// DoPanByScreenCoordinate starts no scale animation and a left-button release leaves
        /// ExtentChangedType as Pan.
        /// </summary>
        private bool scaleStoryboardRuning;



        #endregion

        #region Constructors

        public MapViewer()
        {
            // Using GetType() rather than a fixed type makes a subclass look for a default style
            // keyed to itself.
            this.DefaultStyleKey = GetType();
            MapUnit = HGeographyUnit.Meter;
            this.defaultTools = new HDefaultTools(this);
            this.customTools = new HKeyedCollection<HTool>();
            // The collection handlers are hooked before any item can be added, so every later
            // removal detaches its visuals.
            this.customTools.RemovingItem += this.customTools_RemovingItem;
            this.customTools.ClearingItems += this.customTools_ClearingItems;
            this.overlays = new HKeyedCollection<HOverlay>();
            this.overlays.RemovingItem += this.overlays_RemovingItem;
            this.overlays.ClearingItems += this.overlays_ClearingItems;
            this.clientScales = new Collection<double>();
            // Starts with the library's standard scale list. Callers may replace it through
            // SyncClientScales.
            this.SyncClientScales(HMapScaleSet.GetVirtualEarthMapScaleList());
            // The handler only queues the real work, see MapViewer_SizeChanged below.
            this.SizeChanged += this.MapViewer_SizeChanged;
        }

        #endregion

        #region Properties

        public double CurrentScale
        {
            get
            {
                // The unset value 0 is replaced by ClientScales[0] on first read; with an empty
                // scale list this indexer throws.
                if (this.currentScale == 0)
                {
                    this.currentScale = ClientScales[0];
                }
                return this.currentScale;
            }
            set
            {
                // The old value is read from the field, so the first assignment reports 0 as the
                // old scale when the getter has not run before.
                var oldScale = this.currentScale;
                this.currentScale = value;
                // Setting an equal value raises nothing. A different value raises the scale event
                // and then the extent event, but the new extent is only reported: the
                // viewportExtent field keeps its value and nothing is redrawn here.
                if (oldScale != this.currentScale)
                {
                    var oldExtent = this.viewportExtent;
                    // The reported extent keeps the current centre and applies the new scale to
                    // the control's pixel size.
                    var newExtent = HCalculator.GetBoundingBox(
                        new HPoint(this.CurrentCenter.X, this.CurrentCenter.Y),
                        this.currentScale,
                        MapUnit, ActualWidth, ActualHeight);

                    this.OnViewerScaleChanged(new HMapScaleChangedEventArgs(oldScale, this.currentScale));
                    this.OnViewportExtentChanged(new HViewportExtentChangedEventArgs(oldExtent, newExtent));
                }
            }
        }
        public Point CurrentCenter
        {
            // Same dependency property as Center.
            get { return (Point)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }
        
        public HRectangle RestrictExtent { get; set; }

        public string LicenseKey
        {
            // Reads and writes a static member of HLicenseManager, so the key is shared by every
            // viewer, not held per instance. CheckLicense reads it when the template is applied.
            get { return HLicenseManager.LicenseKey; }
            set { HLicenseManager.LicenseKey = value; }
        }

        public HGeographyUnit MapUnit { get; set; }
        [TypeConverter(typeof(HRectangleTypeConverter))]
        public HRectangle ViewportExtent
        {
            get
            {
                // Before the control has a size this returns whatever was last stored, which may
                // be null. Once the control is ready, a null extent is built from the centre and
                // the current scale.
                if (this.viewportExtent == null && IsReady)
                {
                    this.viewportExtent = HCalculator.GetBoundingBox(new HPoint(CurrentCenter.X, CurrentCenter.Y),
                                                                     CurrentScale, MapUnit, ActualWidth, ActualHeight);
                }
                return this.viewportExtent;
            }
            set
            {
                // The value is always stored. When the control is ready, the scale is set first
                // and the centre second, so OnCurrentCenterChanged builds its extent with the new
                // scale. If the centre really changes, that handler replaces the stored rectangle
                // with one fitted to the control's aspect ratio and refreshes. If the centre is
                // unchanged, no change callback runs and the assigned value stays.
                this.viewportExtent = value;
                if (IsReady)
                {
                    this.CurrentScale = HCalculator.GetScale(value, MapUnit, ActualWidth, ActualHeight);
                    this.CurrentCenter = value.ParsePoint();
                }
            }
        }
        public HKeyedCollection<HOverlay> Overlays
        {
            get { return this.overlays; }
        }
        public Point Center
        {
            // Same dependency property as CurrentCenter; PanByScreenOffset reads it through this
            // name.
            get { return (Point)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }
        public HDefaultTools DefaultTools
        {
            get { return this.defaultTools; }
        }
        public HKeyedCollection<HTool> CustomTools
        {
            get { return this.customTools; }
        }
        public Collection<double> ClientScales
        {
            get { return this.clientScales; }
        }
        /// <summary>
        /// Null until OnApplyTemplate has run; the overlay removal handlers check for that.
        /// </summary>
        public Canvas OverlayTemplateChild
        {
            get { return this.overlayContainer; }
        }
        public Canvas CustomTemplateChild
        {
            get { return this.customContainer; }
        }

        /// <summary>
        /// Pan makes RefreshOverlay call Pan instead of Draw, and keeps Refresh from starting the
        /// scale animation. PanCenterTo sets it, and it is reset to None when animations end or on
        /// button release.
        /// </summary>
        public HExtentChangedType ExtentChangedType { get; set; }

        #endregion

        // On template applying
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // These names must exist in the control template with these types. The containers and
            // storyboards read here are used by every later drawing, mouse and animation step.
            this.mapContainer = (Canvas)GetTemplateChild("MapContainer");
            this.overlayContainer = (Canvas)GetTemplateChild("OverlayContainer");
            this.eventContainer = (Canvas)GetTemplateChild("EventContainer");
            this.layoutContainer = (Grid)GetTemplateChild("LayoutContainer");
            // Tool visuals go into their own canvas inside the overlay container, with z-index
            // 1000 so they sit above overlays that have a lower z-index.
            this.customContainer = new Canvas();
            this.customContainer.SetValue(Canvas.ZIndexProperty, 1000);
            this.overlayContainer.Children.Add(this.customContainer);

            this.overlayScaleTransform = (ScaleTransform)GetTemplateChild("OverlayScaleTransform");
            this.scaleTimelineX = (SplineDoubleKeyFrame)GetTemplateChild("ScaleTimelineX");
            this.scaleTimelineY = (SplineDoubleKeyFrame)GetTemplateChild("ScaleTimelineY");
            this.scaleStoryboard = (Storyboard)GetTemplateChild("ScaleStoryboard");
            // The pan storyboard is built here, so PanCenterTo and the pan paths need the template
            // to have been applied.
            this.ConfigPanStoryBoard();
            this.EnableScaleStoryboard();
            this.SyncMouseEvents();
            // Runs last because a license message is added to mapContainer, which is read above.
            this.CheckLicense();
        }

        #region Public Methods

        public HPoint ToWorldCoordinate(HPoint screenCoordinate)
        {
            // Maps pixels to world units through the current ViewportExtent and control size, so
            // it needs a built extent; before the control is ready that extent may be null.
            return HCalculator.GetWorldCoordinate(ViewportExtent, screenCoordinate.X, screenCoordinate.Y, ActualWidth, ActualHeight);
        }
        public HPoint ToWorldCoordinate(Point screenCoordinate)
        {
            return this.ToWorldCoordinate(new HPoint(screenCoordinate.X, screenCoordinate.Y));
        }
        /// <summary>
        /// The inverse of ToWorldCoordinate, over the same extent and size.
        /// </summary>
        public HPoint ToScreenCoordinate(HPoint worldCoordinate)
        {
            return HCalculator.GetScreenCoordinate(ViewportExtent, worldCoordinate.X,
                                                   worldCoordinate.Y, ActualWidth, ActualHeight);
        }
        /// <summary>
        /// The Point here holds a world coordinate, not a screen position.
        /// </summary>
        public HPoint ToScreenCoordinate(Point worldCoordinate)
        {
            return this.ToScreenCoordinate(new HPoint(worldCoordinate.X, worldCoordinate.Y));
        }
        public void ZoomIn()
        {
            // The current scale is first snapped to its nearest level. For example, with 20 client
            // scales a scale that snaps to level 19 is already the last level, so nothing happens.
            var currentZoomLevel = GetSnapedZoomLevel(CurrentScale);
            if (currentZoomLevel < ClientScales.Count - 1)
            {
                var targetScale = ClientScales[currentZoomLevel + 1];
                this.ZoomToScale(targetScale);
            }
        }
        public void ZoomOut()
        {
            // Mirror of ZoomIn: at level 0 nothing happens; otherwise the viewer zooms to the
            // previous entry around the same centre.
            var currentZoomLevel = GetSnapedZoomLevel(CurrentScale);
            if (currentZoomLevel > 0)
            {
                var targetScale = ClientScales[currentZoomLevel - 1];
                this.ZoomToScale(targetScale);
            }
        }
        public void ZoomToScale(double targetScale)
        {
            // Keeps the current centre and changes only the scale.
            this.ZoomTo(targetScale, new HPoint(CurrentCenter.X, CurrentCenter.Y));
        }
        public void ZoomTo(double targetScale, Point targetCenter)
        {
            this.ZoomTo(targetScale, new HPoint(targetCenter.X, targetCenter.Y));
        }
        public void ZoomTo(double targetScale, HPoint targetCenter)
        {
            if (this.IsReady)
            {
                // Assigning ViewportExtent sets the scale and the centre (see its setter), and
                // Refresh then snaps the result to a client scale, animating if the scale changed.
                this.ViewportExtent = HCalculator.GetBoundingBox(targetCenter, targetScale, MapUnit, ActualWidth, ActualHeight);
                this.Refresh();
            }
            else
            {
                // Without a size the extent cannot be built, so the same two steps are queued for
                // a later Dispatcher turn, when layout may have given the control a size.
                this.Dispatcher.BeginInvoke(new Action<object>(o =>
                {
                    this.ViewportExtent = HCalculator.GetBoundingBox(targetCenter, targetScale, MapUnit, ActualWidth, ActualHeight);
                    this.Refresh();
                }), this);
            }
        }

        public void ZoomTo(HRectangle targetExtent)
        {
            // Goes straight to Refresh, which snaps the rectangle to the nearest client scale
            // around its centroid; the view therefore may not match the given rectangle exactly.
            this.Refresh(targetExtent);
        }
        public void ZoomTo(IEnumerable<HPlacement> placements)
        {
            // No placements does nothing. One placement only pans to it and keeps the scale. Two
            // or more are fitted: placements at (0,0) and (100,50) give an envelope with those
            // corners, which Refresh then snaps.
            var count = placements.Count();
            if (count == 0)
                return;
            if (count == 1)
            {
                this.PanByWorldCoordinate(placements.First().Position);
                return;
            }
            var multipoint = new HMultipoint();
            foreach (var placement in placements)
            {
                multipoint.Points.Add(new HPoint(placement.Position.X, placement.Position.Y));
            }
            this.ZoomTo(multipoint.GetEnvelope());
        }
        public void PanByWorldCoordinate(double worldX, double worldY)
        {
            // The centre moves through the pan animation, not at once.
            this.PanCenterTo(new Point(worldX, worldY));
        }
        public void PanByWorldCoordinate(Point targetWorldCoordinate)
        {
            this.PanByWorldCoordinate(targetWorldCoordinate.X, targetWorldCoordinate.Y);
        }
        public void PanByScreenOffset(double screenOffsetX, double screenOffsetY)
        {
            // The resolution is world units per pixel. With a resolution of 2, offsets of (10, -5)
            // pixels move the centre by (20, -10) world units. The screen Y offset is added to
            // world Y unchanged, so a positive offset raises the world Y of the centre.
            double resolution = HCalculator.GetResolution(ViewportExtent, ActualWidth, ActualHeight);
            double worldOffsetX = resolution * screenOffsetX;
            double worldOffsetY = resolution * screenOffsetY;
            this.PanByWorldCoordinate(Center.X + worldOffsetX, Center.Y + worldOffsetY);
        }
        public int GetSnapedZoomLevel(double scale)
        {
            // Returns an index into ClientScales; the rules for choosing the nearest level belong
            // to HCalculator.
            return HCalculator.GetSnapedZoomLevel(scale, ClientScales);
        }
        public double GetSnapedScale(double scale)
        {
            var zoomLevel = this.GetSnapedZoomLevel(scale);
            return ClientScales[zoomLevel];
        }
        public HRectangle GetSnapedExtent(HRectangle extent)
        {
            // Turns the extent into a resolution for this control's size and then into a scale. It
            // snaps that scale to a client scale and rebuilds a box of the control's pixel size
            // around the extent's centroid, so the result takes the control's aspect ratio, not
            // the input's.
            var targetResolution = HCalculator.GetResolution(extent, ActualWidth, ActualHeight);
            var targetScale = HCalculator.ConvertToScale(targetResolution, MapUnit);
            var snapedScale = this.GetSnapedScale(targetScale);
            var snapedExtent = HCalculator.GetBoundingBox(extent.Centroid, snapedScale, MapUnit, ActualWidth, ActualHeight);
            return snapedExtent;
        }
        public void Refresh()
        {
            // Validates the extent, scale, centre and scale list before any drawing.
            HPrecondition.CheckArgumentInitExtentShape(ViewportExtent, CurrentScale, new HPoint(CurrentCenter.X, CurrentCenter.Y), ClientScales);
            var extent = ViewportExtent;
            // Once the control is ready, the ViewportExtent getter has already built the extent.
            // This fallback covers the not-ready case, where Refresh(extent) defers anyway.
            if (extent == null)
            {
                extent = HCalculator.GetBoundingBox(new HPoint(CurrentCenter.X, CurrentCenter.Y), CurrentScale, MapUnit, ActualWidth, ActualHeight);
            }
            this.Refresh(extent);
        }
        public void Refresh(HRectangle targetExtent)
        {
            // Without a size the request is posted again with the same extent; this repeats on
            // each Dispatcher turn until the control has a size.
            if (!IsReady)
            {
                Dispatcher.BeginInvoke(new Action<HRectangle>(extent => this.Refresh(extent)), targetExtent);
                return;
            }
            var oldScale = CurrentScale;
            var snapedExtent = this.GetSnapedExtent(targetExtent);
            // The final scale is recomputed from the snapped rectangle, so it can differ slightly
            // from the list entry; the threshold of 1 below absorbs that difference.
            this.finishScale = HCalculator.GetScale(snapedExtent, MapUnit, ActualWidth, ActualHeight);
            this.beginCenter = snapedExtent.ParsePoint();
            // A scale change of more than 1 starts the animation and draws nothing now:
            // scaleStoryboard_Completed applies beginCenter and finishScale and then redraws. When
            // ExtentChangedType is Pan and the scale differs, this call neither animates nor
            // draws.
            if (Math.Abs(this.finishScale - oldScale) > 1)
            {
                if (this.ExtentChangedType != HExtentChangedType.Pan)
                {
                    // The ratio of old to new scale sizes the visual zoom: going from 10000 to
                    // 5000 gives 2, so overlays grow to twice their size during the animation.
                    var scaleOffset = oldScale / this.finishScale;
                    // The world distances between the old and the snapped edges fix the point that
                    // stays in place. Example: width 800, old left 0 and right 800, snapped left
                    // 200 and right 600 give 200 * 800 / (200 + 200) = 400 pixels. Zooming out
                    // makes both offsets negative and gives the same ratio.
                    var leftOffset = snapedExtent.Left - this.viewportExtent.Left;
                    var rightOffset = this.viewportExtent.Right - snapedExtent.Right;
                    var topOffset = this.viewportExtent.Top - snapedExtent.Top;
                    var bottomOffset = snapedExtent.Bottom - this.viewportExtent.Bottom;
                    var screenOffsetX = leftOffset * ActualWidth / (leftOffset + rightOffset);
                    var screenOffsetY = topOffset * ActualHeight / (topOffset + bottomOffset);
                    this.DoPanByScreenCoordinate(scaleOffset, screenOffsetX, screenOffsetY);
                }
            }
            else
            {
                // Same scale: draw at once with the snapped extent. Overlays come first, then the
                // default tools, then the custom tools.
                foreach (HOverlay overlay in this.overlays)
                {
                    this.RefreshOverlay(snapedExtent, overlay);
                }
                // Tools are initialised against layoutContainer on every redraw, not only once.
                this.DefaultTools.Init(this.layoutContainer);
                this.DefaultTools.Redraw();
                foreach (var tool in this.CustomTools)
                {
                    // Every custom tool is initialised, but only those with IsAutoRefresh set are
                    // redrawn here.
                    tool.Init(this.layoutContainer);
                    if (tool.IsAutoRefresh)
                    {
                        tool.Redraw();
                    }
                }
            }
        }
        public void Refresh(HOverlay overlay)
        {
            // Uses the current extent as it is, with no snapping and no animation.
            this.RefreshOverlay(ViewportExtent, overlay);
        }
        public HMapOptions GetMapOptions()
        {
            // Each call builds a fresh snapshot. The extent is deep-cloned and the scales are
            // copied into the options' own list, so an overlay that changes them does not change
            // the viewer.
            var options = new HMapOptions
            {
                ActualWidth = ActualWidth,
                ActualHeight = ActualHeight,
                MapUnit = MapUnit,
                ViewportExtent = (HRectangle)ViewportExtent.CloneDeep(),
                ParentMap = this
            };
            options.ClientScales.Clear();
            foreach (var scale in ClientScales)
            {
                options.ClientScales.Add(scale);
            }
            return options;
        }
        public void SyncClientScales(IEnumerable<double> targetClientScales)
        {
            // Replaces the contents in place. The current scale is not snapped again and nothing
            // is redrawn, so callers refresh afterwards if they need to. ZoomIn treats later
            // entries as the next levels in.
            this.clientScales.Clear();
            foreach (var scale in targetClientScales)
            {
                this.clientScales.Add(scale);
            }
        }

        #endregion

        #region Private Methods

        private void RefreshOverlay(HRectangle extent, HOverlay overlay)
        {
            // Each overlay gets its own options and its Init runs on every refresh.
            var options = this.GetMapOptions();
            overlay.Init(options);
            // The element is added to the container only the first time, so repeated refreshes do
            // not add it twice.
            if (!this.overlayContainer.Children.Contains(overlay.Element))
            {
                this.overlayContainer.Children.Add(overlay.Element);
            }
            // During a pan the overlay shifts to the new extent through Pan; every other change
            // redraws it through Draw.
            if (this.ExtentChangedType == HExtentChangedType.Pan)
            {
                overlay.Pan(extent);
            }
            else
            {
                overlay.Draw(extent);
            }
        }
        private void ResetOverlayScale()
        {
            // Undoes the visual zoom left by the scale storyboard, once the real extent has been
            // applied.
            this.overlayScaleTransform.ScaleX = 1;
            this.overlayScaleTransform.ScaleY = 1;
        }
        private HMouseToolEventArgs CreateMouseToolEventArgs(Point position)
        {
            var worldCoordinate = this.ToWorldCoordinate(position);
            // Scale is finishScale, the target of the last Refresh, so it is 0 before any refresh.
            // The pixel size is truncated to int. The wheel delta starts at 0, and the wheel path
            // fills it in.
            var mouseEventArgs = new HMouseToolEventArgs
            {
                Extent = ViewportExtent,
                ViewerWidth = (int)ActualWidth,
                ViewerHeight = (int)ActualHeight,
                MapUnit = MapUnit,
                MouseWheelDelta = 0,
                Scale = finishScale,
                ScreenX = position.X,
                ScreenY = position.Y,
                WorldX = worldCoordinate.X,
                WorldY = worldCoordinate.Y,
            };
            return mouseEventArgs;
        }
        private bool HandleMouseToolResult(HMouseToolResult result, HMouseHandler handler)
        {
            // A Pan result animates the centre to the middle of the new extent and keeps the
            // scale; any other result goes through Refresh, which snaps and may animate.
            if (result.NewExtent != null)
            {
                if (result.ExtentChangedType == HExtentChangedType.Pan)
                    this.PanCenterTo(result.NewExtent.ParsePoint());
                else
                    this.Refresh(result.NewExtent);
            }
            if (result.IsRedraw)
            {
                handler.Redraw();
            }
            // The callers stop passing the event on when this is false, so true lets the next
            // handler see it.
            return result.IsEventFallThrough;
        }
        private void ConfigPanStoryBoard()
        {
            // The Completed handler ends the pan: it clears the flag and the type and redraws.
            panStoryboard = new Storyboard();
            panStoryboard.Completed += this.panStoryboard_Completed;
            PointAnimationUsingKeyFrames pointAnimationUsingKeyFrames = new PointAnimationUsingKeyFrames();
            // Targets this viewer's CurrentCenter dependency property. Each animation frame
            // therefore runs OnCurrentCenterChanged, which redraws with ExtentChangedType still
            // Pan.
            Storyboard.SetTarget(pointAnimationUsingKeyFrames, this);
            Storyboard.SetTargetProperty(pointAnimationUsingKeyFrames, new PropertyPath("CurrentCenter"));

            // A single 330 ms spline keyframe; its control points make the motion start fast and
            // slow down towards the target.
            this.panTimelineCenter = new SplinePointKeyFrame();
            this.panTimelineCenter.KeySpline = new KeySpline();
            this.panTimelineCenter.KeySpline.ControlPoint1 = new Point(0.2, 0.8);
            this.panTimelineCenter.KeySpline.ControlPoint2 = new Point(0.9, 1);

            this.panTimelineCenter.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(330));

            pointAnimationUsingKeyFrames.KeyFrames.Add(this.panTimelineCenter);

            panStoryboard.Children.Add(pointAnimationUsingKeyFrames);
        }
        private void EnableScaleStoryboard()
        {
            // The template storyboard keeps its Completed handler across template reapplication,
            // so it is subscribed only once.
            if (this.ScaleStoryboardInitialed == false)
            {
                this.scaleStoryboard.Completed += this.scaleStoryboard_Completed;
                this.ScaleStoryboardInitialed = true;
            }
        }
        private void MapViewer_SizeChanged()
        {
            // Posts itself again until the control has a size, because the extent depends on
            // ActualWidth and ActualHeight.
            if (!IsReady)
            {
                Dispatcher.BeginInvoke(new Action<object>(o => this.MapViewer_SizeChanged()), this);
                return;
            }
            HPrecondition.CheckArgumentInitExtentShape(this.viewportExtent, CurrentScale, new HPoint(CurrentCenter.X, CurrentCenter.Y), ClientScales);
            // The overlay and layout containers are sized to the control, and the map container is
            // clipped to the control's bounds so content outside the view is hidden.
            this.overlayContainer.Width = this.ActualWidth;
            this.overlayContainer.Height = this.ActualHeight;
            this.layoutContainer.Width = this.ActualWidth;
            this.layoutContainer.Height = this.ActualHeight;

            var rect = new RectangleGeometry
            {
                Rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight)
            };
            this.mapContainer.Clip = rect;
            // The infinite default centre marks a viewer that was given neither a centre nor an
            // extent.
            if (this.viewportExtent == null && double.IsInfinity(CurrentCenter.X))
            {
                // Neither extent nor centre set: open on the whole world of the map unit at the default scale.
                // OnCurrentCenterChanged places that view and draws it.
                this.CurrentCenter = HCalculator.GetMaxExtent(MapUnit).ParsePoint();
                return;
            }
            // A centre was given but no extent: build one from it at the current scale, then draw
            // it.
            if (this.viewportExtent == null)
            {
                this.viewportExtent =
                    HCalculator.GetBoundingBox(new HPoint(CurrentCenter.X, CurrentCenter.Y), CurrentScale, MapUnit, ActualWidth, ActualHeight);
            }
            this.Refresh(this.viewportExtent);
        }
        private void DoPanByScreenCoordinate(double scaleOffset, double screenOffsetX, double screenOffsetY)
        {
            // Skipped while a pan animation runs. In that case Refresh has still stored
            // finishScale and beginCenter, but no scale animation applies them.
            if (this.scaleStoryboardRuning == false)
            {
                this.scaleTimelineX.Value = scaleOffset;
                this.scaleTimelineY.Value = scaleOffset;
                // The transform scales about the screen point worked out in Refresh, so that point
                // stays fixed while the overlays grow or shrink.
                this.overlayScaleTransform.CenterX = screenOffsetX;
                this.overlayScaleTransform.CenterY = screenOffsetY;
                this.scaleStoryboard.Begin();
            }
        }
        private void PanCenterTo(Point target)
        {
            // The flag and the Pan type must be set before Begin, since the first animation frame
            // already runs OnCurrentCenterChanged and Refresh.
            this.scaleStoryboardRuning = true;
            this.ExtentChangedType = HExtentChangedType.Pan;
            this.panTimelineCenter.Value = target;
            this.panStoryboard.Begin();
        }
        private bool IsReady
        {
            get
            {
                // ActualWidth and ActualHeight are 0 before the first layout pass; drawing,
                // coordinate conversion and zooming wait until both are non-zero and not NaN.
                return !double.IsNaN(ActualWidth) && !double.IsNaN(ActualHeight) && ActualWidth != 0 && ActualHeight != 0;
            }
        }
        private void CheckLicense()
        {
            // The status cached by the manager is used if it has one; only a status of None leads
            // to checking the key.
            var type = HLicenseManager.GetLicenseType();
            if (type == HLicenseStatus.None)
            {
                // Check the license key.
                type = HInternalOperator.CheckLicense(LicenseKey);
            }
            // Three statuses show a message, and any other status shows nothing. Only the expired
            // case clears the map.
            switch (type)
            {
                case HLicenseStatus.UnLicensedDeploy:
                    var text = "You haven't purchased a license key for depolyment, please ask it for sales@mapvendor.example.";
                    this.AddMessageToDisplay(text, false);
                    break;
                case HLicenseStatus.TrailNormal:
                    text = "The application is created by AlneRia Silverlight MapViewer Trail Version.\r\n Thanks for evaluating our products, and any question or comment you can post on http://forum.mapvendor.example.";
                    this.AddMessageToDisplay(text, false);
                    break;
                case HLicenseStatus.Expired:
                    text = "The trail version has expired, please ask sales@mapvendor.example for a purchased one or an extent of trail.";
                    this.AddMessageToDisplay(text, true);
                    break;
            }

        }
        private void AddMessageToDisplay(string text, bool clearUp)
        {
            // A fixed-width wrapped text block at (50, 50) with z-index 9999, above the map
            // container's other children.
            var txtContent = new TextBlock
            {
                Margin = new Thickness(20),
                Width = 256,
                TextWrapping = TextWrapping.Wrap,
                FontFamily = new FontFamily("Arial"),
                FontSize = 14,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(Color.FromArgb(255, 102, 102, 102)),
                Text = text
            };
            txtContent.SetValue(Canvas.ZIndexProperty, 9999);
            txtContent.SetValue(Canvas.TopProperty, (double) 50);
            txtContent.SetValue(Canvas.LeftProperty, (double) 50);
            // With clearUp set, all existing map content is removed and a plain background is set
            // first, so only the message is left.
            if (clearUp)
            {
                this.mapContainer.Children.Clear();
                this.mapContainer.Background = new SolidColorBrush(Color.FromArgb(255, 143, 194, 236));
            }
            this.mapContainer.Children.Add(txtContent);
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by the CurrentScale setter when the value changes.
        /// </summary>
        public event EventHandler<HMapScaleChangedEventArgs> ViewerScaleChanged;
        /// <summary>
        /// Raised by OnCurrentCenterChanged, so it fires on each frame of a pan animation.
        /// </summary>
        public event EventHandler<HMapCenterChangedEventArgs> ViewerCenterChanged;
        /// <summary>
        /// Raised both by the scale setter and on centre changes.
        /// </summary>
        public event EventHandler<HViewportExtentChangedEventArgs> ViewportExtentChanged;

        /// <summary>
        /// The public mouse events are raised after the tool handlers have run, even when a handler
        /// stopped the chain.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> ViewerMouseLeftButtonDown;
        public event EventHandler<MouseButtonEventArgs> ViewerMouseLeftButtonUp;
        public event EventHandler<MouseButtonEventArgs> ViewerMouseLeftClick;
        public event EventHandler<MouseButtonEventArgs> ViewerMouseLeftDoubleClick;
        public event EventHandler<MouseEventArgs> ViewerMouseLeave;
        public event EventHandler<MouseEventArgs> ViewerMouseMove;
        public event EventHandler<MouseWheelEventArgs> ViewerMouseWheel;

        protected virtual void OnViewerScaleChanged(HMapScaleChangedEventArgs args)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation. Being protected virtual, each of
            // these raisers can be overridden by subclasses.
            var handler = this.ViewerScaleChanged;
            if (handler != null)
                handler(this, args);
        }
        protected virtual void OnViewportExtentChanged(HViewportExtentChangedEventArgs args)
        {
            var handler = this.ViewportExtentChanged;
            if (handler != null)
                handler(this, args);
        }
        protected virtual void OnViewerCenterChanged(HMapCenterChangedEventArgs args)
        {
            var handler = this.ViewerCenterChanged;
            if (handler != null)
                handler(this, args);
        }

        protected virtual void OnViewerMouseLeftButtonDown(MouseButtonEventArgs args)
        {
            var handler = this.ViewerMouseLeftButtonDown;
            if (handler != null)
                handler(this, args);
        }
        protected virtual void OnViewerMouseLeftButtonUp(MouseButtonEventArgs args)
        {
            var handler = this.ViewerMouseLeftButtonUp;
            if (handler != null)
                handler(this, args);
        }
        protected virtual void OnViewerMouseLeftClick(MouseButtonEventArgs args)
        {
            var handler = this.ViewerMouseLeftClick;
            if (handler != null)
                handler(this, args);
        }
        protected virtual void OnViewerMouseLeftDoubleClick(MouseButtonEventArgs args)
        {
            var handler = this.ViewerMouseLeftDoubleClick;
            if (handler != null)
                handler(this, args);
        }
        protected virtual void OnViewerMouseLeave(MouseEventArgs args)
        {
            var handler = this.ViewerMouseLeave;
            if (handler != null)
                handler(this, args);
        }
        protected virtual void OnViewerMouseMove(MouseEventArgs args)
        {
            var handler = this.ViewerMouseMove;
            if (handler != null)
                handler(this, args);
        }
        protected virtual void OnViewerMouseWheel(MouseWheelEventArgs args)
        {
            var handler = this.ViewerMouseWheel;
            if (handler != null)
                handler(this, args);
        }

        #region Mouse Tools Events

        private void RecordMouseDownPosition(object sender, MouseButtonEventArgs args)
        {
            // Stored relative to the viewer. The left-button-down, click and double-click paths
            // report this point to the tools.
            this.lastMouseDown = args.GetPosition(this);
        }
        private void DoViewerMouseLeave(object sender, MouseEventArgs args)
        {
            // Every mouse path follows this pattern: one args instance goes to each handler in
            // turn, with custom tools before default tools. Each result is applied before the next
            // handler runs, and the loop stops at the first result that does not fall through.
            var mouseEventArgs = CreateMouseToolEventArgs(args.GetPosition(this));
            var handers = GetMouseHandlers();
            foreach (var hander in handers)
            {
                var result = hander.ViewerMouseLeave(mouseEventArgs);
                var handled = HandleMouseToolResult(result, hander);
                if (handled == false)
                {
                    break;
                }
            }
            this.OnViewerMouseLeave(args);
        }
        private void DoViewerMouseWheel(object sender, MouseWheelEventArgs args)
        {
            var mouseEventArgs = CreateMouseToolEventArgs(args.GetPosition(this));
            var handers = GetMouseHandlers();
            foreach (var hander in handers)
            {
                // The same wheel delta is written to the shared args on each pass, so every
                // handler sees it.
                mouseEventArgs.MouseWheelDelta = args.Delta;
                var result = hander.ViewerMouseWheel(mouseEventArgs);
                var handled = HandleMouseToolResult(result, hander);
                if (handled == false)
                {
                    break;
                }
            }
            this.OnViewerMouseWheel(args);
        }
        private void DoViewerMouseLeftDoubleClick(object sender, MouseButtonEventArgs args)
        {
            // Double-click and click carry no position of their own here, so the recorded
            // mouse-down point is used.
            var mouseEventArgs = CreateMouseToolEventArgs(this.lastMouseDown);
            var handers = GetMouseHandlers();
            foreach (var hander in handers)
            {
                var result = hander.ViewerMouseLeftDoubleClick(mouseEventArgs);
                var handled = HandleMouseToolResult(result, hander);
                if (handled == false)
                {
                    break;
                }
            }
            this.OnViewerMouseLeftDoubleClick(args);
        }
        private void DoViewerMouseLeftClick(object sender, MouseButtonEventArgs args)
        {
            var mouseEventArgs = CreateMouseToolEventArgs(this.lastMouseDown);
            var handers = GetMouseHandlers();
            foreach (var hander in handers)
            {
                var result = hander.ViewerMouseLeftClick(mouseEventArgs);
                var handled = HandleMouseToolResult(result, hander);
                if (handled == false)
                {
                    break;
                }
            }
            this.OnViewerMouseLeftClick(args);
        }
        private void DoViewerMouseLeftButtonUp(object sender, MouseButtonEventArgs args)
        {
            // Unlike down, click and double-click, the release reports the event's own position.
            var mouseEventArgs = CreateMouseToolEventArgs(args.GetPosition(this));
            var handers = GetMouseHandlers();
            foreach (var hander in handers)
            {
                var result = hander.ViewerMouseLeftButtonUp(mouseEventArgs);
                var handled = HandleMouseToolResult(result, hander);
                if (handled == false)
                {
                    break;
                }
            }
            // A pan ends with the button's release, or with its animation if that still runs.
            if (this.ExtentChangedType == HExtentChangedType.Pan && !this.scaleStoryboardRuning)
            {
                this.ExtentChangedType = HExtentChangedType.None;
            }
            this.OnViewerMouseLeftButtonUp(args);
        }
        private void DoViewerMouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            // Uses the point recorded by RecordMouseDownPosition rather than this event's own
            // position.
            var mouseEventArgs = CreateMouseToolEventArgs(this.lastMouseDown);
            var handers = GetMouseHandlers();
            foreach (var hander in handers)
            {
                var result = hander.ViewerMouseLeftButtonDown(mouseEventArgs);
                var handled = HandleMouseToolResult(result, hander);
                if (handled == false)
                {
                    break;
                }
            }
            this.OnViewerMouseLeftButtonDown(args);
        }
        private void DoViewerMouseMove(object sender, MouseEventArgs args)
        {
            var mouseEventArgs = CreateMouseToolEventArgs(args.GetPosition(this));
            var handers = GetMouseHandlers();
            foreach (var hander in handers)
            {
                var result = hander.ViewerMouseMove(mouseEventArgs);
                var handled = HandleMouseToolResult(result, hander);
                if (handled == false)
                {
                    break;
                }
            }
            this.OnViewerMouseMove(args);
        }
        private Collection<HMouseHandler> GetMouseHandlers()
        {
            // Built fresh on every event, so tools added or removed take effect at once. Custom
            // tools come first and can stop an event before the default tools see it; tools
            // without a mouse handler are skipped.
            var handlers = new Collection<HMouseHandler>();
            foreach (var tool in this.CustomTools)
            {
                if (tool.MouseHandler != null)
                {
                    handlers.Add(tool.MouseHandler);
                }
            }
            foreach (var tool in this.defaultTools.Inners)
            {
                if (tool.MouseHandler != null)
                {
                    handlers.Add(tool.MouseHandler);
                }
            }
            return handlers;
        }
        private void SyncMouseEvents()
        {
            if (this.viewerMouseEventInitialed == false)
            {
                // The mouse source wraps the overlay container. The flag keeps a second template
                // application from adding the handlers again.
                var ev = new ViewerMouseEvents(this.overlayContainer);
                ev.ViewerMouseMove += this.DoViewerMouseMove;
                ev.ViewerMouseDown += this.RecordMouseDownPosition;
                ev.ViewerMouseLeftButtonDown += this.DoViewerMouseLeftButtonDown;
                ev.ViewerMouseLeftButtonUp += this.DoViewerMouseLeftButtonUp;
                ev.ViewerMouseLeftClick += this.DoViewerMouseLeftClick;
                ev.ViewerMouseLeftDoubleClick += this.DoViewerMouseLeftDoubleClick;
                ev.ViewerMouseWheel += this.DoViewerMouseWheel;
                ev.ViewerMouseLeave += this.DoViewerMouseLeave;
                this.viewerMouseEventInitialed = true;
            }
        }

        #endregion

        #region Overlays & Tools

        private void overlays_RemovingItem(object sender, HRemovingItemEventArgs e)
        {
            HOverlay overlay = (HOverlay)e.Item;
            // Before the template is applied there is no container and nothing to detach.
            if (this.OverlayTemplateChild != null
                && this.OverlayTemplateChild.Children.Contains(overlay.Element))
            {
                this.OverlayTemplateChild.Children.Remove(overlay.Element);
            }
        }
        private void overlays_ClearingItems(object sender, EventArgs e)
        {
            // Detaches the element of each overlay still in the collection when the event is
            // raised.
            if (this.OverlayTemplateChild != null)
            {
                foreach (HOverlay overlay in this.Overlays)
                {
                    if (this.OverlayTemplateChild.Children.Contains(overlay.Element))
                    {
                        this.OverlayTemplateChild.Children.Remove(overlay.Element);
                    }
                }
            }
        }
        private void customTools_ClearingItems(object sender, EventArgs e)
        {
            // Each tool removes its own visuals from layoutContainer. Before the template supplies
            // that container, nothing is destroyed.
            if (this.layoutContainer != null)
            {
                foreach (var tool in this.CustomTools)
                {
                    tool.Destory(this.layoutContainer);
                }
            }
        }
        private void customTools_RemovingItem(object sender, HRemovingItemEventArgs e)
        {
            HTool tool = (HTool)e.Item;
            if (this.layoutContainer != null)
            {
                tool.Destory(this.layoutContainer);
            }
        }

        #endregion

        #region Animation Events

        private void scaleStoryboard_Completed(object sender, EventArgs e)
        {
            // The visual zoom is dropped before the real extent is applied, so overlays are drawn
            // at scale 1 for the new view.
            this.ResetOverlayScale();
            // The centre is captured first so it can be compared after the setter has run.
            var center = this.CurrentCenter;
            // Assigning the extent sets CurrentScale to finishScale and the centre to the extent's
            // centre. A moved centre redraws through OnCurrentCenterChanged; since the scale now
            // matches, that Refresh draws instead of animating.
            this.ViewportExtent = HCalculator.GetBoundingBox(
                new HPoint(this.beginCenter.X, this.beginCenter.Y),
                this.finishScale, MapUnit, ActualWidth, ActualHeight);
            // Reset after the assignment. This handler only runs for scale animations, which start
            // only when the type is not Pan.
            this.ExtentChangedType = HExtentChangedType.None;
            if (this.CurrentCenter == center)
            {
                // A zoom about the same centre: OnCurrentCenterChanged did not draw the new scale.
                this.Refresh();
            }
        }
        private void panStoryboard_Completed(object sender, EventArgs e)
        {
            // Both are cleared before the final Refresh so the overlays get a full Draw at the end
            // position rather than another Pan.
            this.scaleStoryboardRuning = false;
            this.ExtentChangedType = HExtentChangedType.None;
            this.Refresh();
        }
        private void MapViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Queued so the real handler runs after the current layout pass. The sender is passed
            // only as the unused state argument.
            Dispatcher.BeginInvoke(new Action<object>(o => this.MapViewer_SizeChanged()), sender);
        }

        #endregion

        #region Dependency Property Changed Events

        private static void OnCurrentCenterChanged(DependencyObject context, DependencyPropertyChangedEventArgs args)
        {
            // Static callback for both centre properties and for every pan animation frame.
            var viewer = (MapViewer)context;
            var newValue = (Point)args.NewValue;
            var oldValue = (Point)args.OldValue;
            // Without a size only the property value changes: no extent, events or drawing.
            // MapViewer_SizeChanged later builds the view from the stored centre.
            if (viewer.IsReady)
            {
                var oldExtent = viewer.viewportExtent;
                // The new extent keeps the current scale and moves to the new centre. It is stored
                // before the events are raised so that handlers reading ViewportExtent see it.
                var newExtent = HCalculator.GetBoundingBox(
                    new HPoint(newValue.X, newValue.Y),
                    viewer.CurrentScale, viewer.MapUnit, viewer.ActualWidth, viewer.ActualHeight);
                viewer.viewportExtent = newExtent;
                viewer.OnViewerCenterChanged(new HMapCenterChangedEventArgs(oldValue, newValue));
                viewer.OnViewportExtentChanged(new HViewportExtentChangedEventArgs(oldExtent, newExtent));
                // Redraws at the new position. During a pan, ExtentChangedType is Pan, so overlays
                // shift through Pan instead of being redrawn.
                viewer.Refresh();
            }
        }

        #endregion

        #endregion
    }
    
}
