/*
 * Ungroups room elements to their parent group. In Mural mode, the current mural must belong to a
 * group that is not a ShowerDrainGroup. In Default or Object mode, the same rule applies to the
 * current room object. Other modes give false. With a selection in the current room, each selected
 * GroupObject gets an UngroupToParentCommand, and all of these run as one cumulative command.
 * Without a selection, MuralSizing performs the ungroup.
 */
using System;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class UngroupSelectedCommand : MenuCommand
    {
        /// <inheritdoc />
        public override bool IsAvailable
        {
            get
            {
                if (Get.UIManager.WorkMode == WorkModes.Mural)
                {
                    Mural curMural = Get.CurMural;
                    switch (curMural)
                    {
                        case null:
                            return false;
                        default:
                            return curMural.Group != null && !(curMural.Group is ShowerDrainGroup);
                    }
                }
                if (Get.UIManager.WorkMode != WorkModes.Default && Get.UIManager.WorkMode != WorkModes.Object)
                    return false;
                RoomObject curRoomObject = Get.CurRoomObject;
                switch (curRoomObject)
                {
                    case null:
                        return false;
                    default:
                        return curRoomObject.Group != null && !(curRoomObject.Group is ShowerDrainGroup);
                }
            }
        }

        protected override void OnInitialize()
        {
            var curRoomSelectedElements = Get.CurRoom.GetSelectedElements();
            if (curRoomSelectedElements.Count > 0)
            {
                // The cumulative command is built and run even when no selected element is a
                // group; in that case it holds no steps.
                var cumulativeCommand = new CumulativeCommand(CommandsStrings.UNGROUP);
                // Selected elements that are not GroupObject instances are skipped by OfType.
                foreach (GroupObject roomElement in curRoomSelectedElements.OfType<GroupObject>())
                    cumulativeCommand.Insert(new UngroupToParentCommand(roomElement));
                Command.Processor.Do(cumulativeCommand, true);
            }
            else
                MuralSizing.UngroupToParent();
        }
    }
}
