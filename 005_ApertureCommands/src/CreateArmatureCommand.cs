/*
 * Builds an undoable command that attaches armature equipment to a room object's sanitary data and
 * then runs a plinth command over it. DoCommand needs IDM data from both the existing room object
 * and the new sanitary object, and returns Command.DoNothing if either is missing. Suppose the
 * object already has an armature child and sits in a group. Then the first group member whose base
 * type is an armature shelf is re-pointed at the new object. Otherwise the existing armature, if
 * there is one, is handed to CreatePlinthCommand, and all sub-commands are gathered in one
 * UndoCumulativeCommand.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Command = Priteza.Framework.Command.Command;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace ApertureCommands
{
    public class CreateArmatureCommand : Priteza.Framework.Command.Command
    {
        RoomObject _roomObject;
        Priteza.Datamodel.Architect.SanitaryObjects.ISanitary _newSanitaryObject;

        public CreateArmatureCommand(string desc, RoomObject ro, Priteza.Datamodel.Architect.SanitaryObjects.ISanitary newSanitaryObject) : base(desc)
        {
            _roomObject = ro;
            _newSanitaryObject = newSanitaryObject;

        }

        protected override Command DoCommand()
        {
            var cmd = new UndoCumulativeCommand(this);
            IDMObjectData idmo = _roomObject?.SanitaryObject?.GetIDMObjectData();
            if (idmo == null)
                return Command.DoNothing;

            IDMObjectData idmoNew = _newSanitaryObject?.GetIDMObjectData();
            if (idmoNew == null)
                return Command.DoNothing;

            // Null when the object has no armature child; the group scan is then skipped and eqps
            // stays empty.
            IDMArmatureObject existingArmature = GetArmature(idmo.IDMObject);
            bool foundArmatureObject = false;
            List<IDMEquipmentProxy> eqps = new List<IDMEquipmentProxy>();
            if (_roomObject.Group != null && existingArmature != null)
            {
                foreach (var other in _roomObject.Group.RoomObjects)
                {
                    IDMObjectData idmoOther = other.SanitaryObject?.GetIDMObjectData();
                    if (idmoOther != null && idmoOther.IDMObject.BaseType == IDMTypeKeys.KeyArmatureShelf)
                    {
                        // Only the first armature shelf found is re-pointed; the break ends the
                        // scan.
                        cmd.Add(new SetProxyOriginalCommand(other, idmoNew.IDMObject, true).InvokeWithUndo(true));
                        foundArmatureObject = true;
                        break;
                    }
                }
            }
            
            // Reached when there is no group, no existing armature, or no armature shelf in the
            // group; the description then becomes the create-room-object text.
            if (foundArmatureObject == false)
            {
                Description = DralaVan.CommandsStrings.CREATE_ROOM_OBJECT;
                // TK_EQUIPMENTS is created on demand so the list exists even though nothing is
                // added to it here.
                if (idmo.IDMObject.TypeKey.TK_EQUIPMENTS == null)
                {
                    idmo.IDMObject.TypeKey.TK_EQUIPMENTS = new List<IDMTkEquipment>();
                }

                if (existingArmature != null)
                {
                    eqps.Add(existingArmature);
                }
            }

            // Runs on both paths; eqps holds at most the one existing armature and is empty after
            // a re-point.
            cmd.Insert(new CreatePlinthCommand(_roomObject, eqps).InvokeWithUndo(true));

            return cmd;
        }

        IDMArmatureObject GetArmature(IDMObject parent)
        {
            // Returns the first armature child in Children order, or null; Children must be
            // non-null for the foreach.
            foreach (IDMObject child in parent.Children)
            {
                if (child is IDMArmatureObject)
                    return (IDMArmatureObject)child;
            }
            return null;
        }



    }

}
