/*
 * Wraps a VariationProperty as an ISanitaryVariationGroup. The constructor builds one
 * DrametroVariationItem per entry of the property's Values, plus a separate one for its default,
 * all pointing back to this group. VariationType maps the property's subclass to a sanitary
 * variation type, and equality is by VariationProperty reference.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public class DrametroVariationGroup : ISanitaryVariationGroup
    {
        /// <summary>
        /// Filled once in the constructor and handed out as the same list by VariationItems, so
        /// changes by a caller affect the group.
        /// </summary>
        private readonly List<ISanitaryVariationItem> m_variationItems = new List<ISanitaryVariationItem>();
        private ISanitaryVariationItem m_defaultVariationItem;

        #region Constructors

        public DrametroVariationGroup(VariationProperty variationProperty)
        {
            Description = variationProperty.Description;
            VariationProperty = variationProperty;

            List<ISanitaryVariationItem> variationItems = new List<ISanitaryVariationItem>();
            foreach (System.Collections.DictionaryEntry propertyItem in variationProperty.Values)
            {
                // Values is enumerated as DictionaryEntry pairs. An entry whose value is not a
                // VariationPropertyItem is wrapped with null.
                var drametroVariationItem = new DrametroVariationItem(propertyItem.Value as VariationPropertyItem, this);

                variationItems.Add(drametroVariationItem);
            }

            m_variationItems.AddRange(variationItems);

            // The default is a separate wrapper, not one of VariationItems, so it is not
            // reference-equal to the matching entry in that list.
            m_defaultVariationItem = new DrametroVariationItem(variationProperty.Values.Default, this);
        }

        #endregion

        #region ISanitaryVariationGroup Members

        public string Description { get; private set; }

        internal VariationProperty VariationProperty { get; private set; }   

        /// <summary>
        /// Not set anywhere in this class.
        /// </summary>
        public ISanitaryVariationItem SelectedVariationItem { get; set; }    

        public ISanitaryVariationItem DefaultVariationItem { get { return m_defaultVariationItem; } }

        public SanitaryVariationTypes VariationType
        {
            get 
            {
                // Checked in the order MaterialVariation, OptionalBaugruppeVariation,
                // LeftRightVariation. Any other property type throws ArgumentException.
                if (VariationProperty is MaterialVariation)
                {
                    return SanitaryVariationTypes.Material;
                }

                if (VariationProperty is OptionalBaugruppeVariation)
                {
                    return SanitaryVariationTypes.ObjectGeometry;
                }

                if (VariationProperty is LeftRightVariation)
                {
                    return SanitaryVariationTypes.LeftRight;
                }

                throw new ArgumentException();
            }
        }

        public bool IsEqualTo(ISanitaryVariationGroup variationGroup)
        {
            var drametroVariationGroup = variationGroup as DrametroVariationGroup;

            if (drametroVariationGroup == null)
            {
                return false;
            }

            // Compares the wrapped properties by reference, so separate groups over the same
            // property are equal.
            if (drametroVariationGroup.VariationProperty != VariationProperty)
            {
                return false;
            }

            return true;
        }

        public List<ISanitaryVariationItem> VariationItems
        {
            get { return m_variationItems; }
        }

        #endregion
    }
}
