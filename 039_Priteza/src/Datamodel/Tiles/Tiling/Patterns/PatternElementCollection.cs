/*
 * Keeps PatternElement instances in a typed list built on CollectionBase; adding, removing,
 * indexing and membership tests all go through the inner list.
 */
using System.Collections;

using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Patterns;

namespace Priteza.Datamodel.Tiles.Tiling.Patterns
{
	public class PatternElementCollection : CollectionBase
	{
		public PatternElementCollection(){}

		public PatternElement this[int index] 
		{
			get { return (PatternElement)this.InnerList[index]; }
			set { this.InnerList[index] = value; }
		}

		public int Add(PatternElement patternElement)
		{
			return this.InnerList.Add(patternElement);
		}

		public void Remove(PatternElement patternElement)
		{
			this.InnerList.Remove(patternElement);
		}

		public bool Contains(PatternElement patternElement)
		{
			return this.InnerList.Contains(patternElement);
		}

		public IEnumerable Clone()
		{
			// Shallow copy holding the same elements, returned as IEnumerable so callers can loop
			// over a snapshot while they change this collection.
			PatternElementCollection collection= new PatternElementCollection();
			foreach(PatternElement element in this)
			{
				collection.Add(element);
			}
			return collection;
		}
	}
}
