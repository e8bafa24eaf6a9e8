/*
 * Acts as a database manager for sanitary sets and baskets that lists no objects of its own. It
 * exposes one fixed brand and no series. A static helper picks the thumbnail file for a basket
 * selection, preferring a group that holds a basket room object and otherwise falling back to the
 * first group.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Database;
using Priteza.Framework.Document;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
	public class SanitarySetAndBasketDatabaseManager : BaseDBManager {

		private string _brandID = "Default";
		private string _groupID = "sanitarySets_and_baskets";

		public SanitarySetAndBasketDatabaseManager() {
			this.DatabaseInfo = new DatabaseInfo(DatabaseTypes.SanitarySetsAndBaskets, FrameworkStrings.SANITARY_SETS, hasSeries: false, hasBrands: true);
		}

		protected override void ChangeLanguage() {
			base.DatabaseInfo.SetName(FrameworkStrings.SANITARY_SETS);
		}

		/// <summary>
		/// The requested id is ignored; the single fixed brand is always returned.
		/// </summary>
		public override IDatabaseBrand GetBrand(string barndID) {
			return new SanitarySetAndBasketDatabaseBrand(_groupID, _brandID);
		}

		public override List<IDatabaseBrand> GetBrands() {
			List<IDatabaseBrand> brands = [];
			var brand = new SanitarySetAndBasketDatabaseBrand(_groupID, _brandID);
			brands.Add(brand);

			return brands;
		}

		public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand) {
			List<IDatabaseSeries> list = [];
			return list;
		}

		public override IDatabaseSeries? GetSeries(IDatabaseBrand dbBrand, string seriesID) {
			return null;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand) {
			List<IDatabaseObject> objects = [];
			return objects;
		}

		/// <summary>
		/// If no group contains a basket, the first group is used, so Groups must then hold at
		/// least one entry.
		/// </summary>
		public static string? GetBasketImage(SelectionBasketItems item) {
			var group = GetContainingGroupSafe(item);
			group ??= item.Groups[0];
			return SelectionBasketManager.Instance.GetThumbnailFileName(item, group);
		}

		/// <summary>
		/// Returns the first group whose group object has a RoomObject child with a sanitary object
		/// of the Baskets subcategory, or null if there is none.
		/// </summary>
		private static GroupBasketItem? GetContainingGroupSafe(SelectionBasketItems items) {
			foreach (var group in items.Groups) {
				var groupObject = SelectionBasketManager.Instance.GetGroupObject(items, group);
				// Groups without a group object or without children are skipped.
				if (groupObject == null || groupObject.Children.Count == 0) continue;

				foreach (var child in groupObject.Children) {
					if (child is not RoomObject ro) continue;
					// The null-conditional chain makes a child without a sanitary object, type or
					// subcategory count as "not a basket".
					if (ro.SanitaryObject?.GetObjectType()?.SubCategory?.Type == Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Baskets) return group;
				}
			}

			return null;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries) {
			return new List<IDatabaseObject>();
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters) {
			return new List<IDatabaseObject>();
		}
	}
}
