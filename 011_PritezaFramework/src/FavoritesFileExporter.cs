using System.Windows.Forms;

namespace Priteza.Framework
{
    /// <summary>
    /// Class contains methods to export files from settings tree to another location 
    /// This export can be used to import favorites on other machines
    /// </summary>
    public class FavoritesFileExporter
    {
        /// <summary>
        /// Standard SaveFileDialog filter format: a description, a pipe, then the pattern.
        /// </summary>
        public static string ZipFileFilter = "Zip file (*.zip) | *.zip";
        public static string ZipExtension = "zip";

        /// <summary>
        /// Exports favorites to chosen file name
        /// </summary>
        public static void ExportFavoritesToArchive()
        {
            // Without an existing Favorites folder the export silently does nothing and no dialog
            // is shown.
            var pathToFavorites = Get.PritezaSettings.UserDataPath + @"\Favorites";
            if (!System.IO.Directory.Exists(pathToFavorites))
            {
                return;
            }

            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = ".";
            saveFileDialog.Filter = ZipFileFilter;
            saveFileDialog.DefaultExt = ZipExtension;
            saveFileDialog.FileName = "FavoritesArchive";

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Favorites are saved first so the archive contains the current state and not only
            // what was last written to disk.
            Get.OperationManager.Execute("void TilingFunctionality::SaveFavorites()", new object[0]);
            Get.OperationManager.Execute("void TilingFunctionality::CreateFavoritesArchive(string zipFileName, string sourceDirectory)", new object[] { saveFileDialog.FileName, pathToFavorites });
        }
    }
}
