/*
 * Opens the roof dormer view, and is offered only when a roof dormer is current and the command
 * has a View.
 */
using Priteza.Framework;

namespace ApertureCommands
{
    public class DormerViewCommand : DormerCommandBase
    {
        /// <inheritdoc />
        public override bool IsAvailable => Get.CurRoofDormer != null && View != null;

        /// <inheritdoc />
        protected override void OnInitialize()
        {
            ApertureUtilities.ShowRoofDormerView();
        }
    }
}
