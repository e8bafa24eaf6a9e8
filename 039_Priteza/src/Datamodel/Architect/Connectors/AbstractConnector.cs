/*
 * Holds the shared placement state of a connector and turns it into a transform: a location, three
 * rotation angles in degrees, three scale factors, two support flags and a choice of user origin.
 * Subclasses supply the base frame through Origin, OrtX, OrtY and OrtZ. Matrix builds the result
 * lazily: the parent's global matrix, then the base frame, then the location and rotation. It
 * locks and caches that result, and every setter that feeds it clears the cache through
 * InvalidateMatrix. Copying goes through Copy, deep cloning through the protected copy
 * constructor, and persistence through ISerializable, which leaves the cached matrix out so it is
 * rebuilt on first use.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Connectors
{
	[Serializable]
	public abstract class AbstractConnector : DeepCloneable, ISerializable
	{
		#region Fields (6)

		public const double ORIGIN_TYPE_SWAP_DISTANCE = 0.51;
		private bool m_supportLocation = true;
		private double m_rotationY;
		private UserConnectorOriginTypes m_userOriginType = UserConnectorOriginTypes.BottomLeft;
		private Vector3D m_userOrigin = Vector3D.Zero;
		/// <summary>
		/// Cached result of Matrix; null means stale. It is excluded from serialization, so a
		/// loaded connector rebuilds it on demand, and IsValid only reports whether it is currently
		/// filled.
		/// </summary>
		[NonSerialized]
		private Matrix4D m_matrix;

		#endregion Fields

		#region Constructors (3)

		/// <summary>
		/// The parent may be null, as DefaultConnector passes; Matrix then starts from a new
		/// Matrix4D instead of a parent's global matrix.
		/// </summary>
		protected AbstractConnector(RoomElement parent)
		{
			m_rotationY = 0;
			m_parent = parent;
		}

		#endregion Constructors

		#region Properties (33)

		public abstract Vector3D OrtX
		{
			get;
		}

		public abstract Vector3D OrtY
		{
			get;
		}

		public abstract Vector3D OrtZ
		{
			get;
		}

		public abstract Point3D Origin
		{
			get;
		}

		public RoomElement Parent
		{
			get => m_parent;
			set
			{
				m_parent = value;
				InvalidateMatrix();
			}
		}

		/// <summary>
		/// False by default, so ApplyBaseTransformation derives the Y axis as OrtX × OrtZ and the
		/// subclass's OrtY is not used unless this is overridden.
		/// </summary>
		protected virtual bool ConsiderOrtY
		{
			get => false;
		}

		private bool m_supportRotation = true;
		private double m_scaleX = 1;
		private double m_scaleY = 1;
		private double m_scaleZ = 1;
		private RoomElement m_parent;
		private Point3D m_location;
		private double m_rotationX;
		private double m_rotationZ;

		public virtual bool CanModifyLocationX
		{
			get => true;
		}

		public virtual bool CanModifyLocationY
		{
			get => true;
		}

		public virtual bool CanModifyLocationZ
		{
			get => true;
		}

		/// <summary>
		/// Virtual, so Matrix and the other readers here see any subclass override of the getter
		/// (RoofBevelConnector computes Y and Z itself).
		/// </summary>
		public virtual Point3D Location
		{
			get => m_location;
			set
			{
				m_location = value;
				InvalidateMatrix();
			}
		}

		public virtual bool SupportLocation
		{
			get => m_supportLocation;
			set
			{
				m_supportLocation = value;
				InvalidateMatrix();
			}
		}

		public UserConnectorOriginTypes UserOriginType
		{
			get => m_userOriginType;
			set => m_userOriginType = value;
		}

		/// <summary>
		/// Returns the stored value only in Manual mode and only when it is not NaN; every other
		/// case yields zero. The setter stores the value in any mode and does not clear the matrix,
		/// because the matrix does not use it.
		/// </summary>
		public virtual Vector3D UserOrigin
		{
			get
			{
				if (UserOriginType == UserConnectorOriginTypes.Manual && !Vector3D.IsNaN(m_userOrigin))
				{
					return m_userOrigin;
				}
				return Vector3D.Zero;
			}
			set => m_userOrigin = value;
		}

		public virtual Vector3D UserOrtX
		{
			get => OrtX;
		}

		public virtual bool CanModifyRotationX
		{
			get => true;
		}

		public virtual bool CanModifyRotationY
		{
			get => true;
		}

		public virtual bool CanModifyRotationZ
		{
			get => true;
		}

		/// <summary>
		/// Angles are in degrees; Matrix converts them with /180·π. When CanModifyRotationX is
		/// false, the setter drops the value silently and leaves the cache alone.
		/// </summary>
		public double RotationX
		{
			get => m_rotationX;
			set
			{
				if (CanModifyRotationX)
				{
					m_rotationX = value;
					InvalidateMatrix();
				}
			}
		}

		public double RotationY
		{
			get => m_rotationY;
			set
			{
				if (CanModifyRotationY)
				{
					m_rotationY = value;
					InvalidateMatrix();
				}

			}
		}

		public double RotationZ
		{
			get => m_rotationZ;
			set
			{
				if (CanModifyRotationZ)
				{
					m_rotationZ = value;
					InvalidateMatrix();
				}
			}
		}

		public virtual bool SupportRotation
		{
			get => m_supportRotation;
			set
			{
				m_supportRotation = value;
				InvalidateMatrix();
			}
		}

		/// <summary>
		/// Stored, copied and serialized. The setter clears the cache, although the composition in
		/// Matrix does not read the scale factors.
		/// </summary>
		public virtual double ScaleX
		{
			get => m_scaleX;
			set
			{
				m_scaleX = value;
				InvalidateMatrix();
			}
		}

		public virtual bool CanModifyScaleX
		{
			get => true;
		}

		public virtual double ScaleY
		{
			get => m_scaleY;
			set
			{
				m_scaleY = value;
				InvalidateMatrix();
			}
		}

		public virtual bool CanModifyScaleY
		{
			get => true;
		}

		public virtual double ScaleZ
		{
			get => m_scaleZ;
			set
			{
				m_scaleZ = value;
				InvalidateMatrix();
			}
		}

		public virtual bool CanModifyScaleZ
		{
			get => true;
		}

		/// <summary>
		/// Built in this order: a clone of the parent's GlobalMatrix (only when the parent has a
		/// GlobalConnector), then the base frame, then the Location translation if SupportLocation
		/// is set, then the rotation if SupportRotation is set. Angles are negated before use, for
		/// example RotationZ = 90 becomes -π/2.
		/// </summary>
		public Matrix4D Matrix
		{
			get
			{
				if (m_matrix == null)
				{
					// The parent's matrix is cloned because the following steps change the matrix
					// in place.
					m_matrix = (Parent != null && Parent.GlobalConnector != null) ? Parent.GlobalMatrix.Clone() : new Matrix4D();

					var translation = Location;
					ApplyBaseTransformation(m_matrix);
					if (SupportLocation)
					{
						m_matrix.Translate(translation.X, translation.Y, translation.Z);
					}
					if (SupportRotation)
					{
						m_matrix.Rotate(-RotationX / 180 * Math.PI, -RotationY / 180 * Math.PI, -RotationZ / 180 * Math.PI);
					}
					// The cached instance is locked before it is handed out; SetTo clones it
					// before working with it.
					m_matrix.Lock();
				}
				return m_matrix;
			}
		}

		public virtual double Length
		{
			get => double.NaN;
		}

		public bool IsValid
		{
			get => m_matrix != null;
		}

		/// <summary>
		/// Obtain the inversed matrix.
		/// </summary>
		public Matrix4D InversedMatrix
		{
			get => Matrix.Inverse;
		}

		/// <summary>
		/// Maps the frame's zero point and unit X and Y axes through Matrix. If either axis comes
		/// out NaN, it falls back to the world XY plane through zero.
		/// </summary>
		public Plane Plane
		{
			get
			{
				Matrix4D matrix = Matrix;
				Point3D point = matrix.Transform(Point3D.Zero);
				Vector3D ortX = matrix.Transform(Vector3D.OrtX);
				Vector3D ortY = matrix.Transform(Vector3D.OrtY);

				if (Vector3D.IsNaN(ortX) || Vector3D.IsNaN(ortY))
					return new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
				return new Plane(point, ortX, ortY, false);
			}
		}

		#endregion Properties

		#region Methods (10)

		// Private Methods (2) 

		private void ApplyBaseTransformation(Matrix4D matrix)
		{
			// Translates to Origin, then multiplies in a 3×3 rotation whose rows are OrtX, the
			// negated Y axis and OrtZ.
			var origin = Origin;

			var ortX = OrtX;
			var ortZ = OrtZ;
			matrix.Translate(origin.X, origin.Y, origin.Z);
			Vector3D ortY = ConsiderOrtY ? OrtY : ortX.VectorProduct(ortZ);
			// Negating the Y row turns the derived OrtX × OrtZ into OrtZ × OrtX.
			var ortYMatrix = new Matrix4D(
				ortX.X, ortX.Y, ortX.Z,
				-ortY.X, -ortY.Y, -ortY.Z,
				ortZ.X, ortZ.Y, ortZ.Z);
			matrix.Transform(ortYMatrix);
		}

		/// <summary>
		/// Recurses through Parent.Connector, not GlobalConnector, and every ancestor always
		/// includes its own translation and rotation. Only this level may leave them out. The
		/// SupportLocation and SupportRotation flags are ignored here, and the result is rebuilt on
		/// each call rather than cached. Recursion stops at the first connector whose parent or
		/// parent connector is null.
		/// </summary>
		internal Matrix4D GetMatrixFromParentConnector(bool useLocalTransform)
		{
			var matrix = (Parent != null && Parent.Connector != null)?
				Parent.Connector.GetMatrixFromParentConnector(true).Clone() : new Matrix4D();

			var translation = Location;
			ApplyBaseTransformation(matrix);
			if (useLocalTransform)
			{
				matrix.Translate(translation.X, translation.Y, translation.Z);
				matrix.Rotate(-RotationX/180 * Math.PI, -RotationY/180 * Math.PI, -RotationZ/180 * Math.PI);
			}
			matrix.Lock();
			return matrix;
		}

		public void InvalidateMatrix()
		{
			m_matrix = null;
		}

		/// <summary>
		/// Writes the target's fields directly, so its CanModify checks are bypassed. The parent
		/// and support flags are not copied. The user origin is carried only when the type is
		/// Manual, and the target's cache is cleared by hand.
		/// </summary>
		public void SetParametersTo(AbstractConnector connector)
		{
			connector.m_location = m_location;
			connector.m_rotationX = m_rotationX;
			connector.m_rotationY = m_rotationY;
			connector.m_rotationZ = m_rotationZ;
			connector.m_scaleX = m_scaleX;
			connector.m_scaleY = m_scaleY;
			connector.m_scaleZ = m_scaleZ;
			connector.m_matrix = null;
			connector.UserOriginType = m_userOriginType;
			if (connector.UserOriginType == UserConnectorOriginTypes.Manual)
				connector.UserOrigin = m_userOrigin;
		}

		/// <summary>
		/// Moves the target so that its frame lands on this connector's zero point. This
		/// connector's origin, expressed in the target's current local frame, is added to the
		/// target's location. The angle of this connector's X axis in that local XY plane, in
		/// degrees, is added to RotationZ only; X and Y rotations stay unchanged.
		/// </summary>
		public void SetTo(AbstractConnector connector)
		{
			Matrix4D thisMatrix = Matrix.Clone();
			Matrix4D otherInvertedMatrix = connector.Matrix.Inverse;

			Point3D controlPoint = thisMatrix.Transform(Point3D.Zero);
			connector.m_location += new Vector3D(otherInvertedMatrix.Transform(controlPoint));

			Vector3D vector = thisMatrix.Transform(Vector3D.OrtX);
			vector = otherInvertedMatrix.Transform(vector);
			connector.m_rotationZ += new Vector2D(vector.X, vector.Y).GetAngle(Vector2D.OrtX)/Math.PI*180;
			// Needed because the fields above were written directly, without going through the
			// invalidating setters.
			connector.m_matrix = null;
		}

		/// <summary>
		/// Create a deep copy of connector.
		/// </summary>
		/// <returns>The made copy of the connector.</returns>
		public AbstractConnector Copy()
		{
			// CopyConnectorClass makes a fresh instance bound to the same face or parent, and
			// SetParametersTo then copies the transform. The support flags keep the new instance's
			// defaults.
			AbstractConnector connectorCopy = CopyConnectorClass();
			SetParametersTo(connectorCopy);
			return connectorCopy;
		}

		public virtual void OnSet(IConnectable obj)
		{}

		protected abstract AbstractConnector CopyConnectorClass();

		/// <summary>
		/// Only BottomLeft is offered here; for any other type the matching GetUserOrtX and
		/// GetUserOrigin below throw NotImplementedException.
		/// </summary>
		public virtual List<UserConnectorOriginTypes> GetAvailableUserOriginTypes()
		{
			return new List<UserConnectorOriginTypes> { UserConnectorOriginTypes.BottomLeft };
		}

		public virtual Vector3D GetUserOrtX(UserConnectorOriginTypes type)
		{
			switch (type)
			{
				case UserConnectorOriginTypes.BottomLeft:
					return OrtX;
				default:
					throw new NotImplementedException();
			}
		}

		public virtual Vector3D GetUserOrigin(UserConnectorOriginTypes type)
		{
			switch (type)
			{
				case UserConnectorOriginTypes.BottomLeft:
					return Vector3D.Zero;
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Folds another connector's local offset into this one. Z is added as is, while X and Y
		/// are rotated by this RotationZ first. Example: RotationZ = 90 and the other connector at
		/// (1,0) gives cos 0 and sin 1, so (0,1) is added. The three rotations are then summed axis
		/// by axis.
		/// </summary>
		public void AppendSingleLevelConnector(AbstractConnector connector)
		{
			m_location.Z += connector.Location.Z;

			// Z rotation dependent
			double cos = Math.Cos(m_rotationZ * Math.PI/180);
			double sin = Math.Sin(m_rotationZ * Math.PI/180);
			m_location.X += connector.Location.X*cos - connector.Location.Y*sin;
			m_location.Y += connector.Location.X*sin + connector.Location.Y*cos;
			m_matrix = null;

			m_rotationX += connector.m_rotationX;
			m_rotationY += connector.m_rotationY;
			m_rotationZ += connector.m_rotationZ;
		}

		/// <summary>
		/// Builds a 2D local-to-global transform from XY data alone. The parent, SupportLocation
		/// and SupportRotation are not considered. Steps with a NaN location or RotationZ are
		/// skipped.
		/// </summary>
		public Geom2D.Shapes.AffineTransform CalculateTransformXY()
		{
			// local to global
			var transform = new AffineTransform();

			// first move to origin
			Point2D offset = Origin.ToPointXY();
			transform.Translate(offset.X, offset.Y); 

			// then rotate
			Vector2D ort = new Vector2D(OrtX.X, OrtX.Y);
			ort.Normalize();
			transform.Rotate(ort.GetAngle(Vector2D.OrtX));

			// then move to location
			offset = Location.ToPointXY();
			if (!double.IsNaN(offset.X) && !double.IsNaN(offset.Y))
				transform.Translate(offset.X, offset.Y);

			// then do the additional rotation
			if (!double.IsNaN(RotationZ))
				transform.Rotate(RotationZ / 180 * Math.PI);

			return transform;
		}

		/// <summary>
		/// Reads nothing for m_userOrigin, so a loaded connector keeps the Zero initializer.
		/// SerializationInfoEx supplies defaults for the three later keys, so data without them
		/// loads as BottomLeft with both support flags true.
		/// </summary>
		protected AbstractConnector(SerializationInfo info, StreamingContext context) {
			m_rotationY = 0;
			m_location = (Point3D)info.GetValue("m_location", typeof(Point3D));
			m_parent = (RoomElement)info.GetValue("m_parent", typeof(RoomElement));
			m_rotationX = info.GetDouble("m_rotationX");
			m_rotationY = info.GetDouble("m_rotationY");
			m_rotationZ = info.GetDouble("m_rotationZ");
			m_scaleX = info.GetDouble("m_scaleX");
			m_scaleY = info.GetDouble("m_scaleY");
			m_scaleZ = info.GetDouble("m_scaleZ");

			SerializationInfoEx sie = new SerializationInfoEx(info);
			m_userOriginType =
				sie.GetValue("m_userOriginType", UserConnectorOriginTypes.BottomLeft);
			m_supportLocation =
				sie.GetValue("m_supportLocation", true);
			m_supportRotation =
				sie.GetValue("m_supportRotation", true);
		}

		/// <summary>
		/// Writes eleven keys; the user origin and cached matrix are not among them. Subclasses
		/// call this first, then add their own keys.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("m_location", m_location);
			info.AddValue("m_parent", m_parent);
			info.AddValue("m_rotationX", m_rotationX);
			info.AddValue("m_rotationY", m_rotationY);
			info.AddValue("m_rotationZ", m_rotationZ);
			info.AddValue("m_scaleX", m_scaleX);
			info.AddValue("m_scaleY", m_scaleY);
			info.AddValue("m_scaleZ", m_scaleZ);
			info.AddValue("m_userOriginType", m_userOriginType);
			info.AddValue("m_supportLocation", m_supportLocation);
			info.AddValue("m_supportRotation", m_supportRotation);
		}
		/// <summary>
		/// Unlike SetParametersTo, this also carries the parent (cloned through mapDict), the user
		/// origin, the support flags and a clone of the cached matrix.
		/// </summary>
		protected AbstractConnector(AbstractConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict) {
			m_parent = (RoomElement)s.m_parent?.DeepClone(mapDict);
			m_location = s.m_location;
			m_rotationX = s.m_rotationX;
			m_rotationY = s.m_rotationY;
			m_rotationZ = s.m_rotationZ;
			m_scaleX = s.m_scaleX;
			m_scaleY = s.m_scaleY;
			m_scaleZ = s.m_scaleZ;
			m_userOriginType = s.UserOriginType;
			m_userOrigin = s.m_userOrigin;
			m_matrix = s.m_matrix?.Clone();
			m_supportLocation = s.m_supportLocation;
			m_supportRotation = s.m_supportRotation;
		}
		#endregion Methods
	}

}
