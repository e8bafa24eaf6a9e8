/*
 * Gives list-view items for project media their thumbnail: panorama files get a preview rendered
 * at m_imgSize, or the skin's NothingFound.png if opening or rendering throws; other files use the
 * base item's image.
 */
using System.Drawing;
using Priteza.Framework;
using Priteza.Framework.Panorama;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.ProjectBrowser
{
	public class ImageListViewItemProjectMedia : ImageListViewItem
	{
		/// <summary>
		/// DPI-compensated default, replaced by ImageListViewProjectMedia with its own ImageSize
		/// for each item it builds.
		/// </summary>
		protected System.Drawing.Size m_imgSize = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(160, 112));

		public ImageListViewItemProjectMedia(string text, string fileName)
			: base(text, fileName)
		{
		}

		public override Image GetImage()
		{
			if (MediaDataProcessor.IsPanorama(ImageFileName))
			{
				try
				{
					using (PanoramaFile panoramaFile = PanoramaFile.FromFile(ImageFileName))
					{
						return PanoramaImageGenerator.CreatePanoramaPreviewImage(panoramaFile, m_imgSize, true);
					}
				}
				catch (System.Exception)
				{
					// bad panoramaFile
					return Priteza.Framework.Get.SkinManager.GetImageById("NothingFound.png");
				}
			}
			
			return base.GetImage();
		}

		public void SetImageSize(System.Drawing.Size size)
		{
			m_imgSize = size;
		}
	}
}
