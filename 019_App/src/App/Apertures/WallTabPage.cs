/*
 * Keeps a wall-property panel in step with the current wall and level, and turns panel edits into
 * wall and room operations. The constructor subscribes to document change notifications, and a
 * refresh through OnUpdateControls reads values from WallEditor into the numeric fields and
 * enables the room buttons. Value-changed handlers go the other way, writing edits back through
 * WallEditor. Every numeric handler returns early while base.EditProtection is set, which
 * OnWallKnotChanged uses so that a programmatic refresh of the angle does not write the value
 * back. In local editing mode, values come from the view's level copy, and length edits go to the
 * view instead of to WallEditor. The 90°/Free buttons both flip one shared
 * ApertureCommands.LevelEditCommand.OrthoMode flag, and OnModeChanged repaints the pair from that
 * flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.LevelEditor;
using Priteza.Datamodel.Common;
using static Priteza.Framework.Unit;
using ApertureTools;
using App.Apertures;

namespace App.Apertures
{
    public class WallTabPage : PritezaTabPage
    {
        private ToolButton quickRoomButton;
        private AdvancedTabButton orthoAngleModeButton;
        private AdvancedTabButton freeAngleModeButton;
        private ToolButton drawWallButton;
        private SeparatedGroupBox wallsGroupBox;
        public Label WallNameLabel;
        private ButtonsPanel listButtonsPanel;
        private ButtonsPanel deleteButtonsPanel;
        private ButtonsPanel toolButtonsPanel;
        public NumericUpDownEx WallAngleNumeric;
        public NumericUpDownEx WallThicknessNumeric;
        public NumericUpDownEx WallLengthNumeric;
        public Label LevelHeightLabel;
        public Label WallAngleLabel;
        public Label AngleModeLabel;
        public Label ThicknessLabel;
        public Label LengthLabel;
        public NumericUpDownEx LevelHeightNumeric;
        private AdvancedButton deleteWallButton;
        private AdvancedButton clearButton;
        private AdvancedButton closeRoomButton;
        private TextPrevNextControl wallNamePrevNext;
        public Label RadiusLabel;
        public NumericUpDownEx RadiusNumeric;
        private AdvancedButton flipHorizontalButton;
        private AdvancedButton flipVerticalButton;
        private AdvancedButton rotateCWButton;
        private AdvancedButton rotateCCWButton;
        private System.ComponentModel.IContainer components;

        public WallTabPage()
        {
            InitializeComponent();

            // Changes to the current wall or current level are handed to the base page's updater
            // rather than handled here.
            Priteza.Datamodel.Document.Updator.CurWall.Change      += base.Updator.InvokeUpdate;
            Priteza.Datamodel.Document.Updator.CurLevel.Change     += base.Updator.InvokeUpdate;
            // A change of the selected knot refreshes only the angle field, because the angle
            // shown depends on the current knot.
            Priteza.Datamodel.Document.Updator.SelWallKnot.Change  += OnWallKnotChanged;

            // Ortho-mode changes made anywhere, including from this page's own buttons, come back
            // through this event to repaint the two mode buttons.
            ApertureCommands.LevelEditCommand.ChangeOrthoModeEvent += OnModeChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls between SuspendLayout and ResumeLayout. The ranges use
        /// the four-int decimal constructor, where the fourth int carries the sign bit and the
        /// scale. For example, { 1, 0, 0, 65536 } is 1 with scale 1, which is 0.1. A fourth int of
        /// -2147483648 sets the sign, so angle spans -360 to 360 and radius -10000 to 10000. The
        /// panels are all docked Top, and the SetChildIndex calls leave toolButtonsPanel last in
        /// the collection. WinForms docks from the back of the z-order, so toolButtonsPanel ends up
        /// topmost and listButtonsPanel lowest.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            quickRoomButton = new ToolButton();
            orthoAngleModeButton = new AdvancedTabButton();
            freeAngleModeButton = new AdvancedTabButton();
            drawWallButton = new ToolButton();
            wallsGroupBox = new SeparatedGroupBox(components);
            RadiusLabel = new Label();
            RadiusNumeric = new NumericUpDownEx();
            WallNameLabel = new Label();
            WallAngleNumeric = new NumericUpDownEx();
            WallThicknessNumeric = new NumericUpDownEx();
            WallLengthNumeric = new NumericUpDownEx();
            LevelHeightLabel = new Label();
            WallAngleLabel = new Label();
            AngleModeLabel = new Label();
            ThicknessLabel = new Label();
            LengthLabel = new Label();
            LevelHeightNumeric = new NumericUpDownEx();
            wallNamePrevNext = new TextPrevNextControl();
            listButtonsPanel = new ButtonsPanel();
            deleteButtonsPanel = new ButtonsPanel();
            flipHorizontalButton = new AdvancedButton();
            flipVerticalButton = new AdvancedButton();
            rotateCWButton = new AdvancedButton();
            rotateCCWButton = new AdvancedButton();
            closeRoomButton = new AdvancedButton();
            toolButtonsPanel = new ButtonsPanel();
            deleteWallButton = new AdvancedButton();
            clearButton = new AdvancedButton();
            wallsGroupBox.SuspendLayout();
            deleteButtonsPanel.SuspendLayout();
            listButtonsPanel.SuspendLayout();
            toolButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // quickRoomButton
            //
            this.quickRoomButton.AdvancedMode = false;
            this.quickRoomButton.AutoCheck = false;
            this.quickRoomButton.AutoScaleIcon = true;
            this.quickRoomButton.BackColor = System.Drawing.Color.Transparent;
            this.quickRoomButton.BackColorGradient = System.Drawing.Color.White;
            this.quickRoomButton.BorderStyleLeft = BorderStyles.None;
            this.quickRoomButton.BorderStyleRight = BorderStyles.None;
            this.quickRoomButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.quickRoomButton.Checked = false;
            this.quickRoomButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.quickRoomButton.Description = "Select predefined room contour";
            this.quickRoomButton.DisabledIcon = null;
            this.quickRoomButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.quickRoomButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.quickRoomButton.Icon = null;
            this.quickRoomButton.IconMouseDown = null;
            this.quickRoomButton.IconMouseOver = null;
            this.quickRoomButton.IgnoreSkin = false;
            this.quickRoomButton.Location = new System.Drawing.Point(158, 0);
            this.quickRoomButton.Name = "m_buttonQuickRoom";
            this.quickRoomButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.quickRoomButton.ShowDialogIndicator = false;
            this.quickRoomButton.ShowSettingsIndicator = false;
            this.quickRoomButton.Size = new System.Drawing.Size(88, 88);
            this.quickRoomButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ButtonSmall;
            this.quickRoomButton.TabIndex = 6;
            this.quickRoomButton.Text = "Quick Room";
            this.quickRoomButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.quickRoomButton.TextAntiAlias = false;
            this.quickRoomButton.TextOffset = 0;
            this.quickRoomButton.UseVisualStyleBackColor = false;
            this.quickRoomButton.Click += new System.EventHandler(OnButtonQuickRoom_Click);
            //
            // orthoAngleModeButton
            //
            this.orthoAngleModeButton.AdvancedMode = false;
            this.orthoAngleModeButton.AutoCheck = false;
            this.orthoAngleModeButton.BackColor = System.Drawing.Color.Transparent;
            this.orthoAngleModeButton.BorderStyleLeft = BorderStyles.None;
            this.orthoAngleModeButton.BorderStyleRight = BorderStyles.None;
            this.orthoAngleModeButton.Checked = true;
            this.orthoAngleModeButton.Description = "Lock of orthogonal drawing";
            this.orthoAngleModeButton.DisabledIcon = null;
            this.orthoAngleModeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.orthoAngleModeButton.Icon = null;
            this.orthoAngleModeButton.Location = new System.Drawing.Point(112, 208);
            this.orthoAngleModeButton.Name = "m_buttonOrthoAngleMode";
            this.orthoAngleModeButton.Size = new System.Drawing.Size(67, 20);
            this.orthoAngleModeButton.TabIndex = 1;
            this.orthoAngleModeButton.Text = "90°";
            this.orthoAngleModeButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.orthoAngleModeButton.TextOffset = 0;
            this.orthoAngleModeButton.UseVisualStyleBackColor = false;
            this.orthoAngleModeButton.Click += new System.EventHandler(OnButtonAngleMode_Click);
            //
            // freeAngleModeButton
            //
            this.freeAngleModeButton.AdvancedMode = false;
            this.freeAngleModeButton.AutoCheck = false;
            this.freeAngleModeButton.BackColor = System.Drawing.Color.Transparent;
            this.freeAngleModeButton.BorderStyleLeft = BorderStyles.None;
            this.freeAngleModeButton.BorderStyleRight = BorderStyles.None;
            this.freeAngleModeButton.Checked = !this.freeAngleModeButton.Checked;
            this.freeAngleModeButton.Description = "Free drawing";
            this.freeAngleModeButton.DisabledIcon = null;
            this.freeAngleModeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.freeAngleModeButton.Icon = null;
            this.freeAngleModeButton.Location = new System.Drawing.Point(180, 208);
            this.freeAngleModeButton.Name = "m_buttonFreeAngleMode";
            this.freeAngleModeButton.Size = new System.Drawing.Size(72, 20);
            this.freeAngleModeButton.TabIndex = 1;
            this.freeAngleModeButton.Text = "Free";
            this.freeAngleModeButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.freeAngleModeButton.TextOffset = 0;
            this.freeAngleModeButton.UseVisualStyleBackColor = false;
            this.freeAngleModeButton.Click += new System.EventHandler(OnButtonAngleMode_Click);
            //
            // drawWallButton
            //
            this.drawWallButton.AdvancedMode = false;
            this.drawWallButton.AutoCheck = false;
            this.drawWallButton.AutoScaleIcon = true;
            this.drawWallButton.BackColor = System.Drawing.Color.Transparent;
            this.drawWallButton.BackColorGradient = System.Drawing.Color.White;
            this.drawWallButton.BorderStyleLeft = BorderStyles.None;
            this.drawWallButton.BorderStyleRight = BorderStyles.None;
            this.drawWallButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.drawWallButton.Checked = false;
            this.drawWallButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.drawWallButton.Description = "Draw walls";
            this.drawWallButton.DisabledIcon = null;
            this.drawWallButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.drawWallButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.drawWallButton.Icon = null;
            this.drawWallButton.IconMouseDown = null;
            this.drawWallButton.IconMouseOver = null;
            this.drawWallButton.IgnoreSkin = false;
            this.drawWallButton.Location = new System.Drawing.Point(54, 0);
            this.drawWallButton.Name = "m_buttonDrawWall";
            this.drawWallButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.drawWallButton.ShowDialogIndicator = false;
            this.drawWallButton.ShowSettingsIndicator = false;
            this.drawWallButton.Size = new System.Drawing.Size(88, 88);
            this.drawWallButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ButtonSmall;
            this.drawWallButton.TabIndex = 0;
            this.drawWallButton.Text = "Draw Walls";
            this.drawWallButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.drawWallButton.TextAntiAlias = false;
            this.drawWallButton.TextOffset = 0;
            this.drawWallButton.ToolType = ToolTypes.Wall;
            this.drawWallButton.UseVisualStyleBackColor = false;
            //
            // wallsGroupBox
            //
            this.wallsGroupBox.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.wallsGroupBox.BoldHeader = true;
            this.wallsGroupBox.BottomBorderImage = null;
            this.wallsGroupBox.BottomBorderType = SeparatedGroupBoxBorderTypes.ExtendedWidth;
            this.wallsGroupBox.Controls.Add(this.RadiusLabel);
            this.wallsGroupBox.Controls.Add(this.RadiusNumeric);
            this.wallsGroupBox.Controls.Add(this.WallNameLabel);
            this.wallsGroupBox.Controls.Add(this.WallAngleNumeric);
            this.wallsGroupBox.Controls.Add(this.WallThicknessNumeric);
            this.wallsGroupBox.Controls.Add(this.WallLengthNumeric);
            this.wallsGroupBox.Controls.Add(this.LevelHeightLabel);
            this.wallsGroupBox.Controls.Add(this.WallAngleLabel);
            this.wallsGroupBox.Controls.Add(this.AngleModeLabel);
            this.wallsGroupBox.Controls.Add(this.ThicknessLabel);
            this.wallsGroupBox.Controls.Add(this.LengthLabel);
            this.wallsGroupBox.Controls.Add(this.LevelHeightNumeric);
            this.wallsGroupBox.Controls.Add(this.wallNamePrevNext);
            this.wallsGroupBox.Controls.Add(this.orthoAngleModeButton);
            this.wallsGroupBox.Controls.Add(this.freeAngleModeButton);
            this.wallsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.wallsGroupBox.DrawLeftLine = true;
            this.wallsGroupBox.Location = new System.Drawing.Point(0, 108);
            this.wallsGroupBox.Name = "m_groupBoxWalls";
            this.wallsGroupBox.Size = new System.Drawing.Size(235, 240);
            this.wallsGroupBox.TabIndex = 3;
            this.wallsGroupBox.TabStop = false;
            this.wallsGroupBox.Text = "Wall Properties";
            this.wallsGroupBox.TopBorderImage = null;
            this.wallsGroupBox.TopBorderType = SeparatedGroupBoxBorderTypes.ExtendedWidth;
            //
            // RadiusLabel
            //
            this.RadiusLabel.Location = new System.Drawing.Point(8, 127);
            this.RadiusLabel.Name = "m_labelRadius";
            this.RadiusLabel.Size = new System.Drawing.Size(96, 16);
            this.RadiusLabel.TabIndex = 5;
            this.RadiusLabel.Text = "Radius";
            this.RadiusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // RadiusNumeric
            //
            this.RadiusNumeric.BackColor = System.Drawing.Color.White;
            this.RadiusNumeric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.RadiusNumeric.DecimalPlaces = 1;
            this.RadiusNumeric.Empty = false;
            this.RadiusNumeric.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.RadiusNumeric.IncrementImperial = new decimal(new int[] { 4, 0, 0, 0 });
            this.RadiusNumeric.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            this.RadiusNumeric.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.RadiusNumeric.Location = new System.Drawing.Point(112, 124);
            this.RadiusNumeric.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.RadiusNumeric.MeasurementSystem = MeasurementSystem.Metric;
            this.RadiusNumeric.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.RadiusNumeric.MinimumSize = new System.Drawing.Size(0, 20);
            this.RadiusNumeric.Name = "m_numericRadius";
            this.RadiusNumeric.QuickMode = false;
            this.RadiusNumeric.ReadOnly = false;
            this.RadiusNumeric.Size = new System.Drawing.Size(140, 20);
            this.RadiusNumeric.SizeButtons = new System.Drawing.Size(20, 18);
            this.RadiusNumeric.TabIndex = 6;
            this.RadiusNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.RadiusNumeric.UnitID = UnitID.NONE;
            this.RadiusNumeric.UseUnitsFromSettings = true;
            this.RadiusNumeric.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.RadiusNumeric.VisibleButtons = true;
            this.RadiusNumeric.VisibleIncrementButton = true;
            this.RadiusNumeric.VisibleUnit = true;
            this.RadiusNumeric.ValueChanged += new System.EventHandler(OnNumericRadius_ValueChanged);
            //
            // WallNameLabel
            //
            this.WallNameLabel.Location = new System.Drawing.Point(8, 43);
            this.WallNameLabel.Name = "m_labelWallName";
            this.WallNameLabel.Size = new System.Drawing.Size(96, 16);
            this.WallNameLabel.TabIndex = 0;
            this.WallNameLabel.Text = "Name";
            this.WallNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // WallAngleNumeric
            //
            this.WallAngleNumeric.BackColor = System.Drawing.Color.White;
            this.WallAngleNumeric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.WallAngleNumeric.DecimalPlaces = 1;
            this.WallAngleNumeric.Empty = false;
            this.WallAngleNumeric.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.WallAngleNumeric.IncrementImperial = new decimal(new int[] { 10, 0, 0, 0 });
            this.WallAngleNumeric.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 30, 0, 0, 0 }), new decimal(new int[] { 45, 0, 0, 0 }), new decimal(new int[] { 90, 0, 0, 0 }) };
            this.WallAngleNumeric.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.WallAngleNumeric.Location = new System.Drawing.Point(112, 180);
            this.WallAngleNumeric.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.WallAngleNumeric.MeasurementSystem = MeasurementSystem.Metric;
            this.WallAngleNumeric.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.WallAngleNumeric.MinimumSize = new System.Drawing.Size(0, 20);
            this.WallAngleNumeric.Name = "m_numericWallAngle";
            this.WallAngleNumeric.QuickMode = false;
            this.WallAngleNumeric.ReadOnly = false;
            this.WallAngleNumeric.Size = new System.Drawing.Size(140, 20);
            this.WallAngleNumeric.SizeButtons = new System.Drawing.Size(20, 18);
            this.WallAngleNumeric.TabIndex = 3;
            this.WallAngleNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.WallAngleNumeric.UnitID = UnitID.NONE;
            this.WallAngleNumeric.UseUnitsFromSettings = false;
            this.WallAngleNumeric.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.WallAngleNumeric.VisibleButtons = true;
            this.WallAngleNumeric.VisibleIncrementButton = true;
            this.WallAngleNumeric.VisibleUnit = false;
            this.WallAngleNumeric.ValueChanged += new System.EventHandler(OnNumericAngle_ValueChanged);
            //
            // WallThicknessNumeric
            //
            this.WallThicknessNumeric.BackColor = System.Drawing.Color.White;
            this.WallThicknessNumeric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.WallThicknessNumeric.DecimalPlaces = 1;
            this.WallThicknessNumeric.Empty = false;
            this.WallThicknessNumeric.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.WallThicknessNumeric.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            this.WallThicknessNumeric.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            this.WallThicknessNumeric.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.WallThicknessNumeric.Location = new System.Drawing.Point(112, 96);
            this.WallThicknessNumeric.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.WallThicknessNumeric.MeasurementSystem = MeasurementSystem.Metric;
            this.WallThicknessNumeric.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.WallThicknessNumeric.MinimumSize = new System.Drawing.Size(0, 20);
            this.WallThicknessNumeric.Name = "m_numericWallThickness";
            this.WallThicknessNumeric.QuickMode = false;
            this.WallThicknessNumeric.ReadOnly = false;
            this.WallThicknessNumeric.Size = new System.Drawing.Size(140, 20);
            this.WallThicknessNumeric.SizeButtons = new System.Drawing.Size(20, 18);
            this.WallThicknessNumeric.TabIndex = 2;
            this.WallThicknessNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.WallThicknessNumeric.UnitID = UnitID.NONE;
            this.WallThicknessNumeric.UseUnitsFromSettings = true;
            this.WallThicknessNumeric.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.WallThicknessNumeric.VisibleButtons = true;
            this.WallThicknessNumeric.VisibleIncrementButton = true;
            this.WallThicknessNumeric.VisibleUnit = true;
            this.WallThicknessNumeric.ValueChanged += new System.EventHandler(OnNumericThickness_ValueChanged);
            //
            // WallLengthNumeric
            //
            this.WallLengthNumeric.BackColor = System.Drawing.Color.White;
            this.WallLengthNumeric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.WallLengthNumeric.DecimalPlaces = 1;
            this.WallLengthNumeric.Empty = false;
            this.WallLengthNumeric.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.WallLengthNumeric.IncrementImperial = new decimal(new int[] { 4, 0, 0, 0 });
            this.WallLengthNumeric.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            this.WallLengthNumeric.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.WallLengthNumeric.Location = new System.Drawing.Point(112, 68);
            this.WallLengthNumeric.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.WallLengthNumeric.MeasurementSystem = MeasurementSystem.Metric;
            this.WallLengthNumeric.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
            this.WallLengthNumeric.MinimumSize = new System.Drawing.Size(0, 20);
            this.WallLengthNumeric.Name = "m_numericWallLength";
            this.WallLengthNumeric.QuickMode = false;
            this.WallLengthNumeric.ReadOnly = false;
            this.WallLengthNumeric.Size = new System.Drawing.Size(140, 20);
            this.WallLengthNumeric.SizeButtons = new System.Drawing.Size(20, 18);
            this.WallLengthNumeric.TabIndex = 1;
            this.WallLengthNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.WallLengthNumeric.UnitID = UnitID.NONE;
            this.WallLengthNumeric.UseUnitsFromSettings = true;
            this.WallLengthNumeric.Value = new decimal(new int[] { 20, 0, 0, 0 });
            this.WallLengthNumeric.VisibleButtons = true;
            this.WallLengthNumeric.VisibleIncrementButton = true;
            this.WallLengthNumeric.VisibleUnit = true;
            this.WallLengthNumeric.ValueChanged += new System.EventHandler(OnNumericLength_ValueChanged);
            //
            // LevelHeightLabel
            //
            this.LevelHeightLabel.Location = new System.Drawing.Point(8, 155);
            this.LevelHeightLabel.Name = "m_labelLevelHeight";
            this.LevelHeightLabel.Size = new System.Drawing.Size(96, 16);
            this.LevelHeightLabel.TabIndex = 0;
            this.LevelHeightLabel.Text = "Height";
            this.LevelHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // WallAngleLabel
            //
            this.WallAngleLabel.Location = new System.Drawing.Point(8, 183);
            this.WallAngleLabel.Name = "m_labelWallAngle";
            this.WallAngleLabel.Size = new System.Drawing.Size(96, 16);
            this.WallAngleLabel.TabIndex = 0;
            this.WallAngleLabel.Text = "Angle";
            this.WallAngleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // AngleModeLabel
            //
            this.AngleModeLabel.Location = new System.Drawing.Point(8, 211);
            this.AngleModeLabel.Name = "m_labelWallAngleMode";
            this.AngleModeLabel.Size = new System.Drawing.Size(96, 16);
            this.AngleModeLabel.TabIndex = 0;
            this.AngleModeLabel.Text = "Angle Mode";
            this.AngleModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // ThicknessLabel
            //
            this.ThicknessLabel.Location = new System.Drawing.Point(8, 99);
            this.ThicknessLabel.Name = "m_labelWallThickness";
            this.ThicknessLabel.Size = new System.Drawing.Size(96, 16);
            this.ThicknessLabel.TabIndex = 0;
            this.ThicknessLabel.Text = "Thickness";
            this.ThicknessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // LengthLabel
            //
            this.LengthLabel.Location = new System.Drawing.Point(8, 71);
            this.LengthLabel.Name = "m_labelWallLength";
            this.LengthLabel.Size = new System.Drawing.Size(96, 16);
            this.LengthLabel.TabIndex = 0;
            this.LengthLabel.Text = "Length";
            this.LengthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // LevelHeightNumeric
            //
            this.LevelHeightNumeric.BackColor = System.Drawing.Color.White;
            this.LevelHeightNumeric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LevelHeightNumeric.DecimalPlaces = 1;
            this.LevelHeightNumeric.Empty = false;
            this.LevelHeightNumeric.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.LevelHeightNumeric.IncrementImperial = new decimal(new int[] { 4, 0, 0, 0 });
            this.LevelHeightNumeric.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            this.LevelHeightNumeric.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.LevelHeightNumeric.Location = new System.Drawing.Point(112, 152);
            this.LevelHeightNumeric.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.LevelHeightNumeric.MeasurementSystem = MeasurementSystem.Metric;
            this.LevelHeightNumeric.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.LevelHeightNumeric.MinimumSize = new System.Drawing.Size(0, 20);
            this.LevelHeightNumeric.Name = "m_numericLevelHeight";
            this.LevelHeightNumeric.QuickMode = false;
            this.LevelHeightNumeric.ReadOnly = false;
            this.LevelHeightNumeric.Size = new System.Drawing.Size(140, 20);
            this.LevelHeightNumeric.SizeButtons = new System.Drawing.Size(20, 18);
            this.LevelHeightNumeric.TabIndex = 4;
            this.LevelHeightNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.LevelHeightNumeric.UnitID = UnitID.NONE;
            this.LevelHeightNumeric.UseUnitsFromSettings = true;
            this.LevelHeightNumeric.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.LevelHeightNumeric.VisibleButtons = true;
            this.LevelHeightNumeric.VisibleIncrementButton = true;
            this.LevelHeightNumeric.VisibleUnit = true;
            this.LevelHeightNumeric.ValueChanged += new System.EventHandler(OnNumericHeight_ValueChanged);
            //
            // wallNamePrevNext
            //
            this.wallNamePrevNext.BackColor = System.Drawing.SystemColors.Control;
            this.wallNamePrevNext.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.wallNamePrevNext.ButtonNextDescription = "Next wall";
            this.wallNamePrevNext.ButtonPrevDescription = "Previous wall";
            this.wallNamePrevNext.Location = new System.Drawing.Point(112, 40);
            this.wallNamePrevNext.MinimumSize = new System.Drawing.Size(0, 18);
            this.wallNamePrevNext.Name = "m_textPrevNextName";
            this.wallNamePrevNext.Readonly = true;
            this.wallNamePrevNext.Size = new System.Drawing.Size(140, 20);
            this.wallNamePrevNext.TabIndex = 0;
            this.wallNamePrevNext.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.wallNamePrevNext.ButtonPrevClick += new System.EventHandler(OnButtonPrevWall_Click);
            this.wallNamePrevNext.ButtonNextClick += new System.EventHandler(OnButtonNextWall_Click);
            //
            // deleteWallButton
            //
            this.deleteWallButton.AdvancedMode = false;
            this.deleteWallButton.AutoCheck = false;
            this.deleteWallButton.BackColor = System.Drawing.Color.Transparent;
            this.deleteWallButton.BackColorGradient = System.Drawing.Color.White;
            this.deleteWallButton.BorderStyleLeft = BorderStyles.None;
            this.deleteWallButton.BorderStyleRight = BorderStyles.None;
            this.deleteWallButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.deleteWallButton.Checked = false;
            this.deleteWallButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.deleteWallButton.Description = "Delete selected wall";
            this.deleteWallButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.deleteWallButton.DisabledIcon = null;
            this.deleteWallButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.deleteWallButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.deleteWallButton.Icon = null;
            this.deleteWallButton.IconMouseDown = null;
            this.deleteWallButton.IconMouseOver = null;
            this.deleteWallButton.IgnoreSkin = false;
            this.deleteWallButton.Location = new System.Drawing.Point(1, 10);
            this.deleteWallButton.Name = "m_buttonDeleteWall";
            this.deleteWallButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.deleteWallButton.Padding = new System.Windows.Forms.Padding(75, 0, 0, 0);
            this.deleteWallButton.ShowDialogIndicator = false;
            this.deleteWallButton.ShowSettingsIndicator = false;
            this.deleteWallButton.Size = new System.Drawing.Size(234, 35);
            this.deleteWallButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ButtonMedium;
            this.deleteWallButton.TabIndex = 5;
            this.deleteWallButton.Text = "Delete";
            this.deleteWallButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.deleteWallButton.TextAntiAlias = false;
            this.deleteWallButton.TextOffset = 0;
            this.deleteWallButton.UseVisualStyleBackColor = false;
            this.deleteWallButton.Click += new System.EventHandler(OnButtonDeleteWall_Click);
            //
            // clearButton
            //
            this.clearButton.AdvancedMode = false;
            this.clearButton.AutoCheck = false;
            this.clearButton.BackColor = System.Drawing.Color.Transparent;
            this.clearButton.BackColorGradient = System.Drawing.Color.White;
            this.clearButton.BorderStyleLeft = BorderStyles.None;
            this.clearButton.BorderStyleRight = BorderStyles.None;
            this.clearButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.clearButton.Checked = false;
            this.clearButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.clearButton.Description = "Delete all walls";
            this.clearButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.clearButton.DisabledIcon = null;
            this.clearButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.clearButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.clearButton.Icon = null;
            this.clearButton.IconMouseDown = null;
            this.clearButton.IconMouseOver = null;
            this.clearButton.IgnoreSkin = false;
            this.clearButton.Location = new System.Drawing.Point(58, 396);
            this.clearButton.Name = "m_buttonClear";
            this.clearButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.clearButton.Padding = new System.Windows.Forms.Padding(75, 0, 0, 0);
            this.clearButton.ShowDialogIndicator = false;
            this.clearButton.ShowSettingsIndicator = false;
            this.clearButton.Size = new System.Drawing.Size(234, 35);
            this.clearButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ButtonMedium;
            this.clearButton.TabIndex = 4;
            this.clearButton.Text = "Delete All";
            this.clearButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clearButton.TextAntiAlias = false;
            this.clearButton.TextOffset = 0;
            this.clearButton.UseVisualStyleBackColor = false;
            this.clearButton.Click += new System.EventHandler(OnButtonClear_Click);
            //
            // closeRoomButton
            //
            this.closeRoomButton.AdvancedMode = false;
            this.closeRoomButton.AutoCheck = false;
            this.closeRoomButton.BackColor = System.Drawing.Color.Transparent;
            this.closeRoomButton.BackColorGradient = System.Drawing.Color.White;
            this.closeRoomButton.BorderStyleLeft = BorderStyles.None;
            this.closeRoomButton.BorderStyleRight = BorderStyles.None;
            this.closeRoomButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.closeRoomButton.Checked = false;
            this.closeRoomButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.closeRoomButton.Description = "Close contour of the room";
            this.closeRoomButton.DisabledIcon = null;
            this.closeRoomButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.closeRoomButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.closeRoomButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.closeRoomButton.Icon = null;
            this.closeRoomButton.IconMouseDown = null;
            this.closeRoomButton.IconMouseOver = null;
            this.closeRoomButton.IgnoreSkin = false;
            this.closeRoomButton.Location = new System.Drawing.Point(1, 10);
            this.closeRoomButton.Name = "m_buttonCloseRoom";
            this.closeRoomButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.closeRoomButton.Padding = new System.Windows.Forms.Padding(75, 0, 0, 0);
            this.closeRoomButton.ShowDialogIndicator = false;
            this.closeRoomButton.ShowSettingsIndicator = false;
            this.closeRoomButton.Size = new System.Drawing.Size(234, 35);
            this.closeRoomButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ButtonMedium;
            this.closeRoomButton.TabIndex = 2;
            this.closeRoomButton.Text = "Close Room";
            this.closeRoomButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.closeRoomButton.TextAntiAlias = false;
            this.closeRoomButton.TextOffset = 0;
            this.closeRoomButton.UseVisualStyleBackColor = false;
            this.closeRoomButton.Click += new System.EventHandler(OnButtonCloseRoom_Click);
            //
            // flipHorizontalButton
            //
            this.flipHorizontalButton.AdvancedMode = false;
            this.flipHorizontalButton.AutoCheck = false;
            this.flipHorizontalButton.BackColor = System.Drawing.Color.Transparent;
            this.flipHorizontalButton.BackColorGradient = System.Drawing.Color.White;
            this.flipHorizontalButton.BorderStyleLeft = BorderStyles.None;
            this.flipHorizontalButton.BorderStyleRight = BorderStyles.None;
            this.flipHorizontalButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.flipHorizontalButton.Checked = false;
            this.flipHorizontalButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.flipHorizontalButton.Description = "Flip room horizontally";
            this.flipHorizontalButton.DisabledIcon = null;
            this.flipHorizontalButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.flipHorizontalButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.flipHorizontalButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.flipHorizontalButton.Icon = null;
            this.flipHorizontalButton.IconMouseDown = null;
            this.flipHorizontalButton.IconMouseOver = null;
            this.flipHorizontalButton.IgnoreSkin = false;
            this.flipHorizontalButton.Location = new System.Drawing.Point(1, 80);
            this.flipHorizontalButton.Name = "m_buttonFlipHorizontal";
            this.flipHorizontalButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.flipHorizontalButton.Padding = new System.Windows.Forms.Padding(75, 0, 0, 0);
            this.flipHorizontalButton.Size = new System.Drawing.Size(220, 35);
            this.flipHorizontalButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ButtonMedium;
            this.flipHorizontalButton.TabIndex = 8;
            this.flipHorizontalButton.Text = "Flip Room Horizontally";
            this.flipHorizontalButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.flipHorizontalButton.TextAntiAlias = false;
            this.flipHorizontalButton.TextOffset = 0;
            this.flipHorizontalButton.UseVisualStyleBackColor = false;
            this.flipHorizontalButton.Click += new System.EventHandler(OnButtonFlipHorizontal_Click);
            //
            // flipVerticalButton
            //
            this.flipVerticalButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.flipVerticalButton.Padding = new System.Windows.Forms.Padding(75, 0, 0, 0);
            this.flipVerticalButton.AdvancedMode = false;
            this.flipVerticalButton.AutoCheck = false;
            this.flipVerticalButton.BackColor = System.Drawing.Color.Transparent;
            this.flipVerticalButton.BackColorGradient = System.Drawing.Color.White;
            this.flipVerticalButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.flipVerticalButton.Checked = false;
            this.flipVerticalButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.flipVerticalButton.Description = "Flip room vertically";
            this.flipVerticalButton.DisabledIcon = null;
            this.flipVerticalButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.flipVerticalButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.flipVerticalButton.Icon = null;
            this.flipVerticalButton.IconMouseDown = null;
            this.flipVerticalButton.IconMouseOver = null;
            this.flipVerticalButton.IgnoreSkin = false;
            this.flipVerticalButton.Location = new System.Drawing.Point(40, 402);
            this.flipVerticalButton.Name = "m_buttonFlipVertical";
            this.flipVerticalButton.Size = new System.Drawing.Size(220, 35);
            this.flipVerticalButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ButtonMedium;
            this.flipVerticalButton.TabIndex = 9;
            this.flipVerticalButton.Text = "Flip Room Vertically";
            this.flipVerticalButton.TextAntiAlias = false;
            this.flipVerticalButton.TextOffset = 0;
            this.flipVerticalButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.flipVerticalButton.TabStop = false;
            this.flipVerticalButton.UseVisualStyleBackColor = false;
            this.flipVerticalButton.Click += new System.EventHandler(OnButtonFlipVertical_Click);
            //
            // rotateCWButton
            //
            this.rotateCWButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.rotateCWButton.Padding = new System.Windows.Forms.Padding(75, 0, 0, 0);
            this.rotateCWButton.AdvancedMode = false;
            this.rotateCWButton.AutoCheck = false;
            this.rotateCWButton.BackColor = System.Drawing.Color.Transparent;
            this.rotateCWButton.BackColorGradient = System.Drawing.Color.White;
            this.rotateCWButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.rotateCWButton.Checked = false;
            this.rotateCWButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.rotateCWButton.Description = "Rotate room clockwise by 90 degrees";
            this.rotateCWButton.DisabledIcon = null;
            this.rotateCWButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.rotateCWButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.rotateCWButton.Icon = null;
            this.rotateCWButton.IconMouseDown = null;
            this.rotateCWButton.IconMouseOver = null;
            this.rotateCWButton.IgnoreSkin = false;
            this.rotateCWButton.Location = new System.Drawing.Point(40, 437);
            this.rotateCWButton.Name = "m_buttonRotateLevelCW";
            this.rotateCWButton.Size = new System.Drawing.Size(220, 35);
            this.rotateCWButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ButtonMedium;
            this.rotateCWButton.TabIndex = 9;
            this.rotateCWButton.Text = "Rotate Room CW";
            this.rotateCWButton.TextAntiAlias = false;
            this.rotateCWButton.TextOffset = 0;
            this.rotateCWButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rotateCWButton.TabStop = false;
            this.rotateCWButton.UseVisualStyleBackColor = false;
            this.rotateCWButton.Click += new System.EventHandler(OnRotateLevelCW_Click);
            //
            // rotateCCWButton
            //
            this.rotateCCWButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.rotateCCWButton.Padding = new System.Windows.Forms.Padding(75, 0, 0, 0);
            this.rotateCCWButton.AdvancedMode = false;
            this.rotateCCWButton.AutoCheck = false;
            this.rotateCCWButton.BackColor = System.Drawing.Color.Transparent;
            this.rotateCCWButton.BackColorGradient = System.Drawing.Color.White;
            this.rotateCCWButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.rotateCCWButton.Checked = false;
            this.rotateCCWButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.rotateCCWButton.Description = "Rotate room counterclockwise by 90 degrees";
            this.rotateCCWButton.DisabledIcon = null;
            this.rotateCCWButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0xCC));
            this.rotateCCWButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.rotateCCWButton.Icon = null;
            this.rotateCCWButton.IconMouseDown = null;
            this.rotateCCWButton.IconMouseOver = null;
            this.rotateCCWButton.IgnoreSkin = false;
            this.rotateCCWButton.Location = new System.Drawing.Point(40, 472);
            this.rotateCCWButton.Name = "m_buttonRotateLevelCCW";
            this.rotateCCWButton.Size = new System.Drawing.Size(220, 35);
            this.rotateCCWButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ButtonMedium;
            this.rotateCCWButton.TabIndex = 9;
            this.rotateCCWButton.Text = "Rotate Room CCW";
            this.rotateCCWButton.TextAntiAlias = false;
            this.rotateCCWButton.TextOffset = 0;
            this.rotateCCWButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rotateCCWButton.TabStop = false;
            this.rotateCCWButton.UseVisualStyleBackColor = false;
            this.rotateCCWButton.Click += new System.EventHandler(OnRotateLevelCCW_Click);
            //
            // listButtonsPanel
            //
            this.listButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.listButtonsPanel.Location = new System.Drawing.Point(1, 439);
            this.listButtonsPanel.Name = "m_listButtonsPanel";
            this.listButtonsPanel.Size = new System.Drawing.Size(299, 200);
            this.listButtonsPanel.TabIndex = 20;
            this.listButtonsPanel.LayoutMode = Priteza.Framework.Skin.Controls.LayoutModes.Stackable;
            this.listButtonsPanel.Controls.Add(this.rotateCCWButton);
            this.listButtonsPanel.Controls.Add(this.rotateCWButton);
            this.listButtonsPanel.Controls.Add(this.flipHorizontalButton);
            this.listButtonsPanel.Controls.Add(this.flipVerticalButton);
            this.listButtonsPanel.Controls.Add(this.closeRoomButton);
            //
            // deleteButtonsPanel
            //
            this.deleteButtonsPanel.BottomBorderType = SeparatedGroupBoxBorderTypes.ExtendedWidth;
            this.deleteButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.deleteButtonsPanel.Location = new System.Drawing.Point(1, 348);
            this.deleteButtonsPanel.Name = "m_listDeleteButtonsPanel";
            this.deleteButtonsPanel.Size = new System.Drawing.Size(299, 91);
            this.deleteButtonsPanel.TabIndex = 21;
            this.deleteButtonsPanel.LayoutMode = Priteza.Framework.Skin.Controls.LayoutModes.Stackable;
            this.deleteButtonsPanel.Controls.Add(this.clearButton);
            this.deleteButtonsPanel.Controls.Add(this.deleteWallButton);
            //
            // toolButtonsPanel
            //
            this.toolButtonsPanel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.toolButtonsPanel.BoldHeader = true;
            this.toolButtonsPanel.BottomBorderImage = null;
            this.toolButtonsPanel.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.toolButtonsPanel.Controls.Add(this.drawWallButton);
            this.toolButtonsPanel.Controls.Add(this.quickRoomButton);
            this.toolButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolButtonsPanel.DrawLeftLine = true;
            this.toolButtonsPanel.Location = new System.Drawing.Point(0, 10);
            this.toolButtonsPanel.LayoutMode = Priteza.Framework.Skin.Controls.LayoutModes.Auto;
            this.toolButtonsPanel.Name = "m_toolButtonsPanel";
            this.toolButtonsPanel.Padding = new System.Windows.Forms.Padding(1, 10, 0, 0);
            this.toolButtonsPanel.Size = new System.Drawing.Size(235, 98);
            this.toolButtonsPanel.TabIndex = 20;
            this.toolButtonsPanel.TabStop = false;
            this.toolButtonsPanel.TextLocationX = 32;
            this.toolButtonsPanel.TextLocationY = 20;
            this.toolButtonsPanel.TopBorderImage = null;
            this.toolButtonsPanel.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            //
            // WallTabPage
            //
            this.AutoScroll = true;
            this.Controls.Add(this.listButtonsPanel);
            this.Controls.Add(this.deleteButtonsPanel);
            this.Controls.Add(this.wallsGroupBox);
            this.Controls.Add(this.toolButtonsPanel);
            this.Name = "WallTabPage";
            this.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.Size = new System.Drawing.Size(235, 584);
            this.Controls.SetChildIndex(this.toolButtonsPanel, 0);
            this.Controls.SetChildIndex(this.wallsGroupBox, 0);
            this.Controls.SetChildIndex(this.deleteButtonsPanel, 0);
            this.Controls.SetChildIndex(this.listButtonsPanel, 0);
            this.wallsGroupBox.ResumeLayout(false);
            this.listButtonsPanel.ResumeLayout(false);
            this.deleteButtonsPanel.ResumeLayout(false);
            this.toolButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Applies icons and colours once, then again on every skin theme change, so the buttons
        /// follow the active theme.
        /// </summary>
        protected override void InitializeControl()
        {
            base.InitializeControl();

            OnIconChanged();

            Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            OnIconChanged();
        }

        /// <summary>
        /// The two tool buttons only get icon IDs, which toolButtonsPanel.UpdateButtonIcons then
        /// resolves. The other buttons get 24-pixel icons fetched directly from the skin manager.
        /// </summary>
        private void OnIconChanged()
        {
            quickRoomButton.IconID = "LevelEditor\\QuickRoom.ico";
            drawWallButton.IconID = "LevelEditor\\Wall.ico";
            toolButtonsPanel.UpdateButtonIcons();
            deleteWallButton.Icon = Get.SkinManager.GetIconById("Main\\iDelete.ico", 24);
            clearButton.Icon = Get.SkinManager.GetIconById("Main\\deleteAll_24.ico", 24);
            closeRoomButton.Icon = Get.SkinManager.GetIconById("LevelEditor\\CloseRoom.ico", 24);
            flipHorizontalButton.Icon = Get.SkinManager.GetIconById("LevelEditor\\FlipHorizontalMenuItem.ico", 24);
            flipVerticalButton.Icon = Get.SkinManager.GetIconById("LevelEditor\\FlipVerticalMenuItem.ico", 24);
            rotateCWButton.Icon = Get.SkinManager.GetIconById("LevelEditor\\RotateCW_24.ico", 24);
            rotateCCWButton.Icon = Get.SkinManager.GetIconById("LevelEditor\\RotateCCW_24.ico", 24);

            orthoAngleModeButton.BackColor                  = ColorSchema.ControlBackColor;
            orthoAngleModeButton.LineActiveStatusColor      = ColorSchema.TabHoverUp;
            orthoAngleModeButton.ActiveBackgroundColor      = ColorSchema.ButtonBackColor;
            freeAngleModeButton.BackColor                  = ColorSchema.ControlBackColor;
            freeAngleModeButton.LineActiveStatusColor      = ColorSchema.TabHoverUp;
            freeAngleModeButton.ActiveBackgroundColor      = ColorSchema.ButtonBackColor;
        }

        public override WorkModes RepresentedWorkMode
        {
            get { return WorkModes.Level; }
        }

        /// <summary>
        /// Without a current wall, length and angle are blanked but thickness and level height are
        /// still read from WallEditor. The room buttons are enabled only when the current level
        /// exists and has at least one wall; a null level counts as none. OnModeChanged is called
        /// on every refresh, so the mode buttons stay correct even if no event arrived.
        /// </summary>
        protected override void OnUpdateControls()
        {
            base.OnUpdateControls();

            if (Get.CurWall == null)
            {
                UpdateNoneWallControls();
            }
            else
            {
                WallLengthNumeric.SetValue(WallEditor.GetLength());
                WallThicknessNumeric.SetValue(WallEditor.GetThickness());
                WallAngleNumeric.SetValue(WallEditor.GetAngle());
                RadiusNumeric.SetValue(WallEditor.GetRadius());
                wallNamePrevNext.Text = WallEditor.GetName();
                LevelHeightNumeric.SetValue(WallEditor.GetLevelHeight());
            }

            bool areThereAnyWall = false;
            Level level = Get.CurLevel;
            if(level != null)
            {
                if(level.Walls.Count > 0)
                {
                    areThereAnyWall = true;
                }
			}

            deleteWallButton.Enabled = areThereAnyWall;
            clearButton.Enabled = areThereAnyWall;
            closeRoomButton.Enabled = areThereAnyWall;
            flipHorizontalButton.Enabled = areThereAnyWall;
            flipVerticalButton.Enabled = areThereAnyWall;
            rotateCWButton.Enabled = areThereAnyWall;
            rotateCCWButton.Enabled = areThereAnyWall;
            // Drawing is possible only in the top-down view and while the check on WallDrawingCheck returns
            // false.
            drawWallButton.Enabled = !WallDrawingCheck.HasNoLevel() && Get.UIManager.ViewMode == ViewModes.TopDown;
            OnModeChanged();

            // In the 3D view the standard 3D toolbar is refreshed too, as its state can depend on
            // the walls just updated.
            if(Get.UIManager.ViewMode == ViewModes.GL)
            {
                Get.UIManager.StandardToolBar3D.UpdateToolBar();
            }
        }

        /// <summary>
        /// EditProtection is held only around SetValue, so OnNumericAngle_ValueChanged sees the
        /// flag and does not push the angle it was just given back into the model.
        /// </summary>
        private void OnWallKnotChanged()
        {
            base.EditProtection = true;
            WallAngleNumeric.SetValue(WallEditor.GetAngle());
            base.EditProtection = false;
        }

        /// <summary>
        /// Reads from the ArchitectLevelView's level copy rather than the document, and returns
        /// without touching anything if the view is of another type or has no copy. Angle and
        /// thickness are marked read-only and only length remains editable. Radius and height are
        /// left as they were.
        /// </summary>
        protected override void OnUpdateControlsInLocalEditingMode()
        {
            base.OnUpdateControlsInLocalEditingMode();

            ArchitectLevelView holder = base.WorkView as ArchitectLevelView;
            if(holder == null)
            {
                return;
            }

            Level level = holder.LevelCopy;
            if(level == null)
            {
                return;
            }

            DoubleEx tmpDoubleEx = WallEditor.GetLength(level);

            WallLengthNumeric.SetValue(tmpDoubleEx);
            tmpDoubleEx = WallEditor.GetAngle(level);
            tmpDoubleEx.ReadOnly = true;
            WallAngleNumeric.SetValue(tmpDoubleEx);

			tmpDoubleEx = WallEditor.GetThickness(level);
			tmpDoubleEx.ReadOnly = true;
			WallThicknessNumeric.SetValue(tmpDoubleEx);

            wallNamePrevNext.Text = string.Empty;

            bool areThereAnyWall = !(level.Walls.Count == 0);
            deleteWallButton.Enabled = areThereAnyWall;
            clearButton.Enabled = areThereAnyWall;
            closeRoomButton.Enabled = areThereAnyWall;
            flipHorizontalButton.Enabled = areThereAnyWall;
            flipVerticalButton.Enabled = areThereAnyWall;
            rotateCWButton.Enabled = areThereAnyWall;
            rotateCCWButton.Enabled = areThereAnyWall;
        }

        /// <summary>
        /// Only changes to Wall objects cause this page to refresh.
        /// </summary>
        public override PanelRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            return (obj is Wall) ? PanelRefreshTypes.Update : PanelRefreshTypes.None;
        }

        private void UpdateNoneWallControls()
        {
            DoubleEx tempLength = DoubleEx.NaN;
            WallLengthNumeric.SetValue(tempLength);

            DoubleEx tempAngle = DoubleEx.NaN;
            WallAngleNumeric.SetValue(tempAngle);

            WallThicknessNumeric.SetValue(WallEditor.GetThickness());

            wallNamePrevNext.Text = string.Empty;

            LevelHeightNumeric.SetValue(WallEditor.GetLevelHeight());
        }

        /// <summary>
        /// On a local edit page the length goes to the work view via SetData, or is dropped when
        /// there is no view. Otherwise it goes to WallEditor.
        /// </summary>
        private void OnNumericLength_ValueChanged(object sender, EventArgs e)
        {
            if (base.EditProtection)
            {
                return;
            }
            double length = WallLengthNumeric.GetValue();
            if (base.IsLocalEditTabPage)
            {
                if (base.WorkView != null)
                {
                    base.WorkView.SetData(length, null);
                }
            }
            else
            {
                WallEditor.SetLength(length);
            }
        }

        private void OnNumericThickness_ValueChanged(object sender, EventArgs e)
        {
            if (base.EditProtection)
            {
                return;
            }
            // Uses the control's Value directly, whereas the length handler reads through
            // GetValue.
            WallEditor.SetThickness((double)((NumericUpDownEx)sender).Value);
        }

        /// <summary>
        /// Picks between moving a knot and turning one wall. If the current knot joins exactly two
        /// walls and fewer than two walls are selected, the angle is set at that knot. With exactly
        /// two walls selected, the knot angle is used only when the second selected wall meets the
        /// current wall at its start knot. Every other case turns the current wall alone.
        /// </summary>
        private void OnNumericAngle_ValueChanged(object sender, EventArgs e)
        {
            if (base.EditProtection || Get.CurLevel == null)
            {
                return;
            }
            // The null-conditional is redundant after the null check above, but is harmless.
            WallKnot knot = Get.CurLevel?.Knots.Current;

            bool chain =
                           knot != null
                        && Get.CurLevel.Walls.Selected.Count < 2
                        && knot.Walls.Count == 2;

            if (chain)
            {
                WallEditor.SetKnotAngle((double)((NumericUpDownEx)sender).Value, Get.CurLevel.Knots.Current);
            }
			else if(Get.CurLevel.Walls.Selected.Count == 2)
			{
				Wall curWall = Get.CurWall;
				Wall connectedWall = null;
				// Only the first two walls at the start knot are inspected. For example, if the
				// start knot's Walls is [A, B] and the current wall is A, connectedWall is B. If B
				// is also selected, the angle is applied at that shared knot.
				if (curWall.StartKnot.Walls.Count > 1)
				{
					connectedWall = curWall.StartKnot.Walls[0] == curWall ? curWall.StartKnot.Walls[1] : curWall.StartKnot.Walls[0];
				}
				if (connectedWall != null && Get.CurLevel.Walls.Selected.Contains(connectedWall))
				{
					WallEditor.SetKnotAngle((double)((NumericUpDownEx)sender).Value, curWall.StartKnot);
				}
				else
				{
					WallEditor.SetAngle((double)((NumericUpDownEx)sender).Value);
				}
			}
			else
            {
                WallEditor.SetAngle((double)((NumericUpDownEx)sender).Value);
            }
        }

        private void OnNumericRadius_ValueChanged(object sender, EventArgs e)
        {
            if (base.EditProtection)
            {
                return;
            }
            WallEditor.SetRadius((double)((NumericUpDownEx)sender).Value);
        }

        private void OnNumericHeight_ValueChanged(object sender, EventArgs e)
        {
            if (base.EditProtection)
            {
                return;
            }
            WallEditor.SetLevelHeight((double)((NumericUpDownEx)sender).Value);
        }

        private void OnButtonPrevWall_Click(object sender, EventArgs e)
        {
            WallEditor.GoToPreviousWall();
        }

        private void OnButtonNextWall_Click(object sender, EventArgs e)
        {
            WallEditor.GoToNextWall();
        }

        /// <summary>
        /// Runs the same new-project operation that Quick Room uses to clear a level; its result is
        /// not used here.
        /// </summary>
        private void OnButtonClear_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("DialogResult MiroTo::NewProject(void)");
        }

        /// <summary>
        /// While the wall-drawing tool is active, the first press only switches to the default
        /// tool. Walls are removed on a press made with another tool active.
        /// </summary>
        private void OnButtonDeleteWall_Click(object sender, EventArgs e)
        {
            if (base.WorkView != null && (base.WorkView.ToolManager.ActiveTool is DrawWallsTool))
            {
                Get.UIManager.SetDefaultToolType();
            }
            else
            {
                WallEditor.RemoveSelectedWalls();
            }
        }

        /// <summary>
        /// The tool is switched and ChangeManager.PerformUpdate is run before CloseRoom, so closing
        /// the room happens after both have taken effect.
        /// </summary>
        private void OnButtonCloseRoom_Click(object sender, EventArgs e)
        {
            Get.UIManager.SetDefaultToolType();
            ChangeManager.PerformUpdate();
            WallEditor.CloseRoom();
        }

        /// <summary>
        /// Both buttons toggle the flag, so clicking the already-checked button also switches the
        /// mode. The buttons themselves are repainted by OnModeChanged, and focus returns to the
        /// work view so drawing can continue.
        /// </summary>
        private void OnButtonAngleMode_Click(object sender, EventArgs e)
        {
            ApertureCommands.LevelEditCommand.OrthoMode = !ApertureCommands.LevelEditCommand.OrthoMode;
            if (base.WorkView != null)
            {
                ((Control)base.WorkView).Focus();
            }
        }

        /// <summary>
        /// The two Checked states are always opposite. The checked button gets the primary font
        /// colour and button background on hover; the other gets the secondary font colour and the
        /// TabHoverDown background.
        /// </summary>
        private void OnModeChanged()
        {
            bool orthoMode = ApertureCommands.LevelEditCommand.OrthoMode;
            orthoAngleModeButton.Checked = orthoMode;
            freeAngleModeButton.Checked = !orthoMode;
            if (orthoAngleModeButton.Checked)
            {
                orthoAngleModeButton.MouseOverBackgroundColor = ColorSchema.ButtonBackColor;
                orthoAngleModeButton.MouseOverLineStatusColor = ColorSchema.TabHoverUp;
                orthoAngleModeButton.ForeColor = ColorSchema.FontColor;
            }
            else
            {
                orthoAngleModeButton.MouseOverBackgroundColor = ColorSchema.TabHoverDown;
                orthoAngleModeButton.MouseOverLineStatusColor = ColorSchema.TabHoverUp;
                orthoAngleModeButton.ForeColor = ColorSchema.FontSecondaryColor;
            }
            if (freeAngleModeButton.Checked)
            {
                freeAngleModeButton.MouseOverBackgroundColor = ColorSchema.ButtonBackColor;
                freeAngleModeButton.MouseOverLineStatusColor = ColorSchema.TabHoverUp;
                freeAngleModeButton.ForeColor = ColorSchema.FontColor;
            }
            else
            {
                freeAngleModeButton.MouseOverBackgroundColor = ColorSchema.TabHoverDown;
                freeAngleModeButton.MouseOverLineStatusColor = ColorSchema.TabHoverUp;
                freeAngleModeButton.ForeColor = ColorSchema.FontSecondaryColor;
            }
        }

        /// <summary>
        /// A null level, or one that already has walls, first goes through the new-project prompt,
        /// and Cancel aborts. An existing but empty level opens Quick Room directly.
        /// </summary>
        private void OnButtonQuickRoom_Click(object sender, EventArgs e)
        {
            if ((Get.CurLevel == null) || (Get.CurLevel.Walls.Count > 0))
            {
                if ((DialogResult)Get.OperationManager.Execute("DialogResult MiroTo::NewProject(void)") == DialogResult.Cancel)
                {
                    return;
                }
            }

            LevelEditorModule.OpenQuickRoom(null);
        }


        /// <summary>
        /// Only a local edit page offers a default control, the length field; otherwise the result
        /// is null.
        /// </summary>
        public override NumericUpDownEx GetDefaultControl()
        {
            return base.IsLocalEditTabPage ? WallLengthNumeric : null;
        }

        /// <summary>
        /// Flips are blocked by CheckOperationAvailability; WaitCursor shows a busy cursor until
        /// the flip and scene update are done.
        /// </summary>
        private void OnButtonFlipHorizontal_Click(object sender, EventArgs e)
        {
            if (!CheckOperationAvailability())
            {
                return;
            }

            using (new WaitCursor())
            {
                WallEditor.FlipHorizontal();
                UpdateSceneContent();
            }
        }

        private void OnButtonFlipVertical_Click(object sender, EventArgs e)
        {
            if (!CheckOperationAvailability())
            {
                return;
            }

            using (new WaitCursor())
            {
                WallEditor.FlipVertical();
                UpdateSceneContent();
            }
        }

        /// <summary>
        /// Rotation skips the variation check used by flips and requires only a current level.
        /// Afterwards the grid is realigned to the rotated room.
        /// </summary>
        private void OnRotateLevelCW_Click(object sender, EventArgs e)
        {
            if (Get.CurLevel == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                // Clockwise is passed as +90 degrees, and counter-clockwise below as -90.
                WallEditor.RotateLevel(CommandsStrings.ROTATE_90_CW, 90.0);
                UpdateSceneContent();
            }

            UpdateGridPosition();
        }

        private void OnRotateLevelCCW_Click(object sender, EventArgs e)
        {
            if (Get.CurLevel == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                WallEditor.RotateLevel(CommandsStrings.ROTATE_90_CCW, -90.0);
                UpdateSceneContent();
            }

            UpdateGridPosition();
        }

        /// <summary>
        /// Refuses with a warning when the document has more than one variation. Otherwise it
        /// returns true, also when there is no document, after ending any wall drawing.
        /// </summary>
        private bool CheckOperationAvailability()
        {
            if ((Get.Document != null) && (Get.Document.VariationsCount > 1))
            {
                PritezaMessageBox.Show(LevelStrings.ROOM_FLIPPING_AVAILABILITY_WARNING, PritezaMessageBoxTypes.Warning, false, null);
                return false;
            }

			if ((base.WorkView != null) && (base.WorkView.ToolManager.ActiveTool is DrawWallsTool))
			{
				Get.UIManager.SetDefaultToolType();
			}

			return true;
        }


        /// <summary>
        /// Acts only in the 3D view with the auto-hide walls and ceiling setting on, by
        /// invalidating the camera through the document updator; otherwise it does nothing.
        /// </summary>
        private void UpdateSceneContent()
        {
            if ((Get.UIManager.ViewMode == ViewModes.GL) && Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil)
            {
                Priteza.Datamodel.Document.Updator.Invalidate(Get.Camera);
            }
        }

        /// <summary>
        /// Moves the grid origin to the X, Y corner of the level's inner bounds. For example, inner
        /// bounds at X = -250, Y = 100 give an origin of (-250, 100). Without a work view it uses
        /// the main LEVEL_FLOOR view, and it refreshes only when the page has its own work view.
        /// </summary>
        private void UpdateGridPosition()
        {
            Level level = Get.CurLevel;

            if (level == null)
            {
                return;
            }

            PritezaView pritezaView = base.WorkView;

            if (pritezaView == null)
            {
                pritezaView = Get.ViewPanelManager.GetMainPritezaView("LEVEL_FLOOR");
            }

            if (pritezaView != null)
            {
                Priteza.Geom2D.Shapes.Rectangle2D innerBounds = level.GetInnerBounds();
                pritezaView.SetGridOrigin(new Priteza.Geom2D.Point2D(innerBounds.X, innerBounds.Y));

                if (base.WorkView != null)
                {
                    pritezaView.Refresh(ViewRefreshTypes.ToolUpdate);
                }
            }
        }
    }
}
