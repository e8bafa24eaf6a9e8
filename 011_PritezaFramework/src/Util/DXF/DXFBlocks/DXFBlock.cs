/*
 * Serializes one DXF block definition as a flat list of alternating group codes and values.
 * DXFBlock holds the block's name, base point, flags and optional layer, and collects
 * DXFBlockPolyline children through AddPolyline. GetPartStrings rebuilds the strings on every
 * call: block header, then each child's strings in the order added, then ENDBLK.
 */
using System.Collections;
using System.Collections.Specialized;

namespace Priteza.Framework.Util.DXF.DXFBlocks
{
    /// <summary>
    /// Represents an IDXFPart type storing other common types
    /// </summary>
    public class DXFBlock : IDXFPart
    {
        private string m_name;
        private string m_layerName;
        private double m_basePointX;
        private double m_basePointY;
        private double m_basePointZ;
        private int m_flags;
        private ArrayList m_entities = new ArrayList();

        public DXFBlock(string name, string layerName, double basePointX, double basePointY, double basePointZ, int flags)
        {
            this.m_name = name;
            this.m_layerName = layerName;
            this.m_basePointX = basePointX;
            this.m_basePointY = basePointY;
            this.m_basePointZ = basePointZ;
            this.m_flags = flags;
        }

        
        private ArrayList Entities
        {
            get { return m_entities; }
        }


        /// <summary>
        /// tovabbadja a meghivo fuggvenyt az entitiesek resze fele, es hozzaadja a visszadott array-hez az ottani
        /// stringeket.
        /// </summary>
        public string[] GetPartStrings()
        {
            StringCollection strings = new StringCollection();


            // Each value follows its group code: 0 opens the block, 2 names it, 10/20/30 hold the
            // base point and 70 the flags. Name "A", base point (0,0,0), flags 0, no children and
            // a null layer give 0, BLOCK, 2, A, 10, 0.00, 20, 0.00, 30, 0.00, 70, 0, 0, ENDBLK.
            strings.Add("0");
            strings.Add("BLOCK");
            strings.Add("2");
            strings.Add(this.m_name);
            strings.Add("10");
            strings.Add(DXFUtil.DoubleToString(this.m_basePointX));
            strings.Add("20");
            strings.Add(DXFUtil.DoubleToString(this.m_basePointY));
            strings.Add("30");
            strings.Add(DXFUtil.DoubleToString(this.m_basePointZ));
            strings.Add("70");
            strings.Add(this.m_flags.ToString());



            foreach (IDXFPart part in this.Entities)
            {
                strings.AddRange(part.GetPartStrings());
            }
            // The layer pair comes after the children and is left out entirely when the layer name
            // is null.
            if (this.m_layerName != null)
            {
                strings.Add("8");
                strings.Add(this.m_layerName);
            }
            strings.Add("0");
            strings.Add("ENDBLK");

            string[] result = new string[strings.Count];
            strings.CopyTo(result, 0);
            return (result);
        }

        /// <summary>
        /// The new polyline is not returned, so a caller who needs to add vertices must build the
        /// polyline and pass it to AddPolyline(DXFBlockPolyline).
        /// </summary>
        public void AddPolyline(string layerName, string flag, int verticesCount, int facesCount)
        {
            DXFBlockPolyline pline = new DXFBlockPolyline(layerName, flag, verticesCount, facesCount);
            this.AddPolyline(pline);
        }

        public void AddPolyline(DXFBlockPolyline pline)
        {
            this.Entities.Add(pline);
        }
    }
}
