/*
 * Records, for one sani object and one variation group, an integer Position and Lenght. The object
 * and group IDs are fixed at construction, while the schema ID can be replaced through
 * SetOrderNumberSchemaID and the two integers through their setters.
 */
namespace Priteza.Datamodel.Sani
{
	public class OrderNumberSchema
	{
		private uint m_orderNumberSchemaID;

		private uint m_saniObjectID;

		private uint m_variationGroupID;

		private int m_position;

		private int m_lenght;

		public OrderNumberSchema(uint id, uint saniObjectID, uint variationGroupID, int position, int lenght)
		{
			m_orderNumberSchemaID = id;
			m_saniObjectID = saniObjectID;
			m_variationGroupID = variationGroupID;
			m_position = position;
			m_lenght = lenght;
		}

		/// <summary>
		/// The ID property is read-only; SetOrderNumberSchemaID is the only way to change it after
		/// construction.
		/// </summary>
		public uint OrderNumberSchemaID
		{
			get { return m_orderNumberSchemaID; }
		}

		public void SetOrderNumberSchemaID(uint id)
		{
			m_orderNumberSchemaID = id;
		}

		public uint SaniObjectID
		{
			get { return m_saniObjectID; }
		}

		public uint VariationGroupID
		{
			get { return m_variationGroupID; }
		}

		public int Position
		{
			get { return m_position; }
			set { m_position = value; }
		}

		public int Lenght
		{
			get { return m_lenght; }
			set { m_lenght = value; }
		}
	}
}
