/*
 * A serializable record of a path, a description and a color for one legend entry. The protected
 * constructor and GetObjectData store the three values under their property names.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.DraftElements.OutputSymbols
{
    [Serializable]
    public class LegendProperties
    {
        public LegendProperties()
        { }

        public LegendProperties(string path, string description, System.Drawing.Color color)
        {
            Path = path;
            Description = description;
            Color = color;
        }

        public string Path { get; set; }
        public string Description { get; set; }
        public System.Drawing.Color Color { get; set; }

        #region Serialisation

        /// <summary>
        /// "Color" is read back as a System.Drawing.Color value; the key names must match those
        /// written in GetObjectData.
        /// </summary>
        protected LegendProperties(SerializationInfo info, StreamingContext context)
        {
            Path = info.GetString("Path");
            Description = info.GetString("Description");
            Color = (System.Drawing.Color)info.GetValue("Color", typeof(System.Drawing.Color));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Path", Path);
            info.AddValue("Description", Description);
            info.AddValue("Color", Color);
        }

        #endregion Serialisation
    }
}
