/*
 * A singleton that sends HTTP GET pings: a periodic heartbeat while the app is in use, and one
 * exit ping when the system closes. The constructor arms everything only for a positive heartbeat
 * frequency: a thread-pool timer, the system-closed handler, Application.Idle and a message
 * filter. The idle handler stamps when idling begins. PreFilterMessage clears that stamp on the
 * next mouse or key message, and sends a catch-up heartbeat if the idle span was too long. Each
 * timer tick calls HearbeatNotificationIfNeeded on a pool thread, which pings unless the app has
 * been idle longer than IdleErrorIntervall. dtAppIdle and timerStarted are written on the UI
 * thread and read from the timer threads.
 */
using System;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using Priteza.Framework.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;

namespace Priteza.MiroTo.OnlineServices
{
    public class LiveStreamService : IMessageFilter
    {
        private static LiveStreamService instance;
        private System.Threading.Timer Timer;
        private bool timerStarted;
        private DateTime dtAppIdle = DateTime.MinValue;
        AutoResetEvent autoResetEvent = new AutoResetEvent(true);
        /// <summary>
        /// Field initializers cannot reference instance members, so the callback is a static method
        /// that reaches the object through Instance. It is ready before the constructor body passes
        /// it to SetAppHeartbeatTimer.
        /// </summary>
        private readonly TimerCallback timerDelegate = AppHeartbeatNotificationTimerCB;

        private LiveStreamService()
        {
            string url = PritezaSettings.AppExitNotificationServiceUrl;
            int seconds = PritezaSettings.AppHeartbeatNotificationServiceFrequency;

            // A frequency of zero or less leaves the instance inert: no timer, no idle tracking
            // and no automatic exit ping.
            if (seconds > 0)
            {
                SetAppHeartbeatTimer(seconds);
                UIManager.SystemClosedEvent += LiveStreamService_SystemClosedEvent;
                Application.Idle += Application_Idle;
                Application.AddMessageFilter(this);
            }
        }

        /// <summary>
        /// Idle threshold in seconds, one heartbeat period plus 30; for example, a frequency of 60
        /// gives 90.
        /// </summary>
        private int IdleErrorIntervall
        {
            get
            {
                return PritezaSettings.AppHeartbeatNotificationServiceFrequency + 30;
            }
        }

        /// <summary>
        /// The timer is disposed before the exit ping, so no further heartbeat is scheduled after
        /// shutdown starts.
        /// </summary>
        private void LiveStreamService_SystemClosedEvent()
        {
            Timer?.Dispose();
            AppExitNotification();
        }

        public static LiveStreamService Instance
        {
            get
            {
                if (instance == null)
                    instance = new LiveStreamService();
                return instance;
            }
        }

        public void AppHeartbeatNotificationInSeparateThread()
        {
            // Runs the request on a pool thread so PreFilterMessage returns at once on the UI
            // thread.
            Task.Run(() => AppHeartbeatNotification());
        }

        /// <summary>
        /// This is async void, so callers cannot await it. All failures are reported inside, and
        /// the response is never inspected: only sending the request matters.
        /// </summary>
        public async void AppHeartbeatNotification()
        {
            try
            {
                int seconds = PritezaSettings.AppHeartbeatNotificationServiceFrequency;
                string url = PritezaSettings.AppHeartbeatNotificationServiceUrl;

                if (string.IsNullOrEmpty(url) || seconds == 0) return;

                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(url);
                }
            }
            catch (Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("LiveStreamService::AppHeartbeatNotification", ex);
            }
        }

        public async void AppExitNotification()
        {
            try
            {
                string url = PritezaSettings.AppExitNotificationServiceUrl;
                if (string.IsNullOrEmpty(url)) return;
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(url);
                }
            }
            catch (Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("LiveStreamService::AppExitNotification", ex);
            }
        }

        private void SetAppHeartbeatTimer(int seconds)
        {
            // Converts seconds to milliseconds and uses the value as both due time and period.
            // With 60 the first ping comes after 60000 ms and then every 60000 ms. The callback
            // ignores the state argument.
            int delay = seconds * 1000; 
            Timer = new System.Threading.Timer(timerDelegate, autoResetEvent, delay, delay);
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Idle fires repeatedly while the message queue is empty, so only the first call after
            // user activity records the time, marking the start of the idle span.
            if (!timerStarted)
            {
                dtAppIdle = DateTime.Now;
                timerStarted = true;
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Only acts while an idle stamp exists. With a frequency of 60, a 120 s idle span
            // exceeds the 90 s threshold and triggers an immediate heartbeat, because the timer
            // skipped pings during that span. Afterwards the stamp is cleared.
            if (IsUserActionMessage(m) && timerStarted)
            {
                if (((TimeSpan)(DateTime.Now - dtAppIdle)).TotalSeconds > IdleErrorIntervall)
                {
                    AppHeartbeatNotificationInSeparateThread();
                }

                dtAppIdle = DateTime.MinValue;
                timerStarted = false;
            }
            // Returning false lets every message continue to its normal handler; the filter only
            // observes.
            return false; 
        }

        private bool IsUserActionMessage(Message m)
        {
            if (m.Msg == 0x0200) //mousemove
                return true;
            if (m.Msg == 0x020A) //mousewheel
                return true;
            if (m.Msg == 0x0100) //keydown
                return true;
            if (m.Msg == 0x0101) //keyup
                return true;

            return false;
        }

        private void HearbeatNotificationIfNeeded()
        {
            TimeSpan ts = DateTime.Now - dtAppIdle;
            // MinValue means the user has been active since the last idle stamp, so the app counts
            // as in use and pings. The span computed above is only meaningful when a stamp exists.
            if (dtAppIdle == DateTime.MinValue)
            {
                AppHeartbeatNotification();
                return;
            }
            // With a frequency of 60, idling for 50 s still pings, but idling for 100 s suppresses
            // the ping until user input resets the stamp.
            if (ts.TotalSeconds < IdleErrorIntervall)
            {
                AppHeartbeatNotification();
            }
        }

        private static void AppHeartbeatNotificationTimerCB(object state)
        {
            // Runs on a timer thread and hands the check to the pool; it goes through Instance
            // because this method is static.
            Task.Run(() => LiveStreamService.Instance.HearbeatNotificationIfNeeded());
        }
    }
}
