/*
 * Draws a debug overlay through a TextConsole each frame while Enabled is set, and interprets
 * keystrokes. With the console shown, only the input line and a 10-line history are drawn;
 * otherwise device info, FPS, polygon counts and the list of shortcuts are. ProcessKey edits the
 * console line, runs a command on Enter and walks the history with Up and Down. When the console
 * is hidden it runs single-key shortcuts, where digit keys select a shortcut and the numeric
 * keypad operators send "name op" to it. Initialize must run before OnRender, because the device
 * manager and the commands are set up there.
 */
using System.Text;
using System.Windows.Forms;
using VeltaZa.Core.Components;
using SlimDX.Direct3D9;
using VeltaZa.Core.Rendering;
using VeltaZa.Mediate;
using VeltaZa.Tools;
using GalmeRel;

namespace VeltaZa.Scene.Debugging
{
    public class SceneDebugger : IResource
    {
        private const int MAX_CONSOLE_LINES = 10;

        /// <summary>
        /// Newest entry in the last slot; Enter shifts everything up and drops the oldest. Unused
        /// slots stay null and are drawn as a bare "&gt; ".
        /// </summary>
        private readonly string[] m_consoleTextLines = new string[MAX_CONSOLE_LINES];
        private readonly StringBuilder m_consoleInputText = new StringBuilder();

        private readonly TextConsole m_textConsole;
        private GraphicsDeviceManager m_graphicsDeviceManager;
        private SceneDebuggerCommandsContainer m_commandsContainer;

        /// <summary>
        /// History cursor. Enter sets it one past the end, so the next Up wraps it to slot 9, the
        /// newest command.
        /// </summary>
        private int m_previousCommandIndex = MAX_CONSOLE_LINES - 1;
        private readonly Float4 m_colorDeviceInformation = Float4.FromArgb(System.Drawing.Color.Yellow.ToArgb());
        private readonly Float4 m_colorFps = Float4.FromArgb(System.Drawing.Color.OrangeRed.ToArgb());
        private readonly Float4 m_colorPolygonsCount = Float4.FromArgb(System.Drawing.Color.BlueViolet.ToArgb());
        private readonly Float4 m_colorAdditionalInfo = Float4.FromArgb(System.Drawing.Color.Chocolate.ToArgb());

        /// <summary>
        /// Counts only frames drawn while Enabled is set, because it is incremented after that
        /// check.
        /// </summary>
        private int m_framesRendered;
        /// <summary>
        /// The digit shortcut that the keypad operator keys act on; the list of shortcuts marks it
        /// with "&gt;&gt;&gt; ".
        /// </summary>
        private char m_selectedNumericShortcut = '0';

        public SceneDebugger(ControlAdapter controlAdapter)
        {
            ControlAdapter = controlAdapter;
            m_textConsole = new TextConsole();
            Options = new SceneDebuggerOptions
                      {
                          ShowDeviceInfo = true,
                          ShowFps = true,
                          ShowPolygonsCount = true
                      };
            m_commandsContainer = new SceneDebuggerCommandsContainer(ControlAdapter);
        }

        public bool Enabled { get; set; }
        public SceneDebuggerOptions Options { get; private set; }
        public ControlAdapter ControlAdapter { get; private set; }

        public void OnRender()
        {
            if (!Enabled)
                return;

            m_framesRendered++;
            m_textConsole.Location = new System.Drawing.Point(0, 0);

            // The finally block pairs every Begin with End, including the early return when the
            // console is shown.
            try
            {
                m_textConsole.Begin();

                if (Options.ShowConsole)
                {
                    foreach (string line in m_consoleTextLines)
                    {
                        m_textConsole.WriteLine(string.Format("> {0}", line));
                    }

                    m_textConsole.WriteLine("> " + m_consoleInputText + "_");
                    // The console view replaces the statistics and the shortcut list for this
                    // frame.
                    return;
                }

                if (Options.ShowDeviceInfo)
                {
                    m_textConsole.ForegroundColor = m_colorDeviceInformation;
                    // m_graphicsDeviceManager is set only in Initialize.
                    m_textConsole.WriteLine("Device Information:" + m_graphicsDeviceManager.DeviceInformation);
                    m_textConsole.WriteLine("Device Statistics:" + m_graphicsDeviceManager.DeviceStatistics);
                    m_textConsole.WriteLine();
                }

                if (Options.ShowFps)
                {
                    m_textConsole.ForegroundColor = m_colorFps;
                    m_textConsole.WriteLine("FPS:" + (int)PritezaEngine.Instance.Time.FramesPerSecond);
                    m_textConsole.WriteLine();
                }

                if (Options.ShowPolygonsCount)
                {
                    m_textConsole.ForegroundColor = m_colorPolygonsCount;
                    m_textConsole.WriteLine("Total Frames Rendered:" + m_framesRendered);
                    m_textConsole.WriteLine("Actual Drawn Polygons:" + ControlAdapter.SceneGraph.ActualDrawedPolygons);
                    m_textConsole.WriteLine("Total Drawn Polygons:" + ControlAdapter.SceneGraph.TotalDrawedPolygons);
                    m_textConsole.WriteLine();
                }

                m_textConsole.ForegroundColor = m_colorAdditionalInfo;
                if (m_commandsContainer.Shortcuts.Count > 0)
                {
                    m_textConsole.WriteLine("Shortcuts:");
                    // The shortcuts are copied and sorted by key so they are listed in the same
                    // order on every frame.
                    var commands = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<char, SceneDebuggerCommand>>(m_commandsContainer.Shortcuts);
                    commands.Sort((a, b) => string.Compare(a.Key.ToString(), b.Key.ToString()));
                    foreach (var command in commands)
                    {
                        m_textConsole.WriteLine(string.Format("    {0}({1}) {2}", m_selectedNumericShortcut == command.Key ? ">>> " : string.Empty, command.Key, command.Value.Description));
                    }
                    m_textConsole.WriteLine();
                }
            }
            finally
            {
                m_textConsole.End();
            }
        }

        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;

            m_textConsole.Initialize(m_graphicsDeviceManager);
            m_commandsContainer.InitializeCommands();
        }

        public void OnLoadContent()
        {
            m_textConsole.OnLoadContent();
        }

        public void OnUnloadContent()
        {
            m_textConsole.OnUnloadContent();
        }

        /// <summary>
        /// Выполняет освобождение, высвобождение или сброс неуправляемых ресурсов.
        /// </summary>
        public void Dispose()
        {
            m_textConsole.Dispose();
        }

        /// <summary>
        /// Returns true when the key was consumed. keyData is read as a Keys value and, if no case
        /// returns, as a character code.
        /// </summary>
        public bool ProcessKey(int keyData, bool control, bool alt, bool shift)
        {
            switch ((Keys)keyData)
            {
                case Keys.Back:
                    if (Options.ShowConsole)
                    {
                        if (m_consoleInputText.Length > 0)
                            m_consoleInputText.Remove(m_consoleInputText.Length - 1, 1);
                        return true;
                    }
                    return false;

                case Keys.ShiftKey:
                    if (Options.ShowConsole)
                    {
                        m_consoleInputText.Append("_");
                        return true;
                    }
                    return false;

                case Keys.Enter:
                    if (Options.ShowConsole)
                    {
                        for (int i = 0; i < MAX_CONSOLE_LINES - 1; i++)
                        {
                            m_consoleTextLines[i] = m_consoleTextLines[i + 1];
                        }

                        var command = m_consoleInputText.ToString();
                        m_consoleTextLines[MAX_CONSOLE_LINES - 1] = command;
                        m_consoleInputText.Clear();
                        m_previousCommandIndex = MAX_CONSOLE_LINES;

                        m_commandsContainer.Execute(command);
                        return true;
                    }
                    return false;

                case Keys.Up:
                    if (Options.ShowConsole)
                    {
                        // Up moves back through the history and wraps from slot 0 to slot 9; a
                        // blank or null slot leaves the input line empty.
                        m_previousCommandIndex = m_previousCommandIndex <= 0 ? MAX_CONSOLE_LINES - 1 : m_previousCommandIndex - 1;
                        var command = m_consoleTextLines[m_previousCommandIndex];

                        m_consoleInputText.Clear();
                        if (!string.IsNullOrWhiteSpace(command))
                        {
                            m_consoleInputText.Append(command);
                        }
                        return true;
                    }
                    return false;

                case Keys.Down:
                    if (Options.ShowConsole)
                    {
                        // Down moves forward and wraps from slot 9 to slot 0.
                        m_previousCommandIndex = m_previousCommandIndex >= MAX_CONSOLE_LINES - 1 ? 0 : m_previousCommandIndex + 1;
                        var command = m_consoleTextLines[m_previousCommandIndex];

                        m_consoleInputText.Clear();
                        if (!string.IsNullOrWhiteSpace(command))
                        {
                            m_consoleInputText.Append(command);
                        }
                        return true;
                    }
                    return false;

                case Keys.Multiply:
                    SceneDebuggerCommand mulCommand;
                    // Operator keys work whether or not the console is shown; if no shortcut is
                    // selected, break passes the key on to the character handling below.
                    if (m_commandsContainer.Shortcuts.TryGetValue(m_selectedNumericShortcut, out mulCommand))
                    {
                        return mulCommand.Execute(mulCommand.Name + " *");
                    }
                    break;

                case Keys.Add:
                    SceneDebuggerCommand sumCommand;
                    if (m_commandsContainer.Shortcuts.TryGetValue(m_selectedNumericShortcut, out sumCommand))
                    {
                        return sumCommand.Execute(sumCommand.Name + " +");
                    }
                    break;

                case Keys.Subtract:
                    SceneDebuggerCommand substractCommand;
                    if (m_commandsContainer.Shortcuts.TryGetValue(m_selectedNumericShortcut, out substractCommand))
                    {
                        return substractCommand.Execute(substractCommand.Name + " -");
                    }
                    break;

                case Keys.Divide:
                    SceneDebuggerCommand divCommand;
                    if (m_commandsContainer.Shortcuts.TryGetValue(m_selectedNumericShortcut, out divCommand))
                    {
                        return divCommand.Execute(divCommand.Name + " /");
                    }
                    break;

                case Keys.Oemtilde://`
                    // Backtick toggles the console unless Ctrl is held, and it is consumed either
                    // way.
                    if (!control)
                        Options.ShowConsole = !Options.ShowConsole;
                    return true;
            }

            // Keys codes for letters and the top-row digits match the upper-case ASCII letters and
            // '0' to '9', so typed console text comes out upper case.
            var key = (char)keyData;
            if (Options.ShowConsole)
            {
                if (char.IsLetterOrDigit(key) || char.IsWhiteSpace(key))
                {
                    m_consoleInputText.Append(key);
                }
                // While the console is shown, every remaining key is consumed, even if it is not
                // appended.
                return true;
            }

            SceneDebuggerCommand shortcutCommand;
            if (m_commandsContainer.Shortcuts.TryGetValue(key, out shortcutCommand))
            {
                // Digit shortcuts are only selected here; the keypad operators then run them.
                // Other shortcuts run at once with their bare name.
                if (char.IsDigit(key))
                {
                    m_selectedNumericShortcut = key;
                }
                else
                {
                    shortcutCommand.Execute(shortcutCommand.Name);
                }
                return true;
            }

            return false;
        }
    }
}
