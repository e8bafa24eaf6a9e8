using System;
using System.Collections.Generic;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// Token handed out by a resource cache for an allocated resource; the resource is looked up
    /// and freed through the cache with it.
    /// </summary>
    public interface ICachedResourceToken
    {
    }

    /// <summary>
    /// Reference counted cache of device resources: equal keys share one resource, which is
    /// disposed when the last holder frees it.
    /// </summary>
    public abstract class ResourceCache<TKey, TResource> : IDisposable
        where TKey : ICachedResourceToken
        where TResource : IDisposable
    {
        private sealed class Entry
        {
            public TResource Resource;
            public int ReferenceCount;
        }

        private readonly Dictionary<TKey, Entry> m_entries = new Dictionary<TKey, Entry>();

        protected abstract TResource CreateResource(TKey key);

        /// <summary>
        /// Adds a reference to the resource of the key, creating it on the first one. Returns
        /// true when the resource was created by this call.
        /// </summary>
        public bool Allocate(TKey key)
        {
            lock (m_entries)
            {
                if (m_entries.TryGetValue(key, out Entry entry))
                {
                    entry.ReferenceCount++;
                    return false;
                }

                m_entries.Add(key, new Entry { Resource = CreateResource(key), ReferenceCount = 1 });
                return true;
            }
        }

        public TResource this[ICachedResourceToken token]
        {
            get
            {
                lock (m_entries)
                {
                    return m_entries[(TKey)token].Resource;
                }
            }
        }

        /// <summary>Removes one reference; the resource is disposed with the last one.</summary>
        public void Free(ICachedResourceToken token)
        {
            lock (m_entries)
            {
                var key = (TKey)token;
                if (!m_entries.TryGetValue(key, out Entry entry))
                {
                    throw new ArgumentException("The resource isn't allocated.", nameof(token));
                }

                if (--entry.ReferenceCount == 0)
                {
                    m_entries.Remove(key);
                    entry.Resource?.Dispose();
                }
            }
        }

        public void Dispose()
        {
            lock (m_entries)
            {
                foreach (var entry in m_entries.Values)
                {
                    entry.Resource?.Dispose();
                }

                m_entries.Clear();
            }
        }
    }
}
