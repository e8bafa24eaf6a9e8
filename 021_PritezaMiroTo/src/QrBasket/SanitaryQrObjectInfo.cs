/*
 * Wraps a sanitary product as a QR basket entry. The constructor copies the display fields into
 * read-only strings once, while QrCodeString and GetBarcodeImage read the held product on every
 * call. QrCodeString joins these fields with stars: a database-type prefix, the brand ID, an
 * object or order number, a fixed zero, the encoded current customer ID and optional variation
 * IDs. It may also prepend an app URI. GetBarcodeImage draws the EAN code as Code 128, or returns
 * a placeholder image.
 */
using System.Drawing;

using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Barcode;
using Priteza.Framework.Coding;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.QrBasket
{
    public class SanitaryQrObjectInfo : IQrObjectInfo
    {
        private readonly ISanitary product;
        public SanitaryQrObjectInfo(ISanitary sani)
        {
            product = sani;
            OrderNumber = sani.OrderNumber;
            Description = sani.Description;
            Brand = sani.BrandName;
            Series = sani.SeriesName;
            Price = sani.Price.ToString();
            // Each dimension is rounded to two decimals and joined with semicolons, so width
            // 60.456, height 40 and thickness 1.2 give "60.46;40;1.2" in the current culture's
            // number format.
            Size = System.Math.Round(sani.Width, 2) + ";" + System.Math.Round(sani.Height, 2) + ";" + System.Math.Round(sani.Thickness, 2);
        }

        public string QrCodeString
        {
            get
            {
                // "ou:" stays the prefix when the database type matches none of the three checks.
                string prodtype = "ou:";
                if (product.DatabaseType == SanitaryDatabaseTypes.Stock)
                {
                    prodtype = "os:";
                }
                else if (product.DatabaseType == SanitaryDatabaseTypes.Advertent)
                {
                    prodtype = "oa:";
                }
                else if (product.DatabaseType == SanitaryDatabaseTypes.International)
                {
                    prodtype = "oi:";
                }


                string objid;
                string VariationIDs = string.Empty;
                // When this setting is on and the product is advertent, the prefix becomes "ao:",
                // the order number is used as the ID and no variation IDs are added.
                if (ModuleProperties.Instance.UseOrderNumberForSaniQrCode && product.DatabaseType == SanitaryDatabaseTypes.Advertent)
                {
                    prodtype = product.DatabaseType == SanitaryDatabaseTypes.Stock ? "so:" : "ao:";

                    if (product.DatabaseType == SanitaryDatabaseTypes.International)
                    {
                        prodtype = "io:";
                    }

                    objid = product.OrderNumber;
                }
                else
                {
                    objid = product.ObjectID;
                    VariationIDs = product.GetSelectedVariationIDs();
                }

                // Brand 12 and ID "A+B" give "oa:12*A@B*0*" followed by the encoded customer ID.
                objid = objid.Replace('+', '@');
                string tekst = prodtype + product.BrandID + "*" + objid;
                tekst += "*0";
                tekst = tekst + "*" + StringCoderHelper.HideString2(PritezaSettings.CurrentUserSettings.CurrentCustomerID);
                // The variation segment is added only when it is not blank, so the number of
                // fields varies.
                if (!string.IsNullOrWhiteSpace(VariationIDs))
                {
                    tekst = tekst + "*" + VariationIDs;
                }

                if (ModuleProperties.Instance.IncludeURLToQrCOde)
                {
                    if (PritezaSettings.CurrentUserSettings.DevelopersMode)
                    {
                        tekst = ModuleProperties.Instance.QrBasketAppUri + tekst;
                    }
                    else
                    {
                        tekst = ModuleProperties.Instance.QrBasketBaseAppUri + tekst;
                    }
                }

                return tekst;
            }
        }

        public string OrderNumber { get; }
        public string Description { get; }
        public string Brand { get; }
        public string Series { get; }
        public string Size { get; }
        public string Price { get; }

        public Image GetBarcodeImage()
        {
            try
            {
                // An empty EAN skips the generator, and any exception it throws also yields the
                // placeholder.
                if (string.IsNullOrEmpty(product.EANCode))
                {
                    return SkinManager.GetImageById("NothingFound.png");
                }

                return BarcodeManager.GeneratePritezaBarcodeCode128(product.EANCode);
            }
            catch
            {
                return SkinManager.GetImageById("NothingFound.png");
            }
        }
    }
}
