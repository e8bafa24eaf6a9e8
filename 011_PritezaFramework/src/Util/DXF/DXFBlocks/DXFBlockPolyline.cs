/*
 * Turns one polyline and its vertices into DXF group-code/value strings for use inside a block.
 * AddVertex creates and stores the vertices. GetPartStrings writes the polyline header, then each
 * vertex's strings in the order added, then a SEQEND marker that closes the sequence.
 */
using System.Collections;
using System.Collections.Specialized;

namespace Priteza.Framework.Util.DXF.DXFBlocks
{
    /// <summary>
    /// Represents an IDXFPart type storing other common types
    /// </summary>
    public class DXFBlockPolyline : IDXFPart
    {
        private string m_layerName;
        private string m_flag;
        private int m_verticesCount;
        private int m_facesCount;
        /// <summary>
        /// Holds the DXFBlockVertex objects created by AddVertex, in insertion order.
        /// </summary>
        private ArrayList m_entities = new ArrayList();

        public DXFBlockPolyline(string layerName, string flag, int verticesCount, int facesCount)
        {
            this.m_layerName = layerName;
            this.m_flag = flag;
            this.m_verticesCount = verticesCount;
            this.m_facesCount = facesCount;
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
            string[] result;


            strings.Add("0");
            strings.Add("POLYLINE");


            // The layer is optional; a null name leaves out both the 8 code and its value.
            if (this.m_layerName != null)
            {
                strings.Add("8");
                strings.Add(this.m_layerName);
            }

            // The flag string is written as given. The vertex and face counts come from the
            // constructor arguments and are not checked against the vertices actually added.
            strings.Add("70");
            strings.Add(this.m_flag);
            strings.Add("71");
            strings.Add(this.m_verticesCount.ToString());
            strings.Add("72");
            strings.Add(this.m_facesCount.ToString());
            // Group code 66 with value 1 marks that vertex entities follow, and the trailing
            // SEQEND ends them.
            strings.Add("66");
            strings.Add("1");

            foreach (IDXFPart part in this.Entities)
            {
                strings.AddRange(part.GetPartStrings());
            }
            strings.Add("0");
            strings.Add("SEQEND");


            result = new string[strings.Count];
            strings.CopyTo(result, 0);
            return (result);
        }

        /// <summary>
        /// Adds a new vertex to the polyline.
        /// </summary>
        public void AddVertex(string layerName, double x, double y, double z, int flags, int index1, int index2, int index3)
        {
            DXFBlockVertex vertex = new DXFBlockVertex(layerName,x, y, z, flags, index1, index2, index3);
            this.Entities.Add(vertex);
        }
    }
}
