/*
 * Supplies Direct3D 9 effects and keeps one shared collection of effect wrappers. Construction
 * loads an embedded effects.bin table of precompiled effect bytecode into a dictionary keyed by
 * effect name plus macro set. Compile looks there first; otherwise it reads the matching text
 * resource from the Encrypted folder, passes it through Cryptographer.Decrypt and compiles the
 * result from source. The Create*Wrapper methods return an existing wrapper with the requested
 * name or add a new one. Initialize, OnLoadContent, OnUnloadContent and Dispose are forwarded to
 * the whole collection.
 */
namespace VeltaZa.Rendering
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using VeltaZa.Core.Components;
    using VeltaZa.Core.Rendering;
    using VeltaZa.Mediate;
    using VeltaZa.Tools;

    using SlimDX.Direct3D9;

    using Effect = SlimDX.Direct3D9.Effect;

    /// <summary>
    /// Wraps <see cref="Effect"/> and handle its parameters.
    /// </summary>
    public class EffectManager : IResource
    {
        #region Static Fields

        /// <summary>
        /// Path to directory with effects.
        /// </summary>
        public const string PATH_TO_EFFECTS = "VeltaZa.Resources.Effects";

        #endregion Static Fields

        #region Fields

        /// <summary>
        /// Filled once in the constructor and afterwards only read, by Compile.
        /// </summary>
        private readonly PrecompiledEffectsReader m_precompiledEffectsReader;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets list of effect wrappers
        /// </summary>
        public ResourceCollection<EffectWrapper> Wrappers { get; private set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EffectManager"/> class.
        /// </summary>
        public EffectManager()
        {
            Wrappers = new ResourceCollection<EffectWrapper>();
            // The resource name resolves to VeltaZa.Resources.Effects.effects.bin in this
            // assembly's manifest; a missing resource gives null, so the constructor throws and no
            // manager is created.
            using (Stream precompiledEffectStream = Assembly.GetExecutingAssembly().GetManifestResourceStream($"{PATH_TO_EFFECTS}.{"effects.bin"}"))
            {
                if (precompiledEffectStream == null)
                {
                    throw new ArgumentException("fileName");
                }

                // The reader parses the whole table inside its own constructor, which has to
                // happen here because the using block disposes the stream right after this line.
                this.m_precompiledEffectsReader = new PrecompiledEffectsReader(precompiledEffectStream);
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Compiles the effect given by path and set it to device.
        /// </summary>
        /// <param name="fileName">Path to the effect file.</param>
        /// <param name="effectPool">The effect pool.</param>
        /// <param name="preprocessorDefines">The preprocessor defines.</param>
        /// <returns>Compiled effect</returns>
        /// <exception cref="ArgumentException">File with effect not exists.</exception>
        public Effect Compile(string fileName, EffectPool effectPool, params Macro[] preprocessorDefines)
        {
            var shaderFlags = ShaderFlags.None;
            if (this.m_precompiledEffectsReader != null)
            {
                // A hit needs the same name and the same macros in any order (see
                // PrecompiledEffectHeader.Equals); a call without defines passes an empty params
                // array, which matches only entries stored with no macros.
                if (this.m_precompiledEffectsReader.TryGetEffectData(fileName, preprocessorDefines, out var data))
                {
                    // Bytecode is loaded on the engine's current device; the defines are still
                    // passed along, and the errors string is discarded.
                    return Effect.FromMemory(PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Device, data, preprocessorDefines, null, null, shaderFlags, effectPool, out string errors);
                }
            }

            // Fallback when no precompiled entry matches: the effect source is looked up under the
            // Encrypted sub-namespace with fileName appended.
            string path = $"{PATH_TO_EFFECTS}.Encrypted.{fileName}";
            string encodedEffect;
            string decryptedEffect;
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(path))
            {
                if (stream == null)
                {
                    throw new ArgumentException("fileName");
                }

                using (TextReader reader = new StreamReader(stream))
                {
                    encodedEffect = reader.ReadToEnd();
                }

                // The whole resource is read as text and handed to Cryptographer.Decrypt together
                // with fileName; the returned string is what gets compiled.
                decryptedEffect = Cryptographer.Decrypt(encodedEffect, fileName);
            }

            // Compiled from source on every call that missed the precompiled table; nothing is
            // cached here.
            return Effect.FromString(PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Device, decryptedEffect, preprocessorDefines, null, null, shaderFlags, effectPool, out string err);
        }

        /// <summary>
        /// Creates the effect wrapper.
        /// </summary>
        /// <param name="effectName">Name of the effect.</param>
        /// <returns>Effect wrapper.</returns>
        public EffectWrapper CreateWrapper(string effectName)
        {
            // Lookup by Name keeps one wrapper per name: a second call with the same name returns
            // the first instance instead of adding another.
            EffectWrapper wrapper = this.Wrappers.FirstOrDefault(ew => ew.Name == effectName);
            if (wrapper == null)
            {
                wrapper = new EffectWrapper(effectName);
                this.Wrappers.Add(wrapper);
            }

            return wrapper;
        }

        /// <summary>
        /// Creates the standard wrapper.
        /// </summary>
        /// <returns>Standard wrapper.</returns>
        public StandardWrapper CreateStandardWrapper()
        {
            // The standard wrapper lives under the fixed name FFP. Only the first wrapper with
            // that name is projected; if it is not a StandardWrapper the result is null and a new
            // one is added beside it, so the collection can then hold two entries named FFP.
            StandardWrapper wrapper = this.Wrappers.Cast<EffectWrapper>().Where(ew => ew.Name == "FFP").Select(ew => ew as StandardWrapper).FirstOrDefault();
            if (wrapper == null)
            {
                wrapper = new StandardWrapper();
                this.Wrappers.Add(wrapper);
            }

            return wrapper;
        }

        /// <summary>
        /// Creates the advanced wrapper.
        /// </summary>
        /// <param name="fileName">Name of file.</param>
        /// <returns>Advanced warper created.</returns>
        public AdvancedWrapper CreateAdvancedWrapper(string fileName)
        {
            // Same get-or-create rule as CreateStandardWrapper, keyed by fileName and typed as
            // AdvancedWrapper.
            AdvancedWrapper wrapper = this.Wrappers.Cast<EffectWrapper>().Where(ew => ew.Name == fileName).Select(ew => ew as AdvancedWrapper).FirstOrDefault();
            if (wrapper == null)
            {
                wrapper = new AdvancedWrapper(fileName);
                this.Wrappers.Add(wrapper);
            }

            return wrapper;
        }

        /// <summary>
        /// Creates the sas effect.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>Sas effect.</returns>
        public Rendering.Sas.SasEffect CreateSasEffect(string fileName)
        {
            // Same rule for SasEffect; a wrapper of another type under fileName leads to a second
            // entry with that name.
            Rendering.Sas.SasEffect effect =
                this.Wrappers.Cast<EffectWrapper>().Where(ew => ew.Name == fileName).Select(ew => ew as Rendering.Sas.SasEffect).FirstOrDefault();

            if (effect == null)
            {
                effect = new Rendering.Sas.SasEffect(fileName);
                this.Wrappers.Add(effect);
            }

            return effect;
        }

        /// <summary>
        /// Initializes the specified effect manager with graphics device manager.
        /// </summary>
        /// <param name="graphicsDeviceManager">Graphics device manager.</param>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager) => Wrappers.Initialize(graphicsDeviceManager);

        /// <summary>
        /// Performs operation on 'on load content'.
        /// </summary>
        public void OnLoadContent() => Wrappers.OnLoadContent();

        /// <summary>
        /// Performs operation on 'on unload content'.
        /// </summary>
        public void OnUnloadContent() => Wrappers.OnUnloadContent();

        /// <summary>
        /// Called when [dispose].
        /// </summary>
        public void Dispose()
        {
            // Nulling the collection makes a repeated Dispose do nothing.
            if (Wrappers != null)
            {
                Wrappers.Dispose();
                Wrappers = null;
            }
        }

        #endregion Methods

        /// <summary>
        /// Dictionary key for precompiled entries: two headers match when the names are equal and
        /// both macro arrays hold the same macros, regardless of order.
        /// </summary>
        private class PrecompiledEffectHeader : IEquatable<PrecompiledEffectHeader>
        {
            public PrecompiledEffectHeader(string name, Macro[] macros)
            {
                Name = name;
                Macros = macros;
            }

            public Macro[] Macros { get; }

            public string Name { get; }

            public bool Equals(PrecompiledEffectHeader other)
            {
                if (other == null)
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                if (!Name.Equals(other.Name))
                {
                    return false;
                }

                if (Macros.Length != other.Macros.Length)
                {
                    return false;
                }

                // Order-insensitive check: every macro here must equal some macro in other. With
                // equal lengths, [A,B] matches [B,A]; duplicates are not counted, so [A,A] also
                // matches [A,B].
                if (Macros.Select(macro => other.Macros.Any(otherMacro => macro == otherMacro))
                    .Any(sameFound => !sameFound))
                {
                    return false;
                }

                return true;
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                // Requires the exact type, so an instance of a derived type never compares equal
                // through this overload.
                if (obj.GetType() != typeof(PrecompiledEffectHeader))
                {
                    return false;
                }

                return Equals((PrecompiledEffectHeader)obj);
            }

            public override int GetHashCode()
            {
                var hash = (Name != null ? Name.GetHashCode() : 0) * 397;
                hash ^= 397 * Macros.Length;

                var macrosHash = 0;
                // Summing the macro hashes makes the result independent of macro order, which
                // keeps it consistent with Equals for reordered arrays.
                for (var index = 0; index < Macros.Length; index++)
                {
                    macrosHash += Macros[index].GetHashCode();
                }

                hash ^= 397 * macrosHash;

                return hash;
            }
        }

        private class PrecompiledEffect
        {
            public PrecompiledEffect(PrecompiledEffectHeader header, byte[] data)
            {
                Header = header;
                Data = data;
            }

            public PrecompiledEffectHeader Header { get; private set; }

            public byte[] Data { get; private set; }
        }

        /// <summary>
        /// Parses the effects table once at construction into m_precompiledEffects; afterwards
        /// TryGetEffectData only reads that dictionary.
        /// </summary>
        private class PrecompiledEffectsReader
        {
            private Stream m_stream;

            private BinaryReader m_reader;

            private readonly Dictionary<PrecompiledEffectHeader, PrecompiledEffect> m_precompiledEffects = new Dictionary<PrecompiledEffectHeader, PrecompiledEffect>();

            public PrecompiledEffectsReader(Stream stream)
            {
                m_stream = stream;
                m_reader = new BinaryReader(m_stream);
                Read();
            }

            /// <summary>
            /// Layout, read with BinaryReader (little-endian Int32, length-prefixed strings): an
            /// entry count, then for each entry three Int32 values that are read and dropped, a
            /// byte size, a property count, the properties, and finally size bytes of effect data.
            /// </summary>
            private void Read()
            {
                var count = m_reader.ReadInt32();
                for (var index = 0; index < count; index++)
                {
                    m_reader.ReadInt32();
                    m_reader.ReadInt32();
                    m_reader.ReadInt32();
                    var size = m_reader.ReadInt32();

                    var propertyCount = m_reader.ReadInt32();
                    string name = null;
                    List<Macro> macros = new List<Macro>();
                    for (int j = 0; j < propertyCount; j++)
                    {
                        // Each property starts with its key string; "name" is followed by one
                        // string, and "macros" by an Int32 count and that many name/definition
                        // string pairs. Any other key consumes nothing more.
                        var property = m_reader.ReadString();
                        if (property == "name")
                        {
                            name = m_reader.ReadString();
                        }
                        else if (property == "macros")
                        {
                            var macrosCount = m_reader.ReadInt32();
                            for (int k = 0; k < macrosCount; k++)
                            {
                                var macroName = m_reader.ReadString();
                                var macroValue = m_reader.ReadString();
                                macros.Add(new Macro() { Name = macroName, Definition = macroValue });
                            }
                        }
                    }

                    // The data block follows the properties, so they must be fully consumed first
                    // for the stream position to line up.
                    var data = m_reader.ReadBytes(size);

                    // Entries without a name property are skipped; their data has still been read,
                    // which keeps the next entry aligned.
                    if (name != null)
                    {
                        var effect = new PrecompiledEffect(new PrecompiledEffectHeader(name, macros.ToArray()), data);

                        // Indexer assignment means a later entry with an equal header replaces an
                        // earlier one instead of throwing.
                        this.m_precompiledEffects[effect.Header] = effect;
                    }
                }
            }

            public bool TryGetEffectData(string name, Macro[] macros, out byte[] data)
            {
                // A temporary header built from the caller's name and macro array serves as the
                // lookup key.
                PrecompiledEffectHeader header = new PrecompiledEffectHeader(name, macros);
                if (this.m_precompiledEffects.TryGetValue(header, out var effect) == true)
                {
                    data = effect.Data;
                    return true;
                }

                data = null;
                return false;
            }
        }
    }
}
