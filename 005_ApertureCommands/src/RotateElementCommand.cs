/*
 * Menu entry that mirrors about a given axis by invoking a MirrorCommand. IsAvailable allows it
 * only where IsSymmetric accepts the elements. It accepts constructions that have no horizontal
 * apertures and whose arc faces are circular, and groups whose walls all pass that test. A
 * billboard as the current object is excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands;

public class RotateElementCommand : MenuCommand
{
    private readonly Vector2D mirrorAxis;

    /// <param name="title">The menu entry's title, the name of the axis.</param>
    public RotateElementCommand(Vector2D mirrorAxis, string title)
    {
        this.mirrorAxis = mirrorAxis;
        Title = title;
    }

    public override bool IsAvailable
    {
        get
        {
			if (Get.CurRoom == null)
			{
				return false;
			}
			List<RoomElement> list = Get.CurRoom.GetSelectedElements();
			// One non-symmetric selected element disables the entry; an empty selection falls
			// through to the work-mode checks.
			if (list.Any((RoomElement element) => !IsSymmetric(element)))
			{
				return false;
			}
			if (list.Any())
			{
				return true;
			}
			if (Get.UIManager.WorkMode == WorkModes.FormWorkAddElements || Get.UIManager.WorkMode == WorkModes.FormWorkEdit)
			{
				RoomObject curRoomObject = Get.CurRoom.CurrentRoomObject;
				if (curRoomObject != null)
				{
					// In the form-work modes only the billboard test applies; other current
					// objects are not tested for symmetry.
					if (!(curRoomObject is Priteza.Datamodel.Priteza.Datamodel.Architect.Billboard))
					{
						return true;
					}
					return false;
				}
			}
			if (Get.UIManager.WorkMode == WorkModes.SimpleWall)
			{
				return IsSymmetric(Get.CurRoom.CurrentMural);
			}
			return false;
        }
    }

    /// <summary>
    /// Null is never symmetric. A group is rejected if any of its walls fails, and any element that
    /// is not a construction otherwise passes.
    /// </summary>
    public static bool IsSymmetric(RoomElement roomElement)
    {
		if (roomElement == null)
		{
			return false;
		}
		if (roomElement is GroupObject groupObject)
		{
			foreach (Mural mural in groupObject.Murals)
			{
				if (!IsSymmetric(mural))
				{
					return false;
				}
			}
		}
		if (!(roomElement is Construction construction))
		{
			return true;
		}
		if (HasHorizontalApertures(construction.Apertures))
		{
			return false;
		}
		foreach (ConstructionFace face in construction.Faces)
		{
			// An arc face counts only if width and height differ by at most 0.001, e.g. 2.0 by
			// 2.0005 passes and 2.0 by 2.1 fails.
			if (face.Shape is Arc2D arc2D && Math.Abs(arc2D.Width - arc2D.Height) > 0.001)
			{
				return false;
			}
		}
		return true;
    }

    /// <summary>
    /// False for a null list, true for an empty one.
    /// </summary>
    public static bool AllSymmetric(List<RoomElement> elements)
    {
		if (elements == null)
		{
			return false;
		}
		foreach (RoomElement item in elements)
		{
			if (!IsSymmetric(item))
			{
				return false;
			}
		}
		return true;
    }

    private static bool HasHorizontalApertures(IEnumerable<Aperture> apertures)
    {
	    return apertures.Any((Aperture aperture) => aperture.IsHorizontal());
    }

    protected override void OnInitialize()
    {
	    new MirrorCommand(mirrorAxis).Invoke(true);
    }
}
