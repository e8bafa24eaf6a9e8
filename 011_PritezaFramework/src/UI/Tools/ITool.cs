/*
 * Tool contract. It covers accepting or aborting the tool, an auto-capture switch, and undo/redo
 * through an IUndoRedoSupportable. It also has flags for handling drag-drop and the Delete key
 * itself, and sets up drag data from DragEventArgs.
 */
using System.Windows.Forms;

namespace Priteza.Framework.UI.Tools
{
    public interface ITool
    {
        string InternalDescription { get; }

        void AcceptTool();
        void AbortTool();
        void SetAutoCapture(bool capture);

        bool AbleToUndoRedo { get; }
        IUndoRedoSupportable UndoRedoManager { get; }

        bool CustomDragDropProcessing { get; }
        bool HandlesDeleteKeyItself { get; }

        void InitializeDragDropData(object sender, DragEventArgs dragEventArgs);
    }
}
