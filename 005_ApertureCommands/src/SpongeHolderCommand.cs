/*
 * Places a sponge holder beside a shower group. It takes the face the group stands against and a
 * rectangular zone in front of it, 400 plus the holder's width deep. It then looks for a
 * perpendicular wall face touching either end of that zone and tries to place the holder there.
 * Only when no wall is close enough does it test straight faces of floor-level murals from other
 * groups the same way. As a last resort it places the holder on the shower face within the first
 * half of the group's width. Every placement goes through PlaceWithinSegment, and the first result
 * other than DoNothing is returned.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ApertureCommands
{
    class SpongeHolderCommand : ShowerGroupCommand
    {
        /// <summary>
        /// Depth of the search zone in front of the shower face, before the holder width is added.
        /// </summary>
        readonly double wallOffset = 400.0;
        /// <summary>
        /// Inset from the group's edge along the face, and from the face along the normal, used for
        /// the placement lines.
        /// </summary>
        readonly double spongeH = 15.0;
        public SpongeHolderCommand(AccessorySet accessorySet, GroupObject showerGroup) : base(accessorySet, showerGroup, "Place sponge holder")
        {
        }
        protected override double LowerBoundHeight
        {
            get
            {
                return 500.0;
            }
        }
        protected override double UpperBoundHeight
        {
            get
            {
                return 2000.0;
            }
        }
        protected override Command DoCommand()
        {
            var mainFace = GetShowerFace();
            if (mainFace == null)
            {
                return Command.DoNothing;
            }

            var sanitary = AccessorySet.GetObjectOfType(SanitarySubCategoryTypes.SpongeHolder);

            if (sanitary == null)
            {
                return Command.DoNothing;
            }

            // Height from the base class for this holder, passed unchanged to every placement
            // attempt.
            var placeToPlaceSoap = GetBaseMountingHeight(sanitary);

            // Calculate the baseline
            var dir = mainFace.GlobalDirection;

            // normal is perpendicular to the face; refenceLine is the group's connector point and
            // p1 lies one group width along the face from it.
            var normal = -dir.Normal();
            var refenceLine = MainShowerObject.GlobalConnector.Location.ToPointXY();
            var p1 = refenceLine + MainShowerObject.Width * dir;

            bool isCornerSoapDish = sanitary.GetObjectType().Description == FrameworkStrings.CORNER_SPONGE_HOLDER;
            var lineLength = wallOffset + sanitary.Width;
            // Zone corners: both ends are pushed lineLength along normal; placeRightMiddle is the
            // middle of the group's edge on the face and hr the middle of the far edge. A 900 wide
            // group and a 100 wide holder give a 900 by 500 zone, and the fallback uses its 450 by
            // 500 half.
            var placeRightStart = refenceLine + lineLength * normal;
            var placeRightEnd = p1 + lineLength * normal;
            var placeRightMiddle = Priteza.Geom2D.Point2D.GetMiddlePoint(refenceLine, p1);

            var hr = Priteza.Geom2D.Point2D.GetMiddlePoint(placeRightEnd, placeRightStart);

            ConstructionFace wallLikeFaceLeft = null, wallLikeFaceRight = null;
            // MaxValue marks "no face yet"; the search keeps the smallest distance seen.
            double wallLeftDist = double.MaxValue, wallfaceRightDist = double.MaxValue;

            // Search wall faces
            foreach (WallFace face in EffectiveRoom.WallFaces)
            {
                // Skips the shower face itself and curved walls, whose Radius is a number rather
                // than NaN.
                if (face != mainFace && double.IsNaN(face.Wall.Radius))
                {
                    // The far corners go in as (p1's corner, refenceLine's corner), so the left
                    // face ends up nearest the p1 side and the right face nearest the refenceLine
                    // side.
                    SearchWallFaceThatFitsToPlaceTheSoap(face, placeRightEnd, placeRightStart, dir,
                        ref wallLikeFaceLeft, ref wallLeftDist, ref wallLikeFaceRight, ref wallfaceRightDist);
                }
            }

            // A face more than 10 from its zone corner is not a neighbour and is dropped.
            if (wallLikeFaceLeft != null)
            {
                if (wallLeftDist > 10.0)
                {
                    wallLikeFaceLeft = null;
                    wallLeftDist = double.MaxValue;
                }
            }

            if (wallLikeFaceRight != null)
            {
                if (wallfaceRightDist > 10.0)
                {
                    wallLikeFaceRight = null;
                    wallfaceRightDist = double.MaxValue;
                }
            }

            // Corner holders skip the neighbour search and go straight onto the shower face.
            if (isCornerSoapDish)
            {
                // The polygon is the half of the zone next to refenceLine; the segment runs along
                // the face from spongeH past refenceLine to the middle of the group's edge.
                return PlaceWithinSegment(
                    new List<Point2D>()
                    {
                        placeRightStart, 
                        hr, 
                        placeRightMiddle, 
                        refenceLine,
                    },
                    new Segment2D(refenceLine + this.spongeH * dir, placeRightMiddle),
                    mainFace,
                    sanitary,
                    placeToPlaceSoap,
                    HorizontalAlignment.Left,
                    null,
                    0.0,
                    200.0);
            }

            // Search one free wall

            if (wallLikeFaceLeft != null)
            {
                // A DoNothing from the left face moves on to the right face instead of ending the
                // command.
                var foundWallContainer = SearchForWall(wallLikeFaceLeft, sanitary, dir, placeToPlaceSoap);
                if (foundWallContainer != Command.DoNothing)
                {
                    return foundWallContainer;
                }
            }

            if (wallLikeFaceRight != null)
            {
                var foundWallContainer = SearchForWallRight(wallLikeFaceRight, sanitary, dir, placeToPlaceSoap);
                if (foundWallContainer != Command.DoNothing)
                {
                    return foundWallContainer;
                }
            }

            // Search for other objects

            if (wallLikeFaceLeft == null && wallLikeFaceRight == null)
            {
                // Mural faces are searched only when no wall face passed the distance limit.
                foreach (var mural in EffectiveRoom.Murals)
                {
                    var group = mural.Group;
                    var group1 = ShowerGroup;


                    // Murals of this shower group are never treated as neighbours.
                    if (group != group1)
                    {
                        var connector = mural.GlobalConnector;
                        var location = connector.Location;
                        var location1 = location;
                        double z = location1.Z;

                        // Only murals whose connector sits within 10 of the floor count; vertical
                        // and column murals are excluded too.
                        if (z > 10)
                        {
                            continue;
                        }

                        if (mural is VerticalMural)
                        {
                            continue;
                        }

                        if (mural is ColumnMural)
                        {
                            continue;
                        }

                        foreach (ConstructionFace face in mural.Faces)
                        {
                            // Only straight faces can serve as a side; they go through the same
                            // perpendicular and distance tests as walls.
                            if (face.Shape is Line2D)
                            {
                                SearchWallFaceThatFitsToPlaceTheSoap(face, placeRightEnd, placeRightStart, dir,
                                    ref wallLikeFaceLeft, ref wallLeftDist, ref wallLikeFaceRight, ref wallfaceRightDist);
                            }
                        }
                    }
                }

                // The same limit of 10 applies to the mural faces.
                if (wallLikeFaceLeft != null)
                {
                    if (wallLeftDist > 10.0)
                    {
                        wallLikeFaceLeft = null;
                        wallLeftDist = double.MaxValue;
                    }
                }

                if (wallLikeFaceRight != null)
                {
                    if (wallfaceRightDist > 10.0)
                    {
                        wallLikeFaceRight = null;
                        wallfaceRightDist = double.MaxValue;

                    }
                }
            }

            // Search one free wall

            if (wallLikeFaceLeft != null)
            {
                var foundWallContainer = SearchForWall(wallLikeFaceLeft, sanitary, dir, placeToPlaceSoap);
                if (foundWallContainer != Command.DoNothing)
                {
                    return foundWallContainer;
                }
            }

            if (wallLikeFaceRight != null)
            {
                var foundWallContainer = SearchForWallRight(wallLikeFaceRight, sanitary, dir, placeToPlaceSoap);
                if (foundWallContainer != Command.DoNothing)
                {
                    return foundWallContainer;
                }
            }

            // Fallback onto the shower face, the same placement used for corner holders.
            var result =  PlaceWithinSegment(
                    new List<Point2D>()
                    {
                        placeRightStart, 
                        hr,
                        placeRightMiddle, 
                        refenceLine,
                    },
                    new Segment2D(refenceLine + this.spongeH * dir, placeRightMiddle),
                    mainFace,
                    sanitary,
                    placeToPlaceSoap,
                    HorizontalAlignment.Left,
                    null,
                    0.0,
                    200.0);

            if (result != Command.DoNothing)
            {
                return result;
            }
            return Command.DoNothing;
        }
        /// <summary>
        /// Keeps the nearest face perpendicular to direction: a dot product of the two directions
        /// above 0.01 in magnitude rules the face out. The segment distance to end updates
        /// wallLikeFace2 and wallfaceRightDist, the distance to start updates wallLikeFace1 and
        /// wallLeftDist, each only when smaller, so faces from earlier calls stay unless beaten.
        /// </summary>
        void SearchWallFaceThatFitsToPlaceTheSoap(ConstructionFace wallFace, Point2D start, Point2D end, Priteza.Geom2D.Vector2D direction,
           ref ConstructionFace wallLikeFace1, ref double wallLeftDist, ref ConstructionFace wallLikeFace2, ref double wallfaceRightDist)
        {
            if (Math.Abs(direction * wallFace.GlobalDirection) > 0.01)
            {
                return;
            }

            var l = new Priteza.Geom2D.Shapes.Line2D(wallFace.GlobalStartPoint, wallFace.GlobalEndPoint);

            var distLeft = l.PtSegDist(end);

            if (distLeft < wallfaceRightDist)
            {
                wallfaceRightDist = distLeft;
                wallLikeFace2 = wallFace;
            }

            var distRight = l.PtSegDist(start);

            if (distRight < wallLeftDist)
            {
                wallLeftDist = distRight;
                wallLikeFace1 = wallFace;
            }
        }
        /// <summary>
        /// Places the holder on the left neighbour face within the part of it opposite the zone's
        /// p1 end. p1 and its offset point rightEnd are projected onto the face, ordered, and the
        /// face segment is clipped to them. Example: a face along +Y from 0 to 2000 with
        /// projections at 300 and 800 becomes 300 to 800; a projection at 2500 leaves the end at
        /// 2000.
        /// </summary>
        Command SearchForWall(ConstructionFace wallFace, ISanitary sanitary, Priteza.Geom2D.Vector2D direction, double placeToPlaceSoap)
        {
            if (wallFace == null)
            {
                return Command.DoNothing;
            }

            var normal = -direction.Normal();
            // Both base points are inset spongeH from the shower face along normal.
            var refenceLine = MainShowerObject.GlobalConnector.Location.ToPointXY() + spongeH * normal;
            var p1 = refenceLine + MainShowerObject.Width * direction;
            var lineLength = wallOffset + sanitary.Width;
            var rightStart = refenceLine + lineLength * normal;
            var rightEnd = p1 + lineLength * normal;

            var segment = new Segment2D(wallFace.GlobalStartPoint, wallFace.GlobalEndPoint);
            var faceLine = segment.Vector;

            var projectedRightStart = segment.Project(p1);
            var projectedRightEnd = segment.Project(rightEnd);

            // The dot product with the face vector orders the projections so the first one
            // precedes the second along the face.
            if (new Priteza.Geom2D.Vector2D(projectedRightStart, projectedRightEnd) * faceLine < 0.0)
            {
                var temp = projectedRightStart;
                projectedRightStart = projectedRightEnd;
                projectedRightEnd = temp;
            }

            // Each end is replaced only when its projection lies inside the face, so the segment
            // never reaches beyond the face.
            if ((new Priteza.Geom2D.Vector2D(wallFace.GlobalStartPoint, projectedRightStart) * faceLine) > 0.0)
            {
                segment.P1 = projectedRightStart;
            }

            if ((new Priteza.Geom2D.Vector2D(wallFace.GlobalEndPoint, projectedRightEnd) * faceLine) <  0.0)
            {
                segment.P2 = projectedRightEnd;
            }

            // Left alignment, with a polygon made from the inset start, its offset point and the
            // clipped segment ends.
            return PlaceWithinSegment(
                new List<Point2D>()
                {
                    refenceLine,
                    rightStart, segment.P2, 
                    segment.P1,
                }, segment,
                wallFace,
                sanitary,
                placeToPlaceSoap,
                HorizontalAlignment.Left,
                null,
                0.0,
                200.0);
        }
        /// <summary>
        /// Right-side counterpart of SearchForWall: projects refenceLine and its offset point
        /// leftStart onto the face, clips the face segment the same way and places the holder with
        /// right alignment.
        /// </summary>
        Command SearchForWallRight(ConstructionFace wallFace, ISanitary sanitary, Priteza.Geom2D.Vector2D direction, double placeToPlaceSoap)
        {
            if (wallFace == null)
            {
                return Command.DoNothing;
            }

            var normal = -direction.Normal();
            var refenceLine = MainShowerObject.GlobalConnector.Location.ToPointXY() + spongeH * normal;
            var p1 = refenceLine + MainShowerObject.Width * direction;
            var lineLength = wallOffset + sanitary.Width;
            var leftStart = refenceLine + lineLength * normal;
            var leftEnd = p1 + lineLength * normal;

            var segment = new Segment2D(wallFace.GlobalStartPoint, wallFace.GlobalEndPoint);
            var faceLine = segment.Vector;

            var projectedLeftEnd = segment.Project(refenceLine);
            var projectedLeftStart = segment.Project(leftStart);

            if (new Priteza.Geom2D.Vector2D(projectedLeftEnd, projectedLeftStart) * faceLine < 0.0)
            {
                var temp = projectedLeftEnd;
                projectedLeftEnd = projectedLeftStart;
                projectedLeftStart = temp;
            }

            if ((new Priteza.Geom2D.Vector2D(wallFace.GlobalStartPoint, projectedLeftEnd) * faceLine) > 0.0)
            {
                segment.P1 = projectedLeftEnd;
            }

            if ((new Priteza.Geom2D.Vector2D(wallFace.GlobalEndPoint, projectedLeftStart) * faceLine) < 0.0)
            {
                segment.P2 = projectedLeftStart;
            }

            // The polygon uses the p1 edge points leftEnd and p1 together with the clipped segment
            // ends.
            return PlaceWithinSegment(
                new List<Point2D>()
                {
                    leftEnd, 
                    p1, segment.P2, 
                    segment.P1,
                }, segment,
                wallFace,
                sanitary,
                placeToPlaceSoap,
                HorizontalAlignment.Right,
                null,
                0.0,
                200.0);
        }
    }
}
