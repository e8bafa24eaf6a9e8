/*
 * Linear undo history of tool states, replayed through the tool's SetToolStateAsCurrent. Position
 * is the index of the state now shown.
 */
using System.Collections.Generic;

namespace Priteza.Framework.UI.Tools
{
	/// <summary>
	/// Менменджер для отмены - повторения действий с объектами чертежа
	/// </summary>
	public sealed class UndoRedoManager : IUndoRedoSupportable
	{
		public UndoRedoManager( IToolUndoRedoOperations tool )
		{
			this.Tool = tool;
			// -1 means empty; the first stored state becomes the baseline, which Undo never
			// passes.
			this.Position = -1;
			this.States = new List<IToolState>();
		}

		#region Constants

		//
		// Constants
		//
		const int UndoStackCount = 30;

		#endregion

		#region Properies

		//
		// Properies
		//

		private IToolUndoRedoOperations Tool { get; } 
		private List<IToolState> States { get; } 
		private int Position { get; set; } 

		#endregion

		#region Methods

		//
		// Methods
		//

		public void ClearStack()
		{
			this.States.Clear();
			this.Position = -1;
		}

		/// <summary>
		/// Drops the redo tail, appends, and keeps at most 30 states. Example: 5 states at position
		/// 2 remove indices 3 and 4, then add one, leaving 4 states at position 3. At 31 states the
		/// oldest is removed and position shifts back so it still marks the newest.
		/// </summary>
		public void StorePerformedAction( IToolState state )
		{
			if( this.States.Count > 0 && this.Position < this.States.Count - 1 )
			{
				this.States.RemoveRange( this.Position + 1, this.States.Count - this.Position - 1 );
			}
			this.States.Add( state );
			this.Position++;

			if( this.States.Count > UndoStackCount )
			{
				this.States.RemoveAt( 0 );
				this.Position--;
			}
		}

		public void Undo()
		{
			if( !CanUndo() )
			{
				return;
			}

			// Applies the previous state; example: position 2 applies state 1, then position 1.
			this.Tool.SetToolStateAsCurrent( this.States[ this.Position - 1 ] );
			this.Position--;
			Get.UIManager.InvokeTransformToolChange( this );
		}

		public bool CanUndo()
		{
			return this.Position >= 1 && this.States.Count > 0;
		}

		public string GetUndoDescription()
		{
			if( !CanUndo() )
			{
				return string.Empty;
			}
			// Describes the action that Undo reverts, the state at the current position.
			return this.States[ this.Position ].Description;
		}

		public void Redo()
		{
			if( !CanRedo() )
			{
				return;
			}

			this.Position++;
			this.Tool.SetToolStateAsCurrent( this.States[ this.Position ] );
			Get.UIManager.InvokeTransformToolChange( this );
		}

		public bool CanRedo()
		{
			return this.States.Count > 0 && this.Position < this.States.Count - 1;
		}

		public string GetRedoDescription()
		{
			if( !CanRedo() )
			{
				return string.Empty;
			}
			return this.States[ this.Position + 1 ].Description;
		}

		#endregion
	}
}
