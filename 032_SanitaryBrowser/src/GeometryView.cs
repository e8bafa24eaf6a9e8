/*
 * Draws the triangle meshes of a 3D object as a black 2D wireframe, projected onto one of three
 * axis planes, and supplies the viewed area to the base view. SetObject stores the object's
 * geometries and bounding box; DrawBackLayer turns the geometries into one path through BuildPath,
 * which picks the projection from Plane. MercenaryArea computes a padded rectangle around the
 * projected bounding box on first read and caches it in areaCache. SetObject and the Plane setter
 * both clear that cache, so the next read rebuilds it for the current object and plane.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
  public class GeometryView : ViewEx
  {
    /// <summary>
    /// Triangle meshes of the current object; while null, DrawBackLayer draws only the base layer.
    /// </summary>
    private List<Geometry3D> geometries;
    private Alignment plane = Alignment.Front;
    /// <summary>
    /// Ascending list of scale values, filled once by InitBestViewSizes in the constructor and
    /// handed out as is by BestViewSizes.
    /// </summary>
    private IList bestViewSizes;
    /// <summary>
    /// Cached padded view rectangle; null means not yet computed or stale, and MercenaryArea
    /// rebuilds it on the next read.
    /// </summary>
    protected Rectangle2D areaCache;
    /// <summary>
    /// Bounding box of the current object; while it is null, ComputeArea leaves areaCache null.
    /// </summary>
    private BoundingBox boundingBox;

    public GeometryView()
    {
      // The renderer is kept in the base class's graphic field and Canvas casts it back, so
      // putting another renderer type there makes Canvas return null.
      this.Canvas = new SanitaryGraphicRenderer();
      this.CenteringView = true;
      this.GridDensity = 5.0;
      this.InitBestViewSizes();
    }

    protected SanitaryGraphicRenderer Canvas
    {
      get
      {
        return this.m_graphic2D as SanitaryGraphicRenderer;
      }
      set
      {
        this.m_graphic2D = (Graphic2D) value;
      }
    }

    public Alignment Plane
    {
      get
      {
        return this.plane;
      }
      set
      {
        this.plane = value;
        // The plane decides which two coordinates the area uses, so the cached rectangle must be
        // dropped here.
        this.ResetArea();
      }
    }

    public void SetObject(Object3D obj)
    {
      // Clearing the cache first keeps MercenaryArea from returning the previous object's
      // rectangle; obj itself is dereferenced without a null check.
      this.ResetArea();
      this.geometries = obj.GetGeometries();
      this.boundingBox = obj.CalculateBoundingBox();
    }

    protected override void DrawBackLayer()
    {
      base.DrawBackLayer();
      if (this.geometries == null)
        return;
      // The path is rebuilt from the stored geometries on every draw and stroked in black with no
      // fill.
      this.Canvas.DrawShape((Shape) this.BuildPath(this.geometries), Pens.Black, (Brush) null);
    }

    /// <summary>
    /// Projects each mesh by dropping one axis: Front keeps (X, Z), Side keeps (Y, Z), Top keeps
    /// (X, Y). A null list or any other plane value gives an empty path.
    /// </summary>
    protected GeneralPath BuildPath(List<Geometry3D> geometryList)
    {
      if (geometryList == null)
        return new GeneralPath();
      switch (this.Plane)
      {
        case Alignment.Front:
          return this.BuildFrontPath(geometryList);
        case Alignment.Side:
          return this.BuildSidePath(geometryList);
        case Alignment.Top:
          return this.BuildTopPath(geometryList);
        default:
          return new GeneralPath();
      }
    }

    /// <summary>
    /// Top projection, with vertex X as the 2D x and Y as the 2D y. Indexes is read in groups of
    /// three, each group naming the three corners of one triangle in Coords, so an index count that
    /// is not a multiple of three makes index + 1 or index + 2 run past the end.
    /// </summary>
    private GeneralPath BuildTopPath(List<Geometry3D> geometryList)
    {
      GeneralPath generalPath = new GeneralPath();
      foreach (Geometry3D geometry3D in geometryList)
      {
        for (int index = 0; index < geometry3D.Indexes.Count; index += 3)
        {
          Point2D point2D1 = new Point2D((double) geometry3D.Coords[geometry3D.Indexes[index]].X, (double) geometry3D.Coords[geometry3D.Indexes[index]].Y);
          Point2D point2D2 = new Point2D((double) geometry3D.Coords[geometry3D.Indexes[index + 1]].X, (double) geometry3D.Coords[geometry3D.Indexes[index + 1]].Y);
          Point2D point2D3 = new Point2D((double) geometry3D.Coords[geometry3D.Indexes[index + 2]].X, (double) geometry3D.Coords[geometry3D.Indexes[index + 2]].Y);
          // Each triangle is built as its own closed outline and then appended to the combined
          // path.
          GeneralPath triangle = new GeneralPath();
          triangle.MoveTo(point2D1);
          triangle.LineTo(point2D2);
          triangle.LineTo(point2D3);
          triangle.ClosePath();
          generalPath.Append((Shape) triangle, false);
        }
      }
      return generalPath;
    }

    /// <summary>
    /// Side projection, with vertex Y as the 2D x and Z as the 2D y; the triangle walk is the same
    /// as in BuildTopPath.
    /// </summary>
    private GeneralPath BuildSidePath(List<Geometry3D> geometryList)
    {
      GeneralPath generalPath = new GeneralPath();
      foreach (Geometry3D geometry3D in geometryList)
      {
        for (int index = 0; index < geometry3D.Indexes.Count; index += 3)
        {
          Point2D point2D1 = new Point2D((double) geometry3D.Coords[geometry3D.Indexes[index]].Y, (double) geometry3D.Coords[geometry3D.Indexes[index]].Z);
          Point2D point2D2 = new Point2D((double) geometry3D.Coords[geometry3D.Indexes[index + 1]].Y, (double) geometry3D.Coords[geometry3D.Indexes[index + 1]].Z);
          Point2D point2D3 = new Point2D((double) geometry3D.Coords[geometry3D.Indexes[index + 2]].Y, (double) geometry3D.Coords[geometry3D.Indexes[index + 2]].Z);
          GeneralPath triangle = new GeneralPath();
          triangle.MoveTo(point2D1);
          triangle.LineTo(point2D2);
          triangle.LineTo(point2D3);
          triangle.ClosePath();
          generalPath.Append((Shape) triangle, false);
        }
      }
      return generalPath;
    }

    /// <summary>
    /// Front projection, with vertex X as the 2D x and Z as the 2D y; the triangle walk is the same
    /// as in BuildTopPath.
    /// </summary>
    private GeneralPath BuildFrontPath(List<Geometry3D> geometryList)
    {
      GeneralPath generalPath = new GeneralPath();
      foreach (Geometry3D geometry3D in geometryList)
      {
        for (int index = 0; index < geometry3D.Indexes.Count; index += 3)
        {
          Point2D point2D1 = new Point2D((double) geometry3D.Coords[geometry3D.Indexes[index]].X, (double) geometry3D.Coords[geometry3D.Indexes[index]].Z);
          Point2D point2D2 = new Point2D((double) geometry3D.Coords[geometry3D.Indexes[index + 1]].X, (double) geometry3D.Coords[geometry3D.Indexes[index + 1]].Z);
          Point2D point2D3 = new Point2D((double) geometry3D.Coords[geometry3D.Indexes[index + 2]].X, (double) geometry3D.Coords[geometry3D.Indexes[index + 2]].Z);
          GeneralPath triangle = new GeneralPath();
          triangle.MoveTo(point2D1);
          triangle.LineTo(point2D2);
          triangle.LineTo(point2D3);
          triangle.ClosePath();
          generalPath.Append((Shape) triangle, false);
        }
      }
      return generalPath;
    }

    public override IList BestViewSizes
    {
      get
      {
        return this.bestViewSizes;
      }
    }

    /// <summary>
    /// Values are boxed doubles in ascending order; BestViewSizes returns this same list object.
    /// </summary>
    private void InitBestViewSizes()
    {
      ArrayList arrayList = new ArrayList();
      arrayList.Add((object) 1.0);
      arrayList.Add((object) 5.0);
      arrayList.Add((object) 10.0);
      arrayList.Add((object) 15.0);
      arrayList.Add((object) 25.0);
      arrayList.Add((object) 35.0);
      arrayList.Add((object) 50.0);
      arrayList.Add((object) 100.0);
      arrayList.Add((object) 175.0);
      arrayList.Add((object) 200.0);
      arrayList.Add((object) 250.0);
      arrayList.Add((object) 300.0);
      arrayList.Add((object) 500.0);
      arrayList.Add((object) 1000.0);
      arrayList.Add((object) 2000.0);
      arrayList.Add((object) 3000.0);
      arrayList.Add((object) 5000.0);
      this.bestViewSizes = (IList) arrayList;
    }

    /// <summary>
    /// Computed on first read after a reset; it stays null while no object has been set, because
    /// ComputeArea then leaves areaCache null.
    /// </summary>
    public override Rectangle2D MercenaryArea
    {
      get
      {
        if (this.areaCache == (Rectangle2D) null)
          this.ComputeArea();
        return this.areaCache;
      }
    }

    /// <summary>
    /// Pads the bounding box by one seventh of its size on each side, along the two axes of the
    /// current plane. Example for Front with MinX 0, MaxX 70 and SizeX 70: x1 = 0 - 10 = -10, x2 =
    /// 70 + 10 = 80, so the rectangle starts at -10 and is 90 wide.
    /// </summary>
    protected void ComputeArea()
    {
      if ((object) this.boundingBox == null)
        return;
      switch (this.Plane)
      {
        case Alignment.Front:
          double x1 = this.boundingBox.MinX - this.boundingBox.SizeX / 7.0;
          double z1 = this.boundingBox.MinZ - this.boundingBox.SizeZ / 7.0;
          double x2 = this.boundingBox.MaxX + this.boundingBox.SizeX / 7.0;
          double z2 = this.boundingBox.MaxZ + this.boundingBox.SizeZ / 7.0;
          this.areaCache = new Rectangle2D(x1, z1, x2 - x1, z2 - z1);
          break;
        case Alignment.Side:
          double y1 = this.boundingBox.MinY - this.boundingBox.SizeY / 7.0;
          double z3 = this.boundingBox.MinZ - this.boundingBox.SizeZ / 7.0;
          double y2 = this.boundingBox.MaxY + this.boundingBox.SizeY / 7.0;
          double z4 = this.boundingBox.MaxZ + this.boundingBox.SizeZ / 7.0;
          this.areaCache = new Rectangle2D(y1, z3, y2 - y1, z4 - z3);
          break;
        case Alignment.Top:
          double x3 = this.boundingBox.MinX - this.boundingBox.SizeX / 7.0;
          double y3 = this.boundingBox.MinY - this.boundingBox.SizeY / 7.0;
          double x4 = this.boundingBox.MaxX + this.boundingBox.SizeX / 7.0;
          double y4 = this.boundingBox.MaxY + this.boundingBox.SizeY / 7.0;
          this.areaCache = new Rectangle2D(x3, y3, x4 - x3, y4 - y3);
          break;
      }
    }

    /// <summary>
    /// Only marks the area stale; recomputation waits for the next MercenaryArea read.
    /// </summary>
    private void ResetArea()
    {
      this.areaCache = (Rectangle2D) null;
    }
  }
}
