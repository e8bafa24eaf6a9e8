using System;
using System.Drawing;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Barcode.GenCode128;
using Priteza.Framework.Barcode;
using Svg;

namespace Priteza.Framework.Barcode
{
    /// <summary>
    /// Поставщик технологии преобразования штрих-кода в изображение.
    /// </summary>
    public class BarcodeManager
    {
        /// <summary>
        /// Only static members are used, so the constructor is private and no instances are
        /// created.
        /// </summary>
        private BarcodeManager() { }

        /// <summary>
        /// Для указанной плитки генерирует штрих-код и возвращает  в виде картинки
        /// </summary>
        /// <param name="tile">Плитка для которой необходимо сгенерировать штрих-код</param>
        public static Image GeneratePritezaBarcodeCode128(Tile tile)
        {
            // A stored code takes priority. The identifier is used only when EANCode is null or
            // empty.
            if (!string.IsNullOrEmpty(tile.EANCode))
                return GeneratePritezaBarcodeCode128(tile.EANCode);

            // The fallback text is "01" followed by the TileID digits, so TileID 4521 gives
            // "014521".
            string tmp = "01";
            string tmp2 = tile.TileID.ToString();

            return Code128Encoding.BarcodeImageBuilder.MakeBarcodeImage(tmp + tmp2, 1, false);
        }

        /// <summary>
        /// Для указанного кода генерирует штрих-код и возвращает  в виде картинки
        /// </summary>
        /// <param name="eanCode">Штрих-код формата EAN-128</param>
        public static Image GeneratePritezaBarcodeCode128(string eanCode)
        {
            return Code128Encoding.BarcodeImageBuilder.MakeBarcodeImage(eanCode, 1, false);
        }

        /// <summary>
        /// Для указанной плитки генерирует штрих-код и возвращает объект для его отображения
        /// </summary>
        /// <param name="tile">Плитка для которой необходимо сгенерировать штрих-код</param>
        /// <returns>Объект для отображения штрих-кода</returns>
        public static IDrawBarcodeAdapter CreateBarcodeEan13(Tile tile)
        {
            if (tile == null)
                throw new ArgumentNullException("Tile == null");

            // Returns null when the stored code is not 13 digits, so callers must handle a null
            // adapter.
            if (!CanCreateBarcodeEan13(tile))
                return null;

            string barcode = Get.TileDBManager.GetTileBarcode(tile.TileID);
            Ean13 eanBarcode = new Ean13();
            if (barcode == null)
                return eanBarcode;

            // Splits the 13 digits by position: 0-1 country, 2-6 manufacturer, 7-11 product. The
            // digit at index 12 is not copied. For example, "4601234567893" gives "46", "01234"
            // and "56789".
            eanBarcode.CountryCode = barcode.Substring(0, 2);
            eanBarcode.ManufacturerCode = barcode.Substring(2, 5);
            eanBarcode.ProductCode = barcode.Substring(7, 5);
            eanBarcode.Scale = 1f;
            return eanBarcode;
        }

        /// <summary>
        /// Для указанной плитки генерирует штрих-код и возвращает объект для его отображения
        /// </summary>
        /// <param name="tile">Плитка для которой необходимо сгенерировать штрих-код</param>
        /// <returns>Объект для отображения штрих-кода</returns>
        public static IDrawBarcodeAdapter CreateBarcodeCode128(Tile tile)
        {
            if (tile == null)
                throw new ArgumentNullException("Tile == null");

            // A missing or empty stored code gives null instead of an adapter.
            string barcode = Get.TileDBManager.GetTileBarcode(tile.TileID);
            if (barcode == null || barcode == string.Empty)
                return null;

            return new Priteza.Framework.Barcode.GenCode128.Code128(barcode);
        }

        /// <summary>
        /// Проверка - возможно ли для указанной плитки создать ШК типа ean13.
        /// </summary>
        /// <param name="tile">объект с данными плитки, необходимый для генерации ШК.</param>
        /// <returns>True - если ШК сгенерировать можно, false - в противном случае.</returns>
        public static bool CanCreateBarcodeEan13(Tile tile)
        {
            // Only a 13-character code that long.Parse accepts after Trim passes. A parse failure
            // returns false instead of throwing.
            string barcode = Get.TileDBManager.GetTileBarcode(tile.TileID);
            if (barcode == null || barcode == string.Empty || barcode.Length != 13)
                return false;

            try
            {
                long.Parse(barcode.Trim());
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
