namespace Priteza.Framework.Command
{
	/// <summary>
	/// The undo of a cumulative change: a cumulative command made of undo commands, named after
	/// the command it reverses.
	/// </summary>
	public class UndoCumulativeCommand : CumulativeCommand
	{
		private readonly Command command;

		public UndoCumulativeCommand(Command command)
			: base(command == null ? string.Empty : command.Description)
		{
			this.command = command;
			if (command != null)
			{
				Considerable = command.Considerable;
			}
		}

		/// <summary>
		/// The command this one reverses.
		/// </summary>
		public Command Command
		{
			get { return command; }
		}
	}
}
