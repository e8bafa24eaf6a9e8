using System.Collections;

namespace Priteza.Datamodel.Drametro.Geo
{
	/// <summary>
	/// Eine Map (Dictionary) vom Punkttyp auf Punkt
	/// </summary>
	[System.Serializable]
	public class PunktMap : System.Collections.DictionaryBase
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		public PunktMap()
		{
		}

		/// <summary>
		/// Indexer
		/// </summary>
		public Punkt this[uint key]
		{
			get
			{
				// The cast means a key that is absent yields null, while a stored value that is
				// not a Punkt throws InvalidCastException.
				return (Punkt) Dictionary[key];
			}
			set
			{
				Dictionary[key] = value;
			}
		}

		/// <summary>
		/// Add einen neuen Punkt hinzu
		/// </summary>
		public void Add( uint key, Punkt value )
		{
			// DictionaryBase throws ArgumentException when the key already exists; use the indexer
			// to overwrite.
			Dictionary.Add( key, value );
		}

		/// <summary>
		/// Pruefen, ob die Map den angegebenen Zschluessel enthaelt
		/// </summary>
		public bool Contains( uint key )
		{
			return Dictionary.Contains( key );
		}

		/// <summary>
		/// Den zum Zschluessel gehoerenden Punkt aus der Map entfernen
		/// </summary>
		public void Remove( uint key )
		{
			// Removing a key that is absent does nothing.
			Dictionary.Remove( key );
		}

		/// <summary>
		/// Einen ICollection, der die Zschluessel in der Punktmap enthaelt
		/// </summary>
		public ICollection Keys
		{
			get
			{
				return Dictionary.Keys;
			}
		}

		/// <summary>
		/// Einen ICollection, der die Punkte in der Punktmap enthaelt
		/// </summary>
		public ICollection Values
		{
			get
			{
				return Dictionary.Values;
			}
		}
	}
}
