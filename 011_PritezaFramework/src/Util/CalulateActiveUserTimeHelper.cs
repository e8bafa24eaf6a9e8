/*
 * Estimates how long the user has actively worked by subtracting long pauses from the running time
 * of the process. Init creates the single instance, which hooks Application.Idle and registers
 * itself as a message filter. An idle event opens a pause and records its start, and the next
 * mouse move, wheel or key message closes it. Pauses longer than 60 seconds are summed into
 * IdleTimeSpan, which GetActiveTime subtracts from the time since process start. Instance stays
 * null until Init is called.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Helper class to calculate the active user time
    /// </summary>
    public class CalulateActiveUserTimeHelper : IMessageFilter
    {
        #region Private fields

        /// <summary>
        /// Start of the currently open pause; set to DateTime.MinValue when a pause closes.
        /// </summary>
        private DateTime lastActiveTime;
        /// <summary>
        /// True while a pause is open, that is after an idle event and before the next counted
        /// input message.
        /// </summary>
        private bool isUserActivelyWorking;
        private static CalulateActiveUserTimeHelper instance;

        #region Windows messages for mouse and keyboard

        //https://msdn.microsoft.com/en-us/library/windows/desktop/ms644948(v=vs.85).aspx
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_NCLBUTTONUP = 0x00A2;
        private const int WM_NCRBUTTONDOWN = 0x00A4;
        private const int WM_NCRBUTTONUP = 0x00A5;
        private const int WM_NCMBUTTONDOWN = 0x00A7;
        private const int WM_NCMBUTTONUP = 0x00A8;
        private const int WM_NCXBUTTONDOWN = 0x00AB;
        private const int WM_NCXBUTTONUP = 0x00AC;

        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;

        //https://msdn.microsoft.com/en-us/library/system.windows.forms.nativewindow(v=vs.100).aspx
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_RBUTTONUP = 0x0205;
        private const int WM_MBUTTONDOWN = 0x0207;
        private const int WM_MBUTTONUP = 0x0208;
        private const int WM_XBUTTONDOWN = 0x020B;
        private const int WM_XBUTTONUP = 0x020C;

        private static int[] mouseCodes = new int[] { WM_NCLBUTTONDOWN, WM_NCLBUTTONUP, WM_NCRBUTTONDOWN, WM_NCRBUTTONUP, WM_NCMBUTTONDOWN,
                                        WM_NCMBUTTONUP, WM_NCXBUTTONDOWN, WM_NCXBUTTONUP, WM_KEYDOWN, WM_KEYUP, WM_LBUTTONDOWN, WM_LBUTTONUP,
                                        WM_RBUTTONDOWN, WM_RBUTTONUP, WM_MBUTTONDOWN, WM_MBUTTONUP, WM_XBUTTONDOWN, WM_XBUTTONUP};
        #endregion

        #endregion
        private CalulateActiveUserTimeHelper()
        {
            Application.Idle += onApplicationIdle;
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// Sum of all counted pauses; it only grows.
        /// </summary>
        private TimeSpan IdleTimeSpan
        {
            get;
            set;
        }

        public static CalulateActiveUserTimeHelper Instance
        {
            get
            {
                return instance;
            }
        }

        public static bool IsInitalized()
        {
            return instance != null;
        }

        /// <summary>
        /// Repeated calls keep the first instance, so the hooks are registered once.
        /// </summary>
        public static void Init()
        {
            if (instance == null)
            {
                instance = new CalulateActiveUserTimeHelper();
            }
        }

        /// <summary>
        /// Gets the active working time which has elapsed since the process started.
        /// </summary>
        public TimeSpan GetActiveTime()
        {
            // The baseline is process start, not the Init call; e.g. 30 minutes running with
            // pauses of 5 minutes and 40 seconds gives 25 minutes, the short pause counting as
            // work.
            TimeSpan elapsedTime = DateTime.Now - Process.GetCurrentProcess().StartTime;
            return elapsedTime - IdleTimeSpan;
        }

        private void onApplicationIdle(object sender, EventArgs e)
        {
            // Only the first idle event of a pause records its start; further idle events while it
            // is open change nothing.
            if (isUserActivelyWorking == false)
            {
                lastActiveTime = DateTime.Now;
                isUserActivelyWorking = true;
            }            
        }

        /// <param name="m"></param>
        public bool PreFilterMessage(ref Message m)
        {
            // Input while no pause is open, and all other messages, leave the state unchanged.
            if (isMouseOrKeyMessage(m) && isUserActivelyWorking == true)
            {
                TimeSpan timeWithoutInteraction = new TimeSpan();

                // A MinValue start is treated as a zero-length gap.
                if (lastActiveTime > DateTime.MinValue)
                {
                    timeWithoutInteraction = DateTime.Now - lastActiveTime;
                }

                //max time to calculate an idle time which is makred as not as inactive
                int maxIdleDataTime = 60;
                // The whole gap is added once it exceeds 60 seconds, not just the excess; gaps of
                // 60 seconds or less count as active time.
                if (timeWithoutInteraction.TotalSeconds > maxIdleDataTime)
                {
                    IdleTimeSpan += timeWithoutInteraction;
                }
                lastActiveTime = DateTime.MinValue;
                isUserActivelyWorking = false;
            }
            // Returning false lets every message continue to normal dispatch.
            return false;
        }

        /// <summary>
        /// Only mouse move, mouse wheel, key down and key up close a pause.
        /// </summary>
        private bool isMouseOrKeyMessage(Message message)
        {
            if (message.Msg == WM_MOUSEMOVE)
            {
                return true;
            }
            // WM_MOUSEWHEEL
            if (message.Msg == 0x020A)
            {
                return true;
            }
            if (message.Msg == WM_KEYDOWN)
            {
                return true;
            }
            if (message.Msg == WM_KEYUP)
            {
                return true;
            }
            return false;
        }
    }
}
