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
        Browser=BasketBrowser,
        // Names MiroTo uses for the members above.
        LibraryInterface=BasketBrowser,
        SelectionBasket=Basket,
        // Side panel modes MiroTo names that have no value above.
        Tiling=30,
        ProjectEform=40
    }
}
