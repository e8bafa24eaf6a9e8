/*
 * Builds a property panel for editing hinges: their height, diameter and material, with a scaled
 * preview of the material texture. LoadValues reads the selected Hinges element into the numeric
 * inputs and the cached material image, and UpdatePanel fits that image to the picture box. Edits
 * go the other way: a numeric change or a material picked in the library browser is written to
 * every Hinges child of the selected hinge's parent element. RaisePropertiesChanged is then
 * called.
 */
namespace ApertureControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Priteza.Datamodel.Architect.Apertures.Elements;
    using Priteza.Datamodel.Materials;
    using Priteza.Framework.Document;
    using static Priteza.Framework.Forms.CommonForms;
    using Priteza.Framework.Materials;
    using Priteza.Framework.Skin.Controls;
    using Priteza.Framework.Util;
    using Priteza.LevelEditor;

    /// <summary>
    /// Panel for a Hinges element, built on the shared aperture-part base that provides Element,
    /// UpdatingControls and RaisePropertiesChanged.
    /// </summary>
    public class HingesControl : AperturePartControl
    {
        /// <summary>
        /// Unscaled material texture kept so the preview can be refitted whenever the picture box
        /// size changes.
        /// </summary>
        private Image m_imageMaterial;
        private IContainer components;
        private AdvancedPictureBox m_pictureBoxMaterial;
        private NumericUpDownEx m_numericHeight;
        private Label m_labelMaterial;
        private Label m_labelHeight;
        private NumericUpDownEx m_numericDiameter;
        private Label m_labelDiameter;

        public HingesControl()
        {
            this.InitializeComponent();
        }

        protected override void InitializeApertureProperties(bool hideItems)
        {
            base.SetCaptionText(LevelStrings.HINGES_CONTROL, false);
            this.m_pictureBoxMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
            // Sets the lower bound of the diameter input to 1.
            this.m_numericDiameter.Minimum = 1;
        }

        protected override void UpdateCaptions()
        {
            this.m_labelHeight.Text = LevelStrings.HINGES_CONTROL_HEIGHT;
            this.m_labelDiameter.Text = LevelStrings.HINGES_CONTROL_DIAMETER;
            this.m_labelMaterial.Text = LevelStrings.MATERIAL;
        }

        protected override void LoadValues()
        {
            Hinges hinge = Element as Hinges;

            // Any other element type leaves the controls and preview as they were.
            if (hinge == null)
            {
                return;
            }

            this.m_numericHeight.Value = Convert.ToDecimal(hinge.Height);
            this.m_numericDiameter.Value = Convert.ToDecimal(hinge.Diameter);

            // A hinge with no material shows the NAImage placeholder.
            this.m_imageMaterial = hinge.Material != null ? TextureImageManager.GetTextureImage(hinge.Material) : TextureImageManager.NAImage;

            this.UpdatePanel();
        }

        private void UpdatePanel()
        {
            // With no cached image yet, the picture box keeps whatever it already shows.
            if (this.m_imageMaterial != null)
            {
                this.m_pictureBoxMaterial.Image = ImageUtil.FitImageToScale(this.m_imageMaterial, this.m_pictureBoxMaterial.Size, this.m_pictureBoxMaterial.BackColor, true);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Refits the cached texture to the picture box's new size.
            this.UpdatePanel();
        }

        private void m_numericValue_ValueChanged(object sender, EventArgs e)
        {
            // Skips while UpdatingControls is set, so changes made then are not written to the
            // hinges.
            if (UpdatingControls || !(Element is Hinges))
            {
                return;
            }

            //set height and diameter to all hinges in the parent element
            foreach (Hinges hinge in (Element as Hinges).ParentElement.GetChildElementsOfType<Hinges>())
            {
                // Both values are written whichever input changed, so editing only the height also
                // copies the current diameter to every sibling hinge.
                hinge.Height = (double)this.m_numericHeight.Value;
                hinge.Diameter = (double)this.m_numericDiameter.Value;
            }

            RaisePropertiesChanged();
        }

        private void m_pictureBoxMaterial_Click(object sender, EventArgs e)
        {
            Hinges hinge = Element as Hinges;
            // The selection arrives later through OnMaterialSelected; the current material is
            // passed in, and the wood category is passed as well.
            MaterialLibraryBrowser.ShowDialog(new EventHandler(this.OnMaterialSelected), hinge == null ? null : hinge.Material, MaterialTypeManager.Instance.GetWoodCategory());
        }

        private void OnMaterialSelected(object sender, EventArgs e)
        {
            //assign the selection to all hinges in the parent element
            foreach (Hinges hinge in (Element as Hinges).ParentElement.GetChildElementsOfType<Hinges>())
            {
                // The result is read again on each pass; a null result returns on the first hinge,
                // so nothing is changed, reloaded or raised.
                Material m = MaterialLibraryBrowser.GetResultRegionMaterial();

                if (m == null)
                {
                    return;
                }

                // Copies the chosen material into each hinge's existing Material object instead of
                // replacing the reference, so every hinge keeps its own instance with the same
                // settings; a hinge without a material takes the dialog result directly.
                if (hinge.Material == null)
                {
                    hinge.Material = m;
                }
                else
                {
                    hinge.Material.Assign(m);
                }
            }

            // Reloads so the preview shows the newly assigned material.
            this.LoadValues();
            RaisePropertiesChanged();
        }

        public override bool IsGrouped
        {
            get
            {
                // Always reports the panel as grouped.
                return true;
            }
        }

        #region WIndows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Both numeric inputs share one ValueChanged handler, and the picture box click opens the
        /// material browser.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pictureBoxMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_numericHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelMaterial = new System.Windows.Forms.Label();
            this.m_labelHeight = new System.Windows.Forms.Label();
            this.m_labelDiameter = new System.Windows.Forms.Label();
            this.m_numericDiameter = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).BeginInit();
            this.SuspendLayout();
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.Controls.Add(this.m_pictureBoxMaterial);
            this.m_contentPanel.Controls.Add(this.m_numericDiameter);
            this.m_contentPanel.Controls.Add(this.m_numericHeight);
            this.m_contentPanel.Controls.Add(this.m_labelMaterial);
            this.m_contentPanel.Controls.Add(this.m_labelDiameter);
            this.m_contentPanel.Controls.Add(this.m_labelHeight);
            this.m_contentPanel.Size = new System.Drawing.Size(299, 170);
            // 
            // m_captionBar
            // 
            this.headerPanel.Size = new System.Drawing.Size(182, 38);
            // 
            // m_pictureBoxMaterial
            // 
            this.m_pictureBoxMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBoxMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxMaterial.Location = new System.Drawing.Point(117, 67);
            this.m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
            this.m_pictureBoxMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxMaterial.Size = new System.Drawing.Size(126, 93);
            this.m_pictureBoxMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.StyleEmbedded;
            this.m_pictureBoxMaterial.TabIndex = 17;
            this.m_pictureBoxMaterial.TabStop = false;
            this.m_pictureBoxMaterial.Click += new System.EventHandler(this.m_pictureBoxMaterial_Click);
            // 
            // m_numericHeight
            // 
            this.m_numericHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericHeight.BackColor = System.Drawing.Color.White;
            this.m_numericHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericHeight.DecimalPlaces = 1;
            this.m_numericHeight.Empty = false;
            this.m_numericHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericHeight.ListIncrement = new decimal[] {
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    10,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    50,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    100,
                    0,
                    0,
                    0})};
            this.m_numericHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericHeight.Location = new System.Drawing.Point(117, 12);
            this.m_numericHeight.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.m_numericHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericHeight.Name = "m_numericHeight";
            this.m_numericHeight.QuickMode = false;
            this.m_numericHeight.ReadOnly = false;
            this.m_numericHeight.Size = new System.Drawing.Size(126, 20);
            this.m_numericHeight.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericHeight.TabIndex = 16;
            this.m_numericHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericHeight.UnitID = Priteza.Framework.Unit.UnitID.UNIT_DEFAULT;
            this.m_numericHeight.UseUnitsFromSettings = true;
            this.m_numericHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericHeight.VisibleButtons = true;
            this.m_numericHeight.VisibleIncrementButton = true;
            this.m_numericHeight.VisibleUnit = true;
            this.m_numericHeight.ValueChanged += new System.EventHandler(this.m_numericValue_ValueChanged);
            // 
            // m_labelMaterial
            // 
            this.m_labelMaterial.Location = new System.Drawing.Point(10, 67);
            this.m_labelMaterial.Name = "m_labelMaterial";
            this.m_labelMaterial.Size = new System.Drawing.Size(100, 20);
            this.m_labelMaterial.TabIndex = 12;
            this.m_labelMaterial.Text = "Material";
            this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelHeight
            // 
            this.m_labelHeight.Location = new System.Drawing.Point(10, 12);
            this.m_labelHeight.Name = "m_labelHeight";
            this.m_labelHeight.Size = new System.Drawing.Size(100, 20);
            this.m_labelHeight.TabIndex = 13;
            this.m_labelHeight.Text = "Height";
            this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelDiameter
            // 
            this.m_labelDiameter.Location = new System.Drawing.Point(10, 39);
            this.m_labelDiameter.Name = "m_labelDiameter";
            this.m_labelDiameter.Size = new System.Drawing.Size(100, 20);
            this.m_labelDiameter.TabIndex = 13;
            this.m_labelDiameter.Text = "Diameter";
            this.m_labelDiameter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericDiameter
            // 
            this.m_numericDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericDiameter.BackColor = System.Drawing.Color.White;
            this.m_numericDiameter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericDiameter.DecimalPlaces = 1;
            this.m_numericDiameter.Empty = false;
            this.m_numericDiameter.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericDiameter.ListIncrement = new decimal[] {
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    10,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    50,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    100,
                    0,
                    0,
                    0})};
            this.m_numericDiameter.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericDiameter.Location = new System.Drawing.Point(117, 39);
            this.m_numericDiameter.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.m_numericDiameter.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericDiameter.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.m_numericDiameter.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericDiameter.Name = "m_numericDiameter";
            this.m_numericDiameter.QuickMode = false;
            this.m_numericDiameter.ReadOnly = false;
            this.m_numericDiameter.Size = new System.Drawing.Size(126, 20);
            this.m_numericDiameter.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericDiameter.TabIndex = 16;
            this.m_numericDiameter.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericDiameter.UnitID = Priteza.Framework.Unit.UnitID.UNIT_DEFAULT;
            this.m_numericDiameter.UseUnitsFromSettings = true;
            this.m_numericDiameter.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericDiameter.VisibleButtons = true;
            this.m_numericDiameter.VisibleIncrementButton = true;
            this.m_numericDiameter.VisibleUnit = true;
            this.m_numericDiameter.ValueChanged += new System.EventHandler(this.m_numericValue_ValueChanged);
            // 
            // HingesControl
            // 
            this.Name = "HingesControl";
            this.Size = new System.Drawing.Size(299, 210);
            this.m_contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
