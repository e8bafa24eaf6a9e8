namespace Priteza.Framework.UI
{
    /// <summary>
    /// Spaced by 10, so new modes can be added in between.
    /// </summary>
    public enum SidePanelWorkModes
    {
        BasketBrowser=0,
        Basket=10,
        Explorer=20,
        Browser=BasketBrowser
    }
}
