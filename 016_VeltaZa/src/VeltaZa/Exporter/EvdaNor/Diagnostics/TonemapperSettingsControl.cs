/*
 * Shows the exporter's tonemapper settings in a WinForms panel and writes user edits back to them.
 * UpdateUI copies Settings.Tonemapper into the controls once at construction and again whenever
 * SettingsChanged fires. In the other direction, every input's change event goes to
 * OnControlValueChanged, which rebuilds all fields from the controls, stores them, and asks the
 * exporter to apply them and redraw. The two directions share the m_isUpdatingUI flag, which keeps
 * a refresh from being echoed back as an edit. A NaN range limit stands for a disabled limit.
 */
using System;
using System.Windows.Forms;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    public class TonemapperSettingsControl : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because UpdateUI and the handlers touch the controls
        /// it creates.
        /// </summary>
        public TonemapperSettingsControl(BraraZo exporter)
        {
            InitializeComponent();
            m_exporter = exporter;
            // Dispose removes this same handler. Removing it with a new delegate works because
            // delegates compare equal when target and method match.
            m_exporter.Settings.SettingsChanged += new EventHandler(OnSettingsChanged);
            UpdateUI();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // Without this unsubscription the settings object would keep a reference to this
                // control and could call UpdateUI on disposed controls.
                m_exporter.Settings.SettingsChanged -= new EventHandler(OnSettingsChanged);
            }
            base.Dispose(disposing);
        }

        private void OnSettingsChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void UpdateUI()
        {
            // Assigning Value, Checked or SelectedIndex below raises the controls' change events.
            // The flag makes OnControlValueChanged ignore them; otherwise it would write back
            // settings built from a half-refreshed panel. Setting a NumericUpDown Value outside
            // its Minimum..Maximum throws ArgumentOutOfRangeException, so incoming values must lie
            // within the ranges set in InitializeComponent.
            m_isUpdatingUI = true;

            UpdateExposureMode();
            // UpdateTonemapperID forces the ACES filmic checkbox on or off. The assignment from
            // AcesFilmicEnabled further down runs later, so the stored setting is what finally
            // shows.
            UpdateTonemapperID();

            m_numericUpDownMiddleGrey.Value = (decimal)m_exporter.Settings.Tonemapper.AutoExposureMiddleGrey;
            m_numericUpDownExposureCorrectionValue.Value = (decimal)m_exporter.Settings.Tonemapper.ExposureCorrectionValue;
            // A limit is enabled exactly when its value is not NaN. The numeric box shows 0 for
            // NaN because converting NaN to decimal throws OverflowException.
            m_checkBoxLowRangeLimintIsEnabled.Checked = float.IsNaN(m_exporter.Settings.Tonemapper.AutoExposureLowRangeLimit) == false;
            m_numericUpDownLowRangeLimintValue.Value = 
                (decimal)(float.IsNaN(m_exporter.Settings.Tonemapper.AutoExposureLowRangeLimit) ? 0.0f : m_exporter.Settings.Tonemapper.AutoExposureLowRangeLimit);
            m_checkBoxHighRangeLimintIsEnabled.Checked = float.IsNaN(m_exporter.Settings.Tonemapper.AutoExposureHighRangeLimit) == false;
            m_numericUpDownHighRangeLimintValue.Value =
                (decimal)(float.IsNaN(m_exporter.Settings.Tonemapper.AutoExposureHighRangeLimit) ? 0.0f : m_exporter.Settings.Tonemapper.AutoExposureHighRangeLimit);
            m_numericUpDownShoulderStrength.Value = (decimal)m_exporter.Settings.Tonemapper.TonemapperShoulderStrength;
            m_numericUpDownLinearStrength.Value = (decimal)m_exporter.Settings.Tonemapper.TonemapperLinearStrength;
            m_numericUpDownLinearAngle.Value = (decimal)m_exporter.Settings.Tonemapper.TonemapperLinearAngle;
            m_numericUpDownToeStrength.Value = (decimal)m_exporter.Settings.Tonemapper.TonemapperToeStrength;
            m_numericUpDownToeNumerator.Value = (decimal)m_exporter.Settings.Tonemapper.TonemapperToeNumerator;
            m_numericUpDownToeDenominator.Value = (decimal)m_exporter.Settings.Tonemapper.TonemapperToeDenominator;

            m_checkBoxColorCorrectionIsEnabled.Checked = m_exporter.Settings.Tonemapper.ColorCorrectionIsEnabled;
            m_numericUpDownTMCM2Factor.Value = (decimal)m_exporter.Settings.Tonemapper.ColorCorrectionCM2Factor;
            m_numericUpDownTMSaturation.Value = (decimal)m_exporter.Settings.Tonemapper.ColorCorrectionSaturation;
            m_numericUpDownBurnHighlights.Value = (decimal)m_exporter.Settings.Tonemapper.ColorCorrectionBurnHighlights;
            m_numericUpDownCrushBlacks.Value = (decimal)m_exporter.Settings.Tonemapper.ColorCorrectionCrushBlacks;
            m_checkBoxSrgbGammaCorrectionEnabled.Checked = m_exporter.Settings.Tonemapper.SrgbGammaCorrectionEnabled;

            m_checkBoxTMIsBloomEnabled.Checked = m_exporter.Settings.Tonemapper.BloomIsEnabled;
            m_numericUpDownBloomThreshold.Value = (decimal)m_exporter.Settings.Tonemapper.BloomThreshold;
            m_numericUpDownBloomMultiplier.Value = (decimal)m_exporter.Settings.Tonemapper.BloomMultiplier;

            m_checkBoxAcesFilmic.Checked = m_exporter.Settings.Tonemapper.AcesFilmicEnabled;
            m_checkBoxAddGRain.Checked = m_exporter.Settings.Tonemapper.AddGrainEnabled;
            
            m_isUpdatingUI = false;
        }

        private void OnControlValueChanged(object sender, EventArgs e)
        {
            // Set only while UpdateUI runs, so only user edits pass this guard.
            if (m_isUpdatingUI)
                return;

            // Every field is read from its control, not just from the sender's. A single change
            // therefore rewrites the whole tonemapper settings value, which is assigned back to
            // Settings.Tonemapper at the end.
            TonemapperSettings settings;
            settings = m_exporter.Settings.Tonemapper;
            
            // The indexes must match the Items order of the combo box and the mapping in
            // UpdateExposureMode. An index of -1 (no selection) matches no case and leaves the
            // mode as it was.
            switch ((this.m_comboBoxAutoExposureMode as ListControl).SelectedIndex)
            {
                case 0:
                    settings.AutoExposureMode = Priteza.JALRILIO.Scene.TonemapperExposureMode.Disabled;
                    break;
                case 1:
                    settings.AutoExposureMode = Priteza.JALRILIO.Scene.TonemapperExposureMode.Auto;
                    break;
                case 2:
                    settings.AutoExposureMode = Priteza.JALRILIO.Scene.TonemapperExposureMode.AutoLockedWrite;
                    break;
                case 3:
                    settings.AutoExposureMode = Priteza.JALRILIO.Scene.TonemapperExposureMode.LockedRead;
                    break;
            }

            // Same index-to-enum rule as above, mirrored by UpdateTonemapperID. Here index 2
            // selects ACES.
            switch ((m_comboBoxTonemapperID as ListControl).SelectedIndex)
            {
                case 0:
                    settings.TonemapperID = Priteza.JALRILIO.Scene.TonemapperTypes.Standard;
                    break;
                case 1:
                    settings.TonemapperID = Priteza.JALRILIO.Scene.TonemapperTypes.Filmic;
                    break;
                case 2:
                    settings.TonemapperID = Priteza.JALRILIO.Scene.TonemapperTypes.ACES;
                    break;
            }

            settings.ExposureCorrectionValue = (float)m_numericUpDownExposureCorrectionValue.Value;
            // The exposure correction is also pushed to the framework's document, separately from
            // the exporter settings.
            Priteza.Framework.Get.Document.ExposureCorrection = settings.ExposureCorrectionValue;
            settings.AutoExposureMiddleGrey = (float)m_numericUpDownMiddleGrey.Value;
            // An unchecked box stores NaN whatever the number shows. For example, unchecked with
            // 1.5 entered stores NaN, and the next UpdateUI shows 0 with the box unchecked.
            settings.AutoExposureLowRangeLimit =
                (m_checkBoxLowRangeLimintIsEnabled.Checked) ? (float)(m_numericUpDownLowRangeLimintValue.Value) : (float.NaN);
            settings.AutoExposureHighRangeLimit =
                (m_checkBoxHighRangeLimintIsEnabled.Checked) ? (float)(m_numericUpDownHighRangeLimintValue.Value) : (float.NaN);
            settings.ColorCorrectionIsEnabled = m_checkBoxColorCorrectionIsEnabled.Checked;
            settings.ColorCorrectionCM2Factor = (float)m_numericUpDownTMCM2Factor.Value;
            settings.ColorCorrectionSaturation = (float)m_numericUpDownTMSaturation.Value;
            settings.ColorCorrectionBurnHighlights = (float)m_numericUpDownBurnHighlights.Value;
            settings.ColorCorrectionCrushBlacks = (float)m_numericUpDownCrushBlacks.Value;
            settings.SrgbGammaCorrectionEnabled = m_checkBoxSrgbGammaCorrectionEnabled.Checked;
            settings.BloomIsEnabled = m_checkBoxTMIsBloomEnabled.Checked;
            settings.BloomThreshold = (float)m_numericUpDownBloomThreshold.Value;
            settings.BloomMultiplier = (float)m_numericUpDownBloomMultiplier.Value;
            settings.AcesFilmicEnabled = m_checkBoxAcesFilmic.Checked;
            settings.AddGrainEnabled = m_checkBoxAddGRain.Checked;

            settings.TonemapperShoulderStrength = (float)m_numericUpDownShoulderStrength.Value;
            settings.TonemapperLinearStrength = (float)m_numericUpDownLinearStrength.Value;
            settings.TonemapperLinearAngle = (float)m_numericUpDownLinearAngle.Value;
            settings.TonemapperToeStrength = (float)m_numericUpDownToeStrength.Value;
            settings.TonemapperToeNumerator = (float)m_numericUpDownToeNumerator.Value;
            settings.TonemapperToeDenominator = (float)m_numericUpDownToeDenominator.Value;

            // The value is stored before the three exporter calls below, so they run after the new
            // settings are in place.
            m_exporter.Settings.Tonemapper = settings;
            m_exporter.ApplyTonemapperSettings();
            m_exporter.UpdateRenderViewOnDemand();
            m_exporter.DrawScene(false);
        }

        /// <summary>
        /// Inverse of the first switch in OnControlValueChanged. A mode not listed here leaves the
        /// selection unchanged. It is called only from UpdateUI, so the resulting
        /// SelectedIndexChanged is suppressed.
        /// </summary>
        private void UpdateExposureMode()
        {
            switch (m_exporter.Settings.Tonemapper.AutoExposureMode)
            {
                case Priteza.JALRILIO.Scene.TonemapperExposureMode.Disabled:
                    this.m_comboBoxAutoExposureMode.SelectedIndex = 0;
                    break;
                case Priteza.JALRILIO.Scene.TonemapperExposureMode.Auto:
                    this.m_comboBoxAutoExposureMode.SelectedIndex = 1;
                    break;
                case Priteza.JALRILIO.Scene.TonemapperExposureMode.AutoLockedWrite:
                    this.m_comboBoxAutoExposureMode.SelectedIndex = 2;
                    break;
                case Priteza.JALRILIO.Scene.TonemapperExposureMode.LockedRead:
                    this.m_comboBoxAutoExposureMode.SelectedIndex = 3;
                    break;
            }
        }

        /// <summary>
        /// Besides selecting the combo index, this enables the sections that apply to the chosen
        /// tonemapper. Standard enables all of them. Filmic keeps only the curve parameters and the
        /// ACES filmic checkbox. ACES disables both of those as well and unchecks the checkbox.
        /// Disabling a GroupBox also disables the controls inside it.
        /// </summary>
        private void UpdateTonemapperID()
        {
            switch (m_exporter.Settings.Tonemapper.TonemapperID)
            {
                case Priteza.JALRILIO.Scene.TonemapperTypes.Standard:
                    m_comboBoxTonemapperID.SelectedIndex = 0;
                    this.m_groupBoxColorCorrection.Enabled = true;
                    this.m_groupBoxUncharted2CurveParameters.Enabled = true;
                    this.m_groupBoxHiRangeLimit.Enabled = true;
                    this.m_groupBoxLowRangeLimit.Enabled = true;
                    this.m_numericUpDownMiddleGrey.Enabled = true;
                    this.m_checkBoxAcesFilmic.Enabled = true;
                    this.m_checkBoxAcesFilmic.Checked = true;
                    break;
                case Priteza.JALRILIO.Scene.TonemapperTypes.Filmic:
                    m_comboBoxTonemapperID.SelectedIndex = 1;
                    this.m_groupBoxColorCorrection.Enabled = false;
                    this.m_groupBoxUncharted2CurveParameters.Enabled = true;
                    this.m_groupBoxHiRangeLimit.Enabled = false;
                    this.m_groupBoxLowRangeLimit.Enabled = false;
                    this.m_numericUpDownMiddleGrey.Enabled = false;
                    this.m_checkBoxAcesFilmic.Enabled = true;
                    this.m_checkBoxAcesFilmic.Checked = true;
                    break;
                case Priteza.JALRILIO.Scene.TonemapperTypes.ACES:
                    m_comboBoxTonemapperID.SelectedIndex = 2;
                    this.m_groupBoxColorCorrection.Enabled = false;
                    this.m_groupBoxUncharted2CurveParameters.Enabled = false;
                    this.m_groupBoxHiRangeLimit.Enabled = false;
                    this.m_groupBoxLowRangeLimit.Enabled = false;
                    this.m_numericUpDownMiddleGrey.Enabled = false;
                    this.m_checkBoxAcesFilmic.Enabled = false;
                    this.m_checkBoxAcesFilmic.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Builds the layout and wires each numeric box, checkbox and combo box to
        /// OnControlValueChanged. Increments use the decimal(int[]) form, where bits 16 to 23 of
        /// the last element hold the scale. For example, {1,0,0,131072} is 1 with scale 2, which is
        /// 0.01; 65536 gives 0.1 and 196608 gives 0.001. The exposure correction Minimum
        /// {8,0,0,-2147483648} has the sign bit set, so it is -8.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelBloomThreshold = new System.Windows.Forms.Label();
            this.m_labelMiddleGrey = new System.Windows.Forms.Label();
            this.m_labelBloomMultiplier = new System.Windows.Forms.Label();
            this.m_labelGammaCorrection = new System.Windows.Forms.Label();
            this.m_labelCrushBlacks = new System.Windows.Forms.Label();
            this.m_labelBurnHighlights = new System.Windows.Forms.Label();
            this.m_labelTMSaturation = new System.Windows.Forms.Label();
            this.m_labelTMCM2Factor = new System.Windows.Forms.Label();
            this.m_numericUpDownBloomThreshold = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownMiddleGrey = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownBloomMultiplier = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownCrushBlacks = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownBurnHighlights = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownTMSaturation = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownTMCM2Factor = new System.Windows.Forms.NumericUpDown();
            this.m_checkBoxTMIsBloomEnabled = new System.Windows.Forms.CheckBox();
            this.m_labelTMIsBloomEnabled = new System.Windows.Forms.Label();
            this.m_groupBoxLowRangeLimit = new System.Windows.Forms.GroupBox();
            this.m_labelLowRangeLimintIsEnabled = new System.Windows.Forms.Label();
            this.m_checkBoxLowRangeLimintIsEnabled = new System.Windows.Forms.CheckBox();
            this.m_numericUpDownLowRangeLimintValue = new System.Windows.Forms.NumericUpDown();
            this.m_labelLowRangeLimintValue = new System.Windows.Forms.Label();
            this.m_groupBoxHiRangeLimit = new System.Windows.Forms.GroupBox();
            this.m_labelHighRangeLimintIsEnabled = new System.Windows.Forms.Label();
            this.m_checkBoxHighRangeLimintIsEnabled = new System.Windows.Forms.CheckBox();
            this.m_numericUpDownHighRangeLimintValue = new System.Windows.Forms.NumericUpDown();
            this.m_labelHighRangeLimintValue = new System.Windows.Forms.Label();
            this.m_groupBoxAutoExposureIsEnabled = new System.Windows.Forms.GroupBox();
            this.m_labelExposureCorrectionVale = new System.Windows.Forms.Label();
            this.m_numericUpDownExposureCorrectionValue = new System.Windows.Forms.NumericUpDown();
            this.m_comboBoxAutoExposureMode = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_labelIsAutoExposureMode = new System.Windows.Forms.Label();
            this.m_groupBoxColorCorrection = new System.Windows.Forms.GroupBox();
            this.m_checkBoxSrgbGammaCorrectionEnabled = new System.Windows.Forms.CheckBox();
            this.m_checkBoxColorCorrectionIsEnabled = new System.Windows.Forms.CheckBox();
            this.m_labelColorCorrectionIsEnabled = new System.Windows.Forms.Label();
            this.m_groupBoxBloom = new System.Windows.Forms.GroupBox();
            this.m_checkBoxAcesFilmic = new System.Windows.Forms.CheckBox();
            this.m_labelAcesFilmic = new System.Windows.Forms.Label();
            this.m_groupBoxAcesFilmic = new System.Windows.Forms.GroupBox();
            this.m_checkBoxAddGRain = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_groupBoxTonemapper = new System.Windows.Forms.GroupBox();
            this.m_labelTonemapperID = new System.Windows.Forms.Label();
            this.m_comboBoxTonemapperID = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_groupBoxUncharted2CurveParameters = new System.Windows.Forms.GroupBox();
            this.m_numericUpDownToeDenominator = new System.Windows.Forms.NumericUpDown();
            this.m_labelToeDenominator = new System.Windows.Forms.Label();
            this.m_numericUpDownToeNumerator = new System.Windows.Forms.NumericUpDown();
            this.m_labelToeNumerator = new System.Windows.Forms.Label();
            this.m_numericUpDownShoulderStrength = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownToeStrength = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownLinearAngle = new System.Windows.Forms.NumericUpDown();
            this.m_labelToeStrength = new System.Windows.Forms.Label();
            this.m_numericUpDownLinearStrength = new System.Windows.Forms.NumericUpDown();
            this.m_labelLinearAngle = new System.Windows.Forms.Label();
            this.m_labelShoulderStrength = new System.Windows.Forms.Label();
            this.m_labelLinearStrength = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownBloomThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownMiddleGrey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownBloomMultiplier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownCrushBlacks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownBurnHighlights)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownTMSaturation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownTMCM2Factor)).BeginInit();
            this.m_groupBoxLowRangeLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLowRangeLimintValue)).BeginInit();
            this.m_groupBoxHiRangeLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownHighRangeLimintValue)).BeginInit();
            this.m_groupBoxAutoExposureIsEnabled.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownExposureCorrectionValue)).BeginInit();
            this.m_groupBoxColorCorrection.SuspendLayout();
            this.m_groupBoxBloom.SuspendLayout();
            this.m_groupBoxAcesFilmic.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.m_groupBoxTonemapper.SuspendLayout();
            this.m_groupBoxUncharted2CurveParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownToeDenominator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownToeNumerator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownShoulderStrength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownToeStrength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLinearAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLinearStrength)).BeginInit();
            this.SuspendLayout();
            // 
            // m_labelBloomThreshold
            // 
            this.m_labelBloomThreshold.AutoSize = true;
            this.m_labelBloomThreshold.Location = new System.Drawing.Point(102, 44);
            this.m_labelBloomThreshold.Name = "m_labelBloomThreshold";
            this.m_labelBloomThreshold.Size = new System.Drawing.Size(54, 13);
            this.m_labelBloomThreshold.TabIndex = 2;
            this.m_labelBloomThreshold.Text = "Threshold";
            // 
            // m_labelMiddleGrey
            // 
            this.m_labelMiddleGrey.AutoSize = true;
            this.m_labelMiddleGrey.Location = new System.Drawing.Point(89, 44);
            this.m_labelMiddleGrey.Name = "m_labelMiddleGrey";
            this.m_labelMiddleGrey.Size = new System.Drawing.Size(63, 13);
            this.m_labelMiddleGrey.TabIndex = 2;
            this.m_labelMiddleGrey.Text = "Middle Grey";
            // 
            // m_labelBloomMultiplier
            // 
            this.m_labelBloomMultiplier.AutoSize = true;
            this.m_labelBloomMultiplier.Location = new System.Drawing.Point(110, 72);
            this.m_labelBloomMultiplier.Name = "m_labelBloomMultiplier";
            this.m_labelBloomMultiplier.Size = new System.Drawing.Size(48, 13);
            this.m_labelBloomMultiplier.TabIndex = 2;
            this.m_labelBloomMultiplier.Text = "Multiplier";
            // 
            // m_labelGammaCorrection
            // 
            this.m_labelGammaCorrection.AutoSize = true;
            this.m_labelGammaCorrection.Location = new System.Drawing.Point(7, 152);
            this.m_labelGammaCorrection.Name = "m_labelGammaCorrection";
            this.m_labelGammaCorrection.Size = new System.Drawing.Size(124, 13);
            this.m_labelGammaCorrection.TabIndex = 2;
            this.m_labelGammaCorrection.Text = "sRGB Gamma correction";
            // 
            // m_labelCrushBlacks
            // 
            this.m_labelCrushBlacks.AutoSize = true;
            this.m_labelCrushBlacks.Location = new System.Drawing.Point(83, 126);
            this.m_labelCrushBlacks.Name = "m_labelCrushBlacks";
            this.m_labelCrushBlacks.Size = new System.Drawing.Size(69, 13);
            this.m_labelCrushBlacks.TabIndex = 2;
            this.m_labelCrushBlacks.Text = "Crush Blacks";
            // 
            // m_labelBurnHighlights
            // 
            this.m_labelBurnHighlights.AutoSize = true;
            this.m_labelBurnHighlights.Location = new System.Drawing.Point(69, 99);
            this.m_labelBurnHighlights.Name = "m_labelBurnHighlights";
            this.m_labelBurnHighlights.Size = new System.Drawing.Size(78, 13);
            this.m_labelBurnHighlights.TabIndex = 2;
            this.m_labelBurnHighlights.Text = "Burn Highlights";
            // 
            // m_labelTMSaturation
            // 
            this.m_labelTMSaturation.AutoSize = true;
            this.m_labelTMSaturation.Location = new System.Drawing.Point(101, 71);
            this.m_labelTMSaturation.Name = "m_labelTMSaturation";
            this.m_labelTMSaturation.Size = new System.Drawing.Size(55, 13);
            this.m_labelTMSaturation.TabIndex = 2;
            this.m_labelTMSaturation.Text = "Saturation";
            // 
            // m_labelTMCM2Factor
            // 
            this.m_labelTMCM2Factor.AutoSize = true;
            this.m_labelTMCM2Factor.Location = new System.Drawing.Point(93, 43);
            this.m_labelTMCM2Factor.Name = "m_labelTMCM2Factor";
            this.m_labelTMCM2Factor.Size = new System.Drawing.Size(62, 13);
            this.m_labelTMCM2Factor.TabIndex = 2;
            this.m_labelTMCM2Factor.Text = "CM2 Factor";
            // 
            // m_numericUpDownBloomThreshold
            // 
            this.m_numericUpDownBloomThreshold.DecimalPlaces = 3;
            this.m_numericUpDownBloomThreshold.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numericUpDownBloomThreshold.Location = new System.Drawing.Point(179, 42);
            this.m_numericUpDownBloomThreshold.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownBloomThreshold.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numericUpDownBloomThreshold.Name = "m_numericUpDownBloomThreshold";
            this.m_numericUpDownBloomThreshold.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownBloomThreshold.TabIndex = 1;
            this.m_numericUpDownBloomThreshold.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_numericUpDownMiddleGrey
            // 
            this.m_numericUpDownMiddleGrey.DecimalPlaces = 3;
            this.m_numericUpDownMiddleGrey.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numericUpDownMiddleGrey.Location = new System.Drawing.Point(179, 42);
            this.m_numericUpDownMiddleGrey.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownMiddleGrey.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numericUpDownMiddleGrey.Name = "m_numericUpDownMiddleGrey";
            this.m_numericUpDownMiddleGrey.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownMiddleGrey.TabIndex = 1;
            this.m_numericUpDownMiddleGrey.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_numericUpDownBloomMultiplier
            // 
            this.m_numericUpDownBloomMultiplier.DecimalPlaces = 3;
            this.m_numericUpDownBloomMultiplier.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.m_numericUpDownBloomMultiplier.Location = new System.Drawing.Point(179, 69);
            this.m_numericUpDownBloomMultiplier.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownBloomMultiplier.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numericUpDownBloomMultiplier.Name = "m_numericUpDownBloomMultiplier";
            this.m_numericUpDownBloomMultiplier.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownBloomMultiplier.TabIndex = 1;
            this.m_numericUpDownBloomMultiplier.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_numericUpDownCrushBlacks
            // 
            this.m_numericUpDownCrushBlacks.DecimalPlaces = 3;
            this.m_numericUpDownCrushBlacks.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numericUpDownCrushBlacks.Location = new System.Drawing.Point(179, 124);
            this.m_numericUpDownCrushBlacks.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownCrushBlacks.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numericUpDownCrushBlacks.Name = "m_numericUpDownCrushBlacks";
            this.m_numericUpDownCrushBlacks.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownCrushBlacks.TabIndex = 1;
            this.m_numericUpDownCrushBlacks.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_numericUpDownBurnHighlights
            // 
            this.m_numericUpDownBurnHighlights.DecimalPlaces = 3;
            this.m_numericUpDownBurnHighlights.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numericUpDownBurnHighlights.Location = new System.Drawing.Point(179, 96);
            this.m_numericUpDownBurnHighlights.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownBurnHighlights.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numericUpDownBurnHighlights.Name = "m_numericUpDownBurnHighlights";
            this.m_numericUpDownBurnHighlights.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownBurnHighlights.TabIndex = 1;
            this.m_numericUpDownBurnHighlights.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_numericUpDownTMSaturation
            // 
            this.m_numericUpDownTMSaturation.DecimalPlaces = 3;
            this.m_numericUpDownTMSaturation.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numericUpDownTMSaturation.Location = new System.Drawing.Point(179, 67);
            this.m_numericUpDownTMSaturation.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownTMSaturation.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numericUpDownTMSaturation.Name = "m_numericUpDownTMSaturation";
            this.m_numericUpDownTMSaturation.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownTMSaturation.TabIndex = 1;
            this.m_numericUpDownTMSaturation.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_numericUpDownTMCM2Factor
            // 
            this.m_numericUpDownTMCM2Factor.DecimalPlaces = 3;
            this.m_numericUpDownTMCM2Factor.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownTMCM2Factor.Location = new System.Drawing.Point(179, 40);
            this.m_numericUpDownTMCM2Factor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownTMCM2Factor.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numericUpDownTMCM2Factor.Name = "m_numericUpDownTMCM2Factor";
            this.m_numericUpDownTMCM2Factor.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownTMCM2Factor.TabIndex = 1;
            this.m_numericUpDownTMCM2Factor.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_checkBoxTMIsBloomEnabled
            // 
            this.m_checkBoxTMIsBloomEnabled.AutoSize = true;
            this.m_checkBoxTMIsBloomEnabled.Location = new System.Drawing.Point(179, 19);
            this.m_checkBoxTMIsBloomEnabled.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_checkBoxTMIsBloomEnabled.Name = "m_checkBoxTMIsBloomEnabled";
            this.m_checkBoxTMIsBloomEnabled.Size = new System.Drawing.Size(15, 14);
            this.m_checkBoxTMIsBloomEnabled.TabIndex = 1;
            this.m_checkBoxTMIsBloomEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxTMIsBloomEnabled.CheckedChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_labelTMIsBloomEnabled
            // 
            this.m_labelTMIsBloomEnabled.AutoSize = true;
            this.m_labelTMIsBloomEnabled.Location = new System.Drawing.Point(99, 19);
            this.m_labelTMIsBloomEnabled.Name = "m_labelTMIsBloomEnabled";
            this.m_labelTMIsBloomEnabled.Size = new System.Drawing.Size(57, 13);
            this.m_labelTMIsBloomEnabled.TabIndex = 0;
            this.m_labelTMIsBloomEnabled.Text = "Is Enabled";
            // 
            // m_groupBoxLowRangeLimit
            // 
            this.m_groupBoxLowRangeLimit.Controls.Add(this.m_labelLowRangeLimintIsEnabled);
            this.m_groupBoxLowRangeLimit.Controls.Add(this.m_checkBoxLowRangeLimintIsEnabled);
            this.m_groupBoxLowRangeLimit.Controls.Add(this.m_numericUpDownLowRangeLimintValue);
            this.m_groupBoxLowRangeLimit.Controls.Add(this.m_labelLowRangeLimintValue);
            this.m_groupBoxLowRangeLimit.Location = new System.Drawing.Point(5, 116);
            this.m_groupBoxLowRangeLimit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxLowRangeLimit.Name = "m_groupBoxLowRangeLimit";
            this.m_groupBoxLowRangeLimit.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxLowRangeLimit.Size = new System.Drawing.Size(260, 78);
            this.m_groupBoxLowRangeLimit.TabIndex = 3;
            this.m_groupBoxLowRangeLimit.TabStop = false;
            this.m_groupBoxLowRangeLimit.Text = "Low Range Limit";
            // 
            // m_labelLowRangeLimintIsEnabled
            // 
            this.m_labelLowRangeLimintIsEnabled.AutoSize = true;
            this.m_labelLowRangeLimintIsEnabled.Location = new System.Drawing.Point(90, 15);
            this.m_labelLowRangeLimintIsEnabled.Name = "m_labelLowRangeLimintIsEnabled";
            this.m_labelLowRangeLimintIsEnabled.Size = new System.Drawing.Size(57, 13);
            this.m_labelLowRangeLimintIsEnabled.TabIndex = 1;
            this.m_labelLowRangeLimintIsEnabled.Text = "Is Enabled";
            // 
            // m_checkBoxLowRangeLimintIsEnabled
            // 
            this.m_checkBoxLowRangeLimintIsEnabled.AutoSize = true;
            this.m_checkBoxLowRangeLimintIsEnabled.Location = new System.Drawing.Point(174, 19);
            this.m_checkBoxLowRangeLimintIsEnabled.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_checkBoxLowRangeLimintIsEnabled.Name = "m_checkBoxLowRangeLimintIsEnabled";
            this.m_checkBoxLowRangeLimintIsEnabled.Size = new System.Drawing.Size(15, 14);
            this.m_checkBoxLowRangeLimintIsEnabled.TabIndex = 0;
            this.m_checkBoxLowRangeLimintIsEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxLowRangeLimintIsEnabled.CheckedChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_numericUpDownLowRangeLimintValue
            // 
            this.m_numericUpDownLowRangeLimintValue.DecimalPlaces = 3;
            this.m_numericUpDownLowRangeLimintValue.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownLowRangeLimintValue.Location = new System.Drawing.Point(174, 42);
            this.m_numericUpDownLowRangeLimintValue.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownLowRangeLimintValue.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numericUpDownLowRangeLimintValue.Name = "m_numericUpDownLowRangeLimintValue";
            this.m_numericUpDownLowRangeLimintValue.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownLowRangeLimintValue.TabIndex = 1;
            this.m_numericUpDownLowRangeLimintValue.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_labelLowRangeLimintValue
            // 
            this.m_labelLowRangeLimintValue.AutoSize = true;
            this.m_labelLowRangeLimintValue.Location = new System.Drawing.Point(113, 44);
            this.m_labelLowRangeLimintValue.Name = "m_labelLowRangeLimintValue";
            this.m_labelLowRangeLimintValue.Size = new System.Drawing.Size(34, 13);
            this.m_labelLowRangeLimintValue.TabIndex = 2;
            this.m_labelLowRangeLimintValue.Text = "Value";
            // 
            // m_groupBoxHiRangeLimit
            // 
            this.m_groupBoxHiRangeLimit.Controls.Add(this.m_labelHighRangeLimintIsEnabled);
            this.m_groupBoxHiRangeLimit.Controls.Add(this.m_checkBoxHighRangeLimintIsEnabled);
            this.m_groupBoxHiRangeLimit.Controls.Add(this.m_numericUpDownHighRangeLimintValue);
            this.m_groupBoxHiRangeLimit.Controls.Add(this.m_labelHighRangeLimintValue);
            this.m_groupBoxHiRangeLimit.Location = new System.Drawing.Point(5, 198);
            this.m_groupBoxHiRangeLimit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxHiRangeLimit.Name = "m_groupBoxHiRangeLimit";
            this.m_groupBoxHiRangeLimit.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxHiRangeLimit.Size = new System.Drawing.Size(260, 78);
            this.m_groupBoxHiRangeLimit.TabIndex = 3;
            this.m_groupBoxHiRangeLimit.TabStop = false;
            this.m_groupBoxHiRangeLimit.Text = "High Range Limit";
            // 
            // m_labelHighRangeLimintIsEnabled
            // 
            this.m_labelHighRangeLimintIsEnabled.AutoSize = true;
            this.m_labelHighRangeLimintIsEnabled.Location = new System.Drawing.Point(94, 18);
            this.m_labelHighRangeLimintIsEnabled.Name = "m_labelHighRangeLimintIsEnabled";
            this.m_labelHighRangeLimintIsEnabled.Size = new System.Drawing.Size(57, 13);
            this.m_labelHighRangeLimintIsEnabled.TabIndex = 1;
            this.m_labelHighRangeLimintIsEnabled.Text = "Is Enabled";
            // 
            // m_checkBoxHighRangeLimintIsEnabled
            // 
            this.m_checkBoxHighRangeLimintIsEnabled.AutoSize = true;
            this.m_checkBoxHighRangeLimintIsEnabled.Location = new System.Drawing.Point(174, 19);
            this.m_checkBoxHighRangeLimintIsEnabled.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_checkBoxHighRangeLimintIsEnabled.Name = "m_checkBoxHighRangeLimintIsEnabled";
            this.m_checkBoxHighRangeLimintIsEnabled.Size = new System.Drawing.Size(15, 14);
            this.m_checkBoxHighRangeLimintIsEnabled.TabIndex = 0;
            this.m_checkBoxHighRangeLimintIsEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxHighRangeLimintIsEnabled.CheckedChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_numericUpDownHighRangeLimintValue
            // 
            this.m_numericUpDownHighRangeLimintValue.DecimalPlaces = 3;
            this.m_numericUpDownHighRangeLimintValue.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownHighRangeLimintValue.Location = new System.Drawing.Point(174, 42);
            this.m_numericUpDownHighRangeLimintValue.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownHighRangeLimintValue.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numericUpDownHighRangeLimintValue.Name = "m_numericUpDownHighRangeLimintValue";
            this.m_numericUpDownHighRangeLimintValue.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownHighRangeLimintValue.TabIndex = 1;
            this.m_numericUpDownHighRangeLimintValue.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_labelHighRangeLimintValue
            // 
            this.m_labelHighRangeLimintValue.AutoSize = true;
            this.m_labelHighRangeLimintValue.Location = new System.Drawing.Point(113, 42);
            this.m_labelHighRangeLimintValue.Name = "m_labelHighRangeLimintValue";
            this.m_labelHighRangeLimintValue.Size = new System.Drawing.Size(34, 13);
            this.m_labelHighRangeLimintValue.TabIndex = 2;
            this.m_labelHighRangeLimintValue.Text = "Value";
            // 
            // m_groupBoxAutoExposureIsEnabled
            // 
            this.m_groupBoxAutoExposureIsEnabled.Controls.Add(this.m_labelExposureCorrectionVale);
            this.m_groupBoxAutoExposureIsEnabled.Controls.Add(this.m_numericUpDownExposureCorrectionValue);
            this.m_groupBoxAutoExposureIsEnabled.Controls.Add(this.m_comboBoxAutoExposureMode);
            this.m_groupBoxAutoExposureIsEnabled.Controls.Add(this.m_labelIsAutoExposureMode);
            this.m_groupBoxAutoExposureIsEnabled.Controls.Add(this.m_groupBoxHiRangeLimit);
            this.m_groupBoxAutoExposureIsEnabled.Controls.Add(this.m_groupBoxLowRangeLimit);
            this.m_groupBoxAutoExposureIsEnabled.Controls.Add(this.m_labelMiddleGrey);
            this.m_groupBoxAutoExposureIsEnabled.Controls.Add(this.m_numericUpDownMiddleGrey);
            this.m_groupBoxAutoExposureIsEnabled.Location = new System.Drawing.Point(3, 2);
            this.m_groupBoxAutoExposureIsEnabled.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxAutoExposureIsEnabled.Name = "m_groupBoxAutoExposureIsEnabled";
            this.m_groupBoxAutoExposureIsEnabled.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxAutoExposureIsEnabled.Size = new System.Drawing.Size(271, 285);
            this.m_groupBoxAutoExposureIsEnabled.TabIndex = 4;
            this.m_groupBoxAutoExposureIsEnabled.TabStop = false;
            this.m_groupBoxAutoExposureIsEnabled.Text = "Exposure";
            // 
            // m_labelExposureCorrectionVale
            // 
            this.m_labelExposureCorrectionVale.AutoSize = true;
            this.m_labelExposureCorrectionVale.Location = new System.Drawing.Point(20, 74);
            this.m_labelExposureCorrectionVale.Name = "m_labelExposureCorrectionVale";
            this.m_labelExposureCorrectionVale.Size = new System.Drawing.Size(132, 13);
            this.m_labelExposureCorrectionVale.TabIndex = 7;
            this.m_labelExposureCorrectionVale.Text = "Exposure Correction Value";
            // 
            // m_numericUpDownExposureCorrectionValue
            // 
            this.m_numericUpDownExposureCorrectionValue.DecimalPlaces = 1;
            this.m_numericUpDownExposureCorrectionValue.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownExposureCorrectionValue.Location = new System.Drawing.Point(179, 72);
            this.m_numericUpDownExposureCorrectionValue.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownExposureCorrectionValue.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.m_numericUpDownExposureCorrectionValue.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            -2147483648});
            this.m_numericUpDownExposureCorrectionValue.Name = "m_numericUpDownExposureCorrectionValue";
            this.m_numericUpDownExposureCorrectionValue.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownExposureCorrectionValue.TabIndex = 6;
            this.m_numericUpDownExposureCorrectionValue.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_comboBoxAutoExposureMode
            // 
            this.m_comboBoxAutoExposureMode.FormattingEnabled = true;
            this.m_comboBoxAutoExposureMode.Items.AddRange(new object[] {
            "Disabled,",
            "Auto,",
            "AutoLockedWrite,",
            "LockedRead"});
            this.m_comboBoxAutoExposureMode.Location = new System.Drawing.Point(179, 15);
            this.m_comboBoxAutoExposureMode.Name = "m_comboBoxAutoExposureMode";
            this.m_comboBoxAutoExposureMode.Size = new System.Drawing.Size(80, 21);
            this.m_comboBoxAutoExposureMode.TabIndex = 4;
            this.m_comboBoxAutoExposureMode.SelectedIndexChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_labelIsAutoExposureMode
            // 
            this.m_labelIsAutoExposureMode.AutoSize = true;
            this.m_labelIsAutoExposureMode.Location = new System.Drawing.Point(56, 19);
            this.m_labelIsAutoExposureMode.Name = "m_labelIsAutoExposureMode";
            this.m_labelIsAutoExposureMode.Size = new System.Drawing.Size(105, 13);
            this.m_labelIsAutoExposureMode.TabIndex = 1;
            this.m_labelIsAutoExposureMode.Text = "Auto Exposure mode";
            // 
            // m_groupBoxColorCorrection
            // 
            this.m_groupBoxColorCorrection.Controls.Add(this.m_checkBoxSrgbGammaCorrectionEnabled);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_checkBoxColorCorrectionIsEnabled);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_labelColorCorrectionIsEnabled);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_numericUpDownTMCM2Factor);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_numericUpDownCrushBlacks);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_labelGammaCorrection);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_numericUpDownBurnHighlights);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_labelCrushBlacks);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_numericUpDownTMSaturation);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_labelBurnHighlights);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_labelTMCM2Factor);
            this.m_groupBoxColorCorrection.Controls.Add(this.m_labelTMSaturation);
            this.m_groupBoxColorCorrection.Location = new System.Drawing.Point(3, 514);
            this.m_groupBoxColorCorrection.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxColorCorrection.Name = "m_groupBoxColorCorrection";
            this.m_groupBoxColorCorrection.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxColorCorrection.Size = new System.Drawing.Size(271, 174);
            this.m_groupBoxColorCorrection.TabIndex = 5;
            this.m_groupBoxColorCorrection.TabStop = false;
            this.m_groupBoxColorCorrection.Text = "Color Correction";
            // 
            // m_checkBoxSrgbGammaCorrectionEnabled
            // 
            this.m_checkBoxSrgbGammaCorrectionEnabled.AutoSize = true;
            this.m_checkBoxSrgbGammaCorrectionEnabled.Location = new System.Drawing.Point(179, 152);
            this.m_checkBoxSrgbGammaCorrectionEnabled.Margin = new System.Windows.Forms.Padding(4);
            this.m_checkBoxSrgbGammaCorrectionEnabled.Name = "m_checkBoxSrgbGammaCorrectionEnabled";
            this.m_checkBoxSrgbGammaCorrectionEnabled.Size = new System.Drawing.Size(15, 14);
            this.m_checkBoxSrgbGammaCorrectionEnabled.TabIndex = 3;
            this.m_checkBoxSrgbGammaCorrectionEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxSrgbGammaCorrectionEnabled.CheckedChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_checkBoxColorCorrectionIsEnabled
            // 
            this.m_checkBoxColorCorrectionIsEnabled.AutoSize = true;
            this.m_checkBoxColorCorrectionIsEnabled.Location = new System.Drawing.Point(179, 17);
            this.m_checkBoxColorCorrectionIsEnabled.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_checkBoxColorCorrectionIsEnabled.Name = "m_checkBoxColorCorrectionIsEnabled";
            this.m_checkBoxColorCorrectionIsEnabled.Size = new System.Drawing.Size(15, 14);
            this.m_checkBoxColorCorrectionIsEnabled.TabIndex = 1;
            this.m_checkBoxColorCorrectionIsEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxColorCorrectionIsEnabled.CheckedChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_labelColorCorrectionIsEnabled
            // 
            this.m_labelColorCorrectionIsEnabled.AutoSize = true;
            this.m_labelColorCorrectionIsEnabled.Location = new System.Drawing.Point(99, 17);
            this.m_labelColorCorrectionIsEnabled.Name = "m_labelColorCorrectionIsEnabled";
            this.m_labelColorCorrectionIsEnabled.Size = new System.Drawing.Size(57, 13);
            this.m_labelColorCorrectionIsEnabled.TabIndex = 0;
            this.m_labelColorCorrectionIsEnabled.Text = "Is Enabled";
            // 
            // m_groupBoxBloom
            // 
            this.m_groupBoxBloom.Controls.Add(this.m_checkBoxTMIsBloomEnabled);
            this.m_groupBoxBloom.Controls.Add(this.m_labelTMIsBloomEnabled);
            this.m_groupBoxBloom.Controls.Add(this.m_labelBloomThreshold);
            this.m_groupBoxBloom.Controls.Add(this.m_numericUpDownBloomThreshold);
            this.m_groupBoxBloom.Controls.Add(this.m_numericUpDownBloomMultiplier);
            this.m_groupBoxBloom.Controls.Add(this.m_labelBloomMultiplier);
            this.m_groupBoxBloom.Location = new System.Drawing.Point(3, 691);
            this.m_groupBoxBloom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxBloom.Name = "m_groupBoxBloom";
            this.m_groupBoxBloom.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_groupBoxBloom.Size = new System.Drawing.Size(271, 102);
            this.m_groupBoxBloom.TabIndex = 6;
            this.m_groupBoxBloom.TabStop = false;
            this.m_groupBoxBloom.Text = "Bloom";
            // 
            // m_checkBoxAcesFilmic
            // 
            this.m_checkBoxAcesFilmic.AutoSize = true;
            this.m_checkBoxAcesFilmic.Location = new System.Drawing.Point(179, 21);
            this.m_checkBoxAcesFilmic.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_checkBoxAcesFilmic.Name = "m_checkBoxAcesFilmic";
            this.m_checkBoxAcesFilmic.Size = new System.Drawing.Size(15, 14);
            this.m_checkBoxAcesFilmic.TabIndex = 4;
            this.m_checkBoxAcesFilmic.UseVisualStyleBackColor = true;
            this.m_checkBoxAcesFilmic.CheckedChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_labelAcesFilmic
            // 
            this.m_labelAcesFilmic.AutoSize = true;
            this.m_labelAcesFilmic.Location = new System.Drawing.Point(99, 20);
            this.m_labelAcesFilmic.Name = "m_labelAcesFilmic";
            this.m_labelAcesFilmic.Size = new System.Drawing.Size(57, 13);
            this.m_labelAcesFilmic.TabIndex = 3;
            this.m_labelAcesFilmic.Text = "Is Enabled";
            // 
            // m_groupBoxAcesFilmic
            // 
            this.m_groupBoxAcesFilmic.Controls.Add(this.m_labelAcesFilmic);
            this.m_groupBoxAcesFilmic.Controls.Add(this.m_checkBoxAcesFilmic);
            this.m_groupBoxAcesFilmic.Location = new System.Drawing.Point(3, 798);
            this.m_groupBoxAcesFilmic.Name = "m_groupBoxAcesFilmic";
            this.m_groupBoxAcesFilmic.Size = new System.Drawing.Size(271, 48);
            this.m_groupBoxAcesFilmic.TabIndex = 7;
            this.m_groupBoxAcesFilmic.TabStop = false;
            this.m_groupBoxAcesFilmic.Text = "ACES Filmic";
            // 
            // m_checkBoxAddGRain
            // 
            this.m_checkBoxAddGRain.AutoSize = true;
            this.m_checkBoxAddGRain.Location = new System.Drawing.Point(176, 20);
            this.m_checkBoxAddGRain.Margin = new System.Windows.Forms.Padding(2);
            this.m_checkBoxAddGRain.Name = "m_checkBoxAddGRain";
            this.m_checkBoxAddGRain.Size = new System.Drawing.Size(15, 14);
            this.m_checkBoxAddGRain.TabIndex = 8;
            this.m_checkBoxAddGRain.UseVisualStyleBackColor = true;
            this.m_checkBoxAddGRain.CheckedChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.m_checkBoxAddGRain);
            this.groupBox1.Location = new System.Drawing.Point(6, 852);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(271, 48);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Grain";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(97, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Is Enabled";
            // 
            // m_groupBoxTonemapper
            // 
            this.m_groupBoxTonemapper.Controls.Add(this.m_labelTonemapperID);
            this.m_groupBoxTonemapper.Controls.Add(this.m_comboBoxTonemapperID);
            this.m_groupBoxTonemapper.Controls.Add(this.m_groupBoxUncharted2CurveParameters);
            this.m_groupBoxTonemapper.Location = new System.Drawing.Point(3, 290);
            this.m_groupBoxTonemapper.Name = "m_groupBoxTonemapper";
            this.m_groupBoxTonemapper.Size = new System.Drawing.Size(271, 219);
            this.m_groupBoxTonemapper.TabIndex = 10;
            this.m_groupBoxTonemapper.TabStop = false;
            this.m_groupBoxTonemapper.Text = "Tonemapper";
            // 
            // m_labelTonemapperID
            // 
            this.m_labelTonemapperID.AutoSize = true;
            this.m_labelTonemapperID.Location = new System.Drawing.Point(101, 22);
            this.m_labelTonemapperID.Name = "m_labelTonemapperID";
            this.m_labelTonemapperID.Size = new System.Drawing.Size(18, 13);
            this.m_labelTonemapperID.TabIndex = 12;
            this.m_labelTonemapperID.Text = "ID";
            // 
            // m_comboBoxTonemapperID
            // 
            this.m_comboBoxTonemapperID.FormattingEnabled = true;
            this.m_comboBoxTonemapperID.Items.AddRange(new object[] {
            "Standard,",
            "Filmic,",
            "ACES"});
            this.m_comboBoxTonemapperID.Location = new System.Drawing.Point(125, 19);
            this.m_comboBoxTonemapperID.Name = "m_comboBoxTonemapperID";
            this.m_comboBoxTonemapperID.Size = new System.Drawing.Size(134, 21);
            this.m_comboBoxTonemapperID.TabIndex = 11;
            this.m_comboBoxTonemapperID.SelectedIndexChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_groupBoxUncharted2CurveParameters
            // 
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_numericUpDownToeDenominator);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_labelToeDenominator);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_numericUpDownToeNumerator);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_labelToeNumerator);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_numericUpDownShoulderStrength);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_numericUpDownToeStrength);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_numericUpDownLinearAngle);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_labelToeStrength);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_numericUpDownLinearStrength);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_labelLinearAngle);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_labelShoulderStrength);
            this.m_groupBoxUncharted2CurveParameters.Controls.Add(this.m_labelLinearStrength);
            this.m_groupBoxUncharted2CurveParameters.Location = new System.Drawing.Point(5, 49);
            this.m_groupBoxUncharted2CurveParameters.Name = "m_groupBoxUncharted2CurveParameters";
            this.m_groupBoxUncharted2CurveParameters.Size = new System.Drawing.Size(260, 161);
            this.m_groupBoxUncharted2CurveParameters.TabIndex = 10;
            this.m_groupBoxUncharted2CurveParameters.TabStop = false;
            this.m_groupBoxUncharted2CurveParameters.Text = "Uncharted2 Tonemapping Curve";
            // 
            // m_numericUpDownToeDenominator
            // 
            this.m_numericUpDownToeDenominator.DecimalPlaces = 2;
            this.m_numericUpDownToeDenominator.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.m_numericUpDownToeDenominator.Location = new System.Drawing.Point(174, 136);
            this.m_numericUpDownToeDenominator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownToeDenominator.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.m_numericUpDownToeDenominator.Name = "m_numericUpDownToeDenominator";
            this.m_numericUpDownToeDenominator.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownToeDenominator.TabIndex = 13;
            this.m_numericUpDownToeDenominator.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_labelToeDenominator
            // 
            this.m_labelToeDenominator.AutoSize = true;
            this.m_labelToeDenominator.Location = new System.Drawing.Point(41, 138);
            this.m_labelToeDenominator.Name = "m_labelToeDenominator";
            this.m_labelToeDenominator.Size = new System.Drawing.Size(106, 13);
            this.m_labelToeDenominator.TabIndex = 14;
            this.m_labelToeDenominator.Text = "Toe Denominator (D)";
            // 
            // m_numericUpDownToeNumerator
            // 
            this.m_numericUpDownToeNumerator.DecimalPlaces = 2;
            this.m_numericUpDownToeNumerator.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numericUpDownToeNumerator.Location = new System.Drawing.Point(174, 112);
            this.m_numericUpDownToeNumerator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownToeNumerator.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.m_numericUpDownToeNumerator.Name = "m_numericUpDownToeNumerator";
            this.m_numericUpDownToeNumerator.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownToeNumerator.TabIndex = 11;
            this.m_numericUpDownToeNumerator.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_labelToeNumerator
            // 
            this.m_labelToeNumerator.AutoSize = true;
            this.m_labelToeNumerator.Location = new System.Drawing.Point(53, 114);
            this.m_labelToeNumerator.Name = "m_labelToeNumerator";
            this.m_labelToeNumerator.Size = new System.Drawing.Size(94, 13);
            this.m_labelToeNumerator.TabIndex = 12;
            this.m_labelToeNumerator.Text = "Toe Numerator (E)";
            // 
            // m_numericUpDownShoulderStrength
            // 
            this.m_numericUpDownShoulderStrength.DecimalPlaces = 2;
            this.m_numericUpDownShoulderStrength.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.m_numericUpDownShoulderStrength.Location = new System.Drawing.Point(174, 16);
            this.m_numericUpDownShoulderStrength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownShoulderStrength.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.m_numericUpDownShoulderStrength.Name = "m_numericUpDownShoulderStrength";
            this.m_numericUpDownShoulderStrength.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownShoulderStrength.TabIndex = 3;
            this.m_numericUpDownShoulderStrength.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_numericUpDownToeStrength
            // 
            this.m_numericUpDownToeStrength.DecimalPlaces = 2;
            this.m_numericUpDownToeStrength.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.m_numericUpDownToeStrength.Location = new System.Drawing.Point(174, 88);
            this.m_numericUpDownToeStrength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownToeStrength.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.m_numericUpDownToeStrength.Name = "m_numericUpDownToeStrength";
            this.m_numericUpDownToeStrength.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownToeStrength.TabIndex = 4;
            this.m_numericUpDownToeStrength.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_numericUpDownLinearAngle
            // 
            this.m_numericUpDownLinearAngle.DecimalPlaces = 2;
            this.m_numericUpDownLinearAngle.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.m_numericUpDownLinearAngle.Location = new System.Drawing.Point(174, 64);
            this.m_numericUpDownLinearAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownLinearAngle.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericUpDownLinearAngle.Name = "m_numericUpDownLinearAngle";
            this.m_numericUpDownLinearAngle.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownLinearAngle.TabIndex = 5;
            this.m_numericUpDownLinearAngle.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_labelToeStrength
            // 
            this.m_labelToeStrength.AutoSize = true;
            this.m_labelToeStrength.Location = new System.Drawing.Point(64, 90);
            this.m_labelToeStrength.Name = "m_labelToeStrength";
            this.m_labelToeStrength.Size = new System.Drawing.Size(86, 13);
            this.m_labelToeStrength.TabIndex = 7;
            this.m_labelToeStrength.Text = "Toe Strength (D)";
            // 
            // m_numericUpDownLinearStrength
            // 
            this.m_numericUpDownLinearStrength.DecimalPlaces = 2;
            this.m_numericUpDownLinearStrength.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.m_numericUpDownLinearStrength.Location = new System.Drawing.Point(174, 40);
            this.m_numericUpDownLinearStrength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_numericUpDownLinearStrength.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.m_numericUpDownLinearStrength.Name = "m_numericUpDownLinearStrength";
            this.m_numericUpDownLinearStrength.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownLinearStrength.TabIndex = 6;
            this.m_numericUpDownLinearStrength.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
            // 
            // m_labelLinearAngle
            // 
            this.m_labelLinearAngle.AutoSize = true;
            this.m_labelLinearAngle.Location = new System.Drawing.Point(68, 66);
            this.m_labelLinearAngle.Name = "m_labelLinearAngle";
            this.m_labelLinearAngle.Size = new System.Drawing.Size(82, 13);
            this.m_labelLinearAngle.TabIndex = 8;
            this.m_labelLinearAngle.Text = "Linear Angle (C)";
            // 
            // m_labelShoulderStrength
            // 
            this.m_labelShoulderStrength.AutoSize = true;
            this.m_labelShoulderStrength.Location = new System.Drawing.Point(42, 18);
            this.m_labelShoulderStrength.Name = "m_labelShoulderStrength";
            this.m_labelShoulderStrength.Size = new System.Drawing.Size(108, 13);
            this.m_labelShoulderStrength.TabIndex = 9;
            this.m_labelShoulderStrength.Text = "Shoulder Strength (A)";
            // 
            // m_labelLinearStrength
            // 
            this.m_labelLinearStrength.AutoSize = true;
            this.m_labelLinearStrength.Location = new System.Drawing.Point(55, 42);
            this.m_labelLinearStrength.Name = "m_labelLinearStrength";
            this.m_labelLinearStrength.Size = new System.Drawing.Size(95, 13);
            this.m_labelLinearStrength.TabIndex = 10;
            this.m_labelLinearStrength.Text = "Linear Strength (B)";
            // 
            // TonemapperSettingsControl
            // 
            this.Controls.Add(this.m_groupBoxTonemapper);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_groupBoxAcesFilmic);
            this.Controls.Add(this.m_groupBoxBloom);
            this.Controls.Add(this.m_groupBoxColorCorrection);
            this.Controls.Add(this.m_groupBoxAutoExposureIsEnabled);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "TonemapperSettingsControl";
            this.Size = new System.Drawing.Size(277, 910);
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownBloomThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownMiddleGrey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownBloomMultiplier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownCrushBlacks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownBurnHighlights)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownTMSaturation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownTMCM2Factor)).EndInit();
            this.m_groupBoxLowRangeLimit.ResumeLayout(false);
            this.m_groupBoxLowRangeLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLowRangeLimintValue)).EndInit();
            this.m_groupBoxHiRangeLimit.ResumeLayout(false);
            this.m_groupBoxHiRangeLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownHighRangeLimintValue)).EndInit();
            this.m_groupBoxAutoExposureIsEnabled.ResumeLayout(false);
            this.m_groupBoxAutoExposureIsEnabled.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownExposureCorrectionValue)).EndInit();
            this.m_groupBoxColorCorrection.ResumeLayout(false);
            this.m_groupBoxColorCorrection.PerformLayout();
            this.m_groupBoxBloom.ResumeLayout(false);
            this.m_groupBoxBloom.PerformLayout();
            this.m_groupBoxAcesFilmic.ResumeLayout(false);
            this.m_groupBoxAcesFilmic.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.m_groupBoxTonemapper.ResumeLayout(false);
            this.m_groupBoxTonemapper.PerformLayout();
            this.m_groupBoxUncharted2CurveParameters.ResumeLayout(false);
            this.m_groupBoxUncharted2CurveParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownToeDenominator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownToeNumerator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownShoulderStrength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownToeStrength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLinearAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLinearStrength)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// True only for the duration of UpdateUI.
        /// </summary>
        bool m_isUpdatingUI;
        /// <summary>
        /// Both the source the panel reads from and the target its edits are written to. Its
        /// Settings event subscription is tied to this control's lifetime.
        /// </summary>
        readonly BraraZo m_exporter;
        System.ComponentModel.IContainer components;
        CheckBox m_checkBoxTMIsBloomEnabled;
        Label m_labelTMIsBloomEnabled;
        Label m_labelMiddleGrey;
        Label m_labelBloomMultiplier;
        Label m_labelGammaCorrection;
        Label m_labelCrushBlacks;
        Label m_labelBurnHighlights;
        Label m_labelTMSaturation;
        Label m_labelTMCM2Factor;
        Label m_labelBloomThreshold;
        NumericUpDown m_numericUpDownBloomThreshold;
        NumericUpDown m_numericUpDownMiddleGrey;
        NumericUpDown m_numericUpDownBloomMultiplier;
        NumericUpDown m_numericUpDownCrushBlacks;
        NumericUpDown m_numericUpDownBurnHighlights;
        NumericUpDown m_numericUpDownTMSaturation;
        NumericUpDown m_numericUpDownTMCM2Factor;
        GroupBox m_groupBoxLowRangeLimit;
        Label m_labelLowRangeLimintIsEnabled;
        CheckBox m_checkBoxLowRangeLimintIsEnabled;
        NumericUpDown m_numericUpDownLowRangeLimintValue;
        Label m_labelLowRangeLimintValue;
        GroupBox m_groupBoxHiRangeLimit;
        Label m_labelHighRangeLimintIsEnabled;
        CheckBox m_checkBoxHighRangeLimintIsEnabled;
        NumericUpDown m_numericUpDownHighRangeLimintValue;
        Label m_labelHighRangeLimintValue;
        /// <summary>
        /// Despite its name, this box holds the exposure mode, the exposure correction, middle grey
        /// and both range-limit groups.
        /// </summary>
        GroupBox m_groupBoxAutoExposureIsEnabled;
        Label m_labelIsAutoExposureMode;
        GroupBox m_groupBoxColorCorrection;
        CheckBox m_checkBoxColorCorrectionIsEnabled;
        Label m_labelColorCorrectionIsEnabled;
        GroupBox m_groupBoxBloom;
        /// <summary>
        /// Written by both UpdateTonemapperID and UpdateUI. User edits reach AcesFilmicEnabled
        /// through OnControlValueChanged.
        /// </summary>
        CheckBox m_checkBoxAcesFilmic;
        Label m_labelAcesFilmic;
        GroupBox m_groupBoxAcesFilmic;
        CheckBox m_checkBoxAddGRain;
        GroupBox groupBox1;
        Label label1;
        GroupBox m_groupBoxTonemapper;
        /// <summary>
        /// UpdateTonemapperID enables it for Standard and Filmic and disables it for ACES. Its
        /// values are still written back whether it is enabled or not.
        /// </summary>
        GroupBox m_groupBoxUncharted2CurveParameters;
        NumericUpDown m_numericUpDownToeDenominator;
        Label m_labelToeDenominator;
        NumericUpDown m_numericUpDownToeNumerator;
        Label m_labelToeNumerator;
        NumericUpDown m_numericUpDownShoulderStrength;
        NumericUpDown m_numericUpDownToeStrength;
        NumericUpDown m_numericUpDownLinearAngle;
        Label m_labelToeStrength;
        NumericUpDown m_numericUpDownLinearStrength;
        Label m_labelLinearAngle;
        Label m_labelShoulderStrength;
        Label m_labelLinearStrength;
        System.ComponentModel.BackgroundWorker backgroundWorker1;
        Label m_labelExposureCorrectionVale;
        NumericUpDown m_numericUpDownExposureCorrectionValue;
        CheckBox m_checkBoxSrgbGammaCorrectionEnabled;
        Label m_labelTonemapperID;
        /// <summary>
        /// SelectedIndex 0..2 maps to Standard, Filmic and ACES in both directions.
        /// </summary>
        Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxTonemapperID;
        /// <summary>
        /// SelectedIndex 0..3 maps to Disabled, Auto, AutoLockedWrite and LockedRead in both
        /// directions.
        /// </summary>
        Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxAutoExposureMode;
    }
}
