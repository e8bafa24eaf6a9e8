using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;

namespace Priteza.MiroTo.ConstructionProperties
{
    public partial class BuildingMaterialPropertiesControl
    {
        /// <summary>
        /// The components container.
        /// </summary>
        private System.ComponentModel.IContainer m_components;

        #region Component Designer generated code

        /// <summary>
        /// Creates and lays out the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_components = new System.ComponentModel.Container();
            this.m_groupBoxOutputOptions = new SeparatedGroupBox(this.m_components);
            this.m_pictureBoxHatchPreview = new PictureBox();
            this.m_labelHatchStyle = new Label();
            this.m_pictureBoxMaterial = new AdvancedPictureBox();
            this.m_pictureBoxBackColor = new PictureBox();
            this.m_colorLineColor = new ColorIndicator();
            this.m_colorBackColor = new ColorIndicator();
            this.m_labelBackColor = new Label();
            this.m_pictureBoxLineColor = new PictureBox();
            this.m_buttonBackColor = new AdvancedButton();
            this.m_labelLineColor = new Label();
            this.m_buttonChangeLineColor = new AdvancedButton();
            this.m_groupBoxSolidColorMode = new SeparatedGroupBox(this.m_components);
            this.m_labelTransparency = new Label();
            this.m_numericTransparency = new NumericUpDownEx();
            this.m_pictureBoxSolidColorPreview = new PictureBox();
            this.m_labelSolidColor = new Label();
            this.m_colorSolidColor = new ColorIndicator();
            this.m_advancedButtonSolidColor = new AdvancedButton();
            this.m_pictureBoxSolidColor = new PictureBox();
            this.m_groupBoxDrawingOptionsSolidColor = new SeparatedGroupBox(this.m_components);
            this.m_comboboxMaterial = new AdvancedComboBox();
            this.m_labelMaterialTemplate = new Label();
            this.m_labelLineThickness = new Label();
            this.m_comboboxLines = new AdvancedComboBox();
            this.m_pictureBoxLine = new PictureBox();
            this.m_groupBoxSurfaceMaterial = new SeparatedGroupBox(this.m_components);
            this.m_labelMtName = new Label();
            this.m_labelMtBrand = new Label();
            this.m_pictureBoxSurfaceMaterialPreview = new AdvancedPictureBox();
            this.m_labelCoveringLayerLineColor = new Label();
            this.m_colorCoveringLayerLine = new ColorIndicator();
            this.m_buttonChangeCoveringLayerColor = new AdvancedButton();
            this.m_labelCoveringLayerLineStyle = new Label();
            this.m_comboBoxCoveringLayerLineStyle = new ImageComboBox();
            this.m_labelCoveringLayerThickness = new Label();
            this.m_numericCoveringLayerThickness = new NumericUpDownEx();
            this.m_groupBoxCoveringLayer = new SeparatedGroupBox(this.m_components);
            this.m_groupBoxOutputOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxHatchPreview).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxMaterial).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxBackColor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxLineColor).BeginInit();
            this.m_groupBoxSolidColorMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxSolidColorPreview).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxSolidColor).BeginInit();
            this.m_groupBoxDrawingOptionsSolidColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxLine).BeginInit();
            this.m_groupBoxSurfaceMaterial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxSurfaceMaterialPreview).BeginInit();
            this.m_groupBoxCoveringLayer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxOutputOptions
            // 
            this.m_groupBoxOutputOptions.BoldHeader = false;
            this.m_groupBoxOutputOptions.BottomBorderImage = null;
            this.m_groupBoxOutputOptions.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxOutputOptions.Controls.Add(this.m_pictureBoxHatchPreview);
            this.m_groupBoxOutputOptions.Controls.Add(this.m_labelHatchStyle);
            this.m_groupBoxOutputOptions.Controls.Add(this.m_pictureBoxMaterial);
            this.m_groupBoxOutputOptions.Controls.Add(this.m_pictureBoxBackColor);
            this.m_groupBoxOutputOptions.Controls.Add(this.m_colorLineColor);
            this.m_groupBoxOutputOptions.Controls.Add(this.m_colorBackColor);
            this.m_groupBoxOutputOptions.Controls.Add(this.m_labelBackColor);
            this.m_groupBoxOutputOptions.Controls.Add(this.m_pictureBoxLineColor);
            this.m_groupBoxOutputOptions.Controls.Add(this.m_buttonBackColor);
            this.m_groupBoxOutputOptions.Controls.Add(this.m_labelLineColor);
            this.m_groupBoxOutputOptions.Controls.Add(this.m_buttonChangeLineColor);
            this.m_groupBoxOutputOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxOutputOptions.DrawLeftLine = false;
            this.m_groupBoxOutputOptions.Location = new Point(0, 271);
            this.m_groupBoxOutputOptions.Name = "m_groupBoxOutputOptions";
            this.m_groupBoxOutputOptions.Size = new Size(550, 115);
            this.m_groupBoxOutputOptions.TabIndex = 3;
            this.m_groupBoxOutputOptions.TabStop = false;
            this.m_groupBoxOutputOptions.Text = "Hatch drawing mode (Output)";
            this.m_groupBoxOutputOptions.TextLocationX = 16;
            this.m_groupBoxOutputOptions.TopBorderImage = null;
            this.m_groupBoxOutputOptions.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_pictureBoxHatchPreview
            // 
            this.m_pictureBoxHatchPreview.Location = new Point(84, 39);
            this.m_pictureBoxHatchPreview.Name = "m_pictureBoxHatchPreview";
            this.m_pictureBoxHatchPreview.Size = new Size(119, 30);
            this.m_pictureBoxHatchPreview.TabIndex = 40;
            this.m_pictureBoxHatchPreview.TabStop = false;
            // 
            // m_labelHatchStyle
            // 
            this.m_labelHatchStyle.Location = new Point(253, 22);
            this.m_labelHatchStyle.Name = "m_labelHatchStyle";
            this.m_labelHatchStyle.Size = new Size(119, 13);
            this.m_labelHatchStyle.TabIndex = 0;
            this.m_labelHatchStyle.Text = "Hatch style";
            this.m_labelHatchStyle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxMaterial
            // 
            this.m_pictureBoxMaterial.Cursor = Cursors.Hand;
            this.m_pictureBoxMaterial.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_pictureBoxMaterial.Location = new Point(256, 39);
            this.m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
            this.m_pictureBoxMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxMaterial.Size = new Size(63, 63);
            this.m_pictureBoxMaterial.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxMaterial.Style = AdvancedPictureBoxStyle.Bordered;
            this.m_pictureBoxMaterial.TabIndex = 35;
            this.m_pictureBoxMaterial.TabStop = false;
            this.m_pictureBoxMaterial.MouseDown += new MouseEventHandler(this.OnPictureBoxMaterialMouseDown);
            // 
            // m_pictureBoxBackColor
            // 
            this.m_pictureBoxBackColor.BackColor = Color.Transparent;
            this.m_pictureBoxBackColor.Location = new Point(367, 84);
            this.m_pictureBoxBackColor.Name = "m_pictureBoxBackColor";
            this.m_pictureBoxBackColor.Size = new Size(16, 16);
            this.m_pictureBoxBackColor.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxBackColor.TabIndex = 39;
            this.m_pictureBoxBackColor.TabStop = false;
            // 
            // m_colorLineColor
            // 
            this.m_colorLineColor.Color = Color.Black;
            this.m_colorLineColor.Cursor = Cursors.Hand;
            this.m_colorLineColor.Location = new Point(394, 39);
            this.m_colorLineColor.Name = "m_colorLineColor";
            this.m_colorLineColor.Size = new Size(38, 21);
            this.m_colorLineColor.TabIndex = 2;
            this.m_colorLineColor.ColorChanged += new System.EventHandler(this.OnColorsChanged);
            // 
            // m_colorBackColor
            // 
            this.m_colorBackColor.Color = Color.Black;
            this.m_colorBackColor.Cursor = Cursors.Hand;
            this.m_colorBackColor.Location = new Point(394, 82);
            this.m_colorBackColor.Name = "m_colorBackColor";
            this.m_colorBackColor.Size = new Size(38, 21);
            this.m_colorBackColor.TabIndex = 5;
            this.m_colorBackColor.ColorChanged += new System.EventHandler(this.OnBackColorChanged);
            // 
            // m_labelBackColor
            // 
            this.m_labelBackColor.Location = new Point(391, 65);
            this.m_labelBackColor.Name = "m_labelBackColor";
            this.m_labelBackColor.Size = new Size(142, 13);
            this.m_labelBackColor.TabIndex = 4;
            this.m_labelBackColor.Text = "Background color";
            this.m_labelBackColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxLineColor
            // 
            this.m_pictureBoxLineColor.BackColor = Color.Transparent;
            this.m_pictureBoxLineColor.Location = new Point(367, 41);
            this.m_pictureBoxLineColor.Name = "m_pictureBoxLineColor";
            this.m_pictureBoxLineColor.Size = new Size(16, 16);
            this.m_pictureBoxLineColor.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxLineColor.TabIndex = 37;
            this.m_pictureBoxLineColor.TabStop = false;
            // 
            // m_buttonBackColor
            // 
            this.m_buttonBackColor.AdvancedMode = false;
            this.m_buttonBackColor.AutoCheck = false;
            this.m_buttonBackColor.BackColor = Color.FromArgb(233, 229, 224);
            this.m_buttonBackColor.BackColorGradient = Color.White;
            this.m_buttonBackColor.BorderStyleLeft = BorderStyles.None;
            this.m_buttonBackColor.BorderStyleRight = BorderStyles.None;
            this.m_buttonBackColor.BottomColorGradient = Color.Empty;
            this.m_buttonBackColor.Checked = false;
            this.m_buttonBackColor.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonBackColor.Description = "Change background color";
            this.m_buttonBackColor.DisabledIcon = null;
            this.m_buttonBackColor.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonBackColor.Icon = null;
            this.m_buttonBackColor.IconMouseDown = null;
            this.m_buttonBackColor.IconMouseOver = null;
            this.m_buttonBackColor.IgnoreSkin = false;
            this.m_buttonBackColor.ImageAlign = ContentAlignment.MiddleRight;
            this.m_buttonBackColor.Location = new Point(429, 82);
            this.m_buttonBackColor.Name = "m_buttonBackColor";
            this.m_buttonBackColor.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonBackColor.ShowDialogIndicator = false;
            this.m_buttonBackColor.ShowSettingsIndicator = false;
            this.m_buttonBackColor.Size = new Size(27, 21);
            this.m_buttonBackColor.Style = ButtonStyles.Flat;
            this.m_buttonBackColor.TabIndex = 6;
            this.m_buttonBackColor.Text = "...";
            this.m_buttonBackColor.TextAntiAlias = false;
            this.m_buttonBackColor.TextOffset = 0;
            this.m_buttonBackColor.UseVisualStyleBackColor = false;
            this.m_buttonBackColor.Click += new System.EventHandler(this.ButtonBackColorClick);
            // 
            // m_labelLineColor
            // 
            this.m_labelLineColor.Location = new Point(391, 22);
            this.m_labelLineColor.Name = "m_labelLineColor";
            this.m_labelLineColor.Size = new Size(142, 13);
            this.m_labelLineColor.TabIndex = 1;
            this.m_labelLineColor.Text = "Hatch line color";
            this.m_labelLineColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_buttonChangeLineColor
            // 
            this.m_buttonChangeLineColor.AdvancedMode = false;
            this.m_buttonChangeLineColor.AutoCheck = false;
            this.m_buttonChangeLineColor.BackColor = Color.FromArgb(233, 229, 224);
            this.m_buttonChangeLineColor.BackColorGradient = Color.White;
            this.m_buttonChangeLineColor.BorderStyleLeft = BorderStyles.None;
            this.m_buttonChangeLineColor.BorderStyleRight = BorderStyles.None;
            this.m_buttonChangeLineColor.BottomColorGradient = Color.Empty;
            this.m_buttonChangeLineColor.Checked = false;
            this.m_buttonChangeLineColor.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonChangeLineColor.Description = "Change color of hatched line";
            this.m_buttonChangeLineColor.DisabledIcon = null;
            this.m_buttonChangeLineColor.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonChangeLineColor.Icon = null;
            this.m_buttonChangeLineColor.IconMouseDown = null;
            this.m_buttonChangeLineColor.IconMouseOver = null;
            this.m_buttonChangeLineColor.IgnoreSkin = false;
            this.m_buttonChangeLineColor.ImageAlign = ContentAlignment.MiddleRight;
            this.m_buttonChangeLineColor.Location = new Point(429, 39);
            this.m_buttonChangeLineColor.Name = "m_buttonChangeLineColor";
            this.m_buttonChangeLineColor.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonChangeLineColor.ShowDialogIndicator = false;
            this.m_buttonChangeLineColor.ShowSettingsIndicator = false;
            this.m_buttonChangeLineColor.Size = new Size(27, 21);
            this.m_buttonChangeLineColor.Style = ButtonStyles.Flat;
            this.m_buttonChangeLineColor.TabIndex = 3;
            this.m_buttonChangeLineColor.Text = "...";
            this.m_buttonChangeLineColor.TextAntiAlias = false;
            this.m_buttonChangeLineColor.TextOffset = 0;
            this.m_buttonChangeLineColor.UseVisualStyleBackColor = false;
            this.m_buttonChangeLineColor.Click += new System.EventHandler(this.ButtonChangeLineColorClick);
            // 
            // m_groupBoxSolidColorMode
            // 
            this.m_groupBoxSolidColorMode.BoldHeader = false;
            this.m_groupBoxSolidColorMode.BottomBorderImage = null;
            this.m_groupBoxSolidColorMode.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxSolidColorMode.Controls.Add(this.m_labelTransparency);
            this.m_groupBoxSolidColorMode.Controls.Add(this.m_numericTransparency);
            this.m_groupBoxSolidColorMode.Controls.Add(this.m_pictureBoxSolidColorPreview);
            this.m_groupBoxSolidColorMode.Controls.Add(this.m_labelSolidColor);
            this.m_groupBoxSolidColorMode.Controls.Add(this.m_colorSolidColor);
            this.m_groupBoxSolidColorMode.Controls.Add(this.m_advancedButtonSolidColor);
            this.m_groupBoxSolidColorMode.Controls.Add(this.m_pictureBoxSolidColor);
            this.m_groupBoxSolidColorMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxSolidColorMode.DrawLeftLine = false;
            this.m_groupBoxSolidColorMode.Location = new Point(0, 195);
            this.m_groupBoxSolidColorMode.Name = "m_groupBoxSolidColorMode";
            this.m_groupBoxSolidColorMode.Size = new Size(550, 76);
            this.m_groupBoxSolidColorMode.TabIndex = 2;
            this.m_groupBoxSolidColorMode.TabStop = false;
            this.m_groupBoxSolidColorMode.Text = "Solid color mode";
            this.m_groupBoxSolidColorMode.TextLocationX = 16;
            this.m_groupBoxSolidColorMode.TopBorderImage = null;
            this.m_groupBoxSolidColorMode.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_labelTransparency
            // 
            this.m_labelTransparency.Location = new Point(391, 13);
            this.m_labelTransparency.Name = "m_labelTransparency";
            this.m_labelTransparency.Size = new Size(127, 25);
            this.m_labelTransparency.TabIndex = 1;
            this.m_labelTransparency.Text = "Transparency";
            this.m_labelTransparency.TextAlign = ContentAlignment.BottomLeft;
            // 
            // m_numericTransparency
            // 
            this.m_numericTransparency.BackColor = Color.White;
            this.m_numericTransparency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericTransparency.DecimalPlaces = 1;
            this.m_numericTransparency.Empty = false;
            this.m_numericTransparency.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericTransparency.IncrementImperial = new decimal(new int[] { 4, 0, 0, 0 });
            this.m_numericTransparency.IsIncrementOnMouseWheel = true;
            this.m_numericTransparency.ListIncrement = new decimal[]
            {
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 100, 0, 0, 0 })
            };
            this.m_numericTransparency.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericTransparency.Location = new Point(394, 43);
            this.m_numericTransparency.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.m_numericTransparency.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericTransparency.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericTransparency.MinimumSize = new Size(0, 20);
            this.m_numericTransparency.Name = "m_numericTransparency";
            this.m_numericTransparency.QuickMode = false;
            this.m_numericTransparency.ReadOnly = false;
            this.m_numericTransparency.Size = new Size(70, 20);
            this.m_numericTransparency.SizeButtons = new Size(20, 18);
            this.m_numericTransparency.TabIndex = 4;
            this.m_numericTransparency.TextAlign = HorizontalAlignment.Left;
            this.m_numericTransparency.UnitID = UnitID.None;
            this.m_numericTransparency.UseUnitsFromSettings = false;
            this.m_numericTransparency.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericTransparency.ValueHidden = false;
            this.m_numericTransparency.VisibleButtons = true;
            this.m_numericTransparency.VisibleIncrementButton = false;
            this.m_numericTransparency.VisibleUnit = false;
            this.m_numericTransparency.ValueChanged += new System.EventHandler(this.OnSolidColorTransparencyValueChanged);
            // 
            // m_pictureBoxSolidColorPreview
            // 
            this.m_pictureBoxSolidColorPreview.Location = new Point(84, 31);
            this.m_pictureBoxSolidColorPreview.Name = "m_pictureBoxSolidColorPreview";
            this.m_pictureBoxSolidColorPreview.Size = new Size(119, 30);
            this.m_pictureBoxSolidColorPreview.TabIndex = 39;
            this.m_pictureBoxSolidColorPreview.TabStop = false;
            // 
            // m_labelSolidColor
            // 
            this.m_labelSolidColor.Location = new Point(281, 13);
            this.m_labelSolidColor.Name = "m_labelSolidColor";
            this.m_labelSolidColor.Size = new Size(110, 25);
            this.m_labelSolidColor.TabIndex = 0;
            this.m_labelSolidColor.Text = "Solid color filling";
            this.m_labelSolidColor.TextAlign = ContentAlignment.BottomLeft;
            // 
            // m_colorSolidColor
            // 
            this.m_colorSolidColor.Color = Color.Black;
            this.m_colorSolidColor.Cursor = Cursors.Hand;
            this.m_colorSolidColor.Location = new Point(284, 43);
            this.m_colorSolidColor.Name = "m_colorSolidColor";
            this.m_colorSolidColor.Size = new Size(38, 21);
            this.m_colorSolidColor.TabIndex = 2;
            this.m_colorSolidColor.ColorChanged += new System.EventHandler(this.OnColorSolidColorChanged);
            // 
            // m_advancedButtonSolidColor
            // 
            this.m_advancedButtonSolidColor.AdvancedMode = false;
            this.m_advancedButtonSolidColor.AutoCheck = false;
            this.m_advancedButtonSolidColor.BackColor = Color.FromArgb(233, 229, 224);
            this.m_advancedButtonSolidColor.BackColorGradient = Color.White;
            this.m_advancedButtonSolidColor.BorderStyleLeft = BorderStyles.None;
            this.m_advancedButtonSolidColor.BorderStyleRight = BorderStyles.None;
            this.m_advancedButtonSolidColor.BottomColorGradient = Color.Empty;
            this.m_advancedButtonSolidColor.Checked = false;
            this.m_advancedButtonSolidColor.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_advancedButtonSolidColor.Description = "Change color of solid fill";
            this.m_advancedButtonSolidColor.DisabledIcon = null;
            this.m_advancedButtonSolidColor.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_advancedButtonSolidColor.Icon = null;
            this.m_advancedButtonSolidColor.IconMouseDown = null;
            this.m_advancedButtonSolidColor.IconMouseOver = null;
            this.m_advancedButtonSolidColor.IgnoreSkin = false;
            this.m_advancedButtonSolidColor.ImageAlign = ContentAlignment.MiddleRight;
            this.m_advancedButtonSolidColor.Location = new Point(320, 43);
            this.m_advancedButtonSolidColor.Name = "m_advancedButtonSolidColor";
            this.m_advancedButtonSolidColor.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_advancedButtonSolidColor.ShowDialogIndicator = false;
            this.m_advancedButtonSolidColor.ShowSettingsIndicator = false;
            this.m_advancedButtonSolidColor.Size = new Size(27, 21);
            this.m_advancedButtonSolidColor.Style = ButtonStyles.Flat;
            this.m_advancedButtonSolidColor.TabIndex = 3;
            this.m_advancedButtonSolidColor.Text = "...";
            this.m_advancedButtonSolidColor.TextAntiAlias = false;
            this.m_advancedButtonSolidColor.TextOffset = 0;
            this.m_advancedButtonSolidColor.UseVisualStyleBackColor = false;
            this.m_advancedButtonSolidColor.Click += new System.EventHandler(this.ButtonFillColorClick);
            // 
            // m_pictureBoxSolidColor
            // 
            this.m_pictureBoxSolidColor.BackColor = Color.Transparent;
            this.m_pictureBoxSolidColor.Location = new Point(257, 45);
            this.m_pictureBoxSolidColor.Name = "m_pictureBoxSolidColor";
            this.m_pictureBoxSolidColor.Size = new Size(16, 16);
            this.m_pictureBoxSolidColor.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxSolidColor.TabIndex = 38;
            this.m_pictureBoxSolidColor.TabStop = false;
            // 
            // m_groupBoxDrawingOptionsSolidColor
            // 
            this.m_groupBoxDrawingOptionsSolidColor.BoldHeader = true;
            this.m_groupBoxDrawingOptionsSolidColor.BottomBorderImage = null;
            this.m_groupBoxDrawingOptionsSolidColor.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxDrawingOptionsSolidColor.Controls.Add(this.m_comboboxMaterial);
            this.m_groupBoxDrawingOptionsSolidColor.Controls.Add(this.m_labelMaterialTemplate);
            this.m_groupBoxDrawingOptionsSolidColor.Controls.Add(this.m_labelLineThickness);
            this.m_groupBoxDrawingOptionsSolidColor.Controls.Add(this.m_comboboxLines);
            this.m_groupBoxDrawingOptionsSolidColor.Controls.Add(this.m_pictureBoxLine);
            this.m_groupBoxDrawingOptionsSolidColor.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxDrawingOptionsSolidColor.DrawLeftLine = false;
            this.m_groupBoxDrawingOptionsSolidColor.Location = new Point(0, 115);
            this.m_groupBoxDrawingOptionsSolidColor.Name = "m_groupBoxDrawingOptionsSolidColor";
            this.m_groupBoxDrawingOptionsSolidColor.Size = new Size(550, 80);
            this.m_groupBoxDrawingOptionsSolidColor.TabIndex = 1;
            this.m_groupBoxDrawingOptionsSolidColor.TabStop = false;
            this.m_groupBoxDrawingOptionsSolidColor.Text = "Drawing options";
            this.m_groupBoxDrawingOptionsSolidColor.TextLocationX = 16;
            this.m_groupBoxDrawingOptionsSolidColor.TopBorderImage = null;
            this.m_groupBoxDrawingOptionsSolidColor.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_comboboxMaterial
            // 
            this.m_comboboxMaterial.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_comboboxMaterial.Font = new Font("Microsoft Sans Serif", 8.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.m_comboboxMaterial.Location = new Point(84, 46);
            this.m_comboboxMaterial.Name = "m_comboboxMaterial";
            this.m_comboboxMaterial.Size = new Size(170, 22);
            this.m_comboboxMaterial.TabIndex = 2;
            this.m_comboboxMaterial.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxMaterialSelectedIndexChange);
            // 
            // m_labelMaterialTemplate
            // 
            this.m_labelMaterialTemplate.Location = new Point(81, 30);
            this.m_labelMaterialTemplate.Name = "m_labelMaterialTemplate";
            this.m_labelMaterialTemplate.Size = new Size(204, 13);
            this.m_labelMaterialTemplate.TabIndex = 0;
            this.m_labelMaterialTemplate.Text = "Building material template:";
            this.m_labelMaterialTemplate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_labelLineThickness
            // 
            this.m_labelLineThickness.Location = new Point(314, 30);
            this.m_labelLineThickness.Name = "m_labelLineThickness";
            this.m_labelLineThickness.Size = new Size(219, 13);
            this.m_labelLineThickness.TabIndex = 1;
            this.m_labelLineThickness.Text = "Line thickness:";
            this.m_labelLineThickness.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_comboboxLines
            // 
            this.m_comboboxLines.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_comboboxLines.FormattingEnabled = true;
            this.m_comboboxLines.Location = new Point(316, 48);
            this.m_comboboxLines.Name = "m_comboboxLines";
            this.m_comboboxLines.Size = new Size(71, 21);
            this.m_comboboxLines.TabIndex = 3;
            this.m_comboboxLines.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxLinesSelectedIndexChange);
            // 
            // m_pictureBoxLine
            // 
            this.m_pictureBoxLine.BackColor = Color.Transparent;
            this.m_pictureBoxLine.Location = new Point(394, 48);
            this.m_pictureBoxLine.Name = "m_pictureBoxLine";
            this.m_pictureBoxLine.Size = new Size(70, 21);
            this.m_pictureBoxLine.SizeMode = PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxLine.TabIndex = 40;
            this.m_pictureBoxLine.TabStop = false;
            // 
            // m_groupBoxSurfaceMaterial
            // 
            this.m_groupBoxSurfaceMaterial.BoldHeader = true;
            this.m_groupBoxSurfaceMaterial.BottomBorderImage = null;
            this.m_groupBoxSurfaceMaterial.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxSurfaceMaterial.Controls.Add(this.m_labelMtName);
            this.m_groupBoxSurfaceMaterial.Controls.Add(this.m_labelMtBrand);
            this.m_groupBoxSurfaceMaterial.Controls.Add(this.m_pictureBoxSurfaceMaterialPreview);
            this.m_groupBoxSurfaceMaterial.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxSurfaceMaterial.DrawLeftLine = false;
            this.m_groupBoxSurfaceMaterial.Location = new Point(0, 0);
            this.m_groupBoxSurfaceMaterial.Name = "m_groupBoxSurfaceMaterial";
            this.m_groupBoxSurfaceMaterial.Size = new Size(550, 103);
            this.m_groupBoxSurfaceMaterial.TabIndex = 0;
            this.m_groupBoxSurfaceMaterial.TabStop = false;
            this.m_groupBoxSurfaceMaterial.Text = "Surface material";
            this.m_groupBoxSurfaceMaterial.TextLocationX = 16;
            this.m_groupBoxSurfaceMaterial.TopBorderImage = null;
            this.m_groupBoxSurfaceMaterial.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_labelMtName
            // 
            this.m_labelMtName.Location = new Point(158, 66);
            this.m_labelMtName.Name = "m_labelMtName";
            this.m_labelMtName.Size = new Size(215, 23);
            this.m_labelMtName.TabIndex = 1;
            this.m_labelMtName.Text = "Name:";
            // 
            // m_labelMtBrand
            // 
            this.m_labelMtBrand.Location = new Point(158, 43);
            this.m_labelMtBrand.Name = "m_labelMtBrand";
            this.m_labelMtBrand.Size = new Size(215, 23);
            this.m_labelMtBrand.TabIndex = 0;
            this.m_labelMtBrand.Text = "Brand:";
            // 
            // m_pictureBoxSurfaceMaterialPreview
            // 
            this.m_pictureBoxSurfaceMaterialPreview.Cursor = Cursors.Hand;
            this.m_pictureBoxSurfaceMaterialPreview.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_pictureBoxSurfaceMaterialPreview.Location = new Point(84, 30);
            this.m_pictureBoxSurfaceMaterialPreview.Name = "m_pictureBoxSurfaceMaterialPreview";
            this.m_pictureBoxSurfaceMaterialPreview.ShowDialogIndicator = false;
            this.m_pictureBoxSurfaceMaterialPreview.ShowSettingsIndicator = false;
            this.m_pictureBoxSurfaceMaterialPreview.Size = new Size(63, 63);
            this.m_pictureBoxSurfaceMaterialPreview.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxSurfaceMaterialPreview.Style = AdvancedPictureBoxStyle.Bordered;
            this.m_pictureBoxSurfaceMaterialPreview.TabIndex = 1;
            this.m_pictureBoxSurfaceMaterialPreview.TabStop = false;
            this.m_pictureBoxSurfaceMaterialPreview.MouseDown += new MouseEventHandler(this.OnAdvancedButtonSurfaceMaterialClick);
            // 
            // m_labelCoveringLayerLineColor
            // 
            this.m_labelCoveringLayerLineColor.Location = new Point(281, 30);
            this.m_labelCoveringLayerLineColor.Name = "m_labelCoveringLayerLineColor";
            this.m_labelCoveringLayerLineColor.Size = new Size(104, 14);
            this.m_labelCoveringLayerLineColor.TabIndex = 45;
            this.m_labelCoveringLayerLineColor.Text = "Line color";
            this.m_labelCoveringLayerLineColor.TextAlign = ContentAlignment.BottomLeft;
            // 
            // m_colorCoveringLayerLine
            // 
            this.m_colorCoveringLayerLine.Color = Color.Black;
            this.m_colorCoveringLayerLine.Cursor = Cursors.Hand;
            this.m_colorCoveringLayerLine.Location = new Point(284, 45);
            this.m_colorCoveringLayerLine.Name = "m_colorCoveringLayerLine";
            this.m_colorCoveringLayerLine.Size = new Size(38, 21);
            this.m_colorCoveringLayerLine.TabIndex = 46;
            // 
            // m_buttonChangeCoveringLayerColor
            // 
            this.m_buttonChangeCoveringLayerColor.ActiveTextColor = false;
            this.m_buttonChangeCoveringLayerColor.AdvancedMode = false;
            this.m_buttonChangeCoveringLayerColor.AutoCheck = false;
            this.m_buttonChangeCoveringLayerColor.AutoScaleIcon = false;
            this.m_buttonChangeCoveringLayerColor.BackColor = Color.FromArgb(233, 229, 224);
            this.m_buttonChangeCoveringLayerColor.BackColorGradient = Color.White;
            this.m_buttonChangeCoveringLayerColor.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonChangeCoveringLayerColor.BorderStyleLeft = BorderStyles.None;
            this.m_buttonChangeCoveringLayerColor.BorderStyleRight = BorderStyles.None;
            this.m_buttonChangeCoveringLayerColor.BottomColorGradient = Color.Empty;
            this.m_buttonChangeCoveringLayerColor.Checked = false;
            this.m_buttonChangeCoveringLayerColor.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonChangeCoveringLayerColor.Description = "Change color";
            this.m_buttonChangeCoveringLayerColor.DisabledIcon = null;
            this.m_buttonChangeCoveringLayerColor.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonChangeCoveringLayerColor.Icon = null;
            this.m_buttonChangeCoveringLayerColor.IconMouseDown = null;
            this.m_buttonChangeCoveringLayerColor.IconMouseOver = null;
            this.m_buttonChangeCoveringLayerColor.Id = null;
            this.m_buttonChangeCoveringLayerColor.IgnoreSkin = false;
            this.m_buttonChangeCoveringLayerColor.ImageAlign = ContentAlignment.MiddleRight;
            this.m_buttonChangeCoveringLayerColor.Location = new Point(320, 45);
            this.m_buttonChangeCoveringLayerColor.Name = "m_buttonChangeCoveringLayerColor";
            this.m_buttonChangeCoveringLayerColor.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonChangeCoveringLayerColor.ShowDialogIndicator = false;
            this.m_buttonChangeCoveringLayerColor.ShowSettingsIndicator = false;
            this.m_buttonChangeCoveringLayerColor.Size = new Size(27, 21);
            this.m_buttonChangeCoveringLayerColor.Style = ButtonStyles.Flat;
            this.m_buttonChangeCoveringLayerColor.TabIndex = 47;
            this.m_buttonChangeCoveringLayerColor.Text = "...";
            this.m_buttonChangeCoveringLayerColor.TextAntiAlias = false;
            this.m_buttonChangeCoveringLayerColor.TextOffset = 0;
            this.m_buttonChangeCoveringLayerColor.UseOverline = false;
            this.m_buttonChangeCoveringLayerColor.UseRightLine = false;
            this.m_buttonChangeCoveringLayerColor.UseVisualStyleBackColor = false;
            this.m_buttonChangeCoveringLayerColor.Click += new System.EventHandler(this.OnButtonCoveringLayerLineColorClick);
            // 
            // m_labelCoveringLayerLineStyle
            // 
            this.m_labelCoveringLayerLineStyle.Location = new Point(391, 29);
            this.m_labelCoveringLayerLineStyle.Name = "m_labelCoveringLayerLineStyle";
            this.m_labelCoveringLayerLineStyle.Size = new Size(110, 13);
            this.m_labelCoveringLayerLineStyle.TabIndex = 44;
            this.m_labelCoveringLayerLineStyle.Text = "Line style";
            this.m_labelCoveringLayerLineStyle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_comboBoxCoveringLayerLineStyle
            // 
            this.m_comboBoxCoveringLayerLineStyle.BackColor = Color.FromArgb(215, 215, 215);
            this.m_comboBoxCoveringLayerLineStyle.DrawMode = DrawMode.OwnerDrawFixed;
            this.m_comboBoxCoveringLayerLineStyle.DrawText = true;
            this.m_comboBoxCoveringLayerLineStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_comboBoxCoveringLayerLineStyle.FlatStyle = FlatStyle.Flat;
            this.m_comboBoxCoveringLayerLineStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxCoveringLayerLineStyle.FormattingEnabled = true;
            this.m_comboBoxCoveringLayerLineStyle.ItemImageShift = 2;
            this.m_comboBoxCoveringLayerLineStyle.ItemTextShift = 2F;
            this.m_comboBoxCoveringLayerLineStyle.Location = new Point(394, 45);
            this.m_comboBoxCoveringLayerLineStyle.Name = "m_comboBoxCoveringLayerLineStyle";
            this.m_comboBoxCoveringLayerLineStyle.Size = new Size(97, 21);
            this.m_comboBoxCoveringLayerLineStyle.TabIndex = 43;
            // 
            // m_labelCoveringLayerThickness
            // 
            this.m_labelCoveringLayerThickness.Location = new Point(81, 30);
            this.m_labelCoveringLayerThickness.Name = "m_labelCoveringLayerThickness";
            this.m_labelCoveringLayerThickness.Size = new Size(166, 13);
            this.m_labelCoveringLayerThickness.TabIndex = 42;
            this.m_labelCoveringLayerThickness.Text = "Thickness";
            this.m_labelCoveringLayerThickness.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_numericCoveringLayerThickness
            // 
            this.m_numericCoveringLayerThickness.DecimalPlaces = 0;
            this.m_numericCoveringLayerThickness.Empty = false;
            this.m_numericCoveringLayerThickness.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.m_numericCoveringLayerThickness.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericCoveringLayerThickness.IsIncrementOnMouseWheel = true;
            this.m_numericCoveringLayerThickness.ListIncrement = new decimal[]
            {
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 15, 0, 0, 0 })
            };
            this.m_numericCoveringLayerThickness.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"" };
            this.m_numericCoveringLayerThickness.Location = new Point(84, 46);
            this.m_numericCoveringLayerThickness.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.m_numericCoveringLayerThickness.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericCoveringLayerThickness.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericCoveringLayerThickness.MinimumSize = new Size(0, 20);
            this.m_numericCoveringLayerThickness.Name = "m_numericCoveringLayerThickness";
            this.m_numericCoveringLayerThickness.QuickMode = false;
            this.m_numericCoveringLayerThickness.ReadOnly = false;
            this.m_numericCoveringLayerThickness.Size = new Size(170, 20);
            this.m_numericCoveringLayerThickness.SizeButtons = new Size(24, 20);
            this.m_numericCoveringLayerThickness.TabIndex = 41;
            this.m_numericCoveringLayerThickness.TextAlign = HorizontalAlignment.Left;
            this.m_numericCoveringLayerThickness.UnitID = UnitID.Millimeter;
            this.m_numericCoveringLayerThickness.UseUnitsFromSettings = true;
            this.m_numericCoveringLayerThickness.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericCoveringLayerThickness.ValueHidden = false;
            this.m_numericCoveringLayerThickness.VisibleButtons = true;
            this.m_numericCoveringLayerThickness.VisibleIncrementButton = true;
            this.m_numericCoveringLayerThickness.VisibleUnit = true;
            // 
            // m_groupBoxCoveringLayer
            // 
            this.m_groupBoxCoveringLayer.BackColor = Color.FromArgb(250, 250, 250);
            this.m_groupBoxCoveringLayer.BoldHeader = false;
            this.m_groupBoxCoveringLayer.BottomBorderImage = null;
            this.m_groupBoxCoveringLayer.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
            this.m_groupBoxCoveringLayer.Controls.Add(this.m_labelCoveringLayerLineColor);
            this.m_groupBoxCoveringLayer.Controls.Add(this.m_numericCoveringLayerThickness);
            this.m_groupBoxCoveringLayer.Controls.Add(this.m_colorCoveringLayerLine);
            this.m_groupBoxCoveringLayer.Controls.Add(this.m_labelCoveringLayerThickness);
            this.m_groupBoxCoveringLayer.Controls.Add(this.m_buttonChangeCoveringLayerColor);
            this.m_groupBoxCoveringLayer.Controls.Add(this.m_comboBoxCoveringLayerLineStyle);
            this.m_groupBoxCoveringLayer.Controls.Add(this.m_labelCoveringLayerLineStyle);
            this.m_groupBoxCoveringLayer.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxCoveringLayer.DrawLeftLine = false;
            this.m_groupBoxCoveringLayer.Location = new Point(0, 386);
            this.m_groupBoxCoveringLayer.Name = "m_groupBoxCoveringLayer";
            this.m_groupBoxCoveringLayer.Size = new Size(550, 76);
            this.m_groupBoxCoveringLayer.TabIndex = 45;
            this.m_groupBoxCoveringLayer.TabStop = false;
            this.m_groupBoxCoveringLayer.Text = "Covering layer (Output)";
            this.m_groupBoxCoveringLayer.TextLocationX = 16;
            this.m_groupBoxCoveringLayer.TextLocationY = 10;
            this.m_groupBoxCoveringLayer.TopBorderImage = null;
            this.m_groupBoxCoveringLayer.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            this.m_groupBoxCoveringLayer.VisibleCheckbox = true;
            // 
            // BuildingMaterialPropertiesControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupBoxCoveringLayer);
            this.Controls.Add(this.m_groupBoxOutputOptions);
            this.Controls.Add(this.m_groupBoxSolidColorMode);
            this.Controls.Add(this.m_groupBoxDrawingOptionsSolidColor);
            this.Controls.Add(this.m_groupBoxSurfaceMaterial);
            this.Name = "BuildingMaterialPropertiesControl";
            this.Size = new Size(550, 462);
            this.m_groupBoxOutputOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxHatchPreview).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxMaterial).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxBackColor).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxLineColor).EndInit();
            this.m_groupBoxSolidColorMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxSolidColorPreview).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxSolidColor).EndInit();
            this.m_groupBoxDrawingOptionsSolidColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxLine).EndInit();
            this.m_groupBoxSurfaceMaterial.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.m_pictureBoxSurfaceMaterialPreview).EndInit();
            this.m_groupBoxCoveringLayer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ColorIndicator m_colorBackColor;
        private AdvancedButton m_buttonBackColor;
        private Label m_labelBackColor;
        private ColorIndicator m_colorSolidColor;
        private AdvancedButton m_advancedButtonSolidColor;
        private Label m_labelSolidColor;
        private ColorIndicator m_colorLineColor;
        private AdvancedButton m_buttonChangeLineColor;
        private Label m_labelLineColor;
        internal AdvancedPictureBox m_pictureBoxMaterial;
        private PictureBox m_pictureBoxLineColor;
        private PictureBox m_pictureBoxSolidColor;
        private PictureBox m_pictureBoxBackColor;
        private SeparatedGroupBox m_groupBoxSurfaceMaterial;
        private AdvancedComboBox m_comboboxMaterial;
        private SeparatedGroupBox m_groupBoxOutputOptions;
        private Label m_labelLineThickness;
        private AdvancedComboBox m_comboboxLines;
        private PictureBox m_pictureBoxLine;
        private Label m_labelHatchStyle;
        private SeparatedGroupBox m_groupBoxDrawingOptionsSolidColor;
        private SeparatedGroupBox m_groupBoxSolidColorMode;
        private PictureBox m_pictureBoxHatchPreview;
        private PictureBox m_pictureBoxSolidColorPreview;
        private Label m_labelMaterialTemplate;
        private AdvancedPictureBox m_pictureBoxSurfaceMaterialPreview;
        private Label m_labelMtName;
        private Label m_labelMtBrand;
        private Label m_labelTransparency;
        private NumericUpDownEx m_numericTransparency;
        private Label m_labelCoveringLayerLineColor;
        private ColorIndicator m_colorCoveringLayerLine;
        private AdvancedButton m_buttonChangeCoveringLayerColor;
        private Label m_labelCoveringLayerLineStyle;
        private ImageComboBox m_comboBoxCoveringLayerLineStyle;
        private Label m_labelCoveringLayerThickness;
        private NumericUpDownEx m_numericCoveringLayerThickness;
        private SeparatedGroupBox m_groupBoxCoveringLayer;
    }
}
