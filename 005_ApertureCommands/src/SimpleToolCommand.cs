/*
 * Invokes FlipRegionHorizontalCommand; availability is the base check for a current region.
 */
using DralaVan;

namespace ApertureCommands
{
    public class SimpleToolCommand : RegionCommandBase2
    {
        protected override void OnInitialize()
        {
            new FlipRegionHorizontalCommand().Invoke(true);
        }
    }
}
