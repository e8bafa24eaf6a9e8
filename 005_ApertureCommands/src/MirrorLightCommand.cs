/*
 * Places lights for a mirror already in the room, taking the light from the accessory set and
 * mounting either one light on each side of the mirror or one or two lights above it. DoCommand
 * finds the light and requires the mirror to hang on a side-face connector. It then picks the
 * layout from the light's type or, failing that, from its default mounting height. Side placement
 * asks the base class's PlaceOnWall for a spot left and right of the mirror, capped near roof
 * bevels; top placement computes positions itself and tests them with IsPositionFree. Each path
 * returns one undoable command or Command.DoNothing.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ApertureCommands
{
    class MirrorLightCommand : AccessoryPlacementBase
    {
        /// <summary>
        /// Default mounting heights strictly between 1 and this value choose side lights; every
        /// other height, including 0, chooses top lights.
        /// </summary>
        readonly double zAboveFloorOfWashbasin = 1700;
        readonly double sideOffset = 20.0;
        /// <summary>
        /// Starting cap on how far a side light may sit from the mirror; roof bevels can only lower
        /// it.
        /// </summary>
        readonly double minDist = 200.0;
        /// <summary>
        /// Used only to decide whether two top lights fit: the mirror must be wider than two light
        /// widths plus three of these gaps.
        /// </summary>
        readonly double placementOffset = 100.0;

        public MirrorLightCommand(AccessorySet accessorySet, RoomObject mirror) : base(accessorySet, "Place mirror lights")
        {
            if (mirror == null)
            {
                throw new ArgumentNullException(nameof(mirror));
            }
            Mirror = mirror;
        }

        private RoomObject Mirror { get; }

        protected override Command DoCommand()
        {
            var mirrorLight = this.GetMirrorLight();

            if (mirrorLight == null)
            {
                return Command.DoNothing;
            }

            // Both layouts work on the mirror's face, so a mirror attached any other way gets no
            // lights.
            var connector = Mirror.Connector as SideFaceConnector;

            if (connector == null)
            {
                return Command.DoNothing;
            }

            // An explicit side or top type decides the layout; any other type falls through to the
            // height rule.
            var mirrorLightType = mirrorLight.GetObjectType().Description;
            if (mirrorLightType == FrameworkStrings.MIRROR_SIDE)
            {
                return this.PlaceSideLights(mirrorLight, connector);
            }

            if (mirrorLightType == FrameworkStrings.MIRROR_TOP)
            {
                return PlaceTopLights(mirrorLight, connector);
            }

            double h = mirrorLight.GetDefaultMountingHeight(mirrorLight.Height);

            if (h > 1.0 && h < zAboveFloorOfWashbasin)
            {
                return this.PlaceSideLights(mirrorLight, connector);
            }

            return PlaceTopLights(mirrorLight, connector);
        }

        private ISanitary GetMirrorLight()
        {
            return FindMirrorObject(AccessorySet);
        }

        /// <summary>
        /// Returns the first object in the set, in the set's order, whose type is a mirror lamp, a
        /// side light or a top light, and null when none matches. Being static, it needs no command
        /// instance.
        /// </summary>
        public static ISanitary FindMirrorObject(AccessorySet accessorySet)
        {
            foreach (var sanitary in accessorySet.GetObjectsOfType(
                SanitarySubCategoryTypes.MIRROR_WITH_OR_WITHOUT_LIGHT_INEXACT))
            {
                var objectName = sanitary.GetObjectType().Description;

                if (objectName == FrameworkStrings.MIRROR_LAMP)
                {
                    return sanitary;
                }

                if (objectName == FrameworkStrings.MIRROR_SIDE)
                {
                    return sanitary;
                }

                if (objectName == FrameworkStrings.MIRROR_TOP)
                {
                    return sanitary;
                }
            }

            return null;
        }

        private Command PlaceSideLights(ISanitary mirrorLight, SideFaceConnector sideFaceConnector)
        {
            // Centres the light at two thirds of the mirror's height: a mirror mounted at 1000 and
            // 900 high with a 300 high light gives 1000 + 600 - 150 = 1450, so the light spans
            // 1450 to 1750.
            double height = Mirror.GlobalMountingHeight + Mirror.Height * 2 / 3 -
                            mirrorLight.Height / 2;

            var direction = GetRotationDirection(Mirror);
            var normal = direction.Normal();
            // p1 is the mirror's connector point and p2 lies one mirror width along its direction,
            // giving the mirror's two vertical edges in plan.
            var p1 = Mirror.GlobalConnector.Location.ToPointXY();
            var p2 = p1 + direction * Mirror.Width;

            const double lineLength = 500;
            double maxDist;

            // Neighbouring faces and their distances are looked up over the light's vertical span
            // only, from its bottom to its top.
            FindAdjacentFaces(
                Mirror, sideFaceConnector.Face, height, height + mirrorLight.Height,
                out ConstructionFace left, out var distLeft, out ConstructionFace right, out var distRight);

            maxDist = minDist;

            if (left != null || right != null)
            {
                var wallFace = left as WallFace;

                // maxZ is the light's top edge; only a wall lower than that, under an available
                // roof bevel, reduces the allowed distance.
                double maxZ = height + mirrorLight.Height;

                if (wallFace != null)
                {
                    if (wallFace.Wall.RoofBevel.IsAvailable && maxZ > wallFace.Wall.Height)
                    {
                        maxDist = Math.Min(GetBevelLimitedDistance(wallFace.Wall.RoofBevel.Angle,
                            maxZ - wallFace.Wall.Height, mirrorLight.Width, distLeft), maxDist);
                    }
                }

                // The right face gets the same test; Math.Min keeps whichever face gives the
                // smaller distance.
                wallFace = right as WallFace;

                if (wallFace != null)
                {
                    if (wallFace.Wall.RoofBevel.IsAvailable &&
                        maxZ > wallFace.Wall.Height && wallFace.Wall.RoofBevel.IsAvailable)
                    {
                        maxDist = Math.Min(GetBevelLimitedDistance(wallFace.Wall.RoofBevel.Angle,
                            maxZ - wallFace.Wall.Height, mirrorLight.Width, distRight), maxDist);
                    }
                }
            }

            // Collects both lights so one undo removes the pair.
            var c = new UndoCumulativeCommand(this);

            // First pass is the p1 edge: a 500 long search line runs from p1 perpendicular to the
            // mirror, and the light must stay between sideOffset and maxDist from it.
            var placementInfo = new PlacementSettings
            {
                Face = sideFaceConnector.Face,
                Alignment = HorizontalAlignment.Right,
                Hmin = height,
                MinDist = sideOffset,
                MaxDist = maxDist,
                P1 = p1,
                P2 = p1 - normal * lineLength,
                PlaceLeft = true,
            };

            // A side that cannot be placed returns DoNothing and is left out, so a single light
            // may be placed.
            Command command = PlaceOnWall(mirrorLight, height, placementInfo);
            if (command != Command.DoNothing)
            {
                c.Insert(command);
            }

            // The second pass reuses the same settings, moved to edge p2 with the opposite
            // alignment and side.
            placementInfo.Alignment = HorizontalAlignment.Left;
            placementInfo.P1 = p2;
            placementInfo.P2 = p2 - normal * lineLength;
            placementInfo.PlaceLeft = false;

            command = PlaceOnWall(mirrorLight, height, placementInfo);
            if (command != Command.DoNothing)
            {
                c.Insert(command);
            }

            if (c.Commands.Count <= 0)
            {
                return Command.DoNothing;
            }

            return c;
        }

        /// <summary>
        /// Shortens a side light's distance to a wall whose bevel starts below the light's top;
        /// angle is in radians, as Math.Tan expects. With a 100 overshoot at 45 degrees the offset
        /// is 100, so a 400 distance and a 100 wide light give max(50, 400 - 100 - 50) = 250; the
        /// result is never below half the light width.
        /// </summary>
        private double GetBevelLimitedDistance(double angle, double obstacleDeltaHeight, double mirrorLightWidth, double maxDist)
        {
            var offset = obstacleDeltaHeight * Math.Tan(angle);
            return Math.Max(mirrorLightWidth / 2.0, maxDist - offset - mirrorLightWidth / 2);
        }

        private Command PlaceTopLights(ISanitary mirrorLight, SideFaceConnector sideFaceConnector)
        {
            // Top lights sit directly on the mirror's upper edge.
            double
                height = Mirror.GlobalMountingHeight + Mirror.Height;

            var direction = GetRotationDirection(Mirror);
            var location = Mirror.GlobalConnector.Location.ToPointXY();

            // When the construction carrying the face ends below the light's top, nothing is
            // placed.
            if (sideFaceConnector.Face.Construction.GlobalMountingHeight +
                sideFaceConnector.Face.Construction.Height < height + mirrorLight.Height)
            {
                return Command.DoNothing;
            }

            // Example: a 1000 wide mirror with 200 wide lights leaves 1000 - 400 - 300 = 300 > 0,
            // so two lights are tried.
            int numberOfMirrorLights = Mirror.Width - 2 * mirrorLight.Width - 3 * placementOffset > 0 ? 2 : 1;

            if (numberOfMirrorLights > 1)
            {
                // Splits the free width into three equal gaps: for 1000 and 200 wide lights x1 is
                // 200, so the lights occupy 200 to 400 and 600 to 800 along the mirror.
                double x1 = (Mirror.Width - mirrorLight.Width * 2) / 3.0;

                var p1 = location + x1 * direction;
                // The centre points pm1 and pm2, not the start points, are tested for collisions.
                var pm1 = p1 + direction * mirrorLight.Width / 2;

                var p2 = p1 + (x1 + mirrorLight.Width) * direction;
                var pm2 = p2 + direction * mirrorLight.Width / 2;

                if (IsPositionFree(mirrorLight, height, pm1) && IsPositionFree(mirrorLight, height, pm2))
                {
                    var placeMirrorLightCommand1 = new UndoCumulativeCommand(this);

                    // Each light gets its own connector on the mirror's face; the global point is
                    // turned into face coordinates with the inverse matrix and the mirror's
                    // rotation is copied.
                    var c = new SideFaceConnector(sideFaceConnector.Face);
                    c.Location = c.InversedMatrix.Transform(
                        new Priteza.Geom3D.Point3D(p1, height));
                    c.RotationZ = sideFaceConnector.RotationZ;

                    placeMirrorLightCommand1.Insert(new AddRoomObjectCommand(new RoomObject(mirrorLight, true), c).PerformInRoom(EffectiveRoom));

                    c = new SideFaceConnector(sideFaceConnector.Face);
                    c.Location = c.InversedMatrix.Transform(
                        new Priteza.Geom3D.Point3D(p2, height));
                    c.RotationZ = sideFaceConnector.RotationZ;

                    placeMirrorLightCommand1.Insert(new AddRoomObjectCommand(new RoomObject(mirrorLight, true), c).PerformInRoom(EffectiveRoom));

                    // If either position is blocked, the pair is dropped and a single centred
                    // light is tried below.
                    return placeMirrorLightCommand1;
                }
            }

            // Centres one light: on a 1000 wide mirror a 200 wide light starts at 400.
            Priteza.Geom2D.Point2D middlePoint = location + ((Mirror.Width - mirrorLight.Width) / 2 * direction);

            if (IsPositionFree(mirrorLight, height, middlePoint))
            {
                var c = new SideFaceConnector(sideFaceConnector.Face);
                c.Location = c.InversedMatrix.Transform(
                    new Priteza.Geom3D.Point3D(middlePoint, height));
                c.RotationZ = sideFaceConnector.RotationZ;

                return new AddRoomObjectCommand(new RoomObject(mirrorLight, true), c).PerformInRoom(EffectiveRoom);
            }

            return Command.DoNothing;
        }

        /// <summary>
        /// A plan point counts as blocked when a room object's footprint contains it and the
        /// object's height range overlaps the light's span. Objects whose top is below height + 1
        /// are skipped, so the mirror itself, whose top equals height, never blocks its top lights.
        /// </summary>
        private bool IsPositionFree(ISanitary mirrorLight, double height, Priteza.Geom2D.Point2D point)
        {
            foreach (var roomObject in EffectiveRoom.RoomObjects)
            {
                if (roomObject.GlobalMountingHeight +
                    roomObject.Height < height + 1.0)
                {
                    continue;
                }

                if (roomObject.GlobalMountingHeight >
                    height + mirrorLight.Height)
                {
                    continue;
                }

                if (roomObject.GetShapeOnGround().Contains(point))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
