/*
 * Adds a given region to a surface, either as the fill region of the main region or as the first
 * cosmetic region. It then makes the region current, marks the surface as changed for display and
 * returns a RemoveCosmeticRegionCommand as the undo.
 */
using System;

using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    public sealed class AddRegionCommand : Priteza.Framework.Command.Command
    {
        public AddRegionCommand( Surface surface, Region region, bool isFillRegion ) : base( CommandsStrings.CREATE_REGION )
        {
            if ( surface == null )
            {
                throw new ArgumentNullException( "surface" );
            }
            if ( region == null )
            {
                throw new ArgumentNullException( "region" );
            }

            Surface = surface;
            Region = region;
            IsFillRegion = isFillRegion;
        }

        private Surface Surface { get; set; }
        private Region Region { get; set; }
        private bool IsFillRegion { get; set; }

        protected override Priteza.Framework.Command.Command DoCommand()
        {
            // The fill case casts the main region to FilledRegion, so it needs a surface whose
            // main region is one.
            if ( IsFillRegion )
            {
                ( ( FilledRegion )Surface.MainRegion ).FillRegion = Region;
            }
            else
            {
                Surface.MainRegion.CosmeticRegions.Insert( 0, Region );
            }

            // This is read before the switch so the undo is handed the region that was current
            // until now.
            Region previousRegion = RegionCommands.CurrentRegion;
            RegionCommands.CurrentRegion = Region;

            ChangeManager.Invalidate( Surface, ChangeAspect.Displayed );

            return new RemoveCosmeticRegionCommand( this, Region, previousRegion, IsFillRegion );
        }
    }
}
