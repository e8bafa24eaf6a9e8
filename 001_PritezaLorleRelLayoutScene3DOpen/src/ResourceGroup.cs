/*
 * Exposes one top-level folder of the zip as a named, enumerable list of ResourceInfo items. The
 * constructor makes sure the folder entry exists and records each file beneath it as a zip-backed
 * item. AddStream and AddFile register new content as stream-backed or file-backed items and add a
 * matching zip entry, and RemoveResource drops both. GetResourceStream then reads the bytes from
 * whichever origin the item records. Lookups match names exactly, while clash checks ignore case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Ionic.Zip;
using System.Linq;

namespace Priteza.LorleRel.Layout.Scene3DOpenDocument
{
    [DebuggerDisplay("Name: {Name}; Items: {m_items.Count}")]
    public class ResourceGroup : IEnumerable<ResourceInfo>, IDisposable
    {
        private readonly ZipFile m_zip;
        private readonly List<ResourceInfo> m_items = new List<ResourceInfo>();

        public string Name { get; private set; }

        public ResourceInfo this[string name]
        {
            get
            {
                // Returns the first item whose name matches exactly, with case counted, and
                // otherwise throws ResourceNotFoundException.
                foreach (var item in m_items.Where(i => i.Name == name))
                    return item;

                throw new ResourceNotFoundException(Name, name);
            }
        }


        public ResourceGroup(ZipFile zip, string name)
        {
            m_zip = zip;
            Name = name;
            // Zip entry names use forward slashes, and a trailing slash marks a directory entry.
            string searchPath = Name + "/";

            if(!m_zip.ContainsEntry(searchPath))
                m_zip.AddDirectoryByName(Name);

            foreach (string filteName in m_zip.EntryFileNames)
            {
                // This skips the directory entry itself. Deeper entries keep their subpath, so
                // "Images/a/b.png" becomes "a/b.png".
                if (filteName.StartsWith(searchPath) && filteName.Length > searchPath.Length)
                {
                    var resource = ResourceInfo.FromZip(Name, filteName.Substring(searchPath.Length));
                    m_items.Add(resource);
                }
            }
        }

        public bool ContainsResources(string name) => m_items.Any(i => string.Compare(i.Name, name, StringComparison.InvariantCultureIgnoreCase) == 0);

        public ResourceInfo AddStream(Stream stream, string preferredName)
        {
            // Rejecting invalid file-name characters, path separators included, keeps the resource
            // directly under the group folder.
            if (preferredName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("Name of the resource should be tolerant to file name ruels.", "");

            string name = preferredName;

            // If "a.png" already exists, the loop tries "1_a.png", then "2_a.png", and so on until
            // a name is free, comparing without case.
            if (ContainsResources(preferredName))
            {
                int ind = 1;

                while (ContainsResources(name = ind + "_" + preferredName)) ind++;
            }
            
            // The whole source stream is copied from position 0 into a buffer, so the caller may
            // close its stream afterwards. The new MemoryStream is owned by the ResourceInfo and
            // closed in Dispose.
            var buffer = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(buffer, 0, (int) stream.Length);

            var info = ResourceInfo.FromStream(Name, name, new MemoryStream(buffer));
            m_items.Add(info);
            // The zip reads this stream when the archive is saved, so it must stay open until
            // then.
            m_zip.AddEntry(Name + "/" + name, info.OriginStream);

            return info;
        }

        public ResourceInfo AddFile(string pathToFile)
        {
            string filename = Path.GetFileName(pathToFile);

            // On a name clash the file goes through AddStream, which renames it and copies its
            // bytes now. Otherwise the item only refers to the path on disk.
            if (ContainsResources(filename))
            {
                using (var stream = File.OpenRead(pathToFile))
                {
                    var resource = AddStream(stream, Path.GetFileName(pathToFile));
                    stream.Close();

                    return resource;
                }
            }

            var resourceInfo = ResourceInfo.FromFile(Name, filename, pathToFile);
            m_items.Add(resourceInfo);
            // The file is stored under the group folder with its own file name, and the zip reads
            // it from disk at save time.
            m_zip.AddFile(pathToFile, Name);

            return resourceInfo;
        }

        public void RemoveResource(string name)
        {
            // Removes the item from the in-memory list and its entry from the zip.
            var resource = FindResource(name);
            m_items.Remove(resource);
            m_zip.RemoveEntry(Name + "/" + resource.Name);
        }

        private ResourceInfo FindResource(string resourceName)
        {
            foreach (var item in m_items.Where(i => i.Name == resourceName))
                return item;

            throw new ResourceNotFoundException(Name, resourceName);
        }

        public Stream GetResourceStream(string resourceName)
        {
            var resource = FindResource(resourceName);

            // For the File and Zip origins the caller gets a new stream positioned at 0 and must
            // dispose it.
            switch (resource.Origin)
            {
                case ResourceOrigin.File:
                {
                    return new FileStream(resource.OriginFileName, FileMode.Open, FileAccess.Read);
                }
                case ResourceOrigin.Stream:
                {
                    // The stored buffer is copied so that readers never move or close the stream
                    // kept for saving.
                    var output = new MemoryStream();
                    resource.OriginStream.Seek(0, SeekOrigin.Begin);
                    resource.OriginStream.WriteTo(output);
                    output.Seek(0, SeekOrigin.Begin);
                    return output;
                }
                case ResourceOrigin.Zip:
                {
                    string zipSearchPath = Name + "/" + resourceName;
                    var zipEntry = m_zip[zipSearchPath];
                    var output = new MemoryStream();
                    zipEntry.Extract(output);
                    output.Seek(0, SeekOrigin.Begin);

                    return output;
                }

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IEnumerator<ResourceInfo> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Only the file-name part of fileResourceName is used. The zip recreates the group folder
        /// under path, so "Images/x.png" extracted to C:\out ends up at C:\out\Images\x.png, which
        /// is the path returned.
        /// </summary>
        public string ExtractFile(string path, string fileResourceName)
        {
            string zipSearchPath = Name + "/" + Path.GetFileName(fileResourceName);
            m_zip[zipSearchPath].Extract(path, ExtractExistingFileAction.OverwriteSilently);

            return Path.Combine(path, zipSearchPath.Replace("/", "\\"));
        }

        /// <summary>
        /// Only stream-backed items own a stream. Clearing the list leaves the zip entries
        /// untouched.
        /// </summary>
        public void Dispose()
        {
            foreach (var info in m_items.Where(i => i.Origin == ResourceOrigin.Stream))
            {
                info.OriginStream.Close();
                info.OriginStream.Dispose();
            }

            m_items.Clear();
        }
    }
}
