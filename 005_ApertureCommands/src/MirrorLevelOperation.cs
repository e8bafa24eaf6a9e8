/*
 * Mirrors a whole level in place: walls, arcs, roof dormers, apertures, murals, room objects,
 * tiled and decorated surfaces, lights, sun, elevations, draft elements and viewpoints.
 * MirrorLevel drives the sequence: it records offsets measured along walls while the old geometry
 * still stands, moves the wall knots (or reflects the single wall), then re-applies those offsets
 * so they count from the opposite end. The abstract members supply the reflection itself (point,
 * axis, transform, offset, direction), and this class does the bookkeeping. Surface regions are
 * mirrored recursively through MirrorFilledRegion and MirrorRegion, where a flag chooses between
 * the subclass transform and a plain flip in X.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Document;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.UI;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Output;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
    /// <summary>
    /// Base for level mirroring commands; a derived class fixes the mirror axis by implementing the
    /// abstract members, and every reflection here goes through them except the fixed X flips used
    /// when the fe flag is false.
    /// </summary>
    internal abstract class MirrorLevelOperation : LevelEditCommand
    {
        /// <summary>
        /// Used instead of moving knots when the level has exactly one wall.
        /// </summary>
        protected abstract void ReflectSingleWall(Level level);
        protected abstract Point2D MirrorPoint(Point2D point, Point2D center);
        protected abstract Point2D MirrorPoint(RoomElement element, Point2D center);
        protected abstract Vector2D GetMirrorAxis();
        protected abstract AffineTransform CreateMirrorTransform();
        protected abstract void SnapshotRoomObject(RoomObject roomObject);
        /// <summary>
        /// Returns the shift that carries a point to its mirror image about the given centre; used
        /// for tile starting points, decoration tiles, border regions and draft elements.
        /// </summary>
        protected abstract Vector2D GetMirrorOffset(Point2D center, Point2D point);
        protected abstract Vector3D MirrorDirection(Vector3D direction);
        protected abstract double GetNorthAngle(Level level);

        protected MirrorLevelOperation(String s) : base(s)
        {
        }
        /// <summary>
        /// Returns false, changing nothing, when the level has no walls; otherwise runs every
        /// mirroring step and returns true.
        /// </summary>
        protected bool MirrorLevel(Level level)
        {
            if (level.Walls.Count == 0) return false;
            // The mirror centre is the midpoint of the only wall, or the centre of the level's
            // bounding rectangle when there are more walls.
            var surPoint = level.Walls.Count == 1 ? Point2D.GetMiddlePoint(level.Walls[0].StartPoint, level.Walls[0].EndPoint) : level.BoundingRectangle.Center;
            // Offsets must be read before any knot moves, because they are computed from the
            // current face lengths and distances.
            IEnumerable<Tuple<Aperture, double>> aperturants = CollectApertureOffsets(level);
            var arcs = GetArcWallCenters(level);
            var dormers = new List<Tuple<RoofDormer, double>>();
            // Each dormer's new DistanceX is its gap to the far end of the wall, e.g. wall length
            // 600, DistanceX 100, width 150 gives 350.
            foreach (var w in level.Walls)
            {
                if (w.RoofBevel.IsAvailable)
                {
                    foreach (var d in w.RoofBevel.RoofDormers)
                    {
                        dormers.Add(new Tuple<RoofDormer, double>(d, w.Length - d.DistanceX - d.Width));
                    }
                }
            }
            if (level.Walls.Count == 1)            
                 ReflectSingleWall(level);            
            else
            {
                // Every knot is reflected about the same centre and marked as changed in geometry
                // so dependent walls are rebuilt.
                foreach (var knot in level.Knots)
                {
                    knot.Point = MirrorPoint((Point2D)knot.Point, surPoint);

                    ChangeManager.Invalidate(knot, ChangeAspect.Geometry);
                }

                // After the knots are reflected the walls are reversed, which is why the stored
                // aperture and dormer offsets count from the opposite end.
                new ReverseWallsCommand("", false).BuildCommand(level);
            }
            // Each arc's radius command was built before the walls moved; it is run now, and the
            // arc centre saved earlier is reflected and set again.
            foreach (var e in arcs)
            {
                e.Item4.BlankInvoke();
                e.Item1.SetArcCenter(MirrorPoint(e.Item2, surPoint), false);
            }
            foreach (var e in dormers)
            {
                e.Item1.DistanceX = e.Item2;
            }
            // Aperture offsets are applied only after walls and arcs are rebuilt, so they land on
            // the new face lengths.
            ApplyApertureOffsets(aperturants);
            MirrorFloorAndCeilingApertures(level, surPoint);
            MirrorMurals(level, surPoint);
            // A user setting decides whether room objects are fully reflected or only moved to
            // their mirrored position.
            MirrorRoomObjects(level, surPoint, Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.MirrorSanitaryGeometryWhileRoomFlip);
            UpdateFaceSurfaces(level);
            MirrorLights(level, surPoint);
            UpdateSunSettings(level);
            MirrorElevations(level.Document, surPoint);
            MirrorDraftElements(level.Document, level.BoundingRectangle, surPoint);
            MirrorViewpoints(level.Document, surPoint);
            return true;
        }
        /// <summary>
        /// Returns one tuple per arc wall (a wall whose Radius is not NaN): the wall, its arc
        /// centre before mirroring, its radius, and a radius command built at this point for the
        /// level.
        /// </summary>
        internal static IEnumerable<Tuple<Wall, Point2D, double, Command>> GetArcWallCenters(Level level)
        {
            List<Tuple<Wall, Point2D, double, Command>> C = new List<Tuple<Wall, Point2D, double, Command>>();
            foreach (Wall W in level.Walls)
            {
                if (!double.IsNaN(W.Radius))
                {
                    C.Add(new Tuple<Wall, Point2D, double, Command>(W, W.GetArcCenterPoint(), W.Radius, new WallRadiusCommand("!", double.NaN, W).BuildCommand(level)));
                }
            }
            return C;
        }
        /// <summary>
        /// Computes, per aperture, the Distance it should have once measured from the other end of
        /// its wall.
        /// </summary>
        protected IEnumerable<Tuple<Aperture, double>> CollectApertureOffsets(Level level)
        {
            List<Tuple<Aperture, double>> L = new List<Tuple<Aperture, double>>();
            foreach (Wall W in level.Walls)
            {
                bool hasArc = !double.IsNaN(W.Radius);
                foreach (Aperture A in W.Apertures)
                {
                    // Apertures bound to a corner get 0 here; ApplyApertureOffsets swaps their
                    // corner flags instead of using a distance.
                    if (A.EnabledLeftCorner || A.EnabledRightCorner)
                    {
                        L.Add(new Tuple<Aperture, double>(A, 0));
                    }
                    else
                    {
                        // Straight wall example: back face 500, distance 100, width 80 gives 320.
                        double distance = W.BackFace.Length - A.Distance;
                        if (hasArc)
                        {
                            double width = A.OuterEndPoint.Distance(A.OuterStartPoint);
                            // On an arc wall the width is replaced by the arc length over the
                            // aperture's chord, 2R·asin(chord/2R); chord 80 and R 100 give about
                            // 82.3.
                            distance -= 2 * W.Radius * Math.Asin(width / (2 * W.Radius));
                        }
                        else
                        {
                            distance -= A.Width;
                        }
                        L.Add(new Tuple<Aperture, double>(A, distance));
                    }
                }
                if (W.RoofBevel.IsAvailable)
                {
                    foreach (Aperture A in W.RoofBevel.Apertures)
                    {
                        // Roof bevel apertures always use the straight-width formula, whatever the
                        // wall's radius.
                        L.Add(new Tuple<Aperture, double>(A, W.BackFace.Length - A.Distance - A.Width));
                    }
                }
            }
            return L;
        }
        /// <summary>
        /// Writes the offsets collected by CollectApertureOffsets back to the apertures and
        /// invalidates each one.
        /// </summary>
        protected void ApplyApertureOffsets(IEnumerable<Tuple<Aperture, double>> apertureOffsets)
        {
            foreach (var A in apertureOffsets)
            {
                var v = A.Item1;
                if (v.EnabledLeftCorner || v.EnabledRightCorner)
                {
                    // A left-corner aperture becomes right-corner and the reverse; an aperture
                    // with both flags keeps both.
                    var qq = v.EnabledRightCorner; var ww = v.EnabledLeftCorner; v.EnabledRightCorner = ww; v.EnabledLeftCorner = qq;
                }
                else
                {
                    // RepositionAperture must run before Distance is assigned, since it derives
                    // its shift from the old Distance.
                    FlipLightAperture(v);
                    RepositionAperture(v, A.Item2);
                    v.Distance = A.Item2;
                }
                ChangeManager.Invalidate(v, ChangeAspect.Geometry);
            }
        }
        /// <summary>
        /// Floor apertures are mirrored only when their type is WindowLight; every ceiling aperture
        /// is mirrored.
        /// </summary>
        protected void MirrorFloorAndCeilingApertures(Level level, Point2D surPoint)
        {
            var mirrorAxis = GetMirrorAxis();
            foreach (Room R in level.Rooms)
            {
                foreach (var A in R.Floor.Apertures)
                {
                    if (A.Type == ApertureTypes.WindowLight)
                    {
                        MirrorHorizontalAperture(A, surPoint, mirrorAxis);
                    }
                }
                foreach (var A in R.Ceil.Apertures)
                {
                    MirrorHorizontalAperture(A, surPoint, mirrorAxis);
                }
            }
        }
        /// <summary>
        /// Treats (Distance, MountingHeight) as a 2D point, reflects it, and moves only the
        /// coordinate the reflection changed.
        /// </summary>
        private void MirrorHorizontalAperture(Aperture aperture, Point2D pba, Vector2D vec)
        {
            if (aperture == null) return;
            double d = aperture.Distance;
            var mhe = aperture.MountingHeight;
            if (aperture is EmptyAperture)
                (new MirrorApertureCommand("!", (EmptyAperture)aperture, vec)).BlankInvoke();
            var pNew = MirrorPoint(new Point2D(d, mhe), pba);
            // When X stays within 0.1 the reflection runs along Y, so the far edge becomes the new
            // base: a reflected Y of 500 and height 50 give MountingHeight 450. Otherwise, if Y
            // stays within 0.1, the same is done with Width along Distance.
            if (Math.Abs(pNew.X - d) < 0.1)
                aperture.MountingHeight = pNew.Y - aperture.Height;
            else
               if (Math.Abs(pNew.Y - mhe) < 0.1)
                aperture.Distance = pNew.X - aperture.Width;
            ChangeManager.Invalidate(aperture, ChangeAspect.ReferencePoint);
        }
        /// <summary>
        /// Light-type apertures get their shape reflected about the Y axis; other types are left
        /// alone.
        /// </summary>
        private void FlipLightAperture(Aperture aperture)
        {
            if (aperture.Type == ApertureTypes.WindowLight ||
                aperture.Type == ApertureTypes.DoorLight)
            {
                new MirrorApertureCommand("!", (EmptyAperture)aperture, Vector2D.OrtY).BlankInvoke();
            }
        }
        /// <summary>
        /// Swaps LeftHanded and ForceRightHanded; any other hinge value, or a non-standard
        /// aperture, is left unchanged.
        /// </summary>
        protected void ToggleHingesDirection(Aperture aperture)
        {
            if (!(aperture is StandardAperture s)) return;
            if (s.HingesDirection == HingesDirections.LeftHanded)
            {
                s.HingesDirection = HingesDirections.ForceRightHanded;
            }
            else if (s.HingesDirection == HingesDirections.ForceRightHanded)
            {
                s.HingesDirection = HingesDirections.LeftHanded;
            }
        }
        /// <summary>
        /// Reflects across the vertical line through surPoint and keeps Y: X 120 about X 200
        /// becomes 280.
        /// </summary>
        private Point2D MirrorPointHorizontally(Point2D point, Point2D surPoint)
        {
            return new Point2D(2 * surPoint.X - point.X, point.Y);
        }
        /// <summary>
        /// Reflects the element about the mirror axis in place, swaps left and right origin types,
        /// then translates it by minus twice the vector from surPoint to the element's mirrored
        /// point; surPoint (0,0) and mirrored point (3,0) give a move of (−6,0).
        /// </summary>
        protected void MirrorRoomElement(Point2D surPoint, RoomElement element, WorkModes workMode)
        {
            var pNew = MirrorPoint(element, surPoint);
            var d = new Vector2D(surPoint, pNew);
            var axisX = GetMirrorAxis();
            (new MirrorCommand(new List<RoomElement>() { element }, axisX)).BlankInvoke();
            SwapConnectorOriginType(element);
            new TranslateElementsCommand("!", new List<RoomElement>() { element }, -2 * new Vector3D(d, 0), workMode, false).BlankInvoke();

        }
        /// <summary>
        /// Iterates each room's murals by index from the last one down.
        /// </summary>
        protected void MirrorMurals(Level l, Point2D av)
        {
            foreach (Room Rm in l.Rooms)
            {
                for (var i = Rm.Murals.Count - 1; i >= 0; i--)
                {
                    var a = Rm.Murals[i];
                    // A corner-bound mural is re-attached to the connector's additional face, and
                    // width and thickness are swapped: width 30, thickness 10 become 10 and 30.
                    if (a.Connector is CornerConnector)
                    {
                        var piA = ((CornerConnector)a.Connector).AdditionalFace;
                        ((WallFace)piA).Wall.UpdateConnections();
                        a.Connector = new CornerConnector(piA);
                        var cw = a.Width;
                        a.Width = a.Thickness;
                        a.Thickness = cw;
                        ChangeManager.Invalidate(a, ChangeAspect.ReferencePoint);

                    }
                    else
                        MirrorRoomElement(av, Rm.Murals[i], WorkModes.DrawMural);

                }
                // Mural apertures are handled after all murals of the room have been moved.
                foreach (Mural M in Rm.Murals)
                {
                    foreach (Aperture A in M.Apertures)
                    {
                        var lt = A.ShapeOnGround.GetBounds().Center;
                        // For a horizontal aperture the centre of its ground shape is reflected,
                        // both points are projected onto the aperture's base plane, and the
                        // difference is added to Distance and MountingHeight.
                        if (A.IsHorizontal())
                        {
                            FlipLightAperture(A);
                            A.Update();
                            var pNew = MirrorPoint(lt, av);
                            pNew = A.BasePlane.Project(new Point3D(pNew, 0));
                            var p = A.ShapeOnGround.GetBounds().Center;
                            var ltost = A.BasePlane.Project(new Point3D(p, 0));
                            var dv = new Vector2D(ltost, pNew);
                            A.Distance += dv.X;
                            A.MountingHeight += dv.Y;
                            ChangeManager.Invalidate(A, ChangeAspect.Geometry);
                        }
                        else
                        {
                            // Vertical mural apertures use the same far-end formula as wall
                            // apertures, measured on the back face or, when that is null, the
                            // front face; with neither face the aperture is skipped.
                            var pla = A.BackAperturableFace ?? A.FrontAperturableFace;
                            if (pla == null) continue;
                            var newPosition = pla.Length - A.Distance - A.Width;
                            FlipLightAperture(A);
                            RepositionAperture(A, newPosition);
                            A.Distance = newPosition;
                            ChangeManager.Invalidate(A, ChangeAspect.Geometry);

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Objects attached through a socket connector are skipped; mba chooses between full
        /// reflection and moving the object to its mirrored place.
        /// </summary>
        protected void MirrorRoomObjects(Level l, Point2D pba, bool mba)
        {
            foreach (Room room in l.Rooms)
            {
                for (var i = room.RoomObjects.Count - 1; i >= 0; i--)
                {
                    var RoomObject = room.RoomObjects[i];
                    if (RoomObject.Connector is SocketConnector)
                        continue;
                    if (mba)
                    {
                        MirrorRoomElement(pba, RoomObject, WorkModes.MirrorRoomObject);
                    }
                    else
                    {
                        // The old ground bounds are kept so the object's centre can later be moved
                        // back to its old spot plus the mirror offset.
                        var old = RoomObject.GetShapeOnGround().GetBounds();
                        SnapshotRoomObject(RoomObject);
                        if (RoomObject.Connector is FreeObjectConnector)
                        {
                            // A free connector's axes are rotated about Z by the angle between
                            // OrtX and the negated mirrored direction; the rotated axes form a new
                            // connector, and its location and Z rotation are then reset from the
                            // object.
                            var or = RoomObject.Connector.OrtX;
                            var inv = -MirrorDirection(or);
                            var mat = Matrix4D.BuildRotationZ(new Vector2D(or.X, or.Y).GetAngle(new Vector2D(inv.X, inv.Y)));
                            or = mat.Transform(or);
                            var oy = RoomObject.Connector.OrtY;
                            oy = mat.Transform(oy);
                            var oz = RoomObject.Connector.OrtZ;
                            oz = mat.Transform(oz);
                            RoomObject.Connector = new FreeObjectConnector(or, oy, oz);
                            RoomObject.InvalidateLocation();
                            RoomObject.Connector.Location = RoomObject.Location;
                            RoomObject.Connector.RotationZ = RoomObject.Angle;
                        }
                        var rec = RoomObject.GetShapeOnGround().GetBounds();
                        // The move undoes any drift of the centre caused by the connector change
                        // (new centre back to old), then adds the shift from the old centre to its
                        // mirror image.
                        var vec = new Vector2D(rec.Center, old.Center);
                        vec = vec + GetMirrorOffset(pba, old.Center);
                        // True when the global connector lies below Z zero; passed as the
                        // translate command's last argument.
                        var useX = RoomObject.GlobalConnector.Location.Z < 0;
                        new TranslateElementsCommand("!", new List<RoomElement>() { RoomObject }, new Vector3D(vec, 0), WorkModes.MirrorRoomObject, useX).BlankInvoke();
                    }
                }
            }
        }
        /// <summary>
        /// Swaps only the pairs where a right corner origin meets a right corner location (or left
        /// meets left); any other combination is left unchanged.
        /// </summary>
        protected void SwapConnectorOriginType(RoomElement e)
        {
            if (e.Connector.UserOriginType == UserConnectorOriginTypes.UpperRightCorner)
            {
                var k = UserConnectorOriginTypes.UpperLeftCorner;
                if (e.UserLocationType == RoomElement.UserLocationTypes.FrontRightCorner)
                {
                    e.SetUserLocationType(RoomElement.UserLocationTypes.FrontLeftCorner);
                    e.Connector.UserOriginType = k;
                }
                else
                if (e.UserLocationType == RoomElement.UserLocationTypes.BackRightCorner)
                {
                    e.SetUserLocationType(RoomElement.UserLocationTypes.BackLeftCorner);
                    e.Connector.UserOriginType = k;
                }
            }
            else
            if (e.Connector.UserOriginType == UserConnectorOriginTypes.UpperLeftCorner)
            {
                var k = UserConnectorOriginTypes.UpperRightCorner;
                if (e.UserLocationType == RoomElement.UserLocationTypes.FrontLeftCorner)
                {
                    e.SetUserLocationType(RoomElement.UserLocationTypes.FrontRightCorner);
                    e.Connector.UserOriginType = k;
                }
                else
                if (e.UserLocationType == RoomElement.UserLocationTypes.BackLeftCorner)
                {
                    e.SetUserLocationType(RoomElement.UserLocationTypes.BackRightCorner);
                    e.Connector.UserOriginType = k;
                }
            }

        }
        /// <summary>
        /// Mirrors the surface regions of every wall face, of roof bevel faces belonging to the
        /// same room, of the floor (using the subclass transform), and of all mural faces.
        /// </summary>
        protected void UpdateFaceSurfaces(Level l)
        {
            foreach (Room r in l.Rooms)
            {
                foreach (WallFace WF in r.WallFaces)
                {
                    MirrorFaceRegion(WF);
                    if (WF.Wall.RoofBevel.IsAvailable)
                    {
                        if (WF.Wall.RoofBevel.BottomFace.Room == r)
                        {
                            MirrorFaceRegion(WF.Wall.RoofBevel.BottomFace);
                        }

                        if (WF.Wall.RoofBevel.TopFace.Room == r)
                        {
                            MirrorFaceRegion(WF.Wall.RoofBevel.TopFace);
                        }
                    }
                }
                MirrorConstruction(r.Floor, true);
                for (var i = r.Murals.Count - 1; i >= 0; i--)
                    foreach (var cf in r.Murals[i].AllFaces)
                        MirrorFaceRegion(cf);

            }
        }
        /// <summary>
        /// Shifts the regions on a window's bottom face by the aperture's move along the wall;
        /// distance 100 and newPosition 320 give a shift of (220,0). Other aperture types return at
        /// once.
        /// </summary>
        protected void RepositionAperture(Aperture aperture, double newPosition)
        {
            if (aperture.Type != ApertureTypes.WindowLight &&
                aperture.Type != ApertureTypes.Window) return;
            var f = aperture.BackHalf ?? aperture.FrontHalf;
            var pla = f?.BottomFace;
            if (pla == null) return;
            // Without a full area the limits fall back to a rectangle of width 1 with the height
            // of the visible area.
            var r = pla.Surface.MainRegion.FullArea != null ? pla.Surface.MainRegion.FullArea.GetBounds() :
                new Rectangle2D(0, 0, 1, pla.Surface.MainRegion.Area.GetBounds().Height);
            MirrorFilledRegion(pla.Surface.MainRegion, r, new Vector2D(newPosition - aperture.Distance, 0), false);

        }
        /// <summary>
        /// Wall face regions are flipped in X about their own limits with no extra shift.
        /// </summary>
        protected void MirrorFaceRegion(ConstructionFace WF)
        {
            var r = WF.Surface.MainRegion.FullArea != null ? WF.Surface.MainRegion.FullArea.GetBounds() :
                new Rectangle2D(0, 0, 1, WF.Surface.MainRegion.Area.GetBounds().Height);
            MirrorFilledRegion(WF.Surface.MainRegion, r, Vector2D.Zero, false);
        }
        /// <summary>
        /// Mirrors the fill region and then every cosmetic region with the same limits, shift and
        /// flag.
        /// </summary>
        private void MirrorFilledRegion(FilledRegion r, Rectangle2D oldLimits, Vector2D vu, bool fe)
        {
            if (r.FillRegion != null)
            {
                MirrorRegion(r.FillRegion, oldLimits, vu, fe);
            }
            foreach (var cr in r.CosmeticRegions)
            {
                MirrorRegion(cr, oldLimits, vu, fe);
            }

        }
        /// <summary>
        /// Records the cap face bounds, rebuilds the caps, then shifts each region by how far the
        /// bounds' origin moved. If either face is not horizontal it returns before changing
        /// anything.
        /// </summary>
        protected void MirrorConstruction(Construction c, bool fe)
        {
            var t = c.TopFace;
            var b = c.BottomFace;
            var rt = Rectangle2D.Empty;
            var rb = Rectangle2D.Empty;
            if (t != null)
            {
                if (t.Surface.GetOrientationType() != Priteza.Datamodel.Architect.SurfaceOrientationType.Horizontal)
                    return;
                rt = t.Surface.MainRegion.FullArea != null ? t.Surface.MainRegion.FullArea.GetBounds() : new Rectangle2D(0, 0, 1, 1);
            }
            if (b != null)
            {
                if (b.Surface.GetOrientationType() != Priteza.Datamodel.Architect.SurfaceOrientationType.Horizontal)
                    return;
                rb = (b.Surface.MainRegion.FullArea != null ? b.Surface.MainRegion.FullArea.GetBounds() : new Rectangle2D(0, 0, 1, 1));
            }
            c.UpdateCapSurfaces(true);
            if (t != null)
            {
                var rNew = t.Surface.MainRegion.FullArea != null ? t.Surface.MainRegion.FullArea.GetBounds() : new Rectangle2D(0, 0, 1, 1);
                var vu = new Vector2D(rNew.X - rt.X, rNew.Y - rt.Y);
                // For a floor tile board with cosmetic regions, a clone of the board's fill region
                // becomes the top face's fill region and clones of its cosmetic regions are added
                // before mirroring.
                if (t.Surface.MainRegion.FillRegion is FloorTileBoardRegion br)
                {
                    if (br.CosmeticRegions.Count > 0)
                    {
                        t.Surface.MainRegion.FillRegion = br.FillRegion.Clone();
                        foreach (var cr in br.CosmeticRegions)
                        {
                            t.Surface.MainRegion.CosmeticRegions.Add(cr.Clone());
                        }
                    }
                }
                MirrorFilledRegion(t.Surface.MainRegion, rt, vu, fe);
            }
            if (b != null)
            {
                var rNew = (b.Surface.MainRegion.FullArea != null ? b.Surface.MainRegion.FullArea.GetBounds() : new Rectangle2D(0, 0, 1, 1));
                var vu = new Vector2D(rNew.X - rb.X, rNew.Y - rb.Y);
                MirrorFilledRegion(b.Surface.MainRegion, rb, vu, fe);
            }


        }
        /// <summary>
        /// The checks run in order: connection regions and children of free borders are skipped,
        /// tiled regions are always mirrored (even inside tile boards), other children of tile
        /// boards are skipped, then visible regions, tile boards and free borders are each handled.
        /// </summary>
        private void MirrorRegion(Region r, Rectangle2D oldLimits, Vector2D vu, bool fe)
        {
            if (r is ConnectionRegion) return;
            if (r.ParentRegion is FreeBorderRegion) return;
            if (r is TiledRegion tiledRegion)
            {
                MirrorTiledRegion(tiledRegion, oldLimits, vu, fe);
                return;
            }
            if (r.ParentRegion is WallTileBoardRegion) return;
            if (r.ParentRegion is FloorTileBoardRegion) return;
            if (r is VisibleRegion)
            {
                if (r.FullArea != null)
                    MirrorRegionArea(r, oldLimits, vu, fe);

                return;
            }
            if (r is WallTileBoardRegion || r is FloorTileBoardRegion)
            {
                if (r.FullArea != null)
                {
                    // A tile board with a full area but an empty visible area is left untouched,
                    // including its children.
                    if (r.Area.IsEmpty())
                        return;
                    if (r.FullArea != null && r is WallTileBoardRegion)
                        MirrorRegionArea(r, oldLimits, vu, fe);
                }
                // Tile boards recurse into their own fill and cosmetic regions.
                MirrorFilledRegion(r as FilledRegion, oldLimits, vu, fe);
                return;
            }
            if (r is FreeBorderRegion)
            {
                MirrorFreeBorderRegion(r as FreeBorderRegion, oldLimits, vu, fe);
            }
        }
        /// <summary>
        /// Reflects the region's full area about the centre of its visible bounds, then moves it to
        /// the mirrored centre plus vu; derived shapes are cleared and surfaces invalidated so they
        /// are rebuilt.
        /// </summary>
        private void MirrorRegionArea(Region r, Rectangle2D oldLimits, Vector2D vu, bool fe)
        {
            if (r.FullArea == null) return;
            var d = fe ? CreateMirrorTransform() : AffineTransform.GetScaleInstance(-1, 1);
            var boundsArea = r.Area.GetBounds();
            var tr = AffineTransform.GetTranslateInstance(boundsArea.CenterX, boundsArea.CenterY);
            tr.Concatenate(d);
            // Without fe the centre is flipped in X about the limits: limit centre X 250 and area
            // centre X 100 give 400.
            var p = fe ? MirrorPoint(boundsArea.Center, oldLimits.Center) : new Point2D(2 * (oldLimits.CenterX) - boundsArea.CenterX, boundsArea.CenterY);
            tr.Concatenate(AffineTransform.GetTranslateInstance(-p.X - vu.X, -p.Y - vu.Y));
            r.FullArea.Transform(tr);
            r.InvalidateArea();
            if (r is VisibleRegion v)
                v.ConstructionShape = null;
            r.ParentRegion?.InvalidateArea();
            ChangeManager.Invalidate(r.Surface, ChangeAspect.Surface);
        }
        /// <summary>
        /// The grid angle is derived before the area moves; children of wall tile boards keep their
        /// area, but their starting point, angle and decoration tiles are still mirrored.
        /// </summary>
        private void MirrorTiledRegion(TiledRegion tr, Rectangle2D oldLimits, Vector2D vu, bool fe)
        {
            var d = fe ? CreateMirrorTransform() : AffineTransform.GetScaleInstance(-1, 1);
            var ga = GetMirroredTileGridAngle(tr, d);
            if (!(tr.ParentRegion is WallTileBoardRegion))
            {
                if (tr.FullArea != null)
                    MirrorRegionArea(tr, oldLimits, vu, fe);
            }
            // Without fe the starting point moves by twice its X gap to the limit centre: centre
            // 250 and start 100 give 300, so the start ends at 400.
            var pu = fe ? GetMirrorOffset(oldLimits.Center, tr.StartingPoint) : 2 * (oldLimits.CenterX - tr.StartingPoint.X) * Vector2D.OrtX;
            tr.StartingPoint += pu + vu;
            tr.TileGridAngle = ga;
            MirrorDecorationTiles(tr, oldLimits, vu, fe);
        }
        /// <summary>
        /// Returns the mirrored grid angle in radians; the local variable holds degrees until the
        /// last conversion.
        /// </summary>
        private double GetMirroredTileGridAngle(TiledRegion d, AffineTransform at)
        {
            double angleInGrades = (d.TileGridAngle + d.TilingSchema.TileAngle) * 180 / Math.PI;
            // Grid angles that are multiples of 90 degrees (plus the tile angle) keep their value;
            // others are recomputed from the transformed and negated grid direction.
            if (Math.Abs(angleInGrades) % 90 > 0.001)
            {
                Vector2D v;
                var k = Vector2D.OrtX;
                v = k.Rotate(d.TileGridAngle + d.TilingSchema.TileAngle);
                v = -at.Transform(v);
                angleInGrades = v.GetAngle(Vector2D.OrtX);
                // For tiles wider than tall the recomputed angle is turned by half a turn.
                if (d.TilingSchema != null && d.TilingSchema.MainTile.Width > d.TilingSchema.MainTile.Height)
                    angleInGrades += Math.PI;
                angleInGrades *= (180.0 / Math.PI);
            }
            // The tile angle is taken off again, the result is reduced modulo 360 degrees and
            // converted to radians; a grid and tile angle of 0 give 0.
            angleInGrades -= d.TilingSchema.TileAngle * 180 / Math.PI;
            angleInGrades %= 360;
            angleInGrades *= (Math.PI / 180);
            return angleInGrades;
        }
        /// <summary>
        /// Only decoration tiles placed at a point are shifted, by the same rule as the tiled
        /// region's starting point.
        /// </summary>
        private void MirrorDecorationTiles(TiledRegion d, Rectangle2D oldLimits, Vector2D vu, bool fe)
        {
            for (var i = d.DecorationMap.Count - 1; i >= 0; i--)
            {
                if (!(d.DecorationMap[i] is DecoTileAtPoint dec)) continue;
                var pu = fe ? GetMirrorOffset(oldLimits.Center, dec.Location) : 2 * (oldLimits.CenterX - dec.Location.X) * Vector2D.OrtX;
                dec.ShiftDecoTile(pu + vu);
            }
        }
        /// <summary>
        /// The border path is flipped by a command, then moved so its bounding centre lands on the
        /// mirrored position plus vu; the original path is cleared and the borders rebuilt.
        /// </summary>
        private void MirrorFreeBorderRegion(FreeBorderRegion fbr, Rectangle2D oldLimits, Vector2D vu, bool fe)
        {
            var boundsArea = fbr.BorderPath.GetBounds();
            var axisX = fe ? GetMirrorAxis() : Vector2D.OrtY;
            (new FreeBorderShiftCommand("!", fbr, axisX)).BlankInvoke();
            var pu = fe ? GetMirrorOffset(oldLimits.Center, boundsArea.Center) : 2 * (oldLimits.CenterX - boundsArea.CenterX) * Vector2D.OrtX;
            pu = pu + vu;
            var tr = AffineTransform.GetTranslateInstance(pu.X, pu.Y);
            fbr.BorderPath.Transform(tr);
            fbr.ClearOriginalPath();
            fbr.UpdateBorders();
            fbr.InvalidateArea();
            ChangeManager.Invalidate(fbr, ChangeAspect.Geometry);
            if (fbr.Surface != null)
            {
                ChangeManager.Invalidate(fbr.Surface, ChangeAspect.Surface);
            }
        }
        /// <summary>
        /// Portal, room-object and edge-profile lights are skipped; every other light gets its 2D
        /// location reflected, and spotlights also their direction.
        /// </summary>
        protected void MirrorLights(Level al, Point2D ba)
        {
            for (int i = al.Document.Lights.Count - 1; i >= 0; i--)
            {
                Light l = al.Document.Lights[i];
                if ((l is PortalLight) || (l is RoomObjectLight) || (l is EdgeProfileLightContainer))
                    continue;
                l.Location2D = MirrorPoint(l.Location2D, ba);
                if (l is SpotLight s)
                    s.Direction = MirrorDirection(s.Direction);
            }
        }
        /// <summary>
        /// Resets the sun azimuth to the north angle from the subclass and keeps its current auto
        /// settings.
        /// </summary>
        protected void UpdateSunSettings(Level level)
        {
            Sun s = level.Document.Sun;
            var t = GetNorthAngle(level);
            var c = new SunAzimuthCommand(t, s.AutoSettings);
            c.BlankInvoke();
        }
        /// <summary>
        /// Does nothing when there is no document.
        /// </summary>
        private void MirrorElevations(Document document, Point2D ba)
        {
            if (document == null)
                return;
            // The settings are copied to a new dictionary and the loop runs over the copy.
            var dict = new Dictionary<AssociatedMode, PlanPageNodeSettings>(document.PlanPageNodeSettings);
            foreach (KeyValuePair<AssociatedMode, PlanPageNodeSettings> pair in dict)
            {
                if (pair.Key.Object is OutputElevationData oed)
                {
                    OutputElevationData o = (OutputElevationData)oed;
                    // Each segment's ends are reflected and swapped, and the list is then
                    // reversed, so a chain A→B, B→C becomes C'→B', B'→A' and stays connected in
                    // order.
                    foreach (Segment2D s in o.Segments)
                    {
                        Point2D pnew1 = MirrorPoint(s.P1, ba);
                        Point2D pnew2 = MirrorPoint(s.P2, ba);
                        s.P1 = pnew2;
                        s.P2 = pnew1;
                    }
                    o.Segments.Reverse();
                }
            }
        }
        /// <summary>
        /// Each draft element is reflected in the frame of its view: plan elements about the level
        /// centre, elevation and wall elements about the middle of their own width with only X
        /// flipped.
        /// </summary>
        private void MirrorDraftElements(Document document, Rectangle2D oldLimits, Point2D ba)
        {
            foreach (var e in document.DraftElements)
            {
                if (IsMirrorable(e))
                {
                    var op = ba;
                    var ol = oldLimits;
                    var am = e.AssociatedMode;
                    var sy = false;
                    if (am.ViewMode == ViewMode.SideElevation)//Fachada
                    {
                        // In a side elevation the frame width runs from the first segment's start
                        // to the last segment's end, and its height is the current level's height.
                        if (!(am.Object is OutputElevationData oed) || oed.Segments == null || oed.Segments.Count == 0) continue;
                        var width = oed.Segments[0].P1.Distance(oed.Segments[oed.Segments.Count - 1].P2);

                        op = new Point2D(width / 2, 0);
                        ol = new Rectangle2D(0, 0, width, CurLevel.Height);
                        sy = true;
                    }
                    else if (am.ViewMode == ViewMode.Wall || am.ViewMode == ViewMode.Drawing2D && !(am.Object is Room))
                    {
                        var pa = (am.Object as ConstructionFace)?.Surface?.MainRegion?.Area?.GetBounds();
                        // Faces with no area, or one narrower or lower than 10, are skipped.
                        if (pa == null || pa.Width < 10 || pa.Height < 10) continue;
                        op = new Point2D(pa.X + pa.Width / 2, 0);
                        ol = pa;
                        sy = true;
                    }

                    if (e is SimpleDimension)
                    {
                        MirrorDimension(e as SimpleDimension, op, sy);
                    }
                    else if (e is TileSizeDimension tsd)
                    {
                        tsd.StartPoint = sy ?
                            MirrorPointHorizontally(tsd.StartPoint, op) : MirrorPoint(tsd.StartPoint, op);
                        tsd.EndPoint = sy ?
                            MirrorPointHorizontally(tsd.EndPoint, op) : MirrorPoint(tsd.EndPoint, op);

                    }
                    else if (e is Label lb)
                    {
                        lb.Location += GetDraftElementShift(lb.Location, lb.TextBounds.Width, lb.TextBounds.Height,
                            lb.Angle, ol, op, sy);
                    }
                    else if (e is OutputSymbol o)
                    {
                        o.Location += GetDraftElementShift(o.Location, o.Width, o.Height,
                            o.Angle, ol, op, sy);
                    }
                }
            }
        }
        /// <summary>
        /// Returns true for every draft element.
        /// </summary>
        private bool IsMirrorable(DraftElement de)
        {
            if (de.AssociatedMode.ViewMode == 1)
                return true;

            if (de.AssociatedMode.ViewMode == ViewMode.CustomPage)
                return true;

            if (de.AssociatedMode.ViewMode == ViewMode.Drawing2D)
                return true;
            if (de.AssociatedMode.ViewMode == ViewMode.Wall)
                return true;

            return true;
        }
        /// <summary>
        /// New points are computed from the old ones before anything is written, so start, end and
        /// control all use the same pre-mirror state.
        /// </summary>
        private void MirrorDimension(SimpleDimension sd, Point2D p, bool flipHorizontally = false)
        {
            if (((DraftElement)sd).AutoCreated)
            {
                // Auto-created dimensions are reversed first.
                sd.Reverse();
            }
            var pnew1 = flipHorizontally ? MirrorPointHorizontally(((Dimension)sd).StartPoint, p) : MirrorPoint(((Dimension)sd).StartPoint, p);
            var pnew2 = flipHorizontally ? MirrorPointHorizontally(((Dimension)sd).EndPoint, p) : MirrorPoint(((Dimension)sd).EndPoint, p);
            // A NaN control point stays NaN.
            var pnew3 = ((Dimension)sd).ControlPoint.IsNaN() ? ((Dimension)sd).ControlPoint : flipHorizontally ? MirrorPointHorizontally(((Dimension)sd).ControlPoint, p) : MirrorPoint(((Dimension)sd).ControlPoint, p);
            if (sd is ChainDimension cd)
            {
                for (var i = 0; i < cd.SegmentsCount; i++)
                {
                    var ssd = cd.GetChainElement(i);
                    // Inner chain ends are reflected, but chain elements ending at the dimension's
                    // own start or end knot are left alone.
                    if (ssd.EndKnot != ((Dimension)sd).EndKnot && ssd.EndKnot != ((Dimension)sd).StartKnot)
                        ssd.EndPoint = flipHorizontally ? MirrorPointHorizontally(ssd.EndPoint, p) : MirrorPoint(ssd.EndPoint, p);
                }
            }
            ((Dimension)sd).StartPoint = pnew1;
            ((Dimension)sd).EndPoint = pnew2;
            ((Dimension)sd).ControlPoint = pnew3;
            ((Dimension)sd).Shift *= -1;
        }
        /// <summary>
        /// Angle is in degrees; the element's centre is its location plus half its size turned by
        /// that angle. Elements whose centre lies outside the limits stay where they are.
        /// </summary>
        private Vector2D GetDraftElementShift(Point2D location, double w, double h, double ang, Rectangle2D limits, Point2D surPoint, bool flipHorizontally = false)
        {
            var angleInRadian = ang * Math.PI / 180;
            Vector2D toCenter = new Vector2D(w / 2.0, h / 2.0).Rotate(angleInRadian);
            var center = location + toCenter;
            if (!limits.Contains(center)) return Vector2D.Zero;
            if (flipHorizontally)
                return 2 * new Vector2D(center, new Point2D(surPoint.X, center.Y));
            return GetMirrorOffset(surPoint, center);

        }
        /// <summary>
        /// Only custom viewpoints and the camera are moved; their heights are kept and their pan
        /// angles reflected.
        /// </summary>
        private void MirrorViewpoints(Document document, Point2D surPoint)
        {
            foreach (var v in document.Viewpoints)
            {
                if (v is CustomViewpoint)
                {
                    v.Location = MirrorLocation(v.Location, surPoint);
                    v.Pan = MirrorPan(v.Pan, v.Tilt);
                }
            }
            if (document.Camera != null)
            {
                document.Camera.Location = MirrorLocation(document.Camera.Location, surPoint);
                document.Camera.Pan = MirrorPan(document.Camera.Pan, document.Camera.Tilt);
                Updator.Invalidate(document.Camera);
            }
        }
        private Point3D MirrorLocation(Point3D location, Point2D surPoint)
        {
            return new Point3D(MirrorPoint(location.ToPointXY(), surPoint), location.Z);
        }
        /// <summary>
        /// With tilt equal to −π/2 (within 0.001) the pan is returned unchanged; otherwise the view
        /// direction −OrtY turned by the pan is transformed by the mirror, and its angle to −OrtY
        /// is returned.
        /// </summary>
        private double MirrorPan(double rotationInDocument, double tilt)
        {
            if (System.Math.Abs(tilt + System.Math.PI / 2) < 0.001)
                return rotationInDocument;
            Vector2D pan;
            var t = Vector2D.OrtY;
            pan = -t.Rotate(rotationInDocument);
            pan = CreateMirrorTransform().Transform(pan);
            return pan.GetAngle(-Vector2D.OrtY);
        }
    }
}
