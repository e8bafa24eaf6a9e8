/*
 * Adds or deletes an item by its path, and each call reports success as a bool.
 */
namespace Priteza.Framework.Network
{
    public interface INetworkItemWorker
    {
        bool AddItem(string pathToItem);
        bool DeleteItem(string pathToItem);
    }
}
