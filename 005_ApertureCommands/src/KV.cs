/*
 * Two undo commands for grouped and page content. RestoreGroupContentsCommand refills a group with
 * murals and room objects, giving each its saved connector, restores the earlier selection and
 * announces the reparenting. RemovePageElementCommand acts only on undo: it takes an inserted
 * element off its page and makes the element that was current before the insert current again.
 */
using Priteza.Framework.Command;
using System.Collections.Generic;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using CommonClasses;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.GroupObjects;
using System.Windows;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.UI;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza_SD = System.Drawing;
using System.Collections;

namespace ApertureCommands
{
    internal class RestoreGroupContentsCommand : UndoCommand
    {
        readonly GroupObject groupObject;
        /// <summary>
        /// murals, roomObjects and the two connector lists are parallel: entry i of a connector
        /// list belongs to entry i of the matching item list, and each connector list must be at
        /// least as long as its item list.
        /// </summary>
        readonly ArrayList murals;
        readonly ArrayList roomObjects;
        readonly ArrayList muralConnectors;
        readonly ArrayList roomObjectConnectors;
        readonly RoomObject ePreSelectedRoomObject;
        readonly Priteza.Datamodel.Architect.Murals.Mural ePreSelectedMural;

        
        public RestoreGroupContentsCommand(Command parent, GroupObject group,ArrayList muralList, ArrayList roomObjectList, ArrayList muralConnectorList, ArrayList roomObjectConnectorList, Priteza.Datamodel.Architect.Murals.Mural selectedMural, RoomObject selectedRoomObject)
            : base(parent)
        {
            groupObject = group;
            murals = muralList;
            roomObjects = roomObjectList;
            muralConnectors = muralConnectorList;
            roomObjectConnectors = roomObjectConnectorList;
            ePreSelectedMural = selectedMural;
            ePreSelectedRoomObject = selectedRoomObject;

        }
        
        
        
        /// <summary>
        ///   Виконати дію
        /// </summary>
        /// <returns>Команда, що виконалась</returns>
        protected override Command DoCommand()
        {

            Room curRoom = Get.CurRoom;


            // Items are added to the group in list order; an empty list adds nothing and leaves
            // the selection steps below to run on their own.
            for (int i = 0; i < murals.Count; i++)
            {
                Priteza.Datamodel.Architect.Murals.Mural curMural = murals[i] as Priteza.Datamodel.Architect.Murals.Mural;
                groupObject.Murals.Add(curMural);
                curMural.Connector = muralConnectors[i] as AbstractConnector;
               
            }
            for (int i = 0; i < roomObjects.Count; i++)
            {
                RoomObject curRoomObject = roomObjects[i] as RoomObject;
                groupObject.RoomObjects.Add(curRoomObject);
                curRoomObject.Connector = roomObjectConnectors[i] as AbstractConnector;

            }
            // Each saved selection is applied only when it is non-null, so a null leaves the
            // room's current room object or mural as it is.
            if (ePreSelectedRoomObject != null)
                curRoom.CurrentRoomObject=ePreSelectedRoomObject;
            if (ePreSelectedMural != null)
                curRoom.CurrentMural = ePreSelectedMural;

            // Invalidation uses whatever Get reports as current after the restore, which is the
            // preselected item only when one was given.
            if (Get.CurMural != null)
                ChangeManager.Invalidate(Get.CurMural, ChangeAspect.Reparented);
            if(Get.CurRoomObject != null)
                ChangeManager.Invalidate(Get.CurRoomObject, ChangeAspect.Reparented);


            return base.DoCommand();
        }
    }

    /// <summary>
    ///   Команда вставки елемента
    /// </summary>
    internal class RemovePageElementCommand : UndoCommand
    {
        readonly OutputablePageElement element;
        readonly OutputablePageElement previousElement;
        public RemovePageElementCommand(Command parent, OutputablePageElement previous, OutputablePageElement inserted) : base(parent)
        {
            previousElement = previous;
            element = inserted;
        }

        /// <summary>
        /// Undo deselects the element before taking it out of its page's Elements, announces the
        /// deletion, and then makes the earlier element current only when there is one.
        /// </summary>
        protected override void DoUndo()
        {
            element.Page.Elements.Deselect(element);
            element.Page.Elements.Remove(element);
            ChangeManager.Invalidate(element, ChangeAspect.Deleted);
            if (previousElement != null)
                previousElement.Page.CurrentElement=previousElement;
            DraftElementManager.SetStandardMode();
        }
    }
}
