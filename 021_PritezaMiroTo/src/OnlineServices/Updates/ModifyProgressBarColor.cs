using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Priteza.MiroTo.OnlineServices.Updates
{
   
    /// <summary>
    /// The modify progress bar color class
    /// </summary>
    public static class ModifyProgressBarColor
    {
        #region DLL

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="hWnd">The h WND.</param>
        /// <param name="Msg">The MSG.</param>
        /// <param name="wParam">The w parameter.</param>
        /// <param name="lParam">The l parameter.</param>
        /// <returns></returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        #endregion

        #region Methods

        /// <summary>
        /// Modifies the progress bar color.
        /// </summary>
        /// <param name="pBar">The p bar.</param>
        /// <param name="state">1 - normal 2 - error 3 - pause.</param>
        public static void SetState(this ProgressBar pBar, int state)
        {
            // Sends the native progress-bar set-state message; state 1 is normal, 2 error, 3
            // pause, as the parameter note says.
            SendMessage(pBar.Handle, 1040, (IntPtr)state, IntPtr.Zero);
        }
        #endregion
    }
}
