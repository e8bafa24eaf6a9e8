/*
 * Static hub that carries errors and diagnostic objects from any module to whatever UI subscribes.
 * SendError reports the exception to ErrorManager and then raises OnErrorOcured. The three DoShow
 * methods let outside code raise the input, output and exception events, which C# allows only
 * inside the declaring class. With no subscriber, each raise does nothing.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;

namespace Priteza.MiroTo.CalleRen3ComunicationForms
{
    public static class DalvazaLogManager
    {
        public delegate void ErrorOcured(Exception ex);

        public delegate void ShowObject(object obj);

        public static void SendError(Exception ex)
        {
            // Reporting runs before the event, so the error is already recorded if a handler
            // throws.
            ErrorManager.Report("", "", ex, "", true);

            if (OnErrorOcured != null)
                OnErrorOcured(ex);
        }

        public static event ErrorOcured OnErrorOcured;

        public static event ShowObject OnShowInput;

        public static event ShowObject OnShowOutput;

        public static event ShowObject OnShowExcertion;

        #region Overloading - prisilovani vyvolani, kvulu nekompatibilite nacteneho modulu

        public static void DoShowException(object obj)
        {
            if (OnShowExcertion != null)
                OnShowExcertion(obj);
        }

        public static void DoShowInput(object obj)
        {
            if (OnShowInput != null)
                OnShowInput(obj);
        }

        public static void DoShowOutput(object obj)
        {
            if (OnShowOutput != null)
                OnShowOutput(obj);
        }

        #endregion
    }
}
