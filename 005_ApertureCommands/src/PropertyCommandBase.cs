/*
 * Base for commands that set one numeric property, RoomElementProperty, on an element through
 * ApplyChange. DoCommand picks either one element or the room's selection. Each element gets the
 * change, a group location update, optional moving of connected elements, a backsplash pass using
 * faces captured before the change, and a shape invalidation. All of these are gathered into the
 * command returned as undo.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
  public abstract class PropertyCommandBase : ElementCommandBase
  {
    /// <summary>
    /// When set, subclasses write global connector coordinates instead of the element's own
    /// properties.
    /// </summary>
    protected bool useGlobalCoordinates;
    /// <summary>
    /// Enables moving connected elements after a single-element change. Undo commands turn it off,
    /// and SetMountingHeightCommand may turn it on inside ApplyChange, which runs before this flag
    /// is read.
    /// </summary>
    protected bool reconnectObjects;

    protected PropertyCommandBase(string description, WorkModes workMode, double roomElementProperty, bool isMurals = true, bool isGlobaly = false) : base(description, workMode)
    {
      RoomElementProperty = roomElementProperty;
      Multiselection = false;
      reconnectObjects = isMurals;
      useGlobalCoordinates = isGlobaly;
    }

    protected PropertyCommandBase(string description, RoomElement roomElement, double roomElementProperty, bool isMurals = true, bool isGlobaly = false) : base(description, roomElement)
    {
      RoomElementProperty = roomElementProperty;
      Multiselection = false;
      reconnectObjects = isMurals;
      useGlobalCoordinates = isGlobaly;
    }

    /// <summary>
    /// A command bound to an element changes that element alone. Otherwise, with more than one element
    /// selected, every selected element is changed, else the current one. A room of null means a single element.
    /// </summary>
    protected override Command DoCommand()
    {
      RoomElement re = RoomElement ?? CurrentRoomElement;
      Room room = re.Room;
      var elements = room == null
        ? new List<RoomElement>()
        : room.GetSelectedElements();
      if (RoomElement == null && elements.Count > 1)
        return ApplyToElements(elements);
      return ApplyToElement(re);
    }

    protected abstract Command? ApplyChange(RoomElement roomElement);

    protected bool Multiselection { get; set; }

    protected RoomElementsBounds MultiselectionWrapper { get; set; }

    private Command ApplyToElements(List<RoomElement> roomElements)
    {
      // Stays true once set, so no element of the selection moves its connected elements.
      // ApplyChange implementations can read the selection's bounds from MultiselectionWrapper.
      Multiselection = true;
      MultiselectionWrapper = new(roomElements);
      CumulativeCommand result = new(Description);
      foreach (var roomElement in roomElements)
      {
        result.Insert(ApplyToElement(roomElement));
      }
      return result;
    }

    private Command ApplyToElement(RoomElement roomElement)
    {
      UndoCumulativeCommand result = new UndoCumulativeCommand(this);
      RoomObject roomObject = roomElement as RoomObject;
      // Backsplash faces are read before the change, so the BacksplashCommand below works from the
      // faces as they were; the list is null for elements that are not room objects.
      List<ConstructionFace> list = ((roomObject == null) ? null : BacksplashCommand.GetBacksplashFaces(roomObject));
      result.Insert(ApplyChange(roomElement));
      if (roomElement.Group != null)
      {
        SetupGroupLocation(roomElement.Group);
      }
      // Groups and multiselections skip this step; murals and room objects each get a command
      // moving the elements connected to them.
      if (reconnectObjects && !Multiselection && (roomElement is not GroupObject))
      {
        if (roomElement is Mural mural)
        {
          result.Insert(CreateMoveConnectedElementsCommand(null, mural));
        }
        else if (roomElement is RoomObject roomObjectConcreate)
        {
          result.Insert(CreateMoveConnectedElementsCommand(null, roomObjectConcreate));
        }
      }
      new BacksplashCommand(CommandsStrings.CREATE_REGION, list, roomObject).BlankInvoke();
      ChangeManager.Invalidate(roomElement, ChangeAspect.Shape);
      return result;
    }

    public double RoomElementProperty { get; set; }
  }
}
