/*
 * A placement command whose region is supplied at construction. RegionPlacementCommand finds the
 * surface from the click points and asks GetRegion for the region, and this override returns the
 * stored one whatever region in view is passed.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Materials;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureCommands
{
    internal class ExistingRegionCommand : RegionPlacementCommand
    {
        private Region NewRegion;

        public ExistingRegionCommand( string commandText, Region region, Point2DCollection clickPoints, ViewModes viewMode, double worldPointZCoord ) : base( commandText, clickPoints, viewMode, worldPointZCoord )
        {
            // A null region is refused here because the base inserts whatever GetRegion returns.
            if ( region == null )
            {
                throw new ArgumentNullException( "region" );
            }

            NewRegion = region;
        }

        protected override Region GetRegion(RegionInView regionInView)
        {
            return NewRegion;
        }
    }
}
