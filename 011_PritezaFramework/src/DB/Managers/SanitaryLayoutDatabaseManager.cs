/*
 * Supplies layout choices for the current room. It can first add a "Current layout" entry with a
 * thumbnail of the room. It then adds either Count numbered placeholders without thumbnails or one
 * thumbnailed entry per parameter set the layout manager offers. It has one fixed brand and no
 * series, and series and filter queries return empty lists.
 */
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
	public class SanitaryLayoutDatabaseManager : BaseDBManager {
		/// <summary>
		/// Number of placeholder entries shown when real layouts are not available.
		/// </summary>
		private const int Count = 20;
		private string _groupID = "sanitary_layout";
		private string _brandID = "Default";
		/// <summary>
		/// Thumbnails are limited to 256x256, scaled for the screen DPI.
		/// </summary>
		private Size _thumbMaxSize = Util.DpiCompensateHelper.CompensateDpi(new Size(256, 256));

		/// <summary>
		/// When true, placeholders are listed even if the layout manager needs no full update.
		/// </summary>
		public static bool FillEmptyItems { get; set; } = false;

		public static bool AddCurrentLayout { get; set; } = true;

		public SanitaryLayoutDatabaseManager() {
			this.DatabaseInfo = new DatabaseInfo(DatabaseTypes.SanitaryLayout, FrameworkStrings.SANITARY_LAYOUT, hasSeries: false, hasBrands: false);
		}

		protected override void ChangeLanguage() {
			base.DatabaseInfo.SetName(FrameworkStrings.SANITARY_LAYOUT);
		}

		public override List<IDatabaseBrand> GetBrands() {
			return new List<IDatabaseBrand> {
				new SanitaryLayoutDatabaseBrand(_groupID, _brandID)
			};
		}

		public override IDatabaseBrand GetBrand(string barndID) {
			return new SanitaryLayoutDatabaseBrand(_groupID, _brandID);
		}

		public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand) {
			return new List<IDatabaseSeries>();
		}

		public override IDatabaseSeries? GetSeries(IDatabaseBrand dbBrand, string seriesID) {
			return null;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand) {
			// Without a current room there is nothing to list.
			if (Get.CurRoom == null) return [];

			List<IDatabaseObject> objects = [];

			// The current-layout entry is added only for the UltimateLayoutDatabaseBrand, only
			// when the room has objects, and only if AddCurrentLayout allows it; it carries no
			// layout parameters and is flagged true.
			if (databaseBrand is UltimateLayoutDatabaseBrand && Get.CurRoom.RoomObjects.Count > 0 && AddCurrentLayout) {
				var temp = Priteza.Framework.Document.SaniFastThumbManager.GenerateRoomThumbnail(Get.CurRoom, _thumbMaxSize);
				var currentLayout = new SanitaryLayoutDatabaseObject("Current layout", temp, null, true);
				objects.Add(currentLayout);
			}

			// Placeholders are named "1" to "20" after the layout label and carry no thumbnail or
			// parameters.
			if (FillEmptyItems || Get.SaniSelector.LayoutManager.NeedFullUpdate) {
				for (var i = 0; i < Count; i++) {
					var item = new SanitaryLayoutDatabaseObject($"{FrameworkStrings.LAYOUT} {i + 1}", null, null, false);
					objects.Add(item);
				}
			}
			else {
				var layoutPossibilities = Get.SaniSelector.LayoutManager.PossibleLayoutParameters;
				foreach (var temp in layoutPossibilities) {
					var thumb = Priteza.Framework.Document.SaniFastThumbManager.GenerateLayoutThumbnail(Get.CurRoom, temp, _thumbMaxSize);
					// The number shown is the 1-based position that IndexOf finds for the
					// parameter set.
					var item = new SanitaryLayoutDatabaseObject($"{FrameworkStrings.LAYOUT} {layoutPossibilities.IndexOf(temp) + 1}", thumb, temp, false);
					objects.Add(item);
				}
			}

			return objects;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries) {
		 	return new List<IDatabaseObject>();
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters) {
			return new List<IDatabaseObject>();
		}
	}
}
