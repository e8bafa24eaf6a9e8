/*
 * Builds the side panel for the aperture work mode: large tool buttons for placing doors, windows,
 * corner windows, niches, free niches and holes; a property group with numeric fields for width,
 * height, mounting height, distance and depth plus toggle pairs for hinge side and opening
 * direction; and list buttons for delete, delete all, the door/window and window sill assistants
 * and apply-style-to-all. OnUpdateControls and the local-editing overrides read the current
 * aperture, through ApertureEditor2 or ModelUpdater, into those fields and set which buttons are
 * enabled. Each numeric ValueChanged handler sends the edit back by one of two routes. When
 * ViewLocalOrAperture finds a local transform tool, the value goes to ModelUpdater with that tool;
 * otherwise it goes straight to ApertureEditor2. Changes to the current aperture, the current
 * tool, loaded user settings and the skin theme all end in refreshing the door and window button
 * icons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ApertureDialogs;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Util;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;
using Priteza.LevelEditor;
namespace App.Apertures {
    /// <summary>
    /// Summary description for ApertureTabPage.
    /// </summary>
    public class ApertureTabPage :PritezaTabPage {
        /// <summary>
        /// Tool button labelled "Niche" with ToolType Hollow; its click only clears
        /// ApertureTools.ApertureTool.CurrentAperture.
        /// </summary>
        private ToolButton m_buttonAperture;
        private SeparatedGroupBox m_groupBoxDWProperties;
        public Label NameLabel;
        private Label m_labelApertureDistance;
        /// <summary>
        /// Depth field; OnUpdateControls and OnUpdateControlsInLocalEditingMode write DoubleEx.NaN
        /// into it for doors that are not balcony doors.
        /// </summary>
        private NumericUpDownEx m_numericApertureDepth;
        private NumericUpDownEx m_numericApertureMountingHeight;
        private Label m_labelApertureWidth;

        /// <summary>
        /// Width field; the limits set in InitializeComponent are replaced at run time by
        /// UpdateCornerWindowButton according to whether the aperture is a door, a window or
        /// neither.
        /// </summary>
        private NumericUpDownEx m_numericApertureWidth;
        private Label m_labelApertureHeight;
        private Label m_labelOpeningDirection;
        
        
        private Label m_labelApertureMountingHeight;
        
        private NumericUpDownEx m_numericApertureHeight;
        private Label m_labelApertureDepth;
        /// <summary>
        /// Distance field; it is the only numeric field whose minimum is negative (-10000, up to
        /// 100000), so an aperture can be placed on either side of the reference point.
        /// </summary>
        private NumericUpDownEx m_numericApertureDistance;
        private Label m_labelHingesDirection;
        private ToolButton m_buttonWindow;
        private AdvancedButton m_buttonDeleteAperture;
        private ToolButton m_buttonDoor;
        private AdvancedButton m_buttonConstruction;
        private ToolButton m_buttonFreeHollow;
        private ToolButton m_buttonHole;
        /// <summary>
        /// Read-only name box whose previous and next arrows step ApertureEditor2 through the
        /// door/window component descriptions instead of editing text.
        /// </summary>
        private TextPrevNextControl m_textPrevNextApertureName;
        private AdvancedTabButton m_buttonOpeningDirectionOutside;
        private AdvancedTabButton m_buttonOpeningDirectionInside;
        private AdvancedTabButton m_buttonHingesDirectionRight;
        private AdvancedTabButton m_buttonHingesDirectionLeft;
        private AdvancedButton m_buttonApplyToAll;
        private ToolButton m_buttonCornerWindow;
        /// <summary>
        /// Holds the three list-style buttons: window sill assistant, door/window assistant and
        /// apply style to all.
        /// </summary>
        private ButtonsPanel m_listButtonsPanel;
        /// <summary>
        /// Holds the six large tool buttons; UpdateButtonIcons is called on it each time a button's
        /// IconID changes.
        /// </summary>
        private ButtonsPanel m_toolButtonsPanel;
        /// <summary>
        /// Holds the Delete and Delete All buttons, which are enabled together from the same
        /// isLocalAperture condition.
        /// </summary>
        private ButtonsPanel m_listDeleteButtonsPanel;

        private AdvancedButton m_buttonDeleteAllApertures;
        private AdvancedButton m_buttonWindowSillAssistant;
        /// <summary>
        /// Container created by InitializeComponent and disposed in Dispose; the SeparatedGroupBox
        /// is the only control registered with it here.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public ApertureTabPage()
        {
            // Controls must exist before the handlers below are attached, because those handlers
            // touch the buttons and fields.
            InitializeComponent();
            
            // Two handlers are added to the same current-aperture Change event: the base Updator
            // refreshes the controls, and OnCurrentApertureChanged swaps the door or window icon.
            Updator.CurAperture.Change += new SelChangeHandler(base.Updator.InvokeUpdate);
            Updator.CurAperture.Change += new SelChangeHandler(OnCurrentApertureChanged);
            // Fires on every tool change; the handler ignores it unless this page is the current
            // one.
            Get.UIManager.CurrentToolChangedEvent += new Priteza.Framework.UI.CurrentToolChangedHandler(UIManager_CurrentToolChangedEvent);
            // User settings can be loaded after the page is built, so the saved door and window
            // types are applied again when they arrive.
            Get.PritezaSettings.CurrentUserSettings.OnModulePropertiesLoaded += new UserSettings.ModulePropertiesLoadedHandler(OnModulePropertiesLoaded);

        }
        /// <summary>
        /// Shows the icons for the door and window types stored in the user settings, then lets the
        /// tool panel pick up the new IconIDs.
        /// </summary>
        void OnModulePropertiesLoaded()
        {
            SetDoorIcon(Get.PritezaSettings.CurrentUserSettings.DoorType);
            SetWindowIcon(Get.PritezaSettings.CurrentUserSettings.WindowType);
            m_toolButtonsPanel.UpdateButtonIcons();
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container is only disposed on an explicit Dispose call, not from a finalizer.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_buttonAperture = new Priteza.Framework.Skin.Controls.ToolButton();
            this.m_groupBoxDWProperties = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_buttonOpeningDirectionOutside = new Priteza.Framework.Skin.Controls.AdvancedTabButton();
            this.m_buttonOpeningDirectionInside = new Priteza.Framework.Skin.Controls.AdvancedTabButton();
            this.m_buttonHingesDirectionRight = new Priteza.Framework.Skin.Controls.AdvancedTabButton();
            this.m_buttonHingesDirectionLeft = new Priteza.Framework.Skin.Controls.AdvancedTabButton();
            this.m_textPrevNextApertureName = new Priteza.Framework.Skin.Controls.TextPrevNextControl();
            this.NameLabel = new System.Windows.Forms.Label();
            this.m_labelApertureDistance = new System.Windows.Forms.Label();
            this.m_numericApertureDepth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_numericApertureMountingHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelApertureWidth = new System.Windows.Forms.Label();
            this.m_numericApertureWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelApertureHeight = new System.Windows.Forms.Label();
            this.m_labelOpeningDirection = new System.Windows.Forms.Label();
            this.m_labelApertureMountingHeight = new System.Windows.Forms.Label();
            this.m_numericApertureHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelApertureDepth = new System.Windows.Forms.Label();
            this.m_numericApertureDistance = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelHingesDirection = new System.Windows.Forms.Label();
            this.m_buttonWindow = new Priteza.Framework.Skin.Controls.ToolButton();
            this.m_buttonDeleteAperture = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDoor = new Priteza.Framework.Skin.Controls.ToolButton();
            this.m_buttonConstruction = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonFreeHollow = new Priteza.Framework.Skin.Controls.ToolButton();
            this.m_buttonHole = new Priteza.Framework.Skin.Controls.ToolButton();
            this.m_buttonApplyToAll = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCornerWindow = new Priteza.Framework.Skin.Controls.ToolButton();
            this.m_listButtonsPanel = new Priteza.Framework.Skin.Controls.ButtonsPanel();
            this.m_buttonWindowSillAssistant = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_toolButtonsPanel = new Priteza.Framework.Skin.Controls.ButtonsPanel();
            this.m_listDeleteButtonsPanel = new Priteza.Framework.Skin.Controls.ButtonsPanel();
            this.m_buttonDeleteAllApertures = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_groupBoxDWProperties.SuspendLayout();
            this.m_listButtonsPanel.SuspendLayout();
            this.m_toolButtonsPanel.SuspendLayout();
            this.m_listDeleteButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonAperture
            // 
            this.m_buttonAperture.AdvancedMode = false;
            this.m_buttonAperture.AutoCheck = false;
            this.m_buttonAperture.AutoScaleIcon = true;
            this.m_buttonAperture.BackColor = Color.Transparent;
            this.m_buttonAperture.BackColorGradient = Color.White;
            this.m_buttonAperture.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonAperture.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonAperture.BottomColorGradient = Color.Empty;
            this.m_buttonAperture.Checked = false;
            this.m_buttonAperture.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonAperture.Description = "Place hollows";
            this.m_buttonAperture.DisabledIcon = null;
            this.m_buttonAperture.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(204)));
            this.m_buttonAperture.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonAperture.Icon = null;
            this.m_buttonAperture.IconMouseDown = null;
            this.m_buttonAperture.IconMouseOver = null;
            this.m_buttonAperture.IgnoreSkin = false;
            this.m_buttonAperture.Location = new Point(16, 90);
            this.m_buttonAperture.Name = "m_buttonAperture";
            this.m_buttonAperture.Orientation = Orientation.Horizontal;
            this.m_buttonAperture.ShowDialogIndicator = false;
            this.m_buttonAperture.ShowSettingsIndicator = false;
            this.m_buttonAperture.Size = new Size(88, 88);
            this.m_buttonAperture.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Large_Standalone;
            this.m_buttonAperture.TabIndex = 3;
            this.m_buttonAperture.Text = "Niche";
            this.m_buttonAperture.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonAperture.TextAntiAlias = false;
            this.m_buttonAperture.TextOffset = 0;
            this.m_buttonAperture.ToolType = Priteza.Framework.UI.Tools.ToolTypes.Hollow;
            this.m_buttonAperture.UseVisualStyleBackColor = false;
            this.m_buttonAperture.Click += new EventHandler(m_buttonAperture_Click);
            // 
            // m_groupBoxDWProperties
            // 
            this.m_groupBoxDWProperties.BackColor = Color.FromArgb(250, 250, 250);
            this.m_groupBoxDWProperties.BoldHeader = true;
            this.m_groupBoxDWProperties.BottomBorderImage = null;
            this.m_groupBoxDWProperties.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Line;
            this.m_groupBoxDWProperties.Controls.Add(this.m_buttonOpeningDirectionOutside);
            this.m_groupBoxDWProperties.Controls.Add(this.m_buttonOpeningDirectionInside);
            this.m_groupBoxDWProperties.Controls.Add(this.m_buttonHingesDirectionRight);
            this.m_groupBoxDWProperties.Controls.Add(this.m_buttonHingesDirectionLeft);
            this.m_groupBoxDWProperties.Controls.Add(this.m_textPrevNextApertureName);
            this.m_groupBoxDWProperties.Controls.Add(this.NameLabel);
            this.m_groupBoxDWProperties.Controls.Add(this.m_labelApertureDepth);
            this.m_groupBoxDWProperties.Controls.Add(this.m_numericApertureDepth);
            this.m_groupBoxDWProperties.Controls.Add(this.m_numericApertureMountingHeight);
            this.m_groupBoxDWProperties.Controls.Add(this.m_labelApertureWidth);
            this.m_groupBoxDWProperties.Controls.Add(this.m_numericApertureWidth);
            this.m_groupBoxDWProperties.Controls.Add(this.m_labelApertureHeight);
            this.m_groupBoxDWProperties.Controls.Add(this.m_labelOpeningDirection);
            this.m_groupBoxDWProperties.Controls.Add(this.m_labelApertureMountingHeight);
            this.m_groupBoxDWProperties.Controls.Add(this.m_numericApertureHeight);
            this.m_groupBoxDWProperties.Controls.Add(this.m_labelApertureDistance);
            this.m_groupBoxDWProperties.Controls.Add(this.m_numericApertureDistance);
            this.m_groupBoxDWProperties.Controls.Add(this.m_labelHingesDirection);
            this.m_groupBoxDWProperties.Dock = DockStyle.Top;
            this.m_groupBoxDWProperties.DrawLeftLine = true;
            this.m_groupBoxDWProperties.Location = new Point(0, 198);
            this.m_groupBoxDWProperties.Margin = new Padding(0);
            this.m_groupBoxDWProperties.Name = "m_groupBoxDWProperties";
            this.m_groupBoxDWProperties.Size = new Size(300, 274);
            this.m_groupBoxDWProperties.TabIndex = 1;
            this.m_groupBoxDWProperties.TabStop = false;
            this.m_groupBoxDWProperties.Text = "Door/Window Properties";
            this.m_groupBoxDWProperties.TopBorderImage = null;
            this.m_groupBoxDWProperties.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Line;
            // 
            // m_buttonOpeningDirectionOutside
            // 
            this.m_buttonOpeningDirectionOutside.AdvancedMode = false;
            this.m_buttonOpeningDirectionOutside.AutoCheck = false;
            this.m_buttonOpeningDirectionOutside.BackColor = Color.Transparent;
            this.m_buttonOpeningDirectionOutside.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonOpeningDirectionOutside.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonOpeningDirectionOutside.Checked = false;
            this.m_buttonOpeningDirectionOutside.Description = "";
            this.m_buttonOpeningDirectionOutside.DisabledIcon = null;
            this.m_buttonOpeningDirectionOutside.Icon = null;
            this.m_buttonOpeningDirectionOutside.Location = new Point(180, 242);
            this.m_buttonOpeningDirectionOutside.Name = "m_buttonOpeningDirectionOutside";
            this.m_buttonOpeningDirectionOutside.Size = new Size(72, 20);
            this.m_buttonOpeningDirectionOutside.TabIndex = 19;
            this.m_buttonOpeningDirectionOutside.Text = "Outside";
            this.m_buttonOpeningDirectionOutside.TextAlign = ContentAlignment.MiddleCenter;
            this.m_buttonOpeningDirectionOutside.TextOffset = 0;
            this.m_buttonOpeningDirectionOutside.UseVisualStyleBackColor = false;
            this.m_buttonOpeningDirectionOutside.Click += new EventHandler(OnButtonOpeningDirectionOrientationNegativeClick);
            // 
            // m_buttonOpeningDirectionInside
            // 
            this.m_buttonOpeningDirectionInside.AdvancedMode = false;
            this.m_buttonOpeningDirectionInside.AutoCheck = false;
            this.m_buttonOpeningDirectionInside.BackColor = Color.Transparent;
            this.m_buttonOpeningDirectionInside.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonOpeningDirectionInside.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonOpeningDirectionInside.Checked = false;
            this.m_buttonOpeningDirectionInside.Description = "";
            this.m_buttonOpeningDirectionInside.DisabledIcon = null;
            this.m_buttonOpeningDirectionInside.Icon = null;
            this.m_buttonOpeningDirectionInside.Location = new Point(112, 242);
            this.m_buttonOpeningDirectionInside.Name = "m_buttonOpeningDirectionInside";
            this.m_buttonOpeningDirectionInside.Size = new Size(67, 20);
            this.m_buttonOpeningDirectionInside.TabIndex = 18;
            this.m_buttonOpeningDirectionInside.Text = "Inside";
            this.m_buttonOpeningDirectionInside.TextAlign = ContentAlignment.MiddleLeft;
            this.m_buttonOpeningDirectionInside.TextOffset = 0;
            this.m_buttonOpeningDirectionInside.UseVisualStyleBackColor = false;
            this.m_buttonOpeningDirectionInside.Click += new EventHandler(OnButtonOpeningDirectionOrientationPositiveClick);
            // 
            // m_buttonHingesDirectionRight
            // 
            this.m_buttonHingesDirectionRight.AdvancedMode = false;
            this.m_buttonHingesDirectionRight.AutoCheck = false;
            this.m_buttonHingesDirectionRight.BackColor = Color.Transparent;
            this.m_buttonHingesDirectionRight.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonHingesDirectionRight.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonHingesDirectionRight.Checked = false;
            this.m_buttonHingesDirectionRight.Description = "";
            this.m_buttonHingesDirectionRight.DisabledIcon = null;
            this.m_buttonHingesDirectionRight.Icon = null;
            this.m_buttonHingesDirectionRight.Location = new Point(180, 211);
            this.m_buttonHingesDirectionRight.Name = "m_buttonHingesDirectionRight";
            this.m_buttonHingesDirectionRight.Size = new Size(72, 20);
            this.m_buttonHingesDirectionRight.TabIndex = 17;
            this.m_buttonHingesDirectionRight.Text = "Right";
            this.m_buttonHingesDirectionRight.TextAlign = ContentAlignment.MiddleCenter;
            this.m_buttonHingesDirectionRight.TextOffset = 0;
            this.m_buttonHingesDirectionRight.UseVisualStyleBackColor = false;
            this.m_buttonHingesDirectionRight.Click += new EventHandler(m_buttonHingesDirectionRight_Click);
            // 
            // m_buttonHingesDirectionLeft
            // 
            this.m_buttonHingesDirectionLeft.AdvancedMode = false;
            this.m_buttonHingesDirectionLeft.AutoCheck = false;
            this.m_buttonHingesDirectionLeft.BackColor = Color.Transparent;
            this.m_buttonHingesDirectionLeft.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonHingesDirectionLeft.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonHingesDirectionLeft.Checked = false;
            this.m_buttonHingesDirectionLeft.Description = "";
            this.m_buttonHingesDirectionLeft.DisabledIcon = null;
            this.m_buttonHingesDirectionLeft.Icon = null;
            this.m_buttonHingesDirectionLeft.Location = new Point(112, 211);
            this.m_buttonHingesDirectionLeft.Name = "m_buttonHingesDirectionLeft";
            this.m_buttonHingesDirectionLeft.Size = new Size(67, 20);
            this.m_buttonHingesDirectionLeft.TabIndex = 16;
            this.m_buttonHingesDirectionLeft.Text = "Left";
            this.m_buttonHingesDirectionLeft.TextAlign = ContentAlignment.MiddleCenter;
            this.m_buttonHingesDirectionLeft.TextOffset = 0;
            this.m_buttonHingesDirectionLeft.UseVisualStyleBackColor = false;
            this.m_buttonHingesDirectionLeft.Click += new EventHandler(m_buttonHingesDirectionLeft_Click);
            // 
            // m_textPrevNextApertureName
            // 
            this.m_textPrevNextApertureName.BackColor = SystemColors.Control;
            this.m_textPrevNextApertureName.BorderStyle = BorderStyle.Fixed3D;
            this.m_textPrevNextApertureName.ButtonNextDescription = "Next aperture";
            this.m_textPrevNextApertureName.ButtonPrevDescription = "Previous aperture";
            this.m_textPrevNextApertureName.Location = new Point(112, 40);
            this.m_textPrevNextApertureName.MinimumSize = new Size(100, 20);
            this.m_textPrevNextApertureName.Name = "m_textPrevNextApertureName";
            this.m_textPrevNextApertureName.Readonly = true;
            this.m_textPrevNextApertureName.Size = new Size(140, 20);
            this.m_textPrevNextApertureName.TabIndex = 1;
            this.m_textPrevNextApertureName.TextAlign = HorizontalAlignment.Left;
            this.m_textPrevNextApertureName.ButtonPrevClick += new EventHandler(m_textPrevNextApertureName_ButtonPrevClick);
            this.m_textPrevNextApertureName.ButtonNextClick += new EventHandler(m_textPrevNextApertureName_ButtonNextClick);
            // 
            // NameLabel
            // 
            this.NameLabel.Location = new Point(8, 43);
            this.NameLabel.Margin = new Padding(0);
            this.NameLabel.Name = "m_labelApertureName";
            this.NameLabel.Size = new Size(96, 16);
            this.NameLabel.TabIndex = 0;
            this.NameLabel.Text = "Name";
            this.NameLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_labelApertureDepth
            // 
            this.m_labelApertureDepth.Location = new Point(8, 175);
            this.m_labelApertureDepth.Margin = new Padding(0);
            this.m_labelApertureDepth.Name = "m_labelDepth";
            this.m_labelApertureDepth.Size = new Size(96, 32);
            this.m_labelApertureDepth.TabIndex = 10;
            this.m_labelApertureDepth.Text = "Depth";
            this.m_labelApertureDepth.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericApertureDepth
            // 
            this.m_numericApertureDepth.BackColor = Color.White;
            this.m_numericApertureDepth.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericApertureDepth.DecimalPlaces = 1;
            this.m_numericApertureDepth.Empty = false;
            this.m_numericApertureDepth.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericApertureDepth.ListIncrement = new decimal[] {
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
            this.m_numericApertureDepth.Location = new Point(112, 180);
            this.m_numericApertureDepth.Maximum = new decimal(new int[] {
                                                                   10000,
                                                                   0,
                                                                   0,
                                                                   0});
            this.m_numericApertureDepth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericApertureDepth.Minimum = new decimal(new int[] { 
                                                        0,
                                                        0,
                                                        0,
                                                        0
                                                  });
            this.m_numericApertureDepth.MinimumSize = new Size(0, 20);
            this.m_numericApertureDepth.Name = "m_numericApertureDepth";
            this.m_numericApertureDepth.QuickMode = false;
            this.m_numericApertureDepth.ReadOnly = false;
            this.m_numericApertureDepth.Size = new Size(140, 20);
            this.m_numericApertureDepth.SizeButtons = new Size(20, 18);
            this.m_numericApertureDepth.TabIndex = 11;
            this.m_numericApertureDepth.TextAlign = HorizontalAlignment.Left;
            this.m_numericApertureDepth.UnitID = default(Priteza.Framework.Unit.UnitID);
            this.m_numericApertureDepth.UseUnitsFromSettings = true;
            this.m_numericApertureDepth.Value = new decimal(new int[] {
                                                          1,
                                                          0,
                                                          0,
                                                          0});
            this.m_numericApertureDepth.VisibleButtons = true;
            this.m_numericApertureDepth.VisibleIncrementButton = true;
            this.m_numericApertureDepth.VisibleUnit = true;
            this.m_numericApertureDepth.ValueChanged += new EventHandler(OnNumericApertureDepthValueChanged);
            // 
            // m_numericApertureMountingHeight
            // 
            this.m_numericApertureMountingHeight.BackColor = Color.White;
            this.m_numericApertureMountingHeight.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericApertureMountingHeight.DecimalPlaces = 1;
            this.m_numericApertureMountingHeight.Empty = false;
            this.m_numericApertureMountingHeight.Increment = new decimal(new int[] {
                                                                             10,
                                                                             0,
                                                                             0,
                                                                             0});
            this.m_numericApertureMountingHeight.IncrementImperial = new decimal(new int[] {
                                                                                       4,
                                                                                       0,
                                                                                       0,
                                                                                       0});
            this.m_numericApertureMountingHeight.ListIncrement = new decimal[] {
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
            this.m_numericApertureMountingHeight.Location = new Point(112, 124);
            this.m_numericApertureMountingHeight.Maximum = new decimal(new int[] {
                                                                            10000,
                                                                            0,
                                                                            0,
                                                                            0});
            this.m_numericApertureMountingHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericApertureMountingHeight.Minimum = new decimal(new int[] { 
                                                                 0,
                                                                 0,
                                                                 0,
                                                                 0
                                                           });
            this.m_numericApertureMountingHeight.MinimumSize = new Size(0, 20);
            this.m_numericApertureMountingHeight.Name = "m_numericApertureMountingHeight";
            this.m_numericApertureMountingHeight.QuickMode = false;
            this.m_numericApertureMountingHeight.ReadOnly = false;
            this.m_numericApertureMountingHeight.Size = new Size(140, 20);
            this.m_numericApertureMountingHeight.SizeButtons = new Size(20, 18);
            this.m_numericApertureMountingHeight.TabIndex = 7;
            this.m_numericApertureMountingHeight.TextAlign = HorizontalAlignment.Left;
            this.m_numericApertureMountingHeight.UnitID = default(Priteza.Framework.Unit.UnitID);
            this.m_numericApertureMountingHeight.UseUnitsFromSettings = true;
            this.m_numericApertureMountingHeight.Value = new decimal(new int[] {
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0});
            this.m_numericApertureMountingHeight.VisibleButtons = true;
            this.m_numericApertureMountingHeight.VisibleIncrementButton = true;
            this.m_numericApertureMountingHeight.VisibleUnit = true;
            this.m_numericApertureMountingHeight.ValueChanged += new EventHandler(OnNumericApertureMountingHeightValueChanged);
            // 
            // m_labelApertureWidth
            // 
            this.m_labelApertureWidth.Location = new Point(8, 71);
            this.m_labelApertureWidth.Margin = new Padding(0);
            this.m_labelApertureWidth.Name = "m_labelApertureWidth";
            this.m_labelApertureWidth.Size = new Size(96, 16);
            this.m_labelApertureWidth.TabIndex = 2;
            this.m_labelApertureWidth.Text = "Width";
            this.m_labelApertureWidth.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericApertureWidth
            // 
            this.m_numericApertureWidth.BackColor = Color.White;
            this.m_numericApertureWidth.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericApertureWidth.DecimalPlaces = 1;
            this.m_numericApertureWidth.Empty = false;
            this.m_numericApertureWidth.Increment = new decimal(new int[] {
                                                                    10,
                                                                    0,
                                                                    0,
                                                                    0});
            this.m_numericApertureWidth.IncrementImperial = new decimal(new int[] {
                                                                              4,
                                                                              0,
                                                                              0,
                                                                              0});
            this.m_numericApertureWidth.ListIncrement = new decimal[] {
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
            this.m_numericApertureWidth.Location = new Point(112, 68);
            this.m_numericApertureWidth.Maximum = new decimal(new int[] {
                                                                   10000,
                                                                   0,
                                                                   0,
                                                                   0});
            this.m_numericApertureWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericApertureWidth.Minimum = new decimal(new int[] {
                                                        50,
                                                        0,
                                                        0,
                                                        0});
            this.m_numericApertureWidth.MinimumSize = new Size(0, 20);
            this.m_numericApertureWidth.Name = "m_numericApertureWidth";
            this.m_numericApertureWidth.QuickMode = false;
            this.m_numericApertureWidth.ReadOnly = false;
            this.m_numericApertureWidth.Size = new Size(140, 20);
            this.m_numericApertureWidth.SizeButtons = new Size(20, 18);
            this.m_numericApertureWidth.TabIndex = 3;
            this.m_numericApertureWidth.TextAlign = HorizontalAlignment.Left;
            this.m_numericApertureWidth.UnitID = default(Priteza.Framework.Unit.UnitID);
            this.m_numericApertureWidth.UseUnitsFromSettings = true;
            this.m_numericApertureWidth.Value = new decimal(new int[] {
                                                          200,
                                                          0,
                                                          0,
                                                          0});
            this.m_numericApertureWidth.VisibleButtons = true;
            this.m_numericApertureWidth.VisibleIncrementButton = true;
            this.m_numericApertureWidth.VisibleUnit = true;
            this.m_numericApertureWidth.ValueChanged += new EventHandler(OnNumericApertureWidthValueChanged);
            // 
            // m_labelApertureHeight
            // 
            this.m_labelApertureHeight.Location = new Point(8, 99);
            this.m_labelApertureHeight.Margin = new Padding(0);
            this.m_labelApertureHeight.Name = "m_labelApertureHeight";
            this.m_labelApertureHeight.Size = new Size(96, 16);
            this.m_labelApertureHeight.TabIndex = 4;
            this.m_labelApertureHeight.Text = "Height";
            this.m_labelApertureHeight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_labelOpeningDirection
            // 
            this.m_labelOpeningDirection.Location = new Point(8, 234);
            this.m_labelOpeningDirection.Margin = new Padding(0);
            this.m_labelOpeningDirection.Name = "m_labelOpeningDirection";
            this.m_labelOpeningDirection.Size = new Size(96, 32);
            this.m_labelOpeningDirection.TabIndex = 14;
            this.m_labelOpeningDirection.Text = "Opening direction";
            this.m_labelOpeningDirection.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_labelApertureMountingHeight
            // 
            this.m_labelApertureMountingHeight.Location = new Point(8, 119);
            this.m_labelApertureMountingHeight.Margin = new Padding(0);
            this.m_labelApertureMountingHeight.Name = "m_labelApertureMountingHeight";
            this.m_labelApertureMountingHeight.Size = new Size(96, 32);
            this.m_labelApertureMountingHeight.TabIndex = 6;
            this.m_labelApertureMountingHeight.Text = "Mounting height";
            this.m_labelApertureMountingHeight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericApertureHeight
            // 
            this.m_numericApertureHeight.BackColor = Color.White;
            this.m_numericApertureHeight.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericApertureHeight.DecimalPlaces = 1;
            this.m_numericApertureHeight.Empty = false;
            this.m_numericApertureHeight.Increment = new decimal(new int[] {
                                                                     10,
                                                                     0,
                                                                     0,
                                                                     0});
            this.m_numericApertureHeight.IncrementImperial = new decimal(new int[] {
                                                                               4,
                                                                               0,
                                                                               0,
                                                                               0});
            this.m_numericApertureHeight.ListIncrement = new decimal[] {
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
            this.m_numericApertureHeight.Location = new Point(112, 96);
            this.m_numericApertureHeight.Maximum = new decimal(new int[] {
                                                                    10000,
                                                                    0,
                                                                    0,
                                                                    0});
            this.m_numericApertureHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericApertureHeight.Minimum = new decimal(new int[] {
                                                         50,
                                                         0,
                                                         0,
                                                         0});
            this.m_numericApertureHeight.MinimumSize = new Size(0, 20);
            this.m_numericApertureHeight.Name = "m_numericApertureHeight";
            this.m_numericApertureHeight.QuickMode = false;
            this.m_numericApertureHeight.ReadOnly = false;
            this.m_numericApertureHeight.Size = new Size(140, 20);
            this.m_numericApertureHeight.SizeButtons = new Size(20, 18);
            this.m_numericApertureHeight.TabIndex = 5;
            this.m_numericApertureHeight.TextAlign = HorizontalAlignment.Left;
            this.m_numericApertureHeight.UnitID = default(Priteza.Framework.Unit.UnitID);
            this.m_numericApertureHeight.UseUnitsFromSettings = true;
            this.m_numericApertureHeight.Value = new decimal(new int[] {
                                                           200,
                                                           0,
                                                           0,
                                                           0});
            this.m_numericApertureHeight.VisibleButtons = true;
            this.m_numericApertureHeight.VisibleIncrementButton = true;
            this.m_numericApertureHeight.VisibleUnit = true;
            this.m_numericApertureHeight.ValueChanged += new EventHandler(OnNumericApertureHeightValueChanged);
            // 
            // m_labelApertureDistance
            // 
            this.m_labelApertureDistance.Location = new Point(8, 155);
            this.m_labelApertureDistance.Margin = new Padding(0);
            this.m_labelApertureDistance.Name = "m_labelApertureDistance";
            this.m_labelApertureDistance.Size = new Size(96, 16);
            this.m_labelApertureDistance.TabIndex = 8;
            this.m_labelApertureDistance.Text = "Distance";
            this.m_labelApertureDistance.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericApertureDistance
            // 
            this.m_numericApertureDistance.BackColor = Color.White;
            this.m_numericApertureDistance.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericApertureDistance.DecimalPlaces = 1;
            this.m_numericApertureDistance.Empty = false;
            this.m_numericApertureDistance.Increment = new decimal(new int[] {
                                                                      10,
                                                                      0,
                                                                      0,
                                                                      0});
            this.m_numericApertureDistance.IncrementImperial = new decimal(new int[] {
                                                                                4,
                                                                                0,
                                                                                0,
                                                                                0});
            this.m_numericApertureDistance.ListIncrement = new decimal[] {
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
            this.m_numericApertureDistance.Location = new Point(112, 152);
            this.m_numericApertureDistance.Maximum = new decimal(new int[] {
                                                                     100000,
                                                                     0,
                                                                     0,
                                                                     0});
            this.m_numericApertureDistance.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericApertureDistance.Minimum = new decimal(new int[] {
                                                         10000,
                                                         0,
                                                         0,
                                                         -2147483648});
            this.m_numericApertureDistance.MinimumSize = new Size(0, 20);
            this.m_numericApertureDistance.Name = "m_numericApertureDistance";
            this.m_numericApertureDistance.QuickMode = false;
            this.m_numericApertureDistance.ReadOnly = false;
            this.m_numericApertureDistance.Size = new Size(140, 20);
            this.m_numericApertureDistance.SizeButtons = new Size(20, 18);
            this.m_numericApertureDistance.TabIndex = 9;
            this.m_numericApertureDistance.TextAlign = HorizontalAlignment.Left;
            this.m_numericApertureDistance.UnitID = default(Priteza.Framework.Unit.UnitID);
            this.m_numericApertureDistance.UseUnitsFromSettings = true;
            this.m_numericApertureDistance.Value = new decimal(new int[] {
                                                             0,
                                                             0,
                                                             0,
                                                             0});
            this.m_numericApertureDistance.VisibleButtons = true;
            this.m_numericApertureDistance.VisibleIncrementButton = true;
            this.m_numericApertureDistance.VisibleUnit = true;
            this.m_numericApertureDistance.ValueChanged += new EventHandler(OnNumericApertureDistanceValueChanged);
            // 
            // m_labelHingesDirection
            // 
            this.m_labelHingesDirection.Location = new Point(8, 206);
            this.m_labelHingesDirection.Margin = new Padding(0);
            this.m_labelHingesDirection.Name = "m_labelHingesDirection";
            this.m_labelHingesDirection.Size = new Size(96, 32);
            this.m_labelHingesDirection.TabIndex = 12;
            this.m_labelHingesDirection.Text = "Hinges direction";
            this.m_labelHingesDirection.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_buttonWindow
            // 
            this.m_buttonWindow.AdvancedMode = false;
            this.m_buttonWindow.AutoCheck = false;
            this.m_buttonWindow.AutoScaleIcon = true;
            this.m_buttonWindow.BackColor = Color.Transparent;
            this.m_buttonWindow.BackColorGradient = Color.White;
            this.m_buttonWindow.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonWindow.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonWindow.BottomColorGradient = Color.Empty;
            this.m_buttonWindow.Checked = false;
            this.m_buttonWindow.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonWindow.Description = "Place windows";
            this.m_buttonWindow.DisabledIcon = null;
            this.m_buttonWindow.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(204)));
            this.m_buttonWindow.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonWindow.Icon = null;
            this.m_buttonWindow.IconMouseDown = null;
            this.m_buttonWindow.IconMouseOver = null;
            this.m_buttonWindow.IgnoreSkin = false;
            this.m_buttonWindow.Location = new Point(106, 0);
            this.m_buttonWindow.Name = "m_buttonWindow";
            this.m_buttonWindow.Orientation = Orientation.Horizontal;
            this.m_buttonWindow.ShowDialogIndicator = false;
            this.m_buttonWindow.ShowSettingsIndicator = true;
            this.m_buttonWindow.Size = new Size(88, 88);
            this.m_buttonWindow.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Large_Standalone;
            this.m_buttonWindow.TabIndex = 1;
            this.m_buttonWindow.Text = "Window";
            this.m_buttonWindow.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonWindow.TextAntiAlias = false;
            this.m_buttonWindow.TextOffset = 0;
            this.m_buttonWindow.ToolType = Priteza.Framework.UI.Tools.ToolTypes.Window;
            this.m_buttonWindow.UseVisualStyleBackColor = false;
            this.m_buttonWindow.RightClick += new EventHandler(this.OnButtonWindowRightClick);
            this.m_buttonWindow.Click += new EventHandler(this.OnButtonWindowClick);
            // 
            // m_buttonDeleteAperture
            // 
            this.m_buttonDeleteAperture.AdvancedMode = false;
            this.m_buttonDeleteAperture.AutoCheck = false;
            this.m_buttonDeleteAperture.BackColor = Color.Transparent;
            this.m_buttonDeleteAperture.BackColorGradient = Color.White;
            this.m_buttonDeleteAperture.BottomColorGradient = Color.Empty;
            this.m_buttonDeleteAperture.Checked = false;
            this.m_buttonDeleteAperture.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonDeleteAperture.Description = "Delete door/window";
            this.m_buttonDeleteAperture.DisabledIcon = null;
            this.m_buttonDeleteAperture.Dock = DockStyle.Top;
            this.m_buttonDeleteAperture.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonDeleteAperture.Icon = null;
            this.m_buttonDeleteAperture.IconMouseDown = null;
            this.m_buttonDeleteAperture.IconMouseOver = null;
            this.m_buttonDeleteAperture.IgnoreSkin = false;
            this.m_buttonDeleteAperture.Location = new Point(1, 10);
            this.m_buttonDeleteAperture.Name = "m_buttonDeleteAperture";
            this.m_buttonDeleteAperture.Padding = new Padding(75, 0, 0, 0);
            this.m_buttonDeleteAperture.ShowDialogIndicator = false;
            this.m_buttonDeleteAperture.ShowSettingsIndicator = false;
            this.m_buttonDeleteAperture.Size = new Size(299, 35);
            this.m_buttonDeleteAperture.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Long_Highlighted;
            this.m_buttonDeleteAperture.TabIndex = 0;
            this.m_buttonDeleteAperture.Text = "Delete";
            this.m_buttonDeleteAperture.TextAlign = ContentAlignment.MiddleLeft;
            this.m_buttonDeleteAperture.TextAntiAlias = false;
            this.m_buttonDeleteAperture.TextOffset = 0;
            this.m_buttonDeleteAperture.UseVisualStyleBackColor = false;
            this.m_buttonDeleteAperture.Click += new EventHandler(OnButtonDeleteClick);
            // 
            // m_buttonDoor
            // 
            this.m_buttonDoor.AdvancedMode = false;
            this.m_buttonDoor.AutoCheck = false;
            this.m_buttonDoor.AutoScaleIcon = true;
            this.m_buttonDoor.BackColor = Color.Transparent;
            this.m_buttonDoor.BackColorGradient = Color.White;
            this.m_buttonDoor.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonDoor.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonDoor.BottomColorGradient = Color.Empty;
            this.m_buttonDoor.Checked = false;
            this.m_buttonDoor.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonDoor.Description = "Place doors";
            this.m_buttonDoor.DisabledIcon = null;
            this.m_buttonDoor.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(204)));
            this.m_buttonDoor.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonDoor.Icon = null;
            this.m_buttonDoor.IconMouseDown = null;
            this.m_buttonDoor.IconMouseOver = null;
            this.m_buttonDoor.IgnoreSkin = false;
            this.m_buttonDoor.Location = new Point(16, 0);
            this.m_buttonDoor.Name = "m_buttonDoor";
            this.m_buttonDoor.Orientation = Orientation.Horizontal;
            this.m_buttonDoor.ShowDialogIndicator = false;
            this.m_buttonDoor.ShowSettingsIndicator = true;
            this.m_buttonDoor.Size = new Size(88, 88);
            this.m_buttonDoor.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Large_Standalone;
            this.m_buttonDoor.TabIndex = 0;
            this.m_buttonDoor.Text = "Door";
            this.m_buttonDoor.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonDoor.TextAntiAlias = false;
            this.m_buttonDoor.TextOffset = 0;
            this.m_buttonDoor.ToolType = Priteza.Framework.UI.Tools.ToolTypes.Door;
            this.m_buttonDoor.UseVisualStyleBackColor = false;
            this.m_buttonDoor.RightClick += new EventHandler(this.OnButtonDoorRightClick);
            this.m_buttonDoor.Click += new EventHandler(this.OnButtonDoorClick);
            // 
            // m_buttonConstruction
            // 
            this.m_buttonConstruction.AdvancedMode = false;
            this.m_buttonConstruction.AutoCheck = false;
            this.m_buttonConstruction.BackColor = Color.Transparent;
            this.m_buttonConstruction.BackColorGradient = Color.White;
            this.m_buttonConstruction.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonConstruction.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonConstruction.BottomColorGradient = Color.Empty;
            this.m_buttonConstruction.Checked = false;
            this.m_buttonConstruction.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonConstruction.Description = "Door/Window construction assistant";
            this.m_buttonConstruction.DisabledIcon = null;
            this.m_buttonConstruction.Dock = DockStyle.Top;
            this.m_buttonConstruction.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonConstruction.Icon = null;
            this.m_buttonConstruction.IconMouseDown = null;
            this.m_buttonConstruction.IconMouseOver = null;
            this.m_buttonConstruction.IgnoreSkin = false;
            this.m_buttonConstruction.Location = new Point(1, 45);
            this.m_buttonConstruction.Name = "m_buttonConstruction";
            this.m_buttonConstruction.Orientation = Orientation.Horizontal;
            this.m_buttonConstruction.Padding = new Padding(75, 0, 0, 0);
            this.m_buttonConstruction.ShowDialogIndicator = false;
            this.m_buttonConstruction.ShowSettingsIndicator = false;
            this.m_buttonConstruction.Size = new Size(299, 35);
            this.m_buttonConstruction.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Long_Highlighted;
            this.m_buttonConstruction.TabIndex = 1;
            this.m_buttonConstruction.Text = "Door/Window Assistant";
            this.m_buttonConstruction.TextAlign = ContentAlignment.MiddleLeft;
            this.m_buttonConstruction.TextAntiAlias = false;
            this.m_buttonConstruction.TextOffset = 0;
            this.m_buttonConstruction.UseVisualStyleBackColor = false;
            this.m_buttonConstruction.Click += new EventHandler(OnClickButtonConstructDoorWindow);
            // 
            // m_buttonFreeHollow
            // 
            this.m_buttonFreeHollow.AdvancedMode = false;
            this.m_buttonFreeHollow.AutoCheck = false;
            this.m_buttonFreeHollow.AutoScaleIcon = true;
            this.m_buttonFreeHollow.BackColor = Color.Transparent;
            this.m_buttonFreeHollow.BackColorGradient = Color.White;
            this.m_buttonFreeHollow.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonFreeHollow.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonFreeHollow.BottomColorGradient = Color.Empty;
            this.m_buttonFreeHollow.Checked = false;
            this.m_buttonFreeHollow.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonFreeHollow.Description = "Create free hollow";
            this.m_buttonFreeHollow.DisabledIcon = null;
            this.m_buttonFreeHollow.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(204)));
            this.m_buttonFreeHollow.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonFreeHollow.Icon = null;
            this.m_buttonFreeHollow.IconMouseDown = null;
            this.m_buttonFreeHollow.IconMouseOver = null;
            this.m_buttonFreeHollow.IgnoreSkin = false;
            this.m_buttonFreeHollow.Location = new Point(106, 90);
            this.m_buttonFreeHollow.Name = "m_buttonFreeHollow";
            this.m_buttonFreeHollow.Orientation = Orientation.Horizontal;
            this.m_buttonFreeHollow.ShowDialogIndicator = false;
            this.m_buttonFreeHollow.ShowSettingsIndicator = false;
            this.m_buttonFreeHollow.Size = new Size(88, 88);
            this.m_buttonFreeHollow.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Large_Standalone;
            this.m_buttonFreeHollow.TabIndex = 4;
            this.m_buttonFreeHollow.Text = "Free Niche";
            this.m_buttonFreeHollow.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonFreeHollow.TextAntiAlias = false;
            this.m_buttonFreeHollow.TextOffset = 0;
            this.m_buttonFreeHollow.ToolType = Priteza.Framework.UI.Tools.ToolTypes.FreeHollow;
            this.m_buttonFreeHollow.UseVisualStyleBackColor = false;
            // 
            // m_buttonHole
            // 
            this.m_buttonHole.AdvancedMode = false;
            this.m_buttonHole.AutoCheck = false;
            this.m_buttonHole.AutoScaleIcon = true;
            this.m_buttonHole.BackColor = Color.Transparent;
            this.m_buttonHole.BackColorGradient = Color.White;
            this.m_buttonHole.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonHole.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonHole.BottomColorGradient = Color.Empty;
            this.m_buttonHole.Checked = false;
            this.m_buttonHole.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonHole.Description = "Create hole";
            this.m_buttonHole.DisabledIcon = null;
            this.m_buttonHole.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(204)));
            this.m_buttonHole.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonHole.Icon = null;
            this.m_buttonHole.IconMouseDown = null;
            this.m_buttonHole.IconMouseOver = null;
            this.m_buttonHole.Id = null;
            this.m_buttonHole.IgnoreSkin = false;
            this.m_buttonHole.Location = new Point(196, 90);
            this.m_buttonHole.Name = "m_buttonHole";
            this.m_buttonHole.Orientation = Orientation.Horizontal;
            this.m_buttonHole.ShowDialogIndicator = false;
            this.m_buttonHole.ShowSettingsIndicator = false;
            this.m_buttonHole.Size = new Size(88, 88);
            this.m_buttonHole.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Large_Standalone;
            this.m_buttonHole.TabIndex = 5;
            this.m_buttonHole.Text = "Hole";
            this.m_buttonHole.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonHole.TextAntiAlias = false;
            this.m_buttonHole.TextOffset = 0;
            this.m_buttonHole.ToolType = Priteza.Framework.UI.Tools.ToolTypes.HoleAperture;
            this.m_buttonHole.UseVisualStyleBackColor = false;
            // 
            // m_buttonApplyToAll
            // 
            this.m_buttonApplyToAll.AdvancedMode = false;
            this.m_buttonApplyToAll.AutoCheck = false;
            this.m_buttonApplyToAll.BackColor = Color.Transparent;
            this.m_buttonApplyToAll.BackColorGradient = Color.White;
            this.m_buttonApplyToAll.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonApplyToAll.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonApplyToAll.BottomColorGradient = Color.Empty;
            this.m_buttonApplyToAll.Checked = false;
            this.m_buttonApplyToAll.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonApplyToAll.Description = "";
            this.m_buttonApplyToAll.DisabledIcon = null;
            this.m_buttonApplyToAll.Dock = DockStyle.Top;
            this.m_buttonApplyToAll.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonApplyToAll.Icon = null;
            this.m_buttonApplyToAll.IconMouseDown = null;
            this.m_buttonApplyToAll.IconMouseOver = null;
            this.m_buttonApplyToAll.IgnoreSkin = false;
            this.m_buttonApplyToAll.Location = new Point(1, 10);
            this.m_buttonApplyToAll.Name = "m_buttonApplyToAll";
            this.m_buttonApplyToAll.Orientation = Orientation.Horizontal;
            this.m_buttonApplyToAll.Padding = new Padding(75, 0, 0, 0);
            this.m_buttonApplyToAll.ShowDialogIndicator = false;
            this.m_buttonApplyToAll.ShowSettingsIndicator = false;
            this.m_buttonApplyToAll.Size = new Size(299, 35);
            this.m_buttonApplyToAll.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Long_Highlighted;
            this.m_buttonApplyToAll.TabIndex = 0;
            this.m_buttonApplyToAll.Text = "Apply Style to All";
            this.m_buttonApplyToAll.TextAlign = ContentAlignment.MiddleLeft;
            this.m_buttonApplyToAll.TextAntiAlias = false;
            this.m_buttonApplyToAll.TextOffset = 0;
            this.m_buttonApplyToAll.UseVisualStyleBackColor = false;
            this.m_buttonApplyToAll.Click += new EventHandler(this.OnButtonFurnitureApplyStyleToAllClick);
            // 
            // m_buttonCornerWindow
            // 
            this.m_buttonCornerWindow.AdvancedMode = false;
            this.m_buttonCornerWindow.AutoCheck = false;
            this.m_buttonCornerWindow.AutoScaleIcon = true;
            this.m_buttonCornerWindow.BackColor = Color.Transparent;
            this.m_buttonCornerWindow.BackColorGradient = Color.White;
            this.m_buttonCornerWindow.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonCornerWindow.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonCornerWindow.BottomColorGradient = Color.Empty;
            this.m_buttonCornerWindow.Checked = false;
            this.m_buttonCornerWindow.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonCornerWindow.Description = "Create corner window";
            this.m_buttonCornerWindow.DisabledIcon = null;
            this.m_buttonCornerWindow.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(204)));
            this.m_buttonCornerWindow.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonCornerWindow.Icon = null;
            this.m_buttonCornerWindow.IconMouseDown = null;
            this.m_buttonCornerWindow.IconMouseOver = null;
            this.m_buttonCornerWindow.IgnoreSkin = false;
            this.m_buttonCornerWindow.Location = new Point(196, 0);
            this.m_buttonCornerWindow.Name = "m_buttonCornerWindow";
            this.m_buttonCornerWindow.Orientation = Orientation.Horizontal;
            this.m_buttonCornerWindow.ShowDialogIndicator = false;
            this.m_buttonCornerWindow.ShowSettingsIndicator = false;
            this.m_buttonCornerWindow.Size = new Size(88, 88);
            this.m_buttonCornerWindow.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Large_Standalone;
            this.m_buttonCornerWindow.TabIndex = 2;
            this.m_buttonCornerWindow.Text = "Corner Window";
            this.m_buttonCornerWindow.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonCornerWindow.TextAntiAlias = false;
            this.m_buttonCornerWindow.TextOffset = 0;
            this.m_buttonCornerWindow.ToolType = Priteza.Framework.UI.Tools.ToolTypes.CornerWindow;
            this.m_buttonCornerWindow.UseVisualStyleBackColor = false;
            this.m_buttonCornerWindow.Click += new EventHandler(m_buttonCornerWindow_Click);
            // 
            // m_listButtonsPanel
            // 
            this.m_listButtonsPanel.BackColor = Color.FromArgb(250, 250, 250);
            this.m_listButtonsPanel.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_listButtonsPanel.Controls.Add(this.m_buttonWindowSillAssistant);
            this.m_listButtonsPanel.Controls.Add(this.m_buttonConstruction);
            this.m_listButtonsPanel.Controls.Add(this.m_buttonApplyToAll);
            this.m_listButtonsPanel.Dock = DockStyle.Top;
            this.m_listButtonsPanel.DrawLeftLine = true;
            this.m_listButtonsPanel.Location = new Point(0, 563);
            this.m_listButtonsPanel.LayoutMode = Priteza.Framework.Skin.Controls.LayoutModes.List;
            this.m_listButtonsPanel.Name = "m_listButtonsPanel";
            this.m_listButtonsPanel.Padding = new Padding(1, 10, 0, 0);
            this.m_listButtonsPanel.Size = new Size(300, 127);
            this.m_listButtonsPanel.TabIndex = 3;
            this.m_listButtonsPanel.TabStop = false;
            this.m_listButtonsPanel.TopBorderImage = null;
            this.m_listButtonsPanel.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_buttonWindowSillAssistant
            // 
            this.m_buttonWindowSillAssistant.ActiveTextColor = false;
            this.m_buttonWindowSillAssistant.AdvancedMode = false;
            this.m_buttonWindowSillAssistant.AutoCheck = false;
            this.m_buttonWindowSillAssistant.AutoScaleIcon = false;
            this.m_buttonWindowSillAssistant.BackColor = Color.Transparent;
            this.m_buttonWindowSillAssistant.BackColorGradient = Color.White;
            this.m_buttonWindowSillAssistant.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonWindowSillAssistant.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonWindowSillAssistant.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonWindowSillAssistant.BottomColorGradient = Color.Empty;
            this.m_buttonWindowSillAssistant.Checked = false;
            this.m_buttonWindowSillAssistant.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonWindowSillAssistant.Description = "Door/Window construction assistant";
            this.m_buttonWindowSillAssistant.DisabledIcon = null;
            this.m_buttonWindowSillAssistant.Dock = DockStyle.Top;
            this.m_buttonWindowSillAssistant.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonWindowSillAssistant.Icon = null;
            this.m_buttonWindowSillAssistant.IconMouseDown = null;
            this.m_buttonWindowSillAssistant.IconMouseOver = null;
            this.m_buttonWindowSillAssistant.Id = null;
            this.m_buttonWindowSillAssistant.IgnoreSkin = false;
            this.m_buttonWindowSillAssistant.Location = new Point(1, 80);
            this.m_buttonWindowSillAssistant.Name = "m_buttonWindowSillAssistant";
            this.m_buttonWindowSillAssistant.Orientation = Orientation.Horizontal;
            this.m_buttonWindowSillAssistant.Padding = new Padding(75, 0, 0, 0);
            this.m_buttonWindowSillAssistant.ShowDialogIndicator = false;
            this.m_buttonWindowSillAssistant.ShowSettingsIndicator = false;
            this.m_buttonWindowSillAssistant.Size = new Size(299, 35);
            this.m_buttonWindowSillAssistant.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Long_Highlighted;
            this.m_buttonWindowSillAssistant.TabIndex = 2;
            this.m_buttonWindowSillAssistant.Text = "Window sill assistant";
            this.m_buttonWindowSillAssistant.TextAlign = ContentAlignment.MiddleLeft;
            this.m_buttonWindowSillAssistant.TextAntiAlias = false;
            this.m_buttonWindowSillAssistant.TextOffset = 0;
            this.m_buttonWindowSillAssistant.UseOverline = false;
            this.m_buttonWindowSillAssistant.UseRightLine = false;
            this.m_buttonWindowSillAssistant.UseVisualStyleBackColor = false;
            this.m_buttonWindowSillAssistant.Click += new EventHandler(OnButtonWindowSillAssistantClick);
            // 
            // m_toolButtonsPanel
            // 
            this.m_toolButtonsPanel.BackColor = Color.FromArgb(250, 250, 250);
            this.m_toolButtonsPanel.BoldHeader = true;
            this.m_toolButtonsPanel.BottomBorderImage = null;
            this.m_toolButtonsPanel.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_toolButtonsPanel.Controls.Add(this.m_buttonHole);
            this.m_toolButtonsPanel.Controls.Add(this.m_buttonCornerWindow);
            this.m_toolButtonsPanel.Controls.Add(this.m_buttonFreeHollow);
            this.m_toolButtonsPanel.Controls.Add(this.m_buttonDoor);
            this.m_toolButtonsPanel.Controls.Add(this.m_buttonAperture);
            this.m_toolButtonsPanel.Controls.Add(this.m_buttonWindow);
            this.m_toolButtonsPanel.Dock = DockStyle.Top;
            this.m_toolButtonsPanel.DrawLeftLine = true;
            this.m_toolButtonsPanel.Location = new Point(0, 10);
            this.m_toolButtonsPanel.LayoutMode = Priteza.Framework.Skin.Controls.LayoutModes.Standard;
            this.m_toolButtonsPanel.Name = "m_toolButtonsPanel";
            this.m_toolButtonsPanel.Padding = new Padding(1, 10, 0, 0);
            this.m_toolButtonsPanel.Size = new Size(300, 188);
            this.m_toolButtonsPanel.TabIndex = 0;
            this.m_toolButtonsPanel.TabStop = false;
            this.m_toolButtonsPanel.TopBorderImage = null;
            this.m_toolButtonsPanel.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            // 
            // m_listDeleteButtonsPanel
            // 
            this.m_listDeleteButtonsPanel.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Line;
            this.m_listDeleteButtonsPanel.Controls.Add(this.m_buttonDeleteAllApertures);
            this.m_listDeleteButtonsPanel.Controls.Add(this.m_buttonDeleteAperture);
            this.m_listDeleteButtonsPanel.Dock = DockStyle.Top;
            this.m_listDeleteButtonsPanel.Location = new Point(0, 472);
            this.m_listDeleteButtonsPanel.LayoutMode = Priteza.Framework.Skin.Controls.LayoutModes.List;
            this.m_listDeleteButtonsPanel.Name = "m_listDeleteButtonsPanel";
            this.m_listDeleteButtonsPanel.Padding = new Padding(1, 10, 0, 0);
            this.m_listDeleteButtonsPanel.Size = new Size(300, 91);
            this.m_listDeleteButtonsPanel.TabIndex = 2;
            // 
            // m_buttonDeleteAllApertures
            // 
            this.m_buttonDeleteAllApertures.AdvancedMode = false;
            this.m_buttonDeleteAllApertures.AutoCheck = false;
            this.m_buttonDeleteAllApertures.BackColor = Color.Transparent;
            this.m_buttonDeleteAllApertures.BackColorGradient = Color.White;
            this.m_buttonDeleteAllApertures.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonDeleteAllApertures.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Flat;
            this.m_buttonDeleteAllApertures.BottomColorGradient = Color.Empty;
            this.m_buttonDeleteAllApertures.Checked = false;
            this.m_buttonDeleteAllApertures.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonDeleteAllApertures.Description = "Delete all apertures in the room";
            this.m_buttonDeleteAllApertures.DisabledIcon = null;
            this.m_buttonDeleteAllApertures.Dock = DockStyle.Top;
            this.m_buttonDeleteAllApertures.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(204)));
            this.m_buttonDeleteAllApertures.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonDeleteAllApertures.Icon = null;
            this.m_buttonDeleteAllApertures.IconMouseDown = null;
            this.m_buttonDeleteAllApertures.IconMouseOver = null;
            this.m_buttonDeleteAllApertures.IgnoreSkin = false;
            this.m_buttonDeleteAllApertures.Location = new Point(1, 45);
            this.m_buttonDeleteAllApertures.Name = "m_buttonDeleteAllApertures";
            this.m_buttonDeleteAllApertures.Orientation = Orientation.Horizontal;
            this.m_buttonDeleteAllApertures.Padding = new Padding(75, 0, 0, 0);
            this.m_buttonDeleteAllApertures.ShowDialogIndicator = false;
            this.m_buttonDeleteAllApertures.ShowSettingsIndicator = false;
            this.m_buttonDeleteAllApertures.Size = new Size(299, 35);
            this.m_buttonDeleteAllApertures.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Long_Highlighted;
            this.m_buttonDeleteAllApertures.TabIndex = 1;
            this.m_buttonDeleteAllApertures.Text = "Delete All";
            this.m_buttonDeleteAllApertures.TextAlign = ContentAlignment.MiddleLeft;
            this.m_buttonDeleteAllApertures.TextAntiAlias = false;
            this.m_buttonDeleteAllApertures.TextOffset = 0;
            this.m_buttonDeleteAllApertures.UseVisualStyleBackColor = false;
            this.m_buttonDeleteAllApertures.Click += new EventHandler(this.OnButtonDeleteAllClick);
            // 
            // ApertureTabPage
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.m_listButtonsPanel);
            this.Controls.Add(this.m_listDeleteButtonsPanel);
            this.Controls.Add(this.m_groupBoxDWProperties);
            this.Controls.Add(this.m_toolButtonsPanel);
            this.Name = "ApertureTabPage";
            this.Padding = new Padding(0, 10, 0, 0);
            this.Size = new Size(300, 710);
            this.Controls.SetChildIndex(this.m_toolButtonsPanel, 0);
            this.Controls.SetChildIndex(this.m_groupBoxDWProperties, 0);
            this.Controls.SetChildIndex(this.m_listDeleteButtonsPanel, 0);
            this.Controls.SetChildIndex(this.m_listButtonsPanel, 0);
            this.m_groupBoxDWProperties.ResumeLayout(false);
            this.m_listButtonsPanel.ResumeLayout(false);
            this.m_toolButtonsPanel.ResumeLayout(false);
            this.m_listDeleteButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Ties this page to the Aperture work mode, so the framework shows it for that mode.
        /// </summary>
        public override WorkModes RepresentedWorkMode {
            get {
                return WorkModes.Aperture;
            }
        }
        /// <summary>
        /// An Aperture object change triggers a full Refresh; any other object only resets control
        /// states. The aspect argument is not consulted.
        /// </summary>
        public override Priteza.Framework.ModuleCommunications.PanelRefreshTypes GetRefreshType(object obj, Priteza.Framework.ModuleCommunications.ChangeAspect aspect) {

            if (obj is Aperture) {
                    return Priteza.Framework.ModuleCommunications.PanelRefreshTypes.Refresh;
            }
            return Priteza.Framework.ModuleCommunications.PanelRefreshTypes.ResetControlsState;
        }
        protected override void InitializeControl()
        {
            // The base setup runs first, so skin services are ready before icons are requested.
            base.InitializeControl();
            // An icon failure is reported through ErrorManager instead of aborting initialization,
            // and the theme subscription below is still made.
            try
            {
                UpdateIcons();
            }
            catch (System.Exception ex)
            {
                ErrorManager.Report("ApertureTabPage::InitializeControl", "", ex, "", true);
            }

            // After each theme change UpdateIcons runs again so icons and toggle colors follow the
            // new skin.
            Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinThemeChanged);

        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            UpdateIcons();
        }

        /// <summary>
        /// List buttons receive loaded 24-pixel icons directly. Tool buttons only receive an IconID
        /// path, which takes effect when m_toolButtonsPanel.UpdateButtonIcons runs at the end. The
        /// door and window IDs are chosen from the user's saved types, and the four toggle buttons
        /// are recolored.
        /// </summary>
        private void UpdateIcons()
        {
            
            m_buttonConstruction.Icon = Get.SkinManager.GetIconById("LevelEditor\\ApertureConstruction.ico", 24);
            
            m_buttonWindowSillAssistant.Icon = Get.SkinManager.GetIconById("LevelEditor\\WindowSill.ico", 24);
                        
            m_buttonDeleteAperture.Icon = Get.SkinManager.GetIconById("Main\\iDelete.ico", 24);
            m_buttonDeleteAllApertures.Icon = Get.SkinManager.GetIconById("Main\\deleteAll_24.ico", 24);
            
            m_buttonApplyToAll.Icon = Get.SkinManager.GetIconById("Main\\apply_all_32_b.ico", 24);
            m_buttonCornerWindow.IconID = "Apertures\\cornerWindow.ico";
            m_buttonAperture.IconID = "Apertures\\hollow.ico";
            m_buttonFreeHollow.IconID = "Apertures\\free_hollow.ico";
            m_buttonHole.IconID = "Apertures\\hole.ico";

            SetDoorIcon(Get.PritezaSettings.CurrentUserSettings.DoorType);
            SetWindowIcon(Get.PritezaSettings.CurrentUserSettings.WindowType);
            m_toolButtonsPanel.UpdateButtonIcons();
            UpdateHingeButtonColors();
        }

        /// <summary>
        /// Blanks the property group when there is no usable aperture: every numeric field gets
        /// DoubleEx.NaN, the name is cleared, and all four direction toggles end up unchecked and
        /// disabled.
        /// </summary>
        void ResetApertureToolbar()
        {
            DoubleEx doublevalue=DoubleEx.NaN;

            m_numericApertureDepth.SetValue(doublevalue);
            m_numericApertureDistance.SetValue(doublevalue);
            m_numericApertureHeight.SetValue(doublevalue);
            m_numericApertureMountingHeight.SetValue(doublevalue);
            m_numericApertureWidth.SetValue(doublevalue);
            m_textPrevNextApertureName.Text = string.Empty;
            EnableHingeButtons(false);
            ResetHingeButtons();
            ResetOpeningButtons();
        }

        /// <summary>
        /// Leaves both hinge toggles unchecked and disabled; UpdateHingeButtonsState also uses it
        /// when the editor reports no hinges.
        /// </summary>
        void ResetHingeButtons()
        {
            this.m_buttonHingesDirectionLeft.Checked = false;
            this.m_buttonHingesDirectionRight.Checked = false;

            m_buttonHingesDirectionLeft.Enabled = false;
            m_buttonHingesDirectionRight.Enabled = false;
        }

        /// <summary>
        /// Same as ResetHingeButtons for the Inside/Outside pair, used when the aperture has no
        /// opening direction.
        /// </summary>
        void ResetOpeningButtons()
        {
            this.m_buttonOpeningDirectionInside.Checked = false;
            this.m_buttonOpeningDirectionOutside.Checked = false;

            m_buttonOpeningDirectionInside.Enabled = false;
            m_buttonOpeningDirectionOutside.Enabled = false;
        }

        /// <summary>
        /// Main refresh path, called through the base class when Updator invokes an update. It
        /// fills the fields from ApertureEditor2, then recomputes enabled states for every button
        /// group. The order matters: UpdateCornerWindowButton runs after the values are set, so new
        /// limits apply to later edits.
        /// </summary>
        protected override void OnUpdateControls()
        {
            base.OnUpdateControls();

            // A null aperture and an aperture of type Unknown are handled the same way: the
            // toolbar is blanked, but the enable logic below still runs.
            if (Get.CurAperture == null || Get.CurAperture.Type == ApertureTypes.Unknown)
            {

                ResetApertureToolbar();
                
            }
            else
            {
                // An aperture whose base plane lies in the ZX plane is positioned by X and Y
                // offsets, so the labels change from "Distance"/"Mounting height" to the two
                // distance strings.
                bool isPlaneZX = Get.CurAperture.GetBasePlaneOrientationType() == SurfaceOrientationType.PlaneZX;
                m_labelApertureDistance.Text = isPlaneZX ? FrameworkStrings.DISTANCE_X : LevelStrings.APERTURE_CONTROL_DISTANCE;
                m_labelApertureMountingHeight.Text = isPlaneZX ? FrameworkStrings.DISTANCE_Y : LevelStrings.APERTURE_CONTROL_MOUNTING_HEIGHT;

                //Disable those fields when window is on a ceiling and aperture is Hollow=Window
                bool isWindowOnACeiling = (Get.CurAperture.Type == ApertureTypes.Hollow) && Get.CurAperture.Owner is RoomFloor;

                // isWindowOnACeiling is passed as the second SetValue argument for the four size
                // and position fields only; depth is set without it.
                m_numericApertureDistance.SetValue(ApertureEditor2.GetDistance(), isWindowOnACeiling);
                m_numericApertureHeight.SetValue(ApertureEditor2.GetHeight(), isWindowOnACeiling);
                m_numericApertureMountingHeight.SetValue(ApertureEditor2.GetMountingHeight(), isWindowOnACeiling);
                m_numericApertureWidth.SetValue(ApertureEditor2.GetWidth(), isWindowOnACeiling);
                m_numericApertureDepth.SetValue(ApertureEditor2.GetDepth());
                this.m_textPrevNextApertureName.Text = ApertureEditor2.GetDescriptiveName();

                // For doors, the depth just written is replaced by NaN unless the aperture is a
                // ConstructiveAperture whose IsBalconyDoor returns true.
                if (Get.CurAperture.OpeningType == OpeningType.Door)
                {
                    ConstructiveAperture balconyDoor = Get.CurAperture as ConstructiveAperture;

                    if (balconyDoor == null || !( balconyDoor.IsBalconyDoor() ) )
                    {
                        //Only enable the aperture depth entry box when the curent aperture is a balcony
                        m_numericApertureDepth.SetValue(DoubleEx.NaN);
                    }

                }

                // Apertures that are not constructive can always change hinges; constructive ones
                // defer to their CanChangeHinges flag.
                bool canChangeHinges = true;
                ConstructiveAperture curConstrAperture = Get.CurAperture as ConstructiveAperture;
                if(curConstrAperture!=null){
                    canChangeHinges = curConstrAperture.CanChangeHinges;
                }

                // Semicircle and triangular windows never get the hinge and opening toggles
                // enabled, whatever CanChangeHinges says.
                bool isHorizontalWindow = ( Get.CurAperture is SemicircleWindow )             
            						|| ( Get.CurAperture is TriangularWindow);
                EnableHingeButtons(!isHorizontalWindow && canChangeHinges);
                // Must come after EnableHingeButtons, because a None direction disables the
                // matching pair again inside UpdateHingeButtonsState.
                UpdateHingeButtonsState();

            }

            // group box
            bool insideLevel = Get.CurRoom != null;
            // Tool buttons are usable only while a room is current.
            m_toolButtonsPanel.Enabled = insideLevel;

            // This is the same condition as isWindowOnACeiling above. Such apertures, like null or
            // Unknown ones, count as not local, and that disables the assistant and both delete
            // buttons.
            bool isRoomFloorAperture = Get.CurAperture != null && Get.CurAperture.Type == ApertureTypes.Hollow && Get.CurAperture.Owner is RoomFloor;
            bool isLocalAperture = Get.CurAperture != null && Get.CurAperture.Type != ApertureTypes.Unknown && !isRoomFloorAperture;  

            //delete button
            m_buttonConstruction.Enabled = isLocalAperture;
            m_buttonDeleteAperture.Enabled = isLocalAperture;
            m_buttonDeleteAllApertures.Enabled = isLocalAperture;

            // The sill assistant decides for itself, and it is called even when there is no
            // current aperture.
            m_buttonWindowSillAssistant.Enabled = ApertureEditor2.CanApplySillAssistant(Get.CurAperture);

            //copy style to all
            Aperture curAperture = Get.CurAperture;

            // Overrides the value set two lines above. Example: a local Hole gives isLocalAperture
            // true, but the Hole check makes this false, so the assistant stays disabled.
            m_buttonConstruction.Enabled = isLocalAperture && !(
                                            curAperture is Hollow
                                            || curAperture is Hole);
            // && binds before ||, so this reads "door with another door on the level, or window
            // with another window". Example: 3 windows and 1 door on the level; a selected window
            // enables the button, and the selected door does not.
            m_buttonApplyToAll.Enabled = curAperture is DoorAperture && (Get.CurLevel.Apertures.OfType<DoorAperture>().Count() > 1) ||
                                          curAperture is WindowAperture && (Get.CurLevel.Apertures.OfType<WindowAperture>().Count() > 1);
            // For constructive apertures the result above is replaced. The count covers
            // constructive apertures on the level with the same OpeningType, so one constructive
            // door plus one constructive window gives count 1 and a disabled button.
            if(curAperture is ConstructiveAperture){
            	int count=Get.CurLevel.Apertures.OfType<ConstructiveAperture>().Cast<Aperture>().Count(i=>i.OpeningType==curAperture.OpeningType);
            	m_buttonApplyToAll.Enabled = count>1;
            }

            UpdateComponents();
            UpdateCornerWindowButton();
            
            // Hole and free niche availability depends on the view mode and on murals, see
            // CanAddApertureType.
            m_buttonHole.Enabled = this.CanAddApertureType(ApertureTypes.Hole);
            m_buttonFreeHollow.Enabled = this.CanAddApertureType(ApertureTypes.FreeHollow);

        }
        /// <summary>
        /// Nothing can be added without a current room or in Mural view. A Hole in Local view also
        /// needs at least one mural in the room. Example: Local view with zero murals disables Hole
        /// but leaves Free Niche enabled.
        /// </summary>
        private bool CanAddApertureType(ApertureTypes type)
        {
            if (Get.CurRoom == null)
            {
                return false;
            }
            else if (Get.UIManager.ViewMode == ViewModes.Mural)
            {
                 return false;
            }
            else if (type == ApertureTypes.Hole && Get.UIManager.ViewMode == ViewModes.Local)
            {
                return Get.CurRoom.Murals.Count > 0;
            }
            return true;
        }
        /// <summary>
        /// Drives the shared toolbar's edit button. It is enabled only for a single selected
        /// aperture that SwitchApertureModeCommand can edit.
        /// </summary>
        private void UpdateComponents()
        {
            Aperture curAperture = Get.CurAperture;
                                    // More than one selected aperture on the level counts as
                                    // multiple selection, even if the current one is among them.
                                    bool curApertureHasMultipleSelection = curAperture != null && curAperture.Level.Apertures.Selected.Count > 1;

            // In Mural view the toolbar flag is left as it was, neither enabled nor cleared.
            if (Get.UIManager.ViewMode != ViewModes.Mural)
            {
            
                bool editApertureShapeButtonEnabled = false;
                if (curAperture != null)
                {
                	editApertureShapeButtonEnabled = global::ApertureCommands.SwitchApertureModeCommand.CanEditAperture(curAperture) && !curApertureHasMultipleSelection; 
                }
                
                Get.UIManager.StandardToolBar.UseEditButton = editApertureShapeButtonEnabled;
            }
        }

        /// <summary>
        /// Sets the width, height and mounting height limits from the ApertureConstructor constants
        /// for the current aperture's kind. With no aperture it returns early, so the previous
        /// limits stay.
        /// </summary>
        private void UpdateCornerWindowButton()
        {
            bool isDoor = Get.CurAperture is DoorAperture;

            Aperture curaperture = Get.CurAperture;
            if (curaperture == null)
            {
                return;
            }

            bool isWindow = curaperture is WindowAperture;
            
            // Doors get door maxima; windows and every other kind share the window maxima.
            m_numericApertureWidth.Maximum = isDoor ? ApertureConstructor.MaximumDoorWidth : ApertureConstructor.MaximumWindowWidth;
            // Minimums have three cases: door, window, or hollow for anything else. Example: a
            // Hole uses MinimumHollowWidth and MinimumHollowHeight.
            m_numericApertureWidth.Minimum = isDoor ? ApertureConstructor.MinimumDoorWidth : isWindow ? ApertureConstructor.MinimumWindowWidth : ApertureConstructor.MinimumHollowWidth;

            m_numericApertureHeight.Maximum = isDoor ? ApertureConstructor.MaximumDoorHeight : ApertureConstructor.MaximumWindowHeight;
            m_numericApertureHeight.Minimum = isDoor ? ApertureConstructor.MinimumDoorHeight : isWindow ? ApertureConstructor.MinimumWindowHeight : ApertureConstructor.MinimumHollowHeight;

            // Mounting height has no hollow case; non-doors use the window limits.
            m_numericApertureMountingHeight.Maximum = isDoor ? ApertureConstructor.MaximumDoorMountingHeight : ApertureConstructor.MaximumWindowMountingHeight;
            m_numericApertureMountingHeight.Minimum = isDoor ? ApertureConstructor.MinimumDoorMountingHeight : ApertureConstructor.MinimumWindowMountingHeight;


        }

        /// <summary>
        /// Refresh path while editing on a face or aperture view. Mural view is sent to its own
        /// handler before the base call. Hinge toggles and the assistant are always disabled here.
        /// </summary>
        protected override void OnUpdateControlsInLocalEditingMode()
        {
            if (Get.UIManager.ViewMode == ViewModes.Mural)
            {
                OnUpdateControlsInMuralEditingMode();
                return;
            }

            base.OnUpdateControlsInLocalEditingMode();

            Aperture aperture = Get.CurAperture;
            // A missing aperture counts as vertical, so the default labels are shown.
            bool isVertical = aperture == null || aperture.GetBasePlaneOrientationType() != SurfaceOrientationType.PlaneZX;

            m_labelApertureMountingHeight.Text = isVertical ? LevelStrings.APERTURE_CONTROL_MOUNTING_HEIGHT : FrameworkStrings.DISTANCE_Y;
            m_labelApertureDistance.Text = isVertical ? LevelStrings.APERTURE_CONTROL_DISTANCE : FrameworkStrings.DISTANCE_X;

            EnableHingeButtons(false);
            m_buttonConstruction.Enabled = false;

            // The Aperture and OnlyAperturables views read values through GlobalModeSetControls;
            // other local views use LocalModeSetControls.
            if (CurrentViewMode == ViewModes.Aperture || CurrentViewMode == ViewModes.OnlyAperturables)
            {
                GlobalModeSetControls();
            }
            else
            {
                LocalModeSetControls();
            }
            
            // Doors show no depth in local editing, whatever the chosen mode wrote.
            if (aperture is IDoor)
            {
            	m_numericApertureDepth.SetValue(DoubleEx.NaN);
            }

        }

        /// <summary>
        /// Mural view allows no aperture edits: the assistant and both delete buttons are disabled
        /// and the fields are blanked.
        /// </summary>
        private void OnUpdateControlsInMuralEditingMode()
        {
            m_buttonConstruction.Enabled = false;
            m_buttonDeleteAperture.Enabled = false;
            m_buttonDeleteAllApertures.Enabled = false;
            
            ResetApertureToolbar();

        }
        /// <summary>
        /// Reads each value from ModelUpdater using the local transform tool, which is fetched
        /// again for each call. Depth still comes from ApertureEditor2 and is passed with true as
        /// the second argument.
        /// </summary>
        private void LocalModeSetControls()
        {
            Aperture aperture = Get.CurAperture;

            m_numericApertureWidth.SetValue(ModelUpdater.LocalDWFrontWidthWidth(GetOrientedParams()));
            DoubleEx height = ModelUpdater.LocalDWFrontWidthHeight(GetOrientedParams());
            // |= keeps any read-only flag ModelUpdater already set. It only adds read-only when
            // the base plane's Y axis is not world Z, meaning the aperture is not upright.
            height.ReadOnly |= aperture != null && aperture.BasePlane.OrtY != Vector3D.OrtZ;
            m_numericApertureHeight.SetValue(height);

            DoubleEx mountingHeight = new DoubleEx(ModelUpdater.LocalDWFrontWidthY(GetOrientedParams()));
            mountingHeight.ReadOnly |= aperture != null && aperture.BasePlane.OrtY != Vector3D.OrtZ;
            m_numericApertureMountingHeight.SetValue(mountingHeight);
            m_numericApertureDistance.SetValue(ModelUpdater.LocalDWFront(GetOrientedParams()));
            m_numericApertureDepth.SetValue(ApertureEditor2.GetDepth().Value, true);
        }

        /// <summary>
        /// Like LocalModeSetControls but without the read-only override. On a visible face whose
        /// surface is not a PlaneSurface, width is read as a global X position instead.
        /// </summary>
        private void GlobalModeSetControls()
        {
            if (Get.CurrentVisibleFace != null && !(Get.CurrentVisibleFace.Surface is PlaneSurface))
            {
                m_numericApertureWidth.SetValue(ModelUpdater.GlobalDWFrontXPos(GetOrientedParams()));
            }
            else
            {
                m_numericApertureWidth.SetValue(ModelUpdater.LocalDWFrontWidthWidth(GetOrientedParams()));
            }
            m_numericApertureHeight.SetValue(ModelUpdater.LocalDWFrontWidthHeight(GetOrientedParams()));
            m_numericApertureMountingHeight.SetValue(ModelUpdater.LocalDWFrontWidthY(GetOrientedParams()));
            m_numericApertureDistance.SetValue(ModelUpdater.LocalDWFront(GetOrientedParams()));
            m_numericApertureDepth.SetValue(ApertureEditor2.GetDepth().Value, true);
        }


        /// <summary>
        /// Sets the four toggle check states from the editor's stored directions, then recolors
        /// them. SetHingesDirection and SetOpeningDirection apply the same ~ inversion when
        /// writing, so a value displayed here and then clicked is stored unchanged.
        /// </summary>
        private void UpdateHingeButtonsState()
        {
            HingesDirections directions = ApertureEditor2.GetHingesDirection();
            if (directions == HingesDirections.None)
            {
                ResetHingeButtons();
            }
            else
            {
                // window has inverted sign than hinges directions(Left/Right)
                if (Get.CurAperture is WindowAperture)
                {
                    directions = ~directions;
                }
                this.m_buttonHingesDirectionLeft.Checked = directions == HingesDirections.Left;
                this.m_buttonHingesDirectionRight.Checked = directions == HingesDirections.Right;
            }
            
            OpeningDirections openingDirections = ApertureEditor2.GetOpeningDirection();            
            if (openingDirections == OpeningDirections.None)
            {
                ResetOpeningButtons();
            }
            else
            {
                // window has inverted sign than hinges directions(Inside/Outside)
                if (Get.CurAperture is WindowAperture)
                {   
                    // Windows owned by a RoomCeil keep their opening direction uninverted; only
                    // wall and other windows flip.
                    if(!(Get.CurAperture?.Owner is RoomCeil)){
                    	openingDirections = ~openingDirections;
                    }
                }
                this.m_buttonOpeningDirectionInside.Checked = openingDirections == OpeningDirections.Inside;
                this.m_buttonOpeningDirectionOutside.Checked = openingDirections == OpeningDirections.Outside;
            }


            UpdateHingeButtonColors();
        }


        /// <summary>
        /// Check state changes colors, so this must run after each Checked update.
        /// </summary>
        private void UpdateHingeButtonColors()
        {   
            UpdateButtonColor(this.m_buttonHingesDirectionLeft);
            UpdateButtonColor(this.m_buttonHingesDirectionRight);
            UpdateButtonColor(this.m_buttonOpeningDirectionInside);
            UpdateButtonColor(this.m_buttonOpeningDirectionOutside);
        }

        /// <summary>
        /// Colors are read from ColorSchema on every call, so a call after a theme change uses the
        /// new theme. Checked buttons use the main font color and button hover color; unchecked
        /// ones use the secondary font color and TabHoverDown.
        /// </summary>
        private void UpdateButtonColor(AdvancedTabButton button)
        {            
            button.BackColor = Priteza.Framework.Skin.ColorSchema.ControlBackColor;		
            button.LineActiveStatusColor = ColorSchema.TabHoverUp;
			button.ActiveBackgroundColor = ColorSchema.ButtonBackColor;
            
             if(button.Checked){           
				button.MouseOverBackgroundColor = ColorSchema.ButtonBackColor;
				button.MouseOverLineStatusColor = ColorSchema.TabHoverUp;
				button.ForeColor = ColorSchema.FontColor;
            }
             if(!button.Checked){
                
			    button.MouseOverBackgroundColor = ColorSchema.TabHoverDown;
				button.MouseOverLineStatusColor = ColorSchema.TabHoverUp;
				button.ForeColor = ColorSchema.FontSecondaryColor;
            }
        }

        /// <summary>
        /// Returns while EditProtection is set. With a local transform tool the value goes to
        /// ModelUpdater.SetLocalDWFrontWidthWidth; otherwise ApertureEditor2.SetDistance stores it.
        /// </summary>
        private void OnNumericApertureDistanceValueChanged(object sender, System.EventArgs e)
        {
            if (this.EditProtection)
                return;

            double distance = this.m_numericApertureDistance.GetValue();
            if (this.ViewLocalOrAperture())
            {
                ModelUpdater.SetLocalDWFrontWidthWidth(GetOrientedParams(), distance);
            }
            else
            {
                ApertureEditor2.SetDistance(distance);
            }
        }


        /// <summary>
        /// Four routes: in Aperture/OnlyAperturables views a local edit goes to
        /// SetGlobalDWFrontYPos, in other views to SetLocalDWFrontWidthHeight. Without a transform
        /// tool both use ApertureEditor2.SetHeight.
        /// </summary>
        private void OnNumericApertureHeightValueChanged(object sender, System.EventArgs e)
        {
            if(this.EditProtection)
                return;
			
			double apertureHeight = this.m_numericApertureHeight.GetValue();

            if (CurrentViewMode == ViewModes.Aperture || CurrentViewMode == ViewModes.OnlyAperturables)
            {
                if (this.ViewLocalOrAperture())
                {
                    ModelUpdater.SetGlobalDWFrontYPos(GetOrientedParams(), apertureHeight);
                }
                else
                {
                    ApertureEditor2.SetHeight(apertureHeight);
                }
            }
            else
            {
                if (this.ViewLocalOrAperture())
                {
                    ModelUpdater.SetLocalDWFrontWidthHeight(GetOrientedParams(), apertureHeight);
                }
                else
                {
                    ApertureEditor2.SetHeight(apertureHeight);
                }
            }

        }

        /// <summary>
        /// With a transform tool, Aperture/OnlyAperturables views use SetLocalDWFrontWidthY and
        /// other views SetLocalDWFrontY. Otherwise ApertureEditor2.SetMountingHeight is called.
        /// </summary>
        private void OnNumericApertureMountingHeightValueChanged(object sender, System.EventArgs e)
        {
            if(this.EditProtection)
                return;
			
			double mountingHeight = this.m_numericApertureMountingHeight.GetValue();
            if (this.ViewLocalOrAperture())
            {
                if (CurrentViewMode == ViewModes.Aperture
                    || CurrentViewMode == ViewModes.OnlyAperturables)
                {
                    ModelUpdater.SetLocalDWFrontWidthY(GetOrientedParams(), mountingHeight);
                }
                else
                {
                    ModelUpdater.SetLocalDWFrontY(GetOrientedParams(), mountingHeight);
                }
            }
            else
            {
                ApertureEditor2.SetMountingHeight(mountingHeight);
            }
        }

        /// <summary>
        /// Clamps the entered width for non-horizontal apertures before sending it on. The clamped
        /// value is not written back into the field here.
        /// </summary>
        private void OnNumericApertureWidthValueChanged(object sender, System.EventArgs e)
        {
            
            if(this.EditProtection)
                return;
			
			double width = this.m_numericApertureWidth.GetValue();
			Aperture aperture = Get.CurAperture;
			
			if( aperture == null )
            {
                return;
            }

            if ( !aperture.IsHorizontal() )
            {
                // Starts as the aperture's depth. For doors the overload below replaces it through
                // its out parameter; for other apertures it is passed in as is.
                double height = aperture.Depth;
                double maxValue;
                if(aperture.OpeningType==OpeningType.Door)
                	ApertureEditor2.ReduceValueForDWFFMax(aperture.BackAperturableFace, aperture.FrontAperturableFace, width, aperture.Depth, out maxValue, out height);
                else
                	maxValue = ApertureEditor2.ReduceValueForDWFFMax( aperture.BackAperturableFace, aperture.FrontAperturableFace, height, aperture.FrameThickness );
		    	
                // Example: 120 entered with a computed maximum of 95 sends 95 to the model.
                if ( width > maxValue )
                {
                    width = maxValue;
                }
            }

            if (this.ViewLocalOrAperture())
            {
                if (CurrentViewMode == ViewModes.Aperture
                    || CurrentViewMode == ViewModes.OnlyAperturables)
                {
                    // Matches GlobalModeSetControls: on a non-planar visible face, width is a
                    // global X position.
                    if (Get.CurrentVisibleFace != null && !(Get.CurrentVisibleFace.Surface is PlaneSurface))
                    {
                        ModelUpdater.SetGlobalDWFrontXPos(GetOrientedParams(), width);
                    }
                    else
                    {
                        ModelUpdater.SetLocalDWFrontWidth(GetOrientedParams(), width);
                    }
                }
                else
                {
                    ModelUpdater.SetLocalDWFrontWidth(GetOrientedParams(), width);
                }
            }
            else
            {
                ApertureEditor2.SetWidth(width);
            }
        }

        /// <summary>
        /// Clamps depth for non-horizontal apertures from the aperture's width and frame thickness.
        /// The result always goes to ApertureEditor2.SetDepth, whatever the view.
        /// </summary>
        private void OnNumericApertureDepthValueChanged(object sender, System.EventArgs e)
        {
            if(this.EditProtection)
                return;
			
			double depth = this.m_numericApertureDepth.GetValue();
            Aperture aperture = Get.CurAperture;

            if (aperture == null)
            {
                return;
            }

            if ( !aperture.IsHorizontal() )
            {
                double maxValue = ApertureEditor2.ReduceDepthForDWFFMax( aperture.BackAperturableFace, aperture.FrontAperturableFace, aperture.Width, aperture.FrameThickness );
                
		    	
                if ( depth > maxValue )
                {
                    depth = maxValue;
                }
            }
            ApertureEditor2.SetDepth(depth);
        }

        /// <summary>
        /// Wired to the Outside button; the Inside button uses the Positive handler below.
        /// </summary>
        private void OnButtonOpeningDirectionOrientationNegativeClick(object sender, System.EventArgs e)
        {
            SetOpeningDirection(OpeningDirections.Outside);
            UpdateHingeButtonColors();
        }

        private void OnButtonOpeningDirectionOrientationPositiveClick(object sender, System.EventArgs e)
        {
            SetOpeningDirection(OpeningDirections.Inside);
            UpdateHingeButtonColors();
        }

        private void m_buttonHingesDirectionLeft_Click(object sender, System.EventArgs e)
        {
            SetHingesDirection(HingesDirections.Left);
            UpdateHingeButtonColors();
        }

        private void m_buttonHingesDirectionRight_Click(object sender, System.EventArgs e)
        {
            SetHingesDirection(HingesDirections.Right);
            UpdateHingeButtonColors();
        }

        /// <summary>
        /// Does nothing when the aperture has no hinges. After the window inversion, the editor is
        /// only called when the value differs, so clicking the side already checked writes nothing.
        /// </summary>
        private void SetHingesDirection(HingesDirections direction)
        {
            HingesDirections current = ApertureEditor2.GetHingesDirection();
            if (current == HingesDirections.None)
            {
                return;
            }
            // window has inverted sign than hinges directions(Left/Right)
            if (Get.CurAperture is WindowAperture)
            {
                direction = ~direction;
            }
            if (current != direction)
            {
                ApertureEditor2.SetHingesDirection(direction);
            }
        }

        /// <summary>
        /// Same pattern as SetHingesDirection, except that windows owned by a RoomCeil are not
        /// inverted, matching UpdateHingeButtonsState.
        /// </summary>
        private void SetOpeningDirection(OpeningDirections direction)
        {
            OpeningDirections current = ApertureEditor2.GetOpeningDirection();
            if (current == OpeningDirections.None)
            {
                return;
            }
            if (Get.CurAperture is WindowAperture)
            {
                if (!(Get.CurAperture?.Owner is RoomCeil))
                {
                    direction = ~direction;
                }
            }
            if (current != direction)
            {
                ApertureEditor2.SetOpeningDirection(direction);
            }
        }

        /// <summary>
        /// Only moves the editor; the name box is refilled by the next refresh.
        /// </summary>
        private void m_textPrevNextApertureName_ButtonNextClick(object sender, System.EventArgs e)
        {
            ApertureEditor2.MoveNextDWComponentDescription();
        }

        private void m_textPrevNextApertureName_ButtonPrevClick(object sender, System.EventArgs e)
        {
            ApertureEditor2.MovePrevDWComponentDescription();
        }

        private void OnButtonDeleteClick(object sender, System.EventArgs e)
        {
            ApertureEditor2.DeleteCurrentDWComponent();
        }

        /// <summary>
        /// Removes every door/window component on the current face through the editor.
        /// </summary>
        private void OnButtonDeleteAllClick(object sender, System.EventArgs e)
        {
            ApertureEditor2.DeleteAllDWComponentsInCurrentFace();
        }

        /// <summary>
        /// One flag governs both hinge toggles and both opening toggles together.
        /// </summary>
        private void EnableHingeButtons(bool enable)
        {
            this.m_buttonHingesDirectionLeft.Enabled = enable;
            this.m_buttonHingesDirectionRight.Enabled = enable;
            this.m_buttonOpeningDirectionInside.Enabled = enable;
            this.m_buttonOpeningDirectionOutside.Enabled = enable;
        }

        /// <summary>
        /// Maps a door type to its icon path. Seven single-door variants share one icon and
        /// DoubleDoor has its own. Any other type returns without touching the current icon. Errors
        /// are reported, not rethrown, and callers must call UpdateButtonIcons themselves.
        /// </summary>
        public void SetDoorIcon(ApertureTypes type)
        {
            try
            {
                string iconName;

                switch (type)
                {
                    case ApertureTypes.SimpleDoor:
                    case ApertureTypes.Door_Straight:
                    case ApertureTypes.Door_DoubleStraight:
                    case ApertureTypes.Door_Balcony:
                    case ApertureTypes.Door_Inclined_MinToMax:
                    case ApertureTypes.Door_Inclined_MaxToMin:
                    case ApertureTypes.Door_Straight_Inclined: iconName = "Apertures\\doorSingle.ico";
                        break;

                    case ApertureTypes.DoubleDoor:
                        iconName = "Apertures\\doubleDoor.ico";
                        break;

                    default: return;
                }
                this.m_buttonDoor.IconID = iconName;
            }
            catch (Exception e)
            {
                ErrorManager.Report("ApertureTabPage::SetDoorIcon", "", e, "", true);
            }
        }


        /// <summary>
        /// Window counterpart of SetDoorIcon: SimpleWindow and Window_Vertical share the single
        /// icon, and unlisted types leave the icon unchanged.
        /// </summary>
        public void SetWindowIcon(ApertureTypes type)
        {
            try
            {
                string iconName;

                switch (type)
                {
                    case ApertureTypes.SimpleWindow:
                    case ApertureTypes.Window_Vertical: iconName = "Apertures\\winSingle.ico";
                        break;

                    case ApertureTypes.Window_VerticalDiv: iconName = "Apertures\\winDouble.ico";
                        break;

                    case ApertureTypes.Window_Round: iconName = "Apertures\\winRound.ico";
                        break;

                    case ApertureTypes.Window_TopRounded: iconName = "Apertures\\winTopRounded.ico";
                        break;

                    case ApertureTypes.Window_TopRoundedDiv: iconName = "Apertures\\winTopRoundedDiv.ico";
                        break;

                    case ApertureTypes.Window_TopRoundedDouble: iconName = "Apertures\\winTopRoundedDouble.ico";
                        break;

                    case ApertureTypes.Window_Triangle: iconName = "Apertures\\winTriangle.ico";
                        break;

                    case ApertureTypes.Window_TriangleLeft: iconName = "Apertures\\winTriangleLeft.ico";
                        break;

                    case ApertureTypes.Window_TriangleRight: iconName = "Apertures\\winTriangleRight.ico";
                        break;

                    case ApertureTypes.Window_Semicircle: iconName = "Apertures\\winSemicircle.ico";
                        break;

                    default: return;
                }
                this.m_buttonWindow.IconID = iconName;
            }
            catch (Exception e)
            {
                ErrorManager.Report("ApertureTabPage::SetWindowIcon", "", e, "", true);
            }
        }

        /// <summary>
        /// Picks the icon family from the current aperture. Constructive apertures choose by
        /// OpeningType, others by being a WindowAperture or DoorAperture. Any other kind, such as a
        /// hole, changes no icon but still refreshes the panel. A null aperture returns before that
        /// refresh.
        /// </summary>
        private void OnCurrentApertureChanged()
        {
            Aperture aperture = Get.CurAperture;
            if (aperture == null)
            {
                return;
            }

            if (aperture is ConstructiveAperture && aperture.OpeningType != OpeningType.Door)
            {
                SetWindowIcon(aperture.Type);
            }
            else if (aperture is ConstructiveAperture)
            {
                SetDoorIcon(aperture.Type);
            }
            else if (aperture is WindowAperture)
            {
                SetWindowIcon(aperture.Type);
            }
            else if (aperture is DoorAperture)
            {
                SetDoorIcon(aperture.Type);
            }
            m_toolButtonsPanel.UpdateButtonIcons();
        }

        void UIManager_CurrentToolChangedEvent()
        {
            // Tool changes on other pages are ignored so this page's icons are only updated while
            // it is shown.
            if (!(this.IsCurrent)) {
                return;
            }

            UpdateDeleteAllButtonState();
        }

        /// <summary>
        /// Chooses icons, not button states. An active Window or Door tool shows the user's saved
        /// type; any other tool shows the type of the current aperture.
        /// </summary>
        void UpdateDeleteAllButtonState()
        {
            if (Get.UIManager.CurrentToolType == ToolTypes.Window)
            {
                SetWindowIcon(Get.PritezaSettings.CurrentUserSettings.WindowType);
            }
            else if (Get.UIManager.CurrentToolType == ToolTypes.Door)
            {
                SetDoorIcon(Get.PritezaSettings.CurrentUserSettings.DoorType);
            }
            else
            {
                OnCurrentApertureChanged();
            }
            m_toolButtonsPanel.UpdateButtonIcons();
        }

        /// <summary>
        /// Event handler for Door button right click. Used to open a dialog for setting the door type
        /// </summary>
        private void OnButtonDoorRightClick(object sender, EventArgs e)
        {
            ShowSetDoorTypeDialog(Orientation2.Door);
        }

        /// <summary>
        /// Event handler for Window button right click. Used to open a dialog for setting the window type
        /// </summary>
        private void OnButtonWindowRightClick(object sender, EventArgs e)
        {
            ShowSetDoorTypeDialog(Orientation2.Window);
        }

        /// <summary>
        /// Show a dialog for setting the door or window type. Used from both door and window buttons
        /// </summary>
        private void ShowSetDoorTypeDialog(Orientation2 toolType)
        {
            if(Get.CurRoom == null)
            {
                return;
            }

            using (new WaitCursor())
            {

                ApertureTypes apertureType = default(ApertureTypes);

                if (toolType == Orientation2.Door)
                {
                    apertureType = Get.PritezaSettings.CurrentUserSettings.DoorType;
                }
                else if (toolType == Orientation2.Window)
                {
                    apertureType = Get.PritezaSettings.CurrentUserSettings.WindowType;
                }

                StandardAperture curAperture = CopyCurrentDoorWindowType(apertureType);
                if (curAperture != null)
                {
                    Area forcedArea = curAperture.Shape ;

                    // Forces the preview onto a plane at the origin spanned by the world X and Z
                    // axes, with the copy's own shape. Its geometry is built before the dialog
                    // selects it.
                    Plane forcedPlane = new Plane(new Point3D(0.0, 0.0, 0.0), new Vector3D(1.0, 0.0, 0.0), new Vector3D(0.0, 0.0, 1.0), true);

                    curAperture.SetForcedParams(forcedPlane, forcedArea);

                    curAperture.ConstructGeometry();
                    curAperture.UpdateTransformableParts();
                }

                ViewInstances.ToolOptionsInstance.SetMode(toolType);
                ViewInstances.ToolOptionsInstance.SetAperture(curAperture, toolType, apertureType, false);
                ViewInstances.ToolOptionsInstance.SelectAperture(curAperture);
                ViewInstances.ToolOptionsInstance.ShowDialog(new EventHandler(OnDWTypeOkClick));
            }
        }

        /// <summary>
        /// Places the chosen aperture through the catalog, records it as recent, and refreshes the
        /// tool icons to match.
        /// </summary>
        void OnDWTypeOkClick(Object sender, EventArgs e)
        {
            Aperture result = ViewInstances.ToolOptionsInstance.GetResultAperture();
            Get.DocumentManager.RecentApertures.AddToRecent(result);
            ApertureCatalog.PlaceAperture(result);
            UpdateDeleteAllButtonState();
        }

        /// <summary>
        /// Used by the door/window assistant; the dialog result replaces the current aperture
        /// through ApplyAperture and is recorded as recent.
        /// </summary>
        private void OnClickOkCancelWindowAndDoorType(Object sender, EventArgs e)
        {
        	
        	using (new WaitCursor())
            {
                Aperture newAperture = ViewInstances.ToolOptionsInstance.GetResultAperture();
                ApertureEditor2.ApplyAperture(newAperture);

                Get.DocumentManager.RecentApertures.AddToRecent(newAperture);
            }
        }

        /// <summary>
        /// Works only for StandardAperture or ConstructiveAperture. It edits a copy forced onto an
        /// X/Z plane at the original base point with a cloned shape, so the dialog never changes
        /// the placed aperture directly.
        /// </summary>
        private void OnClickButtonConstructDoorWindow(Object sender, EventArgs e)
        {
            StandardAperture standardAperture = Get.CurAperture as StandardAperture;
            ConstructiveAperture constructiveAperture = Get.CurAperture as ConstructiveAperture;
            if (standardAperture == null && constructiveAperture == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                Aperture newAperture = Get.CurAperture.Copy();
                Plane forcedPlane = new Plane(Get.CurAperture.BasePlane.BasePoint, Vector3D.OrtX, Vector3D.OrtZ, true);
                Area forcedArea = Get.CurAperture.Shape.Clone();
                newAperture.SetForcedParams(forcedPlane, forcedArea);

                newAperture.Update();
                // Corner flags are copied from the original after Update, so the copy keeps the
                // original's corner settings.
                newAperture.EnabledLeftCorner = Get.CurAperture.EnabledLeftCorner;
                newAperture.EnabledRightCorner = Get.CurAperture.EnabledRightCorner;

                ViewInstances.ToolOptionsInstance.SetMode(Orientation2.None);
                ViewInstances.ToolOptionsInstance.SetAperture(newAperture, Orientation2.None, newAperture.Type, false);
                ViewInstances.ToolOptionsInstance.SelectAperture(newAperture);
                ViewInstances.ToolOptionsInstance.ShowDialog(new EventHandler(OnClickOkCancelWindowAndDoorType));
            }
        }

        /// <summary>
        /// Either replaces an existing sill through EditWindowSillCommand, or builds a new one. A
        /// new sill gets a side-face connector sized from its CutIntoWidth and Height and is
        /// created through CreateMuralFromConnectorCommand.
        /// </summary>
        void OnWindowSillConstructiveOkClick(Object sender, EventArgs e)
        {
            Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.WindowSillMural newSill = ViewInstances.SessionStateInstance.GetResultWindowSill();
            Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.WindowSillMural oldSill = ApertureEditor2.GetWindowSill(Get.CurAperture);
            if (oldSill!=null)
            {
                new global::ApertureCommands.EditWindowSillCommand(oldSill, newSill).Invoke(true);
                return;
            }
            
            SideFaceConnector conn = ConnectorsHelper.GetConnectorForWindowSill(Get.CurAperture, newSill.CutIntoWidth, newSill.Height);
            new global::ApertureCommands.CreateMuralFromConnectorCommand(newSill, conn).Invoke(true);
        }

        /// <summary>
        /// Null when there is no current aperture, its type differs from newType, or the copy is
        /// not a StandardAperture.
        /// </summary>
        private static StandardAperture CopyCurrentDoorWindowType(ApertureTypes newType)
        {
            return (Get.CurAperture == null || Get.CurAperture.Type != newType) ? null : Get.CurAperture.Copy() as StandardAperture;
        }

        //--------------------------------------------------------//

        private void m_buttonAperture_Click(object sender, System.EventArgs e)
        {
            // Tool buttons clear the tool's current aperture so the next placement starts fresh;
            // Free Niche and Hole have no click handler here.
            ApertureTools.ApertureTool.CurrentAperture = null;
        }

        private void OnButtonDoorClick(object sender, System.EventArgs e)
        {
            ApertureTools.ApertureTool.CurrentAperture = null;
        }

        private void OnButtonWindowClick(object sender, System.EventArgs e)
        {
            ApertureTools.ApertureTool.CurrentAperture = null;
        }

        private void OnButtonFurnitureApplyStyleToAllClick(object sender, EventArgs e)
        {
            // Copies the current door/window style to the other modules through the editor; with
            // no current aperture nothing happens.
            if (Get.CurAperture != null)
            {
                ApertureEditor2.ApplyDoorWindowStyleToAllModules(Get.CurAperture, true);
            }
        }


        private void m_buttonCornerWindow_Click(object sender, EventArgs e)
        {
            ApertureTools.ApertureTool.CurrentAperture = null;
        }

        private void OnButtonWindowSillAssistantClick(object sender, EventArgs e)
        {
	        // Shows the sill dialog unconditionally; whether the click is possible is decided by
	        // CanApplySillAssistant in OnUpdateControls.
	        ViewInstances.SessionStateInstance.ShowDialog(new EventHandler(OnWindowSillConstructiveOkClick));
        }

        /// <summary>
        /// The face and aperture views edit the aperture locally: the fields go to the view's
        /// transform tool, which applies them when the edit is accepted.
        /// </summary>
        private bool ViewLocalOrAperture()
        {
            // When false, every value handler falls back to ApertureEditor2 instead of
            // ModelUpdater.
            return IsLocalEditTabPage && GetOrientedParams() != null;
        }

        /// <summary>
        /// Returns the base class's local-editing selection, which may be null. It is fetched fresh
        /// on each call rather than cached.
        /// </summary>
        private Priteza.Framework.UI.Tools.Transform.TransformObjectTool GetOrientedParams()
        {
            return GetLocalEditingSelection();
        }

    }

}
