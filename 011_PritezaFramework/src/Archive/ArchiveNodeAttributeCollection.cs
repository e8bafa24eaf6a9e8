/*
 * Keeps a node's attributes in a SortedList keyed by attribute name, so each name appears once and
 * enumeration and index access follow sorted name order, not insertion order. Lookups by name
 * return null when absent, while the string indexer throws ArchiveFormatException instead; its
 * setter adds or updates.
 */
using System;
using System.Collections;

namespace Priteza.Framework.Archive
{
	public class ArchiveNodeAttributeCollection : System.Collections.IEnumerable, ICloneable
	{
		private SortedList list;

		public ArchiveNodeAttributeCollection()
		{
			this.list = new SortedList();
		}
		
		public int Count
		{
			get
			{
				return list.Count;
			}
		}
		
		public ArchiveNodeAttribute GetAttribute(string name)
		{
			// Returns null for a missing name; a null name makes SortedList throw
			// ArgumentNullException.
			return (ArchiveNodeAttribute) this.list[name];
		}
		
		public ArchiveNodeAttribute GetAttribute(int index)
		{
			return (ArchiveNodeAttribute) this.list.GetByIndex(index);
		}

		public bool HasAttribute(string name)
		{
			return list.ContainsKey(name);
		}

		public void Add(ArchiveNodeAttribute attribute)
		{
			// Assigning by key replaces any attribute already stored under the same name instead
			// of throwing.
			list[attribute.Name] = attribute;
		}

		public void Add(string name, string value)
		{
			Add(new ArchiveNodeAttribute(name, value));
		}

		public void Remove(ArchiveNodeAttribute attribute)
		{
			ArchiveNodeAttribute attr = (ArchiveNodeAttribute) list[attribute.Name];
			// Removes only when the stored entry is this very instance; a different attribute with
			// the same name is left in place.
			if (attr != null && (Object) attribute == attr ) list.Remove(attribute.Name);
		}
		
		public void Remove(string name)
		{
			list.Remove(name);
		}
		
		public void Remove(int index)
		{
			list.RemoveAt(index);
		}

		public void RemoveAll()
		{
			list.Clear();
		}
		
		public ArchiveNodeAttributeCollection Copy()
		{
			ArchiveNodeAttributeCollection retVal = new ArchiveNodeAttributeCollection();
			// Shallow: the new list shares the attribute objects, so changing a value through the
			// copy also changes it here, unlike Clone, which copies each attribute.
			retVal.list = (SortedList) this.list.Clone();

			return retVal;
		}

		object ICloneable.Clone() 
		{
			ArchiveNodeAttributeCollection newColl = (ArchiveNodeAttributeCollection) this.MemberwiseClone();
			newColl.list = new SortedList(this.Count);
			
			foreach(ArchiveNodeAttribute attr in this)
				newColl.Add(attr.Clone());
			
			return newColl;
		}

		public ArchiveNodeAttributeCollection Clone() 
		{
			return (ArchiveNodeAttributeCollection) ((ICloneable)this).Clone();
		}
		
		public ArchiveNodeAttribute this[int index]
		{
			get
			{
				return (ArchiveNodeAttribute) list.GetByIndex(index);
			}
			set 
			{
				// SetByIndex keeps the existing key, so the new attribute's Name does not change
				// where it is stored or how it is found.
				list.SetByIndex(index, value);
			}
		}

		public string this[string attributeName]
		{
			get
			{
				ArchiveNodeAttribute attr = GetAttribute(attributeName);
				if (attr == null) throw new ArchiveFormatException("attribute "+attributeName+" not found");

				return attr.Value;
			}
			set
			{
				ArchiveNodeAttribute attr = GetAttribute(attributeName);
				if (attr == null) Add(attributeName, value);
				else attr.Value = value;
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.list.Values.GetEnumerator();
		}
	}
}
