/*
 * Lets the user choose a drawing scale, either from a fixed list of ratios or as a custom 1/N
 * value, and converts between the scale as a fraction and the N shown on screen. SetScale fills
 * the list on first use and decides whether a value matches a list entry or goes to the custom
 * field. GetScale reads back whichever input the custom check box leaves enabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace Priteza.Framework.Forms
{
    /// <summary>
    /// Dialog for selecting a drawing scale.
    /// </summary>
    public class SetScaleForm : StandardDialog
    {
        private const double DEFAULT_SCALE = 0.05;

        /// <summary>
        /// Set once the list is filled; until then the combo box is empty and GetSelectedScale
        /// falls back to DEFAULT_SCALE.
        /// </summary>
        bool m_bInitialized = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private CheckBox m_checkBoxCustomScale;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxScale;
        private Label m_labelOneDiv;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownCustomScale;

        #region Constructors
        public SetScaleForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion

        private void InitScaleSettings()
        {
            m_comboBoxScale.Items.Clear();

            m_comboBoxScale.Items.Add("1/20");
            m_comboBoxScale.Items.Add("1/25");
            m_comboBoxScale.Items.Add("1/33");
            m_comboBoxScale.Items.Add("1/50");
            m_comboBoxScale.Items.Add("1 in = 1 ft");
            m_comboBoxScale.Items.Add("1/2 in = 1 ft");
            m_comboBoxScale.Items.Add("1/4 in = 1 ft");
            m_comboBoxScale.Items.Add("1/8 in = 1 ft");

            m_comboBoxScale.SelectedIndex = 0;

            m_bInitialized = true;
        }

        /// <summary>
        /// Returns the selected scale
        /// </summary>
        /// <returns>Selected scale</returns>
        public double GetScale()
        {
            if (!m_checkBoxCustomScale.Checked)
            {
                return GetSelectedScale();
            }

            // The up-down holds the denominator N, so the scale is 1/N: a value of 50 gives 0.02.
            decimal result = 1.0M / m_numericUpDownCustomScale.Value;
            return (double)result;
        }

        /// <summary>
        /// Sets the scale
        /// </summary>
        /// <param name="scale">Scale</param>
        public void SetScale(double scale)
        {
            if (!m_bInitialized)
            {
                InitScaleSettings();
            }

            // Zero or negative input becomes DEFAULT_SCALE, so the lookup below never divides by
            // zero.
            if (scale <= 0)
            {
                scale = DEFAULT_SCALE;
            }
            // The lookup text is built from the rounded denominator: 0.04 gives "1/25" and selects
            // index 1, while 0.03 gives "1/33.33" and matches nothing. The imperial entries never
            // match this form, so 1/12 arrives as "1/12" and goes to the custom field.
            int index = m_comboBoxScale.Items.IndexOf("1/" + Math.Round(1 / scale, 2));

            if (index == -1)
            {
                SetCustomScale(scale);
                m_checkBoxCustomScale.Checked = true;
                SetComponentsEnabling(true);
            }
            else
            {
                m_comboBoxScale.SelectedIndex = index;
                // Resets the hidden custom field to 1/20, so switching to custom later starts from
                // 20.
                SetCustomScale(DEFAULT_SCALE);
                m_checkBoxCustomScale.Checked = false;
                SetComponentsEnabling(false);
            }
        }

        private void SetCustomScale(double scale)
        {
            try
            {
                // Shows the denominator, so 0.025 becomes 40; if the conversion raises
                // FormatException, the field falls back to 20.
                m_numericUpDownCustomScale.Value = Convert.ToDecimal(1 / scale);
            }
            catch (FormatException)
            {
                m_numericUpDownCustomScale.Value = new decimal(20);
            }
        }

        /// <summary>
        /// Gets scale selected in combo-box
        /// </summary>
        /// <returns>Selected scale</returns>
        private double GetSelectedScale()
        {
            double scale = DEFAULT_SCALE;
            // Maps the displayed text back to a fraction. Any text not in the list, including the
            // empty text before the list is filled, yields DEFAULT_SCALE, and "1/33" maps to 0.03
            // rather than 1/33.
            string text = m_comboBoxScale.Text;
            if (text == "1/20")
                scale = DEFAULT_SCALE;
            else if (text == "1/25")
                scale = 0.04;
            else if (text == "1/33")
                scale = 0.03;
            else if (text == "1/50")
                scale = 0.02;
            else if (text == "1 in = 1 ft")
                scale = 1.0 / 12;
            else if (text == "1/2 in = 1 ft")
                scale = 1.0 / 24;
            else if (text == "1/4 in = 1 ft")
                scale = 1.0 / 48;
            else if (text == "1/8 in = 1 ft")
                scale = 1.0 / 96;
            return scale;
        }

        private void SetComponentsEnabling(bool enabled)
        {
            // Enabling the custom field disables the list and vice versa, so the input GetScale
            // reads is the one left editable.
            m_comboBoxScale.Enabled = !enabled;
            m_numericUpDownCustomScale.Enabled = enabled;
        }

        private void OnCheckBoxCustomCheckedChanged(object sender, EventArgs e)
        {
            SetComponentsEnabling(m_checkBoxCustomScale.Checked);
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_checkBoxCustomScale = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_comboBoxScale = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_labelOneDiv = new System.Windows.Forms.Label();
            this.m_numericUpDownCustomScale = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.SuspendLayout();
            // 
            // m_checkBoxCustomScale
            // 
            this.m_checkBoxCustomScale.BackColor = System.Drawing.Color.Transparent;
            this.m_checkBoxCustomScale.Location = new System.Drawing.Point(40, 64);
            this.m_checkBoxCustomScale.Name = "m_checkBoxCustomScale";
            this.m_checkBoxCustomScale.Size = new System.Drawing.Size(97, 32);
            this.m_checkBoxCustomScale.TabIndex = 1;
            this.m_checkBoxCustomScale.Text = "Custom scale:";
            this.m_checkBoxCustomScale.UseVisualStyleBackColor = false;
            this.m_checkBoxCustomScale.CheckedChanged += new System.EventHandler(this.OnCheckBoxCustomCheckedChanged);
            // 
            // m_comboBoxScale
            // 
            this.m_comboBoxScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxScale.Location = new System.Drawing.Point(40, 24);
            this.m_comboBoxScale.Name = "m_comboBoxScale";
            this.m_comboBoxScale.Size = new System.Drawing.Size(208, 21);
            this.m_comboBoxScale.TabIndex = 0;
            // 
            // m_labelOneDiv
            // 
            this.m_labelOneDiv.BackColor = System.Drawing.Color.Transparent;
            this.m_labelOneDiv.Location = new System.Drawing.Point(144, 70);
            this.m_labelOneDiv.Name = "m_labelOneDiv";
            this.m_labelOneDiv.Size = new System.Drawing.Size(24, 16);
            this.m_labelOneDiv.TabIndex = 2;
            this.m_labelOneDiv.Text = "1 /";
            this.m_labelOneDiv.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // m_numericUpDownCustomScale
            // 
            this.m_numericUpDownCustomScale.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownCustomScale.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownCustomScale.DecimalPlaces = 2;
            this.m_numericUpDownCustomScale.Empty = false;
            this.m_numericUpDownCustomScale.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            decimal[] decimal1 = new decimal[7];
            decimal1[0] = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            decimal1[1] = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            decimal1[2] = new decimal(new int[] {
            1,
            0,
            0,
            0});
            decimal1[3] = new decimal(new int[] {
            5,
            0,
            0,
            0});
            decimal1[4] = new decimal(new int[] {
            10,
            0,
            0,
            0});
            decimal1[5] = new decimal(new int[] {
            50,
            0,
            0,
            0});
            decimal1[6] = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericUpDownCustomScale.ListIncrement = decimal1;
            this.m_numericUpDownCustomScale.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericUpDownCustomScale.Location = new System.Drawing.Point(168, 69);
            this.m_numericUpDownCustomScale.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericUpDownCustomScale.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericUpDownCustomScale.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.m_numericUpDownCustomScale.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownCustomScale.Name = "m_numericUpDownCustomScale";
            this.m_numericUpDownCustomScale.QuickMode = false;
            this.m_numericUpDownCustomScale.ReadOnly = false;
            this.m_numericUpDownCustomScale.Size = new System.Drawing.Size(80, 20);
            this.m_numericUpDownCustomScale.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownCustomScale.TabIndex = 3;
            this.m_numericUpDownCustomScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownCustomScale.UnitID = Unit.UnitID.mm;
            this.m_numericUpDownCustomScale.UseUnitsFromSettings = false;
            this.m_numericUpDownCustomScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericUpDownCustomScale.VisibleButtons = true;
            this.m_numericUpDownCustomScale.VisibleIncrementButton = false;
            this.m_numericUpDownCustomScale.VisibleUnit = false;
            // 
            // SetScaleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(288, 197);
            this.Controls.Add(this.m_comboBoxScale);
            this.Controls.Add(this.m_numericUpDownCustomScale);
            this.Controls.Add(this.m_labelOneDiv);
            this.Controls.Add(this.m_checkBoxCustomScale);
            this.Name = "SetScaleForm";
            this.Text = "Set Scale";
            this.Controls.SetChildIndex(this.m_checkBoxCustomScale, 0);
            this.Controls.SetChildIndex(this.m_labelOneDiv, 0);
            this.Controls.SetChildIndex(this.m_numericUpDownCustomScale, 0);
            this.Controls.SetChildIndex(this.m_comboBoxScale, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
