using System.Collections.Generic;
using Priteza.Datamodel.Sani;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// A collection of variations for a sani object
    /// </summary>
    public class SaniVariationProperties : ISanitaryVariationProperties
    {
        #region data members
        protected Dictionary<uint, uint> m_selectedVariationIDs = new Dictionary<uint, uint>();
        #endregion
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SaniVariationProperties"/> class.
        /// </summary>
        /// <param name="saniObject">The base object.</param>
        public SaniVariationProperties(SaniObject saniObject)
        {
            // Copies the object's selection map so later changes here do not alter the
            // SaniObject's dictionary, and the reverse.
            m_selectedVariationIDs = new Dictionary<uint, uint>(saniObject.SelectedVariationIDs);
        }
        #endregion
        #region interface implementation ISanitaryVariationProperties

        public Dictionary<uint, uint> SelectedVariationIDs
        {
            get { return m_selectedVariationIDs; }
        }

        public SanitaryDatabaseTypes DatabaseType
        {
            get { return SanitaryDatabaseTypes.Sani; }
        }
        #endregion
    }
}
