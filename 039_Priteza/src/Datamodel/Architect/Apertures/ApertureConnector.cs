/*
 * Models a cylindrical connector element of an aperture. Its geometry is a disc of diameter
 * Thickness, laid in BasePlane and extruded with caps from -ConnectorHeight/2 to
 * +ConnectorHeight/2 relative to that plane. Construct wraps the face set in a white material and
 * applies the environment texture named in the constructor. The element adds no schematic marks on
 * wall or floor plans. Deep cloning copies the plane and all four numeric settings.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures {
	public class ApertureConnector : ApertureElement {
		public ApertureConnector( Plane basePlane, double thickness, double connectorHeight ) {
			this.BasePlane = basePlane;
			this.Thickness = thickness;
			this.ConnectorHeight = connectorHeight;
			this.TextureName = "enviromentMaps\\dark_chr.jpg";
		}

		public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall() {
			return new List<ApertureSchematicPresentation>();
		}

		public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor() {
			return new List<ApertureSchematicPresentation>();
		}

		public Plane BasePlane { get; private set; }
		public double Thickness { get; set; }
		public double StartHeight { get; set; }
		public double EndHeight { get; set; }
		public double ConnectorHeight { get; set; }

		public Point3D GetBasePoint() {
			// Returns Point3D.NaN instead of throwing when no plane is set, so callers have to
			// check for NaN.
			return this.BasePlane != null ? this.BasePlane.BasePoint : Point3D.NaN;
		}

		public override ElementType ElementType {
			get {
				throw new System.NotImplementedException();
			}
		}

		protected override Object3D Construct() {
			// The base colour is white; the environment texture is then applied over it with a
			// transparent colour.
			var result = new MaterialObejct3D( new Material( System.Drawing.Color.White ), this.CreateConnector() );
			FaceSetUtils.SetEnviromentMaterial( result, this.TextureName,
												System.Drawing.Color.Transparent );
			return result;
		}

		public override Plane GetChildBasePlane( ApertureElement element ) {
			throw new System.NotImplementedException();
		}

		public override RectangularShape GetChildBBox( ApertureElement element ) {
			throw new System.NotImplementedException();
		}

		protected IndexedFaceSet CreateConnector() {
			// The ellipse's bounding box starts at -Thickness/2 on both axes and has side
			// Thickness, so it is a circle centred on the plane origin; for example, Thickness 10
			// gives a box from -5 to 5.
			var area = new Area( new Ellipse2D( -this.Thickness / 2.0, -this.Thickness / 2.0, this.Thickness, this.Thickness ) );
			// The extrusion runs from -ConnectorHeight/2 to +ConnectorHeight/2, so a height of 40
			// spans -20 to 20 and the connector is centred on the base plane.
			return BaseTool3D.ExtrudeWithCaps( this.BasePlane, area, -this.ConnectorHeight / 2.0, this.ConnectorHeight / 2.0, true, true );
		}

		protected override DeepCloneable DeepCloneHelper( IDictionary<DeepCloneable, DeepCloneable> mapDict ) {
			return new ApertureConnector( this, mapDict );
		}

		private ApertureConnector( ApertureConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict )
			: base( s, mapDict ) {
			// The plane is cloned rather than shared, so changing the copy's plane leaves the
			// source untouched; a null plane stays null.
			this.BasePlane = ( s.BasePlane != null ) ? s.BasePlane.Clone() : null;
			this.Thickness = s.Thickness;
			this.StartHeight = s.StartHeight;
			this.EndHeight = s.EndHeight;
			this.ConnectorHeight = s.ConnectorHeight;
		}
	}
}
