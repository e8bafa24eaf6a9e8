/*
 * Keeps the target of an element command in one of two forms. One is work modes, from which
 * CurrentRoomElement looks up the current element on every read. The other is a single element
 * bound at construction and exposed as RoomElement, which stays null for work-mode commands.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;

namespace ApertureCommands
{
  public abstract class ElementCommandBase : PlacementCommand
  {
    private readonly WorkModes workModes;

    protected ElementCommandBase(string description, WorkModes workModes) : base(description)
    {
      this.workModes = workModes;
    }

    protected ElementCommandBase(string description, RoomElement roomElement) : base(description)
    {
      if (roomElement == null)
      {
        throw new ArgumentNullException("element");
      }
      RoomElement = roomElement;
    }

    protected RoomElement? RoomElement { get; private set; }

    protected WorkModes Modes => workModes;

    protected RoomElement? CurrentRoomElement => Get.GetCurrentRoomElement(workModes);
  }
}
