/*
 * List box entry that exposes a description text and a string id.
 */
namespace Priteza.Framework.Skin.Controls
{
    public interface IListBoxDescription
    {
        string Description { get; }
        string Id { get; }
    }
}
