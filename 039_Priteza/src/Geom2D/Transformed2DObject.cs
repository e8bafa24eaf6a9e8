/*
 * Transformed2DObject places an Area shape with its own origin, X axis, location and rotation
 * angle. Matrix composes these on top of the parent transform in a fixed order: translate to the
 * origin, rotate to OrtX, optionally flip Y, translate by Location, then rotate by Angle in
 * degrees. Set copies another transformable's state, mapping its origin, axes and user vectors
 * through that object's ParentMatrix. Width and Thickness read the shape's bounds and, when
 * written, rescale the shape itself. GetObjectData writes the fields, and the serialization
 * constructor reads them back with defaults, so a stream without a key keeps that field's default.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom2D
{
	[Serializable()]
	public class Transformed2DObject : AbstractTransformable, ISerializable
	{
		#region DeepCloneable Members

		protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new Transformed2DObject(this, mapDict);
		}

		protected Transformed2DObject(Transformed2DObject s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
		{

			m_ortX = s.m_ortX;

			m_angle = s.m_angle;

			m_location = s.m_location;

			m_origin = s.m_origin;

			m_userOrigin = s.m_userOrigin;

			m_userOrtX = s.m_userOrtX;

		}

		#endregion

		#region Fields
		/// <summary>
		/// Origin, OrtX, Location and Angle start as zero, the unit X axis, zero and 0 degrees.
		/// </summary>
		private Point2D m_origin = Point2D.Zero;
		private Vector2D m_ortX = Vector2D.OrtX;
		private Point2D m_location = Point2D.Zero;
		private double m_angle = 0d;

		private Vector2D m_userOrigin;
		private Vector2D m_userOrtX = Vector2D.Zero;
		#endregion
		#region constructors

		public Transformed2DObject(Area shape)
			: base(null, shape)
		{
		}
		#endregion
		public override Point2D Origin
		{
			get
			{
				return m_origin;
			}
		}
		public void SetOrigin(Point2D p)
		{
			m_origin = p;
		}
		public override Vector2D OrtX
		{
			get { return m_ortX; }
			protected set { m_ortX = value; }
		}
		public override Point2D Location
		{
			get { return m_location; }
			set 
			{
				// A NaN location is ignored, leaving the previous value in place.
				if (!value.IsNaN())
				{
					m_location = value;
				}
			}
		}
		public override double Width
		{
			get
			{
				if (Shape == null) return Double.NaN;
				return Shape.GetBounds().Width;
			}
			set
			{
				// Scales X by the ratio of the new width to the current one; example: a width of 2
				// set to 4 scales by 2.
				AffineTransform at = new AffineTransform();
				at.Scale(value / Width, 1);
				Shape.Transform(at);
			}
		}
		public override double Thickness
		{
			get
			{
				if (Shape == null) return Double.NaN;
				return Shape.GetBounds().Height;
			}
			set
			{
				// Works like Width, but along Y, using the bounds height.
				AffineTransform at = new AffineTransform();
				at.Scale(1, value / Thickness);
				Shape.Transform(at);
			}
		}
		public override double Angle
		{
			get { return m_angle; }
			set 
			{
				m_angle = value;
			}
		}
		public void Set(AbstractTransformable obj)
		{
			Shape.Set(obj.Shape.Clone());
			// Origin, OrtX and the user vectors are mapped through obj.ParentMatrix, so they are
			// stored in the parent's coordinates, while Location and Angle are copied as they are.
			AffineTransform at = obj.ParentMatrix;
			m_origin = at.Transform(obj.Origin);
			m_ortX = at.Transform(obj.OrtX);
			Location = obj.Location;
			Angle = obj.Angle;
			Height = obj.Height;
			MountingHeight = obj.MountingHeight;
			UserLocationType = obj.UserLocationType;
			UserOrtX = obj.ParentMatrix.Transform(obj.UserOrtX);
			UserOrigin = obj.ParentMatrix.Transform(obj.UserOrigin);
		}

		public static Area NormalizeShape(Area shape_)
		{
			// Example: bounds starting at (3, -2) are translated by (-3, 2), so the copy's bounds
			// start at (0, 0).
			Area retVal = shape_.Clone();
			Rectangle2D rect = retVal.GetBounds();
			AffineTransform at = new AffineTransform();
			at.Translate(-rect.MinX, -rect.MinY);
			retVal.Transform(at);
			return retVal;
		}

		public void SetOrtX(Vector2D ortX)
		{
			OrtX = ortX;
		}

		public override Vector2D UserOrigin
		{
			get
			{
				return m_userOrigin;
			}
			set
			{
			   m_userOrigin = value;
			}
		}

		public override Vector2D UserOrtX
		{
			get
			{
				// A zero user X axis falls back to OrtX, and the fallback is stored, so later
				// reads return it even if OrtX changes.
				if (m_userOrtX.IsZero())
				{
					m_userOrtX = OrtX;
				}
				return m_userOrtX;
			}
			set
			{
			   m_userOrtX = value;
			}
		}

		protected void SetUserLocationTypeForSideConnector(SideFaceConnector connector, ConstructionFace face, RoomElement obj)
		{
			if (connector == null || face == null || obj == null)
			{
				 return;
			}
			// Acts only when the connector sits on this exact face instance and obj is unrotated
			// within 0.001. The connector's 3D user origin and X axis are each placed at the face
			// plane's base point and projected into the plane's 2D coordinates.
			if (ReferenceEquals(connector.Face, face) && Math.Abs(obj.Angle) < .001)
			{
				Plane pl = face.Surface.GetPlaneAt(face.StartPoint);
				Vector3D v3d = connector.UserOrigin;
				Point3D p3d = pl.BasePoint + v3d;
				Point2D p2d = pl.Project(p3d);
				UserOrigin = new Vector2D(Point2D.Zero, p2d);
				v3d = connector.UserOrtX;
				p3d = pl.BasePoint + v3d;
				p2d = pl.Project(p3d);
				UserOrtX = new Vector2D(Point2D.Zero, p2d);
				UserLocationType = obj.UserLocationType;
			}
		}

		public override AffineTransform Matrix
		{
			get
			{
				AffineTransform m = AbstractTransformable.GetParentTransformMartix(this);
				m.Translate(Origin.X, Origin.Y);
				m.Rotate(OrtX.GetAngle(Vector2D.OrtX));
				if (InvertedY)
				{
					m.Scale(1, -1);
				}
				// A NaN Location or Angle leaves that step out of the matrix.
				if (!double.IsNaN(Location.X) && !double.IsNaN(Location.Y))
				{
					m.Translate(Location.X, Location.Y);
				}
				if (!double.IsNaN(Angle))
				{
					m.Rotate(Angle * Math.PI / 180);
				}
				return m;
			}
		}

		#region Serialization

		protected Transformed2DObject(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			SerializationInfoEx siex = new SerializationInfoEx(info);
			// Each read falls back to the field's current value when its key is missing.
			// m_userOrtX falls back to m_ortX, so it must be read after m_ortX.
			m_angle = siex.GetValue("m_angle", m_angle);
			m_location = siex.GetValue("m_location", m_location);
			m_origin = siex.GetValue("m_origin", m_origin);
			m_ortX = siex.GetValue("m_ortX", m_ortX);
			m_userOrigin = siex.GetValue("m_userOrigin", Vector2D.Zero);
			m_userOrtX = siex.GetValue("m_userOrtX", m_ortX);
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_angle", m_angle);
			info.AddValue("m_location", m_location);
			info.AddValue("m_origin", m_origin);
			info.AddValue("m_ortX", m_ortX);
			info.AddValue("m_userOrigin", m_userOrigin);
			info.AddValue("m_userOrtX", m_userOrtX);
		}

		#endregion

	}
}
