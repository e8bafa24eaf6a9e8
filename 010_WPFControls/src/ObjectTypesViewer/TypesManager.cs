/*
 * Groups sanitary objects by the subcategory each one reports, once, at construction, and exposes
 * the subcategories in display order. Lookups go through the dictionary built then, so objects
 * added to the source later are not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;

namespace WPFControls.ObjectTypesViewer {
	internal sealed class TypesManager {
		/// <summary>
		/// A null source throws; an empty one gives no groups and an empty subcategory list.
		/// </summary>
		public TypesManager(IEnumerable<ISanitary> saniObjects) {
			if (saniObjects == null) {
				throw new ArgumentNullException("saniObjects");
			}
			this.SortObjectsByType(saniObjects);
		}

		#region Properties
		private Dictionary<SanitarySubCategoryTypes, SanitaryCollection> SortedObjects {
			get;
			set;
		}

		public List<SanitarySubCategoryTypes> SortedSubcategories {
			get;
			private set;
		}
		#endregion Properties
		/// <summary>
		/// Gets sanitary for subcategory
		/// </summary>
		public SanitaryCollection GetSanitaryForType(SanitarySubCategoryTypes subcategory) {
			if (this.SortedObjects.ContainsKey(subcategory)) {
				return this.SortedObjects[subcategory];
			}
			// An unknown subcategory gets a new empty collection on each call; it is not stored in
			// the dictionary.
			return new SanitaryCollection();
		}

		private void SortObjectsByType(IEnumerable<ISanitary> objects) {
			this.SortedObjects = new Dictionary<SanitarySubCategoryTypes, SanitaryCollection>();
			foreach (ISanitary sanitary in objects) {
				SanitarySubCategoryTypes subcategory = sanitary.GetObjectSubcategory();
				// Objects keep their source order within each group.
				if (this.SortedObjects.ContainsKey(subcategory)) {
					this.SortedObjects[subcategory].Add(sanitary);
				}
				else {
					this.SortedObjects.Add(subcategory, new SanitaryCollection { sanitary });
				}
			}
			this.SortedSubcategories = this.GetSortedSubcategories();
		}

		/// <summary>
		/// Each listed subcategory that is present is moved to the front in turn, so the last one
		/// moved ends up first. With all six present, the order is Kuchynske_armatury, Radiatory,
		/// ZahradniArmatury, Umyvadla, WC, Armatura, followed by the other keys in the dictionary's
		/// enumeration order.
		/// </summary>
		private List<SanitarySubCategoryTypes> GetSortedSubcategories() {
			List<SanitarySubCategoryTypes> sortedSubcategories = this.SortedObjects.Keys.ToList();
			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.Armatura)) {
				sortedSubcategories.Remove(SanitarySubCategoryTypes.Armatura);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.Armatura);
			}
			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.WC)) {
				sortedSubcategories.Remove(SanitarySubCategoryTypes.WC);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.WC);
			}
			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.Umyvadla)) {
				sortedSubcategories.Remove(SanitarySubCategoryTypes.Umyvadla);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.Umyvadla);
			}
			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.ZahradniArmatury)) {
				sortedSubcategories.Remove(SanitarySubCategoryTypes.ZahradniArmatury);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.ZahradniArmatury);
			}
			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.Radiatory)) {
				sortedSubcategories.Remove(SanitarySubCategoryTypes.Radiatory);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.Radiatory);
			}
			if (sortedSubcategories.Contains(SanitarySubCategoryTypes.Kuchynske_armatury)) {
				sortedSubcategories.Remove(SanitarySubCategoryTypes.Kuchynske_armatury);
				sortedSubcategories.Insert(0, SanitarySubCategoryTypes.Kuchynske_armatury);
			}
			return sortedSubcategories;
		}
	}
}
