/*
 * Wraps edge edits in the current room as framework commands, each built with its arguments and
 * run through Invoke(true). Most methods are thin wrappers, and a few group several steps into one
 * CumulativeCommand. The instance side finds edges whose corners or own geometry fail validation
 * and removes them in one grouped command. Read helpers derive the name, start distance and length
 * of an edge, and mark a value locked when its plane profile has a non-region border.
 * GetEdgeOverlapType decides which side of an edge overlaps from surface types, horizontality and
 * the angles between normals.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Command;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// The instance members implement IEdgeCommander. The other members are static helpers that
    /// need no instance.
    /// </summary>
    public class EdgeCommander2 : IEdgeCommander
    {
        /// <summary>
        /// Holds the collection only while RemoveDamageEdges runs. It is set back to null after
        /// removal, so the instance keeps no reference between calls.
        /// </summary>
        EdgeCollection edgesToRemove;
        /// <summary>
        /// Created eagerly by the static initializer. Because the constructor is private, this is
        /// the only instance, and it is reached through Instance.
        /// </summary>
        readonly static EdgeCommander2 instance = new EdgeCommander2();

        private EdgeCommander2()
        {
        }

        /// <summary>
        /// הקוממנדר של מקטע
        /// </summary>
        public static EdgeCommander2 Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// מקטע נוכחי
        /// </summary>
        public static Edge SelectedEdge
        {
            get
            {
                // Returns null rather than throwing when no room is open. The setter below has no
                // such guard, so it needs a current room.
                if (Get.CurRoom == null)
                    return null;
                return Get.CurRoom.EdgeManager.CurrentEdge;
            }
            set
            {
                Get.CurRoom.EdgeManager.CurrentEdge = value;
            }
        }

        /// <summary>
        /// Source for CreateSelectedEdge; while this is null, that method returns null.
        /// </summary>
        public static EdgeObject LastSelectedEdgeObjectFromDB { get; set; }
        /// <summary>
        /// יוצר מקטע בהתאם לאובייקט מקטע שהוגדר בדאטה בייס
        /// </summary>
        public static Edge CreateSelectedEdge()
        {
            if (LastSelectedEdgeObjectFromDB != null)
            {
                // One standard-wall surface fills all three slots of both corners. The returned
                // edge therefore has no real placement, only the profile built from the stored
                // edge object and a null overlap.
                PlaneSurface leftSurface = new PlaneSurface(SurfaceType.StandardWall);
                EdgeProfile edgeProfile = new EdgeProfile(LastSelectedEdgeObjectFromDB);
                return new Edge(new CornerEdge(leftSurface, leftSurface, leftSurface), new CornerEdge(leftSurface, leftSurface, leftSurface), edgeProfile, null);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// יוצר מקטע ריק ללא אובייקט חפיפה כלל
        /// </summary>
        public static Edge CreateOverlappedEdge(bool emptyOverlap)
        {
            // Both corners share one standard-wall surface and the edge gets no profile. The
            // overlap keeps its default type unless emptyOverlap sets it to Empty.
            PlaneSurface p = new PlaneSurface(SurfaceType.StandardWall);
            CornerEdge s = new CornerEdge(p, p, p);
            CornerEdge e = new CornerEdge(p, p, p);
            EdgeOverlap edgeOverlap = new EdgeOverlap();
            if (emptyOverlap)
                edgeOverlap.Type = EdgeOverlapType.Empty;
            return new Edge(s, e, null, edgeOverlap);
        }

        public static void PlaceEdgeAtPoint(Point2D startPoint, double distance, double length, bool externalClickActive = false)
        {
            // Passes the current view mode and a null fourth argument alongside the caller's
            // distance and length.
            new PickEdgeCommand(startPoint, Get.UIManager.ViewMode,
                distance, null, length, externalClickActive).Invoke(true);
        }

        public static void ApplyEdge(Edge edge, bool externalClickActive = false)
        {
            ToggleEdgeCommand command = new ToggleEdgeCommand(edge, externalClickActive);
            command.Invoke(true);
        }

        public static void ApplyEdges(List<Edge> edges)
        {
            EdgeSelectionCommand command = new EdgeSelectionCommand(edges);
            command.Invoke(true);
        }

        /// <summary>
        /// מוסיף מקטע לאורך ישר נתון על גבי משטח נתון
        /// </summary>
        public static void PlaceEdgeOnLine(Surface surface, Line2D line, EdgeObject edgeObject)
        {
            CreateEdgeCommand command = new CreateEdgeCommand(surface, line, edgeObject);
            command.Invoke(true);
        }

        public static void PlaceEdgeOnLine(Surface surface, Line2D line, bool externalClickActive)
        {
            CreateEdgeCommand command = new CreateEdgeCommand(surface, line, externalClickActive);
            command.Invoke(true);
        }

        public static void RefreshEdges()
        {
            RemoveEdgesCommand command = new RemoveEdgesCommand(true);
            command.Invoke(true);
        }

        public static void ApplyWidth(double value)
        {
            SetEdgeStartDistanceCommand command = new SetEdgeStartDistanceCommand(value);
            command.Invoke(true);
        }

        public static void ApplyEdgeObject(EdgeObject edgeObject)
        {
            SetEdgeObjectCommand command = new SetEdgeObjectCommand(edgeObject);
            command.Invoke(true);
        }

        public static void ClearEdges()
        {
            RemoveEdgeCommand command = new RemoveEdgeCommand();
            command.Invoke(true);
        }

        public static void ResetEdges()
        {
            RemoveSelectedEdgesCommand command = new RemoveSelectedEdgesCommand();
            command.Invoke(true);
        }

        public static void ToggleEdges()
        {
            PreviousEdgeCommand command = new PreviousEdgeCommand();
            command.Invoke(true);
        }

        public static void UpdateEdges()
        {
            NextEdgeCommand command = new NextEdgeCommand();
            command.Invoke(true);
        }

        public static void ApplyOverlap(EdgeOverlapType edgeOverlap, ViewModes viewMode, Point2D switchPoint, double x, double y)
        {
            ChangeEdgeTypeAtPointCommand command = new ChangeEdgeTypeAtPointCommand(viewMode, switchPoint, x, y, edgeOverlap);
            command.Invoke(true);
        }

        public static void PlaceEdgeObjectInRoom(EdgeObject edgeObject, bool destinationSegment)
        {
            // Both steps go into one CumulativeCommand, so setting the destinations and then
            // creating or clearing run as a single command under the PLACE_EDGES_TO_ROOM label.
            CumulativeCommand cumulativeCommand = new CumulativeCommand(CommandsStrings.PLACE_EDGES_TO_ROOM);
            EdgeDestinations edgeDestinationsCommand = new EdgeDestinations(EdgeDestinations.EdgeDestination.All, edgeObject, destinationSegment);
            // A null edge object means clearing. In both branches the destinations step for every
            // target is added before the create or clear step.
            if (edgeObject != null)
            {
                CreateEdgeCommand4 createEdgeCommand = new CreateEdgeCommand4(edgeObject);
                cumulativeCommand.Add(edgeDestinationsCommand);
                cumulativeCommand.Add(createEdgeCommand);
            }
            else
            {
                ClearAllEdgesCommand clearAllEdgesCommand = new ClearAllEdgesCommand();
                cumulativeCommand.Add(edgeDestinationsCommand);
                cumulativeCommand.Add(clearAllEdgesCommand);
            }
            cumulativeCommand.Invoke(true);
        }

        public static void PlaceEdgeObject(EdgeObject edgeObject, bool destinationSegment)
        {
            EdgeDestinations edgeDestinationsCommand = new EdgeDestinations(EdgeDestinations.EdgeDestination.All, edgeObject, destinationSegment);
            edgeDestinationsCommand.Invoke(true);
        }

        public static void PlaceMuralEdge(Mural mural, EdgeObject edgeObject, bool destinationSegment)
        {
            EdgeDestinations command = new EdgeDestinations(mural, edgeObject, destinationSegment);
            command.Invoke(true);
        }

        public static void PlaceApertureEdge(Aperture aperture, EdgeObject edgeObject, bool destinationSegment)
        {
            EdgeDestinations command = new EdgeDestinations(aperture, edgeObject, destinationSegment);
            command.Invoke(true);
        }

        public static void ApplyRoomElement(RoomElement roomElement, bool destinationSegment)
        {
            ToggleCornerVisibilityCommand command = new ToggleCornerVisibilityCommand(roomElement, destinationSegment);
            // Unlike the other wrappers, this one runs through InvokeWithUndo.
            command.InvokeWithUndo(true);
        }

        public static Edge FindEdgeInRoom(Room room, Point2D point, ViewModes viewMode, double x, double y)
        {
            // x selects the regions visible in the view, and y is passed on separately to the
            // search for the edge at the point.
            List<RegionInView> rl = RegionHelpers.GetRegionsInView(viewMode, x);
            return PickEdgeCommand.FindEdgeAt(room, point, rl, y, false);
        }

        private static void RemoveEdgeCollection(EdgeCollection edges)
        {
            // Queues one RemoveEdgeCommand per edge and runs the group once. An empty collection
            // yields a group with no steps.
            CumulativeCommand command = new CumulativeCommand("! Auto remove damage edges");
            foreach (Edge edge in edges)
            {
                Command removeEdgeCommand = new RemoveEdgeCommand(edge)
                {
                    Considerable = false
                };
                command.Add(removeEdgeCommand);
            }
            command.Considerable = false;
            command.Invoke(true);
        }

        #region IEdgeCommander Members

        /// <summary>
        /// A null collection does nothing. Otherwise the edges are removed and the field is cleared
        /// again.
        /// </summary>
        public void RemoveDamageEdges(EdgeCollection edges)
        {
            edgesToRemove = edges;
            if (edgesToRemove != null)
            {
                RemoveEdgeCollection(edgesToRemove);
                edgesToRemove = null;
            }
        }

        /// <summary>
        /// With no current room, or when no damaged edge is found, no command is built.
        /// </summary>
        public void RemoveDamagedEdges()
        {
            if (Get.CurRoom == null)
                return;

            EdgeCollection damagedEdges = GetDamagedEdges(Get.CurRoom);
            if (damagedEdges.Count == 0)
                return;

            RemoveDamageEdges(damagedEdges);
        }

        /// <summary>
        /// Collects edges in two passes: first every edge attached to an invalid corner, then every
        /// remaining edge that is itself invalid. The Contains checks keep each edge once. For
        /// example, an edge that sits on two invalid corners and is also invalid is added only the
        /// first time it is seen.
        /// </summary>
        public EdgeCollection GetDamagedEdges(Room room)
        {
            EdgeCollection edges = new EdgeCollection();
            foreach (CornerEdge cornerEdge in room.EdgeManager.Corners)
            {
                if (!cornerEdge.IsValid())
                {
                    foreach (Edge edge in cornerEdge.Edges)
                    {
                        if (!edges.Contains(edge))
                            edges.Add(edge);
                    }
                }
            }

            foreach (Edge edge in room.EdgeManager.Edges)
            {
                if (edges.Contains(edge))
                    continue;

                if (!edge.IsValid())
                {
                    edges.Add(edge);
                }
            }

            return edges;
        }

        #endregion

        /// <summary>
        /// מחזיר שם מתאים למקטע הנוכחי - בלי מידה בשם
        /// </summary>
        public static string GetCurrentEdgeName()
        {
            // Returns an empty string rather than null when no edge is current.
            Edge curEdge = Get.CurEdge;
            if (curEdge != null)
                return Get.GetObjectName(curEdge);
            return string.Empty;
        }

        /// <summary>
        /// מחזיר מידת המקטע הנוכחי
        /// </summary>
        public static DoubleEx GetCurrentEdgeStartDistance()
        {
            Edge curEdge = Get.CurEdge;
            // NaN signals that no edge is current.
            if (curEdge == null)
                return DoubleEx.NaN;
            // The value counts as locked only when the profile is a plane profile whose edge
            // border is not a region border. Any other profile, or a missing border, gives an
            // unlocked value.
            PlaneEdgeProfile profile = curEdge.Profile as PlaneEdgeProfile;
            EdgeBorder curBorder = profile?.EdgeBorder;
            bool isLocked = curBorder != null && !curBorder.IsRegionBorder;
            return new DoubleEx(curEdge.StartDistance, isLocked);
        }

        /// <summary>
        /// מחזיר מידת המקטע
        /// </summary>
        public static DoubleEx GetEdgeLength(Edge edge)
        {
            if (edge == null)
                return DoubleEx.NaN;
            PlaneEdgeProfile profile = edge.Profile as PlaneEdgeProfile;
            EdgeBorder curBorder = profile?.EdgeBorder;
            bool isLocked = curBorder != null && !curBorder.IsRegionBorder;
            // A stored length within 0.00001 of zero falls back to the straight distance between
            // the start and end locations. For example, corners at (0,0) and (3,4) with Length 0
            // give 5.
            if (Math.Abs(edge.Length - 0) < 0.00001)
                return new DoubleEx(edge.Start.Location.Distance(edge.End.Location), isLocked);
            return new DoubleEx(edge.Length, isLocked);
        }

        public static void ApplyDistance(double value)
        {
            SetEdgeLengthCommand command = new SetEdgeLengthCommand(value);
            command.Invoke(true);
        }

        public static void ApplyMirror(bool newDefaultValues)
        {
            // The single flag is passed for both constructor arguments.
            ChangeCornerEdgeTypeCommand command = new ChangeCornerEdgeTypeCommand(newDefaultValues, newDefaultValues);
            command.Invoke(true);
        }

        /// <summary>
        /// Returns false for a null region or area, and for any separated piece that is not a
        /// straight line. It also returns false when some plane-profile edge already runs from a
        /// line's first point to its second, within 0.1. Direction matters: an edge running from p2
        /// to p1 does not count.
        /// </summary>
        public static bool IsRegionUnobstructed(Region region)
        {
            if (region?.Area == null)
                return false;

            List<Shape> lines = ShapeTools.GetSeparatedShapes(region.Area, true);
            // Only plane-profile edges are checked, because their corners are cast to
            // PlaneCornerEdge below.
            List<Edge> edges = Get.CurRoom.EdgeManager.Edges.FindAll(x => x.Profile is PlaneEdgeProfile);

            foreach (Shape line in lines)
            {
                Line2D l = line as Line2D;
                if (l == null)
                    return false;

                Point2D p1 = l.GetP1();
                Point2D p2 = l.GetP2();

                foreach (Edge edge in edges)
                {
                    PlaneCornerEdge startEdge = (PlaneCornerEdge)edge.Start;
                    PlaneCornerEdge endEdge = (PlaneCornerEdge)edge.End;

                    if (startEdge.LocationOnSurface.Equals(p1, 0.1))
                    {
                        if (endEdge.LocationOnSurface.Equals(p2, 0.1))
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// מחזיר את סוג החפיפה של המקטע לפי המשטח הקיים
        /// </summary>
        public static EdgeOverlapType GetEdgeOverlapType(Edge edge)
        {
            // The checks run in order. A mural, aperture or roof-dormer surface on the left gives
            // Left; the same types on the right give Right. Only after that do horizontal surfaces
            // decide.
            if (edge.Left.Type == SurfaceType.MuralWall || edge.Left.Type == SurfaceType.AgainstAperture || edge.Left.Type == SurfaceType.AgainstRoofDormer)
                return EdgeOverlapType.Left;
            if (edge.Right.Type == SurfaceType.MuralWall || edge.Right.Type == SurfaceType.AgainstAperture || edge.Right.Type == SurfaceType.AgainstRoofDormer)
                return EdgeOverlapType.Right;
            bool leftHorisontal = EdgeTools.IsHorizontalSurface(edge.Left);
            bool rightHorisontal = EdgeTools.IsHorizontalSurface(edge.Right);

            // A horizontal right side is tested first, so when both sides are horizontal the
            // result is Left.
            if (rightHorisontal)
                return EdgeOverlapType.Left;
            if (leftHorisontal)
                return EdgeOverlapType.Right;
            if (!leftHorisontal && !rightHorisontal)
            {
                Surface surfaceToSelect = null;
                Surface leftSurface = edge.Left;
                Surface rightSurface = edge.Right;
                List<Surface> surfaces = new List<Surface>();
                // Looks for the one fully connected face of the left construction. With several,
                // the longest of them is used; with none, the longest face.
                foreach (ConstructionFace constructionFace in leftSurface.Construction.Faces)
                    if (constructionFace.Surface.MainRegion.IsFullConnected())
                        surfaces.Add(constructionFace.Surface);
                // This collection holds the candidate faces for the longest-face search.
                FaceCollection faceCollection = new FaceCollection();
                // A single fully connected face is used directly. With several or none, the
                // longest candidate face wins, and the strict > keeps the first of equal lengths.
                if (surfaces.Count == 1)
                    surfaceToSelect = surfaces[0];
                else
                {
                    if (surfaces.Count == 0)
                        faceCollection.AddRange(leftSurface.Construction.Faces);
                    else
                        foreach (Surface surface in surfaces)
                            faceCollection.Add(surface.Face);

                    double maxSurfaceLength = 0;
                    foreach (ConstructionFace constructionFace in faceCollection)
                    {
                        if (constructionFace.Length > maxSurfaceLength)
                        {
                            surfaceToSelect = constructionFace.Surface;
                            maxSurfaceLength = constructionFace.Length;
                        }
                    }
                }
                // When there is no candidate, or every face has a length of zero or less, no
                // surface is selected and the result is Right.
                if (surfaceToSelect == null)
                    return EdgeOverlapType.Right;
                // Normals are sampled at the surface origin and reduced to their X and Y parts, so
                // only the direction in plan is compared.
                Vector3D leftNormal = leftSurface.GetNormalAt(Point2D.Zero);
                Vector3D rightNormal = rightSurface.GetNormalAt(Point2D.Zero);
                Vector3D selectedNormal = surfaceToSelect.GetNormalAt(Point2D.Zero);
                Vector2D normalVectorTo2d = new Vector2D(selectedNormal.X, selectedNormal.Y);
                Vector2D leftVectorTo2d = new Vector2D(leftNormal.X, leftNormal.Y);
                Vector2D rightVectorTo2d = new Vector2D(rightNormal.X, rightNormal.Y);

                // The angle from GetAngle is converted to degrees and made absolute. A value
                // within 20 degrees of 0 or 180 marks that side as parallel to the selected face;
                // for example, 175 degrees on the left gives Right.
                var angle = System.Math.Abs(normalVectorTo2d.GetAngle(leftVectorTo2d) * 180 / System.Math.PI);
                var angle2 = System.Math.Abs(normalVectorTo2d.GetAngle(rightVectorTo2d) * 180 / System.Math.PI);

                // The left side is tested first, so when both sides are parallel the result is
                // Right. When neither is parallel the result is also Right.
                if (angle <= 200 && angle >= 160 || angle <= 20 && angle >= -20)
                    return EdgeOverlapType.Right;
                if (angle2 <= 200 && angle2 >= 160 || angle2 <= 20 && angle2 >= -20)
                    return EdgeOverlapType.Left;
                return EdgeOverlapType.Right;
            }
            return EdgeOverlapType.Left;
        }

        /// <summary>
        /// Checks owners in a fixed order: a mural on the left side only, then a half aperture,
        /// roof dormer or wall on either side, left before right. The first match becomes current
        /// if it is not already, the view mode is switched, and the method returns. With no match,
        /// nothing happens.
        /// </summary>
        public static void OpenEdgeOwner(Edge edge)
        {
            Mural mural = (edge.Left.Construction as Mural);
            if (mural != null)
            {
                if (Get.CurMural != mural)
                {
                    SanitaryCategoryResolver.SwitchActiveMural(mural);
                }
                // The view change runs even when the mural was already current.
                Get.OperationManager.Execute("void ChangeViewMode(ViewMode)",
                    ViewModes.MuralElevationEdit);
                return;
            }
            HalfAperture halfAperture = (edge.Left.Construction as HalfAperture) ?? (edge.Right.Construction as HalfAperture);
            if (halfAperture != null)
            {
                if (Get.CurAperture != halfAperture.Aperture)
                {
                    ApertureUtilities.SelectAperture(halfAperture.Aperture, false);
                }
                Get.OperationManager.Execute("void ChangeViewMode(ViewMode)",
                    ViewModes.ApertureHalfView);
                return;
            }

            RoofDormer roofDormer = (edge.Left.Construction as RoofDormer) ?? (edge.Right.Construction as RoofDormer);
            if (roofDormer != null)
            {
                if (Get.CurRoofDormer != roofDormer)
                {
                    ApertureUtilities.SelectRoofDormer(roofDormer);
                }
                Get.OperationManager.Execute("void ChangeViewMode(ViewMode)",
                    ViewModes.RoofDormerView);
                return;
            }
            Wall wall = (edge.Left.Construction as Wall) ?? (edge.Right.Construction as Wall);
            if (wall != null)
            {
                if (Get.CurWall != wall)
                {
                    ApertureUtilities.SelectWall(wall);
                }
                Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.WallView);
                return;
            }
        }
    }
}
