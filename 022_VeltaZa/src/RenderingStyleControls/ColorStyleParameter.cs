/*
 * Edits one colour parameter of a SAS effect technique through a small WinForms control. The
 * constructor reads the parameter's current value as a 3- or 4-component vector and turns it into
 * the default colour. A change made in the indicator, or an assignment to Value, goes through
 * UpdateParameter, which writes the colour back to the parameter and raises ParameterValueChanged.
 * Maintain and Retrieve keep and restore a snapshot of the colour. Script turns the colour into a
 * decimal ARGB integer, and UpdateFromString reads that text back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using VeltaZa.Exporter.RnderingStyles;
using VeltaZa.Rendering.Sas.Parameters;
using GalmeRel;

namespace RenderingStyleControls
{
    /// <summary>
    /// Parameter editor made by RenderingStyleMode for each technique parameter whose UIWidget is
    /// Color.
    /// </summary>
    class ColorStyleParameter: UserControl, IStyleParameter
    {
        #region Fields

        /// <summary>
        /// Colour read from the effect at construction; SetDefault assigns it back through Value.
        /// </summary>
        private readonly Color _defaultColor;
        private readonly RenderingStyleMode _renderingStyleMode;
        private readonly VeltaZa.Rendering.Sas.Parameters.SasParameter _sasParameter;

        private AdvancedButton m_buttonChangeColor;
        private ColorIndicator m_colorIndicator;
        /// <summary>
        /// Snapshot taken by Maintain and restored by Retrieve; it starts equal to the default
        /// colour.
        /// </summary>
        private Color m_storedColor;
        private Panel m_panelColorPicker;
        private TextBox m_textBoxName;

        #endregion

        #region Events

        public event EventHandler ParameterValueChanged;

        #endregion


        #region Constructors

        internal ColorStyleParameter(RenderingStyleMode styleMode, VeltaZa.Rendering.Sas.Parameters.SasParameter sasParameter)
        {
            InitializeComponent();
            // The widget check runs after InitializeComponent, so a wrong parameter still builds
            // the child controls before the exception.
            if (sasParameter.UIWidget != VeltaZa.Rendering.Sas.UIWidget.Color)
            {
                throw new ArgumentException("Passed parameter must be of UIWidget.Color type.", "parameter");
            }

            _renderingStyleMode = styleMode;
            _sasParameter = sasParameter;
            
            // Only 3- and 4-column parameters are supported; any other column count throws here,
            // and also in UpdateFromString and UpdateParameter.
            switch (_sasParameter.Columns)
            {
                case 3:
                    _defaultColor = Color.FromArgb(_sasParameter.GetValue<Float3>().ToArgb());
                    break;
                case 4:
                    _defaultColor = Color.FromArgb(_sasParameter.GetValue<Float4>().ToArgb(false));
                    break;
                default:

                    throw new InvalidOperationException();
            }
            m_storedColor = _defaultColor;
            // The indicator gets its first colour before the handler is attached, so a change
            // event from this assignment does not write back to the effect.
            m_colorIndicator.Color = m_storedColor;
            m_colorIndicator.ColorChanged += m_colorIndicator_ColorChanged;
        }
        #endregion

        #region IStyleParameter Members
        /// <summary>
        /// The getter ignores any stored text and builds the display name from the style name and
        /// the parameter's UIName; the setter copies the value into the read-only name box, which
        /// is how UpdateUI fills it.
        /// </summary>
        public override string Text
        {
            get
            {
                return RenderingStyleBase.GetFrameworkStringIncludingOldStyleNames(new string[] { "RENDERING_STYLE", _renderingStyleMode.Style.Name, _sasParameter.UIName });
            }
            set
            {
                base.Text = value;
                m_textBoxName.Text = value;
            }
        }

        public object Value
        {
            get
            {
                return m_colorIndicator.Color;
            }
            set
            {
                // A null value also fails the type test and throws.
                if (!(value is Color))
                    throw new ArgumentException("Value shuld be of System.Drawing.Color type", "value");

                // UpdateParameter is called directly after the assignment, so the effect is
                // written and the event raised whatever the indicator does on its own.
                m_colorIndicator.Color = (Color)value;

                UpdateParameter();
            }
        }

        public string Script
        {
            get
            {
                // Gives the colour as a decimal ARGB integer, for example opaque red gives
                // "-65536", which UpdateFromString parses back.
                return this.ToString();
            }
        }
        public void Maintain()
        {
            m_storedColor = m_colorIndicator.Color;
        }

        public void Retrieve()
        {
            Value = m_storedColor;
        }

        /// <summary>
        /// Writes straight to the effect and shows the colour in the indicator; no event is
        /// raised.
        /// </summary>
        public void UpdateFromString(string script)
        {
            if (string.IsNullOrEmpty(script))
                throw new ArgumentException("script");

            int result;
            // Only a plain integer parses; text such as a colour name throws.
            if (!Int32.TryParse(script, out result))
                throw new ArgumentException("script");
            
            switch (_sasParameter.Columns)
            {
                case 3:
                    // For 3 columns the four components from FromArgb are cut down to three with
                    // XYZ, the same as UpdateParameter does.
                    _sasParameter.SetValue(Float4.FromArgb(result).XYZ());
                    break;
                case 4:
                    _sasParameter.SetValue(Float4.FromArgb(result));
                    break;

                default:

                    throw new InvalidOperationException();
            }

            // The handler is detached while the indicator is set, so UpdateParameter does not run
            // and the effect keeps the value written just above.
            m_colorIndicator.ColorChanged -= m_colorIndicator_ColorChanged;
            m_colorIndicator.Color = Color.FromArgb(result);
            m_colorIndicator.ColorChanged += m_colorIndicator_ColorChanged;
        }

        public void SetDefault()
        {
            Value = _defaultColor;
        }
        #endregion


        #region Handlers

        private void m_colorIndicator_ColorChanged(object sender, EventArgs e)
        {
            // A colour change in the indicator goes to the effect at once.
            UpdateParameter();
        }

        /// <summary>
        /// Converts the indicator colour through its ARGB integer to a Float4, using the same
        /// column switch as the constructor, then notifies listeners.
        /// </summary>
        private void UpdateParameter()
        {
            switch (_sasParameter.Columns)
            {
                case 3:
                    _sasParameter.SetValue(Float4.FromArgb(m_colorIndicator.Color.ToArgb()).XYZ());
                    break;
                case 4:
                    _sasParameter.SetValue(Float4.FromArgb(m_colorIndicator.Color.ToArgb()));
                    break;

                default:

                    throw new InvalidOperationException();
            }

            if (ParameterValueChanged != null)
                ParameterValueChanged.Invoke(this, EventArgs.Empty);
        }

        private void m_storedColorAdvancedButton_Click(object sender, EventArgs e)
        {
            // The "..." button only forwards the click to the indicator, so both controls behave
            // the same.
            m_colorIndicator.PerformClick();
        }

        #endregion

        #region overrides

        public override string ToString()
        {
            return ((Color) Value).ToArgb().ToString();
        }
        #endregion


        /// <summary>
        /// Designer-style layout; the Green colour set here is replaced by the effect's value in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            m_colorIndicator = new ColorIndicator();
            m_panelColorPicker = new Panel();
            m_buttonChangeColor = new AdvancedButton();
            m_textBoxName = new TextBox();
            m_panelColorPicker.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_colorIndicator
            // 
            m_colorIndicator.Color = Color.Green;
            m_colorIndicator.Cursor = Cursors.Hand;
            m_colorIndicator.Dock = DockStyle.Left;
            m_colorIndicator.Location = new Point(0, 0);
            m_colorIndicator.Margin = new Padding(0);
            m_colorIndicator.Name = "m_colorIndicator";
            m_colorIndicator.Size = new Size(93, 20);
            m_colorIndicator.TabIndex = 4;
            // 
            // m_panelColorPicker
            // 
            m_panelColorPicker.Controls.Add(m_buttonChangeColor);
            m_panelColorPicker.Controls.Add(m_colorIndicator);
            m_panelColorPicker.Location = new Point(3, 36);
            m_panelColorPicker.Margin = new Padding(3, 3, 3, 10);
            m_panelColorPicker.Name = "m_panelColorPicker";
            m_panelColorPicker.Size = new Size(144, 20);
            m_panelColorPicker.TabIndex = 0;
            // 
            // m_buttonChangeColor
            // 
            m_buttonChangeColor.AdvancedMode = false;
            m_buttonChangeColor.AutoCheck = false;
            m_buttonChangeColor.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonChangeColor.BackColorGradient = Color.White;
            m_buttonChangeColor.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonChangeColor.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonChangeColor.BottomColorGradient = Color.Empty;
            m_buttonChangeColor.Checked = false;
            m_buttonChangeColor.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonChangeColor.Description = "";
            m_buttonChangeColor.DisabledIcon = null;
            m_buttonChangeColor.Dock = DockStyle.Right;
            m_buttonChangeColor.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonChangeColor.Icon = null;
            m_buttonChangeColor.ImageAlign = ContentAlignment.MiddleRight;
            m_buttonChangeColor.Location = new Point(72, 0);
            m_buttonChangeColor.Name = "m_buttonChangeColor";
            m_buttonChangeColor.Orientation = Orientation.Horizontal;
            m_buttonChangeColor.ShowDialogIndicator = false;
            m_buttonChangeColor.ShowSettingsIndicator = false;
            m_buttonChangeColor.Size = new Size(72, 20);
            m_buttonChangeColor.TabIndex = 5;
            m_buttonChangeColor.Text = "...";
            m_buttonChangeColor.TextOffset = 0;
            m_buttonChangeColor.UseVisualStyleBackColor = false;
            m_buttonChangeColor.Click += m_storedColorAdvancedButton_Click;
            // 
            // m_textBoxName
            // 
            m_textBoxName.Location = new Point(3, 10);
            m_textBoxName.Margin = new Padding(3, 10, 3, 3);
            m_textBoxName.Name = "m_textBoxName";
            m_textBoxName.ReadOnly = true;
            m_textBoxName.Size = new Size(144, 20);
            m_textBoxName.TabIndex = 1;
            // 
            // Controls
            // 
            this.Controls.Add(m_textBoxName);
            this.Controls.Add(m_panelColorPicker);
            this.Name = "SasColorStyleParameter";
            this.Size = new Size(150, 64);
            m_panelColorPicker.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Refreshes the name box by sending the localized name through the Text setter.
        /// </summary>
        public void UpdateUI()
        {
            this.Text = RenderingStyleBase.GetFrameworkStringIncludingOldStyleNames(new string[] { "RENDERING_STYLE", _renderingStyleMode.Style.Name, _sasParameter.UIName });
        }
    }
}
