using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect.Layouts
{
    /// <summary>
    /// Single struct that holds a wall segment and a collection of points projected on the segment during calculated in a layout combination
    /// </summary>
    internal struct CombinationLocations
    {
        #region Fields

        /// <summary>
        /// A struct field, so copies of a CombinationLocations share this one collection while the
        /// segment is copied per value.
        /// </summary>
        private Segment2D m_segment;
        private Point2DCollection m_points;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="segment"></param>
        public CombinationLocations(Segment2D segment)
        {
            m_segment = segment;
            // Created here so Points is never null for an instance built with this constructor; a
            // default(CombinationLocations) still has a null collection.
            m_points = new Point2DCollection();
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the wall segment.
        /// </summary>
        /// <value>
        /// The segment.
        /// </value>
        public Segment2D Segment
        {
            get { return m_segment; }
            set { m_segment = value; }
        }

        /// <summary>
        /// Gets the points.
        /// </summary>
        /// <value>
        /// The points.
        /// </value>
        public Point2DCollection Points
        {
            // No setter, so points are added to the collection in place rather than by replacing
            // it.
            get { return m_points; }
        }

        #endregion // Properties
    }
}
