using System;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Layouts
{
	/// <summary>
	/// Simple class to hold information for the reuleaux gui combinations
	/// </summary>
	public sealed class CombinationPlace
	{
		#region Fields

		/// <summary>
		/// Not readonly because NoPlace sets it from an object initializer after construction.
		/// </summary>
		private bool m_canPlace;
		private readonly SaniObjectType m_type;
		private readonly Segment2D m_placeSegment;
		private readonly Point2D m_placePoint;
		private readonly Area m_objectArea;
		private readonly Area m_walkArea;
		private readonly AbstractConnector m_connector;
		private readonly double m_height;
		private readonly double m_mountingHeight;
		private readonly double m_absoluteWidth;
		private readonly SaniMuralTypes m_muralType;

		#endregion // Fields

		/// <summary>
		/// Builds a new instance on every read, so two NoPlace values are never the same reference;
		/// check CanPlace rather than comparing to NoPlace.
		/// </summary>
		public static CombinationPlace NoPlace
		{
			get
			{
				// The WC type and NaN values only fill the fields; with CanPlace false no field of
				// this instance describes a real placement.
				return
					new CombinationPlace(SaniObjectType.WC, null, null, Point2D.NaN, null, null, Double.NaN,
					                     Double.NaN, Double.NaN, SaniMuralTypes.No)
						{
							m_canPlace = false
						};
			}
		}

		#region Constructors

		/// <summary>
		/// Default constructor of the combination place. Sets all private fields to the values provided parameter values.
		/// </summary>
		public CombinationPlace(SaniObjectType type, AbstractConnector connector, Segment2D placeSegment, Point2D placePoint, Area objectArea, Area walkArea, double height, double mountingHeight, double absoluteWidth, SaniMuralTypes muralType)
		{
			m_type = type;
			// Every constructed place counts as placeable; only NoPlace clears this flag, through
			// the object initializer after the constructor has run.
			m_canPlace = true;
			m_connector = connector;
			m_placeSegment = placeSegment;
			m_placePoint = placePoint;
			m_objectArea = objectArea;
			m_walkArea = walkArea;
			m_height = height;
			m_mountingHeight = mountingHeight;
			m_absoluteWidth = absoluteWidth;
			m_muralType = muralType;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Gets a value indicating whether this instance can place.
		/// </summary>
		/// <value><c>true</c> if this instance can place; otherwise, <c>false</c>.</value>
		public bool CanPlace
		{
			get { return m_canPlace; }
		}

		/// <summary>
		/// Gets the type of the sanitary object to create.
		/// </summary>
		/// <value>The type.</value>
		public SaniObjectType Type
		{
			get { return m_type; }
		}

		/// <summary>
		/// Gets the place segment.
		/// </summary>
		/// <value>The place segment.</value>
		public Segment2D PlaceSegment
		{
			get { return m_placeSegment; }
		}

		/// <summary>
		/// Gets the place point.
		/// </summary>
		/// <value>The place point.</value>
		public Point2D PlacePoint
		{
			get { return m_placePoint; }
		}

		/// <summary>
		/// Gets or sets the snapped point.
		/// </summary>
		/// <value>The snapped point.</value>
		public Point2D SnappedPoint { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is snapped.
		/// </summary>
		/// <value><c>true</c> if this instance is snapped; otherwise, <c>false</c>.</value>
		public bool IsSnapped{ get; set; }

		/// <summary>
		/// Gets the object area.
		/// </summary>
		/// <value>The object area.</value>
		public Area ObjectArea
		{
			get { return m_objectArea; }
		}

		/// <summary>
		/// Gets the walk area.
		/// </summary>
		/// <value>The walk area.</value>
		public Area WalkArea
		{
			get { return m_walkArea; }
		}

		/// <summary>
		/// Gets the connector.
		/// </summary>
		/// <value>The connector.</value>
		public AbstractConnector Connector
		{
			get { return m_connector; }
		}

		/// <summary>
		/// Gets the height of the place.
		/// </summary>
		/// <value>The height.</value>
		public double Height
		{
			get { return m_height; }
		}

		/// <summary>
		/// Gets the height of the mounting.
		/// </summary>
		/// <value>The height of the mounting.</value>
		public double MountingHeight
		{
			get { return m_mountingHeight; }
		}

		/// <summary>
		/// Gets the width of the place to use.
		/// </summary>
		/// <value>The width.</value>
		public double AbsoluteWidth
		{
			get { return m_absoluteWidth; }
		}

		/// <summary>
		/// Gets the type of the mural that is being used.
		/// </summary>
		/// <value>The type of the mural.</value>
		public SaniMuralTypes MuralType
		{
			get { return m_muralType; }
		}

		#endregion // Properties
	}
}
