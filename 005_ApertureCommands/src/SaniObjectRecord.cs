/*
 * Holds the data DetachSaniObjectsCommand needs to undo an attachment. This is the parent element,
 * the armature to take out, and each removed object with the connector it gets back on restore.
 * The values are set only in the constructor.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;

namespace ApertureCommands
{
    public class SaniObjectRecord
    {
        public SaniObjectRecord(RoomElement parentObject,
            Dictionary<RoomObject, AbstractConnector> removedObjects, RoomObject armatureObject)
        {
            ParentObject = parentObject;
            RemovedObjects = removedObjects;
            ArmatureObject = armatureObject;
        }

        public RoomElement ParentObject { get; private set; }
        public Dictionary<RoomObject, AbstractConnector> RemovedObjects { get; private set; }
        public RoomObject ArmatureObject { get; private set; }
    }
}
