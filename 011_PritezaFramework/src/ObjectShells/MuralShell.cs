using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.ExternalManagment.SerializingManager;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace Priteza.Framework.ObjectShells
{
    /// <summary>
    /// Shell of Mural class.
    /// </summary>
    public class MuralShell : ObjectShell
    {
        public MuralShell(Mural mural)
        {
            Mural = mural;
        }

        public Mural Mural { get; }

        /// <summary>
        ///  Sync the shell to the datamodel of the object using the given change aspect as a hint.
        /// </summary>
        /// <param name="aspect">E.g. Translated, Resized, Data...</param>
        public override void Update(ChangeAspect aspect)
        {
            // Rotate and Translate only invalidate the cached location; a full Update runs for
            // these aspects only on corner and roof-corner murals, whose geometry depends on their
            // position.
            switch (aspect)
            {
                case ChangeAspect.Rotate:
                case ChangeAspect.Translate:
                    // A window sill copies its rotation and position from its connector, so that
                    // moving the connector carries the sill along before the location is
                    // invalidated.
                    if (Mural is WindowSillMural)
                    {
                        double angle = Mural.Connector.RotationZ;
                        Geom3D.Point3D center = Mural.Connector.Location;
                        Mural.Angle = angle;
                        Mural.Location = center;
                    }
                    Mural.InvalidateLocation();

                    if (Mural is CornerMural || Mural is RoofCornerMural)
                    {
                        Mural.Update();
                    }
                    break;
                case ChangeAspect.Resize:
                    Mural.InvalidateLocation();
                    Mural.Update();
                    break;
                case ChangeAspect.Create:
                    Mural.InvalidateLocation();
                    Mural.Update();
                    break;
                // On removal the mural is only detached from neighbouring surfaces; no geometry is
                // recomputed for an object that is leaving the model.
                case ChangeAspect.Remove:
                    Mural.DisconectSurfaces();
                    break;
                case ChangeAspect.Select:
                    break;
                // Any aspect not listed falls back to a full invalidate-and-update, so a newly
                // added aspect is handled conservatively.
                default:
                    Mural.InvalidateLocation();
                    Mural.Update();
                    break;
            }

            // Runs for every aspect, including Select and Remove, so the distances of child
            // apertures stay in step with the mural.
            ConstructionShell.UpdateChildAperturesDistances(Mural, aspect);

            // This relies on the enum order: aspects declared after Select are real changes, while
            // Select and those before it leave view dimensions alone.
            if (aspect > ChangeAspect.Select)
            {
                DraftElementManager.ResetViewDimensions(WorkModeCategory.Room);
            }

            // Cleared after every update so the dimensions are built again on the next request
            // instead of showing stale values.
            Mural.Dimensions = null;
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
            // Select and the aspects declared before it change nothing in the model, so nobody
            // needs to be notified.
            if (a <= ChangeAspect.Select)
            {
                return new ChangedObjectList();
            }

            ChangedObjectList uc = ConstructionShell.GetSimilarObjectsCore(Mural, GetSimilarRoomsCore(a), a);

            // Add objects connected to the faces.
            foreach (ConstructionFace face in Mural.AllFaces)
            {
                // Room objects attached to a face region are queued one priority step after this
                // mural, so they update once the mural geometry is settled.
                foreach (RoomObjectConnectionRegion connection in face.Surface.MainRegion.Connections.OfType<RoomObjectConnectionRegion>())
                {
                    uc.AddSimilar(new ChangedObject(
                        null, connection.RoomObject, a, GetUpdatePriority() + 1));
                }
            }

            // Skipped when the mural itself belongs to a shower drain group, since that group is
            // then reached through the mural's own group.
            if (Mural.Group == null || !(Mural.Group is ShowerDrainGroup))
            {
                // Let's update shower drain groups on creation of new mural.
                foreach (RoomObject obj in (Mural.Room ?? Get.CurRoom).RoomObjects)
                {
                    if ((obj.Group != null) && (obj.Connector != null) && (obj.Connector.Parent == Mural) &&
                        (obj.Group is ShowerDrainGroup))
                    {
                        ShowerDrainGroup sdg = (ShowerDrainGroup)obj.Group;
                        // Only the group whose cut object is this room object is queued, so a
                        // group is not refreshed through its other members.
                        if ((sdg != null) && (sdg.CutObject == obj))
                        {
                            uc.Add(sdg, a);
                        }
                    }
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
            if (Mural.Room != null)
            {
                list.Add(Mural.Room);
            }
            else if (a == ChangeAspect.Remove && Get.CurRoom != null)
            {
                // Remove case
                list.Add(Get.CurRoom);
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
            // An explicit name takes precedence; after that the group name, and after that a label
            // by mural type.
            if (!string.IsNullOrEmpty(Mural.Name))
            {
                return Mural.Name;
            }

            string name;
            GroupObject grObj = Mural.Group;
            if (grObj != null)
            {
                if (grObj.Details != null && !string.IsNullOrEmpty(grObj.Details.Name))
                {
                    // Example: a group with details name "Shower" and ID 7 around mural 12 gives
                    // "Shower 7/ 12".
                    name = grObj.Details.Name + " " + grObj.ID + "/";
                }
                else
                {
                    name = FrameworkStrings.GROUP_OBJECT + " " + grObj.ID + "/";
                }
            }
            else
            {
                // Type checks run in order, so a subclass has to be tested before any base type it
                // derives from.
                if (Mural is PipeShaftMural)
                {
                    name = FrameworkStrings.PIPE_SHAFT;
                }
                else if (Mural is StandardMural)
                {
                    name = FrameworkStrings.BLOCK_MURAL;
                }
                else if (Mural is ColumnMural)
                {
                    name = FrameworkStrings.COLUMN_MURAL;
                }
                else if (Mural is WindowSillMural)
                {
                    name = FrameworkStrings.WINDOW_SILL;
                }
                else if (Mural is FreeMural)
                {
                    name = FrameworkStrings.FREE_MURAL;
                }
                else if (Mural is VerticalFreeMural)
                {
                    name = FrameworkStrings.FREE_MURAL;
                }
                else if (Mural is CornerMural)
                {
                    name = FrameworkStrings.CORNER_MURAL;
                }
                else if (Mural is RoofCornerMural)
                {
                    name = FrameworkStrings.ROOF_CORNER_MURAL;
                }
                else if (Mural is FreeOutlinedMural)
                {
                    name = FrameworkStrings.FREE_DIVIDER;
                }
                else
                {
                    name = FrameworkStrings.MURAL;
                }
            }

            return name + " " + Mural.ID;
        }

        /// <summary>
        /// Get a human readble short name of the object in this dependency network
        /// </summary>
        /// <returns>Human readable name, capitalized</returns>
        public override string GetShortName()
        {
            // Grouped murals keep the full name so the group prefix remains visible.
            if (Mural.Group != null)
            {
                return GetName();
            }

            if (!string.IsNullOrEmpty(Mural.Name))
            {
                return Mural.Name;
            }

            return FrameworkStrings.MURAL + " " + Mural.ID;
        }

        /// <summary>
        /// Access the document containing the object
        /// </summary>
        public override Priteza.Datamodel.Document.Document Document => Mural.Document;

        /// <summary>
        /// Get all edge connected to the object
        /// </summary>
        /// <param name="aspect"></param>
        /// <returns></returns>
        public override EdgeCollection GetDependEdges(ChangeAspect aspect)
        {
            RoomCollection rooms = GetSimilarRoomsCore(aspect);
            return ConstructionShell.GetDependEdges(Mural, rooms, aspect);
        }

        #endregion

        #region Drain

        /// <summary>
        /// Gathers the mural's own edges and those of its apertures, each edge once, as seen for
        /// removal.
        /// </summary>
        private EdgeCollection GetDependEdgesForDrain()
        {
            EdgeCollection result = new EdgeCollection();

            // Add edges connected through regions of faces.
            foreach (Edge edge in GetDependEdges(ChangeAspect.Remove))
            {
                if (!result.Contains(edge))
                {
                    result.Add(edge);
                }
            }

            // Add edges of apertures
            foreach (Aperture ap in Mural.Apertures)
            {
                ApertureShell ok = new ApertureShell(ap);
                foreach (Edge edge in ok.GetDependEdges(ChangeAspect.Remove))
                {
                    if (!result.Contains(edge))
                    {
                        result.Add(edge);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The restore data comes back through the out parameters so the caller can reconnect the
        /// edges afterwards.
        /// </summary>
        public void DisconnectEdges(out List<EdgeRestoreData> edgesRestoreData,
            out List<CornerEdgeRestoreData> cornerEdgesRestoreData)
        {
            ConstructionShell.DisconnectEdges(GetDependEdgesForDrain(), out edgesRestoreData,
                out cornerEdgesRestoreData);
        }

        #endregion
    }
}
