/*
 * Event data that pairs a TextBlock label with a world-space point for a coordinate-label change;
 * both are read-write properties that the constructors fill.
 */
using System;
using AlneRia.Core;
using System.Windows.Controls;

namespace AlneRia.SilverlightViewer
{
    public class HCoordinateLabelChangedEventArgs : EventArgs
    {
        private TextBlock m_CoordinateLabel;
        private HPoint m_WorldCoordinate;

        /// <summary>
        /// Convenience overload that wraps the two doubles in a new HPoint and passes it to the
        /// point-taking constructor.
        /// </summary>
        public HCoordinateLabelChangedEventArgs(
            TextBlock coordinateLabel, double worldX, double worldY)
            : this (coordinateLabel, new HPoint(worldX, worldY))
        {
        }

        public HCoordinateLabelChangedEventArgs(
            TextBlock coordinateLabel, HPoint worldCoordinate)
        {
            this.CoordinateLabel = coordinateLabel;
            this.WorldCoordinate = worldCoordinate;
        }

        public TextBlock CoordinateLabel
        {
            get { return m_CoordinateLabel; }
            set { m_CoordinateLabel = value; }
        }

        public HPoint WorldCoordinate
        {
            get { return m_WorldCoordinate; }
            set { m_WorldCoordinate = value; }
        }

    }
}
