/*
 * Console variable that switches a presenter of recent log messages on and off over the scene. The
 * presenter is created from the scene and the viewport size when the command is built. Later size
 * changes go through UpdateViewportSize, and Dispose releases the presenter.
 */
using System;
using Priteza.JALRILIO.Scene;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    using Scene = Priteza.JALRILIO.Scene.Scene;
    /// <summary>
    /// Console variable "log": 1 shows the latest log messages over the scene, 0 hides them.
    /// </summary>
    public class LogConsoleCommand : ConsoleVariableInt, IDisposable
    {
        private readonly Ve2LoggerMessagesPresenter m_presenter;

        public LogConsoleCommand(Scene scene, int viewportWidth, int viewportHeight)
            : base("log", "Show log messages over the scene. Usage log [0, 1]")
        {
            m_presenter = new Ve2LoggerMessagesPresenter(scene, viewportWidth, viewportHeight);
        }

        public void UpdateViewportSize(int viewportWidth, int viewportHeight)
        {
            m_presenter.UpdateViewportSize(viewportWidth, viewportHeight);
        }

        /// <summary>
        /// Only 0 and 1 pass this check; any other value is rejected.
        /// </summary>
        protected override bool ValidateValue(int value)
        {
            return value == 0 || value == 1;
        }

        protected override string OnExecute(int value)
        {
            m_presenter.IsEnabled = value == 1;
            return null;
        }

        public void Dispose()
        {
            m_presenter.Dispose();
        }
    }
}
