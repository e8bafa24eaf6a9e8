/*
 * Builds and maintains the item trees that the room elements explorer shows, from the current
 * room's sorted elements, for either the room view or the kitchen view. GetRoomElements picks a
 * layout: a grouped one (by sanitary category, or for the kitchen by IDM base type) or a nested
 * one that follows GroupObject membership. After building, it records each element's parent group
 * and depth so that IsRoomObjectNestingLevelChanged can later tell whether a rebuild is needed.
 * Static caches shared across calls hold rendered thumbnails, saved expand states and, for the
 * kitchen, order numbers and hidden flags; Clean empties them all. Missing thumbnails are rendered
 * on a background worker, and the sorting and category-moving helpers either reorder items in
 * place or rewrite the category order stored in user settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Framework;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;
using WPFControls.RoomElementsExplorer;
using Framework = Priteza.Framework;

namespace WPFControls.Explorers.RoomElementsExplorer
{
    /// <summary>
    /// Every member is static, so the dictionaries below are shared by all callers and keep their
    /// contents between builds until Clean is called.
    /// </summary>
    public class RoomElementItemsManager
    {
        #region Private variables

        /// <summary>
        /// Thumbnail cache keyed by room element. GeneratePreviews fills it from a BackgroundWorker
        /// thread, so every access here takes a lock on the dictionary itself, and Clean clears it
        /// under that same lock.
        /// </summary>
        private static Dictionary<RoomElement, ImageSource> m_imageHolder = new Dictionary<RoomElement, ImageSource> ();

        /// <summary>
        /// Expand flags of items that had children, captured just before a non-grouped tree is
        /// rebuilt. The builders restore expansion by comparing each key item's SourceType with the
        /// new item's, because the rebuilt items are new objects; they then copy the key item's
        /// IsExpandedItem.
        /// </summary>
        private readonly static Dictionary<RoomElementItem, bool> m_itemsStates = new Dictionary<RoomElementItem, bool> ();

        /// <summary>
        /// Room elements will be placed inside relevant GroupObjects or in upper level.
        /// Format. Dictionary( RoomObject, Tuple( GroupObject, NestingLevel ) )
        /// </summary>
        private static Dictionary<RoomElement, Tuple<GroupObject, int>> m_elementsNesting = new Dictionary<RoomElement, Tuple<GroupObject, int>> ();

        /// <summary>
        /// Room elements will be placed inside relevant GroupObjects or in upper level.
        /// Format. Dictionary( RoomElement, Tuple( GroupObject, NestingLevel ) )
        /// </summary>
        private static Dictionary<RoomElement, Tuple<GroupObject, int>> m_elementsNestingKitchen = new Dictionary<RoomElement, Tuple<GroupObject, int>> ();

        /// <summary>
        /// OrderNumber and Hidden state of room elements, cubinets and families.
        /// Format. Dictionary( RoomElement, KeyValuePair( OrderNumber, Hidden ) )
        /// </summary>
        private static Dictionary<RoomElement, KeyValuePair<string, bool>> m_elementsNestingKitchenOrderNumbers = new Dictionary<RoomElement, KeyValuePair<string, bool>> ();

        /// <summary>
        /// Synthetic group created lazily by GetChildren or GetKitchenChildren to collect accessory
        /// objects under one node. The same instance is reused on every rebuild, so the builders
        /// find an existing node by comparing SourceType with it by reference.
        /// </summary>
        private static GroupObject m_generalAccessories;

        #endregion Private variables

        #region Public static methods

        /// <summary>
        /// Compares the current room against the snapshot taken by the last GetRoomElements call
        /// for the same view and returns true at the first difference. An element missing from the
        /// snapshot, a changed parent group or a changed depth counts as a change. For the kitchen,
        /// a recorded RoomObject whose order number or hidden flag differs also counts. With an
        /// empty room the loop never runs and the result is false.
        /// </summary>
        public static bool IsRoomObjectNestingLevelChanged (bool isKitchen)
        {
            List<RoomElement> sortedElements = Framework.Get.CurRoom.SortedElements.ToList ();
            var curTree = isKitchen ? m_elementsNestingKitchen : m_elementsNesting;
            foreach (var element in sortedElements)
            {
                if (isKitchen)
                {
                    // Only RoomObjects have entries in the order-number map, because
                    // SetElementNesting adds nothing else there, so other elements skip this
                    // check.
                    if (element is RoomObject objectRoom && m_elementsNestingKitchenOrderNumbers.ContainsKey (element))
                    {
                        if (m_elementsNestingKitchenOrderNumbers[element].Key != objectRoom.OrderNumber || m_elementsNestingKitchenOrderNumbers[element].Value != objectRoom.Hidden)
                            return true;
                    }
                }

                // Depth is the number of GroupObject ancestors. A top-level element gives 0, and
                // an element whose group sits inside another group gives 2: the first call counts
                // its own group, the second counts the outer one, and the third reaches null.
                int level = GetElementLevel (element.Group, 0);
                Tuple<GroupObject, int> roomElement = null;
                if (curTree.ContainsKey (element))
                {
                    roomElement = curTree[element];
                }
                // Item1 holds element.Group as it was when the snapshot was taken, so moving an
                // element into a different group at the same depth is still reported.
                if (roomElement == null || curTree[element].Item2 != level || roomElement.Item1 != element.Group)
                    return true;
            }
            return false;
        }

        #region Preview

        /// <summary>
        /// Walks the whole item tree for RoomObject items whose sanitary thumbnail file is not
        /// available, then fills their Thumbnail on a BackgroundWorker thread. A cached image is
        /// reused when there is one; otherwise the object is rendered, frozen and stored in the
        /// cache. The method returns before any rendering is done, and the token is checked only
        /// before each uncached render, so a render in progress finishes.
        /// </summary>
        internal static void GeneratePreviews (ObservableCollection<RoomElementItem> roomElements, CancellationToken token)
        {
            List<RoomElementItem> elementsWithoutPreview = GetRoomElementToGeneratePreview (roomElements);
            // With nothing to render, no worker is started.
            if (elementsWithoutPreview.Count == 0) return;

            var generate3DObjectPreview = new BackgroundWorker ();
            generate3DObjectPreview.DoWork += (sender, e) =>
            {
                foreach (RoomElementItem item in elementsWithoutPreview)
                {
                    // The cache is keyed by the source element, so items rebuilt for the same
                    // element in a later tree reuse the image rendered for an earlier one.
                    if (TryGetCachedImage (item.SourceType, out ImageSource cached))
                        item.Thumbnail = cached;
                    else
                    {
                        RoomObject roomObject = item.SourceType as RoomObject;
                        if (roomObject != null)
                        {
                            // Checked once per object that needs rendering, so a cancellation
                            // stops the loop between renders and leaves the remaining items
                            // without a thumbnail.
                            if (token.IsCancellationRequested) return;
                            // The base icon size is 32 by 32 pixels, and DpiCompensateHelper
                            // adjusts it before it is passed to the renderer.
                            int size = 32;
                            System.Drawing.Size iconSize = new System.Drawing.Size (size, size);
                            // Passes a clone of the object's Object3D together with the
                            // DPI-adjusted size to the named operation. The result is cast to
                            // System.Drawing.Image, so the operation has to return one.
                            var curImage = (System.Drawing.Image)Framework.Get.OperationManager.Execute ("Image ElneNo::GenerateThumbnail(Object3D)",
                                roomObject.Object3D.Clone (),
                                DpiCompensateHelper.CompensateDpi (iconSize));
                            ImageSource converted = WpfImageUtils.ToImageSource (curImage);
                            // Freezing lets the image, created on the worker thread, be used by
                            // WPF on the UI thread; an unfrozen ImageSource stays bound to the
                            // thread that created it.
                            converted.Freeze ();
                            // The image is stored before Thumbnail is assigned, so a tree rebuilt
                            // meanwhile finds it through TryGetCachedImage instead of rendering it
                            // again.
                            lock (m_imageHolder) m_imageHolder[item.SourceType] = converted;
                            item.Thumbnail = converted;
                        }
                    }
                }
            };
            generate3DObjectPreview.RunWorkerAsync ();
        }

        /// <summary>
        /// Reads the cache under the same lock the worker takes for writes, because
        /// GeneratePreviews may be adding entries at the same time.
        /// </summary>
        private static bool TryGetCachedImage (RoomElement element, out ImageSource image)
        {
            lock (m_imageHolder)
                return m_imageHolder.TryGetValue (element, out image);
        }

        /// <summary>
        /// Depth-first walk: each item is checked before its descendants, and every level is
        /// searched, including the children of synthetic header and accessory nodes.
        /// </summary>
        private static List<RoomElementItem> GetRoomElementToGeneratePreview (ObservableCollection<RoomElementItem> roomElements)
        {
            List<RoomElementItem> retItems = new List<RoomElementItem> ();
            foreach (var item in roomElements)
            {
                if (NeedGeneratePreview (item))
                {
                    retItems.Add (item);
                }
                if (item.ChildrenElements.Count > 0)
                {
                    retItems.AddRange (GetRoomElementToGeneratePreview (item.ChildrenElements));
                }
            }
            return retItems;
        }

        /// <summary>
        /// True for RoomObjects whose thumbnail cannot be loaded from disk: no cached thumbnail
        /// name, an empty name, or a file that does not exist. A RoomObject without a
        /// SanitaryObject always qualifies, because the null-conditional read gives a null name.
        /// Items for any other element type never qualify.
        /// </summary>
        private static bool NeedGeneratePreview (RoomElementItem element)
        {
            RoomObject robj = element.SourceType as RoomObject;
            if (robj == null) return false;
            if (robj.SanitaryObject != null && !robj.SanitaryObject.HasCachedThumbnailFileName ())
            {
                return true;
            }
            string thumbnailFileName = robj.SanitaryObject?.ThumbnailFileName;
            if (string.IsNullOrEmpty (thumbnailFileName))
            {
                return true;
            }
            return !File.Exists (thumbnailFileName);
        }

        #endregion Preview

        /// <summary>
        /// Returns RoomElementItems to be used in Tree View.
        /// </summary>
        /// <param name="roomElements">Room elements to search from</param>
        /// <returns></returns>
        public static ObservableCollection<RoomElementItem> GetRoomElements (ObservableCollection<RoomElementItem> roomElements, bool isKitchen)
        {
            // roomElements is the tree currently shown. It is read only in the non-grouped
            // layouts, to save expand states before the replacement is built. After each build the
            // nesting snapshot for that view is taken again, so IsRoomObjectNestingLevelChanged
            // compares against the tree returned here.
            ObservableCollection<RoomElementItem> retItems = null;

            if (isKitchen)
            {
                // The kitchen and the room view have separate grouping settings, and Sort checks
                // the same setting again below.
                if (Framework.Get.PritezaSettings.CurrentUserSettings.GroupObjectsInSideExplorerKitchen)
                {
                    retItems = GetGrouppedKitchenRoomElements ();
                }
                else
                {
                    // Top-level items with children are recorded here, and SaveTreeViewState
                    // records their descendants, so GetKitchenChildren can restore expansion on
                    // groups that have the same source element.
                    foreach (RoomElementItem item in roomElements)
                    {
                        if (item.ChildrenElements.Any ())
                        {
                            m_itemsStates.Add (item, item.IsExpandedItem);
                        }
                        SaveTreeViewState (item);
                    }
                    retItems = GetNotGroupedKitchenElements ();
                }
                // Only the kitchen maps are reset and refilled. The room-view map keeps its own
                // last snapshot, so each view is compared against its own build.
                m_elementsNestingKitchen.Clear ();
                m_elementsNestingKitchenOrderNumbers.Clear ();
                // skipGroup true starts from top-level elements only; UpdateNesting reaches
                // grouped elements by descending into their groups.
                UpdateNesting (Framework.Get.CurRoom.SortedElements, true, true);
            }
            else
            {
                if (Framework.Get.PritezaSettings.CurrentUserSettings.GroupObjectsInSideExplorer)
                {
                    retItems = GetGrouppedRoomElements ();
                }
                else
                {
                    // Same expand-state capture as in the kitchen branch, so GetChildren can
                    // restore expansion on groups it rebuilds.
                    foreach (RoomElementItem item in roomElements)
                    {
                        if (item.ChildrenElements.Any ())
                        {
                            m_itemsStates.Add (item, item.IsExpandedItem);
                        }
                        SaveTreeViewState (item);
                    }
                    retItems = GetNotGroupedRoomElements ();
                }
                // The third argument defaults to false, so no order numbers are recorded for the
                // room view.
                m_elementsNesting.Clear ();
                UpdateNesting (Framework.Get.CurRoom.SortedElements, true);
            }

            // Sort reads the grouping setting again, so the ordering it applies matches the layout
            // that was just built.
            Sort (retItems, Framework.Get.PritezaSettings.CurrentUserSettings.DefaultRoomElementSortingType, isKitchen);
            return retItems;
        }

        private static ObservableCollection<RoomElementItem> GetNotGroupedRoomElements ()
        {
            // Nested room layout rooted at the top: with no parent, GetChildren skips every
            // element that belongs to a group, and those elements appear under their group
            // instead.
            return GetChildren (Framework.Get.CurRoom.SortedElements, null);
        }

        private static ObservableCollection<RoomElementItem> GetNotGroupedKitchenElements ()
        {
            // Nested kitchen layout, built the same way from the same sorted element list but with
            // the IDM filtering of GetKitchenChildren.
            return GetKitchenChildren (Framework.Get.CurRoom.SortedElements, null);
        }
        /// <summary>
        /// Builds one level of the kitchen tree from RoomObjects and GroupObjects and recurses into
        /// groups. Sanitary objects from a database other than IDM are left out, and so are groups
        /// that contain no IDM object at any depth; RoomObjects without a SanitaryObject pass the
        /// filter. IDM accessories that are not worktop-hole accessories are gathered under one
        /// shared general-accessories node per level instead of being listed directly.
        /// </summary>
        private static ObservableCollection<RoomElementItem> GetKitchenChildren (IEnumerable<RoomElement> roomElements, RoomElementItem parent)
        {
            ObservableCollection<RoomElementItem> retVal = new ObservableCollection<RoomElementItem> ();
            foreach (RoomElement element in roomElements.Where (t => (t is RoomObject || t is GroupObject)))
            {
                RoomObject roomObject = element as RoomObject;
                GroupObject roomGroup = element as GroupObject;

                if (roomObject?.SanitaryObject != null && roomObject.SanitaryObject.DatabaseType != SanitaryDatabaseTypes.IDM)
                    continue;

                // At the top level, grouped elements are skipped because they appear under their
                // group. With a parent, every element passed in is accepted, since the recursive
                // call passes only that group's Children.
                if (element.Group != null && parent == null) continue;

                if (roomGroup != null && !ContainsIDMObject (roomGroup)) continue;

                // A previously rendered preview takes priority over the file thumbnail from
                // GetImage, which can be null.
                ImageSource image;
                if (!TryGetCachedImage (element, out image))
                {
                    image = GetImage (element);
                }
                RoomElementItem item = new RoomElementItem (parent, element, image, false)
                {
                    ShowVisibuilityIcon = true
                };

                if (roomObject?.SanitaryObject != null)
                {
                    IDMObjectData obj = roomObject.SanitaryObject.GetIDMObjectData ();
                    // Worktop-hole accessories stay in the ordinary tree, and every other IDM
                    // accessory is moved into the shared node.
                    if (obj?.IDMObject.BaseType == IDMTypeKeys.Accessory && 
                        !IDMDefaultEquipmentsManager.Instance.IsWorktopHoleAccessory (obj.IDMObject))
                    {
                        // The group is created once and kept in the static field. Its name comes
                        // from FrameworkStrings, and it is never added to the room.
                        if (m_generalAccessories == null)
                        {
                            m_generalAccessories = new GroupObject ();
                            m_generalAccessories.Name = FrameworkStrings.GENERAL_ACCESSORIES;
                        }
                        // The node is looked up among this level's results only, so each level,
                        // whether the top level or a single group, gets at most one accessories
                        // node. Example: three accessories at the top level produce one node with
                        // three children, placed where the first accessory was met and showing
                        // that accessory's image.
                        RoomElementItem generalAccessoriesItem = null;
                        foreach (var nestedItem in retVal)
                        {
                            if (nestedItem.SourceType == m_generalAccessories) generalAccessoriesItem = nestedItem;
                        }

                        if (generalAccessoriesItem == null)
                        {
                            generalAccessoriesItem = new RoomElementItem (parent, m_generalAccessories, image, true)
                            {
                                ShowVisibuilityIcon = true
                            };
                            retVal.Add (generalAccessoriesItem);
                        }
                        generalAccessoriesItem.AddChild (item);
                        // continue skips the normal add, so an accessory appears only inside the
                        // node and never also at its own level.
                        continue;
                    }
                }
                retVal.Add (item);

                if (roomGroup != null)
                {
                    // Restores the expand flag saved from the previous tree by matching source
                    // elements. If several saved items match, the last one met while enumerating
                    // the keys wins.
                    foreach (var keyItem in m_itemsStates.Keys)
                    {
                        if (item.SourceType == keyItem.SourceType)
                        {
                            item.IsExpandedItem = keyItem.IsExpandedItem;
                        }
                    }

                    // Children are built with this item as their parent, so the parent check at
                    // the top of the loop lets the group's members through.
                    item.AddChildren (GetKitchenChildren (roomGroup.Children.Cast<RoomElement> (), item));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Depth-first search for any RoomObject with an IDM sanitary object inside the group or
        /// its nested groups. It returns false for an empty group. Example: a group whose only
        /// child is a subgroup holding one IDM object returns true through the recursive call.
        /// </summary>
        private static bool ContainsIDMObject (GroupObject group)
        {
            foreach (RoomElement child in group.Children.Cast<RoomElement> ())
            {
                RoomObject roomObject = child as RoomObject;
                GroupObject roomGroup = child as GroupObject;

                if (roomObject?.SanitaryObject != null && roomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
                {
                    return true;
                }
                if (roomGroup != null && ContainsIDMObject (roomGroup))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Save expanded states of items with children.
        /// </summary>
        /// <param name="rootItem">Items with children</param>
        private static void SaveTreeViewState (RoomElementItem rootItem)
        {
            // Only descendants are recorded here; the caller adds the root item itself. Leaves are
            // still visited, but they have no children to record.
            foreach (var childItem in rootItem.ChildrenElements)
            {
                if (childItem.ChildrenElements.Any ())
                {
                    m_itemsStates.Add (childItem, childItem.IsExpandedItem);
                }

                SaveTreeViewState (childItem);
            }
        }

        /// <summary>
        /// Room-view counterpart of GetKitchenChildren. It builds one level from Murals,
        /// RoomObjects and GroupObjects and recurses into groups, with no database filtering.
        /// Grouped elements appear only under a parent. Every IDM accessory, worktop-hole
        /// accessories included, goes into the shared general-accessories node.
        /// </summary>
        private static ObservableCollection<RoomElementItem> GetChildren (IEnumerable<RoomElement> roomElements, RoomElementItem parent)
        {
            ObservableCollection<RoomElementItem> retVal = new ObservableCollection<RoomElementItem> ();
            foreach (RoomElement roomElement in roomElements.Where (t => (t is Mural || t is RoomObject || t is GroupObject)))
            {
                if (roomElement.Group != null)
                {
                    if (parent == null) continue;

                    ShowerDrainGroup parentShowerDrain = parent.SourceType as ShowerDrainGroup;
                    // Under a ShowerDrainGroup only its DrainObject is listed. Example: a drain
                    // group holding the drain and two other members yields a single child item,
                    // for the drain.
                    if (parentShowerDrain != null && parentShowerDrain.DrainObject != roomElement) continue;
                }

                ImageSource image;
                if (!TryGetCachedImage (roomElement, out image))
                {
                    image = GetImage (roomElement);
                }
                RoomElementItem item = new RoomElementItem (parent, roomElement, image, false);

                if (roomElement is RoomObject && ((RoomObject)roomElement).SanitaryObject != null)
                {
                    IDMObjectData obj = ((RoomObject)roomElement).SanitaryObject.GetIDMObjectData ();
                    if (obj?.IDMObject.BaseType == IDMTypeKeys.Accessory)
                    {
                        if (m_generalAccessories == null)
                        {
                            m_generalAccessories = new GroupObject ();
                            m_generalAccessories.Name = FrameworkStrings.GENERAL_ACCESSORIES;
                        }
                        RoomElementItem generalAccessoriesItem = null;
                        foreach (var nestedItem in retVal)
                        {
                            if (nestedItem.SourceType == m_generalAccessories) generalAccessoriesItem = nestedItem;
                        }

                        if (generalAccessoriesItem == null)
                        {
                            // Unlike the kitchen variant, the node is not given
                            // ShowVisibuilityIcon; it takes the first accessory's image as its
                            // icon.
                            generalAccessoriesItem = new RoomElementItem (parent, m_generalAccessories, image, true);
                            retVal.Add (generalAccessoriesItem);
                        }
                        generalAccessoriesItem.AddChild (item);
                        continue;
                    }
                }
                retVal.Add (item);

                if (roomElement is GroupObject)
                {
                    // Expand flags are restored from the previous tree by source element, as in
                    // the kitchen builder.
                    foreach (var keyItem in m_itemsStates.Keys)
                    {
                        if (item.SourceType == keyItem.SourceType)
                        {
                            item.IsExpandedItem = keyItem.IsExpandedItem;
                        }
                    }
                    // Recursion runs with this item as the parent, so the nesting of the tree
                    // follows the GroupObject hierarchy to any depth.
                    item.AddChildren (GetChildren (((GroupObject)roomElement).Children.Cast<RoomElement> (), item));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Records each Mural, RoomObject and GroupObject with its parent group and depth in the
        /// snapshot of the chosen view, descending into groups. The top-level call skips grouped
        /// elements so that each one is reached once, through its group. The inner calls pass
        /// false, because inside a group the grouped elements are exactly the ones to record.
        /// </summary>
        private static void UpdateNesting (IEnumerable<RoomElement> roomElements, bool skipGroup = true, bool isKitchen = false)
        {
            foreach (RoomElement roomElement in roomElements.Where (t => (t is Mural || t is RoomObject || t is GroupObject)))
            {
                if (skipGroup && roomElement.Group != null) continue;

                // The depth is not taken from the recursion depth. SetElementNesting works it out
                // by walking up the Group chain from the element's own group.
                SetElementNesting (roomElement, roomElement.Group, 0, isKitchen);

                if (roomElement is GroupObject)
                {
                    UpdateNesting (((GroupObject)roomElement).Children.Cast<RoomElement> (), false, isKitchen);
                }
            }
        }
        /// <summary>
        /// Returns the icon shown before, or instead of, a rendered preview. A sanitary RoomObject
        /// uses its thumbnail JPEG file when the cached name exists and the file is present, and
        /// gets null otherwise, as does a RoomObject without a SanitaryObject. Murals map to a
        /// 32-pixel skin icon by concrete type; groups, other element types and mural types not
        /// listed get the group icon.
        /// </summary>
        private static ImageSource GetImage (RoomElement element)
        {
            if (element is RoomObject roomObj)
            {
                if (roomObj.SanitaryObject != null)
                {
                    if (!roomObj.SanitaryObject.HasCachedThumbnailFileName ())
                    {
                        return null;
                    }
                    if (!File.Exists (roomObj.SanitaryObject.ThumbnailFileName))
                    {
                        return null;
                    }
                    // Decodes the file with ImageUtil.DecodeVsJpeg; a file that exists but yields
                    // no bitmap leaves the item without an icon.
                    System.Drawing.Image bmp = ImageUtil.DecodeVsJpeg (roomObj.SanitaryObject.ThumbnailFileName, true);
                    if (bmp == null) return null;
                    return WpfImageUtils.ToImageSource (bmp);
                }
                return null;
            }
            else if (element is Mural mural)
            {
                // The type checks run in order and the first one that matches picks the icon; a
                // mural matching none of them drops through to the group icon below.
                if (mural is PipeShaftMural)
                    return WpfImageUtils.ToImageSource (Framework.Get.SkinManager.GetIconById ("RoomEditor\\mural_PipeShaft.ico", 32));
                else if (mural is StandardMural)
                    return WpfImageUtils.ToImageSource (Framework.Get.SkinManager.GetIconById ("RoomEditor\\mural_Block.ico", 32));
                else if (mural is ColumnMural)
                    return WpfImageUtils.ToImageSource (Framework.Get.SkinManager.GetIconById ("RoomEditor\\mural_Column.ico", 32));
                else if (mural is CornerMural)
                    return WpfImageUtils.ToImageSource (Framework.Get.SkinManager.GetIconById ("RoomEditor\\mural_Corner.ico", 32));
                else if (mural is RoofCornerMural)
                    return WpfImageUtils.ToImageSource (Framework.Get.SkinManager.GetIconById ("LevelEditor\\RoofCorner.ico", 32));
                else if (mural is FreeMural || mural is VerticalFreeMural || mural is GeometryMural)
                    return WpfImageUtils.ToImageSource (Framework.Get.SkinManager.GetIconById ("RoomEditor\\mural_Free.ico", 32));
                else if (mural is FreeOutlinedMural)
                    return WpfImageUtils.ToImageSource (Framework.Get.SkinManager.GetIconById ("RoomEditor\\mural_FreeDivider.ico", 32));
                else if (mural is NaturalPlate)
                    return WpfImageUtils.ToImageSource (Framework.Get.SkinManager.GetIconById ("RoomEditor\\NatPlateAssistant.ico", 32));
            }

            return WpfImageUtils.ToImageSource (Framework.Get.SkinManager.GetIconById ("RoomEditor\\Group_3D.ico", 32));
        }

        /// <summary>
        /// Walks up the Group chain, adding one per level, and at the top stores the element once
        /// with its direct parent and the counted depth. The stored parent is element.Group; the
        /// group parameter is null by the time anything is stored. Example: an element in group B,
        /// with B inside group A, is called with B, then A, then null, and is stored as (B, 2).
        /// </summary>
        private static void SetElementNesting (RoomElement element, GroupObject group, int level, bool isKitchen)
        {
            if (group == null)
            {
                if (isKitchen)
                {
                    if (!m_elementsNestingKitchen.ContainsKey (element))
                    {
                        // Existing entries are never overwritten, so an element is recorded only
                        // once per snapshot.
                        m_elementsNestingKitchen.Add (element, new Tuple<GroupObject, int> (element.Group, level));
                    }
                    if (!m_elementsNestingKitchenOrderNumbers.ContainsKey (element))
                    {
                        if (element is RoomObject objectRoom)
                        {
                            // The kitchen view also records the order number and hidden flag,
                            // which IsRoomObjectNestingLevelChanged compares later.
                            m_elementsNestingKitchenOrderNumbers.Add (element, new KeyValuePair<string, bool> (objectRoom.OrderNumber, objectRoom.Hidden));
                        }
                    }
                }
                else
                {
                    if (!m_elementsNesting.ContainsKey (element))
                    {
                        m_elementsNesting.Add (element, new Tuple<GroupObject, int> (element.Group, level));
                    }
                }
                return;
            }
            level++;
            SetElementNesting (element, group.Group, level, isKitchen);
        }

        /// <summary>
        /// Computes the same depth as SetElementNesting but returns it instead of storing it: 0 for
        /// a null group, plus one for each ancestor group.
        /// </summary>
        private static int GetElementLevel (GroupObject group, int level)
        {
            if (group == null)
            {
                return level;
            }
            level++;
            return GetElementLevel (group.Group, level);
        }

        /// <summary>
        /// Builds a flat two-level tree for the room view, with one header item per sanitary
        /// category present, each listing the RoomObjects of that category in room order.
        /// Categories are collected in the order first met. Objects with no object type fall into a
        /// single Undefined category created on demand. Header items have no source element, so the
        /// comparers and the search deal with them through Name.
        /// </summary>
        private static ObservableCollection<RoomElementItem> GetGrouppedRoomElements ()
        {
            var retval = new ObservableCollection<RoomElementItem> ();
            var orderedElements = Framework.Get.CurRoom.SortedElements;
            var sanitaryCategories = new List<SanitaryCategory> ();
            SanitaryCategory undefinedCategory = null;
            foreach (var element in orderedElements)
            {
                var roomObject = element as RoomObject;
                if (roomObject == null) continue;
                // Members of a ShowerDrainGroup that have no SanitaryObject do not create a
                // category here.
                if (roomObject.Group is ShowerDrainGroup && roomObject.SanitaryObject == null) continue;
                var objectType = roomObject.SanitaryObject?.GetObjectType ();
                SanitaryCategory category = null;
                if (objectType == null)
                {
                    if (undefinedCategory == null)
                    {
                        List<SanitarySubCategory> undefinedSubCategory = new List<SanitarySubCategory> ();
                        undefinedCategory = new SanitaryCategory (SanitaryCategoryTypes.Undefined, "Undefined", undefinedSubCategory);
                    }
                    category = undefinedCategory;
                }
                else
                {
                    category = objectType.SubCategory.Category;
                }
                // Duplicates are removed using the list's equality check on SanitaryCategory
                // instances, while the second pass below matches objects to a header by category
                // Type.
                if (!sanitaryCategories.Contains (category))
                {
                    sanitaryCategories.Add (category);
                }
            }
            var groupImage = WpfImageUtils.ToImageSource (Framework.Get.SkinManager.GetIconById ("RoomEditor\\Group_3D.ico", 32));
            foreach (var category in sanitaryCategories)
            {
                if (category == null) continue;
                RoomElementItem item = new RoomElementItem (null, null, null, false);
                item.SaniCategory = category;
                item.Name = category.Description;
                item.CollapseImage = true;
                foreach (RoomElement element in orderedElements)
                {
                    RoomObject roomObject = element as RoomObject;
                    if (roomObject == null) continue;
                    var objectType = roomObject.SanitaryObject?.GetObjectType ();
                    // Each header scans every element again, so the cost is headers times
                    // elements. Example: three categories over 50 elements make 150 checks.
                    if ((objectType != null && objectType.SubCategory.Category.Type == category.Type) ||
                        (objectType == null && category.Type == SanitaryCategoryTypes.Undefined))
                    {
                        ImageSource image;
                        if (!TryGetCachedImage (element, out image))
                        {
                            image = GetImage (element);
                        }
                        item.AddChild (new RoomElementItem (item, element, image, false));
                    }
                }
                retval.Add (item);
            }
            return retval;
        }

        /// <summary>
        /// Kitchen counterpart of the grouped layout: one header per IDM base type found, each
        /// listing every RoomObject with IDM data of that type. Non-RoomObjects and objects without
        /// IDM data are left out. Headers for Tap, Worktop, Cooking, Racelette,
        /// WorktopHoleAccessory and Sink start expanded.
        /// </summary>
        private static ObservableCollection<RoomElementItem> GetGrouppedKitchenRoomElements ()
        {
            var retval = new ObservableCollection<RoomElementItem> ();
            List<RoomElement> orderedElements = Framework.Get.CurRoom.SortedElements.ToList ();
            // The list is reversed before both passes, so the header order and the children within
            // each header follow the reverse of the room's sorted order.
            orderedElements.Reverse ();
            var iDMTypeKeys = new List<IDMTypeKeys> ();
            foreach (var element in orderedElements)
            {
                RoomObject roomObject = element as RoomObject;
                if (roomObject == null) continue;
                var iDMObjectData = roomObject.SanitaryObject?.GetIDMObjectData ();
                if (iDMObjectData == null) continue;
                IDMTypeKeys typeKey = iDMObjectData.IDMObject.BaseType;
                if (!iDMTypeKeys.Contains (typeKey))
                {
                    iDMTypeKeys.Add (typeKey);
                }
            }
            foreach (IDMTypeKeys typeKey in iDMTypeKeys)
            {
                RoomElementItem item = new RoomElementItem (null, null, null, false);
                item.IDMTypeKey = typeKey;
                item.Name = IDMStringHelper.GetTypeKeyName (typeKey);
                item.CollapseImage = true;
                item.ShowVisibuilityIcon = true;

                switch (typeKey)
                {
                case IDMTypeKeys.Tap:
                case IDMTypeKeys.Worktop:
                case IDMTypeKeys.Cooking:
                case IDMTypeKeys.Racelette:
                case IDMTypeKeys.WorktopHoleAccessory:
                case IDMTypeKeys.Sink:
                    item.IsExpandedItem = true;
                    break;

                default:
                    break;
                }

                // Each header scans every element again, as in the room-view grouping.
                foreach (RoomElement element in orderedElements)
                {
                    RoomObject roomObject = element as RoomObject;
                    if (roomObject == null) continue;
                    var iDMObjectData = roomObject.SanitaryObject?.GetIDMObjectData ();
                    if (iDMObjectData == null) continue;
                    IDMTypeKeys elementKeyType = iDMObjectData.IDMObject.BaseType;
                    if (typeKey == elementKeyType)
                    {
                        ImageSource image;
                        if (!TryGetCachedImage (element, out image))
                        {
                            image = GetImage (element);
                        }
                        RoomElementItem roomElementItem = new RoomElementItem (item, element, image, false, true);
                        roomElementItem.ShowVisibuilityIcon = true;
                        item.AddChild (roomElementItem);
                    }
                }
                // Called once all children have been added and before the header is put into the
                // result.
                item.InitializeMembers ();
                retval.Add (item);
            }
            return retval;
        }

        /// <summary>
        /// Empties every static cache, rendered thumbnails included. The next GetRoomElements then
        /// starts with no saved expand states, and until a new snapshot is taken
        /// IsRoomObjectNestingLevelChanged reports a change for any room that has elements.
        /// </summary>
        internal static void Clean ()
        {
            m_itemsStates.Clear ();
            m_elementsNesting.Clear ();
            m_elementsNestingKitchen.Clear ();
            m_elementsNestingKitchenOrderNumbers.Clear ();
            lock (m_imageHolder) m_imageHolder.Clear ();
        }
        #region Sorting

        /// <summary>
        /// Orders a freshly built tree in place to match the active layout; the sorting argument is
        /// used only in the room view. Grouped views order their headers by IDM type or by the
        /// user's category order. The nested kitchen view orders items by cabinet run. The nested
        /// room view sorts recursively by the chosen criterion.
        /// </summary>
        internal static void Sort (ObservableCollection<RoomElementItem> roomElements, RoomElementSortingTypes sorting, bool isKitchen)
        {
            if (isKitchen)
            {
                if (Framework.Get.PritezaSettings.CurrentUserSettings.GroupObjectsInSideExplorerKitchen)
                {
                    // Headers follow GetIDMTypeKeyOrder; the children keep the order they were
                    // built in.
                    SortRoomElementByIDMTypeKey (roomElements);

                    foreach (var item in roomElements)
                    {
                        item.UpdateAdditionalInfo ();
                    }
                }
                else
                {
                    List<RoomObject> roomObjects = new List<RoomObject> ();
                    List<RoomObject> bottomCabinets = new List<RoomObject> ();
                    List<RoomObject> wallCabinets = new List<RoomObject> ();

                    // Only IDM sanitary objects that the geometry builder classes as bottom or
                    // wall cabinets take part, and an object that passes both checks is added to
                    // both lists.
                    foreach (RoomObject roomObject in Framework.Get.CurRoom.RoomObjects)
                    {
                        if (roomObject.SanitaryObject != null && roomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
                        {
                            IDMObject iDMObject = roomObject.SanitaryObject.GetIDMObjectData()?.IDMObject;
                            if (iDMObject == null) continue;
                            if (IDMGeometryBuilder.Instance.IsBottomCabinet (iDMObject))
                                bottomCabinets.Add (roomObject);
                            if (IDMGeometryBuilder.Instance.IsWallCabinet (iDMObject))
                                wallCabinets.Add (roomObject);
                        }
                    }

                    List<RoomObject> retVal = new List<RoomObject> ();
                    // The sorter returns groups of connected objects, which are flattened here
                    // with all bottom-cabinet runs first and wall-cabinet runs after.
                    foreach (var roomObjects2 in IDMGeometryBuilder.Instance.SortIDMObjectsByLeftRightConnection (bottomCabinets, false, false, false))
                    {
                        retVal.AddRange (roomObjects2);
                    }
                    foreach (var roomObjects2 in IDMGeometryBuilder.Instance.SortIDMObjectsByLeftRightConnection (wallCabinets, true, false, false))
                    {
                        retVal.AddRange (roomObjects2);
                    }
                    // Reversed because each item is then moved to index 0, so the last one moved
                    // ends up first. Example: [B1, B2, W1, W2] becomes [W2, W1, B2, B1], and
                    // moving those to the top in turn leaves B1, B2, W1, W2 at the head of the
                    // list.
                    retVal.Reverse ();

                    foreach (var item in retVal)
                    {
                        // The whole top-level item that contains the cabinet at any depth is
                        // moved, matched by ID, so a group holding a cabinet moves as a unit.
                        // Items holding no listed cabinet stay after the moved ones, in their
                        // previous relative order.
                        var curItem = GetRoomObjectItem (roomElements, item);
                        if (curItem != null)
                            roomElements.Move (roomElements.IndexOf (curItem), 0);
                    }

                    RoomElementItem groupItem = null;
                    foreach (var item in roomElements)
                    {
                        if (item.IsVirtualGroup)
                            groupItem = item;
                        // Inside each top-level group, the group's main object is brought to the
                        // first child position.
                        var mainObject = GetMainObject (item);
                        if (mainObject != null)
                            item.ChildrenElements.Move (item.ChildrenElements.IndexOf (mainObject), 0);
                    }

                    // The last virtual-group item found, such as the general-accessories node, is
                    // sent to the end of the list.
                    if (groupItem != null)
                        roomElements.Move (roomElements.IndexOf (groupItem), roomElements.Count - 1);
                }
            }
            else
            {
                if (Framework.Get.PritezaSettings.CurrentUserSettings.GroupObjectsInSideExplorer)
                {
                    // Headers follow the saved category order, and each header's children are then
                    // sorted by the chosen criterion.
                    SortRoomElementByCatedory (roomElements);

                    foreach (var item in roomElements)
                    {
                        item.UpdateAdditionalInfo ();
                        SortRecursive (item.ChildrenElements, sorting);
                    }
                }
                else
                {
                    SortRecursive (roomElements, sorting);
                }
            }
        }

        /// <summary>
        /// Get main object inside given object(if contains any)
        /// </summary>
        /// <param name="elements">group item</param>
        /// <returns>item with main ituation</returns>
        private static RoomElementItem GetMainObject (RoomElementItem elements)
        {
            // Only group items can have a main object. IDMUtils picks which RoomObject it is, and
            // the direct child item holding that same instance is returned; deeper descendants are
            // not searched.
            GroupObject group = elements.SourceType as GroupObject;
            if (group != null)
            {
                RoomObject mainObject = IDMUtils.GetMainRoomObjectOfGroup (group);
                if (mainObject == null) return null;
                foreach (var item in elements.ChildrenElements)
                {
                    if (item.SourceType as RoomObject == mainObject)
                        return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Get roomObject item
        /// </summary>
        /// <param name="roomElements">items to search from</param>
        /// <param name="roomObject">roomObject item</param>
        /// <returns>item with roomObject</returns>
        private static RoomElementItem GetRoomObjectItem (ObservableCollection<RoomElementItem> roomElements, RoomObject roomObject)
        {
            foreach (var element in roomElements)
            {
                // The first top-level item whose subtree holds the object is returned.
                if (ContainsRoomObject (element, roomObject)) return element;
            }
            return null;
        }

        /// <summary>
        /// Contols if item contains roomObject
        /// </summary>
        /// <param name="item">group/object to search from</param>
        /// <param name="roomObject">room object</param>
        /// <returns></returns>
        private static bool ContainsRoomObject (RoomElementItem item, RoomObject roomObject)
        {
            // The match is by ID rather than by reference, so an item for a different instance
            // with the same ID also matches. The search covers the item's whole subtree.
            RoomObject containedRoomObject = item.SourceType as RoomObject;
            if (containedRoomObject != null && containedRoomObject.ID == roomObject.ID) return true;
            foreach (var containedElement in item.ChildrenElements)
            {
                if (ContainsRoomObject (containedElement, roomObject)) return true;
            }
            return false;
        }

        /// <summary>
        /// Sort elements by IDMTypeKey order.
        /// </summary>
        /// <param name="roomElements">items to sort</param>
        private static void SortRoomElementByIDMTypeKey (ObservableCollection<RoomElementItem> roomElements)
        {
            // Moves headers to the front in the order of GetIDMTypeKeyOrder. Headers whose type is
            // not in that order keep their relative positions after the ordered ones. Example:
            // headers Sink, Tap, Worktop with an order listing Worktop then Sink end up as
            // Worktop, Sink, Tap.
            var iDMTypeKeys = GetIDMTypeKeyOrder ();
            int index = 0;
            for (int i = 0; i < iDMTypeKeys.Count; i++)
            {
                RoomElementItem item = GetRoomElementItemByIDMTypeKey (roomElements, iDMTypeKeys[i]);
                if (item == null) continue;
                if (roomElements.Count <= index) continue;
                roomElements.Move (roomElements.IndexOf (item), index);
                index++;
            }
        }

        /// <summary>
        /// Get the roomElement from RoomElements with IDMTypeKey
        /// </summary>
        /// <param name="roomElements">from items to search</param>
        /// <param name="iDMTypeKeys">roomElement's IDMTypeKey</param>
        /// <returns>item with given IDMTypeKey</returns>
        private static RoomElementItem GetRoomElementItemByIDMTypeKey (ObservableCollection<RoomElementItem> roomElements, IDMTypeKeys iDMTypeKeys)
        {
            foreach (var item in roomElements)
            {
                // Only header items carry an IDMTypeKey, and the first header with the requested
                // key is returned.
                if (item.IDMTypeKey != null)
                {
                    if (item.IDMTypeKey.Value == iDMTypeKeys) return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Get sorted category list for Kitchen previews
        /// </summary>
        /// <returns>returns ordered category list</returns>
        private static List<IDMTypeKeys> GetIDMTypeKeyOrder ()
        {
            // Cabinet types come before equipment types; IDMSeriesSorter decides the order within
            // each list.
            var retVal = new List<IDMTypeKeys> ();
            retVal.AddRange (IDMSeriesSorter.Instance.GetCabinetTypes ());
            retVal.AddRange (IDMSeriesSorter.Instance.GetEquipmentTypes ());
            return retVal;
        }

        /// <summary>
        /// Sort elements to Category
        /// </summary>
        /// <param name="roomElements">items to sort</param>
        private static void SortRoomElementByCatedory (ObservableCollection<RoomElementItem> roomElements)
        {
            // Same move-to-front scheme as the IDM sort, driven by the user's saved category
            // order. Categories missing from the setting stay after the listed ones.
            var categoryOrder = GetCategoryOrder ();
            int index = 0;
            for (int i = 0; i < categoryOrder.Count; i++)
            {
                RoomElementItem item = GetRoomElementItemByCategory (roomElements, categoryOrder[i]);
                if (item == null) continue;
                if (roomElements.Count <= index) continue;
                roomElements.Move (roomElements.IndexOf (item), index);
                index++;
            }
        }

        /// <summary>
        /// Get the roomElement from RoomElements with SanitaryCategory
        /// </summary>
        /// <param name="roomElements">from items to search</param>
        /// <param name="sanitaryCategoryType">roomElement's SanitaryCategory</param>
        /// <returns>item with given SanitaryCategory</returns>
        private static RoomElementItem GetRoomElementItemByCategory (ObservableCollection<RoomElementItem> roomElements, SanitaryCategoryTypes sanitaryCategoryType)
        {
            // Returns the first header whose category Type matches; items without a category are
            // skipped.
            foreach (var item in roomElements)
            {
                if (item.SaniCategory != null)
                {
                    if (item.SaniCategory.Type == sanitaryCategoryType) return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Get sorted category list for previews
        /// </summary>
        /// <returns>returns ordered category list</returns>
        private static List<SanitaryCategoryTypes> GetCategoryOrder ()
        {
            // Parses the semicolon-separated setting into category types. Names must match
            // exactly, including case, and unknown or empty entries are dropped. Example:
            // "Sanitary;Heating;foo" yields Sanitary, Heating.
            var retVal = new List<SanitaryCategoryTypes> ();
            var order = Framework.Get.PritezaSettings.CurrentUserSettings.OrderGroupsInSideExplorer.Split (';');
            foreach (var orderItem in order)
            {
                switch (orderItem)
                {
                case "Accessory":
                    retVal.Add (SanitaryCategoryTypes.Accessory);
                    break;

                case "Armature":
                    retVal.Add (SanitaryCategoryTypes.Armature);
                    break;

                case "Decoration":
                    retVal.Add (SanitaryCategoryTypes.Decoration);
                    break;

                case "Electrical":
                    retVal.Add (SanitaryCategoryTypes.Electrical);
                    break;

                case "Furniture":
                    retVal.Add (SanitaryCategoryTypes.Furniture);
                    break;

                case "Heating":
                    retVal.Add (SanitaryCategoryTypes.Heating);
                    break;

                case "Sanitary":
                    retVal.Add (SanitaryCategoryTypes.Sanitary);
                    break;

                case "Storage":
                    retVal.Add (SanitaryCategoryTypes.Storage);
                    break;

                case "Undefined":
                    retVal.Add (SanitaryCategoryTypes.Undefined);
                    break;

                default:
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Sorts a copy of the list with the chosen comparer, then replays that order onto the
        /// observable collection with Move, so bound views get move notifications rather than a
        /// reset. It then recurses into every item's children. Date sorting goes to SortByDate
        /// instead, and any other unhandled type leaves the order as it is.
        /// </summary>
        private static void SortRecursive (ObservableCollection<RoomElementItem> roomElements, RoomElementSortingTypes sorting)
        {
            if (sorting == RoomElementSortingTypes.Date)
            {
                SortByDate (roomElements);
                return;
            }

            var roomElementList = new List<RoomElementItem> (roomElements);
            switch (sorting)
            {
            case RoomElementSortingTypes.Type:
                // List.Sort is not stable, so items that compare as equal may swap places between
                // runs.
                roomElementList.Sort (CompareRoomElementByType);
                break;

            case RoomElementSortingTypes.Name:
                roomElementList.Sort (CompareRoomElementByName);
                break;

            case RoomElementSortingTypes.Size:
                roomElementList.Sort (CompareRoomElementBySize);
                break;

            case RoomElementSortingTypes.Poligons:
                roomElementList.Sort (CompareRoomElementByPoligons);
                break;
            }

            for (int i = 0; i < roomElementList.Count; i++)
            {
                // Moving the i-th sorted item to position i, from first to last, leaves the
                // positions before i untouched, so after the loop the collection matches the
                // sorted copy.
                roomElements.Move (roomElements.IndexOf (roomElementList[i]), i);
            }

            foreach (var item in roomElements)
            {
                item.UpdateAdditionalInfo ();
                SortRecursive (item.ChildrenElements, sorting);
            }
        }

        /// <summary>
        /// RoomObjects come before everything else, and GroupObjects before Murals. Items of the
        /// same concrete type sort by the virtual-group flag, false first, and then by Name. If
        /// either item has no source element, only Name is compared. Any other pair returns 1,
        /// placing x after y.
        /// </summary>
        private static int CompareRoomElementByType (RoomElementItem x, RoomElementItem y)
        {
            if (x.SourceType == null || y.SourceType == null)
                return x.Name.CompareTo (y.Name);

            if (x.SourceType is RoomObject && !(y.SourceType is RoomObject))
                return -1;
            if (x.SourceType is GroupObject && y.SourceType is Mural)
                return -1;

            if (x.SourceType?.GetType () == y.SourceType?.GetType ())
            {
                if (x.IsVirtualGroup != y.IsVirtualGroup)
                    return x.IsVirtualGroup.CompareTo (y.IsVirtualGroup);
                return x.Name.CompareTo (y.Name);
            }

            return 1;
        }

        private static int CompareRoomElementByName (RoomElementItem x, RoomElementItem y)
        {
            return x.Name.CompareTo (y.Name);
        }

        /// <summary>
        /// Larger width times height times thickness comes first. Example: a 2×1×1 element sorts
        /// before a 1×1×1 one, because comparing 1 to 2 gives a negative result.
        /// </summary>
        private static int CompareRoomElementBySize (RoomElementItem x, RoomElementItem y)
        {
            if (x.SourceType == null || y.SourceType == null)
                return x.Name.CompareTo (y.Name);

            var xVolume = x.SourceType.Width * x.SourceType.Height * x.SourceType.Thickness;
            var yVolume = y.SourceType.Width * y.SourceType.Height * y.SourceType.Thickness;

            return yVolume.CompareTo (xVolume);
        }

        private static int CompareRoomElementByPoligons (RoomElementItem x, RoomElementItem y)
        {
            if (x.SourceType == null || y.SourceType == null)
                return x.Name.CompareTo (y.Name);
            // Descending by PoligonsQuantity; items without a source element fall back to
            // comparing Name.
            return y.PoligonsQuantity.CompareTo (x.PoligonsQuantity);
        }

        #endregion Sorting

        /// <summary>
        /// Filters only the top level. A top-level item is kept, whole and unchanged, when it or
        /// any descendant matches, so the non-matching children of a kept group stay visible. A
        /// null or empty search returns the same collection instance that was passed in.
        /// </summary>
        internal static ObservableCollection<RoomElementItem> Search (ObservableCollection<RoomElementItem> m_roomElements, string search)
        {
            if (String.IsNullOrEmpty (search)) return m_roomElements;
            var retVal = new ObservableCollection<RoomElementItem> ();
            foreach (var roomElement in m_roomElements)
            {
                if (IsObjectSuitableRecursive (search, roomElement))
                    retVal.Add (roomElement);
            }
            return retVal;
        }
        private static bool IsObjectSuitableRecursive (string search, RoomElementItem obj)
        {
            // Stops at the first match in the subtree; a match anywhere below makes the ancestor
            // count as matching.
            if (IsObjectSuitable (search, obj)) return true;
            foreach (var childElement in obj.ChildrenElements)
            {
                if (IsObjectSuitableRecursive (search, childElement)) return true;
            }
            return false;
        }

        private static bool IsObjectSuitable (string search, RoomElementItem obj)
        {
            // A case-insensitive substring match on Name, and for RoomObjects also on OrderNumber.
            // Example: "ab" matches the name "Cabinet", or an order number containing "AB".
            if (obj.Name.ToLower ().Contains (search.ToLower ())) return true;

            RoomObject roomObject = obj.SourceType as RoomObject;
            if (roomObject == null) return false;
            string orderNr = roomObject.OrderNumber;
            if (String.IsNullOrEmpty (orderNr)) return false;
            if (orderNr.ToLower ().Contains (search.ToLower ())) return true;
            return false;
        }

        /// <summary>
        /// Sort method called when toolbar item sorted by date was clicked
        /// </summary>
        /// <param name="roomElements">roomelements to sort</param>
        private static void SortByDate (ObservableCollection<RoomElementItem> roomElements)
        {
            // The reference order comes from a freshly built nested room tree, whose order follows
            // the room's SortedElements, and the displayed items are moved to match it.
            var sortedRoomElements = GetNotGroupedRoomElements ();
            SortByDate (sortedRoomElements, roomElements);
        }

        /// <summary>
        /// Helper for SortByDate
        /// </summary>
        /// <param name="sortedRoomElements"></param>
        /// <param name="roomElements"></param>
        private static void SortByDate (ObservableCollection<RoomElementItem> sortedRoomElements, ObservableCollection<RoomElementItem> roomElements)
        {
            // Aligns roomElements to sortedRoomElements level by level. A level whose item count
            // differs from the reference is left as it is, together with everything below it.
            // Items are matched by source element reference, and items without one are not moved.
            if (sortedRoomElements == null ||
                roomElements == null ||
                sortedRoomElements.Count != roomElements.Count) return;

            for (int i = 0; i < sortedRoomElements.Count; i++)
            {
                var dateRoomElement = sortedRoomElements[i];
                int indexOfItem = GetIndexOf (dateRoomElement, roomElements);
                if (indexOfItem != -1)
                {
                    var childrenOfMovedItem = roomElements[indexOfItem].ChildrenElements;
                    var childrenOfDatedItem = sortedRoomElements[i].ChildrenElements;
                    // The children collections are taken before the Move and then aligned
                    // recursively. UpdateAdditionalInfo runs on every item after each move, so a
                    // level of n matched items triggers n×n updates.
                    roomElements.Move (indexOfItem, i);
                    foreach (var item in roomElements)
                    {
                        item.UpdateAdditionalInfo ();
                    }
                    SortByDate (childrenOfDatedItem, childrenOfMovedItem);
                }
            }
        }

        private static int GetIndexOf (RoomElementItem sortedRoomElement, ObservableCollection<RoomElementItem> roomElements)
        {
            // Returns the index of the first item with the same source element, or -1 when nothing
            // matches or the reference item has no source element.
            if (sortedRoomElement.SourceType == null) return -1;
            foreach (var item in roomElements)
            {
                if (item.SourceType == sortedRoomElement.SourceType)
                    return roomElements.IndexOf (item);
            }
            return -1;
        }


        #region SortCategory

        internal static bool CanMoveUpCategory (ObservableCollection<RoomElementItem> roomElements, SanitaryCategory saniCategory)
        {
            var list = new List<SanitaryCategoryTypes> ();
            foreach (var item in roomElements)
            {
                if (item.SaniCategory != null)
                {
                    list.Add (item.SaniCategory.Type);
                }
            }

            var index = list.IndexOf (saniCategory.Type);
            // The position counts only header items that have a category. The result is false when
            // the category is not shown or is already first.
            if (index == -1 || index == 0) return false;
            return true;
        }

        internal static bool CanMoveDownCategory (ObservableCollection<RoomElementItem> roomElements, SanitaryCategory saniCategory)
        {
            var list = new List<SanitaryCategoryTypes> ();
            foreach (var item in roomElements)
            {
                if (item.SaniCategory != null)
                {
                    list.Add (item.SaniCategory.Type);
                }
            }

            var index = list.IndexOf (saniCategory.Type);
            // The result is false when the category is not shown or is already the last header
            // with a category.
            if (index == -1 || index == list.Count - 1) return false;
            return true;
        }

        internal static void MoveUpCategory (ObservableCollection<RoomElementItem> roomElements, SanitaryCategory saniCategory)
        {
            // The items themselves are not reordered. The saved category order is rewritten so the
            // category sits just before the header currently shown above it, and the tree follows
            // this the next time it is sorted. Example: saved Sanitary;Heating;Storage with
            // Storage shown below Heating: Storage is removed, Heating is found at 1, Storage is
            // inserted there, giving Sanitary;Storage;Heating.
            var order = GetCategoryOrder ();
            SanitaryCategoryTypes? upperIndex = null;
            for (int i = 1; i < roomElements.Count; i++)
            {
                if (roomElements[i].SaniCategory.Type == saniCategory.Type)
                {
                    upperIndex = roomElements[i - 1].SaniCategory.Type;
                    break;
                }
            }
            if (upperIndex == null) return;
            // A category that is not yet in the saved order is simply inserted; Remove then has
            // nothing to remove.
            order.Remove (saniCategory.Type);
            var index = order.IndexOf (upperIndex.Value);
            // If the neighbouring category is missing from the saved order, the moved category is
            // inserted at position 1. That is second place, or the end of the list when fewer than
            // two entries remain.
            if (index == -1) index = Math.Min (1, order.Count);
            order.Insert (index, saniCategory.Type);
            UpdateSettings (order);
        }

        /// <summary>
        /// Writes the order back as semicolon-separated names, spelled as GetCategoryOrder parses
        /// them, with no trailing separator. Example: Sanitary, Storage gives "Sanitary;Storage",
        /// and an empty list gives an empty setting.
        /// </summary>
        private static void UpdateSettings (List<SanitaryCategoryTypes> order)
        {
            string newString = string.Empty;
            foreach (var item in order)
            {
                switch (item)
                {
                case SanitaryCategoryTypes.Accessory:
                    newString = newString + "Accessory;";
                    break;

                case SanitaryCategoryTypes.Armature:
                    newString = newString + "Armature;";
                    break;

                case SanitaryCategoryTypes.Decoration:
                    newString = newString + "Decoration;";
                    break;

                case SanitaryCategoryTypes.Electrical:
                    newString = newString + "Electrical;";
                    break;

                case SanitaryCategoryTypes.Furniture:
                    newString = newString + "Furniture;";
                    break;

                case SanitaryCategoryTypes.Heating:
                    newString = newString + "Heating;";
                    break;

                case SanitaryCategoryTypes.Sanitary:
                    newString = newString + "Sanitary;";
                    break;

                case SanitaryCategoryTypes.Storage:
                    newString = newString + "Storage;";
                    break;

                case SanitaryCategoryTypes.Undefined:
                    newString = newString + "Undefined;";
                    break;
                }
            }
            Framework.Get.PritezaSettings.CurrentUserSettings.OrderGroupsInSideExplorer = newString.TrimEnd (';');
        }

        internal static void MoveDownCategory (ObservableCollection<RoomElementItem> roomElements, SanitaryCategory saniCategory)
        {
            // Mirror of MoveUpCategory: it reads the header shown below and reinserts the category
            // just after that neighbour in the saved order. Example: saved
            // Sanitary;Heating;Storage, moving Heating down past Storage: after removal the order
            // is Sanitary;Storage, Storage is at 1, and Heating goes to 2, giving
            // Sanitary;Storage;Heating.
            var order = GetCategoryOrder ();
            SanitaryCategoryTypes? upperIndex = null;
            for (int i = 0; i < roomElements.Count - 1; i++)
            {
                if (roomElements[i].SaniCategory.Type == saniCategory.Type)
                {
                    upperIndex = roomElements[i + 1].SaniCategory.Type;
                    break;
                }
            }
            if (upperIndex == null) return;
            order.Remove (saniCategory.Type);
            var index = order.IndexOf (upperIndex.Value);
            // If the neighbour is missing from the saved order, index 1 is used, so the insert
            // lands at position 2, or at the end of a list with fewer than two entries.
            if (index == -1) index = 1;
            order.Insert (Math.Min (index + 1, order.Count), saniCategory.Type);
            UpdateSettings (order);
        }
        #endregion
        #endregion Public static methods

    }
}
