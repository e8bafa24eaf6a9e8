/*
 * Keeps Info objects in the hashtable behind DictionaryBase, keyed by InfoID, so lookup,
 * containment and removal all work by ID. Adding an entry whose ID is already present is ignored,
 * and the first entry is kept.
 */
#region Using directives

using System;
using System.Collections;

#endregion // using directives

namespace Priteza.Datamodel.Tiles
{

    /// <summary>
    /// Summary description for InfoCollection.
    /// </summary>
	[Serializable]
	public class InfoCollection : DictionaryBase
	{
		public InfoCollection()
		{
		}

        /// <summary>
        /// Walks the entries in hashtable order, which is not insertion order, one step per entry,
        /// and returns null once index reaches Count.
        /// </summary>
        public Info this [uint index] {
            get {
                uint i = 0;
                foreach (DictionaryEntry entry in this) {                    
                    if (i == index) {
                        return entry.Value as Info;
                    }
                    ++i;
                }
                return null;
            }
        }

		/// <summary>
		/// Adds a new resource to the collection
		/// </summary>
		/// <param name="resource">A valid Info instance</param>
		public void Add (Info resource)
		{
			if (!this.InnerHashtable.Contains (resource.InfoID))
				this.InnerHashtable.Add (resource.InfoID, resource);
		}

        public void AddRange(Info[] value)
        {
        }

        /// <summary>
        /// Null or empty sources are ignored, and entries whose ID already exists here are skipped.
        /// </summary>
        public void AddRange (InfoCollection value)
		{
            if (value == null)
                return;
            if (value.Count == 0)
                return;
            foreach (DictionaryEntry entry in value)
            {
                Info info = entry.Value as Info;
                if (!this.InnerHashtable.ContainsKey(info.InfoID))
                    this.InnerHashtable.Add(info.InfoID, info);
            }
        }

		public bool Contains (Info value)
		{
            return this.InnerHashtable.Contains(value.InfoID);
		}

		public void Remove (Info value)
		{
            this.InnerHashtable.Remove(value.InfoID);
		}
        /// <summary>
        /// Returns null when no entry has this ID.
        /// </summary>
        public Info GetByID(uint id)
        {
            if (this.InnerHashtable.Contains(id))
                return this.InnerHashtable[id] as Info;
            return null;
        }

		public void CopyTo (Array array, int index)
		{
            this.InnerHashtable.Values.CopyTo(array, index);
		}        
    }
}
