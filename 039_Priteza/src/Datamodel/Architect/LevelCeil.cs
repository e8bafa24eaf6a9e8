/*
 * Ceiling bound of a level. It marks its plane surface as Ceil and keeps a reference to the level
 * above, which is saved under its own key and deep-cloned through the shared map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect {
	[Serializable]
	public class LevelCeil : LevelBounds {
		Level m_nextLevel;

		internal LevelCeil( Level level ) : base(level) {
			PlaneSurface.Type = SurfaceType.Ceil;
		}

		public Level NextLevel {
			get {
				return m_nextLevel;
			}
			set {
				m_nextLevel = value;
			}
		}
		protected LevelCeil( SerializationInfo info, StreamingContext context ) : base( info, context ) {
			// The key must match the one written in GetObjectData below.
			m_nextLevel = (Level) info.GetValue( "m_nextLevel", typeof( Level ) );
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context ) {
			base.GetObjectData( info, context );
			info.AddValue( "m_nextLevel", m_nextLevel );
		}
		protected override DeepCloneable DeepCloneHelper( IDictionary<DeepCloneable, DeepCloneable> mapDict ) {
			return new LevelCeil( this, mapDict );
		}
		private LevelCeil( LevelCeil s, IDictionary<DeepCloneable, DeepCloneable> mapDict )
			: base( s, mapDict ) {
			// The next level goes through the same mapDict as the rest of the clone, and a null
			// reference stays null.
			m_nextLevel = s.m_nextLevel != null ? (Level) s.m_nextLevel.DeepClone( mapDict ) : null;
		}
	}
}
