/*
 * Provides a WinForms panel that edits the translation offset of one GeoVariation, stored in
 * metres and shown in millimetres in three spin boxes. SetVariation supplies the variation and a
 * bounding box; the click and value handlers then change that variation directly. Each of the five
 * direction buttons moves the offset one bounding-box extent along a single axis, sets the other
 * two axes to zero, refreshes the spin boxes and raises AnimationPropertiesChanged. Editing any
 * spin box writes all three values back and raises the same event.
 */
namespace SanitaryBrowser
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Priteza.Datamodel.drametro.Geo;
    using Priteza.Geom3D.Objects3d;
    using static Priteza.Framework.Get;
    using Priteza.Framework.Skin.Controls;
    using static Priteza.Framework.Unit;

    public class TranslationAnimationBuilder : UserControl
    {
        private IContainer components;
        private Label labelLocationY;
        private Label labelLocationX;
        private NumericUpDownEx numericUpDownPosZ;
        private NumericUpDownEx numericUpDownPosY;
        private NumericUpDownEx numericUpDownPosX;
        private AdvancedButton buttonBottom;
        private AdvancedButton buttonRight;
        private AdvancedButton buttonTop;
        private AdvancedButton buttonLeft;
        private AdvancedButton buttonFront;
        private Label labelLocationZ;

        public TranslationAnimationBuilder()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The handlers read its SizeX, SizeY and SizeZ as millimetre lengths. Left, Front and
        /// Bottom negate them.
        /// </summary>
        public BoundingBox BoundingBox { get; set; }
        /// <summary>
        /// GeoVariation is assigned through property members here, so it is a reference type. Every
        /// handler therefore changes the caller's own object.
        /// </summary>
        private GeoVariation GeoVariationInt { get; set; }

        /// <summary>
        /// The event carries no arguments, so listeners must read the changed offsets from the
        /// variation they passed in.
        /// </summary>
        public event TranslationAnimationBuilder.AnimationPropertiesChangedHandler AnimationPropertiesChanged;

        /// <summary>
        /// The designer leaves every Icon null, so icons appear only after this call. Each is
        /// requested at size 0x10.
        /// </summary>
        public void ApplyButtonIcons()
        {
            this.buttonLeft.Icon = SkinManager.GetIconById("Main\\arrow_le_.ico", 0x10);
            this.buttonTop.Icon = SkinManager.GetIconById("Main\\arrow_up_.ico", 0x10);
            this.buttonRight.Icon = SkinManager.GetIconById("Main\\arrow_ri_.ico", 0x10);
            this.buttonBottom.Icon = SkinManager.GetIconById("Main\\arrow_do_.ico", 0x10);
            this.buttonFront.Icon = SkinManager.GetIconById("Main\\plus.ico", 0x10);
        }

        /// <summary>
        /// Must run before any button or spin box event fires. Until then GeoVariationInt is null
        /// and the handlers would throw.
        /// </summary>
        public void SetVariation(GeoVariation variation, BoundingBox boundingBox)
        {
            this.BoundingBox = boundingBox;
            this.GeoVariationInt = variation;
            this.UpdateControls(variation);
        }

        /// <summary>
        /// Without this null check, raising the event with no subscribers would throw a
        /// NullReferenceException.
        /// </summary>
        private void OnAnimationPropertiesChanged()
        {
            if (this.AnimationPropertiesChanged != null)
            {
                this.AnimationPropertiesChanged();
            }
        }

        /// <summary>
        /// Converts the stored metre values to millimetres for display, in X, Y, Z order.
        /// </summary>
        private void UpdateControls(GeoVariation variation)
        {
            this.numericUpDownPosX.Value = SanitaryHelpers.MetersToMillimeters(variation.PosX);
            this.numericUpDownPosY.Value = SanitaryHelpers.MetersToMillimeters(variation.PosY);
            this.numericUpDownPosZ.Value = SanitaryHelpers.MetersToMillimeters(variation.PosZ);
        }

        /// <summary>
        /// Front places the object one depth behind the origin. For example, SizeY 600 gives PosY
        /// from -600 mm, with X and Z at 0.
        /// </summary>
        private void ButtonFrontClick(object sender, EventArgs e)
        {
            this.GeoVariationInt.PosX = 0.0;
            this.GeoVariationInt.PosY = SanitaryHelpers.MillimetersToMeters(-this.BoundingBox.SizeY);
            this.GeoVariationInt.PosZ = 0.0;
            this.UpdateControls(this.GeoVariationInt);
            this.OnAnimationPropertiesChanged();
        }

        /// <summary>
        /// Left mirrors Right, negating SizeX along X only.
        /// </summary>
        private void ButtonLeftClick(object sender, EventArgs e)
        {
            this.GeoVariationInt.PosX = SanitaryHelpers.MillimetersToMeters(-this.BoundingBox.SizeX);
            this.GeoVariationInt.PosY = 0.0;
            this.GeoVariationInt.PosZ = 0.0;
            this.UpdateControls(this.GeoVariationInt);
            this.OnAnimationPropertiesChanged();
        }

        private void ButtonRightClick(object sender, EventArgs e)
        {
            this.GeoVariationInt.PosX = SanitaryHelpers.MillimetersToMeters(this.BoundingBox.SizeX);
            this.GeoVariationInt.PosY = 0.0;
            this.GeoVariationInt.PosZ = 0.0;
            this.UpdateControls(this.GeoVariationInt);
            this.OnAnimationPropertiesChanged();
        }

        /// <summary>
        /// Top and Bottom are the only presets that write Z.
        /// </summary>
        private void ButtonTopClick(object sender, EventArgs e)
        {
            this.GeoVariationInt.PosY = 0.0;
            this.GeoVariationInt.PosX = 0.0;
            this.GeoVariationInt.PosZ = SanitaryHelpers.MillimetersToMeters(this.BoundingBox.SizeZ);
            this.UpdateControls(this.GeoVariationInt);
            this.OnAnimationPropertiesChanged();
        }

        private void ButtonBottomClick(object sender, EventArgs e)
        {
            this.GeoVariationInt.PosY = 0.0;
            this.GeoVariationInt.PosX = 0.0;
            this.GeoVariationInt.PosZ = SanitaryHelpers.MillimetersToMeters(-this.BoundingBox.SizeZ);
            this.UpdateControls(this.GeoVariationInt);
            this.OnAnimationPropertiesChanged();
        }

        /// <summary>
        /// One handler serves all three spin boxes. Changing one box therefore rewrites all three
        /// axes from the current box values.
        /// </summary>
        private void NumericUpDownValueChanged(object sender, EventArgs e)
        {
            this.ApplyValues();
            this.OnAnimationPropertiesChanged();
        }

        /// <summary>
        /// Unlike the buttons, this path uses the SetPos methods and decimal-to-metre conversion.
        /// </summary>
        private void ApplyValues()
        {
            this.GeoVariationInt.SetPosX(SanitaryHelpers.DecimalMillimetersToMeters(this.numericUpDownPosX.Value));
            this.GeoVariationInt.SetPosY(SanitaryHelpers.DecimalMillimetersToMeters(this.numericUpDownPosY.Value));
            this.GeoVariationInt.SetPosZ(SanitaryHelpers.DecimalMillimetersToMeters(this.numericUpDownPosZ.Value));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each spin box is limited to -1000000 through 1000000, with ten decimal places. In the
        /// list increments, the 0x10000 flag gives a scale of one decimal place, so those entries
        /// are 0.1 and 0.5. The last element of -2147483648 sets the sign bit, which makes Minimum
        /// negative.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelLocationY = new Label();
            this.labelLocationX = new Label();
            this.labelLocationZ = new Label();
            this.buttonFront = new AdvancedButton();
            this.numericUpDownPosZ = new NumericUpDownEx();
            this.numericUpDownPosY = new NumericUpDownEx();
            this.numericUpDownPosX = new NumericUpDownEx();
            this.buttonBottom = new AdvancedButton();
            this.buttonRight = new AdvancedButton();
            this.buttonTop = new AdvancedButton();
            this.buttonLeft = new AdvancedButton();
            base.SuspendLayout();
            this.labelLocationY.AutoSize = true;
            this.labelLocationY.Location = new Point(20, 0x126);
            this.labelLocationY.Margin = new Padding(6, 0, 6, 0);
            this.labelLocationY.Name = "label2";
            this.labelLocationY.Size = new Size(0x79, 0x19);
            this.labelLocationY.TabIndex = 0x15;
            this.labelLocationY.Text = "Location Y:";
            this.labelLocationY.TextAlign = ContentAlignment.MiddleRight;
            this.labelLocationX.AutoSize = true;
            this.labelLocationX.Location = new Point(20, 0xf6);
            this.labelLocationX.Margin = new Padding(6, 0, 6, 0);
            this.labelLocationX.Name = "label1";
            this.labelLocationX.Size = new Size(120, 0x19);
            this.labelLocationX.TabIndex = 20;
            this.labelLocationX.Text = "Location X:";
            this.labelLocationX.TextAlign = ContentAlignment.MiddleRight;
            this.labelLocationZ.AutoSize = true;
            this.labelLocationZ.Location = new Point(20, 0x156);
            this.labelLocationZ.Margin = new Padding(6, 0, 6, 0);
            this.labelLocationZ.Name = "label3";
            this.labelLocationZ.Size = new Size(0x77, 0x19);
            this.labelLocationZ.TabIndex = 0x18;
            this.labelLocationZ.Text = "Location Z:";
            this.labelLocationZ.TextAlign = ContentAlignment.MiddleRight;
            this.buttonFront.ActiveTextColor = false;
            this.buttonFront.AdvancedMode = false;
            this.buttonFront.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonFront.AutoCheck = false;
            this.buttonFront.AutoScaleIcon = false;
            this.buttonFront.BackColor = Color.FromArgb(0xe9, 0xe5, 0xe0);
            this.buttonFront.BackColorGradient = Color.White;
            this.buttonFront.BackgroundImageLayout = ImageLayout.Stretch;
            this.buttonFront.BorderStyleLeft = BorderStyles.None;
            this.buttonFront.BorderStyleRight = BorderStyles.None;
            this.buttonFront.BottomColorGradient = Color.Empty;
            this.buttonFront.Checked = false;
            this.buttonFront.DarkShadeColor = Color.FromArgb(0xa8, 0x9b, 140);
            this.buttonFront.Description = "";
            this.buttonFront.DisabledIcon = null;
            this.buttonFront.ForeColorGradient = Color.FromArgb(0xe9, 0xe5, 0xe0);
            this.buttonFront.Icon = null;
            this.buttonFront.IconMouseDown = null;
            this.buttonFront.IconMouseOver = null;
            this.buttonFront.Id = null;
            this.buttonFront.IgnoreSkin = false;
            this.buttonFront.Location = new Point(210, 0x58);
            this.buttonFront.Margin = new Padding(6);
            this.buttonFront.Name = "m_buttonFront";
            this.buttonFront.OneLine = false;
            this.buttonFront.Orientation = Orientation.Horizontal;
            this.buttonFront.ShowDialogIndicator = false;
            this.buttonFront.ShowMenuIndicator = false;
            this.buttonFront.ShowSettingsIndicator = false;
            this.buttonFront.Size = new Size(190, 0x3a);
            this.buttonFront.Style = ButtonStyles.SelectionTabs;
            this.buttonFront.TabIndex = 0x17;
            this.buttonFront.Text = "Front";
            this.buttonFront.TextAntiAlias = false;
            this.buttonFront.TextOffset = 0;
            this.buttonFront.UseOverline = false;
            this.buttonFront.UseRightLine = false;
            this.buttonFront.UseVisualStyleBackColor = true;
            this.buttonFront.Click += new EventHandler(this.ButtonFrontClick);
            this.numericUpDownPosZ.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.numericUpDownPosZ.BackColor = Color.White;
            this.numericUpDownPosZ.BorderStyle = BorderStyle.Fixed3D;
            this.numericUpDownPosZ.DecimalPlaces = 10;
            this.numericUpDownPosZ.DefaultIncrement = null;
            this.numericUpDownPosZ.Empty = false;
            this.numericUpDownPosZ.Increment = new decimal(new[] { 10, 0, 0, 0 });
            this.numericUpDownPosZ.IncrementImperial = new decimal(new[] { 1, 0, 0, 0 });
            this.numericUpDownPosZ.IsIncrementOnMouseWheel = true;
            this.numericUpDownPosZ.ListIncrement = new[] { new decimal(new[] { 1, 0, 0, 0x10000 }), new decimal(new[] { 5, 0, 0, 0x10000 }), new decimal(new[] { 1, 0, 0, 0 }), new decimal(new[] { 5, 0, 0, 0 }), new decimal(new[] { 10, 0, 0, 0 }), new decimal(new[] { 50, 0, 0, 0 }), new decimal(new[] { 100, 0, 0, 0 }) };
            this.numericUpDownPosZ.ListIncrementForImperialSystem = new[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.numericUpDownPosZ.Location = new Point(0x94, 0x151);
            this.numericUpDownPosZ.Margin = new Padding(6);
            this.numericUpDownPosZ.Maximum = new decimal(new[] { 0xf4240, 0, 0, 0 });
            this.numericUpDownPosZ.MeasurementSystem = MeasurementSystem.SI;
            this.numericUpDownPosZ.Minimum = new decimal(new[] { 0xf4240, 0, 0, -2147483648 });
            this.numericUpDownPosZ.MinimumSize = new Size(0, 0x26);
            this.numericUpDownPosZ.Name = "m_numericUpDownPosZ";
            this.numericUpDownPosZ.QuickMode = false;
            this.numericUpDownPosZ.ReadOnly = false;
            this.numericUpDownPosZ.Size = new Size(0x1a2, 0x26);
            this.numericUpDownPosZ.SizeButtons = new Size(0x20, 0x26);
            this.numericUpDownPosZ.TabIndex = 0x13;
            this.numericUpDownPosZ.TextAlign = HorizontalAlignment.Left;
            this.numericUpDownPosZ.UnitID = UnitID.Meter;
            this.numericUpDownPosZ.UseUnitsFromSettings = false;
            this.numericUpDownPosZ.Value = new decimal(new[] { 0, 0, 0, 0 });
            this.numericUpDownPosZ.ValueHidden = false;
            this.numericUpDownPosZ.VisibleButtons = true;
            this.numericUpDownPosZ.VisibleIncrementButton = true;
            this.numericUpDownPosZ.VisibleUnit = true;
            this.numericUpDownPosZ.ValueChanged += new EventHandler(this.NumericUpDownValueChanged);
            this.numericUpDownPosY.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.numericUpDownPosY.BackColor = Color.White;
            this.numericUpDownPosY.BorderStyle = BorderStyle.Fixed3D;
            this.numericUpDownPosY.DecimalPlaces = 10;
            this.numericUpDownPosY.DefaultIncrement = null;
            this.numericUpDownPosY.Empty = false;
            this.numericUpDownPosY.Increment = new decimal(new[] { 10, 0, 0, 0 });
            this.numericUpDownPosY.IncrementImperial = new decimal(new[] { 1, 0, 0, 0 });
            this.numericUpDownPosY.IsIncrementOnMouseWheel = true;
            this.numericUpDownPosY.ListIncrement = new[] { new decimal(new[] { 1, 0, 0, 0x10000 }), new decimal(new[] { 5, 0, 0, 0x10000 }), new decimal(new[] { 1, 0, 0, 0 }), new decimal(new[] { 5, 0, 0, 0 }), new decimal(new[] { 10, 0, 0, 0 }), new decimal(new[] { 50, 0, 0, 0 }), new decimal(new[] { 100, 0, 0, 0 }) };
            this.numericUpDownPosY.ListIncrementForImperialSystem = new[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.numericUpDownPosY.Location = new Point(0x94, 0x120);
            this.numericUpDownPosY.Margin = new Padding(6);
            this.numericUpDownPosY.Maximum = new decimal(new[] { 0xf4240, 0, 0, 0 });
            this.numericUpDownPosY.MeasurementSystem = MeasurementSystem.SI;
            this.numericUpDownPosY.Minimum = new decimal(new[] { 0xf4240, 0, 0, -2147483648 });
            this.numericUpDownPosY.MinimumSize = new Size(0, 0x26);
            this.numericUpDownPosY.Name = "m_numericUpDownPosY";
            this.numericUpDownPosY.QuickMode = false;
            this.numericUpDownPosY.ReadOnly = false;
            this.numericUpDownPosY.Size = new Size(0x1a2, 0x26);
            this.numericUpDownPosY.SizeButtons = new Size(0x20, 0x26);
            this.numericUpDownPosY.TabIndex = 0x12;
            this.numericUpDownPosY.TextAlign = HorizontalAlignment.Left;
            this.numericUpDownPosY.UnitID = UnitID.Meter;
            this.numericUpDownPosY.UseUnitsFromSettings = false;
            this.numericUpDownPosY.Value = new decimal(new[] { 0, 0, 0, 0 });
            this.numericUpDownPosY.ValueHidden = false;
            this.numericUpDownPosY.VisibleButtons = true;
            this.numericUpDownPosY.VisibleIncrementButton = true;
            this.numericUpDownPosY.VisibleUnit = true;
            this.numericUpDownPosY.ValueChanged += new EventHandler(this.NumericUpDownValueChanged);
            this.numericUpDownPosX.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.numericUpDownPosX.BackColor = Color.White;
            this.numericUpDownPosX.BorderStyle = BorderStyle.Fixed3D;
            this.numericUpDownPosX.DecimalPlaces = 10;
            this.numericUpDownPosX.DefaultIncrement = null;
            this.numericUpDownPosX.Empty = false;
            this.numericUpDownPosX.Increment = new decimal(new[] { 10, 0, 0, 0 });
            this.numericUpDownPosX.IncrementImperial = new decimal(new[] { 1, 0, 0, 0 });
            this.numericUpDownPosX.IsIncrementOnMouseWheel = true;
            this.numericUpDownPosX.ListIncrement = new[] { new decimal(new[] { 1, 0, 0, 0x10000 }), new decimal(new[] { 5, 0, 0, 0x10000 }), new decimal(new[] { 1, 0, 0, 0 }), new decimal(new[] { 5, 0, 0, 0 }), new decimal(new[] { 10, 0, 0, 0 }), new decimal(new[] { 50, 0, 0, 0 }), new decimal(new[] { 100, 0, 0, 0 }) };
            this.numericUpDownPosX.ListIncrementForImperialSystem = new[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            this.numericUpDownPosX.Location = new Point(0x94, 0xf2);
            this.numericUpDownPosX.Margin = new Padding(6);
            this.numericUpDownPosX.Maximum = new decimal(new[] { 0xf4240, 0, 0, 0 });
            this.numericUpDownPosX.MeasurementSystem = MeasurementSystem.SI;
            this.numericUpDownPosX.Minimum = new decimal(new[] { 0xf4240, 0, 0, -2147483648 });
            this.numericUpDownPosX.MinimumSize = new Size(0, 0x26);
            this.numericUpDownPosX.Name = "m_numericUpDownPosX";
            this.numericUpDownPosX.QuickMode = false;
            this.numericUpDownPosX.ReadOnly = false;
            this.numericUpDownPosX.Size = new Size(0x1a2, 0x26);
            this.numericUpDownPosX.SizeButtons = new Size(0x20, 0x26);
            this.numericUpDownPosX.TabIndex = 0x11;
            this.numericUpDownPosX.TextAlign = HorizontalAlignment.Left;
            this.numericUpDownPosX.UnitID = UnitID.Meter;
            this.numericUpDownPosX.UseUnitsFromSettings = false;
            this.numericUpDownPosX.Value = new decimal(new[] { 0, 0, 0, 0 });
            this.numericUpDownPosX.ValueHidden = false;
            this.numericUpDownPosX.VisibleButtons = true;
            this.numericUpDownPosX.VisibleIncrementButton = true;
            this.numericUpDownPosX.VisibleUnit = true;
            this.numericUpDownPosX.ValueChanged += new EventHandler(this.NumericUpDownValueChanged);
            this.buttonBottom.ActiveTextColor = false;
            this.buttonBottom.AdvancedMode = false;
            this.buttonBottom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonBottom.AutoCheck = false;
            this.buttonBottom.AutoScaleIcon = false;
            this.buttonBottom.BackColor = Color.FromArgb(0xe9, 0xe5, 0xe0);
            this.buttonBottom.BackColorGradient = Color.White;
            this.buttonBottom.BackgroundImageLayout = ImageLayout.Stretch;
            this.buttonBottom.BorderStyleLeft = BorderStyles.None;
            this.buttonBottom.BorderStyleRight = BorderStyles.None;
            this.buttonBottom.BottomColorGradient = Color.Empty;
            this.buttonBottom.Checked = false;
            this.buttonBottom.DarkShadeColor = Color.FromArgb(0xa8, 0x9b, 140);
            this.buttonBottom.Description = "";
            this.buttonBottom.DisabledIcon = null;
            this.buttonBottom.ForeColorGradient = Color.FromArgb(0xe9, 0xe5, 0xe0);
            this.buttonBottom.Icon = null;
            this.buttonBottom.IconMouseDown = null;
            this.buttonBottom.IconMouseOver = null;
            this.buttonBottom.Id = null;
            this.buttonBottom.IgnoreSkin = false;
            this.buttonBottom.Location = new Point(0xc2, 0x9a);
            this.buttonBottom.Margin = new Padding(6);
            this.buttonBottom.Name = "m_buttonBottom";
            this.buttonBottom.OneLine = false;
            this.buttonBottom.Orientation = Orientation.Horizontal;
            this.buttonBottom.ShowDialogIndicator = false;
            this.buttonBottom.ShowMenuIndicator = false;
            this.buttonBottom.ShowSettingsIndicator = false;
            this.buttonBottom.Size = new Size(220, 0x3a);
            this.buttonBottom.Style = ButtonStyles.SelectionTabs;
            this.buttonBottom.TabIndex = 0x10;
            this.buttonBottom.Text = "Bottom";
            this.buttonBottom.TextAntiAlias = false;
            this.buttonBottom.TextOffset = 0;
            this.buttonBottom.UseOverline = false;
            this.buttonBottom.UseRightLine = false;
            this.buttonBottom.UseVisualStyleBackColor = true;
            this.buttonBottom.Click += new EventHandler(this.ButtonBottomClick);
            this.buttonRight.ActiveTextColor = false;
            this.buttonRight.AdvancedMode = false;
            this.buttonRight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonRight.AutoCheck = false;
            this.buttonRight.AutoScaleIcon = false;
            this.buttonRight.BackColor = Color.FromArgb(0xe9, 0xe5, 0xe0);
            this.buttonRight.BackColorGradient = Color.White;
            this.buttonRight.BackgroundImageLayout = ImageLayout.Stretch;
            this.buttonRight.BorderStyleLeft = BorderStyles.None;
            this.buttonRight.BorderStyleRight = BorderStyles.None;
            this.buttonRight.BottomColorGradient = Color.Empty;
            this.buttonRight.Checked = false;
            this.buttonRight.DarkShadeColor = Color.FromArgb(0xa8, 0x9b, 140);
            this.buttonRight.Description = "";
            this.buttonRight.DisabledIcon = null;
            this.buttonRight.ForeColorGradient = Color.FromArgb(0xe9, 0xe5, 0xe0);
            this.buttonRight.Icon = null;
            this.buttonRight.IconMouseDown = null;
            this.buttonRight.IconMouseOver = null;
            this.buttonRight.Id = null;
            this.buttonRight.IgnoreSkin = false;
            this.buttonRight.Location = new Point(0x198, 0x58);
            this.buttonRight.Margin = new Padding(6);
            this.buttonRight.Name = "m_buttonRight";
            this.buttonRight.OneLine = false;
            this.buttonRight.Orientation = Orientation.Horizontal;
            this.buttonRight.ShowDialogIndicator = false;
            this.buttonRight.ShowMenuIndicator = false;
            this.buttonRight.ShowSettingsIndicator = false;
            this.buttonRight.Size = new Size(0xa6, 0x3a);
            this.buttonRight.Style = ButtonStyles.SelectionTabs;
            this.buttonRight.TabIndex = 15;
            this.buttonRight.Text = "Right";
            this.buttonRight.TextAntiAlias = false;
            this.buttonRight.TextOffset = 0;
            this.buttonRight.UseOverline = false;
            this.buttonRight.UseRightLine = false;
            this.buttonRight.UseVisualStyleBackColor = true;
            this.buttonRight.Click += new EventHandler(this.ButtonRightClick);
            this.buttonTop.ActiveTextColor = false;
            this.buttonTop.AdvancedMode = false;
            this.buttonTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonTop.AutoCheck = false;
            this.buttonTop.AutoScaleIcon = false;
            this.buttonTop.BackColor = Color.FromArgb(0xe9, 0xe5, 0xe0);
            this.buttonTop.BackColorGradient = Color.White;
            this.buttonTop.BackgroundImageLayout = ImageLayout.Stretch;
            this.buttonTop.BorderStyleLeft = BorderStyles.None;
            this.buttonTop.BorderStyleRight = BorderStyles.None;
            this.buttonTop.BottomColorGradient = Color.Empty;
            this.buttonTop.Checked = false;
            this.buttonTop.DarkShadeColor = Color.FromArgb(0xa8, 0x9b, 140);
            this.buttonTop.Description = "";
            this.buttonTop.DisabledIcon = null;
            this.buttonTop.ForeColorGradient = Color.FromArgb(0xe9, 0xe5, 0xe0);
            this.buttonTop.Icon = null;
            this.buttonTop.IconMouseDown = null;
            this.buttonTop.IconMouseOver = null;
            this.buttonTop.Id = null;
            this.buttonTop.IgnoreSkin = false;
            this.buttonTop.Location = new Point(0xc2, 0x15);
            this.buttonTop.Margin = new Padding(6);
            this.buttonTop.Name = "m_buttonTop";
            this.buttonTop.OneLine = false;
            this.buttonTop.Orientation = Orientation.Horizontal;
            this.buttonTop.ShowDialogIndicator = false;
            this.buttonTop.ShowMenuIndicator = false;
            this.buttonTop.ShowSettingsIndicator = false;
            this.buttonTop.Size = new Size(220, 0x3a);
            this.buttonTop.Style = ButtonStyles.SelectionTabs;
            this.buttonTop.TabIndex = 14;
            this.buttonTop.Text = "Top";
            this.buttonTop.TextAntiAlias = false;
            this.buttonTop.TextOffset = 0;
            this.buttonTop.UseOverline = false;
            this.buttonTop.UseRightLine = false;
            this.buttonTop.UseVisualStyleBackColor = true;
            this.buttonTop.Click += new EventHandler(this.ButtonTopClick);
            this.buttonLeft.ActiveTextColor = false;
            this.buttonLeft.AdvancedMode = false;
            this.buttonLeft.AutoCheck = false;
            this.buttonLeft.AutoScaleIcon = false;
            this.buttonLeft.BackColor = Color.FromArgb(0xe9, 0xe5, 0xe0);
            this.buttonLeft.BackColorGradient = Color.White;
            this.buttonLeft.BackgroundImageLayout = ImageLayout.Stretch;
            this.buttonLeft.BorderStyleLeft = BorderStyles.None;
            this.buttonLeft.BorderStyleRight = BorderStyles.None;
            this.buttonLeft.BottomColorGradient = Color.Empty;
            this.buttonLeft.Checked = false;
            this.buttonLeft.DarkShadeColor = Color.FromArgb(0xa8, 0x9b, 140);
            this.buttonLeft.Description = "";
            this.buttonLeft.DisabledIcon = null;
            this.buttonLeft.ForeColorGradient = Color.FromArgb(0xe9, 0xe5, 0xe0);
            this.buttonLeft.Icon = null;
            this.buttonLeft.IconMouseDown = null;
            this.buttonLeft.IconMouseOver = null;
            this.buttonLeft.Id = null;
            this.buttonLeft.IgnoreSkin = false;
            this.buttonLeft.Location = new Point(30, 0x58);
            this.buttonLeft.Margin = new Padding(6);
            this.buttonLeft.Name = "m_buttonLeft";
            this.buttonLeft.OneLine = false;
            this.buttonLeft.Orientation = Orientation.Horizontal;
            this.buttonLeft.ShowDialogIndicator = false;
            this.buttonLeft.ShowMenuIndicator = false;
            this.buttonLeft.ShowSettingsIndicator = false;
            this.buttonLeft.Size = new Size(0xac, 0x3a);
            this.buttonLeft.Style = ButtonStyles.SelectionTabs;
            this.buttonLeft.TabIndex = 13;
            this.buttonLeft.Text = "Left";
            this.buttonLeft.TextAntiAlias = false;
            this.buttonLeft.TextOffset = 0;
            this.buttonLeft.UseOverline = false;
            this.buttonLeft.UseRightLine = false;
            this.buttonLeft.UseVisualStyleBackColor = true;
            this.buttonLeft.Click += new EventHandler(this.ButtonLeftClick);
            base.AutoScaleDimensions = new SizeF(12f, 25f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.labelLocationZ);
            base.Controls.Add(this.buttonFront);
            base.Controls.Add(this.labelLocationY);
            base.Controls.Add(this.labelLocationX);
            base.Controls.Add(this.numericUpDownPosZ);
            base.Controls.Add(this.numericUpDownPosY);
            base.Controls.Add(this.numericUpDownPosX);
            base.Controls.Add(this.buttonBottom);
            base.Controls.Add(this.buttonRight);
            base.Controls.Add(this.buttonTop);
            base.Controls.Add(this.buttonLeft);
            base.Margin = new Padding(6);
            base.Name = "TranslationAnimationBuilder";
            base.Size = new Size(0x252, 0x269);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The handler type has no parameters, which matches how OnAnimationPropertiesChanged
        /// invokes the event.
        /// </summary>
        public delegate void AnimationPropertiesChangedHandler();
    }
}
