using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Drametro.Geo
{
	/// <summary>
	/// Summary for Ports.
	/// </summary>
	public abstract class PunktTyp : DeepCloneable
	{
		protected PinTyp m_verknuepfung;
		protected SocketTyp m_wechselgruppe;
		protected string m_varAuswahl;

		/// <summary>
		/// Konstruktor
		/// </summary>
		protected PunktTyp()
		{
		}



		/// <summary>
		/// Die TypId der PunktTyp-Klasse.
		/// </summary>
		public uint TypId { get; set; }

		/// <summary>
		/// Die Info-Beschreibung der PunktTyp-Klasse.
		/// </summary>
		public string INFOTEXT { get; set; }

		/// <summary>
		/// Die Verknuepfung der PunktTyp-Klasse.
		/// </summary>
		public PinTyp Verknuepfung
		{
			get
			{
				return m_verknuepfung;
			}
			set 
			{
				m_verknuepfung = value;
			}
		}

		/// <summary>
		/// Die Wechselgruppe der PunktTyp-Klasse.
		/// </summary>
		public SocketTyp Wechselgruppe 
		{
			get
			{
				return m_wechselgruppe;
			}
			set
			{
				m_wechselgruppe = value;
			}
		}

		/// <summary>
		/// This is kept apart from Wechselgruppe and is set only by the SocketTyp copy constructor,
		/// so ToString can show 0 even when a group is set.
		/// </summary>
		protected uint WechselgruppeID { get; set; }

		/// <summary>
		/// Die VarAuswahl der PunktTyp-Klasse.
		/// </summary>
		public string VarAuswahl 
		{
			get
			{
				return m_varAuswahl;
			}
			set 
			{
				m_varAuswahl = value;
			}			
		}

		/// <summary>
		/// Copies only what the base class copies; each subclass must copy the type's own fields
		/// itself.
		/// </summary>
		protected PunktTyp(PunktTyp s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
		}

		/// <see cref="object.ToString()"/>
		/// <returns>
		/// Die PunktTyp ID des aktuellen Objektes.
		/// </returns>
		public override string ToString()
		{
			// Returns only the id, so two types with the same TypId print the same.
			return TypId.ToString() ;
		}


	}
}
