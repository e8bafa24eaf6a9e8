namespace ApertureCommands
{
    using System;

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
    /// Implements change region type command.
    /// </summary>
    internal class ChangeRegionTypeCommand : RegionCommandBase3
    {
        /// <summary>
        /// Changed region.
        /// </summary>
        private Region region;

        /// <summary>
        /// Initial region type.
        /// </summary>
        private RegionTypes initialType;

        /// <summary>
        /// New region type.
        /// </summary>
        private RegionTypes newType;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="description">
        /// Description of command.
        /// </param>
        /// <param name="region">
        /// Changed region.
        /// </param>
        /// <param name="newType">
        /// New region type.
        /// </param>
        public ChangeRegionTypeCommand(string description, Region region, RegionTypes newType)
            : base(description)
        {
            if (region == null)
            {
                throw new ArgumentNullException();
            }

            this.newType = newType;
            this.region = region;
        }

        /// <summary>
        /// Checks whether the region can be converted to the specified type.
        /// </summary>
        /// <param name="r">
        /// Region for process.
        /// </param>
        /// <param name="newType">
        /// Type for region.
        /// </param>
        /// <returns>
        /// True if the conversion is possible.
        /// </returns>
        public static Boolean CanConvertRegionType(Region r, RegionTypes newType)
        {
            if (r == null)
            {
                return false;
            }

            var region = r as VisibleRegion;
            // Only visible regions that would actually change type qualify.
            if (region == null || region.RegionType == newType)
            {
                return false;
            }

            // Only Nothing and Polygonal are accepted as target types.
            if (newType != RegionTypes.Nothing && newType != RegionTypes.Polygonal)
            {
                return false;
            }
            
            // A view holding the region is needed for the plane transform; without one, conversion
            // is refused.
            RegionInView watchView = RegionHelpers.FindViewContainingRegion(
                region, Get.UIManager.ViewMode, Get.UIManager.DistanceBetweenPlanes);
            if (watchView == null)
            {
                return false;
            }

            RegionConstruction construction = new RegionConstruction(region.FullArea ?? region.Area);
            if (region.ConstructionShape != null)
            {
                construction.SetFaces(region.ConstructionShape);
            }

            construction.SetOrigin(watchView.Matrix.Transform(Point2D.Zero));
            construction.SetOrtX(watchView.Matrix.Transform(Vector2D.OrtX));
            
            // Curved faces (cubic curves and arcs) cannot be turned into the target type, so any
            // of them blocks the conversion.
            foreach (LightFace face in construction)
            {
                if (face.Shape is CubicCurve2D || face.Shape is Arc2D)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Executes command work.
        /// </summary>
        /// <returns>
        /// Command that thow redoes this command. 
        /// </returns>
        protected override Command DoCommand()
        {
            if (this.region == null)
            {
                return DoNothing;
            }

            VisibleRegion vr = this.region as VisibleRegion;
            if (vr == null)
            {
                return DoNothing;
            }

            if (!CanConvertRegionType(vr, this.newType))
            {
                return DoNothing;
            }

            RegionInView watchView = RegionHelpers.FindViewContainingRegion(
                vr, Get.UIManager.ViewMode, Get.UIManager.DistanceBetweenPlanes);
            // The construction is rebuilt from the current area in view space, and the region's
            // area is then mapped back through the inverse of the view matrix.
            LightConstruction construction = new RegionConstruction(vr.FullArea ?? vr.Area);
            construction.Location = (vr.FullArea ?? vr.Area).GetBounds().Min;
            construction.SetOrigin(watchView.Matrix.Transform(Point2D.Zero));
            construction.SetOrtX(watchView.Matrix.Transform(Vector2D.OrtX));

            vr.ConstructionShape = construction.GetConstruction();
            vr.FullArea = construction.ShapeOnPlane.CreateTransformedArea(watchView.Matrix.Inverse);
            
            // The old type is read only after the conversion checks pass, so the undo restores it;
            // the undo does not restore the rebuilt area or construction shape.
            this.initialType = vr.RegionType;
            vr.RegionType = this.newType;
            return new ChangeRegionTypeCommand(this.Description, this.region, this.initialType);
        }
    }
}
