namespace Priteza.Datamodel.Priteza.Datamodel.Diagnostics.Analyser
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Class, represents Priteza interactive activity data.
    /// </summary>
    [Serializable]
    public class PritezaUserInteractionActivityTimeModel
    {
        /// <summary>
        /// Conatructor
        /// </summary>
        public PritezaUserInteractionActivityTimeModel()
        {
            // Both lists start empty rather than null, but the setters still allow null to be
            // assigned.
            this.Work_View_ModeActivityTimeItems = new List<User_WorkAndView_ModeActivityTimeItem>();
            this.DialogActivityTimeItems = new List<UserDialogActivityTimeItem>();
        }

        /// <summary>
        /// Определение рабочего режима и режима окна 
        /// </summary>
        public List<User_WorkAndView_ModeActivityTimeItem> Work_View_ModeActivityTimeItems
        {
            get;
            set;
        }

        /// <summary>
        /// Сбор статистики по диалогам
        /// </summary>
        public List<UserDialogActivityTimeItem> DialogActivityTimeItems
        {
            get;
            set;
        }
    }
}
