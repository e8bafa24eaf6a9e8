/*
 * One piece of an order number: a string value attached to a sani object, a variation group and a
 * variation id. The four ids are fixed when the object is built, and only PartValue can change
 * afterwards. Nothing is checked, so partValue may be null.
 */
namespace Priteza.Datamodel.Sani {
	public class OrderNumberPart {
		#region Variables

		uint m_orderNumberPartID;
		uint m_saniObjectID;
		uint m_variationGroupID;
		uint m_variationID;
		string m_partValue;

		#endregion Variables

		#region Constructors

		public OrderNumberPart(uint id, uint saniObjectID, uint variationGroupID, uint variationID, string partValue) {
			m_orderNumberPartID = id;
			m_saniObjectID = saniObjectID;

			m_variationGroupID = variationGroupID;
			m_variationID = variationID;

			m_partValue = partValue;
		}

		#endregion Constructors

		#region Properties

		public uint OrderNumberPartID {
			get { return m_orderNumberPartID; }
		}

		public uint SaniObjectID {
			get { return m_saniObjectID; }
		}

		public uint VariationGroupID {
			get { return m_variationGroupID; }
		}

		public uint VariationID {
			get { return m_variationID; }
		}

		public string PartValue {
			get {
				return m_partValue;
			}
			set {
				m_partValue = value;
			}
		}

		#endregion Properties
	}
}
