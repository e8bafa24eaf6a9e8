/*
 * Queues downloads so that the databases listed in RequiredDatabases/DatabaseList.xml under the
 * data path get installed or updated. The list is loaded into the shared static field, then
 * checked in three passes (tile, ceramics, materials) against the update manager's not-installed
 * and new updates. Matches are queued in UpdateTaskManager by brand ID. Work runs on a thread-pool
 * task, and failures go to ErrorManager.
 */
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.InternetUpdate;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.Web.Services.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Priteza.MiroTo.Tools
{
	public class RequiredDatabaseManager
	{
		private static List<RequiredDatabaseItem> RequiredDatabases;

		public static void InstallRequiredDatabases()
		{
			// Fire-and-forget: the caller returns at once and never sees the result or the errors.
			Task.Run(delegate
			{
				InstallRequiredDatabasesAsync();
			});
		}

		private static string DatabaseDataPath()
		{
			return Path.Combine(PritezaSettings.PritezaDataPath, "RequiredDatabases");
		}

		/// <summary>
		/// Runs the load and then the three passes in order. An exception stops the remaining
		/// passes and is reported rather than thrown.
		/// </summary>
		public static void InstallRequiredDatabasesAsync()
		{
			try
			{
				LoadChangesFile();
				InstallRequiredDatabaseInternal(RequiredDatabases, VersionType.Tile);
				InstallRequiredDatabaseInternal(RequiredDatabases, VersionType.Ceramics);
				InstallRequiredDatabaseInternal(RequiredDatabases, VersionType.Materials);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("RequiredDatabaseManager::InstallRequiredDatabasesInternal", ex);
			}
		}

		private static void LoadChangesFile()
		{
			RequiredDatabases = LoadRequiredDatabaseFile(Path.Combine(DatabaseDataPath(), "DatabaseList.xml"));
		}

		/// <summary>
		/// A missing file, or any read or deserialize failure, yields an empty list, so nothing
		/// gets queued. XmlSerializer expects its default list root element here.
		/// </summary>
		private static List<RequiredDatabaseItem> LoadRequiredDatabaseFile(string filePath)
		{
			if (!File.Exists(filePath))
			{
				return new List<RequiredDatabaseItem>();
			}
			try
			{
				System.Xml.Serialization.XmlSerializer xml = new System.Xml.Serialization.XmlSerializer(typeof(List<RequiredDatabaseItem>));
				using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
				{
					return (List<RequiredDatabaseItem>)xml.Deserialize(stream);
				}
			}
			catch
			{
			}
			return new List<RequiredDatabaseItem>();
		}

		/// <summary>
		/// Returns early if either update list is null. For each listed item of this type, every
		/// not-installed update with the same brand ID (ignoring case) is queued. A new update for
		/// that brand is queued only when its installed version is older than the required one.
		/// </summary>
		private static void InstallRequiredDatabaseInternal(List<RequiredDatabaseItem> requiredDatabases, VersionType versionType)
		{
			List<UpdateItemInfo> notInstalledUpdates = UpdateItemManager.GetNotInstalledUpdates(versionType);
			List<UpdateItemInfo> newUpdates = UpdateItemManager.GetNewUpdates(versionType);
			if (notInstalledUpdates == null || newUpdates == null)
			{
                return;
            }
            foreach (var item in requiredDatabases)
			{
				if (!(item.DatabaseType == versionType))
				{
					continue;
				}
				foreach (var update in notInstalledUpdates)
				{
					if (string.Equals(item.BrandID, update.BrandID, StringComparison.OrdinalIgnoreCase))
					{
						UpdateTaskManager.Instance.AddToDownloadQueue(update, false);
					}
				}
				foreach (var update2 in newUpdates)
				{
					if (!string.Equals(item.BrandID, update2.BrandID, StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}
					VersionInfo versionInfo = GetVersionInfoOfDatabase(update2, versionType);
					// Example: installed 2.1, required 2.3 queues the update. If no installed
					// version info is found, nothing is queued.
					if (versionInfo != null && versionInfo.Version < item.Version)
					{
						UpdateTaskManager.Instance.AddToDownloadQueue(update2, false);
					}
				}
			}
		}

		private static VersionInfo GetVersionInfoOfDatabase(UpdateItemInfo updateInfo, VersionType type)
		{
			switch (type)
			{
			case VersionType.Tile:
				// Tile brand IDs must parse as unsigned integers; otherwise no version is found.
				if (uint.TryParse(updateInfo.BrandID, out var result))
				{
					Brand brandByID = TileDBManager.GetBrandByID(result);
					return VersionManager.GetVersionInfoOfTileBrand(brandByID);
				}
				return null;
			case VersionType.Ceramics:
				ISanitaryDatabase sanitaryDatabase = GetSanitaryDatabase(updateInfo);
				if (sanitaryDatabase != null)
				{
					return VersionManager.GetVersionInfoOfSanitaryDatabase(sanitaryDatabase);
				}
				return null;
			case VersionType.Materials:
				MaterialBrand materialDatabase = GetMaterialDatabase(updateInfo);
				if (materialDatabase != null)
				{
					return VersionManager.GetVersionInfoOfMaterialDatabase(materialDatabase);
				}
				return null;
			default:
				return null;
			}
		}

		public static ISanitaryDatabase GetSanitaryDatabase(UpdateItemInfo updateItem)
		{
			// Only ceramics and metal fittings updates resolve; any other type gives null.
			if (updateItem.Type != VersionType.Ceramics && updateItem.Type != VersionType.MetalFittings)
			{
				return null;
			}
			if (!string.IsNullOrEmpty(updateItem.BrandID))
			{
				ISanitaryDatabase sanitaryDatabase = SanitaryDatabaseManager.Instance.GetDatabase(updateItem.BrandID);
				return sanitaryDatabase;
			}
			// Without a brand ID, falls back to matching the update name against each unique
			// database's native brand name, ignoring case and activation.
			foreach (ISanitaryDatabase allUniqueDatabase in SanitaryDatabaseManager.Instance.GetAllUniqueDatabases(checkActivation: false))
			{
				if (allUniqueDatabase.NativeBrandName.ToLowerInvariant() == updateItem.Name.ToLowerInvariant())
				{
					return allUniqueDatabase;
				}
			}
			return null;
		}

		public static MaterialBrand GetMaterialDatabase(UpdateItemInfo updateItem)
		{
			if (updateItem.Type != VersionType.Materials)
			{
				return null;
			}
			// A brand ID selects the manufacturer manager directly. Only when the ID is empty does
			// the name comparison below run.
			if (!string.IsNullOrEmpty(updateItem.BrandID))
			{
				MaterialLibraryManufacturerDBManager manufacturerDBManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(updateItem.BrandID);
				if (manufacturerDBManager != null)
				{
					return manufacturerDBManager.DBInfo;
				}
				return null;
			}
			foreach (MaterialLibraryManufacturerDBManager manufacturerDBManager2 in MaterialLibraryDBManager.Instance.GetManufacturerDBManagers())
			{
				if (manufacturerDBManager2.DBInfo.NativeName.ToLowerInvariant() == updateItem.Name.ToLowerInvariant())
				{
					return manufacturerDBManager2.DBInfo;
				}
			}
			return null;
		}
	}
}
