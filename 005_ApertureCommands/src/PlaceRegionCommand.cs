using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Command that places a given region, which must already have a full area.
    /// </summary>
    public class PlaceRegionCommand : RegionCommandBase
    {
        private readonly Region region;

        public PlaceRegionCommand( Region region, ViewModes viewMode, double worldPointZCoord ) : base( viewMode, worldPointZCoord )
        {
            if ( region == null )
            {
                throw new ArgumentNullException( "region" );
            }

            // A region without a full area is rejected at construction, so failure happens before
            // the command runs.
            if ( region.FullArea == null )
            {
                throw new ArgumentException( "region.FullArea == null" );
            }

            // The construction shape of a visible region is cleared, so the region is placed
            // without it.
            if ( region is VisibleRegion )
            {
                ( ( VisibleRegion )region ).ConstructionShape = null;
            }

            this.region = region;
        }

        private Region NewRegion
        {
            get
            {
                return region;
            }
        }
    }
}
