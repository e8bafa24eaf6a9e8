using System;
using System.Windows.Forms;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    /// <summary>
    /// Common part of the settings page: puts the default or the limited set of all settings on
    /// the exporter at once.
    /// </summary>
    public class CommonSettingsControl : UserControl
    {
        private readonly Button m_buttonDefault = new Button { Text = "Default settings", Dock = DockStyle.Top };
        private readonly Button m_buttonLimited = new Button { Text = "Limited settings", Dock = DockStyle.Top };

        public CommonSettingsControl()
        {
            Controls.Add(m_buttonLimited);
            Controls.Add(m_buttonDefault);
            m_buttonDefault.Click += (sender, e) => Apply(ExporterSettings.Default);
            m_buttonLimited.Click += (sender, e) => Apply(ExporterSettings.Limited);
        }

        /// <summary>
        /// Exporter whose settings are set; assigned by the settings page after construction.
        /// </summary>
        public BraraZo Exporter { get; set; }

        private void Apply(ExporterSettings preset)
        {
            if (Exporter == null)
            {
                return;
            }
            // Each group is assigned through its property, so every panel of the page refreshes.
            Exporter.Settings.Lighting = preset.Lighting;
            Exporter.Settings.Reflection = preset.Reflection;
            Exporter.Settings.GlobalIllumination = preset.GlobalIllumination;
            Exporter.Settings.Shadows = preset.Shadows;
            Exporter.Settings.Antialiasing = preset.Antialiasing;
            Exporter.Settings.Tonemapper = preset.Tonemapper;
            Exporter.UpdateReflectionSettings();
            Exporter.UpdateShadowsSettings();
            Exporter.UpdateAntialiasingSettings(false);
            Exporter.UpdateRenderViewOnDemand();
            Exporter.DrawScene(false);
        }
    }
}
