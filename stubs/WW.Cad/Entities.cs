// Stand-in for CadLib's entities (namespace WW.Cad.Model.Entities): the entity types
// 036_DxfConvert creates or tests for, each able to draw itself as wireframe and to be written
// to and read from DXF.
using System;
using System.Collections.Generic;
using WW.Cad.Drawing;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;
using WW.Drawing;
using WW.Math;
using WW.Math.Geometry;

namespace WW.Cad.Model.Entities
{
    public abstract class DxfEntity
    {
        public DxfLayer Layer { get; set; }
        public EntityColor Color { get; set; } = EntityColors.ByLayer;

        /// <summary>Extrusion direction of planar entities (their object coordinate system).</summary>
        internal Vector3D Normal { get; set; } = new Vector3D(0, 0, 1);

        /// <summary>
        /// In CadLib every modelled entity type draws itself, text included. Here this base body is
        /// empty, so any type that does not override it adds nothing to the wireframe.
        /// </summary>
        internal virtual void Draw(DrawContext.Wireframe context, Matrix4D transform, BaseWireframeGraphicsFactory factory)
        {
        }

        internal static void DrawEntity(DxfEntity entity, DrawContext.Wireframe context, Matrix4D transform, BaseWireframeGraphicsFactory factory)
        {
            factory.BeginEntity(entity, context);
            entity.Draw(context, transform, factory);
        }

        internal ArgbColor GetColor(DrawContext.Wireframe context)
        {
            short index = Color.IsByLayer ? (Layer?.ColorIndex ?? (short)7) : Color.Index;
            return context.Config.ToArgb(index);
        }

        /// <summary>Hands one polyline (points in entity coordinates) to the factory.</summary>
        internal void DrawPolyline(DrawContext.Wireframe context, Matrix4D transform, BaseWireframeGraphicsFactory factory, IEnumerable<Point3D> points, bool closed)
        {
            var polyline = new Polyline4D(closed);
            foreach (Point3D p in points)
                polyline.Add(transform.Transform(p.X, p.Y, p.Z));
            if (polyline.Count > 0)
                factory.CreatePath(this, context, GetColor(context), false, new List<Polyline4D> { polyline }, false, true);
        }
    }

    public class DxfLine : DxfEntity
    {
        internal DxfLine()
        {
        }

        public DxfLine(Point2D start, Point2D end) : this(EntityColors.ByLayer, start, end)
        {
        }

        public DxfLine(EntityColor color, Point2D start, Point2D end)
            : this(color, new Point3D(start.X, start.Y, 0), new Point3D(end.X, end.Y, 0))
        {
        }

        public DxfLine(EntityColor color, Point3D start, Point3D end)
        {
            Color = color;
            Start = start;
            End = end;
        }

        internal Point3D Start { get; set; }
        internal Point3D End { get; set; }

        internal override void Draw(DrawContext.Wireframe context, Matrix4D transform, BaseWireframeGraphicsFactory factory)
        {
            factory.CreateLine(this, context, GetColor(context), false,
                transform.Transform(Start.X, Start.Y, Start.Z), transform.Transform(End.X, End.Y, End.Z));
        }
    }

    /// <summary>Circular arc in its object coordinate system; angles in radians, counter-clockwise.</summary>
    public class DxfArc : DxfEntity
    {
        public Point3D Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

        internal override void Draw(DrawContext.Wireframe context, Matrix4D transform, BaseWireframeGraphicsFactory factory)
        {
            double sweep = EndAngle - StartAngle;
            while (sweep <= 0)
                sweep += 2 * System.Math.PI;
            bool full = sweep >= 2 * System.Math.PI - 1e-12;
            int segments = System.Math.Max(2, (int)System.Math.Ceiling(context.Config.NoOfArcLineSegments * sweep / (2 * System.Math.PI)));
            var points = new List<Point3D>();
            for (int i = 0; i <= (full ? segments - 1 : segments); i++)
            {
                double angle = StartAngle + sweep * i / segments;
                points.Add(new Point3D(Center.X + Radius * System.Math.Cos(angle), Center.Y + Radius * System.Math.Sin(angle), Center.Z));
            }
            DrawPolyline(context, transform * Matrix4D.FromNormal(Normal), factory, points, full);
        }
    }

    /// <summary>Polyline of straight segments in its object coordinate system (bulges are not kept).</summary>
    public class DxfPolyline2D : DxfEntity
    {
        internal DxfPolyline2D()
        {
        }

        public DxfPolyline2D(IEnumerable<Point2D> vertices)
        {
            Vertices.AddRange(vertices);
        }

        public bool Closed { get; set; }
        internal List<Point2D> Vertices { get; } = new List<Point2D>();
        internal double Elevation { get; set; }

        internal override void Draw(DrawContext.Wireframe context, Matrix4D transform, BaseWireframeGraphicsFactory factory)
        {
            var points = new List<Point3D>();
            foreach (Point2D v in Vertices)
                points.Add(new Point3D(v.X, v.Y, Elevation));
            DrawPolyline(context, transform * Matrix4D.FromNormal(Normal), factory, points, Closed);
        }
    }

    public class DxfVertex3D
    {
        public DxfVertex3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public class DxfMeshFace
    {
        public DxfMeshFace(params DxfVertex3D[] vertices)
        {
            foreach (DxfVertex3D vertex in vertices)
                Corners.Add(new Corner(vertex));
        }

        public List<Corner> Corners { get; } = new List<Corner>();

        public class Corner
        {
            internal Corner(DxfVertex3D vertex)
            {
                Vertex = vertex;
            }

            public DxfVertex3D Vertex { get; }
        }
    }

    /// <summary>Mesh of shared vertices and faces of three or four of them.</summary>
    public class DxfPolyfaceMesh : DxfEntity
    {
        public List<DxfVertex3D> Vertices { get; } = new List<DxfVertex3D>();
        public List<DxfMeshFace> Faces { get; } = new List<DxfMeshFace>();

        internal override void Draw(DrawContext.Wireframe context, Matrix4D transform, BaseWireframeGraphicsFactory factory)
        {
            foreach (DxfMeshFace face in Faces)
            {
                var points = new List<Point3D>();
                foreach (DxfMeshFace.Corner corner in face.Corners)
                    points.Add(new Point3D(corner.Vertex.X, corner.Vertex.Y, corner.Vertex.Z));
                DrawPolyline(context, transform, factory, points, true);
            }
        }
    }

    /// <summary>Three- or four-sided face; a triangle repeats its third point as the fourth.</summary>
    public class Dxf3DFace : DxfEntity
    {
        internal Dxf3DFace()
        {
        }

        public Point3D[] Points { get; } = new Point3D[4];

        internal override void Draw(DrawContext.Wireframe context, Matrix4D transform, BaseWireframeGraphicsFactory factory)
        {
            var points = new List<Point3D>(Points);
            if (points[3].X == points[2].X && points[3].Y == points[2].Y && points[3].Z == points[2].Z)
                points.RemoveAt(3);
            DrawPolyline(context, transform, factory, points, true);
        }
    }

    /// <summary>ACIS solid. Its body needs a solid modeler, which this stand-in has not: it draws nothing.</summary>
    public class Dxf3DSolid : DxfEntity
    {
        internal Dxf3DSolid()
        {
        }
    }

    /// <summary>ACIS region. As for solids, its body is not drawn by this stand-in.</summary>
    public class DxfRegion : DxfEntity
    {
        internal DxfRegion()
        {
        }
    }

    /// <summary>Single-line text. No fonts here: text is read and written but not drawn.</summary>
    public class DxfText : DxfEntity
    {
        internal DxfText()
        {
        }

        internal string Text { get; set; } = string.Empty;
        internal Point3D Position { get; set; }
        internal double Height { get; set; } = 1;
    }

    /// <summary>Block reference: the block's entities placed, scaled and turned.</summary>
    public class DxfInsert : DxfEntity
    {
        internal DxfInsert()
        {
        }

        public DxfBlock Block { get; internal set; }
        internal Point3D InsertionPoint { get; set; }
        internal Vector3D ScaleFactor { get; set; } = new Vector3D(1, 1, 1);
        internal double Rotation { get; set; }

        internal Matrix4D BlockTransform()
        {
            Point3D basePoint = Block?.BasePoint ?? new Point3D();
            return Matrix4D.FromNormal(Normal)
                * Matrix4D.Translation(InsertionPoint.X, InsertionPoint.Y, InsertionPoint.Z)
                * Matrix4D.RotationZ(Rotation)
                * Matrix4D.Scaling(ScaleFactor.X, ScaleFactor.Y, ScaleFactor.Z)
                * Matrix4D.Translation(-basePoint.X, -basePoint.Y, -basePoint.Z);
        }

        internal override void Draw(DrawContext.Wireframe context, Matrix4D transform, BaseWireframeGraphicsFactory factory)
        {
            if (Block == null)
                return;
            factory.BeginInsert(this);
            Matrix4D blockTransform = transform * BlockTransform();
            foreach (DxfEntity entity in Block.Entities)
                DrawEntity(entity, context, blockTransform, factory);
        }
    }
}
