/*
 * Keeps an ordered list of any Resource subclass, with the same lookups as the typed collections.
 * The indexers by descriptor or by descriptor string throw ResourceNotFoundException on a miss,
 * GetResource returns null and Has returns a bool. Matches are found by a linear walk in which the
 * first match wins, and Add accepts duplicates.
 */
using System;
using System.Collections;
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	public class ResourceCollection : CollectionBase
	{
		public ResourceCollection()
		{
		}

		public Resource this[int index]
		{
			// The as cast yields null for an element that is not a Resource.
			get { return InnerList[index] as Resource; }
			set { InnerList[index] = value; }
		}

		public Resource this[ResourceDescriptor descriptor]
		{
			get
			{
				// The loop casts each element it reaches to Resource, so callers must keep only
				// Resource elements in the list. An element of another type, which
				// AddRange(ICollection) can insert, throws InvalidCastException before the search
				// ends.
				foreach(Resource resource in this)
					if(resource.Descriptor==descriptor)
						return resource;
				throw new ResourceNotFoundException(descriptor);
			}
		}

		public Resource this[string descriptor]
		{
			get
			{
				foreach(Resource resource in this)
					if(resource.Descriptor.ToString()==descriptor)
						return resource;
				throw new ResourceNotFoundException(descriptor);
			}
		}

		public bool Has(ResourceDescriptor descriptor)
		{
			foreach(Resource resource in this)
				if(resource.Descriptor==descriptor)
					return true;
			return false;
		}

		public bool Has(string descriptor)
		{
			foreach(Resource resource in this)
				if(resource.Descriptor.ToString() == descriptor)
					return true;
			return false;
		}


		public Resource GetResource(string resourceDescriptor)
		{
			foreach(Resource resource in InnerList)
				if(resource.Descriptor.ToString()==resourceDescriptor)
					return resource;
			return null;
		}

		public Resource GetResource(ResourceDescriptor descriptor)
		{
			foreach(Resource resource in InnerList)
				if( resource.Descriptor == descriptor )
					return resource;
			return null;
		}

		public int Add(Resource resource)
		{
			return InnerList.Add(resource);
		}

		public void AddRange(Resource[] value)
		{
			InnerList.AddRange(value);
		}

		public void AddRange(ResourceCollection value)
		{
			InnerList.AddRange(value);
		}

		/// <summary>
		/// Elements are appended as given, with no type check.
		/// </summary>
		public void AddRange(ICollection value)
		{
			InnerList.AddRange(value);
		}

        /// <summary>
        /// Returns true when every element is a Resource, and also for an empty collection. It
        /// returns false as soon as it reaches an element of another type.
        /// </summary>
        static bool IsResourceCollection( ICollection value )
        {
            foreach ( object element in value )
            {
                if ( !(element is Resource) )
                    return false;
            }
            return true;
        }

        public bool Contains(Resource value)
		{
			return InnerList.Contains(value);
		}

		public int IndexOf(Resource value)
		{
			return InnerList.IndexOf(value);
		}

		public void Insert(int index,Resource value)
		{
			InnerList.Insert(index,value);
		}

		public void Remove(Resource value)
		{
			InnerList.Remove(value);
		}
	}
}
