using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    public partial class StylePropertiesForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Panel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private PictureBox m_pictureBoxStylePreview;
        private AdvancedButton m_buttonChangeStylePreview;
        private AdvancedButton m_buttonDeleteMaterialTexture;
        private AdvancedTextBox m_textBoxStyleID;
        private AdvancedLabel m_LabelStyleNo;
        private AdvancedLabel m_labelFrontDepth;
        private AdvancedTextBox m_textBoxFrontDepth;
        private AdvancedLabel m_labelPreview;
        private Panel m_panelProperties;
        private IDMStyle Style { get; set; }
        private IDMSanitaryDatabase Database { get; set; }

        public StylePropertiesForm()
        {
            this.Initialization();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.LoadWindowIcon();
            this.SetButtonIcons();
        }

        private void OnSkinChanged(object sender, EventArgs e)
        {
            this.SetButtonIcons();
        }

        private void SetButtonIcons()
        {
            this.m_buttonOk.Icon = SkinManager.GetOkIcon();
            this.m_buttonCancel.Icon = SkinManager.GetCancelIcon();
        }

        protected virtual void LoadWindowIcon()
        {
            try
            {
                this.Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }
        }

        public void ShowStyle(IDMStyle mStyle, IDMSanitaryDatabase m_SlidingDoorVariation)
        {
            this.Database = m_SlidingDoorVariation;

            this.Style = mStyle;

            this.m_textBoxStyleID.Text = mStyle.STYLE_NO;
            this.m_textBoxFrontDepth.Text = mStyle.FrontDepth.ToString();

            this.m_textBoxFRONT_DISTANCE.Text = mStyle.FRONT_DISTANCE.ToString();
            this.m_textBoxFRONT_APPEARANCE_REF.Text = mStyle.FRONT_APPEARANCE_REF.ToString();

            this.m_pictureBoxStylePreview.Image = this.MakePreview(this.Database.Database, mStyle);

            this.m_comboBox_BasicFrontShape.SelectedItem = mStyle.BASIC_FRONT_SHAPE_ID;
        }

        #region serialization

        internal void SaveStyle()
        {
            Style.STYLE_NO = this.m_textBoxStyleID.Text;
            uint FrontDepth = 0;
            uint.TryParse(this.m_textBoxFrontDepth.Text, out FrontDepth);
            Style.FrontDepth = FrontDepth;

            uint tempFRONT_DISTANCE = 0;
            uint.TryParse(this.m_textBoxFRONT_DISTANCE.Text, out tempFRONT_DISTANCE);
            Style.FRONT_DISTANCE = tempFRONT_DISTANCE;

            uint tempFRONT_APPEARANCE_REF = 0;
            uint.TryParse(this.m_textBoxFRONT_APPEARANCE_REF.Text, out tempFRONT_APPEARANCE_REF);
            Style.FRONT_APPEARANCE_REF = tempFRONT_APPEARANCE_REF;

            Style.BASIC_FRONT_SHAPE_ID = this.m_comboBox_BasicFrontShape.SelectedItem?.ToString();
        }

        #endregion

        #region previews

        private Image MakePreview(IDMDatabaseInfo databaseInfo, IDMStyle mStyle)
        {
            string StylePreview = IDMVariationManager.GetStylePreview(databaseInfo, mStyle);
            string ProgramPreviewFilePath = Path.Combine(PritezaSettings.SaniDatabasePath, databaseInfo.ID, "Previews", 
                "Programs", mStyle.STYLE_NO + ".png");

            Image image = null;
            if (!string.IsNullOrEmpty(ProgramPreviewFilePath) && File.Exists(ProgramPreviewFilePath))
            {
                image = ImageUtil.ReadImageFromFile(ProgramPreviewFilePath, true);
            }
            else
            {
                image = ImageListViewItemIDMVariation.LoadImageFromBase64(StylePreview.Trim());
            }

            return image;
        }
        #endregion



        #region add new textures

        private AdvancedTextBox m_textBoxFRONT_DISTANCE;
        private AdvancedLabel m_LabelFRONT_DISTANCE;
        private AdvancedTextBox m_textBoxFRONT_APPEARANCE_REF;
        private AdvancedLabel m_LabelFRONT_APPEARANCE_REF;
        private OpenFileDialog m_openFileDialog;

        private void SelectTextureButtonClick(object sender, EventArgs e)
        {
            this.SelectTexture();
        }

        private void SelectTexture()
        {
            if (this.m_openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string firstFileName = this.m_openFileDialog.FileNames.FirstOrDefault();
                this.SetProgramPreviewFromFIle(firstFileName);
            }
        }

        private void SetProgramPreviewFromFIle(string filePath)
        {
            try
            {
                string programIDMPreviewDirectory = Path.Combine(PritezaSettings.SaniDatabasePath, Database.BrandID, "Previews", "Programs");
                string destinationFileName = Path.Combine(programIDMPreviewDirectory, this.Style.ID + ".png");

                if (!Directory.Exists(programIDMPreviewDirectory))
                {
                    Directory.CreateDirectory(programIDMPreviewDirectory);
                }

                File.Copy(filePath, destinationFileName, true);
                this.m_pictureBoxStylePreview.Image = ImageUtil.ReadImageFromFile(filePath, true);
            }
            catch (Exception error)
            {
                PritezaMessageBox.Show(error.Message);
            }
        }

        private void SetProgramPreviewFromImage(Image image)
        {
            try
            {
                string programIDMPreviewDirectory = Path.Combine(PritezaSettings.SaniDatabasePath, Database.BrandID, "Previews", "Programs");
                string destinationFileName = Path.Combine(programIDMPreviewDirectory, this.Style.ID + ".png");

                if (!Directory.Exists(programIDMPreviewDirectory))
                {
                    Directory.CreateDirectory(programIDMPreviewDirectory);
                }

                if (File.Exists(destinationFileName))
                {
                    File.Delete(destinationFileName);
                }

                image.Save(destinationFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                this.m_pictureBoxStylePreview.Image = image;
            }
            catch (Exception error)
            {
                PritezaMessageBox.Show(error.Message);
            }
        }
        #endregion

        #region context menu

        private ContextMenuStrip m_contextMenuTexture;
        private ToolStripMenuItem m_menuItemCopyTexture;
        private ToolStripMenuItem m_menuItemPasteTexture;
        private ToolStripMenuItem m_menuItemRemoveTexture;

        private void OnPasteClick(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                this.PasteFromClipBoard();
            }
        }

        private void PasteFromClipBoard()
        {
            var clipboardFilePaths = Clipboard.GetFileDropList();
            if (clipboardFilePaths.Count > 0)
            {
                if (!DragDropHandler.IsCompatibleTextureFile(clipboardFilePaths[0]))
                {
                    return;
                }
                this.SetProgramPreviewFromFIle(clipboardFilePaths[0]);
            }
            else if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Bitmap))
            {
                Bitmap bitmap = (Bitmap)Clipboard.GetDataObject().GetData(DataFormats.Bitmap);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    TextureSource textureSource = new MemoryTextureSource(memoryStream);
                    this.SetProgramPreviewFromImage(bitmap);
                }
            }
        }

        private void RemoveTexture()
        {
            try
            {
                string programIDMPreviewDirectory = Path.Combine(PritezaSettings.SaniDatabasePath, Database.BrandID, "Previews", "Programs");
                string destinationFileName = Path.Combine(programIDMPreviewDirectory, this.Style.ID + ".png");

                if (File.Exists(destinationFileName))
                {
                    File.Delete(destinationFileName);
                }

                this.m_pictureBoxStylePreview.Image = null;
            }
            catch (Exception error)
            {
                PritezaMessageBox.Show(error.Message);
            }
        }

        private void OnRemoveTextureMenuClick(object sender, EventArgs e)
        {
            this.RemoveTexture();
        }

        private void OnDeleteTextureButtonClick(object sender, EventArgs e)
        {
            this.RemoveTexture();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region initialization

        private void Initialization()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_pictureBoxStylePreview = new System.Windows.Forms.PictureBox();
            this.m_contextMenuTexture = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemCopyTexture = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemPasteTexture = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemRemoveTexture = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_buttonChangeStylePreview = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDeleteMaterialTexture = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_textBoxFrontDepth = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelFrontDepth = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_LabelStyleNo = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxStyleID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelPreview = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxFRONT_DISTANCE = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_LabelFRONT_DISTANCE = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxFRONT_APPEARANCE_REF = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_LabelFRONT_APPEARANCE_REF = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_panelProperties = new System.Windows.Forms.Panel();
            this.m_shapeLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_comboBox_BasicFrontShape = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxStylePreview)).BeginInit();
            this.m_contextMenuTexture.SuspendLayout();
            this.m_panelProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 747);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(972, 138);
            this.m_panelBottom.TabIndex = 132;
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
            this.m_buttonCancel.Location = new System.Drawing.Point(684, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standalone;
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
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
            this.m_buttonOk.Location = new System.Drawing.Point(828, 0);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standalone;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_pictureBoxStylePreview
            // 
            this.m_pictureBoxStylePreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxStylePreview.ContextMenuStrip = this.m_contextMenuTexture;
            this.m_pictureBoxStylePreview.Location = new System.Drawing.Point(344, 40);
            this.m_pictureBoxStylePreview.Margin = new System.Windows.Forms.Padding(4);
            this.m_pictureBoxStylePreview.Name = "m_pictureBoxStylePreview";
            this.m_pictureBoxStylePreview.Size = new System.Drawing.Size(272, 264);
            this.m_pictureBoxStylePreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxStylePreview.TabIndex = 137;
            this.m_pictureBoxStylePreview.TabStop = false;
            // 
            // m_contextMenuTexture
            // 
            this.m_contextMenuTexture.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_contextMenuTexture.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemCopyTexture,
            this.m_menuItemPasteTexture,
            this.m_menuItemRemoveTexture});
            this.m_contextMenuTexture.Name = "m_contextMenuTexture";
            this.m_contextMenuTexture.Size = new System.Drawing.Size(175, 118);
            // 
            // m_menuItemCopyTexture
            // 
            this.m_menuItemCopyTexture.Enabled = false;
            this.m_menuItemCopyTexture.Name = "m_menuItemCopyTexture";
            this.m_menuItemCopyTexture.Size = new System.Drawing.Size(174, 38);
            this.m_menuItemCopyTexture.Text = "Copy";
            // 
            // m_menuItemPasteTexture
            // 
            this.m_menuItemPasteTexture.Name = "m_menuItemPasteTexture";
            this.m_menuItemPasteTexture.Size = new System.Drawing.Size(174, 38);
            this.m_menuItemPasteTexture.Text = "Paste";
            this.m_menuItemPasteTexture.Click += new System.EventHandler(this.OnPasteClick);
            // 
            // m_menuItemRemoveTexture
            // 
            this.m_menuItemRemoveTexture.Name = "m_menuItemRemoveTexture";
            this.m_menuItemRemoveTexture.Size = new System.Drawing.Size(174, 38);
            this.m_menuItemRemoveTexture.Text = "Remove";
            this.m_menuItemRemoveTexture.Click += new System.EventHandler(this.OnRemoveTextureMenuClick);
            // 
            // m_buttonChangeStylePreview
            // 
            this.m_buttonChangeStylePreview.ActiveTextColor = false;
            this.m_buttonChangeStylePreview.AdvancedMode = false;
            this.m_buttonChangeStylePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonChangeStylePreview.AutoCheck = false;
            this.m_buttonChangeStylePreview.AutoScaleIcon = false;
            this.m_buttonChangeStylePreview.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonChangeStylePreview.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonChangeStylePreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonChangeStylePreview.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonChangeStylePreview.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonChangeStylePreview.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonChangeStylePreview.Checked = false;
            this.m_buttonChangeStylePreview.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonChangeStylePreview.Description = "";
            this.m_buttonChangeStylePreview.DisabledIcon = null;
            this.m_buttonChangeStylePreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_buttonChangeStylePreview.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonChangeStylePreview.Icon = null;
            this.m_buttonChangeStylePreview.IconMouseDown = null;
            this.m_buttonChangeStylePreview.IconMouseOver = null;
            this.m_buttonChangeStylePreview.Id = null;
            this.m_buttonChangeStylePreview.IgnoreSkin = false;
            this.m_buttonChangeStylePreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonChangeStylePreview.Location = new System.Drawing.Point(676, 98);
            this.m_buttonChangeStylePreview.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonChangeStylePreview.Name = "m_buttonChangeStylePreview";
            this.m_buttonChangeStylePreview.OneLine = false;
            this.m_buttonChangeStylePreview.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonChangeStylePreview.ShowDialogIndicator = false;
            this.m_buttonChangeStylePreview.ShowMenuIndicator = false;
            this.m_buttonChangeStylePreview.ShowSettingsIndicator = false;
            this.m_buttonChangeStylePreview.Size = new System.Drawing.Size(172, 56);
            this.m_buttonChangeStylePreview.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standalone;
            this.m_buttonChangeStylePreview.TabIndex = 138;
            this.m_buttonChangeStylePreview.Text = "Change";
            this.m_buttonChangeStylePreview.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonChangeStylePreview.TextAntiAlias = false;
            this.m_buttonChangeStylePreview.TextOffset = 0;
            this.m_buttonChangeStylePreview.UseOverline = false;
            this.m_buttonChangeStylePreview.UseRightLine = false;
            this.m_buttonChangeStylePreview.UseVisualStyleBackColor = false;
            this.m_buttonChangeStylePreview.Click += new System.EventHandler(this.SelectTextureButtonClick);
            // 
            // m_buttonDeleteMaterialTexture
            // 
            this.m_buttonDeleteMaterialTexture.ActiveTextColor = false;
            this.m_buttonDeleteMaterialTexture.AdvancedMode = false;
            this.m_buttonDeleteMaterialTexture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonDeleteMaterialTexture.AutoCheck = false;
            this.m_buttonDeleteMaterialTexture.AutoScaleIcon = false;
            this.m_buttonDeleteMaterialTexture.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDeleteMaterialTexture.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDeleteMaterialTexture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDeleteMaterialTexture.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDeleteMaterialTexture.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDeleteMaterialTexture.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDeleteMaterialTexture.Checked = false;
            this.m_buttonDeleteMaterialTexture.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDeleteMaterialTexture.Description = "";
            this.m_buttonDeleteMaterialTexture.DisabledIcon = null;
            this.m_buttonDeleteMaterialTexture.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_buttonDeleteMaterialTexture.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDeleteMaterialTexture.Icon = null;
            this.m_buttonDeleteMaterialTexture.IconMouseDown = null;
            this.m_buttonDeleteMaterialTexture.IconMouseOver = null;
            this.m_buttonDeleteMaterialTexture.Id = null;
            this.m_buttonDeleteMaterialTexture.IgnoreSkin = false;
            this.m_buttonDeleteMaterialTexture.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonDeleteMaterialTexture.Location = new System.Drawing.Point(676, 167);
            this.m_buttonDeleteMaterialTexture.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonDeleteMaterialTexture.Name = "m_buttonDeleteMaterialTexture";
            this.m_buttonDeleteMaterialTexture.OneLine = false;
            this.m_buttonDeleteMaterialTexture.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDeleteMaterialTexture.ShowDialogIndicator = false;
            this.m_buttonDeleteMaterialTexture.ShowMenuIndicator = false;
            this.m_buttonDeleteMaterialTexture.ShowSettingsIndicator = false;
            this.m_buttonDeleteMaterialTexture.Size = new System.Drawing.Size(172, 56);
            this.m_buttonDeleteMaterialTexture.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standalone;
            this.m_buttonDeleteMaterialTexture.TabIndex = 139;
            this.m_buttonDeleteMaterialTexture.Text = "Delete";
            this.m_buttonDeleteMaterialTexture.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonDeleteMaterialTexture.TextAntiAlias = false;
            this.m_buttonDeleteMaterialTexture.TextOffset = 0;
            this.m_buttonDeleteMaterialTexture.UseOverline = false;
            this.m_buttonDeleteMaterialTexture.UseRightLine = false;
            this.m_buttonDeleteMaterialTexture.UseVisualStyleBackColor = false;
            this.m_buttonDeleteMaterialTexture.Click += new System.EventHandler(this.OnDeleteTextureButtonClick);
            // 
            // m_textBoxFrontDepth
            // 
            this.m_textBoxFrontDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxFrontDepth.DrawHover = true;
            this.m_textBoxFrontDepth.Location = new System.Drawing.Point(344, 402);
            this.m_textBoxFrontDepth.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxFrontDepth.Name = "m_textBoxFrontDepth";
            this.m_textBoxFrontDepth.Size = new System.Drawing.Size(540, 31);
            this.m_textBoxFrontDepth.TabIndex = 134;
            // 
            // m_labelFrontDepth
            // 
            this.m_labelFrontDepth.BackColor = System.Drawing.Color.Transparent;
            this.m_labelFrontDepth.Location = new System.Drawing.Point(8, 402);
            this.m_labelFrontDepth.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelFrontDepth.Name = "m_labelFrontDepth";
            this.m_labelFrontDepth.Size = new System.Drawing.Size(316, 31);
            this.m_labelFrontDepth.TabIndex = 136;
            this.m_labelFrontDepth.Text = "Front Depth";
            this.m_labelFrontDepth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LabelStyleNo
            // 
            this.m_LabelStyleNo.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelStyleNo.Location = new System.Drawing.Point(8, 344);
            this.m_LabelStyleNo.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelStyleNo.Name = "m_LabelStyleNo";
            this.m_LabelStyleNo.Size = new System.Drawing.Size(316, 31);
            this.m_LabelStyleNo.TabIndex = 135;
            this.m_LabelStyleNo.Text = "Style ID";
            this.m_LabelStyleNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxStyleID
            // 
            this.m_textBoxStyleID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxStyleID.DrawHover = true;
            this.m_textBoxStyleID.Location = new System.Drawing.Point(344, 342);
            this.m_textBoxStyleID.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxStyleID.Name = "m_textBoxStyleID";
            this.m_textBoxStyleID.Size = new System.Drawing.Size(540, 31);
            this.m_textBoxStyleID.TabIndex = 133;
            // 
            // m_labelPreview
            // 
            this.m_labelPreview.BackColor = System.Drawing.Color.Transparent;
            this.m_labelPreview.Location = new System.Drawing.Point(72, 148);
            this.m_labelPreview.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelPreview.Name = "advancedLabel1";
            this.m_labelPreview.Size = new System.Drawing.Size(252, 31);
            this.m_labelPreview.TabIndex = 140;
            this.m_labelPreview.Text = "Preview";
            this.m_labelPreview.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LabelFRONT_DISTANCE
            // 
            this.m_LabelFRONT_DISTANCE.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelFRONT_DISTANCE.Location = new System.Drawing.Point(8, 456);
            this.m_LabelFRONT_DISTANCE.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelFRONT_DISTANCE.Name = "m_LabelFRONT_DISTANCE";
            this.m_LabelFRONT_DISTANCE.Size = new System.Drawing.Size(316, 31);
            this.m_LabelFRONT_DISTANCE.TabIndex = 142;
            this.m_LabelFRONT_DISTANCE.Text = "FRONT DISTANCE";
            this.m_LabelFRONT_DISTANCE.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxFRONT_DISTANCE
            // 
            this.m_textBoxFRONT_DISTANCE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxFRONT_DISTANCE.DrawHover = true;
            this.m_textBoxFRONT_DISTANCE.Location = new System.Drawing.Point(344, 456);
            this.m_textBoxFRONT_DISTANCE.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxFRONT_DISTANCE.Name = "m_textBoxFRONT_DISTANCE";
            this.m_textBoxFRONT_DISTANCE.Size = new System.Drawing.Size(540, 31);
            this.m_textBoxFRONT_DISTANCE.TabIndex = 141;
            // 
            // m_LabelFRONT_APPEARANCE_REF
            // 
            this.m_LabelFRONT_APPEARANCE_REF.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelFRONT_APPEARANCE_REF.Location = new System.Drawing.Point(8, 519);
            this.m_LabelFRONT_APPEARANCE_REF.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelFRONT_APPEARANCE_REF.Name = "m_LabelFRONT_APPEARANCE_REF";
            this.m_LabelFRONT_APPEARANCE_REF.Size = new System.Drawing.Size(316, 31);
            this.m_LabelFRONT_APPEARANCE_REF.TabIndex = 144;
            this.m_LabelFRONT_APPEARANCE_REF.Text = "FRONT APPEARANCE REF";
            this.m_LabelFRONT_APPEARANCE_REF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxFRONT_APPEARANCE_REF
            // 
            this.m_textBoxFRONT_APPEARANCE_REF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxFRONT_APPEARANCE_REF.DrawHover = true;
            this.m_textBoxFRONT_APPEARANCE_REF.Location = new System.Drawing.Point(344, 519);
            this.m_textBoxFRONT_APPEARANCE_REF.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxFRONT_APPEARANCE_REF.Name = "m_textBoxFRONT_APPEARANCE_REF";
            this.m_textBoxFRONT_APPEARANCE_REF.Size = new System.Drawing.Size(540, 31);
            this.m_textBoxFRONT_APPEARANCE_REF.TabIndex = 143;
            // 
            // m_openFileDialog
            // 
            this.m_openFileDialog.FileName = "m_openFileDialog";
            this.m_openFileDialog.Filter = "Files|*.jpg;*.jpeg;*.png;*.bmp;";
            // 
            // m_panelProperties
            // 
            this.m_panelProperties.Controls.Add(this.m_shapeLabel);
            this.m_panelProperties.Controls.Add(this.m_comboBox_BasicFrontShape);
            this.m_panelProperties.Controls.Add(this.m_pictureBoxStylePreview);
            this.m_panelProperties.Controls.Add(this.m_textBoxFRONT_APPEARANCE_REF);
            this.m_panelProperties.Controls.Add(this.m_textBoxStyleID);
            this.m_panelProperties.Controls.Add(this.m_LabelFRONT_APPEARANCE_REF);
            this.m_panelProperties.Controls.Add(this.m_LabelStyleNo);
            this.m_panelProperties.Controls.Add(this.m_textBoxFRONT_DISTANCE);
            this.m_panelProperties.Controls.Add(this.m_labelFrontDepth);
            this.m_panelProperties.Controls.Add(this.m_LabelFRONT_DISTANCE);
            this.m_panelProperties.Controls.Add(this.m_textBoxFrontDepth);
            this.m_panelProperties.Controls.Add(this.m_labelPreview);
            this.m_panelProperties.Controls.Add(this.m_buttonChangeStylePreview);
            this.m_panelProperties.Controls.Add(this.m_buttonDeleteMaterialTexture);
            this.m_panelProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelProperties.Location = new System.Drawing.Point(0, 0);
            this.m_panelProperties.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelProperties.Name = "m_panelProperties";
            this.m_panelProperties.Size = new System.Drawing.Size(972, 747);
            this.m_panelProperties.TabIndex = 145;
            // 
            // m_shapeLabel
            // 
            this.m_shapeLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_shapeLabel.Location = new System.Drawing.Point(13, 574);
            this.m_shapeLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_shapeLabel.Name = "m_shapeLabel";
            this.m_shapeLabel.Size = new System.Drawing.Size(311, 37);
            this.m_shapeLabel.TabIndex = 145;
            this.m_shapeLabel.Text = "Basic Front Shape";
            this.m_shapeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBox_BasicFrontShape
            // 
            this.m_comboBox_BasicFrontShape.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBox_BasicFrontShape.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBox_BasicFrontShape.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBox_BasicFrontShape.DrawText = true;
            this.m_comboBox_BasicFrontShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBox_BasicFrontShape.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBox_BasicFrontShape.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBox_BasicFrontShape.FormattingEnabled = true;
            this.m_comboBox_BasicFrontShape.ItemImageShift = 0;
            this.m_comboBox_BasicFrontShape.Items.AddRange(new object[] {
            "",
            "A5",
            "A15",
            "A16"});
            this.m_comboBox_BasicFrontShape.ItemTextShift = 0F;
            this.m_comboBox_BasicFrontShape.Location = new System.Drawing.Point(344, 576);
            this.m_comboBox_BasicFrontShape.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBox_BasicFrontShape.Name = "m_comboBox_BasicFrontShape";
            this.m_comboBox_BasicFrontShape.Size = new System.Drawing.Size(540, 33);
            this.m_comboBox_BasicFrontShape.TabIndex = 146;
            // 
            // StylePropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(972, 885);
            this.Controls.Add(this.m_panelProperties);
            this.Controls.Add(this.m_panelBottom);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "IDMStylePropertiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Style Properties";
            this.m_panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxStylePreview)).EndInit();
            this.m_contextMenuTexture.ResumeLayout(false);
            this.m_panelProperties.ResumeLayout(false);
            this.m_panelProperties.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private AdvancedLabel m_shapeLabel;
        private AdvancedComboBox m_comboBox_BasicFrontShape;
    }
}
