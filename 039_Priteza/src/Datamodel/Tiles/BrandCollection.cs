/*
 * Stores Brand objects in a Hashtable keyed by their uint BrandID. It offers lookup by ID, and
 * enumerating it yields the stored values in hash order.
 */
using System;
using System.Collections;

namespace Priteza.Datamodel.Tiles
{
#region BrandCollectionBase	

	/// <summary>
	/// Brands keyed by brand ID.
	/// </summary>
	[Serializable]
	public class BrandCollection : DictionaryBase
	{
		public BrandCollection()
		{
		}

		public Brand this[uint index]
		{
			get { return (Brand)this.InnerHashtable[index]; }
            set { this.InnerHashtable[index] = value; }
		}

		public void Add(Brand resource)
		{
            if( resource == null) { return; }
			// Hashtable.Add throws ArgumentException when a brand with the same ID is already
			// stored. Null brands were skipped just above.
			InnerHashtable.Add(resource.BrandID, resource);
		}

		public void AddRange(BrandCollection value)
		{
            foreach(DictionaryEntry o in value) { 
                Brand brand = (Brand)o.Value;
                // Same duplicate rule as Add, but with no null check, so a null value in the
                // source throws here.
                InnerHashtable.Add(brand.BrandID, brand);
            }
		}

		public void AddRange(Brand[] value)
		{
		}

		public bool Contains(Brand value)
		{
			return InnerHashtable.Contains(value.BrandID);
		}

		public int IndexOf(Brand value)
		{
			return 0;
		}

        public int IndexOfBrand(Brand value) {
           foreach(DictionaryEntry o in InnerHashtable) {
                Brand tempBrand = (Brand)o.Value;
                if( tempBrand == null) { continue; }

                if( tempBrand.BrandID == value.BrandID) {
                    // Returns the key the brand is stored under, not a position. For entries added
                    // through Add, that key is the brand ID itself.
                    return (int)(uint)o.Key; 
                } 
           }
           return -1;
        }

		public void Remove(Brand value)
		{
			InnerHashtable.Remove(value.BrandID);
		}

		public Brand GetByID(uint id)
		{
			// Returns null rather than throwing when the ID is absent.
			if( InnerHashtable.Contains(id)) {
                return ((Brand)InnerHashtable[id]);
            }
            return null;
		}

        /// <summary>
        /// Copy to
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
		public void CopyTo(Array array, int index)
		{
			InnerHashtable.Values.CopyTo(array, index);
		}
	}

	#endregion
}
