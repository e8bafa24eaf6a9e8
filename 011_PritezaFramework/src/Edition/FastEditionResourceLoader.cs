/*
 * Looks up localized framework strings by id from a "str_2" resource node in an edition XML
 * archive. It falls back to public fields of FrameworkStrings, or else to the id itself. The first
 * successful lookup keeps the resource node in a static field, so later calls read that node
 * without reloading any file. LoadString picks the "lang" child matching the settings language,
 * else the "def" child. GetCachedFrameworkStringById puts a per-id dictionary in front of all
 * this.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Priteza.Framework.Archive;
using Priteza.Framework.Settings;

namespace Priteza.Framework.Edition
{
    public class FastEditionResourceLoader
    {
        /// <summary>
        /// Set on the first successful lookup and never cleared in this class, so strings stay tied
        /// to whichever edition file was read first.
        /// </summary>
        static ArchiveNode _strNode;
        static Dictionary<string, string> _cache = new Dictionary<string, string>();
        
        private FastEditionResourceLoader()
        { }

        /// <summary>
        /// Returns the framework string with the given id from the edition file, or its default value.
        /// </summary>
        public static string GetFrameworkStringById(string id, string xmlFileName = "edition.xml")
        {
            try
            {
                if (xmlFileName == "edition.xml")
                {
                    try
                    {
                        // Only the default name is replaced: when user settings exist, the current
                        // edition's URL is used, and a NullReferenceException along that chain
                        // restores "edition.xml".
                        if (Framework.Instance.PritezaSettings.CurrentUserSettings != null && 
                            Framework.Instance.PritezaSettings.CurrentUserSettings.CurrentUserNode != null)
                        {
                            String editionUrl =
                                Framework.Instance.PritezaSettings.CurrentUserSettings.CurrentEdition.URL;
                            xmlFileName = editionUrl;
                        }
                    }
                    catch (NullReferenceException)
                    {
                        xmlFileName = "edition.xml";
                    }
                }

                //try faster load
                if (_strNode != null)
                {
                    // Once the node is cached, xmlFileName has no effect on the result.
                    return LoadString(_strNode, id);
                }

                XMLArchive xml = new XMLArchive();
                // Path.Combine returns the second path unchanged when it is rooted, so an absolute
                // name is loaded as is and a relative one from the executable's folder.
                xml.FilePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), xmlFileName);
                xml.Load();
                
                ArchiveNode modules = xml.RootNode.SubNodes["languageState"].SubNodes["modules"];

                if (modules == null)
                {
                    return LoadDefaultString(id);
                }

                // Strings come from the "str_2" resource of the first module whose id contains
                // "miroto".
                foreach (ArchiveNode module in modules.SubNodes)
                {
                    if (module.Attributes["id"].Contains("miroto"))
                    {
                        foreach (ArchiveNode item in module.SubNodes)
                        {
                            // A matching module without a "str_2" resource does not end the
                            // search; the loop moves on to the next module.
                            if (item.Name == "resource" && item.Attributes["id"] == "str_2")
                            {
                                _strNode = item;
                                return LoadString(item, id);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {}

            return LoadDefaultString(id);
        }

        public static string GetCachedFrameworkStringById(string id)
        {
            // Example: the first call for "Ok" runs the full lookup and stores its result, even if
            // that result is the fallback "Ok"; later calls return the stored string.
            if (!_cache.ContainsKey(id))
                _cache[id] = GetFrameworkStringById(id);

            return _cache[id];
        }

        static string LoadString(ArchiveNode strNode, string id)
        {
            string lang = GetEdtionLanguage(Path.GetDirectoryName(Application.ExecutablePath));

            //lazy search node with id
            ArchiveNode strNodeWithResource = strNode.SubNodes.GetFirstNode(id);
            if (strNodeWithResource != null)
            {
                foreach (ArchiveNode child in strNodeWithResource.SubNodes)
                {
                    if (child.Name != "lang")
                        continue;

                    // The first "lang" child whose id equals the settings language wins; with
                    // language "de" and children for "en" then "de", the second value is returned.
                    if (child.Attributes["id"] == lang)
                        return child.Value;
                }

                return strNodeWithResource.SubNodes["def"].Value;//no language defined
            }
            else
            {
                return LoadDefaultString(id);
            }
        }

        static string LoadDefaultString(string id)
        {
            System.Reflection.FieldInfo fi= FrameworkStrings.Instance.GetType().GetField(id);
            if (fi != null)
                return (string) fi.GetValue(null);
            // An id with no matching field returns itself, so "foo" yields "foo".
            return id;
        }

        static string GetEdtionLanguage()
        {
            return Framework.Instance.LightGetSettingsLanguage(null);
        }

        static string GetEdtionLanguage(string edtionFilePath)
        {
            if (edtionFilePath != null)
                return Framework.Instance.LightGetSettingsLanguage(null);

            return GetEdtionLanguage();
        }
    }
}
