using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Murals;

namespace Priteza.Framework.ObjectShells
{
    /// <summary>
    /// Shell of Room Bevel class.
    /// </summary>
    public class RoofBevelShell : ObjectShell
    {
        public RoofBevelShell(RoofBevel roofBevel)
        {
            if (roofBevel == null)
            {
                throw new ArgumentNullException("roofBevel");
            }
            RoofBevel = roofBevel;
        }

        public RoofBevel RoofBevel { get; }

        /// <summary>
        ///  Sync the shell to the datamodel of the object using the given change aspect as a hint.
        /// </summary>
        /// <param name="aspect">E.g. Translated, Resized, Data...</param>
        public override void Update(ChangeAspect aspect)
        {
            // When a whole room is removed, the bevel may already be detached with its Level
            // cleared, and then the wall is not updated again.
            if (aspect == ChangeAspect.Remove)
            {
                if (RoofBevel.Level != null) // Not already removed. Case : Room removing.
                {
                    RoofBevel.Wall.Update();
                }
            }
            else
            {
                RoofBevel.Wall.Update();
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
            ChangedObjectList uc = ConstructionShell.GetSimilarObjectsCore(RoofBevel, GetSimilarRoomsCore(a), a);

            // Dormers sit on the bevel, so each one is passed the same change aspect.
            foreach (RoofDormer o in RoofBevel.RoofDormers)
            {
                uc.Add(o, a);
            }

            // A change in slope alters ceiling and mural shapes in the room below, so they are
            // queued as resizes whatever the incoming aspect.
            if (RoofBevel.RoomFace != null && RoofBevel.RoomFace.Room != null)
            {
                uc.Add(RoofBevel.RoomFace.Room.Ceil, ChangeAspect.Resize);
                foreach (Mural mural in RoofBevel.RoomFace.Room.Murals)
                {
                    uc.Add(mural, ChangeAspect.Resize);
                }
            }

            return uc;
        }

        /// <summary>
        /// Get from the underlaying datamodel object a collection of affected rooms.
        /// </summary>
        /// <param name="a">ChangeAspect causing this.</param>
        /// <returns>Collection of affected rooms.</returns>
        internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
        {
            RoomCollection list = new RoomCollection();
            if (RoofBevel.RoomFace != null && RoofBevel.RoomFace.Room != null)
            {
                list.Add(RoofBevel.RoomFace.Room);
            }
            return list;
        }

        /// <summary>
        /// Get the priority in which the Update of the underlaying datamodel object is called.
        /// </summary>
        /// <returns>Priority of the update request.</returns>
        public override int GetUpdatePriority()
        {
            // Priority 0 is the lowest number among these shells, against 3 for murals and dormers
            // and 5 for ceilings.
            return 0;
        }

        /// <summary>
        /// Get a human readble name of the object in this dependency network
        /// </summary>
        /// <returns>Human readable name, capitalized</returns>
        public override string GetName()
        {
            return FrameworkStrings.ROOF_BEVEL + " " + RoofBevel.ID;
        }

        /// <summary>
        /// Access the document containing the object
        /// </summary>
        public override Priteza.Datamodel.Document.Document Document => RoofBevel.Document;

        /// <summary>
        /// Get all edge connected to the object
        /// </summary>
        /// <param name="aspect"></param>
        /// <returns></returns>
        public override EdgeCollection GetDependEdges(ChangeAspect aspect)
        {
            RoomCollection rooms = GetSimilarRoomsCore(aspect);
            return ConstructionShell.GetDependEdges(RoofBevel, rooms, aspect);
        }

        #endregion
    }
}
