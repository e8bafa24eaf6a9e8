using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Priteza.JALRILIO.Tools;

namespace Priteza.JALRILIO.Scene
{
    /// <summary>
    /// A <see cref="SceneEntity"/> representing an in-scene debug console.
    /// </summary>
    public sealed class ConsoleInputProcessor : IInputProcessable
    {
        #region Private Methods

        /// <summary>
        /// Any of these as the only argument replaces the parameters with the command's description
        /// text.
        /// </summary>
        private const String SHOW_DESCRIPTION_ARGUMENT1 = "/?";
        private const String SHOW_DESCRIPTION_ARGUMENT2 = "-h";
        private const String SHOW_DESCRIPTION_ARGUMENT3 = "--h";

        /// <summary>
        /// Method that splits the console input into command and following parameter strings.
        /// Allows the parameter to be set into <b>" "</b> 
        /// </summary>
        private static String[] SplitMessage(String message)
        {
            // Adding support of "" in strings. So it is possible to write
            // e.g. BSP_GetNumPlayerStats "/server" and it results in two parameters "BSP_GetNumPlayerStats" and "/server"
            int posAfterspaceQuot = message.IndexOf(" \"", StringComparison.InvariantCulture);
            // Handles only the first space-then-quote; the rest goes through recursion on the
            // remainder.
            if (posAfterspaceQuot >= 0)
            {
                int posClosingQuot = message.IndexOf("\"", posAfterspaceQuot + 2, StringComparison.InvariantCulture);
                // A closing quote counts only at the end of the input or before a space; otherwise
                // the plain split below is used.
                if (posClosingQuot >= 0 && (posClosingQuot + 1 == message.Length || message[posClosingQuot + 1] == ' '))
                {
                    // found
                    String[] m1 = posAfterspaceQuot > 0 ? message.Substring(0, posAfterspaceQuot).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new String[0];
                    // Text after the quoted part is split the same way, so several quoted
                    // arguments work. Example: a "b c" "d" splits into a, b c, d.
                    String[] m2 = SplitMessage(message.Substring(posClosingQuot + 1));

                    String[] m = new String[m1.Length + 1 + m2.Length];
                    for (int i = 0; i < m1.Length; ++i)
                    {
                        m[i] = m1[i];
                    }
                    // Skips the space and the opening quote and keeps the inner text as it is,
                    // even if empty.
                    m[m1.Length] = message.Substring(posAfterspaceQuot + 2, posClosingQuot - posAfterspaceQuot - 2);
                    for (int i = 0; i < m2.Length; ++i)
                    {
                        m[i + m1.Length + 1] = m2[i];
                    }
                    return m;
                }
            }

            // Repeated spaces produce no empty entries.
            return message.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }
        #endregion

        /// <summary>
        /// Gets the commands this inputprocessor can handle.
        /// </summary>
        public IEnumerable<ConsoleCommand> Commands => m_commands.Values;

        /// <summary>
        /// Gets the history of this console.
        /// </summary>
        public StringBuilder History { get; }

        /// <summary>
        /// Gets the message to this console.
        /// </summary>
        public StringBuilder Message { get; }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConsoleInputProcessor"/> class.
        /// </summary>
        public ConsoleInputProcessor()
        {
            History = new StringBuilder();
            Message = new StringBuilder();
            m_commands = new SortedDictionary<String, ConsoleCommand>();

            HelpConsoleCommand helpConsoleCommand = new HelpConsoleCommand(this);
            // Registered through the dictionary, so a later RegisterCommand with the same name
            // throws.
            m_commands[helpConsoleCommand.Name] = helpConsoleCommand;
        }
        #endregion

        #region IInputProcessable Implementation

        /// <summary>Invoked when the application notifies this instance that a keyboard event has taken place.</summary>
        /// <param name="keyCode">The code associated with the key press.</param>
        /// <param name="keyChar">The char representation of the <paramref name="keyCode" /> parameter.</param>
        /// <param name="control">A <see cref="bool" /> indicating whether or not the control key is pressed down.</param>
        /// <param name="alt">A <see cref="bool" /> indicating whether or not the alt key is pressed down.</param>
        /// <param name="shift">A <see cref="bool" /> indicating whether or not the shift key is pressed down.</param>
        /// <returns><b>true</b> if the event was processed, <b>false</b> otherwise.</returns>

        public bool ProcessKeyPressed(Int32 keyCode, Char keyChar, Boolean control, Boolean alt, Boolean shift)
        {
            // Any key press other than the history keys resets the history cursor to -1 first.
            if (!KeyCodeUtil.IsUp(keyCode) && !KeyCodeUtil.IsDown(keyCode))
                m_moveHistoryIndex = -1;
            var autoCompleting = false;
            try
            {
                if (KeyCodeUtil.IsTab(keyCode))
                {
                    autoCompleting = true;
                    AutoComplete();
                    return true;
                }
                // This key deletes the last character.
                if (KeyCodeUtil.IsOemBackslash(keyCode))
                {
                    if (Message.Length > 0)
                    {
                        Message.Remove(Message.Length - 1, 1);
                    }
                    return true;
                }
                if (KeyCodeUtil.IsEnter(keyCode))
                {
                    ExecuteMessage();
                    return true;
                }
                if (KeyCodeUtil.IsUp(keyCode))
                {
                    MoveHistoryUp();
                    return true;
                }
                if (KeyCodeUtil.IsDown(keyCode))
                {
                    MoveHistoryDown();
                    return true;
                }
                // Printable characters and the spacebar are appended; other keys are left
                // unhandled.
                if (!String.IsNullOrWhiteSpace(keyChar.ToString()) || KeyCodeUtil.IsSpacebar(keyCode))
                {
                    Message.Append(keyChar);
                    return true;
                }
                return false;
            }
            finally
            {
                // Kept in finally so that every return path updates the autocomplete state; only
                // Tab keeps the base prefix.
                if (autoCompleting)
                {
                    m_lastWasAutoComplete = true;
                }
                else
                {
                    m_lastWasAutoComplete = false;
                    // Any non-Tab key ends the cycle, so the next Tab takes a fresh prefix.
                    m_autoCompleteBase = string.Empty;
                }
            }
        }

        /// <summary>
        /// Invoked when the application notifies this instance that a mouse move event has taken place.
        /// </summary>

        public bool ProcessMouseMove(Int32 x, Int32 y)
        {
            return false;
        }

        /// <summary>
        /// Invoked when the application notifies this instance that a mouse down event has taken place.
        /// </summary>

        public bool ProcessMouseDown(Int32 x, Int32 y)
        {
            return false;
        }

        /// <summary>
        /// Invoked when the application notifies this instance that a mouse up event has taken place.
        /// </summary>

        public bool ProcessMouseUp(Int32 x, Int32 y)
        {
            return false;
        }

        /// <summary>
        /// Invoked when the application notifies this instance that a mouse click event has taken place.
        /// </summary>

        public bool ProcessMouseClick(Int32 x, Int32 y)
        {
            return false;
        }

        /// <summary>
        /// Invoked when the application notifies this instance that a mouse down event has taken place.
        /// </summary>

        public bool ProcessMouseDoubleClick(Int32 x, Int32 y)
        {
            return false;
        }

        /// <summary>
        /// Invoked when the application notifies this instance that a mouse down event has taken place.
        /// </summary>

        public bool ProcessMouseDoubleClick(Int32 x, Int32 y, Int32 delta)
        {
            return false;
        }
        #endregion

        #region Private Methods

        private List<String> m_inputHistory = new List<String>();
        private String m_autoCompleteBase = String.Empty;

        /// <summary>
        /// Method that completes the current input to the next command name matching it.
        /// </summary>
        private void AutoComplete()
        {
            var str = Message.ToString();
            // Completion stops once the input contains a space, so parameters are never completed.
            if (str.IndexOf(' ') < 0)
            {
                // Only autocomplete commands, not parameters.
                if (!m_lastWasAutoComplete)
                    m_autoCompleteBase = str;
                var commands = new String[m_commands.Keys.Count];
                m_commands.Keys.CopyTo(commands, 0);
                // IndexOf returns -1 when the text is not an exact name, so the search starts at
                // index 0.
                int index = Array.IndexOf(commands, str) + 1;
                if (index >= commands.Length)
                    index = 0;
                // Keys are sorted, so repeated Tabs walk the matches in ordinal order and wrap
                // around to the first.
                if (commands[index].StartsWith(m_autoCompleteBase))
                {
                    Message.Clear();
                    Message.Append(commands[index]);
                }
                else
                {
                    // When no match follows, the search starts over from the first command; with
                    // no match at all the input is left unchanged.
                    index = 0;
                    for (; index < commands.Length; index++)
                    {
                        if (commands[index].StartsWith(m_autoCompleteBase))
                        {
                            Message.Clear();
                            Message.Append(commands[index]);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method that calls the inserted commands.
        /// </summary>
        private void ExecuteMessage()
        {
            // handle command

            ConsoleCommand command;
            String[] parameters;
            // Lookup lowercases the first word, so commands are only found when they are
            // registered under lowercase names.
            ParseMessage(out command, out parameters);

            String result;
            if (command != null)
            {
                if (!command.Execute(parameters, out result))
                    result = "Unable to execute command: parameters are not valid.";
            }
            else
            {
                result = "Unable to execute command: specified command was not found.\nUse 'help' to display all available commands.";
            }

            //handle data
            var command_message = Message.ToString();

            // update console history
            History.AppendLine(command_message);
            // Every entered line is kept in history, including failed and empty ones.
            m_inputHistory.Add(command_message);

            // update console messages
            if (!string.IsNullOrWhiteSpace(result))
                History.AppendLine(result);

            // prepare console for next command
            Message.Clear();
        }

        //Parses "command_message" string into command and parameter substrings.
        //Recognizes if user called a command description.
        private void ParseMessage(out ConsoleCommand command, out string[] parameters)
        {
            command = null;
            parameters = null;
            if (Message.Length > 0)
            {
                var str = Message.ToString();
                // split message
                var parts = SplitMessage(str);
                // A null command from an unknown name or empty input leads to the "not found"
                // message.
                if (parts.Length > 0 && m_commands.TryGetValue(parts[0].ToLower(), out command))
                {
                    if (parts.Length == 2 && 
                        (parts[1] == SHOW_DESCRIPTION_ARGUMENT1 ||
                        parts[1] == SHOW_DESCRIPTION_ARGUMENT2 ||
                        parts[1] == SHOW_DESCRIPTION_ARGUMENT3))
                    {
                        // wants description
                        parameters = new[] { command.Description };
                    }
                    else
                    {
                        // Parameters exclude the command name; a bare command gets an empty array,
                        // not null.
                        parameters = new string[parts.Length - 1];
                        for (int i = 1; i < parts.Length; i++)
                        {
                            parameters[i - 1] = parts[i];
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Method that registers a command.
        /// </summary>
        /// <param name="command">A reference to a <see cref="ConsoleCommand"/> created in the application.</param>
        public void RegisterCommand(ConsoleCommand command)
        {
            // Name matching here is case-sensitive, unlike the lowercased lookup in ParseMessage.
            if (m_commands.ContainsKey(command.Name))
                throw new ArgumentException("ConsoleCommand with same name already exists", "command");

            m_commands.Add(command.Name, command);
        }

        //Lists the commands (from top to bottom) that one has inserted when shift+down arrow key is preesed.
        private void MoveHistoryDown()
        {
            // After any non-history key press the cursor is -1, so the first Down shows the
            // newest entry.
            if (m_inputHistory.Count > 0)
            {
                m_moveHistoryIndex++;
                // The cursor moves two steps unless it would go past the end, where it is clamped
                // to the last entry.
                if (m_moveHistoryIndex == 0 || m_moveHistoryIndex + 1 > m_inputHistory.Count - 1)
                {
                    m_moveHistoryIndex = m_inputHistory.Count - 1;
                }
                else
                {
                    m_moveHistoryIndex++;
                }
                Message.Clear();
                Message.Append(m_inputHistory[m_moveHistoryIndex]);
            }
        }

        //Lists the commands (from bottom to top) that one has inserted when shift+arrow key up is pressed.
        private void MoveHistoryUp()
        {
            if (m_inputHistory.Count > 0)
            {
                // From the reset value of -1, Up moves to -2, which is read as "start at the
                // newest entry".
                m_moveHistoryIndex--;
                if (m_moveHistoryIndex <= -2)
                {
                    m_moveHistoryIndex = m_inputHistory.Count - 1;
                }
                // Clamps to the first entry.
                if (m_moveHistoryIndex == -1)
                {
                    m_moveHistoryIndex = 0;
                }
                Message.Clear();
                Message.Append(m_inputHistory[m_moveHistoryIndex]);
            }
        }

        #region Fields

        //Tells if the last message inserted was an auto-complete message.
        private Boolean m_lastWasAutoComplete;
        /// <summary>
        /// -1 means not browsing history.
        /// </summary>
        private int m_moveHistoryIndex = -1;
        private readonly SortedDictionary<String, ConsoleCommand> m_commands;

        #endregion
    }
}
