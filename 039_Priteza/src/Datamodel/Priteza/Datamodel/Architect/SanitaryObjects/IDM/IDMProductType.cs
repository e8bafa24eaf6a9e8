/*
 * Represents an IDM product type as a nonzero type key paired with its brand database, which is
 * wrapped in a new IDMSanitaryDatabase. Name, Description and DescriptionExtended return the same
 * text, fetched from the global IDM database builder on every read rather than stored.
 */
using System;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
	[Serializable]
	public class IDMProductType : ISanitaryProductType
	{

		public IDMProductType(uint type_key, global::Priteza.Datamodel.Priteza.Datamodel.IDM.IDMDatabaseInfo database)
		{
			// A zero key throws ArgumentNullException just as a null database does, so every
			// instance holds a nonzero key.
			if (type_key == 0)
			{
				throw new ArgumentNullException("objectType");
			}

			if (database == null)
			{
				throw new ArgumentNullException("IDMDatabaseInfo");
			}

			TypeKey = type_key;

			Database = new IDMSanitaryDatabase(database);
		}


		/// <summary>
		/// Gets the type key ID.
		/// </summary>
		public uint TypeKey { get; private set; }


		/// <summary>
		/// Gets the database that the product line belongs to.
		/// </summary>
		public ISanitaryDatabase Database { get; private set; }


		public string Name
		{
			get
			{
				return global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.GetTypeKeyName((uint)TypeKey);
			}
		}

		public string Description
		{
			get
			{
				return global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.GetTypeKeyName((uint)TypeKey);
			}
		}

		public string DescriptionExtended
		{
			get
			{
				return global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.GetTypeKeyName((uint)TypeKey);
			}
		}



		public bool IsEqualTo(ISanitaryProductType productType)
		{
			var idmProduct = productType as IDMProductType;
			if (idmProduct == null)
			{
				return false;
			}

			// Only type keys are compared, so equal keys from different databases count as equal,
			// and any non-IDM product type is never equal.
			return idmProduct.TypeKey == TypeKey;
		}
	}
}
