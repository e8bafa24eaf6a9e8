/*
 * Describes one material type as a numeric id, a description and a material category, all three
 * set by the constructor and exposed through getters only. The id field is protected, so a derived
 * class is the only place it can change after construction. ToString returns the description, so
 * anything that displays a MaterialType by its string form shows that text.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    /// ****************************************************************************
    /// <summary>
    /// material type class
    /// </summary>
    /// <remarks></remarks>
    /// ****************************************************************************
    public class MaterialType
    {
        #region Constructors

        /// ****************************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="description">description</param>
        /// <param name="category">material category</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialType(uint id, string description, MaterialCategory category)
        {
            // This constructor is the only place in the class where the id and description are
            // set.
            m_typeID = id;
            m_description = description;
            Category = category; 
        }

        #endregion Constructors

        /// <summary>
        /// Protected, so subclasses can read or change the id behind the read-only TypeID, while
        /// the description stays private to this class.
        /// </summary>
        protected uint m_typeID;
        private string m_description;

        #region Properties

        /// ****************************************************************************
        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>The category.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialCategory Category { get; private set; }

        /// ****************************************************************************
        /// <summary>
        /// the type id
        /// </summary>
        /// <value>The type ID.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public uint TypeID
        {
            get { return m_typeID; }
        }

        /// ****************************************************************************
        /// <summary>
        /// the description
        /// </summary>
        /// <value>The description.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string Description
        {
            get { return m_description; }
        }
        #endregion Properties

        #region Methods

        /// ****************************************************************************
        /// <summary>
        /// returns Description
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        /// <remarks></remarks>
        /// ****************************************************************************
        public override string ToString()
        {
            // Returns null when the constructor was given a null description.
            return Description;
        }

        #endregion Methods
    }
}
