namespace Priteza.MiroTo.MaterialBrowser
{
    partial class MaterialAssistantConstructor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_materialDetailsControl = new Priteza.Framework.Forms.MaterialDetailsControl();
            this.m_materialAssistantControl = new Priteza.Framework.Forms.MaterialAssistant.MaterialAssistantControl();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_materialDetailsControl);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 578);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(854, 83);
            this.m_panelBottom.TabIndex = 0;
            // 
            // m_materialDetailsControl
            // 
            this.m_materialDetailsControl.BackColor = System.Drawing.Color.Transparent;
            this.m_materialDetailsControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_materialDetailsControl.Location = new System.Drawing.Point(0, 0);
            this.m_materialDetailsControl.MaterialName = "";
            this.m_materialDetailsControl.Name = "m_materialDetailsControl";
            this.m_materialDetailsControl.Size = new System.Drawing.Size(820, 83);
            this.m_materialDetailsControl.TabIndex = 0;
            // 
            // m_materialAssistantControl
            // 
            this.m_materialAssistantControl.DetailsControl = null;
            this.m_materialAssistantControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_materialAssistantControl.Location = new System.Drawing.Point(0, 0);
            this.m_materialAssistantControl.Name = "m_materialAssistantControl";
            this.m_materialAssistantControl.Size = new System.Drawing.Size(854, 578);
            this.m_materialAssistantControl.TabIndex = 1;
            // 
            // MaterialAssistant
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_materialAssistantControl);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "MaterialAssistant";
            this.Size = new System.Drawing.Size(854, 661);
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Forms.MaterialDetailsControl m_materialDetailsControl;
        private Priteza.Framework.Forms.MaterialAssistant.MaterialAssistantControl m_materialAssistantControl;
    }
}
