using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Document;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace Priteza.Framework.ObjectShells
{
    /// <summary>
    /// Shell of Roof Dormer class.
    /// </summary>
    public class RoofDormerShell : ObjectShell
    {
        public RoofDormerShell(RoofDormer roofDormer)
        {
            if (roofDormer == null)
            {
                throw new System.ArgumentNullException("roofDormer");
            }

            RoofDormer = roofDormer;
        }

        public RoofDormer RoofDormer { get; }

        /// <summary>
        ///  Sync the shell to the datamodel of the object using the given change aspect as a hint.
        /// </summary>
        /// <param name="aspect">E.g. Translated, Resized, Data...</param>
        public override void Update(ChangeAspect aspect)
        {
            // On removal the dormer is only detached from its surfaces; every other aspect
            // invalidates its location and updates it fully.
            if (aspect == ChangeAspect.Remove)
            {
                RoofDormer.DisconectSurfaces();
            }
            else
            {
                RoofDormer.InvalidateLocation();
                RoofDormer.Update();
            }

            ConstructionShell.UpdateChildAperturesDistances(RoofDormer, aspect);
            // Connections are refreshed after the geometry update so they are built from the new
            // faces.
            UpdateConnections(RoofDormer);
            if (aspect > ChangeAspect.Select)
            {
                // The reset is level-wide because a dormer belongs to the roof rather than to a
                // single room's view.
                DraftElementManager.ResetViewDimensions(WorkModeCategory.Level);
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
            ChangedObjectList uc =
                ConstructionShell.GetSimilarObjectsCore(RoofDormer,
                    GetSimilarRoomsCore(a), a);

            if (RoofDormer.Room != null)
            {
                // A dormer cuts into the room's ceiling, so the ceiling is queued for a resize.
                uc.Add(RoofDormer.Room.Ceil, ChangeAspect.Resize);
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
            if (RoofDormer.Room != null)
            {
                list.Add(RoofDormer.Room);
            }
            return list;
        }

        /// <summary>
        /// Get the priority in which the Update of the underlaying datamodel object is called.
        /// </summary>
        /// <returns>Priority of the update request.</returns>
        public override int GetUpdatePriority()
        {
            return 3;
        }

        /// <summary>
        /// Get a human readble name of the object in this dependency network
        /// </summary>
        /// <returns>Human readable name, capitalized</returns>
        public override string GetName()
        {
            return FrameworkStrings.ROOF_DORMER + " " + RoofDormer.ID;
        }

        /// <summary>
        /// Get a human readble short name of the object in this dependency network
        /// </summary>
        /// <returns>Human readable name, capitalized</returns>
        public override string GetShortName()
        {
            return FrameworkStrings.DORMER + " " + RoofDormer.ID;
        }

        /// <summary>
        /// Access the document containing the object
        /// </summary>
        public override Priteza.Datamodel.Document.Document Document => RoofDormer.Document;

        /// <summary>
        /// Get all edge connected to the object
        /// </summary>
        /// <param name="aspect"></param>
        /// <returns></returns>
        public override EdgeCollection GetDependEdges(ChangeAspect aspect)
        {
            RoomCollection rooms = GetSimilarRoomsCore(aspect);
            return ConstructionShell.GetDependEdges(RoofDormer, rooms, aspect);
        }

        #endregion

        private static void UpdateConnections(RoofDormer roofDormer)
        {
            // The dormer's bottom face and, when present, the top face of the bevel it sits on are
            // the surfaces whose connections change.
            List<Surface> updateSurfaces = new List<Surface> { roofDormer.OuterPart.BottomFace.Surface };
            if (roofDormer.RoofBevel != null)
            {
                updateSurfaces.Add(roofDormer.RoofBevel.TopFace.Surface);
            }
            DataModelUpdator.UpdateAllConnectionsInCollection(updateSurfaces);
        }

        public static string TranslateRoofDormerName(RoofDormerTypes type)
        {
            switch (type)
            {
                case RoofDormerTypes.Rectangular:
                    return FrameworkStrings.RECTANGULAR_DORMER;
                case RoofDormerTypes.Triangular:
                    return FrameworkStrings.TRIANGULAR_DORMER;
                case RoofDormerTypes.Span:
                    return FrameworkStrings.SPAN_DORMER;
                case RoofDormerTypes.Hipped:
                    return FrameworkStrings.HIPPED_DORMER;
                case RoofDormerTypes.Gable:
                    return FrameworkStrings.GABLE;
                case RoofDormerTypes.TopRounded:
                    return FrameworkStrings.TOPROUNDED_DORMER;
                case RoofDormerTypes.RoofDelimiter:
                    return FrameworkStrings.ROOF_DELIMITER;
                default:
                    // Types without a translated label fall back to the enum member name.
                    return type.ToString();
            }
        }
    }
}
