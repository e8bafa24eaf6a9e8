/*
 * Top-face connector bound to a floor's top face. When copied, the floor is recovered from
 * Face.Construction. It adds no serialized or cloned state of its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Connectors
{
	[Serializable]
	public sealed class FloorConnector : TopFaceConnector
	{
		#region Constructors (1)

		public FloorConnector(RoomFloor floor)
			: base(floor.TopFace)
		{
		}

		#endregion Constructors

		#region Methods (3)

		// Private Methods (1) 

		protected override AbstractConnector CopyConnectorClass()
		{
			// If the face's construction is not a RoomFloor, the cast gives null and the
			// constructor throws when it reads floor.TopFace.
			return new FloorConnector(Face.Construction as RoomFloor);
		}

		private FloorConnector(SerializationInfo info, StreamingContext context): base(info, context) {
		}
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
			return new FloorConnector(this, mapDict);
		}
		private FloorConnector(FloorConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict) {}
		#endregion Methods
	}
}
