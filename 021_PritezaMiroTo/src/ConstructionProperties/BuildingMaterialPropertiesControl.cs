using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.Materials;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Graphics;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.ConstructionProperties
{
    /// <summary>
    /// The building material properties control.
    /// </summary>
    public partial class BuildingMaterialPropertiesControl : UserControl
    {
        #region Members

        /// <summary>
        /// The intelligent.
        /// </summary>
        private bool intelligent;

        /// <summary>
        /// The visible covering layer.
        /// </summary>
        private bool visibleCoveringLayer = true;

        /// <summary>
        /// The building material.
        /// </summary>
        private ConstructionBuildingMaterial buildingMaterial;

        /// <summary>
        /// The surface material.
        /// </summary>
        private RegionMaterial surfaceMaterial;

        /// <summary>
        /// The solid color.
        /// </summary>
        private Color solidColor;

        /// <summary>
        /// The change building material from code.
        /// </summary>
        private bool changeBuildingMaterialFromCode;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The building material properties control.
        /// </summary>
        public BuildingMaterialPropertiesControl()
        {
            this.InitializeComponent();
            this.OnInitComponentExtension();

            // The fixed visual settings and the surface-material visibility are applied again
            // after each edition load.
            Get.EditionManager.EditionLoadedEvent += this.OnEditionLoaded;
        }

        #endregion

        #region Events

        /// <summary>
        /// The on edition loaded.
        /// </summary>
        private void OnEditionLoaded()
        {
            this.LocalizeAndFillCombobox();
        }

        #endregion

        #region Methods
        #region Init
        private void OnInitComponentExtension()
        {
            this.InitImages();
            // Skin icons and cursors are reloaded whenever the theme changes.
            Get.SkinManager.SkinThemeChanged += this.OnSkinThemeChanged;
            this.FillLineStylesCombobox();
        }

        private void FillLineStylesCombobox()
        {
            m_comboBoxCoveringLayerLineStyle.Items.Clear();
            // The Tag values are what GetBuildingMaterial and SetCoveringMaterialLineStyle map
            // back to OutputLineStyle.
            m_comboBoxCoveringLayerLineStyle.Items.Add(new ImageDropDownItem(Get.SkinManager.GetImageById("Common\\LineSolid.png")) { Tag = OutputLineStyle.Line });
            m_comboBoxCoveringLayerLineStyle.Items.Add(new ImageDropDownItem(Get.SkinManager.GetImageById("Common\\LineDash.png")) { Tag = OutputLineStyle.Dash });
            m_comboBoxCoveringLayerLineStyle.Items.Add(new ImageDropDownItem(Get.SkinManager.GetImageById("Common\\LineDots.png")) { Tag = OutputLineStyle.Dot });
            m_comboBoxCoveringLayerLineStyle.Items.Add(new ImageDropDownItem(Get.SkinManager.GetImageById("Common\\LineDashDot.png")) { Tag = OutputLineStyle.DashDot });
        }

        /// <summary>
        /// Called when skin Theme changed.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">The e event.</param>
        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            this.InitImages();
        }

        /// <summary>
        /// Initializes the images.
        /// </summary>
        private void InitImages()
        {
            m_pictureBoxLineColor.Image = Get.SkinManager.GetIconById("Main\\LineColor.ico", 16).ToBitmap();
            m_pictureBoxBackColor.Image = Get.SkinManager.GetIconById("Main\\BackColor.ico", 16).ToBitmap();
            m_pictureBoxSolidColor.Image = Get.SkinManager.GetIconById("Main\\BackColor.ico", 16).ToBitmap();
            m_pictureBoxMaterial.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxSurfaceMaterialPreview.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
        }

        /// <summary>
        /// The on load.
        /// 
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.LocalizeAndFillCombobox();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether visible covering layer.
        /// </summary>
        public bool VisibleCoveringLayer
        {
            get
            {
                return this.visibleCoveringLayer;
            }

            set
            {
                this.visibleCoveringLayer = value;
                this.m_groupBoxCoveringLayer.Visible = this.VisibleCoveringLayer;
            }
        }

        /// <summary>
        /// The localize and fill combobox.
        /// </summary>
        private void LocalizeAndFillCombobox()
        {
            this.m_pictureBoxLineColor.BackColor = Color.Transparent;
            this.m_pictureBoxBackColor.BackColor = Color.Transparent;
            this.m_pictureBoxSolidColor.BackColor = Color.Transparent;
            this.m_pictureBoxLine.BackColor = Color.Transparent;

            this.m_pictureBoxHatchPreview.BackColor = Color.Transparent;
            this.m_pictureBoxSolidColorPreview.BackColor = Color.Transparent;

            // ShowSurfaceMaterial only hides the group here and never shows it again, so it must
            // be set before the control loads.
            if (!this.ShowSurfaceMaterial)
            {
                this.m_groupBoxSurfaceMaterial.Visible = false;
            }
        }

        /// <summary>
        /// Set the materials.
        /// </summary>
        /// <param name="buildingMaterial">
        /// The building material.
        /// </param>
        /// <param name="surfaceMaterial">
        /// The surface material.
        /// </param>
        public void SetMaterials(ConstructionBuildingMaterial buildingMaterial, RegionMaterial surfaceMaterial)
        {
            // While true, the preview builders and the solid-colour and transparency handlers
            // return early, so that loading values into the child controls here neither redraws
            // nor overwrites the copied material.
            this.intelligent = true;

            // The control edits a copy, so the caller's material is untouched until it reads the
            // result back through GetBuildingMaterial.
            this.buildingMaterial = buildingMaterial.Copy();

            this.m_colorLineColor.Color = buildingMaterial.HatchLineParameters.LineColor;
            this.m_colorBackColor.Color = buildingMaterial.HatchLineParameters.LineBackColor;

            Color color = buildingMaterial.SolidColor;
            if (color.IsEmpty)
            {
                this.m_colorSolidColor.Color = Color.Empty;
                this.solidColor = Color.Empty;
                // An empty solid colour leaves the transparency box blank.
                // OnColorSolidColorChanged later fills it with 0 when the user first picks a
                // colour.
                this.m_numericTransparency.SetValue(double.NaN);
            }
            else
            {
                // The colour box always shows the opaque RGB, and the alpha is kept only in
                // solidColor and the transparency box. For example, alpha 128 shows as opaque and
                // sets transparency to 50.
                this.m_colorSolidColor.Color = Color.FromArgb(255, color.R, color.G, color.B);
                this.solidColor = Color.FromArgb(color.A, color.R, color.G, color.B);
                this.m_numericTransparency.Value = this.ConvertColorAlphaToPercents(this.solidColor.A);
            }

            // When the covering layer group is hidden, its controls keep their designer defaults,
            // and GetBuildingMaterial keeps the copied material's covering layer values instead.
            if (this.VisibleCoveringLayer)
            {
                this.m_numericCoveringLayerThickness.Value = (decimal)buildingMaterial.CoveringLayerProperties.Thickness;
                this.m_colorCoveringLayerLine.Color = buildingMaterial.CoveringLayerProperties.LineColor;
                this.SetCoveringMaterialLineStyle(buildingMaterial.CoveringLayerProperties.LineStyle);
                this.m_groupBoxCoveringLayer.Checked = buildingMaterial.CoveringLayerProperties.Enabled;
            }

            // This is cleared before UpdateControlValues, so that the previews it triggers are
            // actually drawn.
            this.intelligent = false;

            this.surfaceMaterial = surfaceMaterial;
            this.UpdateControlValues();
        }

        private void SetCoveringMaterialLineStyle(OutputLineStyle lineStyle)
        {
            // The first item is selected first, so an unknown line style falls back to solid
            // rather than leaving no selection.
            this.m_comboBoxCoveringLayerLineStyle.SelectedIndex = 0;
            for (int i = 0; i < this.m_comboBoxCoveringLayerLineStyle.Items.Count; ++i)
            {
                var item = (ImageDropDownItem)this.m_comboBoxCoveringLayerLineStyle.Items[i];
                if ((OutputLineStyle)item.Tag == lineStyle)
                {
                    this.m_comboBoxCoveringLayerLineStyle.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Update controls.
        /// </summary>
        private void UpdateControlValues()
        {
            // Order matters here. The combobox items must be rebuilt before InitCombobox and
            // UpdateContour search them, and the line combobox must have a selection before the
            // previews read SelectedItem.
            this.OnInitComboboxHatches();
            this.InitCombobox();
            this.UpdateContour();
            this.UpdateHatchImage(this.buildingMaterial);
            this.UpdateColorControlValue();
            this.UpdateHatchOutputPreview();
            this.UpdateSurfaceMaterialInfo();
        }

        private void UpdateSurfaceMaterialInfo()
        {
            // With no surface material, the preview and labels keep their previous contents.
            if (this.surfaceMaterial == null)
            {
                return;
            }

            Image img = MaterialsHelper.GetMaterialPreview(this.surfaceMaterial);
            this.m_pictureBoxSurfaceMaterialPreview.Image = ImageUtil.FitImageToScale(img, new Size(63, 63));

            this.m_labelMtBrand.Text = this.surfaceMaterial.Details.Manufacturer;
            this.m_labelMtName.Text = this.surfaceMaterial.Details.Name;
        }

        /// <summary>
        /// The update color control value.
        /// </summary>
        private void UpdateColorControlValue()
        {
            if (this.intelligent)
            {
                return;
            }

            // With no contour line, no selected line item, or no solid colour, the preview is
            // cleared instead of drawn.
            if (this.buildingMaterial.ContourLineType == LineThickness.NoLine || this.solidColor.IsEmpty || this.m_comboboxLines.SelectedItem == null)
            {
                this.m_pictureBoxSolidColorPreview.Image = null;
                return;
            }

            int width = this.m_pictureBoxSolidColorPreview.Size.Width;
            int height = this.m_pictureBoxSolidColorPreview.Size.Height;
            var bitmap = new Bitmap(width, height);
            var rec = new Rectangle(0, 0, width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(new SolidBrush(this.solidColor), rec);

                // The check above ensures the lines combobox has a selected item here.
                var item = (LineTypeComboboxItem)this.m_comboboxLines.SelectedItem;
                // The LineThickness value is cast directly to a pen width in pixels.
                using (var pen = new Pen(Color.Black, (int)item.LineType))
                {
                    // The rectangle is inset by half the pen width so the whole stroke stays
                    // inside the bitmap. For example, with pen 3 on a 119x30 box it is drawn at
                    // 1.5,1.5 with size 116x27.
                    g.DrawRectangle(pen, pen.Width / 2f, pen.Width / 2f, width - pen.Width, height - pen.Width);
                }

                g.Flush();
                this.m_pictureBoxSolidColorPreview.Image = bitmap;
            }
        }

        /// <summary>
        /// The update material preview.
        /// </summary>
        private void UpdateHatchOutputPreview()
        {
            if (this.intelligent)
            {
                return;
            }

            // The preview is built from the edited values through GetBuildingMaterial, so unsaved
            // colour and line choices appear in it.
            ConstructionBuildingMaterial buildingMaterial = this.GetBuildingMaterial();

            if (buildingMaterial.Hatch == Hatches.NoHatch
                || buildingMaterial.ContourLineType == LineThickness.NoLine
                || buildingMaterial.HatchLineParameters.LineBackColor.IsEmpty)
            {
                this.m_pictureBoxHatchPreview.Image = null;

                return;
            }

            int width = this.m_pictureBoxHatchPreview.Size.Width; 
            int height = this.m_pictureBoxHatchPreview.Size.Height;

            var bitmap = new Bitmap(width, height);
            // These two hatch kinds are drawn from the template preview image, scaled to a square
            // as tall as the box and tiled across it, instead of being drawn as line hatches.
            if (buildingMaterial.Hatch == Hatches.ViewFromAbove || buildingMaterial.Hatch == Hatches.XRayView)
            {
                var image = BuildingMaterialDrawingHelper.Instance.GetBuildingMaterialPreviewImage(buildingMaterial, new Size());

                var mathSquareParam = this.m_pictureBoxHatchPreview.Size.Height;

                using (var img = ImageUtil.FitImageToScale(image, new Size(mathSquareParam, mathSquareParam)))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        using (var textureBrush = new TextureBrush(img))
                        {
                            g.FillRectangle(textureBrush, 0, 0, width, height);
                            this.m_pictureBoxHatchPreview.Image = bitmap;
                        }
                    }
                }

                return;
            }
            
            var rect = new Priteza.Geom2D.Shapes.Area(0, 0, width, height);
            using (var graphic = new Graphic2D())
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    graphic.Graphics = g;
                    graphic.FillRectangle2D(new SolidBrush(this.m_colorBackColor.Color), 0, 0, width, height);

                    var mxOld = new Priteza.Geom2D.Shapes.AffineTransform(graphic.GetMatrix());
                    // The last argument, 15, is passed unchanged to DrawHatch.
                    BuildingMaterialDrawingHelper.Instance.DrawHatch(graphic, mxOld, rect, buildingMaterial, 15);

                    var item = (LineTypeComboboxItem)this.m_comboboxLines.SelectedItem;

                    using (var pen = new Pen(Color.Black, (int)item.LineType))
                    {
                        g.DrawRectangle(pen, pen.Width / 2f, pen.Width / 2f, width - pen.Width, height - pen.Width);
                    }

                    this.m_pictureBoxHatchPreview.Image = bitmap;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether center controls.
        /// </summary>
        public bool CenterControls { get; set; }

        /// <summary>
        /// The get building material.
        /// </summary>
        /// <returns>
        /// The <see cref="ConstructionBuildingMaterial"/>.
        /// </returns>
        public ConstructionBuildingMaterial GetBuildingMaterial()
        {
            // Each call returns a new copy with the current control values applied, so callers can
            // change the result without affecting the control.
            var buildingMaterial = this.buildingMaterial.Copy();
            buildingMaterial.HatchLineParameters.LineColor = this.m_colorLineColor.Color;
            buildingMaterial.HatchLineParameters.LineBackColor = this.m_colorBackColor.Color;
            buildingMaterial.SolidColor = this.solidColor;
      
            var lineTypeComboboxItem = this.m_comboboxLines.SelectedItem as LineTypeComboboxItem;
            // When no line item is selected, the contour is NoLine.
            buildingMaterial.ContourLineType = lineTypeComboboxItem != null ? lineTypeComboboxItem.LineType : LineThickness.NoLine;

            if (this.VisibleCoveringLayer)
            {
                buildingMaterial.CoveringLayerProperties.Thickness = (double)this.m_numericCoveringLayerThickness.Value;
                buildingMaterial.CoveringLayerProperties.LineColor = this.m_colorCoveringLayerLine.Color;
                buildingMaterial.CoveringLayerProperties.Enabled = this.m_groupBoxCoveringLayer.Checked;
            }

            // If nothing is selected in the style combobox, the line style from the copied
            // material is kept.
            if (this.m_comboBoxCoveringLayerLineStyle.SelectedItem != null)
            {
                OutputLineStyle ols = (OutputLineStyle)((ImageDropDownItem)this.m_comboBoxCoveringLayerLineStyle.SelectedItem).Tag;
                buildingMaterial.CoveringLayerProperties.LineStyle = ols;
            }

            return buildingMaterial;
        }

        /// <summary>
        /// The get surface material string.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        internal string GetSurfaceMaterialString()
        {
            return MaterialsHelper.GetDefaultSurfaceMaterialString(this.surfaceMaterial);
        }

        /// <summary>
        /// The update image in pixture box.
        /// </summary>
        /// <param name="buildingMaterial">
        /// The building material.
        /// </param>
        private void UpdateHatchImage(ConstructionBuildingMaterial buildingMaterial)
        {
            if (buildingMaterial.Hatch == Hatches.NoHatch)
            {
                this.m_pictureBoxMaterial.Image = null;
            }
            else
            {
                Image image = BuildingMaterialDrawingHelper.Instance.GetBuildingMaterialPreviewImage(buildingMaterial, new Size());
                image = ImageUtil.FitImageToScale(image, this.m_pictureBoxMaterial.Size);
                this.m_pictureBoxMaterial.Image = image;
            }

            this.UpdateButtonChangeColorStatus();
        }

        /// <summary>
        /// The update button change color status.
        /// </summary>
        private void UpdateButtonChangeColorStatus()
        {
            // A Solid hatch has no hatch lines or background, so their colour controls are
            // disabled.
            bool enable = this.buildingMaterial.Hatch != Hatches.Solid;

            this.m_colorBackColor.Enabled = enable;
            this.m_labelBackColor.Enabled = enable;
            this.m_colorLineColor.Enabled = enable;
            this.m_labelLineColor.Enabled = enable;
            this.m_buttonBackColor.Enabled = enable;
            this.m_buttonChangeLineColor.Enabled = enable;
        }

        /// <summary>
        /// The update contour.
        /// </summary>
        private void UpdateContour()
        {
            // The flag stops OnComboBoxMaterialSelectedIndexChange from replacing buildingMaterial
            // with a list item while the selection is set here.
            this.changeBuildingMaterialFromCode = true;

            // The NoHatch material is shown with nothing selected and empty text.
            this.m_comboboxMaterial.SelectedItem = this.buildingMaterial.Hatch == Hatches.NoHatch ? null : this.buildingMaterial;
            this.m_comboboxMaterial.Text = this.buildingMaterial.Hatch == Hatches.NoHatch ? string.Empty : this.buildingMaterial.ToString();

            this.changeBuildingMaterialFromCode = false;
        }

        /// <summary>
        /// The fill combobox line type.
        /// </summary>
        private void InitCombobox()
        {
            this.changeBuildingMaterialFromCode = true;

            if (this.buildingMaterial.ContourLineType == LineThickness.NoLine)
            {
                this.m_comboboxLines.SelectedItem = null;
                this.m_comboboxLines.Text = string.Empty;
            }
            else
            {
                foreach (object item in this.m_comboboxLines.Items)
                {
                    var comboboxItem = (LineTypeComboboxItem)item;
                    if (comboboxItem.LineType == this.buildingMaterial.ContourLineType)
                    {
                        this.m_comboboxLines.SelectedItem = comboboxItem;
                        this.m_comboboxLines.Text = comboboxItem.ToString();
                        break;
                    }
                }
            }

            // The flag is cleared before the line image is set, because setting that image does
            // not touch the combobox.
            this.changeBuildingMaterialFromCode = false;

            this.SetLineThicknessImage(this.buildingMaterial.ContourLineType);
        }

        /// <summary>
        /// The set line thickness image.
        /// </summary>
        /// <param name="lineThickness">
        /// The line thickness.
        /// </param>
        private void SetLineThicknessImage(LineThickness lineThickness)
        {
            switch (lineThickness)
            {
                case LineThickness.NoLine:
                    this.m_pictureBoxLine.Image = null;
                    break;
                case LineThickness.Thin:
                    this.m_pictureBoxLine.Image = Get.SkinManager.GetImageById("ConstructionMaterial\\LineThin.png");
                    break;
                case LineThickness.Normal:
                    this.m_pictureBoxLine.Image = Get.SkinManager.GetImageById("ConstructionMaterial\\LineNormal.png");
                    break;
                case LineThickness.Thick:
                    this.m_pictureBoxLine.Image = Get.SkinManager.GetImageById("ConstructionMaterial\\LineThick.png");
                    break;
            }
        }

        /// <summary>
        /// The first init combobox.
        /// </summary>
        private void OnInitComboboxHatches()
        {
            // Clearing and refilling the items raises SelectedIndexChanged, which the flag
            // suppresses.
            this.changeBuildingMaterialFromCode = true;

            this.OnInitComboBoxBuildingMaterials();
            this.OnIniComboBoxLines();

            this.changeBuildingMaterialFromCode = false;
        }

        /// <summary>
        /// The init combobox 1.
        /// </summary>
        private void OnInitComboBoxBuildingMaterials()
        {
            this.m_comboboxMaterial.Items.Clear();
            foreach (ConstructionBuildingMaterial material in BuildingMaterialDrawingHelper.Instance.BuildingMaterials)
            {
                this.m_comboboxMaterial.Items.Add(material);
            }
        }

        /// <summary>
        /// The init combobox 2.
        /// </summary>
        private void OnIniComboBoxLines()
        {
            this.m_comboboxLines.Items.Clear();
            // The order and values of these items must match the LineThickness values that
            // InitCombobox searches for.
            this.m_comboboxLines.Items.Add(new LineTypeComboboxItem("1", LineThickness.Thin));
            this.m_comboboxLines.Items.Add(new LineTypeComboboxItem("2", LineThickness.Normal));
            this.m_comboboxLines.Items.Add(new LineTypeComboboxItem("3", LineThickness.Thick));
        }

        /// <summary>
        /// The clear control.
        /// </summary>
        public void ClearControl()
        {
            // After this the control holds no material, so SetMaterials must be called again
            // before any update or GetBuildingMaterial.
            this.buildingMaterial = null;
            this.m_comboboxMaterial.Items.Clear();
            this.m_comboboxLines.Items.Clear();
            this.m_pictureBoxLineColor.Image = null;
            this.m_pictureBoxBackColor.Image = null;
            this.m_pictureBoxSolidColor.Image = null;
        }

        /// <summary>
        /// The button change line color click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ButtonChangeLineColorClick(object sender, EventArgs e)
        {
            this.m_colorLineColor.PerformClick();
        }

        /// <summary>
        /// The button back color click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ButtonBackColorClick(object sender, EventArgs e)
        {
            this.m_colorBackColor.PerformClick();
        }

        /// <summary>
        /// The button fill color click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ButtonFillColorClick(object sender, EventArgs e)
        {
            this.m_colorSolidColor.PerformClick();
        }

        /// <summary>
        /// The combobox materials selected index change.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnComboBoxMaterialSelectedIndexChange(object sender, EventArgs e)
        {
            if (this.changeBuildingMaterialFromCode)
            {
                return;
            }

            // The list item is used as it is, so colour and line edits made afterwards go to that
            // list instance through buildingMaterial.
            this.buildingMaterial = this.m_comboboxMaterial.SelectedItem as ConstructionBuildingMaterial;
            this.UpdateHatchImage(this.buildingMaterial);
            this.UpdateHatchOutputPreview();
        }

        /// <summary>
        /// The comboboxes lines selected index change.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnComboBoxLinesSelectedIndexChange(object sender, EventArgs e)
        {
            if (this.changeBuildingMaterialFromCode)
            {
                return;
            }

            var lineTypeComboboxItem = this.m_comboboxLines.SelectedItem as LineTypeComboboxItem;
            // A null selection is ignored, so choosing nothing never changes the contour line.
            if (lineTypeComboboxItem == null)
            {
                return;
            }

            this.buildingMaterial.ContourLineType = lineTypeComboboxItem.LineType;
            this.SetLineThicknessImage(lineTypeComboboxItem.LineType);

            this.UpdateColorControlValue();
            this.UpdateHatchOutputPreview();
        }

        /// <summary>
        /// The m_color solid color_ color changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnColorSolidColorChanged(object sender, EventArgs e)
        {
            if (this.intelligent)
            {
                return;
            }

            Color solidColor = this.m_colorSolidColor.Color;
            // A colour picked while transparency is blank starts fully opaque, at 0 percent. The
            // flag keeps SetValue from re-entering the transparency handler.
            if (this.m_numericTransparency.Empty)
            {
                this.intelligent = true;
                this.m_numericTransparency.SetValue(this.ConvertColorAlphaToPercents(255));
                this.intelligent = false;
            }

            // Transparency is read again after any fill above, so the new RGB uses the alpha that
            // is now shown.
            this.solidColor = Color.FromArgb(this.ConvertTransparentPercentsToColorAlpha(), solidColor.R, solidColor.G, solidColor.B);
            this.UpdateColorControlValue();
        }

        /// <summary>
        /// The colors changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnColorsChanged(object sender, EventArgs e)
        {
            this.UpdateHatchOutputPreview();
        }

        /// <summary>
        /// The back color changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnBackColorChanged(object sender, EventArgs e)
        {
            this.UpdateHatchOutputPreview();
        }

        /// <summary>
        /// A click on the building material's preview picks another building material; the
        /// surface material stays.
        /// </summary>
        private void OnPictureBoxMaterialMouseDown(object sender, MouseEventArgs e)
        {
            ChooseBuildingMaterialDialog dialog = SystemDialogController.Instance.ChooseBuildingMaterialDialog;
            dialog.SetMaterial(this.buildingMaterial);
            if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SelectedMaterial != null)
            {
                this.SetMaterials(dialog.SelectedMaterial, this.surfaceMaterial);
            }
        }

        /// <summary>
        /// The advanced button surface material click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnAdvancedButtonSurfaceMaterialClick(object sender, MouseEventArgs e)
        {
            if (this.surfaceMaterial != null)
            {
                MaterialLibraryBrowser.SetSelectedMaterial(this.surfaceMaterial);
            }

            if (MaterialLibraryBrowser.ShowDialog() == DialogResult.OK)
            {
                this.surfaceMaterial = MaterialsHelper.CreateRegionMaterial(MaterialLibraryBrowser.GetResultMaterialObject());
                this.UpdateSurfaceMaterialInfo();
            }
        }

        /// <summary>
        /// The solid color transparency value changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnSolidColorTransparencyValueChanged(object sender, EventArgs e)
        {
            if (this.intelligent)
            {
                return;
            }

            int transparency = this.ConvertTransparentPercentsToColorAlpha();
            // Only the alpha changes. RGB is taken from solidColor, which is all zero while no
            // colour has been picked.
            this.solidColor = Color.FromArgb(transparency, this.solidColor.R, this.solidColor.G, this.solidColor.B);
            this.UpdateColorControlValue();
        }

        /// <summary>
        /// The convert transparent percents to color alpha.
        /// </summary>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int ConvertTransparentPercentsToColorAlpha()
        {
            decimal percents = this.m_numericTransparency.Value;

            // 0 percent maps directly to fully opaque.
            if (percents == decimal.Zero)
            {
                return 255;
            }

            // The box holds transparency, so alpha is the inverse. For example, 40 percent gives
            // 255 - 102 = 153, and 100 percent gives 0.
            decimal colorAlpha = new decimal(255) - (new decimal(255) * percents / new decimal(100));

            if (colorAlpha > new decimal(255))
            {
                colorAlpha = new decimal(255);
            }

            // Convert.ToInt32 rounds to even, so 50 percent, which is 127.5, gives 128.
            return Convert.ToInt32(colorAlpha);
        }

        /// <summary>
        /// The convert color alpha to percents.
        /// </summary>
        /// <param name="colorAlpha">
        /// The color alpha.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int ConvertColorAlphaToPercents(byte colorAlpha)
        {
            // This is the inverse of ConvertTransparentPercentsToColorAlpha. For example, alpha
            // 153 gives 40, and 128 gives 49.8, which rounds to 50.
            double percents = (1 - colorAlpha / 255.0) * 100;
            if (percents < 0)
            {
                return 0;
            }

            if (percents > 100)
            {
                return 100;
            }

            return Convert.ToInt32(percents);
        }

        /// <summary>
        /// The button covering layer line color 1 click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnButtonCoveringLayerLineColorClick(object sender, EventArgs e)
        {
            this.m_colorCoveringLayerLine.PerformClick();
        }

        /// <summary>
        /// The on visible changed.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The covering layer visibility is applied again each time the control is shown, so a
            // value set while hidden takes effect.
            if (this.Visible)
            {
                this.m_groupBoxCoveringLayer.Visible = this.VisibleCoveringLayer;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show surface material.
        /// </summary>
        public bool ShowSurfaceMaterial { get; set; } = true;

        #endregion
        #region IDisposable

        /// <summary>
        /// The dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Get.EditionManager.EditionLoadedEvent -= this.OnEditionLoaded;
                Get.SkinManager.SkinThemeChanged -= this.OnSkinThemeChanged;
            }

            if (disposing && (this.m_components != null))
            {
                this.m_components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #endregion
    }
}
