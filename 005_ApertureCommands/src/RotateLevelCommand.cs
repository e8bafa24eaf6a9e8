/*
 * Rotates a level and every document item tied to it by Angle degrees about one pivot. Walls are
 * turned first, then the ceilings' cap surfaces are refreshed. Per-room items follow: murals,
 * objects, groups, apertures and floor patterns. Document-wide items come last, through a single
 * affine rotation: free lights, the sun, section segments, draft elements and viewpoints. Angle is
 * held in degrees and converted to radians wherever geometry is rotated, and each changed item is
 * flagged to ChangeManager so dependants recompute.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Math = System.Math;

namespace ApertureCommands
{
    /// <summary>
    /// Rotates a whole level by Angle degrees about the centre of its bounding rectangle; the undo
    /// is the same rotation with the angle negated, about the same centre.
    /// </summary>
    public class RotateLevelCommand : RotateLevelCommand2
    {
        /// <summary>
        /// The current level's bounds, taken before any rotation. Label and symbol tests rely on
        /// it, so it must be set before ModifyMeasuresAndOutputs runs.
        /// </summary>
        private Rectangle2D levelBoundsBeforeRotation;

        public RotateLevelCommand(string description, double angle) : base(description, angle)
        {
        }

        /// <summary>
        /// Used only for the undo, so it can pass the pivot explicitly instead of one derived from
        /// the already rotated level.
        /// </summary>
        private RotateLevelCommand(string description, double angle, Point2D center) : base(description, angle, center)
        {
        }

        public override Command BuildCommand(Level level)
        {
            // With no walls there is nothing to rotate about, and no undo is created.
            if (level.Walls.Count == 0)
            {
                return Command.DoNothing;
            }

            Point2D invertPoint = GetRotationCenter(level);

            // Read from the document's current level, not from the level argument, before
            // RotateLevelAround changes it.
            levelBoundsBeforeRotation = level.Document.CurrentLevel.BoundingRectangle;

            RotateLevelAround(level, invertPoint);

            foreach (Room room in level.Rooms)
            {
                // Cap surfaces are refreshed right after the walls move, before room contents are
                // placed.
                room.Ceil.UpdateCapSurfaces(true);
            }

            ModifyRoomElements(level, invertPoint);
            ModifyApertures(level, invertPoint);
            ModifySlabs(level, invertPoint);

            // Degrees to radians: Angle 90 gives π/2, turning about (invertPoint.X,
            // invertPoint.Y).
            AffineTransform at = AffineTransform.GetRotateInstance(Angle * Math.PI / 180, invertPoint.X, invertPoint.Y);

            Document doc = level.Document;

            ModifyFreeLights(doc, at);
            ModifyOutputElements(doc, at);
            ModifyMeasuresAndOutputs(doc, at);
            ModifyViewpoints(doc, at);

            // The undo turns back about the same centre: the bounding centre moves with the walls.
            return new RotateLevelCommand(Description, -Angle, invertPoint);
        }

        /// <summary>
        /// Murals and room objects share ModifyRoomElement. Group objects take one of two paths
        /// depending on their type.
        /// </summary>
        private void ModifyRoomElements(Level level, Point2D invertPoint)
        {
            double angleRad = Angle * Math.PI / 180;

            foreach (Room room in level.Rooms)
            {
                foreach (Mural mural in room.Murals)
                {
                    ModifyRoomElement(mural, invertPoint, angleRad);
                }

                foreach (RoomObject ro in room.RoomObjects)
                {
                    ModifyRoomElement(ro, invertPoint, angleRad);
                }

                foreach (GroupObject go in room.GroupObjects)
                {
                    // Shower drain groups are moved and turned by hand, like other room elements,
                    // but refreshed with Invalidate instead of ChangeManager.
                    if (go is ShowerDrainGroup)
                    {
                        Vector2D v = new Vector2D(invertPoint, go.GlobalConnector.Location.ToPointXY());

                        v = v.Rotate(angleRad);
                        go.GlobalConnector.Location = new Point3D(invertPoint + v, go.GlobalConnector.Location.Z);

                        go.GlobalConnector.RotationZ = AddAngleDegrees(go.GlobalConnector.RotationZ);

                        go.Invalidate();
                    }
                    else
                    {
                        // Other groups are not moved here; they are re-placed by
                        // SetupLocation(false).
                        go.SetupLocation(false);
                    }
                }
            }
        }

        /// <summary>
        /// Adds Angle in degrees and wraps with C# %, which keeps the dividend's sign. So 350 + 20
        /// gives 10, while −350 − 20 gives −10, not 350.
        /// </summary>
        private double AddAngleDegrees(double angle)
        {
            angle += Angle;
            return angle % 360;
        }

        /// <summary>
        /// Same as AddAngleDegrees but in radians, wrapped by 2π. Tile grids, viewpoint pans and
        /// the camera pan use it.
        /// </summary>
        private double AddAngleRadians(double angle)
        {
            angle += Angle * Math.PI / 180;
            return angle % (2 * Math.PI);
        }

        /// <summary>
        /// Turns the pivot-to-location vector in the XY plane and keeps Z. With pivot (0,0),
        /// location (10,0,h) and Angle 90, the result is (0,10,h) and RotationZ goes from 0 to 90.
        /// </summary>
        private void ModifyRoomElement(RoomElement element, Point2D pivot, double angleRad)
        {
            Vector2D v = new Vector2D(pivot, element.GlobalConnector.Location.ToPointXY());

            v = v.Rotate(angleRad);
            element.GlobalConnector.Location = new Point3D(pivot + v, element.GlobalConnector.Location.Z);

            element.GlobalConnector.RotationZ = AddAngleDegrees(element.GlobalConnector.RotationZ);

            ChangeManager.Invalidate(element, ChangeAspect.Placement);
        }

        private void ModifyApertures(Level level, Point2D invertPoint)
        {
            double angleRad = Angle * Math.PI / 180;

            foreach (Room room in level.Rooms)
            {
                foreach (Aperture a in room.Floor.Apertures)
                {
                    // Uses the back half when its face is this room's floor face, else the front
                    // half. A null half is skipped.
                    HalfAperture half = a.BackAperturableFace == room.Floor.Face ? a.BackHalf : a.FrontHalf;

                    if (half != null)
                    {
                        ModifyAperture(half, angleRad, invertPoint);
                    }
                }

                // Ceiling apertures are rotated by their centre only; width and height are not
                // changed.
                foreach (Aperture a in room.Ceil.Apertures)
                {
                    AffineTransform at = AffineTransform.GetRotateInstance(angleRad, invertPoint.X, invertPoint.Y);

                    // Centre in the aperture's own coordinates: distance 3, width 2, mounting
                    // height 4 and height 1 give (4, 4.5).
                    Point2D p = new Point2D(a.Distance + a.Width / 2, a.MountingHeight + a.Height / 2);
                    Vector2D v = new Vector2D(invertPoint, p);
                    v = v.Rotate(angleRad);

                    Point2D p1 = invertPoint + v;
                    // The rotated centre is turned back into a corner by subtracting half the
                    // unchanged size.
                    a.Distance = p1.X - a.Width / 2;
                    a.MountingHeight = p1.Y - a.Height / 2;

                    ChangeManager.Invalidate(a, ChangeAspect.Size);
                }
            }
        }

        /// <summary>
        /// Floor apertures get their rotated shape's bounding box as their new size and position.
        /// </summary>
        private void ModifyAperture(HalfAperture hole, double angle, Point2D invertPoint)
        {
            if (hole == null || hole.Aperture == null)
            {
                return;
            }

            Aperture a = hole.Aperture;
            AffineTransform at = AffineTransform.GetRotateInstance(angle, invertPoint.X, invertPoint.Y);

            // Bounds come from the aperture shape before any side is rewritten.
            Rectangle2D bounds = at.CreateTransformedShape(a.Shape).GetBounds();
            List<LightFace> originalFaces = new List<LightFace>();

            // First pass wraps every side face with the rotation. The second pass writes a copy of
            // each wrapped shape back to its face.
            for (int i = 0; i < hole.Sides.Count; i++)
            {
                ConstructionFace face = hole.Sides[i];
                originalFaces.Add(new LightFace(face, i, at));
            }

            for (int i = 0; i < originalFaces.Count; i++)
            {
                LightFace face = originalFaces[i];
                face.OriginalFace.Shape = face.Shape.Copy();
            }

            // Cap and side surfaces are rebuilt only after all side shapes are replaced.
            hole.UpdateCapSurfaces(true);
            hole.UpdateSideSurfaces(true);

            // Width, height, distance and mounting height are set from the rotated bounds' size
            // and X/Y corner.
            a._SetWidth(bounds.Width);
            a._SetHeight(bounds.Height);
            a._SetDistance(bounds.X);
            a._SetMountingHeight(bounds.Y);
            ChangeManager.Invalidate(a, ChangeAspect.Size);
        }

        private void ModifySlabs(Level level, Point2D invertPoint)
        {
            double angleRad = Angle * Math.PI / 180;

            AffineTransform at = AffineTransform.GetRotateInstance(angleRad, invertPoint.X, invertPoint.Y);

            foreach (Room room in level.Rooms)
            {
                MainRegion mainRegion = room.Floor.Surface.MainRegion;

                Region fill = mainRegion.FillRegion;

                // A tiled fill gets its grid angle increased and its starting point rotated. A
                // textured fill goes through ModifyTexture instead.
                if (fill is TiledRegion tiled)
                {
                    tiled.TileGridAngle = AddAngleRadians(tiled.TileGridAngle);
                    tiled.StartingPoint = at.Transform(tiled.StartingPoint);
                }
                else if (fill is TexturedRegion textured)
                {
                    ModifyTexture(textured, invertPoint, angleRad);
                }

                foreach (Region r in mainRegion.CosmeticRegions)
                {
                    if (r is FreeBorderRegion freeRegion)
                    {
                        FreeBorderRegion region = freeRegion;
                        // The border path is replaced by a rotated copy.
                        region.BorderPath = region.BorderPath.CreateTransformedPath(at);

                        if (region is EdgeBorder border)
                        {
                            // Corner edges are gathered into a distinct list, because neighbouring
                            // profiles can share a start or end edge. The Contains checks keep a
                            // shared edge from being rotated twice.
                            List<PlaneCornerEdge> edges = new List<PlaneCornerEdge>();

                            foreach (PlaneEdgeProfile profile in border.GetProfiles())
                            {
                                PlaneCornerEdge startEdge = profile.Edge.Start as PlaneCornerEdge;
                                PlaneCornerEdge endEdge = profile.Edge.End as PlaneCornerEdge;

                                if (startEdge != null && !edges.Contains(startEdge))
                                {
                                    edges.Add(startEdge);
                                }

                                if (endEdge != null && !edges.Contains(endEdge))
                                {
                                    edges.Add(endEdge);
                                }

                                ChangeManager.Invalidate(profile.Edge, ChangeAspect.Geometry);
                            }

                            // Each collected corner edge is moved once, after every profile has
                            // been flagged.
                            foreach (PlaneCornerEdge edge in edges)
                            {
                                edge.LocationOnSurface = at.Transform(edge.LocationOnSurface);
                                ChangeManager.Invalidate(edge, ChangeAspect.Geometry);
                            }
                        }
                    }
                    else if (r is VisibleRegion vr)
                    {
                        if (vr.FullArea != null)
                        {
                            // A null full area is left null.
                            vr.FullArea = at.CreateTransformedArea(vr.FullArea);
                        }

                        List<Shape> shapes = vr.ConstructionShape;
                        if (shapes != null)
                        {
                            for (int i = 0; i < shapes.Count; i++)
                            {
                                // Shapes are replaced inside the region's own list, not in a new
                                // list.
                                shapes[i] = at.CreateTransformedShape(shapes[i]);
                            }
                        }

                        if (vr is TiledRegion tiledRegion)
                        {
                            tiledRegion.TileGridAngle = AddAngleRadians(tiledRegion.TileGridAngle);
                            tiledRegion.StartingPoint = at.Transform(tiledRegion.StartingPoint);
                        }
                        else if (vr is TexturedRegion texturedRegion)
                        {
                            ModifyTexture(texturedRegion, invertPoint, angleRad);
                        }
                    }
                }

                // The floor surface is flagged once per room, after its fill and cosmetic regions
                // are changed.
                ChangeManager.Invalidate(mainRegion.Surface, ChangeAspect.Pattern);
            }
        }

        /// <summary>
        /// The texture origin sits at −Offset. It is rotated about the pivot and stored negated
        /// again, while the UV angle is turned the opposite way.
        /// </summary>
        private void ModifyTexture(TexturedRegion region, Point2D pivot, double angle)
        {
            if (region == null)
            {
                return;
            }

            Vector2D v = new Vector2D(pivot, Point2D.Zero);
            // Rotating the vector from pivot to the origin gives where the origin lands: pivot −
            // R(pivot).
            Point2D center = pivot + v.Rotate(angle);
            Vector2D offset = (-region.UVTransform.Offset).Rotate(angle);
            // Adding R(−Offset) gives pivot + R(−Offset − pivot), which is −Offset rotated about
            // the pivot.
            Point2D newPos = center + offset;

            region.UVTransform.Offset = new Vector2D(-newPos.X, -newPos.Y);

            region.UVTransform.Angle -= angle;
            // Subtracting and then taking % 2π can leave a negative angle, down to just above −2π.
            region.UVTransform.Angle %= 2 * Math.PI;
        }

        private void ModifyFreeLights(Document doc, AffineTransform at)
        {
            for (int i = doc.Lights.Count - 1; i >= 0; i--)
            {
                Light fl = doc.Lights[i];
                // These three light types are skipped and not moved here.
                if (fl is PortalLight || fl is RoomObjectLight || fl is EdgeProfileLightContainer)
                {
                    continue;
                }

                fl.Location2D = at.Transform(fl.Location2D);

                if (fl is SpotLight sl)
                {
                    // Only the horizontal part of a spot's direction is turned; its Z is kept.
                    Vector2D vd = new Vector2D(sl.Direction.X, sl.Direction.Y)
                        .Rotate(Angle * Math.PI / 180);
                    sl.Direction = new Vector3D(vd, sl.Direction.Z);
                }

                ChangeManager.Invalidate(fl, ChangeAspect.Pattern);
            }

            // The sun turns with the level by Angle degrees, wrapped by AddAngleDegrees.
            doc.Sun.Azimuth = AddAngleDegrees(doc.Sun.Azimuth);

            ChangeManager.Invalidate(doc.Sun, ChangeAspect.Pattern);
        }

        private void ModifyOutputElements(Document doc, AffineTransform at)
        {
            // The loop runs over a copy of the settings map. The segments it reaches are changed
            // in place, so the document still sees the new values.
            Dictionary<AssociatedMode, PlanPageNodeSettings> settings =
                new Dictionary<AssociatedMode, PlanPageNodeSettings>(doc.PlanPageNodeSettings);

            foreach (KeyValuePair<AssociatedMode, PlanPageNodeSettings> pair in settings)
            {
                // Only entries whose associated object is OutputElevationData have segments to
                // rotate.
                OutputElevationData sectionSegment = pair.Key.Object as OutputElevationData;
                if (sectionSegment == null)
                {
                    continue;
                }

                foreach (Segment2D s in sectionSegment.Segments)
                {
                    s.P1 = at.Transform(s.P1);
                    s.P2 = at.Transform(s.P2);
                }
            }
        }

        private void ModifyMeasuresAndOutputs(Document doc, AffineTransform at)
        {
            Rectangle2D bounds = levelBoundsBeforeRotation;

            foreach (DraftElement de in doc.DraftElements)
            {
                // Only elements accepted by IsPlanOrNarrative are changed.
                if (!IsPlanOrNarrative(de))
                {
                    continue;
                }

                AssociatedMode mode = de.AssociatedMode;

                // Chain dimensions are tested before plain dimensions. Each is rotated at its
                // start point and at every segment end.
                if (de is ChainDimension cm)
                {
                    cm.StartPoint = at.Transform(cm.StartPoint);

                    for (int j = 0; j < cm.SegmentsCount; j++)
                    {
                        ChainDimensionElement seg = cm.GetChainElement(j);
                        seg.EndPoint = at.Transform(seg.EndPoint);
                    }

                    // A NaN control point is left as it is rather than transformed.
                    if (!cm.ControlPoint.IsNaN())
                    {
                        cm.ControlPoint = at.Transform(cm.ControlPoint);
                    }
                }
                else if (de is Dimension m)
                {
                    m.StartPoint = at.Transform(m.StartPoint);
                    m.EndPoint = at.Transform(m.EndPoint);

                    if (!m.ControlPoint.IsNaN())
                    {
                        m.ControlPoint = at.Transform(m.ControlPoint);
                    }
                }
                else if (de is Label label)
                {
                    // Labels are moved only when their text box overlapped the pre-rotation
                    // bounds. The box is re-centred on its rotated centre and keeps its size and
                    // orientation.
                    if (bounds.Intersects(label.TextBounds))
                    {
                        Point2D center = at.Transform(label.TextBounds.Center);
                        label.Location = new Point2D(center.X - label.TextBounds.Width / 2,
                            center.Y - label.TextBounds.Height / 2);
                    }
                }
                else if (de is OutputSymbol symbol)
                {
                    // Symbols are moved only when their location lay inside the pre-rotation
                    // bounds, and their angle is increased by Angle degrees.
                    if (bounds.Contains(symbol.Location))
                    {
                        symbol.Location = at.Transform(symbol.Location);
                        symbol.Angle = AddAngleDegrees(symbol.Angle);
                    }
                }
                else if (de is OutputLine ol)
                {
                    // Output lines are rotated at both ends with no bounds test.
                    ol.P1 = at.Transform(ol.P1);
                    ol.P2 = at.Transform(ol.P2);
                }
            }
        }

        private bool IsPlanOrNarrative(DraftElement element)
        {
            // A null element or a null mode returns false.
            if (element?.AssociatedMode == null)
            {
                return false;
            }

            // True only for ViewMode 1 or 64; every other value returns false.
            if (element.AssociatedMode.ViewMode == 1)
            {
                return true;
            }

            if (element.AssociatedMode.ViewMode == 64)
            {
                return true;
            }

            return false;
        }

        private void ModifyViewpoints(Document doc, AffineTransform at)
        {
            foreach (Viewpoint vp in doc.Viewpoints)
            {
                // Only custom viewpoints are moved; other viewpoint types stay where they are.
                if (!(vp is CustomViewpoint))
                {
                    continue;
                }

                vp.Location = new Point3D(at.Transform(vp.Location.ToPointXY()), vp.Location.Z);

                // The pan is kept when the tilt is within 0.001 rad of −π/2. Otherwise it is
                // increased by Angle in radians.
                if (Math.Abs(vp.Tilt + Math.PI / 2) > 0.001)
                {
                    vp.Pan = AddAngleRadians(vp.Pan);
                }
            }

            if (doc.Camera != null)
            {
                doc.Camera.Location = new Point3D(at.Transform(doc.Camera.Location.ToPointXY()), doc.Camera.Location.Z);

                if (Math.Abs(doc.Camera.Tilt + Math.PI / 2) > 0.001)
                {
                    doc.Camera.Pan = AddAngleRadians(doc.Camera.Pan);
                }
                // Only the camera is flagged through Updator; viewpoints are not invalidated here.
                Updator.Invalidate(doc.Camera);
            }
        }
    }
}
