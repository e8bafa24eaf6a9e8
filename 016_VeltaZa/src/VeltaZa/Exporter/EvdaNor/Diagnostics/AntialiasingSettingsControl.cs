/*
 * A WinForms panel that shows and edits the antialiasing settings held by a BraraZo exporter, in
 * three groups: FXAA, GUI FXAA and temporal AA. Data moves two ways. RefreshSettings copies
 * m_exporter.Settings.Antialiasing into every editing control, and it runs again whenever the
 * settings object raises SettingsChanged. Each control's change handler copies its one value back
 * and passes the whole settings to ApplyChange, which stores them and asks the exporter to update
 * and redraw. All handlers share the m_isInitialized flag, which keeps a refresh from writing
 * back. InitializeComponent must run before anything touches the controls.
 */
using System;
using System.Windows.Forms;


namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    /// <summary>
    /// Keeps no separate copy of the settings. Each handler reads m_exporter.Settings.Antialiasing
    /// afresh, so a change made elsewhere is kept when the next edit writes back; the other
    /// controls' possibly stale values are not used.
    /// </summary>
    public class AntialiasingSettingsControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Set once in the constructor. It supplies the settings that RefreshSettings reads and
        /// ApplyChange writes, and its Settings object raises the SettingsChanged event this
        /// control listens to.
        /// </summary>
        private readonly BraraZo m_exporter;
        /// <summary>
        /// True only while RefreshSettings runs. Every change handler returns at once while it is
        /// set, so control changes made by a refresh, which can raise CheckedChanged, ValueChanged
        /// or SelectedIndexChanged, are not sent back to the exporter.
        /// </summary>
        private bool m_isInitialized;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Filled at run time by PopulateNeighborhoodClampMode, and disabled whenever adaptive
        /// clamp mode is on.
        /// </summary>
        private System.Windows.Forms.ComboBox m_comboBoxNeighborhoodClampMode;
        private System.Windows.Forms.Label m_labelNeighborhoodClampMode;
        private System.Windows.Forms.CheckBox m_checkBoxUseColorWeighting;
        private System.Windows.Forms.NumericUpDown m_numericBlendFactor;
        private System.Windows.Forms.Label m_labelBlendFactor;
        private System.Windows.Forms.CheckBox m_checkBoxTaaIsEnabled;
        private System.Windows.Forms.ComboBox m_comboBoxDilationMode;
        private System.Windows.Forms.Label m_labelDilationMode;
        private System.Windows.Forms.NumericUpDown m_numericHiFreqWeight;
        private System.Windows.Forms.Label m_labelHiFreqWeight;
        private System.Windows.Forms.NumericUpDown m_numericLowFreqWeight;
        private System.Windows.Forms.Label m_labelLowFreqWeight;
        private System.Windows.Forms.NumericUpDown m_numericJitterScale;
        private System.Windows.Forms.Label m_labelJitterScale;
        private System.Windows.Forms.ComboBox m_comboBoxJitterMode;
        private System.Windows.Forms.Label m_labelJitterMode;
        private System.Windows.Forms.NumericUpDown m_numericVarianceClipGamma;
        private System.Windows.Forms.Label m_labelVarianceClipGamma;
        /// <summary>
        /// Its selection decides which of the Gaussian sigma and cubic B/C boxes are enabled.
        /// </summary>
        private System.Windows.Forms.ComboBox m_comboBoxFilterType;
        private System.Windows.Forms.Label m_labelFilterType;
        private System.Windows.Forms.NumericUpDown m_numericFilterSize;
        private System.Windows.Forms.Label m_labelFilterSize;
        private System.Windows.Forms.NumericUpDown m_numericGaussianSigma;
        private System.Windows.Forms.Label m_labelGaussianSigma;
        private System.Windows.Forms.NumericUpDown m_numericCubicB;
        private System.Windows.Forms.Label m_labelCubicB;
        private System.Windows.Forms.NumericUpDown m_numericCubicC;
        private System.Windows.Forms.Label m_labelCubicC;
        private System.Windows.Forms.CheckBox m_checkBoxInverseLuminanceFiltering;
        private System.Windows.Forms.CheckBox m_checkBoxUseExplosureFiltering;
        /// <summary>
        /// Enabled only while exposure filtering is checked.
        /// </summary>
        private System.Windows.Forms.NumericUpDown m_numericExposureFilterOffset;
        private System.Windows.Forms.Label m_labelExposureFilterOffset;
        private System.Windows.Forms.NumericUpDown m_numericExposureScale;
        private System.Windows.Forms.Label m_labelExposureScale;
        private System.Windows.Forms.NumericUpDown m_numericManualExposure;
        private System.Windows.Forms.Label m_labelManualExposure;
        private System.Windows.Forms.CheckBox m_checkBoxFxaaIsEnabled;
        private System.Windows.Forms.CheckBox m_checkBoxVelocity;
        private System.Windows.Forms.CheckBox m_checkBoxAdaptiveClampMode;
        private System.Windows.Forms.GroupBox m_groupBoxTaa;
        private System.Windows.Forms.GroupBox m_groupBoxFxaa;
        /// <summary>
        /// Holds two fixed items added in InitializeComponent. Its SelectedIndex, not the item
        /// text, maps to the FxaaPreset value in both directions.
        /// </summary>
        private System.Windows.Forms.ComboBox m_comboBoxFxaaPreset;
        private System.Windows.Forms.Label m_labelFxaaPreset;
        private System.Windows.Forms.GroupBox m_groupBoxGuiFxaa;
        private System.Windows.Forms.CheckBox m_checkBoxGuiFxaaEnabled;

        /// <summary>
        /// The exporter must not be null, since it is dereferenced right away. InitializeComponent
        /// runs first so that the controls exist when RefreshSettings fills them.
        /// </summary>
        public AntialiasingSettingsControl(BraraZo exporter)
        {
            InitializeComponent();

            m_exporter = exporter;
            m_exporter.Settings.SettingsChanged += OnSettingsChanged;

            RefreshSettings();
        }

        /// <summary>
        /// Removes the SettingsChanged handler only when disposing is true. While the handler stays
        /// subscribed, the settings object holds a reference to this control and would keep calling
        /// RefreshSettings on it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                m_exporter.Settings.SettingsChanged -= OnSettingsChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds the whole panel from the stored settings whenever they are reported as changed,
        /// whatever part changed.
        /// </summary>
        private void OnSettingsChanged(object sender, EventArgs e)
        {
            RefreshSettings();
        }

        /// <summary>
        /// Every change handler calls this with the settings it just edited. The value is stored
        /// through the Antialiasing setter first, so the three exporter calls that follow, in this
        /// order, run after the new settings are in place. It is never reached during a refresh,
        /// because the handlers return early then.
        /// </summary>
        private void ApplyChange(AntialiasingSettings settings)
        {
            m_exporter.Settings.Antialiasing = settings;
            m_exporter.UpdateAntialiasingSettings(false);
            m_exporter.UpdateRenderViewOnDemand();
            m_exporter.DrawScene(false);
        }

        /// <summary>
        /// Copies every stored value into its control. The numeric values are converted from float
        /// to decimal and must lie within each box's Minimum and Maximum, because
        /// NumericUpDown.Value rejects values outside that range. The FXAA preset is set by index,
        /// so its integer value must be a valid index into the two preset items; for example, a
        /// stored value of 1 selects the second item.
        /// </summary>
        private void RefreshSettings()
        {
            // Set before any control is touched. The reset at the end must stay the last step, or
            // the handlers stay muted.
            m_isInitialized = true;

            var settings = m_exporter.Settings.Antialiasing;

            m_checkBoxFxaaIsEnabled.Checked = settings.FxaaIsEnabled;

            m_comboBoxFxaaPreset.SelectedIndex = (int)settings.FxaaPreset;
            m_checkBoxGuiFxaaEnabled.Checked = settings.GuiFxaaEnabled;

            m_checkBoxVelocity.Checked = settings.TemporalAAVelocityEnabled;
            m_checkBoxTaaIsEnabled.Checked = settings.TemporalAAIsEnabled;

            m_comboBoxFxaaPreset.SelectedIndex = (int)settings.FxaaPreset;
            // The combo lists are rebuilt on every refresh, not once at start-up. Each Populate
            // call reads the stored value itself rather than any control.
            PopulateFilterType();

            m_numericFilterSize.Value = (decimal)settings.TemporalAAFilterSize;
            m_numericGaussianSigma.Value = (decimal)settings.TemporalAAGaussianSigma;
            m_numericCubicB.Value = (decimal)settings.TemporalAACubicB;
            m_numericCubicC.Value = (decimal)settings.TemporalAACubicC;
            m_checkBoxInverseLuminanceFiltering.Checked = settings.TemporalAAInverseLuminanceFiltering;
            m_checkBoxUseExplosureFiltering.Checked = settings.TemporalAAUseExposureFiltering;
            m_numericExposureScale.Value = (decimal)settings.TemporalAAExposureScale;
            m_numericManualExposure.Value = (decimal)settings.TemporalAAManualExposure;
            m_numericExposureFilterOffset.Value = (decimal)settings.TemporalAAExposureFilterOffset;
            m_numericBlendFactor.Value = (decimal)settings.TemporalAABlendFactor;
            m_checkBoxUseColorWeighting.Checked = settings.TemporalAAUseTemporalColorWeighting;
            m_checkBoxAdaptiveClampMode.Checked = settings.TemporalAAAdaptiveClampModeIsEnabled;
            // This call also sets the combo's Enabled state from the stored adaptive-clamp flag,
            // so it does not depend on the checkbox set just above.
            PopulateNeighborhoodClampMode();

            m_numericVarianceClipGamma.Value = (decimal)settings.TemporalAAVarianceClipGamma;
            PopulateJitterMode();

            m_numericJitterScale.Value = (decimal)settings.TemporalAAJitterScale;
            m_numericLowFreqWeight.Value = (decimal)settings.TemporalAALowFreqWeight;
            m_numericHiFreqWeight.Value = (decimal)settings.TemporalAAHiFreqWeight;
            PopulateDilationMode();

            // These enable rules repeat those in OnFilterTypeChanged and
            // OnUseExplosureFilteringChanged, so change them together. Example: a stored
            // GeneralizedCubic type enables Cubic B and C and disables Gaussian Sigma, while Box
            // disables all three.
            m_numericGaussianSigma.Enabled = (settings.TemporalAAFilterType == FilterTypes.Gaussian);
            m_numericCubicB.Enabled = (settings.TemporalAAFilterType == FilterTypes.GeneralizedCubic);
            m_numericCubicC.Enabled = (settings.TemporalAAFilterType == FilterTypes.GeneralizedCubic);
            m_numericExposureFilterOffset.Enabled = settings.TemporalAAUseExposureFiltering;

            // Cleared last so that user edits after the refresh reach the handlers again.
            m_isInitialized = false;
        }

        /// <summary>
        /// Clears and refills the list with ten filter types in a fixed order, then selects the
        /// stored type. The items are boxed FilterTypes values, which OnFilterTypeChanged unboxes
        /// from SelectedItem; adding strings or other types here would make that cast fail.
        /// </summary>
        private void PopulateFilterType()
        {
            // Clearing first stops repeated refreshes from piling up duplicate entries.
            m_comboBoxFilterType.Items.Clear();
            m_comboBoxFilterType.Items.Add(FilterTypes.Box);
            m_comboBoxFilterType.Items.Add(FilterTypes.Triangle);
            m_comboBoxFilterType.Items.Add(FilterTypes.Gaussian);
            m_comboBoxFilterType.Items.Add(FilterTypes.BlackmanHarris);
            m_comboBoxFilterType.Items.Add(FilterTypes.Smoothstep);
            m_comboBoxFilterType.Items.Add(FilterTypes.BSpline);
            m_comboBoxFilterType.Items.Add(FilterTypes.CatmullRom);
            m_comboBoxFilterType.Items.Add(FilterTypes.Mitchell);
            m_comboBoxFilterType.Items.Add(FilterTypes.GeneralizedCubic);
            m_comboBoxFilterType.Items.Add(FilterTypes.Sinc);
            // Selection is by value, so it finds the item equal to the stored enum wherever that
            // item sits in the list.
            m_comboBoxFilterType.SelectedItem = m_exporter.Settings.Antialiasing.TemporalAAFilterType;
        }

        /// <summary>
        /// Lists four clamp modes and selects the stored one. The combo is disabled while adaptive
        /// clamp mode is on, and the stored mode is left as it is.
        /// </summary>
        private void PopulateNeighborhoodClampMode()
        {
            m_comboBoxNeighborhoodClampMode.Items.Clear();
            m_comboBoxNeighborhoodClampMode.Items.Add(NeighborhoodClampModes.Disabled);
            m_comboBoxNeighborhoodClampMode.Items.Add(NeighborhoodClampModes.RGB_Clamp);
            m_comboBoxNeighborhoodClampMode.Items.Add(NeighborhoodClampModes.RGB_Clip);
            m_comboBoxNeighborhoodClampMode.Items.Add(NeighborhoodClampModes.Variance_Clip);
            m_comboBoxNeighborhoodClampMode.SelectedItem = m_exporter.Settings.Antialiasing.TemporalAANeighborhoodClampMode;
            m_comboBoxNeighborhoodClampMode.Enabled = !m_exporter.Settings.Antialiasing.TemporalAAAdaptiveClampModeIsEnabled;
        }

        /// <summary>
        /// Lists five jitter modes as boxed JitterModes values for OnJitterModeChanged to unbox,
        /// then selects the stored mode.
        /// </summary>
        private void PopulateJitterMode()
        {
            m_comboBoxJitterMode.Items.Clear();
            m_comboBoxJitterMode.Items.Add(JitterModes.None);
            m_comboBoxJitterMode.Items.Add(JitterModes.Uniform2x);
            m_comboBoxJitterMode.Items.Add(JitterModes.Hammersley4x);
            m_comboBoxJitterMode.Items.Add(JitterModes.Hammersley8x);
            m_comboBoxJitterMode.Items.Add(JitterModes.Hammersley16x);
            m_comboBoxJitterMode.SelectedItem = m_exporter.Settings.Antialiasing.TemporalAAJitterMode;
        }

        /// <summary>
        /// Lists three dilation modes the same way and selects the stored one.
        /// </summary>
        private void PopulateDilationMode()
        {
            m_comboBoxDilationMode.Items.Clear();
            m_comboBoxDilationMode.Items.Add(DilationModes.CenterAverate);
            m_comboBoxDilationMode.Items.Add(DilationModes.DilateNearestDepth);
            m_comboBoxDilationMode.Items.Add(DilationModes.DilateGreatestVelocity);
            m_comboBoxDilationMode.SelectedItem = m_exporter.Settings.Antialiasing.TemporalAADilationMode;
        }

        /// <summary>
        /// Every handler below follows the same steps: return while a refresh is running, read the
        /// current stored settings, change the one field this control owns, and pass the result to
        /// ApplyChange.
        /// </summary>
        private void OnTaaIsEnabledChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAIsEnabled = m_checkBoxTaaIsEnabled.Checked;

            ApplyChange(settings);
        }

        private void OnNeighborhoodClampModeChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            // The cast unboxes the selected item. It relies on an item being selected, and on the
            // items being the NeighborhoodClampModes values added by
            // PopulateNeighborhoodClampMode.
            settings.TemporalAANeighborhoodClampMode = (NeighborhoodClampModes)m_comboBoxNeighborhoodClampMode.SelectedItem;

            ApplyChange(settings);
        }

        private void OnBlendFactorValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            // NumericUpDown.Value is a decimal and is narrowed to float for storage, so a
            // two-place value such as 0.95 is stored as the nearest float. The other numeric
            // handlers convert the same way.
            settings.TemporalAABlendFactor = (float)(float)m_numericBlendFactor.Value;

            ApplyChange(settings);
        }

        private void OnVarianceClipGammaValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAVarianceClipGamma = (float)(float)m_numericVarianceClipGamma.Value;

            ApplyChange(settings);
        }

        private void OnJitterModeChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            // Depends on PopulateJitterMode having filled the list with JitterModes values.
            settings.TemporalAAJitterMode = (JitterModes)m_comboBoxJitterMode.SelectedItem;

            ApplyChange(settings);
        }

        private void OnJitterScaleValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAJitterScale = (float)(float)m_numericJitterScale.Value;

            ApplyChange(settings);
        }

        private void OnLowFreqWeightValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAALowFreqWeight = (float)(float)m_numericLowFreqWeight.Value;

            ApplyChange(settings);
        }

        private void OnHiFreqWeightValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAHiFreqWeight = (float)(float)m_numericHiFreqWeight.Value;

            ApplyChange(settings);
        }

        private void OnDilationModeChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            // Depends on PopulateDilationMode having filled the list with DilationModes values.
            settings.TemporalAADilationMode = (DilationModes)m_comboBoxDilationMode.SelectedItem;

            ApplyChange(settings);
        }

        private void OnFilterTypeChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            // Unlike most handlers, this one also updates the enabled state of the dependent boxes
            // before applying, matching RefreshSettings. Example: picking Gaussian enables
            // Gaussian Sigma and disables Cubic B and C; picking Mitchell disables all three, but
            // their stored values are kept.
            settings.TemporalAAFilterType = (FilterTypes)m_comboBoxFilterType.SelectedItem;
            m_numericGaussianSigma.Enabled = (settings.TemporalAAFilterType == FilterTypes.Gaussian);
            m_numericCubicB.Enabled = (settings.TemporalAAFilterType == FilterTypes.GeneralizedCubic);
            m_numericCubicC.Enabled = (settings.TemporalAAFilterType == FilterTypes.GeneralizedCubic);
            ApplyChange(settings);
        }

        private void OnFilterSizeValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAFilterSize = (float)(float)m_numericFilterSize.Value;

            ApplyChange(settings);
        }

        private void OnGaussianSigmaValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            // The box is enabled only for the Gaussian filter type, so user edits arrive here only
            // then.
            settings.TemporalAAGaussianSigma = (float)(float)m_numericGaussianSigma.Value;

            ApplyChange(settings);
        }

        private void OnCubicBValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            // Like Cubic C below, this is editable only when the filter type is GeneralizedCubic.
            settings.TemporalAACubicB = (float)(float)m_numericCubicB.Value;

            ApplyChange(settings);
        }

        private void OnCubicCValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAACubicC = (float)(float)m_numericCubicC.Value;

            ApplyChange(settings);
        }

        private void OnInverseLuminanceFilteringChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAInverseLuminanceFiltering = m_checkBoxInverseLuminanceFiltering.Checked;

            ApplyChange(settings);
        }

        private void OnUseExplosureFilteringChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAUseExposureFiltering = m_checkBoxUseExplosureFiltering.Checked;
            // The offset box follows this checkbox, so the offset can be edited only while
            // exposure filtering is on. Its stored value is kept either way.
            m_numericExposureFilterOffset.Enabled = settings.TemporalAAUseExposureFiltering;

            ApplyChange(settings);
        }

        private void OnExposureFilterOffsetValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAExposureFilterOffset = (float)(float)m_numericExposureFilterOffset.Value;

            ApplyChange(settings);
        }

        private void OnExposureScaleValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAExposureScale = (float)(float)m_numericExposureScale.Value;

            ApplyChange(settings);
        }

        private void OnManualExposureValueChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAManualExposure = (float)(float)m_numericManualExposure.Value;

            ApplyChange(settings);
        }

        private void OnFxaaIsEnabledChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.FxaaIsEnabled = m_checkBoxFxaaIsEnabled.Checked;

            ApplyChange(settings);
        }

        private void OnVelocityChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAVelocityEnabled = m_checkBoxVelocity.Checked;

            ApplyChange(settings);
        }

        private void OnUseColorWeightingChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAUseTemporalColorWeighting = m_checkBoxUseColorWeighting.Checked;

            ApplyChange(settings);
        }

        private void OnAdaptiveClampModeChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            settings.TemporalAAAdaptiveClampModeIsEnabled = m_checkBoxAdaptiveClampMode.Checked;
            // Turning adaptive clamp mode on disables the neighborhood clamp combo without
            // changing the stored clamp mode. Turning it off again therefore shows the earlier
            // choice.
            m_comboBoxNeighborhoodClampMode.Enabled = !settings.TemporalAAAdaptiveClampModeIsEnabled;

            ApplyChange(settings);
        }

        private void OnFxaaPresetChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            // Stores the list position as the preset: the first item gives (FxaaPreset)0 and the
            // second gives (FxaaPreset)1. If nothing is selected, SelectedIndex is -1 and is cast
            // as it is.
            settings.FxaaPreset = (FxaaPreset)m_comboBoxFxaaPreset.SelectedIndex;

            ApplyChange(settings);
        }

        private void OnGuiFxaaEnabledChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
                return;

            var settings = m_exporter.Settings.Antialiasing;

            // Stored in its own field, separate from FxaaIsEnabled, so the two checkboxes never
            // affect each other.
            settings.GuiFxaaEnabled = m_checkBoxGuiFxaaEnabled.Checked;

            ApplyChange(settings);
        }

        /// <summary>
        /// Creates, lays out and wires every control. Each editing control's change event is
        /// attached here, and the Minimum, Maximum and DecimalPlaces set on the numeric boxes limit
        /// the values RefreshSettings may write. The numeric boxes are wrapped in
        /// BeginInit/EndInit, and layout stays suspended until all properties are set. The preset
        /// combo's two items are fixed here, while the other combos stay empty until
        /// RefreshSettings fills them.
        /// </summary>
        private void InitializeComponent()
        {
            m_checkBoxAdaptiveClampMode = new System.Windows.Forms.CheckBox();
            m_checkBoxVelocity = new System.Windows.Forms.CheckBox();
            m_numericManualExposure = new System.Windows.Forms.NumericUpDown();
            m_labelManualExposure = new System.Windows.Forms.Label();
            m_numericExposureScale = new System.Windows.Forms.NumericUpDown();
            m_labelExposureScale = new System.Windows.Forms.Label();
            m_numericExposureFilterOffset = new System.Windows.Forms.NumericUpDown();
            m_labelExposureFilterOffset = new System.Windows.Forms.Label();
            m_checkBoxUseExplosureFiltering = new System.Windows.Forms.CheckBox();
            m_checkBoxInverseLuminanceFiltering = new System.Windows.Forms.CheckBox();
            m_numericCubicC = new System.Windows.Forms.NumericUpDown();
            m_labelCubicC = new System.Windows.Forms.Label();
            m_numericCubicB = new System.Windows.Forms.NumericUpDown();
            m_labelCubicB = new System.Windows.Forms.Label();
            m_numericGaussianSigma = new System.Windows.Forms.NumericUpDown();
            m_labelGaussianSigma = new System.Windows.Forms.Label();
            m_numericFilterSize = new System.Windows.Forms.NumericUpDown();
            m_labelFilterSize = new System.Windows.Forms.Label();
            m_comboBoxFilterType = new System.Windows.Forms.ComboBox();
            m_labelFilterType = new System.Windows.Forms.Label();
            m_comboBoxDilationMode = new System.Windows.Forms.ComboBox();
            m_labelDilationMode = new System.Windows.Forms.Label();
            m_numericHiFreqWeight = new System.Windows.Forms.NumericUpDown();
            m_labelHiFreqWeight = new System.Windows.Forms.Label();
            m_numericLowFreqWeight = new System.Windows.Forms.NumericUpDown();
            m_labelLowFreqWeight = new System.Windows.Forms.Label();
            m_numericJitterScale = new System.Windows.Forms.NumericUpDown();
            m_labelJitterScale = new System.Windows.Forms.Label();
            m_comboBoxJitterMode = new System.Windows.Forms.ComboBox();
            m_labelJitterMode = new System.Windows.Forms.Label();
            m_numericVarianceClipGamma = new System.Windows.Forms.NumericUpDown();
            m_labelVarianceClipGamma = new System.Windows.Forms.Label();
            m_comboBoxNeighborhoodClampMode = new System.Windows.Forms.ComboBox();
            m_labelNeighborhoodClampMode = new System.Windows.Forms.Label();
            m_checkBoxUseColorWeighting = new System.Windows.Forms.CheckBox();
            m_numericBlendFactor = new System.Windows.Forms.NumericUpDown();
            m_labelBlendFactor = new System.Windows.Forms.Label();
            m_checkBoxTaaIsEnabled = new System.Windows.Forms.CheckBox();
            m_checkBoxFxaaIsEnabled = new System.Windows.Forms.CheckBox();
            m_groupBoxTaa = new System.Windows.Forms.GroupBox();
            m_groupBoxFxaa = new System.Windows.Forms.GroupBox();
            m_comboBoxFxaaPreset = new System.Windows.Forms.ComboBox();
            m_labelFxaaPreset = new System.Windows.Forms.Label();
            m_groupBoxGuiFxaa = new System.Windows.Forms.GroupBox();
            m_checkBoxGuiFxaaEnabled = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(m_numericManualExposure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericExposureScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericExposureFilterOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericCubicC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericCubicB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericGaussianSigma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericFilterSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericHiFreqWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericLowFreqWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericJitterScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericVarianceClipGamma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericBlendFactor)).BeginInit();
            m_groupBoxTaa.SuspendLayout();
            m_groupBoxFxaa.SuspendLayout();
            m_groupBoxGuiFxaa.SuspendLayout();
            SuspendLayout();
            // 
            // m_checkBoxAdaptiveClampMode
            // 
            m_checkBoxAdaptiveClampMode.Location = new System.Drawing.Point(36, 439);
            m_checkBoxAdaptiveClampMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_checkBoxAdaptiveClampMode.Name = "m_checkBoxAdaptiveClampMode";
            m_checkBoxAdaptiveClampMode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            m_checkBoxAdaptiveClampMode.Size = new System.Drawing.Size(167, 21);
            m_checkBoxAdaptiveClampMode.TabIndex = 48;
            m_checkBoxAdaptiveClampMode.Text = "Adaptive Clamp Mode";
            m_checkBoxAdaptiveClampMode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            m_checkBoxAdaptiveClampMode.UseVisualStyleBackColor = true;
            m_checkBoxAdaptiveClampMode.CheckedChanged += OnAdaptiveClampModeChanged;
            // 
            // m_checkBoxVelocity
            // 
            m_checkBoxVelocity.AutoSize = true;
            m_checkBoxVelocity.Location = new System.Drawing.Point(140, 55);
            m_checkBoxVelocity.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_checkBoxVelocity.Name = "m_checkBoxVelocity";
            m_checkBoxVelocity.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            m_checkBoxVelocity.Size = new System.Drawing.Size(63, 17);
            m_checkBoxVelocity.TabIndex = 47;
            m_checkBoxVelocity.Text = "Velocity";
            m_checkBoxVelocity.UseVisualStyleBackColor = true;
            m_checkBoxVelocity.CheckedChanged += OnVelocityChanged;
            // 
            // m_numericManualExposure
            // 
            m_numericManualExposure.BackColor = System.Drawing.Color.White;
            m_numericManualExposure.DecimalPlaces = 2;
            m_numericManualExposure.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericManualExposure.Location = new System.Drawing.Point(189, 350);
            m_numericManualExposure.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericManualExposure.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            m_numericManualExposure.Minimum = new decimal(new int[] { 16, 0, 0, -2147483648 });
            m_numericManualExposure.Name = "m_numericManualExposure";
            m_numericManualExposure.Size = new System.Drawing.Size(76, 20);
            m_numericManualExposure.TabIndex = 46;
            m_numericManualExposure.ValueChanged += OnManualExposureValueChanged;
            // 
            // m_labelManualExposure
            // 
            m_labelManualExposure.AutoSize = true;
            m_labelManualExposure.Location = new System.Drawing.Point(72, 352);
            m_labelManualExposure.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelManualExposure.Name = "m_labelManualExposure";
            m_labelManualExposure.Size = new System.Drawing.Size(89, 13);
            m_labelManualExposure.TabIndex = 45;
            m_labelManualExposure.Text = "Manual Exposure";
            // 
            // m_numericExposureScale
            // 
            m_numericExposureScale.BackColor = System.Drawing.Color.White;
            m_numericExposureScale.DecimalPlaces = 2;
            m_numericExposureScale.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericExposureScale.Location = new System.Drawing.Point(189, 320);
            m_numericExposureScale.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericExposureScale.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            m_numericExposureScale.Minimum = new decimal(new int[] { 16, 0, 0, -2147483648 });
            m_numericExposureScale.Name = "m_numericExposureScale";
            m_numericExposureScale.Size = new System.Drawing.Size(76, 20);
            m_numericExposureScale.TabIndex = 44;
            m_numericExposureScale.ValueChanged += OnExposureScaleValueChanged;
            // 
            // m_labelExposureScale
            // 
            m_labelExposureScale.AutoSize = true;
            m_labelExposureScale.Location = new System.Drawing.Point(80, 327);
            m_labelExposureScale.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelExposureScale.Name = "m_labelExposureScale";
            m_labelExposureScale.Size = new System.Drawing.Size(81, 13);
            m_labelExposureScale.TabIndex = 43;
            m_labelExposureScale.Text = "Exposure Scale";
            // 
            // m_numericExposureFilterOffset
            // 
            m_numericExposureFilterOffset.BackColor = System.Drawing.Color.White;
            m_numericExposureFilterOffset.DecimalPlaces = 2;
            m_numericExposureFilterOffset.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericExposureFilterOffset.Location = new System.Drawing.Point(189, 290);
            m_numericExposureFilterOffset.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericExposureFilterOffset.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            m_numericExposureFilterOffset.Minimum = new decimal(new int[] { 16, 0, 0, -2147483648 });
            m_numericExposureFilterOffset.Name = "m_numericExposureFilterOffset";
            m_numericExposureFilterOffset.Size = new System.Drawing.Size(76, 20);
            m_numericExposureFilterOffset.TabIndex = 42;
            m_numericExposureFilterOffset.ValueChanged += OnExposureFilterOffsetValueChanged;
            // 
            // m_labelExposureFilterOffset
            // 
            m_labelExposureFilterOffset.AutoSize = true;
            m_labelExposureFilterOffset.Location = new System.Drawing.Point(54, 292);
            m_labelExposureFilterOffset.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelExposureFilterOffset.Name = "m_labelExposureFilterOffset";
            m_labelExposureFilterOffset.Size = new System.Drawing.Size(107, 13);
            m_labelExposureFilterOffset.TabIndex = 41;
            m_labelExposureFilterOffset.Text = "Exposure Filter Offset";
            // 
            // m_checkBoxUseExplosureFiltering
            // 
            m_checkBoxUseExplosureFiltering.AutoSize = true;
            m_checkBoxUseExplosureFiltering.Location = new System.Drawing.Point(70, 237);
            m_checkBoxUseExplosureFiltering.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_checkBoxUseExplosureFiltering.Name = "m_checkBoxUseExplosureFiltering";
            m_checkBoxUseExplosureFiltering.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            m_checkBoxUseExplosureFiltering.Size = new System.Drawing.Size(133, 17);
            m_checkBoxUseExplosureFiltering.TabIndex = 40;
            m_checkBoxUseExplosureFiltering.Text = "Use Explosure Filtering";
            m_checkBoxUseExplosureFiltering.UseVisualStyleBackColor = true;
            m_checkBoxUseExplosureFiltering.CheckedChanged += OnUseExplosureFilteringChanged;
            // 
            // m_checkBoxInverseLuminanceFiltering
            // 
            m_checkBoxInverseLuminanceFiltering.AutoSize = true;
            m_checkBoxInverseLuminanceFiltering.Location = new System.Drawing.Point(48, 265);
            m_checkBoxInverseLuminanceFiltering.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_checkBoxInverseLuminanceFiltering.Name = "m_checkBoxInverseLuminanceFiltering";
            m_checkBoxInverseLuminanceFiltering.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            m_checkBoxInverseLuminanceFiltering.Size = new System.Drawing.Size(155, 17);
            m_checkBoxInverseLuminanceFiltering.TabIndex = 39;
            m_checkBoxInverseLuminanceFiltering.Text = "Inverse Luminance Filtering";
            m_checkBoxInverseLuminanceFiltering.UseVisualStyleBackColor = true;
            m_checkBoxInverseLuminanceFiltering.CheckedChanged += OnInverseLuminanceFilteringChanged;
            // 
            // m_numericCubicC
            // 
            m_numericCubicC.BackColor = System.Drawing.Color.White;
            m_numericCubicC.DecimalPlaces = 2;
            m_numericCubicC.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericCubicC.Location = new System.Drawing.Point(189, 202);
            m_numericCubicC.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericCubicC.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericCubicC.Name = "m_numericCubicC";
            m_numericCubicC.Size = new System.Drawing.Size(76, 20);
            m_numericCubicC.TabIndex = 38;
            m_numericCubicC.ValueChanged += OnCubicCValueChanged;
            // 
            // m_labelCubicC
            // 
            m_labelCubicC.AutoSize = true;
            m_labelCubicC.Location = new System.Drawing.Point(117, 204);
            m_labelCubicC.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelCubicC.Name = "m_labelCubicC";
            m_labelCubicC.Size = new System.Drawing.Size(44, 13);
            m_labelCubicC.TabIndex = 37;
            m_labelCubicC.Text = "Cubic C";
            // 
            // m_numericCubicB
            // 
            m_numericCubicB.BackColor = System.Drawing.Color.White;
            m_numericCubicB.DecimalPlaces = 2;
            m_numericCubicB.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericCubicB.Location = new System.Drawing.Point(189, 172);
            m_numericCubicB.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericCubicB.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericCubicB.Name = "m_numericCubicB";
            m_numericCubicB.Size = new System.Drawing.Size(76, 20);
            m_numericCubicB.TabIndex = 35;
            m_numericCubicB.ValueChanged += OnCubicBValueChanged;
            // 
            // m_labelCubicB
            // 
            m_labelCubicB.AutoSize = true;
            m_labelCubicB.Location = new System.Drawing.Point(117, 174);
            m_labelCubicB.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelCubicB.Name = "m_labelCubicB";
            m_labelCubicB.Size = new System.Drawing.Size(44, 13);
            m_labelCubicB.TabIndex = 34;
            m_labelCubicB.Text = "Cubic B";
            // 
            // m_numericGaussianSigma
            // 
            m_numericGaussianSigma.BackColor = System.Drawing.Color.White;
            m_numericGaussianSigma.DecimalPlaces = 2;
            m_numericGaussianSigma.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericGaussianSigma.Location = new System.Drawing.Point(189, 142);
            m_numericGaussianSigma.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericGaussianSigma.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericGaussianSigma.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericGaussianSigma.Name = "m_numericGaussianSigma";
            m_numericGaussianSigma.Size = new System.Drawing.Size(76, 20);
            m_numericGaussianSigma.TabIndex = 32;
            m_numericGaussianSigma.Value = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericGaussianSigma.ValueChanged += OnGaussianSigmaValueChanged;
            // 
            // m_labelGaussianSigma
            // 
            m_labelGaussianSigma.AutoSize = true;
            m_labelGaussianSigma.Location = new System.Drawing.Point(78, 144);
            m_labelGaussianSigma.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelGaussianSigma.Name = "m_labelGaussianSigma";
            m_labelGaussianSigma.Size = new System.Drawing.Size(83, 13);
            m_labelGaussianSigma.TabIndex = 31;
            m_labelGaussianSigma.Text = "Gaussian Sigma";
            // 
            // m_numericFilterSize
            // 
            m_numericFilterSize.BackColor = System.Drawing.Color.White;
            m_numericFilterSize.DecimalPlaces = 2;
            m_numericFilterSize.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericFilterSize.Location = new System.Drawing.Point(189, 112);
            m_numericFilterSize.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericFilterSize.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
            m_numericFilterSize.Name = "m_numericFilterSize";
            m_numericFilterSize.Size = new System.Drawing.Size(76, 20);
            m_numericFilterSize.TabIndex = 29;
            m_numericFilterSize.ValueChanged += OnFilterSizeValueChanged;
            // 
            // m_labelFilterSize
            // 
            m_labelFilterSize.AutoSize = true;
            m_labelFilterSize.Location = new System.Drawing.Point(109, 114);
            m_labelFilterSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelFilterSize.Name = "m_labelFilterSize";
            m_labelFilterSize.Size = new System.Drawing.Size(52, 13);
            m_labelFilterSize.TabIndex = 28;
            m_labelFilterSize.Text = "Filter Size";
            // 
            // m_comboBoxFilterType
            // 
            m_comboBoxFilterType.FormattingEnabled = true;
            m_comboBoxFilterType.Location = new System.Drawing.Point(189, 80);
            m_comboBoxFilterType.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_comboBoxFilterType.Name = "m_comboBoxFilterType";
            m_comboBoxFilterType.Size = new System.Drawing.Size(76, 21);
            m_comboBoxFilterType.TabIndex = 23;
            m_comboBoxFilterType.SelectedIndexChanged += OnFilterTypeChanged;
            // 
            // m_labelFilterType
            // 
            m_labelFilterType.AutoSize = true;
            m_labelFilterType.Location = new System.Drawing.Point(105, 83);
            m_labelFilterType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelFilterType.Name = "m_labelFilterType";
            m_labelFilterType.Size = new System.Drawing.Size(56, 13);
            m_labelFilterType.TabIndex = 22;
            m_labelFilterType.Text = "Filter Type";
            // 
            // m_comboBoxDilationMode
            // 
            m_comboBoxDilationMode.FormattingEnabled = true;
            m_comboBoxDilationMode.Location = new System.Drawing.Point(189, 652);
            m_comboBoxDilationMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_comboBoxDilationMode.Name = "m_comboBoxDilationMode";
            m_comboBoxDilationMode.Size = new System.Drawing.Size(75, 21);
            m_comboBoxDilationMode.TabIndex = 19;
            m_comboBoxDilationMode.SelectedIndexChanged += OnDilationModeChanged;
            // 
            // m_labelDilationMode
            // 
            m_labelDilationMode.AutoSize = true;
            m_labelDilationMode.Location = new System.Drawing.Point(89, 655);
            m_labelDilationMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelDilationMode.Name = "m_labelDilationMode";
            m_labelDilationMode.Size = new System.Drawing.Size(72, 13);
            m_labelDilationMode.TabIndex = 18;
            m_labelDilationMode.Text = "Dilation Mode";
            // 
            // m_numericHiFreqWeight
            // 
            m_numericHiFreqWeight.BackColor = System.Drawing.Color.White;
            m_numericHiFreqWeight.DecimalPlaces = 2;
            m_numericHiFreqWeight.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericHiFreqWeight.Location = new System.Drawing.Point(189, 622);
            m_numericHiFreqWeight.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericHiFreqWeight.Name = "m_numericHiFreqWeight";
            m_numericHiFreqWeight.Size = new System.Drawing.Size(76, 20);
            m_numericHiFreqWeight.TabIndex = 15;
            m_numericHiFreqWeight.ValueChanged += OnHiFreqWeightValueChanged;
            // 
            // m_labelHiFreqWeight
            // 
            m_labelHiFreqWeight.AutoSize = true;
            m_labelHiFreqWeight.Location = new System.Drawing.Point(83, 624);
            m_labelHiFreqWeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelHiFreqWeight.Name = "m_labelHiFreqWeight";
            m_labelHiFreqWeight.Size = new System.Drawing.Size(78, 13);
            m_labelHiFreqWeight.TabIndex = 14;
            m_labelHiFreqWeight.Text = "Hi Freq Weight";
            // 
            // m_numericLowFreqWeight
            // 
            m_numericLowFreqWeight.BackColor = System.Drawing.Color.White;
            m_numericLowFreqWeight.DecimalPlaces = 2;
            m_numericLowFreqWeight.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericLowFreqWeight.Location = new System.Drawing.Point(189, 592);
            m_numericLowFreqWeight.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericLowFreqWeight.Name = "m_numericLowFreqWeight";
            m_numericLowFreqWeight.Size = new System.Drawing.Size(76, 20);
            m_numericLowFreqWeight.TabIndex = 13;
            m_numericLowFreqWeight.ValueChanged += OnLowFreqWeightValueChanged;
            // 
            // m_labelLowFreqWeight
            // 
            m_labelLowFreqWeight.AutoSize = true;
            m_labelLowFreqWeight.Location = new System.Drawing.Point(73, 594);
            m_labelLowFreqWeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelLowFreqWeight.Name = "m_labelLowFreqWeight";
            m_labelLowFreqWeight.Size = new System.Drawing.Size(88, 13);
            m_labelLowFreqWeight.TabIndex = 12;
            m_labelLowFreqWeight.Text = "Low Freq Weight";
            // 
            // m_numericJitterScale
            // 
            m_numericJitterScale.BackColor = System.Drawing.Color.White;
            m_numericJitterScale.DecimalPlaces = 2;
            m_numericJitterScale.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericJitterScale.Location = new System.Drawing.Point(189, 562);
            m_numericJitterScale.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericJitterScale.Name = "m_numericJitterScale";
            m_numericJitterScale.Size = new System.Drawing.Size(76, 20);
            m_numericJitterScale.TabIndex = 11;
            m_numericJitterScale.ValueChanged += OnJitterScaleValueChanged;
            // 
            // m_labelJitterScale
            // 
            m_labelJitterScale.AutoSize = true;
            m_labelJitterScale.Location = new System.Drawing.Point(102, 564);
            m_labelJitterScale.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelJitterScale.Name = "m_labelJitterScale";
            m_labelJitterScale.Size = new System.Drawing.Size(59, 13);
            m_labelJitterScale.TabIndex = 10;
            m_labelJitterScale.Text = "Jitter Scale";
            // 
            // m_comboBoxJitterMode
            // 
            m_comboBoxJitterMode.FormattingEnabled = true;
            m_comboBoxJitterMode.Location = new System.Drawing.Point(189, 530);
            m_comboBoxJitterMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_comboBoxJitterMode.Name = "m_comboBoxJitterMode";
            m_comboBoxJitterMode.Size = new System.Drawing.Size(75, 21);
            m_comboBoxJitterMode.TabIndex = 9;
            m_comboBoxJitterMode.SelectedIndexChanged += OnJitterModeChanged;
            // 
            // m_labelJitterMode
            // 
            m_labelJitterMode.AutoSize = true;
            m_labelJitterMode.Location = new System.Drawing.Point(102, 533);
            m_labelJitterMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelJitterMode.Name = "m_labelJitterMode";
            m_labelJitterMode.Size = new System.Drawing.Size(59, 13);
            m_labelJitterMode.TabIndex = 8;
            m_labelJitterMode.Text = "Jitter Mode";
            // 
            // m_numericVarianceClipGamma
            // 
            m_numericVarianceClipGamma.BackColor = System.Drawing.Color.White;
            m_numericVarianceClipGamma.DecimalPlaces = 2;
            m_numericVarianceClipGamma.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericVarianceClipGamma.Location = new System.Drawing.Point(189, 500);
            m_numericVarianceClipGamma.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericVarianceClipGamma.Maximum = new decimal(new int[] { 2, 0, 0, 0 });
            m_numericVarianceClipGamma.Name = "m_numericVarianceClipGamma";
            m_numericVarianceClipGamma.Size = new System.Drawing.Size(76, 20);
            m_numericVarianceClipGamma.TabIndex = 7;
            m_numericVarianceClipGamma.ValueChanged += OnVarianceClipGammaValueChanged;
            // 
            // m_labelVarianceClipGamma
            // 
            m_labelVarianceClipGamma.AutoSize = true;
            m_labelVarianceClipGamma.Location = new System.Drawing.Point(53, 502);
            m_labelVarianceClipGamma.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelVarianceClipGamma.Name = "m_labelVarianceClipGamma";
            m_labelVarianceClipGamma.Size = new System.Drawing.Size(108, 13);
            m_labelVarianceClipGamma.TabIndex = 6;
            m_labelVarianceClipGamma.Text = "Variance Clip Gamma";
            // 
            // m_comboBoxNeighborhoodClampMode
            // 
            m_comboBoxNeighborhoodClampMode.FormattingEnabled = true;
            m_comboBoxNeighborhoodClampMode.Location = new System.Drawing.Point(189, 468);
            m_comboBoxNeighborhoodClampMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_comboBoxNeighborhoodClampMode.Name = "m_comboBoxNeighborhoodClampMode";
            m_comboBoxNeighborhoodClampMode.Size = new System.Drawing.Size(75, 21);
            m_comboBoxNeighborhoodClampMode.TabIndex = 5;
            m_comboBoxNeighborhoodClampMode.SelectedIndexChanged += OnNeighborhoodClampModeChanged;
            // 
            // m_labelNeighborhoodClampMode
            // 
            m_labelNeighborhoodClampMode.AutoSize = true;
            m_labelNeighborhoodClampMode.Location = new System.Drawing.Point(25, 476);
            m_labelNeighborhoodClampMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelNeighborhoodClampMode.Name = "m_labelNeighborhoodClampMode";
            m_labelNeighborhoodClampMode.Size = new System.Drawing.Size(136, 13);
            m_labelNeighborhoodClampMode.TabIndex = 4;
            m_labelNeighborhoodClampMode.Text = "Neighborhood Clamp Mode";
            // 
            // m_checkBoxUseColorWeighting
            // 
            m_checkBoxUseColorWeighting.AutoSize = true;
            m_checkBoxUseColorWeighting.Location = new System.Drawing.Point(80, 414);
            m_checkBoxUseColorWeighting.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_checkBoxUseColorWeighting.Name = "m_checkBoxUseColorWeighting";
            m_checkBoxUseColorWeighting.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            m_checkBoxUseColorWeighting.Size = new System.Drawing.Size(123, 17);
            m_checkBoxUseColorWeighting.TabIndex = 3;
            m_checkBoxUseColorWeighting.Text = "Use Color Weighting";
            m_checkBoxUseColorWeighting.UseVisualStyleBackColor = true;
            m_checkBoxUseColorWeighting.CheckedChanged += OnUseColorWeightingChanged;
            // 
            // m_numericBlendFactor
            // 
            m_numericBlendFactor.BackColor = System.Drawing.Color.White;
            m_numericBlendFactor.DecimalPlaces = 2;
            m_numericBlendFactor.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            m_numericBlendFactor.Location = new System.Drawing.Point(189, 380);
            m_numericBlendFactor.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_numericBlendFactor.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericBlendFactor.Name = "m_numericBlendFactor";
            m_numericBlendFactor.Size = new System.Drawing.Size(76, 20);
            m_numericBlendFactor.TabIndex = 1;
            m_numericBlendFactor.ValueChanged += OnBlendFactorValueChanged;
            // 
            // m_labelBlendFactor
            // 
            m_labelBlendFactor.AutoSize = true;
            m_labelBlendFactor.Location = new System.Drawing.Point(77, 383);
            m_labelBlendFactor.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            m_labelBlendFactor.Name = "m_labelBlendFactor";
            m_labelBlendFactor.Size = new System.Drawing.Size(84, 13);
            m_labelBlendFactor.TabIndex = 0;
            m_labelBlendFactor.Text = "AA Blend Factor";
            // 
            // m_checkBoxTaaIsEnabled
            // 
            m_checkBoxTaaIsEnabled.AutoSize = true;
            m_checkBoxTaaIsEnabled.Location = new System.Drawing.Point(127, 19);
            m_checkBoxTaaIsEnabled.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_checkBoxTaaIsEnabled.Name = "m_checkBoxTaaIsEnabled";
            m_checkBoxTaaIsEnabled.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            m_checkBoxTaaIsEnabled.Size = new System.Drawing.Size(76, 17);
            m_checkBoxTaaIsEnabled.TabIndex = 2;
            m_checkBoxTaaIsEnabled.Text = "Is Enabled";
            m_checkBoxTaaIsEnabled.UseVisualStyleBackColor = true;
            m_checkBoxTaaIsEnabled.CheckedChanged += OnTaaIsEnabledChanged;
            // 
            // m_checkBoxFxaaIsEnabled
            // 
            m_checkBoxFxaaIsEnabled.AutoSize = true;
            m_checkBoxFxaaIsEnabled.Location = new System.Drawing.Point(127, 19);
            m_checkBoxFxaaIsEnabled.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_checkBoxFxaaIsEnabled.Name = "m_checkBoxFxaaIsEnabled";
            m_checkBoxFxaaIsEnabled.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            m_checkBoxFxaaIsEnabled.Size = new System.Drawing.Size(76, 17);
            m_checkBoxFxaaIsEnabled.TabIndex = 5;
            m_checkBoxFxaaIsEnabled.Text = "Is Enabled";
            m_checkBoxFxaaIsEnabled.UseVisualStyleBackColor = true;
            m_checkBoxFxaaIsEnabled.CheckedChanged += OnFxaaIsEnabledChanged;
            // 
            // m_groupBoxTaa
            // 
            m_groupBoxTaa.Controls.Add(m_labelDilationMode);
            m_groupBoxTaa.Controls.Add(m_comboBoxDilationMode);
            m_groupBoxTaa.Controls.Add(m_checkBoxAdaptiveClampMode);
            m_groupBoxTaa.Controls.Add(m_checkBoxTaaIsEnabled);
            m_groupBoxTaa.Controls.Add(m_labelHiFreqWeight);
            m_groupBoxTaa.Controls.Add(m_numericHiFreqWeight);
            m_groupBoxTaa.Controls.Add(m_labelManualExposure);
            m_groupBoxTaa.Controls.Add(m_numericManualExposure);
            m_groupBoxTaa.Controls.Add(m_labelLowFreqWeight);
            m_groupBoxTaa.Controls.Add(m_numericLowFreqWeight);
            m_groupBoxTaa.Controls.Add(m_checkBoxVelocity);
            m_groupBoxTaa.Controls.Add(m_checkBoxInverseLuminanceFiltering);
            m_groupBoxTaa.Controls.Add(m_labelJitterScale);
            m_groupBoxTaa.Controls.Add(m_numericJitterScale);
            m_groupBoxTaa.Controls.Add(m_labelExposureScale);
            m_groupBoxTaa.Controls.Add(m_numericExposureScale);
            m_groupBoxTaa.Controls.Add(m_labelJitterMode);
            m_groupBoxTaa.Controls.Add(m_comboBoxJitterMode);
            m_groupBoxTaa.Controls.Add(m_labelNeighborhoodClampMode);
            m_groupBoxTaa.Controls.Add(m_comboBoxFilterType);
            m_groupBoxTaa.Controls.Add(m_labelVarianceClipGamma);
            m_groupBoxTaa.Controls.Add(m_numericVarianceClipGamma);
            m_groupBoxTaa.Controls.Add(m_labelExposureFilterOffset);
            m_groupBoxTaa.Controls.Add(m_numericExposureFilterOffset);
            m_groupBoxTaa.Controls.Add(m_comboBoxNeighborhoodClampMode);
            m_groupBoxTaa.Controls.Add(m_labelFilterType);
            m_groupBoxTaa.Controls.Add(m_numericFilterSize);
            m_groupBoxTaa.Controls.Add(m_checkBoxUseExplosureFiltering);
            m_groupBoxTaa.Controls.Add(m_checkBoxUseColorWeighting);
            m_groupBoxTaa.Controls.Add(m_labelFilterSize);
            m_groupBoxTaa.Controls.Add(m_labelBlendFactor);
            m_groupBoxTaa.Controls.Add(m_numericBlendFactor);
            m_groupBoxTaa.Controls.Add(m_labelCubicC);
            m_groupBoxTaa.Controls.Add(m_numericCubicC);
            m_groupBoxTaa.Controls.Add(m_numericGaussianSigma);
            m_groupBoxTaa.Controls.Add(m_labelGaussianSigma);
            m_groupBoxTaa.Controls.Add(m_labelCubicB);
            m_groupBoxTaa.Controls.Add(m_numericCubicB);
            m_groupBoxTaa.Location = new System.Drawing.Point(3, 165);
            m_groupBoxTaa.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            m_groupBoxTaa.Name = "m_groupBoxTaa";
            m_groupBoxTaa.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            m_groupBoxTaa.Size = new System.Drawing.Size(271, 686);
            m_groupBoxTaa.TabIndex = 1;
            m_groupBoxTaa.TabStop = false;
            m_groupBoxTaa.Text = "Temporal AA";
            // 
            // m_groupBoxFxaa
            // 
            m_groupBoxFxaa.Controls.Add(m_checkBoxFxaaIsEnabled);
            m_groupBoxFxaa.Controls.Add(m_comboBoxFxaaPreset);
            m_groupBoxFxaa.Controls.Add(m_labelFxaaPreset);
            m_groupBoxFxaa.Location = new System.Drawing.Point(3, 2);
            m_groupBoxFxaa.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            m_groupBoxFxaa.Name = "m_groupBoxFxaa";
            m_groupBoxFxaa.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            m_groupBoxFxaa.Size = new System.Drawing.Size(271, 82);
            m_groupBoxFxaa.TabIndex = 0;
            m_groupBoxFxaa.TabStop = false;
            m_groupBoxFxaa.Text = "FXAA";
            // 
            // m_comboBoxFxaaPreset
            // 
            m_comboBoxFxaaPreset.FormattingEnabled = true;
            m_comboBoxFxaaPreset.Items.AddRange(new object[] { "3", "5" });
            m_comboBoxFxaaPreset.Location = new System.Drawing.Point(189, 50);
            m_comboBoxFxaaPreset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            m_comboBoxFxaaPreset.Name = "m_comboBoxFxaaPreset";
            m_comboBoxFxaaPreset.Size = new System.Drawing.Size(76, 21);
            m_comboBoxFxaaPreset.TabIndex = 3;
            m_comboBoxFxaaPreset.SelectedIndexChanged += OnFxaaPresetChanged;
            // 
            // m_labelFxaaPreset
            // 
            m_labelFxaaPreset.AutoSize = true;
            m_labelFxaaPreset.Location = new System.Drawing.Point(133, 53);
            m_labelFxaaPreset.Name = "m_labelFxaaPreset";
            m_labelFxaaPreset.Size = new System.Drawing.Size(37, 13);
            m_labelFxaaPreset.TabIndex = 2;
            m_labelFxaaPreset.Text = "Preset";
            // 
            // m_groupBoxGuiFxaa
            // 
            m_groupBoxGuiFxaa.Controls.Add(m_checkBoxGuiFxaaEnabled);
            m_groupBoxGuiFxaa.Location = new System.Drawing.Point(4, 90);
            m_groupBoxGuiFxaa.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_groupBoxGuiFxaa.Name = "m_groupBoxGuiFxaa";
            m_groupBoxGuiFxaa.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_groupBoxGuiFxaa.Size = new System.Drawing.Size(271, 66);
            m_groupBoxGuiFxaa.TabIndex = 6;
            m_groupBoxGuiFxaa.TabStop = false;
            m_groupBoxGuiFxaa.Text = "GUI FXAA";
            // 
            // m_checkBoxGuiFxaaEnabled
            // 
            m_checkBoxGuiFxaaEnabled.AutoSize = true;
            m_checkBoxGuiFxaaEnabled.Location = new System.Drawing.Point(126, 21);
            m_checkBoxGuiFxaaEnabled.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            m_checkBoxGuiFxaaEnabled.Name = "m_checkBoxGuiFxaaEnabled";
            m_checkBoxGuiFxaaEnabled.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            m_checkBoxGuiFxaaEnabled.Size = new System.Drawing.Size(76, 17);
            m_checkBoxGuiFxaaEnabled.TabIndex = 6;
            m_checkBoxGuiFxaaEnabled.Text = "Is Enabled";
            m_checkBoxGuiFxaaEnabled.UseVisualStyleBackColor = true;
            m_checkBoxGuiFxaaEnabled.CheckedChanged += OnGuiFxaaEnabledChanged;
            // 
            // AntialiasingSettingsControl
            // 
            Controls.Add(m_groupBoxGuiFxaa);
            Controls.Add(m_groupBoxTaa);
            Controls.Add(m_groupBoxFxaa);
            Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            Name = "AntialiasingSettingsControl";
            Size = new System.Drawing.Size(277, 857);
            ((System.ComponentModel.ISupportInitialize)(m_numericManualExposure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericExposureScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericExposureFilterOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericCubicC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericCubicB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericGaussianSigma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericFilterSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericHiFreqWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericLowFreqWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericJitterScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericVarianceClipGamma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_numericBlendFactor)).EndInit();
            m_groupBoxTaa.ResumeLayout(false);
            m_groupBoxTaa.PerformLayout();
            m_groupBoxFxaa.ResumeLayout(false);
            m_groupBoxFxaa.PerformLayout();
            m_groupBoxGuiFxaa.ResumeLayout(false);
            m_groupBoxGuiFxaa.PerformLayout();
            ResumeLayout(false);

        }
    }
}
