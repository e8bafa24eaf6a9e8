/*
 * Translated text in one language for a field identified by a table field name and a numeric table
 * id, with a settable OrderNumber that the constructor leaves null.
 */
namespace Priteza.Datamodel.Sani
{
	public class SaniTranslation
	{
		public SaniTranslation(string languageID, string tableField, uint tableID, string translationValue)
		{
			LanguageID = languageID;
			TableField = tableField;
			TableID = tableID;
			TranslationValue = translationValue;
		}

		/// <summary>
		/// Recomputed on every read by plain concatenation, for example TableField "Name" with
		/// TableID 12 gives "Name12"; changing either property changes the id.
		/// </summary>
		public string TranslationID { get { return TableField + TableID; } }

		public string OrderNumber { get; set; }

		public string LanguageID { get; set; }

		public string TableField { get; set; }

		public uint TableID { get; set; }

		public string TranslationValue { get; set; }
	}
}
