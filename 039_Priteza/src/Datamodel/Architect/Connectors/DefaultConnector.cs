/*
 * Connector with no parent whose base frame is the world axes at zero, so its Matrix starts from a
 * new Matrix4D and is shaped only by its own location and rotations.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Connectors
{
	    [Serializable]
		public class DefaultConnector : AbstractConnector
		{
			#region Constructors (1)

			public DefaultConnector() : base(null)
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
				// Copy produces a parentless instance even if Parent was assigned on the original,
				// because SetParametersTo does not copy the parent.
				return new DefaultConnector();
			}

			protected DefaultConnector(SerializationInfo info, StreamingContext context): base(info, context) {
			}
			protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
				return new DefaultConnector(this, mapDict);
			}
			/// <summary>
			/// The base constructor deep-clones the parent if one was assigned and copies all
			/// transform state.
			/// </summary>
			protected DefaultConnector(DefaultConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
				: base(s, mapDict) {}
			#endregion Methods
		}
}
