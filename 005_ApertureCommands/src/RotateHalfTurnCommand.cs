/*
 * Invokes RotateRegionCommand with an angle of π, a half turn.
 */
using DralaVan;

namespace ApertureCommands
{
    public class RotateHalfTurnCommand : RegionCommandBase2
    {
        protected override void OnInitialize()
        {
            new RotateRegionCommand(System.Math.PI).Invoke(true);
        }
    }
}
