using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Priteza.Datamodel.Drametro.Geo
{
	/// <summary>
	/// Eine Map vom PunktTypId auf PunktTyp
	/// </summary>
	[System.Serializable]
	public class PunktTypMap
	{
	
		/// <summary>
		/// Constructor
		/// </summary>
		public PunktTypMap()
		{
		}

	    /// <summary>
	    /// Thread-safe store; unlike PunktMap, missing keys give null and duplicate adds are
	    /// ignored instead of throwing.
	    /// </summary>
	    private readonly ConcurrentDictionary<uint, PunktTyp> m_dictionary = new ConcurrentDictionary<uint, PunktTyp>();

		/// <summary>
		/// Indexer
		/// </summary>
		public PunktTyp this[uint key]
		{
			get
			{
				PunktTyp result;
				// A missing key leaves result null instead of throwing KeyNotFoundException.
				m_dictionary.TryGetValue(key, out result);
				return result;
			}
			set
			{
				m_dictionary[key] = value;
			}
		}

		/// <summary>
		/// Add einen neuen PunktTyp hinzu
		/// </summary>
		public void Add(uint key, PunktTyp value)
		{
			// TryAdd keeps the existing value when the key is already present and reports nothing;
			// use the indexer to replace.
			m_dictionary.TryAdd(key, value);
		}

		/// <summary>
		/// Pruefen, ob die Map den angegebenen Zschluessel enthaelt
		/// </summary>
		public bool Contains(uint key)
		{
			return m_dictionary.ContainsKey(key);
		}

		/// <summary>
		/// Den zum Zschluessel gehoerenden PunktTyp aus der Map entfernen
		/// </summary>
		public void Remove(uint key)
		{
			PunktTyp typ;
			m_dictionary.TryRemove(key, out typ);
		}

		/// <summary>
		/// Einen ICollection, der die Zschluessel in der PunktTypMap enthaelt
		/// </summary>
		public ICollection<uint> Keys
		{
			get
			{
				// Returns a snapshot copy, so later changes to the map are not reflected in it.
				return m_dictionary.Keys;
			}
		}

		/// <summary>
		/// Einen ICollection, der die PunktTypen in der PunktTypMap enthaelt
		/// </summary>
		public ICollection<PunktTyp> Values
		{
			get
			{
				return m_dictionary.Values;
			}
		}

		/// <summary>
		/// Die Paare aus Zschluessel und PunktTyp, fuer foreach
		/// </summary>
		public IEnumerator<KeyValuePair<uint, PunktTyp>> GetEnumerator()
		{
			return m_dictionary.GetEnumerator();
		}
	}
}
