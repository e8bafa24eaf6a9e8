/*
 * Describes one object for the QR basket: its QR code text, its order and catalog details as
 * strings, and a barcode image.
 */
using System.Drawing;

namespace Priteza.MiroTo.QrBasket
{
    public interface IQrObjectInfo
    {
        string QrCodeString { get; }
        string OrderNumber { get; }
        string Description { get; }
        string Brand { get; }
        string Series { get; }
        string Size { get; }
        string Price { get; }

        Image GetBarcodeImage();
    }
}
