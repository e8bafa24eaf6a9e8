/*
 * Creates a region from a light construction by running CreateRegionCommand at the centre of the
 * construction's plane shape, then overrides the new region's type and construction shapes.
 */
using System.Collections.Generic;

using Priteza.Datamodel.Regions;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    class ShapedRegionCommand : RegionCommandBase {
        private RegionTypes regionType;
        private LightConstruction lightConstruction;
        private List<Shape> constructionShape;

        public ShapedRegionCommand(LightConstruction lightConstruction, ViewModes viewMode, double scale, RegionTypes regionType, List<Shape> constructionShape)
            : base(viewMode, scale) {
                this.lightConstruction = lightConstruction;
                this.regionType = regionType;
                this.constructionShape = constructionShape;
        }

        /// <summary>
        /// Creates the region from the light construction on the surface under it and gives it the
        /// region type and the construction shapes; the undo removes it.
        /// </summary>
        protected override Priteza.Framework.Command.Command DoCommand() {
            // The only click point is the centre of the bounds of the construction's plane shape.
            Priteza.Geom2D.Point2DCollection clickPoints = new Priteza.Geom2D.Point2DCollection { lightConstruction.ShapeOnPlane.GetBounds().Center };
            Priteza.Framework.Command.Command removeRegion = new CreateRegionCommand(Description, lightConstruction, clickPoints, ViewMode, Scale).ExecuteCommand();
            // Runs only when creation did something and the current region is visible. It replaces
            // the TextureRegion type and the shapes set by CreateRegionCommand with the ones given
            // here.
            if (removeRegion != DoNothing && RegionCommands.CurrentRegion is VisibleRegion region) {
                region.RegionType = regionType;
                region.ConstructionShape = constructionShape;
            }
            return removeRegion;
        }
    }
}
