/*
 * Builds 3D mesh geometry by sweeping a 2D profile along the segments of a 2D outline that lies on
 * a working plane. The outline is flattened into line segments and zero-length segments are
 * dropped; each segment then gets a profile plane across it and a start and an end cut plane.
 * Where a segment meets its neighbour at a shared endpoint, that cut plane is mitered along the
 * bisector of the corner. The closed variant treats the segment list as a loop and skips segments
 * whose neighbours don't touch them, while the discontinuous variant cuts unjoined ends square and
 * caps them. The pieces built per segment are added into one IndexedFaceSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Geom3D
{
    public class ExtrudeProfileHelper
    {

        /// <summary>
        /// Builds the closed-outline geometry, then applies box texture mapping with boxMappingSize
        /// and zero offsets, and finally rebuilds normals with smoothThreshold on the finished
        /// mesh.
        /// </summary>
        public static IndexedFaceSet CreateBevelProfileGeometry(Plane workingPlane, Shape mainShape, GeneralPath profileShape,
            double mainShapeIntepolation = 1.0,double profileShapeInterpolation = 1.0, double smoothThreshold = 2.0, double boxMappingSize = 300.0)
        {

            // With four arguments C# picks the four-parameter overload, because it needs no
            // default values filled in, so this line does not call itself.
            var ret = CreateBevelProfileGeometry( workingPlane,  mainShape,  profileShape,mainShapeIntepolation);
            TextureCoordinateBuilder.ApplyBoxMapping(ret, boxMappingSize, 0.0, 0.0, 0.0);
            ret.RebuildNormals(smoothThreshold);
            return ret;
        }


        /// <summary>
        /// Tolerance for treating two points as the same: each coordinate must differ by less than
        /// this, e.g. (1, 2) and (1.000004, 2) match but (1, 2) and (1.00002, 2) do not.
        /// </summary>
        private const double PRECISION_OF_POINTS_PLACEMENT = 1E-5;


        /// <summary>
        /// //Вычисление биссектрисы двух отрезков
        /// </summary>
        public static Vector2D GetBisectorVectorOfTwoLines(Line2D line1, Line2D line2)
        {
                // The bisector is taken at the endpoint the two segments share; with no shared
                // endpoint the method returns Vector2D.NaN.
                var mutualPoint = GetMutualPointOfTwoLines(line1, line2);
                if (!(double.IsNaN(mutualPoint.X)) && !(double.IsNaN(mutualPoint.Y)))
                {
                    var firstLineOtherPoint = GetOtherPointOfLine(line1, mutualPoint);
                    // Both direction vectors point away from the shared corner, so their sum
                    // points into the angle between the segments. Example: line1 (0,0)-(1,0) and
                    // line2 (1,0)-(1,1) meet at (1,0); the unit vectors (-1,0) and (0,1) sum to
                    // (-1,1), normalized to about (-0.707, 0.707).
                    var firstVector = new Vector2D(mutualPoint, firstLineOtherPoint);
                    firstVector.Normalize();

                    var secondLineOtherPoint = GetOtherPointOfLine(line2, mutualPoint);
                    var secondVector = new Vector2D(mutualPoint, secondLineOtherPoint);
                    secondVector.Normalize();

                    var bisectorVector = firstVector + secondVector;
                    bisectorVector.Normalize();
                    // Two collinear segments that continue straight give opposite vectors which
                    // cancel to zero; then the normal of line1 is used, which is perpendicular to
                    // both.
                    if (bisectorVector == new Vector2D(0, 0))
                    {
                        bisectorVector = line1.GetNormal(true);
                    }
                return bisectorVector;

                }
                return Vector2D.NaN;
            

        }


        private static Point2D GetOtherPointOfLine(Line2D line, Point2D point)
        {
            // P1 is tested first, so for a zero-length line whose ends both match the point, P2 is
            // returned; a point matching neither end yields Point2D.NaN.
            if (AreTwoPointsLieAtSameLocationWithApproximation(line.GetP1(), point, PRECISION_OF_POINTS_PLACEMENT))
            {
                return line.GetP2();
            }

            if (AreTwoPointsLieAtSameLocationWithApproximation(line.GetP2(), point, PRECISION_OF_POINTS_PLACEMENT))
            {
                return line.GetP1();
            }
            return Point2D.NaN;
        }

        /// <summary>
        /// Получение общей точки двух отрезков
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        public static Point2D GetMutualPointOfTwoLines(Line2D line1, Line2D line2)
        {
            // The four endpoint pairings are tried in this order and the first hit wins; the point
            // returned always comes from line1, so it can differ from line2's endpoint by up to
            // the tolerance.
            if (AreTwoPointsLieAtSameLocationWithApproximation(line1.GetP1(), line2.GetP1(), PRECISION_OF_POINTS_PLACEMENT))
            {
                return line1.GetP1();
            }

            if (AreTwoPointsLieAtSameLocationWithApproximation(line1.GetP1(), line2.GetP2(), PRECISION_OF_POINTS_PLACEMENT))
            {
                return line1.GetP1();
            }

            if (AreTwoPointsLieAtSameLocationWithApproximation(line1.GetP2(), line2.GetP1(), PRECISION_OF_POINTS_PLACEMENT))
            {
                return line1.GetP2();
            }

            if (AreTwoPointsLieAtSameLocationWithApproximation(line1.GetP2(), line2.GetP2(), PRECISION_OF_POINTS_PLACEMENT))
            {
                return line1.GetP2();
            }
            return Point2D.NaN;
        }

        /// <summary>
        /// Получение предыдущего отрезка с учетом первого и последнего
        /// </summary>
        /// <param name="line2DCollection"></param>
        /// <param name="currentLineIndex"></param>
        /// <returns></returns>
        public static Line2D GetPreviousLine(Line2DCollection line2DCollection, int currentLineIndex)
        {
            // Index 0 wraps to the last segment, treating the collection as a closed loop; with a
            // single segment the previous line is that segment itself.
            if (currentLineIndex == 0)
            {
                return line2DCollection[line2DCollection.Count-1];
            }
            return line2DCollection.GetPrev(currentLineIndex);
        }

        /// <summary>
        /// //Получение следующего отрезка для данного отрезка  с учетом первого и последнего
        /// </summary>
        /// <param name="line2DCollection"></param>
        /// <param name="currentLineIndex"></param>
        /// <returns></returns>
        public static Line2D GetNextLine(Line2DCollection line2DCollection, int currentLineIndex)
        {
            // The last index wraps to the first segment, matching the loop treatment in
            // GetPreviousLine.
            if (currentLineIndex == line2DCollection.Count-1)
            {
                return line2DCollection[0];
            }
            return line2DCollection.GetNext(currentLineIndex);
        }


        /// <summary>
        /// Remove all redundant lines from lineCollection
        /// </summary>
        /// <param name="lineCollection"></param>
        /// <returns></returns>
        public static Line2DCollection RemoveRedundantLinesFromLinesCollection(Line2DCollection lineCollection)
        {
            // Matches are gathered first and removed afterwards, so the collection is not changed
            // while it is being enumerated.
            Line2DCollection linesToRemove= new Line2DCollection();
            foreach (Line2D line in lineCollection)
            {
                if (IsLineRedundant(line))
                {
                    linesToRemove.Add(line);
                }
            }

            foreach (Line2D line in linesToRemove)
            {
                lineCollection.Remove(line);
            }
            // The collection passed in is itself modified and returned.
            return lineCollection;
        }

        /// <summary>
        /// //Получение информации о том, найден ли в линии нолевой отрезок
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private static bool IsLineRedundant(Line2D line)
        {
            
                // Endpoints are compared with == here, not with PRECISION_OF_POINTS_PLACEMENT.
                if (line.GetP1() == line.GetP2())
                {
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Создает геометрию для внутренних углов профиля бортика
        /// </summary>
        /// <param name="workingPlane"></param>
        /// <param name="mainShape"></param>
        /// <param name="profileShape"></param>
        /// <param name="mainShapeIntepolation"></param>
        /// <returns></returns>
        public static IndexedFaceSet CreateBevelProfileGeometry(Plane workingPlane, Shape mainShape, GeneralPath profileShape, double mainShapeIntepolation)
        {
            IndexedFaceSet indexesFaceSet = new IndexedFaceSet();
            Line2DCollection mainShapeLines = ShapeTools.CreateLinesFromShape(mainShape, null, mainShapeIntepolation);
            mainShapeLines = RemoveRedundantLinesFromLinesCollection(mainShapeLines);
            // The caller's profile path is mirrored and shifted in place, so passing the same
            // instance to a second call transforms it again.
            TransformProfileToInsideCorner(profileShape);

            for (int lineIndex = 0; lineIndex < mainShapeLines.Count; lineIndex++)
            {
                var line = mainShapeLines[lineIndex];
                var profilePlane = CalculateProfilePlane(workingPlane, line);
                // Both neighbours are taken with wrap-around, so this variant treats the outline
                // as closed and miters the first and last segments against each other.
                var startCutPlane = CalculateStartCutPlane(workingPlane, mainShapeLines, lineIndex,line);
                var endCutPlane = CalculateEndCutPlane(workingPlane, mainShapeLines, lineIndex, line);


                // A cut plane is null when the segment shares no endpoint with that neighbour;
                // such a segment produces no geometry at all.
                if (startCutPlane != null && endCutPlane != null)
                {
                    var indexFaceSet = CreateBevelProfilePart((Shape)profileShape, profilePlane, startCutPlane, endCutPlane);
                    
                    indexesFaceSet.Add(indexFaceSet);
                }
            }
            return indexesFaceSet;
        }

        /// <summary>
        /// Like the closed variant but for outlines with gaps: the profile is used as given, ends
        /// without a touching neighbour are cut square and capped, and box mapping is applied to
        /// each piece separately.
        /// </summary>
        public static IndexedFaceSet ExtrudeProfileAlongDiscontinuousShape(Plane workingPlane, Shape mainShape, GeneralPath profileShape, double mainShapeIntepolation)
        {
            IndexedFaceSet indexesFaceSet = new IndexedFaceSet();
            Line2DCollection mainShapeLines = ShapeTools.CreateLinesFromShape(mainShape, null, mainShapeIntepolation);
            mainShapeLines = RemoveRedundantLinesFromLinesCollection(mainShapeLines);

            for (int lineIndex = 0; lineIndex < mainShapeLines.Count; lineIndex++)
            {
                var line = mainShapeLines[lineIndex];
                var profilePlane = CalculateProfilePlane(workingPlane, line);

                var previousLine = GetPreviousLine(mainShapeLines, lineIndex);
                var nextLine = GetNextLine(mainShapeLines, lineIndex);
                bool isStartCutPlaneCapped;
                bool isEndCutPlaneCapped;
                // The out flags record whether each end fell back to a square cut, and they are
                // passed on so caps are requested only for those ends.
                var startCutPlane = CalculateStartCutPlane(workingPlane, previousLine,line, out isStartCutPlaneCapped);
                var endCutPlane = CalculateEndCutPlane(workingPlane, line, nextLine, out isEndCutPlaneCapped);

                if (startCutPlane != null && endCutPlane != null)
                {
                    var indexFaceSet = CreateBevelProfilePart(profileShape, profilePlane, startCutPlane, endCutPlane, isStartCutPlaneCapped, isEndCutPlaneCapped);
                    TextureCoordinateBuilder.ApplyBoxMapping(indexFaceSet);
                    indexesFaceSet.Add(indexFaceSet);
                }
            }
            return indexesFaceSet;
        }



        /// <summary>
        /// Рассчитывает плоскость конца экструда.
        /// если отрезки linefrom и LineTo соединены, то плоскость рассчитывает угол между ними,
        /// иначе берется плоскость с нормалью по направлению отрезка
        /// </summary>
        /// <param name="workingPlane"></param>
        /// <param name="currentLine"></param>
        /// <param name="nextLine"></param>
        /// <param name="isEndPlaneCapped"></param>
        /// <returns></returns>
        private static Plane CalculateEndCutPlane(Plane workingPlane, Line2D currentLine, Line2D nextLine, out bool isEndPlaneCapped)
        {
            Vector2D plainNormal;
            isEndPlaneCapped = false;

            // Only current P2 against next P1 counts as joined, so a neighbour drawn in the
            // opposite direction is treated as a gap and gets a capped square end.
            if (AreTwoPointsLieAtSameLocationWithApproximation(currentLine.GetP2(), nextLine.GetP1(), PRECISION_OF_POINTS_PLACEMENT))
            {
               var bisectorVector = GetBisectorVectorOfTwoLines(currentLine, nextLine);
                if (bisectorVector.IsNaN())
                {
                    return null;
                }
                // The plane's normal is perpendicular to the bisector, so the plane contains the
                // bisector and splits the corner evenly between both segments; for the right-angle
                // example above the normal is about (0.707, 0.707), up to sign.
                plainNormal = bisectorVector.Normal(); 
                return new Plane(workingPlane.TransformTo3D(currentLine.GetP2()), workingPlane.TransformTo3D(plainNormal));

            }
            // Unjoined end: the normal runs along the segment direction, giving a square cut
            // through P2.
            plainNormal = new Vector2D(currentLine.GetP1(), currentLine.GetP2());
            isEndPlaneCapped = true;
            return new Plane(workingPlane.TransformTo3D(currentLine.GetP2()), workingPlane.TransformTo3D(plainNormal));


        }

        /// <summary>
        /// Рассчитывает плосоксть старта экструда
        /// если отрезки linefrom и LineTo соединены, то плоскость рассчитывает угол между ними,
        /// иначе берется плоскость с нормалью по направлению отрезка
        /// </summary>
        /// <param name="workingPlane"></param>
        /// <param name="previousLine"></param>
        /// <param name="currentLine"></param>
        /// <param name="isStartCutPlaneCapped"></param>
        /// <returns></returns>
        private static Plane CalculateStartCutPlane(Plane workingPlane, Line2D previousLine, Line2D currentLine, out bool isStartCutPlaneCapped)
        {
            Vector2D plainNormal;
            isStartCutPlaneCapped = false;
            // Joined only when previous P2 meets current P1; otherwise the cut is square through
            // P1 with the segment direction as normal, and it is flagged as capped.
            if (AreTwoPointsLieAtSameLocationWithApproximation(previousLine.GetP2(), currentLine.GetP1(), PRECISION_OF_POINTS_PLACEMENT))
            {
                var bisectorVector = GetBisectorVectorOfTwoLines(previousLine, currentLine);
                if (bisectorVector.IsNaN())
                {
                    return null;
                }
                plainNormal = bisectorVector.Normal(); 
                return new Plane(workingPlane.TransformTo3D(currentLine.GetP1()), workingPlane.TransformTo3D(plainNormal));

            }
            plainNormal = new Vector2D(currentLine.GetP1(), currentLine.GetP2());
            isStartCutPlaneCapped = true;
            return new Plane(workingPlane.TransformTo3D(currentLine.GetP1()), workingPlane.TransformTo3D(plainNormal));
        }

        private static bool AreTwoPointsLieAtSameLocationWithApproximation(Point2D point1, Point2D point2, double approximationValue)
        {
            // The test is per axis, a square box rather than a distance: (0,0) and (0.000009,
            // 0.000009) match although they are about 1.27E-5 apart. A NaN coordinate makes its
            // comparison false, so NaN points never match.
            var xDifferenceInPoints = Math.Abs(point1.X - point2.X);
            var yDifferenceInPoints = Math.Abs(point1.Y - point2.Y);
            var isXdifferenceLessThanApproximation = xDifferenceInPoints < approximationValue;
            var isYdifferenceLessThanApproximation = yDifferenceInPoints < approximationValue;
            if (isXdifferenceLessThanApproximation && isYdifferenceLessThanApproximation)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Трансформация профиля бортика для внутреннего угла 
        /// </summary>
        /// <param name="profileShape"></param>
        private static void TransformProfileToInsideCorner(GeneralPath profileShape)
        {
            // Flips the profile vertically (y becomes -y), then shifts it left by its width, which
            // the flip leaves unchanged. Example: a profile spanning x 0..20 and y 0..10 ends up
            // at x -20..0 and y -10..0.
            profileShape.Transform(AffineTransform.GetScaleInstance(1, -1));
            profileShape.Transform(AffineTransform.GetTranslateInstance(-(profileShape.GetBounds2D().Width), 0));
        }

        /// <summary>
        /// Создает geoset экструда для заданных плоскостей и шейпа (профиля).
        /// C обработкой границ начала и конца экструда.
        /// </summary>
        /// <param name="profileShape"></param>
        /// <param name="profilePlane"></param>
        /// <param name="startCutPlane"></param>
        /// <param name="endCutPlane"></param>
        /// <returns></returns>
        public static IndexedFaceSet CreateBevelProfilePart(Shape profileShape, Plane profilePlane, Plane startCutPlane, Plane endCutPlane)
        {
            // Used by the closed variant: the cut planes are passed without cap flags, and the
            // profile is wrapped in an Area before extruding.
            var extrudeMaker = new ExtrudeMaker(profilePlane, startCutPlane, endCutPlane);
            return extrudeMaker.Extrude(new Area(profileShape));
        }
        /// <summary>
        /// //Вычисляет плоскость для экструда  перпенликулярно отрезу
        /// </summary>
        /// <param name="workingPlane">плоскость на которой отрез</param>
        /// <param name="line">отрез для вычисления плоскости</param>
        /// <returns></returns>
        public static Plane CalculateProfilePlane(Plane workingPlane, Line2D line)
        {
            // The plane's origin is the segment's start point mapped into 3D.
            var lineP1 = workingPlane.TransformTo3D(line.GetP1());
            var normal = workingPlane.TransformTo3D(line.GetNormal(true));
            // Both directions given to the plane lie across the segment: its 2D normal mapped into
            // 3D and the working plane's normal, which is perpendicular to every segment on that
            // plane.
            var tangent = workingPlane.Normal;
            var plane = new Plane(lineP1, normal, tangent);
            plane.Reverse();
            return plane;

        }

        private static Plane CalculateEndCutPlane(Plane workingPlane, Line2DCollection mainShapeLines, int currentLineIndex, Line2D currentLine)
        {


            // Unlike the overload with out flags, no direction check is made here: the bisector
            // accepts any shared endpoint, and only a neighbour with no shared endpoint gives a
            // NaN bisector and a null plane.
            var secondLine = GetNextLine(mainShapeLines, currentLineIndex);

            var bisectorVector = GetBisectorVectorOfTwoLines(currentLine, secondLine);
            if (bisectorVector.IsNaN())
            {
                return null;
            }
            var plainNormal = bisectorVector.Normal();
            return new Plane(workingPlane.TransformTo3D(currentLine.GetP2()), workingPlane.TransformTo3D(plainNormal));


        }

        private static Plane CalculateStartCutPlane(Plane workingPlane, Line2DCollection mainShapeLines, int lineIndex, Line2D currentLine)
        {

            // The start plane sits at the segment's P1 and uses the previous segment with
            // wrap-around, so segment 0 is mitered against the last segment.
            var bisectorVector = GetBisectorVectorOfTwoLines(GetPreviousLine(mainShapeLines, lineIndex), currentLine);
            if (bisectorVector.IsNaN())
            {
                return null;
            }
            var plainNormal = bisectorVector.Normal();
            return new Plane(workingPlane.TransformTo3D(currentLine.GetP1()), workingPlane.TransformTo3D(plainNormal));

        }
        /// <summary>
        /// Создает geoset экструда для заданных плоскостей и шейпа (профиля).
        /// C обработкой границ начала и конца экструда.
        /// </summary>
        /// <param name="profileShape"></param>
        /// <param name="profilePlane"></param>
        /// <param name="startCutPlane"></param>
        /// <param name="endCutPlane"></param>
        /// <param name="isStartCutPlaneCapped"></param>
        /// <param name="isEndCutPlaneCapped"></param>
        /// <returns></returns>
        public static IndexedFaceSet CreateBevelProfilePart(GeneralPath profileShape, Plane profilePlane, Plane startCutPlane, Plane endCutPlane, bool isStartCutPlaneCapped, bool isEndCutPlaneCapped)
        {
            // The cap flags pass straight through to ExtrudeWithCaps, so caps are requested only
            // for ends that were cut square.
            var indexedFaceSet = BaseTool3D.ExtrudeWithCaps(profilePlane, new Area(profileShape), startCutPlane, endCutPlane, isStartCutPlaneCapped, isEndCutPlaneCapped);
            indexedFaceSet.AllowDoubleSide = false;
            return indexedFaceSet;

        }
    }


}
