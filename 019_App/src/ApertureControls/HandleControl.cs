/*
 * Edits the handle settings of the current aperture: handle material, handle model and handle
 * orientation. Window apertures keep the handle texture, position and enabled flag on the aperture
 * itself. For any other aperture, Element is treated as a DoorHandle, and each edit is written to
 * every DoorHandle child of that element's parent. LoadValues copies the model into the buttons
 * and two cached images, and UpdatePictures scales those images into the picture boxes. Each
 * browser dialog is opened with a close callback, which writes the choice into the model and then
 * calls LoadValues and RaisePropertiesChanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Priteza.Geom3D.Objects3d;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;

using static Priteza.Framework.Get;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.Util;
using Priteza.Framework.Materials;
using Priteza.Framework.UI;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;
using Priteza.LevelEditor;

using App.Apertures;
using ApertureMaterialTools;

namespace ApertureControls
{
    /// <summary>
    /// Panel for one aperture part; IsGrouped always reports true for it.
    /// </summary>
    public class HandleControl : AperturePartControl
    {
        
        #region m_private_attributes_

        /// <summary>
        /// Unscaled image of the chosen door handle model; stays null for windows, so
        /// UpdatePictures leaves the handle picture box as it is.
        /// </summary>
        private System.Drawing.Image m_handleImage = null;
        /// <summary>
        /// Unscaled texture preview for the handle material; LoadValues falls back to NAImage so it
        /// is never left null after a successful load.
        /// </summary>
        private System.Drawing.Image m_materialImage = null;

        private System.ComponentModel.IContainer components = null;
        private AdvancedPictureBox m_pictureBoxMaterial;
        private System.Windows.Forms.Label m_labelMaterial;
        private AdvancedPictureBox m_pictureBoxHandleType;
        private System.Windows.Forms.Label m_labelTypeOfHandle;
        private System.Windows.Forms.Label m_labelOrientation;
        private AdvancedButton m_buttonBottomOrientation;
        private AdvancedButton m_buttonSideOrientation;
        #endregion
        #region constructor

        public HandleControl()
        {
            InitializeComponent();
            // Ties the panel's enable toggle to the model; see HandleControl_EnableChanged.
            OnEnableChanged += new EventHandler(HandleControl_EnableChanged);
        }

                        
        /// <summary>
        /// Only window apertures store the toggle, in WindowHandleEnabled; for other apertures the
        /// toggle writes nothing and raises no change.
        /// </summary>
        private void HandleControl_EnableChanged(object sender, EventArgs e)
        {
            WindowAperture windowAperture = Aperture as WindowAperture;
            if (windowAperture == null) 
            {
                return;
            }
            windowAperture.WindowHandleEnabled = IsEnabledChecked;
            RaisePropertiesChanged();
        }

        #endregion constructor
        
        #region methods_

        protected override void InitializeApertureProperties(bool firstTime)
        {      
            SetCaptionText(LevelStrings.HANDLE_CONTROL, false);
            
            m_pictureBoxMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");
            // Windows get the default cursor on the handle picture because
            // PictureBoxHandleType_Click ignores clicks for them; the firstTime flag is not used.
            m_pictureBoxHandleType.Cursor = (Aperture is WindowAperture) ? base.DefaultCursor : SkinManager.GetCursorById("goInside.cur");
                                    
            UpdateOrientationButtons();
        }

        private void UpdateOrientationButtons()
        {
            // Orientation is editable only for shapes outside this list; for example any IDoor or
            // DoubleWindow disables both buttons.
            bool orientationEnabled = !((Aperture is IDoor) || 
                (Aperture is TopRoundedWindow) ||
                (Aperture is TopRoundedDoubleWindow) ||
                (Aperture is TopRoundedWindowEx) ||
                (Aperture is TriangularWindow) ||
                (Aperture is SemicircleWindow) ||
                (Aperture is DoubleWindow));
            m_buttonBottomOrientation.Enabled = orientationEnabled;
            m_buttonSideOrientation.Enabled = orientationEnabled;
        }
                

        protected override void UpdateCaptions()
        {
            m_labelMaterial.Text = LevelStrings.MATERIAL;
            m_labelTypeOfHandle.Text = LevelStrings.HANDLE_CONTROL_TYPE_OF_THE_HANDLE;
            m_labelOrientation.Text = LevelStrings.HANDLE_CONTROL_ORIENTATION;
            m_buttonSideOrientation.Text = LevelStrings.HANDLE_CONTROL_SIDE_ORIENTATION;
            m_buttonBottomOrientation.Text = LevelStrings.HANDLE_CONTROL_BOTTOM_ORIENTATION;            
        }        

        protected override void LoadValues()
        {
            // Reapplies the shape rule each time values are loaded, since the aperture may have
            // changed.
            UpdateOrientationButtons();

            if (Aperture is WindowAperture)
            {
                WindowAperture ap = Aperture as WindowAperture;
                // When HandlePosition is one of these two values, exactly one button ends up
                // checked.
                m_buttonBottomOrientation.Checked = ap.HandlePosition == WindowHandlePositions.BottomHandle;
                m_buttonSideOrientation.Checked = ap.HandlePosition == WindowHandlePositions.SideHandle;
                // Wraps the texture file name in a new application Material only to get a preview
                // image; a null preview becomes NAImage.
                m_materialImage = TextureImageManager.GetTextureImage(new Material(TextureSourceFactory.Application(ap.HandlesTexture))) ??
                    TextureImageManager.NAImage;
                m_handleImage = null;
            }
            else
            {
                DoorHandle el = Element as DoorHandle;
                // Without a DoorHandle element the method returns before UpdatePictures, leaving
                // buttons and pictures unchanged.
                if (el == null)
                {
                    return;
                }
                HandleOrientation type = el.HandleOrientation;
                m_buttonBottomOrientation.Checked = type == HandleOrientation.Bottom;
                m_buttonSideOrientation.Checked = type == HandleOrientation.Side;
                m_materialImage = (el.Material != null) ?
                    TextureImageManager.GetTextureImage(el.Material) :
                    TextureImageManager.NAImage;
                m_handleImage = ImageLoader.LoadDoorHandleImage(el.HandleFileName);
            }

            UpdatePictures();
        }

        /// <summary>
        /// Rescales from the cached originals each time rather than from the boxes' current images;
        /// a null cache skips that box.
        /// </summary>
        private void UpdatePictures()
        {
            if (m_materialImage != null)
            {
                m_pictureBoxMaterial.Image = ImageUtil.FitImageToScale(m_materialImage, m_pictureBoxMaterial.Size, m_pictureBoxMaterial.BackColor, true);
            }
            if (m_handleImage != null)
            {
                m_pictureBoxHandleType.Image = ImageUtil.FitImageToScale(m_handleImage, m_pictureBoxHandleType.Size, m_pictureBoxHandleType.BackColor, true);
            }
        }

        
       protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Anchored picture boxes change size with the panel, so the images are fitted again.
            UpdatePictures();
        }
        
#region event_handlers_
        
        private void PictureBoxMaterial_Click(object sender, EventArgs e)
        {
            // Seeds the browser with the current texture; stays empty when a door handle has no
            // material.
            string textureFileName = string.Empty;

            if (Aperture is WindowAperture)
            {
                textureFileName = (Aperture as WindowAperture).HandlesTexture;
            }
            else
            {
                DoorHandle el = Element as DoorHandle;
                if (el != null && el.Material != null)
                {
                    textureFileName = el.Material.TextureFileName;
                }
            }

            // The result is not read here; MaterialBrowser_Closed reads it when the browser
            // closes, and browsing is limited to the wood category.
            Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(new EventHandler(MaterialBrowser_Closed),
                textureFileName,
                MaterialTypeManager.Instance.GetWoodCategory());
        }

        
        private void MaterialBrowser_Closed(object sender, EventArgs e)
        {
            string result = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultTextureFileName();
            // An empty result means no texture was chosen, so the model is left untouched.
            if (string.IsNullOrEmpty(result))
            {
                return;
            }

            if (Aperture is WindowAperture)
            {
                (Aperture as WindowAperture).HandlesTexture = result;
            }
            else
            {
                // A material change on a door is applied to every handle under the same parent,
                // copying the chosen material into each one's own material; a handle without a
                // material gets its own copy.
                var el = Element.ParentElement.GetChildElementsOfType<DoorHandle>();
                // Copy gives a handle without a material its own instance, while Assign updates an
                // existing material in place, so no two handles share the browser's object.
                Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
                foreach (DoorHandle oh in el)
                {
                    if (oh.Material == null)
                    {
                        oh.Material = material.Copy();
                    }
                    else
                    {
                        oh.Material.Assign(material);
                    }
                }
            }

            // Reloads the preview from the model first, then notifies listeners of the change.
            LoadValues();
            RaisePropertiesChanged();
        }

        private void PictureBoxHandleType_Click(object sender, EventArgs e)
        {
            if (Aperture is WindowAperture)
            {
                // Window handles have no selectable model.
                return;
            }
            ViewInstances.BrushRegistryInstance.ShowDialog(new EventHandler(HandleBrowser_Closed));
        }
        
        private void HandleBrowser_Closed(object sender, EventArgs e)
        {
            // The registry returns an image file name; the model path is built by swapping its
            // last three characters for "wrl", e.g. "knob.png" gives "knob.wrl" beside HandlesPath
            // + "knob.png".
            string fileName = ViewInstances.BrushRegistryInstance.GetResultFileName();
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            string imagePath = PritezaSettings.HandlesPath + fileName;
            string objectPath = imagePath.Substring(0, imagePath.Length - 3) + "wrl";
            string objectFileName = fileName.Substring(0, fileName.Length - 3) + "wrl";

            if (string.IsNullOrEmpty(objectFileName))
            {
                return;
            }
            if (Aperture is WindowAperture)
            {
                m_pictureBoxHandleType.Image = null;
            }
            else
            {
                // Import returns null when the VRML operation is unavailable; every handle still
                // gets the new file name but keeps its previous HandleObject.
                Object3D p = ImportVrmlObject(objectPath);
                var el = Element.ParentElement.GetChildElementsOfType<DoorHandle>();
                foreach (DoorHandle oh in el)
                {
                    oh.HandleFileName = objectFileName;
                    if (p != null)
                    {
                        oh.HandleObject = p;
                    }
                }
                // Preview is built straight from the chosen image file; the LoadValues call below
                // replaces it when LoadDoorHandleImage returns an image for the new
                // HandleFileName.
                m_pictureBoxHandleType.Image = ImageUtil.FitImageToScale(
                    new System.Drawing.Bitmap(imagePath),
                    m_pictureBoxHandleType.Size);
            }

            LoadValues();
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Looks the importer up by its signature string in OperationManager; returns null when no
        /// operation is registered under it or the result is not an Object3D.
        /// </summary>
        private static Object3D ImportVrmlObject(string fileName)
        {
            if (OperationManager.Exist("Object3D ImportVRMLObject(string fileName)"))
            {
                return OperationManager.Execute("Object3D ImportVRMLObject(string fileName)", new object[] { fileName }) as Object3D;
            }
            return null;
        }
        
        private void ApplyOrientation()
        {
            // Skips writing while UpdatingControls is true, so setting button states during a load
            // does not write back to the model.
            if (UpdatingControls)
            {
                return;
            }
            if (Element == null)
            {
                // With no element the position belongs to the aperture; otherwise every sibling
                // DoorHandle gets the same orientation.
                Aperture.HandlePosition = m_buttonSideOrientation.Checked ? 
                    WindowHandlePositions.SideHandle : WindowHandlePositions.BottomHandle;
            }
            else
            {                
                var el = Element.ParentElement.GetChildElementsOfType<DoorHandle>();
                foreach (DoorHandle oh in el)
                {
                    oh.HandleOrientation = m_buttonSideOrientation.Checked ? HandleOrientation.Side : HandleOrientation.Bottom;
                }
            }
            RaisePropertiesChanged();
        }

        private void ButtonSideOrientation_Click(object sender, EventArgs e)
        {
            // The buttons have AutoCheck off, so each click handler sets both states itself,
            // keeping exactly one checked before the orientation is applied.
            m_buttonSideOrientation.Checked = true;
            m_buttonBottomOrientation.Checked = false;            
            ApplyOrientation();
        }

        private void ButtonBottomOrientation_Click(object sender, EventArgs e)
        {
            m_buttonSideOrientation.Checked = false;
            m_buttonBottomOrientation.Checked = true;
            ApplyOrientation();
        }
#endregion event_handlers_       

#endregion methods_
        
        #region properties_
        public override bool IsGrouped
        {
            get
            {
                return true;
            }
        }
        #endregion properties_

        protected override void EnableDisableContentControls(bool enabled)
        {
            // Runs the shape rule after the base call, so buttons for unsupported shapes end up
            // disabled whatever state the base class gave them.
            base.EnableDisableContentControls(enabled);
            UpdateOrientationButtons();
        }

        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here; the cached images are not disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout of the labels, pictures and buttons inside m_contentPanel; both
        /// orientation buttons start checked until LoadValues sets their real states.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pictureBoxMaterial = new AdvancedPictureBox();
            this.m_labelMaterial = new System.Windows.Forms.Label();
            this.m_labelTypeOfHandle = new System.Windows.Forms.Label();
            this.m_pictureBoxHandleType = new AdvancedPictureBox();
            this.m_labelOrientation = new System.Windows.Forms.Label();
            this.m_buttonSideOrientation = new AdvancedButton();
            this.m_buttonBottomOrientation = new AdvancedButton();
            this.m_contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxHandleType)).BeginInit();
            this.SuspendLayout();
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.Controls.Add(this.m_buttonBottomOrientation);
            this.m_contentPanel.Controls.Add(this.m_buttonSideOrientation);
            this.m_contentPanel.Controls.Add(this.m_pictureBoxHandleType);
            this.m_contentPanel.Controls.Add(this.m_pictureBoxMaterial);
            this.m_contentPanel.Controls.Add(this.m_labelTypeOfHandle);
            this.m_contentPanel.Controls.Add(this.m_labelOrientation);
            this.m_contentPanel.Controls.Add(this.m_labelMaterial);
            this.m_contentPanel.Size = new System.Drawing.Size(257, 179);
            this.headerPanel.Size = new System.Drawing.Size(182, 38);
            // 
            // m_pictureBoxMaterial
            // 
            this.m_pictureBoxMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBoxMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxMaterial.Location = new System.Drawing.Point(10, 35);
            this.m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
            this.m_pictureBoxMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxMaterial.Size = new System.Drawing.Size(107, 93);
            this.m_pictureBoxMaterial.TabIndex = 11;
            this.m_pictureBoxMaterial.TabStop = false;
            this.m_pictureBoxMaterial.Click += new System.EventHandler(this.PictureBoxMaterial_Click);
            // 
            // m_labelMaterial
            // 
            this.m_labelMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelMaterial.Location = new System.Drawing.Point(10, 8);
            this.m_labelMaterial.Name = "m_labelMaterial";
            this.m_labelMaterial.Size = new System.Drawing.Size(81, 20);
            this.m_labelMaterial.TabIndex = 8;
            this.m_labelMaterial.Text = "Material";
            this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelTypeOfHandle
            // 
            this.m_labelTypeOfHandle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelTypeOfHandle.Location = new System.Drawing.Point(124, 8);
            this.m_labelTypeOfHandle.Name = "m_labelTypeOfHandle";
            this.m_labelTypeOfHandle.Size = new System.Drawing.Size(122, 20);
            this.m_labelTypeOfHandle.TabIndex = 8;
            this.m_labelTypeOfHandle.Text = "Handle type";
            this.m_labelTypeOfHandle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxHandleType
            // 
            this.m_pictureBoxHandleType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBoxHandleType.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxHandleType.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxHandleType.Location = new System.Drawing.Point(123, 35);
            this.m_pictureBoxHandleType.Name = "m_pictureBoxHandleType";
            this.m_pictureBoxHandleType.ShowDialogIndicator = false;
            this.m_pictureBoxHandleType.ShowSettingsIndicator = false;
            this.m_pictureBoxHandleType.Size = new System.Drawing.Size(123, 93);
            this.m_pictureBoxHandleType.TabIndex = 11;
            this.m_pictureBoxHandleType.TabStop = false;
            this.m_pictureBoxHandleType.Click += new System.EventHandler(this.PictureBoxHandleType_Click);
            // 
            // m_labelOrientation
            // 
            this.m_labelOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelOrientation.Location = new System.Drawing.Point(10, 136);
            this.m_labelOrientation.Name = "m_labelOrientation";
            this.m_labelOrientation.Size = new System.Drawing.Size(109, 33);
            this.m_labelOrientation.TabIndex = 8;
            this.m_labelOrientation.Text = "Orientation";
            this.m_labelOrientation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_buttonSideOrientation
            // 
            this.m_buttonSideOrientation.AdvancedMode = true;
            this.m_buttonSideOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonSideOrientation.AutoCheck = false;
            this.m_buttonSideOrientation.BackColor = System.Drawing.Color.Transparent; 
            this.m_buttonSideOrientation.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSideOrientation.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSideOrientation.Checked = true;
            this.m_buttonSideOrientation.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSideOrientation.Description = "";
            this.m_buttonSideOrientation.DisabledIcon = null;
            this.m_buttonSideOrientation.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSideOrientation.Icon = null;
            this.m_buttonSideOrientation.Location = new System.Drawing.Point(125, 136);
            this.m_buttonSideOrientation.Name = "m_buttonSideOrientation";
            this.m_buttonSideOrientation.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSideOrientation.ShowDialogIndicator = false;
            this.m_buttonSideOrientation.ShowSettingsIndicator = false;
            this.m_buttonSideOrientation.Size = new System.Drawing.Size(56, 33);
            this.m_buttonSideOrientation.TabIndex = 12;
            this.m_buttonSideOrientation.Text = "Side";
            this.m_buttonSideOrientation.TextOffset = 0;
            this.m_buttonSideOrientation.UseVisualStyleBackColor = false;
            this.m_buttonSideOrientation.Click += new System.EventHandler(this.ButtonSideOrientation_Click);
            // 
            // m_buttonBottomOrientation
            // 
            this.m_buttonBottomOrientation.AdvancedMode = true;
            this.m_buttonBottomOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonBottomOrientation.AutoCheck = false;
            this.m_buttonBottomOrientation.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonBottomOrientation.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonBottomOrientation.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonBottomOrientation.Checked = true;
            this.m_buttonBottomOrientation.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonBottomOrientation.Description = "";
            this.m_buttonBottomOrientation.DisabledIcon = null;
            this.m_buttonBottomOrientation.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonBottomOrientation.Icon = null;
            this.m_buttonBottomOrientation.Location = new System.Drawing.Point(187, 136);
            this.m_buttonBottomOrientation.Name = "m_buttonBottomOrientation";
            this.m_buttonBottomOrientation.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonBottomOrientation.ShowDialogIndicator = false;
            this.m_buttonBottomOrientation.ShowSettingsIndicator = false;
            this.m_buttonBottomOrientation.Size = new System.Drawing.Size(56, 33);
            this.m_buttonBottomOrientation.TabIndex = 12;
            this.m_buttonBottomOrientation.Text = "Bottom";
            this.m_buttonBottomOrientation.TextOffset = 0;
            this.m_buttonBottomOrientation.UseVisualStyleBackColor = false;
            this.m_buttonBottomOrientation.Click += new System.EventHandler(this.ButtonBottomOrientation_Click);
            // 
            // HandleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "HandleControl";
            this.Size = new System.Drawing.Size(257, 219);
            this.m_contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxHandleType)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
