using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
    /// <summary>
    /// Shell of Room Ceil class.
    /// </summary>
    public class RoomCeilShell : ObjectShell
    {
        public RoomCeilShell(RoomCeil ceil)
        {
            if (ceil == null)
            {
                throw new System.ArgumentNullException("ceil");
            }
            Ceil = ceil;
        }

        public RoomCeil Ceil { get; }

        /// <summary>
        ///  Sync the shell to the datamodel of the object using the given change aspect as a hint.
        /// </summary>
        /// <param name="aspect">E.g. Translated, Resized, Data...</param>
        public override void Update(ChangeAspect aspect)
        {
            // Nothing is done on removal; for any other aspect the level's bound shapes are
            // rebuilt after the ceiling update, which needs Room and Level to be set.
            if (aspect != ChangeAspect.Remove)
            {
                Ceil.Update();
                Ceil.Room.Level.UpdateBoundsShapes();
            }
        }

        #region virtuals methods

        /// <summary>
        /// Get from the underlaying datamodel object a sorted list of types to be noticed of changes.
        /// This list prevents direct interdependency between datamodel object and other DataModel objects.
        /// </summary>
        /// <param name="a">ChangeAspect causing this.</param>
        /// <returns>(prioritized)List of types to be noticed of changes.</returns>
        internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
        {
            // Returns null, not an empty collection, so callers must check for null before using
            // it.
            return null;
        }

        /// <summary>
        /// Get from the underlaying datamodel object a collection of affected rooms.
        /// </summary>
        /// <param name="a">ChangeAspect causing this.</param>
        /// <returns>Collection of affected rooms.</returns>
        internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
        {
            RoomCollection list = new RoomCollection();
            if (Ceil.Room != null)
            {
                list.Add(Ceil.Room);
            }
            return list;
        }

        /// <summary>
        /// Get the priority in which the Update of the underlaying datamodel object is called.
        /// </summary>
        /// <returns>Priority of the update request.</returns>
        public override int GetUpdatePriority()
        {
            // Priority 5 is the highest number among these shells, against 3 for murals and
            // dormers and 0 for bevels.
            return 5;
        }

        /// <summary>
        /// Get a human readble name of the object in this dependency network
        /// </summary>
        /// <returns>Human readable name, capitalized</returns>
        public override string GetName()
        {
            // A fixed internal label: no ID and no localized string.
            return "_RoomCeil";
        }

        /// <summary>
        /// Access the document containing the object
        /// </summary>
        public override Priteza.Datamodel.Document.Document Document => Ceil.Document;

        /// <summary>
        /// Get all edge connected to the object
        /// </summary>
        /// <param name="aspect"></param>
        /// <returns></returns>
        public override EdgeCollection GetDependEdges(ChangeAspect aspect)
        {
            RoomCollection rooms = GetSimilarRoomsCore(aspect);
            return ConstructionShell.GetDependEdges(Ceil, rooms, aspect);
        }

        #endregion
    }
}
