using System.Collections;
using System.Collections.Specialized;

namespace Priteza.Framework.Util.DXF.DXFBlocks
{
    /// <summary>
    /// Represents the DXF file's Blocks section.
    /// </summary>
    public class DXFBlocks : IDXFSection
    {
        private ArrayList Blocks
        {
            get { return m_Blocks; }
        }


        private readonly ArrayList m_Blocks = new ArrayList();

        /// <summary>
        /// torli a blockokat.
        /// </summary>
        public void ClearData()
        {
            this.Blocks.Clear();
        }

        /// <summary>
        /// Hozzad egy blockot.
        /// </summary>
        public void AddBlock(DXFBlock block)
        {
            this.Blocks.Add(block);
        }

        /// <summary>
        /// Hozzad egy blockot.
        /// </summary>
        public void AddBlock(string name, string layerName, double basePointX, double basePointY, double basePointZ, int flags)
        {
            DXFBlock block = new DXFBlock(name, layerName, basePointX, basePointY, basePointZ, flags);
            this.Blocks.Add(block);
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
            strings.Add("BLOCKS");

            // Blocks are written in insertion order between the BLOCKS header and ENDSEC.
            foreach (IDXFPart block in this.Blocks)
            {
                strings.AddRange(block.GetPartStrings());
            }

            strings.Add("0");
            strings.Add("ENDSEC");

            string[] result = new string[strings.Count];
            strings.CopyTo(result, 0);
            return (result);
        }
    }
}
