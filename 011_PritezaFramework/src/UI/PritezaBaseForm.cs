using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Util;
using Priteza.Framework.Diagnostics.Analyser;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// A custom <see cref="Form"/> that supports a full screen mode.
    /// </summary>
    public class PritezaBaseForm : Form
    {
        /// <summary>
        /// A flag indicating whether to override the full screen mode.
        /// </summary>
        public bool OverrideFullScreenMode = false;

        /// <summary>
        /// Win32 system command message; its wParam carries the SC_ command code checked below.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MAXIMIZE = 0xF030;
        /// <summary>
        /// A second maximize code accepted next to SC_MAXIMIZE, so either one toggles full screen.
        /// </summary>
        private const int SC_MAXIMIZE2 = 0xF032;
        private const int WM_MOVE = 0x0003;
        // Whether the form is in full screen mode.
        private bool m_fullScreen = false;
        // Saved border style before switching to full screen mode.
        private FormBorderStyle m_savedBorderStyle = FormBorderStyle.FixedSingle;
        // Flag to prevent recursive state changes
        private bool m_isChangingState = false;
        /// <summary>
        /// Initializes a new instance of the <see cref="PritezaBaseForm"/> class.
        /// </summary>
        public PritezaBaseForm() : base()
        {
        }

        #region Framework methods

        protected override void WndProc(ref Message m)
        {
            // Check overriding system command and handle full screen mode (only if OverrideFullScreenMode is enabled)
            if (OverrideFullScreenMode)
            {
                if (m.Msg == WM_SYSCOMMAND)
                {
                    // The low four bits of an SC_ code are used by the system, so only exact
                    // matches of the two values are caught here.
                    int wParam = (int)m.WParam;
                    if (wParam == SC_MAXIMIZE || wParam == SC_MAXIMIZE2)
                    {
                        // Switch to full screen mode.
                        if (ChangeState())
                        {
                            // The maximize command is swallowed so the window is never really
                            // maximized; if ChangeState declines, the default maximize runs
                            // instead.
                            return;
                        }
                    }
                }

                // Leave full screen mode when the form is moved
                if (m.Msg == WM_MOVE && m_fullScreen && !m_isChangingState)
                {
                    // Any move that ChangeState did not make itself drops full screen and restores
                    // the border, but not the saved size or location.
                    m_fullScreen = false;
                    FormBorderStyle = m_savedBorderStyle;
                    // The move message is not passed on to the base form while leaving full
                    // screen.
                    return;
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Switches to full screen mode if the form is not already in full screen mode.
        /// Otherwise restores the previous form position, size and the border style.
        /// </summary>
        private bool ChangeState()
        {
            // Full screen is only allowed while the main edition window exists; without one the
            // normal maximize goes ahead.
            Form editorForm = Get.EditionManager?.CurrentEdtion?.MainForm;
            if (editorForm == null)
                return false;

            Screen formScreen = Screen.FromRectangle(new Rectangle(editorForm.Location, editorForm.Size));
            Screen currentScreen = Screen.FromRectangle(new Rectangle(Location, Size));
            // Both windows must sit on the same screen, judged by where each window's rectangle
            // mostly lies.
            if (!formScreen.Equals(currentScreen))
                return false;

            // Only toggles while the main window itself is borderless, so this form follows the
            // main window's full screen state.
            if (editorForm.FormBorderStyle != FormBorderStyle.None)
                return false;

            try
            {
                // Guards the WM_MOVE handler so the moves made below do not immediately cancel
                // full screen.
                m_isChangingState = true;
                m_fullScreen = !m_fullScreen;
                //Switch to full screen mode
                if (m_fullScreen)
                {
                    m_savedLocation = Location;
                    m_savedSize = Size;
                    m_savedBorderStyle = FormBorderStyle;
                    Rectangle rect = currentScreen.Bounds;
                    // The window is widened by a DPI-scaled margin on the left, right and bottom.
                    // At 100% scale with 7 returned, a 1920x1080 screen gives location (-7, 0) and
                    // size 1934x1087.
                    int borderWidth = DpiCompensateHelper.CompensateDpi(7);
                    Location = new Point(rect.Left - borderWidth, rect.Top);
                    Size = new Size(rect.Width + borderWidth * 2, rect.Height + borderWidth);
                    FormBorderStyle = FormBorderStyle.FixedDialog;
                }
                else
                {
                    // Only restores when a state was saved; otherwise the flag is still cleared.
                    if (m_savedSize != Size.Empty)
                    {
                        // Size is set before Location, so the move lands on the restored geometry.
                        Size = m_savedSize;
                        Location = m_savedLocation;
                        FormBorderStyle = m_savedBorderStyle;
                    }
                }
            }
            finally
            {
                m_isChangingState = false;
            }

            return true;
        }


        #endregion

        /// <summary>
        /// A delegate <see cref="EventArgs"/> to be called when the <see cref="VisibleChanged"/> event is fired
        /// but before firing it.
        /// </summary>
        /// <param name="visible">Whether the form is visible.</param>
        /// <param name="form">The instance of the form.</param>
        public delegate void StaticVisibleChangedEventHandler(bool visible, Form form);
        /// <summary>
        /// A static event indicating that the <see cref="Visible"/> property has changed.
        /// </summary>
        public static event StaticVisibleChangedEventHandler StaticVisibleChanged;

        // Previous window size and location before switching to full screen mode.
        private Point m_savedLocation = Point.Empty;
        private Size m_savedSize = Size.Empty;

        #region Event Methods

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Nothing is raised in the designer.
            if (DesignMode)
                return;

            // Static handlers hear about every form of this type; they run before the interaction
            // analyser records the change.
            StaticVisibleChanged?.Invoke(Visible, this);
            // Record dialog/window visibility for user interaction analysis
            UserInteractionAnalyzer.Instance.RecordDialogVisibilityChanged(this, Visible);
        }

        #endregion
    }
}
