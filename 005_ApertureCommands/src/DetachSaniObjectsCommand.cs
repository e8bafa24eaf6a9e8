/*
 * Undoes a set of sanitary-object attachments, one SaniObjectRecord at a time. For each record
 * whose parent is an ObjectCombination or a RoomObject, it takes the armature out of that parent
 * and out of the current room, clears its connector, then puts back every object listed in the
 * record with the connector stored for it. Change notifications go out for the armature and for
 * the combination or parent. When the loop ends, the command runs the wrapped base command and
 * returns its result.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal sealed class DetachSaniObjectsCommand : UndoCommand
    {
        /// <summary>
        /// The records list is stored as given and is read only when DoCommand runs.
        /// </summary>
        public DetachSaniObjectsCommand(Command command, List<SaniObjectRecord> collectionSaniObjects)
            : base(command)
        {
            CollectionSaniObjects = collectionSaniObjects;
        }

        private List<SaniObjectRecord> CollectionSaniObjects { get; }

        protected override Command DoCommand()
        {
            foreach (SaniObjectRecord saniObject in CollectionSaniObjects)
            {
                RoomObject armatura = saniObject.ArmatureObject;
                // The combination cast is tried before the RoomObject cast. When the parent is a
                // combination, 'just' is true and the combination branch is taken.
                ObjectCombination combination = saniObject.ParentObject as ObjectCombination;
                RoomObject parent = saniObject.ParentObject as RoomObject;
                bool just = combination != null;

                // A record whose parent is neither type is skipped, so its armature and removed
                // objects are left as they are.
                if (combination != null || parent != null)
                {
                    bool armatureExist = false;
                    if (just)
                    {
                        // armatureExist decides where the restored objects go later. If the
                        // combination did not hold the armature, they go into the room instead of
                        // the combination.
                        armatureExist = combination.RoomObjects.Contains(armatura);
                        if (armatureExist) { combination.RoomObjects.Remove(armatura); }
                    }
                    else { parent.GetChildren().Remove(armatura); }

                    // The Contains check means an armature that is not in the current room is
                    // simply passed over.
                    if (Get.CurRoom.RoomObjects.Contains(armatura))
                    { Get.CurRoom.RoomObjects.Remove(armatura); }

                    armatura.Connector = null;

                    ChangeManager.Invalidate(armatura, ChangeAspect.Connector);

                    foreach (var roomObject in saniObject.RemovedObjects)
                    {
                        RoomObject key = roomObject.Key;
                        AbstractConnector value = roomObject.Value;
                        // Restored objects rejoin the combination only if the armature was found
                        // in it. Otherwise they are added to the current room, and a room that
                        // already holds the object does not get a second copy.
                        if (just && armatureExist) { combination.Add(key); }
                        else
                        {
                            if (!Get.CurRoom.RoomObjects.Contains(key))
                            { Get.CurRoom.RoomObjects.Add(key); }
                        }
                        key.Connector = value;
                        Enumerator.RegisterNewInstance(key);

                        if (just) { ChangeManager.Invalidate(combination, ChangeAspect.Combination); }
                        else { ChangeManager.Invalidate(parent, ChangeAspect.Combination); }
                    }
                }
            }

            return base.RunWrappedCommand();
        }
    }
}
