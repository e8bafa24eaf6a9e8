/*
 * Sets an element's Width and gathers follow-up work into one cumulative command: reshaping a free
 * outlined mural, keeping a wall-mounted element flush with its connector's end, rebuilding a free
 * mural's construction, and moving connected elements of a room object mounted below zero. The
 * undo command is added last.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;

namespace ApertureCommands
{
  public class SetWidthCommand : SingleValueCommandBase
  {
    private readonly bool valueIsWidth;

    /// <summary>
    /// Only the work-mode constructor can clear this flag; when it is false, the flush-to-end
    /// adjustment below may run.
    /// </summary>
    private bool needCheckAngle = true;

    public SetWidthCommand(string description, WorkModes workMode, double roomElementPropertyd, bool needCHeckAngle = true) : base(description, workMode, roomElementPropertyd)
    {
      valueIsWidth = true;
      needCheckAngle = needCHeckAngle;
    }

    public SetWidthCommand(string description, RoomElement roomElement, double roomElementPropertyd) : base(description, roomElement, roomElementPropertyd)
    {
      valueIsWidth = true;
    }

    private SetWidthCommand(string description, double roomElementPropertyd, RoomElement roomElement, bool valueIsWidth) : base(description, roomElement, roomElementPropertyd)
    {
      this.valueIsWidth = valueIsWidth;
    }

    protected override Command? ApplyChange(RoomElement roomElement)
    {
      double oldValue = roomElement.Width;
      roomElement.Width = RoomElementProperty;

      CumulativeCommand cumulativeCommand = new CumulativeCommand(Description);
      if (roomElement is FreeOutlinedMural outlinedMural)
        cumulativeCommand.Insert(ReshapeOutlinedMural(outlinedMural));
      else if (!needCheckAngle
               && roomElement.Connector != null
               && !double.IsNaN(roomElement.Connector.Length)
               && Math.Abs(roomElement.Connector.RotationZ) < 0.001)
      {
        // If the connector X sat within 0.1 of the connector length minus the old width, the
        // element was flush with the far end, and its DistanceX is reset to keep it there. For
        // example, length 300 and old width 60 give 240, so at X 240 a new width of 80 sets
        // DistanceX to 220.
        double realROomWidth = roomElement.Connector.Length - oldValue;
        if (Math.Abs((realROomWidth - roomElement.Connector.Location.X)) < 1e-1)
        {
          if ((roomElement.Connector as SideFaceConnector)?.Face?.Construction is Wall)
            cumulativeCommand.Insert(new SetDistanceXCommand("set distance", roomElement, roomElement.Connector.Length - roomElement.Width).InvokeWithUndo(true));
        }
      }
      if (valueIsWidth && roomElement is FreeMural freeMural && !(roomElement is CounterTopMural))
      {
        cumulativeCommand.Insert(new RebuildConstructionCommand(freeMural).Perform());
      }
      if (roomElement.GlobalMountingHeight < 0.0 && roomElement is RoomObject)
      {
        cumulativeCommand.Insert(CreateMoveConnectedElementsCommand(null, roomElement));
      }
      // A bound command's undo gets the opposite valueIsWidth; an unbound command's undo uses the
      // public element-bound constructor, which sets it true.
      cumulativeCommand.Add((RoomElement == null) ? new SetWidthCommand(Description, roomElement, oldValue) : new SetWidthCommand(Description, oldValue, RoomElement, !valueIsWidth));
      return cumulativeCommand;
    }
  }
}
