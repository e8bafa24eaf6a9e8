namespace App.Apertures
{
	partial class AdvancedLightSettingsControl
	{
		private System.ComponentModel.IContainer components = null;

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
			this.components = new System.ComponentModel.Container();
			this.m_panelSpecialSettings = new System.Windows.Forms.Panel();
			this.m_groupBoxSpecialSettings = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_labelSourceLength = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelColor = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_numericSourceLength = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_labelSourceRadius = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_numericSourceRadius = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_checkBoxUseRecessedLightSource = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_checkBoxGiSource = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_checkBoxShowSpecularHighlights = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_checkBoxVisible = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_groupBoxPortalLightSettings = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_labelTransparencyIntensityHigh = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelTransparencyColor = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelTransparencyIntensityLow = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_colorTransparencyColor = new Priteza.Framework.Skin.Controls.ColorIndicator();
			this.m_buttonChangeColor = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_trackBarTransparencyIntensity = new Priteza.Framework.Skin.Controls.CustomTrackBar();
			this.m_labelIntensity = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_buttonChangeTransparencyColor = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_groupBoxIesMap = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_openIesLibraryButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_comboBoxIes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
			this.m_pictureBoxIes = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
			this.m_panelTop = new System.Windows.Forms.Panel();
			this.m_groupBoxCommon = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_comboBoxTemperature = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
			this.m_checkBoxUseTemperature = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_color = new Priteza.Framework.Skin.Controls.ColorIndicator();
			this.m_checkBoxDropShadow = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_panelBottom = new System.Windows.Forms.Panel();
			this.m_panelSpecialSettings.SuspendLayout();
			this.m_groupBoxSpecialSettings.SuspendLayout();
			this.m_groupBoxPortalLightSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarTransparencyIntensity)).BeginInit();
			this.m_groupBoxIesMap.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxIes)).BeginInit();
			this.m_panelTop.SuspendLayout();
			this.m_groupBoxCommon.SuspendLayout();
			this.m_panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelSpecialSettings
			// 
			this.m_panelSpecialSettings.Controls.Add(this.m_groupBoxSpecialSettings);
			this.m_panelSpecialSettings.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelSpecialSettings.Location = new System.Drawing.Point(0, 0);
			this.m_panelSpecialSettings.Name = "m_panelSpecialSettings";
			this.m_panelSpecialSettings.Size = new System.Drawing.Size(260, 354);
			this.m_panelSpecialSettings.TabIndex = 30;
			// 
			// m_groupBoxSpecialSettings
			// 
			this.m_groupBoxSpecialSettings.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_groupBoxSpecialSettings.BoldHeader = true;
			this.m_groupBoxSpecialSettings.BottomBorderImage = null;
			this.m_groupBoxSpecialSettings.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxSpecialSettings.Checked = false;
			this.m_groupBoxSpecialSettings.Controls.Add(this.m_labelSourceLength);
			this.m_groupBoxSpecialSettings.Controls.Add(this.m_numericSourceLength);
			this.m_groupBoxSpecialSettings.Controls.Add(this.m_labelSourceRadius);
			this.m_groupBoxSpecialSettings.Controls.Add(this.m_numericSourceRadius);
			this.m_groupBoxSpecialSettings.Controls.Add(this.m_checkBoxUseRecessedLightSource);
			this.m_groupBoxSpecialSettings.Controls.Add(this.m_checkBoxGiSource);
			this.m_groupBoxSpecialSettings.Controls.Add(this.m_checkBoxShowSpecularHighlights);
			this.m_groupBoxSpecialSettings.Controls.Add(this.m_checkBoxVisible);
			this.m_groupBoxSpecialSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_groupBoxSpecialSettings.DrawLeftLine = false;
			this.m_groupBoxSpecialSettings.Location = new System.Drawing.Point(0, 0);
			this.m_groupBoxSpecialSettings.Name = "m_sgroupBoxSpecialSettings";
			this.m_groupBoxSpecialSettings.Size = new System.Drawing.Size(260, 354);
			this.m_groupBoxSpecialSettings.TabIndex = 35;
			this.m_groupBoxSpecialSettings.TabStop = false;
			this.m_groupBoxSpecialSettings.Text = "Special Settings";
			this.m_groupBoxSpecialSettings.TextLocationX = 16;
			this.m_groupBoxSpecialSettings.TextLocationY = 10;
			this.m_groupBoxSpecialSettings.TopBorderImage = null;
			this.m_groupBoxSpecialSettings.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxSpecialSettings.VisibleCheckbox = false;
			// 
			// m_labelSourceLength
			// 
			this.m_labelSourceLength.Location = new System.Drawing.Point(21, 153);
			this.m_labelSourceLength.Name = "m_labelSourceLength";
			this.m_labelSourceLength.Size = new System.Drawing.Size(222, 17);
			this.m_labelSourceLength.TabIndex = 43;
			this.m_labelSourceLength.Text = "Source length";
			// 
			// m_numericSourceLength
			// 
			this.m_numericSourceLength.BackColor = System.Drawing.Color.White;
			this.m_numericSourceLength.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericSourceLength.DecimalPlaces = 2;
			this.m_numericSourceLength.Empty = false;
			this.m_numericSourceLength.Increment = new decimal(new int[] { 10, 0, 0, 0 });
			this.m_numericSourceLength.IncrementImperial = new decimal(new int[] { 10, 0, 0, 0 });
			this.m_numericSourceLength.IsIncrementOnMouseWheel = true;
			this.m_numericSourceLength.ListIncrement = new decimal[] {
				new decimal(new int[] { 1, 0, 0, 65536 }),
				new decimal(new int[] { 5, 0, 0, 65536 }),
				new decimal(new int[] { 1, 0, 0, 0 }),
				new decimal(new int[] { 5, 0, 0, 0 }),
				new decimal(new int[] { 10, 0, 0, 0 }),
				new decimal(new int[] { 50, 0, 0, 0 }),
				new decimal(new int[] { 100, 0, 0, 0 })};
			this.m_numericSourceLength.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""};
			this.m_numericSourceLength.Location = new System.Drawing.Point(51, 173);
			this.m_numericSourceLength.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.m_numericSourceLength.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericSourceLength.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericSourceLength.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericSourceLength.Name = "m_numericSourceLength";
			this.m_numericSourceLength.QuickMode = false;
			this.m_numericSourceLength.ReadOnly = false;
			this.m_numericSourceLength.Size = new System.Drawing.Size(139, 20);
			this.m_numericSourceLength.SizeButtons = new System.Drawing.Size(24, 20);
			this.m_numericSourceLength.TabIndex = 42;
			this.m_numericSourceLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericSourceLength.UnitID = Priteza.Framework.Unit.UnitID.None;
			this.m_numericSourceLength.UseUnitsFromSettings = false;
			this.m_numericSourceLength.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericSourceLength.ValueHidden = false;
			this.m_numericSourceLength.VisibleButtons = true;
			this.m_numericSourceLength.VisibleIncrementButton = true;
			this.m_numericSourceLength.VisibleUnit = true;
			this.m_numericSourceLength.ValueChanged += new System.EventHandler(this.OnChangeSourceLength);
			// 
			// m_labelSourceRadius
			// 
			this.m_labelSourceRadius.Location = new System.Drawing.Point(21, 108);
			this.m_labelSourceRadius.Name = "m_labelSourceRadius";
			this.m_labelSourceRadius.Size = new System.Drawing.Size(222, 17);
			this.m_labelSourceRadius.TabIndex = 41;
			this.m_labelSourceRadius.Text = "Source radius";
			// 
			// m_numericSourceRadius
			// 
			this.m_numericSourceRadius.BackColor = System.Drawing.Color.White;
			this.m_numericSourceRadius.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericSourceRadius.DecimalPlaces = 2;
			this.m_numericSourceRadius.Empty = false;
			this.m_numericSourceRadius.Increment = new decimal(new int[] { 10, 0, 0, 0 });
			this.m_numericSourceRadius.IncrementImperial = new decimal(new int[] { 10, 0, 0, 0 });
			this.m_numericSourceRadius.IsIncrementOnMouseWheel = true;
			this.m_numericSourceRadius.ListIncrement = new decimal[] {
				new decimal(new int[] { 1, 0, 0, 65536 }),
				new decimal(new int[] { 5, 0, 0, 65536 }),
				new decimal(new int[] { 1, 0, 0, 0 }),
				new decimal(new int[] { 5, 0, 0, 0 }),
				new decimal(new int[] { 10, 0, 0, 0 }),
				new decimal(new int[] { 50, 0, 0, 0 }),
				new decimal(new int[] { 100, 0, 0, 0 })};
			this.m_numericSourceRadius.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""};
			this.m_numericSourceRadius.Location = new System.Drawing.Point(51, 125);
			this.m_numericSourceRadius.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.m_numericSourceRadius.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericSourceRadius.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
			this.m_numericSourceRadius.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericSourceRadius.Name = "m_numericSourceRadius";
			this.m_numericSourceRadius.QuickMode = false;
			this.m_numericSourceRadius.ReadOnly = false;
			this.m_numericSourceRadius.Size = new System.Drawing.Size(139, 20);
			this.m_numericSourceRadius.SizeButtons = new System.Drawing.Size(24, 20);
			this.m_numericSourceRadius.TabIndex = 40;
			this.m_numericSourceRadius.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericSourceRadius.UnitID = Priteza.Framework.Unit.UnitID.None;
			this.m_numericSourceRadius.UseUnitsFromSettings = false;
			this.m_numericSourceRadius.Value = new decimal(new int[] { 10, 0, 0, 0 });
			this.m_numericSourceRadius.ValueHidden = false;
			this.m_numericSourceRadius.VisibleButtons = true;
			this.m_numericSourceRadius.VisibleIncrementButton = true;
			this.m_numericSourceRadius.VisibleUnit = true;
			this.m_numericSourceRadius.ValueChanged += new System.EventHandler(this.OnChangeSourceRadius);
			// 
			// m_checkBoxUseRecessedLightSource
			// 
			this.m_checkBoxUseRecessedLightSource.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.m_checkBoxUseRecessedLightSource.Location = new System.Drawing.Point(24, 65);
			this.m_checkBoxUseRecessedLightSource.Name = "m_checkBoxUseRecessedLightSource";
			this.m_checkBoxUseRecessedLightSource.Size = new System.Drawing.Size(230, 34);
			this.m_checkBoxUseRecessedLightSource.TabIndex = 36;
			this.m_checkBoxUseRecessedLightSource.Text = "Use as recessed light source";
			this.m_checkBoxUseRecessedLightSource.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.m_checkBoxUseRecessedLightSource.UseVisualStyleBackColor = true;
			this.m_checkBoxUseRecessedLightSource.CheckedChanged += new System.EventHandler(this.OnUseRecessedLightSourceChanged);
			// 
			// m_checkBoxGiSource
			// 
			this.m_checkBoxGiSource.Location = new System.Drawing.Point(24, 34);
			this.m_checkBoxGiSource.Name = "m_checkBoxGiSource";
			this.m_checkBoxGiSource.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_checkBoxGiSource.Size = new System.Drawing.Size(230, 17);
			this.m_checkBoxGiSource.TabIndex = 35;
			this.m_checkBoxGiSource.Text = "Global illumination source";
			this.m_checkBoxGiSource.UseVisualStyleBackColor = true;
			this.m_checkBoxGiSource.CheckedChanged += new System.EventHandler(this.OnGiSourceChanged);
			// 
			// m_checkBoxShowSpecularHighlights
			// 
			this.m_checkBoxShowSpecularHighlights.AutoSize = true;
			this.m_checkBoxShowSpecularHighlights.Checked = true;
			this.m_checkBoxShowSpecularHighlights.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxShowSpecularHighlights.Location = new System.Drawing.Point(24, 223);
			this.m_checkBoxShowSpecularHighlights.Name = "m_checkBoxShowSpecularHighlights";
			this.m_checkBoxShowSpecularHighlights.Size = new System.Drawing.Size(143, 17);
			this.m_checkBoxShowSpecularHighlights.TabIndex = 0;
			this.m_checkBoxShowSpecularHighlights.Text = "Show specular highlights";
			this.m_checkBoxShowSpecularHighlights.UseVisualStyleBackColor = true;
			this.m_checkBoxShowSpecularHighlights.CheckedChanged += new System.EventHandler(this.OnShowSpecularHighlightsChanged);
			// 
			// m_checkBoxVisible
			// 
			this.m_checkBoxVisible.AutoSize = true;
			this.m_checkBoxVisible.Location = new System.Drawing.Point(24, 200);
			this.m_checkBoxVisible.Name = "m_checkBoxVisible";
			this.m_checkBoxVisible.Size = new System.Drawing.Size(127, 17);
			this.m_checkBoxVisible.TabIndex = 0;
			this.m_checkBoxVisible.Text = "Visible in Phototuning";
			this.m_checkBoxVisible.UseVisualStyleBackColor = true;
			this.m_checkBoxVisible.CheckedChanged += new System.EventHandler(this.OnVisibleToRenderChanged);
			// 
			// m_groupBoxPortalLightSettings
			// 
			this.m_groupBoxPortalLightSettings.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_groupBoxPortalLightSettings.BoldHeader = true;
			this.m_groupBoxPortalLightSettings.BottomBorderImage = null;
			this.m_groupBoxPortalLightSettings.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxPortalLightSettings.Checked = false;
			this.m_groupBoxPortalLightSettings.Controls.Add(this.m_labelTransparencyIntensityHigh);
			this.m_groupBoxPortalLightSettings.Controls.Add(this.m_labelTransparencyColor);
			this.m_groupBoxPortalLightSettings.Controls.Add(this.m_labelTransparencyIntensityLow);
			this.m_groupBoxPortalLightSettings.Controls.Add(this.m_colorTransparencyColor);
			this.m_groupBoxPortalLightSettings.Controls.Add(this.m_trackBarTransparencyIntensity);
			this.m_groupBoxPortalLightSettings.Controls.Add(this.m_labelIntensity);
			this.m_groupBoxPortalLightSettings.Controls.Add(this.m_buttonChangeTransparencyColor);
			this.m_groupBoxPortalLightSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_groupBoxPortalLightSettings.DrawLeftLine = true;
			this.m_groupBoxPortalLightSettings.Location = new System.Drawing.Point(260, 0);
			this.m_groupBoxPortalLightSettings.Name = "m_groupBoxPortalLightSettings";
			this.m_groupBoxPortalLightSettings.Size = new System.Drawing.Size(296, 354);
			this.m_groupBoxPortalLightSettings.TabIndex = 13;
			this.m_groupBoxPortalLightSettings.TabStop = false;
			this.m_groupBoxPortalLightSettings.Text = "Portal Light Properties";
			this.m_groupBoxPortalLightSettings.TextLocationX = 16;
			this.m_groupBoxPortalLightSettings.TextLocationY = 10;
			this.m_groupBoxPortalLightSettings.TopBorderImage = null;
			this.m_groupBoxPortalLightSettings.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxPortalLightSettings.VisibleCheckbox = false;
			// 
			// m_labelTransparencyIntensityHigh
			// 
			this.m_labelTransparencyIntensityHigh.Location = new System.Drawing.Point(175, 156);
			this.m_labelTransparencyIntensityHigh.Name = "m_lablelTransparencyIntencityHigh";
			this.m_labelTransparencyIntensityHigh.Size = new System.Drawing.Size(83, 20);
			this.m_labelTransparencyIntensityHigh.TabIndex = 31;
			this.m_labelTransparencyIntensityHigh.Text = "High";
			this.m_labelTransparencyIntensityHigh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelTransparencyColor
			// 
			this.m_labelTransparencyColor.Location = new System.Drawing.Point(28, 32);
			this.m_labelTransparencyColor.Name = "m_labelTransparencyColor";
			this.m_labelTransparencyColor.Size = new System.Drawing.Size(230, 20);
			this.m_labelTransparencyColor.TabIndex = 11;
			this.m_labelTransparencyColor.Text = "Transparency Color";
			this.m_labelTransparencyColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_labelTransparencyIntensityLow
			// 
			this.m_labelTransparencyIntensityLow.Location = new System.Drawing.Point(54, 156);
			this.m_labelTransparencyIntensityLow.Name = "m_labelTransparencyIntencityLow";
			this.m_labelTransparencyIntensityLow.Size = new System.Drawing.Size(59, 20);
			this.m_labelTransparencyIntensityLow.TabIndex = 30;
			this.m_labelTransparencyIntensityLow.Text = "Low";
			this.m_labelTransparencyIntensityLow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_colorTransparencyColor
			// 
			this.m_colorTransparencyColor.Color = System.Drawing.Color.LightGray;
			this.m_colorTransparencyColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_colorTransparencyColor.Location = new System.Drawing.Point(57, 59);
			this.m_colorTransparencyColor.Name = "m_colorTransparencyColor";
			this.m_colorTransparencyColor.Size = new System.Drawing.Size(113, 20);
			this.m_colorTransparencyColor.TabIndex = 12;
			// 
			// m_trackBarTransparencyIntensity
			// 
			this.m_trackBarTransparencyIntensity.AutoSize = false;
			this.m_trackBarTransparencyIntensity.BackColor = System.Drawing.Color.Transparent;
			this.m_trackBarTransparencyIntensity.LargeChange = 1;
			this.m_trackBarTransparencyIntensity.Location = new System.Drawing.Point(57, 125);
			this.m_trackBarTransparencyIntensity.Maximum = 30;
			this.m_trackBarTransparencyIntensity.Name = "m_trackBarTransparencyIntensity";
			this.m_trackBarTransparencyIntensity.Size = new System.Drawing.Size(200, 32);
			this.m_trackBarTransparencyIntensity.TabIndex = 29;
			this.m_trackBarTransparencyIntensity.TickColor = System.Drawing.Color.Black;
			this.m_trackBarTransparencyIntensity.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.m_trackBarTransparencyIntensity.ValueChanged += new System.EventHandler(this.OnIntensityChanged);
			// 
			// m_labelIntensity
			// 
			this.m_labelIntensity.Location = new System.Drawing.Point(28, 99);
			this.m_labelIntensity.Name = "m_labelIntensity";
			this.m_labelIntensity.Size = new System.Drawing.Size(214, 20);
			this.m_labelIntensity.TabIndex = 24;
			this.m_labelIntensity.Text = "Transparency";
			this.m_labelIntensity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_buttonChangeTransparencyColor
			// 
			this.m_buttonChangeTransparencyColor.ActiveTextColor = false;
			this.m_buttonChangeTransparencyColor.AdvancedMode = false;
			this.m_buttonChangeTransparencyColor.AutoCheck = false;
			this.m_buttonChangeTransparencyColor.AutoScaleIcon = false;
			this.m_buttonChangeTransparencyColor.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_buttonChangeTransparencyColor.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonChangeTransparencyColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonChangeTransparencyColor.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonChangeTransparencyColor.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonChangeTransparencyColor.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonChangeTransparencyColor.Checked = false;
			this.m_buttonChangeTransparencyColor.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonChangeTransparencyColor.Description = "Change ground color of the Sky";
			this.m_buttonChangeTransparencyColor.DisabledIcon = null;
			this.m_buttonChangeTransparencyColor.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_buttonChangeTransparencyColor.Icon = null;
			this.m_buttonChangeTransparencyColor.IconMouseDown = null;
			this.m_buttonChangeTransparencyColor.IconMouseOver = null;
			this.m_buttonChangeTransparencyColor.Id = null;
			this.m_buttonChangeTransparencyColor.IgnoreSkin = false;
			this.m_buttonChangeTransparencyColor.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonChangeTransparencyColor.Location = new System.Drawing.Point(170, 58);
			this.m_buttonChangeTransparencyColor.Name = "m_buttonChangeTransparencyColor";
			this.m_buttonChangeTransparencyColor.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonChangeTransparencyColor.ShowDialogIndicator = false;
			this.m_buttonChangeTransparencyColor.ShowMenuIndicator = false;
			this.m_buttonChangeTransparencyColor.ShowSettingsIndicator = false;
			this.m_buttonChangeTransparencyColor.Size = new System.Drawing.Size(72, 20);
			this.m_buttonChangeTransparencyColor.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonChangeTransparencyColor.TabIndex = 2;
			this.m_buttonChangeTransparencyColor.Text = "...";
			this.m_buttonChangeTransparencyColor.TextAntiAlias = false;
			this.m_buttonChangeTransparencyColor.TextOffset = 0;
			this.m_buttonChangeTransparencyColor.UseOverline = false;
			this.m_buttonChangeTransparencyColor.UseRightLine = false;
			this.m_buttonChangeTransparencyColor.UseVisualStyleBackColor = false;
			this.m_buttonChangeTransparencyColor.Click += new System.EventHandler(this.OnChangeTransparencyColorClick);
			// 
			// m_groupBoxIesMap
			// 
			this.m_groupBoxIesMap.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_groupBoxIesMap.BoldHeader = true;
			this.m_groupBoxIesMap.BottomBorderImage = null;
			this.m_groupBoxIesMap.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxIesMap.Checked = false;
			this.m_groupBoxIesMap.Controls.Add(this.m_openIesLibraryButton);
			this.m_groupBoxIesMap.Controls.Add(this.m_comboBoxIes);
			this.m_groupBoxIesMap.Controls.Add(this.m_pictureBoxIes);
			this.m_groupBoxIesMap.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_groupBoxIesMap.DrawLeftLine = false;
			this.m_groupBoxIesMap.Location = new System.Drawing.Point(260, 0);
			this.m_groupBoxIesMap.Name = "m_groupBoxIesMap";
			this.m_groupBoxIesMap.Size = new System.Drawing.Size(296, 164);
			this.m_groupBoxIesMap.TabIndex = 32;
			this.m_groupBoxIesMap.TabStop = false;
			this.m_groupBoxIesMap.Text = "IES Light Profiles";
			this.m_groupBoxIesMap.TextLocationX = 16;
			this.m_groupBoxIesMap.TextLocationY = 10;
			this.m_groupBoxIesMap.TopBorderImage = null;
			this.m_groupBoxIesMap.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxIesMap.VisibleCheckbox = false;
			// 
			// m_openIesLibraryButton
			// 
			this.m_openIesLibraryButton.ActiveTextColor = false;
			this.m_openIesLibraryButton.AdvancedMode = false;
			this.m_openIesLibraryButton.AutoCheck = false;
			this.m_openIesLibraryButton.AutoScaleIcon = false;
			this.m_openIesLibraryButton.BackColor = System.Drawing.Color.Transparent;
			this.m_openIesLibraryButton.BackColorGradient = System.Drawing.Color.White;
			this.m_openIesLibraryButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_openIesLibraryButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_openIesLibraryButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_openIesLibraryButton.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_openIesLibraryButton.Checked = false;
			this.m_openIesLibraryButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_openIesLibraryButton.Description = "";
			this.m_openIesLibraryButton.DisabledIcon = null;
			this.m_openIesLibraryButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_openIesLibraryButton.Icon = null;
			this.m_openIesLibraryButton.IconMouseDown = null;
			this.m_openIesLibraryButton.IconMouseOver = null;
			this.m_openIesLibraryButton.Id = null;
			this.m_openIesLibraryButton.IgnoreSkin = false;
			this.m_openIesLibraryButton.Location = new System.Drawing.Point(139, 77);
			this.m_openIesLibraryButton.Name = "m_buttonOpenIesLib";
			this.m_openIesLibraryButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_openIesLibraryButton.ShowDialogIndicator = false;
			this.m_openIesLibraryButton.ShowMenuIndicator = false;
			this.m_openIesLibraryButton.ShowSettingsIndicator = false;
			this.m_openIesLibraryButton.Size = new System.Drawing.Size(121, 54);
			this.m_openIesLibraryButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Large;
			this.m_openIesLibraryButton.TabIndex = 4;
			this.m_openIesLibraryButton.Text = "Open IES Profiles Library";
			this.m_openIesLibraryButton.TextAntiAlias = false;
			this.m_openIesLibraryButton.TextOffset = 0;
			this.m_openIesLibraryButton.UseOverline = false;
			this.m_openIesLibraryButton.UseRightLine = false;
			this.m_openIesLibraryButton.UseVisualStyleBackColor = false;
			this.m_openIesLibraryButton.Click += new System.EventHandler(this.OnOpenIesLibraryClick);
			// 
			// m_comboBoxIes
			// 
			this.m_comboBoxIes.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxIes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_comboBoxIes.DrawText = true;
			this.m_comboBoxIes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxIes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_comboBoxIes.FormattingEnabled = true;
			this.m_comboBoxIes.ItemImageShift = 0;
			this.m_comboBoxIes.ItemTextShift = 0F;
			this.m_comboBoxIes.Location = new System.Drawing.Point(139, 42);
			this.m_comboBoxIes.Name = "m_comboBoxIes";
			this.m_comboBoxIes.Size = new System.Drawing.Size(121, 21);
			this.m_comboBoxIes.TabIndex = 3;
			this.m_comboBoxIes.SelectedIndexChanged += new System.EventHandler(this.OnIesMapSelectedIndexChanged);
			// 
			// m_pictureBoxIes
			// 
			this.m_pictureBoxIes.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pictureBoxIes.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_pictureBoxIes.IsMouseEnter = false;
			this.m_pictureBoxIes.Location = new System.Drawing.Point(16, 31);
			this.m_pictureBoxIes.Name = "m_pictureBoxIes";
			this.m_pictureBoxIes.ShowDialogIndicator = true;
			this.m_pictureBoxIes.ShowSettingsIndicator = false;
			this.m_pictureBoxIes.Size = new System.Drawing.Size(100, 100);
			this.m_pictureBoxIes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_pictureBoxIes.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Framed;
			this.m_pictureBoxIes.TabIndex = 2;
			this.m_pictureBoxIes.TabStop = false;
			this.m_pictureBoxIes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnIesPictureMouseDown);
			// 
			// m_panelTop
			// 
			this.m_panelTop.Controls.Add(this.m_groupBoxIesMap);
			this.m_panelTop.Controls.Add(this.m_groupBoxCommon);
			this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTop.Location = new System.Drawing.Point(0, 0);
			this.m_panelTop.Name = "m_panelTop";
			this.m_panelTop.Size = new System.Drawing.Size(556, 164);
			this.m_panelTop.TabIndex = 38;
			// 
			// m_groupBoxCommon
			// 
			this.m_groupBoxCommon.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_groupBoxCommon.BoldHeader = true;
			this.m_groupBoxCommon.BottomBorderImage = null;
			this.m_groupBoxCommon.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxCommon.Checked = false;
			this.m_groupBoxCommon.Controls.Add(this.m_buttonChangeColor);
			this.m_groupBoxCommon.Controls.Add(this.m_color);
			this.m_groupBoxCommon.Controls.Add(this.m_labelColor);
			this.m_groupBoxCommon.Controls.Add(this.m_comboBoxTemperature);
			this.m_groupBoxCommon.Controls.Add(this.m_checkBoxUseTemperature);
			this.m_groupBoxCommon.Controls.Add(this.m_checkBoxDropShadow);
			this.m_groupBoxCommon.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_groupBoxCommon.DrawLeftLine = false;
			this.m_groupBoxCommon.Location = new System.Drawing.Point(0, 0);
			this.m_groupBoxCommon.Name = "m_groupBoxCommon";
			this.m_groupBoxCommon.Size = new System.Drawing.Size(260, 164);
			this.m_groupBoxCommon.TabIndex = 37;
			this.m_groupBoxCommon.TabStop = false;
			this.m_groupBoxCommon.Text = "Common Settings";
			this.m_groupBoxCommon.TextLocationX = 16;
			this.m_groupBoxCommon.TextLocationY = 10;
			this.m_groupBoxCommon.TopBorderImage = null;
			this.m_groupBoxCommon.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxCommon.VisibleCheckbox = false;
			// 
			// m_buttonChangeColor
			// 
			this.m_buttonChangeColor.AdvancedMode = false;
			this.m_buttonChangeColor.AutoCheck = false;
			this.m_buttonChangeColor.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_buttonChangeColor.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonChangeColor.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonChangeColor.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonChangeColor.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonChangeColor.Checked = false;
			this.m_buttonChangeColor.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonChangeColor.Description = "Change color of the light";
			this.m_buttonChangeColor.DisabledIcon = null;
			this.m_buttonChangeColor.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_buttonChangeColor.Icon = null;
			this.m_buttonChangeColor.IconMouseDown = null;
			this.m_buttonChangeColor.IconMouseOver = null;
			this.m_buttonChangeColor.IgnoreSkin = false;
			this.m_buttonChangeColor.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonChangeColor.Location = new System.Drawing.Point(103, 146);
			this.m_buttonChangeColor.Name = "m_buttonChangeColor";
			this.m_buttonChangeColor.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonChangeColor.ShowDialogIndicator = false;
			this.m_buttonChangeColor.ShowSettingsIndicator = false;
			this.m_buttonChangeColor.Size = new System.Drawing.Size(60, 20);
			this.m_buttonChangeColor.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonChangeColor.TabIndex = 8;
			this.m_buttonChangeColor.Text = "...";
			this.m_buttonChangeColor.TextAntiAlias = false;
			this.m_buttonChangeColor.TextOffset = 0;
			this.m_buttonChangeColor.UseVisualStyleBackColor = false;
			this.m_buttonChangeColor.Click += new System.EventHandler(this.OnChangeColorClick);
			// 
			// m_color
			// 
			this.m_color.Color = System.Drawing.Color.Green;
			this.m_color.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_color.Location = new System.Drawing.Point(43, 146);
			this.m_color.Name = "m_color";
			this.m_color.Size = new System.Drawing.Size(60, 20);
			this.m_color.TabIndex = 7;
			this.m_color.ColorChanged += new System.EventHandler(this.OnTemperatureChanged);
			// 
			// m_labelColor
			// 
			this.m_labelColor.Location = new System.Drawing.Point(24, 124);
			this.m_labelColor.Name = "m_labelColor";
			this.m_labelColor.Size = new System.Drawing.Size(100, 17);
			this.m_labelColor.TabIndex = 6;
			this.m_labelColor.Text = "Color";
			// 
			// m_comboBoxTemperature
			// 
			this.m_comboBoxTemperature.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxTemperature.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_comboBoxTemperature.DrawText = true;
			this.m_comboBoxTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxTemperature.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_comboBoxTemperature.FormattingEnabled = true;
			this.m_comboBoxTemperature.ItemImageShift = 0;
			this.m_comboBoxTemperature.ItemTextShift = 0F;
			this.m_comboBoxTemperature.Location = new System.Drawing.Point(43, 98);
			this.m_comboBoxTemperature.Name = "m_comboBoxTemperature";
			this.m_comboBoxTemperature.Size = new System.Drawing.Size(121, 21);
			this.m_comboBoxTemperature.TabIndex = 5;
			this.m_comboBoxTemperature.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawTemperatureComboBoxItem);
			this.m_comboBoxTemperature.SelectedIndexChanged += new System.EventHandler(this.OnTemperatureValueChanged);
			// 
			// m_checkBoxUseTemperature
			// 
			this.m_checkBoxUseTemperature.Location = new System.Drawing.Point(24, 75);
			this.m_checkBoxUseTemperature.Name = "m_checkBoxUseTemperature";
			this.m_checkBoxUseTemperature.Size = new System.Drawing.Size(219, 17);
			this.m_checkBoxUseTemperature.TabIndex = 38;
			this.m_checkBoxUseTemperature.Text = "Use temperature";
			this.m_checkBoxUseTemperature.UseVisualStyleBackColor = true;
			this.m_checkBoxUseTemperature.CheckedChanged += new System.EventHandler(this.OnUseTemperatureChanged);
			// 
			// m_checkBoxDropShadow
			// 
			this.m_checkBoxDropShadow.Location = new System.Drawing.Point(24, 48);
			this.m_checkBoxDropShadow.Name = "m_checkBoxDropShadow";
			this.m_checkBoxDropShadow.Size = new System.Drawing.Size(219, 17);
			this.m_checkBoxDropShadow.TabIndex = 36;
			this.m_checkBoxDropShadow.Text = "Drop shadow";
			this.m_checkBoxDropShadow.UseVisualStyleBackColor = true;
			this.m_checkBoxDropShadow.CheckedChanged += new System.EventHandler(this.OnDropShadowColor);
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_groupBoxPortalLightSettings);
			this.m_panelBottom.Controls.Add(this.m_panelSpecialSettings);
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelBottom.Location = new System.Drawing.Point(0, 164);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new System.Drawing.Size(556, 354);
			this.m_panelBottom.TabIndex = 39;
			// 
			// AdvancedLightSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.m_panelBottom);
			this.Controls.Add(this.m_panelTop);
			this.Name = "AdvancedLightSettingsControl";
			this.Size = new System.Drawing.Size(556, 518);
			this.m_panelSpecialSettings.ResumeLayout(false);
			this.m_groupBoxSpecialSettings.ResumeLayout(false);
			this.m_groupBoxSpecialSettings.PerformLayout();
			this.m_groupBoxPortalLightSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarTransparencyIntensity)).EndInit();
			this.m_groupBoxIesMap.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxIes)).EndInit();
			this.m_panelTop.ResumeLayout(false);
			this.m_groupBoxCommon.ResumeLayout(false);
			this.m_groupBoxCommon.PerformLayout();
			this.m_panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel m_panelSpecialSettings;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTransparencyColor;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonChangeTransparencyColor;
		private Priteza.Framework.Skin.Controls.ColorIndicator m_colorTransparencyColor;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelIntensity;
		private Priteza.Framework.Skin.Controls.CustomTrackBar m_trackBarTransparencyIntensity;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTransparencyIntensityHigh;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTransparencyIntensityLow;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxPortalLightSettings;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxSpecialSettings;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxIesMap;
		private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxIes;
		private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxIes;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_openIesLibraryButton;
		private System.Windows.Forms.Panel m_panelTop;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxCommon;
		private System.Windows.Forms.Panel m_panelBottom;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSourceLength;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelColor;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericSourceLength;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSourceRadius;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericSourceRadius;
		private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxTemperature;
		private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxVisible;
		private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxGiSource;
		private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxUseTemperature;
		private Priteza.Framework.Skin.Controls.ColorIndicator m_color;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonChangeColor;
		private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxDropShadow;
		private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxUseRecessedLightSource;
		private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxShowSpecularHighlights;
	}
}
