/*
 * Keeps an ordered list of ToolbarItemResource objects with lookups by position, by descriptor
 * object or by descriptor string. On a miss the indexers throw ResourceNotFoundException,
 * GetResource returns null and Has returns false. Each lookup walks the list and returns the first
 * match, and Add does not reject duplicates.
 */
using System;
using System.Collections;
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	public class ToolbarItemResourceCollection : CollectionBase
	{
		public ToolbarItemResourceCollection()
		{
		}

		public ToolbarItemResource GetResource(string resourceDescriptor)
		{
			foreach(ToolbarItemResource resource in InnerList)
				if(resource.Descriptor.ToString()==resourceDescriptor)
					return resource;
			return null;
		}

		public ToolbarItemResource GetResource(ResourceDescriptor descriptor)
		{
			// Descriptors are compared with the == operator of ResourceDescriptor.
			foreach(ToolbarItemResource resource in InnerList)
				if( resource.Descriptor == descriptor )
					return resource;
			return null;
		}

		public ToolbarItemResource this[int index]
		{
			get { return InnerList[index] as ToolbarItemResource; }
			set { InnerList[index] = value; }
		}

		public ToolbarItemResource this[ResourceDescriptor descriptor]
		{
			get
			{
				foreach(ToolbarItemResource resource in this)
					if(resource.Descriptor==descriptor)
						return resource;
				throw new ResourceNotFoundException(descriptor);
			}
		}

		public ToolbarItemResource this[string descriptor]
		{
			get
			{
				// Compares each descriptor's ToString() with the string. On a miss the string
				// becomes the exception message and the exception's descriptor stays null.
				foreach(ToolbarItemResource resource in this)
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

		public int Add(ToolbarItemResource resource)
		{
			return InnerList.Add(resource);
		}

		/// <summary>
		/// The resource's constructor turns the int id into a string and prefixes it with
		/// "toolbaritem_". Later string lookups must therefore match that descriptor's ToString(),
		/// not the bare number.
		/// </summary>
		public int Add(PritezaToolbarItem item, IModule module, int id, string designName, string designDescription)
		{
			return Add(new ToolbarItemResource(item,module,id,designName,designDescription));
		}

		public int Add(PritezaToolbarItem item, IModule module, string id, string designName, string designDescription)
		{
			// Returns the index at which the new resource was stored.
			return Add(new ToolbarItemResource(item,module,id,designName,designDescription));
		}

		public void AddRange(ToolbarItemResource[] value)
		{
			InnerList.AddRange(value);
		}

		public void AddRange(ToolbarItemResourceCollection value)
		{
			InnerList.AddRange(value);
		}

		public bool Contains(ToolbarItemResource value)
		{
			return InnerList.Contains(value);
		}

		public int IndexOf(ToolbarItemResource value)
		{
			return InnerList.IndexOf(value);
		}

		public void Insert(int index,ToolbarItemResource value)
		{
			InnerList.Insert(index,value);
		}

		public void Remove(ToolbarItemResource value)
		{
			InnerList.Remove(value);
		}
	}
}
