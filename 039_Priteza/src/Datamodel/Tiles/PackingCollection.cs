#region Using directives

using System;
using System.Collections;

#endregion // using directives

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Represents a strongly typed collection of packings.
    /// </summary>
    [Serializable ()]
    public class PackingCollection : DictionaryBase
    {

        public PackingCollection()
        {
        }

        /// <summary>
        /// The lookup key is converted to uint so that it matches the stored keys.
        /// </summary>
        public Packing this [int index] {
            get {
                return this.InnerHashtable[(uint)index] as Packing;
            }
            set {
                this.InnerHashtable[(uint)index] = value;
            }
        }

        /// <summary>
        /// Adds a new resource to the collection
        /// </summary>
        /// <param name="resource">A valid packing instance</param>
        public void Add (Packing resource)
        {
            // Hashtable.Add throws on a duplicate ID, unlike InfoCollection.Add.
            this.InnerHashtable.Add (resource.PackingID, resource);
        }

        /// <summary>
        /// Adds a new resource set to the collection
        /// </summary>
        /// <param name="value">An array of resource to be included into the current collection</param>
        public void AddRange (Packing[] value)
        {
            if (value.Length == 0)
                return;
            for (int i = 0; i < value.Length; ++i) {
                Packing packing = value[i];
                // A duplicate ID throws partway through, and the entries added before it stay.
                this.InnerHashtable.Add (packing.PackingID, packing);
            }
        }

        public void AddRange (PackingCollection value)
        {
            if (value == null)
                return;
            foreach (DictionaryEntry entry in value) {
                Packing packing = entry.Value as Packing;
                this.InnerHashtable.Add (packing.PackingID, packing);
            }
        }

        public bool Contains (Packing value)
        {
            return this.InnerHashtable.Contains (value.PackingID);
        }

        public int IndexOf (Packing value)
        {
            return 0;
        }

        /// <summary>
        /// Finds the stored key of a packing with the same four figures that IsEqualTo compares.
        /// Returns 0 if there is no match or the value is null, so an ID of 0 cannot be told apart
        /// from no match.
        /// </summary>
        public uint GetIDByValue (Packing value)
        {
            if (value == null)
                return 0;
            foreach (DictionaryEntry entry in this.InnerHashtable)
            {
                Packing packing = entry.Value as Packing;
                if (packing != null && packing.BoxPerPalette == value.BoxPerPalette && packing.KgPerBox == value.KgPerBox
                    && packing.M2PerBox == value.M2PerBox && packing.PiecesPerBox == value.PiecesPerBox)
                    return (uint)entry.Key;
            }
            return 0;
        }

        public void Remove (Packing value)
        {
            this.InnerHashtable.Remove(value.PackingID);
        }

        public Packing GetByID (uint id)
        {
            if (this.InnerHashtable.Contains (id))
                return this.InnerHashtable[id] as Packing;
            return null;
        }

        public void CopyTo (Array array, int index)
        {
            this.InnerHashtable.Values.CopyTo (array, index);
        }
    }
}
