using System;
using System.Collections;

namespace Priteza.Datamodel.Drametro.Geo
{
	/// <summary>
	/// Eine Collection, die die SocketCollection-Objecte
	/// enthaelt.
	/// </summary>
	[Serializable]
	public class SocketsCollection : CollectionBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public SocketsCollection()
		{
		}
		
		/// <summary>
		/// Indexer
		/// </summary>
		public SocketCollection this [int index]
		{
			get 
			{
				// Throws InvalidCastException if AddRange put in an element that is not a
				// SocketCollection.
				return (SocketCollection) List[index];
			}
			set 
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Einfuegen eines neues SocketCollection-Objecte
		/// in die Collection.
		/// </summary>
		/// <param name="item">Eine SocketCollection</param>
		public int Add(SocketCollection item)
		{
			return this.List.Add( item );
		}

		/// <see cref="ArrayList.AddRange(ICollection)"/>
		public void AddRange( ICollection collection )
		{
			// This goes to InnerList, so the elements are not type-checked and the CollectionBase
			// OnInsert/OnValidate hooks do not run.
			InnerList.AddRange( collection );
		}

		/// <summary>
		/// Prueft, ob die Collection das angegebenen 
		/// SocketCollection enthaellt. 
		/// </summary>
		/// <param name="value">
		/// Das gesuchte SocketCollection-Object.
		/// </param>
		/// <returns>
		/// true  - enthalten.
		/// false - ist nicht enthalten.
		/// </returns>
		public bool Contains(SocketCollection value)
		{
			// Uses Equals, which for SocketCollection is reference equality unless it is
			// overridden.
			return this.List.Contains( value );
		}

		/// <summary>
		/// Der Index des im Colllection gesuchten 
		/// SocketCollection-Objektes zurueckgeben.
		/// Wenn das gesuche Objeckt nicht enthalten ist,
		/// wird der Wert -1 zurueckgegeben.
		/// </summary>
		/// <param name="value">
		/// Das gesuchte SocketCollection-Object.
		/// </param>
		/// <returns>
		/// Der gesuchte Index.
		/// </returns>
		public int IndexOf(SocketCollection value)
		{
			return this.List.IndexOf( value );
		}

		/// <summary>
		/// Einfuegen eines Objektes in einer bestimmet Position
		/// </summary>
		/// <param name="index">
		/// Die optionale Position.
		/// </param>
		/// <param name="value">
		/// Das einzufuegende Object.
		/// </param>
		public void Insert(int index, SocketCollection value)
		{
			// The index must lie between 0 and Count; otherwise ArgumentOutOfRangeException is
			// thrown.
			this.List.Insert( index, value );
		}

		/// <summary>
		/// Entfernen eines angegebenen 
		/// SocketCollection-Objekts aus der Collection.
		/// </summary>
		/// <param name="value">
		/// Das zu entfernende SocketCollection-Objekt.
		/// </param>
		public void Remove(SocketCollection value)
		{
			// Removing an element that is absent does nothing.
			this.List.Remove( value );
		}
	}
}
