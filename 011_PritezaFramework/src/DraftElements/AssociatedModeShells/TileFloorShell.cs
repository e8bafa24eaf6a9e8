/*
 * Shows a room's floor tile regions and dimensions every edge of their outlines. The constructor
 * requires associatedMode.Object to be a Room, and regions come from RegionInViewShell's floor
 * view. Dimensions follow the same one-line-per-edge scheme as the ceiling shell. Regions without
 * a surface, and horizontal mural surfaces that belong to a ShowerDrainGroup, are skipped. The
 * remaining lines go to DimensionsBuilder in one call.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class TileFloorShell : TileModeShell
    {
        private readonly Room room;

        public TileFloorShell(AssociatedMode associatedMode) : base(associatedMode)
        {
            // Assigning the cast before the check means a non-Room object throws ArgumentException
            // during construction.
            room = AssociatedMode.Object as Room;
            if (Room == null)
            {
                throw new ArgumentException("associatedMode.Object must be Room");
            }
        }

        public Room Room => room;


        protected override List<RegionInView> CreateRegionsInView()
        {
            return RegionInViewShell.GetRegionsInFloorView();
        }

        public override DimensionCollection BuildAutoDimensions()
        {
            var collection = new DimensionCollection();
            collection.AddRange(BuildDimensionsInFloor());
            return collection;
        }

        private DimensionCollection BuildDimensionsInFloor()
        {
            AffineTransform matrix = null;
            var dict = new LineDimensionDataDictionary();

            foreach (var reg in RegionsInView)
            {
                // A null region or a null surface skips that entry instead of throwing.
                var surface = reg.Region?.Surface;
                if (surface == null)
                {
                    continue;
                }

                // Horizontal mural surfaces whose construction group is a ShowerDrainGroup get no
                // floor dimensions. Construction is read without a null check.
                if (surface.Type == SurfaceType.MuralHorizontal &&
                    surface.Construction.Group is ShowerDrainGroup)
                {
                    continue;
                }
                matrix = reg.Matrix;

                var segments = ShapeTools.CreateSegmentsFromShape(reg.Region.Area, matrix);
                foreach (var segment in segments)
                {
                    // Each transformed edge gets a DimensionsData shifted by minus
                    // DEFAULT_TILE_REGION_SHIFT, that is -40.
                    dict[segment] = new DimensionsData();
                    dict[segment].Shift = -DEFAULT_TILE_REGION_SHIFT;
                }
            }

            return DimensionsBuilder.BuildDimensions(dict, AssociatedMode, 0);
        }

        public override int GetAssociatedObjectID()
        {
            return 0;
        }
    }
}
