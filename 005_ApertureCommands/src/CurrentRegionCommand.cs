/*
 * Deletes the current region through DeleteRegionCommand2.CreateDeleteCommand. DoCommand passes
 * all three options as false. The two internal methods let callers set the first option, or the
 * first and second, while the third always stays false.
 */
using Priteza.Framework.Command;

namespace ApertureCommands
{
    class CurrentRegionCommand : RegionCommandBase3
    {
        public CurrentRegionCommand(string name)
            : base(name)
        {
        }

        protected override Command DoCommand()
        {
            return DeleteRegionCommand2.CreateDeleteCommand(this, RegionCommands.CurrentRegion, false, false, false);
        }

        internal Command CreateCommand(bool firstOption)
        {
            return DeleteRegionCommand2.CreateDeleteCommand(this, RegionCommands.CurrentRegion, firstOption, false, false);
        }

        internal Command CreateCommandWithFlags(bool firstOption, bool secondOption)
        {
            return DeleteRegionCommand2.CreateDeleteCommand(this, RegionCommands.CurrentRegion, firstOption, secondOption, false);
        }
    }
}
