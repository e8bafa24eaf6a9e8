using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
	/// <summary>
	/// Static shared state for material template lists. Templates maps an .aal file name to list
	/// names, and each list name to template names. A list name is matched against
	/// IDrametroDB.HerstellerName. Edits change Templates at once; database edits are queued until
	/// SaveChanges.
	/// </summary>
	public class MaterialTemplateManager
	{
		private static bool hasChanges = false;

		private static readonly List<string> removedManufacturers = new List<string>();

		/// <summary>
		/// Pending object changes are kept for one object only. Starting a set for another object
		/// discards the pending set of the same kind for the previous object.
		/// </summary>
		private static KeyValuePair<DrametroObject, Dictionary<string, string>> objectTemplatesToInsert = default(KeyValuePair<DrametroObject, Dictionary<string, string>>);

		private static KeyValuePair<DrametroObject, List<string>> objectTemplatesToRemove = default(KeyValuePair<DrametroObject, List<string>>);

		private static Dictionary<IDrametroDB, List<string>> templatesToRemove = new Dictionary<IDrametroDB, List<string>>();

		private static Dictionary<IDrametroDB, Dictionary<string, string>> templatesToInsert = new Dictionary<IDrametroDB, Dictionary<string, string>>();

		private static List<IDrametroDB> changedDatabases = new List<IDrametroDB>();

		private static Dictionary<string, Dictionary<string, List<string>>> templates;

		public static void ApplyAutoApplyLists(DrametroDatabase adb)
		{
			ApplyAutoApplyListsToDb(adb.DrametroDb);
		}

		/// <summary>
		/// Преобразует данные в последнюю версию и считывает шаблоны материалов.
		/// </summary>
		public static void ApplyAutoApplyListsToDb(IDrametroDB db)
		{
			// Runs before any template is inserted below.
			db.ConvertExtendedInfoDBToLatestVersion();
			string path = System.IO.Path.Combine(Get.PritezaSettings.PathToMaterialFolder, "AutoApplyLists");
			if (Directory.Exists(path))
			{
				// Any error silently skips the remaining files. ReadMaterialTemplates still runs,
				// also when the folder is missing.
				try
				{
					string[] files = Directory.GetFiles(path, "*.aal");
					foreach (string drametroExtendedMaterial in files)
					{
						string drametroDatabaseName = System.IO.Path.GetFileNameWithoutExtension(drametroExtendedMaterial);
						ApplyAutoApplyList(db, drametroDatabaseName);
					}
				}
				catch
				{
				}
			}
			db.ReadMaterialTemplates();
		}

		private static void ApplyAutoApplyList(IDrametroDB drametroDB, string databaseName)
		{
			// The file name is the outer key and the database's producer name the inner one. Each
			// template is inserted with the file name as second argument.
			foreach (string materialName in GetTemplateNames(databaseName, drametroDB.HerstellerName))
			{
				drametroDB.InsertMaterialTemplate(materialName, databaseName);
			}
		}

		/// <summary>
		/// Заново считывает списки шаблонов материалов из файлов.
		/// </summary>
		public static void ReloadTemplates()
		{
			// Unsaved edits in Templates are dropped.
			templates = ReadTemplates();
			hasChanges = false;
		}

		/// <summary>
		/// Возвращает списки шаблонов материалов, считанные из файлов.
		/// </summary>
		public static Dictionary<string, Dictionary<string, List<string>>> Templates
		{
			get
			{
				return templates ?? (templates = ReadTemplates());
			}
		}

		/// <summary>
		/// Возвращает список названий материалов для указанной базы данных.
		/// </summary>
		/// <param name="drametroDatabaseName">Название базы данных</param>
		public static List<string> GetTemplateLists(string drametroDatabaseName)
		{
			if (Templates.ContainsKey(drametroDatabaseName))
			{
				return Templates[drametroDatabaseName].Keys.ToList();
			}
			return new List<string>();
		}

		/// <summary>
		/// Возвращает список имен баз данных, для которых заданы списки шаблонов материалов.
		/// </summary>
		public static List<string> GetManufacturers()
		{
			return Templates.Keys.ToList();
		}

		private static Dictionary<string, Dictionary<string, List<string>>> ReadTemplates()
		{
			Dictionary<string, Dictionary<string, List<string>>> templatesByManufacturer = new Dictionary<string, Dictionary<string, List<string>>>();
			string folder = System.IO.Path.Combine(Get.PritezaSettings.PathToMaterialFolder, "AutoApplyLists");
			if (Directory.Exists(folder))
			{
				try
				{
					string[] files = Directory.GetFiles(folder, "*.aal");
					foreach (string filePath in files)
					{
						string manufacturer = System.IO.Path.GetFileNameWithoutExtension(filePath);
						Dictionary<string, List<string>> templateLists = new Dictionary<string, List<string>>();
						// The entry is added before its file is read, so a file that fails still
						// appears with the pairs read so far.
						templatesByManufacturer.Add(manufacturer, templateLists);
						byte[] encoded = File.ReadAllBytes(filePath);
						byte[] decoded = new byte[encoded.Length];
						// Swaps the high and low four bits of each byte, so 0x4A becomes 0xA4.
						// Applying it twice gives the original, so EncodeTemplates uses the same
						// step.
						for (int j = 0; j < decoded.Length; j++)
						{
							decoded[j] = (byte)((encoded[j] << 4) | (encoded[j] >> 4));
						}
						string content;
						// StreamReader defaults to UTF-8, matching the bytes EncodeTemplates
						// writes.
						using (StreamReader streamReader = new StreamReader(new MemoryStream(decoded)))
						{
							content = streamReader.ReadToEnd();
						}
						// Lines come in pairs: list name, then template name. Empty lines are
						// dropped before pairing. A list name repeated in several pairs collects
						// all their templates.
						string[] lines = content.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
						for (int l = 0; l < lines.Length; l += 2)
						{
							string listName = lines[l];
							string templateName = lines[l + 1];
							if (!templateLists.ContainsKey(listName))
							{
								templateLists.Add(listName, new List<string>());
							}
							templateLists[listName].Add(templateName);
						}
					}
				}
				catch (Exception)
				{
					// Any failure, including a last line without a partner, ends reading for all
					// remaining files. Lists already read are still returned.
					PritezaMessageBox.Show("Can not read material templates", PritezaMessageBoxTypes.Error, false, null);
				}
			}
			return templatesByManufacturer;
		}

		public static void SaveChanges(bool applyChanges = true)
		{
			// Files are written and reread first, so the database updates below see the saved
			// lists.
			if (WriteTemplates())
			{
				ReloadTemplates();
			}
			if (applyChanges)
			{
				// With applyChanges false the queues are kept for a later save.
				ApplyPendingChanges();
				ClearPendingChanges();
			}
		}

		private static void ApplyPendingChanges()
		{
			// Databases without template support get the whole auto-apply lists again. The queued
			// removals and insertions below only touch databases with support.
			foreach (IDrametroDB database in changedDatabases)
			{
				if (!database.InfoDB_SupportMaterialTemplate)
				{
					ApplyAutoApplyListsToDb(database);
				}
			}
			// Removals run before insertions.
			foreach (KeyValuePair<IDrametroDB, List<string>> removal in templatesToRemove)
			{
				if (!removal.Key.InfoDB_SupportMaterialTemplate)
				{
					continue;
				}
				foreach (string templateName in removal.Value)
				{
					removal.Key.RemoveMaterialTemplate(templateName);
				}
			}
			foreach (KeyValuePair<IDrametroDB, Dictionary<string, string>> insertion in templatesToInsert)
			{
				if (!insertion.Key.InfoDB_SupportMaterialTemplate)
				{
					continue;
				}
				foreach (KeyValuePair<string, string> template in insertion.Value)
				{
					insertion.Key.InsertMaterialTemplate(template.Key, template.Value);
				}
			}
			// Object removals run before insertions. Templates are reread once, from the inserting
			// object's database, or from the removing object's database when no insert object is
			// set.
			DrametroObject templateObject = objectTemplatesToRemove.Key;
			bool objectTemplatesChanged = false;
			if (templateObject != null)
			{
				foreach (string templateName in objectTemplatesToRemove.Value)
				{
					templateObject.DB.RemoveObjectMaterialTemplate(templateObject.ID, templateName);
					objectTemplatesChanged = true;
				}
			}
			templateObject = objectTemplatesToInsert.Key;
			if (templateObject != null)
			{
				foreach (KeyValuePair<string, string> template in objectTemplatesToInsert.Value)
				{
					templateObject.DB.InsertObjectMaterialTemplate(templateObject.ID, template.Key, template.Value);
					objectTemplatesChanged = true;
				}
			}
			if (objectTemplatesChanged)
			{
				(templateObject ?? objectTemplatesToRemove.Key).DB.ReadMaterialTemplates();
			}
		}

		private static bool WriteTemplates()
		{
			if (!hasChanges)
			{
				return false;
			}
			// Cleared before writing, so a failed write is not retried on the next save.
			hasChanges = false;
			string path = System.IO.Path.Combine(Get.PritezaSettings.PathToMaterialFolder, "AutoApplyLists");
			try
			{
				foreach (string manufacturer in removedManufacturers)
				{
					// Files of removed producers are deleted first. The list is not emptied here,
					// so later saves delete these files again if present.
					string filePath = path + "\\" + manufacturer + ".aal";
					if (File.Exists(filePath))
					{
						File.Delete(filePath);
					}
				}
				// Every file is rewritten in full, not only the changed ones.
				foreach (KeyValuePair<string, Dictionary<string, List<string>>> manufacturerTemplates in Templates)
				{
					byte[] encoded = EncodeTemplates(manufacturerTemplates.Value);
					string filePath = path + "\\" + manufacturerTemplates.Key + ".aal";
					if (File.Exists(filePath))
					{
						File.Delete(filePath);
					}
					using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
					{
						fileStream.Write(encoded, 0, encoded.Length);
					}
				}
			}
			catch (Exception ex)
			{
				PritezaMessageBox.Show("Error \n" + ex.Message, PritezaMessageBoxTypes.Error, false, null);
			}
			// True even when writing failed, so the caller reloads from whatever is on disk.
			return true;
		}

		public static void ClearPendingChanges()
		{
			changedDatabases.Clear();
			templatesToRemove.Clear();
			templatesToInsert.Clear();
			objectTemplatesToInsert = default(KeyValuePair<DrametroObject, Dictionary<string, string>>);
			objectTemplatesToRemove = default(KeyValuePair<DrametroObject, List<string>>);
		}

		private static byte[] EncodeTemplates(Dictionary<string, List<string>> drametroExtendedMaterials)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			// Writes one line pair per template. A list with no templates writes nothing and is
			// gone after the reload. A file entry with no lists still yields an empty file.
			foreach (KeyValuePair<string, List<string>> drametroExtendedMaterial in drametroExtendedMaterials)
			{
				foreach (string templateName in drametroExtendedMaterial.Value)
				{
					stringBuilder.AppendLine(drametroExtendedMaterial.Key);
					stringBuilder.AppendLine(templateName);
				}
			}
			// Encoding.UTF8.GetBytes adds no byte order mark.
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
			byte[] encoded = new byte[bytes.Length];
			for (int j = 0; j < bytes.Length; j++)
			{
				encoded[j] = (byte)((bytes[j] << 4) | (bytes[j] >> 4));
			}
			return encoded;
		}

		/// <summary>
		/// Получить MaterialNames по имени DrametroDB
		/// </summary>
		/// <param name="drametroDatabaseName">Имя DrametroDatabase</param>
		/// <param name="materialAdditionalName">MaterialAditionalName</param>
		public static List<string> GetTemplateNames(string drametroDatabaseName, string materialAdditionalName)
		{
			List<string> emptyList = new List<string>();
			if (!Templates.ContainsKey(drametroDatabaseName))
			{
				return emptyList;
			}
			if (!Templates[drametroDatabaseName].ContainsKey(materialAdditionalName))
			{
				return emptyList;
			}
			// Returns the stored list itself, so changing it changes Templates without setting
			// hasChanges. The empty list returned otherwise is a new one.
			return Templates[drametroDatabaseName][materialAdditionalName];
		}

		/// <summary>
		/// Проверяет, существует ли указанное имя базы данных в списках шаблонов.
		/// </summary>
		/// <param name="drametroDatabaseName">База данных для проверки</param>
		/// <returns>Если имя базы данных существует, то true; в противном случае - false.</returns>
		public static bool HasManufacturer(string drametroDatabaseName)
		{
			return Templates.ContainsKey(drametroDatabaseName);
		}

		/// <summary>
		/// Добавляет запись в списки шаблонов с заданным именем базы данных, если такой записи еще нет.
		/// </summary>
		/// <param name="drametroDatabaseName">Имя базы данных.</param>
		public static void AddManufacturer(string drametroDatabaseName)
		{
			if (!HasManufacturer(drametroDatabaseName))
			{
				Templates.Add(drametroDatabaseName, new Dictionary<string, List<string>>());
			}
			// Set even when the entry already exists, so the next save rewrites all files.
			hasChanges = true;
		}

		/// <summary>
		/// Проверяет наличие названия материала в заданном имени базы данных.
		/// </summary>
		/// <param name="drametroDatabaseName">Название базы данных</param>
		/// <param name="materialName">Название материала</param>
		public static bool HasTemplateList(string drametroDatabaseName, string materialName)
		{
			if (!Templates.ContainsKey(drametroDatabaseName))
			{
				return false;
			}
			return Templates[drametroDatabaseName].ContainsKey(materialName);
		}

		/// <summary>
		/// Добавление названия материала для применения списка к DrametroDatabase
		/// </summary>
		/// <param name="drametroDatabaseName">Название базы данных</param>
		/// <param name="materialName">Название материала</param>
		public static void AddTemplateList(string drametroDatabaseName, string materialName)
		{
			if (Templates.ContainsKey(drametroDatabaseName) && !Templates[drametroDatabaseName].ContainsKey(materialName))
			{
				Templates[drametroDatabaseName].Add(materialName, new List<string>());
				hasChanges = true;
			}
		}

		/// <summary>
		/// Проверяет наличие вторичного имени материала в указанной базе данных.
		/// </summary>
		/// <param name="drametroDatabaseName">База данных</param>
		/// <param name="materialName">Имя материала</param>
		/// <param name="materialAdditionalName">Дополнительное имя материала</param>
		/// <returns>Если вторичное имя материала существует в указанной базе данных, возвращается true. В противном случае возвращается false.</returns>
		public static bool HasTemplate(string drametroDatabaseName, string materialName, string materialAdditionalName)
		{
			if (!Templates.ContainsKey(drametroDatabaseName))
			{
				return false;
			}
			if (!Templates[drametroDatabaseName].ContainsKey(materialName))
			{
				return false;
			}
			return Templates[drametroDatabaseName][materialName].Contains(materialAdditionalName);
		}

		/// <summary>
		/// Добавляет дополнительное имя материала в список для заданных имен базы данных и материала.
		/// </summary>
		/// <param name="drametroDatabaseName">Имя базы данных</param>
		/// <param name="materialName">Имя материала</param>
		/// <param name="materialAdditionalName">Дополнительное имя материала</param>
		/// <param name="applyToDrametroDBs">Запись материала в argedatabase</param>
		public static void AddTemplate(string drametroDatabaseName, string materialName, string materialAdditionalName, bool applyToDrametroDBs = true)
		{
			// Does nothing unless the file entry and the list already exist.
			if (!Templates.ContainsKey(drametroDatabaseName) || !Templates[drametroDatabaseName].ContainsKey(materialName))
			{
				return;
			}
			List<string> templateNames = Templates[drametroDatabaseName][materialName];
			if (!templateNames.Contains(materialAdditionalName))
			{
				templateNames.Add(materialAdditionalName);
				hasChanges = true;
				if (applyToDrametroDBs)
				{
					// The list name is looked up as a producer name among the loaded databases.
					IDrametroDB drametroDB = FindDatabase(materialName);
					if (drametroDB != null)
					{
						if (!changedDatabases.Contains(drametroDB))
						{
							changedDatabases.Add(drametroDB);
						}
						if (drametroDB.InfoDB_SupportMaterialTemplate)
						{
							QueueTemplateInsertion(drametroDB, materialAdditionalName, drametroDatabaseName);
						}
					}
				}
			}
		}

		/// <summary>
		/// Удаляет название материала из записи базы данных Argе.
		/// </summary>
		/// <param name="drametroDatabaseName">Название базы данных Argе.</param>
		/// <param name="materialName">Название материала.</param>
		public static void RemoveTemplateList(string drametroDatabaseName, string materialName)
		{
			if (Templates.ContainsKey(drametroDatabaseName) && Templates[drametroDatabaseName].ContainsKey(materialName))
			{
				hasChanges = true;
				Templates[drametroDatabaseName].Remove(materialName);
			}
		}

		/// <summary>
		/// Удаляет указанное имя базы данных из списков шаблонов.
		/// </summary>
		/// <param name="drametroDatabaseName">DrametroDatabaseName нужно удалить</param>
		public static void RemoveManufacturer(string drametroDatabaseName)
		{
			if (Templates.ContainsKey(drametroDatabaseName))
			{
				hasChanges = true;
				removedManufacturers.Add(drametroDatabaseName);
				Templates.Remove(drametroDatabaseName);
			}
		}

		/// <summary>
		/// Удаляет указанный материал из списка материалов для данного базы данных Drametro.
		/// </summary>
		/// <param name="drametroDatabaseName">Имя базы данных Drametro</param>
		/// <param name="materialName">Имя материала</param>
		/// <param name="materialAdditionalName">Дополнительное имя материала</param>
		/// <param name="removeFromDrametroDBs">Удалит запись материала из argedatabase</param>
		public static void RemoveTemplate(string drametroDatabaseName, string materialName, string materialAdditionalName, bool removeFromDrametroDBs = true)
		{
			if (!Templates.ContainsKey(drametroDatabaseName) || !Templates[drametroDatabaseName].ContainsKey(materialName) || !Templates[drametroDatabaseName][materialName].Contains(materialAdditionalName))
			{
				return;
			}
			hasChanges = true;
			Templates[drametroDatabaseName][materialName].Remove(materialAdditionalName);
			if (removeFromDrametroDBs)
			{
				IDrametroDB drametroDB = FindDatabase(materialName);
				if (drametroDB != null)
				{
					if (!changedDatabases.Contains(drametroDB))
					{
						changedDatabases.Add(drametroDB);
					}
					if (drametroDB.InfoDB_SupportMaterialTemplate)
					{
						QueueTemplateRemoval(drametroDB, materialAdditionalName);
					}
				}
			}
		}

		/// <summary>
		/// Возвращает имя базы данных, в которой для указанного материала задано указанное дополнительное имя.
		/// </summary>
		/// <param name="materialName">Имя материала.</param>
		/// <param name="materialAdditionalName">Дополнительное имя материала.</param>
		public static string FindManufacturerOf(string materialName, string materialAdditionalName)
		{
			foreach (KeyValuePair<string, Dictionary<string, List<string>>> manufacturerTemplates in Templates)
			{
				if (manufacturerTemplates.Value.ContainsKey(materialName) && manufacturerTemplates.Value[materialName].Contains(materialAdditionalName))
				{
					return manufacturerTemplates.Key;
				}
			}
			// Empty when no file entry holds that template in that list.
			return string.Empty;
		}

		/// <summary>
		/// Задает шаблон материала для выбранного DrametroObject
		/// </summary>
		/// <param name="activeObject">Выбранный DrametroObject</param>
		/// <param name="materialName">Имя материала</param>
		/// <param name="additionalMaterialName">Дополнительное имя материала</param>
		public static void SetObjectTemplate(DrametroObject activeObject, string materialName, string additionalMaterialName)
		{
			if (!changedDatabases.Contains(activeObject.DB))
			{
				changedDatabases.Add(activeObject.DB);
			}
			// A pending removal of the same material for this object is cancelled.
			if (objectTemplatesToRemove.Key == activeObject && objectTemplatesToRemove.Value.Contains(materialName))
			{
				objectTemplatesToRemove.Value.Remove(materialName);
			}
			if (objectTemplatesToInsert.Key != activeObject)
			{
				objectTemplatesToInsert = new KeyValuePair<DrametroObject, Dictionary<string, string>>(activeObject, new Dictionary<string, string>());
			}
			if (!objectTemplatesToInsert.Value.ContainsKey(materialName))
			{
				objectTemplatesToInsert.Value.Add(materialName, additionalMaterialName);
			}
			// The latest template for a material wins.
			objectTemplatesToInsert.Value[materialName] = additionalMaterialName;
		}

		/// <summary>
		/// Отмечает шаблон материала выбранного DrametroObject для удаления
		/// </summary>
		/// <param name="activeObject">Выбранный DrametroObject</param>
		/// <param name="materialName">Имя материала</param>
		public static void MarkObjectTemplateRemoval(DrametroObject activeObject, string materialName)
		{
			if (!changedDatabases.Contains(activeObject.DB))
			{
				changedDatabases.Add(activeObject.DB);
			}
			if (objectTemplatesToInsert.Key == activeObject && objectTemplatesToInsert.Value.ContainsKey(materialName))
			{
				objectTemplatesToInsert.Value.Remove(materialName);
			}
			if (objectTemplatesToRemove.Key != activeObject)
			{
				objectTemplatesToRemove = new KeyValuePair<DrametroObject, List<string>>(activeObject, new List<string>());
			}
			if (!objectTemplatesToRemove.Value.Contains(materialName))
			{
				objectTemplatesToRemove.Value.Add(materialName);
			}
		}

		/// <summary>
		/// Удаляет дополнительное имя материала из ArgеDatabase.
		/// </summary>
		/// <param name="drametroDatabaseName">Имя базы данных Drametro.</param>
		/// <param name="materialAdditionalName">Дополнительное имя материала.</param>
		public static void RemoveTemplateFromAllLists(string drametroDatabaseName, string materialAdditionalName)
		{
			// Here drametroDatabaseName is matched against list names, not file names. The template is
			// dropped from that list in every file.
			foreach (KeyValuePair<string, Dictionary<string, List<string>>> manufacturerTemplates in Templates)
			{
				if (manufacturerTemplates.Value.ContainsKey(drametroDatabaseName) && manufacturerTemplates.Value[drametroDatabaseName].Contains(materialAdditionalName))
				{
					hasChanges = true;
					manufacturerTemplates.Value[drametroDatabaseName].Remove(materialAdditionalName);
				}
			}
			// Removal is queued even when no list held the template.
			IDrametroDB drametroDB = FindDatabase(drametroDatabaseName);
			if (drametroDB != null)
			{
				if (!changedDatabases.Contains(drametroDB))
				{
					changedDatabases.Add(drametroDB);
				}
				if (drametroDB.InfoDB_SupportMaterialTemplate)
				{
					QueueTemplateRemoval(drametroDB, materialAdditionalName);
				}
			}
		}

		private static void QueueTemplateRemoval(IDrametroDB db, string materialAdditionalName)
		{
			// A queued insertion and a removal of the same template cancel each other, so the
			// later call wins.
			if (templatesToInsert.ContainsKey(db) && templatesToInsert[db].ContainsKey(materialAdditionalName))
			{
				templatesToInsert[db].Remove(materialAdditionalName);
			}
			if (!templatesToRemove.ContainsKey(db))
			{
				templatesToRemove.Add(db, new List<string>());
			}
			if (!templatesToRemove[db].Contains(materialAdditionalName))
			{
				templatesToRemove[db].Add(materialAdditionalName);
			}
		}

		/// <summary>
		/// Maps template name to file name. A template already queued keeps its first file name.
		/// </summary>
		private static void QueueTemplateInsertion(IDrametroDB db, string materialAdditionalName, string materialName)
		{
			if (templatesToRemove.ContainsKey(db) && templatesToRemove[db].Contains(materialAdditionalName))
			{
				templatesToRemove[db].Remove(materialAdditionalName);
			}
			if (!templatesToInsert.ContainsKey(db))
			{
				templatesToInsert.Add(db, new Dictionary<string, string>());
			}
			if (!templatesToInsert[db].ContainsKey(materialAdditionalName))
			{
				templatesToInsert[db].Add(materialAdditionalName, materialName);
			}
		}

		private static IDrametroDB FindDatabase(string herstellerName)
		{
			// Returns the first database whose producer name matches by ordinal, case-sensitive
			// comparison, or null if none does.
			foreach (IDrametroDB database in DrametroDBManager.Instance)
			{
				if (database.HerstellerName == herstellerName)
				{
					return database;
				}
			}
			return null;
		}
	}
}
