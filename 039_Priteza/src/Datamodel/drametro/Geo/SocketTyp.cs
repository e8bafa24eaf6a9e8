/*
 * Point type for sockets, with two ways to copy. The public copy constructor builds new PinTyp and
 * SocketTyp objects by hand. The deep clone routes them through mapDict, so references that were
 * shared stay shared in the clone.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Drametro.Geo
{
	/// <summary>
	/// Summary for SocketTyp.
	/// </summary>
	public class SocketTyp: PunktTyp
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SocketTyp()
		{
		}

		public SocketTyp(uint id)
		{
			TypId = id;
		}

		public SocketTyp(SocketTyp socketTyp)
		{
			TypId = socketTyp.TypId;
			Verknuepfung = new PinTyp(socketTyp.Verknuepfung);
			if (socketTyp.Wechselgruppe != null)
			{
				// Recurses down the chain of change groups and records the group's id for
				// ToString.
				Wechselgruppe = new SocketTyp(socketTyp.Wechselgruppe);
				WechselgruppeID = Wechselgruppe.TypId;
			}
			VarAuswahl = socketTyp.VarAuswahl;
		}


		/// <see cref="PunktTyp.ToString()"/>
		public override string ToString()
		{
			// Of this class's constructors only the copy constructor sets WechselgruppeID, so new
			// SocketTyp(5) prints "SOKET - 5; V - ; W - 0".
			return "SOKET - " + TypId + "; V - " + Verknuepfung + "; W - " + WechselgruppeID;
		}
		
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new SocketTyp(this, mapDict);
		}

		private SocketTyp(SocketTyp s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_varAuswahl = s.m_varAuswahl;
			m_verknuepfung = DeepCloneable.CopyIfNotNull(s.m_verknuepfung, mapDict);
			m_wechselgruppe = DeepCloneable.CopyIfNotNull(s.m_wechselgruppe, mapDict);
		}
	}
}
