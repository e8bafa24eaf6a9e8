/*
 * Exposes texture images on disk as a brand–series–object database. Every subfolder of the
 * textures path is a brand and every subfolder of a brand is a series. The objects are the .jpg
 * files in a folder plus those one level below it. Every lookup reads the disk again; nothing is
 * cached.
 */
#region namespaces

using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Settings;

#endregion

namespace Priteza.Framework.DB.Managers
{
	public class TexturesDatabaseManager : BaseDBManager
	{
		public TexturesDatabaseManager()
		{
			DatabaseInfo = new DatabaseInfo(DatabaseTypes.Materials, FrameworkStrings.TEXTURES);
		}

		protected override void ChangeLanguage()
		{
			DatabaseInfo.SetName(FrameworkStrings.TEXTURES);
		}

		public override List<IDatabaseBrand> GetBrands()
		{
			var list = new List<IDatabaseBrand>();
			var brandNames = new List<string>(Directory.GetDirectories(Get.PritezaSettings.TexturesPath));

			// BFL: alpabetical order
			brandNames.Sort();
			foreach (var name in brandNames)
			{
				var brandName = Path.GetFileName(name);
				var brand = new TextureDatabaseBrand(name, brandName);
				list.Add(brand);
			}

			return list;
		}

		/// <summary>
		/// Compares IDs without regard to case by upper-casing both, and rescans the brand folders
		/// on each call.
		/// </summary>
		public override IDatabaseBrand GetBrand(string barndID)
		{
			foreach (var brand in GetBrands())
				if (brand.ID.ToUpper() == barndID.ToUpper())
					return brand;

			return null;
		}

		public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
		{
			var list = new List<IDatabaseSeries>();
			// Expects a TextureDatabaseBrand; any other brand type makes the cast null and the
			// property access throws.
			var seriesNames = new List<string>(Directory.GetDirectories((dbBrand as TextureDatabaseBrand).PathToFolder));

			// BFL: alpabetical order
			seriesNames.Sort();
			foreach (var name in seriesNames)
			{
				var seriesName = Path.GetFileName(name);
				var series = new TextureDatabaseSeries(name, seriesName);
				list.Add(series);
			}

			return list;
		}

		public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
		{
			foreach (var serie in GetSeries(dbBrand))
				if (serie.ID.ToUpper() == seriesID.ToUpper())
					return serie;

			return null;
		}

		/// <summary>
		/// Lists only the .jpg files directly in the brand folder, leaving out those in its series
		/// subfolders.
		/// </summary>
		public List<IDatabaseObject> GetDatabaseRootObjects(IDatabaseBrand databaseBrand)
		{
			return GetDatabaseObjects(((databaseBrand as TextureDatabaseBrand).PathToFolder), false);
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
		{
			return GetDatabaseObjects(((databaseBrand as TextureDatabaseBrand).PathToFolder));
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
		{
			return GetDatabaseObjects(((databaseSeries as TextureDatabaseSeries).PathToFolder));
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
		{
			return null;
		}

		/// <summary>
		/// Folder names are sorted but files keep the order Directory.GetFiles returns; subfolders
		/// are read one level deep only, so the brand-level listing covers every series without
		/// going deeper.
		/// </summary>
		private static List<IDatabaseObject> GetDatabaseObjects(string pathToObjects, bool includeSubfolders = true)
		{
			var dbObjects = new List<IDatabaseObject>();
			var objectNames = new List<string>(Directory.GetFiles(pathToObjects, "*.jpg"));
			// BFL: add subfolders' textures 
			if (includeSubfolders)
				foreach (var directory in Directory.GetDirectories(pathToObjects))
				{
					var individualPaths = Directory.GetFiles(directory, "*.jpg");
					objectNames.AddRange(individualPaths);
				}

			foreach (var path in objectNames)
			{
				var name = Path.GetFileNameWithoutExtension(path);
				var image = path.Replace(".jpg", ".jpg");
				var obj = new TextureDatabaseObject(path, name, image);
				dbObjects.Add(obj);
			}

			return dbObjects;
		}
	}
}
