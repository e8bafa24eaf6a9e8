/*
 * Holds one top-level sanitary category: its type, display description and sub-category list, none
 * of which can be replaced after construction. ToString shows the description.
 */
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public class SanitaryCategory
    {
        protected SanitaryCategoryTypes m_ctegoryType;
        private string m_description;
        public SanitaryCategory(SanitaryCategoryTypes categoryType, string description, IList<SanitarySubCategory> objectTypes)
        {
            m_ctegoryType = categoryType;
            m_description = description;
            // Keeps the list object that was passed in; each sub-category points back to its
            // category through its own Category property.
            this.SubCategories = objectTypes;
        }

        public SanitaryCategoryTypes Type
        {
            get
            {
                return m_ctegoryType;
            }
        }

        public string Description
        {
            get { return m_description;}
        }

        public IList<SanitarySubCategory> SubCategories { get; private set; }

        public override string ToString()
        {
            return this.Description;
        }
    }
}
