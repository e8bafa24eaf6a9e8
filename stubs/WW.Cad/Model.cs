// Stand-in for CadLib's drawing model (namespaces WW.Cad.Model, WW.Cad.Model.Tables,
// WW.Cad.Model.Objects): a DXF model held in memory, as 036_DxfConvert builds, reads and draws it.
using System;
using System.Collections;
using System.Collections.Generic;
using WW.Cad.Drawing;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;

namespace WW.Cad.Model
{
    /// <summary>A drawing: its entities (model space), layers and blocks.</summary>
    public class DxfModel : IDisposable
    {
        public List<DxfEntity> Entities { get; } = new List<DxfEntity>();
        public DxfLayerCollection Layers { get; } = new DxfLayerCollection();
        internal Dictionary<string, DxfBlock> Blocks { get; } = new Dictionary<string, DxfBlock>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Draws every entity as wireframe into the factory: lines through CreateLine, all other
        /// drawn geometry as polylines through CreatePath, inserts with their block's entities
        /// placed by the insert.
        /// </summary>
        public void Draw(DrawContext.Wireframe context, BaseWireframeGraphicsFactory graphicsFactory)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            if (graphicsFactory == null)
                throw new ArgumentNullException(nameof(graphicsFactory));
            foreach (DxfEntity entity in Entities.ToArray())
                DxfEntity.DrawEntity(entity, context, context.Transform, graphicsFactory);
        }

        /// <summary>Releases the model's content; a disposed model is empty.</summary>
        public void Dispose()
        {
            Entities.Clear();
            Blocks.Clear();
        }
    }

    /// <summary>The layer table, by layer name (case-insensitive, as in DXF).</summary>
    public class DxfLayerCollection : IEnumerable<DxfLayer>
    {
        private readonly List<DxfLayer> layers = new List<DxfLayer>();

        public DxfLayer this[string name]
        {
            get
            {
                foreach (DxfLayer layer in layers)
                    if (string.Equals(layer.Name, name, StringComparison.OrdinalIgnoreCase))
                        return layer;
                return null;
            }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        public void Add(DxfLayer layer)
        {
            if (layer == null)
                throw new ArgumentNullException(nameof(layer));
            if (Contains(layer.Name))
                throw new ArgumentException("A layer named '" + layer.Name + "' is already in the table.");
            layers.Add(layer);
        }

        public IEnumerator<DxfLayer> GetEnumerator()
        {
            return layers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>An AutoCAD colour index (ACI); 256 is "by layer".</summary>
    public struct EntityColor
    {
        internal readonly short Index;

        internal EntityColor(short index)
        {
            Index = index;
        }

        internal bool IsByLayer => Index == 256 || Index == 0;
    }

    public static class EntityColors
    {
        internal static readonly EntityColor ByLayer = new EntityColor(256);
        public static readonly EntityColor Blue = new EntityColor(5);
        public static readonly EntityColor DarkGray = new EntityColor(8);
    }
}

namespace WW.Cad.Model.Tables
{
    public class DxfLayer
    {
        public DxfLayer(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Name { get; }

        /// <summary>ACI colour of the layer (7, white/black, unless the file says otherwise).</summary>
        internal short ColorIndex { get; set; } = 7;
    }
}

namespace WW.Cad.Model.Objects
{
    /// <summary>A block definition: entities placed by inserts relative to the base point.</summary>
    public class DxfBlock
    {
        internal DxfBlock(string name)
        {
            Name = name;
        }

        internal string Name { get; }
        internal WW.Math.Point3D BasePoint { get; set; }
        public List<DxfEntity> Entities { get; } = new List<DxfEntity>();
    }
}
