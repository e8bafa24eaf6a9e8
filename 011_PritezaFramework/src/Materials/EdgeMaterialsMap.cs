using System.Collections.Generic;
using System.Globalization;
using Priteza.Datamodel.XmlSerialization;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Framework.Materials
{
    /// <summary>
    /// The edge materials of a document by EMaterial ID, kept in the document's additional
    /// settings so that every edge of one EMaterial shares one material.
    /// </summary>
    public sealed class EdgeMaterialsMap : Dictionary<uint, Material>, IXmlSerializable
    {
        private const string ElementPrefix = "edge-material-";

        public static EdgeMaterialsMap FromXml(XmlDeserializationInfo info)
        {
            EdgeMaterialsMap result = new EdgeMaterialsMap();
            foreach (var element in info.GetAllCustomElements<Material>())
            {
                uint id;
                if (element.ElementName.StartsWith(ElementPrefix) &&
                    uint.TryParse(element.ElementName.Substring(ElementPrefix.Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    result[id] = element.Value;
            }
            return result;
        }

        public void ToXml(XmlSerializationInfo info)
        {
            foreach (KeyValuePair<uint, Material> pair in this)
                info.AddCustomElement(ElementPrefix + pair.Key.ToString(CultureInfo.InvariantCulture), pair.Value);
        }
    }
}
