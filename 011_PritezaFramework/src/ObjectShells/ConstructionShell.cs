/*
 * Works out which objects depend on a wrapped Construction, so that the dependency update
 * mechanism can update them after the construction changes. GetSimilarObjectsCore builds one
 * ChangedObjectList from connected elements, apertures, matching window sill murals, dependent
 * roof dormer apertures, edges and corner edges, each tagged with the change aspect it should
 * receive. A window sill is found by a geometric search of the room's murals, and only for windows
 * that pass IsEnabledCreateWindowSill. Edges are found by scanning every room's edges for surfaces
 * that belong to the construction or to its apertures, and corner edges are the ends of those
 * edges. DisconnectEdges records restore data before it disconnects anything, and RestoreEdges
 * replays that data later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.ExternalManagment.SerializingManager;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Util;

namespace Priteza.Framework.ObjectShells
{
    public class ConstructionShell : ObjectShell
    {
        /// <summary>
        /// Construction wrapped by an instance; set only by the internal constructor.
        /// </summary>
        private Construction _constructionObject;

        /// <summary>
        /// Leaves the wrapped construction unset, so instance members that read it get null.
        /// </summary>
        protected ConstructionShell() { }

        internal ConstructionShell(Construction a)
        {
            _constructionObject = a;
        }

        /// <summary>
        /// Read-only access to the wrapped construction, used by Update and GetName.
        /// </summary>
        private Construction _construction
        {
            get { return _constructionObject; }
        }

        /// <summary>
        /// Creates and returns the dependency map, required for dependency update mechanism 
        /// for the given construction and the room container.
        /// </summary>
        /// <param name="construction">The construction.</param>
        /// <param name="roomCollection">The room container.</param>
        /// <param name="aspect">Undo status.</param>
        /// <returns>The created dependency map.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if there is no provided construction.</exception>
        internal static ChangedObjectList GetSimilarObjectsCore(Construction construction, RoomCollection roomCollection, ChangeAspect aspect)
        {
            if (construction == null)
            {
                throw new ArgumentNullException("construction");
            }
            
            ChangedObjectList dependencyMap = new ChangedObjectList();

            // Connected elements get Translate when the construction is resized, while apertures
            // and edges keep the original aspect. For example, with Resize a connected element is
            // added with Translate but each aperture is added with Resize.
            ChangeAspect underopAspect = aspect;
            if(aspect == ChangeAspect.Resize)
            {
                underopAspect = ChangeAspect.Translate;
            }

            
            // The check compares the exact runtime type, so instances of types derived from
            // Construction are still added and only plain Construction instances are skipped.
            foreach (RoomElement element in ConnectorUtil.GetConnectedElements(construction))
            {
                if (element.GetType() != typeof(Construction))
                    dependencyMap.Add(element, underopAspect);
            }

            // For a roof dormer, an aperture is added only when it has no other aperturable master
            // region. For any other construction, every aperture is added.
            RoofDormer rd = construction as RoofDormer;
            foreach (Aperture aperture in construction.Apertures)
            {
                if (rd == null || (!rd.HasOtherAperturableMasterRegions(aperture)))
                {
                    dependencyMap.Add(aperture, aspect);

                    // A matching window sill is always added with Rotate, whatever aspect the
                    // aperture received.
                    WindowSillMural windowSill = GetDependentWidowSill(aperture);
                    if (windowSill != null)
                    {
                        dependencyMap.Add(windowSill, ChangeAspect.Rotate);
                    }
                }
            }

            // A wall with an available roof bevel also passes its aspect on to the roof dormer
            // apertures that depend on it.
            Wall wall = construction as Wall;
            if (wall != null && wall.RoofBevel.IsAvailable)
            {
                foreach (Aperture rdc in wall.GetDependentRoofDormerApertures())
                {
                    dependencyMap.Add(rdc, aspect);
                }
            }

            foreach (Edge edge in GetDependEdges(construction, roomCollection, aspect))
            {
                dependencyMap.Add(edge, aspect);
            }

            // GetDependCornerEdges runs the same room scan as GetDependEdges again. With Create,
            // both calls return empty collections.
            foreach (CornerEdge cornerEdge in GetDependCornerEdges(construction, roomCollection, aspect))
            {
                dependencyMap.Add(cornerEdge, aspect);
            }

            return dependencyMap;
        }

        /// <summary>
        /// Returns the dependent window sill mural, if any; otherwise <code>null</code>.
        /// </summary>
        /// <param name="window">The window aperture.</param>
        /// <returns>The dependent window sill mural, if any; otherwise <code>null</code>.</returns>
        public static WindowSillMural GetDependentWidowSill(Aperture window)
        {
            if (window == null)
            {
                return null;
            }

            // The room is taken from the back face first and from the front face only when the
            // back face or its room is null.
            Room room = window.BackAperturableFace?.Room ?? window.FrontAperturableFace?.Room;
            if (room == null)
            {
                return null;
            }

            // Windows that cannot get an automatic sill are never matched to an existing one.
            if (!IsEnabledCreateWindowSill(window))
            {
                return null;
            }

            // Target height for the top of the sill: the global Z of the window base plus its
            // mounting height.
            double matchWindowSillMountingHeight = window.BasePlane.BasePoint.Z + window.MountingHeight;
            // Horizontal direction along the window, taken from the X and Y parts of the base
            // plane's OrtX.
            Geom2D.Vector2D direction = new Geom2D.Vector2D(window.BasePlane.OrtX.X, window.BasePlane.OrtX.Y);
            Geom2D.Shapes.Line2D line = new Geom2D.Shapes.Line2D(window.BasePlane.BasePoint.ToPointXY(), direction);
            // Midpoint of the window along its line. For example, Distance 100 and Width 800 put
            // the centre 500 units from the base point along the direction.
            Geom2D.Point2D center = window.BasePlane.BasePoint.ToPointXY() + (window.Distance + window.Width / 2) * direction;
            foreach (Mural mural in room.Murals)
            {
                // A mural's top (its global mounting height plus its height) must lie within 50
                // units of the target height.
                if (Math.Abs(matchWindowSillMountingHeight - mural.GlobalMountingHeight - mural.Height) > 50)
                {
                    continue;
                }

                if (mural is WindowSillMural == false)
                {
                    continue;
                }

                Geom2D.Point2D location = mural.GlobalConnector.Location.ToPointXY();
                // The mural's connector must lie no farther from the window line than the window
                // depth plus the frame thickness.
                if (line.GetProjection(location).Distance(location) > window.Depth + window.FrameThickness)
                {
                    continue;
                }

                // The mural's local point (Width / 2, 0) is moved to global coordinates and then
                // projected onto the window line.
                Geom2D.Point2D matchWindowSillProjection = mural.GetMatrix2D().Transform(new Geom2D.Point2D(mural.Width / 2, 0));
                matchWindowSillProjection = line.GetProjection(matchWindowSillProjection);

                // That projection must lie within half the window width of the window centre. The
                // first mural that passes every test is returned.
                if (Math.Abs(center.Distance(matchWindowSillProjection)) > window.Width / 2)
                {
                    continue;
                }

                return (WindowSillMural)mural;
            }

            return null;
        }

        /// <summary>
        /// Returns a value indicating whether it is possible to automatically create window sill for target window.
        /// </summary>
        /// <param name="window">A window aperture.</param>
        /// <returns><code>true</code> if it is possible to automatically create window sill; otherwise, <code>false</code>.</returns>
        public static bool IsEnabledCreateWindowSill(Aperture window)
        {
            if (window == null)
            {
                return false;
            }

            if (window.Type == ApertureTypes.Hollow)
            {
                return false;
            }

            // The plane's OrtY must equal global Z within a tolerance of 0.01, so only windows
            // whose plane has a vertical up axis qualify.
            if (window.BasePlane == null || !window.BasePlane.OrtY.Equals(Geom3D.Vector3D.OrtZ, 0.01))
            {
                return false;
            }

            if (!ApertureTypeHelper.IsWindow(window.Type))
            {
                return false;
            }

            // Windows owned by a roof bevel or a roof dormer are excluded.
            if (window.Owner != null)
            {
                if (window.Owner is RoofBevel ||
                    window.Owner is RoofDormer)
                {
                    return false;
                }
            }

            // Both aperturable faces must have planar surfaces. A missing face or a non-planar
            // surface gives false.
            PlaneSurface backAperturableSurface = window.BackAperturableFace?.Surface as PlaneSurface ?? null;
            PlaneSurface frontAperturableSurface = window.FrontAperturableFace?.Surface as PlaneSurface ?? null;
            if (backAperturableSurface == null || frontAperturableSurface == null)
            {
                return false;
            }

            // Corner apertures are excluded even when every earlier check passes.
            if (window.IsCornerAperture())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the construction depending on the given change aspect
        /// </summary>
        /// <param name="construction"></param>
        /// <param name="aspect"></param>
        internal static void UpdateConstruction(Construction construction, ChangeAspect aspect)
        {
            if (construction == null)
            {
                throw new ArgumentNullException("construction");
            }

            // Only Translate and Rotate invalidate the cached main-region area of each face. Other
            // aspects leave the construction untouched.
            if (aspect == ChangeAspect.Translate || aspect == ChangeAspect.Rotate)
            {
                foreach (ConstructionFace face in construction.AllFaces)
                {
                    face.Surface.MainRegion.InvalidateArea();
                }
            }
        }

        /// <summary>
        /// Sets the stored distance of each aperture of the construction from the left edge of its
        /// shape, so the distance follows the shape after the construction changed.
        /// </summary>
        internal static void UpdateChildAperturesDistances(Construction construction, ChangeAspect aspect)
        {
            if (construction == null)
            {
                throw new ArgumentNullException("construction");
            }

            // Each aperture's distance becomes the minimum X of its shape bounds. For example,
            // bounds from 120 to 920 give a distance of 120. Apertures without a shape keep their
            // current distance.
            foreach (Aperture aperture in construction.Apertures)
            {
                if (aperture.Shape != null)
                {
                    aperture._SetDistance(aperture.Shape.GetBounds().MinX);
                }
            }
        }

        public override void Update(ChangeAspect aspect)
        {
            // Delegates to the static update using the wrapped construction.
            UpdateConstruction(_construction, aspect);
        }

        internal override ChangedObjectList GetSimilarObjects(ChangeAspect aspect)
        {
            // Returns null, not an empty list.
            return null;
        }

        internal override RoomCollection GetSimilarRoomsCore(ChangeAspect aspect)
        {
            return null;
        }

        public override int GetUpdatePriority()
        {
            return 3;
        }

        public override string GetName()
        {
            // Name is "_Construction " followed by the wrapped construction's InternalID. It
            // throws if no construction is wrapped.
            return "_Construction " + _construction.InternalID;
        }

        public override Priteza.Datamodel.Document.Document Document
        {
            get { return null; }
        }

        /// <summary>
        /// Returns a list of dependend edges.
        /// </summary>
        /// <param name="construction">The construction.</param>
        /// <param name="roomCollection">The room container.</param>
        /// <param name="aspect">The change aspect.</param>
        /// <returns>A list of dependend edges.</returns>
        internal static EdgeCollection GetDependEdges(Construction construction, RoomCollection roomCollection, ChangeAspect aspect)
        {
            EdgeCollection edges = new EdgeCollection();
            // On Create an empty collection is returned, and GetDependCornerEdges then returns
            // empty too.
            if (aspect == ChangeAspect.Create)
            {
                return edges; // nothing to update on creation of construction
            }

            // Scans every edge of every room in the given collection, so the cost grows with the
            // total number of edges.
            foreach (Room room in roomCollection)
            {
                foreach (Edge edge in room.EdgeManager.Edges)
                {
                    foreach (Surface surface in edge.GetAssociatedSurfaces())
                    {
                        if (surface != null && surface.Face != null && surface.Face.Construction != null)
                        {
                            Construction ca = surface.Face.Construction;
                            HalfAperture ha = ca as HalfAperture;
                            // An edge matches when one of its surfaces belongs to this
                            // construction, or to a half aperture whose aperture belongs to this
                            // construction.
                            if (ca == construction || (ha != null && construction.Apertures.Contains(ha.Aperture)))
                            {
                                // An edge with several matching surfaces is reached more than
                                // once, so it is added only the first time.
                                if (!edges.Contains(edge))
                                {
                                    edges.Add(edge);
                                }
                            }
                        }
                    }
                }
            }

            return edges;
        }

        /// <summary>
        /// Returns a list of dependend corner edges.
        /// </summary>
        /// <param name="construction">The construction.</param>
        /// <param name="roomCollection">The room container.</param>
        /// <param name="aspect">The change aspect.</param>
        /// <returns>A list of dependend corner edges.</returns>
        internal static CornerEdgeCollection GetDependCornerEdges(Construction construction, RoomCollection roomCollection, ChangeAspect aspect)
        {
            // Collects the start and end corner edges of every dependent edge. A corner shared by
            // two edges appears only once.
            CornerEdgeCollection cornerEdges = new CornerEdgeCollection();
            foreach (Edge edge in GetDependEdges(construction, roomCollection, aspect))
            {
                if (!cornerEdges.Contains(edge.Start))
                {
                    cornerEdges.Add(edge.Start);
                }
                if (!cornerEdges.Contains(edge.End))
                {
                    cornerEdges.Add(edge.End);
                }
            }

            return cornerEdges;
        }

        /// <summary>
        /// Returns a list of all connected corner edges to the list of edges.
        /// </summary>
        /// <param name="edges">The edges to get the corner edges from.</param>
        private static CornerEdgeCollection GetAllConnectedCornerEdges(EdgeCollection edges)
        {
            // A null collection raises NullReferenceException, not ArgumentNullException.
            if (edges == null)
            {
                throw new NullReferenceException("edges");
            }

            CornerEdgeCollection cornerEdges = new CornerEdgeCollection();
            foreach (Edge edge in edges)
            {
                if (!cornerEdges.Contains(edge.Start))
                {
                    cornerEdges.Add(edge.Start);
                }
                if (!cornerEdges.Contains(edge.End))
                {
                    cornerEdges.Add(edge.End);
                }
            }

            return cornerEdges;
        }

        public static void DisconnectEdges(EdgeCollection edges,
            out List<EdgeRestoreData> edgesRestoreData, out List<CornerEdgeRestoreData> cornerEdgesRestoreData)
        {
            // Corner edges are gathered before any edge is disconnected, while the edges still
            // refer to them.
            CornerEdgeCollection cornerEdges = GetAllConnectedCornerEdges(edges);

            // Each edge is recorded with its current start and end so the connection can be
            // rebuilt.
            edgesRestoreData = edges.Cast<Edge>().Select(a => new EdgeRestoreData(a, a.Start, a.End)).ToList();
            // Only corner edges with all three surfaces set get restore data. The others are still
            // disconnected below but are not recorded.
            cornerEdgesRestoreData = cornerEdges.Cast<CornerEdge>().Where(a => a.Surface1 != null &&
                                                                               a.Surface2 != null &&
                                                                               a.Surface3 != null).
                                                                    Select(a => new CornerEdgeRestoreData(a, 
                                                                           a.Surface1, a.Surface2, a.Surface3, a.Edges)).ToList();
            // Disconnecting happens only after both snapshots are taken, edges first and corner
            // edges second.
            foreach (Edge edge in edges)
            {
                edge.Disconnect();
            }
            foreach (CornerEdge cornerEdge in cornerEdges)
            {
                cornerEdge.Disconnect();
            }
        }

        public static void RestoreEdges(List<EdgeRestoreData> edgesRestoreData, List<CornerEdgeRestoreData> cornerEdgesRestoreData)
        {
            // Restore edges and it connectors
            foreach (CornerEdgeRestoreData data in cornerEdgesRestoreData)
            {
                data.RestoreEdge();
            }

            // Edges are restored after the corner edges, the reverse of the order in which
            // DisconnectEdges disconnected them.
            foreach (EdgeRestoreData data in edgesRestoreData)
            {
                data.RestoreEdge();
            }
        }

        public override EdgeCollection GetDependEdges(ChangeAspect aspect)
        {
            // Unlike the static overload, this override does not scan any rooms and always returns
            // a new, empty collection.
            return new EdgeCollection();
        }
    }
}
