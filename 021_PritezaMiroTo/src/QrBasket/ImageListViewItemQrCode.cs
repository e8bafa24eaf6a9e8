/*
 * Wraps one QR item as a list view entry, choosing its caption by item type and mode, and builds
 * its image on demand when the base class has none.
 */
using static Priteza.Framework.Get;
using System;

using Priteza.Framework.Skin.Controls;
using System.Drawing;

namespace Priteza.MiroTo.QrBasket
{
	public class ImageListViewItemQrCode : ImageListViewItem
	{
		private readonly IQrObjectInfo _qrObjectInfo;
		public ImageListViewItemQrCode(IQrObjectInfo qrObjectInfo)
		{
			var tileQrObject = qrObjectInfo as TileQrObjectInfo;
			// Tiles in barcode mode get the tile id and order number; everything else uses the
			// text from the settings.
			if (tileQrObject != null && !ModuleProperties.Instance.PrintQRcode)
			{
				Text = tileQrObject.TileId + " (O/N:" + tileQrObject.OrderNumber + ")";
			}
			else
			{
				Text = QRCodeBarcodeSettings.GetItemInfoTextToShow(qrObjectInfo);
			}

			_qrObjectInfo = qrObjectInfo;
		}

		/// <summary>
		/// Falls back to the placeholder image if generation throws.
		/// </summary>
		public override Image GetImage()
		{
			Image image = base.GetImage();
			//if the image is already generated, use it
			if (image != null)
				return image;

			try
			{
				if (ModuleProperties.Instance.PrintQRcode)
				{
					return QRBasketManager.GenerateQRCodeImage(_qrObjectInfo.QrCodeString, false);
				}
				return _qrObjectInfo.GetBarcodeImage();
			}
			catch (Exception)
			{
				return SkinManager.GetImageById("NothingFound.png");
			}
		}
	}
}
