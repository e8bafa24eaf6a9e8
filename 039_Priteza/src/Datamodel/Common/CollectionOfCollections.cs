/*
 * Enumerates the items of an ArrayList of ArrayLists as one flat sequence, list by list. Callers
 * fill the outer list through Arrays, and each of its elements must be an ArrayList or subItems
 * throws on the cast. The enumerator holds an outer and an inner index, both -1 before the first
 * MoveNext.
 */
using System.Collections;

namespace Priteza.Datamodel.Common
{
	public class CollectionOfCollections: IEnumerable
	{
		private ArrayList m_items = new ArrayList();

		#region Accessors
		/// <exclude />
		public ArrayList Arrays
		{
			get { return m_items; }
		}
		#endregion
		#region Private methods

		private ArrayList subItems(int nIndex)
		{
			return (ArrayList)Arrays[nIndex];
		}
		#endregion

		#region IEnumerable Members

		///<exclude/>
		public class CollectionOfCollectionsEnumerator : IEnumerator
		{
			private CollectionOfCollections collection;
			int  nIndex1;
			int  nIndex2;

			#region Constructors
			/// <exclude />
			public CollectionOfCollectionsEnumerator(CollectionOfCollections coll)
			{
				collection = coll;
				Reset();
			}
			#endregion

			#region IEnumerator Members
			/// <summary>
			/// Example: lists [a], [], [b, c] yield a first. The while loop below then passes over
			/// the empty list, so b and c come next, and the following call returns false.
			/// </summary>
			public bool MoveNext()
			{
				if (nIndex1 < 0)
				{
					if (collection.Arrays.Count == 0)
					{
						return false;
					}
					// The first step moves to list 0, item 0; empty inner lists are
					// skipped below.
					nIndex2 = ++nIndex1;
				}
				else
				{
					if (nIndex2 < collection.subItems(nIndex1).Count - 1)
					{
						++nIndex2;
					}
					else
					{
						// The enumerator moves to index 0 of the next list; empty inner
						// lists are skipped below.
						if (nIndex1 < collection.Arrays.Count - 1)
						{
							++nIndex1; nIndex2 = 0;
						}
						else
						{
							return false;
						}
					}
				}
				while (nIndex2 >= collection.subItems(nIndex1).Count)
				{
					if (nIndex1 < collection.Arrays.Count - 1)
					{
						++nIndex1; nIndex2 = 0;
					}
					else
					{
						return false;
					}
				}
				return true;
			}

			public void Reset()
			{
				nIndex1 = -1; nIndex2 = -1;
			}

			/// <summary>
			/// Reading Current before the first MoveNext indexes the outer list with -1 and throws.
			/// </summary>
			public object Current
			{
				get
				{
					return collection.subItems(nIndex1)[nIndex2];
				}
			}
			#endregion
		}

		/// <exclude />
		public IEnumerator GetEnumerator()
		{
			return new CollectionOfCollectionsEnumerator(this);
		}
		#endregion
	}
}
