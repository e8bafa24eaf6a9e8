using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// Cache of block-compressed textures on disk, one DDS file per source image name, with the
    /// alpha channel use recorded beside it.
    /// </summary>
    public class TextureFileCacheManager
    {
        private const string CACHE_FILE_EXTENSION = ".dds";
        private const string ALPHA_FILE_EXTENSION = ".alpha";

        private static TextureFileCacheManager s_instance;
        public static TextureFileCacheManager Instance => s_instance ?? (s_instance = new TextureFileCacheManager());

        private readonly object m_locker = new object();
        private readonly Dictionary<string, bool?> m_alphaChannels = new Dictionary<string, bool?>();

        /// <summary>Folder of the cache files.</summary>
        public string CacheFolder { get; }

        private TextureFileCacheManager()
        {
            CacheFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Priteza", "JALRILIO", "TextureCache");
        }

        /// <summary>Path of the cache file of the key; the name is a hash of the key.</summary>
        public string GenerateCacheFileNameForKey(string key)
        {
            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
                var name = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    name.Append(b.ToString("x2"));
                Directory.CreateDirectory(CacheFolder);
                return Path.Combine(CacheFolder, name + CACHE_FILE_EXTENSION);
            }
        }

        /// <summary>True when a compressed file of the key has been cached.</summary>
        public bool Contains(string key)
        {
            return !string.IsNullOrEmpty(key) && File.Exists(GenerateCacheFileNameForKey(key));
        }

        /// <summary>Path of the cached file of the key and whether its image uses the alpha channel.</summary>
        public string GetCacheFilePath(string key, out bool? alphaChannelUsage)
        {
            var path = GenerateCacheFileNameForKey(key);
            lock (m_locker)
            {
                if (!m_alphaChannels.TryGetValue(key, out alphaChannelUsage))
                {
                    var alphaPath = Path.ChangeExtension(path, ALPHA_FILE_EXTENSION);
                    alphaChannelUsage = File.Exists(alphaPath) ? bool.Parse(File.ReadAllText(alphaPath)) : (bool?)null;
                    m_alphaChannels[key] = alphaChannelUsage;
                }
            }
            return path;
        }

        /// <summary>Records whether the image of the key uses the alpha channel; null when unknown.</summary>
        public void SetAlphaChannel(string key, bool? alphaChannelUsage)
        {
            if (string.IsNullOrEmpty(key))
                return;

            var alphaPath = Path.ChangeExtension(GenerateCacheFileNameForKey(key), ALPHA_FILE_EXTENSION);
            lock (m_locker)
            {
                m_alphaChannels[key] = alphaChannelUsage;
                if (alphaChannelUsage.HasValue)
                    File.WriteAllText(alphaPath, alphaChannelUsage.Value.ToString());
                else if (File.Exists(alphaPath))
                    File.Delete(alphaPath);
            }
        }
    }
}
