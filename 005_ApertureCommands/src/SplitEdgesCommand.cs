/*
 * Creates a region from an area through CreateRegionCommand. On an upright plane surface in a
 * room, it then shortens the room edge lying along each upright side of the surface so the edge no
 * longer covers the region's height span. Each edge change runs at once and its undo goes into one
 * UndoCumulativeCommand, followed by the region removal. The region is read back from
 * RegionCommands.CurrentRegion, so the trimming works on whichever region creation left current.
 */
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
    internal class SplitEdgesCommand : RegionCommandBase
    {
        private readonly Area area;
        private readonly RegionTypes regionType;

        public SplitEdgesCommand(Area area, ViewModes viewMode, double worldPointZCoord, RegionTypes regionType) : base(viewMode, worldPointZCoord)
        {
            this.area = area;
            this.regionType = regionType;
        }

        /// <summary>
        /// Creates a region of the type from the area on the surface under it; on an upright
        /// surface the edges along its two upright sides are then cut back so they end at the new
        /// region. The undo removes the region and restores the edges.
        /// </summary>
        protected override Command DoCommand()
        {
            // The single click point is the area's bounds centre, so the chosen surface is the one
            // whose region in view holds that point.
            Priteza.Geom2D.Point2DCollection clickPoints = new Priteza.Geom2D.Point2DCollection { area.GetBounds().Center };
            CreateRegionCommand createRegion = new CreateRegionCommand(Description, area, clickPoints, ViewMode, Scale, regionType);
            Command removeRegion = createRegion.ExecuteCommand();
            if (removeRegion == DoNothing)
            {
                return DoNothing;
            }
            UndoCumulativeCommand undo = new UndoCumulativeCommand(this);
            Region region = RegionCommands.CurrentRegion;
            Surface surface = region?.Surface;
            // A normal whose Z component is under 0.01 in size is nearly horizontal, so the
            // surface stands upright; both full areas are needed for their bounds.
            if (surface is PlaneSurface planeSurface && region.FullArea != null && surface.MainRegion?.FullArea != null
                && System.Math.Abs(planeSurface.GlobalPlane.Normal * Vector3D.OrtZ) < 0.01)
            {
                Priteza.Geom2D.Shapes.Rectangle2D surfaceBounds = surface.MainRegion.FullArea.GetBounds();
                Priteza.Geom2D.Shapes.Rectangle2D regionBounds = region.FullArea.GetBounds();
                // These are the region's bottom and top as 3D heights, taken at its left side, and
                // the swap keeps height1 the lower one whichever way the surface's Y runs.
                double height1 = surface.TransformTo3D(new Priteza.Geom2D.Point2D(regionBounds.MinX, regionBounds.MinY)).Z;
                double height2 = surface.TransformTo3D(new Priteza.Geom2D.Point2D(regionBounds.MinX, regionBounds.MaxY)).Z;
                if (height1 > height2)
                {
                    double swap = height1;
                    height1 = height2;
                    height2 = swap;
                }
                // This visits each upright side of the surface bounds, with start sorted to the
                // lower end.
                foreach (double x in new[] { surfaceBounds.MinX, surfaceBounds.MaxX })
                {
                    Point3D start = surface.TransformTo3D(new Priteza.Geom2D.Point2D(x, surfaceBounds.MinY));
                    Point3D end = surface.TransformTo3D(new Priteza.Geom2D.Point2D(x, surfaceBounds.MaxY));
                    if (start.Z > end.Z)
                    {
                        Point3D swap = start;
                        start = end;
                        end = swap;
                    }
                    AdjustEdgeHeights(surface.Room, start, end, height1, height2, undo);
                }
            }
            undo.Add(removeRegion);
            return undo;
        }

        private void AdjustEdgeHeights( Room room, Point3D start, Point3D end, double height1, double height2, CumulativeCommand command )
        {
            if ( room == null )
            {
                return;
            }

            foreach ( Edge edge in room.EdgeManager.Edges )
            {
                // Only the first edge that matches the side within 1.0, in either direction, is
                // changed, and the method returns after it.
                if ( edge.Start.Location.Equals( start, 1.0 ) && edge.End.Location.Equals( end, 1.0 ) || edge.Start.Location.Equals( end, 1.0 ) && edge.End.Location.Equals( start, 1.0 ) )
                {
                    // This is true when the edge runs downward from start to end.
                    bool flag = (new Vector3D( edge.Start.Location, edge.End.Location ) * Vector3D.OrtZ) < 0.0;
                    double newHeight1 = double.NaN;
                    double newHeight2 = double.NaN;

                    // Here the region reaches the top and its bottom lies inside the side, so the
                    // edge keeps the part below it. A side from 0 to 3000 with a region from 2000
                    // to 3000 gives length 2000, plus start distance 1000 if the edge runs
                    // downward.
                    if ( start.Z < height1 && height1 < end.Z && height2 >= end.Z - 1E-3 )
                    {
                        newHeight2 = height1 - start.Z;
                        if ( flag )
                        {
                            newHeight1 = end.Z - height1;
                        }
                    }
                    else if ( start.Z > height1 - 1E-3 && height2 > start.Z && height2 < end.Z )
                    {
                        // Here the region starts at the bottom and its top lies inside the side,
                        // so the edge keeps the part above it. A side from 0 to 3000 with a region
                        // from 0 to 1000 gives length 2000, plus start distance 1000 if the edge
                        // runs upward.
                        if ( !flag )
                        {
                            newHeight1 = height2 - start.Z;
                        }
                        newHeight2 = end.Z - height2;
                    }

                    // When neither case applies, as when the region spans the whole side or sits
                    // strictly inside it, both values stay NaN and the edge is left unchanged.
                    if ( !double.IsNaN( newHeight1 ) )
                    {
                        command.Add( new SetEdgeStartDistanceCommand( edge, newHeight1 ).InvokeWithUndo( true ) );
                    }
                    if ( !double.IsNaN( newHeight2 ) )
                    {
                        command.Add( new SetEdgeLengthCommand( edge, newHeight2 ).InvokeWithUndo( true ) );
                    }

                    return;
                }
            }
        }
    }
}
