/*
 * Holds the working state and preparation steps for automatic sanitary-object layout in a room.
 * UpdateFloorArea turns the room's wall faces into FloorSegments and linked RoomSegments, routing
 * around pipe-shaft casings and trimming corners beside doors. UpdateApertures then builds the
 * floor footprints of wall openings from those FloorSegments, so it depends on UpdateFloorArea
 * having run first. FillPrefferablePoints reorders Combinations and ties them to nearby impact
 * points. IsIntersectAperture tests candidate footprints against AperturePositions, and
 * SeparateSegments cuts an occupied stretch out of the working segments. ClearData resets the
 * shared lists and areas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Architect.Layouts
{
  public sealed partial class LayoutCalculator
  {
    #region Static Data
    private static double MAX_DISTANCE = 300;
    public static int MaxCount = -1;
    #endregion

    #region Data Types
    /// <summary>
    /// Per-type working state for index-based placement. One constructor sets candidate index lists
    /// and the other sets an already computed LayoutData; members the chosen constructor does not
    /// set stay null.
    /// </summary>
    private class HelperLayoutData
    {
      public SaniObjectType SaniObjectType;
      public List<int> BestIndices, OtherIndices;
      public List<Point2D> AvailablePoints { get; set; }
      public LayoutData LayoutData;

      /// <summary>
      /// Item1 becomes BestIndices and Item2 becomes OtherIndices; the lists are stored as given,
      /// not copied.
      /// </summary>
      public HelperLayoutData(SaniObjectType saniObjectType, Tuple<List<int>, List<int>> indices)
      {
        this.SaniObjectType = saniObjectType;
        this.BestIndices = indices.Item1;
        this.OtherIndices = indices.Item2;
      }

      public HelperLayoutData(SaniObjectType saniObjectType, LayoutData layoutData)
      {
        this.SaniObjectType = saniObjectType;
        this.LayoutData = layoutData;
      }
    }

    /// <summary>
    /// Combined size figures for a group of combinations placed together: maximum and walk extents,
    /// the gap between paired objects and the width used for checks.
    /// </summary>
    private class DynamicTypesSizeData
    {
      /// <summary>
      /// DistanceBetweenObjects is set only when there are exactly two combinations. If the first
      /// is a WC, the shared DistanceWCBidet setting is used. Any value that is zero or negative,
      /// including the 0 left when the first is not a WC, falls back to the DistanceWCBidet
      /// argument, 200 by default. For example, a WC and bidet pair with a configured value of 0
      /// gets 200.
      /// </summary>
      public DynamicTypesSizeData(List<DynamicTypesData> data, double maxWidth, double maxThickness, double walkWidth, double walkThickness, double DistanceWCBidet = 200)
      {
        this.CombinationsData = data;
        this.MaxWidth = maxWidth;
        this.MaxThickness = maxThickness;
        this.WalkWidth = walkWidth;
        this.WalkThichness = walkThickness;
        DistanceBetweenObjects = 0;
        if (data.Count == 2)
        {
          if (data[0].ObjectCombination.SaniType == SaniObjectType.WC)
            DistanceBetweenObjects = Architect.GroupObjects.AutoLayoutParams.Instance.DistanceWCBidet;
          if (DistanceBetweenObjects <= 0)
          {
            DistanceBetweenObjects = DistanceWCBidet;
          }
        }
        // An empty list checks against maxWidth; any non-empty list checks against the walk width.
        CheckWidth = data.Count == 0 ? maxWidth : walkWidth;
      }

      public List<DynamicTypesData> CombinationsData { get; private set; }
      public double MaxWidth { get; private set; }
      public double MaxThickness { get; private set; }
      public double WalkWidth { get; private set; }
      public double WalkThichness { get; private set; }
      public double DistanceBetweenObjects { get; private set; }
      public double CheckWidth { get; private set; }
      public double MountingHeight { get; set; }
      public double Height { get; set; }
    }

    /// <summary>
    /// Immutable candidate placement point with the direction the object should face and flags for
    /// centre and main points.
    /// </summary>
    public class PointsData
    {
      public PointsData(Point2D point, Vector2D direction, bool isCenter, bool isMainPoint)
      {
        this.Point = point;
        this.Direction = direction;
        this.IsCenter = isCenter;
        this.IsMainPoint = isMainPoint;
      }

      public Point2D Point { get; private set; }
      public Vector2D Direction { get; private set; }
      public bool IsCenter { get; private set; }
      public bool IsMainPoint { get; private set; }
    }


    /// <summary>
    /// Caches the bounding rectangles of a combination's object area, walk area and mural so later
    /// size checks need not recompute the areas.
    /// </summary>
    private class DynamicTypesData
    {
      public DynamicTypesData(ObjectCombination combination, Area muralArea, double muralHeight, double mountingHeight)
      {
        this.ObjectCombination = combination;
        // With no mural area the mural bounds are a default-constructed rectangle; the null area
        // is still passed to the combination's area methods.
        this.MuralBounds = muralArea == null ? new Rectangle2D() : muralArea.GetBounds();
        global::Priteza.Geom2D.Shapes.Area objArea = combination.GetObjectArea(muralArea);
        this.ObjectBounds = objArea.GetBounds();
        global::Priteza.Geom2D.Shapes.Area walkArea = combination.GetObjectWalkArea(muralArea);
        this.WalkAreaBounds = walkArea.GetBounds();
        MountingHeight = mountingHeight;
      }

      public ObjectCombination ObjectCombination { get; private set; }
      public Rectangle2D ObjectBounds { get; private set; }
      public Rectangle2D MuralBounds { get; private set; }
      public Rectangle2D WalkAreaBounds { get; private set; }
      public double MuralHeight { get; private set; }
      public double MountingHeight { get; private set; }
    }

    /// <summary>
    /// Segment-based variant of the helper: each best or other entry pairs an index with the
    /// segment it refers to, and the current segment and its candidate points are tracked while
    /// placing.
    /// </summary>
    private class HelperDynamicLayoutData
    {
      public SaniObjectType SaniObjectType;
      public LayoutData LayoutData;
      Segment2D m_currentSegment;

      public HelperDynamicLayoutData(SaniObjectType saniObjectType, List<Tuple<int, Segment2D>> bestIndices, List<Tuple<int, Segment2D>> indices)
      {
        this.SaniObjectType = saniObjectType;
        this.BestIndices = bestIndices;
        this.OtherIndices = indices;
      }

      public HelperDynamicLayoutData(SaniObjectType saniObjectType, LayoutData layoutData)
      {
        this.SaniObjectType = saniObjectType;
        this.LayoutData = layoutData;
      }

      public List<Tuple<int, Segment2D>> BestIndices { get; set; }
      public Segment2D CurrentSegment
      {
        get
        {
          return m_currentSegment;
        }
        set
        {
          // Setting the current segment to null also drops AvailableSegments, so candidates from
          // an earlier segment are not reused.
          m_currentSegment = value;
          if (m_currentSegment == null)
            this.AvailableSegments = null;
        }
      }
      public int CurrentSegmentIndex { get; set; }
      public List<PointsData> AvailablePoints { get; set; }
      public List<(Segment2D, List<PointsData>)> AvailableSegments { get; set; }
      public List<Tuple<int, Segment2D>> OtherIndices { get; set; }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Width is the widest part, or the drain width for drain showers. Height is the vertical
    /// envelope of all parts: prevY tracks the lowest bottom seen, and delta adds whatever a part
    /// extends below it or above prevY + height. Example: part 0 at 0 with height 800 adds 800;
    /// part 1 at 850 with height 100 reaches 950, which is 150 above 800, so the height becomes
    /// 950.
    /// </summary>
    private SizeF CalculateObjectSize(ObjectCombination combination, double wallHeight, bool hasBevel)
    {
      double width = combination.SizeData.MaxObjectsWidth;
      if (combination.SaniType == SaniObjectType.Shower && combination.ShowerType == ShowerTypes.Drain)
      { // Для душевых двига с трапом, влияет только ширина двига, остальное определяется размерами трапа
        if (combination.ShowerDrainProperties != null)
          width = combination.ShowerDrainProperties.Width;
      }
      double height = 0;
      double prevY = 0;
      for (int i = 0; i < combination.SizeData.Sizes.Count; i++)
      {
        (double width, double depth, double height, double mountingHeight) si = combination.SizeData.Sizes[i];
        // This check skips only index 1; parts from index 2 onward still count toward the height.
        if (i == 1 && !hasBevel && combination.SaniType == SaniObjectType.WashBasin)
        {
          // В случае раковин несет смысл только параметры первого двига, остальные являются декоративными
          continue;
        }
        double currY = si.mountingHeight; // Пол считается относительным, при чем считается что у раковины он на уровне 0
        if (currY > wallHeight) // По какой-то причине СВП двиг на ракину записан, но без высоты. Так как считать, что пол у ракины находится над стеной не верно, считает что он в нуле.
          currY = 0;
        double currHeight = currY + si.height;
        // delta is computed from prevY before it is lowered, so the upward extension is measured
        // against the old envelope.
        double delta = 0;
        if (currY < prevY)
        {
          delta += Math.Abs(prevY - currY);
        }
        if (currHeight > prevY + height)
        {
          delta += Math.Abs(currHeight - (prevY + height));
        }
        if (currY < prevY)
          prevY = currY;
        height += delta;
      }
      return new SizeF((float)width, (float)height);
    }

    /// <summary>
    /// Пересекает ли область двига проемы
    /// </summary>
    private bool IsIntersectAperture(global::Priteza.Geom2D.Shapes.Area objectArea, double saniMountingHeight, double saniHeight, SaniObjectType objectType)
    {
      // Showers are treated as filling the full height from the floor, so any overlapping opening
      // counts. Bathtubs are stretched down to the floor, keeping their top.
      if (objectType == SaniObjectType.Shower)
      {
        saniMountingHeight = 0;
        saniHeight = 10000;
      }
      else if (objectType == SaniObjectType.BathTub)
      {
        saniHeight = saniHeight + saniMountingHeight;
        saniMountingHeight = 0;
      }
      bool sood = objectType == SaniObjectType.WashBasin; // Единтсвенный сантехитческий двиг, который может пересекаться с дверью
      // For WC and bidet, any opening over the footprint that is mounted below 1200 is rejected at
      // once. For other types the threshold is 0, so that early test only catches negative
      // mounting heights.
      int objMaxHeight = objectType == SaniObjectType.WC || objectType == SaniObjectType.Bidet ? 1200 : 0;
      double minMountingHeight = objMaxHeight;
      foreach (AperturePosition aperturePos in AperturePositions)
      {
        // Hollow openings are ignored unless the object is a washbasin.
        if (aperturePos.OpeningType == OpeningType.Hollow)
          if (!sood)
            continue;
        global::Priteza.Geom2D.Shapes.Area apertureArea = objectArea.Clone();
        // A bathtub against a door uses the exact door footprint; every other case uses the wider
        // AreaOnFloor.
        if ((objectType == SaniObjectType.BathTub) && (aperturePos.OpeningType == OpeningType.Door))
        {
          apertureArea.Intersect(aperturePos.ExactAreaOnFloor);
        }
        else
        {
          apertureArea.Intersect(aperturePos.AreaOnFloor);
        }
        apertureArea.CalculateArea();
        // A footprint overlap below 1E-5 is treated as no contact.
        if (apertureArea.CalculateArea() < 1E-5)
          continue;
        if (aperturePos.MountingHeight < minMountingHeight)
        {
          return true;
        }
        // A washbasin is rejected by any overlapping opening that is not a door, whatever its
        // height. Otherwise it is rejected only when the vertical ranges overlap. Example: a
        // window from 900 to 2100 and a basin from 800 to 1000 give 2100 > 800 and 900 < 1000, so
        // true.
        if ((sood && aperturePos.OpeningType != OpeningType.Door) || (aperturePos.MountingHeight + aperturePos.Height > saniMountingHeight && aperturePos.MountingHeight < saniMountingHeight + saniHeight))
        {
          return true;
        }
      }
      return false;

    }


    /// <summary>
    /// Replaces the working segment an object occupies with the uncovered pieces on either side of
    /// the object. mainSegments defaults to FloorWorkSegments, and a null object area leaves the
    /// list unchanged.
    /// </summary>
    private void SeparateSegments(Segment2D segment, global::Priteza.Geom2D.Shapes.Area objectArea, List<Segment2D> mainSegments = null, double dx = 0)
    {
      if (mainSegments == null)
      {
        mainSegments = this.FloorWorkSegments;
      }
      if (objectArea == null)
      {
        return;
      }
      // If the segment instance is not in the list, the first entry sharing P1 or P2 within 0.1 is
      // used; with no match nothing changes.
      int index = mainSegments.IndexOf(segment);
      if (index < 0)
      {
        for (int i = 0; i < mainSegments.Count; i++)
        {
          Segment2D s = mainSegments[i];
          if (segment.P1.Equals(s.P1, 0.1) ||
            segment.P2.Equals(s.P2, 0.1))
          {
            index = i;
            break;
          }
        }
        if (index == -1)
          return;
      }
      // The object's outline points are projected onto the segment. p1p becomes the projection
      // nearest P1 and p2p the one nearest P2. They start at the opposite ends, so with no
      // projections each piece spans the whole segment.
      global::Priteza.Geom2D.Point2DCollection points = ShapeTools.CreatePointsFromShape(AreaTools.CleanShape(objectArea), null, double.NaN);
      Point2D p1 = segment.P1;
      Point2D p2 = segment.P2;
      Point2D p1p = segment.P2;
      Point2D p2p = segment.P1;
      double minDist1 = double.MaxValue;
      double minDist2 = double.MaxValue;
      for (int i = 0; i < points.Count; i++)
      {
        var p = segment.Project(points[i]);
        if (!Point2D.IsNaN(p))
        {
          double d1 = p1.DistanceSqr(p);
          double d2 = p2.DistanceSqr(p);
          if (d1 < minDist1)
          {
            minDist1 = d1;
            p1p = p;
          }
          if (d2 < minDist2)
          {
            minDist2 = d2;
            p2p = p;
          }
        }
      }
      // dx shifts the inner end of each piece along the segment's normalized vector, in opposite
      // directions for the two pieces.
      var normal = segment.GetNormalizedVector();
      Segment2D s1 = new Segment2D(p1, p1p - dx * normal);
      Segment2D s2 = new Segment2D(p2p + dx * normal, p2);
      Segment2D segmentToDelete = mainSegments[index];
      Vector2D mainSegmentVector = segmentToDelete.Vector;
      Vector2D s1V = s1.Vector;
      // A piece longer than 300 is turned to run the same way as the original segment, using the
      // sign of the dot product, and its ends are clamped so they do not pass the original
      // endpoints.
      if (s1V.Length() > 300)
      {
        if (mainSegmentVector * s1V < 0)
          s1 = new Segment2D(s1.P2, s1.P1);
        if ((mainSegmentVector * new Vector2D(segmentToDelete.P1, s1.P1)) < 0)
          s1.P1 = segmentToDelete.P1;
        if ((mainSegmentVector * new Vector2D(segmentToDelete.P2, s1.P2)) > 0)
          s1.P2 = segmentToDelete.P2;
      }

      Vector2D s2V = s2.Vector;
      if (s2V.Length() > 300)
      {
        if (mainSegmentVector * s2V < 0)
          s2 = new Segment2D(s2.P2, s2.P1);
        if ((mainSegmentVector * new Vector2D(segmentToDelete.P1, s2.P1)) < 0)
          s2.P1 = segmentToDelete.P1;
        if ((mainSegmentVector * new Vector2D(segmentToDelete.P2, s2.P2)) > 0)
          s2.P2 = segmentToDelete.P2;
      }
      // Both pieces are inserted at the removed index, s2 first, so s1 ends up before s2 and the
      // order along the wall is kept. Pieces of 300 or less are dropped. Example: a 2000 segment
      // with the object covering 800 to 1400 and dx 0 keeps pieces of 800 and 600.
      mainSegments.RemoveAt(index);
      if (s2.Length > 300)
      {
        mainSegments.Insert(index, s2);
      }
      if (s1.Length > 300)
      {
        mainSegments.Insert(index, s1);
      }
    }


    /// <summary>
    /// Rotates FloorWorkSegments left FirstSegmentIndex times so that segment comes first. For
    /// example, index 2 on [a, b, c, d] gives [c, d, a, b].
    /// </summary>
    private void FixFloorWorkingSegments()
    {
      for (int i = 0; i < LayoutParams.FirstSegmentIndex; i++)
      {
        Segment2D seg = this.FloorWorkSegments[0];
        this.FloorWorkSegments.RemoveAt(0);
        this.FloorWorkSegments.Add(seg);
      }
    }

    private void UpdateFloorArea()
    {
      // The floor outline is cleaned with a tolerance of 1; both segment lists are rebuilt from
      // scratch.
      this.FloorArea = ShapeCleaner.Clean(this.Room.Floor.Area.Clone(), 1, false);
      this.FloorSegments.Clear();
      this.RoomSegments.Clear();
      List<ConstructionFace> connectionFaces = new List<ConstructionFace>();
      // Проходимся по всем стеновым поверхностям
      for (int i = Room.WallFaces.Count - 1; i >= 0; i--)
      {
        ConstructionFace item = Room.WallFaces[i];
        Segment2D segment = new Segment2D(item.StartPoint, item.EndPoint);
        // Wall faces of length 1 or less are skipped.
        if (segment.Length <= 1)
          continue;
        Point2D p1 = item.GlobalStartPoint;
        Point2D p2 = item.GlobalEndPoint;
        var items = new List<(ConstructionFace, Point2D)>();
        // Pipe-shaft faces are collected either directly across a connection or through the slave
        // regions of the opposite surface's connections. connectionFaces is shared across all
        // walls; only the slave route checks it before adding.
        foreach (global::Priteza.Datamodel.Regions.Region connection in item.Surface.MainRegion.Connections)
        {
          if (connection is global::Priteza.Datamodel.Regions.ConnectionRegion connectionRegion) // Если это подключение по поверхности
          {
            if (connectionRegion.Opposite.Surface.Construction is PipeShaftMural)
            {
              ConstructionFace face = connectionRegion.Opposite.Surface.Face;
              items.Add((face, face.GlobalEndPoint));
              connectionFaces.Add(face);
            }
            foreach (global::Priteza.Datamodel.Regions.Region region in connectionRegion.Opposite.Surface.MainRegion.Connections)
            {
              foreach (global::Priteza.Datamodel.Regions.MainRegion region1 in region.Surface.MainRegion.Slaves)
              {
                if (region1.Surface.Construction is PipeShaftMural)
                {
                  ConstructionFace face = region1.Surface.Face;
                  if (!connectionFaces.Contains(face))
                  {
                    items.Add((face, face.GlobalEndPoint));
                    connectionFaces.Add(face);
                  }
                }
              }
            }
          }
        }
        // Shafts are sorted by how far their end point lies from the wall's global start, and the
        // loop runs from the farthest one. p2 moves from the wall end back toward p1 as each shaft
        // is passed.
        SortSegments(items, p1);
        for (int k = items.Count - 1; k >= 0; k--)
        {
          var (cFace, pp2) = items[k];
          // When the shaft does not start at p2, the wall piece from its end to the shaft start is
          // added first, but only while p2 still equals the face's end point. Then the shaft
          // outline is walked backward through PrevFace until the loop reaches the shaft face
          // again.
          if (p2.Distance(cFace.GlobalStartPoint) > 1)
          {
            ConstructionFace prevFace;
            if (p2.Equals(segment.P2))
            {
              this.FloorSegments.Add(new Segment2D(segment.P2, cFace.GlobalStartPoint));
              RoomSegmentProperties props1 = new RoomSegmentProperties(item, cFace.GlobalStartPoint, segment.P2);
              // The new entry is linked to the last added entry: as Prev if that entry's end meets
              // its start within 1, otherwise as Next if they meet the other way round. Only one
              // side is set per addition.
              var prop11 = this.RoomSegments.Count > 0 ? this.RoomSegments[this.RoomSegments.Count - 1] : null;
              if ((prop11 != null) && (prop11.MainSegment.P2.Equals(props1.MainSegment.P1, 1)))
              {
                props1.Prev = prop11;
              }
              else if ((prop11 != null) && (prop11.MainSegment.P1.Equals(props1.MainSegment.P2, 1)))
              {
                props1.Next = prop11;
              }
              RoomSegments.Add(props1);
            }
            prevFace = cFace.PrevFace;
            while (prevFace != cFace)
            {
              // Faces that are themselves collected shaft faces are passed over.
              if (connectionFaces.Contains(prevFace))
              {
                prevFace = prevFace.PrevFace;
                continue;
              }
              bool pipshaftOnMural = false;
              // Faces whose surface connects to a Wall are passed over, so only the casing sides
              // that are free of a wall are added.
              if (prevFace.Surface.MainRegion.Connections.Count > 0)
              {
                foreach (global::Priteza.Datamodel.Regions.Region connection in prevFace.Surface.MainRegion.Connections)
                {
                  if (connection is ConnectionRegion connectionRegion)
                    if (connectionRegion.Opposite.Surface.Construction is Wall)
                    {
                      pipshaftOnMural = true;
                    }
                }
              }
              if (pipshaftOnMural)
              {
                prevFace = prevFace.PrevFace;
                continue;
              }

              // FloorSegments receives each face reversed, from end to start, while the
              // RoomSegmentProperties entry keeps the start-to-end order.
              FloorSegments.Add(new Segment2D(prevFace.GlobalEndPoint, prevFace.GlobalStartPoint));
              RoomSegmentProperties prop = new RoomSegmentProperties(prevFace, prevFace.GlobalStartPoint, prevFace.GlobalEndPoint);
              RoomSegmentProperties prop1 = this.RoomSegments.Count > 0 ? this.RoomSegments[this.RoomSegments.Count - 1] : null;
              if ((prop1 != null) && (prop1.MainSegment.P2.Equals(prop.MainSegment.P1, 1)))
              {
                prop.Prev = prop1;
              }
              else if ((prop1 != null) && (prop1.MainSegment.P1.Equals(prop.MainSegment.P2, 1)))
              {
                prop.Next = prop1;
              }
              RoomSegments.Add(prop);
              prevFace = prevFace.PrevFace;
            }
          }
          p2 = cFace.GlobalEndPoint;
        }

        // The remaining stretch from the wall start to the last shaft end is added if longer than
        // 1, again reversed in FloorSegments.
        segment = new Segment2D(p1, p2);
        if (segment.Length > 1)
        {
          FloorSegments.Add(new Segment2D(segment.P2, segment.P1));
          RoomSegmentProperties props = new RoomSegmentProperties(item, p1, p2);
          var props1 = this.RoomSegments.Count > 0 ? this.RoomSegments[this.RoomSegments.Count - 1] : null;
          if ((props1 != null) && (props1.MainSegment.P2.Equals(props.MainSegment.P1, 1)))
          {
            props.Prev = props1;
          }
          else if ((props1 != null) && (props1.MainSegment.P1.Equals(props.MainSegment.P2, 1)))
          {
            props.Next = props1;
          }
          RoomSegments.Add(props);
        }
      }
      // Closes the ring by linking the first entry to the last, using the same endpoint test with
      // tolerance 1.
      var cross = this.RoomSegments.Count > 1 ? this.RoomSegments[0] : null;
      if ((cross != null) && (cross.MainSegment.P1.Equals(this.RoomSegments[this.RoomSegments.Count - 1].MainSegment.P2, 1)))
      {
        cross.Prev = this.RoomSegments[this.RoomSegments.Count - 1];
      }
      else if ((cross != null) && (cross.MainSegment.P2.Equals(this.RoomSegments[this.RoomSegments.Count - 1].MainSegment.P1, 1)))
      {
        cross.Next = this.RoomSegments[this.RoomSegments.Count - 1];
      }
      // Doors whose opening segment lies within 150 of a segment end trim the adjoining corner.
      // Near the start, with a Prev neighbour, the trim width is the full door width when it opens
      // inward and half otherwise. Near the end, with a Next neighbour, it is the FlankWalkDoor
      // setting, or the door width when it opens inward.
      double distToUpdate = 150;
      foreach (var roomProps in this.RoomSegments)
      {
        foreach (var aperture in roomProps.Apertures)
        {

          if (aperture.Item1.OpeningType == OpeningType.Door)
          {
            double dist1 = aperture.Item2.P1.Distance(roomProps.MainSegment.P1);
            double dist2 = aperture.Item2.P2.Distance(roomProps.MainSegment.P2);
            if (dist1 < distToUpdate && roomProps.Prev != null)
            {
              double widthToSegment = aperture.Item1.OpeningDirection == OpeningDirections.Inside ? aperture.Item2.Length : aperture.Item2.Length / 2;
              this.CutPrevCornerSegment(aperture.Item2.P1, roomProps, widthToSegment, 300);
            }
            if (dist2 < distToUpdate && roomProps.Next != null)
            {
              double widthToSegment = aperture.Item2.Length;
              double widthDoorWalk = AutoLayoutParams.Instance.FlankWalkDoor;
              if (aperture.Item1.OpeningDirection == OpeningDirections.Inside)
                widthDoorWalk = widthToSegment;
              this.CutNextCornerSegment(aperture.Item2.P2, roomProps, widthDoorWalk, 300);
            }
          }
        }
      }
    }

    private void SortSegments(List<(ConstructionFace, Point2D)> items, Point2D p0)
    {
      // Sorts ascending by squared distance from p0; the squares give the same order as true
      // distances without a square root.
      items.Sort((x, y) => x.Item2.DistanceSqr(p0).CompareTo(y.Item2.DistanceSqr(p0)));
    }

    private void UpdateApertures()
    {
      // Only openings owned by a Wall on the room's level are kept, and the list is rebuilt each
      // time.
      AperturePositions.Clear();
      foreach (Aperture aperture in this.Room.Level.Apertures)
      {
        if (aperture.Owner is Wall)
        {
          bool isDoor = false;
          HingesDirections hingesDirection = HingesDirections.none;
          if (aperture.OpeningType == OpeningType.Door)
          {
            // isDoor is true unless the door opens inward. When no direction data is found it
            // stays false and the hinge direction stays none.
            var dirProps = Util.GetDirectionProperties(aperture);
            if (dirProps != null)
            {
              isDoor = !(dirProps.Item1 == OpeningDirections.Inside);
              hingesDirection = dirProps.Item2;
            }
          }
          global::Priteza.Geom2D.Shapes.Area aperAreaOnFloor = null;
          global::Priteza.Geom2D.Shapes.Area exactAperAreaOnFloor = null;
          // The footprints are built from the current FloorSegments, so UpdateFloorArea must
          // already have filled them.
          Util.CalculateApertureAreaOnFloor(aperture,
                this.FloorSegments,
                isDoor,
                out aperAreaOnFloor,
                out exactAperAreaOnFloor);
          AperturePositions.Add(new AperturePosition(aperture.OpeningType, aperAreaOnFloor, exactAperAreaOnFloor, aperture.MountingHeight, aperture.Height) { HingesDirection = hingesDirection });
        }
      }
    }

    private void FillPrefferablePoints()
    {
      // Impact lists for WC, shower and water points start empty and are refilled on every call.
      this.Impacts = new Dictionary<string, List<Point2D>>();
      this.Impacts.Add(ImpactTypes.WC, new List<Point2D>());
      this.Impacts.Add(ImpactTypes.Shower, new List<Point2D>());
      this.Impacts.Add(ImpactTypes.WaterInOut, new List<Point2D>());
      this.WaterInOutTypes = new List<SaniObjectType>();
      // Выставляем превилегированный порядок объектов
      List<ObjectCombination> grupped = new List<ObjectCombination>();
      // Four fixed slots put washbasin, WC, shower and bathtub at the front in that order, and the
      // remaining combinations follow in their previous relative order. Example: [Bidet, WC,
      // WashBasin] becomes [WashBasin, WC, Bidet].
      for (int i = 0; i < 4; i++)
      {
        grupped.Add(null);
      }
      for (int i = this.Combinations.Count - 1; i >= 0; i--)
      {
        var objectCombination = this.Combinations[i];
        var type = objectCombination.SaniType;
        if (type == SaniObjectType.WashBasin) // Первым точно размещается разковина поэтому она должна иметь приоритет над другими
        {
          grupped[0] = objectCombination;
          this.Combinations.RemoveAt(i);
          // Washbasin and bathtub types are recorded as water-point users before any impact is
          // read.
          WaterInOutTypes.Add(type);
          continue;
        }
        if (type == SaniObjectType.WC)
        {
          grupped[1] = objectCombination;
          this.Combinations.RemoveAt(i);
          continue;
        }
        if (type == SaniObjectType.Shower)
        {
          grupped[2] = objectCombination;
          this.Combinations.RemoveAt(i);
          continue;
        }
        if (type == SaniObjectType.BathTub)
        {
          grupped[3] = objectCombination;
          this.Combinations.RemoveAt(i);
          WaterInOutTypes.Add(type);
        }
      }
      for (int i = grupped.Count - 1; i >= 0; i--)
      {
        if (grupped[i] != null)
          Combinations.Insert(0, grupped[i]);
      }
      bool hasBidet = false;
      bool hasWC = false;
      foreach (ObjectCombination objectCombination in this.Combinations)
      {
        var type = objectCombination.SaniType;
        if (type == SaniObjectType.Bidet)
        {
          hasBidet = true;
        }
        if (type == SaniObjectType.WC)
        {
          hasWC = true;
        }
        // All preferred points are reset to NaN so each call assigns them afresh.
        objectCombination.PrefferedPoint = Point2D.NaN;
      }
      bool hasBidetAndWC = hasWC && hasBidet;
      var faceSegments = ShapeTools.CreateSegmentsFromShape(this.Room.Floor.Area, null, 1);
      ArrayList allImpacts = new ArrayList(ImpactManager.GetImpacts(this.Room));
      for (int i = 0; i < allImpacts.Count; i++)
      {
        Impact impact = (Impact)allImpacts[i];
        XYTransformable xyTransformable = new XYTransformable(impact, impact.Shape);
        // The impact position is the centre of its projected shape's bounds, then snapped onto the
        // line through the nearest floor outline segment.
        Point2D location = xyTransformable.ShapeOnPlane.GetBounds().Center; // Местоположение импакта

        var segment = ShapeTools.SearchNearestSegment(faceSegments, location);
        location = RingTools.FindNearestPoint(new Line2D(segment.P1, segment.P2), location);

        // Every WC impact location is recorded. The first WC combination still without a preferred
        // point takes it, and removing the impact with i-- keeps the index on the next impact.
        if (impact.Type == ImpactTypes.WC)
        {
          this.Impacts[ImpactTypes.WC].Add(location);
          foreach (ObjectCombination objectCombination in this.Combinations)
          {
            if (objectCombination.SaniType == SaniObjectType.WC && Point2D.IsNaN(objectCombination.PrefferedPoint))
            {
              objectCombination.PrefferedPoint = location;
              allImpacts.RemoveAt(i);
              i--;
              break;
            }
          }
          continue;
        }
        else if (impact.Type == ImpactTypes.Shower)
        {
          this.Impacts[ImpactTypes.Shower].Add(location);
          foreach (ObjectCombination objectCombination in this.Combinations)
          {
            if (objectCombination.SaniType == SaniObjectType.Shower && Point2D.IsNaN(objectCombination.PrefferedPoint))
            {
              objectCombination.PrefferedPoint = location;
              allImpacts.RemoveAt(i);
              i--;
              break;
            }
          }
          continue;
        }
        else if (impact.Type == ImpactTypes.WaterInOut)
        {
          this.Impacts[ImpactTypes.WaterInOut].Add(location);
          foreach (ObjectCombination objectCombination in this.Combinations)
          {
            // Water points go to every type except WC and shower, and also except bidet when both
            // a WC and a bidet exist. Eligible types are added to WaterInOutTypes until the first
            // combination still lacking a point takes this location.
            if (objectCombination.SaniType != SaniObjectType.WC && objectCombination.SaniType != SaniObjectType.Shower
              && (hasBidetAndWC && objectCombination.SaniType != SaniObjectType.Bidet || !hasBidetAndWC))
            {
              if (!this.WaterInOutTypes.Contains(objectCombination.SaniType))
                this.WaterInOutTypes.Add(objectCombination.SaniType);
              if (Point2D.IsNaN(objectCombination.PrefferedPoint))
              {
                objectCombination.PrefferedPoint = location;
                allImpacts.RemoveAt(i);
                i--;
                break;
              }
            }
          }
          continue;
        }
      }
    }

    private void UpdateSnapPoints()
    {
      // Snap points are replaced with the room's current snap points rather than appended.
      this.SnapPoints.Clear();
      this.SnapPoints.AddRange(Util.GetRoomSnapPoints(this.Room));
    }

    public void ClearData()
    {
      AperturePositions.Clear();
      FloorSegments.Clear();
      FloorWorkSegments.Clear();
      // LayoutParams may be null here, so it is cleared only when present.
      LayoutParams?.Clear();
      SnapPoints.Clear();
      FloorArea = null;
      FloorCheckArea = null;
      ObjectOnFloorArea = null;
      ObjectsWalkingArea = null;
      Room = null;
      Combinations.Clear();
    }
    #endregion
  }
}
