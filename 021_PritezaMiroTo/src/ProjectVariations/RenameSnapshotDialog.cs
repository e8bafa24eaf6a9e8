/*
 * A dialog for entering a new variation name. VariationName reads and writes the single text box,
 * and CheckValidInputDataEx hands validation to NewSnapshotDialog.CheckName. The constructor
 * subscribes to the framework's edition-loaded event, which swaps the label and title for
 * FrameworkStrings text. Every visibility change puts the focus back in the name box.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Edition;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.ProjectVariations
{
    public class RenameSnapshotDialog : StandardDialog
    {
        #region Private Member Variables

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_labelNewName;
        private System.Windows.Forms.TextBox m_textBoxName;

        #endregion Private Member Variables

        #region Constructors

        public RenameSnapshotDialog()
        {
            InitializeComponent();

            // The designer's English label and title stay in place until this event fires.
            Framework.Get.EditionManager.EditionLoadedEvent += EditionLoadedEvent;
        }

        #endregion Constructors

        #region Methods

        protected override bool CheckValidInputDataEx()
        {
            // Reads the raw box text, so the setter's whitespace check does not apply here;
            // whether a name is accepted depends on CheckName alone.
            return NewSnapshotDialog.CheckName(VariationName);
        }

        #endregion Methods

        #region Public Properties

        public string VariationName
        {
            get
            {
                return m_textBoxName.Text;
            }
            set
            {
                // Null, empty and whitespace-only names throw ArgumentNullException. The box's
                // 100-character MaxLength limits typing only, not text assigned here.
                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new ArgumentNullException(nameof(value));
                }

                m_textBoxName.Text = value;
            }
        }

        #endregion Public Properties

        #region Private Methods

        private void EditionLoadedEvent()
        {
            m_labelNewName.Text = FrameworkStrings.PLEASE_ENTER_THE_NAME;
            Text = FrameworkStrings.RENAME;
        }

        /// <summary>
        /// Sets focus every time
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // OnVisibleChanged fires on hiding as well as showing, so the active control is reset
            // in both cases.
            ActiveControl = m_textBoxName;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.m_labelNewName = new System.Windows.Forms.Label();
            this.m_textBoxName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_labelNewName
            // 
            this.m_labelNewName.Location = new System.Drawing.Point(12, 25);
            this.m_labelNewName.Name = "m_labelNewName";
            this.m_labelNewName.Size = new System.Drawing.Size(347, 23);
            this.m_labelNewName.TabIndex = 0;
            this.m_labelNewName.Text = "Enter the new name of the variation:";
            this.m_labelNewName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Location = new System.Drawing.Point(12, 51);
            this.m_textBoxName.MaxLength = 100;
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.Size = new System.Drawing.Size(347, 20);
            this.m_textBoxName.TabIndex = 1;
            // 
            // RenameSnapshotDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 206);
            this.ControlBox = false;
            this.Controls.Add(this.m_textBoxName);
            this.Controls.Add(this.m_labelNewName);
            this.Name = "RenameSnapshotDialog";
            this.ShowIcon = false;
            this.Text = "Rename Variation";
            this.Controls.SetChildIndex(this.m_labelNewName, 0);
            this.Controls.SetChildIndex(this.m_textBoxName, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows Form Designer generated code
        #endregion Private Methods
    }
}
