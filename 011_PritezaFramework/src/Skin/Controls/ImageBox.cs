/*
 * Shows one texture as a small thumbnail beside a name label and a "..." actions button, and lets
 * the user set, copy or clear that texture. Every input path ends in the Texture setter: the
 * open-file dialog, clipboard paste, dropped files, HTML image links, dropped RegionMaterial
 * objects and the Remove item. The setter stores the texture in m_texture, redraws the thumbnail
 * and label through DisplayTexture, then raises ImageChanged. Outgoing paths read m_texture
 * directly: Copy puts a bitmap on the clipboard, dragging the thumbnail offers the file path, and
 * double-clicking the label copies its text. The constructor must run InitializeComponent before
 * InitContextMenu, because the menu attaches to the designer-created picture box.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.Web;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// This control displays an image with optional title
    /// </summary>
    public class ImageBox : UserControl
    {
        /// <summary>
        /// Shown in the picture box while Texture is null.
        /// </summary>
        private readonly Image m_noneImage;
        /// <summary>
        /// Shown when the texture cannot be loaded or shrunk to a displayable image.
        /// </summary>
        private readonly Image m_errorImage;
        /// <summary>
        /// Created by InItContextMenuItems, which runs again on every skin theme change and then
        /// replaces this reference.
        /// </summary>
        private ToolStripMenuItem menuItemCopy;
        private ToolStripMenuItem menuItemPaste;
        /// <summary>
        /// Backing field for Texture; the copy, drag and context-menu handlers read it directly.
        /// </summary>
        private ITextureSource m_texture;

        /// <summary>
        /// Fires when user changes image
        /// </summary>
        public event EventHandler ImageChanged;

        /// <summary>
        /// Fires when user changes image
        /// </summary>
        public void OnImageChanged()
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot leave a null delegate to invoke.
            EventHandler handler = ImageChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);

            // Item texts are reset to the localized strings here so they always show the copy
            // and paste texts.
            menuItemCopy.Text = FrameworkStrings.COPY;
            menuItemPaste.Text = FrameworkStrings.PASTE;
        }

        /// <summary>
        /// Control will resize image, if image is bigger then the control size
        /// </summary>
        public bool AutoDecreaseSize { get; set; }

        /// <summary>
        /// Texture image data displayed in the control
        /// </summary>
        public ITextureSource Texture
        {
            get { return m_texture; }
            set
            {
                // Order matters: the value is stored first so DisplayTexture reads it, and the
                // event is raised last so subscribers see the updated display. Assigning the same
                // value again still redraws and raises the event.
                m_texture = value;
                DisplayTexture();
                OnImageChanged();
            }
        }

        /// <summary>
        /// Displays texture image in the control
        /// </summary>
        private void DisplayTexture()
        {
            // Clears the size and path tooltips of the previous texture; the label tooltip is set
            // again only for file textures, so a memory or null texture would otherwise keep a
            // stale path.
            m_toolTip.RemoveAll();

            if (Texture == null)
            {
                // The doubled braces in the format string are literal braces, so the localized
                // none text appears wrapped in curly brackets.
                m_labelImageName.Text = string.Format("{{{0}}}", FrameworkStrings.NONE);
                m_labelImageName.BackColor = ColorSchema.ControlBackColor;
                m_labelImageName.ForeColor = SystemColors.GrayText;
                Font f = m_labelImageName.Font;
                // Italic marks the empty state; both other branches rebuild the font with the
                // default style to undo this after a null texture.
                m_labelImageName.Font = new Font(f.FontFamily, f.SizeInPoints, FontStyle.Italic);
                m_pictureBoxImage.Image = m_noneImage;
                m_pictureBoxImage.BackColor = ColorSchema.ControlBackColor;
                
            }
            else
            {
                // Passing true then false asks the loader for the display image; a null result
                // means the image could not be decoded, so the error image is chosen below.
                Image image = Get.MaterialsManager.TextureImageLoader.GetTextureImage(Texture, true, false);
                // The tooltip reports the loaded image's own pixel size before any shrinking, for
                // example "1024 x 768" even when the thumbnail is 20 x 20.
                if (image != null)
                    m_toolTip.SetToolTip(m_pictureBoxImage, image.Width + " x " + image.Height);
                // DecreaseSize returns its input when no shrink is needed, so the error image
                // shows when the image cannot be decoded or the resize itself yields null.
                m_pictureBoxImage.Image = image == null ? m_errorImage : (DecreaseSize(image) ?? m_errorImage);
                if (Texture is FileTextureSource)
                {
                    // The full path goes in the label and in its tooltip, since the label uses
                    // AutoEllipsis and may cut a long path short.
                    string text = string.Format("{0}", (((Datamodel.Materials.Textures.FileTextureSource)Texture).FullPath));
                    m_labelImageName.Text = text;
                    Font f = m_labelImageName.Font;
                    m_labelImageName.Font = new Font(f.FontFamily, f.SizeInPoints);
                    m_labelImageName.BackColor = ColorSchema.ControlBackColor;
                    m_toolTip.SetToolTip(m_labelImageName, text);
                }
                else
                {
                    m_labelImageName.Text = string.Format("{{{0}}}", FrameworkStrings.IN_MEMORY);
                    Font f = m_labelImageName.Font;
                    m_labelImageName.Font = new Font(f.FontFamily, f.SizeInPoints);
                    m_labelImageName.BackColor = ColorSchema.ControlBackColor;
                }
            }
        }

        Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuFunctionality m_menu = new ContextMenuFunctionality();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="noneImage">None image</param>
        /// <param name="errorImage">Error image</param>
        public ImageBox(Image noneImage, Image errorImage)
        {
            // The designer-created controls must exist before the lines below set the picture box
            // and build the context menu on it.
            InitializeComponent();
            // Thumbnails are shrunk to the picture box by default; callers can turn this off after
            // construction.
            AutoDecreaseSize = true;
            m_noneImage = noneImage;
            m_errorImage = errorImage;
            // Needed for the DragEnter and DragDrop handlers wired in InitializeComponent to be
            // called.
            m_pictureBoxImage.AllowDrop = true;

            InitContextMenu();
        }
        /// <summary>
        /// Set size of actions button
        /// </summary>
        /// <param name="sizeInPixels">Size in pixels</param>
        public void SetSizeOfActionsButton(float sizeInPixels)
        {
            // Rebuilds all three columns: the thumbnail column keeps 20 pixels scaled for DPI, the
            // name column takes the rest, and the actions button column gets the given width as
            // is, with no DPI scaling.
            m_tableLayoutPanelLayout.ColumnStyles.Clear();
            m_tableLayoutPanelLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,
                DpiCompensateHelper.CompensateDpi(20)));
            m_tableLayoutPanelLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            m_tableLayoutPanelLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, sizeInPixels));
        }

        /// <summary>
        /// Initializes context menu for image box
        /// </summary>
        public void InitContextMenu()
        {
            // The items are built first because the menu adds the current item objects.
            InItContextMenuItems();
            ContextMenuStrip contextMenu = new ContextMenuStrip();
            contextMenu.AccessibleDescription = "ImageBox";
            contextMenu.Items.Add(menuItemCopy);
            contextMenu.Items.Add(menuItemPaste);

            AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(contextMenu);
            m_pictureBoxImage.ContextMenuStrip = contextMenu;
            // Visibility of Copy and Paste is decided on each opening, so it follows the clipboard
            // and the texture at that moment.
            contextMenu.Opening += OnContextMenu_Opening;
            // Matched by the unsubscription in Dispose.
            Get.SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
           
            
        }

        void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            // Rebuilds the menu items so their icons come from the new theme, and reapplies the
            // panel back colors.
            InItContextMenuItems();
        }

        private void InItContextMenuItems()
        {

            // Icons are requested at size 32; if one is not found its menu item is built with no
            // image.
            Icon menuItem_pasteIcon = Get.SkinManager.GetIconById("\\Menu\\paste.ico", 32);
            Icon menuItem_copyIcon = Get.SkinManager.GetIconById("\\Menu\\copy.ico", 32);
            Image menuItem_paste = null;
            Image menuItem_copy = null;
            if (menuItem_pasteIcon != null)
            {
                menuItem_paste = menuItem_pasteIcon.ToBitmap();
            }
            if (menuItem_copyIcon != null)
            {
                menuItem_copy = menuItem_copyIcon.ToBitmap();
            }
            

            
            menuItemCopy = new AdvancedToolStripMenuItem(FrameworkStrings.COPY,menuItem_copy,OnMenuItemCopy_Click);
            menuItemCopy.Name = "m_menuItemCopy";
            menuItemPaste = new AdvancedToolStripMenuItem(FrameworkStrings.PASTE,menuItem_paste, OnMenuItemPaste_Click);
            menuItemPaste.Name = "m_menuItemPaste";
            // Set here rather than in the designer so the colors follow ColorSchema after each
            // theme change.
            m_panelImageBox.BackColor = ColorSchema.ControlBackColor;
            m_panelImageName.BackColor = ColorSchema.ControlBackColor;
        }
        /// <summary>
        /// This method re-check the preconditions to make which contextmenu's items
        /// visible in this time.
        /// </summary>
        private void OnContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Copy needs a texture to read from.
            menuItemCopy.Visible = m_texture != null;
            var droplist = System.Windows.Forms.Clipboard.GetFileDropList();
            // Paste is shown for a compatible file on the clipboard, and the bitmap check below
            // can show it even when no file matches.
            menuItemPaste.Visible = DragDropHandler.HasCompatibleTextureFiles(droplist);
            if (System.Windows.Forms.Clipboard.GetDataObject() != null &&
                System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent(DataFormats.Bitmap))
            {
                menuItemPaste.Visible = true;
            }
        }

        /// <summary>
        /// Decrease image size if need
        /// </summary>
        /// <param name="image">Original image</param>
        /// <returns>Image</returns>
        private Image DecreaseSize(Image image)
        {
            // Only shrinks, never enlarges: a 64 x 32 image in a 20 x 20 box exceeds the width and
            // is resized to the box size, while a 16 x 16 image is returned unchanged.
            Image result = image;
            if (AutoDecreaseSize)
            {
                if (image.Width > m_pictureBoxImage.Width || image.Height > m_pictureBoxImage.Height)
                {
                    result = ImageUtil.ResizeImage(image, m_pictureBoxImage.Size, true);
                }
            }
            return result;
        }

        /// <summary>
        /// Shows browse context menu
        /// </summary>
        private void OnButtonActions_MouseClick(object sender, MouseEventArgs e)
        {
            // A new menu is built on every press of the button, which is wired to MouseDown; it
            // opens 10 pixels left of the press point.
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Name = "contextMenuBrowse";
            menu.AccessibleDescription = "ImageBox";
            ToolStripMenuItem menuItemSelect = new AdvancedToolStripMenuItem(
                FrameworkStrings.OPEN_FROM_FILE, null, OnMenuItemOpenFromFile_Click);
            menuItemSelect.Name = "openFromFileItem";
            menu.Items.Add(menuItemSelect);

            ToolStripMenuItem menuItemRemove = new AdvancedToolStripMenuItem(
                FrameworkStrings.REMOVE, null, OnMenuItemClear_Click);
            menuItemRemove.Name = "clearItem";
            menu.Items.Add(menuItemRemove);

            AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(menu);
            menu.Show(m_buttonActions, new Point(e.X - 10, e.Y));
        }

        /// <summary>
        /// Opens image from file
        /// </summary>
        private void OnMenuItemOpenFromFile_Click(object sender, EventArgs e)
        {
            // When the current texture is a file with a path, the dialog opens in that file's
            // folder.
            if (m_texture is Datamodel.Materials.Textures.FileTextureSource)
            {
                Datamodel.Materials.Textures.FileTextureSource res
                    = m_texture as Datamodel.Materials.Textures.FileTextureSource;
                if (!string.IsNullOrEmpty(res.FullPath))
                {
                    m_openFileDialog.InitialDirectory = Path.GetDirectoryName(res.FullPath);
                }
            }

            if (m_openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = m_openFileDialog.FileName;
                TrySelectFile(fileName);
            }
        }

        /// <summary>
        /// Copy Image to clipboard
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event parameters</param>
        private void OnMenuItemCopy_Click(object sender, EventArgs e)
        {
            if (m_texture == null)
                return;

            // Copies the texture's full image as read by ImageUtil, not the possibly shrunk
            // thumbnail.
            Image image = ImageUtil.ReadImageFromTextureSource(m_texture);
            if (image == null)
                return;

            using (WaitCursor wc = new WaitCursor())
            {
                // Bitmap format matches what the Opening handler and SetImageFromClipboard look
                // for, so the copy can be pasted into another ImageBox.
                System.Windows.Forms.Clipboard.SetData(DataFormats.Bitmap, new Bitmap(image));
            }
        }

        /// <summary>
        /// Paste image from clipboard
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event parameters</param>
        private void OnMenuItemPaste_Click(object sender, EventArgs e)
        {
            try
            {
                using (WaitCursor wc = new WaitCursor())
                {
                    SetImageFromClipboard();
                }
            }
            catch (Exception ex)
            {
                // Failures while reading the clipboard or loading are reported here instead of
                // escaping the menu click.
                ErrorManager.Report("ImageBox::OnMenuItemPaste_Click", ex);
            }
        }

        /// <summary>
        /// Sets image from clipboard
        /// </summary>
        private void SetImageFromClipboard()
        {

            StringCollection droplist = System.Windows.Forms.Clipboard.GetFileDropList();
            // A file list takes priority over bitmap data, and only its first entry is used; if
            // that file is incompatible the method returns without trying a bitmap.
            if (droplist.Count > 0)
            {
                if (!DragDropHandler.IsCompatibleTextureFile(droplist[0]))
                    return;

                TrySelectFile(droplist[0]);
                return;
            }

            if (System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent(DataFormats.Bitmap))
            {
                System.Drawing.Image clipboardImage =
                    (System.Drawing.Bitmap)System.Windows.Forms.Clipboard.GetDataObject().GetData(DataFormats.Bitmap);
                using (MemoryStream ms = new MemoryStream())
                {
                    // The clipboard bitmap is encoded as PNG, and the stream is rewound so the
                    // texture source reads from byte zero.
                    clipboardImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    ms.Seek(0, SeekOrigin.Begin);
                    Texture = new MemoryTextureSource(ms);
                }
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components such as the tooltip.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (disposing)
            {
                // Removes the theme subscription made in InitContextMenu so later theme changes no
                // longer call into this control and the manager keeps no reference to it.
                Get.SkinManager.SkinThemeChanged -= new EventHandler(SkinManager_SkinThemeChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets new file
        /// </summary>
        private bool TrySelectFile(string fileName)
        {
            try
            {
                using (FileStream fileStream = File.OpenRead(fileName))
                {
                    // The file is opened only for this size check, which receives ParentForm as
                    // owner; a false result rejects the file before any texture is built.
                    if (!ImageUtil.CheckTextureImageSize(fileStream, ParentForm))
                        return false;
                }
            }
            catch (IOException )
            {
                // An IOException while opening, such as a missing or locked file, shows an error
                // and leaves Texture unchanged.
                PritezaMessageBox.Show(ParentForm, FrameworkStrings.CANNOT_OPEN_FILE, PritezaMessageBoxTypes.Error);
                return false;
            }

            UserImageTextureSource testTextre = new UserImageTextureSource(fileName);
            Image image = Get.MaterialsManager.TextureImageLoader.GetTextureImage(testTextre, false, true);
            if (image == null)
            {
                PritezaMessageBox.Show(ParentForm, FrameworkStrings.CANNOT_OPEN_FILE, PritezaMessageBoxTypes.Error);
            }

            // The texture is assigned even when the image failed to load, so the error image
            // appears; the return value still reports the failure, which lets HandleDragDrop go on
            // to the next dropped file.
            Texture = testTextre;
            return image != null;
        }

        /// <summary>
        /// Clears image
        /// </summary>
        private void OnMenuItemClear_Click(object sender, EventArgs e)
        {
            // Goes through the setter, so the none display appears and ImageChanged is raised.
            Texture = null;
        }

        /// <summary>
        /// Events handler
        /// </summary>
        private void OnLabelImageName_DoubleClick(object sender, EventArgs e)
        {
            // The label text is either the file path or the braced none or in-memory text, and
            // that is what gets copied.
            if (!string.IsNullOrEmpty(m_labelImageName.Text))
            {
                System.Windows.Forms.Clipboard.SetText(m_labelImageName.Text);
            }

            //Invalidate texture as it might have changed
            if (Texture != null)
                Get.MaterialsManager.TextureImageLoader.InvalidateTexture(Texture);
        }

        /// <summary>
        /// Events handler
        /// </summary>
        private void OnPictureBoxImage_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging out starts only while the left button is held during a move.
            if (e.Button == MouseButtons.Left)
            {
                StartDragDrop();
            }
        }

        /// <summary>
        /// Object being dragged
        /// </summary>
        private IDataObject CurrentDragData { get; set; }

        /// <summary>
        /// Starts drag and drop of selected regions
        /// </summary>
        private void StartDragDrop()
        {
            if (m_texture == null)
                return;

            // In-memory textures have no file to hand to a drop target.
            if (m_texture is Datamodel.Materials.Textures.MemoryTextureSource)
                return;

            // The path is offered as a one-entry file drop list, the same format this control
            // accepts on drop.
            string name = ((Datamodel.Materials.Textures.FileTextureSource)m_texture).FullPath;
            string[] files = new string[] { name };
            IDataObject dataObject = new System.Windows.Forms.DataObject(
                DataFormats.FileDrop, files);
            //To avoid receiving dropped items in our own control
            CurrentDragData = dataObject;
            PictureDragDrop.DoDragDrop(name, dataObject,
                DragDropEffects.All);
        }


        /// <summary>
        /// This method allow copy from outside to our control
        /// </summary>
        private void OnPictureBoxImage_DragEnter(object sender, DragEventArgs e)
        {
            // A drag that began in this control carries the stored data object; when it comes back
            // the handler returns without choosing an effect.
            if (CurrentDragData == e.Data)
                return;

            try
            {
                // Exceptions from reading the drag data are reported instead of escaping the drag
                // event.
                DragEnterHandler(e);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ImageBox::OnPictureBoxImage_DragEnter", ex);
            }
        }

        /// <summary>
        /// This method allow copy from outside to our control
        /// </summary>
        private static void DragEnterHandler(DragEventArgs e)
        {
            // Checks run in order: a compatible first dropped file, then a compatible first image
            // link in HTML data, then a RegionMaterial; a source that fails one check falls
            // through to the next, and the effect ends as None when none match.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (files != null && files.Length == 0)
                    return;

                if (DragDropHandler.IsCompatibleTextureFile(files[0]))
                {
                    e.Effect = DragDropEffects.All;
                    return;
                }
            }

            if (e.Data.GetDataPresent(DataFormats.Html))
            {
                List<Uri> uris = WebDownloader.FetchIMGLinksFromHtmlSource(
                    e.Data.GetData(DataFormats.Html) as string);
                if (uris.Count > 0 && DragDropHandler.IsCompatibleTextureFile(uris[0].LocalPath))
                {
                    e.Effect = DragDropEffects.All;
                    return;
                }
            }

            // A RegionMaterial is accepted as a link, unlike files and HTML links, which allow all
            // effects.
            if (e.Data.GetData(typeof(RegionMaterial)) is RegionMaterial)
            {
                e.Effect = DragDropEffects.Link;
                return;
            }

            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// This method allow copy from outside to our control
        /// </summary>
        private void OnPictureBoxImage_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // The wait cursor covers file loading and downloading, which can take a while.
                using (WaitCursor wc = new WaitCursor())
                {
                    HandleDragDrop(e);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ImageBox::OnPictureBoxImage_DragDrop", ex);
            }
        }

        /// <summary>
        /// This method allow copy from outside to our control
        /// </summary>
        private void HandleDragDrop(DragEventArgs e)
        {
            // Unlike DragEnterHandler, which checks only the first file, every dropped file is
            // tried in order until TrySelectFile accepts one; a file that fails to load still sets
            // the error image before the next is tried.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string file in files)
                {
                    if (DragDropHandler.IsCompatibleTextureFile(file))
                    {
                        if (TrySelectFile(file))
                            return;
                    }
                }
            }

            // Only the first image link is used: an incompatible one ends the drop, and a
            // compatible one is downloaded to a local file that then goes through the same checks
            // as a dropped file.
            if (e.Data.GetDataPresent(DataFormats.Html))
            {
                List<Uri> uris = WebDownloader.FetchIMGLinksFromHtmlSource(
                    e.Data.GetData(DataFormats.Html) as string);
                if (uris.Count > 0)
                {
                    if (!DragDropHandler.IsCompatibleTextureFile(uris[0].LocalPath))
                        return;

                    string fileName = WebDownloader.DownloadFile(uris[0]);
                    if (TrySelectFile(fileName))
                        return;
                }
            }

            if (e.Data.GetData(typeof(RegionMaterial)) is RegionMaterial)
            {
                RegionMaterial mat = e.Data.GetData(typeof(RegionMaterial)) as RegionMaterial;
                if (mat == null)
                    return;

                // The material's diffuse map is used only when the loader can produce an image for
                // it; otherwise the current texture is kept.
                if (Get.MaterialsManager.TextureImageLoader
                    .GetTextureImage(mat.DiffuseMap, false, true) == null)
                    return;

                Texture = mat.DiffuseMap;
            }
        }

        #region Component Designer generated code

        private IContainer components;
        private TableLayoutPanel m_tableLayoutPanelLayout;
        private AdvancedButton m_buttonActions;
        private OpenFileDialog m_openFileDialog;
        /// <summary>
        /// Its size is the bound that DecreaseSize shrinks to, and CenterImage mode centers smaller
        /// images without stretching them.
        /// </summary>
        private PictureBox m_pictureBoxImage;
        private AdvancedPanel m_panelImageBox;
        private AdvancedPanel m_panelImageName;
        private AdvancedLabel m_labelImageName;
        private ToolTip m_toolTip;

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.m_tableLayoutPanelLayout = new TableLayoutPanel();
            this.m_buttonActions = new AdvancedButton();
            this.m_panelImageBox = new AdvancedPanel();
            this.m_pictureBoxImage = new PictureBox();
            this.m_panelImageName = new AdvancedPanel();
            this.m_labelImageName = new AdvancedLabel();
            this.m_openFileDialog = new OpenFileDialog();
            this.m_toolTip = new ToolTip(this.components);
            this.m_tableLayoutPanelLayout.SuspendLayout();
            this.m_panelImageBox.SuspendLayout();
            ((ISupportInitialize)(this.m_pictureBoxImage)).BeginInit();
            this.m_panelImageName.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanelLayout
            // 
            this.m_tableLayoutPanelLayout.ColumnCount = 3;
            this.m_tableLayoutPanelLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.m_tableLayoutPanelLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.m_tableLayoutPanelLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.m_tableLayoutPanelLayout.Controls.Add(this.m_buttonActions, 2, 0);
            this.m_tableLayoutPanelLayout.Controls.Add(this.m_panelImageBox, 0, 0);
            this.m_tableLayoutPanelLayout.Controls.Add(this.m_panelImageName, 1, 0);
            this.m_tableLayoutPanelLayout.Dock = DockStyle.Fill;
            this.m_tableLayoutPanelLayout.Location = new Point(0, 0);
            this.m_tableLayoutPanelLayout.Name = "m_tableLayoutPanelLayout";
            this.m_tableLayoutPanelLayout.RowCount = 1;
            this.m_tableLayoutPanelLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.m_tableLayoutPanelLayout.Size = new Size(136, 20);
            this.m_tableLayoutPanelLayout.TabIndex = 0;
            // 
            // m_buttonActions
            // 
            this.m_buttonActions.AdvancedMode = false;
            this.m_buttonActions.AutoCheck = false;
            this.m_buttonActions.BorderStyleLeft = BorderStyles.None;
            this.m_buttonActions.BorderStyleRight = BorderStyles.None;
            this.m_buttonActions.BottomColorGradient = Color.Empty;
            this.m_buttonActions.Checked = false;
            this.m_buttonActions.Description = "";
            this.m_buttonActions.DisabledIcon = null;
            this.m_buttonActions.Dock = DockStyle.Fill;
            this.m_buttonActions.Icon = null;
            this.m_buttonActions.IconMouseDown = null;
            this.m_buttonActions.IconMouseOver = null;
            this.m_buttonActions.Location = new Point(116, 0);
            this.m_buttonActions.Margin = new Padding(0);
            this.m_buttonActions.Name = "m_buttonActions";
            this.m_buttonActions.Orientation = Orientation.Horizontal;
            this.m_buttonActions.ShowDialogIndicator = false;
            this.m_buttonActions.ShowSettingsIndicator = false;
            this.m_buttonActions.Size = new Size(20, 20);
            this.m_buttonActions.Style = ButtonStyles.Gradient;
            this.m_buttonActions.TabIndex = 3;
            this.m_buttonActions.Text = "...";
            this.m_buttonActions.TextOffset = 0;
            this.m_buttonActions.UseVisualStyleBackColor = false;
            this.m_buttonActions.MouseDown += new MouseEventHandler(this.OnButtonActions_MouseClick);
            // 
            // m_panelImageBox
            // 
            this.m_panelImageBox.Advanced3DBorder = false;
            this.m_panelImageBox.Controls.Add(this.m_pictureBoxImage);
            this.m_panelImageBox.Dock = DockStyle.Fill;
            this.m_panelImageBox.IsCurrent = false;
            this.m_panelImageBox.Location = new Point(0, 0);
            this.m_panelImageBox.Margin = new Padding(0);
            this.m_panelImageBox.Name = "m_panelImageBox";
            this.m_panelImageBox.NeedPaintDeepness = false;
            this.m_panelImageBox.Padding = new Padding(0);
            this.m_panelImageBox.Size = new Size(20, 20);
            this.m_panelImageBox.TabIndex = 5;
            this.m_panelImageBox.UseGradient = false;
            // 
            // m_pictureBoxImage
            // 
            this.m_pictureBoxImage.BackColor = Color.Transparent;
            this.m_pictureBoxImage.Dock = DockStyle.Fill;
            this.m_pictureBoxImage.Location = new Point(0, 0);
            this.m_pictureBoxImage.Margin = new Padding(0);
            this.m_pictureBoxImage.Name = "m_pictureBoxImage";
            this.m_pictureBoxImage.Size = new Size(20, 20);
            this.m_pictureBoxImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxImage.TabIndex = 4;
            this.m_pictureBoxImage.TabStop = false;
            this.m_pictureBoxImage.DragDrop += new DragEventHandler(this.OnPictureBoxImage_DragDrop);
            this.m_pictureBoxImage.DragEnter += new DragEventHandler(this.OnPictureBoxImage_DragEnter);
            this.m_pictureBoxImage.MouseMove += new MouseEventHandler(this.OnPictureBoxImage_MouseMove);
            // 
            // m_panelImageName
            // 
            this.m_panelImageName.Advanced3DBorder = false;
            this.m_panelImageName.Controls.Add(this.m_labelImageName);
            this.m_panelImageName.Dock = DockStyle.Fill;
            this.m_panelImageName.IsCurrent = false;
            this.m_panelImageName.Location = new Point(20, 0);
            this.m_panelImageName.Margin = new Padding(0);
            this.m_panelImageName.Name = "m_panelImageName";
            this.m_panelImageName.NeedPaintDeepness = false;
            this.m_panelImageName.Size = new Size(96, 20);
            this.m_panelImageName.TabIndex = 6;
            this.m_panelImageName.UseGradient = false;
            // 
            // m_labelImageName
            // 
            this.m_labelImageName.AutoEllipsis = true;
            this.m_labelImageName.BackColor = Color.Transparent;
            this.m_labelImageName.Dock = DockStyle.Fill;
            this.m_labelImageName.Location = new Point(0, 0);
            this.m_labelImageName.Margin = new Padding(0);
            this.m_labelImageName.Name = "m_labelImageName";
            this.m_labelImageName.Size = new Size(96, 20);
            this.m_labelImageName.TabIndex = 0;
            this.m_labelImageName.TextAlign = ContentAlignment.MiddleLeft;
            this.m_labelImageName.DoubleClick += new EventHandler(this.OnLabelImageName_DoubleClick);
            // 
            // m_openFileDialog
            // 
            this.m_openFileDialog.Filter = "Image Files (*.bmp, *.png, *.jpg)|*.bmp;*.png;*.jpg";
            // 
            // ImageBox
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.m_tableLayoutPanelLayout);
            this.Name = "ImageBox";
            this.Size = new Size(136, 20);
            this.m_tableLayoutPanelLayout.ResumeLayout(false);
            this.m_panelImageBox.ResumeLayout(false);
            ((ISupportInitialize)(this.m_pictureBoxImage)).EndInit();
            this.m_panelImageName.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
