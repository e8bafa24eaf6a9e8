using System;
using System.IO;
using GalmeRel;

namespace GeometryHelpers
{
    /// <summary>
    /// Helpers the 3D import and export of the CylaRex module share: the folder that imported
    /// textures are copied to, and turning exported normals to the writers' side.
    /// </summary>
    public static class TextureFolderProvider
    {
        /// <summary>
        /// Base folder for the textures of imported objects, ending with a separator, or null when
        /// it cannot be created.
        /// </summary>
        public static string GetImportedTexturesFolder()
        {
            try
            {
                string folder = Path.Combine(Priteza.Framework.Get.PritezaSettings.TexturesPath, "Imported") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(folder);
                return folder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Turns every normal to the opposite side, in place.
        /// </summary>
        public static void FlipNormals(Float3[] normals)
        {
            for (int i = 0; i < normals.Length; i++)
                normals[i] = -normals[i];
        }

        /// <summary>
        /// The scene writers see faces from the other side than the wrapper builds them, so the
        /// normals are flipped for them as for the VeltaZa scene.
        /// </summary>
        public static void ReverseNormalsIfNeeded(Float3[] normals)
        {
            FlipNormals(normals);
        }
    }
}
