namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    /// ****************************************************************************
    /// <summary>
    /// this is the material series class
    /// </summary>
    /// <remarks></remarks>
    /// ****************************************************************************
    public class MaterialSeries
    {
        #region Constructors

        /// ****************************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">material series id</param>
        /// <param name="name">name</param>
        /// <param name="description">description</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialSeries(uint id, string name, string description)
        {
            // FolderName and Brand are not constructor parameters, so they stay null until they
            // are assigned.
            SeriesID = id;
            Name = name;
            Description = description;
        }

        #endregion Constructors

        #region Properties

        /// ****************************************************************************
        /// <summary>
        /// material series id
        /// </summary>
        /// <value>The series ID.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public uint SeriesID { get; private set; }

        /// ****************************************************************************
        /// <summary>
        /// name
        /// </summary>
        /// <value>The name.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string Name { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// description
        /// </summary>
        /// <value>The description.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string Description { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// file system folder name of this series
        /// </summary>
        /// <value>The name of the folder.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string FolderName { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// brand of this series
        /// </summary>
        /// <value>The brand.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialBrand Brand { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// This is the only way to change SeriesID after construction, and changing it also changes
        /// the result of IsEqualTo.
        /// </summary>
        public void SetSeriesID(uint id)
        {
            this.SeriesID = id;
        }

        /// ****************************************************************************
        /// <summary>
        /// compares material series with another one
        /// </summary>
        /// <param name="series">another series</param>
        /// <returns>true if the series ids are equal, false else</returns>
        /// <remarks></remarks>
        /// ****************************************************************************
        public bool IsEqualTo(MaterialSeries series)
        {
            // Only the IDs are compared, so two series with different names or brands still count
            // as equal if their IDs match.
            return SeriesID == series.SeriesID;
        }

        #endregion Methods
    }
}
