/*
 * Reuses TileMuralShell's mural check and id scheme, but builds regions from the mural caps view,
 * spaced by the distance for the current view mode. Auto dimensions run
 * BuildDimensionsInRegionInView for each cap region with the negated default shift, -40, and
 * boundingHeight true. Each region therefore gets a left boundary line and a bottom line, placed
 * on the side opposite to the one the mural view uses.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class TileMuralCapsShell : TileMuralShell
    {
        public TileMuralCapsShell(AssociatedMode associatedMode) : base(associatedMode)
        {
        }


        protected override List<RegionInView> CreateRegionsInView()
        {
            return RegionInViewShell.GetRegionsInMuralCapsView(
                        RegionInViewShell.GetDistanceBetweenRegions((ViewModes)AssociatedMode.ViewMode),
                        Mural);
        }

        public override DimensionCollection BuildAutoDimensions()
        {
            var collection = new DimensionCollection();
            collection.AddRange(BuildDimensionsInMuralCaps());

            return collection;
        }

        private DimensionCollection BuildDimensionsInMuralCaps()
        {
            var collection = new DimensionCollection();
            foreach (var reg in RegionsInView)
            {

                // The foreach reads RegionsInView once, so the cap regions are built once for this
                // loop.
                collection.AddRange(
                    BuildDimensionsInRegionInView(reg, -DEFAULT_TILE_REGION_SHIFT));
            }
            return collection;
        }
    }
}
