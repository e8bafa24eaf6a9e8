/*
 * Edits the crossbeam count, width and thickness of a window aperture for the horizontal and
 * vertical directions through six numeric fields. LoadValues copies the six model values into the
 * fields, and any field change writes all six back as whole numbers and raises
 * OnPropertiesChanged. Enabling or disabling the panel also sets the window's CrossBeamsEnable
 * flag. Triangular windows keep every content control disabled. When the aperture is not a
 * WindowAperture, loading, saving and the enable flag do nothing.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.LevelEditor;

namespace ApertureControls
{
    public class CrossbeamsControl : AperturePartControl
    {
        private System.ComponentModel.IContainer components = null;
        private AdvancedGroupBox m_groupBoxHorizontal;
        private NumericUpDownEx m_numericThickness;
        private NumericUpDownEx m_numericWidth;
        private NumericUpDownEx m_numericNumber;
        private Label m_labelThickness;
        private Label m_labelWidth;
        private Label m_labelNumber;
        private AdvancedGroupBox m_groupBoxVertical;
        private NumericUpDownEx m_numericThicknessVertical;
        private NumericUpDownEx m_numericWidthVertical;
        private NumericUpDownEx m_numericNumberVertical;
        private Label m_labelThicknessVertical;
        private Label m_labelWidthVertical;
        private Label m_labelNumberVertical;

        public CrossbeamsControl()
        {
            InitializeComponent();
            OnEnableChanged += CrossbeamsControl_OnEnableChanged;
        }

        /// <summary>
        /// Narrows width and thickness from the designer's −1000 to 1000 down to 10–200, while
        /// counts keep 0–20. SetAperture calls this before LoadValues, so these ranges are already
        /// in place when the model values are loaded.
        /// </summary>
        protected override void InitializeApertureProperties(bool enabled)
        { 
            SetCaptionText(LevelStrings.CROSSBEAMS_CONTROL, false);

            m_numericWidth.Minimum = 10;
            m_numericWidth.Maximum = 200;
            m_numericWidthVertical.Minimum = 10;
            m_numericWidthVertical.Maximum = 200;
            m_numericThickness.Minimum = 10;
            m_numericThickness.Maximum = 200;
            m_numericThicknessVertical.Minimum = 10;
            m_numericThicknessVertical.Maximum = 200;
        }

        protected override void UpdateCaptions()
        {
            m_groupBoxHorizontal.Text = LevelStrings.CROSSBEAMS_CONTROL_HORIZONTAL;
            m_groupBoxVertical.Text = LevelStrings.CROSSBEAMS_CONTROL_VERTICAL;
            m_labelNumber.Text = LevelStrings.APERTURE_CONTROL_NUMBER;
            m_labelWidth.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
            m_labelThickness.Text = LevelStrings.APERTURE_CONTROL_THICKNESS;
            m_labelNumberVertical.Text = LevelStrings.APERTURE_CONTROL_NUMBER;
            m_labelWidthVertical.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
            m_labelThicknessVertical.Text = LevelStrings.APERTURE_CONTROL_THICKNESS;
        }

        /// <summary>
        /// Null when no aperture is set or when the aperture is of another kind.
        /// </summary>
        private WindowAperture WindowAperture
        {
            get { return Aperture as WindowAperture; }
        }

        /// <summary>
        /// Runs after the base HandleEnableChanged, because the base constructor subscribes first;
        /// both handlers may raise OnPropertiesChanged for one enable change.
        /// </summary>
        void CrossbeamsControl_OnEnableChanged(object sender, EventArgs e)
        {
            if (WindowAperture != null)
            {
                WindowAperture.CrossBeamsEnable = this.Enabled;
                RaisePropertiesChanged();
            }
        }

        protected override void LoadValues()
        {
            WindowAperture windowAperture = Aperture as WindowAperture;
            if (windowAperture == null)
                return;
            
            m_numericNumber.Value = Convert.ToDecimal(windowAperture.HorizontalBeamCount);
            m_numericWidth.Value = Convert.ToDecimal(windowAperture.HorizontalBeamWidth);
            m_numericThickness.Value = Convert.ToDecimal(windowAperture.HorizontalBeamThickness);

            m_numericNumberVertical.Value = Convert.ToDecimal(windowAperture.VerticalBeamCount);
            m_numericWidthVertical.Value = Convert.ToDecimal(windowAperture.VerticalBeamWidth);
            m_numericThicknessVertical.Value = Convert.ToDecimal(windowAperture.VerticalBeamThickness);
        }

        /// <summary>
        /// All six fields share this handler, so any single edit rewrites every model value from
        /// the current field contents. The decimal-to-uint cast drops the fraction: a width field
        /// showing 12.7 is stored as 12.
        /// </summary>
        void CrossbeamsControl_ValueChanged(object sender, EventArgs e)
        {
            if (UpdatingControls)
                return;

            WindowAperture windowAperture = Aperture as WindowAperture;
            if (windowAperture == null)
                return;

            windowAperture.HorizontalBeamCount = (uint)m_numericNumber.Value;
            windowAperture.HorizontalBeamWidth = (uint)m_numericWidth.Value;
            windowAperture.HorizontalBeamThickness = (uint)m_numericThickness.Value;

            windowAperture.VerticalBeamCount = (uint)m_numericNumberVertical.Value;
            windowAperture.VerticalBeamWidth = (uint)m_numericWidthVertical.Value;
            windowAperture.VerticalBeamThickness = (uint)m_numericThicknessVertical.Value;
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Runs the base enabling first. Only when enabling, it sets each direct child of
        /// ContentPanel to the opposite of whether the aperture is one of the three triangular
        /// window types. A triangular window's crossbeam fields therefore stay disabled even while
        /// the panel itself is enabled.
        /// </summary>
        protected override void EnableDisableContentControls(bool enabled)
        {
            base.EnableDisableContentControls(enabled);
            if (enabled)
            {
                bool isTriangular = Aperture is TriangularWindow || Aperture is TriangularWindowLeft || Aperture is TriangularWindowRight;
                foreach (Control control in ContentPanel.Controls)
                {
                    control.Enabled = !isTriangular;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region component designer generated code
        /// <summary> 
        /// Required method for Component Designer
        /// </summary>
        private void InitializeComponent()
        {
            decimal[] listIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
            string[] listIncrementImperial = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };

            this.m_groupBoxHorizontal = new AdvancedGroupBox();
            this.m_numericThickness = new NumericUpDownEx();
            this.m_numericWidth = new NumericUpDownEx();
            this.m_numericNumber = new NumericUpDownEx();
            this.m_labelThickness = new Label();
            this.m_labelWidth = new Label();
            this.m_labelNumber = new Label();
            this.m_groupBoxVertical = new AdvancedGroupBox();
            this.m_numericThicknessVertical = new NumericUpDownEx();
            this.m_numericWidthVertical = new NumericUpDownEx();
            this.m_numericNumberVertical = new NumericUpDownEx();
            this.m_labelThicknessVertical = new Label();
            this.m_labelWidthVertical = new Label();
            this.m_labelNumberVertical = new Label();
            this.m_contentPanel.SuspendLayout();
            this.m_groupBoxHorizontal.SuspendLayout();
            this.m_groupBoxVertical.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.Controls.Add(this.m_groupBoxVertical);
            this.m_contentPanel.Controls.Add(this.m_groupBoxHorizontal);
            this.m_contentPanel.Size = new System.Drawing.Size(284, 212);
            // 
            // m_headerPanel
            // 
            this.headerPanel.Size = new System.Drawing.Size(182, 38);
            // 
            // m_groupBoxHorizontal
            // 
            this.m_groupBoxHorizontal.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_groupBoxHorizontal.BackColorGradient = System.Drawing.Color.White;
            this.m_groupBoxHorizontal.Controls.Add(this.m_numericThickness);
            this.m_groupBoxHorizontal.Controls.Add(this.m_numericWidth);
            this.m_groupBoxHorizontal.Controls.Add(this.m_numericNumber);
            this.m_groupBoxHorizontal.Controls.Add(this.m_labelThickness);
            this.m_groupBoxHorizontal.Controls.Add(this.m_labelWidth);
            this.m_groupBoxHorizontal.Controls.Add(this.m_labelNumber);
            this.m_groupBoxHorizontal.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_groupBoxHorizontal.InverdedGradient = false;
            this.m_groupBoxHorizontal.Location = new System.Drawing.Point(10, 9);
            this.m_groupBoxHorizontal.Name = "m_groupBoxHorizontal";
            this.m_groupBoxHorizontal.Size = new System.Drawing.Size(265, 93);
            this.m_groupBoxHorizontal.TabIndex = 0;
            this.m_groupBoxHorizontal.TabStop = false;
            this.m_groupBoxHorizontal.Text = "Horizontal";
            // 
            // m_numericThickness
            // 
            this.m_numericThickness.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_numericThickness.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericThickness.DecimalPlaces = 1;
            this.m_numericThickness.Empty = false;
            this.m_numericThickness.Increment = 10M;
            this.m_numericThickness.ListIncrement = (decimal[])listIncrement.Clone();
            this.m_numericThickness.ListIncrementForImperialSystem = (string[])listIncrementImperial.Clone();
            this.m_numericThickness.Location = new System.Drawing.Point(112, 62);
            this.m_numericThickness.Maximum = 1000M;
            this.m_numericThickness.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericThickness.Minimum = -1000M;
            this.m_numericThickness.Name = "m_numericThickness";
            this.m_numericThickness.QuickMode = false;
            this.m_numericThickness.ReadOnly = false;
            this.m_numericThickness.Size = new System.Drawing.Size(147, 20);
            this.m_numericThickness.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericThickness.TabIndex = 3;
            this.m_numericThickness.TextAlign = HorizontalAlignment.Left;
            this.m_numericThickness.UnitID = UnitID.None;
            this.m_numericThickness.UseUnitsFromSettings = true;
            this.m_numericThickness.Value = 0M;
            this.m_numericThickness.VisibleButtons = true;
            this.m_numericThickness.VisibleIncrementButton = true;
            this.m_numericThickness.VisibleUnit = true;
            this.m_numericThickness.ValueChanged += new EventHandler(this.CrossbeamsControl_ValueChanged);
            // 
            // m_numericWidth
            // 
            this.m_numericWidth.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_numericWidth.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericWidth.DecimalPlaces = 1;
            this.m_numericWidth.Empty = false;
            this.m_numericWidth.Increment = 10M;
            this.m_numericWidth.ListIncrement = (decimal[])listIncrement.Clone();
            this.m_numericWidth.ListIncrementForImperialSystem = (string[])listIncrementImperial.Clone();
            this.m_numericWidth.Location = new System.Drawing.Point(112, 39);
            this.m_numericWidth.Maximum = 1000M;
            this.m_numericWidth.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericWidth.Minimum = -1000M;
            this.m_numericWidth.Name = "m_numericWidth";
            this.m_numericWidth.QuickMode = false;
            this.m_numericWidth.ReadOnly = false;
            this.m_numericWidth.Size = new System.Drawing.Size(147, 20);
            this.m_numericWidth.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericWidth.TabIndex = 3;
            this.m_numericWidth.TextAlign = HorizontalAlignment.Left;
            this.m_numericWidth.UnitID = UnitID.None;
            this.m_numericWidth.UseUnitsFromSettings = true;
            this.m_numericWidth.Value = 0M;
            this.m_numericWidth.VisibleButtons = true;
            this.m_numericWidth.VisibleIncrementButton = true;
            this.m_numericWidth.VisibleUnit = true;
            this.m_numericWidth.ValueChanged += new EventHandler(this.CrossbeamsControl_ValueChanged);
            // 
            // m_numericNumber
            // 
            this.m_numericNumber.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_numericNumber.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericNumber.DecimalPlaces = 1;
            this.m_numericNumber.Empty = false;
            this.m_numericNumber.Increment = 1M;
            this.m_numericNumber.ListIncrement = (decimal[])listIncrement.Clone();
            this.m_numericNumber.ListIncrementForImperialSystem = (string[])listIncrementImperial.Clone();
            this.m_numericNumber.Location = new System.Drawing.Point(112, 16);
            this.m_numericNumber.Maximum = 20M;
            this.m_numericNumber.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericNumber.Minimum = 0M;
            this.m_numericNumber.Name = "m_numericNumber";
            this.m_numericNumber.QuickMode = false;
            this.m_numericNumber.ReadOnly = false;
            this.m_numericNumber.Size = new System.Drawing.Size(147, 20);
            this.m_numericNumber.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericNumber.TabIndex = 3;
            this.m_numericNumber.TextAlign = HorizontalAlignment.Left;
            this.m_numericNumber.UnitID = UnitID.None;
            this.m_numericNumber.UseUnitsFromSettings = false;
            this.m_numericNumber.Value = 0M;
            this.m_numericNumber.VisibleButtons = true;
            this.m_numericNumber.VisibleIncrementButton = false;
            this.m_numericNumber.VisibleUnit = false;
            this.m_numericNumber.ValueChanged += new EventHandler(this.CrossbeamsControl_ValueChanged);
            // 
            // m_labelThickness
            // 
            this.m_labelThickness.BackColor = System.Drawing.Color.Transparent;
            this.m_labelThickness.Location = new System.Drawing.Point(6, 62);
            this.m_labelThickness.Name = "m_labelThickness";
            this.m_labelThickness.Size = new System.Drawing.Size(100, 20);
            this.m_labelThickness.TabIndex = 2;
            this.m_labelThickness.Text = "Thickness";
            this.m_labelThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelWidth
            // 
            this.m_labelWidth.BackColor = System.Drawing.Color.Transparent;
            this.m_labelWidth.Location = new System.Drawing.Point(6, 39);
            this.m_labelWidth.Name = "m_labelWidth";
            this.m_labelWidth.Size = new System.Drawing.Size(100, 20);
            this.m_labelWidth.TabIndex = 2;
            this.m_labelWidth.Text = "Width";
            this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelNumber
            // 
            this.m_labelNumber.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNumber.Location = new System.Drawing.Point(6, 16);
            this.m_labelNumber.Name = "m_labelNumber";
            this.m_labelNumber.Size = new System.Drawing.Size(100, 20);
            this.m_labelNumber.TabIndex = 2;
            this.m_labelNumber.Text = "Number";
            this.m_labelNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_groupBoxVertical
            // 
            this.m_groupBoxVertical.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_groupBoxVertical.BackColorGradient = System.Drawing.Color.White;
            this.m_groupBoxVertical.Controls.Add(this.m_numericThicknessVertical);
            this.m_groupBoxVertical.Controls.Add(this.m_numericWidthVertical);
            this.m_groupBoxVertical.Controls.Add(this.m_numericNumberVertical);
            this.m_groupBoxVertical.Controls.Add(this.m_labelThicknessVertical);
            this.m_groupBoxVertical.Controls.Add(this.m_labelWidthVertical);
            this.m_groupBoxVertical.Controls.Add(this.m_labelNumberVertical);
            this.m_groupBoxVertical.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_groupBoxVertical.InverdedGradient = false;
            this.m_groupBoxVertical.Location = new System.Drawing.Point(10, 108);
            this.m_groupBoxVertical.Name = "m_groupBoxVertical";
            this.m_groupBoxVertical.Size = new System.Drawing.Size(265, 92);
            this.m_groupBoxVertical.TabIndex = 0;
            this.m_groupBoxVertical.TabStop = false;
            this.m_groupBoxVertical.Text = "Vertical";
            // 
            // m_numericThicknessVertical
            // 
            this.m_numericThicknessVertical.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_numericThicknessVertical.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericThicknessVertical.DecimalPlaces = 1;
            this.m_numericThicknessVertical.Empty = false;
            this.m_numericThicknessVertical.Increment = 10M;
            this.m_numericThicknessVertical.ListIncrement = (decimal[])listIncrement.Clone();
            this.m_numericThicknessVertical.ListIncrementForImperialSystem = (string[])listIncrementImperial.Clone();
            this.m_numericThicknessVertical.Location = new System.Drawing.Point(112, 62);
            this.m_numericThicknessVertical.Maximum = 1000M;
            this.m_numericThicknessVertical.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericThicknessVertical.Minimum = -1000M;
            this.m_numericThicknessVertical.Name = "m_numericThicknessVertical";
            this.m_numericThicknessVertical.QuickMode = false;
            this.m_numericThicknessVertical.ReadOnly = false;
            this.m_numericThicknessVertical.Size = new System.Drawing.Size(147, 20);
            this.m_numericThicknessVertical.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericThicknessVertical.TabIndex = 3;
            this.m_numericThicknessVertical.TextAlign = HorizontalAlignment.Left;
            this.m_numericThicknessVertical.UnitID = UnitID.None;
            this.m_numericThicknessVertical.UseUnitsFromSettings = true;
            this.m_numericThicknessVertical.Value = 0M;
            this.m_numericThicknessVertical.VisibleButtons = true;
            this.m_numericThicknessVertical.VisibleIncrementButton = true;
            this.m_numericThicknessVertical.VisibleUnit = true;
            this.m_numericThicknessVertical.ValueChanged += new EventHandler(this.CrossbeamsControl_ValueChanged);
            // 
            // m_numericWidthVertical
            // 
            this.m_numericWidthVertical.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_numericWidthVertical.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericWidthVertical.DecimalPlaces = 1;
            this.m_numericWidthVertical.Empty = false;
            this.m_numericWidthVertical.Increment = 10M;
            this.m_numericWidthVertical.ListIncrement = (decimal[])listIncrement.Clone();
            this.m_numericWidthVertical.ListIncrementForImperialSystem = (string[])listIncrementImperial.Clone();
            this.m_numericWidthVertical.Location = new System.Drawing.Point(112, 39);
            this.m_numericWidthVertical.Maximum = 1000M;
            this.m_numericWidthVertical.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericWidthVertical.Minimum = -1000M;
            this.m_numericWidthVertical.Name = "m_numericWidthVertical";
            this.m_numericWidthVertical.QuickMode = false;
            this.m_numericWidthVertical.ReadOnly = false;
            this.m_numericWidthVertical.Size = new System.Drawing.Size(147, 20);
            this.m_numericWidthVertical.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericWidthVertical.TabIndex = 3;
            this.m_numericWidthVertical.TextAlign = HorizontalAlignment.Left;
            this.m_numericWidthVertical.UnitID = UnitID.None;
            this.m_numericWidthVertical.UseUnitsFromSettings = true;
            this.m_numericWidthVertical.Value = 0M;
            this.m_numericWidthVertical.VisibleButtons = true;
            this.m_numericWidthVertical.VisibleIncrementButton = true;
            this.m_numericWidthVertical.VisibleUnit = true;
            this.m_numericWidthVertical.ValueChanged += new EventHandler(this.CrossbeamsControl_ValueChanged);
            // 
            // m_numericNumberVertical
            // 
            this.m_numericNumberVertical.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_numericNumberVertical.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericNumberVertical.DecimalPlaces = 1;
            this.m_numericNumberVertical.Empty = false;
            this.m_numericNumberVertical.Increment = 1M;
            this.m_numericNumberVertical.ListIncrement = (decimal[])listIncrement.Clone();
            this.m_numericNumberVertical.ListIncrementForImperialSystem = (string[])listIncrementImperial.Clone();
            this.m_numericNumberVertical.Location = new System.Drawing.Point(112, 16);
            this.m_numericNumberVertical.Maximum = 20M;
            this.m_numericNumberVertical.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericNumberVertical.Minimum = 0M;
            this.m_numericNumberVertical.Name = "m_numericNumberVertical";
            this.m_numericNumberVertical.QuickMode = false;
            this.m_numericNumberVertical.ReadOnly = false;
            this.m_numericNumberVertical.Size = new System.Drawing.Size(147, 20);
            this.m_numericNumberVertical.SizeButtons = new System.Drawing.Size(20, 20);
            this.m_numericNumberVertical.TabIndex = 3;
            this.m_numericNumberVertical.TextAlign = HorizontalAlignment.Left;
            this.m_numericNumberVertical.UnitID = UnitID.None;
            this.m_numericNumberVertical.UseUnitsFromSettings = false;
            this.m_numericNumberVertical.Value = 0M;
            this.m_numericNumberVertical.VisibleButtons = true;
            this.m_numericNumberVertical.VisibleIncrementButton = false;
            this.m_numericNumberVertical.VisibleUnit = false;
            this.m_numericNumberVertical.ValueChanged += new EventHandler(this.CrossbeamsControl_ValueChanged);
            // 
            // m_labelThicknessVertical
            // 
            this.m_labelThicknessVertical.BackColor = System.Drawing.Color.Transparent;
            this.m_labelThicknessVertical.Location = new System.Drawing.Point(6, 62);
            this.m_labelThicknessVertical.Name = "m_labelThicknessVertical";
            this.m_labelThicknessVertical.Size = new System.Drawing.Size(100, 20);
            this.m_labelThicknessVertical.TabIndex = 2;
            this.m_labelThicknessVertical.Text = "Thickness";
            this.m_labelThicknessVertical.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelWidthVertical
            // 
            this.m_labelWidthVertical.BackColor = System.Drawing.Color.Transparent;
            this.m_labelWidthVertical.Location = new System.Drawing.Point(6, 39);
            this.m_labelWidthVertical.Name = "m_labelWidthVertical";
            this.m_labelWidthVertical.Size = new System.Drawing.Size(100, 20);
            this.m_labelWidthVertical.TabIndex = 2;
            this.m_labelWidthVertical.Text = "Width";
            this.m_labelWidthVertical.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelNumberVertical
            // 
            this.m_labelNumberVertical.BackColor = System.Drawing.Color.Transparent;
            this.m_labelNumberVertical.Location = new System.Drawing.Point(6, 16);
            this.m_labelNumberVertical.Name = "m_labelNumberVertical";
            this.m_labelNumberVertical.Size = new System.Drawing.Size(100, 20);
            this.m_labelNumberVertical.TabIndex = 2;
            this.m_labelNumberVertical.Text = "Number";
            this.m_labelNumberVertical.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CrossbeamsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "CrossbeamsControl";
            this.Size = new System.Drawing.Size(284, 252);
            this.m_contentPanel.ResumeLayout(false);
            this.m_groupBoxHorizontal.ResumeLayout(false);
            this.m_groupBoxVertical.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        
    }
}
