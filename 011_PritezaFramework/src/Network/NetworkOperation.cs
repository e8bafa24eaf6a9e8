using System;
using System.IO;
using System.Windows.Forms;

namespace Priteza.Framework.Network
{
    /// <summary>
    /// Class helper for simple operation involving with server
    /// </summary>
    public class NetworkOperation
    {
        /// <summary>
        /// Upload texture file to server
        /// </summary>
        /// <param name="pathTotexture">path to texture</param>
        /// <returns>success of action</returns>
        public static bool UploadTexture(string pathTotexture)
        {
            var name = Path.GetFileName(pathTotexture);
            // Relative folder is the full path with the textures root and the file name removed;
            // e.g. root\Tiles\a.png gives "\Tiles\" when the root has no trailing separator.
            var dirFromTextureDir = pathTotexture.Replace(Get.PritezaSettings.TexturesPath, "").Replace(name, "");
            var result = Get.OperationManager.Execute(
                "void PritezaClient::UploadTextureToServer(string, string, string)", name, pathTotexture, dirFromTextureDir);

            // A null result from the operation is reported as failure.
            if (result == null)
            {
                return false;
            }

            return (bool) result;
        }

        /// <summary>
        /// Delete texture from server
        /// </summary>
        /// <param name="pathTotexture">path to texture</param>
        /// <returns>success of action</returns>
        public static bool DeleteTexture(string pathTotexture)
        {
            var name = Path.GetFileName(pathTotexture);
            var dirFromTextureDir = pathTotexture.Replace(Get.PritezaSettings.TexturesPath, "").Replace(name, "");

            // The operation's result is ignored; true is returned regardless.
            Get.OperationManager.Execute("void PritezaClient::DeleteTexture(string, string)", dirFromTextureDir, name);

            return true;
        }

        /// <summary>
        /// Check permission for current user 
        /// </summary>
        /// <param name="form">Form for show password input box </param>
        /// <returns>success of action</returns>
        public static bool CheckPermissionForModifyData(Form form)
        {
            // On the server product no permission prompt is needed, so permission is granted at
            // once.
            if (Application.ProductName == "PriteZa Server")
            {
                return true;
            }

            // Throws when the operation returns null, since null cannot unbox to bool.
            return (bool) Get.OperationManager.Execute(
                "void PritezaClient::ConnectToServerWithWritePermission(Form)", form);
        }
    }
}
