using static Priteza.Framework.Get;

namespace SanitaryBrowser {
    public partial class IdmRestrictionsListControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel m_panelTopVariationItemsList;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxViewMode;
        private System.Windows.Forms.Label m_labelViewMode;
        /// <summary>
        /// Both zoom buttons dock right. ZoomIn is added last, so it docks first and sits at x
        /// 1924. ZoomOut sits left of it at 1824.
        /// </summary>
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonVariationZoomOut;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonVariationZoomIn;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Child controls are disposed by base.Dispose. Only the designer container is handled
            // here.
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.m_panelTopVariationItemsList = new System.Windows.Forms.Panel();
            this.m_comboBoxViewMode = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_labelViewMode = new System.Windows.Forms.Label();
            this.m_buttonVariationZoomOut = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonVariationZoomIn = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelTopVariationItemsList.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTopVariationItemsList
            // 
            this.m_panelTopVariationItemsList.Controls.Add(this.m_comboBoxViewMode);
            this.m_panelTopVariationItemsList.Controls.Add(this.m_labelViewMode);
            this.m_panelTopVariationItemsList.Controls.Add(this.m_buttonVariationZoomOut);
            this.m_panelTopVariationItemsList.Controls.Add(this.m_buttonVariationZoomIn);
            this.m_panelTopVariationItemsList.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopVariationItemsList.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopVariationItemsList.Name = "m_panelTopVariationItemsList";
            this.m_panelTopVariationItemsList.Size = new System.Drawing.Size(2024, 71);
            this.m_panelTopVariationItemsList.TabIndex = 27;
            // 
            // m_comboBoxViewMode
            // 
            this.m_comboBoxViewMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxViewMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxViewMode.DrawText = true;
            this.m_comboBoxViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxViewMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxViewMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxViewMode.FormattingEnabled = true;
            this.m_comboBoxViewMode.ItemImageShift = 0;
            this.m_comboBoxViewMode.ItemTextShift = 0F;
            this.m_comboBoxViewMode.Location = new System.Drawing.Point(153, 17);
            this.m_comboBoxViewMode.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxViewMode.Name = "m_comboBoxViewMode";
            this.m_comboBoxViewMode.Size = new System.Drawing.Size(246, 33);
            this.m_comboBoxViewMode.TabIndex = 18;
            // 
            // m_labelViewMode
            // 
            this.m_labelViewMode.Location = new System.Drawing.Point(13, 11);
            this.m_labelViewMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelViewMode.Name = "m_labelViewMode";
            this.m_labelViewMode.Size = new System.Drawing.Size(132, 44);
            this.m_labelViewMode.TabIndex = 17;
            this.m_labelViewMode.Text = "View :";
            this.m_labelViewMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_buttonVariationZoomOut
            // 
            this.m_buttonVariationZoomOut.ActiveTextColor = false;
            this.m_buttonVariationZoomOut.AdvancedMode = false;
            this.m_buttonVariationZoomOut.AutoCheck = false;
            this.m_buttonVariationZoomOut.AutoScaleIcon = false;
            this.m_buttonVariationZoomOut.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonVariationZoomOut.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonVariationZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonVariationZoomOut.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonVariationZoomOut.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonVariationZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonVariationZoomOut.Checked = false;
            this.m_buttonVariationZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonVariationZoomOut.Description = "";
            this.m_buttonVariationZoomOut.DisabledIcon = null;
            this.m_buttonVariationZoomOut.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonVariationZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonVariationZoomOut.Icon = null;
            this.m_buttonVariationZoomOut.IconMouseDown = null;
            this.m_buttonVariationZoomOut.IconMouseOver = null;
            this.m_buttonVariationZoomOut.Id = null;
            this.m_buttonVariationZoomOut.IgnoreSkin = false;
            this.m_buttonVariationZoomOut.Location = new System.Drawing.Point(1824, 0);
            this.m_buttonVariationZoomOut.Name = "m_buttonVariationZoomOut";
            this.m_buttonVariationZoomOut.OneLine = false;
            this.m_buttonVariationZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonVariationZoomOut.ShowDialogIndicator = false;
            this.m_buttonVariationZoomOut.ShowMenuIndicator = false;
            this.m_buttonVariationZoomOut.ShowSettingsIndicator = false;
            this.m_buttonVariationZoomOut.Size = new System.Drawing.Size(100, 71);
            this.m_buttonVariationZoomOut.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonVariationZoomOut.TabIndex = 4;
            this.m_buttonVariationZoomOut.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonVariationZoomOut.TextAntiAlias = false;
            this.m_buttonVariationZoomOut.TextOffset = 0;
            this.m_buttonVariationZoomOut.UseOverline = false;
            this.m_buttonVariationZoomOut.UseRightLine = false;
            this.m_buttonVariationZoomOut.UseVisualStyleBackColor = false;
            // 
            // m_buttonVariationZoomIn
            // 
            this.m_buttonVariationZoomIn.ActiveTextColor = false;
            this.m_buttonVariationZoomIn.AdvancedMode = false;
            this.m_buttonVariationZoomIn.AutoCheck = false;
            this.m_buttonVariationZoomIn.AutoScaleIcon = false;
            this.m_buttonVariationZoomIn.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonVariationZoomIn.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonVariationZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonVariationZoomIn.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonVariationZoomIn.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonVariationZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonVariationZoomIn.Checked = false;
            this.m_buttonVariationZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonVariationZoomIn.Description = "";
            this.m_buttonVariationZoomIn.DisabledIcon = null;
            this.m_buttonVariationZoomIn.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonVariationZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonVariationZoomIn.Icon = null;
            this.m_buttonVariationZoomIn.IconMouseDown = null;
            this.m_buttonVariationZoomIn.IconMouseOver = null;
            this.m_buttonVariationZoomIn.Id = null;
            this.m_buttonVariationZoomIn.IgnoreSkin = false;
            this.m_buttonVariationZoomIn.Location = new System.Drawing.Point(1924, 0);
            this.m_buttonVariationZoomIn.Name = "m_buttonVariationZoomIn";
            this.m_buttonVariationZoomIn.OneLine = false;
            this.m_buttonVariationZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonVariationZoomIn.ShowDialogIndicator = false;
            this.m_buttonVariationZoomIn.ShowMenuIndicator = false;
            this.m_buttonVariationZoomIn.ShowSettingsIndicator = false;
            this.m_buttonVariationZoomIn.Size = new System.Drawing.Size(100, 71);
            this.m_buttonVariationZoomIn.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonVariationZoomIn.TabIndex = 3;
            this.m_buttonVariationZoomIn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonVariationZoomIn.TextAntiAlias = false;
            this.m_buttonVariationZoomIn.TextOffset = 0;
            this.m_buttonVariationZoomIn.UseOverline = false;
            this.m_buttonVariationZoomIn.UseRightLine = false;
            this.m_buttonVariationZoomIn.UseVisualStyleBackColor = false;
            // 
            // IDMRestrictionsListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelTopVariationItemsList);
            this.Name = "IDMRestrictionsListControl";
            this.Size = new System.Drawing.Size(2024, 1277);
            this.m_panelTopVariationItemsList.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
