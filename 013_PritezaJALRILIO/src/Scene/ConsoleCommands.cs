/*
 * Console commands take the argument array and return success plus an optional response text.
 * ConsoleVariable runs in three steps: parse the arguments, validate the value, then call
 * OnExecute. Only OnExecute produces a message, and a failure at either earlier step returns false
 * with a null response. ConsoleVariableInt parses exactly one integer and accepts any int.
 * HelpConsoleCommand lists the name and description of each command its ConsoleInputProcessor
 * holds. Command names are checked once, in the ConsoleCommand constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace Priteza.JALRILIO.Scene
{
    public abstract class ConsoleVariable<T> : ConsoleCommand
    {
        protected abstract bool TryParseValueFromArguments(string[] arguments, out T value);

        protected abstract bool ValidateValue(T value);

        protected abstract string OnExecute(T value);


        /// <summary>
        /// Execute never writes Value. OnExecute receives the parsed value and decides whether to
        /// store it.
        /// </summary>
        public virtual T Value { get; set; }

        protected ConsoleVariable(string name, string description) : base(name, description) {}


        public override bool Execute(string[] arguments, out string responseMessage)
        {
            T value;
            if (TryParseValueFromArguments(arguments, out value))
            {
                if (ValidateValue(value))
                {
                    responseMessage = OnExecute(value);
                    return true;
                }
                responseMessage = null;
                return false;
            }
            responseMessage = null;
            return false;
        }
    }

    public abstract class ConsoleCommand
    {
        public abstract bool Execute(string[] arguments, out string responseMessage);

        public string Name { get;}
        public string Description { get;}

        protected ConsoleCommand(string name, string description)
        {
            // A null, empty or all-whitespace name throws, and so does any name containing a space
            // character: "r_fov" passes, "r fov" throws.
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("name cannot be null or white space!", "name");
            if (name.Contains(" ")) throw new ArgumentException("Invalid command name. White spaces are not allowed.");
            Name = name;
            Description = description;
        }
    }

    public abstract class ConsoleVariableInt : ConsoleVariable<int>
    {
        protected ConsoleVariableInt(string name, string description) : base(name, description) { }

        protected override bool ValidateValue(int value)
        {
            return true;
        }

        protected override bool TryParseValueFromArguments(string[] arguments, out int value)
        {
            // Exactly one argument is required. {"5"} yields 5, while {} or {"5", "6"} fail even
            // though each part is a number.
            if (arguments.Length == 1 && int.TryParse(arguments[0], out value))
            {
                return true;
            }
            // The out value must be assigned on failure as well. Execute stops when this returns
            // false, so the 0 is never used.
            value = default(int);
            return false;
        }
    }

    public class HelpConsoleCommand : ConsoleCommand
    {
        private readonly ConsoleInputProcessor m_processor;

        public HelpConsoleCommand(ConsoleInputProcessor processor) : base("help", "List all available commands with description how to use") { m_processor = processor; }

        public override bool Execute(string[] arguments, out string responseMessage)
        {
            // Any argument makes help fail with a null response; only a bare "help" produces the
            // list.
            if (arguments.Length == 0)
            {
                var result = new StringBuilder();
                foreach (var command in m_processor.Commands)
                {
                    // Each command gives one line: its name, a tab, its description, then '\n', in
                    // the order the processor enumerates them.
                    result.Append(command.Name);
                    result.Append("\t");
                    result.Append(command.Description);
                    result.Append("\n");
                }
                responseMessage = result.ToString();
                return true;
            }
            responseMessage = null;
            return false;
        }
    }
}
