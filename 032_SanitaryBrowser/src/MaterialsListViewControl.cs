/*
 * Shows the materials of one sanitary database in an image list that switches between thumbnails
 * and an editable details grid. Users can search, filter, add, edit, copy, paste, delete, import,
 * export and create materials from dropped or chosen image files. ShowDatabase stores the database
 * in CurrentDatabase and runs Init once; after that, each Search that runs rebuilds the list from
 * the database manager's material map, filtered by the search text and the texture/color combo
 * box. Every list item carries its material in Tag, which the edit, delete, copy, drag and
 * details-edit handlers read back. Changes are written through the objects editor and announced
 * through MaterialChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Skin.Controls;
using Priteza.ElneNo;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Sanitary.IDM.Helpers;

namespace SanitaryBrowser
{
    public partial class MaterialsListViewControl : UserControl
    {
        #region VARIABLES

        /// <summary>
        /// Plain delegate field rather than an event. It is invoked after a details cell edit,
        /// after a successful EditMaterial, and on every selection change; on selection change it
        /// receives the selected material, or null when nothing is selected.
        /// </summary>
        public EventHandler<IDMMaterial> MaterialChanged;

        /// <summary>
        /// Makes Init run its setup only on the first ShowDatabase call; later calls reuse the
        /// configured buttons, lists and combo boxes.
        /// </summary>
        bool m_init = false;

        /// <summary>
        /// These three texts are both the filter combo box items and the values GetMaterials
        /// compares SelectedItem.ToString() against, so renaming one changes both the display and
        /// the filter logic.
        /// </summary>
        string m_noFilter = "All (Texture + Color)";
        string m_filterWithTexture = "With Texture";
        string m_filterWithColor = "With Color";

        /// <summary>
        /// Static, so it is shared by every instance of this control. Materials copied in one
        /// instance can be pasted into another instance showing a different database, which is why
        /// PasteMaterials checks the brand before copying textures.
        /// </summary>
        public static List<IDMMaterial> CopyMaterials { get; set; } = new List<IDMMaterial>();

        /// <summary>
        /// Static list refilled each time a drag starts from the materials list, so other code can
        /// read which materials are being dragged.
        /// </summary>
        public static List<IDMMaterial> DragMaterialItems { get; set; } = new List<IDMMaterial>();

        /// <summary>
        /// Raised while combo boxes are filled or selected programmatically. While it is true,
        /// Search and both combo SelectedIndexChanged handlers return at once, so setup does not
        /// trigger a rebuild of the list.
        /// </summary>
        bool m_loadingTextures;
        /// <summary>
        /// Column names assigned in InitMaterialListHeaders; m_listViewMaterials_ChangedValue
        /// compares the edited column's Name against them to decide which material property the new
        /// value goes into.
        /// </summary>
        string m_keyHeaderKey = "Key";
        string m_nameHeaderKey = "Name";
        string m_textureNameHeaderKey = "TextureName";
        string m_materialColorHeaderKey = "MaterialColor";
        string m_OrientationDBHeaderKey = "OrientationDB";
        string m_RepeatTextureHeaderKey = "RepeatTexture";
        string m_WidthHeaderKey = "RealWidth_mm";
        string m_HeightHeaderKey = "RealHeight_mm";
        /// <summary>
        /// Null until ShowDatabase is called. Search, SelectMaterialItem, RefreshDependentFeatures
        /// and DragOver check for null; the other handlers read it directly and assume ShowDatabase
        /// has already run.
        /// </summary>
        IDMSanitaryDatabase CurrentDatabase { get; set; }
        /// <summary>
        /// Set only on the first ShowDatabase call, while it is still null; afterwards the view
        /// mode follows the combo box alone.
        /// </summary>
        string CurrentViewMode { get; set; }

        #endregion VARIABLES
        #region CONSTRUCTOR

        public MaterialsListViewControl()
        {
            InitializeComponent();
            // AllowDrop lets DragOver and DragDrop fire for files dragged from outside. ItemDrag
            // is wired here in code and starts DragDropItems when the user drags selected
            // materials.
            m_listViewMaterials.AllowDrop = true;
            m_listViewMaterials.ItemDrag += new ItemDragEventHandler(m_listViewMaterials_ItemDrag);
        }

        #endregion CONSTRUCTOR

        #region METHODS
        #region INITIALIZE
        /// <summary>
        /// Main Init to be callled first
        /// </summary>
        void Init()
        {

            // Setup order: the icons, then both list views (which also fills the view combo box),
            // then the filter combo box. Each combo box is filled under m_loadingTextures, so none
            // of this triggers a Search before a database is shown.
            if (!m_init)
            {

                InitButtons();
                InitListViewMaterials();
                InitListViewDependentMaterials();
                InitMaterialsGroupFilter();

                using (new WaitCursor())
                {
                    // The materials list starts in thumbnail mode, while the dependent-features
                    // list is put into its two-column details mode once and stays there.
                    SetMaterialsDetailView(false);
                    SetDependentDetailView(true);
                }

                m_init = true;
            }
        }

        /// <summary>
        /// Initializes the buttons.
        /// </summary>
        void InitButtons()
        {
            // Icons come from the skin manager at 32 px and are cast to Icon for the skinned
            // buttons. The menu items below get the same kind of icon converted to a Bitmap,
            // because ToolStrip items take an Image.
            m_buttonAddMaterial.Icon = (Icon)Priteza.Framework.Get.SkinManager.GetIconById(@"Main\AddTemplate.ico", 32);
            m_buttonDelete.Icon = (Icon)Priteza.Framework.Get.SkinManager.GetIconById(@"Main\Delete.ico", 32);
            m_buttonEdit.Icon = (Icon)Priteza.Framework.Get.SkinManager.GetIconById(@"Main\EditFile_24.ico", 32);

            m_buttonShowDependencyItems.Icon = (Icon)Priteza.Framework.Get.SkinManager.GetIconById(@"Main\AddToList_32.ico", 32);
            m_buttonEditMaping2.Icon = (Icon)Priteza.Framework.Get.SkinManager.GetIconById(@"Main\Texture.ico", 32);
            m_buttonZoomIn.Icon = (Icon)Priteza.Framework.Get.SkinManager.GetIconById(@"\Main\ZoomIn.ico", 32);
            m_buttonZoomOut.Icon = (Icon)Priteza.Framework.Get.SkinManager.GetIconById(@"\Main\ZoomOut.ico", 32);
            m_buttonImportCsv.Icon = (Icon)Priteza.Framework.Get.SkinManager.GetIconById(@"Main\import.ico", 32);
            m_buttonExportCsv.Icon = (Icon)Priteza.Framework.Get.SkinManager.GetIconById(@"Main\export.ico", 32);
            m_buttonSearch2.Icon = (Icon)Priteza.Framework.Get.SkinManager.GetIconById(@"Main\SearchSmall.ico", 32);

            m_menuItemAddNewMaterial.Image = Priteza.Framework.Get.SkinManager.GetIconById(@"\Menu\AddPage.ico", 32).ToBitmap();
            m_menuItemPasteMaterial.Image = Priteza.Framework.Get.SkinManager.GetIconById(@"\Menu\paste.ico", 32).ToBitmap();
            m_menuItemCopyMaterial.Image = Priteza.Framework.Get.SkinManager.GetIconById(@"\Menu\copy.ico", 32).ToBitmap();
            m_menuItemDeleteMaterial.Image = Priteza.Framework.Get.SkinManager.GetIconById(@"\Menu\delete_small.ico", 32).ToBitmap();
            m_menuItemMaterialPropertis.Image = Priteza.Framework.Get.SkinManager.GetIconById(@"\Menu\properties.ico", 32).ToBitmap();
            // Applies the skin's renderer to the context menu so it matches the rest of the
            // skinned UI.
            Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenuMaterialListView);
        }

        /// <summary>
        /// Shows the materials of the given database.
        /// </summary>
        public void ShowDatabase(IDMSanitaryDatabase selectedDatabase, string viewMode = "", IDMMaterial selectMaterial = null)
        {
            // The database is stored before Init and Search, because Search and GetMaterials read
            // it from CurrentDatabase.
            this.CurrentDatabase = selectedDatabase;
            Init();

            // An empty or omitted view mode falls back to the thumbnails text.
            if (string.IsNullOrEmpty(viewMode))
            {
                viewMode = DrametroResourceStrings.THUMBNAILS;
            }

            // Only the first call applies the view mode, selecting it in the combo box under the
            // loading flag so the SelectedIndexChanged handler does nothing. On later calls the
            // viewMode argument is not applied.
            if (!string.IsNullOrEmpty(viewMode) && this.CurrentViewMode == null)
            {
                m_loadingTextures = true;
                this.m_comboBoxViewMode.SelectedItem = viewMode;
                this.CurrentViewMode = viewMode;
                m_loadingTextures = false;
            }
            // A null selectMaterial gives the full filtered list scrolled to the top. A material
            // makes Search select the item with the same ID and scroll it into view.
            Search(selectMaterial);
        }

        /// <summary>
        /// Initializes the list view materials.
        /// </summary>
        void InitListViewMaterials()
        {
            // we are skipping the setting of the medium in order to keep the same dpi as the original location
            m_listViewMaterials.ViewMode = ImageListViewMode.LargeIcon;

            // Thumbnails use a 120×120 image list (adjusted for screen DPI) with 24-bit color; the
            // small list uses 100×100. SetMaterialsDetailView later replaces the small list with
            // this large one.
            m_listViewMaterials.LargeImgList = new ImageList();
            m_listViewMaterials.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            m_listViewMaterials.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

            m_listViewMaterials.SmallImgList = new ImageList
            {
                ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100))
            };

            // The image size used when the list shows both icons and text, also DPI-adjusted.
            m_listViewMaterials.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(55, 55));
            m_listViewMaterials.InitStandardImages();

            m_listViewMaterials.SetRowHeadersVisibility(false);

            // The view combo box is filled here so it already holds its items when ShowDatabase
            // selects one.
            InitViewComboBoxGroupFilter();
        }

        /// <summary>
        /// Initializes the list view dependent materials.
        /// </summary>
        void InitListViewDependentMaterials()
        {
            // we are skipping the setting of the medium in order to keep the same dpi as the original location
            m_listViewDependendFeatures.ViewMode = ImageListViewMode.LargeIcon;

            m_listViewDependendFeatures.LargeImgList = new ImageList();
            m_listViewDependendFeatures.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            m_listViewDependendFeatures.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

            m_listViewDependendFeatures.SmallImgList = new ImageList
            {
                ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100))
            };

            m_listViewDependendFeatures.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(55, 55));
            m_listViewDependendFeatures.InitStandardImages();

            m_listViewDependendFeatures.SetRowHeadersVisibility(false);
        }

        private void InitMaterialsGroupFilter()
        {
            try
            {
                // Raised so that setting SelectedIndex below does not run the filter handler; the
                // finally block lowers it again even if filling the combo box throws.
                m_loadingTextures = true;
                m_comboBoxMaterialFilter.BeginUpdate();

                m_comboBoxMaterialFilter.Items.Clear();

                m_comboBoxMaterialFilter.Items.AddRange(new object[] { m_noFilter, m_filterWithTexture, m_filterWithColor });

                // The no-filter text was just added as the first item, so IndexOf returns 0; the
                // -1 fallback still picks the first item.
                int index = m_comboBoxMaterialFilter.Items.IndexOf(m_noFilter);

                if (index == -1)
                {
                    index = 0;
                }

                m_comboBoxMaterialFilter.SelectedIndex = index;
                m_comboBoxMaterialFilter.EndUpdate();
            }
            finally
            {
                m_loadingTextures = false;
            }
        }

        private void InitViewComboBoxGroupFilter()
        {
            try
            {
                m_loadingTextures = true;
                // Same loading-flag pattern as the filter combo box. Here the preselected item is
                // DETAILS, index 1 of the two items added.
                m_comboBoxViewMode.BeginUpdate();

                m_comboBoxViewMode.Items.Clear();

                m_comboBoxViewMode.Items.AddRange(new object[] { DrametroResourceStrings.THUMBNAILS, DrametroResourceStrings.DETAILS });
                int index = m_comboBoxViewMode.Items.IndexOf(DrametroResourceStrings.DETAILS);
                if (index == -1)
                {
                    index = 0;
                }

                m_comboBoxViewMode.SelectedIndex = index;
                m_comboBoxViewMode.EndUpdate();
            }
            finally
            {
                m_loadingTextures = false;
            }
        }
        #endregion INITIALIZE

        #region SEARCH & FILTER

        /// <summary>
        /// Searches the materials of selected manufacturer and filter them
        /// </summary>
        List<IDMMaterial> GetMaterials()
        {
            List<IDMMaterial> materials = new List<IDMMaterial>();

            // One manager per database. Variation data is read if needed before MapMaterials is
            // used, and a null map gives an empty list instead of an exception.
            IDMManufacturerDBManager manager = IDMDbManager.Instance.GetManufacturerDBManager(CurrentDatabase.Database);
            manager.ReadVariationsDataIfNecessary();
            if (manager.MapMaterials == null)
                return materials;

            Dictionary<string, IDMMaterial>.ValueCollection materialList = manager.MapMaterials.Values;
            // The search text is lowercased and trimmed once. For each material, the texture file
            // name and material name are checked as case-insensitive substrings, while MATERIAL_NO
            // must equal the lowercased text exactly. For example, "oak" matches a material named
            // "Dark Oak" or a texture "OAK_01.JPG", and "1234" matches MATERIAL_NO "1234" but not
            // "12345".
            string searchString = m_textBoxSearch.Text.ToLowerInvariant().Trim();
            if (!string.IsNullOrEmpty(searchString))
            {
                foreach (IDMMaterial material in materialList)
                {
                    bool add = false;

                    if (!string.IsNullOrEmpty(material.TextureFileName) && material.TextureFileName.ToLowerInvariant().Contains(searchString))
                    {
                        add = true;
                    }
                    else if (!string.IsNullOrEmpty(material.MATERIAL_NAME) && material.MATERIAL_NAME.ToLowerInvariant().Contains(searchString))
                    {
                        add = true;
                    }
                    else if (material.MATERIAL_NO == searchString)
                    {
                        add = true;
                    }

                    // A material also matches when any feature or option that uses it has the
                    // search text in its name. This lookup runs for every material, even one that
                    // already matched, and scans all features of the database each time.
                    Dictionary<IDMFeature, IDMOption> map = GetDependendFeatures(material);
                    foreach (KeyValuePair<IDMFeature, IDMOption> a in map)
                    {
                        if (a.Value.Name.ToLowerInvariant().Contains(searchString)
                            || a.Key.Name.ToLowerInvariant().Contains(searchString))
                        {
                            add = true;
                            break;
                        }
                    }

                    if (add)
                    {
                        materials.Add(material);
                    }
                }
            }
            else
            {
                // With an empty search box, every material in the map goes on to the filter step.
                materials = materialList.ToList();
            }

            List<IDMMaterial> result = new List<IDMMaterial>();

            //filter by  texture or color

            foreach (IDMMaterial material in materials)
            {
                // "With Texture" drops materials without a texture file name. "With Color" drops
                // only materials that have a texture and an empty Color, so a material without a
                // texture stays even if its color is empty. "All" keeps everything. SelectedItem
                // must be non-null here, which InitMaterialsGroupFilter ensures by selecting an
                // item.
                if (m_comboBoxMaterialFilter.SelectedItem.ToString() == m_filterWithTexture && string.IsNullOrEmpty(material.TextureFileName))
                {
                    continue;
                }
                if (m_comboBoxMaterialFilter.SelectedItem.ToString() == m_filterWithColor)
                {
                    if (!string.IsNullOrEmpty(material.TextureFileName) && material.Color.IsEmpty)
                        continue;
                }
                result.Add(material);
            }
            return result;
        }

        /// <summary>
        /// Searches this instance.
        /// </summary>
        void Search(IDMMaterial onlySearchForThisMaterial = null)
        {
            // Wraps the single material in a list so both overloads share one implementation; null
            // means no selection.
            List<IDMMaterial> onlySearchForTheseMaterials = null;
            if (onlySearchForThisMaterial != null)
            {
                onlySearchForTheseMaterials = new List<IDMMaterial>()
                {
                    onlySearchForThisMaterial
                };
            }
            Search(onlySearchForTheseMaterials);
        }
        
        /// <summary>
        /// Searches the specified only search for these materials.
        /// </summary>
        /// <param name="onlySearchForTheseMaterials">The only search for these materials.</param>
        void Search(List<IDMMaterial> onlySearchForTheseMaterials)
        {
            // Skipped while combo boxes are being filled and before any database is shown.
            if (m_loadingTextures)
                return;

            if (CurrentDatabase == null)
                return;

            using (new WaitCursor())
            {
                // The old items are cleared before BeginUpdate, and the material list is fetched
                // outside the try block; EndUpdate in finally still runs if building an item
                // throws.
                m_listViewMaterials.Clear();
                m_listViewMaterials.BeginUpdate();
                List<IDMMaterial> foundMaterials = GetMaterials();

                try
                {
                    foreach (IDMMaterial material in foundMaterials)
                    {
                        ImageListViewItem item = null;

                        if (!string.IsNullOrEmpty(material.TextureFileName))
                        {
                            // Textured items point at <database path>\<database
                            // ID>\images\<texture file>. The list view gets the path and loads the
                            // image itself, so a missing file is left to the list view's own
                            // handling.
                            string previewFileName = Path.Combine(Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath, CurrentDatabase.Database.ID, "images", material.TextureFileName);
                            item = new ImageListViewItem(material.ToString(), previewFileName);
                        }
                        else
                        {
                            // Color-only materials get a 50×50 bitmap filled with their color, and
                            // the item text is the ID plus the color's ToString.
                            Bitmap bmp = new Bitmap(50, 50);
                            using (Graphics g = Graphics.FromImage(bmp))
                            {
                                using (SolidBrush brush = new SolidBrush(material.Color))
                                {
                                    g.FillRectangle(brush, 0, 0, 50, 50);
                                }
                            }
                            item = new ImageListViewItem(material.ID + "  " + material.Color.ToString(), bmp, "");
                        }
                        // Detail columns are filled only outside thumbnail mode. In thumbnail mode
                        // the item keeps just its text and image.
                        if (m_listViewMaterials.ViewMode != ImageListViewMode.LargeIcon)
                        {
                            EdititemViewInDetails(item, material);
                        }
                        // Every item's Tag holds its material. Edit, delete, copy, drag, export
                        // and the details-edit handler all read the material back from here.
                        item.Tag = material;
                        m_listViewMaterials.Items.Add(item);

                        // Items are selected by matching ID, so several items can end up selected
                        // when several materials are passed in (for example, after a paste or a
                        // file drop).
                        if (onlySearchForTheseMaterials != null)
                        {
                            foreach (IDMMaterial onlySearchForThisMaterial in onlySearchForTheseMaterials)
                            {
                                if (onlySearchForThisMaterial != null && material.ID == onlySearchForThisMaterial.ID)
                                {
                                    item.Selected = true;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    m_listViewMaterials.EndUpdate();
                }

                // Shows the count after search and filter, not the total in the database.
                m_labelCountItems.Text = "Materials: " + m_listViewMaterials.Items.Count;
                m_listViewMaterials.Refresh();

                // With a selection request, the selected item is scrolled into view; otherwise the
                // list returns to the top.
                if (onlySearchForTheseMaterials != null)
                {
                    m_listViewMaterials.EnsureVisibleSelected();
                }
                else
                {
                    m_listViewMaterials.ScrollToTop();
                }
            }
        }

        /// <summary>
        /// Builds the same image Search would show, but loads the texture file immediately. Any
        /// failure, such as a missing or unreadable file, is swallowed and returns null, and
        /// RefreshSelectedItem then keeps the old image.
        /// </summary>
        System.Drawing.Image GetImageFromMaterial(IDMMaterial material)
        {
            System.Drawing.Image imageFromMaterial = null;
            try
            {
                if (!string.IsNullOrEmpty(material.TextureFileName))
                {
                    imageFromMaterial = ImageUtil.ReadImageFromFile(Path.Combine(Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath, CurrentDatabase.Database.ID, "images", material.TextureFileName), true);
                }
                else
                {
                    Bitmap bmp = new Bitmap(50, 50);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        using (SolidBrush brush = new SolidBrush(material.Color))
                        {
                            g.FillRectangle(brush, 0, 0, 50, 50);
                        }
                    }
                    imageFromMaterial = bmp;

                }
            }
            catch (Exception)
            {
            }
            return imageFromMaterial;
        }

        /// <summary>
        /// Matches on MATERIAL_NO, not on ID as Search does, and stops at the first match.
        /// EnsureVisibleSelected runs even when nothing matched, scrolling to whatever selection
        /// already exists.
        /// </summary>
        public void SelectMaterialItem(IDMMaterial material)
        {
            if (CurrentDatabase == null)
            {
                return;
            }

            ImageListViewItem itemToSelect = null;
            foreach (ImageListViewItem item in m_listViewMaterials.Items)
            {
                IDMMaterial itemMaterial = item.Tag as IDMMaterial;

                if (itemMaterial != null)
                {
                    if (itemMaterial.MATERIAL_NO == material.MATERIAL_NO)
                    {
                        item.Selected = true;
                        itemToSelect = item;
                        break;
                    }
                }
            }

            if (itemToSelect != null)
            {
                m_listViewMaterials.SetSelectedItem(itemToSelect);
            }

            m_listViewMaterials.EnsureVisibleSelected();
        }

        #endregion SEARCH & FILTER

        #region DEPENDEND FEATURES

        /// <summary>
        /// Returns, for each feature of the database (sorted by the variation manager's comparer),
        /// the first option whose material has the same ID as the given one. Features without such
        /// an option are left out, and a null material returns null instead of an empty map.
        /// </summary>
        Dictionary<IDMFeature, IDMOption> GetDependendFeatures(IDMMaterial material)
        {
            if (material == null)
            {
                return null;
            }

            List<IDMFeature> features = IDMVariationManager.Instance.GetFeatures(CurrentDatabase.Database, false);
            features.Sort(new IDMVariationManager.IDMFeatureComparer());

            var dependet = new Dictionary<IDMFeature, IDMOption>();

            foreach (IDMFeature feature in features)
            {
                foreach (IDMOption option in feature.Options)
                {
                    if (option.Material == null)
                        continue;

                    if (option.Material.ID == material.ID)
                    {
                        dependet.Add(feature, option);
                        break;
                    }
                }
            }
            return dependet;
        }
        /// <summary>
        /// Repeats the GetDependendFeatures scan for the currently selected material. With no
        /// selection the map stays empty, so the right-hand list is simply cleared.
        /// </summary>
        public void RefreshDependentFeatures()
        {
            if (CurrentDatabase == null)
            {
                return;
            }

            List<IDMFeature> features = IDMVariationManager.Instance.GetFeatures(CurrentDatabase.Database, false);
            features.Sort(new IDMVariationManager.IDMFeatureComparer());

            var dependet = new Dictionary<IDMFeature, IDMOption>();

            IDMMaterial material = (m_listViewMaterials.SelectedItem ?.Tag) as IDMMaterial;
            if (material != null)
            {
                foreach (IDMFeature feature in features)
                {
                    foreach (IDMOption option in feature.Options)
                    {
                        if (option.Material == null)
                            continue;

                        if (option.Material.ID == material.ID)
                        {
                            dependet.Add(feature, option);
                            break;
                        }
                    }
                }
            }

            m_listViewDependendFeatures.Clear();
            m_listViewDependendFeatures.BeginUpdate();
            try
            {
                foreach (KeyValuePair<IDMFeature, IDMOption> kvp in dependet)
                {
                    string name = kvp.Key.Name;
                    // The feature's own name is shown only when the database catalog's language
                    // matches the user's current short language ID. Otherwise, or when the catalog
                    // is null, a generic variation type name is looked up from the FeatureID.
                    string iDMDatabaseLanguageID = IDMStringHelper.GetShortLanguageID(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);

                    if (CurrentDatabase.Database.Catalog == null || CurrentDatabase.Database.Catalog.ISO_Language_ID.ToLower() != iDMDatabaseLanguageID)
                    {
                        name = IDMStringHelper.GetVariationTypeName(kvp.Key.FeatureID);
                    }
                    // The preview image comes from the option, not the feature, so each row shows
                    // what the material looks like for that option.
                    System.Drawing.Image image = ImageListViewItemIDMVariation.GetFeaturePreviewImage(kvp.Value, CurrentDatabase.Database);
                    ImageListViewItem item = new ImageListViewItem(name, image, "");

                    // EdititemViewInDetails then replaces this Tag with the feature alone and sets
                    // the text and the option subitem.
                    item.Tag = kvp;
                    this.EdititemViewInDetails(item, kvp.Key, kvp.Value);

                    m_listViewDependendFeatures.Items.Add(item);
                }
            }
            finally
            {
                m_listViewDependendFeatures.EndUpdate();
            }

            // Refresh and scroll to top after EndUpdate so the rebuilt list is repainted from its
            // first row.
            m_listViewDependendFeatures.Refresh();
            m_listViewDependendFeatures.ScrollToTop();
        }

        #endregion DEPENDEND FEATURES

        #region MATERIALS POSTPROCESSING

        public IDMMaterial GetSelectedMaterial()
        {
            // Null when nothing is selected or the selected item's Tag is not a material.
            return m_listViewMaterials.SelectedItem?.Tag as IDMMaterial;
        }

        /// <summary>
        /// Determines which unused textures are in the database and which are not.
        /// </summary>
        void SearchUnusedTextures(List<string> materials)
        {
            // Scans only the top level of <database path>\<database ID>\images. A missing folder
            // makes GetFiles throw, and SearchUnusedTextures() catches that and shows it.
            string dbFolder = Path.Combine(Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath, CurrentDatabase.Database.ID, "images");
            string[] files = Directory.GetFiles(dbFolder);

            List<string> unusedFiles = new List<string>();

            foreach (string tf in files)
            {

                string fileNameOfTexture = Path.GetFileName(tf);
                bool found = false;

                // A file counts as used when any material's texture name equals it, ignoring case.
                // For example, with files A.JPG and b.png and one material using "a.jpg", only
                // b.png is offered for deletion.
                foreach (string material in materials)
                {
                    if (material.ToUpper() == fileNameOfTexture.ToUpper())
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    unusedFiles.Add(fileNameOfTexture);
                }
            }

            // Every unused file name is listed in the confirmation text, and nothing is deleted
            // unless the user answers Yes.
            string messageText = "Founded  (" + unusedFiles.Count + ") files to delete. \n" +
            " Do you want to delete this files? \n";

            foreach (string unusedFile in unusedFiles)
            {
                messageText += "\n" + Path.GetFileName(unusedFile);
            }

            if (PritezaMessageBox.Show(messageText, PritezaMessageBoxTypes.YesNo) == DialogResult.Yes)
            {
                foreach (string unusedFile in unusedFiles)
                {
                    File.Delete(dbFolder + "\\" + unusedFile);
                }
            }

        }

        #endregion MATERIALS POSTPROCESSING
        #region VIEW MODE

        void m_comboBoxViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored during programmatic selection; otherwise the list mode is switched first and
            // then rebuilt, because Search fills detail columns only when the list is not in
            // thumbnail mode.
            if (m_loadingTextures)
            {
                return;
            }

            if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.DETAILS)
            {
                SetMaterialsDetailView(true);
            }
            else if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.THUMBNAILS)
            {
                SetMaterialsDetailView(false);
            }
            Search();
        }

        void m_comboBoxMaterialFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_loadingTextures)
            {
                return;
            }
            // Any change of the texture/color filter rebuilds the list through GetMaterials.
            Search();
        }

        /// <summary>
        /// Switches the materials list between the detail view and the thumbnail view.
        /// </summary>
        /// <param name="detailView">if set to <c>true</c> the details are shown.</param>
        public void SetMaterialsDetailView(bool detailView)
        {
            if (detailView)
            {
                // Details mode shows the items in the key-value grid. The small image list is
                // cleared and then replaced by the large list instance, so from here on both modes
                // share one list; the headers are then reinstalled.
                m_listViewMaterials.ViewMode = ImageListViewMode.KeyValuePair;
                m_listViewMaterials.SmallImgList.Images.Clear();
                m_listViewMaterials.SmallImgList = m_listViewMaterials.LargeImgList;
                m_listViewMaterials.LargeImgList.Images.Clear();

                InitMaterialListHeaders();
            }
            else
            {
                // Thumbnail mode clears both image lists and the items, leaving the list empty
                // until the next Search fills it.
                m_listViewMaterials.LargeImgList.Images.Clear();
                m_listViewMaterials.SmallImgList.Images.Clear();
                m_listViewMaterials.Items.Clear();
                m_listViewMaterials.ViewMode = ImageListViewMode.LargeIcon;
            }

        }

        #endregion VIEW MODE
        #region DATAGRID VIEW

        public void SetDependentDetailView(bool detailView)
        {
            // Puts the dependent-features list into the key-value grid with one shared image list
            // and two read-only sortable columns.
            m_listViewDependendFeatures.ViewMode = ImageListViewMode.KeyValuePair;
            m_listViewDependendFeatures.SmallImgList.Images.Clear();
            m_listViewDependendFeatures.SmallImgList = m_listViewDependendFeatures.LargeImgList;
            m_listViewDependendFeatures.LargeImgList.Images.Clear();

            InitMdileSanitaryDependendList();
        }

        /// <summary>
        /// Initializes the dependent features list headers.
        /// </summary>
        void InitMdileSanitaryDependendList()
        {

            // The first column shows the feature name, taken from the item text; the second shows
            // the "OptionKey;  Name" subitem that EdititemViewInDetails adds.
            DataGridViewColumn keyHeader = new DataGridViewColumn();
            keyHeader.HeaderText = FrameworkStrings.NAME;
            keyHeader.Name = "Name";
            keyHeader.Tag = "Name";

            DataGridViewColumn nameHeader = new DataGridViewColumn();
            nameHeader.HeaderText = "Key";
            nameHeader.Name = "Key";
            nameHeader.Tag = "Key";

            var headers = new List<DataGridViewColumn>() { keyHeader, nameHeader };

            foreach (DataGridViewColumn item in headers)
            {
                item.ReadOnly = true;
                item.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            m_listViewDependendFeatures.SetDataGridViewColumns(headers, false);
        }


        /// <summary>
        /// Initializes the materials list headers.
        /// </summary>
        void InitMaterialListHeaders()
        {
            // Column order must match the item text and subitem order in EdititemViewInDetails:
            // ID, name, texture, width, height, orientation, repeat, color, pixel size, DPI, and
            // size by DPI. Inserting a column without adding a subitem at the same position shifts
            // every later value.
            DataGridViewColumn keyHeader = new DataGridViewColumn();
            keyHeader.HeaderText = "ID ";
            keyHeader.Name = "Key";
            keyHeader.Tag = "Key";

            DataGridViewColumn nameHeader = new DataGridViewColumn();
            nameHeader.HeaderText = FrameworkStrings.NAME;
            nameHeader.Name = m_nameHeaderKey;
            nameHeader.Tag = "MaterialName";

            DataGridViewColumn textuteNeamHeader = new DataGridViewColumn();
            textuteNeamHeader.HeaderText = "Texture Name";
            textuteNeamHeader.Name = m_textureNameHeaderKey;
            textuteNeamHeader.Tag = "TextureName";

            DataGridViewColumn colorHeader = new DataGridViewColumn();
            colorHeader.HeaderText = "Color";
            colorHeader.Name = m_materialColorHeaderKey;
            colorHeader.Tag = "MaterialColor";

            DataGridViewColumn cWidthMmHeader = new DataGridViewColumn();
            cWidthMmHeader.HeaderText = "Width (mm)";
            cWidthMmHeader.Name = m_WidthHeaderKey;
            cWidthMmHeader.Tag = "RealWidth_mm";

            DataGridViewColumn cHeightMmHeader = new DataGridViewColumn();
            cHeightMmHeader.HeaderText = "Height (mm)";
            cHeightMmHeader.Name = m_HeightHeaderKey;
            cHeightMmHeader.Tag = "RealHeight_mm";

            DataGridViewColumn orientationHeader = new DataGridViewColumn();
            orientationHeader.HeaderText = "Orientation";
            orientationHeader.Name = m_OrientationDBHeaderKey;
            orientationHeader.Tag = "OrientationDB";

            DataGridViewColumn repeatTextureHeader = new DataGridViewColumn();
            repeatTextureHeader.HeaderText = "Repeat";
            repeatTextureHeader.Name = m_RepeatTextureHeaderKey;
            repeatTextureHeader.Tag = "RepeatTexture";

            DataGridViewColumn imageFileSize = new DataGridViewColumn();
            imageFileSize.HeaderText = "Image File Size (px)";
            imageFileSize.Name = "ImageFileSize";
            imageFileSize.Tag = "ImageFileSize";

            DataGridViewColumn imageFileDPI = new DataGridViewColumn();
            imageFileDPI.HeaderText = "File DPI";
            imageFileDPI.Name = "DPI";
            imageFileDPI.Tag = "DPI";

            DataGridViewColumn imageFileDPISize = new DataGridViewColumn();
            imageFileDPISize.HeaderText = "Size by DPI (mm)";
            imageFileDPISize.Name = "DPISizeMM";
            imageFileDPISize.Tag = "DPISizeMM";

            var headers = new List<DataGridViewColumn>()
            { keyHeader, nameHeader, textuteNeamHeader, cWidthMmHeader, cHeightMmHeader, orientationHeader, repeatTextureHeader,colorHeader,imageFileSize,imageFileDPI,imageFileDPISize};

            // All columns start read-only and sortable; the six below are then reopened for
            // editing. These are exactly the columns that m_listViewMaterials_ChangedValue writes
            // back.
            foreach (DataGridViewColumn item in headers)
            {
                item.ReadOnly = true;
                item.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            nameHeader.ReadOnly = false;
            textuteNeamHeader.ReadOnly = false;
            cWidthMmHeader.ReadOnly = false;
            cHeightMmHeader.ReadOnly = false;
            orientationHeader.ReadOnly = false;
            repeatTextureHeader.ReadOnly = false;

            m_listViewMaterials.SetDataGridViewColumns(headers, false);
        }

        /// <summary>
        /// Fills the list view item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="mdiFeature">The MDI feature.</param>
        /// <param name="mdiOption">The MDI option.</param>
        void EdititemViewInDetails(ImageListViewItem item, IDMFeature mdiFeature, IDMOption mdiOption)
        {
            // Fills a dependent-features row. The language rule is the same as in
            // RefreshDependentFeatures, and the Tag becomes the feature itself.
            item.SubItems.Clear();

            string name = mdiFeature.Name;
            string iDMDatabaseLanguageID = IDMStringHelper.GetShortLanguageID(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);

            if (CurrentDatabase.Database.Catalog == null || CurrentDatabase.Database.Catalog.ISO_Language_ID.ToLower() != iDMDatabaseLanguageID)
            {
                name = IDMStringHelper.GetVariationTypeName(mdiFeature.FeatureID);
            }

            item.Text = name;
            item.Tag = mdiFeature;
            item.SubItems.Add(mdiOption.OptionKey + ";  " + mdiOption.Name);
        }

        /// <summary>
        /// Edits the itemview in details.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="material">The material.</param>
        void EdititemViewInDetails(ImageListViewItem item, IDMMaterial material)
        {
            // Rebuilds the detail columns from scratch in the header order. The ID is the item
            // text and the rest are subitems, so calling it again on the same item does not append
            // duplicates.
            item.SubItems.Clear();

            item.Text = material.ID;
            item.Tag = material;
            item.SubItems.Add(material.MATERIAL_NAME);
            item.SubItems.Add(material.TextureFileName);
            item.SubItems.Add(material.REAL_MEASUREMENT_X.ToString());
            item.SubItems.Add(material.REAL_MEASUREMENT_Y.ToString());
            item.SubItems.Add(material.TEXTURE_DELIVERED_ORIENTATION);

            item.SubItems.Add(material.TEXTURE_TILE.ToString());

            //hole das materials Color
            string colorString = "";
            // The color is shown as "R; G; B", for example "200; 180; 150", and stays empty when
            // the material has no color.
            if (!material.Color.IsEmpty)
            {
                colorString = material.Color.R + "; " + material.Color.G + "; " + material.Color.B;
            }
            item.SubItems.Add((colorString).ToString());

            // The three image columns keep "---" when the item has no existing image file, which
            // is the case for color-only items, or when reading the file throws.
            string imageSizeByPixel = "---";
            string imageSizeByDPI = "---";
            string imageSizeByDPI_mm = "---";
            try
            {
                if (File.Exists(item.ImageFileName))
                {
                    int w, h;
                    float dpiH, dpiV;
                    ReadImageSize(item.ImageFileName, out w, out h, out dpiH, out dpiV);
                    imageSizeByDPI = dpiH.ToString() + " x " + dpiV.ToString();
                    imageSizeByPixel = w + " x " + h;

                    float resInch_hor = w / dpiV;
                    float resInch_Vor = h / dpiH;

                    // Inches times 2.54 gives centimeters, rounded to two decimals and multiplied
                    // by 10 for millimeters. For example, 1000 px at 100 DPI is 10 inches, 25.4
                    // cm, and 254 mm.
                    double sizeMM_x = Math.Round(resInch_hor * 2.54, 2) * 10;
                    double sizeMM_Y = Math.Round(resInch_Vor * 2.54, 2) * 10;

                    imageSizeByDPI_mm = sizeMM_x.ToString() + " x " + sizeMM_Y.ToString();
                }
            }
            catch
            {
            }

            item.SubItems.Add(imageSizeByPixel);
            item.SubItems.Add(imageSizeByDPI);
            item.SubItems.Add(imageSizeByDPI_mm);
        }

        /// <summary>
        /// Reads texture file and returns its pixel width and height and its resolution
        /// </summary>
        /// <param name="textureFilePath"></param>
        public static void ReadImageSize(string textureFilePath, out int imageWidthPX, out int imageHeightPX, out float imageDPIWidth, out float imageDPIHeight)
        {
            // Opened read-only with FileShare.Read so the image can be inspected while other
            // readers hold it. FromStream with validateImageData false reads the size and
            // resolution without checking the whole pixel data, and both the image and the stream
            // are disposed before returning.
            using (FileStream fs = new FileStream(textureFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var image = System.Drawing.Image.FromStream(fs, false, false))
                {
                    Size si = image.Size;
                    imageDPIWidth = image.HorizontalResolution;
                    imageDPIHeight = image.VerticalResolution;
                    imageWidthPX = si.Width;
                    imageHeightPX = si.Height;
                }
            }
        }

        #endregion DATAGRID VIEW
        #region EVENTS

        /// <summary>
        /// Collects the texture names of all materials in the database, skipping color-only ones,
        /// and hands them to the folder scan. Any exception from reading or deleting files is shown
        /// as a message instead of being thrown.
        /// </summary>
        void SearchUnusedTextures()
        {
            // Make map which have all materials
            Dictionary<string, IDMMaterial>.ValueCollection v = IDMDbManager.Instance.GetManufacturerDBManager(CurrentDatabase.Database).MapMaterials.Values;

            List<string> materials = new List<string>();
            foreach (IDMMaterial material in v)
            {
                //ignore materials without textures
                if (!string.IsNullOrEmpty(material.TextureFileName))
                {
                    materials.Add(material.TextureFileName);
                }
            }

            try
            {
                SearchUnusedTextures(materials);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.ToString());
            }
        }

        void m_textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Return in the search box runs the same search as the search button.
            if (e.KeyCode == Keys.Return)
            {
                Search();
            }
        }

        void m_textBoxSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        void m_buttonSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Handles the Click event of the m_buttonEditMaping2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        void m_buttonEditMaterialAttributes_Click(object sender, EventArgs e)
        {
            EditMaterialAttributes();
        }

        /// <summary>
        /// Edits the texture mapping of the selected material
        /// </summary>
        void EditMaterialAttributes()
        {
            // A true result from the writable check ends the operation before the dialog opens.
            if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDatabase))
            {
                return;
            }

            using (new WaitCursor())
            {
                try
                {
                    ShowMaterialPropertiesForm();

                    // Only the selected item is repainted, including its image, so a changed
                    // texture or mapping shows without rebuilding the whole list.
                    if (m_listViewMaterials.SelectedItem?.Tag is IDMMaterial)
                    {
                        m_listViewMaterials.RefreshSingleItem((ImageListViewItem)m_listViewMaterials.SelectedItem, true, false);
                    }
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(ex.Message ?? "");
                }
            }
        }

        #region MATERIALS

        void ShowMaterialPropertiesForm()
        {
            // Works on the selected material itself, not a clone. Nothing opens when no material
            // is selected, and an OK result stores the material through the objects editor.
            TextureMappingForm dialog = new TextureMappingForm();

            IDMMaterial material = m_listViewMaterials.SelectedItem?.Tag as IDMMaterial;
            if (material != null)
            {
                dialog.LoadMaterial(material, CurrentDatabase.Database);

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    IdmObjectsEditor.Instance.UpdateMaterial3(material, CurrentDatabase.Database, true);
                }
                else
                {
                    material.REAL_MEASUREMENT_X = dialog.realWidth;
                    material.REAL_MEASUREMENT_Y = dialog.realHeight;

                    material.CALC_MAPPING_ALGORITM = dialog.mappingAlgorithm;
                    material.MAPPING_SCALE = dialog.mappingScale;
                }
            }
        }

        void Add()
        {
            if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDatabase))
            {
                return;
            }
            // New materials start with orientation "H", a tile count of 1, the database's brand,
            // and the next free material number; the properties dialog then lets the user change
            // them.
            IDMMaterial newMaterial = new IDMMaterial();

            newMaterial.TEXTURE_DELIVERED_ORIENTATION = "H";
            newMaterial.TEXTURE_TILE = 1;
            newMaterial.BrandID = CurrentDatabase.BrandID;
            newMaterial.MATERIAL_NO = IdmObjectsEditor.Instance.GetNextMaterialId(CurrentDatabase.Database).ToString();

            MaterialPropertiesForm dialog = new MaterialPropertiesForm();

            dialog.LoadMaterial(newMaterial, CurrentDatabase, false);

            // On OK, the dialog writes its fields into newMaterial before it is added to the
            // database. The list is then rebuilt with the new material selected; on Cancel nothing
            // is stored.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                dialog.SaveMaterial();
                IdmObjectsEditor.Instance.AddMaterial3(newMaterial, CurrentDatabase.Database);

                Search(newMaterial);
            }
        }

        /// <summary>
        /// Stores a value edited in the details view in the material of the item
        /// </summary>
        void m_listViewMaterials_ChangedValue(ImageListViewItem item, DataGridViewColumn column, object value)
        {
            if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDatabase))
            {
                return;
            }

            // The value arrives from the grid cell; the column's Name decides which property it
            // goes into.
            IDMMaterial material = item?.Tag as IDMMaterial;
            if (material == null)
            {
                PritezaMessageBox.Show("Material is not selected");
                return;
            }

            using (new WaitCursor())
            {
                if (column.Name == m_nameHeaderKey)
                {
                    material.MATERIAL_NAME = value as string;
                }
                else if (column.Name == m_OrientationDBHeaderKey)
                {
                    material.TEXTURE_DELIVERED_ORIENTATION = value as string;
                }
                else if (column.Name == m_textureNameHeaderKey)
                {
                    // Texture names are stored in upper case, matching the case-insensitive
                    // lookups used elsewhere.
                    material.TextureFileName = (value as string).ToUpper();
                }
                else if (column.Name == m_WidthHeaderKey)
                {
                    // A failed parse leaves 0, so text like "abc" or "-5" stores 0, while "1200"
                    // stores 1200. Height and repeat follow the same rule.
                    uint width;
                    uint.TryParse(value as string, out width);
                    material.REAL_MEASUREMENT_X = width;
                }
                else if (column.Name == m_HeightHeaderKey)
                {
                    uint height;
                    uint.TryParse(value as string, out height);
                    material.REAL_MEASUREMENT_Y = height;
                }
                else if (column.Name == m_RepeatTextureHeaderKey)
                {
                    uint tile;
                    uint.TryParse(value as string, out tile);
                    material.TEXTURE_TILE = tile;
                }

                // Saved for every edited column, including ones not matched above; listeners are
                // notified afterwards.
                IdmObjectsEditor.Instance.UpdateMaterial3(material, CurrentDatabase.Database, true);

                MaterialChanged?.Invoke(this, material);
            }
        }

        /// <summary>
        /// Edits the properties of the selected material
        /// </summary>
        void EditMaterial()
        {
            IDMMaterial selectedMaterial = m_listViewMaterials.SelectedItem?.Tag as IDMMaterial;
            if (selectedMaterial == null)
            {
                PritezaMessageBox.Show("Please select the material!\n", PritezaMessageBoxTypes.Warning);
                return;
            }

            // The dialog edits a clone, so Cancel leaves the listed material unchanged.
            IDMMaterial editedMaterial = selectedMaterial.Clone();

            MaterialPropertiesForm dialog = new MaterialPropertiesForm();
            dialog.LoadMaterial(editedMaterial, CurrentDatabase, true);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The writable check runs only after OK; a true result drops the edits, and
                // neither the database nor the list changes.
                if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDatabase))
                {
                    return;
                }

                dialog.SaveMaterial();
                IdmObjectsEditor.Instance.UpdateMaterial3(editedMaterial, CurrentDatabase.Database, true);
                // After saving, the clone's values are copied into the original object so the
                // item's Tag stays the same instance, and the item is then refreshed in place
                // instead of re-searched.
                selectedMaterial.Assign(editedMaterial);

                RefreshSelectedItem();

                MaterialChanged?.Invoke(this, editedMaterial);
            }
        }

        /// <summary>
        /// Refreshes the selected material item on the material items view
        /// </summary>
        public void RefreshSelectedItem()
        {
            // Only the first selected item is refreshed, because of the break; its image is
            // reloaded and its detail columns rebuilt.
            foreach (ImageListViewItem item in m_listViewMaterials.SelectedItems)
            {
                IDMMaterial currentMaterial = item.Tag as IDMMaterial;

                System.Drawing.Image material = GetImageFromMaterial(currentMaterial);
                if (material != null)
                {
                    item.SetImage(material);
                }
                if (currentMaterial != null)
                {
                    EdititemViewInDetails(item, currentMaterial);
                }
                m_listViewMaterials.RefreshItem(item);
                break;
            }

            m_listViewMaterials.Invalidate();
        }

        /// <summary>
        /// Deletes the selected materials
        /// </summary>
        void RemoveMaterial()
        {
            if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDatabase))
            {
                return;
            }

            // The user must confirm with Yes before anything is deleted.
            if (PritezaMessageBox.Show(DrametroResourceStrings.ALL_DATA_OF_SELECTED_OBJECTs_WILL_BE_LOST + "!\n" + DrametroResourceStrings.ARE_YOU_SURE, PritezaMessageBoxTypes.YesNoWarning) != DialogResult.Yes)
            {
                return;
            }
            using (new WaitCursor())
            {
                List<IDMMaterial> removeMaterials = new List<IDMMaterial>();
                // All selected materials are collected and deleted in one call, and the list is
                // then rebuilt without any selection.
                foreach (ImageListViewItem item in m_listViewMaterials.SelectedItems)
                {
                    IDMMaterial currentMaterial = item.Tag as IDMMaterial;
                    if (currentMaterial != null)
                    {
                        removeMaterials.Add(currentMaterial);
                    }
                }
                IdmObjectsEditor.Instance.DeleteMaterials(removeMaterials, CurrentDatabase.Database);
                Search();
            }
        }

        #endregion MATERIALS

        private void m_buttonShowDependencyItems_Click(object sender, EventArgs e)
        {
            // The button's checked state is toggled here in code. While the panel is visible,
            // selection changes keep the dependent list up to date, and it is refreshed once each
            // time the panel is shown.
            if (!m_buttonShowDependencyItems.Checked)
            {
                m_buttonShowDependencyItems.Checked = true;
                m_panelRight.Visible = true;
                RefreshDependentFeatures();
            }
            else
            {
                m_buttonShowDependencyItems.Checked = false;
                m_panelRight.Visible = false;
            }
        }

        void m_buttonZoomOut_Click(object sender, EventArgs e)
        {
            // Zoom changes only the materials list, not the dependent-features list.
            m_listViewMaterials.ZoomOut();
        }

        void m_buttonZoomIn_Click(object sender, EventArgs e)
        {
            m_listViewMaterials.ZoomIn();
        }

        void m_buttonAddMaterial_Click(object sender, EventArgs e)
        {
            Add();
        }

        void m_buttonEdit_Click(object sender, EventArgs e)
        {
            EditMaterial();
        }

        void m_buttonDelete_Click(object sender, EventArgs e)
        {
            RemoveMaterial();
        }

        void m_listViewMaterials_DoubleClick(object sender, EventArgs e)
        {
            EditMaterial();
        }

        void m_buttonExportCsv_Click(object sender, EventArgs e)
        {
            // Exports exactly the items currently listed, which is the searched and filtered
            // subset, in list order.
            List<IDMMaterial> materials = new List<IDMMaterial>();
            foreach (ImageListViewItem item in m_listViewMaterials.Items)
            {
                materials.Add(item.Tag as IDMMaterial);
            }
            MaterialCsvTransfer.ExportMaterialsToCsv(CurrentDatabase.Database, materials);
        }

        void m_buttonImportCsv_Click(object sender, EventArgs e)
        {
            if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDatabase))
            {
                return;
            }
            using (new WaitCursor())
            {
                // After the import, the list is rebuilt so imported materials appear; no item is
                // selected.
                MaterialCsvTransfer.ImportMaterialsFromCsv(CurrentDatabase.Database);
                Search();
            }
        }

        #region CONTEXTMENU STRIP

        void m_contextMenuMaterialListView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Menu states are recomputed each time the menu opens. Copy needs a selection, while
            // the editing entries also need a database that is not read-only. "Set Real Size"
            // needs the details view, whose columns it reads.
            m_menuItemCopyMaterial.Enabled = m_listViewMaterials.SelectedItems.Count > 0;
            m_menuItemAddNewMaterial.Enabled = !CurrentDatabase.IsReadOnly;
            m_menuItemCreateMaterialFromFiles.Enabled = !CurrentDatabase.IsReadOnly;
            m_menuItemPasteMaterial.Enabled = (!CurrentDatabase.IsReadOnly && CopyMaterials != null && CopyMaterials.Count > 0);
            m_menuItemDeleteMaterial.Enabled = (!CurrentDatabase.IsReadOnly && m_listViewMaterials.SelectedItems.Count > 0);
            m_menuItemSetRealSizeFromFileDPI.Enabled = m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.DETAILS;
        }

        void m_menuItemCopyMaterial_Click(object sender, EventArgs e)
        {
            // Replaces the shared copy list with references to the selected materials. Cloning
            // happens only at paste time, so changes made before pasting carry over.
            CopyMaterials.Clear();

            foreach (ImageListViewItem item in m_listViewMaterials.SelectedItems)
            {
                IDMMaterial currentMaterial = item.Tag as IDMMaterial;
                if (currentMaterial != null)
                {
                    CopyMaterials.Add(currentMaterial);
                }
            }
        }

        void m_menuItemPasteMaterial_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                PasteMaterials();
            }
        }

        void PasteMaterials()
        {
            if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDatabase))
            {
                return;
            }

            IDMMaterial pastedMaterial = null;
            // Each copied material is cloned with a new material number and this database's ID as
            // its brand. Its texture file is copied only when it came from another brand, because
            // materials in the same database can share the file.
            foreach (IDMMaterial currentMaterial in CopyMaterials)
            {
                IDMMaterial newMaterial = currentMaterial.Clone();
                newMaterial.MATERIAL_NO = IdmObjectsEditor.Instance.GetNextMaterialId(CurrentDatabase.Database).ToString();
                newMaterial.BrandID = CurrentDatabase.Database.ID;
                if (currentMaterial.BrandID != CurrentDatabase.Database.ID)
                {
                    CopyTextureFile(currentMaterial, newMaterial, CurrentDatabase.Database);
                }
                IdmObjectsEditor.Instance.AddMaterial3(newMaterial, CurrentDatabase.Database);

                pastedMaterial = newMaterial;
            }
            // The list is rebuilt with only the last pasted material selected.
            Search(pastedMaterial);
        }

        public static void CopyTextureFile(IDMMaterial originalMaterial, IDMMaterial copiedMaterial, IDMDatabaseInfo newDatabase)
        {
            if (originalMaterial.TextureFileName == null)
                return;

            // The source texture is taken from <database path>\<original BrandID>\images, so the
            // brand ID doubles as the database folder name. A missing source file leaves the
            // copy's texture name unchanged and copies nothing.
            string source = Path.Combine(Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath, originalMaterial.BrandID, "images");
            source = Path.Combine(source, originalMaterial.TextureFileName);

            if (File.Exists(source))
            {
                CopyTextureToDatabase(source, copiedMaterial, newDatabase);
            }
        }

        public static void CopyTextureToDatabase(string textureFile, IDMMaterial materialAfterCopy, IDMDatabaseInfo newDatabase)
        {
            // CopyTexturesToDatabaseFolder return FALSE if Material already exist, its later generate unique ID. 
            if (!IDMMaterialHelper.CopyTexturesToDatabaseFolder(textureFile, materialAfterCopy, newDatabase))
            {
                Guid guid = Guid.NewGuid();
                // The retry name keeps the extension and inserts 7 hex characters from a new GUID.
                // In the "X" format these follow the leading "{0x", so "wood.jpg" becomes
                // something like "wood - Copy (1A2B3C4).jpg". The result of the second copy
                // attempt is not checked.
                materialAfterCopy.TextureFileName = Path.GetFileNameWithoutExtension(materialAfterCopy.TextureFileName) + " - Copy (" + guid.ToString("X").Substring(3, 7) + ")" + Path.GetExtension(materialAfterCopy.TextureFileName);

                IDMMaterialHelper.CopyTexturesToDatabaseFolder(textureFile, materialAfterCopy, newDatabase);
            }
        }

        void m_menuItemDeleteMaterial_Click(object sender, EventArgs e)
        {
            RemoveMaterial();
        }

        #endregion CONTEXTMENU STRIP

        #region DRAG DROP
        private void m_listViewMaterials_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DragDropItems();
        }

        void DragDropItems()
        {
            // A single selection is dragged as one material object, and several are dragged as a
            // List of materials. In both cases DragMaterialItems holds the same materials for any
            // receiver that reads it.
            DragMaterialItems.Clear();

            if (m_listViewMaterials.SelectedItems.Count == 1)
            {
                IDMMaterial material = m_listViewMaterials.SelectedItems.FirstOrDefault().Tag as IDMMaterial;

                DragMaterialItems.Add(material);

                PictureDragDrop.DoDragDrop(material, DragDropEffects.Link);
            }
            else if (m_listViewMaterials.SelectedItems.Count > 1)
            {
                List<IDMMaterial> items = new List<IDMMaterial>();

                foreach (ImageListViewItem item in m_listViewMaterials.SelectedItems)
                {
                    IDMMaterial material = item.Tag as IDMMaterial;
                    items.Add(material);
                }

                DragMaterialItems.AddRange(items);
                
                m_listViewMaterials.DoDragDrop(items, DragDropEffects.Link);
            }

        }

        /// <summary>
        /// Handles the DragOver event of the m_listViewMaterials control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DragEventArgs" /> instance containing the event data.</param>
        void m_listViewMaterials_DragOver(object sender, DragEventArgs e)
        {
            // Drops are refused while no database is shown or the database is read-only.
            if (CurrentDatabase == null || CurrentDatabase.IsReadOnly)
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                SetDragEffect(sender, e);
            }
        }

        /// <summary>
        /// Checks if something valid is dragged/dropped
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DragEventArgs" /> instance containing the event data.</param>
        public static void SetDragEffect(object sender, DragEventArgs e)
        {
            // Accepts the drag when at least one dropped file is a compatible texture. Material
            // drags started inside this list carry no file list, so dropping them back here is
            // refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                if (files != null)
                {
                    foreach (string file in files)
                    {
                        if (DragDropHandler.IsCompatibleTextureFile(file))
                        {
                            e.Effect = DragDropEffects.Copy;
                            return;
                        }
                    }
                }
            }

            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Handles the DragDrop event of the m_listViewMaterials control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DragEventArgs" /> instance containing the event data.</param>
        void m_listViewMaterials_DragDrop(object sender, DragEventArgs e)
        {
            using (new WaitCursor())
            {
                ProcessDroppedFiles(e);
            }
        }

        void ProcessDroppedFiles(DragEventArgs e)
        {
            // A true result from the writable check ends the drop before any material is created.
            if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDatabase))
            {
                return;
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                ProcessMaterialsFromFiles(files);
            }
        }

        void ProcessMaterialsFromFiles(string[] files)
        {
            List<IDMMaterial> newMaterials = new List<IDMMaterial>();
            foreach (string file in files)
            {
                // Each file is handled in its own try block, so one failing file does not stop the
                // rest; missing or incompatible files are skipped.
                try
                {
                   
                    if (!File.Exists(file))
                    {
                        continue;
                    }

                    if (DragDropHandler.IsCompatibleTextureFile(file))
                    {
                        IDMMaterial newMaterial = CreateMaterialFromFile(file, CurrentDatabase.Database);
                        newMaterials.Add(newMaterial);
                    }
                }
                catch (Exception)
                {
                }
            }
            // Rebuilds the list with all newly created materials selected. CreateMaterialFromFile
            // can return null, and Search skips null entries when selecting.
            Search(newMaterials);
        }

        public static IDMMaterial CreateMaterialFromFile(string filePath, IDMDatabaseInfo database)
        {
            IDMMaterial newMaterial = null;
            try
            {
                if (!File.Exists(filePath))
                {
                    return null;
                }

                if (!DragDropHandler.IsCompatibleTextureFile(filePath))
                {
                    return null;
                }

                newMaterial = new IDMMaterial();
                // The material name is the file name without extension and the texture name is the
                // file name, for example "Marble_White.png" gives the name "Marble_White".
                // CopyTextureToDatabase may rename the texture if that name already exists.
                newMaterial.MATERIAL_NO = IdmObjectsEditor.Instance.GetNextMaterialId(database).ToString();
                newMaterial.MATERIAL_NAME = Path.GetFileNameWithoutExtension(filePath);
                newMaterial.TextureFileName = Path.GetFileName(filePath);
                newMaterial.BrandID = database.ID;

                CopyTextureToDatabase(filePath, newMaterial, database);

                int w, h;
                float dpiH, dpiV;
                // The real measurements are set to the pixel size, so a 2048×1024 image gets 2048
                // and 1024 until the user changes them.
                ReadImageSize(filePath, out w, out h, out dpiH, out dpiV);
                newMaterial.REAL_MEASUREMENT_X = (uint)w;
                newMaterial.REAL_MEASUREMENT_Y = (uint)h;
                newMaterial.TEXTURE_TILE = 1;
                newMaterial.TEXTURE_DELIVERED_ORIENTATION = "H";

                // Any exception is swallowed. The material object is still returned if it was
                // created, even when a later step, such as the database add, did not finish.
                IdmObjectsEditor.Instance.AddMaterial3(newMaterial, database);
            }
            catch (Exception)
            {

            }


            return newMaterial;
        }

        void m_listViewMaterials_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // The dependent list is rebuilt only while its panel is visible; listeners are
                // then told about the new selection, or null when nothing is selected.
                if (m_panelRight.Visible)
                {
                    RefreshDependentFeatures();
                }
                IDMMaterial selectedMaterial = m_listViewMaterials.SelectedItem?.Tag as IDMMaterial;

                if (MaterialChanged != null)
                {
                    MaterialChanged(sender, selectedMaterial);
                }
            }
        }

        #endregion DRAG DROP

        void m_menuItemAddNewMaterial_Click(object sender, EventArgs e)
        {
            Add();
        }

        void m_menuItemCreateMaterialFromFiles_Click(object sender, EventArgs e)
        {
            if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDatabase))
            {
                return;
            }

            // The dialog's filter offers jpg, jpeg, png and bmp files. The chosen files go through
            // the same path as dropped files.
            if (m_openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string[] files = m_openFileDialog.FileNames;
                ProcessMaterialsFromFiles(files);
            }
        }

        void m_menuItemEditTextureMapping_Click(object sender, EventArgs e)
        {
            EditMaterialAttributes();
        }

        void m_menuItemDeleteUnusedTextures_Click(object sender, EventArgs e)
        {
            // The wait cursor covers both the folder scan and the confirmation and deletion that
            // follow it.
            using (new WaitCursor())
            {
                SearchUnusedTextures();
            }
        }

        void m_menuItemMaterialPropertis_Click(object sender, EventArgs e)
        {
            EditMaterial();
        }

        void m_menuItemSetRealMeasurementFromFileDPI_Click(object sender, EventArgs e)
        {
            if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDatabase))
            {
                return;
            }
            using (new WaitCursor())
            {
                List<IDMMaterial> materials = new List<IDMMaterial>();
                // Reads the "Size by DPI (mm)" column text, such as "254 x 127", splits it at 'x',
                // and truncates each part to an unsigned integer, giving a width of 254 and a
                // height of 127. Items showing "---" split into one part and are skipped.
                foreach (ImageListViewItem item in m_listViewMaterials.SelectedItems)
                {
                    IDMMaterial selectedMaterial = item.Tag as IDMMaterial;

                    if (selectedMaterial != null)
                    {
                        materials.Add(selectedMaterial);
                        if (item.SubItems.Count >= 10)
                        {
                            //hole DPI size aus dem Hardcore item value 
                            string[] values = item.SubItems[10].Text.Split('x');
                            if (values.Length < 2)
                            {
                                continue;
                            }
                            uint w = (uint)IDMManufacturerDBManager.ParseDouble(values[0].Trim());
                            selectedMaterial.REAL_MEASUREMENT_X = w;
                            uint h = (uint)IDMManufacturerDBManager.ParseDouble(values[1].Trim());
                            selectedMaterial.REAL_MEASUREMENT_Y = h;

                            IdmObjectsEditor.Instance.UpdateMaterial3(selectedMaterial, CurrentDatabase.Database, true);
                        }
                    }
                }
                // The list is rebuilt with every selected material still selected, so the new
                // measurements appear in the details columns.
                Search(materials);
            }
        }
        #endregion EVENTS
        #endregion METHODS
    }
}
