/*
 * Converts an imported object's material variations and movable 3D parts into rows of a
 * manufacturer database, filters sanitary databases by brand name, and defines a dialog for
 * picking columns from a check box list. ImportContext is the state shared across calls: it caches
 * materials by id, variation groups by property and created variation items by id, so equal data
 * met again is reused instead of inserted twice. CommonConvert resolves or creates each variation
 * group first and then writes part groups and order numbers, because OrderNumberBuilder reads the
 * items that GetOrCreateVariationGroup registered in MaterialItemsById. AnimationPartExporter
 * walks the part hierarchy one level per call so each child's animation row can carry its parent's
 * id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Geom3D.Objects3d;
using WPFControls.Controls;
using Material = Priteza.Datamodel.Materials.Material;
using DrametroVariationItem = Priteza.Datamodel.Drametro.Var.MaterialVariationItem;
using SaniVariationItem = Priteza.Datamodel.Sani.MaterialVariationItem;
namespace SanitaryBrowser
{
	
	/// <summary>
	/// Static helpers that map imported materials and variation properties to database rows, using
	/// ImportContext as a cache shared by all calls of one import.
	/// </summary>
	internal class SanitaryMaterialResolver
	{
		/// <summary>
		/// Returns the cached SaniMaterial for a material that Equals one already imported;
		/// otherwise copies its textures into the brand's database folder, inserts a new material
		/// and records it in both context maps.
		/// </summary>
		public static SaniMaterial ResolveSaniMaterial(SaniManufacturerDBManager dbManager, Material material, ImportContext context)
		{
			foreach (KeyValuePair<Material, uint> entry in context.MaterialIds)
			{
				if (entry.Key.Equals(material))
				{
					uint key = context.MaterialIds[entry.Key];
					return context.MaterialsById[key];
				}
			}
			// Textures are copied before the insert so the stored material refers to the
			// database-folder copy rather than the source files.
			Material databaseMaterial = SaniObject.Builder.CopyMaterialTexturesToDatabaseFolder(dbManager.DBInfo.BrandID, material);
			SaniMaterial saniMaterial = new SaniMaterial(0u, databaseMaterial);
			dbManager.InsertMaterial(saniMaterial);
			// MaterialID is read only after InsertMaterial, and it keys both maps; the scan above
			// returns early for any material already present, so these Add calls do not meet a
			// duplicate key for it.
			context.MaterialIds.Add(material, saniMaterial.MaterialID);
			context.MaterialsById.Add(saniMaterial.MaterialID, saniMaterial);
			return saniMaterial;
		}
		/// <summary>
		/// Writes the object's material variations: each geometry group of PropertiesByName that has tagged parts
		/// gets its variation group (an equal one already imported is reused), an ObjectPartGroup of those parts
		/// in that group, and the group's order-number schemas and parts. Returns the part groups in that order.
		/// </summary>
		public static List<ObjectPartGroup> CommonConvert(SaniManufacturerDBManager dbManager, uint objectId, DrametroObject drametroObject, ImportContext context)
		{
			List<ObjectPartGroup> partGroups = new List<ObjectPartGroup>();
			List<VariationChainLink> chainLinks = new List<VariationChainLink>();
			foreach (KeyValuePair<string, VariationProperty> entry in context.PropertiesByName)
			{
				// Properties without tagged parts are skipped, so no variation group, part group
				// or order number is written for them.
				if (!context.PartsByTag.ContainsKey(entry.Key))
				{
					continue;
				}
				// The shared chainLinks list gathers the secondary-variation chains of every
				// property handled in this call.
				MaterialVariationGroup group = SanitaryMaterialResolver.GetOrCreateVariationGroup(entry.Value, drametroObject, objectId, dbManager, chainLinks, context);
				ObjectPartGroup partGroup = new ObjectPartGroup(0u, ObjectPartGroupTypes.Material, objectId);
				partGroup.Name = entry.Value.Description;
				partGroup.VariationGroupID = group.VariationGroupID;
				partGroup.ObjectParts.AddRange(context.PartsByTag[entry.Key]);
				dbManager.InsertObjectPartGroup(partGroup);
				partGroups.Add(partGroup);
				// Order-number parts are written only when at least one schema matched this
				// property; they look up the group's items in context.MaterialItemsById, which
				// GetOrCreateVariationGroup has filled by now.
				if (OrderNumberBuilder.AddOrderNumberSchemas(entry.Value, group, drametroObject, dbManager, objectId))
				{
					OrderNumberBuilder.AddOrderNumberParts(dbManager, objectId, group, entry.Value, context);
				}
			}
			return partGroups;
		}
		/// <summary>
		/// Follows Secondary while it is a MaterialVariation and returns the last property reached;
		/// once depth passes 256 the current property is returned, so a chain that loops back on
		/// itself ends instead of recursing until the stack overflows.
		/// </summary>
		private static VariationProperty FindChainEnd(VariationProperty property, int depth = 0)
		{
			if (!(property.Secondary is MaterialVariation))
			{
				return property;
			}
			if (depth > 256)
			{
				return property;
			}
			depth++;
			return SanitaryMaterialResolver.FindChainEnd(property.Secondary, depth);
		}
		/// <summary>
		/// Reuses the group of an already imported property that matches this one, else builds a
		/// new group from the property's values, inserts it, sets its default item and registers
		/// the group and its new items in the context.
		/// </summary>
		private static MaterialVariationGroup GetOrCreateVariationGroup(VariationProperty property, DrametroObject drametroObject, uint objectId, SaniManufacturerDBManager dbManager, List<VariationChainLink> chainLinks, ImportContext context)
		{
			foreach (KeyValuePair<VariationProperty, MaterialVariationGroup> entry in context.MaterialGroupsByProperty)
			{
				if (SanitaryMaterialResolver.MatchesVariationProperty(entry.Key, property))
				{
					return entry.Value;
				}
			}
			if (context.MaterialGroupsByProperty.ContainsKey(property))
			{
				return context.MaterialGroupsByProperty[property];
			}
			MaterialVariationGroup materialVariationGroup = new MaterialVariationGroup(0u, property.Description);
			// The StringID comes from the property's version, so a version of 3 gives "VAR_3".
			materialVariationGroup.StringID = "VAR_" + property.Version;
			Dictionary<SaniVariationItem, DrametroVariationItem> createdItems = new Dictionary<SaniVariationItem, DrametroVariationItem>();
			SaniVariationItem defaultItem = null;
			foreach (DictionaryEntry valueEntry in property.Values)
			{
				DrametroVariationItem drametroItem = valueEntry.Value as DrametroVariationItem;
				// Values that are not material variation items, or that have no material, are left
				// out of the group.
				if (drametroItem != null && drametroItem.Material != null)
				{
					SaniVariationItem saniItem = null;
					// An item matching one created for an earlier group reuses that database item,
					// so one variation row can belong to several groups; a result of 0 means no
					// match.
					uint existingId = SanitaryMaterialResolver.FindImportedVariationId(drametroItem, context);
					if (existingId == 0u)
					{
						Material material = drametroItem.Material.ToDatamodelMaterial(new BuildData(drametroObject));
						SaniMaterial saniMaterial = SanitaryMaterialResolver.ResolveSaniMaterial(dbManager, material, context);
						// The item's description becomes the material's name and is written back;
						// a cached material shared by several items keeps the name of the last
						// item that reached here.
						saniMaterial.Material.Name = drametroItem.Description;
						dbManager.UpdateMaterialName(saniMaterial);
						saniItem = new SaniVariationItem(0u, drametroItem.Description, saniMaterial);
						materialVariationGroup.MaterialVariations.Add(saniItem);
						// New items are kept with their source item so their ids can be registered
						// once the group has been inserted.
						createdItems.Add(saniItem, drametroItem);
					}
					else
					{
						saniItem = dbManager.GetMaterialVariationItem(existingId);
						materialVariationGroup.MaterialVariations.Add(saniItem);
					}
					// Reference comparison with the property's default value picks the database
					// item that becomes the group default.
					if (property.Values.Default == drametroItem)
					{
						defaultItem = saniItem;
					}
				}
				// Chains are collected only for properties with a description whose item has a
				// Secondary.
				if (property.Description != null && drametroItem != null && drametroItem.Secondary != null)
				{
					chainLinks.AddRange(SanitaryMaterialResolver.CollectChainLinks(drametroItem, true));
				}
			}
			// The default update needs the group's VariationGroupID, so it follows this insert.
			dbManager.InsertMaterialVariationGroup(materialVariationGroup);
			if (defaultItem != null)
			{
				materialVariationGroup.DefaultVariationID = defaultItem.VariationID;
				dbManager.UpdateDefaultVariationItemInGroup(materialVariationGroup.VariationGroupID, materialVariationGroup.DefaultVariationID);
			}
			context.MaterialGroupsByProperty.Add(property, materialVariationGroup);
			// Each new item is registered by VariationID; FindImportedVariationId and
			// AddOrderNumberParts search this map, which makes later equal items reuse these rows.
			foreach (KeyValuePair<SaniVariationItem, DrametroVariationItem> createdEntry in createdItems)
			{
				context.MaterialItemsById.Add(createdEntry.Key.VariationID, createdEntry.Value);
			}
			return materialVariationGroup;
		}
		/// <summary>
		/// One link per item that has a Secondary, following Secondary while it is an
		/// DrametroVariationItem; only the first link is marked Root. An item without a Secondary gives
		/// an empty list.
		/// </summary>
		private static List<VariationChainLink> CollectChainLinks(DrametroVariationItem item, bool root = false)
		{
			List<VariationChainLink> list = new List<VariationChainLink>();
			if (item.Secondary != null)
			{
				VariationChainLink link = new VariationChainLink(item, root);
				list.Add(link);
				DrametroVariationItem secondaryItem = item.Secondary as DrametroVariationItem;
				if (secondaryItem == null)
				{
					return list;
				}
				List<VariationChainLink> collection = SanitaryMaterialResolver.CollectChainLinks(secondaryItem, false);
				list.AddRange(collection);
			}
			return list;
		}
		/// <summary>
		/// Returns the key of the first registered item that matches item, or 0 when none does or
		/// the map is empty.
		/// </summary>
		private static uint FindImportedVariationId(VariationPropertyItem item, ImportContext context)
		{
			uint result = 0u;
			foreach (KeyValuePair<uint, DrametroVariationItem> entry in context.MaterialItemsById)
			{
				if (SanitaryMaterialResolver.MatchesPropertyItem(entry.Value, item))
				{
					result = entry.Key;
					break;
				}
			}
			return result;
		}
		private static bool MatchesPropertyItem(VariationPropertyItem first, VariationPropertyItem second)
		{
			return SanitaryMaterialResolver.MatchesVariationItem(first as DrametroVariationItem, second as DrametroVariationItem);
		}
		/// <summary>
		/// Both items must be non-null with equal descriptions and materials of equal Definition;
		/// when both descriptions are null, their hash codes must also be equal.
		/// </summary>
		public static bool MatchesVariationItem(DrametroVariationItem first, DrametroVariationItem second)
		{
			return first != null && second != null && first.Description == second.Description && first.Material != null && second.Material != null && first.Material.Definition == second.Material.Definition && (first.Description != null || first.GetHashCode() == second.GetHashCode());
		}
		/// <summary>
		/// Properties match when description, value count and version are equal and every value of
		/// first finds a value in second with the same description and material Definition.
		/// </summary>
		private static bool MatchesVariationProperty(VariationProperty first, VariationProperty second)
		{
			if (first.Description != second.Description)
			{
				return false;
			}
			if (first.Values.Count != second.Values.Count)
			{
				return false;
			}
			if (first.Version != second.Version)
			{
				return false;
			}
			foreach (DictionaryEntry firstEntry in first.Values)
			{
				DrametroVariationItem firstItem = firstEntry.Value as DrametroVariationItem;
				bool found = false;
				foreach (DictionaryEntry secondEntry in second.Values)
				{
					DrametroVariationItem secondItem = secondEntry.Value as DrametroVariationItem;
					if (firstItem.Description == secondItem.Description && firstItem.Material != null && secondItem.Material != null && firstItem.Material.Definition == secondItem.Material.Definition)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					return false;
				}
			}
			return true;
		}
	}
	/// <summary>
	/// One step of a secondary-variation chain: the item that has a Secondary, with its owning and
	/// secondary properties read from that item on each access.
	/// </summary>
	internal class VariationChainLink
	{
		/// <summary>
		/// Set only for the first link collected from a property value.
		/// </summary>
		public bool Root
		{
			get;
			private set;
		}
		public VariationProperty OwnerProperty
		{
			get
			{
				return this.ParentVariationPropertyItem.VariationProperty;
			}
		}
		public VariationPropertyItem ParentVariationPropertyItem
		{
			get;
			private set;
		}
		public VariationProperty SecondaryProperty
		{
			get
			{
				// Null when the item has no secondary.
				if (this.ParentVariationPropertyItem.Secondary == null)
				{
					return null;
				}
				return this.ParentVariationPropertyItem.Secondary.VariationProperty;
			}
		}
		public VariationPropertyItem SecondaryItem
		{
			get
			{
				return this.ParentVariationPropertyItem.Secondary;
			}
		}
		public VariationChainLink(DrametroVariationItem parentItem, bool root = false)
		{
			this.ParentVariationPropertyItem = parentItem;
			this.Root = root;
		}
	}
	/// <summary>
	/// Writes the order-number records that tie a variation group to positions in an order number.
	/// </summary>
	internal class OrderNumberBuilder
	{
		/// <summary>
		/// Gathers the variations of SelectedPG, when set, and of the scene object, and inserts a
		/// schema for each one whose Variation equals this property by == with non-zero Position
		/// and AnzZeichen and a non-empty schema; returns true if any was inserted.
		/// </summary>
		public static bool AddOrderNumberSchemas(VariationProperty property, MaterialVariationGroup group, DrametroObject drametroObject, SaniManufacturerDBManager dbManager, uint objectId)
		{
			bool result = false;
			HatVariationCollection hatVariationCollection = new HatVariationCollection();
			if (drametroObject.SelectedPG != null)
			{
				hatVariationCollection.AddRange(drametroObject.SelectedPG.Variations);
			}
			hatVariationCollection.AddRange(drametroObject.SceneObject.Variations);
			foreach (HatVariation hatVariation in hatVariationCollection)
			{
				int position = (int)hatVariation.Position;
				int anzZeichen = (int)hatVariation.AnzZeichen;
				string schema = hatVariation.NummernSchema.Schema;
				if (position != 0 && anzZeichen != 0 && !(schema == "") && property == hatVariation.Variation)
				{
					OrderNumberSchema orderNumberSchema = new OrderNumberSchema(0u, objectId, group.VariationGroupID, position, anzZeichen);
					dbManager.InsertOrderNumberSchema(orderNumberSchema);
					result = true;
				}
			}
			return result;
		}
		/// <summary>
		/// For each group item whose VariationID is registered in MaterialItemsById, writes one
		/// part holding the CodeName of the first property value that has a non-empty CodeName and
		/// matches the item's source.
		/// </summary>
		public static void AddOrderNumberParts(SaniManufacturerDBManager dbManager, uint objectId, MaterialVariationGroup group, VariationProperty property, ImportContext context)
		{
			foreach (SaniVariationItem saniItem in group.MaterialVariations)
			{
				if (context.MaterialItemsById.ContainsKey(saniItem.VariationID))
				{
					DrametroVariationItem sourceItem = context.MaterialItemsById[saniItem.VariationID];
					foreach (DictionaryEntry valueEntry in property.Values)
					{
						DrametroVariationItem drametroItem = valueEntry.Value as DrametroVariationItem;
						if (!string.IsNullOrEmpty(drametroItem.CodeName) && SanitaryMaterialResolver.MatchesVariationItem(sourceItem, drametroItem))
						{
							OrderNumberPart orderNumberPart = new OrderNumberPart(0u, objectId, group.VariationGroupID, saniItem.VariationID, drametroItem.CodeName);
							dbManager.InsertOrderNumberPart(orderNumberPart);
							// The break keeps this to at most one part per item.
							break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Exports movable 3D parts as animation groups, parents before children.
	/// </summary>
	internal class AnimationPartExporter
	{
		/// <summary>
		/// With exportedParents null, exports every root part with parent id 0; each later call
		/// exports the remaining parts whose parent was exported in the previous call. Example: A
		/// is a root, B a child of A, C a child of B. Call one exports A, then B under A's id; the
		/// recursion gets [B, C] and exports C under B's id. Exported parts are removed from the
		/// caller's list.
		/// </summary>
		public static void ExportObjectParts(SaniManufacturerDBManager dbManager, uint objectId, List<TransformableObject3DPart> parts, ImportContext context, Dictionary<TransformableObject3DPart, uint> exportedParents = null)
		{
			if (exportedParents == null)
			{
				exportedParents = new Dictionary<TransformableObject3DPart, uint>();
				foreach (TransformableObject3DPart rootPart in parts)
				{
					if (rootPart.ParentPart == null)
					{
						List<ObjectPart> list = new List<ObjectPart>();
						// Each part gets a fresh list, so its animation group holds only the parts
						// extracted from its own object.
						PartExtractor.ExtractParts(dbManager, objectId, rootPart.Object3D, context, list, false);
						uint value = AnimationPartExporter.ExportAnimatedPart(dbManager, objectId, rootPart, list, 0u);
						exportedParents.Add(rootPart, value);
					}
				}
			}
			foreach (KeyValuePair<TransformableObject3DPart, uint> exported in exportedParents)
			{
				// Parts exported at the previous level are removed here so they are not exported
				// again.
				if (parts.Contains(exported.Key))
				{
					parts.Remove(exported.Key);
				}
			}
			Dictionary<TransformableObject3DPart, uint> dictionary = new Dictionary<TransformableObject3DPart, uint>();
			foreach (TransformableObject3DPart childPart in parts)
			{
				if (childPart.ParentPart != null)
				{
					List<ObjectPart> childList = new List<ObjectPart>();
					// Children whose parent was not exported at the previous level are skipped now
					// and stay in the list for a later level.
					if (exportedParents.ContainsKey(childPart.ParentPart))
					{
						PartExtractor.ExtractParts(dbManager, objectId, childPart.Object3D, context, childList, false);
						uint parentAnimationId = exportedParents[childPart.ParentPart];
						uint childValue = AnimationPartExporter.ExportAnimatedPart(dbManager, objectId, childPart, childList, parentAnimationId);
						dictionary.Add(childPart, childValue);
					}
				}
			}
			// The parts exported at this level are still in the list and are removed at the start
			// of the next call, so more than one remaining part means a deeper level may exist.
			if (parts.Count > 1)
			{
				AnimationPartExporter.ExportObjectParts(dbManager, objectId, parts, context, dictionary);
			}
		}
		/// <summary>
		/// Sliding parts get type Slide with MaxX, MaxY and MaxZ as their vector; all others get
		/// BranchSlide with ShiftVector. The properties are inserted under the parent's id (0 for
		/// roots), then linked to the parts, and the new AnimationPropertiesID is returned for the
		/// children.
		/// </summary>
		private static uint ExportAnimatedPart(SaniManufacturerDBManager dbManager, uint objectId, TransformableObject3DPart part, List<ObjectPart> objectParts, uint parentAnimationId)
		{
			AnimationTypes animationTypes = AnimationTypes.BranchSlide;
			if (part.TransformationType == TransformationTypes.Sliding)
			{
				animationTypes = AnimationTypes.Slide;
			}
			double x = part.ShiftVector.X;
			double y = part.ShiftVector.Y;
			double z = part.ShiftVector.Z;
			if (animationTypes == AnimationTypes.Slide)
			{
				x = part.MaxX;
				y = part.MaxY;
				z = part.MaxZ;
			}
			AnimationProperties animationProperties = new AnimationProperties(0u, x, y, z, part.RotVector.X, part.RotVector.Y, part.RotVector.Z, animationTypes, part.MaxAngle, part.MinAngle);
			animationProperties.ParetntAnimationPropertiesID = parentAnimationId;
			dbManager.InsertAnimationProperties(animationProperties);
			AnimationPartExporter.InsertAnimationGroup(dbManager, objectId, objectParts, animationProperties);
			return animationProperties.AnimationPropertiesID;
		}
		/// <summary>
		/// Links the extracted parts to the animation properties through a part group of type
		/// Animation.
		/// </summary>
		private static void InsertAnimationGroup(SaniManufacturerDBManager dbManager, uint objectId, List<ObjectPart> objectParts, AnimationProperties animationProperties)
		{
			ObjectPartGroup objectPartGroup = new ObjectPartGroup(0u, ObjectPartGroupTypes.Animation, objectId);
			objectPartGroup.ObjectParts.AddRange(objectParts);
			objectPartGroup.AnimationProperties = animationProperties;
			dbManager.InsertObjectPartGroup(objectPartGroup);
		}
	}

    /// <summary>
    /// Keeps only the databases whose NativeBrandName or BrandID equals one of a fixed list of
    /// names.
    /// </summary>
    public class SanitaryDatabaseFilter
    {
        public static List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase> GetSupportedSanitaryDatabases()
        {
            List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase> databases = SanitaryDataAccess.Instance.GetDatabases(true);
            List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase> supported = new List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase>();
            List<string> brandNames = GetSupportedBrandNames();
            foreach (Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase database in databases)
            {
                if (MatchesBrand(database, brandNames))
                {
                    supported.Add(database);
                }
            }
            return supported;
        }

        private static bool MatchesBrand(Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase database, List<string> brandNames)
        {
            foreach (string item in brandNames)
            {
                // Either name is enough for a match, and both sides are lowercased, so a
                // difference in case alone never blocks a match.
                if (database.NativeBrandName.ToLower() == item.ToLower())
                {
                    return true;
                }
                if (database.BrandID.ToLower() == item.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A new list is built on each call and is searched in full for each database.
        /// </summary>
        private static List<string> GetSupportedBrandNames()
        {
            return new List<string>
            {
                "Aco",
                "Alca plast",
                "Brookline Drains AG",
                "BörSting",
                "Dallmer",
                "Diana Duschrinne,Duschprofil",
                "ESS Easy Drain",
                "Easy Drain",
                "ESS Easy Drain-AT",
                "ESS Easy Drain-DE",
                "Evenes-Armaturen",
                "Evenes-Dusche & Badewanne",
                "Fluidmaster",
                "Northfield Fittings",
                "Geberit GmbH",
                "Geberit-online",
                "GSH-sanibel-Duschrinnen (3001)",
                "HAGRO Haustechnik Großhandels GmbH",
                "Kermi",
                "Lux-DE",
                "Ravak a.s.",
                "Schedel Bad & Design GmbH",
                "TECE GmbH",
                "Unidrain",
                "Viega Holding GmbH & Co. KG",
                "VIGOUR GmbH",
                "PriteZa Bathroom",
                "Wesko-DE",
                "Wesko-At",
                "Schlüter-Systems KG",
                "ISG Optima",
                "Geberit_NL",
                "ISG concept",
                "CONC",
                "Kaldewei",
                "Hansgrohe",
                "poresta systems GmbH",
                ".Custom Objects",
                "PriteZa Bathroom-DE",
                "Dekker",
                "wedi GmbH",
                "Viega GmbH & Co. KG",
                "SCHACO AG",
                "ED",
                "Blanke",
                "Van den Berg afvoerputten",
                "BMS",
                "LAVIGO",
                "Kermi",
                "EASY_DRAIN_NL",
                "ESS_EASY_DRAIN_AT",
                "ESS_EASY_DRAIN_DE",
                "TC"
            };
        }
    }

    /// <summary>
    /// Dialog hosting a WPF AdvancedCheckBoxList inside a WinForms form; callers fill it with
    /// SetItems, show it, and read GetItems when Apply has closed it with OK.
    /// </summary>
    public class ColumnFilterDialog : PritezaDialog
	{
		private System.ComponentModel.IContainer components;
		private AdvancedPanel actionsPanel;
		private AdvancedButton cancelButton;
		private AdvancedButton applyButton;
		private System.Windows.Forms.Integration.ElementHost elementHost;
        /// <summary>
        /// Created with the form but attached to elementHost only in InitForm.
        /// </summary>
        private AdvancedCheckBoxList checkBoxList = new WPFControls.Controls.AdvancedCheckBoxList();
		public ColumnFilterDialog()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Subscribes to theme changes, applies the current skin and attaches the check box list,
		/// because InitializeComponent leaves elementHost.Child null.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();
			SkinManager.SkinThemeChanged += this.OnSkinThemeChanged;
			this.ApplySkin();
			this.elementHost.Child = this.checkBoxList;
		}
		private void OnSkinThemeChanged(object sender, System.EventArgs e)
		{
			this.ApplySkin();
		}
		/// <summary>
		/// The OK result tells the caller that the items should be read back.
		/// </summary>
		private void OnApplyClick(object sender, System.EventArgs e)
		{
			base.DialogResult = System.Windows.Forms.DialogResult.OK;
			base.Close();
		}
		private void OnCancelClick(object sender, System.EventArgs e)
		{
			base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			base.Close();
		}
		/// <summary>
		/// Runs again on every theme change, so the icons follow the current skin.
		/// </summary>
		private void ApplySkin()
		{
			this.applyButton.Icon = SkinManager.GetOkIcon();
			this.cancelButton.Icon = SkinManager.GetCancelIcon();
            WPFControls.Controls.AdvancedCheckBoxListItem.InitSkinResources();
		}
		internal void SetItems(System.Collections.ObjectModel.ObservableCollection<WPFControls.Controls.AdvancedCheckBoxListItem> items)
		{
			this.checkBoxList.SetSource(items);
		}
		internal System.Collections.ObjectModel.ObservableCollection<WPFControls.Controls.AdvancedCheckBoxListItem> GetItems()
		{
			return this.checkBoxList.GetSource();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// The actions panel is 84 pixels high and docked at the bottom of the 304 by 531 client
		/// area (447 + 84 = 531), with Apply at the right edge and Cancel to its left. elementHost
		/// is added before the panel, so the panel docks first and the host fills the space that
		/// remains.
		/// </summary>
		private void InitializeComponent()
		{
			this.actionsPanel = new AdvancedPanel();
			this.cancelButton = new AdvancedButton();
			this.applyButton = new AdvancedButton();
			this.elementHost = new System.Windows.Forms.Integration.ElementHost();
			base.SuspendLayout();
			this.actionsPanel.Advanced3DBorder = false;
			this.actionsPanel.BackColorGradient = System.Drawing.Color.White;
			this.actionsPanel.BottomBorder = false;
			this.actionsPanel.Controls.Add(this.cancelButton);
			this.actionsPanel.Controls.Add(this.applyButton);
			this.actionsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.actionsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.actionsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			this.actionsPanel.IgnoreSkin = false;
			this.actionsPanel.IsCurrent = false;
			this.actionsPanel.Location = new System.Drawing.Point(0, 447);
			this.actionsPanel.Name = "m_actionsPanel";
			this.actionsPanel.NeedPaintDeepness = false;
			this.actionsPanel.Size = new System.Drawing.Size(304, 84);
			this.actionsPanel.TabIndex = 1;
			this.actionsPanel.TopBorder = false;
			this.actionsPanel.UseGradient = false;
			this.cancelButton.ActiveTextColor = false;
			this.cancelButton.AdvancedMode = false;
			this.cancelButton.AutoCheck = false;
			this.cancelButton.AutoScaleIcon = false;
			this.cancelButton.BackColor = System.Drawing.Color.Transparent;
			this.cancelButton.BackColorGradient = System.Drawing.Color.White;
			this.cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.cancelButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
			this.cancelButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
			this.cancelButton.BottomColorGradient = System.Drawing.Color.Empty;
			this.cancelButton.Checked = false;
			this.cancelButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.cancelButton.Description = "";
			this.cancelButton.DisabledIcon = null;
			this.cancelButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.cancelButton.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
			this.cancelButton.Icon = null;
			this.cancelButton.IconMouseDown = null;
			this.cancelButton.IconMouseOver = null;
			this.cancelButton.Id = null;
			this.cancelButton.IgnoreSkin = false;
			this.cancelButton.Location = new System.Drawing.Point(156, 0);
			this.cancelButton.Name = "m_cancelButton";
			this.cancelButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.cancelButton.ShowDialogIndicator = false;
			this.cancelButton.ShowMenuIndicator = false;
			this.cancelButton.ShowSettingsIndicator = false;
			this.cancelButton.Size = new System.Drawing.Size(74, 84);
			this.cancelButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Button;
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cancelButton.TextAntiAlias = false;
			this.cancelButton.TextOffset = 0;
			this.cancelButton.UseOverline = false;
			this.cancelButton.UseRightLine = false;
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
			this.applyButton.ActiveTextColor = false;
			this.applyButton.AdvancedMode = false;
			this.applyButton.AutoCheck = false;
			this.applyButton.AutoScaleIcon = false;
			this.applyButton.BackColor = System.Drawing.Color.Transparent;
			this.applyButton.BackColorGradient = System.Drawing.Color.White;
			this.applyButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.applyButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
			this.applyButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
			this.applyButton.BottomColorGradient = System.Drawing.Color.Empty;
			this.applyButton.Checked = false;
			this.applyButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.applyButton.Description = "";
			this.applyButton.DisabledIcon = null;
			this.applyButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.applyButton.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
			this.applyButton.Icon = null;
			this.applyButton.IconMouseDown = null;
			this.applyButton.IconMouseOver = null;
			this.applyButton.Id = null;
			this.applyButton.IgnoreSkin = false;
			this.applyButton.Location = new System.Drawing.Point(230, 0);
			this.applyButton.Name = "m_applyButton";
			this.applyButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.applyButton.ShowDialogIndicator = false;
			this.applyButton.ShowMenuIndicator = false;
			this.applyButton.ShowSettingsIndicator = false;
			this.applyButton.Size = new System.Drawing.Size(74, 84);
			this.applyButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Button;
			this.applyButton.TabIndex = 0;
			this.applyButton.Text = "Apply";
			this.applyButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.applyButton.TextAntiAlias = false;
			this.applyButton.TextOffset = 0;
			this.applyButton.UseOverline = false;
			this.applyButton.UseRightLine = false;
			this.applyButton.UseVisualStyleBackColor = true;
			this.applyButton.Click += new System.EventHandler(this.OnApplyClick);
			this.elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.elementHost.Location = new System.Drawing.Point(0, 60);
			this.elementHost.Name = "m_elementHost";
			this.elementHost.Size = new System.Drawing.Size(304, 387);
			this.elementHost.TabIndex = 2;
			this.elementHost.Text = "m_elementHost";
			this.elementHost.Child = null;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(304, 531);
			base.Controls.Add(this.elementHost);
			base.Controls.Add(this.actionsPanel);
			base.Name = "FilterIDMColumnsForm";
			this.Text = "Filtering Columns";
			this.actionsPanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
