using System;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Contain formats
	/// This collection has been desined for creating new formats :
	/// 10x10 ..
	/// </summary>
	[Serializable]
	public class FormatCollection : System.Collections.DictionaryBase
	{
		public FormatCollection()
		{
		}
		public Format this[int index]
		{
			get { return (Format)this.InnerHashtable[(uint)index]; }
            set { this.InnerHashtable[(uint)index] = value; }
		}

		public void Add(Format resource)
		{
			// Keyed by FormatID. A null format throws, and an id already present makes
			// Hashtable.Add throw ArgumentException.
			InnerHashtable.Add(resource.FormatID, resource);
		}

		public void AddRange(Format[] value)
		{
		}

        public void AddRange(FormatCollection value) { 
        }

		public bool Contains(Format value)
		{
			// Membership is decided by FormatID only.
			return InnerHashtable.Contains(value.FormatID);
		}

		public int IndexOf(Format value)
		{
			return 0;
		}

		public void Remove(Format value)
		{
			InnerHashtable.Remove(value.FormatID);
		}

        /// <summary>
        /// Get format that contain in collection
        /// Format format = formatCollection.GetByID(15);
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
		public Format GetByID(uint id)
		{
			if(InnerHashtable.Contains(id)) {
				return (Format)InnerHashtable[id];
           } 
           return null;
		}

        /// <summary>
        /// Get format that contain in collection
        /// Format format = formatCollection.GetByName("10x10");
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
		[Obsolete("Use GetByValue")]
		public Format GetByName(string name)
		{
			// Marked obsolete in favour of GetByValue. The name comparison is case-sensitive, and
			// the first match in hashtable order wins when names repeat.
			foreach(object obj in InnerHashtable.Values) {
				Format f = obj as Format;
				if( f.Name == name) {
					return f;
				}
			}
			return null;
		}
        /// <summary>
        /// Получить формат по его размерности
        /// </summary>
        public Format GetByValue(double w, double h)
        {
            // Values are compared as double with a tolerance of 0.0001 mm. For example, a stored
            // width of 300.00002 matches w = 300. The first match in hashtable order wins, and
            // values that are not Format are skipped.
            foreach (object obj in InnerHashtable.Values)
            {
                Format f = obj as Format;
                if (f != null && Math.Abs(f.Width - w) < 0.0001 &&
                                 Math.Abs(f.Height - h) < 0.0001)
                {
                    return f;
                }
            }
            return null;
        }


         public void CopyTo(Array array, int index)
		{
			// Copies in hashtable order, not by id.
			InnerHashtable.Values.CopyTo(array, index);
		}
	}
} // namespace Priteza.Datamodel.Tiles
