/*
 * Stores price units in insertion order in CollectionBase's inner list and adds typed access plus
 * lookups by PriceUnitID. The list itself accepts duplicates and nulls.
 */
using System;
using System.Collections;

namespace Priteza.Datamodel.Tiles
{
	#region PriceUnitCollection
	
	[System.Serializable]
	public class PriceUnitCollection : CollectionBase
	{
		public PriceUnitCollection() 
		{
		}

		public PriceUnit this[int index]
		{
			get
			{
				return InnerList[index] as PriceUnit;
			}
			set
			{
				InnerList[index] = value;
			}
		}


        public int Add(PriceUnit resource)
		{
			return InnerList.Add(resource);
		}
		
		public void AddRange(PriceUnit[] value)
		{
			InnerList.AddRange(value);
		}
		
		public void AddRange(PriceUnitCollection value)
		{
			InnerList.AddRange(value);
		}

		public bool Contains(PriceUnit value)
		{
            if (value == null) return false;
			foreach(var item in this)
			{
				// Matches by PriceUnitID. IndexOf and Remove instead rely on the list's own
				// equality test, so a separate unit with an equal ID may be reported here yet not
				// be found or removed by those methods.
				if (((PriceUnit)item).PriceUnitID == value.PriceUnitID) return true;
			}
			return false;	
		}

		public int IndexOf(PriceUnit value)
		{
			return InnerList.IndexOf(value);
		}

		public void Insert(int index, PriceUnit value)
		{
			InnerList.Insert(index, value);
		}

		public void Remove(PriceUnit value)
		{
			InnerList.Remove(value);
		}


		public PriceUnit GetByID(uint id)
		{
			foreach(PriceUnit item in this)
			{
				// Returns the first unit in list order with a matching ID, or null when none
				// matches.
				if (item.PriceUnitID == id)
				{
					return item;
				}
			}
			return null;
		}

		public void CopyTo(Array array, int index)
		{
			InnerList.CopyTo(array, index);
		}
	}
	#endregion

}
