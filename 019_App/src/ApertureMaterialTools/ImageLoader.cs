using System;
using System.Drawing;
using Priteza.Framework.Document;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;

namespace ApertureMaterialTools
{
    /// <summary>
    /// Utility class.
    /// </summary>
    public sealed class ImageLoader
    {
        #region TEXTURES

        /// <summary>
        /// Loads the texture image from the specified file.
        /// <param name="key"> The key which is buried inside the file and which serves as an image retrieval key. </param>
        /// <returns>The image or the noTexture if no such image exists.</returns>
        /// </summary>
        public static Image LoadTextureImage(string key)
        {
            try
            {
                // Any failure, whether an unknown key or a missing or unreadable file, is caught
                // below and turned into the placeholder image, so callers never see an exception.
                return Image.FromFile(TextureImageManager.GetTextureFileName(key));
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Utils::LoadTextureImage", "Error loading image", ex, "", true);
                // The placeholder comes from the skin, so a missing texture still leaves something
                // to draw.
                return SkinManager.GetImageById("NA_big.jpg");
            }
        }
        #endregion

        #region DOOR HANDLES

        /// <summary>
        /// Specific Inference for loading a door handle normally found in /Textures/Components.
        /// </summary>
        public static Image LoadDoorHandleImage(string fileName)
        {
            Image temp;
            try
            {
                // The file name is relative to the handles folder set in PritezaSettings.
                string full = PritezaSettings.HandlesPath + "\\" + fileName;

                //patch!
                full = full.Substring(0, full.Length - 3) + "jpg";
                temp = Image.FromFile(full);
                
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Utils::LoadDoorHandleImage", "Error loading door handle image", ex, "", true);
                // Placeholder used when the handle picture can't be loaded.
                temp = SkinManager.GetImageById("NA_big");
            }
            return temp;
        }
        #endregion
    }
}
