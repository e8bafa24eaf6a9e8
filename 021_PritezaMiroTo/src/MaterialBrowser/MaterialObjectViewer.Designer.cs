namespace Priteza.MiroTo.MaterialBrowser
{
    partial class MaterialObjectViewer
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_buttonPlaneMode = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCylinderMode = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonBoxMode = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonSphereMode = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonPriteZaBoxMode = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_progressBarMentalray = new Priteza.Framework.UI.AdvancedProgressBar();
            this.m_panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTop
            // 
            this.m_panelTop.Controls.Add(this.m_buttonPlaneMode);
            this.m_panelTop.Controls.Add(this.m_buttonCylinderMode);
            this.m_panelTop.Controls.Add(this.m_buttonBoxMode);
            this.m_panelTop.Controls.Add(this.m_buttonSphereMode);
            this.m_panelTop.Controls.Add(this.m_buttonPriteZaBoxMode);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(249, 36);
            this.m_panelTop.TabIndex = 0;
            // 
            // m_buttonPlaneMode
            // 
            this.m_buttonPlaneMode.AdvancedMode = true;
            this.m_buttonPlaneMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_buttonPlaneMode.AutoCheck = false;
            this.m_buttonPlaneMode.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPlaneMode.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPlaneMode.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPlaneMode.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPlaneMode.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPlaneMode.Checked = false;
            this.m_buttonPlaneMode.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPlaneMode.Description = "Plane";
            this.m_buttonPlaneMode.DisabledIcon = null;
            this.m_buttonPlaneMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonPlaneMode.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonPlaneMode.Icon = null;
            this.m_buttonPlaneMode.IconMouseDown = null;
            this.m_buttonPlaneMode.IconMouseOver = null;
            this.m_buttonPlaneMode.IgnoreSkin = false;
            this.m_buttonPlaneMode.Location = new System.Drawing.Point(200, 2);
            this.m_buttonPlaneMode.Name = "m_buttonPlaneMode";
            this.m_buttonPlaneMode.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPlaneMode.ShowDialogIndicator = false;
            this.m_buttonPlaneMode.ShowSettingsIndicator = false;
            this.m_buttonPlaneMode.Size = new System.Drawing.Size(32, 32);
            this.m_buttonPlaneMode.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonPlaneMode.TabIndex = 4;
            this.m_buttonPlaneMode.TextAntiAlias = false;
            this.m_buttonPlaneMode.TextOffset = 0;
            this.m_buttonPlaneMode.UseVisualStyleBackColor = false;
            this.m_buttonPlaneMode.Click += new System.EventHandler(this.m_buttonPlaneMode_Click);
            // 
            // m_buttonCylinderMode
            // 
            this.m_buttonCylinderMode.AdvancedMode = true;
            this.m_buttonCylinderMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_buttonCylinderMode.AutoCheck = false;
            this.m_buttonCylinderMode.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCylinderMode.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCylinderMode.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCylinderMode.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCylinderMode.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCylinderMode.Checked = false;
            this.m_buttonCylinderMode.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCylinderMode.Description = "Cylinder";
            this.m_buttonCylinderMode.DisabledIcon = null;
            this.m_buttonCylinderMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonCylinderMode.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCylinderMode.Icon = null;
            this.m_buttonCylinderMode.IconMouseDown = null;
            this.m_buttonCylinderMode.IconMouseOver = null;
            this.m_buttonCylinderMode.IgnoreSkin = false;
            this.m_buttonCylinderMode.Location = new System.Drawing.Point(124, 2);
            this.m_buttonCylinderMode.Name = "m_buttonCylinderMode";
            this.m_buttonCylinderMode.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCylinderMode.ShowDialogIndicator = false;
            this.m_buttonCylinderMode.ShowSettingsIndicator = false;
            this.m_buttonCylinderMode.Size = new System.Drawing.Size(32, 32);
            this.m_buttonCylinderMode.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCylinderMode.TabIndex = 2;
            this.m_buttonCylinderMode.TextAntiAlias = false;
            this.m_buttonCylinderMode.TextOffset = 0;
            this.m_buttonCylinderMode.UseVisualStyleBackColor = false;
            this.m_buttonCylinderMode.Click += new System.EventHandler(this.m_buttonCylinderMode_Click);
            // 
            // m_buttonBoxMode
            // 
            this.m_buttonBoxMode.AdvancedMode = true;
            this.m_buttonBoxMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_buttonBoxMode.AutoCheck = false;
            this.m_buttonBoxMode.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonBoxMode.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonBoxMode.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonBoxMode.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonBoxMode.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonBoxMode.Checked = false;
            this.m_buttonBoxMode.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonBoxMode.Description = "Box";
            this.m_buttonBoxMode.DisabledIcon = null;
            this.m_buttonBoxMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonBoxMode.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonBoxMode.Icon = null;
            this.m_buttonBoxMode.IconMouseDown = null;
            this.m_buttonBoxMode.IconMouseOver = null;
            this.m_buttonBoxMode.IgnoreSkin = false;
            this.m_buttonBoxMode.Location = new System.Drawing.Point(86, 2);
            this.m_buttonBoxMode.Name = "m_buttonBoxMode";
            this.m_buttonBoxMode.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonBoxMode.ShowDialogIndicator = false;
            this.m_buttonBoxMode.ShowSettingsIndicator = false;
            this.m_buttonBoxMode.Size = new System.Drawing.Size(32, 32);
            this.m_buttonBoxMode.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonBoxMode.TabIndex = 1;
            this.m_buttonBoxMode.TextAntiAlias = false;
            this.m_buttonBoxMode.TextOffset = 0;
            this.m_buttonBoxMode.UseVisualStyleBackColor = false;
            this.m_buttonBoxMode.Click += new System.EventHandler(this.m_buttonBoxMode_Click);
            // 
            // m_buttonSphereMode
            // 
            this.m_buttonSphereMode.AdvancedMode = true;
            this.m_buttonSphereMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_buttonSphereMode.AutoCheck = false;
            this.m_buttonSphereMode.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSphereMode.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSphereMode.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSphereMode.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSphereMode.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSphereMode.Checked = true;
            this.m_buttonSphereMode.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSphereMode.Description = "Sphere";
            this.m_buttonSphereMode.DisabledIcon = null;
            this.m_buttonSphereMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonSphereMode.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSphereMode.Icon = null;
            this.m_buttonSphereMode.IconMouseDown = null;
            this.m_buttonSphereMode.IconMouseOver = null;
            this.m_buttonSphereMode.IgnoreSkin = false;
            this.m_buttonSphereMode.Location = new System.Drawing.Point(47, 2);
            this.m_buttonSphereMode.Name = "m_buttonSphereMode";
            this.m_buttonSphereMode.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSphereMode.ShowDialogIndicator = false;
            this.m_buttonSphereMode.ShowSettingsIndicator = false;
            this.m_buttonSphereMode.Size = new System.Drawing.Size(32, 32);
            this.m_buttonSphereMode.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonSphereMode.TabIndex = 0;
            this.m_buttonSphereMode.TextAntiAlias = false;
            this.m_buttonSphereMode.TextOffset = 0;
            this.m_buttonSphereMode.UseVisualStyleBackColor = false;
            this.m_buttonSphereMode.Click += new System.EventHandler(this.Button_Click);
            // 
            // m_buttonPriteZaBoxMode
            // 
            this.m_buttonPriteZaBoxMode.AdvancedMode = true;
            this.m_buttonPriteZaBoxMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_buttonPriteZaBoxMode.AutoCheck = false;
            this.m_buttonPriteZaBoxMode.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPriteZaBoxMode.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPriteZaBoxMode.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPriteZaBoxMode.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPriteZaBoxMode.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPriteZaBoxMode.Checked = false;
            this.m_buttonPriteZaBoxMode.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPriteZaBoxMode.Description = "PriteZa Box";
            this.m_buttonPriteZaBoxMode.DisabledIcon = null;
            this.m_buttonPriteZaBoxMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonPriteZaBoxMode.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonPriteZaBoxMode.Icon = null;
            this.m_buttonPriteZaBoxMode.IconMouseDown = null;
            this.m_buttonPriteZaBoxMode.IconMouseOver = null;
            this.m_buttonPriteZaBoxMode.IgnoreSkin = false;
            this.m_buttonPriteZaBoxMode.Location = new System.Drawing.Point(162, 2);
            this.m_buttonPriteZaBoxMode.Name = "m_buttonPriteZaBoxMode";
            this.m_buttonPriteZaBoxMode.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPriteZaBoxMode.ShowDialogIndicator = false;
            this.m_buttonPriteZaBoxMode.ShowSettingsIndicator = false;
            this.m_buttonPriteZaBoxMode.Size = new System.Drawing.Size(32, 32);
            this.m_buttonPriteZaBoxMode.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonPriteZaBoxMode.TabIndex = 3;
            this.m_buttonPriteZaBoxMode.TextAntiAlias = false;
            this.m_buttonPriteZaBoxMode.TextOffset = 0;
            this.m_buttonPriteZaBoxMode.UseVisualStyleBackColor = false;
            this.m_buttonPriteZaBoxMode.Click += new System.EventHandler(this.m_buttonPriteZaBoxMode_Click);
            // 
            // m_progressBarMentalray
            // 
            this.m_progressBarMentalray.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_progressBarMentalray.Location = new System.Drawing.Point(0, 237);
            this.m_progressBarMentalray.Name = "m_progressBarMentalray";
            this.m_progressBarMentalray.Size = new System.Drawing.Size(249, 22);
            this.m_progressBarMentalray.TabIndex = 1;
            this.m_progressBarMentalray.Visible = false;
            // 
            // MaterialObjectViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_progressBarMentalray);
            this.Controls.Add(this.m_panelTop);
            this.Name = "MaterialObjectViewer";
            this.Size = new System.Drawing.Size(249, 259);
            this.m_panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel m_panelTop;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCylinderMode;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonPriteZaBoxMode;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonBoxMode;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSphereMode;
        private Priteza.Framework.UI.AdvancedProgressBar m_progressBarMentalray;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonPlaneMode;
    }
}
