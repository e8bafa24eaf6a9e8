/*
 * Undo commands that put room content back in place and restore what is current in the room.
 * AttachRoomObjectCommand works like mural attachment: it captures a room object, its group chain
 * and their connectors at construction, then puts them back in Get.CurRoom, with an optional index
 * and size reset. ReattachMuralToGroupCommand hangs a mural back under its group. Three small
 * commands set the current face, mural or room object. ApplyOutlinedConstructionCommand
 * disconnects a free mural's faces, runs the light construction step and applies an outline, then
 * announces the faces that are gone.
 */
using Priteza.Framework.Command;
using System;
using System.Collections.Generic;
using System.Linq;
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

namespace ApertureCommands
{
    /// <summary>
    ///   Стандартна команда вставки елемента
    /// </summary>
    internal class AttachRoomObjectCommand : UndoCommand
    {
        readonly RoomObject roomObject;
        readonly Priteza.Datamodel.Architect.GroupObjects.GroupObject group;
        readonly AbstractChild groupParent;
        readonly AbstractConnector groupParentConnector;
        readonly AbstractConnector roomObjectConnector;
        readonly bool makeCurrent;
        readonly AbstractConnector groupConnector;
        readonly Dictionary<RoomObject, int> indices;
        readonly bool resetSize;
        /// <summary>
        /// -1 means the object keeps the position that Add gives it in the room's collection.
        /// </summary>
        readonly int index = -1;

        public AttachRoomObjectCommand(Command parent, RoomObject item, bool select, bool reset, int position=-1, Dictionary<RoomObject, int> positions=null)
            : base(parent)
        {
            roomObject = item;
            group = item.Group;
            groupParent = (item.Group as AbstractChild)?.Parent;
            if (groupParent is GroupObject go)
                groupParentConnector = go.Connector;
            groupConnector = item.Group?.Connector;
            roomObjectConnector = item.Connector;
            makeCurrent = select;
            resetSize = reset;
            index = position;
            indices = positions;
        }
        

        /// <summary>
        ///   Виконати дію
        /// </summary>
        /// <returns>Команда, що виконалась</returns>
        protected override Command DoCommand()
        {


            Room curRoom = Get.CurRoom;
            curRoom.RoomObjects.Add(roomObject);
            // With a position such as 2, the object is added first and then moved to index 2 of
            // the room's sorted collection.
            if (index != -1)
                curRoom.ChangeElementIndexInSortedCollection(roomObject, index);
            roomObject.Connector = roomObjectConnector;
            GroupObject parentGroupObject = groupParent as GroupObject;
            // The parent group is added back only when the room lacks it; its saved connector is
            // set before SetupLocation(true).
            if (parentGroupObject != null && !curRoom.Contains(parentGroupObject))
            {
                parentGroupObject.Connector = groupParentConnector;
                curRoom.GroupObjects.Add(parentGroupObject);
                parentGroupObject.SetupLocation(true);
            }


            if (group != null)
            {
                if (groupConnector != null)
                    group.Connector = groupConnector;
                // A group already in the room keeps its present parent; only a group that is added
                // back is hooked under the captured parent.
                if (!curRoom.GroupObjects.Contains(group))
                {
                    curRoom.GroupObjects.Add(group);
                    group.SetParent(groupParent);
                }
                roomObject.SetParent(group);
            }

            

            if (makeCurrent && roomObject!=null)
                curRoom.CurrentRoomObject = roomObject;


            // The size is reset only when the caller asked for it and the object has no
            // SanitaryObject; otherwise the size is kept.
            if (roomObject.SanitaryObject == null)
                if (resetSize)
                    roomObject.ResetSize();
            ChangeManager.Invalidate(roomObject, ChangeAspect.RO_Created);

            return base.DoCommand();
        }
    }

    /// <summary>
    /// Hangs a mural back under the group it reported when the command was built, and puts that
    /// group back in the room if the room lacks it.
    /// </summary>
    internal class ReattachMuralToGroupCommand : Priteza.Framework.Command.UndoCommand
    {
        readonly Priteza.Datamodel.Architect.Murals.Mural mural;
        readonly GroupObject group;

        internal ReattachMuralToGroupCommand(Priteza.Framework.Command.Command parent, Priteza.Datamodel.Architect.Murals.Mural item) : base(parent)
        {
            mural = item;
            group = item.Group;
        }
        protected override Command DoCommand()
        {
            Room curRoom = Get.CurRoom;

            // The mural is reparented before the group's room membership is checked; a group
            // already in the room is left as it is.
            mural.SetParent(group);
            if (!curRoom.GroupObjects.Contains(group))
                curRoom.GroupObjects.Add(group);

            ChangeManager.Invalidate(mural, ChangeAspect.Reparented);
            return base.DoCommand();
        }


    }




    /// <summary>
    /// Sets the room's current face; Considerable is cleared in the constructor.
    /// </summary>
    internal class SetCurrentFaceCommand : UndoCommand
    {
        ConstructionFace currentFace;
public SetCurrentFaceCommand(PlacementCommand parent, ConstructionFace face) : base(parent)
        {
            currentFace = face;
            Considerable = false;
        }
        protected override Command DoCommand()
        {
            Get.CurRoom.CurrentFace = currentFace;
            return base.DoCommand();
        }
    }

    internal class SetCurrentMuralAndFaceCommand : UndoCommand
    {
        Priteza.Datamodel.Architect.Murals.Mural currentMural;
        ConstructionFace currentFace;
        public SetCurrentMuralAndFaceCommand(PlacementCommand parent, Priteza.Datamodel.Architect.Murals.Mural mural, ConstructionFace face) : base(parent)
        {
            currentMural = mural;
            currentFace = face;
            Considerable = false;
        }
        protected override Command DoCommand()
        {
            Room curRoom = Get.CurRoom;
            // The mural is made current only if the room still holds it; a null face leaves the
            // current face as it is.
            if (currentMural != null && curRoom.Murals.Contains(currentMural))
                curRoom.CurrentMural = currentMural;
            if (currentFace != null)
                Get.CurRoom.CurrentFace = currentFace;
            return base.DoCommand();
        }
    }
    internal class SetCurrentRoomObjectAndFaceCommand : UndoCommand
    {
        RoomObject currentRoomObject;
        ConstructionFace currentFace;

        public SetCurrentRoomObjectAndFaceCommand(Priteza.Framework.Command.Command parent, RoomObject roomObject, ConstructionFace face) : base(parent)
        {
            currentRoomObject = roomObject;
            currentFace = face;
            Considerable = false;
        }
        protected override Command DoCommand()
        {
            Room curRoom = Get.CurRoom;
            // The room object is made current only if the room still holds it; a null face leaves
            // the current face as it is.
            if (currentRoomObject != null && curRoom.RoomObjects.Contains(currentRoomObject))
                curRoom.CurrentRoomObject = currentRoomObject;
            if (currentFace != null)
                curRoom.CurrentFace = currentFace;
            return base.DoCommand();
        }
    }

    sealed internal class ApplyOutlinedConstructionCommand : LightConstructionSetCommand
    {
        readonly Priteza.Datamodel.Architect.Murals.OutlinedConstruction.OutlinedConstruction  outlinedConstruction;
        readonly Priteza.Datamodel.Architect.Murals.OutlinedConstruction.FreeOutlinedMural freeMural;
        public ApplyOutlinedConstructionCommand(Priteza.Framework.Command.Command parent, List<ConstructionFace> faces, Priteza.Framework.UI.Tools.Transform.LightConstruction construction,
            Priteza.Datamodel.Architect.Murals.OutlinedConstruction.OutlinedConstruction outline, Priteza.Datamodel.Architect.Murals.OutlinedConstruction.FreeOutlinedMural mural) : base(parent, faces, construction)
        {
            outlinedConstruction = outline;
            freeMural = mural;
        }

        protected override Command DoCommand()
        {
            // Every surface of the mural's faces is disconnected before the base command runs.
            foreach (ConstructionFace cf in freeMural.Faces)

            {
                cf.Surface.DisconnectAll(true);
            }

            // The face list is saved before the base command and SetOutlineConstruction run, so
            // the faces that are gone afterwards can still be found.
            List<ConstructionFace> cfs = freeMural.Faces.GetAsCollection();

            Command result = base.DoCommand();
            freeMural.SetOutlineConstruction(outlinedConstruction);

            // Only faces in the saved list that the mural no longer holds get FMURAL_C_F_Changed.
            foreach (ConstructionFace cff in cfs)
            if (!freeMural.Faces.Contains(cff))
                ChangeManager.Invalidate(cff, ChangeAspect.FMURAL_C_F_Changed);

            // The result of the base command is returned, not a new command.
            return result;
        }
    }
}
