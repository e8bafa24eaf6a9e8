/*
 * Loads a material's diffuse map or preview image from its stream into an Image, optionally fitted
 * to a size, and resolves a texture path to an existing file by probing folders in a fixed order.
 * The placeholder image is read once, when the class is first used, and every caller shares that
 * one instance. Missing maps or streams give null; unresolved paths give an empty string.
 */
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Util;

namespace Priteza.Framework.Document
{
    public static class TextureImageManager
    {
        public static Image NAImage => NaImgae;

        private static readonly Image NaImgae = Get.SkinManager.GetImageById("\\ImageListView\\corrupted.png");

        public static Image GetTextureImage(Material material)
        {
            return GetTextureImageFromMaterial(material);
        }

        private static Image GetTextureImageFromMaterial(Material mat)
        {
            if (mat.DiffuseMap != null)
            {
                Stream stream;
                // A map without a stream yields null, not an exception.
                if ((stream = mat.DiffuseMap.GetStream()) != null)
                    return ImageUtil.LoadFromEncodedStream(stream);
            }
            return null;
        }

        public static Image GetPreviewImage(Material material)
        {
            if (material.PreviewImage != null)
            {
                Stream stream;
                if ((stream = material.PreviewImage.GetStream()) != null)
                    return ImageUtil.LoadFromEncodedStream(stream);
            }
            return null;
        }

        public static Image GetTextureImage(Material material, Size size)
        {
            var image = GetTextureImage(material);
            // No texture means no scaling, so null passes straight through.
            return image == null ? null : ImageUtil.FitImageToScale(image, size);
        }

        public static string GetTextureFileName(string relativeTexturePath)
        {
            // A path that already exists, relative to the working directory, wins and comes back
            // absolute.
            if (File.Exists(relativeTexturePath)) return Path.GetFullPath(relativeTexturePath);
            var matIndex = relativeTexturePath.IndexOf("\\mat\\");
            // Keeps the three characters before "\mat\": "C:\lib\abc\mat\x.png" has the marker at
            // index 10, so seven characters go, leaving "abc\mat\x.png".
            if (matIndex != -1) relativeTexturePath = relativeTexturePath.Remove(0, matIndex - 3);
            // Any remaining drive-rooted path is cut down to its file name.
            if (relativeTexturePath.IndexOf(":\\") != -1) relativeTexturePath = Path.GetFileName(relativeTexturePath);
            var directoryName = Get.DocumentManager.CurrentProjectFolder;
            // Project folders are searched only while a document is open and a project folder is
            // known.
            if (Get.Document != null && directoryName != null)
            {
                var fullPath = Path.GetFullPath(Path.Combine(directoryName, "Data\\TextureImages") + "\\" + relativeTexturePath);
                if (File.Exists(fullPath)) return fullPath;
                var path2 = Path.GetFullPath(Get.PritezaSettings.DrametroDatabasePath + "\\" + relativeTexturePath);
                if (File.Exists(path2)) return path2;
            }
            // Fallback order is the textures path, then the material library, then the program
            // path.
            var textureInDrametroLibrary = Get.PritezaSettings.TexturesPath + "\\";
            var pritezaPath = Get.PritezaSettings.PritezaPath + "\\";
            var matLibraryPath = Get.PritezaSettings.MaterialLibraryPath + "\\";
            var path = Path.GetFullPath(textureInDrametroLibrary) + "\\" + relativeTexturePath;
            if (File.Exists(path)) return path;
            var matLibraryTexturePath = matLibraryPath + "\\" + relativeTexturePath;
            if (File.Exists(matLibraryTexturePath)) return matLibraryTexturePath;
            path = pritezaPath + "\\" + relativeTexturePath;
            return File.Exists(path) ? path : "";
        }

        [System.Obsolete]
        public static string GetTextureFileName(Material material)
        {
            // Only file-backed diffuse maps carry a path; anything else gives null.
            return material?.DiffuseMap is FileTextureSource source ? source.FullPath : null;
        }
    }
}
