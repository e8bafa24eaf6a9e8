/*
 * Floor bound of a level. It marks its plane surface as Floor and keeps a reference to the level
 * below, which is saved under its own key and deep-cloned through the shared map.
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
	public class LevelFloor : LevelBounds {
		Level m_prevLevel;

		internal LevelFloor(Level level)
			: base(level) {
			PlaneSurface.Type = SurfaceType.Floor;
		}

		public Level PrevLevel {
			get {
				return m_prevLevel;
			}
			set {
				m_prevLevel = value;
			}
		}
		protected LevelFloor( SerializationInfo info, StreamingContext context ) : base( info, context ) {
			// The key must match the one written in GetObjectData below.
			m_prevLevel = (Level) info.GetValue( "m_prevLevel", typeof( Level ) );
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context ) {
			base.GetObjectData( info, context );
			info.AddValue( "m_prevLevel", m_prevLevel );
		}
		protected override DeepCloneable DeepCloneHelper( IDictionary<DeepCloneable, DeepCloneable> mapDict ) {
			return new LevelFloor( this, mapDict );
		}
		private LevelFloor( LevelFloor s, IDictionary<DeepCloneable, DeepCloneable> mapDict )
			: base( s, mapDict ) {
			// The previous level goes through the same mapDict as the rest of the clone, and a
			// null reference stays null.
			m_prevLevel = s.m_prevLevel != null ? (Level) s.m_prevLevel.DeepClone( mapDict ) : null;
		}
	}
}
