using System;

namespace Priteza.Framework.Command
{
	/// <summary>
	/// A change of the document that knows how to reverse itself: running it returns the command
	/// that undoes it. Commands run through Processor to join the undo history, or alone through
	/// RunInternal/InvokeWithUndo when a caller collects the undo itself.
	/// </summary>
	public abstract class Command
	{
		private static readonly CommandProcessor processor = new CommandProcessor();

		/// <summary>
		/// Returned by a command that changed nothing; the processor records no step for it.
		/// </summary>
		public static readonly Command DoNothing = new NothingCommand();

		private string description = string.Empty;

		protected Command()
		{
			Considerable = true;
		}

		protected Command(string description)
			: this()
		{
			this.description = description;
		}

		/// <summary>
		/// The application-wide processor holding the undo and redo history.
		/// </summary>
		public static CommandProcessor Processor
		{
			get { return processor; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// False for commands that do not change the document, such as selection; those are run
		/// but not recorded as undo steps.
		/// </summary>
		public bool Considerable { get; set; }

		/// <summary>
		/// Performs the change and returns the command that reverses it, or DoNothing.
		/// </summary>
		protected abstract Command DoCommand();

		/// <summary>
		/// Runs the command without the processor and returns its undo command.
		/// </summary>
		public Command RunInternal()
		{
			return DoCommand();
		}

		/// <summary>
		/// Runs the command through the processor, so it becomes an undo step.
		/// </summary>
		public void Invoke(bool update)
		{
			Processor.Do(this, update);
		}

		/// <summary>
		/// Runs the command outside the history and hands its undo command to the caller, who
		/// usually adds it to a cumulative undo.
		/// </summary>
		public Command InvokeWithUndo(bool update)
		{
			Command undo = RunInternal();
			if (update)
			{
				CommandProcessor.PerformUpdate();
			}
			return undo;
		}

		public override string ToString()
		{
			return description;
		}

		private sealed class NothingCommand : Command
		{
			public NothingCommand()
				: base(string.Empty)
			{
				Considerable = false;
			}

			protected override Command DoCommand()
			{
				return this;
			}
		}
	}
}
