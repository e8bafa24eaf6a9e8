/*
 * Places an element's local 2D shape on the plan, using the global connector of an attached
 * connectable object. Matrix builds its transform from that connector, and ShapeOnPlane applies it
 * to the stored Area. The user-location properties convert between the stored Location and a
 * chosen reference point on the element (top-left, top-center, top-right or center). For the X
 * coordinate this point can also be measured along a user axis. A bitmap is cached lazily through
 * the overridable UpdateBitmap, and the bitmap fields are not serialized.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using static Priteza.Datamodel.Architect.RoomElement;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Color = System.Drawing.Color;

namespace Priteza.Geom2D
{
	[Serializable]
	public abstract class AbstractTransformable
		: DeepCloneable,IDisposable,ISerializable
	{
		/// <summary>
		/// Not serialized and not restored by the serialization constructor, so a deserialized
		/// instance has no object and Matrix returns an identity transform.
		/// </summary>
		[NonSerialized] private readonly IConnectable m_connectableObject;
		private readonly Area m_shape;
		private bool m_invertedY;
		private GeneralPath m_segments;
		[NonSerialized] private Image m_bitmap;
		[NonSerialized] private Rectangle2D m_bitmapBounds;
		[NonSerialized] private float m_bitmapTransparency;
		[NonSerialized] private bool m_alwaysUseBitmap;
		private UserLocationTypes m_userLocationType;

		#region Default Implementation
		#region Abstract properties

		public abstract Point2D Origin { get; }
		public abstract Vector2D OrtX { get; protected set; }
		public abstract Point2D Location { get; set; }
		public abstract Double Width { get; set; }
		public abstract Double Thickness { get; set; }
		public abstract Double Angle { get; set; }
		public abstract Vector2D UserOrigin { get; set; }
		public abstract Vector2D UserOrtX { get; set; }

		/// <summary>
		/// -1 stays as the value whenever the constructor does not receive both a connectable
		/// object and a shape.
		/// </summary>
		private double m_height = -1;
		private double m_mountingHeight = -1;

		#endregion
		protected AbstractTransformable()
		{
			// NaN marks the side length as unknown until a side-face connector or deserialized
			// data supplies it.
			OrtXLength = Double.NaN;
		}
		protected AbstractTransformable(IConnectable connectableObject, Area shape)
		{
			OrtXLength = Double.NaN;
			m_connectableObject = connectableObject;

			if (shape != null)
			{
				// A clone is stored, so later edits to the caller's Area do not reshape this
				// element.
				m_shape = (Area)shape.Clone();
			}

			if (connectableObject != null && shape != null)
			{
				m_height = connectableObject.Height;
				m_mountingHeight = connectableObject.MountingHeight;
			}

			// Only a SideFaceConnector supplies a side length; with any other connector OrtXLength
			// stays NaN.
			if (connectableObject != null && connectableObject.Connector is SideFaceConnector)
			{
				OrtXLength = connectableObject.Connector.Length;
			}
		}

		public IConnectable Object
		{
			get { return m_connectableObject; }
		}

		
		public Area Shape
		{
			get { return m_shape; }
		}

		#region Transformation
		/// <summary>
		/// Returns the identity transform when the object, its connector or the connector's parent
		/// is missing; otherwise it returns the parent's own 2D matrix.
		/// </summary>
		protected static AffineTransform GetParentTransformMartix(AbstractTransformable obj)
		{
			var trans = new AffineTransform();

			if (obj.m_connectableObject == null)
				return trans;

			if (obj.m_connectableObject.Connector == null)
				return trans;

			if (obj.m_connectableObject.Connector.Parent == null)
				return trans;

			return obj.m_connectableObject.Connector.Parent.GetMatrix2D();
		}

		/// <summary>
		/// Concatenates, in this order: translate to the connector origin, rotate to the
		/// connector's X axis, mirror Y if InvertedY, translate by Location, then rotate by
		/// RotationZ. Location is skipped if either coordinate is NaN, and RotationZ is skipped if
		/// NaN. RotationZ is in degrees, so 90 becomes PI/2.
		/// </summary>
		public static AffineTransform GetTransformMartix(AbstractTransformable obj)
		{
			var trans = new AffineTransform();

			if (obj.m_connectableObject == null)
				return trans;

			Point2D p = obj.m_connectableObject.GlobalConnector.Origin.ToPointXY();
			trans.Translate(p.X,p.Y);
			var v = new Vector2D(obj.m_connectableObject.GlobalConnector.OrtX.X, obj.m_connectableObject.GlobalConnector.OrtX.Y);
			// The axis is normalized first, so only its direction sets the rotation angle and its
			// length does not.
			v.Normalize();
			trans.Rotate(v.GetAngle(Vector2D.OrtX));

			if (obj.InvertedY)
			{
				trans.Scale(1, -1);
			}
			p = obj.m_connectableObject.GlobalConnector.Location.ToPointXY();
			if (!(Double.IsNaN(p.X) || Double.IsNaN(p.Y)))
			{
				trans.Translate(p.X,p.Y);
			}

			if (!Double.IsNaN(obj.m_connectableObject.GlobalConnector.RotationZ))
			{
				trans.Rotate((obj.m_connectableObject.GlobalConnector.RotationZ)*Math.PI/180);
			}

			return trans;
		}

		/// <summary>
		/// Affine transformation from Object coordinates to Global coordinates
		/// </summary>
		public virtual AffineTransform Matrix
		{
			get { return GetTransformMartix(this); }
		}
		/// <summary>
		/// Affine transformation from Object coordinates to its Parent coordinates
		/// </summary>
		public AffineTransform ParentMatrix
		{
			get { return GetParentTransformMartix(this); }
		}
		public Area ShapeOnPlane
		{
			get { return Matrix.CreateTransformedArea(Shape); }
		}

		#endregion

		/// <summary>
		/// Copies this element's placement onto obj. Angle, Location and UserLocationType are
		/// always assigned, but each size setter runs only when the values differ by more than
		/// 0.00001.
		/// </summary>
		public void SetTo(AbstractTransformable obj)
		{
			obj.Angle = Angle;
			obj.Location = Location;
			if (Math.Abs(obj.Width - Width) > 0.00001)
			{
				obj.Width = Width;
			}
			if (Math.Abs(obj.Thickness - Thickness) > 0.00001)
			{
				obj.Thickness = Thickness;
			}
			if (Math.Abs(obj.Height - Height) > 0.00001)
			{
				obj.Height = Height;
			}
			if (Math.Abs(obj.MountingHeight - MountingHeight) > 0.00001)
			{
				obj.MountingHeight = MountingHeight;
			}
			obj.UserLocationType = UserLocationType;
		}

		public bool InvertedY
		{
			get { return m_invertedY; }
			set { m_invertedY = value; }
		}

		/// <summary>
		/// Represents additional segments of the cross-section projection
		/// </summary>
		public GeneralPath Segments
		{
			get { return m_segments; }
			set { m_segments = value; }
		}

		public virtual double Height
		{
			get { return m_height; }
			set { m_height = value; }
		}

		public virtual double MountingHeight
		{
			get { return m_mountingHeight; }
			set { m_mountingHeight = value; }
		}

		/// <summary>
		/// The base UpdateBitmap does nothing, so the bitmap stays null unless a derived class
		/// overrides it.
		/// </summary>
		public void UpdateBitmapIfNecessary()
		{
			if (m_bitmap == null)
			{
				UpdateBitmap();
			}
		}

		#region Bitmap 
		public Image Bitmap
		{
			get
			{
				// Returns null unless AlwaysUseBitmap is set or the global RoomObject view mode is
				// Bitmap; otherwise it builds the bitmap on first access.
				if ((!AlwaysUseBitmap) && (RoomObject.ViewMode != RoomObject.ViewModes.Bitmap))
					return null;
				if (m_bitmap == null)
				{
					UpdateBitmap();
				}

				return m_bitmap;
			}
			set { m_bitmap = value; }
		}

		public Rectangle2D BitmapBounds
		{
			// Falls back to the shape's bounds when no explicit bounds were set, and gives null if
			// there is no shape either.
			get { return m_bitmapBounds ?? Shape?.GetBounds(); }
			set { m_bitmapBounds = value; }
		}

		public float BitmapTransparency
		{
			get { return m_bitmapTransparency; }
			set
			{
				// Clamps the value to the range 0..1, so 1.5 is stored as 1 and -0.2 as 0.
				if (value < 0)
				{
					m_bitmapTransparency = 0;
				}
				else if (value > 1)
				{
					m_bitmapTransparency = 1;
				}
				else
				{
					m_bitmapTransparency = value;
				}
			}
		}

		public bool AlwaysUseBitmap
		{
			get { return m_alwaysUseBitmap; }
			set { m_alwaysUseBitmap = value; }
		}

		protected void DisposeBitmap()
		{
			if (m_bitmap != null)
			{
				m_bitmap.Dispose();
			}
		}

		protected virtual void UpdateBitmap()
		{
		}

		public virtual void Dispose()
		{
			DisposeBitmap();
		}
		#endregion Bitmap

		// длина стороны комнаты, к которой присоединяется елемент (окно, дверь, мебель, прочая техника, офисная мебель и пр.)
		public double OrtXLength { get; set; }

		public UserLocationTypes UserLocationType
		{
			get { return m_userLocationType; }
			set { m_userLocationType = value; }
		}

		#region abstract transform members
		/// <summary>
		/// The whole Location is replaced with the Y kept, so the abstract Location setter in the
		/// derived class runs.
		/// </summary>
		public double LocationX
		{
			get { return Location.X; }
			set { Location = new Point2D(value, Location.Y); }
		}

		public double LocationY
		{
			get { return Location.Y; }
			set { Location= new Point2D(Location.X, value); }
		}

		public Point2D UserLocation
		{
			get
			{
				Vector2D v;
				// Offsets Location to the chosen reference point along the element's angle. With
				// Width 2 and Angle 90, TopRight gives about (0, 2). Center offsets by half width
				// and half thickness, rotated together.
				switch (UserLocationType)
				{
					case UserLocationTypes.TopLeft:
						v = Vector2D.Zero;
						break;
					case UserLocationTypes.TopCenter:
						 var w = Width / 2;
						v = new Vector2D(GetUserLocationXShift(w), GetUserLocationYShift(w));
						break;
					case UserLocationTypes.TopRight:
						v = new Vector2D(GetUserLocationXShift(Width), GetUserLocationYShift(Width));
						break;
					case UserLocationTypes.Center:
						var uv = new Vector2D(Width / 2, Thickness / 2);
						v = uv.Rotate(Angle / 180 * Math.PI);
						break;
					default:
						v = Vector2D.Zero;
						break;
				}
				var vuserlocation = Location + v;
				// With no user origin the reference point is returned as is.
				if (UserOrigin.IsZero()) return vuserlocation;

				var uo = new Vector2D(UserOrigin.X, UserOrigin.Y);
				var uox = UserOrtX;
				var ox = OrtX;
				// Scales OrtX by the point's X and subtracts the user origin; the length of the
				// result becomes the new X. Its sign is negative when the projection on OrtX and
				// the OrtX·UserOrtX product have opposite signs. Example: OrtX (1,0), origin
				// (3,0), UserOrtX (1,0), X 1 gives wv (-2,0), p -2, so X is -2.
				var wv = vuserlocation.X * ox - uo;
				var dp = ox.X*wv.X + ox.Y*wv.Y;
				var ouxDp = ox.X*uox.X + ox.Y*uox.Y;
				var p = dp*ouxDp;

				var val = wv.Length();
				if ( p < 0)
					val = -val;
				return new Point2D(val, vuserlocation.Y);
			}
		}

		public double UserLocationX
		{
			get { return UserLocation.X; }
			set
			{
				// Maps the user axis and user origin back through the inverse Matrix and rotates
				// them by Angle (0 if NaN). It then places the reference point at origin +
				// axis*value and removes that point's shift to get LocationX.
				var userOrtX = UserOrtX;
				userOrtX = Matrix.Inverse.Transform(userOrtX);
				double angle =Double.IsNaN(Angle) ? 0 : Angle/180*Math.PI;
				userOrtX = userOrtX.Rotate(angle);

				var userO = UserOrigin;
				userO = Matrix.Inverse.Transform(userO);
				userO = userO.Rotate(angle);

				var userP = userO + userOrtX*value;
				switch (UserLocationType)
				{
					case UserLocationTypes.TopLeft:
						LocationX = userP.X;
						break;
					case UserLocationTypes.TopCenter:
						LocationX = userP.X - GetUserLocationXShift(Width/2);
						break;
					case UserLocationTypes.TopRight:
						LocationX = userP.X - GetUserLocationXShift(Width);
						break;
					case UserLocationTypes.Center:
						// Center has no closed form here, so LocationX moves by the gap between
						// the requested and current value.
						LocationX += (value - UserLocationX);
						break;
					default:
						LocationX=userP.X;
						break;
				}
			}
		}

		/// <summary>
		/// Projects a length onto X along Angle; a NaN angle counts as 0°, so 4 at 60° gives 2 and
		/// 4 at NaN gives 4.
		/// </summary>
		private double GetUserLocationXShift(double shiftX)
		{
			if (Double.IsNaN(Angle))
				return shiftX;
			return shiftX*Math.Cos(Angle/180*Math.PI);
		}


		/// <summary>
		/// Y part of the same projection: 4 at 60° gives about 3.46, and a NaN angle gives 0.
		/// </summary>
		private double GetUserLocationYShift(double shiftX)
		{
			if (Double.IsNaN(Angle))
				return 0;
			return shiftX*Math.Sin(Angle/180*Math.PI);
		}


		/// <summary>
		/// Returns the Y of the same reference point as UserLocation, but without the user-origin
		/// conversion.
		/// </summary>
		public double UserLocationY
		{
			get
			{
				switch (UserLocationType)
				{
					case UserLocationTypes.TopLeft:
						return LocationY;
					case UserLocationTypes.TopCenter:
						return LocationY + GetUserLocationYShift(Width / 2);
					case UserLocationTypes.TopRight:
						return LocationY + GetUserLocationYShift(Width);
					case UserLocationTypes.Center:
						var uv = new Vector2D(Width / 2, Thickness / 2);
						var v = uv.Rotate(Angle / 180 * Math.PI);
						return (Location +v).Y;
					default:
						return LocationY;
				}
			}
			set
			{
				switch (UserLocationType)
				{
					case UserLocationTypes.TopLeft:
						LocationY = value;
						break;
					case UserLocationTypes.TopCenter:
					case UserLocationTypes.TopRight:
						// The offset does not depend on LocationY, so shifting by the difference
						// lands exactly: a current value of 5 and a requested 7 move LocationY by
						// 2.
						LocationY += (value - UserLocationY);
						break;
					
					case UserLocationTypes.Center:
						LocationY += (value - UserLocationY);
						break;
					default:
						LocationY = value;
						break;
				}
			}

		}
		#endregion

		#endregion
		#region serialization
		/// <summary>
		/// Keys must match GetObjectData; OrtXLength is read from "m_length". The connectable
		/// object is not restored here.
		/// </summary>
		protected AbstractTransformable(SerializationInfo info, StreamingContext context)
		{
			var si = new SerializationInfoEx(info);

			m_height = si.GetValue("m_height", m_height);
			m_invertedY = si.GetValue("m_invertedY", m_invertedY);
			OrtXLength = si.GetValue("m_length", OrtXLength);
			m_mountingHeight = si.GetValue("m_mountingHeight", m_mountingHeight);
			m_shape = si.GetValue("m_shape", m_shape);
			m_userLocationType = si.GetValue("m_userLocationType", m_userLocationType);
			m_segments = si.GetValue("m_segments", m_segments);
			m_userLocationType = si.GetValue("m_userLocationType", UserLocationTypes.TopLeft);
		}

		/// <summary>
		/// Bitmap state and the connectable object are not written; only geometry, heights, the
		/// mirror flag and the reference-point type are written.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_height", m_height);
			info.AddValue("m_invertedY", m_invertedY);
			info.AddValue("m_length", OrtXLength);
			info.AddValue("m_mountingHeight", m_mountingHeight);
			info.AddValue("m_shape", m_shape);
			info.AddValue("m_userLocationType", m_userLocationType);
			info.AddValue("m_segments", m_segments);
		}
		#endregion

		#region Clone implemenation
		/// <summary>
		/// The connectable object is deep-cloned through mapDict only if it is a DeepCloneable;
		/// otherwise the copy has none. The bitmap is cloned so each copy can dispose its own.
		/// BitmapBounds is not copied, so the copy's BitmapBounds falls back to its shape's bounds.
		/// </summary>
		protected AbstractTransformable(AbstractTransformable s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_alwaysUseBitmap = s.m_alwaysUseBitmap;
			m_height = s.m_height;
			m_bitmap = (Image)s.m_bitmap?.Clone();
			m_bitmapTransparency = s.m_bitmapTransparency;
			if (s.m_connectableObject != null)
			{
				var dc = s.m_connectableObject as DeepCloneable;
				if ( dc != null)
					m_connectableObject = (IConnectable) dc.DeepClone(mapDict);
			}
			m_invertedY = s.m_invertedY;
			m_mountingHeight = s.m_mountingHeight;
			m_segments = CopyIfNotNull(s.m_segments, mapDict);
			m_shape = CopyIfNotNull(s.m_shape, mapDict);
			m_userLocationType = s.m_userLocationType;
			OrtXLength = s.OrtXLength;
		}
		#endregion

	}
}
