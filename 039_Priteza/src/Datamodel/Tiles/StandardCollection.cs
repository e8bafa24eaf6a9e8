/*
 * Stores standards in insertion order in CollectionBase's inner list, with typed access and a
 * lookup by StandardID; the list accepts duplicates.
 */
using System;
using System.Collections;
using System.Linq;

namespace Priteza.Datamodel.Tiles
{
    #region StandardCollection

    [System.Serializable]
    public class StandardCollection : CollectionBase
    {
        public StandardCollection()
        {
        }

        public Standard this[int index]
        {
            get
            {
                return InnerList[index] as Standard;
            }
            set
            {
                InnerList[index] = value;
            }
        }


        public int Add(Standard resource)
        {
            return InnerList.Add(resource);
        }

        public void AddRange(Standard[] value)
        {
            InnerList.AddRange(value);
        }

        public void AddRange(StandardCollection value)
        {
            InnerList.AddRange(value);
        }

        public bool Contains(Standard value)
        {
            // Standard does not override Equals, so this tests for the same instance. A separate
            // Standard with an equal ID is not found here, though GetByID would return the stored
            // one.
            return InnerList.Contains(value);
        }
        public Standard GetByID(uint id)
        {
            // Returns the first standard in list order with a matching ID, or null when none
            // matches.
            foreach (Standard item in this)
            {
                if (item.StandardID == id)
                {
                    return item;
                }
            }
            return null;
        }

        public int IndexOf(Standard value)
        {
            return InnerList.IndexOf(value);
        }

        public void Insert(int index, Standard value)
        {
            InnerList.Insert(index, value);
        }

        public void Remove(Standard value)
        {
            // Like Contains, this removes by instance, not by StandardID.
            InnerList.Remove(value);
        }
    }
    #endregion
}
