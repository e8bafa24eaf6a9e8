/*
 * Moves a list of visible regions by one vector and returns the opposite move as its undo. For
 * each region, the view that holds it in the first view mode supplies a matrix. The region's
 * construction is shifted by the vector on that view's plane. The shifted shape is then mapped
 * back through the inverse matrix and becomes the region's full area.
 */
namespace ApertureCommands
{
    using System.Collections.Generic;
    using Priteza.Datamodel.Regions;
    using Priteza.Framework;
    using Priteza.Framework.Command;
    using Priteza.Framework.ModuleCommunications;
    using Priteza.Framework.UI;
    using Priteza.Framework.UI.Auxiliary;
    using Priteza.Framework.UI.Tools.Transform;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;

    /// <summary>
    /// MoveRegionsCommand class.
    /// </summary>
    internal class MoveRegionsCommand : RegionCommandBase3
    {
        /// <summary>
        /// Regions to move.
        /// </summary>
        private readonly List<Region> RegionList;

        /// <summary>
        /// Shifting vector.
        /// </summary>
        private readonly Vector2D ShiftingVector;

        /// <summary>
        /// MoveRegionsCommand.
        /// </summary>
        /// <param name="description">
        /// String.
        /// </param>
        /// <param name="regionList">
        /// Region.
        /// </param>
        /// <param name="shiftingVector">
        /// Vector2d.
        /// </param>
        public MoveRegionsCommand(string description, List<Region> regionList, Vector2D shiftingVector)
            : base(description)
        {
            this.RegionList = regionList;
            this.ShiftingVector = shiftingVector;
        }

        /// <summary>
        /// Executes command work.
        /// </summary>
        /// <returns>
        /// Command.
        /// </returns>
        protected override Command DoCommand()
        {
            // The first region that is not a visible region, or that has no view, ends the command
            // with DoNothing.
            foreach (Region region in this.RegionList)
            {
                var visRegion = region as VisibleRegion;
                if (visRegion == null)
                {
                    return DoNothing;
                }

                RegionInView info = RegionCommandBase3.FindRegionInView(visRegion, ViewModes.First);
                if (info == null)
                {
                    return DoNothing;
                }

                AffineTransform matrix = info.Matrix;
                if (region.Surface != null)
                {
                    ChangeManager.Invalidate(region.Surface, ChangeAspect.RegionLayout);
                }
                
                // The construction is built from the region, and when a ConstructionShape is
                // stored, it replaces the construction's faces so that this stored shape is what
                // gets moved.
                RegionConstruction construction = RegionHelpers.BuildVisibleRegionConstruction(visRegion);
                if (visRegion.ConstructionShape != null)
                {
                    construction.SetFaces(visRegion.ConstructionShape);
                }

                if (construction != null)
                {
                    construction.Clone();
                }

                if (construction == null)
                {
                    return DoNothing;
                }

                // The vector is added to the construction's location, so it is measured in the
                // view's plane coordinates. Matrix.Inverse then carries the moved shape back to
                // the region's own coordinates.
                construction.Location += this.ShiftingVector;
                var floorArea = new Area(construction.ShapeOnPlane);
                floorArea.Transform(matrix.Inverse);

                region.FullArea = floorArea;
            }

            // The undo is the same command with the vector negated, so a move of (100, 0) is
            // undone by (-100, 0) on the same list.
            return new MoveRegionsCommand(this.Description, this.RegionList, -this.ShiftingVector);
        }
    }
}
