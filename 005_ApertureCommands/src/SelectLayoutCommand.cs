/*
 * Makes the given layout parameters the current sanitary layout and then runs automatic
 * sanitary-ware placement on the room.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    public class SelectLayoutCommand : RoomLayoutCommandBase
    {
        private readonly LayoutParameters _parameters;

        public SelectLayoutCommand(string name, LayoutParameters parameters) : base(name)
        {
            _parameters = parameters;
        }

        public override Command ExecuteOnRoom(Room room)
        {
            // A null room, a manager with no current parameters, or an empty list of possible
            // layouts each give DoNothing. In these cases nothing is selected and nothing is
            // placed.
            if (room == null) { return DoNothing; }

            if (Get.SaniSelector.LayoutManager.CurrentParameters == null ||
                Get.SaniSelector.LayoutManager.PossibleLayoutParameters.Count == 0)
            { return DoNothing; }

            // Selection has to come before placement, because the auto-place command runs right
            // after it on the same room.
            Get.SaniSelector.LayoutManager.Select(_parameters);
            return new AutoPlaceSanitaryWareCommand(true).ExecuteOnRoom(room);
        }
    }
}
