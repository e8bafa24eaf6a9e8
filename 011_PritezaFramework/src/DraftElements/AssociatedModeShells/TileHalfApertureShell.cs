/*
 * Shows the tile regions on one side of an aperture. The constructor requires
 * associatedMode.Object to be a HalfAperture. Regions come from the aperture side view, spaced by
 * the distance for the current view mode, and no auto dimensions are built.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI.Auxiliary;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class TileHalfApertureShell : TileModeShell
    {
        private readonly HalfAperture halfAperture;

        public TileHalfApertureShell(AssociatedMode associatedMode) : base(associatedMode)
        {
            halfAperture = AssociatedMode.Object as HalfAperture;
            if (HalfAperture == null)
            {
                throw new ArgumentException("associatedMode.Object must be HalfAperture");
            }
        }

        public HalfAperture HalfAperture => halfAperture;

        protected override List<RegionInView> CreateRegionsInView()
        {
            return RegionInViewShell.GetRegionsInApertureSideView(HalfAperture, RegionInViewShell.GetDistanceBetweenRegions((Priteza.Framework.UI.ViewModes)AssociatedMode.ViewMode));
        }

        public override DimensionCollection BuildAutoDimensions()
        {
            return new DimensionCollection();
        }

        public override int GetAssociatedObjectID()
        {
            // Computed as aperture ID times 10 plus half ID; for example, aperture 7 with half 1
            // gives 71. Pairs give distinct values as long as the half ID stays between 0 and 9.
            return HalfAperture.Aperture.ID * 10 + HalfAperture.ID;
        }
    }
}
