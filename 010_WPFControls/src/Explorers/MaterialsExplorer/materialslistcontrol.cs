/*
 * Shows the materials used in the current room as a tree in a WPF explorer panel. Textured-region
 * materials come first, then one parent node per room object and per aperture holding its part
 * materials, then the countertop materials. BuildTreeView rebuilds the bound collection only when
 * NeedRebuildList finds changed counts, names or parts; it keeps expansion states and the last
 * selection, then starts a cancellable background task that renders room-object thumbnails and
 * posts them back through the Dispatcher. Selection flows both ways: tree clicks set the global
 * material selector, and selector changes (guarded by m_updatingFromTree) select the matching
 * child node. Context-menu actions and drag and drop collect material/owner tuples and hand them
 * to change, paste or exchange commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using NineRays.Obfuscator;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Edition;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.Materials;
using Priteza.Framework.Materials.MaterialsInfo;
using Priteza.Framework.Materials.Selection;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using WPFControls.Explorers.AperturesExplorer;
using Priteza.Utils.WPF;
using Priteza.Datamodel.Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using WPFControls.Actions;
using ImageSource = System.Windows.Media.ImageSource;


namespace WPFControls.Explorers.MaterialsExplorer
{
    [NotObfuscateAttribute]
    public partial class MaterialsListControl : ExplorerBase
    {

        #region private membes

        /// <summary>
        /// Part-material items for each room object, rebuilt from MaterialsHelper infos on every
        /// rebuild. AreModifiedObjects3DInRoom compares them with fresh infos and updates their
        /// parts in place.
        /// </summary>
        private readonly Dictionary<RoomObject, List<Object3DMaterialItem<RoomObject>>> m_roomObjectMaterials = new Dictionary<RoomObject, List<Object3DMaterialItem<RoomObject>>>();
        /// <summary>
        /// Same structure as m_roomObjectMaterials, but keyed by aperture. GetAperturesChildren
        /// turns it into parent nodes.
        /// </summary>
        private readonly Dictionary<Aperture, List<Object3DMaterialItem<Aperture>>> m_apertureMaterials = new Dictionary<Aperture, List<Object3DMaterialItem<Aperture>>>();
        /// <summary>
        /// Countertop items are added straight to the top level of the tree, not under a parent
        /// node.
        /// </summary>
        private List<Object3DMaterialItem<CounterTopMural>> m_countertopMaterials = new List<Object3DMaterialItem<CounterTopMural>>();
        /// <summary>
        /// Collection bound to the tree. Each rebuild assigns a new collection, possibly replaced
        /// again by the search result, and rebinds ItemsSource to it.
        /// </summary>
        private ObservableCollection<MaterialItem> m_materials;
        /// <summary>
        /// Anchor of the selection. Its SourceType is sent to the material selector, re-marked
        /// after a rebuild, used as the drag payload and stored by Copy.
        /// </summary>
        private MaterialItem m_lastSelectedMaterial;
        /// <summary>
        /// Current selection. A plain click replaces it with one item and a Ctrl-click toggles
        /// membership. UpdateSelection mirrors it onto the items' IsSelectedItem flags.
        /// </summary>
        private readonly List<MaterialItem> m_selectedMaterials;
        /// <summary>
        /// Avatar cache per Material, filled lazily by GetImage(Material). Only non-null images are
        /// stored, so a failed generation is tried again on the next request.
        /// </summary>
        private readonly Dictionary<Material, ImageSource> m_imageHolder;
        /// <summary>
        /// Rendered thumbnails per room object, added on the UI thread by the preview task so that
        /// later rebuilds reuse them.
        /// </summary>
        private readonly Dictionary<RoomObject, ImageSource> m_roomObjectPreviewHolder;
        /// <summary>
        /// Reentrancy guard set for the duration of BuildTreeView. SetSelectedMaterial also checks
        /// it, so clicks are ignored while the tree is being refilled.
        /// </summary>
        private bool m_onBuildingListView;
        /// <summary>
        /// Measurement system at the last rebuild. When the current one differs,
        /// UpdateSelectionFromView refreshes the area values of region items.
        /// </summary>
        private MeasurementSystem m_explorerMeasurementSystem;
        /// <summary>
        /// Expansion state of parent nodes, captured from the old items just before a rebuild. It
        /// is matched by BaseElement in RestoreItemStates and emptied at the end of each rebuild.
        /// </summary>
        private readonly Dictionary<MaterialItem, bool> m_itemsStates;
        /// <summary>
        /// Keeps SubscribeEvents from attaching UpdateSelectionFromView twice.
        /// </summary>
        private bool handlersAttached;
        /// <summary>
        /// Snapshot of the room object count at the last rebuild. NeedRebuildList compares it with
        /// the live count.
        /// </summary>
        private int m_numberOfElementsInRoom;
        /// <summary>
        /// Snapshot of the level's aperture count, used like m_numberOfElementsInRoom.
        /// </summary>
        private int m_numberOfAperturesInRoom;
        /// <summary>
        /// Tree-relative point of the last mouse press. A drag starts only after the pointer has
        /// moved 20 units away from it.
        /// </summary>
        private Point m_initialPositionOfMouse;
        private ExplorerMaterialDragWrapper m_explorerMaterialDragWrapper;
        /// <summary>
        /// Set just before this control assigns the selector's CurSelection, so that the resulting
        /// change callback returns once without reselecting anything.
        /// </summary>
        private bool m_updatingFromTree;
        /// <summary>
        /// Material stored by Copy and applied by Paste. Paste is offered in the context menu only
        /// while this is non-null.
        /// </summary>
        private Material m_copiedMaterial;


        #endregion

        #region constructor

        /// <summary>
        /// The document-closed, edition-loaded and selector-changed handlers are attached for the
        /// control's lifetime. Document modification is attached separately through
        /// SubscribeEvents.
        /// </summary>
        public MaterialsListControl()
        {
            InitializeComponent();
            m_materials = new ObservableCollection<MaterialItem>();
            m_imageHolder = new Dictionary<Material, ImageSource>();
            m_roomObjectPreviewHolder = new Dictionary<RoomObject, ImageSource>();
            m_selectedMaterials = new List<MaterialItem>();
            m_itemsStates = new Dictionary<MaterialItem, bool>();
            // The same DPI compensation is applied to the tree, the context menu and the
            // empty-list label so their sizes stay consistent.
            LayoutUtils.CompensateDpiScaling(this, m_treeViewMain);
            ExplorerContextMenu = (ContextMenu)TryFindResource("m_contextMenu");
            LayoutUtils.CompensateDpiScaling((this), this.ExplorerContextMenu);
            LayoutUtils.CompensateDpiScaling(this, m_labelNoElements);
            this.InitStringResources();
            Get.DocumentManager.OnClosedMainDocument += CleanExplorer;
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
            Get.MaterialSelector.CurrSelectionChanged += OnMaterialSelectorCurrSelectionChanged;
        }
        /// <summary>
        /// Each document modification then runs UpdateSelectionFromView, which may rebuild the
        /// tree. The flag makes repeated calls harmless.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!handlersAttached)
            {
                ChangeManager.ModifyingDocumentEvent += UpdateSelectionFromView;
                handlersAttached = true;
            }
        }

        public override void UnsubscribeEvents()
        {
            // The flag is reset in either case, so a later SubscribeEvents attaches the handler
            // again.
            if (ChangeManager.ModifyingDocumentEvent != null)
            {
                ChangeManager.ModifyingDocumentEvent -= UpdateSelectionFromView;
            }
            handlersAttached = false;
        }
        /// <summary>
        /// Also called from OnEditionManager_EditionLoadedEvent, so the empty-list text follows the
        /// loaded edition.
        /// </summary>
        private void InitStringResources()
        {
            m_labelNoElements.Content = FrameworkStrings.NO_TILES;
        }
        #endregion


        public override void ShowList()
        {
            base.ShowList();

            m_labelNoElements.Visibility = Visibility.Hidden;
        }

        public override void ShowNoElements()
        {
            base.ShowNoElements();

            m_labelNoElements.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Rebuilds only while visible. Because force is false, NeedRebuildList still decides
        /// whether the items are recreated.
        /// </summary>
        public override void RefreshExplorer()
        {
            base.RefreshExplorer();

            if (IsVisible)
            {
                BuildTreeView();
            }
        }

        /// <summary>
        /// Disposes the top-level items and the room-object and countertop part items, then empties
        /// the caches, the selection and the context menu. It also cancels any running preview
        /// task. It runs when the main document closes, and from UpdateSelectionFromView when the
        /// panel is hidden or there is no room, so the next rebuild starts from nothing.
        /// </summary>
        private void CleanExplorer()
        {
            foreach (var material in m_materials)
            {
                material.Dispose();
            }

            m_materials.Clear();
            if (m_roomObjectMaterials != null)
            {
                foreach (var materialItem in m_roomObjectMaterials)
                {
                    foreach (var object3DMaterialItem in materialItem.Value)
                    {
                        object3DMaterialItem.Dispose();
                    }
                }
                m_roomObjectMaterials?.Clear();
            }

            if (m_countertopMaterials != null)
            {
                foreach (var material in m_countertopMaterials)
                {
                    material.Dispose();
                }
                m_countertopMaterials.Clear();
            }
            
            // Cancelling stops the preview task at its next check, and thumbnails already queued
            // on the dispatcher are dropped.
            TokenSource?.Cancel();
            m_imageHolder.Clear();
            m_selectedMaterials.Clear();
            m_lastSelectedMaterial = null;
            m_roomObjectPreviewHolder?.Clear();
            m_itemsStates?.Clear();
            m_apertureMaterials?.Clear();
            m_explorerMaterialDragWrapper?.Dispose();
            m_explorerMaterialDragWrapper = null;
            ExplorerContextMenu?.Items.Clear();
        }
        /// <summary>
        /// Source for the current preview task. GeneratePreviews replaces it, and it is cancelled
        /// at the start of each rebuild and in CleanExplorer.
        /// </summary>
        public CancellationTokenSource TokenSource { get; set; }

        /// <summary>
        /// Refills the tree in a fixed order: region materials, room-object parents, aperture
        /// parents, countertops. It then restores states, sorts if the user setting is not None,
        /// filters by search and binds. force skips the change check; Search("oak"), for instance,
        /// calls this with force true and keeps only the matching items.
        /// </summary>
        private void BuildTreeView(bool force = false, string search = "")
        {
            if (m_onBuildingListView)
            {
                return;
            }
            // Without a level and a room there is nothing to list, so the empty label is shown and
            // the old items remain in m_materials.
            if (Get.CurLevel == null || Room == null)
            {
                ShowNoElements();
                return;
            }
            if (!force && !NeedRebuildList())
            {
                return;
            }
            // Recorded here so that UpdateSelectionFromView only refreshes area units when no
            // rebuild has already picked up the new system.
            m_explorerMeasurementSystem = Get.CurrentMeasurementSystem;

            //fill the states before we reassigned the m_materials
            foreach (MaterialItem materialItem in m_materials)
            {
                // Only parent nodes (items with children) carry an expansion state worth keeping.
                // They are keyed by the old item and later matched by BaseElement.
                if (materialItem.ChildrenElements != null && materialItem.ChildrenElements.Any())
                {
                    m_itemsStates.Add(materialItem, materialItem.IsExpandedItem);
                }
            }

            // The previous collection stays bound to the tree until ItemsSource is reassigned
            // below.
            m_materials = new ObservableCollection<MaterialItem>();
            try
            {
                // Set inside the try so the finally clears it even if a helper throws.
                m_onBuildingListView = true;
                if (TokenSource != null)
                {
                    // Cancels the previous preview task before new items exist, so thumbnails
                    // posted for the old collection are skipped.
                    TokenSource.Cancel();
                }

                AddTexturedRegionMaterials();

                // Counts are captured before the items are filled. NeedRebuildList compares them
                // with the live counts on the next call.
                m_numberOfElementsInRoom = Room.RoomObjects.Count;
                m_numberOfAperturesInRoom = Get.CurLevel.Apertures.Count;
                AddRoomObjectsMaterial();
                foreach (var itemPair in GetRoomObjectChildren(m_roomObjectMaterials))
                {
                    m_materials.Add(itemPair);
                }

                AddAperturesMaterial();
                foreach (var itemPair in GetAperturesChildren(m_apertureMaterials))
                {
                    m_materials.Add(itemPair);
                }

                AddCountertopsMaterial();
                foreach (var objectMaterial in m_countertopMaterials)
                {

                    // Countertop items get their avatar from the material cache. Room-object
                    // parents use thumbnail files or rendered previews, and aperture parents use
                    // AperturesListControl.
                    if (objectMaterial.Thumbnail == null)
                    {
                        objectMaterial.Thumbnail = GetImage(objectMaterial.SourceType);
                    }

                    m_materials.Add(objectMaterial);
                }
                
                // Runs before sorting and searching, so saved states and the selection are applied
                // to every item, including ones the search later removes.
                RestoreItemStates();

                if (Get.PritezaSettings.CurrentUserSettings.DefaultMaterialSortingType != MaterialSortingTypes.None)
                {
                    MaterialExplorerManager.Sort(m_materials, Get.PritezaSettings.CurrentUserSettings.DefaultMaterialSortingType);
                }

                // Search returns a new collection that replaces m_materials. Previews, selection
                // and menu actions then see only the matching items.
                if (!string.IsNullOrEmpty(search))
                {
                    m_materials = MaterialExplorerManager.Search(m_materials, search);
                }

                m_treeViewMain.ItemsSource = m_materials;

                if (!m_materials.Any())
                {
                    ShowNoElements();
                }
                else
                {
                    ShowList();
                }
                // Cleared so that the next rebuild captures states afresh and does not add a key
                // that is already present.
                m_itemsStates.Clear();

                // Started last, after binding, so the dispatcher callbacks find the items in the
                // current m_materials.
                GeneratePreviews();
            }
            finally
            {
                m_onBuildingListView = false;
            }
        }

        /// <summary>
        /// Applies cached thumbnails on the UI thread and hands only the uncached room objects to a
        /// background task. A new token source is created on every call, even when nothing needs
        /// rendering.
        /// </summary>
        private void GeneratePreviews()
        {
            TokenSource = new CancellationTokenSource();
            CancellationToken token = TokenSource.Token;

            List<RoomObject> targetElements = new List<RoomObject>();
            foreach (MaterialItem materialItem in m_materials)
            {
                // Only top-level items whose BaseElement is a RoomObject (the room-object parent
                // nodes) get previews. Region, aperture and countertop items are skipped.
                RoomObject materialItemData = materialItem.BaseElement as RoomObject;
                if (materialItemData != null)
                {
                    if (m_roomObjectPreviewHolder.ContainsKey(materialItemData))
                    {
                        materialItem.Thumbnail = m_roomObjectPreviewHolder[materialItemData];
                    }
                    else
                    {
                        targetElements.Add(materialItemData);
                    }
                }
            }
            if (targetElements.Count == 0)
            {
                return;
            }
            // Because the token is passed to the Task constructor, a cancellation before the task
            // starts keeps the body from running. After that, the body polls the token itself.
            Task taskToken = new Task(() => GeneratePreviews(token, targetElements), TokenSource.Token);
            taskToken.Start();
        }

        /// <summary>
        /// First re-marks as selected every top-level item whose SourceType == the anchor's
        /// SourceType. Then it copies saved expansion states onto parent items with the same
        /// BaseElement. For example, if the node of a given room object was expanded before the
        /// rebuild, the new node for that room object is expanded again.
        /// </summary>
        private void RestoreItemStates()
        {

            // keep selection
            if (m_lastSelectedMaterial != null)
            {
                foreach (MaterialItem materialItem in m_materials)
                {
                    // Only top-level items are compared, so a selected child item is not re-marked
                    // here.
                    if (materialItem.SourceType == m_lastSelectedMaterial.SourceType)
                    {
                        materialItem.IsSelectedItem = true;
                    }
                }
            }



            foreach (MaterialItem parentMaterialItem in m_materials)
            {
                if (parentMaterialItem.ChildrenElements != null)
                {
                    foreach (KeyValuePair<MaterialItem,bool> itemState in m_itemsStates)
                    {
                        if (parentMaterialItem.BaseElement == itemState.Key.BaseElement)
                        {
                            parentMaterialItem.IsExpandedItem = itemState.Value;
                            foreach (MaterialItem materialItem in parentMaterialItem.ChildrenElements)
                            {
                                // Child avatars are loaded only for parents that had a saved
                                // state. Other children get theirs when their parent is clicked in
                                // OnTreeViewMain_OnPreviewMouseDown.
                                materialItem.Thumbnail = GetImage(materialItem.SourceType);
                            }

                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Runs on a worker thread. For each room object it decodes the thumbnail file when there
        /// is one, and otherwise asks the operation manager to render a 32 by 32 thumbnail. Each
        /// result is posted to the UI thread, and the token is checked before every item and again
        /// in the callback.
        /// </summary>
        private void GeneratePreviews(CancellationToken token, IEnumerable<RoomObject> items)
        {
            foreach (RoomObject item in items)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                System.Drawing.Image previewImage = GetImage(item);
                if (previewImage == null)
                {
                    previewImage = (System.Drawing.Image)Get.OperationManager.Execute("Image ElneNo::GenerateThumbnail(Object3D)",
                       (item.Object3D.Clone()), new System.Drawing.Size(32, 32));
                }

                ImageSource imgSource = previewImage.ToImageSource();
                // Freezing is what lets the ImageSource created on this worker thread be used by
                // the dispatcher callback on the UI thread.
                imgSource.Freeze();

                if (previewImage != null)
                {
                    // Only the System.Drawing image is disposed here. The frozen ImageSource is
                    // the one kept and cached.
                    previewImage.Dispose();
                }

                // This is the room object the dispatcher callback below uses as the cache key and
                // for the item look-up.
                RoomObject itemSaved = item;
                // Queued at ApplicationIdle priority, so it waits for pending UI work. It
                // re-checks the token because a rebuild may have cancelled the task and replaced
                // m_materials in the meantime.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                    m_roomObjectPreviewHolder.Add(itemSaved, imgSource);
                    // Single requires exactly one top-level item with this BaseElement in the
                    // current collection.
                    m_materials.Single(t => t.BaseElement == itemSaved).Thumbnail = imgSource;
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Builds one parent MaterialItem per room object, named by Get.GetObjectName and using the
        /// thumbnail file as its icon when present. The existing part items are appended as its
        /// children. Null or empty input gives an empty collection.
        /// </summary>
        private ObservableCollection<MaterialItem> GetRoomObjectChildren(Dictionary<RoomObject, List<Object3DMaterialItem<RoomObject>>> roomElements)
        {
            var materialItems = new ObservableCollection<MaterialItem>();
            if (roomElements == null || roomElements.Count == 0)
            {
                return materialItems;
            }
            foreach (KeyValuePair<RoomObject, List<Object3DMaterialItem<RoomObject>>> childRoomElements in roomElements)
            {
                var associatedRoomObject = childRoomElements.Key;
                string elementName = Get.GetObjectName(childRoomElements.Key);
                var image = GetImage(childRoomElements.Key)?.ToImageSource();
                MaterialItem rootRoomElement = new MaterialItem(associatedRoomObject, elementName, image);
                materialItems.Add(rootRoomElement);
                foreach (Object3DMaterialItem<RoomObject> object3DMaterialItem in childRoomElements.Value)
                {
                    // Only cache hits are used here, so a rebuild does not generate an avatar for
                    // every part. Missing ones are filled in when the parent is expanded or
                    // clicked.
                    if (object3DMaterialItem.Thumbnail == null && m_imageHolder.ContainsKey(object3DMaterialItem.SourceType))
                    {
                        object3DMaterialItem.Thumbnail = GetImage(object3DMaterialItem.SourceType);
                    }
                    rootRoomElement.ChildrenElements.Add(object3DMaterialItem);
                }
            }
            return materialItems;
        }


        /// <summary>
        /// Same shape as GetRoomObjectChildren, but the icon comes from
        /// AperturesListControl.GetImage and the children are added without thumbnails.
        /// </summary>
        private ObservableCollection<MaterialItem> GetAperturesChildren(Dictionary<Aperture, List<Object3DMaterialItem<Aperture>>> apertures)
        {
            var materialItems = new ObservableCollection<MaterialItem>();
            if (apertures == null || apertures.Count == 0)
            {
                return materialItems;
            }
            foreach (KeyValuePair<Aperture, List<Object3DMaterialItem<Aperture>>> childRoomElements in apertures)
            {
                var associatedAperture = childRoomElements.Key;
                MaterialItem rootRoomElement = new MaterialItem(associatedAperture, Get.GetObjectName(childRoomElements.Key), AperturesListControl.GetImage(childRoomElements.Key));
                materialItems.Add(rootRoomElement);
                foreach (Object3DMaterialItem<Aperture> object3DMaterialItem in childRoomElements.Value)
                {
                    rootRoomElement.ChildrenElements.Add(object3DMaterialItem);
                }
            }
            return materialItems;
        }

        /// <summary>
        /// Returns null when there is no room object, no SanitaryObject or no thumbnail file. The
        /// preview task then renders instead, and GetRoomObjectChildren shows no icon.
        /// </summary>
        private System.Drawing.Image GetImage(RoomObject roomObject)
        {
            if (roomObject?.SanitaryObject == null)
            {
                return null;
            }
            if (File.Exists(roomObject.SanitaryObject.ThumbnailFileName))
            {
                return ImageUtil.DecodeVsJpeg(roomObject.SanitaryObject.ThumbnailFileName, true);
            }
            return null;
        }


        /// <summary>
        /// Adds one RegionMaterialItem per textured-region info, each with its cached or newly
        /// generated avatar.
        /// </summary>
        private void AddTexturedRegionMaterials()
        {
            var infos = MaterialsHelper.GetTexturedRegionsMaterialsInfos();
            foreach (var texturedMaterialInfo in infos)
            {
                m_materials.Add(new RegionMaterialItem(texturedMaterialInfo, GetImage(texturedMaterialInfo.Material)));
            }
        }

        /// <summary>
        /// Clears the target and creates one item list per info key, in the infos' order. Each item
        /// starts without a thumbnail and takes the info's ObjectParts. The target was just cleared
        /// and the infos come from a dictionary, so each key is added once.
        /// </summary>
        private void AddObject3DMaterial<T>(Dictionary<T, List<Object3DMaterialItem<T>>> materials, Dictionary<T, List<Object3DMaterialInfo<T>>> infos)
        {
            materials.Clear();
            foreach (var objectMaterial in infos)
            {
                var list = new List<Object3DMaterialItem<T>>();
                materials.Add(objectMaterial.Key, list);
                foreach (var material in objectMaterial.Value)
                {
                    Object3DMaterialItem<T> object3DMaterialItem = new Object3DMaterialItem<T>(material, null, material.ObjectParts);
                    list.Add(object3DMaterialItem);
                }
            }
        }

        /// <summary>
        /// Flat-list variant used for countertops. It also clears the target first, so repeated
        /// rebuilds do not accumulate items.
        /// </summary>
        private void AddObject3DMaterial<T>(List<Object3DMaterialItem<T>> materials,List<Object3DMaterialInfo<T>> infos)
        {
            materials.Clear();
            foreach (var material in infos)
            {
                Object3DMaterialItem<T> object3DMaterialItem = new Object3DMaterialItem<T>(material, null, material.ObjectParts);
                materials.Add(object3DMaterialItem);
            }
        }

        /// <summary>
        /// Refills m_roomObjectMaterials from the current room-object material infos.
        /// </summary>
        private void AddRoomObjectsMaterial()
        {
            Dictionary<RoomObject, List<Object3DMaterialInfo<RoomObject>>> infos = MaterialsHelper.GetRoomObjectMaterialsInfos();
            AddObject3DMaterial(m_roomObjectMaterials, infos);
        }

        /// <summary>
        /// Refills m_apertureMaterials from the current aperture material infos.
        /// </summary>
        private void AddAperturesMaterial()
        {
            Dictionary<Aperture, List<Object3DMaterialInfo<Aperture>>> infos = MaterialsHelper.GetApertureMaterialsInfos();
            AddObject3DMaterial(m_apertureMaterials, infos);
        }

        /// <summary>
        /// Refills m_countertopMaterials from the current countertop material infos.
        /// </summary>
        private void AddCountertopsMaterial()
        {
            var infos = MaterialsHelper.GetCountertopMaterialsInfos();
            AddObject3DMaterial(m_countertopMaterials, infos);
        }

        /// <summary>
        /// Runs cheap count checks first, then looks up each region material by material and name,
        /// then checks objects and apertures. For example, 3 region items, 2 room-object parents
        /// and 1 aperture parent make 6 top-level items, and 6 - 2 - 1 = 3 matches 3 region infos.
        /// It may also update existing items in place without asking for a rebuild.
        /// </summary>
        private bool NeedRebuildList()
        {
            var usedMaterialInfos = MaterialsHelper.GetTexturedRegionsMaterialsInfos();
            if (usedMaterialInfos.Count != m_materials.Count - m_roomObjectMaterials.Count - m_apertureMaterials.Count)
            {
                return true;
            }

            if (m_numberOfElementsInRoom != Room.RoomObjects.Count)
            {
                return true;
            }

            if (m_numberOfAperturesInRoom != Get.CurLevel.Apertures.Count)
            {
                return true;
            }

            foreach (var regionMaterialInfo in usedMaterialInfos)
            {
                var material = regionMaterialInfo.Material;
                RegionMaterialItem foundItem = null;
                foreach (var item in m_materials)
                {
                    var materialItem = item as RegionMaterialItem;
                    if (materialItem != null && materialItem.SourceType.Equals(material) && materialItem.Name == regionMaterialInfo.Name)
                    {
                        foundItem = materialItem;
                        break;
                    }
                }

                if (foundItem == null)
                {
                    return true;
                }


                // A region whose material hash or area changed is updated in place. For example,
                // an area going from 4 to 5 only calls UpdateItem, and the list stays as it is.
                if (material.GetHashCode() != foundItem.SourceTypeHashCode || regionMaterialInfo.Area != foundItem.Area)
                {
                    UpdateItem(foundItem, regionMaterialInfo);
                }
            }

            // Checked last because these comparisons walk every part. They also refresh the object
            // parts of unchanged items as a side effect.
            if (AreModifiedRoomObjectsInRoom())
            {
                return true;
            }

            if (AreModifiedAperturesInRoom())
            {
                return true;
            }
            return false;
        }

        private bool AreModifiedRoomObjectsInRoom()
        {
            var roomObjectMaterialInfos = MaterialsHelper.GetRoomObjectMaterialsInfos();
            return AreModifiedObjects3DInRoom(roomObjectMaterialInfos, m_roomObjectMaterials);
        }

        private bool AreModifiedAperturesInRoom()
        {
            var apertureMaterialInfos = MaterialsHelper.GetApertureMaterialsInfos();
            return AreModifiedObjects3DInRoom(apertureMaterialInfos, m_apertureMaterials);
        }

        /// <summary>
        /// Returns true when the key counts or keys differ, when a key's item count differs, or
        /// when an item's material has no matching info or its name differs from the item's
        /// Description. For matched items, UpdateObjectPart refreshes the parts in place. Once it
        /// returns true, the rebuild recreates all items anyway.
        /// </summary>
        private bool AreModifiedObjects3DInRoom<T>(Dictionary<T, List<Object3DMaterialInfo<T>>> infos, Dictionary<T, List<Object3DMaterialItem<T>>> objectMaterials)
        {
            // For example, 3 room objects with materials now against 2 stored keys gives 3 != 2,
            // so it returns true at once.
            if (infos.Count != objectMaterials.Count)
            {
                return true;
            }
            
            foreach (var roomObjectMaterialInfo in infos)
            {
                if (!objectMaterials.ContainsKey(roomObjectMaterialInfo.Key))
                {
                    return true;
                }

                var roomMaterialItems = objectMaterials[roomObjectMaterialInfo.Key];
                if (roomMaterialItems.Count != roomObjectMaterialInfo.Value.Count)
                {
                    return true;
                }

                foreach (var materialItem in roomMaterialItems)
                {
                    Object3DMaterialInfo<T> info = null;
                    foreach (var roomObjectInfo in roomObjectMaterialInfo.Value)
                    {
                        if (roomObjectInfo.Material.Equals(materialItem.SourceType))
                        {
                            if (roomObjectInfo.Material.Name != materialItem.Description)
                            {
                                return true;
                            }
                            info = roomObjectInfo;
                            break;
                        }
                    }

                    if (info == null)
                    {
                        return true;
                    }
                    materialItem.UpdateObjectPart(info.ObjectParts);
                }
            }

            return false;
        }

        /// <summary>
        /// Reinitializes the item from the new info and avatar, then sets its area from the same
        /// info.
        /// </summary>
        private void UpdateItem(RegionMaterialItem materialItem, TexturedMaterialInfo actualMaterial)
        {
            materialItem.InitializeProperties(actualMaterial, GetImage(actualMaterial.Material));
            materialItem.SetArea(actualMaterial.Area);
        }

        /// <summary>
        /// Looks the material up in m_imageHolder first and otherwise generates an avatar. Only a
        /// non-null result is cached, so the first request for a material generates and stores its
        /// avatar, later requests reuse it, and a null result returns null again next time.
        /// </summary>
        private ImageSource GetImage(Material material)
        {
            ImageSource img ;
            if (m_imageHolder.TryGetValue(material, out img))
            {
                return img;
            }
            
            var image = MaterialManager.AvatarGenerator.Generate(material);
            if (image != null)
            {
                img = image.ToImageSource();
                m_imageHolder.Add(material, img);
            }

            return img;
        }


        /// <summary>
        /// A drag starts while the left button is held, once the pointer is 20 or more units from
        /// the press point and the item under it is the anchor. The header cast means only region
        /// material items can be dragged; for any other item the null anchor check returns first.
        /// </summary>
        private void OnTreeViewItem_MouseMove(object sender, MouseEventArgs e)
        {
            var currentPosition = e.GetPosition(m_treeViewMain);
            var moveVector = m_initialPositionOfMouse - currentPosition;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // For example, a press at (10,10) and a move to (22,26) give a vector of (-12,-16)
                // with length 20. That is not below 20, so the drag goes ahead.
                if (moveVector.Length < 20)
                {
                    return;
                }
                var treeViewItem = GetTreeViewItemClicked((FrameworkElement)e.OriginalSource, m_treeViewMain);
                if (treeViewItem == null)
                {
                    return;
                }

                if (m_lastSelectedMaterial != treeViewItem.Header as RegionMaterialItem)
                {
                    return;
                }
                // Any previous payload is disposed before a new one is built. CleanExplorer
                // disposes the last one.
                m_explorerMaterialDragWrapper?.Dispose();
                if (m_lastSelectedMaterial == null)
                {
                    return;
                }
                var headerItem = (RegionMaterialItem)treeViewItem.Header;
                m_explorerMaterialDragWrapper = new ExplorerMaterialDragWrapper(m_lastSelectedMaterial.SourceType, headerItem.RegionUVTransform);
                // DragDrop.DoDragDrop returns only when the drag operation ends. The payload
                // carries the anchor's material and the item's RegionUVTransform.
                DragDrop.DoDragDrop(m_treeViewMain, m_explorerMaterialDragWrapper, DragDropEffects.Link);
            }
        }           

        /// <summary>
        /// Records the press point for the drag threshold. A click on a parent node only loads
        /// missing child avatars and leaves the selection alone. A leaf click updates the local
        /// selection and the global selector, with Ctrl for multi-selection and the right button
        /// marking a context-menu click.
        /// </summary>
        private void OnTreeViewMain_OnPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            m_initialPositionOfMouse = e.GetPosition(m_treeViewMain);
            TreeViewItem treeViewItem = GetTreeViewItemClicked((FrameworkElement)e.OriginalSource, m_treeViewMain);
            if (treeViewItem == null)
            {
                return;
            }

            bool isMultiSelect = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            bool showContextMenu = (e.RightButton == MouseButtonState.Pressed);

            MaterialItem materialItem = treeViewItem.Header as MaterialItem;
            if (materialItem == null)
            {
                return;
            }

            if (materialItem.ChildrenElements != null && materialItem.ChildrenElements.Count > 0)
            {
                foreach (MaterialItem childMaterial in materialItem.ChildrenElements)
                {
                    if (childMaterial.Thumbnail == null)
                    {
                        childMaterial.Thumbnail = GetImage(childMaterial.SourceType);
                    }
                }

                return;
            }
         
            UpdateSelectionFromTree(treeViewItem.Header as MaterialItem, isMultiSelect, showContextMenu);
        }


        /// <summary>
        /// Rebuilds the context menu on each right click. For room-object and aperture parent nodes
        /// the menu stays empty. Paste is enabled only after a Copy. The item is read from
        /// DataContext here, not from Header.
        /// </summary>
        private void OnItemRightMouseClick(object sender, MouseButtonEventArgs e)
        {
            ExplorerContextMenu.Items.Clear();
            m_initialPositionOfMouse = e.GetPosition(m_treeViewMain);
            var treeViewItem = GetTreeViewItemClicked((FrameworkElement)e.OriginalSource, m_treeViewMain);
            if (treeViewItem == null)
            {
                return;
            }

            var materialItem = treeViewItem.DataContext as MaterialItem;
            if (materialItem == null)
            {
                return;
            }

            if (materialItem.BaseElement is RoomObject || materialItem.BaseElement is Aperture)
            {
                return;
            }

            MaterialsActionsWrapper wrapper = new MaterialsActionsWrapper();
            wrapper.EnabledPasteItem = m_copiedMaterial != null;
            wrapper.CreateItems();
            AddItemsToContextMenu(wrapper.GetItems());
        }

        private void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();
        }

        /// <summary>
        /// Order matters: SetSelectedMaterial updates m_lastSelectedMaterial, which
        /// SetMaterialSelection then reads.
        /// </summary>
        private void UpdateSelectionFromTree(MaterialItem selectedMaterial, bool multiselection, bool showContextMenu)
        {
            SetSelectedMaterial(selectedMaterial, multiselection, showContextMenu);
            SetMaterialSelection(selectedMaterial);
        }

        private void SetSelectedMaterial(MaterialItem selectedMaterial, bool multiselection, bool showContextMenu)
        {
            if (m_onBuildingListView)
            {
                return;
            }

            // A right click on one member of a multi-selection keeps the whole selection, so the
            // menu action applies to all of them. With three items selected, right-clicking the
            // second leaves all three selected.
            if (showContextMenu && 
                m_selectedMaterials.Count > 1 &&
                m_selectedMaterials.Contains(selectedMaterial))
            {
                return;
            }

            if (multiselection)
            {
                MultiselectItems(selectedMaterial);
            }
            else
            {
                SelectSingleItem(selectedMaterial);
            }

            UpdateSelection();
        }
        /// <summary>
        /// Region and countertop items pass a new TexturedRegion as the region. Room-object parts
        /// pass their ObjectPart, and aperture parts pass their ObjectPart plus the parent
        /// aperture. The material sent is the anchor's, not necessarily selectedMaterial's.
        /// </summary>
        private void SetMaterialSelection(MaterialItem selectedMaterial)
        {
            object region = new TexturedRegion();
            Object3DMaterialItem<RoomObject> objectMaterial = selectedMaterial as Object3DMaterialItem<RoomObject>;
            object objectParent = null;
            if (objectMaterial != null)
            {
                region = objectMaterial.ObjectPart;
            }
            else
            {
                Object3DMaterialItem<Aperture> apertureMaterial = selectedMaterial as Object3DMaterialItem<Aperture>;
                if (apertureMaterial != null)
                {
                    region = apertureMaterial.ObjectPart;
                    objectParent = apertureMaterial.Parent;
                }
            }

            // The flag is consumed by the next CurrSelectionChanged callback, which then returns
            // without reselecting in the tree.
            m_updatingFromTree = true;
            Get.MaterialSelector.CurSelection = new MaterialSelection(m_lastSelectedMaterial.SourceType, region, 
                MaterialSelectionType.PickedPart, true, selectedMaterial.MaterialOwner, objectParent);
        }

        /// <summary>
        /// Mirrors an outside selection change into the tree. It finds the owning room object or
        /// aperture, looks for its parent node among the tree's items, and selects the first child
        /// with an equal material, expanding the parent. Selections with no such owner leave the
        /// tree unchanged, and the global selector is not written back.
        /// </summary>
        private void OnMaterialSelectorCurrSelectionChanged(object sender, EventArgs e)
        {
            if (m_updatingFromTree)
            {
                m_updatingFromTree = false;
                return;
            }
            Material region = Get.MaterialSelector.CurSelection?.Material;
            if (region == null)
            {
                return;
            }

            AbstractChild associatedObject = GetCurSelectionAssociatedObject();
            
            if (associatedObject != null)
            {
                foreach (MaterialItem materialItem in m_treeViewMain.Items)
                {
                    if (materialItem.ChildrenElements != null && 
                        materialItem.ChildrenElements.Count != 0 &&
                        materialItem.BaseElement == associatedObject)
                    {
                        {
                            foreach (MaterialItem childItem in materialItem.ChildrenElements)
                            {
                                if (childItem.SourceType.Equals(region))
                                {
                                    materialItem.IsExpandedItem = true;
                                    SetSelectedMaterial(childItem, false, false);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries RoomObject first, then Aperture, then the Parent of a TransformableGeometry.
        /// Anything else gives null.
        /// </summary>
        private AbstractChild GetCurSelectionAssociatedObject()
        {
            AbstractChild objectCandidate = Get.MaterialSelector.CurSelection.AssociatedObject as RoomObject;
            if (objectCandidate != null)
            {
                return objectCandidate;
            }
            objectCandidate = Get.MaterialSelector.CurSelection.AssociatedObject as Aperture;
            if (objectCandidate != null)
            {
                return objectCandidate;
            }
            return (Get.MaterialSelector.CurSelection.AssociatedObject as TransformableGeometry)?.Parent;
        }

        /// <summary>
        /// Runs on every document modification. When the panel is hidden or there is no room it
        /// clears everything. Otherwise it rebuilds if needed, refreshes area units if they
        /// changed, and makes the item matching the selector's material the anchor.
        /// </summary>
        private void UpdateSelectionFromView()
        {
            if (!IsVisible || Room == null)
            {
                CleanExplorer();
                return;
            }
            if (m_onBuildingListView)
            {
                return;
            }
            BuildTreeView();
            
            // BuildTreeView records the measurement system when it rebuilds, so this branch runs
            // only when the units changed without a rebuild.
            if (m_explorerMeasurementSystem != Get.CurrentMeasurementSystem)
            {
                UpdateItemsAfterChangingMeasurementSystem();
                m_explorerMeasurementSystem = Get.CurrentMeasurementSystem;
            }

            if (Get.MaterialSelector.CurSelection != null && m_materials.Any())
            {
                // Only m_selectedMaterials and the anchor change here. The IsSelectedItem flags
                // are left as they are.
                MaterialItem selectedItem = GetSelectedItem();
                SelectSingleItem(selectedItem);
            }
        }

        /// <summary>
        /// Searches top-level items first, then the children of each, and falls back to the first
        /// item. Parent nodes have a null SourceType and are skipped by the first check. The caller
        /// ensures m_materials is not empty and CurSelection is not null.
        /// </summary>
        private MaterialItem GetSelectedItem()
        {
            foreach (var item in m_materials)
            {
                if (item.SourceType != null && item.SourceType.Equals(Get.MaterialSelector.CurSelection.Material))
                {
                    return item;
                }

                if (item.ChildrenElements != null)
                {
                    foreach (var childItem in item.ChildrenElements)
                    {
                        if (childItem.SourceType.Equals(Get.MaterialSelector.CurSelection.Material))
                        {
                            return childItem;
                        }
                    }
                }
            }
            return m_materials[0];
        }

        /// <summary>
        /// Clears IsSelectedItem on top-level and child items, then sets it for each item in
        /// m_selectedMaterials, so the flags match the list exactly over those two levels.
        /// </summary>
        private void UpdateSelection()
        {
            foreach (var item in m_materials)
            {
                if (item.IsSelectedItem)
                {
                    item.IsSelectedItem = false;
                }

                if (item.ChildrenElements != null)
                {
                    foreach (var childItem in item.ChildrenElements)
                    {
                        childItem.IsSelectedItem = false;
                    }
                }
            }

            foreach (var item in m_selectedMaterials)
            {
                item.IsSelectedItem = true;
            }
        }

        /// <summary>
        /// Passes each region item's stored area back to SetArea, the same call used when an area
        /// changes, so the item can refresh its value under the new measurement system.
        /// </summary>
        private void UpdateItemsAfterChangingMeasurementSystem()
        {
            foreach (var materialItem in m_materials)
            {
                RegionMaterialItem item = materialItem as RegionMaterialItem;
                if (item != null)
                {

                    item.SetArea(item.Area);
                }
            }
        }

        /// <summary>
        /// The single item becomes both the whole selection and the anchor.
        /// </summary>
        private void SelectSingleItem(MaterialItem selItem)
        {
            m_selectedMaterials.Clear();
            m_selectedMaterials.Add(selItem);
            m_lastSelectedMaterial = selItem;
        }

        /// <summary>
        /// Ctrl-click toggles membership, but the last remaining item cannot be removed. With
        /// {A,B}, Ctrl-clicking B leaves {A} and makes A the anchor; Ctrl-clicking A then changes
        /// nothing.
        /// </summary>
        private void MultiselectItems(MaterialItem selectedMaterial)
        {
            if (m_selectedMaterials.Contains(selectedMaterial))
            {
                if (m_selectedMaterials.Count > 1)
                {
                    m_selectedMaterials.Remove(selectedMaterial);
                    m_lastSelectedMaterial = m_selectedMaterials.Last();
                }
            }
            else
            {
                m_selectedMaterials.Add(selectedMaterial);
                m_lastSelectedMaterial = selectedMaterial;
            }
        }

        /// <summary>
        /// Translates the clicked element's top-left corner into tree coordinates, hit-tests there
        /// and walks up the visual parents to the nearest TreeViewItem. It returns null when there
        /// is none.
        /// </summary>
        private TreeViewItem GetTreeViewItemClicked(UIElement sender, UIElement treeView)
        {
            Point ptMouse = sender.TranslatePoint(new Point(0, 0), treeView);
            DependencyObject visualHit = treeView.InputHitTest(ptMouse) as DependencyObject;
            while (visualHit != null && !(visualHit is TreeViewItem))
            {
                visualHit = VisualTreeHelper.GetParent(visualHit);
            }
            return visualHit as TreeViewItem;
        }

        #region CONTEXT MENU
        /// <summary>
        /// The menu item's Tag carries the action data. Change actions open the library browser
        /// and, on OK, build a region material and collect targets (every match for Change All,
        /// otherwise each selected item). Copy stores the anchor's material, and Paste collects
        /// every match. InvokeMaterialChanged is raised for every action.
        /// </summary>
        private void OnMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = e.OriginalSource as MenuItem;
            var itemData = menuItem.Tag as MaterialsActionItemData;

            ChangeSelectionActionItemData changeActionItemData = itemData as ChangeSelectionActionItemData;
            // Because of the short-circuit &&, the library browser opens only for change actions.
            if (changeActionItemData != null && MaterialLibraryBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RegionMaterial newMaterial = MaterialsHelper.CreateRegionMaterial(MaterialLibraryBrowser.GetResultMaterialObject());
                List<Tuple<Material, MaterialOwner>> changedMaterialsWithOwners = new List<Tuple<Material, MaterialOwner>>();
                List<Tuple<Material, Aperture>> changedApertureMaterials = new List<Tuple<Material, Aperture>>();
                if (itemData is ChangeAllActionItemData)
                {
                    AddAllMaterialsToBeChanged(changedMaterialsWithOwners, changedApertureMaterials);
                }
                else
                {
                    foreach (var selectedMaterial in m_selectedMaterials)
                    {
                        AddMaterialToBeChanged(selectedMaterial, changedMaterialsWithOwners, changedApertureMaterials);
                    }
                }
                changeActionItemData.ChangeMaterial(newMaterial, changedMaterialsWithOwners, changedApertureMaterials);
            }

            if (itemData is CopyActionItemData)
            {
                m_copiedMaterial = m_lastSelectedMaterial?.SourceType;
            }

            PasteActionItemData pasteActionItemData = itemData as PasteActionItemData;
            if (pasteActionItemData != null)
            {
                List<Tuple<Material, MaterialOwner>> materialsWithOwners = new List<Tuple<Material, MaterialOwner>>();
                List<Tuple<Material, Aperture>> apertureMaterials = new List<Tuple<Material, Aperture>>();
                AddAllMaterialsToBeChanged(materialsWithOwners, apertureMaterials);
                pasteActionItemData.PasteMaterial(m_copiedMaterial, materialsWithOwners, apertureMaterials);
            }

            itemData.InvokeMaterialChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Parent nodes (null SourceType) contribute the materials inside their 3D object, and for
        /// a StandardAperture also its transformable parts, that match a selected material. Leaf
        /// items contribute when they are selected or share a material with a selected item, once
        /// per such selected item. Aperture part materials found through parents go into
        /// materialsWithOwners with the Aperture owner.
        /// </summary>
        private void AddAllMaterialsToBeChanged(List<Tuple<Material, MaterialOwner>> materialsWithOwners, List<Tuple<Material, Aperture>> apertureMaterials)
        {
            foreach (var materialItem in m_materials)
            {
                if (materialItem.SourceType == null)
                {
                    RoomObject roomObjectHeader = materialItem.BaseElement as RoomObject;
                    if (roomObjectHeader != null)
                    {
                        materialsWithOwners.AddRange(GetSameMaterials(roomObjectHeader.Object3D, MaterialOwner.RoomObject));
                    }
                    else
                    {
                        Aperture apertureHeader = materialItem.BaseElement as Aperture;
                        if (apertureHeader != null)
                        {
                            materialsWithOwners.AddRange(GetSameMaterials(apertureHeader.Object3D, MaterialOwner.Aperture));
                            StandardAperture standardAperture = apertureHeader as StandardAperture;
                            if (standardAperture != null)
                            {
                                foreach (TransformableGeometry geometry in standardAperture.TransformableParts)
                                {
                                    materialsWithOwners.AddRange(GetSameMaterials(geometry.Geometry, MaterialOwner.Aperture));
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (var selectedMaterial in m_selectedMaterials)
                    {
                        if (materialItem == selectedMaterial || IsSameMaterials(selectedMaterial.SourceType, materialItem.SourceType))
                        {
                            AddMaterialToBeChanged(materialItem, materialsWithOwners, apertureMaterials);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the first material has a template name, only template names are compared. Otherwise
        /// Equals decides. For example, two materials both from template "Tile" match even when
        /// they are different objects.
        /// </summary>
        private bool IsSameMaterials(Material material1, Material material2)
        {
            if (!string.IsNullOrEmpty(material1.TemplateName))
            {
                return material1.TemplateName == material2.TemplateName;
            }
            return material2.Equals(material1);
        }

        /// <summary>
        /// Returns one tuple per pair of a material in the object and a selected material that
        /// matches it, each tagged with the given owner.
        /// </summary>
        private List<Tuple<Material, MaterialOwner>> GetSameMaterials(Priteza.Geom3D.Objects3d.Object3D object3D, MaterialOwner owner)
        {
            List<Tuple<Material, MaterialOwner>> materialsWithOwners = new List<Tuple<Material, MaterialOwner>>();
            foreach (var materialObejct3D in MaterialsHelper.GetMaterialObjects(object3D))
            {
                foreach (var selectedMaterial in m_selectedMaterials)
                {
                    if (IsSameMaterials(selectedMaterial.SourceType, materialObejct3D.Material))
                    {
                        materialsWithOwners.Add(new Tuple<Material, MaterialOwner>(materialObejct3D.Material, owner));
                    }
                }
            }
            return materialsWithOwners;
        }

        /// <summary>
        /// Aperture-owned items go to apertureMaterials together with their parent aperture. An
        /// Aperture owner on any other item type adds nothing, and other owners go to
        /// materialsWithOwners.
        /// </summary>
        private void AddMaterialToBeChanged(MaterialItem materialItem, List<Tuple<Material, MaterialOwner>> materialsWithOwners, List<Tuple<Material, Aperture>> apertureMaterials)
        {
            if (materialItem.MaterialOwner == MaterialOwner.Aperture)
            {
                Object3DMaterialItem<Aperture> apertureMaterialItem = materialItem as Object3DMaterialItem<Aperture>;
                if (apertureMaterialItem != null)
                {
                    apertureMaterials.Add(new Tuple<Material, Aperture>(materialItem.SourceType, apertureMaterialItem.Parent));
                }
            }
            else
            {
                materialsWithOwners.Add(new Tuple<Material, MaterialOwner>(materialItem.SourceType, materialItem.MaterialOwner));
            }
        }

        /// <summary>
        /// Marks the drop as handled with the Move effect. It then replaces the material matching
        /// the target item's material and owner with the dragged anchor's material. Dropping onto
        /// the dragged item itself, or with no anchor, does nothing.
        /// </summary>
        private void OnTreeViewItem_Drop(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
            e.Handled = true;
            TreeViewItem treeViewItem = GetNearestContainer(e.OriginalSource as UIElement);
            if (treeViewItem == null)
            {
                return;
            }
            MaterialItem headerItem = (MaterialItem)treeViewItem.Header;
            if (m_lastSelectedMaterial == null || m_lastSelectedMaterial == headerItem)
            {
                return;
            }

            ApertureCommands.MaterialCommands.ExchangeMaterials(MaterialsHelper.GetSameMaterials(new Tuple<Material, MaterialOwner>(headerItem.SourceType, headerItem.MaterialOwner)), m_lastSelectedMaterial.SourceType);

        }

        /// <summary>
        /// Walks up the visual tree from the drop source until it reaches a TreeViewItem or runs
        /// out of parents.
        /// </summary>
        private TreeViewItem GetNearestContainer(UIElement element)
        {
            TreeViewItem container = element as TreeViewItem;
            while ((container == null) && (element != null))
            {
                element = VisualTreeHelper.GetParent(element) as UIElement;
                container = element as TreeViewItem;
            }
            return container;
        }
        #endregion


        #region search & sort
        /// <summary>
        /// Forces a rebuild filtered by the text. An empty text skips filtering and shows every
        /// item.
        /// </summary>
        public void Search(string searchText)
        {
            BuildTreeView(true, searchText);
        }

        /// <summary>
        /// Forces a rebuild, which sorts using the user's default material sorting setting.
        /// </summary>
        public void Sort(MaterialSortingTypes sort)
        {
            BuildTreeView(true);
        }
        #endregion
    }
}
