/*
 * Places an element on a roof bevel. The base frame starts at the bevel's room-face start point,
 * raised to the bevel's mounting height, with X along the inner wall face direction and Z along
 * its normal, both flattened to horizontal. Only X of Location comes from the stored value; Y and
 * Z follow from UserMountingHeight and the bevel angle. The mounting height is copied, cloned and
 * serialized with the rest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Connectors
{
	[Serializable]
	public class RoofBevelConnector : AbstractConnector
	{
		#region Fields (2)

		private readonly RoofBevel m_roofBevel;
		private double m_userMountingHeight;
		#endregion Fields

		#region Constructors (1)

		public RoofBevelConnector(RoofBevel roofBevel) : base(roofBevel)
		{
			m_roofBevel = roofBevel;
		}

		#endregion Constructors

		#region Properties (4)

		public RoofBevel RoofBevel
		{
			get {return m_roofBevel;}
		}

		public override Point3D Origin
		{
			get
			{
				Point2D point2d = RoofBevel.RoomFace.StartPoint;
				return new Point3D(point2d.X, point2d.Y, RoofBevel.MountingHeight);
			}
		}

		public override Vector3D OrtX
		{
			get
			{
				var innerWallFace = RoofBevel.InnerWallFace;
				var ortX = innerWallFace.Direction;
				return new Vector3D(ortX.X, ortX.Y, 0);
			}
		}

		/// <summary>
		/// Returned as world up, but ConsiderOrtY is not overridden here, so Matrix derives its Y
		/// axis from OrtX × OrtZ.
		/// </summary>
		public override Vector3D OrtY
		{
			get
			{
				return new Vector3D(0,0,1);
			}
		}

		public override Vector3D OrtZ
		{
			get
			{
				var innerWallFace = RoofBevel.InnerWallFace;
				var ortZ = innerWallFace.Normal;
				return new Vector3D(ortZ.X, ortZ.Y, 0);
			}
		}

		/// <summary>
		/// Example: Angle π/6 gives theta π/3, and with UserMountingHeight 2 that yields Z =
		/// -2·cos(π/3) = -1 and Y = 2·sin(π/3) ≈ 1.732. With Angle 0, theta is π/2, so Y = height
		/// and Z ≈ 0. The setter stores the full point, but reads keep only its X.
		/// </summary>
		public override Point3D Location
		{
			get
			{
				// calculate the cross-point of outer wall and roof plane
				double theta = Math.PI/2 - RoofBevel.Angle;
				double locationX = base.Location.X;
				// we swapped the sin and cos before assigning to these variables, since in the previous version the Y was used as the height. Now the Z is used
				// as the height, so the sign of the locationZ has now changed
				double locationZ = -UserMountingHeight*Math.Cos(theta);
				double locationY = UserMountingHeight*Math.Sin(theta);
				
				return new Point3D(locationX, locationY, locationZ);
			}
			set
			{
				base.Location = value;
			}
		}

		/// <summary>
		/// The setter clears the matrix because the Location getter above depends on this value.
		/// </summary>
		public double UserMountingHeight
		{
			get { return m_userMountingHeight; }
			set
			{
				m_userMountingHeight = value;
				InvalidateMatrix();
			}
		}

		#endregion Properties

		#region Methods (4)

		// Protected Methods (4) 

		protected override AbstractConnector CopyConnectorClass()
		{
			// The mounting height is set here because SetParametersTo only handles the base-class
			// fields.
			return new RoofBevelConnector(RoofBevel) { UserMountingHeight = UserMountingHeight };
		}

		/// <summary>
		/// Unlike the base class's optional keys, both keys are required here; GetDouble and
		/// GetValue throw if they are absent.
		/// </summary>
		protected RoofBevelConnector(SerializationInfo info, StreamingContext context): base(info, context) {
			m_roofBevel = (RoofBevel)info.GetValue("m_roofBevel", typeof(RoofBevel));
			m_userMountingHeight = info.GetDouble("m_userMountingHeight");
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("m_roofBevel", m_roofBevel);
			info.AddValue("m_userMountingHeight", m_userMountingHeight);
		}
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
			return new RoofBevelConnector(this, mapDict);
		}
		private RoofBevelConnector(RoofBevelConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict) {
			m_userMountingHeight = s.m_userMountingHeight;
			m_roofBevel = s.m_roofBevel != null ? (RoofBevel)s.m_roofBevel.DeepClone(mapDict) : null;
		}
		#endregion Methods
	}
}
