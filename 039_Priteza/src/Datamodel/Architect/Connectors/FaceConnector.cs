using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Connectors
{
	/// <summary>
	/// Connector bound to one construction face; the parent is that face's construction.
	/// </summary>
	[Serializable]
	public abstract class FaceConnector : AbstractConnector
	{
		#region Fields (1)

		private ConstructionFace m_face;

		#endregion Fields

		#region Constructors (1)

		/// <summary>
		/// face must not be null, because face.Construction is read before the body runs.
		/// </summary>
		protected FaceConnector(ConstructionFace face)
			: base(face.Construction)
		{
			m_face = face;
		}

		#endregion Constructors

		#region Properties (1)

		public ConstructionFace Face
		{
			get => m_face;
		}

		#endregion Properties

		#region Methods (3)

		// Public Methods (2) 

		public override string ToString()
		{
			return $"{GetType().FullName}, face: {Face}";
		}

		/// <summary>
		/// This method should be used with extra care as it breaks binding of the connector and its old face. 
		/// It can be used, for example, when copying elements.
		/// </summary>
		public void SetFace(ConstructionFace face)
		{
			m_face = face;
		}

		protected FaceConnector(SerializationInfo info, StreamingContext context): base(info, context) {
			m_face = (ConstructionFace)info.GetValue("m_face", typeof(ConstructionFace));
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("m_face", m_face);
		}
		protected FaceConnector(FaceConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict) {
			m_face = s.m_face != null ? (ConstructionFace)s.m_face.DeepClone(mapDict) : null;
		}
		#endregion Methods
	}
}
