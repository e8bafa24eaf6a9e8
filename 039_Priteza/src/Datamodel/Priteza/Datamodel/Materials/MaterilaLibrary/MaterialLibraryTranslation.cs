namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    /// ****************************************************************************
    /// <summary>
    /// material library traslation class
    /// </summary>
    /// <remarks></remarks>
    /// ****************************************************************************
    public class MaterialLibraryTranslation
    {
        #region Constructors

        /// ****************************************************************************
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="languageID">language ID</param>
        /// <param name="tableField">material library table field name</param>
        /// <param name="tableObjectID">material library table object ID</param>
        /// <param name="translationValue">translation value</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialLibraryTranslation(string languageID, string tableField, uint tableObjectID, string translationValue)
        {
            // Every value is stored exactly as given, without validation; OrderNumber is not set
            // here and stays null until it is assigned.
            LanguageID = languageID;
            TableField = tableField;
            TableObjectID = tableObjectID;
            TranslationValue = translationValue;
        }

        #endregion Constructors

        #region Properties


        /// ****************************************************************************
        /// <summary>
        /// Gets an unique ID for this translation
        /// </summary>
        /// <value>The translation ID.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string TranslationID
        {
            // The ID is the field name followed by the object ID with no separator, so "Name" with
            // 12 and "Name1" with 2 both give "Name12".
            get { return TableField + TableObjectID; }
        }

        /// ****************************************************************************
        /// <summary>
        /// the ordernumber of this translation
        /// </summary>
        /// <value>The order number.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string OrderNumber { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// the language ID of this translation
        /// </summary>
        /// <value>The language ID.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string LanguageID { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// the material library table field name of this translation
        /// </summary>
        /// <value>The name of the table field.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string TableField { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// the material library table object ID of this translation
        /// </summary>
        /// <value>The table object ID.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public uint TableObjectID { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// the translation value
        /// </summary>
        /// <value>The translation value.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string TranslationValue { get; set; }

        #endregion Properties
    }
}
