/*
 * Abstract base for a named group of variation items of one sanitary variation type. Subclasses
 * supply the items through GetVariationItems and the type through VariationType. Variations wraps
 * the returned list in a read-only view on every read. The id, description, string id and default
 * variation id are plain stored values, and ToString returns Description.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sani {
	public abstract class VariationGroup
	{
		#region Variables
		
		uint m_variationGroupID;
		string m_description;
		string m_stringID;
		uint m_defaultVariationID;

		#endregion Variables

		#region Constructors
		
		public VariationGroup(uint id, string description) {
			m_variationGroupID = id;
			m_description = description;
		}

		#endregion Constructors
		
		#region Public methods

		/// <summary>
		/// Called on each read of Variations and must return a non-null list, because AsReadOnly is
		/// called on the result straight away.
		/// </summary>
		protected abstract List<VariationItem> GetVariationItems();

		#endregion Public methods

		#region Properties

		public uint VariationGroupID {
			get { return m_variationGroupID; }
		}

		public void SetVariationGroupID(uint id) {
			m_variationGroupID = id;
		}

		public string Description {
			get {
				return m_description;
			}
			set {
				m_description = value;
			}
		}

		public string StringID {
			get {
				return m_stringID;
			}
			set {
				m_stringID = value;
			}
		}

		/// <summary>
		/// Callers cannot add or remove items through the returned wrapper. If the subclass returns
		/// its own backing list, later changes to that list still show through.
		/// </summary>
		public IList<VariationItem> Variations {
			get {
				return GetVariationItems().AsReadOnly();
			}
		}

		/// <summary>
		/// Not set by the constructor, so it is zero until assigned; nothing here checks that it
		/// matches an item in Variations.
		/// </summary>
		public uint DefaultVariationID {
			get {
				return m_defaultVariationID;
			}
			set {
				m_defaultVariationID = value;
			}
		}

		public abstract SanitaryVariationTypes VariationType { get; }

		#endregion Properties

		#region Object overrides

		/// <summary>
		/// Returns null when Description is null.
		/// </summary>
		public override string ToString() {
			return Description;
		}

		#endregion Object overrides
	}
}
