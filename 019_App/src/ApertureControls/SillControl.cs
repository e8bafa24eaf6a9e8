/*
 * Edits a DoorSill element's height and material through one numeric field and one clickable
 * material preview. LoadValues copies the sill's height and material texture into the controls,
 * and OnResize refits the cached texture whenever the control changes size. Height edits are
 * written back by OnHeightChanged, and a material picked in the library browser is copied into the
 * sill's material by OnMaterialSelected; both then call RaisePropertiesChanged.
 */
using System;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Materials;

namespace ApertureControls
{
  /// <summary>
  /// Provides control for setting door sill properties.
  /// </summary>
  public class SillControl : AperturePartControl
  {
    #region fields
    /// <summary>
    /// Unscaled preview texture, or the NAImage placeholder when the sill has no material, kept so
    /// the preview can be refitted after a resize.
    /// </summary>
    private System.Drawing.Image m_materialImage;
    private System.ComponentModel.IContainer components;
    private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxMaterial;
    private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericHeight;
    private System.Windows.Forms.Label m_labelMaterial;
    private System.Windows.Forms.Label m_labelHeight;
    #endregion
    #region constructor/destructor
    /// <summary>
    /// Initializes a new instance of the <see cref="SillControl"/> class.
    /// </summary>
    public SillControl()
    {
      InitializeComponent();
    }

    #endregion
    #region overrided methods
    protected override void InitializeApertureProperties(bool animateUpdate)
    {
      base.SetCaptionText(Priteza.LevelEditor.LevelStrings.SILL_CONTROL, false);
      m_pictureBoxMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
    }
    /// <summary>
    /// Sets the labels.
    /// </summary>
    protected override void UpdateCaptions()
    {
      m_labelHeight.Text = Priteza.LevelEditor.LevelStrings.SILL_CONTROL_HEIGHT;
      m_labelMaterial.Text = Priteza.LevelEditor.LevelStrings.MATERIAL;
    }
    /// <summary>
    /// Sets the control parameters.
    /// </summary>
    protected override void LoadValues()
    {
      DoorSill sill = Element as DoorSill;
      if (sill == null)
      {
        return;
      }

      m_numericHeight.Value = Convert.ToDecimal(sill.Height);

      // A sill without a material shows the NAImage placeholder instead of keeping the previous
      // element's texture.
      m_materialImage = sill.Material == null ? Priteza.Framework.Document.TextureImageManager.NAImage : Priteza.Framework.Document.TextureImageManager.GetTextureImage(sill.Material);

      UpdateMaterialImage();
    }
    private void UpdateMaterialImage()
    {
      if (m_materialImage != null)
      {
        m_pictureBoxMaterial.Image = Priteza.Framework.Util.ImageUtil.FitImageToScale(m_materialImage, m_pictureBoxMaterial.Size, m_pictureBoxMaterial.BackColor, true);
      }
    }
    /// <summary>
    /// Raises the <see cref="E:Resize"/> event.
    /// </summary>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      UpdateMaterialImage();
    }
    /// <summary>
    /// Writes the height back only for user edits, not while UpdatingControls is set; the designer
    /// limits the field to 1 to 200.
    /// </summary>
    private void OnHeightChanged(object sender, EventArgs e)
    {
      if (UpdatingControls)
        return;

      (Element as DoorSill).Height = (double)m_numericHeight.Value;
      RaisePropertiesChanged();
    }
    private void OnMaterialClick(object sender, EventArgs e)
    {
      DoorSill sill = Element as DoorSill;
      // Opens the browser on the sill's current material, limited to the wood category; the result
      // arrives through OnMaterialSelected.
      Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(OnMaterialSelected, sill == null ? null : sill.Material, MaterialTypeManager.Instance.GetWoodCategory());
    }
    private void OnMaterialSelected(object sender, EventArgs e)
    {
      DoorSill sill = Element as DoorSill;

      Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
      if (material == null)
        return;

      // Copies the chosen material into the sill's existing material object, then sets its
      // "Ambient" parameter to 0.5, overriding whatever value the picked material carried.
      sill.Material.Assign(material);
      sill.Material.SetParameter("Ambient", 0.5f);
      // Reloads so the preview shows the new texture before listeners are notified.
      LoadValues();
      RaisePropertiesChanged();
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">If true, disposes all disposable components used by this object.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Component Designer generated code
    /// <summary>
    /// Lays out the height field above the material preview and wires the height field's
    /// ValueChanged and the preview's Click events to this control's handlers.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_pictureBoxMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
      this.m_numericHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
      this.m_labelMaterial = new System.Windows.Forms.Label();
      this.m_labelHeight = new System.Windows.Forms.Label();
      this.m_contentPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).BeginInit();
      this.SuspendLayout();
      // 
      // m_contentPanel
      // 
      this.m_contentPanel.Controls.Add(this.m_pictureBoxMaterial);
      this.m_contentPanel.Controls.Add(this.m_numericHeight);
      this.m_contentPanel.Controls.Add(this.m_labelMaterial);
      this.m_contentPanel.Controls.Add(this.m_labelHeight);
      this.m_contentPanel.Size = new System.Drawing.Size(284, 146);
      // 
      // m_captionLabel
      // 
      this.headerPanel.Size = new System.Drawing.Size(116, 38);
      // 
      // m_pictureBoxMaterial
      // 
      this.m_pictureBoxMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_pictureBoxMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
      this.m_pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_pictureBoxMaterial.Location = new System.Drawing.Point(116, 43);
      this.m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
      this.m_pictureBoxMaterial.ShowDialogIndicator = false;
      this.m_pictureBoxMaterial.ShowSettingsIndicator = false;
      this.m_pictureBoxMaterial.Size = new System.Drawing.Size(126, 93);
      this.m_pictureBoxMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.NoBevel;
      this.m_pictureBoxMaterial.TabIndex = 7;
      this.m_pictureBoxMaterial.TabStop = false;
      this.m_pictureBoxMaterial.Click += new System.EventHandler(this.OnMaterialClick);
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
      this.m_numericHeight.Location = new System.Drawing.Point(116, 14);
      this.m_numericHeight.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
      this.m_numericHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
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
      this.m_numericHeight.TabIndex = 6;
      this.m_numericHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.m_numericHeight.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
      this.m_numericHeight.UseUnitsFromSettings = true;
      this.m_numericHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.m_numericHeight.VisibleButtons = true;
      this.m_numericHeight.VisibleIncrementButton = true;
      this.m_numericHeight.VisibleUnit = true;
      this.m_numericHeight.ValueChanged += new System.EventHandler(this.OnHeightChanged);
      // 
      // m_labelMaterial
      // 
      this.m_labelMaterial.Location = new System.Drawing.Point(10, 43);
      this.m_labelMaterial.Name = "m_labelMaterial";
      this.m_labelMaterial.Size = new System.Drawing.Size(100, 20);
      this.m_labelMaterial.TabIndex = 4;
      this.m_labelMaterial.Text = "Frame Material";
      this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_labelHeight
      // 
      this.m_labelHeight.Location = new System.Drawing.Point(10, 14);
      this.m_labelHeight.Name = "m_labelHeight";
      this.m_labelHeight.Size = new System.Drawing.Size(100, 20);
      this.m_labelHeight.TabIndex = 5;
      this.m_labelHeight.Text = "Height";
      this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // SillControl
      // 
      this.Name = "SillControl";
      this.Size = new System.Drawing.Size(284, 186);
      this.m_contentPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
}
