/*
 * A dialog of four check boxes that lets a caller choose which groups to reset. The caller sets
 * the public bool properties before showing the dialog and reads them afterwards. Each property
 * passes straight through to its check box's Checked state. The constructor runs
 * InitializeComponent to build the boxes, so it must finish before any property is used.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;

namespace Priteza.MiroTo.Preferences
{
    public class ResetSettingsDialog : StandardDialog
    {
        private IContainer components = null;

        private AdvancedCheckBox m_checkBoxSettings;
        private AdvancedCheckBox m_checkBoxUI;
        private AdvancedCheckBox m_checkBoxCurrentSelection;
        private AdvancedCheckBox m_checkBoxPathes;

        public ResetSettingsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts true from InitializeComponent, as do ResetUI and ResetCurrentSelection.
        /// </summary>
        public bool ResetSettings
        {
            get
            {
                return m_checkBoxSettings.Checked;
            }
            set
            {
                m_checkBoxSettings.Checked = value;
            }
        }

        public bool ResetUI
        {
            get
            {
                return m_checkBoxUI.Checked;
            }
            set
            {
                m_checkBoxUI.Checked = value;
            }
        }

        public bool ResetCurrentSelection
        {
            get
            {
                return m_checkBoxCurrentSelection.Checked;
            }
            set
            {
                m_checkBoxCurrentSelection.Checked = value;
            }
        }

        /// <summary>
        /// Unlike the other three, this box starts unchecked.
        /// </summary>
        public bool ResetPathes
        {
            get
            {
                return m_checkBoxPathes.Checked;
            }
            set
            {
                m_checkBoxPathes.Checked = value;
            }
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// On screen the boxes run top to bottom as Settings (y 35), Current selection (58), UI
        /// (81), Pathes (104). The SetChildIndex calls leave Settings at child index 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_checkBoxSettings = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxUI = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxCurrentSelection = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxPathes = new AdvancedCheckBox();
            this.SuspendLayout();
            // 
            // m_checkBoxSettings
            // 
            this.m_checkBoxSettings.AutoSize = true;
            this.m_checkBoxSettings.Checked = true;
            this.m_checkBoxSettings.Location = new System.Drawing.Point(24, 35);
            this.m_checkBoxSettings.Name = "m_checkBoxSettings";
            this.m_checkBoxSettings.Size = new System.Drawing.Size(64, 17);
            this.m_checkBoxSettings.TabIndex = 3;
            this.m_checkBoxSettings.Text = "Settings";
            this.m_checkBoxSettings.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxUI
            // 
            this.m_checkBoxUI.AutoSize = true;
            this.m_checkBoxUI.Checked = true;
            this.m_checkBoxUI.Location = new System.Drawing.Point(24, 81);
            this.m_checkBoxUI.Name = "m_checkBoxUI";
            this.m_checkBoxUI.Size = new System.Drawing.Size(37, 17);
            this.m_checkBoxUI.TabIndex = 5;
            this.m_checkBoxUI.Text = "UI";
            this.m_checkBoxUI.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxCurrentSelection
            // 
            this.m_checkBoxCurrentSelection.AutoSize = true;
            this.m_checkBoxCurrentSelection.Checked = true;
            this.m_checkBoxCurrentSelection.Location = new System.Drawing.Point(24, 58);
            this.m_checkBoxCurrentSelection.Name = "m_checkBoxCurrentSelection";
            this.m_checkBoxCurrentSelection.Size = new System.Drawing.Size(105, 17);
            this.m_checkBoxCurrentSelection.TabIndex = 4;
            this.m_checkBoxCurrentSelection.Text = "Current selection";
            this.m_checkBoxCurrentSelection.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxPathes
            // 
            this.m_checkBoxPathes.AutoSize = true;
            this.m_checkBoxPathes.Checked = false;
            this.m_checkBoxPathes.Location = new System.Drawing.Point(24, 104);
            this.m_checkBoxPathes.Name = "m_checkBoxPathes";
            this.m_checkBoxPathes.Size = new System.Drawing.Size(105, 17);
            this.m_checkBoxPathes.TabIndex = 4;
            this.m_checkBoxPathes.Text = "Pathes";
            this.m_checkBoxPathes.UseVisualStyleBackColor = true;
            // 
            // ResetSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(220, 247);
            this.Controls.Add(this.m_checkBoxSettings);
            this.Controls.Add(this.m_checkBoxUI);
            this.Controls.Add(this.m_checkBoxCurrentSelection);
            this.Controls.Add(this.m_checkBoxPathes);
            this.Name = "ResetSettingsDialog";
            this.Text = "Reset settings";
            this.Controls.SetChildIndex(this.m_checkBoxPathes, 0);
            this.Controls.SetChildIndex(this.m_checkBoxCurrentSelection, 0);
            this.Controls.SetChildIndex(this.m_checkBoxUI, 0);
            this.Controls.SetChildIndex(this.m_checkBoxSettings, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
