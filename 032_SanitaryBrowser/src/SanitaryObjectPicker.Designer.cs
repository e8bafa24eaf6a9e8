namespace SanitaryBrowser
{
    public partial class SanitaryObjectPicker : System.Windows.Forms.Form
    {
        private bool m_isTreeLoaded = false;

        public SanitaryObjectPicker()
        {
            InitializeComponent();
            m_drametroObjectsListViewControl.ShowActionButtons = false;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            if (!m_isTreeLoaded)
            {
                this.LoadNavigationTree();
                m_isTreeLoaded = true;
            }

            ApplySkinIcons();
        }

        internal void LoadNavigationTree()
        {
            m_databaseNavigationTreeView.ChangeNavigationMode(Phase.SanitaryObjects);
            m_databaseNavigationTreeView.RefreshTree();
        }

        private void ApplySkinIcons()
        {
            Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
            m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
        }

        #region database sanitary objects properties

        public System.Collections.Generic.IList<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> GetSanitaryObjects()
        {
            return m_drametroObjectsListViewControl.GetSelectedSanitaryObjects();
        }

        #endregion

        private void OnDatabaseNavigationAfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            m_drametroObjectsListViewControl.SetCurrentContext(m_databaseNavigationTreeView.CurrentDatabase, m_databaseNavigationTreeView.CurrentSeries,
                m_databaseNavigationTreeView.CurrentProductLine, m_databaseNavigationTreeView.CurrentProductType);
        }

        private void OnCancelClick(object sender, System.EventArgs e)
        {
            Close();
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
            m_panelTop = new System.Windows.Forms.Panel();
            m_panelLeft = new System.Windows.Forms.Panel();
            m_databaseNavigationTreeView = new SanitaryBrowser.DatabaseNavigationControl();
            m_splitterObject3DPreview = new System.Windows.Forms.Splitter();
            m_panelObject3dPreview = new System.Windows.Forms.Panel();
            m_sanitaryObjectViewer3D = new SanitaryBrowser.SanitaryObjectViewer();
            m_splitterLeft = new System.Windows.Forms.Splitter();
            m_panelMain = new System.Windows.Forms.Panel();
            m_drametroObjectsListViewControl = new SanitaryBrowser.DrametroObjectsListViewControl();
            m_panelBottom = new System.Windows.Forms.Panel();
            m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_panelLeft.SuspendLayout();
            m_panelObject3dPreview.SuspendLayout();
            m_panelMain.SuspendLayout();
            m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTop
            // 
            m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            m_panelTop.Location = new System.Drawing.Point(0, 0);
            m_panelTop.Margin = new System.Windows.Forms.Padding(4);
            m_panelTop.Name = "m_panelTop";
            m_panelTop.Size = new System.Drawing.Size(2359, 25);
            m_panelTop.TabIndex = 8;
            // 
            // m_panelLeft
            // 
            m_panelLeft.Controls.Add(m_databaseNavigationTreeView);
            m_panelLeft.Controls.Add(m_splitterObject3DPreview);
            m_panelLeft.Controls.Add(m_panelObject3dPreview);
            m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            m_panelLeft.Location = new System.Drawing.Point(0, 25);
            m_panelLeft.Margin = new System.Windows.Forms.Padding(4);
            m_panelLeft.Name = "m_panelLeft";
            m_panelLeft.Size = new System.Drawing.Size(686, 1488);
            m_panelLeft.TabIndex = 9;
            // 
            // m_databaseNavigationTreeView
            // 
            m_databaseNavigationTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            m_databaseNavigationTreeView.Location = new System.Drawing.Point(0, 0);
            m_databaseNavigationTreeView.Margin = new System.Windows.Forms.Padding(12);
            m_databaseNavigationTreeView.Name = "m_databaseNavigationTreeView";
            m_databaseNavigationTreeView.Size = new System.Drawing.Size(686, 892);
            m_databaseNavigationTreeView.TabIndex = 2;
            m_databaseNavigationTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(OnDatabaseNavigationAfterSelect);
            // 
            // m_splitterObject3DPreview
            // 
            m_splitterObject3DPreview.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_splitterObject3DPreview.Location = new System.Drawing.Point(0, 892);
            m_splitterObject3DPreview.Margin = new System.Windows.Forms.Padding(4);
            m_splitterObject3DPreview.Name = "m_splitterObject3DPreview";
            m_splitterObject3DPreview.Size = new System.Drawing.Size(686, 6);
            m_splitterObject3DPreview.TabIndex = 1;
            m_splitterObject3DPreview.TabStop = false;
            // 
            // m_panelObject3dPreview
            // 
            m_panelObject3dPreview.Controls.Add(m_sanitaryObjectViewer3D);
            m_panelObject3dPreview.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_panelObject3dPreview.Location = new System.Drawing.Point(0, 898);
            m_panelObject3dPreview.Margin = new System.Windows.Forms.Padding(4);
            m_panelObject3dPreview.Name = "m_panelObject3dPreview";
            m_panelObject3dPreview.Size = new System.Drawing.Size(686, 590);
            m_panelObject3dPreview.TabIndex = 0;
            m_panelObject3dPreview.Visible = false;
            // 
            // m_sanitaryObjectViewer3D
            // 
            m_sanitaryObjectViewer3D.Dock = System.Windows.Forms.DockStyle.Fill;
            m_sanitaryObjectViewer3D.Location = new System.Drawing.Point(0, 0);
            m_sanitaryObjectViewer3D.Margin = new System.Windows.Forms.Padding(12);
            m_sanitaryObjectViewer3D.Name = "m_sanitaryObjectViewer3D";
            m_sanitaryObjectViewer3D.ShowInfoPanel = true;
            m_sanitaryObjectViewer3D.ShowObjectInGrayColor = false;
            m_sanitaryObjectViewer3D.ViewerHidden = false;
            m_sanitaryObjectViewer3D.Size = new System.Drawing.Size(686, 590);
            m_sanitaryObjectViewer3D.TabIndex = 0;
            // 
            // m_splitterLeft
            // 
            m_splitterLeft.Location = new System.Drawing.Point(686, 25);
            m_splitterLeft.Name = "m_splitterLeft";
            m_splitterLeft.Size = new System.Drawing.Size(4, 1488);
            m_splitterLeft.TabIndex = 10;
            m_splitterLeft.TabStop = false;
            // 
            // m_panelMain
            // 
            m_panelMain.Controls.Add(m_drametroObjectsListViewControl);
            m_panelMain.Controls.Add(m_panelBottom);
            m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            m_panelMain.Location = new System.Drawing.Point(690, 25);
            m_panelMain.Name = "m_panelMain";
            m_panelMain.Size = new System.Drawing.Size(1669, 1488);
            m_panelMain.TabIndex = 11;
            // 
            // m_drametroObjectsListViewControl
            // 
            m_drametroObjectsListViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            m_drametroObjectsListViewControl.Location = new System.Drawing.Point(0, 0);
            m_drametroObjectsListViewControl.Name = "m_drametroObjectsListViewControl";
            m_drametroObjectsListViewControl.ShowActionButtons = true;
            m_drametroObjectsListViewControl.Size = new System.Drawing.Size(1669, 1350);
            m_drametroObjectsListViewControl.TabIndex = 3;
            // 
            // m_panelBottom
            // 
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_panelBottom.Location = new System.Drawing.Point(0, 1350);
            m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new System.Drawing.Size(1669, 138);
            m_panelBottom.TabIndex = 8;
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
            m_buttonCancel.Location = new System.Drawing.Point(1381, 0);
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
            m_buttonCancel.Click += new System.EventHandler(OnCancelClick);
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
            m_buttonOk.Location = new System.Drawing.Point(1525, 0);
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
            // DrametroLiteObjectBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(2359, 1513);
            this.Controls.Add(m_panelMain);
            this.Controls.Add(m_splitterLeft);
            this.Controls.Add(m_panelLeft);
            this.Controls.Add(m_panelTop);
            this.Name = "DrametroLiteObjectBrowserForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lite Object Browser";
            m_panelLeft.ResumeLayout(false);
            m_panelObject3dPreview.ResumeLayout(false);
            m_panelMain.ResumeLayout(false);
            m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelTop;
        private System.Windows.Forms.Panel m_panelLeft;
        private SanitaryBrowser.DatabaseNavigationControl m_databaseNavigationTreeView;
        private System.Windows.Forms.Splitter m_splitterObject3DPreview;
        private System.Windows.Forms.Panel m_panelObject3dPreview;
        private SanitaryBrowser.SanitaryObjectViewer m_sanitaryObjectViewer3D;
        private System.Windows.Forms.Splitter m_splitterLeft;
        private System.Windows.Forms.Panel m_panelMain;
        private SanitaryBrowser.DrametroObjectsListViewControl m_drametroObjectsListViewControl;
        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
    }
}
