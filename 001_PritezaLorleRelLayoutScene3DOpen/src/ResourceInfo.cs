/*
 * Value type that names a resource and its group and records where its bytes come from: an
 * in-memory stream, a file on disk, or the zip itself. Each factory method sets Origin together
 * with the one source field that origin uses, and leaves the other field null.
 */
using System.Diagnostics;
using System.IO;

namespace Priteza.LorleRel.Layout.Scene3DOpenDocument
{
    [DebuggerDisplay("Name: {Name}; Group: {Group}")]
    public struct ResourceInfo
    {
        public string Group { get; private set; }
        public string Name { get; private set; }

        internal readonly ResourceOrigin Origin;
        /// <summary>
        /// Because the type is a struct, every copy holds the same MemoryStream reference.
        /// </summary>
        internal readonly MemoryStream OriginStream;
        internal readonly string OriginFileName;

        private ResourceInfo(string groupName, string resourceName, 
                ResourceOrigin origin, MemoryStream oStream, string oPath)
        {
            // Assigning a default value first initializes every field, which lets the constructor
            // call the auto-property setters.
            this = new ResourceInfo();
            Origin = origin;
            OriginStream = oStream;
            OriginFileName = oPath;

            Group = groupName;
            Name = resourceName;
        }

        internal static ResourceInfo FromStream(string group, string name, MemoryStream stream)          => 
            new ResourceInfo(group, name, ResourceOrigin.Stream, stream, null);

        internal static ResourceInfo FromFile(string group, string name, string path)  => 
            new ResourceInfo(group, name, ResourceOrigin.File, null, path);

        internal static ResourceInfo FromZip(string group, string name) => 
            new ResourceInfo(group, name, ResourceOrigin.Zip, null, null);
    }
}
