namespace Priteza.MiroTo.BasketBrowser
{
    /// <summary>
    /// Implemented by helper panels so the browser can refresh their controls.
    /// </summary>
    interface ISideBrowserHelperPanel
    {
        /// <summary>
        /// Update all controls on panel
        /// </summary>
        void UpdateControls();
    }
}
