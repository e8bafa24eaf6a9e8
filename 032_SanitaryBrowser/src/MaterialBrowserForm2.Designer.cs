namespace SanitaryBrowser
{
    public class MaterialBrowserForm2 : System.Windows.Forms.Form
    {
        public MaterialBrowserForm2()
        {
            InitializeComponent();
        }

        private void ApplySkinIcons()
        {
            m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
        }

        #region Override

        protected virtual void ApplyMainIcon()
        {
            try
            {
                Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (System.Exception)
            {
            }
        }

        #endregion

        #region Override

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            ApplyMainIcon();
            ApplySkinIcons();
            m_drametroMaterialListViewControl.InitializeControls();
        }

        #endregion

        /// <summary>
        /// Istenilen malzemeninin getirtilmesi sağlanır
        /// </summary>
        /// <param name="database"></param>
        /// <param name="material"></param>
        public void LoadMaterials(Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase database, Priteza.Datamodel.Drametro.Geo.Material material = null)
        {
            m_drametroMaterialListViewControl.SetDatabase(database, material);
        }

        /// <summary>
        /// seçilen malzemeni döndürür
        /// </summary>
        /// <returns></returns>
        public Priteza.Datamodel.Drametro.Geo.Material GetSelectedMaterial()
        {
            return m_drametroMaterialListViewControl.GetSelectedMaterial();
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_panelBottom = new System.Windows.Forms.Panel();
            m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_drametroMaterialListViewControl = new MaterialListViewControl();
            m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_panelBottom.Location = new System.Drawing.Point(0, 1111);
            m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new System.Drawing.Size(2218, 138);
            m_panelBottom.TabIndex = 6;
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonCancel.Location = new System.Drawing.Point(1930, 0);
            m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.OneLine = false;
            m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Classic;
            m_buttonCancel.TabIndex = 6;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            m_buttonOk.ActiveTextColor = false;
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.AutoScaleIcon = false;
            m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonOk.Description = "";
            m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonOk.Icon = null;
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.Id = null;
            m_buttonOk.IgnoreSkin = false;
            m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonOk.Location = new System.Drawing.Point(2074, 0);
            m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.OneLine = false;
            m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowMenuIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new System.Drawing.Size(144, 138);
            m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Classic;
            m_buttonOk.TabIndex = 5;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonOk.TextAntiAlias = false;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseOverline = false;
            m_buttonOk.UseRightLine = false;
            m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_drametroMaterialListViewControl
            // 
            m_drametroMaterialListViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            m_drametroMaterialListViewControl.Location = new System.Drawing.Point(0, 0);
            m_drametroMaterialListViewControl.Name = "m_drametroMaterialListViewControl";
            m_drametroMaterialListViewControl.Size = new System.Drawing.Size(2218, 1111);
            m_drametroMaterialListViewControl.TabIndex = 7;
            // 
            // DrametroMaterialBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2218, 1249);
            this.Controls.Add(m_drametroMaterialListViewControl);
            this.Controls.Add(m_panelBottom);
            this.Name = "DrametroMaterialBrowserForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Drametro Materials";
            m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private MaterialListViewControl m_drametroMaterialListViewControl;
    }
}
