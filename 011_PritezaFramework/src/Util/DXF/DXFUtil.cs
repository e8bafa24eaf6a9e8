/*
 * Shared helpers for the DXF parts: number formatting for every coordinate written, conversion of
 * a StringCollection to an array, and conversion of Geom2D shapes and lines into DXF lines. The
 * conversions can apply a Y-axis flip. The flip is the single transform _flipY, and it is applied
 * only when the caller's inverted flag is false.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using Priteza.Framework.Util.DXF.DXFEntities;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.Util.DXF
{
    public class DXFUtil
    {

        public const string m_layerName = "BASE_LAYER";
        public const int m_dxfLineColor = 4;
        public const double m_linearizationCoefficient = 0.1;

        /// <summary>
        /// Scaling by (1, -1) keeps X and negates Y, so (2, 3) maps to (2, -3).
        /// </summary>
        private static readonly AffineTransform _flipY = AffineTransform.GetScaleInstance(1, -1);
        private static NumberFormatInfo _nfi;

        /// <summary>
        /// Format "F" takes its digit count from NumberDecimalDigits, which the new
        /// NumberFormatInfo leaves at 2. The separator is '.' whatever the machine culture, so
        /// 3.14159 becomes "3.14" and -0.5 becomes "-0.50".
        /// </summary>
        public static string DoubleToString(double value)
        {
            return value.ToString("F", s_nfi);
        }

        public static NumberFormatInfo s_nfi
        {
            get
            {
                // The format info is created on first access and reused for every later call.
                if (_nfi == null)
                {
                    _nfi = new NumberFormatInfo();
                    _nfi.CurrencyDecimalDigits = 4;
                    _nfi.CurrencySymbol = "";
                }

                return _nfi;
            }
        }

        public static string[] StringCollectionToArray(StringCollection strings)
        {
            string[] array = new string[strings.Count];
            strings.CopyTo(array, 0);
            return (array);
        }

        public static List<DXFEntityLine> GetShapeAsLines(Shape shape, double linearization, string layerName, int color, bool isInverted)
        {
            // The cast requires CreateLinesFromShape to return a List<Line2D>. A non-inverted call
            // passes _flipY, and an inverted one passes null.
            var list = (List<Line2D>)ShapeTools.CreateLinesFromShape(shape, isInverted ? null : _flipY, linearization);

            var lines = new List<DXFEntityLine>(list.Count);

            foreach (Line2D line in list)
            {
                // Every produced line lies in the Z = 0 plane.
                DXFEntityLine line2 = new DXFEntityLine(layerName,
                    color,
                    line.X1,
                    line.Y1,
                    0,
                    line.X2,
                    line.Y2,
                    0);

                lines.Add(line2);
            }

            return lines;
        }

        public static Line2D GetTransformedLine(Point2D p1, Point2D p2, bool inverted)
        {
            Line2D line = new Line2D(p1, p2);

            if (!inverted)
            {
                line.ApplyTransformation(_flipY);
            }

            return line;
        }

        public static Line2D GetTransformedLine(Line2D line, bool inverted)
        {
            // The flip is applied to the result of line.Copy() rather than to the passed line.
            Line2D line2 = (Line2D)line.Copy();

            if (!inverted)
            {
                line2.ApplyTransformation(_flipY);
            }

            return line2;
        }
    }
}
