/*
 * Turns a string, or the QR code string built from a tile by TileQrObjectInfo, into a QR code
 * bitmap at error-correction level Q. It draws either in the library's default colors or in the
 * skin's font and panel background colors. Both overloads end in the same generator call, so they
 * share one module size.
 */
using System.Drawing;
using QRCoder;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.QrBasket
{
    public class QRBasketManager
    {
        /// <summary>
        /// Pixels per QR module, DPI-scaled once when the class is first used, so every generated
        /// image uses the same scale.
        /// </summary>
        static int s_qrCodeSize = DpiCompensateHelper.CompensateDpi(8);

        public static Bitmap GenerateQRCodeImage(string codeId, bool useSkinColors = false)
        {
            using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
            {
                QRCodeData qrCodeData = qrGenerator.CreateQrCode(codeId, QRCodeGenerator.ECCLevel.Q);
                QRCode qrCode = new QRCode(qrCodeData);
                Bitmap qrCodeImage;
                if (useSkinColors)
                {
                    qrCodeImage =
                        qrCode.GetGraphic(s_qrCodeSize, ColorSchema.FontColor, ColorSchema.PanelBackgroundColor, true);
                }
                else
                {
                    qrCodeImage = qrCode.GetGraphic(s_qrCodeSize);
                }

                return qrCodeImage;
            }
        }
        
        public static Bitmap GenerateQRCodeImage(Tile tile, bool useSkinColors = false)
        {
            TileQrObjectInfo info = new TileQrObjectInfo(tile);
            return GenerateQRCodeImage(info.QrCodeString, useSkinColors);
        }
    }
}
