/*
 * A typed VarObject list built on CollectionBase. AddRange writes to InnerList without the check
 * that Add applies, so a foreign entry shows up later as InvalidCastException in the indexer.
 * Remove throws for an absent entry.
 */
using System.Collections;

namespace Priteza.Datamodel.Drametro.Var
{
	public class VarObjectCollection : CollectionBase
	{
	    public VarObject this[int index]
		{
			get
			{
				return (VarObject) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(VarObject region)
		{
			return List.Add(region);
		}

	    public void AddRange(ICollection collection)
		{
			InnerList.AddRange(collection);
		}

		public bool Contains(VarObject value)
		{
			return List.Contains(value);
		}

		public int IndexOf(VarObject value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, VarObject value)
		{
			List.Insert(index, value);
		}

		public void Remove(VarObject value)
		{
			List.Remove(value);
		}
    }
}
