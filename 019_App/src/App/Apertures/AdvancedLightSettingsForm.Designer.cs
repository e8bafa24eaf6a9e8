using System;
using System.Collections.Generic;
using System.ComponentModel;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace App.Apertures
{
    public class AdvancedLightSettingsForm : PritezaDialog
    {
        private List<ICommonLightPropertiesProvider> m_lightsToEdit;
        private System.ComponentModel.IContainer components;
        private AdvancedLightSettingsControl m_advancedLightSettingsControl;

        public AdvancedLightSettingsForm()
        {
            InitializeComponent();
            Controls.Add(m_advancedLightSettingsControl);
            InitializeEvents();
            VisibleChanged += OnVisibleChanged;
            Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
        }

        private ICommonLightPropertiesProvider LightToEdit { get; set; }

        public void SetLightToEdit(ICommonLightPropertiesProvider p_light)
        {
            LightToEdit = p_light;
        }

        public void SetLightsToEdit(List<ICommonLightPropertiesProvider> p_lights)
        {
            m_lightsToEdit = p_lights;
        }

        private void OnVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                m_advancedLightSettingsControl.DetachController();
                m_advancedLightSettingsControl.Controller = new BasicLightController(Get.PritezaSettings.ActivePhotoTuningRenderer);
                if (LightToEdit != null)
                {
                    m_advancedLightSettingsControl.EditLights(new List<ICommonLightPropertiesProvider> { LightToEdit });
                    return;
                }
                if (m_lightsToEdit != null)
                {
                    m_advancedLightSettingsControl.EditLights(m_lightsToEdit);
                    return;
                }
                m_advancedLightSettingsControl.EditCurrentLight();
                return;
            }
            m_advancedLightSettingsControl.DetachController();
        }

        private void InitializeEvents()
        {
            SubscribeToApplicationEvents();
        }

        private void SubscribeToApplicationEvents()
        {
            Get.DocumentManager.OnNewMainDocumentCreated += OnNewMainDocumentCreated;
            Get.UIManager.ApplicationMinimized += OnApplicationMinimized;
        }

        private void OnApplicationMinimized(object sender, EventArgs e)
        {
            Hide();
        }

        private void OnNewMainDocumentCreated()
        {
            Hide();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            base.OnClosing(e);
            Hide();
            LightToEdit = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_advancedLightSettingsControl = new AdvancedLightSettingsControl();
            this.SuspendLayout();
            // 
            // m_advancedLightSettingsControl
            // 
            m_advancedLightSettingsControl.Controller = null;
            m_advancedLightSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            m_advancedLightSettingsControl.Location = new System.Drawing.Point(0, 0);
            m_advancedLightSettingsControl.Name = "m_advancedLightSettingsControl";
            m_advancedLightSettingsControl.Size = new System.Drawing.Size(558, 550);
            m_advancedLightSettingsControl.TabIndex = 0;
            // 
            // AdvancedLightSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 550);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AdvancedLightSettingsForm";
            this.Text = "Light Properties";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
