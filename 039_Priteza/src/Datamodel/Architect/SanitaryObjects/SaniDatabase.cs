using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Drametro;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Sani;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
	public class SaniDatabase : ISanitaryDatabase
	{
		/// <summary>
		/// Always true; this database type has no deactivation switch.
		/// </summary>
		public bool IsActivated { get; } = true;

		public SaniDatabase(SaniDBInfo database)
		{
			Database = database;
		}

		public SaniDBInfo Database { get; private set; }

		/// <summary>
		///     The type of this database
		/// </summary>
		public SanitaryDatabaseTypes DatabaseType => SanitaryDatabaseTypes.Sani;

		/// <summary>
		///     The name of the company
		/// </summary>
		public string BrandName => Database.BrandName;
		/// <summary>
		///     Return the string representation of the brand name.
		/// </summary>
		public string NativeBrandName => Database.NativeBrandName;
		/// <summary>
		///     Return the brand series from the database.
		/// </summary>
		/// <param name="filterSeries"></param>
		public List<ISanitarySeries> GetSeries(bool filterSeries = true)
		{
			// The manager can be null, in which case callers get an empty list rather than an
			// exception.
			var manager = SaniBuilder.GetSaniDatabaseManager(Database);
			if (manager == null)
			{
				return new List<ISanitarySeries>();
			}
			var saniSeriesItems = manager.Series;
			var sanitarySeriesItems = new List<ISanitarySeries>();
			foreach (var saniSeries in saniSeriesItems)
			{
				var sanitarySeries = new SaniSanitarySeries(saniSeries);
				sanitarySeriesItems.Add(sanitarySeries);
			}
			if (filterSeries)
			{
				// Filtering runs after wrapping, because FilterSeries works on the ISanitarySeries
				// wrappers.
				sanitarySeriesItems = SaniBuilder.FilterSeries(sanitarySeriesItems);
			}
			return sanitarySeriesItems;
		}
		/// <summary>
		///     Return the series groups
		/// </summary>
		public List<ISanitarySeriesGroup> GetSeriesGroups()
		{
			var manager = SaniBuilder.GetSaniDatabaseManager(Database);
			if (manager == null)
			{
				return new List<ISanitarySeriesGroup>();
			}
			var saniSeriesItems = manager.SeriesGroups;
			var sanitarySeriesGroups = new List<ISanitarySeriesGroup>();
			foreach (var saniSeries in saniSeriesItems)
			{
				ISanitarySeriesGroup sanitarySeries = new SaniSanitarySeriesGroup(saniSeries);
				sanitarySeriesGroups.Add(sanitarySeries);
			}

			return sanitarySeriesGroups;
		}

		/// <summary>
		///     Productlines are not included in SaniDatabase
		/// </summary>
		/// <returns> Returns an empty productlineList</returns>
		public List<ISanitaryProductLine> GetProductLines()
		{
			return new List<ISanitaryProductLine>();
		}

		/// <summary>
		///     This method will return all SaniObjectTypes as an SanitaryObjecttype
		///     The materialgroups are added to this product type as subtypes
		/// </summary>
		/// <returns> The product types of this SaniDatabase</returns>
		public List<ISanitaryProductType> GetProductGroups()
		{
			// Returns null, not an empty list, when no manager is available, unlike GetSeries and
			// GetSeriesGroups.
			List<SanitaryObjectType> productGroups = SaniBuilder.GetSaniDatabaseManager(Database)?.GetObjectTypes();

			return productGroups?.Select(sanitaryObjectType => new SaniProductType(sanitaryObjectType, Database)).Cast<ISanitaryProductType>().ToList();
		}

		/// <summary>
		///     If this database is ReadOnly wie should not be able to change anything in this database.
		/// </summary>
		/// <returns>True if this database is readOnly, false otherwise</returns>
		public bool IsReadOnly
		{
			get
			{
				return Database.ReadOnly;
			}
		}

		public bool IsEqualTo(ISanitaryDatabase database)
		{
			var saniDatabase = database as SaniDatabase;
			if (saniDatabase == null)
			{
				return false;
			}

			// Two databases are taken as equal when their BrandID matches, regardless of version
			// or update date.
			if (Database.BrandID == saniDatabase.Database.BrandID)
			{
				return true;
			}

			return false;
		}

		public string BrandID
		{
			get { return Database.BrandID; }
		}

		public override string ToString()
		{
			return Database.BrandName;
		}

		public string HomePage
		{
			get
			{
				return Database.HomePage;
			}
		}

		public string CountryName
		{
			get { return Database.Country; }
		}

		public DateTime Updated
		{
			get { return Database.Updated; }
		}

		public string Version
		{
			get { return Database.Version.ToString(); }
		}

		public int GetCountSeries()
		{
			// Counts the filtered series, because GetSeries filters by default.
			return GetSeries().Count;
		}

		public int GetCountObjects()
		{
			var manager = SaniBuilder.GetSaniDatabaseManager(Database);
			// Like the other methods, this yields zero when no manager is available.
			if (manager == null)
			{
				return 0;
			}
			return manager.GetCountObjects();
		}

		public string GetLogoFileName()
		{
			return SaniBuilder.GetBrandLogoFileName(Database);
		}

		/// <summary>
		/// Intentionally empty; this database type keeps nothing to unload.
		/// </summary>
		public void UnloadIfPossible()
		{
		}

		public void DisconnectDBConnection()
		{
			var manager = SaniBuilder.GetSaniDatabaseManager(Database);
			// The null-conditional call makes disconnecting a no-op when no manager exists.
			manager?.CloseDBConnection();
		}
	}
}
