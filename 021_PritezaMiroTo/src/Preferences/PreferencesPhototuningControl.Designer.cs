namespace Priteza.MiroTo.Preferences
{
	partial class PreferencesPhototuningControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_groupBoxPhotoTuningEngine = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_hardwareSettingsButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_checkBoxUseVRayFrameBufferForRendering = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_groupBoxPhotoTuningLight = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_checkBoxIsDenoiserEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxIsAiDenoisingUsedForPreview = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxIsAutoExposureEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_labelAutoExposureCompensation = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericAutoExposureCompensation = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_checkBoxIsAutoWhiteBalanceEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_labelGiSaturation = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericGiSaturation = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_checkBoxShadowDetailEnhancement = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxIsGlareEffectEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxIsChamferEffectEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_labelChamferEffectSize = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericChamferEffectSize = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelImageResolution = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericImageSizeY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_numericImageSizeX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_buttonFastRenderResolution = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_groupBoxPhotoTuningThreads = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_checkBoxIsRenderClusterStartWithWindows = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxIsRenderClusterEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_buttonRenderClusterSettings = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_groupBoxPhotoTuningWatermark = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_checkBoxIsDefaultWaterMarkEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_buttonDefaultWatermarkBrowse = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_menuCurtainsResolutions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuFastRenderResolution1 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuFastRenderResolution2 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuFastRenderResolution3 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuFastRenderResolution4 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuFastRenderResolution5 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuFastRenderResolution6 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuFastRenderResolution7 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuFastRenderResolution8 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_groupBoxPhotoTuningEngine.SuspendLayout();
            this.m_groupBoxPhotoTuningLight.SuspendLayout();
            this.m_groupBoxPhotoTuningThreads.SuspendLayout();
            this.m_groupBoxPhotoTuningWatermark.SuspendLayout();
            this.m_menuCurtainsResolutions.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxPhotoTuningEngine
            // 
            this.m_groupBoxPhotoTuningEngine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxPhotoTuningEngine.BoldHeader = true;
            this.m_groupBoxPhotoTuningEngine.BottomBorderImage = null;
            this.m_groupBoxPhotoTuningEngine.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Default;
            this.m_groupBoxPhotoTuningEngine.Checked = false;
            this.m_groupBoxPhotoTuningEngine.Controls.Add(this.m_hardwareSettingsButton);
            this.m_groupBoxPhotoTuningEngine.Controls.Add(this.m_checkBoxUseVRayFrameBufferForRendering);
            this.m_groupBoxPhotoTuningEngine.DrawLeftLine = false;
            this.m_groupBoxPhotoTuningEngine.Location = new System.Drawing.Point(0, 20);
            this.m_groupBoxPhotoTuningEngine.Name = "m_groupBoxPhotoTuningEngine";
            this.m_groupBoxPhotoTuningEngine.Padding = new System.Windows.Forms.Padding(0);
            this.m_groupBoxPhotoTuningEngine.Size = new System.Drawing.Size(565, 113);
            this.m_groupBoxPhotoTuningEngine.TabIndex = 0;
            this.m_groupBoxPhotoTuningEngine.TabStop = false;
            this.m_groupBoxPhotoTuningEngine.Text = "V-Ray Photo Tuning Settings";
            this.m_groupBoxPhotoTuningEngine.TextLocationX = 16;
            this.m_groupBoxPhotoTuningEngine.TextLocationY = 10;
            this.m_groupBoxPhotoTuningEngine.TopBorderImage = null;
            this.m_groupBoxPhotoTuningEngine.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Default;
            this.m_groupBoxPhotoTuningEngine.VisibleCheckbox = false;
            // 
            // m_hardwareSettingsButton
            // 
            this.m_hardwareSettingsButton.ActiveTextColor = false;
            this.m_hardwareSettingsButton.AdvancedMode = false;
            this.m_hardwareSettingsButton.AutoCheck = false;
            this.m_hardwareSettingsButton.AutoScaleIcon = false;
            this.m_hardwareSettingsButton.BackColor = System.Drawing.Color.Transparent;
            this.m_hardwareSettingsButton.BackColorGradient = System.Drawing.Color.White;
            this.m_hardwareSettingsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_hardwareSettingsButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_hardwareSettingsButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_hardwareSettingsButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_hardwareSettingsButton.Checked = false;
            this.m_hardwareSettingsButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_hardwareSettingsButton.Description = "";
            this.m_hardwareSettingsButton.DisabledIcon = null;
            this.m_hardwareSettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_hardwareSettingsButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_hardwareSettingsButton.Icon = null;
            this.m_hardwareSettingsButton.IconMouseDown = null;
            this.m_hardwareSettingsButton.IconMouseOver = null;
            this.m_hardwareSettingsButton.Id = null;
            this.m_hardwareSettingsButton.IgnoreSkin = false;
            this.m_hardwareSettingsButton.Location = new System.Drawing.Point(147, 67);
            this.m_hardwareSettingsButton.Name = "m_hardwareSettingsButton";
            this.m_hardwareSettingsButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_hardwareSettingsButton.ShowDialogIndicator = false;
            this.m_hardwareSettingsButton.ShowMenuIndicator = false;
            this.m_hardwareSettingsButton.ShowSettingsIndicator = false;
            this.m_hardwareSettingsButton.Size = new System.Drawing.Size(250, 36);
            this.m_hardwareSettingsButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Skin;
            this.m_hardwareSettingsButton.TabIndex = 14;
            this.m_hardwareSettingsButton.Text = "Render engine";
            this.m_hardwareSettingsButton.TextAntiAlias = false;
            this.m_hardwareSettingsButton.TextOffset = 0;
            this.m_hardwareSettingsButton.UseOverline = false;
            this.m_hardwareSettingsButton.UseRightLine = false;
            this.m_hardwareSettingsButton.UseVisualStyleBackColor = false;
            this.m_hardwareSettingsButton.Click += new System.EventHandler(this.OnHardwareSettingsButtonClick);
            // 
            // m_checkBoxUseVRayFrameBufferForRendering
            // 
            this.m_checkBoxUseVRayFrameBufferForRendering.AutoSize = true;
            this.m_checkBoxUseVRayFrameBufferForRendering.Location = new System.Drawing.Point(110, 40);
            this.m_checkBoxUseVRayFrameBufferForRendering.Name = "m_checkBoxUseVRayFrameBufferForRendering";
            this.m_checkBoxUseVRayFrameBufferForRendering.Size = new System.Drawing.Size(198, 17);
            this.m_checkBoxUseVRayFrameBufferForRendering.TabIndex = 9;
            this.m_checkBoxUseVRayFrameBufferForRendering.Text = "Use V-Ray frame buffer for rendering";
            this.m_checkBoxUseVRayFrameBufferForRendering.UseVisualStyleBackColor = true;
            // 
            // m_groupBoxPhotoTuningLight
            // 
            this.m_groupBoxPhotoTuningLight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxPhotoTuningLight.BoldHeader = true;
            this.m_groupBoxPhotoTuningLight.BottomBorderImage = null;
            this.m_groupBoxPhotoTuningLight.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Default;
            this.m_groupBoxPhotoTuningLight.Checked = false;
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_checkBoxIsDenoiserEnabled);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_checkBoxIsAiDenoisingUsedForPreview);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_checkBoxIsAutoExposureEnabled);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_labelAutoExposureCompensation);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_numericAutoExposureCompensation);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_checkBoxIsAutoWhiteBalanceEnabled);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_labelGiSaturation);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_numericGiSaturation);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_checkBoxShadowDetailEnhancement);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_checkBoxIsGlareEffectEnabled);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_checkBoxIsChamferEffectEnabled);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_labelChamferEffectSize);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_numericChamferEffectSize);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_labelX);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_labelImageResolution);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_numericImageSizeY);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_numericImageSizeX);
            this.m_groupBoxPhotoTuningLight.Controls.Add(this.m_buttonFastRenderResolution);
            this.m_groupBoxPhotoTuningLight.DrawLeftLine = false;
            this.m_groupBoxPhotoTuningLight.Location = new System.Drawing.Point(0, 133);
            this.m_groupBoxPhotoTuningLight.Name = "m_groupBoxPhotoTuningLight";
            this.m_groupBoxPhotoTuningLight.Size = new System.Drawing.Size(565, 319);
            this.m_groupBoxPhotoTuningLight.TabIndex = 1;
            this.m_groupBoxPhotoTuningLight.TabStop = false;
            this.m_groupBoxPhotoTuningLight.TextLocationX = 16;
            this.m_groupBoxPhotoTuningLight.TextLocationY = 10;
            this.m_groupBoxPhotoTuningLight.TopBorderImage = null;
            this.m_groupBoxPhotoTuningLight.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxPhotoTuningLight.VisibleCheckbox = false;
            // 
            // m_checkBoxIsDenoiserEnabled
            // 
            this.m_checkBoxIsDenoiserEnabled.AutoSize = true;
            this.m_checkBoxIsDenoiserEnabled.Location = new System.Drawing.Point(110, 10);
            this.m_checkBoxIsDenoiserEnabled.Name = "m_checkBoxIsDenoiserEnabled";
            this.m_checkBoxIsDenoiserEnabled.Size = new System.Drawing.Size(68, 17);
            this.m_checkBoxIsDenoiserEnabled.TabIndex = 9;
            this.m_checkBoxIsDenoiserEnabled.Text = "Denoiser";
            this.m_checkBoxIsDenoiserEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxIsDenoiserEnabled.CheckedChanged += new System.EventHandler(this.OnCheckedChanged_checkBoxIsDeniserEnabled);
            // 
            // m_checkBoxIsAiDenoisingUsedForPreview
            // 
            this.m_checkBoxIsAiDenoisingUsedForPreview.AutoSize = true;
            this.m_checkBoxIsAiDenoisingUsedForPreview.Checked = true;
            this.m_checkBoxIsAiDenoisingUsedForPreview.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxIsAiDenoisingUsedForPreview.Location = new System.Drawing.Point(127, 37);
            this.m_checkBoxIsAiDenoisingUsedForPreview.Name = "m_checkBoxIsAiDenoisingUsedForPreview";
            this.m_checkBoxIsAiDenoisingUsedForPreview.Size = new System.Drawing.Size(79, 17);
            this.m_checkBoxIsAiDenoisingUsedForPreview.TabIndex = 10;
            this.m_checkBoxIsAiDenoisingUsedForPreview.Text = "AI denoiser";
            this.m_checkBoxIsAiDenoisingUsedForPreview.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxIsAutoExposureEnabled
            // 
            this.m_checkBoxIsAutoExposureEnabled.AutoSize = true;
            this.m_checkBoxIsAutoExposureEnabled.Checked = true;
            this.m_checkBoxIsAutoExposureEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxIsAutoExposureEnabled.Location = new System.Drawing.Point(110, 64);
            this.m_checkBoxIsAutoExposureEnabled.Name = "m_checkBoxIsAutoExposureEnabled";
            this.m_checkBoxIsAutoExposureEnabled.Size = new System.Drawing.Size(95, 17);
            this.m_checkBoxIsAutoExposureEnabled.TabIndex = 10;
            this.m_checkBoxIsAutoExposureEnabled.Text = "Auto-Exposure";
            this.m_checkBoxIsAutoExposureEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxIsAutoExposureEnabled.CheckedChanged += new System.EventHandler(this.OnCheckedChanged_checkBoxIsAutoExposureEnabled);
            // 
            // m_labelAutoExposureCompensation
            // 
            this.m_labelAutoExposureCompensation.Location = new System.Drawing.Point(110, 94);
            this.m_labelAutoExposureCompensation.Name = "m_labelAutoExposureCompensation";
            this.m_labelAutoExposureCompensation.Size = new System.Drawing.Size(206, 13);
            this.m_labelAutoExposureCompensation.TabIndex = 6;
            this.m_labelAutoExposureCompensation.Text = "Auto-exposure compensation";
            this.m_labelAutoExposureCompensation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_toolTip.SetToolTip(this.m_labelAutoExposureCompensation, "Additional compensation for the auto-exposure value, in f-stops.\nA value of 1.0" +
        " makes the result twice as bright, and -1.0 makes it twice as dark");
            // 
            // m_numericAutoExposureCompensation
            // 
            this.m_numericAutoExposureCompensation.BackColor = System.Drawing.Color.White;
            this.m_numericAutoExposureCompensation.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericAutoExposureCompensation.DecimalPlaces = 2;
            this.m_numericAutoExposureCompensation.Empty = false;
            this.m_numericAutoExposureCompensation.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numericAutoExposureCompensation.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericAutoExposureCompensation.IsIncrementOnMouseWheel = true;
            this.m_numericAutoExposureCompensation.ListIncrement = new decimal[] {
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
            this.m_numericAutoExposureCompensation.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericAutoExposureCompensation.Location = new System.Drawing.Point(317, 91);
            this.m_numericAutoExposureCompensation.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            this.m_numericAutoExposureCompensation.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericAutoExposureCompensation.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147352576});
            this.m_numericAutoExposureCompensation.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericAutoExposureCompensation.Name = "m_numericAutoExposureCompensation";
            this.m_numericAutoExposureCompensation.QuickMode = false;
            this.m_numericAutoExposureCompensation.ReadOnly = false;
            this.m_numericAutoExposureCompensation.Size = new System.Drawing.Size(80, 20);
            this.m_numericAutoExposureCompensation.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericAutoExposureCompensation.TabIndex = 11;
            this.m_numericAutoExposureCompensation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_toolTip.SetToolTip(this.m_numericAutoExposureCompensation, "Additional compensation for the auto-exposure value, in f-stops.\nA value of 1.0" +
        " makes the result twice as bright, and -1.0 makes it twice as dark");
            this.m_numericAutoExposureCompensation.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericAutoExposureCompensation.UseUnitsFromSettings = false;
            this.m_numericAutoExposureCompensation.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericAutoExposureCompensation.ValueHidden = false;
            this.m_numericAutoExposureCompensation.VisibleButtons = true;
            this.m_numericAutoExposureCompensation.VisibleIncrementButton = false;
            this.m_numericAutoExposureCompensation.VisibleUnit = false;
            // 
            // m_checkBoxIsAutoWhiteBalanceEnabled
            // 
            this.m_checkBoxIsAutoWhiteBalanceEnabled.AutoSize = true;
            this.m_checkBoxIsAutoWhiteBalanceEnabled.Checked = true;
            this.m_checkBoxIsAutoWhiteBalanceEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxIsAutoWhiteBalanceEnabled.Location = new System.Drawing.Point(110, 121);
            this.m_checkBoxIsAutoWhiteBalanceEnabled.Name = "m_checkBoxIsAutoWhiteBalanceEnabled";
            this.m_checkBoxIsAutoWhiteBalanceEnabled.Size = new System.Drawing.Size(121, 17);
            this.m_checkBoxIsAutoWhiteBalanceEnabled.TabIndex = 10;
            this.m_checkBoxIsAutoWhiteBalanceEnabled.Text = "Auto-White Balance";
            this.m_checkBoxIsAutoWhiteBalanceEnabled.UseVisualStyleBackColor = true;
            // 
            // m_labelGiSaturation
            // 
            this.m_labelGiSaturation.AutoSize = true;
            this.m_labelGiSaturation.Location = new System.Drawing.Point(105, 261);
            this.m_labelGiSaturation.Name = "m_labelGiSaturation";
            this.m_labelGiSaturation.Size = new System.Drawing.Size(69, 13);
            this.m_labelGiSaturation.TabIndex = 7;
            this.m_labelGiSaturation.Text = "GI Saturation";
            this.m_labelGiSaturation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericGiSaturation
            // 
            this.m_numericGiSaturation.DecimalPlaces = 1;
            this.m_numericGiSaturation.Empty = false;
            this.m_numericGiSaturation.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericGiSaturation.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGiSaturation.IsIncrementOnMouseWheel = true;
            this.m_numericGiSaturation.ListIncrement = new decimal[] {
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
            this.m_numericGiSaturation.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericGiSaturation.Location = new System.Drawing.Point(183, 259);
            this.m_numericGiSaturation.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGiSaturation.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericGiSaturation.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.m_numericGiSaturation.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericGiSaturation.Name = "m_numericGiSaturation";
            this.m_numericGiSaturation.QuickMode = false;
            this.m_numericGiSaturation.ReadOnly = false;
            this.m_numericGiSaturation.Size = new System.Drawing.Size(69, 20);
            this.m_numericGiSaturation.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericGiSaturation.TabIndex = 4;
            this.m_numericGiSaturation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericGiSaturation.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericGiSaturation.UseUnitsFromSettings = false;
            this.m_numericGiSaturation.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGiSaturation.ValueHidden = false;
            this.m_numericGiSaturation.VisibleButtons = true;
            this.m_numericGiSaturation.VisibleIncrementButton = false;
            this.m_numericGiSaturation.VisibleUnit = false;
            // 
            // m_checkBoxShadowDetailEnhancement
            // 
            this.m_checkBoxShadowDetailEnhancement.AutoSize = true;
            this.m_checkBoxShadowDetailEnhancement.Location = new System.Drawing.Point(110, 148);
            this.m_checkBoxShadowDetailEnhancement.Name = "m_checkBoxShadowDetailEnhancement";
            this.m_checkBoxShadowDetailEnhancement.Size = new System.Drawing.Size(164, 17);
            this.m_checkBoxShadowDetailEnhancement.TabIndex = 9;
            this.m_checkBoxShadowDetailEnhancement.Text = "Shadow Detail Enhancement";
            this.m_checkBoxShadowDetailEnhancement.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxIsGlareEffectEnabled
            // 
            this.m_checkBoxIsGlareEffectEnabled.AutoSize = true;
            this.m_checkBoxIsGlareEffectEnabled.Location = new System.Drawing.Point(110, 175);
            this.m_checkBoxIsGlareEffectEnabled.Name = "m_checkBoxIsGlareEffectEnabled";
            this.m_checkBoxIsGlareEffectEnabled.Size = new System.Drawing.Size(81, 17);
            this.m_checkBoxIsGlareEffectEnabled.TabIndex = 2;
            this.m_checkBoxIsGlareEffectEnabled.Text = "Glare effect";
            this.m_checkBoxIsGlareEffectEnabled.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxIsChamferEffectEnabled
            // 
            this.m_checkBoxIsChamferEffectEnabled.AutoSize = true;
            this.m_checkBoxIsChamferEffectEnabled.Location = new System.Drawing.Point(110, 202);
            this.m_checkBoxIsChamferEffectEnabled.Name = "m_checkBoxIsChamferEffectEnabled";
            this.m_checkBoxIsChamferEffectEnabled.Size = new System.Drawing.Size(96, 17);
            this.m_checkBoxIsChamferEffectEnabled.TabIndex = 4;
            this.m_checkBoxIsChamferEffectEnabled.Text = "Chamfer Effect";
            this.m_checkBoxIsChamferEffectEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxIsChamferEffectEnabled.CheckedChanged += new System.EventHandler(this.OnCheckedChanged_checkBoxIsChamferEffectEnabled);
            // 
            // m_labelChamferEffectSize
            // 
            this.m_labelChamferEffectSize.Location = new System.Drawing.Point(113, 232);
            this.m_labelChamferEffectSize.Name = "m_labelChamferEffectSize";
            this.m_labelChamferEffectSize.Size = new System.Drawing.Size(203, 13);
            this.m_labelChamferEffectSize.TabIndex = 6;
            this.m_labelChamferEffectSize.Text = "Chamfer Effect Size (mm)";
            this.m_labelChamferEffectSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericChamferEffectSize
            // 
            this.m_numericChamferEffectSize.DecimalPlaces = 2;
            this.m_numericChamferEffectSize.Empty = false;
            this.m_numericChamferEffectSize.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericChamferEffectSize.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericChamferEffectSize.IsIncrementOnMouseWheel = true;
            this.m_numericChamferEffectSize.ListIncrement = new decimal[] {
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
            this.m_numericChamferEffectSize.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericChamferEffectSize.Location = new System.Drawing.Point(317, 229);
            this.m_numericChamferEffectSize.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericChamferEffectSize.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericChamferEffectSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericChamferEffectSize.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericChamferEffectSize.Name = "m_numericChamferEffectSize";
            this.m_numericChamferEffectSize.QuickMode = false;
            this.m_numericChamferEffectSize.ReadOnly = false;
            this.m_numericChamferEffectSize.Size = new System.Drawing.Size(80, 20);
            this.m_numericChamferEffectSize.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericChamferEffectSize.TabIndex = 4;
            this.m_numericChamferEffectSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericChamferEffectSize.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericChamferEffectSize.UseUnitsFromSettings = false;
            this.m_numericChamferEffectSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.m_numericChamferEffectSize.ValueHidden = false;
            this.m_numericChamferEffectSize.VisibleButtons = true;
            this.m_numericChamferEffectSize.VisibleIncrementButton = false;
            this.m_numericChamferEffectSize.VisibleUnit = false;
            // 
            // m_labelX
            // 
            this.m_labelX.Location = new System.Drawing.Point(339, 292);
            this.m_labelX.Name = "m_labelX";
            this.m_labelX.Size = new System.Drawing.Size(8, 20);
            this.m_labelX.TabIndex = 2;
            this.m_labelX.Text = "x";
            // 
            // m_labelImageResolution
            // 
            this.m_labelImageResolution.Location = new System.Drawing.Point(110, 286);
            this.m_labelImageResolution.Name = "m_labelImageResolution";
            this.m_labelImageResolution.Size = new System.Drawing.Size(170, 26);
            this.m_labelImageResolution.TabIndex = 0;
            this.m_labelImageResolution.Text = "Photo Tuning Fast resolution";
            this.m_labelImageResolution.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numericImageSizeY
            // 
            this.m_numericImageSizeY.BackColor = System.Drawing.Color.White;
            this.m_numericImageSizeY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericImageSizeY.DecimalPlaces = 0;
            this.m_numericImageSizeY.Empty = false;
            this.m_numericImageSizeY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericImageSizeY.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericImageSizeY.IsIncrementOnMouseWheel = true;
            this.m_numericImageSizeY.ListIncrement = new decimal[] {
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
            this.m_numericImageSizeY.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericImageSizeY.Location = new System.Drawing.Point(349, 289);
            this.m_numericImageSizeY.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.m_numericImageSizeY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericImageSizeY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericImageSizeY.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericImageSizeY.Name = "m_numericImageSizeY";
            this.m_numericImageSizeY.QuickMode = false;
            this.m_numericImageSizeY.ReadOnly = false;
            this.m_numericImageSizeY.Size = new System.Drawing.Size(48, 20);
            this.m_numericImageSizeY.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericImageSizeY.TabIndex = 3;
            this.m_numericImageSizeY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericImageSizeY.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericImageSizeY.UseUnitsFromSettings = false;
            this.m_numericImageSizeY.Value = new decimal(new int[] {
            768,
            0,
            0,
            0});
            this.m_numericImageSizeY.ValueHidden = false;
            this.m_numericImageSizeY.VisibleButtons = false;
            this.m_numericImageSizeY.VisibleIncrementButton = false;
            this.m_numericImageSizeY.VisibleUnit = false;
            // 
            // m_numericImageSizeX
            // 
            this.m_numericImageSizeX.BackColor = System.Drawing.Color.White;
            this.m_numericImageSizeX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericImageSizeX.DecimalPlaces = 0;
            this.m_numericImageSizeX.Empty = false;
            this.m_numericImageSizeX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericImageSizeX.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericImageSizeX.IsIncrementOnMouseWheel = true;
            this.m_numericImageSizeX.ListIncrement = new decimal[] {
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
            this.m_numericImageSizeX.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
            this.m_numericImageSizeX.Location = new System.Drawing.Point(289, 289);
            this.m_numericImageSizeX.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.m_numericImageSizeX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericImageSizeX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericImageSizeX.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericImageSizeX.Name = "m_numericImageSizeX";
            this.m_numericImageSizeX.QuickMode = false;
            this.m_numericImageSizeX.ReadOnly = false;
            this.m_numericImageSizeX.Size = new System.Drawing.Size(48, 20);
            this.m_numericImageSizeX.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericImageSizeX.TabIndex = 1;
            this.m_numericImageSizeX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericImageSizeX.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericImageSizeX.UseUnitsFromSettings = false;
            this.m_numericImageSizeX.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.m_numericImageSizeX.ValueHidden = false;
            this.m_numericImageSizeX.VisibleButtons = false;
            this.m_numericImageSizeX.VisibleIncrementButton = false;
            this.m_numericImageSizeX.VisibleUnit = false;
            // 
            // m_buttonFastRenderResolution
            // 
            this.m_buttonFastRenderResolution.ActiveTextColor = false;
            this.m_buttonFastRenderResolution.AdvancedMode = false;
            this.m_buttonFastRenderResolution.AutoCheck = false;
            this.m_buttonFastRenderResolution.AutoScaleIcon = false;
            this.m_buttonFastRenderResolution.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonFastRenderResolution.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFastRenderResolution.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonFastRenderResolution.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonFastRenderResolution.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonFastRenderResolution.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFastRenderResolution.Checked = false;
            this.m_buttonFastRenderResolution.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFastRenderResolution.Description = "";
            this.m_buttonFastRenderResolution.DisabledIcon = null;
            this.m_buttonFastRenderResolution.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFastRenderResolution.Icon = null;
            this.m_buttonFastRenderResolution.IconMouseDown = null;
            this.m_buttonFastRenderResolution.IconMouseOver = null;
            this.m_buttonFastRenderResolution.Id = null;
            this.m_buttonFastRenderResolution.IgnoreSkin = false;
            this.m_buttonFastRenderResolution.Location = new System.Drawing.Point(399, 289);
            this.m_buttonFastRenderResolution.Name = "m_buttonFastRenderResolution";
            this.m_buttonFastRenderResolution.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFastRenderResolution.ShowDialogIndicator = false;
            this.m_buttonFastRenderResolution.ShowMenuIndicator = false;
            this.m_buttonFastRenderResolution.ShowSettingsIndicator = false;
            this.m_buttonFastRenderResolution.Size = new System.Drawing.Size(20, 20);
            this.m_buttonFastRenderResolution.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonFastRenderResolution.TabIndex = 0;
            this.m_buttonFastRenderResolution.TabStop = false;
            this.m_buttonFastRenderResolution.TextAntiAlias = false;
            this.m_buttonFastRenderResolution.TextOffset = 0;
            this.m_buttonFastRenderResolution.UseOverline = false;
            this.m_buttonFastRenderResolution.UseRightLine = false;
            this.m_buttonFastRenderResolution.UseVisualStyleBackColor = false;
            this.m_buttonFastRenderResolution.Click += new System.EventHandler(this.OnFastRenderResolutionClick);
            // 
            // m_groupBoxPhotoTuningThreads
            // 
            this.m_groupBoxPhotoTuningThreads.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxPhotoTuningThreads.BoldHeader = true;
            this.m_groupBoxPhotoTuningThreads.BottomBorderImage = null;
            this.m_groupBoxPhotoTuningThreads.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Default;
            this.m_groupBoxPhotoTuningThreads.Checked = false;
            this.m_groupBoxPhotoTuningThreads.Controls.Add(this.m_checkBoxIsRenderClusterStartWithWindows);
            this.m_groupBoxPhotoTuningThreads.Controls.Add(this.m_checkBoxIsRenderClusterEnabled);
            this.m_groupBoxPhotoTuningThreads.Controls.Add(this.m_buttonRenderClusterSettings);
            this.m_groupBoxPhotoTuningThreads.DrawLeftLine = false;
            this.m_groupBoxPhotoTuningThreads.Location = new System.Drawing.Point(0, 452);
            this.m_groupBoxPhotoTuningThreads.Name = "m_groupBoxPhotoTuningThreads";
            this.m_groupBoxPhotoTuningThreads.Size = new System.Drawing.Size(565, 110);
            this.m_groupBoxPhotoTuningThreads.TabIndex = 2;
            this.m_groupBoxPhotoTuningThreads.TabStop = false;
            this.m_groupBoxPhotoTuningThreads.TextLocationX = 16;
            this.m_groupBoxPhotoTuningThreads.TextLocationY = 10;
            this.m_groupBoxPhotoTuningThreads.TopBorderImage = null;
            this.m_groupBoxPhotoTuningThreads.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxPhotoTuningThreads.VisibleCheckbox = false;
            // 
            // m_checkBoxIsRenderClusterStartWithWindows
            // 
            this.m_checkBoxIsRenderClusterStartWithWindows.AutoSize = true;
            this.m_checkBoxIsRenderClusterStartWithWindows.Location = new System.Drawing.Point(110, 10);
            this.m_checkBoxIsRenderClusterStartWithWindows.Name = "m_checkBoxIsRenderClusterStartWithWindows";
            this.m_checkBoxIsRenderClusterStartWithWindows.Size = new System.Drawing.Size(189, 17);
            this.m_checkBoxIsRenderClusterStartWithWindows.TabIndex = 10;
            this.m_checkBoxIsRenderClusterStartWithWindows.Text = "Start Render Server with Windows";
            this.m_checkBoxIsRenderClusterStartWithWindows.UseVisualStyleBackColor = true;
            this.m_checkBoxIsRenderClusterStartWithWindows.CheckedChanged += new System.EventHandler(this.OnCheckStartWithWindowsChanged);
            // 
            // m_checkBoxIsRenderClusterEnabled
            // 
            this.m_checkBoxIsRenderClusterEnabled.AutoSize = true;
            this.m_checkBoxIsRenderClusterEnabled.Checked = true;
            this.m_checkBoxIsRenderClusterEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxIsRenderClusterEnabled.Location = new System.Drawing.Point(110, 37);
            this.m_checkBoxIsRenderClusterEnabled.Name = "m_checkBoxIsRenderClusterEnabled";
            this.m_checkBoxIsRenderClusterEnabled.Size = new System.Drawing.Size(193, 17);
            this.m_checkBoxIsRenderClusterEnabled.TabIndex = 10;
            this.m_checkBoxIsRenderClusterEnabled.Text = "Use Photo Tuning cluster rendering";
            this.m_checkBoxIsRenderClusterEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxIsRenderClusterEnabled.CheckedChanged += new System.EventHandler(this.OnCheckedRenderClusterChanged);
            // 
            // m_buttonRenderClusterSettings
            // 
            this.m_buttonRenderClusterSettings.ActiveTextColor = false;
            this.m_buttonRenderClusterSettings.AdvancedMode = false;
            this.m_buttonRenderClusterSettings.AutoCheck = false;
            this.m_buttonRenderClusterSettings.AutoScaleIcon = false;
            this.m_buttonRenderClusterSettings.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRenderClusterSettings.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRenderClusterSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonRenderClusterSettings.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRenderClusterSettings.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRenderClusterSettings.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRenderClusterSettings.Checked = false;
            this.m_buttonRenderClusterSettings.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRenderClusterSettings.Description = "";
            this.m_buttonRenderClusterSettings.DisabledIcon = null;
            this.m_buttonRenderClusterSettings.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonRenderClusterSettings.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRenderClusterSettings.Icon = null;
            this.m_buttonRenderClusterSettings.IconMouseDown = null;
            this.m_buttonRenderClusterSettings.IconMouseOver = null;
            this.m_buttonRenderClusterSettings.Id = null;
            this.m_buttonRenderClusterSettings.IgnoreSkin = false;
            this.m_buttonRenderClusterSettings.Location = new System.Drawing.Point(147, 64);
            this.m_buttonRenderClusterSettings.Name = "m_buttonRenderClusterSettings";
            this.m_buttonRenderClusterSettings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRenderClusterSettings.ShowDialogIndicator = false;
            this.m_buttonRenderClusterSettings.ShowMenuIndicator = false;
            this.m_buttonRenderClusterSettings.ShowSettingsIndicator = false;
            this.m_buttonRenderClusterSettings.Size = new System.Drawing.Size(250, 36);
            this.m_buttonRenderClusterSettings.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Skin;
            this.m_buttonRenderClusterSettings.TabIndex = 14;
            this.m_buttonRenderClusterSettings.Text = "Cluster Rendering";
            this.m_buttonRenderClusterSettings.TextAntiAlias = false;
            this.m_buttonRenderClusterSettings.TextOffset = 0;
            this.m_buttonRenderClusterSettings.UseOverline = false;
            this.m_buttonRenderClusterSettings.UseRightLine = false;
            this.m_buttonRenderClusterSettings.UseVisualStyleBackColor = false;
            this.m_buttonRenderClusterSettings.Click += new System.EventHandler(this.OnRenderClusterSettingsButtonClick);
            // 
            // m_groupBoxPhotoTuningWatermark
            // 
            this.m_groupBoxPhotoTuningWatermark.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxPhotoTuningWatermark.BoldHeader = true;
            this.m_groupBoxPhotoTuningWatermark.BottomBorderImage = null;
            this.m_groupBoxPhotoTuningWatermark.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Default;
            this.m_groupBoxPhotoTuningWatermark.Checked = false;
            this.m_groupBoxPhotoTuningWatermark.Controls.Add(this.m_checkBoxIsDefaultWaterMarkEnabled);
            this.m_groupBoxPhotoTuningWatermark.Controls.Add(this.m_buttonDefaultWatermarkBrowse);
            this.m_groupBoxPhotoTuningWatermark.DrawLeftLine = false;
            this.m_groupBoxPhotoTuningWatermark.Location = new System.Drawing.Point(0, 562);
            this.m_groupBoxPhotoTuningWatermark.Name = "m_groupBoxPhotoTuningWatermark";
            this.m_groupBoxPhotoTuningWatermark.Size = new System.Drawing.Size(565, 90);
            this.m_groupBoxPhotoTuningWatermark.TabIndex = 3;
            this.m_groupBoxPhotoTuningWatermark.TabStop = false;
            this.m_groupBoxPhotoTuningWatermark.TextLocationX = 16;
            this.m_groupBoxPhotoTuningWatermark.TextLocationY = 10;
            this.m_groupBoxPhotoTuningWatermark.TopBorderImage = null;
            this.m_groupBoxPhotoTuningWatermark.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxPhotoTuningWatermark.VisibleCheckbox = false;
            // 
            // m_checkBoxIsDefaultWaterMarkEnabled
            // 
            this.m_checkBoxIsDefaultWaterMarkEnabled.AutoSize = true;
            this.m_checkBoxIsDefaultWaterMarkEnabled.Checked = true;
            this.m_checkBoxIsDefaultWaterMarkEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxIsDefaultWaterMarkEnabled.Location = new System.Drawing.Point(110, 10);
            this.m_checkBoxIsDefaultWaterMarkEnabled.Name = "m_checkBoxIsDefaultWaterMarkEnabled";
            this.m_checkBoxIsDefaultWaterMarkEnabled.Size = new System.Drawing.Size(182, 17);
            this.m_checkBoxIsDefaultWaterMarkEnabled.TabIndex = 10;
            this.m_checkBoxIsDefaultWaterMarkEnabled.Text = "Use default watermark for picture";
            this.m_checkBoxIsDefaultWaterMarkEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxIsDefaultWaterMarkEnabled.CheckedChanged += new System.EventHandler(this.OnDefaultWatermarkEnabledChange);
            // 
            // m_buttonDefaultWatermarkBrowse
            // 
            this.m_buttonDefaultWatermarkBrowse.ActiveTextColor = false;
            this.m_buttonDefaultWatermarkBrowse.AdvancedMode = false;
            this.m_buttonDefaultWatermarkBrowse.AutoCheck = false;
            this.m_buttonDefaultWatermarkBrowse.AutoScaleIcon = false;
            this.m_buttonDefaultWatermarkBrowse.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDefaultWatermarkBrowse.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDefaultWatermarkBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDefaultWatermarkBrowse.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDefaultWatermarkBrowse.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDefaultWatermarkBrowse.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDefaultWatermarkBrowse.Checked = false;
            this.m_buttonDefaultWatermarkBrowse.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDefaultWatermarkBrowse.Description = "";
            this.m_buttonDefaultWatermarkBrowse.DisabledIcon = null;
            this.m_buttonDefaultWatermarkBrowse.Enabled = false;
            this.m_buttonDefaultWatermarkBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonDefaultWatermarkBrowse.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonDefaultWatermarkBrowse.Icon = null;
            this.m_buttonDefaultWatermarkBrowse.IconMouseDown = null;
            this.m_buttonDefaultWatermarkBrowse.IconMouseOver = null;
            this.m_buttonDefaultWatermarkBrowse.Id = null;
            this.m_buttonDefaultWatermarkBrowse.IgnoreSkin = false;
            this.m_buttonDefaultWatermarkBrowse.Location = new System.Drawing.Point(147, 37);
            this.m_buttonDefaultWatermarkBrowse.Name = "m_buttonDefaultWatermarkBrowse";
            this.m_buttonDefaultWatermarkBrowse.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDefaultWatermarkBrowse.ShowDialogIndicator = false;
            this.m_buttonDefaultWatermarkBrowse.ShowMenuIndicator = false;
            this.m_buttonDefaultWatermarkBrowse.ShowSettingsIndicator = false;
            this.m_buttonDefaultWatermarkBrowse.Size = new System.Drawing.Size(250, 36);
            this.m_buttonDefaultWatermarkBrowse.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Skin;
            this.m_buttonDefaultWatermarkBrowse.TabIndex = 14;
            this.m_buttonDefaultWatermarkBrowse.Text = "Add Watermark";
            this.m_buttonDefaultWatermarkBrowse.TextAntiAlias = false;
            this.m_buttonDefaultWatermarkBrowse.TextOffset = 0;
            this.m_buttonDefaultWatermarkBrowse.UseOverline = false;
            this.m_buttonDefaultWatermarkBrowse.UseRightLine = false;
            this.m_buttonDefaultWatermarkBrowse.UseVisualStyleBackColor = false;
            this.m_buttonDefaultWatermarkBrowse.Click += new System.EventHandler(this.OnDefaultWatermarkBrowseClick);
            // 
            // m_menuCurtainsResolutions
            // 
            this.m_menuCurtainsResolutions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuFastRenderResolution1,
            this.m_menuFastRenderResolution2,
            this.m_menuFastRenderResolution3,
            this.m_menuFastRenderResolution4,
            this.m_menuFastRenderResolution5,
            this.m_menuFastRenderResolution6,
            this.m_menuFastRenderResolution7,
            this.m_menuFastRenderResolution8});
            this.m_menuCurtainsResolutions.Name = "m_menuCurtainsResolutions";
            this.m_menuCurtainsResolutions.Size = new System.Drawing.Size(187, 180);
            this.m_menuCurtainsResolutions.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnMenuCurtainsResolutions_ItemClicked);
            // 
            // m_menuFastRenderResolution1
            // 
            this.m_menuFastRenderResolution1.Name = "m_menuFastRenderResolution1";
            this.m_menuFastRenderResolution1.Size = new System.Drawing.Size(186, 22);
            this.m_menuFastRenderResolution1.Text = "1024 x 768";
            // 
            // m_menuFastRenderResolution2
            // 
            this.m_menuFastRenderResolution2.Name = "m_menuFastRenderResolution2";
            this.m_menuFastRenderResolution2.Size = new System.Drawing.Size(186, 22);
            this.m_menuFastRenderResolution2.Text = "1280 x 720";
            // 
            // m_menuFastRenderResolution3
            // 
            this.m_menuFastRenderResolution3.Name = "m_menuFastRenderResolution3";
            this.m_menuFastRenderResolution3.Size = new System.Drawing.Size(186, 22);
            this.m_menuFastRenderResolution3.Text = "1920 x 1080 (HD)";
            // 
            // m_menuFastRenderResolution4
            // 
            this.m_menuFastRenderResolution4.Name = "m_menuFastRenderResolution4";
            this.m_menuFastRenderResolution4.Size = new System.Drawing.Size(186, 22);
            this.m_menuFastRenderResolution4.Text = "1920 x 1200";
            // 
            // m_menuFastRenderResolution5
            // 
            this.m_menuFastRenderResolution5.Name = "m_menuFastRenderResolution5";
            this.m_menuFastRenderResolution5.Size = new System.Drawing.Size(186, 22);
            this.m_menuFastRenderResolution5.Text = "2480 x 1754 (A5)";
            // 
            // m_menuFastRenderResolution6
            // 
            this.m_menuFastRenderResolution6.Name = "m_menuFastRenderResolution6";
            this.m_menuFastRenderResolution6.Size = new System.Drawing.Size(186, 22);
            this.m_menuFastRenderResolution6.Text = "3508 x 2480 (A4)";
            // 
            // m_menuFastRenderResolution7
            // 
            this.m_menuFastRenderResolution7.Name = "m_menuFastRenderResolution7";
            this.m_menuFastRenderResolution7.Size = new System.Drawing.Size(186, 22);
            this.m_menuFastRenderResolution7.Text = "3840 x 2160 (4K UHD)";
            // 
            // m_menuFastRenderResolution8
            // 
            this.m_menuFastRenderResolution8.Name = "m_menuFastRenderResolution8";
            this.m_menuFastRenderResolution8.Size = new System.Drawing.Size(186, 22);
            this.m_menuFastRenderResolution8.Text = "4960 x 3508 (A3)";
            // 
            // m_toolTip
            // 
            this.m_toolTip.AutoPopDelay = 5000;
            this.m_toolTip.InitialDelay = 1000;
            this.m_toolTip.ReshowDelay = 500;
            this.m_toolTip.ShowAlways = true;
            // 
            // PreferencesPhototuningControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupBoxPhotoTuningEngine);
            this.Controls.Add(this.m_groupBoxPhotoTuningLight);
            this.Controls.Add(this.m_groupBoxPhotoTuningThreads);
            this.Controls.Add(this.m_groupBoxPhotoTuningWatermark);
            this.Name = "PreferencesPhototuningControl";
            this.Size = new System.Drawing.Size(565, 800);
            this.m_groupBoxPhotoTuningEngine.ResumeLayout(false);
            this.m_groupBoxPhotoTuningEngine.PerformLayout();
            this.m_groupBoxPhotoTuningLight.ResumeLayout(false);
            this.m_groupBoxPhotoTuningLight.PerformLayout();
            this.m_groupBoxPhotoTuningThreads.ResumeLayout(false);
            this.m_groupBoxPhotoTuningThreads.PerformLayout();
            this.m_groupBoxPhotoTuningWatermark.ResumeLayout(false);
            this.m_groupBoxPhotoTuningWatermark.PerformLayout();
            this.m_menuCurtainsResolutions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private	Priteza.Framework.Skin.Controls.SeparatedGroupBox	m_groupBoxPhotoTuningEngine;
        private	Priteza.Framework.Skin.Controls.SeparatedGroupBox	m_groupBoxPhotoTuningLight;
        private	Priteza.Framework.Skin.Controls.SeparatedGroupBox	m_groupBoxPhotoTuningThreads;
        private	Priteza.Framework.Skin.Controls.SeparatedGroupBox	m_groupBoxPhotoTuningWatermark;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxUseVRayFrameBufferForRendering;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxIsRenderClusterStartWithWindows;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxIsRenderClusterEnabled;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRenderClusterSettings;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxIsDefaultWaterMarkEnabled;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDefaultWatermarkBrowse;
        private System.Windows.Forms.ContextMenuStrip m_menuCurtainsResolutions;
        private System.Windows.Forms.ToolStripMenuItem m_menuFastRenderResolution1;
        private System.Windows.Forms.ToolStripMenuItem m_menuFastRenderResolution2;
        private System.Windows.Forms.ToolStripMenuItem m_menuFastRenderResolution3;
        private System.Windows.Forms.ToolStripMenuItem m_menuFastRenderResolution4;
        private System.Windows.Forms.ToolStripMenuItem m_menuFastRenderResolution5;
        private System.Windows.Forms.ToolStripMenuItem m_menuFastRenderResolution6;
        private System.Windows.Forms.ToolStripMenuItem m_menuFastRenderResolution7;
        private System.Windows.Forms.ToolStripMenuItem m_menuFastRenderResolution8;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonFastRenderResolution;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxIsAiDenoisingUsedForPreview;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxIsAutoExposureEnabled;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelAutoExposureCompensation;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericAutoExposureCompensation;
        private System.Windows.Forms.ToolTip m_toolTip;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxIsAutoWhiteBalanceEnabled;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelGiSaturation;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericGiSaturation;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxShadowDetailEnhancement;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxIsDenoiserEnabled;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelChamferEffectSize;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericChamferEffectSize;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxIsGlareEffectEnabled;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxIsChamferEffectEnabled;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelX;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelImageResolution;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericImageSizeY;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericImageSizeX;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_hardwareSettingsButton;
    }
}
