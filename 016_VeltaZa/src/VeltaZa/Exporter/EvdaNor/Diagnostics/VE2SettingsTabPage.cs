/*
 * Builds a settings tab with a common settings control docked at the top and, below it, an
 * accordion of six collapsible sections: lighting, reflection, GI, tonemapper, anti-aliasing and
 * shadows. Each section comes from a static factory that puts a settings control in a scrolling
 * panel and makes that panel the content of an Expander. ExpanderHelper then gives the Expander a
 * clickable label header. Every settings control receives the exporter, and only the lighting one
 * also receives the scene.
 */
using System.Windows.Forms;
using Priteza.Framework.UI;
using Priteza.JALRILIO.Scene;
using VeltaZa.Exporter.EvdaNor.Diagnostics;
using VeltaZa.Exporter.EvdaNor.Properties;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    using Scene = Priteza.JALRILIO.Scene.Scene;
    /// <summary>
    /// Derives from PritezaTabPage; all child controls are created in code.
    /// </summary>
    public class VE2SettingsTabPage : PritezaTabPage
    {
        public VE2SettingsTabPage(BraraZo exporter, Scene scene)
        {
            InitializeComponent();
            // Assigned after InitializeComponent, because that is where the common settings
            // control is created.
            m_commonSettingsControl.Exporter = exporter;
            // Sections are added to the accordion in this order.
            Accordion accordion = new Accordion { Dock = DockStyle.Fill };
            accordion.Add(CreateLightingControl(exporter, scene));
            accordion.Add(CreateReflectionControl(exporter));
            accordion.Add(CreateGIControl(exporter));
            accordion.Add(CreateTonemapperControl(exporter));
            accordion.Add(CreateAntialiasingControl(exporter));
            accordion.Add(CreateShadowsControl(exporter));

            //add the accordion to the panel - using this process container is filled fully
            m_panelAccordion.Controls.Add(accordion);        
        }
        #region Private Static Method
        /// <summary>
        /// The header must be set before Content, because the Content setter reads header.Height to
        /// size the expander and position the panel. With these images, the label shows
        /// Resources.Collapse while expanded and Resources.Expand while collapsed, following the
        /// helper's StateChanged handler.
        /// </summary>
        private static Expander CreateLightingControl(BraraZo exporter, Scene scene)
        {
            Expander lightingExpander = new Expander
            {
                BorderStyle = BorderStyle.FixedSingle
            };
            ExpanderHelper.CreateLabelHeader(lightingExpander, "Lighting", System.Drawing.SystemColors.ActiveBorder,
                Resources.Collapse, Resources.Expand);
            // AutoScroll lets the panel scroll when the settings control is larger than the area
            // the expander gives it.
            Panel panelLighting = new Panel {Dock = DockStyle.Fill, AutoScroll=true};
            LightingSettingsControl console = new LightingSettingsControl(exporter, scene);
            // Font-based auto scaling compares this baseline with the control's current font, so
            // changing it changes the scaled size of the section's content.
            console.AutoScaleDimensions = new System.Drawing.SizeF(6.3F, 13F);
            console.AutoScaleMode = AutoScaleMode.Font;
            panelLighting.Controls.Add(console);
            lightingExpander.Content = panelLighting;
            return lightingExpander;
        }

        /// <summary>
        /// Same pattern as the lighting section, but the settings control takes only the exporter.
        /// </summary>
        private static Expander CreateReflectionControl(BraraZo exporter)
        {
            Expander reflectionExpander = new Expander
            {
                BorderStyle = BorderStyle.FixedSingle
            };
            ExpanderHelper.CreateLabelHeader(reflectionExpander, "Reflection",
                System.Drawing.SystemColors.ActiveBorder, Resources.Collapse, Resources.Expand);
            Panel panelReflection = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            ReflectionSettingsControl reflectionSettingsControl = new ReflectionSettingsControl(exporter);
            reflectionSettingsControl.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            reflectionSettingsControl.AutoScaleMode = AutoScaleMode.Font;
            panelReflection.Controls.Add(reflectionSettingsControl);
            reflectionExpander.Content = panelReflection;
            return reflectionExpander;
        }

        private static Expander CreateGIControl(BraraZo exporter)
        {
            Expander giExpander = new Expander
            {
                BorderStyle = BorderStyle.FixedSingle
            };
            ExpanderHelper.CreateLabelHeader(giExpander, "GI",
                System.Drawing.SystemColors.ActiveBorder, Resources.Collapse, Resources.Expand);
            Panel panelGI = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            GISettingsControl giSettingsPage = new GISettingsControl(exporter);
            giSettingsPage.AutoScaleDimensions = new System.Drawing.SizeF(6.3F, 13F);
            giSettingsPage.AutoScaleMode = AutoScaleMode.Font;
            panelGI.Controls.Add(giSettingsPage);
            giExpander.Content = panelGI;
            return giExpander;
        }

        /// <summary>
        /// Built the same way as the other sections; only the header text and the settings control
        /// type differ.
        /// </summary>
        private static Expander CreateTonemapperControl(BraraZo exporter)
        {
            Expander tonemapperExpander = new Expander
            {
                BorderStyle = BorderStyle.FixedSingle
            };
            ExpanderHelper.CreateLabelHeader(tonemapperExpander, "Tonemapper",
                System.Drawing.SystemColors.ActiveBorder, Resources.Collapse, Resources.Expand);
            Panel panelTonemapper = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            TonemapperSettingsControl tonemapperSettingsControl = new TonemapperSettingsControl(exporter);
            tonemapperSettingsControl.AutoScaleDimensions = new System.Drawing.SizeF(6.1F, 13F);
            tonemapperSettingsControl.AutoScaleMode = AutoScaleMode.Font;
            panelTonemapper.Controls.Add(tonemapperSettingsControl);
            tonemapperExpander.Content = panelTonemapper;
            return tonemapperExpander;
        }

        private static Expander CreateAntialiasingControl(BraraZo exporter)
        {
            Expander antialiasingExpander = new Expander
            {
                BorderStyle = BorderStyle.FixedSingle
            };
            ExpanderHelper.CreateLabelHeader(antialiasingExpander, "Anti-Aliasing",
                System.Drawing.SystemColors.ActiveBorder, Resources.Collapse, Resources.Expand);
            Panel panelAntialiasing = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            AntialiasingSettingsControl antialiasingSettingsControl = new AntialiasingSettingsControl(exporter);
            antialiasingSettingsControl.AutoScaleDimensions = new System.Drawing.SizeF(6.3F, 13F);
            antialiasingSettingsControl.AutoScaleMode = AutoScaleMode.Font;
            panelAntialiasing.Controls.Add(antialiasingSettingsControl);
            antialiasingExpander.Content = panelAntialiasing;
            return antialiasingExpander;
        }

        /// <summary>
        /// Last section added, built the same way as the others.
        /// </summary>
        private static Expander CreateShadowsControl(BraraZo exporter)
        {
            Expander shadowsExpander = new Expander
            {
                BorderStyle = BorderStyle.FixedSingle
            };
            ExpanderHelper.CreateLabelHeader(shadowsExpander, "Shadows",
                System.Drawing.SystemColors.ActiveBorder, Resources.Collapse, Resources.Expand);
            Panel panelShadows = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            ShadowSettingsControl shadowSettingsControl = new ShadowSettingsControl(exporter);
            shadowSettingsControl.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            shadowSettingsControl.AutoScaleMode = AutoScaleMode.Font;
            panelShadows.Controls.Add(shadowSettingsControl);
            shadowsExpander.Content = panelShadows;
            return shadowsExpander;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Disposes the designer container if one was created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// The two child index calls leave the accordion panel at index 0 and the common settings
        /// control at index 1. Docking handles higher indexes first, so the Top-docked control
        /// takes its 170-pixel strip before the Fill panel takes the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_commonSettingsControl = new CommonSettingsControl();
            this.m_panelAccordion = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_commonSettingsControl
            // 
            this.m_commonSettingsControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_commonSettingsControl.Location = new System.Drawing.Point(0, 0);
            this.m_commonSettingsControl.Name = "m_commonSettingsControl";
            this.m_commonSettingsControl.Size = new System.Drawing.Size(400, 170);
            this.m_commonSettingsControl.TabIndex = 2;
            // 
            // m_panelAccordion
            // 
            this.m_panelAccordion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelAccordion.Location = new System.Drawing.Point(0, 83);
            this.m_panelAccordion.Name = "m_panelAccordion";
            this.m_panelAccordion.Size = new System.Drawing.Size(400, 705);
            this.m_panelAccordion.TabIndex = 3;
            // 
            // VE2SettingsTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_panelAccordion);
            this.Controls.Add(this.m_commonSettingsControl);
            this.Name = "VE2SettingsTabPage";
            this.Size = new System.Drawing.Size(400, 788);
            this.Controls.SetChildIndex(this.m_commonSettingsControl, 0);
            this.Controls.SetChildIndex(this.m_panelAccordion, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Fields
        private System.ComponentModel.IContainer components;
        private CommonSettingsControl m_commonSettingsControl;
        /// <summary>
        /// Host for the accordion, which the constructor adds after InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Panel m_panelAccordion;
        #endregion
    }
}
