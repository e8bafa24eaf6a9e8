/*
 * Shows a mural's tile regions. The constructor requires associatedMode.Object to be a Mural, and
 * regions come from the mural view, spaced by the distance for the current view mode. Each region
 * gets dimensions from BuildDimensionsInRegionInView with shift +40 and boundingHeight true.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI.Auxiliary;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class TileMuralShell : TileModeShell
    {
        private readonly Mural mural;

        public TileMuralShell(AssociatedMode associatedMode) : base(associatedMode)
        {
            // The cast happens before the check, so a non-Mural object throws ArgumentException
            // during construction.
            mural = AssociatedMode.Object as Mural;
            if (Mural == null)
            {
                throw new ArgumentException("associatedMode.Object must be Mural");
            }
        }

        public Mural Mural => mural;


        protected override List<RegionInView> CreateRegionsInView()
        {
            return RegionInViewShell.GetRegionsInMuralView(RegionInViewShell.GetDistanceBetweenRegions((Priteza.Framework.UI.ViewModes)AssociatedMode.ViewMode), Mural);
        }

        public override DimensionCollection BuildAutoDimensions()
        {
            var collection = new DimensionCollection();
            collection.AddRange(BuildDimensionsInMural());
            return collection;
        }

        private DimensionCollection BuildDimensionsInMural()
        {
            var collection = new DimensionCollection();
            foreach (var reg in RegionsInView)
            {
                collection.AddRange(
                    BuildDimensionsInRegionInView(reg, DEFAULT_TILE_REGION_SHIFT));
            }
            return collection;
        }

        public override int GetAssociatedObjectID()
        {
            if (Mural.Group != null)
            {
                // A grouped mural encodes group ID times 10000 plus its own ID; for example, group
                // 3 with mural 12 gives 30012. An ungrouped mural returns its own ID. Values stay
                // apart while mural IDs are below 10000.
                return Mural.Group.ID * 10000 + Mural.ID;
            }
            return Mural.ID;
        }
    }
}
