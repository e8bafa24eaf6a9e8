/*
 * Writes one layer table entry as DXF strings: LAYER, the name under code 2 and the flags under
 * 70. A color and a linetype follow only when they are given. DXFTable collects these entries.
 */
using System.Collections.Specialized;

namespace Priteza.Framework.Util.DXF.DXFTables
{
    /// <summary>
    /// Represents the DXF's LayerTable layer with its attributes.
    /// </summary>
    public class DXFTableLayer : IDXFPart
    {
        private readonly string m_name;
        private readonly string m_linetypeName;
        private readonly int m_flags;
        private readonly int m_colorNumber;

        public DXFTableLayer(string name, int flags, int colorNumber, string linetypeName)
        {
            this.m_name = name;
            this.m_linetypeName = linetypeName;
            this.m_flags = flags;
            this.m_colorNumber = colorNumber;
        }


        public string[] GetPartStrings()
        {
            StringCollection strings = new StringCollection();


            strings.Add("0");
            strings.Add("LAYER");
            strings.Add("2");
            strings.Add(this.m_name);
            strings.Add("70");
            strings.Add(this.m_flags.ToString());
            // A color number of zero or below omits the 62 pair, so 0 and -1 both produce no color
            // entry, while 7 yields 62, 7.
            if (this.m_colorNumber > 0)
            {
                strings.Add("62");
                strings.Add(this.m_colorNumber.ToString());
            }
            // A null linetype name omits the 6 pair.
            if (this.m_linetypeName != null)
            {
                strings.Add("6");
                strings.Add(this.m_linetypeName);
            }

            return (DXFUtil.StringCollectionToArray(strings));
        }
    }
}
