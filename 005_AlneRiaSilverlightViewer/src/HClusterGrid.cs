/*
 * Represents one cell of the clustering grid. It pairs a "col_row" id and the cell's map rectangle
 * with the placements that fall inside it. The centroid of those placements is where a cluster
 * graphic is drawn.
 */
using System.Collections.ObjectModel;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    internal class HClusterGrid : IRequireId
    {
        private Collection<HPlacement> _placements;
        private HRectangle _extent;
        private string _id;

        public HClusterGrid(string id, HRectangle extent)
        {
            this.Id = id;
            this.Extent = extent;
            this._placements = new Collection<HPlacement>();
        }
        public HRectangle Extent
        {
            get
            {
                return _extent;
            }
            set
            {
                _extent = value;
            }
        }
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        /// <summary>
        /// Read-only reference. HClusterPlacementOverlay.CountPlacementsInEachGrid fills it after
        /// the grid is created.
        /// </summary>
        public Collection<HPlacement> Placements
        {
            get
            {
                return _placements;
            }
        }
        /// <summary>
        /// Rebuilt on every read from copies of the placement positions, so it always reflects the
        /// current Placements contents.
        /// </summary>
        public HPoint Centroid
        {
            get
            {
                HMultipoint multiPoint = new HMultipoint();
                foreach (HPlacement placement in this.Placements)
                {
                    multiPoint.Points.Add(new HPoint(placement.Position.X, placement.Position.Y));
                }
                return multiPoint.Centroid;
            }
        }
    }
}
