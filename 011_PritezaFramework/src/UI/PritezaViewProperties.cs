/*
 * Extends the view settings with two drawing switches, one for the title and one for draft
 * elements. Every constructor ends in the first one. That constructor copies an existing
 * ViewProperties through the base copy constructor and then stores the two switches. The longer
 * overloads first build that ViewProperties from loose values.
 */
namespace Priteza.Framework.UI
{
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;

    public class PritezaViewProperties : ViewProperties
    {
        public PritezaViewProperties(
            ViewProperties viewProperties,
            bool enableDrawTitle,
            bool enableDrawDraftElements)
            : base(viewProperties)
        {
            this.EnableDrawTitle = enableDrawTitle;
            this.EnableDrawDraftElements = enableDrawDraftElements;
        }

        /// <summary>
        /// Leaves PrintPreviewMode false, because the eight-value ViewProperties constructor it
        /// builds never sets that flag; use the overload that takes printPreviewMode to turn it on.
        /// </summary>
        public PritezaViewProperties(
            double scale,
            double unitScale,
            Point2D offset,
            Rectangle2D area,
            Rectangle2D clip,
            double angle,
            bool enableDrawGrid,
            double gridDensity,
            bool enableDrawTitle,
            bool enableDrawDraftElements)
            : this(
            new ViewProperties(
            scale, unitScale, offset, area, clip, angle,
            enableDrawGrid, gridDensity),
            enableDrawTitle, enableDrawDraftElements)
        {
        }

        public PritezaViewProperties(
            double scale,
            double unitScale,
            Point2D offset,
            Rectangle2D area,
            Rectangle2D clip,
            double angle,
            bool enableDrawGrid,
            double gridDensity,
            bool enableDrawTitle,
            bool enableDrawDraftElements,
            bool printPreviewMode)
            : this(
            new ViewProperties(
            scale, unitScale, offset, area, clip, angle,
            enableDrawGrid, gridDensity, printPreviewMode),
            enableDrawTitle, enableDrawDraftElements)
        {
        }

        /// <summary>
        /// Assigned only in the constructor, and the private setter keeps the value fixed after
        /// construction.
        /// </summary>
        public bool EnableDrawTitle
        {
            get;
            private set;
        }

        public bool EnableDrawDraftElements
        {
            get;
            private set;
        }
    }
}
