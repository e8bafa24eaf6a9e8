/*
 * Serializes a generic list as a flat set of named entries: the count under "c" and each item
 * under its index written with invariant culture. So three items give "c" = 3 plus "0", "1" and
 * "2". The deserialization constructor reads them back in index order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace Priteza.Datamodel.Common
{
	[Serializable]
	public abstract class CollectionBaseEx<T> : List<T>, ISerializable
	{
        protected CollectionBaseEx() : base() { }

		public override string ToString()
		{
			string retVal = string.Format("{0}, items: {1}", GetType().FullName, Count);
			StringBuilder sb = new StringBuilder();
			sb.Append(retVal);
			{
				foreach ( object c in this )
				{
					sb.Append("\n" + c);
				}
			}
			return sb.ToString();
		}

		#region !! Serialization - Memberwise cloning - Deserialization Ctor !!
		/// <exclude />
		protected CollectionBaseEx(SerializationInfo info, StreamingContext context) : base()
		{
			try
			{
				// Without a "c" entry the count stays -1 and the list stays empty. A
				// SerializationException while reading items is swallowed, keeping the items read
				// so far.
				int count = -1;
				foreach ( SerializationEntry entry in info )
				{
					if (entry.Name == "c")
					{
						count = info.GetInt32("c");
					}
				}
				for ( int i = 0; i < count; ++i )
				{
					this.Add((T)info.GetValue(i.ToString(System.Globalization.CultureInfo.InvariantCulture), typeof(T)));
				}
			}
			catch ( SerializationException )
			{
			}
		}
		#endregion

		#region !! Serialization - Memberwise cloning - GetObjectData !!
		/// <exclude />
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			int count = Count;
			info.AddValue("c", count);
			for ( int i = 0; i < count; ++i )
			{
				info.AddValue(i.ToString(System.Globalization.CultureInfo.InvariantCulture), this[i]);
			}
		}
		#endregion
	}
}
