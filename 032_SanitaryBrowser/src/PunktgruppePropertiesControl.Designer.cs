namespace SanitaryBrowser
{
    partial class PunktgruppePropertiesControl
    {
        private System.ComponentModel.IContainer components = null;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericVektor1X;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel7;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericVektor1Y;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel8;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericVektor1Z;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel9;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTranslationX;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTranslationX;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTranslationY;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTranslationY;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTranslationZ;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTranslationZ;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel3;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Punktgruppe_ID;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelVarVersion;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Punkt_INFOTEXT;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_PunktTyp;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_Label_Type;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_orderInfotext;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxInfo_Description;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericVektor2X;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel1;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericVektor2Y;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel2;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericVektor2Z;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel4;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel5;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Pin_Soket;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel6;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_PunktTyp_INFOTEXT;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel10;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Verknuepfung;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel11;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Wechselgruppe;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel12;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_VarAuswahl;
        private System.Windows.Forms.Panel m_panelMain;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonShowPunktConnection;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_numericVektor1X = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel7 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericVektor1Y = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel8 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericVektor1Z = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel9 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericTranslationX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelTranslationX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericTranslationY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelTranslationY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericTranslationZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelTranslationZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBox_Punktgruppe_ID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_LabelVarVersion = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBox_Punkt_INFOTEXT = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBox_PunktTyp = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_Label_Type = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_orderInfotext = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxInfo_Description = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_numericVektor2X = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericVektor2Y = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericVektor2Z = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.advancedLabel4 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel5 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Pin_Soket = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel6 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_PunktTyp_INFOTEXT = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel10 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Verknuepfung = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel11 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBox_Wechselgruppe = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel12 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_VarAuswahl = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_buttonShowPunktConnection = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_numericVektor1X
            // 
            this.m_numericVektor1X.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericVektor1X.BackColor = System.Drawing.Color.White;
            this.m_numericVektor1X.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericVektor1X.DecimalPlaces = 10;
            this.m_numericVektor1X.DefaultIncrement = null;
            this.m_numericVektor1X.Empty = false;
            this.m_numericVektor1X.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericVektor1X.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericVektor1X.IsIncrementOnMouseWheel = true;
            this.m_numericVektor1X.ListIncrement = new decimal[] {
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
            this.m_numericVektor1X.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericVektor1X.Location = new System.Drawing.Point(235, 693);
            this.m_numericVektor1X.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericVektor1X.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericVektor1X.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericVektor1X.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericVektor1X.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericVektor1X.Name = "m_numericVektor1X";
            this.m_numericVektor1X.QuickMode = false;
            this.m_numericVektor1X.ReadOnly = false;
            this.m_numericVektor1X.Size = new System.Drawing.Size(415, 32);
            this.m_numericVektor1X.SizeButtons = new System.Drawing.Size(64, 32);
            this.m_numericVektor1X.TabIndex = 177;
            this.m_numericVektor1X.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericVektor1X.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericVektor1X.UseUnitsFromSettings = false;
            this.m_numericVektor1X.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericVektor1X.ValueHidden = false;
            this.m_numericVektor1X.VisibleButtons = true;
            this.m_numericVektor1X.VisibleIncrementButton = true;
            this.m_numericVektor1X.VisibleUnit = true;
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.Location = new System.Drawing.Point(10, 685);
            this.advancedLabel7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel7.Name = "advancedLabel7";
            this.advancedLabel7.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel7.TabIndex = 176;
            this.advancedLabel7.Text = "Vektor1 X";
            this.advancedLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericVektor1Y
            // 
            this.m_numericVektor1Y.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericVektor1Y.BackColor = System.Drawing.Color.White;
            this.m_numericVektor1Y.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericVektor1Y.DecimalPlaces = 10;
            this.m_numericVektor1Y.DefaultIncrement = null;
            this.m_numericVektor1Y.Empty = false;
            this.m_numericVektor1Y.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericVektor1Y.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericVektor1Y.IsIncrementOnMouseWheel = true;
            this.m_numericVektor1Y.ListIncrement = new decimal[] {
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
            this.m_numericVektor1Y.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericVektor1Y.Location = new System.Drawing.Point(235, 743);
            this.m_numericVektor1Y.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericVektor1Y.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericVektor1Y.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericVektor1Y.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericVektor1Y.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericVektor1Y.Name = "m_numericVektor1Y";
            this.m_numericVektor1Y.QuickMode = false;
            this.m_numericVektor1Y.ReadOnly = false;
            this.m_numericVektor1Y.Size = new System.Drawing.Size(415, 32);
            this.m_numericVektor1Y.SizeButtons = new System.Drawing.Size(64, 32);
            this.m_numericVektor1Y.TabIndex = 179;
            this.m_numericVektor1Y.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericVektor1Y.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericVektor1Y.UseUnitsFromSettings = false;
            this.m_numericVektor1Y.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericVektor1Y.ValueHidden = false;
            this.m_numericVektor1Y.VisibleButtons = true;
            this.m_numericVektor1Y.VisibleIncrementButton = true;
            this.m_numericVektor1Y.VisibleUnit = true;
            // 
            // advancedLabel8
            // 
            this.advancedLabel8.Location = new System.Drawing.Point(10, 735);
            this.advancedLabel8.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel8.Name = "advancedLabel8";
            this.advancedLabel8.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel8.TabIndex = 178;
            this.advancedLabel8.Text = "Vektor1 Y";
            this.advancedLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericVektor1Z
            // 
            this.m_numericVektor1Z.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericVektor1Z.BackColor = System.Drawing.Color.White;
            this.m_numericVektor1Z.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericVektor1Z.DecimalPlaces = 10;
            this.m_numericVektor1Z.DefaultIncrement = null;
            this.m_numericVektor1Z.Empty = false;
            this.m_numericVektor1Z.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericVektor1Z.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericVektor1Z.IsIncrementOnMouseWheel = true;
            this.m_numericVektor1Z.ListIncrement = new decimal[] {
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
            this.m_numericVektor1Z.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericVektor1Z.Location = new System.Drawing.Point(235, 793);
            this.m_numericVektor1Z.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericVektor1Z.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericVektor1Z.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericVektor1Z.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericVektor1Z.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericVektor1Z.Name = "m_numericVektor1Z";
            this.m_numericVektor1Z.QuickMode = false;
            this.m_numericVektor1Z.ReadOnly = false;
            this.m_numericVektor1Z.Size = new System.Drawing.Size(415, 32);
            this.m_numericVektor1Z.SizeButtons = new System.Drawing.Size(64, 32);
            this.m_numericVektor1Z.TabIndex = 181;
            this.m_numericVektor1Z.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericVektor1Z.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericVektor1Z.UseUnitsFromSettings = false;
            this.m_numericVektor1Z.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericVektor1Z.ValueHidden = false;
            this.m_numericVektor1Z.VisibleButtons = true;
            this.m_numericVektor1Z.VisibleIncrementButton = true;
            this.m_numericVektor1Z.VisibleUnit = true;
            // 
            // advancedLabel9
            // 
            this.advancedLabel9.Location = new System.Drawing.Point(10, 785);
            this.advancedLabel9.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel9.Name = "advancedLabel9";
            this.advancedLabel9.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel9.TabIndex = 180;
            this.advancedLabel9.Text = "Vektor1 Z";
            this.advancedLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.m_numericTranslationX.ListIncrement = new decimal[] {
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
            this.m_numericTranslationX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericTranslationX.Location = new System.Drawing.Point(235, 511);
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
            this.m_numericTranslationX.Size = new System.Drawing.Size(415, 32);
            this.m_numericTranslationX.SizeButtons = new System.Drawing.Size(64, 32);
            this.m_numericTranslationX.TabIndex = 165;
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
            // 
            // m_labelTranslationX
            // 
            this.m_labelTranslationX.Location = new System.Drawing.Point(10, 503);
            this.m_labelTranslationX.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTranslationX.Name = "m_labelTranslationX";
            this.m_labelTranslationX.Size = new System.Drawing.Size(212, 54);
            this.m_labelTranslationX.TabIndex = 164;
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
            this.m_numericTranslationY.ListIncrement = new decimal[] {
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
            this.m_numericTranslationY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericTranslationY.Location = new System.Drawing.Point(235, 561);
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
            this.m_numericTranslationY.Size = new System.Drawing.Size(415, 32);
            this.m_numericTranslationY.SizeButtons = new System.Drawing.Size(64, 32);
            this.m_numericTranslationY.TabIndex = 167;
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
            // 
            // m_labelTranslationY
            // 
            this.m_labelTranslationY.Location = new System.Drawing.Point(10, 553);
            this.m_labelTranslationY.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTranslationY.Name = "m_labelTranslationY";
            this.m_labelTranslationY.Size = new System.Drawing.Size(212, 54);
            this.m_labelTranslationY.TabIndex = 166;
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
            this.m_numericTranslationZ.ListIncrement = new decimal[] {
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
            this.m_numericTranslationZ.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericTranslationZ.Location = new System.Drawing.Point(235, 611);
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
            this.m_numericTranslationZ.Size = new System.Drawing.Size(415, 32);
            this.m_numericTranslationZ.SizeButtons = new System.Drawing.Size(64, 32);
            this.m_numericTranslationZ.TabIndex = 169;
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
            // 
            // m_labelTranslationZ
            // 
            this.m_labelTranslationZ.Location = new System.Drawing.Point(10, 603);
            this.m_labelTranslationZ.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTranslationZ.Name = "m_labelTranslationZ";
            this.m_labelTranslationZ.Size = new System.Drawing.Size(212, 54);
            this.m_labelTranslationZ.TabIndex = 168;
            this.m_labelTranslationZ.Text = "TranslationZ";
            this.m_labelTranslationZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel3.Location = new System.Drawing.Point(6, 27);
            this.advancedLabel3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(220, 39);
            this.advancedLabel3.TabIndex = 163;
            this.advancedLabel3.Text = "Punktgruppe_ID";
            this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_Punktgruppe_ID
            // 
            this.m_TextBox_Punktgruppe_ID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBox_Punktgruppe_ID.DrawHover = true;
            this.m_TextBox_Punktgruppe_ID.Location = new System.Drawing.Point(235, 30);
            this.m_TextBox_Punktgruppe_ID.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_Punktgruppe_ID.Name = "m_TextBox_Punktgruppe_ID";
            this.m_TextBox_Punktgruppe_ID.Size = new System.Drawing.Size(415, 31);
            this.m_TextBox_Punktgruppe_ID.TabIndex = 162;
            // 
            // m_LabelVarVersion
            // 
            this.m_LabelVarVersion.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelVarVersion.Location = new System.Drawing.Point(6, 178);
            this.m_LabelVarVersion.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelVarVersion.Name = "m_LabelVarVersion";
            this.m_LabelVarVersion.Size = new System.Drawing.Size(220, 37);
            this.m_LabelVarVersion.TabIndex = 157;
            this.m_LabelVarVersion.Text = "Punkt INFOTEXT";
            this.m_LabelVarVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_Punkt_INFOTEXT
            // 
            this.m_TextBox_Punkt_INFOTEXT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBox_Punkt_INFOTEXT.DrawHover = true;
            this.m_TextBox_Punkt_INFOTEXT.Location = new System.Drawing.Point(235, 178);
            this.m_TextBox_Punkt_INFOTEXT.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_Punkt_INFOTEXT.Name = "m_TextBox_Punkt_INFOTEXT";
            this.m_TextBox_Punkt_INFOTEXT.Size = new System.Drawing.Size(415, 31);
            this.m_TextBox_Punkt_INFOTEXT.TabIndex = 156;
            // 
            // m_textBox_PunktTyp
            // 
            this.m_textBox_PunktTyp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_PunktTyp.DrawHover = true;
            this.m_textBox_PunktTyp.Location = new System.Drawing.Point(235, 128);
            this.m_textBox_PunktTyp.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_PunktTyp.Name = "m_textBox_PunktTyp";
            this.m_textBox_PunktTyp.Size = new System.Drawing.Size(415, 31);
            this.m_textBox_PunktTyp.TabIndex = 149;
            // 
            // m_Label_Type
            // 
            this.m_Label_Type.BackColor = System.Drawing.Color.Transparent;
            this.m_Label_Type.Location = new System.Drawing.Point(6, 128);
            this.m_Label_Type.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_Label_Type.Name = "m_Label_Type";
            this.m_Label_Type.Size = new System.Drawing.Size(220, 31);
            this.m_Label_Type.TabIndex = 151;
            this.m_Label_Type.Text = "PunktTyp";
            this.m_Label_Type.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_orderInfotext
            // 
            this.m_orderInfotext.BackColor = System.Drawing.Color.Transparent;
            this.m_orderInfotext.Location = new System.Drawing.Point(6, 74);
            this.m_orderInfotext.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_orderInfotext.Name = "m_orderInfotext";
            this.m_orderInfotext.Size = new System.Drawing.Size(220, 39);
            this.m_orderInfotext.TabIndex = 150;
            this.m_orderInfotext.Text = "Description";
            this.m_orderInfotext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxInfo_Description
            // 
            this.m_textBoxInfo_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxInfo_Description.DrawHover = true;
            this.m_textBoxInfo_Description.Location = new System.Drawing.Point(235, 78);
            this.m_textBoxInfo_Description.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxInfo_Description.Name = "m_textBoxInfo_Description";
            this.m_textBoxInfo_Description.Size = new System.Drawing.Size(415, 31);
            this.m_textBoxInfo_Description.TabIndex = 148;
            // 
            // m_numericVektor2X
            // 
            this.m_numericVektor2X.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericVektor2X.BackColor = System.Drawing.Color.White;
            this.m_numericVektor2X.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericVektor2X.DecimalPlaces = 10;
            this.m_numericVektor2X.DefaultIncrement = null;
            this.m_numericVektor2X.Empty = false;
            this.m_numericVektor2X.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericVektor2X.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericVektor2X.IsIncrementOnMouseWheel = true;
            this.m_numericVektor2X.ListIncrement = new decimal[] {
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
            this.m_numericVektor2X.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericVektor2X.Location = new System.Drawing.Point(235, 866);
            this.m_numericVektor2X.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericVektor2X.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericVektor2X.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericVektor2X.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericVektor2X.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericVektor2X.Name = "m_numericVektor2X";
            this.m_numericVektor2X.QuickMode = false;
            this.m_numericVektor2X.ReadOnly = false;
            this.m_numericVektor2X.Size = new System.Drawing.Size(415, 32);
            this.m_numericVektor2X.SizeButtons = new System.Drawing.Size(64, 32);
            this.m_numericVektor2X.TabIndex = 183;
            this.m_numericVektor2X.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericVektor2X.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericVektor2X.UseUnitsFromSettings = false;
            this.m_numericVektor2X.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericVektor2X.ValueHidden = false;
            this.m_numericVektor2X.VisibleButtons = true;
            this.m_numericVektor2X.VisibleIncrementButton = true;
            this.m_numericVektor2X.VisibleUnit = true;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.Location = new System.Drawing.Point(10, 858);
            this.advancedLabel1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel1.TabIndex = 182;
            this.advancedLabel1.Text = "Vektor2 X";
            this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericVektor2Y
            // 
            this.m_numericVektor2Y.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericVektor2Y.BackColor = System.Drawing.Color.White;
            this.m_numericVektor2Y.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericVektor2Y.DecimalPlaces = 10;
            this.m_numericVektor2Y.DefaultIncrement = null;
            this.m_numericVektor2Y.Empty = false;
            this.m_numericVektor2Y.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericVektor2Y.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericVektor2Y.IsIncrementOnMouseWheel = true;
            this.m_numericVektor2Y.ListIncrement = new decimal[] {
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
            this.m_numericVektor2Y.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericVektor2Y.Location = new System.Drawing.Point(235, 916);
            this.m_numericVektor2Y.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericVektor2Y.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericVektor2Y.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericVektor2Y.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericVektor2Y.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericVektor2Y.Name = "m_numericVektor2Y";
            this.m_numericVektor2Y.QuickMode = false;
            this.m_numericVektor2Y.ReadOnly = false;
            this.m_numericVektor2Y.Size = new System.Drawing.Size(415, 32);
            this.m_numericVektor2Y.SizeButtons = new System.Drawing.Size(64, 32);
            this.m_numericVektor2Y.TabIndex = 185;
            this.m_numericVektor2Y.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericVektor2Y.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericVektor2Y.UseUnitsFromSettings = false;
            this.m_numericVektor2Y.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericVektor2Y.ValueHidden = false;
            this.m_numericVektor2Y.VisibleButtons = true;
            this.m_numericVektor2Y.VisibleIncrementButton = true;
            this.m_numericVektor2Y.VisibleUnit = true;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.Location = new System.Drawing.Point(10, 908);
            this.advancedLabel2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel2.TabIndex = 184;
            this.advancedLabel2.Text = "Vektor2 Y";
            this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericVektor2Z
            // 
            this.m_numericVektor2Z.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericVektor2Z.BackColor = System.Drawing.Color.White;
            this.m_numericVektor2Z.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericVektor2Z.DecimalPlaces = 10;
            this.m_numericVektor2Z.DefaultIncrement = null;
            this.m_numericVektor2Z.Empty = false;
            this.m_numericVektor2Z.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericVektor2Z.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericVektor2Z.IsIncrementOnMouseWheel = true;
            this.m_numericVektor2Z.ListIncrement = new decimal[] {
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
            this.m_numericVektor2Z.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericVektor2Z.Location = new System.Drawing.Point(235, 966);
            this.m_numericVektor2Z.Margin = new System.Windows.Forms.Padding(6);
            this.m_numericVektor2Z.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericVektor2Z.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericVektor2Z.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.m_numericVektor2Z.MinimumSize = new System.Drawing.Size(0, 32);
            this.m_numericVektor2Z.Name = "m_numericVektor2Z";
            this.m_numericVektor2Z.QuickMode = false;
            this.m_numericVektor2Z.ReadOnly = false;
            this.m_numericVektor2Z.Size = new System.Drawing.Size(415, 32);
            this.m_numericVektor2Z.SizeButtons = new System.Drawing.Size(64, 32);
            this.m_numericVektor2Z.TabIndex = 187;
            this.m_numericVektor2Z.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericVektor2Z.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericVektor2Z.UseUnitsFromSettings = false;
            this.m_numericVektor2Z.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericVektor2Z.ValueHidden = false;
            this.m_numericVektor2Z.VisibleButtons = true;
            this.m_numericVektor2Z.VisibleIncrementButton = true;
            this.m_numericVektor2Z.VisibleUnit = true;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.Location = new System.Drawing.Point(10, 958);
            this.advancedLabel4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(212, 54);
            this.advancedLabel4.TabIndex = 186;
            this.advancedLabel4.Text = "Vektor2 Z";
            this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel5.Location = new System.Drawing.Point(6, 239);
            this.advancedLabel5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(220, 37);
            this.advancedLabel5.TabIndex = 189;
            this.advancedLabel5.Text = "Pin/Soket";
            this.advancedLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Pin_Soket
            // 
            this.m_textBox_Pin_Soket.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Pin_Soket.DrawHover = true;
            this.m_textBox_Pin_Soket.Location = new System.Drawing.Point(235, 239);
            this.m_textBox_Pin_Soket.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Pin_Soket.Name = "m_textBox_Pin_Soket";
            this.m_textBox_Pin_Soket.Size = new System.Drawing.Size(415, 31);
            this.m_textBox_Pin_Soket.TabIndex = 188;
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel6.Location = new System.Drawing.Point(6, 287);
            this.advancedLabel6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(220, 37);
            this.advancedLabel6.TabIndex = 191;
            this.advancedLabel6.Text = "PunktTyp INFOTEXT";
            this.advancedLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_PunktTyp_INFOTEXT
            // 
            this.m_textBox_PunktTyp_INFOTEXT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_PunktTyp_INFOTEXT.DrawHover = true;
            this.m_textBox_PunktTyp_INFOTEXT.Location = new System.Drawing.Point(235, 290);
            this.m_textBox_PunktTyp_INFOTEXT.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_PunktTyp_INFOTEXT.Name = "m_textBox_PunktTyp_INFOTEXT";
            this.m_textBox_PunktTyp_INFOTEXT.Size = new System.Drawing.Size(415, 31);
            this.m_textBox_PunktTyp_INFOTEXT.TabIndex = 190;
            // 
            // advancedLabel10
            // 
            this.advancedLabel10.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel10.Location = new System.Drawing.Point(6, 340);
            this.advancedLabel10.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel10.Name = "advancedLabel10";
            this.advancedLabel10.Size = new System.Drawing.Size(220, 37);
            this.advancedLabel10.TabIndex = 193;
            this.advancedLabel10.Text = "Verknuepfung";
            this.advancedLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Verknuepfung
            // 
            this.m_textBox_Verknuepfung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Verknuepfung.DrawHover = true;
            this.m_textBox_Verknuepfung.Location = new System.Drawing.Point(235, 342);
            this.m_textBox_Verknuepfung.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Verknuepfung.Name = "m_textBox_Verknuepfung";
            this.m_textBox_Verknuepfung.Size = new System.Drawing.Size(415, 31);
            this.m_textBox_Verknuepfung.TabIndex = 192;
            // 
            // advancedLabel11
            // 
            this.advancedLabel11.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel11.Location = new System.Drawing.Point(6, 390);
            this.advancedLabel11.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel11.Name = "advancedLabel11";
            this.advancedLabel11.Size = new System.Drawing.Size(220, 37);
            this.advancedLabel11.TabIndex = 195;
            this.advancedLabel11.Text = "Wechselgruppe";
            this.advancedLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_Wechselgruppe
            // 
            this.m_TextBox_Wechselgruppe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBox_Wechselgruppe.DrawHover = true;
            this.m_TextBox_Wechselgruppe.Location = new System.Drawing.Point(235, 392);
            this.m_TextBox_Wechselgruppe.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_Wechselgruppe.Name = "m_TextBox_Wechselgruppe";
            this.m_TextBox_Wechselgruppe.Size = new System.Drawing.Size(415, 31);
            this.m_TextBox_Wechselgruppe.TabIndex = 194;
            // 
            // advancedLabel12
            // 
            this.advancedLabel12.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel12.Location = new System.Drawing.Point(6, 442);
            this.advancedLabel12.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel12.Name = "advancedLabel12";
            this.advancedLabel12.Size = new System.Drawing.Size(220, 37);
            this.advancedLabel12.TabIndex = 197;
            this.advancedLabel12.Text = "VarAuswahl";
            this.advancedLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_VarAuswahl
            // 
            this.m_textBox_VarAuswahl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_VarAuswahl.DrawHover = true;
            this.m_textBox_VarAuswahl.Location = new System.Drawing.Point(235, 444);
            this.m_textBox_VarAuswahl.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_VarAuswahl.Name = "m_textBox_VarAuswahl";
            this.m_textBox_VarAuswahl.Size = new System.Drawing.Size(415, 31);
            this.m_textBox_VarAuswahl.TabIndex = 196;
            // 
            // m_panelMain
            // 
            this.m_panelMain.AutoScroll = true;
            this.m_panelMain.Controls.Add(this.m_buttonShowPunktConnection);
            this.m_panelMain.Controls.Add(this.m_TextBox_Punktgruppe_ID);
            this.m_panelMain.Controls.Add(this.advancedLabel12);
            this.m_panelMain.Controls.Add(this.m_textBoxInfo_Description);
            this.m_panelMain.Controls.Add(this.m_textBox_VarAuswahl);
            this.m_panelMain.Controls.Add(this.m_orderInfotext);
            this.m_panelMain.Controls.Add(this.advancedLabel11);
            this.m_panelMain.Controls.Add(this.m_Label_Type);
            this.m_panelMain.Controls.Add(this.m_TextBox_Wechselgruppe);
            this.m_panelMain.Controls.Add(this.m_textBox_PunktTyp);
            this.m_panelMain.Controls.Add(this.advancedLabel10);
            this.m_panelMain.Controls.Add(this.m_TextBox_Punkt_INFOTEXT);
            this.m_panelMain.Controls.Add(this.m_textBox_Verknuepfung);
            this.m_panelMain.Controls.Add(this.m_LabelVarVersion);
            this.m_panelMain.Controls.Add(this.advancedLabel6);
            this.m_panelMain.Controls.Add(this.advancedLabel3);
            this.m_panelMain.Controls.Add(this.m_textBox_PunktTyp_INFOTEXT);
            this.m_panelMain.Controls.Add(this.m_labelTranslationZ);
            this.m_panelMain.Controls.Add(this.advancedLabel5);
            this.m_panelMain.Controls.Add(this.m_numericTranslationZ);
            this.m_panelMain.Controls.Add(this.m_textBox_Pin_Soket);
            this.m_panelMain.Controls.Add(this.m_labelTranslationY);
            this.m_panelMain.Controls.Add(this.m_numericVektor2X);
            this.m_panelMain.Controls.Add(this.m_numericTranslationY);
            this.m_panelMain.Controls.Add(this.advancedLabel1);
            this.m_panelMain.Controls.Add(this.m_labelTranslationX);
            this.m_panelMain.Controls.Add(this.m_numericVektor2Y);
            this.m_panelMain.Controls.Add(this.m_numericTranslationX);
            this.m_panelMain.Controls.Add(this.advancedLabel2);
            this.m_panelMain.Controls.Add(this.advancedLabel9);
            this.m_panelMain.Controls.Add(this.m_numericVektor2Z);
            this.m_panelMain.Controls.Add(this.m_numericVektor1Z);
            this.m_panelMain.Controls.Add(this.advancedLabel4);
            this.m_panelMain.Controls.Add(this.advancedLabel8);
            this.m_panelMain.Controls.Add(this.m_numericVektor1X);
            this.m_panelMain.Controls.Add(this.m_numericVektor1Y);
            this.m_panelMain.Controls.Add(this.advancedLabel7);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(685, 1165);
            this.m_panelMain.TabIndex = 198;
            // 
            // m_buttonShowPunktConnection
            // 
            this.m_buttonShowPunktConnection.ActiveTextColor = false;
            this.m_buttonShowPunktConnection.AdvancedMode = false;
            this.m_buttonShowPunktConnection.AutoCheck = false;
            this.m_buttonShowPunktConnection.AutoScaleIcon = false;
            this.m_buttonShowPunktConnection.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowPunktConnection.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonShowPunktConnection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonShowPunktConnection.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowPunktConnection.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowPunktConnection.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonShowPunktConnection.Checked = false;
            this.m_buttonShowPunktConnection.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonShowPunktConnection.Description = "";
            this.m_buttonShowPunktConnection.DisabledIcon = null;
            this.m_buttonShowPunktConnection.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonShowPunktConnection.Icon = null;
            this.m_buttonShowPunktConnection.IconMouseDown = null;
            this.m_buttonShowPunktConnection.IconMouseOver = null;
            this.m_buttonShowPunktConnection.Id = null;
            this.m_buttonShowPunktConnection.IgnoreSkin = false;
            this.m_buttonShowPunktConnection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonShowPunktConnection.Location = new System.Drawing.Point(171, 1061);
            this.m_buttonShowPunktConnection.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonShowPunktConnection.Name = "m_buttonShowPunktConnection";
            this.m_buttonShowPunktConnection.OneLine = false;
            this.m_buttonShowPunktConnection.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonShowPunktConnection.ShowDialogIndicator = false;
            this.m_buttonShowPunktConnection.ShowMenuIndicator = false;
            this.m_buttonShowPunktConnection.ShowSettingsIndicator = false;
            this.m_buttonShowPunktConnection.Size = new System.Drawing.Size(338, 83);
            this.m_buttonShowPunktConnection.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Function;
            this.m_buttonShowPunktConnection.TabIndex = 198;
            this.m_buttonShowPunktConnection.Text = "Show Punkt Connection";
            this.m_buttonShowPunktConnection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonShowPunktConnection.TextAntiAlias = false;
            this.m_buttonShowPunktConnection.TextOffset = 0;
            this.m_buttonShowPunktConnection.UseOverline = false;
            this.m_buttonShowPunktConnection.UseRightLine = false;
            this.m_buttonShowPunktConnection.UseVisualStyleBackColor = false;
            this.m_buttonShowPunktConnection.Click += new System.EventHandler(this.m_buttonShowPunktConnection_Click);
            // 
            // DrametroPunktgruppePropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelMain);
            this.Name = "DrametroPunktgruppePropertiesControl";
            this.Size = new System.Drawing.Size(685, 1165);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
