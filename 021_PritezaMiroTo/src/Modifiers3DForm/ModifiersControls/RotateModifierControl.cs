/*
 * Holds three per-axis rotation angles and turns them into incremental deltas for the host. Every
 * numeric change and every Reset click raises RotationNumericsValueChanged. The host then calls
 * CalculateChangedAngleX/Y/Z, and each call returns the difference from a stored baseline and
 * moves that baseline to the current value. ResetToStartState zeroes both the numerics and the
 * baselines, and the constructor calls it once. The Reset button's icon follows skin theme changes
 * until Dispose unsubscribes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;

namespace Priteza.MiroTo.Modifiers3DForm.ModifiersControls
{
    public class RotateModifierControl : UserControl
    {
        /// <summary>
        /// While an axis flag is true, the next ValueChanged on that axis adopts the new value as
        /// its baseline and clears the flag. The following CalculateChangedAngle call then reports
        /// no change for that edit.
        /// </summary>
        private bool rotateX = false;
        private bool rotateY = false;
        private bool rotateZ = false;
        public event System.EventHandler RotationNumericsValueChanged;

        /// <summary>
        /// Baselines hold each axis value as of the last CalculateChangedAngle call or reset.
        /// </summary>
        private decimal _tempXAngle;
        private decimal _tempYAngle;
        private decimal _tempZAngle;

        private System.ComponentModel.IContainer components = null;
        private NumericUpDownEx m_numericUpDownRotateByX;
        private System.Windows.Forms.Label m_labelRotateOnZ;
        private NumericUpDownEx m_numericUpDownRotateByZ;
        private System.Windows.Forms.Label m_labelRotateOnY;
        private NumericUpDownEx m_numericUpDownRotateByY;
        private System.Windows.Forms.Label m_labelRotateOnX;
        private AdvancedButton m_buttonReset;

        public RotateModifierControl()
        {
            InitializeComponent();

            ChangeIcon();

            // This must run after InitializeComponent, because it writes to the numeric controls
            // created there.
            ResetToStartState();

            Priteza.Framework.Get.SkinManager.SkinThemeChanged += new System.EventHandler(OnSkinThemeChange);
        }

        private void OnSkinThemeChange(object sender, System.EventArgs e)
        {
            ChangeIcon();
        }

        private void ChangeIcon()
        {
            ChangeResetIcon();
        }

        private void ChangeResetIcon()
        {
            m_buttonReset.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\iDelete.ico", 24);
        }

        private void OnRotationNumericsValueChanged(System.EventArgs e)
        {
            System.EventHandler eventHandler = RotationNumericsValueChanged;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// The baselines are cleared after the numerics are zeroed. If zeroing raises ValueChanged,
        /// listeners computing deltas at that moment still measure against the old baselines.
        /// </summary>
        public void ResetToStartState()
        {
            ResetNumericsToZero();
            rotateX = false;
            rotateY = false;
            rotateZ = false;
            _tempXAngle = 0;
            _tempYAngle = 0;
            _tempZAngle = 0;
        }

        private void ResetNumericsToZero()
        {
            m_numericUpDownRotateByX.Value = 0;
            m_numericUpDownRotateByY.Value = 0;
            m_numericUpDownRotateByZ.Value = 0;
        }

        /// <summary>
        /// Returns baseline minus current value, the negative of the change. With a baseline of 0
        /// and the numeric at 30, this returns -30 and stores 30. A second call without edits
        /// returns 0.
        /// </summary>
        public double CalculateChangedAngleX()
        {
            double result = (double)(_tempXAngle - m_numericUpDownRotateByX.Value);
            _tempXAngle = m_numericUpDownRotateByX.Value;
            return result;
        }

        public double CalculateChangedAngleY()
        {
            double result = (double)(_tempYAngle - m_numericUpDownRotateByY.Value);
            _tempYAngle = m_numericUpDownRotateByY.Value;
            return result;
        }

        public double CalculateChangedAngleZ()
        {
            double result = (double)(_tempZAngle - m_numericUpDownRotateByZ.Value);
            _tempZAngle = m_numericUpDownRotateByZ.Value;
            return result;
        }
        /// <summary>
        /// Raises the notification even when the edit was only absorbed into the baseline.
        /// </summary>
        private void m_numericUpDownRotateByX_ValueChanged(object sender, System.EventArgs e)
        {
            if (rotateX)
            {
                _tempXAngle = m_numericUpDownRotateByX.Value;
                rotateX = false;
            }
            OnRotationNumericsValueChanged(System.EventArgs.Empty);
        }

        private void m_numericUpDownRotateByY_ValueChanged(object sender, System.EventArgs e)
        {
            if (rotateY)
            {
                _tempYAngle = m_numericUpDownRotateByY.Value;
                rotateY = false;
            }
            OnRotationNumericsValueChanged(System.EventArgs.Empty);
        }

        private void m_numericUpDownRotateByZ_ValueChanged(object sender, System.EventArgs e)
        {
            if (rotateZ)
            {
                _tempZAngle = m_numericUpDownRotateByZ.Value;
                rotateZ = false;
            }
            OnRotationNumericsValueChanged(System.EventArgs.Empty);
        }

        /// <summary>
        /// Only the numerics are zeroed here, and the baselines stay as they were. With an X
        /// baseline of 30, the next CalculateChangedAngleX returns 30 − 0 = 30, which reverses the
        /// earlier −30, and the baseline becomes 0.
        /// </summary>
        private void m_buttonReset_Click(object sender, System.EventArgs e)
        {
            ResetNumericsToZero();
            OnRotationNumericsValueChanged(System.EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches from the skin manager, which would otherwise keep referencing this
                // control after disposal.
                Priteza.Framework.Get.SkinManager.SkinThemeChanged -= new System.EventHandler(OnSkinThemeChange);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each axis numeric spans −360 to 360 with one decimal place, a step of 10, and increment
        /// choices from 0.1 to 90. A sign flag in the decimal's last word makes the minimum
        /// negative.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_numericUpDownRotateByX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelRotateOnZ = new System.Windows.Forms.Label();
            this.m_numericUpDownRotateByZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelRotateOnY = new System.Windows.Forms.Label();
            this.m_numericUpDownRotateByY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_labelRotateOnX = new System.Windows.Forms.Label();
            this.m_buttonReset = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.SuspendLayout();
            // 
            // m_numericUpDownRotateByX
            // 
            this.m_numericUpDownRotateByX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericUpDownRotateByX.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownRotateByX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownRotateByX.DecimalPlaces = 1;
            this.m_numericUpDownRotateByX.Empty = false;
            this.m_numericUpDownRotateByX.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericUpDownRotateByX.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericUpDownRotateByX.IsIncrementOnMouseWheel = true;
            this.m_numericUpDownRotateByX.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 65536 }),
                new decimal(new int[] { 5, 0, 0, 65536 }),
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 45, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericUpDownRotateByX.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/4\"",
                "3/8\"",
                "1/2\"",
                "1\"",
                "5\"",
                "25\"",
                "50\""};
            this.m_numericUpDownRotateByX.Location = new System.Drawing.Point(92, 7);
            this.m_numericUpDownRotateByX.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.m_numericUpDownRotateByX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericUpDownRotateByX.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.m_numericUpDownRotateByX.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownRotateByX.Name = "m_numericUpDownRotateByX";
            this.m_numericUpDownRotateByX.QuickMode = false;
            this.m_numericUpDownRotateByX.ReadOnly = false;
            this.m_numericUpDownRotateByX.Size = new System.Drawing.Size(184, 20);
            this.m_numericUpDownRotateByX.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownRotateByX.TabIndex = 1;
            this.m_numericUpDownRotateByX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownRotateByX.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericUpDownRotateByX.UseUnitsFromSettings = false;
            this.m_numericUpDownRotateByX.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownRotateByX.ValueHidden = false;
            this.m_numericUpDownRotateByX.VisibleButtons = true;
            this.m_numericUpDownRotateByX.VisibleIncrementButton = true;
            this.m_numericUpDownRotateByX.VisibleUnit = false;
            this.m_numericUpDownRotateByX.ValueChanged += new System.EventHandler(this.m_numericUpDownRotateByX_ValueChanged);
            // 
            // m_labelRotateOnZ
            // 
            this.m_labelRotateOnZ.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRotateOnZ.Location = new System.Drawing.Point(3, 56);
            this.m_labelRotateOnZ.Name = "m_labelRotateOnZ";
            this.m_labelRotateOnZ.Size = new System.Drawing.Size(83, 25);
            this.m_labelRotateOnZ.TabIndex = 4;
            this.m_labelRotateOnZ.Text = "Rotate on Z";
            this.m_labelRotateOnZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericUpDownRotateByZ
            // 
            this.m_numericUpDownRotateByZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericUpDownRotateByZ.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownRotateByZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownRotateByZ.DecimalPlaces = 1;
            this.m_numericUpDownRotateByZ.Empty = false;
            this.m_numericUpDownRotateByZ.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.IsIncrementOnMouseWheel = true;
            this.m_numericUpDownRotateByZ.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 65536 }),
                new decimal(new int[] { 5, 0, 0, 65536 }),
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 45, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericUpDownRotateByZ.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/4\"",
                "3/8\"",
                "1/2\"",
                "1\"",
                "5\"",
                "25\"",
                "50\""};
            this.m_numericUpDownRotateByZ.Location = new System.Drawing.Point(92, 59);
            this.m_numericUpDownRotateByZ.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericUpDownRotateByZ.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.m_numericUpDownRotateByZ.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownRotateByZ.Name = "m_numericUpDownRotateByZ";
            this.m_numericUpDownRotateByZ.QuickMode = false;
            this.m_numericUpDownRotateByZ.ReadOnly = false;
            this.m_numericUpDownRotateByZ.Size = new System.Drawing.Size(184, 20);
            this.m_numericUpDownRotateByZ.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownRotateByZ.TabIndex = 5;
            this.m_numericUpDownRotateByZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownRotateByZ.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericUpDownRotateByZ.UseUnitsFromSettings = false;
            this.m_numericUpDownRotateByZ.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.ValueHidden = false;
            this.m_numericUpDownRotateByZ.VisibleButtons = true;
            this.m_numericUpDownRotateByZ.VisibleIncrementButton = true;
            this.m_numericUpDownRotateByZ.VisibleUnit = false;
            this.m_numericUpDownRotateByZ.ValueChanged += new System.EventHandler(this.m_numericUpDownRotateByZ_ValueChanged);
            // 
            // m_labelRotateOnY
            // 
            this.m_labelRotateOnY.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRotateOnY.Location = new System.Drawing.Point(0, 30);
            this.m_labelRotateOnY.Name = "m_labelRotateOnY";
            this.m_labelRotateOnY.Size = new System.Drawing.Size(86, 25);
            this.m_labelRotateOnY.TabIndex = 2;
            this.m_labelRotateOnY.Text = "Rotate on Y";
            this.m_labelRotateOnY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericUpDownRotateByY
            // 
            this.m_numericUpDownRotateByY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericUpDownRotateByY.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownRotateByY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownRotateByY.DecimalPlaces = 1;
            this.m_numericUpDownRotateByY.Empty = false;
            this.m_numericUpDownRotateByY.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericUpDownRotateByY.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericUpDownRotateByY.IsIncrementOnMouseWheel = true;
            this.m_numericUpDownRotateByY.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 65536 }),
                new decimal(new int[] { 5, 0, 0, 65536 }),
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 45, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericUpDownRotateByY.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/4\"",
                "3/8\"",
                "1/2\"",
                "1\"",
                "5\"",
                "25\"",
                "50\""};
            this.m_numericUpDownRotateByY.Location = new System.Drawing.Point(92, 33);
            this.m_numericUpDownRotateByY.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.m_numericUpDownRotateByY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericUpDownRotateByY.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.m_numericUpDownRotateByY.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownRotateByY.Name = "m_numericUpDownRotateByY";
            this.m_numericUpDownRotateByY.QuickMode = false;
            this.m_numericUpDownRotateByY.ReadOnly = false;
            this.m_numericUpDownRotateByY.Size = new System.Drawing.Size(184, 20);
            this.m_numericUpDownRotateByY.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownRotateByY.TabIndex = 3;
            this.m_numericUpDownRotateByY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownRotateByY.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericUpDownRotateByY.UseUnitsFromSettings = false;
            this.m_numericUpDownRotateByY.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownRotateByY.ValueHidden = false;
            this.m_numericUpDownRotateByY.VisibleButtons = true;
            this.m_numericUpDownRotateByY.VisibleIncrementButton = true;
            this.m_numericUpDownRotateByY.VisibleUnit = false;
            this.m_numericUpDownRotateByY.ValueChanged += new System.EventHandler(this.m_numericUpDownRotateByY_ValueChanged);
            // 
            // m_labelRotateOnX
            // 
            this.m_labelRotateOnX.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRotateOnX.Location = new System.Drawing.Point(0, 4);
            this.m_labelRotateOnX.Name = "m_labelRotateOnX";
            this.m_labelRotateOnX.Size = new System.Drawing.Size(87, 25);
            this.m_labelRotateOnX.TabIndex = 0;
            this.m_labelRotateOnX.Text = "Rotate on X";
            this.m_labelRotateOnX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_buttonReset
            // 
            this.m_buttonReset.AdvancedMode = false;
            this.m_buttonReset.AutoCheck = false;
            this.m_buttonReset.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonReset.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonReset.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonReset.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonReset.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonReset.Checked = false;
            this.m_buttonReset.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonReset.Description = "";
            this.m_buttonReset.DisabledIcon = null;
            this.m_buttonReset.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonReset.Icon = null;
            this.m_buttonReset.IconMouseDown = null;
            this.m_buttonReset.IconMouseOver = null;
            this.m_buttonReset.IgnoreSkin = false;
            this.m_buttonReset.Location = new System.Drawing.Point(104, 94);
            this.m_buttonReset.Name = "m_buttonReset";
            this.m_buttonReset.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonReset.ShowDialogIndicator = false;
            this.m_buttonReset.ShowSettingsIndicator = false;
            this.m_buttonReset.Size = new System.Drawing.Size(80, 80);
            this.m_buttonReset.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonReset.TabIndex = 6;
            this.m_buttonReset.Text = "Reset";
            this.m_buttonReset.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonReset.TextAntiAlias = false;
            this.m_buttonReset.TextOffset = 0;
            this.m_buttonReset.UseVisualStyleBackColor = false;
            this.m_buttonReset.Click += new System.EventHandler(this.m_buttonReset_Click);
            // 
            // RotateModifierControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.3F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_buttonReset);
            this.Controls.Add(this.m_numericUpDownRotateByX);
            this.Controls.Add(this.m_labelRotateOnZ);
            this.Controls.Add(this.m_numericUpDownRotateByZ);
            this.Controls.Add(this.m_labelRotateOnY);
            this.Controls.Add(this.m_numericUpDownRotateByY);
            this.Controls.Add(this.m_labelRotateOnX);
            this.Name = "RotateModifierControl";
            this.Size = new System.Drawing.Size(289, 190);
            this.ResumeLayout(false);
        }
    }
}
