/*
 * Reads the visual-effects settings from the current user settings and the active document, shows
 * them on a view, and writes the view's edits back. Init hooks the static setting-changed event
 * and builds the view. UpdateAll then fills every section of the view while
 * IsEventsHandlingSuspended is set, so any on/off toggle submitted during that refresh is dropped.
 * The slider values for shadow density, GI intensity and exposure go to both the user settings and
 * the document.
 */
using System;
using static Priteza.Framework.Get;
using SettingChangedEventArgs = Priteza.Framework.Settings.SettingChangedEventArgs;

namespace Priteza.Framework.UI.ToolBars
{
  /// <summary>
  /// What the visualisation settings presenter shows on and reads from its view.
  /// </summary>
  public interface IVisualizationSettingsView
  {
    void InitView();

    bool IsVisible();

    void UpdateExposureCorrection(float value);

    void UpdateShadowsView(bool shadowsEnabled, bool isViewEnabled, int shadowDensityPercentage);

    void UpdateGIView(bool isGIEnabled, bool isGIAvailable, int giIntensityPercentage);

    void UpdateCommonView(bool areVisualEffectsEnabled, bool isReflectionEnabled);
  }

  internal class VisualizationSettingsPresenter
  {
    private readonly IVisualizationSettingsView view;

    public VisualizationSettingsPresenter(IVisualizationSettingsView view)
    {
      this.view = view;
    }

    /// <summary>
    /// Set to true only for the length of UpdateAll. The four boolean Submit methods return without
    /// writing while it is set.
    /// </summary>
    public bool IsEventsHandlingSuspended { get; private set; }

    public void Init()
    {
      // The static event keeps a reference to this presenter through the handler for as long as
      // the subscription lasts.
      PritezaSettings.SettingChanged += new EventHandler<SettingChangedEventArgs>(this.OnSettingChanged);
      this.view.InitView();
    }

    private void OnSettingChanged(object sender, SettingChangedEventArgs e) => this.view.IsVisible();

    public void UpdateAll()
    {
      this.IsEventsHandlingSuspended = true;
      bool enableVisualizationEffects = PritezaSettings.CurrentUserSettings.EnableVisualizationEffects;
      bool isReflectionEnabled = PritezaSettings.CurrentUserSettings.IsReflectionEnabled;
      int imageQuality = (int) PritezaSettings.CurrentUserSettings.ImageQuality;
      bool isShadowEnabled = PritezaSettings.CurrentUserSettings.IsShadowEnabled;
      // The document stores density as a fraction; the view gets a truncated whole percent, so
      // 0.456 becomes 45.
      int shadowValue = (int) (Get.Document.ShadowDensity * 100.0);
      float correctionValue = Get.Document.ExposureCorrection;
      this.view.UpdateExposureCorrection(correctionValue);
      int availableValue;
      // GI counts as available only when RenderingMode is positive and
      // IsGlobalIlluminationAvailable is true; both null and false give unavailable.
      if (PritezaSettings.CurrentUserSettings.RenderingMode > (short) 0)
      {
        bool? nullable = PritezaSettings.CurrentUserSettings.IsGlobalIlluminationAvailable;
        availableValue = nullable.HasValue ? (nullable.GetValueOrDefault() ? 1 : 0) : 0;
      }
      else
        availableValue = 0;
      bool isGIAvailable = availableValue != 0;
      // GI shows as enabled only when rendering mode, availability and the user flag all allow it.
      // With RenderingMode 0, for example, it reads false even if IsGlobalIlluminationEnabled is
      // true.
      int isGIEnabled = PritezaSettings.CurrentUserSettings.RenderingMode <= (short) 0 || !isGIAvailable ? 0 : (PritezaSettings.CurrentUserSettings.IsGlobalIlluminationEnabled ? 1 : 0);
      int GIValue = (int) (Get.Document.GlobalIllumination * 100.0);
      // The shadows section's enabled flag is passed as true in every case.
      this.view.UpdateShadowsView(isShadowEnabled, true, shadowValue);
      this.view.UpdateGIView(isGIEnabled != 0, isGIAvailable, GIValue);
      this.view.UpdateCommonView(enableVisualizationEffects, isReflectionEnabled);
      this.IsEventsHandlingSuspended = false;
    }

    public void SubmitVisualEffectsEnabled(bool isEnabled)
    {
      if (this.IsEventsHandlingSuspended)
        return;
      PritezaSettings.CurrentUserSettings.EnableVisualizationEffects = isEnabled;
    }

    public void SubmitReflectionEnabled(bool isEnabled)
    {
      if (this.IsEventsHandlingSuspended)
        return;
      PritezaSettings.CurrentUserSettings.IsReflectionEnabled = isEnabled;
    }

    public void SubmitShadowsEnabled(bool isEnabled)
    {
      if (this.IsEventsHandlingSuspended)
        return;
      PritezaSettings.CurrentUserSettings.IsShadowEnabled = isEnabled;
    }

    public void SubmitGIenabled(bool isEnabled)
    {
      if (this.IsEventsHandlingSuspended)
        return;
      PritezaSettings.CurrentUserSettings.IsGlobalIlluminationEnabled = isEnabled;
    }

    public void SubmitShadowDensityValue(int value)
    {
      try
      {
        // With effects or shadows switched off, setting-changed notifications are suspended so the
        // density is stored quietly. The finally block resumes them even when nothing was
        // suspended. A value of 45 is stored as 0.45.
        if (!PritezaSettings.CurrentUserSettings.EnableVisualizationEffects || !PritezaSettings.CurrentUserSettings.IsShadowEnabled)
          PritezaSettings.CurrentUserSettings.SuspendSettingChanged();
        PritezaSettings.CurrentUserSettings.ShadowDensity = (double) value / 100.0;
        Get.Document.ShadowDensity = (double) value / 100.0;
      }
      finally
      {
        PritezaSettings.CurrentUserSettings.ResumeSettingChanged();
      }
    }

    public void SubmitGIIntensityValue(double value)
    {
      try
      {
        // Same suspension rule as shadow density, but the value is stored as given, without the
        // percent-to-fraction scaling.
        if (!PritezaSettings.CurrentUserSettings.EnableVisualizationEffects || !PritezaSettings.CurrentUserSettings.IsGlobalIlluminationEnabled)
          PritezaSettings.CurrentUserSettings.SuspendSettingChanged();
        PritezaSettings.CurrentUserSettings.GIIntensity = (double) value;
        Get.Document.GlobalIllumination = (double) value;
      }
      finally
      {
        PritezaSettings.CurrentUserSettings.ResumeSettingChanged();
      }
    }

    /// <summary>
    /// Unlike the toggle methods, this does not consult IsEventsHandlingSuspended.
    /// </summary>
    public void SubmitExposureCorrectionValue(float value)
    {
      PritezaSettings.CurrentUserSettings.ExposureCorrection = value;
      Get.Document.ExposureCorrection = value;
    }
  }
}
