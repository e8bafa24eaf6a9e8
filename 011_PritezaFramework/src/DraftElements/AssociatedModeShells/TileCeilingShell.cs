/*
 * Shows a room's ceiling tile regions. The constructor requires associatedMode.Object to be a
 * Room, and regions come from RegionInViewShell's ceiling view. Auto dimensions turn every edge of
 * every region outline into its own dimension line, each with a shift of minus
 * DEFAULT_TILE_REGION_SHIFT. The collected lines go to DimensionsBuilder in one call.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class TileCeilingShell : TileModeShell
    {
        private readonly Datamodel.Architect.Room room;

        public TileCeilingShell(AssociatedMode associatedMode) : base(associatedMode)
        {
            // The field is assigned from the cast before the check, so a wrong object type throws
            // ArgumentException here rather than failing later.
            room = AssociatedMode.Object as Datamodel.Architect.Room;
            if (Room == null)
            {
                throw new ArgumentException("associatedMode.Object must be Room");
            }
        }

        public Datamodel.Architect.Room Room => room;


        protected override List<RegionInView> CreateRegionsInView()
        {
            return RegionInViewShell.GetRegionsInCeilingView();
        }

        public override DimensionCollection BuildAutoDimensions()
        {
            var collection = new DimensionCollection();
            collection.AddRange(BuildDimensionsInCeiling());
            return collection;
        }

        /// <summary>
        /// The foreach reads RegionsInView once, and that read rebuilds the region list. Each
        /// region area is split into segments already mapped through the region's matrix. Each
        /// segment becomes a dictionary key with a shift of -40.
        /// </summary>
        private DimensionCollection BuildDimensionsInCeiling()
        {
            AffineTransform matrix = null;
            var dict = new LineDimensionDataDictionary();

            foreach (var reg in RegionsInView)
            {
                matrix = reg.Matrix;

                var segments = ShapeTools.CreateSegmentsFromShape(reg.Region.Area, matrix);
                foreach (var segment in segments)
                {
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
