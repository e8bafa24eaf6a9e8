/*
 * Holds PropertiesResource objects in an ordered list and finds them by position, by descriptor
 * object or by the descriptor's string form. Lookups walk the list and return the first match. On
 * a miss the indexers throw ResourceNotFoundException, GetResource returns null and Has returns
 * false. Add does not check for duplicates, so two entries may share a descriptor, and only the
 * earlier one is ever found.
 */
using System;
using System.Collections;
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	public class PropertiesResourceCollection : CollectionBase
	{
		public PropertiesResourceCollection()
		{
		}

		public PropertiesResource this[int index]
		{
			get { return InnerList[index] as PropertiesResource; }
			set { InnerList[index] = value; }
		}

		/// <summary>
		/// Descriptors are compared with the == operator of ResourceDescriptor.
		/// </summary>
		public PropertiesResource this[ResourceDescriptor descriptor]
		{
			get
			{
				foreach(PropertiesResource resource in this)
					if(resource.Descriptor==descriptor)
						return resource;
				throw new ResourceNotFoundException(descriptor);
			}
		}

		/// <summary>
		/// Each descriptor's ToString() is compared with the string by ordinal, case-sensitive
		/// equality. On a miss the string becomes the exception's message and the exception's
		/// descriptor stays null.
		/// </summary>
		public PropertiesResource this[string descriptor]
		{
			get
			{
				foreach(PropertiesResource resource in this)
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

		public PropertiesResource GetResource(string resourceDescriptor)
		{
			foreach(PropertiesResource resource in InnerList)
				if(resource.Descriptor.ToString()==resourceDescriptor)
					return resource;
			return null;
		}

		public PropertiesResource GetResource(ResourceDescriptor descriptor)
		{
			foreach(PropertiesResource resource in InnerList)
				if( resource.Descriptor == descriptor )
					return resource;
			return null;
		}

		public int Add(PropertiesResource resource)
		{
			return InnerList.Add(resource);
		}

		/// <summary>
		/// Wraps the arguments in a new PropertiesResource and returns the index it was stored at,
		/// as ArrayList.Add reports it.
		/// </summary>
		public int Add(object obj, bool modulePrivate, IModule module, int id, string designName, string designDescription)
		{
			return Add(new PropertiesResource(obj, modulePrivate, module, id, designName, designDescription));
		}

		public int Add(object obj, bool modulePrivate, IModule module, string id, string designName, string designDescription)
		{
			return Add(new PropertiesResource(obj, modulePrivate, module, id, designName, designDescription));
		}

		public void AddRange(PropertiesResource[] value)
		{
			InnerList.AddRange(value);
		}

		public void AddRange(PropertiesResourceCollection value)
		{
			// The other collection is enumerated as an ICollection, so its elements are appended
			// in their order.
			InnerList.AddRange(value);
		}

		public bool Contains(PropertiesResource value)
		{
			return InnerList.Contains(value);
		}

		public int IndexOf(PropertiesResource value)
		{
			return InnerList.IndexOf(value);
		}

		public void Insert(int index, PropertiesResource value)
		{
			InnerList.Insert(index, value);
		}

		public void Remove(PropertiesResource value)
		{
			InnerList.Remove(value);
		}
	}
}
