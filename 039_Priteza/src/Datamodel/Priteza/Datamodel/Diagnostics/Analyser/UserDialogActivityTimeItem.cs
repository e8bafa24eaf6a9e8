namespace Priteza.Datamodel.Priteza.Datamodel.Diagnostics.Analyser
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Class, represents a user activity period.
    /// </summary>
    [Serializable]
    public class UserDialogActivityTimeItem
    {
        /// <summary>
        /// Контсруктор
        /// </summary>
        /// <param name="form">Форма</param>
        public UserDialogActivityTimeItem(Form form)
        {
            this.Form = form;
            // A form with no parent yields an ID beginning with the backslash, because the null
            // name is concatenated as an empty string.
            this.DialogID = form.Parent?.Name + @"\" + form.Name;
        }

        /// <summary>
        /// Id of the interactive dialog
        /// </summary>
        public string DialogID { get; private set; }

        private DateTime m_startDateTime;
        private DateTime StartDateTime
        {
            get { return this.m_startDateTime; }
            set { this.m_startDateTime = value; }
        }

        private TimeSpan m_activityTime;
        /// <summary>
        /// Activity time
        /// </summary>
        public TimeSpan ActivityTime
        {
            get { return this.m_activityTime; }
        }

        private TimeSpan m_totalTime;
        /// <summary>
        /// Total time
        /// </summary>
        public TimeSpan TotalTime
        {
            get { return this.m_totalTime; }
        }

        private TimeSpan m_unActivityTime;
        /// <summary>
        /// Inactivity time
        /// </summary>
        public TimeSpan UnActivityTime
        {
            get { return this.m_unActivityTime; }
        }

        /// <summary>
        /// The form is not serialized, so after deserialization Form is null; GetHashCode then
        /// throws NullReferenceException, and Equals treats all such items as equal.
        /// </summary>
        [NonSerialized]
        private Form m_form;
        /// <summary>
        /// Object
        /// </summary>
        public Form Form
        {
            get { return this.m_form; }
            set { this.m_form = value; }
        }

        /// <summary>
        /// Обновить данные по активности пользователя
        /// </summary>
        public void UpdateActivityTime()
        {
            // The span since StartDateTime is added to both this bucket and the total, and the
            // start is then reset, so each interval is counted exactly once. If SetStart was never
            // called, StartDateTime is MinValue and the first interval becomes enormous.
            this.m_activityTime = this.m_activityTime.Add(DateTime.Now - this.StartDateTime);
            this.m_totalTime = this.m_totalTime.Add(DateTime.Now - this.StartDateTime);
            this.StartDateTime = DateTime.Now;
        }

        /// <summary>
        /// Обновить данные по неактивности пользователя
        /// </summary>
        public void UpdateUnActivityTime()
        {
            // Same bookkeeping as the active update, so TotalTime always equals ActivityTime plus
            // UnActivityTime.
            this.m_unActivityTime = this.m_unActivityTime.Add(DateTime.Now - this.StartDateTime);
            this.m_totalTime = this.m_totalTime.Add(DateTime.Now - this.StartDateTime);
            this.StartDateTime = DateTime.Now;
        }

        /// <summary>
        /// Exactly sets the item beginning time.
        /// </summary>
        public void SetStart()
        {
            this.StartDateTime = DateTime.Now;
        }

        /// <summary>
        /// Overridden equatation operation. Returns true if given parameter is an item with the same form reference.
        /// </summary>
        /// <param name="obj">Item to compare</param>
        /// <returns>true, if the given item refers to the same form</returns>
        public override bool Equals(object obj)
        {
            if (obj is UserDialogActivityTimeItem uat)
            {
                // Identity is the form reference, so two items for the same form compare equal
                // even when their times differ.
                return this.Form == uat.Form;
            }
            return false;
        }

        /// <summary>
        /// Overridden getting of hashcode.
        /// </summary>
        /// <returns>Form hashcode</returns>
        public override int GetHashCode()
        {
            return this.Form.GetHashCode();
        }
    }
}
