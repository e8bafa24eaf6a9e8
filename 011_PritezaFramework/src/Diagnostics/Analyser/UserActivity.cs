/*
 * Measures how long the user stays in each work-mode/view-mode pair and in each shown form, and
 * how much of that time was idle. A Windows Forms timer ticks every 30 seconds and checks a flag
 * that AnalyseMesssage sets on mouse-move messages. When no move arrived during the interval, the
 * current mode item and the active dialog item record idle time and restart. Mode-change events
 * close the current mode item and start the one matching the new modes. Form visibility events
 * start or stop that form's item. Items are created on first use and kept, then exposed through
 * GetUserInteractionActivityTimeModel and GetUserInteractionActivityCustomString.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Get = Priteza.Framework.Get;
using Priteza.Datamodel.Priteza.Datamodel.Diagnostics.Analyser;
using Priteza.Framework.UI;

namespace Priteza.Framework.Diagnostics.Analyser
{
    public class UserActivity
    {
        #region MembersSinleton

        /// <summary>
        /// Created on first read of Instance; construction subscribes to UIManager and form events
        /// and starts the timer, so Get.Framework.UIManager must already be available.
        /// </summary>
        private static UserActivity m_Instance;

        #endregion

        #region Members

        /// <summary>
        /// A Windows Forms timer raises Tick through the message loop of its creating thread, so
        /// Tick runs alongside the UI event handlers, not concurrently with them.
        /// </summary>
        private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Starts true so the first tick after construction is never counted as idle.
        /// </summary>
        private bool m_LastStoredActivityFlag = true;
        private DateTime m_StartTime;
        /// <summary>
        /// Used as a duration held in a DateTime: each idle tick adds 30 seconds, so three idle
        /// ticks leave it 90 seconds past DateTime.MinValue.
        /// </summary>
        private DateTime m_UnActivityTime;

        private User_WorkAndView_ModeActivityTimeItem m_ActiveUserActivityItem;
        /// <summary>
        /// This list and the dialog list below are passed as is into the model built by
        /// GetUserInteractionActivityTimeModel.
        /// </summary>
        public List<User_WorkAndView_ModeActivityTimeItem> m_userActivityItems;

        private UserDialogActivityTimeItem m_ActiveDialogActivityItem;
        public List<UserDialogActivityTimeItem> m_dialogActivityItems;

        /// <summary>
        /// In seconds; used both for the timer period and as the idle time added per idle tick.
        /// </summary>
        private const int ACTIVE_INTERVAL = 30;
        private const int WM_MOUSEMOVE = 512;

        #endregion

        #region Construction

        /// <summary>
        /// The lists must be created before GetCorrespondingActivtiyItem runs, since it iterates
        /// m_userActivityItems and would throw on a null list.
        /// </summary>
        private UserActivity()
        {
            m_StartTime = DateTime.Now;
            m_Timer.Tick += M_Timer_Tick;
            // 1000 × 30 gives a 30,000 ms timer period.
            m_Timer.Interval = 1000 * ACTIVE_INTERVAL;
            m_Timer.Enabled = true;

            Get.Framework.UIManager.ViewModeChanged += UIManager_ViewModeChanged;
            Get.Framework.UIManager.WorkModeChanged += UIManager_WorkModeChanged;
            PritezaBaseForm.StaticVisibleChanged += PritezaBaseForm_StaticVisibleChanged;

            m_userActivityItems = new List<User_WorkAndView_ModeActivityTimeItem>();
            m_dialogActivityItems = new List<UserDialogActivityTimeItem>();

            m_ActiveUserActivityItem = GetCorrespondingActivtiyItem();
            m_ActiveUserActivityItem.SetStart();
        }

        #endregion

        #region Properties

        public static UserActivity Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new UserActivity();

                return m_Instance;
            }
        }

        #endregion

        /// <summary>
        /// Finds a form's item by reference equality of the Form; an unseen form gets a new item
        /// added, so each form instance has at most one item.
        /// </summary>
        private UserDialogActivityTimeItem GetCorrespondingActivtiyItem(Form activatedForm)
        {
            foreach (UserDialogActivityTimeItem userDialogActivityTimeItem in m_dialogActivityItems)
                if (userDialogActivityTimeItem.Form == activatedForm)
                    return userDialogActivityTimeItem;

            var userDialogActivityItem = new UserDialogActivityTimeItem(activatedForm);
            m_dialogActivityItems.Add(userDialogActivityItem);
            return userDialogActivityItem;
        }

        /// <summary>
        /// Only one dialog item is held as active: showing a form makes its item active, and hiding
        /// any form clears the active item after adding the elapsed time to that form's item.
        /// </summary>
        private void PritezaBaseForm_StaticVisibleChanged(bool visible, Form form)
        {
            UserDialogActivityTimeItem item = GetCorrespondingActivtiyItem(form);
            if (visible)
            {
                item.SetStart();
                m_ActiveDialogActivityItem = item;
            }
            else
            {
                item.UpdateActivityTime();
                m_ActiveDialogActivityItem = null;
            }
        }

        #region Methods

        /// <summary>
        /// Matches on the string forms of both current modes; note the new item's constructor takes
        /// the view mode before the work mode.
        /// </summary>
        private User_WorkAndView_ModeActivityTimeItem GetCorrespondingActivtiyItem()
        {
            foreach (User_WorkAndView_ModeActivityTimeItem activityItem in m_userActivityItems)
                if (activityItem.WorkMode == Get.UIManager.WorkMode.ToString())
                    if (activityItem.ViewMode == Get.UIManager.ViewMode.ToString())
                        return activityItem;

            var newItem = new User_WorkAndView_ModeActivityTimeItem(Get.UIManager.ViewMode.ToString(), Get.UIManager.WorkMode.ToString());
            m_userActivityItems.Add(newItem);
            return newItem;
        }

        /// <summary>
        /// Adds the elapsed time to the item being left before switching, so time spent before the
        /// change is credited to the old mode pair; UIManager_ViewModeChanged follows the same
        /// steps.
        /// </summary>
        private void UIManager_WorkModeChanged()
        {
            if (m_ActiveUserActivityItem != null)
                m_ActiveUserActivityItem.UpdateActivityTime();

            m_ActiveUserActivityItem = GetCorrespondingActivtiyItem();
            m_ActiveUserActivityItem.SetStart();
        }

        public PritezaUserInteractionActivityTimeModel GetUserInteractionActivityTimeModel()
        {
            return new PritezaUserInteractionActivityTimeModel
            {
                Work_View_ModeActivityTimeItems = m_userActivityItems,
                DialogActivityTimeItems = m_dialogActivityItems
            };
        }

        private void UIManager_ViewModeChanged(object sender, EventArgs e)
        {
            if (m_ActiveUserActivityItem != null)
                m_ActiveUserActivityItem.UpdateActivityTime();

            m_ActiveUserActivityItem = GetCorrespondingActivtiyItem();
            m_ActiveUserActivityItem.SetStart();
        }

        /// <summary>
        ///     Called in main program / library for MainForm / PritezaForm functionality
        /// </summary>
        /// <param name="m"></param>
        public void AnalyseMesssage(ref Message m)
        {
            // Only WM_MOUSEMOVE (512) marks activity; every other message, including keyboard
            // input, leaves the flag unchanged.
            int msg = m.Msg;
            if (msg == WM_MOUSEMOVE)
            {
                m_LastStoredActivityFlag = true;
            }
        }

        /// <summary>
        /// With a move at 10 s, the tick at 30 s sees the flag set and only clears it; if no move
        /// follows, the tick at 60 s records idle time and restarts the active items so the next
        /// span is measured from that tick.
        /// </summary>
        private void M_Timer_Tick(object sender, EventArgs e)
        {
            if (m_LastStoredActivityFlag == false)
            {
                m_UnActivityTime = m_UnActivityTime.AddSeconds(ACTIVE_INTERVAL);
                if (m_ActiveUserActivityItem != null)
                {
                    m_ActiveUserActivityItem.UpdateUnActivityTime();
                    m_ActiveUserActivityItem.SetStart();
                }

                if (m_ActiveDialogActivityItem != null)
                {
                    m_ActiveDialogActivityItem.UpdateUnActivityTime();
                    m_ActiveDialogActivityItem.SetStart();
                }
            }

            // Cleared on every tick, so each 30-second interval needs its own mouse move to count
            // as active.
            m_LastStoredActivityFlag = false;
        }

        /// <summary>
        /// Brings the current mode item up to date first so the report includes time up to now;
        /// dialog items are listed without such an update, by Form.Name.
        /// </summary>
        internal string GetUserInteractionActivityCustomString()
        {
            if (m_ActiveUserActivityItem != null)
                m_ActiveUserActivityItem.UpdateActivityTime();

            string toRet = string.Empty;
            foreach (User_WorkAndView_ModeActivityTimeItem workAndView_ModeActivityTimeItem in m_userActivityItems)
            {
                toRet += string.Format("{0} {1} Total time: {2} min Active time {3} min \r\n", workAndView_ModeActivityTimeItem.WorkMode,
                    workAndView_ModeActivityTimeItem.ViewMode,
                    workAndView_ModeActivityTimeItem.TotalTime.TotalMinutes,
                    workAndView_ModeActivityTimeItem.ActivityTime.TotalMinutes);
            }

            toRet += "\r\n";

            foreach (UserDialogActivityTimeItem userDialogActivityItem in m_dialogActivityItems)
            {
                toRet += string.Format("{0}  Total time: {1} min Active time {2} min \r\n", userDialogActivityItem.Form.Name,
                    userDialogActivityItem.TotalTime.TotalMinutes, userDialogActivityItem.ActivityTime.TotalMinutes);
            }

            return toRet;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads and writes the same field as m_StartTime, so it holds the construction time.
        /// </summary>
        private DateTime m_EndTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        /// <summary>
        /// Subtracts idle ticks and start ticks from now, leaving a duration stored as a DateTime:
        /// started 10 minutes ago with 2 idle minutes gives 8 minutes past DateTime.MinValue.
        /// </summary>
        public DateTime ActiityTime
        {
            get
            {
                DateTime l_timeActivity = DateTime.Now;
                l_timeActivity = l_timeActivity.AddTicks(-UnActiityTime.Ticks);
                return l_timeActivity.AddTicks(-m_EndTime.Ticks);
            }
        }

        /// <summary>
        /// Elapsed time since construction, stored as a DateTime offset from DateTime.MinValue.
        /// </summary>
        public DateTime TotalTime
        {
            get
            {
                DateTime l_timeActivity = DateTime.Now;
                return l_timeActivity.AddTicks(-m_EndTime.Ticks);
            }
        }

        public DateTime UnActiityTime
        {
            get { return m_UnActivityTime; }
        }

        #endregion
    }
}
