/*
 * Copies, pastes, renames and deletes project folders and files for the project browser.
 * CopyToClipboard fills the shared static _SelectedProjects list, and a later Paste reads it,
 * unless the caller passes its own list. Paste either copies each folder locally with
 * CopyDirectoryOperation or sends it to the server when the target lies under the network projects
 * path. RenameProject checks the new name with the Form-taking ValidateProjectName before it moves
 * anything. The string-only ValidateProjectName and ValidateForDublicateProjectName check a name
 * against the local projects path and may ask the user through a Yes/No dialog.
 */
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Skin.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Priteza.Framework;

namespace Priteza.MiroTo.ProjectBrowser
{
    internal static class ProjectOperations
    {
        internal static void CopyToClipboard(ImageListViewItemCollection projects)
        {
            // Each copy replaces the earlier selection rather than adding to it.
            _SelectedProjects.Clear();
            foreach (var iItem in projects)
            {
                // Items whose Tag is not a ProjectRecord give null here and are skipped, so the
                // list holds only real project records.
                ProjectRecord project = ((ImageListViewItem)iItem).Tag as ProjectRecord;
                if (project != null)
                {
                    _SelectedProjects.Add(project);
                }
            }
        }


        /// <summary>
        /// Pastes the projects into aTargetFolder, each into a subfolder named after the project,
        /// and reads the list at the moment of the call.
        /// </summary>
        internal static void Paste(ProjectBrowserForm aOwner, string aTargetFolder, List<ProjectRecord> projectRecords = null)
        {

            // These three settings live on the shared Current instance and are not restored, so
            // they stay set to Copy after this method returns.
            FileUtilsSettings.Current.ExistingFilesBehavior = ExistingFilesBehavior.Copy;
            FileUtilsSettings.Current.ReadonlyFilesBehavior = ExistingFilesBehavior.Copy;
            FileUtilsSettings.Current.HiddenFilesBehavior = ExistingFilesBehavior.Copy;

            // A copy of the clipboard list is taken, but a non-null projectRecords argument
            // replaces it completely.
            List<ProjectRecord> pastedProjects = new List<ProjectRecord>(_SelectedProjects);
            if (projectRecords != null)
            {
                pastedProjects = projectRecords;
            }
            foreach (var project in pastedProjects)
            {
                // For example, a project named Demo pasted into C:\P gives C:\P\Demo, and if that
                // is already the project's own folder the paste stops.
                var dest = Path.Combine(aTargetFolder, project.Name);
                // Prevent the user from copying the project to itself.
                if (project.ProjectFolder == dest)
                {
                    PritezaMessageBox.Show(aOwner, FrameworkStrings.YOU_CANNOT_COPY_PROJECT_TO_ITSELF,
                                           PritezaMessageBoxTypes.Information);
                    // This return ends the whole paste, so projects later in the list are not
                    // pasted either.
                    return;
                }
                // A project whose folder no longer exists on disk is skipped without any message.
                if (Directory.Exists(project.ProjectFolder))
                {
                    if (NetworkProjectOperation.IsNetworkProject(aTargetFolder))
                    {
                        // The network root is turned into a full path with normalized slashes and
                        // no trailing slash, so that the Replace below can remove it as a prefix
                        // of the target folder.
                        string networkFolderFullPath = Path.GetFullPath(Priteza.Framework.Util.FileUtils.IOUtils.CutTrailingSlash(Priteza.Framework.Util.FileUtils.IOUtils.FixPathSlashes(PritezaSettings.NetworkProjectsPath)));
                        // Cut the network part from destination path (p.e. E:\ProjectV5\Data\Projects)
                        var destFolderRelative = aTargetFolder.Replace(networkFolderFullPath, "");
                        // The server receives the target path relative to the network root, not
                        // the local path.
                        NetworkProjectOperation.SendProjectToServer(project, aOwner, destFolderRelative, true);
                    }
                    else
                    {
                        try
                        {
                            // A canceled copy is swallowed and the loop moves on to the next
                            // project.
                            var operation = new CopyDirectoryOperation(project.ProjectFolder, dest);
                            operation.RunOperation();
                        }
                        catch (OperationCanceledException)
                        {
                            // nothing
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method for deleting files with changing Read/Write attribute
        /// </summary>
        public static void ForceUnlockAndDelete(string fileName)
        {
            // The suffix is the current hour, minute and second without zero padding, so at
            // 9:05:07 the file a.txt becomes a.txt957.
            var format = System.Globalization.CultureInfo.InvariantCulture;
            string nameWitoutExstes = DateTime.Now.Hour.ToString(format) + DateTime.Now.Minute.ToString(format) + DateTime.Now.Second.ToString(format);

            if (File.Exists(fileName + nameWitoutExstes))
            {
                File.Delete(fileName + nameWitoutExstes);
            }

            // The file is first renamed to the suffixed name, and any earlier file with that name
            // was deleted above so the move can succeed; then the renamed file is deleted.
            File.Move(fileName, fileName + nameWitoutExstes);
            File.Delete(fileName + nameWitoutExstes);
        }

        /// <summary>
        /// Checks the checks in order and returns false at the first one that fails, showing a
        /// message box for most of them.
        /// </summary>
        private static bool ValidateProjectName(Form aOwner, string aName, string aDest)
        {
            if (!TextValidator.IsValidFolderName(aName, true))
                return false;
            // The limit applies to the full destination folder path, not just to the name.
            if (aDest.Length > 240)
            {
                PritezaMessageBox.Show(aOwner,
                                       ControlsStrings.THE_SPECIFIED_PATH_IS_TOO_LONG,
                                       PritezaMessageBoxTypes.Information);
                return false;
            }
            if (TextValidator.IsFolderNameReserved(aName))
            {
                PritezaMessageBox.Show(aOwner,
                                       ControlsStrings.CANT_CREATE_FOLDER_WITH_THIS_NAME,
                                       PritezaMessageBoxTypes.Information);
                return false;
            }
            string projectFileName = Path.Combine(aDest, aName + ".vpr");
            // The rename target must not exist yet, since Directory.Move below needs a free
            // destination.
            if (Directory.Exists(aDest))
            {
                PritezaMessageBox.Show(aOwner,
                                       ControlsStrings.FOLDER_WITH_THE_SAME_NAME_ALREADY_EXISTS,
                                       PritezaMessageBoxTypes.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Renames a project's folder and its .vpr file to aName, keeping the folder under the same
        /// parent.
        /// </summary>
        internal static void RenameProject(Form aOwner, ProjectRecord aProject, string aName)
        {
            if (aProject.Name == aName)
            {
                return;
            }
            try
            {
                if (IsFileReadOnly(aProject.ProjectFileName))
                {
                    PritezaMessageBox.Show(aOwner, FrameworkStrings.BT_ERROR_FILE_READ_ONLY,
                                           PritezaMessageBoxTypes.Information);
                    return;
                }
                // The parent of the project folder, so the new folder becomes a sibling of the old
                // one.
                var folderFullPath = Path.GetDirectoryName(aProject.ProjectFolder)  ;
                if (folderFullPath != null)
                {
                    var  dest = Path.Combine(folderFullPath, aName);
                

                    if (ValidateProjectName(aOwner, aName, dest) == false)
                        return;

                    // Rename project file
                    var oldPath = Path.Combine(dest, aProject.Name + ".vpr");
                    // Both paths point into dest, because the folder is moved before the file, so
                    // the old .vpr file is found at its new location.
                    var newPath = Path.Combine(dest, aName + ".vpr");

                    // The folder is moved first; if the file move then fails, the folder keeps its
                    // new name while the .vpr file keeps the old one.
                    Directory.Move(aProject.ProjectFolder, dest);
                    File.Move(oldPath, newPath);
                }
            }
            catch (ArgumentException)
            {
                // An ArgumentException, such as one raised by Path methods for a bad name, only
                // shows a message to the user.
                PritezaMessageBox.Show(aOwner,
                                       FrameworkStrings.FOLDER_NAME_IS_NOT_CORRECT + " " +
                                       FrameworkStrings.FOLDER_CAN_NOT_BE_CREATED,
                                       PritezaMessageBoxTypes.Information);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(FrameworkStrings.FOLDER_CAN_NOT_BE_CREATED,
                                       PritezaMessageBoxTypes.Information);
                // Any other failure, for example the project file missing in IsFileReadOnly, is
                // shown without an owner and also reported to the ErrorManager.
                ErrorManager.Report("ProjectBrowserForm::RenameProject", "", ex, "", true);
            }
        }

        /// <summary>
        /// Tests the ReadOnly bit of the file attributes; File.GetAttributes throws if the path
        /// does not exist.
        /// </summary>
        internal static bool IsFileReadOnly(string aPath)
        {
            FileAttributes attributes = File.GetAttributes(aPath);

            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delete Video Preivew files related to this video file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="previewExtention"></param>
        public static void DeleteVideoPreivew(string fileName, string previewExtention)
        {
            // Everything from the last dot on is removed and the preview extension appended, so
            // clip.mp4 with .jpg deletes clip.jpg; a name with no dot gives -1 and Remove throws
            // ArgumentOutOfRangeException.
            string withoutExtension = fileName.Remove(fileName.LastIndexOf('.'), fileName.Length - fileName.LastIndexOf('.'));
            withoutExtension += previewExtention;

            File.Delete(withoutExtension);
        }

        /// <summary>
        /// Validates a new project name against PritezaSettings.ProjectsPath, returning false at
        /// the first failed check.
        /// </summary>
        private static bool ValidateProjectName(string projectName)
        {

            if (!TextValidator.IsValidFolderName(projectName, true))
                return false;

            // A duplicate name passes only if the user answers Yes to the overwrite prompt.
            if (!ValidateForDublicateProjectName(projectName))
                return false;

            if (TextValidator.IsFolderNameReserved(projectName))
            {
                PritezaMessageBox.Show(ControlsStrings.CANT_CREATE_FOLDER_WITH_THIS_NAME,
                                       PritezaMessageBoxTypes.Information);
                return false;
            }

            string dest = Path.Combine(PritezaSettings.ProjectsPath, projectName);
            string projectFileName = Path.Combine(dest, projectName + ".vpr");
            // An existing folder is rejected only when it holds no matching .vpr file; a folder
            // with one passes, since that case was already handled by the duplicate prompt.
            if (Directory.Exists(dest) && !File.Exists(projectFileName))
            {
                PritezaMessageBox.Show(ControlsStrings.FOLDER_WITH_THE_SAME_NAME_ALREADY_EXISTS,
                                       PritezaMessageBoxTypes.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when no project has this name, otherwise it returns the user's Yes/No
        /// answer for the first match.
        /// </summary>
        private static bool ValidateForDublicateProjectName(string newName)
        {
            // The folder is scanned again on every call, so the result reflects the disk at that
            // moment.
            List<ProjectRecord> allProject = ProjectFolderProcessor.GetFolderProjectList(PritezaSettings.ProjectsPath);

            if (allProject.Count == 0)
            {
                return true;
            }

            foreach (var project in allProject)
            {
                if (project.Name == newName)
                {
                    var dialog = PritezaMessageBox.Show(ControlsStrings.PROJECT_WITH_THE_SAME_NAME_ALREADY_EXISTS, PritezaMessageBoxTypes.YesNo);
                    if (dialog == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Shared static clipboard of projects; CopyToClipboard writes it, Paste reads it, and it
        /// lasts for the life of the process.
        /// </summary>
        internal static List<ProjectRecord> _SelectedProjects = new List<ProjectRecord>();
    }
}
