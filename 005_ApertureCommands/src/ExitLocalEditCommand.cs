/*
 * Ends local editing. In a local-editing view it snaps to a connector and stops; otherwise it
 * restores the default tool. The command is active only when distance editing is allowed and
 * nothing in the room is selected.
 */
using System.Linq;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class ExitLocalEditCommand : MuralCommandBase
    {
        public override bool IsActive
        {
            get
            {
                if (!DistanceEditCommand.CanEditDistance)
                {
                    return false;
                }

                return !Priteza.Framework.Get.CurRoom.GetSelectedElements().Any();
            }
        }

        override protected void Execute()
        {
            if (View != null && View.IsLocalEditingMode)
            {
                TransformHelper.SnapToConnector(View);
                return;
            }

            MuralSizing.RestoreDefaultTool();
        }
    }
}
