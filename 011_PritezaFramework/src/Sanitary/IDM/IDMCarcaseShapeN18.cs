/*
 * Builds the 3D carcase, worktop, plinths, recess elements and ceiling fillers of a cabinet whose
 * plan is a b by t rectangle with one corner cut by a slant with legs b1 and t1. The plan is
 * mirrored by hand, and it has an optional second cut with legs be and te at the diagonally
 * opposite corner. Sizes are read through GetShapeParameter and widened with the tuple from
 * GetVisualPartSize, whose Item3 extends the width and whose Item2 extends the depth. Build either
 * extrudes GetBaseShape as one solid or assembles board-thick walls, a bottom board, a top board
 * or top rails, and then front divisions along the slant, storing parts and geometry on the
 * IDMObject. Plinths and fillers are built as flat rectangles at the origin, and the matching
 * connector methods place them using the same corner points, so an outline change in a builder has
 * to be repeated in its connector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.DB.IDM;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;

namespace Priteza.Framework.Sanitary.IDM
{
    /// <summary>
    /// IDM ban corpo geomertia DataBuilder.
    /// </summary>
    public class IDMCarcaseShapeN18 : IDMCarcaseBasicShape
    {
        // Width of the top rails (FRP) along the walls, and of the rail along the slanted front.
        private const double FRP_SIZE = 80;
        /// <summary>
        /// Distance by which BuildCarcase, in the top-rail case, slides the ends of the strip under
        /// the slant along the walls they touch; it sets how far that strip reaches into the
        /// cabinet.
        /// </summary>
        private const double CONSTRUTIONSIZE = 80;

        /// <summary>
        /// Set back to zero at the start of every BuildFrontDivisions call, so no value from an
        /// earlier build is carried over.
        /// </summary>
        private int handleId;

        /// <summary>
        /// A base cabinet standing under the worktop, with both side walls, is closed by top rails
        /// instead of a full top.
        /// </summary>
        private bool IsWithFrp(IDMObject idmObject, bool hasBothSides, double h)
        {
            // All three conditions must hold. BuildCarcase always passes true for hasBothSides, so
            // there the outcome depends only on the base type and on h not exceeding
            // BaseCabinetWorktopMaxHeight; an equal height still qualifies.
            return hasBothSides && idmObject.BaseType == IDMTypeKeys.BaseCabinet && h <= BaseCabinetWorktopMaxHeight;
        }

        /// <summary>
        /// Gets side thickness of the Element. (Virtual)
        /// </summary>
        /// <param name="idmObject">IDM object which is going to get.</param>
        /// <returns>Element thickness.</returns>
        public override double GetCarcaseThickness(IDMObject idmObject)
        {
            // Depth t minus the slant leg t1 is the straight run of the wall before the slant
            // starts; for example, t = 600 and t1 = 200 give 400.
            return GetShapeParameter(idmObject, ShapeParameter.t, -1) - GetShapeParameter(idmObject, ShapeParameter.t1, -1);
        }

        public override IDMProfileShapeParameter GetCarcaseThicknessRange(IDMObject idmObject)
        {
            // Starts from the range of t and narrows it by the range of t1, so the range agrees
            // with GetCarcaseThickness, which is t minus t1.
            var range = GetShapeRangeParameter(idmObject, ShapeParameter.t);
            var rangeThicknessLeft = GetShapeRangeParameter(idmObject, ShapeParameter.t1);
            // The current thickness is always set. From, To and StepSize are filled only when the
            // t range has all three; otherwise the parameter carries the value alone, and StepSize
            // is copied unchanged.
            var thicknessRange = new IDMProfileShapeParameter(ShapeParameter.t, GetCarcaseThickness(idmObject));

            if (range?.From != null && range?.To != null && range?.StepSize != null)
            {
                thicknessRange.StepSize = range.StepSize;
                thicknessRange.From = range.From;
                thicknessRange.To = range.To;
                // Each bound is reduced only when the difference stays positive: t from 400 with
                // t1 from 100 gives a lower bound of 300, while t1 from 500 leaves 400 unchanged.
                if (rangeThicknessLeft != null && rangeThicknessLeft.From != null)
                {
                    var spaceFrom = range?.From - rangeThicknessLeft?.From;
                    if (spaceFrom != null && spaceFrom > 0)
                    {
                        thicknessRange.From = range.From - rangeThicknessLeft.From;
                    }
                }

                // Same rule for the upper bound: t up to 800 with t1 up to 300 gives 500, but t1
                // up to 900 keeps 800.
                if (rangeThicknessLeft != null && rangeThicknessLeft.To != null)
                {
                    var spaceTo = range?.To - rangeThicknessLeft?.To;
                    if (spaceTo != null && spaceTo > 0)
                    {
                        thicknessRange.To = range.To - rangeThicknessLeft.To;
                    }
                }
            }

            return thicknessRange;
        }

        public override double GetCarcaseThicknessLeft(IDMObject idmObject)
        {

            // Straight run of the x wall before the slant, widened by the extra Item3: b = 900,
            // Item3 = 20 and b1 = 300 give 620.
            var pL = GetVisualPartSize(idmObject);
            double b = GetShapeParameter(idmObject, ShapeParameter.b, -1);
            double b1 = GetShapeParameter(idmObject, ShapeParameter.b1, -1);
            return b + pL.Item3 - b1;
        }

        public override double GetCarcaseThicknessRight(IDMObject idmObject)
        {
            // Straight run of the y wall: the depth Item1 plus the extra Item2, minus the slant
            // leg t1. For example, 560 + 40 − 200 gives 400.
            var pR = GetVisualPartSize(idmObject);
            double t1 = GetShapeParameter(idmObject, ShapeParameter.t1, -1);
            return pR.Item1 + pR.Item2 - t1;
        }

        public override Object3D Build(IDMObject idmObject)
        {
            double b = GetShapeParameter(idmObject, ShapeParameter.b, -1);
            (double Item1, double Item2, double Item3) t = GetVisualPartSize(idmObject);
            // Item1 is the carcase depth. Item2 and Item3 become the Y and X of the shift vector
            // handed to BuildCarcase and BuildFrontDivisions.
            double t0 = t.Item1;
            double rightSideThick = t.Item2;
            double leftSideThick = t.Item3;
            double h = GetShapeParameter(idmObject, ShapeParameter.h, -1);
            double be = GetShapeParameter(idmObject, ShapeParameter.be, -1);
            double b1 = GetShapeParameter(idmObject, ShapeParameter.b1, -1);
            double te = GetShapeParameter(idmObject, ShapeParameter.te, -1);
            double t1 = GetShapeParameter(idmObject, ShapeParameter.t1, -1);
            string constructionId = idmObject.CONSTRUCTION_ID;

            // The carcase material is the default. The island branch replaces it for ICEBOX and
            // IWT base types, and the other branch always uses it.
            IDMMaterialData materialData = IDMMaterialBuilder.Instance.GetCarcaseMaterialData(idmObject);
            // Island case: the whole plan is one extruded solid of height h, built from the raw b
            // and t0 without Item2 or Item3, with no walls, shelves or doors.
            if (IsIsland(idmObject, h))
            {
                if (idmObject.BaseType == IDMTypeKeys.ICEBOX)
                {
                    materialData = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.ICEBOX_MaterialType);
                }
                else if (idmObject.BaseType == IDMTypeKeys.IWT)
                {
                    materialData = IDMMaterialBuilder.Instance.GetWorktopMaterialData(idmObject);
                }

                GeneralPath baseShape = GetBaseShape(constructionId, b, t0, be, b1, te, t1);
                Object3D roundObject = GetGeometry(materialData, new Area(baseShape), h);

                Object3DGroup roundObjectGroup = new Object3DGroup();
                roundObjectGroup.Children.Add(roundObject);
                // An empty list is stored, so in this form the object has no movable parts.
                idmObject.SetTransformableParts(new List<TransformableObject3DPart>());
                idmObject.SetGeometry(roundObjectGroup);
                return roundObjectGroup;
            }
            else
            {
                // This list stays empty, and is still stored, when the object has no front
                // divisions.
                List<TransformableObject3DPart> transformableObject3DParts = new List<TransformableObject3DPart>();

                (Object3DGroup carcaseObject, Shape shape) carcase = BuildCarcase(idmObject, b, t0, h, be, b1, te, t1, new Vector2D(leftSideThick, rightSideThick), BoardThickness, materialData);
                IDMFrontDivisions frontDiv = GetObjectFrontDivisions(idmObject);
                if (frontDiv != null)
                {
                    // carcase.shape is the inner outline already shifted by the side extras;
                    // BuildFrontDivisions passes it to the shelf builder as the second bounding
                    // shape.
                    transformableObject3DParts = BuildFrontDivisions(idmObject, frontDiv, carcase.carcaseObject, b, b1, be, t0, t1, te, h, new Vector2D(leftSideThick, rightSideThick), BoardThickness, carcase.shape, materialData);
                }

                idmObject.SetTransformableParts(transformableObject3DParts);

                idmObject.SetGeometry(carcase.carcaseObject);

                return carcase.carcaseObject;
            }
        }

        private (Object3DGroup carcaseObject, Shape shape) BuildCarcase(
    IDMObject idmObject,
    double b,
    double t0,
    double h,
    double beBasic,
    double b1Basic,
    double teBasic,
    double t1Basic,
    Vector2D thicksShift,
    double epsilon,
    IDMMaterialData idmMaterialData)
        {
            // Walls are slabs between two parallel segments extruded to h. The parameter epsilon
            // is the wall thickness, which Build passes as BoardThickness. No slab is built along
            // the slant; BuildFrontDivisions lays the front parts there.
            bool isFrontRight = IsRightShape(idmObject.CONSTRUCTION_ID);
            // The front cut counts only when both legs exceed BoardThickness. Otherwise the corner
            // is square and frontIncline stays null, and every later use of its points is guarded
            // by isDoubled.
            bool isDoubled = beBasic > BoardThickness && teBasic > BoardThickness;
            Object3DGroup carcaseObject = new Object3DGroup();
            Segment2D frontIncline = null;
            Segment2D frontOffsetIncline = null;
            if (isDoubled)
            {
                // For right shapes the cut runs from (b − be, 0) to (b, te); otherwise it runs
                // from (0, te) to (be, 0). The offset segment is the same cut moved one thickness
                // inward, so the slab between the two is the cut board.
                if (isFrontRight)
                {
                    frontIncline = new Segment2D(new Point2D(b - beBasic, 0), new Point2D(b, teBasic));
                    frontOffsetIncline = new Segment2D(new Point2D(b - beBasic, epsilon), new Point2D(b - epsilon, teBasic));
                }
                else
                {
                    frontIncline = new Segment2D(new Point2D(0, teBasic), new Point2D(beBasic, 0));
                    frontOffsetIncline = new Segment2D(new Point2D(epsilon, teBasic), new Point2D(beBasic, epsilon));
                }

                Object3D frontObject = GetGeometryByParallelLines(frontIncline, frontOffsetIncline, idmMaterialData, h);

                carcaseObject.Children.Add(frontObject);
            }


            // leftBottomSegment is the slant itself: from (b1, t0) to (0, t0 − t1) for right
            // shapes, and from (b, t0 − t1) to (b − b1, t0) otherwise. Its line is crossed below
            // to end the walls that meet the slant flush with it.
            Segment2D leftBottomSegment = isFrontRight ? new Segment2D(new Point2D(b1Basic, t0), new Point2D(0, t0 - t1Basic)) : new Segment2D(new Point2D(b, t0 - t1Basic), new Point2D(b - b1Basic, t0));
            // The wall along y = 0 for right shapes, or along x = 0 otherwise. When the front is
            // cut, it stops at the cut instead of running to the corner.
            Segment2D rightBottomSegment = isFrontRight ? new Segment2D(new Point2D(epsilon, 0), isDoubled ? frontIncline.P1 : new Point2D(b, 0)) : new Segment2D(new Point2D(0, t0 - epsilon), isDoubled ? frontIncline.P1 : Point2D.Zero);
            Segment2D topRightSegment = isFrontRight ? new Segment2D(new Point2D(epsilon, epsilon), isDoubled ? frontOffsetIncline.P1 : new Point2D(b, epsilon)) : new Segment2D(new Point2D(epsilon, t0 - epsilon), isDoubled ? frontOffsetIncline.P1 : new Point2D(epsilon, 0));

            var topBottomObject = GetGeometryByParallelLines(rightBottomSegment, topRightSegment, idmMaterialData, h);
            carcaseObject.Children.Add(topBottomObject);


            // The wall ending at the slant's far point: x = 0 from t0 − t1 down to 0 for right
            // shapes, and y = t0 from b − b1 to 0 otherwise. Its inner edge starts where the line
            // one thickness inside crosses the slant line.
            Segment2D bottomCap = isFrontRight ? new Segment2D(new Point2D(0, t0 - t1Basic), Point2D.Zero) : new Segment2D(new Point2D(b - b1Basic, t0), new Point2D(0, t0));

            Segment2D topOffsetCap = new Segment2D((isFrontRight ? new Line2D(new Point2D(epsilon, t0 - t1Basic), new Point2D(epsilon, 0)) : new Line2D(new Point2D(b - b1Basic, t0 - epsilon), new Point2D(0, t0 - epsilon))).CalculateCrossPoint(new Line2D(leftBottomSegment.P1, leftBottomSegment.P2)), isFrontRight ? new Point2D(epsilon, 0) : new Point2D(0, t0 - epsilon));

            Object3D topBottomOffsetObject = GetGeometryByParallelLines(bottomCap, topOffsetCap, idmMaterialData, h);
            carcaseObject.Children.Add(topBottomOffsetObject);

            // The wall on the remaining long edge: x = b for right shapes and y = 0 otherwise,
            // again stopped at the cut when there is one.
            Segment2D rightOuterSegment = isFrontRight ? new Segment2D(isDoubled ? frontIncline.P2 : new Point2D(b, epsilon), new Point2D(b, t0 - epsilon)) : new Segment2D(isDoubled ? frontIncline.P2 : new Point2D(epsilon, 0), new Point2D(b - epsilon, 0));

            Segment2D leftOuterSegment = isFrontRight ? new Segment2D(isDoubled ? frontOffsetIncline.P2 : new Point2D(b - epsilon, epsilon), new Point2D(b - epsilon, t0 - epsilon)) : new Segment2D(isDoubled ? frontOffsetIncline.P2 : new Point2D(epsilon, epsilon), new Point2D(b - epsilon, epsilon));
            Object3D rigthLeftObject = GetGeometryByParallelLines(rightOuterSegment, leftOuterSegment, idmMaterialData, h);
            carcaseObject.Children.Add(rigthLeftObject);


            // The wall ending at the slant's other point: y = t0 from b to b1 for right shapes,
            // and x = b from 0 to t0 − t1 otherwise. rightOffsetInstance is where its inner line
            // meets the slant line.
            Segment2D farRight = isFrontRight ? new Segment2D(new Point2D(b, t0), new Point2D(b1Basic, t0)) : new Segment2D(new Point2D(b, 0), new Point2D(b, t0 - t1Basic));

            Point2D rightOffsetInstance = (isFrontRight ? new Line2D(new Point2D(b, t0 - epsilon), new Point2D(b1Basic, t0 - epsilon)) : new Line2D(new Point2D(b - epsilon, 0), new Point2D(b - epsilon, t0 - t1Basic))).CalculateCrossPoint(new Line2D(leftBottomSegment.P1, leftBottomSegment.P2));
            Segment2D rightOffsetBottom = new Segment2D(isFrontRight ? new Point2D(b, t0 - epsilon) : new Point2D(b - epsilon, 0), rightOffsetInstance);

            Object3D rightBottomObject = GetGeometryByParallelLines(farRight, rightOffsetBottom, idmMaterialData, h);
            carcaseObject.Children.Add(rightBottomObject);

            // Inner outline bounded by the walls' inner faces and the slant. It is extruded as the
            // bottom board at z = 0 and, outside the top-rail case, as the top board. For a left
            // shape with no cut it runs (epsilon, epsilon), (b − epsilon, epsilon), the two slant
            // crossings, and (epsilon, t0 − epsilon).
            GeneralPath mainShape = new GeneralPath();
            if (isFrontRight)
            {
                mainShape.MoveTo(topRightSegment.P1);

                // Without a cut, topRightSegment.P2 lies at x = b, outside the inner outline, so
                // it is added only when it is the start of the inner cut edge.
                if (isDoubled)
                {
                    mainShape.LineTo(topRightSegment.P2);
                }

                mainShape.LineTo(leftOuterSegment.P1);
                mainShape.LineTo(leftOuterSegment.P2);
                mainShape.LineTo(rightOffsetBottom.P2);
                mainShape.LineTo(topOffsetCap.P1);
            }
            else
            {
                mainShape.MoveTo(leftOuterSegment.P1);
                mainShape.LineTo(leftOuterSegment.P2);
                mainShape.LineTo(rightOffsetBottom.P2);
                mainShape.LineTo(topOffsetCap.P1);
                mainShape.LineTo(topRightSegment.P1);
                if (isDoubled)
                {
                    mainShape.LineTo(topRightSegment.P2);
                }
            }
            mainShape.ClosePath();

            var topMainObject = GetGeometry(idmMaterialData, new Area(mainShape), BoardThickness);
            carcaseObject.Children.Add(topMainObject);

            // Top-rail case: instead of a full top board, two pieces are made in the inner
            // material, each BoardThickness thick and lifted to h − BoardThickness. One is an
            // L-shaped rail FRP_SIZE wide along the two walls meeting at the corner opposite the
            // slant. The other is a strip under the slant.
            if (IsWithFrp(idmObject, true, h))
            {
                double teSize = FRP_SIZE;


                GeneralPath frpInnerPath = new GeneralPath();
                // For a left shape with no cut, this traces (epsilon, epsilon), (b − epsilon,
                // epsilon), (b − epsilon, epsilon + 80), (epsilon + 80, epsilon + 80), (epsilon +
                // 80, t0 − epsilon) and (epsilon, t0 − epsilon).
                frpInnerPath.MoveTo(isFrontRight ? topRightSegment.P1 : leftOuterSegment.P1);

                frpInnerPath.LineTo(isFrontRight ? leftOuterSegment.P1 : leftOuterSegment.P2);
                frpInnerPath.LineTo(isFrontRight ? leftOuterSegment.P2 : leftOuterSegment.P2 + teSize * Vector2D.OrtY);
                frpInnerPath.LineTo(isFrontRight ? leftOuterSegment.P2 - teSize * Vector2D.OrtX : leftOuterSegment.P1 + teSize * (Vector2D.OrtX + Vector2D.OrtY));
                frpInnerPath.LineTo(isFrontRight ? leftOuterSegment.P1 + teSize * (Vector2D.OrtY - Vector2D.OrtX) : topRightSegment.P1 + (teSize * Vector2D.OrtX));
                frpInnerPath.LineTo(isFrontRight ? topRightSegment.P1 + (teSize * Vector2D.OrtY) : topRightSegment.P1);
                frpInnerPath.ClosePath();

                Object3D innerFRPObject = GetGeometry(IDMMaterialBuilder.Instance.GetInnerMaterialData(), new Area(frpInnerPath), BoardThickness);
                innerFRPObject.Transform = Matrix4D.BuildTranslation(0, 0, h - BoardThickness);
                innerFRPObject.CompileTransform();
                carcaseObject.Children.Add(innerFRPObject);

                // middleRight is the inner edge of the slant between the two wall crossings.
                // middleLeft moves each end CONSTRUTIONSIZE along the wall it lies on, away from
                // the slant, so the strip spans from wall to wall.
                var rightStart = rightOffsetBottom.P2;
                var leftEnd = topOffsetCap.P1;
                var middleRight = new Segment2D(rightStart, leftEnd);

                var shiftValue = CONSTRUTIONSIZE * (isFrontRight ? Vector2D.OrtX : -Vector2D.OrtY);
                var leftStart = rightStart + shiftValue;

                leftEnd += CONSTRUTIONSIZE * (isFrontRight ? -Vector2D.OrtY : -Vector2D.OrtX);

                var middleLeft = new Segment2D(leftStart, leftEnd);


                Object3D innerBottomObject = GetGeometryByParallelLines(middleRight, middleLeft, IDMMaterialBuilder.Instance.GetInnerMaterialData(), BoardThickness);

                innerBottomObject.Transform = Matrix4D.BuildTranslation(0, 0, h - BoardThickness);
                innerBottomObject.CompileTransform();
                carcaseObject.Children.Add(innerBottomObject);
            }
            else
            {
                // A full top board from the same inner outline as the bottom, moved up so that its
                // upper face is at h.
                var topMainObject1 = GetGeometry(idmMaterialData, new Area(mainShape), BoardThickness);

                topMainObject1.Transform = Matrix4D.BuildTranslation(0, 0, h - BoardThickness);
                topMainObject1.CompileTransform();
                carcaseObject.Children.Add(topMainObject1);
            }

            // Only the returned outline is moved, and only when either extra is positive; the
            // boards built above stay in place. Right shapes get no X shift, so for them only
            // Item2 moves the outline.
            if (thicksShift.Y > 0 || thicksShift.X > 0)
            {
                mainShape = (GeneralPath)mainShape.CreateTransformedPath(AffineTransform.GetTranslateInstance(isFrontRight ? 0 : thicksShift.X, thicksShift.Y));
            }

            AddVirtualBox(carcaseObject, thicksShift, isFrontRight, b, t0, h, 0);

            return (carcaseObject, mainShape);
        }

        /// <summary>
        /// Рахуємо АМГ базовий профіль.
        /// </summary>
        public GeneralPath GetBaseShape(string id, double b, double t, double be, double b1, double te, double t1)
        {
            // For id "R" the slant joins (b1, t) and (0, t − t1); otherwise it joins (b, t − t1)
            // and (b − b1, t). Example, non-"R" with no cut: b = 900, t = 600, b1 = 300 and t1 =
            // 200 give (0,0), (900,0), (900,400), (600,600), (0,600).
            GeneralPath path = new GeneralPath();
            // The cut at the corner opposite the slant is drawn only when both be and te exceed
            // BoardThickness, the same test BuildCarcase uses. A caller that reduces be and te
            // before calling gets the cut only if they still exceed it.
            bool isDoubled = be > BoardThickness && te > BoardThickness;
            // Only the exact string "R" takes the mirrored branch; any other id, null included,
            // gets the left outline.
            if (id == "R")
            {
                path.MoveTo(Point2D.Zero);
                if (isDoubled)
                {
                    path.LineTo(new Point2D(b - be, 0));
                    path.LineTo(new Point2D(b, te));
                }
                else
                {
                    path.LineTo(new Point2D(b, 0));
                }
                path.LineTo(new Point2D(b, t));
                path.LineTo(b1, t);
                path.LineTo(0, t - t1);
            }
            else
            {
                if (isDoubled)
                {
                    path.MoveTo(new Point2D(be, 0));
                }
                else
                {
                    path.MoveTo(Point2D.Zero);
                }
                path.LineTo(new Point2D(b, 0));
                path.LineTo(new Point2D(b, t - t1));
                path.LineTo(new Point2D(b - b1, t));
                path.LineTo(0, t);

                if (isDoubled)
                {
                    path.LineTo(0, te);
                }
            }
            path.ClosePath();
            return path;
        }

        /// <summary>
        /// АМГ-FD.
        /// </summary>
        private List<TransformableObject3DPart> BuildFrontDivisions(
            IDMObject idmObject,
            IDMFrontDivisions frontDiv,
            Object3DGroup carcassObject,
            double b,
            double b1,
            double be,
            double t0,
            double t1,
            double te,
            double t,
            Vector2D thicksShift,
            double EPSILON,
            Shape rectangle,
            IDMMaterialData idmMaterialData)
        {
            handleId = 0;

            // The bounds helper gets different names for its inputs: b is the widened width, t0 is
            // b1, t is the widened depth, h is t1 and h1 is EPSILON. Its first segment lies on the
            // outer slant and gives the length, start point and direction along which the front
            // parts are laid out at height t.
            bool isFrontRight = IsRightShape(idmObject.CONSTRUCTION_ID);
            (Segment2D, Segment2D) bottomBoundsLines = GetBottomBoundsOfFrontDivisions(
                idmObject, b + thicksShift.X, b1, t0 + thicksShift.Y, t1, EPSILON);
            List<IDMFrontDivisionPart> divParts = BuildFrontGeometry(
                idmObject, frontDiv, t, bottomBoundsLines.Item1.Length, bottomBoundsLines.Item1.P1, bottomBoundsLines.Item1.GetNormalizedVector(), EPSILON);
            // These steps run in a fixed order on the same divParts list: hinge and handle
            // positions, then handle geometry, then doors without handles, then shelves, then
            // doors.
            BuildFDHingesAndHandlesPosition(divParts, idmObject);
            BuildHandlesGeometry(divParts, idmObject, EPSILON);
            ConnectDoorsWithoutHandles(divParts);

            // Inner outline one EPSILON inside the carcase. Width and depth lose two thicknesses,
            // the slant legs grow by one, and the cut legs shrink by one. The translation below
            // moves it in by EPSILON plus the side extras, with no X extra for right shapes, as in
            // BuildCarcase.
            GeneralPath baseShape = GetBaseShape(idmObject.CONSTRUCTION_ID, b - 2 * EPSILON, t0 - 2 * EPSILON, be - EPSILON, b1 + EPSILON, te - EPSILON, t1 + EPSILON);
            Shape baseShapeR = AffineTransform.GetTranslateInstance(
                new Vector2D(
                    EPSILON + (isFrontRight ? 0 : thicksShift.X),
                    EPSILON + thicksShift.Y)).CreateTransformedShape(baseShape);

            BuildFrontShelves(
                divParts,
                idmObject,
                idmMaterialData, EPSILON, baseShapeR, rectangle);

            // Passed a zero offset vector and a rotation of π/2 radians. The returned list is what
            // Build stores as the transformable parts.
            var objDivsParts = applyDoor(divParts, idmObject, carcassObject, default(Vector2D), Math.PI / 2);
            return objDivsParts;
        }

        private (Segment2D, Segment2D) GetBottomBoundsOfFrontDivisions(
            IDMObject idmObject, double b, double t0, double t, double h, double h1)
        {
            // With the names used here, t0 is the slant's x leg and h is its y leg. bottom and
            // right are the two walls that end at the slant, and bottomBounds first runs along the
            // slant from bottom.P1 to right.P2.
            bool isRight = IsRightShape(idmObject.CONSTRUCTION_ID);
            Segment2D bottom = isRight ? new Segment2D(new Point2D(0, t - h), Point2D.Zero) : new Segment2D(new Point2D(b - t0, t), new Point2D(0, t));
            Segment2D right = isRight ? new Segment2D(new Point2D(b, t), new Point2D(t0, t)) : new Segment2D(new Point2D(b, 0), new Point2D(b, t - h));

            Segment2D bottomBounds = new Segment2D(bottom.P1, right.P2);
            // The slant is offset by h1 along −Normal and cut by the lines of both walls; that
            // offset segment is returned second. The first is the same segment moved back onto the
            // slant line, so both have equal length and their ends sit over the wall lines.
            Vector2D normalUnit = -bottomBounds.Normal;

            Line2D rightBottomChecking = new Line2D(bottomBounds.P1 + normalUnit * h1, bottomBounds.P2 + normalUnit * h1);
            var p1 = rightBottomChecking.CalculateCrossPoint(new Line2D(right.P1, right.P2));
            var last = new Segment2D(rightBottomChecking.CalculateCrossPoint(new Line2D(bottom.P1, bottom.P2)), p1);

            bottomBounds = new Segment2D(last.P1 - normalUnit * h1, last.P2 - normalUnit * h1);
            return (bottomBounds, last);
        }

        #region Worktop
        /// <summary>
        /// Формуємо робочу поверхню AMG.
        /// </summary>
        public override Object3D BuildWorktop(IDMObject idmWorktopObject)
        {
            IDMWorktopObject idmWorktopObject2 = idmWorktopObject as IDMWorktopObject;
            // Called before any parameter is read from the worktop.
            idmWorktopObject2.RebuildBasicProfile();

            // Width and depth grow by the parent carcase's extras: Item3 on b and Item2 on t.
            double w = GetShapeParameter(idmWorktopObject2, "b", -1);
            var carcaseInfo = GetVisualPartSize(idmWorktopObject2.Parent);
            w += carcaseInfo.Item3;
            double d = GetShapeParameter(idmWorktopObject2, "t", -1) + carcaseInfo.Item2;
            double w1 = GetShapeParameter(idmWorktopObject2, "b1", -1);
            double d1 = GetShapeParameter(idmWorktopObject2, "t1", -1);

            // When there is a parent, the parent's construction id decides the hand.
            string constructionID = (idmWorktopObject2.Parent != null ? idmWorktopObject2.Parent.CONSTRUCTION_ID : idmWorktopObject2.CONSTRUCTION_ID);
            double be = GetShapeParameter(idmWorktopObject2, "be", -1);
            double te = GetShapeParameter(idmWorktopObject2, "te", -1);
            // A front-cut leg is kept only where the matching extra is zero or less: be when Item3
            // ≤ 0 and te when Item2 ≤ 0. Each slant leg shrinks by 45 but never below zero, so w1
            // = 300 gives 255 and w1 = 30 gives 0.
            GeneralPath geometry = GetBaseShape(
                constructionID,
                w + 0,
                d + 0,
                carcaseInfo.Item3 > 0 ? 0 : 0 + be,
                w1 - Math.Min(45, w1),
                carcaseInfo.Item2 > 0 ? 0 : 0 + te,
                d1 - Math.Min(45, d1));

            Object3DGroup worktopDetailGroup = new Object3DGroup();
            double height = GetWorktopHeight(idmWorktopObject2);

            IDMMaterialData materialData = IDMMaterialBuilder.Instance.GetWorktopMaterialData(idmWorktopObject2);
            // Neighbouring IDM cabinets on both sides and their worktops are looked up. A sink is
            // taken from this worktop first, then from the left neighbour's, then from the right
            // neighbour's, and only the first one found is built in.
            var left = ((IDMObject)idmWorktopObject2)?.Parent?.GetConnectedCabinet(IDMTypeKeys.IDM, true);
            var worktopLeft = left == null ? null : IDMDatabaseBuilder.GetWorktop(left, false);
            var right = ((IDMObject)idmWorktopObject2)?.Parent?.GetConnectedCabinet(IDMTypeKeys.IDM, false);
            var worktopRight = right == null ? null : IDMDatabaseBuilder.GetWorktop(right, true);
            if (idmWorktopObject2.SinkObject != null)
            {
                BuildWorktopWithSink(false, idmWorktopObject2, idmWorktopObject2.SinkObject, null, geometry, worktopDetailGroup, height);
            }
            else if (worktopLeft?.SinkObject != null)
            {
                var sinkObject = worktopLeft.SinkObject;
                var connector = IDMGeometryBuilder.Instance.GetSinkConnector(sinkObject);
                connector.RotationZ = -90;
                // The left sink's connector is turned −90° and its coordinates are moved into this
                // worktop's frame: the new X is the old Y, and the new Y is left.Width − old X +
                // d. Width 600, X 250, Y 300 and d 620 give (300, 970).
                double x = left.Width - connector.Location.X + d;
                connector.Location = new Point3D(connector.Location.Y, x, connector.Location.Z);
                BuildWorktopWithSink(false, idmWorktopObject2, sinkObject, connector, geometry, worktopDetailGroup, height);
            }
            else if (worktopRight?.SinkObject != null)
            {
                var sinkObject = worktopRight.SinkObject;
                AbstractConnector connector = IDMGeometryBuilder.Instance.GetSinkConnector(sinkObject);
                // The right sink is only shifted along X by this cabinet's width, with no
                // rotation.
                connector.Location += idmWorktopObject2.Parent.Width * Vector3D.OrtX;
                BuildWorktopWithSink(false, idmWorktopObject2, sinkObject, connector, geometry, worktopDetailGroup, height);
            }
            else
            {
                // Only the plain slab without a sink gets the worktop offset, and only when there
                // is a parent. Its last texture argument is minus half the material's texture
                // offset.
                if (idmWorktopObject.Parent != null)
                {
                    SetWorktopOffset(idmWorktopObject.Parent, materialData, idmWorktopObject2);
                }

                Object3D stone = IDMCarcaseBasicShape.GetGeometry(
                        materialData.Material,
                        new Area(geometry),
                        height,
                        materialData.TextureAllignment,
                        materialData.TextureHeight,
                        materialData.TextureWidth, -materialData.TextureOffset / 2);

                worktopDetailGroup.Children.Add(stone);
            }

            idmWorktopObject.SetGeometry(worktopDetailGroup);

            return worktopDetailGroup;
        }
        #endregion

        /// <summary>
        /// Рахуємо бокові стінки в скелеті.
        /// </summary>
        public override BoundingBox GetBoundingBoxOfLeftOrRightSide(IDMObject idmObject, Matrix4D transform, bool right)
        {
            // The side board is built in the plan of the widened cabinet (b plus Item3, depth
            // Item1 plus Item2) only to measure it; no geometry is stored on the object.
            var pBlcR = GetVisualPartSize(idmObject);

            double b = GetShapeParameter(idmObject, ShapeParameter.b, -1) + pBlcR.Item3;
            double t = pBlcR.Item1 + pBlcR.Item2;
            double h = GetShapeParameter(idmObject, ShapeParameter.h, -1);
            double b1 = GetShapeParameter(idmObject, ShapeParameter.b1, -1);
            double t1 = GetShapeParameter(idmObject, ShapeParameter.t1, -1);
            bool isRight = IsRightShape(idmObject.CONSTRUCTION_ID);
            double width = BoardThickness;
            Segment2D shapeSegmentOut, shapeSegmentIn;
            IDMMaterialData idmMaterialData = IDMMaterialBuilder.Instance.GetLeftRightSidesMaterialData();
            Vector2D vectorOffsetToOrigin;
            double byShape = 4;
            // Sides follow the hand. For a right shape, the right side is the board on y = t from
            // b to b1 and the left side is the board on x = 0. For a left shape, the right side is
            // on x = b and the left side is on y = t. Each is moved by byShape in a direction set
            // per case.
            if (right)
            {
                if (isRight)
                {
                    shapeSegmentOut = new Segment2D(new Point2D(b, t), new Point2D(b1, t));
                    shapeSegmentIn = new Segment2D(new Point2D(b, t - width), new Point2D(b1, t - width));
                    vectorOffsetToOrigin = new Vector2D(0, byShape);
                }
                else
                {
                    shapeSegmentOut = new Segment2D(new Point2D(b, 0), new Point2D(b, t - t1));
                    shapeSegmentIn = new Segment2D(new Point2D(b - width, 0), new Point2D(b - width, t - t1));
                    vectorOffsetToOrigin = new Vector2D(byShape, 0);
                }

            }
            else
            {
                if (isRight)
                {
                    shapeSegmentOut = new Segment2D(new Point2D(0, t - t1), Point2D.Zero);
                    shapeSegmentIn = new Segment2D(new Point2D(width, t - t1), new Point2D(width, 0));
                    vectorOffsetToOrigin = new Vector2D(-byShape, 0);
                }
                else
                {
                    shapeSegmentOut = new Segment2D(new Point2D(b - b1, t), new Point2D(0, t));
                    shapeSegmentIn = new Segment2D(new Point2D(b - b1, t - width), new Point2D(0, t - width));
                    vectorOffsetToOrigin = new Vector2D(byShape, byShape);
                }
            }

            Object3D body = GetGeometryByParallelLines(shapeSegmentOut, shapeSegmentIn, idmMaterialData, h);
            // The offset is compiled before the transform is set and compiled, so the offset is
            // applied first and the given transform after it.
            body.Transform = Matrix4D.BuildTranslation(vectorOffsetToOrigin.X, vectorOffsetToOrigin.Y, 0);
            body.CompileTransform();
            body.Transform = transform;
            body.CompileTransform();
            return body.CalculateBoundingBox();
        }

        #region Plinth
        public override Object3D BuildPlinthBlind(IDMObject idmObjectPlinth)
        {
            IDMPlinthObject idmObject = idmObjectPlinth as IDMPlinthObject;

            // The plan uses the parent's extras: b plus Item3, and depth Item1 plus Item2. The
            // piece is a flat rectangle at the origin, its length by BoardThickness, extruded to
            // the plinth height truncated to an integer; GetPlinthConnector places it.
            double b = GetShapeParameter(idmObject, ShapeParameter.b, -1);
            var boardsSizes = GetVisualPartSize(idmObject.Parent);
            double t = boardsSizes.Item1 + boardsSizes.Item2;
            b += boardsSizes.Item3;
            double b1 = GetShapeParameter(idmObject, ShapeParameter.b1, -1);
            double t1 = GetShapeParameter(idmObject, ShapeParameter.t1, -1);
            bool isRight = IsRightShape(idmObject.Parent != null ? idmObject.Parent.CONSTRUCTION_ID : idmObject.CONSTRUCTION_ID);
            Object3DGroup forPlinth = new Object3DGroup();

            double thickness = BoardThickness;
            int height = (int)IDMDatabaseBuilder.Instance.GetHeightOfPlinth(idmObjectPlinth);
            IDMMaterialData materialData = IDMMaterialBuilder.Instance.GetPlinthMaterialData(idmObject);

            Rectangle2D geometry = null;

            if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.FrontLeft)
            {
                // Without a neighbour, the length is the straight wall less 48: b − b1 − 48 for
                // right shapes and t − t1 − 48 otherwise. Since the side type here is FrontLeft,
                // the neighbour lookup passes false.
                double lenght = isRight ? b - b1 - 48 : t - t1 - 48;
                //Check if there is left object near
                if (idmObject.Parent != null)
                {
                    IDMObject nearLeftSide = idmObject.Parent.GetConnectedCabinet(IDMTypeKeys.IDM, idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.FrontRight);
                    if (nearLeftSide != null)
                    {
                        // With a neighbour, the length starts from this carcase's right thickness.
                        // When the neighbour's left thickness is smaller, it loses that thickness
                        // less 48, so 400 and 300 give 400 − 252 = 148.
                        lenght = idmObject.Parent.GetCarcaseThicknessRight();
                        double leftSideThichness = nearLeftSide.GetCarcaseThicknessLeft();
                        if(leftSideThichness < lenght)
                        {
                            lenght -= (leftSideThichness - 48);
                        }
                    }
                }
                geometry = new Rectangle2D(0, 0, lenght, thickness);
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.FrontRight)
            {
                // The default width is t − t1 for right shapes, or b − b1 otherwise, less 48. Here
                // the neighbour lookup passes true.
                double width = (isRight ? t - t1 : b - b1) - 48;

                if (idmObject.Parent != null)
                {
                    IDMObject nearRightSide = idmObject.Parent.GetConnectedCabinet(IDMTypeKeys.IDM, idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.FrontRight);
                    if (nearRightSide != null)
                    {
                        // With a neighbour, the width starts from this carcase's left thickness. A
                        // smaller right thickness of the neighbour is removed and one board is
                        // added: 620, 300 and a board of 18 give 338.
                        width = idmObject.Parent.GetCarcaseThicknessLeft();
                        double rightSideThickness = nearRightSide.GetCarcaseThicknessRight();
                        if (rightSideThickness < width)
                        {
                            width = width - rightSideThickness + thickness;
                        }
                    }
                }
                geometry = new Rectangle2D(0, 0, width, thickness);
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Front)
            {
                // The front piece spans the slant with both ends moved 48 along the walls. For a
                // left shape with b = 900, b1 = 300, t = 600 and t1 = 200, it runs from (552, 600)
                // to (900, 352), a length of about 427.3.
                if (isRight)
                {
                    var plinthStart = new Point2D(0, t - t1 - 48);
                    var plinthEnd = new Point2D(b1 + 48, t);
                    geometry = new Rectangle2D(0, 0, plinthStart.Distance(plinthEnd), thickness);
                }
                else
                {
                    var plinthStart = new Point2D(b - b1 - 48, t);
                    var plinthEnd = new Point2D(b, t - t1 - 48);
                    geometry = new Rectangle2D(0, 0, plinthStart.Distance(plinthEnd), thickness);
                }
            }

            // Any other side type leaves geometry null, and an empty group is stored.
            if (geometry != null)
            {
                Object3D plinth = IDMCarcaseBasicShape.GetGeometry(materialData, new Area(geometry), height);
                forPlinth.Children.Add(plinth);
            }
            idmObjectPlinth.SetGeometry(forPlinth);
            return forPlinth;
        }
        public override AbstractConnector GetPlinthConnector(IDMPlinthObject idmObject)
        {
            bool isRight = IsRightShape(idmObject.Parent != null ? idmObject.Parent.CONSTRUCTION_ID : idmObject.CONSTRUCTION_ID);

            double b = GetShapeParameter(idmObject, ShapeParameter.b, -1);
            var boardsSizes = GetVisualPartSize(idmObject.Parent);
            double t = boardsSizes.Item1 + boardsSizes.Item2;
            b += boardsSizes.Item3;
            double b1 = GetShapeParameter(idmObject, ShapeParameter.b1, -1);
            double t1 = GetShapeParameter(idmObject, ShapeParameter.t1, -1);

            DefaultConnector connector = new DefaultConnector();
            // Each case places the origin of the rectangle built by BuildPlinthBlind, with
            // RotationZ in degrees.
            if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.FrontLeft)
            {
                if (isRight)
                {
                    // Right shape: the piece lies along the y = t wall, one board inside it,
                    // starting 48 past b1.
                    connector.Location = new Point3D(b1 + 48, t - BoardThickness, 0);
                }
                else
                {
                    // Left shape: the piece lies along the x = b wall, one board inside it,
                    // starting 48 short of the slant and turned −90°.
                    connector.Location = new Point3D(b - BoardThickness, t - t1 - 48, 0);
                    connector.RotationZ = -90;
                }
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.FrontRight)
            {
                if (isRight)
                {
                    // Right shape: the piece starts at the origin corner, one board in on x, and
                    // is turned 90° to run up the x = 0 wall.
                    connector.Location = new Point3D(BoardThickness, 0, 0);
                    connector.RotationZ = 90;
                }
                else
                {
                    connector.Location = new Point3D(0, t - BoardThickness, 0);
                    // A neighbour whose right thickness is below b − b1 moves the start to that
                    // thickness less 48 and one board.
                    IDMObject nearRightSide = idmObject.Parent.GetConnectedCabinet(IDMTypeKeys.IDM, idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.FrontRight);
                    if (nearRightSide != null)
                    {
                        double rightSideThickness = nearRightSide.GetCarcaseThicknessRight();
                        if (rightSideThickness < (b - b1))
                        {
                            connector.Location = new Point3D(rightSideThickness - 48 - BoardThickness, t - BoardThickness, 0);
                        }
                    }
                }
            }
            else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Front)
            {
                if (isRight)
                {
                    // The start is moved one board along the unit normal of the slant direction.
                    // The rotation is the negative angle from the X axis to that direction,
                    // converted to degrees; the left-shape case below does the same.
                    var p1 = new Point2D(0, t - t1 - 48);
                    var p2 = new Point2D(b1 + 48, t);
                    var vector = new Vector2D(p1, p2);
                    vector.Normalize();
                    var normVector = vector.Normal();
                    normVector *= BoardThickness;
                    connector.Location = new Point3D(p1, 0) + new Vector3D(normVector, 0);
                    connector.RotationZ = -Vector2D.OrtX.GetAngle(vector) * 180 / Math.PI;
                }
                else
                {
                    var p1 = new Point2D(b - b1 - 48, t);
                    var p2 = new Point2D(b, t - t1 - 48);
                    var vector = new Vector2D(p1, p2);
                    vector.Normalize();
                    var normVector = vector.Normal();
                    normVector *= BoardThickness;
                    connector.Location = new Point3D(p1, 0) + new Vector3D(normVector, 0);
                    var angle = Vector2D.OrtX.GetAngle(vector);
                    var s = angle * 180 / Math.PI;
                    connector.RotationZ = -s;
                }
            }
            return connector;
        }

        public override List<IDMPlinthObject.PlinthSideTypes> GetSupportedPlinthTypes(IDMObject idmObject)
        {

            return new List<IDMPlinthObject.PlinthSideTypes>() { IDMPlinthObject.PlinthSideTypes.Front, IDMPlinthObject.PlinthSideTypes.FrontRight, IDMPlinthObject.PlinthSideTypes.FrontLeft };
        }
        #endregion

        public override AbstractConnector GetSinkConnector(IDMSinkObject idmSinkObject, IDMObject idmWorktop = null)
        {
            double b = GetShapeParameter(idmSinkObject.Parent, ShapeParameter.b, -1);
            var pBlcR = GetVisualPartSize(idmSinkObject.Parent);
            double leftSide = pBlcR.Item1;
            double rightSide = pBlcR.Item2;
            double middle = pBlcR.Item3;
            bool isRight = IsRightShape(idmSinkObject.Parent != null ? idmSinkObject.Parent.CONSTRUCTION_ID : idmSinkObject.CONSTRUCTION_ID);
            AbstractConnector cn = base.GetSinkConnector(idmSinkObject);

            // The pivot is (b/2 + Item3, Item1/2 + Item2); for example, b = 900, Item1 = 600 and
            // no extras give (450, 300).
            var corp = new Point2D(b / 2, leftSide / 2) + rightSide * Vector2D.OrtY + middle * Vector2D.OrtX;

            // The base connector's offset from the pivot is turned by π/4, positive for right
            // shapes and negative otherwise. RotationZ gets the same 45° in degrees, and the
            // sink's own location is added last.
            Vector2D vector = new Vector2D(corp, cn.Location.ToPointXY());
            int mul = (isRight ? 1 : -1);
            double angle = mul * Math.PI / 4;
            Vector2D result = vector.Rotate(angle);
            Point3D newLocaiton = new Point3D(corp + result, cn.Location.Z);
            newLocaiton = newLocaiton + new Vector3D(idmSinkObject.Location);
            cn.Location = newLocaiton;
            cn.RotationZ = mul * 45;
            return cn;
        }

        #region RecessElement
        public override List<IDMRecessElementObject.RecessElementTypes> GetSupportedRecessElementTypes(IDMObject idmObject)
        {
            List<IDMRecessElementObject.RecessElementTypes> recessElementTypes = new List<IDMRecessElementObject.RecessElementTypes>();
            recessElementTypes.Add(IDMRecessElementObject.RecessElementTypes.LeftBackRecess);
            recessElementTypes.Add(IDMRecessElementObject.RecessElementTypes.RightBackRecess);

            // Left and right back recesses are always offered. The back-back recess is offered
            // only when the worktop found among the owner's children, or the owner itself, has a
            // positive be or te.
            IDMObject gotWorktop = GetWorktopForBoardObject(idmObject);

            double be = GetShapeParameter(gotWorktop, ShapeParameter.be, -1);
            double te = GetShapeParameter(gotWorktop, ShapeParameter.te, -1);

            if (be > 0 || te > 0)
            {
                recessElementTypes.Add(IDMRecessElementObject.RecessElementTypes.BackBackRecess);
            }


            return recessElementTypes;
        }

        public override Object3D BuildRecessElement(IDMObject idmObjectRecessElement)
        {
            IDMRecessElementObject idmObject = idmObjectRecessElement as IDMRecessElementObject;

            // Sizes come from the parent's AMG worktop when there is one, otherwise from the
            // parent.
            IDMObject parent = GetWorktop(((IDMObject)idmObject).Parent, IDMWorktopObject.WorktopTypes.AMG) ?? ((IDMObject)idmObject).Parent;
            double b = GetShapeParameter(parent, ShapeParameter.b, -1);
            var pBlcR = GetVisualPartSize(parent);
            double r1 = pBlcR.Item1;
            double r2 = pBlcR.Item2;
            double th = pBlcR.Item3;
            double width = BoardThickness / 1.5;

            double be = GetShapeParameter(parent, ShapeParameter.be, -1);
            double te = GetShapeParameter(parent, ShapeParameter.te, -1);
            bool isRight = IsRightShape(idmObject.Parent.CONSTRUCTION_ID);
            double length = 0;

            // The walls swap with the hand. The x wall, b + Item3 − be long, belongs to
            // LeftBackRecess on a right shape and to RightBackRecess on a left shape. The y wall,
            // Item1 + Item2 less te when te is positive, belongs to the other.
            if (isRight && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.LeftBackRecess || !isRight && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.RightBackRecess)
            {
                length = b + th - be;
            }
            else if (isRight && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.RightBackRecess || !isRight && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.LeftBackRecess)
            {
                double teTemp = te > 0 ? te : 0;
                length = r1 + r2 - teTemp;
            }
            else if (idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.BackBackRecess)
            {
                // The back-back length is the cut's diagonal; for example, be = te = 100 gives
                // about 141.4.
                var start = isRight ? new Point2D(b + th - be, 0) : new Point2D(0, te);
                var end = isRight ? new Point2D(b + th, te) : new Point2D(be, 0);
                length = start.Distance(end);
            }


            Object3DGroup recessGroup = new Object3DGroup();
            // A zero or negative length, which includes any unmatched type, leaves the group
            // empty. The board width is BoardThickness / 1.5.
            if (length > 0)
            {
                recessGroup = BuildRecessElement(idmObject, length, width);
            }

            ((IDMObject)idmObject).SetGeometry(recessGroup);

            return recessGroup;
        }

        public override AbstractConnector GetRecessElementConnector(IDMRecessElementObject idmObject)
        {
            DefaultConnector cn = new DefaultConnector();
            bool isRight = IsRightShape(idmObject.Parent.CONSTRUCTION_ID);
            IDMObject parent = GetWorktopForBoardObject(idmObject);
            double t = GetShapeParameter(parent, ShapeParameter.t, -1);
            double be = GetShapeParameter(parent, ShapeParameter.be, -1);
            double te = GetShapeParameter(parent, ShapeParameter.te, -1);
            double ttMm = 0;
            double twMm = 0;
            // Positions are taken relative to the AMG worktop's location, or to the origin when
            // there is none.
            var wt = GetWorktop(((IDMObject)idmObject).Parent, IDMWorktopObject.WorktopTypes.AMG);
            if (wt != null)
            {
                ttMm = wt.Location.X;
                twMm = wt.Location.Y;
            }
            // This case returns its own connector at the worktop origin shifted by be along X,
            // with no rotation.
            if (isRight && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.LeftBackRecess || !isRight && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.RightBackRecess)
            {
                DefaultConnector cnL = new DefaultConnector();
                cnL.Location = new Point3D(ttMm + be, twMm, 0);
                return cnL;
            }
            else if (isRight && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.RightBackRecess)
            {
                // Right shape, right recess: placed on the x = b + Item3 edge, te above the
                // worktop origin, and turned 90°.
                double xBasic = GetShapeParameter(((IDMObject)idmObject).Parent, ShapeParameter.b, -1);
                var boardsSizes = GetVisualPartSize(((IDMObject)idmObject).Parent);
                cn.Location = new Point3D(xBasic + boardsSizes.Item3, twMm + te, 0);
                cn.RotationZ = 90;
            }
            else if (!isRight && idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.LeftBackRecess)
            {
                // Left shape, left recess: placed on the x = 0 edge at t + Item2 above the worktop
                // origin, and turned −90°.
                var boardsSizes = GetVisualPartSize(((IDMObject)idmObject).Parent);
                cn.Location = new Point3D(ttMm, twMm + t + boardsSizes.Item2, 0);
                cn.RotationZ = -90;
            }
            else if (idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.BackBackRecess)
            {
                // Starts at the cut's first point, turned to the cut's angle, and, unlike the
                // other cases, does not add the worktop location.
                var boardsSizes = GetVisualPartSize(((IDMObject)idmObject).Parent);
                double x = GetShapeParameter(((IDMObject)idmObject).Parent, ShapeParameter.b, -1);

                var start = isRight ? new Point2D(x + boardsSizes.Item3 - be, 0) : new Point2D(0, te);
                var end = isRight ? new Point2D(x + boardsSizes.Item3, te) : new Point2D(be, 0);
                var vector = new Vector2D(start, end);
                var angle = Vector2D.OrtX.GetAngle(vector);
                cn.Location = new Point3D(start, 0);
                cn.RotationZ = -angle * 180 / Math.PI;
            }

            return cn;
        }

        private IDMObject GetWorktopForBoardObject(IDMObject idmObject)
        {
            // Returns the first IWT child of the parent, or of the object when it has no parent.
            // When there is none, it returns that owner, so callers read the parameters from the
            // cabinet instead.
            IDMObject owner = idmObject.Parent ?? idmObject;
            foreach (IDMObject child in owner.Children)
            {
                if (child.BaseType == IDMTypeKeys.IWT)
                {
                    return child;
                }
            }

            return owner;
        }
        #endregion

        public override bool ConnectedToSurface(AbstractConnector connector, IDMObject idmObject, IDMCabinetSideTypes cabinetSideType)
        {
            // A worktop passed in is used directly; for an object with no parent, its AMG worktop
            // is used.
            IDMWorktopObject worktopObject = idmObject as IDMWorktopObject;
            if (worktopObject == null && idmObject.Parent == null)
            {
                worktopObject = GetWorktop(idmObject, IDMWorktopObject.WorktopTypes.AMG);
            }

            if (worktopObject != null)
            {
                // With a room object, the answer depends only on a room face found near its back
                // edge (origin to Width along X) or its front side (origin to Thickness along Y),
                // searched at its mounting height with 600 and 10. Any other side type finds no
                // face and returns false.
                var roomWorktop = GetRoomObject(worktopObject);

                if (roomWorktop != null)
                {
                    double roomProximity = 600;
                    var worktopMatrix = roomWorktop.GetMatrix2D();
                    var start = worktopMatrix.Transform(Point2D.Zero);
                    var end = worktopMatrix.Transform(new Point2D(roomWorktop.Width, 0));
                    ConstructionFace roomFace = null;
                    if (cabinetSideType == IDMCabinetSideTypes.Back)
                    {
                        roomFace = ConnectorsHelper.GetConnectedFace(new Segment2D(start, end), roomWorktop.GlobalMountingHeight, roomProximity, 10);
                    }
                    else if (cabinetSideType == IDMCabinetSideTypes.Front)
                    {
                        end = worktopMatrix.Transform(new Point2D(0, roomWorktop.Thickness));
                        roomFace = ConnectorsHelper.GetConnectedFace(new Segment2D(start, end), roomWorktop.GlobalMountingHeight, roomProximity, 10);
                    }
                    if (roomFace != null)
                    {
                        return true;
                    }

                    return false;
                }
            }


            // Without a room object, a connector turned by about 90°, within 1, swaps front and
            // back before the position checks.
            if (connector.RotationZ.AlmostEqualTo(Math.Abs(90), 1))
            {

                if (cabinetSideType == IDMCabinetSideTypes.Front)
                {
                    cabinetSideType = IDMCabinetSideTypes.Back;
                }
                else if (cabinetSideType == IDMCabinetSideTypes.Back)
                {
                    cabinetSideType = IDMCabinetSideTypes.Front;
                }
            }


            // Front counts as connected when X is near 0, within 2, or, on a wall parent, near the
            // wall length, within 10. Back counts when Y is near 0, within 2. Any other side is
            // never connected here.
            if (cabinetSideType == IDMCabinetSideTypes.Front)
            {
                bool isOnStartOfYDirection = connector.Location.X.AlmostEqualTo(0, 2);

                bool isOnEndOfYDirection = false;
                Wall parent = connector.Parent as Wall;
                if (parent != null)
                {
                    isOnEndOfYDirection = connector.Location.X.AlmostEqualTo(parent.Length, 10);
                }
                return isOnEndOfYDirection || isOnStartOfYDirection;
            }
            else if (cabinetSideType == IDMCabinetSideTypes.Back)
            {
                return connector.Location.Y.AlmostEqualTo(0, 2);
            }

            return false;
        }


        #region Ceiling filler
        public override List<IDMCeilingFiller.CeilingFillerSideTypes> GetSupportedCeilingFillerTypes(IDMObject idmObject)
        {
            return new List<IDMCeilingFiller.CeilingFillerSideTypes>() { IDMCeilingFiller.CeilingFillerSideTypes.CabinetFrontWall, IDMCeilingFiller.CeilingFillerSideTypes.CabinetRightWall, IDMCeilingFiller.CeilingFillerSideTypes.CabinetLeftWall };
        }

        public override Object3D BuildCeilingFiller(IDMObject idmObjectCeilingFiller)
        {
            IDMCeilingFiller idmObject = idmObjectCeilingFiller as IDMCeilingFiller;
            var b = GetShapeParameter(idmObject.Parent, ShapeParameter.b, -1);
            var b1 = GetShapeParameter(idmObject.Parent, ShapeParameter.b1, -1);
            var t1 = GetShapeParameter(idmObject.Parent, ShapeParameter.t1, -1);
            var boardsSizes = GetVisualPartSize(idmObject.Parent);
            Object3DGroup ceilingFillerObjects = new Object3DGroup();
            double thick = BoardThickness;
            // A zero height returns a new empty group without storing any geometry on the object.
            double height = GetCeilingFillerHeight(idmObjectCeilingFiller);
            if (height == 0)
            {
                return new Object3DGroup();
            }
            var materialData = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.Ceilling_FillerType);
            if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.CabinetFrontWall)
            {
                // The front filler spans the slant measured on depth Item1 without Item2; b1 = 300
                // and t1 = 200 give about 360.6.
                var a = new Point2D(b - b1, boardsSizes.Item1);
                var c = new Point2D(b, boardsSizes.Item1 - t1);
                Rectangle2D lenght = new Rectangle2D(0, 0, a.Distance(c), thick);
                Object3D forCeilingFiller = IDMCarcaseBasicShape.GetGeometry(materialData, new Area(lenght), height);
                ceilingFillerObjects.Children.Add(forCeilingFiller);
            }
            else if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.CabinetRightWall)
            {
                // The side fillers are straight wall runs: Item3 + b − b1 for the right wall and
                // Item1 + Item2 − t1 for the left. Each is a flat rectangle at the origin, one
                // board thick, placed by GetCeilingFillerConnector.
                Rectangle2D width = new Rectangle2D(0, 0, boardsSizes.Item3 + b - b1, thick);
                Object3D forCeilingFiller = IDMCarcaseBasicShape.GetGeometry(materialData, new Area(width), height);
                ceilingFillerObjects.Children.Add(forCeilingFiller);
            }
            else if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.CabinetLeftWall)
            {
                Rectangle2D width = new Rectangle2D(0, 0, boardsSizes.Item2 + boardsSizes.Item1 - t1, thick);
                Object3D forCeilingFiller = IDMCarcaseBasicShape.GetGeometry(materialData, new Area(width), height);
                ceilingFillerObjects.Children.Add(forCeilingFiller);
            }
            idmObjectCeilingFiller.SetGeometry(ceilingFillerObjects);
            return ceilingFillerObjects;
        }

        public override AbstractConnector GetCeilingFillerConnector(IDMCeilingFiller idmObject)
        {
            bool isRight = IsRightShape(idmObject.Parent != null ? idmObject.Parent.CONSTRUCTION_ID : idmObject.CONSTRUCTION_ID);
            var b = GetShapeParameter(idmObject.Parent, ShapeParameter.b, -1);
            var b1 = GetShapeParameter(idmObject.Parent, ShapeParameter.b1, -1);
            var t1 = GetShapeParameter(idmObject.Parent, ShapeParameter.t1, -1);
            var boardsSizes = GetVisualPartSize(idmObject.Parent);
            DefaultConnector connector = new DefaultConnector();
            if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.CabinetFrontWall)
            {
                // A right shape has its slant at the other corner, from (0, t - t1) to (b1, t).
                var p1 = isRight ? new Point2D(0, boardsSizes.Item1 + boardsSizes.Item2 - t1) : new Point2D(b + boardsSizes.Item3 - b1, boardsSizes.Item1 + boardsSizes.Item2);
                var p2 = isRight ? new Point2D(b1, boardsSizes.Item1 + boardsSizes.Item2) : new Point2D(b + boardsSizes.Item3, boardsSizes.Item1 + boardsSizes.Item2 - t1);
                Vector2D vec = new Vector2D(p1, p2);
                // The normal is normalized after it is taken, so the start moves exactly one
                // BoardThickness off the slant. The rotation is the negative angle from the X axis
                // to the slant, in degrees.
                var normal = vec.Normal();
                normal.Normalize();
                connector.Location = new Point3D(p1 + (BoardThickness * normal), 0);
                connector.RotationZ = -Vector2D.OrtX.GetAngle(new Vector2D(p1, p2)) * 180 / Math.PI;
            }

            // These are separate ifs, not else-ifs. Only one can match, because LocationType holds
            // a single value.
            // The side walls are mirrored with the hand, so each filler keeps the wall whose length
            // BuildCeilingFiller gives it.
            if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.CabinetLeftWall)
            {
                // At x = BoardThickness for right shapes, and at the outer x = b + Item3
                // otherwise; turned 90°.
                connector.Location = new Point3D(isRight ? BoardThickness : boardsSizes.Item3 + b, 0, 0);
                connector.RotationZ = 90;
            }

            if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.CabinetRightWall)
            {
                // One board below the full depth Item1 + Item2, starting at x = b1 for right
                // shapes and at 0 otherwise; not rotated.
                connector.Location = new Point3D(isRight ? b1 : 0, boardsSizes.Item2 + boardsSizes.Item1 - BoardThickness, 0);
            }

            return connector;
        }
        #endregion

    }
}
