/*
 * Message box kinds. The ten attributed members take implicit values from 0 to 9; every later name
 * is an alias for one of them. An alias therefore stores and compares exactly like its target, and
 * parsing an alias name yields the target's value.
 */
using Priteza.Framework.Skin;

namespace Priteza.Framework.UI
{
	public enum PritezaMessageBoxTypes
    {
        /// <summary>
        /// The implicit values are Message 0, MessageEx 1, Warning 2, WarningEx 3, Error 4, ErrorEx
        /// 5, ErrorEx2 6, Question 7, QuestionEx 8 and QuestionWithButtonRetry 9.
        /// </summary>
        [MultilanguageString(Id = 0, Text = "Message")]
        Message,
        [MultilanguageString(Id = 0, Text = "Message Ex")]
        MessageEx,

        [MultilanguageString(Id = 0, Text = "Warning")]
        Warning,
        [MultilanguageString(Id = 0, Text = "Warning Ex")]
        WarningEx,

        [MultilanguageString(Id = 0, Text = "Error")]
        Error,
        [MultilanguageString(Id = 0, Text = "Error Ex")]
        ErrorEx,
        [MultilanguageString(Id = 0, Text = "Error Ex2")]
        ErrorEx2,

        [MultilanguageString(Id = 0, Text = "Question")]
        Question,
        [MultilanguageString(Id = 0, Text = "Question Ex")]
        QuestionEx,
        [MultilanguageString(Id = 0, Text = "Question With Button Retry")]
        QuestionWithButtonRetry,
        // Names other parts use for the members above.
        YesNo = Question,
        /// <summary>
        /// YESNO, YES_NO and Confirmation are all 7, like Question. A switch cannot list them
        /// beside Question, because duplicate case values do not compile.
        /// </summary>
        YESNO = Question,
        YES_NO = Question,
        Confirmation = Question,
        Stop = Error,
        WARNING = Warning,
        Exclamation = Warning,
        Information = Message,
        Info = Message,
        OK = Message,
        ERROR = Error,
        ShowError = Error,
        // Names the MiroTo and SanitaryBrowser dialogs use for the members above.
        Attention = Warning,
        ShowWarning = Warning,
        MessageBoxWarning = Warning,
        MessageBoxError = Error,
        MessageBoxQuestion = Question,
        Delete = Question,
        ShowIconYesNo = Question,
        YesAndNo = Question,
        YesNoWarning = Question,
        /// <summary>
        /// Choices with more buttons fall to the Ex variants: YesNoCancel is 8, OKCancel is 1 and
        /// RetryCancel is 5.
        /// </summary>
        YesNoCancel = QuestionEx,
        ShowYesNoCancel = QuestionEx,
        OK_Cancel = MessageEx,
        OKCancel = MessageEx,
        RetryCancel = ErrorEx
    }
}
