/*
 * Prepares texture files for export by writing reduced copies of images larger than a target size
 * into an output folder, optionally converting them to JPEG. It also has small helpers for texture
 * images and coordinates. ScaleDownTextureToTargetSize derives the output name and serialises work
 * on that name through a per-path lock object. It reuses a file that already exists, or else calls
 * ScaleDownMapIfNeededAndSaveItToFile, which may return the original path when no copy is needed.
 * Encoding goes through SaveImageToStream at quality 90.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Materials.Textures;

namespace GltfExporter
{
    public static class Tools
    {
        /// <summary>
        /// Holds one lock object per output path, compared ignoring case, so paths that differ only
        /// in letter case share a lock.
        /// </summary>
        private static readonly ConcurrentDictionary<string, object> s_fileResizedTextureLocks =
            new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Provides the name for a resized texture in the folder: "origName_resized.jpg" when forcing jpeg,
        /// otherwise "origName_resized.origExtension"
        /// </summary>
        public static string CalculateFileNameOfResizedTextureInFolder(string originalFileName, string pathToFolder, bool forceJpegOutput)
        {
            // GetExtension keeps the leading dot. For example, "C:\a\wood.png" with folder "out"
            // gives "out\wood_resized.png", or "out\wood_resized.jpg" when JPEG is forced.
            string fileNameExtension = forceJpegOutput ? ".jpg" : Path.GetExtension(originalFileName);
            string resizedTextureFileName = Path.GetFileNameWithoutExtension(originalFileName)
                + "_resized"
                + fileNameExtension;

            return Path.Combine(pathToFolder, resizedTextureFileName);
        }

        /// <summary>
        /// Scales down given texture file to a given target resizing value
        /// </summary>
        public static string ScaleDownTextureToTargetSize(int targetResizeValue, string pathToOriginalTexture, string pathToOutputFolder, bool forceJpegOutput = false)
        {
            string pathToResizedTexture = CalculateFileNameOfResizedTextureInFolder(pathToOriginalTexture, pathToOutputFolder, forceJpegOutput);

            // While the entry exists, concurrent callers for the same output path get the same
            // object from GetOrAdd.
            var t_fileLock = s_fileResizedTextureLocks.GetOrAdd(pathToResizedTexture, _ => new object());

            try
            {
                lock (t_fileLock)
                {
                    // The check is inside the lock so that a caller who waited sees the file
                    // written by the first caller and does not encode it again. When the original
                    // path was returned, no file exists, so later calls load the original again.
                    if (File.Exists(pathToResizedTexture))
                    {
                        //the texture was already resized previously
                        return pathToResizedTexture;
                    }
                    return ScaleDownMapIfNeededAndSaveItToFile(pathToOriginalTexture, targetResizeValue, pathToResizedTexture, forceJpegOutput);
                }
            }
            finally
            {
                // Removes the entry after each call so lock objects do not accumulate across
                // exports.
                s_fileResizedTextureLocks.TryRemove(pathToResizedTexture, out t_fileLock);
            }
        }
        /// <summary>
        /// Loads the whole image. It returns the original path when the image already fits and
        /// needs no conversion; otherwise it writes the output path and returns it.
        /// </summary>
        public static string ScaleDownMapIfNeededAndSaveItToFile(string pathToOriginalMap, int targetResizeValue, string pathToResizedMap, bool forceJpegOutput)
        {
            using (Bitmap originalBitmap = new Bitmap(pathToOriginalMap))
            {
                if (originalBitmap.Size.Width > targetResizeValue
                    || originalBitmap.Size.Height > targetResizeValue)
                {
                    // The longer side becomes the target and the shorter side keeps the aspect
                    // ratio, with at least 1 pixel. For a 4000x2000 image with target 1024, the
                    // ratio is 0.5, so the result is 1024x512; a square image gets target by
                    // target.
                    int newHeight = targetResizeValue;
                    int newWidth = targetResizeValue;
                    float aspectRatio = (float)originalBitmap.Height / (float)originalBitmap.Width;

                    if (originalBitmap.Size.Height > originalBitmap.Size.Width)
                    {
                        // For a portrait image of 1000x3000 with target 1024, the ratio is 3, so
                        // the width is (int)341.33 = 341.
                        newWidth = Math.Max((int)(targetResizeValue / aspectRatio), 1);
                    }
                    if (originalBitmap.Size.Width > originalBitmap.Size.Height)
                    {
                        newHeight = Math.Max((int)(targetResizeValue * aspectRatio), 1);
                    }

                    using (Bitmap bitmapCopy = new Bitmap(originalBitmap, newWidth, newHeight))
                    {
                        using (var outputStream = new FileStream(pathToResizedMap, FileMode.Create, FileAccess.ReadWrite))
                        {
                            // The output keeps the source format unless JPEG is forced.
                            Guid outputFormat = forceJpegOutput ? ImageFormat.Jpeg.Guid : originalBitmap.RawFormat.Guid;
                            SaveImageToStream(bitmapCopy, outputStream, outputFormat);
                        }
                    }
                }
                else
                {
                    // A small image is reused in place unless JPEG is forced and it is not already
                    // JPEG.
                    if (!forceJpegOutput || originalBitmap.RawFormat.Equals(ImageFormat.Jpeg))
                    {
                        return pathToOriginalMap; //original texture is good and no need to save copy of it
                    }

                    //texture is good but it is not jpeg, but jpeg output was forced and we need to change it to jpeg
                    using (var outputStream = new FileStream(pathToResizedMap, FileMode.Create, FileAccess.ReadWrite))
                    {
                        SaveImageToStream(originalBitmap, outputStream, ImageFormat.Jpeg.Guid);
                    }
                }
                return pathToResizedMap;
            }
        }
        /// <summary>
        /// Picks the installed GDI+ encoder whose FormatID equals the requested format, so the same
        /// quality parameter is passed for every format.
        /// </summary>
        private static void SaveImageToStream(Bitmap bitmap, Stream outputStream, Guid imageFormat)
        {
            System.Drawing.Imaging.Encoder qualityEncoder = System.Drawing.Imaging.Encoder.Quality;
            EncoderParameters encoderParameters = new EncoderParameters(1);
            encoderParameters.Param[0] = new EncoderParameter(qualityEncoder, 90L);//in range from 0 to 100
            ImageCodecInfo jpegCodec = ImageCodecInfo.GetImageEncoders().FirstOrDefault(ci => ci.FormatID == imageFormat);
            bitmap.Save(outputStream, jpegCodec, encoderParameters);
        }

        /// <summary>
        /// Infinite texture coordinates become 0; NaN is left to the caller.
        /// </summary>
        public static float MakeZeroIfInfinity(this float value)
        {
            return float.IsInfinity(value) ? 0.0f : value;
        }

        /// <summary>
        /// The texture's image as loaded (and cached) by the texture loader.
        /// </summary>
        public static Bitmap GetImage(this ITextureSource textureSource)
        {
            // When the loaded image is already a Bitmap, that same instance is returned; otherwise
            // a new Bitmap is drawn from it, so callers get either the loader's object or a new
            // one.
            Image image = ExternalManagers.TextureImageLoader.GetTextureImage(textureSource, false, true);
            return image as Bitmap ?? new Bitmap(image);
        }

        /// <summary>
        /// A new bitmap of the texture, which the caller disposes.
        /// </summary>
        public static Bitmap CreateBitmap(this ITextureSource textureSource)
        {
            // Always copies into a new Bitmap, even when the loader returned one, so disposing it
            // does not touch the loader's image.
            return new Bitmap(ExternalManagers.TextureImageLoader.GetTextureImage(textureSource, false, true));
        }
    }
}
