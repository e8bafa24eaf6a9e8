using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
    /// <summary>
    /// Class for designing input agent that will hold the Datamodel (csharp) object and can send different
    /// ChangeAspects (aspects that have changed in the Datamodel object)
    /// </summary>
    public abstract class ObjectShell
    {
        /// <summary>
        ///  Sync the shell to the datamodel of the object using the given change aspect as a hint.
        /// </summary>
        /// <param name="aspect">E.g. Translated, Resized, Data...</param>
        public abstract void Update(ChangeAspect aspect);

        #region virtuals methods

        /// <summary>
        /// Get from the underlaying datamodel object a sorted list of types to be noticed of changes.
        /// This list prevents direct interdependency between datamodel object and other DataModel objects.
        /// </summary>
        /// <param name="a">ChangeAspect causing this.</param>
        /// <returns>(prioritized)List of types to be noticed of changes.</returns>
        internal abstract ChangedObjectList GetSimilarObjects(ChangeAspect a);

        /// <summary>
        /// Get from the underlaying datamodel object a collection of affected rooms.
        /// </summary>
        /// <param name="a">ChangeAspect causing this.</param>
        /// <returns>Collection of affected rooms.</returns>
        internal abstract RoomCollection GetSimilarRoomsCore(ChangeAspect a);

        /// <summary>
        /// Get the priority in which the Update of the underlaying datamodel object is called.
        /// </summary>
        /// <returns>Priority of the update request.</returns>
        public abstract int GetUpdatePriority();

        /// <summary>
        /// The changes that a change of the object in the given aspect causes in other objects,
        /// which ChangeManager queues with it. An object that nothing depends on causes none.
        /// </summary>
        public virtual ChangedObjectList CalculateChanges(ChangeAspect aspect)
        {
            return GetSimilarObjects(aspect) ?? new ChangedObjectList();
        }

        /// <summary>
        /// Get a human readble name of the object in this dependency network
        /// </summary>
        /// <returns>Human readable name, capitalized</returns>
        public abstract string GetName();

        /// <summary>
        /// Get a human readble short name of the object in this dependency network
        /// </summary>
        /// <returns>Human readable name, capitalized</returns>
        public virtual string GetShortName()
        {
            return GetName();
        }

        /// <summary>
        /// Access the document containing the object
        /// </summary>
        public abstract Datamodel.Document.Document Document { get; }

        /// <summary>
        /// Get all edge connected to the object
        /// </summary>
        /// <param name="aspect"></param>
        /// <returns></returns>
        public abstract EdgeCollection GetDependEdges(ChangeAspect aspect);

        #endregion

        /// <summary>
        /// Get all CornerEdge connected to the object
        /// </summary>
        /// <param name="aspect"></param>
        /// <returns></returns>
        public CornerEdgeCollection GetDependCornerEdges(ChangeAspect aspect)
        {
            // Corner edges are gathered from both ends of every dependent edge; corners shared
            // between edges are listed once.
            CornerEdgeCollection returnList = new CornerEdgeCollection();

            EdgeCollection edges = GetDependEdges(aspect);
            foreach (Edge edge in edges)
            {
                if (!returnList.Contains(edge.Start))
                {
                    returnList.Add(edge.Start);
                }

                if (!returnList.Contains(edge.End))
                {
                    returnList.Add(edge.End);
                }
            }

            return returnList;
        }
    }
}
