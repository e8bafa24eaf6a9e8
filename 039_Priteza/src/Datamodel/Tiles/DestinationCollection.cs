using System;
using System.Collections;

namespace Priteza.Datamodel.Tiles
{
	#region DestinationCollection	

	/// <summary>
	/// DestinationCollection contains all types destinations such as
	/// Floor, Wall, WallFloor of cerenic. They are  in enum Destinations (PDT%Tools)
	/// </summary>
	[Serializable]
	public class DestinationCollection : DictionaryBase
	{
		public DestinationCollection() {}


		/// <summary>
		/// The key is the destination id. The getter returns null for an id that is not present.
		/// </summary>
		public Destination this[uint index]
		{
			get { return (Destination)this.InnerHashtable[index]; }
            set { this.InnerHashtable[index] = value; }
		}

		public void Add(Destination resource)
		{
			// resource must not be null. An id already present makes Hashtable.Add throw
			// ArgumentException.
			InnerHashtable.Add(resource.DestinationID, resource);
		}

		public void AddRange(Destination[] value)
		{
		}

        public void AddRange(DestinationCollection value) { }
		/// <summary>
		/// Membership is decided by DestinationID only.
		/// </summary>
		public bool Contains(Destination value)
		{
			return InnerHashtable.Contains(value.DestinationID);
		}

		public int IndexOf(Destination value)
		{
			return 0;
		}

		public void Remove(Destination value)
		{
			InnerHashtable.Remove(value.DestinationID);
		}

        /// <summary>
        /// Get destination that contain in collection
        /// Destination destination = destinationCollection.GetByID(15);
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
		public Destination GetByID(uint id)
		{
			// Returns null when the id is not present.
			if(InnerHashtable.Contains(id)) {
				return (Destination)InnerHashtable[id];
           } 
           return null;
		}

		public void CopyTo(Array array, int index)
		{
			// Copies in hashtable order, not by id.
			InnerHashtable.Values.CopyTo(array, index);
		}
	}
	#endregion
}
