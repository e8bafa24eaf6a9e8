/*
 * Pairs a numeric category ID and a description, both fixed at construction, with a list of
 * material types. Converting a category to a string shows its description.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    using System.Collections.Generic;

    public class MaterialCategory
    {
        /// <summary>
        /// Protected, so derived classes can change the ID even though the property is read-only.
        /// </summary>
        protected uint m_categoryId;
        private string m_description;

        public MaterialCategory(uint id, string description, IList<MaterialType> materialTypes)
        {
            this.m_categoryId = id;
            this.m_description = description;
            // Keeps the caller's list reference, so later changes to that list show up here.
            this.MaterialTypes = materialTypes;
        }

        public uint CategoryID
        {
            get
            {
                return this.m_categoryId;
            }
        }

        public string Description
        {
            get
            {
                return this.m_description;
            }
        }

        public IList<MaterialType> MaterialTypes { get; private set; }

        public override string ToString()
        {
            return this.Description;
        }
    }
}
