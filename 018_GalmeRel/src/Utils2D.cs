/*
 * Plain 2D helpers: fitting a size into a target while keeping its aspect ratio, and turning an
 * elliptical arc given in degrees into a polyline. The arc routine picks its angle step from the
 * average radius so points are roughly evenly spaced along the curve, and relies on NormAngle to
 * bring both end angles into the range 0 to 360 first.
 */
using System;
using static System.Math;
using System.Collections.Generic;

namespace GalmeRel
{
    public class Utils2D
    {
        /// <summary>
        /// Scales the size are keeping the same aspect ratio that fit within the desired size
        /// </summary>
        public static Float2 ScaleSizeToFit(Float2 size, Float2 fitTo)
        {
            // The smaller ratio wins so both sides fit; e.g. 400x200 into 100x100 gives min(0.25,
            // 0.5) = 0.25 and a result of 100x50.
            double scale = Min( fitTo.X / size.X,  fitTo.Y / size.Y);
            int width = (int)Round(size.X * scale);
            int height = (int)Round(size.Y * scale);
            // Rounding can reach zero for very thin sizes, so each side is kept at least 1.
            if(width == 0)
            {
                width = 1;
            }
            if(height == 0)
            {
                height = 1;
            }
            return new Float2((float)width, (float)height);
        }
        /// <summary>
        /// Scales the size are keeping the same aspect ratio that fit within the desired size
        /// </summary>
        public static BoundingBoxN<Float2> ScaleSizeToFit(BoundingBoxN<Float2> size, BoundingBoxN<Float2> fitTo)
        {
            double scale = Min(fitTo.Width() / size.Width(), fitTo.Height() / size.Height());
            int width = (int)Round(size.Width() * scale);
            int height = (int)Round(size.Height() * scale);
            if (width == 0)
            {
                width = 1;
            }
            if (height == 0)
            {
                height = 1;
            }
            // Only the scaled width and height are kept; the positions of size and fitTo are not
            // carried into the result.
            return new BoundingBoxN<Float2>(new Float2(), new Float2((float)width, (float)height));
        }

        public static Float2[] TransformArcToLineSegments(Float2 vcCenter, float fStartDeg, float fEndDeg, float fRadiusX, float fRadiusY)
        {
            // (fRadiusX + fRadiusY) * pi / 360 is the average radius times pi / 180, the arc
            // length covered by one degree. For radii 100 and 100 that is about 1.745, so the step
            // is about 5.73 degrees, then clamped to 2..22.5.
            float r = (fRadiusX + fRadiusY) * (float)PI / 360;
            float fDegStep = 10.0f / r; //10 px at the circle envelop
            fDegStep = MathF.Clamp(fDegStep, 2.0f, 22.5f);
            // Shifting by -90 makes input angle 0 start at center + (0, -fRadiusY) and run towards
            // +X as the angle grows.
            fStartDeg = NormAngle(fStartDeg) - 90f;
            fEndDeg = NormAngle(fEndDeg) - 90f;
            // Keeps the sweep moving forward: a start of 300 and an end of 30 become 210 and -60,
            // then -60 + 360 = 300, a 90-degree arc.
            if (fEndDeg < fStartDeg)
                fEndDeg += 360;
            // The first point is always emitted, so even a zero-length arc returns two points
            // (start and end).
            float fDeg = fStartDeg;
            Float2 vcFirst = vcCenter + new Float2(
                MathF.Cos(fDeg * (float)(PI / 180)) * fRadiusX,
                MathF.Sin(fDeg * (float)(PI / 180)) * fRadiusY);
            List<Float2> vcPoints = new List<Float2>() { vcFirst };
            bool bDone = false;
            // The last step is cut to exactly fEndDeg and ends the loop; 361 iterations bound the
            // loop count.
            for (int i = 0; i <= 360 && !bDone; i++)
            {
                fDeg += fDegStep;
                if (fDeg > fEndDeg)
                {
                    fDeg = fEndDeg;
                    bDone = true;
                }
                Float2 vcNext = vcCenter + new Float2(
                    MathF.Cos(fDeg * (float)(PI / 180)) * fRadiusX,
                    MathF.Sin(fDeg * (float)(PI / 180)) * fRadiusY);
                vcPoints.Add(vcNext);
            }
            return vcPoints.ToArray();
        }
        /// <summary>
        /// Leaves 0..360 unchanged; otherwise keeps the fraction of a full turn, reflected for
        /// negatives: 450 gives 90, and -90 gives 0.25 of a turn, 90, then 360 - 90 = 270.
        /// </summary>
        private static float NormAngle(float angle)
        {
            if (angle < 0 || angle > 360)
            {
                bool negative = angle < 0;
                float x = MathF.Abs(angle / 360);
                angle = 360 * (x - (int)x);
                if (negative)
                    angle = 360 - angle;
            }
            return angle;
        }
    }
}
