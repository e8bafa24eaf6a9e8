/*
 * Caches render buffers keyed by a 2D buffer description, an integer index and a view ID, and
 * builds each missing buffer through the delegate passed to the constructor. Allocate forms the
 * key and lets the base ResourceCache decide whether it must create the buffer. It then either
 * sets the buffer's debug name or appends the new name, and logs each case. The key itself is
 * returned as the token callers hold.
 */
using System;
using Priteza.JALRILIO.Tools;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public sealed class BuffersCache<TBuffer> : ResourceCache<BuffersCache<TBuffer>.BufferKey, TBuffer>
        where TBuffer : IRenderBuffer
    {
        /// <summary>
        /// Receives only the key's description, so UniqueIndex and ViewID separate cache entries
        /// without changing what is built.
        /// </summary>
        private readonly Func<RenderBuffer2DDescription, TBuffer> m_createBufferFunc;

        public BuffersCache(Func<RenderBuffer2DDescription, TBuffer> createBufferFunc)
        {
            m_createBufferFunc = createBufferFunc;
        }

        protected override TBuffer CreateResource(BufferKey key) => m_createBufferFunc(key.Description);

        /// <summary>
        /// Equality and hashing use all three fields, so the same description under index 0 and
        /// under index 1 yields two distinct buffers.
        /// </summary>
        public struct BufferKey : ICachedResourceToken, IEquatable<BufferKey>
        {
            public readonly RenderBuffer2DDescription Description;
            public readonly int UniqueIndex;
            public readonly string ViewID;

            public BufferKey(RenderBuffer2DDescription description, int uniqueIndex)
            {
                Description = description;
                UniqueIndex = uniqueIndex;
                // ViewID is set to the empty string here rather than left null, because
                // GetHashCode calls ViewID.GetHashCode.
                ViewID = string.Empty;
            }

            public BufferKey(RenderBuffer2DDescription description, int uniqueIndex, string viewID)
            {
                Description = description;
                UniqueIndex = uniqueIndex;
                ViewID = viewID;
            }

            public override int GetHashCode()
            {
                var hash = 17;

                hash = hash * 23 + Description.GetHashCode();
                hash = hash * 23 + UniqueIndex.GetHashCode();
                hash = hash * 23 + ViewID.GetHashCode();
                return hash;
            }

            public bool Equals(BufferKey other) => Description.Equals(other.Description) && UniqueIndex.Equals(other.UniqueIndex) && string.Equals(ViewID, other.ViewID);

            public override bool Equals(object obj)
            {
                if (!(obj is BufferKey))
                    return false;
                var objKey = (BufferKey)obj;
                return Equals(objKey);
            }

            /// <summary>
            /// ViewID is left out, so keys that differ only by view print the same text.
            /// </summary>
            public override string ToString() => $"#{UniqueIndex};{Description}";
        }

        public ICachedResourceToken Allocate(RenderBuffer2DDescription description, int uniqueIndex, string debugName, string viewID = "")
        {
            var id = new BufferKey(description, uniqueIndex, viewID);

            if (Allocate(id))
            {
                var buffer = this[id];
                buffer.DebugName = debugName;
                VE2Logger.WriteLine("Buffer created: " + this[id].DebugName + " [" + description.Width + "x" + description.Height + "*" + description.ArraySize + "#" + description.ResourceFormat + "]");
            }
            else
            {
                var buffer = this[id];
                // This is a substring test: a name already contained in the current one, such as
                // "Shadow" within "ShadowMap", is not appended again.
                if (!buffer.DebugName.Contains(debugName))
                    buffer.DebugName += "/" + debugName;
                VE2Logger.WriteLine("Buffer reused: " + this[id].DebugName + " [" + description.Width + "x" + description.Height + "*" + description.ArraySize + "#" + description.ResourceFormat + "]");
            }

            return id;
        }
    }
}
