/*
 * A string-keyed VarObject map built on DictionaryBase: a missing key reads as null, Add rejects a
 * duplicate or null key, the setter overwrites, and Keys and Values have no fixed order.
 */
using System.Collections;

namespace Priteza.Datamodel.Drametro.Var
{
	public class VarObjectMap : DictionaryBase
	{
	    public VarObject this[string key]
		{
			get
			{
				return (VarObject) Dictionary[key];
			}
			set
			{
				Dictionary[key] = value;
			}
		}


		public void Add(string key, VarObject value)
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
