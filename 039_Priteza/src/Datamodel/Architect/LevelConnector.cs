/*
 * Connector that places items in a level's own coordinate system. Its origin is the zero point and
 * its axes are the global unit axes. The level is kept only as a reference, serialized under
 * m_level and deep-cloned through the shared map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom3D;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect {
	/// <summary>
	/// Привязка к особой системе координат уровня
	/// </summary>
	[Serializable]
	public class LevelConnector : AbstractConnector {
		/// <summary>
		/// No room element is attached: the base gets a null RoomElement and the level is stored
		/// separately.
		/// </summary>
		public LevelConnector(Level level) : base ( (RoomElement) null ) {
			Level = level;
		}

		public Level Level { get; private set; }

		/// <summary>
		/// A new zero point is built on each read, so callers cannot alter a shared instance.
		/// </summary>
		public override Point3D Origin {
			get {
				return new Point3D(0, 0, 0);
			}
		}

		public override Vector3D OrtX {
			get {
				return Vector3D.OrtX;
			}
		}

		public override Vector3D OrtY {
			get {
				return Vector3D.OrtY;
			}
		}

		public override Vector3D OrtZ {
			get {
				return Vector3D.OrtZ;
			}
		}

		protected override AbstractConnector CopyConnectorClass() {
			// The copy shares the same Level instance, whereas DeepCloneHelper maps the level
			// through mapDict.
			return new LevelConnector(Level);
		}
		protected LevelConnector( SerializationInfo info, StreamingContext context ) : base( info, context ) {
			Level = (Level) info.GetValue( "m_level", typeof( Level ) );
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context ) {
			base.GetObjectData( info, context );
			info.AddValue( "m_level", Level );
		}
		protected override DeepCloneable DeepCloneHelper( IDictionary<DeepCloneable, DeepCloneable> mapDict ) {
			return new LevelConnector( this, mapDict );
		}
		private LevelConnector( LevelConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict )
			: base( s, mapDict ) {
			Level = DeepCloneable.CopyIfNotNull<Level>( s.Level, mapDict );
		}
	}
}
