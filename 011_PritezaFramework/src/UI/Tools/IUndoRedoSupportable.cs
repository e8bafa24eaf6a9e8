/*
 * Undo/redo stack contract: undo and redo with availability checks and descriptions, clearing the
 * stack, and recording IToolState actions.
 */
namespace Priteza.Framework.UI.Tools
{
    public interface IUndoRedoSupportable
    {
        void Undo();
        bool CanUndo();
        string GetUndoDescription();
        
        void Redo();
        bool CanRedo();
        string GetRedoDescription();
        
        void ClearStack();

        void StorePerformedAction(IToolState state);
    }
}
