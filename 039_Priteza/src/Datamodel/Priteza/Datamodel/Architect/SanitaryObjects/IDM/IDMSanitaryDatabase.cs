using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
	/// <summary>
	/// Adapts IDMDatabaseInfo to ISanitaryDatabase; the info is stored without a null check, so the
	/// name and ID members throw if it is null.
	/// </summary>
	public class IDMSanitaryDatabase : ISanitaryDatabase
	{
		public IDMSanitaryDatabase(IDMDatabaseInfo database)
		{
			Database = database;
		}


		public bool IsActivated { get; } = true;


		/// <summary>
		/// Gets the database info.
		/// </summary>
		public IDMDatabaseInfo Database { get; private set; }

		/// <summary>
		/// Gets the database type.
		/// </summary>
		public SanitaryDatabaseTypes DatabaseType { get { return SanitaryDatabaseTypes.IDM; } }

		/// <summary>
		/// Gets the brand name.
		/// </summary>
		public string BrandName
		{
			get { return Database.Name; }
		}

		/// <summary>
		/// Gets the native brand name.
		/// </summary>
		public string NativeBrandName
		{
			get { return Database.NativeBrandName; }
		}

		/// <summary>
		/// Gets the list of series.
		/// </summary>
		public List<ISanitarySeries> GetSeries(bool filterSeries = true)
		{
			// Returns an empty list when the brand has no database manager.
			var bm = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.GetIDMDatabaseManager(Database);
			if (bm == null)
			{
				return new List<ISanitarySeries>();
			}

			var list = new List<ISanitarySeries>();

			// Series are built from the distinct base types of all objects, not from the
			// database's series, so GetSeries and GetSeriesGroups enumerate different things.
			var bms = bm?.GetAllIDMObjects().Select(u => u.BaseType).ToList();
			
			foreach (var item in bms.Distinct())
			{
				var ts = (uint)item;

				list.Add(new IDMSanitaryTypeKeySeries(ts, Database));
			}

			return list;
		}


		/// <summary>
		/// Gets the list of series groups.
		/// </summary>
		public List<ISanitarySeriesGroup> GetSeriesGroups()
		{
			var dbm = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.GetIDMDatabaseManager(Database);
			if (dbm == null)
			{
				return new List<ISanitarySeriesGroup>();
			}

			// Series groups and product lines are both built from the same dbm.GetSeries() result,
			// one wrapper per series.
			var serie = dbm.GetSeries();
			var list = new List<ISanitarySeriesGroup>();
			foreach (var item in serie)
			{
				var ss = new IDMSanitarySeriesGroup(item,Database);
				list.Add(ss);
			}

			return list;
		}


		/// <summary>
		/// Gets the list of product lines.
		/// </summary>
		public List<ISanitaryProductLine> GetProductLines()
		{
			var dbm = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.GetIDMDatabaseManager(Database);
			if (dbm == null)
			{
				return new List<ISanitaryProductLine>();
			}

			var serie = dbm.GetSeries();
			var list = new List<ISanitaryProductLine>();
			foreach (var item in serie)
			{
				var ss = new IDMSanitaryProductLine(item, Database);
				list.Add(ss);
			}

			return list;
		}

		
		/// <summary>
		/// Gets the list of product groups.
		/// </summary>
		public List<ISanitaryProductType> GetProductGroups()
		{
			var dbm = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.GetIDMDatabaseManager(Database);
			var list = new List<ISanitaryProductType>();

			if (dbm == null)
			{
				return list;
			}

			// Gives one product type per distinct base type of the brand's objects, the same keys
			// GetSeries uses.
			foreach (var item in dbm?.GetAllIDMObjects().Select(u => u.BaseType).ToList().Distinct())
			{
				var ts = (uint)item;

				var ss = new IDMProductType(ts, Database);
				list.Add(ss);
			}

			return list;
		}


		

		/// <summary>
		/// Gets if the database is read only.
		/// </summary>
		public bool IsReadOnly
		{
			get { return Database.Readonly; }
		}  

		public bool IsEqualTo(IDMDatabaseInfo database)
		{
			// The argument is already an IDMDatabaseInfo, so this cast only catches null.
			var database2 = database as IDMDatabaseInfo;
			if (database2 == null)
			{
				return false;
			}

			if (Database.ID == database2.ID)
			{
				return true;
			}

			return false;
		}

		public string BrandID { get { return Database.ID; } }

		public override string ToString()
		{
			return this.Database.Name;
		}


		/// <summary>
		/// Gets the homepage address.
		/// </summary>
		public string HomePage
		{
			get
			{
				return this.Database.HomePage;
			}
		}


		/// <summary>
		/// Gets the country name.
		/// </summary>
		public string CountryName
		{
			get
			{
				return this.Database.Country;
			}
		}


		/// <summary>
		/// Gets the database content update date.
		/// </summary>
		public DateTime Updated
		{
			get
			{
				return this.Database.Updated;
			}
		}


		/// <summary>
		/// Gets the database version.
		/// </summary>
		public string Version
		{
			get
			{
				return this.Database.Version?.ToString();
			}
		}

		/// <summary>
		/// Gets the count of series.
		/// </summary>
		public int GetCountSeries()
		{
			// Counts distinct object base types, and each call reruns the full enumeration of
			// objects.
			return this.GetSeries().Count;
		}

		/// <summary>
		/// Gets the count of objects.
		/// </summary>
		public int GetCountObjects()
		{
			return 0;
		}


		/// <summary>
		/// Gets the drawing for the brand logo.
		/// </summary>
		public string GetLogoFileName()
		{
			return ExternalManagers.IDMDbBuilder.GetBrandLogoFileName(this.Database);
		}



		/// <summary>
		/// Unloads the database if possible.
		/// </summary>
		public void UnloadIfPossible()
		{
		}



		public bool IsEqualTo(ISanitaryDatabase databse)
		{
			// Matches on the brand ID only; a null argument compares against null rather than
			// throwing.
			return this.Database.ID == databse?.BrandID;
		}


		/// <summary>
		/// Disconnects DB connection.
		/// </summary>
		public void DisconnectDBConnection()
		{
		}
	}
}
