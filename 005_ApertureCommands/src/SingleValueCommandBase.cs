/*
 * Base for commands that set one value on a single element, either bound or current, without
 * selection handling. DoCommand runs ApplyChange, updates natural plates, sets up the group
 * location, and invalidates group and element sizes. ReshapeOutlinedMural rebuilds a free outlined
 * mural's faces from its outline and removes the apertures the transformation leaves obsolete,
 * returning the removals as one command.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;

namespace ApertureCommands
{
  public abstract class SingleValueCommandBase : ElementCommandBase
  {
    protected SingleValueCommandBase(string description, WorkModes workMode, double roomElementProperty) : base(description, workMode)
    {
      RoomElementProperty = roomElementProperty;
    }

    protected SingleValueCommandBase(string description, RoomElement roomElement, double roomElementProperty) : base(description, roomElement)
    {
      RoomElementProperty = roomElementProperty;
    }

    protected override Command DoCommand()
    {
      RoomElement roomElement = RoomElement ?? CurrentRoomElement;

      Command result = ApplyChange(roomElement);

      if (roomElement is NaturalPlate)
        ((AbstractChild)roomElement).Update();

      if (roomElement.Group != null)
      {
        SetupGroupLocation(roomElement.Group);
        ChangeManager.Invalidate(roomElement.Group, ChangeAspect.ObjectSize);
      }

      ChangeManager.Invalidate(roomElement, ChangeAspect.ObjectSize);
      return result;
    }

    protected abstract Command? ApplyChange(RoomElement roomElement);

    public double RoomElementProperty { get; set; }
    protected static Command? ReshapeOutlinedMural(FreeOutlinedMural freeMural)
    {
      OutlineConstruction outline = OutlineConstruction.CreateFrom(freeMural.OutlinedConstruction);
      // Without an outline to rebuild from, nothing changes and DoNothing is returned.
      if (outline == null)
        return Command.DoNothing;

      var oldFaces = freeMural.Faces.GetAsCollection();
      var outlinedFaces = FacesHelper.GetFacesFrom(outline.GetOutlineArea(freeMural));
      outlinedFaces.Location = freeMural.Location2D;
      outlinedFaces.RemoveZeroFaces();
      // Old face indices are carried onto the new faces before they are set on the mural; old
      // faces no longer present are then invalidated by mesh.
      FacesHelper.ApplyOriginalIndices(outlinedFaces, oldFaces);
      outlinedFaces.SetTo(freeMural, false, false, true);

      foreach (var face in oldFaces)
      {
        if (!freeMural.Faces.Contains(face))
          ChangeManager.Invalidate(face, ChangeAspect.Mesh);
      }

      return RemoveObsoleteApertures(freeMural);
    }

    private static Command? RemoveObsoleteApertures(FreeOutlinedMural freeMural)
    {
      var aperturesToDelete = FacesHelper.GetAperturesToRemoveAfterTransformation(freeMural);
      // Each removal is executed at once and its returned command collected, giving a single
      // command for all removals.
      var removeCommand = new CumulativeCommand("!");
      foreach (var aperture in aperturesToDelete)
        removeCommand.Insert(new RemoveApertureCommand(aperture).Execute());
      return removeCommand;
    }
  }
}
