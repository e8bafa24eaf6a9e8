/*
 * Keeps a fixed number of IndexedFaceSet slots in memory, keyed by a uint geometry ID, in front of
 * a disk cache and the database. A miss first tries the files <id>.ifs and <id>.mesh under
 * RootDir/ShortName/Geometry. If no usable set comes from there, it reads the VRML text from the
 * database, decodes it with the shared Encoder, parses it, fixes normals and orientation, and
 * tries to save the result back to disk. The slot with the lowest use stamp is then overwritten.
 * Each call returns a clone, so callers can change the result without touching the cached copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D.Objects3d.HalfEdges;
using Priteza.Geom3D.Objects3d.VRML;

namespace Priteza.Datamodel.Drametro
{
    public class GeometryCache
    {
        private IDrametroDB m_db;
        /// <summary>
        /// Logical clock raised on every lookup; slots store its value as their last-use stamp.
        /// </summary>
        private ulong m_useCounter = 0; ///<summary>Int des Caches</summary>
        /// <summary>
        /// Shared by all caches to decode VRML text read from the database.
        /// </summary>
        private static readonly Encoder m_encoder = new Encoder(4567);
        private CacheItem[] m_cache; ///<summary>Array des Caches</summary>
        private static List<string> m_disableDoubleSideForBarnds = new List<string>();

        /// <summary>
        /// Initializes the cache
        /// </summary>
        /// <param name="db"></param>
        /// <param name="cacheSize"></param>
        public GeometryCache(IDrametroDB db, int cacheSize)
        {
            m_db = db;
            this.CacheSize = cacheSize;
            m_cache = new CacheItem[cacheSize];
            for (int i = 0; i < cacheSize; i++)
            {
                m_cache[i] = new CacheItem();
            }
        }

        public void Clear()
        {
            // Only the in-memory slots are reset; files in the disk cache stay, so later lookups
            // reload from them.
            m_cache = new CacheItem[CacheSize];
            for (int i = 0; i < CacheSize; i++)
            {
                m_cache[i] = new CacheItem();
            }
        }
        
        /// <summary>
        /// Fixed at construction; Clear rebuilds the same number of slots.
        /// </summary>
        private int CacheSize { get; set; }

        private IDrametroDB DB
        {
            get { return m_db; }
        }

        private ulong UseCunter
        {
            get { return m_useCounter; }
            set { m_useCounter = value; }
        }

        private CacheItem[] Cache
        {
            get { return m_cache; }
        }

        private static Encoder Encoder
        {
            get { return m_encoder; }
        }

        public static List<string> DisableDoubleSideForBarnds
        {
            get { return m_disableDoubleSideForBarnds; }
        }

        /// <summary>
        /// Returns a Geomtypartobject 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="rebuildNormals">Flag: rebuild normals</param>
        /// <param name="allowDoubleSide">Flag: only valid for geometry of oscars defined.  Some faces have to be defined as double faces Y/N</param>
        /// <returns>Retunes Geometrypartobject</returns>
        internal IndexedFaceSet GetIndexedFaceSet(uint id, bool allowDoubleSide, bool rebuildNormals, double? smoothingParameter)
        {
            // Raised before the lookup, so the slot touched by this call gets the newest stamp.
            UseCunter++;
            CacheItem ci = null;
            // Wenn Geometrypartobject bereits im Cache liegt, bzw. über diese Geometrypartobject bereits gearbeitet wird
            foreach (CacheItem cci in Cache)
            {
                if (cci.id == id)
                {
                    ci = cci;
                    break;
                }
            }
            
            if (ci == null) 
            {
                IndexedFaceSet ifs = null;
                // For RootDir C:\db, ShortName main and id 42 the cache file is
                // C:\db\main\Geometry\42.ifs.
                string cachePath = Path.Combine(DB.DbManager.RootDir, Path.Combine(DB.ShortName, "Geometry"));
                bool cacheDisabled = false;
                try
                {
                    if (!Directory.Exists(cachePath))
                    {
                        Directory.CreateDirectory(cachePath);
                    }
                }
                catch
                {
                    // If the directory cannot be created, reading from disk is skipped; saving is
                    // still attempted later and its failure is caught.
                    cacheDisabled = true;
                }

                string cacheFile = Path.Combine(cachePath, string.Format("{0}.ifs", id));
                if (!cacheDisabled && File.Exists(cacheFile))
                {
                    // Only IOException is caught here; in that case the geometry is rebuilt from
                    // the VRML text.
                    try
                    {
                        ifs = IndexedFaceSet.ReadFromFile(cacheFile, allowDoubleSide);
                        // try to fix a broken cache entry
                        if (ifs == null)
                        {
                            // A file that yields no set is deleted, so the next miss rebuilds and
                            // rewrites it from the VRML text.
                            File.Delete(cacheFile);
                        }

                        string cacheFileMesh = Path.Combine(cachePath, string.Format("{0}.mesh", id));
                        if (File.Exists(cacheFileMesh))
                        {
                            using (Stream stream = File.OpenRead(cacheFileMesh))
                            {
                                try
                                {
                                    // The binder controls how type names stored in the stream are
                                    // resolved; any failure while reading the mesh is ignored.
                                    BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new DocumentSerializationBinder() };
                                    ifs.Mesh = (Mesh)binaryFormatter.Deserialize(stream);
                                }
                                catch (Exception)
                                {
                                    // do nothing
                                }
                            }
                        }
                    }
                    catch (IOException)
                    {
                        // Error when reading from cache. Open VRML nevertheless.
                    }
                }

                if (ifs == null)
                {
                    // Decode returns the text unchanged when it lacks the encoder's prefix.
                    string vrmlCode = DB.ReadVRML(id);
                    vrmlCode = Encoder.Decode(vrmlCode);

                    try
                    {
                        VRML_IndexedFaceSet vrmlIFS = Parser.Parse(vrmlCode);
                        
                        // A null parse result gives an empty set with AllowDoubleSide true, while
                        // a ParserException gives an empty set with it false.
                        if (vrmlIFS == null)
                        {
                            ifs = new IndexedFaceSet { AllowDoubleSide = true };
                        }
                        else 
                        { 
                            // Normals from the file are kept unless a rebuild is requested; if
                            // their count differs from the coordinate count they are rebuilt
                            // anyway.
                            if (vrmlIFS.Normals != null && !rebuildNormals)
                            {
                                ifs = new IndexedFaceSet(new SingleIndexedfaceSet(vrmlIFS, false), allowDoubleSide);
                                if (ifs.Coords.Count != ifs.Normals.Count)
                                {
                                    if (smoothingParameter != null)
                                    {
                                        // Degrees to radians, e.g. a smoothing parameter of 30
                                        // gives PI*30/180 ≈ 0.5236.
                                        double sharpAngle = System.Math.PI * smoothingParameter.Value / 180.0;
                                        ifs.RebuildNormals(sharpAngle);
                                    }
                                    else
                                    {
                                        ifs.RebuildNormals();
                                    }
                                }
                            }
                            else
                            {
                                // Taken when the file has no normals or a rebuild was requested.
                                ifs = new IndexedFaceSet(new SingleIndexedfaceSet(vrmlIFS), allowDoubleSide);
                            }
                            
                            // Faces of counter-clockwise VRML geometry are flipped.
                            if (vrmlIFS.CCW)
                                ifs.FlipFaces();

                            ifs.FlipTexCoords(false, true);
                        }
                    }
                    catch (ParserException)
                    {
                        ifs = new IndexedFaceSet { AllowDoubleSide = false };
                    }
                    // no geometry: yields an empty indexedfaceset

                    try
                    {
                        // Normals is read before saving and Mesh after it; any exception, such as
                        // a missing cache directory or a full disk, is swallowed so the geometry
                        // is still returned.
                        var normals = ifs.Normals;
                        ifs.SaveToFile(cacheFile);

                        Mesh mesh = ifs.Mesh;
                    }
                    catch
                    {
                        // either disabled cache or disk is full
                    }
                }

                // Free old cache space
                ulong maxdiff = ulong.MaxValue;
                // Picks the slot with the smallest stamp, so empty slots (stamp 0) are filled
                // first and ties go to the earliest slot; stamps 5, 2, 9 select the second slot.
                foreach (CacheItem cci in Cache)
                {
                    if (cci.usedTime < maxdiff)
                    {
                        maxdiff = cci.usedTime;
                        ci = cci;
                    }
                }

                ci.ifs = ifs;
                ci.id = id;
            }

            ci.usedTime = UseCunter;

            // A copy goes out so callers' changes never alter the cached set.
            IndexedFaceSet clonedIfs = (IndexedFaceSet)ci.ifs.Clone();

            return clonedIfs;
        }

        /// <summary>
        /// One cache slot; a new slot has id 0, stamp 0 and no geometry.
        /// </summary>
        private class CacheItem
        {
            internal uint id;
            internal ulong usedTime;
            internal IndexedFaceSet ifs;

            internal CacheItem()
            {
                this.id = 0;
                this.usedTime = 0;
                this.ifs = null;
            }
        }
    }    
}
