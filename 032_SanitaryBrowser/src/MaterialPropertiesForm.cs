/*
 * Edits one IDMMaterial in a dialog. LoadMaterial copies the material's fields into the text boxes
 * and draws the texture thumbnail and the material preview. SaveMaterial, run by the OK button,
 * writes the parsed text back to the material. Texture changes (file dialog, clipboard paste,
 * remove) and colour changes write to Material at once and redraw the preview, so Cancel does not
 * undo them. LoadMaterial must run before any handler fires, because Material and Database stay
 * null until it does.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls.ColorPickerDialog;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    public partial class MaterialPropertiesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared by every handler. It is set by LoadMaterial and changed in place by the texture
        /// and colour handlers as well as by SaveMaterial.
        /// </summary>
        IDMMaterial Material { get; set; }
        IDMSanitaryDatabase Database { get; set; }

        public MaterialPropertiesForm()
        {
            this.InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            // The base call runs first, and then the icons are set.
            base.OnLoad(e);
            this.LoadWindowIcon();
            this.UpdateButtonIcons();
        }

        void UpdateButtonIcons()
        {
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
        }

        /// <summary>
        /// Any exception while loading the icon is swallowed, so the form keeps its default icon.
        /// </summary>
        protected virtual void LoadWindowIcon()
        {
            try
            {
                Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (System.Exception)
            { }
        }
        /// <summary>
        /// readOnly only locks the ID box; every other field stays editable.
        /// </summary>
        public void LoadMaterial(IDMMaterial material, IDMSanitaryDatabase database, bool readOnly = false)
        {
            Database = database;
            Material = material;

            m_textBoxMaterialID.Text = material.MATERIAL_NO;
            m_textBoxMaterialID.ReadOnly = readOnly;
            m_textBoxMaterialName.Text = material.MATERIAL_NAME;

            m_textBoxTextureName.Text = material.TextureFileName;
            m_textBoxRealTextureWidth.Text = material.REAL_MEASUREMENT_X.ToString();
            m_textBoxRealTextureHeight.Text = material.REAL_MEASUREMENT_Y.ToString();
            m_textBoxTextureOrintation.Text = material.TEXTURE_DELIVERED_ORIENTATION;
            m_TextBox_TEXTURE_TILE.Text = material.TEXTURE_TILE.ToString();
            // Reflectivity is stored as a fraction and shown as a percent, for example 0.35 is
            // shown as "35". Glossiness below is shown unscaled.
            m_TextBoxReflection.Text = (material.Reflectivity * 100).ToString();


            m_TextBoxGlossines.Text = material.Glossiness.ToString();
            m_textBox_TRANSPARENCY.Text = material.TRANSPARENCY.ToString();

            // An empty Color (the default value) shows blank text and a transparent swatch instead
            // of a black one.
            if (!material.Color.IsEmpty)
            {
                m_textBoxMaterialColor.Text = "R:" + material.Color.R.ToString() + "; G:" + material.Color.G.ToString() + "; B:" + material.Color.B.ToString();
                m_pictureBoxMaterialColor.BackColor = material.Color;
            }
            else
            {
                m_textBoxMaterialColor.Text = "";
                m_pictureBoxMaterialColor.BackColor = Color.Transparent;
            }

            // Any failure while reading the texture or building the preview is swallowed, so the
            // text fields stay filled even when no images appear.
            try
            {
                // The texture is expected in DrametroDatabasePath\BrandID\images. A missing file
                // clears the thumbnail instead of failing.
                var texturePath = Path.Combine(PritezaSettings.DrametroDatabasePath, database.BrandID, "images") + @"\" + material.TextureFileName;

                if (File.Exists(texturePath))
                {
                    m_pictureBoxTexture.Image = ImageUtil.ReadImageFromFile(texturePath, true);
                }
                else
                {
                    m_pictureBoxTexture.Image = null;
                }

                // The preview is built from the material's current fields at 255x255 pixels.
                m_pictureBoxMaterialPreview.Image = ImageListViewItemIDMVariation.GetMaterialImage(material, 1, new System.Drawing.Size(255, 255), database.Database.ID);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Each numeric field is written only when its text parses as an unsigned integer;
        /// otherwise the old value stays. For example, "", "-5" or "12.5" leave the width
        /// unchanged.
        /// </summary>
        internal void SaveMaterial()
        {
            // The ID is only checked to be numeric and is stored as the typed text, so "0042" is
            // kept as "0042" rather than "42".
            if (uint.TryParse(m_textBoxMaterialID.Text, out var materialNo))
                Material.MATERIAL_NO = m_textBoxMaterialID.Text;

            // Written without any check, so an empty box clears the texture file name.
            Material.TextureFileName = m_textBoxTextureName.Text;

            if (uint.TryParse(m_textBoxRealTextureWidth.Text, out var width))
                Material.REAL_MEASUREMENT_X = width;

            if (uint.TryParse(m_textBoxRealTextureHeight.Text, out var height))
                Material.REAL_MEASUREMENT_Y = height;

            if (uint.TryParse(m_TextBox_TEXTURE_TILE.Text, out var tile))
                Material.TEXTURE_TILE = tile;

            if(uint.TryParse(m_textBox_TRANSPARENCY.Text, out var transparency))
                Material.TRANSPARENCY = transparency;

            // The percent is capped and converted back to a fraction, for example "150" gives 100
            // and then 1.0, and "35" gives 0.35.
            if (uint.TryParse(m_TextBoxReflection.Text, out var reflectivity))
            {
                if (reflectivity > 100)
                    reflectivity = 100;

                Material.Reflectivity = (float)((float)reflectivity / 100f);
            }

            // The value is not checked to be numeric before parsing. Only the upper bound is
            // enforced, capping it at 1; no lower bound is applied.
            Material.Glossiness = (float)IDMManufacturerDBManager.ParseDouble(m_TextBoxGlossines.Text);

            if (Material.Glossiness > 1)
                Material.Glossiness = 1;

            // The orientation is stored upper-cased whatever case was typed.
            Material.TEXTURE_DELIVERED_ORIENTATION = m_textBoxTextureOrintation.Text.ToUpper();
            Material.MATERIAL_NAME = m_textBoxMaterialName.Text;
        }

       private void SelectTextureFromFile()
        {
            if (m_openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only the first selected file is used.
                var fileName = m_openFileDialog.FileNames.FirstOrDefault();
                SetTextureFromFile(fileName);
            }
        }

        /// <summary>
        /// The name and file name are set on Material before the copy, so the copy call sees the
        /// new file name. The real measurements are taken from the image's pixel size. On an
        /// exception only a message is shown, and any fields already assigned stay changed.
        /// </summary>
        void SetTextureFromFile(string path)
        {
            try
            {
                Material.MATERIAL_NAME = Path.GetFileNameWithoutExtension(path);
                Material.TextureFileName = Path.GetFileName(path);

                // Only the width and height are used; the two other outputs are discarded.
                MaterialsListViewControl.ReadImageSize(path, out var width, out var height, out _, out _);

                IDMMaterialHelper.CopyTexturesToDatabaseFolder(path, Material, Database.Database, true);
                Material.REAL_MEASUREMENT_X = (uint)width;
                Material.REAL_MEASUREMENT_Y = (uint)height;

                m_textBoxRealTextureHeight.Text = height.ToString();
                m_textBoxRealTextureWidth.Text = width.ToString();
                m_textBoxTextureName.Text = Material.TextureFileName;
                m_textBoxMaterialName.Text = Material.MATERIAL_NAME;

                m_pictureBoxTexture.Image = ImageUtil.ReadImageFromFile(path, true);
                m_pictureBoxMaterialPreview.Image = ImageListViewItemIDMVariation.GetMaterialImage(Material, 1, new System.Drawing.Size(255, 255), Database.Database.ID);

            }
            catch (Exception e)
            {
                PritezaMessageBox.Show(e.Message);
            }
            

        }

        /// <summary>
        /// The file name saved by the copy call replaces the one taken from name, and the thumbnail
        /// is read back from that saved file.
        /// </summary>
        void SetTextureFromImage(Image image, string name)
        {
            try
            {
                Material.MATERIAL_NAME = name;
                Material.TextureFileName = Path.GetFileName(name);

                var savedFile = IDMMaterialHelper.CopyTexturesToDatabaseFolder(image, Material, Database.Database, true);

                Material.TextureFileName = Path.GetFileName(savedFile);

                Material.REAL_MEASUREMENT_X = (uint)image.Width;
                Material.REAL_MEASUREMENT_Y = (uint)image.Height;

                m_textBoxRealTextureHeight.Text = Material.REAL_MEASUREMENT_Y.ToString();
                m_textBoxRealTextureWidth.Text = Material.REAL_MEASUREMENT_X.ToString();
                m_textBoxTextureName.Text = Material.TextureFileName;
                // The name box shows the name passed in, while the texture box shows the saved
                // file name.
                m_textBoxMaterialName.Text = name;

                m_pictureBoxTexture.Image = ImageUtil.ReadImageFromFile(savedFile, true);
                m_pictureBoxMaterialPreview.Image = ImageListViewItemIDMVariation.GetMaterialImage(Material, 1, new System.Drawing.Size(255, 255), Database.Database.ID);

            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }

        }

        private void OnButtonSelectTextureClick(object sender, EventArgs e) => this.SelectTextureFromFile();

        void OnPictureBoxPreviewClick(object sender, System.EventArgs e)
        {

        }

        void OnButtonDeleteTextureClick(object sender, EventArgs e) => this.RemoveTexture();

        /// <summary>
        /// Clears the texture reference and zeroes both measurements, then redraws the preview with
        /// no texture.
        /// </summary>
        void RemoveTexture()
        {
            Material.TextureFileName = string.Empty;

            Material.REAL_MEASUREMENT_X = 0;
            Material.REAL_MEASUREMENT_Y = 0;
            m_textBoxRealTextureHeight.Text ="0";
            m_textBoxRealTextureWidth.Text = "0";
            m_textBoxTextureName.Text = "";
            m_pictureBoxTexture.Image = null;
            m_pictureBoxMaterialPreview.Image = ImageListViewItemIDMVariation.GetMaterialImage(Material, 1, new Size(255, 255), Database.Database.ID);
        }
        /// <summary>
        /// The button's DialogResult is OK, so the form closes with OK after this save runs.
        /// </summary>
        void OnButtonOkClick(object sender, EventArgs e) => SaveMaterial();

        /// <summary>
        /// The picker starts on the current colour. On OK the colour is applied and the swatch, the
        /// RGB text and the preview are refreshed; otherwise the previous colour is kept.
        /// </summary>
        void OnPictureBoxColorClick(object sender, EventArgs e)
        {
            using (ColorPickerDlg colorDialog = new ColorPickerDlg())
            {
                colorDialog.SelectedColor = Material.Color;
                Color previousColor = Material.Color;
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    Material.Color = colorDialog.SelectedColor;
                    m_pictureBoxMaterialColor.BackColor = Material.Color;
                    Material.Color = Material.Color;
                    m_textBoxMaterialColor.Text = "R:" + Material.Color.R.ToString() + "; G:" + Material.Color.G.ToString() + "; B:" + Material.Color.B.ToString();
                    m_pictureBoxMaterialPreview.Image = ImageListViewItemIDMVariation.GetMaterialImage(Material, 1, new System.Drawing.Size(255, 255), Database.Database.ID);
                }
                else
                {
                    Material.Color = previousColor;
                }
            }
        }

        void OnPictureBoxTextureClick(object sender, EventArgs e) => this.SelectTextureFromFile();

        /// <summary>
        /// Files copied to the clipboard take priority over bitmap data. Only the first file is
        /// considered, and an incompatible or unloadable file ends the paste with no change to
        /// Material.
        /// </summary>
        private void PasteTexture()
        {
            StringCollection strCollection = Clipboard.GetFileDropList();
            if (strCollection.Count > 0)
            {
                if (!DragDropHandler.IsCompatibleTextureFile(strCollection[0]))
                    return;

                var image = LoadTextureImage(strCollection[0]);
                if (image == null)
                    return;

                this.SetTextureFromImage(image, Path.GetFileNameWithoutExtension(strCollection[0]));
            }
            else if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Bitmap))
            {
                // The bitmap is given a generated name of the GUID's 32 hex digits followed by
                // "_memory_image", because it has no file name of its own.
                Image clipboardImage = (Bitmap)Clipboard.GetDataObject().GetData(DataFormats.Bitmap);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    clipboardImage.Save((Stream)memoryStream, ImageFormat.Png);
                    memoryStream.Seek(0L, SeekOrigin.Begin);
                    new MemoryTextureSource(memoryStream);
                    string str = Guid.NewGuid().ToString();
                    string guidText = str;
                    str = guidText.Replace("-", "") + "_memory_image";

                    SetTextureFromImage(clipboardImage, str);
                }
            }
        }

        /// <summary>
        /// The image size is checked on a stream that is closed before the full texture load. An
        /// IOException or a null image shows a cannot-open message and returns null.
        /// </summary>
        private Image LoadTextureImage(string fileName)
        {
            try
            {
                using (FileStream fileStream = File.OpenRead(fileName))
                {
                    if (!ImageUtil.CheckTextureImageSize((Stream)fileStream, ParentForm))
                        return null;
                }
            }
            catch (IOException)
            {
                PritezaMessageBox.Show(ParentForm, FrameworkStrings.CANNOT_OPEN_FILE, PritezaMessageBoxTypes.Error);
                return null;
            }

            UserImageTextureSource textureSource = new UserImageTextureSource(fileName);
            Image textureImage = MaterialsManager.TextureImageLoader.GetTextureImage((ITextureSource)textureSource, false, true);
            if (textureImage == null)
            {
                PritezaMessageBox.Show(ParentForm, FrameworkStrings.CANNOT_OPEN_FILE, PritezaMessageBoxTypes.Error);
            }

            return textureImage;
        }

        void OnContextMenuTextureOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Copy is disabled every time the menu opens, so its empty handler is never reached
            // from this menu.
            m_menuItemCopyTexture.Enabled = false;
        }

        /// <summary>
        /// Shows a wait cursor during the paste. Any exception is reported through ErrorManager
        /// rather than left to escape the event handler.
        /// </summary>
        void OnMenuItemPasteClick(object sender, EventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    this.PasteTexture();
                }
            }
            catch (System.Exception exceptionDetails)
            {
                ErrorManager.Report("IDMMaterialProperties::OnMenuItemPaste_Click", exceptionDetails);
            }
        }

        /// <summary>
        /// The Paste button takes the same path as the menu item, including the wait cursor and
        /// error reporting.
        /// </summary>
        void OnButtonPasteClick(object sender, EventArgs e) => OnMenuItemPasteClick(sender, e);

        void OnMenuItemRemoveClick(object sender, EventArgs e) => this.RemoveTexture();

        void OnMenuItemCopyClick(object sender, EventArgs e) { }
    }
}
