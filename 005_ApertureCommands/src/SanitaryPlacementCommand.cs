/*
 * Adds fittings around the fixtures already in a room and beside its doors and windows, and
 * gathers every placement into one cumulative command. DoCommand copies the room's object list and
 * runs four fixture passes. Each pass filters that list by a subcategory code and places catalog
 * items relative to the fixture, to an element behind it or to a supporting mural. Two aperture
 * passes follow, and they need no list. Every placement builds the item, prepares a host
 * connector, gives both the same global point and matching rotations, then inserts the executed
 * AddRoomObjectCommand. The Get* helpers fetch catalog items by code, and a missing item usually
 * just skips its placement.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Sanitary;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Sanitary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    /// <summary>
    /// Command that fits out one room, either the room given at construction or the one resolved
    /// when the command runs.
    /// </summary>
    public class SanitaryPlacementCommand : RoomCommandBase3
    {
        /// <summary>
        /// Room to work on. It may be null here, in which case DoCommand replaces it with
        /// Get.CurRoom.
        /// </summary>
        private Room TargetRoom;

        /// <summary>
        /// Stores the room as given, null included; no lookup happens until DoCommand.
        /// </summary>
        public SanitaryPlacementCommand(string name, Room _room)
            : base(name)
        {
            TargetRoom = _room;
        }

        /// <summary>
        /// Resolves the room, runs the passes in a fixed order and returns the cumulative command
        /// holding every placement. Returns DoNothing when neither the stored room nor Get.CurRoom
        /// gives a room.
        /// </summary>
        protected override Command DoCommand()
        {
            if (TargetRoom == null)
            {
                TargetRoom = Get.CurRoom;
            }

            if (TargetRoom == null)
            {
                return DoNothing;
            }

            // Each helper inserts commands it has already executed into res, so the returned
            // command covers every object added by this run.
            UndoCumulativeCommand res = new UndoCumulativeCommand(this);
            // This is a separate list filled before any placement, so items added by the passes
            // are never picked up as fixtures by later passes, and all four fixture passes see the
            // same starting set.
            List<RoomObject> sanitaryFurniture = new List<RoomObject>();
            sanitaryFurniture.AddRange(TargetRoom.RoomObjects);

            // Fixture passes run first and the door and window passes last; the aperture passes
            // read no object list and place their items independently of the fixtures.
            MountSlabBathObjects(res, TargetRoom, sanitaryFurniture);
            MountStandBathObjects(res, TargetRoom, sanitaryFurniture);
            MountToiletSuiteObjects(res, TargetRoom, sanitaryFurniture);
            MountWashBasinObjects(res, TargetRoom, sanitaryFurniture);

            MountDoorObjects(res, TargetRoom);
            MountWindowObjects(res, TargetRoom);

            return res;
        }

        /// <summary>
        /// For each fixture of subcategory 507000, or whose description equals
        /// LOWER_CUPBOARDS_WITH_SINK_MOUNTED, places taps on or behind it, then a mixer, shower and
        /// tub along a nearby mural. Some early returns end the whole pass rather than moving on to
        /// the next fixture.
        /// </summary>
        private void MountSlabBathObjects(UndoCumulativeCommand res, Room room, List<RoomObject> sanitaryFurniture)
        {
            if (room == null)
            {
                return;
            }

            foreach (RoomObject sanitaryObj in sanitaryFurniture)
            {
                if (sanitaryObj.SanitaryObject == null)
                {
                    continue;
                }

                SanitaryObjectType sanitaryObjType = sanitaryObj.SanitaryObject.GetObjectType();
                if (sanitaryObjType == null)
                {
                    continue;
                }

                // Only these two kinds pass. The back-element search below applies to the 507000
                // kind only, so the description-matched kind always goes to the top-surface check.
                if ((int)sanitaryObjType.SubCategory.Type != 507000 &&
                    sanitaryObjType.Description != FrameworkStrings.LOWER_CUPBOARDS_WITH_SINK_MOUNTED)
                {
                    continue;
                }

                bool hasMounted = false;

                if ((int)sanitaryObjType.SubCategory.Type == 507000)
                {
                    // When a back element is found, MountTapAndMixer places items along it and the
                    // top-surface check is skipped for this fixture.
                    RoomElement back = FindBackElement(sanitaryObj, room, sanitaryFurniture);
                    if (back != null)
                    {
                        MountTapAndMixer(res, sanitaryObj, back);
                        hasMounted = true;
                    }
                }

                if (!hasMounted)
                {
                    AffineTransform trans = sanitaryObj.GetMatrix2D();
                    double z = sanitaryObj.GlobalMountingHeight + sanitaryObj.Height;
                    // Test point three quarters along the width and 40 into the depth, in global
                    // coordinates; the first tap is placed only if this point lies in the free
                    // area.
                    Point2D secPoint = trans.Transform(new Point2D(sanitaryObj.Width * (3 / 4.0), 40));
                    Point2D center = sanitaryObj.GetShapeOnGround().GetBounds().Center;

                    Area overlap =
                        SanitaryUtils.CalculateHorizontalIntersection(sanitaryObj, new Point3D(center, z - 20));

                    Object3D obj3d = sanitaryObj.Object3D.Clone();
                    Matrix4D rot = sanitaryObj.GlobalMatrix;
                    obj3d.CompileTransform(rot);
                    // Horizontal plane 10 below the fixture top, cut through the model after the
                    // fixture's global matrix was compiled into the clone. The outer rings of the
                    // cut are merged into spaceArea, the model's outline at that height.
                    Plane plane = new Plane(new Point3D(center, z - 10), Vector3D.OrtX,
                        Vector3D.OrtY, true);
                    RingCollection rings = RingTools.GetOutterRings(obj3d.BuildIntersection(plane));
                    Area spaceArea = new Area();
                    foreach (Ring ring in rings)
                    {
                        spaceArea.Add(RingTools.RingToArea(ring));
                    }

                    // The 1000 threshold skips fixtures whose cut is nearly empty. After the
                    // intersection is removed, the rest must be at least width times 50, for
                    // example 40000 for an 800-wide fixture. Otherwise the loop moves straight to
                    // the next fixture, and the mural step is skipped too.
                    double spaceRemain = spaceArea.CalculateArea();
                    if (overlap != null && spaceRemain > 1000)
                    {
                        // Both areas are moved by the footprint center before the subtraction, so
                        // they are compared after the same shift.
                        AffineTransform mountingSpaceTrans = AffineTransform.GetTranslateInstance(center.X, center.Y);
                        Area sanObjSlot = mountingSpaceTrans.CreateTransformedArea(overlap);
                        Area availableSpace = mountingSpaceTrans.CreateTransformedArea(spaceArea);

                        availableSpace.Subtract(sanObjSlot);

                        spaceRemain = availableSpace.CalculateArea();
                        if (spaceRemain < sanitaryObj.Width * 50)
                        {
                            continue;
                        }

                        // An empty tap list ends the whole pass, because the lookup does not
                        // depend on the fixture and would be empty for every later one.
                        List<ISanitary> listtap = GetTapList();
                        if (listtap.Count == 0)
                        {
                            return;
                        }

                        if (availableSpace.Contains(secPoint))
                        {
                            // First tap goes near the right end, at local x = width − tap width −
                            // 30 and y = 20, on the fixture's top. With an 800 width and a 60-wide
                            // tap it sits at x = 710.
                            RoomObject added = new RoomObject(listtap[0], true);

                            // Placement pattern used throughout: the fixture's connector is copied
                            // and its Location set to the global point mapped through its own
                            // matrix. The new item's global connector gets the same point and the
                            // fixture's rotation, and ObtainRotation then turns the copied
                            // connector to match.
                            AbstractConnector con = sanitaryObj.Connector.Copy();
                            Point3D lp = new Point3D(trans.Transform(new Point2D(sanitaryObj.Width -
                                                                                 added.Width - 30, 20)),
                                sanitaryObj.GlobalMountingHeight + sanitaryObj.Height);
                            Point3D lpa = con.Matrix.Transform(lp);
                            con.Location = lpa;

                            added.GlobalConnector.Location = lp;
                            added.GlobalConnector.RotationZ = sanitaryObj.GlobalConnector.RotationZ;
                            con.RotationZ = ObtainRotation(added.GlobalConnector, con);

                            // InvokeWithUndo(true) performs the add at once; res keeps what it
                            // returns so the add is part of the command DoCommand returns.
                            res.Insert(new AddRoomObjectCommand(added, con).InvokeWithUndo(true));
                        }

                        // The second tap's test point is half its own width and thickness mapped
                        // through the fixture's transform, near the fixture's local origin.
                        // Without a second tap the count check below stops it anyway.
                        if (listtap.Count > 1)
                        {
                            secPoint = trans.Transform(new Point2D(listtap[1].Width / 2, listtap[1].Thickness / 2));
                        }

                        if (listtap.Count > 1 && availableSpace.Contains(secPoint))
                        {
                            // Second tap sits at local (30, 20), the left end; unlike the first,
                            // its host connector keeps the copied rotation.
                            RoomObject added = new RoomObject(listtap[1], true);

                            AbstractConnector con = sanitaryObj.Connector.Copy();
                            Point3D lp = new Point3D(
                                trans.Transform(new Point2D(30, 20)), sanitaryObj.GlobalMountingHeight +
                                                                      sanitaryObj.Height);
                            Point3D lpa = con.Matrix.Transform(lp);
                            con.Location = lpa;

                            added.GlobalConnector.Location = lp;
                            added.GlobalConnector.RotationZ = sanitaryObj.GlobalConnector.RotationZ;

                            res.Insert(new AddRoomObjectCommand(added, con).InvokeWithUndo(true));
                        }
                    }
                }

                // The mural step runs for both kinds, whether or not taps were placed above; 100
                // is the allowed distance passed to FindSupportMural.
                ValueTuple<Mural, Segment2D> tuple = FindSupportMural(sanitaryObj, room, 100);

                if (tuple.Item2 == null)
                {
                    continue;
                }

                // dX is the fixture's width direction and nDX its normal. p1 and p2 are the
                // fixture's two front corners projected onto the mural side, so lengSegment is the
                // usable stretch along the mural.
                AffineTransform trans1 = sanitaryObj.GetMatrix2D();
                Vector2D dX = trans1.Transform(Vector2D.OrtX);
                Vector2D nDX = dX.Normal();
                double dist = 50;

                Segment2D segment = tuple.Item2;
                Mural mural = tuple.Item1;

                Point2D p1 = segment.Project(trans1.Transform(Point2D.Zero));
                Point2D p2 = segment.Project(
                    trans1.Transform(new Point2D(sanitaryObj.Width, 0)));
                double lengSegment = p1.Distance(p2);
                Point2D mid = Point2D.GetMiddlePoint(p1, p2);
                // elementZ is the mural top. facZ is the top surface's GetThickness at a point 60
                // along nDX from the middle, and it is added to elementZ so items sit at that
                // surface level.
                double elementZ = mural.GlobalMountingHeight + mural.Height;
                double facZ =
                    mural.TopFace.Surface.GetThickness(mural.TopFace.Surface.Project(new Point3D(mid + 60 * nDX, elementZ)),
                        false);

                // tapMixer goes 50 from p1 and is pushed its thickness plus 10 along nDX. Its
                // width plus 50 is then taken off the remaining length.
                ISanitary tapMixer = GetItemFromDatabase("1113");
                if (tapMixer != null)
                {
                    RoomObject added = new RoomObject(tapMixer, true);

                    mid = p1 + dist * dX + (added.Thickness + 10) * nDX;
                    Point3D lp = new Point3D(mid, elementZ + facZ);
                    AbstractConnector conn = sanitaryObj.Connector.Copy();
                    conn.Location = conn.Matrix.Transform(lp);

                    added.GlobalConnector.Location = lp;
                    added.GlobalConnector.RotationZ = sanitaryObj.GlobalConnector.RotationZ;

                    res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));

                    lengSegment -= added.Width + dist;
                }

                // The shower is laid from the p2 end. rest is what remains after its width, and a
                // negative rest ends the whole pass. The gap to p2 is 50, or rest if smaller.
                // Example: a 1200 segment with a 100-wide mixer leaves 1050; a 400 shower gives
                // rest 650 and gap 50, so it starts 450 before p2.
                ISanitary shower = GetItemFromDatabase("872");
                if (shower != null)
                {
                    double rest = lengSegment - shower.Width;
                    if (rest < 0)
                    {
                        return;
                    }

                    dist = Math.Min(rest, dist);

                    RoomObject added = new RoomObject(shower, true);

                    mid = p2 - (dist + shower.Width) * dX + (added.Thickness + 10) * nDX;
                    Point3D lp = new Point3D(mid, elementZ + facZ);
                    AbstractConnector conn = sanitaryObj.Connector.Copy();
                    conn.Location = conn.Matrix.Transform(lp);

                    added.GlobalConnector.Location = lp;
                    added.GlobalConnector.RotationZ = sanitaryObj.GlobalConnector.RotationZ;

                    res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));

                    // tub is centred on the shower's span and pushed a further tub thickness plus
                    // 10 along nDX from the shower's point, keeping the shower's height.
                    ISanitary tub = GetItemFromDatabase("1060");
                    if (tub != null)
                    {
                        lp = new Point3D(mid + ((shower.Width - tub.Width) / 2) * dX + (tub.Thickness + 10) * nDX,
                            lp.Z);
                        added = new RoomObject(tub, true);

                        conn = sanitaryObj.Connector.Copy();
                        conn.Location = conn.Matrix.Transform(lp);

                        added.GlobalConnector.Location = lp;
                        added.GlobalConnector.RotationZ = sanitaryObj.GlobalConnector.RotationZ;

                        res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));
                    }
                }
            }
        }

        /// <summary>
        /// Looks for what stands behind the fixture at its footprint centre. Furniture of
        /// subcategory 302000 is checked first, then murals. A candidate's footprint must contain
        /// that centre, and its height span must overlap the band from 100 below the fixture's base
        /// up to the fixture's top. The first match in list order wins; otherwise null.
        /// </summary>
        private RoomElement FindBackElement(RoomObject sanitaryObj, Room room, List<RoomObject> sanitaryFurniture)
        {
            Point2D center = sanitaryObj.GetShapeOnGround().GetBounds().Center;

            foreach (RoomObject sObject in sanitaryFurniture)
            {
                // Objects without a sanitary type are skipped. The fixture itself never matches,
                // since the caller only passes 507000 fixtures and this search needs 302000.
                SanitaryObjectType type = sObject.SanitaryObject?.GetObjectType();
                if (type == null)
                {
                    continue;
                }

                Area shape = sObject.GetShapeOnGround();

                if (sObject.GlobalMountingHeight > sanitaryObj.GlobalMountingHeight + sanitaryObj.Height ||
                    sObject.GlobalMountingHeight + sObject.Height < sanitaryObj.GlobalMountingHeight - 100)
                {
                    continue;
                }

                if ((int)type.SubCategory.Type != 302000)
                {
                    continue;
                }

                if (shape.Contains(center))
                {
                    return sObject;
                }
            }

            // The mural fallback uses the same height band and centre test, without any type
            // filter.
            foreach (Mural mural in room.Murals)
            {
                Area shape = mural.GetShapeOnGround();

                if (mural.GlobalMountingHeight > sanitaryObj.GlobalMountingHeight + sanitaryObj.Height ||
                    mural.GlobalMountingHeight + mural.Height < sanitaryObj.GlobalMountingHeight - 100)
                {
                    continue;
                }

                if (shape.Contains(center))
                {
                    return mural;
                }
            }

            return null;
        }

        /// <summary>
        /// Places items along the back element's edge, on the free stretches left beside the
        /// fixture. That edge runs along the element's local X from 0 to its width, and the four
        /// corners of the fixture's footprint go to GetAvailableSegment. Item2 gets a
        /// softener-washer and possibly a wash basin, laid forward along vectX. Item1 gets a
        /// commercial softener or the wash objects, laid backward from the fixture.
        /// </summary>
        private void MountTapAndMixer(UndoCumulativeCommand res, RoomObject sanitaryObj, RoomElement back)
        {
            AffineTransform transRoom = back.GetMatrix2D();
            Segment2D backRegion = new Segment2D(transRoom.Transform(Point2D.Zero),
                transRoom.Transform(new Point2D(back.Width, 0)));

            AffineTransform transSanObj = sanitaryObj.GetMatrix2D();
            List<Point2D> objLimits = new List<Point2D>
            {
                transSanObj.Transform(Point2D.Zero),
                transSanObj.Transform(new Point2D(sanitaryObj.Width, 0)),
                transSanObj.Transform(new Point2D(0, sanitaryObj.Thickness)),
                transSanObj.Transform(new Point2D(sanitaryObj.Width, sanitaryObj.Thickness))
            };

            ValueTuple<Segment2D, Segment2D> tuple = GetAvailableSegment(backRegion, objLimits);

            if (tuple.Item1 == null && tuple.Item2 == null)
            {
                return;
            }

            Vector2D vectX = transRoom.Transform(Vector2D.OrtX);
            // nVectX is the reverse of vectX's normal; offsets along it move items off the back
            // edge.
            Vector2D nVectX = -vectX.Normal();

            RoomObject added = null;
            ISanitary softenerWasher = GetItemFromDatabase("2788");

            // The softener-washer needs Item2 longer than its own width. p1 and p2 are ordered so
            // that p1 is the end lower along vectX, and the item is placed 50 past p1 and 50 out
            // along nVectX.
            if (softenerWasher != null && tuple.Item2 != null && tuple.Item2.Length > softenerWasher.Width)
            {
                ISanitary san = softenerWasher;
                bool reverseFirst = tuple.Item2.Vector * vectX < 0;
                Point2D p1 = reverseFirst ? tuple.Item2.P2 : tuple.Item2.P1;
                Point2D p2 = reverseFirst ? tuple.Item2.P1 : tuple.Item2.P2;

                added = new RoomObject(san, true);
                Point2D mid = p1 + 50 * vectX + 50 * nVectX;

                AbstractConnector conn = back.Connector.Copy();
                Point3D lp = new Point3D(mid, back.GlobalMountingHeight + back.Height);
                conn.Location = conn.Matrix.Transform(lp);

                added.GlobalConnector.Location = lp;
                added.GlobalConnector.RotationZ = back.GlobalConnector.RotationZ;
                conn.RotationZ = ObtainRotation(added.GlobalConnector, conn);

                res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));

                // p1 moves to the softener's far end. The wash basin is placed only if the
                // distance left to p2 exceeds its width. It sits 20 short of p2 and is centred on
                // the fixture's depth by half the thickness difference; for example, a 600-deep
                // fixture and a 400-deep basin give an offset of 100.
                p1 = mid + san.Width * vectX;
                ISanitary washBasin = GetWashBasin();

                if (washBasin != null && p1.Distance(p2) > washBasin.Width)
                {
                    added = new RoomObject(washBasin, true);
                    mid = p2 - (20 + washBasin.Width) * vectX +
                          ((sanitaryObj.Thickness - washBasin.Thickness) / 2) * nVectX;

                    conn = back.Connector.Copy();
                    lp = new Point3D(mid, back.GlobalMountingHeight + back.Height);
                    conn.Location = conn.Matrix.Transform(lp);

                    added.GlobalConnector.Location = lp;
                    added.GlobalConnector.RotationZ = back.GlobalConnector.RotationZ;
                    conn.RotationZ = ObtainRotation(added.GlobalConnector, conn);

                    res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));
                }
            }
            // Near side: Item1 must be longer than 50. Here p1 is the end higher along vectX, next
            // to the fixture, and items are placed backward from it.
            if (tuple.Item1 != null && tuple.Item1.Length > 50)
            {
                double dist = 50;

                List<ISanitary> washObjects = new List<ISanitary>();
                ISanitary commercialSoftener = GetItemFromDatabase("2971");

                ISanitary washTable = GetWashTable();
                if (washTable != null)
                {
                    washObjects.Add(washTable);
                }

                ISanitary laundryWashBasin = GetLaundryBasin();
                if (laundryWashBasin != null)
                {
                    washObjects.Add(laundryWashBasin);
                }

                // With no commercial softener and no wash objects, the method ends. Only one of
                // the two fills this stretch, and the softener takes precedence when its width
                // plus 50 fits in the length.
                if (washObjects.Count == 0 && commercialSoftener == null)
                {
                    return;
                }

                bool reverse = tuple.Item1.Vector * vectX < 0;

                Point2D p1 = reverse ? tuple.Item1.P1 : tuple.Item1.P2;
                Point2D p2 = reverse ? tuple.Item1.P2 : tuple.Item1.P1;

                if (commercialSoftener != null && commercialSoftener.Width + dist <= tuple.Item1.Length)
                {
                    added = new RoomObject(commercialSoftener, true);
                    // Example: with p1 at 1000 along vectX and a 300-wide softener, the softener
                    // starts at 650 and ends 50 before p1.
                    Point2D mid = p1 - (dist + commercialSoftener.Width) * vectX + 50 * nVectX;

                    AbstractConnector con2 = back.Connector.Copy();
                    Point3D lp = new Point3D(mid, back.GlobalMountingHeight + back.Height);
                    con2.Location = con2.Matrix.Transform(lp);

                    added.GlobalConnector.Location = lp;
                    added.GlobalConnector.RotationZ = back.GlobalConnector.RotationZ;
                    con2.RotationZ = ObtainRotation(added.GlobalConnector, con2);

                    res.Insert(new AddRoomObjectCommand(added, con2).InvokeWithUndo(true));
                }
                else if (washObjects.Count > 0)
                {
                    // Wash objects are tried in list order, wash table before laundry basin.
                    foreach (ISanitary san in washObjects)
                    {
                        if (p2.Distance(p1) < san.Width + dist)
                        {
                            continue;
                        }

                        added = new RoomObject(san, true);
                        Point2D mid = p1 - (dist + san.Width) * vectX + 50 * nVectX;

                        AbstractConnector con2 = back.Connector.Copy();
                        Point3D lp = new Point3D(mid, back.GlobalMountingHeight + back.Height);
                        Point3D lpa = con2.Matrix.Transform(lp);
                        con2.Location = lpa;

                        added.GlobalConnector.Location = lp;
                        added.GlobalConnector.RotationZ = back.GlobalConnector.RotationZ;
                        con2.RotationZ = ObtainRotation(added.GlobalConnector, con2);

                        res.Insert(new AddRoomObjectCommand(added, con2).InvokeWithUndo(true));

                        // Each listed item moves the cursor back by its width plus 50. An item
                        // whose width plus 50 exceeds the remaining distance is skipped without
                        // moving it, so no item reaches past the start of the segment.
                        p1 -= (san.Width + dist) * vectX;
                    }
                }
            }
        }

        /// <summary>
        /// For each fixture of subcategory 501000, places a tap in front of it at floor level.
        /// Unless ObjectCombination.IsFreeStandingBath is true, it also places a drain on its top
        /// and one hook on a mural beside one of its ends.
        /// </summary>
        private void MountStandBathObjects(UndoCumulativeCommand res, Room room, List<RoomObject> sanitaryFurniture)
        {
            foreach (RoomObject sanitaryObj in sanitaryFurniture)
            {
                if (sanitaryObj.SanitaryObject == null)
                {
                    continue;
                }

                SanitaryObjectType sanitaryObjType = sanitaryObj.SanitaryObject?.GetObjectType();
                if (sanitaryObjType == null)
                {
                    continue;
                }

                if ((int)sanitaryObjType.SubCategory.Type != 501000)
                {
                    continue;
                }

                AffineTransform trans = sanitaryObj.GetMatrix2D();
                Vector2D dVect = trans.Transform(Vector2D.OrtX);
                Vector2D nDVect = dVect.Normal();
                ISanitary tapAA = GetTapAASink();

                if (tapAA != null)
                {
                    RoomObject match = new RoomObject(tapAA, true);
                    // Tap point: from the fixture's connector location, shifted along the width by
                    // half the width difference so the tap is centred, then thickness plus 50
                    // against the normal. Its height is the floor surface's GetThickness at that
                    // point.
                    Point2D p = sanitaryObj.GlobalConnector.Location.ToPointXY() +
                                ((sanitaryObj.Width - match.Width) / 2) * dVect -
                                (sanitaryObj.Thickness + 50) * nDVect;
                    AbstractConnector con = sanitaryObj.Connector.Copy();
                    Point3D lp = new Point3D(p,
                        room.Floor.Face.Surface.GetThickness(p, false));
                    Point3D lpa = con.Matrix.Transform(lp);
                    con.Location = lpa;

                    match.GlobalConnector.Location = lp;
                    match.GlobalConnector.RotationZ = sanitaryObj.GlobalConnector.RotationZ;

                    res.Insert(new AddRoomObjectCommand(match, con).InvokeWithUndo(true));
                }

                if (!ObjectCombination.IsFreeStandingBath(sanitaryObj.SanitaryObject))
                {
                    ISanitary drain = GetDrain();
                    if (drain != null)
                    {
                        RoomObject added = new RoomObject(drain, true);

                        // The drain sits 30 back against the width direction from the connector
                        // location, set in along the normal by the fixture thickness minus three
                        // quarters of the drain thickness, at the fixture's top height.
                        Point2D p = sanitaryObj.GlobalConnector.Location.ToPointXY() -
                                    30 * dVect -
                                    (sanitaryObj.Thickness - added.Thickness * (3 / 4.0)) * nDVect;
                        AbstractConnector conn = sanitaryObj.Connector.Copy();
                        Point3D lp = new Point3D(p,
                            sanitaryObj.GlobalMountingHeight + sanitaryObj.Height);
                        conn.Location = conn.Matrix.Transform(lp);
                        // The host connector is turned by 10 degrees first, and the drain's
                        // rotation is derived from it with ObtainObjectRotation, so the drain
                        // follows that tilt.
                        conn.RotationZ -= 10;

                        added.GlobalConnector.RotationZ = ObtainObjectRotation(added.GlobalConnector, conn);
                        added.GlobalConnector.Location = lp;

                        res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));
                    }

                    // Hook candidates lie just past the left end (pl) and the right end (pr) at
                    // half the depth, each pushed out by the hook thickness.
                    ISanitary hook = GetHook();
                    if (hook != null)
                    {
                        Point2D pl = trans.Transform(new Point2D(0, sanitaryObj.Thickness / 2));

                        Point2D p1 = pl - hook.Thickness * dVect;

                        Point2D pr = trans.Transform(
                            new Point2D(sanitaryObj.Width, sanitaryObj.Thickness / 2));
                        Point2D p2 = pr + hook.Thickness * dVect;

                        // Murals are tried in room order. A mural qualifies when its top is less
                        // than 100 below the fixture top, or higher, and its top region contains a
                        // projected candidate, the left one preferred. The first qualifying mural
                        // gets the hook and the search stops.
                        foreach (Mural mural in room.Murals)
                        {
                            double z = mural.GlobalMountingHeight + mural.Height;

                            if (sanitaryObj.GlobalMountingHeight +
                                sanitaryObj.Height - z >= 100)
                            {
                                continue;
                            }

                            Area area = mural.TopFace?.Surface?.MainRegion?.Area;

                            if (area == null)
                            {
                                continue;
                            }

                            Point2D m1 = mural.TopFace.Surface.Project(new Point3D(p1, z));
                            Point2D m2 = mural.TopFace.Surface.Project(new Point3D(p2, z));
                            Point2D p = Point2D.NaN;

                            if (area.Contains(m1))
                            {
                                p = m1;
                            }
                            else if (area.Contains(m2))
                            {
                                p = m2;
                            }

                            if (Point2D.IsNaN(p))
                            {
                                continue;
                            }

                            RoomObject added = new RoomObject(hook, true);

                            // The hook position uses pl or pr, not the projected point: 10 beyond
                            // the end plus, on the left, the hook thickness, then half the hook
                            // width back against the normal.
                            Point2D mid = p == m1
                                ? pl - (hook.Thickness + 10) * dVect -
                                  (hook.Width / 2) * nDVect
                                : pr + 10 * dVect -
                                  (hook.Width / 2) * nDVect;

                            // offSet, the surface's GetThickness at the projected point, sets the
                            // hook's height above the mural top.
                            double offSet = mural.TopFace.Surface.GetThickness(p, false);

                            AbstractConnector conn = sanitaryObj.Connector.Copy();
                            Point3D lp = new Point3D(mid, z + offSet);
                            conn.Location = conn.Matrix.Transform(lp);

                            // The hook's rotation is the angle from its X axis to nDVect, stored
                            // in degrees. The host connector rotation is the angle from its own X
                            // axis to the hook's axis turned back by that amount, the same
                            // calculation as ObtainRotation.
                            double rotation = added.GlobalConnector.OrtX
                                .GetAngle(new Vector3D(nDVect, 0));
                            added.GlobalConnector.RotationZ = rotation * 180 / Math.PI;

                            Vector3D vect = Matrix4D.BuildRotation(Vector3D.OrtZ, -rotation)
                                .Transform(added.GlobalConnector.OrtX);
                            Vector3D vect2 = conn.Matrix.Transform(Vector3D.OrtX);

                            conn.RotationZ = vect2.GetAngle(vect) * 180 / Math.PI;

                            added.GlobalConnector.Location = lp;

                            res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each fixture of subcategory 702000, places at most one urinal fixer and one urinal
        /// cap, fetched anew for each fixture. The fixer goes in front of a nearby wash object if
        /// one is found, otherwise toward the first open side of the fixture. The cap goes on a
        /// wall-like face beside the fixture, at a spot that CheckMountingSpot clears.
        /// </summary>
        private void MountToiletSuiteObjects(UndoCumulativeCommand res, Room room, List<RoomObject> sanitaryFurniture)
        {
            foreach (RoomObject sanitaryObj in sanitaryFurniture)
            {
                if (sanitaryObj.SanitaryObject == null)
                {
                    continue;
                }

                SanitaryObjectType sanitaryObjType = sanitaryObj.SanitaryObject?.GetObjectType();
                if (sanitaryObjType == null)
                {
                    continue;
                }

                if ((int)sanitaryObjType.SubCategory.Type != 702000)
                {
                    continue;
                }

                ISanitary urinalFixer = GetUrinalFixer();
                ISanitary urinalCap = GetUrinalCap();

                // Having neither item ends the whole pass; the lookups do not depend on the
                // fixture.
                if (urinalFixer == null && urinalCap == null)
                {
                    return;
                }

                AffineTransform trans = sanitaryObj.GetMatrix2D();

                // p is the centre of the fixture's footprint in global coordinates. It is used to
                // find a wash object and later to choose the cap position on its face.
                Point2D p = trans.Transform(new Point2D(sanitaryObj.Width / 2, sanitaryObj.Thickness / 2));

                RoomObject washObj = FindWashSanitaryObject(room, p, sanitaryFurniture);
                if (washObj != null)
                {
                    AffineTransform trans3 = washObj.GetMatrix2D();
                    Vector2D v5 = trans3.Transform(Vector2D.OrtY),
                        v1 = trans3.Transform(Vector2D.OrtX);
                    if (urinalFixer != null)
                    {
                        AbstractConnector con = washObj.Connector.Copy();
                        // Height is the larger of the fixture's top and the floor surface's
                        // GetThickness 200 along the wash object's Y axis from p. The fixer is
                        // centred on p by moving back half its width along the wash object's X
                        // axis.
                        double z = room.Floor.Surface.GetThickness(p + 200 * v5, false);

                        double z3 = Math.Max(sanitaryObj.GlobalMountingHeight + sanitaryObj.Height, z);
                        Point3D lp = new Point3D(p, z3) - ((urinalFixer.Width / 2) * new Vector3D(v1, 0));
                        con.Location = con.Matrix.Transform(lp);

                        RoomObject added2 = new RoomObject(urinalFixer, true);
                        added2.GlobalConnector.Location = lp;
                        added2.GlobalConnector.RotationZ = washObj.GlobalConnector.RotationZ;
                        con.RotationZ = ObtainRotation(added2.GlobalConnector, con);

                        res.Insert(new AddRoomObjectCommand(added2, con).InvokeWithUndo(true));

                        // Clearing urinalFixer keeps the direction loop below from placing a
                        // second fixer for this fixture.
                        urinalFixer = null;
                    }
                }

                Vector2D dVect = trans.Transform(Vector2D.OrtX);
                Vector2D nDVect = dVect.Normal();
                // Four rays, each 1000 long, start at the middles of the fixture's sides: pl and
                // pr on the two width edges run along ±nDVect, and p1 and p2 on the two depth
                // edges run along ±dVect. Each ray keeps its direction so it can be matched
                // against face normals, and fList[i] holds the face hit by ray i.
                Point2D pl = trans.Transform(new Point2D(sanitaryObj.Width / 2,
                    0));
                Point2D pr = trans.Transform(new Point2D(sanitaryObj.Width / 2,
                    sanitaryObj.Thickness));
                Point2D p1 = trans.Transform(new Point2D(0,
                    sanitaryObj.Thickness / 2));
                Point2D p2 = trans.Transform(new Point2D(sanitaryObj.Width,
                    sanitaryObj.Thickness / 2));

                double z2 = 1000;

                List<ConstructionFace> fList = new List<ConstructionFace>(4)
                    { null, null, null, null };

                List<ValueTuple<Segment2D, Vector2D>> rays = new List<ValueTuple<Segment2D, Vector2D>>();
                rays.Add(new ValueTuple<Segment2D, Vector2D>(new Segment2D(pl, pl + (z2 * nDVect)), nDVect));
                rays.Add(new ValueTuple<Segment2D, Vector2D>(new Segment2D(pr, pr - (z2 * nDVect)), -nDVect));
                rays.Add(new ValueTuple<Segment2D, Vector2D>(new Segment2D(p1, p1 - (z2 * dVect)), -dVect));
                rays.Add(new ValueTuple<Segment2D, Vector2D>(new Segment2D(p2, p2 + (z2 * dVect)), dVect));

                // Candidate faces are the room's wall faces plus the faces of murals whose base is
                // within 1 of zero and that are at least 200 tall. Such a mural must be a
                // StandardMural, a FreeOutlinedMural, or a FreeMural taller than 1500.
                List<ConstructionFace> faces = new List<ConstructionFace>();
                faces.AddRange(room.WallFaces);
                foreach (Mural mural in room.Murals)
                {
                    if (Math.Abs(mural.GlobalMountingHeight) > 1)
                    {
                        continue;
                    }

                    if (mural.Height < 200)
                    {
                        continue;
                    }

                    if (!(mural is StandardMural) &&
                        (!(mural is FreeMural) || !(mural.Height > 1500)) &&
                        !(mural is FreeOutlinedMural))
                    {
                        continue;
                    }

                    faces.AddRange(mural.Faces);
                }

                // Faces whose construction is not based within 1 of zero are ignored.
                foreach (ConstructionFace face in faces)
                {
                    if (Math.Abs(face.Construction.GlobalMountingHeight) > 1)
                    {
                        continue;
                    }

                    Segment2D seg = new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
                    Vector2D vec = seg.Normal;

                    for (int i = 0; i < rays.Count; i++)
                    {
                        // A face fills the first empty ray whose direction equals the face normal
                        // within 0.001 and whose segment crosses the face. Each face fills at most
                        // one ray and a filled slot is never overwritten, so list order decides
                        // between faces.
                        if (fList[i] != null || Math.Abs((rays[i].Item2 * vec) - 1) >= 0.001 ||
                            !seg.CrossedWith(rays[i].Item1, true))
                        {
                            continue;
                        }

                        fList[i] = face;
                        break;
                    }
                }

                // Directions are handled in ray order. A direction with no face takes the fixer if
                // it is still unplaced, and a direction with a face takes the cap if it is still
                // unplaced. The loop stops once both are placed.
                for (int i = 0; i < fList.Count; i++)
                {
                    if (urinalFixer == null && urinalCap == null)
                    {
                        break;
                    }

                    if (fList[i] == null)
                    {
                        if (urinalFixer != null)
                        {
                            // The fixer's height is the floor level 100 along the ray, or the
                            // fixture's top if higher. It sits at the ray start moved back half
                            // its width along the ray's normal, turned by the angle from the Y
                            // axis to the reversed ray.
                            Point2D p3 = rays[i].Item1.P1 + 100 * rays[i].Item2;

                            AbstractConnector con = sanitaryObj.Connector.Copy();
                            double z = room.Floor.Surface.GetThickness(p3, false);

                            double z3 = Math.Max(sanitaryObj.GlobalMountingHeight + sanitaryObj.Height, z);

                            Vector2D dir = rays[i].Item2.Normal();
                            dir.Normalize();
                            Point3D lp = new Point3D(rays[i].Item1.P1, z3) -
                                         ((urinalFixer.Width / 2) * new Vector3D(dir, 0));

                            Point3D lpa = con.Matrix.Transform(lp);
                            con.Location = lpa;

                            RoomObject added = new RoomObject(urinalFixer, true);
                            added.GlobalConnector.Location = lp;
                            AbstractConnector lc = added.GlobalConnector;
                            Vector2D v1 = Vector2D.OrtY;
                            lc.RotationZ = v1.GetAngle(-rays[i].Item1.Vector) * 180 / Math.PI;
                            con.RotationZ = ObtainRotation(added.GlobalConnector, con);

                            res.Insert(new AddRoomObjectCommand(added, con).InvokeWithUndo(true));

                            urinalFixer = null;
                        }
                    }
                    else if (urinalCap != null)
                    {
                        // The cap needs a face at least 1300 long. Its start pm is the projection
                        // of p moved 1000 along the face direction and 30 along n; pb and pa are
                        // its middle and far end, half and full cap width further on.
                        double bMounting = urinalCap.GetDefaultMountingHeight(urinalCap.Height);
                        ConstructionFace officialFace = fList[i];
                        Segment2D seg = new Segment2D(officialFace.GlobalStartPoint, officialFace.GlobalEndPoint);

                        if (seg.Length >= 1300)
                        {
                            Point2D p3 = seg.Project(p);

                            if (!p3.IsNaN())
                            {
                                Vector2D d = officialFace.Direction;
                                Vector2D n = -d.Normal();

                                Vector2D v = 30 * n;

                                Point2D pm = p3 + (1000 * d) + v;
                                Point2D pb = pm + (urinalCap.Width / 2) * d;
                                Point2D pa = pm + urinalCap.Width * d;

                                // Up to five tries shift the spot by 0, 100, 200, 300 and 400
                                // along the face, first forward and then backward. Each try needs
                                // its span inside the segment ends and a clear CheckMountingSpot.
                                // Example: j = 2 tests pm + 200 first, then pm − 200, and a
                                // backward success uses that try's far end ppa as the point.
                                for (int j = 0; j < 5; j++)
                                {
                                    Vector2D t = (j * 100) * d;
                                    Point2D pmt, ppb, ppa;
                                    bool can;

                                    pmt = pm + t;
                                    ppb = pb + t;
                                    ppa = pa + t;

                                    // Forward try: pm + t must lie past P1 and pa + t before P2
                                    // along d.
                                    can = new Vector2D(seg.P1, pmt) * d > 0 &&
                                          new Vector2D(seg.P2, ppa) * d < 0;

                                    if (can)
                                    {
                                        can = CheckMountingSpot(room, fList[i], pmt, ppb, ppa, bMounting,
                                            urinalCap.Height, sanitaryFurniture);
                                    }

                                    Point2D mid = Point2D.NaN;
                                    if (can)
                                    {
                                        mid = pmt;
                                    }
                                    else
                                    {
                                        pmt = pm - t;
                                        ppb = pb - t;
                                        ppa = pa - t;

                                        can = new Vector2D(seg.P1, ppa) * d > 0 &&
                                              new Vector2D(seg.P2, pmt) * d < 0;

                                        if (can)
                                        {
                                            can = CheckMountingSpot(room, fList[i], pmt, ppb, ppa, bMounting,
                                                urinalCap.Height, sanitaryFurniture);
                                        }

                                        if (can)
                                        {
                                            mid = ppa;
                                        }
                                    }

                                    if (!can || Point2D.IsNaN(mid))
                                    {
                                        continue;
                                    }

                                    // The cap gets a new connector on the face. Its point is the
                                    // chosen spot projected onto the face at bMounting height and
                                    // moved off the surface by GetThickness along n. The connector
                                    // rotation is fixed at 0 and the cap's rotation is derived
                                    // from it.
                                    SideFaceConnector con = new SideFaceConnector(officialFace);

                                    Point2D pc = officialFace.Surface.Project(new Point3D(mid, bMounting));

                                    double z = officialFace.Surface.GetThickness(pc, false);
                                    Point3D lp = officialFace.Surface.TransformTo3D(pc) + z * new Vector3D(n, 0);

                                    con.Location = con.Matrix.Transform(lp);

                                    RoomObject added = new RoomObject(urinalCap, true);
                                    added.GlobalConnector.Location = lp;

                                    con.RotationZ = 0;
                                    added.GlobalConnector.RotationZ =
                                        ObtainObjectRotation(added.GlobalConnector, con);

                                    res.Insert(new AddRoomObjectCommand(added, con).InvokeWithUndo(true));

                                    urinalCap = null;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false if any of the three sample points is blocked, otherwise true. It first
        /// checks the regions connected to the face's main region against each point projected onto
        /// the face at top (z + height) and mid height (z + height / 2). It then checks every
        /// object and mural whose vertical span overlaps z to z + height against the points in its
        /// ground footprint.
        /// </summary>
        private bool CheckMountingSpot(Room room, ConstructionFace face, Point2D p1, Point2D p2, Point2D p3, double z,
            double height, List<RoomObject> sanitaryFurniture)
        {
            foreach (Region region in face.Surface.MainRegion.Connections)
            {
                Area area = region.Area;

                Point2D mp = face.Surface.Project(new Point3D(p1, z + height));

                if (area.Contains(mp) ||
                    area.Contains(face.Surface.Project(new Point3D(p1,
                        z + height / 2))) ||
                    area.Contains(face.Surface.Project(new Point3D(p2,
                        z + height))) ||
                    area.Contains(face.Surface.Project(new Point3D(p2,
                        z + height / 2))) ||
                    area.Contains(face.Surface.Project(new Point3D(p3,
                        z + height))) ||
                    area.Contains(face.Surface.Project(new Point3D(p3,
                        z + height / 2))))
                {
                    return false;
                }
            }

            // Objects lying wholly below z or wholly above z + height cannot block the spot and
            // are skipped.
            foreach (RoomObject roomObj in sanitaryFurniture)
            {
                if (roomObj.GlobalMountingHeight + roomObj.Height < z)
                {
                    continue;
                }

                if (roomObj.GlobalMountingHeight > z + height)
                {
                    continue;
                }

                Area outer = roomObj.GetShapeOnGround();

                if (outer.Contains(p1) || outer.Contains(p2) || outer.Contains(p3))
                {
                    return false;
                }
            }

            foreach (Mural mural in room.Murals)
            {
                Area outer = mural.GetShapeOnGround();

                if (mural.GlobalMountingHeight + mural.Height < z)
                {
                    continue;
                }

                if (mural.GlobalMountingHeight > z + height)
                {
                    continue;
                }

                if (outer.Contains(p1) || outer.Contains(p2) || outer.Contains(p3))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// For each fixture of subcategory 508000 with a supporting mural within 50, places the
        /// first item from GetWashBasinAASanitaries and a softening tank along the mural top. Both
        /// are set their own thickness plus 10 off the mural side.
        /// </summary>
        private void MountWashBasinObjects(UndoCumulativeCommand res, Room room, List<RoomObject> sanitaryFurniture)
        {
            if (room == null)
            {
                return;
            }

            foreach (RoomObject sanitaryObj in sanitaryFurniture)
            {
                if (sanitaryObj.SanitaryObject == null)
                {
                    continue;
                }

                SanitaryObjectType sanitaryObjType = sanitaryObj.SanitaryObject?.GetObjectType();
                if (sanitaryObjType == null)
                {
                    continue;
                }

                if ((int)sanitaryObjType.SubCategory.Type != 508000)
                {
                    continue;
                }

                // 50 limits how far the fixture may stand off its own StandardMural host; with no
                // supporting mural the fixture is skipped.
                ValueTuple<Mural, Segment2D> tuple = FindSupportMural(sanitaryObj, room, 50);
                Mural mural = tuple.Item1;
                Segment2D segment = tuple.Item2;

                if (segment == null)
                {
                    continue;
                }

                List<ISanitary> listTap = GetWashBasinAASanitaries();
                ISanitary softeningTank = GetSofteningTank();

                // Having neither item ends the whole pass for all remaining fixtures.
                if (listTap.Count == 0 && softeningTank == null)
                {
                    return;
                }

                AffineTransform trans1 = sanitaryObj.GetMatrix2D();
                Vector2D dX = trans1.Transform(Vector2D.OrtX);

                Vector2D nDX = dX.Normal();

                double dist = 50;

                Point2D p1 = segment.Project(trans1.Transform(Point2D.Zero));
                Point2D p2 = segment.Project(
                    trans1.Transform(new Point2D(sanitaryObj.Width, 0)));

                double lengSegment = p1.Distance(p2);

                Point2D mid = Point2D.GetMiddlePoint(p1, p2);

                // Height is the mural top plus the top surface's GetThickness at a point 60 in
                // along nDX, as in MountSlabBathObjects.
                double elementZ = mural.GlobalMountingHeight + mural.Height;
                double facZ = mural.TopFace.Surface.GetThickness(
                    mural.TopFace.Surface.Project(new Point3D(
                        mid + 60 * nDX, elementZ)), false);

                if (listTap.Count > 0)
                {
                    RoomObject added = new RoomObject(listTap[0], true);

                    // If the tank, the tap and 150 fit in the length, the tap is centred in the
                    // stretch after the tank. Example: length 1000, tank 300, tap 100 gives rest =
                    // 650, so the tap starts 50 + 300 + 325 − 50 = 625 from p1. Otherwise the tap
                    // starts its width plus 50 before the middle of p1 and p2.
                    if (softeningTank != null && softeningTank.Width + added.Width + 3 * dist < lengSegment)
                    {
                        double rest = lengSegment - (dist + softeningTank.Width);
                        mid = p1 + (dist + softeningTank.Width + rest / 2 - added.Width / 2) * dX +
                              (added.Thickness + 10) * nDX;
                    }
                    else
                    {
                        mid = mid - (dist + added.Width) * dX + (added.Thickness + 10) * nDX;
                    }

                    Point3D lp = new Point3D(mid, elementZ + facZ);
                    AbstractConnector conn = sanitaryObj.Connector.Copy();
                    conn.Location = conn.Matrix.Transform(lp);

                    added.GlobalConnector.Location = lp;
                    added.GlobalConnector.RotationZ = sanitaryObj.GlobalConnector.RotationZ;

                    res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));

                    // The length left for the tank becomes the distance from p1 to the tap point,
                    // which also counts the offset along nDX.
                    lengSegment = p1.Distance(mid);
                }

                // The tank sits 50 from p1, and only if that length exceeds its width plus 50.
                if (softeningTank != null && lengSegment > softeningTank.Width + dist)
                {
                    RoomObject added = new RoomObject(softeningTank, true);
                    mid = p1 + dist * dX + (added.Thickness + 10) * nDX;

                    AbstractConnector conn = sanitaryObj.Connector.Copy();
                    Point3D lp = new Point3D(mid, elementZ + facZ);
                    conn.Location = conn.Matrix.Transform(lp);

                    added.GlobalConnector.Location = lp;
                    added.GlobalConnector.RotationZ = sanitaryObj.GlobalConnector.RotationZ;

                    res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));
                }
            }
        }

        /// <summary>
        /// Finds a StandardMural side parallel to the fixture's width direction. If the fixture is
        /// hosted on a StandardMural face no taller than 1600, with DistanceY up to maxDistance,
        /// that mural's first parallel side is returned. Otherwise the room's StandardMurals are
        /// scanned and the first match is returned, or (null, null) if none.
        /// </summary>
        private ValueTuple<Mural, Segment2D> FindSupportMural(RoomObject sanitaryObj, Room room, double maxDistance = 50)
        {
            // connector is null when the fixture is not hosted on a side face, which sends it to
            // the scan.
            SideFaceConnector connector = sanitaryObj.Connector as SideFaceConnector;
            AffineTransform trans = sanitaryObj.GetMatrix2D();
            Vector2D dX = trans.Transform(Vector2D.OrtX);
            Point2D mid = trans.Transform(new Point2D(sanitaryObj.Width / 2, 0));
            double maxHeight = 1600;

            if (connector == null || !(connector.Face.Construction is StandardMural) ||
                sanitaryObj.DistanceY > maxDistance || connector.Face.Construction.Height > maxHeight)
            {
                // Scan rules: mural top between the fixture top and 1600, side direction parallel
                // to dX within 0.001, the front middle point within 50 of the side's line, and the
                // side's ends on either side of that point.
                foreach (Mural mural in room.Murals)
                {
                    if (!(mural is StandardMural))
                    {
                        continue;
                    }

                    double top = mural.GlobalMountingHeight + mural.Height;
                    if (top > maxHeight || top < sanitaryObj.GlobalMountingHeight + sanitaryObj.Height)
                    {
                        continue;
                    }

                    foreach (ConstructionFace side in mural.Sides)
                    {
                        if (Math.Abs(side.GlobalDirection * dX - 1) >= 0.001)
                        {
                            continue;
                        }

                        Segment2D segment = new Segment2D(side.GlobalStartPoint, side.GlobalEndPoint);
                        if (segment.Project(mid).Distance(mid) > 50)
                        {
                            continue;
                        }

                        if (new Vector2D(segment.P1, mid) * new Vector2D(mid, segment.P2) >= 0)
                        {
                            return new ValueTuple<Mural, Segment2D>(mural, segment);
                        }
                    }
                }
            }
            else
            {
                // On the host mural only direction is checked; the first parallel side is returned
                // with no distance test.
                Mural mural = (Mural)connector.Face.Construction;
                foreach (ConstructionFace side in mural.Sides)
                {
                    if (Math.Abs(side.GlobalDirection * dX - 1) < 0.001)
                    {
                        return new ValueTuple<Mural, Segment2D>(mural,
                            new Segment2D(side.GlobalStartPoint, side.GlobalEndPoint));
                    }
                }
            }

            return new ValueTuple<Mural, Segment2D>(null, null);
        }

        /// <summary>
        /// Places one item from GetWashBasinSinkSanitaries at each vertical door on the room's
        /// level, going through the list in turn. It also places one foot tub beside the first door
        /// with enough room.
        /// </summary>
        private void MountDoorObjects(UndoCumulativeCommand res, Room room)
        {
            List<ISanitary> codes = GetWashBasinSinkSanitaries();
            if (codes.Count == 0)
            {
                return;
            }

            int index = 0;

            ISanitary bucket = GetFootTub();

            // Apertures come from room.Level, so doors belonging to other rooms on that level are
            // included too.
            foreach (Aperture aperture in room.Level.Apertures)
            {
                if (aperture.Type != ApertureTypes.Door || aperture.IsHorizontal())
                {
                    continue;
                }

                // The item is hosted on the back aperturable face, or on the front one when there
                // is no back face; doors with neither are skipped.
                ConstructionFace face = aperture.BackAperturableFace ??
                                        aperture.FrontAperturableFace;

                if (face == null)
                {
                    continue;
                }

                RoomObject added = new RoomObject(codes[index], true);

                Point3D plane = aperture.BasePlane.BasePoint;
                Vector3D dir = aperture.BasePlane.OrtX;

                // The item is centred across the door at its mounting height: its offset along the
                // base plane's X axis is Distance + Width / 2 − item width / 2. Example: Distance
                // 500, Width 900 and a 200-wide item give 850.
                Point3D dif = plane + (aperture.Distance + aperture.Width / 2 -
                                       added.Width / 2) * dir +
                              (aperture.MountingHeight) * Vector3D.OrtZ;

                SideFaceConnector con = new SideFaceConnector(face);
                con.Location = con.Matrix.Transform(dif);

                added.GlobalConnector.Location = dif;

                con.RotationZ = 0;
                added.GlobalConnector.RotationZ = ObtainObjectRotation(added.GlobalConnector, con);

                res.Insert(new AddRoomObjectCommand(added, con).InvokeWithUndo(true));

                // The foot tub needs half of the door width minus the item width, less 30, to
                // exceed its own width; with the numbers above that value is 320. It goes 30 past
                // the item's end, and clearing bucket limits it to one per run.
                if (bucket != null && (aperture.Width - added.Width) / 2 - 30 > bucket.Width)
                {
                    dif += (added.Width + 30) * dir;
                    added = new RoomObject(bucket, true);
                    SideFaceConnector bucketCon = new SideFaceConnector(face);
                    bucketCon.Location = con.Matrix.Transform(dif);

                    added.GlobalConnector.Location = dif;

                    bucketCon.RotationZ = 0;
                    added.GlobalConnector.RotationZ = ObtainObjectRotation(added.GlobalConnector, bucketCon);

                    res.Insert(new AddRoomObjectCommand(added, bucketCon).InvokeWithUndo(true));

                    bucket = null;
                }

                // The index advances after each door; once it reaches Count − 1 the list is
                // fetched again and the index starts over at 0.
                index++;

                if (index >= codes.Count - 1)
                {
                    codes = GetWashBasinSinkSanitaries();
                    index = 0;
                }
            }
        }

        /// <summary>
        /// Puts two plants at each qualifying window on the room's wall faces. The first is a
        /// quarter of the way across and 50 along the base plane normal; the second is three
        /// quarters across and 10 along it. Each is centred on its point at the aperture's mounting
        /// height.
        /// </summary>
        private void MountWindowObjects(UndoCumulativeCommand res, Room room)
        {
            // Both plants are fetched once per run; if only one exists, only that one is placed at
            // each window.
            ISanitary firstPlant = SanitaryDatabaseManager.Instance.GetSanitaryObject("PriteZa_Plants", "407");
            ISanitary secondPlant = SanitaryDatabaseManager.Instance.GetSanitaryObject("PriteZa_Plants", "2184");

            if (firstPlant == null && secondPlant == null)
            {
                return;
            }

            foreach (ConstructionFace face in room.WallFaces)
            {
                foreach (HalfAperture half in face.HalfsApertures)
                {
                    Aperture aperture = half.Aperture;

                    // Skips apertures mounted below 100, anything that is neither an IWindow nor
                    // ALUMINIUM_GRID, loopholes, ALUMINIUM_ENCLOSURE and horizontal apertures.
                    if (aperture.MountingHeight < 100)
                    {
                        continue;
                    }

                    if (!(aperture is IWindow) && aperture.Type != ApertureTypes.ALUMINIUM_GRID)
                    {
                        continue;
                    }

                    if (aperture.Type == ApertureTypes.Loophole ||
                        aperture.Type == ApertureTypes.ALUMINIUM_ENCLOSURE ||
                        aperture.IsHorizontal())
                    {
                        continue;
                    }

                    Vector3D trans1 = aperture.BasePlane.OrtX;
                    Vector3D trans2 = aperture.BasePlane.Normal;
                    if (firstPlant != null)
                    {
                        RoomObject added = new RoomObject(firstPlant, true);

                        Point3D p = aperture.BasePlane.BasePoint;
                        // Example: Distance 200, Width 1200 and a 100-wide plant give the first
                        // plant an offset of 200 + 300 − 50 = 450 and the second 200 + 900 − 50 =
                        // 1050.
                        Point3D lp = p + (aperture.Distance + aperture.Width / 4 -
                                          added.Width / 2) *
                            trans1 + (aperture.MountingHeight) *
                            Vector3D.OrtZ + 50 * trans2;

                        // Each plant gets its own connector on the wall face with rotation 0, and
                        // the plant's rotation is derived from that connector.
                        SideFaceConnector conn = new SideFaceConnector(face);
                        conn.Location = conn.Matrix.Transform(lp);

                        added.GlobalConnector.Location = lp;

                        conn.RotationZ = 0;
                        added.GlobalConnector.RotationZ = ObtainObjectRotation(added.GlobalConnector, conn);

                        res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));
                    }

                    if (secondPlant != null)
                    {
                        RoomObject added = new RoomObject(secondPlant, true);

                        Point3D p = aperture.BasePlane.BasePoint;
                        Point3D lp = p + (aperture.Distance + (aperture.Width * 3 / 4.0) -
                                          added.Width / 2) *
                            trans1 + (aperture.MountingHeight) *
                            Vector3D.OrtZ + 10 * trans2;

                        SideFaceConnector conn = new SideFaceConnector(face);
                        conn.Location = conn.Matrix.Transform(lp);

                        added.GlobalConnector.Location = lp;

                        conn.RotationZ = 0;
                        added.GlobalConnector.RotationZ = ObtainObjectRotation(added.GlobalConnector, conn);

                        res.Insert(new AddRoomObjectCommand(added, conn).InvokeWithUndo(true));
                    }
                }
            }
        }

        /// <summary>
        /// Returns, in degrees, the angle between hostConnector's X axis and objectConnector's X
        /// axis turned back by its own RotationZ. Callers assign the result to
        /// hostConnector.RotationZ, so the host connector lines up with the placed object.
        /// </summary>
        private double ObtainRotation(AbstractConnector objectConnector, AbstractConnector hostConnector)
        {
            // Degrees are converted to radians, and OrtX is turned by minus this angle to take out
            // the object's own rotation before the comparison.
            double res = objectConnector.RotationZ * Math.PI / 180;
            Vector3D vect = Matrix4D.BuildRotation(Vector3D.OrtZ, -res).Transform(objectConnector.OrtX);

            res = hostConnector.Matrix.Transform(Vector3D.OrtX).GetAngle(vect) * 180 / Math.PI;

            return res;
        }

        /// <summary>
        /// Returns, in degrees, the angle between objectConnector's X axis and hostConnector's X
        /// axis turned back by hostConnector's RotationZ. Callers assign the result to the placed
        /// object's RotationZ after fixing the host connector's rotation, usually at 0.
        /// </summary>
        private double ObtainObjectRotation(AbstractConnector objectConnector, AbstractConnector hostConnector)
        {
            // The host's X axis in global terms is turned back by its own RotationZ before it is
            // compared with the object's axis.
            double res = hostConnector.RotationZ * Math.PI / 180;
            Vector3D vect = hostConnector.Matrix.Transform(Vector3D.OrtX);
            Vector3D v2 = Matrix4D.BuildRotation(Vector3D.OrtZ, -res).Transform(vect);

            res = objectConnector.OrtX.GetAngle(v2);
            return res * 180 / Math.PI;
        }

        /// <summary>
        /// Splits the back segment around the footprint of the object standing in front of it. Each
        /// corner is projected onto the segment and sorted into one of three groups: before P1,
        /// past P2, or between the two ends. Item1 is the free stretch from P1 to the nearest
        /// middle projection. Item2 is the stretch from the farthest middle projection to P2.
        /// Example: the segment runs from 0 to 1000 and the corners project to 200 and 800, giving
        /// (0..200, 800..1000).
        /// </summary>
        private ValueTuple<Segment2D, Segment2D> GetAvailableSegment(Segment2D segment, List<Point2D> points)
        {
            Point2D ini = segment.P1;
            Point2D fin = segment.P2;
            Vector2D v = segment.Vector;

            List<Point2D> middle = new List<Point2D>();
            List<Point2D> illegalStart = new List<Point2D>();
            List<Point2D> illegalEnd = new List<Point2D>();

            foreach (Point2D p in points)
            {
                // A negative dot product with v means the projection lies before P1; a positive
                // dot product from fin means it lies past P2.
                Point2D pj = segment.Project(p);
                Vector2D v1 = new Vector2D(ini, pj);

                if (v1 * v < 0)
                {
                    illegalStart.Add(pj);
                    continue;
                }

                if (new Vector2D(fin, pj) * v > 0)
                {
                    illegalEnd.Add(pj);
                    continue;
                }

                middle.Add(pj);
            }

            // Sorting by distance from P1 makes middle[0] the nearest inside projection and the
            // last entry the farthest.
            middle.Sort((fg, hj) => fg.Distance(ini).CompareTo(hj.Distance(ini)));

            if (illegalStart.Count > 0)
            {
                // Corners on both sides of the segment mean the object covers the whole back, so neither
                // segment is free.
                if (illegalEnd.Count > 0)
                {
                    return new ValueTuple<Segment2D, Segment2D>(null, null);
                }

                if (middle.Count > 0)
                {
                    return new ValueTuple<Segment2D, Segment2D>(null, new Segment2D(middle[0], fin));
                }

                // No corner lands inside the segment, so the whole segment is returned as Item1.
                return new ValueTuple<Segment2D, Segment2D>(new Segment2D(ini, fin), null);
            }

            // With no corner before P1, inside corners give both stretches even if some corners
            // lie past P2.
            if (middle.Count > 0)
            {
                return new ValueTuple<Segment2D, Segment2D>(new Segment2D(ini, middle[0]),
                    new Segment2D(middle[middle.Count - 1], fin));
            }

            return new ValueTuple<Segment2D, Segment2D>(null, null);
        }

        /// <summary>
        /// Returns the first object in list order with subcategory 103000 whose top is at least 50
        /// below the room height and whose footprint centre is within 500 of point; otherwise null.
        /// </summary>
        private RoomObject FindWashSanitaryObject(Room room, Point2D point, List<RoomObject> objects)
        {
            foreach (RoomObject roomObj in objects)
            {
                if (roomObj.SanitaryObject == null ||
                    (int)roomObj.SanitaryObject.GetObjectSubcategory() != 103000)
                {
                    continue;
                }

                if (room.Height - (roomObj.GlobalMountingHeight + roomObj.Height) < 50)
                {
                    continue;
                }

                Point2D center = roomObj.GetShapeOnGround().GetBounds().Center;
                if (center.Distance(point) < 500)
                {
                    return roomObj;
                }
            }

            return null;
        }

        /// <summary>
        /// All code lookups except the last three helpers use this one catalog; callers treat a
        /// null result as an item that is not available.
        /// </summary>
        private ISanitary GetItemFromDatabase(string code)
        {
            return SanitaryDatabaseManager.Instance.GetSanitaryObject("PriteZa_Dekoration", code);
        }

        /// <summary>
        /// Keeps the order of the codes and drops those not found, so a result index need not match
        /// a code's position. Returns an empty list when nothing is found.
        /// </summary>
        private List<ISanitary> GetSanitary(List<string> codes)
        {
            List<ISanitary> res = new List<ISanitary>();

            foreach (string code in codes)
            {
                ISanitary sanitaryObject = GetItemFromDatabase(code);

                if (sanitaryObject != null)
                {
                    res.Add(sanitaryObject);
                }
            }

            return res;
        }

        /// <summary>
        /// Tap candidates in priority order; MountSlabBathObjects uses at most the first two that
        /// are found.
        /// </summary>
        private List<ISanitary> GetTapList()
        {
            List<string> tapTypes = new List<string> { "2738", "3058", "2240", "2789", "2784", "2788", "2785", "2730", "3060" };
            return GetSanitary(tapTypes);
        }

        private ISanitary GetHook()
        {
            return GetItemFromDatabase("2827");
        }

        private List<ISanitary> GetWashBasinSinkSanitaries()
        {
            List<string> codes = new List<string> { "2781", "2783", "2785", "2777" };
            return GetSanitary(codes);
        }

        private List<ISanitary> GetWashBasinAASanitaries()
        {
            List<string> codes = new List<string> { "2741", "2802", "2421", "2901" };
            return GetSanitary(codes);
        }

        private ISanitary GetWashTable()
        {
            return GetItemFromDatabase("2947");
        }

        private ISanitary GetFootTub()
        {
            return GetItemFromDatabase("2391");
        }

        private ISanitary GetDrain()
        {
            return GetItemFromDatabase("3018");
        }

        private ISanitary GetTapAASink()
        {
            return GetItemFromDatabase("1102");
        }

        private ISanitary GetUrinalCap()
        {
            return GetItemFromDatabase("2303");
        }

        private ISanitary GetUrinalFixer()
        {
            return GetItemFromDatabase("2757");
        }

        /// <summary>
        /// Unlike the helpers above, these three look up other catalogs by name.
        /// </summary>
        private ISanitary GetSofteningTank()
        {
            return SanitaryDatabaseManager.Instance.GetSanitaryObject("PriteZa_Bathroom", "925");
        }

        private ISanitary GetWashBasin()
        {
            return SanitaryDatabaseManager.Instance.GetSanitaryObject("PriteZa_Plants", "603");
        }

        private ISanitary GetLaundryBasin()
        {
            return SanitaryDatabaseManager.Instance.GetSanitaryObject("PriteZa_Plants", "605");
        }
    }
}
