/*
 * Shows the materials of one sanitary brand database that carry a texture file, either as a
 * thumbnail grid or as a detail table, and can delete image files that no material names.
 * SelectBrand stores the brand. On its first call only, it also sets up the list view and the
 * view-mode combo before loading. Loading always goes through SetVariationData, which reads the
 * brand's material map from the manufacturer database manager, filters it by the search box and
 * builds one list item per material pointing at its image in the brand's images folder. The
 * view-mode combo, the show button and Enter in the search box all lead back to that reload, while
 * the _askingForTextureOrientationAndSaving flag mutes reloads while the combo is being filled.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.DB.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
  public class IdmVariationControl : UserControl
    {
        /// <summary>
        /// Set once SelectBrand has built the list view; later brand selections only swap the brand
        /// and the label and do not reload until the user asks.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// True only while PopulateViewModes fills the view-mode combo; SetVariationData returns at
        /// once while it is set, so the selection change raised by setting SelectedIndex does not
        /// load rows.
        /// </summary>
        private bool _askingForTextureOrientationAndSaving;
        private IContainer components;
        private Panel m_panelTop;
        private Panel m_panelLeft;
        private Panel m_panelMain;
        private Splitter splitter1;
        private ImageListView m_listViewVariationItems;
        private AdvancedComboBox m_comboBoxViewMode;
        private Label m_labelViewMode;
        private Button m_buttonMaterials;
        private TextBox m_textBoxSearch;
        private Button m_buttonDeletetextures;
        private CheckBox m_checkBoxTextureOrientation;
        private Label m_labelDatabase;
        private AdvancedComboBox m_comboBoxDefaultDbOrientation;
        private Label m_labelDefaultDBOrientation;
        private Label label1;

        public IdmVariationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null until SelectBrand runs. SetVariationData skips loading while it is null, but the
        /// delete button handler and DeleteUnUsedFiles read it directly, so they expect a brand to
        /// have been selected first.
        /// </summary>
        private IDMSanitaryDatabase CurrentSelectedBrand { get; set; }

        public void SelectBrand(IDMSanitaryDatabase brand)
        {
            CurrentSelectedBrand = brand;
            m_labelDatabase.Text = brand.BrandName;
            // On the first call, the combo fill inside InitializeListView switches to thumbnails
            // without loading rows; ApplyViewMode(true) then turns the list into the detail table
            // and loads the rows under a wait cursor.
            if (!_initialized)
            {
                InitializeListView();
                _initialized = true;

                using (new WaitCursor())
                {
                    ApplyViewMode(true);
                }
            }
        }

        /// <summary>
        /// Image sizes pass through the DPI helper before use. PopulateViewModes comes last because
        /// selecting a combo entry runs ApplyViewMode, which clears the image lists created here.
        /// </summary>
        private void InitializeListView()
        {
            m_listViewVariationItems.ViewMode = ImageListViewMode.LargeThumbnails;

            m_listViewVariationItems.LargeImgList = new ImageList();
            m_listViewVariationItems.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            m_listViewVariationItems.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_listViewVariationItems.SmallImgList = new ImageList {ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100))};
            m_listViewVariationItems.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(55, 55));

            m_listViewVariationItems.InitStandardImages();
            m_listViewVariationItems.SetRowHeadersVisibility(false);
            PopulateViewModes();
        }

        private void PopulateViewModes()
        {
            try
            {
                _askingForTextureOrientationAndSaving = true;
                m_comboBoxViewMode.BeginUpdate();
                m_comboBoxViewMode.Items.Clear();
                m_comboBoxViewMode.Items.AddRange(new object[]{DrametroResourceStrings.THUMBNAILS, DrametroResourceStrings.DETAILS});
                // Falls back to the first entry if the thumbnails string is not found, so
                // SelectedIndex is never set to -1.
                int index = m_comboBoxViewMode.Items.IndexOf(DrametroResourceStrings.THUMBNAILS);
                if (index == -1)
                {
                    index = 0;
                }
                m_comboBoxViewMode.SelectedIndex = index;
                m_comboBoxViewMode.EndUpdate();
            }
            finally
            {
                // Cleared in finally so that an exception while filling cannot leave every later
                // reload muted.
                _askingForTextureOrientationAndSaving = false;
            }
        }

        private void SetVariationData(IDMFeature feature)
        {
            if (_askingForTextureOrientationAndSaving)
            {
                return;
            }
            if (CurrentSelectedBrand == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                m_listViewVariationItems.Clear();
                m_listViewVariationItems.BeginUpdate();

                // The manager is looked up for the brand's database on each reload; a null
                // material map leaves the list empty but still pairs BeginUpdate with EndUpdate.
                IDMManufacturerDBManager dbManager = IDMDbManager.Instance.GetManufacturerDBManager(CurrentSelectedBrand.Database);

                if (dbManager.MapMaterials == null)
                {
                    m_listViewVariationItems.EndUpdate();
                    return;
                }
                Dictionary<string, IDMMaterial>.ValueCollection listMaterial = dbManager.MapMaterials.Values;
                try
                {
                    foreach (IDMMaterial mat in listMaterial)
                    {
                        if (string.IsNullOrEmpty(mat.TextureFileName))
                        {
                            continue;
                        }
                        // The match is a case-insensitive substring test against the trimmed
                        // search text. Example: a search of " Oak " becomes "oak" and matches
                        // "Dark_OAK.jpg". A search of only spaces trims to empty, which every name
                        // contains, so all textured materials are shown.
                        if (string.IsNullOrEmpty(m_textBoxSearch.Text) || mat.TextureFileName.ToLowerInvariant().Contains(m_textBoxSearch.Text.ToLowerInvariant().Trim()))
                        {
                            // The image path is DrametroDatabasePath/database
                            // ID/images/TextureFileName, the same folder that DeleteUnUsedFiles
                            // scans.
                            string texturePath = Path.Combine(PritezaSettings.DrametroDatabasePath, CurrentSelectedBrand.Database.ID, "images", mat.TextureFileName);

                            // The thumbnail caption joins the ID and file name with two spaces; in
                            // detail mode SetViewVariationItemDetail overwrites Text with the file
                            // name alone. Tag keeps the material with the row.
                            ImageListViewItem item = new ImageListViewItem(mat.ID + "  " + mat.TextureFileName, texturePath) {Tag = mat};
                            if (m_listViewVariationItems.ViewMode != ImageListViewMode.LargeThumbnails)
                            {
                                SetViewVariationItemDetail(item, mat);
                            }
                            m_listViewVariationItems.Items.Add(item);
                        }
                    }
                }
                finally
                {
                    m_listViewVariationItems.EndUpdate();
                }
                // Refresh and scroll run after EndUpdate so that the rebuilt list is redrawn and
                // shown from its first row.
                m_listViewVariationItems.Refresh();
                m_listViewVariationItems.ScrollToTop();
            }
        }

        private void DeleteUnUsedFiles(List<string> tmpListTexturs)
        {
            // Only files directly in the brand's images folder are checked, not subfolders. The
            // lookup matches the file name ignoring case, as the file system does. So "Tile.JPG" is
            // kept when the material names "tile.jpg".
            foreach (string file in Directory.GetFiles(Path.Combine(PritezaSettings.DrametroDatabasePath, CurrentSelectedBrand.Database.ID, "images")))
            {
                string fileName1 = Path.GetFileName(file);
                if (!tmpListTexturs.Exists(t => string.Equals(t, fileName1, StringComparison.OrdinalIgnoreCase)))
                {
                    // Deletion is permanent. An exception here stops the loop, leaves earlier
                    // deletions in place, and reaches the caller's message box.
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Compares the selected entry's text with the resource strings used to fill the combo; any
        /// other entry changes nothing.
        /// </summary>
        private void m_comboBoxViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.DETAILS)
            {
                ApplyViewMode(true);
                return;
            }
            if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.THUMBNAILS)
            {
                ApplyViewMode(false);
            }
        }

        /// <summary>
        /// Both branches end by reloading through SetVariationData, so the rows are rebuilt in the
        /// new layout. Detail mode switches to small thumbnails, empties the image lists and
        /// installs the columns from AddColumn. Thumbnail mode empties the images and items before
        /// switching back to large thumbnails.
        /// </summary>
        public void ApplyViewMode(bool isShowTextureDetails)
        {
            if (isShowTextureDetails)
            {
                m_listViewVariationItems.ViewMode = ImageListViewMode.SmallThumbnails;

                m_listViewVariationItems.SmallImgList.Images.Clear();
                m_listViewVariationItems.SmallImgList = m_listViewVariationItems.LargeImgList;
                m_listViewVariationItems.LargeImgList.Images.Clear();
                AddColumn();
            }
            else
            {
                m_listViewVariationItems.LargeImgList.Images.Clear();
                m_listViewVariationItems.SmallImgList.Images.Clear();
                m_listViewVariationItems.Items.Clear();

                m_listViewVariationItems.ViewMode = ImageListViewMode.LargeThumbnails;
            }
            SetVariationData(null);
        }

        /// <summary>
        /// The order of listColumns fixes the column order, and SetViewVariationItemDetail adds
        /// sub-items in the same order: name (the item text), DB size, file size, three orientation
        /// columns, repeat, material ID, error. Adding or moving a column needs the matching
        /// sub-item change there. Every column is read-only and sorts on a header click.
        /// </summary>
        private void AddColumn()
        {
            var nameColumn = new DataGridViewColumn();
            nameColumn.HeaderText = FrameworkStrings.NAME;
            nameColumn.Name = "Name";
            nameColumn.Tag = "Name";

            var materialIdColumn = new DataGridViewColumn();
            materialIdColumn.HeaderText = " Material ID ";
            materialIdColumn.Name = "Key";
            materialIdColumn.Tag = "Key";

            var dbsizeColumn = new DataGridViewColumn();
            dbsizeColumn.HeaderText = "DB Size (mm) for texture maping";
            dbsizeColumn.Name = "DBSize";
            dbsizeColumn.Tag = "DBSize";

            var fileSizeColum = new DataGridViewColumn();
            fileSizeColum.HeaderText = "File Size";
            fileSizeColum.Name = "FileSize";
            fileSizeColum.Tag = "FileSize";


            var dbOrientationColumn = new DataGridViewColumn();
            dbOrientationColumn.HeaderText = "DB Orientation";
            dbOrientationColumn.Name = "OrientationDB";
            dbOrientationColumn.Tag = "OrientationDB";

            var orientationColumn = new DataGridViewColumn();
            orientationColumn.HeaderText = "DB Orientation by Size";
            orientationColumn.Name = "Orientation";
            orientationColumn.Tag = "Orientation";


            var orientationColumn1 = new DataGridViewColumn();
            orientationColumn1.HeaderText = "File Orientation By Size";
            orientationColumn1.Name = "Orientation1";
            orientationColumn1.Tag = "Orientation1";

            var errorDescriptionColumn = new DataGridViewColumn();
            errorDescriptionColumn.HeaderText = "Error decription";
            errorDescriptionColumn.Name = "descriptiion";
            errorDescriptionColumn.Tag = "descriptiion";

            var repeatColumn = new DataGridViewColumn();
            repeatColumn.HeaderText = "Repeat";
            repeatColumn.Name = "repeat";
            repeatColumn.Tag = "repeat";

            var HorizontalResolutionColum = new DataGridViewColumn();
            HorizontalResolutionColum.HeaderText = "Horizontal/Vertical Resolution";
            HorizontalResolutionColum.Name = "HorizontalResolution";
            HorizontalResolutionColum.Tag = "HorizontalResolution";

            List<DataGridViewColumn> listColumns = new List<DataGridViewColumn> { nameColumn, dbsizeColumn, fileSizeColum,
                dbOrientationColumn, orientationColumn, orientationColumn1, repeatColumn, 
                materialIdColumn,errorDescriptionColumn};

            foreach (DataGridViewColumn tcolumn in listColumns)
            {
                tcolumn.ReadOnly = true;
                tcolumn.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            m_listViewVariationItems.SetDataGridViewColumns(listColumns, false);
        }

     

        /// <summary>
        /// Clears the sub-items first, so calling it again on the same item does not duplicate
        /// cells.
        /// </summary>
        private void SetViewVariationItemDetail(ImageListViewItem item, IDMMaterial material)
        {
            item.SubItems.Clear();
            item.Text = material.TextureFileName;
            item.Tag = material;
            // The DB size reads like "600 x 300", built from the material's real measurements.
            string tmpDBSize = material.REAL_MEASUREMENT_X + " x " + material.REAL_MEASUREMENT_Y;
            item.SubItems.Add(tmpDBSize);

            string tmpFSize = "---";
            string tmpError = "";

            try
            {
                // The file size is the image's pixel size, for example "1024 x 512". A missing
                // file, or one that cannot be read as an image, leaves "---" because the catch
                // swallows the failure.
                if (File.Exists(item.ImageFileName))
                {
                    int imageW;
                    int imageH;
                    float horizontalResolution;
                    float verticalResolution;
                    ReadImageInfo(item.ImageFileName, out imageW, out imageH, out horizontalResolution, out verticalResolution);
                    tmpFSize = imageW + " x " + imageH;
                }
            }
            catch
            {
            }
            item.SubItems.Add(tmpFSize);
            // These three empty cells keep the three orientation columns aligned.
            item.SubItems.Add("");
            item.SubItems.Add("");
            item.SubItems.Add("");

            // The repeat column shows TEXTURE_TILE as text.
            item.SubItems.Add((material.TEXTURE_TILE).ToString());
            item.SubItems.Add(material.ID);
            item.SubItems.Add(tmpError);
            if (!string.IsNullOrEmpty(tmpError))
            {
                item.BackColor = Color.LightPink;
                item.SubItems[item.SubItems.Count - 1].BackColor = Color.LightPink;
            }
        }

        /// <summary>
        /// Opens the file read-only with read sharing and decodes it without embedded color
        /// management and without full image-data validation, which is enough to read the size and
        /// resolution. The stream and image are disposed before it returns. It throws on a missing
        /// or non-image file, so callers wrap it.
        /// </summary>
        public void ReadImageInfo(string fileName, out int width, out int height, out float horizontalResolution, out float verticalResolution)
        {
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (Image image = Image.FromStream(fileStream, false, false))
                {
                    Size imageSize = image.Size;
                    horizontalResolution = image.HorizontalResolution;
                    verticalResolution = image.VerticalResolution;
                    width = imageSize.Width;
                    height = imageSize.Height;
                }
            }
        }

        /// <summary>
        /// Reloads using the current search text and view mode; Enter in the search box follows the
        /// same path.
        /// </summary>
        private void btn_ShowMaterialWithImage_Click(object sender, EventArgs e)
        {
            SetVariationData(null);
        }

        /// <summary>
        /// Collects every non-empty TextureFileName of the selected brand's materials as the keep
        /// list; with a null material map nothing is deleted. If no material names a texture, the
        /// keep list is empty and every file in the folder goes. Any exception while deleting is
        /// shown in a message box with its full text.
        /// </summary>
        private void btn_deleteTextures_Click(object sender, EventArgs e)
        {
            IDMManufacturerDBManager dbManager = IDMDbManager.Instance.GetManufacturerDBManager(CurrentSelectedBrand.Database);
            if (dbManager.MapMaterials == null)
            {
                return;
            }
            Dictionary<string, IDMMaterial>.ValueCollection listMaterial = dbManager.MapMaterials.Values;
            List<string> tmpListTexturs = new List<string>();
            foreach (IDMMaterial material in listMaterial)
            {
                if (!string.IsNullOrEmpty(material.TextureFileName))
                {
                    tmpListTexturs.Add(material.TextureFileName);
                }
            }
            try
            {
                DeleteUnUsedFiles(tmpListTexturs);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Checked disables the default-orientation label and combo, and unchecked enables them;
        /// all three controls start hidden.
        /// </summary>
        private void m_checkBoxTextureOrientation_CheckedChanged(object sender, EventArgs e)
        {
            if (m_checkBoxTextureOrientation.Checked)
            {
                m_labelDefaultDBOrientation.Enabled = false;
                m_comboBoxDefaultDbOrientation.Enabled = false;
            }
            else
            {
                m_labelDefaultDBOrientation.Enabled = true;
                m_comboBoxDefaultDbOrientation.Enabled = true;
            }
        }

        /// <summary>
        /// Writes "V" or "H" into the shared module setting. The test compares references against
        /// the literals that fill the combo in InitializeComponent, so the matching entry is found;
        /// with no selection, nothing is written.
        /// </summary>
        private void m_comboBoxDefaultDbOrientation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_comboBoxDefaultDbOrientation.SelectedItem == (object)"Vertical")
            {
                ModuleProperties.Instance.IDMDefaultDBTextureOrientationForAll = "V";
            }
            else if (m_comboBoxDefaultDbOrientation.SelectedItem == (object)"Horizontal")
            {
                ModuleProperties.Instance.IDMDefaultDBTextureOrientationForAll = "H";
            }
        }

        private void m_textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key triggers a reload; other keys just edit the text.
            if (e.KeyCode == Keys.Return)
            {
                btn_ShowMaterialWithImage_Click(sender, e);
            }
        }

        private void m_textBoxSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, then lets the base class dispose the child
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The orientation checkbox, its label and the default-orientation combo
        /// are created hidden. Docking resolves from the last-added child back to the first, so the
        /// top panel takes its strip first, then the left panel, and the main panel fills the rest
        /// with the list view.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            m_panelTop = new Panel();
            m_labelDefaultDBOrientation = new Label();
            m_labelDatabase = new Label();
            m_checkBoxTextureOrientation = new CheckBox();
            m_buttonDeletetextures = new Button();
            m_textBoxSearch = new TextBox();
            m_buttonMaterials = new Button();
            m_labelViewMode = new Label();
            m_panelLeft = new Panel();
            m_panelMain = new Panel();
            splitter1 = new Splitter();
            label1 = new Label();
            m_listViewVariationItems = new ImageListView();
            m_comboBoxDefaultDbOrientation = new AdvancedComboBox();
            m_comboBoxViewMode = new AdvancedComboBox();
            m_panelTop.SuspendLayout();
            m_panelMain.SuspendLayout();
            SuspendLayout();
            // 
            // m_panelTop
            // 
            m_panelTop.Controls.Add(label1);
            m_panelTop.Controls.Add(m_comboBoxDefaultDbOrientation);
            m_panelTop.Controls.Add(m_labelDefaultDBOrientation);
            m_panelTop.Controls.Add(m_labelDatabase);
            m_panelTop.Controls.Add(m_checkBoxTextureOrientation);
            m_panelTop.Controls.Add(m_buttonDeletetextures);
            m_panelTop.Controls.Add(m_textBoxSearch);
            m_panelTop.Controls.Add(m_buttonMaterials);
            m_panelTop.Controls.Add(m_comboBoxViewMode);
            m_panelTop.Controls.Add(m_labelViewMode);
            m_panelTop.Dock = DockStyle.Top;
            m_panelTop.Location = new Point(0, 0);
            m_panelTop.Name = "m_panelTop";
            m_panelTop.Size = new Size(2216, 155);
            m_panelTop.TabIndex = 0;
            // 
            // m_labelDefaultDBOrientation
            // 
            m_labelDefaultDBOrientation.Location = new Point(1406, 80);
            m_labelDefaultDBOrientation.Margin = new Padding(4, 0, 4, 0);
            m_labelDefaultDBOrientation.Name = "m_labelDefaultDBOrientation";
            m_labelDefaultDBOrientation.Size = new Size(375, 54);
            m_labelDefaultDBOrientation.TabIndex = 26;
            m_labelDefaultDBOrientation.Text = "Set DB Orientation For All :";
            m_labelDefaultDBOrientation.TextAlign = ContentAlignment.MiddleRight;
            m_labelDefaultDBOrientation.Visible = false;
            // 
            // m_labelDatabase
            // 
            m_labelDatabase.Location = new Point(22, 8);
            m_labelDatabase.Margin = new Padding(4, 0, 4, 0);
            m_labelDatabase.Name = "m_labelDatabase";
            m_labelDatabase.Size = new Size(405, 44);
            m_labelDatabase.TabIndex = 25;
            m_labelDatabase.Text = "Database";
            m_labelDatabase.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_checkBoxTextureOrientation
            // 
            m_checkBoxTextureOrientation.Checked = true;
            m_checkBoxTextureOrientation.CheckState = CheckState.Checked;
            m_checkBoxTextureOrientation.Location = new Point(1445, 14);
            m_checkBoxTextureOrientation.Name = "m_checkBoxTextureOrientation";
            m_checkBoxTextureOrientation.Size = new Size(706, 70);
            m_checkBoxTextureOrientation.TabIndex = 24;
            m_checkBoxTextureOrientation.Text = "Get texture orientation by DB Size (* require restart priteza)";
            m_checkBoxTextureOrientation.UseVisualStyleBackColor = true;
            m_checkBoxTextureOrientation.Visible = false;
            m_checkBoxTextureOrientation.CheckedChanged += new EventHandler(m_checkBoxTextureOrientation_CheckedChanged);
            // 
            // m_buttonDeletetextures
            // 
            m_buttonDeletetextures.Location = new Point(1103, 35);
            m_buttonDeletetextures.Name = "m_buttonDeletetextures";
            m_buttonDeletetextures.Size = new Size(282, 78);
            m_buttonDeletetextures.TabIndex = 23;
            m_buttonDeletetextures.Text = "Delete not used textures";
            m_buttonDeletetextures.UseVisualStyleBackColor = true;
            m_buttonDeletetextures.Click += new EventHandler(btn_deleteTextures_Click);
            // 
            // m_textBoxSearch
            // 
            m_textBoxSearch.Location = new Point(475, 59);
            m_textBoxSearch.Name = "m_textBoxSearch";
            m_textBoxSearch.Size = new Size(269, 31);
            m_textBoxSearch.TabIndex = 22;
            m_textBoxSearch.KeyDown += new KeyEventHandler(m_textBoxSearch_KeyDown);
            m_textBoxSearch.KeyPress += new KeyPressEventHandler(m_textBoxSearch_KeyPress);
            // 
            // m_buttonMaterials
            // 
            m_buttonMaterials.Location = new Point(779, 35);
            m_buttonMaterials.Name = "m_buttonMaterials";
            m_buttonMaterials.Size = new Size(282, 78);
            m_buttonMaterials.TabIndex = 21;
            m_buttonMaterials.Text = "Show Materials with textures";
            m_buttonMaterials.UseVisualStyleBackColor = true;
            m_buttonMaterials.Click += new EventHandler(btn_ShowMaterialWithImage_Click);
            // 
            // m_labelViewMode
            // 
            m_labelViewMode.Location = new Point(84, 52);
            m_labelViewMode.Margin = new Padding(4, 0, 4, 0);
            m_labelViewMode.Name = "m_labelViewMode";
            m_labelViewMode.Size = new Size(132, 44);
            m_labelViewMode.TabIndex = 19;
            m_labelViewMode.Text = "View :";
            m_labelViewMode.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_panelLeft
            // 
            m_panelLeft.Dock = DockStyle.Left;
            m_panelLeft.Location = new Point(0, 155);
            m_panelLeft.Name = "m_panelLeft";
            m_panelLeft.Size = new Size(296, 847);
            m_panelLeft.TabIndex = 1;
            // 
            // m_panelMain
            // 
            m_panelMain.Controls.Add(m_listViewVariationItems);
            m_panelMain.Dock = DockStyle.Fill;
            m_panelMain.Location = new Point(296, 155);
            m_panelMain.Name = "m_panelMain";
            m_panelMain.Size = new Size(1920, 847);
            m_panelMain.TabIndex = 2;
            // 
            // splitter1
            // 
            splitter1.Location = new Point(296, 155);
            splitter1.Name = "splitter1";
            splitter1.Size = new Size(3, 847);
            splitter1.TabIndex = 3;
            splitter1.TabStop = false;
            // 
            // label1
            // 
            label1.Location = new Point(470, 14);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(274, 38);
            label1.TabIndex = 28;
            label1.Text = "Search:";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_listViewVariationItems
            // 
            m_listViewVariationItems.Alignment = ListViewAlignment.Top;
            m_listViewVariationItems.AllowColumnReorder = false;
            m_listViewVariationItems.AscendingSortedImg = null;
            m_listViewVariationItems.AutoFocusWhileDragItem = false;
            m_listViewVariationItems.BorderStyle = BorderStyle.Fixed3D;
            m_listViewVariationItems.CellSelectionColor = Color.FromArgb(235, 93, 11);
            m_listViewVariationItems.CorruptImg = null;
            m_listViewVariationItems.DescendingSortedImg = null;
            m_listViewVariationItems.Dock = DockStyle.Fill;
            m_listViewVariationItems.EditMode = true;
            m_listViewVariationItems.FullRowSelect = true;
            m_listViewVariationItems.HideSelectionAdvanced = true;
            m_listViewVariationItems.IsLastColumnFill = true;
            m_listViewVariationItems.LabelEdit = false;
            m_listViewVariationItems.LoadingImg = null;
            m_listViewVariationItems.Location = new Point(0, 0);
            m_listViewVariationItems.Margin = new Padding(6);
            m_listViewVariationItems.MultiSelect = false;
            m_listViewVariationItems.NAImg = null;
            m_listViewVariationItems.Name = "m_listViewVariationItems";
            m_listViewVariationItems.OverrideZoomingOnMouseWheel = false;
            m_listViewVariationItems.RowSelectionColor = Color.FromArgb(235, 235, 235);
            m_listViewVariationItems.ShowItemText = true;
            m_listViewVariationItems.ShowProgressBar = true;
            m_listViewVariationItems.Size = new Size(1920, 847);
            m_listViewVariationItems.SizeImageOfBothMode = new Size(60, 60);
            m_listViewVariationItems.Sorted = SortOrder.Ascending;
            m_listViewVariationItems.SortedColumn = -1;
            m_listViewVariationItems.Sorting = SortOrder.Ascending;
            m_listViewVariationItems.TabIndex = 18;
            m_listViewVariationItems.ViewMode = ImageListViewMode.LargeThumbnails;
            // 
            // m_comboBoxDefaultDbOrientation
            // 
            m_comboBoxDefaultDbOrientation.BackColor = Color.FromArgb(215, 215, 215);
            m_comboBoxDefaultDbOrientation.DrawMode = DrawMode.OwnerDrawVariable;
            m_comboBoxDefaultDbOrientation.DrawText = true;
            m_comboBoxDefaultDbOrientation.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxDefaultDbOrientation.FlatStyle = FlatStyle.Flat;
            m_comboBoxDefaultDbOrientation.Font = new Font("Microsoft Sans Serif", 8.25f);
            m_comboBoxDefaultDbOrientation.FormattingEnabled = true;
            m_comboBoxDefaultDbOrientation.ItemImageShift = 0;
            m_comboBoxDefaultDbOrientation.Items.AddRange(new object[] { "Horizontal", "Vertical" });
            m_comboBoxDefaultDbOrientation.ItemTextShift = 0f;
            m_comboBoxDefaultDbOrientation.Location = new Point(1804, 91);
            m_comboBoxDefaultDbOrientation.Margin = new Padding(4);
            m_comboBoxDefaultDbOrientation.Name = "m_comboBoxDefaultDbOrientation";
            m_comboBoxDefaultDbOrientation.Size = new Size(232, 33);
            m_comboBoxDefaultDbOrientation.TabIndex = 27;
            m_comboBoxDefaultDbOrientation.Visible = false;
            m_comboBoxDefaultDbOrientation.SelectedIndexChanged += new EventHandler(m_comboBoxDefaultDbOrientation_SelectedIndexChanged);
            // 
            // m_comboBoxViewMode
            // 
            m_comboBoxViewMode.BackColor = Color.FromArgb(215, 215, 215);
            m_comboBoxViewMode.DrawMode = DrawMode.OwnerDrawVariable;
            m_comboBoxViewMode.DrawText = true;
            m_comboBoxViewMode.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxViewMode.FlatStyle = FlatStyle.Flat;
            m_comboBoxViewMode.Font = new Font("Microsoft Sans Serif", 8.25f);
            m_comboBoxViewMode.FormattingEnabled = true;
            m_comboBoxViewMode.ItemImageShift = 0;
            m_comboBoxViewMode.ItemTextShift = 0f;
            m_comboBoxViewMode.Location = new Point(224, 58);
            m_comboBoxViewMode.Margin = new Padding(4);
            m_comboBoxViewMode.Name = "m_comboBoxViewMode";
            m_comboBoxViewMode.Size = new Size(224, 33);
            m_comboBoxViewMode.TabIndex = 20;
            m_comboBoxViewMode.SelectedIndexChanged += new EventHandler(m_comboBoxViewMode_SelectedIndexChanged);
            // 
            // IdmVariationControl
            // 
            AutoScaleDimensions = new SizeF(12f, 25f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitter1);
            Controls.Add(m_panelMain);
            Controls.Add(m_panelLeft);
            Controls.Add(m_panelTop);
            Name = "IDMDebugVariationControl";
            Size = new Size(2216, 1002);
            m_panelTop.ResumeLayout(false);
            m_panelTop.PerformLayout();
            m_panelMain.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
