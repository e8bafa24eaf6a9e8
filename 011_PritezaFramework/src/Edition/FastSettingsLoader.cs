using System;
using System.IO;
using System.Xml;

namespace Priteza.Framework.Edition
{
    /// <summary>
    /// Static reader for single settings values that works before, or without, loading the
    /// settings; the sibling of FastEditionResourceLoader for the settings file.
    /// </summary>
    public class FastSettingsLoader
    {
        private FastSettingsLoader()
        { }

        /// <summary>
        /// Returns the text of the first element named id in the settings file, whatever node it
        /// stands under, or null when the file or the element is missing or cannot be read.
        /// </summary>
        public static string GetSettingsStringById(string id, string settingsFileName)
        {
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(settingsFileName) || !File.Exists(settingsFileName))
            {
                return null;
            }

            try
            {
                // The file is read as a stream and left at the first match, so the settings are
                // never loaded as a whole. DTDs and external entities are not followed.
                XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(settingsFileName, readerSettings))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == id)
                        {
                            return reader.IsEmptyElement ? string.Empty : reader.ReadElementContentAsString();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
