/*
 * Hosts a browsable, filterable list of the materials in one DrametroDatabase, plus the actions
 * that change them. The constructor fills the material-type filter. SetDatabase then runs
 * InitializeControls once, stores CurrDatabase, loads it and calls LoadMaterials. LoadMaterials
 * rebuilds the list from the database's material map using the search text, the type filter and
 * the view mode, and can reselect given materials. Add, edit, delete, paste, merge and auto-merge
 * write through DrametroDbService and then call LoadMaterials again. The static CopyMaterials list
 * is a clipboard shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;

namespace SanitaryBrowser
{
    /// <summary>
    /// Material library browser for one DrametroDatabase: filtered thumbnail or detail list, editing,
    /// clipboard, dependency panel, merging and texture cleanup.
    /// </summary>
    public class MaterialListViewControl : UserControl
    {
        /// <summary>
        /// Set only after InitializeControls finishes without an exception, so a failed attempt is
        /// retried on the next SetDatabase call.
        /// </summary>
        private bool m_controlsInitialized;
        /// <summary>
        /// True while the constructor and FillViewModes fill the combo boxes, so OnViewModeChanged
        /// ignores the SelectedIndexChanged events these programmatic changes raise.
        /// </summary>
        private bool m_isUpdating;

        /// <summary>
        /// Public delegate field invoked from OnListSelectionChanged with the first selected
        /// material, or with null when the selection is empty.
        /// </summary>
        public EventHandler<Material> MaterialSelected;

        /// <summary>
        /// Static, so a copy made in one instance can be pasted in another. It holds Material
        /// references from the source database; the real copy happens only in PasteMaterials, so
        /// materials paste in the state they have at that time.
        /// </summary>
        public static List<Material> CopyMaterials { get; set; } = new List<Material>();

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Each item's Tag holds its Material, and every selection lookup in this class reads the
        /// material back from Tag.
        /// </summary>
        private Priteza.Framework.Skin.Controls.ImageListView m_listViewMaterials;
        private Panel m_panelTop;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxViewMode;
        private Label m_labelViewMode;
        private Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl m_textBoxQuickSearch;
        private Label m_labelSearch;
        private OpenFileDialog m_openFileDialog;
        private ContextMenuStrip m_contextMenuMaterialListView;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemAddNewMaterial;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemCreateMaterialFromFiles;
        private ToolStripSeparator m_separator2;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemCopyMaterial;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemPasteMaterial;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemDeleteMaterial;
        private ToolStripSeparator m_separator1;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemDeleteUnusedTextures;
        private ToolStripSeparator m_separator3;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemMaterialProperties;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDelete;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonEdit;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelMaterialType;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxMaterialTypes;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonShowDependentObjects;
        private Panel m_panelRight;
        private Splitter m_splitterRight;
        private DrametroDependentObjectsListControl m_drametroDependentObjectsListControl;
        private ToolStripSeparator m_separator4;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemMergeMaterials;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemAutoMergeMaterials;

        /// <summary>
        /// Exceptions during construction are swallowed, and the finally block resets m_isUpdating
        /// even then, so the view-mode handler is not left disabled.
        /// </summary>
        public MaterialListViewControl()
        {
            try
            {
                m_isUpdating = true;

                InitializeComponent();
                // The quick-search TextChanged handler is wired here rather than in
                // InitializeComponent; it returns early while DissableQuickSearch is set.
                m_textBoxQuickSearch.TextChanged += OnQuickSearchTextChanged;

                // No item is selected after filling, so SelectedItem is null and LoadMaterials
                // applies no type filter until the user picks a type.
                FillMaterialTypes();
            }
            catch (Exception)
            {
            }
            finally
            {
                m_isUpdating = false;
            }
        }

        /// <summary>
        /// Null until SetDatabase receives a DrametroDatabase; LoadMaterials, paste, edit, delete
        /// and merge all dereference it.
        /// </summary>
        private Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase CurrDatabase { get; set; }
        private MaterialMap MapMaterials { get; set; }

        /// <summary>
        /// Set only inside ClearQuickSearch, so blanking the text there does not trigger a list
        /// rebuild through OnQuickSearchTextChanged.
        /// </summary>
        public bool DissableQuickSearch { get; private set; }

        /// <summary>
        /// Index 0 is a plain string, not a MaterialTypeItem. LoadMaterials reads SelectedItem with
        /// "as MaterialTypeItem", so choosing that entry gives null and turns the type filter off.
        /// Catalog items follow in the order GetMaterialCatalog returns them.
        /// </summary>
        void FillMaterialTypes()
        {
            m_comboBoxMaterialTypes.BeginUpdate();
            m_comboBoxMaterialTypes.Items.Clear();

            List<MaterialTypeItem> materialTypes = new List<MaterialTypeItem>();
            materialTypes.AddRange(SanitaryHelpers.GetMaterialCatalog());

            m_comboBoxMaterialTypes.Items.Add(" - All Materials -");
            foreach (MaterialTypeItem materialTypeItem in materialTypes)
            {
                m_comboBoxMaterialTypes.Items.Add(materialTypeItem);
            }

            m_comboBoxMaterialTypes.EndUpdate();
        }

        /// <summary>
        /// Idempotent once it has succeeded. The steps run in order: icons, then image lists, then
        /// thumbnail mode, then the view-mode combo. FillViewModes sets SelectedIndex, and with
        /// m_isUpdating true that change does not reach LoadMaterials while no database is set.
        /// </summary>
        public void InitializeControls()
        {
            if (m_controlsInitialized)
            {
                return;
            }

            try
            {
                LoadIcons();

                InitializeListView();

                // Thumbnail mode is applied directly before the combo is filled, so list state and
                // combo selection agree without going through OnViewModeChanged.
                SetViewMode(false);
                FillViewModes();

                m_controlsInitialized = true;
            }
            catch (Exception ex)
            {
                // Failures are reported and not rethrown, and m_controlsInitialized stays false.
                Priteza.Framework.Diagnostics.ErrorManager.Report("DrametroMaterialListViewControl::InitControls()", ex);
            }
        }

        /// <summary>
        /// Icons come from the skin manager by id. Menu items take images rather than icons, hence
        /// ToBitmap, and the context menu also gets the skin's renderer style here.
        /// </summary>
        void LoadIcons()
        {
            // Set icons
            m_buttonAddMaterial.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
            m_buttonDelete.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Delete.ico", 32);
            m_buttonEdit.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\EditFile_24.ico", 32);
            m_buttonShowDependentObjects.Icon = Priteza.Framework.Get.SkinManager.GetIconById("RoomEditor\\Objects_Library.ico", 24);

            m_menuItemAddNewMaterial.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\AddPage.ico", 32).ToBitmap();
            m_menuItemPasteMaterial.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\paste.ico", 32).ToBitmap();
            m_menuItemCopyMaterial.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\copy.ico", 32).ToBitmap();
            m_menuItemDeleteMaterial.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
            m_menuItemMaterialProperties.Image = Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\properties.ico", 32).ToBitmap();
            Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenuMaterialListView);
        }

        /// <summary>
        /// Runs InitializeControls lazily and silently clears the quick search first, so the new
        /// database is not filtered by text typed for the previous one. When material is given, it
        /// is selected and scrolled into view after loading.
        /// </summary>
        public void SetDatabase(Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase sanitarydatabase, Material material = null)
        {
            InitializeControls();

            ClearQuickSearch();

            Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase drametroDatabase = sanitarydatabase as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase;
            CurrDatabase = drametroDatabase;
            // A database that is not an DrametroDatabase leaves CurrDatabase null and the list empty.
            // Every later action that uses CurrDatabase depends on this being non-null.
            if (drametroDatabase == null)
            {
                m_listViewMaterials.Clear();
                return;
            }

            // The database is loaded before LoadMaterials reads DrametroDb.Materials.
            CurrDatabase.DrametroDb.LoadDatabase();

            LoadMaterials(material);
        }

        /// <summary>
        /// Offers exactly two modes and selects thumbnails. m_isUpdating keeps the SelectedIndex
        /// assignment from reloading the list.
        /// </summary>
        void FillViewModes()
        {
            m_isUpdating = true;

            m_comboBoxViewMode.BeginUpdate();
            m_comboBoxViewMode.Items.Clear();
            m_comboBoxViewMode.Items.AddRange(new string[]
            {
                Priteza.ElneNo.DrametroResourceStrings.THUMBNAILS,
                Priteza.ElneNo.DrametroResourceStrings.DETAILS
            });

            // IndexOf gives -1 when the resource string is not among the items, so the code falls
            // back to the first entry.
            int thumbnailsIndex = m_comboBoxViewMode.Items.IndexOf(Priteza.ElneNo.DrametroResourceStrings.THUMBNAILS);
            if (thumbnailsIndex == -1)
            {
                thumbnailsIndex = 0;
            }

            m_comboBoxViewMode.SelectedIndex = thumbnailsIndex;
            m_comboBoxViewMode.EndUpdate();

            m_isUpdating = false;
        }

        /// <summary>
        /// Large thumbnails are 120x120 and small images 80x80, both DPI-compensated; the large
        /// list uses 24-bit colour. InitStandardImages runs after the image lists exist.
        /// </summary>
        void InitializeListView()
        {
            m_listViewMaterials.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.ThumbnailsMode;

            m_listViewMaterials.LargeImgList = new ImageList();
            m_listViewMaterials.SetLargeImageSize(Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            (m_listViewMaterials.LargeImgList as ImageList).ColorDepth = ColorDepth.Depth24Bit;

            m_listViewMaterials.SmallImgList = new ImageList();
            (m_listViewMaterials.SmallImgList as ImageList).ImageSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(80, 80));

            m_listViewMaterials.SizeImageOfBothMode = new Size(40, Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(40));

            m_listViewMaterials.InitStandardImages();
            m_listViewMaterials.SetRowHeadersVisibility(false);
        }

        /// <summary>
        /// Details mode (true) clears the images and adds columns. Thumbnail mode (false) also
        /// clears the items. Both branches leave the list to be refilled by the caller, as
        /// OnViewModeChanged does with LoadMaterials.
        /// </summary>
        public void SetViewMode(bool value)
        {
            if (value)
            {
                m_listViewMaterials.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.DetailsMode;
                m_listViewMaterials.SmallImgList.Images.Clear();

                // From here both properties refer to the same ImageList, so clearing LargeImgList
                // on the next line empties what SmallImgList shows as well, and a later switch
                // back to thumbnails clears that single list.
                m_listViewMaterials.SmallImgList = m_listViewMaterials.LargeImgList;
                m_listViewMaterials.LargeImgList.Images.Clear();

                CreateDetailColumns();
            }
            else
            {
                m_listViewMaterials.LargeImgList.Images.Clear();
                m_listViewMaterials.SmallImgList.Images.Clear();
                m_listViewMaterials.Items.Clear();
                m_listViewMaterials.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.ThumbnailsMode;
            }
        }

        /// <summary>
        /// Builds eleven columns whose order must match FillItemDetails: the item text plus ten
        /// sub-items, in the same sequence. Adding or reordering a column requires the same change
        /// there, or values appear under the wrong headers.
        /// </summary>
        private void CreateDetailColumns()
        {
            DataGridViewColumn dataGridViewColumn = new DataGridViewColumn();
            dataGridViewColumn.HeaderText = Priteza.Framework.FrameworkStrings.NAME;
            dataGridViewColumn.Name = "Name";
            dataGridViewColumn.Tag = "Name";

            DataGridViewColumn dataGridViewColumn1 = new DataGridViewColumn();
            dataGridViewColumn1.HeaderText = "MaterialID";
            dataGridViewColumn1.Name = "MaterialID";
            dataGridViewColumn1.Tag = "MaterialID";

            DataGridViewColumn dataGridViewColumn2 = new DataGridViewColumn();
            dataGridViewColumn2.HeaderText = "MaterialTypeID";
            dataGridViewColumn2.Name = "MaterialTypeID";
            dataGridViewColumn2.Tag = "MaterialTypeID";

            DataGridViewColumn dataGridViewColumn3 = new DataGridViewColumn();
            dataGridViewColumn3.HeaderText = "Texture";
            dataGridViewColumn3.Name = "Texture";
            dataGridViewColumn3.Tag = "Texture";

            DataGridViewColumn dataGridViewColumn4 = new DataGridViewColumn();
            dataGridViewColumn4.HeaderText = "RepeatS";
            dataGridViewColumn4.Name = "RepeatS";
            dataGridViewColumn4.Tag = "RepeatS";

            DataGridViewColumn dataGridViewColumn5 = new DataGridViewColumn();
            dataGridViewColumn5.HeaderText = "RepeatT";
            dataGridViewColumn5.Name = "RepeatT";
            dataGridViewColumn5.Tag = "RepeatT";

            DataGridViewColumn dataGridViewColumn6 = new DataGridViewColumn();
            dataGridViewColumn6.HeaderText = "Transparency";
            dataGridViewColumn6.Name = "Transparency";
            dataGridViewColumn6.Tag = "Transparency";

            DataGridViewColumn dataGridViewColumn7 = new DataGridViewColumn();
            dataGridViewColumn7.HeaderText = "AmbientIntensity";
            dataGridViewColumn7.Name = "Transparency";
            dataGridViewColumn7.Tag = "Transparency";

            DataGridViewColumn dataGridViewColumn8 = new DataGridViewColumn();
            dataGridViewColumn8.HeaderText = "Shininess";
            dataGridViewColumn8.Name = "Shininess";
            dataGridViewColumn8.Tag = "Shininess";

            DataGridViewColumn dataGridViewColumn9 = new DataGridViewColumn();
            dataGridViewColumn9.HeaderText = "idealeReflexion";
            dataGridViewColumn9.Name = "idealeReflexion";
            dataGridViewColumn9.Tag = "idealeReflexion";

            DataGridViewColumn dataGridViewColumn10 = new DataGridViewColumn();
            dataGridViewColumn10.HeaderText = "DiffName";
            dataGridViewColumn10.Name = "DiffName";
            dataGridViewColumn10.Tag = "DiffName";

            List<DataGridViewColumn> columns = new List<DataGridViewColumn>
            {
                dataGridViewColumn,
                dataGridViewColumn1,
                dataGridViewColumn2,
                dataGridViewColumn3,
                dataGridViewColumn4,
                dataGridViewColumn5,
                dataGridViewColumn6,
                dataGridViewColumn7,
                dataGridViewColumn8,
                dataGridViewColumn9,
                dataGridViewColumn10
            };

            // All columns are read-only and sort automatically on header click.
            foreach (DataGridViewColumn column in columns)
            {
                column.ReadOnly = true;
                column.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            m_listViewMaterials.SetDataGridViewColumns(columns, false);
        }

        /// <summary>
        /// Clears the sub-items, then writes the name as item text, stores the material in Tag and
        /// appends the sub-items in column order. Only the texture's file name is shown; for
        /// example "C:\\lib\\MAT\\oak.jpg" is displayed as "oak.jpg".
        /// </summary>
        private void FillItemDetails(Priteza.Framework.Skin.Controls.ImageListViewItem imageListViewItem, Material material)
        {
            imageListViewItem.SubItems.Clear();
            ((ListViewItem)imageListViewItem).Text = material.Bezeichnung;
            ((ListViewItem)imageListViewItem).Tag = material;

            ((ListViewItem)imageListViewItem).SubItems.Add(material.MaterialID.ToString());
            ((ListViewItem)imageListViewItem).SubItems.Add(material.MaterialTyp_ID.ToString());

            ((ListViewItem)imageListViewItem).SubItems.Add(System.IO.Path.GetFileName(material.Texture));

            // A true RepeatS shows a check mark and false leaves the cell empty; RepeatT below
            // works the same way.
            string repeatSMark = "";
            if (material.RepeatS)
            {
                repeatSMark = "✔\uFE0F";
            }

            ((ListViewItem)imageListViewItem).SubItems.Add(repeatSMark);

            string repeatTMark = "";
            if (material.RepeatT)
            {
                repeatTMark = "✔\uFE0F";
            }

            ((ListViewItem)imageListViewItem).SubItems.Add(repeatTMark);

            ((ListViewItem)imageListViewItem).SubItems.Add(material.Definition.Transparency.ToString());
            ((ListViewItem)imageListViewItem).SubItems.Add(material.Definition.AmbientIntensity.ToString());
            ((ListViewItem)imageListViewItem).SubItems.Add(material.Definition.Shininess.ToString());
            ((ListViewItem)imageListViewItem).SubItems.Add(material.Definition.IdealeReflexion.ToString());
            ((ListViewItem)imageListViewItem).SubItems.Add(material.Definition.Name.ToString());
        }

        /// <summary>
        /// Wraps a single material in a list so LoadMaterials can reselect it. Passing null means
        /// nothing is reselected and the list scrolls to the top.
        /// </summary>
        private void LoadMaterials(Material material = null)
        {
            List<Material> oldMaterials = null;
            if (material != null)
            {
                oldMaterials = new List<Material>
                {
                    material
                };
            }

            LoadMaterials(CurrDatabase.DrametroDb.Materials, oldMaterials);
        }

        /// <summary>
        /// Used after pasting, where several materials should end up selected.
        /// </summary>
        private void LoadMaterials(List<Material> oldMaterials)
        {
            LoadMaterials(CurrDatabase.DrametroDb.Materials, oldMaterials);
        }

        /// <summary>
        /// Rebuilds the whole list from the given map. A null map leaves the list empty. Each entry
        /// must pass both the name filter and the type filter, and gets a new MaterialListItem with
        /// a 256x256 DPI-compensated thumbnail size. An entry is selected when its MaterialID
        /// equals the ID of any material in oldMaterials.
        /// </summary>
        private void LoadMaterials(MaterialMap materials, List<Material> oldMaterials = null)
        {
            m_listViewMaterials.Clear();
            if (materials == null)
            {
                return;
            }

            m_listViewMaterials.BeginUpdate();

            // Trimmed and lowered, so typing "  Oak " matches a material named "Dark OAK veneer"
            // through Contains on its lowered name. An empty box passes every material.
            string searchText = m_textBoxQuickSearch.Text.ToLower(System.Globalization.CultureInfo.InvariantCulture).Trim();
            // Null both for the "- All Materials -" string and when nothing is selected; in both
            // cases every type passes.
            MaterialTypeItem materialTypeItem = m_comboBoxMaterialTypes.SelectedItem as MaterialTypeItem;

            foreach (object entry in materials.Values)
            {
                Material material = entry as Material;

                if (string.IsNullOrEmpty(searchText) || material.Bezeichnung.ToLower().Contains(searchText))
                {
                    if (materialTypeItem == null || materialTypeItem.MaterialTypeID == material.MaterialTyp_ID)
                    {
                        Size thumbnailSize = new Size(Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(256), Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(256));
                        MaterialListItem item = new MaterialListItem(CurrDatabase, material, thumbnailSize);
                        ((ListViewItem)item).Tag = material;

                        // Detail sub-items are filled only outside thumbnail mode. Switching modes
                        // goes through OnViewModeChanged, which reloads, so items are never left
                        // without them.
                        if (m_listViewMaterials.ViewMode != Priteza.Framework.Skin.Controls.ImageListViewMode.ThumbnailsMode)
                        {
                            FillItemDetails(item, material);
                        }

                        m_listViewMaterials.Items.Add(item);
                        // Matching is by MaterialID, not by reference, so a different object with
                        // the same ID, such as one returned by a paste, is still selected.
                        if (oldMaterials != null)
                        {
                            foreach (Material material2 in oldMaterials)
                            {
                                uint materialID = material.MaterialID;
                                uint? materialID2 = material2?.MaterialID;
                                // The null test stops a null entry in oldMaterials from matching:
                                // its ID becomes null, GetValueOrDefault gives 0, and a material
                                // with ID 0 would otherwise compare equal.
                                if (materialID == materialID2.GetValueOrDefault() & materialID2 != null)
                                {
                                    ((ListViewItem)item).Selected = true;
                                }
                            }
                        }
                    }
                }
            }

            m_listViewMaterials.EndUpdate();

            m_listViewMaterials.Refresh();
            // With a reselection request the selected items are scrolled into view and ScrollToTop
            // is skipped; without one the list starts at the top.
            if (oldMaterials != null)
            {
                m_listViewMaterials.EnsureVisibleSelected();
                return;
            }

            m_listViewMaterials.ScrollToTop();
        }

        /// <summary>
        /// Ignored while m_isUpdating is true. Details mode also calls ZoomOut. Either branch
        /// clears items or images, so the list is always reloaded afterwards, with no selection
        /// kept.
        /// </summary>
        private void OnViewModeChanged(object sender, EventArgs e)
        {
            if (m_isUpdating)
            {
                return;
            }

            if (m_comboBoxViewMode.SelectedItem.ToString() == Priteza.ElneNo.DrametroResourceStrings.DETAILS)
            {
                SetViewMode(true);
                m_listViewMaterials.ZoomOut();
            }
            else if (m_comboBoxViewMode.SelectedItem.ToString() == Priteza.ElneNo.DrametroResourceStrings.THUMBNAILS)
            {
                SetViewMode(false);
            }

            using (new Priteza.Framework.Util.WaitCursor())
            {
                LoadMaterials((Material)null);
            }
        }

        /// <summary>
        /// The event is raised even when material is null. The dependent-objects panel is refreshed
        /// only while its toggle button is checked, so a hidden panel keeps its old content until
        /// it is shown again.
        /// </summary>
        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                Material material = (m_listViewMaterials.SelectedItems.FirstOrDefault() as ListViewItem)?.Tag as Material;

                MaterialSelected?.Invoke(this, material);
                if (m_buttonShowDependentObjects.Checked && material != null)
                {
                    m_drametroDependentObjectsListControl.ShowMaterial(CurrDatabase.DrametroDb, material);
                }
            }
        }

        /// <summary>
        /// The menu item and the Add button both route to AddNewMaterial.
        /// </summary>
        private void OnAddNewMaterialMenuClick(object sender, EventArgs e)
        {
            this.AddNewMaterial();
        }

        /// <summary>
        /// The Properties menu, a double-click and the Edit button all open the same edit path.
        /// </summary>
        private void OnPropertiesMenuClick(object sender, EventArgs e)
        {
            this.EditSelectedMaterial();
        }

        private void OnListDoubleClick(object sender, EventArgs e)
        {
            this.EditSelectedMaterial();
        }

        private void OnAddButtonClick(object sender, EventArgs e)
        {
            this.AddNewMaterial();
        }

        private void OnEditButtonClick(object sender, EventArgs e)
        {
            this.EditSelectedMaterial();
        }

        /// <summary>
        /// The button and the Delete menu item behave the same; DeleteSelectedMaterials opens its
        /// own WaitCursor after the confirmation, nested inside this one.
        /// </summary>
        private void OnDeleteButtonClick(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                this.DeleteSelectedMaterials();
            }
        }

        private void OnDeleteMenuClick(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                this.DeleteSelectedMaterials();
            }
        }

        /// <summary>
        /// Replaces the shared clipboard with the selected materials. Nothing is written to any
        /// database here.
        /// </summary>
        private void OnCopyMenuClick(object sender, EventArgs e)
        {
            CopyMaterials.Clear();
            foreach (Priteza.Framework.Skin.Controls.ImageListViewItem selectedItem in m_listViewMaterials.SelectedItems)
            {
                Material material = (selectedItem as ListViewItem)?.Tag as Material;
                if (material != null)
                {
                    CopyMaterials.Add(material);
                }
            }
        }

        /// <summary>
        /// Any exception from pasting is shown to the user as its message text, and the list is
        /// left as it was.
        /// </summary>
        private void OnPasteMenuClick(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                try
                {
                    this.PasteMaterials();
                }
                catch (Exception ex)
                {
                    Priteza.Framework.UI.PritezaMessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Clears SanitaryCopier's caches before copying. Each source database is resolved from the
        /// material's BrandID through DrametroDBManager; a material whose source is not found is
        /// skipped without a message. The list is reloaded with the pasted materials selected only
        /// if at least one was copied.
        /// </summary>
        private void PasteMaterials()
        {
            SanitaryCopier.ClearCaches();

            List<Material> pastedMaterials = new List<Material>();

            foreach (Material material in CopyMaterials)
            {
                Priteza.Datamodel.Drametro.IDrametroDB fromDrametroDb = Priteza.Datamodel.Drametro.DrametroDBManager.Instance[material.BrandID];
                if (fromDrametroDb != null)
                {
                    // The returned material belongs to the current database and is what the reload
                    // reselects, matched by its MaterialID.
                    Material material2 = SanitaryCopier.CopyMaterial(fromDrametroDb, CurrDatabase.DrametroDb, material, false);
                    pastedMaterials.Add(material2);
                }
            }

            if (pastedMaterials.Count > 0)
            {
                LoadMaterials(pastedMaterials);
            }
        }

        /// <summary>
        /// Returns at once if the database is edit-blocked. The dialog edits a temporary material
        /// with IDs 0, a gray definition and a placeholder name; if the next material ID is 57, the
        /// name is "New Material 57". Cancelling writes nothing.
        /// </summary>
        private void AddNewMaterial()
        {
            if (SanitaryHelpers.IsDrametroDatabaseEditBlocked(CurrDatabase))
            {
                return;
            }

            string placeholderName = "New Material " + DrametroDbService.Instance.NextMaterialId(CurrDatabase.DrametroDb);
            Materialdefinition materialdefinition = new Materialdefinition(0U, placeholderName, "templ", Color.Gray, Color.Black, Color.Black, 0.0, 0.0, 0.0, 0.0);

            Material material = new Material(0U, 0U, materialdefinition, "", placeholderName, true, true);
            MaterialEditDialog dialog = new MaterialEditDialog();
            dialog.LoadMaterial(CurrDatabase, material, false);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // After OK the dialog's values are applied to the temporary material. The
                // definition then gets a fresh ID and is added before the material. The material
                // ID is requested again at this point rather than taken from the placeholder name,
                // and BrandID is set to this database's short name, which PasteMaterials later
                // uses to find the source.
                dialog.SetMaterial(material);
                uint materialDefinitionId = DrametroDbService.Instance.NextMaterialDefinitionId(CurrDatabase.DrametroDb);
                material.Definition.MaterialDefID = materialDefinitionId;
                DrametroDbService.Instance.AddMaterialDefinition2(CurrDatabase.DrametroDb, material.Definition);

                uint materialId = DrametroDbService.Instance.NextMaterialId(CurrDatabase.DrametroDb);
                material.MaterialID = materialId;
                material.BrandID = CurrDatabase.DrametroDb.ShortName;
                DrametroDbService.Instance.AddMaterial2(CurrDatabase.DrametroDb, material);

                LoadMaterials(material);
            }
        }

        /// <summary>
        /// Uses the first selected item and does nothing without one. The edit-blocked check runs
        /// only after the dialog returns OK, so a blocked database can still be viewed in the
        /// dialog, but its changes are discarded.
        /// </summary>
        private void EditSelectedMaterial()
        {
            Material material = (m_listViewMaterials.SelectedItems.FirstOrDefault() as ListViewItem)?.Tag as Material;
            if (material == null)
            {
                return;
            }

            MaterialEditDialog dialog = new MaterialEditDialog();
            dialog.LoadMaterial(CurrDatabase, material, true);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (SanitaryHelpers.IsDrametroDatabaseEditBlocked(CurrDatabase))
                {
                    return;
                }

                dialog.SetMaterial(material);
                // The definition is updated before the material that refers to it; the reload then
                // keeps the edited material selected.
                DrametroDbService.Instance.UpdateMaterialDefinition2(CurrDatabase.DrametroDb, material.Definition);
                DrametroDbService.Instance.UpdateMaterial2(CurrDatabase.DrametroDb, material);

                LoadMaterials(material);
            }
        }

        /// <summary>
        /// Asks for confirmation after the edit-blocked check. Every selected material with
        /// dependent objects or variation items is reported in its own message box and skipped; the
        /// rest are deleted together.
        /// </summary>
        private void DeleteSelectedMaterials()
        {
            if (SanitaryHelpers.IsDrametroDatabaseEditBlocked(CurrDatabase))
            {
                return;
            }

            if (Priteza.Framework.UI.PritezaMessageBox.Show(Priteza.ElneNo.DrametroResourceStrings.ALL_DATA_OF_SELECTED_OBJECTs_WILL_BE_LOST + "!\n" + Priteza.ElneNo.DrametroResourceStrings.ARE_YOU_SURE, Priteza.Framework.UI.PritezaMessageBoxTypes.YesNo, false, null) != DialogResult.Yes)
            {
                return;
            }

            using (new Priteza.Framework.Util.WaitCursor())
            {
                List<Material> deletedMaterials = new List<Material>();
                try
                {
                    foreach (Priteza.Framework.Skin.Controls.ImageListViewItem selectedItem in m_listViewMaterials.SelectedItems)
                    {
                        Material material = (selectedItem as ListViewItem).Tag as Material;
                        if (material != null)
                        {
                            List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> usingObjects = SanitaryHelpers.GetObjectsByMaterial(CurrDatabase.DrametroDb, material);
                            List<VariationPropertyItem> usingVariationItems = SanitaryHelpers.GetMaterialVariationItems(CurrDatabase.DrametroDb, material);
                            if (usingObjects.Count > 0 || usingVariationItems.Count > 0)
                            {
                                Priteza.Framework.UI.PritezaMessageBox.Show(string.Concat(new object[]
                                {
                                    "This material cannot be deleted because it has dependent Objects\\Variatios.\nMaterialID: ",
                                    material.MaterialID,
                                    "; ",
                                    material.Bezeichnung,
                                    "\nDependend objects - ",
                                    usingObjects.Count,
                                    "; Dependend variations - ",
                                    usingVariationItems.Count
                                }));
                            }
                            else
                            {
                                deletedMaterials.Add(material);
                            }
                        }
                    }
                }
                finally
                {
                    // Deleting in finally means materials collected before an exception in the
                    // loop are still removed; the exception then propagates and the reload below
                    // is skipped.
                    if (deletedMaterials.Count > 0)
                    {
                        DrametroDbService.Instance.DeleteMaterials(CurrDatabase.DrametroDb, deletedMaterials);
                    }
                }

                // The list is rebuilt only when something was deleted, and no selection is kept.
                if (deletedMaterials.Count > 0)
                {
                    LoadMaterials((Material)null);
                }
            }
        }

        /// <summary>
        /// Same first-selected lookup as the handlers use; null when nothing is selected.
        /// </summary>
        internal Material GetSelectedMaterial()
        {
            return (m_listViewMaterials.SelectedItems.FirstOrDefault() as ListViewItem)?.Tag as Material;
        }

        /// <summary>
        /// Skipped while ClearQuickSearch is setting the text. After each rebuild, focus is put
        /// back on the search box.
        /// </summary>
        private void OnQuickSearchTextChanged(object sender, EventArgs e)
        {
            if (DissableQuickSearch)
            {
                return;
            }

            using (new Priteza.Framework.Util.WaitCursor())
            {
                this.ApplyQuickSearch();
                m_textBoxQuickSearch.Focus();
            }
        }

        /// <summary>
        /// Without a database there is nothing to filter, so typing before SetDatabase has no
        /// effect.
        /// </summary>
        private void ApplyQuickSearch()
        {
            if (CurrDatabase == null)
                return;
            LoadMaterials((Material)null);
        }

        /// <summary>
        /// The flag is reset in finally, so it cannot stay set if assigning Text throws.
        /// </summary>
        private void ClearQuickSearch()
        {
            try
            {
                DissableQuickSearch = true;
                m_textBoxQuickSearch.Text = "";
            }
            finally
            {
                DissableQuickSearch = false;
            }
        }

        /// <summary>
        /// Each type change rebuilds the list with no reselection.
        /// </summary>
        private void OnMaterialTypeChanged(object sender, EventArgs e)
        {
            LoadMaterials((Material)null);
        }

        private void OnDeleteUnusedTexturesClick(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                this.DeleteUnusedTextures();
            }
        }

        /// <summary>
        /// Collects the texture file names of all materials in the database, not only those shown
        /// after filtering; materials with an empty texture are left out. Exceptions from the
        /// folder scan or from deleting files are shown with their full text.
        /// </summary>
        private void DeleteUnusedTextures()
        {
            List<string> usedTextures = new List<string>();
            foreach (object entry in CurrDatabase.DrametroDb.Materials.Values)
            {
                Material material = entry as Material;
                if (!string.IsNullOrEmpty(material.Texture))
                {
                    usedTextures.Add(System.IO.Path.GetFileName(material.Texture));
                }
            }

            try
            {
                DeleteUnusedTextureFiles(usedTextures);
            }
            catch (Exception ex)
            {
                Priteza.Framework.UI.PritezaMessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Scans only the top level of the database's MAT folder. A file counts as used when its
        /// name equals a collected texture name, ignoring case: a texture "D:\\x\\Wood.JPG" keeps
        /// "wood.jpg" in MAT, whatever folder the texture path names. Files are deleted only after
        /// the user answers Yes.
        /// </summary>
        void DeleteUnusedTextureFiles(List<string> usedTextures)
        {
            // Texture files are looked up in the MAT folder under this database's short name
            // inside the DRAMETRO database path.
            string textureFolder = System.IO.Path.Combine(Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath, CurrDatabase.DrametroDb.ShortName, "MAT");
            // Throws if the folder does not exist; DeleteUnusedTextures catches it and shows the
            // exception.
            string[] files = System.IO.Directory.GetFiles(textureFolder);
            List<string> unusedFiles = new List<string>();
            foreach (string filePath in files)
            {
                string fileName = System.IO.Path.GetFileName(filePath);
                bool isUsed = false;
                foreach (string usedTexture in usedTextures)
                {
                    if (usedTexture.ToUpper() == fileName.ToUpper())
                    {
                        isUsed = true;
                        break;
                    }
                }

                if (!isUsed)
                {
                    unusedFiles.Add(fileName);
                }
            }

            // The question lists every unused file name and is shown even when the count is 0.
            string question = "Found  (" + unusedFiles.Count + ") files to delete. \n Do you want to delete these files? \n";
            foreach (string unusedFile in unusedFiles)
            {
                question = question + "\n" + System.IO.Path.GetFileName(unusedFile);
            }

            if (Priteza.Framework.UI.PritezaMessageBox.Show(question, Priteza.Framework.UI.PritezaMessageBoxTypes.YesNo, false, null) == DialogResult.Yes)
            {
                foreach (string unusedFile in unusedFiles)
                {
                    System.IO.File.Delete(textureFolder + "\\" + unusedFile);
                }
            }
        }

        /// <summary>
        /// Delete, Copy and Properties need at least one selected item. Paste needs a non-empty
        /// shared clipboard; if CopyMaterials were null, null &gt; 0 evaluates to false. The other
        /// items are not changed here.
        /// </summary>
        private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            m_menuItemDeleteMaterial.Enabled = ((CollectionBase)m_listViewMaterials.SelectedItems).Count > 0;
            m_menuItemCopyMaterial.Enabled = ((CollectionBase)m_listViewMaterials.SelectedItems).Count > 0;
            m_menuItemPasteMaterial.Enabled = CopyMaterials?.Count > 0;
            m_menuItemMaterialProperties.Enabled = ((CollectionBase)m_listViewMaterials.SelectedItems).Count > 0;
        }

        /// <summary>
        /// The button's AutoCheck is false, so Checked is toggled by hand here; the panel and
        /// splitter visibility follow it. On showing, the panel is filled for the first selected
        /// material, if any.
        /// </summary>
        private void OnShowDependentObjectsClick(object sender, EventArgs e)
        {
            m_buttonShowDependentObjects.Checked = !m_buttonShowDependentObjects.Checked;
            m_panelRight.Visible = m_buttonShowDependentObjects.Checked;
            m_splitterRight.Visible = m_buttonShowDependentObjects.Checked;

            if (m_buttonShowDependentObjects.Checked)
            {
                Material material = (m_listViewMaterials.SelectedItems.FirstOrDefault() as ListViewItem)?.Tag as Material;
                if (material != null)
                {
                    m_drametroDependentObjectsListControl.ShowMaterial(CurrDatabase.DrametroDb, material);
                }
            }
        }

        private void OnMergeMaterialsClick(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                this.MergeSelectedMaterials();
            }
        }

        /// <summary>
        /// The first selected item is the merge target. Only other selected items for which IsEqual
        /// with the target returns true become candidates; the rest are ignored. For example, if A
        /// is selected with B and C and only B is equal to A, then B is merged and C is left
        /// untouched. Only MaterialVariationItem entries are rewritten; other variation items are
        /// skipped.
        /// </summary>
        private void MergeSelectedMaterials()
        {
            if (SanitaryHelpers.IsDrametroDatabaseEditBlocked(CurrDatabase))
            {
                return;
            }

            Material material = (m_listViewMaterials.SelectedItems.FirstOrDefault() as ListViewItem)?.Tag as Material;

            Priteza.Datamodel.Drametro.IDrametroDB drametroDb = CurrDatabase.DrametroDb;
            List<Material> candidates = new List<Material>();
            foreach (Priteza.Framework.Skin.Controls.ImageListViewItem selectedItem in m_listViewMaterials.SelectedItems)
            {
                Material material2 = (selectedItem as ListViewItem).Tag as Material;
                // Excludes the target itself and keeps each candidate only once.
                if (material2 != material && material.IsEqual(material2) && !candidates.Contains(material2))
                {
                    candidates.Add(material2);
                }
            }

            // Every candidate is added to attemptedMaterials before its references are moved. Once replacement
            // is done, attemptedMaterials is rechecked, so its count is the number of merge attempts.
            List<Material> attemptedMaterials = new List<Material>();
            foreach (Material material3 in candidates)
            {
                // Dependencies are collected before this candidate's references are moved.
                List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> usingObjects = SanitaryHelpers.GetObjectsByMaterial(drametroDb, material3);
                List<VariationPropertyItem> usingVariationItems = SanitaryHelpers.GetMaterialVariationItems(drametroDb, material3);
                attemptedMaterials.Add(material3);

                foreach (Priteza.Datamodel.Architect.SanitaryObjects.ISanitary sanitary in usingObjects)
                {
                    SanitaryHelpers.ReplaceMaterial(sanitary.GetDrametroObjectData().DrametroObject, material3, material);
                }

                foreach (VariationPropertyItem variationPropertyItem in usingVariationItems)
                {
                    MaterialVariationItem materialVariationItem = variationPropertyItem as MaterialVariationItem;
                    if (materialVariationItem != null)
                    {
                        SanitaryHelpers.ApplyMaterialVariation(drametroDb, materialVariationItem, material3, material);
                    }
                }
            }

            List<Material> deletedMaterials = new List<Material>();
            List<Material> stillUsedMaterials = new List<Material>();
            foreach (Material material4 in attemptedMaterials)
            {
                // Dependencies are queried again after replacement. A material that still has
                // objects or variations pointing at it goes into stillUsedMaterials and is kept. Only materials
                // whose references were all moved are deleted.
                List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> remainingObjects = SanitaryHelpers.GetObjectsByMaterial(drametroDb, material4);
                List<VariationPropertyItem> remainingVariationItems = SanitaryHelpers.GetMaterialVariationItems(drametroDb, material4);
                if (remainingObjects.Count > 0 || remainingVariationItems.Count > 0)
                {
                    stillUsedMaterials.Add(material4);
                }
                else
                {
                    deletedMaterials.Add(material4);
                }
            }

            // Called even with an empty list. The reported merge count is the number actually
            // deleted.
            DrametroDbService.Instance.DeleteMaterials(drametroDb, deletedMaterials);
            string message = "Merged " + deletedMaterials.Count + " materials.\n";
            // Equals stillUsedMaterials.Count, because each attempted material lands in exactly
            // one of the two lists.
            int problemCount = attemptedMaterials.Count - deletedMaterials.Count;
            if (problemCount > 0)
            {
                message = message + "Problem merging " + problemCount + " materials.\n";
                foreach (Material material5 in stillUsedMaterials)
                {
                    message = message + material5.ToString() + "\n";
                }
            }

            Priteza.Framework.UI.PritezaMessageBox.Show(message);

            // Reloads with the merge target reselected.
            LoadMaterials(material);
        }

        private void OnAutoMergeMaterialsClick(object sender, EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                this.AutoMergeMaterials();
            }
        }

        /// <summary>
        /// Compares every pair of materials in the whole database, not just those selected or
        /// visible. Each group is keyed by the first material in map order that has equal partners.
        /// With A, B and C equal and D distinct, A's pass yields A: [B, C]; B and C are then
        /// skipped as members, and D forms no group. Members are merged into their key, rechecked
        /// and deleted as in MergeSelectedMaterials.
        /// </summary>
        private void AutoMergeMaterials()
        {
            if (SanitaryHelpers.IsDrametroDatabaseEditBlocked(CurrDatabase))
            {
                return;
            }

            Priteza.Datamodel.Drametro.IDrametroDB drametroDb = CurrDatabase.DrametroDb;
            MaterialMap materials = CurrDatabase.DrametroDb.Materials;
            Dictionary<Material, List<Material>> groups = new Dictionary<Material, List<Material>>();
            HashSet<Material> hashSet = new HashSet<Material>();
            foreach (object entry in materials.Values)
            {
                Material material = entry as Material;
                // A material already placed in a group, as member or key, neither starts a new
                // group nor joins another.
                if (!hashSet.Contains(material))
                {
                    foreach (object otherEntry in materials.Values)
                    {
                        Material material2 = otherEntry as Material;
                        // Members are checked against hashSet too, so a material belongs to at
                        // most one group.
                        if (material != material2 && !hashSet.Contains(material2) && material.IsEqual(material2))
                        {
                            if (!groups.ContainsKey(material))
                            {
                                groups.Add(material, new List<Material>
                                {
                                    material2
                                });
                            }
                            else if (material != material2 && !groups[material].Contains(material2))
                            {
                                groups[material].Add(material2);
                            }

                            if (!hashSet.Contains(material2))
                            {
                                hashSet.Add(material2);
                            }
                        }
                    }

                    // The key is marked only if it found partners; a material without any stays
                    // free to be matched later.
                    if (groups.ContainsKey(material))
                    {
                        hashSet.Add(material);
                    }
                }
            }

            // With no groups nothing is changed, no message is shown and the list is not reloaded.
            if (groups.Count > 0)
            {
                List<Material> mergedMembers = new List<Material>();
                foreach (KeyValuePair<Material, List<Material>> keyValuePair in groups)
                {
                    Material material3 = keyValuePair.Key;
                    foreach (Material material4 in keyValuePair.Value)
                    {
                        if (material4 != material3)
                        {
                            List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> usingObjects = SanitaryHelpers.GetObjectsByMaterial(drametroDb, material4);
                            List<VariationPropertyItem> usingVariationItems = SanitaryHelpers.GetMaterialVariationItems(drametroDb, material4);

                            foreach (Priteza.Datamodel.Architect.SanitaryObjects.ISanitary sanitary in usingObjects)
                            {
                                SanitaryHelpers.ReplaceMaterial(sanitary.GetDrametroObjectData().DrametroObject, material4, material3);
                            }

                            foreach (VariationPropertyItem variationPropertyItem in usingVariationItems)
                            {
                                MaterialVariationItem materialVariationItem = variationPropertyItem as MaterialVariationItem;
                                if (materialVariationItem != null)
                                {
                                    SanitaryHelpers.ApplyMaterialVariation(drametroDb, materialVariationItem, material4, material3);
                                }
                            }

                            // Only members whose references were moved go on to the recheck; keys
                            // are never deleted.
                            mergedMembers.Add(material4);
                        }
                    }
                }

                List<Material> deletedMaterials = new List<Material>();
                List<Material> stillUsedMaterials = new List<Material>();
                // As in MergeSelectedMaterials, a member is deleted only when no objects or
                // variation items still refer to it; otherwise it is listed as a problem.
                foreach (Material material5 in mergedMembers)
                {
                    List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> remainingObjects = SanitaryHelpers.GetObjectsByMaterial(drametroDb, material5);
                    List<VariationPropertyItem> remainingVariationItems = SanitaryHelpers.GetMaterialVariationItems(drametroDb, material5);
                    if (remainingObjects.Count > 0 || remainingVariationItems.Count > 0)
                    {
                        stillUsedMaterials.Add(material5);
                    }
                    else
                    {
                        deletedMaterials.Add(material5);
                    }
                }

                DrametroDbService.Instance.DeleteMaterials(drametroDb, deletedMaterials);
                string message = "Merged " + deletedMaterials.Count + " materials.\n";
                int problemCount = mergedMembers.Count - deletedMaterials.Count;
                if (problemCount > 0)
                {
                    message = message + "Problem merging " + problemCount + " materials.\n";
                    foreach (Material material6 in stillUsedMaterials)
                    {
                        message = message + material6.ToString() + "\n";
                    }
                }

                Priteza.Framework.UI.PritezaMessageBox.Show(message);

                // Reloads with no selection, since materials may have been removed from several
                // groups.
                LoadMaterials((Material)null);
            }
        }
        /// <summary>
        /// The components container owns the context menu, which was created with it, so disposing
        /// it here also disposes the menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls and wires their events; the quick-search
        /// TextChanged is hooked in the constructor instead. WinForms docks children in reverse
        /// order of addition: the top panel takes the top strip, the right panel and then the
        /// splitter take the right edge, and the list fills what remains. The dependent-objects
        /// panel and splitter start hidden.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_buttonShowDependentObjects = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_labelMaterialType = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_comboBoxMaterialTypes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonEdit = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonAddMaterial = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_comboBoxViewMode = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_labelViewMode = new System.Windows.Forms.Label();
            this.m_textBoxQuickSearch = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.m_labelSearch = new System.Windows.Forms.Label();
            this.m_listViewMaterials = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_contextMenuMaterialListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemAddNewMaterial = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemCreateMaterialFromFiles = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemMergeMaterials = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemCopyMaterial = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemPasteMaterial = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemDeleteMaterial = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemDeleteUnusedTextures = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemMaterialProperties = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_panelRight = new System.Windows.Forms.Panel();
            this.m_drametroDependentObjectsListControl = new DrametroDependentObjectsListControl();
            this.m_splitterRight = new System.Windows.Forms.Splitter();
            this.m_menuItemAutoMergeMaterials = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_panelTop.SuspendLayout();
            this.m_contextMenuMaterialListView.SuspendLayout();
            this.m_panelRight.SuspendLayout();
            this.SuspendLayout();

            this.m_panelTop.Controls.Add(this.m_buttonShowDependentObjects);
            this.m_panelTop.Controls.Add(this.m_labelMaterialType);
            this.m_panelTop.Controls.Add(this.m_comboBoxMaterialTypes);
            this.m_panelTop.Controls.Add(this.m_buttonDelete);
            this.m_panelTop.Controls.Add(this.m_buttonEdit);
            this.m_panelTop.Controls.Add(this.m_buttonAddMaterial);
            this.m_panelTop.Controls.Add(this.m_comboBoxViewMode);
            this.m_panelTop.Controls.Add(this.m_labelViewMode);
            this.m_panelTop.Controls.Add(this.m_textBoxQuickSearch);
            this.m_panelTop.Controls.Add(this.m_labelSearch);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTopVariationItems";
            this.m_panelTop.Size = new System.Drawing.Size(2395, 111);
            this.m_panelTop.TabIndex = 27;

            this.m_buttonShowDependentObjects.ActiveTextColor = false;
            this.m_buttonShowDependentObjects.AdvancedMode = false;
            this.m_buttonShowDependentObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonShowDependentObjects.AutoCheck = false;
            this.m_buttonShowDependentObjects.AutoScaleIcon = false;
            this.m_buttonShowDependentObjects.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowDependentObjects.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonShowDependentObjects.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonShowDependentObjects.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowDependentObjects.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowDependentObjects.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonShowDependentObjects.Checked = false;
            this.m_buttonShowDependentObjects.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonShowDependentObjects.Description = "";
            this.m_buttonShowDependentObjects.DisabledIcon = null;
            this.m_buttonShowDependentObjects.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonShowDependentObjects.Icon = null;
            this.m_buttonShowDependentObjects.IconMouseDown = null;
            this.m_buttonShowDependentObjects.IconMouseOver = null;
            this.m_buttonShowDependentObjects.Id = null;
            this.m_buttonShowDependentObjects.IgnoreSkin = false;
            this.m_buttonShowDependentObjects.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonShowDependentObjects.Location = new System.Drawing.Point(2089, 16);
            this.m_buttonShowDependentObjects.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonShowDependentObjects.Name = "m_buttonShowDependentObjects";
            this.m_buttonShowDependentObjects.OneLine = false;
            this.m_buttonShowDependentObjects.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonShowDependentObjects.ShowDialogIndicator = false;
            this.m_buttonShowDependentObjects.ShowMenuIndicator = false;
            this.m_buttonShowDependentObjects.ShowSettingsIndicator = false;
            this.m_buttonShowDependentObjects.Size = new System.Drawing.Size(290, 83);
            this.m_buttonShowDependentObjects.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Plain;
            this.m_buttonShowDependentObjects.TabIndex = 181;
            this.m_buttonShowDependentObjects.Text = "Dependend Objects";
            this.m_buttonShowDependentObjects.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonShowDependentObjects.TextAntiAlias = false;
            this.m_buttonShowDependentObjects.TextOffset = 0;
            this.m_buttonShowDependentObjects.UseOverline = false;
            this.m_buttonShowDependentObjects.UseRightLine = false;
            this.m_buttonShowDependentObjects.UseVisualStyleBackColor = false;
            this.m_buttonShowDependentObjects.Click += this.OnShowDependentObjectsClick;

            this.m_labelMaterialType.BackColor = System.Drawing.Color.Transparent;
            this.m_labelMaterialType.Location = new System.Drawing.Point(542, 0);
            this.m_labelMaterialType.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelMaterialType.Name = "advancedLabel9";
            this.m_labelMaterialType.Size = new System.Drawing.Size(220, 42);
            this.m_labelMaterialType.TabIndex = 180;
            this.m_labelMaterialType.Text = "Material Type";
            this.m_labelMaterialType.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

            this.m_comboBoxMaterialTypes.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxMaterialTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxMaterialTypes.DrawText = true;
            this.m_comboBoxMaterialTypes.DropDownHeight = 800;
            this.m_comboBoxMaterialTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxMaterialTypes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxMaterialTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxMaterialTypes.FormattingEnabled = true;
            this.m_comboBoxMaterialTypes.IntegralHeight = false;
            this.m_comboBoxMaterialTypes.ItemHeight = 28;
            this.m_comboBoxMaterialTypes.ItemImageShift = 0;
            this.m_comboBoxMaterialTypes.ItemTextShift = 0F;
            this.m_comboBoxMaterialTypes.Location = new System.Drawing.Point(547, 52);
            this.m_comboBoxMaterialTypes.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxMaterialTypes.Name = "m_comboBoxMaterialTypes";
            this.m_comboBoxMaterialTypes.Size = new System.Drawing.Size(399, 34);
            this.m_comboBoxMaterialTypes.TabIndex = 179;
            this.m_comboBoxMaterialTypes.SelectedIndexChanged += this.OnMaterialTypeChanged;

            this.m_buttonDelete.ActiveTextColor = false;
            this.m_buttonDelete.AdvancedMode = false;
            this.m_buttonDelete.AutoCheck = false;
            this.m_buttonDelete.AutoScaleIcon = false;
            this.m_buttonDelete.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDelete.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDelete.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDelete.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDelete.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDelete.Checked = false;
            this.m_buttonDelete.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonDelete.Description = "";
            this.m_buttonDelete.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonDelete.DisabledIcon = null;
            this.m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonDelete.Icon = null;
            this.m_buttonDelete.IconMouseDown = null;
            this.m_buttonDelete.IconMouseOver = null;
            this.m_buttonDelete.Id = null;
            this.m_buttonDelete.IgnoreSkin = false;
            this.m_buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonDelete.Location = new System.Drawing.Point(1367, 16);
            this.m_buttonDelete.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonDelete.Name = "m_buttonDelete";
            this.m_buttonDelete.OneLine = false;
            this.m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDelete.ShowDialogIndicator = false;
            this.m_buttonDelete.ShowMenuIndicator = false;
            this.m_buttonDelete.ShowSettingsIndicator = false;
            this.m_buttonDelete.Size = new System.Drawing.Size(182, 83);
            this.m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Plain;
            this.m_buttonDelete.TabIndex = 55;
            this.m_buttonDelete.Text = "Delete";
            this.m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonDelete.TextAntiAlias = false;
            this.m_buttonDelete.TextOffset = 0;
            this.m_buttonDelete.UseOverline = false;
            this.m_buttonDelete.UseRightLine = false;
            this.m_buttonDelete.UseVisualStyleBackColor = false;
            this.m_buttonDelete.Click += this.OnDeleteButtonClick;

            this.m_buttonEdit.ActiveTextColor = false;
            this.m_buttonEdit.AdvancedMode = false;
            this.m_buttonEdit.AutoCheck = false;
            this.m_buttonEdit.AutoScaleIcon = false;
            this.m_buttonEdit.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonEdit.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonEdit.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonEdit.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonEdit.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonEdit.Checked = false;
            this.m_buttonEdit.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonEdit.Description = "";
            this.m_buttonEdit.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonEdit.DisabledIcon = null;
            this.m_buttonEdit.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonEdit.Icon = null;
            this.m_buttonEdit.IconMouseDown = null;
            this.m_buttonEdit.IconMouseOver = null;
            this.m_buttonEdit.Id = null;
            this.m_buttonEdit.IgnoreSkin = false;
            this.m_buttonEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonEdit.Location = new System.Drawing.Point(1175, 16);
            this.m_buttonEdit.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonEdit.Name = "m_buttonEdit";
            this.m_buttonEdit.OneLine = false;
            this.m_buttonEdit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonEdit.ShowDialogIndicator = false;
            this.m_buttonEdit.ShowMenuIndicator = false;
            this.m_buttonEdit.ShowSettingsIndicator = false;
            this.m_buttonEdit.Size = new System.Drawing.Size(182, 83);
            this.m_buttonEdit.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Plain;
            this.m_buttonEdit.TabIndex = 54;
            this.m_buttonEdit.Text = "Edit";
            this.m_buttonEdit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonEdit.TextAntiAlias = false;
            this.m_buttonEdit.TextOffset = 0;
            this.m_buttonEdit.UseOverline = false;
            this.m_buttonEdit.UseRightLine = false;
            this.m_buttonEdit.UseVisualStyleBackColor = false;
            this.m_buttonEdit.Click += this.OnEditButtonClick;

            this.m_buttonAddMaterial.ActiveTextColor = false;
            this.m_buttonAddMaterial.AdvancedMode = false;
            this.m_buttonAddMaterial.AutoCheck = false;
            this.m_buttonAddMaterial.AutoScaleIcon = false;
            this.m_buttonAddMaterial.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAddMaterial.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddMaterial.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAddMaterial.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddMaterial.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddMaterial.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddMaterial.Checked = false;
            this.m_buttonAddMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonAddMaterial.Description = "";
            this.m_buttonAddMaterial.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonAddMaterial.DisabledIcon = null;
            this.m_buttonAddMaterial.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonAddMaterial.Icon = null;
            this.m_buttonAddMaterial.IconMouseDown = null;
            this.m_buttonAddMaterial.IconMouseOver = null;
            this.m_buttonAddMaterial.Id = null;
            this.m_buttonAddMaterial.IgnoreSkin = false;
            this.m_buttonAddMaterial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonAddMaterial.Location = new System.Drawing.Point(979, 16);
            this.m_buttonAddMaterial.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonAddMaterial.Name = "m_buttonAddMaterial";
            this.m_buttonAddMaterial.OneLine = false;
            this.m_buttonAddMaterial.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddMaterial.ShowDialogIndicator = false;
            this.m_buttonAddMaterial.ShowMenuIndicator = false;
            this.m_buttonAddMaterial.ShowSettingsIndicator = false;
            this.m_buttonAddMaterial.Size = new System.Drawing.Size(182, 83);
            this.m_buttonAddMaterial.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Plain;
            this.m_buttonAddMaterial.TabIndex = 53;
            this.m_buttonAddMaterial.Text = "Add ";
            this.m_buttonAddMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonAddMaterial.TextAntiAlias = false;
            this.m_buttonAddMaterial.TextOffset = 0;
            this.m_buttonAddMaterial.UseOverline = false;
            this.m_buttonAddMaterial.UseRightLine = false;
            this.m_buttonAddMaterial.UseVisualStyleBackColor = false;
            this.m_buttonAddMaterial.Click += this.OnAddButtonClick;

            this.m_comboBoxViewMode.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxViewMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxViewMode.DrawText = true;
            this.m_comboBoxViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxViewMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxViewMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxViewMode.FormattingEnabled = true;
            this.m_comboBoxViewMode.ItemImageShift = 0;
            this.m_comboBoxViewMode.ItemTextShift = 0F;
            this.m_comboBoxViewMode.Location = new System.Drawing.Point(310, 52);
            this.m_comboBoxViewMode.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxViewMode.Name = "m_comboBoxViewMode";
            this.m_comboBoxViewMode.Size = new System.Drawing.Size(206, 33);
            this.m_comboBoxViewMode.TabIndex = 52;
            this.m_comboBoxViewMode.SelectedIndexChanged += this.OnViewModeChanged;

            this.m_labelViewMode.Location = new System.Drawing.Point(310, 8);
            this.m_labelViewMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelViewMode.Name = "m_labelViewMode";
            this.m_labelViewMode.Size = new System.Drawing.Size(206, 34);
            this.m_labelViewMode.TabIndex = 51;
            this.m_labelViewMode.Text = "View :";
            this.m_labelViewMode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

            this.m_textBoxQuickSearch.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_textBoxQuickSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_textBoxQuickSearch.Location = new System.Drawing.Point(23, 47);
            this.m_textBoxQuickSearch.Margin = new System.Windows.Forms.Padding(12);
            this.m_textBoxQuickSearch.MinimumSize = new System.Drawing.Size(200, 38);
            this.m_textBoxQuickSearch.Name = "m_textBoxQuickSearch";
            this.m_textBoxQuickSearch.Size = new System.Drawing.Size(263, 38);
            this.m_textBoxQuickSearch.TabIndex = 49;

            this.m_labelSearch.Location = new System.Drawing.Point(25, 11);
            this.m_labelSearch.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelSearch.Name = "label1";
            this.m_labelSearch.Size = new System.Drawing.Size(261, 31);
            this.m_labelSearch.TabIndex = 50;
            this.m_labelSearch.Text = "Search:";
            this.m_labelSearch.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

            this.m_listViewMaterials.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_listViewMaterials.AllowColumnReorder = false;
            this.m_listViewMaterials.AscendingSortedImg = null;
            this.m_listViewMaterials.AutoFocusWhileDragItem = false;
            this.m_listViewMaterials.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listViewMaterials.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            this.m_listViewMaterials.ContextMenuStrip = this.m_contextMenuMaterialListView;
            this.m_listViewMaterials.CorruptImg = null;
            this.m_listViewMaterials.DescendingSortedImg = null;
            this.m_listViewMaterials.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewMaterials.EditMode = true;
            this.m_listViewMaterials.EnableAdvancedScrollbar = false;
            this.m_listViewMaterials.FullRowSelect = true;
            this.m_listViewMaterials.HideSelectionAdvanced = true;
            this.m_listViewMaterials.IsLastColumnFill = true;
            this.m_listViewMaterials.LabelEdit = false;
            this.m_listViewMaterials.LoadingImg = null;
            this.m_listViewMaterials.Location = new System.Drawing.Point(0, 111);
            this.m_listViewMaterials.Margin = new System.Windows.Forms.Padding(6);
            this.m_listViewMaterials.MultiSelect = true;
            this.m_listViewMaterials.NAImg = null;
            this.m_listViewMaterials.Name = "m_listViewMaterials";
            this.m_listViewMaterials.OverrideZoomingOnMouseWheel = false;
            this.m_listViewMaterials.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_listViewMaterials.ShowAdvancedScrollbar = false;
            this.m_listViewMaterials.ShowItemText = true;
            this.m_listViewMaterials.ShowProgressBar = true;
            this.m_listViewMaterials.Size = new System.Drawing.Size(1829, 991);
            this.m_listViewMaterials.SizeImageOfBothMode = new System.Drawing.Size(40, 40);
            this.m_listViewMaterials.Sorted = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewMaterials.SortedColumn = -1;
            this.m_listViewMaterials.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewMaterials.TabIndex = 28;
            this.m_listViewMaterials.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.ThumbnailsMode;
            this.m_listViewMaterials.SelectedIndexChanged += this.OnListSelectionChanged;
            this.m_listViewMaterials.DoubleClick += this.OnListDoubleClick;

            this.m_contextMenuMaterialListView.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_contextMenuMaterialListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.m_menuItemAddNewMaterial,
                this.m_menuItemCreateMaterialFromFiles,
                this.m_separator4,
                this.m_menuItemMergeMaterials,
                this.m_menuItemAutoMergeMaterials,
                this.m_separator2,
                this.m_menuItemCopyMaterial,
                this.m_menuItemPasteMaterial,
                this.m_menuItemDeleteMaterial,
                this.m_separator1,
                this.m_menuItemDeleteUnusedTextures,
                this.m_separator3,
                this.m_menuItemMaterialProperties
            });
            this.m_contextMenuMaterialListView.Name = "m_contextMenuMaterialListView";
            this.m_contextMenuMaterialListView.Size = new System.Drawing.Size(377, 414);
            this.m_contextMenuMaterialListView.Opening += this.OnContextMenuOpening;

            this.m_menuItemAddNewMaterial.Name = "m_menuItemAddNewMaterial";
            this.m_menuItemAddNewMaterial.Size = new System.Drawing.Size(376, 38);
            this.m_menuItemAddNewMaterial.Text = "Add New Material";
            this.m_menuItemAddNewMaterial.Click += this.OnAddNewMaterialMenuClick;

            this.m_menuItemCreateMaterialFromFiles.Name = "m_menuItemCreateMaterialFromFiles";
            this.m_menuItemCreateMaterialFromFiles.Size = new System.Drawing.Size(376, 38);
            this.m_menuItemCreateMaterialFromFiles.Text = "Create Material From Files";

            this.m_separator4.Name = "toolStripMenuItem4";
            this.m_separator4.Size = new System.Drawing.Size(373, 6);

            this.m_menuItemMergeMaterials.Name = "m_menuItemMergeMaterials";
            this.m_menuItemMergeMaterials.Size = new System.Drawing.Size(376, 38);
            this.m_menuItemMergeMaterials.Text = "Merge Selected Materials";
            this.m_menuItemMergeMaterials.Click += this.OnMergeMaterialsClick;

            this.m_separator2.Name = "toolStripMenuItem2";
            this.m_separator2.Size = new System.Drawing.Size(373, 6);

            this.m_menuItemCopyMaterial.Name = "m_menuItemCopyMaterial";
            this.m_menuItemCopyMaterial.Size = new System.Drawing.Size(376, 38);
            this.m_menuItemCopyMaterial.Text = "Copy";
            this.m_menuItemCopyMaterial.Click += this.OnCopyMenuClick;

            this.m_menuItemPasteMaterial.Name = "m_menuItemPasteMaterial";
            this.m_menuItemPasteMaterial.Size = new System.Drawing.Size(376, 38);
            this.m_menuItemPasteMaterial.Text = "Paste";
            this.m_menuItemPasteMaterial.Click += this.OnPasteMenuClick;

            this.m_menuItemDeleteMaterial.Name = "m_menuItemDeleteMaterial";
            this.m_menuItemDeleteMaterial.Size = new System.Drawing.Size(376, 38);
            this.m_menuItemDeleteMaterial.Text = "Delete";
            this.m_menuItemDeleteMaterial.Click += this.OnDeleteMenuClick;

            this.m_separator1.Name = "toolStripMenuItem1";
            this.m_separator1.Size = new System.Drawing.Size(373, 6);

            this.m_menuItemDeleteUnusedTextures.Name = "m_menuItemDeleteUnusedTextures";
            this.m_menuItemDeleteUnusedTextures.Size = new System.Drawing.Size(376, 38);
            this.m_menuItemDeleteUnusedTextures.Text = "Delete unused texture files";
            this.m_menuItemDeleteUnusedTextures.Click += this.OnDeleteUnusedTexturesClick;

            this.m_separator3.Name = "toolStripMenuItem3";
            this.m_separator3.Size = new System.Drawing.Size(373, 6);

            this.m_menuItemMaterialProperties.Name = "m_menuItemMaterialPropertis";
            this.m_menuItemMaterialProperties.Size = new System.Drawing.Size(376, 38);
            this.m_menuItemMaterialProperties.Text = "Properties";
            this.m_menuItemMaterialProperties.Click += this.OnPropertiesMenuClick;

            this.m_openFileDialog.FileName = "m_openFileDialog";
            this.m_openFileDialog.Filter = "Files|*.jpg;*.jpeg;*.png;*.bmp;";

            this.m_panelRight.Controls.Add(this.m_drametroDependentObjectsListControl);
            this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelRight.Location = new System.Drawing.Point(1833, 111);
            this.m_panelRight.Name = "m_panelRight";
            this.m_panelRight.Size = new System.Drawing.Size(562, 991);
            this.m_panelRight.TabIndex = 29;
            this.m_panelRight.Visible = false;

            this.m_drametroDependentObjectsListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_drametroDependentObjectsListControl.Location = new System.Drawing.Point(0, 0);
            this.m_drametroDependentObjectsListControl.Name = "m_drametroDependentObjectsListControl";
            this.m_drametroDependentObjectsListControl.Size = new System.Drawing.Size(562, 991);
            this.m_drametroDependentObjectsListControl.TabIndex = 0;

            this.m_splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_splitterRight.Location = new System.Drawing.Point(1829, 111);
            this.m_splitterRight.Name = "m_splitterRight";
            this.m_splitterRight.Size = new System.Drawing.Size(4, 991);
            this.m_splitterRight.TabIndex = 30;
            this.m_splitterRight.TabStop = false;
            this.m_splitterRight.Visible = false;

            this.m_menuItemAutoMergeMaterials.Name = "m_menuItemAutoMergeMaterials";
            this.m_menuItemAutoMergeMaterials.Size = new System.Drawing.Size(376, 38);
            this.m_menuItemAutoMergeMaterials.Text = "Auto Merge Materials";
            this.m_menuItemAutoMergeMaterials.Click += this.OnAutoMergeMaterialsClick;

            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_listViewMaterials);
            this.Controls.Add(this.m_splitterRight);
            this.Controls.Add(this.m_panelRight);
            this.Controls.Add(this.m_panelTop);
            this.Name = "DrametroMaterialListViewControl";
            this.Size = new System.Drawing.Size(2395, 1102);
            this.m_panelTop.ResumeLayout(false);
            this.m_contextMenuMaterialListView.ResumeLayout(false);
            this.m_panelRight.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
