/*
 * Builds the snapping contour and the automatic dimensions for a tile reuse layout, which is a
 * tile region plus the offcut shapes taken from it. GetContour reads the first entry of the
 * WorktopTileCalculator singleton, while BuildAutoDimensions reads the TileReuseData on the
 * associated mode and turns everything a quarter turn when the tile is narrower than it is tall.
 * Offcut bounds are grouped by their lower and left coordinates into chain dimensions stacked
 * along the tile edges. CreateGeometryDimension adds edge and radius dimensions for clearly
 * non-rectangular shapes, and AddRadiusDimension turns runs of cubic curves into arc dimensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using System.Windows.Forms;
using static Priteza.Datamodel.DraftElements.Dimensions.Dimension;
using Priteza.Framework.WorktopTileReuseCalculator;
using Priteza.Framework.UI.Tools.Snaping;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    /// <summary>Třída pro kótování odřezků z dlaždicové opory</summary>
    public class TileReuseShell : AssociatedModeShell
    {
        public TileReuseShell(AssociatedMode associatedMode) : base(associatedMode) 
        { 
        }

        /// <summary>
        /// Získá aktuální Contour
        /// </summary>
        public override Priteza.Framework.UI.Tools.Snaping.Contour GetContour(bool dinamicGrid)
        {
            // Only the first TileReuseData entry is used: the loop returns on its first pass and
            // reads only element 0 of that entry's list. An empty dictionary yields an empty
            // Contour.
            WorktopTileCalculator rtc = WorktopTileCalculator.Instance;

            foreach (var data in rtc.TileReuseData)
            {
                Point2DCollection points = new Point2DCollection();
                TileReuseDataHorizontal d = data.Value[0];
                // The contour area starts from the tile region and each offcut shape is added to
                // it. Meanwhile, points collects the shape points of the region and of every
                // offcut.
                Area area = new Area(d.TileRegion.Area);
                points.AddRange(ShapeTools.CreatePointsFromShape(d.TileRegion.Area, true));

                foreach (TileOffcut offcut in d.Offcuts)
                {
                    area.Add(offcut.Shape);
                    points.AddRange(Priteza.Geom2D.Shapes.Tools.ShapeTools.CreatePointsFromShape(offcut.Shape, true));
                }


                return new Priteza.Framework.UI.Tools.Snaping.Contour(
                    area,
                    ShapeTools.CreateLinesFromShape(area, null, double.NaN),
                    points);
            }

            return new Priteza.Framework.UI.Tools.Snaping.Contour();
        }

        /// <summary>Vytvoří automatický rozmě vekolem plochy odřezků</summary>
        public override DimensionCollection BuildAutoDimensions()
        {
            // Tolerance for treating two coordinates as equal when grouping, removing duplicates
            // and placing knots here. CreateGeometryDimension uses its own margin of 3.
            double DimensionMargin = 0.3;
            DimensionCollection dimensions = new DimensionCollection();


            // Without TileReuseData on the associated mode, an empty collection is returned.
            TileReuseData trds = this.AssociatedMode?.Object as TileReuseData;

            if (trds == null)
            {
                return dimensions;
            }

            // Pomocná proměnná pro snadnější rozhodování, zda bude potřeba ofsetovat tvary. Pokud je dlaždice rotována o 90 stupňů, (šířka < výška), je potřeba provézt offset
            bool needOffset = trds.TileWidth < trds.TileHeight;

            AffineTransform offsetTransform = null;
            if (needOffset)
            {
                // A rotation by -π/2 combined with a translation by TileWidth along Y. The region
                // and the offcuts are then measured in this turned frame, where the horizontal
                // extent is taken as TileHeight (see verticalDimensionSize below).
                offsetTransform = AffineTransform.GetRotateInstance(-Math.PI / 2);
                offsetTransform.PreConcatenate(AffineTransform.GetTranslateInstance(0, trds.TileWidth));
            }


            List<List<double>> X = new List<List<double>>(); // rozmezí osy Y, na kterém budeme závislé X souřadnice hledat
            List<List<double>> Y = new List<List<double>>(); // rozmezí osy X, na kterém budeme závislé Y souřadnice hledat

            // Each entry is a baseline coordinate with a list of spans. hDimensions groups
            // horizontal spans (MinX, MaxX) by MinY, and vDimensions groups vertical spans (MinY,
            // MaxY) by MinX.
            List<(double, List<(double, double)>)> hDimensions = [];
            List<(double, List<(double, double)>)> vDimensions = [];
            Area area = trds.TileRegion.Area;
            if (offsetTransform != null)
            {
                area = new Area(offsetTransform.CreateTransformedShape(area));
            }
            Priteza.Geom2D.Shapes.Rectangle2D regionBounds = area.GetBounds();

            // The region's full bounds seed the first group of each list, so offcuts whose lower
            // or left edge lies on the region edge join those groups.
            hDimensions.Add((regionBounds.MinY, [(regionBounds.MinX, regionBounds.MaxX)]));
            vDimensions.Add((regionBounds.MinX, [(regionBounds.MinY, regionBounds.MaxY)]));

            // Edge and radius dimensions for the region shape itself, added before the offcuts are
            // processed.
            CreateGeometryDimension(area, regionBounds, dimensions);

            foreach (TileOffcut offcut in trds.Offcuts)
            {
                Shape shape = offcut.Shape;
                // In the turned frame, the bounds are recomputed from the transformed shape so
                // that both the shape and the span coordinates are in the same frame.
                Priteza.Geom2D.Shapes.Rectangle2D offcutBounds = offcut.Bounds;

                if (offsetTransform != null)
                {
                    shape = offsetTransform.CreateTransformedShape(shape);
                    offcutBounds = shape.GetBounds();
                }

                CreateGeometryDimension(new Area(shape), offcutBounds, dimensions);

                bool newHAGroup = true;

                // Joins the first group whose MinY is within 0.3 of the offcut's MinY. The tuple
                // is a value, but Item2 is a List reference, so Add updates the stored group.
                // Example: with groups at 0 and 120, an offcut with MinY 120.2 adds its span to
                // the 120 group.
                foreach (var dim in hDimensions)
                {
                    if (Math.Abs(dim.Item1 - offcutBounds.MinY) < DimensionMargin)
                    {
                        dim.Item2.Add((offcutBounds.MinX, offcutBounds.MaxX));
                        newHAGroup = false;
                        break;
                    }
                }
                if (newHAGroup)
                {
                    hDimensions.Add((offcutBounds.MinY, [(offcutBounds.MinX, offcutBounds.MaxX)]));
                }

                bool newVAGroup = true;

                // Same grouping for vertical spans, keyed by MinX.
                foreach (var dim in vDimensions)
                {
                    if (Math.Abs(dim.Item1 - offcutBounds.MinX) < DimensionMargin)
                    {
                        dim.Item2.Add((offcutBounds.MinY, offcutBounds.MaxY));
                        newVAGroup = false;
                        break;
                    }
                }
                if (newVAGroup)
                {
                    vDimensions.Add((offcutBounds.MinX, [(offcutBounds.MinY, offcutBounds.MaxY)]));
                }
            }

            // Sorting the groups by baseline, and each group's spans by start, puts the k-th spans
            // of any two groups in matching order for the duplicate test below.
            hDimensions.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            vDimensions.Sort((a, b) => a.Item1.CompareTo(b.Item1));

            foreach (var hDim in hDimensions)
            {
                hDim.Item2.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            }

            foreach (var vDim in vDimensions)
            {
                vDim.Item2.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            }

            // Removes a horizontal group when an earlier group has the same number of spans and
            // every span start and end differ by at most 0.3. Iterating i downward keeps
            // RemoveAt(i) from shifting groups not yet checked. Example: [(0,50),(50,100)] at Y 0
            // and [(0,50.1),(50,100)] at Y 40 leave only the Y 0 group.
            for (int i = hDimensions.Count - 1; i > 0; i--)
            {
                for (int j = i - 1; j >= 0; j--)
                {
                    if (hDimensions[i].Item2.Count == hDimensions[j].Item2.Count)
                    {
                        bool match = true;
                        for (int k = 0; k < hDimensions[i].Item2.Count; k++)
                        {
                            if (Math.Abs(hDimensions[i].Item2[k].Item1 - hDimensions[j].Item2[k].Item1) > DimensionMargin ||
                                Math.Abs(hDimensions[i].Item2[k].Item2 - hDimensions[j].Item2[k].Item2) > DimensionMargin)
                            {
                                match = false;
                                break;
                            }
                        }
                        if (match)
                        {
                            hDimensions.RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            // Same duplicate removal for vertical groups.
            for (int i = vDimensions.Count - 1; i > 0; i--)
            {
                for (int j = i - 1; j >= 0; j--)
                {
                    if (vDimensions[i].Item2.Count == vDimensions[j].Item2.Count)
                    {
                        bool match = true;
                        for (int k = 0; k < vDimensions[i].Item2.Count; k++)
                        {
                            if (Math.Abs(vDimensions[i].Item2[k].Item1 - vDimensions[j].Item2[k].Item1) > DimensionMargin ||
                                Math.Abs(vDimensions[i].Item2[k].Item2 - vDimensions[j].Item2[k].Item2) > DimensionMargin)
                            {
                                match = false;
                                break;
                            }
                        }
                        if (match)
                        {
                            vDimensions.RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            // verticalDimensionSize is used as the horizontal length of the tile and
            // varticalDimensionMain as the vertical one, swapped when the frame is turned.
            double verticalDimensionSize = needOffset ? trds.TileHeight : trds.TileWidth;
            double varticalDimensionMain = needOffset ? trds.TileWidth : trds.TileHeight;
            // hLenHalf is half the count, rounded up. Example: 5 groups give hLenHalf 3, so groups
            // 0 to 2 sit on y = 0 with shifts 50, 100 and 150, and groups 3 and 4 sit on the top
            // edge with shifts -50 and -100.
            int hLenHalf = hDimensions.Count / 2 + (hDimensions.Count % 2);
            for (int i = 0; i < hDimensions.Count; i++)
            {
                var hDim = hDimensions[i];
                double yPoint = i < hLenHalf ? 0 : varticalDimensionMain;
                ChainDimension hD = new ChainDimension(this.AssociatedMode, new Point2D(0, yPoint), new Point2D(verticalDimensionSize, yPoint));
                hD.Shift = (i < hLenHalf ? i + 1 : -(i + 1 - hLenHalf)) * 50;
                foreach (var dim in (hDim.Item2))
                {
                    // Knots within 0.3 of 0 or of the full length are skipped, because the chain's
                    // own end points already lie there. For example, the span (0, 60) on a
                    // 120-wide tile adds only a knot at 60.
                    if (dim.Item1 > DimensionMargin)
                    {
                        hD.AddKnot(new Point2D(dim.Item1, yPoint ));
                    }
                    if (Math.Abs(verticalDimensionSize - dim.Item2) > DimensionMargin)
                    {
                        hD.AddKnot(new Point2D( dim.Item2, yPoint ));
                    }
                }
                dimensions.Add(hD);
            }

            // Vertical chains split the same way: the first half on x = 0 with shifts -50, -100
            // and so on, the rest on the right edge with shifts 50, 100 and so on.
            int vLenHalf = vDimensions.Count / 2 + (vDimensions.Count % 2);
            for (int i = 0; i < vDimensions.Count; i++)
            {
                var xPoint = i < vLenHalf ? 0 : verticalDimensionSize;
                var vDim = vDimensions[i];
                ChainDimension vD = new ChainDimension(this.AssociatedMode, new Point2D(xPoint, 0), new Point2D(xPoint , varticalDimensionMain));
                vD.Shift = (i < vLenHalf ? -(i + 1) : i + 1 - vLenHalf) * 50;

                foreach (var dim in (vDim.Item2))
                {
                    if (dim.Item1 > DimensionMargin)
                    {
                        vD.AddKnot(new Point2D( xPoint, dim.Item1));
                    }
                    if (Math.Abs(varticalDimensionMain - dim.Item2) > DimensionMargin)
                    {
                        vD.AddKnot(new Point2D(xPoint, dim.Item2));
                    }
                }
                dimensions.Add(vD);
            }

            return dimensions;
        }

        /// <summary>
        /// Works only when the bounding box exceeds the real area by at least 5000. For example,
        /// 100 by 100 bounds with area 9000 differ by 1000 and add nothing, while area 4000 differs
        /// by 6000 and proceeds. The local margin of 3 is the tolerance both for edges touching the
        /// bounds and for duplicate spans.
        /// </summary>
        private void CreateGeometryDimension(Area area, Priteza.Geom2D.Shapes.Rectangle2D bounds, DimensionCollection dimensions)
        {
            double DimensionMargin = 3;
            double realArea = area.CalculateArea();

            if ((bounds.Width * bounds.Height) - realArea >= 5000)
            {
                Line2DCollection lines = new Line2DCollection();
                List<Shape> currentCurve = new List<Shape>();
                // lastCubicCurve tells whether the segment just read was cubic. When it ends up
                // null, the pending currentCurve run is turned into radius dimensions.
                CubicCurve2D lastCubicCurve = null;

                //Rozkreslí oblast do čar a oblouků 
                var pathIteratorArea = area.GetPathIterator(null);
                // startPoint follows the pen position along the path, and currentPoint keeps the
                // subpath's first point from MoveTo for closing.
                Point2D startPoint = Point2D.NaN;
                Point2D currentPoint = Point2D.NaN;
                while (!pathIteratorArea.IsDone())
                {
                    double[] pointData = new double[6];
                    PathIteratorSeg pathType = pathIteratorArea.CurrentSegment(pointData);

                    switch (pathType)
                    {
                        case PathIteratorSeg.MoveTo:
                            startPoint = new Point2D(pointData[0], pointData[1]);
                            currentPoint = startPoint;
                            lastCubicCurve = null;
                            break;
                        case PathIteratorSeg.LineTo:
                            Point2D lineTo = new Point2D(pointData[0], pointData[1]);

                            // Line segments of length 1 or less are not kept, but the pen position
                            // still moves to their end.
                            if (startPoint.Distance(lineTo) > 1)
                            {
                                lines.Add(new Line2D(startPoint, lineTo));
                            }

                            startPoint = lineTo;
                            lastCubicCurve = null;
                            break;
                        case PathIteratorSeg.QuadTo:
                            // A quadratic segment is kept only as a straight line from its start
                            // to its end point; its control point is dropped.
                            lines.Add(new Line2D(startPoint, new Point2D(pointData[2], pointData[3])));
                            startPoint = new Point2D(pointData[2], pointData[3]);
                            lastCubicCurve = null;
                            break;
                        case PathIteratorSeg.CubicTo:
                            // Consecutive cubic segments collect in currentCurve as one run for
                            // arc approximation.
                            var cubicCurve = new CubicCurve2D(startPoint.X, startPoint.Y, pointData[0], pointData[1], pointData[2], pointData[3], pointData[4], pointData[5]);
                            currentCurve.Add(cubicCurve);
                            lastCubicCurve = cubicCurve;
                            startPoint = new Point2D(pointData[4], pointData[5]);
                            break;
                        case PathIteratorSeg.Close:
                            lastCubicCurve = null;
                            // The closing edge back to the subpath start is added only when it is
                            // longer than 1.
                            if (startPoint.Distance(currentPoint) > 1)
                            {
                                lines.Add(startPoint, currentPoint);

                                if (currentCurve.Count>0)
                                {
                                    AddRadiusDimension(dimensions, currentCurve);
                                    currentCurve.Clear();
                                }
                            }
                            break;
                    }

                    // Checked after every segment, so any non-cubic segment ends the current curve
                    // run.
                    if (currentCurve.Count > 0 && lastCubicCurve == null)
                    {
                        AddRadiusDimension(dimensions, currentCurve);
                        currentCurve.Clear();
                    }

                    pathIteratorArea.Next();
                }

                //x direction
                List<(double, double)> hAddedDimensions = new List<(double, double)>();
                List<(double, double)> vAddedDimensions = new List<(double, double)>();
                // Shift used for every edge chain: +50 for horizontal edges and -50 for vertical
                // ones.
                double itemMaxDimension = 50;

                // With more than six edges, edges shorter than 10 are removed. Neighbouring
                // collinear edges are then merged, working backwards, by moving the kept edge's P1
                // to the start of the earlier edge. The leading loop stops at the first edge of
                // length 10 or more, or when only one edge is left.
                if (lines.Count > 6)
                {
                    double labelLinesMaxSize = 10;
                    double lineLenght = lines[0].Length;

                    while (lineLenght < labelLinesMaxSize && lines.Count > 1)
                    {
                        lines.RemoveAt(0);
                        lineLenght = lines[0].Length;
                    }

                    Line2D last = lines[0];
                    for (int i = lines.Count - 1; i >= 0; i--)
                    {
                        if (lines[i].Length < labelLinesMaxSize)
                        {
                            last = null;
                            lines.RemoveAt(i);
                        }
                        else
                        {
                            if (last != null)
                            {
                                // Edges are joined when the kept edge starts within 0.1 of where
                                // this edge ends and the product of their GetVector(true)
                                // directions is within 0.001 of 1.
                                if (last.GetP1().Equals(lines[i].GetP2(), 0.1))
                                {
                                    Vector2D lastVector = last.GetVector(true);
                                    Vector2D currentVector = lines[i].GetVector(true);

                                    if (Math.Abs((lastVector * currentVector) - 1) < 0.001)
                                    {
                                        last.SetP1(lines[i].GetP1());
                                        lines.RemoveAt(i);
                                    }
                                    else
                                    {
                                        last = lines[i];
                                    }
                                }
                                else
                                {
                                    last = lines[i];
                                }
                            }
                            else
                            {
                                last = lines[i];
                            }
                        }
                    }
                }

                // size and oldSize hold the previous line's length for the horizontal and vertical
                // passes. A line is skipped in a direction when it and the line before are both
                // under 50, and lines under 10 only reset both values. Example: the lengths 30,
                // 20, 20 dimension only the 30 line.
                double size = -1, oldSize = -1, minToRemoveLine = 50;
                foreach (var line in lines)
                {
                    double s = line.Length;

                    if (line.Length < 10)
                    {
                        size = s;
                        oldSize = s;
                        continue;
                    }

                    if (size > 0 && size < minToRemoveLine && s < minToRemoveLine)
                    {
                        //Polotovar je malý nepatrný, nezajímá nás
                        size = s;
                    }
                    else
                    {
                        double x1 = Math.Min(line.X1, line.X2);
                        double x2 = Math.Max(line.X1, line.X2);

                        // Requires more than 3 units of X extent and at least one end more than 3
                        // inside the bounds, so an edge covering the full bounds width gets no
                        // dimension here.
                        if ((Math.Abs(x1 - x2) > 3) && ( x1 - DimensionMargin > bounds.MinX || x2 + DimensionMargin < bounds.MaxX))
                        {
                            bool newAdd = true;

                            // Skips a span already dimensioned within 3 at both ends.
                            foreach (var dim in hAddedDimensions)
                            {
                                if (Math.Abs(x1 - dim.Item1) < DimensionMargin && Math.Abs(x2 - dim.Item2) < DimensionMargin)
                                {
                                    newAdd = false;
                                    break;
                                }
                            }

                            if (newAdd )
                            {
                                // Placed at the higher Y of the edge's two ends.
                                double yPointLine = Math.Max(line.Y1, line.Y2);
                                ChainDimension hD = new ChainDimension(this.AssociatedMode, new Point2D(x1, yPointLine), new Point2D(x2, yPointLine));
                                hD.Shift = itemMaxDimension;
                                dimensions.Add(hD);
                                hAddedDimensions.Add((x1, x2));
                            }
                        }

                        size = s;
                    }

                    if (oldSize > 0 && oldSize < minToRemoveLine && s < minToRemoveLine)
                    {
                        oldSize = s;
                    }
                    else
                    {
                        //y direction
                        double y1 = Math.Min(line.Y1, line.Y2);
                        double y2 = Math.Max(line.Y1, line.Y2);

                        // Same rules for vertical spans, placed at the edge's larger X with a
                        // shift of -50.
                        if ((Math.Abs(y1 - y2) > 3) && ( y1 - DimensionMargin > bounds.MinY || y2 + DimensionMargin < bounds.MaxY))
                        {
                            bool newAdd = true;

                            foreach (var interIndex in vAddedDimensions)
                            {
                                if (Math.Abs(y1 - interIndex.Item1) < DimensionMargin && Math.Abs(y2 - interIndex.Item2) < DimensionMargin)
                                {
                                    newAdd = false;
                                    break;
                                }
                            }

                            if (newAdd )
                            {
                                double xPointLine = Math.Max(line.X1, line.X2);
                                ChainDimension vD = new ChainDimension(this.AssociatedMode, new Point2D(xPointLine, y1), new Point2D(xPointLine, y2));
                                vD.Shift = -itemMaxDimension;
                                dimensions.Add(vD);
                                vAddedDimensions.Add((y1, y2));
                            }
                        }

                        oldSize = s;
                    }
                }
            }
        }

        /// <summary>
        /// Approximates the run of cubic curves with arcs and adds a RadiusDimension for each
        /// Arc2D, built from its center, start and end. Other shapes in the result are ignored. For
        /// a negative extent, start and end are swapped, so the dimension gets them in
        /// positive-sweep order.
        /// </summary>
        void AddRadiusDimension(DimensionCollection dimensions, List<Shape> arcs)
        {
            List<Shape> curvesCircles = ShapeTools.ApproximateCubicCurvesWithArcs(arcs);
            if (curvesCircles.Count == 0) return;

            foreach (var curve in curvesCircles)
            {
                Arc2D arc = curve as Arc2D;
                if (arc != null)
                {
                    Point2D center = arc.Center;
                    Point2D start = arc.GetStartPoint();
                    Point2D end = arc.GetEndPoint();
                    if (arc.Extent < 0)
                    {
                        start = end;
                        end = arc.GetStartPoint();
                    }
                    RadiusDimension dim = new RadiusDimension(AssociatedMode, center, start, end);
                    dimensions.Add(dim);
                }
            }
        }

        /// <summary>
        /// Returns false for every object.
        /// </summary>
        public override bool IsInterestinObject(object obj)
        {
            return false;
        }

        /// <summary>
        /// Returns a fixed view name key.
        /// </summary>
        public override string GetViewName()

        {
            return "OUTPUT_TILEREUSE";
        }

        /// <summary>
        /// Always reports 0 as the associated object ID.
        /// </summary>
        public override int GetAssociatedObjectID()
        {
            return 0;
        }
    }
}
