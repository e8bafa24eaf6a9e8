/*
 * Edits the shared ColorSchema through a dialog in which each colour is held as the BackColor of a
 * swatch button. The constructor copies the schema into the swatches, and the user then changes a
 * swatch in one of two ways: a non-right mouse press opens a ColorDialog, while a right press
 * starts a screen pick with the magnifying glass. The picked colour flows from the glass into the
 * preview panel, and from there into the swatch saved in m_selectedControl when the glass is
 * closed. Apply and Ok copy every mapped swatch back into ColorSchema and reskin the main form.
 * Presets change only the swatches, and file save and load go through ColorSchema itself.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Forms.ColorPicker;
using System.ComponentModel;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Forms
{
    /// <summary>
    /// Form for ColorSchema selection
    /// </summary>
    public class ColorSchemaSelectionFormOld : PritezaDialog
    {
        #region Construction/destruction

        /// <summary>
        /// Constructor
        /// </summary>
        public ColorSchemaSelectionFormOld()
        {
            // This must run first, because every line after it dereferences button and panel
            // fields that InitializeComponent creates; moving it later would throw
            // NullReferenceException.
            this.InitializeComponent();            

            //Init the form buttons
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();

            //InitUI according to the current ColorSchema
            InitColorSchema();

            //Init the color picker
            InitColorPicker();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call; when a finalizer
            // runs, the flag is false and they are left alone.
            if (disposing)
            {
                // The field starts as null, so the check stops a null dereference when no designer
                // container was assigned.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// To get the icon from the SkinManager
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            //Call the base class OnLoad
            base.OnLoad (e);

            //Get the form icon
            this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// <remarks>
        /// The following 2 are reserved controls and cannot be used!
        /// m_colorDialog is reserved!
        /// m_magnifyingGlass is reserved!
        /// </remarks>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorSchemaSelectionFormOld));
            this.m_buttonControlBackground = new System.Windows.Forms.Button();
            this.m_buttonButtonGradient = new System.Windows.Forms.Button();
            this.m_buttonButtonBackColor = new System.Windows.Forms.Button();
            this.m_buttonControlDarkShade = new System.Windows.Forms.Button();
            this.m_buttonApply = new AdvancedButton();
            this.m_buttonPanelBackground = new System.Windows.Forms.Button();
            this.m_buttonFormBackground = new System.Windows.Forms.Button();
            this.m_buttonBluePreset = new AdvancedButton();
            this.m_buttonOk = new AdvancedButton();
            this.m_buttonCancel = new AdvancedButton();
            this.m_buttonGrayPreset = new AdvancedButton();
            this.m_groupBoxPanelColor = new System.Windows.Forms.GroupBox();
            this.m_buttonPanelGradientColor = new System.Windows.Forms.Button();
            this.m_groupBoxButtonColor = new System.Windows.Forms.GroupBox();
            this.m_groupBoxGBoxColor = new System.Windows.Forms.GroupBox();
            this.m_buttonGroupBoxTransparent = new System.Windows.Forms.Button();
            this.m_buttonGBoxGradient = new System.Windows.Forms.Button();
            this.m_buttonGroupBoxBackColor = new System.Windows.Forms.Button();
            this.m_groupBoxTabControl = new System.Windows.Forms.GroupBox();
            this.m_buttonTabControlGradient = new System.Windows.Forms.Button();
            this.m_buttonTabControlBackColor = new System.Windows.Forms.Button();
            this.m_buttonTabControlSelectedBackColor = new System.Windows.Forms.Button();
            this.m_buttonTabControlSelectedGradient = new System.Windows.Forms.Button();
            this.m_buttonSaveToFile = new AdvancedButton();
            this.m_buttonLoadFromFile = new AdvancedButton();
            this.m_buttonBN2 = new System.Windows.Forms.Button();
            this.m_buttonBN1 = new System.Windows.Forms.Button();
            this.m_buttonBN3 = new System.Windows.Forms.Button();
            this.m_buttonBN4 = new System.Windows.Forms.Button();
            this.m_buttonBP2 = new System.Windows.Forms.Button();
            this.m_buttonBP1 = new System.Windows.Forms.Button();
            this.m_buttonBP4 = new System.Windows.Forms.Button();
            this.m_buttonBP3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_panelMagnifyingGlass = new System.Windows.Forms.Panel();
            this.m_panelColorPickerColor = new System.Windows.Forms.Panel();
            this.m_labelColorR = new System.Windows.Forms.Label();
            this.m_labelColorG = new System.Windows.Forms.Label();
            this.m_labelColorB = new System.Windows.Forms.Label();
            this.m_groupBoxColorPicker = new System.Windows.Forms.GroupBox();
            this.m_groupBoxTabContrl = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_buttonTC2 = new System.Windows.Forms.Button();
            this.m_buttonTC1 = new System.Windows.Forms.Button();
            this.m_buttonTC7 = new System.Windows.Forms.Button();
            this.m_buttonTC4 = new System.Windows.Forms.Button();
            this.m_buttonTC8 = new System.Windows.Forms.Button();
            this.m_buttonTC3 = new System.Windows.Forms.Button();
            this.m_buttonTC5 = new System.Windows.Forms.Button();
            this.m_buttonTC6 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.m_buttonTabOutput2 = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.m_buttonTabView2 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.m_buttonTabSani2 = new System.Windows.Forms.Button();
            this.m_buttonTabOutput1 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.m_buttonTabView1 = new System.Windows.Forms.Button();
            this.m_buttonTabTile2 = new System.Windows.Forms.Button();
            this.m_buttonTabSani1 = new System.Windows.Forms.Button();
            this.m_buttonTabOutput4 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.m_buttonTabView4 = new System.Windows.Forms.Button();
            this.m_buttonTabTile1 = new System.Windows.Forms.Button();
            this.m_buttonTabSani4 = new System.Windows.Forms.Button();
            this.m_buttonTabOutput3 = new System.Windows.Forms.Button();
            this.m_buttonTabRoom2 = new System.Windows.Forms.Button();
            this.m_buttonTabView3 = new System.Windows.Forms.Button();
            this.m_buttonTabTile4 = new System.Windows.Forms.Button();
            this.m_buttonTabSani3 = new System.Windows.Forms.Button();
            this.m_buttonTabRoom1 = new System.Windows.Forms.Button();
            this.m_buttonTabTile3 = new System.Windows.Forms.Button();
            this.m_buttonTabRoom4 = new System.Windows.Forms.Button();
            this.m_buttonTabRoom3 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_groupBoxPanelColor.SuspendLayout();
            this.m_groupBoxButtonColor.SuspendLayout();
            this.m_groupBoxGBoxColor.SuspendLayout();
            this.m_groupBoxTabControl.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.m_groupBoxColorPicker.SuspendLayout();
            this.m_groupBoxTabContrl.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonControlBackground
            // 
            this.m_buttonControlBackground.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonControlBackground.Location = new System.Drawing.Point(794, 114);
            this.m_buttonControlBackground.Name = "m_buttonControlBackground";
            this.m_buttonControlBackground.Size = new System.Drawing.Size(144, 23);
            this.m_buttonControlBackground.TabIndex = 0;
            this.m_buttonControlBackground.Text = "Control Background";
            this.m_buttonControlBackground.Click += new System.EventHandler(this.m_buttonColor_Click);
            // 
            // m_buttonButtonGradient
            // 
            this.m_buttonButtonGradient.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonButtonGradient.Location = new System.Drawing.Point(16, 16);
            this.m_buttonButtonGradient.Name = "m_buttonButtonGradient";
            this.m_buttonButtonGradient.Size = new System.Drawing.Size(144, 23);
            this.m_buttonButtonGradient.TabIndex = 0;
            this.m_buttonButtonGradient.Text = "Button Gradient";
            this.m_buttonButtonGradient.Click += new System.EventHandler(this.m_buttonColor_Click);
            // 
            // m_buttonButtonBackColor
            // 
            this.m_buttonButtonBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonButtonBackColor.Location = new System.Drawing.Point(16, 48);
            this.m_buttonButtonBackColor.Name = "m_buttonButtonBackColor";
            this.m_buttonButtonBackColor.Size = new System.Drawing.Size(144, 23);
            this.m_buttonButtonBackColor.TabIndex = 1;
            this.m_buttonButtonBackColor.Text = "Button BackColor";
            this.m_buttonButtonBackColor.Click += new System.EventHandler(this.m_buttonColor_Click);
            // 
            // m_buttonControlDarkShade
            // 
            this.m_buttonControlDarkShade.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonControlDarkShade.Location = new System.Drawing.Point(794, 178);
            this.m_buttonControlDarkShade.Name = "m_buttonControlDarkShade";
            this.m_buttonControlDarkShade.Size = new System.Drawing.Size(144, 23);
            this.m_buttonControlDarkShade.TabIndex = 2;
            this.m_buttonControlDarkShade.Text = "ControlDarkShade";
            this.m_buttonControlDarkShade.Click += new System.EventHandler(this.m_buttonColor_Click);
            // 
            // m_buttonApply
            // 
            this.m_buttonApply.AdvancedMode = false;
            this.m_buttonApply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_buttonApply.AutoCheck = false;
            this.m_buttonApply.BackColor = Color.FromArgb( ((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonApply.BackColorGradient = Color.White;
            this.m_buttonApply.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonApply.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonApply.BottomColorGradient = Color.Empty;
            this.m_buttonApply.Checked = false;
            this.m_buttonApply.DarkShadeColor =  Color.FromArgb( ((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonApply.Description = "Apply";
            this.m_buttonApply.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonApply.ForeColorGradient =  Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonApply.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonApply.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_buttonApply.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_buttonApply.Location = new System.Drawing.Point(526, 383);
            this.m_buttonApply.Name = "m_buttonApply";
            this.m_buttonApply.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonApply.ShowDialogIndicator = false;
            this.m_buttonApply.ShowSettingsIndicator = false;
            this.m_buttonApply.Size = new System.Drawing.Size(112, 32);
            this.m_buttonApply.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonApply.TabIndex = 4;
            this.m_buttonApply.Text = "Apply";
            this.m_buttonApply.TextOffset = 0;
            this.m_buttonApply.UseVisualStyleBackColor = false;
            this.m_buttonApply.Click += new System.EventHandler(this.m_buttonApply_Click);
            // 
            // m_buttonPanelBackground
            // 
            this.m_buttonPanelBackground.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonPanelBackground.Location = new System.Drawing.Point(15, 26);
            this.m_buttonPanelBackground.Name = "m_buttonPanelBackground";
            this.m_buttonPanelBackground.Size = new System.Drawing.Size(83, 23);
            this.m_buttonPanelBackground.TabIndex = 0;
            this.m_buttonPanelBackground.Text = "BackColor";
            this.m_buttonPanelBackground.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonFormBackground
            // 
            this.m_buttonFormBackground.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonFormBackground.Location = new System.Drawing.Point(794, 146);
            this.m_buttonFormBackground.Name = "m_buttonFormBackground";
            this.m_buttonFormBackground.Size = new System.Drawing.Size(144, 23);
            this.m_buttonFormBackground.TabIndex = 1;
            this.m_buttonFormBackground.Text = "Form Background";
            this.m_buttonFormBackground.Click += new System.EventHandler(this.m_buttonColor_Click);
            // 
            // m_buttonBluePreset
            // 
            this.m_buttonBluePreset.AdvancedMode = false;
            this.m_buttonBluePreset.AutoCheck = false;
            this.m_buttonBluePreset.BackColor = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonBluePreset.BackColorGradient = Color.White;
            this.m_buttonBluePreset.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonBluePreset.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonBluePreset.BottomColorGradient = Color.Empty;
            this.m_buttonBluePreset.Checked = false;
            this.m_buttonBluePreset.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonBluePreset.Description = "Blue .Preset";
            this.m_buttonBluePreset.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonBluePreset.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonBluePreset.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonBluePreset.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_buttonBluePreset.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_buttonBluePreset.Location = new System.Drawing.Point(818, 55);
            this.m_buttonBluePreset.Name = "m_buttonBluePreset";
            this.m_buttonBluePreset.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonBluePreset.ShowDialogIndicator = false;
            this.m_buttonBluePreset.ShowSettingsIndicator = false;
            this.m_buttonBluePreset.Size = new System.Drawing.Size(120, 32);
            this.m_buttonBluePreset.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonBluePreset.TabIndex = 7;
            this.m_buttonBluePreset.Text = "Blue .Preset";
            this.m_buttonBluePreset.TextOffset = 0;
            this.m_buttonBluePreset.UseVisualStyleBackColor = false;
            this.m_buttonBluePreset.Click += new System.EventHandler(this.m_buttonBluePreset_Click);
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = Color.FromArgb( ((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.BackColorGradient = Color.White;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOk.BottomColorGradient = Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = Color.FromArgb( ((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.Description = "Ok";
            this.m_buttonOk.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonOk.ForeColorGradient = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonOk.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_buttonOk.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_buttonOk.Location = new System.Drawing.Point(646, 383);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(112, 32);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "Ok";
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.m_buttonOk_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor =  Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.BackColorGradient = Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCancel.BottomColorGradient = Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor =  Color.FromArgb( ((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Description = "Cancel";
            this.m_buttonCancel.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonCancel.ForeColorGradient =  Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonCancel.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_buttonCancel.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_buttonCancel.Location = new System.Drawing.Point(406, 383);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(112, 32);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonGrayPreset
            // 
            this.m_buttonGrayPreset.AdvancedMode = false;
            this.m_buttonGrayPreset.AutoCheck = false;
            this.m_buttonGrayPreset.BackColor = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonGrayPreset.BackColorGradient = Color.White;
            this.m_buttonGrayPreset.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonGrayPreset.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonGrayPreset.BottomColorGradient = Color.Empty;
            this.m_buttonGrayPreset.Checked = false;
            this.m_buttonGrayPreset.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonGrayPreset.Description = "Gray Preset";
            this.m_buttonGrayPreset.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonGrayPreset.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonGrayPreset.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonGrayPreset.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_buttonGrayPreset.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_buttonGrayPreset.Location = new System.Drawing.Point(818, 15);
            this.m_buttonGrayPreset.Name = "m_buttonGrayPreset";
            this.m_buttonGrayPreset.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonGrayPreset.ShowDialogIndicator = false;
            this.m_buttonGrayPreset.ShowSettingsIndicator = false;
            this.m_buttonGrayPreset.Size = new System.Drawing.Size(120, 32);
            this.m_buttonGrayPreset.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonGrayPreset.TabIndex = 8;
            this.m_buttonGrayPreset.Text = "Gray Preset";
            this.m_buttonGrayPreset.TextOffset = 0;
            this.m_buttonGrayPreset.UseVisualStyleBackColor = false;
            this.m_buttonGrayPreset.Click += new System.EventHandler(this.m_buttonGrayPreset_Click);
            // 
            // m_groupBoxPanelColor
            // 
            this.m_groupBoxPanelColor.Controls.Add(this.m_buttonPanelBackground);
            this.m_groupBoxPanelColor.Controls.Add(this.m_buttonPanelGradientColor);
            this.m_groupBoxPanelColor.Location = new System.Drawing.Point(406, 8);
            this.m_groupBoxPanelColor.Name = "m_groupBoxPanelColor";
            this.m_groupBoxPanelColor.Size = new System.Drawing.Size(141, 108);
            this.m_groupBoxPanelColor.TabIndex = 2;
            this.m_groupBoxPanelColor.TabStop = false;
            this.m_groupBoxPanelColor.Text = "Panel";
            // 
            // m_buttonPanelGradientColor
            // 
            this.m_buttonPanelGradientColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonPanelGradientColor.Location = new System.Drawing.Point(15, 59);
            this.m_buttonPanelGradientColor.Name = "m_buttonPanelGradientColor";
            this.m_buttonPanelGradientColor.Size = new System.Drawing.Size(83, 23);
            this.m_buttonPanelGradientColor.TabIndex = 1;
            this.m_buttonPanelGradientColor.Text = "Gradient";
            this.m_buttonPanelGradientColor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_groupBoxButtonColor
            // 
            this.m_groupBoxButtonColor.Controls.Add(this.m_buttonButtonGradient);
            this.m_groupBoxButtonColor.Controls.Add(this.m_buttonButtonBackColor);
            this.m_groupBoxButtonColor.Location = new System.Drawing.Point(965, 114);
            this.m_groupBoxButtonColor.Name = "m_groupBoxButtonColor";
            this.m_groupBoxButtonColor.Size = new System.Drawing.Size(176, 80);
            this.m_groupBoxButtonColor.TabIndex = 4;
            this.m_groupBoxButtonColor.TabStop = false;
            this.m_groupBoxButtonColor.Text = "Button";
            // 
            // m_groupBoxGBoxColor
            // 
            this.m_groupBoxGBoxColor.Controls.Add(this.m_buttonGroupBoxTransparent);
            this.m_groupBoxGBoxColor.Controls.Add(this.m_buttonGBoxGradient);
            this.m_groupBoxGBoxColor.Controls.Add(this.m_buttonGroupBoxBackColor);
            this.m_groupBoxGBoxColor.Location = new System.Drawing.Point(553, 8);
            this.m_groupBoxGBoxColor.Name = "m_groupBoxGBoxColor";
            this.m_groupBoxGBoxColor.Size = new System.Drawing.Size(141, 128);
            this.m_groupBoxGBoxColor.TabIndex = 3;
            this.m_groupBoxGBoxColor.TabStop = false;
            this.m_groupBoxGBoxColor.Text = "GroupBox";
            // 
            // m_buttonGroupBoxTransparent
            // 
            this.m_buttonGroupBoxTransparent.Location = new System.Drawing.Point(23, 84);
            this.m_buttonGroupBoxTransparent.Name = "m_buttonGroupBoxTransparent";
            this.m_buttonGroupBoxTransparent.Size = new System.Drawing.Size(95, 24);
            this.m_buttonGroupBoxTransparent.TabIndex = 2;
            this.m_buttonGroupBoxTransparent.Text = "Transparent";
            this.m_buttonGroupBoxTransparent.Click += new System.EventHandler(this.m_buttonGroupBox_Transparent_Click);
            // 
            // m_buttonGBoxGradient
            // 
            this.m_buttonGBoxGradient.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonGBoxGradient.Location = new System.Drawing.Point(28, 26);
            this.m_buttonGBoxGradient.Name = "m_buttonGBoxGradient";
            this.m_buttonGBoxGradient.Size = new System.Drawing.Size(83, 23);
            this.m_buttonGBoxGradient.TabIndex = 0;
            this.m_buttonGBoxGradient.Text = "1";
            this.m_buttonGBoxGradient.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonGroupBoxBackColor
            // 
            this.m_buttonGroupBoxBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonGroupBoxBackColor.Location = new System.Drawing.Point(28, 48);
            this.m_buttonGroupBoxBackColor.Name = "m_buttonGroupBoxBackColor";
            this.m_buttonGroupBoxBackColor.Size = new System.Drawing.Size(83, 23);
            this.m_buttonGroupBoxBackColor.TabIndex = 1;
            this.m_buttonGroupBoxBackColor.Text = "2";
            this.m_buttonGroupBoxBackColor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_groupBoxTabControl
            // 
            this.m_groupBoxTabControl.Controls.Add(this.m_buttonTabControlGradient);
            this.m_groupBoxTabControl.Controls.Add(this.m_buttonTabControlBackColor);
            this.m_groupBoxTabControl.Controls.Add(this.m_buttonTabControlSelectedBackColor);
            this.m_groupBoxTabControl.Controls.Add(this.m_buttonTabControlSelectedGradient);
            this.m_groupBoxTabControl.Location = new System.Drawing.Point(794, 211);
            this.m_groupBoxTabControl.Name = "m_groupBoxTabControl";
            this.m_groupBoxTabControl.Size = new System.Drawing.Size(208, 168);
            this.m_groupBoxTabControl.TabIndex = 6;
            this.m_groupBoxTabControl.TabStop = false;
            this.m_groupBoxTabControl.Text = "TabControl";
            // 
            // m_buttonTabControlGradient
            // 
            this.m_buttonTabControlGradient.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabControlGradient.Location = new System.Drawing.Point(16, 24);
            this.m_buttonTabControlGradient.Name = "m_buttonTabControlGradient";
            this.m_buttonTabControlGradient.Size = new System.Drawing.Size(176, 23);
            this.m_buttonTabControlGradient.TabIndex = 0;
            this.m_buttonTabControlGradient.Text = "TabButton Gradient";
            this.m_buttonTabControlGradient.Click += new System.EventHandler(this.m_buttonColor_Click);
            // 
            // m_buttonTabControlBackColor
            // 
            this.m_buttonTabControlBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabControlBackColor.Location = new System.Drawing.Point(16, 56);
            this.m_buttonTabControlBackColor.Name = "m_buttonTabControlBackColor";
            this.m_buttonTabControlBackColor.Size = new System.Drawing.Size(176, 23);
            this.m_buttonTabControlBackColor.TabIndex = 1;
            this.m_buttonTabControlBackColor.Text = "TabButton BackColor";
            this.m_buttonTabControlBackColor.Click += new System.EventHandler(this.m_buttonColor_Click);
            // 
            // m_buttonTabControlSelectedBackColor
            // 
            this.m_buttonTabControlSelectedBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabControlSelectedBackColor.Location = new System.Drawing.Point(16, 128);
            this.m_buttonTabControlSelectedBackColor.Name = "m_buttonTabControlSelectedBackColor";
            this.m_buttonTabControlSelectedBackColor.Size = new System.Drawing.Size(176, 23);
            this.m_buttonTabControlSelectedBackColor.TabIndex = 3;
            this.m_buttonTabControlSelectedBackColor.Text = "TabButton Selected BackColor";
            this.m_buttonTabControlSelectedBackColor.Click += new System.EventHandler(this.m_buttonColor_Click);
            // 
            // m_buttonTabControlSelectedGradient
            // 
            this.m_buttonTabControlSelectedGradient.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabControlSelectedGradient.Location = new System.Drawing.Point(16, 96);
            this.m_buttonTabControlSelectedGradient.Name = "m_buttonTabControlSelectedGradient";
            this.m_buttonTabControlSelectedGradient.Size = new System.Drawing.Size(176, 23);
            this.m_buttonTabControlSelectedGradient.TabIndex = 2;
            this.m_buttonTabControlSelectedGradient.Text = "TabButton Selected Gradient";
            this.m_buttonTabControlSelectedGradient.Click += new System.EventHandler(this.m_buttonColor_Click);
            // 
            // m_buttonSaveToFile
            // 
            this.m_buttonSaveToFile.AdvancedMode = false;
            this.m_buttonSaveToFile.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_buttonSaveToFile.AutoCheck = false;
            this.m_buttonSaveToFile.BackColor = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSaveToFile.BackColorGradient = Color.White;
            this.m_buttonSaveToFile.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSaveToFile.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSaveToFile.BottomColorGradient = Color.Empty;
            this.m_buttonSaveToFile.Checked = false;
            this.m_buttonSaveToFile.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSaveToFile.Description = "Cancel";
            this.m_buttonSaveToFile.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonSaveToFile.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonSaveToFile.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonSaveToFile.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_buttonSaveToFile.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_buttonSaveToFile.Location = new System.Drawing.Point(29, 386);
            this.m_buttonSaveToFile.Name = "m_buttonSaveToFile";
            this.m_buttonSaveToFile.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSaveToFile.ShowDialogIndicator = false;
            this.m_buttonSaveToFile.ShowSettingsIndicator = false;
            this.m_buttonSaveToFile.Size = new System.Drawing.Size(120, 32);
            this.m_buttonSaveToFile.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonSaveToFile.TabIndex = 3;
            this.m_buttonSaveToFile.Text = "Save to File";
            this.m_buttonSaveToFile.TextOffset = 0;
            this.m_buttonSaveToFile.UseVisualStyleBackColor = false;
            this.m_buttonSaveToFile.Click += new System.EventHandler(this.m_buttonSaveToFile_Click);
            // 
            // m_buttonLoadFromFile
            // 
            this.m_buttonLoadFromFile.AdvancedMode = false;
            this.m_buttonLoadFromFile.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_buttonLoadFromFile.AutoCheck = false;
            this.m_buttonLoadFromFile.BackColor = Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonLoadFromFile.BackColorGradient = Color.White;
            this.m_buttonLoadFromFile.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonLoadFromFile.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonLoadFromFile.BottomColorGradient = Color.Empty;
            this.m_buttonLoadFromFile.Checked = false;
            this.m_buttonLoadFromFile.DarkShadeColor = Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonLoadFromFile.Description = "Cancel";
            this.m_buttonLoadFromFile.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonLoadFromFile.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonLoadFromFile.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonLoadFromFile.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_buttonLoadFromFile.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_buttonLoadFromFile.Location = new System.Drawing.Point(156, 386);
            this.m_buttonLoadFromFile.Name = "m_buttonLoadFromFile";
            this.m_buttonLoadFromFile.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonLoadFromFile.ShowDialogIndicator = false;
            this.m_buttonLoadFromFile.ShowSettingsIndicator = false;
            this.m_buttonLoadFromFile.Size = new System.Drawing.Size(120, 32);
            this.m_buttonLoadFromFile.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonLoadFromFile.TabIndex = 9;
            this.m_buttonLoadFromFile.Text = "Load from File";
            this.m_buttonLoadFromFile.TextOffset = 0;
            this.m_buttonLoadFromFile.UseVisualStyleBackColor = false;
            this.m_buttonLoadFromFile.Click += new System.EventHandler(this.m_buttonLoadFromFile_Click);
            // 
            // m_buttonBN2
            // 
            this.m_buttonBN2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonBN2.Location = new System.Drawing.Point(17, 67);
            this.m_buttonBN2.Name = "m_buttonBN2";
            this.m_buttonBN2.Size = new System.Drawing.Size(73, 21);
            this.m_buttonBN2.TabIndex = 2;
            this.m_buttonBN2.Text = "2";
            this.m_buttonBN2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonBN1
            // 
            this.m_buttonBN1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonBN1.Location = new System.Drawing.Point(17, 47);
            this.m_buttonBN1.Name = "m_buttonBN1";
            this.m_buttonBN1.Size = new System.Drawing.Size(73, 21);
            this.m_buttonBN1.TabIndex = 1;
            this.m_buttonBN1.Text = "1";
            this.m_buttonBN1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonBN3
            // 
            this.m_buttonBN3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonBN3.Location = new System.Drawing.Point(17, 87);
            this.m_buttonBN3.Name = "m_buttonBN3";
            this.m_buttonBN3.Size = new System.Drawing.Size(73, 21);
            this.m_buttonBN3.TabIndex = 3;
            this.m_buttonBN3.Text = "3";
            this.m_buttonBN3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonBN4
            // 
            this.m_buttonBN4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonBN4.Location = new System.Drawing.Point(17, 107);
            this.m_buttonBN4.Name = "m_buttonBN4";
            this.m_buttonBN4.Size = new System.Drawing.Size(73, 21);
            this.m_buttonBN4.TabIndex = 4;
            this.m_buttonBN4.Text = "4";
            this.m_buttonBN4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonBP2
            // 
            this.m_buttonBP2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonBP2.Location = new System.Drawing.Point(96, 67);
            this.m_buttonBP2.Name = "m_buttonBP2";
            this.m_buttonBP2.Size = new System.Drawing.Size(73, 21);
            this.m_buttonBP2.TabIndex = 7;
            this.m_buttonBP2.Text = "6";
            this.m_buttonBP2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonBP1
            // 
            this.m_buttonBP1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonBP1.Location = new System.Drawing.Point(96, 47);
            this.m_buttonBP1.Name = "m_buttonBP1";
            this.m_buttonBP1.Size = new System.Drawing.Size(73, 21);
            this.m_buttonBP1.TabIndex = 6;
            this.m_buttonBP1.Text = "5";
            this.m_buttonBP1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonBP4
            // 
            this.m_buttonBP4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonBP4.Location = new System.Drawing.Point(96, 107);
            this.m_buttonBP4.Name = "m_buttonBP4";
            this.m_buttonBP4.Size = new System.Drawing.Size(73, 21);
            this.m_buttonBP4.TabIndex = 9;
            this.m_buttonBP4.Text = "8";
            this.m_buttonBP4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonBP3
            // 
            this.m_buttonBP3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonBP3.Location = new System.Drawing.Point(96, 87);
            this.m_buttonBP3.Name = "m_buttonBP3";
            this.m_buttonBP3.Size = new System.Drawing.Size(73, 21);
            this.m_buttonBP3.TabIndex = 8;
            this.m_buttonBP3.Text = "7";
            this.m_buttonBP3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Normal";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(93, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Pressed";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.m_buttonBN2);
            this.groupBox1.Controls.Add(this.m_buttonBN1);
            this.groupBox1.Controls.Add(this.m_buttonBP3);
            this.groupBox1.Controls.Add(this.m_buttonBN4);
            this.groupBox1.Controls.Add(this.m_buttonBP4);
            this.groupBox1.Controls.Add(this.m_buttonBN3);
            this.groupBox1.Controls.Add(this.m_buttonBP1);
            this.groupBox1.Controls.Add(this.m_buttonBP2);
            this.groupBox1.Location = new System.Drawing.Point(16, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(189, 142);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Button";
            // 
            // m_panelMagnifyingGlass
            // 
            this.m_panelMagnifyingGlass.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelMagnifyingGlass.Location = new System.Drawing.Point(11, 19);
            this.m_panelMagnifyingGlass.Name = "m_panelMagnifyingGlass";
            this.m_panelMagnifyingGlass.Size = new System.Drawing.Size(106, 106);
            this.m_panelMagnifyingGlass.TabIndex = 0;
            // 
            // m_panelColorPickerColor
            // 
            this.m_panelColorPickerColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelColorPickerColor.Location = new System.Drawing.Point(121, 19);
            this.m_panelColorPickerColor.Name = "m_panelColorPickerColor";
            this.m_panelColorPickerColor.Size = new System.Drawing.Size(57, 56);
            this.m_panelColorPickerColor.TabIndex = 1;
            // 
            // m_labelColorR
            // 
            this.m_labelColorR.BackColor = SystemColors.ControlLightLight;
            this.m_labelColorR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_labelColorR.Location = new System.Drawing.Point(121, 80);
            this.m_labelColorR.Name = "m_labelColorR";
            this.m_labelColorR.Size = new System.Drawing.Size(57, 13);
            this.m_labelColorR.TabIndex = 2;
            this.m_labelColorR.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // m_labelColorG
            // 
            this.m_labelColorG.BackColor = SystemColors.ControlLightLight;
            this.m_labelColorG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_labelColorG.Location = new System.Drawing.Point(121, 96);
            this.m_labelColorG.Name = "m_labelColorG";
            this.m_labelColorG.Size = new System.Drawing.Size(57, 13);
            this.m_labelColorG.TabIndex = 3;
            this.m_labelColorG.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // m_labelColorB
            // 
            this.m_labelColorB.BackColor = SystemColors.ControlLightLight;
            this.m_labelColorB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_labelColorB.Location = new System.Drawing.Point(121, 112);
            this.m_labelColorB.Name = "m_labelColorB";
            this.m_labelColorB.Size = new System.Drawing.Size(57, 13);
            this.m_labelColorB.TabIndex = 4;
            this.m_labelColorB.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // m_groupBoxColorPicker
            // 
            this.m_groupBoxColorPicker.Controls.Add(this.m_panelMagnifyingGlass);
            this.m_groupBoxColorPicker.Controls.Add(this.m_labelColorB);
            this.m_groupBoxColorPicker.Controls.Add(this.m_panelColorPickerColor);
            this.m_groupBoxColorPicker.Controls.Add(this.m_labelColorG);
            this.m_groupBoxColorPicker.Controls.Add(this.m_labelColorR);
            this.m_groupBoxColorPicker.Location = new System.Drawing.Point(12, 12);
            this.m_groupBoxColorPicker.Name = "m_groupBoxColorPicker";
            this.m_groupBoxColorPicker.Size = new System.Drawing.Size(189, 138);
            this.m_groupBoxColorPicker.TabIndex = 1;
            this.m_groupBoxColorPicker.TabStop = false;
            this.m_groupBoxColorPicker.Text = "Color Picker";
            // 
            // m_groupBoxTabContrl
            // 
            this.m_groupBoxTabContrl.Controls.Add(this.label3);
            this.m_groupBoxTabContrl.Controls.Add(this.label4);
            this.m_groupBoxTabContrl.Controls.Add(this.m_buttonTC2);
            this.m_groupBoxTabContrl.Controls.Add(this.m_buttonTC1);
            this.m_groupBoxTabContrl.Controls.Add(this.m_buttonTC7);
            this.m_groupBoxTabContrl.Controls.Add(this.m_buttonTC4);
            this.m_groupBoxTabContrl.Controls.Add(this.m_buttonTC8);
            this.m_groupBoxTabContrl.Controls.Add(this.m_buttonTC3);
            this.m_groupBoxTabContrl.Controls.Add(this.m_buttonTC5);
            this.m_groupBoxTabContrl.Controls.Add(this.m_buttonTC6);
            this.m_groupBoxTabContrl.Location = new System.Drawing.Point(211, 8);
            this.m_groupBoxTabContrl.Name = "m_groupBoxTabContrl";
            this.m_groupBoxTabContrl.Size = new System.Drawing.Size(189, 142);
            this.m_groupBoxTabContrl.TabIndex = 4;
            this.m_groupBoxTabContrl.TabStop = false;
            this.m_groupBoxTabContrl.Text = "Main Tab Control";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Normal";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(93, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Pressed";
            // 
            // m_buttonTC2
            // 
            this.m_buttonTC2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTC2.Location = new System.Drawing.Point(17, 67);
            this.m_buttonTC2.Name = "m_buttonTC2";
            this.m_buttonTC2.Size = new System.Drawing.Size(73, 21);
            this.m_buttonTC2.TabIndex = 2;
            this.m_buttonTC2.Text = "2";
            this.m_buttonTC2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTC1
            // 
            this.m_buttonTC1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTC1.Location = new System.Drawing.Point(17, 47);
            this.m_buttonTC1.Name = "m_buttonTC1";
            this.m_buttonTC1.Size = new System.Drawing.Size(73, 21);
            this.m_buttonTC1.TabIndex = 1;
            this.m_buttonTC1.Text = "1";
            this.m_buttonTC1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTC7
            // 
            this.m_buttonTC7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTC7.Location = new System.Drawing.Point(96, 87);
            this.m_buttonTC7.Name = "m_buttonTC7";
            this.m_buttonTC7.Size = new System.Drawing.Size(73, 21);
            this.m_buttonTC7.TabIndex = 8;
            this.m_buttonTC7.Text = "7";
            this.m_buttonTC7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTC4
            // 
            this.m_buttonTC4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTC4.Location = new System.Drawing.Point(17, 107);
            this.m_buttonTC4.Name = "m_buttonTC4";
            this.m_buttonTC4.Size = new System.Drawing.Size(73, 21);
            this.m_buttonTC4.TabIndex = 4;
            this.m_buttonTC4.Text = "4";
            this.m_buttonTC4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTC8
            // 
            this.m_buttonTC8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTC8.Location = new System.Drawing.Point(96, 107);
            this.m_buttonTC8.Name = "m_buttonTC8";
            this.m_buttonTC8.Size = new System.Drawing.Size(73, 21);
            this.m_buttonTC8.TabIndex = 9;
            this.m_buttonTC8.Text = "8";
            this.m_buttonTC8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTC3
            // 
            this.m_buttonTC3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTC3.Location = new System.Drawing.Point(17, 87);
            this.m_buttonTC3.Name = "m_buttonTC3";
            this.m_buttonTC3.Size = new System.Drawing.Size(73, 21);
            this.m_buttonTC3.TabIndex = 3;
            this.m_buttonTC3.Text = "3";
            this.m_buttonTC3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTC5
            // 
            this.m_buttonTC5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTC5.Location = new System.Drawing.Point(96, 47);
            this.m_buttonTC5.Name = "m_buttonTC5";
            this.m_buttonTC5.Size = new System.Drawing.Size(73, 21);
            this.m_buttonTC5.TabIndex = 6;
            this.m_buttonTC5.Text = "5";
            this.m_buttonTC5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTC6
            // 
            this.m_buttonTC6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTC6.Location = new System.Drawing.Point(96, 67);
            this.m_buttonTC6.Name = "m_buttonTC6";
            this.m_buttonTC6.Size = new System.Drawing.Size(73, 21);
            this.m_buttonTC6.TabIndex = 7;
            this.m_buttonTC6.Text = "6";
            this.m_buttonTC6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.m_buttonTabOutput2);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.m_buttonTabView2);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.m_buttonTabSani2);
            this.groupBox2.Controls.Add(this.m_buttonTabOutput1);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.m_buttonTabView1);
            this.groupBox2.Controls.Add(this.m_buttonTabTile2);
            this.groupBox2.Controls.Add(this.m_buttonTabSani1);
            this.groupBox2.Controls.Add(this.m_buttonTabOutput4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.m_buttonTabView4);
            this.groupBox2.Controls.Add(this.m_buttonTabTile1);
            this.groupBox2.Controls.Add(this.m_buttonTabSani4);
            this.groupBox2.Controls.Add(this.m_buttonTabOutput3);
            this.groupBox2.Controls.Add(this.m_buttonTabRoom2);
            this.groupBox2.Controls.Add(this.m_buttonTabView3);
            this.groupBox2.Controls.Add(this.m_buttonTabTile4);
            this.groupBox2.Controls.Add(this.m_buttonTabSani3);
            this.groupBox2.Controls.Add(this.m_buttonTabRoom1);
            this.groupBox2.Controls.Add(this.m_buttonTabTile3);
            this.groupBox2.Controls.Add(this.m_buttonTabRoom4);
            this.groupBox2.Controls.Add(this.m_buttonTabRoom3);
            this.groupBox2.Location = new System.Drawing.Point(16, 167);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(292, 153);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "TabButton Colors";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Enabled = false;
            this.label9.Location = new System.Drawing.Point(222, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(39, 13);
            this.label9.TabIndex = 20;
            this.label9.Text = "Output";
            // 
            // m_buttonTabOutput2
            // 
            this.m_buttonTabOutput2.Enabled = false;
            this.m_buttonTabOutput2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabOutput2.Location = new System.Drawing.Point(217, 67);
            this.m_buttonTabOutput2.Name = "m_buttonTabOutput2";
            this.m_buttonTabOutput2.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabOutput2.TabIndex = 22;
            this.m_buttonTabOutput2.Text = "2";
            this.m_buttonTabOutput2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Enabled = false;
            this.label8.Location = new System.Drawing.Point(172, 26);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(30, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "View";
            // 
            // m_buttonTabView2
            // 
            this.m_buttonTabView2.Enabled = false;
            this.m_buttonTabView2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabView2.Location = new System.Drawing.Point(167, 67);
            this.m_buttonTabView2.Name = "m_buttonTabView2";
            this.m_buttonTabView2.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabView2.TabIndex = 17;
            this.m_buttonTabView2.Text = "2";
            this.m_buttonTabView2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Enabled = false;
            this.label7.Location = new System.Drawing.Point(122, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(28, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Sani";
            // 
            // m_buttonTabSani2
            // 
            this.m_buttonTabSani2.Enabled = false;
            this.m_buttonTabSani2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabSani2.Location = new System.Drawing.Point(117, 67);
            this.m_buttonTabSani2.Name = "m_buttonTabSani2";
            this.m_buttonTabSani2.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabSani2.TabIndex = 12;
            this.m_buttonTabSani2.Text = "2";
            this.m_buttonTabSani2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabOutput1
            // 
            this.m_buttonTabOutput1.Enabled = false;
            this.m_buttonTabOutput1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabOutput1.Location = new System.Drawing.Point(217, 47);
            this.m_buttonTabOutput1.Name = "m_buttonTabOutput1";
            this.m_buttonTabOutput1.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabOutput1.TabIndex = 21;
            this.m_buttonTabOutput1.Text = "1";
            this.m_buttonTabOutput1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(72, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Tile";
            // 
            // m_buttonTabView1
            // 
            this.m_buttonTabView1.Enabled = false;
            this.m_buttonTabView1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabView1.Location = new System.Drawing.Point(167, 47);
            this.m_buttonTabView1.Name = "m_buttonTabView1";
            this.m_buttonTabView1.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabView1.TabIndex = 16;
            this.m_buttonTabView1.Text = "1";
            this.m_buttonTabView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabTile2
            // 
            this.m_buttonTabTile2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabTile2.Location = new System.Drawing.Point(67, 67);
            this.m_buttonTabTile2.Name = "m_buttonTabTile2";
            this.m_buttonTabTile2.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabTile2.TabIndex = 7;
            this.m_buttonTabTile2.Text = "2";
            this.m_buttonTabTile2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabSani1
            // 
            this.m_buttonTabSani1.Enabled = false;
            this.m_buttonTabSani1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabSani1.Location = new System.Drawing.Point(117, 47);
            this.m_buttonTabSani1.Name = "m_buttonTabSani1";
            this.m_buttonTabSani1.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabSani1.TabIndex = 11;
            this.m_buttonTabSani1.Text = "1";
            this.m_buttonTabSani1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabOutput4
            // 
            this.m_buttonTabOutput4.Enabled = false;
            this.m_buttonTabOutput4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabOutput4.Location = new System.Drawing.Point(217, 107);
            this.m_buttonTabOutput4.Name = "m_buttonTabOutput4";
            this.m_buttonTabOutput4.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabOutput4.TabIndex = 24;
            this.m_buttonTabOutput4.Text = "4";
            this.m_buttonTabOutput4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Room";
            // 
            // m_buttonTabView4
            // 
            this.m_buttonTabView4.Enabled = false;
            this.m_buttonTabView4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabView4.Location = new System.Drawing.Point(167, 107);
            this.m_buttonTabView4.Name = "m_buttonTabView4";
            this.m_buttonTabView4.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabView4.TabIndex = 19;
            this.m_buttonTabView4.Text = "4";
            this.m_buttonTabView4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabTile1
            // 
            this.m_buttonTabTile1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabTile1.Location = new System.Drawing.Point(67, 47);
            this.m_buttonTabTile1.Name = "m_buttonTabTile1";
            this.m_buttonTabTile1.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabTile1.TabIndex = 6;
            this.m_buttonTabTile1.Text = "1";
            this.m_buttonTabTile1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabSani4
            // 
            this.m_buttonTabSani4.Enabled = false;
            this.m_buttonTabSani4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabSani4.Location = new System.Drawing.Point(117, 107);
            this.m_buttonTabSani4.Name = "m_buttonTabSani4";
            this.m_buttonTabSani4.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabSani4.TabIndex = 14;
            this.m_buttonTabSani4.Text = "4";
            this.m_buttonTabSani4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabOutput3
            // 
            this.m_buttonTabOutput3.Enabled = false;
            this.m_buttonTabOutput3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabOutput3.Location = new System.Drawing.Point(217, 87);
            this.m_buttonTabOutput3.Name = "m_buttonTabOutput3";
            this.m_buttonTabOutput3.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabOutput3.TabIndex = 23;
            this.m_buttonTabOutput3.Text = "3";
            this.m_buttonTabOutput3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabRoom2
            // 
            this.m_buttonTabRoom2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabRoom2.Location = new System.Drawing.Point(17, 67);
            this.m_buttonTabRoom2.Name = "m_buttonTabRoom2";
            this.m_buttonTabRoom2.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabRoom2.TabIndex = 2;
            this.m_buttonTabRoom2.Text = "2";
            this.m_buttonTabRoom2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabView3
            // 
            this.m_buttonTabView3.Enabled = false;
            this.m_buttonTabView3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabView3.Location = new System.Drawing.Point(167, 87);
            this.m_buttonTabView3.Name = "m_buttonTabView3";
            this.m_buttonTabView3.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabView3.TabIndex = 18;
            this.m_buttonTabView3.Text = "3";
            this.m_buttonTabView3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabTile4
            // 
            this.m_buttonTabTile4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabTile4.Location = new System.Drawing.Point(67, 107);
            this.m_buttonTabTile4.Name = "m_buttonTabTile4";
            this.m_buttonTabTile4.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabTile4.TabIndex = 9;
            this.m_buttonTabTile4.Text = "4";
            this.m_buttonTabTile4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabSani3
            // 
            this.m_buttonTabSani3.Enabled = false;
            this.m_buttonTabSani3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabSani3.Location = new System.Drawing.Point(117, 87);
            this.m_buttonTabSani3.Name = "m_buttonTabSani3";
            this.m_buttonTabSani3.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabSani3.TabIndex = 13;
            this.m_buttonTabSani3.Text = "3";
            this.m_buttonTabSani3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabRoom1
            // 
            this.m_buttonTabRoom1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabRoom1.Location = new System.Drawing.Point(17, 47);
            this.m_buttonTabRoom1.Name = "m_buttonTabRoom1";
            this.m_buttonTabRoom1.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabRoom1.TabIndex = 1;
            this.m_buttonTabRoom1.Text = "1";
            this.m_buttonTabRoom1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabTile3
            // 
            this.m_buttonTabTile3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabTile3.Location = new System.Drawing.Point(67, 87);
            this.m_buttonTabTile3.Name = "m_buttonTabTile3";
            this.m_buttonTabTile3.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabTile3.TabIndex = 8;
            this.m_buttonTabTile3.Text = "3";
            this.m_buttonTabTile3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabRoom4
            // 
            this.m_buttonTabRoom4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabRoom4.Location = new System.Drawing.Point(17, 107);
            this.m_buttonTabRoom4.Name = "m_buttonTabRoom4";
            this.m_buttonTabRoom4.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabRoom4.TabIndex = 4;
            this.m_buttonTabRoom4.Text = "4";
            this.m_buttonTabRoom4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // m_buttonTabRoom3
            // 
            this.m_buttonTabRoom3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonTabRoom3.Location = new System.Drawing.Point(17, 87);
            this.m_buttonTabRoom3.Name = "m_buttonTabRoom3";
            this.m_buttonTabRoom3.Size = new System.Drawing.Size(45, 21);
            this.m_buttonTabRoom3.TabIndex = 3;
            this.m_buttonTabRoom3.Text = "3";
            this.m_buttonTabRoom3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonColor_MouseDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.m_groupBoxTabContrl);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.m_groupBoxPanelColor);
            this.panel1.Controls.Add(this.m_groupBoxGBoxColor);
            this.panel1.Location = new System.Drawing.Point(13, 155);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(733, 162);
            this.panel1.TabIndex = 2;
            // 
            // ColorSchemaSelectionForm
            // 
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(766, 430);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_groupBoxColorPicker);
            this.Controls.Add(this.m_groupBoxButtonColor);
            this.Controls.Add(this.m_buttonBluePreset);
            this.Controls.Add(this.m_buttonApply);
            this.Controls.Add(this.m_buttonControlBackground);
            this.Controls.Add(this.m_buttonControlDarkShade);
            this.Controls.Add(this.m_buttonFormBackground);
            this.Controls.Add(this.m_buttonOk);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonGrayPreset);
            this.Controls.Add(this.m_groupBoxTabControl);
            this.Controls.Add(this.m_buttonSaveToFile);
            this.Controls.Add(this.m_buttonLoadFromFile);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ColorSchemaSelectionForm";
            this.Text = "ColorSchema Editor";
            this.Deactivate += new System.EventHandler(this.m_magnifyingGlass_Deactivate);
            this.m_groupBoxPanelColor.ResumeLayout(false);
            this.m_groupBoxButtonColor.ResumeLayout(false);
            this.m_groupBoxGBoxColor.ResumeLayout(false);
            this.m_groupBoxTabControl.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.m_groupBoxColorPicker.ResumeLayout(false);
            this.m_groupBoxTabContrl.ResumeLayout(false);
            this.m_groupBoxTabContrl.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Right button: open the MagnifyingGlass preview window.
        /// Other buttons: open the regular color dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_buttonColor_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //Open
            if (e.Button == MouseButtons.Right)
            {
                // This remembers which swatch will receive the picked colour; CloseMagnifyingGlass
                // reads it and clears it again, so only one pick can be pending at a time.
                m_selectedControl = sender as Control;
                SelectColor();
            }            
            else
            {
                //Open the regulat color dialog. 
                Button button = sender as Button;
                // Senders that are not a Button are ignored here, which leaves the right-click
                // path as the only one open to other controls.
                if (button == null)
                    return;

                //Show the ColorDialog
                Color newBackColor = ColorDialog_BackColor( button.BackColor );

                //Update the color of the button
                if (newBackColor != Color.Empty)
                {
                    // ColorDialog_BackColor returns Color.Empty when the dialog is cancelled, so a
                    // cancel keeps the swatch's previous colour.
                    button.BackColor = newBackColor;
                }
            }
        }

        private void m_buttonColor_Click(object sender, EventArgs e)
        {
        }

        private void m_buttonApply_Click(object sender, EventArgs e)
        {
            // Apply writes the swatches into the schema and reskins the application, but the
            // dialog stays open so that further edits can follow.
            SettingColorSchema();
        }

        private void m_buttonOk_Click(object sender, EventArgs e)
        {
            // This button carries DialogResult.OK, so when the form is shown modally the same
            // click also ends the dialog; the schema is written in this handler, before the form
            // closes.
            SettingColorSchema();
        }

        /// <summary>
        /// When the form is deactivated and the MagnifyingGlass preview is not visible,
        /// close the MagnifyingGlass window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_magnifyingGlass_Deactivate(object sender, System.EventArgs e)
        {
            // Deactivate also fires while the user is picking outside the form. The pick is
            // committed only once the moving glass is no longer visible; while it is still shown,
            // the pick stays open.
            if (!m_magnifyingGlass.MovingGlass.Visible)
            {
                CloseMagnifyingGlass();
            }
        }

        /// <summary>
        /// When the MagnifyingGlass preview button has been clicked.
        /// Close the MagnifyingGlass preview window. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_magnifyingGlass_Click(object sender, System.EventArgs e)
        {
            // Clicking the moving glass is how the user confirms a pick: the colour now shown in
            // the preview panel is committed to the pending swatch.
            CloseMagnifyingGlass();
        }

        /// <summary>
        /// Update UI color display.
        /// </summary>
        /// <param name="magnifyingGlass"></param>
        private void m_magnifyingGlass_DisplayUpdated(MagnifyingGlass magnifyingGlass)
        {
            //Set the m_panelColorPickerColor color
            m_panelColorPickerColor.BackColor = m_magnifyingGlass.PixelColor;                        

            //Set the Text of the m_labelColorR
            m_labelColorR.Text = "R: " + m_magnifyingGlass.PixelColor.R;

            //Set the Text of the m_labelColorG
            m_labelColorG.Text = "G: " + m_magnifyingGlass.PixelColor.G;

            //Set the Text of the m_labelColorB
            m_labelColorB.Text = "B: " + m_magnifyingGlass.PixelColor.B;                  
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Open the ColorDialog.
        /// </summary>                
        private Color ColorDialog_BackColor( Color colorBackup )
        {
            // The dialog is seeded with the swatch's current colour, so it opens with that colour
            // preselected.
            m_colorDialog.Color = colorBackup;            

            // The chosen colour is returned only when the user confirms with OK.
            if (m_colorDialog.ShowDialog() == DialogResult.OK)
            {                
                return m_colorDialog.Color;
            }

            // Color.Empty is the "no change" sentinel that m_buttonColor_MouseDown checks before
            // assigning.
            return Color.Empty;
        }

        //UI color display initialization
        private void InitColorSchema()
        {
            //Set the button colors from the current ColorSchema
            m_buttonControlBackground.BackColor             = ColorSchema.ControlBackColor;
            // Each line maps one schema property to one swatch. SettingColorSchema must use the
            // same pairs in reverse, or a value would not survive an open-and-apply round trip.
            m_buttonFormBackground.BackColor                = ColorSchema.FormBackColor;
            m_buttonControlDarkShade.BackColor              = ColorSchema.ControlDarkShadeColor;
            m_buttonPanelBackground.BackColor               = ColorSchema.PanelBackgroundColor;
            m_buttonPanelGradientColor.BackColor            = ColorSchema.PanelGradientColor;
            m_buttonButtonBackColor.BackColor               = ColorSchema.ButtonBackColor;
            m_buttonButtonGradient.BackColor                = ColorSchema.ButtonGradientColor;
            m_buttonGroupBoxBackColor.BackColor             = ColorSchema.GroupBoxBackColor;
            m_buttonGBoxGradient.BackColor                  = ColorSchema.GroupBoxGradientColor;
            m_buttonTabControlBackColor.BackColor           = ColorSchema.TabButtonBackColor;
            m_buttonTabControlGradient.BackColor            = ColorSchema.TabButtonGradientColor;
            m_buttonTabControlSelectedBackColor.BackColor   = ColorSchema.TabButtonSelectedBackColor;
            m_buttonTabControlSelectedGradient.BackColor    = ColorSchema.TabButtonSelectedGradientColor;

            // The four swatches in the first column of groupBox1 take Button_Color1 to 4, and the
            // four in the second column take Button_Color5 to 8.
            m_buttonBN1.BackColor                           = ColorSchema.Button_Color1;
            m_buttonBN2.BackColor                           = ColorSchema.Button_Color2;
            m_buttonBN3.BackColor                           = ColorSchema.Button_Color3;
            m_buttonBN4.BackColor                           = ColorSchema.Button_Color4;
            m_buttonBP1.BackColor                           = ColorSchema.Button_Color5;
            m_buttonBP2.BackColor                           = ColorSchema.Button_Color6;
            m_buttonBP3.BackColor                           = ColorSchema.Button_Color7;
            m_buttonBP4.BackColor                           = ColorSchema.Button_Color8;
            // Of the eight TC swatches, only m_buttonTC1 is loaded from the schema; the rest keep
            // their default BackColor.
            m_buttonTC1.BackColor                           = ColorSchema.TabControl_Color1;
        }

        //UI's color settings apply to the Form
        private void SettingColorSchema()
        {
            //Application's ColorSchema Settings
            ColorSchema.ControlBackColor = m_buttonControlBackground.BackColor;
            // This is the exact reverse of the InitColorSchema mapping. A swatch that is added to
            // one method must also be added to the other.
            ColorSchema.FormBackColor = m_buttonFormBackground.BackColor;
            ColorSchema.ControlDarkShadeColor = m_buttonControlDarkShade.BackColor;
            ColorSchema.PanelBackgroundColor = m_buttonPanelBackground.BackColor;
            ColorSchema.PanelGradientColor = m_buttonPanelGradientColor.BackColor;
            ColorSchema.ButtonBackColor = m_buttonButtonBackColor.BackColor;
            ColorSchema.ButtonGradientColor = m_buttonButtonGradient.BackColor;
            ColorSchema.GroupBoxBackColor = m_buttonGroupBoxBackColor.BackColor;
            ColorSchema.GroupBoxGradientColor = m_buttonGBoxGradient.BackColor;
            ColorSchema.TabButtonBackColor = m_buttonTabControlBackColor.BackColor;
            ColorSchema.TabButtonGradientColor = m_buttonTabControlGradient.BackColor;
            ColorSchema.TabButtonSelectedBackColor = m_buttonTabControlSelectedBackColor.BackColor;
            ColorSchema.TabButtonSelectedGradientColor = m_buttonTabControlSelectedGradient.BackColor;

            // As in InitColorSchema, the eight swatches go to Button_Color1 to 8 in the same
            // order, and among the TC swatches only m_buttonTC1 is written back.
            ColorSchema.Button_Color1 = m_buttonBN1.BackColor;
            ColorSchema.Button_Color2 = m_buttonBN2.BackColor;
            ColorSchema.Button_Color3 = m_buttonBN3.BackColor;
            ColorSchema.Button_Color4 = m_buttonBN4.BackColor;
            ColorSchema.Button_Color5 = m_buttonBP1.BackColor;
            ColorSchema.Button_Color6 = m_buttonBP2.BackColor;
            ColorSchema.Button_Color7 = m_buttonBP3.BackColor;
            ColorSchema.Button_Color8 = m_buttonBP4.BackColor;
            ColorSchema.TabControl_Color1 = m_buttonTC1.BackColor;

            //Update the UI
            Get.EditionManager.CurrentEdtion.SkinUpControls(Get.SkinManager.Skin);
            // SkinUpControls reapplies the skin to the edition's controls, and Invalidate then
            // forces the main form to repaint so the new colours appear at once.
            Get.EditionManager.CurrentEdtion.MainForm.Invalidate();
        }        

        //Blue preset colors
        private void m_buttonBluePreset_Click(object sender, EventArgs e)
        {
            // A preset changes only the swatches on this form; ColorSchema itself stays unchanged
            // until Apply or Ok runs SettingColorSchema.
            m_buttonControlBackground.BackColor = Color.Yellow;
            m_buttonFormBackground.BackColor = Color.Coral;
            m_buttonControlDarkShade.BackColor = Color.Red;
            m_buttonPanelBackground.BackColor = Color.Green;
            m_buttonPanelGradientColor.BackColor = Color.Blue;
            m_buttonButtonBackColor.BackColor = Color.Orange;
            m_buttonButtonGradient.BackColor = Color.Olive;
            m_buttonGroupBoxBackColor.BackColor = Color.Violet;
            m_buttonGBoxGradient.BackColor = Color.Red;
            m_buttonTabControlBackColor.BackColor = Color.Yellow;
            m_buttonTabControlGradient.BackColor = Color.SkyBlue;
            m_buttonTabControlSelectedBackColor.BackColor = Color.Red;
            m_buttonTabControlSelectedGradient.BackColor = Color.Green;
        }

        //Gray preset colors
        private void m_buttonGrayPreset_Click(object sender, EventArgs e)
        {
            // The gray preset sets the same thirteen swatches as the blue one and leaves the BN,
            // BP and TC swatches as they are.
            m_buttonControlBackground.BackColor = Color.FromArgb( 243,  249,  244 );
            m_buttonFormBackground.BackColor = Color.FromArgb( 243, 249, 244 );
            m_buttonControlDarkShade.BackColor = Color.FromArgb( 168, 155, 140 );
            m_buttonPanelBackground.BackColor = Color.FromArgb( 243, 249, 244 );
            m_buttonPanelGradientColor.BackColor = Color.FromArgb( 124, 184, 174 );
            m_buttonButtonBackColor.BackColor = Color.FromArgb( 243, 249, 244 );
            m_buttonButtonGradient.BackColor = Color.FromArgb( 162, 207, 200 );
            // Transparent is set on both group box swatches, which matches what the Transparent
            // button does on its own.
            m_buttonGroupBoxBackColor.BackColor = Color.Transparent;
            m_buttonGBoxGradient.BackColor = Color.Transparent;
            m_buttonTabControlBackColor.BackColor = Color.FromArgb( 168, 155, 140 );
            m_buttonTabControlGradient.BackColor = Color.White;
            m_buttonTabControlSelectedBackColor.BackColor = Color.FromArgb( 124, 184, 174 );
            m_buttonTabControlSelectedGradient.BackColor = Color.White;
        }
            

        /// <summary>
        /// This writes only the two group box swatches; the schema receives the value on the next
        /// Apply or Ok.
        /// </summary>
        private void m_buttonGroupBox_Transparent_Click(object sender, EventArgs e)
        {
            // Color.Transparent has an alpha of 0, and it is stored in the swatch's BackColor
            // until Apply or Ok copies it into the schema.
            m_buttonGBoxGradient.BackColor = Color.Transparent;
            m_buttonGroupBoxBackColor.BackColor = Color.Transparent;
        }

        /// <summary>
        /// The file is written from ColorSchema, not from the swatches, so any edits not yet
        /// applied with Apply or Ok are not included.
        /// </summary>
        private void m_buttonSaveToFile_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog even when the user cancels it or the write
            // throws.
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "Color Schema files (*.clr)|*.clr";
                // RestoreDirectory makes the dialog put back the process's current directory after
                // it closes, so later relative paths are not affected.
                sfd.RestoreDirectory = true;

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // The StreamWriter(path) constructor replaces any existing file at that path
                    // instead of appending to it.
                    using (StreamWriter sw = new StreamWriter(sfd.FileName))
                    {
                        sw.Write(ColorSchema.ColorSchemaToText());
                    }
                }
            }
        }

        /// <summary>
        /// This parses text of the form "R;G;B". For example, with "10;20;30" the positions are
        /// pos1 = 2 and pos2 = 5, giving R = "10", G = Substring(3, 2) = "20" and B = Substring(6)
        /// = "30".
        /// </summary>
        private Color ColorFromString(string scolor)
        {
            int R, G, B;
            int pos1, pos2;

            // When there is no semicolon, pos1 is -1 and Substring(0, -1) inside the try throws,
            // which leads to Color.Empty.
            pos1 = scolor.IndexOf(';');
            // When there is only one semicolon, pos2 is -1, the length pos2 - pos1 - 1 becomes
            // negative, and Substring throws inside the try.
            pos2 = scolor.IndexOf(';', pos1 + 1);

            try
            {
                R = Int32.Parse(scolor.Substring(0, pos1));
                G = Int32.Parse(scolor.Substring(pos1 + 1, pos2 - pos1 - 1));
                B = Int32.Parse(scolor.Substring(pos2 + 1));

            }
            catch
            {
                // Any format or parse failure is turned into Color.Empty, the same sentinel that
                // the rest of the form uses for "no colour".
                return Color.Empty;
            }
            return Color.FromArgb(R, G, B);
        }

        /// <summary>
        /// Loading replaces ColorSchema from the file and refreshes the swatches; the skin itself
        /// is reapplied only through Apply or Ok.
        /// </summary>
        private void m_buttonLoadFromFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "Color Schema files (*.clr)|*.clr";
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    string fn = ofd.FileName;

                    try
                    {
                        // Exceptions from reading or parsing the file are caught here and
                        // reported, so a bad file does not escape the click handler.
                        ColorSchema.InitFromFile(fn);
                    }
                    catch (Exception)
                    {
                        // The final argument passed is null, and the error text does not include
                        // the file name or exception details.
                        PritezaMessageBox.Show("Error initializing ColorSchema", PritezaMessageBoxTypes.Error, false, null);
                    }
                    // This runs on success and on failure alike, so the swatches always show
                    // whatever ColorSchema holds after the attempt, including a partly loaded
                    // state.
                    InitColorSchema();                       
                }
            }
        }

        //to initial magnifying
        private void InitColorPicker()
        {
            // The glass itself is created by the field initializer; this method only configures it
            // and attaches it to its host panel.
            m_magnifyingGlass.BackColor = Color.Black;
            m_magnifyingGlass.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_magnifyingGlass.Cursor = System.Windows.Forms.Cursors.SizeAll;
            m_magnifyingGlass.ForeColor = Color.White;
            m_magnifyingGlass.Location = new Point(12, 12);
            m_magnifyingGlass.Name = "m_magnifyingGlass";
            m_magnifyingGlass.PixelRange = 10;
            m_magnifyingGlass.PixelSize = 5;
            m_magnifyingGlass.PosFormat = "#x ; #y";
            m_magnifyingGlass.ShowPixel = true;
            m_magnifyingGlass.ShowPosition = true;
            m_magnifyingGlass.Size = new Size(105, 105);
            m_magnifyingGlass.TabIndex = 0;
            // Every display update copies the sampled pixel into the preview panel and the R, G
            // and B labels. That panel's BackColor is the value CloseMagnifyingGlass later hands
            // to the selected swatch.
            m_magnifyingGlass.DisplayUpdated += new MagnifyingGlass.DisplayUpdatedDelegate(this.m_magnifyingGlass_DisplayUpdated);
            // The glass is docked to fill m_panelMagnifyingGlass, and it stays hidden until
            // SelectColor shows it for a right-click pick.
            m_magnifyingGlass.Dock = DockStyle.Fill;
            m_magnifyingGlass.Visible = false;
            this.m_panelMagnifyingGlass.Controls.Add(this.m_magnifyingGlass);
            this.m_panelMagnifyingGlass.ResumeLayout(false);
            this.m_panelMagnifyingGlass.PerformLayout();

            //Declaration
            m_magnifyingGlass.MovingGlass.MagnifyingGlass.Click += new System.EventHandler(this.m_magnifyingGlass_Click);
            // Whenever the moving glass is shown or hidden, the form's TopMost is switched to the
            // opposite state, so the form stops being topmost while the glass is on screen.
            m_magnifyingGlass.MovingGlass.VisibleChanged += new EventHandler(this.m_magnifyingGlass_VisibleChanged);

            m_magnifyingGlass.MovingGlass.MagnifyingGlass.BeforeMakingScreenshot += new MagnifyingGlass.MakingScreenshotDelegate(this.MagnifyingGlass_BeforeMakingScreenshot);
            m_magnifyingGlass.MovingGlass.MagnifyingGlass.AfterMakingScreenshot += new MagnifyingGlass.MakingScreenshotDelegate(this.MagnifyingGlass_AfterMakingScreenshot);
        }

        /// <summary>
        /// Open the MagnifyingGlass.
        /// 
        /// Set its timer enabled. 
        /// Show the MagnifyingGlass preview.
        /// </summary>
        private void SelectColor()
        {
            //Open
            m_magnifyingGlass.Show();            

            //Timer open
            m_magnifyingGlass.UpdateTimer.Start();

            //m_selectedControl is the button on the Form.
            if (m_selectedControl != null)
            {
                // The moving glass starts at the selected control's Location value, and the pick
                // begins from there.
                m_magnifyingGlass.MovingGlass.Location = m_selectedControl.Location;                
            }   
                    
            //Show the MagnifyingGlass to preview
            m_magnifyingGlass.MovingGlass.Show();
        }

        /// <summary>
        /// A function to when MagnifyingGlass' VisibleChanged event is raised.        
        /// 
        /// The form stays on top only while the MagnifyingGlass preview is not visible.
        /// </summary>
        private void m_magnifyingGlass_VisibleChanged(object sender, EventArgs e)
        {
            //Set the parent form's TopMost property value
            this.TopMost = !m_magnifyingGlass.MovingGlass.Visible;
        }
        
        /// <summary>
        /// Close the MagnifyingGlass window: set the picked color to the selected control,
        /// hide the MagnifyingGlass, stop its timer and activate the form.
        /// </summary>
        private void CloseMagnifyingGlass()
        {
            //Nothing to close when no pick is in progress
            if (m_selectedControl == null)
                return;

            //Set the picked color to the selected control
            if (m_selectedControl != null)
            {
                // The colour in the preview panel is the last one reported through DisplayUpdated.
                // The field is then cleared, so a second close, whether from Deactivate or from a
                // click, does nothing.
                m_selectedControl.BackColor = m_panelColorPickerColor.BackColor;
                m_selectedControl = null;
            }

            // Hiding the glass and stopping its timer ends pixel sampling, so the preview panel no
            // longer changes after the commit.
            m_magnifyingGlass.Hide();
            m_magnifyingGlass.UpdateTimer.Stop();
            // Activate brings this form back to the foreground once the pick is over.
            this.Activate();
        }

        private void MagnifyingGlass_BeforeMakingScreenshot(object sender)
        {
        }

        private void MagnifyingGlass_AfterMakingScreenshot(object sender)
        {
        }
        #endregion

        #region Internal data

        //Form components
        private System.Windows.Forms.Button m_buttonControlBackground;
        private System.Windows.Forms.Button m_buttonButtonGradient;
        private System.Windows.Forms.Button m_buttonButtonBackColor;
        private System.Windows.Forms.Button m_buttonControlDarkShade;
        private System.Windows.Forms.Button m_buttonPanelBackground;
        private AdvancedButton m_buttonApply;
        private AdvancedButton m_buttonOk;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonBluePreset;
        private AdvancedButton m_buttonGrayPreset;
        private System.Windows.Forms.GroupBox m_groupBoxPanelColor;
        private System.Windows.Forms.Button m_buttonPanelGradientColor;
        private System.Windows.Forms.GroupBox m_groupBoxButtonColor;
        private System.Windows.Forms.GroupBox m_groupBoxGBoxColor;
        private System.Windows.Forms.Button m_buttonGBoxGradient;
        private System.Windows.Forms.Button m_buttonGroupBoxBackColor;
        private System.Windows.Forms.GroupBox m_groupBoxTabControl;
        private System.Windows.Forms.Button m_buttonTabControlGradient;
        private System.Windows.Forms.Button m_buttonTabControlBackColor;
        private AdvancedButton m_buttonSaveToFile;
        private AdvancedButton m_buttonLoadFromFile;
        /// <summary>
        /// The eight BN and BP swatches sit under the Normal and Pressed labels in groupBox1; their
        /// only editing path is m_buttonColor_MouseDown.
        /// </summary>
        private System.Windows.Forms.Button m_buttonBN2;
        private System.Windows.Forms.Button m_buttonBN1;
        private System.Windows.Forms.Button m_buttonBN3;
        private System.Windows.Forms.Button m_buttonBN4;
        private System.Windows.Forms.Button m_buttonBP2;
        private System.Windows.Forms.Button m_buttonBP1;
        private System.Windows.Forms.Button m_buttonBP4;
        private System.Windows.Forms.Button m_buttonBP3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// This is the host panel for m_magnifyingGlass, which InitColorPicker adds to it.
        /// </summary>
        private System.Windows.Forms.Panel m_panelMagnifyingGlass;
        /// <summary>
        /// The BackColor of this panel acts as the handoff for a pick: DisplayUpdated writes it and
        /// CloseMagnifyingGlass reads it.
        /// </summary>
        private System.Windows.Forms.Panel m_panelColorPickerColor;
        private System.Windows.Forms.Label m_labelColorR;
        private System.Windows.Forms.Label m_labelColorG;
        private System.Windows.Forms.Label m_labelColorB;
        private System.Windows.Forms.GroupBox m_groupBoxColorPicker;
        private System.Windows.Forms.GroupBox m_groupBoxTabContrl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// The TC swatches belong to the "Main Tab Control" box; only m_buttonTC1 is read from or
        /// written to the schema.
        /// </summary>
        private System.Windows.Forms.Button m_buttonTC2;
        private System.Windows.Forms.Button m_buttonTC1;
        private System.Windows.Forms.Button m_buttonTC7;
        private System.Windows.Forms.Button m_buttonTC4;
        private System.Windows.Forms.Button m_buttonTC8;
        private System.Windows.Forms.Button m_buttonTC3;
        private System.Windows.Forms.Button m_buttonTC5;
        private System.Windows.Forms.Button m_buttonTC6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// The Output, View and Sani swatches start out disabled, and none of the Tab* swatches are
        /// read by the schema methods.
        /// </summary>
        private System.Windows.Forms.Button m_buttonTabOutput2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button m_buttonTabView2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button m_buttonTabSani2;
        private System.Windows.Forms.Button m_buttonTabOutput1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button m_buttonTabView1;
        private System.Windows.Forms.Button m_buttonTabTile2;
        private System.Windows.Forms.Button m_buttonTabSani1;
        private System.Windows.Forms.Button m_buttonTabOutput4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button m_buttonTabView4;
        private System.Windows.Forms.Button m_buttonTabTile1;
        private System.Windows.Forms.Button m_buttonTabSani4;
        private System.Windows.Forms.Button m_buttonTabOutput3;
        private System.Windows.Forms.Button m_buttonTabRoom2;
        private System.Windows.Forms.Button m_buttonTabView3;
        private System.Windows.Forms.Button m_buttonTabTile4;
        private System.Windows.Forms.Button m_buttonTabSani3;
        private System.Windows.Forms.Button m_buttonTabRoom1;
        private System.Windows.Forms.Button m_buttonTabTile3;
        private System.Windows.Forms.Button m_buttonTabRoom4;
        private System.Windows.Forms.Button m_buttonTabRoom3;
        private System.Windows.Forms.Button m_buttonTabControlSelectedBackColor;
        private System.Windows.Forms.Button m_buttonTabControlSelectedGradient;
        private System.Windows.Forms.Button m_buttonFormBackground;        
        private System.Windows.Forms.Button m_buttonGroupBoxTransparent;        
        private System.Windows.Forms.Panel panel1;

        //Designer components
        private System.ComponentModel.Container components = null;

        //The control that receives the picked color
        private Control m_selectedControl;

        //Color selection
        private ColorDialog m_colorDialog = new ColorDialog();

        //Magnifying glass        
        private MagnifyingGlass m_magnifyingGlass = new MagnifyingGlass();
        #endregion
    }
}
