/*
 * Wraps a wall knot so that a change to it reaches the walls around it: Update does no work, and
 * GetSimilarObjects instead queues every wall that shares a knot with any wall at this knot as a
 * Resize. No rooms or edges are reported.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
    ///<summary>
    /// Represents WallKnot like a main object for resolving changes of this object
    /// </summary>
    public class WallKnotShell : ObjectShell
    {
        ///<summary>
        /// Constructor for the class WallKnotShell
        /// </summary>
        public WallKnotShell(WallKnot wallKnot)
        {
            if (wallKnot == null)
            {
                throw new ArgumentNullException("wallKnot");
            }

            this.WallKnot = wallKnot;
        }

        public WallKnot WallKnot
        {
            get;
            private set;
        }

        /// <summary>
        /// Update object depended from main object by specific way
        /// </summary>
        /// <param name="aspect">aspect of changing object</param>

        public override void Update(ChangeAspect aspect)
        {
        }

        internal override ChangedObjectList GetSimilarObjects(ChangeAspect aspect)
        {
            // Walks three levels: the knot's walls, each of their knots, and the walls at those
            // knots. Example: knot K joins walls A and B, and A's far knot also joins C; A and B
            // are reached through K, and A and C again through A's far knot, so A is reached more
            // than once.
            ChangedObjectList list = new ChangedObjectList();

            foreach (Wall item in this.WallKnot.Walls)
            {
                foreach (WallKnot knot in item.Knots)
                {
                    foreach (Wall wall in knot.Walls)
                    {
                        // Each entry is a Resize at this shell's priority 1, whatever aspect the
                        // knot received, with a null first argument.
                        list.AddSimilar(new ChangedObject(null, wall, ChangeAspect.Resize, GetUpdatePriority()));
                    }
                }
            }

            return list;
        }

        internal override RoomCollection GetSimilarRoomsCore(ChangeAspect aspect)
        {
            return new RoomCollection();
        }

        public override int GetUpdatePriority()
        {
            return 1;
        }

        public override string GetName()
        {
            return "_WallKnot";
        }

        public override Priteza.Datamodel.Document.Document Document
        {
            get { return this.WallKnot.Document; }
        }

        public override EdgeCollection GetDependEdges(ChangeAspect aspect)
        {
            return new EdgeCollection();
        }
    }
}
