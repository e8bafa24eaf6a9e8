using Priteza.Framework.Skin.Controls;

namespace ApertureCommands
{
    partial class ScriptCommanderForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer m_splitContainerLeftRight;
        private System.Windows.Forms.SplitContainer m_splitContainerRightUpDown;
        private ScriptsExplorer ScriptExplorer;
        private ScriptEditor ScriptEditor;
        private ErrorListControl m_errorControl;
        private System.Windows.Forms.Panel m_panelMainToolBar;
        private AdvancedButton m_buttonRun;
        private AdvancedButton m_buttonSave;

        private void InitializeComponent()
        {
            this.m_splitContainerLeftRight = new System.Windows.Forms.SplitContainer();
            this.ScriptExplorer = new ScriptsExplorer();
            this.m_splitContainerRightUpDown = new System.Windows.Forms.SplitContainer();
            this.ScriptEditor = new ScriptEditor();
            this.m_errorControl = new ErrorListControl();
            this.m_panelMainToolBar = new System.Windows.Forms.Panel();
            this.m_buttonSave = new AdvancedButton();
            this.m_buttonRun = new AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerLeftRight)).BeginInit();
            this.m_splitContainerLeftRight.Panel1.SuspendLayout();
            this.m_splitContainerLeftRight.Panel2.SuspendLayout();
            this.m_splitContainerLeftRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerRightUpDown)).BeginInit();
            this.m_splitContainerRightUpDown.Panel1.SuspendLayout();
            this.m_splitContainerRightUpDown.Panel2.SuspendLayout();
            this.m_splitContainerRightUpDown.SuspendLayout();
            this.m_panelMainToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainerLeftRight
            // 
            this.m_splitContainerLeftRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainerLeftRight.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_splitContainerLeftRight.Location = new System.Drawing.Point(0, 30);
            this.m_splitContainerLeftRight.Name = "m_splitContainerLeftRight";
            this.m_splitContainerLeftRight.Panel1.Controls.Add(this.ScriptExplorer);
            this.m_splitContainerLeftRight.Panel2.Controls.Add(this.m_splitContainerRightUpDown);
            this.m_splitContainerLeftRight.Size = new System.Drawing.Size(666, 394);
            this.m_splitContainerLeftRight.SplitterDistance = 165;
            this.m_splitContainerLeftRight.TabIndex = 0;
            // 
            // ScriptExplorer
            // 
            this.ScriptExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScriptExplorer.Location = new System.Drawing.Point(0, 0);
            this.ScriptExplorer.Name = "m_scriptsExplorer";
            this.ScriptExplorer.Size = new System.Drawing.Size(165, 394);
            this.ScriptExplorer.TabIndex = 0;
            // 
            // m_splitContainerRightUpDown
            // 
            this.m_splitContainerRightUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainerRightUpDown.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.m_splitContainerRightUpDown.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainerRightUpDown.Name = "m_splitContainerRightUpDown";
            this.m_splitContainerRightUpDown.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_splitContainerRightUpDown.Panel1.Controls.Add(this.ScriptEditor);
            this.m_splitContainerRightUpDown.Panel2.Controls.Add(this.m_errorControl);
            this.m_splitContainerRightUpDown.Size = new System.Drawing.Size(497, 394);
            this.m_splitContainerRightUpDown.SplitterDistance = 275;
            this.m_splitContainerRightUpDown.TabIndex = 0;
            // 
            // ScriptEditor
            // 
            this.ScriptEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScriptEditor.Location = new System.Drawing.Point(0, 0);
            this.ScriptEditor.Name = "m_scriptEditor";
            this.ScriptEditor.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.ScriptEditor.Size = new System.Drawing.Size(497, 275);
            this.ScriptEditor.TabIndex = 0;
            // 
            // m_errorControl
            // 
            this.m_errorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_errorControl.Location = new System.Drawing.Point(0, 0);
            this.m_errorControl.Name = "m_errorDescriptionControl";
            this.m_errorControl.Size = new System.Drawing.Size(497, 115);
            this.m_errorControl.TabIndex = 0;
            // 
            // m_panelMainToolBar
            // 
            this.m_panelMainToolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelMainToolBar.Controls.Add(this.m_buttonSave);
            this.m_panelMainToolBar.Controls.Add(this.m_buttonRun);
            this.m_panelMainToolBar.Location = new System.Drawing.Point(0, 0);
            this.m_panelMainToolBar.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelMainToolBar.Name = "m_panelMainToolBar";
            this.m_panelMainToolBar.Size = new System.Drawing.Size(666, 27);
            this.m_panelMainToolBar.TabIndex = 1;
            // 
            // m_buttonSave
            // 
            this.m_buttonSave.AdvancedMode = true;
            this.m_buttonSave.AutoCheck = false;
            this.m_buttonSave.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSave.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSave.BorderStyleLeft = BorderStyles.None;
            this.m_buttonSave.BorderStyleRight = BorderStyles.None;
            this.m_buttonSave.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSave.Checked = false;
            this.m_buttonSave.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSave.Description = "";
            this.m_buttonSave.DisabledIcon = null;
            this.m_buttonSave.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonSave.Icon = null;
            this.m_buttonSave.IconMouseDown = null;
            this.m_buttonSave.IconMouseOver = null;
            this.m_buttonSave.Location = new System.Drawing.Point(38, 3);
            this.m_buttonSave.Name = "m_buttonSave";
            this.m_buttonSave.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSave.ShowDialogIndicator = false;
            this.m_buttonSave.ShowSettingsIndicator = false;
            this.m_buttonSave.Size = new System.Drawing.Size(27, 20);
            this.m_buttonSave.Style = ButtonStyles.Flat;
            this.m_buttonSave.TabIndex = 1;
            this.m_buttonSave.TextOffset = 0;
            this.m_buttonSave.UseVisualStyleBackColor = false;
            this.m_buttonSave.Click += new System.EventHandler(this.OnButtonSave_Click);
            // 
            // m_buttonRun
            // 
            this.m_buttonRun.AdvancedMode = true;
            this.m_buttonRun.AutoCheck = false;
            this.m_buttonRun.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRun.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRun.BorderStyleLeft = BorderStyles.None;
            this.m_buttonRun.BorderStyleRight = BorderStyles.None;
            this.m_buttonRun.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRun.Checked = false;
            this.m_buttonRun.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRun.Description = "";
            this.m_buttonRun.DisabledIcon = null;
            this.m_buttonRun.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRun.Icon = null;
            this.m_buttonRun.IconMouseDown = null;
            this.m_buttonRun.IconMouseOver = null;
            this.m_buttonRun.Location = new System.Drawing.Point(3, 4);
            this.m_buttonRun.Name = "m_buttonRun";
            this.m_buttonRun.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRun.ShowDialogIndicator = false;
            this.m_buttonRun.ShowSettingsIndicator = false;
            this.m_buttonRun.Size = new System.Drawing.Size(27, 20);
            this.m_buttonRun.Style = ButtonStyles.Flat;
            this.m_buttonRun.TabIndex = 0;
            this.m_buttonRun.TextOffset = 0;
            this.m_buttonRun.UseVisualStyleBackColor = false;
            this.m_buttonRun.Click += new System.EventHandler(this.OnButtonRun_Click);
            // 
            // ScriptCommanderForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(666, 424);
            this.Controls.Add(this.m_panelMainToolBar);
            this.Controls.Add(this.m_splitContainerLeftRight);
            this.Name = "ScriptCommanderForm";
            this.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.Text = "Script Commander";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnSciptCommanderForm_FormClosing);
            this.m_splitContainerLeftRight.Panel1.ResumeLayout(false);
            this.m_splitContainerLeftRight.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerLeftRight)).EndInit();
            this.m_splitContainerLeftRight.ResumeLayout(false);
            this.m_splitContainerRightUpDown.Panel1.ResumeLayout(false);
            this.m_splitContainerRightUpDown.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerRightUpDown)).EndInit();
            this.m_splitContainerRightUpDown.ResumeLayout(false);
            this.m_panelMainToolBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
