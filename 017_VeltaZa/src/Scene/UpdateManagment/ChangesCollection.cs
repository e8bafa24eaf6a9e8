/*
 * A collection of changes that compacts itself on insertion. Add keeps a change only if no stored
 * change duplicates or generalizes it, and it first drops the stored changes that the new one
 * generalizes. The other members pass straight through to the inner collection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VeltaZa.Scene.UpdateManagment
{
	public class ChangesCollection : ICollection<Change>
	{
		private readonly Collection<Change> m_internalCollection = new Collection<Change>();

		public IEnumerator<Change> GetEnumerator()
		{
			return m_internalCollection.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(Change item)
		{
			if (ProcessChanges(item))
			{
				m_internalCollection.Add(item);
			}
		}

		public void Clear()
		{
			m_internalCollection.Clear();
		}

		public bool Contains(Change item)
		{
			return m_internalCollection.Contains(item);
		}

		public void CopyTo(Change[] array, int arrayIndex)
		{
			m_internalCollection.CopyTo(array, arrayIndex);
		}

		public bool Remove(Change item)
		{
			return m_internalCollection.Remove(item);
		}

		public int Count
		{
			get { return m_internalCollection.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		private bool ProcessChanges(Change item)
		{
			bool result = true;
			var removeQuee = new List<Change>();
			foreach (Change internalChange in m_internalCollection)
			{
				if (result)
				{
					// Unlike Change.RemoveDuplicates, a rejected duplicate is dropped outright, so
					// the stored entry keeps its earlier NewValue.
					result &= !internalChange.IsGeneralization(item);
					result &= !internalChange.IsDuplicate(item);
				}
				if (item.IsGeneralization(internalChange))
				{
					removeQuee.Add(internalChange);
				}
			}
			// Removal waits until the scan ends because changing the collection inside the foreach
			// would throw.
			foreach (Change change in removeQuee)
			{
				m_internalCollection.Remove(change);
			}
			return result;
		}
	}
}
