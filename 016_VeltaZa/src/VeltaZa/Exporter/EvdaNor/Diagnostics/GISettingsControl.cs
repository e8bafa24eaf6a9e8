/*
 * Keeps three check boxes and the exporter's global illumination settings in step both ways. The
 * constructor subscribes to the settings' SettingsChanged event and loads the boxes. A change made
 * elsewhere reloads them. When the user ticks a box, all three values are written back as one
 * settings value, the render view is updated and the scene is redrawn. Dispose unsubscribes, so
 * the exporter's settings no longer reference a disposed panel.
 */
using System;
using System.Windows.Forms;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    /// <summary>
    /// Panel that mirrors the exporter's global illumination switches (HBAO, VXGI, VXGI in
    /// cubemaps). Any edit is written back at once and the scene is redrawn.
    /// </summary>
    public class GISettingsControl : UserControl
    {
        private readonly BraraZo m_exporter;
        /// <summary>
        /// True only while RefreshSettings sets the boxes. It marks a reload in progress, so
        /// OnCheckedChanged ignores the changes that the reload itself raises.
        /// </summary>
        private bool m_isInitialized;
        private readonly CheckBox m_checkBoxHbaoIsEnabled = new CheckBox { Text = "HBAO", Dock = DockStyle.Top };
        private readonly CheckBox m_checkBoxVxgiIsEnabled = new CheckBox { Text = "VXGI", Dock = DockStyle.Top };
        private readonly CheckBox m_checkBoxVxgiInCubemaps = new CheckBox { Text = "VXGI in cubemaps", Dock = DockStyle.Top };

        public GISettingsControl(BraraZo exporter)
        {
            // Controls docked to the top stack in reverse order of adding, so HBAO, added last,
            // shows at the top.
            Controls.Add(m_checkBoxVxgiInCubemaps);
            Controls.Add(m_checkBoxVxgiIsEnabled);
            Controls.Add(m_checkBoxHbaoIsEnabled);
            Height = 75;
            m_exporter = exporter;
            m_exporter.Settings.SettingsChanged += OnSettingsChanged;
            m_checkBoxHbaoIsEnabled.CheckedChanged += OnCheckedChanged;
            m_checkBoxVxgiIsEnabled.CheckedChanged += OnCheckedChanged;
            m_checkBoxVxgiInCubemaps.CheckedChanged += OnCheckedChanged;
            RefreshSettings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_exporter.Settings.SettingsChanged -= OnSettingsChanged;
            }
            base.Dispose(disposing);
        }

        private void OnSettingsChanged(object sender, EventArgs e)
        {
            RefreshSettings();
        }

        private void RefreshSettings()
        {
            m_isInitialized = true;
            GlobalIlluminationSettings settings = m_exporter.Settings.GlobalIllumination;
            m_checkBoxHbaoIsEnabled.Checked = settings.HbaoIsEnabled;
            m_checkBoxVxgiIsEnabled.Checked = settings.VxgiIsEnabled;
            m_checkBoxVxgiInCubemaps.Checked = settings.VxgiInCubemaps;
            m_isInitialized = false;
        }

        /// <summary>
        /// Whichever box changed, all three values are read from the boxes, so one handler serves
        /// every box.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
            {
                return;
            }
            GlobalIlluminationSettings settings = m_exporter.Settings.GlobalIllumination;
            settings.HbaoIsEnabled = m_checkBoxHbaoIsEnabled.Checked;
            settings.VxgiIsEnabled = m_checkBoxVxgiIsEnabled.Checked;
            settings.VxgiInCubemaps = m_checkBoxVxgiInCubemaps.Checked;
            // The settings are a struct, so the edited copy is assigned back.
            m_exporter.Settings.GlobalIllumination = settings;
            m_exporter.UpdateRenderViewOnDemand();
            m_exporter.DrawScene(false);
        }
    }
}
