/*
 * Produces line lists for drawing: each pair of consecutive array entries is one segment.
 * CreateCircle returns numberLines chords around a circle of the given radius lying in the plane
 * whose normal is normal and placed at center; CreateArc builds the same chords but keeps only
 * those whose endpoints fall on the side facing arctCenterPoint.
 */
using System;
using System.Collections.Generic;

namespace GalmeRel
{
    public class LinesBuilder
    {
        public static Float3[] CreateArc(Float3 center, Float3 normal, float radius, int numberLines, Float3 arctCenterPoint, float arcLength)
        {
            var vertList = new List<Float3>();
            // The circle is first made in the XY plane around the Z axis. A half-turn about the
            // bisector of -Z and normal swaps those two directions, so with a unit normal the
            // rotated circle lies perpendicular to normal; the translation then places it at
            // center.
            var axis = -Float3.UnitZ - normal;
            axis = axis.Normalize();
            var pMatrix = Float4x4.RotationAxis(axis, MathF.Pi) * Float4x4.Translation(center);
            var delta = center - arctCenterPoint;
            delta = delta.Normalize();
            float a = arcLength;
            var rad = (float)(2.0 * Math.PI) / numberLines;
            for (int i = 0; i < numberLines; i++)
            {
                var angle = i * rad;
                var x0 = (float)Math.Cos(angle) * radius;
                var y0 = (float)Math.Sin(angle) * radius;
                var v0 = Float3.TransformCoordinate(new Float3(x0, y0, 0.0f), pMatrix);
                var point0 = center - v0;
                point0 = point0.Normalize();
                // Dot of two unit vectors: a chord is kept only when both endpoints give a value
                // of at least arcLength, comparing the direction from the endpoint to center with
                // the direction from arctCenterPoint to center.
                if (Float3.Dot(delta, point0) < a)
                    continue;
                var angleB = (i + 1) * rad;
                var xB = (float)Math.Cos(angleB) * radius;
                var yB = (float)Math.Sin(angleB) * radius;
                var vB = Float3.TransformCoordinate(new Float3(xB, yB, 0.0f), pMatrix);
                var pointB = center - vB;
                pointB = pointB.Normalize();
                if (Float3.Dot(delta, pointB) < a)
                    continue;
                vertList.Add(v0);
                vertList.Add(vB);
            }
            return vertList.ToArray();
        }
        public static Float3[] CreateCircle(Float3 center, Float3 normal, float radius, int numberLines)
        {
            // Two entries per chord; the last chord ends at angle 2*pi, so it closes the circle
            // back at its first point.
            var vertList = new Float3[numberLines * 2];

            var axis = -Float3.UnitZ - normal;
            axis = axis.Normalize();
            var pMatrix = Float4x4.RotationAxis(axis, MathF.Pi) * Float4x4.Translation(center);
            var rad = (float)(2.0 * Math.PI) / numberLines;
            for (int i = 0; i < numberLines; i++)
            {
                var angle = i * rad;
                var x0 = (float)Math.Cos(angle) * radius;
                var y0 = (float)Math.Sin(angle) * radius;
                var v0 = Float3.TransformCoordinate(new Float3(x0, y0, 0.0f), pMatrix);

                var angleB = (i + 1) * rad;
                var xB = (float)Math.Cos(angleB) * radius;
                var yB = (float)Math.Sin(angleB) * radius;
                var vB = Float3.TransformCoordinate(new Float3(xB, yB, 0.0f), pMatrix);


                vertList[i * 2] = v0;
                vertList[i * 2 + 1] = vB;
            }
            return vertList;
        }
    }
}
