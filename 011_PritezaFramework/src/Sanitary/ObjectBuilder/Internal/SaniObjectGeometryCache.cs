/*
 * BuildGeometry derives a key from the object and waits while another thread builds the same key.
 * It then either copies a cached entry into the object, or builds the geometry and stores copies
 * of the result. While a build runs, mapCachedDataRunnigThreads marks its key so other callers for
 * that key wait instead of building too. Before each new build the least recently used entry may
 * be evicted to keep the cache bounded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Sanitary.ObjectBuilder.Internal
{
    /// <summary>
    /// Process-wide cache of built geometry keyed by brand, product and variant selection. Each
    /// caller gets deep copies so it cannot change the cached data. Access to the dictionaries is
    /// guarded by a lock.
    /// </summary>
    class SaniObjectGeometryCache
    {
        private static SaniObjectGeometryCache _instance;

        Dictionary<string, CachedData> mapCachedData = new Dictionary<string, CachedData>();
        /// <summary>
        /// Maps a key to the thread ID, as a string, of the thread currently building it.
        /// </summary>
        Dictionary<string, string> mapCachedDataRunnigThreads = new Dictionary<string, string>();
        private readonly object cacheLock = new object();
        private SaniObjectGeometryCache() { }
        public static SaniObjectGeometryCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SaniObjectGeometryCache();
                }
                return _instance;
            }
        }
        /// <summary>
        /// An entry is evicted only when more than 70 are held before a build, so with one build at
        /// a time the cache holds at most 71 entries after the add.
        /// </summary>
        private const uint maxNumber = 70;
        public bool BuildGeometry(SaniObject saniObject)
        {
            CachedData cachedData = new CachedData(saniObject);

            bool isRunning;
            lock (cacheLock) { isRunning = mapCachedDataRunnigThreads.ContainsKey(cachedData.hash); }
            if (isRunning)
            {
                //try for 1 minute
                DateTime now = DateTime.Now;
                string runningThreadId;
                // Polls every 20 ms and stops once the key is no longer being built, after 60
                // seconds, or when the recorded builder is the current thread.
                do
                {
                    Task.Delay(20).Wait();
                    lock (cacheLock)
                    {
                        if (!mapCachedDataRunnigThreads.TryGetValue(cachedData.hash, out runningThreadId)) { break; }
                    }
                    if ((DateTime.Now - now).TotalSeconds > 60 * 1) { break; }
                }
                while (runningThreadId != Thread.CurrentThread.ManagedThreadId.ToString()
                );
            }


            CachedData existing;
            bool found;
            lock (cacheLock)
            {
                found = mapCachedData.TryGetValue(cachedData.hash, out existing);
                // The current thread registers as builder only on a miss that no other thread has
                // claimed; after a timed-out wait it builds without registering.
                if (!found && !mapCachedDataRunnigThreads.ContainsKey(cachedData.hash))
                {
                    mapCachedDataRunnigThreads.Add(cachedData.hash, Thread.CurrentThread.ManagedThreadId.ToString());
                }
            }
            if (!found)
            {

                try
                {
                    lock (cacheLock)
                    {
                        // Eviction scans all entries for the oldest LastUsed, starting from the
                        // first key, and removes that entry.
                        if (mapCachedData.Count > maxNumber)
                        {
                            string hashToRemove = mapCachedData.Keys.FirstOrDefault();
                            CachedData last = mapCachedData[hashToRemove];
                            foreach (var pair in mapCachedData)
                            {
                                if (pair.Value.LastUsed < last.LastUsed)
                                {
                                    last = pair.Value;
                                    hashToRemove = last.hash;
                                }
                            }
                            mapCachedData.Remove(hashToRemove);
                        }
                    }

                    // The build runs on a pool thread while this thread blocks on Wait; a failure
                    // surfaces from Wait as an AggregateException, and the finally block still
                    // clears the in-progress marker for the key.
                    var buildGeometryTask = Task.Run(() =>
                    {
                        Priteza.Framework.Sanitary.ObjectBuilder.Internal.SanitaryBuilderHelper.BuildGeometry(saniObject);
                    });
                    buildGeometryTask.Wait();
                    List<TransformableObject3DPart> transformableObject3DParts = new List<TransformableObject3DPart>();
                    // The cache keeps deep copies, so later changes to the object's own parts and
                    // connections do not reach the cached entry.
                    foreach (TransformableObject3DPart transformableObject3DPart in saniObject.CachedTransformableParts)
                    {
                        transformableObject3DParts.Add(transformableObject3DPart.DeepClone() as TransformableObject3DPart);
                    }
                    List<ObjectConnection> objectConnections = new List<ObjectConnection>();
                    foreach (ObjectConnection objectConnection in saniObject.Connections)
                    {
                        objectConnections.Add(objectConnection.DeepClone() as ObjectConnection);
                    }

                    cachedData.Geometry = saniObject.CachedGeometry.Clone();
                    cachedData.TransformableParts = transformableObject3DParts;
                    cachedData.Connections = objectConnections;
                    cachedData.OrderNumber = saniObject.OrderNumber;
                    lock (cacheLock)
                    {
                        // Another thread may have stored the same key in the meantime; the entry
                        // stored first is kept.
                        if (!mapCachedData.ContainsKey(cachedData.hash))
                        {
                            mapCachedData.Add(cachedData.hash, cachedData);
                        }
                    }
                }
                finally
                {
                    lock (cacheLock) mapCachedDataRunnigThreads.Remove(cachedData.hash);
                }
            }
            else
            {
                // A hit gives the object fresh copies of the cached parts, connections and
                // geometry, never the cached instances, and refreshes LastUsed for eviction.
                cachedData = existing;

                //send copies
                List<TransformableObject3DPart> transformableObject3DParts = new List<TransformableObject3DPart>();
                foreach (TransformableObject3DPart transformableObject3DPart in cachedData.TransformableParts)
                {
                    transformableObject3DParts.Add(transformableObject3DPart.DeepClone() as TransformableObject3DPart);
                }
                List<ObjectConnection> objectConnections = new List<ObjectConnection>();
                foreach (ObjectConnection objectConnection in cachedData.Connections)
                {
                    objectConnections.Add(objectConnection.DeepClone() as ObjectConnection);
                }
                saniObject.SetTransformableParts(transformableObject3DParts);
                saniObject.Connections.Clear();
                saniObject.Connections.AddRange(objectConnections);
                saniObject.SetGeometry(cachedData.Geometry.Clone());
                saniObject.OrderNumber = cachedData.OrderNumber;
                cachedData.LastUsed = DateTime.Now;
            }

            // Returns true on both the build and the hit path.
            return true;
        }
        class CachedData
        {
            internal CachedData(SaniObject saniObject)
            {
                // A missing DBInfo gives a null BrandID, which becomes an empty string in the key.
                this.BrandID = saniObject.DBInfo?.BrandID;
                this.SaniObjectID = saniObject.ObjectID;
                string multipleVariationIds = string.Empty;
                var selectedVariationIds = saniObject.SelectedVariationIDs;
                // Pairs are joined as key@value separated by semicolons, in the dictionary's
                // enumeration order, so the same selections enumerated in another order give a
                // different key.
                foreach (var selectedVariationIdsPair in selectedVariationIds)
                {
                    if (string.IsNullOrEmpty(multipleVariationIds))
                    {
                        multipleVariationIds = selectedVariationIdsPair.Key + "@" + selectedVariationIdsPair.Value;
                    }
                    else
                    {
                        multipleVariationIds += ";" + selectedVariationIdsPair.Key + "@" + selectedVariationIdsPair.Value;
                    }
                }
                this.VariationIDs = multipleVariationIds;
                this.LastUsed = DateTime.Now;
            }
            internal string BrandID { get; }
            internal uint SaniObjectID { get; }
            internal string VariationIDs { get; }
            internal DateTime LastUsed { get; set; }
            /// <summary>
            /// Recomputed on every access from the three parts. Example: brand B, object 5 and
            /// selections {3: 7, 4: 9} give B_5_3@7;4@9.
            /// </summary>
            internal string hash
            {
                get
                {
                    return BrandID + "_" + SaniObjectID + "_" + VariationIDs;
                }
            }
            internal string OrderNumber { get; set; }
            internal Object3D Geometry { get; set; }
            internal List<TransformableObject3DPart> TransformableParts { get; set; }
            internal List<ObjectConnection> Connections { get; set; }
        }
    }
}
