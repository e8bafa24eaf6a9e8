/*
 * A collection of Magnet objects held in an ArrayList, with enumeration and serialization of the
 * whole list. The indexer looks magnets up by their Number rather than by position, so numbers
 * need not follow insertion order.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiling.Patterns
{
    [Serializable]
    public class Magnets : System.Collections.IEnumerable, ISerializable
    {
        #region Instance Data

        private ArrayList m_items = new ArrayList();

        #endregion

        #region Nested Types
        /// <summary>
        /// The enumerator reads the collection's own list rather than a copy, so additions or
        /// removals during a foreach show up at once and are not reported as errors.
        /// </summary>
        private class MagnetsEnumerator : System.Collections.IEnumerator
        {
            private ArrayList m_items;
            private int index;
            public MagnetsEnumerator(Magnets magnets)
            {
                m_items = magnets.m_items;
                index = -1;
            }
            public bool MoveNext()
            {
                // Because the index starts at -1, the first MoveNext lands on element 0. Reading
                // Current before that, or after the end, throws from ArrayList.
                ++index;
                if (index < m_items.Count)
                    return true;
                else
                    return false;
            }
            public void Reset()
            {
                index = -1;
            }
            public object Current
            {
                get
                {
                    return m_items[index];
                }
            }
        }
        #endregion
        #region Construction

        public Magnets()
        {
        }

        #endregion

        #region Magnets implement
        public int Count
        {
            get { return m_items.Count; }
        }
        public void Add(Magnet magnet)
        {
            m_items.Add(magnet);
        }
        public void Remove(Magnet magnet)
        {
            // This removes the first entry equal to the given magnet, and does nothing if it is
            // absent.
            m_items.Remove(magnet);
        }
        public Magnet this[int index]
        {
            get
            {
                // A linear search for the first magnet whose Number equals index. It returns null
                // when none matches, so with numbers 0, 2 and 5, asking for 1 gives null.
                for (int i = 0; i != m_items.Count; ++i)
                {
                    Magnet magnet = (Magnet)m_items[i];
                    if (index == magnet.Number)
                        return magnet;
                }
                return null;
            }
        }
        #endregion
        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new MagnetsEnumerator(this);
        }

        #endregion
        #region Object serialization
        protected Magnets(SerializationInfo info, StreamingContext context) 
		{
			// The whole list, magnets included, is restored under the key that GetObjectData
			// writes.
			m_items = (ArrayList)info.GetValue("m_items", typeof(ArrayList));
			return ;
		}
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("m_items",m_items);
			return ;
		}
		#endregion
	}
}
