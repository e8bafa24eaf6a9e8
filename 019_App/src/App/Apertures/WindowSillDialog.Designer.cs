using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;

namespace App.Apertures
{
    partial class WindowSillDialog
    {
        private System.ComponentModel.IContainer components;
        private Panel m_panel3DView;
        private SeparatedGroupBox m_groupBoxBevelProfile;
        private NumericUpDownEx m_numericBevelHeight;
        private PictureBox m_pictureBoxSelectedBevel;
        private AdvancedLabel m_labelBevelHeight;
        private SeparatedGroupBox m_groupBoxMaterial;
        private PictureBox m_pictureBoxMaterial;
        private SeparatedGroupBox m_groupBoxSillSizes;
        private AdvancedButton m_buttonSetDefaultValues;
        private AdvancedButton m_buttonApplyToAll;
        private AdvancedLabel m_labelThickness2;
        private NumericUpDownEx m_numericThickness2;
        private AdvancedLabel m_labelThickness;
        private NumericUpDownEx m_numericThickness;
        private AdvancedLabel m_labelCutIntoWall;
        private NumericUpDownEx m_numericCutIntoLenght;
        private AdvancedLabel m_labelDepth;
        private NumericUpDownEx m_numericDepth;
        private Panel m_panelRight;
        private AdvancedCheckBox m_checkBoxApplyProfileToSideFaces;
        private PictureBox m_pictureBoxSchema;
        private AdvancedLabel m_labelLedgeFromWall;
        private NumericUpDownEx m_numericLedgeFromWall;
        private AdvancedLabel m_labelApertureDepth;
        private NumericUpDownEx m_numericWindowDepth;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitComponent()
        {
            components = new System.ComponentModel.Container();
            m_panel3DView = new Panel();
            m_groupBoxBevelProfile = new SeparatedGroupBox(components);
            m_checkBoxApplyProfileToSideFaces = new AdvancedCheckBox();
            m_numericBevelHeight = new NumericUpDownEx();
            m_pictureBoxSelectedBevel = new PictureBox();
            m_labelBevelHeight = new AdvancedLabel();
            m_groupBoxMaterial = new SeparatedGroupBox(components);
            m_pictureBoxMaterial = new PictureBox();
            m_numericThickness2 = new NumericUpDownEx();
            m_labelThickness2 = new AdvancedLabel();
            m_groupBoxSillSizes = new SeparatedGroupBox(components);
            m_labelApertureDepth = new AdvancedLabel();
            m_numericWindowDepth = new NumericUpDownEx();
            m_pictureBoxSchema = new PictureBox();
            m_labelLedgeFromWall = new AdvancedLabel();
            m_numericLedgeFromWall = new NumericUpDownEx();
            m_labelThickness = new AdvancedLabel();
            m_numericThickness = new NumericUpDownEx();
            m_labelCutIntoWall = new AdvancedLabel();
            m_numericCutIntoLenght = new NumericUpDownEx();
            m_labelDepth = new AdvancedLabel();
            m_numericDepth = new NumericUpDownEx();
            m_buttonSetDefaultValues = new AdvancedButton();
            m_buttonApplyToAll = new AdvancedButton();
            m_panelRight = new Panel();
            m_groupBoxBevelProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxSelectedBevel).BeginInit();
            m_groupBoxMaterial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxMaterial).BeginInit();
            m_groupBoxSillSizes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxSchema).BeginInit();
            m_panelRight.SuspendLayout();
            SuspendLayout();
            // 
            // m_panel3DView
            // 
            m_panel3DView.BackColor = Color.White;
            m_panel3DView.Dock = DockStyle.Fill;
            m_panel3DView.Location = new Point(0, 0);
            m_panel3DView.Name = "m_panel3DView";
            m_panel3DView.Size = new Size(719, 658);
            m_panel3DView.TabIndex = 0;
            // 
            // m_groupBoxBevelProfile
            // 
            m_groupBoxBevelProfile.BackColor = Color.FromArgb(250, 250, 250);
            m_groupBoxBevelProfile.BoldHeader = true;
            m_groupBoxBevelProfile.BottomBorderImage = null;
            m_groupBoxBevelProfile.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            m_groupBoxBevelProfile.Controls.Add(m_checkBoxApplyProfileToSideFaces);
            m_groupBoxBevelProfile.Controls.Add(m_numericBevelHeight);
            m_groupBoxBevelProfile.Controls.Add(m_pictureBoxSelectedBevel);
            m_groupBoxBevelProfile.Controls.Add(m_labelBevelHeight);
            m_groupBoxBevelProfile.Dock = DockStyle.Top;
            m_groupBoxBevelProfile.DrawLeftLine = true;
            m_groupBoxBevelProfile.Location = new Point(0, 522);
            m_groupBoxBevelProfile.Margin = new Padding(0);
            m_groupBoxBevelProfile.Name = "m_groupBoxBevelProfile";
            m_groupBoxBevelProfile.Size = new Size(280, 136);
            m_groupBoxBevelProfile.TabIndex = 2;
            m_groupBoxBevelProfile.TabStop = false;
            m_groupBoxBevelProfile.Text = "Edge Profile";
            m_groupBoxBevelProfile.TextLocationX = 16;
            m_groupBoxBevelProfile.TextLocationY = 10;
            m_groupBoxBevelProfile.TopBorderImage = null;
            m_groupBoxBevelProfile.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_checkBoxApplyProfileToSideFaces
            // 
            m_checkBoxApplyProfileToSideFaces.Location = new Point(126, 80);
            m_checkBoxApplyProfileToSideFaces.Name = "m_checkBoxApplyProfileToSideFaces";
            m_checkBoxApplyProfileToSideFaces.Size = new Size(148, 44);
            m_checkBoxApplyProfileToSideFaces.TabIndex = 2;
            m_checkBoxApplyProfileToSideFaces.Text = "Apply to all sides";
            m_checkBoxApplyProfileToSideFaces.UseVisualStyleBackColor = true;
            m_checkBoxApplyProfileToSideFaces.CheckedChanged += m_checkBoxApplyProfileToSideFaces_CheckedChanged;
            // 
            // m_numericBevelHeight
            // 
            m_numericBevelHeight.BackColor = Color.White;
            m_numericBevelHeight.BorderStyle = BorderStyle.Fixed3D;
            m_numericBevelHeight.DecimalPlaces = 1;
            m_numericBevelHeight.Empty = false;
            m_numericBevelHeight.Increment = 1m;
            m_numericBevelHeight.IncrementImperial = 0.125m;
            m_numericBevelHeight.IsIncrementOnMouseWheel = true;
            m_numericBevelHeight.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m };
            m_numericBevelHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"" };
            m_numericBevelHeight.Location = new Point(144, 48);
            m_numericBevelHeight.Maximum = 100000m;
            m_numericBevelHeight.MeasurementSystem = MeasurementSystem.Metric;
            m_numericBevelHeight.Minimum = 0.1m;
            m_numericBevelHeight.MinimumSize = new Size(0, 20);
            m_numericBevelHeight.Name = "m_numericBevelHeight";
            m_numericBevelHeight.QuickMode = false;
            m_numericBevelHeight.ReadOnly = false;
            m_numericBevelHeight.Size = new Size(120, 20);
            m_numericBevelHeight.SizeButtons = new Size(20, 20);
            m_numericBevelHeight.TabIndex = 1;
            m_numericBevelHeight.TextAlign = HorizontalAlignment.Left;
            m_numericBevelHeight.UnitID = UnitID.Centimeter;
            m_numericBevelHeight.UseUnitsFromSettings = true;
            m_numericBevelHeight.Value = 0m;
            m_numericBevelHeight.ValueHidden = false;
            m_numericBevelHeight.VisibleButtons = true;
            m_numericBevelHeight.VisibleIncrementButton = false;
            m_numericBevelHeight.VisibleUnit = true;
            m_numericBevelHeight.ValueChanged += m_numericBevelHeight_ValueChanged;
            // 
            // m_pictureBoxSelectedBevel
            // 
            m_pictureBoxSelectedBevel.BorderStyle = BorderStyle.FixedSingle;
            m_pictureBoxSelectedBevel.Cursor = Cursors.Hand;
            m_pictureBoxSelectedBevel.Location = new Point(16, 26);
            m_pictureBoxSelectedBevel.Name = "m_pictureBoxSelectedBevel";
            m_pictureBoxSelectedBevel.Size = new Size(100, 100);
            m_pictureBoxSelectedBevel.SizeMode = PictureBoxSizeMode.StretchImage;
            m_pictureBoxSelectedBevel.TabIndex = 8;
            m_pictureBoxSelectedBevel.TabStop = false;
            m_pictureBoxSelectedBevel.Click += m_pictureBoxSelectedBevel_Click;
            // 
            // m_labelBevelHeight
            // 
            m_labelBevelHeight.BackColor = Color.Transparent;
            m_labelBevelHeight.Location = new Point(123, 24);
            m_labelBevelHeight.Name = "m_labelBevelHeight";
            m_labelBevelHeight.Size = new Size(142, 20);
            m_labelBevelHeight.TabIndex = 0;
            m_labelBevelHeight.Text = "Height:";
            m_labelBevelHeight.TextAlign = ContentAlignment.BottomLeft;
            // 
            // m_groupBoxMaterial
            // 
            m_groupBoxMaterial.BackColor = Color.FromArgb(250, 250, 250);
            m_groupBoxMaterial.BoldHeader = true;
            m_groupBoxMaterial.BottomBorderImage = null;
            m_groupBoxMaterial.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
            m_groupBoxMaterial.Controls.Add(m_pictureBoxMaterial);
            m_groupBoxMaterial.Dock = DockStyle.Top;
            m_groupBoxMaterial.DrawLeftLine = true;
            m_groupBoxMaterial.Location = new Point(0, 386);
            m_groupBoxMaterial.Margin = new Padding(0);
            m_groupBoxMaterial.Name = "m_groupBoxMaterial";
            m_groupBoxMaterial.Size = new Size(280, 136);
            m_groupBoxMaterial.TabIndex = 1;
            m_groupBoxMaterial.TabStop = false;
            m_groupBoxMaterial.Text = "Texture";
            m_groupBoxMaterial.TextLocationX = 16;
            m_groupBoxMaterial.TextLocationY = 10;
            m_groupBoxMaterial.TopBorderImage = null;
            m_groupBoxMaterial.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_pictureBoxMaterial
            // 
            m_pictureBoxMaterial.BorderStyle = BorderStyle.FixedSingle;
            m_pictureBoxMaterial.Cursor = Cursors.Hand;
            m_pictureBoxMaterial.Location = new Point(16, 26);
            m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
            m_pictureBoxMaterial.Size = new Size(100, 100);
            m_pictureBoxMaterial.SizeMode = PictureBoxSizeMode.StretchImage;
            m_pictureBoxMaterial.TabIndex = 9;
            m_pictureBoxMaterial.TabStop = false;
            m_pictureBoxMaterial.Click += m_pictureBoxMaterial_Click;
            // 
            // m_numericThickness2
            // 
            m_numericThickness2.BackColor = Color.White;
            m_numericThickness2.BorderStyle = BorderStyle.Fixed3D;
            m_numericThickness2.DecimalPlaces = 1;
            m_numericThickness2.Empty = false;
            m_numericThickness2.Increment = 1m;
            m_numericThickness2.IncrementImperial = 1m;
            m_numericThickness2.IsIncrementOnMouseWheel = true;
            m_numericThickness2.ListIncrement = new decimal[] { 1m, 5m, 10m, 50m, 100m };
            m_numericThickness2.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            m_numericThickness2.Location = new Point(144, 206);
            m_numericThickness2.Maximum = 100000m;
            m_numericThickness2.MeasurementSystem = MeasurementSystem.Metric;
            m_numericThickness2.Minimum = 0m;
            m_numericThickness2.MinimumSize = new Size(0, 20);
            m_numericThickness2.Name = "m_numericThickness2";
            m_numericThickness2.QuickMode = false;
            m_numericThickness2.ReadOnly = false;
            m_numericThickness2.Size = new Size(120, 20);
            m_numericThickness2.SizeButtons = new Size(20, 20);
            m_numericThickness2.TabIndex = 11;
            m_numericThickness2.TextAlign = HorizontalAlignment.Left;
            m_numericThickness2.UnitID = UnitID.Millimeter;
            m_numericThickness2.UseUnitsFromSettings = true;
            m_numericThickness2.Value = 0m;
            m_numericThickness2.ValueHidden = false;
            m_numericThickness2.VisibleButtons = true;
            m_numericThickness2.VisibleIncrementButton = false;
            m_numericThickness2.VisibleUnit = true;
            m_numericThickness2.ValueChanged += m_numericThickness2_ValueChanged;
            // 
            // m_labelThickness2
            // 
            m_labelThickness2.BackColor = Color.Transparent;
            m_labelThickness2.Location = new Point(4, 206);
            m_labelThickness2.Name = "m_labelThickness2";
            m_labelThickness2.Size = new Size(136, 20);
            m_labelThickness2.TabIndex = 10;
            m_labelThickness2.Text = "Thickness 2:";
            m_labelThickness2.TextAlign = ContentAlignment.MiddleRight;
            m_labelThickness2.Visible = false;
            // 
            // m_groupBoxSillSizes
            // 
            m_groupBoxSillSizes.BackColor = Color.FromArgb(250, 250, 250);
            m_groupBoxSillSizes.BoldHeader = true;
            m_groupBoxSillSizes.BottomBorderImage = null;
            m_groupBoxSillSizes.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
            m_groupBoxSillSizes.Controls.Add(m_labelApertureDepth);
            m_groupBoxSillSizes.Controls.Add(m_numericWindowDepth);
            m_groupBoxSillSizes.Controls.Add(m_pictureBoxSchema);
            m_groupBoxSillSizes.Controls.Add(m_numericThickness2);
            m_groupBoxSillSizes.Controls.Add(m_labelLedgeFromWall);
            m_groupBoxSillSizes.Controls.Add(m_labelThickness2);
            m_groupBoxSillSizes.Controls.Add(m_numericLedgeFromWall);
            m_groupBoxSillSizes.Controls.Add(m_labelThickness);
            m_groupBoxSillSizes.Controls.Add(m_numericThickness);
            m_groupBoxSillSizes.Controls.Add(m_labelCutIntoWall);
            m_groupBoxSillSizes.Controls.Add(m_numericCutIntoLenght);
            m_groupBoxSillSizes.Controls.Add(m_labelDepth);
            m_groupBoxSillSizes.Controls.Add(m_numericDepth);
            m_groupBoxSillSizes.Dock = DockStyle.Top;
            m_groupBoxSillSizes.DrawLeftLine = true;
            m_groupBoxSillSizes.Location = new Point(0, 0);
            m_groupBoxSillSizes.Margin = new Padding(0);
            m_groupBoxSillSizes.Name = "m_groupBoxSillSizes";
            m_groupBoxSillSizes.Size = new Size(280, 510);
            m_groupBoxSillSizes.TabIndex = 0;
            m_groupBoxSillSizes.TabStop = false;
            m_groupBoxSillSizes.Text = "Sizes";
            m_groupBoxSillSizes.TextLocationX = 16;
            m_groupBoxSillSizes.TextLocationY = 10;
            m_groupBoxSillSizes.TopBorderImage = null;
            m_groupBoxSillSizes.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_labelApertureDepth
            // 
            m_labelApertureDepth.BackColor = Color.Transparent;
            m_labelApertureDepth.Location = new Point(4, 393);
            m_labelApertureDepth.MinimumSize = new Size(0, 20);
            m_labelApertureDepth.Name = "m_labelApertureDepth";
            m_labelApertureDepth.Size = new Size(136, 28);
            m_labelApertureDepth.TabIndex = 4;
            m_labelApertureDepth.Text = "Window depth:";
            m_labelApertureDepth.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericWindowDepth
            // 
            m_numericWindowDepth.BackColor = Color.White;
            m_numericWindowDepth.BorderStyle = BorderStyle.Fixed3D;
            m_numericWindowDepth.DecimalPlaces = 1;
            m_numericWindowDepth.Empty = false;
            m_numericWindowDepth.Increment = 1m;
            m_numericWindowDepth.IncrementImperial = 1m;
            m_numericWindowDepth.IsIncrementOnMouseWheel = true;
            m_numericWindowDepth.ListIncrement = new decimal[] { 1m, 5m, 10m, 50m, 100m };
            m_numericWindowDepth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            m_numericWindowDepth.Location = new Point(144, 398);
            m_numericWindowDepth.Maximum = 2000m;
            m_numericWindowDepth.MeasurementSystem = MeasurementSystem.Metric;
            m_numericWindowDepth.Minimum = 0m;
            m_numericWindowDepth.MinimumSize = new Size(0, 20);
            m_numericWindowDepth.Name = "m_numericWindowDepth";
            m_numericWindowDepth.QuickMode = false;
            m_numericWindowDepth.ReadOnly = false;
            m_numericWindowDepth.Size = new Size(100, 20);
            m_numericWindowDepth.SizeButtons = new Size(20, 20);
            m_numericWindowDepth.TabIndex = 5;
            m_numericWindowDepth.TextAlign = HorizontalAlignment.Left;
            m_numericWindowDepth.UnitID = UnitID.Millimeter;
            m_numericWindowDepth.UseUnitsFromSettings = true;
            m_numericWindowDepth.Value = 100m;
            m_numericWindowDepth.ValueHidden = false;
            m_numericWindowDepth.VisibleButtons = false;
            m_numericWindowDepth.VisibleIncrementButton = false;
            m_numericWindowDepth.VisibleUnit = true;
            // 
            // m_pictureBoxSchema
            // 
            m_pictureBoxSchema.BorderStyle = BorderStyle.None;
            m_pictureBoxSchema.Cursor = Cursors.Hand;
            m_pictureBoxSchema.Location = new Point(1, 31);
            m_pictureBoxSchema.Name = "m_pictureBoxSchema";
            m_pictureBoxSchema.Size = new Size(299, 280);
            m_pictureBoxSchema.SizeMode = PictureBoxSizeMode.Zoom;
            m_pictureBoxSchema.TabIndex = 16;
            m_pictureBoxSchema.TabStop = false;
            // 
            // m_labelLedgeFromWall
            // 
            m_labelLedgeFromWall.BackColor = Color.Transparent;
            m_labelLedgeFromWall.Location = new Point(4, 358);
            m_labelLedgeFromWall.Name = "m_labelLedgeFromWall";
            m_labelLedgeFromWall.Size = new Size(136, 28);
            m_labelLedgeFromWall.TabIndex = 2;
            m_labelLedgeFromWall.Text = "Depth from wall";
            m_labelLedgeFromWall.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericLedgeFromWall
            // 
            m_numericLedgeFromWall.BackColor = Color.White;
            m_numericLedgeFromWall.BorderStyle = BorderStyle.Fixed3D;
            m_numericLedgeFromWall.DecimalPlaces = 1;
            m_numericLedgeFromWall.Empty = false;
            m_numericLedgeFromWall.Increment = 1m;
            m_numericLedgeFromWall.IncrementImperial = 1m;
            m_numericLedgeFromWall.IsIncrementOnMouseWheel = true;
            m_numericLedgeFromWall.ListIncrement = new decimal[] { 1m, 5m, 10m, 50m, 100m };
            m_numericLedgeFromWall.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            m_numericLedgeFromWall.Location = new Point(144, 362);
            m_numericLedgeFromWall.Maximum = 2000m;
            m_numericLedgeFromWall.MeasurementSystem = MeasurementSystem.Metric;
            m_numericLedgeFromWall.Minimum = 0m;
            m_numericLedgeFromWall.MinimumSize = new Size(0, 20);
            m_numericLedgeFromWall.Name = "m_numericLedgeFromWall";
            m_numericLedgeFromWall.QuickMode = false;
            m_numericLedgeFromWall.ReadOnly = false;
            m_numericLedgeFromWall.Size = new Size(100, 20);
            m_numericLedgeFromWall.SizeButtons = new Size(20, 20);
            m_numericLedgeFromWall.TabIndex = 3;
            m_numericLedgeFromWall.TextAlign = HorizontalAlignment.Left;
            m_numericLedgeFromWall.UnitID = UnitID.Millimeter;
            m_numericLedgeFromWall.UseUnitsFromSettings = true;
            m_numericLedgeFromWall.Value = 30m;
            m_numericLedgeFromWall.ValueHidden = false;
            m_numericLedgeFromWall.VisibleButtons = true;
            m_numericLedgeFromWall.VisibleIncrementButton = false;
            m_numericLedgeFromWall.VisibleUnit = true;
            m_numericLedgeFromWall.ValueChanged += m_numericLedgeFromWall_ValueChanged;
            // 
            // m_labelThickness
            // 
            m_labelThickness.BackColor = Color.Transparent;
            m_labelThickness.Location = new Point(4, 434);
            m_labelThickness.Name = "m_labelThickness";
            m_labelThickness.Size = new Size(136, 20);
            m_labelThickness.TabIndex = 6;
            m_labelThickness.Text = "Thickness:";
            m_labelThickness.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericThickness
            // 
            m_numericThickness.BackColor = Color.White;
            m_numericThickness.BorderStyle = BorderStyle.Fixed3D;
            m_numericThickness.DecimalPlaces = 1;
            m_numericThickness.Empty = false;
            m_numericThickness.Increment = 1m;
            m_numericThickness.IncrementImperial = 1m;
            m_numericThickness.IsIncrementOnMouseWheel = true;
            m_numericThickness.ListIncrement = new decimal[] { 1m, 5m, 10m, 50m, 100m };
            m_numericThickness.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            m_numericThickness.Location = new Point(144, 434);
            m_numericThickness.Maximum = 300m;
            m_numericThickness.MeasurementSystem = MeasurementSystem.Metric;
            m_numericThickness.Minimum = 5m;
            m_numericThickness.MinimumSize = new Size(0, 20);
            m_numericThickness.Name = "m_numericThickness";
            m_numericThickness.QuickMode = false;
            m_numericThickness.ReadOnly = false;
            m_numericThickness.Size = new Size(100, 20);
            m_numericThickness.SizeButtons = new Size(20, 20);
            m_numericThickness.TabIndex = 7;
            m_numericThickness.TextAlign = HorizontalAlignment.Left;
            m_numericThickness.UnitID = UnitID.Millimeter;
            m_numericThickness.UseUnitsFromSettings = true;
            m_numericThickness.Value = 20m;
            m_numericThickness.ValueHidden = false;
            m_numericThickness.VisibleButtons = true;
            m_numericThickness.VisibleIncrementButton = false;
            m_numericThickness.VisibleUnit = true;
            m_numericThickness.ValueChanged += m_numericThickness_ValueChanged;
            // 
            // m_labelCutIntoWall
            // 
            m_labelCutIntoWall.BackColor = Color.Transparent;
            m_labelCutIntoWall.Location = new Point(4, 466);
            m_labelCutIntoWall.Name = "m_labelCutIntoWall";
            m_labelCutIntoWall.Size = new Size(138, 28);
            m_labelCutIntoWall.TabIndex = 8;
            m_labelCutIntoWall.Text = "Lateral excess length";
            m_labelCutIntoWall.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericCutIntoLenght
            // 
            m_numericCutIntoLenght.BackColor = Color.White;
            m_numericCutIntoLenght.BorderStyle = BorderStyle.Fixed3D;
            m_numericCutIntoLenght.DecimalPlaces = 1;
            m_numericCutIntoLenght.Empty = false;
            m_numericCutIntoLenght.Increment = 1m;
            m_numericCutIntoLenght.IncrementImperial = 1m;
            m_numericCutIntoLenght.IsIncrementOnMouseWheel = true;
            m_numericCutIntoLenght.ListIncrement = new decimal[] { 1m, 5m, 10m, 50m, 100m };
            m_numericCutIntoLenght.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            m_numericCutIntoLenght.Location = new Point(144, 470);
            m_numericCutIntoLenght.Maximum = 2000m;
            m_numericCutIntoLenght.MeasurementSystem = MeasurementSystem.Metric;
            m_numericCutIntoLenght.Minimum = 0m;
            m_numericCutIntoLenght.MinimumSize = new Size(0, 20);
            m_numericCutIntoLenght.Name = "m_numericCutIntoLenght";
            m_numericCutIntoLenght.QuickMode = false;
            m_numericCutIntoLenght.ReadOnly = false;
            m_numericCutIntoLenght.Size = new Size(100, 20);
            m_numericCutIntoLenght.SizeButtons = new Size(20, 20);
            m_numericCutIntoLenght.TabIndex = 9;
            m_numericCutIntoLenght.TextAlign = HorizontalAlignment.Left;
            m_numericCutIntoLenght.UnitID = UnitID.Millimeter;
            m_numericCutIntoLenght.UseUnitsFromSettings = true;
            m_numericCutIntoLenght.Value = 30m;
            m_numericCutIntoLenght.ValueHidden = false;
            m_numericCutIntoLenght.VisibleButtons = true;
            m_numericCutIntoLenght.VisibleIncrementButton = false;
            m_numericCutIntoLenght.VisibleUnit = true;
            m_numericCutIntoLenght.ValueChanged += m_numericCutIntoLenght_ValueChanged;
            // 
            // m_labelDepth
            // 
            m_labelDepth.BackColor = Color.Transparent;
            m_labelDepth.Location = new Point(4, 327);
            m_labelDepth.MinimumSize = new Size(0, 20);
            m_labelDepth.Name = "m_labelDepth";
            m_labelDepth.Size = new Size(136, 20);
            m_labelDepth.TabIndex = 0;
            m_labelDepth.Text = "Depth:";
            m_labelDepth.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericDepth
            // 
            m_numericDepth.BackColor = Color.White;
            m_numericDepth.BorderStyle = BorderStyle.Fixed3D;
            m_numericDepth.DecimalPlaces = 1;
            m_numericDepth.Empty = false;
            m_numericDepth.Increment = 1m;
            m_numericDepth.IncrementImperial = 1m;
            m_numericDepth.IsIncrementOnMouseWheel = true;
            m_numericDepth.ListIncrement = new decimal[] { 1m, 5m, 10m, 50m, 100m };
            m_numericDepth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            m_numericDepth.Location = new Point(144, 326);
            m_numericDepth.Maximum = 2000m;
            m_numericDepth.MeasurementSystem = MeasurementSystem.Metric;
            m_numericDepth.Minimum = 30m;
            m_numericDepth.MinimumSize = new Size(0, 20);
            m_numericDepth.Name = "m_numericDepth";
            m_numericDepth.QuickMode = false;
            m_numericDepth.ReadOnly = false;
            m_numericDepth.Size = new Size(100, 20);
            m_numericDepth.SizeButtons = new Size(20, 20);
            m_numericDepth.TabIndex = 1;
            m_numericDepth.TextAlign = HorizontalAlignment.Left;
            m_numericDepth.UnitID = UnitID.Millimeter;
            m_numericDepth.UseUnitsFromSettings = true;
            m_numericDepth.Value = 100m;
            m_numericDepth.ValueHidden = false;
            m_numericDepth.VisibleButtons = true;
            m_numericDepth.VisibleIncrementButton = false;
            m_numericDepth.VisibleUnit = true;
            m_numericDepth.ValueChanged += m_numericDepth_ValueChanged;
            // 
            // m_buttonSetDefaultValues
            // 
            m_buttonSetDefaultValues.ActiveTextColor = false;
            m_buttonSetDefaultValues.AdvancedMode = false;
            m_buttonSetDefaultValues.AutoCheck = false;
            m_buttonSetDefaultValues.AutoScaleIcon = false;
            m_buttonSetDefaultValues.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonSetDefaultValues.BackColorGradient = Color.White;
            m_buttonSetDefaultValues.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonSetDefaultValues.BorderStyleLeft = BorderStyles.None;
            m_buttonSetDefaultValues.BorderStyleRight = BorderStyles.None;
            m_buttonSetDefaultValues.BottomColorGradient = Color.Empty;
            m_buttonSetDefaultValues.Checked = false;
            m_buttonSetDefaultValues.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonSetDefaultValues.Description = "Set default properties for window sill";
            m_buttonSetDefaultValues.DisabledIcon = null;
            m_buttonSetDefaultValues.Dock = DockStyle.Right;
            m_buttonSetDefaultValues.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonSetDefaultValues.Icon = null;
            m_buttonSetDefaultValues.IconMouseDown = null;
            m_buttonSetDefaultValues.IconMouseOver = null;
            m_buttonSetDefaultValues.Id = null;
            m_buttonSetDefaultValues.IgnoreSkin = false;
            m_buttonSetDefaultValues.Location = new Point(0, 0);
            m_buttonSetDefaultValues.Name = "m_buttonSetDefaultValues";
            m_buttonSetDefaultValues.Orientation = Orientation.Horizontal;
            m_buttonSetDefaultValues.ShowDialogIndicator = false;
            m_buttonSetDefaultValues.ShowSettingsIndicator = false;
            m_buttonSetDefaultValues.Size = new Size(84, 84);
            m_buttonSetDefaultValues.Style = ButtonStyles.Standard;
            m_buttonSetDefaultValues.TabIndex = 14;
            m_buttonSetDefaultValues.Text = "Reset";
            m_buttonSetDefaultValues.TextAlign = ContentAlignment.BottomCenter;
            m_buttonSetDefaultValues.TextAntiAlias = false;
            m_buttonSetDefaultValues.TextOffset = 0;
            m_buttonSetDefaultValues.UseOverline = false;
            m_buttonSetDefaultValues.UseRightLine = false;
            m_buttonSetDefaultValues.UseVisualStyleBackColor = false;
            m_buttonSetDefaultValues.Click += m_buttonSetDefaultValues_Click;
            // 
            // m_buttonApplyToAll
            // 
            m_buttonApplyToAll.ActiveTextColor = false;
            m_buttonApplyToAll.AdvancedMode = false;
            m_buttonApplyToAll.AutoCheck = false;
            m_buttonApplyToAll.AutoScaleIcon = false;
            m_buttonApplyToAll.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonApplyToAll.BackColorGradient = Color.White;
            m_buttonApplyToAll.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonApplyToAll.BorderStyleLeft = BorderStyles.None;
            m_buttonApplyToAll.BorderStyleRight = BorderStyles.None;
            m_buttonApplyToAll.BottomColorGradient = Color.Empty;
            m_buttonApplyToAll.Checked = false;
            m_buttonApplyToAll.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonApplyToAll.Description = "Applies selected properties to all window sills in a room";
            m_buttonApplyToAll.DisabledIcon = null;
            m_buttonApplyToAll.Dock = DockStyle.Right;
            m_buttonApplyToAll.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonApplyToAll.Icon = null;
            m_buttonApplyToAll.IconMouseDown = null;
            m_buttonApplyToAll.IconMouseOver = null;
            m_buttonApplyToAll.Id = null;
            m_buttonApplyToAll.IgnoreSkin = false;
            m_buttonApplyToAll.Location = new Point(0, 0);
            m_buttonApplyToAll.Name = "m_buttonApplyToAll";
            m_buttonApplyToAll.Orientation = Orientation.Horizontal;
            m_buttonApplyToAll.ShowDialogIndicator = false;
            m_buttonApplyToAll.ShowSettingsIndicator = false;
            m_buttonApplyToAll.Size = new Size(84, 84);
            m_buttonApplyToAll.Style = ButtonStyles.Standard;
            m_buttonApplyToAll.TabIndex = 14;
            m_buttonApplyToAll.Text = "Apply to All";
            m_buttonApplyToAll.TextAlign = ContentAlignment.BottomCenter;
            m_buttonApplyToAll.TextAntiAlias = false;
            m_buttonApplyToAll.TextOffset = 0;
            m_buttonApplyToAll.UseOverline = false;
            m_buttonApplyToAll.UseRightLine = false;
            m_buttonApplyToAll.UseVisualStyleBackColor = false;
            m_buttonApplyToAll.Click += m_buttonApplyToAll_Click;
            // 
            // m_panelRight
            // 
            m_panelRight.Controls.Add(m_groupBoxBevelProfile);
            m_panelRight.Controls.Add(m_groupBoxMaterial);
            m_panelRight.Controls.Add(m_groupBoxSillSizes);
            m_panelRight.Dock = DockStyle.Right;
            m_panelRight.Location = new Point(719, 0);
            m_panelRight.Margin = new Padding(0);
            m_panelRight.Name = "m_panelRight";
            m_panelRight.Size = new Size(300, 658);
            m_panelRight.TabIndex = 8;
            // 
            // WindowSillDialog
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_panel3DView);
            Controls.Add(m_panelRight);
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimumSize = new Size(1100, 930);
            Name = "WindowSillAssistant";
            Text = "Window sill assistant";
            Controls.SetChildIndex(m_panelRight, 0);
            Controls.SetChildIndex(m_panel3DView, 0);
            m_groupBoxBevelProfile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxSelectedBevel).EndInit();
            m_groupBoxMaterial.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxMaterial).EndInit();
            m_groupBoxSillSizes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxSchema).EndInit();
            m_panelRight.ResumeLayout(false);
            ResumeLayout(false);
            Size = new Size(1100, 930);
        }
    }
}
