using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
    /// <summary>
    /// Builds one shader source from appended lines, replacing each #include of a registered file
    /// by that file's text, once per file.
    /// </summary>
    internal class CustomShaderPreprocessor
    {
        private static readonly Regex s_includeDirective = new Regex("^\\s*#include\\s*[\"<]([^\">]+)[\">]\\s*$", RegexOptions.Multiline);

        private readonly StringBuilder m_source = new StringBuilder();
        private readonly Dictionary<string, string> m_includes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void AppendLine()
        {
            m_source.AppendLine();
        }

        public void AppendLine(string text)
        {
            m_source.AppendLine(text);
        }

        /// <summary>Registers the text of a file that #include directives may name.</summary>
        public void Include(string fileName, string text)
        {
            m_includes[fileName] = text;
        }

        /// <summary>The source with the registered includes expanded; unknown includes stay as they are.</summary>
        public override string ToString()
        {
            var included = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            return Expand(m_source.ToString(), included);
        }

        private string Expand(string text, HashSet<string> included)
        {
            return s_includeDirective.Replace(text, match =>
            {
                string fileName = match.Groups[1].Value;
                if (!m_includes.TryGetValue(fileName, out string includeText))
                    return match.Value;
                if (!included.Add(fileName))
                    return string.Empty;
                return Expand(includeText, included);
            });
        }
    }
}
