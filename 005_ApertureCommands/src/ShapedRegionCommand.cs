using System.Collections.Generic;

using Priteza.Datamodel.Regions;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Keeps a light construction, region type and construction shapes for a shaped region.
    /// </summary>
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
    }
}
