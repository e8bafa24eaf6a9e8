namespace Priteza.Framework.Command
{
	/// <summary>
	/// Reverses a command. Running it restores the earlier state and returns the original
	/// command, which redoes the change when run again.
	/// </summary>
	public abstract class UndoCommand : Command
	{
		private readonly Command command;

		protected UndoCommand(Command command)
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

		protected abstract void DoUndo();

		protected override Command DoCommand()
		{
			DoUndo();
			return command;
		}
	}
}
