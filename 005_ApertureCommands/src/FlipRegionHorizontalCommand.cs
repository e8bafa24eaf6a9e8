using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Command for flip horizontal region
    /// </summary>
    internal class FlipRegionHorizontalCommand : TransformRegionCommand2
    {
        /// <summary>
        /// small constructor for flip tools
        /// </summary>
        public FlipRegionHorizontalCommand() : base(CommandsStrings.FLIP_REGION_HORIZONTAL, GetAffineTransform())
        {

        }

        /// <summary>
        /// big constructor for command
        /// </summary>
        /// <param name="region"></param>
        internal FlipRegionHorizontalCommand(Region region) : base(CommandsStrings.FLIP_REGION_HORIZONTAL, region, GetAffineTransform())
        {
        }

        /// <summary>
        /// Getting flip transform
        /// </summary>
        private static AffineTransform GetAffineTransform()
        {
            // Scaling X by -1 mirrors left to right; applying the same flip twice gives the
            // identity, so the inverse used for undo equals this transform.
            var match = AffineTransform.GetScaleInstance(-1, 1);
            return match;
        }
    }
}
