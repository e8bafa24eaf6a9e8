using System.Collections.Generic;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.Command
{
	/// <summary>
	/// What the command processor is doing: standing by before its first command, running one,
	/// or done with the last one.
	/// </summary>
	public enum ProcessorState
	{
		StandbyMode,
		ExecutingMode,
		CompletedMode
	}

	/// <summary>
	/// Runs commands and keeps the undo and redo history. Each step is the command returned by
	/// the run before: undoing runs the undo command and keeps what it returns for redo.
	/// </summary>
	public class CommandProcessor
	{
		private readonly Stack<Command> undoStack = new Stack<Command>();
		private readonly Stack<Command> redoStack = new Stack<Command>();

		public ProcessorState State { get; private set; }

		/// <summary>
		/// The undo steps, newest on top; read only to show what Undo would reverse.
		/// </summary>
		public Stack<Command> UndoStack
		{
			get { return undoStack; }
		}

		/// <summary>
		/// The redo steps, newest on top.
		/// </summary>
		public Stack<Command> RedoStack
		{
			get { return redoStack; }
		}

		/// <summary>
		/// Runs the command; when it is considerable and changed something, its undo becomes the
		/// newest step and the redo history is dropped. With update the views are refreshed
		/// right away.
		/// </summary>
		public void Do(Command command, bool update)
		{
			Command undo = Run(command);
			if (command.Considerable && undo != null && undo != Command.DoNothing)
			{
				undoStack.Push(undo);
				redoStack.Clear();
			}
			if (update)
			{
				PerformUpdate();
			}
		}

		public bool CanUndo()
		{
			return undoStack.Count > 0;
		}

		public bool CanRedo()
		{
			return redoStack.Count > 0;
		}

		public void Undo(bool update)
		{
			if (!CanUndo())
			{
				return;
			}
			Command redo = Run(undoStack.Pop());
			if (redo != null && redo != Command.DoNothing)
			{
				redoStack.Push(redo);
			}
			if (update)
			{
				PerformUpdate();
			}
		}

		public void Redo(bool update)
		{
			if (!CanRedo())
			{
				return;
			}
			Command undo = Run(redoStack.Pop());
			if (undo != null && undo != Command.DoNothing)
			{
				undoStack.Push(undo);
			}
			if (update)
			{
				PerformUpdate();
			}
		}

		public void ClearStacks()
		{
			undoStack.Clear();
			redoStack.Clear();
		}

		private Command Run(Command command)
		{
			State = ProcessorState.ExecutingMode;
			try
			{
				return command.RunInternal();
			}
			finally
			{
				State = ProcessorState.CompletedMode;
			}
		}

		internal static void PerformUpdate()
		{
			ChangeManager.PerformUpdate();
		}
	}
}
