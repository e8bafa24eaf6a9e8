namespace Priteza.Framework.Command
{
	/// <summary>
	/// Reverses a command. Running it restores the earlier state and returns the original
	/// command, which redoes the change when run again.
	/// </summary>
	public abstract class UndoCommand : Command
	{
		private readonly Command command;

		/// <summary>
		/// An undo with no command to hand back: running it reverses the change and records no
		/// redo.
		/// </summary>
		protected UndoCommand()
			: this(null)
		{
		}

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

		/// <summary>
		/// Restores the earlier state. Undo commands that do their work in DoCommand leave it
		/// empty.
		/// </summary>
		protected virtual void DoUndo()
		{
		}

		protected override Command DoCommand()
		{
			return RunWrappedCommand();
		}

		/// <summary>
		/// The command this one reverses, which redoes the change; DoNothing when there is none.
		/// </summary>
		protected Command GetRedoCommand()
		{
			return command ?? DoNothing;
		}

		/// <summary>
		/// The undo step of this class: runs DoUndo and hands back the wrapped command as the
		/// redo. Overrides of DoCommand end with it after their own restoring.
		/// </summary>
		protected Command RunWrappedCommand()
		{
			DoUndo();
			return GetRedoCommand();
		}

		/// <summary>
		/// GetRedoCommand under the hashed name some callers use.
		/// </summary>
		protected Command __n088a59980ed98694be5dd180()
		{
			return GetRedoCommand();
		}
	}
}
