/*
 * Copies room elements to the application clipboard when the copy-attributes tool mode is active.
 * IsAvailable decides from the selection or, per work mode, from the current wall or object
 * whether copying is allowed. It rejects corner-joined elements, shower drain groups and anything
 * whose walls carry apertures at any group depth. CreateClipboardData copies either the whole
 * selection into a temporary group, rotated and moved so its connector sits at the origin, or a
 * single element. The targetElement field decides which path applies, and Reset clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands;

public partial class CopyElementCommand : MenuCommand
{
    /// <summary>
    /// Element the command was opened on; null means use the selection or the current element of
    /// the work mode.
    /// </summary>
    private RoomElement targetElement;

    public CopyElementCommand()
    {
    }

    public CopyElementCommand(RoomElement roomElement) : this()
    {
		targetElement = roomElement;
    }

    public CopyElementCommand(RotatableRoomObjectGeometry rotatableRoomObjectGeometry) : this()
    {
	    // Null when the geometry's parent isn't a room element.
	    targetElement = rotatableRoomObjectGeometry.Parent as RoomElement;
    }

    public override void Reset()
    {
	    base.Reset();
	    targetElement = null;
    }

    public override bool IsAvailable
    {
        get
        {
			if (Get.CurRoom == null)
			{
				return false;
			}
			List<RoomElement> selectedElements = Get.CurRoom.GetSelectedElements();
			if (selectedElements.Any())
			{
				if (selectedElements.Any((RoomElement element) => element.Connector is CornerConnector))
				{
					return false;
				}
				return !ContainsApertures(selectedElements);
			}
			if (Get.UIManager.WorkMode == WorkModes.SimpleWall)
			{
				Mural curMural = Get.CurMural;
				if (curMural == null)
				{
					return false;
				}
				if (curMural.Apertures.Count > 0)
				{
					return false;
				}
				if (curMural.Group != null)
				{
					if (curMural.Group is ShowerDrainGroup)
					{
						return false;
					}
					// A grouped wall is judged by its whole outermost group, since copying takes
					// that group.
					List<RoomElement> groupMembers = curMural.GetRootParentGroup().Children.Cast<RoomElement>().ToList();
					return !ContainsApertures(groupMembers);
				}
				return true;
			}
			if (Get.UIManager.WorkMode == WorkModes.FormWorkAddElements || Get.UIManager.WorkMode == WorkModes.Animation)
			{
				RoomObject curRoomObject = Get.CurRoomObject;
				if (curRoomObject == null)
				{
					return false;
				}
				if (curRoomObject.Group != null)
				{
					if (curRoomObject.Group is ShowerDrainGroup)
					{
						return false;
					}
					List<RoomElement> groupMembers = curRoomObject.GetRootParentGroup().Children.Cast<RoomElement>().ToList();
					return !ContainsApertures(groupMembers);
				}
				return true;
			}
			return false;
        }
    }
    /// <summary>
    /// Walks nested groups depth-first and returns true as soon as any wall at any depth has an
    /// aperture; an empty list gives false.
    /// </summary>
    private bool ContainsApertures(List<RoomElement> elements)
    {
		if (elements.OfType<Mural>().Any((Mural mural) => mural.Apertures.Count > 0))
		{
			return true;
		}
		foreach (GroupObject item in elements.OfType<GroupObject>())
		{
			List<RoomElement> children = item.Children.Cast<RoomElement>().ToList();
			if (ContainsApertures(children))
			{
				return true;
			}
		}
		return false;
    }

    protected override void OnInitialize()
    {
	    if (Get.UIManager.GetActiveToolMode() == ToolModes.CopyAttributes)
	    {
		    Priteza.Framework.Clipboard.Clipboard.SetData(CreateClipboardData());
	    }
    }

    private IClipboardData CreateClipboardData()
    {
	    List<RoomElement> selectedElements = Get.CurRoom.GetSelectedElements();
	    // The selection path is taken only if the target element is unset or is one of the
	    // selected elements; otherwise only a single element is copied.
	    if (selectedElements.Any() && (targetElement == null || selectedElements.Contains(targetElement)))
	    {
		    TemporaryGroupObject temporaryGroupObject = new TemporaryGroupObject();
		    // Tracks the smallest global angle over the selection; for angles 30 and 90 the copy
		    // is later rotated by -30 in a face view.
		    double smallestAngle = double.MaxValue;
		    foreach (RoomElement item in selectedElements)
		    {
			    double globalAngle = item.CalculateGlobalAngle(item.Connector);
			    if (globalAngle < smallestAngle)
			    {
				    smallestAngle = globalAngle;
			    }
			    if (item is GroupObject group)
			    {
				    GroupObject groupCopy = Copier.Copy(group, false, false);
				    temporaryGroupObject.Add(groupCopy);
				    continue;
			    }
			    if (item is RoomObject roomObject)
			    {
				    RoomObject roomObjectCopy = Copier.Copy(roomObject);
				    // The copy of a socket-mounted object takes the original's global connector
				    // location as its own location.
				    if (roomObject.Connector is SocketConnector)
				    {
					    roomObjectCopy.Location = roomObject.GlobalConnector.Location;
				    }
				    temporaryGroupObject.Add(roomObjectCopy);
			    }
			    else if (item is Mural mural)
			    {
				    Mural muralCopy = Copier.Copy(mural);
				    temporaryGroupObject.Add(muralCopy);
			    }
		    }
		    if (View is BaseFaceView)
		    {
			    temporaryGroupObject.RotateBy(0.0 - smallestAngle);
		    }
		    // Location, bounding box and a default connector are set up before the translation,
		    // which reads the global connector location.
		    temporaryGroupObject.SetupLocation(true);
		    temporaryGroupObject.UpdateBoundingBoxInternal(true);
		    temporaryGroupObject.Connector = new DefaultConnector();
		    // Moves the group by the vector from its connector location to the point at the same
		    // height on the Z axis, e.g. a connector at (3, 4, 1) gives a move of (-3, -4, 0).
		    temporaryGroupObject.TranslateBy(new Vector3D(temporaryGroupObject.GlobalConnector.Location, new Point3D(0.0, 0.0, temporaryGroupObject.GlobalConnector.Location.Z)));
		    OffsetChildren(temporaryGroupObject, temporaryGroupObject.GlobalConnector.Location);
			return new ClipboardData(temporaryGroupObject);
	    }
	    RoomElement roomElement = targetElement;
	    if (roomElement == null)
	    {
		    switch (Get.UIManager.WorkMode)
		    {
		    case WorkModes.SimpleWall:
			    roomElement = Get.CurMural;
			    break;
		    case WorkModes.FormWorkAddElements:
		    case WorkModes.Animation:
			    roomElement = Get.CurRoomObject;
			    break;
		    }
	    }
	    // Outside the explorer a grouped element is copied as its outermost group.
	    if (roomElement.Group != null && !Get.UIManager.ExplorerActivated())
	    {
		    return new ClipboardData(Copier.Copy(roomElement.GetRootParentGroup()));
	    }
	    if (roomElement is Mural mural2)
	    {
		    return new ClipboardData(Copier.Copy(mural2));
	    }
	    if (roomElement is RoomObject roomObject2)
	    {
		    return new ClipboardData(Copier.Copy(roomObject2));
	    }
	    if (roomElement is GroupObject groupObject)
	    {
		    return new ClipboardData(Copier.Copy(groupObject, false, true));
	    }
	    // Null for element types not matched above.
	    return null;
    }

    /// <summary>
    /// Subtracts origin from the global connector location of every non-group descendant, recursing
    /// into nested groups; e.g. origin (1, 2, 3) moves a leaf at (5, 2, 4) to (4, 0, 1).
    /// </summary>
    private void OffsetChildren(GroupObject group, Point3D origin)
    {
		foreach (RoomElement item in group.Children.OfType<RoomElement>())
		{
			if (item is GroupObject childGroup)
			{
				OffsetChildren(childGroup, origin);
				continue;
			}
			Point3D location = item.GlobalConnector.Location;
			item.GlobalConnector.Location = new Point3D(location.X - origin.X, location.Y - origin.Y, location.Z - origin.Z);
		}
    }
}
