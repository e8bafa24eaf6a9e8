using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.Materials.Textures;
namespace Priteza.Framework.DB.MaterialLibrary
{
    /// <summary>
    /// The rest of the adapter: the material templates are files, not a database, so there is no
    /// connection to open and nothing can be written. Writes change nothing and report 0 rows.
    /// </summary>
    public partial class MaterialLibraryFileAdapter
    {
        #region Connection
        public bool OpenConnection()
        {
            return true;
        }

        public void CloseConnection()
        {
        }

        public void CloseConnectionImmediately()
        {
        }

        /// <summary>
        /// The templates have no stored structure, so there is nothing to convert.
        /// </summary>
        public bool ConvertDBStructureToLastVersion()
        {
            return true;
        }
        #endregion

        #region Single Material Object
        public MaterialObject GetMaterialObject(string globalUniqueID)
        {
            return GetMaterialObjectByGlobalUniqueID(globalUniqueID);
        }

        /// <summary>
        /// The first template object whose diffuse texture file has the given name.
        /// </summary>
        public MaterialObject GetMaterialObjectByTextureName(string textureName)
        {
            foreach (MaterialObject obj in GetMaterialObjects())
            {
                if (obj.Material != null && string.Equals(GetTextureFileName(obj.Material.DiffuseMap), textureName, StringComparison.OrdinalIgnoreCase))
                    return obj;
            }
            return null;
        }

        /// <summary>
        /// Template objects get their global IDs only through ResetGlobalUniqueID.
        /// </summary>
        public MaterialObject GetMaterialObjectByGlobalUniqueID(string globalUniqueID)
        {
            if (string.IsNullOrEmpty(globalUniqueID))
                return null;
            foreach (MaterialObject obj in GetMaterialObjects())
            {
                if (obj.GlobalUniqueID == globalUniqueID)
                    return obj;
            }
            return null;
        }
        #endregion

        #region Insert, Update, Delete (read-only library)
        public int InsertDBInfo(MaterialBrand dbInfo)
        {
            return 0;
        }

        public int UpdateDBInfo(MaterialBrand dbInfo)
        {
            return 0;
        }

        public int InsertSeries(MaterialSeries series)
        {
            return 0;
        }

        public int InsertMaterialObject(MaterialObject materialObject)
        {
            return 0;
        }

        public int UpdateMaterialObject(MaterialObject materialObject)
        {
            return 0;
        }

        public int DeleteSeries(uint seriesID)
        {
            return 0;
        }

        public int DeleteMaterial(uint materialID)
        {
            return 0;
        }
        #endregion

        #region Textures
        /// <summary>
        /// File names of the diffuse, reflection, glossiness, bump and displacement textures of the
        /// object; maps without a texture file are left out.
        /// </summary>
        public List<string> GetTextureFileNamesOfObject(uint materialObjectID)
        {
            List<string> fileNames = new List<string>();
            MaterialObject obj = GetMaterialObject(materialObjectID);
            if (obj == null || obj.Material == null)
                return fileNames;

            foreach (ITextureSource map in new[] { obj.Material.DiffuseMap, obj.Material.ReflectionMap, obj.Material.GlossinessMap, obj.Material.BumpMap, obj.Material.DisplacementMap })
            {
                string fileName = GetTextureFileName(map);
                if (!string.IsNullOrEmpty(fileName))
                    fileNames.Add(fileName);
            }
            return fileNames;
        }

        public bool HasReferencesToTexture(string textureFileName)
        {
            foreach (MaterialObject obj in GetMaterialObjects())
            {
                if (obj.Material == null)
                    continue;
                foreach (ITextureSource map in new[] { obj.Material.DiffuseMap, obj.Material.ReflectionMap, obj.Material.GlossinessMap, obj.Material.BumpMap, obj.Material.DisplacementMap })
                {
                    if (string.Equals(GetTextureFileName(map), textureFileName, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return false;
        }

        private static string GetTextureFileName(ITextureSource map)
        {
            FileTextureSource fileSource = map as FileTextureSource;
            if (fileSource == null || string.IsNullOrEmpty(fileSource.RelativeFilename))
                return null;
            return Path.GetFileName(fileSource.RelativeFilename);
        }
        #endregion

        #region Translations (the templates carry their own names)
        public List<MaterialLibraryTranslation> GetTranslations()
        {
            return new List<MaterialLibraryTranslation>();
        }

        public bool ExistTranslation(MaterialLibraryTranslation translation)
        {
            return false;
        }

        public int InsertTranslation(MaterialLibraryTranslation translation)
        {
            return 0;
        }

        public int UpdateTranslation(MaterialLibraryTranslation translation)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Gives every template object a new global ID; they live only as long as this adapter.
        /// </summary>
        public void ResetGlobalUniqueID()
        {
            foreach (MaterialObject obj in GetMaterialObjects())
            {
                obj.SetGlobalUniqueID(Guid.NewGuid().ToString("N"));
            }
        }
    }
}
