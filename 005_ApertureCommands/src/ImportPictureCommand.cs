/*
 * Lets the user pick an image file and adds it to the current output page as a picture element.
 * The dialog starts in the document's Pictures folder, or in the projects folder when that folder
 * is missing. A file picked from under Pictures is referenced by a relative path. Any other file
 * is first handed to ExportMenuProvider.ExportFileToOutput, and the path it returns is used. Any
 * exception while adding shows an error box instead of escaping the command.
 */
using System;
using System.IO;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework;
using System.Windows.Forms;
using Priteza.Framework.Util.FileUtils;
namespace ApertureCommands
{

    /// <summary>
    /// Команда добавления картинки в этап оформления.
    /// </summary>
    public class ImportPictureCommand : PageCommandBase2
    {
        protected override void OnInitialize()
        {
            using (OpenFileDialog o = new OpenFileDialog())
            {
                o.Filter = UnderlayImageMenuBuilder.GetImageFilesFilter();
                string pictures = Path.Combine(Page.Document.FolderPath, "Pictures");

                string initFolder = pictures;
                // Fallback start folder; only the dialog's start folder changes, while the
                // Pictures path itself is still used for the test below.
                if (!Directory.Exists(pictures)) initFolder = Priteza.Framework.Get.PritezaSettings.ProjectsPath;
                initFolder = IOUtils.FixPathSlashes(initFolder);
                o.InitialDirectory = initFolder;

                if (o.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        string picturePath = o.FileName;
                        string fileName = Path.GetFileName(picturePath);
                        // Default reference for a file inside Pictures, for example a picked file
                        // named a.png becomes Pictures\a.png relative to the document folder.
                        string picRelativePath = Path.Combine("Pictures", fileName);

                        // This is a plain string prefix test against the unmodified Pictures path,
                        // so only files whose full path begins with it skip the export step.
                        if (!picturePath.StartsWith(pictures)) picRelativePath = ExportMenuProvider.ExportFileToOutput(picturePath, Page.Document.FolderPath);
                        Priteza.Framework.Get.OperationManager.Execute("void Output::AddPictureElementToPage(string)", picRelativePath);
                    }
                    catch (Exception)
                    {
                        PritezaMessageBox.Show(FrameworkStrings.ERROR_WHILE_LOADING_IMAGE, PritezaMessageBoxTypes.Error);
                    }
                }
            }
        }
    }
    
}
