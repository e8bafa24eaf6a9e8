/*
 * Forwards language switching and series or description translation lookups to its adapter, cast
 * to SaniSQLAdapter. Every call except InitializeAdapter fails unless the adapter is that type.
 */
namespace Priteza.Framework.DB.Sani;

public class SaniSQLManufacturerDBManager : SaniManufacturerDBManager
{
	private SaniSQLAdapter SqlAdapter => (SaniSQLAdapter)Adapter;

	public void InitializeAdapter(SaniSQLAdapter adapter)
	{
		base.InitializeAdapter(adapter);
	}

	public void SetLanguage(string language)
	{
		SqlAdapter.SetLanguage(language);
	}

	public string GetSaniSeriesNameTranslation(uint seriesId)
	{
		return SqlAdapter.GetSeriesTranslation(seriesId);
	}

	public string GetSaniDescriptionTranslation(uint objectId)
	{
		return SqlAdapter.GetObjectDescriptionTranslation(objectId);
	}
}
