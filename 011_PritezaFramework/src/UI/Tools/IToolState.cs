using Priteza.Datamodel.Architect;

namespace Priteza.Framework.UI.Tools
{
    /// <summary>
    /// A stored tool state with the text shown for undo and redo.
    /// </summary>
    public interface IToolState
    {
        /// <summary>
        /// Text description of undo/redo operation performed by tool.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// State of the tool.
        /// </summary>
        object State { get; }
    }
}
