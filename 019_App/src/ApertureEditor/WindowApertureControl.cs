/*
 * Editor control for the rounded top part of a window aperture: a numeric box shows
 * RoundedPartHeight, and user changes are written back as a double and reported through
 * NotifyPropertiesChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.Skin.Controls;
using Priteza.LevelEditor;

namespace ApertureEditor
{
    public class WindowApertureControl : ApertureControlBase<WindowAperture>
    {
        private IContainer components;
        private AdvancedLabel m_labelHeight;
        private NumericUpDownEx m_numericHeight;

        public WindowApertureControl(WindowAperture aperture) : base(aperture)
        {
            InitializeComponent();
        }

        #region IPropertiesSource Members

        /// <summary>
        /// Loads the height with UpdatingControls set, so the ValueChanged that follows returns
        /// early instead of writing back. The finally block clears the flag even if the cast throws
        /// because the aperture does not implement ITopRoundedWindow.
        /// </summary>
        public override void Reset()
        {
            try
            {
                UpdatingControls = true;
                var roundedWindow = (ITopRoundedWindow) Aperture;
                m_numericHeight.Value = Convert.ToDecimal(roundedWindow.RoundedPartHeight);
            }
            finally
            {
                UpdatingControls = false;
            }
        }

        #endregion

        protected override void ApplyTranslations()
        {
            m_labelHeight.Text = LevelStrings.ROUNDED_PART_HEIGHT_CONTROL_RHEIGHT;
        }

        /// <summary>
        /// Skipped while Reset is loading values. Otherwise the box value, which the designer
        /// limits to 50 through 1000 with one decimal place, is stored on the aperture before
        /// listeners are notified.
        /// </summary>
        private void m_numericHeight_ValueChanged(object sender, System.EventArgs e)
        {
            if (UpdatingControls)
            {
                return;
            }
            ((ITopRoundedWindow) Aperture).RoundedPartHeight = Convert.ToDouble(m_numericHeight.Value);
            NotifyPropertiesChanged();
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_labelHeight = new AdvancedLabel();
            m_numericHeight = new NumericUpDownEx();
            SuspendLayout();
            // 
            // m_labelHeight
            // 
            m_labelHeight.Location = new Point(12, 24);
            m_labelHeight.Name = "m_labelHeight";
            m_labelHeight.Size = new Size(165, 27);
            m_labelHeight.TabIndex = 36;
            m_labelHeight.Text = "Rounded part height";
            m_labelHeight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_numericHeight
            // 
            m_numericHeight.BackColor = Color.White;
            m_numericHeight.BorderStyle = BorderStyle.Fixed3D;
            m_numericHeight.DecimalPlaces = 1;
            m_numericHeight.Empty = false;
            m_numericHeight.Increment = new decimal(new int[] {10, 0, 0, 0});
            m_numericHeight.IncrementImperial = new decimal(new int[] {1, 0, 0, 0});
            m_numericHeight.ListIncrement = new decimal[] {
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
            m_numericHeight.ListIncrementForImperialSystem = new string[] {"1/16\"",
                                                                           "1/8\"",
                                                                           "1/4\"",
                                                                           "1/2\"",
                                                                           "1\"",
                                                                           "4\"",
                                                                           "12\"",
                                                                           "48\""};
            m_numericHeight.Location = new Point(183, 28);
            m_numericHeight.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            m_numericHeight.MaximumSize = new Size(1000, 27);
            m_numericHeight.MeasurementSystem = ((Priteza.Framework.Unit.MeasurementSystem) (1));
            m_numericHeight.Minimum = new decimal(new int[] {50, 0, 0, 0});
            m_numericHeight.MinimumSize = new Size(0, 20);
            m_numericHeight.Name = "m_numericHeight";
            m_numericHeight.QuickMode = false;
            m_numericHeight.ReadOnly = false;
            m_numericHeight.Size = new Size(136, 20);
            m_numericHeight.SizeButtons = new Size(20, 18);
            m_numericHeight.TabIndex = 37;
            m_numericHeight.TextAlign = HorizontalAlignment.Left;
            m_numericHeight.UnitID = ((Priteza.Framework.Unit.UnitID) (0));
            m_numericHeight.UseUnitsFromSettings = true;
            m_numericHeight.Value = new decimal(new int[] {0, 0, 0, 0});
            m_numericHeight.VisibleButtons = true;
            m_numericHeight.VisibleIncrementButton = true;
            m_numericHeight.VisibleUnit = true;
            m_numericHeight.ValueChanged += m_numericHeight_ValueChanged;
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(m_labelHeight);
            Controls.Add(m_numericHeight);
            Name = "RoundedPartControl";
            Size = new Size(400, 420);
            ResumeLayout(false);
        }

        #endregion
    }
}
