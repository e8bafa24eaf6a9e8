/*
 * Bundles the values that describe one state of a view so they can be passed around as a single
 * object. Every property has a private setter and is assigned only in the constructors, so an
 * instance does not change after it is built. The eight-value constructor sets everything except
 * PrintPreviewMode, and the nine-value one chains to it and then adds that flag. The copy
 * constructor reads all nine values from another instance.
 */
namespace Priteza.Framework.UI
{
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;

    public class ViewProperties
    {
        public ViewProperties(
            double scale,
            double unitScale,
            Point2D offset,
            Rectangle2D area,
            Rectangle2D clip,
            double angle,
            bool enableDrawGrid,
            double gridDensity)
        {
            this.Scale = scale;
            this.Offset = offset;
            this.Area = area;
            this.ClipRectangle = clip;
            this.Angle = angle;
            this.EnableDrawGrid = enableDrawGrid;
            this.UnitScale = unitScale;
            this.GridDensity = gridDensity;
        }

        /// <summary>
        /// Chains to the eight-value constructor first, then sets the print preview flag, which
        /// otherwise keeps its default of false.
        /// </summary>
        public ViewProperties(
            double scale,
            double unitScale,
            Point2D offset,
            Rectangle2D area,
            Rectangle2D clip,
            double angle,
            bool enableDrawGrid,
            double gridDensity,
            bool printPreviewMode)
            : this(
            scale, unitScale, offset, area, clip, angle,
            enableDrawGrid, gridDensity)
        {
            this.PrintPreviewMode = printPreviewMode;
        }

        /// <summary>
        /// Passes all nine values through the nine-value constructor, so the print preview flag is
        /// carried over as well. A null argument throws NullReferenceException as soon as its first
        /// property is read.
        /// </summary>
        public ViewProperties(ViewProperties properties)
            : this(
            properties.Scale, properties.UnitScale, properties.Offset, properties.Area, properties.ClipRectangle, properties.Angle,
            properties.EnableDrawGrid, properties.GridDensity, properties.PrintPreviewMode)
        {
        }

        /// <summary>
        /// Scale of view
        /// </summary>
        public double Scale
        {
            get;
            private set;
        }

        /// <summary>
        /// Unit scale of view
        /// </summary>
        public double UnitScale
        {
            get;
            private set;
        }

        /// <summary>
        /// Get an object offset
        /// </summary>
        public Point2D Offset
        {
            get;
            private set;
        }

        /// <summary>
        /// An approximately area object in model coordinates
        /// </summary>
        public Rectangle2D Area
        {
            get;
            private set;
        }

        /// <summary>
        /// Clip rectangle
        /// </summary>
        public Rectangle2D ClipRectangle
        {
            get;
            private set;
        }

        /// <summary>
        /// Enable drawing grid
        /// </summary>
        public bool EnableDrawGrid
        {
            get;
            private set;
        }

        /// <summary>
        /// Grid density
        /// </summary>
        public double GridDensity
        {
            get;
            private set;
        }

        /// <summary>
        /// Angle of view
        /// </summary>
        public double Angle
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays false unless the nine-value constructor or the copy constructor supplies a value.
        /// </summary>
        public bool PrintPreviewMode
        {
            get;
            private set;
        }
    }
}
