using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Priteza.Framework.Archive
{
    /// <summary>
    /// The contents of a Windows ini file: "[section]" lines, each followed by "key=value" lines.
    /// Section and key names ignore case; lines starting with ';' are comments.
    /// </summary>
    public class IniStructure
    {
        private readonly Dictionary<string, Dictionary<string, string>> sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reads the file in the system's ANSI code page, as the old program wrote it.
        /// </summary>
        public static IniStructure ReadIni(string path)
        {
            IniStructure ini = new IniStructure();
            Dictionary<string, string> section = null;
            foreach (string rawLine in File.ReadAllLines(path, Encoding.Default))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!ini.sections.TryGetValue(name, out section))
                    {
                        section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        ini.sections.Add(name, section);
                    }
                    continue;
                }
                int equals = line.IndexOf('=');
                // Keys before the first section, and lines without '=', are ignored.
                if (section != null && equals > 0)
                {
                    section[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            return ini;
        }

        /// <summary>
        /// The value of the key, or an empty string when the section or key is missing.
        /// </summary>
        public string GetValue(string section, string key)
        {
            Dictionary<string, string> values;
            string value;
            if (sections.TryGetValue(section, out values) && values.TryGetValue(key, out value))
            {
                return value;
            }
            return string.Empty;
        }
    }
}
