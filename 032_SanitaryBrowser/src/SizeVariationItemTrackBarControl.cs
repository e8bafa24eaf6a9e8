/*
 * Shows one size parameter of a model as a label, a numeric box and a track bar that are kept in
 * step. LoadVariation takes the range, step and starting value from the variation's item and from
 * the object's stored custom value. After that, a scroll or a typed number is clamped, snapped to
 * the step and written straight to the object. ValueChanged is raised only once 100 ms pass with
 * no further change, so a drag gives one notification rather than one per tick.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

// ReSharper disable once CheckNamespace
namespace SanitaryBrowser
{
	/// <summary>
	/// Класс, представляющий элемент управления для отображения и изменения размерного параметра модели с использованием TrackBar.
	/// </summary>
	public class SizeVariationItemTrackBarControl : UserControl
	{
		public delegate void ValueChangedHandler(GeometryTransformationVariationItem propertyItem, double value);

		public event ValueChangedHandler ValueChanged;

		private double previousValue;

		private double currentValue;

		private double maximumValue = 9000000.0;

		private double minimumValue = 1.0;

		/// <summary>
		/// Snapping step for the track bar, taken from the item's Intervall when a variation is
		/// loaded.
		/// </summary>
		private uint interval = 1u;

		/// <summary>
		/// Cleared while LoadVariation fills the controls, so any OnTrackBarScroll reached during
		/// setup returns before writing to the object.
		/// </summary>
		private bool isScrollEnabled = true;

		private System.Timers.Timer valueChangedTimer;

		private DrametroObject currentObject;

		private IContainer components;

		private AdvancedLabel labelName;

		private NumericUpDownEx numericValue;

		private CustomTrackBar trackBar;

		private GeometryTransformationVariation VariationGroup { get; set; }

		private GeometryTransformationVariationItem VariationItem { get; set; }

		/// <summary>
		/// The setter is ignored when the numeric box is read-only. Otherwise it updates the box
		/// and the bar, with the bar getting the value truncated to an integer.
		/// </summary>
		internal double SelectedValue
		{
			get
			{
				return numericValue.GetValue();
			}
			set
			{
				if (!numericValue.ReadOnly)
				{
					numericValue.SetValue(value);
					trackBar.Value = (int)value;
				}
			}
		}

		/// <summary>
		/// Конструктор класса <see cref="SizeVariationItemTrackBarControl"/>.
		/// </summary>
		public SizeVariationItemTrackBarControl()
		{
			InitializeComponent();
			// The timer raises Elapsed on a thread-pool thread, which is why
			// OnValueChangedTimerElapsed marshals back with Invoke.
			valueChangedTimer = new System.Timers.Timer(100.0);
			valueChangedTimer.Enabled = false;
			valueChangedTimer.Elapsed += OnValueChangedTimerElapsed;
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);
		}

		public void ApplySkin()
		{
			Get.SkinManager.Skin.ProcessControlHirerarchy(this, new List<System.Type>());
		}

		/// <summary>
		/// Загружает вариацию размера объекта в элемент управления.
		/// </summary>
		/// <param name="drametroObject">Объект DrametroObject, представляющий загружаемый объект.</param>
		/// <param name="item">Вариация размера геометрического преобразования для загрузки.</param>
		public void LoadVariation(DrametroObject drametroObject, GeometryTransformationVariation item)
		{
			if (drametroObject == null)
			{
				if (base.Enabled)
				{
					base.Enabled = false;
				}
				return;
			}
			if (!base.Enabled)
			{
				base.Enabled = true;
			}
			currentObject = drametroObject;
			VariationGroup = item;
			GeometryTransformationVariationItem geometryTransformationVariationItem = null;
			// The loop keeps only the last entry of Values. If that entry is not a
			// GeometryTransformationVariationItem, VariationItem becomes null and loading stops.
			foreach (object value in ((VariationProperty)item).Values.Values)
			{
				geometryTransformationVariationItem = value as GeometryTransformationVariationItem;
			}
			VariationItem = geometryTransformationVariationItem;
			if (geometryTransformationVariationItem == null)
			{
				return;
			}
			minimumValue = geometryTransformationVariationItem.Wert_UG;
			maximumValue = geometryTransformationVariationItem.Wert_OG;
			interval = geometryTransformationVariationItem.Intervall;
			labelName.Text = ((VariationProperty)item).Description;
			isScrollEnabled = false;
			try
			{
				numericValue.SetValue(geometryTransformationVariationItem.Standardwert, false);
				trackBar.Enabled = true;
				trackBar.Maximum = (int)maximumValue;
				trackBar.Minimum = (int)minimumValue;
				// The tick spacing equals the whole range, so only the end ticks show. With
				// Minimum equal to Maximum the range is 0, so Maximum is used as the spacing
				// instead.
				int tickFrequency = trackBar.Maximum - trackBar.Minimum;
				if (tickFrequency == 0)
				{
					tickFrequency = trackBar.Maximum;
				}
				trackBar.TickFrequency = tickFrequency;
				// The object's custom value wins; the item's Standardwert is used only when the
				// object has none stored.
				uint startValue = currentObject.GetGeometryTransformationCustomWert(((VariationPropertyItem)geometryTransformationVariationItem).VariationProperty?.GetGeometryTransformationVariation()) ?? geometryTransformationVariationItem.Standardwert;
				if (startValue >= trackBar.Minimum && startValue <= trackBar.Maximum)
				{
					trackBar.Value = (int)startValue;
				}
				else
				{
					// An out-of-range start value is reported, and the bar falls back to the
					// minimum.
					PritezaMessageBox.Show("Standard value is not in range");
					trackBar.Value = (int)minimumValue;
				}
				numericValue.SetValue(trackBar.Value);
				previousValue = trackBar.Value;
			}
			finally
			{
				isScrollEnabled = true;
			}
		}

		private void OnTrackBarScroll(object sender, System.EventArgs e)
		{
			if (!isScrollEnabled || VariationItem == null)
			{
				return;
			}
			int step = (int)interval;
			int snappedValue = trackBar.Value;
			previousValue = trackBar.Value;
			// Rounds to the nearest multiple of the step and then clamps to the bar's range. For
			// example, with step 5 a value of 13 gives 13/5 = 2.6, which rounds to 3, so the
			// result is 15.
			snappedValue = (int)System.Math.Round((double)snappedValue / (double)step) * step;
			snappedValue = System.Math.Max(trackBar.Minimum, System.Math.Min(trackBar.Maximum, snappedValue));
			trackBar.Value = snappedValue;
			if (trackBar.Value != (int)numericValue.Value)
			{
				numericValue.SetValue(trackBar.Value);
			}
			currentValue = (double)numericValue.Value;
			currentObject.SetGeometryTransformationCustomWert(((VariationPropertyItem)VariationItem).VariationProperty?.GetGeometryTransformationVariation(), (uint)currentValue);
			// Restarting the timer on every scroll delays ValueChanged until 100 ms after the last
			// one.
			valueChangedTimer.Stop();
			valueChangedTimer.Start();
		}

		private void OnTrackBarValueChanged(object sender, System.EventArgs e)
		{
		}

		private void OnNumericValueChanged(object sender, System.EventArgs e)
		{
			// Clamps a typed value to the bar's range before syncing. The snapping and the write
			// to the object then happen through OnTrackBarScroll.
			if ((int)numericValue.Value < trackBar.Minimum)
			{
				numericValue.SetValue(trackBar.Minimum);
			}
			if ((int)numericValue.Value > trackBar.Maximum)
			{
				numericValue.SetValue(trackBar.Maximum);
			}
			if (trackBar.Value != (int)numericValue.Value)
			{
				trackBar.Value = (int)numericValue.Value;
				OnTrackBarScroll(sender, e);
			}
		}

		private void OnValueChangedTimerElapsed(object sender, ElapsedEventArgs e)
		{
			valueChangedTimer.Stop();
			// Invoke runs the event on the control's UI thread.
			Invoke(new MethodInvoker(delegate
			{
				ValueChanged?.Invoke(VariationItem, currentValue);
			}));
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
			trackBar = new Priteza.Framework.Skin.Controls.CustomTrackBar();
			labelName = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			numericValue = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			((System.ComponentModel.ISupportInitialize)trackBar).BeginInit();
			SuspendLayout();
			trackBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			trackBar.Location = new System.Drawing.Point(259, 0);
			trackBar.Margin = new System.Windows.Forms.Padding(6);
			trackBar.Name = "m_trackBar";
			trackBar.Size = new System.Drawing.Size(197, 90);
			trackBar.TabIndex = 64;
			trackBar.TickColor = System.Drawing.Color.Black;
			trackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			trackBar.Scroll += new System.EventHandler(OnTrackBarScroll);
			trackBar.ValueChanged += new System.EventHandler(OnTrackBarValueChanged);
			labelName.BackColor = System.Drawing.Color.Transparent;
			labelName.Location = new System.Drawing.Point(0, 0);
			labelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			labelName.Name = "m_labelName";
			labelName.Size = new System.Drawing.Size(261, 58);
			labelName.TabIndex = 63;
			labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			numericValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			numericValue.BackColor = System.Drawing.Color.White;
			numericValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			numericValue.DecimalPlaces = 2;
			numericValue.DefaultIncrement = null;
			numericValue.Empty = false;
			numericValue.Increment = new decimal(new int[4] { 1, 0, 0, 0 });
			numericValue.IncrementImperial = new decimal(new int[4] { 1, 0, 0, 0 });
			numericValue.IsIncrementOnMouseWheel = true;
			numericValue.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			numericValue.ListIncrementForImperialSystem = new string[8] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
			numericValue.Location = new System.Drawing.Point(468, 8);
			numericValue.Margin = new System.Windows.Forms.Padding(6);
			numericValue.Maximum = new decimal(new int[4] { 1000000000, 0, 0, 0 });
			numericValue.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			numericValue.Minimum = new decimal(new int[4]);
			numericValue.MinimumSize = new System.Drawing.Size(0, 38);
			numericValue.Name = "m_numericValue";
			numericValue.QuickMode = false;
			numericValue.ReadOnly = false;
			numericValue.Size = new System.Drawing.Size(123, 38);
			numericValue.SizeButtons = new System.Drawing.Size(196608, 20);
			numericValue.TabIndex = 62;
			numericValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			numericValue.UnitID = Priteza.Framework.Unit.UnitID.Metre;
			numericValue.UseUnitsFromSettings = false;
			numericValue.Value = new decimal(new int[4]);
			numericValue.ValueHidden = false;
			numericValue.VisibleButtons = false;
			numericValue.VisibleIncrementButton = false;
			numericValue.VisibleUnit = false;
			numericValue.ValueChanged += new System.EventHandler(OnNumericValueChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(12f, 25f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(trackBar);
			base.Controls.Add(labelName);
			base.Controls.Add(numericValue);
			base.Margin = new System.Windows.Forms.Padding(6);
			base.Name = "DrametroSizeVariationItemTrackBarControl";
			base.Size = new System.Drawing.Size(614, 58);
			((System.ComponentModel.ISupportInitialize)trackBar).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
