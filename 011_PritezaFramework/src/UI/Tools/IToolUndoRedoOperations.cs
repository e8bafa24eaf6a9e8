/*
 * Tool-side undo/redo: a capability flag, restoring a given IToolState, and storing the current
 * state with a description.
 */
namespace Priteza.Framework.UI.Tools
{
    public interface IToolUndoRedoOperations
    {
        bool AbleToUndoRedo { get; }
        
        void SetToolStateAsCurrent(IToolState state);
        
        void StoreState(string description);
    }
}
