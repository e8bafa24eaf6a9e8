namespace SanitaryBrowser
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;using Priteza.Framework.Util;
    using Priteza.Geom3D;
    using Priteza.Geom3D.Objects3d;
    using VeltaZa.Exporter;
    using Priteza.Datamodel.Drametro.Var;
    using Priteza.Datamodel.Drametro;
    using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
    using Priteza.Datamodel.Drametro.Geo;
    using Priteza.Framework.UI;
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework;
    using Priteza.Framework.Skin;
    using Priteza.Framework.Skin.Controls;
    using ObjectViewer;

    /// <summary>
    /// Diese Form zeigt die Objekteigenschaften eines Bauteils an.
    /// </summary>
    public partial class ObjectPropertiesForm : Priteza.Framework.UI.PritezaDialog
    {
        private Object3DViewerControl m_object3DViewer;
        private Object3DViewerControl m_object3DViewerGenerator;
        /// <summary>
        /// Swatch and thumbnail pictures are drawn at a fraction of their nominal size; this factor
        /// sets how much larger the pictures are shown.
        /// </summary>
        private const Double ImageScaleFactor = 1.3; 
        #region Felder und Konstruktoren
        private   AdvancedTabControl m_propertiesTabControl;
        private   AdvancedButton m_buttonOk;
        private   System.Windows.Forms.Panel m_panelInfo;
        private   System.Windows.Forms.Panel m_panel3D;
        private   AdvancedButton m_buttonCancel;
        private   System.ComponentModel.IContainer components;
        private   Priteza.Framework.Skin.Controls.AdvancedPanel m_panelMain;
        private   System.Windows.Forms.ImageList imageListAlternativeMaterialien;
        private   System.Windows.Forms.Splitter m_splitter;
        private   System.Windows.Forms.Panel m_panelHost;
        private   System.Windows.Forms.Integration.ElementHost m_hostInfoPanel;
        private   Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOpenClose;
        private   LivingWallObject3DViewer m_owner;
        private   Priteza.Datamodel.Drametro.DrametroObject m_targetObject;
        private   Boolean m_isEditMode;
        private   Boolean m_isDirty;

        private readonly WPFControls.Sanitary.SanitaryPropertiesInfoPanel m_infoPanel;

        /// <summary>
        /// Standard c'tor.
        /// </summary>
        public ObjectPropertiesForm()
        {
            this.InitializeComponent();
            this.InitializeViewer();
            this.UpdateIcons();
            // The generator control only renders thumbnails off-screen and is never shown to the
            // user.
            this.m_object3DViewerGenerator.Visible = false;
            // Panel:
            m_infoPanel = new WPFControls.Sanitary.SanitaryPropertiesInfoPanel();
            // The WPF info panel can only be hosted after InitializeComponent has created the
            // ElementHost.
            this.m_hostInfoPanel.Child = m_infoPanel;
            // The lambda keeps this form subscribed to the skin manager for as long as the manager
            // lives, and it is never removed.
            Get.SkinManager.SkinThemeChanged += (a, b) =>  UpdateIcons();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Das Objekt.
        /// </summary>
        public Priteza.Datamodel.Drametro.DrametroObject TargetObject
        {
            get
            {
                return this.m_targetObject;
            }
            set
            {
                this.m_targetObject = value;
            }
        }

        /// <summary>
        /// Gibt an, ob der Dialog im Bearbeitungsmodus ist.
        /// </summary>
        public Boolean IsEditMode
        {
            get
            {
                return this.m_isEditMode;
            }
            set
            {
                this.m_isEditMode = value;
            }
        }
        #endregion


        #region public methods
        /// <summary>
        /// Der besitzende 3d-Viewer wird uebergeben.
        /// </summary>
        /// <param name="viewer">Der übergebene Viewer.</param>
        public void SetOwner(LivingWallObject3DViewer viewer)
        {
            this.m_owner = viewer;
        }

        #endregion

        #region private methode
        /// <summary>
        /// Setzt die Icons der Buttons passend zum aktuellen Skin.
        /// </summary>
        private void UpdateIcons()
        {
            this.m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            this.m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            this.m_buttonOpenClose.Icon = Get.SkinManager.GetIconById("Main\\PaintDWTexture.ico", 32);
        }

        /// <summary>
        /// Entfernt alle Tabseiten und meldet deren Auswahl-Ereignisse ab.
        /// </summary>
        private void ClearTabPages()
        {
            // Handlers are detached before the pages are cleared. This keeps list controls that
            // are still referenced elsewhere from calling back into a closed form.
#if OTHER_VERSION
            foreach (TabPage tabPage in m_propertiesTabControl.TabPages)
            {
                foreach (Control ctrl in tabPage.Controls)
                {
                    var lst = ctrl as ListBox;
                    var lv = ctrl as ListView;
                    if (lst != null)
                        lst.SelectedValueChanged -= new System.EventHandler(this.OnListBoxSelectedValueChanged);
                    if (lv != null)
                        lv.SelectedIndexChanged -= new System.EventHandler(this.OnListViewSelectedIndexChanged);
                }
            }
#endif
            this.m_propertiesTabControl.TabPages.Clear();
        }
        #endregion

        #region private overrided methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region private initializing methods
        /// <summary>
        /// Initialisierung aller Komponenten.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager info = new System.ComponentModel.ComponentResourceManager(typeof(ObjectPropertiesForm));
            this.m_propertiesTabControl = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_object3DViewerGenerator = new Object3DViewerControl(true);
            this.m_panelInfo = new System.Windows.Forms.Panel();
            this.m_hostInfoPanel = new System.Windows.Forms.Integration.ElementHost();
            this.m_panelHost = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panel3D = new System.Windows.Forms.Panel();
            this.m_panelMain = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_splitter = new System.Windows.Forms.Splitter();
            this.imageListAlternativeMaterialien = new System.Windows.Forms.ImageList(this.components);
            this.m_buttonOpenClose = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelInfo.SuspendLayout();
            this.m_panelHost.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_propertiesTabControl
            // 
            this.m_propertiesTabControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_propertiesTabControl.DrawMode = System.Windows.Forms.TabDrawMode.Normal;
            this.m_propertiesTabControl.HotTrack = true;
            this.m_propertiesTabControl.ItemSize = new System.Drawing.Size(150, 32);
            this.m_propertiesTabControl.LeftActiveLine = false;
            this.m_propertiesTabControl.LeftBorder = false;
            this.m_propertiesTabControl.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_propertiesTabControl.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.m_propertiesTabControl.Location = new System.Drawing.Point(0, 0);
            this.m_propertiesTabControl.Margin = new System.Windows.Forms.Padding(6);
            this.m_propertiesTabControl.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_propertiesTabControl.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.m_propertiesTabControl.Multiline = true;
            this.m_propertiesTabControl.Name = "m_propertiesTabControl";
            this.m_propertiesTabControl.SelectedIndex = 0;
            this.m_propertiesTabControl.Size = new System.Drawing.Size(736, 1687);
            this.m_propertiesTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_propertiesTabControl.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Custom;
            this.m_propertiesTabControl.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_propertiesTabControl.TabIndex = 0;
            this.m_propertiesTabControl.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.Location = new System.Drawing.Point(408, 0);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 163);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonOk.TabIndex = 12;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.OnButtonOkClick);
            // 
            // m_object3DViewerGenerator
            // 
            this.m_object3DViewerGenerator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_object3DViewerGenerator.f3DView = 900F;
            this.m_object3DViewerGenerator.Location = new System.Drawing.Point(902, 338);
            this.m_object3DViewerGenerator.Margin = new System.Windows.Forms.Padding(6);
            this.m_object3DViewerGenerator.ProjectionType = IObject3DViewer.ProjectionMode.Isometric;
            this.m_object3DViewerGenerator.Name = "m_object3DViewerGenerator";
            this.m_object3DViewerGenerator.Size = new System.Drawing.Size(160, 169);
            this.m_object3DViewerGenerator.TabIndex = 3;
            // 
            // m_panelInfo
            // 
            this.m_panelInfo.Controls.Add(this.m_hostInfoPanel);
            this.m_panelInfo.Controls.Add(this.m_panelHost);
            this.m_panelInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelInfo.Location = new System.Drawing.Point(0, 1687);
            this.m_panelInfo.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelInfo.Name = "m_panelInfo";
            this.m_panelInfo.Size = new System.Drawing.Size(2268, 163);
            this.m_panelInfo.TabIndex = 2;
            // 
            // m_hostInfoPanel
            // 
            this.m_hostInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_hostInfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_hostInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.m_hostInfoPanel.Margin = new System.Windows.Forms.Padding(6);
            this.m_hostInfoPanel.Name = "m_hostInfoPanel";
            this.m_hostInfoPanel.Size = new System.Drawing.Size(1716, 163);
            this.m_hostInfoPanel.TabIndex = 15;
            this.m_hostInfoPanel.Text = "elementHost1";
            this.m_hostInfoPanel.Child = null;
            // 
            // m_panelHost
            // 
            this.m_panelHost.BackColor = System.Drawing.Color.Transparent;
            this.m_panelHost.Controls.Add(this.m_buttonOpenClose);
            this.m_panelHost.Controls.Add(this.m_buttonCancel);
            this.m_panelHost.Controls.Add(this.m_buttonOk);
            this.m_panelHost.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelHost.Location = new System.Drawing.Point(1716, 0);
            this.m_panelHost.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelHost.Name = "m_panelHost";
            this.m_panelHost.Size = new System.Drawing.Size(552, 163);
            this.m_panelHost.TabIndex = 14;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(264, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 163);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonCancel.TabIndex = 13;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.OnButtonCancelClick);
            // 
            // m_panel3D
            // 
            this.m_panel3D.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel3D.Location = new System.Drawing.Point(736, 0);
            this.m_panel3D.Margin = new System.Windows.Forms.Padding(6);
            this.m_panel3D.Name = "m_panel3D";
            this.m_panel3D.Size = new System.Drawing.Size(1532, 1687);
            this.m_panel3D.TabIndex = 1;
            // 
            // m_panelMain
            // 
            this.m_panelMain.Advanced3DBorder = false;
            this.m_panelMain.BackColorGradient = System.Drawing.Color.White;
            this.m_panelMain.BottomBorder = false;
            this.m_panelMain.Controls.Add(this.m_splitter);
            this.m_panelMain.Controls.Add(this.m_panel3D);
            this.m_panelMain.Controls.Add(this.m_propertiesTabControl);
            this.m_panelMain.Controls.Add(this.m_object3DViewerGenerator);
            this.m_panelMain.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelMain.IgnoreSkin = false;
            this.m_panelMain.IsCurrent = false;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.NeedPaintDeepness = false;
            this.m_panelMain.Size = new System.Drawing.Size(2268, 1687);
            this.m_panelMain.TabIndex = 4;
            this.m_panelMain.TopBorder = false;
            this.m_panelMain.UseGradient = false;
            // 
            // m_splitter
            // 
            this.m_splitter.BackColor = System.Drawing.SystemColors.Control;
            this.m_splitter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitter.Location = new System.Drawing.Point(736, 0);
            this.m_splitter.Margin = new System.Windows.Forms.Padding(6);
            this.m_splitter.Name = "m_splitter";
            this.m_splitter.Size = new System.Drawing.Size(10, 1687);
            this.m_splitter.TabIndex = 4;
            this.m_splitter.TabStop = false;

            // 
            // imageListAlternativeMaterialien
            // 
            this.imageListAlternativeMaterialien.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListAlternativeMaterialien.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListAlternativeMaterialien.TransparentColor = System.Drawing.Color.Transparent;

            // -------
            // m_buttonOpenClose
            // -------
            this.m_buttonOpenClose.ActiveTextColor = false;
            this.m_buttonOpenClose.AdvancedMode = false;
            this.m_buttonOpenClose.AutoCheck = false;
            this.m_buttonOpenClose.AutoScaleIcon = false;
            this.m_buttonOpenClose.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOpenClose.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOpenClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOpenClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOpenClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOpenClose.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOpenClose.Checked = false;
            this.m_buttonOpenClose.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOpenClose.Description = "";
            this.m_buttonOpenClose.DisabledIcon = null;
            this.m_buttonOpenClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOpenClose.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOpenClose.Icon = null;
            this.m_buttonOpenClose.IconMouseDown = null;
            this.m_buttonOpenClose.IconMouseOver = null;
            this.m_buttonOpenClose.Id = null;
            this.m_buttonOpenClose.IgnoreSkin = false;
            this.m_buttonOpenClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOpenClose.Location = new System.Drawing.Point(40, 0);
            this.m_buttonOpenClose.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOpenClose.Name = "m_buttonOpenClose";
            this.m_buttonOpenClose.OneLine = false;
            this.m_buttonOpenClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOpenClose.ShowDialogIndicator = false;
            this.m_buttonOpenClose.ShowMenuIndicator = false;
            this.m_buttonOpenClose.ShowSettingsIndicator = false;
            this.m_buttonOpenClose.Size = new System.Drawing.Size(224, 163);
            this.m_buttonOpenClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonOpenClose.TabIndex = 18;
            this.m_buttonOpenClose.Text = "Open\\Close";
            this.m_buttonOpenClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOpenClose.TextAntiAlias = false;
            this.m_buttonOpenClose.TextOffset = 0;
            this.m_buttonOpenClose.UseOverline = false;
            this.m_buttonOpenClose.UseRightLine = false;
            this.m_buttonOpenClose.UseVisualStyleBackColor = false;
#if OTHER_VERSION
            this.m_buttonOpenClose.Click += new System.EventHandler(this.OnButtonOpenCloseClick);
#endif
            // -----
            //Form
            // -----            
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(2268, 1850);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_panelInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(info.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(12, 12, 12, 12);
            this.MinimumSize = new System.Drawing.Size(1934, 1088);
            this.Name = "ObjectPropertiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DRAMETRO Object Properties";
            this.m_panelInfo.ResumeLayout(false);
            this.m_panelHost.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void OnButtonOkClick(Object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Initialisierung der graphischen Komponenten.
        /// </summary>
        private void InitializeViewer()
        {
            // 
            // m_object3DViewer
            // 
            this.m_object3DViewer = new Object3DViewerControl(true);
            this.m_panel3D.Controls.Add(this.m_object3DViewer);
            this.m_object3DViewer.f3DView = 250F;
            this.m_object3DViewer.Location = new System.Drawing.Point(0, 0);
            this.m_object3DViewer.Size = new System.Drawing.Size(421, 416);
            this.m_object3DViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_object3DViewer.ProjectionType = IObject3DViewer.ProjectionMode.Isometric;
            this.m_object3DViewer.Name = "m_object3DViewer";
            this.m_object3DViewer.TabIndex = 2;
            this.m_object3DViewer.BackColor = ColorSchema.Object3DViewerBackgroundColor;
            
        }

        private void ApplyDarkBackground(Object sender, EventArgs e)
        {
            this.m_object3DViewer.BackColor = Color.DarkGray;
            ((ViewAdapter)this.m_object3DViewer.GetViewAdapter()).BackgroundColor = Color.DarkGray;
            ((ViewAdapter)this.m_object3DViewer.GetViewAdapter()).BackgroundColor = Color.FromArgb(0, 80, 80, 80);
                       // 22.5 degrees converted to radians gives about 0.3927, which is used for
                       // both angles at distance 740. Only the later BackgroundColor value takes
                       // effect, because it overwrites the first.
                       this.m_object3DViewer.Reset((float)(22.5 * (Math.PI / 180)), (float)-(22.5 * (Math.PI / 180)), 740f);  
        }

        private void RemoveObject3DViewer()
        {
            // The viewer is removed from the panel before it is disposed, so the panel never lays
            // out a disposed control.
            this.m_panel3D.Controls.Remove(this.m_object3DViewer);
            this.m_object3DViewer.Dispose();
        }

        #endregion

        #region private initializing methods
        /// <summary>
        /// Initialisierung aller Komponenten.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            // DPI compensation 
            if (this.DeviceDpi != 96)
            {
                m_propertiesTabControl.ItemSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(150, 32));
            }
            this.m_object3DViewerGenerator.BackColor = Color.White;
            // A clone of the camera is changed and then assigned back, so the generator's camera
            // changes in one step. The camera is moved to the origin, turned by π/8 in tilt and
            // pan, and moved back 1850 units to frame the assemblies.
            var cam = m_object3DViewerGenerator.Camera.Clone();
            cam.Location = Point3D.Zero;
            cam.Tilt -= Math.PI / 8;
            cam.Pan += Math.PI / 8;
            cam.MoveForward(-1850);
            this.m_object3DViewerGenerator.Camera.Assign(cam);
        }
        #endregion


        #region Helper Methode
        /// <summary>
        /// Shared by all instances: the base swatch size is 64 pixels, compensated for DPI once
        /// when the class is first used. For example, at 144 DPI it may become 96 pixels. Every
        /// swatch is drawn at this size divided by the "prozent" divisor.
        /// </summary>
        private static Rectangle s_imageBounds = new Rectangle(0, 0, Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(64), Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(64));

        /// <summary>
        /// Methode liefert ein Bitmap des Detailbau
        /// </summary>
        /// <param name="baugruppe">Die Baugruppe.</param>
        /// <param name="bounds">Die bounds.</param>
        /// <param name="drametroObject">drametroObject.</param>
        /// <param name="prozent">Der Wert wie die Bitmap verkleinert werden soll.</param>
        /// <returns></returns>
        private Bitmap RenderBaugruppeBitmap(Baugruppe baugruppe, Rectangle bounds, DrametroObject drametroObject, int prozent)
        {
            if (baugruppe != null)
            { 
                // The off-screen generator holds only one root at a time. Each call replaces the
                // previous assembly, so thumbnails must be rendered one after another. With a null
                // assembly the previous root is rendered again.
                m_object3DViewerGenerator.SetRoot((baugruppe.BuildThisBaugruppe(new Priteza.Datamodel.Drametro.BuildData(drametroObject), baugruppe.Auspraegung_Key)).Clone());  
            }
            ViewAdapter v = (ViewAdapter)m_object3DViewerGenerator.GetViewAdapter();
            // Width and height are integer-divided by "prozent", so a divisor of 2 on a 64-pixel
            // bound gives 32 pixels. A divisor of zero throws, and any remainder is dropped.
            v.GetBitmap(
                (int)((bounds.Width) / prozent), (int)((bounds.Height) / prozent),
                out var bmp);
            return bmp;
        }

        /// <summary>
        /// Erzeugt das Bitmap für die GeoBaugruppe.
        /// </summary>
        /// <param name="image">Das Bild.</param>
        /// <param name="material">Das Material.</param>
        /// <param name="size">Die Größe der Zeile.</param>
        /// <param name="prozent">Um wie viel Prozent soll es verkleinert wird.</param>
        /// <returns></returns>
        public Image DrawMaterialSwatch(ref Image image, Material material, Size size, int prozent)
        {
            Graphics g = Graphics.FromImage(image);    
            Brush brush;
            Pen pen;
            if (material != null && !string.IsNullOrEmpty(material.Texture))
            {
                Image img; ;
                var path = System.IO.Path.Combine(Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath, material.Texture);
                if (System.IO.File.Exists(path))
                    img = new Bitmap(path);
                else
                    img = Priteza.Framework.Get.SkinManager.GetImageById("\\NA_big.jpg");
                // The scaled copy replaces the loaded image. The brush is built from it, and then
                // the image is disposed while the brush is still in use for the fill.
                img = ImageUtil.FitImageToScale(img, new Size(size.Width / prozent, size.Height / prozent));
                brush = new TextureBrush(img);
                img.Dispose();
            }
            else if(material != null)
            {
                // Without a texture, the swatch is filled with the diffuse colour of the material.
                // Each R, G and B value is cast to int, and Color.FromArgb throws if a value lies
                // outside 0 to 255.
                brush = new SolidBrush(Color.FromArgb((int)(material.Definition.Diffuse.R), (int)material.Definition.Diffuse.G, (int)material.Definition.Diffuse.B));
            }
            else
            {
                brush = new SolidBrush(Color.White);
            }

            pen = new Pen(Color.Black, 2);

            // Fill and border cover the top-left region of the passed image at size divided by
            // "prozent". The rest of the image keeps its previous pixels.
            g.FillRectangle(brush, 0, 0, (int)(size.Width / prozent), (int)(size.Height / prozent));
            g.DrawRectangle(pen, 0, 0, (int)(size.Width / prozent), (int)(size.Height / prozent));

            pen.Dispose();
            brush.Dispose();
            g.Dispose();
            return image;
        }

        /// <summary>
        /// Die Methode erstellt und liefert die ImageList für die Varationsauswahl.
        /// </summary>
        /// <param name="image">Das von der MediumImageList-gelieferte Image.</param>
        /// <param name="variationPropertyItem">Das AlternativMaterial.</param>
        /// <param name="prozent">Wie viel Prozent soll es verkleinert werden.</param>
        /// <param name="drametroObject">Das drametroObject.</param>
        public void LoadVariationImage(ref Image image, VariationPropertyItem variationPropertyItem, Int32 prozent, DrametroObject drametroObject)
        {
            Graphics g = Graphics.FromImage(image);
            if (variationPropertyItem is MaterialVariationItem)
            {
                MaterialVariationItem m = (MaterialVariationItem)variationPropertyItem;

                Brush brush = null;
                Pen pen = null;
                try
                {
                    if (m.Material != null && !string.IsNullOrEmpty(m.Material.Texture))
                    {
                        Image img;
                        var path = System.IO.Path.Combine(Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath, m.Material.Texture);
                        if (System.IO.File.Exists(path))
                            img = ImageUtil.DecodeVsJpeg(path, true);
                        else
                            img = Priteza.Framework.Get.SkinManager.GetImageById("\\NA_big.jpg");
                        img = ImageUtil.FitImageToScale(img, new Size(s_imageBounds.Width / prozent, s_imageBounds.Height / prozent));
                        brush = new TextureBrush(img);
                        img.Dispose();
                    }
                    else if (m.Material != null)
                    {
                        brush = new SolidBrush(Color.FromArgb((int)(m.Material.Definition.Diffuse.R), (int)m.Material.Definition.Diffuse.G, (int)m.Material.Definition.Diffuse.B));
                    }
                    else
                    {
                        brush = new SolidBrush(Color.White);
                    }

                    pen = new Pen(Color.Black, 2);

                    g.FillRectangle(brush, 0, 0, (int)(s_imageBounds.Width / prozent), (int)(s_imageBounds.Height / prozent));
                    g.DrawRectangle(pen, 0, 0, (int)(s_imageBounds.Width / prozent), (int)(s_imageBounds.Height / prozent));
                }
                catch (Exception)
                {
                }
                finally
                {
                    pen?.Dispose();
                    brush?.Dispose();
                }
            }
            else if (variationPropertyItem is OptionalBaugruppeVariationItem)
            {
                var oV = (OptionalBaugruppeVariationItem)variationPropertyItem;
                var baugruppe = oV.Baugruppe;
                if (baugruppe == null)
                {
                    // If the item carries no assembly of its own, the code looks for the first
                    // pinned assembly of the scene object whose Auspraegung_Key matches the key of
                    // the item's first variant. If that lookup also fails, the secondary source is
                    // tried.
                    var vv1 = oV.GetWithAuspraegung_Key(0);
                    if (vv1 != null)
                    {
                        foreach (Baugruppe detailbaugruppe in drametroObject.SceneObject.GeoObject.AllPinBaugruppes)
                        {
                            if (detailbaugruppe.Auspraegung_Key == vv1.Key)
                            {
                                baugruppe = detailbaugruppe;
                                break;
                            }
                        }
                    }
                }
                if (baugruppe == null)
                {
                    baugruppe = oV.TryGetBaugruppeFromSecondary(0);
                }
                if (baugruppe != null)
                {
                    try
                    {
                        // The rendered bitmap replaces the caller's image through the ref
                        // parameter. The Graphics object above still points to the old image, so
                        // it is only disposed and never drawn on in this branch.
                        image = this.RenderBaugruppeBitmap(baugruppe, s_imageBounds, drametroObject, prozent);
                    }
                    catch (Exception e)
                    {
                        // A failed render is reported and then replaced by the corrupted-image
                        // icon, so one faulty assembly does not stop the remaining swatches from
                        // loading.
                        ErrorManager.Report("ObjectPropertiesForm::CreateImgList", e);
                        image = Priteza.Framework.Get.SkinManager.GetImageById("\\ImageListView\\corrupted.png");
                    }
                }
                else
                {
                    image = Priteza.Framework.Get.SkinManager.GetImageById("\\LanlaNo\\Variations.png");  
                }
            }
            else if (variationPropertyItem is LeftRightVariationItem)
            {
                var lrv = (LeftRightVariationItem)variationPropertyItem;
                // Only the exact strings "L" and "R" pick a hand image. Any other value, including
                // null, falls back to the undefined-hand image.
                switch (lrv.Auswahl)
                {
                    case "L":
                        image = Priteza.Framework.Get.SkinManager.GetImageById("\\LanlaNo\\handLeft_v.jpg");
                        break;
                    case "R":
                        image = Priteza.Framework.Get.SkinManager.GetImageById("\\LanlaNo\\handRight_v.jpg");
                        break;
                    default:
                        image = Priteza.Framework.Get.SkinManager.GetImageById("\\LanlaNo\\handUndef_v.jpg");
                        break;
                }
                image = ImageUtil.FitImageToScale(image, new Size(s_imageBounds.Width / prozent, s_imageBounds.Height / prozent));
            }
            else if (variationPropertyItem is GeometryTransformationVariationItem)
            {
                image = Priteza.Framework.Get.SkinManager.GetImageById("\\LanlaNo\\Variations.png");  
            }
            else
            {
                image = Priteza.Framework.Get.SkinManager.GetImageById("\\ImageListView\\corrupted.png");
            }
            g.Dispose();
        }
        #endregion

        protected override void OnClosing(CancelEventArgs e)
        {
            // Tabs and the 3D scene are released even when a handler cancels the close, because
            // the base handler runs first and e.Cancel is not checked.
            base.OnClosing(e);
            try
            {
                ClearTabPages();
                // The root is cleared so the viewer releases the displayed object. Any error is
                // reported instead of blocking the close.
                this.m_object3DViewer.SetRoot((Object3D)null);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ObjectPropertiesForm::OnClosing", "", ex, "", true);
            }
        }

        private void OnButtonCancelClick(Object sender, EventArgs e)
        {
            // Cancel only hides the form, so the same instance can be shown again. The
            // DialogResult is still set to Cancel.
            this.Hide();
        }
    }
}
