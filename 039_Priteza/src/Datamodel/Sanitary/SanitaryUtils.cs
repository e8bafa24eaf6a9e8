/*
 * Computes 2D outlines for sanitary objects in rooms: the outline of a mural for an object, the
 * hole an undercounter basin cuts through a mural or plate, and a horizontal section through a
 * point. GetMuralArea cuts the object's 3D model with a plane above the floor and takes the convex
 * hull of the cut. It scales and cleans that hull, and when a floor is given it clips the result
 * to the floor and stretches it toward nearby floor edges through ExtendMuralToNearestFaces. That
 * step turns both outlines into line lists and casts four rays from each mural edge to find the
 * closest floor segments. It then groups the hits into runs of consecutive edges and adds one
 * polygon per run. The hole computation cuts the object in the mural's frame and steps the cut
 * deeper until the section shrinks sharply, while several private helpers edit Line2DCollection
 * lists in place and treat them as closed rings.
 */
using MIConvexHull;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections.Generic;
using System.Linq;
using Line2D = Priteza.Geom2D.Shapes.Line2D;
using Point2D = Priteza.Geom2D.Point2D;
using Vector2D = Priteza.Geom2D.Vector2D;

namespace Priteza.Datamodel.Sanitary
{
  /// <summary>
  /// Holds no fields; every member is static and works on its arguments, though several helpers
  /// change the collections and objects passed to them.
  /// </summary>
  public static class SanitaryUtils
  {
    /// <summary>
    /// Uses the sanitary object's laying height if there is one, else the model's GetCutPlane(100).
    /// A result within 1E-05 of zero falls back to 30 below the object height, and any result is
    /// capped at 5 below the object height. Example: Height 200, no laying height, cut plane 0
    /// gives 170; a laying height of 198 is capped to 195.
    /// </summary>
    public static double CalculateMuralHeight(RoomObject ro)
    {
      double layingHeight = ro.SanitaryObject != null ? ro.SanitaryObject.GetLayingHeight() : double.NaN;
      double height = double.IsNaN(layingHeight) ? ro.Object3D.GetCutPlane(100.0) : layingHeight;
      if (Math.Abs(height) < 1E-05)
        height = ro.Height - 30.0;
      double maxHeight = ro.Height - 5.0;
      if (height > maxHeight)
        height = maxHeight;
      return height;
    }

    /// <summary>
    /// Returns the outline of the mural for roomObj. The outline is the convex hull of a horizontal
    /// cut through the object, scaled by muralSize and cleaned. With a containerFloor it is also
    /// clipped to the floor and extended toward floor edges within reach, and any floor join of the
    /// related mural is broken and restored around that work. Without a floor only corner squaring
    /// follows the cleaning.
    /// </summary>
    public static Area GetMuralArea(
      RoomObject roomObj,
      Plane floorPlane,
      double muralSize = 0.0,
      double containerHeight = 0.0,
      bool cutCorners = false,
      double step = 40.0,
      RoomFloor containerFloor = null,
      double maxMuralLengthAddition = 300.0)
    {
      // A zero containerHeight puts the cut 30 below the object's height, e.g. Height 100 gives
      // 70.
      if (Math.Abs(containerHeight - 0.0) < 1E-05)
        containerHeight = roomObj.Height - 30.0;
      // The plane is cloned so the shifts below never move the caller's floor plane; the first cut
      // sits 3 above containerHeight.
      Plane cutPlane = floorPlane.Clone();
      cutPlane.Shift(containerHeight);
      cutPlane.Shift(3.0);
      Segment2DCollection segment2DCollection = roomObj.Object3D.BuildIntersection(cutPlane);
      // If nothing is cut 3 above, the plane is moved back by 4, retrying 1 below containerHeight.
      if (segment2DCollection.Count == 0)
      {
        cutPlane.Shift(-4.0);
        segment2DCollection = roomObj.Object3D.BuildIntersection(cutPlane);
      }
      // Only each segment's start point feeds the hull, one vertex per segment.
      Vertex[] points = new Vertex[segment2DCollection.Count];
      for (int index = 0; index < segment2DCollection.Count; ++index)
      {
        Point2D p1 = segment2DCollection[index].P1;
        points[index] = new Vertex(p1.X, p1.Y);
      }
      // No cut at either height gives an empty area, as does a hull without faces.
      if (points.Length == 0)
        return Area.Empty;
      // For 2D input MIConvexHull returns the hull as edge faces of two vertices each.
      ConvexHull<Vertex, DefaultConvexFace<Vertex>> convexHull = ConvexHull.Create<Vertex>((IList<Vertex>) points, 1E-10);
      if (!convexHull.Faces.Any<DefaultConvexFace<Vertex>>())
        return Area.Empty;
      DefaultConvexFace<Vertex> firstFace = convexHull.Faces.First<DefaultConvexFace<Vertex>>();
      DefaultConvexFace<Vertex> face = convexHull.Faces.First<DefaultConvexFace<Vertex>>();
      Line2DCollection hullLines = new Line2DCollection();
      // Walks around the hull from the first edge through Adjacency[0], adding each edge as a
      // line. The walk stops when EqualFaces finds the first edge again or a face has no
      // neighbours.
      do
      {
        hullLines.Add(face.Vertices[0].Position[0], face.Vertices[0].Position[1], face.Vertices[1].Position[0], face.Vertices[1].Position[1]);
        if (face.Adjacency != null)
        {
          if (face.Adjacency.Length != 0)
          {
            face = face.Adjacency[0];
            continue;
          }
          break;
        }
        break;
      }
      while (!SanitaryUtils.EqualFaces(firstFace, face));
      Area area = new Area((Shape) hullLines.ToGeneralPath(true));
      double scale = muralSize;
      area = ShapeScaler.ScaleShapeProtected(area, scale, true, 3.0);
      // cutCorners raises the tolerance handed to RemoveRepeatingPoints from 1 to 1000.
      double distTolerance = cutCorners ? 1000.0 : 1.0;
      area = AreaTools.RemoveRepeatingPoints(area, distTolerance);
      area = ShapeCleaner.Clean((Shape) area, step, cutCorners, step);
      // Cleaning can leave several disjoint pieces; only the largest is kept.
      if (!area.IsSingular())
        area = SanitaryUtils.GetBiggestSingularArea(area);
      area = AreaTools.RemoveRepeatingPoints(area, distTolerance);
      if (containerFloor != null)
      {
        Area floorArea = (Area) null;
        SanitaryMural mural = (SanitaryMural) null;
        // Finds the first sanitary mural in the floor's room tied to this object. A mural
        // qualifies when the object is its immurement parent or, if it has no such parent, when
        // its group contains the object.
        foreach (SanitaryMural sanitaryMural in containerFloor.Room.Murals.OfType<SanitaryMural>())
        {
          if (sanitaryMural.SanitaryImmurementParent == roomObj || sanitaryMural.SanitaryImmurementParent == null && sanitaryMural.Group != null && sanitaryMural.Group.Children.Contains((AbstractChild) roomObj))
          {
            mural = sanitaryMural;
            break;
          }
        }
        // A joint is handled only for a mural mounted at floor level (below 0.01) whose bottom
        // surface is connectible.
        bool joint = mural != null && mural.GlobalMountingHeight < 0.01 && mural.BottomFace.Surface.ConnectibleSurface;
        List<MainRegion> regionsToJoin = (List<MainRegion>) null;
        Surface masterSurface = (Surface) null;
        // Join state is saved and broken here and restored only after the area is finished.
        // Everything in between, including reading the floor fill region, runs with the mural's
        // bottom surface disconnected.
        if (joint)
        {
          if (mural.BottomFace.Surface.CanJoin)
          {
            // A master keeps its slaves in regionsToJoin and clears them; a slave is taken out of
            // its master's list and the master surface is remembered.
            if (mural.BottomFace.Surface.MainRegion.IsMaster)
            {
              regionsToJoin = new List<MainRegion>();
              foreach (MainRegion slave in (IEnumerable<MainRegion>) mural.BottomFace.Surface.MainRegion.Slaves)
                regionsToJoin.Add(slave);
              mural.BottomFace.Surface.MainRegion.Slaves.Clear();
            }
            else
            {
              masterSurface = mural.BottomFace.Surface.MainRegion.MasterRegion.Surface;
              masterSurface.MainRegion.Slaves.Remove(mural.BottomFace.Surface.MainRegion);
            }
          }
          mural.BottomFace.Surface.CanJoin = false;
          mural.BottomFace.Surface.DisconnectAll(true);
        }
        // Because containerFloor is already known to be non-null here, this condition is always true
        // and the fill-region branch always runs.
        if (roomObj.Connector == null || containerFloor != null ? true : roomObj.Connector.Origin.Z < 1.0)
        {
          // Any missing link in this chain (surface, region, fill region, area) leaves floorArea
          // null, and the whole floor area is used below.
          floorArea = containerFloor.Surface?.MainRegion?.FillRegion?.Area?.Clone();
          if (floorArea != null)
          {
            // With foot space enabled and no joint, the mural's own ground shape counts as floor
            // for the containment check below.
            if (mural != null && mural.EnabledFootSpace && !joint)
              floorArea.Add(mural.GetShapeOnGround());
            Area shapeOnGround = roomObj.GetShapeOnGround();
            double objectArea = shapeOnGround.CalculateArea();
            shapeOnGround.Intersect(floorArea);
            double insideArea = shapeOnGround.CalculateArea();
            // If more than 2% of the object's ground shape lies outside the fill region, the fill
            // region is dropped. Example: object 10000, inside 9700, difference 300 exceeds 200,
            // so the whole floor area is used.
            if (Math.Abs(objectArea - insideArea) > objectArea * 0.02)
              floorArea = (Area) null;
          }
        }
        if (floorArea == null)
          floorArea = containerFloor.Area.Clone();
        // The area is moved by this matrix before clipping and moved back by its inverse
        // afterward, so the returned outline is in the same frame as the hull.
        XYTransformable xyTransformable = new XYTransformable((IConnectable) roomObj, area);
        area.Transform(xyTransformable.Matrix);
        Vector2D vector2D = Vector2D.Zero;
        if (roomObj.Connector != null)
          roomObj.GetMatrix2D().Transform(Vector2D.OrtX);
        // A zero vector is passed, so AdjustRightAngles does no axis snapping here and only
        // squares corners within 1 degree of 90.
        area = SanitaryUtils.AdjustRightAngles(area, new Vector2D());
        // Clipping to the floor and extension happen only for objects with a connector.
        if (roomObj.Connector != null)
        {
          area.Intersect(floorArea);
          // Extension reach is maxMuralLengthAddition less the non-negative mural size, plus 4,
          // never below 0; 300 with muralSize 20 gives 284.
          double distance = maxMuralLengthAddition - Math.Max(muralSize, 0.0);
          if (containerFloor != null)
            area = SanitaryUtils.ExtendMuralToNearestFaces(area, floorArea, Math.Max(distance + 4.0, 0.0));
        }
        area.Transform(xyTransformable.Matrix.Inverse);
        // If CanJoin was false at the start, neither branch runs and CanJoin stays false. In every
        // joint case the bottom surface is reconnected to the floor surface.
        if (joint)
        {
          if (regionsToJoin != null)
          {
            mural.BottomFace.Surface.CanJoin = true;
            mural.BottomFace.Surface.MainRegion.Slaves.AddRange((IEnumerable<MainRegion>) regionsToJoin);
          }
          else if (masterSurface != null)
          {
            mural.BottomFace.Surface.CanJoin = true;
            masterSurface.Join(mural.BottomFace.Surface);
          }
          mural.BottomFace.Surface.Connect((Surface) containerFloor.Surface, false);
        }
      }
      else
      {
        // Without a floor there is no clipping or extension, only corner squaring.
        area = SanitaryUtils.AdjustRightAngles(area, new Vector2D());
      }
      return area;
    }

    /// <summary>
    /// Rebuilds the path segment by segment and holds back each line's end point until the next
    /// segment is seen, so that corner can still be moved. Curves and Close write out the held
    /// point first. With a non-zero ortX, a line end within 40 of the axis through its start (ortX
    /// or its normal) is snapped onto the nearer axis. Otherwise a corner within 1 degree of 90 is
    /// replaced by the projection of the next point onto the previous line. Example: (0,0),
    /// (100,0), (100.5,50) emits (100.5,0) as the corner.
    /// </summary>
    private static Area AdjustRightAngles(Area area, Vector2D ortX = default (Vector2D))
    {
      GeneralPath generalPath = new GeneralPath(PathIteratorWindRule.EvenOdd);
      bool hasOrtX = !ortX.IsZero();
      Vector2D ortY = hasOrtX ? ortX.Normal() : Vector2D.NaN;
      double snapDistance = 40.0;
      Line2D lastLine = (Line2D) null;
      PathIterator pathIterator = area.GetPathIterator((AffineTransform) null);
      PathIteratorSeg previousSeg = PathIteratorSeg.MoveTo;
      double[] coords = new double[6];
      double lastX = double.NaN;
      double lastY = double.NaN;
      while (!pathIterator.IsDone())
      {
        PathIteratorSeg currentSegment = pathIterator.CurrentSegment(coords);
        switch (currentSegment)
        {
          case PathIteratorSeg.MoveTo:
            lastX = coords[0];
            lastY = coords[1];
            generalPath.MoveTo(lastX, lastY);
            break;
          case PathIteratorSeg.LineTo:
            // The first line of a subpath only records lastLine; its end is written when the
            // following segment arrives.
            if (previousSeg == PathIteratorSeg.MoveTo)
            {
              Point2D p2 = new Point2D(coords[0], coords[1]);
              if (hasOrtX)
              {
                Point2D p1 = new Point2D(lastX, lastY);
                Point2D projection1 = new Line2D(p1, ortX).GetProjection(p2);
                double distX = p2.Distance(projection1);
                Point2D projection2 = new Line2D(p1, ortY).GetProjection(p2);
                double distY = p2.Distance(projection2);
                if (distX < snapDistance && distX <= distY)
                  p2 = projection1;
                else if (distY < snapDistance)
                  p2 = projection2;
              }
              lastLine = new Line2D(new Point2D(lastX, lastY), new Point2D(p2.X, p2.Y));
            }
            else if (previousSeg == PathIteratorSeg.LineTo)
            {
              Point2D p1 = lastLine.GetP1();
              Point2D p2 = lastLine.GetP2();
              Point2D p5 = new Point2D(coords[0], coords[1]);
              Point2D snapped = Point2D.NaN;
              if (hasOrtX)
              {
                Point2D projection1 = new Line2D(p2, ortX).GetProjection(p5);
                double distX = p5.Distance(projection1);
                Point2D projection2 = new Line2D(p2, ortY).GetProjection(p5);
                double distY = p5.Distance(projection2);
                if (distX < snapDistance && distX <= distY)
                  snapped = projection1;
                else if (distY < snapDistance)
                  snapped = projection2;
              }
              if (!snapped.IsNaN())
              {
                // When snapped, the held corner is written unchanged and the current end point is
                // moved instead; lastLine runs from the unsnapped last point to the snapped one.
                generalPath.LineTo(p2);
                coords[0] = snapped.X;
                coords[1] = snapped.Y;
                lastLine = new Line2D(new Point2D(lastX, lastY), new Point2D(coords[0], coords[1]));
              }
              else if (Math.Abs(new Segment2D(p1, p2).GetAngle(new Segment2D(p2, p5)) - 90.0) < 1.0)
              {
                // The adjusted corner becomes the start of lastLine, so the next corner test uses
                // it.
                Point2D projection = new Line2D(p1, p2).GetProjection(p5);
                generalPath.LineTo(projection.X, projection.Y);
                lastLine = new Line2D(new Point2D(projection.X, projection.Y), new Point2D(coords[0], coords[1]));
              }
              else
              {
                generalPath.LineTo(p2);
                lastLine = new Line2D(new Point2D(lastX, lastY), new Point2D(coords[0], coords[1]));
              }
            }
            else
              lastLine = new Line2D(new Point2D(lastX, lastY), new Point2D(coords[0], coords[1]));
            lastX = coords[0];
            lastY = coords[1];
            break;
          case PathIteratorSeg.QuadTo:
            // The held line end is written before the curve so it is not lost; the same holds for
            // Close below.
            if (lastLine != null)
              generalPath.LineTo(lastX, lastY);
            generalPath.QuadTo(coords[0], coords[1], coords[2], coords[3]);
            lastX = coords[2];
            lastY = coords[3];
            lastLine = (Line2D) null;
            break;
          case PathIteratorSeg.CubicTo:
            if (lastLine != null)
              generalPath.LineTo(lastX, lastY);
            generalPath.CurveTo(coords[0], coords[1], coords[2], coords[3], coords[4], coords[5]);
            lastX = coords[4];
            lastY = coords[5];
            lastLine = (Line2D) null;
            break;
          case PathIteratorSeg.Close:
            if (lastLine != null)
              generalPath.LineTo(lastX, lastY);
            generalPath.ClosePath();
            break;
          default:
            // Any other segment kind throws.
            throw new NotImplementedException();
        }
        previousSeg = currentSegment;
        pathIterator.Next();
      }
      return new Area((Shape) generalPath);
    }

    /// <summary>
    /// Two hull edges are equal when their endpoints match in either order, with squared distance
    /// below 1E-05 (distance below about 0.0032).
    /// </summary>
    private static bool EqualFaces(DefaultConvexFace<Vertex> v1, DefaultConvexFace<Vertex> v2)
    {
      Point2D start1 = new Point2D(v1.Vertices[0].Position[0], v1.Vertices[0].Position[1]);
      Point2D end1 = new Point2D(v1.Vertices[1].Position[0], v1.Vertices[1].Position[1]);
      Point2D start2 = new Point2D(v2.Vertices[0].Position[0], v2.Vertices[0].Position[1]);
      Point2D end2 = new Point2D(v2.Vertices[1].Position[0], v2.Vertices[1].Position[1]);
      double tolerance = 1E-05;
      return start1.DistanceSqr(start2) < tolerance && end1.DistanceSqr(end2) < tolerance || start1.DistanceSqr(end2) < tolerance && end1.DistanceSqr(start2) < tolerance;
    }

    /// <summary>
    /// Splits the area into disjoint pieces and returns the one with the largest CalculateArea,
    /// keeping the first on ties. If GetSplitCopy yields no pieces, the result is null.
    /// </summary>
    private static Area GetBiggestSingularArea(Area area)
    {
      Area[] splitCopy = area.GetSplitCopy();
      double maxArea = double.MinValue;
      Area biggest = (Area) null;
      foreach (Area part in splitCopy)
      {
        double size = part.CalculateArea();
        if (size > maxArea)
        {
          maxArea = size;
          biggest = part;
        }
      }
      return biggest;
    }

    /// <summary>
    /// Cuts the object near the mural's bottom and returns the section as an outline in the mural's
    /// frame. Null arguments throw. The model is cloned before it is transformed, so the object's
    /// own model is left unchanged.
    /// </summary>
    public static Area CalculateUdercounterBasinHoleArea(RoomObject roomObject, Mural mural)
    {
      if (roomObject == null)
        throw new ArgumentNullException(nameof (roomObject));
      if (mural == null)
        throw new ArgumentNullException(nameof (mural));
      Object3D obj3d = roomObject.Object3D.Clone();
      mural.InvalidateLocation();
      // Combines the mural's inverse global matrix with the object's global matrix so the clone is
      // expressed relative to the mural.
      Matrix4D mat = mural.GlobalMatrix.Inverse * roomObject.GlobalMatrix;
      obj3d.CompileTransform((ITransform3D) mat);
      // A NaturalPlate picks its faces through IndexBottomFace and IndexTopFace; other murals use
      // BottomFace and TopFace.
      NaturalPlate naturalPlate = mural as NaturalPlate;
      PlaneSurface bottomSurface = (PlaneSurface) (naturalPlate != null ? naturalPlate.Faces[naturalPlate.IndexBottomFace] : mural.BottomFace).Surface;
      // shift is the gap from the object's top to the mural's bottom. Mural at 80, object at 0
      // with height 90: shift -10, and the mural top 84 is not below 10, so it stays. Mural at 2
      // with height 3, object at 0 with height 10: shift -8, top 5 is below 8, so shift becomes 0.
      double shift = mural.GlobalMountingHeight - (roomObject.GlobalMountingHeight + roomObject.Height);
      if (shift < 0.0 && mural.GlobalMountingHeight + mural.Height < -shift)
        shift = 0.0;
      ConstructionFace topFace = naturalPlate != null ? naturalPlate.Faces[naturalPlate.IndexTopFace] : mural.TopFace;
      Plane cutPlane;
      // For a plate the cut starts at its bottom surface; otherwise it starts at the top face
      // plane moved by -mural.Height.
      if (naturalPlate != null)
      {
        cutPlane = bottomSurface.Plane.Clone();
      }
      else
      {
        cutPlane = ((PlaneSurface) topFace.Surface).Plane.Clone();
        cutPlane.Shift(-mural.Height);
      }
      // CalculateIntersection shifts cutPlane in place.
      Area section = SanitaryUtils.CalculateIntersection(cutPlane, obj3d, shift, roomObject.Height);
      section = RingTools.RemoveRepeatingPoints(section);
      Area outline = section;
      if (naturalPlate != null)
      {
        // For a plate the section is projected with the bottom surface as projector and then
        // mirrored in Y by a (1, -1) scale.
        outline = topFace.Surface.Project(section, (IProjector) bottomSurface, true);
        outline = AffineTransform.GetScaleInstance(1.0, -1.0).CreateTransformedArea(outline);
      }
      outline = AreaTools.RemoveSmallSegments(outline, 5.0);
      return outline;
    }

    /// <summary>
    /// Cuts the object at shift+3 and at shift+offset, moving the passed plane itself and a clone
    /// for the deeper cut. If the near cut is not notably larger than the deep one, it is returned.
    /// Otherwise the plane steps 5 at a time until the area drops as the loop requires, moves 3
    /// more, and that cut is returned.
    /// </summary>
    private static Area CalculateIntersection(
      Plane plane,
      Object3D transformedObj3d,
      double shift,
      double objectHeight)
    {
      Plane plane1 = plane.Clone();
      // sgn flips with the Z direction of the plane normal, so the same distance moves the plane
      // the same way in Z for either normal orientation.
      double sgn = (double) Math.Sign(-Vector3D.OrtZ * plane.Normal);
      plane.Shift(sgn * (shift + 3.0));
      // offset is a quarter of the object height capped at 50: height 120 gives 30, height 400
      // gives 50.
      double offset = Math.Min(50.0, objectHeight / 4.0);
      plane1.Shift(sgn * (shift + offset));
      Area intersection1 = SanitaryUtils.GetIntersection(plane, transformedObj3d);
      Area intersection2 = SanitaryUtils.GetIntersection(plane1, transformedObj3d);
      Rectangle2D bounds1 = intersection1.GetBounds();
      Rectangle2D bounds2 = intersection2.GetBounds();
      // With offset 30 the near cut wins when it is less than 40 wider and less than 40 taller
      // than the deep cut; widths 100 and 75 differ by 25, so that pair passes on width.
      if (bounds1.Width - bounds2.Width < offset + 10.0 && bounds1.Height - bounds2.Height < offset + 10.0)
        return intersection1;
      double area1 = intersection1.CalculateArea();
      double area2 = intersection2.CalculateArea();
      bool done = false;
      // This loop ends once a cut's area shrinks by more than 2000 relative to the previous cut or
      // the cut comes out empty, so it relies on the object narrowing with depth. A non-zero area
      // that keeps growing or holds steady never stops it.
      while (!done)
      {
        area2 = area1;
        plane.Shift(sgn * 5);
        intersection1 = SanitaryUtils.GetIntersection(plane, transformedObj3d);
        area1 = intersection1.CalculateArea();
        done = area1 <= area2;
        if (done)
          done = Math.Abs(area1 - area2) > 2000.0 || area1 <= 0.0;
      }
      // A final 3 step past the cut where the area dropped.
      plane.Shift(sgn * 3);
      intersection1 = SanitaryUtils.GetIntersection(plane, transformedObj3d);
      return intersection1;
    }

    /// <summary>
    /// Builds the section's outer rings and returns their union, or one ring's area when there are
    /// several. Zero or one ring returns the union directly, which is empty for zero.
    /// </summary>
    private static Area GetIntersection(Plane plane, Object3D transformedObj3d)
    {
      RingCollection outterRings = RingTools.GetOutterRings(transformedObj3d.BuildIntersection(plane));
      Area union = new Area();
      List<Area> areaList = new List<Area>();
      foreach (Ring ring in outterRings)
      {
        Area ringArea = RingTools.RingToArea(ring);
        union.Add(ringArea);
        areaList.Add(ringArea);
      }
      if (outterRings.Count < 2)
        return union;
      double maxArea = 0.0;
      Area result = union;
      double totalArea = union.CalculateArea();
      foreach (Area part in areaList)
      {
        double partArea = part.CalculateArea();
        // A part is a candidate when its area is 100 or less, or when it differs from the union's
        // total by at least 1. The largest candidate wins, and the union is kept if there is none.
        if (partArea <= 100.0 || Math.Abs(partArea - totalArea) >= 1.0)
        {
          if (partArea > maxArea)
          {
            maxArea = partArea;
            result = part;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Returns the section of the object in world coordinates by the horizontal plane through p;
    /// the model is cloned and the object's own model is left unchanged.
    /// </summary>
    public static Area CalculateHorizontalIntersection(RoomObject roomObject, Point3D p)
    {
      Object3D transformedObj3d = roomObject.Object3D.Clone();
      Matrix4D global = roomObject.GlobalMatrix;
      transformedObj3d.CompileTransform((ITransform3D) global);
      Plane plane = new Plane(p, Vector3D.OrtX, Vector3D.OrtY, true);
      return RingTools.RemoveRepeatingPoints(AreaTools.GetIntersection(plane, transformedObj3d));
    }

    /// <summary>
    /// Grows the mural outline toward floor edges within maxAdjoiningDistance. Each mural edge
    /// casts four rays for the nearest floor segments, and runs of consecutive edges with hits
    /// become groups. Each group adds a polygon through its hit points, along the floor edges
    /// between them, and back through the mural to its bounds centre. A final pass flattens
    /// three-line notches that line up with long floor segments.
    /// </summary>
    private static Area ExtendMuralToNearestFaces(
      Area area,
      Area roomFloorArea,
      double maxAdjoiningDistance)
    {
      // The centre is taken before any change and is the last vertex of each extension polygon.
      Point2D center = area.GetBounds().Center;
      Line2DCollection gp = ShapeTools.CreateLinesFromShape(area, AffineTransform.Empty, 10.0);
      // Collinear edges are merged before the area is rebuilt; lineCollection is the same list as
      // gp, so later edits to it also change gp.
      SanitaryUtils.ConnectLinesOnOneLine(gp);
      area = new Area((Shape) gp.ToGeneralPath(true));
      Line2DCollection lineCollection = gp;
      lineCollection.RemoveZeroLengthLines();
      // With three or more lines the list is merged again and rotated so the longest edge comes
      // first.
      if (lineCollection.Count > 2)
      {
        SanitaryUtils.ConnectLinesOnOneLine(lineCollection);
        SanitaryUtils.StartFromLongestLine(lineCollection);
      }
      SanitaryUtils.ProcessMuralFaces(lineCollection);
      List<List<Segment2D>> floorSegments = SanitaryUtils.ProcessFloorFaces(roomFloorArea.Clone());
      // Floor segments longer than 200 that any ray hits, keyed by their index in the current
      // floor list; the notch pass at the end uses them.
      Dictionary<int, Segment2D> longFloorSegments = new Dictionary<int, Segment2D>();
      foreach (List<Segment2D> segments in floorSegments)
      {
        List<SanitaryUtils.HelperData> nearestData = SanitaryUtils.GetDataForNearestFaces(lineCollection, segments, maxAdjoiningDistance);
        foreach (SanitaryUtils.HelperData helperData in nearestData)
        {
          List<int> indices = new List<int>();
          indices.Add(helperData.CrossLineDirIndex);
          indices.Add(helperData.CrossLineN1Index);
          indices.Add(helperData.CrossLineN2Index);
          indices.Add(helperData.CrossLinePrevIndex);
          foreach (int key in indices)
          {
            if (key > 0 && !longFloorSegments.Keys.Contains<int>(key) && segments[key].Length > 200.0)
              longFloorSegments.Add(key, segments[key]);
          }
        }
        // At least two edges must have hits before anything is built, and a group of exactly one
        // edge adds nothing.
        if (nearestData.Count >= 2)
        {
          List<List<SanitaryUtils.HelperData>> groups = SanitaryUtils.SortFloorData(nearestData, lineCollection);
          for (int i = 0; i < groups.Count; i++)
          {
            List<SanitaryUtils.HelperData> group = groups[i];
            if (group.Count != 1)
            {
              GeneralPath generalPath = new GeneralPath();
              generalPath.MoveTo(group[0].Start);
              // The start point prefers the Prev hit, then N2, Dir and N1; the end point below
              // prefers Dir, then N1, Prev and N2.
              Tuple<int, Point2D> startCross = (Tuple<int, Point2D>) null;
              if (group[0].CrossLinePrevIndex >= 0)
                startCross = new Tuple<int, Point2D>(group[0].CrossLinePrevIndex, group[0].CrossPointPrev);
              else if (group[0].CrossLineN2Index >= 0)
                startCross = new Tuple<int, Point2D>(group[0].CrossLineN2Index, group[0].CrossPointN2);
              else if (group[0].CrossLineDirIndex >= 0)
                startCross = new Tuple<int, Point2D>(group[0].CrossLineDirIndex, group[0].CrossPointDir);
              else if (group[0].CrossLineN1Index >= 0)
                startCross = new Tuple<int, Point2D>(group[0].CrossLineN1Index, group[0].CrossPointN1);
              Tuple<int, Point2D> endCross = (Tuple<int, Point2D>) null;
              SanitaryUtils.HelperData last = group.Last<SanitaryUtils.HelperData>();
              if (last.CrossLineDirIndex >= 0)
                endCross = new Tuple<int, Point2D>(last.CrossLineDirIndex, last.CrossPointDir);
              else if (last.CrossLineN1Index >= 0)
                endCross = new Tuple<int, Point2D>(last.CrossLineN1Index, last.CrossPointN1);
              else if (last.CrossLinePrevIndex >= 0)
                endCross = new Tuple<int, Point2D>(last.CrossLinePrevIndex, last.CrossPointPrev);
              else if (last.CrossLineN2Index >= 0)
                endCross = new Tuple<int, Point2D>(last.CrossLineN2Index, last.CrossPointN2);
              if (startCross != null && endCross != null)
              {
                Dictionary<int, List<Point2D>> crossedLines = new Dictionary<int, List<Point2D>>();
                // For a two-edge group the middle loop below visits no item, so the last edge's N2
                // hit is recorded here.
                if (group.Count == 2 && last.CrossLineN2Index >= 0)
                  crossedLines.Add(last.CrossLineN2Index, new List<Point2D>()
                  {
                    last.CrossPointN2
                  });
                for (int index = 1; index < group.Count - 1; ++index)
                  SanitaryUtils.AddDataWithCrossedLines(group[index], crossedLines);
                generalPath.LineTo(startCross.Item2);
                // The floor is walked only when there are crossings to visit and the run starts
                // and ends on different floor segments; otherwise the path goes straight from the
                // start cross to the end cross.
                if (crossedLines.Count > 0 && startCross.Item1 != endCross.Item1)
                {
                  int startIndex = startCross.Item1;
                  bool backwards = false;
                  // backwards is set when the start floor segment runs against the first mural
                  // edge of the group; the walk then goes to lower indices.
                  Vector2D direction = segments[startIndex].Vector;
                  direction.Normalize();
                  Vector2D vector = lineCollection[group[0].Index].GetVector(true);
                  if (direction * vector < 0.0)
                    backwards = true;
                  // extension starts as the unit direction and is replaced by the longest vector
                  // from the start cross to a crossing on the start segment that points the same
                  // way.
                  Vector2D extension = backwards ? -direction : direction;
                  double maxLength = 0.0;
                  if (crossedLines.ContainsKey(startIndex))
                  {
                    foreach (Point2D point2D in crossedLines[startIndex])
                    {
                      Vector2D v = new Vector2D(startCross.Item2, point2D);
                      if (extension * v > 0.0)
                      {
                        double length = v.Length();
                        if (length >= maxLength)
                        {
                          extension = v;
                          maxLength = length;
                        }
                      }
                    }
                  }
                  double maxDist = maxAdjoiningDistance;
                  bool wasReplaced = false;
                  Point2D segmentEnd = backwards ? segments[startIndex].P1 : segments[startIndex].P2;
                  // If the extended point comes within maxDist of the start segment's far end, the
                  // path runs to that end instead, and wasReplaced records this.
                  if (segmentEnd.Distance(startCross.Item2 + extension) < maxDist)
                  {
                    extension = new Vector2D(startCross.Item2, segmentEnd);
                    wasReplaced = true;
                  }
                  generalPath.LineTo(startCross.Item2 + extension);
                  int prevIndex = startIndex;
                  int current = backwards ? (startIndex != 0 ? startIndex - 1 : segments.Count - 1) : (startIndex != segments.Count - 1 ? startIndex + 1 : 0);
                  while (current != endCross.Item1)
                  {
                    // A floor segment with crossings adds its crossing nearest P1 and its farthest
                    // one. Each is replaced by the segment endpoint when within maxDist of it.
                    if (crossedLines.ContainsKey(current))
                    {
                      List<Point2D> list = crossedLines[current];
                      SanitaryUtils.SortPoints(list, segments[current].P1);
                      Point2D p4 = list[0].Distance(segments[current].P1) < maxDist ? segments[current].P1 : list[0];
                      generalPath.LineTo(p4);
                      Point2D p5 = list[list.Count - 1].Distance(segments[current].P2) < maxDist ? segments[current].P2 : list[list.Count - 1];
                      generalPath.LineTo(p5);
                    }
                    else
                    {
                      // Segments without crossings are added only when shorter than maxDist. A
                      // same-way segment joined end to start adds both ends. Right after the start
                      // segment, the end is added only if it projects inside the extension. Later,
                      // a segment turning against the previous one adds its end.
                      double dot = segments[current].Vector * segments[prevIndex].Vector;
                      if (dot >= 0.0 && segments[prevIndex].P2 == segments[current].P1 && segments[current].Length < maxDist)
                      {
                        generalPath.LineTo(segments[prevIndex].P2);
                        generalPath.LineTo(segments[current].P2);
                      }
                      else if (segments[current].Length < maxDist)
                      {
                        if (prevIndex == startCross.Item1)
                        {
                          Segment2D segment2D = new Segment2D(startCross.Item2, extension);
                          Point2D p2 = segment2D.Project(segments[current].P2);
                          if (!p2.IsNaN() && new Vector2D(segment2D.P1, p2) * new Vector2D(segment2D.P2, p2) <= 0.0)
                          {
                            if (!wasReplaced && segments[prevIndex].P2.Distance(p2) < maxDist)
                              generalPath.LineTo(segments[prevIndex].P2);
                            generalPath.LineTo(segments[current].P2);
                          }
                        }
                        else if (dot <= 0.0)
                          generalPath.LineTo(segments[current].P2);
                      }
                    }
                    prevIndex = current;
                    // The walk steps in the chosen direction and stops only on reaching the end
                    // index. The floor list is treated as a closed ring.
                    current = backwards ? (current != 0 ? current - 1 : segments.Count - 1) : (current != segments.Count - 1 ? current + 1 : 0);
                  }
                  // The end segment adds its own crossings when it has any, in the same way as the
                  // segments walked above.
                  if (current == endCross.Item1 && crossedLines.ContainsKey(current))
                  {
                    List<Point2D> list = crossedLines[current];
                    SanitaryUtils.SortPoints(list, segments[current].P1);
                    Point2D p2 = list[0].Distance(segments[current].P1) < maxDist ? segments[current].P1 : list[0];
                    generalPath.LineTo(p2);
                    Point2D p4 = list[list.Count - 1].Distance(segments[current].P2) < maxDist ? segments[current].P2 : list[list.Count - 1];
                    generalPath.LineTo(p4);
                  }
                }
                // The polygon closes through the end cross, the last group edge's start and the
                // centre.
                generalPath.LineTo(endCross.Item2);
                generalPath.LineTo(lineCollection[group[group.Count - 1].Index].GetP1());
                generalPath.LineTo(center);
                generalPath.ClosePath();
                Area extensionArea = new Area((Shape) generalPath);
                // Extensions with area of 5 or less are ignored.
                if (extensionArea.CalculateArea() > 5.0)
                  area.Add(extensionArea);
              }
            }
          }
        }
      }
      // For the notch pass the grown outline becomes lines again, collinear lines are merged, and
      // lines shorter than 1.1 are removed.
      Line2DCollection floorLines = ShapeTools.CreateLinesFromShape(area, AffineTransform.Empty, 1.0);
      floorLines.RemoveZeroLengthLines();
      SanitaryUtils.ConnectLinesWithSameAndOppositeDirections(floorLines);
      SanitaryUtils.RemoveSmallFloorLines(floorLines, 1.0);
      int count = floorLines.Count;
      if (count > 4)
      {
        for (int index1 = 0; index1 < count - 3; ++index1)
        {
          int index2 = index1 + 3;
          Point2D p1 = floorLines[index1].GetP2();
          Point2D p2 = floorLines[index2].GetP1();
          // When line i and line i+3 run the same way and i's end is within 200 of i+3's start, it
          // checks line i against the long floor segments. If i is parallel or antiparallel to
          // one, i is stretched to i+3's end and the three lines after it are removed. count drops
          // by 3, and the loop bound follows it.
          if (Math.Abs(floorLines[index1].GetVector(true) * floorLines[index2].GetVector(true) - 1.0) < 1.0 / 1000.0 && p1.Distance(p2) < 200.0)
          {
            foreach (KeyValuePair<int, Segment2D> pair in longFloorSegments)
            {
              Vector2D vector = pair.Value.Vector;
              vector.Normalize();
              if (Math.Abs(floorLines[index1].GetVector(true) * vector - 1.0) < 1.0 / 1000.0 || Math.Abs(floorLines[index1].GetVector(true) * vector + 1.0) < 1.0 / 1000.0)
              {
                floorLines[index1].SetP2(floorLines[index2].GetP2());
                floorLines.RemoveRange(index1 + 1, 3);
                count -= 3;
                break;
              }
            }
          }
        }
      }
      area = new Area((Shape) floorLines.ToGeneralPath(true));
      return area;
    }

    /// <summary>
    /// Sorts in place by growing distance from p0; List.Sort is unstable, so equal distances keep
    /// no set order.
    /// </summary>
    private static void SortPoints(List<Point2D> pts, Point2D p0)
    {
      pts.Sort((Comparison<Point2D>) ((x, y) => p0.Distance(x).CompareTo(p0.Distance(y))));
    }

    /// <summary>
    /// Adds each crossing point set on item to the list of its floor segment, creating lists as
    /// needed; several rays hitting one segment add several points.
    /// </summary>
    private static void AddDataWithCrossedLines(
      SanitaryUtils.HelperData item,
      Dictionary<int, List<Point2D>> crossedLines)
    {
      if (item.CrossLineDirIndex >= 0)
      {
        if (crossedLines.ContainsKey(item.CrossLineDirIndex))
          crossedLines[item.CrossLineDirIndex].Add(item.CrossPointDir);
        else
          crossedLines.Add(item.CrossLineDirIndex, new List<Point2D>()
          {
            item.CrossPointDir
          });
      }
      if (item.CrossLineN1Index >= 0)
      {
        if (crossedLines.ContainsKey(item.CrossLineN1Index))
          crossedLines[item.CrossLineN1Index].Add(item.CrossPointN1);
        else
          crossedLines.Add(item.CrossLineN1Index, new List<Point2D>()
          {
            item.CrossPointN1
          });
      }
      if (item.CrossLinePrevIndex >= 0)
      {
        if (crossedLines.ContainsKey(item.CrossLinePrevIndex))
          crossedLines[item.CrossLinePrevIndex].Add(item.CrossPointPrev);
        else
          crossedLines.Add(item.CrossLinePrevIndex, new List<Point2D>()
          {
            item.CrossPointPrev
          });
      }
      if (item.CrossLineN2Index < 0)
        return;
      if (crossedLines.ContainsKey(item.CrossLineN2Index))
        crossedLines[item.CrossLineN2Index].Add(item.CrossPointN2);
      else
        crossedLines.Add(item.CrossLineN2Index, new List<Point2D>()
        {
          item.CrossPointN2
        });
    }

    /// <summary>
    /// Empties data into groups of consecutive edge indices, wrapping around the edge ring. data
    /// arrives in ascending edge order from GetDataForNearestFaces, and the wrap-around step
    /// depends on that order.
    /// </summary>
    private static List<List<SanitaryUtils.HelperData>> SortFloorData(
      List<SanitaryUtils.HelperData> data,
      Line2DCollection lines)
    {
      List<List<SanitaryUtils.HelperData>> groups = new List<List<SanitaryUtils.HelperData>>();
      while (data.Count > 0)
      {
        List<SanitaryUtils.HelperData> group = new List<SanitaryUtils.HelperData>();
        bool allLines = data.Count == lines.Count;
        SanitaryUtils.HelperData first = data[0];
        // One-sided means the entry has only forward hits (Dir or N2) or only backward hits (Prev
        // or N1).
        bool crossesForward = first.CrossLineDirIndex >= 0 || first.CrossLineN2Index >= 0;
        bool crossesBackward = first.CrossLinePrevIndex >= 0 || first.CrossLineN1Index >= 0;
        bool oneSided = crossesForward && !crossesBackward || !crossesForward && crossesBackward;
        int firstIndex = first.Index;
        int nextIndex = firstIndex != lines.Count - 1 ? firstIndex + 1 : 0;
        group.Add(first);
        data.RemoveAt(0);
        while (data.Count > 0 && data[0].Index == nextIndex)
        {
          SanitaryUtils.HelperData next = data[0];
          // A one-sided first entry without all edges hit extends its run freely. Otherwise a
          // one-sided next entry ends the run: it joins the group if the first entry was two-sided
          // and stays out if the first was one-sided.
          if (allLines || !oneSided)
          {
            bool nextForward = next.CrossLineDirIndex >= 0 || next.CrossLineN2Index >= 0;
            bool nextBackward = next.CrossLinePrevIndex >= 0 || next.CrossLineN1Index >= 0;
            if (nextForward && !nextBackward || !nextForward && nextBackward)
            {
              if (oneSided)
                break;
              group.Add(next);
              data.RemoveAt(0);
              break;
            }
          }
          group.Add(next);
          int index = next.Index;
          nextIndex = index != lines.Count - 1 ? index + 1 : 0;
          data.RemoveAt(0);
        }
        // Entries at the end of data whose indices come just before the group's first, cyclically,
        // are put in front. With 6 edges and two-sided entries 0, 1, 4, 5, the group becomes 4, 5,
        // 0, 1.
        if (data.Count > 0)
        {
          int prevIndex = firstIndex == 0 ? lines.Count - 1 : firstIndex - 1;
          while (data.Count > 0 && prevIndex == data[data.Count - 1].Index)
          {
            group.Insert(0, data[data.Count - 1]);
            prevIndex = data[data.Count - 1].Index == 0 ? lines.Count - 1 : data[data.Count - 1].Index - 1;
            data.RemoveAt(data.Count - 1);
          }
        }
        groups.Add(group);
      }
      return groups;
    }

    /// <summary>
    /// Walks backward and removes edges shorter than 5. The short edge's start is projected onto
    /// the edge after it, which then starts there, and the edge before it is made to end there.
    /// Lists of two or fewer lines are left unchanged.
    /// </summary>
    private static void ProcessMuralFaces(Line2DCollection lines)
    {
      if (lines.Count <= 2)
        return;
      Line2D line2D = lines[0];
      for (int index = lines.Count - 1; index >= 0; --index)
      {
        Line2D line = lines[index];
        if (line.Length < 5.0)
        {
          Point2D projection = line2D.GetProjection(line.GetP1());
          line2D.SetP1(projection);
          lines.GetPrev(index).SetP2(projection);
          lines.RemoveAt(index);
        }
        else
          line2D = lines[index];
      }
      SanitaryUtils.ConnectLinesOnOneLine(lines);
    }

    /// <summary>
    /// Walks backward comparing each line with the one after it, with lines[0] following the last.
    /// When their unit directions have a dot product within 0.001 of 1 (about 2.6 degrees), the
    /// later line takes the earlier line's start and the earlier line is removed.
    /// </summary>
    private static void ConnectLinesOnOneLine(Line2DCollection lines)
    {
      Line2D line2D = lines[0];
      Vector2D direction = line2D.GetVector(true);
      for (int index = lines.Count - 1; index >= 0; --index)
      {
        Line2D line = lines[index];
        Vector2D vector = line.GetVector(true);
        if (Math.Abs(direction * vector - 1.0) < 1.0 / 1000.0)
        {
          line2D.SetP1(line.GetP1());
          lines.RemoveAt(index);
        }
        else
        {
          line2D = lines[index];
          direction = line2D.GetVector(true);
        }
      }
    }

    /// <summary>
    /// Rotates the list so the longest line comes first while keeping cyclic order: lengths 10, 50,
    /// 20 become 50, 20, 10. Nothing moves when it is already first.
    /// </summary>
    private static void StartFromLongestLine(Line2DCollection lines)
    {
      int longestLineIndex = SanitaryUtils.GetLongestLineIndex(lines);
      if (longestLineIndex < 1)
        return;
      List<Line2D> collection = new List<Line2D>();
      for (int index = 0; index < longestLineIndex; ++index)
        collection.Add(lines[index]);
      lines.RemoveRange(0, longestLineIndex);
      lines.AddRange((IEnumerable<Line2D>) collection);
    }

    /// <summary>
    /// Strict comparison keeps the first longest line on ties; fewer than two lines give 0.
    /// </summary>
    private static int GetLongestLineIndex(Line2DCollection lines)
    {
      if (lines.Count < 2)
        return 0;
      double length = lines[0].Length;
      int longestIndex = 0;
      for (int index = 1; index < lines.Count; ++index)
      {
        double x = lines[index].Length;
        if (x > length)
        {
          length = x;
          longestIndex = index;
        }
      }
      return longestIndex;
    }

    /// <summary>
    /// Only the first ring's holes are split out; with no rings or no holes the whole area is one
    /// boundary. Each boundary becomes a segment list after OrderFloorLines merges its lines and
    /// drops short ones.
    /// </summary>
    private static List<List<Segment2D>> ProcessFloorFaces(Area floorArea)
    {
      RingCollection rings = RingTools.ShapeToRings((Shape) floorArea, 5.0);
      List<List<Segment2D>> segment2DListList = new List<List<Segment2D>>();
      List<Area> areaList = new List<Area>();
      if (rings.Count == 0 || rings[0].InnerRings.Count == 0)
      {
        areaList.Add(floorArea);
      }
      else
      {
        Area outerArea = RingTools.RingToArea(rings[0]);
        areaList.Add(outerArea);
        foreach (Ring innerRing in rings[0].InnerRings)
          areaList.Add(RingTools.RingToArea(innerRing));
      }
      foreach (Area area in areaList)
      {
        Line2DCollection line2Ds = ShapeTools.CreateLinesFromShape(area, AffineTransform.Empty, 50.0);
        List<Segment2D> data = new List<Segment2D>();
        line2Ds.RemoveZeroLengthLines();
        SanitaryUtils.OrderFloorLines(line2Ds);
        foreach (Line2D shape in line2Ds)
          data.Add(new Segment2D(shape.GetP1(), shape.GetP2()));
        segment2DListList.Add(data);
      }
      return segment2DListList;
    }

    /// <summary>
    /// Walks backward comparing each line with its follower, and lines running the same way merge.
    /// For a line running opposite its follower, it measures how far the line's start projects from
    /// the follower's start. Under 1, both go and the preceding line runs on to the follower's end.
    /// Shorter than the follower, the pair is cut at the projection. Otherwise the follower's end
    /// is projected onto the line, and the pair is split there or, within 1, the follower is
    /// removed.
    /// </summary>
    private static void ConnectLinesWithSameAndOppositeDirections(Line2DCollection floorLines)
    {
      if (floorLines.Count <= 2)
        return;
      Line2D floorLine = floorLines[0];
      Vector2D direction = floorLine.GetVector(true);
      for (int index = floorLines.Count - 1; index >= 0; --index)
      {
        Line2D current = floorLines[index];
        Vector2D currentDirection = current.GetVector(true);
        if (SanitaryUtils.HaveSameDirection(direction, currentDirection))
        {
          floorLine.SetP1(current.GetP1());
          floorLines.RemoveAt(index);
          if (index == 0)
            return;
        }
        else if (SanitaryUtils.HaveOppositeDirection(direction, currentDirection))
        {
          Point2D projection = floorLine.GetProjection(current.GetP1());
          Vector2D offset = new Vector2D(floorLine.GetP1(), projection);
          double length = offset.Length();
          int prevIndex = index == 0 ? floorLines.Count - 1 : index - 1;
          if (length < 1.0)
          {
            floorLines[prevIndex].SetP2(floorLine.GetP2());
            floorLines.RemoveAt(index);
            floorLines.RemoveAt(index >= floorLines.Count ? 0 : index);
            floorLine = floorLines[index >= floorLines.Count ? 0 : index];
            direction = floorLine.GetVector(true);
            --index;
            if (index <= 0)
              return;
          }
          else
          {
            if (length < floorLine.Length)
            {
              floorLines[prevIndex].SetP2(projection);
              floorLine.SetP1(projection);
              floorLines.RemoveAt(index);
            }
            else
            {
              projection = current.GetProjection(floorLine.GetP2());
              double distance = projection.Distance(floorLine.GetP2());
              if (current.GetP1().Distance(projection) < current.Length)
              {
                if (distance > 1.0)
                {
                  floorLine.SetP1(projection);
                  current.SetP2(projection);
                  floorLine = floorLines[index];
                  direction = floorLine.GetVector(true);
                }
                else
                {
                  current.SetP2(projection);
                  int nextIndex = index + 2;
                  if (nextIndex > floorLines.Count - 1)
                    nextIndex -= floorLines.Count;
                  floorLines[nextIndex].SetP1(projection);
                  floorLines.RemoveAt(index == floorLines.Count - 1 ? 0 : index + 1);
                  int lineIndex = index >= floorLines.Count ? floorLines.Count - 1 : index;
                  floorLine = floorLines[lineIndex];
                  direction = floorLine.GetVector(true);
                }
              }
            }
            if (index <= 0)
              return;
          }
        }
        else
        {
          floorLine = floorLines[index];
          direction = floorLine.GetVector(true);
        }
      }
    }

    /// <summary>
    /// Unit vectors whose dot product is within 0.001 of 1.
    /// </summary>
    private static bool HaveSameDirection(Vector2D v1, Vector2D v2)
    {
      return Math.Abs(v1 * v2 - 1.0) < 1.0 / 1000.0;
    }

    /// <summary>
    /// Unit vectors whose dot product is within 0.001 of -1.
    /// </summary>
    private static bool HaveOppositeDirection(Vector2D v1, Vector2D v2)
    {
      return Math.Abs(v1 * v2 + 1.0) < 1.0 / 1000.0;
    }

    /// <summary>
    /// Walks backward, treating a line shorter than minLength + 0.1 as short, e.g. 30.1 for
    /// minLength 30. It acts when a short line's neighbours run opposite each other and the
    /// preceding line's start projects more than 1 ahead of the follower's start. The short line is
    /// then removed by moving the corner between its neighbours to that projection. Follow-up steps
    /// remove a neighbour shorter than 0.5 or merge a neighbour that became collinear, and the walk
    /// stops once two lines remain.
    /// </summary>
    private static void RemoveSmallFloorLines(Line2DCollection floorLines, double minLength)
    {
      if (floorLines.Count <= 2)
        return;
      Line2D current = floorLines[0];
      Vector2D direction = current.GetVector(true);
      for (int index = floorLines.Count - 1; index >= 0; --index)
      {
        if (floorLines[index].Length < minLength + 1.0 / 10.0)
        {
          int prevIndex = index == 0 ? floorLines.Count - 1 : index - 1;
          Line2D previous = floorLines[prevIndex];
          if (SanitaryUtils.HaveOppositeDirection(direction, previous.GetVector(true)))
          {
            Point2D projection = current.GetProjection(previous.GetP1());
            Vector2D offset = new Vector2D(current.GetP1(), projection);
            double length = offset.Length();
            if (length > 1.0 && offset * direction > 0.0)
            {
              if (length < current.Length)
              {
                current.SetP1(projection);
                previous.SetP2(projection);
                floorLines.RemoveAt(index);
                if (floorLines.Count == 2)
                  break;
                length = previous.Length;
                if (length < 0.5)
                {
                  floorLines[prevIndex == 0 ? floorLines.Count - 1 : prevIndex - 1].SetP2(projection);
                  floorLines.RemoveAt(prevIndex);
                  if (floorLines.Count == 2)
                    break;
                  --index;
                }
                else
                {
                  int beforePrevIndex = prevIndex == 0 ? floorLines.Count - 1 : prevIndex - 1;
                  if (SanitaryUtils.HaveSameDirection(floorLines[beforePrevIndex].GetVector(true), previous.GetVector(true)))
                  {
                    floorLines[beforePrevIndex].SetP2(projection);
                    floorLines.RemoveAt(prevIndex);
                    if (floorLines.Count == 2)
                      break;
                    --index;
                  }
                }
              }
              else
              {
                projection = previous.GetProjection(current.GetP2());
                current.SetP1(projection);
                previous.SetP2(projection);
                direction = current.GetVector(true);
                floorLines.RemoveAt(index);
                if (floorLines.Count == 2)
                  break;
                length = current.Length;
                int nextIndex = index == floorLines.Count ? 1 : index + 1;
                if (length < 0.5)
                {
                  int removeIndex = index == floorLines.Count ? 0 : index + 1;
                  floorLines[nextIndex].SetP1(projection);
                  floorLines.RemoveAt(removeIndex);
                  if (floorLines.Count == 2)
                    break;
                  current = floorLines[removeIndex];
                  if (index > floorLines.Count)
                    --index;
                }
                else if (SanitaryUtils.HaveSameDirection(floorLines[nextIndex].GetVector(true), direction))
                {
                  floorLines[nextIndex].SetP1(projection);
                  floorLines.RemoveAt(index);
                  if (floorLines.Count == 2)
                    break;
                  current = floorLines[index];
                }
              }
              if (index != 0)
                continue;
              break;
            }
          }
        }
        current = floorLines[index];
        direction = current.GetVector(true);
      }
    }

    /// <summary>
    /// Merges collinear and back-and-forth lines, then drops lines shorter than 30.1; lists of two
    /// or fewer lines are left unchanged.
    /// </summary>
    private static void OrderFloorLines(Line2DCollection floorLines)
    {
      if (floorLines.Count <= 2)
        return;
      SanitaryUtils.ConnectLinesWithSameAndOppositeDirections(floorLines);
      SanitaryUtils.RemoveSmallFloorLines(floorLines, 30.0);
    }

    /// <summary>
    /// For each mural edge, casts four rays of length maxDist. Dir goes back from the edge's start
    /// against its direction, and N1 goes from the start along its negated normal. Prev runs on
    /// from the previous edge's end along that edge, and N2 goes from that end along that edge's
    /// negated normal. Per ray the floor segment with the nearest crossing is kept, and edges with
    /// no hit are left out.
    /// </summary>
    private static List<SanitaryUtils.HelperData> GetDataForNearestFaces(
      Line2DCollection lines,
      List<Segment2D> floorSegments,
      double maxDist)
    {
      List<SanitaryUtils.HelperData> result = new List<SanitaryUtils.HelperData>();
      for (int index = 0; index < lines.Count; ++index)
      {
        SanitaryUtils.HelperData helperData = new SanitaryUtils.HelperData(index, lines[index]);
        Vector2D direction = lines[index].GetVector(true);
        Segment2D backwardRay = new Segment2D(lines[index].GetP1(), -direction * maxDist);
        Segment2D normalRay = new Segment2D(backwardRay.P1, -direction.Normal() * maxDist);
        double minDirDist = double.MaxValue;
        double minPrevDist = double.MaxValue;
        double minN1Dist = double.MaxValue;
        double minN2Dist = double.MaxValue;
        Line2D prev = lines.GetPrev(index);
        Vector2D vector = prev.GetVector(true);
        Segment2D prevForwardRay = new Segment2D(prev.GetP2(), vector * maxDist);
        Segment2D prevNormalRay = new Segment2D(prevForwardRay.P1, -vector.Normal() * maxDist);
        for (int i = 0; i < floorSegments.Count; ++i)
        {
          Point2D crossed;
          if (floorSegments[i].CrossedWith(backwardRay, out crossed, true))
          {
            double distance = crossed.Distance(backwardRay.P1);
            if (minDirDist > distance)
            {
              helperData.SetDirectionData(crossed, i);
              minDirDist = distance;
            }
          }
          if (floorSegments[i].CrossedWith(prevForwardRay, out crossed, true))
          {
            double distance = crossed.Distance(prevForwardRay.P1);
            if (minPrevDist > distance)
            {
              helperData.SetPrevData(crossed, i);
              minPrevDist = distance;
            }
          }
          if (floorSegments[i].CrossedWith(normalRay, out crossed, true))
          {
            double distance = crossed.Distance(normalRay.P1);
            if (minN1Dist > distance)
            {
              helperData.SetNormal1Data(crossed, i);
              minN1Dist = distance;
            }
          }
          if (floorSegments[i].CrossedWith(prevNormalRay, out crossed, true))
          {
            double distance = crossed.Distance(prevNormalRay.P1);
            if (minN2Dist > distance)
            {
              helperData.SetNormal2Data(crossed, i);
              minN2Dist = distance;
            }
          }
        }
        if (helperData.CrossLineDirIndex >= 0 || helperData.CrossLineN1Index >= 0 || helperData.CrossLineN2Index >= 0 || helperData.CrossLinePrevIndex >= 0)
          result.Add(helperData);
      }
      return result;
    }

    /// <summary>
    /// Per mural edge: its index in the line list, its endpoints, and for each of the four rays the
    /// nearest crossing point and floor segment index, with -1 and NaN meaning no hit.
    /// </summary>
    private class HelperData
    {
      public Point2D CrossPointDir { get; private set; } = Point2D.NaN;

      public int CrossLineDirIndex { get; private set; } = -1;

      public Point2D CrossPointPrev { get; private set; } = Point2D.NaN;

      public int CrossLinePrevIndex { get; private set; } = -1;

      public Point2D CrossPointN1 { get; private set; } = Point2D.NaN;

      public int CrossLineN1Index { get; private set; } = -1;

      public Point2D CrossPointN2 { get; private set; } = Point2D.NaN;

      public int CrossLineN2Index { get; private set; } = -1;

      public HelperData(int index, Line2D line)
      {
        this.Index = index;
        this.Start = line.GetP1();
        this.End = line.GetP2();
      }

      public void SetDirectionData(Point2D p, int index)
      {
        this.CrossPointDir = p;
        this.CrossLineDirIndex = index;
      }

      public void SetPrevData(Point2D p, int index)
      {
        this.CrossPointPrev = p;
        this.CrossLinePrevIndex = index;
      }

      public void SetNormal1Data(Point2D p, int index)
      {
        this.CrossPointN1 = p;
        this.CrossLineN1Index = index;
      }

      public void SetNormal2Data(Point2D p, int index)
      {
        this.CrossPointN2 = p;
        this.CrossLineN2Index = index;
      }

      public int Index { get; }

      public Point2D Start { get; }

      public Point2D End { get; }
    }
  }
}
