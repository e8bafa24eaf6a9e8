/*
 * Builds one undoable command that detaches a room element from everything attached to it. A
 * Construction first loses its apertures. Then each element connected to it in its room is handled
 * by kind: roof dormers are deleted, free-object connectors lose their parent, shower drain groups
 * on a top face are removed as whole groups, and anything else is reattached to the nearest
 * remaining connector or removed when there is none. Each step's undo goes into one
 * UndoCumulativeCommand, which is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
  internal class DetachElementCommand : LevelEditCommand
  {
    private RoomElement element;

    public DetachElementCommand(RoomElement element)
      : base("")
    {
      this.element = element;
    }

    public override Command BuildCommand(Level level)
    {
      // Each sub-command's returned undo is inserted here, so undoing this command reverts every
      // removal and reconnection made below.
      UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand((Command) this);
      Construction construction = this.element as Construction;
      if (construction != null)
      {
        // Walks the apertures from the end, so removing one does not shift the indices still to
        // visit.
        for (int index = construction.Apertures.Count - 1; index >= 0; --index)
          ((CumulativeCommand) undoCumulativeCommand).Insert(new RemoveApertureCommand(construction.Apertures[index]).Execute());
      }
      // An element without a room falls back to the level's current room, or to the global current
      // room when no level is given.
      Room room = this.element.Room ?? (level != null ? level.CurrentRoom : Priteza.Framework.Get.CurRoom);
      List<RoomElement> connectedElements = ConnectorUtil.GetConnectedElements(this.element, room);
      List<ShowerDrainGroup> showerDrainGroupList = new List<ShowerDrainGroup>();
      for (int index1 = connectedElements.Count - 1; index1 >= 0; --index1)
      {
        RoomElement parentElem = connectedElements[index1];
        RoofDormer roofDormer = parentElem as RoofDormer;
        if (roofDormer != null)
        {
          ((CumulativeCommand) undoCumulativeCommand).Insert(new DeleteDormerCommand(roofDormer).Run());
        }
        else if (construction != null && parentElem.Group != null && ((RoomElement) parentElem.Group).Connector is TopFaceConnector && parentElem.Group is ShowerDrainGroup)
        {
          ShowerDrainGroup group = (ShowerDrainGroup) parentElem.Group;
          // Several connected members can share one group, so each group is kept once and removed
          // only once, after the loop.
          if (!showerDrainGroupList.Contains(group))
            showerDrainGroupList.Add(group);
        }
        else if (parentElem.Connector is FreeObjectConnector)
        {
          // Works on a copy of the connector with its parent cleared; the relocation command
          // applies it and keeps the element at its current global location.
          FreeObjectConnector connector = (FreeObjectConnector) parentElem.Connector.Copy();
          connector.ParentObject = (RoomElement) null;
          ((CumulativeCommand) undoCumulativeCommand).Insert(new ConnectorLocationCommand(parentElem, parentElem.GlobalConnector.Location, (AbstractConnector) connector, RoomElement.UserLocationTypes.Local).Perform());
        }
        else
        {
          // The detached element, this element and its children are excluded from the candidate
          // connectors, so the element cannot reattach to itself or to what is being detached.
          List<RoomElement> children = new List<RoomElement>() { this.element, parentElem };
          children.AddRange((IEnumerable<RoomElement>) RoomShell.GetAllChildren(parentElem));
          AbstractConnector nearestConnector = ConnectorUtil.GetNearestConnector(ConnectorUtil.GetAllConnectors(parentElem.Room, children, true), parentElem.GlobalConnector.Location.ToPointXY());
          if (nearestConnector == null)
          {
            Mural mural = parentElem as Mural;
            if (mural != null)
            {
              ((CumulativeCommand) undoCumulativeCommand).Insert(new RemoveMuralCommand(mural).InvokeWithUndo(true));
            }
            else
            {
              // Only murals and room objects can be removed when no connector is found; any other
              // kind raises NotSupportedException.
              if (!(parentElem is RoomObject))
                throw new NotSupportedException();
              ((CumulativeCommand) undoCumulativeCommand).Insert(new RemoveRoomObjectCommand((RoomObject) parentElem).InvokeWithUndo(true));
            }
          }
          ((CumulativeCommand) undoCumulativeCommand).Insert(new ConnectorLocationCommand(parentElem, parentElem.GlobalConnector.Location, nearestConnector, RoomElement.UserLocationTypes.Local).Perform());
        }
      }
      // Groups are removed after all connected elements have been handled.
      foreach (ShowerDrainGroup showerDrainGroup in showerDrainGroupList)
        ((CumulativeCommand) undoCumulativeCommand).Insert(new RemoveGroupCommand((GroupObject) showerDrainGroup).InvokeWithUndo(true));
      return (Command) undoCumulativeCommand;
    }
  }
}
