/*
 * Builds a sanitary mural around the current room object from a computed ground area, first
 * removing any mural that already encloses the object. DoCommand finds that mural in one of two
 * ways: through the object's group with FindSanitaryAndMuralPair, or by comparing the footprints
 * of all room murals. When found through the group, the mural's tiling schema is kept for reuse.
 * DoCommand then creates the new mural and can split off a foot-space mural beneath it with
 * BuildMuralOutline. It tiles both and puts them in a group with the object. Sub-commands run as
 * they are built, and their results are collected in one CumulativeCommand in execution order.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Sanitary;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Common;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class CreateSanitaryMuralCommand2 : Command
    {
        private readonly double thickness;
        private readonly double height;
        private readonly bool addFootSpace;
        private readonly double spaceDepth;
        /// <summary>
        /// Passed on to GetMuralArea and, at the end of DoCommand, stored on the new mural through
        /// SetParameters.
        /// </summary>
        private readonly bool _decreaseTragerSize;
        private readonly double areaHeight;
        private readonly double spaceHeight;

        private readonly bool modifyAdjoiningWalls;
        private readonly bool addWalls;
        /// <summary>
        /// Copied to the new mural's MaxAdjoiningDistance unless it is NaN.
        /// </summary>
        private readonly double neighboringPlacementDistance;

        /// <summary>
        /// Short form with no foot space and no light walls, adjoining walls left unchanged, and a
        /// neighbor distance of 300.
        /// </summary>
        public CreateSanitaryMuralCommand2(double thickness, double height, bool decSize, double areaHeight)
            : this(thickness, height, decSize, areaHeight, false, 0, 0, false, false, 300)
        {
        }


        /// <summary>
        /// modifyAdjoiningWalls decides whether the room floor goes into GetMuralArea, and it is
        /// passed negated to CreateFreeMuralCommand2.
        /// </summary>
        public CreateSanitaryMuralCommand2(double thickness, double height, bool decBearerSize, double areaHeight, bool addFootSpace, double spaceDepth, double spaceHeight, bool addWalls, bool modifyAdjoiningWalls, double neighboringPlacementDistance)
            : this(thickness, height, areaHeight, decBearerSize, addFootSpace, spaceDepth, spaceHeight, addWalls)
        {
            this.modifyAdjoiningWalls = modifyAdjoiningWalls;
            this.neighboringPlacementDistance = neighboringPlacementDistance;
        }

        /// <summary>
        /// Passes NaN as height so the private constructor derives it. The value named height here
        /// becomes areaHeight. modifyAdjoiningWalls stays false and neighboringPlacementDistance
        /// stays 0.
        /// </summary>
        public CreateSanitaryMuralCommand2(double thickness, double height, bool decBearerSize, bool addFootSpace, double spaceDepth, double spaceHeight, bool addWalls)
        : this(thickness, Double.NaN, height, decBearerSize, addFootSpace, spaceDepth, spaceHeight, addWalls)
        {
        }
        private CreateSanitaryMuralCommand2(double thickness, double height, double areaHeight, bool decBearerSize, bool addFootSpace, double spaceDepth, double spaceHeight, bool addWalls) : base(CommandsStrings.CREATE_SANI_MURAL)
        {
            this.thickness = thickness;
            // A NaN height is resolved from the current room object when the command is
            // constructed, not when DoCommand runs.
            this.height = Double.IsNaN(height) ? SanitaryUtils.CalculateMuralHeight(Get.CurRoomObject) : height;
            this.areaHeight = areaHeight;
            _decreaseTragerSize = decBearerSize;
            this.addFootSpace = addFootSpace;
            this.spaceDepth = spaceDepth;
            this.spaceHeight = spaceHeight;
            this.addWalls = addWalls;
        }

        protected override Command DoCommand()
        {
            CumulativeCommand command = new(Description);

            // The area is computed before any old mural is removed. The floor is supplied only
            // when adjoining walls are to be modified.
            var area = SanitaryUtils.GetMuralArea(Get.CurRoomObject, Get.CurRoom.Floor.Surface.Plane,
                thickness, height, _decreaseTragerSize, areaHeight,
                modifyAdjoiningWalls ? Get.CurRoom.Floor : null, neighboringPlacementDistance);

            if (area.IsEmpty())
            {
                // An empty area ends the command before anything is removed or created.
                return DoNothing;
            }
            TilingSchema schema = null;
            SanitaryMural sanitaryMural;
            Mural footMural;
            if (Get.CurRoomObject.Group is { } group)
            {
                var (neighbor, neighborFootMural) = FindSanitaryAndMuralPair(group);
                if (neighbor is { })
                {
                    // Takes the tiling schema of the first face whose fill is a TiledRegion. If no
                    // face has one, schema stays null and no tiling is applied later.
                    foreach (var face in neighbor.Faces)
                    {
                        if (face.Surface.MainRegion.FillRegion is TiledRegion fillRegion)
                        {
                            schema = fillRegion.TilingSchema;
                            break;
                        }
                    }
                    if (neighborFootMural is not null)
                    {
                        // The foot mural is removed before the sanitary mural it belongs to.
                        command.Insert(new RemoveMuralCommand(neighborFootMural).Perform());
                    }
                    command.Insert(new RemoveMuralCommand(neighbor).Perform());
                }
            }
            else
            {
                // The object has no group, so any room mural whose footprint nearly matches the
                // object's footprint is treated as its old mural.
                var mainObject = Get.CurRoomObject;
                Area area2 = mainObject.GetShapeOnGround();
                var area2Area = area2.CalculateArea();

                var mainObjectTop = mainObject.GlobalMountingHeight + mainObject.Height;
                foreach (var neighbor in Get.CurRoom.Murals)
                {
                    // Skips murals whose top is above the object's top or more than 50 below it.
                    // Also skips murals that are more than 20 narrower or thinner than the object.
                    if (neighbor.GlobalMountingHeight + neighbor.Height > mainObjectTop
                        || mainObjectTop - neighbor.GlobalMountingHeight - neighbor.Height > 50
                        || neighbor.Width - mainObject.Width < -20
                        || neighbor.Thickness - mainObject.Thickness < -20)
                    {
                        continue;
                    }
                    var neighborArea = neighbor.GetShapeOnGround();
                    neighborArea.Intersect(area2);
                    var commonArea = neighborArea.CalculateArea();

                    // For example, an object footprint of 600 by 200 is 120000. A neighbor
                    // overlapping 590 by 200 gives 118000. The difference of 2000 is within 20000,
                    // so that neighbor matches.
                    if (Math.Abs(area2Area - commonArea) <= 20000)
                    {
                        // A neighbor raised more than 5 may stand on a lower mural. That lower
                        // mural is found and removed as well.
                        if (neighbor.GlobalMountingHeight > 5)
                        {
                            foreach (var neighbor2 in Get.CurRoom.Murals)
                            {
                                // The candidate must start at the floor (within 1), its top must
                                // meet the neighbor's bottom within 1, and it may be no wider or
                                // thicker than the neighbor by more than 1.
                                if (neighbor2 == neighbor
                                    || neighbor2.GlobalMountingHeight > 1
                                    || Math.Abs(neighbor2.GlobalMountingHeight + neighbor2.Height - neighbor.GlobalMountingHeight) > 1
                                    || neighbor2.Width > neighbor.Width + 1
                                    || neighbor2.Thickness > neighbor.Thickness + 1)
                                {
                                    continue;
                                }

                                var areaAdditional = neighbor2.GetShapeOnGround();
                                // If at most a 1 by 1 box remains after subtracting the neighbor's
                                // footprint, the candidate lies under the neighbor and is removed.
                                areaAdditional.Subtract(neighbor.GetShapeOnGround());
                                var boundsAdditional = areaAdditional.GetBounds();
                                if (boundsAdditional.Width <= 1 && boundsAdditional.Height <= 1)
                                {
                                    command.Insert(new RemoveMuralCommand(neighbor2).Perform());
                                    break;
                                }
                            }
                        }
                        // Only the first matching neighbor is removed.
                        command.Insert(new RemoveMuralCommand(neighbor).Perform());
                        break;
                    }
                }
            }

            command.Insert(new CreateFreeMuralCommand2(area, height, 0, true, !modifyAdjoiningWalls).Perform());
            // Reads the mural that the create command just made current and casts it to
            // SanitaryMural. The cast throws if the current mural is of another type.
            sanitaryMural = (SanitaryMural)Get.CurMural;
            sanitaryMural.CorrectMuralSize = modifyAdjoiningWalls;
            if (!Double.IsNaN(neighboringPlacementDistance))
            {
                sanitaryMural.MaxAdjoiningDistance = neighboringPlacementDistance;
            }
            if (schema is not null)
            {
                // Reuses a clone of the old mural's schema. Mirroring is allowed and rotation is
                // not.
                var applyToCommand = new MuralTilingCommand(string.Empty, sanitaryMural, schema.Clone()) { AllowMirror = true, AllowRotation = false };
                command.Insert(applyToCommand.Build());
            }

            footMural = null;
            if (sanitaryMural != null
                    && addFootSpace)
            {
                sanitaryMural.EnabledFootSpace = addFootSpace;
                sanitaryMural.EnabledFootSpaceLight = addWalls;
                sanitaryMural.FootSpaceDepth = spaceDepth;
                sanitaryMural.FootSpaceHeight = spaceHeight;
                // Uses a clone of the floor's fill-region area when every link in the chain
                // exists, otherwise the floor's own area.
                Area roomArea = Get.CurRoom.Floor.Surface?.MainRegion?.FillRegion?.Area?.Clone() ?? Get.CurRoom.Floor.Area;

                // The foot outline is cut to the room object's width.
                footMural = BuildMuralOutline(sanitaryMural, roomArea, spaceDepth, spaceHeight, Get.CurRoomObject.Width);
                if (footMural != null)
                {
                    // Moves the foot mural's connector into global coordinates and aligns its
                    // rotation with the sanitary mural.
                    footMural.GlobalConnector.Location = footMural.Connector.Matrix.Transform(footMural.Connector.Location);
                    footMural.GlobalConnector.RotationZ = sanitaryMural.GlobalConnector.RotationZ;
                    // The sanitary mural is shifted up by the foot height and shortened by the
                    // same amount, so the combined height is unchanged. For example, a height of
                    // 1200 with a foot of 150 gives a mural from 150 to 1200 that is 1050 high.
                    sanitaryMural.GlobalMountingHeight += footMural.Height;
                    sanitaryMural.Height -= footMural.Height;
                    command.Insert(new CreateMuralCommand(footMural, footMural.Connector, false).Perform());

                    if (schema != null)
                    {
                        var applyToCommand2 = new MuralTilingCommand(string.Empty, footMural, schema.Clone()) { AllowMirror = true, AllowRotation = false };
                        command.Insert(applyToCommand2.Build());
                    }

                    if (addWalls)
                    {
                        // Light walls are built along the border edges of both murals against the
                        // floor area. A null result adds nothing.
                        var cmdLighting = PlaceSanitaryCombinationCommand.CreateBorderEdgeCommand(new List<Mural> { sanitaryMural, footMural }, Get.CurRoom.Floor.Area);
                        if (cmdLighting != null)
                        {
                            command.Insert(cmdLighting.InvokeWithUndo(false));
                        }
                    }
                }
            }

            // The sanitary mural must stay first, because the rename below reads the group from
            // walls[0].
            RoomElementCollection walls = new RoomElementCollection
            {
                sanitaryMural,
                Get.CurRoomObject
            };
            if (footMural is not null)
            {
                walls.Add(footMural);
            }

            if (Get.CurRoomObject.Group != null)
            {
                // Counted before the new murals are added. A group holding only the object gets no
                // AddGroupToRoomCommand.
                var hasMoreMurals = Get.CurRoomObject.Group.Children.Count != 1;

                Get.CurRoomObject.Group.Add(sanitaryMural);
                if (footMural is { })
                {
                    Get.CurRoomObject.Group.Add(footMural);
                }

                if (hasMoreMurals)
                {
                    command.Insert(new AddGroupToRoomCommand(walls).Perform());
                }
            }
            else
            {
                command.Insert(new CreateGroupCommand(walls, null).Perform());
            }
            // Names the group from the group string plus the group's ID. This requires the
            // sanitary mural to be in a group by now, from either branch.
            command.Insert(new RenameCommand(walls[0].Group, $"{CommandsStrings.SANI_MURAL_GROUP} {walls[0].Group.ID}").Perform());
            command.Insert(new CutOutFillingCommand("!", true).Run());
            // The construction parameters and parent link are set after all sub-commands have run.
            sanitaryMural.SetParameters(thickness, this.height, this.areaHeight, _decreaseTragerSize);
            sanitaryMural.SanitaryImmurementParent = Get.CurRoomObject;
            return command;
        }

        /// <summary>
        /// Finds the sanitary mural in the group that belongs to the current room object, and its
        /// foot mural if there is one. It returns (null, null) when the group is null or has no
        /// match.
        /// </summary>
        public static (SanitaryMural, Mural) FindSanitaryAndMuralPair(GroupObject group)
        {
            if (group is null) return (null, null);

            SanitaryMural murall = null;
            Mural footMural = null;
            foreach (var mural in group.Murals.OfType<SanitaryMural>())
            {
                // A mural matches if its parent is the current object by reference, or if it has
                // no parent and is more than 50 wider than the object.
                if (ReferenceEquals(mural.SanitaryImmurementParent, Get.CurRoomObject) || (mural.SanitaryImmurementParent is null && mural.Width - Get.CurRoomObject.Width > 50))
                {
                    murall = mural;
                    if (mural.EnabledFootSpace)
                    {
                        foreach (var mural2 in group.Murals)
                        {
                            // A foot candidate must be another mural whose top meets the sanitary
                            // mural's bottom within 1.
                            if (mural2 == mural
                                || Math.Abs(mural2.GlobalMountingHeight + mural2.Height - mural.GlobalMountingHeight) > 1)
                            {
                                continue;
                            }

                            var footArea = mural2.GetShapeOnGround();
                            var test = footArea.CalculateArea();
                            footArea.Intersect(mural.GetShapeOnGround());
                            var test2 = footArea.CalculateArea();

                            // The candidate's footprint must lie inside the sanitary mural's
                            // footprint, losing at most 10 of area in the intersection. For
                            // example, 90000 against 89995 gives a difference of 5, so it matches.
                            if (Math.Abs(test - test2) <= 10)
                            {
                                footMural = mural2;
                                break;
                            }
                        }
                    }
                    // Returns at the first matching sanitary mural, even when no foot mural was
                    // found.
                    return (murall, footMural);
                }
            }
            return (null, null);
        }
        /// <summary>
        /// Builds a FreeMural at the mount's connector from the area returned by GetMuralArea, or
        /// returns null when that area is empty.
        /// </summary>
        public static FreeMural CreateFreeMural(RoomObject mount, Plane plane, bool addFootSpace, double spaceDepth, double areaHeight, bool decreaseTragerSize, double spaceHeight, RoomFloor floor, double neighboringPlacementDistance)
        {
            var area = SanitaryUtils.GetMuralArea(mount, plane, spaceDepth, areaHeight, decreaseTragerSize, spaceHeight, floor, neighboringPlacementDistance);

            if (area.IsEmpty())
            {
                return null;
            }

            var mural = new FreeMural(area)
            {
                Connector = mount.Connector.Copy(),
                Height = areaHeight + mount.GlobalMountingHeight,
                MountingHeight = mount.Connector.Matrix.Inverse.Transform(Point3D.Zero).Z
            };
            // Takes X and Y from the mount's connector and keeps the Z the mural already has.
            mural.Location = new Point3D(mount.Connector.Location.X, mount.Connector.Location.Y, mural.Location.Z);
            mural.Angle = mount.Angle;
            MaterialsHelper.SetMuralDefaultSurfaceMaterial(mural);
            return mural;
        }

        /// <summary>
        /// Traces the mural's faces into an outline offset by spaceDepth and returns a FreeMural of
        /// height spaceHeight with a copy of the mural's connector.
        /// </summary>
        public static FreeMural BuildMuralOutline(Mural mural, Area roomArea, double spaceDepth, double spaceHeight, double mountWidth, bool shiftArea = true)
        {
            if (mural == null)
            {
                return null;
            }

            var footEdges = new List<Line2D>();

            // last2 tracks where the previous kept edge ended, so gaps between kept faces can be
            // bridged.
            Point2D last2 = mural.Faces[0].GlobalStartPoint;
            foreach (var face in mural.Faces)
            {
                Point2D next2 = face.GlobalStartPoint;
                Point2D next3 = face.GlobalEndPoint;
                Vector2D norm = face.GlobalDirection.Normal();
                norm.Normalize();
                Point2D middle = Point2D.GetMiddlePoint(next2, next3);
                // Each face is probed 30 units from its middle, against its normal. A probe
                // outside roomArea keeps the face unchanged as a foot edge.
                middle -= 30 * norm;
                if (!roomArea.Contains(middle))
                {
                    if (footEdges.Count > 0)
                    {
                        Vector2D oldNorm = footEdges[footEdges.Count - 1].GetNormal(normalize: true);
                        // A face facing more than about 120 degrees away from the last kept edge
                        // (dot product below -0.5) is skipped, and tracking continues at its end.
                        if (oldNorm * norm < 0 && Math.Abs(oldNorm * norm) > 0.5)
                        {
                            last2 = next3;
                            continue;
                        }
                    }
                    // A gap larger than 1 from the previous end is closed with a connecting edge.
                    if (!last2.Equals(next2, 1))
                    {
                        footEdges.Add(new Line2D(last2, next2));
                    }
                    footEdges.Add(new Line2D(face.GlobalStartPoint, face.GlobalEndPoint));
                    last2 = next3;
                }
                else
                {
                    // For a face whose probe lies inside the room, the segment from last2 to the
                    // face end is moved by spaceDepth along its normal. This happens only if the
                    // segment is at least spaceDepth long.
                    next2 = last2;
                    if (next2.Distance(next3) >= spaceDepth)
                    {
                        norm = new Vector2D(next2, next3).Normal();
                        norm.Normalize();
                        footEdges.Add(new Line2D(next2 + (spaceDepth * norm), next3 + (spaceDepth * norm)));
                        last2 = next3;
                    }
                }
            }
            Point2DCollection p2work = new Point2DCollection();
            // footEdges must hold at least one edge here. Starting from the last edge makes the
            // outline wrap around to the first.
            Line2D last = footEdges[footEdges.Count - 1];
            Area res = mural.GetShapeOnGround();
            for (int j = 0; j < footEdges.Count; j++)
            {
                Line2D line = footEdges[j];
                // Edges that meet within 1 contribute their shared point. Otherwise their line
                // crossing is used, but only if it lies on the mural's ground shape within 0.1.
                if (last.GetP2().Equals(line.GetP1(), 1))
                {
                    p2work.Add(last.GetP2());
                }
                else
                {
                    Point2D cross = last.CalculateCrossPoint(line);
                    if (res.ApproximateContains(cross, 0.1))
                    {
                        p2work.Add(cross);
                    }
                }
                last = line;
            }
            GeneralPath gp = new GeneralPath(p2work);
            gp.ClosePath();
            // The outline is brought back into the mural's local coordinates so it can be compared
            // with mural.Shape.
            Shape s2 = mural.GetMatrix2D().Inverse.CreateTransformedShape(gp);
            Rectangle2D r2 = s2.GetBounds();
            var r1 = mural.Shape.GetBounds();
            // With shiftArea, the shape is moved so its bounds start at the origin. Its offset r2
            // is then applied to the connector below.
            FreeMural ret = new FreeMural(new Area(shiftArea ? AffineTransform.GetTranslateInstance(-r2.X, - r2.Y).CreateTransformedShape(s2) : s2))
            {
                Height = spaceHeight,
                Connector = mural.Connector.Copy()
            };
            if (ret.Connector is SideFaceConnector)
            {
                // An offset within spaceDepth/2 of the mural's own bounds counts as 0. For
                // example, with spaceDepth 200, r1.X 0 and r2.X 50, dx is 0, while r2.Y 300 keeps
                // dy at 300.
                bool zeroX = (r2.X - r1.X) < spaceDepth / 2;
                bool zeroY = (r2.Y - r1.Y) < spaceDepth / 2;
                Vector2D xRot = Vector2D.OrtX;
                xRot.Rotate(mural.Connector.RotationZ * Math.PI / 180);
                double dx = zeroX ? 0 : r2.X;
                double dy = zeroY ? 0 : r2.Y;
                // The local offset is rotated by the connector's Z rotation, converted from
                // degrees to radians, before it is added to the location.
                Vector2D shift2 = new Vector2D(dx, dy).Rotate(mural.Connector.RotationZ * Math.PI / 180);
                ret.Connector.Location = mural.Connector.Location + new Vector3D(shift2.X, shift2.Y, 0);
            }
            return ret;
        }

        /// <summary>
        /// Lets other commands in this assembly run DoCommand directly and insert its result, as
        /// DoCommand here does with RemoveMuralCommand.
        /// </summary>
        internal Command Perform() => DoCommand();
    }
}
