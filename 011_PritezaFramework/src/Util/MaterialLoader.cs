using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Document;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Implementation of the <see cref="IMaterialLoader"/> interface.
    /// </summary>
    public class MaterialLoader : IMaterialLoader
    {
        /// <summary>
        /// Loads the material presentation image.
        /// </summary>
        /// <param name="material">The material.</param>
        public System.Drawing.Image LoadMaterialImage(Material material)
        {
            if (material == null) throw new System.ArgumentNullException("material");

            // The result may be null. The caller has to handle a material that has no texture
            // image.
            return TextureImageManager.GetTextureImage(material);
        }

        /// <summary>
        /// Initializes the size of the texture.
        /// </summary>
        /// <param name="material">The material.</param>
        public void InitTextureSize(Material material)
        {
            if (material == null) throw new System.ArgumentNullException("material");

            System.Drawing.Image textureImage = TextureImageManager.GetTextureImage(material);
            if (textureImage != null)
            {
                material.TextureSize = textureImage.Size;
            }
        }
    }
}
