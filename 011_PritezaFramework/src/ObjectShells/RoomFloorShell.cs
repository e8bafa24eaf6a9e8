/*
 * Wraps a room floor for change resolution: a non-remove change rebuilds the floor and then its
 * level's bound shapes. The floor's owning room, when set, is the only room reported as affected,
 * and that room set is passed on to the shared construction-shell edge lookup. The floor
 * contributes no similar objects of its own.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
    public class RoomFloorShell : ObjectShell
    {
        ///<summary>
        /// Constructor for the class RoomFloorShell
        /// </summary>
        public RoomFloorShell(RoomFloor floor)
        {
            if (floor == null)
            {
                throw new ArgumentNullException("floor");
            }

            this.Floor = floor;
        }

        public RoomFloor Floor
        {
            get;
            private set;
        }

        public override void Update(ChangeAspect aspect)
        {
            // Removal needs no rebuild here, so the floor and the level shapes stay untouched.
            if (aspect == ChangeAspect.Remove)
            {
                return;
            }

            this.Floor.Update();
            this.Floor.Room.Level.UpdateBoundsShapes();
        }

        internal override ChangedObjectList GetSimilarObjects(ChangeAspect aspect)
        {
            // Returns null, not an empty list, so callers get no dependent objects from a floor.
            return null;
        }

        internal override RoomCollection GetSimilarRoomsCore(ChangeAspect aspect)
        {
            RoomCollection rooms = new RoomCollection();

            if (this.Floor.Room != null)
            {
                rooms.Add(this.Floor.Room);
            }

            return rooms;
        }

        public override int GetUpdatePriority()
        {
            // Fixed priority 5, against 4 for room objects and 1 for walls and wall knots.
            return 5;
        }

        public override string GetName()
        {
            return "_RoomFloor";
        }

        public override Priteza.Datamodel.Document.Document Document
        {
            get { return this.Floor.Document; }
        }

        public override EdgeCollection GetDependEdges(ChangeAspect aspect)
        {
			// Edges come from the same room set GetSimilarRoomsCore builds, so a floor without a
			// room passes an empty collection.
			return ConstructionShell.GetDependEdges(this.Floor, this.GetSimilarRoomsCore(aspect), aspect);
        }
    }
}
