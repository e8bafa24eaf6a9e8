using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Datamodel.IDM
{
	/// <summary>
	/// Read access to a single IDM database. IIDMDbBuilder hands out one instance per database info
	/// or brand ID. Series is exposed both as an IList property and through GetSeries, which
	/// returns a List.
	/// </summary>
	public interface IIDMDatabaseManager
	{
		#region Properties

		/// <summary>
		/// Gets all series.
		/// </summary>
		/// <returns></returns>
		IList<IDMSeries> Series { get; }

		#endregion Properties

		/// <summary>
		/// Get the series from database.
		/// </summary>
		/// <returns></returns>
		List<IDMSeries> GetSeries();

		/// <summary>
		/// Get the product groups from database.
		/// </summary>
		/// <returns></returns>
		List<IDMProductGroup> GetProductGroups();

		/// <summary>
		/// Gets all IDM in the specified IDM-database.
		/// </summary>
		/// <returns></returns>
		List<IDMObject> GetAllIDMObjects();

		/// <summary>
		/// Gets all IDM objects from the specified IDM-database.
		/// </summary>
		/// <param name="series">The series.</param>
		/// <returns></returns>
		List<IDMObject> GetIDMObjects(IDMSeries series);

		/// <summary>
		/// Get an IDM object from specified product group.
		/// </summary>
		/// <param name="productGroup">The product group.</param>
		/// <returns></returns>
		List<IDMObject> GetIDMObjects(IDMProductGroup productGroup);

		/// <summary>
		/// Gets an IDM object by ID.
		/// </summary>
		/// <param name="objectID">The object ID.</param>
		/// <returns></returns>
		IDMObject GetIDMObject(uint objectID);

		/// <summary>
		/// Gets the IDM feature class.
		/// </summary>
		/// <param name="featureClassID">The feature class ID.</param>
		/// <returns></returns>
		IDMFeatureClass GetIDMFeatureClass(string featureClassID);

		/// <summary>
		/// Gets the price feature group.
		/// </summary>
		/// <param name="pricefeatureGroupID">The pricefeature group ID.</param>
		/// <returns></returns>
		Priteza.Datamodel.IDM.Price.IDMPriceFeatureGroup GetPriceFeatureGroup(string pricefeatureGroupID);

		/// <summary>
		/// Gets the count of objects.
		/// </summary>
		/// <returns></returns>
		int GetCountObjects();

	}
}
