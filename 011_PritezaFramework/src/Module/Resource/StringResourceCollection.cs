/*
 * Keeps an ordered list of StringResource objects with lookups by position, by descriptor object
 * or by descriptor string. On a miss the indexers throw ResourceNotFoundException, GetResource
 * returns null and Has returns false. Each lookup walks the list and returns the first match, and
 * Add does not reject duplicate descriptors.
 */
using System;
using System.Collections;
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	public class StringResourceCollection : CollectionBase
	{
		public StringResourceCollection()
		{
		}

		public StringResource GetResource(string resourceDescriptor)
		{
			foreach(StringResource resource in InnerList)
				if(resource.Descriptor.ToString()==resourceDescriptor)
					return resource;
			return null;
		}

		public StringResource GetResource(ResourceDescriptor descriptor)
		{
			// Descriptors are compared with the == operator of ResourceDescriptor.
			foreach(StringResource resource in InnerList)
				if( resource.Descriptor == descriptor )
					return resource;
			return null;
		}

		public StringResource this[int index]
		{
			get { return InnerList[index] as StringResource; }
			set { InnerList[index] = value; }
		}

		public StringResource this[ResourceDescriptor descriptor]
		{
			get
			{
				foreach(StringResource resource in this)
					if(resource.Descriptor==descriptor)
						return resource;
				throw new ResourceNotFoundException(descriptor);
			}
		}

		public StringResource this[string descriptor]
		{
			get
			{
				// Compares each descriptor's ToString() with the string. On a miss the string
				// becomes the exception message and the exception carries no descriptor.
				foreach(StringResource resource in this)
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
				if(resource.Descriptor.ToString() == descriptor )
					return true;
			return false;
		}

		public int Add(StringResource resource)
		{
			return InnerList.Add(resource);
		}

		/// <summary>
		/// The new resource's descriptor is built from "str_" followed by the id. Later lookups by
		/// string compare against that descriptor's ToString(), not against the bare id.
		/// </summary>
		public int Add(AbstractStringTranslator str,IModule module, int id, string designName, string designDescription)
		{
			return Add(new StringResource(str,module,id,designName,designDescription));
		}

		public int Add(AbstractStringTranslator str,IModule module, string id, string designName, string designDescription)
		{
			// Returns the index at which the new resource was stored.
			return Add(new StringResource(str,module,id,designName,designDescription));
		}

		public void AddRange(StringResource[] value)
		{
			InnerList.AddRange(value);
		}

		public void AddRange(StringResourceCollection value)
		{
			// Appends the other collection's elements in their order.
			InnerList.AddRange(value);
		}

		public bool Contains(StringResource value)
		{
			return InnerList.Contains(value);
		}

		public int IndexOf(StringResource value)
		{
			return InnerList.IndexOf(value);
		}

		public void Insert(int index,StringResource value)
		{
			InnerList.Insert(index,value);
		}

		public void Remove(StringResource value)
		{
			InnerList.Remove(value);
		}
	}

}
