namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// None is 0 and therefore the default.
    /// </summary>
    public enum LayoutModes
    {
        None = 0,
        ToolPanel =1 ,
        ActionPanel = 2,
        // The tab pages' other names: list and delete button rows are action panels, tool button rows tool panels.
        List = ActionPanel,
        Stackable = ActionPanel,
        ShowButtonsHideTitle = ActionPanel,
        Tile = ToolPanel,
        Tiles = ToolPanel,
        Standard = ToolPanel,
        Auto = ToolPanel,
        ShowButtonsAndTitle = ToolPanel
    }
}
