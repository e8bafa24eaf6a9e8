/*
 * Supplies the page export menus and a helper that copies a file into a viewer's output folder and
 * returns its relative path. The primary group lists page commands in seven small subgroups, and
 * the secondary group holds the save-template command.
 */
using System;
using System.IO;
using Priteza.Framework.UI;
using Priteza.Framework.Util.FileUtils;

namespace ApertureCommands
{
    public class ExportMenuProvider : DefaultMenuProvider
    {
        protected override EntryGroup BuildPrimaryMenu(ViewModes mode)
        {
            return new EntryGroup
            {
                PageMenu()
            };
        }
        private static EntryGroup PageMenu()
        {
            return new EntryGroup
            {
                new EntryGroup() { new PlanPageMenuBuilder(), new ImportPictureCommand() },
                new EntryGroup() { new PageExportCommand() },
                new EntryGroup() { new ClipboardCopyCommand(), new PasteCommand4() },
                new EntryGroup() { new PageAvailabilityCommand(), new PageVisibilityCommand() },
                new EntryGroup() { new PageToggleCommand(), new OutputPageElementsCommand() },
                new EntryGroup() { new PagePlaceholderCommand(), new PageSelectionCommand() },
                new EntryGroup() { new LabelExportCommand() }
            };
        }
        protected override EntryGroup BuildSecondaryMenu(ViewModes mode)
        {
            return new EntryGroup()
            {
                new SavePageTemplateCommand()
            };
        }
        /// <summary>
        /// Copies the file into viewerPath/Data/Output, creating that folder if needed, and returns
        /// Data, Output and the file name combined as a path relative to the viewer. For example, a
        /// source ending in plan.png yields Data/Output/plan.png with the platform separator. It
        /// returns null only when the target is missing and the source does not exist. A null or
        /// empty argument throws ArgumentException.
        /// </summary>
        public static string ExportFileToOutput(string path, string viewerPath)
        {
            if ((string.IsNullOrEmpty(path)) || (string.IsNullOrEmpty(viewerPath)))
            {
                throw new ArgumentException();
            }
            string name = Path.GetFileName(path);
            string outputDirectory = Path.Combine(viewerPath, "Data", "Output");
            if (!(Directory.Exists(outputDirectory)))
            {
                Directory.CreateDirectory(outputDirectory);
            }
            string newpath = Path.Combine(outputDirectory, name);
            // Both paths are normalized before comparing, so a file already in the output folder
            // but written with different slashes counts as the same file and is not copied onto
            // itself.
            path = IOUtils.FixPathSlashes(path);
            newpath = IOUtils.FixPathSlashes(newpath);
            if (path != newpath)
            {
                // A file that already exists at the target is kept and not overwritten, even if it
                // differs from the source.
                if (!(File.Exists(newpath)))
                {
                    if (File.Exists(path))
                    {
                        File.Copy(path, newpath);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return Path.Combine("Data", "Output", name);
        }
    }
}
