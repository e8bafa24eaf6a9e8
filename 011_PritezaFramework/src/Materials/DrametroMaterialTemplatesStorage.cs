/*
 * Loads material templates from a templates subfolder of the given material folder and serves them
 * by name. The first call to GetTemplate or GetTemplateNames creates the dictionary and fills it
 * once from the .mtpl files there. Each file is deserialized from XML and keyed by its upper-cased
 * file name. Later calls reuse the dictionary, even when the folder was missing and nothing
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.XmlSerialization;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Materials
{
   public class DrametroMaterialTemplatesStorage
    {
        private readonly string materialFolder;
        public const string FileExtensionTemplate = ".mtpl";

        private const string TemplatesFolderName = "DRAMETROTemplates";

        public DrametroMaterialTemplatesStorage(string pathToMaterialFolder)
        {
            materialFolder = pathToMaterialFolder;
        }

        private Dictionary<string, MaterialTemplate> templates;

        /// <summary>
        /// Strips every digit, then leading and trailing underscores, before the lookup, so
        /// "WOOD_12" becomes "WOOD_" and then "WOOD". The lookup is case-sensitive against
        /// upper-cased keys, so only an upper-case name can match, and an unknown name returns
        /// null.
        /// </summary>
        internal MaterialTemplate GetTemplate(string name)
        {
            for (int i = 0; i < 10; i++)
            {
                name = name.Replace(i.ToString(), "");
            }
            name = name.Trim('_');
            if (templates == null)
            {
                templates = new Dictionary<string, MaterialTemplate>();
                LoadTemplates();
            }
            if (templates.ContainsKey(name)) { return templates[name]; }
            return null;
        }

        internal List<string> GetTemplateNames()
        {
            if (templates == null)
            {
                templates = new Dictionary<string, MaterialTemplate>();
                LoadTemplates();
            }
            return new List<string>(templates.Keys);
        }

        private void LoadTemplates()
        {
            string materialFolderPath = Path.Combine(materialFolder, TemplatesFolderName);
            if (!Directory.Exists(materialFolderPath))
            {
                return;
            }

            var files = Directory.GetFiles(materialFolderPath, "*" + FileExtensionTemplate);
            foreach (var file in files)
            {
                try
                {
                    var key = Path.GetFileNameWithoutExtension(file);
                    if ((string.IsNullOrEmpty(key)) || templates.ContainsKey(key))
                    {
                        continue;
                    }
                    var mt = XmlSerializer.Deserialize<MaterialTemplate>(File.ReadAllText(file), "material-template");
                    templates.Add(key.ToUpper(), mt);
                }
                catch (Exception ex)
                {
                    // A file that fails to read, deserialize or add is reported here and skipped,
                    // and the loop goes on with the remaining files.
                    ErrorManager.Report("DrametroMaterialTemplatesStorage::Load()", "Error in loading material template ", ex,
                                  String.Format("Error in loading material template from file {0}.", file), true);
                }
            }
        }

   }
}
