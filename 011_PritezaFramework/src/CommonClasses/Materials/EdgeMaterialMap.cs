/*
 * Holds materials keyed by an unsigned edge material id and writes them to and from XML as a list
 * of 'item' elements. Each item carries an 'id' attribute and a nested 'material' element through
 * the private EdgeMaterialEntry wrapper. FromXml and ToXml use the same element and attribute
 * names, so a written map can be read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.XmlSerialization;

namespace CommonClasses.Materials
{
    internal sealed class EdgeMaterialMap : IXmlSerializable
    {
        private readonly Dictionary<uint, Material> materialsById;

        public EdgeMaterialMap()
        {
            materialsById = new Dictionary<uint, Material>();
        }

        public bool ContainsKey(uint materialId)
        {
            return materialsById.ContainsKey(materialId);
        }

        /// <summary>
        /// The getter throws KeyNotFoundException for an unknown id, so check ContainsKey first;
        /// the setter rejects null and replaces any existing material for that id.
        /// </summary>
        public Material this[uint edgeMaterialId]
        {
            get
            {
                return materialsById[edgeMaterialId];
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                materialsById[edgeMaterialId] = value;
            }
        }

        public static EdgeMaterialMap FromXml(XmlDeserializationInfo info)
        {
            IEnumerable<EdgeMaterialEntry> elements = info.GetCustomElements<EdgeMaterialEntry>("item");
            EdgeMaterialMap result = new EdgeMaterialMap();
            foreach (EdgeMaterialEntry element in elements)
            {
                // Dictionary.Add throws ArgumentException if two items share an id, which ends the
                // whole read.
                result.materialsById.Add(element.EdgeMaterialId, element.Material);
            }
            return result;
        }

        public void ToXml(XmlSerializationInfo info)
        {
            // Builds one entry per stored pair, in dictionary enumeration order.
            var elements = materialsById.Select(pair => new EdgeMaterialEntry(pair.Key, pair.Value)).ToList();
            info.AddCustomElements("item", elements);
        }

        /// <summary>
        /// Pairs an id with its material only for serialization; both are fixed at construction.
        /// </summary>
        private sealed class EdgeMaterialEntry : IXmlSerializable
        {
            private readonly uint edgeMaterialId;
            private readonly Material material;

            public Material Material
            {
                get
                {
                    return material;
                }
            }

            public uint EdgeMaterialId
            {
                get
                {
                    return edgeMaterialId;
                }
            }

            public EdgeMaterialEntry(uint edgeMaterialId, Material material)
            {
                this.material = material;
                this.edgeMaterialId = edgeMaterialId;
            }

            public static EdgeMaterialEntry FromXml(XmlDeserializationInfo info)
            {
                uint edgeMaterialId = info.GetUIntegerAttribute("id", 0u);
                Material material = info.GetCustomElement<Material>("material", null);
                return new EdgeMaterialEntry(edgeMaterialId, material);
            }

            public void ToXml(XmlSerializationInfo info)
            {
                info.AddUIntegerAttribute("id", edgeMaterialId);
                info.AddCustomElement("material", (IXmlSerializable)material);
            }
        }
    }
}
