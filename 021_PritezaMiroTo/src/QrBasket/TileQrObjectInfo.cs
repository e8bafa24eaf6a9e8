/*
 * Adapts a Tile to IQrObjectInfo, copying its display fields when it is built and building a
 * barcode image and a QR payload from the tile when they are asked for.
 */
using System;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Barcode;
using Priteza.Framework.Coding;
using static Priteza.Framework.Get;
using Priteza.Framework.Diagnostics;
using System.Drawing;

namespace Priteza.MiroTo.QrBasket
{
	public class TileQrObjectInfo : IQrObjectInfo
	{
		private readonly Tile _tile;
		public TileQrObjectInfo(Tile tile)
		{
			_tile = tile;
			OrderNumber = tile.OrderNumber;
			Description = tile.Description;
			Brand = tile.Brand?.Name;
			Series = tile.Series?.Name;
			TileId = tile.TileID;
			Price = tile.Price.ToString();
			// Each dimension is rounded to two decimals and joined by semicolons, e.g. 30.456 × 60
			// × 0.8 becomes "30.46;60;0.8".
			Size = Math.Round(tile.Width, 2) + ";" + Math.Round(tile.Height, 2) + ";" + Math.Round(tile.Thickness, 2);
		}

		public uint TileId { get; }

		public Image GetBarcodeImage()
		{
			try
			{
				return BarcodeManager.GeneratePritezaBarcodeCode128(_tile);
			}
			catch
			{
				// Any barcode generation error yields the placeholder image instead of an
				// exception.
				return SkinManager.GetImageById("NothingFound.png");
			}
		}

		/// <summary>
		/// Built on each read from current settings: brand 12 and tile 345 give "t:12*345",
		/// optionally behind an app URI, then "*0" and "*" plus the encoded customer id; a tile
		/// with no brand uses brand id 0.
		/// </summary>
		public string QrCodeString
		{
			get
			{
				uint brandId = _tile.Brand == null ? 0 : _tile.Brand.BrandID;
				var qrCode = "t:" + brandId + "*" + _tile.TileID;
				if (ModuleProperties.Instance.IncludeURLToQrCOde)
				{
					// Developer mode uses QrBasketAppUri as the prefix; other users get
					// QrBasketBaseAppUri.
					if (PritezaSettings.CurrentUserSettings.DevelopersMode)
					{
						qrCode = ModuleProperties.Instance.QrBasketAppUri + qrCode;
					}
					else
					{
						qrCode = ModuleProperties.Instance.QrBasketBaseAppUri + qrCode;
					}
				}
				qrCode += "*0";
				qrCode += "*" + StringCoderHelper.HideString2(PritezaSettings.CurrentUserSettings.CurrentCustomerID);
				return qrCode;
			}
		}

		public string OrderNumber { get; }
		public string Description { get; }
		public string Brand { get; }
		public string Series { get; }
		public string Size { get; }
		public string Price { get; }
	}
}
