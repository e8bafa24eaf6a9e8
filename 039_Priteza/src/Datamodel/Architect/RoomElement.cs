/*
 * Base for elements placed in a room, keeping each element's position in two connectors: a local
 * one relative to its parent and a global one in room coordinates. Reads such as Location,
 * MountingHeight and Angle derive the local value from the global connector through the inverse of
 * the local connector matrix, and setters update both connectors so they stay in step. User-facing
 * distances are measured from a reference point on the element's footprint, chosen by
 * UserLocationType. Bounding boxes are cached per matrix. Deserialization rebuilds the global
 * connector when the stored data has none, and deep cloning copies both connectors through the
 * shared clone map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Common;

using Priteza.Datamodel.Util;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect
{
	/// <summary>
	/// Summary description for RoomElement.
	/// </summary>
    [Serializable]
    public abstract class RoomElement : AbstractChild, IConnectable, ISizeModifyable
    {
        /// <summary>
        /// Reference points on an element used for user distances and mounting height. Several
        /// names are aliases that share a value, for example BackLeftCorner with TopLeft and Top
        /// with TopCenter, so a switch case on one also matches the other.
        /// </summary>
        public enum UserLocationTypes
        {
            TopLeft = 0,
            TopCenter = 1,
            Center = 2,
            TopRight = 4,
            BottomLeft = 8,
            BottomRight  = 16,
            Custom = 32,
            BottomCenter = 64,
            LeftCenter = 128,
            RightCenter = 256,
            LocalStart = 512,
            LocalEnd = 1024,
            LocalCenter = 2048,
            UsePointIntoIpWallLengthBeginning = 4096,
            BackLeftCorner = TopLeft,
            BackRightCorner = TopRight,
            Bottom = 4099,
            ByCenter = 4100,
            ByCenterFromTop = 4101,
            Centre = Center,
            DistanceXY = 4103,
            FrontLeftCorner = BottomLeft,
            FrontRightCorner = BottomRight,
            HeightAndLine = 4106,
            Left = 4107,
            Local = 4108,
            MiddleRightFaceIncludeJoint = 4109,
            None = 4110,
            Right = 4111,
            Top = TopCenter,
        };

		#region Fields
        
        /// <summary>
        /// Connector relative to the element's parent; its matrix maps local points to global ones,
        /// and its Location mirrors the global connector's position in local space.
        /// </summary>
        private AbstractConnector m_connector;
        /// <summary>
        /// Position and rotation in global coordinates, which the Location, MountingHeight and
        /// Angle getters treat as the source. New elements start with a default connector, while
        /// deserialization may leave it null until OnDeserializedMethod rebuilds it.
        /// </summary>
        private AbstractConnector m_globalConnector = new DefaultConnector();
		/// <summary>
		/// When set, overrides the subclass default returned by GetDefaultMountingHeightInternal.
		/// </summary>
		private double? m_customDefaultMountingHeight;

        /// <summary>
        /// Not serialized, so a loaded element starts valid and does not run Update until
        /// Invalidate is called again.
        /// </summary>
        [NonSerialized]
        private bool m_invalid;
        /// <summary>
        /// Type of user location - marks which point on room element will be used to calculate user distance and mounting height.
        /// </summary>
        private UserLocationTypes m_userLocationType = UserLocationTypes.TopLeft;

        private string m_name;
        /// <summary>
        /// Fresh for each newly constructed instance, but copied unchanged by the clone constructor
        /// and restored by deserialization, so a clone shares it until CreateNewGuidID runs.
        /// </summary>
        private string m_guidID;
        /// <summary>
        /// Copy of the matrix that m_cachedBoundingBox was computed for; a different global matrix
        /// forces a recompute.
        /// </summary>
        private Matrix4D m_bboxGlobalMatrix;
        private BoundingBox m_cachedBoundingBox;

        /// <summary>
        /// Same caching pair for GetBoundingBoxTransformed, holding only the last matrix asked for.
        /// </summary>
        private Matrix4D m_bboxCustomMatrix;
        private BoundingBox m_cachedTransformedBoundingBox;


		#endregion	
        
        #region Construction
		/// <summary>
		/// Initializes a new instance of the RoomElement class.
		/// </summary>
        protected RoomElement()
        {
            m_guidID = Guid.NewGuid().ToString();
        }
		#endregion

		#region Parent
		
		public Room Room
		{
			get
			{
				return GetRoom();
			}
		}


	    /// <summary>
	    /// Walks up the parent chain through nested room elements until a Room is found. Returns
	    /// null as soon as a parent is neither a Room nor a RoomElement, including when there is no
	    /// parent at all.
	    /// </summary>
	    private Room GetRoom()
	    {
	        var parentRoom = Parent as Room;
	        if (parentRoom == null)
	        {
                var parentElem = Parent as RoomElement;
	            if(parentElem == null)
                    return null;

                return parentElem.GetRoom();
	        }
            return parentRoom;
	    }
		#endregion
		#region GlobalConnector

        public AbstractConnector GlobalConnector
        {
            get
            {
                return m_globalConnector;
            }
        }

        /// <summary>
        /// Replaces the global connector without touching the local connector.
        /// </summary>
        internal void SetGlobalConnector(AbstractConnector connector)
        {
            m_globalConnector = connector;
        }

        /// <summary>
        /// Null when no global connector is set.
        /// </summary>
        public Matrix4D GlobalMatrix
        {
            get
            {
                return GlobalConnector?.Matrix;
            }
        }
		#endregion GlobalConnector
		#region Connector
		public AbstractConnector Connector
		{
			get
			{
				return m_connector;
			}
            // Location and rotation support are switched off on any incoming connector, even the
            // current one, before the equality check. Only a different connector triggers
            // OnSet(this) and then the OnSetConnector hook. The global connector is not recomputed
            // here.
            set 
            {
				if (value != null)
				{
					value.SupportLocation = false;
					value.SupportRotation = false;
				}
				if (m_connector == value)
                    return;
                m_connector = value;
				if (m_connector != null)
				{
					m_connector.OnSet(this);
				}
                OnSetConnector();
            }
		}



        /// <summary>
        /// Without a connector a default-constructed Matrix4D is returned, so the getters that use
        /// it still run when Connector is null.
        /// </summary>
        public Matrix4D LocalConnectorMatrix
        {
            get
            {
                if(Connector != null)
                    return Connector.Matrix;

                return new Matrix4D();
            }
        }

		/// <summary>
		/// Assigns without calling OnSet or OnSetConnector, but still disables location and
		/// rotation support in the same way as the property setter.
		/// </summary>
		public void SetConnectorSilent(AbstractConnector connector)
        {
            m_connector = connector;
			if (m_connector != null)
			{
				m_connector.SupportLocation = false;
				m_connector.SupportRotation = false;
			}
        }

		protected virtual void OnSetConnector()
        {
        }

		#endregion
		#region Location

        public Point3D Location
        {
            // Reading has a side effect: the local location is recomputed from the global
            // connector through the inverse local matrix and stored in the connector before it is
            // returned, so each read brings the local value back in line with the global one.
            get
            {
                if (Connector == null)
                    throw new InvalidOperationException(GetConnectorConnectorNullMessage());

                Connector.Location = LocalConnectorMatrix.Inverse.Transform(GlobalConnector.Location);
                return Connector.Location;
            }
            // Both connectors are written: the local point as given, and its transform into global
            // coordinates.
            set 
            {
                if (Connector == null)
                    throw new InvalidOperationException(GetConnectorConnectorNullMessage());

                Connector.Location = value;
                GlobalConnector.Location = LocalConnectorMatrix.Transform(value);
            }
        }

        private string GetConnectorConnectorNullMessage()
	    {
	        var result = "Connector == null";
            var fileName = Room?.Document?.FileName;
	        if (!string.IsNullOrEmpty(fileName))
	            result += " in " + fileName;
	        result += ": " + ToString();
            return result;
	    }
	    public virtual double MountingHeight
        {
            get
            {
                // Unlike Location, this read neither throws nor stores anything when Connector is
                // null; it only transforms the global position back into local space and takes Z.
                var point = LocalConnectorMatrix.Inverse.Transform(GlobalConnector.Location);
                return point.Z;
            }
            // Keeps local X and Y, replaces Z and writes both connectors. Reading Location first
            // means a missing connector throws here.
            set 
            {
                var point = Location;
                point = new Point3D(point.X, point.Y, value);
                Connector.Location = point;
                GlobalConnector.Location = LocalConnectorMatrix.Transform(point);
            }
        }

        public double GlobalMountingHeight
        {
            get
            {
                var point = GlobalConnector.Location;
                return point.Z;
            }
            set
            {
                // The change is applied as a difference to the local height. Raising the global Z
                // from 100 to 120 gives a diff of 20, so MountingHeight grows by 20; for a
                // CeilingConnector it is reduced by 20 instead.
                var diff = value - GlobalMountingHeight;
	            MountingHeight += (Connector is CeilingConnector) ? -diff : diff;
            }
        }
        /// <summary>
        /// User mounting height
        /// </summary>
        public virtual double UserMountingHeight
        {
            get
            {
                return MountingHeight;
            }
            set
            {
                MountingHeight = value;
            }
        }

		public void SetCustomDefaultMountingHeight(double? value)
		{
			m_customDefaultMountingHeight = value;
		}

        /// <summary>
        /// A custom value set with SetCustomDefaultMountingHeight wins, and passing null to that
        /// method restores the subclass default.
        /// </summary>
        public double GetDefaultMountingHeight()
        {
			if(m_customDefaultMountingHeight != null)
				return m_customDefaultMountingHeight.Value;
			return GetDefaultMountingHeightInternal();
		}

		/// <summary>
		/// Subclasses override this to supply their own default; the base returns 0.
		/// </summary>
		protected virtual double GetDefaultMountingHeightInternal()
        {
            return 0;
        }
        
  		#endregion
		#region Angle
        public virtual double Angle
        {
            // Converts the global Z rotation to radians, rotates the global X axis back by it, and
            // measures the angle in degrees between the local connector's X axis and that vector.
            // With a connector present, the result is stored as its RotationZ and read back, so
            // the returned value is whatever the connector keeps after the assignment.
            get
            {
                double angle = GlobalConnector.RotationZ * Math.PI / 180;
                Vector3D transVector = Matrix4D.BuildRotation(Vector3D.OrtZ, -angle).Transform(GlobalConnector.OrtX);

                angle = LocalConnectorMatrix.Transform(Vector3D.OrtX).GetAngle(transVector) * 180 / Math.PI;

                if (Connector == null)
                    return angle;


                Connector.RotationZ = angle;
                return Connector.RotationZ;
            }
            set 
            {
                // Works the other way round: the local X axis is rotated by the new angle, and the
                // angle between the global X axis and that vector becomes the global Z rotation in
                // degrees. The local connector keeps the value as given.
                double angle = value * Math.PI / 180;
                Vector3D rotatedVector = LocalConnectorMatrix.Transform(Vector3D.OrtX);
                Vector3D transVector = Matrix4D.BuildRotation(Vector3D.OrtZ, -angle).Transform(rotatedVector);

                angle = GlobalConnector.OrtX.GetAngle(transVector);

                if (Connector != null)
                    Connector.RotationZ = value;

                GlobalConnector.RotationZ = angle * 180 / Math.PI;
            }
        }
        #endregion
        #region GlobalAngle

        /// <summary>
        /// Returns, in degrees, the angle between the global connector's X axis and the given
        /// connector's X axis transformed by that connector's matrix.
        /// </summary>
        public double CalculateGlobalAngle(AbstractConnector connector)
        {
            Vector3D transVector = connector.Matrix.Transform(Vector3D.OrtX);
            return GlobalConnector.OrtX.GetAngle(transVector) * 180 / Math.PI;
        }

        #endregion

        #region DistanceX
		
        public virtual double DistanceX
        {
            get
            {
                return Location.X;
            }
            set 
            {
				// Replaces only local X and writes both connectors, following the same pattern as
				// the MountingHeight setter.
				var point = Location;
				point = new Point3D(value, point.Y, point.Z);
				Connector.Location = point;
				GlobalConnector.Location = LocalConnectorMatrix.Transform(point);
            }
        }

        #endregion

        #region DistanceY
		
        public virtual double DistanceY
        {
            get
            {
                return Location.Y;
            }
            set 
            {
				var point = Location;
				point = new Point3D(point.X, value, point.Z);
				Connector.Location = point;
				GlobalConnector.Location = LocalConnectorMatrix.Transform(point);
            }
        }
		#endregion
		#region ISizeModifyable

        #region CanModifyWidth

        public virtual bool CanModifyWidth
        {
            get { return true; }
        }

        #endregion

        #region CanModifyThickness

        public virtual bool CanModifyThickness
        {
            get { return true; }
        }

        #endregion

        #region CanModifyHeight

        public virtual bool CanModifyHeight
        {
            get { return true; }
        }

        #endregion

        #region CanModifyAngle

        public virtual bool CanModifyAngle
        {
            get { return true; }
        }

        #endregion

        #region CanModifyDistanceX

        public virtual bool CanModifyDistanceX
        {
            // Elements whose direct parent is a ShowerDrainGroup cannot be moved along X or Y.
            get { return !(Group is ShowerDrainGroup); }
        }

        #endregion

        #region CanModifyDistanceY

        public virtual bool CanModifyDistanceY
        {
            get { return !(Group is ShowerDrainGroup); }
        }

        public virtual bool CanModifyMountingHeight
        {
            get { return true; }
        }


		#endregion

		#endregion

		#region Hidden
        public virtual bool Hidden
        {
            get;
            set;
        }

		public bool DisabledAutohide
		{
			get;set;
		}

		#endregion
		#region Methods

        /// <summary>
        /// Copies the given connector's global location and rotations onto the global connector.
        /// Its location and rotation support flags are cleared while its matrix and location are
        /// read, and the finally block restores them even if a transform throws. Throws
        /// ArgumentNullException for a null connector.
        /// </summary>
        public virtual void SetGlobalProperties(AbstractConnector connector)
        {
			if(connector == null)
				throw new ArgumentNullException("connector");

            bool oldSupportLocation = connector.SupportLocation;
            bool oldSupportRotation = connector.SupportRotation;

        	try
			{
				connector.SupportLocation = false;
				connector.SupportRotation = false;
				GlobalConnector.Location = connector.Matrix.Transform(connector.Location);
				SetGlobalRotations(connector.Matrix);
			}
			finally 
			{
				connector.SupportLocation = oldSupportLocation;
				connector.SupportRotation = oldSupportRotation;
			}
        }

        /// <summary>
        /// Extracts X, Y and Z rotations from the matrix and stores their negatives, in degrees, on
        /// the global connector. When entry [2,0] is within 1e-6 of -1 or +1, Y is plus or minus 90
        /// degrees and cos(rotY) would be zero; in that case Z stays 0 and X is taken from entries
        /// [0,1] and [0,2]. Otherwise Y comes from asin, and X and Z come from atan2 of entries
        /// divided by cos(rotY). For an identity matrix all three come out 0.
        /// </summary>
        private void SetGlobalRotations(Matrix4D matrix)
        {
            double m02 = matrix[2, 0];
            double rotX = 0, rotY, rotZ = 0;
			if (Math.Abs(m02 + 1) < 0.000001)
            {
                rotY = Math.PI / 2;
                rotX = Math.Atan2(matrix[0, 1], matrix[0, 2]);
            }
            else if (Math.Abs(m02 - 1) < 0.000001)
            {
                rotY = -Math.PI / 2;
                rotX = Math.Atan2(-matrix[0, 1], -matrix[0, 2]);
            }
            else
            {
                rotY = -Math.Asin(m02);
                rotX = Math.Atan2(matrix[2, 1] / Math.Cos(rotY), matrix[2, 2] / Math.Cos(rotY));
                rotZ = Math.Atan2(matrix[1, 0] / Math.Cos(rotY), matrix[0, 0] / Math.Cos(rotY));
            }
            GlobalConnector.RotationX = -rotX * 180 / Math.PI;
            GlobalConnector.RotationY = -rotY * 180 / Math.PI;
            GlobalConnector.RotationZ = -rotZ * 180 / Math.PI;
        }

        /// <summary>
        /// Rebuilds the global connector from the local connector and its parent chain. It may only
        /// run while m_globalConnector is null and throws otherwise. Without a local connector, a
        /// default global connector is used.
        /// </summary>
        private void CalculateGlobalConnector()
        {
            if (m_globalConnector != null)
                throw new InvalidOperationException();

            if (Connector == null)
            {
                m_globalConnector = new DefaultConnector();
                return;
            }

            m_globalConnector = new DefaultConnector();
            Connector.SupportLocation = false;
            Connector.SupportRotation = false;
            var transMatrix = Connector.GetMatrixFromParentConnector(false);
            GlobalConnector.Location = transMatrix.Transform(Connector.Location);
            SetGlobalRotations(transMatrix);
            // When the transformed Z axis stays parallel to global Z, pointing up or down within
            // 1e-6, and the local connector has a non-zero Z rotation, the global Z rotation is
            // recomputed. This is done by rotating the transformed X axis about the connector's Z
            // axis, and it replaces the value set by SetGlobalRotations.
            var transVector = transMatrix.Transform(Vector3D.OrtZ);
            if (transVector.Equals(Vector3D.OrtZ, 0.000001) || transVector.Equals(-Vector3D.OrtZ, 0.000001))
            {
                if (Math.Abs(Connector.RotationZ) > 0.000001)
                {
                    var angle = Connector.RotationZ * Math.PI / 180;
                    var oldVector = transMatrix.Transform(Vector3D.OrtX);
                    var vector = Matrix4D.BuildRotation(Connector.OrtZ, -angle).Transform(oldVector);

                    angle =  GlobalConnector.OrtX.GetAngle(vector);

                    GlobalConnector.RotationZ = angle * 180 / Math.PI;
                }
            }
        }
        #endregion
        #region	HideOppositeConnections
        public virtual void HideOppositeConnections()
        {
        }
		#endregion
		#region RestoreOppositeConnections

        public virtual void RestoreOppositeConnections()
        {
        }

        #endregion
        #region Group
        /// <summary>
        /// Only the direct parent is checked; GetRootParentGroup walks up to the outermost group.
        /// </summary>
        public GroupObject Group
        {
            get
            {
                return Parent as GroupObject;
            }
        }
		#endregion
		#region ContainsSurface

        public virtual bool ContainsSurface(Surface surface)
        {
            return false;
        }

        #endregion
		#region GetConnectedSurface
		public virtual Surface GetConnectedSurface(ConstructionFace face)
        {
            return null;
        }
		#endregion
		#region EnableBevel

        public virtual bool EnableBevel
        {
            get 
            {
                return false;
            }
        }
		#endregion
		#region GetMinUserMountingHeight

        public virtual double GetMinUserMountingHeight()
        {
            return 0;
        }

        #endregion
		#region GetShapeOnGround

        /// <summary>
        /// Retrieves the shape of the room element transformed to comply with ground coordinate system.
        /// </summary>
        /// <returns>Shape of the element on the ground</returns>
        public virtual Area GetShapeOnGround()
        {
            // Any pending invalidation is resolved first so Shape reflects the latest state; the
            // shape is then mapped by the global connector's XY transform.
            UpdateIfNeeded();
            return GetMatrix2D().CreateTransformedArea(Shape);
        }

	    public virtual AffineTransform GetMatrix2D()
        {
            return GlobalConnector.CalculateTransformXY();
        }
        #endregion
        #region Invalidate

        public virtual void Invalidate()
        {
            m_invalid = true;
        }

        /// <summary>
        /// Clearing the flag before Update means that a call back into UpdateIfNeeded during Update
        /// does not start a second update.
        /// </summary>
        protected void UpdateIfNeeded()
        {
            if (m_invalid)
            {
                m_invalid = false;
                Update();
            }
        }

		#endregion
		#region InvalidateLocation

        /// <summary>
        /// Marks the connector matrices for recalculation; the global one is invalidated whether or
        /// not a local connector exists.
        /// </summary>
        public virtual void InvalidateLocation()
        {
            if (Connector != null)
            {
                Connector.InvalidateMatrix();
            }
            else
            {
                Room room = Room;
            }
            GlobalConnector.InvalidateMatrix();
        }

        public bool IsValidLocation
        {
            get 
            {
                return Connector.IsValid;
            }
        }
        #endregion

        /// <summary>
        /// Gets the ground plane.
        /// </summary>
        /// <value>The ground plane.</value>
        public virtual Plane GroundPlane
        {
            get
            {
                return GlobalConnector.Plane;
            }
        }

        public virtual double GetDefaultWallDistance()
        {
            return 0;
        }

        /// <summary>
        /// Null when the element is not under a Room.
        /// </summary>
        public Document.Document Document
        {
            get 
            {
                if (Room != null)
                    return Room.Document;

                return null;
            }
        }

        public virtual UserLocationTypes UserLocationType 
        {
            get 
            {
                return m_userLocationType;
            }
        }


        /// <summary>
        /// Accepts only values listed by GetAvailableUserLocationTypes, namely TopLeft, TopCenter
        /// and TopRight. Any other value is ignored and the previous type is kept.
        /// </summary>
        public void SetUserLocationType(UserLocationTypes userLocationType)
        {
            if (GetAvailableUserLocationTypes().Contains(userLocationType))
            {
                m_userLocationType = userLocationType;
            }
        }

        /// <summary>
        /// Picks the left or right reference point from the element's position along its connector.
        /// Nothing changes without a connector, when the connector length is NaN, or when TopCenter
        /// or Center is already chosen. For length 200 and width 60, X 80 puts the middle at 110,
        /// above 51% of the length (102), so TopRight with a BottomRight origin is set; X 60 gives
        /// 90, so TopLeft with a BottomLeft origin is set.
        /// </summary>
        public void SetUserLocationType()
        {
            if (Connector == null)
            {
                return;
            }

            if (!double.IsNaN(Connector.Length))
            {
                if (m_userLocationType == UserLocationTypes.TopCenter ||
                    m_userLocationType == UserLocationTypes.Center)
                    return;

                if (Connector.Location.X + Width/2 > Connector.Length*0.51)
                {
                    SetUserLocationType(UserLocationTypes.TopRight);
                    Connector.UserOriginType = UserConnectorOriginTypes.BottomRight;
                }
                else
                {
                    SetUserLocationType(UserLocationTypes.TopLeft);
                    Connector.UserOriginType = UserConnectorOriginTypes.BottomLeft;
                }
            }
        }


        public Point2D Location2D
        {
            get 
            {
                var location = Location;
                return new Point2D(location.X, location.Y);
            }
        }

        public double UserDistanceX 
        {
            // Signed distance along the connector's user X axis from the user origin to the
            // selected reference point, with both taken into global XY. The reference point is
            // projected onto the axis line by crossing that line with the perpendicular through
            // the point, and the distance is negative when the foot lies behind the origin.
            // Without a connector, the origin is zero and the axis is global X.
            get 
            {
                var elementMatrix = Connector == null || Connector.Parent == null ? new Matrix4D() : Connector.Parent.GlobalMatrix;
                var gOrigin = Connector == null ? Point2D.Zero : elementMatrix.Transform(Connector.Origin + Connector.UserOrigin).ToPointXY();
                var gVectorX = Connector == null ? Vector3D.OrtX : elementMatrix.Transform(Connector.UserOrtX);
                var ortX = new Vector2D(gVectorX.X, gVectorX.Y);
                ortX.Normalize();
                var selectedPoint = GetMatrix2D().Transform(GetUserLocationPoint(UserLocationType));
                var location = new Line2D(gOrigin, ortX).CalculateCrossPoint(new Line2D(selectedPoint, ortX.Normal()));
                var vector = new Vector2D(gOrigin, location);
                var dot = vector.Length();
                return Math.Sign(vector*ortX)*dot;
            }
            set
            {
                // Computes the same foot point, then moves the global location by the vector from
                // that foot to the point at the requested distance along the axis. The local
                // location is then derived from the new global one.
                var elementMatrix = Connector == null || Connector.Parent == null ? new Matrix4D() : Connector.Parent.GlobalMatrix;
                var gOrigin = Connector == null ? Point2D.Zero : elementMatrix.Transform(Connector.Origin + Connector.UserOrigin).ToPointXY();
                var gVectorX = Connector == null ? Vector3D.OrtX : elementMatrix.Transform(Connector.UserOrtX);
                var ortX = new Vector2D(gVectorX.X, gVectorX.Y);
                ortX.Normalize();
                var selectedPoint = GetMatrix2D().Transform(GetUserLocationPoint(UserLocationType));
                var location = new Line2D(gOrigin, ortX).CalculateCrossPoint(new Line2D(selectedPoint, ortX.Normal()));
                var newLocation = new Vector2D(location, gOrigin + ortX*value);
                GlobalConnector.Location += new Vector3D(newLocation, 0);
                Connector.Location = LocalConnectorMatrix.Inverse.Transform(GlobalConnector.Location);
            }
        }

        public virtual double UserDistanceY
        {
            get
            {
                // Adds the reference point's offset to DistanceY using the element angle. For
                // TopRight with Width 100 and Angle 30, sin gives 0.5 and the result is DistanceY
                // + 50. Center also adds half the thickness times cos(angle). A NaN angle drops
                // the width term, and for Center it keeps the full half thickness. Types without a
                // case use DistanceY directly.
                switch (UserLocationType) 
                { 
                    case UserLocationTypes.TopLeft: 
                        return DistanceY;

                    case UserLocationTypes.TopCenter: 
                        double angle1 = double.IsNaN(Angle) ? 0 : Math.Sin(Angle*Math.PI/180);
                        return DistanceY + (Width/2)*angle1;

                    case UserLocationTypes.TopRight: 
                        double angle2 = double.IsNaN(Angle) ? 0 : Math.Sin(Angle*Math.PI/180);
                        return DistanceY + Width*angle2;

                    case UserLocationTypes.Center:
                        double rot = Angle;
                        double angle3 = double.IsNaN(rot) ? 0 : Math.Sin(Angle * Math.PI / 180);
                        double angle4 = double.IsNaN(rot) ? 1 : Math.Sin(Math.PI / 2 - Angle * Math.PI / 180);
                        return DistanceY + (Width / 2) * angle3 + (Thickness / 2) * angle4;

                    default: 
                        return DistanceY;
                }

            }
            set
            {
                // Inverse of the getter: the same offsets are subtracted from the value before it
                // is stored in DistanceY.
                switch (UserLocationType)
                {
                    case UserLocationTypes.TopLeft:
                        DistanceY = value;
                        break;

                    case UserLocationTypes.TopCenter:
                        double angle1 = double.IsNaN(Angle) ? 0 : Math.Sin(Angle * Math.PI / 180);
                        DistanceY = value - (Width / 2) * angle1;
                        break;

                    case UserLocationTypes.TopRight:
                        double angle2 = double.IsNaN(Angle) ? 0 : Math.Sin(Angle * Math.PI / 180);
                        DistanceY = value - Width * angle2;
                        break;

                    case UserLocationTypes.Center:
                        double rot = Angle;
                        double angle3 = double.IsNaN(rot) ? 0 : Math.Sin(Angle * Math.PI / 180);
                        double angle4 = double.IsNaN(rot) ? 1 : Math.Sin(Math.PI / 2 - Angle * Math.PI / 180);
                        DistanceY = value - (Width / 2) * angle3 - (Thickness / 2) * angle4;
                        break;

                    default:
                        DistanceY = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Reference points in the element's own 2D frame, with width along X and thickness along Y
        /// measured from the top-left corner. For Width 100 and Thickness 20, Center is (50, 10).
        /// Types without a case map to the origin.
        /// </summary>
        public virtual Point2D GetUserLocationPoint(UserLocationTypes type)
        {
            switch (type)
            {
                case UserLocationTypes.TopLeft:
                    return Point2D.Zero;

                case UserLocationTypes.TopCenter:
                    return new Point2D(Width / 2, 0);

                case UserLocationTypes.TopRight:
                    return new Point2D(Width, 0);

                case UserLocationTypes.Center:
                    return new Point2D(Width / 2, Thickness / 2);

                case UserLocationTypes.BottomLeft:
                    return new Point2D(0, Thickness);

                case UserLocationTypes.BottomRight:
                    return new Point2D(Width, Thickness);

                default :
                    return Point2D.Zero;
            }
        }

        
        public List<UserLocationTypes> GetAvailableUserLocationTypes()
        {
            return new List<UserLocationTypes>() { UserLocationTypes.TopLeft, UserLocationTypes.TopCenter, UserLocationTypes.TopRight  };
        }

        /// <summary>
        /// None of these types is in the list that SetUserLocationType(type) accepts, so passing
        /// one of them there leaves the type unchanged.
        /// </summary>
        public virtual List<UserLocationTypes> GetAdditionalUserLocationTypes()
        {
            return new List<UserLocationTypes> { UserLocationTypes.Center, UserLocationTypes.BottomLeft, UserLocationTypes.BottomRight};
        }
        #region Name
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }
        #endregion
        #region GuidID
        public string GuidID
        {
            get
            {
                return m_guidID;
            }
            private set 
            {
                m_guidID = value;
            }
        }

        /// <summary>
        /// Gives an element a new identity, since the clone constructor copies the original's
        /// value.
        /// </summary>
        public void CreateNewGuidID()
        {
            m_guidID = Guid.NewGuid().ToString();
        }

        #endregion
        #region GetElementsFlat

        /// <summary>
        /// Returns this element followed by all RoomElement descendants in depth-first order.
        /// AddRange on a RoomElementCollection skips elements already present, so an element
        /// reached twice appears only once.
        /// </summary>
        public RoomElementCollection GetElementsFlat()
        {
            RoomElementCollection result = new RoomElementCollection() { this };
            foreach (RoomElement child in Children.OfType<RoomElement>())
            {
                result.AddRange(child.GetElementsFlat());
            }
            return result;
        }

        #endregion


        public void PerformOnAdd()
        {
            OnAdd();
        }

        public void PerformOnRemove()
        {
            OnRemove();
        }

        public void SetGroup(GroupObject group)
        {
            // Makes the group the parent through SetParentSilent, so Group and GetRootParentGroup
            // then see it.
            SetParentSilent(group);
        }

        /// <summary>
        /// Returns root group to which element with this instance belongs; Returns null if elements doesn't belong to any group.
        /// </summary>
        public GroupObject GetRootParentGroup()
        {
            var group = Parent as GroupObject;
            if (group != null)
            {
                return GroupObject.GetRootGroup(group);
            }
            return null;
        }




        #region Dimensions

        public List<SimpleDimension> Dimensions{ get; set;}


        #endregion

        public abstract double Width { get; set; }

		public abstract double Height { get; set; }

        public abstract double Thickness { get; set;}

		public abstract void GetMaterials(HashSet<Material> result);

		public abstract Area Shape { get; }


        /// <summary>
        /// Computes the box for the current global matrix only when that matrix has changed or no
        /// box is cached, and returns a clone so callers cannot alter the cache. Without a global
        /// connector, a default box is returned.
        /// </summary>
        public virtual BoundingBox GetBoundingBox()
        {
            if (GlobalConnector == null)
                return new BoundingBox();

            Matrix4D globalMatrix = GlobalMatrix;

            if (!globalMatrix.EqualMatrix(m_bboxGlobalMatrix) || m_cachedBoundingBox == null)
            {
                m_cachedBoundingBox = GetBoundingBoxInternal(globalMatrix);
                m_bboxGlobalMatrix = globalMatrix.Clone();
            }

            return (BoundingBox)m_cachedBoundingBox.Clone();
        }

        /// <summary>
        /// Caches one box for the last custom matrix, separately from the global one, so
        /// alternating between two matrices recomputes on every call.
        /// </summary>
        public BoundingBox GetBoundingBoxTransformed(Matrix4D matrix)
        {
            if (!matrix.EqualMatrix(m_bboxCustomMatrix) || m_cachedTransformedBoundingBox == null)
            {
                m_cachedTransformedBoundingBox = GetBoundingBoxInternal(matrix);
                m_bboxCustomMatrix = matrix.Clone();
            }

            return (BoundingBox)m_cachedTransformedBoundingBox.Clone();
        }


	    /// <summary>
	    /// Both the global box and the transformed box are cleared.
	    /// </summary>
	    protected virtual void InvalidateBoundingBox()
        {
            m_cachedBoundingBox = null;
            m_cachedTransformedBoundingBox = null;
        }

        protected abstract BoundingBox GetBoundingBoxInternal(Matrix4D matrix);


        #region ToStringAdvanced

        /// <summary>
        /// Writes this element on a line indented with one tab per level, then its group, then each
        /// child RoomElement recursively one level deeper.
        /// </summary>
        public string ToStringAdvanced(int indent)
        {
            var strBuider = new StringBuilder();
            var strindent = "";
            for (int i = 0; i < indent; ++i)
            {
                strindent += "\t";
            }
            strBuider.AppendLine(strindent + ToString());
            if (Group != null)
            {
                strBuider.Append("\tGroup: " + Group);
            }
            foreach (RoomElement child in Children.OfType<RoomElement>())
            {
                strBuider.Append(child.ToStringAdvanced(indent + 1));
            }
            return strBuider.ToString();
        }
        #endregion

        #region ISerializable Members

        protected RoomElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
			// Children stored under RoomElement.m_children, when present, are merged in without
			// duplicates. Missing entries fall back to defaults; a missing global connector
			// becomes null, which OnDeserializedMethod then rebuilds.
			SerializationInfoEx infoEx = new SerializationInfoEx(info);
			if (infoEx.ContainsEntry("RoomElement.m_children"))
            {
				foreach (RoomElement child in infoEx.GetValue<RoomElementCollection>("RoomElement.m_children"))
                {
                    if (!Children.Contains(child))
                    {
                        Children.Add(child);
                    }
                }
            }
            m_connector = (AbstractConnector)info.GetValue("m_connector", typeof(AbstractConnector));
            m_userLocationType = infoEx.GetValue("m_userLocationType", UserLocationTypes.TopLeft);
            m_name = infoEx.GetValue("m_name", string.Empty);
            m_guidID = infoEx.GetValue("m_guidID", string.Empty);
            m_globalConnector = infoEx.GetValue("m_globalConnector", (AbstractConnector) null);
            DisabledAutohide = infoEx.GetValue("DisabledAutohide", false);
		}

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the keys that the serialization constructor reads. The custom default
            // mounting height, the invalid flag and the bounding-box caches are not stored.
            base.GetObjectData(info, context);
            info.AddValue("m_connector", m_connector);
            info.AddValue("m_userLocationType", m_userLocationType);
            info.AddValue("m_name", m_name);
            info.AddValue("m_guidID", m_guidID);
            info.AddValue("m_globalConnector", m_globalConnector);
			info.AddValue("DisabledAutohide", DisabledAutohide);
        }

        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            CalculateGlobalConnectorAfterDeserialization();
        }

        internal void CalculateGlobalConnectorAfterDeserialization()
        {
            // Rebuilds only when no global connector was restored, which meets
            // CalculateGlobalConnector's requirement that the field be null.
            if (m_globalConnector == null)
            {
                CalculateGlobalConnector();
            }
        }

        protected static Room RoomToReconnect { get; set; }

        #endregion

        internal static bool DisconnectObjectsBeforeCloning { get; set; }

        protected RoomElement(RoomElement srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // Deep-clones the local and global connectors through the shared mapDict. The cached
            // matrix and boxes are cloned so the copy never shares them with the source. The GUID,
            // name and invalid flag are copied as they are.
            m_connector = srcObj.Connector == null ? null : (AbstractConnector)srcObj.Connector.DeepClone(mapDict);
            
            m_invalid = srcObj.m_invalid;
            m_userLocationType = srcObj.m_userLocationType;
            m_customDefaultMountingHeight = srcObj.m_customDefaultMountingHeight;
            DisabledAutohide = srcObj.DisabledAutohide;
            m_name = srcObj.m_name;
            m_guidID = srcObj.m_guidID;
            m_globalConnector = DeepCloneable.CopyIfNotNull(srcObj.GlobalConnector, mapDict);
            m_bboxGlobalMatrix = srcObj.m_bboxGlobalMatrix == null ? null : srcObj.m_bboxGlobalMatrix.Clone();
            m_cachedBoundingBox = srcObj.m_cachedBoundingBox == null ? null : (BoundingBox)srcObj.m_cachedBoundingBox.Clone();
            m_cachedTransformedBoundingBox = srcObj.m_cachedTransformedBoundingBox == null ? null : (BoundingBox)srcObj.m_cachedTransformedBoundingBox.Clone();
        }
    }
}
