/*
 * Static helpers that extract image and link URIs from HTML, download a URI into the temp
 * Downloads folder, unpack a project bundle from a byte buffer and fetch an image over HTTP.
 * Relative links are resolved against a base that GetURLFromProperties derives from the same HTML,
 * either from the first http URL or from a SourceURL line such as the Windows HTML clipboard
 * format carries. DownloadFile routes to the modal DownloadProgressForm or to a blocking WebClient
 * download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Priteza.Framework.Get;
using Priteza.Framework.Util.FileUtils;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace Priteza.Framework.Util.Web
{
    public class WebDownloader
    {
        public static List<Uri> FetchIMGLinksFromHtmlSource(string htmlSource)
        {
            List<Uri> urls = new List<Uri>();
            if (htmlSource == null)
            {
                return urls;
            }

            // The captured value must be followed by a space or quote, so <img src="a.png">
            // captures a.png, while <img src=a.png> gives no match.
            string pattern = @"<img[^>]*?src\s*=\s*[""']?([^'"" >]+?)[ '""][^>]*?>";
            foreach (Match match in Regex.Matches(htmlSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var url = match.Groups[1].Value;

                Uri newUri = null;
                try
                {
                    // Absolute URLs parse directly; relative ones throw UriFormatException and are
                    // joined to a base recomputed from the whole document.
                    newUri = new Uri(url);
                }
                catch (UriFormatException)
                {
                    var source = GetURLFromProperties(htmlSource);
                    if (!string.IsNullOrEmpty(source))
                    {
                        newUri = new Uri(source + url);
                    }
                }
                if (newUri != null)
                {
                    urls.Add(newUri);
                }
            }

            // Removes duplicates by AbsoluteUri, keeping the first Uri seen for each.
            var dictionary = new Dictionary<string, Uri>();
            foreach (var uri in urls)
            {
                if (!dictionary.ContainsKey(uri.AbsoluteUri))
                {
                        dictionary.Add(uri.AbsoluteUri, uri);
                }
            }
            return dictionary.Values.ToList();
        }

        public static List<Uri> FetchDownloadLinksFromHtmlSource(string htmlSource)
        {
            List<Uri> urls = new List<Uri>();
            if (htmlSource == null)
            {
                return urls;
            }

            // Same capture rules as the img pattern, applied to href.
            string pattern = @"<a[^>]*?href\s*=\s*[""']?([^'"" >]+?)[ '""][^>]*?>";
            foreach (Match match in Regex.Matches(htmlSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var url = match.Groups[1].Value;

                Uri newUri = null;
                try
                {
                    newUri = new Uri(url);
                }
                catch (UriFormatException)
                {
                    var source = GetURLFromProperties(htmlSource);
                    if (!string.IsNullOrEmpty(source))
                    {
                        // Unlike the image case, the Uri(base, relative) constructor applies
                        // standard resolution, so "../x" and "/x" are resolved against the base;
                        // duplicates are kept.
                        newUri = new Uri(source);
                        newUri = new Uri(newUri, url);
                    }
                }
                if (newUri != null)
                {
                    urls.Add(newUri);

                }
            }
            return urls;
        }
        

        private static string GetURLFromProperties(string htmlSource)
        {
            string pattern = @"http?://[^'""]+";
            //Ustawienia IE
            foreach (Match match in Regex.Matches(htmlSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var url = match.Groups[0].Value;
                Uri fileLink = new Uri(url);

                // The match stops only at quotes, so it can run into a line break; LocalPath is
                // cut at the first carriage return before taking the directory.
                var crIndex = fileLink.LocalPath.IndexOf("\r");
                var path = Path.GetDirectoryName(crIndex >= 0 ? fileLink.LocalPath.Substring(0, crIndex) : fileLink.LocalPath).Replace("\\", "/");

                if (!String.IsNullOrEmpty(path))
                {
                    path += "/";
                }
                // Returning inside the loop means only the first match is used.
                return fileLink.Scheme + "://" + fileLink.Host + ":" + fileLink.Port + path;
            }

            //ustawienia Firefox
            pattern = @"SourceURL?[^'""]+";
            foreach (Match match in Regex.Matches(htmlSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var url = match.Groups[0].Value.Replace("SourceURL:", "").Replace("file://localhost/", "");
                Uri fileLink = new Uri(url);

                var crIndex = fileLink.LocalPath.IndexOf("\r");
                var path = Path.GetDirectoryName(crIndex >= 0 ? fileLink.LocalPath.Substring(0, crIndex) : fileLink.LocalPath).Replace("\\", "/");

                if (!String.IsNullOrEmpty(path))
                {
                    path += "/";
                }
                // For file links only the directory, with forward slashes, is returned, without
                // scheme or host.
                if (fileLink.Scheme.ToLowerInvariant() == "file")
                {
                    return path;
                }
                return fileLink.Scheme + "://" + fileLink.Host + ":" + fileLink.Port + path;
            }


            return string.Empty;
        }


        public static string UriEncode(string str)
        {
            return System.Web.HttpUtility.UrlEncode(str);
        }

        public static string DownloadFile(Uri uri, bool showPogressDialog = false, NetworkCredential credentials = null)
        {
            // A file URI is rebuilt from its decoded local path; for example, %20 becomes a space.
            if (uri.Scheme.ToLowerInvariant() == "file")
            {
                uri = new Uri(System.Web.HttpUtility.UrlDecode(uri.LocalPath));
            }

            // On this path a user cancel returns an empty string even though DownloadProgressForm
            // built a file path.
            if(showPogressDialog)
            {
                DownloadProgressForm dialog = new DownloadProgressForm();                
                string filePath = dialog.DownloadFile(uri, credentials);
                if(dialog.Cancel)
                {
                    return string.Empty;
                }
                return filePath;
            }
            return DownloadFileWithProxyInfo(uri);
        }

        /// <summary>
        /// Blocking variant that returns an empty string on any exception. The file name comes from
        /// a hyphen-stripped GUID, and the extension is cleaned only when the raw one is empty.
        /// </summary>
        private static string DownloadFileWithProxyInfo(Uri uri)
        {
            string filePath = String.Empty;

            try
            {
                System.Net.WebClient webClient = new System.Net.WebClient();
                
                string fileName = Guid.NewGuid().ToString().Replace("-", "");

                var tempDownloadFolder = Path.Combine(Get.PritezaSettings.TempPath, "Downloads");

                var extension = Path.GetExtension(uri.LocalPath);

                if(String.IsNullOrEmpty(extension))
                {
                    extension = Path.GetExtension(IOUtils.RemoveProhibitedChars(uri.LocalPath));
                }

                if (!System.IO.Directory.Exists(tempDownloadFolder))
                {
                    System.IO.Directory.CreateDirectory(tempDownloadFolder);
                }
                
               filePath = tempDownloadFolder + "\\" + fileName + extension;

                // Blocks until the file is fully written.
                webClient.DownloadFile(uri, filePath);


                webClient.Dispose();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
            return filePath;
        }



        /// <summary>
        /// The buffer starts with an 8-byte Int64 header length, then a BinaryFormatter list of
        /// (name, length) pairs, then the file bytes back to back in list order. For example, a
        /// header length of 200 puts the first file at offset 208. Files go under
        /// destFolder\&lt;first .vpr name without extension&gt;, and that folder is returned.
        /// </summary>
        public static string ReadPorojectFilesFromBuffer(byte[] buffer, string destFolder)
        {
            byte[] tmp = new byte[sizeof(Int64)];
            string destFilePath = string.Empty;

            for (int i = 0; i < sizeof(Int64); i++)
            {
                tmp[i] = buffer[i];
            }

            // BitConverter reads in the machine's byte order.
            Int64 headerSize = BitConverter.ToInt64(tmp, 0);

            Byte[] header = new byte[headerSize];
            
            for (int i = sizeof(Int64); i < headerSize + sizeof(Int64); i++)
            {
                header[i - sizeof(Int64)] = buffer[i];
            }

            List<Tuple<string, Int64>> infoData = null;
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(header))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder maps the serialized type names to types during deserialization.
                binaryFormatter.Binder = new Priteza.Datamodel.Document.DocumentSerializationBinder();
                infoData = (List<Tuple<string, Int64>>) binaryFormatter.Deserialize(memoryStream);
            }

            var fileName = string.Empty;
            //Szukam nazwy wzorcowej
            foreach (var file in infoData)
            {
                if (file.Item1.ToLowerInvariant().EndsWith(".vpr"))
                {
                    // The name is lowercased, and every ".vpr" is removed, so "A.vpr.vpr" becomes
                    // "a". With no .vpr entry, files go directly under destFolder.
                    fileName = file.Item1.ToLowerInvariant().Replace(".vpr", "");
                    break;
                }
            }

            // The trailing separator keeps a sibling such as "dest2" from passing a prefix test
            // for "dest".
            string baseFolder = Path.GetFullPath(destFolder + "\\");

            destFolder = destFolder + "\\" + fileName;

            Int64 startPos = sizeof(Int64) + headerSize;

            //Odczyt plików
            foreach (var file in infoData)
            {
                byte[] fileBytes = new byte[file.Item2];
                for (Int64 i = startPos; i < startPos + file.Item2; i++)
                {
                    fileBytes[i - startPos] = buffer[i];
                }

                string filePath = destFolder + "\\" + file.Item1;
                // GetFullPath resolves ".." segments, so an entry that lands outside destFolder
                // throws InvalidDataException; files earlier in the list are already written by
                // then.
                if (!Path.GetFullPath(filePath).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidDataException("Project file entry points outside the destination folder.");
                }
                var path = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                
                using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
                {
                    BinaryWriter writer = new BinaryWriter(fileStream);
                    writer.Write(fileBytes);
                }
                // Advances past this file's bytes so the next entry reads the following range.
                startPos += file.Item2;
            }

            return destFolder;
        }


        /// <summary>
        /// Returns true only for a 200, 301 or 302 response whose Content-Type starts with "image",
        /// after copying the body to fileName. Any exception from GetResponse, including the
        /// WebException that HttpWebRequest throws for error statuses, returns false.
        /// </summary>
        public static bool DownloadImageFile(string uri, string fileName)
        {
          HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(uri);

          HttpWebResponse response;
          try
          {
              response = (HttpWebResponse)request.GetResponse();
          }
          catch (Exception)
          {
              return false;
          }
          using (response)
          if (response.StatusCode == HttpStatusCode.OK || 
              response.StatusCode == HttpStatusCode.MovedPermanently || 
              response.StatusCode == HttpStatusCode.Found)
          {
              if (response.ContentType.StartsWith("image", StringComparison.OrdinalIgnoreCase))
              {
                  using (Stream inputStream = response.GetResponseStream())
                  using (Stream outputStream = File.Create(fileName))
                  {
                      byte[] buffer = new byte[4096];
                      int bytesRead;
                      // The last pass writes a zero-length chunk when Read returns 0, then the
                      // loop stops.
                      do
                      {
                          bytesRead = inputStream.Read(buffer, 0, buffer.Length);
                          outputStream.Write(buffer, 0, bytesRead);
                      } while (bytesRead != 0);
                  }
                  return true;
              }
          }               
          return false;
      }
    }
}
