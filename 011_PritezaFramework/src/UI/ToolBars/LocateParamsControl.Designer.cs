namespace Priteza.Framework.UI.ToolBars
{
    partial class LocateParamsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_panelObjSnapDistance = new System.Windows.Forms.Panel();
            this.m_labelSnapDistance = new System.Windows.Forms.Label();
            this.m_numericUpDownSnapDistance = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_buttonShift = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonAlt = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCtrl = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.m_panelObjSnapDistance.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.m_panelObjSnapDistance, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_buttonShift, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_buttonAlt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_buttonCtrl, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(570, 48);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_panelObjSnapDistance
            // 
            this.m_panelObjSnapDistance.Controls.Add(this.m_labelSnapDistance);
            this.m_panelObjSnapDistance.Controls.Add(this.m_numericUpDownSnapDistance);
            this.m_panelObjSnapDistance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelObjSnapDistance.Location = new System.Drawing.Point(390, 2);
            this.m_panelObjSnapDistance.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_panelObjSnapDistance.Name = "m_panelObjSnapDistance";
            this.m_panelObjSnapDistance.Size = new System.Drawing.Size(234, 44);
            this.m_panelObjSnapDistance.TabIndex = 13;
            // 
            // m_labelSnapDistance
            // 
            this.m_labelSnapDistance.AutoSize = true;
            this.m_labelSnapDistance.Location = new System.Drawing.Point(4, 2);
            this.m_labelSnapDistance.Name = "m_labelSnapDistance";
            this.m_labelSnapDistance.Size = new System.Drawing.Size(124, 13);
            this.m_labelSnapDistance.TabIndex = 12;
            this.m_labelSnapDistance.Text = "Snap distance to objects";
            this.m_labelSnapDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numericUpDownSnapDistance
            // 
            this.m_numericUpDownSnapDistance.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownSnapDistance.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownSnapDistance.DecimalPlaces = 1;
            this.m_numericUpDownSnapDistance.Empty = false;
            this.m_numericUpDownSnapDistance.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericUpDownSnapDistance.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericUpDownSnapDistance.ListIncrement = new decimal[] {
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
            this.m_numericUpDownSnapDistance.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericUpDownSnapDistance.Location = new System.Drawing.Point(6, 19);
            this.m_numericUpDownSnapDistance.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_numericUpDownSnapDistance.MeasurementSystem = Unit.MeasurementSystem.Metric;
            this.m_numericUpDownSnapDistance.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericUpDownSnapDistance.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownSnapDistance.Name = "m_numericUpDownSnapDistance";
            this.m_numericUpDownSnapDistance.QuickMode = false;
            this.m_numericUpDownSnapDistance.ReadOnly = false;
            this.m_numericUpDownSnapDistance.Size = new System.Drawing.Size(150, 20);
            this.m_numericUpDownSnapDistance.SizeButtons = new System.Drawing.Size(10, 9);
            this.m_numericUpDownSnapDistance.TabIndex = 11;
            this.m_numericUpDownSnapDistance.TabStop = false;
            this.m_numericUpDownSnapDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownSnapDistance.UnitID = Unit.UnitID.none;
            this.m_numericUpDownSnapDistance.UseUnitsFromSettings = true;
            this.m_numericUpDownSnapDistance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.m_numericUpDownSnapDistance.VisibleButtons = true;
            this.m_numericUpDownSnapDistance.VisibleIncrementButton = true;
            this.m_numericUpDownSnapDistance.VisibleUnit = true;
            // 
            // m_buttonShift
            // 
            this.m_buttonShift.AdvancedMode = false;
            this.m_buttonShift.AutoCheck = true;
            this.m_buttonShift.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShift.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonShift.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonShift.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonShift.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonShift.Checked = false;
            this.m_buttonShift.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonShift.Description = "Lock horizontal moving of object";
            this.m_buttonShift.DisabledIcon = null;
            this.m_buttonShift.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonShift.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonShift.Icon = null;
            this.m_buttonShift.IconMouseDown = null;
            this.m_buttonShift.IconMouseOver = null;
            this.m_buttonShift.Location = new System.Drawing.Point(262, 2);
            this.m_buttonShift.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_buttonShift.Name = "m_buttonShift";
            this.m_buttonShift.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonShift.ShowDialogIndicator = false;
            this.m_buttonShift.ShowSettingsIndicator = false;
            this.m_buttonShift.Size = new System.Drawing.Size(120, 44);
            this.m_buttonShift.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonShift.TabIndex = 5;
            this.m_buttonShift.Text = "Shift";
            this.m_buttonShift.TextOffset = 0;
            this.m_buttonShift.UseVisualStyleBackColor = false;
            // 
            // m_buttonAlt
            // 
            this.m_buttonAlt.AdvancedMode = false;
            this.m_buttonAlt.AutoCheck = true;
            this.m_buttonAlt.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAlt.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAlt.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonAlt.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonAlt.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAlt.Checked = false;
            this.m_buttonAlt.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAlt.Description = "Align object to surface";
            this.m_buttonAlt.DisabledIcon = null;
            this.m_buttonAlt.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonAlt.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonAlt.Icon = null;
            this.m_buttonAlt.IconMouseDown = null;
            this.m_buttonAlt.IconMouseOver = null;
            this.m_buttonAlt.Location = new System.Drawing.Point(6, 2);
            this.m_buttonAlt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_buttonAlt.Name = "m_buttonAlt";
            this.m_buttonAlt.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAlt.ShowDialogIndicator = false;
            this.m_buttonAlt.ShowSettingsIndicator = false;
            this.m_buttonAlt.Size = new System.Drawing.Size(120, 44);
            this.m_buttonAlt.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonAlt.TabIndex = 4;
            this.m_buttonAlt.Text = "Alt";
            this.m_buttonAlt.TextOffset = 0;
            this.m_buttonAlt.UseVisualStyleBackColor = false;
            // 
            // m_buttonCtrl
            // 
            this.m_buttonCtrl.AdvancedMode = false;
            this.m_buttonCtrl.AutoCheck = true;
            this.m_buttonCtrl.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCtrl.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCtrl.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCtrl.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCtrl.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCtrl.Checked = false;
            this.m_buttonCtrl.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCtrl.Description = "Rotate object to specified wall";
            this.m_buttonCtrl.DisabledIcon = null;
            this.m_buttonCtrl.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonCtrl.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCtrl.Icon = null;
            this.m_buttonCtrl.IconMouseDown = null;
            this.m_buttonCtrl.IconMouseOver = null;
            this.m_buttonCtrl.Location = new System.Drawing.Point(134, 2);
            this.m_buttonCtrl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_buttonCtrl.Name = "m_buttonCtrl";
            this.m_buttonCtrl.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCtrl.ShowDialogIndicator = false;
            this.m_buttonCtrl.ShowSettingsIndicator = false;
            this.m_buttonCtrl.Size = new System.Drawing.Size(120, 44);
            this.m_buttonCtrl.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCtrl.TabIndex = 3;
            this.m_buttonCtrl.Text = "Ctrl";
            this.m_buttonCtrl.TextOffset = 0;
            this.m_buttonCtrl.UseVisualStyleBackColor = false;
            // 
            // LocateParamsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "LocateParamsControl";
            this.Size = new System.Drawing.Size(570, 48);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.m_panelObjSnapDistance.ResumeLayout(false);
            this.m_panelObjSnapDistance.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCtrl;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAlt;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonShift;
        private System.Windows.Forms.Panel m_panelObjSnapDistance;
        private System.Windows.Forms.Label m_labelSnapDistance;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownSnapDistance;
    }
}
