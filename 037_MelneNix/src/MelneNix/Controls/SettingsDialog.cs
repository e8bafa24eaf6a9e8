/*
 * A WinForms dialog that shows the current user settings for language, 3D rendering mode, image
 * quality, fast camera rendering, the land grid and the skin theme, and writes them back when OK
 * is clicked. InitializeComponent builds the controls and wires their handlers. InitForm fills the
 * combo box item lists and the icons. OnLoad then selects the stored values through InitSettings,
 * which selects by index and so needs the lists filled first. The preventEvents flag is raised
 * while values are loaded, but only the rendering mode handler reads it. A skin choice is applied
 * at once, while the other choices are stored only by the OK handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Strings;
using Priteza.Framework;
using Priteza.Framework.Archive;
using Priteza.Framework.Coding;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.MiroTo;

namespace MelneNix.Controls
{
    /// <summary>
    /// Settings dialog
    /// </summary>
    public class SettingsDialog : PritezaDialog
    {
        /// <summary>
        /// These keys are compared with the stored skin URL in InitSettings and passed to
        /// SkinManager.SetTheme by the skin handler, so they map each translated theme name to its
        /// skin key.
        /// </summary>
        public readonly string DEFAULT_THEME_KEY = "Default";
        public readonly string DARK_THEME_KEY = "Dark";
        public readonly string GRAY_THEME_KEY = "Gray";

        /// <summary>
        /// Internal flag to prevent overwriting settings
        /// </summary>
        private bool preventEvents;

        #region Controls

        /// <summary>
        /// Holds the designer components, such as the group boxes created with it, and is released
        /// in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AdvancedPanel m_panelClose;
        private AdvancedButton m_buttonOk;
        private AdvancedButton m_buttonClose;
        private SeparatedGroupBox m_groupBoxRegionalSettings;
        private Label m_labelLanguage;
        private AdvancedComboBox m_comboBoxLanguage;
        private Label m_labelRestartIsNeeded;
        private SeparatedGroupBox m_groupBoxDefaultViewpoint;
        private AdvancedComboBox m_comboBoxRenderingMode;
        private AdvancedComboBox m_comboBoxImageQuality;
        private Label label2;
        private Label m_labelImageQuality;
        private AdvancedComboBox m_comboBoxSkinThemes;
        private Label label1;
        private AdvancedCheckBox m_checkBox3DCameraNavigationFastRendering;
        private AdvancedButton m_buttonAbout;
        private AdvancedCheckBox m_checkBoxShowLandGgrid;

        #endregion Controls
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public SettingsDialog()
        {
            // Creates the controls and wires the click and selection handlers. The lists stay
            // empty until InitForm runs.
            InitializeComponent();
        }

        #endregion Construction

        /// <summary>
        /// Fills the item lists and sets the icons, then subscribes to theme changes so the icons
        /// follow a skin switch made from this dialog or elsewhere.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            InitComboBoxes();

            UpdateIcons();

            SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            UpdateIcons();
        }

        /// <summary>
        /// Pulls each icon from the active skin. It runs once from InitForm and again on every
        /// SkinThemeChanged event.
        /// </summary>
        void UpdateIcons()
        {
            Icon = SkinManager.GetIconById("MainApp.ico", 32);

            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonClose.Icon = SkinManager.GetCancelIcon();
            m_buttonAbout.Icon = SkinManager.GetIconById("Main\\Help16.ico", 32);
        }

        /// <summary>
        /// The base load runs first, then the stored values are selected into the lists built by
        /// InitForm.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            InitSettings();
        }

        /// <summary>
        /// List order carries meaning: the rendering index (0 Standard, 1 Advanced) and the image
        /// quality index (0 to 3) are saved as numbers by the OK handler. The language list is
        /// Sorted, so its items appear in alphabetical order rather than node order.
        /// </summary>
        private void InitComboBoxes()
        {
            SuspendLayout();
            preventEvents = true;
            try
            {
                // Each language is listed by the id attribute of a subnode under the edition's
                // languages node, and that id is compared with CurrentLanguage.
                foreach (ArchiveNode node in Priteza.Framework.Edition.EditionManager.LanguagesNode.SubNodes)
                {
                    m_comboBoxLanguage.Items.Add(node.Attributes["id"]);
                }
                // Rendering Mode
                m_comboBoxRenderingMode.Items.Add(ViewerStringTranslator.MODE3D_STANDARD);
                m_comboBoxRenderingMode.Items.Add(ViewerStringTranslator.MODE3D_ADVANCED);
                // Image Quality
                m_comboBoxImageQuality.Items.Add(ViewerStringTranslator.IMAGE_QUALITY_PERFORMANCE);
                m_comboBoxImageQuality.Items.Add(ViewerStringTranslator.IMAGE_QUALITY_BALANCED);
                m_comboBoxImageQuality.Items.Add(ViewerStringTranslator.IMAGE_QUALITY_QUALITY);
                // Ultra is offered only when the best video controller reports more than 2048. A
                // value of exactly 2048 leaves three quality items, indices 0 to 2.
                if (HardwareInfo.GetBestVideoController().Ram > 2048)
                {
                    m_comboBoxImageQuality.Items.Add(ViewerStringTranslator.IMAGE_QUALITY_ULTRA);
                }
            }
            finally
            {
                preventEvents = false;
            }
            m_comboBoxSkinThemes.Items.Add(ViewerStringTranslator.DEFAULT_THEME_NAME);
            m_comboBoxSkinThemes.Items.Add(ViewerStringTranslator.DARK_THEME_NAME);
            m_comboBoxSkinThemes.Items.Add(ViewerStringTranslator.GRAY_THEME_NAME);

            ResumeLayout();
        }

        /// <summary>
        /// Fills the controls from the current user settings
        /// </summary>
        private void InitSettings()
        {
            // Raised so that setting the rendering index below does not trigger the hardware
            // checks or the restart message.
            preventEvents = true;

            m_comboBoxLanguage.SelectedItem = PritezaSettings.CurrentUserSettings.CurrentLanguage;

            // A pending choice wins over the running mode. For example, RenderingMode 2 with
            // NextRenderingMode -1 gives 2, which selects index 1 (Advanced), while any value
            // other than 1 or 2 selects index 0.
            int renderingMode = GetCurrentRenderingMode();
            if (renderingMode == 1 || renderingMode == 2)
            {
                m_comboBoxRenderingMode.SelectedIndex = 1;
            }
            else
            {
                m_comboBoxRenderingMode.SelectedIndex = 0;
            }

            // This looks at the running mode, not the pending one. Mode 0 clears and disables the
            // fast-rendering box, mode 1 loads the stored flag, and any other value leaves the box
            // as the designer set it.
            switch (PritezaSettings.CurrentUserSettings.RenderingMode)
            {
                case 0:
                    m_checkBox3DCameraNavigationFastRendering.Checked = false;
                    m_checkBox3DCameraNavigationFastRendering.Enabled = false;
                    break;
                case 1:
                    m_checkBox3DCameraNavigationFastRendering.Checked = PritezaSettings.CurrentUserSettings.Is3DCameraNavigationFastRenderingModeEnabled;
                    break;
            }

            // The stored index must exist in the list. When Ultra is not listed because of the RAM
            // check, a saved value of 3 selects the highest listed level instead.
            m_comboBoxImageQuality.SelectedIndex = Math.Min(PritezaSettings.CurrentUserSettings.ImageQuality, m_comboBoxImageQuality.Items.Count - 1);

            // A URL matching none of the three keys leaves the theme list with no selection.
            string skinUrl = PritezaSettings.CurrentUserSettings.CurrentSkin.URL;
            if (skinUrl == DEFAULT_THEME_KEY)
            {
                m_comboBoxSkinThemes.SelectedIndex = m_comboBoxSkinThemes.Items.IndexOf(ViewerStringTranslator.DEFAULT_THEME_NAME);
            }
            else if (skinUrl == DARK_THEME_KEY)
            {
                m_comboBoxSkinThemes.SelectedIndex = m_comboBoxSkinThemes.Items.IndexOf(ViewerStringTranslator.DARK_THEME_NAME);
            }
            else if (skinUrl == GRAY_THEME_KEY)
            {
                m_comboBoxSkinThemes.SelectedIndex = m_comboBoxSkinThemes.Items.IndexOf(ViewerStringTranslator.GRAY_THEME_NAME);
            }

            m_checkBoxShowLandGgrid.Checked = PritezaSettings.CurrentUserSettings.ShowView3DLandGrid;

            preventEvents = false;
        }

        #region Event handlers
        /// <summary>
        /// Ok button clicked event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOkButtonClicked(object sender, EventArgs e)
        {
            // The language is written only when an item is selected and it differs from the
            // current one.
            using (new WaitCursor())
            {
                if (m_comboBoxLanguage.SelectedItem != null)
                {
                    if (PritezaSettings.CurrentUserSettings.CurrentLanguage != m_comboBoxLanguage.SelectedItem.ToString())
                    {
                        PritezaSettings.CurrentUserSettings.CurrentLanguage = m_comboBoxLanguage.SelectedItem.ToString();
                    }
                }
                // The selected index is stored as the quality level, so -1 is stored if nothing is
                // selected.
                PritezaSettings.CurrentUserSettings.ImageQuality = m_comboBoxImageQuality.SelectedIndex;

                // Standard mode turns on all four reflection flags and derives tessellation from
                // the quality level. Advanced mode only sets the pending mode and leaves those
                // values unchanged.
                switch (m_comboBoxRenderingMode.SelectedIndex)
                {
                    case 0:
                        PritezaSettings.CurrentUserSettings.NextRenderingMode = 0;
                        PritezaSettings.CurrentUserSettings.IsMirrorTileReflectionAvailable = true;
                        PritezaSettings.CurrentUserSettings.IsChromeReflectionAvailable = true;
                        PritezaSettings.CurrentUserSettings.IsCeramicsReflectionAvailable = true;
                        PritezaSettings.CurrentUserSettings.IsMatteReflectionAvailable = true;

                        // Stays 0 when the quality is outside 0 to 3. Quality 0 also turns shadows
                        // off and gives 1000, while quality 3 gives 25.
                        int tessellation = 0;
                        switch (PritezaSettings.CurrentUserSettings.ImageQuality)
                        {
                            case 0:
                                PritezaSettings.CurrentUserSettings.IsShadowEnabled = false;
                                tessellation = 1000;
                                break;
                            case 1:
                                tessellation = 250;
                                break;
                            case 2:
                                tessellation = 50;
                                break;
                            case 3:
                                tessellation = 25;
                                break;
                        }
                        // Written only when the value changes.
                        if (PritezaSettings.CurrentUserSettings.Tessellation3D != tessellation)
                        {
                            PritezaSettings.CurrentUserSettings.Tessellation3D = tessellation;
                        }
                        break;
                    case 1:
                    case 2:
                    case 3:
                        PritezaSettings.CurrentUserSettings.NextRenderingMode = 1;
                        break;
                }

                PritezaSettings.CurrentUserSettings.Is3DCameraNavigationFastRenderingModeEnabled = m_checkBox3DCameraNavigationFastRendering.Checked;
                PritezaSettings.CurrentUserSettings.ShowView3DLandGrid = m_checkBoxShowLandGgrid.Checked;

                // Persists every change in one call. The button's DialogResult of OK then closes
                // the dialog.
                PritezaSettings.SaveSettings(true);
            }
        }

        /// <summary>
        /// Choosing Advanced requires the View3D operation to exist and return true, and a current
        /// NVIDIA driver, or the choice falls back to Standard. Setting index 0 raises this handler
        /// again, which skips the checks and goes to the restart comparison.
        /// </summary>
        private void OnRenderingModeSelectedIndexChanged(object sender, EventArgs e)
        {
            if (preventEvents) return;

            if (m_comboBoxRenderingMode.SelectedIndex > 0)
            {
                // Exist is tested first, and && stops before Execute when the operation is absent.
                if (!(OperationManager.Exist("View3D::bool IsDirectX11Available()") && (bool)OperationManager.Execute("View3D::bool IsDirectX11Available()")))
                {
                    PritezaMessageBox.Show(this,
                        string.Format(FrameworkStrings.GRAPHICS_ADAPTER_HAS_LIMITED_SUPPORT_OF_ADVANCED_3D_MODE_FEATURES, "\n", "\n"),
                        PritezaMessageBoxTypes.Warning, false, false, null);
                    m_comboBoxRenderingMode.SelectedIndex = 0;
                    return;
                }
                else if (Priteza.Framework.Coding.HardwareInfo.IsNVIDIA_Driver_Outdated())
                {
                    PritezaMessageBox.Show(FrameworkStrings.ADVANCED_MODE_OF_3D_ENGINE_REQUIRES_THE_LATEST_GRAPHICS_ADAPTER_DRIVER + " " + FrameworkStrings.PLEASE_DOWNLOAD_AND_INSTALL_IT,
                        PritezaMessageBoxTypes.Warning, false, null);
                    m_comboBoxRenderingMode.SelectedIndex = 0;
                    return;
                }
            }

            // With no pending change, NextRenderingMode is -1 and differs from every index, so any
            // change made by the user shows the restart notice.
            if (PritezaSettings.CurrentUserSettings.NextRenderingMode != m_comboBoxRenderingMode.SelectedIndex)
            {
                PritezaMessageBox.Show(this, FrameworkStrings.CHANGES_WILL_TAKE_EFFECT_AFTER_YOU_RESTART_PRITEZA);
            }
        }

        /// <summary>
        /// A NextRenderingMode of -1 means no pending change, so the running mode is returned.
        /// </summary>
        private int GetCurrentRenderingMode()
        {
            Priteza.Framework.Settings.UserSettings current = PritezaSettings.CurrentUserSettings;
            if (current.NextRenderingMode == -1)
            {
                return current.RenderingMode;
            }
            return current.NextRenderingMode;
        }

        /// <summary>
        /// Skin combo box changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSkinComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            string url = DEFAULT_THEME_KEY;

            if ((string)m_comboBoxSkinThemes.Items[this.m_comboBoxSkinThemes.SelectedIndex] == ViewerStringTranslator.DEFAULT_THEME_NAME)
            {
                url = DEFAULT_THEME_KEY;
            }
            if ((string)m_comboBoxSkinThemes.Items[this.m_comboBoxSkinThemes.SelectedIndex] == ViewerStringTranslator.DARK_THEME_NAME)
            {
                url = DARK_THEME_KEY;
            }
            if ((string)m_comboBoxSkinThemes.Items[this.m_comboBoxSkinThemes.SelectedIndex] == ViewerStringTranslator.GRAY_THEME_NAME)
            {
                url = GRAY_THEME_KEY;
            }

            using (new WaitCursor())
            {
                SkinManager.SetTheme(url, false);
            }
        }

        /// <summary>
        /// Shows the shared About dialog modally with this dialog as the owner.
        /// </summary>
        private void OnAboutButtonClicked(object sender, EventArgs e)
        {
            SystemDialogController.Instance.AboutDialog.ShowDialog(this);
        }

        #endregion Event handlers

        /// <summary>
        /// Releases the component container before the base dialog disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code general

        /// <summary>
        /// Designer layout. Clicks on About and OK, and index changes in the skin and rendering
        /// lists, are wired here. OK and Cancel carry DialogResult values, and Cancel is also the
        /// CancelButton, so Esc closes the dialog without saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelClose = new AdvancedPanel();
            this.m_buttonAbout = new AdvancedButton();
            this.m_buttonOk = new AdvancedButton();
            this.m_buttonClose = new AdvancedButton();
            this.m_groupBoxRegionalSettings = new SeparatedGroupBox(components);
            this.m_labelLanguage = new System.Windows.Forms.Label();
            this.m_comboBoxLanguage = new AdvancedComboBox();
            this.m_labelRestartIsNeeded = new System.Windows.Forms.Label();
            this.m_groupBoxDefaultViewpoint = new SeparatedGroupBox(components);
            this.m_checkBoxShowLandGgrid = new AdvancedCheckBox();
            this.m_comboBoxSkinThemes = new AdvancedComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_checkBox3DCameraNavigationFastRendering = new AdvancedCheckBox();
            this.m_comboBoxRenderingMode = new AdvancedComboBox();
            this.m_comboBoxImageQuality = new AdvancedComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_labelImageQuality = new System.Windows.Forms.Label();
            this.m_panelClose.SuspendLayout();
            this.m_groupBoxRegionalSettings.SuspendLayout();
            this.m_groupBoxDefaultViewpoint.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelClose
            // 
            this.m_panelClose.Advanced3DBorder = false;
            this.m_panelClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelClose.BackColorGradient = System.Drawing.Color.White;
            this.m_panelClose.BottomBorder = false;
            this.m_panelClose.Controls.Add(this.m_buttonAbout);
            this.m_panelClose.Controls.Add(this.m_buttonOk);
            this.m_panelClose.Controls.Add(this.m_buttonClose);
            this.m_panelClose.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelClose.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelClose.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelClose.IgnoreSkin = false;
            this.m_panelClose.IsCurrent = false;
            this.m_panelClose.Location = new System.Drawing.Point(0, 532);
            this.m_panelClose.Name = "m_panelClose";
            this.m_panelClose.NeedPaintDeepness = false;
            this.m_panelClose.Size = new System.Drawing.Size(556, 84);
            this.m_panelClose.TabIndex = 2;
            this.m_panelClose.TopBorder = false;
            this.m_panelClose.UseGradient = false;
            // 
            // m_buttonAbout
            // 
            this.m_buttonAbout.ActiveTextColor = false;
            this.m_buttonAbout.AdvancedMode = false;
            this.m_buttonAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonAbout.AutoCheck = false;
            this.m_buttonAbout.AutoScaleIcon = false;
            this.m_buttonAbout.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAbout.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAbout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAbout.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAbout.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAbout.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAbout.Checked = false;
            this.m_buttonAbout.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAbout.Description = "About";
            this.m_buttonAbout.DisabledIcon = null;
            this.m_buttonAbout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonAbout.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonAbout.Icon = null;
            this.m_buttonAbout.IconMouseDown = null;
            this.m_buttonAbout.IconMouseOver = null;
            this.m_buttonAbout.Id = null;
            this.m_buttonAbout.IgnoreSkin = false;
            this.m_buttonAbout.Location = new System.Drawing.Point(280, 5);
            this.m_buttonAbout.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonAbout.Name = "m_buttonAbout";
            this.m_buttonAbout.OneLine = false;
            this.m_buttonAbout.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAbout.ShowDialogIndicator = false;
            this.m_buttonAbout.ShowMenuIndicator = false;
            this.m_buttonAbout.ShowSettingsIndicator = false;
            this.m_buttonAbout.Size = new System.Drawing.Size(84, 79);
            this.m_buttonAbout.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonAbout.TabIndex = 38;
            this.m_buttonAbout.TabStop = false;
            this.m_buttonAbout.Text = "About";
            this.m_buttonAbout.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonAbout.TextAntiAlias = false;
            this.m_buttonAbout.TextOffset = 0;
            this.m_buttonAbout.UseOverline = false;
            this.m_buttonAbout.UseRightLine = false;
            this.m_buttonAbout.UseVisualStyleBackColor = false;
            this.m_buttonAbout.Click += new System.EventHandler(this.OnAboutButtonClicked);
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.Location = new System.Drawing.Point(472, 5);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(84, 79);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonOk.TabIndex = 1;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.OnOkButtonClicked);
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.ActiveTextColor = false;
            this.m_buttonClose.AdvancedMode = false;
            this.m_buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonClose.AutoCheck = false;
            this.m_buttonClose.AutoScaleIcon = false;
            this.m_buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonClose.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonClose.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonClose.Checked = false;
            this.m_buttonClose.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonClose.Description = "";
            this.m_buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonClose.DisabledIcon = null;
            this.m_buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonClose.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonClose.Icon = null;
            this.m_buttonClose.IconMouseDown = null;
            this.m_buttonClose.IconMouseOver = null;
            this.m_buttonClose.Id = null;
            this.m_buttonClose.IgnoreSkin = false;
            this.m_buttonClose.Location = new System.Drawing.Point(387, 5);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.OneLine = false;
            this.m_buttonClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonClose.ShowDialogIndicator = false;
            this.m_buttonClose.ShowMenuIndicator = false;
            this.m_buttonClose.ShowSettingsIndicator = false;
            this.m_buttonClose.Size = new System.Drawing.Size(84, 79);
            this.m_buttonClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonClose.TabIndex = 0;
            this.m_buttonClose.Text = "Cancel";
            this.m_buttonClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonClose.TextAntiAlias = false;
            this.m_buttonClose.TextOffset = 0;
            this.m_buttonClose.UseOverline = false;
            this.m_buttonClose.UseRightLine = false;
            this.m_buttonClose.UseVisualStyleBackColor = false;
            // 
            // m_groupBoxRegionalSettings
            // 
            this.m_groupBoxRegionalSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_groupBoxRegionalSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxRegionalSettings.BoldHeader = true;
            this.m_groupBoxRegionalSettings.BottomBorderImage = null;
            this.m_groupBoxRegionalSettings.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxRegionalSettings.Checked = false;
            this.m_groupBoxRegionalSettings.Controls.Add(this.m_labelLanguage);
            this.m_groupBoxRegionalSettings.Controls.Add(this.m_comboBoxLanguage);
            this.m_groupBoxRegionalSettings.Controls.Add(this.m_labelRestartIsNeeded);
            this.m_groupBoxRegionalSettings.DrawLeftLine = false;
            this.m_groupBoxRegionalSettings.Location = new System.Drawing.Point(0, 2);
            this.m_groupBoxRegionalSettings.Margin = new System.Windows.Forms.Padding(0);
            this.m_groupBoxRegionalSettings.Name = "m_groupBoxRegionalSettings";
            this.m_groupBoxRegionalSettings.Padding = new System.Windows.Forms.Padding(0);
            this.m_groupBoxRegionalSettings.Size = new System.Drawing.Size(556, 128);
            this.m_groupBoxRegionalSettings.TabIndex = 3;
            this.m_groupBoxRegionalSettings.TabStop = false;
            this.m_groupBoxRegionalSettings.Text = "Regional Settings";
            this.m_groupBoxRegionalSettings.TextLocationX = 64;
            this.m_groupBoxRegionalSettings.TextLocationY = 40;
            this.m_groupBoxRegionalSettings.TopBorderImage = null;
            this.m_groupBoxRegionalSettings.TopBorderType = SeparatedGroupBoxBorderTypes.HorizontalLineRaised;
            this.m_groupBoxRegionalSettings.VisibleCheckbox = false;
            // 
            // m_labelLanguage
            // 
            this.m_labelLanguage.BackColor = System.Drawing.Color.Transparent;
            this.m_labelLanguage.Location = new System.Drawing.Point(137, 54);
            this.m_labelLanguage.Name = "m_labelLanguage";
            this.m_labelLanguage.Size = new System.Drawing.Size(104, 23);
            this.m_labelLanguage.TabIndex = 0;
            this.m_labelLanguage.Text = "Language*:";
            this.m_labelLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBoxLanguage
            // 
            this.m_comboBoxLanguage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxLanguage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxLanguage.DrawText = true;
            this.m_comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxLanguage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxLanguage.ItemImageShift = 0;
            this.m_comboBoxLanguage.ItemTextShift = 0F;
            this.m_comboBoxLanguage.Location = new System.Drawing.Point(247, 56);
            this.m_comboBoxLanguage.Name = "m_comboBoxLanguage";
            this.m_comboBoxLanguage.Size = new System.Drawing.Size(128, 21);
            this.m_comboBoxLanguage.Sorted = true;
            this.m_comboBoxLanguage.TabIndex = 1;
            // 
            // m_labelRestartIsNeeded
            // 
            this.m_labelRestartIsNeeded.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRestartIsNeeded.Location = new System.Drawing.Point(159, 90);
            this.m_labelRestartIsNeeded.Name = "m_labelRestartIsNeeded";
            this.m_labelRestartIsNeeded.Size = new System.Drawing.Size(296, 24);
            this.m_labelRestartIsNeeded.TabIndex = 5;
            this.m_labelRestartIsNeeded.Text = "* - Changes will take effect after you restart PriteZa";
            this.m_labelRestartIsNeeded.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_groupBoxDefaultViewpoint
            // 
            this.m_groupBoxDefaultViewpoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_groupBoxDefaultViewpoint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxDefaultViewpoint.BoldHeader = true;
            this.m_groupBoxDefaultViewpoint.BottomBorderImage = null;
            this.m_groupBoxDefaultViewpoint.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxDefaultViewpoint.Checked = false;
            this.m_groupBoxDefaultViewpoint.Controls.Add(this.m_checkBoxShowLandGgrid);
            this.m_groupBoxDefaultViewpoint.Controls.Add(this.m_comboBoxSkinThemes);
            this.m_groupBoxDefaultViewpoint.Controls.Add(this.label1);
            this.m_groupBoxDefaultViewpoint.Controls.Add(this.m_checkBox3DCameraNavigationFastRendering);
            this.m_groupBoxDefaultViewpoint.Controls.Add(this.m_comboBoxRenderingMode);
            this.m_groupBoxDefaultViewpoint.Controls.Add(this.m_comboBoxImageQuality);
            this.m_groupBoxDefaultViewpoint.Controls.Add(this.label2);
            this.m_groupBoxDefaultViewpoint.Controls.Add(this.m_labelImageQuality);
            this.m_groupBoxDefaultViewpoint.DrawLeftLine = false;
            this.m_groupBoxDefaultViewpoint.Location = new System.Drawing.Point(0, 128);
            this.m_groupBoxDefaultViewpoint.Name = "m_groupBoxDefaultViewpoint";
            this.m_groupBoxDefaultViewpoint.Size = new System.Drawing.Size(556, 402);
            this.m_groupBoxDefaultViewpoint.TabIndex = 4;
            this.m_groupBoxDefaultViewpoint.TabStop = false;
            this.m_groupBoxDefaultViewpoint.Text = "3D Settings";
            this.m_groupBoxDefaultViewpoint.TextLocationX = 64;
            this.m_groupBoxDefaultViewpoint.TextLocationY = 40;
            this.m_groupBoxDefaultViewpoint.TopBorderImage = null;
            this.m_groupBoxDefaultViewpoint.TopBorderType = SeparatedGroupBoxBorderTypes.HorizontalLineRaised;
            this.m_groupBoxDefaultViewpoint.VisibleCheckbox = false;
            // 
            // m_checkBoxShowLandGgrid
            // 
            this.m_checkBoxShowLandGgrid.AutoSize = true;
            this.m_checkBoxShowLandGgrid.BackColor = System.Drawing.Color.Transparent;
            this.m_checkBoxShowLandGgrid.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_checkBoxShowLandGgrid.Location = new System.Drawing.Point(148, 187);
            this.m_checkBoxShowLandGgrid.Name = "m_checkBoxShowLandGgrid";
            this.m_checkBoxShowLandGgrid.Size = new System.Drawing.Size(96, 17);
            this.m_checkBoxShowLandGgrid.TabIndex = 7;
            this.m_checkBoxShowLandGgrid.Text = "Show land grid";
            this.m_checkBoxShowLandGgrid.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_checkBoxShowLandGgrid.UseVisualStyleBackColor = false;
            // 
            // m_comboBoxSkinThemes
            // 
            this.m_comboBoxSkinThemes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxSkinThemes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxSkinThemes.DrawText = true;
            this.m_comboBoxSkinThemes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxSkinThemes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxSkinThemes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxSkinThemes.ItemImageShift = 0;
            this.m_comboBoxSkinThemes.ItemTextShift = 0F;
            this.m_comboBoxSkinThemes.Location = new System.Drawing.Point(148, 245);
            this.m_comboBoxSkinThemes.Name = "m_comboBoxSkinThemes";
            this.m_comboBoxSkinThemes.Size = new System.Drawing.Size(248, 21);
            this.m_comboBoxSkinThemes.TabIndex = 6;
            this.m_comboBoxSkinThemes.SelectedIndexChanged += new System.EventHandler(this.OnSkinComboBoxSelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(145, 227);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(251, 15);
            this.label1.TabIndex = 5;
            this.label1.Text = "Skin Themes:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_checkBox3DCameraNavigationFastRendering
            // 
            this.m_checkBox3DCameraNavigationFastRendering.AutoSize = true;
            this.m_checkBox3DCameraNavigationFastRendering.BackColor = System.Drawing.Color.Transparent;
            this.m_checkBox3DCameraNavigationFastRendering.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_checkBox3DCameraNavigationFastRendering.Location = new System.Drawing.Point(148, 164);
            this.m_checkBox3DCameraNavigationFastRendering.Name = "m_checkBox3DCameraNavigationFastRendering";
            this.m_checkBox3DCameraNavigationFastRendering.Size = new System.Drawing.Size(278, 17);
            this.m_checkBox3DCameraNavigationFastRendering.TabIndex = 4;
            this.m_checkBox3DCameraNavigationFastRendering.Text = "Disable visualization effects during camera navigation";
            this.m_checkBox3DCameraNavigationFastRendering.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_checkBox3DCameraNavigationFastRendering.UseVisualStyleBackColor = false;
            // 
            // m_comboBoxRenderingMode
            // 
            this.m_comboBoxRenderingMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxRenderingMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxRenderingMode.DrawText = true;
            this.m_comboBoxRenderingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxRenderingMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxRenderingMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxRenderingMode.ItemImageShift = 0;
            this.m_comboBoxRenderingMode.ItemTextShift = 0F;
            this.m_comboBoxRenderingMode.Location = new System.Drawing.Point(148, 74);
            this.m_comboBoxRenderingMode.Name = "m_comboBoxRenderingMode";
            this.m_comboBoxRenderingMode.Size = new System.Drawing.Size(248, 21);
            this.m_comboBoxRenderingMode.TabIndex = 1;
            this.m_comboBoxRenderingMode.SelectedIndexChanged += new System.EventHandler(this.OnRenderingModeSelectedIndexChanged);
            // 
            // m_comboBoxImageQuality
            // 
            this.m_comboBoxImageQuality.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxImageQuality.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxImageQuality.DrawText = true;
            this.m_comboBoxImageQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxImageQuality.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxImageQuality.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxImageQuality.ItemImageShift = 0;
            this.m_comboBoxImageQuality.ItemTextShift = 0F;
            this.m_comboBoxImageQuality.Location = new System.Drawing.Point(148, 124);
            this.m_comboBoxImageQuality.Name = "m_comboBoxImageQuality";
            this.m_comboBoxImageQuality.Size = new System.Drawing.Size(248, 21);
            this.m_comboBoxImageQuality.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(145, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(251, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "Visualization effects:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_labelImageQuality
            // 
            this.m_labelImageQuality.BackColor = System.Drawing.Color.Transparent;
            this.m_labelImageQuality.Location = new System.Drawing.Point(145, 105);
            this.m_labelImageQuality.Name = "m_labelImageQuality";
            this.m_labelImageQuality.Size = new System.Drawing.Size(251, 15);
            this.m_labelImageQuality.TabIndex = 2;
            this.m_labelImageQuality.Text = "Image Quality:";
            this.m_labelImageQuality.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // SettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.CancelButton = this.m_buttonClose;
            this.ClientSize = new System.Drawing.Size(556, 615);
            this.Controls.Add(this.m_groupBoxDefaultViewpoint);
            this.Controls.Add(this.m_groupBoxRegionalSettings);
            this.Controls.Add(this.m_panelClose);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "SettingsDialog";
            this.Text = "Settings ";
            this.m_panelClose.ResumeLayout(false);
            this.m_groupBoxRegionalSettings.ResumeLayout(false);
            this.m_groupBoxDefaultViewpoint.ResumeLayout(false);
            this.m_groupBoxDefaultViewpoint.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code general
    }
}
