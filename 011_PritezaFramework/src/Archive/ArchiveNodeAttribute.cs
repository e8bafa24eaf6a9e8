/*
 * Holds a single name/value pair attached to an archive node, with a value comparison and a copy
 * operation.
 */
using System;

namespace Priteza.Framework.Archive
{
	public class ArchiveNodeAttribute:ICloneable
	{
        private string nameValue;
        private string stringValue;

		public ArchiveNodeAttribute(string aName, string aValue)
		{
			this.nameValue = aName;
			this.stringValue = aValue;
		}

		public ArchiveNodeAttribute()
		{
		}

		public string Name
		{
			get
			{
				return this.nameValue;
			}

			set
			{
				this.nameValue = value;
			}
		}

		public string Value
		{
			get
			{
				return this.stringValue;
			}

			set
			{
				this.stringValue = value;
			}
		}

		public bool IsEqual(ArchiveNodeAttribute attr)
		{
			// Both strings are compared with String.CompareTo, which is culture-sensitive; attr's
			// Name and Value must not be null.
			return (attr.Name.CompareTo(this.Name) == 0 && attr.Value.CompareTo(this.Value) == 0);
		}

		object ICloneable.Clone() 
		{
			// A memberwise copy is independent because both fields are immutable strings.
			object obj = this.MemberwiseClone();
			
			return obj;
		}

		public ArchiveNodeAttribute Clone() 
		{
			return (ArchiveNodeAttribute) ((ICloneable)this).Clone();
		}
	}
}
