namespace Priteza.Framework.UI
{
    /// <summary>
    /// Simple is 0 and therefore the default.
    /// </summary>
    public enum MaterialEditorMode
    {
        Simple,
        Advanced,
        // The tile edit tool's mode, which MainPritezaForm sets when a function panel group changes.
        TileEdit
    }
}
