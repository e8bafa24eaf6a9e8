/*
 * DoCommand runs ExecuteOnRoom on the effective room, or does nothing when there is none.
 * Subclasses supply the per-room work.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    public abstract class RoomLayoutCommandBase : PlacementCommand
    {
        protected RoomLayoutCommandBase(string name) : base(name)
        {
        }

        protected override Command DoCommand()
        {
            return EffectiveRoom == null ? DoNothing : ExecuteOnRoom(EffectiveRoom);
        }

        public abstract Command ExecuteOnRoom(Room room);
    }
}
