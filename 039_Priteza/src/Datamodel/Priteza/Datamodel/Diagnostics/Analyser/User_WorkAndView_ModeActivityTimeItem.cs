namespace Priteza.Datamodel.Priteza.Datamodel.Diagnostics.Analyser
{
    using System;

    /// <summary>
    /// Class, contains an information about working time by view and work mode
    /// </summary>
    [Serializable]
    public class User_WorkAndView_ModeActivityTimeItem
    {
        /// <summary>
        /// Контсруктор
        /// </summary>
        /// <param name="viewMode">Режим окна</param>
        /// <param name="workMode">Рабочий режим</param>
        public User_WorkAndView_ModeActivityTimeItem(string viewMode, string workMode)
        {
            this.m_viewMode = viewMode;
            this.m_workMode = workMode;
        }

        private DateTime m_startDateTime;

        private DateTime StartDateTime
        {
            get { return this.m_startDateTime; }
            set { this.m_startDateTime = value; }
        }

        private TimeSpan m_activityTime;
        /// <summary>
        /// Активное время работы
        /// </summary>
        public TimeSpan ActivityTime
        {
            get { return this.m_activityTime; }
        }

        private TimeSpan m_totalTime;
        /// <summary>
        /// Общее время работы
        /// </summary>
        public TimeSpan TotalTime
        {
            get { return this.m_totalTime; }
        }

        private TimeSpan m_unActivityTime;
        /// <summary>
        /// Неактивное время работы
        /// </summary>
        public TimeSpan UnActivityTime
        {
            get { return this.m_unActivityTime; }
        }


        private string m_workMode;
        /// <summary>
        /// Рабочий режим
        /// </summary>
        public string WorkMode
        {
            get { return this.m_workMode; }
            set { this.m_workMode = value; }
        }


        private string m_viewMode;
        /// <summary>
        /// Режим окна
        /// </summary>
        public string ViewMode
        {
            get { return this.m_viewMode; }
            set { this.m_viewMode = value; }
        }


        /// <summary>
        /// Обновить данные по активности пользователя
        /// </summary>
        public void UpdateActivityTime()
        {
            // DateTime.Now is read twice, so the active and total additions can differ by a few
            // ticks.
            this.m_activityTime = this.m_activityTime.Add(DateTime.Now - this.StartDateTime);
            this.m_totalTime = this.m_totalTime.Add(DateTime.Now - this.StartDateTime);
            this.StartDateTime = DateTime.Now;
        }

        /// <summary>
        /// Обновить данные по неактивности пользователя
        /// </summary>
        public void UpdateUnActivityTime()
        {
            this.m_unActivityTime = this.m_unActivityTime.Add(DateTime.Now - this.StartDateTime);
            this.m_totalTime = this.m_totalTime.Add(DateTime.Now - this.StartDateTime);
            this.StartDateTime = DateTime.Now;
        }

        /// <summary>
        /// Установить время начала отсчёта
        /// </summary>
        public void SetStart()
        {
            this.StartDateTime = DateTime.Now;
        }

        /// <summary>
        /// Переопределяем операцию равенства.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is User_WorkAndView_ModeActivityTimeItem uat)
            {
                // Equality depends only on the two mode strings, matching GetHashCode; changing
                // either mode while the item is in a hashed collection loses it there.
                return (this.WorkMode == uat.WorkMode && this.ViewMode == uat.ViewMode);
            }
            return false;
        }

        /// <summary>
        /// Переопределяем метод GetHashCode.
        /// </summary>
        /// <returns>hashcode</returns>
        public override int GetHashCode()
        {
            // A null mode makes this throw NullReferenceException. Simple concatenation also lets
            // different pairs collide, for example "ab"+"c" and "a"+"bc".
            return (this.WorkMode.ToString() + this.ViewMode.ToString()).GetHashCode();
        }
    }
}
