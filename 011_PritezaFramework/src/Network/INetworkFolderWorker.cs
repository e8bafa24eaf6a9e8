/*
 * Contract for deleting a network folder and adding a network subfolder, each named by a string.
 */
namespace Priteza.Framework.Network
{
    public interface INetworkFolderWorker
    {
        void DeleteNetwokFolder(string subFolder);
        void AddSubNetwokFolder(string subFolder);
    }
}
