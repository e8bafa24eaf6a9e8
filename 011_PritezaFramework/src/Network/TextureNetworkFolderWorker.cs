using System.Windows.Forms;

namespace Priteza.Framework.Network
{
    /// <inheritdoc />
    /// <summary>
    /// Class to manage TEXTURE FOLDERS on network
    /// </summary>
    public class TextureNetworkFolderWorker : INetworkFolderWorker
    {
        /// <summary>
        /// Remove folder from network
        /// </summary>
        /// <param name="subFolder">sub folder from texture folder</param>
        public void DeleteNetwokFolder(string subFolder)
        {
            // The server product keeps its own folders, so nothing is sent for it.
            if (Application.ProductName == "PriteZa Server")
            {
                return;
            }

            Get.OperationManager.Execute("void PritezaClient::DeleteTextureFolder(string)", subFolder);
        }

        /// <summary>
        /// Add folder to network
        /// </summary>
        /// <param name="subFolder">sub folder from texture folder</param>
        public void AddSubNetwokFolder(string subFolder)
        {
            // Same server-product short cut as for deletion.
            if (Application.ProductName == "PriteZa Server")
            {
                return;
            }

            Get.OperationManager.Execute("void PritezaClient::AddTextureFolder(string)", subFolder);
        }
    }
}
