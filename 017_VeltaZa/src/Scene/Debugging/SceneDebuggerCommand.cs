/*
 * Wraps a named debugger command as two delegates: one builds its help text when asked, and one
 * runs it on the full command string and reports success.
 */
using System;

namespace VeltaZa.Scene.Debugging
{
	public class SceneDebuggerCommand
	{
		private readonly Func<string, bool> m_executionFunction;
		private readonly Func<string> m_descriptionFunction;

		public string Name { get; private set; }

		public string Description
		{
			get
			{
				// The delegate runs on every read, so the text shows the state at that moment.
				return m_descriptionFunction();
			}
		}

		public SceneDebuggerCommand(string name, Func<string> descriptionFunction, Func<string, bool> executionFunction)
		{
			Name = name;
			m_descriptionFunction = descriptionFunction;
			m_executionFunction = executionFunction;
		}

		public bool Execute(string commandString)
		{
			return m_executionFunction(commandString);
		}
	}
}
