/*
 * Offers a menu entry that sends the target room elements either to a sanitary series or, when no
 * series was given, to the object database, each through a named operation run by the operation
 * manager. GetTargetElements picks the targets from the selection, the current object or its
 * group, or the current wall. It feeds both IsAvailable and OnInitialize, so the entry shows only
 * when a target exists. The outcome is reported in a message box.
 */
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands;

public class AddSanitarySeriesCommand : MenuCommand
{
    private readonly Priteza.Datamodel.Architect.SanitaryObjects.ISanitarySeries series;

    /// <summary>
    /// The entry that adds to the series, titled with the given name; a null series adds to the
    /// object database.
    /// </summary>
    public AddSanitarySeriesCommand(string title, Priteza.Datamodel.Architect.SanitaryObjects.ISanitarySeries series)
    {
        Title = title;
        this.series = series;
    }

    public override bool IsAvailable
    {
        get
        {
			if (Get.CurRoom == null)
			{
				return false;
			}
			return GetTargetElements() != null;
        }
    }
    /// <summary>
    /// The selection wins over everything else. Otherwise only the two form-work modes and simple
    /// wall mode yield a target, and every other mode gives null. A single target comes back as a
    /// one-element list.
    /// </summary>
    private List<RoomElement> GetTargetElements()
    {
	    var selectedElements = Get.CurRoom.GetSelectedElements();
	    if (selectedElements.Any())
	    {
		    return selectedElements;
	    }
	    if (Get.UIManager.WorkMode == WorkModes.FormWorkAddElements || Get.UIManager.WorkMode == WorkModes.FormWorkEdit)
	    {
		    Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject = null;
		    if (Get.CurRoom.CurrentGroupObject != null)
		    {
			    groupObject = Get.CurRoom.CurrentGroupObject;
		    }
		    else
		    {
			    // With the explorer active the object's direct group is used, otherwise its
			    // outermost group, so a nested object stands for its whole top-level group.
			    groupObject = (Get.UIManager.ExplorerActivated() ? Get.CurRoom.CurrentRoomObject?.Group : Get.CurRoom.CurrentRoomObject?.GetRootParentGroup());
		    }
		    RoomElement roomElement = Get.CurRoom.CurrentRoomObject;
		    if (groupObject != null)
		    {
			    roomElement = groupObject;
		    }
		    // Even when a current group object exists, a null current object yields null here.
		    if (Get.CurRoom.CurrentRoomObject != null)
		    {
			    return new List<RoomElement> { roomElement };
		    }
		    return null;
	    }
	    if (Get.UIManager.WorkMode == WorkModes.SimpleWall)
	    {
		    RoomElement wall = Get.CurRoom.CurrentMural;
		    // Walls joined by a corner connector are never targets.
		    if (wall == null || wall.Connector is Priteza.Datamodel.Architect.Connectors.CornerConnector)
		    {
			    return null;
		    }
		    Priteza.Datamodel.Architect.GroupObjects.GroupObject rootParentGroup = wall.GetRootParentGroup();
		    if (rootParentGroup != null)
		    {
			    wall = rootParentGroup;
		    }
		    return new List<RoomElement> { wall };
	    }
	    return null;
    }

    public override bool IsEnabled
    {
        get
        {
	        return Get.CurRoom != null;
        }
    }

    protected override void OnInitialize()
    {
		List<RoomElement> targetElements = GetTargetElements();
		bool? added = null;
		if (series != null)
		{
			object result;
			// Any non-bool return leaves the result null, which counts as failure below.
			if (Get.OperationManager.Execute("bool ElneNo::AddRoomElementToSeries(List<RoomElement> roomElements, ISanitarySeries series)", targetElements, series) is bool returned)
			{
				result = returned;
			}
			else
			{
				result = null;
			}
			added = (bool?)result;
		}
		else
		{
			object result;
			if (Get.OperationManager.Execute("bool ElneNo::AddObjectToDatabase(List<RoomElement> roomElements)", targetElements) is bool returned)
			{
				result = returned;
			}
			else
			{
				result = null;
			}
			added = (bool?)result;
		}
		// Null and false both count as not added.
		bool succeeded = added.HasValue && added.GetValueOrDefault();
		PritezaMessageBox.Show(succeeded ? CommandsStrings.ITEM_WAS_SUCCESSFULLY_ADDED : CommandsStrings.ITEM_WAS_NOT_SUCCESSFULLY_ADDED, succeeded ? PritezaMessageBoxTypes.Message : PritezaMessageBoxTypes.Warning, false, null);
    }
}
