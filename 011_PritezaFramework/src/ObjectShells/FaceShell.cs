/*
 * Wraps a ConstructionFace for the change framework and supplies static helpers that pick a
 * central point on a face. The framework overrides do almost nothing: Update is empty, the
 * similar-object queries return null and no edges depend on a face. GetCenterPoint builds the
 * face's usable area, adding roof delimiter dormers on bevelled walls and cutting away areas taken
 * by connections. It then passes that area to GetCenterRegionPoint, which scans a band for the
 * outline crossings nearest the start point and returns their midpoint.
 */
using System;
using System.Collections.Generic;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;

using Priteza.Framework.ModuleCommunications;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;


namespace Priteza.Framework.ObjectShells;

public class FaceShell : ObjectShell
{
    private ConstructionFace _face;

    public ConstructionFace Face => _face;

    public override Priteza.Datamodel.Document.Document? Document => Face.Document;

    public FaceShell(ConstructionFace face)
    {
        if (face == null)
        {
            throw new ArgumentNullException("face");
        }
        _face = face;
    }

    public override void Update(ChangeAspect aspect)
    {
    }

    internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
    {
        return null;
    }

    internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
    {
        return null;
    }

    public override int GetUpdatePriority()
    {
        return 3;
    }

    /// <summary>
    /// Faces with no construction are named as temporary; others combine the face index with the
    /// owning construction's name.
    /// </summary>
    public override string GetName()
    {
        if (Face.Construction == null)
        {
            return "_Face (temporary)";
        }
        return "_Face " + Face.Index + " (" + Get.GetObjectName(Face.Construction) + ")";
    }

    public override EdgeCollection GetDependEdges(ChangeAspect aspect)
    {
        return new EdgeCollection();
    }

    public static Point2D GetCenterPoint(ConstructionFace face, RoomElement element, double height, Point2D startLocation)
    {
        double y = startLocation.Y;
        ConstructionFace f = face;
        Area fullArea;
        // The full area is preferred, and dormers are added only in that case; the plain region
        // area is used only when the full area is null.
        if (f.Surface.MainRegion.FullArea != null)
        {
            fullArea = f.Surface.MainRegion.FullArea.Clone();
            WallFace wallFace = f as WallFace;
            if (wallFace != null && wallFace.Wall.RoofBevel.IsAvailable)
            {
                foreach (RoofDormer roofDormer in wallFace.Wall.RoofBevel.RoofDormers)
                {
                    if (roofDormer.Constructor is RoofDelimiterConstructor)
                    {
                        Area area = roofDormer.Shape.Clone();
                        // Dormer shapes are moved into face coordinates: X by the dormer location,
                        // Y by the bevel's mounting height plus the dormer's own. For example,
                        // location X 1200, bevel height 2000 and dormer height 300 shift the shape
                        // by (1200, 2300).
                        area = AffineTransform.GetTranslateInstance(roofDormer.Location.X, wallFace.Wall.RoofBevel.MountingHeight + roofDormer.MountingHeight).CreateTransformedArea(area);
                        fullArea.Add(area);
                    }
                }
            }
        }
        else
        {
            fullArea = f.Surface.MainRegion.Area.Clone();
        }
        // A start point outside the area yields half the bounds width, measured from zero rather
        // than from the left edge, so bounds spanning 1000..3000 give X 1000; Y keeps the start
        // point's value.
        if (!fullArea.ApproximateContains(startLocation))
        {
            return new Point2D(fullArea.GetBounds().Width / 2, y);
        }
        if (face.Surface.MainRegion.Connections.Count == 0)
        {
            return new Point2D(fullArea.GetBounds().CenterX, y);
        }

        // Holds the elements connected to the given element, whose slave regions are not cut away
        // below; stays empty when no element is given.
        List<RoomElement> connectedElements = new List<RoomElement>();
        if (element != null)
        {
            connectedElements = ConnectorUtil.GetConnectedElements(element);
        }
        Area area2 = new Area();
        foreach (Region region in face.Surface.MainRegion.Connections)
        {
            if (element != null)
            {
                if (region is ConnectionRegion connectionRegion)
                {
                    MainRegion opposite = connectionRegion.Opposite.GetMainRegion();
                    // When the element owns the opposite surface, the connection area itself is
                    // not subtracted. Only the projected areas of that region's slaves from
                    // constructions not connected to the element are subtracted, and nothing when
                    // there are no slaves.
                    if (element.ContainsSurface(connectionRegion.Opposite.Surface))
                    {
                        if (opposite.Slaves.Count == 0)
                        {
                            continue;
                        }
                        foreach (MainRegion slave in opposite.Slaves)
                        {
                            if (!connectedElements.Contains(slave.Surface.Construction))
                            {
                                Area area3 = face.Surface.Project(slave.FullArea, slave.Surface, true);
                                area2.Add(area3);
                            }
                        }
                        continue;
                    }
                    // If another surface's region has a slave owned by the element, the connection
                    // area is added and the accumulated area is exclusive-ored with that slave's
                    // projection, so overlapping parts drop out of the subtraction.
                    if (opposite.Slaves.Count > 0)
                    {
                        opposite = FindSlaveRegion(element, opposite.Slaves);
                        if (opposite != null)
                        {
                            area2.Add(connectionRegion.Area);
                            area2.ExclusiveOr(face.Surface.Project(opposite.FullArea, opposite.Surface, true));
                            continue;
                        }
                    }
                }
            }
            // Reached for non-connection regions, for connections not handled above, and for every
            // connection when no element is given; the whole region area is subtracted.
            area2.Add(region.Area);
        }
        fullArea.Subtract(area2);
        return GetCenterRegionPoint(face, fullArea, height, startLocation);
    }

    /// <summary>
    /// Returns the first slave whose surface belongs to the element, or null when none does.
    /// </summary>
    private static MainRegion? FindSlaveRegion(RoomElement element, MainRegionCollection slaves)
    {
        foreach (MainRegion slave in slaves)
        {
            if (element.ContainsSurface(slave.Surface))
            {
                return slave;
            }
        }
        return null;
    }

    public static Point2D GetCenterRegionPoint(ConstructionFace face, Area area, double height, Point2D startLocation)
    {
        // Each scan line reaches twice the face length plus 5000 to each side, so a 3000 face
        // gives 11000 and the lines extend past the outline.
        return GetCenterRegionPoint(face.Length * 2.0 + 5000.0, area, height, startLocation, centerX: true);
    }

    public static Point2D GetCenterRegionPoint(double lenght, Area area, double height, Point2D startLocation, bool centerX)
    {
        // With centerX true, rows are horizontal and distances are measured along X. With false,
        // the axes swap, but the band still starts at the start point's Y.
        double center = (centerX ? startLocation.X : startLocation.Y);
        double bandStart = startLocation.Y;
        double bandEnd = bandStart + height;
        Line2DCollection outline = ShapeTools.CreateLinesFromShape(area);
        double step = 50.0;
        double margin = 1.0;
        // A margin of 1 trims each band edge. For example, start Y 0 and height 100 give a band
        // from 1 to 99, and with step 50 the rows fall at 1 and 51.
        bandStart += margin;
        bandEnd -= margin;
        double bandHeight = bandEnd - bandStart;
        // A height under 2 makes the band empty or negative, so the loop runs no rows and the
        // start point is returned. The value 10 only sizes the step.
        if (bandHeight < 1.0)
        {
            bandHeight = 10.0;
        }
        // Bands narrower than the step use a quarter of their height as the step; height 40 gives
        // a band of 38 and a step of 9.5.
        if (bandHeight < step)
        {
            step = bandHeight / 4.0;
        }
        // The nearest crossing on each side is kept across all rows, judged only by distance along
        // the scan axis.
        double nearestBeforeDistance = double.MaxValue;
        double nearestAfterDistance = double.MaxValue;
        Point2D nearestBefore = Point2D.NaN;
        Point2D nearestAfter = Point2D.NaN;
        for (double row = bandStart; row <= bandEnd; row += step)
        {
            Point2D rowStart = new Point2D(centerX ? (center - lenght) : row, centerX ? row : (center - lenght));
            Point2D rowEnd = new Point2D(centerX ? (center + lenght) : row, centerX ? row : (center + lenght));
            Point2D rowCenter = new Point2D(centerX ? center : row, centerX ? row : center);
            Line2D beforeLine = new Line2D(rowStart, rowCenter);
            Line2D afterLine = new Line2D(rowCenter, rowEnd);
            foreach (Line2D edge in outline)
            {
                if (beforeLine.IntersectsLine(edge))
                {
                    Point2D cross = beforeLine.CalculateCrossPoint(edge);
                    if (!cross.IsNaN())
                    {
                        double distance = Math.Abs(centerX ? (startLocation.X - cross.X) : (startLocation.Y - cross.Y));
                        if (distance < nearestBeforeDistance)
                        {
                            nearestBeforeDistance = distance;
                            nearestBefore = cross;
                        }
                    }
                }
                if (afterLine.IntersectsLine(edge))
                {
                    Point2D cross = afterLine.CalculateCrossPoint(edge);
                    if (!cross.IsNaN())
                    {
                        double distance = Math.Abs(centerX ? (startLocation.X - cross.X) : (startLocation.Y - cross.Y));
                        if (distance < nearestAfterDistance)
                        {
                            nearestAfterDistance = distance;
                            nearestAfter = cross;
                        }
                    }
                }
            }
        }
        // If either side has no crossing, for example because nothing lies left of the start
        // point, the start point is returned unchanged.
        if (nearestBefore.IsNaN() || nearestAfter.IsNaN())
        {
            return startLocation;
        }
        double before = (centerX ? nearestBefore.X : nearestBefore.Y);
        double after = (centerX ? nearestAfter.X : nearestAfter.Y);
        // The result is the midpoint of the two nearest crossings, so 500 and 2500 give 1500. The
        // other coordinate is the margin-trimmed band start, not the start point's Y.
        double middle = before + (after - before) / 2.0;
        if (!centerX)
        {
            return new Point2D(bandStart, middle);
        }
        return new Point2D(middle, bandStart);
    }
}
