/*
 * Keeps wall board sections in order. It offers moves one step up or down and moves to either end,
 * and each returns false when the section is absent or already in place. Clone fills a new
 * collection with each section's Clone result, and serialization stores the count under "c" and
 * each section under its index written as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiling.Boards
{
	[Serializable]
	public class WallTBoardSectionCollection : List<WallTileBoardSection>, ISerializable
	{
		public WallTBoardSectionCollection()
			: base()
		{ }

		public WallTBoardSectionCollection(IEnumerable<WallTileBoardSection> sections)
			: base()
		{
			this.AddRange(sections);
		}

		public bool MoveUp(WallTileBoardSection value)
		{
			int index = this.IndexOf(value);
			if (index <= 0)
			{
				return false;
			}
			else
			{
				// Reversing the two-element range that starts at index-1 swaps the section with
				// the one before it.
				this.Reverse(index - 1, 2);
				return true;
			}
		}

		public bool MoveDown(WallTileBoardSection value)
		{
			if (!this.Contains(value))
			{
				return false;
			}
			int index = this.IndexOf(value);
			// Example: in a list of 3, a section at index 2 stays in place and false is returned.
			if (index + 1 == this.Count)
			{
				return false;
			}
			else
			{
				this.Reverse(index, 2);
				return true;
			}
		}

		public bool MoveToTop(WallTileBoardSection value)
		{
			if (this.IndexOf(value) <= 0)
			{
				return false;
			}
			else
			{
				this.Remove(value);
				this.Insert(0, value);
				return true;
			}
		}

		public bool MoveToBottom(WallTileBoardSection value)
		{
			int index = this.IndexOf(value);
			if (index < 0 || index + 1 == this.Count)
			{
				return false;
			}
			else
			{
				this.Remove(value);
				this.Add(value);
				return true;
			}
		}

		public WallTBoardSectionCollection Clone()
		{
			WallTBoardSectionCollection retVal = new WallTBoardSectionCollection();
			retVal.AddRange(this.Select(section => section.Clone()));
			return retVal;
		}



		protected WallTBoardSectionCollection(SerializationInfo info, StreamingContext context)
		{
			// Without a "c" entry the count stays -1, and the collection deserializes empty.
			int numOfSections = -1;
			SerializationInfoEnumerator enums = info.GetEnumerator();
			while (enums.MoveNext())
			{
				if (enums.Current.Name == "c")
				{
					numOfSections = info.GetInt32("c");
					break;
				}
			}
			for (int i = 0; i < numOfSections; i++)
			{
				this.Add((WallTileBoardSection)info.GetValue(i.ToString(System.Globalization.CultureInfo.InvariantCulture), typeof(WallTileBoardSection)));
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			int numOfSections = this.Count;
			info.AddValue("c", numOfSections);

			for (int i = 0; i < numOfSections; i++)
			{
				// Keys are written with the invariant culture so they match what the constructor
				// reads.
				info.AddValue(i.ToString(System.Globalization.CultureInfo.InvariantCulture), this[i]);
			}
		}
	}
}
