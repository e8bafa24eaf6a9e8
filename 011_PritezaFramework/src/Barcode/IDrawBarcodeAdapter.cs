using System.Drawing;

namespace Priteza.Framework.Barcode
{
    /// <summary>
    /// A barcode that can be drawn for printing or as a thumbnail, and read back as text.
    /// </summary>
    public interface IDrawBarcodeAdapter
    {
        Image CreateBitmapForPrint(int dpi);

        Image CreateThumbnail(Size size);

        string GetText();
    }
}
