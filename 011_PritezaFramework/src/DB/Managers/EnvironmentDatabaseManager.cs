/*
 * Presents environment (sky) entries as a database with one fixed brand and no series.
 * GetDatabaseObjects builds one object per entry of SkyManager's sky-name dictionary and keeps
 * them together with their keys. It rebuilds only when the dictionary keys change. ChangeLanguage
 * renames the cached items from the same dictionary.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Util;

namespace Priteza.Framework.DB.Managers
{


	public class EnvironmentDatabaseManager : BaseDBManager
	{
		/// <summary>
		/// Parallel lists: m_keys records the dictionary keys in the order the items were built and
		/// is used to detect changes.
		/// </summary>
		private readonly List<IDatabaseObject> m_items = new List<IDatabaseObject>();
		private readonly List<string> m_keys = new List<string>();

		private string m_brandID = "sky";

		private string brandName => FrameworkStrings.SKY;

		#region Constructors

		public EnvironmentDatabaseManager() : base()
		{
			this.DatabaseInfo = new DatabaseInfo(DatabaseTypes.Environment, FrameworkStrings.SKY, false, false);
		}

		#endregion Constructors

		#region Methods

		protected override void ChangeLanguage()
		{
			this.DatabaseInfo.SetName(FrameworkStrings.SKY);
			Dictionary<string, string> dic = SkyManager.GetSkyNamesDictionary();

			foreach (var item in this.m_items)
			{
				// Only items whose ID appears as a key are renamed; the others keep their names.
				if (dic.ContainsKey(item.ID))
					item.SetName(dic[item.ID]);
			}
		}

		public override List<IDatabaseBrand> GetBrands()
		{
			return new List<IDatabaseBrand>
			{
				new EnvironmentDatabaseBrand(this.m_brandID, this.brandName)
			};
		}

		public override IDatabaseBrand GetBrand(string brandId)
		{
			return new EnvironmentDatabaseBrand(this.m_brandID, this.brandName);
		}

		public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
		{
			return new List<IDatabaseSeries>();
		}

		public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
		{
			return null;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
		{
			Dictionary<string, string> skys = SkyManager.GetSkyNamesDictionary();
			// SequenceEqual is order-sensitive, so the same keys in a new order also cause a
			// rebuild. The same list instance is returned each time, so earlier callers see it
			// cleared and refilled.
			if (skys.Keys.SequenceEqual(this.m_keys))
				return this.m_items;

			this.m_items.Clear();
			this.m_keys.Clear();

			string defaultPreviewPath = Get.PritezaSettings.PritezaDataPath + "3dengine\\DefaultPreview\\";

			foreach (KeyValuePair<string, string> item in skys)
			{
				var path = SkyManager.GetPathToEnvironmentImageFile(Get.Framework.SkyManager.GetEnvironmentFromName(item.Key, Get.Document, false), Get.Document.FolderPath);

				string image = string.Empty;
				// Without an image file, "None" and "PhysicalSky" get bundled previews, and any
				// other key gets an empty image path.
				if (string.IsNullOrEmpty(path))
				{
					switch (item.Key)
					{
						case "None":
							image = defaultPreviewPath + "No64.png";
							break;

						case "PhysicalSky":
							image = defaultPreviewPath + "Sky256.png";
							break;
					}
				}
				else
				{
					string extension = Path.GetExtension(path);
					// HDR environments share one bundled preview instead of a generated one.
					if (extension == ".hdr")
					{
						image = defaultPreviewPath + "hdr_preview.png";
					}
					else
					{
						// Preview sits beside the source, e.g. a.jpg becomes a_preview.jpg, and is
						// generated when missing.
						image = path.Replace(extension, "_preview" + extension);
						if (!File.Exists(image))
							SkyManager.GenerateEnvironmentPreview(path);
					}
				}

				this.m_items.Add(new EnvironmentDatabaseObject(item.Key, item.Value, image));
				this.m_keys.Add(item.Key);
			}

			return this.m_items;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
		{
			return new List<IDatabaseObject>();
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
		{
			return null;
		}

		#endregion Methods
	}
}
