/*
 * List of indexed rings whose Clone deep-copies each ring together with its nested inner rings.
 */
using System.Collections.Generic;

namespace Priteza.Geom2D.Triangulation
{
    public class IndexedRingCollection : List<IndexedRing>
    {
        public IndexedRingCollection Clone()
        {
            IndexedRingCollection collection = new IndexedRingCollection();
            foreach (IndexedRing ring in this)
            {
                collection.Add(ring.Clone());
            }
            return collection;
        }
    }
}
