/*
 * Runs the material library browser dialog. A tree on the left lists material groups or databases,
 * and it drives a list of material objects in the content panel, with a preview viewer below the
 * tree; a material assistant constructor can take the list's place. Selecting a tree node runs
 * UpdateMaterialObjects, which fills the list from the selected group, series or database or shows
 * the assistant instead. List selection and assistant changes feed the preview and decide what
 * GetResultMaterialObject returns. The ShowDialog and SetSelectedMaterial overloads preselect a
 * material by filling the tree once and then selecting a tree node before the list item. Context
 * menus and buttons edit the library through CustomMaterialOperation and share the
 * CopyMaterialObjects buffer for paste actions; quick search and filter combos narrow the list,
 * and the DissableQuickSearch and m_changingCombos flags keep handlers quiet while the code resets
 * those controls itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Materials;
using Priteza.Framework.Materials.MaterialLibrary;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.MiroTo.BasketBrowser;

using AdvancedMenu = Priteza.Framework.Skin.Controls.AdvancedMenu;
namespace Priteza.MiroTo.MaterialBrowser
{
    public partial class MaterialLibraryBrowserForm : PritezaDialog, IMaterialBrowser, IGlobalDragDrop
    {
        /// <summary>
        /// Created in the constructor and shared for the form's lifetime. BackToMaterialObjects
        /// removes it from m_panelContent and ShowMaterialAssistant adds it back, so at any moment
        /// it is either docked over the list or detached.
        /// </summary>
        MaterialAssistantConstructor m_materialAssistantConstructor;
        /// <summary>
        /// The bottom "Create Material from Image" button goes through OnClicCreateMaterial, which
        /// opens the texture file dialog first; the wait cursor covers the dialog and the material
        /// creation that follows.
        /// </summary>
        private void m_buttonCreateMaterialFromImage_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicCreateMaterial();
            }
        }

        /// <summary>
        /// The bottom "Create Material" button calls OnClicCreateMaterialFromImage with no file
        /// names, so CustomMaterialOperation.CreateNewMaterialObject receives the empty defaults
        /// and oneFile set to true.
        /// </summary>
        private void m_buttonCreateMaterial_Click(object sender, EventArgs e)
        {
            OnClicCreateMaterialFromImage(true);
        }

        /// <summary>
        /// The assistant constructor is built before InitializeComponent because the panel setup
        /// below adds it to m_panelContent, which the designer code creates.
        /// </summary>
        public MaterialLibraryBrowserForm()
        {
            m_materialAssistantConstructor = new MaterialAssistantConstructor();
            InitializeComponent();
            // The designer sets a 300x32 tab item size; on a display whose DPI is not 96, the same
            // base size is passed through DpiCompensateHelper so the navigator tab keeps its
            // proportions.
            if ((DeviceDpi) != 96)
            {
                m_tabControlNavigator.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(300, 32));
            }

            // Layout is suspended while the assistant is docked and sent to the back, so the list
            // view added by the designer stays in front until a tree selection calls for the
            // assistant.
            m_panelContent.SuspendLayout();
            m_materialAssistantConstructor.Visible = true;
            m_materialAssistantConstructor.Dock = DockStyle.Fill;
            m_materialAssistantConstructor.SendToBack();
            m_panelContent.Controls.Add(m_materialAssistantConstructor);
            m_panelContent.ResumeLayout();

            // Every MaterialChanged from the assistant updates MaterialOfMaterialAssistant and the
            // preview; see OnMaterialAssistantChanged.
            m_materialAssistantConstructor.MaterialChanged += new EventHandler(OnMaterialAssistantChanged);

            m_buttonOk.Click += OnOkClick;
            m_buttonCancel.Click += OnCancelClick;
            // OnEditionLoaded re-initializes material types and reapplies the localized menu
            // texts; InitForm adds a second EditionLoadedEvent handler that refills the combo
            // texts.
            Get.EditionManager.EditionLoadedEvent += OnEditionLoaded;

            // The form starts fully transparent; ChangeOpacityOnHide is a PritezaDialog setting
            // applied when the dialog hides.
            this.Opacity = 0;
            this.ChangeOpacityOnHide = true;
        }

        /// <summary>
        /// Builds an OpenFileDialog filter string, which alternates description and pattern
        /// separated by '|'. Each per-format part starts with '|', so appending them after "All
        /// files | *.*" keeps the pairs aligned. The result begins "All picture files |
        /// *.BMP;*.JPG; *JPEG;*.PNG|All files | *.*|Bitmap files (*.BMP) | *.BMP|JPEG (...", giving
        /// five description/pattern pairs.
        /// </summary>
        public static string GetImageFilesFilter()
        {
            string bmpTypeFilters = "*.BMP";
            string bmpFilter = "|Bitmap files (" + bmpTypeFilters + ") | " + bmpTypeFilters;

            string jpegTypeFilters = "*.JPG; *JPEG";
            string jpegFilter = "|JPEG (" + jpegTypeFilters + ") | " + jpegTypeFilters;

            string pngTypeFilters = "*.PNG";
            string pngFilter = "|PNG (" + pngTypeFilters + ") | " + pngTypeFilters;


            // The combined first entry joins the three pattern groups with ';' so one choice shows
            // every supported picture type.
            StringBuilder filter = new StringBuilder();
            filter.Append("All picture files | ");
            filter.Append(bmpTypeFilters);
            filter.Append(";");
            filter.Append(jpegTypeFilters);
            filter.Append(";");
            filter.Append(pngTypeFilters);
            filter.Append("|All files | *.*");
            filter.Append(bmpFilter);
            filter.Append(jpegFilter);
            filter.Append(pngFilter);
            return filter.ToString();
        }
        /// <summary>
        /// Reads straight through to the tree, so it is null unless a database node is selected.
        /// </summary>
        public MaterialBrand SelectedDatabase
        {
            get
            {
                return m_materialLibraryDatabaseTreeView.SelectedDatabase;
            }
        }
        public MaterialSeries SelectedSeries
        {
            get
            {
                return m_materialLibraryDatabaseTreeView.SelectedSeries;
            }
        }
        /// <summary>
        /// Only the list view's selection; GetResultMaterialObject also considers the assistant's
        /// material.
        /// </summary>
        public MaterialObject SelectedMaterialObject
        {
            get
            {
                return m_materialObjectListView.SelectedMaterialObject;
            }
        }

        /// <summary>
        /// Looked up again on each access from the currently selected database, so it follows tree
        /// selection changes and can be null when no database is selected.
        /// </summary>
        private MaterialLibraryManufacturerDBManager DBManager
        {
            get
            {
                return MaterialLibraryDBManager.Instance.GetManufacturerDBManager(this.SelectedDatabase);
            }
        }

        /// <summary>
        /// Clipboard of the form: set by the Copy menu item and read by paste, paste-properties,
        /// paste-type, paste-size and replace actions. Most of those act only when it holds exactly
        /// one object.
        /// </summary>
        private List<MaterialObject> CopyMaterialObjects { get; set; }

        /// <summary>
        /// Fixed at false: this browser always reads from the material library rather than a
        /// basket.
        /// </summary>
        public bool UseBasketAsDataSource
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Set by the first FillControls call and never cleared, so FillControls fills the tree and
        /// initializes the list and viewer only once per form instance.
        /// </summary>
        private bool IsInitializedControls { get; set; }

        /// <summary>
        /// A non-null material is preselected before the dialog opens, with the given category used
        /// when the material cannot be located in the library. The dialog is shown over ActiveForm.
        /// </summary>
        public void ShowDialog(EventHandler handler, Material material, MaterialCategory defautSelectedCategory)
        {
            if (material != null)
            {
                SetSelectedMaterial(material, defautSelectedCategory);
            }
            ShowDialog(ActiveForm, handler);
        }
        public void ShowDialog(IWin32Window owner, EventHandler handler, Material material)
        {
            if (material != null)
            {
                SetSelectedMaterial(material);
            }
            ShowDialog(owner, handler);
        }

        /// <summary>
        /// A texture file name is resolved to a library object by MaterialBrowserHelper. When no
        /// object uses that texture, the default category is selected instead; with an empty name,
        /// no preselection happens at all.
        /// </summary>
        public void ShowDialog(IWin32Window owner, EventHandler handler, string relativeTextureFileName, MaterialCategory defautSelectedCategory)
        {
            if (!string.IsNullOrEmpty(relativeTextureFileName))
            {
                MaterialObject obj = MaterialBrowserHelper.GetMaterialObjectByTextureName(relativeTextureFileName);
                if (obj != null)
                {
                    SetSelectedMaterial(obj);
                }
                else
                {
                    SetSelectedMaterialCategory(defautSelectedCategory);
                }
            }
            ShowDialog(owner, handler);
        }

        public void ShowDialog(EventHandler handler, string relativeTextureFileName, MaterialCategory defautSelectedCategory)
        {
            ShowDialog(ActiveForm, handler, relativeTextureFileName, defautSelectedCategory);
        }

        /// <summary>
        /// Registers the browser name with the unhandled exception manager while visible and clears
        /// it on hide, then gives quick search the focus when shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            UnhandledExceptionManager.Instance.SetActiveBrowserName(Visible ? "Material Browser" : string.Empty);
            OnVissualChanged();
        }

        private void OnVissualChanged()
        {
            if (Visible)
            {
                m_materialObjectListView.SetFocusToQuickSearch();
            }
        }

        /// <summary>
        /// The assistant's material wins over the list selection. After Copy, the parameters are
        /// written onto the returned object rather than onto the selection itself. For a brand with
        /// BrandID "B1" and a material "Oak" with GlobalUniqueID "77", Global_UniqueID becomes
        /// "B1#77" and the name becomes the brand name plus "_Oak". Returns null when neither
        /// source has a material.
        /// </summary>
        public MaterialObject GetResultMaterialObject()
        {
            MaterialObject mat = this.MaterialOfMaterialAssistant;
            if (mat == null)
            {
                mat = m_materialObjectListView.SelectedMaterialObject;
            }
            if (mat == null)
            {
                return null;
            }
            mat = mat.Copy();

            // The texture width and height are stored as float material parameters, so consumers
            // that only see the Material still get the object's texture dimensions.
            mat.Material.SetParameter("TextureWidth", (float)mat.TextureWidth);
            mat.Material.SetParameter("TextureHeight", (float)mat.TextureHeight);
            mat.Material.SetParameter("Global_UniqueID", mat.Brand.BrandID + "#" + mat.GlobalUniqueID);
            mat.Material.Name = mat.Brand.Name + "_" + mat.Name;
            // EnvironmentMap is cleared to an empty string on every result.
            mat.Material.SetParameter("EnvironmentMap", string.Empty);
            return mat;
        }

        /// <summary>
        /// Hands the GetResultMaterialObject copy, possibly null, to
        /// MaterialsHelper.CreateRegionMaterial.
        /// </summary>
        public RegionMaterial GetResultRegionMaterial()
        {
            return MaterialsHelper.CreateRegionMaterial(GetResultMaterialObject());
        }

        /// <summary>
        /// Returns a path relative to the library: for BrandID "B1" and a preferred export file
        /// name "C:\tex\oak.jpg", the result is "B1\Textures\oak.jpg". Returns an empty string when
        /// there is no result, no diffuse map, or no file name part.
        /// </summary>
        public string GetResultTextureFileName()
        {
            MaterialObject mat = GetResultMaterialObject();
            if (mat == null || mat.Material.DiffuseMap == null)
            {
                return string.Empty;
            }

            string fileName = Path.GetFileName(mat.Material.DiffuseMap.GetPreferredExportFilename());
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            string textureFileName = Path.Combine(mat.Brand.BrandID, "Textures", fileName);
            return textureFileName;
        }

        /// <summary>
        /// Selects by the object's brand and numeric ObjectID; materialObject must not be null
        /// because its Brand is read directly.
        /// </summary>
        public void SetSelectedMaterial(MaterialObject materialObject)
        {
            SetSelectedMaterial(materialObject.Brand.BrandID, materialObject.ObjectID);
        }

        /// <summary>
        /// Does nothing for a region material whose details carry no BrandID.
        /// </summary>
        public void SetSelectedMaterial(RegionMaterial regionMaterial)
        {
            if (!string.IsNullOrEmpty(regionMaterial.Details.BrandID))
            {
                SetSelectedMaterial(regionMaterial.Details.BrandID, regionMaterial.Details.MaterialObjectID);
            }
        }

        /// <summary>
        /// The category fallback is used only when the material cannot be found and a category was
        /// supplied; otherwise the current selection is left unchanged.
        /// </summary>
        public void SetSelectedMaterial(Material material, MaterialCategory defautSelectedCategory)
        {
            if (!SetSelectedMaterial(material))
            {
                if (defautSelectedCategory != null)
                {
                    SetSelectedMaterialCategory(defautSelectedCategory);
                }
            }
        }

        /// <summary>
        /// Tries two lookups in order: first the brand and global unique ID read from the
        /// material's own data, then the library object that uses the same diffuse texture file.
        /// Returns false when both fail, so callers can fall back to a category.
        /// </summary>
        public bool SetSelectedMaterial(Material material)
        {
            string brandID;
            string globalUniqueID;
            if (MaterialBrowserHelper.TryGetBrandIDAndUniqueIDFromMaterial(material, out brandID, out globalUniqueID))
            {
                SetSelectedMaterial(brandID, globalUniqueID);
                return true;
            }

            if (material.DiffuseMap != null)
            {
                MaterialObject obj = MaterialBrowserHelper.GetMaterialObjectByTextureName(material.DiffuseMap.GetPreferredExportFilename());
                if (obj != null)
                {
                    SetSelectedMaterial(obj);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// FillControls(false) makes sure the tree exists before any node is selected. The tree
        /// node is chosen before the list item because the list is filled from the tree selection
        /// (see m_materialTreeView_AfterSelect), so SetSelectMaterialObjectByID runs against the
        /// list for that node.
        /// </summary>
        public void SetSelectedMaterial(string brandID, uint materialObjectID)
        {
            if (string.IsNullOrEmpty(brandID))
            {
                return;
            }
            FillControls(false);

            MaterialLibraryManufacturerDBManager manufacturerDBManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(brandID);
            if (manufacturerDBManager == null)
            {
                return;
            }

            // Material assistant databases, except the custom database, are reached through the
            // category node of the object's material type. Every other database is reached through
            // its own database node, and so is an assistant database whose object ID is not found.
            if (manufacturerDBManager.DBInfo.DataType == MaterialBrand.DatabaseDataTypes.MaterialAssistant && manufacturerDBManager.DBInfo.BrandID != MaterialBrand.CUSTOM_DATABASE_ID)
            {
                MaterialObject materialObject = manufacturerDBManager.GetMaterialObject(materialObjectID);

                if (materialObject != null)
                {
                    MaterialType type = MaterialTypeManager.Instance.GetMaterialType(materialObject.MaterialTypeID);
                    m_materialLibraryDatabaseTreeView.SelectNodeByMaterialCategory(type.Category);
                }
                else
                {
                    m_materialLibraryDatabaseTreeView.SelectNodeByDatabase(manufacturerDBManager.DBInfo);
                }
            }
            else
            {
                m_materialLibraryDatabaseTreeView.SelectNodeByDatabase(manufacturerDBManager.DBInfo);
            }

            // The viewer is given null before the list selection changes.
            m_materialObjectViewer.Show(null, false);
            m_materialObjectListView.SetSelectMaterialObjectByID(materialObjectID);
        }

        /// <summary>
        /// Maps a global unique ID to the numeric ObjectID inside the brand's database and
        /// delegates; an unknown brand or ID leaves the selection unchanged.
        /// </summary>
        public void SetSelectedMaterial(string brandID, string globalUniqueID)
        {
            if (string.IsNullOrEmpty(brandID))
            {
                return;
            }
            MaterialLibraryManufacturerDBManager manufacturerDBManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(brandID);
            if (manufacturerDBManager == null)
            {
                return;
            }
            MaterialObject obj = manufacturerDBManager.GetMaterialObject(globalUniqueID);
            if (obj != null)
            {
                SetSelectedMaterial(brandID, obj.ObjectID);
            }
        }

        /// <summary>
        /// FillControls runs first so a category node exists to be selected on the first call.
        /// </summary>
        public void SetSelectedMaterialCategory(MaterialCategory materialCategory)
        {
            FillControls();
            m_materialLibraryDatabaseTreeView.SelectNodeByMaterialCategory(materialCategory);
        }

        /// <summary>
        /// Selects the custom database node; does nothing when no manager exists for
        /// MaterialBrand.CUSTOM_DATABASE_ID.
        /// </summary>
        public void SetSelectedCustomDatabase()
        {
            MaterialLibraryManufacturerDBManager manufacturerDBManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(MaterialBrand.CUSTOM_DATABASE_ID);
            if (manufacturerDBManager == null)
            {
                return;
            }
            FillControls();
            m_materialLibraryDatabaseTreeView.SelectNodeByDatabase(manufacturerDBManager.DBInfo);
        }

        /// <summary>
        /// Adds the material to the custom database. The list is cleared and reloaded only when
        /// that database is already shown, so the new entry appears at once. Any exception becomes
        /// a message box instead of propagating.
        /// </summary>
        public void AddMaterialToCustomDatabse(Material material)
        {
            try
            {
                CustomMaterialOperation.AddMaterial(material);

                if (this.SelectedDatabase != null && this.SelectedDatabase.BrandID == MaterialBrand.CUSTOM_DATABASE_ID)
                {
                    m_materialObjectListView.Clear();
                    ClearQuickSearchFilters();
                    UpdateMaterialObjects(false);
                }
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Runs the one-time setup: form sized to the screen, skin icons and combo texts applied,
        /// splitter positions restored from ModuleProperties, then the tree filled. The navigator
        /// tab width is set to the left splitter position so the tab spans the left panel.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            UIManager.ResizeFormToScreen(this, 50, null);
            OnSkinChange();
            FillComboTypes();

            m_splitterLeft.SplitPosition = ModuleProperties.Instance.MaterialBrowserSplitterLeftPosition;
            m_tabControlNavigator.ItemSize = new System.Drawing.Size(m_splitterLeft.SplitPosition, m_tabControlNavigator.ItemSize.Height);
            m_splitterObjectPreview.SplitPosition = ModuleProperties.Instance.MaterialBrowserSplitterPreviewPosition;
            FillControls(false);
            m_openTextureFileDialog.Filter = GetImageFilesFilter();
            AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenuDatabase);
            AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenuMaterialObjects);
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            // This handler refills the combo texts, next to the constructor's OnEditionLoaded
            // handler.
            Get.EditionManager.EditionLoadedEvent += EditionManager_EditionLoadedEvent;
            // The landing button reflects the user setting; its Click is wired here rather than in
            // the designer code.
            m_buttonLanding.Checked = Get.PritezaSettings.CurrentUserSettings.ShowLandingPageInMaterialBrowser;
            m_buttonLanding.Click += OnLandigButtonClick;
        }

        private void EditionManager_EditionLoadedEvent()
        {
            FillComboTypes();
        }

        /// <summary>
        /// Material types are re-initialized before the menu texts are reapplied from the localized
        /// string tables of the newly loaded edition.
        /// </summary>
        private void OnEditionLoaded()
        {
            MaterialTypeManager.Instance.ReInitialize();
            m_menuItemCreateMaterialFromTexture.Text = FrameworkStrings.CREATE_MATERIAL_FROM_IMAGE;
            m_menuItemCreateMaterial.Text = ControlsStrings.CREATE_MATERIAL;
            m_menuItemCopy.Text = FrameworkStrings.COPY;
            m_menuItemDelete.Text = FrameworkStrings.DELETE;
            m_menuItemPaste.Text = FrameworkStrings.PASTE;
            m_menuItemProperties.Text = FrameworkStrings.PROPERTIES;
            m_menuItemZoomIn.Text = FrameworkStrings.ZOOM_IN;
            m_menuItemZoomOut.Text = FrameworkStrings.ZOOM_OUT;
            m_menuItemAddToBasketRoot.Text = FrameworkStrings.ADD_TO_BASKET;
            m_menuItemDeleteSeries.Text = ControlsStrings.DELETE_SERIES;
            m_menuItemAddSeries.Text = ControlsStrings.ADD_SERIES;
            m_menuItemDatabaseProperties.Text = FrameworkStrings.PROPERTIES;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            OnSkinChange();
        }
        /// <summary>
        /// Reloads every icon from the current skin; it is called at init and on each
        /// SkinThemeChanged, so any new skinned control needs its icon set here.
        /// </summary>
        private void OnSkinChange()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_menuItemCreateMaterial.Image = Get.SkinManager.GetIconById(@"\TileDBBrowser\AddItem.ico", 32).ToBitmap();

            m_menuItemZoomIn.Image = Get.SkinManager.GetIconById(@"\Common\small_zoom_in.ico", 16).ToBitmap();
            m_menuItemZoomOut.Image = Get.SkinManager.GetIconById(@"\Common\small_zoom_out.ico", 16).ToBitmap();
            m_menuItemCopy.Image = Get.SkinManager.GetIconById(@"\Menu\copy.ico", 32).ToBitmap();
            m_menuItemPaste.Image = Get.SkinManager.GetIconById(@"\Menu\paste.ico", 32).ToBitmap();
            m_menuItemDelete.Image = Get.SkinManager.GetIconById(@"\Menu\delete_small.ico", 32).ToBitmap();
            m_menuItemAddToBasketRoot.Image = Get.SkinManager.GetIconById(@"\Menu\AddToBasket.ico", 32).ToBitmap();
            
            m_menuItemProperties.Image = Get.SkinManager.GetIconById(@"\Menu\properties.ico", 32).ToBitmap();
            m_menuItemDatabaseProperties.Image = Get.SkinManager.GetIconById(@"\Menu\properties.ico", 32).ToBitmap();
            m_menuItemAddSeries.Image = Get.SkinManager.GetIconById(@"\Menu\createNew.ico", 32).ToBitmap();

            m_buttonZoomIn.Icon = Get.SkinManager.GetIconById(@"\Main\ZoomIn.ico", 32);
            m_buttonZoomOut.Icon = Get.SkinManager.GetIconById(@"\Main\ZoomOut.ico", 32);
            m_buttonLanding.Icon = Get.SkinManager.GetIconById(@"Main\Collections_32.ico", 32);           
            m_buttonBack.Icon = Get.SkinManager.GetIconById(@"Main\Back_32.ico", 32);
            m_buttonCreateMaterial.Icon = Get.SkinManager.GetIconById(@"Main\TextureAdd.ico", 32);
            m_buttonCreateMaterialFromImage.Icon = Get.SkinManager.GetIconById(@"Main\TextureAdd.ico", 32);
            m_buttonShowFilters.Icon = Get.SkinManager.GetIconById(@"Main\NoFilter2.ico", 32);
        }
        /// <summary>
        /// Returns at once after the first successful call because of IsInitializedControls;
        /// IsRebild only reaches the viewer's InitControlIfNeed. Which tree is filled depends on
        /// the list view's IsDatabaseSelected mode: database mode lists one DBInfo per manufacturer
        /// manager, group mode lists material groups.
        /// </summary>
        private void FillControls(bool IsRebild = false)
        {
            if (IsInitializedControls)
            {
                return;
            }

            if (m_materialObjectListView.IsDatabaseSelected)
            {
                m_materialObjectListView.Clear();
                m_materialLibraryDatabaseTreeView.Fill(MaterialLibraryDBManager.Instance.GetManufacturerDBManagers().Select(x => x.DBInfo).ToList());
            }
            else
            {
                m_materialObjectListView.Clear();
                m_materialLibraryDatabaseTreeView.Fill(MaterialLibraryDBManager.Instance.GetMaterialGroups());
            }

            // The flag is set before the viewer and list are initialized, so an exception in those
            // calls will not cause a second fill later.
            IsInitializedControls = true;
            m_materialObjectViewer.InitControlIfNeed(IsRebild);
            m_materialObjectListView.InitControl();

            // The landing page is shown only when the list view reports it should be, and its
            // contents are refreshed only in that case.
            var showLanding = m_materialObjectListView.ShowLandingPage();
            m_materialObjectListView.SetLandingPageVisibility(showLanding);
            if (showLanding)
            {
                m_materialObjectListView.UpdateLandingControl();
            }
        }

        /// <summary>
        /// True while FillComboTypes rebuilds the combos; both combo handlers return early while it
        /// is set, so a refill does not switch the tree mode or view mode.
        /// </summary>
        bool m_changingCombos = false;
        /// <summary>
        /// Rebuilds both combos with the current localized strings while keeping the selected
        /// index; an unset index (-1) becomes 0. The type combo handler compares SelectedItem
        /// against FrameworkStrings.DATABASE and MATERIAL_GROUP, so the items must be exactly those
        /// strings.
        /// </summary>
        private void FillComboTypes()
        {
            m_changingCombos = true;
            try
            {
                int indx = m_comboBoxTypeTreeView.SelectedIndex;
                if (indx == -1)
                {
                    indx = 0;
                }
                m_comboBoxTypeTreeView.Items.Clear();
                m_comboBoxTypeTreeView.Items.Add(FrameworkStrings.MATERIAL_GROUP);
                m_comboBoxTypeTreeView.Items.Add(FrameworkStrings.DATABASE);
                m_comboBoxTypeTreeView.SelectedIndex = indx;

                indx = m_comboBoxTileViewMode.SelectedIndex;
                if (indx == -1)
                {
                    indx = 0;
                }
                m_comboBoxTileViewMode.Items.Clear();
                // The item order here fixes what each index means in
                // m_viewConfigurator_SelectIndexchanged: 0 thumbnails, 1 details, 2 both.
                m_comboBoxTileViewMode.Items.AddRange(new object[] { ControlsStrings.THUMBNAILS, ControlsStrings.DETAILS, ControlsStrings.BOTH });
                m_comboBoxTileViewMode.SelectedIndex = indx;
            }
            finally
            {
                m_changingCombos = false;
            }
        }
        /// <summary>
        /// Clears search and filters, then picks the first that applies, in order: selected
        /// material group, series, database, and last an assistant folder path. The first three put
        /// the list in front and fill it; the last hides the list and opens the assistant named by
        /// the selected node's text. When none applies, the list keeps its contents.
        /// </summary>
        private void UpdateMaterialObjects(bool isRebuild = false)
        {
            ClearQuickSearchFilters();
            if (m_materialLibraryDatabaseTreeView.SelectedMaterialGroup != null)
            {
                BackToMaterialObjects();
                m_materialObjectListView.BringToFront();
                m_materialObjectListView.Fill(m_materialLibraryDatabaseTreeView.SelectedMaterialGroup, isRebuild);
            }
            else if (this.SelectedSeries != null)
            {
                BackToMaterialObjects();
                m_materialObjectListView.BringToFront();
                m_materialObjectListView.Fill(m_materialLibraryDatabaseTreeView.SelectedSeries, isRebuild);
            }
            else if (this.SelectedDatabase != null)
            {
                BackToMaterialObjects();
                m_materialObjectListView.BringToFront();
                m_materialObjectListView.Fill(m_materialLibraryDatabaseTreeView.SelectedDatabase, isRebuild);
            }
            else if (!string.IsNullOrEmpty(m_materialLibraryDatabaseTreeView.MaterialAssistantFolderPath))
            {
                m_materialObjectListView.SendToBack();
                ShowMaterialAssistant(m_materialLibraryDatabaseTreeView.SelectedNode.Text);
            }
        }

        /// <summary>
        /// Deactivates the assistant and detaches it from the content panel so it cannot cover the
        /// list; calling it when the assistant is already detached only deactivates it.
        /// </summary>
        private void BackToMaterialObjects()
        {
            m_materialAssistantConstructor.Deactivate();
            if (m_panelContent.Controls.Contains(m_materialAssistantConstructor))
            {
                m_panelContent.Controls.Remove(m_materialAssistantConstructor);
                m_panelContent.Update();
            }
        }
        /// <summary>
        /// Places the assistant over the list's area inset by one border pixel, then docks it to
        /// fill the panel. With list bounds (0, 0, 996, 745) the requested bounds are (1, 1, 994,
        /// 743). The list bounds also go to SetMaterialAssistant.
        /// </summary>
        private void ShowMaterialAssistant(string assistantType)
        {
            Rectangle newBounds = m_materialObjectListView.Bounds;
            int paintBorderInPixels = 1;
            m_materialAssistantConstructor.SetBounds(newBounds.X + paintBorderInPixels, newBounds.Y + paintBorderInPixels, newBounds.Width - (paintBorderInPixels * 2), newBounds.Height - (paintBorderInPixels * 2));
            m_materialAssistantConstructor.Dock = DockStyle.Fill;
            m_materialAssistantConstructor.BorderStyle = BorderStyle.None;

            m_panelContent.Controls.Add(m_materialAssistantConstructor);
            m_materialAssistantConstructor.BringToFront();
            m_materialAssistantConstructor.Visible = true;
            m_materialAssistantConstructor.SetMaterialAssistant(assistantType, m_materialObjectListView.Bounds);
        }

        /// <summary>
        /// Creates material objects in the selected series or, when no series is selected, in the
        /// default series of the selected database. When a default series was used, the tree is
        /// refreshed and that series selected so the new object is visible. Any exception becomes a
        /// message box.
        /// </summary>
        private void OnClicCreateMaterialFromImage(bool oneFile, string textureFileName = "", string bumpFileName = "", string reflFileName = "")
        {
            try
            {
                MaterialSeries series = this.SelectedSeries;
                bool isNewCreatedSeries = false;
                if (series == null)
                {
                    isNewCreatedSeries = true;
                    series = CustomMaterialOperation.GetDefaultSeries(this.SelectedDatabase);
                }

                if (CustomMaterialOperation.CreateNewMaterialObject(oneFile, series, textureFileName, bumpFileName, reflFileName))
                {
                    if (isNewCreatedSeries)
                    {
                        m_materialLibraryDatabaseTreeView.RefreshDatabase(SelectedDatabase);
                        m_materialLibraryDatabaseTreeView.SelectNodeBySeries(series);
                    }
                    // Rebuild is requested because the series' contents changed on disk.
                    UpdateMaterialObjects(true);
                }

            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Borrows the texture file dialog with a .vrscene filter and restores the previous filter
        /// on cancel and in finally, so later image dialogs keep their image filter. Only the first
        /// chosen file is rendered.
        /// </summary>
        internal void OnClicRenderVRayScene()
        {
            string filter = m_openTextureFileDialog.Filter;
            m_openTextureFileDialog.Filter = @"V-Ray scene|*.vrscene";
            if (m_openTextureFileDialog.ShowDialog() != DialogResult.OK)
            {
                m_openTextureFileDialog.Filter = filter;
                return;
            }
            try
            {
                if (m_openTextureFileDialog.FileNames.Count() >= 1)
                {
                    CustomMaterialOperation.RenderVraySceneFile(m_openTextureFileDialog.FileNames[0]);
                }
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
            finally
            {
                m_openTextureFileDialog.Filter = filter;
            }
        }
        /// <summary>
        /// A single chosen image creates one material with oneFile true; several images create one
        /// material each with oneFile false. An exception stops the remaining files and is shown as
        /// a message.
        /// </summary>
        private void OnClicCreateMaterial()
        {
            if (m_openTextureFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                if (m_openTextureFileDialog.FileNames.Count() == 1)
                {
                    OnClicCreateMaterialFromImage(true, m_openTextureFileDialog.FileName);
                }
                else
                {
                    foreach (string filePath in m_openTextureFileDialog.FileNames)
                    {
                        OnClicCreateMaterialFromImage(false, filePath);
                    }
                }
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Needs a selected database. The buffered objects are added to the selected series, or to
        /// the database's default series when none is selected; in that case the tree is refreshed
        /// and the series selected as in material creation.
        /// </summary>
        private void OnClicPasteMaterial()
        {
            if (this.SelectedDatabase == null)
            {
                return;
            }
            try
            {
                if (CopyMaterialObjects != null && CopyMaterialObjects.Count > 0)
                {
                    MaterialSeries series = this.SelectedSeries;
                    bool isNewCreatedSeries = false;
                    if (series == null)
                    {
                        isNewCreatedSeries = true;
                        series = CustomMaterialOperation.GetDefaultSeries(this.SelectedDatabase);
                    }
                    CustomMaterialOperation.AddMaterialObjects(CopyMaterialObjects, series, DBManager);
                    if (isNewCreatedSeries)
                    {
                        m_materialLibraryDatabaseTreeView.RefreshDatabase(SelectedDatabase);
                        m_materialLibraryDatabaseTreeView.SelectNodeBySeries(series);
                    }
                    UpdateMaterialObjects(true);
                }
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// The whole deletion is abandoned, with no message, when any selected object belongs to a
        /// read-only brand. Otherwise the user must confirm before the objects are deleted and the
        /// list rebuilt.
        /// </summary>
        private void OnClickDeleteMaterial()
        {
            if (m_materialObjectListView.SelectedItems.Count == 0)
            {
                return;
            }
            foreach (MaterialObject obj in m_materialObjectListView.SelectedItems)
            {
                if (obj.Brand.IsReadOnly)
                {
                    return;
                }
            }

            if (PritezaMessageBox.Show(ControlsStrings.ALL_DATA_OF_SELECTED_MATERIALS_WILL_BE_LOST + "!\n" + ControlsStrings.ARE_YOU_SURE, PritezaMessageBoxTypes.YesNo) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                CustomMaterialOperation.DeleteMaterialObjects(m_materialObjectListView.SelectedItems);
                UpdateMaterialObjects(true);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the selected series through the database's manager, then refreshes that database
        /// in the tree before the list is rebuilt.
        /// </summary>
        private void OnClickDeleteSeries()
        {
            if (this.SelectedSeries == null)
            {
                return;
            }
            try
            {
                CustomMaterialOperation.DeleteSeries(this.SelectedSeries, DBManager);

                m_materialLibraryDatabaseTreeView.RefreshDatabase(SelectedDatabase);

                UpdateMaterialObjects(true);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the selected material object in the properties dialog, read-only for a read-only
        /// brand; OK on an editable object stores it and shows its new preview in the list.
        /// </summary>
        private void OnClicShowProperties()
        {
            MaterialObject materialObject = m_materialObjectListView.SelectedMaterialObject;
            // An object without a brand is treated as read-only as well.
            bool readOnly = materialObject.Brand == null || materialObject.Brand.IsReadOnly;
            MaterialPropertiesForm form = SystemDialogController.Instance.MaterialPropertiesForm;
            form.SetMaterialObject(materialObject, readOnly);
            // For read-only objects the dialog is informational: even OK returns here without
            // saving.
            if (form.ShowDialog(this) != DialogResult.OK || readOnly)
            {
                return;
            }
            // The edited object is saved, and the image returned by the save replaces the selected
            // item's thumbnail without reloading the whole list.
            Image image = CustomMaterialOperation.UpdateMaterialObject(form.MaterialObject, m_materialObjectViewer);
            m_materialObjectListView.ReloadPreviewOfSelectedItem(image, form.MaterialObject);
        }

        /// <summary>
        /// Adds a series, named in the series dialog, to the selected database and selects it in
        /// the tree.
        /// </summary>
        private void OnClickAddSeries()
        {
            if (this.SelectedDatabase == null || this.SelectedDatabase.IsReadOnly)
            {
                return;
            }
            // The new series starts with ID 0 and the default name; the dialog edits it before it
            // is inserted into the selected database.
            MaterialSeries series = new MaterialSeries(0, ControlsStrings.NEW_SERIES, "");
            series.Brand = this.SelectedDatabase;
            AddMaterialSeriesForm form = SystemDialogController.Instance.AddMaterialSeriesForm;
            form.Init(series);
            if (form.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            DBManager.InsertSeries(series);
            // The database is refreshed before selection so the tree contains a node for the new
            // series.
            m_materialLibraryDatabaseTreeView.RefreshDatabase(SelectedDatabase);
            m_materialLibraryDatabaseTreeView.SelectNodeBySeries(series);
        }

        private void m_menuItemDatabaseProperties_Click(object sender, EventArgs e)
        {
            // With only a series selected, the properties shown are those of the series' brand.
            MaterialBrand database = this.SelectedDatabase ?? this.SelectedSeries?.Brand;
            if (database == null)
            {
                return;
            }
            MaterialDatabasePropertiesForm form = SystemDialogController.Instance.MaterialDatabasePropertiesForm;
            form.InitProperties(database);
            form.ShowDialog(this);
        }

        /// <summary>
        /// Upgrades the selected database's structure through its manager; any failure is shown as
        /// a message.
        /// </summary>
        private void OnClicConvertDB()
        {
            try
            {
                MaterialLibraryManufacturerDBManager manufacturerDB = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(this.SelectedDatabase);
                manufacturerDB.ConvertDBStructureToLastVersion();
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Regenerates global unique IDs for the selected database and confirms with a message on
        /// success.
        /// </summary>
        private void OnClicResetGlobalUniqueID()
        {
            try
            {
                MaterialLibraryManufacturerDBManager manufacturerDB = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(this.SelectedDatabase);
                manufacturerDB.ResetGlobalUniqueID();
                PritezaMessageBox.Show("Resetting of GlobalUniqueIDs was successful");
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// For each selected object, stores the chosen preview geometry and saves it, then renders
        /// a new preview. The rendered image is not used here; the list reloads its selected items
        /// afterwards to show the new previews. useSettings is passed through to the renderer.
        /// </summary>
        internal void OnClicRenderMaterialPreview(MaterialObject.PreviewGeometryTypes previewGeometryType, bool useSettings = false)
        {
            foreach (MaterialObject materialObject in m_materialObjectListView.SelectedItems)
            {
                materialObject.PreviewGeometryType = previewGeometryType;
                CustomMaterialOperation.LightUpdateMaterialObject(materialObject);

                Image image = CustomMaterialOperation.RenderMaterialPreview(m_materialObjectViewer, materialObject, useSettings, true);
            }

            m_materialObjectListView.ReloadSelectedItems();
        }


        /// <summary>
        /// Same pattern as OnClicRenderMaterialPreview but with the V-Ray renderer on the PriteZa
        /// box, leaving the geometry type unchanged.
        /// </summary>
        internal void OnClicRenderVRayMaterialPriteZaBoxPreview()
        {
            foreach (MaterialObject materialObject in m_materialObjectListView.SelectedItems)
            {
                CustomMaterialOperation.LightUpdateMaterialObject(materialObject);
                Image image = CustomMaterialOperation.RenderVRayMaterialPriteZaBoxPreview(m_materialObjectViewer, materialObject);
            }

            m_materialObjectListView.ReloadSelectedItems();
        }

        internal void OnClicRenderVRayMaterialBoxPreview()
        {
            foreach (MaterialObject materialObject in m_materialObjectListView.SelectedItems)
            {
                CustomMaterialOperation.LightUpdateMaterialObject(materialObject);
                Image image = CustomMaterialOperation.RenderVRayMaterialBoxPreview(m_materialObjectViewer, materialObject);
            }

            m_materialObjectListView.ReloadSelectedItems();
        }

        /// <summary>
        /// Rebuilds the "Add to basket" submenu each time the context menu opens, so baskets added
        /// since the last opening appear. The project basket comes first, then a separator, then
        /// one item per basket. Each item's Tag holds its SelectionBasketItems, which
        /// ExportToProjectBasket reads back.
        /// </summary>
        private void InitPasedDropDown()
        {
            m_menuItemAddToBasketRoot.DropDownItems.Clear();

            ToolStripItem item = new AdvancedToolStripMenuItem(FrameworkStrings.PROJECT, m_menuItemAddToBasketRoot.Image, ExportToProjectBasket);
            item.Name = "projectMenuItem";
            item.AccessibleDescription = "MaterialLibraryBrowserForm";
            item.Tag = Get.Document.ProjectSelectionBasketItems;
            m_menuItemAddToBasketRoot.DropDownItems.Add(item);
            m_menuItemAddToBasketRoot.DropDownItems.Add(new ToolStripSeparator());

            foreach (SelectionBasketItems selectionBasketItem in SelectionBasketManager.Instance.Baskets)
            {
                item = new AdvancedToolStripMenuItem(selectionBasketItem.Name, m_menuItemAddToBasketRoot.Image, ExportToProjectBasket);
                item.Name = "basketMenuItem" + selectionBasketItem.Name;
                item.AccessibleDescription = "MaterialLibraryBrowserForm";
                item.Tag = selectionBasketItem;
                m_menuItemAddToBasketRoot.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Pastes the one buffered material's settings onto every selected object while each keeps
        /// its own diffuse, bump, reflection and glossiness maps. Each target gets its own Copy of
        /// the source so they do not share one Material. Nothing happens unless exactly one object
        /// was copied.
        /// </summary>
        private void OnClosingMenuCopy()
        {
            if (CopyMaterialObjects == null || CopyMaterialObjects.Count != 1)
            {
                return;
            }

            Material mat = CopyMaterialObjects[0].Material.Copy();
            foreach (MaterialObject materialObject in m_materialObjectListView.SelectedItems)
            {
                // The four maps are captured before the material is replaced and put back
                // afterwards; without this the source's textures would replace each target's.
                ITextureSource diffuseMap = materialObject.Material.DiffuseMap;
                ITextureSource bumpMap = materialObject.Material.BumpMap;
                ITextureSource reflMap = materialObject.Material.ReflectionMap;
                ITextureSource glosinesMap = materialObject.Material.GlossinessMap;

                materialObject.Material = mat.Copy();
                materialObject.Material.DiffuseMap = diffuseMap;
                materialObject.Material.BumpMap = bumpMap;
                materialObject.Material.ReflectionMap = reflMap;
                materialObject.Material.GlossinessMap = glosinesMap;

                CustomMaterialOperation.LightUpdateMaterialObject(materialObject);
                CustomMaterialOperation.RenderMaterialPreview(m_materialObjectViewer, materialObject, false, true);
            }
            m_materialObjectListView.ReloadSelectedItems();
        }

        /// <summary>
        /// Only the material type ID is pasted; material settings and textures stay as they are,
        /// and no preview is rendered.
        /// </summary>
        private void OnClosingMenuCopyMaterialType()
        {
            if (CopyMaterialObjects == null || CopyMaterialObjects.Count != 1)
            {
                return;
            }

            foreach (MaterialObject materialObject in m_materialObjectListView.SelectedItems)
            {
                materialObject.MaterialTypeID = CopyMaterialObjects[0].MaterialTypeID;
                CustomMaterialOperation.LightUpdateMaterialObject(materialObject);
            }
        }

        #region DataBase

        /// <summary>
        /// Replaces the selected objects wholesale with the single copied object: assign mode,
        /// material including its maps, type, preview geometry, procedural texture and texture
        /// size. The source's thumbnail file is copied over each target's when it exists; otherwise
        /// a preview is rendered.
        /// </summary>
        private void OnClosingMenuCopyMaterialParams()
        {
            if (CopyMaterialObjects == null || CopyMaterialObjects.Count != 1)
            {
                return;
            }

            Material mat = CopyMaterialObjects[0].Material.Copy();
            foreach (MaterialObject materialObject in m_materialObjectListView.SelectedItems)
            {
                materialObject.AssignMode = CopyMaterialObjects[0].AssignMode;
                materialObject.Material = mat.Copy();
                materialObject.MaterialTypeID = CopyMaterialObjects[0].MaterialTypeID;
                materialObject.PreviewGeometryType = CopyMaterialObjects[0].PreviewGeometryType;
                materialObject.ProceduralTexture = CopyMaterialObjects[0].ProceduralTexture;
                materialObject.TextureHeight = CopyMaterialObjects[0].TextureHeight;
                materialObject.TextureWidth = CopyMaterialObjects[0].TextureWidth;
                CustomMaterialOperation.ReplaceMaterialObjectByCopied(materialObject);
                string fileName = materialObject.ThumbnailFileName;

                if (File.Exists(CopyMaterialObjects[0].ThumbnailFileName))
                {
                    // File.Copy with overwrite true replaces any existing thumbnail at the
                    // target's path.
                    File.Copy(CopyMaterialObjects[0].ThumbnailFileName, fileName, true);
                }
                else
                {
                    CustomMaterialOperation.RenderMaterialPreview(m_materialObjectViewer, materialObject, false, true);
                }
            }

            m_materialObjectListView.ReloadSelectedItems();
        }

        private void m_menuItemReplaceByCopyMaterials_Click(object sender, EventArgs e)
        {
            OnClosingMenuCopyMaterialParams();
        }
        /// <summary>
        /// Creates materials from dropped texture files with the same single-versus-many rule as
        /// the file dialog. Errors go to ErrorManager rather than a message box, and the list is
        /// refreshed even when creation failed.
        /// </summary>
        private void DropTextures(DragEventArgs e)
        {
            try
            {
                List<string> textureFiles = CustomMaterialOperation.GetTextureFiles(e);

                if (textureFiles.Count() == 1)
                {
                    OnClicCreateMaterialFromImage(true, textureFiles[0]);
                }
                else
                {
                    foreach (string filePath in textureFiles)
                    {
                        OnClicCreateMaterialFromImage(false, filePath);
                    }
                }
            }
            catch (Exception exc)
            {
                ErrorManager.Report("MaterialLibraryBrowser::DropTextures", exc);
            }
            UpdateMaterialObjects(false);
        }
        /// <summary>
        /// Turns every non-null selected object into a region material and adds all of them to the
        /// basket held in the clicked item's Tag. A sender that is not a ToolStripItem, or a Tag
        /// that is not a basket, does nothing; objects for which no region material is created are
        /// skipped.
        /// </summary>
        private void ExportToProjectBasket(object sender, EventArgs args)
        {
            using (new WaitCursor())
            {
                ToolStripItem menu = sender as ToolStripItem;
                if (menu == null)
                {
                    return;
                }

                SelectionBasketItems basket = menu.Tag as SelectionBasketItems;
                if (basket == null)
                {
                    return;
                }

                RegionMaterialCollection materials = new RegionMaterialCollection();
                foreach (MaterialObject materialObject in m_materialObjectListView.SelectedItems)
                {
                    if (materialObject != null)
                    {
                        RegionMaterial mat = MaterialsHelper.CreateRegionMaterial(materialObject);
                        if (mat == null)
                        {
                            continue;
                        }
                        materials.Add(mat);
                    }
                }
                SelectionBasketManager.Instance.AddItem(basket, materials);
            }
        }
        private void l_panelBottom_DragDrop(object sender, DragEventArgs e)
        {
            using (new WaitCursor())
            {
                DropTextures(e);
            }
        }

        /// <summary>
        /// Drops are refused unless an editable database is selected and the data holds a
        /// compatible texture file; a Link effect is what lets l_panelBottom_DragDrop receive the
        /// drop.
        /// </summary>
        private void m_panelBottom_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            bool isEditable = this.SelectedDatabase != null && !this.SelectedDatabase.IsReadOnly;
            if (!isEditable)
            {
                return;
            }

            if (DragDropHandler.IsCompatibleTextureFile(e.Data))
            {
                e.Effect = DragDropEffects.Link;
            }
        }
        #endregion



        /// <summary>
        /// Stores the assistant's current object so GetResultMaterialObject returns it, and shows
        /// it in the viewer with true as the second argument.
        /// </summary>
        private void OnMaterialAssistantChanged(object sender, EventArgs e)
        {
            this.MaterialOfMaterialAssistant = m_materialAssistantConstructor.CurrentMaterialObject;
            m_materialObjectViewer.Show(this.MaterialOfMaterialAssistant, true);
        }

        /// <summary>
        /// Any list selection clears the assistant's material first, so the list choice becomes the
        /// dialog's result. The preview is skipped for multi-selection and while the preview panel
        /// is hidden.
        /// </summary>
        private void m_materialObject_SelectedIndexChanged(object sender, MaterialObject materialObject)
        {
            MaterialOfMaterialAssistant = null;
            if (m_materialObjectListView.SelectedItems.Count > 1)
            {
                return;
            }

            if (!m_panelObjectPreview.Visible)
            {
                return;
            }
            using (new WaitCursor())
            {
                m_materialObjectViewer.Show(materialObject, false);
            }
        }

        /// <summary>
        /// Set by assistant changes and cleared by list selection; when non-null it takes priority
        /// in GetResultMaterialObject.
        /// </summary>
        private MaterialObject MaterialOfMaterialAssistant { get; set; }

        /// <summary>
        /// Reloads the list for the new node, then shows the two create buttons only for an
        /// editable database; they stay hidden for groups, series and read-only databases.
        /// </summary>
        private void m_materialTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            using (new WaitCursor())
            {
                UpdateMaterialObjects(false);
            }

            bool isEditable = this.SelectedDatabase != null && !this.SelectedDatabase.IsReadOnly;
            m_buttonCreateMaterial.Visible = isEditable;
            m_buttonCreateMaterialFromImage.Visible = isEditable;
        }

        private void m_menuItemProperties_Click(object sender, EventArgs e)
        {
            if (m_materialObjectListView.SelectedMaterialObject == null)
            {
                return;
            }
            OnClicShowProperties();
        }

        private void m_menuItemCopy_Click(object sender, EventArgs e)
        {
            // The clipboard keeps the list returned by SelectedItems; paste actions read it later.
            CopyMaterialObjects = m_materialObjectListView.SelectedItems;
        }

        private void m_menuItemAddSeries_Click(object sender, EventArgs e)
        {
            OnClickAddSeries();
        }

        private void m_menuItemPaste_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicPasteMaterial();
            }
        }

        private void m_menuItemCreateMaterial_Click(object sender, EventArgs e)
        {
            OnClicCreateMaterialFromImage(true);
        }

        private void m_menuItemCreateMaterialFromTexture_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicCreateMaterial();
            }
        }

        private void m_menuItemDelete_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClickDeleteMaterial();
            }

        }
        private void m_menuItemDeleteSeries_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClickDeleteSeries();
            }
        }

        /// <summary>
        /// The parent "Render Previews" item only opens its submenu; each child item does the work.
        /// </summary>
        private void m_menuItemRenderPreviews_Click(object sender, EventArgs e)
        {

        }



        private void m_menuItemRenderPreviewSphere_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderMaterialPreview(MaterialObject.PreviewGeometryTypes.Sphere);
            }
        }

        private void m_menuItemRenderPreviewBox_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderMaterialPreview(MaterialObject.PreviewGeometryTypes.Box);
            }
        }

        private void m_menuItemRenderPreviewCylinder_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderMaterialPreview(MaterialObject.PreviewGeometryTypes.Cylinder);
            }
        }

        private void m_menuItemRenderPreviewPriteZaBox_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderMaterialPreview(MaterialObject.PreviewGeometryTypes.PriteZaBox);
            }
        }

        private void m_menuItemRenderPreviewFlat_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderMaterialPreview(MaterialObject.PreviewGeometryTypes.Flat);
            }
        }

        private void m_menuItemRenderPreviewSphereUseSettings_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderMaterialPreview(MaterialObject.PreviewGeometryTypes.Sphere, true);
            }
        }

        private void m_menuItemRenderPreviewBoxUseSettings_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderMaterialPreview(MaterialObject.PreviewGeometryTypes.Box, true);
            }
        }

        private void m_menuItemRenderPreviewCylinderUseSettings_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderMaterialPreview(MaterialObject.PreviewGeometryTypes.Cylinder, true);
            }
        }

        private void m_menuItemRenderPreviewPriteZaBoxUseSettings_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderMaterialPreview(MaterialObject.PreviewGeometryTypes.PriteZaBox, true);
            }
        }

        private void m_menuItemRenderPreviewVRayPriteZaBox_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderVRayMaterialPriteZaBoxPreview();
            }
        }

        private void m_menuItemRenderPreviewVRayBox_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderVRayMaterialBoxPreview();
            }
        }

        private void m_menuItemPasetMaterialPropertiesToSelected_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClosingMenuCopy();
            }
        }

        private void m_menuItemPastematerialTypeToselected_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClosingMenuCopyMaterialType();
            }
        }

        /// <summary>
        /// A new database is listed only after CreateNewDatabase reports success; the tree is then
        /// refilled in database mode from all manufacturer managers.
        /// </summary>
        private void m_menuItemCreateNewDatabase_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                if (CustomMaterialOperation.CreateNewDatabase(this))
                {
                    m_materialObjectListView.Clear();
                    ClearQuickSearchFilters();
                    List<MaterialBrand> items = MaterialLibraryDBManager.Instance.GetManufacturerDBManagers().Select(x => x.DBInfo).ToList();
                    m_materialLibraryDatabaseTreeView.Fill(items);
                }
            }
        }

        /// <summary>
        /// Copies only the texture width and height from the single copied object to each selected
        /// object and saves them without re-rendering.
        /// </summary>
        private void m_menuItemPpasteMaterialSizeToSelected_Click(object sender, EventArgs e)
        {
            if (CopyMaterialObjects == null || CopyMaterialObjects.Count != 1)
            {
                return;
            }

            foreach (MaterialObject materialObject in m_materialObjectListView.SelectedItems)
            {
                materialObject.TextureWidth = CopyMaterialObjects[0].TextureWidth;
                materialObject.TextureHeight = CopyMaterialObjects[0].TextureHeight;
                CustomMaterialOperation.LightUpdateMaterialObject(materialObject);
            }
        }

        /// <summary>
        /// Creates materials whose bump and reflection maps come from files named after the texture
        /// with the _map_bump and _map_refl postfixes. With several files, those map files are
        /// skipped as primary textures: choosing oak.jpg, oak_map_bump.jpg and oak_map_refl.jpg
        /// creates one material from oak.jpg.
        /// </summary>
        private void m_menuItemAaddTexturesWithMapsDetection_Click(object sender, EventArgs e)
        {
            if (m_openTextureFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                if (m_openTextureFileDialog.FileNames.Count() == 1)
                {
                    string bumpFileName = IOUtils.AddPostfixToFilename(m_openTextureFileDialog.FileName, "_map_bump");
                    string reflFileName = IOUtils.AddPostfixToFilename(m_openTextureFileDialog.FileName, "_map_refl");
                    OnClicCreateMaterialFromImage(true, m_openTextureFileDialog.FileName, bumpFileName, reflFileName);
                }
                else
                {
                    foreach (string filePath in m_openTextureFileDialog.FileNames)
                    {
                        if (!Path.GetFileNameWithoutExtension(filePath).EndsWith("_map_bump") && !Path.GetFileNameWithoutExtension(filePath).EndsWith("_map_refl"))
                        {
                            string bumpFileName = IOUtils.AddPostfixToFilename(filePath, "_map_bump");
                            string reflFileName = IOUtils.AddPostfixToFilename(filePath, "_map_refl");
                            OnClicCreateMaterialFromImage(false, filePath, bumpFileName, reflFileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Starts with every item hidden, then shows the maintenance items only in developers mode.
        /// Series items depend on an editable selection, and the properties item on any database or
        /// series selection.
        /// </summary>
        private void m_contextMenuDatabase_Opening(object sender, CancelEventArgs e)
        {
            bool developersModeAvaible = Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            foreach (ToolStripItem item in m_contextMenuDatabase.Items)
            {
                item.Visible = false;
            }

            if (developersModeAvaible)
            {
                m_menuItemCreateNewDatabase.Visible = true;
                m_menuItemCconvertToLatestDBStructure.Visible = true;
                m_menuItemResetGlobalUniqueID.Visible = true;
                m_menuItemCheckMaterialTextures.Visible = true;
            }

            m_menuItemAddSeries.Visible = this.SelectedDatabase != null && !this.SelectedDatabase.IsReadOnly;
            m_menuItemDeleteSeries.Visible = this.SelectedSeries != null && !this.SelectedSeries.Brand.IsReadOnly;
            m_menuItemDbSeparatorProperties.Visible = this.SelectedDatabase != null || this.SelectedSeries != null;
            m_menuItemDatabaseProperties.Visible = this.SelectedDatabase != null || this.SelectedSeries != null;
        }

        /// <summary>
        /// Developer-only items need developers mode and an editable database. Creation items are
        /// shown, and paste and delete enabled, only for an editable database; paste also needs a
        /// non-empty clipboard. Properties is disabled in the server application.
        /// </summary>
        private void m_contextMenuMaterialObjects_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

            m_menuItemSeparatorIntegrationBlock.Visible = false;
            m_menuItemPasetMaterialPropertiesToSelected.Visible = false;
            m_menuItemRenderPreviews.Visible = false;
            m_menuItemPastematerialTypeToselected.Visible = false;
            m_menuItemPpasteMaterialSizeToSelected.Visible = false;
            m_menuItemAaddTexturesWithMapsDetection.Visible = false;
            m_menuItemReplaceByCopyMaterials.Visible = false;

            bool isEdition = this.SelectedDatabase != null && !this.SelectedDatabase.IsReadOnly;
            bool developersModeAvaible = Get.PritezaSettings.CurrentUserSettings.DevelopersMode;

            if (developersModeAvaible && isEdition)
            {
                m_menuItemSeparatorIntegrationBlock.Visible = true;
                m_menuItemPasetMaterialPropertiesToSelected.Visible = true;
                m_menuItemRenderPreviews.Visible = true;
                m_menuItemPastematerialTypeToselected.Visible = true;
                m_menuItemPpasteMaterialSizeToSelected.Visible = true;
                m_menuItemAaddTexturesWithMapsDetection.Visible = true;
                m_menuItemReplaceByCopyMaterials.Visible = true;
            }

            m_menuItemCreateMaterial.Visible = isEdition;
            m_menuItemSeparatorZoom.Visible = isEdition;
            m_menuItemCreateMaterialFromTexture.Visible = isEdition;
            m_menuItemPaste.Enabled = CopyMaterialObjects != null && CopyMaterialObjects.Count > 0 && isEdition;
            m_menuItemDelete.Enabled = m_materialObjectListView.SelectedItems.Count > 0 && isEdition;
            m_menuItemProperties.Enabled = m_materialObjectListView.SelectedItems.Count > 0 && !ProductVersionInfo.IsPriteZaServerApplication();
            m_menuItemCopy.Enabled = m_materialObjectListView.SelectedItems.Count > 0;
            // The basket submenu is rebuilt on every opening; it is enabled only when something is
            // selected.
            InitPasedDropDown();
            m_menuItemAddToBasketRoot.Enabled = m_materialObjectListView.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Imports materials from older texture and template storage, reloads every database from
        /// the library path, and refills the tree in database mode. The button that triggers this
        /// is hidden in the designer code.
        /// </summary>
        private void OnImportLibraryAndTickerClick(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                MaterialImporerFromOldStorage.ImportFromTextures();
                MaterialImporerFromOldStorage.ImportFromMaterialTemplates();
                MaterialLibraryDBManager.Instance.ReloadDatabases(Get.PritezaSettings.MaterialLibraryPath);
                m_materialObjectListView.Clear();
                ClearQuickSearchFilters();
                List<MaterialBrand> items = MaterialLibraryDBManager.Instance.GetManufacturerDBManagers().Select(x => x.DBInfo).ToList();
                m_materialLibraryDatabaseTreeView.Fill(items);
            }
        }

        /// <summary>
        /// Scans every object of the selected database for a missing thumbnail, a missing diffuse
        /// file or an unencoded diffuse file. Problems are written to MaterialTexturesCheck.log in
        /// the library folder, replacing any earlier log; a clean run shows a success message.
        /// </summary>
        private void OnClicCheckMaterialTextures()
        {
            try
            {
                List<MaterialObject> materialObjects = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(this.SelectedDatabase).GetMaterialObjects();
                StringBuilder builder = new StringBuilder();
                foreach (MaterialObject materialObject in materialObjects)
                {
                    if (materialObject == null)
                    {
                        continue;
                    }

                    CheckIfPreviewFileExist(materialObject, builder);
                    CheckIfDifuseTextureFileExist(materialObject, builder);
                }

                if (builder.Length > 0)
                {
                    string outFilePath = Path.Combine(Get.PritezaSettings.MaterialLibraryPath, "MaterialTexturesCheck.log");
                    File.WriteAllText(outFilePath, builder.ToString());
                    PritezaMessageBox.Show("Errors were found. Please check the log file: " + outFilePath);
                }
                else
                {
                    PritezaMessageBox.Show("Checking of material textures was successful");
                }

            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// An empty thumbnail name is not reported; only a named file that does not exist is.
        /// </summary>
        private void CheckIfPreviewFileExist(MaterialObject materialObject, StringBuilder builder)
        {
            if (!string.IsNullOrEmpty(materialObject.ThumbnailFileName) && !File.Exists(materialObject.ThumbnailFileName))
            {
                builder.AppendLine(GetMaterialIdText(materialObject, "Preview file not found", materialObject.ThumbnailFileName));
            }
        }

        private void CheckIfDifuseTextureFileExist(MaterialObject materialObject, StringBuilder builder)
        {
            if (materialObject.Material.DiffuseMap != null)
            {
                // Diffuse paths are stored relative to the material library folder, so the check
                // resolves them against MaterialLibraryPath.
                string diffuseFilePath = Path.Combine(Get.PritezaSettings.MaterialLibraryPath, materialObject.Material.DiffuseMap.GetPreferredExportFilename());
                if (!File.Exists(diffuseFilePath))
                {
                    builder.AppendLine(GetMaterialIdText(materialObject, "DiffuseMap file not found", diffuseFilePath));
                    // A missing file is reported once, and the encoding check is skipped because
                    // there is nothing to read.
                    return;
                }
                if (!IsFileEncoded(diffuseFilePath))
                {
                    builder.AppendLine(GetMaterialIdText(materialObject, "DiffuseMap file has not been encoded", diffuseFilePath));
                }
            }
        }

        /// <summary>
        /// Produces one log line, for example "MaterialObjectID=42; Name:Oak; Preview file not
        /// found: C:\lib\oak.png".
        /// </summary>
        private string GetMaterialIdText(MaterialObject materialObject, string message, string fileName)
        {
            return $"MaterialObjectID={materialObject.ObjectID}; Name:{materialObject.Name}; {message}: {fileName}";
        }

        /// <summary>
        /// Reads the whole file into memory and leaves the decision to ImageUtil.IsArrayEncoded.
        /// </summary>
        private bool IsFileEncoded(string filePath)
        {
            byte[] fileBytes = File.ReadAllBytes(filePath);
            return ImageUtil.IsArrayEncoded(fileBytes);
        }

        private void m_menuItemRenderVrayScene_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicRenderVRayScene();
            }
        }

        private void m_menuItemConvertDBToLatestVersion_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicConvertDB();
            }
        }

        private void m_menuItemResetGlobalUniqueID_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicResetGlobalUniqueID();
            }
        }

        private void m_menuItemCheckMaterialTextures_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                OnClicCheckMaterialTextures();
            }
        }

        /// <summary>
        /// Switches the tree between database mode and material group mode. The list view's
        /// IsDatabaseSelected flag is set first because FillControls and the landing page read it.
        /// List, filters and tree are rebuilt, then the landing page is shown or hidden for the new
        /// mode.
        /// </summary>
        private void m_comboBoxTypeTreeView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_changingCombos)
            {
                return;
            }
            using (new WaitCursor())
            {
                if (((string)m_comboBoxTypeTreeView.SelectedItem) == FrameworkStrings.DATABASE)
                {
                    m_materialObjectListView.IsDatabaseSelected = true;
                    m_materialObjectListView.Clear();
                    ClearQuickSearchFilters();
                    List<MaterialBrand> items = MaterialLibraryDBManager.Instance.GetManufacturerDBManagers().Select(x => x.DBInfo).ToList();
                    m_materialLibraryDatabaseTreeView.Fill(items);
                }
                else if (((string)m_comboBoxTypeTreeView.SelectedItem) == FrameworkStrings.MATERIAL_GROUP)
                {
                    m_materialObjectListView.IsDatabaseSelected = false;
                    m_materialObjectListView.Clear();
                    ClearQuickSearchFilters();
                    m_materialLibraryDatabaseTreeView.Fill(MaterialLibraryDBManager.Instance.GetMaterialGroups());
                }

                bool showLanding = m_materialObjectListView.ShowLandingPage();
                m_materialObjectListView.SetLandingPageVisibility(showLanding);
                if (showLanding)
                {
                    m_materialObjectListView.UpdateLandingControl();
                }
            }
        }

        /// <summary>
        /// Can be called from a worker thread: in that case the fill is run on the tree's UI thread
        /// through Invoke and the method returns after it.
        /// </summary>
        public void FillMatrialGroups()
        {
            if (m_materialLibraryDatabaseTreeView.InvokeRequired)
            {
                m_materialLibraryDatabaseTreeView.Invoke(new Action(() =>
                {
                    m_materialLibraryDatabaseTreeView.Fill(MaterialLibraryDBManager.Instance.GetMaterialGroups());
                }));
                return;
            }
            m_materialLibraryDatabaseTreeView.Fill(MaterialLibraryDBManager.Instance.GetMaterialGroups());
        }

        /// <summary>
        /// Toggles the preview panel and its button text; while hidden, list selection no longer
        /// updates the viewer.
        /// </summary>
        private void m_buttonShowPreview_Click(object sender, EventArgs e)
        {
            m_panelObjectPreview.Visible = !m_panelObjectPreview.Visible;
            m_buttonPreview.Text = m_panelObjectPreview.Visible ? ControlsStrings.HIDE_PREVIEW : ControlsStrings.SHOW_PREVIEW;
        }

        /// <summary>
        /// Double-clicking a material accepts the dialog through OnOkClick; double-clicking a brand
        /// on the landing page opens that database in the tree instead.
        /// </summary>
        private void DoubleClickHendler(object sender, EventArgs e)
        {
            if (this.SelectedMaterialObject != null)
            {
                OnOkClick(sender, e);
            }
            else if (m_materialObjectListView.SelectedMaterialBrand != null)
            {
                using (new WaitCursor())
                {
                    m_materialLibraryDatabaseTreeView.SelectNodeByDatabase(m_materialObjectListView.SelectedMaterialBrand);
                }
            }
        }

        /// <summary>
        /// After each zoom step the buttons are re-enabled from the list's limits, so the one at
        /// its limit is disabled.
        /// </summary>
        private void btn_zoomIn_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                m_materialObjectListView.ZoomIn();
                m_buttonZoomIn.Enabled = m_materialObjectListView.EnabledZoomIn;
                m_buttonZoomOut.Enabled = m_materialObjectListView.EnabledZoomOut;
            }
        }

        private void btn_zoomOut_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                m_materialObjectListView.ZoomOut();
                m_buttonZoomIn.Enabled = m_materialObjectListView.EnabledZoomIn;
                m_buttonZoomOut.Enabled = m_materialObjectListView.EnabledZoomOut;
            }
        }

        /// <summary>
        /// Stores the new width for the next session and makes the navigator tab as wide as the
        /// left panel.
        /// </summary>
        private void m_splitterLeft_SplitterMoved(object sender, SplitterEventArgs e)
        {
            ModuleProperties.Instance.MaterialBrowserSplitterLeftPosition = m_splitterLeft.SplitPosition;
            m_tabControlNavigator.ItemSize = new System.Drawing.Size(m_splitterLeft.SplitPosition, m_tabControlNavigator.ItemSize.Height);
        }

        private void m_splitterObjectPreview_SplitterMoved(object sender, SplitterEventArgs e)
        {
            ModuleProperties.Instance.MaterialBrowserSplitterPreviewPosition = m_splitterObjectPreview.SplitPosition;
        }

        /// <summary>
        /// Selects the tree node for a series, brand or material group item, then also tries
        /// SelectNodeByTag with the same item.
        /// </summary>
        private void OnLandingControlItemClick(object item)
        {
            MaterialSeries series = item as MaterialSeries;
            if (series != null)
            {
                m_materialLibraryDatabaseTreeView.SelectNodeBySeries(series);
            }
            MaterialBrand brand = item as MaterialBrand;
            if (brand != null)
            {
                m_materialLibraryDatabaseTreeView.SelectNodeByDatabase(brand);
            }
            MaterialLibraryGroup group = item as MaterialLibraryGroup;
            if (group != null)
            {
                m_materialLibraryDatabaseTreeView.SelectNodeByMaterialCategory(group.MaterialCategory);
            }
            m_materialLibraryDatabaseTreeView.SelectNodeByTag(item);
        }

        /// <summary>
        /// Toggles and stores the user setting. SetLandingPageVisibility reports whether the view
        /// changed; only then is the landing page refreshed or, when it was hidden, the normal list
        /// reloaded.
        /// </summary>
        private void OnLandigButtonClick(object sender, EventArgs e)
        {
            m_buttonLanding.Checked = !m_buttonLanding.Checked;

            Get.PritezaSettings.CurrentUserSettings.ShowLandingPageInMaterialBrowser = m_buttonLanding.Checked;
            bool landingPageVisible = m_materialObjectListView.ShowLandingPage();

            bool rebuildItems = m_materialObjectListView.SetLandingPageVisibility(landingPageVisible);
            if (!rebuildItems)
            {
                return;
            }

            if (landingPageVisible)
            {
                m_materialObjectListView.UpdateLandingControl();
            }
            else
            {
                m_materialObjectListView.Reload();
            }
        }

        private void m_buttonZoomOut_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                m_materialObjectListView.ZoomOut();
                m_buttonZoomIn.Enabled = m_materialObjectListView.EnabledZoomIn;
                m_buttonZoomOut.Enabled = m_materialObjectListView.EnabledZoomOut;
            }
        }

        private void m_buttonZoomIn_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                m_materialObjectListView.ZoomIn();
                m_buttonZoomIn.Enabled = m_materialObjectListView.EnabledZoomIn;
                m_buttonZoomOut.Enabled = m_materialObjectListView.EnabledZoomOut;
            }
        }

        /// <summary>
        /// SelectedLandingItem holds the node being left while the parent is selected and is
        /// cleared afterwards. When the tree moved up a level, the list is rebuilt with a null
        /// brand or group according to the current tree mode.
        /// </summary>
        private void OnClickBack(object sender, System.EventArgs e)
        {
            ClearQuickSearchFilters();
            m_materialObjectListView.SelectedLandingItem = m_materialLibraryDatabaseTreeView.SelectedNode?.Tag;

            if (m_materialLibraryDatabaseTreeView.SelectParentNode())
            {
                // fill correct material browse
                if (((string)m_comboBoxTypeTreeView.SelectedItem) == FrameworkStrings.DATABASE)
                {
                    m_materialObjectListView.Fill((MaterialBrand)null, true);
                }
                else if (((string)m_comboBoxTypeTreeView.SelectedItem) == FrameworkStrings.MATERIAL_GROUP)
                {
                    m_materialObjectListView.Fill((MaterialLibraryGroup)null, true);
                }
            }
            m_materialObjectListView.SelectedLandingItem = null;
        }

        /// <summary>
        /// The list view raises UpdateBackButton; the button text and enabled state come from its
        /// breadcrumb.
        /// </summary>
        private void m_materialObjectListView_UpdateBackButton(object sender, EventArgs e)
        {
            m_buttonBack.Text = m_materialObjectListView.GetBackButtonText();
            m_buttonBack.Enabled = m_materialObjectListView.HasValidBreadCrumb();
        }

        /// <summary>
        /// Wired to the search box's TextChanged, so it runs on each edit. The text is lowercased
        /// with the invariant culture and trimmed, so "  Oak " searches for "oak". It is skipped
        /// while ClearQuickSearchFilters resets the box.
        /// </summary>
        void SearchBtn_Click(object sender, EventArgs e)
        {
            if (this.DissableQuickSearch)
            {
                return;
            }
            using (new WaitCursor())
            {
                m_materialObjectListView.QuickSearch(m_textBoxQuickSearch.Text.ToLower(System.Globalization.CultureInfo.InvariantCulture).Trim());
                m_textBoxQuickSearch.Focus();
            }
        }

        /// <summary>
        /// Records Type as the last changed filter (or none when the selection is cleared), then
        /// applies the chosen item to the list.
        /// </summary>
        private void m_comboBoxFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.DissableQuickSearch)
            {
                return;
            }
            if (m_comboBoxFilterType.SelectedItem == null)
            {
                m_lastChangedFilerCombo = null;
            }
            else
            {
                m_lastChangedFilerCombo = SelectedFilterTypes.Type;
            }
            using (new WaitCursor(this.FindForm()))
            {
                m_materialObjectListView.UpdateSelctedMaterialService(m_comboBoxFilterType.SelectedItem as MaterialObjectListView.MaterialComboboxItem);
            }
        }

        private void m_comboBoxFilterWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.DissableQuickSearch)
            {
                return;
            }
            if (m_comboBoxFilterWidth.SelectedItem == null)
            {
                m_lastChangedFilerCombo = null;
            }
            else
            {
                m_lastChangedFilerCombo = SelectedFilterTypes.Width;
            }
            using (new WaitCursor(this.FindForm()))
            {
                m_materialObjectListView.UpdateSelctedWidth(m_comboBoxFilterWidth.SelectedItem as MaterialObjectListView.MaterialComboboxItem);
            }
        }

        private void m_comboBoxFilterHeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.DissableQuickSearch)
            {
                return;
            }
            if (m_comboBoxFilterHeight.SelectedItem == null)
            {
                m_lastChangedFilerCombo = null;
            }
            else
            {
                m_lastChangedFilerCombo = SelectedFilterTypes.Height;
            }
            using (new WaitCursor(this.FindForm()))
            {
                m_materialObjectListView.UpdateSelctedHeight(m_comboBoxFilterHeight.SelectedItem as MaterialObjectListView.MaterialComboboxItem);
            }
        }

        /// <summary>
        /// The combo that set the current filter keeps its items, so the user can still pick
        /// another value. Otherwise the list provides the values available now, and when they
        /// differ from the combo's, the event is marked handled and the combo is opened by code
        /// after refilling.
        /// </summary>
        private void m_comboBoxFilterType_BeforDropDown(object sender, HandledEventArgs e)
        {
            if (m_lastChangedFilerCombo != null && m_lastChangedFilerCombo == SelectedFilterTypes.Type)
            {
                return;
            }

            List<object> items = m_materialObjectListView.GetAvailableMaterialsAndTextures();
            if (FillComboFilters(m_comboBoxFilterType, items))
            {
                e.Handled = true;
                m_comboBoxFilterType.DropDownCombobox();
            }
        }

        private void m_comboBoxFilterWidth_BeforDropDown(object sender, HandledEventArgs e)
        {
            if (m_lastChangedFilerCombo != null && m_lastChangedFilerCombo == SelectedFilterTypes.Width)
            {
                return;
            }
            List<object> items = m_materialObjectListView.GetAvailableMaterialsAndWidths();
            if (FillComboFilters(m_comboBoxFilterWidth, items))
            {
                e.Handled = true;
                m_comboBoxFilterWidth.DropDownCombobox();
            }
        }

        private void m_comboBoxFilterHeight_BeforDropDown(object sender, HandledEventArgs e)
        {
            if (m_lastChangedFilerCombo != null && m_lastChangedFilerCombo == SelectedFilterTypes.Height)
            {
                return;
            }

            List<object> items = m_materialObjectListView.GetAvailableMaterialsAndHeigths();
            if (FillComboFilters(m_comboBoxFilterHeight, items))
            {
                e.Handled = true;
                m_comboBoxFilterHeight.DropDownCombobox();
            }
        }
        /// <summary>
        /// Returns true only when the combo was refilled. Nothing is refilled before the form has a
        /// handle, for a hidden combo, or when the items hold the same set: [a, b] against new [b,
        /// a] gives needFill false.
        /// </summary>
        private bool FillComboFilters(ComboBoxEx combo, List<object> comboItems)
        {
            if (!this.IsHandleCreated)
            {
                return false;
            }
            if (combo == null || !combo.Visible)
            {
                return false;
            }

            bool needFill = true;
            if (combo.Items.Count == comboItems.Count)
            {
                needFill = false;
                for (int i = 0; i < combo.Items.Count; i++)
                {
                    if (!combo.Items.Contains(comboItems[i]))
                    {
                        needFill = true;
                        break;
                    }
                }
            }
            if (!needFill)
            {
                return false;
            }

            string selectedText = combo.SelectedText;
            combo.BeginUpdate();
            combo.Items.Clear();
            combo.Items.AddRange(comboItems.ToArray());
            combo.Enabled = true;
            combo.EndUpdate();
            return true;
        }

        /// <summary>
        /// DissableQuickSearch is raised while the search box and filter combos are reset, so the
        /// TextChanged and SelectedIndexChanged handlers fired by these assignments do not run
        /// searches. finally lowers it again even if a reset throws.
        /// </summary>
        private void ClearQuickSearchFilters()
        {
            try
            {
                DissableQuickSearch = true;
                m_materialObjectListView.SearchText = "";
                m_textBoxQuickSearch.Text = "";
                m_comboBoxFilterType.SelectedIndex = -1;
                m_comboBoxFilterWidth.SelectedIndex = -1;
                m_comboBoxFilterHeight.SelectedIndex = -1;
                m_materialObjectListView.SelctedMaterialTypeId = null;
                m_materialObjectListView.SelctedWidth = null;
                m_materialObjectListView.SelctedHeight = null;
                m_lastChangedFilerCombo = null;
            }
            finally
            {
                DissableQuickSearch = false;
            }
        }

        /// <summary>
        /// True only inside ClearQuickSearchFilters; the search and filter handlers return early
        /// while it is set.
        /// </summary>
        private bool DissableQuickSearch { get; set; }

        /// <summary>
        /// Toggles the filter row. The top panel height ends at the filter panel's bottom when
        /// shown, or at the separator's bottom when hidden, so the content below takes up the
        /// space.
        /// </summary>
        private void m_buttonShowFilters_Click(object sender, EventArgs e)
        {
            if (m_buttonShowFilters.Checked == false)
            {
                m_buttonShowFilters.Checked = true;
                m_buttonShowFilters.Icon = Get.SkinManager.GetIconById(@"Main\NoFilter2.ico", 32);
                m_buttonShowFilters.Text = ControlsStrings.HIDE_FILTERS;
                m_panelFilter.Visible = true;
                m_panelTop.Height = m_panelFilter.Bottom;
            }
            else
            {
                m_buttonShowFilters.Checked = false;
                m_buttonShowFilters.Icon = Get.SkinManager.GetIconById(@"Main\filter2.ico", 32);
                m_buttonShowFilters.Text = ControlsStrings.SHOW_FILTERS;
                m_panelFilter.Visible = false;
                m_panelTop.Height = m_panelTopSeparator.Bottom;
            }
        }

        /// <summary>
        /// The filter combo whose selection last changed, or null after a clear; it stops that
        /// combo from being refilled before its drop-down opens.
        /// </summary>
        private SelectedFilterTypes? m_lastChangedFilerCombo;

        public enum SelectedFilterTypes
        {
            Type,
            Width,
            Height
        }

        /// <summary>
        /// The configurator to set the behaviors that are shown
        /// on the List view based on the user selection.
        /// </summary>
        private void m_viewConfigurator_SelectIndexchanged(object sender, EventArgs e)
        {
            // Ignores index changes made by FillComboTypes while it rebuilds the items.
            if (m_changingCombos)
            {
                return;
            }
            // The indices follow the item order set in FillComboTypes.
            if (m_comboBoxTileViewMode.SelectedIndex == 0)
            {
                m_materialObjectListView.SetViewMode(ControlsStrings.THUMBNAILS);
            }

            if (m_comboBoxTileViewMode.SelectedIndex == 1)
            {
                m_materialObjectListView.SetViewMode(ControlsStrings.DETAILS);
            }

            if (m_comboBoxTileViewMode.SelectedIndex == 2)
            {
                m_materialObjectListView.SetViewMode(ControlsStrings.BOTH);
            }
        }

        /// <summary>
        /// The IMaterialBrowser ShowDialog members map to the base Form.ShowDialog; the overloads
        /// with handlers and materials above add preselection first.
        /// </summary>
        DialogResult IMaterialBrowser.ShowDialog()
        {
            return base.ShowDialog();
        }

        DialogResult IMaterialBrowser.ShowDialog(IWin32Window owner)
        {
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the two context menus created
        /// with it, before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-generated layout: the left panel holds the tree tab, preview splitter, viewer
        /// and preview button, and the main panel holds the top button and filter rows, the content
        /// panel with the list, and the bottom panel with OK and Cancel. The list view's DragOver,
        /// DragDrop, selection, double-click, landing and back-button events and the search box's
        /// TextChanged are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            m_panelLeft = new System.Windows.Forms.Panel();
            m_panelDatabases = new System.Windows.Forms.Panel();
            m_tabControlNavigator = new AdvancedTabControl();
            m_tabPageDatabase = new System.Windows.Forms.TabPage();
            m_materialLibraryDatabaseTreeView = new MaterialLibraryDatabaseTreeView();
            m_contextMenuDatabase = new System.Windows.Forms.ContextMenuStrip(components);
            m_menuItemAddSeries = new AdvancedToolStripMenuItem();
            m_menuItemDeleteSeries = new AdvancedToolStripMenuItem();
            m_menuItemCreateNewDatabase = new AdvancedToolStripMenuItem();
            m_menuItemDbSeparatorProperties = new System.Windows.Forms.ToolStripSeparator();
            m_menuItemDatabaseProperties = new AdvancedToolStripMenuItem();
            m_panelLeftTop = new System.Windows.Forms.Panel();
            m_comboBoxTypeTreeView = new AdvancedComboBox();
            m_splitterObjectPreview = new System.Windows.Forms.Splitter();
            m_panelObjectPreview = new System.Windows.Forms.Panel();
            m_materialObjectViewer = new MaterialObjectViewer();
            m_buttonPreview = new AdvancedButton();
            m_tabPageFavorites = new System.Windows.Forms.TabPage();
            m_panelTreeFavorites = new AdvancedPanel();
            m_panelFavoriteGroup = new AdvancedPanel();
            m_panelTopButtons = new AdvancedPanel();
            m_panelTop = new AdvancedPanel();
            m_panelFilter = new AdvancedPanel();
            m_panelTopSeparator = new AdvancedPanel();
            m_buttonShowFilters = new AdvancedButton();
            m_panelViewType = new System.Windows.Forms.Panel();
            m_labelViewMode = new System.Windows.Forms.Label();
            m_comboBoxTileViewMode = new AdvancedComboBox();
            m_panelContent = new AdvancedPanel();
            m_splitterLeft = new System.Windows.Forms.Splitter();
            m_buttonLanding = new AdvancedButton();
            m_buttonBack = new AdvancedButton();
            m_textBoxQuickSearch = new SearchObjectTextBoxControl();
            m_comboBoxFilterType = new ComboBoxEx();
            m_comboBoxFilterWidth = new ComboBoxEx();
            m_comboBoxFilterHeight = new ComboBoxEx();
            m_panelQuickSearch = new AdvancedPanel();
            m_buttonZoomOut = new AdvancedButton();
            m_buttonZoomIn = new AdvancedButton();
            m_labelQuickSearch = new System.Windows.Forms.Label();
            m_panelMain = new System.Windows.Forms.Panel();
            m_materialObjectListView = new MaterialObjectListView();
            m_contextMenuMaterialObjects = new System.Windows.Forms.ContextMenuStrip(components);
            m_menuItemCreateMaterialFromTexture = new AdvancedToolStripMenuItem();
            m_menuItemCreateMaterial = new AdvancedToolStripMenuItem();
            m_menuItemSeparatorZoom = new System.Windows.Forms.ToolStripSeparator();
            m_menuItemZoomIn = new AdvancedToolStripMenuItem();
            m_menuItemZoomOut = new AdvancedToolStripMenuItem();
            m_menuItemSeparatorCopyPasteBlock = new System.Windows.Forms.ToolStripSeparator();
            m_menuItemCopy = new AdvancedToolStripMenuItem();
            m_menuItemPaste = new AdvancedToolStripMenuItem();
            m_menuItemDelete = new AdvancedToolStripMenuItem();
            m_menuItemSeparatorIntegrationBlock = new System.Windows.Forms.ToolStripSeparator();
            m_menuItemRenderPreviews = new AdvancedToolStripMenuItem();
            m_menuItemRenderPreviewSphere = new AdvancedToolStripMenuItem();
            m_menuItemRenderPreviewBox = new AdvancedToolStripMenuItem();
            m_menuItemRenderPreviewCylinder = new AdvancedToolStripMenuItem();
            m_menuItemRenderPreviewPriteZaBox = new AdvancedToolStripMenuItem();
            m_menuItemRenderPreviewFlat = new AdvancedToolStripMenuItem();
            toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            m_menuItemRenderPreviewVRayPriteZaBox = new AdvancedToolStripMenuItem();
            m_menuItemRenderPreviewVRayBox = new AdvancedToolStripMenuItem();
            m_menuItemRenderVrayScene = new AdvancedToolStripMenuItem();
            m_menuItemPasetMaterialPropertiesToSelected = new AdvancedToolStripMenuItem();
            m_menuItemPastematerialTypeToselected = new AdvancedToolStripMenuItem();
            m_menuItemPpasteMaterialSizeToSelected = new AdvancedToolStripMenuItem();
            m_menuItemReplaceByCopyMaterials = new AdvancedToolStripMenuItem();
            m_menuItemAaddTexturesWithMapsDetection = new AdvancedToolStripMenuItem();
            m_menuItemSeparatorAddtoBasket = new System.Windows.Forms.ToolStripSeparator();
            m_menuItemAddToBasketRoot = new AdvancedToolStripMenuItem();
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            m_menuItemProperties = new AdvancedToolStripMenuItem();
            m_panelBottom = new System.Windows.Forms.Panel();
            m_buttonCreateMaterial = new AdvancedButton();
            m_buttonCreateMaterialFromImage = new AdvancedButton();
            m_buttonImportMaterials = new AdvancedButton();
            m_buttonCancel = new AdvancedButton();
            m_buttonOk = new AdvancedButton();
            m_openTextureFileDialog = new System.Windows.Forms.OpenFileDialog();
            m_menuItemCconvertToLatestDBStructure = new AdvancedToolStripMenuItem();
            m_menuItemResetGlobalUniqueID = new AdvancedToolStripMenuItem();
            m_menuItemCheckMaterialTextures = new AdvancedToolStripMenuItem();
            m_panelLeft.SuspendLayout();
            m_panelDatabases.SuspendLayout();
            m_tabControlNavigator.SuspendLayout();
            m_tabPageDatabase.SuspendLayout();
            m_contextMenuDatabase.SuspendLayout();
            m_panelLeftTop.SuspendLayout();
            m_panelObjectPreview.SuspendLayout();
            m_tabPageFavorites.SuspendLayout();
            m_panelMain.SuspendLayout();
            m_panelTopButtons.SuspendLayout();
            m_panelTop.SuspendLayout();
            m_panelFilter.SuspendLayout();
            m_panelViewType.SuspendLayout();
            m_panelQuickSearch.SuspendLayout();
            m_panelContent.SuspendLayout();
            m_contextMenuMaterialObjects.SuspendLayout();
            m_panelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // m_panelLeft
            // 
            m_panelLeft.Controls.Add(m_panelDatabases);
            m_panelLeft.Controls.Add(m_splitterObjectPreview);
            m_panelLeft.Controls.Add(m_panelObjectPreview);
            m_panelLeft.Controls.Add(m_buttonPreview);
            m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            m_panelLeft.Location = new System.Drawing.Point(0, 0);
            m_panelLeft.Name = "m_panelLeft";
            m_panelLeft.Size = new System.Drawing.Size(295, 893);
            m_panelLeft.TabIndex = 0;
            // 
            // m_panelDatabases
            // 
            m_panelDatabases.Controls.Add(m_tabControlNavigator);
            m_panelDatabases.Dock = System.Windows.Forms.DockStyle.Fill;
            m_panelDatabases.Location = new System.Drawing.Point(0, 0);
            m_panelDatabases.Name = "m_panelDatabases";
            m_panelDatabases.Size = new System.Drawing.Size(295, 604);
            m_panelDatabases.TabIndex = 1;
            // 
            // m_tabControlNavigator
            // 
            m_tabControlNavigator.BackColorGradient = System.Drawing.Color.White;
            m_tabControlNavigator.BackColorGradientSelected = System.Drawing.Color.White;
            m_tabControlNavigator.BoldFont = false;
            m_tabControlNavigator.Controls.Add(m_tabPageDatabase);
            m_tabControlNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
            m_tabControlNavigator.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            m_tabControlNavigator.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_tabControlNavigator.ForeColorGradientSelected = System.Drawing.Color.FromArgb(180, 180, 180);
            m_tabControlNavigator.HotTrack = true;
            m_tabControlNavigator.ItemSize = new System.Drawing.Size(300, 32);
            m_tabControlNavigator.Location = new System.Drawing.Point(0, 0);
            m_tabControlNavigator.Multiline = true;
            m_tabControlNavigator.Name = "m_tabControlNavigator";
            m_tabControlNavigator.Padding = new System.Drawing.Point(120, 3);
            m_tabControlNavigator.SelectedIndex = 0;
            m_tabControlNavigator.Size = new System.Drawing.Size(295, 604);
            m_tabControlNavigator.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            m_tabControlNavigator.Style = AdvancedTabControlStyle.Default;
            m_tabControlNavigator.TabIndex = 0;
            // 
            // m_tabPageDatabase
            // 
            m_tabPageDatabase.Controls.Add(m_materialLibraryDatabaseTreeView);
            m_tabPageDatabase.Controls.Add(m_panelLeftTop);
            m_tabPageDatabase.Location = new System.Drawing.Point(4, 36);
            m_tabPageDatabase.Name = "m_tabPageDatabase";
            m_tabPageDatabase.Size = new System.Drawing.Size(287, 564);
            m_tabPageDatabase.TabIndex = 0;
            m_tabPageDatabase.Text = "Database";
            // 
            // m_materialLibraryDatabaseTreeView
            // 
            m_materialLibraryDatabaseTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_materialLibraryDatabaseTreeView.ContextMenuStrip = m_contextMenuDatabase;
            m_materialLibraryDatabaseTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            m_materialLibraryDatabaseTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            m_materialLibraryDatabaseTreeView.FullRowSelect = true;
            m_materialLibraryDatabaseTreeView.HotTracking = true;
            m_materialLibraryDatabaseTreeView.ImageIndex = 0;
            m_materialLibraryDatabaseTreeView.Location = new System.Drawing.Point(0, 30);
            m_materialLibraryDatabaseTreeView.Name = "m_materialLibraryDatabaseTreeView";
            m_materialLibraryDatabaseTreeView.SelectedImageIndex = 0;
            m_materialLibraryDatabaseTreeView.Size = new System.Drawing.Size(287, 534);
            m_materialLibraryDatabaseTreeView.TabIndex = 1;
            m_materialLibraryDatabaseTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(m_materialTreeView_AfterSelect);
            // 
            // m_contextMenuDatabase
            // 
            m_contextMenuDatabase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                m_menuItemAddSeries,
                m_menuItemDeleteSeries,
                m_menuItemCreateNewDatabase,
                m_menuItemCconvertToLatestDBStructure,
                m_menuItemResetGlobalUniqueID,
                m_menuItemCheckMaterialTextures,
                m_menuItemDbSeparatorProperties,
                m_menuItemDatabaseProperties});
            m_contextMenuDatabase.Name = "m_contextMenuDatabase";
            m_contextMenuDatabase.Size = new System.Drawing.Size(184, 98);
            m_contextMenuDatabase.Opening += new System.ComponentModel.CancelEventHandler(m_contextMenuDatabase_Opening);
            // 
            // m_menuItemAddSeries
            // 
            m_menuItemAddSeries.Name = "m_menuItemAddSeries";
            m_menuItemAddSeries.Size = new System.Drawing.Size(183, 22);
            m_menuItemAddSeries.Text = "Add Series";
            m_menuItemAddSeries.Click += new System.EventHandler(m_menuItemAddSeries_Click);
            // 
            // m_menuItemDeleteSeries
            // 
            m_menuItemDeleteSeries.Name = "m_menuItemDeleteSeries";
            m_menuItemDeleteSeries.Size = new System.Drawing.Size(183, 22);
            m_menuItemDeleteSeries.Text = "Delete Series";
            m_menuItemDeleteSeries.Click += new System.EventHandler(m_menuItemDeleteSeries_Click);
            // 
            // m_menuItemCreateNewDatabase
            // 
            m_menuItemCreateNewDatabase.Name = "m_menuItemCreateNewDatabase";
            m_menuItemCreateNewDatabase.Size = new System.Drawing.Size(183, 22);
            m_menuItemCreateNewDatabase.Text = "Create new database";
            m_menuItemCreateNewDatabase.Click += new System.EventHandler(m_menuItemCreateNewDatabase_Click);
            // 
            // m_menuItemDbSeparatorProperties
            // 
            m_menuItemDbSeparatorProperties.Name = "m_menuItemDbSeparatorProperties";
            m_menuItemDbSeparatorProperties.Size = new System.Drawing.Size(180, 6);
            // 
            // m_menuItemDatabaseProperties
            // 
            m_menuItemDatabaseProperties.Name = "m_menuItemDatabaseProperties";
            m_menuItemDatabaseProperties.Size = new System.Drawing.Size(183, 22);
            m_menuItemDatabaseProperties.Text = "Properties";
            m_menuItemDatabaseProperties.Click += new System.EventHandler(m_menuItemDatabaseProperties_Click);
            // 
            // m_panelLeftTop
            // 
            m_panelLeftTop.Controls.Add(m_comboBoxTypeTreeView);
            m_panelLeftTop.Dock = System.Windows.Forms.DockStyle.Top;
            m_panelLeftTop.Location = new System.Drawing.Point(0, 0);
            m_panelLeftTop.Name = "m_panelLeftTop";
            m_panelLeftTop.Size = new System.Drawing.Size(287, 30);
            m_panelLeftTop.TabIndex = 0;
            // 
            // m_comboBoxTypeTreeView
            // 
            m_comboBoxTypeTreeView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            m_comboBoxTypeTreeView.Location = new System.Drawing.Point(9, 4);
            m_comboBoxTypeTreeView.Name = "m_comboBoxTypeTreeView";
            m_comboBoxTypeTreeView.Size = new System.Drawing.Size(164, 21);
            m_comboBoxTypeTreeView.TabIndex = 0;
            m_comboBoxTypeTreeView.SelectedIndexChanged += new System.EventHandler(m_comboBoxTypeTreeView_SelectedIndexChanged);
            // 
            // m_splitterObjectPreview
            // 
            m_splitterObjectPreview.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
            m_splitterObjectPreview.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_splitterObjectPreview.Location = new System.Drawing.Point(0, 604);
            m_splitterObjectPreview.Name = "m_splitterObjectPreview";
            m_splitterObjectPreview.Size = new System.Drawing.Size(295, 4);
            m_splitterObjectPreview.TabIndex = 0;
            m_splitterObjectPreview.TabStop = false;
            m_splitterObjectPreview.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(m_splitterObjectPreview_SplitterMoved);
            // 
            // m_panelObjectPreview
            // 
            m_panelObjectPreview.Controls.Add(m_materialObjectViewer);
            m_panelObjectPreview.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_panelObjectPreview.Location = new System.Drawing.Point(0, 608);
            m_panelObjectPreview.Name = "m_panelObjectPreview";
            m_panelObjectPreview.Size = new System.Drawing.Size(295, 260);
            m_panelObjectPreview.TabIndex = 0;
            // 
            // m_materialObjectViewer
            // 
            m_materialObjectViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            m_materialObjectViewer.Location = new System.Drawing.Point(0, 0);
            m_materialObjectViewer.Name = "m_materialObjectViewer";
            m_materialObjectViewer.Size = new System.Drawing.Size(295, 260);
            m_materialObjectViewer.TabIndex = 0;
            m_materialObjectViewer.ViewerMode = ViewerModes._3D;
            // 
            // m_buttonPreview
            // 
            m_buttonPreview.AdvancedMode = false;
            m_buttonPreview.AutoCheck = false;
            m_buttonPreview.BackColor = System.Drawing.Color.Transparent;
            m_buttonPreview.BackColorGradient = System.Drawing.Color.White;
            m_buttonPreview.BorderStyleLeft = BorderStyles.None;
            m_buttonPreview.BorderStyleRight = BorderStyles.None;
            m_buttonPreview.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonPreview.Checked = false;
            m_buttonPreview.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonPreview.Description = "";
            m_buttonPreview.DisabledIcon = null;
            m_buttonPreview.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_buttonPreview.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonPreview.Icon = null;
            m_buttonPreview.IconMouseDown = null;
            m_buttonPreview.IconMouseOver = null;
            m_buttonPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonPreview.Location = new System.Drawing.Point(0, 868);
            m_buttonPreview.Name = "m_buttonPreview";
            m_buttonPreview.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonPreview.ShowDialogIndicator = false;
            m_buttonPreview.ShowSettingsIndicator = false;
            m_buttonPreview.Size = new System.Drawing.Size(295, 25);
            m_buttonPreview.Style = ButtonStyles.Flat;
            m_buttonPreview.TabIndex = 3;
            m_buttonPreview.Text = "Hide Preview";
            m_buttonPreview.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_buttonPreview.TextAntiAlias = false;
            m_buttonPreview.TextOffset = 0;
            m_buttonPreview.UseVisualStyleBackColor = false;
            m_buttonPreview.Click += new System.EventHandler(m_buttonShowPreview_Click);
            // 
            // m_tabPageFavorites
            // 
            m_tabPageFavorites.Controls.Add(m_panelTreeFavorites);
            m_tabPageFavorites.Controls.Add(m_panelFavoriteGroup);
            m_tabPageFavorites.Location = new System.Drawing.Point(4, 68);
            m_tabPageFavorites.Name = "m_tabPageFavorites";
            m_tabPageFavorites.Size = new System.Drawing.Size(287, 532);
            m_tabPageFavorites.TabIndex = 3;
            m_tabPageFavorites.Text = "Favorites";
            m_tabPageFavorites.Visible = false;
            // 
            // m_panelTreeFavorites
            // 
            m_panelTreeFavorites.Advanced3DBorder = false;
            m_panelTreeFavorites.BackColorGradient = System.Drawing.Color.White;
            m_panelTreeFavorites.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_panelTreeFavorites.Dock = System.Windows.Forms.DockStyle.Fill;
            m_panelTreeFavorites.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_panelTreeFavorites.IsCurrent = false;
            m_panelTreeFavorites.Location = new System.Drawing.Point(0, 9);
            m_panelTreeFavorites.Name = "m_panelTreeFavorites";
            m_panelTreeFavorites.NeedPaintDeepness = false;
            m_panelTreeFavorites.Size = new System.Drawing.Size(287, 523);
            m_panelTreeFavorites.TabIndex = 2;
            m_panelTreeFavorites.UseGradient = false;
            // 
            // m_panelFavoriteGroup
            // 
            m_panelFavoriteGroup.Advanced3DBorder = false;
            m_panelFavoriteGroup.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_panelFavoriteGroup.BackColorGradient = System.Drawing.Color.White;
            m_panelFavoriteGroup.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_panelFavoriteGroup.Dock = System.Windows.Forms.DockStyle.Top;
            m_panelFavoriteGroup.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_panelFavoriteGroup.IsCurrent = false;
            m_panelFavoriteGroup.Location = new System.Drawing.Point(0, 0);
            m_panelFavoriteGroup.Name = "m_panelFavoriteGroup";
            m_panelFavoriteGroup.NeedPaintDeepness = false;
            m_panelFavoriteGroup.Size = new System.Drawing.Size(287, 9);
            m_panelFavoriteGroup.TabIndex = 0;
            m_panelFavoriteGroup.UseGradient = false;
            // 
            // m_splitterLeft
            // 
            m_splitterLeft.BackColor = System.Drawing.Color.FromArgb(180, 180, 180);
            m_splitterLeft.Location = new System.Drawing.Point(295, 0);
            m_splitterLeft.Name = "m_splitterLeft";
            m_splitterLeft.Size = new System.Drawing.Size(4, 893);
            m_splitterLeft.TabIndex = 0;
            m_splitterLeft.TabStop = false;
            m_splitterLeft.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(m_splitterLeft_SplitterMoved);
            // 
            // m_panelMain
            // 
            m_panelMain.Controls.Add(m_panelContent);
            m_panelMain.Controls.Add(m_panelTop);
            m_panelMain.Controls.Add(m_panelBottom);
            m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            m_panelMain.Location = new System.Drawing.Point(299, 0);
            m_panelMain.Name = "m_panelMain";
            m_panelMain.Size = new System.Drawing.Size(996, 893);
            m_panelMain.TabIndex = 2;
            // 
            // m_panelTop
            // 
            m_panelTop.BackColorGradient = System.Drawing.Color.White;
            m_panelTop.Controls.Add(m_panelFilter);
            m_panelTop.Controls.Add(m_panelTopSeparator);
            m_panelTop.Controls.Add(m_panelTopButtons);
            m_panelTop.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            m_panelTop.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_panelTop.IgnoreSkin = false;
            m_panelTop.IsCurrent = false;
            m_panelTop.Location = new System.Drawing.Point(0, 0);
            m_panelTop.Name = "m_panelTop";
            m_panelTop.NeedPaintDeepness = false;
            m_panelTop.Size = new System.Drawing.Size(996, 120);
            m_panelTop.TabIndex = 9;
            m_panelTop.TopBorder = false;
            m_panelTop.UseGradient = false;
            // 
            // m_panelTopSeparator
            // 
            m_panelTopSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            m_panelTopSeparator.Size = new System.Drawing.Size(996, 2);
            m_panelTopSeparator.TopBorder = true;
            // 
            // m_panelTopButtons
            // 
            m_panelTopButtons.BackColorGradient = System.Drawing.Color.White;
            m_panelTopButtons.Controls.Add(m_buttonLanding);
            m_panelTopButtons.Controls.Add(m_panelViewType);
            m_panelTopButtons.Controls.Add(m_buttonShowFilters);
            m_panelTopButtons.Controls.Add(m_buttonBack);
            m_panelTopButtons.Controls.Add(m_buttonZoomIn);
            m_panelTopButtons.Controls.Add(m_buttonZoomOut);
            m_panelTopButtons.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_panelTopButtons.Dock = System.Windows.Forms.DockStyle.Top;
            m_panelTopButtons.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_panelTopButtons.IgnoreSkin = false;
            m_panelTopButtons.IsCurrent = false;
            m_panelTopButtons.Location = new System.Drawing.Point(0, 0);
            m_panelTopButtons.Name = "m_panelTopButtons";
            m_panelTopButtons.NeedPaintDeepness = false;
            m_panelTopButtons.Size = new System.Drawing.Size(996, 64);
            m_panelTopButtons.TabIndex = 1;
            m_panelTopButtons.TopBorder = false;
            m_panelTopButtons.UseGradient = false;
            // 
            // m_panelViewType
            // 
            m_panelViewType.Controls.Add(m_labelViewMode);
            m_panelViewType.Controls.Add(m_comboBoxTileViewMode);
            m_panelViewType.Dock = System.Windows.Forms.DockStyle.Left;
            m_panelViewType.Location = new System.Drawing.Point(80, 0);
            m_panelViewType.Name = "m_panelViewType";
            m_panelViewType.Size = new System.Drawing.Size(128, 64);
            m_panelViewType.TabIndex = 2;
            // 
            // m_labelViewMode
            // 
            m_labelViewMode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_labelViewMode.Location = new System.Drawing.Point(6, 6);
            m_labelViewMode.Name = "m_labelViewMode";
            m_labelViewMode.Size = new System.Drawing.Size(104, 22);
            m_labelViewMode.TabIndex = 5;
            m_labelViewMode.Text = "View mode:";
            m_labelViewMode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_comboBoxTileViewMode
            // 
            m_comboBoxTileViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            m_comboBoxTileViewMode.Items.AddRange(new object[] {
                "Thumbnails",
                "Details",
                "Both"});
            m_comboBoxTileViewMode.Location = new System.Drawing.Point(5, 31);
            m_comboBoxTileViewMode.Name = "m_comboBoxTileViewMode";
            m_comboBoxTileViewMode.Size = new System.Drawing.Size(117, 21);
            m_comboBoxTileViewMode.TabIndex = 3;
            m_comboBoxTileViewMode.SelectedIndexChanged += new System.EventHandler(m_viewConfigurator_SelectIndexchanged);
            // 
            // m_buttonShowFilters
            // 
            m_buttonShowFilters.AdvancedMode = false;
            m_buttonShowFilters.AutoCheck = false;
            m_buttonShowFilters.BackColor = System.Drawing.Color.Transparent;
            m_buttonShowFilters.BackColorGradient = System.Drawing.Color.Empty;
            m_buttonShowFilters.BorderStyleLeft = BorderStyles.None;
            m_buttonShowFilters.BorderStyleRight = BorderStyles.None;
            m_buttonShowFilters.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonShowFilters.Checked = true;
            m_buttonShowFilters.DarkShadeColor = System.Drawing.Color.Empty;
            m_buttonShowFilters.Description = "";
            m_buttonShowFilters.DisabledIcon = null;
            m_buttonShowFilters.Dock = System.Windows.Forms.DockStyle.Left;
            m_buttonShowFilters.ForeColorGradient = System.Drawing.Color.Empty;
            m_buttonShowFilters.Icon = null;
            m_buttonShowFilters.IconMouseDown = null;
            m_buttonShowFilters.IconMouseOver = null;
            m_buttonShowFilters.IgnoreSkin = false;
            m_buttonShowFilters.Location = new System.Drawing.Point(0, 0);
            m_buttonShowFilters.Name = "m_buttonShowFilters";
            m_buttonShowFilters.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonShowFilters.ShowDialogIndicator = false;
            m_buttonShowFilters.ShowSettingsIndicator = false;
            m_buttonShowFilters.Size = new System.Drawing.Size(80, 64);
            m_buttonShowFilters.Style = ButtonStyles.Normal;
            m_buttonShowFilters.TabIndex = 2;
            m_buttonShowFilters.Text = "Hide Filters";
            m_buttonShowFilters.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonShowFilters.TextAntiAlias = false;
            m_buttonShowFilters.TextOffset = 0;
            m_buttonShowFilters.UseVisualStyleBackColor = false;
            m_buttonShowFilters.Click += new System.EventHandler(m_buttonShowFilters_Click);
            // 
            // m_panelFilter
            // 
            m_panelFilter.BackColorGradient = System.Drawing.Color.White;
            m_panelFilter.Controls.Add(m_comboBoxFilterHeight);
            m_panelFilter.Controls.Add(m_comboBoxFilterWidth);
            m_panelFilter.Controls.Add(m_comboBoxFilterType);
            m_panelFilter.Controls.Add(m_panelQuickSearch);
            m_panelFilter.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_panelFilter.Dock = System.Windows.Forms.DockStyle.Top;
            m_panelFilter.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_panelFilter.IgnoreSkin = false;
            m_panelFilter.IsCurrent = false;
            m_panelFilter.Location = new System.Drawing.Point(0, 64);
            m_panelFilter.Name = "m_panelFilter";
            m_panelFilter.NeedPaintDeepness = false;
            m_panelFilter.Size = new System.Drawing.Size(996, 54);
            m_panelFilter.TabIndex = 1;
            m_panelFilter.TopBorder = false;
            m_panelFilter.UseGradient = false;
            // 
            // m_comboBoxFilterType
            // 
            m_comboBoxFilterType.BackColor = System.Drawing.Color.Transparent;
            m_comboBoxFilterType.Caption = "Type";
            m_comboBoxFilterType.Dock = System.Windows.Forms.DockStyle.Left;
            m_comboBoxFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            m_comboBoxFilterType.ItemHeight = 13;
            m_comboBoxFilterType.Location = new System.Drawing.Point(1140, 0);
            m_comboBoxFilterType.MarginsSize = 4;
            m_comboBoxFilterType.MaxDropDownItems = 8;
            m_comboBoxFilterType.Name = "m_comboBoxFilterType";
            m_comboBoxFilterType.SelectedIndex = -1;
            m_comboBoxFilterType.SelectedItem = null;
            m_comboBoxFilterType.SelectedText = "";
            m_comboBoxFilterType.Size = new System.Drawing.Size(120, 52);
            m_comboBoxFilterType.SizeButtons = new System.Drawing.Size(20, 20);
            m_comboBoxFilterType.Sorted = false;
            m_comboBoxFilterType.TabIndex = 1;
            m_comboBoxFilterType.VisibleButtons = true;
            m_comboBoxFilterType.SelectedIndexChanged += new System.EventHandler(m_comboBoxFilterType_SelectedIndexChanged);
            m_comboBoxFilterType.BeforDropDown += new System.ComponentModel.HandledEventHandler(m_comboBoxFilterType_BeforDropDown);
            // 
            // m_comboBoxFilterWidth
            // 
            m_comboBoxFilterWidth.BackColor = System.Drawing.Color.Transparent;
            m_comboBoxFilterWidth.Caption = "Width";
            m_comboBoxFilterWidth.Dock = System.Windows.Forms.DockStyle.Left;
            m_comboBoxFilterWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            m_comboBoxFilterWidth.ItemHeight = 13;
            m_comboBoxFilterWidth.Location = new System.Drawing.Point(1140, 0);
            m_comboBoxFilterWidth.MarginsSize = 4;
            m_comboBoxFilterWidth.MaxDropDownItems = 8;
            m_comboBoxFilterWidth.Name = "m_comboBoxFilterWidth";
            m_comboBoxFilterWidth.SelectedIndex = -1;
            m_comboBoxFilterWidth.SelectedItem = null;
            m_comboBoxFilterWidth.SelectedText = "";
            m_comboBoxFilterWidth.Size = new System.Drawing.Size(120, 52);
            m_comboBoxFilterWidth.SizeButtons = new System.Drawing.Size(20, 20);
            m_comboBoxFilterWidth.Sorted = false;
            m_comboBoxFilterWidth.TabIndex = 2;
            m_comboBoxFilterWidth.VisibleButtons = true;
            m_comboBoxFilterWidth.SelectedIndexChanged += new System.EventHandler(m_comboBoxFilterWidth_SelectedIndexChanged);
            m_comboBoxFilterWidth.BeforDropDown += new System.ComponentModel.HandledEventHandler(m_comboBoxFilterWidth_BeforDropDown);
            // 
            // m_comboBoxFilterHeight
            // 
            m_comboBoxFilterHeight.BackColor = System.Drawing.Color.Transparent;
            m_comboBoxFilterHeight.Caption = "Type";
            m_comboBoxFilterHeight.Dock = System.Windows.Forms.DockStyle.Left;
            m_comboBoxFilterHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            m_comboBoxFilterHeight.ItemHeight = 13;
            m_comboBoxFilterHeight.Location = new System.Drawing.Point(1140, 0);
            m_comboBoxFilterHeight.MarginsSize = 4;
            m_comboBoxFilterHeight.MaxDropDownItems = 8;
            m_comboBoxFilterHeight.Name = "m_comboBoxFilterHeight";
            m_comboBoxFilterHeight.SelectedIndex = -1;
            m_comboBoxFilterHeight.SelectedItem = null;
            m_comboBoxFilterHeight.SelectedText = "";
            m_comboBoxFilterHeight.Size = new System.Drawing.Size(120, 52);
            m_comboBoxFilterHeight.SizeButtons = new System.Drawing.Size(20, 20);
            m_comboBoxFilterHeight.Sorted = false;
            m_comboBoxFilterHeight.TabIndex = 3;
            m_comboBoxFilterHeight.VisibleButtons = true;
            m_comboBoxFilterHeight.SelectedIndexChanged += new System.EventHandler(m_comboBoxFilterHeight_SelectedIndexChanged);
            m_comboBoxFilterHeight.BeforDropDown += new System.ComponentModel.HandledEventHandler(m_comboBoxFilterHeight_BeforDropDown);
            // 
            // m_panelQuickSearch
            // 
            m_panelQuickSearch.BackColorGradient = System.Drawing.Color.White;
            m_panelQuickSearch.Controls.Add(m_textBoxQuickSearch);
            m_panelQuickSearch.Controls.Add(m_labelQuickSearch);
            m_panelQuickSearch.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_panelQuickSearch.Dock = System.Windows.Forms.DockStyle.Left;
            m_panelQuickSearch.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_panelQuickSearch.IgnoreSkin = false;
            m_panelQuickSearch.IsCurrent = false;
            m_panelQuickSearch.Location = new System.Drawing.Point(80, 0);
            m_panelQuickSearch.Name = "m_panelQuickSearch";
            m_panelQuickSearch.NeedPaintDeepness = false;
            m_panelQuickSearch.Size = new System.Drawing.Size(188, 64);
            m_panelQuickSearch.TabIndex = 9;
            m_panelQuickSearch.TopBorder = false;
            m_panelQuickSearch.UseGradient = false;
            // 
            // m_labelQuickSearch
            // 
            m_labelQuickSearch.Location = new System.Drawing.Point(8, 4);
            m_labelQuickSearch.Name = "m_labelQuickSearch";
            m_labelQuickSearch.Size = new System.Drawing.Size(168, 16);
            m_labelQuickSearch.TabIndex = 6;
            m_labelQuickSearch.Text = "Quick Search:";
            m_labelQuickSearch.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_textBoxQuickSearch
            // 
            m_textBoxQuickSearch.Location = new System.Drawing.Point(10, 23);
            m_textBoxQuickSearch.MinimumSize = new System.Drawing.Size(100, 20);
            m_textBoxQuickSearch.Name = "m_textBoxQuickSearch";
            m_textBoxQuickSearch.Size = new System.Drawing.Size(168, 20);
            m_textBoxQuickSearch.TabIndex = 4;
            m_textBoxQuickSearch.TextChanged += new System.EventHandler(SearchBtn_Click);
            // 
            // m_panelContent
            // 
            m_panelContent.BackColorGradient = System.Drawing.Color.White;
            m_panelContent.Controls.Add(m_materialObjectListView);
            m_panelContent.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            m_panelContent.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_panelContent.IgnoreSkin = false;
            m_panelContent.IsCurrent = false;
            m_panelContent.Location = new System.Drawing.Point(0, 64);
            m_panelContent.Name = "m_panelContent";
            m_panelContent.NeedPaintDeepness = false;
            m_panelContent.Size = new System.Drawing.Size(996, 745);
            m_panelContent.TabIndex = 9;
            m_panelContent.TopBorder = false;
            m_panelContent.UseGradient = false;
            // 
            // m_buttonBack
            // 
            m_buttonBack.AdvancedMode = false;
            m_buttonBack.AutoCheck = false;
            m_buttonBack.BackColor = System.Drawing.Color.Transparent;
            m_buttonBack.BackColorGradient = System.Drawing.Color.Empty;
            m_buttonBack.BorderStyleLeft = BorderStyles.None;
            m_buttonBack.BorderStyleRight = BorderStyles.None;
            m_buttonBack.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonBack.Checked = false;
            m_buttonBack.DarkShadeColor = System.Drawing.Color.Empty;
            m_buttonBack.Description = "";
            m_buttonBack.DisabledIcon = null;
            m_buttonBack.Dock = System.Windows.Forms.DockStyle.Left;
            m_buttonBack.ForeColorGradient = System.Drawing.Color.Empty;
            m_buttonBack.Icon = null;
            m_buttonBack.IconMouseDown = null;
            m_buttonBack.IconMouseOver = null;
            m_buttonBack.IgnoreSkin = false;
            m_buttonBack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonBack.Location = new System.Drawing.Point(0, 0);
            m_buttonBack.Name = "m_buttonBack";
            m_buttonBack.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonBack.ShowDialogIndicator = false;
            m_buttonBack.ShowSettingsIndicator = false;
            m_buttonBack.Size = new System.Drawing.Size(80, 64);
            m_buttonBack.Style = ButtonStyles.Normal;
            m_buttonBack.TabIndex = 11;
            m_buttonBack.Text = "Back";
            m_buttonBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonBack.TextAntiAlias = false;
            m_buttonBack.TextOffset = 0;
            m_buttonBack.UseVisualStyleBackColor = false;
            m_buttonBack.Click += new System.EventHandler(OnClickBack);
            // 
            // m_buttonLanding
            // 
            m_buttonLanding.AdvancedMode = false;
            m_buttonLanding.AutoCheck = false;
            m_buttonLanding.BackColor = System.Drawing.Color.Transparent;
            m_buttonLanding.BackColorGradient = System.Drawing.Color.Empty;
            m_buttonLanding.BorderStyleLeft = BorderStyles.None;
            m_buttonLanding.BorderStyleRight = BorderStyles.None;
            m_buttonLanding.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonLanding.Checked = false;
            m_buttonLanding.DarkShadeColor = System.Drawing.Color.Empty;
            m_buttonLanding.Description = "";
            m_buttonLanding.DisabledIcon = null;
            m_buttonLanding.Dock = System.Windows.Forms.DockStyle.Left;
            m_buttonLanding.ForeColorGradient = System.Drawing.Color.Empty;
            m_buttonLanding.Icon = null;
            m_buttonLanding.IconMouseDown = null;
            m_buttonLanding.IconMouseOver = null;
            m_buttonLanding.IgnoreSkin = false;
            m_buttonLanding.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonLanding.Location = new System.Drawing.Point(200, 0);
            m_buttonLanding.Name = "m_buttonLanding";
            m_buttonLanding.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonLanding.ShowDialogIndicator = false;
            m_buttonLanding.ShowSettingsIndicator = false;
            m_buttonLanding.Size = new System.Drawing.Size(80, 64);
            m_buttonLanding.Style = ButtonStyles.Normal;
            m_buttonLanding.TabIndex = 11;
            m_buttonLanding.Text = "Collections";
            m_buttonLanding.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonLanding.TextAntiAlias = false;
            m_buttonLanding.TextOffset = 0;
            m_buttonLanding.UseVisualStyleBackColor = false;
            // 
            // m_buttonZoomOut
            // 
            m_buttonZoomOut.ActiveTextColor = false;
            m_buttonZoomOut.AdvancedMode = false;
            m_buttonZoomOut.AutoCheck = false;
            m_buttonZoomOut.AutoScaleIcon = false;
            m_buttonZoomOut.BackColor = System.Drawing.Color.Transparent;
            m_buttonZoomOut.BackColorGradient = System.Drawing.Color.White;
            m_buttonZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonZoomOut.BorderStyleLeft = BorderStyles.None;
            m_buttonZoomOut.BorderStyleRight = BorderStyles.None;
            m_buttonZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonZoomOut.Checked = false;
            m_buttonZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonZoomOut.Description = "";
            m_buttonZoomOut.DisabledIcon = null;
            m_buttonZoomOut.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonZoomOut.Icon = null;
            m_buttonZoomOut.IconMouseDown = null;
            m_buttonZoomOut.IconMouseOver = null;
            m_buttonZoomOut.Id = null;
            m_buttonZoomOut.IgnoreSkin = false;
            m_buttonZoomOut.Location = new System.Drawing.Point(1608, 0);
            m_buttonZoomOut.Name = "m_buttonZoomOut";
            m_buttonZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonZoomOut.ShowDialogIndicator = false;
            m_buttonZoomOut.ShowSettingsIndicator = false;
            m_buttonZoomOut.Size = new System.Drawing.Size(80, 64);
            m_buttonZoomOut.Style = ButtonStyles.Normal;
            m_buttonZoomOut.TabIndex = 4;
            m_buttonZoomOut.Text = "Zoom Out";
            m_buttonZoomOut.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonZoomOut.TextAntiAlias = false;
            m_buttonZoomOut.TextOffset = 0;
            m_buttonZoomOut.UseOverline = false;
            m_buttonZoomOut.UseRightLine = false;
            m_buttonZoomOut.UseVisualStyleBackColor = false;
            m_buttonZoomOut.Click += new System.EventHandler(m_buttonZoomOut_Click);
            // 
            // m_buttonZoomIn
            // 
            m_buttonZoomIn.ActiveTextColor = false;
            m_buttonZoomIn.AdvancedMode = false;
            m_buttonZoomIn.AutoCheck = false;
            m_buttonZoomIn.AutoScaleIcon = false;
            m_buttonZoomIn.BackColor = System.Drawing.Color.Transparent;
            m_buttonZoomIn.BackColorGradient = System.Drawing.Color.White;
            m_buttonZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonZoomIn.BorderStyleLeft = BorderStyles.None;
            m_buttonZoomIn.BorderStyleRight = BorderStyles.None;
            m_buttonZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonZoomIn.Checked = false;
            m_buttonZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonZoomIn.Description = "";
            m_buttonZoomIn.DisabledIcon = null;
            m_buttonZoomIn.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonZoomIn.Icon = null;
            m_buttonZoomIn.IconMouseDown = null;
            m_buttonZoomIn.IconMouseOver = null;
            m_buttonZoomIn.Id = null;
            m_buttonZoomIn.IgnoreSkin = false;
            m_buttonZoomIn.Location = new System.Drawing.Point(1688, 0);
            m_buttonZoomIn.Name = "m_buttonZoomIn";
            m_buttonZoomIn.OneLine = false;
            m_buttonZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonZoomIn.ShowDialogIndicator = false;
            m_buttonZoomIn.ShowMenuIndicator = false;
            m_buttonZoomIn.ShowSettingsIndicator = false;
            m_buttonZoomIn.Size = new System.Drawing.Size(80, 64);
            m_buttonZoomIn.Style = ButtonStyles.Normal;
            m_buttonZoomIn.TabIndex = 3;
            m_buttonZoomIn.Text = "Zoom In";
            m_buttonZoomIn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonZoomIn.TextAntiAlias = false;
            m_buttonZoomIn.TextOffset = 0;
            m_buttonZoomIn.UseOverline = false;
            m_buttonZoomIn.UseRightLine = false;
            m_buttonZoomIn.UseVisualStyleBackColor = false;
            m_buttonZoomIn.Click += new System.EventHandler(m_buttonZoomIn_Click);
            // 
            // m_materialObjectListView
            // 
            m_materialObjectListView.AllowDrop = true;
            m_materialObjectListView.ContextMenuStrip = m_contextMenuMaterialObjects;
            m_materialObjectListView.Dock = System.Windows.Forms.DockStyle.Fill;
            m_materialObjectListView.Location = new System.Drawing.Point(0, 0);
            m_materialObjectListView.Name = "m_materialObjectListView";
            m_materialObjectListView.Size = new System.Drawing.Size(996, 745);
            m_materialObjectListView.TabIndex = 0;
            m_materialObjectListView.DragOver += new System.Windows.Forms.DragEventHandler(m_panelBottom_DragOver);
            m_materialObjectListView.DragDrop += new System.Windows.Forms.DragEventHandler(l_panelBottom_DragDrop);
            m_materialObjectListView.SelectedIndexChanged += new MaterialObjectListView.SelectedIndexChangedDelegate(m_materialObject_SelectedIndexChanged);
            m_materialObjectListView.DoubleClick += new System.EventHandler(DoubleClickHendler);
            m_materialObjectListView.LandingControlItemClick += new MaterialObjectListView.LandingControlItemClickDelegate(OnLandingControlItemClick);
            m_materialObjectListView.UpdateBackButton += new System.EventHandler(m_materialObjectListView_UpdateBackButton);
            // 
            // m_contextMenuMaterialObjects
            // 
            m_contextMenuMaterialObjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                m_menuItemCreateMaterialFromTexture,
                m_menuItemCreateMaterial,
                m_menuItemSeparatorZoom,
                m_menuItemZoomIn,
                m_menuItemZoomOut,
                m_menuItemSeparatorCopyPasteBlock,
                m_menuItemCopy,
                m_menuItemPaste,
                m_menuItemDelete,
                m_menuItemSeparatorIntegrationBlock,
                m_menuItemRenderPreviews,
                m_menuItemPasetMaterialPropertiesToSelected,
                m_menuItemPastematerialTypeToselected,
                m_menuItemPpasteMaterialSizeToSelected,
                m_menuItemAaddTexturesWithMapsDetection,
                m_menuItemReplaceByCopyMaterials,
                m_menuItemSeparatorAddtoBasket,
                m_menuItemAddToBasketRoot,
                toolStripMenuItem1,
                m_menuItemProperties});
            m_contextMenuMaterialObjects.Name = "m_contextMenuMaterialObjects";
            m_contextMenuMaterialObjects.Size = new System.Drawing.Size(265, 364);
            m_contextMenuMaterialObjects.Opening += new System.ComponentModel.CancelEventHandler(m_contextMenuMaterialObjects_Opening);
            // 
            // m_menuItemCreateMaterialFromTexture
            // 
            m_menuItemCreateMaterialFromTexture.Name = "m_menuItemCreateMaterialFromTexture";
            m_menuItemCreateMaterialFromTexture.Size = new System.Drawing.Size(264, 22);
            m_menuItemCreateMaterialFromTexture.Text = "Create material from image";
            m_menuItemCreateMaterialFromTexture.Click += new System.EventHandler(m_menuItemCreateMaterialFromTexture_Click);
            // 
            // m_menuItemCreateMaterial
            // 
            m_menuItemCreateMaterial.Name = "m_menuItemCreateMaterial";
            m_menuItemCreateMaterial.Size = new System.Drawing.Size(264, 22);
            m_menuItemCreateMaterial.Text = "Create material";
            m_menuItemCreateMaterial.Click += new System.EventHandler(m_menuItemCreateMaterial_Click);
            // 
            // m_menuItemSeparatorZoom
            // 
            m_menuItemSeparatorZoom.Name = "m_menuItemSeparatorZoom";
            m_menuItemSeparatorZoom.Size = new System.Drawing.Size(261, 6);
            // 
            // m_menuItemZoomIn
            // 
            m_menuItemZoomIn.Name = "m_menuItemZoomIn";
            m_menuItemZoomIn.Size = new System.Drawing.Size(264, 22);
            m_menuItemZoomIn.Text = "Zoom In";
            m_menuItemZoomIn.Click += new System.EventHandler(btn_zoomIn_Click);
            // 
            // m_menuItemZoomOut
            // 
            m_menuItemZoomOut.Name = "m_menuItemZoomOut";
            m_menuItemZoomOut.Size = new System.Drawing.Size(264, 22);
            m_menuItemZoomOut.Text = "Zoom Out";
            m_menuItemZoomOut.Click += new System.EventHandler(btn_zoomOut_Click);
            // 
            // m_menuItemSeparatorCopyPasteBlock
            // 
            m_menuItemSeparatorCopyPasteBlock.Name = "m_menuItemSeparatorCopyPasteBlock";
            m_menuItemSeparatorCopyPasteBlock.Size = new System.Drawing.Size(261, 6);
            // 
            // m_menuItemCopy
            // 
            m_menuItemCopy.Name = "m_menuItemCopy";
            m_menuItemCopy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            m_menuItemCopy.Size = new System.Drawing.Size(264, 22);
            m_menuItemCopy.Text = "Copy";
            m_menuItemCopy.Click += new System.EventHandler(m_menuItemCopy_Click);
            // 
            // m_menuItemPaste
            // 
            m_menuItemPaste.Name = "m_menuItemPaste";
            m_menuItemPaste.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
            m_menuItemPaste.Size = new System.Drawing.Size(264, 22);
            m_menuItemPaste.Text = "Paste";
            m_menuItemPaste.Click += new System.EventHandler(m_menuItemPaste_Click);
            // 
            // m_menuItemDelete
            // 
            m_menuItemDelete.Name = "m_menuItemDelete";
            m_menuItemDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            m_menuItemDelete.Size = new System.Drawing.Size(264, 22);
            m_menuItemDelete.Text = "Delete";
            m_menuItemDelete.Click += new System.EventHandler(m_menuItemDelete_Click);
            // 
            // m_menuItemSeparatorIntegrationBlock
            // 
            m_menuItemSeparatorIntegrationBlock.Name = "m_menuItemSeparatorIntegrationBlock";
            m_menuItemSeparatorIntegrationBlock.Size = new System.Drawing.Size(261, 6);
            // 
            // m_menuItemRenderPreviews
            // 
            m_menuItemRenderPreviews.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                m_menuItemRenderPreviewSphere,
                m_menuItemRenderPreviewBox,
                m_menuItemRenderPreviewCylinder,
                m_menuItemRenderPreviewPriteZaBox,
                m_menuItemRenderPreviewFlat,
                toolStripMenuItem4,
                m_menuItemRenderPreviewVRayPriteZaBox,
                m_menuItemRenderPreviewVRayBox,
                toolStripMenuItem5,
                m_menuItemRenderVrayScene});
            m_menuItemRenderPreviews.Name = "m_menuItemRenderPreviews";
            m_menuItemRenderPreviews.Size = new System.Drawing.Size(264, 22);
            m_menuItemRenderPreviews.Text = "Render Previews";
            m_menuItemRenderPreviews.Click += new System.EventHandler(m_menuItemRenderPreviews_Click);
            // 
            // m_menuItemRenderPreviewSphere
            // 
            m_menuItemRenderPreviewSphere.Name = "m_menuItemRenderPreviewSphere";
            m_menuItemRenderPreviewSphere.Size = new System.Drawing.Size(153, 22);
            m_menuItemRenderPreviewSphere.Text = "Sphere";
            m_menuItemRenderPreviewSphere.Click += new System.EventHandler(m_menuItemRenderPreviewSphere_Click);
            // 
            // m_menuItemRenderPreviewBox
            // 
            m_menuItemRenderPreviewBox.Name = "m_menuItemRenderPreviewBox";
            m_menuItemRenderPreviewBox.Size = new System.Drawing.Size(153, 22);
            m_menuItemRenderPreviewBox.Text = "Box";
            m_menuItemRenderPreviewBox.Click += new System.EventHandler(m_menuItemRenderPreviewBox_Click);
            // 
            // m_menuItemRenderPreviewCylinder
            // 
            m_menuItemRenderPreviewCylinder.Name = "m_menuItemRenderPreviewCylinder";
            m_menuItemRenderPreviewCylinder.Size = new System.Drawing.Size(153, 22);
            m_menuItemRenderPreviewCylinder.Text = "Cylinder";
            m_menuItemRenderPreviewCylinder.Click += new System.EventHandler(m_menuItemRenderPreviewCylinder_Click);
            // 
            // m_menuItemRenderPreviewPriteZaBox
            // 
            m_menuItemRenderPreviewPriteZaBox.Name = "m_menuItemRenderPreviewPriteZaBox";
            m_menuItemRenderPreviewPriteZaBox.Size = new System.Drawing.Size(153, 22);
            m_menuItemRenderPreviewPriteZaBox.Text = "PriteZa Box";
            m_menuItemRenderPreviewPriteZaBox.Click += new System.EventHandler(m_menuItemRenderPreviewPriteZaBox_Click);
            // 
            // m_menuItemRenderPreviewFlat
            // 
            m_menuItemRenderPreviewFlat.Name = "m_menuItemRenderPreviewFlat";
            m_menuItemRenderPreviewFlat.Size = new System.Drawing.Size(153, 22);
            m_menuItemRenderPreviewFlat.Text = "Plane";
            m_menuItemRenderPreviewFlat.Click += new System.EventHandler(m_menuItemRenderPreviewFlat_Click);
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new System.Drawing.Size(150, 6);
            // 
            // m_menuItemRenderPreviewVRayPriteZaBox
            // 
            m_menuItemRenderPreviewVRayPriteZaBox.Name = "m_menuItemRenderPreviewVRayPriteZaBox";
            m_menuItemRenderPreviewVRayPriteZaBox.Size = new System.Drawing.Size(153, 22);
            m_menuItemRenderPreviewVRayPriteZaBox.Text = "VRay PriteZa Box";
            m_menuItemRenderPreviewVRayPriteZaBox.Click += new System.EventHandler(m_menuItemRenderPreviewVRayPriteZaBox_Click);
            // 
            // m_menuItemRenderPreviewVRayBox
            // 
            m_menuItemRenderPreviewVRayBox.Name = "m_menuItemRenderPreviewVRayBox";
            m_menuItemRenderPreviewVRayBox.Size = new System.Drawing.Size(153, 22);
            m_menuItemRenderPreviewVRayBox.Text = "VRay Box";
            m_menuItemRenderPreviewVRayBox.Click += new System.EventHandler(m_menuItemRenderPreviewVRayBox_Click);
            // 
            // toolStripMenuItem5
            // 
            toolStripMenuItem5.Name = "toolStripMenuItem5";
            toolStripMenuItem5.Size = new System.Drawing.Size(274, 6);
            // 
            // m_menuItemRenderVrayScene
            // 
            m_menuItemRenderVrayScene.Name = "m_menuItemRenderVrayScene";
            m_menuItemRenderVrayScene.Size = new System.Drawing.Size(277, 38);
            m_menuItemRenderVrayScene.Text = "Render V-Ray *.vrcene";
            m_menuItemRenderVrayScene.Click += new System.EventHandler(m_menuItemRenderVrayScene_Click);
            // 
            // m_menuItemPasetMaterialPropertiesToSelected
            // 
            m_menuItemPasetMaterialPropertiesToSelected.Name = "m_menuItemPasetMaterialPropertiesToSelected";
            m_menuItemPasetMaterialPropertiesToSelected.Size = new System.Drawing.Size(264, 22);
            m_menuItemPasetMaterialPropertiesToSelected.Text = "Paste material properties to selected";
            m_menuItemPasetMaterialPropertiesToSelected.Click += new System.EventHandler(m_menuItemPasetMaterialPropertiesToSelected_Click);
            // 
            // m_menuItemPastematerialTypeToselected
            // 
            m_menuItemPastematerialTypeToselected.Name = "m_menuItemPastematerialTypeToselected";
            m_menuItemPastematerialTypeToselected.Size = new System.Drawing.Size(264, 22);
            m_menuItemPastematerialTypeToselected.Text = "Paste material type to selected";
            m_menuItemPastematerialTypeToselected.Click += new System.EventHandler(m_menuItemPastematerialTypeToselected_Click);
            // 
            // m_menuItemPpasteMaterialSizeToSelected
            // 
            m_menuItemPpasteMaterialSizeToSelected.Name = "m_menuItemPpasteMaterialSizeToSelected";
            m_menuItemPpasteMaterialSizeToSelected.Size = new System.Drawing.Size(264, 22);
            m_menuItemPpasteMaterialSizeToSelected.Text = "Paste material size to selected";
            m_menuItemPpasteMaterialSizeToSelected.Click += new System.EventHandler(m_menuItemPpasteMaterialSizeToSelected_Click);
            // 
            // m_menuItemAaddTexturesWithMapsDetection
            // 
            m_menuItemAaddTexturesWithMapsDetection.Name = "m_menuItemAaddTexturesWithMapsDetection";
            m_menuItemAaddTexturesWithMapsDetection.Size = new System.Drawing.Size(264, 22);
            m_menuItemAaddTexturesWithMapsDetection.Text = "Add textures with maps detection";
            m_menuItemAaddTexturesWithMapsDetection.Click += new System.EventHandler(m_menuItemAaddTexturesWithMapsDetection_Click);
            // 
            // m_menuItemReplaceByCopyMaterials
            // 
            m_menuItemReplaceByCopyMaterials.Name = "m_menuItemAaddTexturesWithMapsDetection";
            m_menuItemReplaceByCopyMaterials.Size = new System.Drawing.Size(264, 22);
            m_menuItemReplaceByCopyMaterials.Text = "Replace material by copied";
            m_menuItemReplaceByCopyMaterials.Click += new System.EventHandler(m_menuItemReplaceByCopyMaterials_Click);
            // 
            // m_menuItemSeparatorAddtoBasket
            // 
            m_menuItemSeparatorAddtoBasket.Name = "m_menuItemSeparatorAddtoBasket";
            m_menuItemSeparatorAddtoBasket.Size = new System.Drawing.Size(261, 6);
            // 
            // m_menuItemAddToBasketRoot
            // 
            m_menuItemAddToBasketRoot.Name = "m_menuItemAddToBasketRoot";
            m_menuItemAddToBasketRoot.Size = new System.Drawing.Size(264, 22);
            m_menuItemAddToBasketRoot.Text = "Add to basket";
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(261, 6);
            // 
            // m_menuItemProperties
            // 
            m_menuItemProperties.Name = "m_menuItemProperties";
            m_menuItemProperties.Size = new System.Drawing.Size(264, 22);
            m_menuItemProperties.Text = "Properties";
            m_menuItemProperties.Click += new System.EventHandler(m_menuItemProperties_Click);
            // 
            // m_panelBottom
            // 
            m_panelBottom.Controls.Add(m_buttonCreateMaterial);
            m_panelBottom.Controls.Add(m_buttonCreateMaterialFromImage);
            m_panelBottom.Controls.Add(m_buttonImportMaterials);
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_panelBottom.Location = new System.Drawing.Point(0, 809);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new System.Drawing.Size(996, 84);
            m_panelBottom.TabIndex = 0;
            // 
            // m_buttonCreateMaterial
            // 
            m_buttonCreateMaterial.ActiveTextColor = false;
            m_buttonCreateMaterial.AdvancedMode = false;
            m_buttonCreateMaterial.AutoCheck = false;
            m_buttonCreateMaterial.AutoScaleIcon = false;
            m_buttonCreateMaterial.BackColor = System.Drawing.Color.Transparent;
            m_buttonCreateMaterial.BackColorGradient = System.Drawing.Color.White;
            m_buttonCreateMaterial.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonCreateMaterial.BorderStyleLeft = BorderStyles.None;
            m_buttonCreateMaterial.BorderStyleRight = BorderStyles.None;
            m_buttonCreateMaterial.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonCreateMaterial.Checked = false;
            m_buttonCreateMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCreateMaterial.Description = "";
            m_buttonCreateMaterial.DisabledIcon = null;
            m_buttonCreateMaterial.Dock = System.Windows.Forms.DockStyle.Left;
            m_buttonCreateMaterial.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonCreateMaterial.Icon = null;
            m_buttonCreateMaterial.IconMouseDown = null;
            m_buttonCreateMaterial.IconMouseOver = null;
            m_buttonCreateMaterial.IgnoreSkin = false;
            m_buttonCreateMaterial.Location = new System.Drawing.Point(108, 2);
            m_buttonCreateMaterial.Name = "m_buttonCreateMaterial";
            m_buttonCreateMaterial.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonCreateMaterial.ShowDialogIndicator = false;
            m_buttonCreateMaterial.ShowSettingsIndicator = false;
            m_buttonCreateMaterial.Size = new System.Drawing.Size(88, 80);
            m_buttonCreateMaterial.Style = ButtonStyles.Normal;
            m_buttonCreateMaterial.TabIndex = 6;
            m_buttonCreateMaterial.Text = "Create Material";
            m_buttonCreateMaterial.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonCreateMaterial.TextAntiAlias = false;
            m_buttonCreateMaterial.TextOffset = 0;
            m_buttonCreateMaterial.Visible = false;
            m_buttonCreateMaterial.UseOverline = false;
            m_buttonCreateMaterial.UseRightLine = false;
            m_buttonCreateMaterial.UseVisualStyleBackColor = false;
            m_buttonCreateMaterial.Click += new System.EventHandler(m_buttonCreateMaterial_Click);
            // 
            // m_buttonCreateMaterialFromImage
            // 
            m_buttonCreateMaterialFromImage.ActiveTextColor = false;
            m_buttonCreateMaterialFromImage.AdvancedMode = false;
            m_buttonCreateMaterialFromImage.AutoCheck = false;
            m_buttonCreateMaterialFromImage.AutoScaleIcon = false;
            m_buttonCreateMaterialFromImage.BackColor = System.Drawing.Color.Transparent;
            m_buttonCreateMaterialFromImage.BackColorGradient = System.Drawing.Color.White;
            m_buttonCreateMaterialFromImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonCreateMaterialFromImage.BorderStyleLeft = BorderStyles.None;
            m_buttonCreateMaterialFromImage.BorderStyleRight = BorderStyles.None;
            m_buttonCreateMaterialFromImage.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonCreateMaterialFromImage.Checked = false;
            m_buttonCreateMaterialFromImage.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCreateMaterialFromImage.Description = "";
            m_buttonCreateMaterialFromImage.DisabledIcon = null;
            m_buttonCreateMaterialFromImage.Dock = System.Windows.Forms.DockStyle.Left;
            m_buttonCreateMaterialFromImage.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonCreateMaterialFromImage.Icon = null;
            m_buttonCreateMaterialFromImage.IconMouseDown = null;
            m_buttonCreateMaterialFromImage.IconMouseOver = null;
            m_buttonCreateMaterialFromImage.Id = null;
            m_buttonCreateMaterialFromImage.IgnoreSkin = false;
            m_buttonCreateMaterialFromImage.Location = new System.Drawing.Point(12, 2);
            m_buttonCreateMaterialFromImage.Name = "m_buttonCreateMaterialFromImage";
            m_buttonCreateMaterialFromImage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonCreateMaterialFromImage.ShowDialogIndicator = false;
            m_buttonCreateMaterialFromImage.ShowSettingsIndicator = false;
            m_buttonCreateMaterialFromImage.Size = new System.Drawing.Size(88, 80);
            m_buttonCreateMaterialFromImage.Style = ButtonStyles.Normal;
            m_buttonCreateMaterialFromImage.TabIndex = 5;
            m_buttonCreateMaterialFromImage.Text = "Create Material from Image";
            m_buttonCreateMaterialFromImage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonCreateMaterialFromImage.TextAntiAlias = false;
            m_buttonCreateMaterialFromImage.Visible = false;
            m_buttonCreateMaterialFromImage.TextOffset = 0;
            m_buttonCreateMaterialFromImage.UseOverline = false;
            m_buttonCreateMaterialFromImage.UseRightLine = false;
            m_buttonCreateMaterialFromImage.UseVisualStyleBackColor = false;
            m_buttonCreateMaterialFromImage.Click += new System.EventHandler(m_buttonCreateMaterialFromImage_Click);
            // 
            // m_buttonImportMaterials
            // 
            m_buttonImportMaterials.AdvancedMode = false;
            m_buttonImportMaterials.AutoCheck = false;
            m_buttonImportMaterials.BackColor = System.Drawing.Color.Transparent;
            m_buttonImportMaterials.BackColorGradient = System.Drawing.Color.White;
            m_buttonImportMaterials.BorderStyleLeft = BorderStyles.None;
            m_buttonImportMaterials.BorderStyleRight = BorderStyles.None;
            m_buttonImportMaterials.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonImportMaterials.Checked = false;
            m_buttonImportMaterials.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonImportMaterials.Description = "";
            m_buttonImportMaterials.DisabledIcon = null;
            m_buttonImportMaterials.Dock = System.Windows.Forms.DockStyle.Left;
            m_buttonImportMaterials.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonImportMaterials.Icon = null;
            m_buttonImportMaterials.IconMouseDown = null;
            m_buttonImportMaterials.IconMouseOver = null;
            m_buttonImportMaterials.Location = new System.Drawing.Point(460, 7);
            m_buttonImportMaterials.Name = "m_buttonImportMaterials";
            m_buttonImportMaterials.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonImportMaterials.ShowDialogIndicator = false;
            m_buttonImportMaterials.ShowSettingsIndicator = false;
            m_buttonImportMaterials.Size = new System.Drawing.Size(205, 74);
            m_buttonImportMaterials.Style = ButtonStyles.Normal;
            m_buttonImportMaterials.TabIndex = 4;
            m_buttonImportMaterials.Text = "Debug (Import from textures and templates )";
            m_buttonImportMaterials.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonImportMaterials.TextAntiAlias = false;
            m_buttonImportMaterials.TextOffset = 0;
            m_buttonImportMaterials.UseOverline = false;
            m_buttonImportMaterials.UseRightLine = false;
            m_buttonImportMaterials.UseVisualStyleBackColor = false;
            m_buttonImportMaterials.Visible = false;
            m_buttonImportMaterials.Click += new System.EventHandler(OnImportLibraryAndTickerClick);
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonCancel.BorderStyleLeft = BorderStyles.None;
            m_buttonCancel.BorderStyleRight = BorderStyles.None;
            m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.Location = new System.Drawing.Point(831, 5);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new System.Drawing.Size(74, 74);
            m_buttonCancel.Style = ButtonStyles.Normal;
            m_buttonCancel.TabIndex = 3;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            m_buttonOk.ActiveTextColor = false;
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            m_buttonOk.BorderStyleLeft = BorderStyles.None;
            m_buttonOk.BorderStyleRight = BorderStyles.None;
            m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonOk.Description = "";
            m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_buttonOk.Icon = null;
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.Location = new System.Drawing.Point(910, 5);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new System.Drawing.Size(74, 74);
            m_buttonOk.Style = ButtonStyles.Normal;
            m_buttonOk.TabIndex = 2;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonOk.TextAntiAlias = false;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_openTextureFileDialog
            // 
            m_openTextureFileDialog.Filter = "All support formats|*.jpg;*.jpeg;*.png; |JPEG Images|*.jpg |PNG (*.png) | *.png";
            m_openTextureFileDialog.Multiselect = true;
            // 
            // m_menuItemCconvertToLatestDBStructure
            // 
            m_menuItemCconvertToLatestDBStructure.Name = "m_menuItemCconvertToLatestDBStructure";
            m_menuItemCconvertToLatestDBStructure.Size = new System.Drawing.Size(180, 22);
            m_menuItemCconvertToLatestDBStructure.Text = "Convert to latest DB structure";
            m_menuItemCconvertToLatestDBStructure.Click += new System.EventHandler(m_menuItemConvertDBToLatestVersion_Click);
            // 
            // m_menuItemResetGlobalUniqueID
            // 
            m_menuItemResetGlobalUniqueID.Name = "m_menuItemResetGlobalUniqueID";
            m_menuItemResetGlobalUniqueID.Size = new System.Drawing.Size(180, 22);
            m_menuItemResetGlobalUniqueID.Text = "Reset GlobalUniqueID for all materials";
            m_menuItemResetGlobalUniqueID.Click += new System.EventHandler(m_menuItemResetGlobalUniqueID_Click);
            // 
            // m_menuItemCheckMaterialTextures
            // 
            m_menuItemCheckMaterialTextures.Name = "m_menuItemCheckMaterialTextures";
            m_menuItemCheckMaterialTextures.Size = new System.Drawing.Size(180, 22);
            m_menuItemCheckMaterialTextures.Text = "Check material textures";
            m_menuItemCheckMaterialTextures.Click += new System.EventHandler(m_menuItemCheckMaterialTextures_Click);
            // 
            // MaterialLibraryBrowserForm
            // 
            AcceptButton = m_buttonOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            ClientSize = new System.Drawing.Size(1295, 893);
            Controls.Add(m_panelMain);
            Controls.Add(m_splitterLeft);
            Controls.Add(m_panelLeft);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            Name = "MaterialLibraryBrowserForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Material Browser";
            m_panelLeft.ResumeLayout(false);
            m_panelDatabases.ResumeLayout(false);
            m_tabControlNavigator.ResumeLayout(false);
            m_tabPageDatabase.ResumeLayout(false);
            m_contextMenuDatabase.ResumeLayout(false);
            m_panelLeftTop.ResumeLayout(false);
            m_panelObjectPreview.ResumeLayout(false);
            m_tabPageFavorites.ResumeLayout(false);
            m_panelTopButtons.ResumeLayout(false);
            m_panelTop.ResumeLayout(false);
            m_panelFilter.ResumeLayout(false);
            m_panelViewType.ResumeLayout(false);
            m_panelQuickSearch.ResumeLayout(false);
            m_panelContent.ResumeLayout(false);
            m_panelMain.ResumeLayout(false);
            m_contextMenuMaterialObjects.ResumeLayout(false);
            m_panelBottom.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Owns the components created with it, among them both context menus; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelLeft;
        private System.Windows.Forms.Panel m_panelDatabases;
        private System.Windows.Forms.Splitter m_splitterObjectPreview;
        private System.Windows.Forms.Panel m_panelObjectPreview;
        private System.Windows.Forms.Splitter m_splitterLeft;
        private AdvancedPanel m_panelTopButtons;
        private AdvancedPanel m_panelTop;
        private AdvancedPanel m_panelFilter;
        private AdvancedPanel m_panelTopSeparator;
        private AdvancedButton m_buttonShowFilters;
        private System.Windows.Forms.Panel m_panelViewType;
        private AdvancedComboBox m_comboBoxTileViewMode;
        private System.Windows.Forms.Label m_labelViewMode;
        private AdvancedPanel m_panelQuickSearch;
        /// <summary>
        /// Hosts the list view and, when an assistant node is selected, the assistant constructor
        /// docked over it.
        /// </summary>
        private AdvancedPanel m_panelContent;
        private System.Windows.Forms.Panel m_panelMain;
        private System.Windows.Forms.Panel m_panelBottom;
        /// <summary>
        /// Its selection drives UpdateMaterialObjects and the Selected* properties; it is filled
        /// either with databases or with material groups.
        /// </summary>
        private MaterialLibraryDatabaseTreeView m_materialLibraryDatabaseTreeView;
        /// <summary>
        /// Shows the selected object or the assistant's material and renders thumbnails for the
        /// preview commands.
        /// </summary>
        private MaterialObjectViewer m_materialObjectViewer;
        /// <summary>
        /// Holds the material objects, the landing page, the quick-search state and the zoom level.
        /// </summary>
        private MaterialObjectListView m_materialObjectListView;
        private AdvancedButton m_buttonOk;
        private AdvancedButton m_buttonCancel;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuMaterialObjects;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemProperties;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuDatabase;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemAddSeries;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDeleteSeries;
        private System.Windows.Forms.ToolStripSeparator m_menuItemDbSeparatorProperties;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDatabaseProperties;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCreateMaterial;
        private System.Windows.Forms.Panel m_panelLeftTop;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRenderPreviews;
        private System.Windows.Forms.ToolStripSeparator m_menuItemSeparatorCopyPasteBlock;
        private System.Windows.Forms.ToolStripSeparator m_menuItemSeparatorIntegrationBlock;
        private AdvancedButton m_buttonImportMaterials;
        private AdvancedButton m_buttonPreview;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRenderPreviewSphere;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRenderPreviewBox;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRenderPreviewCylinder;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRenderPreviewPriteZaBox;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRenderPreviewFlat;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        internal AdvancedTabControl m_tabControlNavigator;
        internal System.Windows.Forms.TabPage m_tabPageDatabase;
        private System.Windows.Forms.TabPage m_tabPageFavorites;
        private AdvancedPanel m_panelTreeFavorites;
        private AdvancedPanel m_panelFavoriteGroup;
        /// <summary>
        /// Switches the tree between the material group and database modes; its items are the
        /// localized strings set in FillComboTypes.
        /// </summary>
        private AdvancedComboBox m_comboBoxTypeTreeView;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemPasetMaterialPropertiesToSelected;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCreateNewDatabase;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCreateMaterialFromTexture;
        /// <summary>
        /// Shared by image creation, maps detection and V-Ray scene rendering; the V-Ray path swaps
        /// its filter and puts it back.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog m_openTextureFileDialog;
        private System.Windows.Forms.ToolStripSeparator m_menuItemSeparatorZoom;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemZoomIn;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemZoomOut;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemPastematerialTypeToselected;
        private System.Windows.Forms.ToolStripSeparator m_menuItemSeparatorAddtoBasket;
        /// <summary>
        /// Its drop-down is rebuilt by InitPasedDropDown each time the context menu opens.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem m_menuItemAddToBasketRoot;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemPpasteMaterialSizeToSelected;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemAaddTexturesWithMapsDetection;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemReplaceByCopyMaterials;
        private AdvancedButton m_buttonCreateMaterial;
        private AdvancedButton m_buttonCreateMaterialFromImage;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRenderPreviewVRayPriteZaBox;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRenderPreviewVRayBox;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRenderVrayScene;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCconvertToLatestDBStructure;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemResetGlobalUniqueID;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCheckMaterialTextures;
        private AdvancedButton m_buttonLanding;
        private AdvancedButton m_buttonBack;
        private AdvancedButton m_buttonZoomIn;
        private AdvancedButton m_buttonZoomOut;
        /// <summary>
        /// Every text change runs SearchBtn_Click.
        /// </summary>
        private SearchObjectTextBoxControl m_textBoxQuickSearch;
        private System.Windows.Forms.Label m_labelQuickSearch;
        /// <summary>
        /// The three filter combos are refilled lazily before their drop-downs open and reset to no
        /// selection by ClearQuickSearchFilters.
        /// </summary>
        private ComboBoxEx m_comboBoxFilterType;
        private ComboBoxEx m_comboBoxFilterWidth;
        private ComboBoxEx m_comboBoxFilterHeight;
    }
}
