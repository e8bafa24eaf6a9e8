/*
 * Reads DWG and DXF files through ACadSharp's readers and turns their entities into this program's
 * geometry. Read3DObject sends each entity to Get3DEntity, which meshes POLYLINE vertices by
 * incremental Delaunay insertion in Triangulate, with circum supplying each triangle's
 * circumcircle. Read2DRegion builds 2D GeneralPaths from LWPOLYLINE vertices. ReadDxfLayerList
 * groups GetEntityOutline results per layer, projected through the shared static _projectPlane.
 * Each public reader takes its file name as the first of its params and returns null when that is
 * missing or not a string. The extension switch is case-sensitive, so any other extension gives an
 * empty result.
 */
using ACadSharp;
using ACadSharp.Entities;
using ACadSharp.IO;
using ACadSharp.Tables;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Additional;
using Priteza.Datamodel.Materials;
using Object3D = Priteza.Geom3D.Objects3d.Object3D;
using Point2D = Priteza.Geom2D.Point2D;
using WW.Math.Geometry;

namespace DxfConvert.CADNet
{
    public static class ACadSharpImport
    {
      public static double MinX;
         public static double MinY;
         public static double MaxX;
         public static double MaxY;

      /// <summary>
      /// Joins an LWPOLYLINE's vertices in order using LineTo only. Any other entity type yields an
      /// empty path rather than null, so callers get one path per entity.
      /// </summary>
      private static GeneralPath GetLWpolyline(Entity entity)
      {
         var path = new GeneralPath();

         if (entity.ObjectType == ObjectType.LWPOLYLINE)
         {
            LwPolyline line = entity as LwPolyline;
            var verticesL = line.Vertices;

            foreach(var v in line.Vertices)
            {
               path.LineTo(new Point2D(v.Location.X, v.Location.Y));
            }
            
         }

         return path;
      }

      /// <summary>
      /// Returns y whenever x &lt; y is false, so on equal or NaN input the second argument wins;
      /// Max below follows the same rule.
      /// </summary>
      private static double Min(double x, double y)
      {
         if (x < y) return x;
         return y;
      }

      private static double Max(double x, double y)
      {
         if (x > y) return x;
         return y;
      }
      /// <summary>
      /// Builds one group holding a mesh for each POLYLINE that triangulates. The DWG and DXF
      /// branches differ only in the reader type.
      /// </summary>
      public static Object3D Read3DObject(params Object[] parameters)
        {
            if (parameters.Length == 0)
                return null;
            if (!(parameters[0] is string))
                return null;
            string fileName = parameters[0] as string;
            Object3DGroup obj_3D_group = new Object3DGroup();
            string extension = Path.GetExtension(fileName);
            switch (extension)
            {
                case ".dwg":
                    // The document is read and walked inside the using block, before the reader is
                    // disposed.
                    using (DwgReader cadreader = new DwgReader(fileName)) {
                        CadDocument cadDoc = cadreader.Read();
                        foreach (var entity in cadDoc.Entities)
                        {
                            MaterialObejct3D child = Get3DEntity(entity);
                            if (child != null)
                                obj_3D_group.Children.Add(child);
                        }
                    }
                    break;

                case ".dxf":
                        {
                            using (DxfReader cadreader = new DxfReader(fileName))
                        {
                            CadDocument cadDoc = cadreader.Read();
                            foreach (var entity in cadDoc.Entities)
                            {
                                MaterialObejct3D child = Get3DEntity(entity);
                                if (child != null)
                                    obj_3D_group.Children.Add(child);
                            }
                        }
                    }
                    break;
            }
            return obj_3D_group;
        }
        /// <summary>
        /// Returns one path per entity read. For .dwg a modal layer dialog is shown first, and only
        /// entities on the layer named by selected_layer are read. For .dxf every entity is read,
        /// with no dialog.
        /// </summary>
        public static List<GeneralPath> Read2DRegion(params Object[] parametrs)
        {
            if (parametrs.Length == 0)
                return null;
            if (!(parametrs[0] is string))
                return null;
            string fileName = parametrs[0] as string;
            string extension = Path.GetExtension(fileName);
            var paths = new List<GeneralPath>();
            switch (extension)
            {
                case ".dwg":
                    using (DwgReader cadreader = new DwgReader(fileName))
                    {
                        CadDocument cadDoc = cadreader.Read();

                        var setLayerForm = new global::DxfConvert.Import.FormSelectLayer();

                        foreach ( Layer layer in cadDoc.Layers)
                        {
                            setLayerForm.AddLayer(layer.Name);
                        }

                        // Any dialog result other than OK leaves the list empty.
                        if (setLayerForm.ShowDialog() == DialogResult.OK)
                        {
                            foreach (Layer layer in cadDoc.Layers)
                            {
                                if (layer.Name == setLayerForm.selected_layer)
                                {
                                    foreach (var entity in cadDoc.Entities)
                                    {
                                        // Compares the entity's Layer object with the matched
                                        // table layer using ==, not by layer name.
                                        if (entity.Layer == layer)
                                        {
                                            paths.Add(GetLWpolyline(entity));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

                case ".dxf":
                    {
                        using (DxfReader cadreader = new DxfReader(fileName))
                        {
                            CadDocument cadDoc = cadreader.Read();
                            foreach (var entity in cadDoc.Entities)
                            {
                                paths.Add(GetLWpolyline(entity));
                            }
                        }
                    }
                    break;
            }
            return paths;
        }

        /// <summary>
        /// Finds the circumcircle of three points as the crossing of the perpendicular bisectors of
        /// edges 1-2 and 2-3. The centre goes to xc, yc and the squared radius to r, which
        /// Triangulate compares with squared distances. Returns false for collinear points, leaving
        /// the centre on point 1 and r at 1e12.
        /// </summary>
        public static bool circum(double x1, double y1, double x2, double y2, double x3, double y3,
                    ref double xc, ref double yc, ref double r)
        {
            bool circumOk = true;

            double xr1, yr1, xr2, yr2;
            double xn1, yn1, xn2, yn2;
            double c1, c2;

            // All three y values equal within 1e-6 means the points lie on one horizontal line,
            // which has no circumcircle.
            if (Math.Abs(y1 - y2) < 0.000001 && Math.Abs(y2 - y3) < 0.000001)
            {
                circumOk = false;
                xc = x1;
                yc = y1;
                // This placeholder radius is kept, since the radius at the end is only computed
                // for a valid circle.
                r = 1e12;
            }
            else if (Math.Abs(y2 - y1) < 0.000001)
            {
                // Edge 1-2 is horizontal here, so its bisector is the vertical line x = (x1 + x2)
                // / 2. yc is then read off the bisector of edge 2-3, whose slope is the negative
                // reciprocal of that edge. Example: (0,0), (2,0), (0,2) give xc = 1, xr2 = 1, yc =
                // 1 and r = 2.
                xr2 = -(x3 - x2) / (y3 - y2);
                xn2 = (x2 + x3) / 2.0;
                yn2 = (y2 + y3) / 2.0;
                xc = (x2 + x1) / 2.0;
                yc = xr2 * (xc - xn2) + yn2;
            }
            else if (Math.Abs(y3 - y2) < 0.000001)
            {
                // Mirror case: edge 2-3 is horizontal, so xc is its midpoint x and yc comes from
                // the bisector of edge 1-2.
                xr1 = -(x2 - x1) / (y2 - y1);
                xn1 = (x1 + x2) / 2.0;
                yn1 = (y1 + y2) / 2.0;
                xc = (x3 + x2) / 2.0;
                yc = xr1 * (xc - xn1) + yn1;
            }
            else
            {
                // These are the slopes of both bisectors. Equal slopes mean parallel edges through
                // the shared point 2, so the three points are collinear.
                xr1 = -(x2 - x1) / (y2 - y1);
                xr2 = -(x3 - x2) / (y3 - y2);
                if (Math.Abs(xr1 - xr2) < 0.000001)
                {
                    circumOk = false;
                    xc = x1;
                    yc = y1;
                    r = 1e12;
                }
                else
                {
                    xn1 = (x1 + x2) / 2.0;
                    xn2 = (x2 + x3) / 2.0;
                    yn1 = (y1 + y2) / 2.0;
                    yn2 = (y2 + y3) / 2.0;
                    // Solves xr1 (x - xn1) + yn1 = xr2 (x - xn2) + yn2 for x, the point where both
                    // bisectors meet.
                    xc = ((xr1 * xn1) - (xr2 * xn2) + yn2 - yn1) / (xr1 - xr2);
                    yc = xr1 * (xc - xn1) + yn1;
                }
            }

            // Point 2 lies on both bisected edges, so its squared distance to the centre is the
            // squared radius; no square root is taken.
            c1 = (x2 - xc);
            c2 = (y2 - yc);
            if (circumOk)
                r = (c1 * c1 + c2 * c2);

            return circumOk;
        }

        /// <summary>
        /// Incremental Delaunay triangulation in the XY plane, with Z carried along as height.
        /// Points are copied with exact XY duplicates dropped, and a large super-triangle is added
        /// around them. Each point then replaces the triangles whose circumcircles contain it with
        /// a fan to the edges of the hole they leave. Triangles touching a super-triangle corner
        /// are discarded at the end. Results are appended to whatever the two collections already
        /// hold.
        /// </summary>
        public static void Triangulate(SeqendCollection<global::ACadSharp.Entities.Vertex> points, ref Int32Collection indices, ref Point3DFCollection vertices)
        {
            int npoints = points.Count;
            int ntriangles = 0;
            int profileLengh = 0;
            int ignoredPointsCount = 0;

            // Capacity follows the input: the points plus 3 super-triangle corners, up to
            // 2 * npoints + 1 triangles, and three stacked edges per triangle.
            int triCapacity = Math.Max(65535, 2 * npoints + 1);
            double[] x = new double[Math.Max(32770, npoints + 3)];
            double[] y = new double[Math.Max(32770, npoints + 3)];
            double[] h = new double[Math.Max(32770, npoints + 3)];
            int[] p1 = new int[triCapacity];
            int[] p2 = new int[triCapacity];
            int[] p3 = new int[triCapacity];
            double[] c_x = new double[triCapacity];
            double[] c_y = new double[triCapacity];
            double[] c_r = new double[triCapacity];
            double tolerance = 0.000001;

            double xmin, xmax, ymin, ymax, sl_x, sl_y, mid_x, mid_y, dl_x, dl_y, dl_r;
            int[] stack_p1 = new int[Math.Max(65535, 3 * triCapacity)];
            int[] stack_p2 = new int[Math.Max(65535, 3 * triCapacity)];

            int i = 0;
            int j = 0;

            for (i = 0; i < npoints; i++)
            {
                x[i] = points[i + ignoredPointsCount].Location.X;
                y[i] = points[i + ignoredPointsCount].Location.Y;
                h[i] = points[i + ignoredPointsCount].Location.Z;
                for (j = 0; j < i; j++)
                {
                    if (x[i] == x[j] && y[i] == y[j])
                    {
                        // A duplicate is overwritten by the next point because i is stepped back;
                        // npoints shrinks, and the source index i + ignoredPointsCount moves past
                        // the duplicate.
                        i--;
                        npoints--;
                        ignoredPointsCount++;
                    }
                }
                profileLengh++;
            }

            // With no points left, x[0] and y[0] still hold the arrays' default 0, so the
            // super-triangle surrounds the origin. Every triangle is later discarded, so nothing
            // is output.
            xmin = x[0]; xmax = xmin; ymin = y[0]; ymax = ymin;
            for (i = 0; i < npoints; i++)
            {
                if (x[i] < xmin) xmin = x[i]; if (x[i] > xmax) xmax = x[i];
                if (y[i] < ymin) ymin = y[i]; if (y[i] > ymax) ymax = y[i];
            }

            sl_x = xmax - xmin;
            sl_y = ymax - ymin;

            mid_x = (xmin + xmax) / 2;
            mid_y = (ymin + ymax) / 2;

            // The super-triangle corners go at indices npoints to npoints + 2, so any index at or
            // above npoints marks a corner. They sit far outside the box: points spanning 10 by 0
            // give corners at (mid_x - 1000, mid_y - 600), (mid_x + 1000, mid_y - 600) and (mid_x,
            // mid_y + 1100).
            i = npoints;
            x[i] = mid_x - 90 * (sl_x + sl_y) - 100; y[i] = mid_y - 50 * (sl_x + sl_y) - 100; h[i] = 0;
            p1[0] = i; i++;
            x[i] = mid_x + 90 * (sl_x + sl_y) + 100; y[i] = mid_y - 50 * (sl_x + sl_y) - 100; h[i] = 0;
            p2[0] = i; i++;
            x[i] = mid_x; y[i] = mid_y + 100 * (sl_x + sl_y + 1); h[i] = 0;
            p3[0] = i;

            ntriangles = 1;

            circum(x[p1[0]], y[p1[0]], x[p2[0]], y[p2[0]], x[p3[0]], y[p3[0]], ref c_x[0], ref c_y[0], ref c_r[0]);

            for (i = 0; i < npoints; i++)
            {
                int nstack = 0;
                double xp, yp;

                xp = x[i]; yp = y[i];
                for (j = 0; j < ntriangles; j++)
                {
                    double dx = c_x[j] - xp;
                    double dy = c_y[j] - yp;

                    // The comparison with the squared radius is strict, so a point exactly on a
                    // circumcircle keeps that triangle. A collinear triangle has r = 1e12 around
                    // its first point, so any later point within 1e6 units of that point removes
                    // it.
                    if ((dx * dx + dy * dy) < c_r[j])
                    {
                        // Each removed triangle pushes its three edges in winding order: p1-p2,
                        // p2-p3, p3-p1.
                        stack_p1[nstack] = p1[j];
                        stack_p2[nstack] = p2[j];
                        nstack++;

                        stack_p1[nstack] = p2[j];
                        stack_p2[nstack] = p3[j];
                        nstack++;

                        stack_p1[nstack] = p3[j];
                        stack_p2[nstack] = p1[j];
                        nstack++;

                        // Removal swaps the last triangle into slot j and steps j back so the
                        // swapped-in triangle is tested too; triangle order is not kept.
                        ntriangles--;
                        p1[j] = p1[ntriangles];
                        p2[j] = p2[ntriangles];
                        p3[j] = p3[ntriangles];
                        c_x[j] = c_x[ntriangles];
                        c_y[j] = c_y[ntriangles];
                        c_r[j] = c_r[ntriangles];
                        j--;
                    }
                }

                // An edge pushed by two removed triangles lies inside the hole. Only a reversed
                // pair cancels, (a,b) against (b,a), and both copies are marked -1.
                for (j = 0; j < nstack - 1; j++)
                {
                    for (int k = j + 1; k < nstack; k++)
                    {
                        if (stack_p1[j] == stack_p2[k] && stack_p2[j] == stack_p1[k])
                        {
                            stack_p1[j] = -1; stack_p2[j] = -1; stack_p1[k] = -1; stack_p2[k] = -1;
                        }
                    }
                }

                for (j = 0; j < nstack; j++)
                {
                    // Every surviving edge borders the hole and becomes a triangle with the new
                    // point, keeping the edge's direction. A failed circum only bumps
                    // profileLengh; the triangle is still kept.
                    if (stack_p1[j] >= 0 && stack_p2[j] >= 0)
                    {
                        p1[ntriangles] = stack_p1[j];
                        p2[ntriangles] = stack_p2[j];
                        p3[ntriangles] = i;
                        if (!circum(x[p1[ntriangles]], y[p1[ntriangles]], x[p2[ntriangles]], y[p2[ntriangles]],
                            x[p3[ntriangles]], y[p3[ntriangles]], ref c_x[ntriangles], ref c_y[ntriangles], ref c_r[ntriangles]))
                        {
                            profileLengh++;
                        }
                        ntriangles++;
                    }
                }
            }

            for (i = 0; i < ntriangles; i++)
            {
                // Drops every triangle that uses a super-triangle corner, again by swapping in the
                // last one and re-testing the slot.
                if (p1[i] >= npoints || p2[i] >= npoints || p3[i] >= npoints)
                {
                    ntriangles--;
                    p1[i] = p1[ntriangles]; p2[i] = p2[ntriangles]; p3[i] = p3[ntriangles];
                    c_x[i] = c_x[ntriangles]; c_y[i] = c_y[ntriangles]; c_r[i] = c_r[ntriangles];
                    i--;
                }
            }

            // Vertices are written in deduplicated order, which matches the triangle indices. They
            // are narrowed to float with Y negated, which mirrors the mesh and so reverses its
            // winding in XY.
            for (i = 0; i < npoints; i++)
                vertices.Add(new Point3DF((float)x[i], -(float)y[i], (float)h[i]));

            for (i = 0; i < ntriangles; i++)
            {
                indices.Add(p1[i]);
                indices.Add(p2[i]);
                indices.Add(p3[i]);
            }
        }

        /// <summary>
        /// Groups the outlines of every entity in a .dwg by layer name, one UnderlayDxfLayer per
        /// name, then moves and scales each layer on its own. The returned layers come from dict,
        /// which only the .dwg branch fills; the .dxf branch collects into the local paths list.
        /// </summary>
        internal static List<UnderlayDxfLayer> ReadDxfLayerList(object[] param)
        {
            if (param.Length == 0)
                return null;
            if (!(param[0] is string))
                return null;
            string fileName = param[0] as string;

            var dict = new Dictionary<string, UnderlayDxfLayer>();

            string extension = Path.GetExtension(fileName);
            List<GeneralPath> paths = new List<GeneralPath>();

            // Fixed offsets that GetEntityOutline subtracts from every vertex.
            double minX = 10000;
            double minY = 10000;
            switch (extension)
            {
                case ".dwg":
                    using (DwgReader cadreader = new DwgReader(fileName)) {
                        CadDocument cadDoc = cadreader.Read();

                        var formSelestAndName = new global::DxfConvert.Import.FormSelectLayer();
                           foreach (global::ACadSharp.Entities.Entity entity in cadDoc.Entities)
                           {

                           string layerName = entity.Layer.Name;

                           // A layer is created on its first entity, even when that entity has no
                           // outline, so a returned layer can have an empty path.
                           if ( !dict.ContainsKey(layerName))
                           {
                              var layer = new UnderlayDxfLayer(new GeneralPath(), layerName, true);

                              dict.Add(layerName, layer);
                           }

                           var shape = GetEntityOutline(entity, minX, minY);

                           if (shape != null)
                              dict[layerName].GeneralPath.Append(shape, false);
                        }

                        foreach (KeyValuePair<string, UnderlayDxfLayer> item in dict)
                        {
                           var layer = item.Value;

                           Rectangle2D bounds = layer.GeneralPath.GetBounds();
                           // Each layer is scaled on its own so its width becomes 1000, which
                           // drops the relative size and position between layers. A zero-width
                           // layer is scaled by its height instead.
                           double scale = bounds.Width > 0 ? 1000 / bounds.Width
                              : (bounds.Height > 0 ? 1000 / bounds.Height : 1);
                           // The path is translated first so the bounds' lower corner sits at the
                           // origin, then scaled. Example: a layer from x = 100 to 350 moves to
                           // 0..250, and scale 4 gives 0..1000.
                           AffineTransform af1 = AffineTransform.GetTranslateInstance(-(float)bounds.MinX, -(float)bounds.MinY);
                           layer.GeneralPath.Transform(af1);

                           AffineTransform af2 = AffineTransform.GetScaleInstance(scale, scale);
                           layer.GeneralPath.Transform(af2);
                        }
                    }
                break;

                case ".dxf":
                    {
                        using (DxfReader cadreader = new DxfReader(fileName))
                        {
                            CadDocument cadDoc = cadreader.Read();
                            foreach (var entity in cadDoc.Entities)
                            {
                                paths.Add(GetLWpolyline(entity));
                            }
                        }
                    }
                    break;
            }
            return new List<UnderlayDxfLayer>(dict.Values);
        }

      /// <summary>
      /// A POLYLINE's vertices as a surface, triangulated in XY with Z as height. Other entities,
      /// and polylines that give no triangle, give null.
      /// </summary>
      private static MaterialObejct3D Get3DEntity(Entity entity)
      {
         // Only POLYLINE entities become meshes; this check does not admit LWPOLYLINE.
         if (entity.ObjectType != ObjectType.POLYLINE)
            return null;

         var vertices = new Point3DFCollection();
         var indices = new Int32Collection();
         Triangulate(((Polyline)entity).Vertices, ref indices, ref vertices);
         // When the real points form no triangle, as with an empty polyline, the result is null,
         // which Read3DObject skips.
         if (indices.Count == 0)
            return null;

         return new MaterialObejct3D(new Material(), new IndexedFaceSet(vertices, indices, new Vector3DFCollection(), null));
      }

      /// <summary>
      /// The outline of a polyline entity, moved by (-minX, -minY) and projected onto the
      /// underlay plane; null for other entities.
      /// </summary>
      private static GeneralPath GetEntityOutline(Entity entity, double minX, double minY)
      {
         var points = new List<Point3D>();
         bool closed = false;
         // LwPolyline vertices are placed at Z = 0, while Polyline keeps each vertex's Z before
         // projection. Both are shifted by (-minX, -minY).
         if (entity is LwPolyline lwPolyline)
         {
            foreach (var v in lwPolyline.Vertices)
               points.Add(new Point3D(v.Location.X - minX, v.Location.Y - minY, 0));
            closed = lwPolyline.IsClosed;
         }
         else if (entity is Polyline polyline)
         {
            foreach (var v in polyline.Vertices)
               points.Add(new Point3D(v.Location.X - minX, v.Location.Y - minY, v.Location.Z));
            closed = polyline.IsClosed;
         }
         if (points.Count == 0)
            return null;

         var path = new GeneralPath();
         // The first point starts the subpath and the rest are joined in order. The entity's
         // IsClosed flag decides whether the path is closed back to the first point.
         path.MoveTo(_projectPlane.Project(points[0]));
         for (int i = 1; i < points.Count; i++)
            path.LineTo(_projectPlane.Project(points[i]));
         if (closed)
            path.ClosePath();
         return path;
      }

        /// <summary>
        /// Static and shared by every outline; its second direction is the negated Y axis.
        /// </summary>
        private static Plane _projectPlane = new Plane(Point3D.Zero, Vector3D.OrtX, -Vector3D.OrtY);
    }
}
