/*
 * Ways to create a draft element: manually, from the clipboard, or from the library.
 */
namespace Priteza.Framework.UI.Tools.Create
{
    public enum CreateDraftElementTypes
    {
        Manual,

        FromClipboard,
        
        FromLibrary
    }
}
