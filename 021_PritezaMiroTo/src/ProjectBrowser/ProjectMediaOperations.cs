/*
 * Static helpers that act on a list of media file paths. They save copies through a file dialog,
 * delete files along with video previews, send pictures to a print form, and write watermarked
 * copies of pictures. Print and watermark work go through Get.OperationManager, using operation
 * signatures given as strings. Each public method returns early on a null or empty list.
 */
using Priteza.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Framework.Document;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Priteza.MiroTo.ProjectBrowser
{
    public class ProjectMediaOperations
    {
        /// <summary>
        /// The dialog is built from the first file. For example, mediaName "Pictures" and a first
        /// file "a.jpg" give the filter "Pictures (*.jpg)|*.jpg". The first file is copied to the
        /// chosen name, and every other file keeps its own name in the chosen folder. Existing
        /// files are overwritten. One exception is reported once and stops any copies that remain.
        /// </summary>
        public static void SaveMediaAs(string mediaName, List<string> files)
        {
            if (files == null || files.Count == 0)
            {
                return;
            }

            string firstItemFilename = files[0];
            // If the first file is missing, nothing is saved, even when other files exist.
            if (!File.Exists(firstItemFilename))
            {
                return;
            }

            string extension = Path.GetExtension(firstItemFilename);

            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.FileName = Path.GetFileName(firstItemFilename);
            saveFileDlg.Filter = mediaName + " (*" + extension + ")|*" + extension;

            if (saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string savedFolder = Path.GetDirectoryName(saveFileDlg.FileName);
                    foreach (string file in files)
                    {
                        // The match is on the path string, so a repeat of the first path is also
                        // copied to the chosen name.
                        if (file == firstItemFilename)
                        {
                            File.Copy(firstItemFilename, saveFileDlg.FileName, true);
                        }
                        else
                        {
                            File.Copy(file, Path.Combine(savedFolder, Path.GetFileName(file)), true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("OnSaveMediaAs", "Error copying file", ex, "", true);
                }
            }
        }

        public static void DeleteMedia(List<string> files)
        {
            if (files == null || files.Count == 0)
            {
                return;
            }

            foreach (string item in files)
            {
                // Non-picture items also lose their preview, found by the ".jpg" extension.
                ProjectOperations.ForceUnlockAndDelete(item);
                //for videos remove the preview item: 
                if (!MediaDataProcessor.IsPicture(item))
                {
                    ProjectOperations.DeleteVideoPreivew(item, ".jpg");
                }
            }
        }

        public static void PrintMedia(List<string> files)
        {
            if (files == null || files.Count == 0)
            {
                return;
            }

            // The flag stays true only while every picture seen so far sits directly in the
            // document folder's "Pictures" subfolder. Once it turns false it is no longer
            // rechecked. With no document, the comparison is against "\Pictures". A list with no
            // pictures passes an empty list with true.
            bool isVirtualPhotosNeeded = true;
            List<Image> images = new List<Image>();
            foreach (string item in files)
            {
                if (MediaDataProcessor.IsPicture(item))
                {
                    // The loaded images are passed on to the print form and are not disposed here.
                    Image image = Image.FromFile(item);
                    if (isVirtualPhotosNeeded)
                    {
                        string documentFolder = (Get.Document != null) && Get.Document.FolderPath != null ? Get.Document.FolderPath : "";
                        isVirtualPhotosNeeded = Path.GetDirectoryName(item) == documentFolder + "\\Pictures";
                    }
                    images.Add(image);
                }
            }
            Get.OperationManager.Execute("void Output::ShowPicturePrintForm(List<Image>, bool)", images, isVirtualPhotosNeeded);
        }

        public static List<string> ProcessItemsToAddWatermark(List<string> files)
        {
            if (files == null || files.Count == 0)
            {
                return null;
            }

            // The first file is loaded for the preview without a picture check. Only picture files
            // receive the watermark.
            string firstFile = files[0];

            Image image = Image.FromFile(firstFile);
            DialogResult result = (DialogResult)Get.OperationManager.Execute("DialogResult View3D::ShowPictureWatermarkForm(Image)", image);
            image.Dispose();

            // The method returns null on Cancel or when no watermark was set. Otherwise it returns
            // the paths of the new watermarked files.
            if (result == DialogResult.Cancel || Watermarker.Instance.Watermark == null)
            {
                return null;
            }
            List<string> removedFileList = new List<string>();
            foreach (string fileToCheck in files)
            {
                if (MediaDataProcessor.IsPicture(fileToCheck))
                {
                    removedFileList.Add(AddWatermark(fileToCheck));
                }
            }
            return removedFileList;
        }

        private static string AddWatermark(string file)
        {
            using (Image source = Image.FromFile(file))
            using (Image image = (Image)source.Clone())
            {
                Watermarker.Instance.DrawImage(image);
                string fileName = GetAvailableFileName(file);
                image.Save(fileName);
                return fileName;
            }
        }

        /// <summary>
        /// The method builds a "##" pattern for FileNameGenerator, with '#' as the placeholder. For
        /// example, "photo.jpg" becomes "photo_wm##.jpg". "photo_wm3.jpg" matches the regex, so one
        /// trailing digit is stripped, which gives "photo_wm##.jpg" again.
        /// </summary>
        private static string GetAvailableFileName(string file)
        {
            string extension = Path.GetExtension(file);
            string filenameWtihoutExtension = file.Substring(0, file.Length - extension.Length);
            int digitCounter = 0;
            if (Regex.IsMatch(filenameWtihoutExtension, "_wm\\d*$"))
            {
                int i = filenameWtihoutExtension.Length - 1;
                // The regex guarantees that "_wm" comes before the digits, so this loop stops at
                // the 'm'.
                while (Char.IsDigit(filenameWtihoutExtension[i]))
                {
                    digitCounter++;
                    i--;
                }
            }
            else
            {
                filenameWtihoutExtension += "_wm";
            }
            return FileNameGenerator.GenerateNextFileName(filenameWtihoutExtension.Substring(0, filenameWtihoutExtension.Length - digitCounter) + "##" + extension, '#');
        }
    }
}
