using System;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;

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

		/// <summary>
		/// What a command returns when its change cannot be undone; the same marker as DoNothing,
		/// so no undo step is recorded for it.
		/// </summary>
		public static readonly Command NoUndo = DoNothing;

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
		/// Runs the command and refreshes the views. With withUndo it runs through the processor
		/// and becomes an undo step; without, its undo is dropped. With showMessageBoxes a failure
		/// is reported and shown to the user instead of being thrown.
		/// </summary>
		public void Invoke(bool withUndo = true, bool showMessageBoxes = false)
		{
			try
			{
				if (withUndo)
				{
					Processor.Do(this, true);
				}
				else
				{
					RunInternal();
					CommandProcessor.PerformUpdate();
				}
			}
			catch (Exception ex) when (showMessageBoxes)
			{
				ErrorManager.Report("Command::Invoke " + description, ex);
				PritezaMessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Runs the command outside the history and hands its undo command to the caller, who
		/// usually adds it to a cumulative undo. With value the views are refreshed afterwards.
		/// </summary>
		public Command InvokeWithUndo(bool value = true)
		{
			Command undo = RunInternal();
			if (value)
			{
				CommandProcessor.PerformUpdate();
			}
			return undo;
		}

		/// <summary>
		/// InvokeWithUndo(bool) for callers that name the refresh flag withAnnulation.
		/// </summary>
		public Command InvokeWithUndo(bool? withAnnulation)
		{
			return InvokeWithUndo(withAnnulation ?? true);
		}

		/// <summary>
		/// Runs the command alone: no undo step is kept and the views are not refreshed, as for a
		/// step inside another command.
		/// </summary>
		public void BlankInvoke()
		{
			RunInternal();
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
