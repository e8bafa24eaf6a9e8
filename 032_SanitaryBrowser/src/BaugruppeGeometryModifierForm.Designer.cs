namespace SanitaryBrowser
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using Priteza.Framework.Skin.Controls;
	using static Priteza.Framework.Unit;

	#nullable disable
	public partial class BaugruppeGeometryModifierForm : Form
	{
		/// <summary>
		/// components is disposed only when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each size box has a ValueChanged handler, so setting Value here can already run a
		/// handler before ShowBaugruppe; DoEventHandler is still false then, so those calls return.
		/// </summary>
		private void InitializeComponent()
		{
			m_panelBottom = new Panel();
			m_checkBoxWireframeSelectedGeometry = new CheckBox();
			m_checkBoxHightliteSelectedGeometry = new CheckBox();
			m_buttonCancel = new AdvancedButton();
			m_buttonOk = new AdvancedButton();
			m_panelLeft = new Panel();
			m_splitterLeft = new Splitter();
			m_panelMain = new Panel();
			m_panelObject3DPreview = new Panel();
			m_splitterModifierProperties = new Splitter();
			m_panelModifierProperties = new Panel();
			m_labelWidth = new AdvancedLabel();
			m_numericSizeX = new NumericUpDownEx();
			m_numericSizeY = new NumericUpDownEx();
			m_labelHeight = new AdvancedLabel();
			m_numericSizeZ = new NumericUpDownEx();
			m_labelThickness = new AdvancedLabel();
			m_buttonLock = new AdvancedButton();
			m_panelBottom.SuspendLayout();
			m_panelMain.SuspendLayout();
			m_panelModifierProperties.SuspendLayout();
			SuspendLayout();
			m_panelBottom.Controls.Add((Control)m_checkBoxWireframeSelectedGeometry);
			m_panelBottom.Controls.Add((Control)m_checkBoxHightliteSelectedGeometry);
			m_panelBottom.Controls.Add((Control)m_buttonCancel);
			m_panelBottom.Controls.Add((Control)m_buttonOk);
			m_panelBottom.Dock = DockStyle.Bottom;
			m_panelBottom.Location = new Point(0, 1473);
			m_panelBottom.Margin = new Padding(6);
			m_panelBottom.Name = "m_panelBottom";
			m_panelBottom.Size = new Size(2159, 138);
			m_panelBottom.TabIndex = 12;
			m_checkBoxWireframeSelectedGeometry.AutoSize = true;
			m_checkBoxWireframeSelectedGeometry.Location = new Point(921, 76);
			m_checkBoxWireframeSelectedGeometry.Margin = new Padding(4);
			m_checkBoxWireframeSelectedGeometry.Name = "m_checkBoxWireframeSelectedGeometry";
			m_checkBoxWireframeSelectedGeometry.Size = new Size(148, 29);
			m_checkBoxWireframeSelectedGeometry.TabIndex = 22;
			m_checkBoxWireframeSelectedGeometry.Text = "Wireframe ";
			m_checkBoxWireframeSelectedGeometry.UseVisualStyleBackColor = true;
			m_checkBoxHightliteSelectedGeometry.AutoSize = true;
			m_checkBoxHightliteSelectedGeometry.Location = new Point(921, 34);
			m_checkBoxHightliteSelectedGeometry.Margin = new Padding(4);
			m_checkBoxHightliteSelectedGeometry.Name = "m_checkBoxHightliteSelectedGeometry";
			m_checkBoxHightliteSelectedGeometry.Size = new Size(317, 29);
			m_checkBoxHightliteSelectedGeometry.TabIndex = 21;
			m_checkBoxHightliteSelectedGeometry.Text = " Hightlite Selected Geometry";
			m_checkBoxHightliteSelectedGeometry.UseVisualStyleBackColor = true;
			m_buttonCancel.ActiveTextColor = false;
			m_buttonCancel.AdvancedMode = false;
			m_buttonCancel.AutoCheck = false;
			m_buttonCancel.AutoScaleIcon = false;
			m_buttonCancel.BackColor = Color.Transparent;
			m_buttonCancel.BackColorGradient = Color.White;
			m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonCancel.BorderStyleLeft = BorderStyles.None;
			m_buttonCancel.BorderStyleRight = BorderStyles.None;
			m_buttonCancel.BottomColorGradient = Color.Empty;
			m_buttonCancel.Checked = false;
			m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonCancel.Description = "";
			m_buttonCancel.DialogResult = DialogResult.Cancel;
			m_buttonCancel.DisabledIcon = (Icon)null;
			m_buttonCancel.Dock = DockStyle.Right;
			m_buttonCancel.ForeColorGradient = Color.FromArgb(168, 155, 140);
			m_buttonCancel.Icon = (Icon)null;
			m_buttonCancel.IconMouseDown = (Icon)null;
			m_buttonCancel.IconMouseOver = (Icon)null;
			m_buttonCancel.Id = (string)null;
			m_buttonCancel.IgnoreSkin = false;
			m_buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
			m_buttonCancel.Location = new Point(1871, 0);
			m_buttonCancel.Margin = new Padding(6);
			m_buttonCancel.Name = "m_buttonCancel";
			m_buttonCancel.OneLine = false;
			m_buttonCancel.Orientation = Orientation.Horizontal;
			m_buttonCancel.ShowDialogIndicator = false;
			m_buttonCancel.ShowMenuIndicator = false;
			m_buttonCancel.ShowSettingsIndicator = false;
			m_buttonCancel.Size = new Size(144, 138);
			m_buttonCancel.Style = ButtonStyles.LedLight;
			m_buttonCancel.TabIndex = 6;
			m_buttonCancel.Text = "Cancel";
			m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
			m_buttonCancel.TextAntiAlias = false;
			m_buttonCancel.TextOffset = 0;
			m_buttonCancel.UseOverline = false;
			m_buttonCancel.UseRightLine = false;
			m_buttonCancel.UseVisualStyleBackColor = false;
			m_buttonOk.ActiveTextColor = false;
			m_buttonOk.AdvancedMode = false;
			m_buttonOk.AutoCheck = false;
			m_buttonOk.AutoScaleIcon = false;
			m_buttonOk.BackColor = Color.Transparent;
			m_buttonOk.BackColorGradient = Color.White;
			m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonOk.BorderStyleLeft = BorderStyles.None;
			m_buttonOk.BorderStyleRight = BorderStyles.None;
			m_buttonOk.BottomColorGradient = Color.Empty;
			m_buttonOk.Checked = false;
			m_buttonOk.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonOk.Description = "";
			m_buttonOk.DialogResult = DialogResult.OK;
			m_buttonOk.DisabledIcon = (Icon)null;
			m_buttonOk.Dock = DockStyle.Right;
			m_buttonOk.ForeColorGradient = Color.FromArgb(168, 155, 140);
			m_buttonOk.Icon = (Icon)null;
			m_buttonOk.IconMouseDown = (Icon)null;
			m_buttonOk.IconMouseOver = (Icon)null;
			m_buttonOk.Id = (string)null;
			m_buttonOk.IgnoreSkin = false;
			m_buttonOk.ImageAlign = ContentAlignment.MiddleLeft;
			m_buttonOk.Location = new Point(2015, 0);
			m_buttonOk.Margin = new Padding(6);
			m_buttonOk.Name = "m_buttonOk";
			m_buttonOk.OneLine = false;
			m_buttonOk.Orientation = Orientation.Horizontal;
			m_buttonOk.ShowDialogIndicator = false;
			m_buttonOk.ShowMenuIndicator = false;
			m_buttonOk.ShowSettingsIndicator = false;
			m_buttonOk.Size = new Size(144, 138);
			m_buttonOk.Style = ButtonStyles.LedLight;
			m_buttonOk.TabIndex = 5;
			m_buttonOk.Text = "OK";
			m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
			m_buttonOk.TextAntiAlias = false;
			m_buttonOk.TextOffset = 0;
			m_buttonOk.UseOverline = false;
			m_buttonOk.UseRightLine = false;
			m_buttonOk.UseVisualStyleBackColor = false;
			m_panelLeft.Dock = DockStyle.Left;
			m_panelLeft.Location = new Point(0, 0);
			m_panelLeft.Name = "m_panelLeft";
			m_panelLeft.Size = new Size(742, 1473);
			m_panelLeft.TabIndex = 13;
			m_splitterLeft.Location = new Point(742, 0);
			m_splitterLeft.Name = "m_splitterLeft";
			m_splitterLeft.Size = new Size(3, 1473);
			m_splitterLeft.TabIndex = 14;
			m_splitterLeft.TabStop = false;
			m_panelMain.Controls.Add((Control)m_panelObject3DPreview);
			m_panelMain.Controls.Add((Control)m_splitterModifierProperties);
			m_panelMain.Controls.Add((Control)m_panelModifierProperties);
			m_panelMain.Dock = DockStyle.Fill;
			m_panelMain.Location = new Point(745, 0);
			m_panelMain.Name = "m_panelMain";
			m_panelMain.Size = new Size(1414, 1473);
			m_panelMain.TabIndex = 15;
			m_panelObject3DPreview.Dock = DockStyle.Fill;
			m_panelObject3DPreview.Location = new Point(0, 0);
			m_panelObject3DPreview.Name = "m_panelObject3DPreview";
			m_panelObject3DPreview.Size = new Size(1414, 1130);
			m_panelObject3DPreview.TabIndex = 15;
			m_splitterModifierProperties.Dock = DockStyle.Bottom;
			m_splitterModifierProperties.Location = new Point(0, 1130);
			m_splitterModifierProperties.Name = "m_splitterModifierProperties";
			m_splitterModifierProperties.Size = new Size(1414, 3);
			m_splitterModifierProperties.TabIndex = 16;
			m_splitterModifierProperties.TabStop = false;
			m_panelModifierProperties.Controls.Add((Control)m_labelWidth);
			m_panelModifierProperties.Controls.Add((Control)m_numericSizeX);
			m_panelModifierProperties.Controls.Add((Control)m_numericSizeY);
			m_panelModifierProperties.Controls.Add((Control)m_labelHeight);
			m_panelModifierProperties.Controls.Add((Control)m_numericSizeZ);
			m_panelModifierProperties.Controls.Add((Control)m_labelThickness);
			m_panelModifierProperties.Controls.Add((Control)m_buttonLock);
			m_panelModifierProperties.Dock = DockStyle.Bottom;
			m_panelModifierProperties.Location = new Point(0, 1133);
			m_panelModifierProperties.Name = "m_panelModifierProperties";
			m_panelModifierProperties.Size = new Size(1414, 340);
			m_panelModifierProperties.TabIndex = 14;
			m_labelWidth.BackColor = Color.Transparent;
			m_labelWidth.Location = new Point(54, 37);
			m_labelWidth.Margin = new Padding(6, 0, 6, 0);
			m_labelWidth.Name = "m_labelWidth";
			m_labelWidth.Size = new Size(192, 31);
			m_labelWidth.TabIndex = 64;
			m_labelWidth.Text = "Size X";
			m_labelWidth.TextAlign = ContentAlignment.MiddleRight;
			m_numericSizeX.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_numericSizeX.BackColor = Color.White;
			m_numericSizeX.BorderStyle = BorderStyle.Fixed3D;
			m_numericSizeX.DecimalPlaces = 1;
			m_numericSizeX.DefaultIncrement = new Decimal?();
			m_numericSizeX.Empty = false;
			m_numericSizeX.Increment = new Decimal(new int[4]
			{
				10,
				0,
				0,
				0
			});
			m_numericSizeX.IncrementImperial = new Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			m_numericSizeX.IsIncrementOnMouseWheel = true;
			m_numericSizeX.ListIncrement = new Decimal[7]
			{
				new Decimal(new int[4]{ 1, 0, 0, 65536 }),
				new Decimal(new int[4]{ 5, 0, 0, 65536 }),
				new Decimal(new int[4]{ 1, 0, 0, 0 }),
				new Decimal(new int[4]{ 5, 0, 0, 0 }),
				new Decimal(new int[4]{ 10, 0, 0, 0 }),
				new Decimal(new int[4]{ 50, 0, 0, 0 }),
				new Decimal(new int[4]{ 100, 0, 0, 0 })
			};
			m_numericSizeX.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_numericSizeX.Location = new Point(262, 32);
			m_numericSizeX.Margin = new Padding(6);
			m_numericSizeX.Maximum = new Decimal(new int[4]
			{
				100000,
				0,
				0,
				0
			});
			m_numericSizeX.MeasurementSystem = MeasurementSystem.Metric;
			m_numericSizeX.Minimum = new Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			m_numericSizeX.MinimumSize = new Size(0, 38);
			m_numericSizeX.Name = "m_numericSizeX";
			m_numericSizeX.QuickMode = false;
			m_numericSizeX.ReadOnly = false;
			m_numericSizeX.Size = new Size(424, 38);
			m_numericSizeX.SizeButtons = new Size(32, 38);
			m_numericSizeX.TabIndex = 61;
			m_numericSizeX.TextAlign = HorizontalAlignment.Left;
			m_numericSizeX.UnitID = UnitID.mm;
			m_numericSizeX.UseUnitsFromSettings = true;
			m_numericSizeX.Value = new Decimal(new int[4]
			{
				10,
				0,
				0,
				0
			});
			m_numericSizeX.ValueHidden = false;
			m_numericSizeX.VisibleButtons = true;
			m_numericSizeX.VisibleIncrementButton = true;
			m_numericSizeX.VisibleUnit = true;
			m_numericSizeX.ValueChanged += new EventHandler(OnSizeXChanged);
			m_numericSizeY.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_numericSizeY.BackColor = Color.White;
			m_numericSizeY.BorderStyle = BorderStyle.Fixed3D;
			m_numericSizeY.DecimalPlaces = 1;
			m_numericSizeY.DefaultIncrement = new Decimal?();
			m_numericSizeY.Empty = false;
			m_numericSizeY.Increment = new Decimal(new int[4]
			{
				10,
				0,
				0,
				0
			});
			m_numericSizeY.IncrementImperial = new Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			m_numericSizeY.IsIncrementOnMouseWheel = true;
			m_numericSizeY.ListIncrement = new Decimal[7]
			{
				new Decimal(new int[4]{ 1, 0, 0, 65536 }),
				new Decimal(new int[4]{ 5, 0, 0, 65536 }),
				new Decimal(new int[4]{ 1, 0, 0, 0 }),
				new Decimal(new int[4]{ 5, 0, 0, 0 }),
				new Decimal(new int[4]{ 10, 0, 0, 0 }),
				new Decimal(new int[4]{ 50, 0, 0, 0 }),
				new Decimal(new int[4]{ 100, 0, 0, 0 })
			};
			m_numericSizeY.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_numericSizeY.Location = new Point(262, 85);
			m_numericSizeY.Margin = new Padding(6);
			m_numericSizeY.Maximum = new Decimal(new int[4]
			{
				100000,
				0,
				0,
				0
			});
			m_numericSizeY.MeasurementSystem = MeasurementSystem.Metric;
			m_numericSizeY.Minimum = new Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			m_numericSizeY.MinimumSize = new Size(0, 38);
			m_numericSizeY.Name = "m_numericSizeY";
			m_numericSizeY.QuickMode = false;
			m_numericSizeY.ReadOnly = false;
			m_numericSizeY.Size = new Size(424, 38);
			m_numericSizeY.SizeButtons = new Size(32, 38);
			m_numericSizeY.TabIndex = 62;
			m_numericSizeY.TextAlign = HorizontalAlignment.Left;
			m_numericSizeY.UnitID = UnitID.mm;
			m_numericSizeY.UseUnitsFromSettings = true;
			m_numericSizeY.Value = new Decimal(new int[4]
			{
				10,
				0,
				0,
				0
			});
			m_numericSizeY.ValueHidden = false;
			m_numericSizeY.VisibleButtons = true;
			m_numericSizeY.VisibleIncrementButton = true;
			m_numericSizeY.VisibleUnit = true;
			m_numericSizeY.ValueChanged += new EventHandler(OnSizeYChanged);
			m_labelHeight.BackColor = Color.Transparent;
			m_labelHeight.Location = new Point(66, 126);
			m_labelHeight.Margin = new Padding(6, 0, 6, 0);
			m_labelHeight.Name = "m_labelHeight";
			m_labelHeight.Size = new Size(180, 50);
			m_labelHeight.TabIndex = 66;
			m_labelHeight.Text = "Size Z";
			m_labelHeight.TextAlign = ContentAlignment.MiddleRight;
			m_numericSizeZ.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_numericSizeZ.BackColor = Color.White;
			m_numericSizeZ.BorderStyle = BorderStyle.Fixed3D;
			m_numericSizeZ.DecimalPlaces = 1;
			m_numericSizeZ.DefaultIncrement = new Decimal?();
			m_numericSizeZ.Empty = false;
			m_numericSizeZ.Increment = new Decimal(new int[4]
			{
				10,
				0,
				0,
				0
			});
			m_numericSizeZ.IncrementImperial = new Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			m_numericSizeZ.IsIncrementOnMouseWheel = true;
			m_numericSizeZ.ListIncrement = new Decimal[7]
			{
				new Decimal(new int[4]{ 1, 0, 0, 65536 }),
				new Decimal(new int[4]{ 5, 0, 0, 65536 }),
				new Decimal(new int[4]{ 1, 0, 0, 0 }),
				new Decimal(new int[4]{ 5, 0, 0, 0 }),
				new Decimal(new int[4]{ 10, 0, 0, 0 }),
				new Decimal(new int[4]{ 50, 0, 0, 0 }),
				new Decimal(new int[4]{ 100, 0, 0, 0 })
			};
			m_numericSizeZ.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_numericSizeZ.Location = new Point(262, 139);
			m_numericSizeZ.Margin = new Padding(6);
			m_numericSizeZ.Maximum = new Decimal(new int[4]
			{
				100000,
				0,
				0,
				0
			});
			m_numericSizeZ.MeasurementSystem = MeasurementSystem.Metric;
			m_numericSizeZ.Minimum = new Decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			m_numericSizeZ.MinimumSize = new Size(0, 38);
			m_numericSizeZ.Name = "m_numericSizeZ";
			m_numericSizeZ.QuickMode = false;
			m_numericSizeZ.ReadOnly = false;
			m_numericSizeZ.Size = new Size(424, 38);
			m_numericSizeZ.SizeButtons = new Size(32, 38);
			m_numericSizeZ.TabIndex = 63;
			m_numericSizeZ.TextAlign = HorizontalAlignment.Left;
			m_numericSizeZ.UnitID = UnitID.mm;
			m_numericSizeZ.UseUnitsFromSettings = true;
			m_numericSizeZ.Value = new Decimal(new int[4]
			{
				10,
				0,
				0,
				0
			});
			m_numericSizeZ.ValueHidden = false;
			m_numericSizeZ.VisibleButtons = true;
			m_numericSizeZ.VisibleIncrementButton = true;
			m_numericSizeZ.VisibleUnit = true;
			m_numericSizeZ.ValueChanged += new EventHandler(OnSizeZChanged);
			m_labelThickness.BackColor = Color.Transparent;
			m_labelThickness.Location = new Point(54, 74);
			m_labelThickness.Margin = new Padding(6, 0, 6, 0);
			m_labelThickness.Name = "m_labelThickness";
			m_labelThickness.Size = new Size(192, 58);
			m_labelThickness.TabIndex = 65;
			m_labelThickness.Text = "Size Y";
			m_labelThickness.TextAlign = ContentAlignment.MiddleRight;
			m_buttonLock.ActiveTextColor = false;
			m_buttonLock.AdvancedMode = true;
			m_buttonLock.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_buttonLock.AutoCheck = true;
			m_buttonLock.AutoScaleIcon = false;
			m_buttonLock.BackColor = Color.Transparent;
			m_buttonLock.BackColorGradient = Color.White;
			m_buttonLock.BackgroundImageLayout = ImageLayout.Stretch;
			m_buttonLock.BorderStyleLeft = BorderStyles.None;
			m_buttonLock.BorderStyleRight = BorderStyles.None;
			m_buttonLock.BottomColorGradient = Color.Empty;
			m_buttonLock.Checked = false;
			m_buttonLock.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_buttonLock.Description = "Proportional resizing";
			m_buttonLock.DisabledIcon = (Icon)null;
			m_buttonLock.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_buttonLock.Icon = (Icon)null;
			m_buttonLock.IconMouseDown = (Icon)null;
			m_buttonLock.IconMouseOver = (Icon)null;
			m_buttonLock.Id = (string)null;
			m_buttonLock.IgnoreSkin = false;
			m_buttonLock.Location = new Point(694, 30);
			m_buttonLock.Margin = new Padding(6);
			m_buttonLock.Name = "m_buttonLock";
			m_buttonLock.OneLine = false;
			m_buttonLock.Orientation = Orientation.Horizontal;
			m_buttonLock.ShowDialogIndicator = false;
			m_buttonLock.ShowMenuIndicator = false;
			m_buttonLock.ShowSettingsIndicator = false;
			m_buttonLock.Size = new Size(44, 146);
			m_buttonLock.Style = ButtonStyles.LedDark;
			m_buttonLock.TabIndex = 60;
			m_buttonLock.TextAntiAlias = false;
			m_buttonLock.TextOffset = 0;
			m_buttonLock.UseOverline = false;
			m_buttonLock.UseRightLine = false;
			m_buttonLock.UseVisualStyleBackColor = false;
			AutoScaleDimensions = new SizeF(12f, 25f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(2159, 1611);
			Controls.Add((Control)m_panelMain);
			Controls.Add((Control)m_splitterLeft);
			Controls.Add((Control)m_panelLeft);
			Controls.Add((Control)m_panelBottom);
			Name = "DrametroBaugruppeGeometryModifierForm";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Baugruppe Geometry Modifier";
			m_panelBottom.ResumeLayout(false);
			m_panelBottom.PerformLayout();
			m_panelMain.ResumeLayout(false);
			m_panelModifierProperties.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
