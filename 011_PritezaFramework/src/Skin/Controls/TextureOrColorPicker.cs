/*
 * A small picker that lets the user choose either a solid color or an image texture, shows a
 * preview, and lets the current material be dragged out of that preview. m_state records which of
 * the two was set last through the Color or Texture property. Releasing the mouse on the preview
 * reopens the matching picker. The color dialog shares custom colors with the current user
 * settings and raises SelectedColorChanged with the color as sender. The texture dialog accepts
 * jpg, jpeg, png and bmp files, checks the image size, loads it through the materials manager and
 * raises SelectedTextureChanged with the texture as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Materials.Selection;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    public class TextureOrColorPicker : UserControl
    {
        #region Fields (10) 

        /// <summary>
        /// One dialog instance is reused for every texture pick. Its filter is set once in
        /// InitializeDialogs, which reads Value during construction.
        /// </summary>
        private readonly Lazy<OpenFileDialog> m_openFileDialog = new Lazy<OpenFileDialog>();
        /// <summary>
        /// How many pixels the pointer may move in any direction from the mouse-down point before a
        /// drag starts; see isOutsideDragRectange.
        /// </summary>
        private const byte UdpateDragRectangle = 3;

        /// <summary>
        /// Gets or sets the Color.
        /// </summary>
        private Color m_color;
        private Point m_mouseEventLocation;
        /// <summary>
        /// True from mouse down until mouse up or until a drag is started. MouseMove only starts a
        /// drag while this is set.
        /// </summary>
        private bool m_mousedownperformed;

        /// <summary>
        /// Stays None until Color or Texture is first assigned; in that state releasing the mouse
        /// on the preview opens nothing.
        /// </summary>
        private State m_state;

        /// <summary>
        /// Gets or sets the Texture.
        /// </summary>
        private ITextureSource m_texture;

        /// <summary>
        /// What the picker currently shows.
        /// </summary>
        private enum State
        {
            None,
            Color,
            Texture
        }

        #endregion Fields 

        #region Construction and Destruction (1) 

        public TextureOrColorPicker()
        {
            this.InitializeComponent();
            this.InitializeDialogs();
        }

        #endregion Construction and Destruction 

        #region Properties (3) 

        public ITextureSource Texture
        {
            get { return m_texture; }
            set
            {
                m_texture = value;
                // Any assignment switches the picker to texture mode, even a null texture.
                m_state = State.Texture;
            }
        }

        public Color Color
        {
            get { return m_color; }
            set
            {
                m_color = value;
                // Any assignment switches the picker to color mode, including the color picked in
                // the dialog.
                m_state = State.Color;
            }
        }

        public Image MaterialPreview
        {
            set
            {
                Image preview = value;
                // The preview is scaled to the picture box size; assigning null clears the
                // preview.
                if(preview != null)
                    preview = Util.ImageUtil.ResizeImage(preview, this.m_pictureBoxMaterialPreview.Width, this.m_pictureBoxMaterialPreview.Height);

                // The image shown before is disposed here, so the picture box holds only the
                // newest preview.
                if(this.m_pictureBoxMaterialPreview.Image != null)
                    this.m_pictureBoxMaterialPreview.Image.Dispose();
                this.m_pictureBoxMaterialPreview.Image = preview;
            }
        }
        #endregion Properties 

        #region Methods (9) 
        #region Public Methods (1) 
        private void InitializeDialogs()
        {
            // The file name is checked again after the dialog, because the filter only narrows
            // what the dialog lists.
            m_openFileDialog.Value.Filter = "(*.jpg, *.jpeg, *.png, *.bmp) | *.jpg; *.jpeg; *.png; *.bmp";
        }

        public event EventHandler SelectedTextureChanged;
        /// <summary>
        /// Update any controls state and notify client about changing of texture.
        /// </summary>
        public void OnTextureChanged()
        {
            // Copying the delegate first means the null check and the call see the same handler
            // list. Note that the sender is the texture, not this control.
            EventHandler tmp = this.SelectedTextureChanged;
            if(tmp != null)
                tmp(this.Texture, EventArgs.Empty);
        }
        #endregion Public Methods 
        #region Mouse Events (3) 

        public event EventHandler SelectedColorChanged;

        private void m_buttonPickColor_Click(object sender, EventArgs e)
        {
            //let user choose a new color if clicked upon color tab header
            ColorDialog colorDialog = new ColorDialog { Color = this.Color, FullOpen = true };
            // Custom colors are loaded here and saved back below only when both the settings and
            // the current user settings exist.
            if(Get.PritezaSettings != null && Get.PritezaSettings.CurrentUserSettings != null)
            {
                colorDialog.CustomColors = Get.PritezaSettings.CurrentUserSettings.CustomColors;
            }
            if(colorDialog.ShowDialog() == DialogResult.OK)
            {
                this.Color = colorDialog.Color;
                if(Get.PritezaSettings != null && Get.PritezaSettings.CurrentUserSettings != null)
                {
                    Get.PritezaSettings.CurrentUserSettings.CustomColors = colorDialog.CustomColors;
                }
                if(this.SelectedColorChanged != null)
                    this.SelectedColorChanged(this.Color, EventArgs.Empty);
            }
        }

        private void m_buttonPickTexture_Click(object sender, EventArgs e)
        {
            // Let user choose a texture file if clicked upon texture tab header.
            if(this.Texture is FileTextureSource)
            {
                FileTextureSource fileSource = (FileTextureSource)this.Texture;
                // Opens the dialog in the folder of the current file texture, so the user starts
                // next to the previous choice.
                m_openFileDialog.Value.InitialDirectory = Path.GetDirectoryName(fileSource.FullPath);
            }
            if(m_openFileDialog.Value.ShowDialog() == DialogResult.OK)
            {
                // Verify file format.
                string filenameWithPath = m_openFileDialog.Value.FileName;
                string ext = Path.GetExtension(filenameWithPath);
                // The comparison ignores case, so ".PNG" and ".Jpg" are accepted too.
                if(ext != null
                && (ext.Equals(".jpg", StringComparison.OrdinalIgnoreCase)
                || ext.Equals(".jpeg", StringComparison.OrdinalIgnoreCase)
                || ext.Equals(".png", StringComparison.OrdinalIgnoreCase)
                // BMP support is required for CAD4TEX texture format, used in CZ.
                || ext.Equals(".bmp", StringComparison.OrdinalIgnoreCase)))
                {
                    // Check image and setup it.
                    this.SetTextureFile(filenameWithPath);
                    this.OnTextureChanged();
                }
                else
                {
                    // OpenGL based (external) software does not support dds and ... extensions.
                    PritezaMessageBox.Show(this.Parent, FrameworkStrings.FORMAT_IS_NOT_SUPPORTED, PritezaMessageBoxTypes.Warning, true, true);
                }
            }
        }

        /// <summary>
        /// Check if choosen image has power of two dimensions. Load file into stream and then indirectly into texture memory.
        /// </summary>
        /// <param name="fileName">Filename of the texture file.</param>
        /// <returns>true if succcessfully loaded texture file, false otherwise.</returns>
        private bool SetTextureFile(string fileName)
        {
            // Only IOException is handled here, with an error box. When the size check fails, the
            // method returns false without a message of its own.
            try
            {
                using(FileStream stream = File.OpenRead(fileName))
                {
                    if(!ImageUtil.CheckTextureImageSize(stream, this.ParentForm))
                        return false;
                }
            }
            catch(IOException)
            {
                PritezaMessageBox.Show(this.ParentForm, FrameworkStrings.CANNOT_OPEN_FILE, PritezaMessageBoxTypes.Error, false, false);
                return false;
            }

            // The texture is assigned whether or not its image loaded. The return value tells the
            // caller whether loading succeeded.
            UserImageTextureSource newtexture = new UserImageTextureSource(fileName);
            var image = Get.MaterialsManager.TextureImageLoader.GetTextureImage(newtexture, false, true);
            if(image == null)
            {
                PritezaMessageBox.Show(this.ParentForm, FrameworkStrings.CANNOT_OPEN_FILE, PritezaMessageBoxTypes.Error, false, false);
            }

            this.Texture = newtexture;
            return image != null;
        }

        /// <summary>
        /// Called when mouse button is up.
        /// </summary>
        private void m_pictureBoxMaterialPreview_MouseUp(object sender, MouseEventArgs e)
        {
            // The flag is cleared first, so no further move starts a drag after release. Then the
            // picker matching the current state opens; None does nothing.
            m_mousedownperformed = false;
            switch(this.m_state)
            {
                case State.Texture:
                    m_buttonPickTexture_Click(sender, e);
                    break;
                case State.Color:
                    m_buttonPickColor_Click(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Called when mouse button is down.
        /// </summary>
        private void m_pictureBoxMaterialPreview_MouseDown(object sender, MouseEventArgs e)
        {
            m_mousedownperformed = true;
            // Kept as the origin for the drag threshold test in MouseMove.
            m_mouseEventLocation = e.Location;
        }

        private void m_pictureBoxMaterialPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if(m_mousedownperformed)
            {
                var materialSelection = Get.MaterialSelector.CurSelection;
                if(isOutsideDragRectange(m_mouseEventLocation, e.Location, UdpateDragRectangle))
                {
                    if(materialSelection == null)
                    {
                        // With no material selected, a drag with no allowed effect is started and
                        // the press is ended, so nothing can be dropped.
                        this.DoDragDrop(new object(), DragDropEffects.None);
                        m_mousedownperformed = false;
                        return;
                    }

                    Material material = materialSelection.Material;    //user can drop any material into picker
                    // A region material is replaced by a plain Material carrying only its
                    // parameters, so the drop gets a copy and not the region material itself.
                    if(material is RegionMaterial)
                        material = GetMaterialCopy(material);

                    if(material != null)
                    {
                        this.DoDragDrop(material, DragDropEffects.Copy);
                        m_mousedownperformed = false;
                    }
                }
            }
        }

        private Material GetMaterialCopy(Material aMaterial)
        {
            Material copy = new Material();
            copy.AssignOnlyParameters(aMaterial);
            return copy;
        }

        private bool isOutsideDragRectange(Point startPoint, Point newPoint, byte dragTreshold)
        {
            // The comparisons are strict. With threshold 3 and a start at (20, 20), a move to (24,
            // 20) is outside, while (23, 17) is still inside.
            if(startPoint.X + dragTreshold < newPoint.X ||
                startPoint.X - dragTreshold > newPoint.X ||
                startPoint.Y + dragTreshold < newPoint.Y ||
                startPoint.Y - dragTreshold > newPoint.Y)
                return true;

            return false;
        }
        #endregion Mouse Events 
        #endregion Methods 

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AdvancedButton m_buttonPickColor;
        private AdvancedButton m_buttonPickTexture;
        private PictureBox m_pictureBoxMaterialPreview;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pictureBoxMaterialPreview = new System.Windows.Forms.PictureBox();
            this.m_buttonPickTexture = new AdvancedButton();
            this.m_buttonPickColor = new AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterialPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pictureBoxMaterialPreview
            // 
            this.m_pictureBoxMaterialPreview.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_pictureBoxMaterialPreview.Location = new System.Drawing.Point(8, 0);
            this.m_pictureBoxMaterialPreview.Name = "m_pictureBoxMaterialPreview";
            this.m_pictureBoxMaterialPreview.Size = new System.Drawing.Size(56, 56);
            this.m_pictureBoxMaterialPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxMaterialPreview.TabIndex = 3;
            this.m_pictureBoxMaterialPreview.TabStop = false;
            this.m_pictureBoxMaterialPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_pictureBoxMaterialPreview_MouseDown);
            this.m_pictureBoxMaterialPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_pictureBoxMaterialPreview_MouseMove);
            this.m_pictureBoxMaterialPreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_pictureBoxMaterialPreview_MouseUp);
            // 
            // m_buttonPickTexture
            // 
            this.m_buttonPickTexture.AdvancedMode = false;
            this.m_buttonPickTexture.AutoCheck = false;
            this.m_buttonPickTexture.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPickTexture.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPickTexture.BorderStyleLeft = BorderStyles.Border;
            this.m_buttonPickTexture.BorderStyleRight = BorderStyles.Border;
            this.m_buttonPickTexture.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPickTexture.Checked = false;
            this.m_buttonPickTexture.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonPickTexture.Description = "";
            this.m_buttonPickTexture.DisabledIcon = null;
            this.m_buttonPickTexture.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPickTexture.Icon = null;
            this.m_buttonPickTexture.IconMouseDown = null;
            this.m_buttonPickTexture.IconMouseOver = null;
            this.m_buttonPickTexture.Location = new System.Drawing.Point(70, 30);
            this.m_buttonPickTexture.Name = "m_buttonPickTexture";
            this.m_buttonPickTexture.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPickTexture.ShowDialogIndicator = false;
            this.m_buttonPickTexture.ShowSettingsIndicator = false;
            this.m_buttonPickTexture.Size = new System.Drawing.Size(74, 26);
            this.m_buttonPickTexture.Style = ButtonStyles.Gradient;
            this.m_buttonPickTexture.TabIndex = 2;
            this.m_buttonPickTexture.Text = "Texture";
            this.m_buttonPickTexture.TextOffset = 0;
            this.m_buttonPickTexture.UseVisualStyleBackColor = false;
            this.m_buttonPickTexture.Click += new System.EventHandler(this.m_buttonPickTexture_Click);
            // 
            // m_buttonPickColor
            // 
            this.m_buttonPickColor.AdvancedMode = false;
            this.m_buttonPickColor.AutoCheck = false;
            this.m_buttonPickColor.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPickColor.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPickColor.BorderStyleLeft = BorderStyles.Border;
            this.m_buttonPickColor.BorderStyleRight = BorderStyles.Border;
            this.m_buttonPickColor.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPickColor.Checked = false;
            this.m_buttonPickColor.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonPickColor.Description = "";
            this.m_buttonPickColor.DisabledIcon = null;
            this.m_buttonPickColor.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPickColor.Icon = null;
            this.m_buttonPickColor.IconMouseDown = null;
            this.m_buttonPickColor.IconMouseOver = null;
            this.m_buttonPickColor.Location = new System.Drawing.Point(70, 0);
            this.m_buttonPickColor.Name = "m_buttonPickColor";
            this.m_buttonPickColor.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPickColor.ShowDialogIndicator = false;
            this.m_buttonPickColor.ShowSettingsIndicator = false;
            this.m_buttonPickColor.Size = new System.Drawing.Size(74, 26);
            this.m_buttonPickColor.Style = ButtonStyles.Gradient;
            this.m_buttonPickColor.TabIndex = 1;
            this.m_buttonPickColor.Text = "Color";
            this.m_buttonPickColor.TextOffset = 0;
            this.m_buttonPickColor.UseVisualStyleBackColor = false;
            this.m_buttonPickColor.Click += new System.EventHandler(this.m_buttonPickColor_Click);
            // 
            // TextureOrColorPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_pictureBoxMaterialPreview);
            this.Controls.Add(this.m_buttonPickTexture);
            this.Controls.Add(this.m_buttonPickColor);
            this.Name = "TextureOrColorPicker";
            this.Size = new System.Drawing.Size(152, 64);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterialPreview)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
