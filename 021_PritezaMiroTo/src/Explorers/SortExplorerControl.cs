/*
 * Provides a bar with a sort combo box, an optional grouping toggle, hidden collapse and expand
 * buttons, and a search box. User actions surface as four events: sort choice, search text,
 * grouping state and collapse/expand. The owner fills the combo with AttachSortingModel and sets
 * the toggle with AttachModel. Neither raises an event: a flag suppresses the selection event
 * while the index is set, and the toggle's state is set directly. OnLoad and OnResize lay out the
 * search box to fill whatever width is left after the combo or toggle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using Priteza.Framework.Properties;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo.BasketBrowser;
using WPFControls.Explorers;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.Explorers
{
    public class SortExplorerControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        public delegate void CollapseChangedHandler(bool collapse);
        public delegate void GroupModeChangedHandler(bool group);
        public delegate void SearchTextChangedHandler(string searchText);
        /// <summary>
        /// The argument is the selected combo item itself; owners cast it to their own item type.
        /// </summary>
        public delegate void SortModeChangedHandler(object sorting);
        public SortExplorerControl()
        {
            InitializeComponent();
            this.m_sortComboBox.SelectedIndexChanged += new EventHandler(m_sortComboBox_SelectedIndexChanged);

            this.m_searchTextBox.TextChanged += new EventHandler(m_searchTextBox_TextChanged);
        }

        /// <summary>
        /// When the grouping button is hidden, the combo grows into the button's space plus the
        /// 5-pixel gap, scaled by CompensateDpi.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            if (!this.m_groupingButton.Visible)
            {
                this.m_sortComboBox.Width += this.m_groupingButton.Width + 5.CompensateDpi();
            }
        }

        public event SearchTextChangedHandler SearchTextChanged;
        private void m_searchTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Raised on every text change, with the box's full current text.
            this.SearchTextChanged?.Invoke(this.m_searchTextBox.Text);
        }
        public event SortModeChangedHandler SortModeChanged;

        public bool IsGroupingButtonVisible
        {
            get { return this.m_groupingButton.Visible; }
            set { this.m_groupingButton.Visible = value; }
        }

        /// <summary>
        /// Ignored while initFinish is false, which is the case while AttachSortingModel applies
        /// its index.
        /// </summary>
        private void m_sortComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (initFinish == false)
                return;

            this.SortModeChanged?.Invoke(this.m_sortComboBox.SelectedItem);
        }

        internal void InitializeLanguage()
        {
            // Re-applies the skin to this control and its children, then reloads the three button
            // icons at size 16.
            SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());

            this.m_groupingButton.Icon = SkinManager.GetIconById("Common\\group_hierarchy.ico", 16);
            this.m_collapseButton.Icon = SkinManager.GetIconById("Menu\\collapseAll.ico", 16);
            this.m_expandButton.Icon = SkinManager.GetIconById("Menu\\expandAll.ico", 16);
        }

        /// <summary>
        /// Items are added rather than replacing any already present, so calling this twice would
        /// list them twice.
        /// </summary>
        internal void AttachSortingModel(List<object> items, int index)
        {
            this.m_sortComboBox.Items.AddRange(items.ToArray());

            // The flag is cleared only around the index change, so the selection event it triggers
            // does not reach SortModeChanged.
            this.initFinish = false;
            this.m_sortComboBox.SelectedIndex = index;
            this.initFinish = true;
        }

        public event GroupModeChangedHandler GroupModeChanged;
        /// <summary>
        /// AutoCheck is false, so the click toggles Checked itself, then reports the new state.
        /// </summary>
        private void m_groupingButton_Click(object sender, System.EventArgs e)
        {
            bool check = !this.m_groupingButton.Checked;
            this.m_groupingButton.Checked = check;
            this.GroupModeChanged?.Invoke(check);
        }

        public event CollapseChangedHandler CollapseChanged;
        private void m_collapseButton_Click(object sender, EventArgs e)
        {
            this.CollapseChanged.Invoke(true);
        }

        private void m_expandButton_Click(object sender, EventArgs e)
        {
            this.CollapseChanged.Invoke(false);
        }

        /// <summary>
        /// Sets Checked without going through the click handler, so no GroupModeChanged is raised.
        /// </summary>
        internal void AttachModel(bool groupModel)
        {
            this.m_groupingButton.Checked = groupModel;
        }

        /// <summary>
        /// Places the search box 5 scaled pixels after the combo, or after the grouping button when
        /// it is visible. With no scaling, the button's right edge is 135+18=153, so left is 158
        /// and width is 221-158-5=58, matching the designer sizes.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            int left = this.m_sortComboBox.Right + 5.CompensateDpi();
            if (this.m_groupingButton.Visible)
            {
                left = this.m_groupingButton.Right + 5.CompensateDpi();
            }
            int top = 4.CompensateDpi();

            this.m_searchTextBox.Location = new Point(left, top);

            int width = this.Width - this.m_searchTextBox.Location.X - 5.CompensateDpi();

            // Below or at zero the old width is kept.
            if (width > 0)
            {
                this.m_searchTextBox.Width = width;
            }
        }

        /// <summary>
        /// Swaps the sort controls for the collapse and expand buttons. OnResize still measures
        /// from the hidden combo's right edge.
        /// </summary>
        internal void ShowCollapseExpand()
        {
            this.m_sortComboBox.Visible = false;
            this.m_sortByLabel.Visible = false;
            this.m_expandButton.Visible = true;
            this.m_collapseButton.Visible = true;
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_sortComboBox = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_searchTextBox = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.m_sortByLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedPanel1 = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_groupingButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_collapseButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_expandButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.advancedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_sortComboBox
            // 
            this.m_sortComboBox.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_sortComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_sortComboBox.DrawText = true;
            this.m_sortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_sortComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_sortComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_sortComboBox.FormattingEnabled = true;
            this.m_sortComboBox.ItemImageShift = 0;
            this.m_sortComboBox.ItemTextShift = ((float)(0F));
            this.m_sortComboBox.Location = new System.Drawing.Point(49, 4);
            this.m_sortComboBox.Name = "m_sortComboBox";
            this.m_sortComboBox.Size = new System.Drawing.Size(81, 21);
            this.m_sortComboBox.TabIndex = 1;
            // 
            // m_searchTextBox
            // 
            this.m_searchTextBox.BackColor = System.Drawing.Color.White;
            this.m_searchTextBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_searchTextBox.Location = new System.Drawing.Point(158, 4);
            this.m_searchTextBox.Name = "m_searchTextBox";
            this.m_searchTextBox.Size = new System.Drawing.Size(58, 20);
            this.m_searchTextBox.TabIndex = 2;
            // 
            // m_sortByLabel
            // 
            this.m_sortByLabel.AutoSize = true;
            this.m_sortByLabel.Location = new System.Drawing.Point(5, 7);
            this.m_sortByLabel.Name = "m_sortByLabel";
            this.m_sortByLabel.Size = new System.Drawing.Size(43, 13);
            this.m_sortByLabel.TabIndex = 3;
            this.m_sortByLabel.Text = "Sort by:";
            // 
            // advancedPanel1
            // 
            this.advancedPanel1.Controls.Add(this.m_groupingButton);
            this.advancedPanel1.Controls.Add(this.m_expandButton);
            this.advancedPanel1.Controls.Add(this.m_collapseButton);
            this.advancedPanel1.Controls.Add(this.m_sortComboBox);
            this.advancedPanel1.Controls.Add(this.m_sortByLabel);
            this.advancedPanel1.Controls.Add(this.m_searchTextBox);
            this.advancedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedPanel1.Location = new System.Drawing.Point(0, 0);
            this.advancedPanel1.Name = "advancedPanel1";
            this.advancedPanel1.Size = new System.Drawing.Size(221, 28);
            this.advancedPanel1.TabIndex = 4;
            this.advancedPanel1.BottomBorder = true;
            // 
            // m_groupingButton
            // 
            this.m_groupingButton.AdvancedMode = true;
            this.m_groupingButton.AutoCheck = false;
            this.m_groupingButton.BackColor = System.Drawing.Color.Transparent;
            this.m_groupingButton.BackColorGradient = System.Drawing.Color.White;
            this.m_groupingButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_groupingButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_groupingButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_groupingButton.Checked = false;
            this.m_groupingButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_groupingButton.Description = "Group objects";
            this.m_groupingButton.DisabledIcon = null;
            this.m_groupingButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_groupingButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_groupingButton.Icon = null;
            this.m_groupingButton.IconMouseDown = null;
            this.m_groupingButton.IconMouseOver = null;
            this.m_groupingButton.IgnoreSkin = false;
            this.m_groupingButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_groupingButton.Location = new System.Drawing.Point(135, 4);
            this.m_groupingButton.Name = "m_groupingButton";
            this.m_groupingButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_groupingButton.ShowDialogIndicator = false;
            this.m_groupingButton.ShowSettingsIndicator = false;
            this.m_groupingButton.Size = new System.Drawing.Size(18, 18);
            this.m_groupingButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_groupingButton.TabIndex = 3;
            this.m_groupingButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_groupingButton.TextAntiAlias = false;
            this.m_groupingButton.TextOffset = 0;
            this.m_groupingButton.UseVisualStyleBackColor = false;
            this.m_groupingButton.Click += new System.EventHandler(this.m_groupingButton_Click);
            // 
            // m_collapseButton
            // 
            this.m_collapseButton.AdvancedMode = true;
            this.m_collapseButton.AutoCheck = false;
            this.m_collapseButton.BackColor = System.Drawing.Color.Transparent;
            this.m_collapseButton.BackColorGradient = System.Drawing.Color.White;
            this.m_collapseButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_collapseButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_collapseButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_collapseButton.Checked = false;
            this.m_collapseButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_collapseButton.Description = "Collapse items";
            this.m_collapseButton.DisabledIcon = null;
            this.m_collapseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_collapseButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_collapseButton.Icon = null;
            this.m_collapseButton.IconMouseDown = null;
            this.m_collapseButton.IconMouseOver = null;
            this.m_collapseButton.IgnoreSkin = false;
            this.m_collapseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_collapseButton.Location = new System.Drawing.Point(2, 2);
            this.m_collapseButton.Name = "m_collapseButton";
            this.m_collapseButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_collapseButton.ShowDialogIndicator = false;
            this.m_collapseButton.ShowSettingsIndicator = false;
            this.m_collapseButton.Size = new System.Drawing.Size(22, 22);
            this.m_collapseButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_collapseButton.TabIndex = 3;
            this.m_collapseButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_collapseButton.TextAntiAlias = false;
            this.m_collapseButton.TextOffset = 0;
            this.m_collapseButton.UseVisualStyleBackColor = false;
            this.m_collapseButton.Visible = false;
            this.m_collapseButton.Click += new System.EventHandler(this.m_collapseButton_Click);
            // 
            // m_expandButton
            // 
            this.m_expandButton.AdvancedMode = true;
            this.m_expandButton.AutoCheck = false;
            this.m_expandButton.BackColor = System.Drawing.Color.Transparent;
            this.m_expandButton.BackColorGradient = System.Drawing.Color.White;
            this.m_expandButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_expandButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_expandButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_expandButton.Checked = false;
            this.m_expandButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_expandButton.Description = "Expand items";
            this.m_expandButton.DisabledIcon = null;
            this.m_expandButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_expandButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_expandButton.Icon = null;
            this.m_expandButton.IconMouseDown = null;
            this.m_expandButton.IconMouseOver = null;
            this.m_expandButton.IgnoreSkin = false;
            this.m_expandButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_expandButton.Location = new System.Drawing.Point(28, 2);
            this.m_expandButton.Name = "m_expandButton";
            this.m_expandButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_expandButton.ShowDialogIndicator = false;
            this.m_expandButton.ShowSettingsIndicator = false;
            this.m_expandButton.Size = new System.Drawing.Size(22, 22);
            this.m_expandButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_expandButton.TabIndex = 3;
            this.m_expandButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_expandButton.TextAntiAlias = false;
            this.m_expandButton.TextOffset = 0;
            this.m_expandButton.UseVisualStyleBackColor = false;
            this.m_expandButton.Visible = false;
            this.m_expandButton.Click += new System.EventHandler(this.m_expandButton_Click);
            // 
            // SortExplorerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.advancedPanel1);
            this.Name = "SortExplorerControl";
            this.Size = new System.Drawing.Size(221, 30);
            this.advancedPanel1.ResumeLayout(false);
            this.advancedPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private AdvancedComboBox m_sortComboBox;
        private Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl m_searchTextBox;
        private AdvancedLabel m_sortByLabel;
        private AdvancedPanel advancedPanel1;
        private AdvancedButton m_groupingButton;
        private AdvancedButton m_collapseButton;
        private AdvancedButton m_expandButton;

        #endregion
        /// <summary>
        /// Starts true, so user selections raise SortModeChanged from the start; only
        /// AttachSortingModel clears it.
        /// </summary>
        private bool initFinish = true;
    }
}
