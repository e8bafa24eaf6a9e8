/*
 * Texture whose image bytes live in a MemoryStream rather than on disk. Construction fixes the
 * content, a SHA1-based hash and a creation time stamp; GetStream hands out independent copies,
 * and equality depends only on the bytes, not on time stamp, name or description. ToXml and
 * FromXml carry the bytes as base64 together with the time stamp, preferred file name and
 * description.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    public sealed class MemoryTextureSource : TextureSource<MemoryTextureSource>, IDisposable
    {
        /// <summary>
        /// Either the caller's stream, when ownership was passed in, or a private copy; Dispose
        /// disposes it in both cases.
        /// </summary>
        private readonly MemoryStream m_stream;
        private readonly DateTime m_date;
        private readonly int m_hashcode;
        /// <summary>
        /// Base64 of the SHA1 of the whole content; m_hashcode is the string hash of this text.
        /// </summary>
        private readonly string m_longHashcode;
        private readonly string m_preferredFilename;
        private readonly string m_description;

        /// <summary>
        /// The array is wrapped in a new stream that this instance owns, without copying the bytes.
        /// </summary>
        public MemoryTextureSource(byte[] data) : this(new MemoryStream(data), true)
        {}

        public MemoryTextureSource(MemoryStream stream) : this(stream, false)
        {
        }

        /// <summary>
        /// Chains to the copying constructor, then replaces the empty default name set there.
        /// </summary>
        public MemoryTextureSource(MemoryStream stream, string preferredFilename) : this(stream)
        {
            m_preferredFilename = preferredFilename;
        }

        public MemoryTextureSource(MemoryStream stream, string preferredFilename, bool ownStream) : this(stream, ownStream)
        {
            m_preferredFilename = preferredFilename;
        }

        public MemoryTextureSource(MemoryStream stream, string preferredFilename, bool ownStream, string description) : this(stream, preferredFilename, ownStream)
        {
            m_preferredFilename = preferredFilename;
            m_description = description;
        }

        public MemoryTextureSource(MemoryStream stream, bool ownStream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            // With ownStream the caller gives up the stream; without it, content from the stream's
            // current position onward is copied, so later changes to the caller's stream do not
            // affect this texture.
            if (ownStream)
            {
                m_stream = stream;
            }
            else
            {
                m_stream = new MemoryStream();
                // flip the memory stream.
                stream.CopyTo(m_stream);
                m_stream.Seek(0, SeekOrigin.Begin);
            }
            // ToArray reads the whole buffer regardless of position, so the hash covers all stored
            // bytes.
            m_hashcode = ComputeHashCode(m_stream.ToArray(), out m_longHashcode);
            m_date = DateTime.UtcNow;
            m_preferredFilename = string.Empty;
        }

        /// <summary>
        /// Used by FromXml: takes ownership of the decoded stream, then restores the saved time
        /// stamp in place of the current time.
        /// </summary>
        private MemoryTextureSource(MemoryStream stream, DateTime dateTime, string preferredFilename, string description) : this(stream, true)
        {
            m_date = dateTime;
            m_preferredFilename = preferredFilename;
            m_description = description;
        }

        private static int ComputeHashCode(byte[] bytes, out string longHashcode)
        {
            using (var provider = new SHA1CryptoServiceProvider())
            {
                longHashcode = Convert.ToBase64String(provider.ComputeHash(bytes));

                return longHashcode.GetHashCode();
            }
        }

        public static MemoryTextureSource FromXml(XmlDeserializationInfo info)
        {
            // The invariant format keeps whole seconds only, so a reloaded time stamp may lose its
            // fractional part; a missing attribute gives the load time.
            var date = DateTime.Parse(info.GetStringAttribute("time-stamp", DateTime.UtcNow.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
            var preferredFilename = info.GetStringAttribute("preferred-file-name", string.Empty);
            // An absent data element decodes to an empty stream.
            var stream = new MemoryStream(Convert.FromBase64String(info.GetStringElement("data", string.Empty)));
            var description = info.GetStringAttribute("description", string.Empty);
            return new MemoryTextureSource(stream, date, preferredFilename, description);
        }

        public override Stream GetStream()
        {
            // Rewinding m_stream before copying makes each call return the full content, at the
            // cost of moving the shared stream's position; the copy is rewound too.
            var result = new MemoryStream((int)m_stream.Length);
            m_stream.Seek(0, SeekOrigin.Begin);
            m_stream.CopyTo(result);
            result.Seek(0, SeekOrigin.Begin);
            return result;
        }

        public override DateTime GetTimeStamp()
        {
            return m_date;
        }

        public override string GetPreferredExportFilename()
        {
            if (!string.IsNullOrEmpty(m_preferredFilename))
            {
                return m_preferredFilename;
            }
            // Without a preferred name the content hash forms the name: a 28-character base64
            // string of the 20-byte SHA1, followed by .png.
            return m_longHashcode + ".png";
        }

        public string GetDescription()
        {
            return m_description;
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute("time-stamp", m_date.ToString(CultureInfo.InvariantCulture));
            info.AddStringAttribute("preferred-file-name", m_preferredFilename);
            byte[] bytes = m_stream.ToArray();
            info.AddStringElement("data", Convert.ToBase64String(bytes));
            // The description is written only when present; FromXml reads a missing one back as
            // empty.
            if (!string.IsNullOrEmpty(m_description))
            {
                info.AddStringAttribute("description", m_description);
            }
        }

        protected override bool EqualsImpl(MemoryTextureSource other)
        {
            // The same stream means the same content; otherwise readability and length are cheap
            // early outs before the hash comparisons.
            if(ReferenceEquals(other.m_stream, m_stream))
            {
                return true;
            }
            if (m_stream.CanRead != other.m_stream.CanRead)
            {
                return false;
            }
            if (m_stream.Length != other.m_stream.Length)
            {
                return false;
            }
            if (m_longHashcode != other.m_longHashcode)
            {
                return false;
            }
            if (m_hashcode != other.m_hashcode)
            {
                return false;
            }

            return true;
        }

        protected override int GetHashCodeImpl()
        {
            return m_hashcode;
        }

        public void Dispose()
        {
            // Also disposes a stream that was handed in with ownStream true.
            m_stream.Dispose();
        }
    }
}
