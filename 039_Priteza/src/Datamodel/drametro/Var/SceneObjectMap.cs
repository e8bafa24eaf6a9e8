/*
 * A string-keyed SceneObject map built on DictionaryBase's Hashtable. A missing key reads as null,
 * Add throws on a duplicate or null key, and the setter replaces an existing entry. Keys and
 * Values come in no fixed order.
 */
using System.Collections;

namespace Priteza.Datamodel.Drametro.Var
{
	public class SceneObjectMap : DictionaryBase
	{

        public SceneObjectMap()
        {
        }

        public SceneObject this[string key]
		{
			get
			{
				return (SceneObject) Dictionary[key];
			}
			set
			{
				Dictionary[key] = value;
			}
		}


		public void Add(string key, SceneObject value)
		{
			Dictionary.Add(key, value);
		}

        public bool Contains(string key)
        {
            return Dictionary.Contains(key);
        }

        public void Remove(string key)
        {
            Dictionary.Remove(key);
        }

		public ICollection Keys
		{
			get
			{
				return Dictionary.Keys;
			}
		}
		
		public ICollection Values
		{
			get
			{
				return Dictionary.Values;
			}
		}
	}
}
