using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Document;
using Priteza.Framework.Edition;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
#if OTHER_VERSION
using Priteza.Framework.DralaVan;
#endif
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM.Helpers;
#if OTHER_VERSION
using Priteza.Framework.DralaVan.FrameDralaVan;
using Priteza.Framework.DralaVan.FrameDralaVan.Architect.Object;
#endif
using Priteza.Geom3D;
using DralaVan;
using ApertureCommands;
using Priteza.Framework.Command;
#if OTHER_VERSION
using Priteza.Framework.DB.Architect;
using Priteza.Framework.DralaVan.Architect;
#endif
using Priteza.MiroTo.BasketBrowser;
#if OTHER_VERSION
using Priteza.MiroTo.WPF.SanitaryCatalogControls;
using Priteza.MiroTo.WPF.SanitaryCatalogControls.Events;
using Priteza.MiroTo.WPF.SanitaryCatalogControls.FrontDepth;
using Priteza.MiroTo.WPF.SanitaryCatalogControls.Properties;
#endif
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SanitaryBrowser
{
    public partial class KitchenStylingDialog : PritezaDialog
    {
        private double m_defaultheightMounting;
        private bool m_initialized;
        private IDMVariationPropertiesLayer m_previousSelectedVariationPropertiesLayer;
        private IDMSanitaryDatabase m_sanitaryDatabase;
        private IDMBrandVariationPropertiesLayers m_selectedBrandsVariationPropertiesLayers;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private System.Windows.Forms.Panel m_panelMain;
        private System.Windows.Forms.Splitter m_splitterRight;
        private System.Windows.Forms.Panel m_panelTop;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxDatabases;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonApply;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxCabinetType;
        private System.Windows.Forms.Label m_labelCabinetType;
        private System.Windows.Forms.Panel m_panelStylingDetails;
        private KitchenVariationsControl m_kitchenVariationsControl;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddToFavorites;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonShowFavorites;
        private Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl m_textBoxQuickSearch;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonFavoritesCollection;

        private Dictionary<string, IDMBrandVariationPropertiesLayers> MapBrandsVariationPropertiesLayers { get; set; } = new Dictionary<string, IDMBrandVariationPropertiesLayers>();

        private readonly List<CabinetTypeItem> m_listCabinetVariationLayerType = new List<CabinetTypeItem>();

        /// <summary>
        /// Constructor of Kitchen variation dialog
        /// </summary>
        public KitchenStylingDialog()
        {
            InitializeComponent();

            OverrideFullScreenMode = true;

            //Events //
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;

            Get.DocumentManager.OnClosedMainDocument += DocumentManager_OnClosedMainDocument;
            Get.DocumentManager.OnDocumentLoaded += Main_OnDocumentLoaded;

            m_kitchenVariationsControl.ApplyButtonClick += applyButtonClickEvent;
            m_kitchenVariationsControl.OKButtonClick += okButtonClickEvent;
            m_kitchenVariationsControl.CancelButtonClick += cancelButtonClickEvent;

            m_kitchenVariationsControl.VariationChanged += HandleStyleChangedInBoxList;

            m_kitchenVariationsControl.ResetTabItemSize();

            // Any feature change leaves the favorites view, so that toggle is cleared.
            m_kitchenVariationsControl.FeatureChanged += (a, c) => { m_buttonShowFavorites.Checked = false; };

            m_textBoxQuickSearch.TextChanged += OnSearchTextChanged;

            // The dialog starts fully transparent and becomes opaque only once it is visible and
            // placed, in OnVisibleChanged.
            this.Opacity = 0d;
        }

        private IDMSanitaryDatabase CurrentSelectedBrand { get; set; }

        private IDMTypeKeys SelectedCabinetVariationLayerType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether dissable quick search.
        /// </summary>
        /// <value>
        /// <c>true</c> if dissable quick search; otherwise, <c>false</c>.
        /// </value>
        public bool DissableQuickSearch { get; private set; }

        private void EditionManager_EditionLoadedEvent()
        {
        }

        private void cancelButtonClickEvent(object sender, EventArgs e)
        {
            m_buttonCancel_Click(sender, e);
        }

        private void okButtonClickEvent(object sender, EventArgs e)
        {
            m_buttonOk_Click(sender, e);
        }

        private void applyButtonClickEvent(object sender, EventArgs e)
        {
            m_buttonApply_Click(sender, e);
        }

        private IDMTypeKeys GetApproachLayerType()
        {
            // When nothing is selected, Invalid is returned, which stands for the default layer.
            CabinetTypeItem item = m_comboBoxCabinetType.SelectedItem as CabinetTypeItem;

            if (item == null)
            {
                return IDMTypeKeys.Invalid;
            }
            
            return item.TypeKey;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            RefreshIcons();
        }

        private void RefreshIcons()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonApply.Icon = Get.SkinManager.GetIconById(@"Main\Apply_to_all_48.ico", 32);
            m_buttonAddToFavorites.Icon = Get.SkinManager.GetIconById(@"Menu\AddToFavorites.ico", 32);
            m_buttonShowFavorites.Icon = Get.SkinManager.GetIconById(@"Main\page_custom_24.ico", 32);
            m_buttonFavoritesCollection.Icon = Get.SkinManager.GetIconById(@"Main\Collections_32.ico", 24);
        }

        protected override void InitForm()
        {
            base.InitForm();

            RefreshIcons();
            Get.EditionManager.EditionLoadedEvent += EditionManager_EditionLoadedEvent;
            
            m_kitchenVariationsControl.InitializeControls();
            // This order also drives ApplyVariationLayers. Invalid must stay first so that the
            // typed layers are applied after it.
            m_listCabinetVariationLayerType.Add(new CabinetTypeItem(IDMTypeKeys.Invalid));
            m_listCabinetVariationLayerType.Add(new CabinetTypeItem(IDMTypeKeys.Cabinet));
            m_listCabinetVariationLayerType.Add(new CabinetTypeItem(IDMTypeKeys.CabinetWall));
            m_listCabinetVariationLayerType.Add(new CabinetTypeItem(IDMTypeKeys.CabinetTall));
        }

        private void DocumentManager_OnClosedMainDocument()
        {
            // Closing the document drops all unsaved brand layers and resets the layer type.
            this.MapBrandsVariationPropertiesLayers.Clear();
            this.SelectedCabinetVariationLayerType = IDMTypeKeys.Invalid;
        }

        private void Main_OnDocumentLoaded(object sender, EventArgs e)
        {
            if (Get.Document.MapIDMBrandVariationPropertiesLayers != null)
            {
                foreach (KeyValuePair<string, IDMBrandVariationPropertiesLayers> pair in Get.Document.MapIDMBrandVariationPropertiesLayers)
                {
                    // Any existing manager entry for the database is replaced with a clone of the
                    // document's layers. The document copy and the manager copy are never the same
                    // object.
                    if (IDMVariationManager.GetBrandVariationPropertiesLayers(pair.Value.DatabaseID) == null)
                    {
                        IDMVariationManager.AddBrandVariationPropertiesLayers(pair.Value.Clone());
                    }
                    else
                    {
                        IDMVariationManager.RemoveBrandVariationPropertiesLayers(pair.Value.DatabaseID);
                        IDMVariationManager.AddBrandVariationPropertiesLayers(pair.Value.Clone());
                    }
                }

                // The dialog is re-initialized only when it is open. A hidden dialog initializes
                // when it is next shown.
                if (Visible)
                {
                    Initialize();
                }
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            try
            {
                if (Visible == false)
                {
                    // The size and position are stored on hide and restored on show.
                    ModuleProperties.Instance.IDMKitchenStylingDialogSizeLocationSettings = FormPositionSettings.ConvertToString(this);
                }
                else
                {
                    if(!string.IsNullOrEmpty(ModuleProperties.Instance.IDMKitchenStylingDialogSizeLocationSettings))
                    {
                        FormPositionSettings.ApplyFormSettings(ModuleProperties.Instance.IDMKitchenStylingDialogSizeLocationSettings, this);
                    }
                    else
                    {
                        UIManager.ResizeFormToScreen(this, DpiCompensateHelper.CompensateDpi(115), null);
                    }

                    // A saved position that lies off the current screens falls back to the default
                    // size for the screen.
                    if (UIManager.IsOnScreen(this) == false)
                    {
                        UIManager.ResizeFormToScreen(this, DpiCompensateHelper.CompensateDpi(115), null);
                    }
                }
            }
            finally
            {
                if (Visible)
                {
                    Opacity = 1d;
                }
                else
                {
                    Opacity = 0d;
                    // Hiding resets the control to the variation items tab, so the next showing
                    // starts there.
                    m_kitchenVariationsControl.ShowVariationItemsTab();
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            using (new WaitCursor())
            {
                try
                {
                    Initialize();
                }
                catch (Exception ex)
                {
                    // Initialization errors are shown to the user rather than propagated out of
                    // OnShown.
                    PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error, true, null);
                }
            }
        }

        private void Initialize()
        {
            // Clear QuickSearch
            ClearStateKitchenSearch();

            IDMSanitaryDatabase mainBrand = GetMainBrand();

            SanitaryRegistry.Instance.ClearAll();

            try
            {
                // While this flag is set, both combo SelectedIndexChanged handlers return early,
                // so filling the combos does not trigger brand or layer loading.
                m_initialized = true;

                this.InitializeComboBoxBrand(mainBrand);
                this.SelectedCabinetVariationLayerType = IDMTypeKeys.Invalid;
                this.InitializeCabinetVariationLayerType();
                this.m_buttonFavoritesCollection.Checked = false;
                m_buttonFavoritesCollection.Visible = mainBrand != null && IDMFavoritesStylesManager.Instance.HasStylingCollectionInDbFolder(mainBrand.Database);

            }
            finally
            {
                m_initialized = false;
            }

            // The map is rebuilt on every initialization. It comes either from the brand defaults
            // or from layers passed in through SetBrandLayers.
            this.MapBrandsVariationPropertiesLayers.Clear();

            // Default layers are cloned for each type so that edits in the dialog do not alter the
            // manager's stored defaults.
            if (this.m_selectedBrandsVariationPropertiesLayers == null && mainBrand != null)
            {
                IDMBrandVariationPropertiesLayers brandPark = new IDMBrandVariationPropertiesLayers(mainBrand.BrandID);

                IDMVariationPropertiesLayer defaultPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(mainBrand, IDMTypeKeys.Invalid);
                if (defaultPropertiesLayer != null)
                {
                    brandPark.Add(IDMTypeKeys.Invalid, defaultPropertiesLayer.Clone());
                }

                IDMVariationPropertiesLayer defaultPropertiesLayerCabinet = IDMVariationManager.GetDefaultVariationPropertiesLayer(mainBrand, IDMTypeKeys.Cabinet);
                if (defaultPropertiesLayerCabinet != null)
                {
                    brandPark.Add(IDMTypeKeys.Cabinet, defaultPropertiesLayerCabinet.Clone());
                }

                IDMVariationPropertiesLayer defaultPropertiesLayerCabinetWall = IDMVariationManager.GetDefaultVariationPropertiesLayer(mainBrand, IDMTypeKeys.CabinetWall);
                if (defaultPropertiesLayerCabinetWall != null)
                {
                    brandPark.Add(IDMTypeKeys.CabinetWall, defaultPropertiesLayerCabinetWall.Clone());
                }

                IDMVariationPropertiesLayer defaultPropertiesLayerCabinetTall = IDMVariationManager.GetDefaultVariationPropertiesLayer(mainBrand, IDMTypeKeys.CabinetTall);
                if (defaultPropertiesLayerCabinetTall != null)
                {
                    brandPark.Add(IDMTypeKeys.CabinetTall, defaultPropertiesLayerCabinetTall.Clone());
                }

                this.MapBrandsVariationPropertiesLayers.Add(mainBrand.Database.ID, brandPark);
            }
            else if (this.m_selectedBrandsVariationPropertiesLayers != null)
            {
                this.MapBrandsVariationPropertiesLayers.Add(this.m_selectedBrandsVariationPropertiesLayers.ID, this.m_selectedBrandsVariationPropertiesLayers);
            }

            if (mainBrand != null)
            {
                this.InitializeBrand(mainBrand, IDMTypeKeys.Invalid);
            }

            this.CurrentSelectedBrand = mainBrand;

            if (this.CurrentSelectedBrand != null)
            {
                Dictionary<RoomObject, IDMVariationProperties> objects = GetIDMFrontCabinetObjects(this.CurrentSelectedBrand, sortByRowsFromLeftToRight: false, false, false);
                if (objects.Count > 0)
                {
                    double newMBH = IDMUtils.GetBaseCabinetMoutingHeight(objects.Keys.ToList());
                    // A measured height of 0 or less keeps the previous default mounting height.
                    if (newMBH > 0)
                    {
                        this.m_defaultheightMounting = newMBH;
                    }
                }
            }
        }

        private Dictionary<RoomObject, IDMVariationProperties> GetIDMFrontCabinetObjects(IDMSanitaryDatabase brand, bool sortByRowsFromLeftToRight, bool cumulative, bool byClones)
        {
            Dictionary<RoomObject, IDMVariationProperties> idmFrontCabinetObjects = new Dictionary<RoomObject, IDMVariationProperties>();

            if (Get.CurRoom == null || Get.CurRoom.RoomObjects == null)
            {
                return idmFrontCabinetObjects;
            }

            List<RoomObject> list = new List<RoomObject>();

            foreach (RoomObject item in Get.CurRoom.RoomObjects)
            {
                if (item.SanitaryObject == null)
                {
                    continue;
                }
                if (item.SanitaryObject.DatabaseType != SanitaryDatabaseTypes.IDM)
                {
                    continue;
                }
                // Only IDM objects of the selected brand are collected. Objects without a sanitary
                // object or of another database type are skipped.
                if (item.SanitaryObject.Series.Database.BrandID != brand.BrandID)
                {
                    continue;
                }
                list.Add(item);
            }

            // The rows returned are flattened in row order. Each object maps to a clone of its
            // selected variation properties, so styling edits the clones and not the live objects.
            List<List<RoomObject>> sortedRowsLeftRightList = Priteza.Framework.Sanitary.IDM.IDMGeometryBuilder.Instance.SortIDMObjectsByLeftRightConnection(list, sortByRowsFromLeftToRight, cumulative, byClones);

            list = new List<RoomObject>();

            foreach (List<RoomObject> sublist in sortedRowsLeftRightList)
            {
                list.AddRange(sublist);
            }

            foreach (RoomObject roomObject in list)
            {
                idmFrontCabinetObjects.Add(roomObject, roomObject.SanitaryObject.CloneSelectedVariationProperties() as IDMVariationProperties);
            }

            return idmFrontCabinetObjects;
        }

        private void InitializeBrand(IDMSanitaryDatabase database, IDMTypeKeys typeOfLayer = IDMTypeKeys.Invalid)
        {
            List<IDMFeature> features = IDMVariationManager.Instance.GetFeatures(database.Database, false);

            // The features are sorted by the manager's comparer and then reversed, so they reach
            // the control in the comparer's reverse order.
            features.Sort(new IDMVariationManager.IDMFeatureComparer());
            features.Reverse();

            // The layer comes from the dialog's map. When the map has none for this type, it is
            // created from the stored default.
            IDMVariationPropertiesLayer variationPropertiesLayer = IDMVariationManager.GetVariationPropertiesLayer(database, typeOfLayer, this.MapBrandsVariationPropertiesLayers);

            if (variationPropertiesLayer == null)
            {
                variationPropertiesLayer = IDMVariationManager.CreateVariationPropertiesLayerFromDefault(database, typeOfLayer, this.MapBrandsVariationPropertiesLayers, false);
            }

            // The control is not reloaded when the same layer type, database and identical
            // selection are already shown. This avoids a reload on repeated selection events.
            if (CompareIDMVariationPropertiesLayers(this.m_previousSelectedVariationPropertiesLayer, variationPropertiesLayer))
            {
                return;
            }

            this.SetVariationPropertiesLayer(variationPropertiesLayer);
            m_kitchenVariationsControl.LoadVariations(database.Database, features, variationPropertiesLayer);
            this.m_previousSelectedVariationPropertiesLayer = variationPropertiesLayer;
        }

        private bool CompareIDMVariationPropertiesLayers(IDMVariationPropertiesLayer previousIDMVariationPropertiesLayer, IDMVariationPropertiesLayer newIDMVariationPropertiesLayer)
        {
            if (previousIDMVariationPropertiesLayer == null || newIDMVariationPropertiesLayer == null)
            {
                return false;
            }

            if (previousIDMVariationPropertiesLayer.TypeKey != newIDMVariationPropertiesLayer.TypeKey)
            {
                return false;
            }

            if (previousIDMVariationPropertiesLayer.Database.ID != newIDMVariationPropertiesLayer.Database.ID)
            {
                return false;
            }

            // A previous layer with no selected variations never counts as equal, so an empty
            // control is always reloaded.
            if (previousIDMVariationPropertiesLayer.Variations.SelectedVariationIDs.Count == 0)
            {
                return false;
            }

            if (previousIDMVariationPropertiesLayer.Variations.SelectedVariationIDs.Count != newIDMVariationPropertiesLayer.Variations.SelectedVariationIDs.Count)
            {
                return false;
            }

            if (previousIDMVariationPropertiesLayer.Variations.SelectedVariationIDs.Count != newIDMVariationPropertiesLayer.Variations.SelectedVariationIDs.Count)
            {
                return false;
            }

            // Every selected key of the new layer must exist in the previous layer with the same
            // value.
            foreach (var pair in newIDMVariationPropertiesLayer.Variations.SelectedVariationIDs)
            {
                if (!previousIDMVariationPropertiesLayer.Variations.SelectedVariationIDs.ContainsKey(pair.Key))
                {
                    return false;
                }

                if (previousIDMVariationPropertiesLayer.Variations.SelectedVariationIDs[pair.Key] != pair.Value)
                {
                    return false;
                }
            }

            return true;
        }

        public void SetBrandLayers(IDMBrandVariationPropertiesLayers ibvls)
        {
            this.m_selectedBrandsVariationPropertiesLayers = ibvls;
        }

        /// <summary>
        /// Selections found on IDM objects in the room are added to the layer only for keys it
        /// lacks. Existing layer values are never overwritten. When there is no room, this returns
        /// before touching the layer.
        /// </summary>
        private void SetVariationPropertiesLayer(IDMVariationPropertiesLayer variationPropertiesLayer)
        {
            if (Get.CurRoom == null)
            {
                return;
            }

            foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
            {
                IDMObjectData idmObjectData = roomObject.SanitaryObject as IDMObjectData;
                if (idmObjectData != null)
                {
                    foreach (KeyValuePair<string, string> pair in idmObjectData.IDMObject.SelectedVariationIDs)
                    {
                        if (!variationPropertiesLayer.Variations.ContainsKey(pair.Key))
                        {
                            variationPropertiesLayer.Variations.Add(pair.Key, pair.Value);
                        }
                    }
                }
            }
        }

        private void InitializeCabinetVariationLayerType()
        {
            this.m_comboBoxCabinetType.Items.Clear();
            this.m_comboBoxCabinetType.BeginUpdate();

            foreach (CabinetTypeItem approachLayerTyp in m_listCabinetVariationLayerType)
            {
                this.m_comboBoxCabinetType.Items.Add(approachLayerTyp);
            }

            // With no remembered type, the first entry (the default layer) is selected.
            if (this.SelectedCabinetVariationLayerType != IDMTypeKeys.Invalid)
            {
                foreach (CabinetTypeItem approachLayerType in m_listCabinetVariationLayerType)
                {
                    if(approachLayerType.TypeKey == SelectedCabinetVariationLayerType)
                    {
                        this.m_comboBoxCabinetType.SelectedItem = approachLayerType;
                        break;
                    }
                }
            }
            else
            {
                this.m_comboBoxCabinetType.SelectedItem = m_listCabinetVariationLayerType.FirstOrDefault();
            }

            this.m_comboBoxCabinetType.EndUpdate();
        }

        private void InitializeComboBoxBrand(IDMSanitaryDatabase database)
        {
            IEnumerable<ISanitaryDatabase> idmDBs = from c in SanitaryDatabaseManager.Instance.GetAllUniqueDatabases(true)
                                                         where c.DatabaseType == SanitaryDatabaseTypes.IDM
                                                         select c;

            this.m_comboBoxDatabases.Items.Clear();
            this.m_comboBoxDatabases.BeginUpdate();

            foreach (ISanitaryDatabase brand in idmDBs)
            {
                this.m_comboBoxDatabases.Items.Add(brand);

                // The combo is matched by brand ID, not by instance, because the list holds unique
                // databases from the manager.
                if (database != null && brand.BrandID == database.BrandID)
                {
                    this.m_comboBoxDatabases.SelectedItem = brand;
                }
            }

            this.m_comboBoxDatabases.EndUpdate();
        }

        private IDMSanitaryDatabase GetMainBrand()
        {
            return this.m_sanitaryDatabase;
        }

        public static IDMSanitaryDatabase GetMainDatabase()
        {
            return IDMUtils.GetMainDatabaseOfCurrentDocument();
        }

        private void HandleStyleChangedInBoxList(object sender, IDMVariationPropertiesLayer layer)
        {
            IDMBrandVariationPropertiesLayers ibvls;
            // The layer is stored as a clone, so later edits in the control do not change the map
            // entry.
            if (this.MapBrandsVariationPropertiesLayers.ContainsKey(layer.Database.ID))
            {
                if (this.MapBrandsVariationPropertiesLayers[layer.Database.ID].ContainsKey(layer.TypeKey))
                {
                    this.MapBrandsVariationPropertiesLayers[layer.Database.ID].SetVariationLayer(layer.TypeKey, layer.Clone());
                }
                else
                {
                    this.MapBrandsVariationPropertiesLayers[layer.Database.ID].Add(layer.TypeKey, layer.Clone());
                }
            }
            else
            {
                ibvls = new IDMBrandVariationPropertiesLayers(layer.Database.ID, layer.Clone());

                this.MapBrandsVariationPropertiesLayers.Add(layer.Database.ID, ibvls);
            }

            uint newMBH;
            if (layer.Variations.ContainsKey(IDMVariationTypes.BaseCabinetMounting) &&
                uint.TryParse(layer.Variations.GetValue(IDMVariationTypes.BaseCabinetMounting), out newMBH))
            {
                // A mounting height of 0, or a value that does not parse as unsigned, leaves the
                // current default unchanged.
                if (newMBH != 0)
                {
                    this.m_defaultheightMounting = newMBH;
                }
            }
        }

        private void m_comboBoxBoxList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Programmatic changes during Initialize are ignored.
            if (m_initialized)
            {
                return;
            }

            IDMSanitaryDatabase selectedBrand = m_comboBoxDatabases.SelectedItem as IDMSanitaryDatabase;
            if (selectedBrand != null && selectedBrand != this.CurrentSelectedBrand)
            {
                this.CurrentSelectedBrand = selectedBrand;

                using (new WaitCursor())
                {
                    this.InitializeBrand(selectedBrand);
                    m_buttonFavoritesCollection.Checked = false;
                    m_buttonFavoritesCollection.Visible = IDMFavoritesStylesManager.Instance.HasStylingCollectionInDbFolder(this.CurrentSelectedBrand.Database);
                }
            }
        }

        private void m_comboBoxCabinetType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_initialized)
            {
                return;
            }

            if (this.CurrentSelectedBrand == null)
            {
                return;
            }

            IDMTypeKeys currentSelectedIDMTypeKey = this.GetApproachLayerType();

            // The layer is reloaded only when the type actually changes.
            if (this.SelectedCabinetVariationLayerType != currentSelectedIDMTypeKey)
            {
                this.SelectedCabinetVariationLayerType = currentSelectedIDMTypeKey;

                using (new WaitCursor())
                {
                    this.InitializeBrand(this.CurrentSelectedBrand, currentSelectedIDMTypeKey);
                }
            }
        }

        private void ApplyVariationLayers(Dictionary<RoomObject, IDMVariationProperties> objects)
        {
            if (this.MapBrandsVariationPropertiesLayers.ContainsKey(this.CurrentSelectedBrand.BrandID))
            {
                IDMBrandVariationPropertiesLayers ibvls = this.MapBrandsVariationPropertiesLayers[this.CurrentSelectedBrand.BrandID];

                foreach (CabinetTypeItem item in m_listCabinetVariationLayerType)
                {
                    if (ibvls.ContainsKey(item.TypeKey))
                    {
                        IDMVariationPropertiesLayer layer = ibvls[item.TypeKey];

                        // Empty layers are skipped so they cannot clear the properties already set
                        // on the clones.
                        if (!layer.Variations.IsEmpty())
                        {
                            foreach (KeyValuePair<RoomObject, IDMVariationProperties> pair in objects)
                            {
                                IDMObjectData idmObjectData = pair.Key.SanitaryObject as IDMObjectData;

                                // An Invalid (default) layer applies to every object. A typed
                                // layer applies only to objects of that base type. The list order
                                // (Invalid first) lets typed layers override the default.
                                if (layer.TypeKey == IDMTypeKeys.Invalid || idmObjectData.IDMObject.BaseType == layer.TypeKey)
                                {
                                    pair.Value.SetVariationProperties(layer.Variations);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SetDefaultLayersFromMap()
        {
            IDMSanitaryDatabase brand = this.CurrentSelectedBrand;

            IDMVariationPropertiesLayer layer = IDMVariationManager.GetVariationPropertiesLayer(brand, IDMTypeKeys.Invalid, this.MapBrandsVariationPropertiesLayers);
            if (layer != null)
            {
                IDMVariationManager.SetDefaultVariationPropertiesLayer(brand, IDMTypeKeys.Invalid, layer);
            }

            IDMVariationPropertiesLayer layerCabinet = IDMVariationManager.GetVariationPropertiesLayer(brand, IDMTypeKeys.Cabinet, this.MapBrandsVariationPropertiesLayers);
            if (layerCabinet != null)
            {
                IDMVariationManager.SetDefaultVariationPropertiesLayer(brand, IDMTypeKeys.Cabinet, layerCabinet);
            }

            IDMVariationPropertiesLayer layerCabinetWall = IDMVariationManager.GetVariationPropertiesLayer(brand, IDMTypeKeys.CabinetWall, this.MapBrandsVariationPropertiesLayers);
            if (layerCabinetWall != null)
            {
                IDMVariationManager.SetDefaultVariationPropertiesLayer(brand, IDMTypeKeys.CabinetWall, layerCabinetWall);
            }

            IDMVariationPropertiesLayer layerCabinetTall = IDMVariationManager.GetVariationPropertiesLayer(brand, IDMTypeKeys.CabinetTall, this.MapBrandsVariationPropertiesLayers);
            if (layerCabinetTall != null)
            {
                IDMVariationManager.SetDefaultVariationPropertiesLayer(brand, IDMTypeKeys.CabinetTall, layerCabinetTall);
            }
        }

        private void SetDefaultVariationPropertiesLayers(IDMBrandVariationPropertiesLayers ibvls)
        {
            IDMSanitaryDatabase currDatabase = this.CurrentSelectedBrand;

            // Layers from another brand must never become this brand's defaults. The mismatch
            // aborts the apply, and the caller's catch shows the message.
            if (currDatabase.BrandID != ibvls.DatabaseID)
            {
                throw new Exception("currDatabase.BrandID != mapBrandDefaultLayers.DatabaseID");
            }

            // The Invalid layer is required here, while the typed layers are optional.
            IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.Invalid, ibvls.MapVariationPropertiesLayers[IDMTypeKeys.Invalid]);

            if (ibvls.MapVariationPropertiesLayers.ContainsKey(IDMTypeKeys.Cabinet))
            {
                IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.Cabinet, ibvls.MapVariationPropertiesLayers[IDMTypeKeys.Cabinet]);
            }

            if (ibvls.MapVariationPropertiesLayers.ContainsKey(IDMTypeKeys.CabinetWall))
            {
                IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.CabinetWall, ibvls.MapVariationPropertiesLayers[IDMTypeKeys.CabinetWall]);
            }

            if (ibvls.MapVariationPropertiesLayers.ContainsKey(IDMTypeKeys.CabinetTall))
            {
                IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.CabinetTall, ibvls.MapVariationPropertiesLayers[IDMTypeKeys.CabinetTall]);
            }
        }

        /// <summary>
        /// The document keeps a copy of ibvls, not the object itself, and it replaces any earlier
        /// entry for the same database.
        /// </summary>
        private void SaveBrandLayersToDocument(IDMBrandVariationPropertiesLayers ibvls)
        {
            ibvls = ibvls.Clone();
            if (Get.Document.MapIDMBrandVariationPropertiesLayers == null)
            {
                Get.Document.MapIDMBrandVariationPropertiesLayers = new Dictionary<string, IDMBrandVariationPropertiesLayers>();
                Get.Document.MapIDMBrandVariationPropertiesLayers.Add(ibvls.DatabaseID, ibvls);
                return;
            }

            if (!Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(ibvls.DatabaseID))
            {
                Get.Document.MapIDMBrandVariationPropertiesLayers.Add(ibvls.DatabaseID, ibvls);
                return;
            }

            Get.Document.MapIDMBrandVariationPropertiesLayers[ibvls.DatabaseID] = ibvls;
        }

        public IDMBrandVariationPropertiesLayers GetBrandLayers()
        {
            return this.MapBrandsVariationPropertiesLayers[this.CurrentSelectedBrand.BrandID];
        }

        private void SetToSelectedRoomObject(Dictionary<RoomObject, IDMVariationProperties> objects)
        {
            if (objects == null || Get.CurRoom == null)
            {
                return;
            }

            if (this.MapBrandsVariationPropertiesLayers.ContainsKey(this.CurrentSelectedBrand.BrandID))
            {
                IDMBrandVariationPropertiesLayers ibvls = this.MapBrandsVariationPropertiesLayers[this.CurrentSelectedBrand.BrandID];
                this.ApplyVariationLayers(objects);
                // The global default base mounting height is captured before it is overwritten
                // with the dialog's value. The capture decides whether plinths and mounting
                // heights need updating.
                double previosMBH = IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting;

                // The value goes into the shared IDMDatabaseBuilder instance, so every later
                // default-height calculation in the application sees it, not just this dialog.
                IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting = this.m_defaultheightMounting;

                string bws = "";
                string bcs = "";
                string bhh = "";
                string ngc = "";
                string wdt = "";

                // The worktop type, shape, box height, counters and panel design are read from the
                // document before SaveBrandLayersToDocument overwrites that entry. Every later
                // "old vs new" comparison depends on this snapshot. If the document holds nothing
                // for this brand, all five stay empty strings.
                if (Get.Document.MapIDMBrandVariationPropertiesLayers != null && Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(CurrentSelectedBrand.BrandID))
                {
                    bws = Get.Document.MapIDMBrandVariationPropertiesLayers[CurrentSelectedBrand.BrandID]?.MapVariationPropertiesLayers[IDMTypeKeys.Invalid]?.Variations?.GetValue(IDMVariationTypes.WorktopType);
                    bcs = Get.Document.MapIDMBrandVariationPropertiesLayers[CurrentSelectedBrand.BrandID]?.MapVariationPropertiesLayers[IDMTypeKeys.Invalid]?.Variations?.GetValue(IDMVariationTypes.BaseCabinetShape);
                    bhh = Get.Document.MapIDMBrandVariationPropertiesLayers[CurrentSelectedBrand.BrandID]?.MapVariationPropertiesLayers[IDMTypeKeys.Invalid]?.Variations?.GetValue(IDMVariationTypes.BoxHeight);
                    ngc = Get.Document.MapIDMBrandVariationPropertiesLayers[CurrentSelectedBrand.BrandID]?.MapVariationPropertiesLayers[IDMTypeKeys.Invalid]?.Variations?.GetValue(IDMVariationTypes.NonGroupCounters);
                    wdt = Get.Document.MapIDMBrandVariationPropertiesLayers[CurrentSelectedBrand.BrandID]?.MapVariationPropertiesLayers[IDMTypeKeys.Invalid]?.Variations?.GetValue(IDMVariationTypes.PanelsDesign);
                }

                // Order matters here. The layers are stored in the document first and made the
                // brand defaults second. Only after both steps are the "new" values read back from
                // ibvls and compared with the snapshot above.
                this.SaveBrandLayersToDocument(ibvls);
                this.SetDefaultVariationPropertiesLayers(ibvls);

                string bcscurr = ibvls.GetValue(IDMTypeKeys.Invalid)?.Variations?.GetValue(IDMVariationTypes.BaseCabinetShape);

                // The plinth swap below runs on a shape change only when the value moves to or
                // from "W". A change between two other shapes does not count, so it leaves the
                // plinths alone.
                bool shapeChanged = bcs != bcscurr && (bcscurr == "W" || bcs == "W");

                // Every plinth in the room is replaced with the plinth object for the brand at the
                // new mounting height. The plinth keeps its own variation properties. If the brand
                // has no plinth object for that height, nothing is replaced.
                if (previosMBH != IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting || shapeChanged)
                {
                    IDMObject obj = IDMDefaultEquipmentsManager.Instance.GetPlinthObject(this.CurrentSelectedBrand.BrandID, IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting);
                    if (obj != null)
                    {
                        // The room list is copied first because MoveRoomObjectCommand changes the
                        // room's objects while the loop runs.
                        List<RoomObject> roomObjects = new List<RoomObject>(Get.CurRoom.RoomObjects);
                        foreach (RoomObject roomObject in roomObjects)
                        {
                            IDMObjectData IDMObjectDataElement = roomObject.SanitaryObject?.GetIDMObjectData();
                            if (IDMObjectDataElement != null)
                            {
                                IDMEquipmentProxy IDMEquipmentProxyElement = IDMObjectDataElement.IDMObject as IDMEquipmentProxy;
                                if (IDMEquipmentProxyElement != null)
                                {
                                    if (IDMEquipmentProxyElement.BaseType == IDMTypeKeys.Plinth)
                                    {
                                        obj.SetVariarionProperties(IDMEquipmentProxyElement.GetVariarionPropertiesCopy());
                                        new SetProxyOriginalCommand(roomObject, obj, false).Invoke(true);
                                    }
                                }
                            }
                        }
                    }
                }

                // Only a real change of the global mounting height triggers the per-cabinet height
                // update and, further down, region recreation.
                bool mbhChanged = previosMBH != IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting;

                if (mbhChanged)
                {
                    // The room's own base mounting height is measured from the cabinets. If it
                    // reads 0 (nothing measurable), the previous global value is used instead.
                    double mbh = IDMUtils.GetBaseCabinetMoutingHeight(objects.Keys.ToList());

                    if (mbh == 0)
                    {
                        mbh = previosMBH;
                    }

                    foreach (var pair in objects)
                    {
                        // The global default is swapped temporarily for each cabinet. The finally
                        // block always puts it back, even if a command throws, so later code sees
                        // the value set above.
                        double previosMBH2 = IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting;
                        try
                        {
                            RoomObject cabinetRoomObject = pair.Key;
                            double cabinetRoomObjectHeightOld = cabinetRoomObject.Height;
                            
                            IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting = mbh;
                            double defaultMountingHeightNew = pair.Key.SanitaryObject.GetDefaultMountingHeight(cabinetRoomObjectHeightOld);

                            // Elevation is how far the cabinet sits above its default for the
                            // measured height. For example, mounted at 160 with a default of 150,
                            // the elevation is 10.
                            double elevation = cabinetRoomObject.MountingHeight - defaultMountingHeightNew;

                            IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting = previosMBH2;

                            // The new default is computed with the global value restored.
                            // Free-standing cabinets (no parent), and fridges with a small
                            // freezer, keep their elevation on top of it. For example, a new
                            // default of 170 plus an elevation of 10 gives 180. All other cabinets
                            // snap to the plain default.
                            double defaultMountingHeightOld = pair.Key.SanitaryObject.GetDefaultMountingHeight(cabinetRoomObjectHeightOld);

                            IDMObject cabinetIDM = cabinetRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;

                            if (cabinetIDM?.Parent == null)
                            {
                                defaultMountingHeightOld = defaultMountingHeightOld + elevation;
                            }
                            else if (cabinetIDM?.BaseType == IDMTypeKeys.Fridge)
                            {
                                if (cabinetIDM.HasEquipmentsAny(new List<IDMEquipmentTypes>
                                {
                                    IDMEquipmentTypes.FridgeSmallFreezerTransparent,
                                    IDMEquipmentTypes.FridgeSmallFreezerOpaque,
                                }))
                                {
                                    defaultMountingHeightOld = defaultMountingHeightOld + elevation;
                                }
                            }

                            new SetMountingHeightCommand(CommandsStrings.SET_ELEMENT_MOUNTINGHEIGHT, pair.Key, defaultMountingHeightOld, true, true).Invoke(true);
                        }
                        finally
                        {
                            IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting = previosMBH2;
                        }

                    }
                }

                string bhhnew = ibvls.GetValue(IDMTypeKeys.Invalid)?.Variations?.GetValue(IDMVariationTypes.BoxHeight);
                string ngcnew = ibvls.GetValue(IDMTypeKeys.Invalid)?.Variations?.GetValue(IDMVariationTypes.NonGroupCounters);

                // Counters are rebuilt only when the NonGroupCounters value appears or disappears,
                // that is when one side is empty and the other is not. A change between two
                // non-empty values is skipped here.
                if (string.IsNullOrEmpty(ngc) || string.IsNullOrEmpty(ngcnew))
                {
                    if (ngc != ngcnew)
                    {
                        foreach (KeyValuePair<RoomObject, IDMVariationProperties> pair in objects)
                        {
                            RoomObject rO = pair.Key;
                            IDMObject idm = rO.SanitaryObject?.GetIDMObjectData()?.IDMObject;

                            if (idm.BaseType == IDMTypeKeys.Cabinet || (idm.BaseType == IDMTypeKeys.CabinetSink && idm.HasEquipmentsAny(CabinetPlacementBase.FrontElementEquipmentBottom)))
                            {
                                if (rO.Group != null)
                                {
                                    // Grouped cabinets rebuild their whole group. An ungrouped
                                    // cabinet is rebuilt as a one-element list.
                                    new RebuildIdmGeneratedPartsCommand(rO.Group).Invoke(true);
                                }
                                else
                                {
                                    new RebuildIdmGeneratedPartsCommand(new List<RoomObject>() { rO }).Invoke(true);
                                }
                            }
                        }

                        {
                            // Rebuilding can add or remove room objects, so the cabinet set is
                            // fetched again. It is re-styled only when the count differs.
                            Dictionary<RoomObject, IDMVariationProperties> objectsNew = this.GetIDMFrontCabinetObjects(this.CurrentSelectedBrand, sortByRowsFromLeftToRight: false, cumulative: false, byClones: false);

                            if (objectsNew.Count != objects.Count)
                            {
                                objects = objectsNew;
                                this.ApplyVariationLayers(objects);
                            }
                        }
                    }
                }

                // Any BoxHeight change regenerates every filler from its origin object, keeping
                // the filler's variation properties.
                if (bhh != bhhnew)
                {
                    foreach (RoomObject roomObject in new List<RoomObject>(Get.CurRoom.RoomObjects))
                    {
                        IDMObjectData IDMObjectDataElement = roomObject.SanitaryObject?.GetIDMObjectData();
                        if (IDMObjectDataElement != null)
                        {
                            IDMEquipmentProxy IDMEquipmentProxyElement = IDMObjectDataElement.IDMObject as IDMEquipmentProxy;
                            if (IDMEquipmentProxyElement != null)
                            {
                                if (IDMEquipmentProxyElement.BaseType == IDMTypeKeys.Filler)
                                {
                                    IDMObject idmNewFiller = IDMDefaultEquipmentsManager.Instance.GetGeneratedPartOriginObject(IDMObjectDataElement.IDMObject, IDMTypeKeys.Filler);

                                    if (idmNewFiller != null)
                                    {
                                        idmNewFiller.SetVariarionProperties(IDMEquipmentProxyElement.GetVariarionPropertiesCopy());

                                        new SetProxyOriginalCommand(roomObject, idmNewFiller, false).Invoke(true);
                                    }
                                }
                            }
                        }
                    }
                }

                string wdtnew = ibvls.GetValue(IDMTypeKeys.Invalid)?.Variations?.GetValue(IDMVariationTypes.PanelsDesign);

                // Like the counters above, ceiling fillers are recreated only when PanelsDesign
                // switches between empty and set.
                if (string.IsNullOrEmpty(wdt) || string.IsNullOrEmpty(wdtnew))
                {
                    if (wdt != wdtnew)
                    {
                        List<RoomObject> fillers = new List<RoomObject>();

                        fillers.AddRange(objects.Keys);

                        // Sorting by rows from left to right fixes the order in which the fillers
                        // are recreated inside the single cumulative command.
                        List<List<RoomObject>> rows_from_left_to_right = Priteza.Framework.Sanitary.IDM.IDMGeometryBuilder.Instance.SortIDMObjectsByLeftRightConnection(fillers, true, false, true);

                        fillers = new List<RoomObject>();

                        CumulativeCommand command = new CumulativeCommand(CommandsStrings.RECREATE_CEILING_FILLERS);

                        foreach (List<RoomObject> sublist in rows_from_left_to_right)
                        {
                            fillers.AddRange(sublist);
                        }

                        foreach (RoomObject roomObject in fillers)
                        {
                            IDMObject idm = roomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;

                            if (idm.BaseType == IDMTypeKeys.CabinetWall
                                || idm.BaseType == IDMTypeKeys.CabinetTall
                                || idm.BaseType == IDMTypeKeys.CabinetHood)
                            {
                                // Only wall, tall and hood cabinets carry ceiling fillers. All of
                                // them are collected into one cumulative command and invoked
                                // together.
                                command.Add(new RecreateCeilingFillersCommand(roomObject, null, null));
                            }
                        }

                        command.Invoke(true);

                        {
                            Dictionary<RoomObject, IDMVariationProperties> objectsNew = GetIDMFrontCabinetObjects(this.CurrentSelectedBrand, sortByRowsFromLeftToRight: true, cumulative: false, byClones: false);

                            if (objectsNew.Count != objects.Count)
                            {
                                objects = objectsNew;
                                this.ApplyVariationLayers(objects);
                            }
                        }
                    }
                }

                bool cabinetsChanged = false;

                {
                    string bwsnew = ibvls.GetValue(IDMTypeKeys.Invalid)?.Variations?.GetValue(IDMVariationTypes.WorktopType);

                    if (bws != bwsnew)
                    {
                        List<RoomObject> objectsChanged = new List<RoomObject>(Get.CurRoom.RoomObjects);

                        List<RoomObject> objectsToChangeConnectionConstruction = new List<RoomObject>();

                        List<RoomObject> objectsToChangeConnectionType = new List<RoomObject>();

                        double workTopHeightOffsetDiff = 0d;

                        foreach (RoomObject roomObject in objectsChanged)
                        {
                            IDMObjectData IDMObjectDataElement = roomObject.SanitaryObject?.GetIDMObjectData();

                            if (IDMObjectDataElement != null)
                            {
                                IDMEquipmentProxy idmwp = IDMObjectDataElement.IDMObject as IDMEquipmentProxy;
                                if (idmwp != null && idmwp.BaseType == IDMTypeKeys.Worktop)
                                {
                                    IDMObject equipment = IDMDefaultEquipmentsManager.Instance.GetWorktop(IDMObjectDataElement.IDMObject, bwsnew);
                                    if (equipment != null)
                                    {
                                        equipment.SetVariarionProperties(idmwp.GetVariarionPropertiesCopy());

                                        if (!cabinetsChanged)
                                        {
                                            // With no earlier worktop type, or no original object,
                                            // a fixed 39 stands in as the old carcase height. Only
                                            // the first worktop processed sets cabinetsChanged and
                                            // the offset difference.
                                            double oldCarcaseHeight = idmwp.OriginalIDMObject != null && !string.IsNullOrEmpty(bws) ? idmwp.OriginalIDMObject.GetCarcaseHeight() : 39d;
                                            double newCarcaseHeight = equipment == null ? 0 : equipment.GetCarcaseHeight();

                                            // Differences of 1 or less are treated as no change.
                                            // For example, 39 to 39.8 counts as unchanged, while
                                            // 39 to 41 does not.
                                            cabinetsChanged = Math.Abs(oldCarcaseHeight - newCarcaseHeight) > 1d;

                                            // The offset is old minus new. For example, an old
                                            // height of 39 and a new one of 41 give -2, which
                                            // moves connected worktops 2 units back along the
                                            // axis.
                                            workTopHeightOffsetDiff = oldCarcaseHeight > 0 ? oldCarcaseHeight - newCarcaseHeight : 0;
                                        }

                                        IDMWorktopObject worktop = (IDMWorktopObject)idmwp;

                                        bool enabledConnection = worktop.EnabledWorktopConnection();
                                        bool mainOnFrontBottom = worktop.WorktopType == IDMWorktopObject.WorktopTypes.Main && idmwp.Parent != null && idmwp.Parent.HasEquipmentsAny(new List<IDMEquipmentTypes>
                                        {
                                            IDMEquipmentTypes.FrontElementBottomDoor,
                                            IDMEquipmentTypes.FrontElementBottomDrawer,
                                        });

                                        if (enabledConnection || mainOnFrontBottom)
                                        {
                                            // Here a missing previous type gives 0, not 39. So any
                                            // new worktop with a carcase height over 1 marks the
                                            // connection for re-attachment.
                                            double oldCarcaseHeight = idmwp.OriginalIDMObject != null && !string.IsNullOrEmpty(bws) ? idmwp.OriginalIDMObject.GetCarcaseHeight() : 0;
                                            double newCarcaseHeight = equipment == null ? 0 : equipment.GetCarcaseHeight();

                                            if (Math.Abs(oldCarcaseHeight - newCarcaseHeight) > 1d)
                                            {
                                                if (enabledConnection)
                                                {
                                                    objectsToChangeConnectionConstruction.Add(roomObject);
                                                }

                                                if (mainOnFrontBottom)
                                                {
                                                    objectsToChangeConnectionType.Add(roomObject);
                                                }
                                            }
                                        }

                                        new SetProxyOriginalCommand(roomObject, equipment, false).Invoke(true);

                                        // Vertical worktop connections are shifted by the offset.
                                        // For "R" construction only the side piece moves, along Y.
                                        // Otherwise only the main piece moves, along X.
                                        if (Math.Abs(workTopHeightOffsetDiff) > 1d && IDMWorktopObject.EnabledWorktopConnection(worktop.Parent) && worktop.Parent.WorktopConnectionType == IDMWorktopConnectionTypes.Vertical)
                                        {
                                            bool isRight = worktop.Parent.CONSTRUCTION_ID == "R";

                                            Point3D loc = worktop.Location;

                                            if (isRight && worktop.WorktopType == IDMWorktopObject.WorktopTypes.Side)
                                            {
                                                new IdmLocationCommand(CommandsStrings.SET_ELEMENT_YDISTANCE, roomObject, loc + workTopHeightOffsetDiff * Vector3D.OrtY).InvokeWithUndo(true);
                                            }
                                            else if (!isRight && worktop.WorktopType == IDMWorktopObject.WorktopTypes.Main)
                                            {
                                                new IdmLocationCommand(CommandsStrings.SET_ELEMENT_XDISTANCE, roomObject, loc + workTopHeightOffsetDiff * Vector3D.OrtX).InvokeWithUndo(true);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Connections are re-attached in one batch after all worktops have been
                        // swapped, so each connection sees the final worktops.
                        if (objectsToChangeConnectionConstruction.Count > 0)
                        {
                            new WorktopConnectionCommand(CommandsStrings.CREATE_ROOM_OBJECT, objectsToChangeConnectionConstruction).Invoke(true);
                        }

                        if (objectsToChangeConnectionType.Count > 0)
                        {
                            new WorktopHoleCommand(CommandsStrings.CREATE_ROOM_OBJECT, objectsToChangeConnectionType).Invoke(true);
                        }

                        if (cabinetsChanged)
                        {
                            // When the carcase height changed, mounting heights are recomputed for
                            // all styled cabinets.
                            SanitaryRegistry.SetMountingHeights(objects.Keys.ToList());
                        }
                    }
                }

                List<Tuple<RoomObject, ISanitaryVariationProperties>> propertySetTupleList = new List<Tuple<RoomObject, ISanitaryVariationProperties>>();

                foreach (var pair in objects)
                {
                    propertySetTupleList.Add(new Tuple<RoomObject, ISanitaryVariationProperties>(pair.Key, pair.Value));
                }

                // Regions are recreated only after a mounting-height or carcase change, because
                // those are the steps that move objects vertically.
                if (mbhChanged || cabinetsChanged)
                {
                    new BacksplashCommand("Create Region").Invoke(true);
                }

                // The collected variation properties are applied last, after all structural
                // changes. The object list may have been replaced above by a fresh fetch.
                new ApplyVariationPropertiesCommand(propertySetTupleList).Invoke(false);
            }
            else
            {
                // When this brand has no entry in the map, the layers found for it are made the
                // defaults. The room is left untouched.
                this.SetDefaultLayersFromMap();
            }
        }

        private void m_buttonApply_Click(object sender, EventArgs e)
        {
            IDMManufacturerDBManager wdb = null;

            if (this.CurrentSelectedBrand != null)
            {
                wdb = IDMDbManager.Instance.GetManufacturerDBManager(this.CurrentSelectedBrand.BrandID);
            }

            // Without an installed manufacturer database for the selected brand, nothing is
            // applied.
            if (wdb == null)
            {
                PritezaMessageBox.Show("Please, install database first");
                return;
            }

            using (new WaitCursor())
            {
                try
                {
                    // Here the cumulative, clone-based ordering is used, unlike the non-cumulative
                    // fetch during initialization.
                    Dictionary<RoomObject, IDMVariationProperties> objects = this.GetIDMFrontCabinetObjects(this.CurrentSelectedBrand, false, cumulative: true, byClones: true);
                    this.SetToSelectedRoomObject(objects);
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(ex.Message);
                }
            }
        }

        private void m_buttonOk_Click(object sender, EventArgs e)
        {
            IDMManufacturerDBManager wdb = null;

            if (this.CurrentSelectedBrand != null)
            {
                wdb = IDMDbManager.Instance.GetManufacturerDBManager(this.CurrentSelectedBrand.BrandID);
            }

            if (wdb == null)
            {
                PritezaMessageBox.Show("Please, install database first");
                return;
            }

            using (new WaitCursor())
            {
                try
                {
                    Dictionary<RoomObject, IDMVariationProperties> objects = this.GetIDMFrontCabinetObjects(this.CurrentSelectedBrand, false, cumulative: true, byClones: true);
                    this.SetToSelectedRoomObject(objects);
                }
                catch (Exception mfe)
                {
                    PritezaMessageBox.Show(mfe.Message);
                }
            }

            // The dialog is hidden even when applying failed; the error has already been shown.
            this.Hide();
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }
        
        public void SetDatabase(ISanitaryDatabase sanitaryDatabase)
        {
            // A new database discards any layers passed in earlier, so Initialize rebuilds them
            // from the defaults.
            m_sanitaryDatabase = sanitaryDatabase as IDMSanitaryDatabase;
            m_selectedBrandsVariationPropertiesLayers = null;
        }

        private void IDMKitchenStylingDialog_Load(object sender, EventArgs e)
        {
        }

        private void m_buttonShowFavorites_Click(object sender, EventArgs e)
        {
            // Favorites and Collection act as mutually exclusive toggles. Turning one off returns
            // the control to the item tab.
            m_buttonFavoritesCollection.Checked = false;

            if (!m_buttonShowFavorites.Checked)
            {
                m_buttonShowFavorites.Checked = true;
                m_kitchenVariationsControl.ShowFavoritesAndRefresh();
                return;
            }

            m_buttonShowFavorites.Checked = false;
            m_kitchenVariationsControl.ShowVariationItemsTab();
        }

        /// <summary>
        /// Stores a copy of the selected brand's layers as a favourite style under the next free
        /// name, and refreshes the favourites when they are shown.
        /// </summary>
        private void m_buttonAddToFavorites_Click(object sender, EventArgs e)
        {
            if (this.CurrentSelectedBrand == null || !this.MapBrandsVariationPropertiesLayers.ContainsKey(this.CurrentSelectedBrand.BrandID))
            {
                return;
            }

            IDMBrandVariationPropertiesLayers favorite = this.MapBrandsVariationPropertiesLayers[this.CurrentSelectedBrand.BrandID].Clone();
            IDMFavoritesStylesManager.Instance.AddToFavorite(favorite, IDMFavoritesStylesManager.Instance.GetNextStyleName(favorite), null);
            if (m_buttonShowFavorites.Checked)
            {
                m_kitchenVariationsControl.ShowFavoritesAndRefresh();
            }
        }

        private void m_buttonFavoritesCollection_Click(object sender, EventArgs e)
        {
            m_buttonShowFavorites.Checked = false;

            if (!m_buttonFavoritesCollection.Checked)
            {
                m_buttonFavoritesCollection.Checked = true;
                m_kitchenVariationsControl.ShowStylingTab();
                return;
            }

            m_buttonFavoritesCollection.Checked = false;
            m_kitchenVariationsControl.ShowVariationItemsTab();
        }

        private void ClearStateKitchenSearch()
        {
            try
            {
                // The flag stops OnSearchTextChanged from running a search while the text is being
                // cleared. The finally block resets it even if setting the text throws.
                DissableQuickSearch = true;
                m_textBoxQuickSearch.Text = "";
            }
            finally
            {
                DissableQuickSearch = false;
            }
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            if (DissableQuickSearch)
            {
                return;
            }

            using (new WaitCursor())
            {
                this.RunQuickSearch();
                m_textBoxQuickSearch.Focus();
            }
        }

        private void RunQuickSearch()
        {
            m_kitchenVariationsControl.ApplyQuickSearch(m_textBoxQuickSearch.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonApply = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_kitchenVariationsControl = new KitchenVariationsControl();
            this.m_splitterRight = new System.Windows.Forms.Splitter();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_buttonFavoritesCollection = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_textBoxQuickSearch = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.m_buttonShowFavorites = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonAddToFavorites = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_comboBoxCabinetType = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_labelCabinetType = new System.Windows.Forms.Label();
            this.m_comboBoxDatabases = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_panelStylingDetails = new System.Windows.Forms.Panel();
            this.m_panelBottom.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.m_panelTop.SuspendLayout();
            this.m_panelStylingDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonApply);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1480);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(2228, 122);
            this.m_panelBottom.TabIndex = 1;
            this.m_panelBottom.Visible = false;
            // 
            // m_buttonApply
            // 
            this.m_buttonApply.ActiveTextColor = false;
            this.m_buttonApply.AdvancedMode = false;
            this.m_buttonApply.AutoCheck = false;
            this.m_buttonApply.AutoScaleIcon = false;
            this.m_buttonApply.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonApply.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonApply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonApply.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonApply.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonApply.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonApply.Checked = false;
            this.m_buttonApply.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonApply.Description = "";
            this.m_buttonApply.DisabledIcon = null;
            this.m_buttonApply.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonApply.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonApply.Icon = null;
            this.m_buttonApply.IconMouseDown = null;
            this.m_buttonApply.IconMouseOver = null;
            this.m_buttonApply.Id = null;
            this.m_buttonApply.IgnoreSkin = false;
            this.m_buttonApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonApply.Location = new System.Drawing.Point(1744, 0);
            this.m_buttonApply.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_buttonApply.Name = "m_buttonApply";
            this.m_buttonApply.OneLine = false;
            this.m_buttonApply.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonApply.ShowDialogIndicator = false;
            this.m_buttonApply.ShowMenuIndicator = false;
            this.m_buttonApply.ShowSettingsIndicator = false;
            this.m_buttonApply.Size = new System.Drawing.Size(196, 122);
            this.m_buttonApply.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonApply.TabIndex = 5;
            this.m_buttonApply.Text = "Apply";
            this.m_buttonApply.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonApply.TextAntiAlias = false;
            this.m_buttonApply.TextOffset = 0;
            this.m_buttonApply.UseOverline = false;
            this.m_buttonApply.UseRightLine = false;
            this.m_buttonApply.UseVisualStyleBackColor = false;
            this.m_buttonApply.Click += new System.EventHandler(this.m_buttonApply_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(1940, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 122);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonCancel.TabIndex = 4;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(2084, 0);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 122);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonOk.TabIndex = 3;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.m_buttonOk_Click);
            // 
            // m_panelMain
            // 
            this.m_panelMain.Controls.Add(this.m_kitchenVariationsControl);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 100);
            this.m_panelMain.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(2218, 1380);
            this.m_panelMain.TabIndex = 2;
            // 
            // m_kitchenVariationsControl
            // 
            this.m_kitchenVariationsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_kitchenVariationsControl.Location = new System.Drawing.Point(0, 0);
            this.m_kitchenVariationsControl.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_kitchenVariationsControl.Name = "m_kitchenVariationsControl";
            this.m_kitchenVariationsControl.ObjectsClones = null;
            this.m_kitchenVariationsControl.Size = new System.Drawing.Size(2218, 1380);
            this.m_kitchenVariationsControl.TabIndex = 0;
            // 
            // m_splitterRight
            // 
            this.m_splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_splitterRight.Location = new System.Drawing.Point(2218, 0);
            this.m_splitterRight.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_splitterRight.Name = "m_splitterRight";
            this.m_splitterRight.Size = new System.Drawing.Size(10, 1480);
            this.m_splitterRight.TabIndex = 4;
            this.m_splitterRight.TabStop = false;
            this.m_splitterRight.Visible = false;
            // 
            // m_panelTop
            // 
            this.m_panelTop.Controls.Add(this.m_buttonFavoritesCollection);
            this.m_panelTop.Controls.Add(this.m_textBoxQuickSearch);
            this.m_panelTop.Controls.Add(this.m_buttonShowFavorites);
            this.m_panelTop.Controls.Add(this.m_buttonAddToFavorites);
            this.m_panelTop.Controls.Add(this.m_comboBoxCabinetType);
            this.m_panelTop.Controls.Add(this.m_labelCabinetType);
            this.m_panelTop.Controls.Add(this.m_comboBoxDatabases);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(2218, 100);
            this.m_panelTop.TabIndex = 5;
            // 
            // m_buttonFavoritesCollection
            // 
            this.m_buttonFavoritesCollection.ActiveTextColor = false;
            this.m_buttonFavoritesCollection.AdvancedMode = false;
            this.m_buttonFavoritesCollection.AutoCheck = false;
            this.m_buttonFavoritesCollection.AutoScaleIcon = false;
            this.m_buttonFavoritesCollection.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonFavoritesCollection.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFavoritesCollection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonFavoritesCollection.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonFavoritesCollection.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonFavoritesCollection.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFavoritesCollection.Checked = false;
            this.m_buttonFavoritesCollection.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFavoritesCollection.Description = "";
            this.m_buttonFavoritesCollection.DisabledIcon = null;
            this.m_buttonFavoritesCollection.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFavoritesCollection.Icon = null;
            this.m_buttonFavoritesCollection.IconMouseDown = null;
            this.m_buttonFavoritesCollection.IconMouseOver = null;
            this.m_buttonFavoritesCollection.Id = null;
            this.m_buttonFavoritesCollection.IgnoreSkin = false;
            this.m_buttonFavoritesCollection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonFavoritesCollection.Location = new System.Drawing.Point(1570, 19);
            this.m_buttonFavoritesCollection.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_buttonFavoritesCollection.Name = "m_buttonFavoritesCollection";
            this.m_buttonFavoritesCollection.OneLine = false;
            this.m_buttonFavoritesCollection.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFavoritesCollection.ShowDialogIndicator = false;
            this.m_buttonFavoritesCollection.ShowMenuIndicator = false;
            this.m_buttonFavoritesCollection.ShowSettingsIndicator = false;
            this.m_buttonFavoritesCollection.Size = new System.Drawing.Size(255, 60);
            this.m_buttonFavoritesCollection.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonFavoritesCollection.TabIndex = 49;
            this.m_buttonFavoritesCollection.Text = "Collection";
            this.m_buttonFavoritesCollection.TextAntiAlias = false;
            this.m_buttonFavoritesCollection.TextOffset = 0;
            this.m_buttonFavoritesCollection.UseOverline = false;
            this.m_buttonFavoritesCollection.UseRightLine = false;
            this.m_buttonFavoritesCollection.UseVisualStyleBackColor = false;
            this.m_buttonFavoritesCollection.Visible = false;
            this.m_buttonFavoritesCollection.Click += new System.EventHandler(this.m_buttonFavoritesCollection_Click);
            // 
            // m_textBoxQuickSearch
            // 
            this.m_textBoxQuickSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_textBoxQuickSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_textBoxQuickSearch.Location = new System.Drawing.Point(412, 30);
            this.m_textBoxQuickSearch.Margin = new System.Windows.Forms.Padding(12);
            this.m_textBoxQuickSearch.MinimumSize = new System.Drawing.Size(200, 38);
            this.m_textBoxQuickSearch.Name = "m_textBoxQuickSearch";
            this.m_textBoxQuickSearch.Size = new System.Drawing.Size(256, 38);
            this.m_textBoxQuickSearch.TabIndex = 48;
            // 
            // m_buttonShowFavorites
            // 
            this.m_buttonShowFavorites.ActiveTextColor = false;
            this.m_buttonShowFavorites.AdvancedMode = false;
            this.m_buttonShowFavorites.AutoCheck = false;
            this.m_buttonShowFavorites.AutoScaleIcon = false;
            this.m_buttonShowFavorites.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowFavorites.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonShowFavorites.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonShowFavorites.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowFavorites.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowFavorites.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonShowFavorites.Checked = false;
            this.m_buttonShowFavorites.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonShowFavorites.Description = "";
            this.m_buttonShowFavorites.DisabledIcon = null;
            this.m_buttonShowFavorites.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonShowFavorites.Icon = null;
            this.m_buttonShowFavorites.IconMouseDown = null;
            this.m_buttonShowFavorites.IconMouseOver = null;
            this.m_buttonShowFavorites.Id = null;
            this.m_buttonShowFavorites.IgnoreSkin = false;
            this.m_buttonShowFavorites.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonShowFavorites.Location = new System.Drawing.Point(1303, 19);
            this.m_buttonShowFavorites.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_buttonShowFavorites.Name = "m_buttonShowFavorites";
            this.m_buttonShowFavorites.OneLine = false;
            this.m_buttonShowFavorites.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonShowFavorites.ShowDialogIndicator = false;
            this.m_buttonShowFavorites.ShowMenuIndicator = false;
            this.m_buttonShowFavorites.ShowSettingsIndicator = false;
            this.m_buttonShowFavorites.Size = new System.Drawing.Size(255, 60);
            this.m_buttonShowFavorites.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonShowFavorites.TabIndex = 15;
            this.m_buttonShowFavorites.Text = "Favorites";
            this.m_buttonShowFavorites.TextAntiAlias = false;
            this.m_buttonShowFavorites.TextOffset = 0;
            this.m_buttonShowFavorites.UseOverline = false;
            this.m_buttonShowFavorites.UseRightLine = false;
            this.m_buttonShowFavorites.UseVisualStyleBackColor = false;
            this.m_buttonShowFavorites.Click += new System.EventHandler(this.m_buttonShowFavorites_Click);
            // 
            // m_buttonAddToFavorites
            // 
            this.m_buttonAddToFavorites.ActiveTextColor = false;
            this.m_buttonAddToFavorites.AdvancedMode = false;
            this.m_buttonAddToFavorites.AutoCheck = false;
            this.m_buttonAddToFavorites.AutoScaleIcon = false;
            this.m_buttonAddToFavorites.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAddToFavorites.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddToFavorites.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAddToFavorites.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddToFavorites.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddToFavorites.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddToFavorites.Checked = false;
            this.m_buttonAddToFavorites.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAddToFavorites.Description = "";
            this.m_buttonAddToFavorites.DisabledIcon = null;
            this.m_buttonAddToFavorites.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAddToFavorites.Icon = null;
            this.m_buttonAddToFavorites.IconMouseDown = null;
            this.m_buttonAddToFavorites.IconMouseOver = null;
            this.m_buttonAddToFavorites.Id = null;
            this.m_buttonAddToFavorites.IgnoreSkin = false;
            this.m_buttonAddToFavorites.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonAddToFavorites.Location = new System.Drawing.Point(1045, 19);
            this.m_buttonAddToFavorites.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_buttonAddToFavorites.Name = "m_buttonAddToFavorites";
            this.m_buttonAddToFavorites.OneLine = false;
            this.m_buttonAddToFavorites.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddToFavorites.ShowDialogIndicator = false;
            this.m_buttonAddToFavorites.ShowMenuIndicator = false;
            this.m_buttonAddToFavorites.ShowSettingsIndicator = false;
            this.m_buttonAddToFavorites.Size = new System.Drawing.Size(246, 60);
            this.m_buttonAddToFavorites.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonAddToFavorites.TabIndex = 14;
            this.m_buttonAddToFavorites.Text = "Add to favorites";
            this.m_buttonAddToFavorites.TextAntiAlias = false;
            this.m_buttonAddToFavorites.TextOffset = 0;
            this.m_buttonAddToFavorites.UseOverline = false;
            this.m_buttonAddToFavorites.UseRightLine = false;
            this.m_buttonAddToFavorites.UseVisualStyleBackColor = false;
            this.m_buttonAddToFavorites.Click += new System.EventHandler(this.m_buttonAddToFavorites_Click);
            // 
            // m_comboBoxCabinetType
            // 
            this.m_comboBoxCabinetType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxCabinetType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxCabinetType.DrawText = true;
            this.m_comboBoxCabinetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxCabinetType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxCabinetType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_comboBoxCabinetType.FormattingEnabled = true;
            this.m_comboBoxCabinetType.ItemImageShift = 0;
            this.m_comboBoxCabinetType.ItemTextShift = 0F;
            this.m_comboBoxCabinetType.Location = new System.Drawing.Point(810, 30);
            this.m_comboBoxCabinetType.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_comboBoxCabinetType.Name = "m_comboBoxCabinetType";
            this.m_comboBoxCabinetType.Size = new System.Drawing.Size(198, 39);
            this.m_comboBoxCabinetType.TabIndex = 13;
            this.m_comboBoxCabinetType.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxCabinetType_SelectedIndexChanged);
            // 
            // m_labelCabinetType
            // 
            this.m_labelCabinetType.Location = new System.Drawing.Point(679, 24);
            this.m_labelCabinetType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelCabinetType.Name = "m_labelCabinetType";
            this.m_labelCabinetType.Size = new System.Drawing.Size(123, 44);
            this.m_labelCabinetType.TabIndex = 12;
            this.m_labelCabinetType.Text = "Layer:";
            this.m_labelCabinetType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBoxDatabases
            // 
            this.m_comboBoxDatabases.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxDatabases.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxDatabases.DrawText = true;
            this.m_comboBoxDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxDatabases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxDatabases.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_comboBoxDatabases.FormattingEnabled = true;
            this.m_comboBoxDatabases.ItemImageShift = 0;
            this.m_comboBoxDatabases.ItemTextShift = 0F;
            this.m_comboBoxDatabases.Location = new System.Drawing.Point(37, 30);
            this.m_comboBoxDatabases.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_comboBoxDatabases.Name = "m_comboBoxDatabases";
            this.m_comboBoxDatabases.Size = new System.Drawing.Size(361, 39);
            this.m_comboBoxDatabases.Sorted = true;
            this.m_comboBoxDatabases.TabIndex = 9;
            this.m_comboBoxDatabases.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxBoxList_SelectedIndexChanged);
            // 
            // m_panelStylingDetails
            // 
            this.m_panelStylingDetails.BackColor = System.Drawing.SystemColors.Control;
            this.m_panelStylingDetails.Controls.Add(this.m_panelMain);
            this.m_panelStylingDetails.Controls.Add(this.m_panelTop);
            this.m_panelStylingDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelStylingDetails.Location = new System.Drawing.Point(0, 0);
            this.m_panelStylingDetails.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.m_panelStylingDetails.Name = "m_panelStylingDetails";
            this.m_panelStylingDetails.Size = new System.Drawing.Size(2218, 1480);
            this.m_panelStylingDetails.TabIndex = 1;
            this.m_panelStylingDetails.Text = "Style details";
            // 
            // KitchenStylingDialog
            // 
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(2228, 1602);
            this.Controls.Add(this.m_panelStylingDetails);
            this.Controls.Add(this.m_splitterRight);
            this.Controls.Add(this.m_panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = true;
            this.MinimumSize = new System.Drawing.Size(1000, 1500);
            this.Name = "IDMKitchenStylingDialog";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kitchen Styling";
            this.Load += new System.EventHandler(this.IDMKitchenStylingDialog_Load);
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelTop.ResumeLayout(false);
            this.m_panelStylingDetails.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This combo item wraps one layer type. ToString supplies the text the combo shows.
        /// </summary>
        protected class CabinetTypeItem
        {
            public CabinetTypeItem(IDMTypeKeys approachLayerType)
            {
                this.TypeKey = approachLayerType;
            }

            public IDMTypeKeys TypeKey
            {
                get;
            }

            public override string ToString()
            {
                // Invalid is shown as the default layer name, not as a type.
                if (this.TypeKey == IDMTypeKeys.Invalid)
                {
                    return FrameworkStrings.DEFAULT;
                }

                return IDMStringHelper.GetTypeKeyName((uint)this.TypeKey);
            }
        }
    }
}
