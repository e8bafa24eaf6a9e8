/*
 * Lets the user pick a smoothing threshold in whole degrees and press Apply. The host reads
 * SmoothAngle, in radians, when ButtonApplyClicked fires. The Apply icon is loaded at construction
 * and reloaded on every skin theme change. Dispose unsubscribes from the theme event so the skin
 * manager no longer holds this control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;

namespace Priteza.MiroTo.Modifiers3DForm.ModifiersControls
{
    public class RecalculateNormalsModifierControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_labelSmoothThreshold;
        private NumericUpDownEx m_numericSmoothThreshold;
        private AdvancedButton m_buttonApply;

        /// <summary>
        /// The numeric limits keep this between 0 and π. For example, the default of 55 degrees
        /// gives π·55/180 ≈ 0.960.
        /// </summary>
        public double SmoothAngle
        {
            get { return ConvertDecimalToRadians(m_numericSmoothThreshold.Value); }
        }

        public event System.EventHandler ButtonApplyClicked;

        /// <summary>
        /// The decimal is cast to double before scaling, so the result carries double precision.
        /// </summary>
        private double ConvertDecimalToRadians(decimal angle)
        {
            return System.Math.PI * (double)angle / 180.0;
        }

        /// <summary>
        /// Because this method is public, code outside the control can raise ButtonApplyClicked
        /// without a click.
        /// </summary>
        public void OnButtonApplyClicked(System.EventArgs e)
        {
            System.EventHandler ButtonApplyHandler = ButtonApplyClicked;
            if (ButtonApplyHandler != null)
            {
                ButtonApplyHandler(this, e);
            }
        }

        public RecalculateNormalsModifierControl()
        {
            InitializeComponent();
            ChangeIcon();
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += new EventHandler(this.OnSkinChange);
        }

        private void OnSkinChange(object sender, System.EventArgs e)
        {
            ChangeIcon();
        }

        private void ChangeIcon()
        {
            FixDimension();
        }

        private void FixDimension()
        {
            try
            {
                // A lookup failure goes to the error manager instead of propagating out of the
                // constructor or the theme handler.
                m_buttonApply.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\apply_32_b.ico", 24);
            }
            catch (System.Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("TextureBoxMappingDialog::Constructor", "", ex, "", true);
            }
        }

        private void m_buttonApply_Click(object sender, System.EventArgs e)
        {
            m_buttonApply.Enabled = true;
            OnButtonApplyClicked(System.EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Delegate equality matches the constructor's subscription even though a new
                // delegate instance is created here.
                Priteza.Framework.Get.SkinManager.SkinThemeChanged -= new EventHandler(this.OnSkinChange);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the threshold range to 0–180 with 0 decimal places, a step of 10 and a starting
        /// value of 55.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelSmoothThreshold = new System.Windows.Forms.Label();
            this.m_numericSmoothThreshold = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_buttonApply = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.SuspendLayout();
            // 
            // m_labelSmoothThreshold
            // 
            this.m_labelSmoothThreshold.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSmoothThreshold.Location = new System.Drawing.Point(-3, 6);
            this.m_labelSmoothThreshold.Name = "m_labelSmoothThreshold";
            this.m_labelSmoothThreshold.Size = new System.Drawing.Size(103, 25);
            this.m_labelSmoothThreshold.TabIndex = 0;
            this.m_labelSmoothThreshold.Text = "Smooth threshold";
            this.m_labelSmoothThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericSmoothThreshold
            // 
            this.m_numericSmoothThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericSmoothThreshold.BackColor = System.Drawing.Color.White;
            this.m_numericSmoothThreshold.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericSmoothThreshold.DecimalPlaces = 0;
            this.m_numericSmoothThreshold.Empty = false;
            this.m_numericSmoothThreshold.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericSmoothThreshold.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 30, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericSmoothThreshold.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/4\"",
                "3/8\"",
                "1/2\"",
                "1\"",
                "5\"",
                "25\"",
                "50\""};
            this.m_numericSmoothThreshold.Location = new System.Drawing.Point(106, 9);
            this.m_numericSmoothThreshold.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            this.m_numericSmoothThreshold.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericSmoothThreshold.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericSmoothThreshold.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericSmoothThreshold.Name = "m_numericSmoothThreshold";
            this.m_numericSmoothThreshold.QuickMode = false;
            this.m_numericSmoothThreshold.ReadOnly = false;
            this.m_numericSmoothThreshold.Size = new System.Drawing.Size(165, 20);
            this.m_numericSmoothThreshold.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericSmoothThreshold.TabIndex = 1;
            this.m_numericSmoothThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericSmoothThreshold.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericSmoothThreshold.UseUnitsFromSettings = false;
            this.m_numericSmoothThreshold.Value = new decimal(new int[] { 55, 0, 0, 0 });
            this.m_numericSmoothThreshold.VisibleButtons = true;
            this.m_numericSmoothThreshold.VisibleIncrementButton = true;
            this.m_numericSmoothThreshold.VisibleUnit = false;
            // 
            // m_buttonApply
            // 
            this.m_buttonApply.AdvancedMode = false;
            this.m_buttonApply.AutoCheck = false;
            this.m_buttonApply.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonApply.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonApply.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonApply.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonApply.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonApply.Checked = false;
            this.m_buttonApply.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonApply.Description = "";
            this.m_buttonApply.DisabledIcon = null;
            this.m_buttonApply.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonApply.Icon = null;
            this.m_buttonApply.IconMouseDown = null;
            this.m_buttonApply.IconMouseOver = null;
            this.m_buttonApply.Location = new System.Drawing.Point(80, 35);
            this.m_buttonApply.Name = "m_buttonApply";
            this.m_buttonApply.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonApply.ShowDialogIndicator = false;
            this.m_buttonApply.ShowSettingsIndicator = false;
            this.m_buttonApply.Size = new System.Drawing.Size(133, 88);
            this.m_buttonApply.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonApply.TabIndex = 2;
            this.m_buttonApply.Text = "Apply";
            this.m_buttonApply.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonApply.TextOffset = 0;
            this.m_buttonApply.UseVisualStyleBackColor = false;
            this.m_buttonApply.Click += new System.EventHandler(this.m_buttonApply_Click);
            // 
            // RecalculateNormalsModifierControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.3F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_buttonApply);
            this.Controls.Add(this.m_labelSmoothThreshold);
            this.Controls.Add(this.m_numericSmoothThreshold);
            this.Name = "RecalculateNormalsModifierControl";
            this.Size = new System.Drawing.Size(289, 132);
            this.ResumeLayout(false);
        }
    }
}
