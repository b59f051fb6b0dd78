/*
 * Carries the outcome of a finished feature track to event handlers: the feature that was tracked,
 * which is null when the parameterless constructor is used, and a flag saying whether the track
 * was canceled.
 */
namespace AlneRia.SilverlightViewer {
    using System;

    /// <summary>
    /// 要素追踪完成后事件所属类。
    /// </summary>
    public class HTrackFinishedEventArgs : EventArgs {
        private Core.HFeature trackedFeatureField;
        /// <summary>
        /// Starts as false because neither constructor sets it, so whoever raises the event must
        /// set IsCanceled to report a cancellation.
        /// </summary>
        private bool isCanceledField;

        /// <summary>
        /// 初始化HTrackFinishedEventArgs类的新实例。
        /// </summary>
        public HTrackFinishedEventArgs()
            : this(null) {
        }

        /// <summary>
        /// 使用追踪的要素来初始化HTrackFinishedEventArgs类的新实例。
        /// </summary>
        /// <param name="trackedFeature">要追踪的要素。</param>
        public HTrackFinishedEventArgs(Core.HFeature trackedFeature) {
            this.trackedFeatureField = trackedFeature;
        }

        /// <summary>
        /// 获取或设置正在追踪的要素。
        /// </summary>
        public Core.HFeature TrackedFeature {
            get {
                return this.trackedFeatureField;
            }
            set {
                this.trackedFeatureField = value;
            }
        }

        /// <summary>
        /// 获取或设置当前追踪是否已取消；如果当前追踪已取消，则为true；否则为false。
        /// </summary>
        public bool IsCanceled {
            get {
                return this.isCanceledField;
            }
            set {
                this.isCanceledField = value;
            }
        }
    }
}
