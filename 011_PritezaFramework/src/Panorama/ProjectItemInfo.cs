using System;
using System.Xml.Serialization;

namespace Priteza.Framework.Panorama
{
    /// <summary>
    /// Product shown in a panorama (tile or sanitary object). Written with XmlSerializer into image
    /// properties, so every stored value is a public read/write property.
    /// </summary>
    [XmlInclude(typeof(TileInfo)), XmlInclude(typeof(SaniInfo))]
    public abstract class ProjectItemInfo
    {
        public string Brand { get; set; }
        public string Series { get; set; }
        public string OrderNumber { get; set; }
        public float SinglePrice { get; set; }
        public float Price { get; set; }
    }
}
