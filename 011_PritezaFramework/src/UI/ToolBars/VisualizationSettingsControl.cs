/*
 * Implements a popup for visualization settings: brightness (exposure correction), a master
 * visual-effects switch, reflection, shadows with a density slider, and global illumination with
 * an intensity slider. A VisualizationSettingsPresenter built around this view pushes state in
 * through the Update* methods. User edits flow back through the event handlers, which write the
 * value to Get.Document and submit it to the presenter. Slider handlers do nothing while the
 * presenter reports event handling as suspended. Icons come lazily from the skin manager and are
 * rebuilt on each skin theme change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Framework.Settings;
using Priteza.Framework.Skin.Controls;

namespace Priteza.Framework.UI.ToolBars {

    /// <summary>
    /// This control is used as a visualisation settings popup.
    /// </summary>
    public class VisualizationSettingsControl : UserControl, IVisualizationSettingsView {

        private const int MinExposureCorrection = 1;

        /// <summary>
        /// True until the first OnLoad has run the presenter's Init, then false so later loads skip
        /// initialization.
        /// </summary>
        private bool _initialized = true;
        private readonly VisualizationSettingsPresenter _presenter;
        /// <summary>
        /// Last slider values seen; the value-changed handlers compare against these so an
        /// unchanged value is not written or submitted again.
        /// </summary>
        private int _shadowsDensity;
        /// <summary>
        /// Read-only here: while true, the shadow and GI ValueChanged handlers ignore every change.
        /// </summary>
        private bool _doNotUpdateSliders;
        private int _giIntensity;
        private int _exposureCorrection;

        /// <summary>
        /// Each icon is fetched from the skin manager only on first access to Value, which happens
        /// in InitView.
        /// </summary>
        private Lazy<Icon> _reflectionEffectIcon = new Lazy<Icon>(() => Get.SkinManager.GetIconById("Main\\reflection.ico", 32));
        private Lazy<Icon> _shadowsEffectIcon = new Lazy<Icon>(() => Get.SkinManager.GetIconById("Main\\renderShadow.ico", 32));
        private Lazy<Icon> _giEffectIcon = new Lazy<Icon>(() => Get.SkinManager.GetIconById("Main\\GlobalIllumination.ico", 24));
        private Lazy<Icon> _settingsIcon = new Lazy<Icon>(() => Get.SkinManager.GetIconById("Main\\settings_s24.ico", 24));

        /// <summary>
        /// The presenter is built after InitializeComponent because it is handed this view and may
        /// reach its controls.
        /// </summary>
        public VisualizationSettingsControl() {
            InitializeComponent();
            Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
            _presenter = new VisualizationSettingsPresenter(this);
        }

        protected override void OnLoad(EventArgs e) {
            if (_initialized) {
                _presenter.Init();

                _initialized = false;
                // The settings button shows only when preferences are allowed for this
                // environment, and the product check below can hide it again.
                m_buttonSettings.Visible = CustomerEnvironmentHelper.ShowPreferences();

                if (ProductVersionInfo.IsLorleRelProduct()) {
                    m_buttonSettings.Visible = false;
                }
            }
            base.OnLoad(e);
        }

        void OnSkinThemeChanged(object sender, EventArgs e) {
            UpdateResourcesCollection();
        }

        /// <summary>
        /// Replacing the Lazy instances drops icons already loaded, so the following InitView
        /// fetches them again for the new theme.
        /// </summary>
        private void UpdateResourcesCollection() {
            _reflectionEffectIcon = new Lazy<Icon>(() => Get.SkinManager.GetIconById("Main\\reflection.ico", 32));
            _shadowsEffectIcon = new Lazy<Icon>(() => Get.SkinManager.GetIconById("Main\\renderShadow.ico", 32));
            _giEffectIcon = new Lazy<Icon>(() => Get.SkinManager.GetIconById("Main\\GlobalIllumination.ico", 24));
            _settingsIcon = new Lazy<Icon>(() => Get.SkinManager.GetIconById("Main\\settings_s24.ico", 24));

            InitView();
        }

        #region IVisualizatioSettingsView Members

        /// <summary>
        /// Can run more than once, on setup and on every theme change, so everything in it must
        /// tolerate repetition.
        /// </summary>
        public void InitView() {
            m_pictureBoxReflection.Image = _reflectionEffectIcon.Value.ToBitmap();
            m_pictureBoxShadows.Image = _shadowsEffectIcon.Value.ToBitmap();
            m_pictureBoxGI.Image = _giEffectIcon.Value.ToBitmap();
            m_buttonSettings.Icon = _settingsIcon.Value;

            // The sliders and picture boxes take the group box background so they blend with it
            // under the current skin.
            var color = m_groupBoxVisualEffects.BackColor;
            m_trackBarShadowsDensity.BackColor = color;
            m_trackBarGIIntensity.BackColor = color;
            m_trackBarExposureCorrection.BackColor = color;

            m_pictureBoxShadows.BackColor = color;
            m_pictureBoxReflection.BackColor = color;
            m_pictureBoxGI.BackColor = color;

            // Detaching before attaching keeps exactly one wheel handler per slider however often
            // InitView runs; otherwise each theme change would add another and multiply the wheel
            // step.
            m_trackBarShadowsDensity.MouseWheel -= TrackBarShadowDensity_MouseWheel;
            m_trackBarGIIntensity.MouseWheel -= TrackBarGIIntensity_MouseWheel;
            m_trackBarExposureCorrection.MouseWheel -= TrackBarExposureCorrection_MouseWheel;
            m_trackBarShadowsDensity.MouseWheel += TrackBarShadowDensity_MouseWheel;
            m_trackBarGIIntensity.MouseWheel += TrackBarGIIntensity_MouseWheel;
            m_trackBarExposureCorrection.MouseWheel += TrackBarExposureCorrection_MouseWheel;
        }

        public bool IsVisible() {
            return Visible;
        }

        public void Show(Point locationOnScreen) {
            // The popup is hosted in the active form's owner if there is one, else in the active
            // form; with no active form it stays hidden.
            var activeForm = Form.ActiveForm;
            Parent = (activeForm?.Owner ?? activeForm);

            if (Parent == null) {
                return;
            }

            Visible = true;

            _presenter.UpdateAll();
            // The given screen point becomes the popup's bottom-right corner: for (1000, 800) and
            // a 254 x 310 control, the top-left is (746, 490) on screen, then converted to the
            // parent's client coordinates.
            Location = Parent.PointToClient(new Point(locationOnScreen.X - Width, locationOnScreen.Y - Height));
            m_buttonSettings.Visible = CustomerEnvironmentHelper.ShowPreferences() && !ProductVersionInfo.IsLorleRelProduct();
            BringToFront();
            Show();
        }

        public void HideSettingsButton() {
            m_buttonSettings.Visible = false;
        }

        public void UpdateAll() {
            _presenter.UpdateAll();
        }

        public void UpdateShadowsView(bool shadowsEnabled, bool isViewEnabled, int shadowDensityPercentage) {
            m_panelShadows.Enabled = isViewEnabled;
            m_checkBoxShadows.Checked = shadowsEnabled;

            UpdateShadowsTrackBarCaretPosition(shadowDensityPercentage);
            UpdateShadowsDesityPercentageLabel(shadowDensityPercentage);
        }

        public void UpdateGIView(bool isGIEnabled, bool isGIAvailable, int giIntensityPercentage) {
            m_checkBoxGI.Checked = isGIEnabled;
            m_panelGI.Enabled = isGIAvailable;

            UpdateGITrackBarCaretPosition(giIntensityPercentage);
            UpdateGIIntensityPercentageLabel(giIntensityPercentage);
        }

        public void UpdateCommonView(bool areVisualEffectsEnabled, bool isReflectionEnabled) {
            m_checkBoxVisualEffects.Checked = areVisualEffectsEnabled;
            m_checkBoxReflection.Checked = isReflectionEnabled;
        }

        public void UpdateExposureCorrection(float value) {
            // Maps a centred correction onto the 0-based slider: with Maximum 16 and Minimum 0 the
            // offset is 16 / 2 = 8 (integer division), so -2.5 gives (int)5.5 = 5. A result
            // outside the slider range makes the TrackBar throw ArgumentOutOfRangeException.
            var result = (int)(value + (m_trackBarExposureCorrection.Maximum - m_trackBarExposureCorrection.Minimum) / 2);
            m_trackBarExposureCorrection.Value = result;
            _exposureCorrection = result;
            
            //bright control is not available if static rendering is selected.
            if (Get.PritezaSettings.CurrentUserSettings.RenderingMode == 0) {
                // The brightness trackbar is disabled in static rendering mode, and enabled again
                // in any other mode.
                m_trackBarExposureCorrection.Enabled = false;
            }
            else {
                m_trackBarExposureCorrection.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Writes the slider first and caches afterwards, so the cache holds the new value once the
        /// call returns.
        /// </summary>
        private void UpdateShadowsTrackBarCaretPosition(int percentage) {
            m_trackBarShadowsDensity.Value = percentage;
            _shadowsDensity = percentage;
        }

        private void UpdateGITrackBarCaretPosition(int percentage) {
            m_trackBarGIIntensity.Value = percentage;
            _giIntensity = percentage;
        }

        private void UpdateGIIntensityPercentageLabel(int percentage) {
            m_labelGIIntensityPercentage.Text = string.Format("{0}%", percentage);
        }

        private void UpdateShadowsDesityPercentageLabel(int percentage) {
            m_labelShadowDensityPercentage.Text = string.Format("{0}%", percentage);
        }

        /// <summary>
        /// No suspension check here, so any change of Checked, whether from the user or from
        /// UpdateCommonView, is submitted straight to the presenter.
        /// </summary>
        void checkBoxVisualEffects_CheckedChanged(object sender, EventArgs e) {
            _presenter.SubmitVisualEffectsEnabled(m_checkBoxVisualEffects.Checked);
        }

        void checkBoxReflection_CheckedChanged(object sender, EventArgs e) {
            _presenter.SubmitReflectionEnabled(m_checkBoxReflection.Checked);
        }

        void checkBoxShadows_CheckedChanged(object sender, EventArgs e) {
            _presenter.SubmitShadowsEnabled(m_checkBoxShadows.Checked);
        }

        private void checkBoxGI_CheckedChanged(object sender, EventArgs e) {
            _presenter.SubmitGIenabled(m_checkBoxGI.Checked);
        }

        /// <summary>
        /// Runs for both user drags and programmatic Value changes; the suspension flag and the
        /// cached-value check are what keep presenter updates from echoing back.
        /// </summary>
        void trackBarShadowsDensity_ValueChanged(object sender, EventArgs extendedMouseEventArgs) {
            if (_presenter.IsEventsHandlingSuspended) {
                return;
            }

            //There is an issue with MouseWheel event occuring after ValueChanged.
            if (_doNotUpdateSliders || m_trackBarShadowsDensity.Value == _shadowsDensity) {
                return;
            }

            _shadowsDensity = m_trackBarShadowsDensity.Value;
            var density = m_trackBarShadowsDensity.Value;

            // The document stores density as a fraction (45 becomes 0.45), while the presenter
            // receives the whole percentage 45.
            Get.Document.ShadowDensity = (density / 100d);
            _presenter.SubmitShadowDensityValue(density);
            UpdateShadowsDesityPercentageLabel(density);
        }

        /// <summary>
        /// Moves one step per wheel event whatever the Delta size, clamped to the slider range.
        /// </summary>
        void TrackBarShadowDensity_MouseWheel(object sender, MouseEventArgs e) {
            if (_presenter.IsEventsHandlingSuspended) {
                return;
            }

            var newValue = m_trackBarShadowsDensity.Value;

            if (e.Delta > 0) {
                newValue++;
            }
            else {
                newValue--;
            }

            if (newValue > m_trackBarShadowsDensity.Maximum) {
                newValue = m_trackBarShadowsDensity.Maximum;
            }

            if (newValue < m_trackBarShadowsDensity.Minimum) {
                newValue = m_trackBarShadowsDensity.Minimum;
            }

            // Setting Value raises ValueChanged, which performs the actual submit.
            m_trackBarShadowsDensity.Value = newValue;
            ((HandledMouseEventArgs)e).Handled = true;
        }

        void trackBarGIIntensity_ValueChanged(object sender, EventArgs e) {
            if (_presenter.IsEventsHandlingSuspended) {
                return;
            }

            //There is an issue with MouseWheel event occuring after ValueChanged.
            if (_doNotUpdateSliders || m_trackBarGIIntensity.Value == _giIntensity) {
                return;
            }

            _giIntensity = m_trackBarGIIntensity.Value;
            // Unlike shadows, the presenter gets the fraction here too: 20 becomes 0.2 for both
            // the document and the presenter.
            var intensity = m_trackBarGIIntensity.Value / 100d;

            Get.Document.GlobalIllumination = intensity;
            _presenter.SubmitGIIntensityValue(intensity);
            UpdateGIIntensityPercentageLabel(m_trackBarGIIntensity.Value);
        }

        /// <summary>
        /// Same one-step, clamped wheel handling as for shadows.
        /// </summary>
        void TrackBarGIIntensity_MouseWheel(object sender, MouseEventArgs e) {
            var newValue = m_trackBarGIIntensity.Value;

            if (e.Delta > 0) {
                newValue++;
            }
            else {
                newValue--;
            }

            if (newValue > m_trackBarGIIntensity.Maximum) {
                newValue = m_trackBarGIIntensity.Maximum;
            }

            if (newValue < m_trackBarGIIntensity.Minimum) {
                newValue = m_trackBarGIIntensity.Minimum;
            }

            m_trackBarGIIntensity.Value = newValue;
            ((HandledMouseEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Has no cached-value comparison, so every change that is not suspended is submitted.
        /// </summary>
        private void m_trackBarExposureCorrection_ValueChanged(object sender, EventArgs e) {
            if (_presenter.IsEventsHandlingSuspended) {
                return;
            }

            _exposureCorrection = m_trackBarExposureCorrection.Value;

            // Inverse of the mapping in UpdateExposureCorrection: slider value 11 with range 0 to
            // 16 gives 11 - 8 = 3, and 5 gives -3.
            var centeredCorrectionValue = m_trackBarExposureCorrection.Value - (m_trackBarExposureCorrection.Maximum - m_trackBarExposureCorrection.Minimum) / 2;

            Get.Document.ExposureCorrection = centeredCorrectionValue;
            _presenter.SubmitExposureCorrectionValue(centeredCorrectionValue);
        }

        void TrackBarExposureCorrection_MouseWheel(object sender, MouseEventArgs e) {
            var newValue = m_trackBarExposureCorrection.Value;

            if (e.Delta > 0) {
                newValue++;
            }
            else {
                newValue--;
            }

            if (newValue > m_trackBarExposureCorrection.Maximum) {
                newValue = m_trackBarExposureCorrection.Maximum;
            }

            if (newValue < m_trackBarExposureCorrection.Minimum) {
                newValue = m_trackBarExposureCorrection.Minimum;
            }

            m_trackBarExposureCorrection.Value = newValue;
            ((HandledMouseEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Hands the preferences request, with argument 6, to the operation manager by its
        /// operation signature string.
        /// </summary>
        private void buttonSettings_Click(object sender, EventArgs e) {
            Get.OperationManager.Execute("void MiroTo::ShowSystemPreferences(int)", 6);
        }

        /// <summary>
        /// Disposes the container that InitializeComponent created for components.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the brightness group sits at the top and the effects group below it,
        /// with the shadow and GI rows in their own panels so each can be disabled as a unit.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            m_groupBoxExposureCorrection = new SeparatedGroupBox(components);
            m_labelBrighter = new Label();
            m_labelDarker = new Label();
            m_labelBrightness = new Label();
            m_trackBarExposureCorrection = new CustomTrackBar();
            m_groupBoxVisualEffects = new SeparatedGroupBox(components);
            m_buttonSettings = new AdvancedButton();
            m_panelGI = new Panel();
            m_pictureBoxGI = new PictureBox();
            m_checkBoxGI = new AdvancedCheckBox();
            m_labelGIIntensityPercentage = new Label();
            m_labelGI = new Label();
            m_trackBarGIIntensity = new CustomTrackBar();
            m_panelShadows = new Panel();
            m_trackBarShadowsDensity = new CustomTrackBar();
            m_checkBoxShadows = new AdvancedCheckBox();
            m_labelShadowDensityPercentage = new Label();
            m_pictureBoxShadows = new PictureBox();
            m_labelShadows = new Label();
            m_labelVisualEffects = new Label();
            m_checkBoxVisualEffects = new AdvancedCheckBox();
            m_checkBoxReflection = new AdvancedCheckBox();
            m_pictureBoxReflection = new PictureBox();
            m_labelReflection = new Label();
            m_groupBoxExposureCorrection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_trackBarExposureCorrection).BeginInit();
            m_groupBoxVisualEffects.SuspendLayout();
            m_panelGI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxGI).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_trackBarGIIntensity).BeginInit();
            m_panelShadows.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_trackBarShadowsDensity).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxShadows).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxReflection).BeginInit();
            SuspendLayout();
            // 
            // m_groupBoxExposureCorrection
            // 
            m_groupBoxExposureCorrection.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_groupBoxExposureCorrection.BoldHeader = true;
            m_groupBoxExposureCorrection.BottomBorderImage = null;
            m_groupBoxExposureCorrection.BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
            m_groupBoxExposureCorrection.Controls.Add(m_labelBrighter);
            m_groupBoxExposureCorrection.Controls.Add(m_labelDarker);
            m_groupBoxExposureCorrection.Controls.Add(m_labelBrightness);
            m_groupBoxExposureCorrection.Controls.Add(m_trackBarExposureCorrection);
            m_groupBoxExposureCorrection.DrawLeftLine = true;
            m_groupBoxExposureCorrection.Location = new Point(0, 0);
            m_groupBoxExposureCorrection.Name = "m_groupBoxExposureCorrection";
            m_groupBoxExposureCorrection.Size = new Size(254, 80);
            m_groupBoxExposureCorrection.TabIndex = 18;
            m_groupBoxExposureCorrection.TabStop = false;
            m_groupBoxExposureCorrection.TextLocationX = 16;
            m_groupBoxExposureCorrection.TopBorderImage = null;
            m_groupBoxExposureCorrection.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_labelBrighter
            // 
            m_labelBrighter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_labelBrighter.AutoSize = true;
            m_labelBrighter.Location = new Point(226, 41);
            m_labelBrighter.Name = "m_labelBrighter";
            m_labelBrighter.Size = new Size(13, 13);
            m_labelBrighter.TabIndex = 11;
            m_labelBrighter.Text = "+";
            // 
            // m_labelDarker
            // 
            m_labelDarker.AutoSize = true;
            m_labelDarker.Location = new Point(18, 41);
            m_labelDarker.Name = "m_labelDarker";
            m_labelDarker.Size = new Size(10, 13);
            m_labelDarker.TabIndex = 10;
            m_labelDarker.Text = "-";
            // 
            // m_labelBrightness
            // 
            m_labelBrightness.AutoSize = true;
            m_labelBrightness.Location = new Point(26, 3);
            m_labelBrightness.Name = "m_labelBrightness";
            m_labelBrightness.Size = new Size(56, 13);
            m_labelBrightness.TabIndex = 9;
            m_labelBrightness.Text = "Brightness";
            // 
            // m_trackBarExposureCorrection
            // 
            m_trackBarExposureCorrection.BackColor = Color.Transparent;
            m_trackBarExposureCorrection.LargeChange = 1;
            m_trackBarExposureCorrection.Location = new Point(35, 30);
            m_trackBarExposureCorrection.Maximum = 16;
            m_trackBarExposureCorrection.Name = "m_trackBarExposureCorrection";
            m_trackBarExposureCorrection.Size = new Size(185, 45);
            m_trackBarExposureCorrection.TabIndex = 7;
            m_trackBarExposureCorrection.TickFrequency = 2;
            m_trackBarExposureCorrection.TickStyle = TickStyle.TopLeft;
            m_trackBarExposureCorrection.Value = 8;
            m_trackBarExposureCorrection.ValueChanged += m_trackBarExposureCorrection_ValueChanged;
            // 
            // m_groupBoxVisualEffects
            // 
            m_groupBoxVisualEffects.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_groupBoxVisualEffects.BackColor = SystemColors.Control;
            m_groupBoxVisualEffects.BoldHeader = false;
            m_groupBoxVisualEffects.BottomBorderImage = null;
            m_groupBoxVisualEffects.BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
            m_groupBoxVisualEffects.Controls.Add(m_buttonSettings);
            m_groupBoxVisualEffects.Controls.Add(m_panelGI);
            m_groupBoxVisualEffects.Controls.Add(m_panelShadows);
            m_groupBoxVisualEffects.Controls.Add(m_labelVisualEffects);
            m_groupBoxVisualEffects.Controls.Add(m_checkBoxVisualEffects);
            m_groupBoxVisualEffects.Controls.Add(m_checkBoxReflection);
            m_groupBoxVisualEffects.Controls.Add(m_pictureBoxReflection);
            m_groupBoxVisualEffects.Controls.Add(m_labelReflection);
            m_groupBoxVisualEffects.DrawLeftLine = true;
            m_groupBoxVisualEffects.Location = new Point(0, 80);
            m_groupBoxVisualEffects.Name = "m_groupBoxVisualEffects";
            m_groupBoxVisualEffects.Size = new Size(254, 230);
            m_groupBoxVisualEffects.TabIndex = 17;
            m_groupBoxVisualEffects.TabStop = false;
            m_groupBoxVisualEffects.TextLocationX = 16;
            m_groupBoxVisualEffects.TopBorderImage = null;
            m_groupBoxVisualEffects.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_buttonSettings
            // 
            m_buttonSettings.AdvancedMode = false;
            m_buttonSettings.AutoCheck = false;
            m_buttonSettings.BackColor = Color.Transparent;
            m_buttonSettings.BackColorGradient = Color.White;
            m_buttonSettings.BorderStyleLeft = BorderStyles.Border;
            m_buttonSettings.BorderStyleRight = BorderStyles.Border;
            m_buttonSettings.BottomColorGradient = Color.Empty;
            m_buttonSettings.Checked = false;
            m_buttonSettings.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonSettings.Description = "";
            m_buttonSettings.DisabledIcon = null;
            m_buttonSettings.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonSettings.Icon = null;
            m_buttonSettings.IconMouseDown = null;
            m_buttonSettings.IconMouseOver = null;
            m_buttonSettings.IgnoreSkin = false;
            m_buttonSettings.Location = new Point(220, 10);
            m_buttonSettings.Name = "m_buttonSettings";
            m_buttonSettings.Orientation = Orientation.Horizontal;
            m_buttonSettings.ShowDialogIndicator = false;
            m_buttonSettings.ShowSettingsIndicator = false;
            m_buttonSettings.Size = new Size(28, 28);
            m_buttonSettings.Style = ButtonStyles.Advanced;
            m_buttonSettings.TabIndex = 22;
            m_buttonSettings.TextAntiAlias = false;
            m_buttonSettings.TextOffset = 0;
            m_buttonSettings.UseVisualStyleBackColor = false;
            m_buttonSettings.Click += buttonSettings_Click;
            // 
            // m_panelGI
            // 
            m_panelGI.Controls.Add(m_pictureBoxGI);
            m_panelGI.Controls.Add(m_checkBoxGI);
            m_panelGI.Controls.Add(m_labelGIIntensityPercentage);
            m_panelGI.Controls.Add(m_labelGI);
            m_panelGI.Controls.Add(m_trackBarGIIntensity);
            m_panelGI.Location = new Point(27, 160);
            m_panelGI.Name = "m_panelGI";
            m_panelGI.Size = new Size(220, 64);
            m_panelGI.TabIndex = 21;
            // 
            // m_pictureBoxGI
            // 
            m_pictureBoxGI.Location = new Point(23, 1);
            m_pictureBoxGI.Name = "m_pictureBoxGI";
            m_pictureBoxGI.Size = new Size(32, 32);
            m_pictureBoxGI.TabIndex = 14;
            m_pictureBoxGI.TabStop = false;
            // 
            // m_checkBoxGI
            // 
            m_checkBoxGI.AutoSize = false;
            m_checkBoxGI.Location = new Point(2, 10);
            m_checkBoxGI.Name = "m_checkBoxGI";
            m_checkBoxGI.Size = new Size(17, 17);
            m_checkBoxGI.TabIndex = 13;
            m_checkBoxGI.UseVisualStyleBackColor = true;
            m_checkBoxGI.CheckedChanged += checkBoxGI_CheckedChanged;
            // 
            // m_labelGIIntensityPercentage
            // 
            m_labelGIIntensityPercentage.AutoSize = true;
            m_labelGIIntensityPercentage.Location = new Point(189, 32);
            m_labelGIIntensityPercentage.Name = "m_labelGIIntensityPercentage";
            m_labelGIIntensityPercentage.Size = new Size(27, 13);
            m_labelGIIntensityPercentage.TabIndex = 19;
            m_labelGIIntensityPercentage.Text = "20%";
            // 
            // m_labelGI
            // 
            m_labelGI.AutoSize = true;
            m_labelGI.Location = new Point(65, 2);
            m_labelGI.Name = "m_labelGI";
            m_labelGI.Size = new Size(91, 13);
            m_labelGI.TabIndex = 15;
            m_labelGI.Text = "Global illumination";
            // 
            // m_trackBarGIIntensity
            // 
            m_trackBarGIIntensity.LargeChange = 10;
            m_trackBarGIIntensity.Location = new Point(61, 20);
            m_trackBarGIIntensity.Maximum = 100;
            m_trackBarGIIntensity.Minimum = 1;
            m_trackBarGIIntensity.Name = "m_trackBarGIIntensity";
            m_trackBarGIIntensity.Size = new Size(129, 45);
            m_trackBarGIIntensity.SmallChange = 10;
            m_trackBarGIIntensity.TabIndex = 16;
            m_trackBarGIIntensity.TickFrequency = 10;
            m_trackBarGIIntensity.TickStyle = TickStyle.TopLeft;
            m_trackBarGIIntensity.Value = 20;
            m_trackBarGIIntensity.ValueChanged += trackBarGIIntensity_ValueChanged;
            // 
            // m_panelShadows
            // 
            m_panelShadows.Controls.Add(m_trackBarShadowsDensity);
            m_panelShadows.Controls.Add(m_checkBoxShadows);
            m_panelShadows.Controls.Add(m_labelShadowDensityPercentage);
            m_panelShadows.Controls.Add(m_pictureBoxShadows);
            m_panelShadows.Controls.Add(m_labelShadows);
            m_panelShadows.Location = new Point(27, 90);
            m_panelShadows.Name = "m_panelShadows";
            m_panelShadows.Size = new Size(220, 66);
            m_panelShadows.TabIndex = 20;
            // 
            // m_trackBarShadowsDensity
            // 
            m_trackBarShadowsDensity.LargeChange = 10;
            m_trackBarShadowsDensity.Location = new Point(62, 21);
            m_trackBarShadowsDensity.Maximum = 100;
            m_trackBarShadowsDensity.Minimum = 1;
            m_trackBarShadowsDensity.Name = "m_trackBarShadowsDensity";
            m_trackBarShadowsDensity.Size = new Size(129, 45);
            m_trackBarShadowsDensity.SmallChange = 10;
            m_trackBarShadowsDensity.TabIndex = 12;
            m_trackBarShadowsDensity.TickFrequency = 10;
            m_trackBarShadowsDensity.TickStyle = TickStyle.TopLeft;
            m_trackBarShadowsDensity.Value = 10;
            m_trackBarShadowsDensity.ValueChanged += trackBarShadowsDensity_ValueChanged;
            // 
            // m_checkBoxShadows
            // 
            m_checkBoxShadows.AutoSize = false;
            m_checkBoxShadows.Location = new Point(3, 12);
            m_checkBoxShadows.Name = "m_checkBoxShadows";
            m_checkBoxShadows.Size = new Size(17, 17);
            m_checkBoxShadows.TabIndex = 9;
            m_checkBoxShadows.UseVisualStyleBackColor = true;
            m_checkBoxShadows.CheckedChanged += checkBoxShadows_CheckedChanged;
            // 
            // m_labelShadowDensityPercentage
            // 
            m_labelShadowDensityPercentage.AutoSize = true;
            m_labelShadowDensityPercentage.Location = new Point(189, 35);
            m_labelShadowDensityPercentage.Name = "m_labelShadowDensityPercentage";
            m_labelShadowDensityPercentage.Size = new Size(27, 13);
            m_labelShadowDensityPercentage.TabIndex = 18;
            m_labelShadowDensityPercentage.Text = "20%";
            // 
            // m_pictureBoxShadows
            // 
            m_pictureBoxShadows.Location = new Point(24, 3);
            m_pictureBoxShadows.Name = "m_pictureBoxShadows";
            m_pictureBoxShadows.Size = new Size(32, 32);
            m_pictureBoxShadows.TabIndex = 10;
            m_pictureBoxShadows.TabStop = false;
            // 
            // m_labelShadows
            // 
            m_labelShadows.AutoSize = true;
            m_labelShadows.Location = new Point(65, 4);
            m_labelShadows.Name = "m_labelShadows";
            m_labelShadows.Size = new Size(51, 13);
            m_labelShadows.TabIndex = 11;
            m_labelShadows.Text = "Shadows";
            // 
            // m_labelVisualEffects
            // 
            m_labelVisualEffects.AutoSize = true;
            m_labelVisualEffects.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            m_labelVisualEffects.Location = new Point(34, 17);
            m_labelVisualEffects.Name = "m_labelVisualEffects";
            m_labelVisualEffects.Size = new Size(121, 13);
            m_labelVisualEffects.TabIndex = 17;
            m_labelVisualEffects.Text = "Visualization effects";
            // 
            // m_checkBoxVisualEffects
            // 
            m_checkBoxVisualEffects.AutoSize = false;
            m_checkBoxVisualEffects.Location = new Point(13, 16);
            m_checkBoxVisualEffects.Name = "m_checkBoxVisualEffects";
            m_checkBoxVisualEffects.Size = new Size(17, 17);
            m_checkBoxVisualEffects.TabIndex = 3;
            m_checkBoxVisualEffects.UseVisualStyleBackColor = true;
            m_checkBoxVisualEffects.CheckedChanged += checkBoxVisualEffects_CheckedChanged;
            // 
            // m_checkBoxReflection
            // 
            m_checkBoxReflection.AutoSize = false;
            m_checkBoxReflection.Location = new Point(30, 54);
            m_checkBoxReflection.Name = "m_checkBoxReflection";
            m_checkBoxReflection.Size = new Size(17, 17);
            m_checkBoxReflection.TabIndex = 6;
            m_checkBoxReflection.UseVisualStyleBackColor = true;
            m_checkBoxReflection.CheckedChanged += checkBoxReflection_CheckedChanged;
            // 
            // m_pictureBoxReflection
            // 
            m_pictureBoxReflection.Location = new Point(51, 45);
            m_pictureBoxReflection.Name = "m_pictureBoxReflection";
            m_pictureBoxReflection.Size = new Size(32, 32);
            m_pictureBoxReflection.TabIndex = 7;
            m_pictureBoxReflection.TabStop = false;
            // 
            // m_labelReflection
            // 
            m_labelReflection.AutoSize = true;
            m_labelReflection.Location = new Point(92, 56);
            m_labelReflection.Name = "m_labelReflection";
            m_labelReflection.Size = new Size(55, 13);
            m_labelReflection.TabIndex = 8;
            m_labelReflection.Text = "Reflection";
            // 
            // VisualizationSettingsControl
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_groupBoxExposureCorrection);
            Controls.Add(m_groupBoxVisualEffects);
            Name = "VisualizationSettingsControl";
            Size = new Size(254, 310);
            m_groupBoxExposureCorrection.ResumeLayout(false);
            m_groupBoxExposureCorrection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)m_trackBarExposureCorrection).EndInit();
            m_groupBoxVisualEffects.ResumeLayout(false);
            m_groupBoxVisualEffects.PerformLayout();
            m_panelGI.ResumeLayout(false);
            m_panelGI.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxGI).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_trackBarGIIntensity).EndInit();
            m_panelShadows.ResumeLayout(false);
            m_panelShadows.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)m_trackBarShadowsDensity).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxShadows).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBoxReflection).EndInit();
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private AdvancedCheckBox m_checkBoxVisualEffects;
        private Label m_labelReflection;
        private PictureBox m_pictureBoxReflection;
        private AdvancedCheckBox m_checkBoxReflection;
        private Label m_labelShadows;
        private PictureBox m_pictureBoxShadows;
        private AdvancedCheckBox m_checkBoxShadows;
        /// <summary>
        /// These two are declared as TrackBar but InitializeComponent assigns CustomTrackBar
        /// instances to them.
        /// </summary>
        private TrackBar m_trackBarShadowsDensity;
        private TrackBar m_trackBarGIIntensity;
        private Label m_labelGI;
        private PictureBox m_pictureBoxGI;
        private AdvancedCheckBox m_checkBoxGI;
        private SeparatedGroupBox m_groupBoxVisualEffects;
        private Label m_labelVisualEffects;
        private Label m_labelGIIntensityPercentage;
        private Label m_labelShadowDensityPercentage;
        private Panel m_panelShadows;
        private Panel m_panelGI;
        private AdvancedButton m_buttonSettings;
        private SeparatedGroupBox m_groupBoxExposureCorrection;
        private Label m_labelBrighter;
        private Label m_labelDarker;
        private Label m_labelBrightness;
        private CustomTrackBar m_trackBarExposureCorrection;
    }
}
