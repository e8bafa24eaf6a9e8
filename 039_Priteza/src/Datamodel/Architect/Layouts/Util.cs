/*
 * Computes layout geometry for sanitary object combinations placed in a room: mural footprints and
 * heights, corner classification and corner placement, clearance areas in front of apertures, and
 * snap points taken from tiled wall regions. Settings come from the AutoLayoutParams singleton,
 * where -1 means "not configured", so a fallback value is computed instead. CalculateMuralArea
 * writes resolved widths, thicknesses and distances back into the ObjectCombination, so later
 * calls reuse them. Snap points flow from the largest tiled region of a wall face, through 3D,
 * onto the floor plane, and are then kept only if they lie on the placement segment. The only
 * shared state is the static Random used by MixPoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;


using CE = Priteza.Datamodel.Architect.Connectors.AbstractConnector;
using RE = Priteza.Datamodel.Regions.Region;
    
namespace Priteza.Datamodel.Architect.Layouts
{
    /// <summary>
    /// Stateless helpers, apart from the shared Random; every setting is read live from
    /// AutoLayoutParams.Instance, so a changed setting affects the next call.
    /// </summary>
    internal static class Util
    {
        /// <summary>
        /// Shared by every MixPoints call; no other member uses it.
        /// </summary>
        private static readonly Random m_random = new Random();

        // Largest distance at which a snap point still counts as lying on a segment.
        private const double SnapDistanceTolerance = 0.01;

        /// <summary>
        /// Shortcut to the settings singleton. Many of its values use -1 to mean "use the computed
        /// or default value", which the methods below check explicitly.
        /// </summary>
        private static AutoLayoutParams LayoutParams
        {
            get { return AutoLayoutParams.Instance; }
        }

        /// <summary>
        /// Returns the largest Height among MainObjects, or 0 for a null or empty combination.
        /// Because the running maximum starts at 0, objects with only negative heights also give 0.
        /// </summary>
        public static double GetObjectsMaxHeight(ObjectCombination combination)
        {
            if( combination == null || combination.MainObjects.Count == 0 )
            {
                return 0; 
            }

            double maxHeight = 0;
            
            foreach( var ob in combination.MainObjects )
            {                
                double height = ob.Height;
                if( height > maxHeight )
                {
                    maxHeight = height;
                }
            }

            return maxHeight;
        }

        /// <summary>
        /// Resolves the WC/bidet distance. A configured value of -1 is replaced by the room-area
        /// table, and the result is never smaller than FlankWalkWCBidet. Example: the setting is -1
        /// and the floor is 7 square units, giving 300 from the table; with a flank walk of 350 the
        /// method returns 350.
        /// </summary>
        public static double GetDistanceWCBidet(Room room)
        {
            double distance = LayoutParams.DistanceWCBidet; 
            if( distance == -1 )
            {
                distance = CalculateWCBidetDistanceForTheRoom( room );
            }
            if( distance < LayoutParams.FlankWalkWCBidet )
            {
                distance = LayoutParams.FlankWalkWCBidet;
            }

            return distance; 
        }

        /// <summary>
        /// Produces the floor footprint (muralShape) and height of the mural for the given mural
        /// type, or NaN and null when there is none. Widths and thicknesses below 1 count as unset.
        /// They are resolved from settings and stored in the combination, so a second call with the
        /// same combination keeps the first result. Some branches dereference room.Floor, so room
        /// must be set when a connector is applied to a tray or bath tub.
        /// </summary>
        public static void CalculateMuralArea( 
            ObjectCombination combination, Room room, bool applyConnector, 
            double backWidth,
            SaniMuralTypes muralType, 
            double objectWidth, 
            double objectThickness,
            double objectHeight,
            double objectMountingHeight,
            out double muralHeight,
            out Shape muralShape )
        {
            // Preset to "no mural" so that early returns and the No case leave consistent outputs.
            muralHeight = double.NaN;
            muralShape = null;

            switch( muralType )
            {
                case SaniMuralTypes.BackSide:
                    {
                        if( combination.SaniType == SaniObjectType.WC ||
                            combination.SaniType == SaniObjectType.Bidet )
                        {
                            // The distance is already clamped to at least the flank walk, so the
                            // bidet branch below never yields a negative MainObjectDistanceX.
                            var distanceWCBidet = GetDistanceWCBidet( room );
                            var muralWidth = combination.BackMuralWidth;
                            if( muralWidth < 1 )
                            {
                                // For a WC, or for a bidet whose flank walk fits in half the
                                // distance, the width is the object plus the larger of two flank
                                // walks or the distance. Example: object 400, flank 200, distance
                                // 500 gives 400 + max(400, 500) = 900.
                                if( combination.SaniType == SaniObjectType.WC || LayoutParams.FlankWalkWCBidet <= distanceWCBidet / 2 )
                                {
                                    muralWidth = objectWidth + Math.Max( 2 * LayoutParams.FlankWalkWCBidet, distanceWCBidet );
                                }
                                else
                                {
                                    // A bidet whose flank walk exceeds half the distance gets the
                                    // object plus the distance, and the object is shifted inside
                                    // the mural. Example: object 400, distance 300, flank 200
                                    // gives width 700 and MainObjectDistanceX 700 − 400 − 200 =
                                    // 100.
                                    muralWidth = objectWidth + distanceWCBidet;
                                    combination.MainObjectDistanceX = muralWidth - objectWidth - LayoutParams.FlankWalkWCBidet;
                                }
                                combination.BackMuralWidth = muralWidth;
                            }

                            // Thickness is resolved in three steps: the combination's own value,
                            // then the configured value, then the default when the configured
                            // value is -1.
                            double muralThickness = combination.BackMuralThickness;
                            if( muralThickness < 1 )
                            {
                                muralThickness = LayoutParams.BackMuralThickness;
                                if( muralThickness == -1 )
                                {
                                    muralThickness = LayoutParams.DefaultBackMuralThickness;
                                }
                                combination.BackMuralThickness = muralThickness;
                            }

                            // The height is not stored in the combination, so it is re-resolved on
                            // every call.
                            var height = LayoutParams.BackMuralHeight;
                            if( height == -1 )
                            {
                                height = LayoutParams.GetDefaultBackMuralHeight();
                            }
                            muralShape = new Rectangle2D( muralWidth, muralThickness );
                            muralHeight = height;
                        }
                        else if( combination.SaniType == SaniObjectType.WashBasin )
                        {
                            // Thickness is resolved the same way as in the shower branch, from the
                            // shower thickness setting with the wash-basin default as fallback.
                            double muralThickness = combination.BackMuralThickness;
                            if( muralThickness < 1 )
                            {
                                muralThickness = LayoutParams.BackMuralThicknessShower;
                                if( muralThickness == -1 )
                                {
                                    muralThickness = LayoutParams.DefaultBackWashbasinThickness;
                                }
                                combination.BackMuralThickness = muralThickness;
                            }

                            double muralWidth = combination.BackMuralWidth;
                            if( muralWidth < 1 )
                            {
                                // The default width is one and a half object widths; for example,
                                // a 600-wide basin gets 900.
                                muralWidth = objectWidth + objectWidth / 2;
                                combination.BackMuralWidth = muralWidth;
                            }
                            muralShape = new Rectangle2D( muralWidth, muralThickness );
                            muralHeight = LayoutParams.DefaultBackWashbasinHeight;
                        }
                        else if( combination.SaniType == SaniObjectType.Shower )
                        {
                            double muralThickness = combination.BackMuralThickness;
                            if( muralThickness < 1 )
                            {
                                muralThickness = LayoutParams.BackMuralThicknessShower;
                                if( muralThickness == -1 )
                                {
                                    muralThickness = LayoutParams.DefaultBackWashbasinThickness;
                                }
                                combination.BackMuralThickness = muralThickness;
                            }

                            // Drain showers take the full room height, or 2500 when there is no
                            // room.
                            if( combination.ShowerType == ShowerTypes.Drain )
                            {
                                muralHeight = room == null ? 2500 : room.Height;
                            }
                            else if( applyConnector )
                            {
                                // A tray reaching below the floor (minimum Z under 0) gets no
                                // shape and keeps a NaN height. The thickness resolved just above
                                // has already been stored in the combination.
                                if( combination.SizeData.ObjectsMinZ < 0 )
                                {
                                    muralShape = null;
                                    return;
                                }
                                else
                                {
                                    double layingHeight = combination.MuralObject.SanitaryObject != null ? combination.MuralObject.SanitaryObject.GetLayingHeight() : double.NaN;
                                    // A missing or near-zero laying height gives a fixed height of
                                    // 0.5. Otherwise the height is the mounting height plus the
                                    // height computed for the mural object.
                                    if( double.IsNaN( layingHeight ) || layingHeight < 0.01 )
                                    {
                                        muralHeight = 0.5;
                                    }
                                    else
                                    {
                                        layingHeight = Sanitary.SanitaryUtils.CalculateMuralHeight( combination.MuralObject );
                                        muralHeight = objectMountingHeight + layingHeight;
                                    }
                                }
                            }
                            else
                            {
                                // Without a connector, a fixed height of 100 is used.
                                muralHeight = 100;
                            }
                            double muralWidth = combination.BackMuralWidth;
                            if( muralWidth < 1 )
                            {
                                // The default width is the drain width for drain showers,
                                // otherwise the object width. A second main object in a drain
                                // combination is treated as a groove and adds its smaller side.
                                // Example: a groove of 800 × 50 has 800/2 > 50, so 50 is added.
                                muralWidth = combination.ShowerType == ShowerTypes.Drain
                                    ? combination.ShowerDrainProperties.Width : objectWidth;
                                if( combination.ShowerType == ShowerTypes.Drain && combination.MainObjects.Count > 1 )
                                {
                                    var groove = combination.MainObjects[1];
                                    bool drainGroove = groove.Width / 2 > groove.Thickness;
                                    muralWidth += drainGroove ? groove.Thickness : groove.Width;
                                }

                                combination.BackMuralWidth = muralWidth;
                            }
                            // The local thickness grows by the drain or object thickness. Only the
                            // rectangle uses this sum; the combination keeps the thickness without
                            // it.
                            muralThickness += combination.ShowerType == ShowerTypes.Drain ? 
                                    combination.ShowerDrainProperties.Thickness : 
                                    objectThickness;

                            // A connected single tray with a real height gets its outline from
                            // SanitaryUtils (step 40, at most 300 added). That outline is then
                            // moved along Y by the stored back thickness, so it sits behind the
                            // mural block.
                            if( applyConnector && combination.ShowerType == ShowerTypes.Tray && 
                                muralHeight > 1 && 
                                combination.MainObjects.Count == 1)
                            {
                                muralShape = Sanitary.SanitaryUtils.GetMuralArea( 
                                    combination.MuralObject, 
                                    room.Floor.Surface.Plane, 
                                    containerHeight: combination.MuralObject.SanitaryObject.GetLayingHeight(),
                                    step: 40, 
                                    maxMuralLengthAddition: 300 );
                                muralShape = AffineTransform.GetTranslateInstance( 0, combination.BackMuralThickness ).CreateTransformedShape( muralShape );
                            }
                            else
                            {
                                muralShape = new Rectangle2D( muralWidth, muralThickness );
                            }
                        }
                        else
                            goto case SaniMuralTypes.No;
                    }
                    break;

                // The corner mural is a triangle fitted into a corner whose opening angle is
                // CornerAngle. Without an angle, the No case applies.
                case SaniMuralTypes.Corner:
                    {
                        double a = combination.CornerAngle;
                        if (double.IsNaN(a))
                            goto case SaniMuralTypes.No;
                        // b is half the corner angle. Two rays start at (muralWidth/2, 0), turned
                        // by +b and −b from the Y axis, and are cut by the horizontal line y =
                        // dist. Example: a right angle with width 800 gives b = 45° and dist = 400
                        // / tan 45° = 400.
                        double b = a / 2;

                        Vector2D vectorY = new Vector2D(0, 1);
                        Vector2D vectorAlpha = vectorY.Rotate(b);
                        Vector2D vectorBeta = vectorY.Rotate(-b);

                        double muralWidth = AutoLayoutParams.Instance.GetBackMuralWidth();
                        // If the configured width does not exceed the object, it is widened by
                        // twice CornerMuralMinWidthAddition, so the object always fits with a
                        // margin on each side.
                        if (muralWidth <= objectWidth)
                        {
                            muralWidth = objectWidth + (2 * AutoLayoutParams.Instance.CornerMuralMinWidthAddition);
                        }

                        double dist = muralWidth / 2 / Math.Tan(b);
                        double steinD = muralWidth / 2;

                        Segment2D muralBottom = new Segment2D(new Point2D(steinD, 0), vectorAlpha);
                        Segment2D muralTop = new Segment2D(new Point2D(steinD, 0), vectorBeta);
                        Segment2D bound = new Segment2D(new Point2D(0, dist), Vector2D.OrtX);

                        Point2D interOne = muralBottom.AbsoluteCross(bound);
                        Point2D interTwo = muralTop.AbsoluteCross(bound);

                        // If either ray misses the bounding line, the outputs are only a height,
                        // taken raw from BackMuralHeight, and a null shape.
                        if (Point2D.IsNaN(interOne) || Point2D.IsNaN(interTwo))
                        {
                            muralHeight = LayoutParams.BackMuralHeight;
                            break;
                        }

                        GeneralPath muralBasicShape = new GeneralPath();
                        muralBasicShape.MoveTo(interOne);
                        muralBasicShape.LineTo(new Point2D(steinD, 0));
                        muralBasicShape.LineTo(interTwo);
                        muralBasicShape.ClosePath();

                        // Moves the triangle so that its bounding box starts at the origin,
                        // matching the rectangles built by the other cases.
                        Rectangle2D bBox = muralBasicShape.GetBounds();
                        muralBasicShape.Transform( AffineTransform.GetTranslateInstance( -bBox.MinX, -bBox.MinY ) );
                        muralShape = muralBasicShape;
                        muralHeight = LayoutParams.GetBackMuralHeight();
                    }
                    break;

                case SaniMuralTypes.Bottom:
                    // Showers build their footprint here directly. Every other type goes through
                    // GetMuralShape.
                    if (combination.SaniType == SaniObjectType.Shower)
                    {
                        if(combination.ShowerType == ShowerTypes.Drain)
                        {
                            muralShape = new Rectangle2D( combination.ShowerDrainProperties.Width, combination.ShowerDrainProperties.Thickness );
                        }
                        else if( applyConnector &&
                            combination.SizeData.ObjectsMinZ > 1 &&
                            combination.MainObjects.Count == 1 &&
                            combination.MainObjects.Count == 1 )
                        {
                            muralShape = Sanitary.SanitaryUtils.GetMuralArea( 
                                combination.MuralObject, 
                                room.Floor.Surface.Plane, 
                                containerHeight: combination.MuralObject.SanitaryObject.GetLayingHeight(),
                                step: 40, 
                                maxMuralLengthAddition: 300  );
                        }
                        else
                        { 
                            muralShape = new Rectangle2D( objectWidth, objectThickness );
                        }
                    }
                    else
                    { 
                        if(combination.SaniType == SaniObjectType.BathTub)
                        {
                            // A bath tub at or below zero mounting height has no bottom mural, and
                            // the method returns before any height is computed.
                            if(objectMountingHeight <= 0)
                            {
                                muralHeight = Double.NaN;
                                muralShape = null;
                                return;
                            }
                        }

                        muralShape = GetMuralShape( 
                            combination,
                            room,
                            applyConnector,
                            objectWidth,
                            objectThickness,
                            backWidth );
                    }

                    // With a connector, the height is the mounting height plus an added height. A
                    // tray resting on the floor (minimum Z under 0.01) adds 0.5. In every other
                    // case the added height is still 0, fails the 0.1 test, and is taken from
                    // SanitaryUtils.CalculateMuralHeight.
                    if( applyConnector )
                    {
                        double height = 0.0;

                        if(combination.SaniType == SaniObjectType.Shower && 
                            combination.ShowerType == ShowerTypes.Tray && 
                            combination.SizeData.ObjectsMinZ < 0.01)
                        {
                            height = 0.5;
                        }

                        if (height < 0.1)
                        {
                            height = Sanitary.SanitaryUtils.CalculateMuralHeight(combination.MuralObject);
                        }

                        muralHeight = objectMountingHeight + height;
                    }
                    else
                    {
                        muralHeight = 100;
                    }
                    break;

                // Reached directly, for unknown values, and through goto from the back-side case
                // (other object types) and the corner case (NaN angle).
                case SaniMuralTypes.No:
                default:
                    muralHeight = double.NaN;
                    muralShape = null;
                    break;
            }
        }

        /// <summary>
        /// Builds the bottom-mural footprint for non-shower combinations. A connected bath tub gets
        /// an outline from SanitaryUtils. Any other bath tub gets a plain rectangle. Other objects
        /// get a rectangle, optionally stretched to backWidth, with extra thickness.
        /// </summary>
        private static Shape GetMuralShape( 
            ObjectCombination combination,
            Room room,
            bool applyConnector,
            double objectWidth,
            double objectThickness,
            double backWidth )
        {
             Shape muralShape;
            
            if(applyConnector && combination.SaniType == SaniObjectType.BathTub)
            {
                // Calculata bath tub mural vertical extension
                double muralHeight = Sanitary.SanitaryUtils.CalculateMuralHeight(combination.MuralObject);

                // Half of the configured enlargement goes to each side of the tub.
                double extend = AutoLayoutParams.Instance.BathTubMuralEnlargement/2.0;

                // SanitaryUtils needs a connector on the mural object. If the mural object has
                // none, a copy of the combination's connector, shifted by extend along X, is
                // attached only for the call and removed afterwards. The mural object therefore
                // ends up unchanged, and this order must be kept.
                bool tempConnector = applyConnector && combination.Connector != null && combination.MuralObject.Connector == null;
                if(tempConnector)
                {
                    combination.MuralObject.Connector = combination.Connector.Copy();
                    combination.MuralObject.Connector.Location = combination.Connector.Location + (extend * Vector3D.OrtX);
                }

                muralShape = Sanitary.SanitaryUtils.GetMuralArea(
                    combination.MuralObject, 
                    room.Floor.Surface.Plane, 
                    extend,
                    muralHeight, 
                    AutoLayoutParams.Instance.BathTubMuralCutCorners,
                    containerFloor: applyConnector ? room?.Floor : null,
                    maxMuralLengthAddition: AutoLayoutParams.Instance.BathMuralLengthDifference);

                // The outline is returned as a normalised Area rather than the raw shape.
                Area muralArea = new Area( muralShape );
                muralArea.Normalize();
                muralShape = muralArea;
                
                if(tempConnector)
                {
                    combination.MuralObject.Connector = null;
                }
            }
            else
            {
                double muralWidth = objectWidth;
                // When a side-face connector is present, a bath tub takes the face width
                // (backWidth, or the connector length when backWidth is NaN) if that width exceeds
                // the object by less than BathMuralLengthDifference. Example: object 1700, face
                // 1750, limit 100 gives 1750. This rectangle has no added thickness and is
                // returned at once.
                if(combination.SaniType == SaniObjectType.BathTub)
                {
                    muralWidth = objectWidth;
                    if(combination.Connector != null)
                    { 
                        SideFaceConnector connector = combination.Connector as SideFaceConnector;
                        if(connector != null)
                        { 
                            double faceWidth = double.IsNaN( backWidth ) ? connector.Length : backWidth;
                            if(faceWidth - objectWidth < LayoutParams.BathMuralLengthDifference)
                            {
                                muralWidth = faceWidth;
                            }
                        }
                    }
                    double muralThickness = objectThickness;
                    return new Rectangle2D( 0, 0, muralWidth, muralThickness );
                }

                // Stretches the mural to backWidth when the stretch is below StretchPercents of
                // the object width. Example: width 600 and back width 650 give about 8.3 %, which
                // is accepted when the limit is 10.
                if(!double.IsNaN(backWidth) && backWidth > muralWidth  )
                {

                    double enlarge = ((backWidth - muralWidth) * 100 / muralWidth);
                    if(  enlarge < LayoutParams.StretchPercents)
                    {
                        muralWidth = backWidth;
                    }
                }

                // Thickness gets MinBottomMuralEnlargeThickness on top of the object thickness.
                muralShape = new Rectangle2D(0, 0, muralWidth, objectThickness + LayoutParams.MinBottomMuralEnlargeThickness);
            }
            return muralShape;
        }

        /// <summary>
        /// CalculateWCBidetDistanceForTheRoom the value for rooms area.
        /// </summary>
        public static double CalculateWCBidetDistanceForTheRoom(Room room)
        {
            // Without a room, the middle value 500 is used.
            if(room == null)
            {
                return 500;
            }

            // The floor area is divided by 1,000,000 before the thresholds are compared. Example:
            // a floor of 3,000 × 2,500 gives 7.5, which falls in the 5–10 band and returns 300.
            double areSqrM = room.Floor.Area.CalculateArea() / ( 1000 * 1000 );

            if( areSqrM < 5 )
            {
                return 200;
            }

            if( areSqrM >= 5 && areSqrM < 10 )
            {
                return 300;
            }

            if( areSqrM >= 10 && areSqrM < 15 )
            {
                return 400;
            }

            if( areSqrM >= 15 && areSqrM < 25 )
            {
                return 500;
            }

            if( areSqrM >= 25 && areSqrM < 30 )
            {
                return 600;
            }

            if( areSqrM >= 30 )
            {
                return 800;
            }

            // Reached only when the area is NaN, because every comparison above is then false.
            return 300;
        }

        /// <summary>
        /// Classifies both ends of the placement segment. An end is inner when the neighbouring
        /// segment meets it at exactly the same point and the turn gives RelativeCCW 1. It is also
        /// "Streight" when that corner is within 87–93 degrees. A missing neighbour or a gap
        /// between the points gives false for both flags.
        /// </summary>
        public static void GetSegmentParameters(
            CombinationPlaceParams ccp,
            out bool prevInner,
            out bool nextInner,
            out bool prevInnerStreight,
            out bool nextInnerStreight )
        {
            bool prevSegmentExists = ccp.PrevSegment != null;
            bool nextSegmentExists = ccp.NextSegment != null;

            bool prevPointsCorrespond = prevSegmentExists && ccp.PrevSegment.P2 == ccp.Segment.P1;
            bool nextPointsCorrespond = nextSegmentExists && ccp.NextSegment.P1 == ccp.Segment.P2;

            prevInner = prevPointsCorrespond && Line2D.RelativeCCW( ccp.PrevSegment.P1.X, ccp.PrevSegment.P1.Y, ccp.PrevSegment.P2.X, ccp.PrevSegment.P2.Y, ccp.Segment.P2.X, ccp.Segment.P2.Y ) == 1;
            nextInner = nextPointsCorrespond && Line2D.RelativeCCW( ccp.Segment.P1.X, ccp.Segment.P1.Y, ccp.Segment.P2.X, ccp.Segment.P2.Y, ccp.NextSegment.P2.X, ccp.NextSegment.P2.Y ) == 1;

            prevInnerStreight = false;
            if( prevInner )
            {
                // Both vectors start at the shared corner, one back along the previous segment and
                // one along this segment, so their angle is the corner angle itself.
                Vector2D prevDir = new Vector2D( ccp.PrevSegment.P2, ccp.PrevSegment.P1 );
                Vector2D ccDir = new Vector2D( ccp.Segment.P1, ccp.Segment.P2 );
                double ang = Math.Abs( prevDir.GetAngle( ccDir ) * 180 / Math.PI );
                prevInnerStreight = ( ang > 87 && ang < 93 );
            }

            nextInnerStreight = false;
            if( nextInner )
            {
                // This is the same corner-angle check mirrored for the end point, with both
                // vectors starting at P2.
                Vector2D ccDir = new Vector2D( ccp.Segment.P2, ccp.Segment.P1 );
                Vector2D nextDir = new Vector2D( ccp.NextSegment.P1, ccp.NextSegment.P2 );
                double ang = Math.Abs( ccDir.GetAngle( nextDir ) * 180 / Math.PI );
                nextInnerStreight = ( ang > 87 && ang < 93 );
            }
        }

        #region Additionals

        /// <summary>
        /// Finds the wall face whose segment is nearest to searchPoint, using squared distances,
        /// and builds a side-face connector on it. locationPoint, at z = 0, is taken into the
        /// connector's local coordinates through the inverse of its matrix. Returns null for a null
        /// room or a room without wall faces.
        /// </summary>
        public static CE SearchConnector( Room room, Point2D searchPoint, Point2D locationPoint )
        {
            if( room == null )
            {
                return null;
            }

            WallFace best = null;
            double bestDist = double.MaxValue;
            
            foreach( WallFace ceilFace in room.WallFaces )
            {
                Line2D l2D = new Line2D( ceilFace.StartPoint, ceilFace.EndPoint );
                double distSqr = l2D.PtSegDistSq( searchPoint );
                if( distSqr < bestDist )
                {
                    bestDist = distSqr;
                    best = ceilFace;
                }
            }

            if( best == null )
            {
                return null;
            }
            else
            {
                SideFaceConnector conn = new SideFaceConnector( best );
                conn.Location = conn.Matrix.Inverse.Transform( new Point3D( locationPoint, 0 ) );
                return conn;
            }
        }

        /// <summary>
        /// Moves a location that sits on an inner corner to the corner mural's position. A location
        /// equal to P2 uses the next corner, and any other location uses the P1 corner. If that
        /// corner is not inner, the location is returned unchanged and the corner outputs stay NaN.
        /// </summary>
        public static Point2D TransformLocationCornerPoint(
            Point2D location,
            StreightLine2D segment,
            StreightLine2D prevSegment,
            StreightLine2D nextSegment,
            double muralWidth,
            bool prevInner,
            bool nextInner,
            out Point2D cornerPoint,
            out double cornerAngle )
        {
            cornerPoint = Point2D.NaN;
            cornerAngle = double.NaN;
            Point2D newLocation;
            if( location == segment.P2 ) // Hintere Ecke
            {
                if( !nextInner )
                {
                    return location;
                }
                cornerPoint = segment.P2;
                newLocation = segment.P2;

                Vector2D dirNextN = new Vector2D( nextSegment.P1, nextSegment.P2 );
                Vector2D dirseg1N = new Vector2D( segment.P2, segment.P1 );
                dirNextN.Normalize(); dirseg1N.Normalize();

                // Adding the two unit vectors that point away from the corner gives the corner's
                // bisector. cornerAngle is its angle from the Y axis, the same axis the corner
                // case of CalculateMuralArea builds its triangle around.
                Vector2D sum = dirNextN + dirseg1N;
                Vector2D sumN = sum;
                sumN.Normalize();
                Vector2D vY = new Vector2D( 0, 1 );
                cornerAngle = vY.GetAngle( sumN );

                // The new location is the corner moved half the mural width across the bisector.
                // Example: a width of 800 puts it 400 from the corner.
                sum = sum.Rotate( Math.PI / 2 );
                sum.Normalize();
                newLocation += sum * muralWidth / 2;
            }
            else // Vordere Ecke
            {
                if( !prevInner )
                {
                    return location;
                }
                cornerPoint = segment.P1;
                newLocation = segment.P1;

                Vector2D dirseg1N = new Vector2D( segment.P1, segment.P2 );
                Vector2D dirPrevN = new Vector2D( prevSegment.P2, prevSegment.P1 );
                dirseg1N.Normalize(); dirPrevN.Normalize();

                // This mirrors the rear-corner computation using the segment start and the
                // previous segment.
                Vector2D sum = dirseg1N + dirPrevN;
                Vector2D sumN = sum;
                sumN.Normalize();
                Vector2D vY = new Vector2D( 0, 1 );
                cornerAngle = vY.GetAngle( sumN );

                sum = sum.Rotate( Math.PI / 2 );
                sum.Normalize();
                newLocation += sum * muralWidth / 2;
            }
            return newLocation;
        }

        public static Point2D GetCenterPoint( Point2D p1, Point2D p2 )
        {
            return new Point2D( ( p1.X + p2.X ) / 2, ( p1.Y + p2.Y ) / 2 );
        }

        /// <summary>
        /// Returns a rectangle in the wall surface's 2D space, or null when the face has no surface
        /// or main region. Its X is the place point projected onto the surface, its Y is the
        /// minimum Y of the main region's bounds, and its size is objectWidth × objectHeight.
        /// </summary>
        public static Area GetObjectAreaOnWall( ObjectCombination combination, ConstructionFace wallFace, double objectWidth, double objectHeight )
        {
            if( wallFace == null || wallFace.Surface == null || wallFace.Surface.MainRegion == null )
            {
                return null;
            }

            Point2D ppLocation = combination.PlacePoint;

            double dist = ppLocation.Distance( wallFace.StartPoint );

            Rectangle2D box = wallFace.Surface.MainRegion.Area.GetBounds();
            Point2D topLeft = new Point2D( box.MinX, box.MinY );
            Point2D lowLeft = wallFace.Surface.Project( new Point3D( ppLocation, 0 ) );
            Point2D ppRect = new Point2D( lowLeft.X, topLeft.Y );
            return new Area( new Rectangle2D( ppRect.X, ppRect.Y, objectWidth, objectHeight ) );
        }

        /// <summary>
        /// A combination without a preferred point accepts every segment. Otherwise the point must
        /// lie within a squared distance of 50, about 7.07 units, of the segment.
        /// </summary>
        public static bool CheckPrefferedPoint( ObjectCombination combination, StreightLine2D segment )
        {
            if( Point2D.IsNaN( combination.PrefferedPoint ) )
            {
                return true;
            }

            double distSqr = segment.DistanceSqr( combination.PrefferedPoint );

            return ( distSqr < 50 );
        }

        /// <summary>
        /// Builds two floor areas in front of an aperture along the nearest floor segment.
        /// extendedArea is clamped to the segment ends and may be widened for a door's swing.
        /// exactArea uses the aperture's own projected ends. Both reach 40 past each end and go
        /// away from the segment by a depth that depends on the aperture type.
        /// </summary>
        public static void CalculateApertureAreaOnFloor(
            Aperture aperture, Segment2DCollection floorSegments, bool halfWidth, out Area extendedArea, out Area exactArea )
        {
            extendedArea = null;
            exactArea = null;

            Point2D p11 = aperture.OuterStartPoint;
            Point2D p21 = aperture.OuterEndPoint;

            // p12 and p22 keep the unwidened ends for exactArea, while p11 and p21 may be widened
            // below.
            Point2D p12 = p11;
            Point2D p22 = p21;
            Point2D apertureCenter = new Point2D( ( p11.X + p21.X ) / 2, ( p11.Y + p21.Y ) / 2 );

            bool moveApertureOutside = false;
            Tuple<OpeningDirections, HingesDirections> dirProps = null;
            if( aperture.OpeningType == OpeningType.Door )
            {
                dirProps = GetDirectionProperties( aperture );
                if( dirProps != null )
                {
                    var openingDirection = dirProps.Item1;
                    var hingesDirection = dirProps.Item2;
                    if( openingDirection == OpeningDirections.Inside )
                    {
                        // For an inward-opening door, the hinge side is widened by one aperture
                        // width along the base plane's X axis. Whether this is the start or the
                        // end point depends on the sign of the aperture direction against that
                        // axis.
                        Vector2D normPlanX = new Vector2D( aperture.BasePlane.OrtX.X, aperture.BasePlane.OrtX.Y );
                        normPlanX.Normalize();
                        Vector2D apV = new Vector2D( p11, p21 );

                        double skalProd = normPlanX * apV;

                        int direction = ( skalProd >= 0 ) && true ? 1 : -1;

                        if( hingesDirection == HingesDirections.Left )
                        {
                            if( direction > 0 )
                            {
                                p11 -= ( aperture.Width * normPlanX );
                            }
                            else
                            {
                                p21 -= ( aperture.Width * normPlanX );
                            }
                            moveApertureOutside = true;
                        }

                        if( hingesDirection == HingesDirections.Right )
                        {
                            if( direction > 0 )
                            {
                                p21 += ( aperture.Width * normPlanX );
                            }
                            else
                            {
                                p11 += ( aperture.Width * normPlanX );
                            }
                            moveApertureOutside = true;
                        }
                    }
                }
            }

            // The nearest floor segment serves as the baseline for both areas. All ends are
            // projected onto it.
            var floorSegment = ShapeTools.SearchNearestSegment( floorSegments, apertureCenter );
            
            Point2D p1 = floorSegment.Project( p11 );
            Point2D p2 = floorSegment.Project( p21 );

            Point2D ep1 = moveApertureOutside ? floorSegment.Project( p12 ) : p1;
            Point2D ep2 = moveApertureOutside ? floorSegment.Project( p22 ) : p2;
           
            Vector2D vDirectrX = floorSegment.P2 - floorSegment.P1;
            vDirectrX.Normalize();

            // Direction along the projected aperture. The ±40 points extend the areas beyond each
            // end of the aperture.
            Vector2D vDirectrY = p2 - p1;
            vDirectrY.Normalize();
            Point2D ap1 = p1 - vDirectrY * 40;
            Point2D ap2 = p2 + vDirectrY * 40;

            Vector2D normalY = vDirectrX.Normal();
            normalY.Normalize();

            Vector2D eNormalY = normalY;
            
            // The depth defaults to the projected length. It is halved when the swing side was
            // widened; for example, a 900 door widened to 1800 gets depth 900. Type-specific
            // overrides follow: halfWidth gives FlankWalkDoor, a window 200, a hollow 0 and a hole
            // 1. A constructive aperture's FlankWalkDoor is checked last and so wins.
            double holeLen = p1.Distance( p2 );
            if( moveApertureOutside )
            {
                holeLen /= 2;
            }
            if( halfWidth )
            {
                holeLen = AutoLayoutParams.Instance.FlankWalkDoor;
            }
            if( aperture as WindowAperture != null )
            {
                holeLen = 200;
            }
            else if( aperture as Hollow != null )
            {
                holeLen = 0;
            }
            else if( aperture as Hole != null )
            {
                holeLen = 1;
            }
            if(aperture as Apertures.Constructive.ConstructiveAperture != null)
            {
                holeLen = AutoLayoutParams.Instance.FlankWalkDoor;
            }

            // Doors opening inward, or with unknown directions, have both areas pushed 50 further
            // out.
            double moveDistance = 0;
            if( aperture.OpeningType == OpeningType.Door )
            {
                if( dirProps == null || dirProps.Item1 == OpeningDirections.Inside )
                {
                    moveDistance = 50;
                }
            }

            // Clamps p1 and p2 to the segment's ends using the dot product with the segment
            // direction. A negative dot from P1 means the point lies before P1, and a positive dot
            // from P2 means it lies past P2.
            Vector2D v1 = new Vector2D( floorSegment.P1, p1 );
            double sk1 = v1 * vDirectrX;

            if ( sk1 < 0 )
            {
                p1 = floorSegment.P1;
            }
            else if( new Vector2D( floorSegment.P2, p1 ) * vDirectrX > 0 )
            {
                p1 = floorSegment.P2;
            }

            v1 = new Vector2D( floorSegment.P1, p2 );
            sk1 = v1 * vDirectrX;
            if( v1 * vDirectrX < 0 )
            {
                p2 = floorSegment.P1;
            }
            else if( new Vector2D( floorSegment.P2, p2 ) * vDirectrX > 0 )
            {
                p2 = floorSegment.P2;
            }

            Point2D mp1 = p1 + eNormalY * ( holeLen + moveDistance );
            Point2D mp2 = p2 + eNormalY * ( holeLen + moveDistance );
    
            // The ±40 points are clamped the same way, so extendedArea never extends beyond the
            // floor segment.
            if( new Vector2D( floorSegment.P1, ap1 ) * vDirectrX < 0 )
            {
                ap1 = floorSegment.P1;
            }
            else if( new Vector2D( floorSegment.P2, ap1 ) * vDirectrX > 0 )
            {
                ap1 = floorSegment.P2;
            }

            if( new Vector2D( floorSegment.P1, ap2 ) * vDirectrX < 0 )
            {
                ap2 = floorSegment.P1;
            }
            else if( new Vector2D( floorSegment.P2, ap2 ) * vDirectrX > 0 )
            {
                ap2 = floorSegment.P2;
            }
            
            var areaAperture = new GeneralPath();
            areaAperture.MoveTo( ap1 );
            areaAperture.LineTo( mp1 );
            areaAperture.LineTo( mp2 );
            areaAperture.LineTo( ap2 );
            areaAperture.ClosePath();

            // exactArea skips the clamping and the swing widening, so it can extend past the
            // segment ends.
            var areaExact = new GeneralPath();
            areaExact.MoveTo( ep1 - vDirectrY * 40 );
            areaExact.LineTo( ep1 + eNormalY * ( holeLen + moveDistance ) );
            areaExact.LineTo( ep2 + eNormalY * ( holeLen + moveDistance ) );
            areaExact.LineTo( ep2 + vDirectrY * 40 );
            areaExact.ClosePath();

            extendedArea = new Area( areaAperture );
            exactArea = new Area(areaExact);
        }

        /// <summary>
        /// Returns the opening and hinge directions for standard and constructive apertures, and
        /// null for other types. Constructive doors report OpeningDirections.none. They are
        /// therefore never widened in CalculateApertureAreaOnFloor, and they get no extra 50 of
        /// depth there.
        /// </summary>
        public static Tuple<OpeningDirections, HingesDirections> GetDirectionProperties( Aperture aperture )
        {
            if( aperture as StandardAperture != null )
            {
                var a = aperture as StandardAperture;
                return new Tuple<OpeningDirections, HingesDirections>( a.OpeningDirection, a.HingesDirection );            
            }
            else if( aperture as Apertures.Constructive.ConstructiveAperture != null)
            { 
                var a = aperture as Apertures.Constructive.ConstructiveAperture;
                return new Tuple<OpeningDirections, HingesDirections>( 
                    a.OpeningType == OpeningType.Door ? OpeningDirections.none : a.OpeningDirection,
                    a.HingesDirection );
            }
            return null;
        }

        /// <summary>
        /// Gathers snap points from the largest tiled region of every wall face, taking each face's
        /// segment from end to start. Points from different faces are not merged. The method reads
        /// room.WallFaces directly, so room must not be null.
        /// </summary>
        public static Point2DCollection GetRoomSnapPoints( Room room )
        {
            Point2DCollection points = new Point2DCollection();

            foreach( var wallFace in room.WallFaces )
            {
                Segment2D wallFaceSegment = new Segment2D( wallFace.EndPoint, wallFace.StartPoint );
                var tRegion = FindLargestTiledRegion( wallFace );
                if( tRegion != null )
                {
                    points.AddRange( CalculateSnappingPointsForRegion( room, tRegion, wallFaceSegment ) );
                }
            }

            return points;
        }

        /// <summary>
        /// Treats each snap point as the centre of an object of width objectWidth. The point is
        /// kept only if both ends lie on the segment. Example: a segment from (0,0) to (1000,0) and
        /// width 600: a point at 200 puts the left end at −100 and is dropped, while a point at 400
        /// yields (700,0).
        /// </summary>
        public static Point2DCollection FilterSnapPoints( Point2DCollection snapPoints, Segment2D segment, double objectWidth )
        {
            Vector2D dir = segment.Vector;
            dir.Normalize();

            Point2DCollection resultPoints = new Point2DCollection();

            foreach( var sp in snapPoints )
            {
                Point2D pRigth = sp + dir * ( objectWidth / 2 );
                Point2D pLeft = pRigth - dir * objectWidth;

                double distSqrRigth = Line2D.PtSegDistSq( segment.P1.X, segment.P1.Y, segment.P2.X, segment.P2.Y, pRigth.X, pRigth.Y );
                double distSqrLeft = Line2D.PtSegDistSq( segment.P1.X, segment.P1.Y, segment.P2.X, segment.P2.Y, pLeft.X, pLeft.Y );

                // A distance within the tolerance means both object ends lie on the segment. Only
                // then is the right end point kept.
                if( distSqrRigth <= SnapDistanceTolerance * SnapDistanceTolerance && distSqrLeft <= SnapDistanceTolerance * SnapDistanceTolerance )
                { 
                    resultPoints.Add( pRigth );
                }
            }

            return resultPoints;
        }

        /// <summary>
        /// Snap points for one combination come from the wall face nearest the centre of the
        /// placement segment. They are taken only from the largest tiled region whose bounds span
        /// the combination's default mounting height. Any missing step gives the empty collection.
        /// </summary>
        public static Point2DCollection CalculateCombinationSnapPoints( Room room, ObjectCombination combination, Segment2D placeSegment )
        {
            ConstructionFace nearestFace = FindNearestFace( room, placeSegment.Center );
            if( nearestFace == null )
            {
                return Point2DCollection.Empty;
            }

            if( combination.MuralObject == null )
            {
                return Point2DCollection.Empty;
            }

            double mountingHeight = combination.GetDefaultMountingHeight();
            if( double.IsNaN( mountingHeight ) )
            {
                return Point2DCollection.Empty;
            }

            var tRegion = FindLargestTiledRegion( nearestFace, mountingHeight );

            if( tRegion == null )
            {
                return Point2DCollection.Empty;
            }

            return CalculateSnappingPointsForRegion( room, tRegion, placeSegment );
        }

        /// <summary>
        /// Turns the tile snap points of a region into floor points. Each 2D tile point is lifted
        /// to 3D through the region's surface and projected onto the floor plane. Points whose
        /// projection is NaN or lies off the placement segment are dropped, and the rest go through
        /// AddUnique with the argument 10.
        /// </summary>
        private static Point2DCollection CalculateSnappingPointsForRegion( Room room, TiledRegion tRegion, Segment2D placeSegment )
        {
            if( room == null || room.Floor == null || room.Floor.Surface == null )
            {
                return Point2DCollection.Empty;
            }

            var snapTiles = TileTools.GetTiledRegionSnapObjects( tRegion, new AffineTransform(), true, true, false, true );
            Plane floorPlane = room.Floor.Surface.GlobalPlane;
            Point2DCollection result = new Point2DCollection();
            foreach( var tilePoint in snapTiles.Points )
            {
                Point3D point3D = tRegion.Surface.TransformTo3D( tilePoint );
                Point2D point2D = floorPlane.Project( point3D );
                if( !point2D.IsNaN() )
                {
                    double dist = Line2D.PtSegDistSq( placeSegment.P1.X, placeSegment.P1.Y, placeSegment.P2.X, placeSegment.P2.Y, point2D.X, point2D.Y );
                    if( dist <= SnapDistanceTolerance * SnapDistanceTolerance )
                    {
                        result.AddUnique( point2D, 10 );
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// NaN means no height filter.
        /// </summary>
        private static TiledRegion FindLargestTiledRegion( ConstructionFace face )
        {
            return FindLargestTiledRegion( face, double.NaN );
        }

        /// <summary>
        /// Returns the tiled region with the largest area in the main region's hierarchy, or null.
        /// Bounds and size come from Area, falling back to FullArea. Regions without either are
        /// skipped. With a height, the bounds must span it in Y. A later region must be strictly
        /// larger, so on equal size the first one is kept. face.Surface.MainRegion is dereferenced
        /// without a check.
        /// </summary>
        private static TiledRegion FindLargestTiledRegion( ConstructionFace face, double height )
        { 
            TiledRegion largestRegion = null;
            double regionSize = double.MinValue;

            foreach( var reg in face.Surface.MainRegion.RegionsInHiererhy )
            {
                if(reg is TiledRegion tReg)
                {
                    var area = (reg.Area != null ? reg.Area.GetBounds() : null) ?? (reg.FullArea != null ? reg.FullArea.GetBounds() : null);
                    if( area == null )
                    {
                        continue;
                    }

                    if( !double.IsNaN( height ) )
                    {
                        if(area.MinY > height || area.MaxY < height)
                        {
                            continue;
                        }
                    }

                    double size = reg.Area != null ? reg.Area.CalculateArea() : double.NaN;
                    if(double.IsNaN(size))
                    {
                        size = reg.FullArea != null ? reg.FullArea.CalculateArea() : double.NaN;
                    }

                    if(double.IsNaN(size) || size <= regionSize)
                    {
                        continue;
                    }

                    regionSize = size;
                    largestRegion = tReg;
                }
            }

            return largestRegion;
        }

        /// <summary>
        /// Scans faces from last to first and ignores those shorter than 1. The strict comparison
        /// means that, on equal distance, the face with the higher index wins. Returns null when no
        /// face qualifies.
        /// </summary>
        private static ConstructionFace FindNearestFace( Room room, Point2D point )
        {
            double currentDistSqr = double.MaxValue;
            ConstructionFace outFace = null;

            for( int i = room.WallFaces.Count - 1; i >= 0; i-- )
            {
                var cFace = room.WallFaces[ i ];
                Segment2D sg2D = new Segment2D( cFace.EndPoint, cFace.StartPoint );
                if( sg2D.Length < 1 ) // Just a point
                {
                    continue;
                }

                double distSqr = sg2D.DistanceSegSqr( point );
                if( distSqr < currentDistSqr )
                {
                    outFace = cFace;
                    currentDistSqr = distSqr;
                }
            }

            return outFace;
        }

        /// <summary>
        /// Reorders the collection in place; collections with fewer than 3 points are left
        /// unchanged.
        /// </summary>
        public static void MixPoints( Point2DCollection points )
        {
            if( points.Count < 3 )
            {
                return;
            }
            for( int i = 0; i < points.Count; i++ )
            {
                // Each step removes the point at i and reinserts it at a random index from 0 up to
                // the shortened count minus 2. With three points, for example, the shortened count
                // is 2, Next(1) always returns 0, and the point is moved to the front.
                var p = points[ i ];
                points.RemoveAt( i );
                int ii = m_random.Next( points.Count - 1 );
                points.Insert( ii, p );
            }
        }
        #endregion
    }
}
