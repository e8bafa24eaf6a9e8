/*
 * Wraps a zip archive that holds content.xml plus Images and Geometry folders. Create and Open
 * build the zip and its ContentRoot, and the private constructor then attaches one ResourceGroup
 * per folder, which scans that folder or adds it. Callers edit Content and the two groups, then
 * call Save to serialize Content into content.xml and write the whole archive. Dispose releases
 * the zip and then the streams held by the groups.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Ionic.Zip;
using Priteza.LorleRel.Layout.Scene3DOpenDocument.ContentModel;

namespace Priteza.LorleRel.Layout.Scene3DOpenDocument
{
    public class Document : IDisposable
    {
        private const string ContentEntryName = "content.xml";
        private const string ImageResourceFolderName = "Images";
        private const string GeometryResourceFolderName = "Geometry";
        
        private readonly ZipFile m_zip;
        public ContentRoot Content;

        public ResourceGroup ImageReources { get; private set; }
        public ResourceGroup GeometryReources { get; private set; }

        private Document(ZipFile zip, ContentRoot content)
        {
            m_zip = zip;
            Content = content;
            ImageReources = new ResourceGroup(m_zip, ImageResourceFolderName);
            GeometryReources = new ResourceGroup(m_zip, GeometryResourceFolderName);
        }

        public static Document Create(string fileName)
        {
            // Deleting any existing file makes the new zip start empty, and nothing is written to
            // disk until Save.
            if (File.Exists(fileName)) File.Delete(fileName);

            var zip = new ZipFile(fileName);
            var content = new ContentRoot();

            return new Document(zip, content);
        }

        public static Document Open(string fileName)
        {
            // The zip keeps its file name and reads entries from the file on demand, so the
            // document stays usable and Save writes back to that file.
            var zip = ZipFile.Read(fileName);
            var content = ReadContent(zip);

            return new Document(zip, content);
        }

        public static Document Open(Stream stream)
        {
            // A zip read from a stream has no file name of its own, so Save relies on how the
            // library handles stream-read archives.
            var zip = ZipFile.Read(stream);
            var content = ReadContent(zip);

            return new Document(zip, content);
        }

        private static ContentRoot ReadContent(ZipFile zip)
        {
            // The archive is expected to contain content.xml at its root.
            var contentEntry = zip[ContentEntryName];

            var stream = new MemoryStream();
            contentEntry.Extract(stream);
            stream.Seek(0, SeekOrigin.Begin);

            // The empty default namespace makes the elements serialize and deserialize without a
            // namespace.
            var xml = new XmlSerializer(typeof(ContentRoot), string.Empty);
            var rootObject = (ContentRoot)xml.Deserialize(stream);

            return rootObject;
        }

        public void Save()
        {
            using (var stream = new MemoryStream())
            {
                var xml = new XmlSerializer(typeof(ContentRoot), string.Empty);
                xml.Serialize(stream, Content);
                stream.Seek(0, SeekOrigin.Begin);

                // The zip reads the entry's source stream only when the archive is saved. That is
                // why m_zip.Save runs inside the using block, before the stream is disposed.
                if (m_zip.ContainsEntry(ContentEntryName)) 
                    m_zip.UpdateEntry(ContentEntryName, stream);
                else 
                    m_zip.AddEntry(ContentEntryName, stream);

                m_zip.Save();

                stream.Close();
            }
        }

        /// <summary>
        /// The zip is disposed first, and then the groups close the memory streams that their
        /// stream-backed resources own.
        /// </summary>
        public void Dispose()
        {
            m_zip.Dispose();
            ImageReources.Dispose();
            GeometryReources.Dispose();
        }
    }
}
