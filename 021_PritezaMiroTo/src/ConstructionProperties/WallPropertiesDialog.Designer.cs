using Priteza.Framework.Skin.Controls;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Framework;

namespace Priteza.MiroTo.ConstructionProperties
{
    partial class WallPropertiesDialog
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private AdvancedButton m_buttonApplyToAll;
        private BuildingMaterialPropertiesControl m_buildingMaterialControl;
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_buttonApplyToAll = new AdvancedButton();
            this.m_buildingMaterialControl = new BuildingMaterialPropertiesControl();
            this.SuspendLayout();
            // 
            // m_buttonApplyToAll
            // 
            this.m_buttonApplyToAll.AdvancedMode = false;
            this.m_buttonApplyToAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonApplyToAll.AutoCheck = false;
            this.m_buttonApplyToAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonApplyToAll.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonApplyToAll.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonApplyToAll.Checked = false;
            this.m_buttonApplyToAll.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonApplyToAll.Description = "Apply to all walls";
            this.m_buttonApplyToAll.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonApplyToAll.DisabledIcon = null;
            this.m_buttonApplyToAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonApplyToAll.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonApplyToAll.Icon = null;
            this.m_buttonApplyToAll.Location = new System.Drawing.Point(508, 6);
            this.m_buttonApplyToAll.Name = "m_buttonApplyToAll";
            this.m_buttonApplyToAll.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonApplyToAll.ShowDialogIndicator = false;
            this.m_buttonApplyToAll.ShowSettingsIndicator = false;
            this.m_buttonApplyToAll.Size = new System.Drawing.Size(74, 74);
            this.m_buttonApplyToAll.Style = ButtonStyles.Normal;
            this.m_buttonApplyToAll.TabIndex = 1;
            this.m_buttonApplyToAll.Text = "Apply to All";
            this.m_buttonApplyToAll.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonApplyToAll.TextOffset = 0;
            this.m_buttonApplyToAll.Click += new System.EventHandler(this.button1_Click);
            // 
            // m_buildingMaterialControl
            // 
            this.m_buildingMaterialControl.AutoSize = true;
            this.m_buildingMaterialControl.CenterControls = false;
            this.m_buildingMaterialControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_buildingMaterialControl.Location = new System.Drawing.Point(0, 0);
            this.m_buildingMaterialControl.Name = "m_buildingMaterialControl";
            this.m_buildingMaterialControl.ShowSurfaceMaterial = false;
            this.m_buildingMaterialControl.Size = new System.Drawing.Size(538, 283);
            this.m_buildingMaterialControl.TabIndex = 0;
            // 
            // WallPropertiesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(538, 450);
            this.BottomPanel.Controls.Add(this.m_buttonApplyToAll);
            this.Controls.Add(this.m_buildingMaterialControl);
            this.Name = "WallPropertiesDialog";
            this.Text = "Properties";
            this.Controls.SetChildIndex(this.m_buildingMaterialControl, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
