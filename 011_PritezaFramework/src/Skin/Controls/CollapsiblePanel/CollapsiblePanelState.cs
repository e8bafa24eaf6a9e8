namespace Priteza.Framework.Skin.Controls.CollapsiblePanel
{
    /// <summary>
    /// State of expandable panel.
    /// </summary>
    public enum CollapsiblePanelState
    {
        /// <summary>
        /// Expanded is 0 and therefore the default.
        /// </summary>
        Expanded,
        Collapsed
    }
}
