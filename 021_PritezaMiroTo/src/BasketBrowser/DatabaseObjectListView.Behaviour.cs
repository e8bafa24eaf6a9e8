namespace Priteza.MiroTo.BasketBrowser
{
    #region Using

    #region BCL

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    #endregion

    #region Datamodel

    using Priteza.Datamodel.Architect.GroupObjects;
    using Priteza.Datamodel.Database;
    using Priteza.Datamodel.Document.Basket;
    using Priteza.Datamodel.Priteza.Datamodel.Database;

    #endregion

    #region Internal

    using Priteza.Framework.Command;
    using Priteza.Framework.DB.Managers;
    using Priteza.Framework.Diagnostics.Analyser;
    using Priteza.Framework.Document;
    using Priteza.Framework.Sanitary.IDM.Helpers;
    using Priteza.Framework.Skin.Controls;
    using Priteza.Framework.UI;
    using Priteza.Framework.UI.Messages;
    using Priteza.Framework.UI.Tools;
    using Priteza.Framework.Util;
    using Priteza.Framework.XmlSerializers;
    using Priteza.Framework.XmlSerializers.SanitaryLayout;
    using Priteza.MiroTo.Configurator;
    using Priteza.MiroTo.SelectionBasket;

    using Datamodel = Priteza.Datamodel;
    using Sanitary = Priteza.Datamodel.Architect.SanitaryObjects;
    using Framework = Priteza.Framework;


    #endregion

    #endregion

    public partial class DatabaseObjectListView : System.Windows.Forms.UserControl
    {
        #region Behaviour

        /// <summary>
        /// Double-clicking acts on the current selection. The item's database type decides the work
        /// mode to switch to and how the item is placed or applied. Most branches switch mode
        /// before placing, so the placing code runs in the target mode.
        /// </summary>
        private void HandleDatabaseObjectDoubleClick(object sender)
        {
            // With no selection there is nothing to act on, and no usage is recorded.
            if (imageListView.SelectedItem == null)
            {
                return;
            }

            IDatabaseObject dbObject = ((System.Windows.Forms.ListViewItem)imageListView.SelectedItem).Tag as IDatabaseObject;
            // Items whose tag is not a database object are ignored without recording usage.
            if (dbObject == null)
            {
                return;
            }

            
            if (dbObject.DatabaseType == DatabaseTypes.SanitaryItems)
            {
                ISanitaryDatabaseObject sanitaryDatabase = dbObject as ISanitaryDatabaseObject;
                var sanitaryObj = sanitaryDatabase?.SanitaryObject;
                if (sanitaryObj != null)
                {
                    ChangeWorkMode(sender, WorkModes.SanitarySetup);

                    // The recent-list operation may not be registered in every configuration, so
                    // its existence is checked before it is executed.
                    string operationString = "void ElneNo::AddToRecentSanitary(ISanitary)";

                    if (Framework.Get.OperationManager.Exist(operationString))
                    {
                        Framework.Get.OperationManager.Execute(operationString, sanitaryObj);
                    }

                    // Selection happens after the mode change and after the recent-list update.
                    EventProcessor.OnSelectSanitary(sanitaryObj);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.KitchenPieces)
            {
                var sanitaryDatabase = dbObject as ISanitaryDatabaseObject;
                var sanitaryObj = sanitaryDatabase?.SanitaryObject;
                if (sanitaryObj != null)
                {
                    ChangeWorkMode(sender, WorkModes.KitchenPieceEditor);
                    var kitchenDbObject = dbObject as KitchenDatabaseObject;

                    // Holding Alt forces an exchange of the existing main group even when the item
                    // is not marked for exchange on double-click. Otherwise the item is only
                    // selected.
                    if (Control.ModifierKeys.HasFlag(Keys.Alt) || (kitchenDbObject != null && kitchenDbObject.ExchangeOnDoubleClick))
                    {
                        // This falls back to the room's main group. It is narrowed to the matching
                        // type only when the product type carries a type key.
                        var mainIDMGroup = IDMUtils.GetMainIDMGroupObject(Framework.Get.CurRoomObject);
                        var idm = sanitaryObj.ProductType as Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMProductType;
                        if (idm != null)
                        {
                            mainIDMGroup = IDMUtils.GetMainIDMGroupObject(Framework.Get.CurRoomObject,
                                (Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys)idm.TypeKey);
                        }
                        Framework.Get.OperationManager.Execute("RoomObject ElneNo::ExchangeSanitaryObject(RoomObject, ISanitary)", mainIDMGroup, sanitaryObj);
                        // The custom filter is refreshed from the current room after the exchange,
                        // so the list reflects the room's new contents.
                        KitchenDatabaseManager.SetCustomFilterObject(Framework.Get.CurRoomObject);
                    }
                    else
                    {
                        EventProcessor.OnSelectSanitary(sanitaryObj);
                    }
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Floors)
            {
                var floorDbObject = dbObject as TileDatabaseObject;
                Datamodel.Tiles.Tile tileObject = floorDbObject.Tile;
                
                // In tile composition mode the tile goes into the current composition, and the
                // mode stays unchanged. Every other mode switches to tiling first.
                if (Framework.Get.UIManager.WorkMode == WorkModes.TileComposition)
                {
                    Framework.Get.OperationManager.Execute("void RegionEditor::SelectCompositionTile(Tile)", tileObject);
                }
                else
                {
                    ChangeWorkMode(sender, WorkModes.Tiling);

                    // The mode switch has already happened, so a tile without maps leaves the user
                    // in tiling mode with nothing selected.
                    if (!IsTileMapsExists(tileObject))
                    {
                        return;
                    }

                    // Select tile object
                    if (tileObject != null)
                    {
                        EventProcessor.OnSelectTile(tileObject);
                        // save double click history
                        Serializer.SaveTileHistory(tileObject);
                    }
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Materials)
            {
                // Device mode is kept as it is. The material is still placed below in either case.
                if (Framework.Get.UIManager.WorkMode != WorkModes.DeviceMode) // device mode doesn't have materials now
                {
                    ChangeWorkMode(sender, WorkModes.Materials);  // switch to materials mode
                }
                
                // materials database object
                var materialDbObject = dbObject as Priteza.Datamodel.Priteza.Datamodel.Database.MaterialDatabaseObject;
                if (materialDbObject != null)
                {
                    DragDropHandler.PlaceMaterial(sender, materialDbObject);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.GroutDrafts)
            {
                GroutDatabaseObject groutObject = ((System.Windows.Forms.ListViewItem)imageListView.SelectedItem).Tag as GroutDatabaseObject;
                if (groutObject != null)
                {
#if OTHER_VERSION // another version's document call; here the grout becomes the wall joint colour
                    Framework.Get.Document.PlaceGround(groutObject.Grout, false);
#else
                    Framework.Get.JointSelector.CurrentWallJointColor = groutObject.Grout;
#endif
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Murals)
            {
                MuralDatabaseObject muralObject = ((System.Windows.Forms.ListViewItem)imageListView.SelectedItem).Tag as MuralDatabaseObject;
                if (muralObject != null)
                {
                    DragDropHandler.PlaceMural(sender, muralObject);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.CompositeMurals)
            {
                ChangeWorkMode(sender, WorkModes.Image);

                CustomMuralDatabaseObject customMuralObject = dbObject as CustomMuralDatabaseObject;
                if (customMuralObject != null)
                {
                    DragDropHandler.PlaceGroup(this, customMuralObject.Path);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Aperture)
            {
                ChangeWorkMode(sender, WorkModes.CreateAperture);

                ApertureDatabaseObject appObject = dbObject as ApertureDatabaseObject;
                if (appObject != null)
                {
                    // add in recent apertures
                    Framework.Get.DocumentManager.RecentApertures.AddToRecent(appObject.ApertureType, appObject.Path);

                    // place aperture
                    DragDropHandler.PlaceAperture(appObject);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.TilePatterns)
            {
                ChangeWorkMode(sender, WorkModes.Tiling);

                TileBoardDatabaseObject boaordDBObject = dbObject as TileBoardDatabaseObject;
                if ((boaordDBObject != null) && DragDropHandler.IsWallTileBoardFile(boaordDBObject.Path))
                {
                    DragDropHandler.PlaceWallTileBoardFile(boaordDBObject.Path);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.CustomTilePatterns)
            {
                ChangeWorkMode(sender, WorkModes.Tiling);

                TileCustomPatternDatabaseObject patternDBObject = dbObject as TileCustomPatternDatabaseObject;
                if ((patternDBObject != null) && DragDropHandler.IsTilePatternFile(patternDBObject.Path))
                {
                    DragDropHandler.PlaceTilePattern(patternDBObject.Path);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Project)
            {
                ChangeWorkMode(sender, WorkModes.DocumentSettings);                

                ProjectDatabaseObject proDBObject = dbObject as ProjectDatabaseObject;
                if (proDBObject != null)
                {
                    // Confirm load file
                    var ownerForm = FindForm();
                    // The user confirms before the current project is replaced. Cancel stops here,
                    // after the switch to document settings has already happened.
                    DialogResult confirmLoad = MainPritezaOperations.AskUserToSaveProjectIfNeeded(ownerForm);
                    if (confirmLoad == DialogResult.Cancel)
                    {
                        return;
                    }

                    // Try to load file
                    Framework.UI.DragDropHandler.LoadProjecteFile(proDBObject, ownerForm);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.QuickRoom)
            {
                // get open room configuration
                var qrDBObject = ((System.Windows.Forms.ListViewItem)imageListView.SelectedItem).Tag as QuickRoomDatabaseObject;

                // A template project opens as a project of its own. Any other quick room is
                // created inside the current document by its ID.
                if (qrDBObject.IsTemplateProject)
                {
                    MainPritezaOperations.OpenProjectFromQuickRoomTemplate(qrDBObject.ID);
                }
                else
                {
                    Framework.Get.OperationManager.Execute("void LevelEditor::CreateQuickRoom(string)", qrDBObject.ID);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.RoofObjects)
            {
                // get roof db object
                RoofDatabaseObject roofDBObject = ((System.Windows.Forms.ListViewItem)imageListView.SelectedItem).Tag as RoofDatabaseObject;
                // Items in the roof list may be either roofs or dormers, so the dormer type is
                // tried when the item is not a roof.
                if (roofDBObject != null)
                {
                    // place roof group in the room
                    DragDropHandler.PlaceRoof(roofDBObject);
                }
                else
                {
                    RoofDormerDatabaseObject dormerDBObject = ((System.Windows.Forms.ListViewItem)imageListView.SelectedItem).Tag as RoofDormerDatabaseObject;
                    if (dormerDBObject != null)
                    {
                        // place group in the room
                        DragDropHandler.PlaceRoofDormer(dormerDBObject);
                    }
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Dormers)
            {
                // get dormer object
                RoofDormerDatabaseObject rfoDBObject = ((System.Windows.Forms.ListViewItem)imageListView.SelectedItem).Tag as RoofDormerDatabaseObject;
                if (rfoDBObject != null)
                {
                    // place
                    DragDropHandler.PlaceRoofDormer(rfoDBObject);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.SanitarySensorTemplates)
            {
                try
                {
                    // In the sensor template editor the light is chained to the template, and the
                    // work mode stays unchanged.
                    if (Framework.Get.UIManager.WorkMode == WorkModes.ConnectorSensorTemplateEditor)
                    {
                        var lightDatabaseObject = ((System.Windows.Forms.ListViewItem)imageListView.SelectedItem).Tag as LightsDatabaseObject;
                        if (lightDatabaseObject != null)
                        {
                            DragDropHandler.PlaceChainSanitaryLight(this, lightDatabaseObject.SanitaryObject);
                        }
                    }
                    else
                    {
                        // The flag stays raised while the mode switch runs, and the finally block
                        // always lowers it, even if the switch or the selection throws.
                        SystemDialogController.Instance.BasketBrowserControl.DisableChangeDatabaseMode = true;

                        ChangeWorkMode(sender, WorkModes.SanitarySetup);

                        var sanitaryObj = (dbObject as LightsDatabaseObject).SanitaryObject;
                        if (sanitaryObj != null)
                        {
                            EventProcessor.OnSelectSanitary(sanitaryObj);
                        }
                    }
                }

                finally
                {
                    SystemDialogController.Instance.BasketBrowserControl.DisableChangeDatabaseMode = false;
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.LightTemplates)
            {
                var lightTemplateDbObject = dbObject as LightTemplateDatabaseObject;
                if (lightTemplateDbObject != null)
                {
                    ConfiguratorCurrentSelectionManager.ApplyLightTemplate(lightTemplateDbObject.Properties);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.SanitarySets)
            {
                // Kitchen mode also accepts sets, so only the other modes switch to sanitary
                // setup.
                if (Framework.Get.UIManager.WorkMode != WorkModes.SanitarySetup && Framework.Get.UIManager.WorkMode != WorkModes.KitchenMode)// switch to sanitary mode
                {
                    ChangeWorkMode(sender, WorkModes.SanitarySetup);
                }
                var sanitarySetsDbObject = dbObject as SanitarySetDatabaseObject;
                var sanitarySet = sanitarySetsDbObject?.SanitarySet;
                if (sanitarySet != null)
                {
                    Framework.Get.OperationManager.Execute("void RoomEditor::ApplySanitarySet(SanitarySet)", sanitarySet);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.ArmatureSets)
            {
                // Kitchen mode also accepts sets, so only the other modes switch to sanitary
                // setup.
                if (Framework.Get.UIManager.WorkMode != WorkModes.SanitarySetup && Framework.Get.UIManager.WorkMode != WorkModes.KitchenMode)// switch to sanitary mode
                {
                    ChangeWorkMode(sender, WorkModes.SanitarySetup);
                }
                var armatureSetsDbObject = dbObject as ArmatureSetDatabaseObject;
                var armatureSet = armatureSetsDbObject?.ArmatureSet;
                if (armatureSet != null)
                {
                    ConfiguratorCurrentSelectionManager.ApplyArmatureSet(armatureSet);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.AccessorySets)
            {
                // Kitchen mode also accepts sets, so only the other modes switch to sanitary
                // setup.
                if (Framework.Get.UIManager.WorkMode != WorkModes.SanitarySetup && Framework.Get.UIManager.WorkMode != WorkModes.KitchenMode)// switch to sanitary mode
                {
                    ChangeWorkMode(sender, WorkModes.SanitarySetup);
                }
                var accessorySetsDbObject = dbObject as AccessorySetDatabaseObject;
                var accessorySet = accessorySetsDbObject?.AccessorySet;
                if (accessorySet != null)
                {
                    ConfiguratorCurrentSelectionManager.ApplyAccessorySet(accessorySet);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.ClassicTilePatterns)
            {
                var tilePatternDbObject = dbObject as TilePatternDatabaseObject;
                var tilingConfig = tilePatternDbObject?.TilingSchemaConfiguration;
                DragDropHandler.PlaceTilePattern(tilingConfig);
            }
            else if (dbObject.DatabaseType == DatabaseTypes.GroundEdges)
            {
                try
                {
                    // Raising this flag before the mode change keeps the side browser on the edge
                    // list while the UI mode switches, and the finally block always lowers it
                    // again.
                    SystemDialogController.Instance.BasketBrowserControl.DisableChangeDatabaseMode = true;   // prevent change database view after change UI mode manually

                    ChangeWorkMode(sender, WorkModes.Edges);

                    EdgeDatabaseObject crossSectionDBObject = dbObject as EdgeDatabaseObject;
                    if (crossSectionDBObject != null)
                    {
                        EventProcessor.OnSelectEdge(crossSectionDBObject, true);
                    }
                }

                finally
                {
                    SystemDialogController.Instance.BasketBrowserControl.DisableChangeDatabaseMode = false;
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.ProjectPicturesObjects)
            {
                ShowProjectMedia();
            }
            else if (dbObject.DatabaseType == DatabaseTypes.OutputMarkers)
            {
                ChangeWorkMode(sender, WorkModes.OutputMode);

                var marker = dbObject as OutputSymbolsDatabaseObject;
                if (marker != null)
                {
                    DragDropHandler.PlaceOutputSymbol(marker);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.ShowerDrainGroup)
            {
                // get group properites from db object
                var showerDrainDatabaseObject = dbObject as ShowerDrainGroupDatabaseObject;
                if (showerDrainDatabaseObject != null)
                {
                    var groupProps = showerDrainDatabaseObject.Properties.Properties;

                    // A true result means the user declined to lose the existing shower drain
                    // data, so neither the group nor the tool changes.
                    if (DragDropHandler.ShowPromptOLostShowerDrainData(groupProps))
                    {
                        return;
                    }

                    // The group is stored before the tool is activated, so the shower drain tool
                    // picks up this group when it starts.
                    Framework.Get.GroupObjectSelector.ShowerGroup = showerDrainDatabaseObject.Properties.Group;
                    Framework.Get.UIManager.SetCurrentToolType(ToolTypes.ShowerDrain);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.WeatherCondition)
            {
                ChangeWorkMode(sender, WorkModes.Output3DMode);

                var environmentDbObject = dbObject as EnvironmentDatabaseObject;
                if (environmentDbObject != null)
                {
                    DragDropHandler.PlaceSunSky(this, environmentDbObject.ID);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.TileOptimizationSettings)
            {
                var tileOptimizationDBObject = dbObject as TileOptimizationDatabaseObject;
                if (tileOptimizationDBObject != null)
                {
                    Framework.Get.OperationManager.Execute("void TilingFunctionality::SetTileOptimization(TilingSchemaConfiguration)", tileOptimizationDBObject.Tag);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.SanitaryLayouts)
            {
                var layoutDbObject = dbObject as SanitaryLayoutDatabaseObject;
                if (layoutDbObject != null && ((layoutDbObject.Layout != null)))
                {
                    Framework.Get.OperationManager.Execute("void RoomEditor::SetCurrentSanitaryLayout(LayoutParameters)", layoutDbObject.Layout);
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.KitchenMultiLayouts)
            {
                var kitchenMultiLayoutTemplatesDatabaseObject = ((System.Windows.Forms.ListViewItem)imageListView.SelectedItem).Tag as KitchenTemplatesDatabaseObject;
                if (kitchenMultiLayoutTemplatesDatabaseObject != null)
                {
                    // The wait cursor covers both the file read and the command. It is restored
                    // when the using block ends, even on failure.
                    using (new WaitCursor())
                    {
                        KitchenTemplateXMLData kitchenTemplateData = IDMKitchenLayoutXmlSerializer.Instance.ReadLayout(kitchenMultiLayoutTemplatesDatabaseObject.TemplatePath);

                        var cmd = new ApertureCommands.KitchenTemplateApplyCommand(kitchenTemplateData);
                        // Running the template as a command object keeps the template insertion
                        // undoable as one step.
                        cmd.Invoke(true);
                    }
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.KitchenLayouts)
            {
                var saniLayoutTemplatesDatabaseObject = ((System.Windows.Forms.ListViewItem)imageListView.SelectedItem).Tag as SaniLayoutTemplatesDatabaseObject;
                if (saniLayoutTemplatesDatabaseObject != null)
                {
                    using (new WaitCursor())
                    {
                        SanitaryTemplateXMLData data = SanitaryLayoutXmlSerializer.Instance.ReadLayout(saniLayoutTemplatesDatabaseObject.TemplatePath);

                        new ApertureCommands.ApplySanitaryTemplateCommand(data).Invoke();
                    }
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.TilesSets)
            {
                var tileSetDbObject = dbObject as TileSetDatabaseObject;
                if (tileSetDbObject != null)
                {
                    using (new WaitCursor())
                    { // call tile placing
                        Framework.Get.TileCompositionSelector.SetCurrentTileSet(tileSetDbObject.TileSet, true);
                    }
                }
            }

            // This records every double-click that gets past the null checks, including ones whose
            // branch did nothing or returned early through the tile-map check. Returns from the
            // project cancel and shower drain prompts skip it.
            UserInteractionAnalyzer.Instance.RecordSideBrowserDoubleClick(dbObject.DatabaseType);
        }

        private void ShowProjectMedia()
        {
            // Every media item in this browser is collected, so the viewer can page through all of
            // them starting at the chosen one.
            var paths = new System.Collections.ArrayList();
            foreach (var obj in DatabaseObjects)
            {
                var projPictItem = obj as ProjectMediaDatabaseObject;
                if (projPictItem != null)
                {
                    paths.Add(projPictItem.MediaFilePath);
                }
            }

            var path = (SelectedItem as ProjectMediaDatabaseObject)?.MediaFilePath;

            // When the selection is not a media item, the first media path is the starting point.
            // With no media at all the viewer is not shown.
            if (string.IsNullOrEmpty(path) && paths.Count > 0)
            {
                path = (string)paths[0];
            }

            if (!string.IsNullOrEmpty(path))
            {
                SystemDialogController.Instance.MediaView.Init(paths, path, true);
                SystemDialogController.Instance.MediaView.ShowDialog(Framework.Get.EditionManager.CurrentEdtion.MainForm);
            }
        }

        #endregion

        #region Setting the mode

        /// <summary>
        /// Changes the work mode.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="mode"></param>
        private void ChangeWorkMode(object sender, WorkModes mode)
        {
            // A message is sent only when the mode really changes, so repeated double-clicks in
            // the same mode do not trigger a UI mode change again.
            if (mode != Framework.Get.UIManager.WorkMode)
            {
                // The message is sent as urgent, so the following placement code runs after the
                // new mode is set up.
                Framework.Get.UIManager.SendMessageUrgent(new ChangeUIModeMessage(sender, mode));
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns null when nothing is selected or the selected item's tag is not a database
        /// object.
        /// </summary>
        public IDatabaseObject SelectedItem
        {
            get
            {
                if (imageListView.SelectedItem == null)
                {
                    return null;
                }

                return ((System.Windows.Forms.ListViewItem)(imageListView.SelectedItem)).Tag as IDatabaseObject;
            }
        }

        /// <summary>
        /// Items whose tags are not database objects are skipped, so the count can be lower than
        /// the item count. An empty list comes back, never null.
        /// </summary>
        public List<IDatabaseObject> GetDatabaseObjects()
        {
            List<IDatabaseObject> dbObjects = new List<IDatabaseObject>();
            foreach (ImageListViewItem iItem in imageListView.Items)
            {
                IDatabaseObject dbObject = ((System.Windows.Forms.ListViewItem)iItem).Tag as IDatabaseObject;
                if (dbObject != null)
                {
                    dbObjects.Add(dbObject);
                }
            }

            return dbObjects;
        }

        /// <summary>
        /// Selects the given db object.
        /// </summary>
        /// <param name="dbObject"></param>
        public void SelectDatabaseObject(IDatabaseObject dbObject)
        {
            // Matching is by reference. Every matching item gets selected, and nothing changes
            // when there is no match.
            foreach (ImageListViewItem item in imageListView.Items)
            {
                IDatabaseObject currentDBObject = ((System.Windows.Forms.ListViewItem)item).Tag as IDatabaseObject;
                if (currentDBObject == dbObject)
                {
                    imageListView.SetSelectedItem(item);
                }
            }
        }

        /// <summary>
        /// Returns the first db object if available in this browser
        /// </summary>
        /// <returns>null if nothing is available</returns>
        internal IDatabaseObject GetFirstDatabaseObject()
        {
            // An empty list gives null. The first item's tag may also be something other than a
            // database object, which gives null as well.
            if (imageListView.Items.Count == 0)
            {
                return null;
            }

            return ((System.Windows.Forms.ListViewItem)imageListView.Items[0]).Tag as IDatabaseObject;
        }

        /// <summary>
        /// Selected databse objects.
        /// </summary>
        public List<IDatabaseObject> SelectedItems
        {
            get
            {
                // Returns null, not an empty list, when nothing is selected, so callers must check
                // for null.
                if (imageListView.SelectedItems.Count > 0)
                {
                    List<IDatabaseObject> dbObjects = new List<IDatabaseObject>();
                    foreach (ImageListViewItem iItem in imageListView.SelectedItems)
                    {
                        IDatabaseObject dbObject = ((System.Windows.Forms.ListViewItem)iItem).Tag as IDatabaseObject;
                        if (dbObject != null)
                        {
                            dbObjects.Add(dbObject);
                        }
                    }

                    return dbObjects;
                }

                return null;
            }
        }

        #endregion

        /// <summary>
        /// The spacing between items is 15 by 15 or 5 by 5, depending on the IsBigPreview check.
        /// </summary>
        private Size GetItemSpacing()
        {
            if (IsBigPreview())
            {
                return new Size(15, 15);
            }

            return new Size(5, 5);
        }

        /// <summary>
        /// Gets the current selection basket event processor.
        /// </summary>
        public SelectionBasketEventProcessor EventProcessor
        {
            get
            {
                return _selectionBasketEventProcessor;
            }
        }

        public bool ShowAllFilters { get; internal set; }


        /// <summary>
        /// Shows the whole context menu structure.
        /// </summary>
        /// <param name="index"></param>
        private void ShowWholeContextMenu(int index)
        {
            RefreshListViewItems(true, index, true);
        }

        /// <summary>
        /// Initialize add to basket menu.
        /// </summary>
        private void InitializeAddToBasketMenu()
        {
            // Handlers are detached before clearing, so rebuilt items do not keep old
            // subscriptions and a click never adds twice.
            if (menuItemAddToBasket.DropDownItems.Count > 0)
            {
                foreach (System.Windows.Forms.ToolStripMenuItem item in menuItemAddToBasket.DropDownItems)
                {
                    item.Click -= OnAddToBasketMenuItemClick;
                }
            }
            menuItemAddToBasket.DropDownItems.Clear();
            // The project basket always comes first, followed by one entry per saved basket in
            // manager order.
            var projectMenuItem = new Framework.UI.AdvancedToolStripMenuItem(ControlsStrings.PROJECT, menuItemAddToBasket.Image);
            projectMenuItem.Name = "projectMenuItem";
            projectMenuItem.AccessibleDescription = typeof(DatabaseObjectListView).Name;
            // The tag holds the target basket items, which the click handler reads back.
            projectMenuItem.Tag = Framework.Get.Document.ProjectSelectionBasketItems;
            projectMenuItem.Click += OnAddToBasketMenuItemClick;
            menuItemAddToBasket.DropDownItems.Add(projectMenuItem);
            foreach (var basket in SelectionBasketManager.Instance.Baskets)
            {
                var item = new Framework.UI.AdvancedToolStripMenuItem(basket.Name, menuItemAddToBasket.Image);
                // Basket names make up the item names, so two baskets with the same name produce
                // duplicate item names.
                item.Name = "basketMenuItem" + basket.Name;
                item.AccessibleDescription = typeof(DatabaseObjectListView).Name;
                item.Tag = basket;
                item.Click += OnAddToBasketMenuItemClick;
                menuItemAddToBasket.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Adds every selected database object to the basket stored in the clicked item's tag. Menu
        /// items with no basket tag do nothing.
        /// </summary>
        private void OnAddToBasketMenuItemClick(object sender, EventArgs args)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
            {
                return;
            }
            var basketItems = menuItem.Tag as SelectionBasketItems;
            if (basketItems == null)
            {
                return;
            }
            foreach (ImageListViewItem item in imageListView.SelectedItems)
            {
                var dbObject = ((System.Windows.Forms.ListViewItem)item).Tag as IDatabaseObject;
                if (dbObject == null)
                {
                    return;
                }

                DatabaseItemActionHelper.AddDatabaseObjectToSelectionBasket(dbObject, basketItems);
            }
        }

        private void OnContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs args)
        {
            var ccItemsList = ItemsMenu();

            // With no current structure items there is nothing to strip from the menu.
            if (ccItemsList == null || ccItemsList.Count == 0)
            {
                return;
            }

            // no need to remove elements
            if (contextMenuStrip.Items.Count == 0)
            {
                return;
            }

            // detect the current structure status
            if (contextMenuStrip.Items[0] != ccItemsList[0])
            {
                return;
            }

            // remove the current structure
            for (int i = 0; i < ccItemsList.Count; i++)
            {
                contextMenuStrip.Items.RemoveAt(0);
            }

            // remove first item if separator
            if (contextMenuStrip.Items[0] is System.Windows.Forms.ToolStripSeparator)
            {
                contextMenuStrip.Items.RemoveAt(0);
            }
        }
    }
}
