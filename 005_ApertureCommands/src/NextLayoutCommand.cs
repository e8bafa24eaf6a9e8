/*
 * Steps the layout manager to its next layout and re-places sanitary ware for that layout with a
 * layout update. It does nothing without a room, current parameters or possible layouts.
 */
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Framework;

namespace ApertureCommands
{
    public class NextLayoutCommand : RoomLayoutCommandBase
    {
        public NextLayoutCommand(string name)
            : base(name)
        {
        }

        public override Command ExecuteOnRoom(Room room)
        {
            if (room == null) return DoNothing;
            if (Get.SaniSelector.LayoutManager.CurrentParameters == null || Get.SaniSelector.LayoutManager.PossibleLayoutParameters.Count == 0) return DoNothing;
            Get.SaniSelector.LayoutManager.Next();
            return new AutoPlaceSanitaryWareCommand(true).ExecuteOnRoom(room);
        }
    }
}
