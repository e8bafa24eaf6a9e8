/*
 * Wraps one PunktTyp as a tree node with a list of children and a link to its parent, and exposes
 * its fields as display strings. The constructor starts with an empty child list. Adding a child
 * does not set its Parent, so callers must link both directions themselves.
 */
using System.Collections.Generic;

using Priteza.Datamodel.Drametro.Geo;

namespace SanitaryBrowser
{
	/// <summary>
	///  Represents Punkt type with child punkt types 
	/// </summary>
	internal class PointTypeNode
	{
		#region Initialization

		public PointTypeNode(PunktTyp pinType)
		{
			this.PunktTyp = pinType;
			this.Children = new List<PointTypeNode>();
		}

		#endregion Initialization

		#region Properties

		public PunktTyp PunktTyp { get; internal set; }

		public List<PointTypeNode> Children { get; private set; }

		public PointTypeNode Parent { get; set; }

		public string TypeIdText
		{
			get
			{
				return PunktTyp?.TypId.ToString();
			}
		}
		public string Kind
		{
			get
			{
				// A null PunktTyp also yields "Socket", because only a PinTyp instance gives
				// "Pin".
				return PunktTyp is PinTyp ? "Pin" : "Socket";
			}
		}

		public string InfoText
		{
			get
			{
				return PunktTyp?.INFOTEXT;
			}
		}

		public string LinkDescription
		{
			get
			{
				// Unlike TypeIdText and InfoText, this property and the next two read PunktTyp
				// without a null check, so they need a non-null PunktTyp.
				return PunktTyp.Verknuepfung != null ? PunktTyp.Verknuepfung.ToString() + "; " + PunktTyp.Verknuepfung.INFOTEXT : string.Empty;
			}
		}

		public string ExchangeGroupDescription
		{
			get
			{
				return PunktTyp.Wechselgruppe != null ? PunktTyp.Wechselgruppe?.TypId + "; " + PunktTyp.Wechselgruppe.INFOTEXT : string.Empty;
			}
		}

		public string VariantSelection
		{
			get
			{
				return PunktTyp.VarAuswahl;
			}
		}
		#endregion Properties
	}
}
