/*
 * Keeps price groups in a hashtable keyed by PriceGroupID, so lookups, Contains and Remove all go
 * by ID and at most one group per ID is held. A group is filed under the ID it had when added.
 * Changing its PriceGroupID afterwards leaves it under the old key. GetSubset copies the groups of
 * one brand into a new collection by comparing BrandID.
 */
using System;
using System.Collections;
using System.Linq;

namespace Priteza.Datamodel.Tiles
{
	#region PriceGroupCollection
	
	[System.Serializable]
	public class PriceGroupCollection : DictionaryBase
	{
		public PriceGroupCollection() 
		{
		}

		/// <summary>
		/// The int is used as a hashtable key, not a position, and is converted to uint so that
		/// it matches the PriceGroupID keys.
		/// </summary>
		public PriceGroup this[int index]
		{
			get
			{
				return InnerHashtable[(uint)index] as PriceGroup;
			}
			set
			{
				InnerHashtable[(uint)index] = value;
			}
		}

		public void Add(PriceGroup resource)
		{
			// Hashtable.Add throws ArgumentException when a group with the same ID is already
			// present, so AddRange stops at the first duplicate and the groups before it stay
			// added.
			InnerHashtable.Add(resource.PriceGroupID,resource);
		}
		
		public void AddRange(PriceGroup[] value)
		{
			if(value.Length == 0)return;
			for(int i = 0;i < value.Length;i++)
			{
				Add(value[i]);
			}
		}
		
		public void AddRange(PriceGroupCollection value)
		{
			if(value == null)return;
			if (value.Count == 0) return;
									foreach(DictionaryEntry entry in value)
						{
							PriceGroup item = entry.Value as PriceGroup;
							Add(item);
						}
		}


		public bool Contains(PriceGroup value)
		{
			return InnerHashtable.Contains(value.PriceGroupID);
		}

        public PriceGroupCollection GetSubset(Brand brand)
        {
            // A null brand returns this same instance rather than a copy, so changes to the result
            // change this collection.
            if (brand == null) return this;

            PriceGroupCollection subset = new PriceGroupCollection();
            foreach (DictionaryEntry entry in this)
            {
                PriceGroup item = entry.Value as PriceGroup;
                if (item.BrandID == brand.BrandID)
                {
                    subset.Add(item);
                }
            }
            return subset;
        }

		public void Remove(PriceGroup value)
		{
			InnerHashtable.Remove(value.PriceGroupID);
		}

		public PriceGroup GetByID(uint id)
		{
			if (InnerHashtable.Contains(id))
			{
				return InnerHashtable[id] as PriceGroup;
			}
			return null;
		}

		public void CopyTo(Array array, int index)
		{
			InnerHashtable.Values.CopyTo(array, index);
		}
	}
	#endregion
}
