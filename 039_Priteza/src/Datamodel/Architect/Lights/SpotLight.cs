/*
 * A light with a 3D direction, straight down by default, and a cutoff half-angle in degrees, 20 by
 * default. Its ground footprint is built by projecting the direction onto the XY plane, spreading
 * a wedge by ±Cutoff, and clipping it to a circle around the connector. Angle reads and sets the
 * ground heading against -Y. Copy, serialization and deep cloning each carry the direction and
 * cutoff alongside the base state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Lights.LightContainers;

namespace Priteza.Datamodel.Architect.Lights
{
	[Serializable]
	public class SpotLight : Light
	{
		public const double DEFAULT_CUTOFF = 20;
		
		//assume, that light placed at virtual plane, whis is collinear to X0Y
		public SpotLight() : base() { }

		private Vector3D m_direction = -Vector3D.OrtZ;
		public Vector3D Direction
		{
			get { return m_direction; }
			set { m_direction = value; }
		}

		private double m_cutoff = DEFAULT_CUTOFF;
		public double Cutoff
		{
			get { return m_cutoff; }
			set { m_cutoff = value; }
		}


		/// <summary>
		/// The footprint is a four-point wedge: from the location to the edge rotated by -Cutoff,
		/// to the tip of the scaled ground vector, to the edge rotated by +Cutoff, and back. It is
		/// intersected with a circle of radius maxDist.
		/// </summary>
		public override Area GetLightingShapeOnGround()
		{
		   var vector = Vector2D;
		   var location = new Point2D(Connector.Location.X, Connector.Location.Y);

		   // Converts degrees to radians, so a cutoff of 20 gives about 0.349.
		   double angle = Cutoff * Math.PI / 180.0;

		   // The ground vector already includes Radius and is scaled by Radius again. For a ground
		   // vector of length 6 and Radius 10, the wedge reaches 60.
		   var vectro_scaled = vector * Radius;

		   var vector_1 = vectro_scaled.Rotate(-angle);
		   var vector_2 = vectro_scaled.Rotate(+angle);

		   var point_1 = location + vector_1;
		   var point_2 = location + vector_2;
		   double maxDist = vector.Length() + Radius * Math.Tan(vector_2.GetAngle(vector_1) / 2.0); //equals to Yaxis[t] (parametric equation)

		   double x = Connector.Location.X;
		   double y = Connector.Location.Y;
		   // The ellipse's bounding box is a square of side 2*maxDist centred on the connector,
		   // which makes a circle of radius maxDist.
		   Area bounds = new Area(new Ellipse2D(x - maxDist, y - maxDist, maxDist * 2, maxDist * 2));
		   GeneralPath path = new GeneralPath();
		   path.MoveTo(location);
		   path.LineTo(point_1);
		   path.LineTo(location + vectro_scaled);
		   path.LineTo(point_2);
		   path.LineTo(location);
		   bounds.Intersect(new Area(path));
			return bounds;
		}
		private Vector2D Vector2D
		{
			get
			{
				// The plane through the origin spanned by X and Y is the ground onto which the
				// direction is projected.
				Plane prj = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY);
				// For example, with direction (0.6, 0, -0.8) and Radius 10, the point lies 6 along
				// X and 8 below the connector. Its projection gives a ground vector (6, 0) of
				// length 6.
				Point3D dirPoint = Connector.Location + Direction * Radius;
				Point2D prjPoint = prj.Project(dirPoint);
				Point2D location = new Point2D(Connector.Location.X, Connector.Location.Y);
				Vector2D ret = new Vector2D(location, prjPoint);
				return ret;
			}
		}

		private Vector2D Direction2D
		{
			get 
			{ 
				Vector2D ret = Vector2D;
				ret.Normalize();
				return ret;
			}
		}
		public double Angle
		{
			// The unsigned angle between the normalized ground direction and -Y, converted to
			// degrees.
			get { return Direction2D.GetAngle(-Vector2D.OrtY) * 180.0 / Math.PI; }
			set
			{
				// Changes under 0.01 degrees are ignored. Otherwise the ground direction is
				// rotated, keeping its length and the original Z.
				if (Math.Abs(value - Angle) < 0.01)
					return;
				Vector2D v = Direction2D.Rotate((value - Angle) * Math.PI / 180.0);
				// This is the length of the direction's XY part. For (0.6, 0, -0.8) it is 0.6, so
				// turning to Y gives (0, ±0.6, -0.8), which is already unit length.
				double horizontal = Math.Sqrt(Direction.X * Direction.X + Direction.Y * Direction.Y);
				Vector3D v3 = new Vector3D(v.X * horizontal, v.Y * horizontal, Direction.Z);
				v3.Normalize();
				Direction = v3;
			}
		}
		#region copy


		public override Light Copy()
		{
			// This relies on base.Copy creating a SpotLight; otherwise the as-cast yields null.
			SpotLight result = base.Copy() as SpotLight;
			result.Cutoff = m_cutoff;
			result.Direction = m_direction;
			return result;
		}
		#endregion

		#region serialization

		protected SpotLight(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The keys must match those written in GetObjectData below.
			m_direction = (Vector3D)info.GetValue("m_direction", typeof(Vector3D));
			m_cutoff = info.GetDouble("m_cutoff");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_direction", m_direction);
			info.AddValue("m_cutoff", m_cutoff);
		}

		#endregion

		#region solid model

		/// <summary>
		/// Passes mapDict to the private constructor so that the base can map the references it
		/// shares during a deep clone.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new SpotLight(this, mapDict);
		}

		private SpotLight(SpotLight s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_direction = s.m_direction;
			m_cutoff = s.m_cutoff;
		}

		#endregion        
	}
}
