/*
 * Exposes one IDM series as a product line. Each constructor wraps the brand database in a new
 * IDMSanitaryDatabase, taken either from the caller or from the series' own DatabaseInfo. Name,
 * Description, DescriptionExtended and FolderName all return the series name. GetSeries looks up
 * the brand's database manager and returns that series' product groups, each wrapped as a series.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.ExternalManagment;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
	public class IDMSanitaryProductLine : ISanitaryProductLine
	{
		private ISanitaryDatabase m_database;

		public IDMSanitaryProductLine(IDMSeries series, global::Priteza.Datamodel.Priteza.Datamodel.IDM.IDMDatabaseInfo database)
		{
			IdmSeries = series;
			m_database = new IDMSanitaryDatabase(database);
		}


		/// <summary>
		/// The database comes from IdmSeries.DatabaseInfo, so the series must carry its database
		/// info.
		/// </summary>
		public IDMSanitaryProductLine(IDMSeries series)
		{
			IdmSeries = series;
			m_database = new IDMSanitaryDatabase(IdmSeries.DatabaseInfo);
		}

		public IDMSeries IdmSeries { get; private set; }



		/// <summary>
		/// Gets the database that the product line belongs to.
		/// </summary>
		public ISanitaryDatabase Database { get { return this.m_database; } }


		public string Name { get { return this.IdmSeries.Name; } }

		public string SeriesID { get { return this.IdmSeries.ID.ToString(); } }

		public string Description { get { return this.IdmSeries.Name; } }

		public string DescriptionExtended { get { return this.IdmSeries.Name; } }


		/// <summary>
		/// Gets the product line folder name.
		/// </summary>
		public string FolderName { get { return this.IdmSeries.Name; } }

		
		



		/// <summary>
		/// Gets the list of series.
		/// </summary>
		public List<ISanitarySeries> GetSeries()
		{
			// A missing builder or manager makes this chain yield null, and the method then
			// returns an empty list. Product groups are matched by comparing SeriesID values as
			// strings.
			var productGroups = ExternalManagers.IDMDbBuilder?.GetIDMDatabaseManager(this.Database.BrandID)?.GetProductGroups().Where(p => p.Series.SeriesID.ToString() == this.IdmSeries.SeriesID.ToString()).ToList();

			var tss = new List<ISanitarySeries>();
			if (productGroups == null)
			{
				return tss;
			}

			foreach (var item in productGroups)
			{
				ISanitarySeries ssa = new IDMSanitarySeriesProductGroup(item);

				tss.Add(ssa);
			}

			return tss;
		}



		public bool IsEqualTo(ISanitaryProductLine series)
		{
			var idmSeries = series as IDMSanitaryProductLine;
			if (idmSeries == null)
			{
				return false;
			}

			// Only the series ID is compared, not the database.
			if (idmSeries.IdmSeries.ID == IdmSeries.ID)
			{
				return true;
			}

			return false;
		}
	}
}
