/*
 * A WinForms user control that edits one numeric shape parameter through a label, a numeric box, a
 * track bar and a lock toggle. UpdateParameter loads a parameter and chooses the label and range
 * from its name. It fills the controls while event handling is switched off, and afterwards the
 * track bar and numeric box keep each other in step. Track-bar changes restart a 100 ms timer, so
 * ValueChanged fires on the UI thread only once movement pauses. The lock toggle switches between
 * the parameter's own From/To range and the wide custom range, and unlocking restores the default
 * value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;

namespace SanitaryBrowser
{
	public class ShapeParameterEditor : UserControl
	{
		/// <summary>
		/// customModified carries the stored parameter's IsCustomModified flag at the moment the
		/// event fires.
		/// </summary>
		public delegate void ValueChangedHandler(string parameterID, double value, bool customModified);

		/// <summary>
		/// Debounce timer: every track-bar change stops and restarts it, so only the last value of
		/// a drag is reported.
		/// </summary>
		private System.Timers.Timer m_timer;

		private double m_value;

		private string m_parameterId;

		private IDMProfileShapeParameter m_parameter;

		/// <summary>
		/// Overwritten in UpdateParameter: 179 for names starting with "a", otherwise 3000.
		/// </summary>
		private double m_maximum = 3000.0;

		/// <summary>
		/// Overwritten in UpdateParameter: 0 for "be" and "te", otherwise 10.
		/// </summary>
		private double m_minimum = 10.0;

		/// <summary>
		/// Cleared while UpdateParameter writes the controls, so those programmatic changes neither
		/// start the timer nor run the lock handler.
		/// </summary>
		private bool m_raiseEvents = true;

		private IContainer components;

		private AdvancedLabel m_labelName;

		private NumericUpDownEx m_numericValue;

		private CustomTrackBar m_customTrackBar;

		private AdvancedButton m_lockButton;

		public event ValueChangedHandler ValueChanged;

		public ShapeParameterEditor()
		{
			InitializeComponent();
			m_timer = new System.Timers.Timer(100.0);
			m_timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerElapsed);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The track bar stretches with the control's width, so the lock button is moved to sit
			// just after its right edge.
			m_lockButton.Location = new Point(m_customTrackBar.Right, m_lockButton.Location.Y);
		}

		public void ApplySkin()
		{
			m_lockButton.Icon = SkinManager.GetIconById("Main\\locked.ico", 16);
			m_lockButton.DisabledIcon = SkinManager.GetIconById("Main\\locked_.ico", 16);
			SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());
		}

		private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			m_timer.Stop();
			// System.Timers.Timer raises Elapsed on a pool thread, so the event is marshalled to
			// the control's thread.
			Invoke((MethodInvoker)delegate
			{
				if (ValueChanged != null)
				{
					ValueChanged(m_parameterId, m_value, m_parameter.IsCustomModified);
				}
			});
		}

		internal void UpdateParameter(string parameterId, IDMProfileShapeParameter parameter, bool showLockButton, bool useSideLabels)
		{
			m_parameterId = parameterId;
			m_value = parameter.Value;
			// For example, "a1" gives an angle range of 10 to 179, while "be" gives 0 to 3000.
			bool isAngle = parameter.Name.StartsWith("a");
			m_maximum = (isAngle ? 179 : 3000);
			m_minimum = ((parameter.Name == "be" || parameter.Name == "te") ? 0 : 10);
			string label = string.Empty;
			if (parameter.Name.StartsWith("b"))
			{
				label = FrameworkStrings.WIDTH;
			}
			if (parameter.Name.StartsWith("h"))
			{
				label = FrameworkStrings.HEIGHT;
			}
			if (parameter.Name.StartsWith("t"))
			{
				label = FrameworkStrings.MATERIAL_PARAMETER_REFL_DEPTH;
			}
			// The angle check comes last, so it overrides any earlier prefix match.
			if (isAngle)
			{
				label = FrameworkStrings.ANGLE;
			}
			m_labelName.Text = label + " (" + parameter.Name + ")";
			// With side labels, the whole text is replaced and the name suffix is dropped.
			if (parameter.Name == "b1" & useSideLabels)
			{
				m_labelName.Text = FrameworkStrings.WIDTH_LEFT;
			}
			if (parameter.Name == "t1" & useSideLabels)
			{
				m_labelName.Text = FrameworkStrings.DEPTH_RIGHT;
			}
			if (parameter.Name == "b" & useSideLabels)
			{
				m_labelName.Text = FrameworkStrings.WIDTH_RIGHT;
			}
			if (parameter.Name == "t" & useSideLabels)
			{
				m_labelName.Text = FrameworkStrings.DEPTH_LEFT;
			}
			// The value is editable only when From, To and StepSize are all set and From differs
			// from To.
			bool isFixed = true;
			if (parameter.From.HasValue && parameter.To.HasValue && parameter.StepSize.HasValue)
			{
				isFixed = parameter.From == parameter.To;
			}
			double rangeFrom = parameter.From.HasValue ? parameter.From.Value : m_minimum;
			double rangeTo = parameter.To.HasValue ? parameter.To.Value : m_maximum;
			// A custom-modified value ignores From/To, uses the wide range and stays editable.
			if (parameter.IsCustomModified)
			{
				isFixed = false;
				rangeFrom = m_minimum;
				rangeTo = m_maximum;
			}
			m_raiseEvents = false;
			m_numericValue.SetValue(parameter.Value, isFixed);
			m_lockButton.Visible = showLockButton;
			m_customTrackBar.Enabled = !isFixed;
			m_customTrackBar.Minimum = (int)rangeFrom;
			// The maximum is widened to cover the default and the current value, e.g. To=200 with
			// default 250 gives 250.
			m_customTrackBar.Maximum = (int)Math.Max(Math.Max(rangeTo, parameter.DefaultValue), parameter.Value);
			// One tick spans the whole range. When the minimum equals the maximum, the maximum is
			// used instead, so the frequency is not 0.
			int tickFrequency = m_customTrackBar.Maximum - m_customTrackBar.Minimum;
			if (tickFrequency == 0)
			{
				tickFrequency = m_customTrackBar.Maximum;
			}
			m_customTrackBar.TickFrequency = tickFrequency;
			// The bounds are stretched so that the value assigned below fits.
			if (parameter.Value < (double)m_customTrackBar.Minimum)
			{
				m_customTrackBar.Minimum = (int)parameter.Value;
			}
			if (parameter.Value > (double)m_customTrackBar.Maximum)
			{
				m_customTrackBar.Maximum = (int)parameter.Value;
			}
			m_customTrackBar.Value = (int)parameter.Value;
			// Stored only now, but the timer and the lock handler both read it, so it must be set
			// before either runs.
			m_parameter = parameter;
			m_lockButton.Checked = parameter.IsCustomModified;
			if (parameter.IsCustomModified)
			{
				m_lockButton.Visible = true;
			}
			m_raiseEvents = true;
		}

		internal double ParameterValue
		{
			get
			{
				return m_numericValue.GetValue();
			}
			set
			{
				// A fixed parameter ignores writes.
				if (m_numericValue.ReadOnly)
				{
					return;
				}
				m_numericValue.SetValue(value);
				// Truncates, e.g. 12.7 puts the bar at 12.
				m_customTrackBar.Value = (int)value;
			}
		}

		private void OnTrackBarValueChanged(object sender, EventArgs e)
		{
			if (m_raiseEvents)
			{
				// Copies only when the integer parts differ, so a typed 12.5 survives while the
				// bar sits at 12.
				if (m_customTrackBar.Value != (int)m_numericValue.Value)
				{
					m_numericValue.SetValue((double)m_customTrackBar.Value);
				}
				m_value = (double)m_numericValue.Value;
				m_timer.Stop();
				m_timer.Start();
			}
		}

		private void OnNumericValueChanged(object sender, EventArgs e)
		{
			// Clamps typed input to the bar's current range; unlike the other handlers, this one
			// runs even while events are off.
			if ((int)m_numericValue.Value < m_customTrackBar.Minimum)
			{
				m_numericValue.SetValue((double)m_customTrackBar.Minimum);
			}
			if ((int)m_numericValue.Value > m_customTrackBar.Maximum)
			{
				m_numericValue.SetValue((double)m_customTrackBar.Maximum);
			}
			if (m_customTrackBar.Value != (int)m_numericValue.Value)
			{
				m_customTrackBar.Value = (int)m_numericValue.Value;
			}
		}

		private void OnLockButtonCheckedChanged(object sender, EventArgs e)
		{
			if (!m_raiseEvents)
			{
				return;
			}
			if (m_lockButton.Checked)
			{
				m_customTrackBar.Enabled = true;
				m_numericValue.ReadOnly = false;
				m_parameter.IsCustomModified = true;
				m_customTrackBar.Minimum = (int)m_minimum;
				m_customTrackBar.Maximum = (int)m_maximum;
				m_customTrackBar.TickFrequency = m_customTrackBar.Maximum - m_customTrackBar.Minimum;
				return;
			}
			m_customTrackBar.Enabled = false;
			m_numericValue.ReadOnly = true;
			// Unchecking something that was never custom only disables editing.
			if (!m_parameter.IsCustomModified)
			{
				return;
			}
			bool isFixed = true;
			if (m_parameter.From.HasValue && m_parameter.To.HasValue && m_parameter.StepSize.HasValue)
			{
				isFixed = m_parameter.From == m_parameter.To;
			}
			m_customTrackBar.Enabled = !isFixed;
			m_numericValue.ReadOnly = isFixed;
			m_parameter.IsCustomModified = false;
			// A default of 0 counts as no default, and the value is left alone.
			if (m_parameter.DefaultValue != 0.0)
			{
				m_parameter.Value = m_parameter.DefaultValue;
			}
			double rangeFrom = m_parameter.From.HasValue ? m_parameter.From.Value : m_minimum;
			double rangeTo = m_parameter.To.HasValue ? m_parameter.To.Value : m_maximum;
			m_customTrackBar.Minimum = (int)rangeFrom;
			m_customTrackBar.Maximum = (int)Math.Max(Math.Max(rangeTo, m_parameter.DefaultValue), m_parameter.Value);
			int tickFrequency = m_customTrackBar.Maximum - m_customTrackBar.Minimum;
			if (tickFrequency == 0)
			{
				tickFrequency = m_customTrackBar.Maximum;
			}
			m_customTrackBar.TickFrequency = tickFrequency;
			if (m_parameter.DefaultValue != 0.0)
			{
				// The setter returns early when the box is read-only, so the SetValue call that
				// follows covers the fixed case.
				ParameterValue = m_parameter.DefaultValue;
				m_numericValue.SetValue(m_parameter.DefaultValue, m_numericValue.ReadOnly);
				if (m_customTrackBar.Value != (int)m_numericValue.Value)
				{
					m_customTrackBar.Value = (int)m_numericValue.Value;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			m_labelName = new AdvancedLabel();
			m_lockButton = new AdvancedButton();
			m_numericValue = new NumericUpDownEx();
			m_customTrackBar = new CustomTrackBar();
			((ISupportInitialize)m_customTrackBar).BeginInit();
			SuspendLayout();
			m_labelName.BackColor = Color.Transparent;
			m_labelName.Location = new Point(0, 5);
			m_labelName.Name = "m_labelName";
			m_labelName.Size = new Size(100, 16);
			m_labelName.TabIndex = 63;
			m_labelName.TextAlign = ContentAlignment.MiddleRight;
			m_numericValue.BackColor = Color.White;
			m_numericValue.BorderStyle = BorderStyle.Fixed3D;
			m_numericValue.DecimalPlaces = 2;
			m_numericValue.Empty = false;
			m_numericValue.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			m_numericValue.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			m_numericValue.IsIncrementOnMouseWheel = true;
			m_numericValue.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			m_numericValue.ListIncrementForImperialSystem = new string[8] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
			m_numericValue.Location = new Point(110, 4);
			m_numericValue.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
			m_numericValue.MeasurementSystem = MeasurementSystem.Metric;
			m_numericValue.Minimum = default(decimal);
			m_numericValue.MinimumSize = new Size(0, 20);
			m_numericValue.Name = "m_numericValue";
			m_numericValue.QuickMode = false;
			m_numericValue.ReadOnly = false;
			m_numericValue.Size = new Size(50, 20);
			m_numericValue.SizeButtons = new Size(24, 20);
			m_numericValue.TabIndex = 62;
			m_numericValue.TextAlign = HorizontalAlignment.Left;
			m_numericValue.UnitID = UnitID.None;
			m_numericValue.UseUnitsFromSettings = false;
			m_numericValue.Value = default(decimal);
			m_numericValue.ValueHidden = false;
			m_numericValue.VisibleButtons = false;
			m_numericValue.VisibleIncrementButton = false;
			m_numericValue.VisibleUnit = false;
			m_numericValue.ValueChanged += new EventHandler(OnNumericValueChanged);
			m_customTrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_customTrackBar.Location = new Point(165, -5);
			m_customTrackBar.Name = "m_customTrackBar";
			m_customTrackBar.Size = new Size(86, 45);
			m_customTrackBar.TabIndex = 64;
			m_customTrackBar.TickColor = Color.Black;
			m_customTrackBar.TickStyle = TickStyle.TopLeft;
			m_customTrackBar.ValueChanged += new EventHandler(OnTrackBarValueChanged);
			m_lockButton.ActiveTextColor = false;
			m_lockButton.AdvancedMode = true;
			m_lockButton.AutoCheck = true;
			m_lockButton.AutoScaleIcon = false;
			m_lockButton.BackColorGradient = Color.White;
			m_lockButton.BackgroundImageLayout = ImageLayout.Stretch;
			m_lockButton.BorderStyleLeft = BorderStyles.None;
			m_lockButton.BorderStyleRight = BorderStyles.None;
			m_lockButton.BottomColorGradient = Color.Empty;
			m_lockButton.Checked = false;
			m_lockButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_lockButton.Description = "";
			m_lockButton.DisabledIcon = null;
			m_lockButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
			m_lockButton.Icon = null;
			m_lockButton.IconMouseDown = null;
			m_lockButton.IconMouseOver = null;
			m_lockButton.Id = null;
			m_lockButton.IgnoreSkin = false;
			m_lockButton.Location = new Point(271, 3);
			m_lockButton.Name = "m_lockButton";
			m_lockButton.OneLine = false;
			m_lockButton.Orientation = Orientation.Horizontal;
			m_lockButton.ShowDialogIndicator = false;
			m_lockButton.ShowMenuIndicator = false;
			m_lockButton.ShowSettingsIndicator = false;
			m_lockButton.Size = new Size(24, 24);
			m_lockButton.Style = ButtonStyles.Flat;
			m_lockButton.TabIndex = 64;
			m_lockButton.TextAntiAlias = false;
			m_lockButton.TextOffset = 0;
			m_lockButton.UseOverline = false;
			m_lockButton.UseRightLine = false;
			m_lockButton.UseVisualStyleBackColor = true;
			m_lockButton.CheckedChanged += new EventHandler(OnLockButtonCheckedChanged);
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_lockButton);
			Controls.Add(m_customTrackBar);
			Controls.Add(m_labelName);
			Controls.Add(m_numericValue);
			Name = "ShapeParameterTrackBarControl";
			Size = new Size(310, 30);
			((ISupportInitialize)m_customTrackBar).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
