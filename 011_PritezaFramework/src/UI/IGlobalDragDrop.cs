/*
 * Exposes whether the basket serves as the data source for drag and drop.
 */
namespace Priteza.Framework.UI
{
    public interface IGlobalDragDrop
    {
        bool UseBasketAsDataSource { get; }
    }
}
