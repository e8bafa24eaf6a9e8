/*
 * Shows a summary of one sanitary item in a panel: brand, series, order number, size, price, name
 * and a brand logo. Two SetObject overloads fill the same fields, one from a placed RoomObject and
 * one from an ISanitary directly, and both clear the fields on null input. Two pieces of shared
 * state save work. m_lastBrand reloads the logo only when the brand changes. m_isTranslated
 * applies the localized titles once, until an edition-loaded event resets it and the next
 * SetObject applies them again.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Framework;
using Priteza.Utils.WPF;

namespace WPFControls.Sanitary
{
    /// <summary>
    /// Interaction logic for RoomObjectInfoPanel.xaml
    /// </summary>
    public partial class RoomObjectInfoPanel
    {
        #region << Private Data Members >>

        /// <summary>
        /// Brand of the last shown object. It starts null, so the first object with a non-null
        /// brand loads a logo, and ClearFields sets it to empty.
        /// </summary>
        private string m_lastBrand;
        /// <summary>
        /// False until TranslateIfNecessary has applied the localized titles; reset on each edition
        /// load.
        /// </summary>
        private bool m_isTranslated;
        #endregion

        #region << Ctor >>
        /// <summary>
        /// ctor
        /// </summary>
        public RoomObjectInfoPanel()
        {
            InitializeComponent();
            Get.EditionManager.EditionLoadedEvent += this.OnEditionManager_EditionLoadedEvent;
        }

        private void OnEditionManager_EditionLoadedEvent()
        {
            // Only the flag is reset here; the titles are refreshed on the next SetObject call.
            this.m_isTranslated = false;
        }
        #endregion

        #region << Public Methods >>
        public void SetObject(Priteza.Datamodel.Drametro.Var.SceneObject sceneObject)
        {

        }

        public void SetObject(RoomObject roomObject)
        {
            // Titles are applied before the null check, so even a clearing call translates them.
            this.TranslateIfNecessary();
            if ((roomObject == null) ||
                (roomObject.SanitaryObject == null))
            {
                this.ClearFields();
                return;
            }

            var sanitaryObject = roomObject.SanitaryObject;
            this.m_brandName.Text = sanitaryObject.BrandName;
            this.m_seriesName.Text = sanitaryObject.SeriesName;
            this.m_textBoxOrderNumber.Text = roomObject.OrderNumber;
            this.m_textBoxSize.Text = GetObjectSizeString(roomObject);
            this.m_priceTextBox.Text = GetObjectPriceString(sanitaryObject);
            this.m_textBlockObjectName.Text = sanitaryObject.Name;

            // The cache key is roomObject.Brand, while the logo is read from the sanitary object;
            // the logo is loaded once per brand switch.
            if (this.m_lastBrand != roomObject.Brand)
            {
                this.UpdateBrandLogo(sanitaryObject);
                this.m_lastBrand = roomObject.Brand;
            }
        }

        public void ClearFields()
        {
            this.m_brandName.Text = string.Empty;
            this.m_seriesName.Text = string.Empty;
            this.m_textBoxOrderNumber.Text = string.Empty;
            this.m_textBoxSize.Text = string.Empty;
            this.m_priceTextBox.Text = string.Empty;
            this.m_textBlockObjectName.Text = string.Empty;
            // Empty rather than null: a later object whose brand is empty won't reload the logo,
            // which stays cleared.
            this.m_lastBrand = string.Empty;
            this.UpdateBrandLogo(null);
        }

        public void SetObject(ISanitary sani)
        {
            // Unlike the RoomObject overload, a null item clears the fields without first applying
            // the titles.
            if (sani == null)
            {
                this.ClearFields();
                return;
            }
            this.TranslateIfNecessary();
            this.m_brandName.Text = sani.BrandName;
            this.m_seriesName.Text = sani.SeriesName;
            this.m_textBoxOrderNumber.Text = sani.OrderNumber;
            this.m_textBoxSize.Text = GetObjectSizeString(sani);
            this.m_priceTextBox.Text = GetObjectPriceString(sani);
            this.m_textBlockObjectName.Text = sani.Name;

            // Here the cache key is sani.BrandName rather than a RoomObject's Brand.
            if (this.m_lastBrand != sani.BrandName)
            {
                this.UpdateBrandLogo(sani);
                this.m_lastBrand = sani.BrandName;
            }
        }
        #endregion

        #region << Private Methods >>

        private static string GetObjectPriceString(ISanitary sani)
        {
            var price = sani.Price;
            // A zero price yields an empty field instead of a formatted 0,00.
            if (price != 0)
            {
                // Comma decimals, dot grouping and no symbol: 1234.5 becomes "1.234,50". A
                // negative value follows the default currency pattern of a new NumberFormatInfo
                // and appears in parentheses.
                var formatter = new NumberFormatInfo()
                {
                    CurrencyDecimalDigits = 2,
                    CurrencyDecimalSeparator = ",",
                    CurrencyGroupSeparator = ".",
                    CurrencySymbol = "",
                    NumberDecimalSeparator = ",",
                    NumberGroupSeparator = "."
                };
                formatter.CurrencySymbol = string.Empty;

                return Math.Round(price, 2).ToString("C", formatter);
            }
            return string.Empty;
        }

        /// <summary>
        /// Dimensions are taken as millimetres. Metric output is centimetres to one decimal, with
        /// height in whole centimetres. Imperial output converts the value after rounding it back
        /// to whole millimetres, e.g. width 1234.56 gives 123.456, then 123.5 cm, or 1235 mm
        /// converted to feet.
        /// </summary>
        private static string GetObjectSizeString(RoomObject ro)
        {
            if (Get.CurrentMeasurementSystem == Priteza.Framework.Unit.MeasurementSystem.ImperialSystem)
            {
                var w =
                    Unit.ConvertMillimetersToFeet(Math.Round(((RoomElement)ro).Width / 10, 1) * 10).ToString();
                var h =
                    Unit.ConvertMillimetersToFeet(Math.Round(((RoomElement)ro).Thickness / 10, 1) * 10).ToString();
                // Height is rounded to whole centimetres first, e.g. 812.4 gives 81 and then 810
                // mm before conversion.
                var d =
                    Unit.ConvertMillimetersToFeet(Convert.ToDouble(Math.Round(((RoomElement)ro).Height / 10)) * 10).ToString();

                // Imperial parts are joined with "; " and metric parts with " ; ".
                return w + "; " + h + "; " + d;
            }
            else
            {
                return Math.Round(((RoomElement)ro).Width / 10, 1) + " ; " +
                       Math.Round(((RoomElement)ro).Thickness / 10, 1) + " ; " +
                       Math.Round(((RoomElement)ro).Height / 10);
            }
        }

        /// <summary>
        /// Same rounding as the RoomObject overload, with dimensions read from the item instead of
        /// the placed element.
        /// </summary>
        private static string GetObjectSizeString(ISanitary sani)
        {
            var w = sani.Width;
            var t = sani.Thickness;
            var h = sani.Height;
            if (Get.CurrentMeasurementSystem == Priteza.Framework.Unit.MeasurementSystem.ImperialSystem)
            {
                var width =
                    Unit.ConvertMillimetersToFeet(Math.Round(w / 10, 1) * 10).ToString();
                var thickness =
                    Unit.ConvertMillimetersToFeet(Math.Round(t / 10, 1) * 10).ToString();
                var height =
                    Unit.ConvertMillimetersToFeet(Convert.ToDouble(Math.Round(h / 10)) * 10).ToString();

                return width + "; " + thickness + "; " + height;
            }
            return Math.Round(w / 10, 1) + " ; " +
                   Math.Round(t / 10, 1) + " ; " +
                   Math.Round(h / 10);
        }

        /// <summary>
        /// A null item clears the image; if the logo file doesn't exist, the previous image stays
        /// in place.
        /// </summary>
        private void UpdateBrandLogo(ISanitary sani)
        {
            if (sani == null)
            {
                this.m_brandLogoImage.Source = null;
                return;
            }
            var filename = sani.GetLogoFileName();
            if (File.Exists(filename))
            {
                var logoImage = Image.FromFile(filename);
                this.m_brandLogoImage.Source = WpfImageUtils.ToImageSource(new Bitmap(logoImage));
            }
        }

        private void TranslateIfNecessary()
        {
            if (this.m_isTranslated)
            {
                return;
            }

            this.m_textBlockObjectNameTitle.Text = FrameworkStrings.ITEM_VARIATIONS_OBJECT_NAME;
            this.m_textBoxSizeTitle.Text = FrameworkStrings.ITEM_VARIATIONS_SIZE;
            this.m_textBoxOrderNumberTitle.Text = FrameworkStrings.ITEM_VARIATIONS_ORDER_NUMBER;
            this.m_priceTextBoxTitle.Text = FrameworkStrings.ITEM_VARIATIONS_PRICE;
            this.m_isTranslated = true;
        }
        #endregion

    }
}
