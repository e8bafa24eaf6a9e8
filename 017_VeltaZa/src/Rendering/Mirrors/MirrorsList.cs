/*
 * Keeps a list of mirrors that re-sorts itself by each mirror's effect pipeline range, ascending,
 * whenever an item is added, inserted or replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VeltaZa.Scene;

namespace VeltaZa.Rendering.Mirrors
{
	internal class MirrorsList : IList<Mirror>
	{
		#region Generic IList properties'n'methods
		private readonly List<Mirror> m_innerList = new List<Mirror>();

		public int Count
		{
			get { return m_innerList.Count; }
		}

		public bool IsReadOnly { get { return false; } }

		public Mirror this[int index]
		{
			get { return m_innerList[index]; }
			set
			{
				m_innerList[index] = value;
				Sort();
			}
		}

		public IEnumerator<Mirror> GetEnumerator()
		{
			return m_innerList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(Mirror item)
		{
			m_innerList.Add(item);
			Sort();
		}

		public void Clear()
		{
			m_innerList.Clear();
		}

		public bool Contains(Mirror item)
		{
			return m_innerList.Contains(item);
		}

		public void CopyTo(Mirror[] array, int arrayIndex)
		{
			m_innerList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Removals skip the re-sort, because taking items out of a sorted list leaves it sorted.
		/// </summary>
		public bool Remove(Mirror item)
		{
			return m_innerList.Remove(item);
		}

		public int IndexOf(Mirror item)
		{
			return m_innerList.IndexOf(item);
		}

		public void Insert(int index, Mirror item)
		{
			m_innerList.Insert(index, item);
			Sort();
		}

		public void RemoveAt(int index)
		{
			m_innerList.RemoveAt(index);
		}
		#endregion

		public void Sort()
		{
			// List.Sort is not stable, so mirrors with equal ranges may change places on each
			// re-sort.
			m_innerList.Sort(CompareEffectsByRating);
		}

		/// <summary>
		/// A custom order lasts only until the next Add, Insert or indexer write, each of which
		/// restores the rating order.
		/// </summary>
		public void Sort(Comparison<Mirror> comparison)
		{
			m_innerList.Sort(comparison);
		}

		public int CompareEffectsByRating(Mirror a, Mirror b)
		{
			// Compares the pipeline ranges of the two mirrors' drawing object effects; lower
			// ranges sort first.
			return a.DrawingObject.Effect.CalculatePipelineRange().CompareTo(b.DrawingObject.Effect.CalculatePipelineRange());
		}
	}
}
