/*
 * Shows a state message in a window placed relative to a Windows Forms control. The message lives
 * in a View3DStateEntry set as the DataContext of m_text, and UpdateMessage changes it. Show
 * measures the current text and places the window so the text ends a margin left of the control's
 * right edge and sits a margin below its top. Closing is turned into hiding, so one instance can
 * be shown repeatedly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Priteza.Framework.Util;
using Priteza.Utils.WPF;
using WPFControls.Utils;

namespace WPFControls.View3DStates
{
    class View3DStateEntry : INPCItem
    {
        private string m_message;

        public string Message
        {
            get { return m_message; }
            set { SetValue(ref m_message, value, "Message"); }
        }

        public void Clear()
        {
            this.Message = string.Empty;
        }
    }

    /// <summary>
    /// Interaction logic for RealTime3DEngineStatesPresenterView.xaml
    /// </summary>
    public partial class RealTime3DEngineStatesPresenterView : Window
    {
        #region variables

        /// <summary>
        /// Default margins for Show(parentControl), scaled by DpiCompensateHelper when the window
        /// is constructed.
        /// </summary>
        int HORIZONTAL_MARGIN = DpiCompensateHelper.CompensateDpi(360);
        int VERTICAL_MARGIN = DpiCompensateHelper.CompensateDpi(90);

        readonly View3DStateEntry Entry = null;

        #endregion variables

        public RealTime3DEngineStatesPresenterView()
        {
            InitializeComponent();
            // Entry must exist before m_text receives it as DataContext, and both depend on
            // InitializeComponent having created m_text.
            this.Entry = new View3DStateEntry();
            this.m_text.DataContext = this.Entry;

            LayoutUtils.CompensateDpiScaling(this, this.m_text);
        }

        #region public methods

        #region public methods

        /// <summary>
        /// shows in specfied position
        /// </summary>
        public void Show(System.Windows.Forms.Control parentControl)
        {
            CorrectLocation(parentControl);

            this.Show();
        }

        /// <summary>
        /// shows in specfied position + shifted by specified value
        /// </summary>
        public void Show(System.Windows.Forms.Control parentControl, int horizontalMargin, int verticalMargin)
        {
            // Left is the control's right edge minus the margin, divided by CompensateDpi(1.0),
            // minus the text width. For example, with a factor of 1.5, a right edge of 1200, a
            // margin of 540 and a text width of 120: (1200 - 540) / 1.5 - 120 = 320. Top is Bottom
            // minus Height, that is the control's Top, plus the margin, divided by the same
            // factor.
            double textWidth = this.GetTextWidth();
            this.Left = ((parentControl.Left + parentControl.Width - horizontalMargin)) / DpiCompensateHelper.CompensateDpi(1.0) - textWidth;
            this.Top = (parentControl.Bottom - parentControl.Height + verticalMargin) / DpiCompensateHelper.CompensateDpi(1.0);

            this.Show();
        }

        private void CorrectLocation(System.Windows.Forms.Control parentControl)
        {
            double textWidth = GetTextWidth();
            this.Left = (parentControl.Left + parentControl.Width - HORIZONTAL_MARGIN) / DpiCompensateHelper.CompensateDpi(1.0) - textWidth;
            this.Top = (parentControl.Bottom - parentControl.Height + VERTICAL_MARGIN) / DpiCompensateHelper.CompensateDpi(1.0);
        }

        private double GetTextWidth()
        {
            // Returns 100 while the entry or the text element is missing. Otherwise returns the
            // width of Message laid out in m_text's font and size, with a null message measured as
            // empty.
            double defaultWidth = 100;

            if (this.Entry == null || this.m_text == null)
            {
                return defaultWidth;
            }

            FormattedText formattedText = new FormattedText(this.Entry.Message ?? string.Empty,
                                                            System.Globalization.CultureInfo.CurrentUICulture,
                                                            System.Windows.FlowDirection.LeftToRight,
                                                            new Typeface(this.m_text.FontFamily,
                                                                         this.m_text.FontStyle,
                                                                         this.m_text.FontWeight,
                                                                         this.m_text.FontStretch),
                                                            this.m_text.FontSize,
                                                            System.Windows.Media.Brushes.Black);

            return formattedText.Width;
        }

        #endregion public methods

        public void UpdateMessage(string stateMessage)
        {
            // Both a null and an empty input leave Entry.Message as null.
            this.Entry.Message = stateMessage;

            if (string.IsNullOrEmpty(this.Entry.Message))
            {
                this.Entry.Message = null;//@hack: for binding to change
            }
        }
        #endregion public methods

        #region protected methods

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Clears the message and cancels the close, then hides the window, so the same
            // instance stays usable for later Show calls.
            this.Entry.Clear();
            e.Cancel = true;
            this.Hide();
        }

        #endregion protected methods
    }
}
