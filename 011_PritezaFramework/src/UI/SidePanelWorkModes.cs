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
        // The explorer under the name MiroTo's side panel saves when it shows the object explorer.
        ProjectEform=Explorer,
        // A side panel mode MiroTo names that has no value above.
        Tiling=30
    }
}
