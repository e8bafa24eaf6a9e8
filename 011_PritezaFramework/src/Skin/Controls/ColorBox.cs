using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.ColorPickerDialog;

namespace Priteza.Framework.Skin.Controls 
{
    /// <summary>
    /// Provides a UI for selecting a color, which consists of a <see cref="ColorIndicator"/> and a button that when
    /// clicked will show a <see cref="ColorPickerDlg"/>.
    /// </summary>
    [DefaultProperty("Color")]
    [DefaultEvent("ColorChanged")]
    public class ColorBox : UserControl
    {
        /// <summary>
        /// This flag used to determine whether <see cref="ColorIndicator.Color"/> changed from code or user input.
        /// </summary>
        private bool m_colorIndicatorChangedFromCode;

        /// <summary>
        /// Stores the color this <see cref="ColorBox"/> uses.
        /// </summary>
        private Color m_color = System.Drawing.Color.White;

        /// <summary>
        /// Always null in the shown code, so Dispose does nothing extra.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel m_tableLayoutPanelMain;
        private AdvancedButton m_buttonSelectColor;
        private ColorIndicator m_colorIndicator;

        #region Events

        /// <summary>
        /// Occurs when value of property <see cref="Color"/> changes.
        /// </summary>
        public event EventHandler ColorChanged;

        #endregion Events

        #region Public Properties
        #region Color

        /// <summary>
        /// Gets or sets the color displayed by this <see cref="ColorBox"/>.
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        public Color Color
        {
            get
            {
                return m_color;
            }
            set
            {
                // Raises ColorChanged on every assignment, even when the value is unchanged.
                m_color = value;
                SetColorInternal();

                // The event is raised after the indicator has been updated, so handlers see the
                // indicator and the property in agreement.
                if (ColorChanged != null) ColorChanged(this, EventArgs.Empty);
            }
        }
        #endregion Color
        #endregion Public Properties

        #region Public Methods
        public void ShowColorPicker() {
            m_colorIndicator.ShowColorPicker();
        }
        #endregion Public Methods

        #region Constructors
        /// <summary>
        /// Creates a new <see cref="ColorBox"/> instance.
        /// </summary>
        public ColorBox()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Event Handlers

        /// <summary>
        /// Called when the user clicks the color button.
        /// </summary>
        /// <param name="sender">The button, as an <see cref="Object"/> instance.</param>
        /// <param name="e">The arguments of the event</param>
        private void SelectColor(object sender, EventArgs e)
        {
            // The dialog starts from the current colour and is disposed once the selection is
            // done.
            using (var colorDialog = new ColorPickerDlg() { SelectedColor = Color })
            {

                Color oldColor = Color;

                // The custom colour palette is loaded from, and saved back to, the current user's
                // settings only when both settings objects exist.
                if (Get.PritezaSettings != null && Get.PritezaSettings.CurrentUserSettings != null)
                {
                    colorDialog.CustomColors = Get.PritezaSettings.CurrentUserSettings.CustomColors;
                }

                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    Color = colorDialog.SelectedColor;

                    if (Get.PritezaSettings != null && Get.PritezaSettings.CurrentUserSettings != null)
                    {
                        Get.PritezaSettings.CurrentUserSettings.CustomColors = colorDialog.CustomColors; 
                    }
                }
                else
                {
                    // Assigns the old colour again on cancel, so ColorChanged still fires even
                    // though the colour is the same.
                    Color = oldColor;
                }
            }
        }

        /// <summary>
        /// Called when the enabled state of this control changes.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            m_colorIndicator.Enabled = this.Enabled;
            m_buttonSelectColor.Enabled = this.Enabled;
        }

        /// <summary>
        /// Called when the value of <see cref="m_colorIndicator" />'s <see cref="ColorIndicator.Color" /> property changes.
        /// </summary>
        /// <param name="sender">The <see cref="m_colorIndicator" />, as an <see cref="Object" /> instance.</param>
        /// <param name="e">The event arguments.</param>
        private void OnColorIndicatorColorChanged(object sender, EventArgs e)
        {
            // Without this guard, SetColorInternal would send the value back into Color and raise
            // ColorChanged twice.
            if (m_colorIndicatorChangedFromCode)
                return;
            
            Color = m_colorIndicator.Color;
        }

        #endregion Event Handlers

        #region Helper Methods

        /// <summary>
        /// Passes <see cref="Color"/> on to the color indicator without treating it as user input.
        /// </summary>
        private void SetColorInternal()
        {
            // The flag must be set before the indicator's Color is assigned, because the indicator
            // raises ColorChanged synchronously.
            m_colorIndicatorChangedFromCode = true;
            m_colorIndicator.Color = Color;
            m_colorIndicatorChangedFromCode = false;
        }
        #endregion Helper Methods

        #region Windows Form Designer Generated Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the share of the width, in percent, that the color button takes up.
        /// </summary>
        /// <param name="percentage"></param>
        public void SetColorButtonPercentageSize(int percentage)
        {
            // Replaces both column styles. Values outside 0..100 give a negative percent for one
            // of the columns.
            m_tableLayoutPanelMain.ColumnStyles.Clear();
            m_tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, (100F - percentage)));
            m_tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, percentage));
        }

        /// <summary>
        /// This method is used by the Forms Designer to initialize the control contents.
        /// </summary>
        private void InitializeComponent()
        {
            m_tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            m_buttonSelectColor = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_colorIndicator = new Priteza.Framework.Skin.Controls.ColorIndicator();
            m_tableLayoutPanelMain.SuspendLayout();
            SuspendLayout();
            // 
            // m_tableLayoutPanelMain
            // 
            m_tableLayoutPanelMain.ColumnCount = 2;
            m_tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            m_tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            m_tableLayoutPanelMain.Controls.Add(m_buttonSelectColor, 1, 0);
            m_tableLayoutPanelMain.Controls.Add(m_colorIndicator, 0, 0);
            m_tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            m_tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            m_tableLayoutPanelMain.Name = "m_tableLayoutPanelMain";
            m_tableLayoutPanelMain.RowCount = 1;
            m_tableLayoutPanelMain.RowStyles.Add(new RowStyle());
            m_tableLayoutPanelMain.Size = new System.Drawing.Size(136, 20);
            m_tableLayoutPanelMain.TabIndex = 0;
            // 
            // m_buttonSelectColor
            // 
            m_buttonSelectColor.AdvancedMode = false;
            m_buttonSelectColor.AutoCheck = false;
            m_buttonSelectColor.BackColor = System.Drawing.Color.Transparent;
            m_buttonSelectColor.BackColorGradient = System.Drawing.Color.White;
            m_buttonSelectColor.BorderStyleLeft = BorderStyles.Border;
            m_buttonSelectColor.BorderStyleRight = BorderStyles.Border;
            m_buttonSelectColor.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonSelectColor.Checked = false;
            m_buttonSelectColor.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonSelectColor.Description = "";
            m_buttonSelectColor.DisabledIcon = null;
            m_buttonSelectColor.Dock = System.Windows.Forms.DockStyle.Fill;
            m_buttonSelectColor.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonSelectColor.Icon = null;
            m_buttonSelectColor.IconMouseDown = null;
            m_buttonSelectColor.IconMouseOver = null;
            m_buttonSelectColor.Location = new System.Drawing.Point(68, 0);
            m_buttonSelectColor.Margin = new Padding(0);
            m_buttonSelectColor.Name = "m_buttonSelectColor";
            m_buttonSelectColor.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonSelectColor.ShowDialogIndicator = false;
            m_buttonSelectColor.ShowSettingsIndicator = false;
            m_buttonSelectColor.Size = new System.Drawing.Size(68, 20);
            m_buttonSelectColor.Style = ButtonStyles.Gradient;
            m_buttonSelectColor.TabIndex = 0;
            m_buttonSelectColor.Text = "...";
            m_buttonSelectColor.TextAntiAlias = false;
            m_buttonSelectColor.TextOffset = 0;
            m_buttonSelectColor.UseVisualStyleBackColor = false;
            m_buttonSelectColor.Click += SelectColor;
            // 
            // m_colorIndicator
            // 
            m_colorIndicator.Color = System.Drawing.Color.White;
            m_colorIndicator.Cursor = System.Windows.Forms.Cursors.Hand;
            m_colorIndicator.Dock = System.Windows.Forms.DockStyle.Fill;
            m_colorIndicator.Location = new System.Drawing.Point(0, 0);
            m_colorIndicator.Margin = new Padding(0);
            m_colorIndicator.Name = "m_colorIndicator";
            m_colorIndicator.Size = new System.Drawing.Size(68, 20);
            m_colorIndicator.TabIndex = 1;
            m_colorIndicator.ColorChanged += OnColorIndicatorColorChanged;
            // 
            // ColorBox
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Controls.Add(m_tableLayoutPanelMain);
            MinimumSize = new System.Drawing.Size(20, 20);
            Name = "ColorBox";
            Size = new System.Drawing.Size(136, 20);
            m_tableLayoutPanelMain.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion Windows Form Designer Generated Code
    }
}
