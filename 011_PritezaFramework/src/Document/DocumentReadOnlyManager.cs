/*
 * Marks a project as in use with a sidecar file beside its .vpr file that holds the local time,
 * the user name and the machine name. The sidecar is rewritten every minute while a project is
 * open. StartWorkingWithProject checks the project's read-only state, and only when that check
 * passes does it start the timer and write the sidecar. StopWorkingWithProject stops the timer and
 * deletes the sidecar of the current document. CheckProjectIsReadOnly reports a project as
 * read-only when a fresh sidecar from another user or machine exists, or when the .vpr file
 * carries the ReadOnly attribute outside OneDrive. The remaining static members set or clear that
 * attribute on project files and whole folder trees.
 */
using System;
using System.IO;
using System.Linq;
using System.Timers;
using Priteza.Datamodel.Document;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;

namespace Priteza.Framework.Document
{
    /// <summary>
    /// This class manages the file *.vpr.temp
    /// </summary>
    public class DocumentReadOnlyManager
    {
        #region Singleton pattern

        /// <summary>
        /// The single instance is created in the static constructor, so the timer and its Elapsed
        /// handler exist before any caller reaches Instance.
        /// </summary>
        private static readonly DocumentReadOnlyManager instance;
        public static DocumentReadOnlyManager Instance { get { return instance; } }

        #endregion Singleton pattern

        private Timer timer;

        static DocumentReadOnlyManager()
        {
            instance = new DocumentReadOnlyManager();
        }

        private DocumentReadOnlyManager()
        {
            timer = new Timer();
            timer.AutoReset = true;
            // The 60-second refresh keeps a live sidecar well inside the 120-second age after
            // which IsOtherUser treats a foreign sidecar as stale.
            timer.Interval = 60000; //60 seconds -> 1 minute
            timer.Elapsed += Timer_Elapsed;
        }

        public bool StartWorkingWithProject(string projectPath)
        {
            // This call is the private one-argument overload, so it only checks the file
            // attribute, shows no message and ignores any sidecar.
            if(!CheckProjectIsReadOnly(projectPath))
            {
                timer.Start();
                // The timer is started before the first write, and the result reflects only
                // whether that first sidecar write succeeded.
                return WriteTemporaryFile(projectPath);
            }
            return false;
        }

        public bool StartWorkingWithProject(Priteza.Datamodel.Document.Document document)
        {
            if(!CheckProjectIsReadOnly(document))
            {
                timer.Start();
                return WriteTemporaryFile(document);
            }
            return false;
        }

        public void StopWorkingWithProject()
        {
            timer.Stop();
            // The sidecar is looked up from Get.Document, not from the path passed when work
            // started, so it must still be the same document.
            DeleteTemporaryFile(Get.Document);
        }

        /// <summary>
        /// The sidecar is checked first. If IsOtherUser returns true, meaning the sidecar matches
        /// this user and machine or is stale, the sidecar is deleted and the check falls through to
        /// the file attribute. Any other sidecar, including an unreadable or malformed one, makes
        /// the project read-only at once.
        /// </summary>
        public static bool CheckProjectIsReadOnly(string fileName, bool showMessageBox = true)
        {
            string temporaryFileName = GetTemporaryFileName(fileName);
            if (File.Exists(temporaryFileName))
            {
                if (IsOtherUser(fileName))
                {
                    // This calls the one-argument overload on the sidecar path, so the sidecar is
                    // deleted only if it does not carry the ReadOnly attribute itself. A failed
                    // delete is reported and does not change the result.
                    if (!CheckProjectIsReadOnly(temporaryFileName))
                    {
                        try
                        {
                            File.Delete(temporaryFileName);
                        }
                        catch (Exception ex)
                        {
                            ErrorManager.Report("DocumentReadOnlyManager::CheckProjectIsReadOnly()", ex);
                        }
                    }
                }
                else
                {
                    if (showMessageBox)
                    {
                        PritezaMessageBox.Show(FrameworkStrings.THE_PROJECT_IS_READ_ONLY, PritezaMessageBoxTypes.Warning);
                    }
                    return true;
                }
            }

            // This is the attribute-only overload: it returns true when the .vpr file exists, has
            // ReadOnly set and is not on a OneDrive path.
            if (CheckProjectIsReadOnly(fileName))
            {
                if (showMessageBox)
                {
                    PritezaMessageBox.Show(FrameworkStrings.THE_PROJECT_IS_READ_ONLY, PritezaMessageBoxTypes.Warning);
                }
                return true;
            }

            return false;
        }

        public static bool CheckProjectIsReadOnly(Priteza.Datamodel.Document.Document document, bool showMessageBox = true)
        {
            // The path is built as FolderPath combined with FileName plus .vpr, the same form
            // WriteTemporaryFile and DeleteTemporaryFile use.
            return CheckProjectIsReadOnly(Path.Combine(document.FolderPath, document.FileName + ".vpr"), showMessageBox);
        }

        /// <summary>
        /// This toggles the project's state. A writable project gets ReadOnly added, and a project
        /// that is read-only with the attribute set has it cleared. Because the check runs without
        /// a message box, it can still delete a stale or own sidecar on the way.
        /// </summary>
        public static void ChangeProjectIsReadOnly(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return;
            }

            FileAttributes fileAttributes = File.GetAttributes(fileName);
            if (!CheckProjectIsReadOnly(fileName, false))
            {
                // The existing attributes are ORed in so that flags such as Archive are kept.
                File.SetAttributes(fileName, fileAttributes | FileAttributes.ReadOnly);
            }
            else if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                fileAttributes = RemoveAttribute(fileAttributes, FileAttributes.ReadOnly);
                File.SetAttributes(fileName, fileAttributes);
            }
        }

        /// <summary>
        /// A null, empty or missing directory counts as writable, and OneDrive folders are never
        /// reported read-only even when the attribute is set.
        /// </summary>
        public static bool CheckDirectoryIsReadOnly(string directory)
        {
            if (string.IsNullOrEmpty(directory))
            {
                return false;
            }

            DirectoryInfo info = new DirectoryInfo(directory);
            if (!Directory.Exists(info.FullName))
            {
                return false;
            }

            return ((info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly && !OneDriveHelper.IsOneDrivePath(directory));
        }

        public static void ChangeDirectoryIsReadOnly(string directory, bool setAsReadOnly)
        {
            if (!Directory.Exists(directory))
            {
                return;
            }

            // The chosen folder is always changed, and then AddFoldersWithProjects descends from
            // it.
            MakeDirectoryReadOnly(directory, setAsReadOnly);
            AddFoldersWithProjects(directory, setAsReadOnly);
        }

        private static void AddFoldersWithProjects(string directory, bool setAsReadOnly)
        {
            // The descent stops at the first folder that holds .vpr files. Folders without any
            // have each subfolder marked and searched in turn, so folders below a project folder
            // are left alone.
            if (Directory.GetFiles(directory, "*.vpr").Length == 0)
            {
                string[] directories = Directory.GetDirectories(directory);
                if (directories.Length != 0)
                {
                    foreach (string newDirectory in directories)
                    {
                        MakeDirectoryReadOnly(newDirectory, setAsReadOnly);
                        AddFoldersWithProjects(newDirectory, setAsReadOnly);
                    }
                }
            }
            else
            {
                // The bool argument selects the private two-argument overload, which sets or
                // clears the flag directly rather than toggling it. Only the first .vpr file that
                // GetFiles returns is changed.
                ChangeProjectIsReadOnly(Directory.GetFiles(directory, "*.vpr")[0], setAsReadOnly);
            }
        }

        private static void MakeDirectoryReadOnly(string directory, bool setAsReadOnly)
        {
            DirectoryInfo info = new DirectoryInfo(directory);

            if (setAsReadOnly)
            {
                info.Attributes |= FileAttributes.ReadOnly;
            }
            else
            {
                // XOR clears the flag here only because the test just confirmed that it is set.
                // Without the test, XOR would set it instead.
                if ((File.GetAttributes(directory) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    info.Attributes = info.Attributes ^ FileAttributes.ReadOnly;
                }
            }
        }

        private static void ChangeProjectIsReadOnly(string fileName, bool readOnly)
        {
            if (!File.Exists(fileName))
            {
                return;
            }

            FileAttributes fileAttributes = File.GetAttributes(fileName);

            if (readOnly)
            {
                File.SetAttributes(fileName, fileAttributes | FileAttributes.ReadOnly);
            }
            else if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                fileAttributes = RemoveAttribute(fileAttributes, FileAttributes.ReadOnly);
                File.SetAttributes(fileName, fileAttributes);
            }
        }

        private bool WriteTemporaryFile(Priteza.Datamodel.Document.Document document)
        {
            return WriteTemporaryFile(Path.Combine(document.FolderPath, document.FileName + ".vpr"));
        }

        private bool WriteTemporaryFile(string projectFullName)
        {
            try
            {
                // The line order is date, user, machine, which IsOtherUser reads back by index.
                // The date is written and parsed in the current culture.
                string[] lines = new string[]
                {
                    DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture),
                    Environment.UserName,
                    Environment.MachineName
                };

                File.WriteAllLines(GetTemporaryFileName(projectFullName), lines);
                return true;
            }
            catch (Exception)
            {
                // Any failure, such as a read-only folder, only yields false; nothing is reported.
                return false;
            }
        }

        private static bool IsOtherUser(string projectFullName)
        {
            // The sidecar is read in full, and only a file of exactly three lines is judged. Any
            // other layout returns false, which makes the caller treat the project as read-only.
            var lines = File.ReadLines(GetTemporaryFileName(projectFullName)).ToList();
            if (lines.Count == 3)
            {
                if (String.Equals(lines[1], Environment.UserName) && String.Equals(lines[2], Environment.MachineName))
                {
                    // If the information matches with local machine it's ok
                    return true;
                }
                // For example, a sidecar stamped 10:00:00 and read at 10:01:30 is 90 seconds old
                // and returns false, while at 10:02:30 it is 150 seconds old and returns true. An
                // unparsable date returns false.
                if (DateTime.TryParse(lines[0], out DateTime lastChangeTime))
                {
                    // If the information doesn't match with local machine, it must has more tan 2 minutes since last change time.
                    return (DateTime.Now.Subtract(lastChangeTime).TotalSeconds > 120);
                }
            }
            return false;
        }

        private static bool CheckProjectIsReadOnly(string directory, string fileName)
        {
            return CheckProjectIsReadOnly(Path.Combine(directory, $"{fileName}.vpr"));
        }

        private static bool CheckProjectIsReadOnly(string projectFullName)
        {
            if (!File.Exists(projectFullName))
            {
                // File doesn't exists means the file isn't Read Only
                return false;
            }

            // A OneDrive path overrides the ReadOnly attribute and is treated as writable.
            return ((File.GetAttributes(projectFullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly && !OneDriveHelper.IsOneDrivePath(projectFullName));
        }

        private static bool CheckProjectIsReadOnly(Priteza.Datamodel.Document.Document document)
        {
            return CheckProjectIsReadOnly(Path.Combine(document.FolderPath, document.FileName + ".vpr"));
        }

        private void DeleteTemporaryFile(Priteza.Datamodel.Document.Document document)
        {
            if (document == null)
            {
                return;
            }

            try
            {
                string temporaryFileName = GetTemporaryFileName(Path.Combine(document.FolderPath, document.FileName + ".vpr"));
                // The sidecar is kept when the .vpr file itself is read-only.
                if (File.Exists(temporaryFileName) && !CheckProjectIsReadOnly(document.FolderPath, document.FileName))
                {
                    File.Delete(temporaryFileName);
                }
            }
            catch (IOException)
            {
                // File is in use by another application → cannot delete → ignore
            }
            catch (UnauthorizedAccessException)
            {
                // File is Read Only → skip deletion → ignore
            }
            catch (Exception ex)
            {
                ErrorManager.Report("DocumentReadOnlyManager::DeleteTemporaryProjectFile()", ex);
            }
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // This runs on each elapsed interval to refresh the timestamp of Documents.Current. A
            // write failure is ignored here.
            WriteTemporaryFile(Get.DocumentManager.Documents.Current);
        }

        private static string GetTemporaryFileName(string projectFullName)
        {
            // For example, Room.vpr maps to Room.vpr.temp.
            return projectFullName + ".temp";
        }

        private static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            // For example, ReadOnly | Archive with ReadOnly removed leaves Archive.
            return attributes & ~attributesToRemove;
        }
    }
}
