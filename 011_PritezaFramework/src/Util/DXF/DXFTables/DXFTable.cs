using System.Collections;
using System.Collections.Specialized;

namespace Priteza.Framework.Util.DXF.DXFTables
{
    /// <summary>
    /// Represents an IDXFPart type composed of table entries such as DXFTableLayer objects.
    /// </summary>
    public class DXFTable : IDXFPart
    {
        private ArrayList Entities
        {
            get { return this.m_Entities; }
        }


        private readonly string m_TableType;
        private readonly ArrayList m_Entities = new ArrayList();

        public DXFTable(string tableType)
        {
            this.m_TableType = tableType;
        }


        /// <summary>
        /// tovabbadja a meghivo fuggvenyt az entitiesek resze fele, es hozzaadja a visszadott array-hez az ottani
        /// stringeket.
        /// </summary>
        public string[] GetPartStrings()
        {
            // Group code 70 carries the entry count, so it must match the number of entries
            // written below.
            StringCollection strings = new StringCollection();

            strings.Add("0");
            strings.Add("TABLE");
            strings.Add("2");
            strings.Add(this.m_TableType);
            strings.Add("70");
            strings.Add(this.Entities.Count.ToString());

            // Entries are written in the order they were added, between the TABLE header and
            // ENDTAB.
            foreach (IDXFPart part in this.Entities)
            {
                strings.AddRange(part.GetPartStrings());
            }

            strings.Add("0");
            strings.Add("ENDTAB");

            return DXFUtil.StringCollectionToArray(strings);
        }

        /// <summary>
        /// Layers in the same table are not checked for duplicate names.
        /// </summary>
        public void AddLayer(string name, int flags, int colorNumber, string linetypeName)
        {
            this.Entities.Add(new DXFTableLayer(name, flags, colorNumber, linetypeName));
        }
    }
}
