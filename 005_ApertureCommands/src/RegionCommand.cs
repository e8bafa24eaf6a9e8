/*
 * Base for commands whose target region can be replaced through SetRegion before running.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal abstract class RegionCommand : Command
    {
        protected RegionCommand(string description) : base(description)
        {
        }

        public abstract void SetRegion(Region region);
    }
}
