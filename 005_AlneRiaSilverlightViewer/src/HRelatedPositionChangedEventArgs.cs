/*
 * Event data carrying a popup's previous and new relative position. Both values stay settable
 * after construction.
 */
using System;

namespace AlneRia.SilverlightViewer {
    public class HRelatedPositionChangedEventArgs : EventArgs {

        private HPopupRelatedPosition oldPosition;
        private HPopupRelatedPosition newPosition;

        /// <summary>
        /// Both parameters default to UpperRight, so a parameterless instance reports UpperRight as
        /// both the old and the new position.
        /// </summary>
        public HRelatedPositionChangedEventArgs(
            HPopupRelatedPosition oldPosition = HPopupRelatedPosition.UpperRight, HPopupRelatedPosition newPosition = HPopupRelatedPosition.UpperRight) {

            this.OldPosition = oldPosition;
            this.NewPosition = newPosition;
        }

        public HPopupRelatedPosition OldPosition {
            get { return oldPosition; }
            set { oldPosition = value; }
        }

        public HPopupRelatedPosition NewPosition {
            get { return newPosition; }
            set { newPosition = value; }
        }
    }
}
