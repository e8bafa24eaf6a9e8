using System;
using System.IO;
using OverwritePrompts;
using Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors;

namespace Priteza.Framework.Util.FileUtils
{
    /// <summary>
    /// Copies a folder with all its files and subfolders into a destination folder, creating it
    /// when missing. A destination file that already exists, is read-only or is hidden is handled
    /// by the behaviour given for that kind (by default the ones of FileUtilsSettings.Current);
    /// each kind that applies must agree before the file is overwritten. A cancel from the user
    /// ends the copy with OperationCanceledException.
    /// </summary>
    public class CopyDirectoryOperation : FileOperation
    {
        private readonly string m_sourcePath;
        private readonly string m_destinationPath;
        private readonly ExistingFilesBehavior m_existingFilesBehavior;
        private readonly ExistingFilesBehavior m_readonlyFilesBehavior;
        private readonly ExistingFilesBehavior m_hiddenFilesBehavior;

        private AbstractOverwritingFileBehavior m_existingFilesHandler;
        private AbstractOverwritingFileBehavior m_readonlyFilesHandler;
        private AbstractOverwritingFileBehavior m_hiddenFilesHandler;

        public CopyDirectoryOperation(string sourcePath, string destinationPath)
            : this(sourcePath, destinationPath, FileUtilsSettings.Current.ExistingFilesBehavior)
        {
        }

        public CopyDirectoryOperation(string sourcePath, string destinationPath, ExistingFilesBehavior existingFilesBehavior)
            : this(sourcePath, destinationPath, existingFilesBehavior,
                   FileUtilsSettings.Current.ReadonlyFilesBehavior, FileUtilsSettings.Current.HiddenFilesBehavior)
        {
        }

        public CopyDirectoryOperation(string sourcePath, string destinationPath, ExistingFilesBehavior existingFilesBehavior,
                                      ExistingFilesBehavior readonlyFilesBehavior, ExistingFilesBehavior hiddenFilesBehavior)
        {
            m_sourcePath = sourcePath;
            m_destinationPath = destinationPath;
            m_existingFilesBehavior = existingFilesBehavior;
            m_readonlyFilesBehavior = readonlyFilesBehavior;
            m_hiddenFilesBehavior = hiddenFilesBehavior;
        }

        public void RunOperation()
        {
            Run();
        }

        public override void Run()
        {
            // One handler per kind for the whole copy, so an "All" answer in the prompt holds for
            // the remaining files.
            m_existingFilesHandler = CreateHandler(m_existingFilesBehavior);
            m_readonlyFilesHandler = CreateHandler(m_readonlyFilesBehavior);
            m_hiddenFilesHandler = CreateHandler(m_hiddenFilesBehavior);

            CopyDirectory(m_sourcePath, m_destinationPath);
        }

        private void CopyDirectory(string sourcePath, string destinationPath)
        {
            if (!Directory.Exists(destinationPath))
                Directory.CreateDirectory(destinationPath);

            foreach (string sourceFile in Directory.GetFiles(sourcePath))
                CopyFile(sourceFile, Path.Combine(destinationPath, Path.GetFileName(sourceFile)));

            foreach (string sourceFolder in Directory.GetDirectories(sourcePath))
                CopyDirectory(sourceFolder, Path.Combine(destinationPath, Path.GetFileName(sourceFolder)));
        }

        private void CopyFile(string sourceFile, string destinationFile)
        {
            while (File.Exists(destinationFile))
            {
                if (m_existingFilesBehavior == ExistingFilesBehavior.CreateNewDestinationName)
                {
                    destinationFile = GetNewDestinationName(destinationFile);
                    break;
                }

                OverwriteDecision decision = Decide(sourceFile, destinationFile);
                if (decision == OverwriteDecision.Retry)
                    continue;
                if (decision == OverwriteDecision.CancelOperation)
                    throw new OperationCanceledException();
                if (decision == OverwriteDecision.Skip)
                    return;

                // A read-only or hidden destination could not be overwritten, so its flags are
                // cleared first.
                File.SetAttributes(destinationFile, FileAttributes.Normal);
                break;
            }
            File.Copy(sourceFile, destinationFile, true);
        }

        /// <summary>
        /// Asks the existing-file handler, then the read-only and the hidden one where the
        /// destination has that flag; the first answer other than Overwrite is the decision.
        /// </summary>
        private OverwriteDecision Decide(string sourceFile, string destinationFile)
        {
            OverwriteDecision decision = m_existingFilesHandler.MakeOverwritingDescision(sourceFile, destinationFile, OverwriteConfirmCallbackReason.FileExists);
            if (decision != OverwriteDecision.Overwrite)
                return decision;

            FileAttributes attributes = File.GetAttributes(destinationFile);
            if ((attributes & FileAttributes.ReadOnly) != 0)
            {
                decision = m_readonlyFilesHandler.MakeOverwritingDescision(sourceFile, destinationFile, OverwriteConfirmCallbackReason.FileReadonly);
                if (decision != OverwriteDecision.Overwrite)
                    return decision;
            }
            if ((attributes & FileAttributes.Hidden) != 0)
                decision = m_hiddenFilesHandler.MakeOverwritingDescision(sourceFile, destinationFile, OverwriteConfirmCallbackReason.FileHidden);
            return decision;
        }

        private static AbstractOverwritingFileBehavior CreateHandler(ExistingFilesBehavior behavior)
        {
            switch (behavior)
            {
                case ExistingFilesBehavior.PromptUser:
                    return new PromptOverwriteHandler();
                case ExistingFilesBehavior.OverwriteAll:
                case ExistingFilesBehavior.Overwrite:
                case ExistingFilesBehavior.Copy:
                // A new name is chosen before any handler is asked; this covers its use for the
                // read-only and hidden kinds.
                case ExistingFilesBehavior.CreateNewDestinationName:
                    return new OverwriteOverwritingFileBehavior();
                case ExistingFilesBehavior.OverwriteOlder:
                case ExistingFilesBehavior.CopyIfNewer:
                    return new OverwriteOlderOverwritingFileBehavior();
                case ExistingFilesBehavior.SkipAll:
                    return new SkipOverwriteHandler();
                default:
                    return new ErrorOverwriteHandler();
            }
        }

        /// <summary>
        /// Example: C:\d\a.png, when taken, becomes C:\d\a_1.png, then C:\d\a_2.png.
        /// </summary>
        private static string GetNewDestinationName(string destinationFile)
        {
            string candidate;
            int counter = 1;
            do
            {
                candidate = IOUtils.AddPostfixToFilename(destinationFile, "_" + counter);
                counter++;
            } while (File.Exists(candidate));
            return candidate;
        }
    }
}
