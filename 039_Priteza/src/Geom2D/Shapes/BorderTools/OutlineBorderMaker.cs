/*
 * Offsets a shape into a band of a given width to the left, the right, or both sides. GetOutline
 * splits the shape into line and curve pieces, cleans them, offsets each piece on both sides and
 * wraps it in a part of an OutlineBorder list. For left and right outlines, neighbouring parts are
 * cut against each other at turns that pass the angle test; corner pieces are inserted at the
 * other joints. All part areas are then united, optional end joins limited by the snap area are
 * added, and the cleaned result is stored in the border and returned. JoinCornersWithArea and
 * SetSnapArea must be set before GetOutline to take effect.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Geom2D.Shapes.Tools;
namespace Priteza.Geom2D.Shapes.BorderTools
{
    public sealed class OutlineBorderMaker
    {
        /// <summary>
        /// Only a null shape and a NaN value are rejected; zero, negative and infinite values pass.
        /// </summary>
        public OutlineBorderMaker(Shape shape, double value, OutlineDirection outlineDirection)
        {
            if (shape == null)
                throw new ArgumentNullException("shape");
            if (double.IsNaN(value))
                throw new ArgumentException("value");

            m_shape = shape;
            m_outlineValue = value;
            m_outlineDirection = outlineDirection;
        }

        private readonly Shape m_shape;
        public Shape Shape
        {
            get
            {
                return m_shape;
            }
        }

        private readonly double m_outlineValue;
        /// <summary>
        /// Signed offset: Right negates the stored value, while Left and every other direction keep
        /// it. A value of 4 gives -4 for Right and 4 for Left or Center.
        /// </summary>
        private double OutlineValue
        {
            get
            {
                if (OutlineDirection == OutlineDirection.Left)
                    return m_outlineValue;
                if (OutlineDirection == OutlineDirection.Right)
                    return -m_outlineValue;
                return m_outlineValue;
            }
        }

        private readonly OutlineDirection m_outlineDirection;
        public OutlineDirection OutlineDirection
        {
            get { return m_outlineDirection; }
        }

        /// <summary>
        /// When true, GetOutline adds end joins and clips the result to the snap area; without a
        /// snap area nothing is added or clipped.
        /// </summary>
        public bool JoinCornersWithArea { get; set; }
        public void SetSnapArea(Area area)
        {
            if (area == null)
                throw new ArgumentNullException("area");
            m_snapArea = area;
        }

        private Area m_snapArea;
        private Area SnapArea
        {
            get { return m_snapArea; }
        }

        public Shape GetOutline()
        {
            List<Shape> shapes = ShapeTools.GetSeparatedShapes(Shape);

            FilterShapes(shapes);

            List<Shape> backsideOutlineShapes;
            List<Shape> outlinedShapes = GetOutlinedShapes(shapes, out backsideOutlineShapes);

            OutlineBorder border = new OutlineBorder();

            // The three lists are matched by index, so shapes, outlinedShapes and
            // backsideOutlineShapes must keep the same length and order.
            CalculateOutlineBorders(shapes, outlinedShapes, backsideOutlineShapes, border);

            bool isCenterOutline = OutlineDirection == OutlineDirection.Center;

            // Trimming of neighbouring parts runs only for left and right outlines.
            if (isCenterOutline == false)
            {
                FixBorders(border);
            }

            // Corner pieces join the same list, so the union below includes them.
            CalculateOutlineCorners(border);

            Area outlinedShape = new Area();
            foreach (OutlineBorderPart part in border)
            {
                outlinedShape.Add(part.Shape);
                // A center outline also adds each backside; with value 10 each side is offset by
                // 5, giving a band 10 wide. For left and right outlines the backside is used only
                // as a cutter in FixBorders.
                if (isCenterOutline == true && part.BacksideShape != null)
                {
                    outlinedShape.Add(part.BacksideShape);
                }
            }

            if (JoinCornersWithArea == true)
            {
                Area addArea;
                Area subtractArea;

                GetJoinCornersArea(border, out addArea, out subtractArea);

                if (addArea != null)
                {
                    outlinedShape.Add(addArea);
                }
                // The snap-area clip sits inside this branch, so it applies only when
                // JoinCornersWithArea is true.
                if (SnapArea != null)
                    outlinedShape.Intersect(SnapArea);
            }
            // The cleaned area is what Shape returns from now on.
            border.SetShape(AreaTools.CleanShape(outlinedShape));

            return border.Shape;
        }

        /// <summary>
        /// Splits an area into its separate pieces and unites them in pairs (0,1), (2,3) and so on,
        /// scaling the first of each pair by 1.01 first. With an odd count the last piece is not
        /// added: five pieces give pairs (0,1) and (2,3), and piece 4 is left out.
        /// </summary>
        private static Area JoinAreaParts(Area area)
        {
            Area[] parts = area.GetSplitCopy();

            Area newArea = new Area();
            for (int i = 0; i < parts.Length - 1; i += 2)
            {
                Area part1 = parts[i];
                Area part2 = parts[i + 1];

                part1.Scale(1.01, 1.01);

                newArea.Add(part1);
                newArea.Add(part2);
            }
            
            return newArea;
        }

        /// <summary>
        /// Walks each pair of neighbouring parts from first to last, without wrapping. Where the
        /// angle between one part's end line and the next part's start line is above 180 for Left,
        /// or below 180 for Right, each part has the other's backside shape subtracted from its
        /// own. An empty or single-part list is left unchanged.
        /// </summary>
        private void FixBorders(OutlineBorder border)
        {
            LinkedListNode<OutlineBorderPart> prevPartNode = border.First;
            if (prevPartNode == null)
                return;

            LinkedListNode<OutlineBorderPart> curPartNode = prevPartNode.Next;

            while (curPartNode != null)
            {
                StreightLine2D prevLine = prevPartNode.Value.GetAdjoiningLineAtEnd();
                StreightLine2D curLine = curPartNode.Value.GetAdjoiningLineAtBeginning();
                double angle = prevLine.GetAngle(curLine);

                if ((OutlineDirection == OutlineDirection.Left && angle > 180) ||
                    (OutlineDirection == OutlineDirection.Right && angle < 180))
                {
                    prevPartNode.Value.Shape.Subtract(curPartNode.Value.BacksideShape);
                    curPartNode.Value.Shape.Subtract(prevPartNode.Value.BacksideShape);
                }

                prevPartNode = curPartNode;
                curPartNode = prevPartNode.Next;
            }
        }

        /// <summary>
        /// Builds a corner piece for each pair of neighbouring original parts and inserts it
        /// between them. Both node references move forward before insertion, so the new piece lands
        /// in front of the old next node and is never visited. This matters because CornerPart
        /// throws on its geometry calls. For center outlines, a second corner is built from the
        /// backside parts and inserted right after the first, but only when the front corner
        /// exists.
        /// </summary>
        private void CalculateOutlineCorners(OutlineBorder border)
        {
            if (border.Count == 0)
                return;

            LinkedListNode<OutlineBorderPart> curPartNode = border.First;
            LinkedListNode<OutlineBorderPart> nextPartNode = curPartNode.Next;

            while (curPartNode != null && nextPartNode != null)
            {
                OutlineBorderPart cornerPart = GetCornerOutlinePart(curPartNode.Value, nextPartNode.Value);

                OutlineBorderPart backsideCornerPart = null;
                if (OutlineDirection == OutlineDirection.Center)
                {
                    backsideCornerPart = GetCornerOutlinePart(curPartNode.Value.BacksidePart, nextPartNode.Value.BacksidePart);
                }

                nextPartNode = nextPartNode.Next;
                curPartNode = curPartNode.Next;

                if (cornerPart != null)
                {
                    LinkedListNode<OutlineBorderPart> cornerPartNode = new LinkedListNode<OutlineBorderPart>(cornerPart);
                    border.AddBefore(curPartNode, cornerPartNode);

                    if (backsideCornerPart != null)
                    {
                        border.AddBefore(curPartNode, backsideCornerPart);
                    }
                }
            }
        }

        /// <summary>
        /// Fills a joint with a quad running from the original end point through prevLine.P2, the
        /// crossing of both adjoining lines, and curLine.P2. No piece is made when the crossing is
        /// NaN, or at the turns FixBorders trims.
        /// </summary>
        private OutlineBorderPart GetCornerOutlinePart(OutlineBorderPart part, OutlineBorderPart nextPart)
        {
            StreightLine2D prevLine = part.GetAdjoiningLineAtEnd();
            StreightLine2D curLine = nextPart.GetAdjoiningLineAtBeginning();

            Point2D cross = prevLine.AbsoluteCross(curLine);
            if (cross.IsNaN())
                return null;

            Point2D pointOriginal = part.GetEndPointOriginal();

            double angle = prevLine.GetAngle(curLine);
            if ((OutlineDirection == OutlineDirection.Left && angle > 180) ||
                 (OutlineDirection == OutlineDirection.Right && angle < 180))
            {
                return null;
            }

            // The crossing is kept within twice the offset of the original point. With
            // OutlineValue 5, a crossing 14 away stays, while one 25 away is moved to 10 along the
            // same direction.
            if (cross.Distance(pointOriginal) > Math.Abs(OutlineValue) * 2)
            {
                Vector2D v = cross - pointOriginal;
                v.Normalize();
                cross = pointOriginal + v * Math.Abs(OutlineValue) * 2;
            }

            GeneralPath cornerPart = new GeneralPath();
            cornerPart.MoveTo(pointOriginal);
            cornerPart.LineTo(prevLine.P2);
            cornerPart.LineTo(cross);
            cornerPart.LineTo(curLine.P2);
            cornerPart.ClosePath();

            return new CornerPart(new Area(cornerPart));
        }

        /// <summary>
        /// Wraps each piece in a part of matching type with its offset shape and appends it. The
        /// backside part is always built for its shape, but it is linked as BacksidePart only for
        /// center outlines, which CalculateOutlineCorners relies on. Line parts cast their outlines
        /// to Line2D; a piece of any other type throws.
        /// </summary>
        private void CalculateOutlineBorders(List<Shape> shapes, List<Shape> outlinedShapes, List<Shape> backsideShapes, OutlineBorder border)
        {
            bool isCenterOutline = OutlineDirection == OutlineDirection.Center;


            for (int i = 0; i < shapes.Count; i++)
            {
                Line2D line = shapes[i] as Line2D;
                if (line != null)
                {
                    LinePart linePart = new LinePart(line, (Line2D)outlinedShapes[i]);
                    LinePart backsideLinePart = new LinePart(line, (Line2D)backsideShapes[i]);

                    linePart.SetBacksideShape(backsideLinePart.Shape);

                    if (isCenterOutline)
                    {
                        linePart.SetBacksidePart(backsideLinePart);
                    }

                    border.AddLast(new LinkedListNode<OutlineBorderPart>(linePart));
                }
                else
                {
                    QuadCurve2D quad = shapes[i] as QuadCurve2D;
                    if (quad != null)
                    {
                        QuadPart quadPart = new QuadPart(quad, outlinedShapes[i]);
                        QuadPart backsideQuadPart = new QuadPart(quad, backsideShapes[i]);
                        quadPart.SetBacksideShape(backsideQuadPart.Shape);

                        if (isCenterOutline)
                        {
                            quadPart.SetBacksidePart(backsideQuadPart);
                        }

                        border.AddLast(new LinkedListNode<OutlineBorderPart>(quadPart));
                    }
                    else
                    {
                        CubicCurve2D cubic = shapes[i] as CubicCurve2D;
                        if (cubic != null)
                        {
                            CubicPart cubicPart = new CubicPart(cubic, outlinedShapes[i]);
                            CubicPart backsideCubicPart = new CubicPart(cubic, backsideShapes[i]);

                            cubicPart.SetBacksideShape(backsideCubicPart.Shape);

                            if (isCenterOutline)
                            {
                                cubicPart.SetBacksidePart(backsideCubicPart);
                            }

                            border.AddLast(new LinkedListNode<OutlineBorderPart>(cubicPart));
                        }
                        else
                        {
                            throw new System.NotImplementedException();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Offsets every piece by dist and by -dist into two lists aligned with the input. Center
        /// uses half the value per side, so value 8 gives ±4; Left puts the front at +8 and the
        /// backside at -8, and Right the reverse.
        /// </summary>
        private List<Shape> GetOutlinedShapes(IEnumerable<Shape> shapes, out List<Shape> backsideOutlineShapes)
        {
            List<Shape> outlinedShapes = new List<Shape>();
            backsideOutlineShapes = new List<Shape>();

            double dist = OutlineDirection == OutlineDirection.Center ? OutlineValue / 2 : OutlineValue;

            foreach (Shape shape in shapes)
            {
                Line2D line = shape as Line2D;
                if (line != null)
                {
                    outlinedShapes.Add(LineSpline.GetOutline((Line2D)line, dist));
                    backsideOutlineShapes.Add(LineSpline.GetOutline((Line2D)line, -dist));
                }
                else
                {
                    QuadCurve2D quad = shape as QuadCurve2D;
                    if (quad != null)
                    {
                        outlinedShapes.Add(QuadSpline.GetOutline((QuadCurve2D)quad, dist));
                        backsideOutlineShapes.Add(QuadSpline.GetOutline((QuadCurve2D)quad, -dist));
                    }
                    else
                    {
                        CubicCurve2D cubic = shape as CubicCurve2D;
                        if (cubic != null)
                        {
                            outlinedShapes.Add(CubicSpline.GetOutline((CubicCurve2D)cubic, dist));
                            backsideOutlineShapes.Add(CubicSpline.GetOutline((CubicCurve2D)cubic, -dist));
                        }
                        else
                        {
                            throw new System.NotImplementedException();
                        }
                    }
                }
            }
            return outlinedShapes;
        }

        /// <summary>
        /// Cleans the piece list in place. A line shorter than 1 (squared length below 1) is
        /// removed and its end point is given to the previous piece, and the index steps back to
        /// recheck the piece that moved into its slot. A quadratic curve whose control point lies
        /// within 0.1 of its chord is replaced by that chord as a line.
        /// </summary>
        private static void FilterShapes(IList<Shape> shapes)
        {
            for (int i = 0; i < shapes.Count; i++)
            {
                Line2D line = shapes[i] as Line2D;
                if (line != null)
                {
                    if (line.GetP1().DistanceSqr(line.GetP2()) < 1)
                    {
                        Point2D point = line.GetP2();
                        shapes.RemoveAt(i);

                        // A short first line is dropped without passing on its end point. The
                        // previous piece is cast to ShapePart here.
                        if (i > 0)
                        {
                            ((ShapePart)shapes[i - 1]).SetP2(point);
                        }

                        i--;
                        continue;
                    }
                }

                QuadCurve2D quad = shapes[i] as QuadCurve2D;
                if (quad != null)
                {
                    Line2D tmpLine = new Line2D(quad.GetP1(), quad.GetP2());
                    if (RingTools.IsPointBelongToLine(tmpLine, quad.GetCtrlPt(), 0.1))
                    {
                        shapes[i] = tmpLine;
                    }
                }
            }
        }


        /// <summary>
        /// Unites the end and start join areas into addArea. Both outputs stay null when there is
        /// no snap area or no parts; otherwise addArea is an area, which is empty when neither join
        /// exists.
        /// </summary>
        private void GetJoinCornersArea(OutlineBorder border, out Area addArea, out Area subtractArea)
        {
            addArea = null;
            subtractArea = null;
            
            if (SnapArea == null)
                return;
            if (border.Count == 0)
                return;

            Area endJoinArea = GetEndPartJoinArea(border);
            Area startJoinArea = GetStartPartJoinArea(border);

            addArea = new Area();
            if (endJoinArea != null)
                addArea.Add(endJoinArea);
            if (startJoinArea != null)
                addArea.Add(startJoinArea);
        }


        /// <summary>
        /// Probes past the start of the first part. It builds the parallelogram pt1, pt1+1000·v,
        /// line.P2+1000·v, line.P2, where v is the unit direction of the adjoining line. If that
        /// strip lies fully inside the snap area, nothing is returned. Otherwise the piece of its
        /// overlap with the snap area that contains pt1 is returned, or the whole overlap if no
        /// piece does. Results wider or taller than 1.5·|OutlineValue|, or with area above 30000,
        /// are rejected.
        /// </summary>
        private Area GetStartPartJoinArea(OutlineBorder border)
        {
            OutlineBorderPart part = border.First.Value;
            StreightLine2D line = part.GetAdjoiningLineAtBeginning();

            Point2D pt1 = part.GetStartPointOriginal();

            if (this.OutlineDirection == OutlineDirection.Center)
            {
                Vector2D v1 = line.P2 - pt1;
                // For a center outline, pt1 becomes the reflection of line.P2 through pt1, so the
                // strip spans both sides: pt1 (0,0) with line.P2 (0,5) becomes (0,-5).
                pt1 = pt1 - v1;
            }

            Vector2D v = line.P2 - line.P1;
            v.Normalize();

            Vector2D v2 = line.P2 - pt1;
            Point2D pt2 = pt1 + v * 1000;
            Point2D pt3 = pt2 + v2;

            GeneralPath gp = new GeneralPath();
            gp.MoveTo(pt1);
            gp.LineTo(pt2);
            gp.LineTo(pt3);
            gp.LineTo(line.P2);
            gp.ClosePath();

            Area a = new Area(gp);

            a.Subtract(SnapArea);

            if (a.CalculateArea() == 0)
                return null;

            var shape = new Area(gp);
            shape.Intersect(SnapArea);

            foreach (var part2 in AreaSplitter.Process(shape))
            {
                if (part2.ApproximateContains(pt1))
                {
                    shape = part2;
                    break;
                }
            }
            var r = (shape).GetBounds();
            // For value 10, pieces whose bounds exceed 15 in width or height are rejected.
            double xfd = Math.Abs(OutlineValue) * 1.5;
            if (r.Width > xfd || r.Height > xfd)
                return null;

            if (shape.CalculateArea() > 30000)
                shape = null;
            return  shape;
        }

        /// <summary>
        /// Same probe as GetStartPartJoinArea, built from the last part's end line and original end
        /// point.
        /// </summary>
        private Area GetEndPartJoinArea(OutlineBorder border)
        {
            OutlineBorderPart part = border.Last.Value;
            StreightLine2D line = part.GetAdjoiningLineAtEnd();

            Point2D pt1 = part.GetEndPointOriginal();

            if (this.OutlineDirection == OutlineDirection.Center)
            {
                Vector2D v1 = line.P2 - pt1;
                pt1 = pt1 - v1;
            }

            Vector2D v = line.P2 - line.P1;
            v.Normalize();

            Vector2D v2 = line.P2 - pt1;
            Point2D pt2 = pt1 + v * 1000;
            Point2D pt3 = pt2 + v2;

            GeneralPath gp = new GeneralPath();
            gp.MoveTo(pt1);
            gp.LineTo(pt2);
            gp.LineTo(pt3);
            gp.LineTo(line.P2);
            gp.ClosePath();

            var a = new Area(gp);
            a.Subtract(SnapArea);

            if (a.CalculateArea() == 0)
                return null;

            var shape = new Area(gp);
            shape.Intersect(SnapArea);


            foreach(var part2 in AreaSplitter.Process(shape))
            {
                if(part2.ApproximateContains(pt1))
                {
                    shape = part2;
                    break;
                }
            }

            var r = shape.GetBounds();
            double xfd = Math.Abs(OutlineValue) * 1.5;
            if (r.Width > xfd || r.Height > xfd)
                return null;
            if (shape.CalculateArea() > 30000)
                shape = null;
            return  shape;
        }
    }
}
