/*
 * Invokes RotateRegionCommand with +π/2, or with -π/2 when the view's coordinate system is
 * inverted.
 */
using System;
using DralaVan;

namespace ApertureCommands
{
    public class RotateRightCommand : RegionCommandBase2
    {
        protected override void OnInitialize()
        {
            new RotateRegionCommand(this.View.IsInvertedCoordSystem ? -Math.PI / 2 : Math.PI / 2).Invoke(true);
        }
    }
}
