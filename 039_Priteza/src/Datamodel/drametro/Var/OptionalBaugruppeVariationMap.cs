using System;
using System.Collections;

namespace Priteza.Datamodel.Drametro.Var
{
	/// <summary>
	/// Summary description for OptionalBaugruppeVariationMap.
	/// </summary>
		public class OptionalBaugruppeVariationMap : DictionaryBase
	{
        /// <summary>
        /// 
        /// </summary>
		public OptionalBaugruppeVariationMap()
		{
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
		public OptionalBaugruppeVariation this[string key]
		{
			get 
			{
				// A missing key yields null rather than an exception.
				return (OptionalBaugruppeVariation)this.Dictionary[key];
			}
			set 
			{
				this.Dictionary[key]=value;
			}
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
		public void Add(string key, OptionalBaugruppeVariation value)
		{
			// Adding a key that is already present throws; the indexer instead replaces the value.
			this.Dictionary.Add(key, value);
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
		public bool Contains(string key)		
		{
            return this.Dictionary.Contains(key);
		}

        public void Remove(string key)
		{
			this.Dictionary.Remove(key);
		}

        /// <summary>
        /// 
        /// </summary>
		public ICollection Keys 
		{ 
			get { return this.Dictionary.Keys; } 
		}

        /// <summary>
        /// 
        /// </summary>
		public ICollection Values 
		{ 
			get { return this.Dictionary.Values; } 
		}
   }
}
