/*
 * Binds one light object to a panel of editors, showing its values and writing edits back to it.
 * DisplayLight copies the light's fields into the controls and then remembers the light. After
 * that, each control's change handler writes its value into that same light and raises
 * LightObjectChanged with it. The FillingControls flag is held true while DisplayLight or
 * ClearControls assign control values, so the handlers fired by those assignments return without
 * writing back or raising. The type combo is filled on load, and its item order is what gives
 * DisplayLight's index choices their meaning.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

// Priteza base
using Priteza.Framework;
using static Priteza.Framework.Unit;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Architect.Lights;
using Priteza.ElneNo;
using Priteza.Geom3D;

namespace SanitaryBrowser
{
    /// <summary>
    /// User control with no public way to read the bound light; listeners get it only through
    /// LightObjectChanged.
    /// </summary>
    public class LightPropertiesControl : UserControl
    {
        /// <summary>
        /// Receives the bound light after one of its properties has been written from the controls.
        /// </summary>
        public delegate void LightObjectChangedHandler(ObjectLight lightObject);

        private IContainer components;

        private CheckBox m_checkBoxEnabled;

        private AdvancedLabel m_labelColor;

        private CheckBox m_checkBoxShadow;

        private AdvancedLabel m_labelBrightness;

        private NumericUpDownEx m_numericBrightness;

        private AdvancedLabel m_labelAngle;

        private AdvancedLabel m_labelRadius;

        private NumericUpDownEx m_numericAngle;

        private NumericUpDownEx m_numericRadius;

        private AdvancedComboBox m_comboBoxType;

        private AdvancedLabel m_labelType;

        private ColorBox m_colorBox;

        private AdvancedLabel m_labelShadowsQuality;

        private NumericUpDownEx m_numericShadowsQuality;

        private AdvancedLabel m_labelFalloff;

        private NumericUpDownEx m_numericFalloff;

        private AdvancedLabel m_labelDirectionX;

        private NumericUpDownEx m_numericDirectionX;

        private AdvancedLabel m_labelDirectionY;

        private NumericUpDownEx m_numericDirectionY;

        private AdvancedLabel m_labelDirectionZ;

        private NumericUpDownEx m_numericDirectionZ;

        private AdvancedLabel m_labelRollX;

        private NumericUpDownEx m_numericRollX;

        private AdvancedLabel m_labelRollY;

        private NumericUpDownEx m_numericRollY;

        private AdvancedLabel m_labelRollZ;

        private NumericUpDownEx m_numericRollZ;

        private AdvancedLabel m_labelWidth;

        private NumericUpDownEx m_numericWidth;

        private AdvancedLabel m_labelHeight;

        private NumericUpDownEx m_numericHeight;

        private SeparatedGroupBox m_groupBoxForDebug;

        private AdvancedButton m_buttonAdvancedProperties;

        private Panel m_panelLayout;

        public LightPropertiesControl()
        {
            InitializeComponent();
            // The direction, roll, width and height editors live in this group, so they stay
            // hidden and can only change the light through code.
            m_groupBoxForDebug.Visible = false;
            UpdateIcons();
            // Subscribing here lets the button icon be reloaded whenever the skin theme changes.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            UpdateIcons();
        }

        private void UpdateIcons()
        {
            // The icon is looked up by path at size 24 from the current skin, so it follows the
            // active theme.
            m_buttonAdvancedProperties.Icon = Priteza.Framework.Get.SkinManager.GetIconById("LevelEditor\\AdvancedProperties.ico", 24);
        }

        /// <summary>
        /// The light that handlers write into. It is set at the end of DisplayLight and reset to
        /// null by ClearControls.
        /// </summary>
        private ObjectLight ObjectLight
        {
            get; set;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Fills the type list once the control loads; any index set on the combo before then
            // refers to an empty list.
            FillTypeComboBox();
        }

        /// <summary>
        /// True while control values are being assigned from code. Every handler and
        /// RaiseLightObjectChanged check it first, so filling the form never echoes back into the
        /// light.
        /// </summary>
        private bool FillingControls
        {
            get; set;
        }

        /// <summary>
        /// Raised after a user edit, the type change or the advanced-properties dialog, always with
        /// the bound light as argument.
        /// </summary>
        public event LightObjectChangedHandler LightObjectChanged;

        private void FillTypeComboBox()
        {
            m_comboBoxType.BeginUpdate();
            m_comboBoxType.Items.Clear();
            // Items are added in this order: point = 0, spot = 1, geometry = 2, rectangular = 3.
            // DisplayLight sets SelectedIndex by these positions, and OnTypeChanged compares
            // against the same strings.
            m_comboBoxType.Items.Add(DrametroResourceStrings.POINT_LIGHT);
            m_comboBoxType.Items.Add(DrametroResourceStrings.SPOT_LIGHT);
            m_comboBoxType.Items.Add(DrametroResourceStrings.GEOMETRY_LIGHT);
            m_comboBoxType.Items.Add(DrametroResourceStrings.RECTANGULAR);
            m_comboBoxType.EndUpdate();
        }

        public void ClearControls()
        {
            // Resets every visible editor without touching any light; the finally block clears the
            // flag even if an assignment throws.
            FillingControls = true;
            try
            {
                // An index of -1 leaves the type combo with no selection.
                m_comboBoxType.SelectedIndex = -1;
                m_colorBox.Color = Color.White;
                m_numericBrightness.SetValue(0);
                m_numericRadius.SetValue(0);
                m_numericShadowsQuality.SetValue(0);
                m_checkBoxEnabled.Checked = false;
                m_checkBoxShadow.Checked = false;

                ObjectLight = null;
            }
            finally
            {
                FillingControls = false;
            }
        }

        public void DisplayLight(ObjectLight light)
        {
            FillingControls = true;
            try
            {
                // The angle editor starts disabled and is enabled below only for spot lights.
                m_numericAngle.Enabled = false;
                // Maps the primitive type to a combo index. A type outside these four leaves the
                // previous selection in place.
                if (light.PrimitiveType == PrimitiveType.Sphere)
                {
                    m_comboBoxType.SelectedIndex = 0;
                }
                else if (light.PrimitiveType == PrimitiveType.Spot)
                {
                    m_comboBoxType.SelectedIndex = 1;
                }
                else if (light.PrimitiveType == PrimitiveType.Geometry)
                {
                    m_comboBoxType.SelectedIndex = 2;
                }
                else if (light.PrimitiveType == PrimitiveType.Rectangular)
                {
                    m_comboBoxType.SelectedIndex = 3;
                }

                m_colorBox.Color = light.Color;
                m_numericBrightness.SetValue(light.IntensityLumen);
                m_numericRadius.SetValue(light.Radius);
                m_numericShadowsQuality.SetValue(light.ShadowsQuality);
                m_numericFalloff.SetValue(light.Exponent);
                m_checkBoxEnabled.Checked = light.IsEnabled;
                m_checkBoxShadow.Checked = light.Shadow;
                // The double vector components are cast to decimal for the editors, which hold
                // decimal values.
                m_numericDirectionX.Value = (decimal)light.Direction.X;
                m_numericDirectionY.Value = (decimal)light.Direction.Y;
                m_numericDirectionZ.Value = (decimal)light.Direction.Z;

                m_numericRollX.Value = (decimal)light.Roll.X;
                m_numericRollY.Value = (decimal)light.Roll.Y;
                m_numericRollZ.Value = (decimal)light.Roll.Z;

                m_numericWidth.Value = (decimal)light.Width;
                m_numericHeight.Value = (decimal)light.Length;

                if (light.PrimitiveType == PrimitiveType.Spot)
                {
                    // The editor shows the full cone angle while Cutoff holds half of it. For
                    // example, a Cutoff of 20 is shown as 40, and OnAngleChanged halves it back to
                    // 20.
                    m_numericAngle.SetValue(light.Cutoff * 2);
                    m_numericAngle.Enabled = true;
                }

                // The light is bound only after all controls are filled, while the flag still
                // blocks handlers.
                ObjectLight = light;
            }
            finally
            {
                FillingControls = false;
            }
        }

        /// <summary>
        /// Notifies listeners unless a fill is in progress; it does nothing when no one has
        /// subscribed.
        /// </summary>
        private void RaiseLightObjectChanged()
        {
            if (FillingControls)
            {
                return;
            }

            if (LightObjectChanged != null)
            {
                LightObjectChanged(ObjectLight);
            }
        }

        private void OnColorChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }

            ObjectLight.Color = m_colorBox.Color;
            RaiseLightObjectChanged();
        }

        private void OnBrightnessChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }
            ObjectLight.IntensityLumen = (double)m_numericBrightness.Value;
            RaiseLightObjectChanged();
        }

        private void OnShadowsQualityChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }

            // The cast to int drops any fraction. The editor has zero decimal places, so values
            // arrive whole.
            ObjectLight.ShadowsQuality = (int)m_numericShadowsQuality.Value;
            RaiseLightObjectChanged();
        }

        private void OnEnabledCheckedChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }
            ObjectLight.IsEnabled = m_checkBoxEnabled.Checked;
            RaiseLightObjectChanged();
        }

        private void OnShadowCheckedChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }
            ObjectLight.Shadow = m_checkBoxShadow.Checked;
            RaiseLightObjectChanged();
        }

        private void OnAngleChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }
            // Stores half of the shown angle. With the editor's range of 10 to 170, Cutoff lands
            // between 5 and 85.
            ObjectLight.Cutoff = (double)(m_numericAngle.Value / 2);
            RaiseLightObjectChanged();
        }

        private void OnRadiusChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }
            ObjectLight.Radius = (double)m_numericRadius.Value;
            RaiseLightObjectChanged();
        }

        private void OnFalloffChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }
            ObjectLight.Exponent = (double)m_numericFalloff.Value;
            RaiseLightObjectChanged();
        }

        /// <summary>
        /// Changing the type also applies defaults for that type to the light before one
        /// notification is raised at the end.
        /// </summary>
        private void OnTypeChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }
            m_numericAngle.Enabled = false;
            // The selection is matched by its display string, so these comparisons must use the
            // same resource strings as FillTypeComboBox.
            if ((string)m_comboBoxType.SelectedItem == DrametroResourceStrings.POINT_LIGHT)
            {
                ObjectLight.PrimitiveType = PrimitiveType.Sphere;
            }
            else if ((string)m_comboBoxType.SelectedItem == DrametroResourceStrings.SPOT_LIGHT)
            {
                ObjectLight.PrimitiveType = PrimitiveType.Spot;
                // New spot lights get a Cutoff of 20 and point along negative Z, and only spot
                // lights enable the angle editor.
                ObjectLight.Cutoff = 20;
                ObjectLight.Direction = -Vector3D.OrtZ;
                m_numericAngle.Enabled = true;
            }
            else if ((string)m_comboBoxType.SelectedItem == DrametroResourceStrings.GEOMETRY_LIGHT)
            {
                ObjectLight.PrimitiveType = PrimitiveType.Geometry;
                ObjectLight.IntensityLumen = 35;
                ObjectLight.IsVisibleToRender = true;
                // The brightness editor is set to the same value as IntensityLumen so the form
                // matches the new default.
                m_numericBrightness.Value = 35;
            }
            else if ((string)m_comboBoxType.SelectedItem == DrametroResourceStrings.RECTANGULAR)
            {
                ObjectLight.PrimitiveType = PrimitiveType.Rectangular;
                ObjectLight.IntensityLumen = 20;
                ObjectLight.IsVisibleToRender = true;
                m_numericBrightness.Value = 20;
            }
            // This line is reached even if no branch matched, so listeners are notified with the
            // light unchanged.
            RaiseLightObjectChanged();
        }

        private void OnDirectionChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }

            // Editing any one axis rebuilds the whole vector from all three editors, so the other
            // two components are taken as currently shown.
            Vector3D direction = new Vector3D(
                (double)m_numericDirectionX.Value,
                (double)m_numericDirectionY.Value,
                (double)m_numericDirectionZ.Value);

            ObjectLight.Direction = direction;

            RaiseLightObjectChanged();
        }

        private void OnRollChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }

            // Same rebuild as direction: all three roll editors are read together whenever one of
            // them changes.
            Vector3D roll = new Vector3D(
                (double)m_numericRollX.Value,
                (double)m_numericRollY.Value,
                (double)m_numericRollZ.Value);

            ObjectLight.Roll = roll;

            RaiseLightObjectChanged();
        }

        private void OnWidthChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }
            ObjectLight.Width = (double)m_numericWidth.Value;
            RaiseLightObjectChanged();
        }

        private void OnHeightChanged(object sender, EventArgs e)
        {
            if (FillingControls)
            {
                return;
            }
            // The editor labelled Height writes the light's Length, matching how DisplayLight
            // fills it.
            ObjectLight.Length = (double)m_numericHeight.Value;
            RaiseLightObjectChanged();
        }

        private void OnAdvancedPropertiesClick(object sender, EventArgs e)
        {
            // Runs the named editor operation with the bound light as its only argument; the
            // operation may modify that light.
            Priteza.Framework.Get.OperationManager.Execute("void LevelEditor::ShowModalAdvancedLightPropertiesForm()",
                new object[] { ObjectLight });

            // Redisplays the light so the controls pick up any values the dialog changed.
            // DisplayLight leaves the flag false, so the next raise goes through.
            DisplayLight(ObjectLight);
            RaiseLightObjectChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when one exists, but only on an explicit
            // Dispose call, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, positions and configures every editor, hooks each one's change event to its
        /// handler, and adds everything to an auto-scrolling panel docked to fill the control.
        /// </summary>
        private void InitializeComponent()
        {
            m_checkBoxEnabled = new AdvancedCheckBox();
            m_labelColor = new AdvancedLabel();
            m_checkBoxShadow = new AdvancedCheckBox();
            m_labelBrightness = new AdvancedLabel();
            m_numericBrightness = new NumericUpDownEx();
            m_labelAngle = new AdvancedLabel();
            m_labelRadius = new AdvancedLabel();
            m_numericAngle = new NumericUpDownEx();
            m_numericRadius = new NumericUpDownEx();
            m_comboBoxType = new AdvancedComboBox();
            m_labelType = new AdvancedLabel();
            m_colorBox = new ColorBox();
            m_labelShadowsQuality = new AdvancedLabel();
            m_numericShadowsQuality = new NumericUpDownEx();
            m_labelFalloff = new AdvancedLabel();
            m_numericFalloff = new NumericUpDownEx();
            m_labelDirectionX = new AdvancedLabel();
            m_numericDirectionX = new NumericUpDownEx();
            m_labelDirectionY = new AdvancedLabel();
            m_numericDirectionY = new NumericUpDownEx();
            m_labelDirectionZ = new AdvancedLabel();
            m_numericDirectionZ = new NumericUpDownEx();
            m_labelRollX = new AdvancedLabel();
            m_numericRollX = new NumericUpDownEx();
            m_labelRollY = new AdvancedLabel();
            m_numericRollY = new NumericUpDownEx();
            m_labelRollZ = new AdvancedLabel();
            m_numericRollZ = new NumericUpDownEx();
            m_labelWidth = new AdvancedLabel();
            m_numericWidth = new NumericUpDownEx();
            m_labelHeight = new AdvancedLabel();
            m_numericHeight = new NumericUpDownEx();
            m_groupBoxForDebug = new SeparatedGroupBox();
            m_buttonAdvancedProperties = new AdvancedButton();
            m_panelLayout = new Panel();
            m_panelLayout.SuspendLayout();
            m_groupBoxForDebug.SuspendLayout();
            base.SuspendLayout();
            m_checkBoxEnabled.Location = new Point(118, 208);
            m_checkBoxEnabled.Name = "m_checkBoxEnabled";
            m_checkBoxEnabled.Size = new Size(136, 24);
            m_checkBoxEnabled.TabIndex = 30;
            m_checkBoxEnabled.Text = "On/Off";
            m_checkBoxEnabled.CheckedChanged += OnEnabledCheckedChanged;
            m_labelColor.Location = new Point(14, 43);
            m_labelColor.Name = "m_labelColor";
            m_labelColor.Size = new Size(96, 16);
            m_labelColor.TabIndex = 21;
            m_labelColor.Text = "Color";
            m_labelColor.TextAlign = ContentAlignment.MiddleRight;
            m_checkBoxShadow.Location = new Point(118, 234);
            m_checkBoxShadow.Name = "m_checkBoxShadow";
            m_checkBoxShadow.Size = new Size(136, 24);
            m_checkBoxShadow.TabIndex = 31;
            m_checkBoxShadow.Text = "Drop Shadow";
            m_checkBoxShadow.CheckedChanged += OnShadowCheckedChanged;
            m_labelBrightness.Location = new Point(14, 68);
            m_labelBrightness.Name = "m_labelBrightness";
            m_labelBrightness.Size = new Size(96, 20);
            m_labelBrightness.TabIndex = 24;
            m_labelBrightness.Text = "Brightness";
            m_labelBrightness.TextAlign = ContentAlignment.MiddleRight;
            m_numericBrightness.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_numericBrightness.BackColor = Color.White;
            m_numericBrightness.BorderStyle = BorderStyle.Fixed3D;
            m_numericBrightness.DecimalPlaces = 0;
            m_numericBrightness.Empty = false;
            m_numericBrightness.Increment = 10m;
            m_numericBrightness.IncrementImperial = 1m;
            m_numericBrightness.IsIncrementOnMouseWheel = true;
            m_numericBrightness.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericBrightness.ListIncrementForImperialSystem = new string[]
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
            m_numericBrightness.Location = new Point(118, 68);
            m_numericBrightness.Maximum = 10000m;
            m_numericBrightness.MeasurementSystem = MeasurementSystem.Metric;
            m_numericBrightness.Minimum = 0m;
            m_numericBrightness.MinimumSize = new Size(0, 20);
            m_numericBrightness.Name = "m_numericBrightness";
            m_numericBrightness.QuickMode = false;
            m_numericBrightness.ReadOnly = false;
            m_numericBrightness.Size = new Size(140, 20);
            m_numericBrightness.SizeButtons = new Size(20, 18);
            m_numericBrightness.TabIndex = 25;
            m_numericBrightness.TextAlign = HorizontalAlignment.Left;
            m_numericBrightness.UnitID = UnitID.Distance;
            m_numericBrightness.UseUnitsFromSettings = false;
            m_numericBrightness.Value = 100m;
            m_numericBrightness.ValueHidden = false;
            m_numericBrightness.VisibleButtons = true;
            m_numericBrightness.VisibleIncrementButton = true;
            m_numericBrightness.VisibleUnit = false;
            m_numericBrightness.ValueChanged += OnBrightnessChanged;
            m_labelAngle.Location = new Point(14, 125);
            m_labelAngle.Name = "m_labelAngle";
            m_labelAngle.Size = new Size(96, 20);
            m_labelAngle.TabIndex = 28;
            m_labelAngle.Text = "Angle";
            m_labelAngle.TextAlign = ContentAlignment.MiddleRight;
            m_labelRadius.Location = new Point(14, 97);
            m_labelRadius.Name = "m_labelRadius";
            m_labelRadius.Size = new Size(96, 20);
            m_labelRadius.TabIndex = 26;
            m_labelRadius.Text = "Radius";
            m_labelRadius.TextAlign = ContentAlignment.MiddleRight;
            m_numericAngle.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_numericAngle.BackColor = Color.White;
            m_numericAngle.BorderStyle = BorderStyle.Fixed3D;
            m_numericAngle.DecimalPlaces = 0;
            m_numericAngle.Empty = false;
            m_numericAngle.Enabled = false;
            m_numericAngle.Increment = 10m;
            m_numericAngle.IncrementImperial = 1m;
            m_numericAngle.IsIncrementOnMouseWheel = true;
            m_numericAngle.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericAngle.ListIncrementForImperialSystem = new string[]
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
            m_numericAngle.Location = new Point(118, 124);
            m_numericAngle.Maximum = 170m;
            m_numericAngle.MeasurementSystem = MeasurementSystem.Metric;
            m_numericAngle.Minimum = 10m;
            m_numericAngle.MinimumSize = new Size(0, 20);
            m_numericAngle.Name = "m_numericAngle";
            m_numericAngle.QuickMode = false;
            m_numericAngle.ReadOnly = false;
            m_numericAngle.Size = new Size(140, 20);
            m_numericAngle.SizeButtons = new Size(20, 18);
            m_numericAngle.TabIndex = 29;
            m_numericAngle.TextAlign = HorizontalAlignment.Left;
            m_numericAngle.UnitID = UnitID.Distance;
            m_numericAngle.UseUnitsFromSettings = false;
            m_numericAngle.Value = 0m;
            m_numericAngle.ValueHidden = false;
            m_numericAngle.VisibleButtons = true;
            m_numericAngle.VisibleIncrementButton = true;
            m_numericAngle.VisibleUnit = false;
            m_numericAngle.ValueChanged += OnAngleChanged;
            m_numericRadius.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_numericRadius.BackColor = Color.White;
            m_numericRadius.BorderStyle = BorderStyle.Fixed3D;
            m_numericRadius.DecimalPlaces = 1;
            m_numericRadius.Empty = false;
            m_numericRadius.Increment = 10m;
            m_numericRadius.IncrementImperial = 1m;
            m_numericRadius.IsIncrementOnMouseWheel = true;
            m_numericRadius.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericRadius.ListIncrementForImperialSystem = new string[]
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
            m_numericRadius.Location = new Point(118, 96);
            m_numericRadius.Maximum = 100000m;
            m_numericRadius.MeasurementSystem = MeasurementSystem.Metric;
            m_numericRadius.Minimum = 0m;
            m_numericRadius.MinimumSize = new Size(0, 20);
            m_numericRadius.Name = "m_numericRadius";
            m_numericRadius.QuickMode = false;
            m_numericRadius.ReadOnly = false;
            m_numericRadius.Size = new Size(140, 20);
            m_numericRadius.SizeButtons = new Size(20, 18);
            m_numericRadius.TabIndex = 27;
            m_numericRadius.TextAlign = HorizontalAlignment.Left;
            m_numericRadius.UnitID = UnitID.Distance;
            m_numericRadius.UseUnitsFromSettings = true;
            m_numericRadius.Value = 0m;
            m_numericRadius.ValueHidden = false;
            m_numericRadius.VisibleButtons = true;
            m_numericRadius.VisibleIncrementButton = true;
            m_numericRadius.VisibleUnit = true;
            m_numericRadius.ValueChanged += OnRadiusChanged;
            m_comboBoxType.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxType.Location = new Point(118, 8);
            m_comboBoxType.Name = "m_comboBoxType";
            m_comboBoxType.Size = new Size(140, 21);
            m_comboBoxType.TabIndex = 32;
            m_comboBoxType.SelectedIndexChanged += OnTypeChanged;
            m_labelType.Location = new Point(14, 10);
            m_labelType.Name = "m_labelType";
            m_labelType.Size = new Size(96, 16);
            m_labelType.TabIndex = 33;
            m_labelType.Text = "Type";
            m_labelType.TextAlign = ContentAlignment.MiddleRight;
            m_colorBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_colorBox.Color = Color.Empty;
            m_colorBox.Location = new Point(118, 39);
            m_colorBox.MinimumSize = new Size(20, 20);
            m_colorBox.Name = "m_colorBox";
            m_colorBox.Size = new Size(140, 20);
            m_colorBox.TabIndex = 38;
            m_colorBox.ColorChanged += OnColorChanged;
            m_labelShadowsQuality.Location = new Point(14, 149);
            m_labelShadowsQuality.Name = "m_labelShadowsQuality";
            m_labelShadowsQuality.Size = new Size(96, 28);
            m_labelShadowsQuality.TabIndex = 41;
            m_labelShadowsQuality.Text = "Shadows quality";
            m_labelShadowsQuality.TextAlign = ContentAlignment.MiddleRight;
            m_numericShadowsQuality.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_numericShadowsQuality.BackColor = Color.White;
            m_numericShadowsQuality.BorderStyle = BorderStyle.Fixed3D;
            m_numericShadowsQuality.DecimalPlaces = 0;
            m_numericShadowsQuality.Empty = false;
            m_numericShadowsQuality.Increment = 10m;
            m_numericShadowsQuality.IncrementImperial = 1m;
            m_numericShadowsQuality.IsIncrementOnMouseWheel = true;
            m_numericShadowsQuality.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericShadowsQuality.ListIncrementForImperialSystem = new string[]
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
            m_numericShadowsQuality.Location = new Point(118, 153);
            m_numericShadowsQuality.Maximum = 100m;
            m_numericShadowsQuality.MeasurementSystem = MeasurementSystem.Metric;
            m_numericShadowsQuality.Minimum = 1m;
            m_numericShadowsQuality.MinimumSize = new Size(0, 20);
            m_numericShadowsQuality.Name = "m_numericShadowsQuality";
            m_numericShadowsQuality.QuickMode = false;
            m_numericShadowsQuality.ReadOnly = false;
            m_numericShadowsQuality.Size = new Size(140, 20);
            m_numericShadowsQuality.SizeButtons = new Size(20, 18);
            m_numericShadowsQuality.TabIndex = 42;
            m_numericShadowsQuality.TextAlign = HorizontalAlignment.Left;
            m_numericShadowsQuality.UnitID = UnitID.Distance;
            m_numericShadowsQuality.UseUnitsFromSettings = false;
            m_numericShadowsQuality.Value = 0m;
            m_numericShadowsQuality.ValueHidden = false;
            m_numericShadowsQuality.VisibleButtons = true;
            m_numericShadowsQuality.VisibleIncrementButton = true;
            m_numericShadowsQuality.VisibleUnit = false;
            m_numericShadowsQuality.ValueChanged += OnShadowsQualityChanged;
            m_labelFalloff.Location = new Point(14, 177);
            m_labelFalloff.Name = "m_labelFalloff";
            m_labelFalloff.Size = new Size(96, 28);
            m_labelFalloff.TabIndex = 43;
            m_labelFalloff.Text = "Falloff";
            m_labelFalloff.TextAlign = ContentAlignment.MiddleRight;
            m_numericFalloff.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_numericFalloff.BackColor = Color.White;
            m_numericFalloff.BorderStyle = BorderStyle.Fixed3D;
            m_numericFalloff.DecimalPlaces = 2;
            m_numericFalloff.Empty = false;
            m_numericFalloff.Increment = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            m_numericFalloff.IncrementImperial = 1m;
            m_numericFalloff.IsIncrementOnMouseWheel = true;
            m_numericFalloff.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericFalloff.ListIncrementForImperialSystem = new string[]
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
            m_numericFalloff.Location = new Point(118, 181);
            m_numericFalloff.Maximum = 2m;
            m_numericFalloff.MeasurementSystem = MeasurementSystem.Metric;
            m_numericFalloff.Minimum = 0m;
            m_numericFalloff.MinimumSize = new Size(0, 20);
            m_numericFalloff.Name = "m_numericFalloff";
            m_numericFalloff.QuickMode = false;
            m_numericFalloff.ReadOnly = false;
            m_numericFalloff.Size = new Size(140, 20);
            m_numericFalloff.SizeButtons = new Size(20, 18);
            m_numericFalloff.TabIndex = 44;
            m_numericFalloff.TextAlign = HorizontalAlignment.Left;
            m_numericFalloff.UnitID = UnitID.Distance;
            m_numericFalloff.UseUnitsFromSettings = false;
            m_numericFalloff.Value = 0m;
            m_numericFalloff.ValueHidden = false;
            m_numericFalloff.VisibleButtons = true;
            m_numericFalloff.VisibleIncrementButton = true;
            m_numericFalloff.VisibleUnit = false;
            m_numericFalloff.ValueChanged += OnFalloffChanged;
            m_labelDirectionX.Location = new Point(10, 22);
            m_labelDirectionX.Name = "m_labelDirectionX";
            m_labelDirectionX.Size = new Size(96, 28);
            m_labelDirectionX.TabIndex = 46;
            m_labelDirectionX.Text = "Direction X";
            m_labelDirectionX.TextAlign = ContentAlignment.MiddleRight;
            m_numericDirectionX.BackColor = Color.White;
            m_numericDirectionX.BorderStyle = BorderStyle.Fixed3D;
            m_numericDirectionX.DecimalPlaces = 2;
            m_numericDirectionX.Empty = false;
            m_numericDirectionX.Increment = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            m_numericDirectionX.IncrementImperial = 1m;
            m_numericDirectionX.IsIncrementOnMouseWheel = true;
            m_numericDirectionX.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericDirectionX.ListIncrementForImperialSystem = new string[]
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
            m_numericDirectionX.Location = new Point(114, 26);
            m_numericDirectionX.Maximum = 100m;
            m_numericDirectionX.MeasurementSystem = MeasurementSystem.Metric;
            m_numericDirectionX.Minimum = -100m;
            m_numericDirectionX.MinimumSize = new Size(0, 20);
            m_numericDirectionX.Name = "m_numericDirectionX";
            m_numericDirectionX.QuickMode = false;
            m_numericDirectionX.ReadOnly = false;
            m_numericDirectionX.Size = new Size(140, 20);
            m_numericDirectionX.SizeButtons = new Size(20, 18);
            m_numericDirectionX.TabIndex = 47;
            m_numericDirectionX.TextAlign = HorizontalAlignment.Left;
            m_numericDirectionX.UnitID = UnitID.Distance;
            m_numericDirectionX.UseUnitsFromSettings = false;
            m_numericDirectionX.Value = 0m;
            m_numericDirectionX.ValueHidden = false;
            m_numericDirectionX.VisibleButtons = true;
            m_numericDirectionX.VisibleIncrementButton = true;
            m_numericDirectionX.VisibleUnit = false;
            m_numericDirectionX.ValueChanged += OnDirectionChanged;
            m_labelDirectionY.Location = new Point(10, 48);
            m_labelDirectionY.Name = "m_labelDirectionY";
            m_labelDirectionY.Size = new Size(96, 28);
            m_labelDirectionY.TabIndex = 48;
            m_labelDirectionY.Text = "Direction Y";
            m_labelDirectionY.TextAlign = ContentAlignment.MiddleRight;
            m_numericDirectionY.BackColor = Color.White;
            m_numericDirectionY.BorderStyle = BorderStyle.Fixed3D;
            m_numericDirectionY.DecimalPlaces = 2;
            m_numericDirectionY.Empty = false;
            m_numericDirectionY.Increment = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            m_numericDirectionY.IncrementImperial = 1m;
            m_numericDirectionY.IsIncrementOnMouseWheel = true;
            m_numericDirectionY.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericDirectionY.ListIncrementForImperialSystem = new string[]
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
            m_numericDirectionY.Location = new Point(114, 52);
            m_numericDirectionY.Maximum = 100m;
            m_numericDirectionY.MeasurementSystem = MeasurementSystem.Metric;
            m_numericDirectionY.Minimum = -100m;
            m_numericDirectionY.MinimumSize = new Size(0, 20);
            m_numericDirectionY.Name = "m_numericDirectionY";
            m_numericDirectionY.QuickMode = false;
            m_numericDirectionY.ReadOnly = false;
            m_numericDirectionY.Size = new Size(140, 20);
            m_numericDirectionY.SizeButtons = new Size(20, 18);
            m_numericDirectionY.TabIndex = 49;
            m_numericDirectionY.TextAlign = HorizontalAlignment.Left;
            m_numericDirectionY.UnitID = UnitID.Distance;
            m_numericDirectionY.UseUnitsFromSettings = false;
            m_numericDirectionY.Value = 0m;
            m_numericDirectionY.ValueHidden = false;
            m_numericDirectionY.VisibleButtons = true;
            m_numericDirectionY.VisibleIncrementButton = true;
            m_numericDirectionY.VisibleUnit = false;
            m_numericDirectionY.ValueChanged += OnDirectionChanged;
            m_labelDirectionZ.Location = new Point(10, 74);
            m_labelDirectionZ.Name = "m_labelDirectionZ";
            m_labelDirectionZ.Size = new Size(96, 28);
            m_labelDirectionZ.TabIndex = 50;
            m_labelDirectionZ.Text = "Direction Z";
            m_labelDirectionZ.TextAlign = ContentAlignment.MiddleRight;
            m_numericDirectionZ.BackColor = Color.White;
            m_numericDirectionZ.BorderStyle = BorderStyle.Fixed3D;
            m_numericDirectionZ.DecimalPlaces = 2;
            m_numericDirectionZ.Empty = false;
            m_numericDirectionZ.Increment = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            m_numericDirectionZ.IncrementImperial = 1m;
            m_numericDirectionZ.IsIncrementOnMouseWheel = true;
            m_numericDirectionZ.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericDirectionZ.ListIncrementForImperialSystem = new string[]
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
            m_numericDirectionZ.Location = new Point(114, 78);
            m_numericDirectionZ.Maximum = 100m;
            m_numericDirectionZ.MeasurementSystem = MeasurementSystem.Metric;
            m_numericDirectionZ.Minimum = -100m;
            m_numericDirectionZ.MinimumSize = new Size(0, 20);
            m_numericDirectionZ.Name = "m_numericDirectionZ";
            m_numericDirectionZ.QuickMode = false;
            m_numericDirectionZ.ReadOnly = false;
            m_numericDirectionZ.Size = new Size(140, 20);
            m_numericDirectionZ.SizeButtons = new Size(20, 18);
            m_numericDirectionZ.TabIndex = 51;
            m_numericDirectionZ.TextAlign = HorizontalAlignment.Left;
            m_numericDirectionZ.UnitID = UnitID.Distance;
            m_numericDirectionZ.UseUnitsFromSettings = false;
            m_numericDirectionZ.Value = 0m;
            m_numericDirectionZ.ValueHidden = false;
            m_numericDirectionZ.VisibleButtons = true;
            m_numericDirectionZ.VisibleIncrementButton = true;
            m_numericDirectionZ.VisibleUnit = false;
            m_numericDirectionZ.ValueChanged += OnDirectionChanged;
            m_labelRollX.Location = new Point(10, 109);
            m_labelRollX.Name = "m_labelRollX";
            m_labelRollX.Size = new Size(96, 28);
            m_labelRollX.TabIndex = 52;
            m_labelRollX.Text = "Rotate on X";
            m_labelRollX.TextAlign = ContentAlignment.MiddleRight;
            m_numericRollX.BackColor = Color.White;
            m_numericRollX.BorderStyle = BorderStyle.Fixed3D;
            m_numericRollX.DecimalPlaces = 2;
            m_numericRollX.Empty = false;
            m_numericRollX.Increment = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            m_numericRollX.IncrementImperial = 1m;
            m_numericRollX.IsIncrementOnMouseWheel = true;
            m_numericRollX.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericRollX.ListIncrementForImperialSystem = new string[]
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
            m_numericRollX.Location = new Point(114, 113);
            m_numericRollX.Maximum = 100m;
            m_numericRollX.MeasurementSystem = MeasurementSystem.Metric;
            m_numericRollX.Minimum = -100m;
            m_numericRollX.MinimumSize = new Size(0, 20);
            m_numericRollX.Name = "m_numericRollX";
            m_numericRollX.QuickMode = false;
            m_numericRollX.ReadOnly = false;
            m_numericRollX.Size = new Size(140, 20);
            m_numericRollX.SizeButtons = new Size(20, 18);
            m_numericRollX.TabIndex = 53;
            m_numericRollX.TextAlign = HorizontalAlignment.Left;
            m_numericRollX.UnitID = UnitID.Distance;
            m_numericRollX.UseUnitsFromSettings = false;
            m_numericRollX.Value = 0m;
            m_numericRollX.ValueHidden = false;
            m_numericRollX.VisibleButtons = true;
            m_numericRollX.VisibleIncrementButton = true;
            m_numericRollX.VisibleUnit = false;
            m_numericRollX.ValueChanged += OnRollChanged;
            m_labelRollY.Location = new Point(10, 135);
            m_labelRollY.Name = "m_labelRollY";
            m_labelRollY.Size = new Size(96, 28);
            m_labelRollY.TabIndex = 54;
            m_labelRollY.Text = "Rotate on Y";
            m_labelRollY.TextAlign = ContentAlignment.MiddleRight;
            m_numericRollY.BackColor = Color.White;
            m_numericRollY.BorderStyle = BorderStyle.Fixed3D;
            m_numericRollY.DecimalPlaces = 2;
            m_numericRollY.Empty = false;
            m_numericRollY.Increment = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            m_numericRollY.IncrementImperial = 1m;
            m_numericRollY.IsIncrementOnMouseWheel = true;
            m_numericRollY.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericRollY.ListIncrementForImperialSystem = new string[]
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
            m_numericRollY.Location = new Point(114, 139);
            m_numericRollY.Maximum = 100m;
            m_numericRollY.MeasurementSystem = MeasurementSystem.Metric;
            m_numericRollY.Minimum = -100m;
            m_numericRollY.MinimumSize = new Size(0, 20);
            m_numericRollY.Name = "m_numericRollY";
            m_numericRollY.QuickMode = false;
            m_numericRollY.ReadOnly = false;
            m_numericRollY.Size = new Size(140, 20);
            m_numericRollY.SizeButtons = new Size(20, 18);
            m_numericRollY.TabIndex = 55;
            m_numericRollY.TextAlign = HorizontalAlignment.Left;
            m_numericRollY.UnitID = UnitID.Distance;
            m_numericRollY.UseUnitsFromSettings = false;
            m_numericRollY.Value = 0m;
            m_numericRollY.ValueHidden = false;
            m_numericRollY.VisibleButtons = true;
            m_numericRollY.VisibleIncrementButton = true;
            m_numericRollY.VisibleUnit = false;
            m_numericRollY.ValueChanged += OnRollChanged;
            m_labelRollZ.Location = new Point(10, 161);
            m_labelRollZ.Name = "m_labelRollZ";
            m_labelRollZ.Size = new Size(96, 28);
            m_labelRollZ.TabIndex = 56;
            m_labelRollZ.Text = "Rotate on Z";
            m_labelRollZ.TextAlign = ContentAlignment.MiddleRight;
            m_numericRollZ.BackColor = Color.White;
            m_numericRollZ.BorderStyle = BorderStyle.Fixed3D;
            m_numericRollZ.DecimalPlaces = 2;
            m_numericRollZ.Empty = false;
            m_numericRollZ.Increment = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            m_numericRollZ.IncrementImperial = 1m;
            m_numericRollZ.IsIncrementOnMouseWheel = true;
            m_numericRollZ.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericRollZ.ListIncrementForImperialSystem = new string[]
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
            m_numericRollZ.Location = new Point(114, 165);
            m_numericRollZ.Maximum = 100m;
            m_numericRollZ.MeasurementSystem = MeasurementSystem.Metric;
            m_numericRollZ.Minimum = -100m;
            m_numericRollZ.MinimumSize = new Size(0, 20);
            m_numericRollZ.Name = "m_numericRollZ";
            m_numericRollZ.QuickMode = false;
            m_numericRollZ.ReadOnly = false;
            m_numericRollZ.Size = new Size(140, 20);
            m_numericRollZ.SizeButtons = new Size(20, 18);
            m_numericRollZ.TabIndex = 57;
            m_numericRollZ.TextAlign = HorizontalAlignment.Left;
            m_numericRollZ.UnitID = UnitID.Distance;
            m_numericRollZ.UseUnitsFromSettings = false;
            m_numericRollZ.Value = 0m;
            m_numericRollZ.ValueHidden = false;
            m_numericRollZ.VisibleButtons = true;
            m_numericRollZ.VisibleIncrementButton = true;
            m_numericRollZ.VisibleUnit = false;
            m_numericRollZ.ValueChanged += OnRollChanged;
            m_labelWidth.Location = new Point(10, 196);
            m_labelWidth.Name = "m_labelWidth";
            m_labelWidth.Size = new Size(96, 28);
            m_labelWidth.TabIndex = 58;
            m_labelWidth.Text = "Width";
            m_labelWidth.TextAlign = ContentAlignment.MiddleRight;
            m_numericWidth.BackColor = Color.White;
            m_numericWidth.BorderStyle = BorderStyle.Fixed3D;
            m_numericWidth.DecimalPlaces = 2;
            m_numericWidth.Empty = false;
            m_numericWidth.Increment = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            m_numericWidth.IncrementImperial = 1m;
            m_numericWidth.IsIncrementOnMouseWheel = true;
            m_numericWidth.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericWidth.ListIncrementForImperialSystem = new string[]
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
            m_numericWidth.Location = new Point(114, 200);
            m_numericWidth.Maximum = 1000m;
            m_numericWidth.MeasurementSystem = MeasurementSystem.Metric;
            m_numericWidth.Minimum = 0m;
            m_numericWidth.MinimumSize = new Size(0, 20);
            m_numericWidth.Name = "m_numericWidth";
            m_numericWidth.QuickMode = false;
            m_numericWidth.ReadOnly = false;
            m_numericWidth.Size = new Size(140, 20);
            m_numericWidth.SizeButtons = new Size(20, 18);
            m_numericWidth.TabIndex = 59;
            m_numericWidth.TextAlign = HorizontalAlignment.Left;
            m_numericWidth.UnitID = UnitID.Distance;
            m_numericWidth.UseUnitsFromSettings = false;
            m_numericWidth.Value = 0m;
            m_numericWidth.ValueHidden = false;
            m_numericWidth.VisibleButtons = true;
            m_numericWidth.VisibleIncrementButton = true;
            m_numericWidth.VisibleUnit = false;
            m_numericWidth.ValueChanged += OnWidthChanged;
            m_labelHeight.Location = new Point(10, 222);
            m_labelHeight.Name = "m_labelHeight";
            m_labelHeight.Size = new Size(96, 28);
            m_labelHeight.TabIndex = 60;
            m_labelHeight.Text = "Height";
            m_labelHeight.TextAlign = ContentAlignment.MiddleRight;
            m_numericHeight.BackColor = Color.White;
            m_numericHeight.BorderStyle = BorderStyle.Fixed3D;
            m_numericHeight.DecimalPlaces = 2;
            m_numericHeight.Empty = false;
            m_numericHeight.Increment = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            m_numericHeight.IncrementImperial = 1m;
            m_numericHeight.IsIncrementOnMouseWheel = true;
            m_numericHeight.ListIncrement = new decimal[]
            {
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    65536
                }),
                new decimal(new int[]
                {
                    1,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    5,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    10,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    50,
                    0,
                    0,
                    0
                }),
                new decimal(new int[]
                {
                    100,
                    0,
                    0,
                    0
                })
            };
            m_numericHeight.ListIncrementForImperialSystem = new string[]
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
            m_numericHeight.Location = new Point(114, 226);
            m_numericHeight.Maximum = 1000m;
            m_numericHeight.MeasurementSystem = MeasurementSystem.Metric;
            m_numericHeight.Minimum = 0m;
            m_numericHeight.MinimumSize = new Size(0, 20);
            m_numericHeight.Name = "m_numericHeight";
            m_numericHeight.QuickMode = false;
            m_numericHeight.ReadOnly = false;
            m_numericHeight.Size = new Size(140, 20);
            m_numericHeight.SizeButtons = new Size(20, 18);
            m_numericHeight.TabIndex = 61;
            m_numericHeight.TextAlign = HorizontalAlignment.Left;
            m_numericHeight.UnitID = UnitID.Distance;
            m_numericHeight.UseUnitsFromSettings = false;
            m_numericHeight.Value = 0m;
            m_numericHeight.ValueHidden = false;
            m_numericHeight.VisibleButtons = true;
            m_numericHeight.VisibleIncrementButton = true;
            m_numericHeight.VisibleUnit = false;
            m_numericHeight.ValueChanged += OnHeightChanged;
            m_groupBoxForDebug.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            m_groupBoxForDebug.Controls.Add(m_numericDirectionX);
            m_groupBoxForDebug.Controls.Add(m_labelHeight);
            m_groupBoxForDebug.Controls.Add(m_labelDirectionX);
            m_groupBoxForDebug.Controls.Add(m_numericHeight);
            m_groupBoxForDebug.Controls.Add(m_numericDirectionY);
            m_groupBoxForDebug.Controls.Add(m_labelWidth);
            m_groupBoxForDebug.Controls.Add(m_labelDirectionY);
            m_groupBoxForDebug.Controls.Add(m_numericWidth);
            m_groupBoxForDebug.Controls.Add(m_numericDirectionZ);
            m_groupBoxForDebug.Controls.Add(m_labelRollZ);
            m_groupBoxForDebug.Controls.Add(m_labelDirectionZ);
            m_groupBoxForDebug.Controls.Add(m_numericRollZ);
            m_groupBoxForDebug.Controls.Add(m_numericRollX);
            m_groupBoxForDebug.Controls.Add(m_labelRollY);
            m_groupBoxForDebug.Controls.Add(m_labelRollX);
            m_groupBoxForDebug.Controls.Add(m_numericRollY);
            m_groupBoxForDebug.DrawLeftLine = false;
            m_groupBoxForDebug.Location = new Point(4, 354);
            m_groupBoxForDebug.Name = "m_groupBoxForDebug";
            m_groupBoxForDebug.Size = new Size(269, 279);
            m_groupBoxForDebug.TabIndex = 62;
            m_groupBoxForDebug.TabStop = false;
            m_groupBoxForDebug.Text = "For debug";
            m_groupBoxForDebug.TopBorderType = SeparatedGroupBoxBorderTypes.Single;
            m_buttonAdvancedProperties.AdvancedMode = false;
            m_buttonAdvancedProperties.AutoCheck = false;
            m_buttonAdvancedProperties.BackColor = Color.Transparent;
            m_buttonAdvancedProperties.BackColorGradient = Color.White;
            m_buttonAdvancedProperties.BorderStyleLeft = BorderStyles.Simple;
            m_buttonAdvancedProperties.BorderStyleRight = BorderStyles.Simple;
            m_buttonAdvancedProperties.BottomColorGradient = Color.Empty;
            m_buttonAdvancedProperties.Checked = false;
            m_buttonAdvancedProperties.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonAdvancedProperties.Description = "";
            m_buttonAdvancedProperties.DisabledIcon = null;
            m_buttonAdvancedProperties.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonAdvancedProperties.Icon = null;
            m_buttonAdvancedProperties.IconMouseDown = null;
            m_buttonAdvancedProperties.IconMouseOver = null;
            m_buttonAdvancedProperties.IgnoreSkin = false;
            m_buttonAdvancedProperties.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonAdvancedProperties.Location = new Point(118, 269);
            m_buttonAdvancedProperties.Name = "m_buttonAdvancedPropertiees";
            m_buttonAdvancedProperties.Orientation = Orientation.Horizontal;
            m_buttonAdvancedProperties.ShowDialogIndicator = false;
            m_buttonAdvancedProperties.ShowSettingsIndicator = false;
            m_buttonAdvancedProperties.Size = new Size(140, 35);
            m_buttonAdvancedProperties.Style = ButtonStyles.PlainText;
            m_buttonAdvancedProperties.TabIndex = 63;
            m_buttonAdvancedProperties.Text = "Advanced Properties";
            m_buttonAdvancedProperties.TextAlign = ContentAlignment.MiddleLeft;
            m_buttonAdvancedProperties.TextAntiAlias = false;
            m_buttonAdvancedProperties.TextOffset = 0;
            m_buttonAdvancedProperties.UseVisualStyleBackColor = false;
            m_buttonAdvancedProperties.Click += OnAdvancedPropertiesClick;
            m_panelLayout.AutoScroll = true;
            m_panelLayout.BorderStyle = BorderStyle.None;
            m_panelLayout.Controls.Add(m_buttonAdvancedProperties);
            m_panelLayout.Controls.Add(m_groupBoxForDebug);
            m_panelLayout.Controls.Add(m_labelFalloff);
            m_panelLayout.Controls.Add(m_numericFalloff);
            m_panelLayout.Controls.Add(m_labelShadowsQuality);
            m_panelLayout.Controls.Add(m_numericShadowsQuality);
            m_panelLayout.Controls.Add(m_colorBox);
            m_panelLayout.Controls.Add(m_labelType);
            m_panelLayout.Controls.Add(m_comboBoxType);
            m_panelLayout.Controls.Add(m_checkBoxEnabled);
            m_panelLayout.Controls.Add(m_labelAngle);
            m_panelLayout.Controls.Add(m_numericAngle);
            m_panelLayout.Controls.Add(m_labelColor);
            m_panelLayout.Controls.Add(m_labelRadius);
            m_panelLayout.Controls.Add(m_checkBoxShadow);
            m_panelLayout.Controls.Add(m_numericRadius);
            m_panelLayout.Controls.Add(m_labelBrightness);
            m_panelLayout.Controls.Add(m_numericBrightness);
            m_panelLayout.Dock = DockStyle.Fill;
            m_panelLayout.Location = new Point(0, 0);
            m_panelLayout.Margin = new Padding(0);
            m_panelLayout.Name = "m_panelLayout";
            m_panelLayout.Padding = new Padding(0);
            m_panelLayout.Size = new Size(276, 678);
            m_panelLayout.TabIndex = 11;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoScroll = true;
            base.Controls.Add(m_panelLayout);
            base.Name = "LightPropertiesControl";
            base.Size = new Size(276, 678);
            m_panelLayout.ResumeLayout(false);
            m_groupBoxForDebug.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
