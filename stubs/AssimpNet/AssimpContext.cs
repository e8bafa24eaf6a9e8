// Stand-in for AssimpNet (assembly AssimpNet, namespace Assimp): only the members that
// 031_Priteza (Priteza.CylaRex.Import.AssimpModelImporter) calls. Assimp's native importer is not
// here: ImportFile reports failure by returning no scene, which the callers treat as an
// unreadable file (face count 0, no geometry).
using System;

namespace Assimp
{
    /// <summary>Post-processing steps the importer is asked to apply.</summary>
    [Flags]
    public enum PostProcessSteps
    {
        None = 0,
        JoinIdenticalVertices = 0x2,
        Triangulate = 0x8,
        GenerateNormals = 0x20,
        PreTransformVertices = 0x100,
    }

    /// <summary>Import context of the native library.</summary>
    public sealed class AssimpContext : IDisposable
    {
        /// <summary>
        /// The native importer is not available, so no file can be read: the result is always
        /// null, the value the callers check for an unreadable file.
        /// </summary>
        public Scene ImportFile(string file, PostProcessSteps postProcessFlags)
        {
            if (file == null)
                throw new ArgumentNullException(nameof(file));
            return null;
        }

        public void Dispose()
        {
        }
    }
}
