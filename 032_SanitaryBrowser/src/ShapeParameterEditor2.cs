/*
 * Edits one numeric shape parameter in a single row: a value box, a track bar, and From and To
 * boxes for its range. LoadParameter fills every control from the parameter while change handling
 * is suppressed. The track bar and the value box then keep each other in step. Each user change
 * restarts a 100 ms timer, and when it elapses ValueChanged is raised once on the UI thread, so a
 * fast drag sends a single notification after it pauses. Edits to From and To are written straight
 * into the loaded parameter object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Timer = System.Timers.Timer;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
namespace SanitaryBrowser {
    public class ShapeParameterEditor2 : UserControl {
        double currentValue;
        string parameterId;
        IDMProfileShapeParameter parameter;
        /// <summary>
        /// Cleared by LoadParameter while it sets controls, so the track bar handler does not treat
        /// loading as a user edit.
        /// </summary>
        bool handleValueChanges = true;
        double defaultMaximum = 3000;
        double defaultMinimum = 10;
        Timer notifyTimer;
        System.ComponentModel.IContainer components;
        Priteza.Framework.Skin.Controls.AdvancedLabel labelName;
        Priteza.Framework.Skin.Controls.NumericUpDownEx numericValue;
        Priteza.Framework.Skin.Controls.CustomTrackBar trackBar;
        Label labelFrom;
        Priteza.Framework.Skin.Controls.NumericUpDownEx numericFrom;
        Priteza.Framework.Skin.Controls.NumericUpDownEx numericTo;
        Label labelTo;
        Label labelDefault;
        public ShapeParameterEditor2() {
            InitializeComponent();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread. That
            // is why the elapsed handler marshals back with Invoke.
            notifyTimer = new Timer(100);
            notifyTimer.Elapsed += OnNotifyTimerElapsed;
        }
        public event ValueChangedHandler ValueChanged;
        internal double ParameterValue {
            get { return numericValue.GetValue(); }
            set
            {
                if (numericValue.ReadOnly) {
                    return;
                }
                numericValue.SetValue(value);
                // The track bar holds integers only, so 12.7 puts the thumb at 12 while the box
                // keeps 12.7.
                trackBar.Value = (int)value;
            }
        }
        public void ApplySkin()
        {
            SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>(0));
        }
        void OnNotifyTimerElapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping first makes the timer act as a one-shot, so one pause produces one event.
            // The callback reads parameter, which is set only by LoadParameter.
            notifyTimer.Stop();
            this.Invoke(new MethodInvoker(() => { if (ValueChanged != null) { ValueChanged(parameterId, currentValue, parameter.IsCustomModified); } }));
        }
        internal void LoadParameter(string id, IDMProfileShapeParameter shapeParameter, bool reserved, bool isCorner)
        {
            parameterId = id;
            currentValue = shapeParameter.Value;
            // The first letter of the name selects the defaults. Names starting with "a" are
            // angles capped at 179; others are capped at 3000. Only "be" and "te" may go down to
            // 0; all others start at 10.
            bool isAngle = shapeParameter.Name.StartsWith("a");
            defaultMaximum = isAngle ? 179 : 3000;
            defaultMinimum = shapeParameter.Name == "be" || shapeParameter.Name == "te" ? 0 : 10;
            string caption = string.Empty;
            if (shapeParameter.Name.StartsWith("b")) {
                caption = FrameworkStrings.WIDTH;
            }
            if (shapeParameter.Name.StartsWith("h")) {
                caption = FrameworkStrings.HEIGHT;
            }
            if (shapeParameter.Name.StartsWith("t")) {
                caption = FrameworkStrings.MATERIAL_PARAMETER_REFL_DEPTH;
            }
            // The caption checks run in order and a later match overwrites an earlier one, so the
            // angle caption wins last. The corner checks below then replace the whole label for
            // the exact names b1, t1, b and t.
            if (isAngle) {
                caption = FrameworkStrings.ANGLE;
            }
            this.labelName.Text = caption + " (" + shapeParameter.Name + ")";
            if (shapeParameter.Name == "b1" & isCorner) {
                this.labelName.Text = FrameworkStrings.WIDTH_LEFT + " (" + shapeParameter.Name + ")";
            }
            if (shapeParameter.Name == "t1" & isCorner) {
                this.labelName.Text = FrameworkStrings.DEPTH_RIGHT + " (" + shapeParameter.Name + ")";
            }
            if (shapeParameter.Name == "b" & isCorner) {
                this.labelName.Text = FrameworkStrings.WIDTH_RIGHT + " (" + shapeParameter.Name + ")";
            }
            if (shapeParameter.Name == "t" & isCorner) {
                this.labelName.Text = FrameworkStrings.DEPTH_LEFT + " (" + shapeParameter.Name + ")";
            }
            bool readOnly = false;
            // An explicit From or To on the parameter overrides the default limits. A missing
            // limit leaves its box marked Empty rather than showing the default.
            double minimum = shapeParameter.From.HasValue ? shapeParameter.From.Value : defaultMinimum;
            double maximum = shapeParameter.To.HasValue ? shapeParameter.To.Value : defaultMaximum;
            handleValueChanges = false;
            numericValue.SetValue(shapeParameter.Value, readOnly);
            if (shapeParameter.From.HasValue) {
                numericFrom.SetValue(minimum, readOnly);
            } else {
                numericFrom.Empty = true;
            }
            if (shapeParameter.To.HasValue) {
                numericTo.SetValue(maximum, readOnly);
            } else {
                numericTo.Empty = true;
            }
            trackBar.Enabled = !readOnly;
            trackBar.Minimum = (int)minimum;
            // The upper end is widened to cover the default and current values. For example, To
            // 500, DefaultValue 600 and Value 550 give a maximum of 600.
            trackBar.Maximum = (int)Math.Max(Math.Max(maximum, shapeParameter.DefaultValue), shapeParameter.Value);
            int tickRange = trackBar.Maximum - trackBar.Minimum;
            // A zero span happens when minimum equals maximum; the maximum itself is then used as
            // the tick frequency. Otherwise one tick spans the whole range, for example 10..600
            // gives 590.
            if (tickRange == 0) {
                tickRange = trackBar.Maximum;
            }
            trackBar.TickFrequency = tickRange;
            // A value below the lower limit, such as 5 against a minimum of 10, lowers the minimum
            // to 5 so the thumb can still show it.
            if (shapeParameter.Value < trackBar.Minimum) {
                trackBar.Minimum = (int)shapeParameter.Value;
            }
            if (shapeParameter.Value > trackBar.Maximum) {
                trackBar.Maximum = (int)shapeParameter.Value;
            }
            if (shapeParameter.Value >= trackBar.Minimum) {
                trackBar.Value = (int)shapeParameter.Value;
            } else {
                trackBar.Value = trackBar.Minimum;
            }
            parameter = shapeParameter;
            handleValueChanges = true;
        }
        private void OnTrackBarValueChanged(object sender, EventArgs e)
        {
            if (!handleValueChanges) {
                return;
            }
            // The integer parts are compared, so a track bar at 12 leaves a box value of 12.5
            // unchanged. Stop followed by Start restarts the 100 ms countdown on every move.
            if (trackBar.Value != (int)numericValue.Value) {
                numericValue.SetValue(trackBar.Value);
            }
            currentValue = (double)numericValue.Value;
            notifyTimer.Stop();
            notifyTimer.Start();
        }
        private void OnNumericValueChanged(object sender, EventArgs e)
        {
            // The typed value is clamped to the track bar range before syncing.
            if ((int)numericValue.Value < trackBar.Minimum) {
                numericValue.SetValue(trackBar.Minimum);
            }
            if ((int)numericValue.Value > trackBar.Maximum) {
                numericValue.SetValue(trackBar.Maximum);
            }
            // When the thumb has to move, setting it raises the track bar handler, which records
            // the value and restarts the timer. Only when the thumb is already in place is that
            // work done here, so each change restarts the timer once.
            if (trackBar.Value != (int)numericValue.Value) {
                trackBar.Value = (int)numericValue.Value;
            } else {
                currentValue = (double)numericValue.Value;
                notifyTimer.Stop();
                notifyTimer.Start();
            }
        }
        void OnFromValueChanged(object sender, EventArgs e)
        {
            // Writes into the parameter object only; the track bar range is not changed here.
            parameter.From = (double)numericFrom.Value;
        }
        void OnToValueChanged(object sender, EventArgs e)
        {
            parameter.To = (double)numericTo.Value;
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Receives the parameter id given to LoadParameter, the new value, and the parameter's
        /// IsCustomModified flag.
        /// </summary>
        public delegate void ValueChangedHandler(string parameterID, double value, bool customModified);
        /// <summary>
        /// Wires the ValueChanged handlers of the three boxes and the track bar, which is how user
        /// edits reach the methods above.
        /// </summary>
        void InitializeComponent() {
            labelName = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            numericValue = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            trackBar = new Priteza.Framework.Skin.Controls.CustomTrackBar();
            labelFrom = new Label();
            numericFrom = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            numericTo = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            labelTo = new Label();
            labelDefault = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            this.SuspendLayout();
            this.labelName.BackColor = System.Drawing.Color.Transparent;
            this.labelName.Location = new System.Drawing.Point(0, 10);
            this.labelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelName.Name = "m_labelName";
            this.labelName.Size = new System.Drawing.Size(200, 31);
            this.labelName.TabIndex = 63;
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.numericValue.BackColor = System.Drawing.Color.White;
            this.numericValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.numericValue.DecimalPlaces = 2;
            this.numericValue.DefaultIncrement = null;
            this.numericValue.Empty = false;
            this.numericValue.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericValue.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericValue.IsIncrementOnMouseWheel = true;
            this.numericValue.ListIncrement = new decimal[] {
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
            this.numericValue.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.numericValue.Location = new System.Drawing.Point(494, 9);
            this.numericValue.Margin = new System.Windows.Forms.Padding(6);
            this.numericValue.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericValue.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.numericValue.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericValue.MinimumSize = new System.Drawing.Size(0, 38);
            this.numericValue.Name = "m_numericValue";
            this.numericValue.QuickMode = false;
            this.numericValue.ReadOnly = false;
            this.numericValue.Size = new System.Drawing.Size(100, 38);
            this.numericValue.SizeButtons = new System.Drawing.Size(192, 20);
            this.numericValue.TabIndex = 62;
            this.numericValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.numericValue.UnitID = Priteza.Framework.Unit.UnitID.UNITLESS;
            this.numericValue.UseUnitsFromSettings = false;
            this.numericValue.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericValue.ValueHidden = false;
            this.numericValue.VisibleButtons = false;
            this.numericValue.VisibleIncrementButton = false;
            this.numericValue.VisibleUnit = false;
            this.numericValue.ValueChanged += new System.EventHandler(OnNumericValueChanged);
            this.trackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar.Location = new System.Drawing.Point(606, -1);
            this.trackBar.Margin = new System.Windows.Forms.Padding(6);
            this.trackBar.Name = "m_customTrackBar";
            this.trackBar.Size = new System.Drawing.Size(158, 90);
            this.trackBar.TabIndex = 64;
            this.trackBar.TickColor = System.Drawing.Color.Black;
            this.trackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar.ValueChanged += new System.EventHandler(OnTrackBarValueChanged);
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(210, 13);
            this.labelFrom.Name = "label1";
            this.labelFrom.Size = new System.Drawing.Size(61, 25);
            this.labelFrom.TabIndex = 65;
            this.labelFrom.Text = "From";
            this.numericFrom.BackColor = System.Drawing.Color.White;
            this.numericFrom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.numericFrom.DecimalPlaces = 2;
            this.numericFrom.DefaultIncrement = null;
            this.numericFrom.Empty = false;
            this.numericFrom.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericFrom.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericFrom.IsIncrementOnMouseWheel = true;
            this.numericFrom.ListIncrement = new decimal[] {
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
            this.numericFrom.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.numericFrom.Location = new System.Drawing.Point(279, 9);
            this.numericFrom.Margin = new System.Windows.Forms.Padding(6);
            this.numericFrom.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericFrom.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.numericFrom.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericFrom.MinimumSize = new System.Drawing.Size(0, 38);
            this.numericFrom.Name = "m_numericUpDownFrom";
            this.numericFrom.QuickMode = false;
            this.numericFrom.ReadOnly = false;
            this.numericFrom.Size = new System.Drawing.Size(100, 38);
            this.numericFrom.SizeButtons = new System.Drawing.Size(384, 20);
            this.numericFrom.TabIndex = 66;
            this.numericFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.numericFrom.UnitID = Priteza.Framework.Unit.UnitID.UNITLESS;
            this.numericFrom.UseUnitsFromSettings = false;
            this.numericFrom.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericFrom.ValueHidden = false;
            this.numericFrom.VisibleButtons = false;
            this.numericFrom.VisibleIncrementButton = false;
            this.numericFrom.VisibleUnit = false;
            this.numericFrom.ValueChanged += new System.EventHandler(OnFromValueChanged);
            this.numericTo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.numericTo.BackColor = System.Drawing.Color.White;
            this.numericTo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.numericTo.DecimalPlaces = 2;
            this.numericTo.DefaultIncrement = null;
            this.numericTo.Empty = false;
            this.numericTo.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericTo.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericTo.IsIncrementOnMouseWheel = true;
            this.numericTo.ListIncrement = new decimal[] {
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
            this.numericTo.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.numericTo.Location = new System.Drawing.Point(811, 9);
            this.numericTo.Margin = new System.Windows.Forms.Padding(6);
            this.numericTo.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericTo.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.numericTo.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericTo.MinimumSize = new System.Drawing.Size(0, 38);
            this.numericTo.Name = "m_numericUpDownTo";
            this.numericTo.QuickMode = false;
            this.numericTo.ReadOnly = false;
            this.numericTo.Size = new System.Drawing.Size(100, 38);
            this.numericTo.SizeButtons = new System.Drawing.Size(768, 20);
            this.numericTo.TabIndex = 68;
            this.numericTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.numericTo.UnitID = Priteza.Framework.Unit.UnitID.UNITLESS;
            this.numericTo.UseUnitsFromSettings = false;
            this.numericTo.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericTo.ValueHidden = false;
            this.numericTo.VisibleButtons = false;
            this.numericTo.VisibleIncrementButton = false;
            this.numericTo.VisibleUnit = false;
            this.numericTo.ValueChanged += new System.EventHandler(OnToValueChanged);
            this.labelTo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(765, 13);
            this.labelTo.Name = "label2";
            this.labelTo.Size = new System.Drawing.Size(37, 25);
            this.labelTo.TabIndex = 67;
            this.labelTo.Text = "To";
            this.labelDefault.AutoSize = true;
            this.labelDefault.Location = new System.Drawing.Point(405, 13);
            this.labelDefault.Name = "label3";
            this.labelDefault.Size = new System.Drawing.Size(80, 25);
            this.labelDefault.TabIndex = 69;
            this.labelDefault.Text = "Default";
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelDefault);
            this.Controls.Add(this.numericTo);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.numericFrom);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.numericValue);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "ShapeParameterTrackBarControl2";
            this.Size = new System.Drawing.Size(950, 58);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
