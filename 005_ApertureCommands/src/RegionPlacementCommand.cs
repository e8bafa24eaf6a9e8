/*
 * Puts a region produced by a subclass on top of a surface's cosmetic regions, sets its default
 * material, selects it and returns RemoveCosmeticRegionCommand as the undo. The surface is either
 * given at construction or found as the region in view that contains every click point. In the
 * second case GetRegion receives that region in view, and in the first it receives null. The
 * region is asked for only once, so running DoCommand again inserts the same object.
 */
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Materials;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    internal abstract class RegionPlacementCommand : RegionCommandBase3
    {
        private readonly ViewModes viewMode;
        private readonly double worldPointZCoord;

        private readonly Surface surface;

        private readonly Point2DCollection clickPoints;

        protected abstract Region GetRegion( RegionInView regionView );

        protected RegionPlacementCommand( string commandText, Point2DCollection clickPoints, ViewModes viewMode, double worldPointZCoord ) : base(commandText)
        {
            this.viewMode = viewMode;
            this.worldPointZCoord = worldPointZCoord;
            this.clickPoints = clickPoints;
        }

        /// <summary>
        /// Click points stay null and worldPointZCoord stays 0 in this form, and the view lookup is
        /// skipped because surface is set.
        /// </summary>
        protected RegionPlacementCommand(string commandText, Surface surface, ViewModes viewMode) : base(commandText)
        {
            this.surface = surface;
            this.viewMode = viewMode;
        }

        private Region NewRegion { get; set; }

        protected override Command DoCommand()
        {
            RegionInView regionInView = this.surface == null ? FindRegionInView() : null;
            Surface surface;
            
            if(this.surface != null)
            {
                surface = this.surface;
            }
            else
            {
                if(regionInView == null)
                {
                    return Command.DoNothing;
                }

                surface = regionInView.Region.Surface;
            }

            if(NewRegion == null)
            {
                NewRegion = GetRegion( regionInView );
            }

            surface.MainRegion.CosmeticRegions.Insert( 0, NewRegion );

            MaterialsHelper.SetDefaultSurfaceMaterial( NewRegion );

            // This is read after the insert but before SelectSingleRegion, so the undo gets the
            // region that was current before this command.
            Region region = ( surface.Room ?? Get.CurRoom )?.CurrentRegion;

            RegionCommands.SelectSingleRegion(NewRegion);

            ChangeManager.Invalidate(surface, ChangeAspect.Displayed);

            return new RemoveCosmeticRegionCommand(this, NewRegion, region);
        }

        private RegionInView FindRegionInView()
        {
            // With an empty click point list, All is true, so every region in view qualifies.
            var availableRegions = RegionHelpers.GetRegionsInView( viewMode, worldPointZCoord ).Where( regionInView => ContainsAllPoints( regionInView, clickPoints ) ).ToList();
            if ( availableRegions.Count == 0 )
            {
                return null;
            }
            if ( availableRegions.Count == 1 )
            {
                return availableRegions[ 0 ];
            }

            // When several regions match, 3D takes the first and the other modes take the last;
            // with three matches outside 3D, index 2 is returned.
            if(viewMode == ViewModes.View3D)
            {
                return availableRegions[ 0 ];
            }

            int index = availableRegions.Count - 1;
            return availableRegions[ index ];
        }

        private static bool ContainsAllPoints( RegionInView regionInView, IEnumerable<Point2D> points )
        {
            // The inverse matrix maps view points back into the region's own coordinates, and each
            // point is tested with a tolerance of 1.0.
            AffineTransform t = regionInView.Matrix.CreateInverse();
            return points.Select( t.Transform ).All( p => regionInView.Region.Area.ApproximateContains( p, 1.0 ) );
        }

        internal Command ExecuteCommand()
        {
            return DoCommand();
        }
    }
}
