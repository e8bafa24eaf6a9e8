/*
 * Popup panel with one numeric input, limited to 0 to 100, for the transparency of sanitary
 * objects in the 3D view. The input shows 100 minus the stored transparency times 100. Edits are
 * converted back and stored for the current work mode category, then announced through
 * InvokeSettingChanged for the sanitary 3D layer.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.Framework.Skin.Controls.DrawingLayers
{
    public class Sanitary3DPropertiesControl : DrawingLayerSettingsControl
    {
        #region Fields

        private bool m_nonEvent;

        #region ComponentDesigner generated

        private System.ComponentModel.IContainer components;
        private SeparatedGroupBox groupBoxTransparency;
        private NumericUpDownEx m_numericSanitaryTransparency;

        #endregion ComponentDesigner generated

        #endregion Fields

        #region Constructors

        public Sanitary3DPropertiesControl()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        protected override void UpdateControls()
        {
            base.UpdateControls();

            m_nonEvent = true;

            // A stored transparency of 0.3 is shown as 70; the flag keeps this assignment from
            // writing the value back through the ValueChanged handler.
            m_numericSanitaryTransparency.Value = 100 - (decimal)(View3DDrawingConfiguration.GetSanitaryTransparency()*100);

            m_nonEvent = false;
        }        

        private void m_numericSanitaryTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (m_nonEvent)
                return;

            // The inverse of UpdateControls: an input of 70 becomes 1 - 0.7 = 0.3.
            float transparency = 1 - (float) m_numericSanitaryTransparency.Value/100;
            switch (Get.UIManager.GetCurrentWorkModeCategory())
            {
                // Level and Room share the room-mode setting; in any other category nothing is
                // stored, but the change notification is still raised.
                case WorkModeCategory.Level:
                case WorkModeCategory.Room:
                    View3DDrawingConfiguration.SanitaryTransparencyInRoomMode = transparency;
                    break;
                case WorkModeCategory.Tile:
                    View3DDrawingConfiguration.SanitaryTransparencyInTileMode = transparency;
                    break;
            }

            View3DDrawingConfiguration.InvokeSettingChanged(DrawingLayer3DTypes.Sanitary, true);
        }

        #region ComponentDesigner generated methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxTransparency = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_numericSanitaryTransparency = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.groupBoxTransparency.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTransparency
            // 
            this.groupBoxTransparency.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxTransparency.BottomBorderImage = null;
            this.groupBoxTransparency.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.groupBoxTransparency.Controls.Add(this.m_numericSanitaryTransparency);
            this.groupBoxTransparency.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxTransparency.DrawLeftLine = true;
            this.groupBoxTransparency.Location = new System.Drawing.Point(0, 0);
            this.groupBoxTransparency.Name = "m_groupBoxTransparency";
            this.groupBoxTransparency.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxTransparency.Size = new System.Drawing.Size(200, 92);
            this.groupBoxTransparency.TabIndex = 5;
            this.groupBoxTransparency.TabStop = false;
            this.groupBoxTransparency.Text = "Transparency";
            this.groupBoxTransparency.TopBorderImage = null;
            this.groupBoxTransparency.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_numericSanitaryTransparency
            // 
            this.m_numericSanitaryTransparency.BackColor = System.Drawing.Color.White;
            this.m_numericSanitaryTransparency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericSanitaryTransparency.DecimalPlaces = 0;
            this.m_numericSanitaryTransparency.Empty = false;
            this.m_numericSanitaryTransparency.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericSanitaryTransparency.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericSanitaryTransparency.ListIncrement = new decimal[] {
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
            this.m_numericSanitaryTransparency.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericSanitaryTransparency.Location = new System.Drawing.Point(36, 40);
            this.m_numericSanitaryTransparency.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_numericSanitaryTransparency.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericSanitaryTransparency.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericSanitaryTransparency.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericSanitaryTransparency.Name = "m_numericTransparency";
            this.m_numericSanitaryTransparency.QuickMode = false;
            this.m_numericSanitaryTransparency.ReadOnly = false;
            this.m_numericSanitaryTransparency.Size = new System.Drawing.Size(128, 20);
            this.m_numericSanitaryTransparency.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericSanitaryTransparency.TabIndex = 9;
            this.m_numericSanitaryTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericSanitaryTransparency.UnitID = Priteza.Framework.Unit.UnitID.mm;
            this.m_numericSanitaryTransparency.UseUnitsFromSettings = false;
            this.m_numericSanitaryTransparency.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericSanitaryTransparency.VisibleButtons = true;
            this.m_numericSanitaryTransparency.VisibleIncrementButton = true;
            this.m_numericSanitaryTransparency.VisibleUnit = false;
            this.m_numericSanitaryTransparency.ValueChanged += new System.EventHandler(this.m_numericSanitaryTransparency_ValueChanged);
            // 
            // Sanitary3DPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxTransparency);
            this.Name = "Sanitary3DPropertiesControl";
            this.Size = new System.Drawing.Size(200, 92);
            this.groupBoxTransparency.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion ComponentDesigner generated methods

        #endregion Methods
    }
}
