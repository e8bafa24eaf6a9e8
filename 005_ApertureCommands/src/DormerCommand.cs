/*
 * Deletes the current roof dormer, and is offered only while a roof dormer is current.
 */
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class DormerCommand : DormerCommandBase
    {
        /// <inheritdoc />
        public override bool IsAvailable => Get.CurRoofDormer != null;

        /// <inheritdoc />
        protected override void OnInitialize()
        {
            ApertureUtilities.DeleteCurrentRoofDormer();
        }
    }
}
