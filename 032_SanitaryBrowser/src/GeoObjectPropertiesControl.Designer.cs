namespace SanitaryBrowser
{
    partial class GeoObjectPropertiesControl 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.m_numericGeoSkalierungX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel7 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericGeoSkalierungY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel8 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericGeoSkalierungZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel9 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericGeoRotationX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel5 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericGeoRotationY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel6 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericGeoRotationZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel10 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel4 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Wandabstand = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Objekt_ID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBox_Bezugshoehe = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBox_Artikelnummer = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBox_Einbauhoehe = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_LabelAuspraegung_Einbauhoehe = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_orderInfotext = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_InfoText = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.label3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericRotationX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel14 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericRotationY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel15 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericRotationZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel16 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericTranslationX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelTranslationX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericTranslationY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelTranslationY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericTranslationZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelTranslationZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_comboBoxDrametroObjectTypes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_numericGeoSkalierungX
            // 
            this.m_numericGeoSkalierungX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericGeoSkalierungX.BackColor = System.Drawing.Color.White;
            this.m_numericGeoSkalierungX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericGeoSkalierungX.DecimalPlaces = 10;
            this.m_numericGeoSkalierungX.DefaultIncrement = null;
            this.m_numericGeoSkalierungX.Empty = false;
            this.m_numericGeoSkalierungX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericGeoSkalierungX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGeoSkalierungX.IsIncrementOnMouseWheel = true;
            this.m_numericGeoSkalierungX.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericGeoSkalierungX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericGeoSkalierungX.Location = new System.Drawing.Point(234, 593);
            this.m_numericGeoSkalierungX.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericGeoSkalierungX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericGeoSkalierungX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericGeoSkalierungX.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericGeoSkalierungX.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericGeoSkalierungX.Name = "m_numericGeoSkalierungX";
            this.m_numericGeoSkalierungX.QuickMode = false;
            this.m_numericGeoSkalierungX.ReadOnly = false;
            this.m_numericGeoSkalierungX.Size = new System.Drawing.Size(409, 34);
            this.m_numericGeoSkalierungX.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericGeoSkalierungX.TabIndex = 207;
            this.m_numericGeoSkalierungX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericGeoSkalierungX.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericGeoSkalierungX.UseUnitsFromSettings = false;
            this.m_numericGeoSkalierungX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericGeoSkalierungX.ValueHidden = false;
            this.m_numericGeoSkalierungX.VisibleButtons = true;
            this.m_numericGeoSkalierungX.VisibleIncrementButton = true;
            this.m_numericGeoSkalierungX.VisibleUnit = true;
            this.m_numericGeoSkalierungX.ValueChanged += new System.EventHandler(this.ManufacturerScaleChanged);
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.Location = new System.Drawing.Point(9, 585);
            this.advancedLabel7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel7.Name = "advancedLabel7";
            this.advancedLabel7.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel7.TabIndex = 206;
            this.advancedLabel7.Text = "SkalierungX";
            this.advancedLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericGeoSkalierungY
            // 
            this.m_numericGeoSkalierungY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericGeoSkalierungY.BackColor = System.Drawing.Color.White;
            this.m_numericGeoSkalierungY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericGeoSkalierungY.DecimalPlaces = 10;
            this.m_numericGeoSkalierungY.DefaultIncrement = null;
            this.m_numericGeoSkalierungY.Empty = false;
            this.m_numericGeoSkalierungY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericGeoSkalierungY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGeoSkalierungY.IsIncrementOnMouseWheel = true;
            this.m_numericGeoSkalierungY.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericGeoSkalierungY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericGeoSkalierungY.Location = new System.Drawing.Point(234, 643);
            this.m_numericGeoSkalierungY.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericGeoSkalierungY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericGeoSkalierungY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericGeoSkalierungY.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericGeoSkalierungY.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericGeoSkalierungY.Name = "m_numericGeoSkalierungY";
            this.m_numericGeoSkalierungY.QuickMode = false;
            this.m_numericGeoSkalierungY.ReadOnly = false;
            this.m_numericGeoSkalierungY.Size = new System.Drawing.Size(409, 34);
            this.m_numericGeoSkalierungY.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericGeoSkalierungY.TabIndex = 209;
            this.m_numericGeoSkalierungY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericGeoSkalierungY.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericGeoSkalierungY.UseUnitsFromSettings = false;
            this.m_numericGeoSkalierungY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericGeoSkalierungY.ValueHidden = false;
            this.m_numericGeoSkalierungY.VisibleButtons = true;
            this.m_numericGeoSkalierungY.VisibleIncrementButton = true;
            this.m_numericGeoSkalierungY.VisibleUnit = true;
            this.m_numericGeoSkalierungY.ValueChanged += new System.EventHandler(this.ManufacturerScaleChanged);
            // 
            // advancedLabel8
            // 
            this.advancedLabel8.Location = new System.Drawing.Point(9, 635);
            this.advancedLabel8.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel8.Name = "advancedLabel8";
            this.advancedLabel8.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel8.TabIndex = 208;
            this.advancedLabel8.Text = "SkalierungY";
            this.advancedLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericGeoSkalierungZ
            // 
            this.m_numericGeoSkalierungZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericGeoSkalierungZ.BackColor = System.Drawing.Color.White;
            this.m_numericGeoSkalierungZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericGeoSkalierungZ.DecimalPlaces = 10;
            this.m_numericGeoSkalierungZ.DefaultIncrement = null;
            this.m_numericGeoSkalierungZ.Empty = false;
            this.m_numericGeoSkalierungZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericGeoSkalierungZ.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGeoSkalierungZ.IsIncrementOnMouseWheel = true;
            this.m_numericGeoSkalierungZ.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericGeoSkalierungZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericGeoSkalierungZ.Location = new System.Drawing.Point(234, 693);
            this.m_numericGeoSkalierungZ.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericGeoSkalierungZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericGeoSkalierungZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericGeoSkalierungZ.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericGeoSkalierungZ.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericGeoSkalierungZ.Name = "m_numericGeoSkalierungZ";
            this.m_numericGeoSkalierungZ.QuickMode = false;
            this.m_numericGeoSkalierungZ.ReadOnly = false;
            this.m_numericGeoSkalierungZ.Size = new System.Drawing.Size(409, 34);
            this.m_numericGeoSkalierungZ.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericGeoSkalierungZ.TabIndex = 211;
            this.m_numericGeoSkalierungZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericGeoSkalierungZ.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericGeoSkalierungZ.UseUnitsFromSettings = false;
            this.m_numericGeoSkalierungZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericGeoSkalierungZ.ValueHidden = false;
            this.m_numericGeoSkalierungZ.VisibleButtons = true;
            this.m_numericGeoSkalierungZ.VisibleIncrementButton = true;
            this.m_numericGeoSkalierungZ.VisibleUnit = true;
            this.m_numericGeoSkalierungZ.ValueChanged += new System.EventHandler(this.ManufacturerScaleChanged);
            // 
            // advancedLabel9
            // 
            this.advancedLabel9.Location = new System.Drawing.Point(9, 685);
            this.advancedLabel9.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel9.Name = "advancedLabel9";
            this.advancedLabel9.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel9.TabIndex = 210;
            this.advancedLabel9.Text = "SkalierungZ";
            this.advancedLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericGeoRotationX
            // 
            this.m_numericGeoRotationX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericGeoRotationX.BackColor = System.Drawing.Color.White;
            this.m_numericGeoRotationX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericGeoRotationX.DecimalPlaces = 10;
            this.m_numericGeoRotationX.DefaultIncrement = null;
            this.m_numericGeoRotationX.Empty = false;
            this.m_numericGeoRotationX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericGeoRotationX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGeoRotationX.IsIncrementOnMouseWheel = true;
            this.m_numericGeoRotationX.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericGeoRotationX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericGeoRotationX.Location = new System.Drawing.Point(234, 425);
            this.m_numericGeoRotationX.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericGeoRotationX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericGeoRotationX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericGeoRotationX.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericGeoRotationX.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericGeoRotationX.Name = "m_numericGeoRotationX";
            this.m_numericGeoRotationX.QuickMode = false;
            this.m_numericGeoRotationX.ReadOnly = false;
            this.m_numericGeoRotationX.Size = new System.Drawing.Size(409, 34);
            this.m_numericGeoRotationX.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericGeoRotationX.TabIndex = 201;
            this.m_numericGeoRotationX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericGeoRotationX.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericGeoRotationX.UseUnitsFromSettings = false;
            this.m_numericGeoRotationX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericGeoRotationX.ValueHidden = false;
            this.m_numericGeoRotationX.VisibleButtons = true;
            this.m_numericGeoRotationX.VisibleIncrementButton = true;
            this.m_numericGeoRotationX.VisibleUnit = true;
            this.m_numericGeoRotationX.ValueChanged += new System.EventHandler(this.ManufacturerRotationChanged);
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.Location = new System.Drawing.Point(9, 417);
            this.advancedLabel5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel5.TabIndex = 200;
            this.advancedLabel5.Text = "RotationX";
            this.advancedLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericGeoRotationY
            // 
            this.m_numericGeoRotationY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericGeoRotationY.BackColor = System.Drawing.Color.White;
            this.m_numericGeoRotationY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericGeoRotationY.DecimalPlaces = 10;
            this.m_numericGeoRotationY.DefaultIncrement = null;
            this.m_numericGeoRotationY.Empty = false;
            this.m_numericGeoRotationY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericGeoRotationY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGeoRotationY.IsIncrementOnMouseWheel = true;
            this.m_numericGeoRotationY.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericGeoRotationY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericGeoRotationY.Location = new System.Drawing.Point(234, 475);
            this.m_numericGeoRotationY.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericGeoRotationY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericGeoRotationY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericGeoRotationY.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericGeoRotationY.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericGeoRotationY.Name = "m_numericGeoRotationY";
            this.m_numericGeoRotationY.QuickMode = false;
            this.m_numericGeoRotationY.ReadOnly = false;
            this.m_numericGeoRotationY.Size = new System.Drawing.Size(409, 34);
            this.m_numericGeoRotationY.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericGeoRotationY.TabIndex = 203;
            this.m_numericGeoRotationY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericGeoRotationY.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericGeoRotationY.UseUnitsFromSettings = false;
            this.m_numericGeoRotationY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericGeoRotationY.ValueHidden = false;
            this.m_numericGeoRotationY.VisibleButtons = true;
            this.m_numericGeoRotationY.VisibleIncrementButton = true;
            this.m_numericGeoRotationY.VisibleUnit = true;
            this.m_numericGeoRotationY.ValueChanged += new System.EventHandler(this.ManufacturerRotationChanged);
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.Location = new System.Drawing.Point(9, 467);
            this.advancedLabel6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel6.TabIndex = 202;
            this.advancedLabel6.Text = "RotationY";
            this.advancedLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericGeoRotationZ
            // 
            this.m_numericGeoRotationZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericGeoRotationZ.BackColor = System.Drawing.Color.White;
            this.m_numericGeoRotationZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericGeoRotationZ.DecimalPlaces = 10;
            this.m_numericGeoRotationZ.DefaultIncrement = null;
            this.m_numericGeoRotationZ.Empty = false;
            this.m_numericGeoRotationZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericGeoRotationZ.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGeoRotationZ.IsIncrementOnMouseWheel = true;
            this.m_numericGeoRotationZ.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericGeoRotationZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericGeoRotationZ.Location = new System.Drawing.Point(234, 525);
            this.m_numericGeoRotationZ.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericGeoRotationZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericGeoRotationZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericGeoRotationZ.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericGeoRotationZ.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericGeoRotationZ.Name = "m_numericGeoRotationZ";
            this.m_numericGeoRotationZ.QuickMode = false;
            this.m_numericGeoRotationZ.ReadOnly = false;
            this.m_numericGeoRotationZ.Size = new System.Drawing.Size(409, 34);
            this.m_numericGeoRotationZ.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericGeoRotationZ.TabIndex = 205;
            this.m_numericGeoRotationZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericGeoRotationZ.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericGeoRotationZ.UseUnitsFromSettings = false;
            this.m_numericGeoRotationZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericGeoRotationZ.ValueHidden = false;
            this.m_numericGeoRotationZ.VisibleButtons = true;
            this.m_numericGeoRotationZ.VisibleIncrementButton = true;
            this.m_numericGeoRotationZ.VisibleUnit = true;
            this.m_numericGeoRotationZ.ValueChanged += new System.EventHandler(this.ManufacturerRotationChanged);
            // 
            // advancedLabel10
            // 
            this.advancedLabel10.Location = new System.Drawing.Point(9, 517);
            this.advancedLabel10.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel10.Name = "advancedLabel10";
            this.advancedLabel10.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel10.TabIndex = 204;
            this.advancedLabel10.Text = "RotationZ";
            this.advancedLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel4.Location = new System.Drawing.Point(5, 28);
            this.advancedLabel4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(220, 39);
            this.advancedLabel4.TabIndex = 199;
            this.advancedLabel4.Text = "GEO Objekt_ID";
            this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Wandabstand
            // 
            this.m_textBox_Wandabstand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Wandabstand.DrawHover = true;
            this.m_textBox_Wandabstand.Location = new System.Drawing.Point(234, 344);
            this.m_textBox_Wandabstand.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Wandabstand.Name = "m_textBox_Wandabstand";
            this.m_textBox_Wandabstand.Size = new System.Drawing.Size(409, 31);
            this.m_textBox_Wandabstand.TabIndex = 196;
            this.m_textBox_Wandabstand.TextChanged += new System.EventHandler(this.ManufacturerPropertyChanged);
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel2.Location = new System.Drawing.Point(5, 344);
            this.advancedLabel2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(220, 31);
            this.advancedLabel2.TabIndex = 197;
            this.advancedLabel2.Text = "Wandabstand";
            this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Objekt_ID
            // 
            this.m_textBox_Objekt_ID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Objekt_ID.DrawHover = true;
            this.m_textBox_Objekt_ID.Location = new System.Drawing.Point(234, 31);
            this.m_textBox_Objekt_ID.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Objekt_ID.Name = "m_textBox_Objekt_ID";
            this.m_textBox_Objekt_ID.ReadOnly = true;
            this.m_textBox_Objekt_ID.Size = new System.Drawing.Size(409, 31);
            this.m_textBox_Objekt_ID.TabIndex = 198;
            // 
            // m_textBox_Bezugshoehe
            // 
            this.m_textBox_Bezugshoehe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Bezugshoehe.DrawHover = true;
            this.m_textBox_Bezugshoehe.Location = new System.Drawing.Point(234, 292);
            this.m_textBox_Bezugshoehe.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Bezugshoehe.Name = "m_textBox_Bezugshoehe";
            this.m_textBox_Bezugshoehe.Size = new System.Drawing.Size(409, 31);
            this.m_textBox_Bezugshoehe.TabIndex = 194;
            this.m_textBox_Bezugshoehe.TextChanged += new System.EventHandler(this.ManufacturerPropertyChanged);
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel1.Location = new System.Drawing.Point(5, 292);
            this.advancedLabel1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(220, 31);
            this.advancedLabel1.TabIndex = 195;
            this.advancedLabel1.Text = "Bezugshoehe";
            this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel3.Location = new System.Drawing.Point(5, 77);
            this.advancedLabel3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(220, 39);
            this.advancedLabel3.TabIndex = 193;
            this.advancedLabel3.Text = "Artikelnummer";
            this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_Artikelnummer
            // 
            this.m_TextBox_Artikelnummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBox_Artikelnummer.DrawHover = true;
            this.m_TextBox_Artikelnummer.Location = new System.Drawing.Point(234, 81);
            this.m_TextBox_Artikelnummer.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_Artikelnummer.Name = "m_TextBox_Artikelnummer";
            this.m_TextBox_Artikelnummer.Size = new System.Drawing.Size(409, 31);
            this.m_TextBox_Artikelnummer.TabIndex = 192;
            this.m_TextBox_Artikelnummer.TextChanged += new System.EventHandler(this.ManufacturerPropertyChanged);
            // 
            // m_textBox_Einbauhoehe
            // 
            this.m_textBox_Einbauhoehe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Einbauhoehe.DrawHover = true;
            this.m_textBox_Einbauhoehe.Location = new System.Drawing.Point(234, 242);
            this.m_textBox_Einbauhoehe.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Einbauhoehe.Name = "m_textBox_Einbauhoehe";
            this.m_textBox_Einbauhoehe.Size = new System.Drawing.Size(409, 31);
            this.m_textBox_Einbauhoehe.TabIndex = 189;
            this.m_textBox_Einbauhoehe.TextChanged += new System.EventHandler(this.ManufacturerPropertyChanged);
            // 
            // m_LabelAuspraegung_Einbauhoehe
            // 
            this.m_LabelAuspraegung_Einbauhoehe.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelAuspraegung_Einbauhoehe.Location = new System.Drawing.Point(5, 242);
            this.m_LabelAuspraegung_Einbauhoehe.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelAuspraegung_Einbauhoehe.Name = "m_LabelAuspraegung_Einbauhoehe";
            this.m_LabelAuspraegung_Einbauhoehe.Size = new System.Drawing.Size(220, 31);
            this.m_LabelAuspraegung_Einbauhoehe.TabIndex = 191;
            this.m_LabelAuspraegung_Einbauhoehe.Text = "Einbauhoehe";
            this.m_LabelAuspraegung_Einbauhoehe.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_orderInfotext
            // 
            this.m_orderInfotext.BackColor = System.Drawing.Color.Transparent;
            this.m_orderInfotext.Location = new System.Drawing.Point(5, 125);
            this.m_orderInfotext.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_orderInfotext.Name = "m_orderInfotext";
            this.m_orderInfotext.Size = new System.Drawing.Size(220, 39);
            this.m_orderInfotext.TabIndex = 190;
            this.m_orderInfotext.Text = "Info Text";
            this.m_orderInfotext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_InfoText
            // 
            this.m_textBox_InfoText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_InfoText.DrawHover = true;
            this.m_textBox_InfoText.Location = new System.Drawing.Point(234, 129);
            this.m_textBox_InfoText.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_InfoText.Name = "m_textBox_InfoText";
            this.m_textBox_InfoText.Size = new System.Drawing.Size(409, 31);
            this.m_textBox_InfoText.TabIndex = 188;
            this.m_textBox_InfoText.TextChanged += new System.EventHandler(this.ManufacturerPropertyChanged);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(3, 175);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(218, 40);
            this.label3.TabIndex = 186;
            this.label3.Text = "Object type";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericRotationX
            // 
            this.m_numericRotationX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericRotationX.BackColor = System.Drawing.Color.White;
            this.m_numericRotationX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericRotationX.DecimalPlaces = 10;
            this.m_numericRotationX.DefaultIncrement = null;
            this.m_numericRotationX.Empty = false;
            this.m_numericRotationX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericRotationX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericRotationX.IsIncrementOnMouseWheel = true;
            this.m_numericRotationX.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericRotationX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericRotationX.Location = new System.Drawing.Point(229, 987);
            this.m_numericRotationX.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericRotationX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericRotationX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericRotationX.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericRotationX.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericRotationX.Name = "m_numericRotationX";
            this.m_numericRotationX.QuickMode = false;
            this.m_numericRotationX.ReadOnly = false;
            this.m_numericRotationX.Size = new System.Drawing.Size(414, 34);
            this.m_numericRotationX.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericRotationX.TabIndex = 219;
            this.m_numericRotationX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericRotationX.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericRotationX.UseUnitsFromSettings = false;
            this.m_numericRotationX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericRotationX.ValueHidden = false;
            this.m_numericRotationX.VisibleButtons = true;
            this.m_numericRotationX.VisibleIncrementButton = true;
            this.m_numericRotationX.VisibleUnit = true;
            this.m_numericRotationX.ValueChanged += new System.EventHandler(this.RotationValueChanged);
            // 
            // advancedLabel14
            // 
            this.advancedLabel14.Location = new System.Drawing.Point(4, 979);
            this.advancedLabel14.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel14.Name = "advancedLabel14";
            this.advancedLabel14.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel14.TabIndex = 218;
            this.advancedLabel14.Text = "RotationX";
            this.advancedLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericRotationY
            // 
            this.m_numericRotationY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericRotationY.BackColor = System.Drawing.Color.White;
            this.m_numericRotationY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericRotationY.DecimalPlaces = 10;
            this.m_numericRotationY.DefaultIncrement = null;
            this.m_numericRotationY.Empty = false;
            this.m_numericRotationY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericRotationY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericRotationY.IsIncrementOnMouseWheel = true;
            this.m_numericRotationY.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericRotationY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericRotationY.Location = new System.Drawing.Point(229, 1037);
            this.m_numericRotationY.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericRotationY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericRotationY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericRotationY.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericRotationY.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericRotationY.Name = "m_numericRotationY";
            this.m_numericRotationY.QuickMode = false;
            this.m_numericRotationY.ReadOnly = false;
            this.m_numericRotationY.Size = new System.Drawing.Size(414, 34);
            this.m_numericRotationY.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericRotationY.TabIndex = 221;
            this.m_numericRotationY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericRotationY.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericRotationY.UseUnitsFromSettings = false;
            this.m_numericRotationY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericRotationY.ValueHidden = false;
            this.m_numericRotationY.VisibleButtons = true;
            this.m_numericRotationY.VisibleIncrementButton = true;
            this.m_numericRotationY.VisibleUnit = true;
            this.m_numericRotationY.ValueChanged += new System.EventHandler(this.RotationValueChanged);
            // 
            // advancedLabel15
            // 
            this.advancedLabel15.Location = new System.Drawing.Point(4, 1029);
            this.advancedLabel15.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel15.Name = "advancedLabel15";
            this.advancedLabel15.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel15.TabIndex = 220;
            this.advancedLabel15.Text = "RotationY";
            this.advancedLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericRotationZ
            // 
            this.m_numericRotationZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericRotationZ.BackColor = System.Drawing.Color.White;
            this.m_numericRotationZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericRotationZ.DecimalPlaces = 10;
            this.m_numericRotationZ.DefaultIncrement = null;
            this.m_numericRotationZ.Empty = false;
            this.m_numericRotationZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericRotationZ.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericRotationZ.IsIncrementOnMouseWheel = true;
            this.m_numericRotationZ.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericRotationZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericRotationZ.Location = new System.Drawing.Point(229, 1087);
            this.m_numericRotationZ.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericRotationZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericRotationZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericRotationZ.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericRotationZ.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericRotationZ.Name = "m_numericRotationZ";
            this.m_numericRotationZ.QuickMode = false;
            this.m_numericRotationZ.ReadOnly = false;
            this.m_numericRotationZ.Size = new System.Drawing.Size(414, 34);
            this.m_numericRotationZ.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericRotationZ.TabIndex = 223;
            this.m_numericRotationZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericRotationZ.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericRotationZ.UseUnitsFromSettings = false;
            this.m_numericRotationZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericRotationZ.ValueHidden = false;
            this.m_numericRotationZ.VisibleButtons = true;
            this.m_numericRotationZ.VisibleIncrementButton = true;
            this.m_numericRotationZ.VisibleUnit = true;
            this.m_numericRotationZ.ValueChanged += new System.EventHandler(this.RotationValueChanged);
            // 
            // advancedLabel16
            // 
            this.advancedLabel16.Location = new System.Drawing.Point(4, 1079);
            this.advancedLabel16.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel16.Name = "advancedLabel16";
            this.advancedLabel16.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel16.TabIndex = 222;
            this.advancedLabel16.Text = "RotationZ";
            this.advancedLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericTranslationX
            // 
            this.m_numericTranslationX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericTranslationX.BackColor = System.Drawing.Color.White;
            this.m_numericTranslationX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericTranslationX.DecimalPlaces = 10;
            this.m_numericTranslationX.DefaultIncrement = null;
            this.m_numericTranslationX.Empty = false;
            this.m_numericTranslationX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericTranslationX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericTranslationX.IsIncrementOnMouseWheel = true;
            this.m_numericTranslationX.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericTranslationX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericTranslationX.Location = new System.Drawing.Point(229, 820);
            this.m_numericTranslationX.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericTranslationX.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericTranslationX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericTranslationX.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericTranslationX.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericTranslationX.Name = "m_numericTranslationX";
            this.m_numericTranslationX.QuickMode = false;
            this.m_numericTranslationX.ReadOnly = false;
            this.m_numericTranslationX.Size = new System.Drawing.Size(414, 34);
            this.m_numericTranslationX.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericTranslationX.TabIndex = 213;
            this.m_numericTranslationX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericTranslationX.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericTranslationX.UseUnitsFromSettings = false;
            this.m_numericTranslationX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericTranslationX.ValueHidden = false;
            this.m_numericTranslationX.VisibleButtons = true;
            this.m_numericTranslationX.VisibleIncrementButton = true;
            this.m_numericTranslationX.VisibleUnit = true;
            this.m_numericTranslationX.ValueChanged += new System.EventHandler(this.TranslationValueChanged);
            // 
            // m_labelTranslationX
            // 
            this.m_labelTranslationX.Location = new System.Drawing.Point(4, 812);
            this.m_labelTranslationX.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTranslationX.Name = "m_labelTranslationX";
            this.m_labelTranslationX.Size = new System.Drawing.Size(212, 54);
            this.m_labelTranslationX.TabIndex = 212;
            this.m_labelTranslationX.Text = "TranslationX";
            this.m_labelTranslationX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericTranslationY
            // 
            this.m_numericTranslationY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericTranslationY.BackColor = System.Drawing.Color.White;
            this.m_numericTranslationY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericTranslationY.DecimalPlaces = 10;
            this.m_numericTranslationY.DefaultIncrement = null;
            this.m_numericTranslationY.Empty = false;
            this.m_numericTranslationY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericTranslationY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericTranslationY.IsIncrementOnMouseWheel = true;
            this.m_numericTranslationY.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericTranslationY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericTranslationY.Location = new System.Drawing.Point(229, 870);
            this.m_numericTranslationY.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericTranslationY.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericTranslationY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericTranslationY.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericTranslationY.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericTranslationY.Name = "m_numericTranslationY";
            this.m_numericTranslationY.QuickMode = false;
            this.m_numericTranslationY.ReadOnly = false;
            this.m_numericTranslationY.Size = new System.Drawing.Size(414, 34);
            this.m_numericTranslationY.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericTranslationY.TabIndex = 215;
            this.m_numericTranslationY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericTranslationY.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericTranslationY.UseUnitsFromSettings = false;
            this.m_numericTranslationY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericTranslationY.ValueHidden = false;
            this.m_numericTranslationY.VisibleButtons = true;
            this.m_numericTranslationY.VisibleIncrementButton = true;
            this.m_numericTranslationY.VisibleUnit = true;
            this.m_numericTranslationY.ValueChanged += new System.EventHandler(this.TranslationValueChanged);
            // 
            // m_labelTranslationY
            // 
            this.m_labelTranslationY.Location = new System.Drawing.Point(4, 862);
            this.m_labelTranslationY.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTranslationY.Name = "m_labelTranslationY";
            this.m_labelTranslationY.Size = new System.Drawing.Size(212, 54);
            this.m_labelTranslationY.TabIndex = 214;
            this.m_labelTranslationY.Text = "TranslationY";
            this.m_labelTranslationY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericTranslationZ
            // 
            this.m_numericTranslationZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericTranslationZ.BackColor = System.Drawing.Color.White;
            this.m_numericTranslationZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericTranslationZ.DecimalPlaces = 10;
            this.m_numericTranslationZ.DefaultIncrement = null;
            this.m_numericTranslationZ.Empty = false;
            this.m_numericTranslationZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericTranslationZ.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericTranslationZ.IsIncrementOnMouseWheel = true;
            this.m_numericTranslationZ.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericTranslationZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericTranslationZ.Location = new System.Drawing.Point(229, 920);
            this.m_numericTranslationZ.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericTranslationZ.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericTranslationZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericTranslationZ.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericTranslationZ.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericTranslationZ.Name = "m_numericTranslationZ";
            this.m_numericTranslationZ.QuickMode = false;
            this.m_numericTranslationZ.ReadOnly = false;
            this.m_numericTranslationZ.Size = new System.Drawing.Size(414, 34);
            this.m_numericTranslationZ.SizeButtons = new System.Drawing.Size(32, 34);
            this.m_numericTranslationZ.TabIndex = 217;
            this.m_numericTranslationZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericTranslationZ.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericTranslationZ.UseUnitsFromSettings = false;
            this.m_numericTranslationZ.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericTranslationZ.ValueHidden = false;
            this.m_numericTranslationZ.VisibleButtons = true;
            this.m_numericTranslationZ.VisibleIncrementButton = true;
            this.m_numericTranslationZ.VisibleUnit = true;
            this.m_numericTranslationZ.ValueChanged += new System.EventHandler(this.TranslationValueChanged);
            // 
            // m_labelTranslationZ
            // 
            this.m_labelTranslationZ.Location = new System.Drawing.Point(4, 912);
            this.m_labelTranslationZ.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTranslationZ.Name = "m_labelTranslationZ";
            this.m_labelTranslationZ.Size = new System.Drawing.Size(212, 54);
            this.m_labelTranslationZ.TabIndex = 216;
            this.m_labelTranslationZ.Text = "TranslationZ";
            this.m_labelTranslationZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBoxDrametroObjectTypes
            // 
            this.m_comboBoxDrametroObjectTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBoxDrametroObjectTypes.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxDrametroObjectTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxDrametroObjectTypes.DrawText = true;
            this.m_comboBoxDrametroObjectTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxDrametroObjectTypes.DropDownHeight = 800;
            this.m_comboBoxDrametroObjectTypes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxDrametroObjectTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxDrametroObjectTypes.FormattingEnabled = true;
            this.m_comboBoxDrametroObjectTypes.IntegralHeight = false;
            this.m_comboBoxDrametroObjectTypes.ItemHeight = 28;
            this.m_comboBoxDrametroObjectTypes.ItemImageShift = 0;
            this.m_comboBoxDrametroObjectTypes.ItemTextShift = 0F;
            this.m_comboBoxDrametroObjectTypes.Location = new System.Drawing.Point(234, 181);
            this.m_comboBoxDrametroObjectTypes.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxDrametroObjectTypes.Name = "m_comboBoxDrametroObjectTypes";
            this.m_comboBoxDrametroObjectTypes.Size = new System.Drawing.Size(409, 34);
            this.m_comboBoxDrametroObjectTypes.TabIndex = 225;
            // 
            // m_panelMain
            // 
            this.m_panelMain.AutoScroll = true;
            this.m_panelMain.Controls.Add(this.m_textBox_Objekt_ID);
            this.m_panelMain.Controls.Add(this.m_comboBoxDrametroObjectTypes);
            this.m_panelMain.Controls.Add(this.label3);
            this.m_panelMain.Controls.Add(this.m_numericRotationX);
            this.m_panelMain.Controls.Add(this.m_textBox_InfoText);
            this.m_panelMain.Controls.Add(this.advancedLabel14);
            this.m_panelMain.Controls.Add(this.m_orderInfotext);
            this.m_panelMain.Controls.Add(this.m_numericRotationY);
            this.m_panelMain.Controls.Add(this.m_LabelAuspraegung_Einbauhoehe);
            this.m_panelMain.Controls.Add(this.advancedLabel15);
            this.m_panelMain.Controls.Add(this.m_textBox_Einbauhoehe);
            this.m_panelMain.Controls.Add(this.m_numericRotationZ);
            this.m_panelMain.Controls.Add(this.m_TextBox_Artikelnummer);
            this.m_panelMain.Controls.Add(this.advancedLabel16);
            this.m_panelMain.Controls.Add(this.advancedLabel3);
            this.m_panelMain.Controls.Add(this.m_numericTranslationX);
            this.m_panelMain.Controls.Add(this.advancedLabel1);
            this.m_panelMain.Controls.Add(this.m_labelTranslationX);
            this.m_panelMain.Controls.Add(this.m_textBox_Bezugshoehe);
            this.m_panelMain.Controls.Add(this.m_numericTranslationY);
            this.m_panelMain.Controls.Add(this.advancedLabel2);
            this.m_panelMain.Controls.Add(this.m_labelTranslationY);
            this.m_panelMain.Controls.Add(this.m_textBox_Wandabstand);
            this.m_panelMain.Controls.Add(this.m_numericTranslationZ);
            this.m_panelMain.Controls.Add(this.advancedLabel4);
            this.m_panelMain.Controls.Add(this.m_labelTranslationZ);
            this.m_panelMain.Controls.Add(this.advancedLabel10);
            this.m_panelMain.Controls.Add(this.m_numericGeoSkalierungX);
            this.m_panelMain.Controls.Add(this.m_numericGeoRotationZ);
            this.m_panelMain.Controls.Add(this.advancedLabel7);
            this.m_panelMain.Controls.Add(this.advancedLabel6);
            this.m_panelMain.Controls.Add(this.m_numericGeoSkalierungY);
            this.m_panelMain.Controls.Add(this.m_numericGeoRotationY);
            this.m_panelMain.Controls.Add(this.advancedLabel8);
            this.m_panelMain.Controls.Add(this.advancedLabel5);
            this.m_panelMain.Controls.Add(this.m_numericGeoSkalierungZ);
            this.m_panelMain.Controls.Add(this.m_numericGeoRotationX);
            this.m_panelMain.Controls.Add(this.advancedLabel9);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(683, 1308);
            this.m_panelMain.TabIndex = 226;
            // 
            // DrametroGeoObjectPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_panelMain);
            this.Name = "DrametroGeoObjectPropertiesControl";
            this.Size = new System.Drawing.Size(683, 1308);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericGeoSkalierungX;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel7;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericGeoSkalierungY;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel8;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericGeoSkalierungZ;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel9;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericGeoRotationX;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel5;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericGeoRotationY;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel6;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericGeoRotationZ;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel10;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel4;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Wandabstand;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel2;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Objekt_ID;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Bezugshoehe;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel1;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel3;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Artikelnummer;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Einbauhoehe;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelAuspraegung_Einbauhoehe;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_orderInfotext;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_InfoText;
        private Priteza.Framework.Skin.Controls.AdvancedLabel label3;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericRotationX;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel14;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericRotationY;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel15;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericRotationZ;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel16;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTranslationX;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTranslationX;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTranslationY;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTranslationY;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTranslationZ;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTranslationZ;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxDrametroObjectTypes;
        private System.Windows.Forms.Panel m_panelMain;
    }
}
