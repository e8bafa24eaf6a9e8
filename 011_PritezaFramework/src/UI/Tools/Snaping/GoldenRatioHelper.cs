/*
 * Produces two golden-ratio guide rays from a start point, one for each way the 1.618 : 1
 * proportion can be taken, aimed into the quadrant where the cursor lies.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// The cursor offset is turned by the angle between OrtX and ortX, and the signs of its X and Y
    /// pick the quadrant. The direction vectors are (±1.618, ±1) and (±1, ±1.618) with those signs,
    /// turned back by the opposite rotation and normalized. Each ray runs 100000 units from
    /// startPoint. Example with ortX equal to OrtX: the angle is 0, and an offset of (3, -2) gives
    /// a positive X and a negative Y, so A is (1.618, -1) and B is (1, -1.618) before normalizing.
    /// </summary>
    public static class GoldenRatioHelper
    {
        private const double GOLDEN_RATIO_GREATER = 1.6180339887;

        /// <summary>
        /// Gets two lines based on golden pattern.
        /// </summary>
        /// <param name="startPoint">Starting point.</param>
        /// <param name="cursorPosition">Ending point.</param>
        /// <param name="ortX">Orientation x vector.</param>
        /// <param name="ortY">Orientation y vector.</param>
        /// <returns>Golden lines.</returns>
        public static Line2DCollection GetGoldenRatioLines(Point2D startPoint, Point2D cursorPosition, Vector2D ortX, Vector2D ortY)
        {
            Vector2D ortVect = Vector2D.OrtX;

            double angle = -ortVect.GetAngle(ortX);

            Vector2D trsnfVect = (cursorPosition - startPoint).Rotate(-angle);

            bool isFromStartNegative = trsnfVect.X < 0;
            bool isFromEndNegative = trsnfVect.Y < 0;

            Vector2D goldenRatioPointA = new Vector2D(isFromStartNegative ? -GOLDEN_RATIO_GREATER : GOLDEN_RATIO_GREATER, isFromEndNegative ? -1 : 1);
            Vector2D goldenRatioPointB = new Vector2D(isFromStartNegative ? -1 : 1, isFromEndNegative ? -GOLDEN_RATIO_GREATER : GOLDEN_RATIO_GREATER);

            goldenRatioPointA = goldenRatioPointA.Rotate(angle);
            goldenRatioPointB = goldenRatioPointB.Rotate(angle);

            goldenRatioPointA.Normalize();
            goldenRatioPointB.Normalize();

            Line2D lineA = new Line2D(startPoint, startPoint + goldenRatioPointA * 100000);
            Line2D lineB = new Line2D(startPoint, startPoint + goldenRatioPointB * 100000);

            Line2DCollection lines = new Line2DCollection();

            lines.Add(lineA);
            lines.Add(lineB);

            return lines;
        }
    }
}
