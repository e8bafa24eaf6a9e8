/*
 * Collects and classifies media files for the project browser. MediaNameList gathers files from
 * the Pictures, Video and Panoramas subfolders of a folder and of each of its direct subfolders
 * into one static list; GetMediaFiles filters a single folder by extension and size, and the Is
 * helpers classify a path by its extension. GetTumbnailFilename maps a media path to the image
 * shown for it. The result list and path are static, so each call replaces the previous call's
 * results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;
using static Priteza.Framework.Get;
using Priteza.Framework.Panorama;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
	/// Summary description for MediaDataProcessor.
	/// </summary>
	public class MediaDataProcessor
    {
        /// <summary>
        /// MediaNameList clears and refills this same instance and returns it, so a list held from
        /// an earlier call changes on the next call.
        /// </summary>
        private static List<FileInfo> mediaFileNameList = new List<FileInfo>();
		private static string m_picturesPath;

		public MediaDataProcessor()
		{
		}

		/// <summary>
		/// First file name in appropriate folder to Series
		/// </summary>
		/// <param name="series"></param>
		/// <returns></returns>
		public static string GetFirstPictureName(Series series)
		{
		    if (series == null)
		        return "";

			// RoomPicturesPath is concatenated directly, so it needs its own trailing separator
			// for a valid folder path.
			m_picturesPath = PritezaSettings.RoomPicturesPath + series.Brand.FolderName + "\\" + series.FolderName;
			List<FileInfo> infos = MediaNameList(m_picturesPath);

			// The first file follows GetFolderFiles' order: top-level Pictures, then Video, then
			// Panoramas, then the subfolders' files.
			if (infos.Count > 0)
				return infos[0].ToString();
			else
                return "";
		}

		/// <summary>
		/// Load list of files in m_picturesFolderName folder
		/// </summary>
		/// <param name="picturesFolderName">folder name with pictures</param>
		public static List<FileInfo> MediaNameList(string picturesFolderName)
		{
			mediaFileNameList.Clear();
			m_picturesPath = picturesFolderName;
			if (Directory.Exists(m_picturesPath))
				GetFolderFiles(m_picturesPath);

			return mediaFileNameList;
		}

        public static List<FileInfo> FilterPictures(List<FileInfo> mediaFiles)
        {
            List<System.IO.FileInfo> picList = new List<FileInfo>();
            foreach (var medium in mediaFiles)
            {
                if (MediaDataProcessor.IsPicture(medium.FullName) || MediaDataProcessor.IsPanorama(medium.FullName))
                    picList.Add(medium);
            }
            return picList;
        }

        private static void GetFolderFiles(string folderName)
        {
            List<FileInfo> tempList = new List<FileInfo>();
            // Video and Panoramas skip .jpg files, so the thumbnails GetTumbnailFilename looks for
            // beside videos are not listed as media; Pictures excludes nothing, since every
            // included file has a non-empty extension.
            tempList.AddRange(GetMediaFiles(Path.Combine(folderName, "Pictures"), ""));
            tempList.AddRange(GetMediaFiles(Path.Combine(folderName, "Video"), ".jpg"));
            tempList.AddRange(GetMediaFiles(Path.Combine(folderName, "Panoramas"), ".jpg"));
            string[] dirs = Directory.GetDirectories(folderName);

            // Pictures, Video and Panoramas are themselves subfolders, so when there are none
            // tempList is empty here and nothing is lost.
            if (Directory.GetDirectories(folderName).Length == 0)
                return;

            // Goes one level deeper only: each direct subfolder's own Pictures, Video and
            // Panoramas folders.
            foreach (string dir in dirs)
            {
                tempList.AddRange(GetMediaFiles(Path.Combine(dir, "Pictures"), ""));
                tempList.AddRange(GetMediaFiles(Path.Combine(dir, "Video"), ".jpg"));
                tempList.AddRange(GetMediaFiles(Path.Combine(dir, "Panoramas"), ".jpg"));
            }
            mediaFileNameList.AddRange(tempList.ToArray());
        }

        /// <summary>
        /// Facturisation function
        /// </summary>
        /// <param name="path"></param>
        /// <param name="excludeExtension"></param>
        /// <returns></returns>
        public static List<FileInfo> GetMediaFiles(string path, string excludeExtension)
        {
            var filesList = new List<FileInfo>();
            if (Directory.Exists(path))
            {
                var files = Directory.GetFiles(path);
                if (files.Length == 0)
                    return filesList;
                foreach (var file in files)
                {
                    // The extension is lowercased before comparing, so excludeExtension must be
                    // given in lower case, like ".jpg".
                    if (IsFileIncluded(file) && Path.GetExtension(file).ToLower(CultureInfo.InvariantCulture) != excludeExtension)
                    {
                        FileInfo info = new FileInfo(file);
                        // Files of 128 bytes or less are skipped.
                        if (info.Length > 128)
                            filesList.Add(info);
                    }
                }
            }
            return filesList;
        }

        #region Statistic
        private static bool IsFileIncluded(string fileName)
        {
            return IsPicture(fileName) || IsVideo(fileName) || IsPanorama(fileName);
        }

        public static bool IsPicture(string filename)
        {
            return IOUtils.HasExtension(filename, ".bmp", ".jpg", ".jpeg", ".gif", ".tif", ".png");
        }

        public static bool IsVideo(string filename)
        {
            return IOUtils.HasExtension(filename, ".avi", ".mp4");
        }

        public static bool IsSupportedVideoToBublishPriteza360(string filename)
        {
            return IOUtils.HasExtension(filename, ".mp4");
        }

        public static bool IsPanorama(string filename)
        {
            return IOUtils.HasExtension(filename, PanoramaFile.EXTENSION);
        }

        public static string GetTumbnailFilename(string filename)
        {
            // A picture shows itself; a video shows the .jpg of the same name in its folder, so
            // clip.avi shows clip.jpg, or the skin's avi_file.JPG when that is absent; anything
            // else, panoramas included, gets an empty string.
            if (IsPicture(filename))
                return filename;

            if (IsVideo(filename))
            {
                string tmp = Path.GetDirectoryName(filename) + "\\" + Path.GetFileNameWithoutExtension(filename) + ".jpg";
                return File.Exists(tmp) ? tmp : Path.Combine(Path.GetFullPath(PritezaSettings.SkinPath) + "\\Images\\", "Main\\avi_file.JPG");
            }

            return "";
        }
        #endregion Statistic
    }
}
