using Priteza.Framework.UI.Tools;

namespace Priteza.MiroTo.NavigationViews
{
    /// <summary>
    /// Default tool of the mini-maps that select nothing: it takes no action on clicks, so the
    /// navigation view's own hand panning handles the mouse. It never starts an edit tool.
    /// </summary>
    public class FreeTool : Tool
    {
        /// <summary>
        /// The DefaultToolManager that receives the tool binds it to its view.
        /// </summary>
        public FreeTool() : base(null)
        {
        }
    }
}
