/*
 * Mutable record tying a connection point of a given connection type to the ids of an object part
 * group, a variation group and a sani object. The connection type is fixed at construction. The id
 * changes only through SetID, while the point and the three related ids have public setters. No
 * values are validated.
 */
namespace Priteza.Datamodel.Sani {
	public class InternalObjectConnection {
		#region Variables

		uint m_ID;
		InternalObjectConnectionTypes m_connectionType;
		ConnectionPoint m_connectionPoint;
		uint m_objectPartGroupID;
		uint m_saniObjectID;
		uint m_variationGroupID;

		#endregion Variables

		#region Constructors

		/// <summary>
		/// Parameter order puts variationGroupID before saniObjectID, which is different from the
		/// field order, so callers passing ids positionally must follow this signature.
		/// </summary>
		public InternalObjectConnection(uint id,
										InternalObjectConnectionTypes connectionType,
										ConnectionPoint connectionPoint,
										uint objectPartGroupID,
										uint variationGroupID,
										uint saniObjectID) {
			m_ID = id;
			m_saniObjectID = saniObjectID;
			m_connectionPoint = connectionPoint;
			m_objectPartGroupID = objectPartGroupID;
			m_variationGroupID = variationGroupID;

			m_connectionType = connectionType;
		}

		#endregion Constructors

		#region Properties

		public uint ID {
			get { return m_ID; }
		}

		/// <summary>
		/// ID has no setter, so this method is the only way to change it after construction.
		/// </summary>
		public void SetID(uint id) {
			m_ID = id;
		}

		public InternalObjectConnectionTypes ConnectionType {
			get { return m_connectionType; }
		}

		public ConnectionPoint ConnectionPoint {
			get {
				return m_connectionPoint;
			}
			set {
				m_connectionPoint = value;
			}
		}

		public uint ObjectPartGroupID {
			get {
				return m_objectPartGroupID;
			}
			set {
				m_objectPartGroupID = value;
			}
		}

		public uint SaniObjectID {
			get {
				return m_saniObjectID;
			}
			set {
				m_saniObjectID = value;
			}
		}

		public uint VariationGroupID {
			get {
				return m_variationGroupID;
			}
			set {
				m_variationGroupID = value;
			}
		}

		#endregion Properties
	}
}
