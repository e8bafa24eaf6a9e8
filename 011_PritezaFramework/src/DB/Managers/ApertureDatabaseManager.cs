/*
 * Exposes doors and windows to the database browser as brands, series and objects, drawn from
 * three sources: subfolders of the all-users apertures directory, predefined door and window types
 * fetched once through named operations, and the recent-apertures list. Brands are the top-level
 * folders plus a synthetic recent brand placed first, and series are their subfolders. Listing
 * objects turns .aperture files into custom objects and asks a separate operation for constructive
 * apertures. Each object gets a jpg, png or jpeg thumbnail found beside its file, and known folder
 * names are mapped to localized display strings.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Document.Recent;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.Settings;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Priteza.Framework.DB.Managers
{
	public class ApertureDatabaseManager : BaseDBManager
	{
		private const string DOORS = "Doors";
		private const string WINDOWS = "Windows";
		/// <summary>
		/// RECENT acts as both the ID and the name of the synthetic brand, and GetBrand and
		/// GetDatabaseObjects compare against it exactly, with case mattering.
		/// </summary>
		private static string RECENT = "id_recent";

		/// <summary>
		/// Each tuple holds the type, the display name and the image path, in that order, as
		/// CreateDBObject reads them; the field stays null until a fetch succeeds.
		/// </summary>
		private List<Tuple<ApertureTypes, string, string>> _doorTypes = null;
		private List<Tuple<ApertureTypes, string, string>> _windowTypes = null;
		private static Dictionary<string, List<IDatabaseObject>> _folderApertures = new Dictionary<string, List<IDatabaseObject>>();

		/// <summary>
		/// Only recent records are checked against this list, and List.Contains compares
		/// case-sensitively, so a ".CAP" path would be skipped.
		/// </summary>
		private List<string> _supportedExtensions = new List<string>() { ".aperture", ".cap" };

		public ApertureDatabaseManager()
		{
			DatabaseInfo = new DatabaseInfo(DatabaseTypes.Aperture, FrameworkStrings.DOORS + " / " + FrameworkStrings.WINDOWS);
		}

		protected override void ChangeLanguage()
		{
			DatabaseInfo.SetName(FrameworkStrings.DOORS + " / " + FrameworkStrings.WINDOWS);
		}
		public static string GetRecentBrandName()
		{
			return FrameworkStrings.RECENT;
		}

		#region Predefined apertures

		/// <summary>
		/// The list is fetched lazily through the operation manager; if the operation isn't
		/// registered the field stays null, the lookup repeats on the next access, and callers
		/// substitute an empty list.
		/// </summary>
		List<Tuple<ApertureTypes, string, string>> _DoorTypes
		{
			get
			{
				if (_doorTypes is null)
				{
					var operation = "void LevelEditor::GetPredefinedDoorTypes()";
					if (Get.OperationManager.Exist(operation))
					{
						_doorTypes = (List<Tuple<ApertureTypes, string, string>>)Get.OperationManager.Execute(operation);
					}
				}

				return _doorTypes;
			}
		}

		List<Tuple<ApertureTypes, string, string>> _WindowTypes
		{
			get
			{
				if (_windowTypes is null)
				{
					var operation = "void LevelEditor::GetPredefinedWindowTypes()";
					if (Get.OperationManager.Exist(operation))
					{
						_windowTypes = (List<Tuple<ApertureTypes, string, string>>)Get.OperationManager.Execute(operation);
					}
				}

				return _windowTypes;
			}
		}

		/// <summary>
		/// Door types are searched before window types, so a type present in both returns the door
		/// tuple; null means the type is in neither list.
		/// </summary>
		Tuple<ApertureTypes, string, string> FindTypeInAllPrefedinedTypes(ApertureTypes type)
		{
			foreach (var item in _DoorTypes ?? new List<Tuple<ApertureTypes, string, string>>())
			{
				if (item.Item1 == type)
				{
					return item;
				}
			}

			foreach (var item in _WindowTypes ?? new List<Tuple<ApertureTypes, string, string>>())
			{
				if (item.Item1 == type)
				{
					return item;
				}
			}

			return null;
		}

		#endregion

		public override List<IDatabaseBrand> GetBrands()
		{
			var result = new List<IDatabaseBrand>();
			List<string> paths = new(Directory.GetDirectories(AllUsersDataPaths.AperturesDirectoryPath));
			// Folders are sorted with the default string comparer so brands list alphabetically,
			// and each folder's name is mapped to a display name.
			paths.Sort();
			foreach (var path in paths)
			{
				string brandName = Path.GetFileName(path);
				var brand = new ApertureDatabaseBrand(path, brandName, GetRecentBrandName(brandName));
				result.Add(brand);
			}
			// The recent brand is inserted after sorting so it always comes first, whatever the
			// folder names are.
			result.Insert(0, new ApertureDatabaseBrand(RECENT, RECENT, GetRecentBrandName()));
			return result;
		}

		public override IDatabaseBrand GetBrand(string brandID)
		{
			// The recent brand has no folder and is built directly; any other ID is matched
			// case-insensitively against a fresh directory scan on each call.
			if (brandID == RECENT)
			{
				return new ApertureDatabaseBrand(brandID, brandID, GetRecentBrandName());
			}
			var brands = GetBrands();
			foreach (var brand in brands)
			{
				if (brand.ID.ToUpperInvariant() == brandID.ToUpperInvariant())
				{
					return brand;
				}
			}

			return null;
		}

		public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
		{
			var series = new List<IDatabaseSeries>();
			var brand = dbBrand as ApertureDatabaseBrand;
			// A brand whose folder doesn't exist yields an empty series list instead of an
			// exception from GetDirectories.
			if (!Directory.Exists(brand.PathToFolder))
			{
				return series;
			}
			List<string> paths = new(Directory.GetDirectories(brand.PathToFolder));
			paths.Sort();
			foreach (var path in paths)
			{
				string seriesName = Path.GetFileName(path);
				// Series names go through the same display map as brands, so a "PVC" subfolder
				// shows the plastic-windows string.
				var db = new ApertureDatabaseSeries(path, GetRecentBrandName(seriesName));
				series.Add(db);
			}
			return series;
		}

		public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
		{
			var series = GetSeries(dbBrand);
			foreach (var item in series)
			{
				if (item.ID.ToUpperInvariant() == seriesID.ToUpperInvariant())
				{
					return item;
				}
			}

			return null;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
		{
			var brand = databaseBrand as ApertureDatabaseBrand;

			var files = new List<IDatabaseObject>();
			// A recent record with no file path refers to a predefined type and is resolved by
			// that type, and it is dropped if the type is in no list; a record with a file path is
			// kept only with a supported extension. The early return means the recent brand never
			// scans a folder.
			if (databaseBrand.ID == RECENT)
			{
				foreach (var item in Get.DocumentManager.RecentApertures.GetRecords())
				{
					string fullPath = item.FilePath;

					if (string.IsNullOrEmpty(fullPath))
					{
						var builtInType = FindTypeInAllPrefedinedTypes(item.Type);
						if (builtInType != null)
						{
							files.Add(CreateDBObject(builtInType));
						}
					}
					else
					{
						string fileExtension = Path.GetExtension(fullPath);
						if (_supportedExtensions.Contains(fileExtension))
						{
							files.Add(CreateDBObject(fullPath));
						}
					}
				}

				return files;
			}

			// The Doors and Windows brands list their predefined types before any files in their
			// folder; every other brand lists only files.
			if (databaseBrand.ID.ToLowerInvariant() == DOORS.ToLowerInvariant())
			{
				foreach (var item in _DoorTypes ?? new List<Tuple<ApertureTypes, string, string>>())
				{
					files.Add(CreateDBObject(item));
				}
			}
			else if (databaseBrand.ID.ToLowerInvariant() == WINDOWS.ToLowerInvariant())
			{
				foreach (var item in _WindowTypes ?? new List<Tuple<ApertureTypes, string, string>>())
				{
					files.Add(CreateDBObject(item));
				}
			}

			files.AddRange(GetFolderApertures(brand.PathToFolder));
			return files;
		}

		/// <summary>
		/// An empty file path marks a predefined object, which matches recent records that have no
		/// FilePath.
		/// </summary>
		ApertureDatabaseObject CreateDBObject(Tuple<ApertureTypes, string, string> tuple)
		{
			return new ApertureDatabaseObject(string.Empty, tuple.Item2, tuple.Item3, tuple.Item1);
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
		{
			var series = databaseSeries as ApertureDatabaseSeries;
			return GetFolderApertures(series.PathToFolder);
		}

		/// <summary>
		/// Filter queries aren't served by this manager; the caller receives null rather than an
		/// empty list.
		/// </summary>
		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
		{
			return null;
		}

		/// <summary>
		/// Only the folder and its immediate subfolders are scanned. The result order is:
		/// constructive apertures of each subfolder, then .aperture files from the folder and
		/// subfolders, then the folder's own constructive apertures.
		/// </summary>
		private static List<IDatabaseObject> GetFolderApertures(string folder)
		{
			var result = new List<IDatabaseObject>();
			List<string> filePaths = new(Directory.GetFiles(folder, "*.aperture"));

			var subfolders = Directory.GetDirectories(folder);
			foreach (var subfolder in subfolders)
			{
				var files1 = Directory.GetFiles(subfolder, "*.aperture");
				filePaths.AddRange(files1);

				GetCapApertures(subfolder, result);
			}

			foreach (var filePath in filePaths)
			{
				result.Add(CreateDBObject(filePath));
			}

			GetCapApertures(folder, result);
			return result;
		}

		private static ApertureDatabaseObject CreateDBObject(string filePath)
		{
			string apertureName = ApertureShell.GetNameFromFile(filePath);
			string imagePath = GetThumbImagePath(filePath);

			// Every file-based aperture is typed Custom, whatever the file holds.
			return new ApertureDatabaseObject(filePath, apertureName, imagePath, ApertureTypes.Custom);
		}

		/// <summary>
		/// If the operation isn't registered nothing is added; otherwise each returned aperture
		/// keeps its own type and gets a thumbnail looked up beside OriginalFileName.
		/// </summary>
		private static void GetCapApertures(string folder, List<IDatabaseObject> result)
		{
			var operation = "void LevelEditor::GetCapApertures()";
			if (Get.OperationManager.Exist(operation))
			{
				var apertures = (List<ConstructiveAperture>)Get.OperationManager.Execute(operation, folder);

				var dbObjects = new List<IDatabaseObject>();
				foreach (var aperture in apertures)
				{
					string imagePath = GetThumbImagePath(aperture.OriginalFileName);
					var dbObject = new ApertureDatabaseObject(aperture.OriginalFileName, aperture.Name, imagePath, aperture.Type);
					dbObjects.Add(dbObject);
				}
				result.AddRange(dbObjects);
			}
		}

		/// <summary>
		/// Extensions are tried in the order jpg, png, jpeg. For example, door.aperture with both
		/// door.png and door.jpg beside it returns door.jpg. An empty string means no image was
		/// found.
		/// </summary>
		private static string GetThumbImagePath(string filePath)
		{
			string imagePath = Path.ChangeExtension(filePath, "jpg");
			if (File.Exists(imagePath))
			{
				return imagePath;
			}

			imagePath = Path.ChangeExtension(filePath, "png");
			if (File.Exists(imagePath))
			{
				return imagePath;
			}

			imagePath = Path.ChangeExtension(filePath, "jpeg");
			if (File.Exists(imagePath))
			{
				return imagePath;
			}

			return string.Empty;
		}

		/// <summary>
		/// The match is on the invariant upper-case name, so "Sliding" maps to SLIDING_DOORS;
		/// unknown names such as a manufacturer folder come back unchanged.
		/// </summary>
		static string GetRecentBrandName(string brandName)
		{
			switch (brandName.ToUpper(CultureInfo.InvariantCulture))
			{
				case "DOORS":
					{
						return FrameworkStrings.DOORS;
					}
				case "WINDOWS":
					{
						return FrameworkStrings.WINDOWS;
					}
				case "CUSTOM":
					{
						return FrameworkStrings.CUSTOM;
					}
				case "SLIDING":
					{
						return FrameworkStrings.SLIDING_DOORS;
					}
				case "PVC":
					{
						return FrameworkStrings.PLASTIC_WINDOWS;
					}
				case "WOODEN":
					{
						return FrameworkStrings.WOODEN_WINDOWS;
					}
				default:
					{
						return brandName;
					}
			}
		}
	}
}
