/*
 * Slider control for a float SAS parameter. Its items run from UIMin to UIMax in UIStep steps,
 * each rounded to as many decimals as the step has, and UIMax is always offered. A user move
 * starts a 500 ms timer, and the tick writes the selected value to the effect and raises
 * ParameterValueChanged. Assigning Value writes at once. Maintain and Retrieve keep and restore a
 * snapshot; Script text comes from ToString and is read back by UpdateFromString.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using VeltaZa.Exporter.RnderingStyles;
using VeltaZa.Rendering;
using VeltaZa.Rendering.Sas.Parameters;
using GalmeRel;
using Timer = System.Windows.Forms.Timer;

namespace VeltaZa.Exporter.PritezaEngine1.RenderingStyles
{
    public class SasSliderStyleParameter: SliderControl, IStyleParameter
    {
        #region Fields

        private readonly RenderingStyleModeBase _renderingStyleMode;
        private readonly VeltaZa.Rendering.Sas.Parameters.SasParameter _sasParameter;

        /// <summary>
        /// Effect value at construction, rounded so it matches one of the slider items.
        /// </summary>
        private readonly float _defautlParameter;
        /// <summary>
        /// Snapshot taken by Maintain and restored by Retrieve.
        /// </summary>
        private float _parameter;

        /// <summary>
        /// Started by OnValueChanged; the tick writes the selection of that moment and stops the
        /// timer, so several moves within the interval lead to one write.
        /// </summary>
        private readonly Timer _userWontScroll;

        #endregion

        #region Events

        public event EventHandler ParameterValueChanged;

        #endregion


        #region Properties

        /// <summary>
        /// Only the getter is overridden, so UpdateUI's assignment goes to the inherited setter;
        /// the getter builds the localized name.
        /// </summary>
        public override string Text
        {
            get
            {
                return RenderingStyleBase.GetFrameworkStringIncludingOldStyleNames(new string[] { "RENDERING_STYLE", _renderingStyleMode.Style.Name, _sasParameter.UIName });
            }
        }

        public object Value
        {
            get
            {
                return SelectedTag;
            }
            set
            {
                // Unlike a slider move, this writes to the effect and raises the event without
                // waiting for the timer.
                SelectedTag = value;
                UpdateParameter();
            }
        }

        #endregion


        #region Constructors
        internal SasSliderStyleParameter(RenderingStyleModeBase renderingStyleMode, VeltaZa.Rendering.Sas.Parameters.SasParameter sasParameter)
        {
            InitializeComponent();

            Anchor = AnchorStyles.Left | AnchorStyles.Right;
            Padding = new System.Windows.Forms.Padding(5);

            // The timer is created before the widget check, so a wrong parameter throws after it
            // exists.
            _userWontScroll = new Timer();
            _userWontScroll.Interval = 500;
            _userWontScroll.Tick += _userWontScroll_Tick;

            if (sasParameter.UIWidget != VeltaZa.Rendering.Sas.UIWidget.Slider)
            {
                throw new ArgumentException("Passed parameter must be of UIWidget.Slider type.", "parameter");
            }

            _renderingStyleMode = renderingStyleMode;
            _sasParameter = sasParameter;

            var addedValues = new System.Collections.Generic.List<object>();
            // UIMax itself is left out here and added below; with UIMin 0, UIMax 1 and UIStep 0.25
            // the items are 0, 0.25, 0.5 and 0.75, then 1. UIStep must be positive for the loop to
            // end.
            for (float parameter = _sasParameter.UIMin; parameter < _sasParameter.UIMax; parameter += _sasParameter.UIStep)
            {
                // Rounding removes the error that builds up from repeated float addition, so the
                // labels and tags match the step's precision.
                float roundedParameter = RoundParameter(parameter);
                AddItem(roundedParameter.ToString(),
                        roundedParameter);
                addedValues.Add(roundedParameter);
            }

            // Stops a second UIMax item when the loop already produced that value.
            if( ! addedValues.Contains( _sasParameter.UIMax ) )
            {
                AddItem(_sasParameter.UIMax.ToString(),
                        _sasParameter.UIMax);    
            }
            

            // The effect's current value is rounded the same way as the items, so it can be
            // selected.
            _defautlParameter = RoundParameter( _sasParameter.GetValue<float>() );
            _parameter = _defautlParameter;
            
            // Value writes the rounded default back to the effect before any handler is attached.
            Value = _defautlParameter;
            SelectedTag = _defautlParameter;
        }

        private float RoundParameter(float parameter)
        {
            var numberOfDecimalPlaces = 0;
            // Counts decimals from the step: with UIStep 0.05 the value 0.05 goes 0.05, 0.5, 5,
            // giving 2 places.
            for (var roundValue = (decimal)_sasParameter.UIStep; roundValue != decimal.Truncate(roundValue); roundValue *= 10)
            {
                ++numberOfDecimalPlaces;
            }

            // A whole-number step gives 0 decimal places.
            return (float)Math.Round(parameter, numberOfDecimalPlaces);
        }

        #endregion

        #region IStyleParameter Members
        public void Maintain()
        {
            // The unboxing cast needs SelectedTag to hold a boxed float, as every item added above
            // does.
            _parameter = (float)SelectedTag;
        }

        public void Retrieve()
        {
            Value = _parameter;
        }

        public void UpdateFromString(string script) // make slider parameter update after load rendering style mode
        {
            if (string.IsNullOrEmpty(script))
                throw new ArgumentException("script");

            float f;
            // Parsing uses the current culture, the same as the ToString that produces Script.
            if (!Single.TryParse(script, out f))
                throw new ArgumentException("script");

            // The effect gets the exact parsed value, while the slider selects the rounded one.
            _sasParameter.SetValue(f);

            SelectedTag = RoundParameter(f);
        }
        public void SetDefault()
        {
            Value = _defautlParameter;
        }

        #endregion

        #region SliderControl Members

        protected override void OnValueChanged(EventArgs e)
        {
            // The effect is not written here; the timer tick does that.
            _userWontScroll.Start();
        }

        #endregion
        #region Handlers

        private void _userWontScroll_Tick(object sender, EventArgs e)
        {
            UpdateParameter();

            _userWontScroll.Stop();
        }

        #endregion

        private void UpdateParameter()
        {
            // Writes the selected tag as it is, so values set through Value are written without
            // rounding.
            _sasParameter.SetValue((float)SelectedTag);
            if (ParameterValueChanged != null)
                ParameterValueChanged.Invoke(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            // Script text; the decimal separator follows the current culture.
            return Value.ToString();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SasSliderStyleParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SasSliderStyleParameter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        public void UpdateUI()
        {
            // Called to refresh the displayed name, for example after the localized strings
            // change.
            this.Text = RenderingStyleBase.GetFrameworkStringIncludingOldStyleNames(new string[] { "RENDERING_STYLE", _renderingStyleMode.Style.Name, _sasParameter.UIName });
        }
    }
}
