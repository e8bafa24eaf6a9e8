using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
namespace ApertureCommands;
/// <summary>
/// Undoable counterpart of RoomCommand; it also does nothing when there is no current room.
/// </summary>
public abstract class RoomUndoCommand : UndoCommand
{
  /// <summary>
  /// Must override to use this command in the history.
  /// </summary>
  protected abstract Command BuildCommand(Room room);

  protected RoomUndoCommand(Command command)
    : base(command)
  {
  }

  protected sealed override Command DoCommand()
  {
    Room curRoom = Priteza.Framework.Get.CurRoom;
    return curRoom == null ? Command.DoNothing : this.BuildCommand(curRoom);
  }

  /// <summary>
  /// The undo step's own work, for BuildCommand to end with, as other undo steps end with
  /// base.DoCommand().
  /// </summary>
  protected Command PerformBaseCommand()
  {
    return base.DoCommand();
  }
}
