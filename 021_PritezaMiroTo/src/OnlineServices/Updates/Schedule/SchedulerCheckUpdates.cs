/*
 * Queues update downloads on a schedule set in ModuleProperties. Start checks at once. In
 * EveryProgramStart mode that check follows the auto-update setting and no timer is made. Other
 * modes first run a check that queues only forced updates, then start a timer whose first due time
 * and period come from the mode and hour. Each check gathers new updates of five kinds and queues
 * the qualifying ones in UpdateTaskManager, skipping IDs already queued. The single instance is
 * created on first access to Instance.
 */
using System;

namespace Priteza.MiroTo.OnlineServices.Updates.Schedule
{
    public class SchedulerCheckUpdates
    {
        public bool IsRunned { get; private set; }

        private System.Threading.Timer _timer;

        private static SchedulerCheckUpdates _Instance;

        private SchedulerCheckUpdates()
        {

        }

        public static SchedulerCheckUpdates Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new SchedulerCheckUpdates();

                return _Instance;
            }
        }

        /// <summary>
        /// Start scheduler
        /// </summary>
        public void Start()
        {
            IsRunned = true;

            #region Get info

            // In this mode the start-up check is all that happens: it queues auto-update items
            // only when EnableAutoUpdate is set, and Start returns before any timer exists.
            if (ModuleProperties.Instance.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EveryProgramStart)
            {
                OnCheckUpdateCallback(Priteza.Framework.Get.PritezaSettings.EnableAutoUpdate);
                return;
            }
            else
            {
                // Timed modes still check at start but with downloading off, so only forced
                // updates get queued until the timer fires.
                OnCheckUpdateCallback(false); //Not download
            }

            //1. when(hour)

            int timerDueTime = 0;
            int timerPeriod = 0;

            // The timer waits timerDueTime ms, then calls TimerCallback on a thread-pool thread
            // every timerPeriod ms, reading EnableAutoUpdate afresh each time.
            GetTimerSchedule(out timerDueTime, out timerPeriod);

            #endregion

            //2. timer
            _timer = new System.Threading.Timer(TimerCallback, null, timerDueTime, timerPeriod);
        }

        /// <summary>
        /// Stop scheduler
        /// </summary>
        public void Stop()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }


        /// <summary>
        /// Restart scheduler
        /// </summary>
        public void Restart()
        {
            // Stop disposes the current timer before Start reads the settings again and creates a
            // new one.
            Stop();
            Start();
        }

        private void GetTimerSchedule(out int timerDueTime, out int timerPeriod)
        {
            // Defaults for any mode not matched below: first run after 100 s, then every 7 days
            // (604,800,000 ms, within int range). Weekday modes keep this period and change only
            // the due time.
            timerDueTime = 100000;//100s. Default

            timerPeriod = (int)(DateTime.MinValue.AddDays(7) - DateTime.MinValue).TotalMilliseconds;//7days. Default

            int checkHour = ModuleProperties.Instance.CheckInternetUpdatesHour;

            DateTime datetimeStart = (DateTime.Now).Date;

            #region Every day

            if (ModuleProperties.Instance.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EveryDay)
            {
                // Example: hour 9 at 07:30 gives a due time of 1.5 h = 5,400,000 ms and a 24 h
                // period; at 14:00 it gives -5 h, which the check below turns into 19 h.
                datetimeStart = datetimeStart.AddHours(checkHour);

                TimeSpan timeSpan = datetimeStart - DateTime.Now;
                timerDueTime = (int)timeSpan.TotalMilliseconds;

                DateTime dtEnd = datetimeStart.AddDays(1);
                TimeSpan tsInterval = dtEnd - datetimeStart;

                timerPeriod = (int)tsInterval.TotalMilliseconds;
            }

            #endregion

            #region Every sunday

            else if (ModuleProperties.Instance.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EverySunday)
            {
                timerDueTime = GetTimerSchedule(DayOfWeek.Sunday, checkHour);
            }

            #endregion

            #region EveryMonday

            else if (ModuleProperties.Instance.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EveryMonday)
            {
                timerDueTime = GetTimerSchedule(DayOfWeek.Monday, checkHour);
            }

            #endregion

            #region Every Tuesday

            else if (ModuleProperties.Instance.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EveryTuesday)
            {
                timerDueTime = GetTimerSchedule(DayOfWeek.Tuesday, checkHour);
            }

            #endregion

            #region Every Wednesday

            else if (ModuleProperties.Instance.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EveryWednesday)
            {
                timerDueTime = GetTimerSchedule(DayOfWeek.Wednesday, checkHour);
            }

            #endregion

            #region Every Thursday

            else if (ModuleProperties.Instance.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EveryThursday)
            {
                timerDueTime = GetTimerSchedule(DayOfWeek.Thursday, checkHour);
            }

            #endregion

            #region Every Friday

            else if (ModuleProperties.Instance.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EveryFriday)
            {
                timerDueTime = GetTimerSchedule(DayOfWeek.Friday, checkHour);
            }

            #endregion

            #region Every Saturday

            else if (ModuleProperties.Instance.CheckInternetUpdatesMode == CheckInternetUpdatesModes.EverySaturday)
            {
                timerDueTime = GetTimerSchedule(DayOfWeek.Saturday, checkHour);
            }

            #endregion

            // A check hour already past today gives a negative delay; adding one period moves the
            // first run to that hour of the next day or week.
            if (timerDueTime < 0)
            {
                timerDueTime = timerPeriod + timerDueTime;
            }
        }

        /// <summary>
        /// Returns ms from now until checkHour on the next given weekday; on that weekday itself
        /// the result is negative once the hour has passed, and the caller adds a week.
        /// </summary>
        private int GetTimerSchedule(DayOfWeek dayToExecuting, int checkHour)
        {
            int timerDueTime = 0;

            DateTime dtStart = (DateTime.Now).Date;
            if (dtStart.DayOfWeek == dayToExecuting)
            {
                dtStart = dtStart.AddHours(checkHour);

                TimeSpan timeSpan = dtStart - DateTime.Now;
                timerDueTime = (int)timeSpan.TotalMilliseconds;
            }
            else
            {
                int nDaysCurrent = (int)dtStart.DayOfWeek;
                int nDaysRequired = (int)dayToExecuting;

                // The day count wraps past the end of the week: Friday (5) to Monday (1) is 7 - 5
                // + 1 = 3 days, and Monday to Friday is 5 - 1 = 4.
                if (nDaysCurrent > nDaysRequired)
                {
                    nDaysRequired = 7 - nDaysCurrent + nDaysRequired;
                }
                else
                {
                    nDaysRequired -= nDaysCurrent;
                }

                // Both times sit on a fixed base date, so only the day offset and clock time count
                // and seconds are dropped. Example: 14:30 now, 3 days ahead, hour 9 gives 66.5 h =
                // 239,400,000 ms.
                DateTime dtCurrentTime = new DateTime(2000, 1, 1, DateTime.Now.Hour, DateTime.Now.Minute, 0);
                DateTime dtDestination = new DateTime(2000, 1, 1 + nDaysRequired, checkHour, 0, 0);

                timerDueTime = (int)(dtDestination - dtCurrentTime).TotalMilliseconds;
            }

            return timerDueTime;
        }

        private void TimerCallback(object o)
        {
            OnCheckUpdateCallback(Priteza.Framework.Get.PritezaSettings.EnableAutoUpdate);
        }

        /// <summary>
        /// Queues each new update that can be downloaded and needs no newer program version than
        /// the installed one. Forced updates are queued whatever isDownload says; others only when
        /// isDownload is true and AutoUpdateItemManager marks them as auto-update. IDs already in
        /// UpdateTaskManager are not added again.
        /// </summary>
        private static void OnCheckUpdateCallback(bool isDownload)
        {
            var updates = UpdateItemManager.GetNewUpdates(CommonInternet.TransferData.VersionType.PritezaModules);
            updates.AddRange(UpdateItemManager.GetNewUpdates(CommonInternet.TransferData.VersionType.LanguagePacks));
            updates.AddRange(UpdateItemManager.GetNewUpdates(CommonInternet.TransferData.VersionType.Others));
            updates.AddRange(UpdateItemManager.GetNewUpdates(CommonInternet.TransferData.VersionType.Databases));
            updates.AddRange(UpdateItemManager.GetNewUpdates(CommonInternet.TransferData.VersionType.PritezaSchema));
            var pritezaVersion = InternetUpdate.VersionManager.GetPritezaVersionInfo().Version;

            foreach (var updateIteminfo in updates)
            {
                if (!updateIteminfo.CanDownload)
                    continue;

                if (updateIteminfo.RequiredPritezaVersion > pritezaVersion)
                    continue;

                if (updateIteminfo.ForceUpdate)
                {
                    if (!UpdateTaskManager.Instance.IsContainsInTasks(updateIteminfo.ID))
                        UpdateTaskManager.Instance.AddToTask(updateIteminfo);
                }
                else
                {
                    if (isDownload)
                        if (AutoUpdateItemManager.IsAutoUpdateItem(updateIteminfo))
                            if (!UpdateTaskManager.Instance.IsContainsInTasks(updateIteminfo.ID))
                                UpdateTaskManager.Instance.AddToTask(updateIteminfo);
                }
            }
        }
    }
}
