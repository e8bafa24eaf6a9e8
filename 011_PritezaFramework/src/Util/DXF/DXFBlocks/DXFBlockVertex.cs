/*
 * Writes one vertex as DXF group-code/value strings: an optional layer, the X, Y and Z position
 * formatted by DXFUtil.DoubleToString, the flags and, when all are set, three index values.
 * DXFBlockPolyline creates these vertices and places their strings between its header and SEQEND.
 */
using System.Collections.Specialized;

namespace Priteza.Framework.Util.DXF.DXFBlocks
{
    /// <summary>
    /// Represents the DXF's vertex with its attributes.
    /// </summary>
    public class DXFBlockVertex : IDXFPart
    {
        private string m_layerName;
        private double m_x, m_y, m_z;
        private int m_flags;
        /// <summary>
        /// The constructor overwrites these -1 initializers, so the stored indices are whatever the
        /// caller passed.
        /// </summary>
        private int m_index1 = -1;
        private int m_index2 = -1;
        private int m_index3 = -1;


        public DXFBlockVertex(string layerName, double x, double y, double z, int flags, int index1, int index2, int index3)
        {
            this.m_layerName = layerName;
            this.m_x = x;
            this.m_y = y;
            this.m_z = z;
            this.m_flags = flags;
            this.m_index1 = index1;
            this.m_index2 = index2;
            this.m_index3 = index3;
            
        }


        /// <summary>
        /// Returns the strings describing the vertex.
        /// </summary>
        public string[] GetPartStrings()
        {
            StringCollection strings = new StringCollection();


            strings.Add("0");
            strings.Add("VERTEX");
            if (this.m_layerName != null)
            {
                strings.Add("8");
                strings.Add(this.m_layerName);
            }
            strings.Add("10");
            strings.Add(DXFUtil.DoubleToString(this.m_x));
            strings.Add("20");
            strings.Add(DXFUtil.DoubleToString(this.m_y));
            strings.Add("30");
            strings.Add(DXFUtil.DoubleToString(this.m_z));
            strings.Add("70");
            strings.Add(this.m_flags.ToString());
            // The three index pairs are written together or not at all. Any index of zero or less
            // suppresses all of them, so (1, 2, 3) emits 71/72/73, while (1, 2, 0) or (-1, -1, -1)
            // emits none.
            if (this.m_index1 > 0 && this.m_index2 > 0 && this.m_index3 > 0)
            {
                strings.Add("71");
                strings.Add(this.m_index1.ToString());
                strings.Add("72");
                strings.Add(this.m_index2.ToString());
                strings.Add("73");
                strings.Add(this.m_index3.ToString());
            }

            string[] result = new string[strings.Count];
            strings.CopyTo(result, 0);
            return (result);
        }
    }
}
