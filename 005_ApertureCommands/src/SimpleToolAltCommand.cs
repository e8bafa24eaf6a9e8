/*
 * Invokes FlipRegionVerticalCommand; availability is the base check for a current region.
 */
using DralaVan;

namespace ApertureCommands
{
    public class SimpleToolAltCommand : RegionCommandBase2
    {
        protected override void OnInitialize()
        {
            new FlipRegionVerticalCommand().Invoke(true);
        }
    }
}
