/*
 * Side-face connector that also records a second face, the NextWallFaceOnNextWall of its main
 * face. The main face must be a WallFace: for any other face the `as` cast gives null and the
 * constructor throws when it reads the next face.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Connectors
{
	[Serializable]
	public sealed class CornerConnector : SideFaceConnector
	{
		#region Fields (1)

		private readonly ConstructionFace m_additionalFace;

		#endregion Fields

		#region Constructors (2)

		public CornerConnector(ConstructionFace mainFace) : base(mainFace)
		{
			WallFace wallFace = Face as WallFace;
			// Fixed once at construction. Serialization and deep cloning carry it; Copy recomputes
			// it from Face.
			m_additionalFace = wallFace.NextWallFaceOnNextWall;
		}

		/// <summary>
		/// Takes only the other connector's face; its location, rotation and other parameters are
		/// not copied.
		/// </summary>
		public CornerConnector(SideFaceConnector connector) : this(connector.Face)
		{ }

		#endregion Constructors

		#region Properties (1)

		public ConstructionFace AdditionalFace
		{
			get
			{
				return m_additionalFace;
			}
		}

		#endregion Properties

		#region Methods (3)

		// Private Methods (1) 

		protected override AbstractConnector CopyConnectorClass()
		{
			return new CornerConnector(Face);
		}

		private CornerConnector(SerializationInfo info, StreamingContext context): base(info, context) {
			m_additionalFace = (ConstructionFace)info.GetValue("m_additionalFace", typeof(ConstructionFace));
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("m_additionalFace", m_additionalFace);
		}
		/// <summary>
		/// Deep cloning maps the additional face through the same dictionary as the base class's
		/// face and parent.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
			return new CornerConnector(this, mapDict);
		}
		private CornerConnector(CornerConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict) {
			m_additionalFace = s.m_additionalFace != null ? (ConstructionFace)s.m_additionalFace.DeepClone(mapDict) : null;
		}
		#endregion Methods
	}
}
