/*
 * Wraps a sanitary variation group from the database: it copies the description and builds one
 * variation item per source variation, each linked back to this group. Items keep the source
 * order, which the items' Next and Previous navigation relies on. The selected and default items
 * are stored references that callers set.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Sani;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// A group of variation for a sani object
    /// </summary>
    public class SaniVariationGroup : ISanitaryVariationGroup
    {
        #region members
        private readonly List<ISanitaryVariationItem> m_variationItems = new List<ISanitaryVariationItem>();
        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SaniVariationGroup"/> class.
        /// </summary>
        /// <param name="variationGroup">The variation group.</param>
        public SaniVariationGroup(VariationGroup variationGroup)
        {
            Description = variationGroup.Description;
            VariationGroup = variationGroup;
            foreach (VariationItem variationItem in variationGroup.Variations)
            {
                ISanitaryVariationItem item = new SaniVariationItem(variationItem, this);
                m_variationItems.Add(item);
            }
        }
        #endregion

        #region interface implementation ISanitaryVariationGroup

        public string Description { get; private set; }

        public VariationGroup VariationGroup { get; private set; }

        public ISanitaryVariationItem SelectedVariationItem { get; set; }

        public ISanitaryVariationItem DefaultVariationItem { get; private set; }

        public void SetDefaultVariationItem(ISanitaryVariationItem item)
        {
            DefaultVariationItem = item;
        }

        public SanitaryVariationTypes VariationType
        {
            get { return VariationGroup.VariationType; }
        }

        /// <summary>
        /// Two groups match when the other is also a SaniVariationGroup and both wrapped groups
        /// share an ID and description; selected items and item lists are not compared.
        /// </summary>
        public bool IsEqualTo(ISanitaryVariationGroup variationGroup)
        {
            SaniVariationGroup temp = variationGroup as SaniVariationGroup;
            if (temp == null)
            {
                return false;
            }

            if(temp.VariationGroup.VariationGroupID != VariationGroup.VariationGroupID)
            {
                return false;
            }
            if (temp.VariationGroup.Description != VariationGroup.Description)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so changes made by callers affect the items'
        /// Next and Previous.
        /// </summary>
        public List<ISanitaryVariationItem> VariationItems
        {
            get { return m_variationItems; }
        }
        #endregion
    }
}
