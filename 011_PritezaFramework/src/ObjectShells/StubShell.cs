/*
 * Stands in for an object of any type, null included since the constructor does not check it, and
 * answers every shell query with a neutral value: no update work, a null document and null similar
 * objects, empty room and edge collections, priority -1 and the name "Unknown object".
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
    public class StubShell : ObjectShell
    {
        public StubShell(Object obj)
        {
            this.Object = obj;
        }

        public Object Object
        {
            get;
            private set;
        }

        private void CheckStubConstruction()
        {
        }

        public override void Update(ChangeAspect aspect)
        {
            CheckStubConstruction();
        }

        internal override ChangedObjectList GetSimilarObjects(ChangeAspect aspect)
        {
            CheckStubConstruction();

            // Null, not an empty list, as RoomFloorShell also returns.
            return null;
        }

        internal override RoomCollection GetSimilarRoomsCore(ChangeAspect aspect)
        {
            CheckStubConstruction();

            return new RoomCollection();
        }

        public override int GetUpdatePriority()
        {
            CheckStubConstruction();
            // -1 sits below the values 1 to 5 used by the wall, knot, room-object and floor
            // shells.
            return -1;
        }

        public override string GetName()
        {
            CheckStubConstruction();

            return "Unknown object";
        }

        public override Priteza.Datamodel.Document.Document Document
        {
            get { return null; }
        }

        public override EdgeCollection GetDependEdges(ChangeAspect aspect)
        {
            return new EdgeCollection();
        }
    }
}
