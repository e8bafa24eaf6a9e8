using System;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    partial class SaniObjectPropertiesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private AdvancedPanel m_panelBottom;
        private System.Windows.Forms.Integration.ElementHost m_hostInfoPanel;
        private Panel panel1;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private Panel m_panelLeft;
        private AdvancedTabControl m_tabControlObjectProperties;
        private TabPage m_tabPageVariations;
        private SaniObjectVariationControl m_saniObjectVariationControl;
        private TabPage m_tabPageObjectProperties;
        private AdvancedPanel m_panel;
        private SaniObjectPropertiesControl m_saniObjectPropertiesControl;
        private Splitter m_splitterLeft;
        private Panel m_panelMain;
        private AdvancedButton m_buttonHighlightSelection;
        private System.Windows.Forms.Integration.ElementHost m_elementHostForObjectPartListViewButton;
        private Panel m_panelRight;
        private Splitter m_splitterRight;
        private TabPage m_tabPageMaterialEditor;
        private MaterialEditor m_materialEditorControl;
        private TabPage m_tabPageGeometryEditor;
        private GeometryEditorControl m_geometryEditorControl;
        private TabPage m_tabPageLightEditor;
        private LightEditorControl m_lightEditorControl;
        private AdvancedButton m_buttonAnimationOpenClose2;
        private AdvancedButton advancedButton2;
        private AdvancedButton advancedButton1;
        private TabPage m_tabPageGeomEffect;
        private GeomEffectEditorControl m_geomEffectEditorControl;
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
            this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_hostInfoPanel = new System.Windows.Forms.Integration.ElementHost();
            this.advancedButton2 = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.advancedButton1 = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_buttonAnimationOpenClose2 = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelLeft = new System.Windows.Forms.Panel();
            this.m_tabControlObjectProperties = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.m_tabPageVariations = new System.Windows.Forms.TabPage();
            this.m_saniObjectVariationControl = new SanitaryBrowser.SaniObjectVariationControl();
            this.m_tabPageObjectProperties = new System.Windows.Forms.TabPage();
            this.m_panel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_saniObjectPropertiesControl = new SanitaryBrowser.SaniObjectPropertiesControl();
            this.m_tabPageMaterialEditor = new System.Windows.Forms.TabPage();
            this.m_materialEditorControl = new SanitaryBrowser.MaterialEditor();
            this.m_tabPageGeometryEditor = new System.Windows.Forms.TabPage();
            this.m_geometryEditorControl = new SanitaryBrowser.GeometryEditorControl();
            this.m_tabPageLightEditor = new System.Windows.Forms.TabPage();
            this.m_lightEditorControl = new SanitaryBrowser.LightEditorControl();
            this.m_tabPageGeomEffect = new System.Windows.Forms.TabPage();
            this.m_geomEffectEditorControl = new SanitaryBrowser.GeomEffectEditorControl();
            this.m_splitterLeft = new System.Windows.Forms.Splitter();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_buttonHighlightSelection = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_elementHostForObjectPartListViewButton = new System.Windows.Forms.Integration.ElementHost();
            this.m_panelRight = new System.Windows.Forms.Panel();
            this.m_splitterRight = new System.Windows.Forms.Splitter();
            this.m_panelBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_panelLeft.SuspendLayout();
            this.m_tabControlObjectProperties.SuspendLayout();
            this.m_tabPageVariations.SuspendLayout();
            this.m_tabPageObjectProperties.SuspendLayout();
            this.m_panel.SuspendLayout();
            this.m_tabPageMaterialEditor.SuspendLayout();
            this.m_tabPageGeometryEditor.SuspendLayout();
            this.m_tabPageLightEditor.SuspendLayout();
            this.m_tabPageGeomEffect.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.BottomBorder = false;
            this.m_panelBottom.Controls.Add(this.m_hostInfoPanel);
            this.m_panelBottom.Controls.Add(this.advancedButton2);
            this.m_panelBottom.Controls.Add(this.advancedButton1);
            this.m_panelBottom.Controls.Add(this.panel1);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 877);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(1134, 85);
            this.m_panelBottom.TabIndex = 34;
            this.m_panelBottom.TopBorder = false;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_hostInfoPanel
            // 
            this.m_hostInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_hostInfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_hostInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.m_hostInfoPanel.Name = "m_hostInfoPanel";
            this.m_hostInfoPanel.Size = new System.Drawing.Size(872, 85);
            this.m_hostInfoPanel.TabIndex = 6;
            this.m_hostInfoPanel.Text = "elementHost1";
            this.m_hostInfoPanel.Child = null;
            // 
            // advancedButton2
            // 
            this.advancedButton2.ActiveTextColor = false;
            this.advancedButton2.AdvancedMode = false;
            this.advancedButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedButton2.AutoCheck = false;
            this.advancedButton2.AutoScaleIcon = false;
            this.advancedButton2.BackColor = System.Drawing.Color.Transparent;
            this.advancedButton2.BackColorGradient = System.Drawing.Color.White;
            this.advancedButton2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.advancedButton2.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.advancedButton2.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.advancedButton2.BottomColorGradient = System.Drawing.Color.Empty;
            this.advancedButton2.Checked = false;
            this.advancedButton2.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedButton2.Description = "";
            this.advancedButton2.DisabledIcon = null;
            this.advancedButton2.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedButton2.Icon = null;
            this.advancedButton2.IconMouseDown = null;
            this.advancedButton2.IconMouseOver = null;
            this.advancedButton2.Id = null;
            this.advancedButton2.IgnoreSkin = false;
            this.advancedButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.advancedButton2.Location = new System.Drawing.Point(833, 6);
            this.advancedButton2.Name = "advancedButton2";
            this.advancedButton2.OneLine = false;
            this.advancedButton2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.advancedButton2.ShowDialogIndicator = false;
            this.advancedButton2.ShowMenuIndicator = false;
            this.advancedButton2.ShowSettingsIndicator = false;
            this.advancedButton2.Size = new System.Drawing.Size(37, 24);
            this.advancedButton2.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Colored;
            this.advancedButton2.TabIndex = 4;
            this.advancedButton2.Text = "Hole";
            this.advancedButton2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.advancedButton2.TextAntiAlias = false;
            this.advancedButton2.TextOffset = 0;
            this.advancedButton2.UseOverline = false;
            this.advancedButton2.UseRightLine = false;
            this.advancedButton2.UseVisualStyleBackColor = false;
            this.advancedButton2.Visible = false;
            this.advancedButton2.Click += new System.EventHandler(this.OnCreateNewHole);
            // 
            // advancedButton1
            // 
            this.advancedButton1.ActiveTextColor = false;
            this.advancedButton1.AdvancedMode = false;
            this.advancedButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedButton1.AutoCheck = false;
            this.advancedButton1.AutoScaleIcon = false;
            this.advancedButton1.BackColor = System.Drawing.Color.Transparent;
            this.advancedButton1.BackColorGradient = System.Drawing.Color.White;
            this.advancedButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.advancedButton1.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.advancedButton1.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.advancedButton1.BottomColorGradient = System.Drawing.Color.Empty;
            this.advancedButton1.Checked = false;
            this.advancedButton1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedButton1.Description = "";
            this.advancedButton1.DisabledIcon = null;
            this.advancedButton1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedButton1.Icon = null;
            this.advancedButton1.IconMouseDown = null;
            this.advancedButton1.IconMouseOver = null;
            this.advancedButton1.Id = null;
            this.advancedButton1.IgnoreSkin = false;
            this.advancedButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.advancedButton1.Location = new System.Drawing.Point(832, 36);
            this.advancedButton1.Name = "advancedButton1";
            this.advancedButton1.OneLine = false;
            this.advancedButton1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.advancedButton1.ShowDialogIndicator = false;
            this.advancedButton1.ShowMenuIndicator = false;
            this.advancedButton1.ShowSettingsIndicator = false;
            this.advancedButton1.Size = new System.Drawing.Size(38, 20);
            this.advancedButton1.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Colored;
            this.advancedButton1.TabIndex = 3;
            this.advancedButton1.Text = "Cut";
            this.advancedButton1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.advancedButton1.TextAntiAlias = false;
            this.advancedButton1.TextOffset = 0;
            this.advancedButton1.UseOverline = false;
            this.advancedButton1.UseRightLine = false;
            this.advancedButton1.UseVisualStyleBackColor = false;
            this.advancedButton1.Visible = false;
            this.advancedButton1.Click += new System.EventHandler(this.OnCutWithSelectedSolid);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.m_buttonAnimationOpenClose2);
            this.panel1.Controls.Add(this.m_buttonCancel);
            this.panel1.Controls.Add(this.m_buttonOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(872, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(262, 85);
            this.panel1.TabIndex = 5;
            // 
            // m_buttonAnimationOpenClose2
            // 
            this.m_buttonAnimationOpenClose2.ActiveTextColor = false;
            this.m_buttonAnimationOpenClose2.AdvancedMode = false;
            this.m_buttonAnimationOpenClose2.AutoCheck = false;
            this.m_buttonAnimationOpenClose2.AutoScaleIcon = false;
            this.m_buttonAnimationOpenClose2.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAnimationOpenClose2.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAnimationOpenClose2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAnimationOpenClose2.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.m_buttonAnimationOpenClose2.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.m_buttonAnimationOpenClose2.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAnimationOpenClose2.Checked = false;
            this.m_buttonAnimationOpenClose2.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAnimationOpenClose2.Description = "";
            this.m_buttonAnimationOpenClose2.DisabledIcon = null;
            this.m_buttonAnimationOpenClose2.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonAnimationOpenClose2.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAnimationOpenClose2.Icon = null;
            this.m_buttonAnimationOpenClose2.IconMouseDown = null;
            this.m_buttonAnimationOpenClose2.IconMouseOver = null;
            this.m_buttonAnimationOpenClose2.Id = null;
            this.m_buttonAnimationOpenClose2.IgnoreSkin = false;
            this.m_buttonAnimationOpenClose2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonAnimationOpenClose2.Location = new System.Drawing.Point(12, 0);
            this.m_buttonAnimationOpenClose2.Name = "m_buttonAnimationOpenClose";
            this.m_buttonAnimationOpenClose2.OneLine = false;
            this.m_buttonAnimationOpenClose2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAnimationOpenClose2.ShowDialogIndicator = false;
            this.m_buttonAnimationOpenClose2.ShowMenuIndicator = false;
            this.m_buttonAnimationOpenClose2.ShowSettingsIndicator = false;
            this.m_buttonAnimationOpenClose2.Size = new System.Drawing.Size(106, 85);
            this.m_buttonAnimationOpenClose2.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Colored;
            this.m_buttonAnimationOpenClose2.TabIndex = 3;
            this.m_buttonAnimationOpenClose2.Text = "Open\\Close";
            this.m_buttonAnimationOpenClose2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonAnimationOpenClose2.TextAntiAlias = false;
            this.m_buttonAnimationOpenClose2.TextOffset = 0;
            this.m_buttonAnimationOpenClose2.UseOverline = false;
            this.m_buttonAnimationOpenClose2.UseRightLine = false;
            this.m_buttonAnimationOpenClose2.UseVisualStyleBackColor = false;
            this.m_buttonAnimationOpenClose2.Click += new System.EventHandler(this.OnOpenClose);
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
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(118, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 85);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Colored;
            this.m_buttonCancel.TabIndex = 2;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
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
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(190, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 85);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Colored;
            this.m_buttonOk.TabIndex = 1;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.OnSave);
            // 
            // m_panelLeft
            // 
            this.m_panelLeft.Controls.Add(this.m_tabControlObjectProperties);
            this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panelLeft.Location = new System.Drawing.Point(0, 0);
            this.m_panelLeft.Name = "m_panelLeft";
            this.m_panelLeft.Size = new System.Drawing.Size(362, 877);
            this.m_panelLeft.TabIndex = 35;
            // 
            // m_tabControlObjectProperties
            // 
            this.m_tabControlObjectProperties.ActiveBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_tabControlObjectProperties.BackColorGradient = System.Drawing.Color.Silver;
            this.m_tabControlObjectProperties.BackColorGradientSelected = System.Drawing.Color.LightGray;
            this.m_tabControlObjectProperties.BoldFont = true;
            this.m_tabControlObjectProperties.ControlColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_tabControlObjectProperties.Controls.Add(this.m_tabPageVariations);
            this.m_tabControlObjectProperties.Controls.Add(this.m_tabPageObjectProperties);
            this.m_tabControlObjectProperties.Controls.Add(this.m_tabPageMaterialEditor);
            this.m_tabControlObjectProperties.Controls.Add(this.m_tabPageGeometryEditor);
            this.m_tabControlObjectProperties.Controls.Add(this.m_tabPageLightEditor);
            this.m_tabControlObjectProperties.Controls.Add(this.m_tabPageGeomEffect);
            this.m_tabControlObjectProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControlObjectProperties.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.m_tabControlObjectProperties.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_tabControlObjectProperties.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.m_tabControlObjectProperties.HotTrack = true;
            this.m_tabControlObjectProperties.ItemSize = new System.Drawing.Size(80, 30);
            this.m_tabControlObjectProperties.LeftActiveLine = false;
            this.m_tabControlObjectProperties.LeftBorder = false;
            this.m_tabControlObjectProperties.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_tabControlObjectProperties.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.m_tabControlObjectProperties.Location = new System.Drawing.Point(0, 0);
            this.m_tabControlObjectProperties.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabControlObjectProperties.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_tabControlObjectProperties.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.m_tabControlObjectProperties.Multiline = true;
            this.m_tabControlObjectProperties.Name = "m_tabControlObjectProperties";
            this.m_tabControlObjectProperties.Padding = new System.Drawing.Point(6, 8);
            this.m_tabControlObjectProperties.SelectedIndex = 0;
            this.m_tabControlObjectProperties.Size = new System.Drawing.Size(362, 877);
            this.m_tabControlObjectProperties.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_tabControlObjectProperties.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Flat;
            this.m_tabControlObjectProperties.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_tabControlObjectProperties.TabIndex = 0;
            this.m_tabControlObjectProperties.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_tabControlObjectProperties.SelectedIndexChanged += new System.EventHandler(this.OnSelectedTabChanged);
            // 
            // m_tabPageVariations
            // 
            this.m_tabPageVariations.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.m_tabPageVariations.Controls.Add(this.m_saniObjectVariationControl);
            this.m_tabPageVariations.Location = new System.Drawing.Point(4, 64);
            this.m_tabPageVariations.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabPageVariations.Name = "m_tabPageVariations";
            this.m_tabPageVariations.Size = new System.Drawing.Size(354, 809);
            this.m_tabPageVariations.TabIndex = 1;
            this.m_tabPageVariations.Text = "Variations";
            // 
            // m_saniObjectVariationControl
            // 
            this.m_saniObjectVariationControl.AutoScroll = true;
            this.m_saniObjectVariationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_saniObjectVariationControl.HasVariations = false;
            this.m_saniObjectVariationControl.Location = new System.Drawing.Point(0, 0);
            this.m_saniObjectVariationControl.Name = "m_saniObjectVariationControl";
            this.m_saniObjectVariationControl.Size = new System.Drawing.Size(354, 809);
            this.m_saniObjectVariationControl.TabIndex = 0;
            this.m_saniObjectVariationControl.ChangeObjectVariation += new SanitaryBrowser.SaniObjectVariationControl.VariationChangedHandler(this.OnObjectVariationChanged);
            // 
            // m_tabPageObjectProperties
            // 
            this.m_tabPageObjectProperties.BackColor = System.Drawing.Color.Gainsboro;
            this.m_tabPageObjectProperties.Controls.Add(this.m_panel);
            this.m_tabPageObjectProperties.Location = new System.Drawing.Point(4, 64);
            this.m_tabPageObjectProperties.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabPageObjectProperties.Name = "m_tabPageObjectProperties";
            this.m_tabPageObjectProperties.Size = new System.Drawing.Size(354, 809);
            this.m_tabPageObjectProperties.TabIndex = 0;
            this.m_tabPageObjectProperties.Text = "Properties";
            // 
            // m_panel
            // 
            this.m_panel.Advanced3DBorder = false;
            this.m_panel.BackColor = System.Drawing.Color.Transparent;
            this.m_panel.BackColorGradient = System.Drawing.Color.White;
            this.m_panel.BottomBorder = false;
            this.m_panel.Controls.Add(this.m_saniObjectPropertiesControl);
            this.m_panel.DarkShadeColor = System.Drawing.Color.DarkGray;
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel.ForeColorGradient = System.Drawing.Color.Gainsboro;
            this.m_panel.IgnoreSkin = false;
            this.m_panel.IsCurrent = true;
            this.m_panel.Location = new System.Drawing.Point(0, 0);
            this.m_panel.Name = "m_panel";
            this.m_panel.NeedPaintDeepness = false;
            this.m_panel.Size = new System.Drawing.Size(354, 809);
            this.m_panel.TabIndex = 0;
            this.m_panel.TopBorder = false;
            this.m_panel.UseGradient = false;
            // 
            // m_saniObjectPropertiesControl
            // 
            this.m_saniObjectPropertiesControl.AutoScroll = true;
            this.m_saniObjectPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_saniObjectPropertiesControl.Location = new System.Drawing.Point(0, 0);
            this.m_saniObjectPropertiesControl.Name = "m_saniObjectPropertiesControl";
            this.m_saniObjectPropertiesControl.Size = new System.Drawing.Size(354, 809);
            this.m_saniObjectPropertiesControl.TabIndex = 0;
            this.m_saniObjectPropertiesControl.ObjectSizeChanged += new SanitaryBrowser.SaniObjectPropertiesControl.SizeChangedHandler(this.OnObjectGeometryChanged);
            // 
            // m_tabPageMaterialEditor
            // 
            this.m_tabPageMaterialEditor.BackColor = System.Drawing.SystemColors.Control;
            this.m_tabPageMaterialEditor.Controls.Add(this.m_materialEditorControl);
            this.m_tabPageMaterialEditor.Location = new System.Drawing.Point(4, 64);
            this.m_tabPageMaterialEditor.Name = "m_tabPageMaterialEditor";
            this.m_tabPageMaterialEditor.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageMaterialEditor.Size = new System.Drawing.Size(354, 809);
            this.m_tabPageMaterialEditor.TabIndex = 3;
            this.m_tabPageMaterialEditor.Text = "Material";
            // 
            // m_materialEditorControl
            // 
            this.m_materialEditorControl.AutoScroll = true;
            this.m_materialEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_materialEditorControl.Location = new System.Drawing.Point(3, 3);
            this.m_materialEditorControl.Name = "m_materialEditorControl";
            this.m_materialEditorControl.Size = new System.Drawing.Size(348, 803);
            this.m_materialEditorControl.TabIndex = 0;
            // 
            // m_tabPageGeometryEditor
            // 
            this.m_tabPageGeometryEditor.BackColor = System.Drawing.SystemColors.Control;
            this.m_tabPageGeometryEditor.Controls.Add(this.m_geometryEditorControl);
            this.m_tabPageGeometryEditor.Location = new System.Drawing.Point(4, 64);
            this.m_tabPageGeometryEditor.Name = "m_tabPageGeometryEditor";
            this.m_tabPageGeometryEditor.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageGeometryEditor.Size = new System.Drawing.Size(354, 809);
            this.m_tabPageGeometryEditor.TabIndex = 4;
            this.m_tabPageGeometryEditor.Text = "Geometry";
            // 
            // m_geometryEditorControl
            // 
            this.m_geometryEditorControl.AutoScroll = true;
            this.m_geometryEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_geometryEditorControl.EditPartsMode = false;
            this.m_geometryEditorControl.Location = new System.Drawing.Point(3, 3);
            this.m_geometryEditorControl.Name = "m_geometryEditorControl";
            this.m_geometryEditorControl.Size = new System.Drawing.Size(348, 803);
            this.m_geometryEditorControl.TabIndex = 0;
            // 
            // m_tabPageLightEditor
            // 
            this.m_tabPageLightEditor.BackColor = System.Drawing.SystemColors.Control;
            this.m_tabPageLightEditor.Controls.Add(this.m_lightEditorControl);
            this.m_tabPageLightEditor.Location = new System.Drawing.Point(4, 64);
            this.m_tabPageLightEditor.Name = "m_tabPageLightEditor";
            this.m_tabPageLightEditor.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageLightEditor.Size = new System.Drawing.Size(354, 809);
            this.m_tabPageLightEditor.TabIndex = 5;
            this.m_tabPageLightEditor.Text = "Light";
            // 
            // m_lightEditorControl
            // 
            this.m_lightEditorControl.AutoScroll = true;
            this.m_lightEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lightEditorControl.Location = new System.Drawing.Point(3, 3);
            this.m_lightEditorControl.Name = "m_lightEditorControl";
            this.m_lightEditorControl.Size = new System.Drawing.Size(348, 803);
            this.m_lightEditorControl.TabIndex = 0;
            // 
            // m_tabPageGeomEffect
            // 
            this.m_tabPageGeomEffect.Controls.Add(this.m_geomEffectEditorControl);
            this.m_tabPageGeomEffect.Location = new System.Drawing.Point(4, 64);
            this.m_tabPageGeomEffect.Name = "m_tabPageGeomEffect";
            this.m_tabPageGeomEffect.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageGeomEffect.Size = new System.Drawing.Size(354, 809);
            this.m_tabPageGeomEffect.TabIndex = 6;
            this.m_tabPageGeomEffect.Text = "Effect";
            this.m_tabPageGeomEffect.UseVisualStyleBackColor = true;
            // 
            // m_geomEffectEditorControl
            // 
            this.m_geomEffectEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_geomEffectEditorControl.Location = new System.Drawing.Point(3, 3);
            this.m_geomEffectEditorControl.Margin = new System.Windows.Forms.Padding(2);
            this.m_geomEffectEditorControl.Name = "m_geomEffectEditorControl";
            this.m_geomEffectEditorControl.Size = new System.Drawing.Size(348, 803);
            this.m_geomEffectEditorControl.TabIndex = 0;
            // 
            // m_splitterLeft
            // 
            this.m_splitterLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitterLeft.Location = new System.Drawing.Point(362, 0);
            this.m_splitterLeft.Name = "m_splitterLeft";
            this.m_splitterLeft.Size = new System.Drawing.Size(6, 877);
            this.m_splitterLeft.TabIndex = 0;
            this.m_splitterLeft.TabStop = false;
            // 
            // m_panelMain
            // 
            this.m_panelMain.BackColor = System.Drawing.Color.Transparent;
            this.m_panelMain.Controls.Add(this.m_buttonHighlightSelection);
            this.m_panelMain.Controls.Add(this.m_elementHostForObjectPartListViewButton);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(368, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(511, 877);
            this.m_panelMain.TabIndex = 1;
            // 
            // m_buttonHighlightSelection
            // 
            this.m_buttonHighlightSelection.ActiveTextColor = false;
            this.m_buttonHighlightSelection.AdvancedMode = false;
            this.m_buttonHighlightSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonHighlightSelection.AutoCheck = true;
            this.m_buttonHighlightSelection.AutoScaleIcon = false;
            this.m_buttonHighlightSelection.AutoSize = true;
            this.m_buttonHighlightSelection.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonHighlightSelection.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonHighlightSelection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonHighlightSelection.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.m_buttonHighlightSelection.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.FourSide;
            this.m_buttonHighlightSelection.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonHighlightSelection.Checked = false;
            this.m_buttonHighlightSelection.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonHighlightSelection.Description = "";
            this.m_buttonHighlightSelection.DisabledIcon = null;
            this.m_buttonHighlightSelection.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.m_buttonHighlightSelection.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonHighlightSelection.Icon = null;
            this.m_buttonHighlightSelection.IconMouseDown = null;
            this.m_buttonHighlightSelection.IconMouseOver = null;
            this.m_buttonHighlightSelection.Id = null;
            this.m_buttonHighlightSelection.IgnoreSkin = false;
            this.m_buttonHighlightSelection.Location = new System.Drawing.Point(0, 837);
            this.m_buttonHighlightSelection.Name = "m_buttonHighlightSelection";
            this.m_buttonHighlightSelection.OneLine = false;
            this.m_buttonHighlightSelection.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonHighlightSelection.ShowDialogIndicator = false;
            this.m_buttonHighlightSelection.ShowMenuIndicator = false;
            this.m_buttonHighlightSelection.ShowSettingsIndicator = false;
            this.m_buttonHighlightSelection.Size = new System.Drawing.Size(240, 40);
            this.m_buttonHighlightSelection.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonHighlightSelection.TabIndex = 1;
            this.m_buttonHighlightSelection.TextAntiAlias = false;
            this.m_buttonHighlightSelection.TextOffset = 0;
            this.m_buttonHighlightSelection.UseOverline = false;
            this.m_buttonHighlightSelection.UseRightLine = false;
            this.m_buttonHighlightSelection.UseVisualStyleBackColor = false;
            this.m_buttonHighlightSelection.Visible = false;
            this.m_buttonHighlightSelection.CheckedChanged += new System.EventHandler(this.OnHighlightSelection_CheckedChanged);
            // 
            // m_elementHostForObjectPartListViewButton
            // 
            this.m_elementHostForObjectPartListViewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_elementHostForObjectPartListViewButton.BackColor = System.Drawing.Color.Transparent;
            this.m_elementHostForObjectPartListViewButton.BackColorTransparent = true;
            this.m_elementHostForObjectPartListViewButton.ForeColor = System.Drawing.Color.Transparent;
            this.m_elementHostForObjectPartListViewButton.Location = new System.Drawing.Point(0, 0);
            this.m_elementHostForObjectPartListViewButton.MaximumSize = new System.Drawing.Size(44, 220);
            this.m_elementHostForObjectPartListViewButton.MinimumSize = new System.Drawing.Size(44, 220);
            this.m_elementHostForObjectPartListViewButton.Name = "m_elementHostForObjectPartListViewButton";
            this.m_elementHostForObjectPartListViewButton.Size = new System.Drawing.Size(44, 220);
            this.m_elementHostForObjectPartListViewButton.TabIndex = 0;
            this.m_elementHostForObjectPartListViewButton.Child = null;
            // 
            // m_panelRight
            // 
            this.m_panelRight.BackColor = System.Drawing.Color.Transparent;
            this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelRight.Location = new System.Drawing.Point(884, 0);
            this.m_panelRight.MaximumSize = new System.Drawing.Size(700, 0);
            this.m_panelRight.MinimumSize = new System.Drawing.Size(250, 0);
            this.m_panelRight.Name = "m_panelRight";
            this.m_panelRight.Size = new System.Drawing.Size(250, 877);
            this.m_panelRight.TabIndex = 2;
            // 
            // m_splitterRight
            // 
            this.m_splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_splitterRight.Location = new System.Drawing.Point(879, 0);
            this.m_splitterRight.Name = "m_splitterRight";
            this.m_splitterRight.Size = new System.Drawing.Size(5, 877);
            this.m_splitterRight.TabIndex = 0;
            this.m_splitterRight.TabStop = false;
            // 
            // SaniObjectPropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(1134, 962);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_splitterLeft);
            this.Controls.Add(this.m_panelLeft);
            this.Controls.Add(this.m_splitterRight);
            this.Controls.Add(this.m_panelRight);
            this.Controls.Add(this.m_panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(980, 600);
            this.Name = "SaniObjectPropertiesForm";
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Object Properties";
            this.m_panelBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.m_panelLeft.ResumeLayout(false);
            this.m_tabControlObjectProperties.ResumeLayout(false);
            this.m_tabPageVariations.ResumeLayout(false);
            this.m_tabPageObjectProperties.ResumeLayout(false);
            this.m_panel.ResumeLayout(false);
            this.m_tabPageMaterialEditor.ResumeLayout(false);
            this.m_tabPageGeometryEditor.ResumeLayout(false);
            this.m_tabPageLightEditor.ResumeLayout(false);
            this.m_tabPageGeomEffect.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
