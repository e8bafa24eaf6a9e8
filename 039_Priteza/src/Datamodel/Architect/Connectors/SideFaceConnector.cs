/*
 * Attaches to a vertical construction face. The base frame starts at the face's start point at
 * height zero, with X along the face direction, Y along its normal (both flattened) and Z straight
 * up. It adds a BottomRight user origin at the face's far end with the user X axis reversed, so
 * user coordinates can run from either end. Length is the 2D distance between the face's end
 * points.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Connectors
{
	[Serializable]
	public class SideFaceConnector : FaceConnector
	{
		#region Constructors (1)

		public SideFaceConnector(ConstructionFace face) : base(face)
		{
		}

		#endregion Constructors

		#region Properties (8)

		public override Point3D Origin
		{
			get
			{
				var point2D = Face.StartPoint;
				return new Point3D(point2D.X, point2D.Y, 0);
			}
		}

		public override Vector3D OrtX
		{
			get
			{
				var ortX = Face.Direction;
				return new Vector3D(ortX.X, ortX.Y, 0);
			}
		}

		public override Vector3D OrtY
		{
			get
			{
				var ortY = Face.Normal;
				return new Vector3D(ortY.X, ortY.Y, 0);
			}
		}

		public override Vector3D OrtZ
		{
			get
			{
				return new Vector3D(0,0,1);
			}
		}

		/// <summary>
		/// Always answers from the preset for UserOriginType, so a stored manual value is never
		/// returned and Manual throws NotImplementedException. The setter still stores it through
		/// the base.
		/// </summary>
		public override Vector3D UserOrigin
		{
			get
			{
				return GetUserOrigin(UserOriginType);
			}
			set
			{
				base.UserOrigin = value;
			}
		}

		public override Vector3D UserOrtX
		{
			get
			{
				return GetUserOrtX(UserOriginType);
			}
		}

		#endregion Properties

		#region Methods (7)

		// Public Methods (3) 

		public override Vector3D GetUserOrtX(UserConnectorOriginTypes type)
		{
			switch (type)
			{
				case UserConnectorOriginTypes.BottomLeft:
					return OrtX;
				// Reversed so that user X runs back along the face from its far end.
				case UserConnectorOriginTypes.BottomRight:
					return -OrtX;
				default:
					throw new NotImplementedException();
			}
		}

		public override Vector3D GetUserOrigin(UserConnectorOriginTypes type)
		{
			switch (type)
			{
				case UserConnectorOriginTypes.BottomLeft:
					return Vector3D.Zero;
				case UserConnectorOriginTypes.BottomRight:
					// Example: for a face from (0,0) to (4,0) with direction (1,0), Length is 4
					// and the origin is (4,0,0).
					return Length * OrtX;
				default:
					throw new NotImplementedException();
			}
		}

		public override List<UserConnectorOriginTypes> GetAvailableUserOriginTypes()
		{
			return new List<UserConnectorOriginTypes> { UserConnectorOriginTypes.BottomLeft, UserConnectorOriginTypes.BottomRight };
		}

		
		// Protected Methods (3) 

		protected override AbstractConnector CopyConnectorClass()
		{
			return new SideFaceConnector(Face);
		}

		protected SideFaceConnector(SerializationInfo info, StreamingContext context): base(info, context) {
		}
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
			return new SideFaceConnector(this, mapDict);
		}
		protected SideFaceConnector(SideFaceConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict) {}
		#endregion Methods

		public override double Length
		{
			// Measured on the 2D start and end points, so the result is a horizontal length.
			get { return Face.StartPoint.Distance(Face.EndPoint); }
		}
	}
}
