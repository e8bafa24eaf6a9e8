/*
 * Holds one sanitary sub-category: its type, description, size format and object type list, plus a
 * link back to its parent category. SanitaryObjectType's dimensioning rules read the parent
 * category's type through Category.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public class SanitarySubCategory
    {
        private SanitaryCategory m_category;
        protected SanitarySubCategoryTypes m_subCategoryType;
        private string m_description;
        private SizeFormats m_sizeFormat;
        /// <summary>
        /// sizeFormat defaults to WidthThicknessHeight when omitted. The list passed in is kept as
        /// it is, and the parent category must be set for object types that use this sub-category
        /// to be constructed.
        /// </summary>
        public SanitarySubCategory(SanitarySubCategoryTypes type, string description, SanitaryCategory category, IList<SanitaryObjectType> objectTypes, SizeFormats sizeFormat = SizeFormats.WidthThicknessHeight)
        {
            m_category = category;
            m_subCategoryType = type;
            m_description = description;
            this.ObjectTypes = objectTypes;
            m_sizeFormat = sizeFormat;
        }

        public SanitaryCategory Category
        {
            get { return m_category; }
        }

        public SanitarySubCategoryTypes Type
        {
            get
            {
                return m_subCategoryType;
            }
        }

        public string Description
        {
            get { return m_description; }
        }

        public SizeFormats SizeFormat
        {
            get { return m_sizeFormat; }
        }

        public IList<SanitaryObjectType> ObjectTypes { get; private set; }

        public override string ToString()
        {
            return this.Description;
        }
    }
}
