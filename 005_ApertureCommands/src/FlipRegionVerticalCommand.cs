using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Command for Flip Vertical region
    /// </summary>
    internal class FlipRegionVerticalCommand : TransformRegionCommand2
    {
        /// <summary>
        /// small constructor for flip tools
        /// </summary>
        public FlipRegionVerticalCommand() : base(CommandsStrings.FLIP_REGION_VERTICAL, GetAffineTransform())
        {

        }

        /// <summary>
        /// big constructor for command
        /// </summary>
        /// <param name="region"></param>
        internal FlipRegionVerticalCommand(Region region) : base(CommandsStrings.FLIP_REGION_VERTICAL, region, GetAffineTransform())
        {
        }

        /// <summary>
        /// Getting flip transform
        /// </summary>
        private static AffineTransform GetAffineTransform()
        {
            // Scaling Y by -1 and X by 1 mirrors across the X axis; the base class wraps this
            // between translations so the flip happens about the region's bounding-box center, not
            // the origin.
            var match = AffineTransform.GetScaleInstance(1, -1);
            return match;
        }
    }
}
