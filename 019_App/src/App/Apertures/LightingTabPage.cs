/*
 * A tab page with two mutually exclusive toggle buttons that pick daylight or nightlight lighting
 * for the current document. The checked states are read from the document's current lighting mode
 * on initialization, whenever the document changes, and whenever a light, sun or physical sky
 * changes. A click flips both buttons, swaps their icons and issues a command to switch the
 * document's lighting mode if it is not already in that mode. Icons come from the skin and are
 * reloaded when the theme changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.ModuleCommunications;

namespace App.Apertures
{
  public class LightingTabPage : PritezaTabPage
  {
    private Panel m_spacePanel;
    private AdvancedButton m_buttonNightlightMode;
    private AdvancedButton m_buttonDaylightMode;
    private System.ComponentModel.IContainer components;
    private Icon m_insideLightIcon;
    private Icon m_insideLightDisabledIcon;
    private Icon m_sunIcon;
    private Icon m_sunDisabledIcon;

    public LightingTabPage()
    {
      this.InitializeComponent();
      // Keeps the buttons in step with whichever document becomes current.
      Updator.CurDocument.Change += new SelChangeHandler(this.OnChangedDocument);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.m_spacePanel = new Panel();
      this.m_buttonNightlightMode = new AdvancedButton();
      this.m_buttonDaylightMode = new AdvancedButton();
      this.SuspendLayout();
      this.m_spacePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.m_spacePanel.BackColor = Color.Transparent;
      this.m_spacePanel.Location = new Point(1, 105);
      this.m_spacePanel.Name = "m_spacePanel";
      this.m_spacePanel.Size = new Size(320, 1);
      this.m_spacePanel.TabIndex = 4;
      this.m_buttonNightlightMode.AdvancedMode = false;
      this.m_buttonNightlightMode.AutoCheck = false;
      this.m_buttonNightlightMode.BackColor = Color.Transparent;
      this.m_buttonNightlightMode.BackColorGradient = Color.White;
      this.m_buttonNightlightMode.BorderStyleLeft = BorderStyles.Normal;
      this.m_buttonNightlightMode.BorderStyleRight = BorderStyles.Normal;
      this.m_buttonNightlightMode.BottomColorGradient = Color.Empty;
      this.m_buttonNightlightMode.Checked = true;
      this.m_buttonNightlightMode.DarkShadeColor = Color.FromArgb(168, 155, 140);
      this.m_buttonNightlightMode.Description = "";
      this.m_buttonNightlightMode.DisabledIcon = (Icon) null;
      this.m_buttonNightlightMode.ForeColorGradient = Color.FromArgb(233, 229, 224);
      this.m_buttonNightlightMode.Icon = (Icon) null;
      this.m_buttonNightlightMode.IconMouseDown = (Icon) null;
      this.m_buttonNightlightMode.IconMouseOver = (Icon) null;
      this.m_buttonNightlightMode.Location = new Point(62, 8);
      this.m_buttonNightlightMode.Name = "m_buttonNightlightMode";
      this.m_buttonNightlightMode.Orientation = Orientation.Horizontal;
      this.m_buttonNightlightMode.ShowDialogIndicator = false;
      this.m_buttonNightlightMode.ShowSettingsIndicator = false;
      this.m_buttonNightlightMode.Size = new Size(100, 88);
      this.m_buttonNightlightMode.Style = ButtonStyles.Default;
      this.m_buttonNightlightMode.TabIndex = 5;
      this.m_buttonNightlightMode.Text = "Inside Lights";
      this.m_buttonNightlightMode.TextAlign = ContentAlignment.BottomCenter;
      this.m_buttonNightlightMode.TextOffset = 0;
      this.m_buttonNightlightMode.AutoScaleIcon = true;
      this.m_buttonNightlightMode.UseVisualStyleBackColor = false;
      this.m_buttonNightlightMode.Click += new EventHandler(this.OnClickInsideLights);
      this.m_buttonDaylightMode.AdvancedMode = false;
      this.m_buttonDaylightMode.AutoCheck = false;
      this.m_buttonDaylightMode.BackColor = Color.Transparent;
      this.m_buttonDaylightMode.BackColorGradient = Color.White;
      this.m_buttonDaylightMode.BorderStyleLeft = BorderStyles.Normal;
      this.m_buttonDaylightMode.BorderStyleRight = BorderStyles.Normal;
      this.m_buttonDaylightMode.BottomColorGradient = Color.Empty;
      this.m_buttonDaylightMode.Checked = false;
      this.m_buttonDaylightMode.DarkShadeColor = Color.FromArgb(168, 155, 140);
      this.m_buttonDaylightMode.Description = "";
      this.m_buttonDaylightMode.DisabledIcon = (Icon) null;
      this.m_buttonDaylightMode.ForeColorGradient = Color.FromArgb(233, 229, 224);
      this.m_buttonDaylightMode.Icon = (Icon) null;
      this.m_buttonDaylightMode.IconMouseDown = (Icon) null;
      this.m_buttonDaylightMode.IconMouseOver = (Icon) null;
      this.m_buttonDaylightMode.Location = new Point(162, 8);
      this.m_buttonDaylightMode.Name = "m_buttonDaylightMode";
      this.m_buttonDaylightMode.Orientation = Orientation.Horizontal;
      this.m_buttonDaylightMode.ShowDialogIndicator = false;
      this.m_buttonDaylightMode.ShowSettingsIndicator = false;
      this.m_buttonDaylightMode.Size = new Size(100, 88);
      this.m_buttonDaylightMode.Style = ButtonStyles.Default;
      this.m_buttonDaylightMode.TabIndex = 6;
      this.m_buttonDaylightMode.Text = "Sunlight";
      this.m_buttonDaylightMode.TextAlign = ContentAlignment.BottomCenter;
      this.m_buttonDaylightMode.TextOffset = 0;
      this.m_buttonDaylightMode.AutoScaleIcon = true;
      this.m_buttonDaylightMode.UseVisualStyleBackColor = false;
      this.m_buttonDaylightMode.Click += new EventHandler(this.OnClickDaylightMode);
      this.AutoScroll = true;
      this.Controls.Add((Control) this.m_buttonDaylightMode);
      this.Controls.Add((Control) this.m_spacePanel);
      this.Controls.Add((Control) this.m_buttonNightlightMode);
      this.Name = "LightTabPage";
      this.Size = new Size(304, 106);
      this.Controls.SetChildIndex((Control) this.m_buttonNightlightMode, 0);
      this.Controls.SetChildIndex((Control) this.m_spacePanel, 0);
      this.Controls.SetChildIndex((Control) this.m_buttonDaylightMode, 0);
      this.ResumeLayout(false);
    }

    public override WorkModes RepresentedWorkMode => WorkModes.NightlightMode;

    protected override void InitializeControl()
    {
      base.InitializeControl();
      // Icons must be loaded before SetButtonLightMode, which assigns them to the buttons.
      this.LoadIcons();
      this.SetButtonLightMode();
      Get.SkinManager.SkinThemeChanged += new EventHandler(this.OnSkinThemeChanged);
    }

    private void OnSkinThemeChanged(object sender, EventArgs e) => this.LoadIcons();

    /// <summary>
    /// Reloaded on each theme change; the buttons keep showing the earlier icon objects until
    /// UpdateButtonIcons runs again.
    /// </summary>
    private void LoadIcons()
    {
      this.m_sunDisabledIcon = Get.SkinManager.GetIconById("LevelEditor\\Sunlight_off.ico", 64);
      this.m_sunIcon = Get.SkinManager.GetIconById("LevelEditor\\Sunlight.ico", 64);
      this.m_insideLightDisabledIcon = Get.SkinManager.GetIconById("LevelEditor\\InsideLight_off.ico", 64);
      this.m_insideLightIcon = Get.SkinManager.GetIconById("LevelEditor\\InsideLight.ico", 64);
    }

    public override PanelRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
    {
      // Changes to lights, the sun or the physical sky refresh the buttons; anything else does not
      // call for a refresh.
      switch (obj)
      {
        case Light _:
          return PanelRefreshTypes.UpdateControls;
        case Sun _:
          return PanelRefreshTypes.UpdateControls;
        case PhysicalSky _:
          return PanelRefreshTypes.UpdateControls;
        default:
          return PanelRefreshTypes.NotRecommended;
      }
    }

    protected override void OnUpdateControls()
    {
      base.OnUpdateControls();
      this.SetButtonLightMode();
    }

    private void SetButtonLightMode()
    {
      // With no document the checked states stay as they are and only the icons are refreshed.
      if (Get.Document != null)
      {
        this.m_buttonDaylightMode.Checked = Get.Document.CurrentLightingMode.Type == LightingModeTypes.Daylight;
        // Nightlight is the complement of daylight, so any mode type other than Daylight checks
        // the inside-lights button.
        this.m_buttonNightlightMode.Checked = !this.m_buttonDaylightMode.Checked;
      }
      this.UpdateButtonIcons();
    }

    private void UpdateButtonIcons()
    {
      this.m_buttonDaylightMode.Icon = this.m_buttonDaylightMode.Checked ? this.m_sunIcon : this.m_sunDisabledIcon;
      this.m_buttonNightlightMode.Icon = this.m_buttonNightlightMode.Checked ? this.m_insideLightIcon : this.m_insideLightDisabledIcon;
    }

    private void OnChangedDocument() => this.SetButtonLightMode();

    private void SwitchMode()
    {
      // The target mode is read from the daylight button, so callers must set both buttons before
      // calling this.
      LightingModeTypes type = this.m_buttonDaylightMode.Checked ? LightingModeTypes.Daylight : LightingModeTypes.Nightlight;
      LightingMode lightMode = LightingMode.GetLightMode(Get.Document, type);
      // No command is issued when the document is already in the requested mode.
      if (Get.Document.CurrentLightingMode == lightMode)
        return;
      global::ApertureCommands.LightCommands.SetLightingMode(lightMode);
    }

    private void OnClickInsideLights(object sender, EventArgs e)
    {
      // A click always toggles the pair, so clicking the checked button switches to the other mode
      // rather than being ignored.
      this.m_buttonNightlightMode.Checked = !this.m_buttonNightlightMode.Checked;
      this.m_buttonDaylightMode.Checked = !this.m_buttonNightlightMode.Checked;
      this.UpdateButtonIcons();
      this.SwitchMode();
    }

    private void OnClickDaylightMode(object sender, EventArgs e)
    {
      this.m_buttonDaylightMode.Checked = !this.m_buttonDaylightMode.Checked;
      this.m_buttonNightlightMode.Checked = !this.m_buttonDaylightMode.Checked;
      this.UpdateButtonIcons();
      this.SwitchMode();
    }
  }
}
