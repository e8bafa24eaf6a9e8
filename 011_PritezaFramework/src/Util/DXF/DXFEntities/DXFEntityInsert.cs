/*
 * Describes one placement of a named block as DXF strings. It writes INSERT, the block name under
 * code 2, the insertion point under 10/20/30 and, last, an optional layer under 8. Nothing here
 * checks that a block with that name was defined.
 */
using System.Collections.Specialized;

namespace Priteza.Framework.Util.DXF.DXFEntities
{
    /// <summary>
    /// Represents the DXF's block insert with its attributes.
    /// </summary>
    public class DXFEntityInsert : IDXFPart
    {
        private string m_blockName;
        private string m_layerName;
        private double m_x, m_y, m_z;


        public DXFEntityInsert(string blockName, double x, double y, double z,string layerName)
        {
            this.m_blockName = blockName;
            this.m_layerName = layerName;
            this.m_x = x;
            this.m_y = y;
            this.m_z = z;
        }


        /// <summary>
        /// Returns the strings describing the insert.
        /// </summary>
        public string[] GetPartStrings()
        {
            StringCollection strings = new StringCollection();


            strings.Add("0");
            strings.Add("INSERT");
            strings.Add("2");
            strings.Add(this.m_blockName);
            strings.Add("10");
            strings.Add(DXFUtil.DoubleToString(this.m_x));
            strings.Add("20");
            strings.Add(DXFUtil.DoubleToString(this.m_y));
            strings.Add("30");
            strings.Add(DXFUtil.DoubleToString(this.m_z));
            // A null layer name drops the 8 pair, so the insert yields ten strings instead of
            // twelve.
            if (this.m_layerName != null)
            {
                strings.Add("8");
                strings.Add(this.m_layerName);
            }

            string[] result = new string[strings.Count];
            strings.CopyTo(result, 0);
            return (result);
        }
    }
}
