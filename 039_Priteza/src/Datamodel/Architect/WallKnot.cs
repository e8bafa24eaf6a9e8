/*
 * A junction point where walls meet. It keeps its 2D position and the walls that touch it. Moving
 * the point writes it into the matching face end points of each wall, then asks every wall at each
 * wall's opposite knot to recompute its corner points. It also serves as a snap target that always
 * returns its own point. It builds a small circle for drawing and tells whether two knots may be
 * joined. Position and wall list are serialized and deep cloned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect
{
	/// <summary>
	/// Описывает "узел", к которому стыкуются стороны .
	/// </summary>
	[Serializable()]
	public class WallKnot : AbstractChild, ISnap
	{
		#region Public Constructors
		public WallKnot() : base()
		{
			m_walls = new WallCollection();
		}
		#endregion //Public Constructors

		#region Public Properties

		public Point2D Point
		{
			get 
			{
				return m_point;
			}
			set 
			{
				// An unchanged point returns early, so setting the same value never triggers an
				// update.
				if(m_point == value)
					return;
				m_point = value;
				this.Update();
			}
		}

		public override void Update()
		{
			//Обновляем точки стен.
			foreach(Wall w in this.Walls)
			{
				// At the start knot, the left front face ends here and the left back face starts
				// here. At the end knot, it is the reverse on the right side. A wall whose both
				// knots are this one takes only the start branch.
				if(this == w.StartKnot)
				{
					w.LeftFrontFace.EndPoint = Point;
					w.LeftBackFace.StartPoint = Point;
					w.UpdateArcFacesShapes();
				}
				else if(this == w.EndKnot)
				{
					w.RightFrontFace.StartPoint = Point;
					w.RightBackFace.EndPoint = Point;
					w.UpdateArcFacesShapes();
				}
			}
			//Обновляем угловые точки стен, примыкающих к противоположным узлам
			foreach(Wall w in this.Walls)
			{
				foreach(Wall w1 in w.GetOppositeKnot(this).Walls)
					w1.UpdateCornerPoints();
			}
		}

		/// <summary>
		/// перечень стен, проходящих через точку
		/// </summary>
		public WallCollection Walls
		{
			get
			{
				return m_walls;
			}
		}

		#endregion //Public Properties

		#region ISnap Members

		public Point2D Transform( Point2D p )
		{
			// Ignores the input, so snapping any point lands exactly on the knot.
			return Point;
		}
		#endregion

		#region Public Methdos

		/// <summary>
		/// Нет ли у узла прилегающих стен.
		/// </summary>
		public bool IsEmpty()
		{
			return Walls.Count == 0;
		}

		/// <summary>
		/// Получить форму поперечного сечения в уровне Земли.
		/// </summary>
		public Area ShapeOnGround
		{
			get
			{
				//Чтоб можно было что-то хоть нарисовать, вписываем в узел вместо звезды эллипс,
				//ширина которого зависит от толщины самой тонкой стены
				Area res = new Area();
				// With no walls, the start value 1 gives a circle of diameter 0.7. Otherwise 99999
				// is only a starting value for the minimum search below.
				double thickness = Walls.Count == 0 ? 1 :  99999;
				double minWallLength = thickness;
				GeneralPath path = new GeneralPath();
				foreach(Wall w in Walls)
				{
					thickness = Math.Min(thickness, w.Thickness);
					minWallLength = Math.Min(minWallLength, w.Length);
				}
				// The diameter is 0.7 × the thinnest wall, limited by the shortest wall once that
				// is longer than 15. Example: thicknesses 200 and 300 with lengths 1000 and 100
				// give min(140, 100) = 100. With lengths 1000 and 10, the limit is skipped and the
				// result stays 140.
				thickness *= 0.7;
				if(minWallLength > 15)
					thickness = Math.Min(thickness, minWallLength);
				res.Add(
					new Area(
						new Ellipse2D(
							Point.X - thickness / 2,
							Point.Y - thickness / 2,
							thickness,
							thickness
							)
						)
					);
				return res;
			}
		}

		#region Checking-In-Constructor API

		/// <summary>
		/// Проверяет, имеет ли точка право стыковаться с данной.
		/// </summary>
		public bool IsAdjacent( WallKnot knot )
		{
			// Refuses a join when the two knots share a wall. It also refuses when a wall starts
			// at this knot while another starts at the other knot, and likewise for two ends. A
			// knot with no walls always passes.
			foreach(Wall w1 in this.Walls)
			{
				foreach(Wall w2 in knot.Walls)
				{
					if(w1 == w2)
						return false;
					if(this == w1.StartKnot && knot== w2.StartKnot)
						return false;
					if(this == w1.EndKnot && knot== w2.EndKnot)
						return false;
				}
			}
			return true;
		}

		#endregion

		#region Copy-ctor

		public WallKnot Copy()
		{
			// The copy has the same point but no walls and no parent. The Point setter's update
			// runs with an empty wall list.
			WallKnot res = new WallKnot();
			res.Point = this.Point;
			return res;
		}

		#endregion

		#endregion //Public Methdos

		#region Aggreagation

		/// <summary>
		/// Родитель - уровень.
		/// </summary>
		public Level Level
		{
			get
			{
				return Parent as Level;
			}
		}

		public Document.Document Document
		{
			get
			{
				// Gives null when the knot has no parent level.
				switch(Level != null)
				{
					case true:
						return Level.Document;
					default:
						return null;
				}
			}
		}

		#endregion //Aggreagation

		#region Serialization

		#region BinarySerialization

		protected WallKnot( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
			m_point = (Point2D)info.GetValue("m_point", typeof(Point2D));
			m_walls = (WallCollection)info.GetValue("m_walls", typeof(WallCollection));
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData(info, context);
			info.AddValue("m_point", m_point);
			info.AddValue("m_walls", m_walls);
		}

		#endregion //BinarySerialization

		#region DeepClone

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new WallKnot(this, mapDict);
		}

		private WallKnot(WallKnot s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
		{
			this.m_point = s.m_point;
			// Builds a new collection with no level parent and fills it with the walls cloned
			// through the shared map.
			m_walls = new WallCollection();
			foreach(Wall w in s.m_walls)
				m_walls.AddSilent((Wall)w.DeepClone(mapDict));
		}

		#endregion //DeepClone

		#endregion //Serialization

		#region Private fields

		private Point2D m_point = new Point2D();
		protected WallCollection m_walls = null;

		#endregion //Private fields
	}
}
