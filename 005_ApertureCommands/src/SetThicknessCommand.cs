/*
 * Sets an element's Thickness and collects the follow-up work into one cumulative command:
 * reshaping a free outlined mural, rebuilding a free mural's construction, and moving connected
 * elements of a room object mounted below zero. The undo command is added last.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Drawing = System.Drawing;

namespace ApertureCommands
{
  public class SetThicknessCommand : SingleValueCommandBase
  {
    /// <summary>
    /// Gates the construction rebuild. It is true for the work-mode constructor, false for the
    /// public element-bound one, and given explicitly by the private one used for undo.
    /// </summary>
    private readonly bool valueIsThickness;

    public SetThicknessCommand(string description, WorkModes workMode, double roomElementPropertyd) : base(description, workMode, roomElementPropertyd)
    {
      this.valueIsThickness = true;
    }

    public SetThicknessCommand(string description, RoomElement roomElement, double roomElementPropertyd) : base(description, roomElement, roomElementPropertyd)
    {
    }

    private SetThicknessCommand(string description, double roomElementPropertyd, RoomElement roomElement, bool valueIsThickness) : base(description, roomElement, roomElementPropertyd)
    {
      this.valueIsThickness = valueIsThickness;
    }

    protected override Command? ApplyChange(RoomElement roomElement)
    {
      double oldValue = roomElement.Thickness;

      roomElement.Thickness = RoomElementProperty;

      CumulativeCommand cumulativeCommand = new CumulativeCommand(Description);
      if (roomElement is FreeOutlinedMural outlinedMural)
        cumulativeCommand.Insert(ReshapeOutlinedMural(outlinedMural)); //Remover of used apertures
      if (valueIsThickness && roomElement is FreeMural freeMural && !(roomElement is CounterTopMural) )
      {
        cumulativeCommand.Insert(new RebuildConstructionCommand(freeMural).Perform());
      }
      if (roomElement.GlobalMountingHeight < 0.0 && roomElement is RoomObject)
      {
        cumulativeCommand.Insert(CreateMoveConnectedElementsCommand(null, roomElement));
      }
      // An unbound command's undo is element-bound with the flag false; a bound command's undo
      // gets the opposite of its own flag.
      cumulativeCommand.Add((RoomElement == null) ? new SetThicknessCommand(Description, roomElement, oldValue) : new SetThicknessCommand(Description, oldValue, RoomElement, !valueIsThickness));
      return cumulativeCommand;
    }
  }
}
