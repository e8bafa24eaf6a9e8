/*
 * Fills a property panel with the details of one sanitary item: labelled text fields, a size line
 * in the current measurement system, a price and a brand logo. Label texts come from localized
 * framework strings and are set in the constructor and again on every edition load.
 * SetSanitaryObject writes the values and then calls SetBrandLogo. That method prefers an image
 * file from the item's database, then a logo generated from it, and shows a built-in placeholder
 * image when anything throws.
 */
using System;
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Edition;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Util;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Skin;
using Priteza.Utils.WPF;
using Size = System.Drawing.Size;

namespace WPFControls.Sanitary
{
    /// <summary>
    /// Interaction logic for SanitaryPropertiesInfoPanel.xaml
    /// </summary>
    public partial class SanitaryPropertiesInfoPanel
    {
        #region << Constructors >>

        public SanitaryPropertiesInfoPanel()
        {
            this.InitializeComponent();
            this.InitStringResources();
            Get.EditionManager.EditionLoadedEvent += this.OnEditionLoadedEvent;
        }
        #endregion

        #region << Private Event Handlers >>
        /// <summary>
        /// Re-applying the labels also restores the order-number label that SetSanitaryObject may
        /// have switched to the object-name title.
        /// </summary>
        private void OnEditionLoadedEvent()
        {
            this.InitStringResources();
        }

        private void InitStringResources()
        {
            this.m_propBrand.Text = FrameworkStrings.BRAND + ":";
            this.m_propSeries.Text = FrameworkStrings.SERIES + ":";
            this.m_propType.Text = FrameworkStrings.TYPE + ":";
            this.m_propOrderNum.Text = FrameworkStrings.ORDER_NUMBER + ":";
            this.m_propDescription.Text = FrameworkStrings.DESCRIPTION + ":";
            this.m_propProductType.Text = FrameworkStrings.PRODUCT_TYPE + ":";
            this.m_propPolygons.Text = FrameworkStrings.POLYGONS + ":";
            this.m_propPrice.Text = FrameworkStrings.PRICE + ":";
        }
        #endregion

        #region << Public functions >>

        /// <summary>
        /// Sets the sanitary object.
        /// </summary>
        /// <param name="sanitary">The sanitary.</param>
        public void SetSanitaryObject(ISanitary sanitary)
        {
            //Set text fields
            this.m_valueBrand.Text = sanitary.BrandName;
            // A missing series or product type shows as empty text.
            this.m_valueSeries.Text = sanitary.Series == null ? string.Empty : sanitary.Series.DescriptionExtended;
            this.m_valueType.Text = SanitaryDescriptionHelper.GetSanitaryType(sanitary);

            // Only an exactly empty order number switches the row to show the item name; a null
            // one takes the else branch. Both branches set the label without the trailing colon
            // that InitStringResources adds.
            if (sanitary.OrderNumber == string.Empty)
            {
                this.m_propOrderNum.Text = FrameworkStrings.ITEM_VARIATIONS_OBJECT_NAME;
                this.m_valueOrderNum.Text = sanitary.Name;
            }
            else
            {
                this.m_propOrderNum.Text = FrameworkStrings.ORDER_NUMBER;
                this.m_valueOrderNum.Text = sanitary.OrderNumber;
            }

            // IDM items are described by their front appearance: the ID is turned into a display
            // name instead of using Description.
            var idmObject = sanitary as Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData;
            if (idmObject != null)
            {
                this.m_valueDescription.Text = Priteza.Framework.Sanitary.IDM.Helpers.IDMStringHelper.GetFrontAppearanceName( sanitary.IDM_FrontAppearanceID);
            }
            else
            {
                this.m_valueDescription.Text = sanitary.Description;
            }

            this.m_valueProductType.Text = sanitary.ProductType == null ? string.Empty : sanitary.ProductType.DescriptionExtended;

            //Show polygons count
            var polygonsCount = SanitaryDescriptionHelper.GetSanitaryPolygonsCount(sanitary);
            // A zero polygon count writes nothing, so the field keeps its previous text.
            if (polygonsCount != 0)
            {
                this.m_valuePolygons.Text = polygonsCount.ToString();
            }


            //Set size
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.ImperialSystem)
            {
                // Each dimension is passed unrounded to the millimetre-to-feet conversion and
                // joined with "; ".
                this.m_propSize.Text = FrameworkStrings.SIZE_INCHES;
                this.m_valueSize.Text = Unit.ConvertMillimetersToFeet(sanitary.Width)
                    + "; " + Unit.ConvertMillimetersToFeet(sanitary.Thickness)
                    + "; " + Unit.ConvertMillimetersToFeet(sanitary.Height);
            }
            else
            {
                this.m_propSize.Text = string.Format("{0}:", FrameworkStrings.SIZE_MILLIMETERS);
                // Metric sizes are whole millimetres, e.g. 599.6, 450 and 820.2 show as "600 ; 450
                // ; 820".
                this.m_valueSize.Text = Math.Round(sanitary.Width, 0) + " ; "
                    + Math.Round(sanitary.Thickness, 0) + " ; "
                    + Math.Round(sanitary.Height, 0);
            }

            this.m_valuePrice.Text = SanitaryDescriptionHelper.GetSanitaryPrice(sanitary.Price);

            //Set brand logo
            this.SetBrandLogo(sanitary);
        }

        /// <summary>
        /// Sets the brand logo picutre box
        /// </summary>
        /// <param name="sanitary">The sanitary.</param>
        private void SetBrandLogo(ISanitary sanitary)
        {
            try
            {
                // Without a series the database comes from the Drametro object, if there is one; if
                // neither exists, db stays null and the catch shows the fallback image.
                ISanitaryDatabase db = (sanitary.Series != null) ? sanitary.Series.Database : null;
                // Drametro items wrap their object's DB in a DrametroDatabase, so the logo lookup
                // below runs the same way for them.
                var drametroSanitaryData = sanitary as DrametroObjectData;
                if (db == null && drametroSanitaryData != null)
                {
                    db = new DrametroDatabase(drametroSanitaryData.DrametroObject.DB);
                }

                Image image = null;
                if (File.Exists(db.GetLogoFileName()))
                {
                    image = ImageUtil.ReadImageFromFile(db.GetLogoFileName(), true);
                }
                // With no logo file, or a read that yields null, a logo is generated from the
                // database itself.
                if (image == null)
                {
                    //sanitary.Database has no logo
                    //generate one from the given database
                    image = SanitaryUtil.GenerateBrandLogo(db);
                }
                this.m_logo.Source = WpfImageUtils.ToImageSource(image);
            }
            catch
            {
                // Any failure, including a null database, shows the NothingFound skin image scaled
                // to the logo control's current width and height.
                this.m_logo.Source = WpfImageUtils.ToImageSource(ImageUtil.FitImageToScale(
                    Get.SkinManager.GetImageById("NothingFound.png"),
                    new Size(Convert.ToInt32(m_logo.Width), Convert.ToInt32(m_logo.Height))));
            }
        }
        #endregion
    }
}
