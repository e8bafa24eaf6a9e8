using System.Collections.Generic;
using System.Collections.Specialized;
using Priteza.Geom2D;

namespace Priteza.Framework.Util.DXF.DXFEntities
{
    /// <summary>
    /// Represents the DXF file's Entities section.
    /// </summary>
    public class DXFEntities : IDXFSection
    {
        private List<IDXFPart> Entities
        {
            get { return this.m_Entities; }
        }


        private readonly List<IDXFPart> m_Entities = new List<IDXFPart>();

        /// <summary>
        /// Drops every added line and insert; the ENTITIES section is still written afterwards,
        /// just empty.
        /// </summary>
        public void ClearData()
        {
            this.Entities.Clear();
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
            strings.Add("ENTITIES");




            // Entities keep their insertion order in the file; nothing is sorted or deduplicated
            // here.
            foreach (IDXFPart part in this.Entities)
            {
                strings.AddRange(part.GetPartStrings());
            }

            strings.Add("0");
            strings.Add("ENDSEC");


            string[] result = new string[strings.Count];
            strings.CopyTo(result, 0);
            return (result);
        }

        /// <summary>
        /// Adds a block insert to the dxf file.
        /// </summary>
        public void AddInsert(string blockName, double x, double y, double z, string layerName)
        {
            DXFEntityInsert insert = new DXFEntityInsert(blockName, x, y, z, layerName);
            this.Entities.Add(insert);
        }

        /// <summary>
        /// Hozzad egy Lined a listahoz ahova elmentjuk majd kesobb.
        /// </summary>
        public void AddLine(DXFEntityLine line)
        {
            this.Entities.Add(line);
        }

        /// <summary>
        /// Hozzad egy Lined a listahoz ahova elmentjuk majd kesobb.
        /// </summary>
        public void AddLine(string layerName, int color, double x1, double y1, double z1, double x2, double y2, double z2)
        {
            DXFEntityLine line = new DXFEntityLine(layerName, color, x1, y1, z1, x2, y2, z2);
            this.Entities.Add(line);
        }
    }
}
