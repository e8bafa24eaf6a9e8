/*
 * Keeps a short list of splash images for the current Windows user in a per-user folder, mirrored
 * in an XML file beside the images. The constructor creates the folder and loads the list from the
 * XML when it exists. Adding an image trims the list to the newest entries by file creation time,
 * deletes image files no longer listed, and rewrites the XML. Removing an image changes only the
 * in-memory list and deletes its file.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Priteza.Framework.XmlSerializers;
using System.Security.Principal;
using System.Linq;

namespace Priteza.Framework.Util
{
    public class SplashImageChanger
    {
        /// <summary>
        /// At most this many entries are kept; an add that would go over the limit drops the
        /// oldest.
        /// </summary>
        private const int IMAGES_MAXCOUNT = 10;
        private List<ImageInfo> splashImagesList;

        //Folder with images
        public string PathToImageFolder { get; private set; }
        //The xml-contain with information about all photos
        private string xmlInputTemplatePath { get { return System.IO.Path.Combine(PathToImageFolder, "SpashImagesInfo.xml"); } }

        public SplashImageChanger(string pathToUserData)
        {
            string windowLoginName = WindowsIdentity.GetCurrent().Name;
            windowLoginName = windowLoginName.Replace("\\", ".");
            PathToImageFolder = pathToUserData + @"\SplashImages\" + windowLoginName;

            if (!Directory.Exists(PathToImageFolder))
                Directory.CreateDirectory(PathToImageFolder);
            // An unreadable or empty template yields a null list, which is replaced with an empty
            // one so later calls can use it directly.
            if(File.Exists(xmlInputTemplatePath))
            {
                var listImages = ImageInfoSerializer.ReadImageInfoProperties(xmlInputTemplatePath);
                splashImagesList = (listImages != null) ? listImages : new List<ImageInfo>();
            }
            else
            {
                splashImagesList = new List<ImageInfo>();
            }

        }

        private static string[] GetTheNamesOfFilesInDirectory(string path, string[] patterns = null, SearchOption topDirectoryOnly = SearchOption.TopDirectoryOnly)
        {
            // A missing folder returns null, not an empty array, so callers must check for it.
            if (path == null || !Directory.Exists(path)) return null;
            // With several patterns the results are joined and Distinct drops any file matched by
            // more than one of them.
            return patterns == null || patterns.Length == 0 ? Directory.GetFiles(path, "*", topDirectoryOnly)
                                     : patterns.Length == 1 ? Directory.GetFiles(path, patterns[0], topDirectoryOnly)
                                                            : patterns.SelectMany(i => Directory.GetFiles(path, i, topDirectoryOnly)).Distinct().ToArray();
        }

        /// <summary>
        /// Отвечает за добавление новой фотографии в список всех фотографий
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pathToImage">путь к картинке</param>
        public void AddNewImage(int id, string pathToImage, string link = null, string author = null, bool hasPriority = false)
        {
            // Only the file name is stored; the image is expected to sit in PathToImageFolder,
            // where later lookups combine the two.
            AddNewImage(new ImageInfo(id, System.IO.Path.GetFileName(pathToImage), link, author, hasPriority));
        }

        public bool IsImageExist(int id)
        {
            // Until the XML has been written at least once, this reports false even for entries in
            // the in-memory list.
            if(!File.Exists(xmlInputTemplatePath)) return false;
            return splashImagesList.Exists(a => a.Id == id);
        }

        public void AddNewImage(ImageInfo imageInfo)
        {
            if(splashImagesList == null)
            {
                splashImagesList = new List<ImageInfo>();
                splashImagesList.Add(imageInfo);
            }
            else if(splashImagesList.Count >= IMAGES_MAXCOUNT)
            {
                // Entries are ranked by their file's creation time, newest first, and the top 9
                // are kept, so the list holds 10 after the add; an entry whose file is missing
                // sorts as oldest and is the first to be dropped.
                splashImagesList = splashImagesList.OrderByDescending(x => new FileInfo(System.IO.Path.Combine(PathToImageFolder, x.Name)).CreationTime).Take(IMAGES_MAXCOUNT - 1).ToList();
                splashImagesList.Add(imageInfo);
            }
            else
            {
                splashImagesList.Add(imageInfo);
            }
            // A failure while deleting files must not stop the list from being saved.
            try
            {
                RemoteUnusedImageFiles();
            }
            catch { }
            ImageInfoSerializer.SaveTemplate(xmlInputTemplatePath, splashImagesList);
        }

        private void RemoteUnusedImageFiles()
        {
            string[] imagesExtensions = new string[] { "*.jpg", "*.jpeg", "*.png", "*.bmp" };
            // Any jpg, jpeg, png or bmp file in the folder whose name is not in the list is
            // deleted.
            foreach (var item in GetTheNamesOfFilesInDirectory(PathToImageFolder, imagesExtensions).ToList())
            {
                if (!splashImagesList.Any(x => x.Name == System.IO.Path.GetFileName(item)))
                {
                    File.Delete(item);
                }
            }
        }

        /// <summary>
        /// Метод отдаёт все доступные на данный момент изображения, в случае их наличия.
        /// В случае отсутствия возвращает null.
        /// </summary>
        /// <returns></returns>
        public List<ImageInfo> GetNewestImages()
        {
            string[] imagesExtensions = new string[] { "*.jpg", "*.jpeg", "*.png", "*.bmp" };
            var imagesInFolder = GetTheNamesOfFilesInDirectory(PathToImageFolder, imagesExtensions)?.ToList();
            // Gives null when the folder holds no images or the XML does not exist yet.
            if (imagesInFolder == null || !imagesInFolder.Any() || !File.Exists(xmlInputTemplatePath)) return null;
            // Only entries whose file is present are returned, in list order.
            return splashImagesList.Where(x => imagesInFolder.Any(i => Path.GetFileName(i) == x.Name)).ToList();
        }

        /// <summary>
        /// Удаляет ссылку на изображение и само изображение
        /// </summary>
        /// <param name="imageInfo"></param>
        public void RemoveImage(ImageInfo imageInfo)
        {
            // The XML is not rewritten here, so the removed entry stays on disk until the next
            // AddNewImage saves the list.
            if (splashImagesList.Contains(imageInfo)) splashImagesList.Remove(imageInfo);
            FileInfo file = new DirectoryInfo(PathToImageFolder)?.GetFiles()?.FirstOrDefault(a => a.Name == imageInfo.Name);
            if (file != null) file.Delete();
        }
    }
}
