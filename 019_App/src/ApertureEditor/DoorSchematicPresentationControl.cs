/*
 * A WinForms user control that shows a door schematic image under up to four labelled numeric
 * rows: frame width, platband thickness, platband width and door leaf width. The host pushes
 * values in through the Set methods and hears user edits through four events, which the
 * ValueChanged handlers raise. The Show flags must be set before the control loads, because Load
 * reads them once to hide rows. The enabled state of the door leaf row is then driven through
 * IsDoorLeafWidthShown. SizeChanged reapplies DPI-compensated geometry to each row whose label
 * size differs from the compensated designer size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using static Priteza.Framework.Unit;

namespace ApertureEditor
{
    public class DoorSchematicPresentationControl : UserControl
    {
        #region Members

        /// <summary>
        /// Set only for the span of SetDoorLeafWidth, so that a ValueChanged raised by that
        /// programmatic SetValue is ignored and not reported back as a user edit. The other three
        /// rows have no such guard.
        /// </summary>
        bool m_isDoorLeafWidthUpdating = false;

        #endregion Members
        #region Workspace

        public DoorSchematicPresentationControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized strings replace the designer label
            // texts. The letter suffixes tie each row to a dimension marked on the schematic
            // image.
            InitText();
        }

        void InitText()
        {
            m_labelFrameWidth.Text = string.Format("{0} (B)", Priteza.LevelEditor.LevelStrings.FRAME_WIDTH);
            m_labelPlatbandThickness.Text = string.Format("{0} (C)", Priteza.LevelEditor.LevelStrings.PLATBAND_THICKNESS);
            m_labelPlatbandWidth.Text = string.Format("{0} (D)", Priteza.LevelEditor.LevelStrings.PLATBAND_WIDTH);
            m_labelDoorLeafWidth.Text = string.Format("{0} (B)", Priteza.LevelEditor.LevelStrings.DOORLEAF_WIDTH);
        }

        /// <summary>
        /// Only this event passes the control as sender. The other three pass just the new value.
        /// </summary>
        internal event System.EventHandler<double> DoorLeafWidthChanged;
        internal event Action<double> FrameWidthChanged;
        internal event Action<double> PlatbandThicknessChanged;
        internal event Action<double> PlatbandWidthChanged;

        #endregion Workspace
        #region Public Properties

        /// <summary>
        /// All four Show flags default to false and are read only in Load. Unless the host sets a
        /// flag to true before Load, that row is hidden, and changing a flag afterwards does not
        /// show or hide anything.
        /// </summary>
        public bool ShowFrameWidth { get; set; }

        public bool ShowPlatbandThickness { get; set; }

        public bool ShowPlatbandWidth { get; set; }

        public bool ShowDoorleafWidth { get; set; }

        /// <summary>
        /// Disable/Enable door leaf width control. As temporary solution this control can be display in Disabled mode when
        /// doorleaf width displaying is need but door settings template is not selected yet.
        /// </summary>
        public bool IsDoorLeafWidthShown
        {
            // The setter touches only the panel's Enabled, so the getter can differ from what was
            // set. For example, setting true while ShowDoorleafWidth is false still reads back
            // false.
            get { return ShowDoorleafWidth && m_panelDoorLeafWidth.Enabled; }
            set { m_panelDoorLeafWidth.Enabled = value; }
        }

        #endregion Public Properties

        #region Public Methods

        public void SetSchematicImage(Image schematic)
        {
            m_pictureBoxSchematic.Image = schematic;
        }

        public void SetFrameWidth(double value)
        {
            m_numericFrameWidth.SetValue(value);
        }

        public void SetPlatbandThickness(double value)
        {
            m_numericPlatbandThickness.SetValue(value);
        }

        public void SetPlatbandWidth(double value)
        {
            m_numericPlatbandWidth.SetValue(value);
        }

        public void SetDoorLeafWidth(double value)
        {
            // The flag brackets the SetValue call so that NumericDoorLeafWidth_ValueChanged sees
            // it and returns early.
            m_isDoorLeafWidthUpdating = true;
            m_numericDoorLeafWidth.SetValue(value);
            m_isDoorLeafWidthUpdating = false;
        }

        #endregion Public Methods
        #region Event handlers

        void DoorSchematicPresentationControl_SizeChanged(object sender, EventArgs e)
        {
            #region  Update Element Geometry
            // Comparing against the compensated designer size works as an "already applied" test.
            // Each row's geometry is reset only while its label is off that size, and once set,
            // later SizeChanged calls leave it alone. The four blocks use the same numbers because
            // all rows share one layout: a 160x32 label docked left and a 136x20 field at (165,
            // 6).
            if (m_labelFrameWidth.Size != DpiCompensateHelper.CompensateDpi(new Size(160, 32)))
            {
                m_labelFrameWidth.Size = DpiCompensateHelper.CompensateDpi(new Size(160, 32));
                m_numericFrameWidth.Location = DpiCompensateHelper.CompensateDpi(new Point(165, 6));
                m_numericFrameWidth.Size = DpiCompensateHelper.CompensateDpi(new Size(136, 20));
                m_numericFrameWidth.SizeButtons = DpiCompensateHelper.CompensateDpi(new Size(20, 18));
                m_numericFrameWidth.MinimumSize = DpiCompensateHelper.CompensateDpi(new Size(0, 20));
            }

            if (m_labelPlatbandThickness.Size != DpiCompensateHelper.CompensateDpi(new Size(160, 32)))
            {
                m_labelPlatbandThickness.Size = DpiCompensateHelper.CompensateDpi(new Size(160, 32));
                m_numericPlatbandThickness.Location = DpiCompensateHelper.CompensateDpi(new Point(165, 6));
                m_numericPlatbandThickness.Size = DpiCompensateHelper.CompensateDpi(new Size(136, 20));
                m_numericPlatbandThickness.SizeButtons = DpiCompensateHelper.CompensateDpi(new Size(20, 18));
                m_numericPlatbandThickness.MinimumSize = DpiCompensateHelper.CompensateDpi(new Size(0, 20));
            }

            if (m_labelPlatbandWidth.Size != DpiCompensateHelper.CompensateDpi(new Size(160, 32)))
            {
                m_labelPlatbandWidth.Size = DpiCompensateHelper.CompensateDpi(new Size(160, 32));
                m_numericPlatbandWidth.Location = DpiCompensateHelper.CompensateDpi(new Point(165, 6));
                m_numericPlatbandWidth.Size = DpiCompensateHelper.CompensateDpi(new Size(136, 20));
                m_numericPlatbandWidth.SizeButtons = DpiCompensateHelper.CompensateDpi(new Size(20, 18));
                m_numericPlatbandWidth.MinimumSize = DpiCompensateHelper.CompensateDpi(new Size(0, 20));
            }

            if (m_labelDoorLeafWidth.Size != DpiCompensateHelper.CompensateDpi(new Size(160, 32)))
            {
                m_labelDoorLeafWidth.Size = DpiCompensateHelper.CompensateDpi(new Size(160, 32));
                m_numericDoorLeafWidth.Location = DpiCompensateHelper.CompensateDpi(new Point(165, 6));
                m_numericDoorLeafWidth.Size = DpiCompensateHelper.CompensateDpi(new Size(136, 20));
                m_numericDoorLeafWidth.SizeButtons = DpiCompensateHelper.CompensateDpi(new Size(20, 18));
                m_numericDoorLeafWidth.MinimumSize = DpiCompensateHelper.CompensateDpi(new Size(0, 20));
            }
            #endregion  Update Element Geometry
        }

        /// <summary>
        /// Hide all elements of control that should be invisible in some cases (check in custom application for ex.)
        /// </summary>
        private void DoorSchematicPresentationControl_Load(object sender, EventArgs e)
        {
            // Rows are only ever hidden here, never shown again. A panel left visible by the
            // designer stays visible only when its flag is true.
            if (!ShowFrameWidth)
            {
                m_panelFrameWidth.Visible = false;
            }
            if (!ShowPlatbandThickness)
            {
                m_panelPlatbandThickness.Visible = false;
            }
            if (!ShowPlatbandWidth)
            {
                m_panelPlatbandWidth.Visible = false;
            }
            if (!ShowDoorleafWidth)
            {
                m_panelDoorLeafWidth.Visible = false;
            }

            // All four labels and fields are enabled on load whatever the properties say. The
            // door leaf row is then governed by its enclosing panel's Enabled, set through
            // IsDoorLeafWidthShown.
            m_labelDoorLeafWidth.Enabled = true;
            m_numericDoorLeafWidth.Enabled = true;
            m_labelFrameWidth.Enabled = true;
            m_numericFrameWidth.Enabled = true;
            m_labelPlatbandThickness.Enabled = true;
            m_numericPlatbandThickness.Enabled = true;
            m_labelPlatbandWidth.Enabled = true;
            m_numericPlatbandWidth.Enabled = true;
        }

        void NumericDoorLeafWidth_ValueChanged(object sender, EventArgs e)
        {
            // Set by SetDoorLeafWidth, so programmatic updates never raise DoorLeafWidthChanged.
            if (m_isDoorLeafWidthUpdating)
                return;

            // The event is raised only when the row is both meant to be shown and enabled. With
            // the panel disabled, or ShowDoorleafWidth false, a value change is silently dropped.
            if (IsDoorLeafWidthShown)
            {
                DoorLeafWidthChanged?.Invoke(this, m_numericDoorLeafWidth.GetValue());
            }
        }

        void NumericFrameWidth_ValueChanged(object sender, EventArgs e)
        {
            // No guard or visibility check, unlike the door leaf handler. Changes on a hidden row
            // are still reported.
            FrameWidthChanged?.Invoke(m_numericFrameWidth.GetValue());
        }

        void NumericPlatbandThickness_ValueChanged(object sender, EventArgs e)
        {
            PlatbandThicknessChanged?.Invoke(m_numericPlatbandThickness.GetValue());
        }

        void NumericPlatbandWidth_ValueChanged(object sender, EventArgs e)
        {
            PlatbandWidthChanged?.Invoke(m_numericPlatbandWidth.GetValue());
        }

        #endregion Event handlers

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private AdvancedLabel m_labelFrameWidth;
        private NumericUpDownEx m_numericFrameWidth;
        private Panel m_panelFrameWidth;
        private Panel m_panelPlatbandThickness;
        private NumericUpDownEx m_numericPlatbandThickness;
        private AdvancedLabel m_labelPlatbandThickness;
        private Panel m_panelPlatbandWidth;
        private NumericUpDownEx m_numericPlatbandWidth;
        private AdvancedLabel m_labelPlatbandWidth;
        private AdvancedPictureBox m_pictureBoxSchematic;
        /// <summary>
        /// The Enabled state of this panel is what IsDoorLeafWidthShown reads and writes.
        /// </summary>
        private Panel m_panelDoorLeafWidth;
        private NumericUpDownEx m_numericDoorLeafWidth;
        private AdvancedLabel m_labelDoorLeafWidth;
        /// <summary>
        /// An empty 15-pixel strip between the door leaf row, which ends at y=128, and the picture
        /// box, which starts at y=143.
        /// </summary>
        private Panel m_panelSeparator;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ranges: frame width is 5 to 300 with one decimal, platband thickness 5 to 200 and
        /// platband width 5 to 300 with none, and door leaf width 100 to 3000 with one decimal,
        /// finer 0.1 and 0.5 increments and UnitID.Default. Docking processes the controls added
        /// last first, so the frame panel, added last, lands at y=0. The rows then stack every 32
        /// pixels below it, 0, 32, 64 and 96, with the picture box added first ending up lowest.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelFrameWidth = new AdvancedLabel();
            this.m_numericFrameWidth = new NumericUpDownEx();
            this.m_panelFrameWidth = new Panel();
            this.m_panelPlatbandThickness = new Panel();
            this.m_numericPlatbandThickness = new NumericUpDownEx();
            this.m_labelPlatbandThickness = new AdvancedLabel();
            this.m_panelPlatbandWidth = new Panel();
            this.m_numericPlatbandWidth = new NumericUpDownEx();
            this.m_labelPlatbandWidth = new AdvancedLabel();
            this.m_pictureBoxSchematic = new AdvancedPictureBox();
            this.m_panelDoorLeafWidth = new Panel();
            this.m_numericDoorLeafWidth = new NumericUpDownEx();
            this.m_labelDoorLeafWidth = new AdvancedLabel();
            this.m_panelSeparator = new Panel();
            this.m_panelFrameWidth.SuspendLayout();
            this.m_panelPlatbandThickness.SuspendLayout();
            this.m_panelPlatbandWidth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSchematic)).BeginInit();
            this.m_panelDoorLeafWidth.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_labelFrameWidth
            // 
            this.m_labelFrameWidth.AutoSize = false;
            this.m_labelFrameWidth.Dock = DockStyle.Left;
            this.m_labelFrameWidth.Location = new Point(0, 0);
            this.m_labelFrameWidth.Name = "m_labelFrameWidth";
            this.m_labelFrameWidth.Size = new Size(160, 32);
            this.m_labelFrameWidth.TabIndex = 32;
            this.m_labelFrameWidth.Text = "Frame width (B)";
            this.m_labelFrameWidth.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericFrameWidth
            // 
            this.m_numericFrameWidth.BackColor = Color.White;
            this.m_numericFrameWidth.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericFrameWidth.DecimalPlaces = 1;
            this.m_numericFrameWidth.Empty = false;
            this.m_numericFrameWidth.Increment = 10M;
            this.m_numericFrameWidth.IncrementImperial = 1M;
            this.m_numericFrameWidth.ListIncrement = new decimal[] { 1M, 5M, 10M, 50M, 100M };
            this.m_numericFrameWidth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericFrameWidth.Location = new Point(165, 6);
            this.m_numericFrameWidth.Maximum = 300M;
            this.m_numericFrameWidth.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericFrameWidth.Minimum = 5M;
            this.m_numericFrameWidth.MinimumSize = new Size(0, 20);
            this.m_numericFrameWidth.Name = "m_numericFrameWidth";
            this.m_numericFrameWidth.QuickMode = false;
            this.m_numericFrameWidth.ReadOnly = false;
            this.m_numericFrameWidth.Size = new Size(136, 20);
            this.m_numericFrameWidth.SizeButtons = new Size(20, 18);
            this.m_numericFrameWidth.TabIndex = 33;
            this.m_numericFrameWidth.TextAlign = HorizontalAlignment.Left;
            this.m_numericFrameWidth.UnitID = UnitID.Millimeter;
            this.m_numericFrameWidth.UseUnitsFromSettings = true;
            this.m_numericFrameWidth.Value = 0M;
            this.m_numericFrameWidth.VisibleButtons = true;
            this.m_numericFrameWidth.VisibleIncrementButton = true;
            this.m_numericFrameWidth.VisibleUnit = true;
            this.m_numericFrameWidth.ValueChanged += new EventHandler(this.NumericFrameWidth_ValueChanged);
            // 
            // m_panelFrameWidth
            // 
            this.m_panelFrameWidth.Controls.Add(this.m_numericFrameWidth);
            this.m_panelFrameWidth.Controls.Add(this.m_labelFrameWidth);
            this.m_panelFrameWidth.Dock = DockStyle.Top;
            this.m_panelFrameWidth.Location = new Point(0, 0);
            this.m_panelFrameWidth.Name = "m_panelFrameWidth";
            this.m_panelFrameWidth.Size = new Size(380, 32);
            this.m_panelFrameWidth.TabIndex = 34;
            // 
            // m_panelPlatbandThickness
            // 
            this.m_panelPlatbandThickness.Controls.Add(this.m_numericPlatbandThickness);
            this.m_panelPlatbandThickness.Controls.Add(this.m_labelPlatbandThickness);
            this.m_panelPlatbandThickness.Dock = DockStyle.Top;
            this.m_panelPlatbandThickness.Location = new Point(0, 32);
            this.m_panelPlatbandThickness.Name = "m_panelPlatbandThickness";
            this.m_panelPlatbandThickness.Size = new Size(380, 32);
            this.m_panelPlatbandThickness.TabIndex = 35;
            // 
            // m_numericPlatbandThickness
            // 
            this.m_numericPlatbandThickness.BackColor = Color.White;
            this.m_numericPlatbandThickness.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericPlatbandThickness.DecimalPlaces = 0;
            this.m_numericPlatbandThickness.Empty = false;
            this.m_numericPlatbandThickness.Increment = 10M;
            this.m_numericPlatbandThickness.IncrementImperial = 1M;
            this.m_numericPlatbandThickness.ListIncrement = new decimal[] { 1M, 5M, 10M, 50M, 100M };
            this.m_numericPlatbandThickness.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericPlatbandThickness.Location = new Point(165, 6);
            this.m_numericPlatbandThickness.Maximum = 200M;
            this.m_numericPlatbandThickness.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericPlatbandThickness.Minimum = 5M;
            this.m_numericPlatbandThickness.MinimumSize = new Size(0, 20);
            this.m_numericPlatbandThickness.Name = "m_numericPlatbandThickness";
            this.m_numericPlatbandThickness.QuickMode = false;
            this.m_numericPlatbandThickness.ReadOnly = false;
            this.m_numericPlatbandThickness.Size = new Size(136, 20);
            this.m_numericPlatbandThickness.SizeButtons = new Size(20, 18);
            this.m_numericPlatbandThickness.TabIndex = 33;
            this.m_numericPlatbandThickness.TextAlign = HorizontalAlignment.Left;
            this.m_numericPlatbandThickness.UnitID = UnitID.Millimeter;
            this.m_numericPlatbandThickness.UseUnitsFromSettings = true;
            this.m_numericPlatbandThickness.Value = 0M;
            this.m_numericPlatbandThickness.VisibleButtons = true;
            this.m_numericPlatbandThickness.VisibleIncrementButton = true;
            this.m_numericPlatbandThickness.VisibleUnit = true;
            this.m_numericPlatbandThickness.ValueChanged += new EventHandler(this.NumericPlatbandThickness_ValueChanged);
            // 
            // m_labelPlatbandThickness
            // 
            this.m_labelPlatbandThickness.AutoSize = false;
            this.m_labelPlatbandThickness.Dock = DockStyle.Left;
            this.m_labelPlatbandThickness.Location = new Point(0, 0);
            this.m_labelPlatbandThickness.Name = "m_labelPlatbandThickness";
            this.m_labelPlatbandThickness.Size = new Size(160, 32);
            this.m_labelPlatbandThickness.TabIndex = 32;
            this.m_labelPlatbandThickness.Text = "Platband thickness (C)";
            this.m_labelPlatbandThickness.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_panelPlatbandWidth
            // 
            this.m_panelPlatbandWidth.Controls.Add(this.m_numericPlatbandWidth);
            this.m_panelPlatbandWidth.Controls.Add(this.m_labelPlatbandWidth);
            this.m_panelPlatbandWidth.Dock = DockStyle.Top;
            this.m_panelPlatbandWidth.Location = new Point(0, 64);
            this.m_panelPlatbandWidth.Name = "m_panelPlatbandWidth";
            this.m_panelPlatbandWidth.Size = new Size(380, 32);
            this.m_panelPlatbandWidth.TabIndex = 36;
            // 
            // m_numericPlatbandWidth
            // 
            this.m_numericPlatbandWidth.BackColor = Color.White;
            this.m_numericPlatbandWidth.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericPlatbandWidth.DecimalPlaces = 0;
            this.m_numericPlatbandWidth.Empty = false;
            this.m_numericPlatbandWidth.Increment = 10M;
            this.m_numericPlatbandWidth.IncrementImperial = 1M;
            this.m_numericPlatbandWidth.ListIncrement = new decimal[] { 1M, 5M, 10M, 50M, 100M };
            this.m_numericPlatbandWidth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericPlatbandWidth.Location = new Point(165, 6);
            this.m_numericPlatbandWidth.Maximum = 300M;
            this.m_numericPlatbandWidth.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericPlatbandWidth.Minimum = 5M;
            this.m_numericPlatbandWidth.MinimumSize = new Size(0, 20);
            this.m_numericPlatbandWidth.Name = "m_numericPlatbandWidth";
            this.m_numericPlatbandWidth.QuickMode = false;
            this.m_numericPlatbandWidth.ReadOnly = false;
            this.m_numericPlatbandWidth.Size = new Size(136, 20);
            this.m_numericPlatbandWidth.SizeButtons = new Size(20, 18);
            this.m_numericPlatbandWidth.TabIndex = 33;
            this.m_numericPlatbandWidth.TextAlign = HorizontalAlignment.Left;
            this.m_numericPlatbandWidth.UnitID = UnitID.Millimeter;
            this.m_numericPlatbandWidth.UseUnitsFromSettings = true;
            this.m_numericPlatbandWidth.Value = 0M;
            this.m_numericPlatbandWidth.VisibleButtons = true;
            this.m_numericPlatbandWidth.VisibleIncrementButton = true;
            this.m_numericPlatbandWidth.VisibleUnit = true;
            this.m_numericPlatbandWidth.ValueChanged += new EventHandler(this.NumericPlatbandWidth_ValueChanged);
            // 
            // m_labelPlatbandWidth
            // 
            this.m_labelPlatbandWidth.AutoSize = false;
            this.m_labelPlatbandWidth.Dock = DockStyle.Left;
            this.m_labelPlatbandWidth.Location = new Point(0, 0);
            this.m_labelPlatbandWidth.Name = "m_labelPlatbandWidth";
            this.m_labelPlatbandWidth.Size = new Size(160, 32);
            this.m_labelPlatbandWidth.TabIndex = 32;
            this.m_labelPlatbandWidth.Text = "Platband width (D)";
            this.m_labelPlatbandWidth.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_pictureBoxSchematic
            // 
            this.m_pictureBoxSchematic.Cursor = Cursors.Arrow;
            this.m_pictureBoxSchematic.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_pictureBoxSchematic.Dock = DockStyle.Top;
            this.m_pictureBoxSchematic.Location = new Point(0, 143);
            this.m_pictureBoxSchematic.Margin = new Padding(3, 10, 3, 3);
            this.m_pictureBoxSchematic.Name = "m_pictureBoxSchematic";
            this.m_pictureBoxSchematic.ShowDialogIndicator = false;
            this.m_pictureBoxSchematic.ShowSettingsIndicator = false;
            this.m_pictureBoxSchematic.Size = new Size(380, 203);
            this.m_pictureBoxSchematic.SizeMode = PictureBoxSizeMode.Zoom;
            this.m_pictureBoxSchematic.Style = AdvancedPictureBoxStyle.Flat;
            this.m_pictureBoxSchematic.TabIndex = 37;
            this.m_pictureBoxSchematic.TabStop = false;
            // 
            // m_panelDoorLeafWidth
            // 
            this.m_panelDoorLeafWidth.Controls.Add(this.m_numericDoorLeafWidth);
            this.m_panelDoorLeafWidth.Controls.Add(this.m_labelDoorLeafWidth);
            this.m_panelDoorLeafWidth.Dock = DockStyle.Top;
            this.m_panelDoorLeafWidth.Location = new Point(0, 96);
            this.m_panelDoorLeafWidth.Name = "m_panelDoorLeafWidth";
            this.m_panelDoorLeafWidth.Size = new Size(380, 32);
            this.m_panelDoorLeafWidth.TabIndex = 37;
            // 
            // m_numericDoorLeafWidth
            // 
            this.m_numericDoorLeafWidth.BackColor = Color.White;
            this.m_numericDoorLeafWidth.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericDoorLeafWidth.DecimalPlaces = 1;
            this.m_numericDoorLeafWidth.Empty = false;
            this.m_numericDoorLeafWidth.Increment = 10M;
            this.m_numericDoorLeafWidth.IncrementImperial = 1M;
            this.m_numericDoorLeafWidth.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            this.m_numericDoorLeafWidth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.m_numericDoorLeafWidth.Location = new Point(165, 6);
            this.m_numericDoorLeafWidth.Maximum = 3000M;
            this.m_numericDoorLeafWidth.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericDoorLeafWidth.Minimum = 100M;
            this.m_numericDoorLeafWidth.MinimumSize = new Size(0, 20);
            this.m_numericDoorLeafWidth.Name = "m_numericDoorLeafWidth";
            this.m_numericDoorLeafWidth.QuickMode = false;
            this.m_numericDoorLeafWidth.ReadOnly = false;
            this.m_numericDoorLeafWidth.Size = new Size(136, 20);
            this.m_numericDoorLeafWidth.SizeButtons = new Size(20, 18);
            this.m_numericDoorLeafWidth.TabIndex = 33;
            this.m_numericDoorLeafWidth.TextAlign = HorizontalAlignment.Left;
            this.m_numericDoorLeafWidth.UnitID = UnitID.Default;
            this.m_numericDoorLeafWidth.UseUnitsFromSettings = true;
            this.m_numericDoorLeafWidth.Value = 0M;
            this.m_numericDoorLeafWidth.VisibleButtons = true;
            this.m_numericDoorLeafWidth.VisibleIncrementButton = true;
            this.m_numericDoorLeafWidth.VisibleUnit = true;
            this.m_numericDoorLeafWidth.ValueChanged += new EventHandler(this.NumericDoorLeafWidth_ValueChanged);
            // 
            // m_labelDoorLeafWidth
            // 
            this.m_labelDoorLeafWidth.AutoSize = false;
            this.m_labelDoorLeafWidth.Dock = DockStyle.Left;
            this.m_labelDoorLeafWidth.Location = new Point(0, 0);
            this.m_labelDoorLeafWidth.Name = "m_labelDoorLeafWidth";
            this.m_labelDoorLeafWidth.Size = new Size(160, 32);
            this.m_labelDoorLeafWidth.TabIndex = 32;
            this.m_labelDoorLeafWidth.Text = "Doorleaf width (B)";
            this.m_labelDoorLeafWidth.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_panelSeparator
            // 
            this.m_panelSeparator.Dock = DockStyle.Top;
            this.m_panelSeparator.Location = new Point(0, 128);
            this.m_panelSeparator.Name = "m_panelSeparator";
            this.m_panelSeparator.Size = new Size(380, 15);
            this.m_panelSeparator.TabIndex = 38;
            // 
            // DoorSchematicPresentationControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_pictureBoxSchematic);
            this.Controls.Add(this.m_panelSeparator);
            this.Controls.Add(this.m_panelDoorLeafWidth);
            this.Controls.Add(this.m_panelPlatbandWidth);
            this.Controls.Add(this.m_panelPlatbandThickness);
            this.Controls.Add(this.m_panelFrameWidth);
            this.Name = "DoorSchematicPresentationControl";
            this.Size = new Size(380, 357);
            this.Load += new EventHandler(this.DoorSchematicPresentationControl_Load);
            this.SizeChanged += new EventHandler(this.DoorSchematicPresentationControl_SizeChanged);
            this.m_panelFrameWidth.ResumeLayout(false);
            this.m_panelPlatbandThickness.ResumeLayout(false);
            this.m_panelPlatbandWidth.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSchematic)).EndInit();
            this.m_panelDoorLeafWidth.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
