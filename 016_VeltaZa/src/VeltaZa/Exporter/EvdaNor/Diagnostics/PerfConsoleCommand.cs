using System;
using System.Globalization;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    /// <summary>
    /// Console variable "perf": 1 turns the frame profiler of the window render view on and answers
    /// with the frame rate, 0 turns it off.
    /// </summary>
    public class PerfConsoleCommand : ConsoleVariableInt
    {
        private readonly Lazy<RenderView> m_renderViewProvider;

        public PerfConsoleCommand(BraraZo exporter, Lazy<RenderView> renderViewProvider)
            : base("perf", "Show performance of the render view. Usage perf [0, 1]")
        {
            m_renderViewProvider = renderViewProvider;
        }

        protected override bool ValidateValue(int value)
        {
            return value == 0 || value == 1;
        }

        protected override string OnExecute(int value)
        {
            // Nothing to measure before the window view exists.
            if (!m_renderViewProvider.IsValueCreated)
            {
                return "Render view is not created.";
            }
            RenderView renderView = m_renderViewProvider.Value;
            renderView.Profiler.IsEnabled = value == 1;
            return value == 1
                ? string.Format(CultureInfo.InvariantCulture, "FPS: {0:0.0}; frame: {1:0.000} s", renderView.Time.FramesPerSecond, renderView.Time.ElapsedRealTime)
                : null;
        }
    }
}
