/*
 * Collects the wireframe output of a CAD drawing as 2D paths. Each drawing callback projects its
 * 4D points onto ProjectionPlane and appends them to CurPath, the last path in m_paths. The
 * constructor seeds the first path, and closing a path adds a fresh empty one, so m_paths always
 * ends with the path being filled. Collection stops once more than 129 paths exist.
 */
using System.Collections.Generic;
using WW.Cad.Drawing;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using static WW.Cad.Drawing.DrawContext;
using WW.Cad.Model.Entities;
using WW.Drawing;
using WW.Math;
using WW.Math.Geometry;
using WW.Cad.Model.Tables;
using WW.Cad.Model;
using Point2D = Priteza.Geom2D.Point2D;

namespace DxfConvert.Collectors
{
   public class RegionCollector : BaseWireframeGraphicsFactory
   {
      public readonly List<GeneralPath> m_paths = new List<GeneralPath>();

      public RegionCollector(Plane projectionPlane)
      {
         ProjectionPlane = projectionPlane;
         m_paths.Add(new GeneralPath());
      }

      GeneralPath CurPath => m_paths[m_paths.Count - 1];
      Plane ProjectionPlane { get; set; }
              
      /// <summary>
      /// Each non-empty polyline starts a subpath at its first point, then draws a line to every
      /// point, the first included. The path is closed and a new one started when GetNumCoords
      /// exceeds 3 and either the last point equals the path's first point or the polyline is
      /// closed. path is then re-pointed at the new CurPath.
      /// </summary>
      public void CollectPoints(IList<Polyline4D> polylines, GeneralPath path)
      {
         // The limit is checked once per call, so a single call can still add several paths past
         // it.
         if (m_paths.Count > 129)
            return;
            foreach (Polyline4D polyline in polylines)
            {
               if (polyline.Count == 0) continue;
                  Point2D p0 = ProjectionPlane.Project(new Priteza.Geom3D.Point3D(polyline[0].X, polyline[0].Y, polyline[0].Z));
                  path.MoveTo(p0);
                  Point2D p = default;
                  foreach (Vector4D vector4D in polyline)
                  {
                  Priteza.Geom3D.Point3D p3D = new Priteza.Geom3D.Point3D(vector4D.X, vector4D.Y, vector4D.Z);
                  p = ProjectionPlane.Project(p3D);
                  path.LineTo(p);
                  }
                  if (path.GetFirstPoint() == p || polyline.Closed)
                  {
                     if (path.GetNumCoords() > 3 )
                     {
                     path.ClosePath();
                     m_paths.Add(new GeneralPath());
                     path = CurPath;
                  }
                  }
            }
         // A polyline that is not a plain two-point segment closes a non-empty current path and
         // adds one new path.
         foreach (Polyline4D polyline in polylines)
         {
            if (polyline.Count != 2 && path.GetNumCoords() > 0)
            {
            path.ClosePath();
            m_paths.Add(new GeneralPath());
            path = CurPath;
            }
         }
      }

      /// <summary>
      /// Projects the line onto ProjectionPlane, as the polyline overload does.
      /// </summary>
      public void CollectPoints(Vector4D start, Vector4D end, GeneralPath path)
      {
         if (m_paths.Count > 129)
            return;

            Point2D startPoint = ProjectionPlane.Project(new Priteza.Geom3D.Point3D(start.X, start.Y, start.Z));
            // A MoveTo is issued only when the current point differs from the projected start, so
            // lines that meet end to start stay in one subpath. This overload never closes a path
            // or starts a new one.
            if (path.GetCurrentPoint() != startPoint)
            {
            path.MoveTo(startPoint);
            }
            path.LineTo(ProjectionPlane.Project(new Priteza.Geom3D.Point3D(end.X, end.Y, end.Z)));
      }

      /// <summary>
      /// Colour, fill and the entity are ignored; only the polylines' points are kept, as in
      /// CreatePathAsOne.
      /// </summary>
      public override void CreatePath(DxfEntity entity, Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
      {
         CollectPoints(polylines, CurPath);
      }

      public override void CreatePathAsOne(DxfEntity entity, Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
      {
         CollectPoints(polylines, CurPath);
      }

      public override void CreateShape(DxfEntity entity, Wireframe drawContext, ArgbColor color, bool forText, IShape4D shape)
      {
         // Shapes are flattened into polylines by ToPolylines4D with 0.1f, then handled like
         // CreatePath.
         CollectPoints(shape.ToPolylines4D(0.1f), CurPath);
      }

      public override void CreateLine(DxfEntity entity, Wireframe drawContext, ArgbColor color, bool forText, Vector4D start, Vector4D end)
      {
         CollectPoints(start, end, CurPath);
      }

      public override void BeginInsert(DxfInsert insert)
      {
         base.BeginInsert(insert);
      }

      public override void CreateXLine(DxfEntity entity, Wireframe drawContext, ArgbColor color, Vector4D? startPoint, Segment4D segment)
      {
         base.CreateXLine(entity, drawContext, color, startPoint, segment);
      }
   }
}
