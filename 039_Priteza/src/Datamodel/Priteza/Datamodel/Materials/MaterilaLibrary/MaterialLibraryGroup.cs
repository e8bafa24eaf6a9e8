namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    using System.Collections.Generic;

    /// ****************************************************************************
    /// <summary>
    /// material library group
    /// </summary>
    /// <remarks></remarks>
    /// ****************************************************************************
    public class MaterialLibraryGroup
    {
        /// <summary>
        /// The list is created once and never replaced, so callers that hold the Databases
        /// reference always see later additions and removals.
        /// </summary>
        private readonly List<MaterialBrand> m_databases = new List<MaterialBrand>();

        #region Constructors

        /// ****************************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataType">Interpretation of the <see cref="global::Priteza.Datamodel.Materials.Material" /> values depends on this setting.</param>
        /// <param name="materialCategory">underlying material category</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialLibraryGroup(MaterialBrand.DatabaseDataTypes dataType, MaterialCategory materialCategory)
        {
            // Both values are fixed at construction and have private setters, so a group never
            // changes its data type or category afterwards.
            DatabaseDataType = dataType;
            // No null check is made here, so a group can exist without a category.
            this.MaterialCategory = materialCategory;
        }

        #endregion Constructors

        #region Properties

        /// ****************************************************************************
        /// <summary>
        /// Data type for values: conductance, transmittance or uvalue?
        /// </summary>
        /// <value>The type of the database data.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialBrand.DatabaseDataTypes DatabaseDataType { get; private set; }

        /// ****************************************************************************
        /// <summary>
        /// underlying material category for all brands and series
        /// </summary>
        /// <value>The material category.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialCategory MaterialCategory { get; private set; }

        /// ****************************************************************************
        /// <summary>
        /// databases of this open material libraryt
        /// </summary>
        /// <value>The databases.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public List<MaterialBrand> Databases
        {
            // This returns the live list rather than a copy, so any caller can add or remove
            // brands directly.
            get { return m_databases; }
        }

        #endregion Properties

    }
}
