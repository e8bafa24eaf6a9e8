/*
 * Texture library dialog. It lists JPEG textures from the configured textures folder and shows the
 * material details stored inside the selected image. Edits to those details are written back into
 * that JPEG, and the chosen file becomes a RegionMaterial result. The selected file, its decoded
 * image and its stored details form shared state. Every event that leaves an item (selection
 * change, group change, drag, confirming the dialog) first calls SaveCurrentDetailsIfNeeded, so
 * edits land in the file that was shown, and ClearCurrentItem then drops that state. Textures can
 * also be imported from disk, dragged out as materials, or added to a selection basket from the
 * list's context menu.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Materials;
using Priteza.Framework.Network;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.XmlSerializers;
using ToolStripMenuItem = Priteza.Framework.UI.AdvancedToolStripMenuItem;

namespace Priteza.Framework.Forms {
    public class SelectTextureDialog : SelectionDialogEx, IGlobalDragDrop {
        #region Fields

        /// <summary>
        /// Editor for the selected texture's details; OnSetSpecialControl hands this same instance
        /// to any special control, so both read and edit one set of values.
        /// </summary>
        private MaterialDetailsControl m_detailsControl = new MaterialDetailsControl();
        private RegionMaterial m_resultMaterial;
        private Container components;
        private readonly ToolStripMenuItem m_menuItemAddToBasket = new ToolStripMenuItem(FrameworkStrings.ADD_TO_BASKET);
        private readonly ToolStripSeparator m_basketSeparator = new ToolStripSeparator();
        /// <summary>
        /// Records whether the separator and basket entry are currently in the context menu, so
        /// they are added only once and removed only when present.
        /// </summary>
        private bool m_basketItemsAdded;

        #endregion

        #region Constructors

        /// <summary>
        /// The details control is cleared before being given to the base dialog, and the
        /// texture-specific network workers are set so network folders handle texture items.
        /// </summary>
        public SelectTextureDialog() {
            InitializeComponent();

            m_detailsControl.Clear();

            SetDetailsControl(m_detailsControl);

            m_foldersTreeControl.NetworkFolderWorker = new TextureNetworkFolderWorker();
            NetworkItemWorker = new TextureNetworkWorker();

            m_contextMenu.Opening += m_contextMenuStrip_Opening;
        }

        protected override void InitSkinResources() {
            base.InitSkinResources();
            this.m_menuItemAddToBasket.Image = Get.SkinManager.GetIconById("\\Menu\\AddToBasket.ico", 32).ToBitmap();
        }

        protected override string CreateItemText => FrameworkStrings.ADD_TEXTURE;

        #endregion

        #region Properties

        private MaterialDetails CurrentMaterialDetails { get; set; }
        private RegionMaterial ResultMaterial {
            get {
                return this.m_resultMaterial;
            }
            set {
                this.m_resultMaterial = value;
            }
        }
        public bool UseBasketAsDataSource => false;

        #endregion

        #region Disposal

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTextureDialog));
            this.SuspendLayout();
            // 
            // m_listView
            // 
            this.m_listView.LoadingImg = ((System.Drawing.Image)(resources.GetObject("m_listView.LoadingImg")));
            this.m_listView.Location = new System.Drawing.Point(320, 16);
            this.m_listView.Size = new System.Drawing.Size(1296, 810);
            this.m_foldersTreeControl.ImageSize = new System.Drawing.Size(100, 100);
            this.m_foldersTreeControl.Location = new System.Drawing.Point(16, 16);
            this.m_foldersTreeControl.Size = new System.Drawing.Size(300, 966);
            // 
            // m_splitter
            // 
            this.m_splitter.Location = new System.Drawing.Point(316, 16);
            this.m_splitter.Size = new System.Drawing.Size(2, 966);
            // 
            // SelectTextureDialog
            // 
            this.ClientSize = new System.Drawing.Size(1634, 982);
            this.MinimumSize = new System.Drawing.Size(400, 500);
            this.Name = "SelectTextureDialog";
            this.Text = "Texture Library";
            this.ResumeLayout(false);

        }

        #endregion

        #region Implementation

        /// <summary>
        /// Root folder and extension the base dialog uses to list textures; GetFileExtension also
        /// builds the import file filter.
        /// </summary>
        protected override string GetPath() => Get.PritezaSettings.TexturesPath;

        protected override string GetFileExtension() => "jpg";

        protected override Size GetGroupImageSize() => new Size(34, 34);

        protected override bool ShowCreateButton => true;

        protected override bool ShowDeleteButton => true;

        /// <summary>
        /// Pending detail edits are saved before the drag starts. Each dragged path becomes a
        /// material. Exactly one texture is dragged with its full image path under the textures
        /// root; any other count, including zero, goes through the plain DoDragDrop with the whole
        /// collection.
        /// </summary>
        protected override void OnItemDrag(StringCollection resultCollection) {
            SaveCurrentDetailsIfNeeded();

            base.OnItemDrag(resultCollection);

            RegionMaterialCollection textures = new RegionMaterialCollection();

            foreach (string str in resultCollection) {
                RegionMaterial result = MaterialConstructor.Create(str);

                textures.Add(result);
            }

            if (textures.Count == 1)
                PictureDragDrop.DoDragDrop(Path.Combine(Get.PritezaSettings.TexturesPath, textures[0].TextureFileName), textures, DragDropEffects.Link);
            else
                DoDragDrop(textures, DragDropEffects.Link);
        }

        /// <summary>
        /// Maps a folder name, compared upper-cased with the invariant culture, to its localized
        /// display label; names not listed fall back to the base translation.
        /// </summary>
        protected override string TranslateFileName(string str) {
            switch (str.ToUpper(CultureInfo.InvariantCulture)) {
                case "DOORWINDOW":
                    return FrameworkStrings.TEX_FOLDER_DOORWINDOW;
                case "EIGEN1":
                    return FrameworkStrings.TEX_FOLDER_CUSTOM1;
                case "EIGEN2":
                    return FrameworkStrings.TEX_FOLDER_CUSTOM2;
                case "ENVIROMENTMAPS":
                    return FrameworkStrings.TEX_FOLDER_CHROME;
                case "FARB":
                    return FrameworkStrings.TEX_FOLDER_COLORS;
                case "GLAS":
                    return FrameworkStrings.TEX_FOLDER_GLASS;
                case "HOLZ":
                    return FrameworkStrings.TEX_FOLDER_WOOD;
                case "METAL":
                    return FrameworkStrings.TEX_FOLDER_METAL;
                case "SONST1":
                    return FrameworkStrings.TEX_FOLDER_OTHER1;
                case "SONST2":
                    return FrameworkStrings.TEX_FOLDER_OTHER2;
                case "STEIN":
                    return FrameworkStrings.TEX_FOLDER_STONE;
                case "TAPET":
                    return FrameworkStrings.TEX_FOLDER_WALLPAPER;
                case "TEPPICH":
                    return FrameworkStrings.TEX_FOLDER_CARPETS;
                default:
                    return base.TranslateFileName(str);
            }
        }

        /// <summary>
        /// Nothing changes when the item is missing, the file is gone, or no details control
        /// exists. Otherwise the previous item's edits are saved before CurrentFile is replaced;
        /// reversing that order would write them into the newly selected file.
        /// </summary>
        protected override void OnSelectedObjectChanged(string fileName, ImageListViewItem item) {
            base.OnSelectedObjectChanged(fileName, item);

            if (item == null || !File.Exists(fileName))
                return;

            if (!ExistDetailsControl)
                return;

            SaveCurrentDetailsIfNeeded();

            CurrentFile = fileName;

            Image image = ImageUtil.DecodeVsJpeg(fileName, true);
            CurrentImage = image;

            if (image == null) {
                m_detailsControl.Clear();
                return;
            }

            // When the JPEG carries no stored details, a fresh set is named after the file, so
            // "Oak.jpg" shows as "Oak".
            MaterialDetails materialDetails = MaterialDetailsSeriallizer.ReadMaterialDetails(image);

            if (materialDetails == null) {
                materialDetails = new MaterialDetails();
                materialDetails.Name = Path.GetFileNameWithoutExtension(fileName);
            }

            CurrentMaterialDetails = materialDetails;

            if (CurrentMaterialDetails == null) {
                m_detailsControl.Clear();
                m_detailsControl.MaterialName = item.Name;
                return;
            }

            // The control receives a Clone of CurrentMaterialDetails rather than the stored
            // object; SaveCurrentDetailsIfNeeded later compares the control's values against the
            // stored object to detect edits.
            m_detailsControl.SetMaterialDetails(CurrentMaterialDetails.Clone());
        }

        /// <summary>
        /// Saves edits for the item being left, then empties the editor and the current-item state,
        /// so nothing from the old group is saved later.
        /// </summary>
        protected override void OnGroupChanged() {
            base.OnGroupChanged();

            SaveCurrentDetailsIfNeeded();

            m_detailsControl.Clear();

            ClearCurrentItem();
        }

        /// <summary>
        /// True when stored details exist and differ from the given ones, or when none were stored
        /// but the given ones are non-null.
        /// </summary>
        private bool DetailsChanged(MaterialDetails details) => CurrentMaterialDetails != null && !CurrentMaterialDetails.Equals(details) || CurrentMaterialDetails == null && details != null;

        private string CurrentFile { get; set; }

        private Image CurrentImage { get; set; }

        /// <summary>
        /// Skips when nothing was loaded and the editor still holds defaults. Otherwise, on a
        /// change, the details are embedded into the in-memory image and the JPEG is rewritten at
        /// quality 100. A read-only flag is cleared for the write and set again afterwards.
        /// Failures are reported and shown in a message box instead of being thrown.
        /// </summary>
        private void SaveCurrentDetailsIfNeeded() {
            MaterialDetails details = m_detailsControl.GetMaterialDetails();

            if (CurrentMaterialDetails == null && details.AreDefault())
                return;

            if (DetailsChanged(details))
                if (CurrentImage != null && CurrentFile != null && File.Exists(CurrentFile)) {
                    MaterialDetailsSeriallizer.WriteMaterialDetails(CurrentImage, details);

                    try {
                        FileInfo fileInfo = new FileInfo(CurrentFile);

                        bool wasReadOnly = false;

                        if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
                            wasReadOnly = true;
                            fileInfo.Attributes = fileInfo.Attributes & ~FileAttributes.ReadOnly;
                        }

                        ImageUtil.SaveJpeg(CurrentFile, CurrentImage, 100);

                        if (wasReadOnly)
                            fileInfo.Attributes = fileInfo.Attributes | FileAttributes.ReadOnly;
                    } catch (Exception ex) {
                        ErrorManager.Report("Priteza.Framework.Forms.SelectTextureDialog::SaveCurrentDetailsIfNeeded", "Couldn't save texture details", ex, "", true);
                        PritezaMessageBox.Show(FrameworkStrings.FAILED_SAVE_DETAILS, PritezaMessageBoxTypes.Error);
                    }
                }
        }

        /// <summary>
        /// Lets the user pick several JPEG files, filter "*.jpg | *.jpg", and imports each into the
        /// given folder. An exception stops the remaining files and shows one error message.
        /// </summary>
        protected override void CreateItemsInDirectory(string directoryPath) {
            using (OpenFileDialog openFileDialog = new OpenFileDialog()) {
                openFileDialog.AddExtension = true;
                openFileDialog.Multiselect = true;

                string fileExtension = "*." + GetFileExtension();

                openFileDialog.Filter = fileExtension + " | " + fileExtension;

                DialogResult dialogResult = openFileDialog.ShowDialog(this);

                if (dialogResult == DialogResult.OK)
                    try {
                        foreach (string fileName in openFileDialog.FileNames)
                            ImportTextureFile(directoryPath, fileName);
                    } catch (Exception ex) {
                        PritezaMessageBox.Show(FrameworkStrings.UNABLE_CREATE_TEXTURE, PritezaMessageBoxTypes.Error);
                        ErrorManager.Report("SelectionDialogEx::AddItems", "Image is too large", ex, "", true);
                    }
            }
        }

        /// <summary>
        /// Saves pending edits first. When a special control is present, its material supplies the
        /// result file and the material is created in replace mode. Reflectivity comes from the
        /// editor's percentage, so Reflection 40 gives 0.4. Transparency is forced to 0 and Ambient
        /// to 0.4. The current item is cleared last.
        /// </summary>
        protected

        override void FormResult() {
            base.FormResult();
            SaveCurrentDetailsIfNeeded();

            bool doReplace = false;

            if (SpecialControl != null) {
                SetResultFileName(SpecialControl.GetResultMaterial());
                doReplace = true;
            }

            if (GetResultFileName() == null)
                ResultMaterial = null;
            else {
                ResultMaterial = MaterialConstructor.Create(GetResultFileName(), doReplace, GetTextureCategory());

                MaterialDetails materialDetails = m_detailsControl.GetMaterialDetails();

                ResultMaterial.Reflectivity = materialDetails.Reflection / 100f;
                ResultMaterial.Transparency = 0;
                ResultMaterial.SetParameter("Ambient", .4f);
            }

            ClearCurrentItem();
        }
        /// <summary>
        /// Clears current item so that we don't accidently save details again
        /// </summary>
        private void ClearCurrentItem() {
            CurrentFile = null;
            CurrentImage = null;
            CurrentMaterialDetails = null;
        }

        /// <summary>
        /// Null when the dialog closed with no result file.
        /// </summary>
        public RegionMaterial GetResultMaterial() => ResultMaterial;

        /// <summary>
        /// These overloads forward to the base ShowDialog overloads with string.Empty as the extra
        /// argument.
        /// </summary>
        public void ShowDialog(EventHandler handler) {
            ShowDialog(handler, string.Empty);
        }

        public void ShowDialog(IWin32Window owner, EventHandler handler) {
            ShowDialog(owner, handler, string.Empty);
        }

        public DialogResult ShowDialog(IWin32Window owner) {
            return ShowDialog(owner, string.Empty);
        }

        /// <summary>
        /// Clears state left over from an earlier showing, so the first selection does not save
        /// stale details.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            ClearCurrentItem();
            m_detailsControl.Clear();
        }

        protected override void OnSetSpecialControl(STSpecialControl control) {
            control.DetailsControl = m_detailsControl;
        }

        protected override void OnOwnerActivated(object sender, EventArgs e) {
            // Do nothing, because we do not want to receive events from the main window here.
        }

        /// <summary>
        /// Category for the result file. It is chosen only when the path starts with CurrentFolder,
        /// and the folder is then matched exactly and case-sensitively. In "DoorWindow" only the
        /// listed wood files and "Glass.jpg" get a category; other files break out to NoneAll.
        /// "Glas", "Holz" and "Stein" map whole folders, and anything else gives NoneAll.
        /// </summary>
        private MaterialAssociation GetTextureCategory() {
            string path = GetResultFileName();

            if (!string.IsNullOrWhiteSpace(path) && path.StartsWith(CurrentFolder)) {
                string fileName = Path.GetFileName(path);

                switch (CurrentFolder) {
                    case "DoorWindow": {
                            switch (fileName) {
                                case "Eiche_1.jpg":
                                case "Kiefer_1.jpg":
                                case "Wood1.jpg":
                                case "Wood2.jpg":
                                case "Wood3.jpg":
                                    return MaterialAssociation.WoodAll;

                                case "Glass.jpg":
                                    return MaterialAssociation.GlassExt;
                            }
                            break;
                        }

                    case "Glas":
                        return MaterialAssociation.GlassAll;

                    case "Holz":
                        return MaterialAssociation.WoodAll;

                    case "Stein":
                        return MaterialAssociation.StoneAll;
                }
            }

            return MaterialAssociation.NoneAll;
        }

        #endregion

        #region Contexts menu

        /// <summary>
        /// With an item selected, the basket entries are appended once and the submenu is rebuilt
        /// on every opening, so newly created baskets appear. With no selection, the entries are
        /// removed if present.
        /// </summary>
        private void m_contextMenuStrip_Opening(object sender, CancelEventArgs e) {
            if (m_listView.SelectedItem != null) {
                if (!this.m_basketItemsAdded) {
                    m_contextMenu.Items.Add(m_basketSeparator);
                    m_contextMenu.Items.Add(m_menuItemAddToBasket);
                }
                this.FillBasketMenu();
                this.m_basketItemsAdded = true;
            } else if (this.m_basketItemsAdded) {
                m_contextMenu.Items.Remove(m_basketSeparator);
                m_contextMenu.Items.Remove(m_menuItemAddToBasket);
                this.m_basketItemsAdded = false;
            }
        }

        /// <summary>
        /// The submenu lists the project basket, a separator, then one entry per basket known to
        /// SelectionBasketManager. Each entry's Tag holds the target basket that OnMenuItemClick
        /// reads.
        /// </summary>
        private void FillBasketMenu() {
            this.m_menuItemAddToBasket.DropDownItems.Clear();
            this.m_menuItemAddToBasket.Name = "m_menuItemAddToBasketRoot";

            ToolStripMenuItem projectMenu = new ToolStripMenuItem(FrameworkStrings.PROJECT);
            projectMenu.Name = "ProjectMenuItem";
            projectMenu.AccessibleDescription = nameof(SelectTextureDialog);
            projectMenu.Click += this.OnMenuItemClick;
            projectMenu.Tag = Get.Document.ProjectSelectionBasketItems;
            this.m_menuItemAddToBasket.DropDownItems.Add(projectMenu);

            this.m_menuItemAddToBasket.DropDownItems.Add(new ToolStripSeparator());

            foreach (SelectionBasketItems newBasket in SelectionBasketManager.Instance.Baskets) {
                projectMenu = new ToolStripMenuItem(newBasket.Name);
                projectMenu.Name = "BasketMenuItem" + newBasket.Name;
                projectMenu.AccessibleDescription = nameof(SelectTextureDialog);
                projectMenu.Click += this.OnMenuItemClick;
                projectMenu.Tag = newBasket;
                this.m_menuItemAddToBasket.DropDownItems.Add(projectMenu);
            }
        }

        /// <summary>
        /// Adds the current result file as a non-replacing material with its texture category to
        /// the basket in the clicked item's Tag. It returns silently when the sender or Tag has the
        /// wrong type or no material can be created.
        /// </summary>
        private void OnMenuItemClick(object sender, EventArgs e) {
            using (new WaitCursor()) {
                if (!(sender is System.Windows.Forms.ToolStripMenuItem stripMenuItem))
                    return;
                if (!(stripMenuItem.Tag is SelectionBasketItems tag))
                    return;
                RegionMaterial itemValue = MaterialConstructor.Create(GetResultFileName(),
                    false, GetTextureCategory());
                if (itemValue == null)
                    return;
                SelectionBasketManager.Instance.AddItem(tag, itemValue);
            }
        }
        #endregion

        /// <summary>
        /// Copies the file into the target folder under its own name, unless the texture size check
        /// fails. Open, path and access errors show a message and stop before anything else
        /// happens. The copy then gets details sized to its pixels, e.g. 1024×512 gives SizeF(1024,
        /// 512), named after the file and resaved at quality 100.
        /// </summary>
        protected void ImportTextureFile(string directoryPath, string fileName) {
            string str = Path.Combine(directoryPath, Path.GetFileName(fileName));
            try {
                using (FileStream fileStream = File.OpenRead(fileName)) {
                    if (!ImageUtil.CheckTextureImageSize(fileStream, this))
                        return;
                    using (FileStream inV = File.OpenWrite(str))
                        fileStream.CopyTo(inV);
                }
            } catch (IOException) {
                PritezaMessageBox.Show(ParentForm, FrameworkStrings.CANNOT_OPEN_FILE, PritezaMessageBoxTypes.Error, false);
                return;
            } catch (ArgumentException) {
                PritezaMessageBox.Show(ParentForm, FrameworkStrings.CANNOT_OPEN_FILE, PritezaMessageBoxTypes.Error, false);
                return;
            } catch (UnauthorizedAccessException) {
                PritezaMessageBox.Show(ParentForm, FrameworkStrings.CANNOT_OPEN_FILE, PritezaMessageBoxTypes.Error, false);
                return;
            }
            Image image = ImageUtil.DecodeVsJpeg(str, true);
            MaterialDetails materialDetails = new MaterialDetails() { Size = new SizeF(image.Width, image.Height) };
            materialDetails.Name = Path.GetFileNameWithoutExtension(str);
            MaterialDetailsSeriallizer.WriteMaterialDetails(image, materialDetails);
            ImageUtil.SaveJpeg(str, image, 100);
            // The local copy is deleted only when a network folder is selected and the network
            // worker fails to add it; otherwise it stays.
            if (!this.m_foldersTreeControl.IsSelectedNetworkFolder() || NetworkItemWorker.AddItem(str))
                return;
            File.Delete(str);
        }
    }
}
