using System;
using System.Windows.Forms;

namespace Priteza.Framework.Network
{
    /// <inheritdoc />
    /// <summary>
    /// Class depended for work with  TEXTURES files on the network 
    /// </summary>
    public class TextureNetworkWorker : INetworkItemWorker
    {
        /// <summary>
        /// add texture to network
        /// </summary>
        /// <param name="pathToItem">path to texture in windows</param>
        /// <returns>success of action</returns>
        public bool AddItem(string pathToItem)
        {
            // On the server product the texture counts as uploaded without a network call.
            if (Application.ProductName == "PriteZa Server")
            {
                return true;
            }

            var name = System.IO.Path.GetFileName(pathToItem);
            // Folder relative to the textures root, without the file name, as in
            // NetworkOperation.UploadTexture.
            var dirFromTextureDir = pathToItem.Replace(Get.PritezaSettings.TexturesPath, "").Replace(name, "");
            var result = Get.OperationManager.Execute("void PritezaClient::UploadTextureToServer(string, string, string)",
                name, pathToItem, dirFromTextureDir);

            // A null result counts as a failed upload.
            if (result == null)
            {
                return false;
            }

            return (bool) result;
        }

        /// <summary>
        /// Remove texture file from network
        /// </summary>
        /// <param name="pathToItem">path to texture in windows</param>
        /// <returns>success of action</returns>
        public bool DeleteItem(string pathToItem)
        {
            if (Application.ProductName == "PriteZa Server")
            {
                return true;
            }

            var name = System.IO.Path.GetFileName(pathToItem);
            var dirFromTextureDir = pathToItem.Replace(Get.PritezaSettings.TexturesPath, "").Replace(name, "");

            // Deletion reports true whatever the operation returns.
            Get.OperationManager.Execute(
                "void PritezaClient::DeleteTexture(string, string)", dirFromTextureDir, name);

            return true;
        }
    }
}
