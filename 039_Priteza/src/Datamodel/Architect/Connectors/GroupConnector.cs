/*
 * Connector for a group object with the world axes at zero as its base frame. Its Matrix is the
 * group's global matrix, when the group has a GlobalConnector, followed by its own location and
 * rotation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Connectors
{
	[Serializable]
	public class GroupConnector : AbstractConnector
	{
		#region Constructors (1)

		public GroupConnector(GroupObject groupObject) : base(groupObject)
		{}

		#endregion Constructors

		#region Properties (4)

		public override Point3D Origin
		{
			get
			{
				return Point3D.Zero;
			}
		}

		public override Vector3D OrtX
		{
			get
			{
				return Vector3D.OrtX;
			}
		}

		public override Vector3D OrtY
		{
			get
			{
				return Vector3D.OrtY;
			}
		}

		public override Vector3D OrtZ
		{
			get
			{
				return Vector3D.OrtZ;
			}
		}

		#endregion Properties

		#region Methods (3)

		// Protected Methods (3) 

		protected override AbstractConnector CopyConnectorClass()
		{
			// The copy is bound to the same group; if Parent has been set to something other than
			// a GroupObject, the cast yields null and the copy has no parent.
			return new GroupConnector(Parent as GroupObject);
		}

		protected GroupConnector(SerializationInfo info, StreamingContext context): base(info, context) {
		}
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
			return new GroupConnector(this, mapDict);
		}
		private GroupConnector(GroupConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict) {}
		#endregion Methods
	}
}
