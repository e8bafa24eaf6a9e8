/*
 * Two image encryption methods: Legacy (0, the default) and SwappedBits (1).
 */
namespace Priteza.Framework.Util
{
    public enum ImageEncryptionMethod
    {
        Legacy,
        SwappedBits
    }
}
