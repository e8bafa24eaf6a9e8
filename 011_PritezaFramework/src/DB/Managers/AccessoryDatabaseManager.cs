/*
 * Exposes accessory-type sanitary objects as brands, series and database objects by querying
 * SanitaryDatabaseManager.Instance and keeping only items whose subcategory is in
 * AccessorySet.GetSupportedTypes(). Brands wrap an ISanitaryDatabase in AccessoryDatabaseBrand and
 * series wrap an ISanitarySeries in AccessoryDatabaseSeries. The methods that take a brand or
 * series need these wrapper types, so callers should pass objects obtained from this manager. The
 * full brand list is built once and kept in a field, while single brand and series lookups query
 * each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Framework.Sanitary;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Sanitary.Sets;

namespace Priteza.Framework.DB.Managers
{
	public class AccessoryDatabaseManager : BaseDBManager
	{
		#region Fields
		/// <summary>
		/// Filled on the first GetBrands call and returned as the same list instance afterwards;
		/// nothing in this class resets it, not even ChangeLanguage.
		/// </summary>
		private List<IDatabaseBrand> cachedBrands;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="AccessoryDatabaseManager"/> class.
		/// </summary>
		public AccessoryDatabaseManager()
			: base()
		{
			// The display name comes from the localized accessory string, which is why
			// ChangeLanguage sets it again.
			this.DatabaseInfo = new DatabaseInfo(DatabaseTypes.Accessory, FrameworkStrings.ACCESSORY);
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Changes the language.
		/// </summary>
		protected override void ChangeLanguage()
		{
			// Only the name is refreshed; the cached brand list stays as it was.
			this.DatabaseInfo.SetName(FrameworkStrings.ACCESSORY);
		}

		#region GetBrands

		/// <summary>
		/// Gets the brands.
		/// </summary>
		/// <returns></returns>
		public override List<IDatabaseBrand> GetBrands()
		{
			// Later calls return this same list reference, so a caller that changes the list
			// changes what every later caller gets.
			if (this.cachedBrands != null)
			{
				return cachedBrands;
			}

			List<ISanitaryDatabase> tempList = new List<ISanitaryDatabase>();
			// Which databases match the supported accessory types is decided by GetDatabases;
			// unlike GetBrand, no HasDatabaseUsableSanitaries check is made here.
			tempList.AddRange(SanitaryDatabaseManager.Instance.GetDatabases(AccessorySet.GetSupportedTypes()));

			this.cachedBrands = new List<IDatabaseBrand>();
			foreach (ISanitaryDatabase sanitaryDatabase in tempList)
			{
				this.cachedBrands.Add(new AccessoryDatabaseBrand(sanitaryDatabase));
			}
			return this.cachedBrands;
		}
		#endregion GetBrands

		#region GetBrand
		/// <summary>
		/// Gets the brand.
		/// </summary>
		/// <param name="brandID">The brand ID.</param>
		/// <returns></returns>
		public override IDatabaseBrand GetBrand(string brandID)
		{
			// Null is returned both for an unknown ID and for a database with no accessory-type
			// objects, so callers cannot tell these two cases apart.
			ISanitaryDatabase sanitaryDatabase = SanitaryDatabaseManager.Instance.GetDatabase(brandID);
			if (sanitaryDatabase == null)
			{
				return null;
			}

			if (!this.HasDatabaseUsableSanitaries(sanitaryDatabase))
			{
				return null;
			}
			return new AccessoryDatabaseBrand(sanitaryDatabase);
		}
		#endregion GetBrand

		#region GetSeries

		public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
		{
			// A brand not created as an AccessoryDatabaseBrand gives null here rather than the
			// ArgumentException thrown by GetDatabaseObjects.
			AccessoryDatabaseBrand acc = dbBrand as AccessoryDatabaseBrand;

			if (acc == null)
			{
				return null;
			}
			List<ISanitarySeries> seriesInBrand = acc.Database.GetSeries(true);
			List<IDatabaseSeries> retVal = new List<IDatabaseSeries>();
			foreach (var seri in seriesInBrand)
			{
				// Each series is kept only if it holds at least one supported accessory object,
				// which fetches that series's objects once per series.
				if (this.HasSeriesUsableSanitaries(seri))
				{
					retVal.Add(new AccessoryDatabaseSeries(seri));
				}
			}

			return retVal;
		}

		#endregion GetSeries

		#region GetSeries

		/// <summary>
		/// Gets the series.
		/// </summary>
		/// <param name="dbBrand">The db brand.</param>
		/// <param name="seriesID">The series ID.</param>
		/// <returns></returns>
		public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
		{
			AccessoryDatabaseBrand acc = dbBrand as AccessoryDatabaseBrand;

			if (acc != null)
			{
				// Find returns the first series that has the ID and also has usable accessory
				// objects, so a matching ID with no accessories ends in null.
				var series = acc.Database.GetSeries(true).Find(seri => seri.SeriesID == seriesID && this.HasSeriesUsableSanitaries(seri));
				if (series != null)
				{
					return new AccessoryDatabaseSeries(series);
				}
			}
			return null;
		}
		#endregion GetSeries

		#region GetDatabaseObjects

		#region GetDatabaseObjects(IDatabaseBrand databaseBrand)
		/// <summary>
		/// Gets the database objects.
		/// </summary>
		/// <param name="databaseBrand">The database brand.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException">
		/// databaseBrand == null
		/// or
		/// </exception>
		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
		{
			// A null brand throws with a message, while a brand of another type throws
			// ArgumentException without one.
			if (databaseBrand == null)
			{
				throw new ArgumentException("databaseBrand == null");
			}
			var acc = databaseBrand as AccessoryDatabaseBrand;
			if (acc == null)
			{
				throw new ArgumentException();
			}

			List<ISanitary> retVal = new List<ISanitary>();

			// One GetSanitaryObjects query is made per supported subcategory, and the results are
			// appended in the order GetSupportedTypes returns them.
			foreach (SanitarySubCategoryTypes type in AccessorySet.GetSupportedTypes())
			{
				retVal.AddRange(SanitaryDatabaseManager.Instance.GetSanitaryObjects(acc.Database, type));
			}

			if (retVal == null)
			{
				return null;
			}
			return retVal.Select(sanitary => new SanitaryDatabaseObject(sanitary)).Cast<IDatabaseObject>().ToList();
		}
		#endregion GetDatabaseObjects(IDatabaseBrand databaseBrand)

		#region GetDatabaseObjects(IDatabaseSeries databaseSeries)
		/// <summary>
		/// Gets the database objects.
		/// </summary>
		/// <param name="databaseSeries">The database series.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException">
		/// databaseSeries == null
		/// or
		/// </exception>
		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
		{
			if (databaseSeries == null)
			{
				throw new ArgumentException("databaseSeries == null");
			}

			AccessoryDatabaseSeries acc = databaseSeries as AccessoryDatabaseSeries;
			if (acc == null)
			{
				throw new ArgumentException();
			}
			// All objects of the series are fetched in one call and filtered in memory by
			// subcategory, unlike the brand overload, which queries by type.
			List<ISanitary> GetSanitaryObjects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(acc.Series);

			var types = AccessorySet.GetSupportedTypes();

			return GetSanitaryObjects.Where(sani => types.Contains(sani.GetObjectSubcategory())).Select(sanitary => new SanitaryDatabaseObject(sanitary)).Cast<IDatabaseObject>().ToList();
		}
		#endregion GetDatabaseObjects(IDatabaseSeries databaseSeries)

		#region Helper methods
		/// <summary>
		/// Determines whether [has database usable sanitaries] [the specified sanitary database].
		/// </summary>
		/// <param name="sanitaryDatabase">The sanitary database.</param>
		/// <returns></returns>
		private bool HasDatabaseUsableSanitaries(ISanitaryDatabase sanitaryDatabase)
		{
			List<ISanitary> sanitaryObjects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(sanitaryDatabase);
			List<SanitarySubCategoryTypes> availableTypes = AccessorySet.GetSupportedTypes();
			// Any stops at the first object with a supported subcategory; a database with no
			// objects gives false.
			return sanitaryObjects.Select(sanitary => sanitary.GetObjectSubcategory()).Any(type => availableTypes.Contains(type));
		}

		/// <summary>
		/// Determines whether [has series usable sanitaries] [the specified sanitary series].
		/// </summary>
		/// <param name="sanitarySeries">The sanitary series.</param>
		/// <returns></returns>
		private bool HasSeriesUsableSanitaries(ISanitarySeries sanitarySeries)
		{
			List<ISanitary> sanitaryObjects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(sanitarySeries);
			List<SanitarySubCategoryTypes> availableTypes = AccessorySet.GetSupportedTypes();
			// Same test as for a database, applied to the objects of one series.
			return sanitaryObjects.Any(sanitary => availableTypes.Contains(sanitary.GetObjectSubcategory()));

		}
		#endregion Helper methods

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
		{
			// Applying the given filters is left to the shared base query; this method then keeps
			// only ISanitaryDatabaseObject results whose subcategory is a supported accessory type
			// and drops the rest.
			var dbObjectList = SaniDatabaseManager.GetDatabaseObjectsBase(databaseFilters);
			var filters = AccessorySet.GetSupportedTypes();
			var retList = new List<IDatabaseObject>();
			foreach (var dbObj in dbObjectList)
			{
				var dbObjT = dbObj as ISanitaryDatabaseObject;
				if (dbObjT != null && filters.Contains(dbObjT.SanitaryObject.GetObjectSubcategory()))
				{
					// Results are wrapped as AccessoryDatabaseObject, while the other
					// GetDatabaseObjects overloads return SanitaryDatabaseObject.
					retList.Add(new AccessoryDatabaseObject(dbObjT.SanitaryObject));
				}
			}

			return retList;
		}
		#endregion GetDatabaseObjects
		#endregion Methods
	}
}
