/*
 * Builds the entries of the configurator's image list views, one column type at a time, from
 * favourites, settings, databases and the current selection. GetListViewItems switches on the
 * column, turns each source object into a ConfiguratorImageListViewItem, and for several set
 * columns falls back to other sources when the first gave nothing. Static fields keep state
 * between calls: the tile-board lists are reused while the current tile set stays the same, and a
 * group-to-basket map is rebuilt whenever the sets-and-baskets column is built.
 * GetDefaultImage(GroupBasketItem) reads that map, so it only finds groups after that column has
 * been built at least once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Sanitary.Sets;
using ObjectSet = Priteza.Datamodel.Sanitary.Sets.ObjectSet;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.DB.Managers.Favorites;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Sanitary;
using visa = Priteza.Framework.Document.Selectors.ObjectsetsManager;
using Priteza.Framework.Document;
using Priteza.Datamodel.Database;

namespace Priteza.MiroTo.Configurator
{
	/// <summary>
	/// Stateless apart from its static caches; all members are static and are meant to be called
	/// through the class.
	/// </summary>
	public class ConfiguratorListViewItemManager
	{
		/// <summary>
		/// Current wall tile set seen on the last WallTileBoards build; a later build refetches the
		/// boards only if the current set differs from it.
		/// </summary>
		private static TileSet temp_ctstwtbfwtst;
		/// <summary>
		/// Current floor tile set seen on the last FloorTileBoards build; plays the same role for
		/// the floor boards.
		/// </summary>
		private static TileSet temp_ctstwtbfftst;
		/// <summary>
		/// Floor boards fetched for the set in the field above; stays null until a fetch returns a
		/// list of the expected type.
		/// </summary>
		private static List<Tuple<string, FloorTileBoard>> temp_cwtbft;
		/// <summary>
		/// Wall boards fetched for the cached wall tile set; a failed cast leaves it null and the
		/// column then stays empty.
		/// </summary>
		private static List<Tuple<string, WallTileBoard>> temp_cwtbwt;
		/// <summary>
		/// Maps each group shown in the sets-and-baskets column to the basket it came from; it is
		/// replaced on every build of that column, so lookups only see the latest build.
		/// </summary>
		private static Dictionary<GroupBasketItem, SelectionBasketItems> dictionaryCollection = new Dictionary<GroupBasketItem, SelectionBasketItems>();
		/// <summary>
		/// Returns a new list on each call; a column value with no case here gives an empty list.
		/// </summary>
		public static List<ConfiguratorImageListViewItem> GetListViewItems(ConfiguratorColumns columnType)
		{
			var items = new List<ConfiguratorImageListViewItem>();
			switch (columnType)
			{
				case ConfiguratorColumns.Furniture:
					{
						// Only favourites whose object type has exactly this ID are listed as
						// furniture.
						uint furnitureObjectTypeID = 301001;
						// OfType drops favourites that are not ISanitaryDatabaseObject before the
						// loop, so the loop never meets another type.
						List<ISanitaryDatabaseObject> sanitaryObjects = FavoriteSanitaryHelper.GetFavoriteSanitaryObjects().OfType<ISanitaryDatabaseObject>().ToList();
						foreach (ISanitaryDatabaseObject obj in sanitaryObjects)
						{
							ConfiguratorImageListViewItem item = null;

							// A favourite record carries its object type ID, so the type is
							// resolved through the type manager instead of through a loaded
							// sanitary object.
							if (obj as FavoriteSanitaryDatabaseObject is FavoriteSanitaryDatabaseObject favSanitaryObj)
							{
								var objectType = SanitaryObjectTypeManager.Instance.GetObjectType(favSanitaryObj.FavoriteSanitary.ObjectTypeID);
								if (furnitureObjectTypeID == objectType.ObjectTypeID)
								{
									item = new ConfiguratorImageListViewItem(ConfiguratorColumns.Furniture, favSanitaryObj.Name, favSanitaryObj.ThumbnailFileName, obj, favSanitaryObj.ID + favSanitaryObj.FavoriteSanitary.Brand.BrandID);
								}
							}
							else
							{
								// For other database objects the type comes from the wrapped
								// sanitary object, and the last argument combines its object ID
								// with its brand ID.
								ISanitary sanObj = obj.SanitaryObject;
								var objectType = sanObj.GetObjectType();
								if (furnitureObjectTypeID == objectType.ObjectTypeID)
								{
									item = new ConfiguratorImageListViewItem(ConfiguratorColumns.Furniture, sanObj.Name, sanObj.ThumbnailFileName, obj, sanObj.ObjectID + sanObj.BrandID);
								}
							}

							// Item stays null when the type did not match, so only furniture
							// reaches the list and gets a "brand/series" tooltip.
							if (item != null)
							{
								item.ToolTipText = obj.BrandName + "/" + obj.SeriesName;
								items.Add(item);
							}
						}
						break;
					}
				case ConfiguratorColumns.Styles:
					{
						List<string> styles = ConfiguratorSettingsManager.GetStyleNames();
						foreach (string style in styles)
						{
							ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.Styles, style, ConfiguratorSettingsManager.GetStyleImagePath(style), style, style);
							items.Add(item);
						}
						break;
					}
				case ConfiguratorColumns.ShowerDrainGroups:
					{
						// Category1 showers list the shower drain groups from their own database
						// manager, without thumbnails.
						if (Priteza.Framework.Get.SaniSelector.LayoutManager.ShowerType == ShowerTypes.Category1)
						{
							var dbObjects = ShowerDrainGroupDatabaseManager.GetDrains(false);
							foreach (ShowerDrainGroupDatabaseObject dbObject in dbObjects)
							{
								ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.ShowerDrainGroups, dbObject.Name, string.Empty, dbObject, dbObject.ID);
								items.Add(item);
							}
						}
						// Checked separately from Category1; any other shower type leaves this
						// column empty.
						if (Priteza.Framework.Get.SaniSelector.LayoutManager.ShowerType == ShowerTypes.Category3)
						{
							// Keys of drains already taken from the current sanitary set, built as
							// object ID plus brand ID, so the same drain is not listed again from
							// the favourites.
							List<string> alreadyDone = new List<string>();

							if (ConfiguratorCurrentSelectionManager.CurrentSanitarySet != null)
							{
								// Drains in the current set come first; with no current set only
								// favourites are used.
								foreach (ISanitary s in ConfiguratorCurrentSelectionManager.CurrentSanitarySet.GetAllObjects())
								{
									var objectType = s.GetObjectType();
									if (objectType.SubCategory.Type == SanitarySubCategoryTypes.ShowerDrains)
									{
										ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.ShowerDrainGroups, s.Name, s.ThumbnailFileName, s, s.ObjectID);
										// Added with the combined key even though the item itself
										// is given only the object ID.
										alreadyDone.Add(s.ObjectID + s.BrandID);
										item.ToolTipText = s.BrandName + "/" + s.SeriesName;
										items.Add(item);
									}
								}
							}
							
							var sanitaryObjects = FavoriteSanitaryHelper.GetFavoriteSanitaryObjects();
							foreach (ISanitaryDatabaseObject obj in sanitaryObjects)
							{
								ConfiguratorImageListViewItem item = null;
								if (obj as FavoriteSanitaryDatabaseObject is FavoriteSanitaryDatabaseObject favSanitaryObj)
								{
									// Favourite drains already present in the current set are
									// skipped before their type is looked up.
									if (alreadyDone.Contains(favSanitaryObj.ID + favSanitaryObj.FavoriteSanitary.Brand.BrandID))
									{
										continue;
									}
									var objectType = SanitaryObjectTypeManager.Instance.GetObjectType(favSanitaryObj.FavoriteSanitary.ObjectTypeID);
									// Only objects whose subcategory is shower drains become
									// items; the rest leave item null and are not added.
									if (objectType.SubCategory.Type == SanitarySubCategoryTypes.ShowerDrains)
									{
										item = new ConfiguratorImageListViewItem(ConfiguratorColumns.ShowerDrainGroups, favSanitaryObj.Name, favSanitaryObj.ThumbnailFileName, obj, favSanitaryObj.ID);
										item.ToolTipText = favSanitaryObj.BrandName + "/" + favSanitaryObj.SeriesName;
									}
								}
								else
								{
									// Same duplicate check as above, with the key taken from the
									// wrapped sanitary object.
									if (alreadyDone.Contains(obj.SanitaryObject.ObjectID + obj.SanitaryObject.BrandID))
									{
										continue;
									}
									ISanitary sanObj = obj.SanitaryObject;
									var objectType = sanObj.GetObjectType();
									if (objectType.SubCategory.Type == SanitarySubCategoryTypes.ShowerDrains)
									{
										item = new ConfiguratorImageListViewItem(ConfiguratorColumns.ShowerDrainGroups, obj.Name, obj.SanitaryObject.ThumbnailFileName, obj, obj.SanitaryObject.ObjectID);
										item.ToolTipText = obj.BrandName + "/" + obj.SeriesName;
									}
								}

								if (item != null)
								{
									items.Add(item);
								}
							}
						}
						break;
					}
				case ConfiguratorColumns.WallTileCompositions:
					{
						List<TilingComposition> wallTileCompositions = TileCompositionManager.GetCompositions();
						foreach (TilingComposition comp in wallTileCompositions)
						{
							ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.WallTileCompositions, comp.Name, string.Empty, comp, comp.Name);
							items.Add(item);
						}
						break;
					}
				case ConfiguratorColumns.SanitarySetsAndBaskets:
					{
						// Favourite sets come back from a named operation as an untyped result,
						// cast to a list of ObjectSet.
						List<ObjectSet> sets = (List<ObjectSet>)Priteza.Framework.Get.OperationManager.Execute("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", SanitaryCategoryTypes.Bathroom);
						foreach (ObjectSet obj in sets)
						{
							// Only bathroom sanitary sets are listed here; other set types in the
							// result are skipped.
							if (obj as SanitarySet is SanitarySet set)
							{
								// Settings supply the name used as the item's last argument.
								string thnFileName = ConfiguratorSettingsManager.GetSanitarySetName(set);
								ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.SanitarySetsAndBaskets, set.Name, string.Empty, set, thnFileName);
								string brandName = obj.DBName;
								// The tooltip brand starts as the raw database name and is
								// replaced by the manufacturer database's native brand name when
								// that database is known.
								var man = SaniDBManager.Instance.GetManufacturerDBManager(obj.DBName);
								if (man != null)
								{
									brandName = man.DBInfo.NativeBrandName;
								}

								// The Drametro database name is checked after the manufacturer
								// database and wins when both know the DBName; if neither knows
								// it, the raw DBName is shown.
								if (DrametroDBManager.Instance.ContainsDB(obj.DBName))
								{
									brandName = DrametroDBManager.Instance[obj.DBName].HerstellerName;
								}
								item.ToolTipText = brandName + "/" + obj.SeriesName;
								items.Add(item);
							}
						}


						// Replaced before filling, so groups from earlier builds no longer resolve
						// in GetDefaultImage.
						dictionaryCollection = new Dictionary<GroupBasketItem, SelectionBasketItems>();
						foreach (SelectionBasketItems collection in SelectionBasketManager.Instance.AllBaskets)
						{
							// Baskets with no groups or not enabled for this configurator add
							// nothing.
							if (collection.Groups.Count > 0 && collection.EnableInUltimate)
							{
								foreach (var item in collection.Groups)
								{
									// Dictionary.Add throws on a repeated key, so a group object
									// must not be listed by two enabled baskets at once.
									dictionaryCollection.Add(item, collection);
									// Each group becomes its own item with the basket's name as
									// text and the group as payload; a basket with three groups
									// gives three items.
									ConfiguratorImageListViewItem basketItem = new ConfiguratorImageListViewItem(ConfiguratorColumns.SanitarySetsAndBaskets, collection.Name, string.Empty, item, collection.FolderName);
									items.Add(basketItem);
								}
							}
						}
						// The fallback runs only when neither favourite sets nor baskets gave any
						// item: first the sets of the "PriteZa_Bathroom" database, then the
						// current set from the selector, then the current set from the room
						// editor.
						if (items.Count == 0)
						{
							List<ObjectSet> pritezaBathroomSets = new List<ObjectSet>();
							pritezaBathroomSets.AddRange(visa.Instance.GetSetsForDatabase<SanitarySet>("PriteZa_Bathroom", SanitaryCategoryTypes.Bathroom, false));
							// Only when that database had no sets is the current selection used,
							// and then at most one set is added.
							if (pritezaBathroomSets.Count == 0)
							{
								var set = Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.CurrentSanitarySet;
								if (set == null)
								{
									set = (SanitarySet)Priteza.Framework.Get.OperationManager.Execute("ObjectSet RoomEditor::GetCurrentSet()", SanitaryCategoryTypes.Bathroom);
								}
								if (set != null)
								{
									pritezaBathroomSets.Add(set);
								}
							}
							// The fallback sets get the same name lookup and brand resolution as
							// the favourites above.
							foreach (var obj in pritezaBathroomSets)
							{
								string thnFileName = ConfiguratorSettingsManager.GetSanitarySetName(obj);
								ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.SanitarySetsAndBaskets, obj.Name, string.Empty, obj, thnFileName);
								string brandName = obj.DBName;
								var man = SaniDBManager.Instance.GetManufacturerDBManager(obj.DBName);
								if (man != null)
								{
									brandName = man.DBInfo.NativeBrandName;
								}

								if (DrametroDBManager.Instance.ContainsDB(obj.DBName))
								{
									brandName = DrametroDBManager.Instance[obj.DBName].HerstellerName;
								}
								item.ToolTipText = brandName + "/" + obj.SeriesName;
								items.Add(item);
							}
						}

						break;
					}
				case ConfiguratorColumns.AccessorySets:
					{
						// Same flow as the bathroom sets, for accessory sets, but without baskets.
						List<ObjectSet> sets = (List<ObjectSet>)Priteza.Framework.Get.OperationManager.Execute("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", SanitaryCategoryTypes.Accessory);
						foreach (ObjectSet obj in sets)
						{
							if (obj as AccessorySet is AccessorySet set)
							{
								string thnFileName = ConfiguratorSettingsManager.GetSanitarySetName(set);
								ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.AccessorySets, set.Name, string.Empty, set, thnFileName);
								string brandName = obj.DBName;
								var man = SaniDBManager.Instance.GetManufacturerDBManager(obj.DBName);
								if (man != null)
								{
									brandName = man.DBInfo.NativeBrandName;
								}

								if (DrametroDBManager.Instance.ContainsDB(obj.DBName))
								{
									brandName = DrametroDBManager.Instance[obj.DBName].HerstellerName;
								}
								item.ToolTipText = brandName + "/" + obj.SeriesName;
								items.Add(item);
							}
						}
						// The fallback runs only when no favourite accessory set was found, in the
						// same order as for bathroom sets.
						if (items.Count == 0)
						{
							List<ObjectSet> pritezaBathroomSets = new List<ObjectSet>();
							pritezaBathroomSets.AddRange(visa.Instance.GetSetsForDatabase<AccessorySet>("PriteZa_Bathroom", SanitaryCategoryTypes.Accessory, false));
							if (pritezaBathroomSets.Count == 0)
							{
								var set = Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.CurrentAccessorySet;
								if (set == null)
								{
									set = (AccessorySet)Priteza.Framework.Get.OperationManager.Execute("ObjectSet RoomEditor::GetCurrentSet()", SanitaryCategoryTypes.Accessory);
								}
								if (set != null)
								{
									pritezaBathroomSets.Add(set);
								}
							}
							foreach (var obj in pritezaBathroomSets)
							{
								string thnFileName = ConfiguratorSettingsManager.GetSanitarySetName(obj);
								ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.AccessorySets, obj.Name, string.Empty, obj, thnFileName);
								string brandName = obj.DBName;
								var man = SaniDBManager.Instance.GetManufacturerDBManager(obj.DBName);
								if (man != null)
								{
									brandName = man.DBInfo.NativeBrandName;
								}

								if (DrametroDBManager.Instance.ContainsDB(obj.DBName))
								{
									brandName = DrametroDBManager.Instance[obj.DBName].HerstellerName;
								}
								item.ToolTipText = brandName + "/" + obj.SeriesName;
								items.Add(item);
							}
						}
						break;
					}
				case ConfiguratorColumns.ArmatureSets:
					{
						// Same flow again for armature sets, with a fallback under the same
						// condition.
						List<ObjectSet> sets = (List<ObjectSet>)Priteza.Framework.Get.OperationManager.Execute("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", SanitaryCategoryTypes.Armature);
						foreach (ObjectSet obj in sets)
						{
							if (obj as ArmatureSet is ArmatureSet set)
							{
								string thnFileName = ConfiguratorSettingsManager.GetSanitarySetName(set);
								ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.ArmatureSets, set.Name, string.Empty, set, thnFileName);
								string brandName = obj.DBName;
								var man = SaniDBManager.Instance.GetManufacturerDBManager(obj.DBName);
								if (man != null)
								{
									brandName = man.DBInfo.NativeBrandName;
								}

								if (DrametroDBManager.Instance.ContainsDB(obj.DBName))
								{
									brandName = DrametroDBManager.Instance[obj.DBName].HerstellerName;
								}
								item.ToolTipText = brandName + "/" + obj.SeriesName;
								items.Add(item);
							}
						}

						// Runs only when none of the favourite sets was an armature set.
						if (items.Count == 0)
						{
							List<ObjectSet> pritezaBathroomSets = new List<ObjectSet>();
							pritezaBathroomSets.AddRange(visa.Instance.GetSetsForDatabase<ArmatureSet>("PriteZa_Bathroom", SanitaryCategoryTypes.Armature, false));
							if (pritezaBathroomSets.Count == 0)
							{
								var set = Priteza.Framework.Document.Selectors.ObjectSetSelector.Instance.CurrentArmatureSet;
								if (set == null)
								{
									set = (ArmatureSet)Priteza.Framework.Get.OperationManager.Execute("ObjectSet RoomEditor::GetCurrentSet()", SanitaryCategoryTypes.Armature);
								}
								if (set != null)
								{
									pritezaBathroomSets.Add(set);
								}
							}
							foreach (var obj in pritezaBathroomSets)
							{
								string thnFileName = ConfiguratorSettingsManager.GetSanitarySetName(obj);
								ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.ArmatureSets, obj.Name, string.Empty, obj, thnFileName);
								string brandName = obj.DBName;
								var man = SaniDBManager.Instance.GetManufacturerDBManager(obj.DBName);
								if (man != null)
								{
									brandName = man.DBInfo.NativeBrandName;
								}

								if (DrametroDBManager.Instance.ContainsDB(obj.DBName))
								{
									brandName = DrametroDBManager.Instance[obj.DBName].HerstellerName;
								}
								item.ToolTipText = brandName + "/" + obj.SeriesName;
								items.Add(item);
							}
						}
						break;
					}
				case ConfiguratorColumns.LightTemplates:
					{
						// Every light template object in the common database becomes an item; its
						// Properties object, not the database object, is stored as payload.
						List<IDatabaseObject> list = CommonDatabaseManager.Instance.GetDatabaseObjects(new LightTemplateDatabaseBrand("",""));
						foreach (IDatabaseObject dbObject in list)
						{
							if (dbObject as LightTemplateDatabaseObject is LightTemplateDatabaseObject obj)
							{
								ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.LightTemplates, obj.Name, string.Empty, obj.Properties, ConfiguratorSettingsManager.GetLightTemplateName(obj.Properties));
								items.Add(item);
							}
						}
						break;
					}
				case ConfiguratorColumns.WallTileSets:
					{
						// All favourite tile sets are listed here, without the wall subset filter
						// the fallbacks use.
						foreach (TileSet tileSet in Priteza.Framework.Get.TileSelector.Favorites.Tilesets)
						{
							ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.WallTileSets, tileSet.Name, string.Empty, tileSet, tileSet.ID.ToString());
							// Sets without a main series get no tooltip; a series without a brand
							// gives a tooltip starting with "/".
							if (tileSet.MainSeries != null)
							{
								item.ToolTipText = tileSet.MainSeries.Brand?.Name + "/" + tileSet.MainSeries.Name;
							}
							items.Add(item);
						}
						// With no favourites, brand 500 is tried first, then the brand of the
						// current wall tile set's main series.
						if (items.Count == 0)
						{
							Brand defaultBrand = Priteza.Framework.Framework.Instance.TileDBManager.GetBrandByID(500);
							if (defaultBrand == null && Priteza.Framework.Get.TileSelector.CurrentWallTileSet != null)
							{
								defaultBrand = Priteza.Framework.Get.TileSelector.CurrentWallTileSet.MainSeries?.Brand;
							}
							if (defaultBrand != null)
							{
								// Only the wall subset of that brand's tile sets is listed.
								TileSetCollection coll = Priteza.Framework.Document.Selectors.TilesetManager.Instance.GetTileSets(defaultBrand, true).GetSubset(Destinations.Wall);
								foreach (TileSet tileSet in coll)
								{
									ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.WallTileSets, tileSet.Name, string.Empty, tileSet, tileSet.ID.ToString());
									if (tileSet.MainSeries != null)
									{
										item.ToolTipText = tileSet.MainSeries.Brand?.Name + "/" + tileSet.MainSeries.Name;
									}
									items.Add(item);
								}
							}
						}
						// If the step above still gave nothing, brand 500 is queried again without
						// the current-set fallback.
						if (items.Count == 0)
						{
							Brand defaultBrand = Priteza.Framework.Framework.Instance.TileDBManager.GetBrandByID(500);
							if (defaultBrand != null)
							{
								TileSetCollection coll = Priteza.Framework.Document.Selectors.TilesetManager.Instance.GetTileSets(defaultBrand, true).GetSubset(Destinations.Wall);
								foreach (TileSet tileSet in coll)
								{
									ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.WallTileSets, tileSet.Name, string.Empty, tileSet, tileSet.ID.ToString());
									if (tileSet.MainSeries != null)
									{
										item.ToolTipText = tileSet.MainSeries.Brand?.Name + "/" + tileSet.MainSeries.Name;
									}
									items.Add(item);
								}
							}
						}
						break;
					}
				case ConfiguratorColumns.FloorTileSets:
					{
						// Floor tile sets are taken from the floor subset of the favourites, and
						// this column has no fallback.
						foreach (TileSet tileSet in Priteza.Framework.Get.TileSelector.Favorites.Tilesets.GetSubset(Destinations.Floor))
						{
							ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.FloorTileSets, tileSet.Name, string.Empty, tileSet, tileSet.ID.ToString());
							if (tileSet.MainSeries != null)
							{
								item.ToolTipText = tileSet.MainSeries.Brand?.Name + "/" + tileSet.MainSeries.Name;
							}
							items.Add(item);
						}
						break;
					}
				case ConfiguratorColumns.WallTileBoards:
					{
						// Boards are fetched only when the current wall tile set differs from the
						// cached one; if both are null on the first call, nothing is fetched and
						// the column stays empty.
						if (Priteza.Framework.Get.TileSelector.CurrentWallTileSet != temp_ctstwtbfwtst)
						{
							temp_cwtbwt = Priteza.Framework.Get.OperationManager.Execute("List<Tuple<string, WallTileBoard>> TilingFunctionality::GetCurrrentWallTileBoards()") as List<Tuple<string, WallTileBoard>>;
						}
						// Stored after the check, so the next call compares against the set used
						// for this list.
						temp_ctstwtbfwtst = Priteza.Framework.Get.TileSelector.CurrentWallTileSet;

						// A null list, from no fetch yet or from a failed cast, gives no items.
						if(temp_cwtbwt != null)
						foreach (Tuple<string, WallTileBoard> wallTileBoard in temp_cwtbwt)
						{
							string thnFileName = ConfiguratorSettingsManager.GetWallTileBoardValue(wallTileBoard.Item2);
							ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.WallTileBoards, wallTileBoard.Item1, string.Empty, wallTileBoard.Item2, thnFileName);
							items.Add(item);
						}
						break;
					}
				case ConfiguratorColumns.FloorTileBoards:
					{
						// Same caching rule as for wall boards, driven by the current floor tile
						// set.
						if (Priteza.Framework.Get.TileSelector.CurrentFloorTileSet != temp_ctstwtbfftst)
						{
							temp_cwtbft = Priteza.Framework.Get.OperationManager.Execute("List<Tuple<string, FloorTileBoard>> TilingFunctionality::GetCurrrentFloorTileBoards()") as List<Tuple<string, FloorTileBoard>>;
						}
						temp_ctstwtbfftst = Priteza.Framework.Get.TileSelector.CurrentFloorTileSet;
						if(temp_cwtbft != null)
						foreach (Tuple<string, FloorTileBoard> floorTileBoard in temp_cwtbft)
						{
							string thnFileName = ConfiguratorSettingsManager.GetFloorTileBoardValue(floorTileBoard.Item2);
							ConfiguratorImageListViewItem item = new ConfiguratorImageListViewItem(ConfiguratorColumns.FloorTileBoards, floorTileBoard.Item1, string.Empty, floorTileBoard.Item2, thnFileName);
							items.Add(item);
						}
						break;
					}
			}
			return items;

		}
		/// <summary>
		/// Resolves a group's thumbnail through the basket recorded in the last sets-and-baskets
		/// build; an unknown group gives an empty string.
		/// </summary>
		internal static string GetDefaultImage(GroupBasketItem item) {
			if (!dictionaryCollection.ContainsKey(item))
            {
				return string.Empty;
			}
			return Priteza.Framework.Document.SelectionBasketManager.Instance.GetThumbnailFileName(dictionaryCollection[item], item);
		}
		/// <summary>
		/// Thumbnail for a whole basket: the group holding a one-component wall-hung toilet is
		/// preferred, otherwise the basket's first group.
		/// </summary>
		public static string GetBasketImage(SelectionBasketItems item)
        {
			// Overload resolution picks the private SelectionBasketItems overload here, which
			// returns a group or null, not a file name.
			var Group = GetDefaultImage(item);
			if (Group == null)
            {
				Group = item.Groups[0];
            }
			return Priteza.Framework.Document.SelectionBasketManager.Instance.GetThumbnailFileName(item, Group);
        }
		/// <summary>
		/// Scans groups in basket order and returns the first one whose group object has a room
		/// object of the wall-hung one-component toilet subcategory among its direct children.
		/// </summary>
		private static GroupBasketItem GetDefaultImage(SelectionBasketItems basket) {
			foreach (var item in basket.Groups)
			{
				// Groups whose group object is null or has no children are skipped.
				var groupObject = SelectionBasketManager.Instance.GetGroupObject(basket, item);
				if (groupObject != null && groupObject.Children.Count > 0)
				{
					foreach (var child in groupObject.Children)
					{
						if (child is RoomObject roomObject)
						{
							// Any null along the sanitary object, object type or subcategory chain
							// makes the child not match.
							if (roomObject.SanitaryObject?.GetObjectType()?.SubCategory != null && roomObject.SanitaryObject.GetObjectType().SubCategory.Type == SanitarySubCategoryTypes.WashHung_Toilet_OneComponent)
								return item;
						}
					}
				}
			}
			// Null tells GetBasketImage to fall back to the first group.
			return null;
		}
	}
}
