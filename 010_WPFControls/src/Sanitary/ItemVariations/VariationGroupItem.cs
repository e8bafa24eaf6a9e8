/*
 * Row for one variation group of a sanitary object, holding the group, its description and the
 * selected variation item. The selection drives the display: when it changes, UpdateData wraps the
 * image from ThumbnailManager in a new WPF Image for Thumbnail and copies the item's description
 * into SelectedVariationName. Subclasses may pass a null group, and then only SanitaryObject and
 * BorderHeightForSeries are set here.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Sanitary.Variation;
using WPFControls.Utils;

namespace WPFControls.Sanitary.ItemVariations
{
    public class VariationGroupItem : INPCItem
    {
        private string m_description;
        private Visual m_thumbnail;
        private string m_selectedVariationName;
        private ISanitaryVariationItem m_selectedVariationItem;

        public VariationGroupItem(ISanitaryVariationGroup variationGroup, ISanitary sanitaryObject)
        {
            if (sanitaryObject == null)
            {
                throw new ArgumentNullException(nameof(sanitaryObject));
            }

            SanitaryObject = sanitaryObject;
            BorderHeightForSeries = 0;

            if (variationGroup != null)
            {
                Description = variationGroup.Description;
                VariationGroup = variationGroup;

                // The initial selection is written straight to the field, which skips the setter's
                // equality check, so UpdateData is called explicitly.
                m_selectedVariationItem = sanitaryObject.GetSelectedVariationItem(this.VariationGroup);

                UpdateData(sanitaryObject);
            }
        }

        public string Description
        {
            get { return m_description; }
            set { SetValue(ref m_description, value, nameof(Description)); }
        }

        /// <summary>
        /// Set only by subclasses; this constructor sets BorderHeightForSeries to 0 and
        /// SeriesGroupItem sets it to NaN.
        /// </summary>
        public string SeriesVariationsName{ get; protected set; }

        public double BorderHeightForSeries { get; protected set; }

        public Visual Thumbnail
        {
            get { return m_thumbnail; }
            set { SetValue<Visual>(ref m_thumbnail, value, nameof(Thumbnail)); }
        }

        public string SelectedVariationName
        {
            get { return m_selectedVariationName; }
            set { SetValue(ref m_selectedVariationName, value, nameof(SelectedVariationName)); }
        }
        public ISanitaryVariationGroup VariationGroup { get; private set; }

        public ISanitary SanitaryObject { get; private set; }

        public ISanitaryVariationItem SelectedVariationItem
        {
            get { return m_selectedVariationItem; }
            set
            {
                // Assigning the same item again does nothing. Assigning null changes the field,
                // but UpdateData then keeps the old thumbnail and name.
                if (m_selectedVariationItem == value)
                {
                    return;
                }
                m_selectedVariationItem = value;
                UpdateData(SanitaryObject);
            }
        }

        private void UpdateData(ISanitary sanitaryObject)
        {
            if (this.m_selectedVariationItem != null)
            {
                ImageSource template = ThumbnailManager.CreateVariationThumbnail(this.m_selectedVariationItem, sanitaryObject);
                this.Thumbnail = new Image
                {
                    Source = template
                };
                this.SelectedVariationName = this.m_selectedVariationItem.Description;
            }
        }
    }
}
