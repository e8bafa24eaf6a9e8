/*
 * Lazily created singleton that gathers update packages on first access. It collects not-installed
 * and new algorithm-setting-option and algo-DLL updates. Callers mark entries by brand and type,
 * StartDownload queues the marked entries with UpdateTaskManager, and ClearDownloadList resets the
 * marks. InvokeDownloadListChanged raises a static event with the count of marked entries that are
 * not already in progress or finished.
 */
using System.Collections.Generic;
using Priteza.CommonInternet.TransferData;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.QrBasket
{
	public class UpdateQrTileDbManager
	{
		public delegate void DownloadListChangedHandler(int countDb);
		public static event DownloadListChangedHandler DownloadListChanged;

		private readonly List<UpdateItemInfo> updateItems;
		private readonly List<UpdateItemInfo> downloadUpdateItems = new List<UpdateItemInfo>();

		private static UpdateQrTileDbManager instance;

		private UpdateQrTileDbManager()
		{
			// If this first query returns null, the list stays null and the other three queries
			// are skipped.
			updateItems = UpdateItemManager.GetNotInstalledUpdates(VersionType.AlgorhithmSettingOptions);
			if (updateItems == null)
				return;

			updateItems.AddRange(UpdateItemManager.GetNewUpdates(VersionType.AlgorhithmSettingOptions));
			updateItems.AddRange(UpdateItemManager.GetNotInstalledUpdates(VersionType.VeryfiAlgoDll));
			updateItems.AddRange(UpdateItemManager.GetNewUpdates(VersionType.VeryfiAlgoDll));
		}

		/// <summary>
		/// Created on first access, and the update lists are gathered only then, so later changes
		/// are not picked up.
		/// </summary>
		public static UpdateQrTileDbManager Instance => instance ?? (instance = new UpdateQrTileDbManager());

		public bool TryAddDbToDownloadList(string brandId, VersionType versionType)
		{
			// With no gathered updates, nothing can be marked.
			if (updateItems == null)
				return false;

			foreach (var updateItem in updateItems)
			{
				// Case-insensitive brand match combined with an exact type match; only the first
				// match is considered.
				if (!string.Equals(updateItem.BrandID, brandId, System.StringComparison.CurrentCultureIgnoreCase) || updateItem.Type != versionType)
					continue;

				// Marking an entry twice adds no duplicate, and the method still returns true.
				if (!downloadUpdateItems.Contains(updateItem))
					downloadUpdateItems.Add(updateItem);
				return true;
			}

			return false;
		}

		public void InvokeDownloadListChanged()
		{
			int downloadCount = 0;
			foreach (var downloadUpdateItem in downloadUpdateItems)
			{
				// Example: with three marked entries where one is Downloading and one is
				// Completed, the event receives 1.
				WPFControls.UpdatesManager.UpdateInfoListItem.UpdateStatusTypes status = UpdateTaskManager.Instance.GetTaskStatus(downloadUpdateItem);
				switch (status)
				{
					case WPFControls.UpdatesManager.UpdateInfoListItem.UpdateStatusTypes.Downloading:
					case WPFControls.UpdatesManager.UpdateInfoListItem.UpdateStatusTypes.Paused:
					case WPFControls.UpdatesManager.UpdateInfoListItem.UpdateStatusTypes.Completed:
					case WPFControls.UpdatesManager.UpdateInfoListItem.UpdateStatusTypes.Restart:
					case WPFControls.UpdatesManager.UpdateInfoListItem.UpdateStatusTypes.CloudRestart:
						continue;
				}

				downloadCount ++;
			}

			DownloadListChanged?.Invoke(downloadCount);
		}

		public void ClearDownloadList()
		{
			downloadUpdateItems.Clear();
		}

		/// <summary>
		/// Queuing does not clear the marks, so ClearDownloadList must be called separately.
		/// </summary>
		public void StartDownload()
		{
			foreach (var downloadItem in downloadUpdateItems)
				UpdateTaskManager.Instance.AddToDownloadQueue(downloadItem, false);
		}
	}
}
