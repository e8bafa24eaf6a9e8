/*
 * Shows a small settings dialog for printing a single page. The caller fills the title combo box
 * and sets two check boxes. After the dialog closes, it reads back the chosen or typed title and
 * the two flags through properties.
 */
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

namespace Priteza.Framework.Forms
{
    public class SinglePrintPageSettings : StandardDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_labelTitle;
        private AdvancedComboBox m_comboBoxTitles;
        private AdvancedCheckBox m_checkBoxDrawDimensions;
        private AdvancedCheckBox m_checkBoxAddTileReferences;

        public SinglePrintPageSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the combo box text, which can be a newly typed title when FillTitles allowed new
        /// values.
        /// </summary>
        public string Title
        {
            get { return m_comboBoxTitles.Text; }
        }

        public bool DrawDimensions
        {
            get { return m_checkBoxDrawDimensions.Checked; }
            set { m_checkBoxDrawDimensions.Checked = value; }
        }

        public bool DrawTileReferences
        {
            get { return m_checkBoxAddTileReferences.Checked; }
            set { m_checkBoxAddTileReferences.Checked = value; }
        }

        /// <summary>
        /// Selects the first title, so the list must contain at least one entry; ComboBox rejects
        /// index 0 on an empty list. With enabledNewValues false, DropDownList allows only the
        /// listed titles.
        /// </summary>
        public void FillTitles(List<string> titles, bool enabledNewValues = true)
        {
            m_comboBoxTitles.Items.Clear();
            m_comboBoxTitles.Items.AddRange(titles.ToArray());
            m_comboBoxTitles.SelectedIndex = 0;
            m_comboBoxTitles.DropDownStyle = enabledNewValues ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_labelTitle = new System.Windows.Forms.Label();
            this.m_comboBoxTitles = new AdvancedComboBox();
            this.m_checkBoxDrawDimensions = new AdvancedCheckBox();
            this.m_checkBoxAddTileReferences = new AdvancedCheckBox();
            this.SuspendLayout();
            // 
            // m_labelTitle
            // 
            this.m_labelTitle.Location = new Point(13, 20);
            this.m_labelTitle.Name = "m_labelTitle";
            this.m_labelTitle.Size = new Size(339, 13);
            this.m_labelTitle.TabIndex = 2;
            this.m_labelTitle.Text = "Title";
            // 
            // m_comboBoxTitles
            // 
            this.m_comboBoxTitles.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_comboBoxTitles.BackColor = Color.FromArgb(215, 215, 215);
            this.m_comboBoxTitles.DrawMode = DrawMode.OwnerDrawFixed;
            this.m_comboBoxTitles.DrawText = true;
            this.m_comboBoxTitles.FlatStyle = FlatStyle.Flat;
            this.m_comboBoxTitles.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxTitles.FormattingEnabled = true;
            this.m_comboBoxTitles.ItemImageShift = 0;
            this.m_comboBoxTitles.ItemTextShift = 0F;
            this.m_comboBoxTitles.Location = new Point(16, 36);
            this.m_comboBoxTitles.MaxLength = 50;
            this.m_comboBoxTitles.Name = "m_comboBoxTitles";
            this.m_comboBoxTitles.Size = new Size(352, 21);
            this.m_comboBoxTitles.TabIndex = 3;
            // 
            // m_checkBoxDrawDimensions
            // 
            this.m_checkBoxDrawDimensions.Location = new Point(16, 73);
            this.m_checkBoxDrawDimensions.Name = "m_checkBoxDrawDimensions";
            this.m_checkBoxDrawDimensions.Size = new Size(352, 28);
            this.m_checkBoxDrawDimensions.TabIndex = 6;
            this.m_checkBoxDrawDimensions.Text = "Draw dimensions";
            this.m_checkBoxDrawDimensions.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxAddTileReferences
            // 
            this.m_checkBoxAddTileReferences.Location = new Point(16, 107);
            this.m_checkBoxAddTileReferences.Name = "m_checkBoxAddTileReferences";
            this.m_checkBoxAddTileReferences.Size = new Size(352, 28);
            this.m_checkBoxAddTileReferences.TabIndex = 7;
            this.m_checkBoxAddTileReferences.Text = "Tile images";
            this.m_checkBoxAddTileReferences.UseVisualStyleBackColor = true;
            // 
            // SinglePrintPageSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 234);
            this.Controls.Add(this.m_checkBoxAddTileReferences);
            this.Controls.Add(this.m_checkBoxDrawDimensions);
            this.Controls.Add(this.m_labelTitle);
            this.Controls.Add(this.m_comboBoxTitles);
            this.MinimumSize = new Size(400, 0);
            this.Name = "SinglePrintPageSettings";
            this.Text = "Settings";
            this.Controls.SetChildIndex(this.m_comboBoxTitles, 0);
            this.Controls.SetChildIndex(this.m_labelTitle, 0);
            this.Controls.SetChildIndex(this.m_checkBoxDrawDimensions, 0);
            this.Controls.SetChildIndex(this.m_checkBoxAddTileReferences, 0);
            this.ResumeLayout(false);
        }
    }
}
