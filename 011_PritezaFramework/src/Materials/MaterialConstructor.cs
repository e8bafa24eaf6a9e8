/*
 * Builds RegionMaterial objects from a texture name, an Image or raw bytes. A non-persistent
 * material keeps referring to its texture by file name, while a persistent one copies the file
 * into memory. In both cases MaterialDetails read from the image fill the material's details, and
 * the file name serves as its name when none are found. Most paths report errors through
 * ErrorManager and return a fallback material instead of throwing, but the Create(Image) overload
 * without details throws on null. Materials built from a texture get SpecularMultiplier 0, and
 * paths that take an association start from the manager's associative material.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.XmlSerializers;

namespace Priteza.Framework.Materials
{
    public class MaterialConstructor
    {
        /// <summary>
        /// Private constructor: the class is used only through its static methods.
        /// </summary>
        private MaterialConstructor()
        {
        }

        /// <summary>
        /// Method CreateNonPersistent
        /// </summary>
        private static RegionMaterial CreateNonPersistent(string textureFileName, MaterialAssociation association = MaterialAssociation.Default)
        {
            // The texture stays a reference to the named file rather than a copy of its bytes.
            var material = new RegionMaterial(Get.MaterialsManager.GetAssociativeMaterial(association))
            {
                DiffuseMap = new ApplicationDataFileTextureSource(textureFileName),
                SpecularMultiplier = 0
            };
            try
            {
                var textureImage = TextureImageManager.GetTextureImage(material);

                // When no image loads, the material is returned without details and without the
                // file-name fallback.
                if (textureImage == null)
                    return material;

                var details = MaterialDetailsSeriallizer.ReadMaterialDetails(textureImage);
                
                // No embedded details were found, so the file name without extension becomes the
                // name, e.g. 'oak' for 'oak.jpg'.
                if (details == null)
                {
                    material.Name = Path.GetFileNameWithoutExtension(textureFileName);
                    return material;
                }
                material.Details = details;
                return material;
            }
            catch (Exception ex)
            {
                // Any failure while reading is reported, and a file-referenced material is still
                // returned.
                ErrorManager.Report("MaterialConstructor::Create", "", ex, "", true);
                material.Name = Path.GetFileNameWithoutExtension(textureFileName);
                return material;
            }
        }

        /// <summary>
        /// Method Create
        /// </summary>
        public static RegionMaterial Create(string textureFileName)
        {
            return Create(textureFileName, false);
        }

        /// <summary>
        /// Creates persistent or non-persistent material using the specified texture file name and returns the created material.
        /// </summary>
        public static RegionMaterial Create(string textureFileName, bool persistent, MaterialAssociation association = MaterialAssociation.Default)
        {
            if (!persistent)
                return CreateNonPersistent(textureFileName, association);
            return CreatePersistent(textureFileName, association);
        }

        /// <summary>
        /// Method CreatePersistent
        /// </summary>
        private static RegionMaterial CreatePersistent(string textureName, MaterialAssociation association = MaterialAssociation.Default)
        {
            try
            {
                string textureFileName = TextureImageManager.GetTextureFileName(textureName);
                if (string.IsNullOrEmpty(textureFileName))
                {
                    // An unresolvable name gives a blank material with neither a texture nor the
                    // associative base.
                    return new RegionMaterial();
                }
                // The whole file is read into the buffer, then the stream is rewound so
                // Image.FromStream can parse it again to read the embedded details.
                var fileStream = File.OpenRead(textureFileName);
                long byteCount = fileStream.Length;
                var buffer = new byte[byteCount];
                fileStream.Read(buffer, 0, (int)byteCount);
                fileStream.Seek(0L, SeekOrigin.Begin);
                var materialDetails = MaterialDetailsSeriallizer.ReadMaterialDetails(Image.FromStream(fileStream));
                fileStream.Close();

                if (materialDetails == null)
                    materialDetails = new MaterialDetails() { Name = Path.GetFileNameWithoutExtension(textureName)};

                // The buffered bytes become an in-memory texture, so the material does not depend
                // on the file afterwards.
                return Create(buffer, materialDetails, association);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("MaterialConstructor::Create(persistent)", "Cannot create persistent material", ex, "", true);
                // Falls back to a material that references the file by name, so callers still get
                // a texture when copying fails.
                return CreateNonPersistent(textureName, association);
            }
        }

        /// <summary>
        /// Создаётся материал из набора данных для текстуры (в формате jpeg), внутреннего сериализуемого объекта и
        /// ассоциации, которая по-умолчанию равна SurfaceFinishing.
        /// </summary>
        private static RegionMaterial Create(byte[] textureData, MaterialDetails details,
            MaterialAssociation association = MaterialAssociation.Default)
        {
            return new RegionMaterial(Get.MaterialsManager.GetAssociativeMaterial(association))
            {
                DiffuseMap = new MemoryTextureSource(textureData),
                Details = details,
                SpecularMultiplier = 0
            };
        }

        /// <summary>
        /// Создаётся материал из изображения (для текстуры) и внутреннего сериализуемого объекта.
        /// </summary>
        public static RegionMaterial Create(Image image, MaterialDetails details)
        {
            if (image == null)
            {
                ErrorManager.Report("MaterialConstructor::Create(Image image, MaterialDetails details)", "image == null", true, true, "");
                return new RegionMaterial();
            }
            try
            {
                // Details are written into the image first, the counterpart of the
                // ReadMaterialDetails call used when creating from a file.
                if (details != null)
                    MaterialDetailsSeriallizer.WriteMaterialDetails(image, details);

                var stream = new MemoryStream();
                image.Save(stream, ImageFormat.Jpeg);
                stream.Seek(0L, SeekOrigin.Begin);
                
                // Create(Stream, MaterialDetails) reads and closes the stream, and the result uses
                // the default association.
                return Create(stream, details);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("MaterialConstructor::Create(Image image, MaterialDetails details)", ex);
                return new RegionMaterial();
            }
        }

        /// <summary>
        /// Создаётся материал из потока, в котором находится текстура (в формате jpeg), и внутреннего сериализуемого
        /// объекта.
        /// </summary>
        private static RegionMaterial Create(Stream stream, MaterialDetails details)
        {
            // Reads from position 0 whatever the current position, then closes the stream, so the
            // caller must not use it afterwards.
            var length = stream.Length;
            var t = new byte[length];
            stream.Seek(0L, SeekOrigin.Begin);
            stream.Read(t, 0, (int)length);
            stream.Close();
            return Create(t, details);
        }

        /// <summary>
        /// Создаётся материал по изображению (логически, материал будет состоять из одной текстуры). Формат - Png, так
        /// как он поддерживает прозрачность.
        /// </summary>
        public static RegionMaterial Create(Image image)
        {
            // Unlike Create(Image, MaterialDetails), a null image throws here instead of returning
            // a blank material; the result has no details and no associative base.
            if (image == null)
                throw new ArgumentNullException("image");
            
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                stream.Seek(0L, SeekOrigin.Begin);
                return new RegionMaterial()
                {
                    DiffuseMap = new MemoryTextureSource(stream),
                    SpecularMultiplier = 0
                };
            }
        }
    }
}
