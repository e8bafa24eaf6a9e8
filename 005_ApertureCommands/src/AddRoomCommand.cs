using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для построения новой комнаты
    /// </summary>
    internal class AddRoomCommand : UndoCommand
    {
        private Level level;

        private Room newRoom;

        /// <summary>
        /// Конструктор, передаем уровень, на котором строим, и саму комнату
        /// </summary>
        public AddRoomCommand(Command parent, Level level, Room aNewRoom)
          : base(parent)
        {
            this.level = level;
            this.newRoom = aNewRoom;
        }

        /// <summary>
        /// Adds the room without a duplicate check and without invalidation. Running it twice adds
        /// the room twice.
        /// </summary>
        protected override Command DoCommand()
        {
            this.level.Rooms.Add(this.newRoom);
            return base.DoCommand();
        }
    }
}
