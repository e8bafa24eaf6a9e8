/*
 * Suspends rendering for the span of a using block. When enabled, the constructor asserts the
 * application thread and suspends rendering, and Dispose resumes it; when disabled, both do
 * nothing.
 */
using System;

namespace Priteza.JALRILIO.Core
{
    public class ThreadsSuspendResumeSession :
        IDisposable
    {
        /*************************************************
		 *	Members.
		 *************************************************/
        public readonly Boolean m_isEnabled;

        /*************************************************
		 *	Constructors.
		 *************************************************/
        public ThreadsSuspendResumeSession(Boolean isEnabled = true)
        {
            m_isEnabled = isEnabled;

            if (m_isEnabled)
            {
                // The thread check comes before the suspend call, so a session on the wrong thread
                // stops before suspending rendering.
                Evdanor.Instance.ThreadsSynchronizer.EnsureApplicationThread();

                // Suspend rendering.
                Evdanor.Instance.ThreadsSynchronizer.SuspendRendering();
            }
        }

        public void Dispose()
        {
            if (m_isEnabled)
                // Resume rendering.
                Evdanor.Instance.ThreadsSynchronizer.ResumeRendering();
        }
    }
}
