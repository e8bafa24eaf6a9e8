/*
 * Runs the Sani adapter over a SQL Server connection and keeps one snapshot per language of the DB
 * info, the series and the object description translations. SetLanguage drives ChangeLanguage.
 * When the language has been loaded before, ChangeLanguage refills the inherited caches from
 * languageCache. Otherwise it loads the tables through LoadStaticTables and
 * LoadObjectDescriptionTranslations and then stores a copy of the result for later switches.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Sani;

namespace Priteza.Framework.DB.Sani;

public class SaniSQLAdapter : SaniMSAccessAdapter
{
	private class CachedLanguageData
	{
		public readonly SaniDBInfo DBInfo;

		public readonly List<SaniSeries> Series;

		public readonly Dictionary<uint, string> SaniDescriptions;

		public CachedLanguageData(SaniDBInfo dbInfo, List<SaniSeries> series, Dictionary<uint, string> saniDescriptions)
		{
			DBInfo = dbInfo;
			Series = series;
			SaniDescriptions = saniDescriptions;
		}
	}

	private readonly Dictionary<string, CachedLanguageData> languageCache = new Dictionary<string, CachedLanguageData>();

	public SaniSQLAdapter(string databaseFolder)
	{
		TrueValueIndicator = "'True'";
		DatabaseFolder = databaseFolder;
	}

	public override void CloseConnection()
	{
	}

	public override void CreateConnection(string path, string currentLanguage, bool exclusive = false)
	{
		// path is used as the connection string. The connection is only constructed here, and no
		// language data is loaded until SetLanguage is called.
		m_saniConnection = new global::System.Data.SqlClient.SqlConnection(path);
		CurrentLanguage = currentLanguage;
	}

	public void SetLanguage(string newLanguage)
	{
		CurrentLanguage = newLanguage;
		ChangeLanguage();
	}

	private void ChangeLanguage()
	{
		if (languageCache.ContainsKey(CurrentLanguage))
		{
			// Both inherited caches are cleared before refilling, because Add throws on a key left
			// over from the previous language.
			seriesCache.Clear();
			m_objectDescriptionTranslations.Clear();
			CachedLanguageData cachedData = languageCache[CurrentLanguage];
			m_DBInfo = cachedData.DBInfo;
			foreach (SaniSeries item in cachedData.Series)
			{
				seriesCache.Add(item.SeriesID, item);
			}
			foreach (KeyValuePair<uint, string> saniDescription in cachedData.SaniDescriptions)
			{
				m_objectDescriptionTranslations.Add(saniDescription.Key, saniDescription.Value);
			}
		}
		else
		{
			LoadStaticTables();
			LoadObjectDescriptionTranslations();
			// The series list and translation dictionary are stored as new copies, so the Clear
			// calls on a later switch do not empty this snapshot. DBInfo is stored by reference.
			languageCache.Add(CurrentLanguage, new CachedLanguageData(DBInfo, seriesCache.Select((KeyValuePair<uint, SaniSeries> a) => a.Value).ToList(), m_objectDescriptionTranslations.ToDictionary((KeyValuePair<uint, string> a) => a.Key, (KeyValuePair<uint, string> a) => a.Value)));
		}
	}
}
