/*
 * Shows a checked list of names and reports back the ones that are checked. The caller first fills
 * the list with InitItems, which may pre-check one entry, then reads SelectedItems once the dialog
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Priteza.Framework.UI;

namespace Priteza.Framework.Forms
{
    public class SelectAddonsForm : StandardDialog
	{
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label m_labelTitle;
        private System.Windows.Forms.CheckedListBox m_checkedListBoxItems;

        public SelectAddonsForm()
        {
            InitializeComponent();
        }

        public void FillTitles(List<String> titles)
        {
        }

        public void InitItems(List<String> items, Int32 index)
        {
            // Clearing first lets repeated calls replace the list instead of adding to it.
            m_checkedListBoxItems.Items.Clear();
            foreach (String name in items)
            {
                m_checkedListBoxItems.Items.Add(name);
            }

            // Checks at most one item; a negative or too-large index, for example 3 with three
            // names, leaves every item unchecked.
            if (index >= 0 && index < m_checkedListBoxItems.Items.Count)
            {
                m_checkedListBoxItems.SetItemChecked(index, true);    
            }
        }

        /// <summary>
        /// Built anew on each read, in list order, from each checked item's ToString text; it is
        /// empty when nothing is checked.
        /// </summary>
        public List<String> SelectedItems
        {
            get
            {
                List<String> items = new List<String>();
                for (Int32 i = 0; i < m_checkedListBoxItems.Items.Count; i++)
                {
                    if (m_checkedListBoxItems.GetItemChecked(i) == true)
                    {
                        items.Add(m_checkedListBoxItems.Items[i].ToString());
                    }
                }
                return items;
            }
        }
        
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelTitle = new System.Windows.Forms.Label();
            this.m_checkedListBoxItems = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // m_labelTitle
            // 
            this.m_labelTitle.Location = new System.Drawing.Point(37, 19);
            this.m_labelTitle.Name = "m_labelTitle";
            this.m_labelTitle.Size = new System.Drawing.Size(299, 31);
            this.m_labelTitle.TabIndex = 0;
            this.m_labelTitle.Text = "Select Components you want to activate:";
            this.m_labelTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

            // 
            // m_checkedListBoxItems
            // 
            this.m_checkedListBoxItems.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_checkedListBoxItems.FormattingEnabled = true;
            this.m_checkedListBoxItems.Location = new System.Drawing.Point(37, 56);
            this.m_checkedListBoxItems.Name = "m_checkedListBoxItems";
            this.m_checkedListBoxItems.Size = new System.Drawing.Size(299, 140);
            this.m_checkedListBoxItems.TabIndex = 7;
            this.m_checkedListBoxItems.ThreeDCheckBoxes = true;
            // 
            // SelectAddonsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 365);
            this.Controls.Add(this.m_checkedListBoxItems);
            this.Controls.Add(this.m_labelTitle);
            this.Name = "SelectAddonsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Components for Activation";
            this.Controls.SetChildIndex(this.m_labelTitle, 0);
            this.Controls.SetChildIndex(this.m_checkedListBoxItems, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
