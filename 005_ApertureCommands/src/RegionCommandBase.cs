/*
 * A base for region commands that keeps the view mode and the worldPointZCoord value given at
 * construction. It exposes them to subclasses as ViewMode and Scale and fixes the command text to
 * CREATE_REGION.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    public abstract class RegionCommandBase : RegionCommandBase3
    {
        private readonly ViewModes viewMode;
        private readonly double worldPointZCoord;

        protected RegionCommandBase( ViewModes viewMode, double worldPointZCoord ) : base( CommandsStrings.CREATE_REGION )
        {
            this.viewMode = viewMode;
            this.worldPointZCoord = worldPointZCoord;
        }

        /// <summary>
        /// Maps the region's area through its view matrix, giving the area in view coordinates.
        /// </summary>
        protected static Area GetRegionArea(RegionInView regionInView)
        {
            return regionInView.Region.Area.CreateTransformedArea( regionInView.Matrix );
        }

        protected ViewModes ViewMode
        {
            get
            {
                return viewMode;
            }
        }

        /// <summary>
        /// Returns worldPointZCoord unchanged, and subclasses pass it to GetRegionsInView.
        /// </summary>
        protected double Scale
        {
            get
            {
                return worldPointZCoord;
            }
        }
    }
}
