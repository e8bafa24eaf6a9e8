/*
 * Side-face connector with no state or geometry of its own. Origin, axes, user-origin choices and
 * length all come from SideFaceConnector; its overrides only make copies and clones keep this
 * concrete type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Connectors
{
	[Serializable]
	public sealed class MuralFaceConnector : SideFaceConnector
	{
		#region Constructors (1)

		public MuralFaceConnector(ConstructionFace face): base(face)
		{
		}

		#endregion Constructors

		#region Methods (3)

		// Private Methods (1) 

		protected override AbstractConnector CopyConnectorClass()
		{
			return new MuralFaceConnector(Face);
		}

		private MuralFaceConnector(SerializationInfo info, StreamingContext context): base(info, context) {
		}
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
			return new MuralFaceConnector(this, mapDict);
		}
		private MuralFaceConnector(MuralFaceConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict) {}
		#endregion Methods
	}
}
