/*
 * Shows a sanitary room object in a rotate-only 3D preview next to a property panel, and lets the
 * user change its name, description and object type. The constructor builds the controls and adds
 * the viewer, and InitForm applies skin icons and subscribes to theme changes. LoadRoomObject must
 * be called before the dialog is shown: it stores the object, puts a transformed clone into the
 * viewer, copies the object's fields into the controls and fills the type picker. After the dialog
 * closes, SaveChanges compares the editable fields with the stored object, writes any differences
 * back, and returns whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.UI;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using static Priteza.Framework.Unit;
using Priteza.Datamodel;
using Priteza.Datamodel.Util;
using Priteza.Geom3D.Objects3d;
using ObjectViewer;

namespace SanitaryBrowser
{
    /// <summary>
    /// Dijalog za definiranje objekta.
    /// </summary>
    public partial class ObjectWithoutDbPropertiesDialog : PritezaDialog
    {
        /// <summary>
        /// Created in InitializeControl rather than InitializeComponent, and docked into m_panel3D.
        /// </summary>
        private Object3DViewerControl m_object3DViewer;
        /// <summary>
        /// Set by LoadRoomObject; SetSanitaryObjectInfo, InitializeSettings,
        /// InitializeObject3DViewer and SaveChanges all read this field.
        /// </summary>
        private RoomObject roomObject;
        private IContainer components = null;
        private AdvancedPanel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private AdvancedPanel m_PanelMain;
        private AdvancedPanel m_propertiesPanel;
        private AdvancedPanel m_panel3D;
        private System.Windows.Forms.Splitter m_splitter;
        private AdvancedTextBox m_seriesTextBox;
        private AdvancedLabel m_seriesLabel;
        private AdvancedLabel m_brandLabel;
        private AdvancedTextBox m_brandTextBox;
        private AdvancedLabel m_poligonsLabel;
        private AdvancedTextBox m_poligonsTextBox;
        private AdvancedLabel m_labelEAN;
        private AdvancedTextBox m_textBoxEAN;
        private AdvancedLabel m_labelLayingHeight;
        private NumericUpDownEx m_numericLayingHeight;
        private AdvancedLabel m_labelDefaultWallDistance;
        private NumericUpDownEx m_numericDefaultWallDistance;
        private AdvancedLabel m_labelMountingPivotLocation;
        private NumericUpDownEx m_numericMountingPivotLocation;
        private System.Windows.Forms.Integration.ElementHost m_elementHostComboboxTypes;
        /// <summary>
        /// Hosted as the Child of m_elementHostComboboxTypes; SaveChanges reads its
        /// SelectedObjectType to decide whether the type changed.
        /// </summary>
        private SanitaryObjectTypePicker m_comboBoxObjectTypes;
        private AdvancedLabel label4;
        private AdvancedComboBox m_comboBoxPriceUnit;
        private AdvancedLabel m_labelPrice;
        private NumericUpDownEx m_numericPrice;
        private AdvancedTextBox m_textBoxDescription;
        private AdvancedTextBox m_textBoxName;
        private AdvancedLabel label3;
        private AdvancedLabel m_labelMountingHeight;
        private AdvancedLabel m_labelWidth;
        private AdvancedLabel label2;
        private NumericUpDownEx m_numericWidth;
        private NumericUpDownEx m_numericThickness;
        private AdvancedLabel m_labelHeight;
        private NumericUpDownEx m_numericMountingHeight;
        private NumericUpDownEx m_numericHeight;
        private AdvancedLabel label1;
        private AdvancedLabel m_labelThickness;
        private AdvancedTextBox m_textBoxOrderNumber;
        /// <summary>
        /// Starts checked and disabled, so the dialog shows proportional resizing as locked and the
        /// user cannot toggle it.
        /// </summary>
        private AdvancedButton m_buttonLock;
        private AdvancedLabel advancedLabel4;
        private System.Windows.Forms.PictureBox m_brandLogoPictureBox;

        #region Constructor & Init

        /// <summary>
        /// Konstruktor klase.
        /// </summary>
        public ObjectWithoutDbPropertiesDialog()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, because it adds the viewer into m_panel3D, which
            // that method creates.
            this.InitializeControl();
        }

        /// <summary>
        /// Metoda se poziva prilikom inicijalizacije dijaloga.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            // Sets the icons once at startup; the subscription on the next line repeats this
            // whenever the theme changes.
            this.InitializeSkin();
            Get.SkinManager.SkinThemeChanged += new EventHandler(this.OnSkinThemeChanged);
        }

        /// <summary>
        /// Sadrzi inicijalizaciju komponenti interfacea. 
        /// Poziva se u konstruktoru.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelBottom = new AdvancedPanel();
            this.m_buttonCancel = new AdvancedButton();
            this.m_buttonOk = new AdvancedButton();
            this.m_PanelMain = new AdvancedPanel();
            this.m_panel3D = new AdvancedPanel();
            this.m_splitter = new System.Windows.Forms.Splitter();
            this.m_propertiesPanel = new AdvancedPanel();
            this.advancedLabel4 = new AdvancedLabel();
            this.m_brandLogoPictureBox = new System.Windows.Forms.PictureBox();
            this.m_seriesTextBox = new AdvancedTextBox();
            this.m_seriesLabel = new AdvancedLabel();
            this.m_brandLabel = new AdvancedLabel();
            this.m_brandTextBox = new AdvancedTextBox();
            this.m_poligonsLabel = new AdvancedLabel();
            this.m_poligonsTextBox = new AdvancedTextBox();
            this.m_labelEAN = new AdvancedLabel();
            this.m_textBoxEAN = new AdvancedTextBox();
            this.m_labelLayingHeight = new AdvancedLabel();
            this.m_numericLayingHeight = new NumericUpDownEx();
            this.m_labelDefaultWallDistance = new AdvancedLabel();
            this.m_numericDefaultWallDistance = new NumericUpDownEx();
            this.m_labelMountingPivotLocation = new AdvancedLabel();
            this.m_numericMountingPivotLocation = new NumericUpDownEx();
            this.m_elementHostComboboxTypes = new System.Windows.Forms.Integration.ElementHost();
            this.m_comboBoxObjectTypes = new SanitaryObjectTypePicker();
            this.label4 = new AdvancedLabel();
            this.m_comboBoxPriceUnit = new AdvancedComboBox();
            this.m_labelPrice = new AdvancedLabel();
            this.m_numericPrice = new NumericUpDownEx();
            this.m_textBoxDescription = new AdvancedTextBox();
            this.m_textBoxName = new AdvancedTextBox();
            this.label3 = new AdvancedLabel();
            this.m_labelMountingHeight = new AdvancedLabel();
            this.m_labelWidth = new AdvancedLabel();
            this.label2 = new AdvancedLabel();
            this.m_numericWidth = new NumericUpDownEx();
            this.m_numericThickness = new NumericUpDownEx();
            this.m_labelHeight = new AdvancedLabel();
            this.m_numericMountingHeight = new NumericUpDownEx();
            this.m_numericHeight = new NumericUpDownEx();
            this.label1 = new AdvancedLabel();
            this.m_labelThickness = new AdvancedLabel();
            this.m_textBoxOrderNumber = new AdvancedTextBox();
            this.m_buttonLock = new AdvancedButton();
            this.m_panelBottom.SuspendLayout();
            this.m_PanelMain.SuspendLayout();
            this.m_propertiesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_brandLogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.BottomBorder = false;
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 841);
            this.m_panelBottom.Name = "advancedPanel1";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(1287, 85);
            this.m_panelBottom.TabIndex = 0;
            this.m_panelBottom.TopBorder = false;
            this.m_panelBottom.UseGradient = false;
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
            this.m_buttonCancel.Location = new System.Drawing.Point(1143, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 85);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 15;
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
            this.m_buttonOk.Location = new System.Drawing.Point(1215, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 85);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonOk.TabIndex = 14;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_PanelMain
            // 
            this.m_PanelMain.Advanced3DBorder = false;
            this.m_PanelMain.BackColorGradient = System.Drawing.Color.White;
            this.m_PanelMain.BottomBorder = false;
            this.m_PanelMain.Controls.Add(this.m_panel3D);
            this.m_PanelMain.Controls.Add(this.m_splitter);
            this.m_PanelMain.Controls.Add(this.m_propertiesPanel);
            this.m_PanelMain.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_PanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PanelMain.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_PanelMain.IgnoreSkin = false;
            this.m_PanelMain.IsCurrent = false;
            this.m_PanelMain.Location = new System.Drawing.Point(0, 0);
            this.m_PanelMain.Name = "m_PanelMain";
            this.m_PanelMain.NeedPaintDeepness = false;
            this.m_PanelMain.Size = new System.Drawing.Size(1287, 841);
            this.m_PanelMain.TabIndex = 1;
            this.m_PanelMain.TopBorder = false;
            this.m_PanelMain.UseGradient = false;
            // 
            // m_panel3D
            // 
            this.m_panel3D.Advanced3DBorder = false;
            this.m_panel3D.BackColorGradient = System.Drawing.Color.White;
            this.m_panel3D.BottomBorder = false;
            this.m_panel3D.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panel3D.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel3D.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panel3D.IgnoreSkin = false;
            this.m_panel3D.IsCurrent = false;
            this.m_panel3D.Location = new System.Drawing.Point(0, 0);
            this.m_panel3D.Name = "m_panel3D";
            this.m_panel3D.NeedPaintDeepness = false;
            this.m_panel3D.Size = new System.Drawing.Size(913, 841);
            this.m_panel3D.TabIndex = 2;
            this.m_panel3D.TopBorder = false;
            this.m_panel3D.UseGradient = false;
            // 
            // m_splitter
            // 
            this.m_splitter.BackColor = System.Drawing.SystemColors.Control;
            this.m_splitter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_splitter.Location = new System.Drawing.Point(913, 0);
            this.m_splitter.Name = "m_splitter";
            this.m_splitter.Size = new System.Drawing.Size(6, 841);
            this.m_splitter.TabIndex = 5;
            this.m_splitter.TabStop = false;
            // 
            // m_propertiesPanel
            // 
            this.m_propertiesPanel.Advanced3DBorder = false;
            this.m_propertiesPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_propertiesPanel.BottomBorder = false;
            this.m_propertiesPanel.Controls.Add(this.advancedLabel4);
            this.m_propertiesPanel.Controls.Add(this.m_brandLogoPictureBox);
            this.m_propertiesPanel.Controls.Add(this.m_seriesTextBox);
            this.m_propertiesPanel.Controls.Add(this.m_seriesLabel);
            this.m_propertiesPanel.Controls.Add(this.m_brandLabel);
            this.m_propertiesPanel.Controls.Add(this.m_brandTextBox);
            this.m_propertiesPanel.Controls.Add(this.m_poligonsLabel);
            this.m_propertiesPanel.Controls.Add(this.m_poligonsTextBox);
            this.m_propertiesPanel.Controls.Add(this.m_labelEAN);
            this.m_propertiesPanel.Controls.Add(this.m_textBoxEAN);
            this.m_propertiesPanel.Controls.Add(this.m_labelLayingHeight);
            this.m_propertiesPanel.Controls.Add(this.m_numericLayingHeight);
            this.m_propertiesPanel.Controls.Add(this.m_labelDefaultWallDistance);
            this.m_propertiesPanel.Controls.Add(this.m_numericDefaultWallDistance);
            this.m_propertiesPanel.Controls.Add(this.m_labelMountingPivotLocation);
            this.m_propertiesPanel.Controls.Add(this.m_numericMountingPivotLocation);
            this.m_propertiesPanel.Controls.Add(this.m_elementHostComboboxTypes);
            this.m_propertiesPanel.Controls.Add(this.label4);
            this.m_propertiesPanel.Controls.Add(this.m_comboBoxPriceUnit);
            this.m_propertiesPanel.Controls.Add(this.m_labelPrice);
            this.m_propertiesPanel.Controls.Add(this.m_numericPrice);
            this.m_propertiesPanel.Controls.Add(this.m_textBoxDescription);
            this.m_propertiesPanel.Controls.Add(this.m_textBoxName);
            this.m_propertiesPanel.Controls.Add(this.label3);
            this.m_propertiesPanel.Controls.Add(this.m_labelMountingHeight);
            this.m_propertiesPanel.Controls.Add(this.m_labelWidth);
            this.m_propertiesPanel.Controls.Add(this.label2);
            this.m_propertiesPanel.Controls.Add(this.m_numericWidth);
            this.m_propertiesPanel.Controls.Add(this.m_numericThickness);
            this.m_propertiesPanel.Controls.Add(this.m_labelHeight);
            this.m_propertiesPanel.Controls.Add(this.m_numericMountingHeight);
            this.m_propertiesPanel.Controls.Add(this.m_numericHeight);
            this.m_propertiesPanel.Controls.Add(this.label1);
            this.m_propertiesPanel.Controls.Add(this.m_labelThickness);
            this.m_propertiesPanel.Controls.Add(this.m_textBoxOrderNumber);
            this.m_propertiesPanel.Controls.Add(this.m_buttonLock);
            this.m_propertiesPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_propertiesPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_propertiesPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_propertiesPanel.IgnoreSkin = false;
            this.m_propertiesPanel.IsCurrent = false;
            this.m_propertiesPanel.Location = new System.Drawing.Point(919, 0);
            this.m_propertiesPanel.Name = "m_propertiesPanel";
            this.m_propertiesPanel.NeedPaintDeepness = false;
            this.m_propertiesPanel.Size = new System.Drawing.Size(368, 841);
            this.m_propertiesPanel.TabIndex = 1;
            this.m_propertiesPanel.TopBorder = false;
            this.m_propertiesPanel.UseGradient = false;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.advancedLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel4.Location = new System.Drawing.Point(0, 0);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(368, 32);
            this.advancedLabel4.TabIndex = 111;
            this.advancedLabel4.Text = "Properties";
            this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_brandLogoPictureBox
            // 
            this.m_brandLogoPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_brandLogoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_brandLogoPictureBox.Location = new System.Drawing.Point(107, 35);
            this.m_brandLogoPictureBox.Name = "m_brandLogoPictureBox";
            this.m_brandLogoPictureBox.Size = new System.Drawing.Size(155, 65);
            this.m_brandLogoPictureBox.TabIndex = 110;
            this.m_brandLogoPictureBox.TabStop = false;
            // 
            // m_seriesTextBox
            // 
            this.m_seriesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_seriesTextBox.DrawHover = true;
            this.m_seriesTextBox.Location = new System.Drawing.Point(146, 135);
            this.m_seriesTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_seriesTextBox.Name = "m_seriesTextBox";
            this.m_seriesTextBox.ReadOnly = true;
            this.m_seriesTextBox.Size = new System.Drawing.Size(189, 20);
            this.m_seriesTextBox.TabIndex = 107;
            // 
            // m_seriesLabel
            // 
            this.m_seriesLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_seriesLabel.Location = new System.Drawing.Point(28, 135);
            this.m_seriesLabel.Name = "m_seriesLabel";
            this.m_seriesLabel.Size = new System.Drawing.Size(112, 20);
            this.m_seriesLabel.TabIndex = 109;
            this.m_seriesLabel.Text = "Series";
            this.m_seriesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_brandLabel
            // 
            this.m_brandLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_brandLabel.Location = new System.Drawing.Point(28, 110);
            this.m_brandLabel.Name = "m_brandLabel";
            this.m_brandLabel.Size = new System.Drawing.Size(112, 20);
            this.m_brandLabel.TabIndex = 108;
            this.m_brandLabel.Text = "Brand";
            this.m_brandLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_brandTextBox
            // 
            this.m_brandTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_brandTextBox.DrawHover = true;
            this.m_brandTextBox.Location = new System.Drawing.Point(146, 110);
            this.m_brandTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_brandTextBox.Name = "m_brandTextBox";
            this.m_brandTextBox.ReadOnly = true;
            this.m_brandTextBox.Size = new System.Drawing.Size(189, 20);
            this.m_brandTextBox.TabIndex = 106;
            // 
            // m_poligonsLabel
            // 
            this.m_poligonsLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_poligonsLabel.Location = new System.Drawing.Point(26, 500);
            this.m_poligonsLabel.Name = "m_poligonsLabel";
            this.m_poligonsLabel.Size = new System.Drawing.Size(112, 20);
            this.m_poligonsLabel.TabIndex = 105;
            this.m_poligonsLabel.Text = "Poligons";
            this.m_poligonsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_poligonsTextBox
            // 
            this.m_poligonsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_poligonsTextBox.DrawHover = true;
            this.m_poligonsTextBox.Location = new System.Drawing.Point(144, 500);
            this.m_poligonsTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_poligonsTextBox.Name = "m_poligonsTextBox";
            this.m_poligonsTextBox.ReadOnly = true;
            this.m_poligonsTextBox.Size = new System.Drawing.Size(189, 20);
            this.m_poligonsTextBox.TabIndex = 104;
            // 
            // m_labelEAN
            // 
            this.m_labelEAN.BackColor = System.Drawing.Color.Transparent;
            this.m_labelEAN.Location = new System.Drawing.Point(14, 475);
            this.m_labelEAN.Name = "m_labelEAN";
            this.m_labelEAN.Size = new System.Drawing.Size(126, 20);
            this.m_labelEAN.TabIndex = 103;
            this.m_labelEAN.Text = "EAN";
            this.m_labelEAN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxEAN
            // 
            this.m_textBoxEAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxEAN.DrawHover = true;
            this.m_textBoxEAN.Location = new System.Drawing.Point(146, 475);
            this.m_textBoxEAN.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxEAN.Name = "m_textBoxEAN";
            this.m_textBoxEAN.ReadOnly = true;
            this.m_textBoxEAN.Size = new System.Drawing.Size(189, 20);
            this.m_textBoxEAN.TabIndex = 87;
            // 
            // m_labelLayingHeight
            // 
            this.m_labelLayingHeight.BackColor = System.Drawing.Color.Transparent;
            this.m_labelLayingHeight.Location = new System.Drawing.Point(17, 422);
            this.m_labelLayingHeight.Name = "m_labelLayingHeight";
            this.m_labelLayingHeight.Size = new System.Drawing.Size(124, 22);
            this.m_labelLayingHeight.TabIndex = 102;
            this.m_labelLayingHeight.Text = "Laying height";
            this.m_labelLayingHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericLayingHeight
            // 
            this.m_numericLayingHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericLayingHeight.BackColor = System.Drawing.Color.White;
            this.m_numericLayingHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericLayingHeight.DecimalPlaces = 1;
            this.m_numericLayingHeight.Empty = false;
            this.m_numericLayingHeight.Enabled = false;
            this.m_numericLayingHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericLayingHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericLayingHeight.IsIncrementOnMouseWheel = true;
            this.m_numericLayingHeight.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericLayingHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericLayingHeight.Location = new System.Drawing.Point(146, 422);
            this.m_numericLayingHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericLayingHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericLayingHeight.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.m_numericLayingHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericLayingHeight.Name = "m_numericLayingHeight";
            this.m_numericLayingHeight.QuickMode = false;
            this.m_numericLayingHeight.ReadOnly = false;
            this.m_numericLayingHeight.Size = new System.Drawing.Size(189, 20);
            this.m_numericLayingHeight.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericLayingHeight.TabIndex = 85;
            this.m_numericLayingHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericLayingHeight.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericLayingHeight.UseUnitsFromSettings = true;
            this.m_numericLayingHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericLayingHeight.ValueHidden = false;
            this.m_numericLayingHeight.VisibleButtons = true;
            this.m_numericLayingHeight.VisibleIncrementButton = true;
            this.m_numericLayingHeight.VisibleUnit = true;
            // 
            // m_labelDefaultWallDistance
            // 
            this.m_labelDefaultWallDistance.BackColor = System.Drawing.Color.Transparent;
            this.m_labelDefaultWallDistance.Location = new System.Drawing.Point(19, 397);
            this.m_labelDefaultWallDistance.Name = "m_labelDefaultWallDistance";
            this.m_labelDefaultWallDistance.Size = new System.Drawing.Size(122, 20);
            this.m_labelDefaultWallDistance.TabIndex = 101;
            this.m_labelDefaultWallDistance.Text = "Default wall distance";
            this.m_labelDefaultWallDistance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericDefaultWallDistance
            // 
            this.m_numericDefaultWallDistance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericDefaultWallDistance.BackColor = System.Drawing.Color.White;
            this.m_numericDefaultWallDistance.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericDefaultWallDistance.DecimalPlaces = 1;
            this.m_numericDefaultWallDistance.Empty = false;
            this.m_numericDefaultWallDistance.Enabled = false;
            this.m_numericDefaultWallDistance.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericDefaultWallDistance.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericDefaultWallDistance.IsIncrementOnMouseWheel = true;
            this.m_numericDefaultWallDistance.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericDefaultWallDistance.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericDefaultWallDistance.Location = new System.Drawing.Point(146, 397);
            this.m_numericDefaultWallDistance.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericDefaultWallDistance.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericDefaultWallDistance.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.m_numericDefaultWallDistance.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericDefaultWallDistance.Name = "m_numericDefaultWallDistance";
            this.m_numericDefaultWallDistance.QuickMode = false;
            this.m_numericDefaultWallDistance.ReadOnly = false;
            this.m_numericDefaultWallDistance.Size = new System.Drawing.Size(189, 20);
            this.m_numericDefaultWallDistance.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericDefaultWallDistance.TabIndex = 84;
            this.m_numericDefaultWallDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericDefaultWallDistance.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericDefaultWallDistance.UseUnitsFromSettings = true;
            this.m_numericDefaultWallDistance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericDefaultWallDistance.ValueHidden = false;
            this.m_numericDefaultWallDistance.VisibleButtons = true;
            this.m_numericDefaultWallDistance.VisibleIncrementButton = true;
            this.m_numericDefaultWallDistance.VisibleUnit = true;
            // 
            // m_labelMountingPivotLocation
            // 
            this.m_labelMountingPivotLocation.BackColor = System.Drawing.Color.Transparent;
            this.m_labelMountingPivotLocation.Location = new System.Drawing.Point(22, 372);
            this.m_labelMountingPivotLocation.Name = "m_labelMountingPivotLocation";
            this.m_labelMountingPivotLocation.Size = new System.Drawing.Size(119, 20);
            this.m_labelMountingPivotLocation.TabIndex = 100;
            this.m_labelMountingPivotLocation.Text = "Mounting pivot";
            this.m_labelMountingPivotLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericMountingPivotLocation
            // 
            this.m_numericMountingPivotLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericMountingPivotLocation.BackColor = System.Drawing.Color.White;
            this.m_numericMountingPivotLocation.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericMountingPivotLocation.DecimalPlaces = 2;
            this.m_numericMountingPivotLocation.Empty = false;
            this.m_numericMountingPivotLocation.Enabled = false;
            this.m_numericMountingPivotLocation.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_numericMountingPivotLocation.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericMountingPivotLocation.IsIncrementOnMouseWheel = true;
            this.m_numericMountingPivotLocation.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536})};
            this.m_numericMountingPivotLocation.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\""};
            this.m_numericMountingPivotLocation.Location = new System.Drawing.Point(146, 372);
            this.m_numericMountingPivotLocation.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericMountingPivotLocation.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericMountingPivotLocation.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericMountingPivotLocation.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericMountingPivotLocation.Name = "m_numericMountingPivotLocation";
            this.m_numericMountingPivotLocation.QuickMode = false;
            this.m_numericMountingPivotLocation.ReadOnly = false;
            this.m_numericMountingPivotLocation.Size = new System.Drawing.Size(189, 20);
            this.m_numericMountingPivotLocation.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericMountingPivotLocation.TabIndex = 83;
            this.m_numericMountingPivotLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericMountingPivotLocation.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericMountingPivotLocation.UseUnitsFromSettings = false;
            this.m_numericMountingPivotLocation.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericMountingPivotLocation.ValueHidden = false;
            this.m_numericMountingPivotLocation.VisibleButtons = true;
            this.m_numericMountingPivotLocation.VisibleIncrementButton = true;
            this.m_numericMountingPivotLocation.VisibleUnit = false;
            // 
            // m_elementHostComboboxTypes
            // 
            this.m_elementHostComboboxTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_elementHostComboboxTypes.Location = new System.Drawing.Point(146, 235);
            this.m_elementHostComboboxTypes.Name = "m_elementHostComboboxTypes";
            this.m_elementHostComboboxTypes.Size = new System.Drawing.Size(188, 22);
            this.m_elementHostComboboxTypes.TabIndex = 99;
            this.m_elementHostComboboxTypes.Text = "ComboBox elementHost";
            this.m_elementHostComboboxTypes.Child = this.m_comboBoxObjectTypes;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(14, 210);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(126, 20);
            this.label4.TabIndex = 98;
            this.label4.Text = "Description";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBoxPriceUnit
            // 
            this.m_comboBoxPriceUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBoxPriceUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxPriceUnit.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxPriceUnit.DrawText = true;
            this.m_comboBoxPriceUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxPriceUnit.Enabled = false;
            this.m_comboBoxPriceUnit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxPriceUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxPriceUnit.ItemImageShift = ((int)(0));
            this.m_comboBoxPriceUnit.ItemTextShift = 0F;
            this.m_comboBoxPriceUnit.Location = new System.Drawing.Point(270, 447);
            this.m_comboBoxPriceUnit.Name = "m_comboBoxPriceUnit";
            this.m_comboBoxPriceUnit.Size = new System.Drawing.Size(64, 21);
            this.m_comboBoxPriceUnit.TabIndex = 97;
            // 
            // m_labelPrice
            // 
            this.m_labelPrice.BackColor = System.Drawing.Color.Transparent;
            this.m_labelPrice.Location = new System.Drawing.Point(58, 447);
            this.m_labelPrice.Name = "m_labelPrice";
            this.m_labelPrice.Size = new System.Drawing.Size(80, 20);
            this.m_labelPrice.TabIndex = 96;
            this.m_labelPrice.Text = "Price";
            this.m_labelPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericPrice
            // 
            this.m_numericPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericPrice.BackColor = System.Drawing.Color.White;
            this.m_numericPrice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericPrice.DecimalPlaces = 2;
            this.m_numericPrice.Empty = false;
            this.m_numericPrice.Enabled = false;
            this.m_numericPrice.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericPrice.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericPrice.IsIncrementOnMouseWheel = true;
            this.m_numericPrice.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericPrice.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericPrice.Location = new System.Drawing.Point(146, 447);
            this.m_numericPrice.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.m_numericPrice.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericPrice.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericPrice.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericPrice.Name = "m_numericPrice";
            this.m_numericPrice.QuickMode = false;
            this.m_numericPrice.ReadOnly = false;
            this.m_numericPrice.Size = new System.Drawing.Size(118, 20);
            this.m_numericPrice.SizeButtons = new System.Drawing.Size(24, 20);
            this.m_numericPrice.TabIndex = 86;
            this.m_numericPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericPrice.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericPrice.UseUnitsFromSettings = false;
            this.m_numericPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericPrice.ValueHidden = false;
            this.m_numericPrice.VisibleButtons = true;
            this.m_numericPrice.VisibleIncrementButton = false;
            this.m_numericPrice.VisibleUnit = false;
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxDescription.DrawHover = true;
            this.m_textBoxDescription.Location = new System.Drawing.Point(146, 210);
            this.m_textBoxDescription.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size(189, 20);
            this.m_textBoxDescription.TabIndex = 78;
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxName.DrawHover = true;
            this.m_textBoxName.Location = new System.Drawing.Point(146, 185);
            this.m_textBoxName.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.Size = new System.Drawing.Size(189, 20);
            this.m_textBoxName.TabIndex = 77;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(20, 235);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(121, 22);
            this.label3.TabIndex = 95;
            this.label3.Text = "Object type";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelMountingHeight
            // 
            this.m_labelMountingHeight.BackColor = System.Drawing.Color.Transparent;
            this.m_labelMountingHeight.Location = new System.Drawing.Point(22, 347);
            this.m_labelMountingHeight.Name = "m_labelMountingHeight";
            this.m_labelMountingHeight.Size = new System.Drawing.Size(119, 20);
            this.m_labelMountingHeight.TabIndex = 92;
            this.m_labelMountingHeight.Text = "Mounting height";
            this.m_labelMountingHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelWidth
            // 
            this.m_labelWidth.BackColor = System.Drawing.Color.Transparent;
            this.m_labelWidth.Location = new System.Drawing.Point(44, 267);
            this.m_labelWidth.Name = "m_labelWidth";
            this.m_labelWidth.Size = new System.Drawing.Size(96, 20);
            this.m_labelWidth.TabIndex = 89;
            this.m_labelWidth.Text = "Width";
            this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(28, 185);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 20);
            this.label2.TabIndex = 94;
            this.label2.Text = "Name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericWidth
            // 
            this.m_numericWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericWidth.BackColor = System.Drawing.Color.White;
            this.m_numericWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericWidth.DecimalPlaces = 1;
            this.m_numericWidth.Empty = false;
            this.m_numericWidth.Enabled = false;
            this.m_numericWidth.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericWidth.IsIncrementOnMouseWheel = true;
            this.m_numericWidth.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericWidth.Location = new System.Drawing.Point(146, 267);
            this.m_numericWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.m_numericWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericWidth.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericWidth.Name = "m_numericWidth";
            this.m_numericWidth.QuickMode = false;
            this.m_numericWidth.ReadOnly = false;
            this.m_numericWidth.Size = new System.Drawing.Size(188, 20);
            this.m_numericWidth.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericWidth.TabIndex = 79;
            this.m_numericWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericWidth.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericWidth.UseUnitsFromSettings = true;
            this.m_numericWidth.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericWidth.ValueHidden = false;
            this.m_numericWidth.VisibleButtons = true;
            this.m_numericWidth.VisibleIncrementButton = true;
            this.m_numericWidth.VisibleUnit = true;
            // 
            // m_numericThickness
            // 
            this.m_numericThickness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericThickness.BackColor = System.Drawing.Color.White;
            this.m_numericThickness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericThickness.DecimalPlaces = 1;
            this.m_numericThickness.Empty = false;
            this.m_numericThickness.Enabled = false;
            this.m_numericThickness.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericThickness.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericThickness.IsIncrementOnMouseWheel = true;
            this.m_numericThickness.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericThickness.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericThickness.Location = new System.Drawing.Point(146, 292);
            this.m_numericThickness.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.m_numericThickness.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericThickness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericThickness.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericThickness.Name = "m_numericThickness";
            this.m_numericThickness.QuickMode = false;
            this.m_numericThickness.ReadOnly = false;
            this.m_numericThickness.Size = new System.Drawing.Size(188, 20);
            this.m_numericThickness.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericThickness.TabIndex = 80;
            this.m_numericThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericThickness.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericThickness.UseUnitsFromSettings = true;
            this.m_numericThickness.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericThickness.ValueHidden = false;
            this.m_numericThickness.VisibleButtons = true;
            this.m_numericThickness.VisibleIncrementButton = true;
            this.m_numericThickness.VisibleUnit = true;
            // 
            // m_labelHeight
            // 
            this.m_labelHeight.BackColor = System.Drawing.Color.Transparent;
            this.m_labelHeight.Location = new System.Drawing.Point(11, 317);
            this.m_labelHeight.Name = "m_labelHeight";
            this.m_labelHeight.Size = new System.Drawing.Size(129, 20);
            this.m_labelHeight.TabIndex = 91;
            this.m_labelHeight.Text = "Height";
            this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericMountingHeight
            // 
            this.m_numericMountingHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericMountingHeight.BackColor = System.Drawing.Color.White;
            this.m_numericMountingHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericMountingHeight.DecimalPlaces = 1;
            this.m_numericMountingHeight.Empty = false;
            this.m_numericMountingHeight.Enabled = false;
            this.m_numericMountingHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericMountingHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericMountingHeight.IsIncrementOnMouseWheel = true;
            this.m_numericMountingHeight.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericMountingHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericMountingHeight.Location = new System.Drawing.Point(146, 347);
            this.m_numericMountingHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericMountingHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericMountingHeight.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.m_numericMountingHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericMountingHeight.Name = "m_numericMountingHeight";
            this.m_numericMountingHeight.QuickMode = false;
            this.m_numericMountingHeight.ReadOnly = false;
            this.m_numericMountingHeight.Size = new System.Drawing.Size(189, 20);
            this.m_numericMountingHeight.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericMountingHeight.TabIndex = 82;
            this.m_numericMountingHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericMountingHeight.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericMountingHeight.UseUnitsFromSettings = true;
            this.m_numericMountingHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericMountingHeight.ValueHidden = false;
            this.m_numericMountingHeight.VisibleButtons = true;
            this.m_numericMountingHeight.VisibleIncrementButton = true;
            this.m_numericMountingHeight.VisibleUnit = true;
            // 
            // m_numericHeight
            // 
            this.m_numericHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericHeight.BackColor = System.Drawing.Color.White;
            this.m_numericHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericHeight.DecimalPlaces = 1;
            this.m_numericHeight.Empty = false;
            this.m_numericHeight.Enabled = false;
            this.m_numericHeight.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericHeight.IsIncrementOnMouseWheel = true;
            this.m_numericHeight.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericHeight.Location = new System.Drawing.Point(146, 317);
            this.m_numericHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericHeight.Name = "m_numericHeight";
            this.m_numericHeight.QuickMode = false;
            this.m_numericHeight.ReadOnly = false;
            this.m_numericHeight.Size = new System.Drawing.Size(188, 20);
            this.m_numericHeight.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericHeight.TabIndex = 81;
            this.m_numericHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericHeight.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericHeight.UseUnitsFromSettings = true;
            this.m_numericHeight.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericHeight.ValueHidden = false;
            this.m_numericHeight.VisibleButtons = true;
            this.m_numericHeight.VisibleIncrementButton = true;
            this.m_numericHeight.VisibleUnit = true;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(28, 160);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 20);
            this.label1.TabIndex = 93;
            this.label1.Text = "Order number";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelThickness
            // 
            this.m_labelThickness.BackColor = System.Drawing.Color.Transparent;
            this.m_labelThickness.Location = new System.Drawing.Point(44, 292);
            this.m_labelThickness.Name = "m_labelThickness";
            this.m_labelThickness.Size = new System.Drawing.Size(96, 20);
            this.m_labelThickness.TabIndex = 90;
            this.m_labelThickness.Text = "Thickness";
            this.m_labelThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxOrderNumber
            // 
            this.m_textBoxOrderNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxOrderNumber.DrawHover = true;
            this.m_textBoxOrderNumber.Location = new System.Drawing.Point(146, 160);
            this.m_textBoxOrderNumber.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxOrderNumber.Name = "m_textBoxOrderNumber";
            this.m_textBoxOrderNumber.ReadOnly = true;
            this.m_textBoxOrderNumber.Size = new System.Drawing.Size(189, 20);
            this.m_textBoxOrderNumber.TabIndex = 76;
            // 
            // m_buttonLock
            // 
            this.m_buttonLock.ActiveTextColor = false;
            this.m_buttonLock.AdvancedMode = true;
            this.m_buttonLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonLock.AutoCheck = true;
            this.m_buttonLock.AutoScaleIcon = false;
            this.m_buttonLock.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonLock.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonLock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonLock.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonLock.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonLock.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonLock.Checked = true;
            this.m_buttonLock.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonLock.Description = "Proportional resizing";
            this.m_buttonLock.DisabledIcon = null;
            this.m_buttonLock.Enabled = false;
            this.m_buttonLock.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonLock.Icon = null;
            this.m_buttonLock.IconMouseDown = null;
            this.m_buttonLock.IconMouseOver = null;
            this.m_buttonLock.Id = null;
            this.m_buttonLock.IgnoreSkin = false;
            this.m_buttonLock.Location = new System.Drawing.Point(337, 267);
            this.m_buttonLock.Name = "m_buttonLock";
            this.m_buttonLock.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonLock.ShowDialogIndicator = false;
            this.m_buttonLock.ShowSettingsIndicator = false;
            this.m_buttonLock.Size = new System.Drawing.Size(22, 70);
            this.m_buttonLock.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ListViewItem;
            this.m_buttonLock.TabIndex = 88;
            this.m_buttonLock.TextAntiAlias = false;
            this.m_buttonLock.TextOffset = 0;
            this.m_buttonLock.UseOverline = false;
            this.m_buttonLock.UseRightLine = false;
            this.m_buttonLock.UseVisualStyleBackColor = false;
            // 
            // ObjectWithoutDbPropertiesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1287, 926);
            this.Controls.Add(this.m_PanelMain);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "ObjectWithoutDBPropertiesForm";
            this.Text = "Object Properties";
            this.m_panelBottom.ResumeLayout(false);
            this.m_PanelMain.ResumeLayout(false);
            this.m_propertiesPanel.ResumeLayout(false);
            this.m_propertiesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_brandLogoPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Poništava resurse koje koristi komponenta
        /// </summary>
        /// <param name="disposing">true ako upravljani resursi trebaju biti obrisani, inače false.</param>
        protected override void Dispose(bool disposing)
        {
            // The standard dispose pattern: managed components are released only when disposing is
            // true, and the base class always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Metoda se poziva kada se promjeni skin u postavkama.
        /// Mijenaju se boje i ikone.
        /// </summary>
        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            // Reloads the icons and the viewer background so they match the new theme.
            this.InitializeSkin();
        }

        /// <summary>
        /// Inicijalizacija izgleda dijaloga.
        /// </summary>
        private void InitializeSkin()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();

            // The panel behind the 3D viewer takes the viewer background colour from the colour
            // schema.
            m_panel3D.BackColor = ColorSchema.Object3DViewerBackgroundColor;

            // The enabled icon and the disabled icon are both set, because the lock button is
            // created disabled.
            m_buttonLock.Icon = Get.SkinManager.GetIconById("Main\\locked.ico", 16);
            m_buttonLock.DisabledIcon = Get.SkinManager.GetIconById("Main\\locked_.ico", 16);
        }

        #region Methods

        /// <summary>
        /// Inicijalizira objekt property forma sa objektom 3D pogleda.
        /// </summary>
        internal void LoadRoomObject(RoomObject roomObject)
        {
            // Stored first because the three helpers below read the field. SetSanitaryObjectInfo
            // returns early on null, but InitializeSettings dereferences roomObject, so a null
            // argument throws there.
            this.roomObject = roomObject;
            this.InitializeObject3DViewer();
            this.SetSanitaryObjectInfo();
            // The 0 is only a fallback; InitializeSettings replaces it with the sanitary object's
            // own type id whenever one is present.
            this.InitializeSettings(0);
        }


        /// <summary>
        /// Copies the object's read-only and editable fields into the panel controls; dimensions
        /// are converted to decimal for the numeric controls.
        /// </summary>
        private void SetSanitaryObjectInfo()
        {  
            if (roomObject == null)
            {
                return;
            }

            m_brandTextBox.Text = this.roomObject.Brand;
            m_seriesTextBox.Text = this.roomObject.Series;
            // Shows the polygon count as plain text in a read-only box.
            m_poligonsTextBox.Text = roomObject.Object3D.GetCountPolygons().ToString();

            m_textBoxName.Text = this.roomObject.SanitaryObject.Name;
            m_textBoxOrderNumber.Text = this.roomObject.SanitaryObject.OrderNumber;
            m_textBoxDescription.Text = this.roomObject.SanitaryObject.Description;
            m_numericPrice.Value = this.roomObject.SanitaryObject.Price;
            m_numericWidth.Value = Convert.ToDecimal(this.roomObject.SanitaryObject.Width);
            m_numericHeight.Value = Convert.ToDecimal(this.roomObject.SanitaryObject.Height);
            m_numericThickness.Value = Convert.ToDecimal(this.roomObject.SanitaryObject.Thickness);
            m_textBoxEAN.Text = this.roomObject.SanitaryObject.EANCode;
            
            this.SetBrandLogo(this.roomObject.SanitaryObject);

            // Mounting height, pivot, wall distance and laying height exist only on
            // SaniObjectData. For other sanitary types these four controls keep their designer
            // value of 0.
            SaniObjectData data = roomObject.SanitaryObject as SaniObjectData;
            if (data != null)
            {
                m_numericMountingHeight.Value = Convert.ToDecimal(data.SaniObject.MountingHeight);
                m_numericMountingPivotLocation.Value = Convert.ToDecimal(data.SaniObject.MountingPivotLocation);
                m_numericDefaultWallDistance.Value = Convert.ToDecimal(data.SaniObject.DefaultWallDistance);
                m_numericLayingHeight.Value = Convert.ToDecimal(data.SaniObject.LayingHeight);
            }
        }


        /// <summary>
        /// Update polja (tipa, imena i opisa) u RoomObjectu
        /// </summary>
        internal bool SaveChanges(RoomObject roomObject)
        {
            bool isUpdated = false;

            // A type change needs both a selection in the picker and a different id. For example,
            // stored type 5 with picker type 7 sets isUpdated, and for SaniObjectData writes 7
            // into SaniObject.ObjectTypeID.
            if ((m_comboBoxObjectTypes.SelectedObjectType != null) &&
                (this.roomObject.SanitaryObject.GetObjectTypeID() != m_comboBoxObjectTypes.SelectedObjectType.ObjectTypeID))
            {
                // The flag is set even when the object is not SaniObjectData, so true can be
                // returned although no type id was written.
                isUpdated = true;

                SaniObjectData data = this.roomObject.SanitaryObject as SaniObjectData;

                if (data != null)
                {
                    data.SaniObject.ObjectTypeID = m_comboBoxObjectTypes.SelectedObjectType.ObjectTypeID;
                }
            }

            // The name is compared with SanitaryObject.Name, which filled the text box.
            // The room object is renamed in every case; the underlying
            // SaniObject is renamed only when it is SaniObjectData.
            if (m_textBoxName.Text != this.roomObject.SanitaryObject.Name)
            {
                isUpdated = true;

                this.roomObject.Name = m_textBoxName.Text;

                SaniObjectData data = this.roomObject.SanitaryObject as SaniObjectData;

                if (data != null)
                {
                    data.SaniObject.Name = m_textBoxName.Text;
                }
            }

            // As with the type, only SaniObjectData receives the new description, while every
            // other type still reports an update.
            if (m_textBoxDescription.Text != this.roomObject.SanitaryObject.Description)
            {
                isUpdated = true;

                SaniObjectData data = this.roomObject.SanitaryObject as SaniObjectData;

                if (data != null)
                {
                    data.SaniObject.Description = m_textBoxDescription.Text;
                }
            }

            // True if the type, the name or the description differed from the stored object.
            return isUpdated;
        }


        /// <summary>
        /// Puts a brand logo into the picture box. A logo file is used when one exists; otherwise a
        /// logo is generated from the database, and any failure falls back to a placeholder image.
        /// </summary>
        private void SetBrandLogo(ISanitary sanitary)
        {
            try
            {
                // The null-conditional operator turns a missing Series into a null database
                // instead of throwing.
                ISanitaryDatabase database = sanitary.Series?.Database;
                DrametroObjectData data;

                // An object with no series database falls back to building one from its Drametro data.
                // Any other case leaves database null, which throws below and is handled by the
                // catch.
                if (database == null)
                {
                    // The assignment inside the condition keeps the cast result for building the
                    // database.
                    if ((data = (sanitary as DrametroObjectData)) != null)
                    {
                        database = new DrametroDatabase(data.DrametroObject.DB);
                    }
                }

                Image img = null;

                // The file is read only when it exists; if reading returns null, the generated
                // logo below is used instead.
                if (File.Exists(database.GetLogoFileName()))
                {
                    img = ImageUtil.ReadImageFromFile(database.GetLogoFileName(), true);
                }

                if (img == null)
                {
                    img = SanitaryUtil.GenerateBrandLogo(database);
                }                

                m_brandLogoPictureBox.Image = img;
            }
            catch
            {
                // Any exception, including one from a null database, lands here. A skin
                // placeholder image is then scaled to the picture box size, 155 by 65 from the
                // designer.
                m_brandLogoPictureBox.Image = ImageUtil.FitImageToScale(Get.SkinManager.GetImageById("NothingFound.png"), new Size(Convert.ToInt32(m_brandLogoPictureBox.Width), Convert.ToInt32(m_brandLogoPictureBox.Height)));
            }
        }


        /// <summary>
        /// Inicijalizira objekt property kontrolu Object3DViewer-a.
        /// </summary>
        private void InitializeControl()
        {  
            // The viewer is created in code, so the designer layout contains only the empty
            // m_panel3D.
            m_object3DViewer = new Object3DViewerControl(true);
            m_panel3D.Controls.Add(m_object3DViewer);
            m_object3DViewer.Margin = new Padding(250);
            m_object3DViewer.Location = new Point(0, 0);
            m_object3DViewer.Size = new Size(421, 416);
            // Fill docking overrides the location and size set just above, so the viewer tracks
            // the panel as the splitter moves.
            m_object3DViewer.Dock = DockStyle.Fill;
            // Only rotation is allowed in this preview.
            m_object3DViewer.AllowedOperations = IObject3DViewer.Operations.Rotate;
            m_object3DViewer.Name = "m_object3DViewer";
            m_object3DViewer.TabIndex = 2;
        }


        /// <summary>
        /// Postavlja 3D objekt u kontrolu Object3DViewer-a.
        /// </summary>
        private void InitializeObject3DViewer()
        {
            // With no room object or no 3D object, null is passed to SetData unchanged.
            Object3D obj3D = roomObject?.Object3D;

            if (obj3D != null)
            {  
                // CompileTransform is applied to the clone and never called on the room object's
                // own Object3D.
                obj3D = (Object3D)obj3D.Clone();
                obj3D.CompileTransform();
            }

            this.m_object3DViewer.SetData(obj3D);
            m_object3DViewer.Refresh();
        }
        

        /// <summary>
        /// Inicijalizacija postavki. 
        /// </summary>
        /// <param name="objectTypeID">Identifikacijski broj tipa objekta.</param>
        private void InitializeSettings(uint objectTypeID = 0)
        {
            // Clearing first keeps repeated loads from adding the same subcategories twice.
            m_comboBoxObjectTypes.ClearItems();
            List<SanitaryCategory> list = SanitaryObjectTypeManager.Instance.GetCategories();

            // uzima tip objekta iz sanitarnog objekta.
            uint selectedObjectTypeID = objectTypeID;

            // The sanitary object's own type id overrides the argument, so the argument matters
            // only when SanitaryObject is null.
            if (roomObject.SanitaryObject != null)
            {
                selectedObjectTypeID = roomObject.SanitaryObject.GetObjectTypeID();
            }

            // Every subcategory of every category is added, and each call receives the selected id
            // so the picker can mark the current type.
            foreach (SanitaryCategory category in list)
            {
                foreach (SanitarySubCategory subcategory in category.SubCategories)
                {
                    m_comboBoxObjectTypes.AddSubCategory(subcategory, selectedObjectTypeID);
                }
            }
        }        

        #endregion
    }
}
