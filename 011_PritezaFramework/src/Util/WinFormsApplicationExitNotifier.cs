/*
 * Forwards the Windows Forms Application.ApplicationExit event to subscribers of its own
 * ApplicationExit event, through one lazily created instance. The hook is attached only when
 * Instance is first read, so exits before that are not forwarded.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Framework.Util
{
    public class WinFormsApplicationExitNotifier : IApplicationExitNotifier
    {
        private static WinFormsApplicationExitNotifier instance;

        private WinFormsApplicationExitNotifier()
        {
            Application.ApplicationExit += protectedApplicationExit;
        }

        private void protectedApplicationExit(object sender, EventArgs e)
        {
            InvokeApplicationExit();
        }

        public static WinFormsApplicationExitNotifier Instance
        {
            get
            {
                if (instance == null) instance = new WinFormsApplicationExitNotifier();
                return instance;
            }
        }

        public event Action ApplicationExit;
        public void InvokeApplicationExit()
        {
            // The delegate is copied to a local so that an unsubscription between the null check
            // and the call cannot leave a null delegate.
            Action localNotify = ApplicationExit;
            if (localNotify != null)
                localNotify();
        }
    }
}
