/*
 * Presents one sanitary set as a database object of the sanitary-sets type. The set's name fills
 * ID, order number, name, description and thumbnail file name, while the brand and series names
 * come from the set itself. The series is fixed at construction, and a tooltip is produced only
 * for favorites.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class SanitarySetDatabaseObject : IDatabaseObject
	{
		private bool m_isFavorite = false;

        public SanitarySetDatabaseObject(SanitarySet sanitarySet) 
			: this(sanitarySet, null)
        {
        }

        public SanitarySetDatabaseObject(SanitarySet sanitarySet, SanitarySetDatabaseSeries series, bool isFavorite = false)
		{
			m_isFavorite = isFavorite;
			SanitarySet = sanitarySet;

			// An explicit series takes precedence. Otherwise the first contained object that has a
			// series supplies it, and if none has one, Series stays null.
			if (series != null)
			{
				Series = series;
			}
			else
			{
				foreach (ISanitary sanitary in sanitarySet.GetAllObjects())
				{
					if (sanitary?.Series != null)
					{
						Series = new SanitarySetDatabaseSeries(sanitary.Series);
						break;
					}
				}
			}
		}

		public SanitarySet SanitarySet { get; }

		public string ID { get { return SanitarySet.Name; } }

		public string OrderNumber { get { return SanitarySet.Name; } }

		public string BrandName { get { return SanitarySet.DBName; } }

		public string SeriesName { get { return SanitarySet.SeriesName; } }

		public string Name { get { return SanitarySet.Name; } }

		public void SetName(string name)
		{
			return;
		}

		public string Description { get { return SanitarySet.Name; } }

		public string ThumbnailFileName { get { return SanitarySet.Name; } }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.SanitarySets; } }

		public IDatabaseSeries Series { get; }

		public string GetToolTipText()
		{
			if (!m_isFavorite)
			{
				return string.Empty;
			}

			// Example: DBName "A" with SeriesName "B" gives "A/B"; an empty series name gives just
			// "A".
			string toolTipText = SanitarySet.DBName;

			if (!string.IsNullOrEmpty(SanitarySet.SeriesName))
			{
				toolTipText += "/" + SanitarySet.SeriesName;
			}

			return toolTipText;
		}
	}
}
