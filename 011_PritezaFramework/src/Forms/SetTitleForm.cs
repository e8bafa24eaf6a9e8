/*
 * Asks the user for a title. The caller sets the prompt through LabelText, fills the combo box
 * with suggestions through FillTitles, and reads the chosen or typed value from Title after the
 * dialog closes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace Priteza.Framework.Forms
{
    public class SetTitleForm : StandardDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxTitles;
        private Label m_labelTitle;

        #region Constructors
        public SetTitleForm()
        {
            InitializeComponent();
        }
        #endregion

        public string Title
        {
            get
            {
                // Returns the edit text, so with the editable style this may be a typed value that
                // is not in the list.
                return m_comboBoxTitles.Text;
            }
        }

        public string LabelText
        {
            get { return m_labelTitle.Text; }
            set { m_labelTitle.Text = value; }
        }

        /// <summary>
        /// The list must be non-null and non-empty, since the first entry is selected at once. When
        /// enabledNewValues is true the drop-down accepts typed text; when false the user can only
        /// pick from the list.
        /// </summary>
        public void FillTitles(List<string> titles, bool enabledNewValues = true)
        {
            m_comboBoxTitles.Items.Clear();
            m_comboBoxTitles.Items.AddRange(titles.ToArray());
            m_comboBoxTitles.SelectedIndex = 0;
            m_comboBoxTitles.DropDownStyle = enabledNewValues ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_comboBoxTitles = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_labelTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_comboBoxTitles
            // 
            this.m_comboBoxTitles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBoxTitles.FormattingEnabled = true;
            this.m_comboBoxTitles.Location = new System.Drawing.Point(19, 32);
            this.m_comboBoxTitles.MaxLength = 50;
            this.m_comboBoxTitles.Name = "m_comboBoxTitles";
            this.m_comboBoxTitles.Size = new System.Drawing.Size(373, 21);
            this.m_comboBoxTitles.TabIndex = 1;
            // 
            // m_labelTitle
            // 
            this.m_labelTitle.Location = new System.Drawing.Point(16, 16);
            this.m_labelTitle.Name = "m_labelTitle";
            this.m_labelTitle.Size = new System.Drawing.Size(376, 13);
            this.m_labelTitle.TabIndex = 0;
            this.m_labelTitle.Text = "Title";
            // 
            // SetTitleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 164);
            this.Controls.Add(this.m_labelTitle);
            this.Controls.Add(this.m_comboBoxTitles);
            this.Name = "SetTitleForm";
            this.Text = "Set Title";
            this.Controls.SetChildIndex(this.m_comboBoxTitles, 0);
            this.Controls.SetChildIndex(this.m_labelTitle, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
