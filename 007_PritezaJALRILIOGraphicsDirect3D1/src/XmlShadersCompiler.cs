using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// Reads and writes the list of shader compilations (file, entry point, profile, defines) as
    /// XML, the form in which build scripts hand over the effects to precompile.
    /// </summary>
    public static class XmlShadersCompiler
    {
        /// <summary>File read when no other is named.</summary>
        public const string DEFAULT_FILE_NAME = "effects.xml";

        private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(List<ShaderCompilerHelper.CacheKey>));

        public static void SaveToFile(List<ShaderCompilerHelper.CacheKey> keys, string filePath)
        {
            using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                s_serializer.Serialize(stream, keys);
            }
        }

        public static List<ShaderCompilerHelper.CacheKey> GetKeysFromFile(string filePath = DEFAULT_FILE_NAME)
        {
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return (List<ShaderCompilerHelper.CacheKey>)s_serializer.Deserialize(stream);
            }
        }
    }
}
