/*
 * Shows the tile regions of a roof dormer. The constructor requires associatedMode.Object to be a
 * RoofDormer, and regions come from the roof dormer view for that dormer. The associated id is the
 * dormer's ID. No auto dimensions are built, so contours come only from TileModeShell's region
 * contours.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI.Auxiliary;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class TileRoofDormerShell : TileModeShell
    {
        private readonly RoofDormer roofDormer;

        public TileRoofDormerShell(AssociatedMode associatedMode) : base(associatedMode)
        {
            roofDormer = AssociatedMode.Object as RoofDormer;
            if (RoofDormer == null)
            {
                throw new ArgumentException("associatedMode.Object must be RoofDormer");
            }
        }

        public RoofDormer RoofDormer => roofDormer;


        protected override List<RegionInView> CreateRegionsInView()
        {
            return RegionInViewShell.GetRegionsInRoofDormerView(RoofDormer);
        }

        public override DimensionCollection BuildAutoDimensions()
        {
            return new DimensionCollection();
        }

        public override int GetAssociatedObjectID()
        {
            return RoofDormer.ID;
        }
    }
}
