/*
 * Applies a stored kitchen template to the current room inside one undoable cumulative command.
 * After a DeleteAllCommand it places base-cabinet runs, then wall-cabinet runs, then panels, then
 * equipment. Each run is split into a main run and a leading run, matched to a wall face, and
 * handed to PlaceRun. PlaceRun adds the first unplaced item with a side-face connector and chains
 * the others to it with connect commands. The first base run that carries a template line fixes a
 * rotation and an affine transform, which later runs reuse to map template coordinates onto the
 * room. Face and line state passes from each run to the next.
 */
using System;
using System.Collections.Generic;

namespace ApertureCommands
{
    public class KitchenTemplateApplyCommand : CabinetPlacementBase
    {
        /// <summary>
        /// Template being applied. DoCommand changes its lists in place: wall runs are cut and
        /// replaced inside WallCabinets, and PlaceRun may reverse a run list taken straight from
        /// it, so the data differs after one application.
        /// </summary>
        private Priteza.Framework.XmlSerializers.KitchenTemplateXMLData template;

        /// <summary>
        /// A null template is accepted here and makes DoCommand return DoNothing; the base
        /// constructor receives the APPLY framework string.
        /// </summary>
        public KitchenTemplateApplyCommand(Priteza.Framework.XmlSerializers.KitchenTemplateXMLData templateData)
            : base(Priteza.Framework.FrameworkStrings.APPLY)
        {
            template = templateData;
        }

        /// <summary>
        /// Returns DoNothing when there is no current wall face, no template, or no base or wall
        /// cabinets. Otherwise it returns the cumulative command holding every step, including the
        /// initial delete, even if no object ends up placed.
        /// </summary>
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            Priteza.Datamodel.Architect.WallFace wallFace = EffectiveRoom?.CurrentWallFace;
            if (wallFace == null || template == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            if (template.BaseCabinets == null && template.WallCabinets == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            // Both cabinet lists being null or empty ends the command here, so a template holding
            // only panels or equipment places nothing.
            if ((template.BaseCabinets?.Count ?? 0) == 0 && (template.WallCabinets?.Count ?? 0) == 0)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            Priteza.Framework.Command.UndoCumulativeCommand undoCumulativeCommand = new Priteza.Framework.Command.UndoCumulativeCommand(this);
            // The delete is invoked and added before any placement command is built, so every
            // later step works on the room as that delete left it.
            undoCumulativeCommand.Add(new DeleteAllCommand().InvokeWithUndo(true));
            // rotation (radians, as GetAngle returns it) and affineTransform are shared by the
            // base and wall phases. rotation is set only when the first base run carries a line,
            // and affineTransform is built by the first base run that carries one; until then they
            // stay 0 and null.
            double rotation = 0.0;
            Priteza.Geom2D.Shapes.AffineTransform affineTransform = null;
            if (template.BaseCabinets != null)
            {
                List<List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>> baseCabinets = template.BaseCabinets;
                Priteza.Datamodel.Architect.WallFace currentFace = wallFace;
                // lastFace and lastLine describe where the previous run ended, so GetRunPlacement
                // can tell whether the next run continues on the same line, turns a corner or
                // needs a face search.
                Priteza.Datamodel.Architect.WallFace lastFace = null;
                Priteza.Geom2D.Segment2D lastLine = null;
                for (int i = 0; i < baseCabinets.Count; i++)
                {
                    List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> run = baseCabinets[i];
                    // mainRun starts at the first standard carcase aligned with its line, and
                    // leadingRun holds items that are chained outward from mainRun[0] after
                    // mainRun is placed; leadingRun may be null or an empty list.
                    var (mainRun, leadingRun) = SplitBaseRun(run, true);
                    // A run with no lines at all can only be placed by its direction.
                    // FindWallFaceByDirection with -1 scans every wall face for one parallel to
                    // the first item once rotation is undone.
                    if (FirstWithLine(run) == null)
                    {
                        currentFace = FindWallFaceByDirection(-1, rotation, mainRun[0].Direction);
                        // No matching face: the leading items go back in front of the main run,
                        // and the whole run is placed on the starting wall face instead of being
                        // chained outward.
                        if (currentFace == null)
                        {
                            mainRun.InsertRange(0, leadingRun);
                            leadingRun.Clear();
                            // Without a transform, the template start point is used directly as
                            // the face-local position.
                            if (affineTransform == null)
                            {
                                lastFace = PlaceRun(undoCumulativeCommand, wallFace, true, mainRun, leadingRun, mainRun[0].Segment.P1);
                            }
                            else
                            {
                                // The template start is mapped into room coordinates and the
                                // nearest wall-face connector is found. The point and the run
                                // direction are then expressed in that connector's frame. angle
                                // first adds the run's own angle from the X axis to rotation. It
                                // then becomes the angle between the connector's X axis and that
                                // direction, in degrees; for example, a GetAngle result of PI/2
                                // gives 90.
                                Priteza.Geom2D.Point2D location = affineTransform.Transform(mainRun[0].Segment.P1);
                                Priteza.Datamodel.Architect.Connectors.SideFaceConnector sideFaceConnector = Priteza.Datamodel.Architect.Connectors.ConnectorUtil.GetNearestConnector(Priteza.Datamodel.Architect.Connectors.ConnectorUtil.GetWallFaceConnectors(EffectiveRoom, new List<Priteza.Datamodel.Architect.RoomElement>(), true), location) as Priteza.Datamodel.Architect.Connectors.SideFaceConnector;
                                if (sideFaceConnector == null)
                                {
                                    sideFaceConnector = new Priteza.Datamodel.Architect.Connectors.SideFaceConnector(wallFace);
                                }
                                double angle = rotation + Priteza.Geom2D.Vector2D.OrtX.GetAngle(mainRun[0].Direction);
                                Priteza.Geom3D.Point3D localPoint = sideFaceConnector.Matrix.Inverse.Transform(new Priteza.Geom3D.Point3D(location, 0.0));
                                Priteza.Geom2D.Point2D localLocation = localPoint.ToPointXY();
                                Priteza.Geom3D.Vector3D targetDirection = Priteza.Geom3D.Matrix4D.BuildRotation(Priteza.Geom3D.Vector3D.OrtZ, 0.0 - angle).Transform(Priteza.Geom3D.Vector3D.OrtX);
                                Priteza.Geom3D.Vector3D connectorDirection = sideFaceConnector.Matrix.Transform(Priteza.Geom3D.Vector3D.OrtX);
                                angle = connectorDirection.GetAngle(targetDirection) * 180.0 / Math.PI;
                                lastFace = PlaceRun(undoCumulativeCommand, wallFace, true, mainRun, leadingRun, localLocation, angle);
                            }
                        }
                        else
                        {
                            // With a transform, the start is projected onto the face line. Local X
                            // is the distance from the face start to the projection, and local Y
                            // is the distance from the line. Example: a face line from (0,0) along
                            // X and a transformed start of (300,50) give (300,50).
                            if (affineTransform != null)
                            {
                                Priteza.Geom2D.StreightLine2D faceLine = currentFace.Line;
                                Priteza.Geom2D.Point2D transformedStart = affineTransform.Transform(mainRun[0].Segment.P1);
                                Priteza.Geom2D.Point2D projectedStart = faceLine.Project(transformedStart);
                                Priteza.Geom2D.Point2D faceStart = faceLine.P1;
                                Priteza.Geom2D.Point2D localStart = new Priteza.Geom2D.Point2D(faceStart.Distance(projectedStart), projectedStart.Distance(transformedStart));
                                currentFace = PlaceRun(undoCumulativeCommand, currentFace, true, mainRun, leadingRun, localStart);
                                lastFace = currentFace;
                                lastLine = LastWithLine(mainRun)?.Line;
                            }
                            else
                            {
                                // Without a transform, the template start is used as is; lastLine
                                // and currentFace keep their previous values in this case.
                                lastFace = PlaceRun(undoCumulativeCommand, currentFace, true, mainRun, leadingRun, mainRun[0].Segment.P1);
                            }
                        }
                    }
                    else
                    {
                        // Only the first base run sets rotation: the angle from the starting wall
                        // face's global direction to the run's template direction. Later base runs
                        // and the whole wall phase reuse it.
                        if (i == 0)
                        {
                            Priteza.Geom2D.Vector2D globalDirection = wallFace.GlobalDirection;
                            rotation = globalDirection.GetAngle(mainRun[0].Direction);
                        }
                        // placeFromEnd from GetRunPlacement becomes PlaceRun's alignStart after
                        // negation, and the face PlaceRun returns is where the next run continues.
                        var (placement, placementFace, placeFromEnd) = GetRunPlacement(lastLine, lastFace, currentFace, mainRun, leadingRun, rotation);
                        currentFace = PlaceRun(undoCumulativeCommand, placementFace, !placeFromEnd, mainRun, leadingRun, placement);
                        lastFace = currentFace;
                        lastLine = LastWithLine(mainRun)?.Line;
                        // The first run placed with a line anchors the transform. It rotates about
                        // the global connector location of that run's first object, plus a
                        // translation by the difference between that location and the run's
                        // template start.
                        if (affineTransform == null)
                        {
                            Priteza.Geom2D.Point2D anchorPoint = mainRun[0].RoomObject.GlobalConnector.Location.ToPointXY();
                            affineTransform = Priteza.Geom2D.Shapes.AffineTransform.GetRotateInstance(rotation, anchorPoint.X, anchorPoint.Y);
                            Priteza.Geom2D.Point2D runStart = mainRun[0].Segment.P1;
                            affineTransform.Translate(anchorPoint.X - runStart.X, anchorPoint.Y - runStart.Y);
                        }
                    }
                    // Worktop edits stored in the template are replayed for each item of the
                    // original run, leading items included, that is now in a room and has worktop
                    // properties. Only entries marked Modified are used, and each is matched to
                    // the room object in the item's group that carries that worktop.
                    foreach (Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties item in run)
                    {
                        if (item.RoomObject?.Room == null || item.WorktopProperties == null)
                        {
                            continue;
                        }
                        foreach (KeyValuePair<Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject.WorktopTypes, Priteza.Framework.XmlSerializers.WorktopProperties> entry in item.WorktopProperties)
                        {
                            if (!entry.Value.Modified)
                            {
                                continue;
                            }
                            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject worktop = Priteza.Framework.DB.IDM.IDMDatabaseBuilder.GetWorktop(item.IdmObject, entry.Key);
                            if (worktop == null)
                            {
                                continue;
                            }
                            Priteza.Datamodel.Architect.RoomObject roomObject = CabinetPlacementBase.FindMatchingRoomObject(item.RoomObject.Group, worktop);
                            if (roomObject != null)
                            {
                                Priteza.Framework.XmlSerializers.WorktopProperties worktopProperties = entry.Value;
                                Priteza.Framework.Command.CumulativeCommand cumulativeCommand = new Priteza.Framework.Command.CumulativeCommand("Set Properties");
                                // Width ('b') and depth ('t') shape parameters change only when
                                // the template value is positive, the key exists and the
                                // difference exceeds 0.1. A stored b of 600 against a template
                                // width of 600.05 is left alone; a template width of 620 is
                                // applied.
                                if (worktop.BasicProfile?.ShapeParameters != null)
                                {
                                    worktop?.MakeBasicProfileCopy();
                                    worktop.Modified = true;
                                    if (worktopProperties.Width > 0.0 && worktop.BasicProfile.ShapeParameters.ContainsKey("b") && Math.Abs(worktop.BasicProfile.ShapeParameters["b"].Value - worktopProperties.Width) > 0.1)
                                    {
                                        cumulativeCommand.Add(new WorktopShapeAdjustCommand("set width", roomObject, "b", worktopProperties.Width));
                                    }
                                    if (worktopProperties.Depth > 0.0 && worktop.BasicProfile.ShapeParameters.ContainsKey("t") && Math.Abs(worktop.BasicProfile.ShapeParameters["t"].Value - worktopProperties.Depth) > 0.1)
                                    {
                                        cumulativeCommand.Add(new WorktopShapeAdjustCommand("set depth", roomObject, "t", worktopProperties.Depth));
                                    }
                                }
                                // The move keeps the worktop's current Z and takes X and Y from
                                // the template location.
                                cumulativeCommand.Add(new RoomElementMoveCommand("SetLocation", roomObject, new Priteza.Geom3D.Point3D(worktopProperties.Location, worktop.Location.Z), true, true));
                                if (cumulativeCommand.Commands.Count > 0)
                                {
                                    // The worktop commands are invoked at once and inserted into
                                    // the overall undo command.
                                    undoCumulativeCommand.Insert(cumulativeCommand.InvokeWithUndo(true));
                                }
                            }
                        }
                    }
                }
            }
            // Wall runs are first re-cut so that a stretch of unplaced items ending in an already
            // placed item forms its own run.
            if (template.WallCabinets != null)
            {
                List<List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>> wallCabinets = template.WallCabinets;
                Priteza.Datamodel.Architect.WallFace currentWallFace = wallFace;
                int count = wallCabinets.Count;
                Priteza.Datamodel.Architect.WallFace lastWallFace = null;
                Priteza.Geom2D.Segment2D lastWallLine = null;
                for (int j = 0; j < count; j++)
                {
                    List<List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>> splitRuns = new List<List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>>();
                    int runCount = wallCabinets[j].Count;
                    bool placedBefore = false;
                    // Example, with u for unplaced and P for placed: [u1,u2,P,u3] yields splitRuns
                    // [[u1,u2,P]] and the list becomes [P,u3]. k is reset to -1, so the next pass
                    // sees P at index 0 and stops. P then sits at the end of the first piece and
                    // at the start of the remainder. A run starting with a placed item is never
                    // cut.
                    for (int k = 0; k < runCount; k++)
                    {
                        if (k == 0 && wallCabinets[j][k].RoomObject.Room != null)
                        {
                            break;
                        }
                        if (wallCabinets[j][k].RoomObject.Room == null)
                        {
                            placedBefore = false;
                            continue;
                        }
                        if (placedBefore)
                        {
                            continue;
                        }
                        _ = wallCabinets[j][k].IdmObject.BaseType;
                        splitRuns.Add(wallCabinets[j].GetRange(0, k + 1));
                        wallCabinets[j].RemoveRange(0, k);
                        // When the placed item was last, the remainder would hold only that item,
                        // so the list is emptied and not appended below.
                        if (k == runCount - 1)
                        {
                            wallCabinets[j].Clear();
                        }
                        k = -1;
                        runCount = wallCabinets[j].Count;
                    }
                    if (splitRuns.Count <= 0)
                    {
                        continue;
                    }
                    int added = splitRuns.Count - 1;
                    if (wallCabinets[j].Count > 0)
                    {
                        splitRuns.Add(wallCabinets[j]);
                    }
                    // The run at j is replaced by its pieces, with the remainder, if any, last.
                    wallCabinets.RemoveAt(j);
                    wallCabinets.InsertRange(j, splitRuns);
                    j += added;
                    count += added;
                }
                for (int l = 0; l < wallCabinets.Count; l++)
                {
                    List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> run = wallCabinets[l];
                    // SplitWallRun returns the whole run as main when it starts with a placed
                    // item. Otherwise, unplaced items before the first standard carcase, or before
                    // a placed item, go into leadingRun in reverse order.
                    var (mainRun, leadingRun) = SplitWallRun(run);
                    // A later run may have an unplaced first item that lies on a line but touches
                    // neither that line's start nor, for its last item, the line end (5 units
                    // tolerance). If the previous run's last line is not the same line (3 units
                    // per end), the run is placed through GetRunPlacement right here and the rest
                    // of the loop body is skipped.
                    if (l > 0 && leadingRun == null && mainRun[0].RoomObject.Room == null && mainRun[0].Line != null)
                    {
                        Priteza.Geom2D.Point2D point = mainRun[0].Line.P1;
                        if (!point.Equals(mainRun[0].Segment.P1, 5.0))
                        {
                            point = mainRun[mainRun.Count - 1].Line.P2;
                            if (!point.Equals(mainRun[mainRun.Count - 1].Segment.P2, 5.0))
                            {
                                List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> previousRun = wallCabinets[l - 1];
                                lastWallLine = previousRun[previousRun.Count - 1].Line;
                                bool sharesLine = lastWallLine != null && lastWallLine.P1.Equals(mainRun[0].Line.P1, 3.0) && lastWallLine.P2.Equals(mainRun[0].Line.P2, 3.0);
                                if (!sharesLine)
                                {
                                    var (placement, placementFace, placeFromEnd) = GetRunPlacement(lastWallLine, lastWallFace, currentWallFace, mainRun, leadingRun, rotation);
                                    currentWallFace = PlaceRun(undoCumulativeCommand, placementFace, !placeFromEnd, mainRun, leadingRun, placement);
                                    lastWallFace = currentWallFace;
                                    lastWallLine = LastWithLine(mainRun)?.Line;
                                    if (currentWallFace == null)
                                    {
                                        currentWallFace = wallFace.PrevInRoom?.PrevInRoom;
                                    }
                                    continue;
                                }
                            }
                        }
                    }
                    // With a transform and an unplaced first item, the run is placed relative to
                    // the previous run. For the first run, the face is picked by turning the
                    // template line direction by rotation and taking the first face of the current
                    // room whose direction gives a dot product within 0.001 of 1.
                    if (affineTransform != null && mainRun[0].RoomObject.Room == null)
                    {
                        if (l == 0)
                        {
                            Priteza.Geom2D.Vector2D runDirection = mainRun[0].Line.Vector.Rotate(rotation);
                            runDirection.Normalize();
                            foreach (Priteza.Datamodel.Architect.WallFace roomFace in Priteza.Framework.Get.CurRoom.WallFaces)
                            {
                                if (Math.Abs(roomFace.Direction * runDirection - 1.0) < 0.001)
                                {
                                    currentWallFace = roomFace;
                                    break;
                                }
                            }
                        }
                        var (placement, placementFace, placeFromEnd) = GetRunPlacement(lastWallLine, lastWallFace, currentWallFace, mainRun, leadingRun, rotation);
                        currentWallFace = PlaceRun(undoCumulativeCommand, placementFace, !placeFromEnd, mainRun, leadingRun, placement);
                        lastWallFace = currentWallFace;
                        lastWallLine = LastWithLine(mainRun)?.Line;
                    }
                    else
                    {
                        // Otherwise the run goes to its template start on the current face, and a
                        // run that starts with a placed item is chained onto it by PlaceRun;
                        // lastWallLine is not updated here.
                        lastWallFace = PlaceRun(undoCumulativeCommand, currentWallFace, true, mainRun, leadingRun, mainRun[0].Segment.P1);
                    }
                    // When placement leaves no face, the next run falls back to the face two steps
                    // back from the starting wall face via PrevInRoom, which may itself be null.
                    if (currentWallFace == null)
                    {
                        currentWallFace = wallFace.PrevInRoom?.PrevInRoom;
                    }
                }
            }
            if (template.Panels != null)
            {
                foreach (Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties panel in template.Panels)
                {
                    // A panel with a non-zero ID is attached to the base cabinet with that ID when
                    // that cabinet sits on a side-face connector. Other panels are placed alone at
                    // their template start on the starting face.
                    if (panel.ID != 0)
                    {
                        Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties anchor = FindBaseCabinetById(panel.ID);
                        if (anchor != null && anchor.RoomObject.Connector is Priteza.Datamodel.Architect.Connectors.SideFaceConnector)
                        {
                            Priteza.Datamodel.Architect.Connectors.SideFaceConnector anchorConnector = (Priteza.Datamodel.Architect.Connectors.SideFaceConnector)anchor.RoomObject.Connector;
                            // A near-zero dot product of the two template segment vectors means
                            // the panel runs across the cabinet. Its connector is set at the
                            // cabinet location moved by minus the panel thickness in X and plus
                            // the panel width in Y, turned -90 degrees.
                            if (Math.Abs(anchor.Segment.Vector * panel.Segment.Vector) < 0.001)
                            {
                                Priteza.Datamodel.Architect.Connectors.SideFaceConnector sideConnector = new Priteza.Datamodel.Architect.Connectors.SideFaceConnector(anchorConnector.Face);
                                Priteza.Geom3D.Point3D anchorLocation = anchorConnector.Location;
                                sideConnector.Location = new Priteza.Geom3D.Point3D(anchorLocation.X - panel.RoomObject.Thickness, anchorLocation.Y + panel.RoomObject.Width, 0.0);
                                sideConnector.RotationZ = -90.0;
                                Priteza.Datamodel.Architect.Connectors.AbstractConnector connector = sideConnector;
                                undoCumulativeCommand.Insert(new AddRoomObjectCommand(panel.RoomObject, connector).InvokeWithUndo(true));
                            }
                            else
                            {
                                // Otherwise the panel is set in front of the cabinet. The offset
                                // is -Y turned by the cabinet's rotation (degrees converted to
                                // radians), times the panel thickness. With RotationZ 0 and
                                // thickness 19, the offset is (0,-19), and the panel keeps the
                                // cabinet's rotation.
                                Priteza.Datamodel.Architect.Connectors.SideFaceConnector frontConnector = new Priteza.Datamodel.Architect.Connectors.SideFaceConnector(anchorConnector.Face);
                                Priteza.Geom2D.Vector2D offset = -Priteza.Geom2D.Vector2D.OrtY.Rotate(anchorConnector.RotationZ * Math.PI / 180.0);
                                offset *= panel.RoomObject.Thickness;
                                frontConnector.Location = new Priteza.Geom3D.Point3D(anchorConnector.Location.ToPointXY() + offset, 0.0);
                                frontConnector.RotationZ = anchorConnector.RotationZ;
                                Priteza.Datamodel.Architect.Connectors.AbstractConnector connector2 = frontConnector;
                                undoCumulativeCommand.Insert(new AddRoomObjectCommand(panel.RoomObject, connector2).InvokeWithUndo(true));
                            }
                            continue;
                        }
                    }
                    PlaceRun(undoCumulativeCommand, wallFace, true, new List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> { panel }, null, panel.Segment.P1);
                }
            }
            if (template.Equipment != null)
            {
                // Distinct targets that carry IDM data are collected first. An equipment entry
                // without a target later offers all of them to ReplaceSanitaryObjectCommand.
                List<Priteza.Datamodel.Architect.RoomObject> existingTargets = new List<Priteza.Datamodel.Architect.RoomObject>();
                foreach (var (_, target) in template.Equipment)
                {
                    if (target != null && target.SanitaryObject?.GetIDMObjectData() != null && !existingTargets.Contains(target))
                    {
                        existingTargets.Add(target);
                    }
                }
                foreach (var (source, target) in template.Equipment)
                {
                    // With a target, the first child of the target with the same base type
                    // decides. A wall-mounted tap only sets the matching proxy's original, and an
                    // equal equipment category is replaced, with a sink child first taking the
                    // source handing. Children of any other category are passed over.
                    if (target != null)
                    {
                        Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject sourceObject = source.SanitaryObject.GetIDMObjectData().IDMObject;
                        Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMEquipmentTypes equipmentCategory = ReplaceSanitaryObjectCommand.GetEquipmentCategory(sourceObject);
                        bool handled = false;
                        Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject targetObject = target.SanitaryObject.GetIDMObjectData().IDMObject;
                        foreach (Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject child in targetObject.Children)
                        {
                            if (child.BaseType != sourceObject.BaseType)
                            {
                                continue;
                            }
                            if (sourceObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.TapWalllMount)
                            {
                                Priteza.Datamodel.Architect.RoomObject proxyObject = CabinetPlacementBase.FindMatchingRoomObject(target.Group, child);
                                undoCumulativeCommand.Add(new SetProxyOriginalCommand(proxyObject, sourceObject, true).InvokeWithUndo(true));
                                handled = true;
                                break;
                            }
                            if (equipmentCategory == ReplaceSanitaryObjectCommand.GetEquipmentCategory(child))
                            {
                                if (child.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.Sink)
                                {
                                    child.LeftRightHandingType = sourceObject.LeftRightHandingType;
                                }
                                undoCumulativeCommand.Insert(new ReplaceSanitaryObjectCommand(source, target).InvokeWithUndo(true));
                                handled = true;
                                break;
                            }
                        }
                        // If no child matched a source sink, a new sink object is built from
                        // target and source. It is detached from the parent and its children list,
                        // given the source handing, and placed as a variation change.
                        if (!handled && sourceObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.Sink)
                        {
                            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMSinkObject sinkObject = new Priteza.Datamodel.Priteza.Datamodel.IDM.IDMSinkObject(targetObject, sourceObject, (Priteza.Datamodel.Priteza.Datamodel.IDM.IDMSinkObject)null);
                            sinkObject.Parent = null;
                            targetObject.Children.Remove(sinkObject);
                            sinkObject.LeftRightHandingType = sourceObject.LeftRightHandingType;
                            undoCumulativeCommand.Insert(new PlaceSanitaryObjectCommand(Priteza.Framework.FrameworkStrings.CHANGE_OBJECT_VARIATIONS, target, source.SanitaryObject, sinkObject).InvokeWithUndo(true));
                        }
                    }
                    else if (ReplaceSanitaryObjectCommand.CanReplaceInRoom(Priteza.Framework.Get.CurRoom, source, null))
                    {
                        // Without a target, the source replaces among the collected targets when
                        // the current room allows it.
                        undoCumulativeCommand.Insert(new ReplaceSanitaryObjectCommand(source, existingTargets).InvokeWithUndo(true));
                    }
                    else
                    {
                        // Failing that, a source with drain equipment is connected on its own; a
                        // null or DoNothing result is not recorded.
                        Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject sourceIdmObject = source.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                        if (sourceIdmObject != null && sourceIdmObject.HasEquipment(Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMEquipmentTypes.Drain))
                        {
                            Priteza.Framework.Command.Command command = new CabinetConnectCommand(source).InvokeWithUndo(true);
                            if (command != null && command != Priteza.Framework.Command.Command.DoNothing)
                            {
                                undoCumulativeCommand.Insert(command);
                            }
                        }
                    }
                }
            }
            return undoCumulativeCommand;
        }

        /// <summary>
        /// Returns the first base-cabinet item with the ID, scanning runs in order; null when there
        /// are no base cabinets or no match.
        /// </summary>
        private Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties FindBaseCabinetById(int id)
        {
            foreach (List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> baseCabinet in template.BaseCabinets ?? new List<List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>>())
            {
                foreach (Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties item in baseCabinet)
                {
                    if (item.ID == id)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Works out where a run goes: the face-local start point, the face, and whether the run is
        /// laid from the face end (true) rather than from its start. NaN as the point means no
        /// explicit position, which leaves PlaceRun to its own rules.
        /// </summary>
        private (Priteza.Geom2D.Point2D, Priteza.Datamodel.Architect.WallFace, bool) GetRunPlacement(Priteza.Geom2D.Segment2D previousLine, Priteza.Datamodel.Architect.WallFace previousFace, Priteza.Datamodel.Architect.WallFace face, List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> run, List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> leadingRun, double rotation)
        {
            // No face: with no previous face either, the room's first wall face at the origin is
            // used; otherwise the face before the previous one in the room.
            if (face == null)
            {
                if (previousFace == null)
                {
                    return (Priteza.Geom2D.Point2D.Zero, (Priteza.Datamodel.Architect.WallFace)EffectiveRoom.WallFaces[0], false);
                }
                face = previousFace.PrevInRoom;
            }
            // Any leading run, even an empty one, gives NaN, so PlaceRun positions the main run by
            // its own rules and the leading items follow from it.
            if (leadingRun != null)
            {
                return (Priteza.Geom2D.Point2D.NaN, face, false);
            }
            Priteza.Geom2D.Segment2D line = run[0].Line;
            Priteza.Geom2D.Point2D start = run[0].Segment.P1;
            Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties lastWithLine;
            // A face change, a missing previous line, or a line that does not start where the
            // previous line started (object Equals, with no tolerance) means a new wall. If the
            // previous line ends at this line's start within 1 unit, the previous face in the room
            // is taken. Otherwise, the faces after the current one are searched by direction.
            if (previousFace != null && (face == null || previousFace != face || previousLine == null || !previousLine.P1.Equals((object)run[0].Line.P1)))
            {
                if (previousLine != null && previousLine.P2.Equals(run[0].Line.P1, 1.0))
                {
                    face = face.PrevInRoom;
                }
                else
                {
                    int index = EffectiveRoom.WallFaces.IndexOf(face);
                    Priteza.Geom2D.Vector2D direction = run[0].Direction;
                    direction.Normalize();
                    face = FindWallFaceByDirection(index, rotation, direction);
                }
                // On the new face, a start on the line start gives zero. A last lined item ending
                // exactly on its line end places the run from the end. Otherwise X is the distance
                // from the line start to the run start.
                if (start.Equals(line.P1, 1.0))
                {
                    return (Priteza.Geom2D.Point2D.Zero, face, false);
                }
                lastWithLine = LastWithLine(run);
                if (lastWithLine.Line != null && lastWithLine.Segment.P2.Equals((object)lastWithLine.Line.P2))
                {
                    return (Priteza.Geom2D.Point2D.NaN, face, true);
                }
                return (new Priteza.Geom2D.Point2D(line.P1.Distance(start), 0.0), face, false);
            }
            // Same face and line: the same three cases apply, and a missing line also places the
            // run from the end.
            if (line != null && start.Equals(line.P1, 1.0))
            {
                return (Priteza.Geom2D.Point2D.Zero, face, false);
            }
            lastWithLine = LastWithLine(run);
            if (line == null || (lastWithLine.Line != null && lastWithLine.Segment.P2.Equals((object)lastWithLine.Line.P2)))
            {
                return (Priteza.Geom2D.Point2D.NaN, face, true);
            }
            if (run.Count == 1 && previousLine == null)
            {
                double startOffset = line.P1.Distance(start);
                double endOffset = line.P2.Distance(run[0].Segment.P2);
                if (endOffset < startOffset)
                {
                    return (new Priteza.Geom2D.Point2D(face.Length - endOffset - run[0].Segment.Length, 0.0), face, false);
                }
            }
            return (new Priteza.Geom2D.Point2D(line.P1.Distance(start), 0.0), face, false);
        }

        /// <summary>
        /// First searches the faces after startIndex for one whose global direction, turned back by
        /// rotation, has a dot product within 0.01 of 1 with the normalized direction. Failing
        /// that, it searches the faces before startIndex, turned by rotation, for a dot product
        /// within 0.01 of 0. Example: rotation 0, direction (1,0), faces (0,1) and (1,0),
        /// startIndex -1 returns index 1. On a miss, startIndex -1 gives null; otherwise the face
        /// before the one at startIndex.
        /// </summary>
        private Priteza.Datamodel.Architect.WallFace FindWallFaceByDirection(int startIndex, double rotation, Priteza.Geom2D.Vector2D direction)
        {
            Priteza.Datamodel.Architect.WallFace result = null;
            direction.Normalize();
            for (int i = startIndex + 1; i < EffectiveRoom.WallFaces.Count; i++)
            {
                Priteza.Geom2D.Vector2D faceDirection = EffectiveRoom.WallFaces[i].GlobalDirection.Rotate(0.0 - rotation);
                if (Math.Abs(direction * faceDirection - 1.0) < 0.01)
                {
                    result = (Priteza.Datamodel.Architect.WallFace)EffectiveRoom.WallFaces[i];
                    break;
                }
            }
            if (result == null)
            {
                for (int j = 0; j < startIndex; j++)
                {
                    Priteza.Geom2D.Vector2D faceDirection = EffectiveRoom.WallFaces[j].GlobalDirection.Rotate(rotation);
                    if (Math.Abs(direction * faceDirection) < 0.01)
                    {
                        result = (Priteza.Datamodel.Architect.WallFace)EffectiveRoom.WallFaces[j];
                        break;
                    }
                }
            }
            return result ?? (startIndex < 0 ? null : ((Priteza.Datamodel.Architect.WallFace)EffectiveRoom.WallFaces[startIndex]).PrevInRoom);
        }

        /// <summary>
        /// First item of the run with a template line, or null.
        /// </summary>
        private Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties FirstWithLine(List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> run)
        {
            foreach (Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties item in run)
            {
                if (item.Line != null)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Last item with a template line, searching from the end, or null when none has one.
        /// </summary>
        private Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties LastWithLine(List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> run)
        {
            for (int index = run.Count - 1; index >= 0; index--)
            {
                if (run[index].Line != null)
                {
                    return run[index];
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the run's unplaced items to the room and returns the face the next run should
        /// continue on, or null. Items already in a room are not added but become the anchor that
        /// following items connect to.
        /// </summary>
        private Priteza.Datamodel.Architect.WallFace PlaceRun(Priteza.Framework.Command.UndoCumulativeCommand undo, Priteza.Datamodel.Architect.WallFace face, bool alignStart, List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> run, List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> leadingRun, Priteza.Geom2D.Point2D location, double rotationZ = 0.0)
        {
            if (run.Count == 0)
            {
                return face;
            }
            Priteza.Datamodel.Architect.RoomObject previousObject = null;
            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject previousStandard = null;
            Priteza.Datamodel.Architect.WallFace currentFace = face;
            bool reversed = false;
            // Laying a run from the face end with a first item that is not a standard carcase
            // shape reverses the caller's list in place. The first object is then set at the face
            // end, and the rest chain backwards.
            if (run[0].RoomObject.Room == null && !alignStart && !CabinetPlacementBase.IsStandardCarcaseShape(run[0].RoomObject.SanitaryObject.GetIDMObjectData().IDMObject))
            {
                run.Reverse();
                reversed = true;
            }
            for (int i = 0; i < run.Count; i++)
            {
                Priteza.Datamodel.Architect.RoomObject roomObject = run[i].RoomObject;
                if (roomObject.Room != null)
                {
                    previousObject = roomObject;
                    continue;
                }
                Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject = roomObject.SanitaryObject.GetIDMObjectData().IDMObject;
                bool isStandard = CabinetPlacementBase.IsStandardCarcaseShape(idmObject);
                if (previousObject == null && isStandard)
                {
                    previousStandard = idmObject;
                }
                // With no anchor yet, the item gets its own side-face connector at the default
                // mounting height. Reversed runs and right-handed standards go to face length
                // minus width (face 3600, width 600 gives X 3000). Non-standard items, or a first
                // item without a line that is not right-handed, use location, where NaN means
                // zero. A standard laid from the end uses the face's global end point; otherwise X
                // stays zero.
                if (previousObject == null)
                {
                    double defaultMountingHeight = roomObject.GetDefaultMountingHeight();
                    Priteza.Geom2D.Point2D position = Priteza.Geom2D.Point2D.Zero;
                    Priteza.Datamodel.Architect.Connectors.SideFaceConnector sideFaceConnector = null;
                    bool isRightHanded = CabinetPlacementBase.IsRightHandedCarcaseShape(idmObject);
                    if (reversed)
                    {
                        position = new Priteza.Geom2D.Point2D(currentFace.Length - idmObject.Width, 0.0);
                    }
                    else if (!isStandard || (i == 0 && run[0].Line == null && !isRightHanded))
                    {
                        if (location.IsNaN())
                        {
                            position = Priteza.Geom2D.Point2D.Zero;
                        }
                        else
                        {
                            position = location;
                        }
                    }
                    else if (isRightHanded)
                    {
                        position = new Priteza.Geom2D.Point2D(currentFace.Length - idmObject.Width, 0.0);
                    }
                    else if (!alignStart)
                    {
                        // The connector is built at the face end, pointing along minus the face
                        // direction's normal, from the wall connector nearest a point half the
                        // object width out from that end. A local Y under 500 on a different face
                        // switches the current face; otherwise the face is cleared.
                        Priteza.Geom2D.Point2D globalEndPoint = currentFace.GlobalEndPoint;
                        Priteza.Geom2D.Vector2D globalDirection = currentFace.GlobalDirection;
                        Priteza.Geom2D.Vector2D normal = -globalDirection.Normal();
                        Priteza.Geom2D.Point2D center = globalEndPoint + idmObject.Width / 2.0 * normal;
                        sideFaceConnector = CreateSideFaceConnector(new Priteza.Geom3D.Point3D(globalEndPoint, defaultMountingHeight), center, normal, currentFace);
                        if (Math.Abs(sideFaceConnector.Location.Y) < 500.0 && currentFace != sideFaceConnector.Face)
                        {
                            currentFace = sideFaceConnector.Face as Priteza.Datamodel.Architect.WallFace;
                        }
                        else
                        {
                            currentFace = null;
                        }
                    }
                    if (sideFaceConnector == null)
                    {
                        Priteza.Datamodel.Architect.Connectors.SideFaceConnector newConnector = new Priteza.Datamodel.Architect.Connectors.SideFaceConnector(currentFace);
                        newConnector.Location = new Priteza.Geom3D.Point3D(position, defaultMountingHeight);
                        newConnector.RotationZ = rotationZ;
                        sideFaceConnector = newConnector;
                    }
                    undo.Insert(new AddRoomObjectCommand(roomObject, sideFaceConnector).InvokeWithUndo(true));
                    // Only an object that actually got into a room becomes the anchor; otherwise
                    // the next item is also placed as a first one.
                    if (roomObject.Room != null)
                    {
                        previousObject = roomObject;
                    }
                    continue;
                }
                // A standard carcase, in a run that is not reversed, that is not right-handed and
                // follows no standard or a standard that is not right-handed, starts a new corner.
                // Every other case connects to the anchor with the reversed flag and its negation.
                if (isStandard)
                {
                    if (!reversed)
                    {
                        if (previousStandard == null || !CabinetPlacementBase.IsRightHandedCarcaseShape(previousStandard))
                        {
                            if (!CabinetPlacementBase.IsRightHandedCarcaseShape(idmObject))
                            {
                                // The corner point is the anchor connector location moved along
                                // its X axis, turned by its RotationZ, by the anchor width plus
                                // the new object's thickness. An anchor at (0,0) along (1,0) with
                                // width 1000 and thickness 600 gives (1600,0). The same 500 rule
                                // decides the face.
                                Priteza.Geom2D.Point2D cornerPoint = previousObject.GlobalConnector.Location.ToPointXY();
                                Priteza.Geom2D.Vector2D axis = new Priteza.Geom2D.Vector2D(previousObject.GlobalConnector.OrtX.X, previousObject.GlobalConnector.OrtX.Y);
                                axis = axis.Rotate(previousObject.GlobalConnector.RotationZ * Math.PI / 180.0);
                                cornerPoint += (previousObject.Width + idmObject.Thickness) * axis;
                                Priteza.Geom2D.Vector2D normal = -axis.Normal();
                                Priteza.Geom2D.Point2D center = cornerPoint + idmObject.Width / 2.0 * normal;
                                Priteza.Datamodel.Architect.Connectors.SideFaceConnector cornerConnector = CreateSideFaceConnector(new Priteza.Geom3D.Point3D(cornerPoint, roomObject.GetDefaultMountingHeight()), center, normal, currentFace);
                                if (Math.Abs(cornerConnector.Location.Y) < 500.0 && currentFace != cornerConnector.Face)
                                {
                                    currentFace = cornerConnector.Face as Priteza.Datamodel.Architect.WallFace;
                                }
                                else
                                {
                                    currentFace = null;
                                }
                                undo.Insert(new AddRoomObjectCommand(roomObject, cornerConnector).InvokeWithUndo(true));
                            }
                            else
                            {
                                undo.Insert(new CabinetConnectCommand(roomObject, previousObject, reversed, !reversed).InvokeWithUndo(true));
                            }
                        }
                        else
                        {
                            undo.Insert(new CabinetConnectCommand(roomObject, previousObject, reversed, !reversed).InvokeWithUndo(true));
                        }
                    }
                    else
                    {
                        undo.Insert(new CabinetConnectCommand(roomObject, previousObject, reversed, !reversed).InvokeWithUndo(true));
                    }
                    previousStandard = idmObject;
                }
                else
                {
                    undo.Insert(new CabinetConnectCommand(roomObject, previousObject, reversed, !reversed).InvokeWithUndo(true));
                }
                if (roomObject.Room != null)
                {
                    previousObject = roomObject;
                }
            }
            // The face handed back is the last anchor's side-face connector face. It is null when
            // that connector is not side-face or sits 500 or more local Y units off the face.
            if (previousObject != null)
            {
                currentFace = ((previousObject.Connector as Priteza.Datamodel.Architect.Connectors.SideFaceConnector)?.Face as Priteza.Datamodel.Architect.WallFace);
                if (currentFace != null && Math.Abs(previousObject.Connector.Location.Y) >= 500.0)
                {
                    currentFace = null;
                }
            }
            // Leading items are chained outward from run[0], after any reversal, each connected
            // with flags (true, false), and each becomes the next anchor once it is added.
            if (leadingRun != null && leadingRun.Count > 0)
            {
                previousObject = run[0].RoomObject;
                foreach (Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties item in leadingRun)
                {
                    if (item.RoomObject.Room != null)
                    {
                        previousObject = item.RoomObject;
                        continue;
                    }
                    undo.Insert(new CabinetConnectCommand(item.RoomObject, previousObject, true, false).InvokeWithUndo(true));
                    if (item.RoomObject.Room != null)
                    {
                        previousObject = item.RoomObject;
                    }
                }
            }
            return currentFace;
        }

        /// <summary>
        /// Returns the wall-face connector nearest to location, or a new one on face. origin is
        /// converted into that connector's local frame, and RotationZ is set to the angle in
        /// degrees between its X axis and the rotated direction. location serves only for the
        /// nearest-connector search.
        /// </summary>
        private Priteza.Datamodel.Architect.Connectors.SideFaceConnector CreateSideFaceConnector(Priteza.Geom3D.Point3D origin, Priteza.Geom2D.Point2D location, Priteza.Geom2D.Vector2D direction, Priteza.Datamodel.Architect.ConstructionFace face)
        {
            Priteza.Datamodel.Architect.Connectors.SideFaceConnector sideFaceConnector = Priteza.Datamodel.Architect.Connectors.ConnectorUtil.GetNearestConnector(Priteza.Datamodel.Architect.Connectors.ConnectorUtil.GetWallFaceConnectors(EffectiveRoom, new List<Priteza.Datamodel.Architect.RoomElement>(), true), location) as Priteza.Datamodel.Architect.Connectors.SideFaceConnector;
            if (sideFaceConnector == null)
            {
                sideFaceConnector = new Priteza.Datamodel.Architect.Connectors.SideFaceConnector(face);
            }
            sideFaceConnector.Location = sideFaceConnector.Matrix.Inverse.Transform(origin);
            double angle = 0.0 - Priteza.Geom2D.Vector2D.OrtX.GetAngle(direction);
            Priteza.Geom3D.Vector3D targetDirection = Priteza.Geom3D.Matrix4D.BuildRotation(Priteza.Geom3D.Vector3D.OrtZ, 0.0 - angle).Transform(Priteza.Geom3D.Vector3D.OrtX);
            Priteza.Geom3D.Vector3D connectorDirection = sideFaceConnector.Matrix.Transform(Priteza.Geom3D.Vector3D.OrtX);
            angle = connectorDirection.GetAngle(targetDirection) * 180.0 / Math.PI;
            sideFaceConnector.RotationZ = angle;
            return sideFaceConnector;
        }

        /// <summary>
        /// Splits a base run at its first standard carcase whose segment touches its template
        /// line's start or end within 5 units. Earlier items, reversed, become leadingRun, and the
        /// main run starts at that carcase. Items without IDM data are dropped from both lists. If
        /// the first item is that carcase, leadingRun is an empty list rather than null.
        /// </summary>
        private (List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>, List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>) SplitBaseRun(List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> run, bool adjustTrimShelf)
        {
            List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> mainRun = new List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>();
            List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> leadingRun = null;
            for (int i = 0; i < run.Count; i++)
            {
                Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData objectData = run[i].RoomObject?.SanitaryObject?.GetIDMObjectData();
                if (objectData == null)
                {
                    continue;
                }
                Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject = objectData.IDMObject;
                Priteza.Datamodel.Architect.RoomObject roomObject = run[i].RoomObject;
                // With adjustTrimShelf, a trim shelf at the front of the run has its 't_v' shape
                // parameter set to 555 when that key is present. Its 3D object and cached geometry
                // are invalidated after the change.
                if (adjustTrimShelf && mainRun.Count == 0 && idmObject.TypeKeyClass == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeyClass.Trim && idmObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.TrimShelf && idmObject.BasicProfile?.ShapeParameters != null)
                {
                    idmObject = roomObject.SanitaryObject.GetIDMObjectData().IDMObject;
                    if (idmObject.BasicProfile.ShapeParameters.ContainsKey("t_v"))
                    {
                        idmObject.BasicProfile.SetShapeParameters("t_v", 555.0, false);
                    }
                    roomObject.InvalidateObject3D();
                    roomObject.SanitaryObject.ClearCachedGeometry();
                }
                if (leadingRun == null && CabinetPlacementBase.IsStandardCarcaseShape(idmObject) && IsAlignedWithLine(run[i]))
                {
                    leadingRun = mainRun;
                    leadingRun.Reverse();
                    mainRun = new List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> { run[i] };
                }
                else
                {
                    mainRun.Add(run[i]);
                }
            }
            // With no split, consider a run of more than one item whose first item lacks a line
            // and whose last segment does not reach its line end within 1 unit. Its front
            // line-less items move, in their original order, to leadingRun.
            if (leadingRun == null && mainRun.Count > 1 && mainRun[0].Line == null && mainRun[mainRun.Count - 1].Line != null && !((Priteza.Geom2D.StreightLine2D)mainRun[mainRun.Count - 1].Segment).P2.Equals(((Priteza.Geom2D.StreightLine2D)mainRun[mainRun.Count - 1].Line).P2, 1.0))
            {
                leadingRun = new List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>();
                while (mainRun.Count > 0 && mainRun[0].Line == null)
                {
                    leadingRun.Add(mainRun[0]);
                    mainRun.RemoveAt(0);
                }
            }
            return (mainRun, leadingRun);
        }

        /// <summary>
        /// True when the item has a line and its segment starts within 5 units of the line start or
        /// ends within 5 units of the line end; false for null or no line.
        /// </summary>
        private bool IsAlignedWithLine(Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties properties)
        {
            if (properties == null)
            {
                return false;
            }
            if (properties.Line == null)
            {
                return false;
            }
            CabinetPlacementBase.IsRightHandedCarcaseShape(properties.IdmObject);
            return properties.Segment.P1.Equals(properties.Line.P1, 5.0) || properties.Segment.P2.Equals(properties.Line.P2, 5.0);
        }

        /// <summary>
        /// Example, with u unplaced, S an unplaced standard carcase, and P placed: [u1,S,u2,P]
        /// first gives leading [u1] and main [S,u2]. At P, main is reversed and put in front of
        /// leading, so the result is main [P and the rest] and leading [u2,S,u1]. A run starting
        /// with a placed item comes back whole, and without one the result is the carcase split
        /// alone.
        /// </summary>
        private (List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>, List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>) SplitWallRun(List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> run)
        {
            List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> mainRun = new List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>();
            List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> leadingRun = null;
            for (int i = 0; i < run.Count; i++)
            {
                Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData objectData = run[i].RoomObject?.SanitaryObject?.GetIDMObjectData();
                if (objectData == null)
                {
                    continue;
                }
                Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject = objectData.IDMObject;
                Priteza.Datamodel.Architect.RoomObject roomObject = run[i].RoomObject;
                if (roomObject.Room != null && leadingRun == null && mainRun.Count == 0)
                {
                    return (run, leadingRun);
                }
                if (roomObject.Room != null)
                {
                    mainRun.Reverse();
                    if (leadingRun == null)
                    {
                        leadingRun = mainRun;
                    }
                    else
                    {
                        leadingRun.InsertRange(0, mainRun);
                    }
                    mainRun = new List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties>();
                    mainRun.AddRange(run.GetRange(i, run.Count - i));
                    return (mainRun, leadingRun);
                }
                if (leadingRun == null && CabinetPlacementBase.IsStandardCarcaseShape(idmObject))
                {
                    leadingRun = mainRun;
                    leadingRun.Reverse();
                    mainRun = new List<Priteza.Framework.XmlSerializers.KitchenTemplateObjectProperties> { run[i] };
                }
                else
                {
                    mainRun.Add(run[i]);
                }
            }
            return (mainRun, leadingRun);
        }
    }
}
