/*
 * Places an already built region on the surface whose region in the view contains the centre of
 * the new region's bounds. The match is found by mapping that centre through the inverse matrix of
 * each region in view. The constructor checks the region and its full area and clears a visible
 * region's construction shape. DoCommand then inserts, selects and invalidates, and returns
 * RemoveCosmeticRegionCommand with the region that was current beforehand.
 */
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
    public class PlaceRegionCommand : RegionCommandBase
    {
        private readonly Region region;

        public PlaceRegionCommand( Region region, ViewModes viewMode, double worldPointZCoord ) : base( viewMode, worldPointZCoord )
        {
            if ( region == null )
            {
                throw new ArgumentNullException( "region" );
            }

            // DoCommand takes the centre of this area's bounds, so a null area is refused here.
            if ( region.FullArea == null )
            {
                throw new ArgumentException( "region.FullArea == null" );
            }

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

        /// <summary>
        /// Puts the region on top of the surface whose region in the view holds the centre of its
        /// area and makes it the current one; the undo takes it off again.
        /// </summary>
        protected override Command DoCommand()
        {
            Priteza.Geom2D.Point2D center = NewRegion.FullArea.GetBounds().Center;
            Priteza.Framework.UI.Auxiliary.RegionInView target = null;
            foreach (Priteza.Framework.UI.Auxiliary.RegionInView regionInView in RegionHelpers.GetRegionsInView(ViewMode, Scale))
            {
                // The loop does not stop at a match, so when several regions in view contain the
                // centre, the last one enumerated is used.
                if (regionInView.Region.Area.ApproximateContains(regionInView.Matrix.CreateInverse().Transform(center), 1.0))
                {
                    target = regionInView;
                }
            }
            if (target == null)
            {
                return DoNothing;
            }
            Surface surface = target.Region.Surface;
            surface.MainRegion.CosmeticRegions.Insert(0, NewRegion);
            // This is read before SelectSingleRegion changes the selection, and it is null when
            // the surface has no room and there is no current room.
            Region current = (surface.Room ?? Priteza.Framework.Get.CurRoom)?.CurrentRegion;
            RegionCommands.SelectSingleRegion(NewRegion);
            ChangeManager.Invalidate(surface, ChangeAspect.Displayed);
            return new RemoveCosmeticRegionCommand(this, NewRegion, current);
        }
    }
}
