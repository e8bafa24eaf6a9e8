/*
 * Places a towel ring on a wall near a bath and, when a hanging towel is available, adds that
 * towel behind the ring. DoCommand picks the first suitable ring from the accessory set. It then
 * casts eight rays of 1000 units outward from the bath's side midpoints and quarter points, and
 * asks for the nearest wall face each ray meets within the ring's height band. The first face that
 * is long enough and yields a placement ends the search. The ring command and the optional towel
 * command are then combined into one undoable command, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.Command;
using Priteza.Datamodel.Sanitary.Sets;

namespace ApertureCommands
{
    class BathTowelHolderPlacement : BathAccessoryCommand
    {
        /// <summary>
        /// Used as the space above the ring when no hanging towel is found.
        /// </summary>
        private readonly double TowelHolderHeight = 300;

        public BathTowelHolderPlacement(AccessorySet np_AccessorySet, RoomObject np_Bath) : base(np_AccessorySet, np_Bath, "Place Bath TowelHolder")
        {
        }

        protected override double LowerBoundHeight
        {
            get
            {
                return 1550;
            }
        }

        protected override double UpperBoundHeight
        {
            get
            {
                return 1750;
            }
        }

        protected override Command DoCommand()
        {
            // The 1200 threshold makes f_GetSanitaryWithNarrowWidth drop rings whose default
            // mounting height is 1200 or lower.
            ISanitary gSanitaryTowelRing = f_GetSanitaryWithNarrowWidth(1200);
            if (gSanitaryTowelRing == null)
            {
                return Command.DoNothing;
            }

            // Height band the ring occupies, handed to FindNearestWallFace together with each ray.
            double LowerBoundariesHeight = GetBaseMountingHeight(gSanitaryTowelRing);
            double UpperBoundariesHeight = LowerBoundariesHeight + gSanitaryTowelRing.Height;

            #region calculate shelf region
            Point2D BathP1 = Bath.GlobalConnector.Location.ToPointXY();
            Vector2D direction = GetRotationDirection(Bath);
            Vector2D normal = -direction.Normal();
            // P1 and P3 are the midpoints of the two long sides of the bath footprint, and P2 and
            // P4 the midpoints of the two short ends. For a bath 1700 wide and 750 thick, P1 lies
            // 850 along direction from the connector, and P3 lies 750 further along normal.
            Point2D P1 = BathP1 + direction * Bath.Width / 2;
            Point2D P2 = BathP1 + normal * Bath.Thickness / 2;
            Point2D P3 = P1 + normal * Bath.Thickness;
            Point2D P4 = P2 + direction * Bath.Width;
            double LINE_LENGTH = 1000;
            Segment2D L1 = new Segment2D(P1, -normal * LINE_LENGTH);
            Segment2D L2 = new Segment2D(P2,  -direction * LINE_LENGTH);
            Segment2D L3 = new Segment2D(P3, normal * LINE_LENGTH);
            Segment2D L4 = new Segment2D(P4, direction * LINE_LENGTH);
            double Mid = Bath.Width / 4;
            // Order matters: indices 0 and 1 are the rays off the short ends, which later skip the
            // 150 clearance check and use half the thickness in the clamp. The rest leave the long
            // sides at the midpoint and at a quarter width either side of it.
            List<Segment2D> Lines = new List<Segment2D>{L4, L2, L3, L1};
            Lines.Add(new Segment2D(P1 + direction * Mid, -normal * LINE_LENGTH));
            Lines.Add(new Segment2D(P1 - direction * Mid, -normal * LINE_LENGTH));
            Lines.Add(new Segment2D(P3 + direction * Mid, normal * LINE_LENGTH));
            Lines.Add(new Segment2D(P3 - direction * Mid, normal * LINE_LENGTH));
            #endregion

            Point2D P = new Point2D();
            for (int i = 0; i < Lines.Count; i++)
            {
                Segment2D line = Lines[i];
                ConstructionFace gFaceOfShelfAtPoint = FindNearestWallFace(line, LowerBoundariesHeight, UpperBoundariesHeight);
                // A face shorter than the ring cannot hold it, so the next ray is tried.
                if (gFaceOfShelfAtPoint == null || gFaceOfShelfAtPoint.Length < gSanitaryTowelRing.Width)
                {
                    continue;
                }
                Segment2D gLineOfShelfAtpoint = new Segment2D(gFaceOfShelfAtPoint.GlobalStartPoint, gFaceOfShelfAtPoint.GlobalEndPoint);
                Vector2D gdSasniya = gFaceOfShelfAtPoint.GlobalDirection;
                if (gLineOfShelfAtpoint.CrossedWith(line, out P, true))
                {
                    // For long-side rays, GetCrossingDistance measured from the ray's start point
                    // must be at least 150; end rays accept any crossing.
                    if (i <= 1 || GetCrossingDistance(gLineOfShelfAtpoint, line, line.P1) >= 150)
                    {
                        // Trims the face segment to at most Max on each side of the crossing
                        // point. For example, a long-side ray on a bath 1700 wide gives Max = 200
                        // + 850 = 1050, so at most 2100 of wall is offered. Both endpoints are
                        // rebuilt from P along the face direction.
                        double Max = 200 + (i < 2 ? Bath.Thickness / 2 : Bath.Width / 2);
                        double DistP1FromP = Math.Min(gLineOfShelfAtpoint.P1.Distance(P), Max);
                        double DistP2FromP = Math.Min(gLineOfShelfAtpoint.P2.Distance(P), Max);
                        gLineOfShelfAtpoint.P1 = P - DistP1FromP * gdSasniya;
                        gLineOfShelfAtpoint.P2 = P + DistP2FromP * gdSasniya;
                        // The polygon is the trimmed strip plus a copy offset off the wall by the
                        // ring's thickness, listed P2, P1, then the two offset points.
                        Point2D P11 = gLineOfShelfAtpoint.P1 - gdSasniya.Normal() * gSanitaryTowelRing.Thickness;
                        Point2D P22 = gLineOfShelfAtpoint.P2 - gdSasniya.Normal() * gSanitaryTowelRing.Thickness;
                        List<Point2D> gPolygonReversedPoints = new List<Point2D>
                            {gLineOfShelfAtpoint.P2, gLineOfShelfAtpoint.P1, P11, P22};

                        // Rings under 100 in both width and thickness get no hanging towel. For
                        // those rings, and when GetHangingTowel finds none, the space above is
                        // TowelHolderHeight; otherwise it is the towel height less the ring height
                        // and a gap of 10.
                        ISanitary gTownelHanger = gSanitaryTowelRing.Width < 100 &&
                            gSanitaryTowelRing.Thickness < 100 ? null : GetHangingTowel();
                        double LowerSpace = 10;
                        double UpperSpace = gTownelHanger != null ? gTownelHanger.Height - gSanitaryTowelRing.Height - LowerSpace : TowelHolderHeight;

                        Command gTownelCommand = this.PlaceWithinSegment(
                            gPolygonReversedPoints,
                            gLineOfShelfAtpoint,
                            gFaceOfShelfAtPoint,
                            gSanitaryTowelRing,
                            LowerBoundariesHeight,
                            HorizontalAlignment.Center,
                            null,
                            UpperSpace,
                            200);

                        // The first successful ring placement ends the loop. The towel is placed
                        // against the current room object's side-face connector. If that fails,
                        // the ring command is returned alone; otherwise both go into one
                        // cumulative command so that a single undo reverts them together.
                        if (gTownelCommand != Command.DoNothing)
                        {
                            RoomObject gCurrentRoomObject = Get.CurRoomObject;
                            SideFaceConnector gCurCon = gCurrentRoomObject.Connector as SideFaceConnector;
                            Command gppCommand = PlaceBehindFixture(
                                gSanitaryTowelRing,
                                gTownelHanger,
                                 gCurCon,
                                 UpperSpace,
                                 true);
                            if (gppCommand == Command.DoNothing)
                            {
                                return gTownelCommand;
                            }
                            UndoCumulativeCommand gCumCommand = new UndoCumulativeCommand(this);
                            gCumCommand.Insert(gTownelCommand);
                            gCumCommand.Insert(gppCommand);
                            return gCumCommand;
                        }
                    }
                }
            }

            // No ray gave a wall face where the ring could be placed.
            return Command.DoNothing;
        }

        /// <summary>
        /// Returns the first towel ring, in set order, that is no more than five times as thick as
        /// it is wide, is at least 200 wide, and has a default mounting height above the given
        /// threshold. Returns null when none qualifies.
        /// </summary>
        private ISanitary f_GetSanitaryWithNarrowWidth(double np_HmaxSpaceFromConstruction)
        {
            foreach (ISanitary curr in AccessorySet.GetObjectsOfType(SanitarySubCategoryTypes.TowelRing))
            {
                if (curr.Thickness / curr.Width > 5 ||
                    curr.Width < 200 ||
                    curr.GetDefaultMountingHeight(curr.Height) <= np_HmaxSpaceFromConstruction)
                {
                    continue;
                }
                return curr;
            }
            return null;
        }
    }
}
