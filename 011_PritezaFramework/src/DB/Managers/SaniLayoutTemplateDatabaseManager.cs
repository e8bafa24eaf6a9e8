/*
 * Lists saved sanitary layout template files and keeps only those whose size fits the current
 * room. The template list and each template's bounds live in static lists that all instances
 * share. They are loaded on the first listing and then kept in step by rename, remove and create.
 * ClearItems drops both lists so the next listing reloads them. A template whose bounds cannot be
 * read is left out of the bounds list, so its positions can differ from those in _items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Database;
using Priteza.Framework.XmlSerializers.SanitaryLayout;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
	public class SaniLayoutTemplateDatabaseManager : TemplateDatabaseManager {
		/// <summary>
		/// Shared by every instance; null means not loaded yet, which makes GetDatabaseObjects scan
		/// the folder.
		/// </summary>
		private static List<(string path, Image preview)>? _items;
		/// <summary>
		/// Holds only templates whose bounds were read; this list, not _items, decides what gets
		/// listed.
		/// </summary>
		private static List<(string path, Image preview, Rectangle2D bounds)>? _boundsCache;

		private string _groupID = "SaniLayoutTemplatesGroupID";
		private string _brandID = "Default";

		public SaniLayoutTemplateDatabaseManager() {
			this.DatabaseInfo = new DatabaseInfo(DatabaseTypes.SanitaryLayoutTemplates, FrameworkStrings.SANITARY_LAYOUT_TEMPLATES, hasSeries: false, hasBrands: false);
		}

		protected override void ChangeLanguage() {
			base.DatabaseInfo.SetName(FrameworkStrings.SANITARY_LAYOUT_TEMPLATES);
		}

		public override List<IDatabaseBrand> GetBrands() {
			return new List<IDatabaseBrand> {
				new SaniLayoutTemplatesDatabaseBrand(_groupID, _brandID)
			};
		}

		protected override string Extension {
			get { return ".bin"; }
		}

		public override IDatabaseBrand GetBrand(string brandId) {
			return new SaniLayoutTemplatesDatabaseBrand(_groupID, _brandID);
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand) {
			List<IDatabaseObject> objects = [];

			if (_items == null) {
				_items = GetItems(_items, true);

				_boundsCache = [];
				foreach (var (path, preview) in _items) {
					// If reading the bounds fails, the template is silently dropped and never
					// listed until the cache is cleared.
					try {
						var bounds = SanitaryLayoutXmlSerializer.Instance.ReadBounds(path);
						_boundsCache.Add((path, preview, bounds));
					}
					catch { /* ignored */ }
				}
			}

			if (_items != null && _boundsCache != null) {
				var room = Get.CurRoom;
				// A room needs at least one wall face, or the size filter is skipped.
				var hasRoom = room is { WallFaces.Count: > 0 };
				Rectangle2D? bounds = null;
				if (hasRoom) {
					// The room's bounding box starts from the first face's StartPoint and
					// EndPoint and grows with every later face's start and end points.
					bounds = new Rectangle2D(room!.WallFaces[0].StartPoint, 
					room.WallFaces[0].EndPoint);
					for (var i = 1; i < room.WallFaces.Count; i++) {
						bounds.Add(room.WallFaces[i].StartPoint);
						bounds.Add(room.WallFaces[i].EndPoint);
					}
				}

				// A template may be up to sizeTolerance smaller or growthAllowance larger than the
				// room in each dimension, comparing short side to short side and long side to long
				// side so rotation does not matter. Example: for a 3000x4000 room, a 1800x3500
				// template is rejected (3000-1800=1200>1000), a 3100x4100 template is kept
				// (3150>=3100, 4150>=4100), and a 3200x4000 template is rejected (3150<3200).
				const double sizeTolerance = 1000.0; 
				const double growthAllowance = 150.0; 

				foreach (var entry in _boundsCache) {
					// Without a room, every cached template is listed.
					if (bounds != null) {

						var roomMin = Math.Min(bounds.Width, bounds.Height);
						var roomMax = Math.Max(bounds.Width, bounds.Height);
						var templateMin = Math.Min(entry.bounds.Width, entry.bounds.Height);
						var templateMax = Math.Max(entry.bounds.Width, entry.bounds.Height);
						
						if ((roomMin - templateMin) > sizeTolerance || 
							(roomMax - templateMax) > sizeTolerance ||
							(roomMin + growthAllowance) < templateMin || 
							(roomMax + growthAllowance) < templateMax) {
							continue;
						}
					}

					objects.Add(new SaniLayoutTemplatesDatabaseObject(entry.path, entry.preview));
				}
			}

			return objects;
		}

		protected override string GetRootPath() {
			return Priteza.Framework.Get.PritezaSettings.SanitaryLayoutTemplatesPath;
		}

		/// <summary>
		/// Releases the loaded items and nulls both lists, so the next GetDatabaseObjects call
		/// reads the folder again.
		/// </summary>
		public static void ClearItems() {
			Dispose(_items);
			_boundsCache = null;
			_items = null;
		}

		public bool RenameDatabaseObject(SaniLayoutTemplatesDatabaseObject templateObject, string newName) {
			var oldPath = templateObject.TemplatePath;
			// The old path is kept first because the matching cache entry is then rebuilt from the
			// object's TemplatePath and Preview, keeping the bounds already read.
			var res = RenameDatabaseObject(templateObject, _items, newName, false);

			if (!res || _boundsCache == null) return res;

			// Only the first match is replaced, at the same position.
			for (var i = _boundsCache.Count - 1; i >= 0; i--) {
				if (_boundsCache[i].path != oldPath) continue;
				var b = _boundsCache[i].bounds;
				_boundsCache.RemoveAt(i);
				_boundsCache.Insert(i, (templateObject.TemplatePath, templateObject.Preview, b));
				break;
			}

			return res;
		}

		public void RemoveTemplate(string path) {
			// Callers may pass the .xml path, but the stored files use this manager's .bin
			// extension.
			path = path.Replace(".xml", ".bin");
			var index = RemoveTemplate(_items, path);
			// The matching _boundsCache entry is found by path, since its indices can drift from _items.
			if (index != -1 && _boundsCache is { Count: > 0 }) _boundsCache.RemoveAll(e => e.path == path);
		}

		public override TemplatesDatabaseObject CreateNewDatabaseObject(string path, Image preview) {
			if (string.IsNullOrEmpty(path)) throw new ArgumentException();

			var templatesDatabaseObject = new SaniLayoutTemplatesDatabaseObject(path, preview);
			// When nothing is loaded yet, the lists stay unloaded, so the next listing scans the
			// folder with the saved templates and the new file.
			if (_items == null) return templatesDatabaseObject;
			// The bounds entry is inserted at the index that GetOrInsertItem returned for _items.
			var num = GetOrInsertItem(_items, path, preview);
			var bounds = SanitaryLayoutXmlSerializer.Instance.ReadBounds(path);
			_boundsCache!.Insert(num, (path, preview, bounds));

			return templatesDatabaseObject;
		}

	}
}
