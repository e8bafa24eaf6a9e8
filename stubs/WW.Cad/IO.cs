// Stand-in for CadLib's file formats (namespace WW.Cad.IO): ASCII DXF is read and written for
// real (AutoCAD R12 layout on writing), PDF pages are written from the wireframe drawing, and DWG
// (a closed binary format) is reported as not supported.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using DxfStandIn;
using WW.Cad.Drawing;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;
using WW.Drawing;
using WW.Math;
using WW.Math.Geometry;

namespace WW.Cad.IO
{
    public static class DwgReader
    {
        public static DxfModel Read(string fileName)
        {
            // CadLib reads DWG files into a model. This stub throws for every file name, so a
            // caller can only load drawings through DxfReader.
            throw new NotSupportedException("DWG files are not supported; save the drawing as DXF: " + fileName);
        }
    }

    public static class DwgWriter
    {
        public static void Write(string fileName, DxfModel model)
        {
            // CadLib writes DWG, but this stub always throws before opening the file, so no output
            // file is created.
            throw new NotSupportedException("DWG files are not supported; export as DXF: " + fileName);
        }
    }

    /// <summary>
    /// Reads layers, blocks and the entities LINE, ARC, CIRCLE, LWPOLYLINE, POLYLINE (2D and
    /// polyface mesh), 3DFACE, INSERT, TEXT, 3DSOLID and REGION. Other entities are skipped.
    /// </summary>
    public static class DxfReader
    {
        public static DxfModel Read(string fileName)
        {
            DxfGroupReader reader = DxfGroupReader.Open(fileName);
            var model = new DxfModel();
            var inserts = new List<KeyValuePair<DxfInsert, string>>();
            while (reader.Next())
            {
                if (!reader.Is(0, "SECTION"))
                    continue;
                if (!reader.Next() || reader.Code != 2)
                    continue;
                string section = reader.Value.Trim().ToUpperInvariant();
                if (section == "TABLES")
                    ReadTables(reader, model);
                else if (section == "BLOCKS")
                    ReadBlocks(reader, model, inserts);
                else if (section == "ENTITIES")
                    ReadEntities(reader, model, model.Entities, inserts, "ENDSEC");
            }
            foreach (KeyValuePair<DxfInsert, string> insert in inserts)
            {
                model.Blocks.TryGetValue(insert.Value, out DxfBlock block);
                insert.Key.Block = block;
            }
            return model;
        }

        private static void ReadTables(DxfGroupReader reader, DxfModel model)
        {
            while (reader.Next() && !reader.Is(0, "ENDSEC"))
            {
                if (!reader.Is(0, "LAYER"))
                    continue;
                string name = null;
                short color = 7;
                while (reader.Next() && reader.Code != 0)
                {
                    if (reader.Code == 2)
                        name = reader.Text;
                    else if (reader.Code == 62)
                        color = (short)System.Math.Abs(reader.Int);
                }
                reader.PushBack();
                if (name != null && !model.Layers.Contains(name))
                    model.Layers.Add(new DxfLayer(name) { ColorIndex = color });
            }
        }

        private static void ReadBlocks(DxfGroupReader reader, DxfModel model, List<KeyValuePair<DxfInsert, string>> inserts)
        {
            while (reader.Next() && !reader.Is(0, "ENDSEC"))
            {
                if (!reader.Is(0, "BLOCK"))
                    continue;
                string name = null;
                double x = 0, y = 0, z = 0;
                while (reader.Next() && reader.Code != 0)
                {
                    switch (reader.Code)
                    {
                        case 2: name = reader.Text; break;
                        case 10: x = reader.Double; break;
                        case 20: y = reader.Double; break;
                        case 30: z = reader.Double; break;
                    }
                }
                reader.PushBack();
                var block = new DxfBlock(name ?? string.Empty) { BasePoint = new Point3D(x, y, z) };
                ReadEntities(reader, model, block.Entities, inserts, "ENDBLK");
                reader.SkipToNextZero();
                if (name != null)
                    model.Blocks[name] = block;
            }
        }

        private static void ReadEntities(DxfGroupReader reader, DxfModel model, List<DxfEntity> target, List<KeyValuePair<DxfInsert, string>> inserts, string end)
        {
            while (reader.Next())
            {
                if (reader.Code != 0)
                    continue;
                string type = reader.Value.Trim().ToUpperInvariant();
                if (type == end || type == "ENDSEC")
                {
                    if (type == "ENDSEC" && end != "ENDSEC")
                        reader.PushBack();
                    return;
                }
                DxfEntity entity = ReadEntity(reader, model, type, inserts);
                if (entity != null)
                    target.Add(entity);
            }
        }

        private static DxfEntity ReadEntity(DxfGroupReader reader, DxfModel model, string type, List<KeyValuePair<DxfInsert, string>> inserts)
        {
            var groups = new List<KeyValuePair<int, string>>();
            string layerName = "0";
            short color = 256;
            double nx = 0, ny = 0, nz = 1;
            while (reader.Next() && reader.Code != 0)
            {
                switch (reader.Code)
                {
                    case 8: layerName = reader.Text; break;
                    case 62: color = (short)reader.Int; break;
                    case 210: nx = reader.Double; break;
                    case 220: ny = reader.Double; break;
                    case 230: nz = reader.Double; break;
                    default: groups.Add(new KeyValuePair<int, string>(reader.Code, reader.Value)); break;
                }
            }
            reader.PushBack();

            DxfEntity entity;
            switch (type)
            {
                case "LINE":
                    entity = new DxfLine { Start = Point(groups, 10), End = Point(groups, 11) };
                    break;
                case "ARC":
                // CadLib has a separate circle entity. Here a CIRCLE becomes a DxfArc from 0 to
                // 2π, so it is written back as an ARC from 0 to 360 degrees, not as a CIRCLE.
                case "CIRCLE":
                    entity = new DxfArc
                    {
                        Center = Point(groups, 10),
                        Radius = Number(groups, 40, 0),
                        StartAngle = type == "ARC" ? Number(groups, 50, 0) * System.Math.PI / 180 : 0,
                        EndAngle = type == "ARC" ? Number(groups, 51, 0) * System.Math.PI / 180 : 2 * System.Math.PI,
                    };
                    break;
                case "LWPOLYLINE":
                    var lw = new DxfPolyline2D { Closed = ((int)Number(groups, 70, 0) & 1) != 0, Elevation = Number(groups, 38, 0) };
                    // Bulge groups (42) are not read, so an arc segment of a lightweight polyline
                    // comes back as a straight chord between its vertices. CadLib keeps the
                    // bulges.
                    for (int i = 0; i < groups.Count; i++)
                        if (groups[i].Key == 10)
                            lw.Vertices.Add(new Point2D(Parse(groups[i].Value), i + 1 < groups.Count && groups[i + 1].Key == 20 ? Parse(groups[i + 1].Value) : 0));
                    entity = lw;
                    break;
                case "POLYLINE":
                    entity = ReadPolyline(reader, groups);
                    break;
                case "3DFACE":
                    var face = new Dxf3DFace();
                    for (int i = 0; i < 4; i++)
                        face.Points[i] = Point(groups, 10 + i);
                    entity = face;
                    break;
                case "INSERT":
                    var insert = new DxfInsert
                    {
                        InsertionPoint = Point(groups, 10),
                        ScaleFactor = new Vector3D(Number(groups, 41, 1), Number(groups, 42, 1), Number(groups, 43, 1)),
                        Rotation = Number(groups, 50, 0) * System.Math.PI / 180,
                    };
                    inserts.Add(new KeyValuePair<DxfInsert, string>(insert, DxfText(groups, 2)));
                    // CadLib reads the ATTRIB entities that follow an INSERT whose group 66 is 1
                    // and keeps them on the insert. This stub skips them up to SEQEND, so
                    // attribute values are lost on reading and missing when the model is written
                    // again.
                    if ((int)Number(groups, 66, 0) == 1)
                        SkipSequence(reader);
                    entity = insert;
                    break;
                case "TEXT":
                    entity = new DxfText { Position = Point(groups, 10), Height = Number(groups, 40, 1), Text = DxfText(groups, 1) ?? string.Empty };
                    break;
                case "3DSOLID":
                    entity = new Dxf3DSolid();
                    break;
                case "REGION":
                    entity = new DxfRegion();
                    break;
                default:
                    return null;
            }
            if (entity == null)
                return null;
            if (!model.Layers.Contains(layerName))
                model.Layers.Add(new DxfLayer(layerName));
            entity.Layer = model.Layers[layerName];
            entity.Color = new EntityColor(color);
            entity.Normal = new Vector3D(nx, ny, nz);
            return entity;
        }

        /// <summary>Reads the VERTEX entities up to SEQEND of a POLYLINE.</summary>
        private static DxfEntity ReadPolyline(DxfGroupReader reader, List<KeyValuePair<int, string>> header)
        {
            int flags = (int)Number(header, 70, 0);
            var vertices = new List<KeyValuePair<int, Point3D>>();
            var faces = new List<int[]>();
            while (reader.Next())
            {
                if (reader.Code != 0)
                    continue;
                string type = reader.Value.Trim().ToUpperInvariant();
                if (type != "VERTEX")
                {
                    if (type != "SEQEND")
                        reader.PushBack();
                    else
                        reader.SkipToNextZero();
                    break;
                }
                var groups = new List<KeyValuePair<int, string>>();
                while (reader.Next() && reader.Code != 0)
                    groups.Add(new KeyValuePair<int, string>(reader.Code, reader.Value));
                reader.PushBack();
                int vertexFlags = (int)Number(groups, 70, 0);
                if ((flags & 64) != 0 && (vertexFlags & 128) != 0 && (vertexFlags & 64) == 0)
                    faces.Add(new[] { (int)Number(groups, 71, 0), (int)Number(groups, 72, 0), (int)Number(groups, 73, 0), (int)Number(groups, 74, 0) });
                else
                    vertices.Add(new KeyValuePair<int, Point3D>(vertexFlags, Point(groups, 10)));
            }

            if ((flags & 64) != 0)
            {
                var mesh = new DxfPolyfaceMesh();
                foreach (KeyValuePair<int, Point3D> v in vertices)
                    mesh.Vertices.Add(new DxfVertex3D(v.Value.X, v.Value.Y, v.Value.Z));
                foreach (int[] indices in faces)
                {
                    var corners = new List<DxfVertex3D>();
                    foreach (int index in indices)
                    {
                        int i = System.Math.Abs(index) - 1;
                        if (index != 0 && i < mesh.Vertices.Count)
                            corners.Add(mesh.Vertices[i]);
                    }
                    if (corners.Count >= 3)
                        mesh.Faces.Add(new DxfMeshFace(corners.ToArray()));
                }
                return mesh;
            }
            if ((flags & (8 | 16)) != 0)
                return null; // 3D polylines and polygon meshes are not modelled by this stand-in
            var polyline = new DxfPolyline2D { Closed = (flags & 1) != 0, Elevation = Point(header, 10).Z };
            foreach (KeyValuePair<int, Point3D> v in vertices)
                polyline.Vertices.Add(new Point2D(v.Value.X, v.Value.Y));
            return polyline;
        }

        private static void SkipSequence(DxfGroupReader reader)
        {
            while (reader.Next())
            {
                if (reader.Is(0, "SEQEND"))
                {
                    reader.SkipToNextZero();
                    return;
                }
            }
        }

        private static double Parse(string value)
        {
            return double.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static double Number(List<KeyValuePair<int, string>> groups, int code, double defaultValue)
        {
            foreach (KeyValuePair<int, string> group in groups)
                if (group.Key == code)
                    return Parse(group.Value);
            return defaultValue;
        }

        private static string DxfText(List<KeyValuePair<int, string>> groups, int code)
        {
            foreach (KeyValuePair<int, string> group in groups)
                if (group.Key == code)
                    return DxfGroupReader.DecodeUnicode(group.Value.Trim());
            return null;
        }

        private static Point3D Point(List<KeyValuePair<int, string>> groups, int xCode)
        {
            return new Point3D(Number(groups, xCode, 0), Number(groups, xCode + 10, 0), Number(groups, xCode + 20, 0));
        }
    }

    /// <summary>Writes a model as an ASCII DXF file in the AutoCAD R12 (AC1009) layout.</summary>
    public static class DxfWriter
    {
        public static void Write(string fileName, DxfModel model, bool binary)
        {
            // CadLib writes binary DXF when this flag is set. Here the flag only throws, before
            // any file is created, so only ASCII output is possible.
            if (binary)
                throw new NotSupportedException("Binary DXF is not supported; write ASCII DXF.");
            using (var stream = File.Create(fileName))
            using (var writer = new StreamWriter(stream, Encoding.ASCII))
                new DxfGroupWriter(writer).WriteModel(model);
        }
    }

    internal sealed class DxfGroupWriter
    {
        private readonly TextWriter writer;

        public DxfGroupWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        private void Group(int code, string value)
        {
            writer.Write(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
            writer.Write("\r\n");
            writer.Write(value);
            writer.Write("\r\n");
        }

        private void Group(int code, double value)
        {
            string text = value.ToString("R", CultureInfo.InvariantCulture);
            if (text.IndexOf('.') < 0 && text.IndexOf('E') < 0)
                text += ".0";
            Group(code, text);
        }

        private void Group(int code, int value)
        {
            Group(code, value.ToString(CultureInfo.InvariantCulture).PadLeft(6));
        }

        /// <summary>Names and text in ASCII: other characters as \U+XXXX.</summary>
        private void Text(int code, string value)
        {
            var sb = new StringBuilder();
            foreach (char c in value ?? string.Empty)
            {
                if (c >= 32 && c < 127)
                    sb.Append(c);
                else
                    sb.Append("\\U+").Append(((int)c).ToString("X4", CultureInfo.InvariantCulture));
            }
            Group(code, sb.ToString());
        }

        private void Point(int xCode, double x, double y, double z)
        {
            Group(xCode, x);
            Group(xCode + 10, y);
            Group(xCode + 20, z);
        }

        public void WriteModel(DxfModel model)
        {
            // Layer table: the model's layers and those the entities name.
            var layers = new List<DxfLayer>(model.Layers);
            var blocks = new List<DxfBlock>();
            CollectReferences(model.Entities, layers, blocks);

            Group(0, "SECTION");
            Group(2, "HEADER");
            Group(9, "$ACADVER");
            Group(1, "AC1009");
            Group(9, "$DWGCODEPAGE");
            Group(3, "ANSI_1252");
            Group(0, "ENDSEC");

            Group(0, "SECTION");
            Group(2, "TABLES");
            Group(0, "TABLE");
            Group(2, "LTYPE");
            Group(70, 1);
            Group(0, "LTYPE");
            Group(2, "CONTINUOUS");
            Group(70, 0);
            Group(3, "Solid line");
            Group(72, 65);
            Group(73, 0);
            Group(40, 0.0);
            Group(0, "ENDTAB");
            Group(0, "TABLE");
            Group(2, "LAYER");
            Group(70, layers.Count);
            foreach (DxfLayer layer in layers)
            {
                Group(0, "LAYER");
                Text(2, layer.Name);
                Group(70, 0);
                Group(62, (int)layer.ColorIndex);
                Group(6, "CONTINUOUS");
            }
            Group(0, "ENDTAB");
            Group(0, "ENDSEC");

            Group(0, "SECTION");
            Group(2, "BLOCKS");
            foreach (DxfBlock block in blocks)
            {
                Group(0, "BLOCK");
                Group(8, "0");
                Text(2, block.Name);
                Group(70, 0);
                Point(10, block.BasePoint.X, block.BasePoint.Y, block.BasePoint.Z);
                Text(3, block.Name);
                foreach (DxfEntity entity in block.Entities)
                    WriteEntity(entity);
                Group(0, "ENDBLK");
                Group(8, "0");
            }
            Group(0, "ENDSEC");

            Group(0, "SECTION");
            Group(2, "ENTITIES");
            foreach (DxfEntity entity in model.Entities)
                WriteEntity(entity);
            Group(0, "ENDSEC");
            Group(0, "EOF");
        }

        private static void CollectReferences(IEnumerable<DxfEntity> entities, List<DxfLayer> layers, List<DxfBlock> blocks)
        {
            foreach (DxfEntity entity in entities)
            {
                if (entity.Layer != null && !layers.Exists(l => string.Equals(l.Name, entity.Layer.Name, StringComparison.OrdinalIgnoreCase)))
                    layers.Add(entity.Layer);
                if (entity is DxfInsert insert && insert.Block != null && !blocks.Contains(insert.Block))
                {
                    blocks.Add(insert.Block);
                    CollectReferences(insert.Block.Entities, layers, blocks);
                }
            }
            if (!layers.Exists(l => l.Name == "0"))
                layers.Insert(0, new DxfLayer("0"));
        }

        private void Common(string type, DxfEntity entity)
        {
            Group(0, type);
            Text(8, entity.Layer?.Name ?? "0");
            if (!entity.Color.IsByLayer)
                Group(62, (int)entity.Color.Index);
        }

        private void Extrusion(DxfEntity entity)
        {
            if (entity.Normal.X != 0 || entity.Normal.Y != 0 || entity.Normal.Z != 1)
                Point(210, entity.Normal.X, entity.Normal.Y, entity.Normal.Z);
        }

        private void WriteEntity(DxfEntity entity)
        {
            switch (entity)
            {
                case DxfLine line:
                    Common("LINE", line);
                    Point(10, line.Start.X, line.Start.Y, line.Start.Z);
                    Point(11, line.End.X, line.End.Y, line.End.Z);
                    break;
                case DxfArc arc:
                    Common("ARC", arc);
                    Point(10, arc.Center.X, arc.Center.Y, arc.Center.Z);
                    Group(40, arc.Radius);
                    Group(50, arc.StartAngle * 180 / System.Math.PI);
                    Group(51, arc.EndAngle * 180 / System.Math.PI);
                    Extrusion(arc);
                    break;
                case DxfPolyline2D polyline:
                    Common("POLYLINE", polyline);
                    Group(66, 1);
                    Point(10, 0, 0, polyline.Elevation);
                    Group(70, polyline.Closed ? 1 : 0);
                    Extrusion(polyline);
                    foreach (Point2D v in polyline.Vertices)
                    {
                        Common("VERTEX", polyline);
                        Point(10, v.X, v.Y, polyline.Elevation);
                    }
                    Common("SEQEND", polyline);
                    break;
                case DxfPolyfaceMesh mesh:
                    Common("POLYLINE", mesh);
                    Group(66, 1);
                    Point(10, 0, 0, 0);
                    Group(70, 64);
                    Group(71, mesh.Vertices.Count);
                    Group(72, mesh.Faces.Count);
                    foreach (DxfVertex3D v in mesh.Vertices)
                    {
                        Common("VERTEX", mesh);
                        Point(10, v.X, v.Y, v.Z);
                        Group(70, 192);
                    }
                    foreach (DxfMeshFace face in mesh.Faces)
                    {
                        Common("VERTEX", mesh);
                        Point(10, 0, 0, 0);
                        Group(70, 128);
                        for (int i = 0; i < face.Corners.Count && i < 4; i++)
                        {
                            int index = mesh.Vertices.IndexOf(face.Corners[i].Vertex);
                            if (index < 0)
                                throw new InvalidOperationException("A face of the polyface mesh uses a vertex that is not in the mesh.");
                            Group(71 + i, index + 1);
                        }
                    }
                    Common("SEQEND", mesh);
                    break;
                case Dxf3DFace face3D:
                    Common("3DFACE", face3D);
                    for (int i = 0; i < 4; i++)
                        Point(10 + i, face3D.Points[i].X, face3D.Points[i].Y, face3D.Points[i].Z);
                    break;
                case DxfInsert insert when insert.Block != null:
                    Common("INSERT", insert);
                    Text(2, insert.Block.Name);
                    Point(10, insert.InsertionPoint.X, insert.InsertionPoint.Y, insert.InsertionPoint.Z);
                    Group(41, insert.ScaleFactor.X);
                    Group(42, insert.ScaleFactor.Y);
                    Group(43, insert.ScaleFactor.Z);
                    Group(50, insert.Rotation * 180 / System.Math.PI);
                    Extrusion(insert);
                    break;
                case DxfText text:
                    Common("TEXT", text);
                    Point(10, text.Position.X, text.Position.Y, text.Position.Z);
                    Group(40, text.Height);
                    Text(1, text.Text);
                    break;
                default:
                    // ACIS bodies (3DSOLID, REGION) have no place in an R12 file and are left out.
                    break;
            }
        }
    }

    /// <summary>Writes the wireframe drawing of models as the pages of a PDF document.</summary>
    public class PdfExporter
    {
        private readonly Stream stream;
        private readonly List<KeyValuePair<PaperSize, string>> pages = new List<KeyValuePair<PaperSize, string>>();

        public PdfExporter(Stream stream)
        {
            this.stream = stream ?? throw new ArgumentNullException(nameof(stream));
        }

        /// <summary>
        /// Adds a page with the model drawn through the transform, which maps drawing units to PDF
        /// points (1/72 inch) from the lower left corner of the paper.
        /// </summary>
        public void DrawPage(DxfModel model, GraphicsConfig config, Matrix4D to2DTransform, PaperSize paperSize)
        {
            var collector = new PdfPathCollector();
            model.Draw(new DrawContext.Wireframe.ModelSpace(model, config, to2DTransform), collector);
            pages.Add(new KeyValuePair<PaperSize, string>(paperSize, collector.Content.ToString()));
        }

        public void EndDocument()
        {
            var offsets = new List<long>();
            var body = new MemoryStream();
            void Obj(string text)
            {
                offsets.Add(body.Position);
                byte[] bytes = Encoding.ASCII.GetBytes((offsets.Count) + " 0 obj\n" + text + "\nendobj\n");
                body.Write(bytes, 0, bytes.Length);
            }

            byte[] head = Encoding.ASCII.GetBytes("%PDF-1.4\n");
            body.Write(head, 0, head.Length);
            var kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
                kids.Append(3 + 2 * i).Append(" 0 R ");
            Obj("<< /Type /Catalog /Pages 2 0 R >>");
            Obj("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            for (int i = 0; i < pages.Count; i++)
            {
                string width = (pages[i].Key.Width * 0.72).ToString("0.##", CultureInfo.InvariantCulture);
                string height = (pages[i].Key.Height * 0.72).ToString("0.##", CultureInfo.InvariantCulture);
                Obj("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] /Contents " + (4 + 2 * i) + " 0 R >>");
                string content = pages[i].Value;
                Obj("<< /Length " + Encoding.ASCII.GetByteCount(content) + " >>\nstream\n" + content + "\nendstream");
            }
            long xref = body.Position;
            var trailer = new StringBuilder();
            trailer.Append("xref\n0 ").Append(offsets.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long offset in offsets)
                trailer.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            trailer.Append("trailer\n<< /Size ").Append(offsets.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            byte[] tail = Encoding.ASCII.GetBytes(trailer.ToString());
            body.Write(tail, 0, tail.Length);
            body.Position = 0;
            body.CopyTo(stream);
            stream.Flush();
        }

        private sealed class PdfPathCollector : BaseWireframeGraphicsFactory
        {
            public readonly StringBuilder Content = new StringBuilder("0.5 w\n");

            private void Color(ArgbColor color)
            {
                Content.Append(Num(color.R / 255.0)).Append(' ').Append(Num(color.G / 255.0)).Append(' ').Append(Num(color.B / 255.0)).Append(" RG\n");
            }

            private static string Num(double value)
            {
                return value.ToString("0.###", CultureInfo.InvariantCulture);
            }

            public override void CreateLine(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, Vector4D start, Vector4D end)
            {
                Color(color);
                Content.Append(Num(start.X)).Append(' ').Append(Num(start.Y)).Append(" m ")
                       .Append(Num(end.X)).Append(' ').Append(Num(end.Y)).Append(" l S\n");
            }

            /// <summary>
            /// Both fill and correctForBackgroundColor are ignored here. Every polyline is only
            /// stroked with the PDF S operator, so areas that CadLib's exporter would fill appear
            /// only as their outlines.
            /// </summary>
            public override void CreatePath(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
            {
                Color(color);
                foreach (Polyline4D polyline in polylines)
                {
                    for (int i = 0; i < polyline.Count; i++)
                        Content.Append(Num(polyline[i].X)).Append(' ').Append(Num(polyline[i].Y)).Append(i == 0 ? " m " : " l ");
                    Content.Append(polyline.Closed ? "h S\n" : "S\n");
                }
            }
        }
    }
}
