using Priteza.JALRILIO.Scene;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    /// <summary>
    /// Console variable "dbuff": 1 lets the render view provide the diagnostics buffers (when the
    /// view shows debug info), 0 turns them off.
    /// </summary>
    public class DbuffConsoleCommand : ConsoleVariableInt
    {
        private readonly BraraZo m_exporter;

        public DbuffConsoleCommand(BraraZo exporter)
            : base("dbuff", "Provide diagnostics buffers. Usage dbuff [0, 1]")
        {
            m_exporter = exporter;
        }

        public bool AreDiagnosticBuffersEnabled { get; private set; }

        protected override bool ValidateValue(int value)
        {
            return value == 0 || value == 1;
        }

        protected override string OnExecute(int value)
        {
            AreDiagnosticBuffersEnabled = value == 1;
            // The flags of the render view are built from this state, so the view is updated here.
            m_exporter.UpdateRenderViewOnDemand();
            return null;
        }
    }
}
