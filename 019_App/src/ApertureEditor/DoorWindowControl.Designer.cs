namespace ApertureEditor
{
    partial class DoorWindowControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddWindow;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDeleteWindow;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelThickness;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericThickness;
        private Priteza.Framework.Skin.Controls.NumericUpDownTransparency m_numericTransparency;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTransparency;
        private System.Windows.Forms.SplitContainer m_splitContainerWindowParams;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxWindowMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelWindowMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxWindowShape;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelWindowShape;
        private System.Windows.Forms.SplitContainer m_splitContainerProfileParams;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxProfileMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelProfileMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxProfileShape;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelProfileShape;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericWidth;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelWidth;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericHeight;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelHeight;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericLeftDistance;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelLeftDistance;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericTopDistance;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTopDistance;

        /// <summary>
        ///Clean up any resources being used.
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
            m_buttonAddWindow = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonDeleteWindow = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_labelThickness = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_numericThickness = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            m_numericTransparency = new Priteza.Framework.Skin.Controls.NumericUpDownTransparency();
            m_labelTransparency = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_splitContainerWindowParams = new System.Windows.Forms.SplitContainer();
            m_pictureBoxWindowMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            m_labelWindowMaterial = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_pictureBoxWindowShape = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            m_labelWindowShape = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_splitContainerProfileParams = new System.Windows.Forms.SplitContainer();
            m_pictureBoxProfileMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            m_labelProfileMaterial = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_pictureBoxProfileShape = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            m_labelProfileShape = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_numericWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            m_labelWidth = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_numericHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            m_labelHeight = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_numericLeftDistance = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            m_labelLeftDistance = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_numericTopDistance = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            m_labelTopDistance = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            ((System.ComponentModel.ISupportInitialize)(m_splitContainerWindowParams)).BeginInit();
            m_splitContainerWindowParams.Panel1.SuspendLayout();
            m_splitContainerWindowParams.Panel2.SuspendLayout();
            m_splitContainerWindowParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_pictureBoxWindowMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_pictureBoxWindowShape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_splitContainerProfileParams)).BeginInit();
            m_splitContainerProfileParams.Panel1.SuspendLayout();
            m_splitContainerProfileParams.Panel2.SuspendLayout();
            m_splitContainerProfileParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_pictureBoxProfileMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_pictureBoxProfileShape)).BeginInit();
            SuspendLayout();
            // 
            // m_buttonAddWindow
            // 
            m_buttonAddWindow.AdvancedMode = false;
            m_buttonAddWindow.AutoCheck = false;
            m_buttonAddWindow.BackColor = System.Drawing.Color.Transparent;
            m_buttonAddWindow.BackColorGradient = System.Drawing.Color.White;
            m_buttonAddWindow.BorderStyleLeft = (Priteza.Framework.Skin.Controls.BorderStyles)(0);
            m_buttonAddWindow.BorderStyleRight = (Priteza.Framework.Skin.Controls.BorderStyles)(0);
            m_buttonAddWindow.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonAddWindow.Checked = false;
            m_buttonAddWindow.DarkShadeColor = System.Drawing.Color.FromArgb((168), (155), (140));
            m_buttonAddWindow.Description = "";
            m_buttonAddWindow.DisabledIcon = (System.Drawing.Icon)(null);
            m_buttonAddWindow.ForeColorGradient = System.Drawing.Color.FromArgb((233), (229), (224));
            m_buttonAddWindow.Icon = (System.Drawing.Icon)(null);
            m_buttonAddWindow.IconMouseDown = (System.Drawing.Icon)(null);
            m_buttonAddWindow.IconMouseOver = (System.Drawing.Icon)(null);
            m_buttonAddWindow.Location = new System.Drawing.Point(11, 11);
            m_buttonAddWindow.Name = "m_buttonAddWindow";
            m_buttonAddWindow.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonAddWindow.ShowDialogIndicator = false;
            m_buttonAddWindow.ShowSettingsIndicator = false;
            m_buttonAddWindow.Size = new System.Drawing.Size(96, 36);
            m_buttonAddWindow.Style = (Priteza.Framework.Skin.Controls.ButtonStyles)(4);
            m_buttonAddWindow.TabIndex = 0;
            m_buttonAddWindow.Text = "Add Window...";
            m_buttonAddWindow.TextAntiAlias = false;
            m_buttonAddWindow.TextOffset = 0;
            m_buttonAddWindow.UseVisualStyleBackColor = false;
            m_buttonAddWindow.Click += new System.EventHandler(OnAddWindow);
            // 
            // m_buttonDeleteWindow
            // 
            m_buttonDeleteWindow.AdvancedMode = false;
            m_buttonDeleteWindow.AutoCheck = false;
            m_buttonDeleteWindow.BackColor = System.Drawing.Color.Transparent;
            m_buttonDeleteWindow.BackColorGradient = System.Drawing.Color.White;
            m_buttonDeleteWindow.BorderStyleLeft = (Priteza.Framework.Skin.Controls.BorderStyles)(0);
            m_buttonDeleteWindow.BorderStyleRight = (Priteza.Framework.Skin.Controls.BorderStyles)(0);
            m_buttonDeleteWindow.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonDeleteWindow.Checked = false;
            m_buttonDeleteWindow.DarkShadeColor = System.Drawing.Color.FromArgb((168), (155), (140));
            m_buttonDeleteWindow.Description = "";
            m_buttonDeleteWindow.DisabledIcon = (System.Drawing.Icon)(null);
            m_buttonDeleteWindow.ForeColorGradient = System.Drawing.Color.FromArgb((233), (229), (224));
            m_buttonDeleteWindow.Icon = (System.Drawing.Icon)(null);
            m_buttonDeleteWindow.IconMouseDown = (System.Drawing.Icon)(null);
            m_buttonDeleteWindow.IconMouseOver = (System.Drawing.Icon)(null);
            m_buttonDeleteWindow.Location = new System.Drawing.Point(105, 11);
            m_buttonDeleteWindow.Name = "m_buttonDeleteWindow";
            m_buttonDeleteWindow.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonDeleteWindow.ShowDialogIndicator = false;
            m_buttonDeleteWindow.ShowSettingsIndicator = false;
            m_buttonDeleteWindow.Size = new System.Drawing.Size(88, 36);
            m_buttonDeleteWindow.Style = (Priteza.Framework.Skin.Controls.ButtonStyles)(4);
            m_buttonDeleteWindow.TabIndex = 0;
            m_buttonDeleteWindow.Text = "Delete";
            m_buttonDeleteWindow.TextAntiAlias = false;
            m_buttonDeleteWindow.TextOffset = 0;
            m_buttonDeleteWindow.UseVisualStyleBackColor = false;
            m_buttonDeleteWindow.Click += new System.EventHandler(DeleteWindow_Clicked);
            // 
            // m_labelThickness
            // 
            m_labelThickness.Location = new System.Drawing.Point(84, 222);
            m_labelThickness.Name = "m_labelThickness";
            m_labelThickness.Size = new System.Drawing.Size(133, 29);
            m_labelThickness.TabIndex = 17;
            m_labelThickness.Text = "Thickness";
            m_labelThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericThickness
            // 
            m_numericThickness.BackColor = System.Drawing.Color.White;
            m_numericThickness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericThickness.DecimalPlaces = 1;
            m_numericThickness.Empty = false;
            m_numericThickness.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericThickness.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericThickness.ListIncrement = new decimal[] {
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
            m_numericThickness.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            m_numericThickness.Location = new System.Drawing.Point(223, 224);
            m_numericThickness.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            m_numericThickness.MaximumSize = new System.Drawing.Size(1000, 27);
            m_numericThickness.MeasurementSystem = (Priteza.Framework.Unit.MeasurementSystem)(1);
            m_numericThickness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericThickness.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericThickness.Name = "m_numericThickness";
            m_numericThickness.QuickMode = false;
            m_numericThickness.ReadOnly = false;
            m_numericThickness.Size = new System.Drawing.Size(136, 20);
            m_numericThickness.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericThickness.TabIndex = 18;
            m_numericThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericThickness.UnitID = (Priteza.Framework.Unit.UnitID)(0);
            m_numericThickness.UseUnitsFromSettings = true;
            m_numericThickness.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericThickness.VisibleButtons = true;
            m_numericThickness.VisibleIncrementButton = true;
            m_numericThickness.VisibleUnit = true;
            m_numericThickness.ValueChanged += new System.EventHandler(NumericThickness_ValueChanged);
            // 
            // m_numericTransparency
            // 
            m_numericTransparency.BackColor = System.Drawing.Color.White;
            m_numericTransparency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericTransparency.DecimalPlaces = 1;
            m_numericTransparency.Empty = false;
            m_numericTransparency.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericTransparency.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericTransparency.ListIncrement = new decimal[] {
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
            m_numericTransparency.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            m_numericTransparency.Location = new System.Drawing.Point(223, 257);
            m_numericTransparency.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            m_numericTransparency.MaximumSize = new System.Drawing.Size(1000, 27);
            m_numericTransparency.MeasurementSystem = (Priteza.Framework.Unit.MeasurementSystem)(1);
            m_numericTransparency.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericTransparency.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericTransparency.Name = "m_numericTransparency";
            m_numericTransparency.QuickMode = false;
            m_numericTransparency.ReadOnly = false;
            m_numericTransparency.Size = new System.Drawing.Size(136, 20);
            m_numericTransparency.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericTransparency.TabIndex = 18;
            m_numericTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericTransparency.UnitID = (Priteza.Framework.Unit.UnitID)(0);
            m_numericTransparency.UseUnitsFromSettings = false;
            m_numericTransparency.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericTransparency.VisibleButtons = true;
            m_numericTransparency.VisibleIncrementButton = false;
            m_numericTransparency.VisibleUnit = false;
            m_numericTransparency.ValueChanged += new System.EventHandler(NumericTransparency_ValueChanged);
            // 
            // m_labelTransparency
            // 
            m_labelTransparency.Location = new System.Drawing.Point(84, 255);
            m_labelTransparency.Name = "m_labelTransparency";
            m_labelTransparency.Size = new System.Drawing.Size(133, 29);
            m_labelTransparency.TabIndex = 17;
            m_labelTransparency.Text = "Transparency";
            m_labelTransparency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_splitContainerWindowParams
            // 
            m_splitContainerWindowParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            m_splitContainerWindowParams.IsSplitterFixed = true;
            m_splitContainerWindowParams.Location = new System.Drawing.Point(14, 298);
            m_splitContainerWindowParams.Margin = new System.Windows.Forms.Padding(0);
            m_splitContainerWindowParams.Name = "m_splitContainerWindowParams";
            // 
            // m_splitContainerWindowParams.Panel1
            // 
            m_splitContainerWindowParams.Panel1.Controls.Add(m_pictureBoxWindowMaterial);
            m_splitContainerWindowParams.Panel1.Controls.Add(m_labelWindowMaterial);
            // 
            // m_splitContainerWindowParams.Panel2
            // 
            m_splitContainerWindowParams.Panel2.Controls.Add(m_pictureBoxWindowShape);
            m_splitContainerWindowParams.Panel2.Controls.Add(m_labelWindowShape);
            m_splitContainerWindowParams.Size = new System.Drawing.Size(378, 190);
            m_splitContainerWindowParams.SplitterDistance = 187;
            m_splitContainerWindowParams.SplitterWidth = 1;
            m_splitContainerWindowParams.TabIndex = 31;
            // 
            // m_pictureBoxWindowMaterial
            // 
            m_pictureBoxWindowMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            m_pictureBoxWindowMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            m_pictureBoxWindowMaterial.DarkShadeColor = System.Drawing.Color.FromArgb((168), (155), (140));
            m_pictureBoxWindowMaterial.Location = new System.Drawing.Point(6, 33);
            m_pictureBoxWindowMaterial.MaximumSize = new System.Drawing.Size(1000, 200);
            m_pictureBoxWindowMaterial.Name = "m_pictureBoxWindowMaterial";
            m_pictureBoxWindowMaterial.ShowDialogIndicator = false;
            m_pictureBoxWindowMaterial.ShowSettingsIndicator = false;
            m_pictureBoxWindowMaterial.Size = new System.Drawing.Size(172, 154);
            m_pictureBoxWindowMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            m_pictureBoxWindowMaterial.Style = (Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle)(2);
            m_pictureBoxWindowMaterial.TabIndex = 28;
            m_pictureBoxWindowMaterial.TabStop = false;
            m_pictureBoxWindowMaterial.Click += new System.EventHandler(MaterialBox_Clicked);
            // 
            // m_labelWindowMaterial
            // 
            m_labelWindowMaterial.Location = new System.Drawing.Point(6, 5);
            m_labelWindowMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            m_labelWindowMaterial.Name = "m_labelWindowMaterial";
            m_labelWindowMaterial.Size = new System.Drawing.Size(172, 25);
            m_labelWindowMaterial.TabIndex = 27;
            m_labelWindowMaterial.Text = "Window Material";
            m_labelWindowMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxWindowShape
            // 
            m_pictureBoxWindowShape.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            m_pictureBoxWindowShape.BackColor = System.Drawing.Color.White;
            m_pictureBoxWindowShape.Cursor = System.Windows.Forms.Cursors.Hand;
            m_pictureBoxWindowShape.DarkShadeColor = System.Drawing.Color.FromArgb((168), (155), (140));
            m_pictureBoxWindowShape.Location = new System.Drawing.Point(11, 33);
            m_pictureBoxWindowShape.MaximumSize = new System.Drawing.Size(1000, 300);
            m_pictureBoxWindowShape.Name = "m_pictureBoxWindowShape";
            m_pictureBoxWindowShape.ShowDialogIndicator = false;
            m_pictureBoxWindowShape.ShowSettingsIndicator = false;
            m_pictureBoxWindowShape.Size = new System.Drawing.Size(185, 154);
            m_pictureBoxWindowShape.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            m_pictureBoxWindowShape.Style = (Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle)(2);
            m_pictureBoxWindowShape.TabIndex = 29;
            m_pictureBoxWindowShape.TabStop = false;
            m_pictureBoxWindowShape.Click += new System.EventHandler(OnWindowShapeClicked);
            // 
            // m_labelWindowShape
            // 
            m_labelWindowShape.Location = new System.Drawing.Point(11, 5);
            m_labelWindowShape.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            m_labelWindowShape.Name = "m_labelWindowShape";
            m_labelWindowShape.Size = new System.Drawing.Size(176, 25);
            m_labelWindowShape.TabIndex = 28;
            m_labelWindowShape.Text = "Window Shape";
            m_labelWindowShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_splitContainerProfileParams
            // 
            m_splitContainerProfileParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            m_splitContainerProfileParams.IsSplitterFixed = true;
            m_splitContainerProfileParams.Location = new System.Drawing.Point(14, 488);
            m_splitContainerProfileParams.Margin = new System.Windows.Forms.Padding(0);
            m_splitContainerProfileParams.Name = "m_splitContainerProfileParams";
            // 
            // m_splitContainerProfileParams.Panel1
            // 
            m_splitContainerProfileParams.Panel1.Controls.Add(m_pictureBoxProfileMaterial);
            m_splitContainerProfileParams.Panel1.Controls.Add(m_labelProfileMaterial);
            // 
            // m_splitContainerProfileParams.Panel2
            // 
            m_splitContainerProfileParams.Panel2.Controls.Add(m_pictureBoxProfileShape);
            m_splitContainerProfileParams.Panel2.Controls.Add(m_labelProfileShape);
            m_splitContainerProfileParams.Size = new System.Drawing.Size(378, 190);
            m_splitContainerProfileParams.SplitterDistance = 187;
            m_splitContainerProfileParams.SplitterWidth = 1;
            m_splitContainerProfileParams.TabIndex = 32;
            // 
            // m_pictureBoxProfileMaterial
            // 
            m_pictureBoxProfileMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            m_pictureBoxProfileMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            m_pictureBoxProfileMaterial.DarkShadeColor = System.Drawing.Color.FromArgb((168), (155), (140));
            m_pictureBoxProfileMaterial.Location = new System.Drawing.Point(6, 33);
            m_pictureBoxProfileMaterial.MaximumSize = new System.Drawing.Size(1000, 200);
            m_pictureBoxProfileMaterial.Name = "m_pictureBoxProfileMaterial";
            m_pictureBoxProfileMaterial.ShowDialogIndicator = false;
            m_pictureBoxProfileMaterial.ShowSettingsIndicator = false;
            m_pictureBoxProfileMaterial.Size = new System.Drawing.Size(172, 150);
            m_pictureBoxProfileMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            m_pictureBoxProfileMaterial.Style = (Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle)(2);
            m_pictureBoxProfileMaterial.TabIndex = 28;
            m_pictureBoxProfileMaterial.TabStop = false;
            m_pictureBoxProfileMaterial.Click += new System.EventHandler(ProfileMaterialBox_Clicked);
            // 
            // m_labelProfileMaterial
            // 
            m_labelProfileMaterial.Location = new System.Drawing.Point(6, 5);
            m_labelProfileMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            m_labelProfileMaterial.Name = "m_labelProfileMaterial";
            m_labelProfileMaterial.Size = new System.Drawing.Size(172, 25);
            m_labelProfileMaterial.TabIndex = 27;
            m_labelProfileMaterial.Text = "Profile Material";
            m_labelProfileMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxProfileShape
            // 
            m_pictureBoxProfileShape.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            m_pictureBoxProfileShape.BackColor = System.Drawing.Color.White;
            m_pictureBoxProfileShape.Cursor = System.Windows.Forms.Cursors.Hand;
            m_pictureBoxProfileShape.DarkShadeColor = System.Drawing.Color.FromArgb((168), (155), (140));
            m_pictureBoxProfileShape.Location = new System.Drawing.Point(11, 33);
            m_pictureBoxProfileShape.MaximumSize = new System.Drawing.Size(1000, 300);
            m_pictureBoxProfileShape.Name = "m_pictureBoxProfileShape";
            m_pictureBoxProfileShape.ShowDialogIndicator = false;
            m_pictureBoxProfileShape.ShowSettingsIndicator = false;
            m_pictureBoxProfileShape.Size = new System.Drawing.Size(185, 150);
            m_pictureBoxProfileShape.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            m_pictureBoxProfileShape.Style = (Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle)(2);
            m_pictureBoxProfileShape.TabIndex = 29;
            m_pictureBoxProfileShape.TabStop = false;
            m_pictureBoxProfileShape.Click += new System.EventHandler(OnProfileShapeClicked);
            // 
            // m_labelProfileShape
            // 
            m_labelProfileShape.Location = new System.Drawing.Point(11, 5);
            m_labelProfileShape.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            m_labelProfileShape.Name = "m_labelProfileShape";
            m_labelProfileShape.Size = new System.Drawing.Size(176, 25);
            m_labelProfileShape.TabIndex = 28;
            m_labelProfileShape.Text = "Profile Shape";
            m_labelProfileShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numericWidth
            // 
            m_numericWidth.BackColor = System.Drawing.Color.White;
            m_numericWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericWidth.DecimalPlaces = 1;
            m_numericWidth.Empty = false;
            m_numericWidth.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericWidth.ListIncrement = new decimal[] {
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
            m_numericWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            m_numericWidth.Location = new System.Drawing.Point(223, 77);
            m_numericWidth.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            m_numericWidth.MaximumSize = new System.Drawing.Size(1000, 27);
            m_numericWidth.MeasurementSystem = (Priteza.Framework.Unit.MeasurementSystem)(1);
            m_numericWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericWidth.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericWidth.Name = "m_numericWidth";
            m_numericWidth.QuickMode = false;
            m_numericWidth.ReadOnly = false;
            m_numericWidth.Size = new System.Drawing.Size(136, 20);
            m_numericWidth.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericWidth.TabIndex = 18;
            m_numericWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericWidth.UnitID = (Priteza.Framework.Unit.UnitID)(0);
            m_numericWidth.UseUnitsFromSettings = true;
            m_numericWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericWidth.VisibleButtons = true;
            m_numericWidth.VisibleIncrementButton = true;
            m_numericWidth.VisibleUnit = true;
            m_numericWidth.ValueChanged += new System.EventHandler(NumericWidth_ValueChanged);
            // 
            // m_labelWidth
            // 
            m_labelWidth.Location = new System.Drawing.Point(84, 75);
            m_labelWidth.Name = "m_labelWidth";
            m_labelWidth.Size = new System.Drawing.Size(133, 29);
            m_labelWidth.TabIndex = 17;
            m_labelWidth.Text = "Width";
            m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericHeight
            // 
            m_numericHeight.BackColor = System.Drawing.Color.White;
            m_numericHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericHeight.DecimalPlaces = 1;
            m_numericHeight.Empty = false;
            m_numericHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericHeight.ListIncrement = new decimal[] {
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
            m_numericHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            m_numericHeight.Location = new System.Drawing.Point(223, 110);
            m_numericHeight.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            m_numericHeight.MaximumSize = new System.Drawing.Size(1000, 27);
            m_numericHeight.MeasurementSystem = (Priteza.Framework.Unit.MeasurementSystem)(1);
            m_numericHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericHeight.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericHeight.Name = "m_numericHeight";
            m_numericHeight.QuickMode = false;
            m_numericHeight.ReadOnly = false;
            m_numericHeight.Size = new System.Drawing.Size(136, 20);
            m_numericHeight.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericHeight.TabIndex = 18;
            m_numericHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericHeight.UnitID = (Priteza.Framework.Unit.UnitID)(0);
            m_numericHeight.UseUnitsFromSettings = true;
            m_numericHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericHeight.VisibleButtons = true;
            m_numericHeight.VisibleIncrementButton = true;
            m_numericHeight.VisibleUnit = true;
            m_numericHeight.ValueChanged += new System.EventHandler(NumericHeight_ValueChanged);
            // 
            // m_labelHeight
            // 
            m_labelHeight.Location = new System.Drawing.Point(84, 108);
            m_labelHeight.Name = "m_labelHeight";
            m_labelHeight.Size = new System.Drawing.Size(133, 29);
            m_labelHeight.TabIndex = 17;
            m_labelHeight.Text = "Height";
            m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericLeftDistance
            // 
            m_numericLeftDistance.BackColor = System.Drawing.Color.White;
            m_numericLeftDistance.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericLeftDistance.DecimalPlaces = 1;
            m_numericLeftDistance.Empty = false;
            m_numericLeftDistance.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericLeftDistance.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericLeftDistance.ListIncrement = new decimal[] {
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
            m_numericLeftDistance.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            m_numericLeftDistance.Location = new System.Drawing.Point(223, 143);
            m_numericLeftDistance.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            m_numericLeftDistance.MaximumSize = new System.Drawing.Size(1000, 27);
            m_numericLeftDistance.MeasurementSystem = (Priteza.Framework.Unit.MeasurementSystem)(1);
            m_numericLeftDistance.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericLeftDistance.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericLeftDistance.Name = "m_numericLeftDistance";
            m_numericLeftDistance.QuickMode = false;
            m_numericLeftDistance.ReadOnly = false;
            m_numericLeftDistance.Size = new System.Drawing.Size(136, 20);
            m_numericLeftDistance.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericLeftDistance.TabIndex = 18;
            m_numericLeftDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericLeftDistance.UnitID = (Priteza.Framework.Unit.UnitID)(0);
            m_numericLeftDistance.UseUnitsFromSettings = true;
            m_numericLeftDistance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericLeftDistance.VisibleButtons = true;
            m_numericLeftDistance.VisibleIncrementButton = true;
            m_numericLeftDistance.VisibleUnit = true;
            m_numericLeftDistance.ValueChanged += new System.EventHandler(NumericLeftDistance_ValueChanged);
            // 
            // m_labelLeftDistance
            // 
            m_labelLeftDistance.Location = new System.Drawing.Point(84, 141);
            m_labelLeftDistance.Name = "m_labelLeftDistance";
            m_labelLeftDistance.Size = new System.Drawing.Size(133, 29);
            m_labelLeftDistance.TabIndex = 17;
            m_labelLeftDistance.Text = "Left Distance";
            m_labelLeftDistance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericTopDistance
            // 
            m_numericTopDistance.BackColor = System.Drawing.Color.White;
            m_numericTopDistance.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_numericTopDistance.DecimalPlaces = 1;
            m_numericTopDistance.Empty = false;
            m_numericTopDistance.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericTopDistance.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericTopDistance.ListIncrement = new decimal[] {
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
            m_numericTopDistance.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            m_numericTopDistance.Location = new System.Drawing.Point(223, 176);
            m_numericTopDistance.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            m_numericTopDistance.MaximumSize = new System.Drawing.Size(1000, 27);
            m_numericTopDistance.MeasurementSystem = (Priteza.Framework.Unit.MeasurementSystem)(1);
            m_numericTopDistance.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericTopDistance.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericTopDistance.Name = "m_numericTopDistance";
            m_numericTopDistance.QuickMode = false;
            m_numericTopDistance.ReadOnly = false;
            m_numericTopDistance.Size = new System.Drawing.Size(136, 20);
            m_numericTopDistance.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericTopDistance.TabIndex = 18;
            m_numericTopDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            m_numericTopDistance.UnitID = (Priteza.Framework.Unit.UnitID)(0);
            m_numericTopDistance.UseUnitsFromSettings = true;
            m_numericTopDistance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericTopDistance.VisibleButtons = true;
            m_numericTopDistance.VisibleIncrementButton = true;
            m_numericTopDistance.VisibleUnit = true;
            m_numericTopDistance.ValueChanged += new System.EventHandler(NumericTopDistance_ValueChanged);
            // 
            // m_labelTopDistance
            // 
            m_labelTopDistance.Location = new System.Drawing.Point(84, 174);
            m_labelTopDistance.Name = "m_labelTopDistance";
            m_labelTopDistance.Size = new System.Drawing.Size(133, 29);
            m_labelTopDistance.TabIndex = 17;
            m_labelTopDistance.Text = "Top Distance";
            m_labelTopDistance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DoorWindowControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF((6F), (13F));
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(m_splitContainerProfileParams);
            Controls.Add(m_splitContainerWindowParams);
            Controls.Add(m_labelTransparency);
            Controls.Add(m_numericTransparency);
            Controls.Add(m_labelTopDistance);
            Controls.Add(m_labelLeftDistance);
            Controls.Add(m_labelHeight);
            Controls.Add(m_labelWidth);
            Controls.Add(m_numericTopDistance);
            Controls.Add(m_numericLeftDistance);
            Controls.Add(m_numericHeight);
            Controls.Add(m_labelThickness);
            Controls.Add(m_numericWidth);
            Controls.Add(m_numericThickness);
            Controls.Add(m_buttonDeleteWindow);
            Controls.Add(m_buttonAddWindow);
            Name = "DoorWindowControl";
            Size = new System.Drawing.Size(400, 794);
            m_splitContainerWindowParams.Panel1.ResumeLayout(false);
            m_splitContainerWindowParams.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(m_splitContainerWindowParams)).EndInit();
            m_splitContainerWindowParams.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(m_pictureBoxWindowMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_pictureBoxWindowShape)).EndInit();
            m_splitContainerProfileParams.Panel1.ResumeLayout(false);
            m_splitContainerProfileParams.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(m_splitContainerProfileParams)).EndInit();
            m_splitContainerProfileParams.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(m_pictureBoxProfileMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_pictureBoxProfileShape)).EndInit();
            ResumeLayout(false);
        }
        #endregion

    }
}
