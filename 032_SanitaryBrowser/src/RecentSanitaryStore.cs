/*
 * A static front over SanitaryRecentObjectManager for the recent sanitary and kitchen lists. It
 * adds thumbnail rendering and a database lookup that hides failures. RenderThumbnail decodes the
 * stored thumbnail, or falls back to a skin placeholder, and scales it into 50x50. It then draws
 * the image with brand, series and order number through one shared preview panel.
 */
using Priteza.Framework.Sanitary;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Util;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using System.Collections.Generic;
using System.Drawing;

namespace SanitaryBrowser
{
	internal static class RecentSanitaryStore
	{
		/// <summary>
		/// One panel is reused for every thumbnail, so renders share its state.
		/// </summary>
		private static readonly SanitaryPreviewPanel previewPanel = new SanitaryPreviewPanel();

		public static List<RecentlySelectedSanitaryObject> RecentSanitaryObjects => SanitaryRecentObjectManager.RecentlySelectedSanitaryObjects;

		public static List<RecentlySelectedSanitaryObject> RecentKitchenObjects => SanitaryRecentObjectManager.RecentlySelectedKitchenObjects;

		public static void LoadRecentList()
		{
			SanitaryRecentObjectManager.LoadRecentSanitaryList();
		}

		public static void SaveRecentList()
		{
			SanitaryRecentObjectManager.SaveRecentSanitaryObjects();
		}

		public static void AddSanitaryToRecent(ISanitary sanitary)
		{
			SanitaryRecentObjectManager.AddToRecentSanitary(sanitary);
		}

		public static void AddRecentToList(RecentlySelectedSanitaryObject sanitary)
		{
			SanitaryRecentObjectManager.AddToRecentSanitary(sanitary);
		}

		public static Image RenderThumbnail(RecentlySelectedSanitaryObject rss)
		{
			// A null result from decoding selects the skin's placeholder image instead.
			Image image = ImageUtil.DecodeVsJpeg(rss.ThumbnailFileName, true);
			if (image == null)
			{
				image = Priteza.Framework.Get.SkinManager.GetImageById("\\ImageListView\\NA_big.jpg");
			}
			image = ImageUtil.FitImageToScale(image, DpiCompensateHelper.CompensateDpi(new Size(50, 50)), Color.Transparent, true);
			return previewPanel.RenderPreview(image, rss.BrandName, rss.SeriesName, rss.OrderNumber);
		}

		/// <summary>
		/// Any exception from the database lookup yields null, so callers test for null rather than
		/// catching.
		/// </summary>
		public static ISanitary TryGetSanitaryObject(RecentlySelectedSanitaryObject rss)
		{
			ISanitary result = null;
			try
			{
				result = SanitaryDatabaseManager.Instance.GetSanitaryObject(rss);
			}
			catch
			{
			}
			return result;
		}
	}
}
