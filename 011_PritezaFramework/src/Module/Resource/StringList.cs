/*
 * Keeps a string-keyed Hashtable of strings whose indexer setter raises ItemChanged; writes made
 * directly through Strings raise nothing. SetNewValues clears the table and copies each key
 * through the indexer, so every copied key raises ItemChanged once.
 */
using System.Collections;

namespace Priteza.Framework.Module.Resource
{
	public class StringList : IStringList
	{
		private Hashtable m_data = new Hashtable();
		public StringList()
		{
		}

		public StringList(string singleString)
		{
			// A single string is stored under the key "value".
			Strings.Add("value",singleString);
			return;
		}

		public void SetNewValues(IStringList stringList)
		{
			Strings.Clear();

			foreach(string key in stringList.Keys)
				Strings[key]=stringList[key];
		}

		public Hashtable Strings
		{
			get{return m_data;}
		}

		public string this[string key]
		{
			get{return (string)Strings[key];}
			set
			{
				Strings[key]=value;
				if(ItemChanged!=null)
					ItemChanged(this,key,value);
			}
		}

		public event ItemChangedDelegate ItemChanged;

		public ICollection Keys
		{
			get{return (Strings.Keys);}
		}


	}
}
