/*
 * Lets the user pick a hatch pattern from a large-icon list, adjust its angle and line step, and
 * see a live preview of the result. The list and its image list are built from DataSource in one
 * order, so list item positions, image indexes and DataSource indexes always match. Selecting an
 * item loads that hatch's default properties into the numeric controls and then redraws the
 * preview from those controls. SetHatch and UpdateData raise m_disableEvents while they change the
 * selection, so the change handlers do not overwrite the values being set. On OK, the selected
 * item and the two numeric values become the result, read through SelectedHatch and
 * GetHatchProperties.
 */
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using View = System.Windows.Forms.View;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Graphics.HatchStructure;
using Color = System.Drawing.Color;
using Pen = System.Drawing.Pen;
using Rectangle = System.Drawing.Rectangle;
using PointF = System.Drawing.PointF;
using Size = System.Drawing.Size;
using SizeF = System.Drawing.SizeF;
using System.Collections.Generic;
using System.Drawing;
using System;

namespace Priteza.Framework.Forms
{
    public class SelectHatchDialog : StandardDialog
    {
        /// <summary>
        /// While true, the selection and value-change handlers return at once, so changes made by
        /// code neither reset properties to defaults nor redraw the preview.
        /// </summary>
        private bool m_disableEvents;
        public Hatches SelectedHatch { get; private set; } = Hatches.None;
        private List<Hatches> m_dataSource;
        /// <summary>
        /// Shared blank bitmap returned by GetPreview for None, NotDefined and any hatch with no
        /// image of its own.
        /// </summary>
        private static Bitmap m_imageNone = new Bitmap(100, 100);

        private System.ComponentModel.IContainer components;
        private ListViewEx m_imageListViewHatches;
        private SeparatedGroupBox m_groupBoxProperties;
        private AdvancedLabel m_labelAngle;
        private AdvancedLabel m_labelDistance;
        private NumericUpDownEx m_numericAngle;
        private NumericUpDownEx m_numericDistance;
        private System.Windows.Forms.Label m_labelHatchStylePreview;
        internal AdvancedPictureBox m_pictureBoxHatchPreview;

        public SelectHatchDialog()
        {
            InitializeComponent();
            m_pictureBoxHatchPreview.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Starts from the selected hatch's defaults and replaces only Angle and LineStep with the
        /// values currently in the numeric controls, so the color and any other fields stay at
        /// their defaults.
        /// </summary>
        public HatchProperties GetHatchProperties()
        {
            var properties = HatchProperties.GetDefaultProperties(SelectedHatch);
            properties.Angle = (double)(decimal)m_numericAngle.Value;
            properties.LineStep = (double)(decimal)m_numericDistance.Value;
            return properties;
        }

        /// <summary>
        /// Events are suppressed for the whole method, so clearing and reselecting items does not
        /// run OnHatchesSelectionChanged, which would replace the given properties with defaults.
        /// The preview is not redrawn here.
        /// </summary>
        public void SetHatch(Hatches hatch, HatchProperties properties)
        {
            m_disableEvents = true;
            SelectedHatch = hatch;
            m_imageListViewHatches.SelectedItems.Clear();
            ShowProperties(properties);

            // If the list has not been filled yet, only SelectedHatch and the numeric values are
            // stored; UpdateData later selects the item whose Tag equals SelectedHatch.
            if (m_imageListViewHatches.Items.Count == 0)
            {
                m_disableEvents = false;
                return;
            }
            // DataSource indexes match list item positions because UpdateData adds items in
            // DataSource order; a hatch not in the list leaves nothing selected.
            int index = DataSource.IndexOf(hatch);
            if (index >= 0)
            {
                m_imageListViewHatches.Items[index].Selected = true;
            }
            m_disableEvents = false;
        }

        protected override void InitForm()
        {
            base.InitForm();
            UpdateData();
        }

        /// <summary>
        /// Rebuilds all items and their icons. Events are off while items are added, so
        /// preselecting the item for SelectedHatch does not reset the numeric values. The preview
        /// is then drawn once from the values already in the controls.
        /// </summary>
        private void UpdateData()
        {
            m_imageListViewHatches.Items.Clear();
            var il = new ImageList();
            int largeIconSize = GetLargeIconSize();
            il.ImageSize = new Size(largeIconSize, largeIconSize);
            m_imageListViewHatches.View = View.LargeIcon;
            m_imageListViewHatches.LargeImageList = il;
            var dataSource = DataSource;
            m_disableEvents = true;
            for (int ind = 0; ind < dataSource.Count; ind++)
            {
                var hatch = dataSource[ind];
                il.Images.Add(GetPreview(hatch, new Size(largeIconSize, largeIconSize)));
                var lvi = new ListViewItem();
                lvi.Text = hatch == Hatches.None ? FrameworkStrings.NONE : string.Empty;
                lvi.ImageIndex = ind;
                lvi.Tag = hatch;
                if (hatch == SelectedHatch)
                {
                    lvi.Selected = true;
                }
                m_imageListViewHatches.Items.Add(lvi);
            }
            m_disableEvents = false;
            UpdatePreview();
            m_imageListViewHatches.Select();
        }

        /// <summary>
        /// Built once on first access and cached, so the order stays fixed for the life of the
        /// dialog; SetHatch and UpdateData both depend on that order.
        /// </summary>
        private List<Hatches> DataSource
        {
            get
            {
                if (m_dataSource != null)
                {
                    return m_dataSource;
                }
                m_dataSource = new List<Hatches>();
                m_dataSource.Add(Hatches.None);
                m_dataSource.Add(Hatches.Brick);
                m_dataSource.Add(Hatches.Concrete);
                m_dataSource.Add(Hatches.ReinforcedConcrete);
                m_dataSource.Add(Hatches.Gypsum);
                m_dataSource.Add(Hatches.GroundConcrete);
                m_dataSource.Add(Hatches.Euro);
                m_dataSource.Add(Hatches.Wood);
                return m_dataSource;
            }
        }

        /// <summary>
        /// An empty size returns the skin image unscaled; any other size returns a resized copy.
        /// Hatches with no case get the blank image without resizing.
        /// </summary>
        public static Image GetPreview(Hatches hatch, Size size)
        {
            Image img;
            switch (hatch)
            {
                case Hatches.Brick:
                    img = Get.SkinManager.GetImageById(@"ConstructionMaterial\Brick.png");
                    break;
                case Hatches.Concrete:
                    img = Get.SkinManager.GetImageById(@"ConstructionMaterial\Beton.png");
                    break;
                case Hatches.ReinforcedConcrete:
                    img = Get.SkinManager.GetImageById(@"ConstructionMaterial\BetonReinforced.png");
                    break;
                case Hatches.Gypsum:
                    img = Get.SkinManager.GetImageById(@"ConstructionMaterial\Gypsum.png");
                    break;
                case Hatches.Euro:
                    img = Get.SkinManager.GetImageById(@"ConstructionMaterial\Sandstone.png");
                    break;
                case Hatches.GroundConcrete:
                    img = Get.SkinManager.GetImageById(@"ConstructionMaterial\ConcreteCellular.png");
                    break;
                case Hatches.Wood:
                    img = Get.SkinManager.GetImageById(@"ConstructionMaterial\WoodSkeleton.png");
                    break;
                case Hatches.NotDefined:
                case Hatches.None:
                    img = m_imageNone;
                    break;
                default:
                    return m_imageNone;
            }
            return size.IsEmpty ? img : ImageUtil.ResizeImage(img, size, true);
        }

        /// <summary>
        /// Only a single selected item counts. The hatch is set before PerformClick, so FormResult
        /// sees the same item.
        /// </summary>
        private void imageListViewHatches_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (m_imageListViewHatches.SelectedItems.Count == 1)
            {
                var item = m_imageListViewHatches.SelectedItems[0];
                SelectedHatch = (Hatches)item.Tag;
                OkButton.PerformClick();
            }
        }

        /// <summary>
        /// If nothing is selected when the dialog closes, SelectedHatch keeps its last value.
        /// </summary>
        protected override void FormResult()
        {
            base.FormResult();
            if (m_imageListViewHatches.SelectedItems.Count > 0)
            {
                SelectedHatch = (Hatches)m_imageListViewHatches.SelectedItems[0].Tag;
            }
        }

        /// <summary>
        /// At exactly 96 DPI icons are 80 pixels; at any other DPI the size is whatever
        /// CompensateDpi returns for 60.
        /// </summary>
        private int GetLargeIconSize()
        {
            using (var graphics = CreateGraphics())
            {
                if ((int)graphics.DpiX == 96)
                {
                    return 80;
                }
                return 60.CompensateDpi();
            }
        }

        private void OnHatchesSelectionChanged(object sender, EventArgs e)
        {
            if (m_disableEvents)
            {
                return;
            }

            if (m_imageListViewHatches.SelectedItems.Count > 0)
            {
                SelectedHatch = (Hatches)m_imageListViewHatches.SelectedItems[0].Tag;
            }
            // Each new selection discards the user's angle and distance and loads the defaults for
            // that hatch.
            var defaultProperties = HatchProperties.GetDefaultProperties(SelectedHatch);

            // ShowProperties must run before UpdatePreview, because the preview reads its values
            // from the numeric controls through GetHatchProperties.
            ShowProperties(defaultProperties);
            UpdatePreview();
        }

        private void ShowProperties(HatchProperties properties)
        {
            // None and NotDefined have no angle or step, so both controls are set to DoubleEx.NaN
            // and the properties passed in are ignored.
            if (SelectedHatch == Hatches.None || SelectedHatch == Hatches.NotDefined)
            {
                m_numericAngle.SetValue(DoubleEx.NaN);
                m_numericDistance.SetValue(DoubleEx.NaN);
                return;
            }
            m_numericAngle.SetValue(properties.Angle);
            m_numericDistance.SetValue(properties.LineStep);
        }

        /// <summary>
        /// Draws the hatch into a new bitmap the size of the picture box, using the current control
        /// values, then adds a black frame around it.
        /// </summary>
        private void UpdatePreview()
        {
            if (SelectedHatch == Hatches.None || SelectedHatch == Hatches.NotDefined)
            {
                m_pictureBoxHatchPreview.Image = null;
                return;
            }
            var w = m_pictureBoxHatchPreview.Size.Width;
            var h = m_pictureBoxHatchPreview.Size.Height;
            var bmp = new Bitmap(w, h);
            var rect = new Rectangle2D(0, 0, w, h);

            using (var gr = new Graphic2D())
            using (var graphics = System.Drawing.Graphics.FromImage(bmp))
            {
                gr.Graphics = graphics;
                gr.FillRectangle2D(System.Drawing.Brushes.White, 0, 0, w, h);//to skip hatch transperency problem

                var matrix = new AffineTransform(gr.GetMatrix());

                var hp = new HatchParameters();
                var properties = GetHatchProperties();
                hp.LineColor = properties.HatchColor;
                hp.Angle = properties.Angle;
                hp.LineStep = properties.LineStep;
                // The hatch is clipped to a path built from the full bitmap rectangle, transformed
                // by the current graphics matrix.
                var hatch = PritezaGraphic2D.GetHatch(SelectedHatch, hp, gr, matrix, rect.Shape2GraphicsPath(matrix), 6f);
                hatch.UseGlobalCenter = false;
                hatch.DrawHatchedShape();
                using (var pen = new Pen(System.Drawing.Color.Black, 2))
                {
                    // Insetting by half the 2-pixel pen width keeps the whole stroke inside the
                    // bitmap: for a 60×60 box the rectangle runs from (1,1) with size 58×58, and
                    // the stroke covers pixels 0 to 60.
                    graphics.DrawRectangle(pen, pen.Width / 2, pen.Width / 2, w - pen.Width, h - pen.Width);
                }
                m_pictureBoxHatchPreview.Image = bmp;
            }
        }

        /// <summary>
        /// Handles changes to the distance control and redraws the preview unless events are
        /// suppressed.
        /// </summary>
        private void hatchSettings_ValueChanged(object sender, EventArgs e)
        {
            if (m_disableEvents)
            {
                return;
            }
            UpdatePreview();
        }

        /// <summary>
        /// Handles changes to the angle control, in the same way as the distance handler.
        /// </summary>
        private void hatchSettings_ValueChanged0(object sender, EventArgs e)
        {
            if (m_disableEvents)
            {
                return;
            }
            UpdatePreview();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_imageListViewHatches = new ListViewEx();
            this.m_groupBoxProperties = new SeparatedGroupBox(this.components);
            this.m_labelHatchStylePreview = new System.Windows.Forms.Label();
            this.m_pictureBoxHatchPreview = new AdvancedPictureBox();
            this.m_numericDistance = new NumericUpDownEx();
            this.m_labelDistance = new AdvancedLabel();
            this.m_numericAngle = new NumericUpDownEx();
            this.m_labelAngle = new AdvancedLabel();
            this.m_groupBoxProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxHatchPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // m_imageListViewHatches
            // 
            this.m_imageListViewHatches.AllowTextWrapping = false;
            this.m_imageListViewHatches.BorderStyle = BorderStyle.None;
            this.m_imageListViewHatches.BottomTextMargin = 1;
            this.m_imageListViewHatches.Dock = DockStyle.Fill;
            this.m_imageListViewHatches.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_imageListViewHatches.ForeColor = Color.FromArgb(0, 0, 0);
            this.m_imageListViewHatches.GradientLightenPercentage = 50;
            this.m_imageListViewHatches.HideSelection = false;
            this.m_imageListViewHatches.HideSelectionAdvanced = true;
            this.m_imageListViewHatches.HoverColor = Color.FromArgb(190, 190, 190);
            this.m_imageListViewHatches.Location = new System.Drawing.Point(0, 0);
            this.m_imageListViewHatches.MultiSelect = false;
            this.m_imageListViewHatches.NAImg = null;
            this.m_imageListViewHatches.Name = "m_imageListViewHatches";
            this.m_imageListViewHatches.SelectedItemBackColor = Color.FromArgb(235, 93, 11);
            this.m_imageListViewHatches.SelectedItemTextColor = Color.FromArgb(0, 0, 0);
            this.m_imageListViewHatches.ShadowHeight = 4;
            this.m_imageListViewHatches.ShadowStartColor = Color.FromArgb(100, 100, 100);
            this.m_imageListViewHatches.ShadowWidth = 4;
            this.m_imageListViewHatches.Size = new Size(500, 410);
            this.m_imageListViewHatches.TabIndex = 0;
            this.m_imageListViewHatches.TopImageMargin = 3;
            this.m_imageListViewHatches.UseCompatibleStateImageBehavior = false;
            this.m_imageListViewHatches.SelectedIndexChanged += new EventHandler(this.OnHatchesSelectionChanged);
            this.m_imageListViewHatches.MouseDoubleClick += new MouseEventHandler(this.imageListViewHatches_MouseDoubleClick);
            // 
            // m_groupBoxProperties
            // 
            this.m_groupBoxProperties.BackColor = Color.FromArgb(250, 250, 250);
            this.m_groupBoxProperties.BoldHeader = true;
            this.m_groupBoxProperties.BottomBorderImage = null;
            this.m_groupBoxProperties.BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxProperties.Checked = false;
            this.m_groupBoxProperties.Controls.Add(this.m_labelHatchStylePreview);
            this.m_groupBoxProperties.Controls.Add(this.m_pictureBoxHatchPreview);
            this.m_groupBoxProperties.Controls.Add(this.m_numericDistance);
            this.m_groupBoxProperties.Controls.Add(this.m_labelDistance);
            this.m_groupBoxProperties.Controls.Add(this.m_numericAngle);
            this.m_groupBoxProperties.Controls.Add(this.m_labelAngle);
            this.m_groupBoxProperties.Dock = DockStyle.Bottom;
            this.m_groupBoxProperties.DrawLeftLine = true;
            this.m_groupBoxProperties.Location = new System.Drawing.Point(0, 410);
            this.m_groupBoxProperties.Name = "m_groupBoxProperties";
            this.m_groupBoxProperties.Size = new Size(500, 106);
            this.m_groupBoxProperties.TabIndex = 1;
            this.m_groupBoxProperties.TabStop = false;
            this.m_groupBoxProperties.Text = "Properties";
            this.m_groupBoxProperties.TextLocationX = 16;
            this.m_groupBoxProperties.TextLocationY = 10;
            this.m_groupBoxProperties.TopBorderImage = null;
            this.m_groupBoxProperties.TopBorderType = SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxProperties.VisibleCheckbox = false;
            // 
            // m_labelHatchStylePreview
            // 
            this.m_labelHatchStylePreview.Location = new System.Drawing.Point(140, 20);
            this.m_labelHatchStylePreview.Name = "m_labelHatchStylePreview";
            this.m_labelHatchStylePreview.Size = new Size(119, 14);
            this.m_labelHatchStylePreview.TabIndex = 0;
            this.m_labelHatchStylePreview.Text = "Preview";
            this.m_labelHatchStylePreview.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxHatchPreview
            // 
            this.m_pictureBoxHatchPreview.Cursor = Cursors.Hand;
            this.m_pictureBoxHatchPreview.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_pictureBoxHatchPreview.IsMouseEnter = false;
            this.m_pictureBoxHatchPreview.Location = new System.Drawing.Point(143, 36);
            this.m_pictureBoxHatchPreview.Name = "m_pictureBoxHatchPreview";
            this.m_pictureBoxHatchPreview.ShowDialogIndicator = false;
            this.m_pictureBoxHatchPreview.ShowSettingsIndicator = false;
            this.m_pictureBoxHatchPreview.Size = new Size(60, 60);
            this.m_pictureBoxHatchPreview.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxHatchPreview.Style = AdvancedPictureBoxStyle.Flat;
            this.m_pictureBoxHatchPreview.TabIndex = 37;
            this.m_pictureBoxHatchPreview.TabStop = false;
            // 
            // m_numericDistance
            // 
            this.m_numericDistance.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericDistance.DecimalPlaces = 1;
            this.m_numericDistance.Empty = false;
            this.m_numericDistance.Increment = 0.5m;
            this.m_numericDistance.IncrementImperial = 1m;
            this.m_numericDistance.IsIncrementOnMouseWheel = true;
            this.m_numericDistance.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m };
            this.m_numericDistance.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"" };
            this.m_numericDistance.Location = new System.Drawing.Point(308, 36);
            this.m_numericDistance.Maximum = 20m;
            this.m_numericDistance.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericDistance.Minimum = 0.5m;
            this.m_numericDistance.MinimumSize = new Size(0, 20);
            this.m_numericDistance.Name = "m_numericDistance";
            this.m_numericDistance.QuickMode = false;
            this.m_numericDistance.ReadOnly = false;
            this.m_numericDistance.Size = new Size(118, 20);
            this.m_numericDistance.SizeButtons = new Size(20, 20);
            this.m_numericDistance.TabIndex = 2;
            this.m_numericDistance.TextAlign = HorizontalAlignment.Left;
            this.m_numericDistance.UnitID = Unit.UnitID.mm;
            this.m_numericDistance.UseUnitsFromSettings = true;
            this.m_numericDistance.Value = 1.5m;
            this.m_numericDistance.ValueHidden = false;
            this.m_numericDistance.VisibleButtons = true;
            this.m_numericDistance.VisibleIncrementButton = true;
            this.m_numericDistance.VisibleUnit = true;
            this.m_numericDistance.ValueChanged += new EventHandler(this.hatchSettings_ValueChanged);
            // 
            // m_labelDistance
            // 
            this.m_labelDistance.Location = new System.Drawing.Point(214, 38);
            this.m_labelDistance.Name = "m_labelDistance";
            this.m_labelDistance.Size = new Size(92, 19);
            this.m_labelDistance.TabIndex = 1;
            this.m_labelDistance.Text = "Distance";
            this.m_labelDistance.TextAlign = ContentAlignment.TopRight;
            // 
            // m_numericAngle
            // 
            this.m_numericAngle.BackColor = Color.White;
            this.m_numericAngle.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericAngle.DecimalPlaces = 1;
            this.m_numericAngle.Empty = false;
            this.m_numericAngle.Increment = 10m;
            this.m_numericAngle.IncrementImperial = 1m;
            this.m_numericAngle.IsIncrementOnMouseWheel = true;
            this.m_numericAngle.ListIncrement = new decimal[] { 1m, 5m, 10m, 30m, 45m, 90m };
            this.m_numericAngle.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericAngle.Location = new System.Drawing.Point(308, 76);
            this.m_numericAngle.Maximum = 360m;
            this.m_numericAngle.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericAngle.Minimum = -360m;
            this.m_numericAngle.MinimumSize = new Size(0, 20);
            this.m_numericAngle.Name = "m_numericAngle";
            this.m_numericAngle.QuickMode = false;
            this.m_numericAngle.ReadOnly = false;
            this.m_numericAngle.Size = new Size(118, 20);
            this.m_numericAngle.SizeButtons = new Size(20, 20);
            this.m_numericAngle.TabIndex = 4;
            this.m_numericAngle.TextAlign = HorizontalAlignment.Left;
            this.m_numericAngle.UnitID = Unit.UnitID.mm;
            this.m_numericAngle.UseUnitsFromSettings = false;
            this.m_numericAngle.Value = 0m;
            this.m_numericAngle.ValueHidden = false;
            this.m_numericAngle.VisibleButtons = true;
            this.m_numericAngle.VisibleIncrementButton = true;
            this.m_numericAngle.VisibleUnit = false;
            this.m_numericAngle.ValueChanged += new EventHandler(this.hatchSettings_ValueChanged0);
            // 
            // m_labelAngle
            // 
            this.m_labelAngle.Location = new System.Drawing.Point(213, 78);
            this.m_labelAngle.Name = "m_labelAngle";
            this.m_labelAngle.Size = new Size(89, 19);
            this.m_labelAngle.TabIndex = 3;
            this.m_labelAngle.Text = "Angle";
            this.m_labelAngle.TextAlign = ContentAlignment.TopRight;
            // 
            // SelectHatchDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(500, 600);
            this.Controls.Add(this.m_imageListViewHatches);
            this.Controls.Add(this.m_groupBoxProperties);
            this.Name = "SelectHatchDialog";
            this.Text = "Hatching";
            this.Controls.SetChildIndex(this.m_groupBoxProperties, 0);
            this.Controls.SetChildIndex(this.m_imageListViewHatches, 0);
            this.m_groupBoxProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxHatchPreview)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
