/*
 * Holds a colored segment between two 3D points, and builds dashed lines as runs of such segments.
 * CreateDashedLine walks from the start toward the end, laying one dash and then skipping a gap of
 * the same length.
 */
using System.Collections.Generic;
using GalmeRel;
using VeltaZa.Core.Components;
using VeltaZa.Core.CustomVertices;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using SlimDX.Direct3D9;
using System;

namespace VeltaZa.Rendering.DrawingEffects
{
    /// <summary>
    /// Provides the possibility to draw a line in 3D space.
    /// </summary>
    public sealed class Line3D
    {
        /// <summary>
        /// Start point of the line
        /// </summary>
        public Float3 StartPoint
        {
            get;
            set;
        }

        /// <summary>
        /// End point of the line
        /// </summary>
        public Float3 EndPoint
        {
            get;
            set;
        }

        /// <summary>
        /// Color of the line.
        /// </summary>
        public Float4 Color
        {
            get;
            set;
        }

        public Line3D(Float3 startPoint, Float3 endPoint, Float4 color)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            Color = color;
        }

        #region Utility methods

        public static IEnumerable<Line3D> CreateDashedLine(Float3 startPoint, Float3 endPoint, Float4 color, float dashWidth)
        {
            // Each dash and its gap take 2·dashWidth, rounded up, so distance 10 with dashWidth 3
            // gives ceil(1.67) = 2 dashes; identical points give none.
            int distanceCount = (int)Math.Ceiling(Float3.Distance(startPoint, endPoint) / dashWidth / 2);

            // One step of exactly one dash length along the line.
            Float3 direction = (endPoint - startPoint).Normalize() * dashWidth;
            Line3D[] result = new Line3D[distanceCount];
            Float3 temp = startPoint;
            for (int i = 0; i < distanceCount; i++)
            {
                Float3 newPoint = temp + direction;
                result[i] = new Line3D(temp, newPoint, color);
                // Skipping another dashWidth leaves a gap as long as a dash, so the next dash
                // starts at 6 in the example above.
                temp = newPoint + direction;
            }

            return result;
        }

        #endregion
    }
}
