/*
 * Builds a textured region for a region-placement command. The region's area comes either from a
 * copied area or from a light construction's shape on the plane. The base class calls GetRegion
 * with the region's view placement, if any. GetRegion gives the region its area, type, allocation
 * type and construction shapes, then aligns the construction to that view.
 */
using System;

using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;

namespace ApertureCommands
{
    class CreateRegionCommand : RegionPlacementCommand {
        private readonly LightConstruction lightConstruction;
        private Area _area;
        private readonly RegionTypes _regionType;
        private readonly RegionAllocationTypes _regionAllocationType;

        /// <summary>
        /// Keeps its own clone of the area, so later changes to the caller's area do not reach the
        /// region. A null area throws at once.
        /// </summary>
        public CreateRegionCommand(string name, Area area, Point2DCollection initPointCollection, ViewModes viewMode, double scale, RegionTypes rt) : base(name, initPointCollection, viewMode, scale) {
            if (area == null) throw new ArgumentNullException("area");
            _area = area.Clone();
            this._regionType = rt;
        }

        /// <summary>
        /// Leaves the area null, so GetRegion takes it from the construction's shape on the plane.
        /// The region type then becomes TextureRegion.
        /// </summary>
        public CreateRegionCommand(string name, LightConstruction lc, Point2DCollection initPointCollection, ViewModes viewMode, double scale)
            : base(name, initPointCollection, viewMode, scale) {
                this.lightConstruction = lc;
        }

        public CreateRegionCommand(Area area, Priteza.Datamodel.Architect.Surface surface, ViewModes viewMode)
            : base(CommandsStrings.CREATE_REGION, surface, viewMode) {
                this._area = area.Clone();
                this._regionType = RegionTypes.Default;
        }

        /// <summary>
        /// Same as the surface constructor, but also sets an allocation type; the other
        /// constructors leave it at its default value.
        /// </summary>
        internal CreateRegionCommand(Area area, Priteza.Datamodel.Architect.Surface surface, ViewModes viewMode, RegionAllocationTypes allocType)
            : this(area, surface, viewMode) {
                this._regionAllocationType = allocType;
        }
        
        protected override Region GetRegion(RegionInView rit) {
            bool isLightConstruction = this.lightConstruction != null;
            // Without a stored light construction, a RegionConstruction is built over the area, so
            // both paths share the steps below.
            LightConstruction light = this.lightConstruction ?? new RegionConstruction(this._area);
            if (this._area == null) {
                this._area = light.ShapeOnPlane.Clone();
            }

            var texturedRegion = new TexturedRegion();

            texturedRegion.RegionType = isLightConstruction ? RegionTypes.TextureRegion : this._regionType;
            texturedRegion.FullArea = this._area.Clone();
            texturedRegion.AllocationType = this._regionAllocationType;
            // The region keeps the shapes of its construction.
            texturedRegion.ConstructionShape = light.GetConstruction();

            // With a view placement, the construction's origin and X direction become the images
            // of the zero point and the unit X vector under the view matrix.
            if (rit != null) {
                light.SetOrigin(rit.Matrix.Transform(Point2D.Zero));
                light.SetOrtX(rit.Matrix.Transform(Vector2D.OrtX));
            }

            return texturedRegion;
        }
    }
}
