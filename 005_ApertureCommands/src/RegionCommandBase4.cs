/*
 * Provides an abstract menu-command base that the region and border commands derive from; it adds
 * nothing of its own.
 */
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;

namespace ApertureCommands
{
    public abstract class RegionCommandBase4 : MenuCommand
    {
        protected RegionCommandBase4()
        {
        }
    }
}
