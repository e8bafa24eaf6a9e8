namespace Priteza.Framework.UI
{
	partial class TransformObjectToolBar
	{
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_numericAngle = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_numericLength = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_labelAngle = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelLength = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_buttonInsert = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonConvertToLine = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonConvertToQuad = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonRemove = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonLinearize = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_radioSegmentsLength = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
			this.m_radioSegmentsNumber = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
			this.m_separator1 = new Priteza.Framework.Skin.Controls.VerticalSeparator();
			this.m_numericSegmentsNumber = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_numericSegmentsLength = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_panel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_panelFreeConstructionProperties = new System.Windows.Forms.Panel();
			this.m_buttonConvertToArc = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonSwitchMode = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_panelSegmentation = new System.Windows.Forms.Panel();
			this.m_panel.SuspendLayout();
			this.m_panelSegmentation.SuspendLayout();
			this.m_panelFreeConstructionProperties.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_numericAngle
			// 
			this.m_numericAngle.BackColor = System.Drawing.Color.White;
			this.m_numericAngle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericAngle.DecimalPlaces = 1;
			this.m_numericAngle.Empty = false;
			this.m_numericAngle.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericAngle.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericAngle.ListIncrement = new decimal[] {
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
            30,
            0,
            0,
            0}),
        new decimal(new int[] {
            45,
            0,
            0,
            0}),
        new decimal(new int[] {
            90,
            0,
            0,
            0})};
			this.m_numericAngle.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this.m_numericAngle.Location = new System.Drawing.Point(336, 30);
			this.m_numericAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
			this.m_numericAngle.MeasurementSystem = Unit.MeasurementSystem.Metric;
			this.m_numericAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
			this.m_numericAngle.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericAngle.Name = "m_numericAngle";
			this.m_numericAngle.QuickMode = false;
			this.m_numericAngle.ReadOnly = false;
			this.m_numericAngle.Size = new System.Drawing.Size(113, 20);
			this.m_numericAngle.SizeButtons = new System.Drawing.Size(15, 18);
			this.m_numericAngle.TabIndex = 7;
			this.m_numericAngle.TabStop = false;
			this.m_numericAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericAngle.UnitID = Unit.UnitID.none;
			this.m_numericAngle.UseUnitsFromSettings = false;
			this.m_numericAngle.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericAngle.VisibleButtons = true;
			this.m_numericAngle.VisibleIncrementButton = true;
			this.m_numericAngle.VisibleUnit = false;
			this.m_numericAngle.ValueChanged += new System.EventHandler(this.OnAngleValueChanged);
			// 
			// m_numericLength
			// 
			this.m_numericLength.BackColor = System.Drawing.Color.White;
			this.m_numericLength.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericLength.DecimalPlaces = 1;
			this.m_numericLength.Empty = false;
			this.m_numericLength.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericLength.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericLength.ListIncrement = new decimal[] {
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
			this.m_numericLength.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this.m_numericLength.Location = new System.Drawing.Point(336, 6);
			this.m_numericLength.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.m_numericLength.MeasurementSystem = Unit.MeasurementSystem.Metric;
			this.m_numericLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericLength.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericLength.Name = "m_numericLength";
			this.m_numericLength.QuickMode = false;
			this.m_numericLength.ReadOnly = false;
			this.m_numericLength.Size = new System.Drawing.Size(113, 20);
			this.m_numericLength.SizeButtons = new System.Drawing.Size(15, 18);
			this.m_numericLength.TabIndex = 6;
			this.m_numericLength.TabStop = false;
			this.m_numericLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericLength.UnitID = Unit.UnitID.none;
			this.m_numericLength.UseUnitsFromSettings = true;
			this.m_numericLength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericLength.VisibleButtons = true;
			this.m_numericLength.VisibleIncrementButton = true;
			this.m_numericLength.VisibleUnit = true;
			this.m_numericLength.ValueChanged += new System.EventHandler(this.OnLengthValueChanged);
			// 
			// m_labelAngle
			// 
			this.m_labelAngle.Location = new System.Drawing.Point(272, 30);
			this.m_labelAngle.Name = "m_labelAngle";
			this.m_labelAngle.Size = new System.Drawing.Size(56, 18);
			this.m_labelAngle.TabIndex = 5;
			this.m_labelAngle.Text = "Angle";
			this.m_labelAngle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelLength
			// 
			this.m_labelLength.Location = new System.Drawing.Point(272, 6);
			this.m_labelLength.Name = "m_labelLength";
			this.m_labelLength.Size = new System.Drawing.Size(56, 18);
			this.m_labelLength.TabIndex = 4;
			this.m_labelLength.Text = "Length";
			this.m_labelLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_buttonInsert
			// 
			this.m_buttonInsert.AdvancedMode = true;
			this.m_buttonInsert.AutoCheck = false;
			this.m_buttonInsert.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonInsert.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonInsert.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonInsert.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonInsert.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonInsert.Checked = false;
			this.m_buttonInsert.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonInsert.Description = "Insert node";
			this.m_buttonInsert.DisabledIcon = null;
			this.m_buttonInsert.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonInsert.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonInsert.Icon = null;
			this.m_buttonInsert.IconMouseDown = null;
			this.m_buttonInsert.IconMouseOver = null;
			this.m_buttonInsert.IgnoreSkin = false;
			this.m_buttonInsert.Location = new System.Drawing.Point(8, 6);
			this.m_buttonInsert.Name = "m_buttonInsert";
			this.m_buttonInsert.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonInsert.ShowDialogIndicator = false;
			this.m_buttonInsert.ShowSettingsIndicator = false;
			this.m_buttonInsert.Size = new System.Drawing.Size(48, 48);
			this.m_buttonInsert.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
			this.m_buttonInsert.TabIndex = 0;
			this.m_buttonInsert.TabStop = false;
			this.m_buttonInsert.Text = "Insert";
			this.m_buttonInsert.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonInsert.TextAntiAlias = false;
			this.m_buttonInsert.TextOffset = 0;
			this.m_buttonInsert.UseVisualStyleBackColor = false;
			this.m_buttonInsert.Click += new System.EventHandler(this.OnInsert);
			// 
			// m_buttonConvertToLine
			// 
			this.m_buttonConvertToLine.AdvancedMode = true;
			this.m_buttonConvertToLine.AutoCheck = false;
			this.m_buttonConvertToLine.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonConvertToLine.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonConvertToLine.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonConvertToLine.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonConvertToLine.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonConvertToLine.Checked = false;
			this.m_buttonConvertToLine.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonConvertToLine.Description = "Convert to line";
			this.m_buttonConvertToLine.DisabledIcon = null;
			this.m_buttonConvertToLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonConvertToLine.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonConvertToLine.Icon = null;
			this.m_buttonConvertToLine.IconMouseDown = null;
			this.m_buttonConvertToLine.IconMouseOver = null;
			this.m_buttonConvertToLine.IgnoreSkin = false;
			this.m_buttonConvertToLine.Location = new System.Drawing.Point(160, 6);
			this.m_buttonConvertToLine.Name = "m_buttonConvertToLine";
			this.m_buttonConvertToLine.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonConvertToLine.ShowDialogIndicator = false;
			this.m_buttonConvertToLine.ShowSettingsIndicator = false;
			this.m_buttonConvertToLine.Size = new System.Drawing.Size(56, 48);
			this.m_buttonConvertToLine.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
			this.m_buttonConvertToLine.TabIndex = 3;
			this.m_buttonConvertToLine.TabStop = false;
			this.m_buttonConvertToLine.Text = "to Line";
			this.m_buttonConvertToLine.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonConvertToLine.TextAntiAlias = false;
			this.m_buttonConvertToLine.TextOffset = 0;
			this.m_buttonConvertToLine.UseVisualStyleBackColor = false;
			this.m_buttonConvertToLine.Click += new System.EventHandler(this.OnConvertToLineClick);
			// 
			// m_buttonConvertToQuad
			// 
			this.m_buttonConvertToQuad.AdvancedMode = true;
			this.m_buttonConvertToQuad.AutoCheck = false;
			this.m_buttonConvertToQuad.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonConvertToQuad.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonConvertToQuad.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonConvertToQuad.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonConvertToQuad.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonConvertToQuad.Checked = false;
			this.m_buttonConvertToQuad.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonConvertToQuad.Description = "Convert to curve";
			this.m_buttonConvertToQuad.DisabledIcon = null;
			this.m_buttonConvertToQuad.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonConvertToQuad.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonConvertToQuad.Icon = null;
			this.m_buttonConvertToQuad.IconMouseDown = null;
			this.m_buttonConvertToQuad.IconMouseOver = null;
			this.m_buttonConvertToQuad.IgnoreSkin = false;
			this.m_buttonConvertToQuad.Location = new System.Drawing.Point(104, 6);
			this.m_buttonConvertToQuad.Name = "m_buttonConvertToQuad";
			this.m_buttonConvertToQuad.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonConvertToQuad.ShowDialogIndicator = false;
			this.m_buttonConvertToQuad.ShowSettingsIndicator = false;
			this.m_buttonConvertToQuad.Size = new System.Drawing.Size(56, 48);
			this.m_buttonConvertToQuad.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
			this.m_buttonConvertToQuad.TabIndex = 2;
			this.m_buttonConvertToQuad.TabStop = false;
			this.m_buttonConvertToQuad.Text = "to Curve";
			this.m_buttonConvertToQuad.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonConvertToQuad.TextAntiAlias = false;
			this.m_buttonConvertToQuad.TextOffset = 0;
			this.m_buttonConvertToQuad.UseVisualStyleBackColor = false;
			this.m_buttonConvertToQuad.Click += new System.EventHandler(this.OnConvertToQuadClick);
			// 
			// m_buttonRemove
			// 
			this.m_buttonRemove.AdvancedMode = true;
			this.m_buttonRemove.AutoCheck = false;
			this.m_buttonRemove.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonRemove.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonRemove.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonRemove.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonRemove.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonRemove.Checked = false;
			this.m_buttonRemove.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonRemove.Description = "Remove node";
			this.m_buttonRemove.DisabledIcon = null;
			this.m_buttonRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonRemove.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonRemove.Icon = null;
			this.m_buttonRemove.IconMouseDown = null;
			this.m_buttonRemove.IconMouseOver = null;
			this.m_buttonRemove.IgnoreSkin = false;
			this.m_buttonRemove.Location = new System.Drawing.Point(56, 6);
			this.m_buttonRemove.Name = "m_buttonRemove";
			this.m_buttonRemove.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonRemove.ShowDialogIndicator = false;
			this.m_buttonRemove.ShowSettingsIndicator = false;
			this.m_buttonRemove.Size = new System.Drawing.Size(48, 48);
			this.m_buttonRemove.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
			this.m_buttonRemove.TabIndex = 1;
			this.m_buttonRemove.TabStop = false;
			this.m_buttonRemove.Text = "Remove";
			this.m_buttonRemove.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonRemove.TextAntiAlias = false;
			this.m_buttonRemove.TextOffset = 0;
			this.m_buttonRemove.UseVisualStyleBackColor = false;
			this.m_buttonRemove.Click += new System.EventHandler(this.OnRemove);
			// 
			// m_buttonLinearize
			// 
			this.m_buttonLinearize.AdvancedMode = true;
			this.m_buttonLinearize.AutoCheck = false;
			this.m_buttonLinearize.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonLinearize.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonLinearize.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonLinearize.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonLinearize.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonLinearize.Checked = false;
			this.m_buttonLinearize.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonLinearize.Description = "Segmentation";
			this.m_buttonLinearize.DisabledIcon = null;
			this.m_buttonLinearize.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonLinearize.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonLinearize.Icon = null;
			this.m_buttonLinearize.IconMouseDown = null;
			this.m_buttonLinearize.IconMouseOver = null;
			this.m_buttonLinearize.IgnoreSkin = false;
			this.m_buttonLinearize.Location = new System.Drawing.Point(8, 6);
			this.m_buttonLinearize.Name = "m_buttonLinearize";
			this.m_buttonLinearize.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonLinearize.ShowDialogIndicator = false;
			this.m_buttonLinearize.ShowSettingsIndicator = false;
			this.m_buttonLinearize.Size = new System.Drawing.Size(77, 44);
			this.m_buttonLinearize.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
			this.m_buttonLinearize.TabIndex = 3;
			this.m_buttonLinearize.TabStop = false;
			this.m_buttonLinearize.Text = "Segmentation";
			this.m_buttonLinearize.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonLinearize.TextAntiAlias = false;
			this.m_buttonLinearize.TextOffset = 0;
			this.m_buttonLinearize.UseVisualStyleBackColor = false;
			this.m_buttonLinearize.Click += new System.EventHandler(this.Linearize);
			// 
			// m_radioSegmentsLength
			// 
			this.m_radioSegmentsLength.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_radioSegmentsLength.Checked = true;
			this.m_radioSegmentsLength.Location = new System.Drawing.Point(92, 7);
			this.m_radioSegmentsLength.Name = "m_radioSegmentsLength";
			this.m_radioSegmentsLength.Size = new System.Drawing.Size(72, 24);
			this.m_radioSegmentsLength.TabIndex = 8;
			this.m_radioSegmentsLength.TabStop = true;
			this.m_radioSegmentsLength.Text = "Length";
			this.m_radioSegmentsLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_radioSegmentsLength.CheckedChanged += new System.EventHandler(this.OnChooseSegmentType);
			// 
			// m_radioSegmentsNumber
			// 
			this.m_radioSegmentsNumber.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_radioSegmentsNumber.Location = new System.Drawing.Point(92, 29);
			this.m_radioSegmentsNumber.Name = "m_radioSegmentsNumber";
			this.m_radioSegmentsNumber.Size = new System.Drawing.Size(72, 24);
			this.m_radioSegmentsNumber.TabIndex = 8;
			this.m_radioSegmentsNumber.Text = "Number";
			this.m_radioSegmentsNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_radioSegmentsNumber.CheckedChanged += new System.EventHandler(this.OnChooseSegmentType);
			// 
			// m_separator1
			// 
			this.m_separator1.DarkColor = System.Drawing.Color.Black;
			this.m_separator1.Location = new System.Drawing.Point(0, 0);
			this.m_separator1.Name = "m_separator1";
			this.m_separator1.Size = new System.Drawing.Size(6, 65);
			this.m_separator1.TabIndex = 9;
			// 
			// m_numericSegmentsNumber
			// 
			this.m_numericSegmentsNumber.BackColor = System.Drawing.Color.White;
			this.m_numericSegmentsNumber.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericSegmentsNumber.DecimalPlaces = 1;
			this.m_numericSegmentsNumber.Empty = false;
			this.m_numericSegmentsNumber.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericSegmentsNumber.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericSegmentsNumber.ListIncrement = new decimal[] {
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
			this.m_numericSegmentsNumber.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this.m_numericSegmentsNumber.Location = new System.Drawing.Point(172, 32);
			this.m_numericSegmentsNumber.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.m_numericSegmentsNumber.MeasurementSystem = Unit.MeasurementSystem.Metric;
			this.m_numericSegmentsNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericSegmentsNumber.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericSegmentsNumber.Name = "m_numericSegmentsNumber";
			this.m_numericSegmentsNumber.QuickMode = true;
			this.m_numericSegmentsNumber.ReadOnly = false;
			this.m_numericSegmentsNumber.Size = new System.Drawing.Size(56, 20);
			this.m_numericSegmentsNumber.SizeButtons = new System.Drawing.Size(17, 18);
			this.m_numericSegmentsNumber.TabIndex = 11;
			this.m_numericSegmentsNumber.TabStop = false;
			this.m_numericSegmentsNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericSegmentsNumber.UnitID = Unit.UnitID.none;
			this.m_numericSegmentsNumber.UseUnitsFromSettings = false;
			this.m_numericSegmentsNumber.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.m_numericSegmentsNumber.VisibleButtons = false;
			this.m_numericSegmentsNumber.VisibleIncrementButton = true;
			this.m_numericSegmentsNumber.VisibleUnit = false;
			this.m_numericSegmentsNumber.TextChanged += new System.EventHandler(this.OnSegmentsNumberChanged);
			// 
			// m_numericSegmentsLength
			// 
			this.m_numericSegmentsLength.BackColor = System.Drawing.Color.White;
			this.m_numericSegmentsLength.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericSegmentsLength.DecimalPlaces = 1;
			this.m_numericSegmentsLength.Empty = false;
			this.m_numericSegmentsLength.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericSegmentsLength.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericSegmentsLength.ListIncrement = new decimal[] {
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
			this.m_numericSegmentsLength.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
			this.m_numericSegmentsLength.Location = new System.Drawing.Point(172, 8);
			this.m_numericSegmentsLength.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.m_numericSegmentsLength.MeasurementSystem = Unit.MeasurementSystem.Metric;
			this.m_numericSegmentsLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericSegmentsLength.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericSegmentsLength.Name = "m_numericSegmentsLength";
			this.m_numericSegmentsLength.QuickMode = true;
			this.m_numericSegmentsLength.ReadOnly = false;
			this.m_numericSegmentsLength.Size = new System.Drawing.Size(56, 20);
			this.m_numericSegmentsLength.SizeButtons = new System.Drawing.Size(17, 18);
			this.m_numericSegmentsLength.TabIndex = 10;
			this.m_numericSegmentsLength.TabStop = false;
			this.m_numericSegmentsLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericSegmentsLength.UnitID = Unit.UnitID.none;
			this.m_numericSegmentsLength.UseUnitsFromSettings = true;
			this.m_numericSegmentsLength.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
			this.m_numericSegmentsLength.VisibleButtons = false;
			this.m_numericSegmentsLength.VisibleIncrementButton = true;
			this.m_numericSegmentsLength.VisibleUnit = true;
			this.m_numericSegmentsLength.TextChanged += new System.EventHandler(this.m_numericSegmentsLength_TextChanged);
			// 
			// m_panel
			// 
			this.m_panel.BackColor = System.Drawing.Color.LightSalmon;
			this.m_panel.Controls.Add(this.m_buttonSwitchMode);
			this.m_panel.Controls.Add(this.m_panelSegmentation);
			this.m_panel.Controls.Add(this.m_panelFreeConstructionProperties);
			this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel.Location = new System.Drawing.Point(0, 0);
			this.m_panel.Name = "m_panel";
			this.m_panel.Size = new System.Drawing.Size(820, 62);
			this.m_panel.TabIndex = 12;
			// 
			// m_panelFreeConstructionProperties
			// 
			this.m_panelFreeConstructionProperties.Controls.Add(this.m_buttonInsert);
			this.m_panelFreeConstructionProperties.Controls.Add(this.m_labelLength);
			this.m_panelFreeConstructionProperties.Controls.Add(this.m_labelAngle);
			this.m_panelFreeConstructionProperties.Controls.Add(this.m_numericLength);
			this.m_panelFreeConstructionProperties.Controls.Add(this.m_numericAngle);
			this.m_panelFreeConstructionProperties.Controls.Add(this.m_buttonRemove);
			this.m_panelFreeConstructionProperties.Controls.Add(this.m_buttonConvertToQuad);
			this.m_panelFreeConstructionProperties.Controls.Add(this.m_buttonConvertToArc);
			this.m_panelFreeConstructionProperties.Controls.Add(this.m_buttonConvertToLine);
			this.m_panelFreeConstructionProperties.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelFreeConstructionProperties.Location = new System.Drawing.Point(0, 0);
			this.m_panelFreeConstructionProperties.Margin = new System.Windows.Forms.Padding(0);
			this.m_panelFreeConstructionProperties.Name = "m_panelFreeConstructionProperties";
			this.m_panelFreeConstructionProperties.Size = new System.Drawing.Size(452, 62);
			this.m_panelFreeConstructionProperties.TabIndex = 13;
			// 
			// m_buttonConvertToArc
			// 
			this.m_buttonConvertToArc.AdvancedMode = true;
			this.m_buttonConvertToArc.AutoCheck = false;
			this.m_buttonConvertToArc.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonConvertToArc.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonConvertToArc.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonConvertToArc.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonConvertToArc.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonConvertToArc.Checked = false;
			this.m_buttonConvertToArc.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonConvertToArc.Description = "Convert to Arc";
			this.m_buttonConvertToArc.DisabledIcon = null;
			this.m_buttonConvertToArc.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonConvertToArc.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonConvertToArc.Icon = null;
			this.m_buttonConvertToArc.IconMouseDown = null;
			this.m_buttonConvertToArc.IconMouseOver = null;
			this.m_buttonConvertToArc.IgnoreSkin = false;
			this.m_buttonConvertToArc.Location = new System.Drawing.Point(216, 6);
			this.m_buttonConvertToArc.Name = "m_buttonConvertToArc";
			this.m_buttonConvertToArc.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonConvertToArc.ShowDialogIndicator = false;
			this.m_buttonConvertToArc.ShowSettingsIndicator = false;
			this.m_buttonConvertToArc.Size = new System.Drawing.Size(56, 48);
			this.m_buttonConvertToArc.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
			this.m_buttonConvertToArc.TabIndex = 3;
			this.m_buttonConvertToArc.TabStop = false;
			this.m_buttonConvertToArc.Text = "to Arc";
			this.m_buttonConvertToArc.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonConvertToArc.TextAntiAlias = false;
			this.m_buttonConvertToArc.TextOffset = 0;
			this.m_buttonConvertToArc.UseVisualStyleBackColor = false;
			this.m_buttonConvertToArc.Click += new System.EventHandler(this.OnConvertToArcClick);
			// 
			// m_buttonSwitchMode
			// 
			this.m_buttonSwitchMode.AdvancedMode = true;
			this.m_buttonSwitchMode.AutoCheck = false;
			this.m_buttonSwitchMode.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonSwitchMode.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonSwitchMode.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonSwitchMode.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonSwitchMode.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonSwitchMode.Checked = false;
			this.m_buttonSwitchMode.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonSwitchMode.Description = "Switch editing mode";
			this.m_buttonSwitchMode.DisabledIcon = null;
			this.m_buttonSwitchMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonSwitchMode.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonSwitchMode.Icon = null;
			this.m_buttonSwitchMode.IconMouseDown = null;
			this.m_buttonSwitchMode.IconMouseOver = null;
			this.m_buttonSwitchMode.IgnoreSkin = false;
			this.m_buttonSwitchMode.Location = new System.Drawing.Point(692, 6);
			this.m_buttonSwitchMode.Name = "m_buttonSwitchMode";
			this.m_buttonSwitchMode.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonSwitchMode.ShowDialogIndicator = false;
			this.m_buttonSwitchMode.ShowSettingsIndicator = false;
			this.m_buttonSwitchMode.Size = new System.Drawing.Size(120, 44);
			this.m_buttonSwitchMode.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
			this.m_buttonSwitchMode.TabIndex = 12;
			this.m_buttonSwitchMode.TabStop = false;
			this.m_buttonSwitchMode.Text = "Switch Editing Mode";
			this.m_buttonSwitchMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonSwitchMode.TextAntiAlias = false;
			this.m_buttonSwitchMode.TextOffset = 0;
			this.m_buttonSwitchMode.UseVisualStyleBackColor = false;
			this.m_buttonSwitchMode.Click += new System.EventHandler(this.SwitchEditingMode);
			// 
			// m_panelSegmentation
			// 
			this.m_panelSegmentation.Controls.Add(this.m_numericSegmentsNumber);
			this.m_panelSegmentation.Controls.Add(this.m_radioSegmentsNumber);
			this.m_panelSegmentation.Controls.Add(this.m_separator1);
			this.m_panelSegmentation.Controls.Add(this.m_radioSegmentsLength);
			this.m_panelSegmentation.Controls.Add(this.m_buttonLinearize);
			this.m_panelSegmentation.Controls.Add(this.m_numericSegmentsLength);
			this.m_panelSegmentation.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelSegmentation.Location = new System.Drawing.Point(452, 0);
			this.m_panelSegmentation.Margin = new System.Windows.Forms.Padding(0);
			this.m_panelSegmentation.Name = "m_panelSegmentation";
			this.m_panelSegmentation.Size = new System.Drawing.Size(231, 62);
			this.m_panelSegmentation.TabIndex = 12;
			// 
			// TransformObjectToolBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_panel);
			this.Location = new System.Drawing.Point(5, 50);
			this.Name = "TransformObjectToolBar";
			this.Size = new System.Drawing.Size(820, 62);
			this.m_panel.ResumeLayout(false);
			this.m_panelSegmentation.ResumeLayout(false);
			this.m_panelFreeConstructionProperties.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		public Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericAngle;
		public Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericLength;
		public Priteza.Framework.Skin.Controls.AdvancedLabel m_labelAngle;
		public Priteza.Framework.Skin.Controls.AdvancedLabel m_labelLength;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonInsert;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonConvertToLine;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonConvertToQuad;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRemove;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonLinearize;
		private Priteza.Framework.Skin.Controls.VerticalSeparator m_separator1;
		private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioSegmentsLength;
		private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioSegmentsNumber;
		public Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericSegmentsNumber;
		public Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericSegmentsLength;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_panel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSwitchMode;
		private System.Windows.Forms.Panel m_panelFreeConstructionProperties;
		private System.Windows.Forms.Panel m_panelSegmentation;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonConvertToArc;
	}
}
