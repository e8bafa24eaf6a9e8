/*
 * Abstract base for one selectable variation, holding an id, a description and a free Tag object;
 * subclasses supply the variation type. The id changes only through SetVariationID.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sani {
	public abstract class VariationItem {
		#region Variables

		uint m_variationID;
		string m_description;

		#endregion Variables

		#region Constructors

		public VariationItem(uint id,
							string description) {
			m_variationID = id;
			m_description = description;
		}

		#endregion Constructors

		#region Properties

		public uint VariationID {
			get { return m_variationID; }
		}

		public void SetVariationID(uint id) {
			m_variationID = id;
		}

		public string Description {
			get {
				return m_description;
			}
			set {
				m_description = value;
			}
		}

		public abstract SanitaryVariationTypes VariationType { get; }

		/// <summary>
		/// Free storage for callers; nothing in this class reads it.
		/// </summary>
		public object Tag { get; set; }

		#endregion Properties
	}
}
