#pragma warning disable 1591
#pragma warning disable 0109

namespace ApertureEditor {
    using System.Windows.Forms;
    
    public partial class DoorFrameControl : global::ApertureEditor.ApertureControlBase<Priteza.Datamodel.Architect.Apertures.DoorAperture> {
        public static System.Drawing.Color PenColor = System.Drawing.Color.DarkBlue;
        private System.ComponentModel.IContainer components;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox platbandGroupBox;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox platbandMaterialPictureBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel platbandMaterialLabel;
        private System.Windows.Forms.CheckBox platbandEnabledCheckBox;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx platbandThicknessNumeric;
        private Priteza.Framework.Skin.Controls.AdvancedLabel thicknessLabel;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx platbandWidthNumeric;
        private Priteza.Framework.Skin.Controls.AdvancedLabel platbandWidthLabel;
        private System.Windows.Forms.CheckBox frameEnabledCheckBox;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox sillGroupBox;
        private System.Windows.Forms.CheckBox sillEnabledCheckBox;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox sillMaterialPictureBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel sillMaterialLabel;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx sillHeightNumeric;
        private Priteza.Framework.Skin.Controls.AdvancedLabel sillHeightLabel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel materialLabel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel widthLabel;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx frameWidthNumeric;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox frameMaterialPictureBox;
        private System.Windows.Forms.Panel framePanel;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox platbandShapePictureBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel shapeLabel;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox schematicPictureBox;
        private System.Windows.Forms.Panel schematicPanel;
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.platbandGroupBox = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.platbandShapePictureBox = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.platbandMaterialPictureBox = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.shapeLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.platbandMaterialLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.platbandEnabledCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.platbandThicknessNumeric = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.thicknessLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.platbandWidthNumeric = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.platbandWidthLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.frameEnabledCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.sillGroupBox = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.sillEnabledCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.sillMaterialPictureBox = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.sillMaterialLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.sillHeightNumeric = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.sillHeightLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.materialLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.widthLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.frameWidthNumeric = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.frameMaterialPictureBox = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.framePanel = new System.Windows.Forms.Panel();
            this.schematicPictureBox = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.schematicPanel = new System.Windows.Forms.Panel();
            this.platbandGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.platbandShapePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.platbandMaterialPictureBox)).BeginInit();
            this.sillGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sillMaterialPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frameMaterialPictureBox)).BeginInit();
            this.framePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.schematicPictureBox)).BeginInit();
            this.schematicPanel.SuspendLayout();
            this.SuspendLayout();
            this.platbandGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.platbandGroupBox.BoldHeader = true;
            this.platbandGroupBox.BottomBorderImage = null;
            this.platbandGroupBox.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.platbandGroupBox.Controls.Add(this.platbandShapePictureBox);
            this.platbandGroupBox.Controls.Add(this.platbandMaterialPictureBox);
            this.platbandGroupBox.Controls.Add(this.shapeLabel);
            this.platbandGroupBox.Controls.Add(this.platbandMaterialLabel);
            this.platbandGroupBox.Controls.Add(this.platbandEnabledCheckBox);
            this.platbandGroupBox.Controls.Add(this.platbandThicknessNumeric);
            this.platbandGroupBox.Controls.Add(this.thicknessLabel);
            this.platbandGroupBox.Controls.Add(this.platbandWidthNumeric);
            this.platbandGroupBox.Controls.Add(this.platbandWidthLabel);
            this.platbandGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.platbandGroupBox.DrawLeftLine = false;
            this.platbandGroupBox.Location = new System.Drawing.Point(0, 166);
            this.platbandGroupBox.Name = "m_separatedGroupBoxPlatband";
            this.platbandGroupBox.Padding = new System.Windows.Forms.Padding(3, 14, 3, 3);
            this.platbandGroupBox.Size = new System.Drawing.Size(439, 235);
            this.platbandGroupBox.TabIndex = 19;
            this.platbandGroupBox.TabStop = false;
            this.platbandGroupBox.Text = "Platband";
            this.platbandGroupBox.TopBorderImage = null;
            this.platbandGroupBox.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.platbandShapePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.platbandShapePictureBox.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.platbandShapePictureBox.Location = new System.Drawing.Point(234, 119);
            this.platbandShapePictureBox.MaximumSize = new System.Drawing.Size(1000, 300);
            this.platbandShapePictureBox.Name = "m_pictureBoxPlatbandShape";
            this.platbandShapePictureBox.ShowDialogIndicator = false;
            this.platbandShapePictureBox.ShowSettingsIndicator = false;
            this.platbandShapePictureBox.Size = new System.Drawing.Size(100, 100);
            this.platbandShapePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.platbandShapePictureBox.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.ClassicProperties;
            this.platbandShapePictureBox.TabIndex = 29;
            this.platbandShapePictureBox.TabStop = false;
            this.platbandShapePictureBox.Click += new System.EventHandler(this.PlatbandShapePictureBox_Click);
            this.platbandMaterialPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.platbandMaterialPictureBox.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.platbandMaterialPictureBox.Location = new System.Drawing.Point(78, 119);
            this.platbandMaterialPictureBox.MaximumSize = new System.Drawing.Size(1000, 200);
            this.platbandMaterialPictureBox.Name = "m_pictureBoxPlatbandMaterial";
            this.platbandMaterialPictureBox.ShowDialogIndicator = false;
            this.platbandMaterialPictureBox.ShowSettingsIndicator = false;
            this.platbandMaterialPictureBox.Size = new System.Drawing.Size(100, 100);
            this.platbandMaterialPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.platbandMaterialPictureBox.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.ClassicProperties;
            this.platbandMaterialPictureBox.TabIndex = 28;
            this.platbandMaterialPictureBox.TabStop = false;
            this.platbandMaterialPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.platbandMaterialPictureBox.Click += new System.EventHandler(this.PlatbandMaterialPictureBox_Click);
            this.shapeLabel.Location = new System.Drawing.Point(179, 111);
            this.shapeLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.shapeLabel.Name = "m_labelShape";
            this.shapeLabel.Size = new System.Drawing.Size(49, 25);
            this.shapeLabel.TabIndex = 28;
            this.shapeLabel.Text = "Shape";
            this.shapeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.platbandMaterialLabel.Location = new System.Drawing.Point(2, 111);
            this.platbandMaterialLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.platbandMaterialLabel.Name = "m_labelPlatbandMaterial";
            this.platbandMaterialLabel.Size = new System.Drawing.Size(64, 25);
            this.platbandMaterialLabel.TabIndex = 27;
            this.platbandMaterialLabel.Text = "Material";
            this.platbandMaterialLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.platbandEnabledCheckBox.AutoSize = true;
            this.platbandEnabledCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.platbandEnabledCheckBox.Checked = true;
            this.platbandEnabledCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.platbandEnabledCheckBox.Location = new System.Drawing.Point(18, 48);
            this.platbandEnabledCheckBox.Name = "m_checkBoxPlatbandEnabled";
            this.platbandEnabledCheckBox.Size = new System.Drawing.Size(65, 17);
            this.platbandEnabledCheckBox.TabIndex = 29;
            this.platbandEnabledCheckBox.Text = "Enabled";
            this.platbandEnabledCheckBox.UseVisualStyleBackColor = false;
            this.platbandEnabledCheckBox.Click += new System.EventHandler(this.PlatbandEnabledCheckBox_Click);
            this.platbandThicknessNumeric.BackColor = System.Drawing.Color.White;
            this.platbandThicknessNumeric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.platbandThicknessNumeric.DecimalPlaces = 1;
            this.platbandThicknessNumeric.Empty = false;
            this.platbandThicknessNumeric.Increment = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.platbandThicknessNumeric.IncrementImperial = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.platbandThicknessNumeric.ListIncrement = new decimal[] {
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
            this.platbandThicknessNumeric.ListIncrementForImperialSystem = new string[] {
                    "1/16\"",
                    "1/8\"",
                    "1/4\"",
                    "1/2\"",
                    "1\"",
                    "4\"",
                    "12\"",
                    "48\""};
            this.platbandThicknessNumeric.Location = new System.Drawing.Point(202, 79);
            this.platbandThicknessNumeric.Maximum = new decimal(new int[] {
                    200,
                    0,
                    0,
                    0});
            this.platbandThicknessNumeric.MaximumSize = new System.Drawing.Size(1000, 27);
            this.platbandThicknessNumeric.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.platbandThicknessNumeric.Minimum = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.platbandThicknessNumeric.MinimumSize = new System.Drawing.Size(0, 20);
            this.platbandThicknessNumeric.Name = "m_numericPlatbandThickness";
            this.platbandThicknessNumeric.QuickMode = false;
            this.platbandThicknessNumeric.ReadOnly = false;
            this.platbandThicknessNumeric.Size = new System.Drawing.Size(136, 20);
            this.platbandThicknessNumeric.SizeButtons = new System.Drawing.Size(20, 18);
            this.platbandThicknessNumeric.TabIndex = 24;
            this.platbandThicknessNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.platbandThicknessNumeric.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.platbandThicknessNumeric.UseUnitsFromSettings = true;
            this.platbandThicknessNumeric.Value = new decimal(new int[] {
                    0,
                    0,
                    0,
                    0});
            this.platbandThicknessNumeric.VisibleButtons = true;
            this.platbandThicknessNumeric.VisibleIncrementButton = true;
            this.platbandThicknessNumeric.VisibleUnit = true;
            this.platbandThicknessNumeric.ValueChanged += new System.EventHandler(this.PlatbandSize_ValueChanged);
            this.thicknessLabel.Location = new System.Drawing.Point(102, 74);
            this.thicknessLabel.Name = "m_labelThickness";
            this.thicknessLabel.Size = new System.Drawing.Size(94, 29);
            this.thicknessLabel.TabIndex = 23;
            this.thicknessLabel.Text = "Thickness";
            this.thicknessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.platbandWidthNumeric.BackColor = System.Drawing.Color.White;
            this.platbandWidthNumeric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.platbandWidthNumeric.DecimalPlaces = 1;
            this.platbandWidthNumeric.Empty = false;
            this.platbandWidthNumeric.Increment = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.platbandWidthNumeric.IncrementImperial = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.platbandWidthNumeric.ListIncrement = new decimal[] {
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
            this.platbandWidthNumeric.ListIncrementForImperialSystem = new string[] {
                    "1/16\"",
                    "1/8\"",
                    "1/4\"",
                    "1/2\"",
                    "1\"",
                    "4\"",
                    "12\"",
                    "48\""};
            this.platbandWidthNumeric.Location = new System.Drawing.Point(202, 48);
            this.platbandWidthNumeric.Maximum = new decimal(new int[] {
                    300,
                    0,
                    0,
                    0});
            this.platbandWidthNumeric.MaximumSize = new System.Drawing.Size(1000, 27);
            this.platbandWidthNumeric.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.platbandWidthNumeric.Minimum = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.platbandWidthNumeric.MinimumSize = new System.Drawing.Size(0, 20);
            this.platbandWidthNumeric.Name = "m_numericPlatbandWidth";
            this.platbandWidthNumeric.QuickMode = false;
            this.platbandWidthNumeric.ReadOnly = false;
            this.platbandWidthNumeric.Size = new System.Drawing.Size(136, 20);
            this.platbandWidthNumeric.SizeButtons = new System.Drawing.Size(20, 18);
            this.platbandWidthNumeric.TabIndex = 22;
            this.platbandWidthNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.platbandWidthNumeric.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.platbandWidthNumeric.UseUnitsFromSettings = true;
            this.platbandWidthNumeric.Value = new decimal(new int[] {
                    0,
                    0,
                    0,
                    0});
            this.platbandWidthNumeric.VisibleButtons = true;
            this.platbandWidthNumeric.VisibleIncrementButton = true;
            this.platbandWidthNumeric.VisibleUnit = true;
            this.platbandWidthNumeric.ValueChanged += new System.EventHandler(this.PlatbandSize_ValueChanged);
            this.platbandWidthLabel.Location = new System.Drawing.Point(99, 43);
            this.platbandWidthLabel.Name = "m_labelPlatbandWidth";
            this.platbandWidthLabel.Size = new System.Drawing.Size(97, 29);
            this.platbandWidthLabel.TabIndex = 21;
            this.platbandWidthLabel.Text = "Width";
            this.platbandWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.frameEnabledCheckBox.AutoSize = true;
            this.frameEnabledCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.frameEnabledCheckBox.Checked = true;
            this.frameEnabledCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.frameEnabledCheckBox.Location = new System.Drawing.Point(18, 17);
            this.frameEnabledCheckBox.Name = "m_checkBoxFrameEnabled";
            this.frameEnabledCheckBox.Size = new System.Drawing.Size(65, 17);
            this.frameEnabledCheckBox.TabIndex = 20;
            this.frameEnabledCheckBox.Text = "Enabled";
            this.frameEnabledCheckBox.UseVisualStyleBackColor = false;
            this.frameEnabledCheckBox.Click += new System.EventHandler(this.FrameEnabledCheckBox_Click);
            this.sillGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.sillGroupBox.BoldHeader = true;
            this.sillGroupBox.BottomBorderImage = null;
            this.sillGroupBox.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.sillGroupBox.Controls.Add(this.sillEnabledCheckBox);
            this.sillGroupBox.Controls.Add(this.sillMaterialPictureBox);
            this.sillGroupBox.Controls.Add(this.sillMaterialLabel);
            this.sillGroupBox.Controls.Add(this.sillHeightNumeric);
            this.sillGroupBox.Controls.Add(this.sillHeightLabel);
            this.sillGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.sillGroupBox.DrawLeftLine = false;
            this.sillGroupBox.Location = new System.Drawing.Point(0, 401);
            this.sillGroupBox.Name = "m_groupBoxSill";
            this.sillGroupBox.Padding = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.sillGroupBox.Size = new System.Drawing.Size(439, 193);
            this.sillGroupBox.TabIndex = 21;
            this.sillGroupBox.TabStop = false;
            this.sillGroupBox.Text = "Sill";
            this.sillGroupBox.TopBorderImage = null;
            this.sillGroupBox.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.sillEnabledCheckBox.AutoSize = true;
            this.sillEnabledCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.sillEnabledCheckBox.Checked = true;
            this.sillEnabledCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.sillEnabledCheckBox.Location = new System.Drawing.Point(18, 48);
            this.sillEnabledCheckBox.Name = "m_checkBoxSillEnabled";
            this.sillEnabledCheckBox.Size = new System.Drawing.Size(65, 17);
            this.sillEnabledCheckBox.TabIndex = 30;
            this.sillEnabledCheckBox.Text = "Enabled";
            this.sillEnabledCheckBox.UseVisualStyleBackColor = false;
            this.sillEnabledCheckBox.Click += new System.EventHandler(this.SillEnabledCheckBox_Click);
            this.sillMaterialPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sillMaterialPictureBox.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.sillMaterialPictureBox.Location = new System.Drawing.Point(148, 84);
            this.sillMaterialPictureBox.MaximumSize = new System.Drawing.Size(1000, 200);
            this.sillMaterialPictureBox.Name = "m_pictureBoxSillMaterial";
            this.sillMaterialPictureBox.ShowDialogIndicator = false;
            this.sillMaterialPictureBox.ShowSettingsIndicator = false;
            this.sillMaterialPictureBox.Size = new System.Drawing.Size(100, 100);
            this.sillMaterialPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.sillMaterialPictureBox.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.ClassicProperties;
            this.sillMaterialPictureBox.TabIndex = 14;
            this.sillMaterialPictureBox.TabStop = false;
            this.sillMaterialPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sillMaterialPictureBox.Click += new System.EventHandler(this.SillMaterialPictureBox_Click);
            this.sillMaterialLabel.Location = new System.Drawing.Point(48, 77);
            this.sillMaterialLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.sillMaterialLabel.Name = "m_labelSillMaterial";
            this.sillMaterialLabel.Size = new System.Drawing.Size(93, 27);
            this.sillMaterialLabel.TabIndex = 13;
            this.sillMaterialLabel.Text = "Material";
            this.sillMaterialLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.sillHeightNumeric.BackColor = System.Drawing.Color.White;
            this.sillHeightNumeric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sillHeightNumeric.DecimalPlaces = 1;
            this.sillHeightNumeric.Empty = false;
            this.sillHeightNumeric.Increment = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.sillHeightNumeric.IncrementImperial = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.sillHeightNumeric.ListIncrement = new decimal[] {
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
            this.sillHeightNumeric.ListIncrementForImperialSystem = new string[] {
                    "1/16\"",
                    "1/8\"",
                    "1/4\"",
                    "1/2\"",
                    "1\"",
                    "4\"",
                    "12\"",
                    "48\""};
            this.sillHeightNumeric.Location = new System.Drawing.Point(202, 48);
            this.sillHeightNumeric.Maximum = new decimal(new int[] {
                    200,
                    0,
                    0,
                    0});
            this.sillHeightNumeric.MaximumSize = new System.Drawing.Size(1000, 27);
            this.sillHeightNumeric.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.sillHeightNumeric.Minimum = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.sillHeightNumeric.MinimumSize = new System.Drawing.Size(0, 20);
            this.sillHeightNumeric.Name = "m_numericSillHeight";
            this.sillHeightNumeric.QuickMode = false;
            this.sillHeightNumeric.ReadOnly = false;
            this.sillHeightNumeric.Size = new System.Drawing.Size(136, 20);
            this.sillHeightNumeric.SizeButtons = new System.Drawing.Size(20, 18);
            this.sillHeightNumeric.TabIndex = 12;
            this.sillHeightNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.sillHeightNumeric.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.sillHeightNumeric.UseUnitsFromSettings = true;
            this.sillHeightNumeric.Value = new decimal(new int[] {
                    0,
                    0,
                    0,
                    0});
            this.sillHeightNumeric.VisibleButtons = true;
            this.sillHeightNumeric.VisibleIncrementButton = true;
            this.sillHeightNumeric.VisibleUnit = true;
            this.sillHeightNumeric.ValueChanged += new System.EventHandler(this.SillHeight_ValueChanged);
            this.sillHeightLabel.Location = new System.Drawing.Point(105, 43);
            this.sillHeightLabel.Name = "m_labelSillHeight";
            this.sillHeightLabel.Size = new System.Drawing.Size(90, 29);
            this.sillHeightLabel.TabIndex = 11;
            this.sillHeightLabel.Text = "Height";
            this.sillHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.materialLabel.Location = new System.Drawing.Point(51, 45);
            this.materialLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.materialLabel.Name = "m_labelMaterial";
            this.materialLabel.Size = new System.Drawing.Size(91, 24);
            this.materialLabel.TabIndex = 17;
            this.materialLabel.Text = "Material";
            this.materialLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.widthLabel.Location = new System.Drawing.Point(102, 13);
            this.widthLabel.Name = "m_labelWidth";
            this.widthLabel.Size = new System.Drawing.Size(93, 29);
            this.widthLabel.TabIndex = 15;
            this.widthLabel.Text = "Width";
            this.widthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.frameWidthNumeric.BackColor = System.Drawing.Color.White;
            this.frameWidthNumeric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.frameWidthNumeric.DecimalPlaces = 1;
            this.frameWidthNumeric.Empty = false;
            this.frameWidthNumeric.Increment = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.frameWidthNumeric.IncrementImperial = new decimal(new int[] {
                    1,
                    0,
                    0,
                    0});
            this.frameWidthNumeric.ListIncrement = new decimal[] {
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
            this.frameWidthNumeric.ListIncrementForImperialSystem = new string[] {
                    "1/16\"",
                    "1/8\"",
                    "1/4\"",
                    "1/2\"",
                    "1\"",
                    "4\"",
                    "12\"",
                    "48\""};
            this.frameWidthNumeric.Location = new System.Drawing.Point(202, 17);
            this.frameWidthNumeric.Maximum = new decimal(new int[] {
                    300,
                    0,
                    0,
                    0});
            this.frameWidthNumeric.MaximumSize = new System.Drawing.Size(1000, 27);
            this.frameWidthNumeric.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.frameWidthNumeric.Minimum = new decimal(new int[] {
                    10,
                    0,
                    0,
                    0});
            this.frameWidthNumeric.MinimumSize = new System.Drawing.Size(0, 20);
            this.frameWidthNumeric.Name = "m_numericWidth";
            this.frameWidthNumeric.QuickMode = false;
            this.frameWidthNumeric.ReadOnly = false;
            this.frameWidthNumeric.Size = new System.Drawing.Size(136, 20);
            this.frameWidthNumeric.SizeButtons = new System.Drawing.Size(20, 18);
            this.frameWidthNumeric.TabIndex = 16;
            this.frameWidthNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.frameWidthNumeric.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
            this.frameWidthNumeric.UseUnitsFromSettings = true;
            this.frameWidthNumeric.Value = new decimal(new int[] {
                    0,
                    0,
                    0,
                    0});
            this.frameWidthNumeric.VisibleButtons = true;
            this.frameWidthNumeric.VisibleIncrementButton = true;
            this.frameWidthNumeric.VisibleUnit = true;
            this.frameWidthNumeric.ValueChanged += new System.EventHandler(this.FrameWidth_ValueChanged);
            this.frameMaterialPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.frameMaterialPictureBox.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.frameMaterialPictureBox.Location = new System.Drawing.Point(148, 52);
            this.frameMaterialPictureBox.MaximumSize = new System.Drawing.Size(1000, 200);
            this.frameMaterialPictureBox.Name = "m_pictureBoxMaterial";
            this.frameMaterialPictureBox.ShowDialogIndicator = false;
            this.frameMaterialPictureBox.ShowSettingsIndicator = false;
            this.frameMaterialPictureBox.Size = new System.Drawing.Size(100, 100);
            this.frameMaterialPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.frameMaterialPictureBox.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.ClassicProperties;
            this.frameMaterialPictureBox.TabIndex = 18;
            this.frameMaterialPictureBox.TabStop = false;
            this.frameMaterialPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.frameMaterialPictureBox.Click += new System.EventHandler(this.FrameMaterialPictureBox_Click);
            this.framePanel.Controls.Add(this.frameEnabledCheckBox);
            this.framePanel.Controls.Add(this.frameMaterialPictureBox);
            this.framePanel.Controls.Add(this.materialLabel);
            this.framePanel.Controls.Add(this.frameWidthNumeric);
            this.framePanel.Controls.Add(this.widthLabel);
            this.framePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.framePanel.Location = new System.Drawing.Point(0, 0);
            this.framePanel.Name = "m_panelFrame";
            this.framePanel.Size = new System.Drawing.Size(439, 166);
            this.framePanel.TabIndex = 23;
            this.schematicPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.schematicPictureBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.schematicPictureBox.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.schematicPictureBox.Location = new System.Drawing.Point(28, 6);
            this.schematicPictureBox.Name = "m_pictureBoxSchematic";
            this.schematicPictureBox.ShowDialogIndicator = false;
            this.schematicPictureBox.ShowSettingsIndicator = false;
            this.schematicPictureBox.Size = new System.Drawing.Size(380, 203);
            this.schematicPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.schematicPictureBox.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.ClassicProperties;
            this.schematicPictureBox.TabIndex = 24;
            this.schematicPictureBox.TabStop = false;
            this.schematicPanel.Controls.Add(this.schematicPictureBox);
            this.schematicPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.schematicPanel.Location = new System.Drawing.Point(0, 594);
            this.schematicPanel.Name = "m_panelSchematic";
            this.schematicPanel.Size = new System.Drawing.Size(439, 212);
            this.schematicPanel.TabIndex = 25;
            this.schematicPanel.Visible = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.schematicPanel);
            this.Controls.Add(this.sillGroupBox);
            this.Controls.Add(this.platbandGroupBox);
            this.Controls.Add(this.framePanel);
            this.Name = "DoorFrameControl";
            this.Size = new System.Drawing.Size(439, 855);
            this.platbandGroupBox.ResumeLayout(false);
            this.platbandGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.platbandShapePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.platbandMaterialPictureBox)).EndInit();
            this.sillGroupBox.ResumeLayout(false);
            this.sillGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sillMaterialPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frameMaterialPictureBox)).EndInit();
            this.framePanel.ResumeLayout(false);
            this.framePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.schematicPictureBox)).EndInit();
            this.schematicPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
#pragma warning restore 1591
