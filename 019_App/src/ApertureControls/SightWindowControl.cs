/*
 * Edits a SightWindow element through two numeric fields, for height and transparency, and two
 * clickable material previews. LoadValues copies the element's values into the controls between
 * BeginUpdatingControls and EndUpdatingControls, so the shared ValueChanged handler, which checks
 * UpdatingControls, does not write them back. User edits go the other way: OnValueChanged and the
 * two material callbacks change the element and then call RaisePropertiesChanged. Texture images
 * fetched during loading are kept in fields so OnResize can refit them to the resized picture
 * boxes.
 */
using System;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Materials;

namespace ApertureControls
{
  /// <summary>
  /// Provides control for setting <see cref="SightWindow"/> element properties.
  /// </summary>
  public class SightWindowControl : AperturePartControl
  {
    #region fields
    /// <summary>
    /// Unscaled texture of the frame material, kept so the preview can be refitted after a resize;
    /// while it is null the preview is left unchanged.
    /// </summary>
    private System.Drawing.Image m_frameMaterialImage;
    private System.Drawing.Image m_windowMaterialImage;
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label m_labelHeight;
    private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericHeight;
    private System.Windows.Forms.Label m_labelFrameMaterial;
    private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxFrameMaterial;
    private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxWindowMaterial;
    private System.Windows.Forms.Label m_labelWindowMaterial;
    private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTransparency;
    private System.Windows.Forms.Label m_labelTransparency;
    #endregion
    #region constructor/destructor
    /// <summary>
    /// Initializes a new instance of the <see cref="SightWindowControl"/> class.
    /// </summary>
    public SightWindowControl()
    {
      InitializeComponent();
    }
    #endregion
    #region overrided methods
    protected override void InitializeApertureProperties(bool animateUpdate)
    {
      base.SetCaptionText(Priteza.LevelEditor.LevelStrings.SIGHT_WINDOW_CONTROL, false);
      m_pictureBoxFrameMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
      m_pictureBoxWindowMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");

      // Narrows the designer's range of -1000 to 1000 down to 100 to 1000.
      m_numericHeight.Minimum = 100.0M;
      m_numericHeight.Maximum = 1000.0M;
    }
    /// <summary>
    /// Sets the labels.
    /// </summary>
    protected override void UpdateCaptions()
    {
      m_labelHeight.Text = Priteza.LevelEditor.LevelStrings.SIGHT_WINDOW_CONTROL_HEIGHT;
      m_labelFrameMaterial.Text = Priteza.LevelEditor.LevelStrings.SIGHT_WINDOW_CONTROL_FRAME_MATERIAL; // "Frame Material"
      m_labelWindowMaterial.Text = Priteza.LevelEditor.LevelStrings.SIGHT_WINDOW_CONTROL_WINDOW_MATERIAL; // "Window Material"
      m_labelTransparency.Text = Priteza.LevelEditor.LevelStrings.TRANSPARENCY; // "Transparency"
    }
    /// <summary>
    /// Sets the control parameters.
    /// </summary>
    protected override void LoadValues()
    {
      // Suppresses OnValueChanged while values are copied in, so loading does not write them
      // straight back to the element.
      BeginUpdatingControls();

      SightWindow sightWindow = Element as SightWindow;
      if (sightWindow == null)
      {
        return;
      }

      m_numericHeight.Value = Convert.ToDecimal(sightWindow.Height);

      Material mat = sightWindow.FrameMaterial;
      m_frameMaterialImage = Priteza.Framework.Document.TextureImageManager.GetTextureImage(mat);

      Material matWindow = sightWindow.WindowMaterial;
      m_windowMaterialImage = Priteza.Framework.Document.TextureImageManager.GetTextureImage(matWindow);

      int val = sightWindow.WindowTransparency;
      // Maps the stored 0 to 255 value inversely to a 0 to 100 percentage with integer division,
      // e.g. 255 gives 0, 0 gives 100, and 128 gives 100 - 12800/255 = 100 - 50 = 50; negative
      // values show as 0.
      m_numericTransparency.Value = val < 0 ? 0 : 100 - ((val * 100) / 255);

      UpdateMaterialImageFrameMaterial();
      UpdateMaterialImageWindowMaterial();

      EndUpdatingControls();
    }
    /// <summary>
    /// Scales the cached texture to the picture box's current size and background colour; nothing
    /// happens if no texture was loaded.
    /// </summary>
    private void UpdateMaterialImageFrameMaterial()
    {
      if (m_frameMaterialImage != null)
      {
        m_pictureBoxFrameMaterial.Image = Priteza.Framework.Util.ImageUtil.FitImageToScale(m_frameMaterialImage, m_pictureBoxFrameMaterial.Size, m_pictureBoxFrameMaterial.BackColor, true);
      }
    }
    private void UpdateMaterialImageWindowMaterial()
    {
      if (m_windowMaterialImage != null)
      {
        m_pictureBoxWindowMaterial.Image = Priteza.Framework.Util.ImageUtil.FitImageToScale(m_windowMaterialImage, m_pictureBoxWindowMaterial.Size, m_pictureBoxWindowMaterial.BackColor, true);
      }
    }
    /// <summary>
    /// The picture boxes are anchored left and right, so they widen with the control and their
    /// previews must be refitted to the new size.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      UpdateMaterialImageFrameMaterial();
      UpdateMaterialImageWindowMaterial();
    }
    private void OnValueChanged(object sender, EventArgs e)
    {
      if (UpdatingControls)
        return;

      SightWindow sightWindow = Element as SightWindow;
      // Both height and transparency are written back whenever either control changes, since the
      // two share this handler.
      sightWindow.Height = (double)m_numericHeight.Value;
      // Inverse of the mapping in LoadValues, with the percentage truncated to an integer first:
      // 50 gives 255 - 12750/100 = 255 - 127 = 128, so 128 survives a load and save unchanged.
      sightWindow.WindowTransparency = 255 - ((Decimal.ToInt16(m_numericTransparency.Value) * 255) / 100);
      RaisePropertiesChanged();
    }
    private void OnFrameMaterialClick(object sender, EventArgs e)
    {
      SightWindow sightWindow = Element as SightWindow;
      // Opens the material browser on the current frame material, limited to the wood category;
      // the choice comes back through OnFrameMaterialSelected.
      Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(OnFrameMaterialSelected, sightWindow == null ? null : sightWindow.FrameMaterial, MaterialTypeManager.Instance.GetWoodCategory());
    }
    private void OnWindowMaterialClick(object sender, EventArgs e)
    {
      SightWindow sightWindow = Element as SightWindow;
      Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.ShowDialog(OnWindowMaterialSelected, sightWindow == null ? null : sightWindow.WindowMaterial, MaterialTypeManager.Instance.GetWoodCategory());
    }
    private void OnFrameMaterialSelected(object sender, EventArgs e)
    {
      SightWindow sightWindow = Element as SightWindow;

      Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
      // The chosen material is copied into the existing FrameMaterial object, so nothing happens
      // when the element has none.
      if (material == null || sightWindow == null || sightWindow.FrameMaterial == null)
        return;

      sightWindow.FrameMaterial.Assign(material);
      // Reloads the controls so the frame preview picks up the new texture before listeners are
      // notified.
      LoadValues();
      RaisePropertiesChanged();
    }
    private void OnWindowMaterialSelected(object sender, EventArgs e)
    {
      SightWindow sightWindow = Element as SightWindow;

      Material material = Priteza.Framework.Forms.CommonForms.MaterialLibraryBrowser.GetResultRegionMaterial();
      if (material == null || sightWindow == null || sightWindow.WindowMaterial == null)
        return;

      // Same copy-in rule as for the frame: the window material object is kept and only its
      // contents change.
      sightWindow.WindowMaterial.Assign(material);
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
    private void InitializeComponent()
    {
      this.m_labelHeight = new System.Windows.Forms.Label();
      this.m_numericHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
      this.m_labelFrameMaterial = new System.Windows.Forms.Label();
      this.m_pictureBoxFrameMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
      this.m_labelWindowMaterial = new System.Windows.Forms.Label();
      this.m_pictureBoxWindowMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
      this.m_numericTransparency = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
      this.m_labelTransparency = new System.Windows.Forms.Label();
      this.m_contentPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFrameMaterial)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxWindowMaterial)).BeginInit();
      this.SuspendLayout();
      // 
      // m_contentPanel
      // 
      this.m_contentPanel.Controls.Add(this.m_numericTransparency);
      this.m_contentPanel.Controls.Add(this.m_pictureBoxWindowMaterial);
      this.m_contentPanel.Controls.Add(this.m_labelTransparency);
      this.m_contentPanel.Controls.Add(this.m_pictureBoxFrameMaterial);
      this.m_contentPanel.Controls.Add(this.m_numericHeight);
      this.m_contentPanel.Controls.Add(this.m_labelWindowMaterial);
      this.m_contentPanel.Controls.Add(this.m_labelFrameMaterial);
      this.m_contentPanel.Controls.Add(this.m_labelHeight);
      this.m_contentPanel.Size = new System.Drawing.Size(284, 286);
      // 
      // m_captionLabel
      // 
      this.headerPanel.Size = new System.Drawing.Size(182, 38);
      // 
      // m_labelHeight
      // 
      this.m_labelHeight.Location = new System.Drawing.Point(7, 13);
      this.m_labelHeight.Name = "m_labelHeight";
      this.m_labelHeight.Size = new System.Drawing.Size(100, 20);
      this.m_labelHeight.TabIndex = 0;
      this.m_labelHeight.Text = "Height";
      this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
      this.m_numericHeight.Location = new System.Drawing.Point(113, 13);
      this.m_numericHeight.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
      this.m_numericHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
      this.m_numericHeight.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
      this.m_numericHeight.MinimumSize = new System.Drawing.Size(0, 20);
      this.m_numericHeight.Name = "m_numericHeight";
      this.m_numericHeight.QuickMode = false;
      this.m_numericHeight.ReadOnly = false;
      this.m_numericHeight.Size = new System.Drawing.Size(126, 20);
      this.m_numericHeight.SizeButtons = new System.Drawing.Size(20, 18);
      this.m_numericHeight.TabIndex = 1;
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
      this.m_numericHeight.ValueChanged += new System.EventHandler(this.OnValueChanged);
      // 
      // m_labelFrameMaterial
      // 
      this.m_labelFrameMaterial.Location = new System.Drawing.Point(7, 77);
      this.m_labelFrameMaterial.Name = "m_labelFrameMaterial";
      this.m_labelFrameMaterial.Size = new System.Drawing.Size(100, 20);
      this.m_labelFrameMaterial.TabIndex = 0;
      this.m_labelFrameMaterial.Text = "Frame Material";
      this.m_labelFrameMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_pictureBoxFrameMaterial
      // 
      this.m_pictureBoxFrameMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_pictureBoxFrameMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
      this.m_pictureBoxFrameMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_pictureBoxFrameMaterial.Location = new System.Drawing.Point(113, 77);
      this.m_pictureBoxFrameMaterial.Name = "m_pictureBoxFrameMaterial";
      this.m_pictureBoxFrameMaterial.ShowDialogIndicator = false;
      this.m_pictureBoxFrameMaterial.ShowSettingsIndicator = false;
      this.m_pictureBoxFrameMaterial.Size = new System.Drawing.Size(126, 93);
      this.m_pictureBoxFrameMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.NoBevel;
      this.m_pictureBoxFrameMaterial.TabIndex = 3;
      this.m_pictureBoxFrameMaterial.TabStop = false;
      this.m_pictureBoxFrameMaterial.Click += new System.EventHandler(this.OnFrameMaterialClick);
      // 
      // m_labelWindowMaterial
      // 
      this.m_labelWindowMaterial.Location = new System.Drawing.Point(7, 176);
      this.m_labelWindowMaterial.Name = "m_labelWindowMaterial";
      this.m_labelWindowMaterial.Size = new System.Drawing.Size(100, 20);
      this.m_labelWindowMaterial.TabIndex = 0;
      this.m_labelWindowMaterial.Text = "Window Material";
      this.m_labelWindowMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_pictureBoxWindowMaterial
      // 
      this.m_pictureBoxWindowMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_pictureBoxWindowMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
      this.m_pictureBoxWindowMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_pictureBoxWindowMaterial.Location = new System.Drawing.Point(113, 176);
      this.m_pictureBoxWindowMaterial.Name = "m_pictureBoxWindowMaterial";
      this.m_pictureBoxWindowMaterial.ShowDialogIndicator = false;
      this.m_pictureBoxWindowMaterial.ShowSettingsIndicator = false;
      this.m_pictureBoxWindowMaterial.Size = new System.Drawing.Size(126, 93);
      this.m_pictureBoxWindowMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.NoBevel;
      this.m_pictureBoxWindowMaterial.TabIndex = 3;
      this.m_pictureBoxWindowMaterial.TabStop = false;
      this.m_pictureBoxWindowMaterial.Click += new System.EventHandler(this.OnWindowMaterialClick);
      // 
      // m_numericTransparency
      // 
      this.m_numericTransparency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_numericTransparency.BackColor = System.Drawing.Color.White;
      this.m_numericTransparency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.m_numericTransparency.DecimalPlaces = 1;
      this.m_numericTransparency.Empty = false;
      this.m_numericTransparency.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.m_numericTransparency.ListIncrement = new decimal[] {
        new decimal(new int[] {
              1,
              0,
              0,
              0}),
        new decimal(new int[] {
              2,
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
              15,
              0,
              0,
              0}),
        new decimal(new int[] {
              20,
              0,
              0,
              0}),
        new decimal(new int[] {
              50,
              0,
              0,
              0})};
      this.m_numericTransparency.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
      this.m_numericTransparency.Location = new System.Drawing.Point(113, 39);
      this.m_numericTransparency.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
      this.m_numericTransparency.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
      this.m_numericTransparency.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.m_numericTransparency.MinimumSize = new System.Drawing.Size(0, 20);
      this.m_numericTransparency.Name = "m_numericTransparency";
      this.m_numericTransparency.QuickMode = false;
      this.m_numericTransparency.ReadOnly = false;
      this.m_numericTransparency.Size = new System.Drawing.Size(126, 20);
      this.m_numericTransparency.SizeButtons = new System.Drawing.Size(20, 18);
      this.m_numericTransparency.TabIndex = 8;
      this.m_numericTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.m_numericTransparency.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
      this.m_numericTransparency.UseUnitsFromSettings = false;
      this.m_numericTransparency.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.m_numericTransparency.VisibleButtons = true;
      this.m_numericTransparency.VisibleIncrementButton = false;
      this.m_numericTransparency.VisibleUnit = false;
      this.m_numericTransparency.ValueChanged += new System.EventHandler(this.OnValueChanged);
      // 
      // m_labelTransparency
      // 
      this.m_labelTransparency.Location = new System.Drawing.Point(7, 39);
      this.m_labelTransparency.Name = "m_labelTransparency";
      this.m_labelTransparency.Size = new System.Drawing.Size(100, 20);
      this.m_labelTransparency.TabIndex = 7;
      this.m_labelTransparency.Text = "Transparency";
      this.m_labelTransparency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // SightWindowControl
      // 
      this.Name = "SightWindowControl";
      this.Size = new System.Drawing.Size(284, 326);
      this.m_contentPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFrameMaterial)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxWindowMaterial)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
}
