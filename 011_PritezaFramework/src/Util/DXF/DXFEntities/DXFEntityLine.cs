/*
 * Writes one straight segment as a fixed list of 18 DXF strings. These are the LINE marker, the
 * layer, the color under code 62, the start point under 10/20/30 and the end point under 11/21/31,
 * with each coordinate formatted by DXFUtil.DoubleToString.
 */
using System.Collections.Generic;

namespace Priteza.Framework.Util.DXF.DXFEntities
{
    /// <summary>
    /// Represents the DXF's line with its attributes.
    /// </summary>
    public sealed class DXFEntityLine : IDXFPart
    {
        private string m_layerName;
        private int color;
        private double m_x1, m_y1, m_z1, m_x2, m_y2, m_z2;


        /// <summary>
        /// Passing the coordinates of the 1st and 2nd points.
        /// </summary>
        public DXFEntityLine(string layerName, int color, double x1, double y1, double z1, double x2, double y2, double z2)
        {
            this.m_layerName = layerName;
            this.color = color;
            this.m_x1 = x1;
            this.m_y1 = y1;
            this.m_z1 = z1;
            this.m_x2 = x2;
            this.m_y2 = y2;
            this.m_z2 = z2;
        }


        /// <summary>
        /// Visszaadja a sort kifejezo stringet.
        /// </summary>
        public string[] GetPartStrings()
        {
            // Unlike the other parts, this one always writes the layer pair, so a null layer name
            // puts a null element into the returned array. The color is written as its integer
            // text, so 4 becomes "4".
            return new List<string>
            {
                "0",
                "LINE",
                "8",
                this.m_layerName,
                "62",
                this.color.ToString(),
                "10",
                DXFUtil.DoubleToString(this.m_x1),
                "20",
                DXFUtil.DoubleToString(this.m_y1),
                "30",
                DXFUtil.DoubleToString(this.m_z1),
                "11",
                DXFUtil.DoubleToString(this.m_x2),
                "21",
                DXFUtil.DoubleToString(this.m_y2),
                "31",
                DXFUtil.DoubleToString(this.m_z2)
            }.ToArray();
        }
    }
}
