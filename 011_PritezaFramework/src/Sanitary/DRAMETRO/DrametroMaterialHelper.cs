using System;
using System.IO;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Framework.Sanitary.DRAMETRO
{
    /// <summary>
    /// Material pomocné funkce
    /// </summary>
    public class DrametroMaterialHelper
    {
        /// <summary>
        /// Kopírování textury materiálu do složky databáze
        /// </summary>
        public static bool CopyTexturesToDatabaseFolder(string sourceFilePath, Material material,
            DrametroDatabase database, bool overrideTexture = true)
        {
            // Delegates to the IDrametroDB overload, so the same copy rules apply; database must not
            // be null.
            return CopyTexturesToDatabaseFolder(sourceFilePath, material, database.DrametroDb, overrideTexture);
        }

        /// <summary>
        /// Kopírování textury materiálu do složky databáze
        /// </summary>
        public static bool CopyTexturesToDatabaseFolder(string sourceFilePath, Material material,
            IDrametroDB database, bool overrideTexture = true)
        {
            // Without a texture name there is no target file, so nothing is copied and the caller
            // gets false.
            if (material?.Texture == null)
            {
                return false;
            }

            // Target folder is the global DRAMETRO database path plus the database short name plus
            // MAT.
            string materialPath = Path.Combine(Get.PritezaSettings.DrametroDatabasePath, database.ShortName, "MAT");
            string textureFilePath = Path.Combine(materialPath, Path.GetFileName(material.Texture));

            // Pokud je cesta totožná, nic neděláme
            if (Path.GetFullPath(sourceFilePath) == Path.GetFullPath(textureFilePath))
            {
                // Source already is the target file, so copying would overwrite it with itself;
                // success without touching the material.
                return true;
            }

            // Pokud složka nebyla vytvořena, vytvoříme složku
            if (!Directory.Exists(materialPath))
            {
                // File.Copy does not create folders, so the MAT folder must exist first.
                Directory.CreateDirectory(materialPath);
            }

            if(File.Exists(textureFilePath) && !overrideTexture)
            {
                // The generated name becomes the target, so with overrideTexture false the existing
                // file is kept and the copy below goes to a new file.
                string uniqueSuffix = "_COPY_" + Guid.NewGuid().ToString("X").Substring(3, 7).ToUpperInvariant();
                string newFileName = Path.GetFileNameWithoutExtension(material.Texture) + uniqueSuffix + Path.GetExtension(material.Texture);
                textureFilePath = Path.Combine(materialPath, newFileName);
            }

            // Zkopíruj soubor do složky materiálu
            if (IOUtils.FixPathSlashes(Path.GetFullPath(sourceFilePath)) != 
                IOUtils.FixPathSlashes(Path.GetFullPath(textureFilePath)))
            {
                if (File.Exists(sourceFilePath))
                {
                    // The third argument true overwrites an existing texture of the same name.
                    File.Copy(sourceFilePath, textureFilePath, true);
                }
                else
                {
                    // Nepodařilo se zkopírovat texturu
                    return false;
                }
            }
            // The material keeps only the bare file name, resolved later against the MAT folder.
            material.Texture = Path.GetFileName(textureFilePath);

            return true;
        }
        
    }
}
