/*
 * Uploads each image found in the current room document's Pictures folder to a web service, one
 * request per file, and reports progress, errors or completion through the public delegate fields.
 * UploadProjectItemsAsync runs UploadProjectItems on a background thread, and CancelUpload sets a
 * flag that is checked before and after each file is read. For each file, the bytes are
 * base64-encoded in 64-character lines and wrapped with project metadata in an XML string, which
 * is passed to BraverexServiceManager.Instance.UploadFullDesignProject. Per-file failures are
 * collected and reported together after the loop, and a cancelled run raises no event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Web.Services.Helper;

namespace Priteza.MiroTo.ProjectTools
{
    public class UploadProjectItemsHelper
    {
        /// <summary>
        /// Receives a percentage from 1 to 100 after each file is attempted.
        /// </summary>
        public delegate void UploadProgressChangedEventDelegate(object sender, int percent);

        /// <summary>
        /// Each tuple pairs a file name, or a general label, with its error message.
        /// </summary>
        public delegate void UploadErrorEventDelegate(object sender, List<Tuple<string, string>> errorMessages);

        /// <summary>
        /// These are public fields rather than events, and they are invoked on the uploading
        /// thread, so handlers run off the caller's thread when started through
        /// UploadProjectItemsAsync.
        /// </summary>
        public UploadProgressChangedEventDelegate UploadProgressChanged;
        public UploadErrorEventDelegate UploadErrors;
        public EventHandler UploadCompleted;

        /// <summary>
        /// Only CancelUpload sets this, and nothing here clears it, so any later upload on the same
        /// instance returns before its first file.
        /// </summary>
        public bool Cancel { get; private set; }
        private System.Threading.Thread Thread { get; set; }

        public void CancelUpload()
        {
            this.Cancel = true;
        }

        public bool IsAliveThread()
        {
            return this.Thread != null && this.Thread.IsAlive;
        }

        /// <summary>
        /// Returns at once, and IsAliveThread reports whether the work is still running. Calling it
        /// again replaces the stored thread reference.
        /// </summary>
        public void UploadProjectItemsAsync()
        {
            this.Thread = new System.Threading.Thread(UploadProjectItems);
            this.Thread.IsBackground = true;
            this.Thread.Start();
        }

        /// <summary>
        /// Can also be called directly to upload synchronously on the caller's thread.
        /// </summary>
        public void UploadProjectItems()
        {
            List<Tuple<string, string>> errors = new List<Tuple<string, string>>();

            try
            {
                List<string> curImagesFileNames = GetImagesFileNames();
                int totalCount = curImagesFileNames.Count;
                int curCount = 0;
                foreach (string imagefileName in curImagesFileNames)
                {
                    // Returning here skips the error and completion notifications entirely.
                    if (Cancel)
                    {
                        return;
                    }

                    // Incremented before the upload, so curCount is the file's 1-based position
                    // and is sent to the service as the current file number.
                    curCount++;

                    string imageStr = string.Empty;
                    using (FileStream fs = new FileStream(imagefileName, FileMode.Open, FileAccess.Read))
                    {
                        imageStr = ConvertToBase64String(fs);
                    }

                    if (Cancel)
                    {
                        return;
                    }

                    string fileNameImg = Path.GetFileName(imagefileName);
                    string str = BuildPostDataString(Get.Document, imageStr, Path.GetFileName(fileNameImg), totalCount, curCount);
                    try
                    {
                        // A false result is recorded as an error, and the loop goes on with the
                        // next file.
                        bool ret = BraverexServiceManager.Instance.UploadFullDesignProject(str);
                        if (ret == false)
                        {
                            errors.Add(new Tuple<string, string>(fileNameImg, "File is not uploaded"));
                        }
                    }
                    catch (Exception ex)
                    {
                        errors.Add(new Tuple<string, string>(fileNameImg, ex.Message));
                    }

                    if (UploadProgressChanged != null)
                    {
                        // totalCount is at least 1 inside the loop. With 7 files, the third gives
                        // 300 / 7 = 42 and the last gives 100.
                        int percent = (curCount * 100) / totalCount;
                        UploadProgressChanged(this, percent);
                    }
                }
                // UploadCompleted fires only when no file failed. Otherwise, only UploadErrors
                // fires.
                if (errors.Count > 0)
                {
                    if (UploadErrors != null)
                    {
                        UploadErrors(this, errors);
                    }
                }
                else
                {
                    if (UploadCompleted != null)
                    {
                        UploadCompleted(this, null);
                    }
                }
            }
            catch (Exception exe)
            {
                // Reached for failures outside the per-file service call, such as listing or
                // reading files, and the loop stops there.
                errors.Add(new Tuple<string, string>("Upload error ", exe.Message));
                if (UploadErrors != null)
                {
                    UploadErrors(this, errors);
                }
            }
        }

        private static List<string> GetImagesFileNames()
        {
            // Images come from the current room's document folder, while the XML metadata comes
            // from Get.Document.
            string documentPath = Get.CurRoom.Document.FolderPath;
            string picturesPath = Path.Combine(documentPath, "Pictures");
            if (!Directory.Exists(picturesPath))
            {
                return new List<string>();
            }

            // Only these four patterns are collected, in jpg, bmp, png, tif order, so other image
            // types in the folder are not uploaded.
            List<string> imageFileNames = new List<string>(Directory.GetFiles(picturesPath, "*.jpg"));

            IEnumerable<string> ret = Directory.GetFiles(picturesPath, "*.bmp");
            imageFileNames.AddRange(ret);
            ret = Directory.GetFiles(picturesPath, "*.png");
            imageFileNames.AddRange(ret);
            ret = Directory.GetFiles(picturesPath, "*.tif");
            imageFileNames.AddRange(ret);

            return imageFileNames;
        }

        /// <summary>
        /// compose upload xml data
        /// </summary>
        /// <param name="doc">document</param>
        /// <param name="str"></param>
        /// <param name="fileName"></param>
        /// <param name="totalCount"></param>
        /// <param name="currentCount"></param>
        /// <returns></returns>
        private static string BuildPostDataString(Priteza.Datamodel.Document.Document doc, string str, string fileName, int totalCount, int currentCount)
        {
            if (doc == null)
            {
                // An empty payload is still passed on to the service by the caller.
                return "";
            }

            // When ProjectInfo is null, the four project elements are written empty rather than
            // omitted.
            ProjectInfo projectInfo = Get.Document.ProjectInfo;

            string param = "";

            param = @"<?xml version=""1.0"" encoding=""UTF-8""?>";
            param += @"<priteza xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">";
            param += "<ProjectId>" + ((projectInfo != null) ? EncodeString(projectInfo.Id) : "") + "</ProjectId>";
            param += "<ProjectGuid>" + ((projectInfo != null) ? EncodeString(projectInfo.Description) : "") + "</ProjectGuid>";
            param += "<RoomTypeRef>" + ((projectInfo != null) ? EncodeString(projectInfo.RoomTypeRef) : "") + "</RoomTypeRef>";
            param += "<RoomId>" + ((projectInfo != null) ? EncodeString(projectInfo.RoomId.ToString()) : "") + "</RoomId>";
            // Sends the folder path with the configured projects root removed, not the full local
            // path.
            param += "<ProjectFileName>" + EncodeString(GetRelativeProjectPath(doc.FolderPath)) + "</ProjectFileName>";
            param += "<TotalNumberFiles>" + totalCount + "</TotalNumberFiles>";
            param += "<CurrenNumberFile>" + currentCount + "</CurrenNumberFile>";
            param += "<Images>";
            // Only the name needs escaping, since the base64 alphabet contains no XML-special
            // characters.
            param += BuildImageString(EncodeString(fileName), str);
            param += "</Images>";
            param += "</priteza>";
            return param;
        }

        /// <summary>
        /// Returns project relative path
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        private static string GetRelativeProjectPath(string fullPath)
        {
            string retVal = Path.GetFullPath(fullPath);

            // For example, with projects path C:\P and folder C:\P\A\B, the result is \A\B.
            // Replace is case-sensitive and removes every occurrence, not just a leading one.
            retVal = retVal.Replace(Path.GetFullPath(Get.PritezaSettings.ProjectsPath), "");

            return retVal;
        }

        /// <summary>
        /// convert image which is in path to base64string
        /// </summary>
        /// <param name="path">image full path</param>
        /// <returns>image in base64 string ecoding</returns>
        private static string ConvertImageToBase64String(string path)
        {
            string result = string.Empty;
            // Decodes the image and saves it again in its own format, so the bytes may differ from
            // the file on disk.
            using (Image image = Image.FromFile(path))
            {
                using (MemoryStream m = new MemoryStream())
                {
                    image.Save(m, image.RawFormat);
                    byte[] imageBytes = m.ToArray();

                    // Convert byte[] to Base64 String
                    result = Convert.ToBase64String(imageBytes);
                    return result;
                }
            }
        }

        /// <summary>
        /// convert image which is in path to base64string encoding data
        /// </summary>
        /// <param name="fs">image stream</param>
        /// <returns>image in base64 string encoding</returns>
        private static string ConvertToBase64String(Stream fs)
        {
            // Reads the whole stream into one array, so the stream length must fit in an int.
            fs.Seek(0, SeekOrigin.Begin);
            byte[] data = new byte[fs.Length];
            fs.Read(data, 0, (int)fs.Length);
            string base64String = Convert.ToBase64String(data);
            StringBuilder sb = new StringBuilder();
            //divide big string to strings with 64 symbols length
            for (int i = 0; i < base64String.Length; i++)
            {
                // For a 150-character string, i = 0 and 1 append 64 characters each. At i = 2,
                // index 128 plus 64 exceeds 150, so the last 22 are appended and the loop breaks.
                // When the length is an exact multiple of 64, the final pass appends an empty
                // line, and an empty input gives an empty result.
                int index = i * 64;
                if (base64String.Length >= index + 64)
                {
                    sb.AppendLine(base64String.Substring(index, 64));
                }
                else
                {
                    sb.AppendLine(base64String.Substring(index, base64String.Length - index));
                    break;
                }
            }
            return sb.ToString();
        }

        private static string BuildImageString(string fileName, string imageString)
        {
            try
            {
                string result;
                // The attributes are fixed text, and fileName is expected to be escaped already by
                // the caller.
                result = "<image name = \"" + fileName + "\" Encoding = \"base64\" Type=\"image / jpeg\"> ";
                result += imageString;
                result += "</image>";
                return result;
            }
            catch (Exception)
            {
                // On failure, the image element is dropped, leaving an empty Images element in the
                // payload.
                return "";
            }
        }

        /// <summary>
        /// Escapes XML-special characters by writing the text through an XmlTextWriter and reading
        /// it back. ReadLine returns only the text before the first line break, and returns null
        /// for an empty string.
        /// </summary>
        private static string EncodeString(string param)
        {
            if (param == null)
            {
                return "";
            }
            MemoryStream ms = new MemoryStream();
            XmlTextWriter tw = new XmlTextWriter(ms, Encoding.UTF8);
            tw.WriteString(param);
            tw.Flush();
            ms.Seek(0, SeekOrigin.Begin);
            StreamReader sr = new StreamReader(ms);
            return sr.ReadLine();

        }
    }
}
