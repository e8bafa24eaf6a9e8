/*
 * Hosts a WPF list of configurator columns inside a skinned WinForms dialog, together with a
 * column-width field and an auto-width check box. Each time the dialog becomes visible it reloads
 * the list and both settings from ModuleProperties through ConfiguratorPropertyHelper. Apply
 * writes all three back and closes with OK, while Cancel closes without writing anything. Icons
 * are refreshed at start and again whenever the skin theme changes.
 */
namespace Priteza.MiroTo.Configurator
{
    public class ConfiguratorPropertyDialog : Priteza.Framework.UI.PritezaDialog
    {
        private System.ComponentModel.IContainer components;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_actionsPanel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_cancelButton;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_applyButton;
        private System.Windows.Forms.Integration.ElementHost m_elementHost;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_settingsPanel;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownWidth;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_panelWidthLabel;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_autoWidthCheckBox;
        /// <summary>
        /// Created once with the dialog and attached to the element host in InitForm, so the same
        /// view is reused on every showing.
        /// </summary>
        private ConfiguratorPropertyView m_view = new ConfiguratorPropertyView();
        public ConfiguratorPropertyDialog()
        {
            InitializeComponent();
        }
        protected override void InitForm()
        {
            base.InitForm();
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += new System.EventHandler(OnSkinThemeChanged);
            UpdateIcons();
            // The WPF view is attached here because InitializeComponent leaves the host's Child
            // null.
            m_elementHost.Child = m_view;
        }
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Reloading on every show discards edits from a session closed with Cancel, since
                // Cancel never saves.
                m_view.SetCollection(ConfiguratorPropertyHelper.GetConfiguratorPropertyItems());
                m_numericUpDownWidth.SetValue(ModuleProperties.Instance.ConfiguratorPanelsWidth);
                m_autoWidthCheckBox.Checked = ModuleProperties.Instance.ConfiguratorAutoWidth;
            }
        }
        private void OnSkinThemeChanged(object sender, System.EventArgs e)
        {
            UpdateIcons();
        }
        private void OnApplyClick(object sender, System.EventArgs e)
        {
            ConfiguratorPropertyHelper.SaveConfiguratorPropertyItems(m_view.GetCollection());
            // The cast drops any fraction of the control's value, although the control allows two
            // decimal places.
            ModuleProperties.Instance.ConfiguratorPanelsWidth = (int)m_numericUpDownWidth.GetValue();
            ModuleProperties.Instance.ConfiguratorAutoWidth = m_autoWidthCheckBox.Checked;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        private void OnCancelClick(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        private void UpdateIcons()
        {
            m_applyButton.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
            m_cancelButton.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
            // Also refreshes the up and down arrow images shared by every
            // ConfiguratorPropertyItem, so the list matches the current theme.
            ConfiguratorPropertyItem.LoadImages();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            m_actionsPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            m_cancelButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_applyButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_elementHost = new System.Windows.Forms.Integration.ElementHost();
            m_settingsPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            m_numericUpDownWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            m_panelWidthLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            m_autoWidthCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            m_actionsPanel.SuspendLayout();
            m_settingsPanel.SuspendLayout();
            SuspendLayout();
            m_actionsPanel.Advanced3DBorder = false;
            m_actionsPanel.BackColorGradient = System.Drawing.Color.White;
            m_actionsPanel.BottomBorder = false;
            m_actionsPanel.Controls.Add(m_cancelButton);
            m_actionsPanel.Controls.Add(m_applyButton);
            m_actionsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_actionsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_actionsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_actionsPanel.IgnoreSkin = false;
            m_actionsPanel.IsCurrent = false;
            m_actionsPanel.Location = new System.Drawing.Point(0, 447);
            m_actionsPanel.Name = "m_actionsPanel";
            m_actionsPanel.NeedPaintDeepness = false;
            m_actionsPanel.Size = new System.Drawing.Size(304, 84);
            m_actionsPanel.TabIndex = 1;
            m_actionsPanel.TopBorder = false;
            m_actionsPanel.UseGradient = false;
            m_cancelButton.ActiveTextColor = false;
            m_cancelButton.AdvancedMode = false;
            m_cancelButton.AutoCheck = false;
            m_cancelButton.AutoScaleIcon = false;
            m_cancelButton.BackColor = System.Drawing.Color.Transparent;
            m_cancelButton.BackColorGradient = System.Drawing.Color.White;
            m_cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_cancelButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.

None;
            m_cancelButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.

None;
            m_cancelButton.BottomColorGradient = System.Drawing.Color.Empty;
            m_cancelButton.Checked = false;
            m_cancelButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_cancelButton.Description = "";
            m_cancelButton.DisabledIcon = null;
            m_cancelButton.Dock = System.Windows.Forms.DockStyle.Right;
            m_cancelButton.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            m_cancelButton.Icon = null;
            m_cancelButton.IconMouseDown = null;
            m_cancelButton.IconMouseOver = null;
            m_cancelButton.Id = null;
            m_cancelButton.IgnoreSkin = false;
            m_cancelButton.Location = new System.Drawing.Point(156, 0);
            m_cancelButton.Name = "m_cancelButton";
            m_cancelButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_cancelButton.ShowDialogIndicator = false;
            m_cancelButton.ShowMenuIndicator = false;
            m_cancelButton.ShowSettingsIndicator = false;
            m_cancelButton.Size = new System.Drawing.Size(74, 84);
            m_cancelButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.

None;
            m_cancelButton.TabIndex = 1;
            m_cancelButton.Text = "Cancel";
            m_cancelButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_cancelButton.TextAntiAlias = false;
            m_cancelButton.TextOffset = 0;
            m_cancelButton.UseOverline = false;
            m_cancelButton.UseRightLine = false;
            m_cancelButton.UseVisualStyleBackColor = true;
            m_cancelButton.Click += new System.EventHandler(OnCancelClick);
            m_applyButton.ActiveTextColor = false;
            m_applyButton.AdvancedMode = false;
            m_applyButton.AutoCheck = false;
            m_applyButton.AutoScaleIcon = false;
            m_applyButton.BackColor = System.Drawing.Color.Transparent;
            m_applyButton.BackColorGradient = System.Drawing.Color.White;
            m_applyButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_applyButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.

None;
            m_applyButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.

None;
            m_applyButton.BottomColorGradient = System.Drawing.Color.Empty;
            m_applyButton.Checked = false;
            m_applyButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_applyButton.Description = "";
            m_applyButton.DisabledIcon = null;
            m_applyButton.Dock = System.Windows.Forms.DockStyle.Right;
            m_applyButton.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
            m_applyButton.Icon = null;
            m_applyButton.IconMouseDown = null;
            m_applyButton.IconMouseOver = null;
            m_applyButton.Id = null;
            m_applyButton.IgnoreSkin = false;
            m_applyButton.Location = new System.Drawing.Point(230, 0);
            m_applyButton.Name = "m_applyButton";
            m_applyButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_applyButton.ShowDialogIndicator = false;
            m_applyButton.ShowMenuIndicator = false;
            m_applyButton.ShowSettingsIndicator = false;
            m_applyButton.Size = new System.Drawing.Size(74, 84);
            m_applyButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.

None;
            m_applyButton.TabIndex = 0;
            m_applyButton.Text = "Apply";
            m_applyButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_applyButton.TextAntiAlias = false;
            m_applyButton.TextOffset = 0;
            m_applyButton.UseOverline = false;
            m_applyButton.UseRightLine = false;
            m_applyButton.UseVisualStyleBackColor = true;
            m_applyButton.Click += new System.EventHandler(OnApplyClick);
            m_elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            m_elementHost.Location = new System.Drawing.Point(0, 60);
            m_elementHost.Name = "m_elementHost";
            m_elementHost.Size = new System.Drawing.Size(304, 387);
            m_elementHost.TabIndex = 2;
            m_elementHost.Text = "m_elementHost";
            m_elementHost.Child = null;
            m_settingsPanel.Advanced3DBorder = false;
            m_settingsPanel.BackColorGradient = System.Drawing.Color.White;
            m_settingsPanel.BottomBorder = false;
            m_settingsPanel.Controls.Add(m_autoWidthCheckBox);
            m_settingsPanel.Controls.Add(m_numericUpDownWidth);
            m_settingsPanel.Controls.Add(m_panelWidthLabel);
            m_settingsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_settingsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            m_settingsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_settingsPanel.IgnoreSkin = false;
            m_settingsPanel.IsCurrent = false;
            m_settingsPanel.Location = new System.Drawing.Point(0, 0);
            m_settingsPanel.Name = "advancedPanel1";
            m_settingsPanel.NeedPaintDeepness = false;
            m_settingsPanel.Size = new System.Drawing.Size(304, 84);
            m_settingsPanel.TabIndex = 3;
            m_settingsPanel.TopBorder = false;
            m_settingsPanel.UseGradient = false;
            m_numericUpDownWidth.DecimalPlaces = 2;
            m_numericUpDownWidth.Empty = false;
            m_numericUpDownWidth.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            m_numericUpDownWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            m_numericUpDownWidth.IsIncrementOnMouseWheel = true;
            m_numericUpDownWidth.ListIncrement = new decimal[] {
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
            m_numericUpDownWidth.ListIncrementForImperialSystem = new string[] {
            "1/16\"",
            "1/8\"",
            "1/4\"",
            "1/2\"",
            "1\"",
            "4\"",
            "12\"",
            "48\""};
            m_numericUpDownWidth.Location = new System.Drawing.Point(140, 54);
            m_numericUpDownWidth.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            m_numericUpDownWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.

Imperial;
            m_numericUpDownWidth.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            m_numericUpDownWidth.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericUpDownWidth.Name = "m_numericUpDownWidth";
            m_numericUpDownWidth.QuickMode = false;
            m_numericUpDownWidth.ReadOnly = false;
            m_numericUpDownWidth.Size = new System.Drawing.Size(148, 20);
            m_numericUpDownWidth.SizeButtons = new System.Drawing.Size(24, 20);
            m_numericUpDownWidth.TabIndex = 1;
            m_numericUpDownWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.

Left;
            m_numericUpDownWidth.UnitID = Priteza.Framework.Unit.UnitID.

Undefined;
            m_numericUpDownWidth.UseUnitsFromSettings = false;
            m_numericUpDownWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            m_numericUpDownWidth.ValueHidden = false;
            m_numericUpDownWidth.VisibleButtons = true;
            m_numericUpDownWidth.VisibleIncrementButton = true;
            m_numericUpDownWidth.VisibleUnit = true;
            m_panelWidthLabel.Location = new System.Drawing.Point(3, 54);
            m_panelWidthLabel.Name = "m_panelWidthLabel";
            m_panelWidthLabel.Size = new System.Drawing.Size(130, 20);
            m_panelWidthLabel.TabIndex = 0;
            m_panelWidthLabel.Text = "Column width";
            m_panelWidthLabel.TextAlign = System.Drawing.ContentAlignment.

MiddleRight;
            m_autoWidthCheckBox.AutoSize = true;
            m_autoWidthCheckBox.Location = new System.Drawing.Point(65, 31);
            m_autoWidthCheckBox.Name = "advancedCheckBox1";
            m_autoWidthCheckBox.Size = new System.Drawing.Size(113, 17);
            m_autoWidthCheckBox.TabIndex = 4;
            m_autoWidthCheckBox.Text = "Auto width column";
            m_autoWidthCheckBox.UseVisualStyleBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.

Font;
            ClientSize = new System.Drawing.Size(304, 531);
            Controls.Add(m_elementHost);
            Controls.Add(m_settingsPanel);
            Controls.Add(m_actionsPanel);
            Name = "ConfiguratorPropertyDialog";
            Text = "Settings";
            m_actionsPanel.ResumeLayout(false);
            m_settingsPanel.ResumeLayout(false);
            m_settingsPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
