/*
 * Shows the exporter's reflection settings in a WinForms panel and writes user edits back. The
 * panel is filled when it is built, and again whenever the exporter's settings raise
 * SettingsChanged. UpdateGUI copies each value into its control while m_updatingGui is set, so the
 * change handlers fired by those assignments return at once. Each handler reads
 * Settings.Reflection, changes the one field its control owns, and passes the result to
 * UpdateSettings. UpdateSettings stores it back and asks the exporter to update reflection
 * settings, the render view and the probes, then redraws. Dispose unsubscribes from the settings
 * event.
 */
using System;
using System.Windows.Forms;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
	/// <summary>
	/// A control for reflection settings.
	/// </summary>
	public class ReflectionSettingsControl : UserControl
	{
		/// <summary>
		/// True only while UpdateGUI is copying settings into the controls. Every handler tests it
		/// first, so those assignments don't write back, which would run the full apply-and-redraw
		/// sequence once per control.
		/// </summary>
		private bool m_updatingGui;
		/// <summary>
		/// Holds the settings this panel reads in UpdateGUI and writes through UpdateSettings. The
		/// constructor also subscribes to its SettingsChanged event, and Dispose removes that
		/// subscription.
		/// </summary>
		private readonly BraraZo m_exporter;
		/// <summary>
		/// Disposed in Dispose only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CheckBox m_checkBoxLocalReflectionIsEnabled;
		private Label m_labelLocalReflectionIsEnabled;
		private Label m_labelLocalReflectionZThickness;
		private NumericUpDown m_numericUpDownLocalReflectionZThickness;
		private NumericUpDown m_numericUpDownLocalReflectionStride;
		private Label m_labelLocalReflectionStride;
		private NumericUpDown m_numericLocalReflectionMaxSteps;
		private Label m_labelLocalReflectionMaxSteps;
		private NumericUpDown m_numericUpDownLocalReflectionMaxDistance;
		private Label m_labelLocalReflectionMaxDistance;
		private NumericUpDown m_numericUpDownLocalReflectionStrideZCutoff;
		private Label m_labelLocalReflectionStrideZCutoff;
		private GroupBox m_groupBoxPlanarReflection;
		private NumericUpDown m_numericUpDownNormalDeviation;
		private Label m_labelNormalDeviation;
		private NumericUpDown m_numericUpDownPlanarReflectionMinExtent;
		private Label m_labelPlanarReflectionMinExtent;
		private NumericUpDown m_numericUpDownPlanarReflectionL2MinGloss;
		private NumericUpDown m_numericUpDownPlanarReflectionL2MinRefl;
		private Label m_labelPlanarReflectionLevel2MinGloss;
		private NumericUpDown m_numericUpDownPlanarReflectionL1MinGloss;
		private Label m_labelPlanarReflectionL2MinRefl;
		private Label m_labelPlanarReflectionLevel1MinGloss;
		private NumericUpDown m_numericUpDownPlanarReflectionL1MinRefl;
		private Label m_labelPlanarReflectionLevel1MinRefl;
		private CheckBox m_checkBoxPlanarReflectionIsEnabled;
		private GroupBox m_groupBoxLocalReflection;
		private GroupBox m_groupBoxCubeMapReflection;
		private CheckBox m_checkBoxCubeMapReflectionIsenabled;
		private Label m_labelCubeMapReflectionIsEnabled;
		private NumericUpDown m_numericUpDownCubeMapReflectionMinRefl;
		private Label m_labelCubeMapReflectionMiinRefl;
		private GroupBox m_groupBoxGlossyReflection;
		private Label m_labelGlossyReflectionRoughnessCurve;
		private NumericUpDown m_numericUpDownGlossyReflectionRoughnessCurve;
		private NumericUpDown m_numericUpDownGlossyReflectionMaxCoc;
		private Label m_labelGlossyReflectionMaxCoc;
		private NumericUpDown m_numericUpDownGlossyReflectionDofMaxDistance;
		private Label m_labelGlossyReflectionDofMaxDistance;
		private NumericUpDown m_numericUpDownGlossyReflectionDofDistanceCurve;
		private Label m_labelGlossyReflectionDofDistanceCurve;
		private ComboBox m_comboBoxBlurType;
		private Label m_labelBlurType;
		private CheckBox m_checkBoxCubeMapSuspendUpdating;
		private Label m_labelCubeMapSuspendUpdating;
		private NumericUpDown m_numericUpDownCubeMapResolution;
		private Label m_labelCubeMapResolution;
		private NumericUpDown m_numericCubeMapMaxQuantity;
		private Label m_labelCubeMapMaxQuantity;
		private Button m_buttonCubeMapRefresh;
        /// <summary>
        /// Sits in the Common group rather than in one of the per-technique groups.
        /// </summary>
        private NumericUpDown m_numericUpDownEnvironmentInReflectionHighlightMutliplier;
		private Label m_labelEnvironmentInReflectionHighlightMutliplier;
		private GroupBox m_groupBoxCommon;
        private Label m_labelSATLuminanceCutOff;
        private NumericUpDown m_numericSATLuminanceCutOff;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReflectionSettingsControl"/> class.
        /// </summary>
        /// <param name="exporter">Reference to the exporter.</param>
        public ReflectionSettingsControl(BraraZo exporter)
		{
			// Runs first because every later step touches the controls. The designer code sets
			// each initial Value or Checked before it attaches the handler, so those defaults
			// don't call a handler while m_exporter is still null.
			InitializeComponent();

			m_exporter = exporter;
			// Keeps the panel in step when the settings change from elsewhere. Dispose must remove
			// this handler again.
			m_exporter.Settings.SettingsChanged += SettingsChanged;

			// Replaces the designer defaults, such as the checked enable boxes and the preset
			// spinner values, with the exporter's current settings.
			UpdateGUI();
		}

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Managed cleanup runs only on an explicit Dispose and not from a finalizer, as the
			// standard dispose pattern requires.
			if (disposing)
			{
				if (components != null)
					components.Dispose();

				// Without this, the settings object would keep a reference to this control through
				// the delegate and would call UpdateGUI on a disposed control.
				m_exporter.Settings.SettingsChanged -= SettingsChanged;
			}

			// Runs on both paths so the base UserControl releases its own resources.
			base.Dispose(disposing);
		}

		private void SettingsChanged(object sender, EventArgs e)
		{
			// Refreshes every control, not only the one that changed, because the event carries no
			// detail of what changed.
			UpdateGUI();
		}

		private void UpdateGUI()
		{
			// Set before any assignment, because each Value, Checked or SelectedIndex assignment
			// below can fire its handler at once.
			m_updatingGui = true;

            // UpdatePlanarReselections
            m_checkBoxPlanarReflectionIsEnabled.Checked = m_exporter.Settings.Reflection.PlanarReflectionIsEnabled;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum.
            // Spinners that don't set a Maximum keep the default range of 0 to 100, so a stored
            // value of 150 here would throw.
            m_numericUpDownPlanarReflectionL1MinRefl.Value = (decimal)m_exporter.Settings.Reflection.PlanarReflectionL1MinRefl;
            m_numericUpDownPlanarReflectionL2MinRefl.Value = (decimal)m_exporter.Settings.Reflection.PlanarReflectionL2MinRefl;
            m_numericUpDownPlanarReflectionL1MinGloss.Value = (decimal)m_exporter.Settings.Reflection.PlanarReflectionL1MinGloss;
            m_numericUpDownPlanarReflectionL2MinGloss.Value = (decimal)m_exporter.Settings.Reflection.PlanarReflectionL2MinGloss;
            m_numericUpDownPlanarReflectionMinExtent.Value = (decimal)m_exporter.Settings.Reflection.PlanarReflectionMinExtent;
            // The spinner allows 0 to 100000 with two decimals, but its handler stores the value
            // through an int cast.
            m_numericUpDownNormalDeviation.Value = (decimal)m_exporter.Settings.Reflection.PlanarNormalCubeMapDeviationMultiplier;

			// UpdateLocalReflection
			m_checkBoxLocalReflectionIsEnabled.Checked = m_exporter.Settings.Reflection.LocalReflectionIsEnabled;
			m_numericUpDownLocalReflectionZThickness.Value = (decimal)m_exporter.Settings.Reflection.LocalReflectionZThickness;
			m_numericUpDownLocalReflectionStride.Value = (decimal)m_exporter.Settings.Reflection.LocalReflectionStride;
			// The float setting is shown in a spinner with two decimal places.
			m_numericLocalReflectionMaxSteps.Value = (decimal)m_exporter.Settings.Reflection.LocalReflectionMaxSteps;
			m_numericUpDownLocalReflectionMaxDistance.Value = (decimal)m_exporter.Settings.Reflection.LocalReflectionMaxDistance;
			m_numericUpDownLocalReflectionStrideZCutoff.Value = (decimal)m_exporter.Settings.Reflection.LocalReflectionStrideZCutoff;

			// Update GlossyReflection
			m_comboBoxBlurType.SelectedIndex = (int)m_exporter.Settings.Reflection.ReflectionBlendingType;
			m_numericUpDownGlossyReflectionRoughnessCurve.Value = (decimal)m_exporter.Settings.Reflection.MatteRoughnessCurve;
			m_numericUpDownGlossyReflectionDofDistanceCurve.Value = (decimal)m_exporter.Settings.Reflection.MatteDofCurve;
			m_numericUpDownGlossyReflectionDofMaxDistance.Value = (decimal)m_exporter.Settings.Reflection.MatteDofMaxDistance;
			m_numericUpDownGlossyReflectionMaxCoc.Value = (decimal)m_exporter.Settings.Reflection.MatteMaxCoc;
            m_numericSATLuminanceCutOff.Value = (decimal)m_exporter.Settings.Reflection.MatteSATLuminanceCutOff;

            // UpdateCubeMapReflection
			m_numericCubeMapMaxQuantity.Value = m_exporter.Settings.Reflection.CubeMapMaxQuantity;
			m_numericUpDownCubeMapReflectionMinRefl.Value = (decimal)m_exporter.Settings.Reflection.CubeMapReflectionMinRefl;
			m_checkBoxCubeMapReflectionIsenabled.Checked = m_exporter.Settings.Reflection.CubeMapReflectionIsEnabled;
			// Read from the exporter itself and not from Settings.Reflection, so changing it never
			// goes through UpdateSettings.
			m_checkBoxCubeMapSuspendUpdating.Checked = m_exporter.SuspendCubemapRefresh;

            // Other
            m_numericUpDownEnvironmentInReflectionHighlightMutliplier.Value = (decimal)m_exporter.Settings.Reflection.EnvironmentInReflectionHighlightMutliplier;

            // Cleared only after the last control is assigned, so later user edits reach the
            // handlers again.
            m_updatingGui = false;
		}

		/// <summary>
		/// Every user edit runs this whole sequence. One click on a spinner arrow therefore
		/// refreshes the reflection probes and redraws the scene.
		/// </summary>
		private void UpdateSettings(ReflectionSettings reflectionSettings)
		{
			// Apply the new settings
			m_exporter.Settings.Reflection = reflectionSettings;
			m_exporter.UpdateReflectionSettings();
			m_exporter.UpdateRenderViewOnDemand();
			m_exporter.RefreshReflectionProbes();
			m_exporter.DrawScene(false);
		}

		#region Local reflection event handlers
		private void OnLocalReflectionIsEnabledCheckChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			// All handlers follow this shape: return while UpdateGUI is running, read the current
			// settings, overwrite one field from the control, and apply through UpdateSettings.
			// Assigning the result back in UpdateSettings means the pattern works whether
			// Reflection is a copied value or a shared object.
			var reflectionSettings = m_exporter.Settings.Reflection;
			reflectionSettings.LocalReflectionIsEnabled = m_checkBoxLocalReflectionIsEnabled.Checked;
			UpdateSettings(reflectionSettings);
		}

		private void OnLocalReflectioZThickinessValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// The decimal is converted to float, and this spinner steps by 0.01. A value such as
			// 0.01 becomes the nearest float rather than the exact decimal.
			reflectionSettings.LocalReflectionZThickness = (float)m_numericUpDownLocalReflectionZThickness.Value;
			UpdateSettings(reflectionSettings);
		}

		private void OneLocalReflectionStrideValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// Steps by 0.01 with two decimals, like zThickness. Limited to 0 to 100.
			reflectionSettings.LocalReflectionStride = (float)m_numericUpDownLocalReflectionStride.Value;
			UpdateSettings(reflectionSettings);
		}

		private void OnLocalReflectionMaxStepsValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// The step count is stored as float. The spinner allows fractions such as 25.50
			// because it shows two decimal places.
			reflectionSettings.LocalReflectionMaxSteps = (float)m_numericLocalReflectionMaxSteps.Value;
			UpdateSettings(reflectionSettings);
		}

		private void OnLocalReflectionMaxDistanceValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// This spinner steps by 500 and allows values up to 100000000, so distances well
			// beyond the default 100 limit are accepted.
			reflectionSettings.LocalReflectionMaxDistance = (float)m_numericUpDownLocalReflectionMaxDistance.Value;
			UpdateSettings(reflectionSettings);
		}

		private void OnLocalReflectionStrideZCutoffValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// Steps by 0.01 and is limited to 0 to 100.
			reflectionSettings.LocalReflectionStrideZCutoff = (float)m_numericUpDownLocalReflectionStrideZCutoff.Value;
			UpdateSettings(reflectionSettings);
		}
		#endregion

		#region Planar reflection event handlers
		private void OnPlanarReflectionIsEnabledCheckChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// Wired to the planar group's checkbox, which is drawn with its box on the right.
			reflectionSettings.PlanarReflectionIsEnabled = m_checkBoxPlanarReflectionIsEnabled.Checked;
			UpdateSettings(reflectionSettings);
		}


        private void OnPlanarReflectionL1MinReflValueChanged(object sender, EventArgs e)
        {
            if (m_updatingGui)
                return;
            var reflectionSettings = m_exporter.Settings.Reflection;
            // The four planar level spinners each step by 0.1 and allow 0 to 100 with two
            // decimals.
            reflectionSettings.PlanarReflectionL1MinRefl = (float)m_numericUpDownPlanarReflectionL1MinRefl.Value;
            UpdateSettings(reflectionSettings);
        }

        private void OnPlanarReflectionL1MinGlossValueChanged(object sender, EventArgs e)
        {
            if (m_updatingGui)
                return;
            var reflectionSettings = m_exporter.Settings.Reflection;
            reflectionSettings.PlanarReflectionL1MinGloss = (float)m_numericUpDownPlanarReflectionL1MinGloss.Value;
            UpdateSettings(reflectionSettings);
        }

        private void OnPlanarReflectionL2MinReflValueChanged(object sender, EventArgs e)
        {
            if (m_updatingGui)
                return;
            var reflectionSettings = m_exporter.Settings.Reflection;
            reflectionSettings.PlanarReflectionL2MinRefl = (float)m_numericUpDownPlanarReflectionL2MinRefl.Value;
            UpdateSettings(reflectionSettings);
        }

        private void OnPlanarReflectionL2MinGlossValueChanged(object sender, EventArgs e)
        {
            if (m_updatingGui)
                return;
            var reflectionSettings = m_exporter.Settings.Reflection;
            reflectionSettings.PlanarReflectionL2MinGloss = (float)m_numericUpDownPlanarReflectionL2MinGloss.Value;
            UpdateSettings(reflectionSettings);
        }

        private void OnPlanarReflectionMinExtentValueChanged(object sender, EventArgs e)
        {
            if (m_updatingGui)
                return;
            var reflectionSettings = m_exporter.Settings.Reflection;
            // This spinner allows up to 100000, unlike the other planar spinners.
            reflectionSettings.PlanarReflectionMinExtent = (float)m_numericUpDownPlanarReflectionMinExtent.Value;
            UpdateSettings(reflectionSettings);
        }
        #endregion

        #region CubeMap Event handlers
        /// <summary>
        /// Wired to the cube map group's enable checkbox, and writes CubeMapReflectionIsEnabled.
        /// </summary>
        private void OnGlossyReflectionEnabledCheckChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			reflectionSettings.CubeMapReflectionIsEnabled = m_checkBoxCubeMapReflectionIsenabled.Checked;
			UpdateSettings(reflectionSettings);
		}

		private void OnCubeMapReflectionMinReflValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// Limited to the default range of 0 to 100, with two decimals.
			reflectionSettings.CubeMapReflectionMinRefl = (float)m_numericUpDownCubeMapReflectionMinRefl.Value;
			UpdateSettings(reflectionSettings);
		}
        #endregion

        #region Glossy Reflection Event Handlers

        private void OnGlossyReflectionRoughnessCurveValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// Shown with seven decimal places, stepping by 0.1, so curve values smaller than one
			// step can still be entered by typing.
			reflectionSettings.MatteRoughnessCurve = (float)m_numericUpDownGlossyReflectionRoughnessCurve.Value;
			UpdateSettings(reflectionSettings);
		}

		private void OGlossyReflectionDofMaxDistanceValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// Steps by 100 with three decimals, and allows up to 1000000000.
			reflectionSettings.MatteDofMaxDistance = (float)m_numericUpDownGlossyReflectionDofMaxDistance.Value;
			UpdateSettings(reflectionSettings);
		}

		private void OnGlossyReflectionDofDistanceCurveValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			reflectionSettings.MatteDofCurve = (float)m_numericUpDownGlossyReflectionDofDistanceCurve.Value;
			UpdateSettings(reflectionSettings);
		}

		private void OnGlossyReflectionMaxCocValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// Allows up to 10000 with three decimal places.
			reflectionSettings.MatteMaxCoc = (float)m_numericUpDownGlossyReflectionMaxCoc.Value;
			UpdateSettings(reflectionSettings);
		}

        private void OnSATLuminanceCutOffValueChanged(object sender, EventArgs e)
        {
            if (m_updatingGui)
                return;
            var reflectionSettings = m_exporter.Settings.Reflection;
            // Allows up to 10000 with three decimal places. It is stored in the Matte settings
            // next to the blend type.
            reflectionSettings.MatteSATLuminanceCutOff = (float)m_numericSATLuminanceCutOff.Value;
            UpdateSettings(reflectionSettings);
        }

        private void OnBlurTypeChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// The combo index is converted straight to the enum, so the item order must match the
			// enum's underlying values. Index 4, Bokeh, becomes value 4.
			reflectionSettings.ReflectionBlendingType = (ReflectionBlendingType)m_comboBoxBlurType.SelectedIndex;
			UpdateSettings(reflectionSettings);
		}

		private void OnMaxQuantitiyValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// The spinner has no decimal places, so the int cast drops nothing in normal use.
			reflectionSettings.CubeMapMaxQuantity = (int)m_numericCubeMapMaxQuantity.Value;
			UpdateSettings(reflectionSettings);
		}

        #endregion

        #region Common Event Handlers

        private void OnSuspendCheckChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			// Only sets the exporter flag. It doesn't apply settings, refresh probes or redraw.
			m_exporter.SuspendCubemapRefresh = m_checkBoxCubeMapSuspendUpdating.Checked;
		}

        private void OnNormalDeviation2NormalDeviationValueChanged(object sender, EventArgs e)
        {
            if (m_updatingGui)
                return;
            var reflectionSettings = m_exporter.Settings.Reflection;
            // The int cast truncates toward zero. An entered 2.75 is stored as 2, and the next
            // UpdateGUI shows 2.00.
            reflectionSettings.PlanarNormalCubeMapDeviationMultiplier = (int)m_numericUpDownNormalDeviation.Value;
            UpdateSettings(reflectionSettings);
        }

        private void OnEnvironmentInReflectionHighlightMutliplierValueChanged(object sender, EventArgs e)
		{
			if (m_updatingGui)
				return;
			var reflectionSettings = m_exporter.Settings.Reflection;
			// Steps by 10 and allows 0 to 1000 with no decimals.
			reflectionSettings.EnvironmentInReflectionHighlightMutliplier = (float)m_numericUpDownEnvironmentInReflectionHighlightMutliplier.Value;
			UpdateSettings(reflectionSettings);
		}

		private void OnCubeMapRefershButtonClick(object sender, EventArgs e)
		{
			// Re-applies the unchanged settings only to run UpdateSettings' refresh and redraw
			// steps. It has no m_updatingGui check, because UpdateGUI never raises a click.
			UpdateSettings(m_exporter.Settings.Reflection);
		}

		private void label10_Click(object sender, EventArgs e)
		{

		}
		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_checkBoxLocalReflectionIsEnabled = new System.Windows.Forms.CheckBox();
            this.m_labelLocalReflectionIsEnabled = new System.Windows.Forms.Label();
            this.m_labelLocalReflectionZThickness = new System.Windows.Forms.Label();
            this.m_numericUpDownLocalReflectionZThickness = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownLocalReflectionStride = new System.Windows.Forms.NumericUpDown();
            this.m_labelLocalReflectionStride = new System.Windows.Forms.Label();
            this.m_numericLocalReflectionMaxSteps = new System.Windows.Forms.NumericUpDown();
            this.m_labelLocalReflectionMaxSteps = new System.Windows.Forms.Label();
            this.m_numericUpDownLocalReflectionMaxDistance = new System.Windows.Forms.NumericUpDown();
            this.m_labelLocalReflectionMaxDistance = new System.Windows.Forms.Label();
            this.m_numericUpDownLocalReflectionStrideZCutoff = new System.Windows.Forms.NumericUpDown();
            this.m_labelLocalReflectionStrideZCutoff = new System.Windows.Forms.Label();
            this.m_groupBoxPlanarReflection = new System.Windows.Forms.GroupBox();
            this.m_numericUpDownNormalDeviation = new System.Windows.Forms.NumericUpDown();
            this.m_labelNormalDeviation = new System.Windows.Forms.Label();
            this.m_numericUpDownPlanarReflectionMinExtent = new System.Windows.Forms.NumericUpDown();
            this.m_labelPlanarReflectionMinExtent = new System.Windows.Forms.Label();
            this.m_numericUpDownPlanarReflectionL2MinGloss = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownPlanarReflectionL2MinRefl = new System.Windows.Forms.NumericUpDown();
            this.m_labelPlanarReflectionLevel2MinGloss = new System.Windows.Forms.Label();
            this.m_numericUpDownPlanarReflectionL1MinGloss = new System.Windows.Forms.NumericUpDown();
            this.m_labelPlanarReflectionL2MinRefl = new System.Windows.Forms.Label();
            this.m_labelPlanarReflectionLevel1MinGloss = new System.Windows.Forms.Label();
            this.m_numericUpDownPlanarReflectionL1MinRefl = new System.Windows.Forms.NumericUpDown();
            this.m_labelPlanarReflectionLevel1MinRefl = new System.Windows.Forms.Label();
            this.m_checkBoxPlanarReflectionIsEnabled = new System.Windows.Forms.CheckBox();
            this.m_groupBoxLocalReflection = new System.Windows.Forms.GroupBox();
            this.m_groupBoxCubeMapReflection = new System.Windows.Forms.GroupBox();
            this.m_buttonCubeMapRefresh = new System.Windows.Forms.Button();
            this.m_numericCubeMapMaxQuantity = new System.Windows.Forms.NumericUpDown();
            this.m_labelCubeMapMaxQuantity = new System.Windows.Forms.Label();
            this.m_checkBoxCubeMapSuspendUpdating = new System.Windows.Forms.CheckBox();
            this.m_labelCubeMapSuspendUpdating = new System.Windows.Forms.Label();
            this.m_numericUpDownCubeMapResolution = new System.Windows.Forms.NumericUpDown();
            this.m_labelCubeMapResolution = new System.Windows.Forms.Label();
            this.m_checkBoxCubeMapReflectionIsenabled = new System.Windows.Forms.CheckBox();
            this.m_labelCubeMapReflectionIsEnabled = new System.Windows.Forms.Label();
            this.m_numericUpDownCubeMapReflectionMinRefl = new System.Windows.Forms.NumericUpDown();
            this.m_labelCubeMapReflectionMiinRefl = new System.Windows.Forms.Label();
            this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier = new System.Windows.Forms.NumericUpDown();
            this.m_labelEnvironmentInReflectionHighlightMutliplier = new System.Windows.Forms.Label();
            this.m_groupBoxGlossyReflection = new System.Windows.Forms.GroupBox();
            this.m_labelSATLuminanceCutOff = new System.Windows.Forms.Label();
            this.m_comboBoxBlurType = new System.Windows.Forms.ComboBox();
            this.m_numericSATLuminanceCutOff = new System.Windows.Forms.NumericUpDown();
            this.m_numericUpDownGlossyReflectionMaxCoc = new System.Windows.Forms.NumericUpDown();
            this.m_labelGlossyReflectionMaxCoc = new System.Windows.Forms.Label();
            this.m_numericUpDownGlossyReflectionDofMaxDistance = new System.Windows.Forms.NumericUpDown();
            this.m_labelGlossyReflectionDofMaxDistance = new System.Windows.Forms.Label();
            this.m_numericUpDownGlossyReflectionDofDistanceCurve = new System.Windows.Forms.NumericUpDown();
            this.m_labelGlossyReflectionDofDistanceCurve = new System.Windows.Forms.Label();
            this.m_numericUpDownGlossyReflectionRoughnessCurve = new System.Windows.Forms.NumericUpDown();
            this.m_labelBlurType = new System.Windows.Forms.Label();
            this.m_labelGlossyReflectionRoughnessCurve = new System.Windows.Forms.Label();
            this.m_groupBoxCommon = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLocalReflectionZThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLocalReflectionStride)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericLocalReflectionMaxSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLocalReflectionMaxDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLocalReflectionStrideZCutoff)).BeginInit();
            this.m_groupBoxPlanarReflection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownNormalDeviation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPlanarReflectionMinExtent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPlanarReflectionL2MinGloss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPlanarReflectionL2MinRefl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPlanarReflectionL1MinGloss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPlanarReflectionL1MinRefl)).BeginInit();
            this.m_groupBoxLocalReflection.SuspendLayout();
            this.m_groupBoxCubeMapReflection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericCubeMapMaxQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownCubeMapResolution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownCubeMapReflectionMinRefl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier)).BeginInit();
            this.m_groupBoxGlossyReflection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericSATLuminanceCutOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownGlossyReflectionMaxCoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownGlossyReflectionDofMaxDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownGlossyReflectionDofDistanceCurve)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownGlossyReflectionRoughnessCurve)).BeginInit();
            this.m_groupBoxCommon.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_checkBoxLocalReflectionIsEnabled
            // 
            this.m_checkBoxLocalReflectionIsEnabled.AutoSize = true;
            this.m_checkBoxLocalReflectionIsEnabled.Checked = true;
            this.m_checkBoxLocalReflectionIsEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxLocalReflectionIsEnabled.Location = new System.Drawing.Point(143, 21);
            this.m_checkBoxLocalReflectionIsEnabled.Name = "m_checkBoxLocalReflectionIsEnabled";
            this.m_checkBoxLocalReflectionIsEnabled.Size = new System.Drawing.Size(15, 14);
            this.m_checkBoxLocalReflectionIsEnabled.TabIndex = 7;
            this.m_checkBoxLocalReflectionIsEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxLocalReflectionIsEnabled.CheckedChanged += new System.EventHandler(this.OnLocalReflectionIsEnabledCheckChanged);
            // 
            // m_labelLocalReflectionIsEnabled
            // 
            this.m_labelLocalReflectionIsEnabled.AutoSize = true;
            this.m_labelLocalReflectionIsEnabled.Location = new System.Drawing.Point(72, 21);
            this.m_labelLocalReflectionIsEnabled.Name = "m_labelLocalReflectionIsEnabled";
            this.m_labelLocalReflectionIsEnabled.Size = new System.Drawing.Size(60, 13);
            this.m_labelLocalReflectionIsEnabled.TabIndex = 5;
            this.m_labelLocalReflectionIsEnabled.Text = "Is Enabled:";
            // 
            // m_labelLocalReflectionZThickness
            // 
            this.m_labelLocalReflectionZThickness.AutoSize = true;
            this.m_labelLocalReflectionZThickness.Location = new System.Drawing.Point(68, 46);
            this.m_labelLocalReflectionZThickness.Name = "m_labelLocalReflectionZThickness";
            this.m_labelLocalReflectionZThickness.Size = new System.Drawing.Size(64, 13);
            this.m_labelLocalReflectionZThickness.TabIndex = 6;
            this.m_labelLocalReflectionZThickness.Text = "zThickness:";
            // 
            // m_numericUpDownLocalReflectionZThickness
            // 
            this.m_numericUpDownLocalReflectionZThickness.DecimalPlaces = 2;
            this.m_numericUpDownLocalReflectionZThickness.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numericUpDownLocalReflectionZThickness.Location = new System.Drawing.Point(143, 44);
            this.m_numericUpDownLocalReflectionZThickness.Name = "m_numericUpDownLocalReflectionZThickness";
            this.m_numericUpDownLocalReflectionZThickness.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownLocalReflectionZThickness.TabIndex = 4;
            this.m_numericUpDownLocalReflectionZThickness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericUpDownLocalReflectionZThickness.ValueChanged += new System.EventHandler(this.OnLocalReflectioZThickinessValueChanged);
            // 
            // m_numericUpDownLocalReflectionStride
            // 
            this.m_numericUpDownLocalReflectionStride.DecimalPlaces = 2;
            this.m_numericUpDownLocalReflectionStride.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numericUpDownLocalReflectionStride.Location = new System.Drawing.Point(143, 72);
            this.m_numericUpDownLocalReflectionStride.Name = "m_numericUpDownLocalReflectionStride";
            this.m_numericUpDownLocalReflectionStride.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownLocalReflectionStride.TabIndex = 4;
            this.m_numericUpDownLocalReflectionStride.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericUpDownLocalReflectionStride.ValueChanged += new System.EventHandler(this.OneLocalReflectionStrideValueChanged);
            // 
            // m_labelLocalReflectionStride
            // 
            this.m_labelLocalReflectionStride.AutoSize = true;
            this.m_labelLocalReflectionStride.Location = new System.Drawing.Point(95, 74);
            this.m_labelLocalReflectionStride.Name = "m_labelLocalReflectionStride";
            this.m_labelLocalReflectionStride.Size = new System.Drawing.Size(37, 13);
            this.m_labelLocalReflectionStride.TabIndex = 6;
            this.m_labelLocalReflectionStride.Text = "Stride:";
            // 
            // m_numericLocalReflectionMaxSteps
            // 
            this.m_numericLocalReflectionMaxSteps.DecimalPlaces = 2;
            this.m_numericLocalReflectionMaxSteps.Location = new System.Drawing.Point(143, 100);
            this.m_numericLocalReflectionMaxSteps.Name = "m_numericLocalReflectionMaxSteps";
            this.m_numericLocalReflectionMaxSteps.Size = new System.Drawing.Size(110, 20);
            this.m_numericLocalReflectionMaxSteps.TabIndex = 4;
            this.m_numericLocalReflectionMaxSteps.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.m_numericLocalReflectionMaxSteps.ValueChanged += new System.EventHandler(this.OnLocalReflectionMaxStepsValueChanged);
            // 
            // m_labelLocalReflectionMaxSteps
            // 
            this.m_labelLocalReflectionMaxSteps.AutoSize = true;
            this.m_labelLocalReflectionMaxSteps.Location = new System.Drawing.Point(75, 102);
            this.m_labelLocalReflectionMaxSteps.Name = "m_labelLocalReflectionMaxSteps";
            this.m_labelLocalReflectionMaxSteps.Size = new System.Drawing.Size(57, 13);
            this.m_labelLocalReflectionMaxSteps.TabIndex = 6;
            this.m_labelLocalReflectionMaxSteps.Text = "MaxSteps:";
            // 
            // m_numericUpDownLocalReflectionMaxDistance
            // 
            this.m_numericUpDownLocalReflectionMaxDistance.DecimalPlaces = 2;
            this.m_numericUpDownLocalReflectionMaxDistance.Increment = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.m_numericUpDownLocalReflectionMaxDistance.Location = new System.Drawing.Point(143, 128);
            this.m_numericUpDownLocalReflectionMaxDistance.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numericUpDownLocalReflectionMaxDistance.Name = "m_numericUpDownLocalReflectionMaxDistance";
            this.m_numericUpDownLocalReflectionMaxDistance.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownLocalReflectionMaxDistance.TabIndex = 4;
            this.m_numericUpDownLocalReflectionMaxDistance.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.m_numericUpDownLocalReflectionMaxDistance.ValueChanged += new System.EventHandler(this.OnLocalReflectionMaxDistanceValueChanged);
            // 
            // m_labelLocalReflectionMaxDistance
            // 
            this.m_labelLocalReflectionMaxDistance.AutoSize = true;
            this.m_labelLocalReflectionMaxDistance.Location = new System.Drawing.Point(60, 130);
            this.m_labelLocalReflectionMaxDistance.Name = "m_labelLocalReflectionMaxDistance";
            this.m_labelLocalReflectionMaxDistance.Size = new System.Drawing.Size(72, 13);
            this.m_labelLocalReflectionMaxDistance.TabIndex = 6;
            this.m_labelLocalReflectionMaxDistance.Text = "MaxDistance:";
            // 
            // m_numericUpDownLocalReflectionStrideZCutoff
            // 
            this.m_numericUpDownLocalReflectionStrideZCutoff.DecimalPlaces = 2;
            this.m_numericUpDownLocalReflectionStrideZCutoff.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.m_numericUpDownLocalReflectionStrideZCutoff.Location = new System.Drawing.Point(143, 156);
            this.m_numericUpDownLocalReflectionStrideZCutoff.Name = "m_numericUpDownLocalReflectionStrideZCutoff";
            this.m_numericUpDownLocalReflectionStrideZCutoff.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownLocalReflectionStrideZCutoff.TabIndex = 4;
            this.m_numericUpDownLocalReflectionStrideZCutoff.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericUpDownLocalReflectionStrideZCutoff.ValueChanged += new System.EventHandler(this.OnLocalReflectionStrideZCutoffValueChanged);
            // 
            // m_labelLocalReflectionStrideZCutoff
            // 
            this.m_labelLocalReflectionStrideZCutoff.AutoSize = true;
            this.m_labelLocalReflectionStrideZCutoff.Location = new System.Drawing.Point(60, 158);
            this.m_labelLocalReflectionStrideZCutoff.Name = "m_labelLocalReflectionStrideZCutoff";
            this.m_labelLocalReflectionStrideZCutoff.Size = new System.Drawing.Size(72, 13);
            this.m_labelLocalReflectionStrideZCutoff.TabIndex = 6;
            this.m_labelLocalReflectionStrideZCutoff.Text = "StrideZCutoff:";
            // 
            // m_groupBoxPlanarReflection
            // 
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_numericUpDownNormalDeviation);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_labelNormalDeviation);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_numericUpDownPlanarReflectionMinExtent);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_labelPlanarReflectionMinExtent);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_numericUpDownPlanarReflectionL2MinGloss);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_numericUpDownPlanarReflectionL2MinRefl);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_labelPlanarReflectionLevel2MinGloss);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_numericUpDownPlanarReflectionL1MinGloss);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_labelPlanarReflectionL2MinRefl);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_labelPlanarReflectionLevel1MinGloss);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_numericUpDownPlanarReflectionL1MinRefl);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_labelPlanarReflectionLevel1MinRefl);
            this.m_groupBoxPlanarReflection.Controls.Add(this.m_checkBoxPlanarReflectionIsEnabled);
            this.m_groupBoxPlanarReflection.Location = new System.Drawing.Point(3, 60);
            this.m_groupBoxPlanarReflection.Name = "m_groupBoxPlanarReflection";
            this.m_groupBoxPlanarReflection.Size = new System.Drawing.Size(271, 203);
            this.m_groupBoxPlanarReflection.TabIndex = 0;
            this.m_groupBoxPlanarReflection.TabStop = false;
            this.m_groupBoxPlanarReflection.Text = "Planar Reflection";
            // 
            // m_numericUpDownNormalDeviation
            // 
            this.m_numericUpDownNormalDeviation.DecimalPlaces = 2;
            this.m_numericUpDownNormalDeviation.Location = new System.Drawing.Point(143, 179);
            this.m_numericUpDownNormalDeviation.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.m_numericUpDownNormalDeviation.Name = "m_numericUpDownNormalDeviation";
            this.m_numericUpDownNormalDeviation.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownNormalDeviation.TabIndex = 2;
            this.m_numericUpDownNormalDeviation.ValueChanged += new System.EventHandler(this.OnNormalDeviation2NormalDeviationValueChanged);
            // 
            // m_labelNormalDeviation
            // 
            this.m_labelNormalDeviation.AutoSize = true;
            this.m_labelNormalDeviation.Location = new System.Drawing.Point(39, 181);
            this.m_labelNormalDeviation.Name = "m_labelNormalDeviation";
            this.m_labelNormalDeviation.Size = new System.Drawing.Size(91, 13);
            this.m_labelNormalDeviation.TabIndex = 1;
            this.m_labelNormalDeviation.Text = "Normal Deviation:";
            // 
            // m_numericUpDownPlanarReflectionMinExtent
            // 
            this.m_numericUpDownPlanarReflectionMinExtent.DecimalPlaces = 2;
            this.m_numericUpDownPlanarReflectionMinExtent.Location = new System.Drawing.Point(143, 151);
            this.m_numericUpDownPlanarReflectionMinExtent.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.m_numericUpDownPlanarReflectionMinExtent.Name = "m_numericUpDownPlanarReflectionMinExtent";
            this.m_numericUpDownPlanarReflectionMinExtent.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownPlanarReflectionMinExtent.TabIndex = 2;
            this.m_numericUpDownPlanarReflectionMinExtent.ValueChanged += new System.EventHandler(this.OnPlanarReflectionMinExtentValueChanged);
            // 
            // m_labelPlanarReflectionMinExtent
            // 
            this.m_labelPlanarReflectionMinExtent.AutoSize = true;
            this.m_labelPlanarReflectionMinExtent.Location = new System.Drawing.Point(72, 153);
            this.m_labelPlanarReflectionMinExtent.Name = "m_labelPlanarReflectionMinExtent";
            this.m_labelPlanarReflectionMinExtent.Size = new System.Drawing.Size(60, 13);
            this.m_labelPlanarReflectionMinExtent.TabIndex = 1;
            this.m_labelPlanarReflectionMinExtent.Text = "Min Extent:";
            // 
            // m_numericUpDownPlanarReflectionL2MinGloss
            // 
            this.m_numericUpDownPlanarReflectionL2MinGloss.DecimalPlaces = 2;
            this.m_numericUpDownPlanarReflectionL2MinGloss.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownPlanarReflectionL2MinGloss.Location = new System.Drawing.Point(143, 121);
            this.m_numericUpDownPlanarReflectionL2MinGloss.Name = "m_numericUpDownPlanarReflectionL2MinGloss";
            this.m_numericUpDownPlanarReflectionL2MinGloss.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownPlanarReflectionL2MinGloss.TabIndex = 2;
            this.m_numericUpDownPlanarReflectionL2MinGloss.ValueChanged += new System.EventHandler(this.OnPlanarReflectionL2MinGlossValueChanged);
            // 
            // m_numericUpDownPlanarReflectionL2MinRefl
            // 
            this.m_numericUpDownPlanarReflectionL2MinRefl.DecimalPlaces = 2;
            this.m_numericUpDownPlanarReflectionL2MinRefl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownPlanarReflectionL2MinRefl.Location = new System.Drawing.Point(143, 98);
            this.m_numericUpDownPlanarReflectionL2MinRefl.Name = "m_numericUpDownPlanarReflectionL2MinRefl";
            this.m_numericUpDownPlanarReflectionL2MinRefl.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownPlanarReflectionL2MinRefl.TabIndex = 2;
            this.m_numericUpDownPlanarReflectionL2MinRefl.ValueChanged += new System.EventHandler(this.OnPlanarReflectionL2MinReflValueChanged);
            // 
            // m_labelPlanarReflectionLevel2MinGloss
            // 
            this.m_labelPlanarReflectionLevel2MinGloss.AutoSize = true;
            this.m_labelPlanarReflectionLevel2MinGloss.Location = new System.Drawing.Point(39, 123);
            this.m_labelPlanarReflectionLevel2MinGloss.Name = "m_labelPlanarReflectionLevel2MinGloss";
            this.m_labelPlanarReflectionLevel2MinGloss.Size = new System.Drawing.Size(95, 13);
            this.m_labelPlanarReflectionLevel2MinGloss.TabIndex = 1;
            this.m_labelPlanarReflectionLevel2MinGloss.Text = "L2 Min Glossiness:";
            // 
            // m_numericUpDownPlanarReflectionL1MinGloss
            // 
            this.m_numericUpDownPlanarReflectionL1MinGloss.DecimalPlaces = 2;
            this.m_numericUpDownPlanarReflectionL1MinGloss.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownPlanarReflectionL1MinGloss.Location = new System.Drawing.Point(143, 67);
            this.m_numericUpDownPlanarReflectionL1MinGloss.Name = "m_numericUpDownPlanarReflectionL1MinGloss";
            this.m_numericUpDownPlanarReflectionL1MinGloss.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownPlanarReflectionL1MinGloss.TabIndex = 2;
            this.m_numericUpDownPlanarReflectionL1MinGloss.ValueChanged += new System.EventHandler(this.OnPlanarReflectionL1MinGlossValueChanged);
            // 
            // m_labelPlanarReflectionL2MinRefl
            // 
            this.m_labelPlanarReflectionL2MinRefl.AutoSize = true;
            this.m_labelPlanarReflectionL2MinRefl.Location = new System.Drawing.Point(41, 100);
            this.m_labelPlanarReflectionL2MinRefl.Name = "m_labelPlanarReflectionL2MinRefl";
            this.m_labelPlanarReflectionL2MinRefl.Size = new System.Drawing.Size(93, 13);
            this.m_labelPlanarReflectionL2MinRefl.TabIndex = 1;
            this.m_labelPlanarReflectionL2MinRefl.Text = "L2 Min Reflection:";
            this.m_labelPlanarReflectionL2MinRefl.Click += new System.EventHandler(this.label10_Click);
            // 
            // m_labelPlanarReflectionLevel1MinGloss
            // 
            this.m_labelPlanarReflectionLevel1MinGloss.AutoSize = true;
            this.m_labelPlanarReflectionLevel1MinGloss.Location = new System.Drawing.Point(39, 69);
            this.m_labelPlanarReflectionLevel1MinGloss.Name = "m_labelPlanarReflectionLevel1MinGloss";
            this.m_labelPlanarReflectionLevel1MinGloss.Size = new System.Drawing.Size(95, 13);
            this.m_labelPlanarReflectionLevel1MinGloss.TabIndex = 1;
            this.m_labelPlanarReflectionLevel1MinGloss.Text = "L1 Min Glossiness:";
            // 
            // m_numericUpDownPlanarReflectionL1MinRefl
            // 
            this.m_numericUpDownPlanarReflectionL1MinRefl.DecimalPlaces = 2;
            this.m_numericUpDownPlanarReflectionL1MinRefl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownPlanarReflectionL1MinRefl.Location = new System.Drawing.Point(143, 43);
            this.m_numericUpDownPlanarReflectionL1MinRefl.Name = "m_numericUpDownPlanarReflectionL1MinRefl";
            this.m_numericUpDownPlanarReflectionL1MinRefl.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownPlanarReflectionL1MinRefl.TabIndex = 2;
            this.m_numericUpDownPlanarReflectionL1MinRefl.ValueChanged += new System.EventHandler(this.OnPlanarReflectionL1MinReflValueChanged);
            // 
            // m_labelPlanarReflectionLevel1MinRefl
            // 
            this.m_labelPlanarReflectionLevel1MinRefl.AutoSize = true;
            this.m_labelPlanarReflectionLevel1MinRefl.Location = new System.Drawing.Point(39, 45);
            this.m_labelPlanarReflectionLevel1MinRefl.Name = "m_labelPlanarReflectionLevel1MinRefl";
            this.m_labelPlanarReflectionLevel1MinRefl.Size = new System.Drawing.Size(93, 13);
            this.m_labelPlanarReflectionLevel1MinRefl.TabIndex = 1;
            this.m_labelPlanarReflectionLevel1MinRefl.Text = "L1 Min Reflection:";
            // 
            // m_checkBoxPlanarReflectionIsEnabled
            // 
            this.m_checkBoxPlanarReflectionIsEnabled.AutoSize = true;
            this.m_checkBoxPlanarReflectionIsEnabled.Location = new System.Drawing.Point(80, 19);
            this.m_checkBoxPlanarReflectionIsEnabled.Name = "m_checkBoxPlanarReflectionIsEnabled";
            this.m_checkBoxPlanarReflectionIsEnabled.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.m_checkBoxPlanarReflectionIsEnabled.Size = new System.Drawing.Size(76, 17);
            this.m_checkBoxPlanarReflectionIsEnabled.TabIndex = 0;
            this.m_checkBoxPlanarReflectionIsEnabled.Text = "Is Enabled";
            this.m_checkBoxPlanarReflectionIsEnabled.UseVisualStyleBackColor = true;
            this.m_checkBoxPlanarReflectionIsEnabled.CheckedChanged += new System.EventHandler(this.OnPlanarReflectionIsEnabledCheckChanged);
            // 
            // m_groupBoxLocalReflection
            // 
            this.m_groupBoxLocalReflection.Controls.Add(this.m_checkBoxLocalReflectionIsEnabled);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_numericUpDownLocalReflectionZThickness);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_labelLocalReflectionIsEnabled);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_numericUpDownLocalReflectionStride);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_labelLocalReflectionStrideZCutoff);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_numericLocalReflectionMaxSteps);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_labelLocalReflectionMaxDistance);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_numericUpDownLocalReflectionMaxDistance);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_labelLocalReflectionMaxSteps);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_numericUpDownLocalReflectionStrideZCutoff);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_labelLocalReflectionStride);
            this.m_groupBoxLocalReflection.Controls.Add(this.m_labelLocalReflectionZThickness);
            this.m_groupBoxLocalReflection.Location = new System.Drawing.Point(3, 427);
            this.m_groupBoxLocalReflection.Name = "m_groupBoxLocalReflection";
            this.m_groupBoxLocalReflection.Size = new System.Drawing.Size(271, 184);
            this.m_groupBoxLocalReflection.TabIndex = 1;
            this.m_groupBoxLocalReflection.TabStop = false;
            this.m_groupBoxLocalReflection.Text = "Local Reflction";
            // 
            // m_groupBoxCubeMapReflection
            // 
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_buttonCubeMapRefresh);
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_numericCubeMapMaxQuantity);
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_labelCubeMapMaxQuantity);
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_checkBoxCubeMapSuspendUpdating);
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_labelCubeMapSuspendUpdating);
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_numericUpDownCubeMapResolution);
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_labelCubeMapResolution);
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_checkBoxCubeMapReflectionIsenabled);
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_labelCubeMapReflectionIsEnabled);
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_numericUpDownCubeMapReflectionMinRefl);
            this.m_groupBoxCubeMapReflection.Controls.Add(this.m_labelCubeMapReflectionMiinRefl);
            this.m_groupBoxCubeMapReflection.Location = new System.Drawing.Point(3, 269);
            this.m_groupBoxCubeMapReflection.Name = "m_groupBoxCubeMapReflection";
            this.m_groupBoxCubeMapReflection.Size = new System.Drawing.Size(271, 152);
            this.m_groupBoxCubeMapReflection.TabIndex = 2;
            this.m_groupBoxCubeMapReflection.TabStop = false;
            this.m_groupBoxCubeMapReflection.Text = "CubeMap Reflection";
            // 
            // m_buttonCubeMapRefresh
            // 
            this.m_buttonCubeMapRefresh.Location = new System.Drawing.Point(178, 44);
            this.m_buttonCubeMapRefresh.Name = "m_buttonCubeMapRefresh";
            this.m_buttonCubeMapRefresh.Size = new System.Drawing.Size(75, 20);
            this.m_buttonCubeMapRefresh.TabIndex = 14;
            this.m_buttonCubeMapRefresh.Text = "Refresh";
            this.m_buttonCubeMapRefresh.UseVisualStyleBackColor = true;
            this.m_buttonCubeMapRefresh.Click += new System.EventHandler(this.OnCubeMapRefershButtonClick);
            // 
            // m_numericCubeMapMaxQuantity
            // 
            this.m_numericCubeMapMaxQuantity.Location = new System.Drawing.Point(143, 99);
            this.m_numericCubeMapMaxQuantity.Name = "m_numericCubeMapMaxQuantity";
            this.m_numericCubeMapMaxQuantity.Size = new System.Drawing.Size(110, 20);
            this.m_numericCubeMapMaxQuantity.TabIndex = 13;
            this.m_numericCubeMapMaxQuantity.ValueChanged += new System.EventHandler(this.OnMaxQuantitiyValueChanged);
            // 
            // m_labelCubeMapMaxQuantity
            // 
            this.m_labelCubeMapMaxQuantity.AutoSize = true;
            this.m_labelCubeMapMaxQuantity.Location = new System.Drawing.Point(62, 101);
            this.m_labelCubeMapMaxQuantity.Name = "m_labelCubeMapMaxQuantity";
            this.m_labelCubeMapMaxQuantity.Size = new System.Drawing.Size(70, 13);
            this.m_labelCubeMapMaxQuantity.TabIndex = 12;
            this.m_labelCubeMapMaxQuantity.Text = "Max quantity:";
            // 
            // m_checkBoxCubeMapSuspendUpdating
            // 
            this.m_checkBoxCubeMapSuspendUpdating.AutoSize = true;
            this.m_checkBoxCubeMapSuspendUpdating.Location = new System.Drawing.Point(143, 47);
            this.m_checkBoxCubeMapSuspendUpdating.Name = "m_checkBoxCubeMapSuspendUpdating";
            this.m_checkBoxCubeMapSuspendUpdating.Size = new System.Drawing.Size(15, 14);
            this.m_checkBoxCubeMapSuspendUpdating.TabIndex = 11;
            this.m_checkBoxCubeMapSuspendUpdating.UseVisualStyleBackColor = true;
            this.m_checkBoxCubeMapSuspendUpdating.CheckedChanged += new System.EventHandler(this.OnSuspendCheckChanged);
            // 
            // m_labelCubeMapSuspendUpdating
            // 
            this.m_labelCubeMapSuspendUpdating.AutoSize = true;
            this.m_labelCubeMapSuspendUpdating.Location = new System.Drawing.Point(34, 46);
            this.m_labelCubeMapSuspendUpdating.Name = "m_labelCubeMapSuspendUpdating";
            this.m_labelCubeMapSuspendUpdating.Size = new System.Drawing.Size(98, 13);
            this.m_labelCubeMapSuspendUpdating.TabIndex = 10;
            this.m_labelCubeMapSuspendUpdating.Text = "Suspend Updating:";
            // 
            // m_numericUpDownCubeMapResolution
            // 
            this.m_numericUpDownCubeMapResolution.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownCubeMapResolution.Location = new System.Drawing.Point(143, 73);
            this.m_numericUpDownCubeMapResolution.Name = "m_numericUpDownCubeMapResolution";
            this.m_numericUpDownCubeMapResolution.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownCubeMapResolution.TabIndex = 9;
            // 
            // m_labelCubeMapResolution
            // 
            this.m_labelCubeMapResolution.AutoSize = true;
            this.m_labelCubeMapResolution.Location = new System.Drawing.Point(72, 75);
            this.m_labelCubeMapResolution.Name = "m_labelCubeMapResolution";
            this.m_labelCubeMapResolution.Size = new System.Drawing.Size(60, 13);
            this.m_labelCubeMapResolution.TabIndex = 8;
            this.m_labelCubeMapResolution.Text = "Resolution:";
            // 
            // m_checkBoxCubeMapReflectionIsenabled
            // 
            this.m_checkBoxCubeMapReflectionIsenabled.AutoSize = true;
            this.m_checkBoxCubeMapReflectionIsenabled.Checked = true;
            this.m_checkBoxCubeMapReflectionIsenabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxCubeMapReflectionIsenabled.Location = new System.Drawing.Point(143, 21);
            this.m_checkBoxCubeMapReflectionIsenabled.Name = "m_checkBoxCubeMapReflectionIsenabled";
            this.m_checkBoxCubeMapReflectionIsenabled.Size = new System.Drawing.Size(15, 14);
            this.m_checkBoxCubeMapReflectionIsenabled.TabIndex = 7;
            this.m_checkBoxCubeMapReflectionIsenabled.UseVisualStyleBackColor = true;
            this.m_checkBoxCubeMapReflectionIsenabled.CheckedChanged += new System.EventHandler(this.OnGlossyReflectionEnabledCheckChanged);
            // 
            // m_labelCubeMapReflectionIsEnabled
            // 
            this.m_labelCubeMapReflectionIsEnabled.AutoSize = true;
            this.m_labelCubeMapReflectionIsEnabled.Location = new System.Drawing.Point(72, 20);
            this.m_labelCubeMapReflectionIsEnabled.Name = "m_labelCubeMapReflectionIsEnabled";
            this.m_labelCubeMapReflectionIsEnabled.Size = new System.Drawing.Size(60, 13);
            this.m_labelCubeMapReflectionIsEnabled.TabIndex = 5;
            this.m_labelCubeMapReflectionIsEnabled.Text = "Is Enabled:";
            // 
            // m_numericUpDownCubeMapReflectionMinRefl
            // 
            this.m_numericUpDownCubeMapReflectionMinRefl.DecimalPlaces = 2;
            this.m_numericUpDownCubeMapReflectionMinRefl.Location = new System.Drawing.Point(143, 125);
            this.m_numericUpDownCubeMapReflectionMinRefl.Name = "m_numericUpDownCubeMapReflectionMinRefl";
            this.m_numericUpDownCubeMapReflectionMinRefl.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownCubeMapReflectionMinRefl.TabIndex = 2;
            this.m_numericUpDownCubeMapReflectionMinRefl.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.m_numericUpDownCubeMapReflectionMinRefl.ValueChanged += new System.EventHandler(this.OnCubeMapReflectionMinReflValueChanged);
            // 
            // m_labelCubeMapReflectionMiinRefl
            // 
            this.m_labelCubeMapReflectionMiinRefl.AutoSize = true;
            this.m_labelCubeMapReflectionMiinRefl.Location = new System.Drawing.Point(54, 127);
            this.m_labelCubeMapReflectionMiinRefl.Name = "m_labelCubeMapReflectionMiinRefl";
            this.m_labelCubeMapReflectionMiinRefl.Size = new System.Drawing.Size(78, 13);
            this.m_labelCubeMapReflectionMiinRefl.TabIndex = 1;
            this.m_labelCubeMapReflectionMiinRefl.Text = "Min Reflection:";
            // 
            // m_numericUpDownEnvironmentInReflectionHighlightMutliplier
            // 
            this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier.Location = new System.Drawing.Point(143, 17);
            this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier.Name = "m_numericUpDownEnvironmentInReflectionHighlightMutliplier";
            this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier.TabIndex = 16;
            this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier.ValueChanged += new System.EventHandler(this.OnEnvironmentInReflectionHighlightMutliplierValueChanged);
            // 
            // m_labelEnvironmentInReflectionHighlightMutliplier
            // 
            this.m_labelEnvironmentInReflectionHighlightMutliplier.AutoSize = true;
            this.m_labelEnvironmentInReflectionHighlightMutliplier.Location = new System.Drawing.Point(19, 19);
            this.m_labelEnvironmentInReflectionHighlightMutliplier.Name = "m_labelEnvironmentInReflectionHighlightMutliplier";
            this.m_labelEnvironmentInReflectionHighlightMutliplier.Size = new System.Drawing.Size(113, 13);
            this.m_labelEnvironmentInReflectionHighlightMutliplier.TabIndex = 15;
            this.m_labelEnvironmentInReflectionHighlightMutliplier.Text = "Environment Highlight:";
            // 
            // m_groupBoxGlossyReflection
            // 
            this.m_groupBoxGlossyReflection.AutoSize = true;
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_labelSATLuminanceCutOff);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_comboBoxBlurType);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_numericSATLuminanceCutOff);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_numericUpDownGlossyReflectionMaxCoc);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_labelGlossyReflectionMaxCoc);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_numericUpDownGlossyReflectionDofMaxDistance);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_labelGlossyReflectionDofMaxDistance);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_numericUpDownGlossyReflectionDofDistanceCurve);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_labelGlossyReflectionDofDistanceCurve);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_numericUpDownGlossyReflectionRoughnessCurve);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_labelBlurType);
            this.m_groupBoxGlossyReflection.Controls.Add(this.m_labelGlossyReflectionRoughnessCurve);
            this.m_groupBoxGlossyReflection.Location = new System.Drawing.Point(3, 617);
            this.m_groupBoxGlossyReflection.Name = "m_groupBoxGlossyReflection";
            this.m_groupBoxGlossyReflection.Size = new System.Drawing.Size(271, 200);
            this.m_groupBoxGlossyReflection.TabIndex = 3;
            this.m_groupBoxGlossyReflection.TabStop = false;
            this.m_groupBoxGlossyReflection.Text = "Matte";
            // 
            // m_labelSATLuminanceCutOff
            // 
            this.m_labelSATLuminanceCutOff.AutoSize = true;
            this.m_labelSATLuminanceCutOff.Location = new System.Drawing.Point(13, 163);
            this.m_labelSATLuminanceCutOff.Name = "m_labelSATLuminanceCutOff";
            this.m_labelSATLuminanceCutOff.Size = new System.Drawing.Size(119, 13);
            this.m_labelSATLuminanceCutOff.TabIndex = 9;
            this.m_labelSATLuminanceCutOff.Text = "SAT Luminance CutOff:";
            // 
            // m_comboBoxBlurType
            // 
            this.m_comboBoxBlurType.FormattingEnabled = true;
            this.m_comboBoxBlurType.Items.AddRange(new object[] {
            "Simple",
            "SAT Box LQ",
            "SAT Box MQ",
            "SAT Box HQ",
            "Bokeh"});
            this.m_comboBoxBlurType.Location = new System.Drawing.Point(143, 19);
            this.m_comboBoxBlurType.Name = "m_comboBoxBlurType";
            this.m_comboBoxBlurType.Size = new System.Drawing.Size(110, 21);
            this.m_comboBoxBlurType.TabIndex = 8;
            this.m_comboBoxBlurType.SelectedIndexChanged += new System.EventHandler(this.OnBlurTypeChanged);
            // 
            // m_numericSATLuminanceCutOff
            // 
            this.m_numericSATLuminanceCutOff.DecimalPlaces = 3;
            this.m_numericSATLuminanceCutOff.Location = new System.Drawing.Point(143, 161);
            this.m_numericSATLuminanceCutOff.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericSATLuminanceCutOff.Name = "m_numericSATLuminanceCutOff";
            this.m_numericSATLuminanceCutOff.Size = new System.Drawing.Size(110, 20);
            this.m_numericSATLuminanceCutOff.TabIndex = 2;
            this.m_numericSATLuminanceCutOff.ValueChanged += new System.EventHandler(this.OnSATLuminanceCutOffValueChanged);
            // 
            // m_numericUpDownGlossyReflectionMaxCoc
            // 
            this.m_numericUpDownGlossyReflectionMaxCoc.DecimalPlaces = 3;
            this.m_numericUpDownGlossyReflectionMaxCoc.Location = new System.Drawing.Point(143, 133);
            this.m_numericUpDownGlossyReflectionMaxCoc.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericUpDownGlossyReflectionMaxCoc.Name = "m_numericUpDownGlossyReflectionMaxCoc";
            this.m_numericUpDownGlossyReflectionMaxCoc.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownGlossyReflectionMaxCoc.TabIndex = 2;
            this.m_numericUpDownGlossyReflectionMaxCoc.ValueChanged += new System.EventHandler(this.OnGlossyReflectionMaxCocValueChanged);
            // 
            // m_labelGlossyReflectionMaxCoc
            // 
            this.m_labelGlossyReflectionMaxCoc.AutoSize = true;
            this.m_labelGlossyReflectionMaxCoc.Location = new System.Drawing.Point(79, 137);
            this.m_labelGlossyReflectionMaxCoc.Name = "m_labelReflectionGlossMaxCoc";
            this.m_labelGlossyReflectionMaxCoc.Size = new System.Drawing.Size(53, 13);
            this.m_labelGlossyReflectionMaxCoc.TabIndex = 1;
            this.m_labelGlossyReflectionMaxCoc.Text = "Max CoC:";
            // 
            // m_numericUpDownGlossyReflectionDofMaxDistance
            // 
            this.m_numericUpDownGlossyReflectionDofMaxDistance.DecimalPlaces = 3;
            this.m_numericUpDownGlossyReflectionDofMaxDistance.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericUpDownGlossyReflectionDofMaxDistance.Location = new System.Drawing.Point(143, 105);
            this.m_numericUpDownGlossyReflectionDofMaxDistance.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericUpDownGlossyReflectionDofMaxDistance.Name = "m_numericUpDownGlossyReflectionDofMaxDistance";
            this.m_numericUpDownGlossyReflectionDofMaxDistance.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownGlossyReflectionDofMaxDistance.TabIndex = 2;
            this.m_numericUpDownGlossyReflectionDofMaxDistance.ValueChanged += new System.EventHandler(this.OGlossyReflectionDofMaxDistanceValueChanged);
            // 
            // m_labelGlossyReflectionDofMaxDistance
            // 
            this.m_labelGlossyReflectionDofMaxDistance.AutoSize = true;
            this.m_labelGlossyReflectionDofMaxDistance.Location = new System.Drawing.Point(32, 109);
            this.m_labelGlossyReflectionDofMaxDistance.Name = "m_labelGlossyReflectionDofMaxDistance";
            this.m_labelGlossyReflectionDofMaxDistance.Size = new System.Drawing.Size(100, 13);
            this.m_labelGlossyReflectionDofMaxDistance.TabIndex = 1;
            this.m_labelGlossyReflectionDofMaxDistance.Text = "DOF Max Distance:";
            // 
            // m_numericUpDownGlossyReflectionDofDistanceCurve
            // 
            this.m_numericUpDownGlossyReflectionDofDistanceCurve.DecimalPlaces = 7;
            this.m_numericUpDownGlossyReflectionDofDistanceCurve.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownGlossyReflectionDofDistanceCurve.Location = new System.Drawing.Point(143, 77);
            this.m_numericUpDownGlossyReflectionDofDistanceCurve.Name = "m_numericUpDownGlossyReflectionDofCurve";
            this.m_numericUpDownGlossyReflectionDofDistanceCurve.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownGlossyReflectionDofDistanceCurve.TabIndex = 2;
            this.m_numericUpDownGlossyReflectionDofDistanceCurve.ValueChanged += new System.EventHandler(this.OnGlossyReflectionDofDistanceCurveValueChanged);
            // 
            // m_labelGlossyReflectionDofDistanceCurve
            // 
            this.m_labelGlossyReflectionDofDistanceCurve.AutoSize = true;
            this.m_labelGlossyReflectionDofDistanceCurve.Location = new System.Drawing.Point(69, 79);
            this.m_labelGlossyReflectionDofDistanceCurve.Name = "m_labelGlossyReflectionDofDistanceCurve";
            this.m_labelGlossyReflectionDofDistanceCurve.Size = new System.Drawing.Size(63, 13);
            this.m_labelGlossyReflectionDofDistanceCurve.TabIndex = 1;
            this.m_labelGlossyReflectionDofDistanceCurve.Text = "DOF Curve:";
            // 
            // m_numericUpDownGlossyReflectionRoughnessCurve
            // 
            this.m_numericUpDownGlossyReflectionRoughnessCurve.DecimalPlaces = 7;
            this.m_numericUpDownGlossyReflectionRoughnessCurve.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericUpDownGlossyReflectionRoughnessCurve.Location = new System.Drawing.Point(143, 49);
            this.m_numericUpDownGlossyReflectionRoughnessCurve.Name = "m_numericUpDownGlossyReflectionRoughnessCurve";
            this.m_numericUpDownGlossyReflectionRoughnessCurve.Size = new System.Drawing.Size(110, 20);
            this.m_numericUpDownGlossyReflectionRoughnessCurve.TabIndex = 2;
            this.m_numericUpDownGlossyReflectionRoughnessCurve.ValueChanged += new System.EventHandler(this.OnGlossyReflectionRoughnessCurveValueChanged);
            // 
            // m_labelBlurType
            // 
            this.m_labelBlurType.AutoSize = true;
            this.m_labelBlurType.Location = new System.Drawing.Point(98, 24);
            this.m_labelBlurType.Name = "m_labelBlurType";
            this.m_labelBlurType.Size = new System.Drawing.Size(34, 13);
            this.m_labelBlurType.TabIndex = 1;
            this.m_labelBlurType.Text = "Type:";
            // 
            // m_labelGlossyReflectionRoughnessCurve
            // 
            this.m_labelGlossyReflectionRoughnessCurve.AutoSize = true;
            this.m_labelGlossyReflectionRoughnessCurve.Location = new System.Drawing.Point(37, 51);
            this.m_labelGlossyReflectionRoughnessCurve.Name = "m_labelGlossyReflectionRoughnessCurve";
            this.m_labelGlossyReflectionRoughnessCurve.Size = new System.Drawing.Size(95, 13);
            this.m_labelGlossyReflectionRoughnessCurve.TabIndex = 1;
            this.m_labelGlossyReflectionRoughnessCurve.Text = "Roughness Curve:";
            // 
            // m_groupBoxCommon
            // 
            this.m_groupBoxCommon.Controls.Add(this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier);
            this.m_groupBoxCommon.Controls.Add(this.m_labelEnvironmentInReflectionHighlightMutliplier);
            this.m_groupBoxCommon.Location = new System.Drawing.Point(3, 8);
            this.m_groupBoxCommon.Name = "m_groupBoxCommon";
            this.m_groupBoxCommon.Size = new System.Drawing.Size(268, 46);
            this.m_groupBoxCommon.TabIndex = 3;
            this.m_groupBoxCommon.TabStop = false;
            this.m_groupBoxCommon.Text = "Common";
            // 
            // ReflectionSettingsControl
            // 
            this.Controls.Add(this.m_groupBoxCommon);
            this.Controls.Add(this.m_groupBoxGlossyReflection);
            this.Controls.Add(this.m_groupBoxCubeMapReflection);
            this.Controls.Add(this.m_groupBoxLocalReflection);
            this.Controls.Add(this.m_groupBoxPlanarReflection);
            this.Name = "ReflectionSettingsControl";
            this.Size = new System.Drawing.Size(277, 839);
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLocalReflectionZThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLocalReflectionStride)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericLocalReflectionMaxSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLocalReflectionMaxDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownLocalReflectionStrideZCutoff)).EndInit();
            this.m_groupBoxPlanarReflection.ResumeLayout(false);
            this.m_groupBoxPlanarReflection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownNormalDeviation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPlanarReflectionMinExtent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPlanarReflectionL2MinGloss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPlanarReflectionL2MinRefl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPlanarReflectionL1MinGloss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPlanarReflectionL1MinRefl)).EndInit();
            this.m_groupBoxLocalReflection.ResumeLayout(false);
            this.m_groupBoxLocalReflection.PerformLayout();
            this.m_groupBoxCubeMapReflection.ResumeLayout(false);
            this.m_groupBoxCubeMapReflection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericCubeMapMaxQuantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownCubeMapResolution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownCubeMapReflectionMinRefl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownEnvironmentInReflectionHighlightMutliplier)).EndInit();
            this.m_groupBoxGlossyReflection.ResumeLayout(false);
            this.m_groupBoxGlossyReflection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericSATLuminanceCutOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownGlossyReflectionMaxCoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownGlossyReflectionDofMaxDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownGlossyReflectionDofDistanceCurve)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownGlossyReflectionRoughnessCurve)).EndInit();
            this.m_groupBoxCommon.ResumeLayout(false);
            this.m_groupBoxCommon.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
