/*
 * Holds three accessory placement commands: a soap holder beside a bidet, a towel holder with an
 * optional hanging towel above a bidet, and a tooth glass holder by a washbasin. Each DoCommand
 * selects one object from the accessory set by its type description and size. It then derives a
 * mounting height from defaults, clamped against the fixture top or the wall top. Finally it hands
 * a wall strip or placement settings to base-class helpers such as PlaceOnWall, PlaceWithinSegment
 * or ComputeCommand. When no object or no position fits, the result is Command.DoNothing.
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
    /// <summary>
    /// Shared state for bidet accessory commands: the bidet to place around and the wall face it is
    /// connected to, both set by the constructor.
    /// </summary>
    abstract class BidetPlacementBase : AccessoryPlacementBase
    {
        protected BidetPlacementBase(AccessorySet np_AccessorySet, RoomObject np_Bidet, ConstructionFace np_ConnectorFace, string np_Description) : base(np_AccessorySet, np_Description)
        {
            Bidet = np_Bidet;
            ConnectorFace = np_ConnectorFace;
        }

        protected RoomObject Bidet { get; set; }
        protected ConstructionFace ConnectorFace { get; set; }
    }

    class BidetSoapDishPlacement : BidetPlacementBase
    {
        /// <summary>
        /// Added to half the dish width to give the largest distance from the bidet corner at which
        /// the dish may sit.
        /// </summary>
        private readonly double ChosenHeight = 150;

        public BidetSoapDishPlacement(AccessorySet np_AccessorySet, RoomObject np_Bidet, ConstructionFace np_ConnectorFace) : base(np_AccessorySet, np_Bidet, np_ConnectorFace, "Place bidet soap dish")
        {
        }

        protected override double LowerBoundHeight
        {
            get
            {
                return 650;
            }
        }

        protected override double UpperBoundHeight
        {
            get
            {
                return 750;
            }
        }

        protected override Command DoCommand()
        {
            // Without the bidet's wall face there is nothing to mount on.
            if (ConnectorFace == null)
            {
                return Command.DoNothing;
            }

            // f_GetSoapDish returns only soap holders or soft-soap dishes, so the type check below
            // passes for any dish it finds.
            ISanitary gSoapDish = f_GetSoapDish();
            if (gSoapDish == null)
            {
                return Command.DoNothing;
            }

            string gSanitaryTypeDescription = gSoapDish.GetObjectType().Description;
            if (gSanitaryTypeDescription == FrameworkStrings.SOAP_HOLDER || gSanitaryTypeDescription == FrameworkStrings.SOAP_DISH_FOR_SOFT_SOAP)
            {
                return f_GetSoapHolderCommand(gSoapDish);
            }

            return Command.DoNothing;
        }

        /// <summary>
        /// Code for hanging a soap hanger on the wall next to the bidet (instead of above it).
        /// </summary>
        private Command f_GetSoapHolderCommand(ISanitary np_gSoapHanger)
        {
            //1. check roomspace
            double gSuggestedText2Height2 = GetBaseMountingHeight(np_gSoapHanger);

            // Keeps the hanger at least 50 below the top of the wall construction. If the wall
            // spans 0 to 2500 and the default height is 2480, the limit of 2450 is lower, so the
            // mounting height becomes 2450 minus the hanger height.
            double SoapHangerBidetMaxHeight1 = ConnectorFace.Construction.GlobalMountingHeight + ConnectorFace.Construction.Height - 50;
            if (SoapHangerBidetMaxHeight1 < gSuggestedText2Height2)
            {
                gSuggestedText2Height2 = SoapHangerBidetMaxHeight1 - np_gSoapHanger.Height;
            }

            //2. find the two closest corners of the bidet - line perpendicular to the construction's face with a point on the corner of the bidet
            Point2D pBidet = Bidet.GlobalConnector.Location.ToPointXY();
            Vector2D dBidetDir = GetRotationDirection(Bidet);

            // P1 to P2 runs from the bidet's connector back by its thickness against its rotation
            // normal, which is the edge at the first corner. MaxDist lets the dish sit up to 150
            // plus half its width away, for example 200 for a dish 100 wide.
            PlacementSettings gSetBoxLineResult = new PlacementSettings()
            {
                Face = ConnectorFace,
                P1 = pBidet,
                P2 = pBidet - Bidet.Thickness * dBidetDir.Normal(),
                Alignment = HorizontalAlignment.Center,
                PlaceLeft = true,
                Hmin = gSuggestedText2Height2,
                MaxDist = ChosenHeight + np_gSoapHanger.Width / 2,
                MinDist = 0,
                UpperSpace = 200
            };

            // Top of the bidet, passed to PlaceOnWall along with the settings.
            double BidetHeight1 = Bidet.GlobalMountingHeight + Bidet.Height;
            //3. because I do not know which bidet's corner the hanger is close to, we check both conrners of the bidet

            //bidet's corner #1
            Command gfcBathAloneVertical = PlaceOnWall(
                np_gSoapHanger,
                BidetHeight1,
                gSetBoxLineResult);

            if (gfcBathAloneVertical != Command.DoNothing)
            {
                return gfcBathAloneVertical;
            }

            //bidet's corner #2
            Point2D pBidet2 = pBidet + Bidet.Width * dBidetDir;

            // The same settings object is reused, so Face, Hmin, the distances and the upper space
            // carry over. Only the edge moves to the far corner, one bidet width along its
            // direction, and the side flips.
            gSetBoxLineResult.P1 = pBidet2;
            gSetBoxLineResult.P2 = pBidet2 - Bidet.Thickness * dBidetDir.Normal();
            gSetBoxLineResult.PlaceLeft = false;

            gfcBathAloneVertical = PlaceOnWall(
                np_gSoapHanger,
                BidetHeight1,
                gSetBoxLineResult);

            if (gfcBathAloneVertical != Command.DoNothing)
            {
                return gfcBathAloneVertical;
            }

            return Command.DoNothing;
        }

        /// <summary>
        /// Returns the first bidet wall accessory that is a soap holder or soft-soap dish with a
        /// default mounting height of at least 1. Standing holders are skipped, and null is
        /// returned when none fits.
        /// </summary>
        private ISanitary f_GetSoapDish()
        {
            foreach (ISanitary curr in AccessorySet.GetObjectsOfType(SanitarySubCategoryTypes.BidetWallAccessories))
            {
                string gSanitaryTypeDescription = curr.GetObjectType().Description;
                if (gSanitaryTypeDescription == FrameworkStrings.SOAP_HOLDER_STANDING)
                {
                    continue;
                }
                if (gSanitaryTypeDescription == FrameworkStrings.SOAP_HOLDER || gSanitaryTypeDescription == FrameworkStrings.SOAP_DISH_FOR_SOFT_SOAP)
                {
                    if (curr.GetDefaultMountingHeight(curr.Height) < 1)
                    {
                        continue;
                    }
                    return curr;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Places a towel holder over a bidet and, when a hanging towel exists, places that towel
    /// beside or behind it.
    /// </summary>
    class BidetTowelHolderPlacement : BidetPlacementBase
    {
        protected const double TowelHolderReach = 100;
        private readonly double TowelHolderHeight = 300;
        /// <summary>
        /// Towel accessories wider than this are never chosen.
        /// </summary>
        private double WideTowel = 500;

        public BidetTowelHolderPlacement(AccessorySet np_AccessorySet, RoomObject np_Bidet, ConstructionFace np_ConnectorFace) : base(np_AccessorySet, np_Bidet, np_ConnectorFace, "Place bidet towel holder")
        {
        }

        protected override double LowerBoundHeight
        {
            get
            {
                return 900;
            }
        }

        protected override double UpperBoundHeight
        {
            get
            {
                return 950;
            }
        }

        protected override Command DoCommand()
        {
            // This threshold applies only to hooks and holders, which are chosen only when their
            // default mounting height is below 1300. Round and square rings are taken regardless
            // of height.
            double LowerBoundariesHeight = 1300;
            ISanitary gSanitaryTowelRing = f_GetSanitaryWithNarrowWidth(LowerBoundariesHeight);
            if (gSanitaryTowelRing == null)
            {
                return Command.DoNothing;
            }

            // Space reserved above the holder for the towel. For rings, only 30 (square) or 65
            // (round) is subtracted from the towel height, so a 600 towel on a round ring gives
            // 535. Other holders subtract their own height and a gap of 10.
            double SuggestedLowerSpace = TowelHolderHeight;
            ISanitary gTownelHanger = null;
            string gSanitaryTypeDescription = gSanitaryTowelRing.GetObjectType().Description;
            if (gSanitaryTypeDescription == FrameworkStrings.TOWEL_RING || gSanitaryTypeDescription == FrameworkStrings.SQUARE_TOWEL_RING)
            {
                gTownelHanger = GetHangingTowel();
                if (gTownelHanger != null)
                {
                    SuggestedLowerSpace = gTownelHanger.Height - (gSanitaryTypeDescription == FrameworkStrings.SQUARE_TOWEL_RING ? 30 : 65);
                }
            }
            else
            {
                gTownelHanger = GetHangingTowel();
                if (gTownelHanger != null)
                {
                    SuggestedLowerSpace = gTownelHanger.Height - gSanitaryTowelRing.Height - 10;
                }
            }

            return f_GetPaperHolderCommand(gSanitaryTowelRing, gTownelHanger, SuggestedLowerSpace);
        }

        private Command f_GetPaperHolderCommand(ISanitary np_gTownelHolder, ISanitary np_gTownelHanger, double np_SuggestedLowerSpace)
        {
            // Holders under 100 in both width and thickness are not placed. When GetHangingTowel
            // found no towel, the result is DoNothing even if the holder command was built.
            Command gTownelCommand = np_gTownelHolder.Width < 100 &&
                np_gTownelHolder.Thickness < 100 ? Command.DoNothing : f_GetSanitaryCommand(np_gTownelHolder, np_SuggestedLowerSpace);
            if (np_gTownelHanger == null || gTownelCommand == Command.DoNothing)
            {
                return Command.DoNothing;
            }

            // If the current room object has another kind of connector, only the holder command is
            // returned.
            SideFaceConnector gCurCon = EffectiveRoom.CurrentRoomObject.Connector as SideFaceConnector;
            if (gCurCon == null)
            {
                return gTownelCommand;
            }

            string gSanitaryTypeDescription = np_gTownelHolder.GetObjectType().Description;
            // Rings get the towel placed beside them, and other holders get it behind them. Both
            // commands go into one cumulative command so a single undo removes them; if the towel
            // cannot be placed, the holder command is returned alone.
            Command gppCommand = gSanitaryTypeDescription == FrameworkStrings.TOWEL_RING || gSanitaryTypeDescription == FrameworkStrings.SQUARE_TOWEL_RING ? 
                PlaceBesideFixture(np_gTownelHanger, np_gTownelHolder, gCurCon, np_SuggestedLowerSpace) : 
                PlaceBehindFixture(np_gTownelHolder, np_gTownelHanger, gCurCon, np_SuggestedLowerSpace, true);

            if (gppCommand == Command.DoNothing)
            {
                return gTownelCommand;
            }
            UndoCumulativeCommand gCumCommand = new UndoCumulativeCommand(this);
            gCumCommand.Insert(gTownelCommand);
            gCumCommand.Insert(gppCommand);
            return gCumCommand;
        }

        private Command f_GetSanitaryCommand(ISanitary np_gDoorObj, double np_SuggestedLowerSpace)
        {
            if (np_gDoorObj == null)
            {
                return Command.DoNothing;
            }

            // Offset of the bidet from its own default height. It is added to the holder's height,
            // so a raised bidet also raises the holder.
            double RoomSpaceHeight = Bidet.GlobalMountingHeight - Bidet.GetDefaultMountingHeight();

            double gSuggestedText2Height1 = GetBaseMountingHeight(np_gDoorObj) + RoomSpaceHeight;

            // Top of the bidet; the holder is kept at least 500 above it. A bidet mounted at 400
            // and 400 tall tops out at 800, so a suggested 1100, only 300 above, becomes 1300.
            double BullshitPlusSafetyHeight = Bidet.GlobalMountingHeight + Bidet.Height;
            double Max = gSuggestedText2Height1 - BullshitPlusSafetyHeight;
            if (Max < 500)
            {
                gSuggestedText2Height1 = BullshitPlusSafetyHeight + 500;
            }

            Point2D pBidet = Bidet.GlobalConnector.Location.ToPointXY();
            Vector2D dirBidet = GetRotationDirection(Bidet);
            Point2D pBidetEnd = pBidet + dirBidet * Bidet.Width;
            // Also capped so the holder's top stays 30 below the top of the wall construction.
            double LowerBoundariesHeight = Math.Min(gSuggestedText2Height1,
                ConnectorFace.Construction.GlobalMountingHeight + ConnectorFace.Construction.Height - np_gDoorObj.Height - 30);

            // The first try widens the span beyond the bidet by half of widthMod on each side,
            // where widthMod is 20 plus any amount by which the holder is wider than the bidet. A
            // 600 holder over a 400 bidet gives 110 per side. If that fails, the span is widened
            // by a full bidet width on each side.
            double widthMod = Math.Max(np_gDoorObj.Width - Bidet.Width, 0) + 20;
            Command gTownelCommand = f_TryGetSanitaryCommand(np_gDoorObj, pBidet, pBidetEnd, widthMod / 2, LowerBoundariesHeight, np_SuggestedLowerSpace);
            if (gTownelCommand == Command.DoNothing)
            {
                gTownelCommand = f_TryGetSanitaryCommand(np_gDoorObj, pBidet, pBidetEnd, Bidet.Width, LowerBoundariesHeight, np_SuggestedLowerSpace);
            }

            return gTownelCommand;
        }

        /// <summary>
        /// Builds a strip on the connector face between the projections of the two bidet points,
        /// widened by np_dist on each side, and asks PlaceWithinSegment to fit the holder in it.
        /// </summary>
        private Command f_TryGetSanitaryCommand(ISanitary np_gDoorObj, Point2D np_FirstP, Point2D np_SecondP, double np_dist, double np_LowerBoundariesHeight, double np_UpperSpace)
        {
            Segment2D gLineOfConnectionFace = new Segment2D(ConnectorFace.GlobalStartPoint, ConnectorFace.GlobalEndPoint);
            Vector2D dir = ConnectorFace.GlobalDirection;
            Vector2D nor = -dir.Normal();

            Point2D FirstP = gLineOfConnectionFace.Project(np_FirstP);
            Point2D SecondP = gLineOfConnectionFace.Project(np_SecondP);

            Point2D pShelfStartPoint = FirstP - dir * np_dist;
            // A NaN point means the projection gave no result, so placement is abandoned.
            if (Point2D.IsNaN(pShelfStartPoint))
            {
                return Command.DoNothing;
            }
            // A negative dot product means the start point lies before the face's start, so it is
            // pulled back onto the face. The end point is clamped the same way against the face's
            // end.
            if (new Vector2D(gLineOfConnectionFace.P1, pShelfStartPoint) * dir < 0)
            {
                pShelfStartPoint = gLineOfConnectionFace.P1;
            }

            Point2D pShelfEndPoint = SecondP + dir * np_dist;
            if (Point2D.IsNaN(pShelfEndPoint))
            {
                return Command.DoNothing;
            }
            if (new Vector2D(gLineOfConnectionFace.P2, pShelfEndPoint) * dir > 0)
            {
                pShelfEndPoint = gLineOfConnectionFace.P2;
            }

            // Strip polygon: end point, start point, then both points offset off the wall by the
            // bidet's thickness along nor.
            List<Point2D> LSprojectPolygon = new List<Point2D> { pShelfEndPoint, pShelfStartPoint,
                pShelfStartPoint + nor * Bidet.Thickness,
                pShelfEndPoint + nor * Bidet.Thickness };

            return PlaceWithinSegment(
                LSprojectPolygon,
                new Segment2D(pShelfStartPoint, pShelfEndPoint),
                ConnectorFace,
                np_gDoorObj,
                np_LowerBoundariesHeight,
                HorizontalAlignment.Center,
                null,
                np_UpperSpace,
                100);
        }

        /// <summary>
        /// Scans towel rings in set order. It returns the first one that is at most WideTowel wide
        /// and is either a round or square ring of any height, or a listed hook or holder that is
        /// at least as wide as thick with a default mounting height below the threshold. Bath,
        /// guest and expanding holders are skipped, as are types not named here. Returns null when
        /// nothing qualifies.
        /// </summary>
        private ISanitary f_GetSanitaryWithNarrowWidth(double HmaxSpaceFromConstruction)
        {
            foreach (ISanitary gCur in AccessorySet.GetObjectsOfType(SanitarySubCategoryTypes.TowelRing))
            {
                if (gCur.Width > WideTowel)
                {
                    continue;
                }

                string gSanitaryTypeDescription = gCur.GetObjectType().Description;
                if (gSanitaryTypeDescription == FrameworkStrings.TOWEL_RING ||
                    gSanitaryTypeDescription == FrameworkStrings.SQUARE_TOWEL_RING)
                {
                    return gCur;
                }
                if (gSanitaryTypeDescription == FrameworkStrings.TOWEL_HOLDER_BATH ||
                    gSanitaryTypeDescription == FrameworkStrings.GUEST_TOWEL_HOLDER ||
                    gSanitaryTypeDescription == FrameworkStrings.EXPANDING_DOUBLE_TOWEL_HOOK ||
                    gSanitaryTypeDescription == FrameworkStrings.EXPANDING_SIMPLE_TOWEL_HOOK ||
                    gCur.Width < gCur.Thickness)
                {
                    continue;
                }

                if (gSanitaryTypeDescription == FrameworkStrings.DOUBLE_TOWEL_HOOK || gSanitaryTypeDescription == FrameworkStrings.SIMPLE_TOWEL_HOOK ||
                    gSanitaryTypeDescription == FrameworkStrings.DOUBLE_TOWEL_HOLDER || gSanitaryTypeDescription == FrameworkStrings.TOWEL_HOLDER ||
                    gSanitaryTypeDescription == FrameworkStrings.TOWEL_HOLDER_WALL)
                {
                    if (gCur.GetDefaultMountingHeight(gCur.Height) >= HmaxSpaceFromConstruction)
                    {
                        continue;
                    }
                    return gCur;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Places a tooth glass holder beside a washbasin.
    /// </summary>
    class GlassHolderPlacement : WashbasinAccessory
    {
        private readonly double Left = 50;
        private readonly double Right = 400;

        public GlassHolderPlacement(AccessorySet np_AccessorySet, RoomObject np_Bidet, ConstructionFace np_ConnectorFace) : base(np_AccessorySet, np_Bidet, np_ConnectorFace, "Place glass holder")
        {
        }

        protected override double LowerBoundHeight
        {
            get
            {
                return 1150;
            }
        }

        protected override double UpperBoundHeight
        {
            get
            {
                return 1250;
            }
        }

        protected override Command DoCommand()
        {
            if (WashbasinFace == null)
            {
                return Command.DoNothing;
            }

            ISanitary toothGlass = AccessorySet.GetObjectOfType(SanitarySubCategoryTypes.GlassAccessory0);
            if (toothGlass == null)
            {
                return Command.DoNothing;
            }

            // A default height below the washbasin top is replaced by GetPlacementHeight;
            // otherwise ExtraHeight is added. Heights above ReferenceHeight2 fall back to the
            // middle of the bounds, 1200.
            double toothGlassSuggestedMountingHeight = toothGlass.GetDefaultMountingHeight(toothGlass.Height);
            double ffWashBasinsHmax = Washbasin.GlobalMountingHeight + Washbasin.Height;
            if (toothGlassSuggestedMountingHeight < ffWashBasinsHmax)
            {
                toothGlassSuggestedMountingHeight = GetPlacementHeight(toothGlass);
            }
            else
            {
                toothGlassSuggestedMountingHeight += ExtraHeight();
            }

            if (toothGlassSuggestedMountingHeight > ReferenceHeight2)
            {
                toothGlassSuggestedMountingHeight = (LowerBoundHeight + UpperBoundHeight) / 2;
            }

            Command lastRes = ComputeCommand(
                toothGlass,
                false,
                Left,
                Right,
                toothGlassSuggestedMountingHeight,
                0,
                200);

            if (lastRes != Command.DoNothing)
            {
                return lastRes;
            }

            // The second attempt runs only when the first height was more than 150 above the basin
            // top, and it lowers the glass to exactly 150 above. For example, a basin top of 850
            // gives 1000. Otherwise the first result, DoNothing, is returned.
            double ffWashBasinsHmax_ = Washbasin.GlobalMountingHeight + Washbasin.Height + 150;
            if (toothGlassSuggestedMountingHeight > ffWashBasinsHmax_)
            {
                lastRes = ComputeCommand(
                    toothGlass,
                    false,
                    Left,
                    Right,
                    ffWashBasinsHmax_,
                    0,
                    200);
            }

            return lastRes;
        }
    }
}
