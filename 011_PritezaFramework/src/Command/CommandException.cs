using System;

namespace Priteza.Framework.Command
{
	/// <summary>
	/// Thrown by a command that cannot run because something it needs is missing, for example no
	/// skirting is selected. Command.Invoke with message boxes reports it to the user.
	/// </summary>
	public class CommandException : Exception
	{
		public CommandException(string message)
			: base(message)
		{
		}
	}
}
