/*
 * Base class for flat constructions whose only surface is the top face. The constructor marks that
 * face MuralHorizontal and sets both the shape and the face's full area to the given area. Without
 * an argument, the area is built from (0, 0, 1000, 1000). The side and base-shape hooks are empty,
 * so updating reduces to the base update followed by copying the current Shape into the face.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect {
	[Serializable]
	public abstract class PlaneConstruction : Construction {
		protected PlaneConstruction( Area area )
			: base( false, true, false ) {
			Face.Surface.Type = SurfaceType.MuralHorizontal;
			Shape.Set( area );
			Face.Surface.MainRegion.FullArea = area;
		}

		protected PlaneConstruction()
			: this( new Area( 0, 0, 1000, 1000 ) ) {
		}

		protected override void AddSideSurfaces() {
		}

		public override void UpdateBaseShape() {
		}

		public override void UpdateSideSurfaces( bool reshape ) {
		}

		public override void UpdateCapSurfaces( bool reshape ) {
			// The face's full area is reassigned from Shape on every call; the reshape flag is not
			// used.
			Face.Surface.MainRegion.FullArea = Shape;
		}

		public ConstructionFace Face {
			get { return TopFace; }
		}

		public override void Update() {
			base.Update();
			// The copy runs after base.Update, so the face region equals Shape at the end of every
			// update.
			UpdateCapSurfaces( false );
		}
		protected PlaneConstruction( SerializationInfo info, StreamingContext context ) : base( info, context ) {

		}
		protected PlaneConstruction( PlaneConstruction srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict ) : base( srcObj, mapDict ) {

		}
	}
}
