namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// None is 0 and therefore the default.
    /// </summary>
    public enum LayoutModes
    {
        None = 0,
        ToolPanel =1 ,
        ActionPanel = 2
    }
}
