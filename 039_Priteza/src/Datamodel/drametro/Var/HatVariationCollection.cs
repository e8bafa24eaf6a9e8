using System;
using System.Collections;
using Priteza.Datamodel.Drametro;


namespace Priteza.Datamodel.Drametro.Var
{
	/// <summary>
	/// Collection of <see cref="HatVariation"/>s<br/>
	/// Exculde variation from selecting two variations of the same HatVariation in one defining number 
	/// (e.g. 2 variation clasprofiles from symmetrie symbol).
	/// </summary>
	[Serializable]
		public class HatVariationCollection : CollectionBase
	{
		/// <summary>
		/// 
		/// </summary>
		public HatVariationCollection()
		{
		}

		/// <summary>
		/// 
		/// </summary>
		public HatVariation this[int index]
		{
			get { return (HatVariation)this.List[index]; }
			set { this.List[index] = value; }
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="region"></param>
		/// <returns></returns>
		public int Add(HatVariation region)
		{
			return this.List.Add(region);
		}

		/// <summary>
		/// 
		/// </summary>
		public void AddRange(ICollection collection)
		{
			// Adds straight to the inner list, bypassing the element-type cast that the indexer
			// and Add rely on.
			InnerList.AddRange(collection);
		}

		/// <summary>
		/// 
		/// </summary>
		public bool Contains(HatVariation value)
		{
			// Contains, IndexOf and Remove compare by the elements' equality.
			return this.List.Contains(value);
		}

		/// <summary>
		/// 
		/// </summary>
		public int IndexOf(HatVariation value)
		{
			return this.List.IndexOf(value);
		}

		/// <summary>
		/// 
		/// </summary>
		public void Insert(int index, HatVariation value)
		{
			this.List.Insert(index, value);
		}

		/// <summary>
		/// 
		/// </summary>
		public void Remove(HatVariation value)
		{
			this.List.Remove(value);
		}
	}
}
