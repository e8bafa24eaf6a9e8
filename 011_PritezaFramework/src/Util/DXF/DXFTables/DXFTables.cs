using System.Collections;
using System.Collections.Specialized;

namespace Priteza.Framework.Util.DXF.DXFTables
{
    /// <summary>
    /// Represents the DXF file's Tables section.
    /// </summary>
    public class DXFTables : IDXFSection
    {
        private ArrayList tables
        {
            get { return this.m_tables; }
        }


        private readonly ArrayList m_tables = new ArrayList();

        /// <summary>
        /// torli a tablekat.
        /// </summary>
        public void ClearData()
        {
            this.tables.Clear();
        }

        /// <summary>
        /// tovabbadja a meghivo fuggvenyt az entitiesek resze fele, es hozzaadja a visszadott array-hez az ottani
        /// stringeket.
        /// </summary>
        public string[] GetSectionStrings()
        {
            StringCollection strings = new StringCollection();


            strings.Add("0");
            strings.Add("SECTION");
            strings.Add("2");
            strings.Add("TABLES");

            // Tables are written in insertion order; an empty list still yields a valid, empty
            // TABLES section.
            foreach (IDXFPart part in this.tables)
            {
                strings.AddRange(part.GetPartStrings());
            }

            strings.Add("0");
            strings.Add("ENDSEC");

            return DXFUtil.StringCollectionToArray(strings);
        }

        /// <summary>
        /// bele tesz egy tablat a settingbe.
        /// </summary>
        public void AddTable(DXFTable table)
        {
            this.tables.Add(table);
        }
    }
}
