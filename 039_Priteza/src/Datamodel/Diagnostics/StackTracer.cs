/*
 * Captures the call stack at construction, so Trace shows where the object was created, not where
 * it is read.
 */
namespace Priteza.Datamodel.Diagnostics
{
    public class StackTracer
    {
        string m_trace;
        public StackTracer()
        {
            m_trace = new System.Diagnostics.StackTrace().ToString();
        }

        public string Trace
        {
            get
            {
                return m_trace;
            }
        }
    }
}
