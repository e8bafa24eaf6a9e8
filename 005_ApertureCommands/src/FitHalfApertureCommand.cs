/*
 * Calls FitToTileGrid with true, where the base class passes false.
 */
namespace ApertureCommands
{
    public class FitHalfApertureCommand : HalfApertureCommandBase
    {
        protected override void OnInitialize()
        {
            this.FitToTileGrid(true);
        }
    }
}
