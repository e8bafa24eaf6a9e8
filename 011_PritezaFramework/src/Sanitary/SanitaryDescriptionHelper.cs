/*
 * Builds the one-line display text for a sanitary product, plus helpers for its size, type, price
 * and polygon count. Both CreateDescription overloads read the user's SanitaryDescriptionItem
 * flags and append, in a fixed order, the order number, size, type, description and name, joined
 * by " \ ". They skip any description or name that repeats the order number or the type. When
 * nothing was appended, they fall back to an identifier: the order number for Sani objects or the
 * original object ID for Drametro objects. Live ISanitary objects are resolved by their concrete
 * class, while FavoriteSanitaryObject supplies the same values from stored fields.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Framework;

namespace Priteza.Framework.Sanitary
{
    public class SanitaryDescriptionHelper
    {
        /// <summary>
        /// For example, with the OrderNumber, Size and Type flags set, an object with order number
        /// "AB12", size 600x450x200 mm and type "Washbasin" gives "AB12 \ 60x45x20 \ Washbasin".
        /// </summary>
        public static string CreateDescription(ISanitary sanitaryObject)
        {
            StringBuilder sb = new StringBuilder();

            SanitaryDescriptionItem visibleSurface = Get.PritezaSettings.CurrentUserSettings.SanitaryDescriptionItems;

            // Set once a part has been appended, so that each later part knows to prefix the
            // separator.
            bool nextItem = false;
            if (visibleSurface == SanitaryDescriptionItem.None) return string.Empty; // - Since nothing is selected to be shown in the comboboxes, no reason to continue
            string objectGroup = string.Empty;
            // - General description

            if (visibleSurface.HasFlag(SanitaryDescriptionItem.OrderNumber))
            {
                // An empty order number adds nothing and leaves nextItem false.
                if (!string.IsNullOrEmpty(sanitaryObject.OrderNumber))
                {
                    sb.Append(sanitaryObject.OrderNumber);
                    nextItem = true;
                }
            }

            if (visibleSurface.HasFlag(SanitaryDescriptionItem.Size))
            {
                if (nextItem) sb.Append(" \\ ");
                sb.Append(GetSizeText(sanitaryObject.Width, sanitaryObject.Thickness, sanitaryObject.Height));
                // Size and Type set nextItem even when their text is empty. The identifier
                // fallback below is therefore reached only when neither of these flags is
                // selected.
                nextItem = true;
            }

            if (visibleSurface.HasFlag(SanitaryDescriptionItem.Type))
            {
                if (nextItem) sb.Append(" \\ ");
                // Show actual sanitary object type and not MainGroup
                objectGroup = GetSanitaryType(sanitaryObject) ?? string.Empty;
                sb.Append(objectGroup);
                nextItem = true;
            }

            if (visibleSurface.HasFlag(SanitaryDescriptionItem.Description))
            {
                // Description is shown only when it is non-empty, differs from the order number
                // ignoring case, and is not exactly (case-sensitively) the type text.
                if (!string.IsNullOrEmpty(sanitaryObject.Description))
                    if (sanitaryObject.OrderNumber.ToUpper(CultureInfo.InvariantCulture) != sanitaryObject.Description.ToUpper(CultureInfo.InvariantCulture))
                        if (!objectGroup.Equals(sanitaryObject.Description))
                        {
                            if (nextItem) sb.Append(" \\ ");
                            sb.Append(sanitaryObject.Description);
                            nextItem = true;
                        }
            }

            if (visibleSurface.HasFlag(SanitaryDescriptionItem.Name))
            {
                // Name passes the same three checks as Description, so it is dropped when it only
                // repeats the order number or the type.
                if (!string.IsNullOrEmpty(sanitaryObject.Name))
                    if (sanitaryObject.OrderNumber.ToUpper(CultureInfo.InvariantCulture) != sanitaryObject.Name.ToUpper(CultureInfo.InvariantCulture))
                        if (!objectGroup.Equals(sanitaryObject.Name))
                        {
                            if (nextItem) sb.Append(" \\ ");
                            sb.Append(sanitaryObject.Name);
                            nextItem = true;
                        }
            }

            // - If it is possible to show no text of dimensions, product type, etc. - we show the code of SKU
            if (!nextItem)
            {
                sb.Clear();
                // Falls back to the identifier from SanitaryObjectId.
                sb.Append(SanitaryObjectId(sanitaryObject));
                return sb.ToString();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Formats three millimetre values as "XxYxZ".
        /// </summary>
        private static string GetSizeText(double width, double thinkness, double height)
        {
            String xDescription;
            String yDescription;
            String zDescription;
            // Imperial output converts through Unit.ConvertMillimetersToFeet and uses the current
            // culture's number format.
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
            {
                xDescription = Unit.ConvertMillimetersToFeet(width).ToString();
                yDescription = Unit.ConvertMillimetersToFeet(thinkness).ToString();
                zDescription = Unit.ConvertMillimetersToFeet(height).ToString();
            }
            else
            {
                // Metric output turns millimetres into whole centimetres using Math.Round's
                // default to-even rule. For example, 455 becomes 45.5 and then 46, and 425 becomes
                // 42.5 and then 42, so 1250x455x2000 prints "125x46x200".
                double aux1 = System.Math.Round(width / 10, 1);
                double aux2 = System.Math.Round(thinkness / 10, 1);
                double aux3 = System.Math.Round(height / 10);

                // Invariant culture keeps the metric text independent of the machine's locale.
                xDescription = System.Math.Round(aux1).ToString(System.Globalization.CultureInfo.InvariantCulture);
                yDescription = System.Math.Round(aux2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                zDescription = System.Math.Round(aux3).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return string.Format("{0}x{1}x{2}", xDescription, yDescription, zDescription);
        }

        /// <summary>
        /// Returns the description of the object's type for Sani objects, the object's own
        /// Description for Drametro objects, and an empty string for any other implementation.
        /// </summary>
        public static string GetSanitaryProductType(ISanitary sanitaryObject)
        {
            if (sanitaryObject is SaniObjectData)
            {
                return ((SaniObjectData)sanitaryObject).SaniObject.ObjectType.Description;
            }
            if (sanitaryObject is DrametroObjectData)
            {
                return ((DrametroObjectData)sanitaryObject).Description;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null when the object reports no type; the ISanitary CreateDescription turns that
        /// into an empty string.
        /// </summary>
        public static string GetSanitaryType(ISanitary sanitaryObject)
        {
            SanitaryObjectType objectType = sanitaryObject.GetObjectType();

            return objectType == null ? null : objectType.Description;
        }

        /// <summary>
        /// Fallback identifier: the order number for Sani data, the original object ID of the
        /// underlying VarObject for Drametro data, and an empty string for other implementations.
        /// </summary>
        private static string SanitaryObjectId(ISanitary sanitaryObject)
        {
            if (sanitaryObject is SaniObjectData)
            {
                return ((SaniObjectData)sanitaryObject).OrderNumber;
            }
            DrametroObjectData drametroObject = sanitaryObject as DrametroObjectData;
            if (drametroObject != null)
            {
                // The cast requires the Drametro scene object to be a VarObject; any other type
                // throws InvalidCastException.
                return ((VarObject)drametroObject.DrametroObject.SceneObject).GetOriginalObjectID();
            }
            return string.Empty;
        }

        /// <summary>
        /// Formats with comma decimals, dot grouping and no currency symbol. For example, 1234.567
        /// rounds to 1234.57 and prints "1.234,57", and the default negative currency pattern wraps
        /// negative values in parentheses. Rounding follows Math.Round's to-even rule, so 2.345
        /// becomes 2.34.
        /// </summary>
        public static string GetSanitaryPrice(decimal price)
        {
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.CurrencyDecimalDigits = 2;
            nfi.CurrencyDecimalSeparator = ",";
            nfi.CurrencyGroupSeparator = ".";
            nfi.CurrencySymbol = "";
            nfi.NumberDecimalSeparator = ",";
            nfi.NumberGroupSeparator = ".";
            nfi.CurrencySymbol = "";

            return System.Math.Round(price, 2).ToString("C", nfi);
        }

        /// <summary>
        /// Counts polygons in the cached geometry; a missing cache or an unknown implementation
        /// gives 0.
        /// </summary>
        public static long GetSanitaryPolygonsCount(ISanitary sanitaryObject)
        {
            if (sanitaryObject is SaniObjectData)
            {
                if (((SaniObjectData)sanitaryObject).SaniObject.CachedGeometry == null)
                {
                    return 0;
                }
                return ((SaniObjectData)sanitaryObject).SaniObject.CachedGeometry.GetCountPolygons();
            }
            if (sanitaryObject is DrametroObjectData)
            {
                if (((DrametroObjectData)sanitaryObject).DrametroObject.CachedStaticGeometry == null)
                {
                    return 0;
                }
                return ((DrametroObjectData)sanitaryObject).DrametroObject.CachedStaticGeometry.GetCountPolygons();
            }
            return 0;
        }

        /// <summary>
        /// Uses the same layout and rules as the ISanitary overload, but reads stored fields
        /// instead of querying a live object.
        /// </summary>
        public static string CreateDescription(FavoriteSanitaryObject favoriteSanitary)
        {
            StringBuilder sb = new StringBuilder();

            SanitaryDescriptionItem visibleSurface = Get.PritezaSettings.CurrentUserSettings.SanitaryDescriptionItems;

            bool nextItem = false;
            if (visibleSurface == SanitaryDescriptionItem.None) return string.Empty; // - Since nothing is selected to be shown in the comboboxes, no reason to continue

            string objectGroup = string.Empty;
            // - General description

            if (visibleSurface.HasFlag(SanitaryDescriptionItem.OrderNumber))
            {
                if (!string.IsNullOrEmpty(favoriteSanitary.OrderNumber))
                {
                    sb.Append(favoriteSanitary.OrderNumber);
                    nextItem = true;
                }
            }

            if (visibleSurface.HasFlag(SanitaryDescriptionItem.Size))
            {
                if (nextItem) sb.Append(" \\ ");
                sb.Append(GetSizeText(favoriteSanitary.Width, favoriteSanitary.Thickness, favoriteSanitary.Height));
                nextItem = true;
            }

            if (visibleSurface.HasFlag(SanitaryDescriptionItem.Type))
            {
                if (nextItem) sb.Append(" \\ ");
                // Show actual sanitary object type and not MainGroup
                objectGroup = favoriteSanitary.ObjectType;
                sb.Append(objectGroup);
                nextItem = true;
            }

            if (visibleSurface.HasFlag(SanitaryDescriptionItem.Description))
            {
                if (!string.IsNullOrEmpty(favoriteSanitary.Description))
                    if (favoriteSanitary.OrderNumber.ToUpper(CultureInfo.InvariantCulture) != favoriteSanitary.Description.ToUpper(CultureInfo.InvariantCulture))
                        if (!objectGroup.Equals(favoriteSanitary.Description))
                        {
                            if (nextItem) sb.Append(" \\ ");
                            sb.Append(favoriteSanitary.Description);
                            nextItem = true;
                        }
            }

            if (visibleSurface.HasFlag(SanitaryDescriptionItem.Name))
            {
                if (!string.IsNullOrEmpty(favoriteSanitary.Name))
                    if (favoriteSanitary.OrderNumber.ToUpper(CultureInfo.InvariantCulture) != favoriteSanitary.Name.ToUpper(CultureInfo.InvariantCulture))
                        if (!objectGroup.Equals(favoriteSanitary.Name))
                        {
                            if (nextItem) sb.Append(" \\ ");
                            sb.Append(favoriteSanitary.Name);
                            nextItem = true;
                        }
            }

            // - If it is possible to show no text of dimensions, product type, etc. - we show the code of SKU
            if (!nextItem)
            {
                sb.Clear();
                // The fallback picks the identifier by the stored DatabaseType; any other database
                // type leaves the text empty.
                if (favoriteSanitary.DatabaseType == SanitaryDatabaseTypes.Sani)
                {
                    sb.Append(favoriteSanitary.OrderNumber);
                }
                if (favoriteSanitary.DatabaseType == SanitaryDatabaseTypes.Drametro)
                {
                    sb.Append(favoriteSanitary.OriginalObjectID);
                }
                return sb.ToString();
            }

            return sb.ToString();
        }
    }
}
