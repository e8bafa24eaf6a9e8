/*
 * Abstract base for connectors whose parent is a RoomObject. It adds only a typed view of Parent
 * and passes serialization and deep-clone construction through to AbstractConnector.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Connectors
{
	[Serializable]
	public abstract class RoomObjectConnector : AbstractConnector
	{

		#region Constructors (1)

		protected RoomObjectConnector(RoomObject roomObject) : base(roomObject)
		{
		}

		#endregion Constructors

		#region Properties (1)

		public RoomObject RoomObject
		{
			// A direct cast: it throws if Parent has been set to a RoomElement that is not a
			// RoomObject, and returns null when there is no parent.
			get => (RoomObject)Parent;
		}

		#endregion Properties

		#region Methods (2)

		// Protected Methods (2) 

		protected RoomObjectConnector(SerializationInfo info, StreamingContext context): base(info, context) {
		}
		protected RoomObjectConnector(RoomObjectConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict) {}
		#endregion Methods
	}

}
