namespace Priteza.Framework.UI
{
    /// <summary>
    /// Simple is 0 and therefore the default.
    /// </summary>
    public enum MaterialEditorMode
    {
        Simple,
        Advanced
    }
}
