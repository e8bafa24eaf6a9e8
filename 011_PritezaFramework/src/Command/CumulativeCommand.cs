using System.Collections.Generic;

namespace Priteza.Framework.Command
{
	/// <summary>
	/// Runs its commands in list order as one undo step. Add appends a command, Insert puts it
	/// first. The undo holds the undo of every part, the last part's first.
	/// </summary>
	public class CumulativeCommand : Command
	{
		private readonly List<Command> commands = new List<Command>();

		public CumulativeCommand(string description)
			: base(description)
		{
		}

		public List<Command> Commands
		{
			get { return commands; }
		}

		public void Add(Command command)
		{
			if (command != null && command != DoNothing)
			{
				commands.Add(command);
			}
		}

		public void Insert(Command command)
		{
			if (command != null && command != DoNothing)
			{
				commands.Insert(0, command);
			}
		}

		protected override Command DoCommand()
		{
			UndoCumulativeCommand undo = new UndoCumulativeCommand(this);
			foreach (Command command in commands.ToArray())
			{
				undo.Insert(command.RunInternal());
			}
			if (undo.Commands.Count == 0)
			{
				return DoNothing;
			}
			return undo;
		}
	}
}
