/*
 * Stores, for each edge keyed by its two end indexes in either order, the run of point indexes
 * along that edge. A lookup hands the run back ordered from whichever end the lookup key starts
 * at.
 */
using System;
using System.Collections;

namespace Priteza.Wrapper3D.Tesselation
{
    /// <summary>
    /// Maps edges to indexes
    /// </summary>
    public class EdgeIndexesMap
    {
        private class Value
        {
            public Value(Key key, UInt16[] indexes)
            {
                this.Key = key;
                this.Indexes = indexes;
            }

            /// <summary>
            /// When the lookup key starts at the other end, the stored array is reversed in place
            /// and the stored key updated, so later lookups with that orientation need no reversal.
            /// </summary>
            public UInt16[] GetIndexes(Key otherKey)
            {
                if (this.Key.I0 != otherKey.I0)
                {
                    this.Key = otherKey;
                    Array.Reverse(this.Indexes);
                }
                return this.Indexes;            
            }

            private Key Key { get; set; }
            private UInt16[] Indexes { get; }
        }

        readonly Hashtable indexTable = new Hashtable();

        public EdgeIndexesMap()
        {
        }

        private UInt16[] this[Key key]
        {
            get
            {
                EdgeIndexesMap.Value value = (EdgeIndexesMap.Value) indexTable[key];
                if (value == null)
                    return null;
                return value.GetIndexes( key );
            }
            set
            {
                indexTable[key] = new Value( key, value );
            }
        }
    }
}
