/*
 * Shows a constructive aperture's materials as three labelled picture boxes laid out in one
 * column: inner, outer and glass. The constructor builds the layout, then swaps each box's cursor
 * for a skin cursor. Reset wraps the material update in the UpdatingControls flag. A private
 * helper looks up the material chosen for a given destination.
 */
using System;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Materials;

namespace ApertureEditor
{
    public class MaterialsControl : ApertureControlBase<ConstructiveAperture>
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialsControl"/> class.
        /// </summary>
        /// <param name="aperture">The aperture.</param>
        public MaterialsControl(ConstructiveAperture aperture):base(aperture)
        {
            InitializeComponent();

            // This must come after InitializeComponent: before it the picture box fields are null,
            // and InitializeComponent sets each cursor to Cursors.Hand, which would overwrite an
            // earlier value.
            m_pictureBoxInnerMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxOuterMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxGlassMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Initializes the control.
        /// </summary>
        protected override void ApplyTranslations()
        {
            base.ApplyTranslations();
        }
        #endregion

        #region updates handlers

        /// <summary>
        /// Updates the window properties controls.
        /// </summary>
        public override void Reset()
        {
            // The finally block clears UpdatingControls even when the update throws, so the flag
            // never stays set after Reset returns.
            try
            {
                //set updating controls flag
                UpdatingControls = true;

                UpdateMaterialProperties();
            }
            finally
            {
                //end updating controls
                UpdatingControls = false;
            }
        }

   

        /// <summary>
        /// Updates the material properties.
        /// </summary>
        private void UpdateMaterialProperties()
        {
        }
        #endregion


        /// <summary>
        /// Returns the materials for a given destination or null if none is defined.
        /// </summary>
        /// <param name="listOfMaterials"></param>
        /// <param name="dest"></param>
        /// <returns></returns>
        private Material FetchChoosenMaterial(System.Collections.Generic.Dictionary<MaterialDestination, Material> listOfMaterials, MaterialDestination dest)
        {
            // Checking ContainsKey first makes a missing destination return null rather than
            // letting the indexer throw KeyNotFoundException; a null dictionary still throws here.
            if (!listOfMaterials.ContainsKey(dest)) return null;
            return listOfMaterials[dest];
        }

        #region IDisposable Members

        /// <summary>
        /// Clean resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The component container is disposed only on explicit disposal and only if it was
            // created; base.Dispose runs in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Auto-generated code

        private Label m_labelMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxInnerMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxOuterMaterial;
        private System.Windows.Forms.Label label1;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxGlassMaterial;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Inits the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelMaterial = new System.Windows.Forms.Label();
            this.m_pictureBoxInnerMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_pictureBoxOuterMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_pictureBoxGlassMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxInnerMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxOuterMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxGlassMaterial)).BeginInit();
            this.SuspendLayout();
            // 
            // m_labelMaterial
            // 
            this.m_labelMaterial.Location = new System.Drawing.Point(12, 46);
            this.m_labelMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelMaterial.Name = "m_labelMaterial";
            this.m_labelMaterial.Size = new System.Drawing.Size(126, 103);
            this.m_labelMaterial.TabIndex = 20;
            this.m_labelMaterial.Text = "Inner Material";
            this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_pictureBoxInnerMaterial
            // 
            this.m_pictureBoxInnerMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBoxInnerMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxInnerMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140))))); // keep in sync for BORDER
            this.m_pictureBoxInnerMaterial.Location = new System.Drawing.Point(144, 46);
            this.m_pictureBoxInnerMaterial.Name = "m_pictureBoxInnerMaterial";
            this.m_pictureBoxInnerMaterial.ShowDialogIndicator = true;
            this.m_pictureBoxInnerMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxInnerMaterial.Size = new System.Drawing.Size(244, 103);
            this.m_pictureBoxInnerMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxInnerMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.VanHopper;
            this.m_pictureBoxInnerMaterial.TabIndex = 21;
            this.m_pictureBoxInnerMaterial.TabStop = false;
            // 
            // m_pictureBoxOuterMaterial
            // 
            this.m_pictureBoxOuterMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBoxOuterMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxOuterMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140))))); // keep in sync for BORDER
            this.m_pictureBoxOuterMaterial.Location = new System.Drawing.Point(144, 155);
            this.m_pictureBoxOuterMaterial.Name = "m_pictureBoxOuterMaterial";
            this.m_pictureBoxOuterMaterial.ShowDialogIndicator = true;
            this.m_pictureBoxOuterMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxOuterMaterial.Size = new System.Drawing.Size(244, 103);
            this.m_pictureBoxOuterMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxOuterMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.VanHopper;
            this.m_pictureBoxOuterMaterial.TabIndex = 21;
            this.m_pictureBoxOuterMaterial.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 155);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(126, 103);
            this.label1.TabIndex = 20;
            this.label1.Text = "Outer Material";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_pictureBoxGlassMaterial
            // 
            this.m_pictureBoxGlassMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBoxGlassMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxGlassMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140))))); // keep in sync for BORDER
            this.m_pictureBoxGlassMaterial.Location = new System.Drawing.Point(144, 263);
            this.m_pictureBoxGlassMaterial.Name = "m_pictureBoxGlassMaterial";
            this.m_pictureBoxGlassMaterial.ShowDialogIndicator = true;
            this.m_pictureBoxGlassMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxGlassMaterial.Size = new System.Drawing.Size(244, 103);
            this.m_pictureBoxGlassMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxGlassMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.VanHopper;
            this.m_pictureBoxGlassMaterial.TabIndex = 21;
            this.m_pictureBoxGlassMaterial.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 263);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(126, 103);
            this.label2.TabIndex = 20;
            this.label2.Text = "Glass Material";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // MaterialsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_pictureBoxGlassMaterial);
            this.Controls.Add(this.m_labelMaterial);
            this.Controls.Add(this.m_pictureBoxOuterMaterial);
            this.Controls.Add(this.m_pictureBoxInnerMaterial);
            this.Name = "WelrirenMaterialsControl";
            this.Size = new System.Drawing.Size(400, 684);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxInnerMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxOuterMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxGlassMaterial)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

       
    }
}
