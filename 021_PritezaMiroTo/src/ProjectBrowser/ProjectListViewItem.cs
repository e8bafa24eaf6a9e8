/*
 * Represents one project in the browser's image list view, showing its thumbnail plus a read-only
 * overlay when applicable. Through IListViewItemWithImage it reports whether to paint the overlay,
 * the overlay image, and a fixed position for it. The overlay is a skin image scaled once to a
 * DPI-compensated 24-pixel square and cached in a static field, so every item shares a single
 * bitmap.
 */
using System.Drawing;
using Priteza.CommonInternet;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Color = System.Drawing.Color;

namespace Priteza.MiroTo.ProjectBrowser
{
	public class ProjectListViewItem : ImageListViewItem, IListViewItemWithImage
	{
		/// <summary>
		/// Built lazily on the first GetAdditionalImage call and then reused by every item.
		/// </summary>
		private static Image readonlyImage;
		private ProjectRecord m_ProjectRecord;

		public ProjectListViewItem(ProjectRecord prRec, string text)
		{
			Text = text;           
			m_ProjectRecord = prRec;
			base.SetImageFileName(prRec.ThumbnailFilename);
		}    
		#region IListViewItemWithImage Members
		public Point GetLocation()
		{
			// Fixed 5,5 offset, not DPI-compensated, unlike the overlay size.
			return new Point(5,5);
		}

		public bool PaintAdditionalImage()
		{
			// Evaluated on every call, so a change in the project's read-only state shows up on
			// the next paint.
			return DocumentReadOnlyManager.CheckProjectIsReadOnly(m_ProjectRecord.ProjectFileName, false);
		}

		public Image GetAdditionalImage()
		{
			if (readonlyImage == null)
				readonlyImage = ResizeImage(SkinManager.GetImageById("ProjectBrowser\\ReadOnly_48.png"), DpiCompensateHelper.CompensateDpi(24), DpiCompensateHelper.CompensateDpi(24));

			return readonlyImage;
		}

		/// <summary>
		/// Draws the whole source onto a new bitmap of the given size with high-quality settings.
		/// TileFlipXY mirrors the edges during sampling, so border pixels don't blend with empty
		/// space. The caller owns the returned bitmap, and the source is left undisposed.
		/// </summary>
		public static Bitmap ResizeImage(Image image, int width, int height)
		{
			Rectangle destRect = new Rectangle(0, 0, width, height);
			Bitmap destImage = new Bitmap(width, height);

			// Copies the source DPI so the new bitmap is not treated as a different physical size.
			destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);
			Graphics g;
			using (g = Graphics.FromImage(destImage))
			{
				g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
				g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

				using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
				{
					wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
					g.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
				}
			}
			return destImage;
		}

		#endregion        
	}
}
