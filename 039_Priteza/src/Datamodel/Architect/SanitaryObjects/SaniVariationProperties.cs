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

        /// <summary>
        /// Same database type and the same variation selected for every variation, in any order.
        /// </summary>
        public bool EqualsVariation(ISanitaryVariationProperties variationProperties)
        {
            var other = variationProperties as SaniVariationProperties;
            if (other == null || other.DatabaseType != DatabaseType)
                return false;
            if (m_selectedVariationIDs.Count != other.SelectedVariationIDs.Count)
                return false;
            foreach (var item in m_selectedVariationIDs)
            {
                uint value;
                if (!other.SelectedVariationIDs.TryGetValue(item.Key, out value) || value != item.Value)
                    return false;
            }
            return true;
        }
        #endregion
    }
}
