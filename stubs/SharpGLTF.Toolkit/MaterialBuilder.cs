// Stand-in for SharpGLTF.Toolkit (SharpGLTF.Materials: MaterialBuilder, TextureBuilder,
// ImageBuilder): what GltfExporter (038) calls. A material builder holds a metallic-roughness
// material as channels (base colour, metallic-roughness, normal, occlusion, emissive), each with a
// parameter vector and maybe a texture image; Toolkit.CreateMeshes turns it into a SharpGLTF.Core
// material.
using System;
using System.Collections.Generic;
using System.Numerics;
using SharpGLTF.Memory;

namespace SharpGLTF.Materials
{
    public enum AlphaMode
    {
        OPAQUE,
        MASK,
        BLEND,
    }

    /// <summary>The channels of a metallic-roughness material; the names are those of SharpGLTF.Core's channels.</summary>
    public enum KnownChannel
    {
        BaseColor,
        MetallicRoughness,
        Normal,
        Occlusion,
        Emissive,
    }

    /// <summary>
    /// One channel: its parameter vector (base colour: RGBA; metallic-roughness: X metallic, Y
    /// roughness; normal: X scale; occlusion: X strength; emissive: XYZ colour, W strength) and
    /// its texture.
    /// </summary>
    public class ChannelBuilder
    {
        internal ChannelBuilder(KnownChannel key)
        {
            this.Key = key;
            this.Parameter = DefaultParameter(key);
        }

        public KnownChannel Key { get; }

        public Vector4 Parameter { get; set; }

        public TextureBuilder Texture { get; set; }

        private static Vector4 DefaultParameter(KnownChannel key)
        {
            switch (key)
            {
                case KnownChannel.Emissive:
                    return new Vector4(0, 0, 0, 1);
                default:
                    return Vector4.One;
            }
        }
    }

    public class MaterialBuilder
    {
        private readonly Dictionary<KnownChannel, ChannelBuilder> m_channels = new Dictionary<KnownChannel, ChannelBuilder>();

        public MaterialBuilder(string name = null)
        {
            this.Name = name;
            this.AlphaCutoff = 0.5f;
            this.IndexOfRefraction = 1.5f;
        }

        public string Name { get; set; }

        public AlphaMode AlphaMode { get; set; }

        public float AlphaCutoff { get; set; }

        public bool DoubleSided { get; set; }

        public float IndexOfRefraction { get; set; }

        /// <summary>The channels set so far.</summary>
        public IReadOnlyCollection<ChannelBuilder> Channels => this.m_channels.Values;

        public ChannelBuilder GetChannel(KnownChannel channel)
        {
            ChannelBuilder builder;
            return this.m_channels.TryGetValue(channel, out builder) ? builder : null;
        }

        public MaterialBuilder WithDoubleSide(bool enabled)
        {
            this.DoubleSided = enabled;
            return this;
        }

        /// <summary>Metallic-roughness is the only shader this stand-in builds.</summary>
        public MaterialBuilder WithMetallicRoughnessShader()
        {
            return this;
        }

        public MaterialBuilder WithAlpha(AlphaMode alphaMode = AlphaMode.OPAQUE, float alphaCutoff = 0.5f)
        {
            this.AlphaMode = alphaMode;
            this.AlphaCutoff = alphaCutoff;
            return this;
        }

        public MaterialBuilder WithChannelParam(KnownChannel channel, Vector4 parameter)
        {
            this.UseChannel(channel).Parameter = parameter;
            return this;
        }

        /// <summary>Uses the image file at path as the channel's texture.</summary>
        public MaterialBuilder WithChannelImage(KnownChannel channel, string path)
        {
            this.UseChannel(channel).Texture = new TextureBuilder(ImageBuilder.From(path));
            return this;
        }

        public MaterialBuilder WithEmissive(string path, Vector3 emissiveFactor)
        {
            this.WithChannelImage(KnownChannel.Emissive, path);
            return this.WithChannelParam(KnownChannel.Emissive, new Vector4(emissiveFactor, 1));
        }

        public MaterialBuilder WithNormal(string path, float scale = 1)
        {
            this.WithChannelImage(KnownChannel.Normal, path);
            return this.WithChannelParam(KnownChannel.Normal, new Vector4(scale, 0, 0, 0));
        }

        public MaterialBuilder WithOcclusion(string path, float strength = 1)
        {
            this.WithChannelImage(KnownChannel.Occlusion, path);
            return this.WithChannelParam(KnownChannel.Occlusion, new Vector4(strength, 0, 0, 0));
        }

        internal ChannelBuilder UseChannel(KnownChannel channel)
        {
            ChannelBuilder builder;
            if (!this.m_channels.TryGetValue(channel, out builder))
            {
                builder = new ChannelBuilder(channel);
                this.m_channels.Add(channel, builder);
            }
            return builder;
        }
    }

    /// <summary>The texture of a channel: its image.</summary>
    public class TextureBuilder
    {
        internal TextureBuilder(ImageBuilder primaryImage)
        {
            this.PrimaryImage = primaryImage;
        }

        public ImageBuilder PrimaryImage { get; }

        /// <summary>True when both textures have images of the same bytes (or both none).</summary>
        public static bool AreEqualByContent(TextureBuilder x, TextureBuilder y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }
            return MemoryImage.AreEqual(x.PrimaryImage.Content, y.PrimaryImage.Content);
        }
    }

    /// <summary>An image: its bytes, its name and the file name it is written under.</summary>
    public class ImageBuilder
    {
        internal ImageBuilder(MemoryImage content, string name, string alternateWriteFileName)
        {
            this.Content = content;
            this.Name = name;
            this.AlternateWriteFileName = alternateWriteFileName;
        }

        public MemoryImage Content { get; }

        public string Name { get; set; }

        public string AlternateWriteFileName { get; set; }

        /// <summary>The image file at path, named after the file.</summary>
        internal static ImageBuilder From(string path)
        {
            return new ImageBuilder(new MemoryImage(path), System.IO.Path.GetFileNameWithoutExtension(path), System.IO.Path.GetFileName(path));
        }
    }
}
