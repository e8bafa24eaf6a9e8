/*
 * Lists the files directly inside a project folder that match a media predicate for pictures,
 * videos or panoramas, skipping files too small to hold content. Failures are sent to
 * ErrorManager, and the files gathered so far are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Priteza.Framework.Diagnostics;
using Priteza.Framework.Panorama;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Framework.Util
{
    public static class MediaFileHelper
    {
        public static List<FileInfo> GetPicturesFiles(string projectPath)
        {
            return FindFilesPath(projectPath, IsPicture);
        }

        public static List<FileInfo> GetVideosFiles(string projectPath)
        {
            return FindFilesPath(projectPath, IsVideo);
        }

        static List<FileInfo> FindFilesPath(string projectPath, Func<string, bool> condition)
        {
            var mediaFiles = new List<FileInfo>();
            // A missing folder gives an empty list rather than an exception.
            if (!Directory.Exists(projectPath)) return mediaFiles;
            try
            {
                // Only the top level is searched; subfolders are not visited.
                var folderFiles = Directory.GetFiles(projectPath);
                if (folderFiles.Length == 0) return mediaFiles;
                foreach (var file in folderFiles)
                {
                    if (!condition(file)) continue;
                    var fileInfo = new FileInfo(file);
                    // Files of 128 bytes or less are skipped.
                    if (fileInfo.Length <= 128) continue;
                    mediaFiles.Add(fileInfo);
                }
            }
            catch (Exception e)
            {
                // After an error the files collected so far are still returned, so callers always
                // get a list.
                ErrorManager.Report("MediaFileHelper::GetPicturesPath()", e);
            }
            return mediaFiles;
        }

        public static List<FileInfo> GetPanoramasFiles(string projectPath)
        {
            return FindFilesPath(projectPath, IsPanorama);
        }

        public static bool IsPicture(string filename)
        {
            return IOUtils.HasExtension(filename, ".bmp", ".jpg", ".jpeg", ".gif", ".tif", ".tiff", ".png");
        }

        public static bool IsVideo(string filename)
        {
            return IOUtils.HasExtension(filename, ".mp4", ".avi", ".mpeg", ".mkv", ".mov");
        }
        public static bool IsPanorama(string filename)
        {
            return IOUtils.HasExtension(filename, PanoramaFile.EXTENSION);
        }
    }
}
