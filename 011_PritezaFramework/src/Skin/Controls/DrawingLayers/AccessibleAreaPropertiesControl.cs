/*
 * Settings panel for the sanitary accessibility area size stored in CommonProperties.Instance. The
 * combo box lists two presets, shown in centimetres and stored as ten times that number (120 cm is
 * 1200). UpdateControls copies the stored value into the combo, and the ValueChanged handler
 * writes the user's choice back, then repaints the 2D view or notifies the 3D view. The inCicle
 * flag is raised around each programmatic change, so the handler ignores edits made by the code
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;

namespace Priteza.Framework.Skin.Controls.DrawingLayers
{
    public class AccessibleAreaPropertiesControl : DrawingLayerSettingsControl
    {

        /// <summary>
        /// True while code writes to the combo box or handles a change; the ValueChanged handler
        /// returns at once while it is set.
        /// </summary>
        private Boolean inCicle = false;

        private IContainer components;
        private SeparatedGroupBox m_groupBoxAreaSize;
        private AdvancedComboBox m_comboBoxAreaSize;

        #region Constructor
        public AccessibleAreaPropertiesControl()
        {
            InitializeComponent();
        }

#endregion

        protected override void InitializeControl()
        {
            base.InitializeControl();
            FillAreaSizes();
        }

        protected override void UpdateControls()
        {
            base.UpdateControls();
            inCicle = true;

            Double _areaSize = CommonProperties.Instance.SanitaryAccessibilityAreaSize;

            if (_dict_AreaSize.Count == 0) { FillAreaSizes(); }

            if (_dict_AreaSize.ContainsKey(_areaSize))
            {
                m_comboBoxAreaSize.SelectedItem = _dict_AreaSize[_areaSize];
            }
            else
            {
                // Values without a preset are shown rounded to whole centimetres, e.g. 1340
                // becomes "134 " plus the unit.
                m_comboBoxAreaSize.Text = (Math.Round(_areaSize / 10, 0)).ToString() + " " + FrameworkStrings.CM;
            }

            inCicle = false;
        }

        /// <summary>
        /// Maps a stored size to its combo text for the presets; keys are in the stored unit.
        /// </summary>
        Dictionary<Double, String> _dict_AreaSize = new Dictionary<Double, String>();

        private void FillAreaSizes()
        {
            // Filling happens only once; later calls return here, so the Clear below only ever
            // runs on an empty dictionary.
            if (_dict_AreaSize.Count > 0) { return; }

            _dict_AreaSize.Clear();

            _dict_AreaSize.Add(1200, "120 " + FrameworkStrings.CM);
            _dict_AreaSize.Add(1500, "150 " + FrameworkStrings.CM);

            m_comboBoxAreaSize.Items.Clear();

            foreach (KeyValuePair<Double, String> pair in _dict_AreaSize)
            {
                m_comboBoxAreaSize.Items.Add(pair.Value);
            }
        }

        private void m_comboBoxAreaSize_SelectedValueChanged(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Falls back to the 120 preset. The lookup needs FillAreaSizes to have run first.
        /// </summary>
        private void ResetAreaSize()
        {
            m_comboBoxAreaSize.SelectedItem = _dict_AreaSize[1200];

            CommonProperties.Instance.SanitaryAccessibilityAreaSize = 1200;

            RepaintAreaSize();
        }

        /// <summary>
        /// In 3D mode, signals that the accessibility-area layer setting changed; otherwise the
        /// active view, if any, is hard-invalidated.
        /// </summary>
        private void RepaintAreaSize()
        {
            if (Get.UIManager.ViewMode == ViewModes.View3D)
            {
                View3DDrawingConfiguration.InvokeSettingChanged(DrawingLayer3DTypes.SanitaryAccessibilityArea, true);
            }
            else
            {
                PritezaView CurrentView = Get.UIManager.GetActiveView();
                if (CurrentView != null) CurrentView.HardInvalidate();
            }
        }

        /// <summary>
        /// Checks run in this order: empty text resets to 120, and an exact preset text stores its
        /// key. Otherwise the leading digits are read as centimetres: "135 cm" stores 1350, "12.5"
        /// stores 120, and text starting with a non-digit resets. inCicle is cleared on each
        /// return.
        /// </summary>
        private void m_comboBoxAreaSize_ValueChanged(Object sender, EventArgs e)
        {
            if (inCicle) { return; }
            inCicle = true;

            if (m_comboBoxAreaSize.Text == null || String.IsNullOrEmpty(m_comboBoxAreaSize.Text))
            {
                ResetAreaSize();
                inCicle = false;
                return;
            }

            String TextToCheck = m_comboBoxAreaSize.Text.ToString();

            foreach (KeyValuePair<Double, String> pair in _dict_AreaSize)
            {
                if (TextToCheck == pair.Value)
                {
                    CommonProperties.Instance.SanitaryAccessibilityAreaSize = pair.Key;

                    RepaintAreaSize();

                    inCicle = false;
                    return;
                }
            }

            String NewSize = String.Empty;

            // Stops at the first non-digit, so only the leading number counts.
            for (Int32 i = 0; i < TextToCheck.Length; i++)
            {
                if (!Char.IsDigit(TextToCheck[i]))
                {
                    break;
                }
                else
                {
                    NewSize += TextToCheck[i].ToString();
                }
            }

            if (NewSize.Length > 0)
            {
                Double NewAreaSize = Double.Parse(NewSize);
                CommonProperties.Instance.SanitaryAccessibilityAreaSize = NewAreaSize * 10;

                if (_dict_AreaSize.ContainsKey(CommonProperties.Instance.SanitaryAccessibilityAreaSize))
                {
                    m_comboBoxAreaSize.SelectedItem = _dict_AreaSize[CommonProperties.Instance.SanitaryAccessibilityAreaSize];
                }
                else
                {
                    // The text is built from the parsed number, e.g. "135" plus the unit.
                    m_comboBoxAreaSize.SelectedItem = NewAreaSize + " " + FrameworkStrings.CM;
                }

                RepaintAreaSize();
            }
            else
            {
                ResetAreaSize();
            }

            inCicle = false;
        }

        #region dispose
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new Container();
            this.m_groupBoxAreaSize = new SeparatedGroupBox(this.components);
            this.m_comboBoxAreaSize = new AdvancedComboBox();
            this.m_groupBoxAreaSize.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxAreaSize
            // 
            this.m_groupBoxAreaSize.BackColor = Color.FromArgb(250, 250, 250);
            this.m_groupBoxAreaSize.BoldHeader = true;
            this.m_groupBoxAreaSize.BottomBorderImage = null;
            this.m_groupBoxAreaSize.BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxAreaSize.Checked = false;
            this.m_groupBoxAreaSize.Controls.Add(this.m_comboBoxAreaSize);
            this.m_groupBoxAreaSize.Dock = DockStyle.Top;
            this.m_groupBoxAreaSize.DrawLeftLine = true;
            this.m_groupBoxAreaSize.Location = new Point(0, 0);
            this.m_groupBoxAreaSize.Name = "m_groupBoxAreaSize";
            this.m_groupBoxAreaSize.Padding = new Padding(0);
            this.m_groupBoxAreaSize.Size = new Size(200, 92);
            this.m_groupBoxAreaSize.TabIndex = 6;
            this.m_groupBoxAreaSize.TabStop = false;
            this.m_groupBoxAreaSize.Text = "Size";
            this.m_groupBoxAreaSize.TextLocationX = 16;
            this.m_groupBoxAreaSize.TextLocationY = 10;
            this.m_groupBoxAreaSize.TopBorderImage = null;
            this.m_groupBoxAreaSize.TopBorderType = SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxAreaSize.VisibleCheckbox = false;
            // 
            // m_comboBoxAreaSize
            // 
            this.m_comboBoxAreaSize.BackColor = Color.FromArgb(215, 215, 215);
            this.m_comboBoxAreaSize.DrawMode = DrawMode.OwnerDrawFixed;
            this.m_comboBoxAreaSize.DrawText = true;
            this.m_comboBoxAreaSize.FlatStyle = FlatStyle.Flat;
            this.m_comboBoxAreaSize.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxAreaSize.FormattingEnabled = true;
            this.m_comboBoxAreaSize.ItemImageShift = 0;
            this.m_comboBoxAreaSize.ItemTextShift = 0F;
            this.m_comboBoxAreaSize.Location = new Point(36, 40);
            this.m_comboBoxAreaSize.MaxDropDownItems = 3;
            this.m_comboBoxAreaSize.Name = "m_comboBoxAreaSize";
            this.m_comboBoxAreaSize.Size = new Size(128, 21);
            this.m_comboBoxAreaSize.TabIndex = 2;
            this.m_comboBoxAreaSize.ValueChanged += new EventHandler(this.m_comboBoxAreaSize_ValueChanged);
            this.m_comboBoxAreaSize.SelectedValueChanged += new EventHandler(this.m_comboBoxAreaSize_SelectedValueChanged);
            // 
            // AccessibleAreaPropertiesControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_groupBoxAreaSize);
            this.Name = "AccessibleAreaPropertiesControl";
            this.Size = new Size(200, 92);
            this.m_groupBoxAreaSize.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
