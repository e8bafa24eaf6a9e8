// Stand-in for ACadSharp: the document model, entities and readers that 036_DxfConvert
// (DxfConvert.CADNet.ACadSharpImport) uses. DXF (ASCII) is read for real: the layer table and
// the LWPOLYLINE and POLYLINE entities with their layers; other entities are skipped. DWG reading
// reports the format as unsupported.
using System;
using System.Collections.Generic;
using System.Globalization;
using ACadSharp.Entities;
using ACadSharp.Tables;
using CSMath;
using DxfStandIn;

namespace CSMath
{
    public struct XY
    {
        public double X;
        public double Y;

        public XY(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public struct XYZ
    {
        public double X;
        public double Y;
        public double Z;

        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}

namespace ACadSharp
{
    /// <summary>Kind of a drawing object, named as the DXF entity.</summary>
    public enum ObjectType
    {
        LWPOLYLINE,
        POLYLINE,
    }

    /// <summary>Entities that follow an owner up to its SEQEND (such as a polyline's vertices).</summary>
    public class SeqendCollection<T> : List<T>
    {
    }

    /// <summary>A drawing: its layers and its model-space entities.</summary>
    public class CadDocument
    {
        public List<Layer> Layers { get; } = new List<Layer>();
        public List<Entity> Entities { get; } = new List<Entity>();

        /// <summary>The table layer of that name, added when the table lacks it.</summary>
        internal Layer GetLayer(string name)
        {
            foreach (Layer layer in Layers)
                if (string.Equals(layer.Name, name, StringComparison.OrdinalIgnoreCase))
                    return layer;
            var added = new Layer(name);
            Layers.Add(added);
            return added;
        }
    }
}

namespace ACadSharp.Tables
{
    public class Layer
    {
        internal Layer(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace ACadSharp.Entities
{
    public abstract class Entity
    {
        public abstract ObjectType ObjectType { get; }

        /// <summary>The layer object of the document's layer table.</summary>
        public Layer Layer { get; internal set; }
    }

    /// <summary>Lightweight 2D polyline (bulges are not kept).</summary>
    public class LwPolyline : Entity
    {
        public override ObjectType ObjectType => ObjectType.LWPOLYLINE;

        public List<Vertex> Vertices { get; } = new List<Vertex>();

        /// <summary>The last vertex joins the first (flag 1 of group 70).</summary>
        public bool IsClosed { get; internal set; }

        public class Vertex
        {
            internal Vertex(XY location)
            {
                Location = location;
            }

            public XY Location { get; }
        }
    }

    /// <summary>Vertex of a POLYLINE.</summary>
    public class Vertex
    {
        internal Vertex(XYZ location)
        {
            Location = location;
        }

        public XYZ Location { get; }
    }

    /// <summary>POLYLINE entity (2D, 3D or mesh) with its vertex positions.</summary>
    public class Polyline : Entity
    {
        public override ObjectType ObjectType => ObjectType.POLYLINE;

        public SeqendCollection<Vertex> Vertices { get; } = new SeqendCollection<Vertex>();

        /// <summary>The last vertex joins the first (flag 1 of group 70).</summary>
        public bool IsClosed { get; internal set; }
    }
}

namespace ACadSharp.IO
{
    public sealed class DxfReader : IDisposable
    {
        private readonly string fileName;

        public DxfReader(string fileName)
        {
            this.fileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
        }

        public CadDocument Read()
        {
            DxfGroupReader reader = DxfGroupReader.Open(fileName);
            var document = new CadDocument();
            string section = null;
            while (reader.Next())
            {
                if (reader.Is(0, "SECTION") && reader.Next() && reader.Code == 2)
                {
                    section = reader.Value.Trim().ToUpperInvariant();
                    continue;
                }
                if (reader.Code != 0)
                    continue;
                string type = reader.Value.Trim().ToUpperInvariant();
                if (section == "TABLES" && type == "LAYER")
                    ReadLayer(reader, document);
                else if (section == "ENTITIES" && type == "LWPOLYLINE")
                    ReadLwPolyline(reader, document);
                else if (section == "ENTITIES" && type == "POLYLINE")
                    ReadPolyline(reader, document);
            }
            return document;
        }

        private static void ReadLayer(DxfGroupReader reader, CadDocument document)
        {
            while (reader.Next() && reader.Code != 0)
                if (reader.Code == 2)
                    document.GetLayer(reader.Text);
            reader.PushBack();
        }

        private static void ReadLwPolyline(DxfGroupReader reader, CadDocument document)
        {
            var polyline = new LwPolyline();
            string layer = "0";
            double x = 0;
            bool hasX = false;
            while (reader.Next() && reader.Code != 0)
            {
                if (reader.Code == 8)
                    layer = reader.Text;
                else if (reader.Code == 70)
                    polyline.IsClosed = (reader.Int & 1) != 0;
                else if (reader.Code == 10)
                {
                    x = reader.Double;
                    hasX = true;
                }
                else if (reader.Code == 20 && hasX)
                {
                    polyline.Vertices.Add(new LwPolyline.Vertex(new XY(x, reader.Double)));
                    hasX = false;
                }
            }
            reader.PushBack();
            polyline.Layer = document.GetLayer(layer);
            document.Entities.Add(polyline);
        }

        private static void ReadPolyline(DxfGroupReader reader, CadDocument document)
        {
            var polyline = new Polyline();
            string layer = "0";
            while (reader.Next() && reader.Code != 0)
            {
                if (reader.Code == 8)
                    layer = reader.Text;
                else if (reader.Code == 70)
                    polyline.IsClosed = (reader.Int & 1) != 0;
            }
            reader.PushBack();
            while (reader.Next())
            {
                if (reader.Code != 0)
                    continue;
                if (!reader.Is(0, "VERTEX"))
                {
                    if (!reader.Is(0, "SEQEND"))
                        reader.PushBack();
                    break;
                }
                double x = 0, y = 0, z = 0;
                int flags = 0;
                while (reader.Next() && reader.Code != 0)
                {
                    switch (reader.Code)
                    {
                        case 10: x = reader.Double; break;
                        case 20: y = reader.Double; break;
                        case 30: z = reader.Double; break;
                        case 70: flags = reader.Int; break;
                    }
                }
                reader.PushBack();
                // Face records of a polyface mesh (flag 128 without 64) hold indices, not positions.
                if ((flags & 128) == 0 || (flags & 64) != 0)
                    polyline.Vertices.Add(new Vertex(new XYZ(x, y, z)));
            }
            polyline.Layer = document.GetLayer(layer);
            document.Entities.Add(polyline);
        }

        public void Dispose()
        {
        }
    }

    public sealed class DwgReader : IDisposable
    {
        private readonly string fileName;

        public DwgReader(string fileName)
        {
            this.fileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
        }

        /// <summary>DWG is a closed binary format that this stand-in cannot read.</summary>
        public CadDocument Read()
        {
            throw new NotSupportedException("DWG files are not supported; save the drawing as DXF: " + fileName);
        }

        public void Dispose()
        {
        }
    }
}
