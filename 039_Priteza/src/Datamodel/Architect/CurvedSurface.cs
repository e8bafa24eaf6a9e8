/*
 * CurvedSurface models a surface built from a 2D curve lying in a base plane and extended along
 * that plane's normal. CalculateMainRegionFullArea flattens the curve, plus the curves of any
 * slave surfaces joined to this one, into an ordered list of straight CurvedSurfacePart chords. It
 * then returns the unrolled outline between the construction's top and bottom planes.
 * TransformTo3DLocal, ProjectLocal, GetNormalAtLocal and GetPlaneAt read that shared Parts list to
 * map between local 2D coordinates (X is length along the parts, Y is offset along the base-plane
 * normal) and 3D, so they reflect the last rebuild. Joining and breaking chain MainRegions as
 * master and slaves, then recompute the areas.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using System.Collections;
using System.Runtime.Serialization;
using System.Linq;

namespace Priteza.Datamodel.Architect
{
  [Serializable]
  public class CurvedSurface : Surface
  {
    /// <summary>
    /// Passed to BaseTool3D.CalculatePoints only for quadratic and cubic segments; straight
    /// segments are not subdivided with it.
    /// </summary>
    private double m_flatness;
    /// <summary>
    /// The curve's 2D coordinates live in this plane; its normal is both the direction of extension
    /// and the local Y axis.
    /// </summary>
    private Plane m_basePlane;

    private Shape m_curve;

    /// <summary>
    /// Chords in path order; cleared and refilled by CalculateMainRegionFullArea and carried over
    /// by serialization and deep copy.
    /// </summary>
    private CurvedSurfacePartCollection m_parts = new CurvedSurfacePartCollection();

    #region ctor
    public CurvedSurface(SurfaceType type, Plane basePlane, Shape curve, double flatness) : base(type)
    {
      m_basePlane = basePlane;
      m_curve = curve;
      m_flatness = flatness;
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Rebuilds Parts, then returns a polygon in unrolled space whose X is accumulated RealLength
    /// and whose Y is the height of the top or bottom plane above the base point along the base
    /// normal.
    /// </summary>
    public Area CalculateMainRegionFullArea()
    {
      Parts.Clear();
      // A slave returns an empty area and keeps Parts empty, because its curve is already appended
      // into its master's path.
      if (!MainRegion.IsMaster)
      {
        return new Area();
      }

      GeneralPath curve = new GeneralPath(Curve);
      // Slave curves follow the master's in Slaves order, so the unrolled X axis runs through the
      // master first and then through each slave in turn.
      foreach (MainRegion mr in MainRegion.Slaves)
      {
        CurvedSurface s = mr.Surface as CurvedSurface;
        curve.Append(s.Curve, true);
      }

      PathIterator iter = curve.GetPathIterator(null);

      // Six slots cover the largest segment, a cubic with two control points and an end point.
      double[] pts = new double[6];
      // Segment objects are created on first use and then reset with SetLine or SetCurve for every
      // later segment of the same kind.
      Line2D line2d = null;
      QuadCurve2D quad2d = null;
      CubicCurve2D cubic2d = null;
      Point2DCollection temp_points = new Point2DCollection();
      Vector2DCollection temp_normals = new Vector2DCollection();

      // start remembers the last MoveTo so that Close can draw back to it; p tracks the current
      // pen position.
      Point2D start = Point2D.NaN;
      Point2D p = Point2D.NaN;

      while (!iter.IsDone())
      {
        PathIteratorSeg type = iter.CurrentSegment(pts);
        switch (type)
        {
          case PathIteratorSeg.MoveTo:
            start = new Point2D(pts[0], pts[1]);
            p = start;
            break;
          case PathIteratorSeg.LineTo:
            Point2D end = new Point2D(pts[0], pts[1]);
            if (line2d == null)
            {
              line2d = new Line2D();
            }
            line2d.SetLine(p, end);
            // The temporary lists are emptied so that AddParts sees only the points of this
            // segment.
            temp_points.Clear();
            temp_normals.Clear();
            BaseTool3D.CalculatePoints(line2d, temp_points, temp_normals);
            AddParts(temp_points, temp_normals);
            p = end;
            break;
          case PathIteratorSeg.QuadTo:
            Point2D cp = new Point2D(pts[0], pts[1]);
            Point2D end2 = new Point2D(pts[2], pts[3]);
            if (quad2d == null)
            {
              quad2d = new QuadCurve2D();
            }
            quad2d.SetCurve(p, cp, end2);
            temp_points.Clear();
            temp_normals.Clear();
            BaseTool3D.CalculatePoints(quad2d, Flatness, temp_points, temp_normals);
            AddParts(temp_points, temp_normals);
            p = end2;
            break;
          case PathIteratorSeg.CubicTo:
            Point2D cp1 = new Point2D(pts[0], pts[1]);
            Point2D cp2 = new Point2D(pts[2], pts[3]);
            Point2D end3 = new Point2D(pts[4], pts[5]);
            if (cubic2d == null)
            {
              cubic2d = new CubicCurve2D();
            }
            cubic2d.SetCurve(p, cp1, cp2, end3);
            temp_points.Clear();
            temp_normals.Clear();
            BaseTool3D.CalculatePoints(cubic2d, Flatness, temp_points, temp_normals);
            AddParts(temp_points, temp_normals);
            p = end3;
            break;
          // Close adds the closing line from the current point back to start without moving p.
          case PathIteratorSeg.Close:
            if (line2d == null)
            {
              line2d = new Line2D();
            }
            line2d.SetLine(p, start);
            temp_points.Clear();
            temp_normals.Clear();
            BaseTool3D.CalculatePoints(line2d, temp_points, temp_normals);
            AddParts(temp_points, temp_normals);
            break;
          default:
            throw new Exception("Wrong state");
        }
        iter.Next();
      }

      // One height per part start plus one for the end of the last part; for example, 3 parts give
      // 4 boundary heights.
      double[] _top = new double[Parts.Count + 1];
      double[] _bottom = new double[Parts.Count + 1];

      Plane topP = Construction.TopPlane;
      Plane bottomP = Construction.BottomPlane;
      Vector3D n = BasePlane.Normal;
      int ix = 0;
      foreach (CurvedSurfacePart part in Parts)
      {
        // Each line goes through a part start along the base normal, and its hits on the top and
        // bottom planes are stored as signed offsets from BasePlane.BasePoint along n.
        StreightLine3D topLine = new StreightLine3D(BasePlane.TransformTo3D(part.Start), n);
        Point3D top = topP.Intersect(topLine);
        Point3D bottom = bottomP.Intersect(topLine);
        _top[ix] = (top - BasePlane.BasePoint) * n;
        _bottom[ix] = (bottom - BasePlane.BasePoint) * n;

        ++ix;
        // After the last part, ix equals Parts.Count, and the final slot is filled from that
        // part's end point.
        if (ix == Parts.Count)
        {
          topLine = new StreightLine3D(BasePlane.TransformTo3D(part.Start + part.Vector), n);
          top = topP.Intersect(topLine);
          bottom = bottomP.Intersect(topLine);
          _top[ix] = (top - BasePlane.BasePoint) * n;
          _bottom[ix] = (bottom - BasePlane.BasePoint) * n;
        }
      }

      // The outline goes forward along the top and back along the bottom; for parts of length 2
      // and 3 the top points sit at X 0, 2, 5 and the bottom points at 5, 2, 0. With no parts,
      // both arrays hold a single 0.0 and the path collapses to the origin.
      GeneralPath path = new GeneralPath();
      double sum = 0.0;
      path.MoveTo(0.0, _top[0]);
      for (int i = 0; i < Parts.Count; ++i)
      {
        CurvedSurfacePart part = Parts[i];
        sum += part.RealLength;
        path.LineTo(sum, _top[i + 1]);
      }
      path.LineTo(sum, _bottom[Parts.Count]);
      for (int i = Parts.Count - 1; i >= 0; --i)
      {
        CurvedSurfacePart part = Parts[i];
        sum -= part.RealLength;
        path.LineTo(sum, _bottom[i]);
      }
      path.ClosePath();
      return new Area(path);
    }

    public void UpdateMainRegion()
    {
      // Without a Construction there are no top and bottom planes, so FullArea is left as it was.
      if (Construction == null)
      {
        return;
      }
      MainRegion.FullArea = CalculateMainRegionFullArea();
    }

    /// <summary>
    /// Sum of every part's RealLength, which is the X extent of the unrolled area.
    /// </summary>
    public double TotallLength
    {
      get
      {
        double sum = 0.0;
        foreach (CurvedSurfacePart p in Parts)
        {
          sum += p.RealLength;
        }
        return sum;
      }
    }
    #endregion //Public methods

    #region Private methods
    /// <summary>
    /// Each consecutive pair of points becomes one part that carries the normals at both of its
    /// ends. Zero-length chords are skipped together with their normals, and fewer than two points
    /// add nothing.
    /// </summary>
    private void AddParts(Point2DCollection points, Vector2DCollection normals)
    {
      for (int i = 1; i < points.Count; ++i)
      {
        Vector2D v = points[i] - points[i - 1];
        double length = v.Length();
        if (length != 0.0)
        {
          Parts.Add(new CurvedSurfacePart(points[i - 1], v, normals[i - 1], normals[i], length));
        }
      }
    }
    #endregion

    #region Properties
    public double Flatness
    {
      get { return m_flatness; }
      set { m_flatness = value; }
    }

    public Plane BasePlane
    {
      get { return m_basePlane; }
      set { m_basePlane = value; }
    }

    public Shape Curve
    {
      get { return m_curve; }
    }

    public CurvedSurfacePartCollection Parts
    {
      get { return m_parts; }
    }
    #endregion

    #region Surface
    /// <summary>
    /// Walks the parts and subtracts each length until x fits, then interpolates linearly along
    /// that chord. For lengths 2 and 3 and x = 3, the second part is used with alpha = 1/3. A
    /// negative X extrapolates before the first part, X past the total sticks to the end of the
    /// last part, and with no parts the result is Point3D.Zero.
    /// </summary>
    public override Point3D TransformTo3DLocal(Point2D p)
    {
      if (Parts.Count == 0)
      {
        return Point3D.Zero;
      }
      double x = p.X;
      foreach (CurvedSurfacePart part in Parts)
      {
        if (x <= part.RealLength)
        {
          double alpha = x / part.RealLength;
          Point2D pp = part.Start + part.Vector * alpha;
          return BasePlane.TransformTo3D(pp) + BasePlane.Normal * p.Y;
        }
        x -= part.RealLength;
      }
      CurvedSurfacePart p1 = Parts[Parts.Count - 1];
      Point2D pp1 = p1.Start + p1.Vector;
      return BasePlane.TransformTo3D(pp1) + BasePlane.Normal * p.Y;
    }

    /// <summary>
    /// Inverse of TransformTo3DLocal. The point is projected into BasePlane and its arc position is
    /// found along the parts. The returned Y is the signed offset along the BasePlane normal.
    /// </summary>
    public override Point2D ProjectLocal(Point3D p)
    {
      Point2D pp = BasePlane.Project(p);
      double sum = 0.0;
      foreach (CurvedSurfacePart part in Parts)
      {
        // s is the dot product of the part vector with the offset from the part's start, so it
        // runs from 0 to |v|² across the chord.
        Vector2D v = pp - part.Start;
        double s = part.Vector * v;
        // A negative s means the point lies before this part, so the search stops with the length
        // gathered so far; on the first part that gives X = 0.
        if (s < 0.0)
        {
          break;
        }
        double tandemLength = part.Vector * part.Vector;
        if (s < tandemLength)
        {
          var isPartNearAppropriatePart = true;
          // Only the first part gets this extra nearness test before it is accepted.
          if (Parts.IndexOf(part) == 0)
          {
            isPartNearAppropriatePart = IsPointNearAppropriatePart(p, part);
          }
          if (isPartNearAppropriatePart)
          {
            // The linear fraction s/|v|² gives the position along the part.
            var d = s / tandemLength;
            sum += part.RealLength * d;
            break;
          }
        }
        // A point beyond every part ends up with the total length as its X.
        sum += part.RealLength;
      }
      // Y is the signed distance from the point's projection back to the point, measured along the
      // base normal.
      Vector3D v3 = p - BasePlane.TransformTo3D(pp);
      var v3len = v3 * BasePlane.Normal;
      return new Point2D(sum, v3len);
    }

    /// <summary>
    /// Finds the parts whose starts have the smallest and largest X in the base plane and lifts
    /// each start to 3D through its own CalculatePlane. It rejects the given part if it is one of
    /// those two and p is strictly closer to the other one's point. The Z values are zeroed, so
    /// distances are measured in the world XY plane, and any other part is accepted.
    /// </summary>
    private bool IsPointNearAppropriatePart(Point3D p, CurvedSurfacePart part)
    {
      Point3D temp2d = p;
      temp2d.Z = 0.0;
      var minSurfaceX = Parts.Min((t) => t.Start.X);
      var maxSurfaceX = Parts.Max((t) => t.Start.X);
      var minSurfaceXPart = Parts.FirstOrDefault((t) => t.Start.X.Equals(minSurfaceX));
      var maxSurfaceXPart = Parts.FirstOrDefault((t) => t.Start.X.Equals(maxSurfaceX));
      var plane1 = minSurfaceXPart.CalculatePlane(this, minSurfaceXPart.Start.X);
      var xOfCrossLine1 = plane1.TransformTo3D(minSurfaceXPart.Start);
      xOfCrossLine1.Z = 0.0;
      var plane2 = maxSurfaceXPart.CalculatePlane(this, maxSurfaceXPart.Start.X);
      var xOfCrossLine2 = plane2.TransformTo3D(maxSurfaceXPart.Start);
      xOfCrossLine2.Z = 0.0;
      if ((part == minSurfaceXPart && temp2d.Distance(xOfCrossLine2) < temp2d.Distance(xOfCrossLine1)) || (part == maxSurfaceXPart && temp2d.Distance(xOfCrossLine1) < temp2d.Distance(xOfCrossLine2)))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// X at or below 0 takes the first part's StartNormal, and X past the total keeps the last
    /// part's EndNormal. In between, the two end normals of the containing part are blended
    /// linearly. With no parts the result is Vector3D.OrtZ.
    /// </summary>
    public override Vector3D GetNormalAtLocal(Point2D p)
    {
      if (Parts.Count == 0)
      {
        return Vector3D.OrtZ;
      }

      double x = p.X;
      Vector2D v;
      if (x <= 0.0)
      {
        v = Parts[0].StartNormal;
      }
      else
      {
        v = Parts[Parts.Count - 1].EndNormal;
        foreach (CurvedSurfacePart part in Parts)
        {
          if (x <= part.RealLength)
          {
            double alpha = x / part.RealLength;
            // alpha weights EndNormal, so at alpha = 0 the result is StartNormal.
            v = part.StartNormal * (1.0 - alpha) + part.EndNormal * alpha;
            break;
          }
          x -= part.RealLength;
        }
      }

      // The 2D normal is treated as a direction: its point is lifted into 3D and the base point
      // subtracted, then the result is normalized.
      Vector3D r = BasePlane.TransformTo3D(v.GetPoint()) - BasePlane.BasePoint;
      r.Normalize();
      return r;
    }

    /// <summary>
    /// Uses the region's FullArea when one is set, or its plain Area otherwise. A region on this
    /// same surface gets a copy, and any other region is projected through the base overload.
    /// </summary>
    public override Area Project(Region region)
    {
      Area area;
      if (region.FullArea == null)
      {
        area = region.Area;
      }
      else
      {
        area = region.FullArea;
      }
      Surface region_surface = region.Surface;
      if (region_surface == this)
      {
        return area.Clone();
      }

      return Project(area, region_surface, true);
    }

    /// <summary>
    /// Inverts Construction.Inversed; CurvedSurfacePart.CalculatePlane passes this flag into each
    /// plane it builds.
    /// </summary>
    public override bool Reversed
    {
      get { return !Construction.Inversed; }
    }

    /// <summary>
    /// Two curved surfaces count as the same plane only when they share one Construction instance.
    /// </summary>
    protected override SamePlaneResults CheckForSamePlane(Surface surface)
    {
      var s = surface as CurvedSurface;
      if (s == null)
      {
        return SamePlaneResults.Uncompatible;
      }
      if (s.Construction == Construction)
      {
        return SamePlaneResults.Same;
      }
      return SamePlaneResults.Different;
    }

    /// <summary>
    /// Picks the part that contains x and passes s, the length before that part, so CalculatePlane
    /// moves the plane's origin back by s along the part direction; X past the total uses the last
    /// part.
    /// </summary>
    public override Plane GetPlaneAt(Point2D p)
    {
      double x = p.X;
      double s = 0.0;
      foreach (CurvedSurfacePart part in Parts)
      {
        if (x <= part.RealLength)
        {
          return part.CalculatePlane(this, s);
        }
        x -= part.RealLength;
        s += part.RealLength;
      }
      return Parts[Parts.Count - 1].CalculatePlane(this, s);
    }

    /// <summary>
    /// Same sum as TotallLength.
    /// </summary>
    public double Length
    {
      get
      {
        double sum = 0.0;
        foreach (CurvedSurfacePart p in Parts)
        {
          sum += p.RealLength;
        }
        return sum;
      }
    }

    /// <summary>
    /// Cutting has no effect on a curved surface.
    /// </summary>
    public override void Cut(LightPlane cutPlane, bool cutPlaneReversed, Directions cutDirection)
    {
    }

    /// <summary>
    /// Links two chains end to start when the points match and the end normals differ by at most
    /// about 5 degrees. The first case has this chain's first start meet the other chain's last
    /// end, and the second case is the reverse. If neither holds, nothing changes; otherwise both
    /// surfaces rebuild their areas.
    /// </summary>
    protected override void InnerJoin(Surface surface)
    {
      var curvedSurface = surface as CurvedSurface;
      ShapePart tp1 = FirstPart;
      ShapePart tp2 = LastPart;
      ShapePart bp1 = curvedSurface.FirstPart;
      ShapePart bp2 = curvedSurface.LastPart;

      if (tp1.GetP1() == bp2.GetP2()
        && tp1.GetN1() * bp2.GetN2() >= s_angle)
      {
        JoinRegionsInternal(curvedSurface.MainRegion, MainRegion);
      }
      else if (tp2.GetP2() == bp1.GetP1()
        && tp2.GetN2() * bp1.GetN1() >= s_angle)
      {
        JoinRegionsInternal(MainRegion, curvedSurface.MainRegion);
      }
      else
      {
        return;
      }

      UpdateMainRegion();
      curvedSurface.UpdateMainRegion();
    }

    /// <summary>
    /// A master detaches every slave and recomputes each one and then itself; a slave forwards the
    /// call to its master.
    /// </summary>
    protected override void OnDisconnectAll()
    {
      if (MainRegion.IsMaster)
      {
        // Iterates over a copy because the loop removes items from Slaves.
        foreach (var region in new ArrayList(MainRegion.Slaves))
        {
          var mainRegion = region as MainRegion;
          MainRegion.Slaves.Remove(mainRegion);
          ((CurvedSurface)mainRegion.Surface).UpdateMainRegion();
        }

        UpdateMainRegion();
      }
      else
      {
        ((CurvedSurface)MainRegion.MasterRegion.Surface).OnDisconnectAll();
      }
    }

    /// <summary>
    /// Breaks every joint if this surface can no longer join, or if any slave no longer meets the
    /// end point with the normal tolerance. It compares each slave with the curve before it in the
    /// chain.
    /// </summary>
    protected override void BreakeJointInternal()
    {
      bool brake = false;
      if (CanJoin)
      {
        // part moves along the chain so that each slave is checked against the curve just before
        // it.
        ShapePart part = (ShapePart)Curve;
        foreach (var region in MainRegion.Slaves)
        {
          var mainRegion = region as MainRegion;
          ShapePart spart = (ShapePart)((CurvedSurface)mainRegion.Surface).Curve;
          if ((!mainRegion.GetSurfaceDirrect().CanJoin)
            || (part.GetP2() != spart.GetP1())
            || (part.GetN2() * spart.GetN1() < s_angle))
          {
            brake = true;
            break;
          }
          part = spart;
        }
      }
      else
      {
        brake = true;
      }
      if (brake)
      {
        // A copy is iterated because Slaves shrinks inside the loop.
        foreach (var region in new ArrayList(MainRegion.Slaves))
        {
          var mainRegion = region as MainRegion;
          MainRegion.Slaves.Remove(mainRegion);
          ((CurvedSurface)mainRegion.Surface).UpdateMainRegion();
        }
        UpdateMainRegion();
      }
    }

    private ShapePart FirstPart
    {
      get
      {
        return (ShapePart)Curve;
      }
    }

    /// <summary>
    /// The end of a joined chain is the last slave's curve, or this surface's own curve when there
    /// are no slaves.
    /// </summary>
    private ShapePart LastPart
    {
      get
      {
        var count = MainRegion.Slaves.Count;
        if (count > 0)
        {
          return (ShapePart)((CurvedSurface)MainRegion.Slaves[count - 1].Surface).Curve;
        }
        return (ShapePart)Curve;
      }
    }

    #region Serialization
    /// <summary>
    /// The keys read here must match the names written in GetObjectData.
    /// </summary>
    protected CurvedSurface(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      m_basePlane = (Plane)info.GetValue("m_basePlane", typeof (Plane));
      m_curve = (Shape)info.GetValue("m_curve", typeof (Shape));
      m_flatness = info.GetDouble("m_flatness");
      m_parts = (CurvedSurfacePartCollection)info.GetValue("m_parts", typeof (CurvedSurfacePartCollection));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("m_basePlane", m_basePlane);
      info.AddValue("m_curve", m_curve);
      info.AddValue("m_flatness", m_flatness);
      info.AddValue("m_parts", m_parts);
    }
    #endregion //Serialization
    #endregion

    /// <summary>
    /// Returns the first non-NaN thickness from a VisibleRegion in the region hierarchy. It gives
    /// NaN when there is no MainRegion and 0.0 when no region supplies a value.
    /// </summary>
    public override double GetThickness(Point2D p, bool getFillRegionByDefault = false)
    {
      if (MainRegion == null)
      {
        return double.NaN;
      }
      
      var regions = MainRegion.RegionsInHiererhy;

      foreach (var region in regions)
      {
        var visibleRegion = region as VisibleRegion;
        if (visibleRegion != null)
        {
          var thickness = visibleRegion.GetThickness(p);
          if (!double.IsNaN(thickness))
          {
            return thickness;
          }
        }
      }

      return 0.0;
    }

    /// <summary>
    /// Updating has no effect on this surface.
    /// </summary>
    public override void OnUpdate()
    {
      return;
    }

    #region Deep Copy
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new CurvedSurface(this, mapDict);
    }

    /// <summary>
    /// Clones the plane, copies the curve and deep-clones each part with the shared mapDict.
    /// </summary>
    protected CurvedSurface(CurvedSurface srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
      : base(srcObj, mapDict)
    {
      this.m_basePlane = srcObj.m_basePlane.Clone();
      this.m_curve = srcObj.m_curve.Copy();
      this.m_flatness = srcObj.m_flatness;

      foreach (var part in srcObj.m_parts)
      {
        this.m_parts.Add((CurvedSurfacePart)part.DeepClone(mapDict));
      }

      return;
    }
    #endregion
    
    /// <summary>
    /// cos 5° ≈ 0.9962; for unit normals, a dot product at or above this means the normals are at
    /// most 5 degrees apart.
    /// </summary>
    private static double s_angle = Math.Cos(5.0 * Math.PI / 180.0);
  }
}
