/*
 * Lets the user choose where sanitary layout templates are created: the project folder, a selected
 * folder, or both. The choice is exposed through three read-only properties. The path text box and
 * browse button follow the selected-folder box. The Create button stays enabled only while at
 * least one box is checked, and this is rechecked whenever the dialog's visibility changes. Create
 * reuses the base dialog's OK handling, and InitForm pre-fills the path from PritezaSettings or
 * falls back to the process's current directory.
 */
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.ProjectBrowser
{
    public class CreateSanitaryLayoutTemplateDialog : PritezaDialog 
    {
        #region PROPERTIES
        public bool CreateInProjectFolder => m_checkBoxProjectFolder.Checked;
        public bool CreateInSelectedFolder => m_checkBoxSelectedFolder.Checked;
        public string SelectedFolderPath => m_textBoxSelectedDirectory.Text;
        #endregion

        #region INIT

        public CreateSanitaryLayoutTemplateDialog()
        {
            InitializeComponent();

            // The CheckedChanged handlers are already wired here, so setting the project box to
            // true runs m_PathProject_CheckedChanged. The selected box starts unchecked, so its
            // handler may not fire, which is why the path controls are disabled explicitly.
            m_checkBoxProjectFolder.Checked = true;
            m_checkBoxSelectedFolder.Checked = false;
            m_textBoxSelectedDirectory.Enabled = false;
            m_buttonSetDirectory.Enabled = false;
            m_buttonCreate.Click += new System.EventHandler(base.OnOkClick);
        }


        protected override void InitForm()
        {
            base.InitForm();
            InitAdditional();
            AcceptButton = m_buttonCreate;
            // A null or empty templates path falls back to the working directory, so the text box
            // is never left blank on open.
            if (string.IsNullOrEmpty(PritezaSettings.SanitaryLayoutTemplatesPath))
            {
                m_textBoxSelectedDirectory.Text = Directory.GetCurrentDirectory();
            }
            else
            {
                m_textBoxSelectedDirectory.Text = PritezaSettings.SanitaryLayoutTemplatesPath;
            }
        }
        private void OnTextChanged(object sender, System.EventArgs e)
        {
            InitAdditional();
        }
        #endregion
        /// <summary>
        /// Virtual so a derived dialog can replace what InitForm applies; here it only gives the
        /// Create button the skin's OK icon.
        /// </summary>
        protected virtual void InitAdditional()
        {
            m_buttonCreate.Icon = SkinManager.GetOkIcon();

        }
        private void m_chooseFile_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            // Cancelling the folder browser leaves the existing path text untouched.
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                m_textBoxSelectedDirectory.Text = folderDlg.SelectedPath;
            }
        }

        /// <summary>
        /// Runs for the selected-folder box: the path controls follow it, and Create needs at least
        /// one of the two boxes checked.
        /// </summary>
        private void m_Path_CheckedChanged(object sender, System.EventArgs e)
        {
            m_textBoxSelectedDirectory.Enabled = m_checkBoxSelectedFolder.Checked;
            m_buttonSetDirectory.Enabled = m_checkBoxSelectedFolder.Checked;
            m_buttonCreate.Enabled = m_checkBoxProjectFolder.Checked || m_checkBoxSelectedFolder.Checked;
        }

        /// <summary>
        /// Runs for the project-folder box, which only affects Create, since the path controls
        /// depend on the other box.
        /// </summary>
        private void m_PathProject_CheckedChanged(object sender, System.EventArgs e)
        {
            m_buttonCreate.Enabled = m_checkBoxProjectFolder.Checked || m_checkBoxSelectedFolder.Checked;
        }

        /// <summary>
        /// Re-evaluates Create on show so it matches whatever checkbox state was set before the
        /// dialog became visible.
        /// </summary>
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            m_buttonCreate.Enabled = m_checkBoxProjectFolder.Checked || m_checkBoxSelectedFolder.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the checkbox and browse handlers; the constructor's later
        /// assignments rely on this wiring.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_checkBoxSelectedFolder = new AdvancedCheckBox();
            this.m_checkBoxProjectFolder = new AdvancedCheckBox();
            this.m_labelSaveInFolder = new AdvancedLabel();
            this.m_buttonSetDirectory = new AdvancedButton();
            this.m_textBoxSelectedDirectory = new AdvancedTextBox();
            this.m_buttonCreate = new AdvancedButton();
            this.SuspendLayout();
            // 
            // m_checkBoxSelectedFolder
            // 
            this.m_checkBoxSelectedFolder.AutoSize = true;
            this.m_checkBoxSelectedFolder.Location = new System.Drawing.Point(15, 74);
            this.m_checkBoxSelectedFolder.Margin = new System.Windows.Forms.Padding(4);
            this.m_checkBoxSelectedFolder.Name = "m_checkBoxSelectedFolder";
            this.m_checkBoxSelectedFolder.Size = new System.Drawing.Size(97, 17);
            this.m_checkBoxSelectedFolder.TabIndex = 21;
            this.m_checkBoxSelectedFolder.Text = "Selected folder";
            this.m_checkBoxSelectedFolder.UseVisualStyleBackColor = true;
            this.m_checkBoxSelectedFolder.CheckedChanged += new System.EventHandler(this.m_Path_CheckedChanged);
            // 
            // m_checkBoxProjectFolder
            // 
            this.m_checkBoxProjectFolder.AutoSize = true;
            this.m_checkBoxProjectFolder.Location = new System.Drawing.Point(15, 33);
            this.m_checkBoxProjectFolder.Margin = new System.Windows.Forms.Padding(4);
            this.m_checkBoxProjectFolder.Name = "m_checkBoxProjectFolder";
            this.m_checkBoxProjectFolder.Size = new System.Drawing.Size(88, 17);
            this.m_checkBoxProjectFolder.TabIndex = 20;
            this.m_checkBoxProjectFolder.Text = "Project folder";
            this.m_checkBoxProjectFolder.UseVisualStyleBackColor = true;
            this.m_checkBoxProjectFolder.CheckedChanged += new System.EventHandler(this.m_PathProject_CheckedChanged);
            // 
            // m_labelSaveInFolder
            // 
            this.m_labelSaveInFolder.AutoSize = true;
            this.m_labelSaveInFolder.Location = new System.Drawing.Point(12, 9);
            this.m_labelSaveInFolder.Name = "m_labelSaveInFolder";
            this.m_labelSaveInFolder.Size = new System.Drawing.Size(46, 13);
            this.m_labelSaveInFolder.TabIndex = 19;
            this.m_labelSaveInFolder.Text = "Save in:";
            // 
            // m_buttonSetDirectory
            // 
            this.m_buttonSetDirectory.ActiveTextColor = false;
            this.m_buttonSetDirectory.AdvancedMode = false;
            this.m_buttonSetDirectory.AutoCheck = false;
            this.m_buttonSetDirectory.AutoScaleIcon = false;
            this.m_buttonSetDirectory.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSetDirectory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSetDirectory.BorderStyleLeft = (Priteza.Framework.Skin.Controls.BorderStyles)(0);
            this.m_buttonSetDirectory.BorderStyleRight = (Priteza.Framework.Skin.Controls.BorderStyles)(0);
            this.m_buttonSetDirectory.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSetDirectory.Checked = false;
            this.m_buttonSetDirectory.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSetDirectory.Description = "Browse";
            this.m_buttonSetDirectory.DisabledIcon = null;
            this.m_buttonSetDirectory.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonSetDirectory.Icon = null;
            this.m_buttonSetDirectory.IconID = null;
            this.m_buttonSetDirectory.IconMouseDown = null;
            this.m_buttonSetDirectory.IconMouseOver = null;
            this.m_buttonSetDirectory.Id = null;
            this.m_buttonSetDirectory.IgnoreSkin = false;
            this.m_buttonSetDirectory.Location = new System.Drawing.Point(468, 92);
            this.m_buttonSetDirectory.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonSetDirectory.Name = "m_buttonSetDirectory";
            this.m_buttonSetDirectory.OneLine = false;
            this.m_buttonSetDirectory.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSetDirectory.ShowDialogIndicator = false;
            this.m_buttonSetDirectory.ShowMenuIndicator = false;
            this.m_buttonSetDirectory.ShowSettingsIndicator = false;
            this.m_buttonSetDirectory.Size = new System.Drawing.Size(30, 20);
            this.m_buttonSetDirectory.Style = (Priteza.Framework.Skin.Controls.ButtonStyles)(1);
            this.m_buttonSetDirectory.TabIndex = 24;
            this.m_buttonSetDirectory.Text = "...";
            this.m_buttonSetDirectory.TextAntiAlias = false;
            this.m_buttonSetDirectory.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonSetDirectory.TextOffset = ((byte)(0));
            this.m_buttonSetDirectory.UseOverline = false;
            this.m_buttonSetDirectory.UseRightLine = false;
            this.m_buttonSetDirectory.UseVisualStyleBackColor = true;
            this.m_buttonSetDirectory.PriteZaControlUniqueID = null;
            this.m_buttonSetDirectory.Click += new System.EventHandler(this.m_chooseFile_Click);
            // 
            // m_textBoxSelectedDirectory
            // 
            this.m_textBoxSelectedDirectory.DrawHover = true;
            this.m_textBoxSelectedDirectory.Location = new System.Drawing.Point(34, 92);
            this.m_textBoxSelectedDirectory.MinimumSize = new System.Drawing.Size(362, 22);
            this.m_textBoxSelectedDirectory.Name = "m_textBoxSelectedDirectory";
            this.m_textBoxSelectedDirectory.Size = new System.Drawing.Size(432, 20);
            this.m_textBoxSelectedDirectory.TabIndex = 20;
            // 
            // m_buttonCreate
            // 
            this.m_buttonCreate.ActiveTextColor = false;
            this.m_buttonCreate.AdvancedMode = false;
            this.m_buttonCreate.AutoCheck = false;
            this.m_buttonCreate.AutoScaleIcon = false;
            this.m_buttonCreate.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCreate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCreate.BorderStyleLeft = (Priteza.Framework.Skin.Controls.BorderStyles)(0);
            this.m_buttonCreate.BorderStyleRight = (Priteza.Framework.Skin.Controls.BorderStyles)(0);
            this.m_buttonCreate.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCreate.Checked = false;
            this.m_buttonCreate.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCreate.Description = "";
            this.m_buttonCreate.DisabledIcon = null;
            this.m_buttonCreate.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonCreate.Icon = null;
            this.m_buttonCreate.IconID = null;
            this.m_buttonCreate.IconMouseDown = null;
            this.m_buttonCreate.IconMouseOver = null;
            this.m_buttonCreate.Id = null;
            this.m_buttonCreate.IgnoreSkin = false;
            this.m_buttonCreate.Location = new System.Drawing.Point(79, 147);
            this.m_buttonCreate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonCreate.Name = "m_buttonCreate";
            this.m_buttonCreate.OneLine = false;
            this.m_buttonCreate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCreate.ShowDialogIndicator = false;
            this.m_buttonCreate.ShowMenuIndicator = false;
            this.m_buttonCreate.ShowSettingsIndicator = false;
            this.m_buttonCreate.Size = new System.Drawing.Size(363, 48);
            this.m_buttonCreate.Style = (Priteza.Framework.Skin.Controls.ButtonStyles)(1);
            this.m_buttonCreate.TabIndex = 25;
            this.m_buttonCreate.Text = "Create";
            this.m_buttonCreate.TextAntiAlias = false;
            this.m_buttonCreate.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonCreate.TextOffset = ((byte)(0));
            this.m_buttonCreate.UseOverline = false;
            this.m_buttonCreate.UseRightLine = false;
            this.m_buttonCreate.UseVisualStyleBackColor = true;
            this.m_buttonCreate.PriteZaControlUniqueID = null;
            // 
            // CreateSanitaryLayoutTemplateDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 219);
            this.Controls.Add(this.m_buttonCreate);
            this.Controls.Add(this.m_buttonSetDirectory);
            this.Controls.Add(this.m_textBoxSelectedDirectory);
            this.Controls.Add(this.m_checkBoxSelectedFolder);
            this.Controls.Add(this.m_checkBoxProjectFolder);
            this.Controls.Add(this.m_labelSaveInFolder);
            this.Name = "CreateSanitaryLayoutTemplateDialog";
            this.Text = "Create Sanitary Layout Templates";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    
    

       
        #region FIELDS
     

        private System.ComponentModel.IContainer components = null;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxSelectedFolder;
        private AdvancedCheckBox m_checkBoxProjectFolder;
        private AdvancedLabel m_labelSaveInFolder;
        private AdvancedButton m_buttonSetDirectory;
        private AdvancedTextBox m_textBoxSelectedDirectory;
        private AdvancedButton m_buttonCreate;
        #endregion
    }
}
