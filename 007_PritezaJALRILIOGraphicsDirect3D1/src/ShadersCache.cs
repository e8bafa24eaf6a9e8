/*
 * Caches shaders under a key made of file name, entry point and macro list. The base ResourceCache
 * calls CreateResource, which passes a key's file, entry point and macros to the function given to
 * the constructor. Allocate wraps its arguments in a ShaderKey, registers the key with the base
 * cache and returns the key as the token for that shader.
 */
using System;
using System.Linq;
using SharpDX.Direct3D;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// Cache of shaders keyed by source file, entry point and macros; the shader is compiled by the
    /// supplied factory on the first allocation and shared by later ones.
    /// </summary>
    public sealed class ShadersCache<TShader> : ResourceCache<ShadersCache<TShader>.ShaderKey, TShader>
        where TShader : IDisposable
    {
        private readonly Func<string, string, ShaderMacro[], TShader> m_createShaderFunc;

        public ShadersCache(Func<string, string, ShaderMacro[], TShader> createShaderFunc)
        {
            m_createShaderFunc = createShaderFunc;
        }

        protected override TShader CreateResource(ShaderKey key) => m_createShaderFunc(key.FileName, key.EntryPoint, key.Macros);

        public ICachedResourceToken Allocate(string fileName, string entryPoint, ShaderMacro[] macros = null)
        {
            var key = new ShaderKey(fileName, entryPoint, macros);
            Allocate(key);
            // The key itself is the token, since ShaderKey implements ICachedResourceToken.
            return key;
        }

        /// <summary>Equal when file, entry point and the macros, in order, are equal.</summary>
        public struct ShaderKey : ICachedResourceToken, IEquatable<ShaderKey>
        {
            public readonly string FileName;
            public readonly string EntryPoint;
            public readonly ShaderMacro[] Macros;

            public ShaderKey(string fileName, string entryPoint, ShaderMacro[] macros)
            {
                FileName = fileName;
                EntryPoint = entryPoint;
                // An empty macro array is stored as null. A key built with no macros and one built
                // with an empty array are then equal and produce the same name for hashing.
                Macros = macros != null && macros.Length == 0 ? null : macros;
            }

            public bool Equals(ShaderKey other)
            {
                if (FileName != other.FileName || EntryPoint != other.EntryPoint || (Macros == null) != (other.Macros == null))
                    return false;

                // Macros are compared as Name=Definition strings in order, so the same macros
                // listed in another order make a different key.
                return Macros == null || Macros.Select(m => m.Name + "=" + m.Definition).SequenceEqual(other.Macros.Select(m => m.Name + "=" + m.Definition));
            }

            public override bool Equals(object obj) => obj is ShaderKey other && Equals(other);

            public override int GetHashCode() => Direct3D11ResourceManager.GetUniqueShaderName(FileName, EntryPoint, Macros).GetHashCode();

            public override string ToString() => Direct3D11ResourceManager.GetUniqueShaderName(FileName, EntryPoint, Macros);
        }
    }
}
