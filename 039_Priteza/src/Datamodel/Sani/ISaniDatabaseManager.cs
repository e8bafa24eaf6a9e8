/*
 * Queries a sanitary object database. It lists series, series groups and object types, and returns
 * objects by series, type ID, object ID or global unique ID, which it can also map back from an
 * object ID. It gives object counts and per-order-number variation IDs, price and EAN, and closes
 * the database connection.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Sani;

namespace Priteza.Datamodel.Sani
{
	public interface ISaniDatabaseManager
	{
		IList<SaniSeries> Series
		{
			get;
		}

		List<SaniSeries> GetSeries();
		IList<SaniSeriesGroup> SeriesGroups
		{
			get;
		}
		List<SaniSeriesGroup> GetSeriesGroups();

		List<SanitaryObjectType> GetObjectTypes();
		List<SaniObject> GetAllSaniObjects();
		List<SaniObject> GetSaniObjects(SaniSeries series);
		List<SaniObject> GetSaniObjects(uint objectTypeID);
		SaniObject GetSaniObject(uint objectID);
		SaniObject GetSaniObjectByGlobalUniqueID(string globalUniqueID);
		string GetGlobalUniqueID(uint saniObjectID);
		int GetCountObjects();
		void CloseDBConnection();
		Dictionary<uint, uint> GetVariationIDsOfObject(uint objectID, string orderNumber);
        /// <summary>
        /// The nullable return lets a missing price be told apart from a price of zero.
        /// </summary>
        double? GetPrice(uint objectID, string orderNumber);
        string GetEAN(uint objectID, string orderNumber);
    }
}
