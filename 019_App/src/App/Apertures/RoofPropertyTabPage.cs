/*
 * A property panel for the roof work mode, built on WinForms. It holds tool buttons for creating
 * roof bevels, delimiters and corners, a group box that shows fields for the selected roof
 * element, and buttons to delete it or clear the roof. Wall, dormer and mural change events choose
 * Get.CurRoofUIElement, which is the selection state shared with the rest of the editor.
 * OnUpdateControls reads that selection to pick the visible panel and fill the fields.
 * Value-changed handlers write the edits back to the model, either directly or through commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using static Priteza.Framework.Unit;
using Priteza.LevelEditor;
using Priteza.Framework.ModuleCommunications;

namespace App.Apertures
{
    /// <summary>
    /// Represents roof settings panel.
    /// </summary>
    public class RoofPropertyTabPage : PritezaTabPage
    {
        #region Controls

        private AdvancedButton buttonClearRoof;
        private SeparatedGroupBox groupBoxRoofProperty;
        private Label labelRoofBevelName;
        private NumericUpDownEx numericRoofBevelDepth;
        private NumericUpDownEx numericRoofBevelAngle;
        private NumericUpDownEx numericRoofBevelMountingHeight;
        private AdvancedButton buttonDelete;
        private ToolButton buttonRoofBevel;
        private ToolButton buttonRoofDelimeter;
        private Label labelRoofBevelDepth;
        private Label labelRoofBevelAngle;
        private Label labelRoofBevelMountingHeight;
        private TextPrevNextControl textPrevNextRoofBevel;
        private NumericUpDownEx numericRoofBevelDepth2;
        private Label labelDepth2;
        private ToolButton buttonRoofCorner;
        private ToolButton buttonRoofCornerTriangular;
        private Panel panelRoofBevelProperties;
        private Panel panelRoofDormerProperties;
        private NumericUpDownEx numericWidth;
        private Label labelWidth;
        private NumericUpDownEx numericThickness;
        private Label labelThickness;
        private NumericUpDownEx numericHeight;
        private Label labelHeight;
        private ButtonsPanel listButtonsPanel;
        private ButtonsPanel buttonToolsPanel;
        private NumericUpDownEx numericRoofDormerMountingHeight;
        private Label labelRoofDormerMountingHeight;
        private NumericUpDownEx numericRoofDormerDistanceX;
        private Label labelRoofDormerDistanceX;
        private NumericUpDownEx numericRoofDormerWidth;
        private Label labelRoofDormerWidth;
        private NumericUpDownEx numericRoofDormerWallAngle;
        private Label labelRoofDormerWallAngle;
        public NumericUpDownEx dormerHeightNumeric;
        public Label dormerHeightLabel;
        private NumericUpDownEx numericRoofDormerWallThickness;
        private Label labelRoofDormerWallThickness;
        private IContainer components;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the work mode represented by settings panel.
        /// </summary>
        public override WorkModes RepresentedWorkMode => WorkModes.Roof;

        #endregion

        #region Private Properties

        Priteza.Datamodel.Architect.Murals.RoofCornerMural SelectedRoofCorner { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RoofPropertyTabPage class.
        /// </summary>
        public RoofPropertyTabPage()
        {
            // The controls are built before the model events are subscribed, so every field these
            // handlers and later updates touch already exists.
            InitializeComponent();

            // Model events' handling
            Updator.CurWall.Change += ClearCurrentRoofUIElement;
            Updator.CurRoofDormer.Change += OnRoofDormerChanged;
            Updator.CurMural.Change += OnMuralChanged;
        }
        #endregion

        /// <summary>
        /// Disposing the components container also disposes the group box, which was constructed
        /// with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This builds the layout. Both property panels share location (1,60) and size 299x168 and
        /// start hidden, so either one, when shown, covers the lower bevel fields in the group box.
        /// At the end, each SetChildIndex(..., 0) call moves a control to the front, leaving
        /// listButtonsPanel at index 0, the group box at 1 and the tools panel at 2. Top-docked
        /// controls dock from the back of the z-order, so the tools end up on top, then the
        /// properties, then the delete buttons.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            buttonClearRoof = new AdvancedButton();
            groupBoxRoofProperty = new SeparatedGroupBox(components);
            textPrevNextRoofBevel = new TextPrevNextControl();
            labelRoofBevelName = new Label();
            numericRoofBevelDepth2 = new NumericUpDownEx();
            labelDepth2 = new Label();
            numericRoofBevelDepth = new NumericUpDownEx();
            labelRoofBevelDepth = new Label();
            numericRoofBevelAngle = new NumericUpDownEx();
            labelRoofBevelAngle = new Label();
            numericRoofBevelMountingHeight = new NumericUpDownEx();
            labelRoofBevelMountingHeight = new Label();
            panelRoofBevelProperties = new Panel();
            panelRoofDormerProperties = new Panel();
            numericHeight = new NumericUpDownEx();
            labelHeight = new Label();
            numericThickness = new NumericUpDownEx();
            labelThickness = new Label();
            numericWidth = new NumericUpDownEx();
            labelWidth = new Label();
            buttonDelete = new AdvancedButton();
            buttonRoofBevel = new ToolButton();
            buttonRoofCorner = new ToolButton();
            buttonRoofCornerTriangular = new ToolButton();
            buttonRoofDelimeter = new ToolButton();
            listButtonsPanel = new ButtonsPanel();
            buttonToolsPanel = new ButtonsPanel();
            numericRoofDormerMountingHeight = new NumericUpDownEx();
            labelRoofDormerMountingHeight = new Label();
            numericRoofDormerDistanceX = new NumericUpDownEx();
            labelRoofDormerDistanceX = new Label();
            numericRoofDormerWidth = new NumericUpDownEx();
            labelRoofDormerWidth = new Label();
            numericRoofDormerWallAngle = new NumericUpDownEx();
            labelRoofDormerWallAngle = new Label();
            dormerHeightNumeric = new NumericUpDownEx();
            dormerHeightLabel = new Label();
            numericRoofDormerWallThickness = new NumericUpDownEx();
            labelRoofDormerWallThickness = new Label();
            groupBoxRoofProperty.SuspendLayout();
            panelRoofBevelProperties.SuspendLayout();
            panelRoofDormerProperties.SuspendLayout();
            listButtonsPanel.SuspendLayout();
            buttonToolsPanel.SuspendLayout();
            SuspendLayout();
            //
            // buttonClearRoof
            //
            buttonClearRoof.AdvancedMode = false;
            buttonClearRoof.AutoCheck = false;
            buttonClearRoof.BackColor = Color.Transparent;
            buttonClearRoof.BackColorGradient = Color.White;
            buttonClearRoof.BorderStyleLeft = BorderStyles.None;
            buttonClearRoof.BorderStyleRight = BorderStyles.None;
            buttonClearRoof.BottomColorGradient = Color.Empty;
            buttonClearRoof.Checked = false;
            buttonClearRoof.DarkShadeColor = Color.FromArgb(168, 155, 140);
            buttonClearRoof.Description = "Delete all roof bevels";
            buttonClearRoof.DisabledIcon = null;
            buttonClearRoof.Dock = DockStyle.Top;
            buttonClearRoof.ForeColorGradient = Color.FromArgb(233, 229, 224);
            buttonClearRoof.Icon = null;
            buttonClearRoof.IconMouseDown = null;
            buttonClearRoof.IconMouseOver = null;
            buttonClearRoof.IgnoreSkin = false;
            buttonClearRoof.Location = new Point(1, 10);
            buttonClearRoof.Name = "m_buttonClearRoof";
            buttonClearRoof.Orientation = Orientation.Horizontal;
            buttonClearRoof.Padding = new Padding(75, 0, 0, 0);
            buttonClearRoof.ShowDialogIndicator = false;
            buttonClearRoof.ShowSettingsIndicator = false;
            buttonClearRoof.Size = new Size(299, 35);
            buttonClearRoof.Style = ButtonStyles.ListItem;
            buttonClearRoof.TabIndex = 1;
            buttonClearRoof.Text = "Delete All";
            buttonClearRoof.TextAlign = ContentAlignment.MiddleLeft;
            buttonClearRoof.TextAntiAlias = false;
            buttonClearRoof.TextOffset = 0;
            buttonClearRoof.UseVisualStyleBackColor = false;
            buttonClearRoof.Click += buttonClearRoof_Click;
            //
            // groupBoxRoofProperty
            //
            groupBoxRoofProperty.BackColor = Color.FromArgb(250, 250, 250);
            groupBoxRoofProperty.BoldHeader = true;
            groupBoxRoofProperty.BottomBorderImage = null;
            groupBoxRoofProperty.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
            groupBoxRoofProperty.Controls.Add(panelRoofBevelProperties);
            groupBoxRoofProperty.Controls.Add(panelRoofDormerProperties);
            groupBoxRoofProperty.Controls.Add(textPrevNextRoofBevel);
            groupBoxRoofProperty.Controls.Add(labelRoofBevelName);
            groupBoxRoofProperty.Controls.Add(numericRoofBevelDepth2);
            groupBoxRoofProperty.Controls.Add(labelDepth2);
            groupBoxRoofProperty.Controls.Add(numericRoofBevelDepth);
            groupBoxRoofProperty.Controls.Add(labelRoofBevelDepth);
            groupBoxRoofProperty.Controls.Add(numericRoofBevelAngle);
            groupBoxRoofProperty.Controls.Add(labelRoofBevelAngle);
            groupBoxRoofProperty.Controls.Add(numericRoofBevelMountingHeight);
            groupBoxRoofProperty.Controls.Add(labelRoofBevelMountingHeight);
            groupBoxRoofProperty.Dock = DockStyle.Top;
            groupBoxRoofProperty.DrawLeftLine = true;
            groupBoxRoofProperty.Location = new Point(0, 108);
            groupBoxRoofProperty.Name = "m_groupBoxRoofProperty";
            groupBoxRoofProperty.Size = new Size(300, 239);
            groupBoxRoofProperty.TabIndex = 1;
            groupBoxRoofProperty.TabStop = false;
            groupBoxRoofProperty.Text = "Roof Properties";
            groupBoxRoofProperty.TopBorderImage = null;
            groupBoxRoofProperty.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            //
            // textPrevNextRoofBevel
            //
            textPrevNextRoofBevel.BackColor = SystemColors.Control;
            textPrevNextRoofBevel.BorderStyle = BorderStyle.Fixed3D;
            textPrevNextRoofBevel.ButtonNextDescription = "Next roof bevel";
            textPrevNextRoofBevel.ButtonPrevDescription = "Previous roof bevel";
            textPrevNextRoofBevel.Location = new Point(112, 40);
            textPrevNextRoofBevel.MinimumSize = new Size(100, 20);
            textPrevNextRoofBevel.Name = "m_textPrevNextName";
            textPrevNextRoofBevel.Readonly = true;
            textPrevNextRoofBevel.Size = new Size(136, 20);
            textPrevNextRoofBevel.TabIndex = 0;
            textPrevNextRoofBevel.TextAlign = HorizontalAlignment.Left;
            textPrevNextRoofBevel.ButtonPrevClick += OnRoofPrevButtonClick;
            textPrevNextRoofBevel.ButtonNextClick += OnRoofNextButtonClick;
            //
            // labelRoofBevelName
            //
            labelRoofBevelName.Location = new Point(8, 43);
            labelRoofBevelName.Name = "m_labelRoofBevelName";
            labelRoofBevelName.Size = new Size(96, 16);
            labelRoofBevelName.TabIndex = 0;
            labelRoofBevelName.Text = "Name";
            labelRoofBevelName.TextAlign = ContentAlignment.MiddleRight;
            //
            // numericRoofBevelDepth2
            //
            numericRoofBevelDepth2.BackColor = Color.White;
            numericRoofBevelDepth2.BorderStyle = BorderStyle.Fixed3D;
            numericRoofBevelDepth2.DecimalPlaces = 1;
            numericRoofBevelDepth2.Empty = false;
            numericRoofBevelDepth2.Increment = 10M;
            numericRoofBevelDepth2.IncrementImperial = 4M;
            numericRoofBevelDepth2.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            numericRoofBevelDepth2.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericRoofBevelDepth2.Location = new Point(112, 152);
            numericRoofBevelDepth2.Maximum = 10000M;
            numericRoofBevelDepth2.MeasurementSystem = MeasurementSystem.Metric;
            numericRoofBevelDepth2.Minimum = 10M;
            numericRoofBevelDepth2.MinimumSize = new Size(0, 20);
            numericRoofBevelDepth2.Name = "m_numericRoofBevelDepth2";
            numericRoofBevelDepth2.QuickMode = false;
            numericRoofBevelDepth2.ReadOnly = false;
            numericRoofBevelDepth2.Size = new Size(136, 20);
            numericRoofBevelDepth2.SizeButtons = new Size(20, 18);
            numericRoofBevelDepth2.TabIndex = 3;
            numericRoofBevelDepth2.TextAlign = HorizontalAlignment.Left;
            numericRoofBevelDepth2.UnitID = UnitID.Centimeter;
            numericRoofBevelDepth2.UseUnitsFromSettings = true;
            numericRoofBevelDepth2.Value = 1M;
            numericRoofBevelDepth2.VisibleButtons = true;
            numericRoofBevelDepth2.VisibleIncrementButton = true;
            numericRoofBevelDepth2.VisibleUnit = true;
            numericRoofBevelDepth2.ValueChanged += OnNumericRoofBevelDepth2ValueChanged;
            //
            // labelDepth2
            //
            labelDepth2.Location = new Point(8, 147);
            labelDepth2.Name = "m_labelDepth2";
            labelDepth2.Size = new Size(96, 32);
            labelDepth2.TabIndex = 3;
            labelDepth2.Text = "Depth (2m)";
            labelDepth2.TextAlign = ContentAlignment.MiddleRight;
            //
            // numericRoofBevelDepth
            //
            numericRoofBevelDepth.BackColor = Color.White;
            numericRoofBevelDepth.BorderStyle = BorderStyle.Fixed3D;
            numericRoofBevelDepth.DecimalPlaces = 1;
            numericRoofBevelDepth.Empty = false;
            numericRoofBevelDepth.Increment = 10M;
            numericRoofBevelDepth.IncrementImperial = 4M;
            numericRoofBevelDepth.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            numericRoofBevelDepth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericRoofBevelDepth.Location = new Point(112, 124);
            numericRoofBevelDepth.Maximum = 10000M;
            numericRoofBevelDepth.MeasurementSystem = MeasurementSystem.Metric;
            numericRoofBevelDepth.Minimum = 10M;
            numericRoofBevelDepth.MinimumSize = new Size(0, 20);
            numericRoofBevelDepth.Name = "m_numericRoofBevelDepth";
            numericRoofBevelDepth.QuickMode = false;
            numericRoofBevelDepth.ReadOnly = false;
            numericRoofBevelDepth.Size = new Size(136, 20);
            numericRoofBevelDepth.SizeButtons = new Size(20, 18);
            numericRoofBevelDepth.TabIndex = 3;
            numericRoofBevelDepth.TextAlign = HorizontalAlignment.Left;
            numericRoofBevelDepth.UnitID = UnitID.Centimeter;
            numericRoofBevelDepth.UseUnitsFromSettings = true;
            numericRoofBevelDepth.Value = 1M;
            numericRoofBevelDepth.VisibleButtons = true;
            numericRoofBevelDepth.VisibleIncrementButton = true;
            numericRoofBevelDepth.VisibleUnit = true;
            numericRoofBevelDepth.ValueChanged += OnNumericRoofBevelDepthValueChanged;
            //
            // labelRoofBevelDepth
            //
            labelRoofBevelDepth.Location = new Point(8, 127);
            labelRoofBevelDepth.Name = "m_labelRoofBevelDepth";
            labelRoofBevelDepth.Size = new Size(96, 16);
            labelRoofBevelDepth.TabIndex = 3;
            labelRoofBevelDepth.Text = "Depth";
            labelRoofBevelDepth.TextAlign = ContentAlignment.MiddleRight;
            //
            // numericRoofBevelAngle
            //
            numericRoofBevelAngle.BackColor = Color.White;
            numericRoofBevelAngle.BorderStyle = BorderStyle.Fixed3D;
            numericRoofBevelAngle.DecimalPlaces = 1;
            numericRoofBevelAngle.Empty = false;
            numericRoofBevelAngle.Increment = 10M;
            numericRoofBevelAngle.IncrementImperial = 4M;
            numericRoofBevelAngle.ListIncrement = new decimal[] { 1M, 5M, 10M, 30M, 45M, 90M };
            numericRoofBevelAngle.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericRoofBevelAngle.Location = new Point(112, 96);
            numericRoofBevelAngle.Maximum = 89M;
            numericRoofBevelAngle.MeasurementSystem = MeasurementSystem.Metric;
            numericRoofBevelAngle.Minimum = 10M;
            numericRoofBevelAngle.MinimumSize = new Size(0, 20);
            numericRoofBevelAngle.Name = "m_numericRoofBevelAngle";
            numericRoofBevelAngle.QuickMode = false;
            numericRoofBevelAngle.ReadOnly = false;
            numericRoofBevelAngle.Size = new Size(136, 20);
            numericRoofBevelAngle.SizeButtons = new Size(20, 18);
            numericRoofBevelAngle.TabIndex = 2;
            numericRoofBevelAngle.TextAlign = HorizontalAlignment.Left;
            numericRoofBevelAngle.UnitID = UnitID.Centimeter;
            numericRoofBevelAngle.UseUnitsFromSettings = false;
            numericRoofBevelAngle.Value = 1M;
            numericRoofBevelAngle.VisibleButtons = true;
            numericRoofBevelAngle.VisibleIncrementButton = true;
            numericRoofBevelAngle.VisibleUnit = false;
            numericRoofBevelAngle.ValueChanged += OnNumericRoofBevelAngleValueChanged;
            //
            // labelRoofBevelAngle
            //
            labelRoofBevelAngle.Location = new Point(8, 99);
            labelRoofBevelAngle.Name = "m_labelRoofBevelAngle";
            labelRoofBevelAngle.Size = new Size(96, 16);
            labelRoofBevelAngle.TabIndex = 2;
            labelRoofBevelAngle.Text = "Angle";
            labelRoofBevelAngle.TextAlign = ContentAlignment.MiddleRight;
            //
            // numericRoofBevelMountingHeight
            //
            numericRoofBevelMountingHeight.BackColor = Color.White;
            numericRoofBevelMountingHeight.BorderStyle = BorderStyle.Fixed3D;
            numericRoofBevelMountingHeight.DecimalPlaces = 1;
            numericRoofBevelMountingHeight.Empty = false;
            numericRoofBevelMountingHeight.Increment = 10M;
            numericRoofBevelMountingHeight.IncrementImperial = 4M;
            numericRoofBevelMountingHeight.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            numericRoofBevelMountingHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericRoofBevelMountingHeight.Location = new Point(112, 68);
            numericRoofBevelMountingHeight.Maximum = 10000M;
            numericRoofBevelMountingHeight.MeasurementSystem = MeasurementSystem.Metric;
            numericRoofBevelMountingHeight.Minimum = 1M;
            numericRoofBevelMountingHeight.MinimumSize = new Size(0, 20);
            numericRoofBevelMountingHeight.Name = "m_numericRoofBevelMountingHeight";
            numericRoofBevelMountingHeight.QuickMode = false;
            numericRoofBevelMountingHeight.ReadOnly = false;
            numericRoofBevelMountingHeight.Size = new Size(136, 20);
            numericRoofBevelMountingHeight.SizeButtons = new Size(20, 18);
            numericRoofBevelMountingHeight.TabIndex = 1;
            numericRoofBevelMountingHeight.TextAlign = HorizontalAlignment.Left;
            numericRoofBevelMountingHeight.UnitID = UnitID.Centimeter;
            numericRoofBevelMountingHeight.UseUnitsFromSettings = true;
            numericRoofBevelMountingHeight.Value = 1M;
            numericRoofBevelMountingHeight.VisibleButtons = true;
            numericRoofBevelMountingHeight.VisibleIncrementButton = true;
            numericRoofBevelMountingHeight.VisibleUnit = true;
            numericRoofBevelMountingHeight.ValueChanged += OnNumericRoofBevelMountingHeightValueChanged;
            //
            // labelRoofBevelMountingHeight
            //
            labelRoofBevelMountingHeight.Location = new Point(8, 63);
            labelRoofBevelMountingHeight.Name = "m_labelRoofBevelMountingHeight";
            labelRoofBevelMountingHeight.Size = new Size(96, 32);
            labelRoofBevelMountingHeight.TabIndex = 1;
            labelRoofBevelMountingHeight.Text = "Mounting height";
            labelRoofBevelMountingHeight.TextAlign = ContentAlignment.MiddleRight;
            //
            // buttonDelete
            //
            buttonDelete.AdvancedMode = false;
            buttonDelete.AutoCheck = false;
            buttonDelete.BackColor = Color.Transparent;
            buttonDelete.BackColorGradient = Color.White;
            buttonDelete.BorderStyleLeft = BorderStyles.None;
            buttonDelete.BorderStyleRight = BorderStyles.None;
            buttonDelete.BottomColorGradient = Color.Empty;
            buttonDelete.Checked = false;
            buttonDelete.DarkShadeColor = Color.FromArgb(168, 155, 140);
            buttonDelete.Description = "Delete roof bevel";
            buttonDelete.DisabledIcon = null;
            buttonDelete.Dock = DockStyle.Top;
            buttonDelete.ForeColorGradient = Color.FromArgb(233, 229, 224);
            buttonDelete.Icon = null;
            buttonDelete.IconMouseDown = null;
            buttonDelete.IconMouseOver = null;
            buttonDelete.IgnoreSkin = false;
            buttonDelete.Location = new Point(0, 0);
            buttonDelete.Name = "m_buttonDeleteRoofBevel";
            buttonDelete.Orientation = Orientation.Horizontal;
            buttonDelete.Padding = new Padding(75, 0, 0, 0);
            buttonDelete.ShowDialogIndicator = false;
            buttonDelete.ShowSettingsIndicator = false;
            buttonDelete.Size = new Size(282, 35);
            buttonDelete.Style = ButtonStyles.ListItem;
            buttonDelete.TabIndex = 0;
            buttonDelete.Text = "Delete";
            buttonDelete.TextAlign = ContentAlignment.MiddleLeft;
            buttonDelete.TextAntiAlias = false;
            buttonDelete.TextOffset = 0;
            buttonDelete.UseVisualStyleBackColor = false;
            buttonDelete.Click += buttonRoofDelete_Click;
            //
            // buttonRoofBevel
            //
            buttonRoofBevel.AdvancedMode = false;
            buttonRoofBevel.AutoCheck = false;
            buttonRoofBevel.AutoScaleIcon = true;
            buttonRoofBevel.BackColor = Color.Transparent;
            buttonRoofBevel.BackColorGradient = Color.White;
            buttonRoofBevel.BorderStyleLeft = BorderStyles.None;
            buttonRoofBevel.BorderStyleRight = BorderStyles.None;
            buttonRoofBevel.BottomColorGradient = Color.Empty;
            buttonRoofBevel.Checked = false;
            buttonRoofBevel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            buttonRoofBevel.Description = "Create roof bevel on the wall";
            buttonRoofBevel.DisabledIcon = null;
            buttonRoofBevel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            buttonRoofBevel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            buttonRoofBevel.Icon = null;
            buttonRoofBevel.IconMouseDown = null;
            buttonRoofBevel.IconMouseOver = null;
            buttonRoofBevel.IgnoreSkin = false;
            buttonRoofBevel.Location = new Point(16, 0);
            buttonRoofBevel.Name = "m_buttonRoofBevel";
            buttonRoofBevel.Orientation = Orientation.Horizontal;
            buttonRoofBevel.ShowDialogIndicator = false;
            buttonRoofBevel.ShowSettingsIndicator = false;
            buttonRoofBevel.Size = new Size(88, 88);
            buttonRoofBevel.Style = ButtonStyles.Normal;
            buttonRoofBevel.TabIndex = 0;
            buttonRoofBevel.Text = "Roof";
            buttonRoofBevel.TextAlign = ContentAlignment.BottomCenter;
            buttonRoofBevel.TextAntiAlias = false;
            buttonRoofBevel.TextOffset = 0;
            buttonRoofBevel.ToolType = ToolTypes.RoofBevel;
            buttonRoofBevel.UseVisualStyleBackColor = false;
            //
            // buttonRoofCorner
            //
            buttonRoofCorner.AdvancedMode = false;
            buttonRoofCorner.AutoCheck = false;
            buttonRoofCorner.AutoScaleIcon = true;
            buttonRoofCorner.BackColor = Color.Transparent;
            buttonRoofCorner.BackColorGradient = Color.White;
            buttonRoofCorner.BorderStyleLeft = BorderStyles.None;
            buttonRoofCorner.BorderStyleRight = BorderStyles.None;
            buttonRoofCorner.BottomColorGradient = Color.Empty;
            buttonRoofCorner.Checked = false;
            buttonRoofCorner.DarkShadeColor = Color.FromArgb(168, 155, 140);
            buttonRoofCorner.Description = "Create roof corner between walls";
            buttonRoofCorner.DisabledIcon = null;
            buttonRoofCorner.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            buttonRoofCorner.ForeColorGradient = Color.FromArgb(233, 229, 224);
            buttonRoofCorner.Icon = null;
            buttonRoofCorner.IconMouseDown = null;
            buttonRoofCorner.IconMouseOver = null;
            buttonRoofCorner.IgnoreSkin = false;
            buttonRoofCorner.Location = new Point(196, 0);
            buttonRoofCorner.Name = "m_buttonRoofCorner";
            buttonRoofCorner.Orientation = Orientation.Horizontal;
            buttonRoofCorner.ShowDialogIndicator = false;
            buttonRoofCorner.ShowSettingsIndicator = false;
            buttonRoofCorner.Size = new Size(88, 88);
            buttonRoofCorner.Style = ButtonStyles.Normal;
            buttonRoofCorner.TabIndex = 4;
            buttonRoofCorner.Text = "Roof Corner";
            buttonRoofCorner.TextAlign = ContentAlignment.BottomCenter;
            buttonRoofCorner.TextAntiAlias = false;
            buttonRoofCorner.TextOffset = 0;
            buttonRoofCorner.ToolType = ToolTypes.RoofCorner;
            buttonRoofCorner.UseVisualStyleBackColor = false;
            //
            // buttonRoofCornerTriangular
            //
            buttonRoofCornerTriangular.AdvancedMode = false;
            buttonRoofCornerTriangular.AutoCheck = false;
            buttonRoofCornerTriangular.AutoScaleIcon = true;
            buttonRoofCornerTriangular.BackColor = Color.Transparent;
            buttonRoofCornerTriangular.BackColorGradient = Color.White;
            buttonRoofCornerTriangular.BorderStyleLeft = BorderStyles.None;
            buttonRoofCornerTriangular.BorderStyleRight = BorderStyles.None;
            buttonRoofCornerTriangular.BottomColorGradient = Color.Empty;
            buttonRoofCornerTriangular.Checked = false;
            buttonRoofCornerTriangular.DarkShadeColor = Color.FromArgb(168, 155, 140);
            buttonRoofCornerTriangular.Description = "Create roof corner between walls";
            buttonRoofCornerTriangular.DisabledIcon = null;
            buttonRoofCornerTriangular.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            buttonRoofCornerTriangular.ForeColorGradient = Color.FromArgb(233, 229, 224);
            buttonRoofCornerTriangular.Icon = null;
            buttonRoofCornerTriangular.IconMouseDown = null;
            buttonRoofCornerTriangular.IconMouseOver = null;
            buttonRoofCornerTriangular.IgnoreSkin = false;
            buttonRoofCornerTriangular.Location = new Point(106, 90);
            buttonRoofCornerTriangular.Name = "m_buttonRoofCornerTriangular";
            buttonRoofCornerTriangular.Orientation = Orientation.Horizontal;
            buttonRoofCornerTriangular.ShowDialogIndicator = false;
            buttonRoofCornerTriangular.ShowSettingsIndicator = false;
            buttonRoofCornerTriangular.Size = new Size(88, 88);
            buttonRoofCornerTriangular.Style = ButtonStyles.Normal;
            buttonRoofCornerTriangular.TabIndex = 4;
            buttonRoofCornerTriangular.Text = "Roof Corner Triangular";
            buttonRoofCornerTriangular.TextAlign = ContentAlignment.BottomCenter;
            buttonRoofCornerTriangular.TextAntiAlias = false;
            buttonRoofCornerTriangular.TextOffset = 0;
            buttonRoofCornerTriangular.ToolType = ToolTypes.RoofCornerTriangular;
            buttonRoofCornerTriangular.UseVisualStyleBackColor = false;
            //
            // buttonRoofDelimeter
            //
            buttonRoofDelimeter.AdvancedMode = false;
            buttonRoofDelimeter.AutoCheck = false;
            buttonRoofDelimeter.BackColor = Color.Transparent;
            buttonRoofDelimeter.BackColorGradient = Color.White;
            buttonRoofDelimeter.BorderStyleLeft = BorderStyles.None;
            buttonRoofDelimeter.BorderStyleRight = BorderStyles.None;
            buttonRoofDelimeter.BottomColorGradient = Color.Empty;
            buttonRoofDelimeter.Checked = false;
            buttonRoofDelimeter.DarkShadeColor = Color.FromArgb(168, 155, 140);
            buttonRoofDelimeter.Description = "Create roof delimiter";
            buttonRoofDelimeter.DisabledIcon = null;
            buttonRoofDelimeter.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            buttonRoofDelimeter.ForeColorGradient = Color.FromArgb(233, 229, 224);
            buttonRoofDelimeter.Icon = null;
            buttonRoofDelimeter.IconMouseDown = null;
            buttonRoofDelimeter.IconMouseOver = null;
            buttonRoofDelimeter.Location = new Point(106, 0);
            buttonRoofDelimeter.Name = "m_buttonRoofDelimeter";
            buttonRoofDelimeter.Orientation = Orientation.Horizontal;
            buttonRoofDelimeter.ShowDialogIndicator = false;
            buttonRoofDelimeter.ShowSettingsIndicator = false;
            buttonRoofDelimeter.Size = new Size(88, 88);
            buttonRoofDelimeter.Style = ButtonStyles.Normal;
            buttonRoofDelimeter.TabIndex = 1;
            buttonRoofDelimeter.Text = "Roof Delimiter";
            buttonRoofDelimeter.TextAlign = ContentAlignment.BottomCenter;
            buttonRoofDelimeter.TextOffset = 0;
            buttonRoofDelimeter.AutoScaleIcon = true;
            buttonRoofDelimeter.ToolType = ToolTypes.RoofDelimiter;
            buttonRoofDelimeter.UseVisualStyleBackColor = false;
            //
            // panelRoofBevelProperties
            //
            panelRoofBevelProperties.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            panelRoofBevelProperties.Controls.Add(numericHeight);
            panelRoofBevelProperties.Controls.Add(labelHeight);
            panelRoofBevelProperties.Controls.Add(numericThickness);
            panelRoofBevelProperties.Controls.Add(labelThickness);
            panelRoofBevelProperties.Controls.Add(numericWidth);
            panelRoofBevelProperties.Controls.Add(labelWidth);
            panelRoofBevelProperties.Location = new Point(1, 60);
            panelRoofBevelProperties.Name = "m_panelRoofCornerProperties";
            panelRoofBevelProperties.Size = new Size(299, 168);
            panelRoofBevelProperties.TabIndex = 5;
            panelRoofBevelProperties.Visible = false;
            //
            // panelRoofDormerProperties
            //
            panelRoofDormerProperties.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            panelRoofDormerProperties.Controls.Add(numericRoofDormerMountingHeight);
            panelRoofDormerProperties.Controls.Add(labelRoofDormerMountingHeight);
            panelRoofDormerProperties.Controls.Add(numericRoofDormerDistanceX);
            panelRoofDormerProperties.Controls.Add(labelRoofDormerDistanceX);
            panelRoofDormerProperties.Controls.Add(numericRoofDormerWidth);
            panelRoofDormerProperties.Controls.Add(labelRoofDormerWidth);
            panelRoofDormerProperties.Controls.Add(numericRoofDormerWallAngle);
            panelRoofDormerProperties.Controls.Add(labelRoofDormerWallAngle);
            panelRoofDormerProperties.Controls.Add(dormerHeightNumeric);
            panelRoofDormerProperties.Controls.Add(dormerHeightLabel);
            panelRoofDormerProperties.Controls.Add(numericRoofDormerWallThickness);
            panelRoofDormerProperties.Controls.Add(labelRoofDormerWallThickness);
            panelRoofDormerProperties.Location = new Point(1, 60);
            panelRoofDormerProperties.Name = "m_panelRoofDelimeterProperties";
            panelRoofDormerProperties.Size = new Size(299, 168);
            panelRoofDormerProperties.TabIndex = 5;
            panelRoofDormerProperties.Visible = false;
            //
            // numericRoofDormerMountingHeight
            //
            numericRoofDormerMountingHeight.BackColor = Color.White;
            numericRoofDormerMountingHeight.BorderStyle = BorderStyle.Fixed3D;
            numericRoofDormerMountingHeight.DecimalPlaces = 1;
            numericRoofDormerMountingHeight.Empty = false;
            numericRoofDormerMountingHeight.Increment = 10M;
            numericRoofDormerMountingHeight.IncrementImperial = 4M;
            numericRoofDormerMountingHeight.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            numericRoofDormerMountingHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericRoofDormerMountingHeight.Location = new Point(112, 148);
            numericRoofDormerMountingHeight.Maximum = 10000M;
            numericRoofDormerMountingHeight.MeasurementSystem = MeasurementSystem.Metric;
            numericRoofDormerMountingHeight.Minimum = 0M;
            numericRoofDormerMountingHeight.MinimumSize = new Size(0, 20);
            numericRoofDormerMountingHeight.Name = "m_numericRoofDormerMountingHeight";
            numericRoofDormerMountingHeight.QuickMode = false;
            numericRoofDormerMountingHeight.ReadOnly = false;
            numericRoofDormerMountingHeight.Size = new Size(136, 20);
            numericRoofDormerMountingHeight.SizeButtons = new Size(20, 18);
            numericRoofDormerMountingHeight.TabIndex = 13;
            numericRoofDormerMountingHeight.TextAlign = HorizontalAlignment.Left;
            numericRoofDormerMountingHeight.UnitID = UnitID.Centimeter;
            numericRoofDormerMountingHeight.UseUnitsFromSettings = true;
            numericRoofDormerMountingHeight.Value = 0M;
            numericRoofDormerMountingHeight.VisibleButtons = true;
            numericRoofDormerMountingHeight.VisibleIncrementButton = true;
            numericRoofDormerMountingHeight.VisibleUnit = true;
            numericRoofDormerMountingHeight.ValueChanged += OnNumericRoofDormerUpMountingHeight;
            //
            // labelRoofDormerMountingHeight
            //
            labelRoofDormerMountingHeight.Location = new Point(8, 143);
            labelRoofDormerMountingHeight.Name = "m_labelRoofDormerMountingHeight";
            labelRoofDormerMountingHeight.Size = new Size(96, 32);
            labelRoofDormerMountingHeight.TabIndex = 12;
            labelRoofDormerMountingHeight.Text = "Mounting height";
            labelRoofDormerMountingHeight.TextAlign = ContentAlignment.MiddleRight;
            //
            // numericRoofDormerDistanceX
            //
            numericRoofDormerDistanceX.BackColor = Color.White;
            numericRoofDormerDistanceX.BorderStyle = BorderStyle.Fixed3D;
            numericRoofDormerDistanceX.DecimalPlaces = 1;
            numericRoofDormerDistanceX.Empty = false;
            numericRoofDormerDistanceX.Increment = 10M;
            numericRoofDormerDistanceX.IncrementImperial = 4M;
            numericRoofDormerDistanceX.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            numericRoofDormerDistanceX.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericRoofDormerDistanceX.Location = new Point(112, 120);
            numericRoofDormerDistanceX.Maximum = 10000M;
            numericRoofDormerDistanceX.MeasurementSystem = MeasurementSystem.Metric;
            numericRoofDormerDistanceX.Minimum = 0M;
            numericRoofDormerDistanceX.MinimumSize = new Size(0, 20);
            numericRoofDormerDistanceX.Name = "m_numericRoofDormerDistanceX";
            numericRoofDormerDistanceX.QuickMode = false;
            numericRoofDormerDistanceX.ReadOnly = false;
            numericRoofDormerDistanceX.Size = new Size(136, 20);
            numericRoofDormerDistanceX.SizeButtons = new Size(20, 18);
            numericRoofDormerDistanceX.TabIndex = 11;
            numericRoofDormerDistanceX.TextAlign = HorizontalAlignment.Left;
            numericRoofDormerDistanceX.UnitID = UnitID.Centimeter;
            numericRoofDormerDistanceX.UseUnitsFromSettings = true;
            numericRoofDormerDistanceX.Value = 0M;
            numericRoofDormerDistanceX.VisibleButtons = true;
            numericRoofDormerDistanceX.VisibleIncrementButton = true;
            numericRoofDormerDistanceX.VisibleUnit = true;
            numericRoofDormerDistanceX.ValueChanged += OnNumericRoofDormerVerticalOffsetChanged;
            //
            // labelRoofDormerDistanceX
            //
            labelRoofDormerDistanceX.Location = new Point(8, 123);
            labelRoofDormerDistanceX.Name = "m_labelRoofDormerDistanceX";
            labelRoofDormerDistanceX.Size = new Size(96, 16);
            labelRoofDormerDistanceX.TabIndex = 10;
            labelRoofDormerDistanceX.Text = "Distance X";
            labelRoofDormerDistanceX.TextAlign = ContentAlignment.MiddleRight;
            //
            // numericRoofDormerWidth
            //
            numericRoofDormerWidth.BackColor = Color.White;
            numericRoofDormerWidth.BorderStyle = BorderStyle.Fixed3D;
            numericRoofDormerWidth.DecimalPlaces = 1;
            numericRoofDormerWidth.Empty = false;
            numericRoofDormerWidth.Increment = 10M;
            numericRoofDormerWidth.IncrementImperial = 4M;
            numericRoofDormerWidth.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            numericRoofDormerWidth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericRoofDormerWidth.Location = new Point(112, 8);
            numericRoofDormerWidth.Maximum = 10000M;
            numericRoofDormerWidth.MeasurementSystem = MeasurementSystem.Metric;
            numericRoofDormerWidth.Minimum = 200M;
            numericRoofDormerWidth.MinimumSize = new Size(0, 20);
            numericRoofDormerWidth.Name = "m_numericRoofDormerWidth";
            numericRoofDormerWidth.QuickMode = false;
            numericRoofDormerWidth.ReadOnly = false;
            numericRoofDormerWidth.Size = new Size(136, 20);
            numericRoofDormerWidth.SizeButtons = new Size(20, 18);
            numericRoofDormerWidth.TabIndex = 3;
            numericRoofDormerWidth.TextAlign = HorizontalAlignment.Left;
            numericRoofDormerWidth.UnitID = UnitID.Centimeter;
            numericRoofDormerWidth.UseUnitsFromSettings = true;
            numericRoofDormerWidth.Value = 100M;
            numericRoofDormerWidth.VisibleButtons = true;
            numericRoofDormerWidth.VisibleIncrementButton = true;
            numericRoofDormerWidth.VisibleUnit = true;
            numericRoofDormerWidth.ValueChanged += OnNumericRoofDormerWidth;
            //
            // labelRoofDormerWidth
            //
            labelRoofDormerWidth.Location = new Point(8, 11);
            labelRoofDormerWidth.Name = "m_labelRoofDormerWidth";
            labelRoofDormerWidth.Size = new Size(96, 16);
            labelRoofDormerWidth.TabIndex = 2;
            labelRoofDormerWidth.Text = "Width";
            labelRoofDormerWidth.TextAlign = ContentAlignment.MiddleRight;
            //
            // numericRoofDormerWallAngle
            //
            numericRoofDormerWallAngle.BackColor = Color.White;
            numericRoofDormerWallAngle.BorderStyle = BorderStyle.Fixed3D;
            numericRoofDormerWallAngle.DecimalPlaces = 1;
            numericRoofDormerWallAngle.Empty = false;
            numericRoofDormerWallAngle.Increment = 10M;
            numericRoofDormerWallAngle.IncrementImperial = 10M;
            numericRoofDormerWallAngle.ListIncrement = new decimal[] { 1M, 5M, 10M, 30M, 45M, 90M };
            numericRoofDormerWallAngle.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericRoofDormerWallAngle.Location = new Point(112, 92);
            numericRoofDormerWallAngle.Maximum = 50M;
            numericRoofDormerWallAngle.MeasurementSystem = MeasurementSystem.Metric;
            numericRoofDormerWallAngle.Minimum = -50M;
            numericRoofDormerWallAngle.MinimumSize = new Size(0, 20);
            numericRoofDormerWallAngle.Name = "m_numericRoofDormerAngle";
            numericRoofDormerWallAngle.QuickMode = false;
            numericRoofDormerWallAngle.ReadOnly = false;
            numericRoofDormerWallAngle.Size = new Size(136, 20);
            numericRoofDormerWallAngle.SizeButtons = new Size(20, 18);
            numericRoofDormerWallAngle.TabIndex = 9;
            numericRoofDormerWallAngle.TextAlign = HorizontalAlignment.Left;
            numericRoofDormerWallAngle.UnitID = UnitID.Centimeter;
            numericRoofDormerWallAngle.UseUnitsFromSettings = false;
            numericRoofDormerWallAngle.Value = 0M;
            numericRoofDormerWallAngle.VisibleButtons = true;
            numericRoofDormerWallAngle.VisibleIncrementButton = true;
            numericRoofDormerWallAngle.VisibleUnit = false;
            numericRoofDormerWallAngle.ValueChanged += OnNumericRoofDormerAngle;
            //
            // labelRoofDormerWallAngle
            //
            labelRoofDormerWallAngle.Location = new Point(8, 95);
            labelRoofDormerWallAngle.Name = "m_labelRoofDormerWallAngle";
            labelRoofDormerWallAngle.Size = new Size(96, 16);
            labelRoofDormerWallAngle.TabIndex = 8;
            labelRoofDormerWallAngle.Text = "Angle";
            labelRoofDormerWallAngle.TextAlign = ContentAlignment.MiddleRight;
            //
            // dormerHeightNumeric
            //
            dormerHeightNumeric.BackColor = Color.White;
            dormerHeightNumeric.BorderStyle = BorderStyle.Fixed3D;
            dormerHeightNumeric.DecimalPlaces = 1;
            dormerHeightNumeric.Empty = false;
            dormerHeightNumeric.Increment = 10M;
            dormerHeightNumeric.IncrementImperial = 4M;
            dormerHeightNumeric.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            dormerHeightNumeric.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            dormerHeightNumeric.Location = new Point(112, 36);
            dormerHeightNumeric.Maximum = 10000M;
            dormerHeightNumeric.MeasurementSystem = MeasurementSystem.Metric;
            dormerHeightNumeric.Minimum = 300M;
            dormerHeightNumeric.MinimumSize = new Size(0, 20);
            dormerHeightNumeric.Name = "m_numericRoofDormerHeight";
            dormerHeightNumeric.QuickMode = false;
            dormerHeightNumeric.ReadOnly = false;
            dormerHeightNumeric.Size = new Size(136, 20);
            dormerHeightNumeric.SizeButtons = new Size(20, 18);
            dormerHeightNumeric.TabIndex = 5;
            dormerHeightNumeric.TextAlign = HorizontalAlignment.Left;
            dormerHeightNumeric.UnitID = UnitID.Centimeter;
            dormerHeightNumeric.UseUnitsFromSettings = true;
            dormerHeightNumeric.Value = 100M;
            dormerHeightNumeric.VisibleButtons = true;
            dormerHeightNumeric.VisibleIncrementButton = true;
            dormerHeightNumeric.VisibleUnit = true;
            dormerHeightNumeric.ValueChanged += OnNumericRoofDormerHeight;
            //
            // dormerHeightLabel
            //
            dormerHeightLabel.Location = new Point(8, 39);
            dormerHeightLabel.Name = "m_labelRoofDormerHeight";
            dormerHeightLabel.Size = new Size(96, 16);
            dormerHeightLabel.TabIndex = 4;
            dormerHeightLabel.Text = "Height";
            dormerHeightLabel.TextAlign = ContentAlignment.MiddleRight;
            //
            // numericHeight
            //
            numericHeight.BackColor = Color.White;
            numericHeight.BorderStyle = BorderStyle.Fixed3D;
            numericHeight.DecimalPlaces = 1;
            numericHeight.Empty = false;
            numericHeight.Increment = 10M;
            numericHeight.IncrementImperial = 4M;
            numericHeight.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            numericHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericHeight.Location = new Point(111, 64);
            numericHeight.Maximum = 10000M;
            numericHeight.MeasurementSystem = MeasurementSystem.Metric;
            numericHeight.Minimum = 1M;
            numericHeight.MinimumSize = new Size(0, 20);
            numericHeight.Name = "m_numericHeight";
            numericHeight.QuickMode = false;
            numericHeight.ReadOnly = false;
            numericHeight.Size = new Size(136, 20);
            numericHeight.SizeButtons = new Size(20, 18);
            numericHeight.TabIndex = 6;
            numericHeight.TextAlign = HorizontalAlignment.Left;
            numericHeight.UnitID = UnitID.Centimeter;
            numericHeight.UseUnitsFromSettings = true;
            numericHeight.Value = 1M;
            numericHeight.VisibleButtons = true;
            numericHeight.VisibleIncrementButton = true;
            numericHeight.VisibleUnit = true;
            numericHeight.ValueChanged += OnNumericRoofDormerHeightValueChanged;
            //
            // numericRoofDormerWallThickness
            //
            numericRoofDormerWallThickness.BackColor = Color.White;
            numericRoofDormerWallThickness.BorderStyle = BorderStyle.Fixed3D;
            numericRoofDormerWallThickness.DecimalPlaces = 1;
            numericRoofDormerWallThickness.Empty = false;
            numericRoofDormerWallThickness.Increment = 10M;
            numericRoofDormerWallThickness.IncrementImperial = 4M;
            numericRoofDormerWallThickness.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            numericRoofDormerWallThickness.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericRoofDormerWallThickness.Location = new Point(112, 64);
            numericRoofDormerWallThickness.Maximum = 2000M;
            numericRoofDormerWallThickness.MeasurementSystem = MeasurementSystem.Metric;
            numericRoofDormerWallThickness.Minimum = 10M;
            numericRoofDormerWallThickness.MinimumSize = new Size(0, 20);
            numericRoofDormerWallThickness.Name = "m_numericRoofDormerWallThickness";
            numericRoofDormerWallThickness.QuickMode = false;
            numericRoofDormerWallThickness.ReadOnly = false;
            numericRoofDormerWallThickness.Size = new Size(136, 20);
            numericRoofDormerWallThickness.SizeButtons = new Size(20, 18);
            numericRoofDormerWallThickness.TabIndex = 7;
            numericRoofDormerWallThickness.TextAlign = HorizontalAlignment.Left;
            numericRoofDormerWallThickness.UnitID = UnitID.Centimeter;
            numericRoofDormerWallThickness.UseUnitsFromSettings = true;
            numericRoofDormerWallThickness.Value = 10M;
            numericRoofDormerWallThickness.VisibleButtons = true;
            numericRoofDormerWallThickness.VisibleIncrementButton = true;
            numericRoofDormerWallThickness.VisibleUnit = true;
            numericRoofDormerWallThickness.ValueChanged += OnNumericRoofDormerWallThicknessValueChanged;
            //
            // labelRoofDormerWallThickness
            //
            labelRoofDormerWallThickness.BackColor = Color.Transparent;
            labelRoofDormerWallThickness.Location = new Point(8, 59);
            labelRoofDormerWallThickness.Name = "m_labelRoofDormerMountingWallThickness1";
            labelRoofDormerWallThickness.Size = new Size(96, 32);
            labelRoofDormerWallThickness.TabIndex = 6;
            labelRoofDormerWallThickness.Text = "Wall thickness";
            labelRoofDormerWallThickness.TextAlign = ContentAlignment.MiddleRight;
            //
            // labelHeight
            //
            labelHeight.Location = new Point(7, 67);
            labelHeight.Name = "m_labelHeight";
            labelHeight.Size = new Size(96, 16);
            labelHeight.TabIndex = 7;
            labelHeight.Text = "Height";
            labelHeight.TextAlign = ContentAlignment.MiddleRight;
            //
            // numericThickness
            //
            numericThickness.BackColor = Color.White;
            numericThickness.BorderStyle = BorderStyle.Fixed3D;
            numericThickness.DecimalPlaces = 1;
            numericThickness.Empty = false;
            numericThickness.Increment = 10M;
            numericThickness.IncrementImperial = 4M;
            numericThickness.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            numericThickness.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericThickness.Location = new Point(111, 36);
            numericThickness.Maximum = 10000M;
            numericThickness.MeasurementSystem = MeasurementSystem.Metric;
            numericThickness.Minimum = 1M;
            numericThickness.MinimumSize = new Size(0, 20);
            numericThickness.Name = "m_numericThickness";
            numericThickness.QuickMode = false;
            numericThickness.ReadOnly = false;
            numericThickness.Size = new Size(136, 20);
            numericThickness.SizeButtons = new Size(20, 18);
            numericThickness.TabIndex = 4;
            numericThickness.TextAlign = HorizontalAlignment.Left;
            numericThickness.UnitID = UnitID.Centimeter;
            numericThickness.UseUnitsFromSettings = true;
            numericThickness.Value = 1M;
            numericThickness.VisibleButtons = true;
            numericThickness.VisibleIncrementButton = true;
            numericThickness.VisibleUnit = true;
            numericThickness.ValueChanged += OnNumericRoofDormerThicknessValueChanged;
            //
            // labelThickness
            //
            labelThickness.Location = new Point(7, 39);
            labelThickness.Name = "m_labelThickness";
            labelThickness.Size = new Size(96, 16);
            labelThickness.TabIndex = 5;
            labelThickness.Text = "Thickness";
            labelThickness.TextAlign = ContentAlignment.MiddleRight;
            //
            // numericWidth
            //
            numericWidth.BackColor = Color.White;
            numericWidth.BorderStyle = BorderStyle.Fixed3D;
            numericWidth.DecimalPlaces = 1;
            numericWidth.Empty = false;
            numericWidth.Increment = 10M;
            numericWidth.IncrementImperial = 4M;
            numericWidth.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            numericWidth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            numericWidth.Location = new Point(111, 8);
            numericWidth.Maximum = 10000M;
            numericWidth.MeasurementSystem = MeasurementSystem.Metric;
            numericWidth.Minimum = 1M;
            numericWidth.MinimumSize = new Size(0, 20);
            numericWidth.Name = "m_numericWidth";
            numericWidth.QuickMode = false;
            numericWidth.ReadOnly = false;
            numericWidth.Size = new Size(136, 20);
            numericWidth.SizeButtons = new Size(20, 18);
            numericWidth.TabIndex = 2;
            numericWidth.TextAlign = HorizontalAlignment.Left;
            numericWidth.UnitID = UnitID.Centimeter;
            numericWidth.UseUnitsFromSettings = true;
            numericWidth.Value = 1M;
            numericWidth.VisibleButtons = true;
            numericWidth.VisibleIncrementButton = true;
            numericWidth.VisibleUnit = true;
            numericWidth.ValueChanged += OnNumericRoofDormerWidthValueChanged;
            //
            // labelWidth
            //
            labelWidth.Location = new Point(7, 11);
            labelWidth.Name = "m_labelWidth";
            labelWidth.Size = new Size(96, 16);
            labelWidth.TabIndex = 3;
            labelWidth.Text = "Width";
            labelWidth.TextAlign = ContentAlignment.MiddleRight;
            //
            // listButtonsPanel
            //
            listButtonsPanel.BackColor = Color.FromArgb(250, 250, 250);
            listButtonsPanel.BoldHeader = true;
            listButtonsPanel.BottomBorderImage = null;
            listButtonsPanel.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            listButtonsPanel.Controls.Add(buttonClearRoof);
            listButtonsPanel.Controls.Add(buttonDelete);
            listButtonsPanel.Dock = DockStyle.Top;
            listButtonsPanel.DrawLeftLine = true;
            listButtonsPanel.Location = new Point(0, 289);
            listButtonsPanel.LayoutMode = LayoutModes.List;
            listButtonsPanel.Name = "m_listButtonsPanel";
            listButtonsPanel.Padding = new Padding(1, 10, 0, 0);
            listButtonsPanel.Size = new Size(300, 100);
            listButtonsPanel.TabIndex = 20;
            listButtonsPanel.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            //
            // buttonToolsPanel
            //
            buttonToolsPanel.BackColor = Color.FromArgb(250, 250, 250);
            buttonToolsPanel.BoldHeader = true;
            buttonToolsPanel.BottomBorderImage = null;
            buttonToolsPanel.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            buttonToolsPanel.Controls.Add(buttonRoofCornerTriangular);
            buttonToolsPanel.Controls.Add(buttonRoofCorner);
            buttonToolsPanel.Controls.Add(buttonRoofDelimeter);
            buttonToolsPanel.Controls.Add(buttonRoofBevel);
            buttonToolsPanel.Dock = DockStyle.Top;
            buttonToolsPanel.DrawLeftLine = true;
            buttonToolsPanel.LayoutMode = LayoutModes.Tiles;
            buttonToolsPanel.Location = new Point(0, 10);
            buttonToolsPanel.Name = "m_toolButtonsPanel";
            buttonToolsPanel.Padding = new Padding(1, 10, 0, 0);
            buttonToolsPanel.Size = new Size(300, 188);
            buttonToolsPanel.TabIndex = 20;
            buttonToolsPanel.TabStop = false;
            buttonToolsPanel.TopBorderImage = null;
            buttonToolsPanel.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            //
            // RoofPropertyTabPage
            //
            AutoScroll = true;
            Controls.Add(listButtonsPanel);
            Controls.Add(groupBoxRoofProperty);
            Controls.Add(buttonToolsPanel);
            Name = "RoofTabPage";
            Padding = new Padding(0, 10, 0, 0);
            Size = new Size(300, 580);
            Controls.SetChildIndex(buttonToolsPanel, 0);
            Controls.SetChildIndex(groupBoxRoofProperty, 0);
            Controls.SetChildIndex(listButtonsPanel, 0);
            groupBoxRoofProperty.ResumeLayout(false);
            panelRoofDormerProperties.ResumeLayout(false);
            panelRoofBevelProperties.ResumeLayout(false);
            listButtonsPanel.ResumeLayout(false);
            buttonToolsPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #region Public Members

        /// <summary>
        /// Called when the container of the panel wants to update controls.
        /// </summary>
        protected override void OnUpdateControls()
        {
            // The delete button needs a selection. Clear is enabled when any wall on the level has
            // an available bevel or when a corner mural is selected.
            base.OnUpdateControls();

            // Delete button
            buttonDelete.Enabled = Get.CurRoofUIElement != null;

            // Clear roof button
            buttonClearRoof.Enabled = IsActiveDormer(Get.CurLevel) || Get.CurRoofUIElement is RoofCornerMural;

            #region Roof group

            // There are four cases: no selection, a bevel, a dormer built by
            // RoofDelimiterConstructor, and a corner mural. A dormer with any other constructor
            // matches none of them, so the fields keep their previous contents.
            if (Get.CurRoofUIElement == null)
            {
                ClearControls();
            }
            else if (Get.CurRoofUIElement is RoofBevel) // Roof bevel element is selected
            {
                // Visibility
                panelRoofBevelProperties.Visible = false;
                // Both overlay panels are hidden so the bevel fields placed directly in the group
                // box show through.
                panelRoofDormerProperties.Visible = false;

                // Text
                groupBoxRoofProperty.Text = LevelStrings.ROOF_PROPERTIES;

                // Values
                numericRoofBevelMountingHeight.SetValue(Get.CurRoofBevel.MountingHeight);
                // The angle control accepts 10 to 89 and the depth controls 10 to 10000. The
                // control's range governs what a user can enter from here.
                numericRoofBevelAngle.SetValue(Get.CurRoofBevel.Angle);
                numericRoofBevelDepth.SetValue(Get.CurRoofBevel.Depth);
                numericRoofBevelDepth2.SetValue(Get.CurRoofBevel.Depth2);
                textPrevNextRoofBevel.Text = Get.CurRoofBevel.Name;
                textPrevNextRoofBevel.ButtonNextDescription = LevelStrings.NEXT;
                textPrevNextRoofBevel.ButtonPrevDescription = LevelStrings.PREVIOUS;
                buttonDelete.Description = LevelStrings.DELETE_ROOF_BEVEL;
            }
            else if (Get.CurRoofUIElement is RoofDormer && ((Get.CurRoofUIElement as RoofDormer).Constructor is RoofDelimiterConstructor)) // Roof dormer element is selected
            {
                // Visibility
                panelRoofDormerProperties.Visible = true;
                panelRoofBevelProperties.Visible = false;

                // Text
                groupBoxRoofProperty.Text = LevelStrings.ROOF_DELIMETER_PROPERTIES;

                // This panel sits over the bevel numerics at the same coordinates, so it is
                // brought to the front to receive input and paint on top.
                panelRoofDormerProperties.BringToFront();
                textPrevNextRoofBevel.Text = Get.GetObjectName(Get.CurRoofUIElement);

                buttonDelete.Description = LevelStrings.DELETE_ROOF_DELIMETER;

                // Dormer ranges set in the designer: width from 200, height from 300, wall
                // thickness 10 to 2000, angle -50 to 50.
                numericRoofDormerWidth.SetValue(Get.CurRoofDormer.Width);
                dormerHeightNumeric.SetValue(Get.CurRoofDormer.Height);
                numericRoofDormerWallThickness.SetValue(Get.CurRoofDormer.Thickness);
                numericRoofDormerWallAngle.SetValue(Get.CurRoofDormer.Angle);
                numericRoofDormerDistanceX.SetValue(Get.CurRoofDormer.DistanceX);
                numericRoofDormerMountingHeight.SetValue(Get.CurRoofDormer.MountingHeight);
            }
            else if (Get.CurRoofUIElement is RoofCornerMural) // Roof corner element is selected
            {
                // Visibility
                panelRoofBevelProperties.Visible = true;
                panelRoofDormerProperties.Visible = false;

                // Text
                groupBoxRoofProperty.Text = LevelStrings.ROOF_CORNER_PROPERTIES;

                // The panel named for bevels holds the corner width, thickness and height fields,
                // and it is raised here for the same overlap reason.
                panelRoofBevelProperties.BringToFront();
                textPrevNextRoofBevel.Text = Get.GetObjectName(Get.CurRoofUIElement);

                buttonDelete.Description = LevelStrings.DELETE_ROOF_CORNER_MURAL;

                // The second argument is true exactly when the element reports it cannot change
                // width or thickness. Height is passed without that flag.
                numericWidth.SetValue(((Priteza.Datamodel.Architect.RoomElement)Get.CurRoofUIElement).Width, !((Priteza.Datamodel.Architect.RoomElement)Get.CurRoofUIElement).CanModifyWidth);
                numericThickness.SetValue(((Priteza.Datamodel.Architect.RoomElement)Get.CurRoofUIElement).Thickness, !((Priteza.Datamodel.Architect.RoomElement)Get.CurRoofUIElement).CanModifyThickness);
                numericHeight.SetValue(((Priteza.Datamodel.Architect.RoomElement)Get.CurRoofUIElement).Height);

            }

            #endregion

            #region Mural group

            // Bevel and corner tools need a current room and the 2D view. The delimiter tool only
            // needs the view not to be 3D, plus an available bevel on the current wall.
            bool isAvailable = Get.CurRoom != null;

            buttonRoofBevel.Enabled = ((Get.UIManager.ViewMode == ViewModes._2D) & isAvailable);
            buttonRoofCorner.Enabled = buttonRoofBevel.Enabled;
            buttonRoofCornerTriangular.Enabled = buttonRoofBevel.Enabled;

            bool is3D = Get.UIManager.ViewMode == ViewModes._3D;
            bool isRoofAvaiable = Get.CurWall?.RoofBevel != null && Get.CurWall.RoofBevel.IsAvailable;

            buttonRoofDelimeter.Enabled = !is3D && isRoofAvaiable;


            #endregion

        }

        /// <summary>
        /// Returns true as soon as any wall on the level has an available roof bevel, and false for
        /// a level with no walls.
        /// </summary>
        bool IsActiveDormer(Level level)
        {
            foreach (Wall wall in level.Walls)
            { 
                if (wall.RoofBevel.IsAvailable)
                    return true;
            }

            return false;
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// The first icon load is wrapped so that a failure is reported instead of stopping
        /// initialization. The icons are reloaded on every skin theme change.
        /// </summary>
        protected override void InitializeControl()
        {
            base.InitializeControl();
            // Events
            try
            {
                ResetButtonIcons();
            }
            catch (Exception exc)
            {
                ErrorManager.Report("RoofTabPage::InitializeControl", string.Empty, exc, string.Empty, true);
            }
            Get.SkinManager.SkinThemeChanged += delegate {
                ResetButtonIcons();
            };
        }

        /// <summary>
        /// Tool buttons get icon IDs that the panel's UpdateButtonIcons call resolves. The list
        /// buttons get their icons from the skin manager directly, at size 24.
        /// </summary>
        void ResetButtonIcons()
        {
            buttonRoofBevel.IconID = "LevelEditor\\Roof.ico";
            buttonRoofCorner.IconID = "LevelEditor\\RoofCorner.ico";
            buttonRoofCornerTriangular.IconID = "LevelEditor\\RoofCornerTrianqular.ico";
            buttonRoofDelimeter.IconID = "LevelEditor\\Roof_Delimiter.ico";
            buttonToolsPanel.UpdateButtonIcons();

            // Delete Roof Bevel button
            buttonDelete.Icon = Get.SkinManager.GetIconById("Main\\iDelete.ico", 24);

            // Clear Roof button
            buttonClearRoof.Icon = Get.SkinManager.GetIconById("Main\\Clear.ico", 24);

        }

        /// <summary>
        /// Only the bevel and dormer fields are reset, to NaN. The corner fields keep their values
        /// but are hidden with their panel.
        /// </summary>
        void ClearControls()
        {
            // Visibility
            panelRoofBevelProperties.Visible = false;
            panelRoofDormerProperties.Visible = false;

            // Text
            groupBoxRoofProperty.Text = LevelStrings.ROOF_PROPERTIES;

            // Values
            DoubleEx e = DoubleEx.NaN;
            numericRoofBevelMountingHeight.SetValue(e);
            numericRoofBevelAngle.SetValue(e);
            numericRoofBevelDepth.SetValue(e);
            numericRoofBevelDepth2.SetValue(e);
            textPrevNextRoofBevel.Text = string.Empty;

            numericRoofDormerWidth.SetValue(e);
            dormerHeightNumeric.SetValue(e);
            numericRoofDormerWallThickness.SetValue(e);
            numericRoofDormerWallAngle.SetValue(e);
            numericRoofDormerDistanceX.SetValue(e);
            numericRoofDormerMountingHeight.SetValue(e);
        }

        /// <summary>
        /// Walls, corner murals, bevels and dormers request a custom refresh, and anything else
        /// none. Bevels on regeneration or rename, and delimiter dormers on rename, are also made
        /// the current roof element again.
        /// </summary>
        public override PanelRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            if (obj is Wall)
            {
                return PanelRefreshTypes.Custom;
            }
            else if (obj is RoofCornerMural)
            {
                return PanelRefreshTypes.Custom;
            }
            else if (obj is RoofBevel)
            {
                if (aspect == ChangeAspect.Regeneration ||
                    aspect == ChangeAspect.ObjectName)
                {
                    Get.CurRoofUIElement = (RoofBevel)obj;
                }
                return PanelRefreshTypes.Custom;
            }
            else if (obj is RoofDormer)
            {
                RoofDormer roofDormer = (RoofDormer)obj;
                if (aspect == ChangeAspect.ObjectName &&
                    IsActiveDormer(roofDormer))
                {
                    Get.CurRoofUIElement = roofDormer;
                }
                return PanelRefreshTypes.Custom;
            }
            return PanelRefreshTypes.None;
        }

        /// <summary>
        /// Each bevel field handler does nothing while EditProtection is set. Otherwise it assigns
        /// the value straight to the current bevel's property, without going through a command.
        /// </summary>
        void OnNumericRoofBevelMountingHeightValueChanged(object sender, EventArgs e)
        {
            if (EditProtection)
                return;
            Get.CurRoofBevel.MountingHeight = numericRoofBevelMountingHeight.GetValue();
        }

        void OnNumericRoofBevelAngleValueChanged(object sender, EventArgs e)
        {
            if (EditProtection)
                return;
            Get.CurRoofBevel.Angle = numericRoofBevelAngle.GetValue();
        }

        void OnNumericRoofBevelDepthValueChanged(object sender, EventArgs e)
        {
            if (EditProtection)
                return;
            Get.CurRoofBevel.Depth = numericRoofBevelDepth.GetValue();
        }

        void OnNumericRoofBevelDepth2ValueChanged(object sender, EventArgs e)
        {
            if (EditProtection)
                return;
            Get.CurRoofBevel.Depth2 = numericRoofBevelDepth2.GetValue();
        }

        /// <summary>
        /// A corner mural is removed through a command, and a delimiter dormer only when it is also
        /// the current dormer. Any other selection, a bevel included, goes to RemoveRoofBevel.
        /// </summary>
        void buttonRoofDelete_Click(object sender, EventArgs e)
        {
            if (Get.CurRoofUIElement is RoofCornerMural)
                new global::ApertureCommands.RemoveMuralCommand((RoofCornerMural)Get.CurRoofUIElement).Invoke(true);
            else if (Get.CurRoofUIElement is RoofDormer)
            {
                RoofDormer roofDormer = (RoofDormer)Get.CurRoofUIElement;
                if (roofDormer.Constructor is RoofDelimiterConstructor)
                {
                    if (roofDormer == Get.CurRoofDormer)
                        global::ApertureCommands.ApertureUtilities.DeleteCurrentRoofDormer();
                }
            }
            else
                global::ApertureCommands.ApertureUtilities.RemoveRoofBevel();
        }

        /// <summary>
        /// Previous and next only call plan navigation. The resulting selection change then comes
        /// back through the model events.
        /// </summary>
        void OnRoofPrevButtonClick(object sender, EventArgs e)
        {
            global::ApertureCommands.PlanNavigation.PreviousRoof();
        }

        void OnRoofNextButtonClick(object sender, EventArgs e)
        {
            global::ApertureCommands.PlanNavigation.NextRoof();
        }

        /// <summary>
        /// Clears roof bevels, the same condition that enables this button in OnUpdateControls.
        /// </summary>
        void buttonClearRoof_Click(object sender, EventArgs e)
        {
            global::ApertureCommands.ApertureUtilities.ClearRoofBevels();
        }

        /// <summary>
        /// The corner mural fields go through set commands invoked with true. The selection is cast
        /// with as, so anything other than a RoofCornerMural is passed as null.
        /// </summary>
        void OnNumericRoofDormerWidthValueChanged(object sender, EventArgs e)
        {
            new global::ApertureCommands.SetWidthCommand(CommandsStrings.SET_ELEMENT_WIDTH, (Priteza.Datamodel.Architect.RoomElement)(Get.CurRoofUIElement as RoofCornerMural), numericWidth.GetValue()).Invoke(true);
        }

        void OnNumericRoofDormerThicknessValueChanged(object sender, EventArgs e)
        {
            new global::ApertureCommands.SetThicknessCommand(CommandsStrings.SET_ELEMENT_THICKNESS, (Priteza.Datamodel.Architect.RoomElement)(Get.CurRoofUIElement as RoofCornerMural), numericThickness.GetValue()).Invoke(true);
        }

        void OnNumericRoofDormerHeightValueChanged(object sender, EventArgs e)
        {
            new global::ApertureCommands.SetHeightCommand(CommandsStrings.SET_ELEMENT_HEIGHT, (Priteza.Datamodel.Architect.RoomElement)(Get.CurRoofUIElement as RoofCornerMural), numericHeight.GetValue()).Invoke(true);
        }


        // Roof dormers
        void OnNumericRoofDormerUpMountingHeight(object sender, EventArgs e)
        {
            // Mounting height, angle, height and wall thickness are assigned directly to the
            // current dormer, while width and offset go through ApertureEditor2.
            if (EditProtection)
                return;

            Get.CurRoofDormer.MountingHeight = numericRoofDormerMountingHeight.GetValue();
        }

        void OnNumericRoofDormerVerticalOffsetChanged(object sender, EventArgs e)
        {
            if (EditProtection)
                return;

            double verticalOffset = numericRoofDormerDistanceX.GetValue();
            // The offset goes through the dormer command, with undo.
            ApertureEditor2.SetRoofDormerDistanceX(verticalOffset);
        }

        void OnNumericRoofDormerWidth(object sender, EventArgs e)
        {
            if (EditProtection)
                return;

            // The width control's minimum is 200, so smaller values never reach this call from the
            // UI.
            double width = numericRoofDormerWidth.GetValue();
            // Same routing as the offset.
            ApertureEditor2.SetRoofDormerWidth(width);
        }

        void OnNumericRoofDormerAngle(object sender, EventArgs e)
        {
            if (EditProtection)
                return;

            Get.CurRoofDormer.Angle = numericRoofDormerWallAngle.GetValue();
        }

        void OnNumericRoofDormerHeight(object sender, EventArgs e)
        {
            if (EditProtection)
                return;

            Get.CurRoofDormer.Height = dormerHeightNumeric.GetValue();
        }

        void OnNumericRoofDormerWallThicknessValueChanged(object sender, EventArgs e)
        {
            if (EditProtection)
                return;

            Get.CurRoofDormer.Thickness = numericRoofDormerWallThickness.GetValue();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The wall, dormer and mural last handled by the change handlers. They let a repeated
        /// notification for the same object return early without changing the selection.
        /// </summary>
        Priteza.Datamodel.Architect.Wall wall;
        RoofDormer _roofDormer;
        Mural _mural;

        /// <summary>
        /// Drops a stale selection: a bevel with no wall or no longer available, a dormer with no
        /// room, or any other element whose Room is null. Each change handler runs this first.
        /// </summary>
        private void UpdateCurrentRoofUIElement()
        {
            if (Get.CurRoofUIElement == null)
                return;

            RoofBevel roofBevel = Get.CurRoofUIElement as RoofBevel;
            if (roofBevel != null)
            {
                if (roofBevel.Wall == null || !roofBevel.IsAvailable)
                    Get.CurRoofUIElement = null;
                return;
            }

            RoofDormer roofDormer = Get.CurRoofUIElement as RoofDormer;
            if (roofDormer != null)
            {
                if (roofDormer.Room == null)
                    Get.CurRoofUIElement = null;
            }
            else if (((Priteza.Datamodel.Architect.RoomElement)Get.CurRoofUIElement).Room == null)
                Get.CurRoofUIElement = null;
        }

        /// <summary>
        /// True only for a RoofDormer whose Constructor is a RoofDelimiterConstructor. A null or
        /// non-dormer element gives false through the null-conditional.
        /// </summary>
        private bool IsActiveDormer(Construction element)
        {
            RoofDormer roofDormer = element as RoofDormer;
            return roofDormer?.Constructor is RoofDelimiterConstructor;
        }

        /// <summary>
        /// Runs on wall changes. If the wall is the one already handled, only the staleness check
        /// applies. Otherwise it selects the new wall's available bevel or drops a bevel selection,
        /// leaving dormer and corner selections as they are, then asks for a UI update.
        /// </summary>
        private void ClearCurrentRoofUIElement()
        {
            UpdateCurrentRoofUIElement();

            if (Get.CurWall == wall)
                return;
            wall = Get.CurWall;
            RoofBevel roofBevel = (Get.CurWall == null) ? null : Get.CurWall.RoofBevel;

            if (roofBevel != null && roofBevel.IsAvailable)
                Get.CurRoofUIElement = Get.CurWall.RoofBevel;
            else if (Get.CurRoofUIElement is RoofBevel)
                Get.CurRoofUIElement = null;
            Updator.InvokeUpdate();
        }

        private void OnRoofDormerChanged()
        {
            UpdateCurrentRoofUIElement();
            // Resetting the cache means that when the same dormer is chosen again after a
            // deselection, the checks below run for it again.
            if ((Get.CurRoofDormer == null))
            {
                _roofDormer = null;
                return;
            }

            if (Get.CurRoofUIElement == Get.CurRoofDormer)
                return;

            if (_roofDormer == Get.CurRoofDormer)
                return;

            _roofDormer = Get.CurRoofDormer;
            // A delimiter is selected only when its bevel's wall is the current wall. For example,
            // choosing a delimiter on wall B while wall A is current leaves the roof selection
            // alone, unless the selection is a delimiter, which is then cleared below.
            if (IsActiveDormer(Get.CurRoofDormer) && (Get.CurRoofDormer.RoofBevel.Wall == Get.CurWall))
            {
                Get.CurRoofUIElement = Get.CurRoofDormer;
                return;
            }
            if (Get.CurRoofUIElement is RoofDormer)
            {
                RoofDormer roofDormer = (RoofDormer)Get.CurRoofUIElement;
                if (IsActiveDormer(roofDormer))
                {
                    Get.CurRoofUIElement = null;
                }
            }
        }

        /// <summary>
        /// Works like the dormer handler, but the cache is never reset on null. If the mural
        /// becomes null after a corner was handled, _mural becomes null, the null is not a corner
        /// mural, and any corner selection is cleared.
        /// </summary>
        private void OnMuralChanged()
        {
            UpdateCurrentRoofUIElement();
            if (Get.CurRoofUIElement == Get.CurMural)
                return;

            if (_mural == Get.CurMural)
                return;
            _mural = Get.CurMural;
            if (Get.CurMural is RoofCornerMural)
            {
                Get.CurRoofUIElement = Get.CurMural;
                return;
            }
            if (Get.CurRoofUIElement is RoofCornerMural)
            {
                Get.CurRoofUIElement = null;
            }
        }

        #endregion

    }
}
