/*
 * Keeps two drop-down lists and the exporter's shadow settings in step both ways: the technique
 * list offers Hard, PCF and PCSS, and the quality list offers every value of the Poisson quality
 * enum. Changes made elsewhere arrive through SettingsChanged and reload the lists. A user's
 * selection writes both values back as one settings value, applies the shadow settings, updates
 * the render view and redraws the scene. Dispose unsubscribes from the event.
 */
using System;
using System.Windows.Forms;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    /// <summary>
    /// Panel that mirrors the exporter's shadow technique and Poisson quality. Any edit is written
    /// back at once and the scene is redrawn.
    /// </summary>
    public class ShadowSettingsControl : UserControl
    {
        private readonly BraraZo m_exporter;
        /// <summary>
        /// Set only while RefreshSettings selects items, so the selection events that the reload
        /// raises are not written back.
        /// </summary>
        private bool m_isInitialized;
        private readonly ComboBox m_comboBoxTechnique = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly ComboBox m_comboBoxPoissonQuality = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };

        public ShadowSettingsControl(BraraZo exporter)
        {
            // Only these three techniques are listed, while the quality list below takes every
            // value of its enum.
            m_comboBoxTechnique.Items.AddRange(new object[] { ShadowTechniqueType.Hard, ShadowTechniqueType.PCF, ShadowTechniqueType.PCSS });
            foreach (ShadowPoissonQuality quality in Enum.GetValues(typeof(ShadowPoissonQuality)))
            {
                m_comboBoxPoissonQuality.Items.Add(quality);
            }
            Controls.Add(m_comboBoxPoissonQuality);
            Controls.Add(m_comboBoxTechnique);
            Height = 50;
            m_exporter = exporter;
            m_exporter.Settings.SettingsChanged += OnSettingsChanged;
            m_comboBoxTechnique.SelectedIndexChanged += OnSelectedIndexChanged;
            m_comboBoxPoissonQuality.SelectedIndexChanged += OnSelectedIndexChanged;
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
            ShadowSettings settings = m_exporter.Settings.Shadows;
            m_comboBoxTechnique.SelectedItem = settings.Technique;
            m_comboBoxPoissonQuality.SelectedItem = settings.PoissonQuality;
            m_isInitialized = false;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_isInitialized)
            {
                return;
            }
            ShadowSettings settings = m_exporter.Settings.Shadows;
            // Both values are read from the lists, so a change to either list writes both.
            settings.Technique = (ShadowTechniqueType)m_comboBoxTechnique.SelectedItem;
            settings.PoissonQuality = (ShadowPoissonQuality)m_comboBoxPoissonQuality.SelectedItem;
            // The edited value is assigned back through the property, and UpdateShadowsSettings
            // runs before the render view is updated and the scene is redrawn.
            m_exporter.Settings.Shadows = settings;
            m_exporter.UpdateShadowsSettings();
            m_exporter.UpdateRenderViewOnDemand();
            m_exporter.DrawScene(false);
        }
    }
}
