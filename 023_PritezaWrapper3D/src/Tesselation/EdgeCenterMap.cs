namespace Priteza.Wrapper3D.Tesselation
{
    /// <summary>
    /// Maps the index of a center of an edge identified by 
    /// start index end index. The key is only identified by the two indexes
    /// irespecteively of order (ie, 0-1 is the same as 1-0) 
    /// </summary>
    public class EdgeCenterMap
    {
        readonly System.Collections.Hashtable edgeCenters = new System.Collections.Hashtable();

        public EdgeCenterMap()
        {
        }

        private UInt16Nullable this[Key key]
        {
            get
            {
                return (UInt16Nullable) edgeCenters[key];
            }
            set
            {
                edgeCenters[key] = value;
            }
        }
    }
}
