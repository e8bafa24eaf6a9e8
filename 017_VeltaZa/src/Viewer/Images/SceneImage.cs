/*
 * Holds a whole scene as serializable data: settings, lights, three texture lists, drawing
 * objects, sky and viewpoints. With UseCompression set, GetObjectData first serializes the object
 * into a temporary file while m_isComperssing is raised, so the nested call writes the plain
 * entries; those bytes are gzipped into m_compressedData and only that array is stored. On load
 * the constructor unzips and deserializes a second SceneImage, then adopts its contents through
 * Assign. Uncompressed data is read entry by entry, with defaults for optional keys.
 */
using VeltaZa.Viewer.Serialization;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;
using VeltaZa.Viewer;

namespace VeltaZa.Viewer.Images
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification="[Serializable] attribute present on base class")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1036:OverrideMethodsOnComparableTypes")]
    [Serializable]
    public class SceneImage : ISerializable, IDisposable
    {
        /// <summary>
        /// Raised only while Compress runs, so the GetObjectData call made from inside Compress
        /// writes plain entries instead of starting another compression.
        /// </summary>
        [NonSerialized]
        private Boolean m_isComperssing = false;

        /// <summary>
        /// Set only during the deserializing constructor so NoSkyCallback can reach the incoming
        /// entries; cleared at its end.
        /// </summary>
        private readonly SerializationInfoEx m_infoEx;

        public List<LightImage> Lights { get; private set; }

        public TextureListImage Textures { get; private set; }

        public TextureListImage ReflectionMaps { get; private set; }

        public TextureListImage BumpMaps { get; private set; }

        public List<DrawingObjectImage> DrawingObjects { get; private set; }

        public SkyImage Sky { get; set; }

        public List<ViewpointImage> Viewpoints { get; private set; }

        /// <summary>
        /// Read by GetObjectData when saving; on load it reflects the UseCompression entry, which
        /// is false when that entry is absent.
        /// </summary>
        public Boolean UseCompression { get; set; }

        public SceneSettingsImage Settings { get; set; }

        /// <summary>
        /// Holds the gzipped bytes between Compress and the AddValue call, and on load until
        /// Decompress clears it.
        /// </summary>
        private Byte[] m_compressedData { get; set; }

        public SceneImage()
        {
            Lights = new List<LightImage>();
            Textures = new TextureListImage();
            ReflectionMaps = new TextureListImage();
            BumpMaps = new TextureListImage();
            DrawingObjects = new List<DrawingObjectImage>();
            Viewpoints = new List<ViewpointImage>();
            Settings = new SceneSettingsImage();
        }

        /// <summary>
        /// Leaves Sky, Settings and UseCompression untouched. Must not follow Dispose, which sets
        /// three of these lists to null.
        /// </summary>
        public void Clear()
        {
            DrawingObjects.Clear();
            Lights.Clear();
            Textures.Clear();
            ReflectionMaps.Clear();
            BumpMaps.Clear();
            Viewpoints.Clear();
        }

        private void Compress()
        {
            m_isComperssing = true;
            // A random name only: GetTempFileName would leave an empty file in the system temp folder.
            String path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PriteZa", System.IO.Path.GetRandomFileName());
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            FileStream fs = null;
            try
            {
                fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);

                BinaryFormatter bf = new BinaryFormatter();
                
                // Re-enters GetObjectData on this object; with the flag raised it writes
                // UseCompression false and the plain entries, which is what Decompress later
                // expects.
                bf.Serialize(fs, this);

                // The length after writing is the full serialized size; the stream is rewound so
                // the whole file can be read back into memory.
                Byte[] buffer2 = new Byte[fs.Length];
                fs.Seek(0, SeekOrigin.Begin);

                fs.Read(buffer2, 0, (Int32)fs.Length);

                // The gzip output goes to its own stream and is complete once the gzip stream is closed.
                var compressed = new MemoryStream();
                // Disposing the gzip stream flushes its last block into the memory stream, so
                // ToArray must come after this statement; MemoryStream.ToArray still works once
                // the stream is closed.
                using (var compressionStream = new GZipStream(compressed, CompressionMode.Compress))
                    compressionStream.Write(buffer2, 0, buffer2.Length);

                GC.Collect();

                this.m_compressedData = compressed.ToArray();
            }
            finally
            {
                // Runs even when serialization throws, so the temporary file is closed and then
                // deleted; a failed delete is ignored.
                if ( fs != null )
                {
                    fs.Close();
                    fs.Dispose();
                }

                try
                {
                    File.Delete(path);
                }
                catch (Exception)
                { }
            }
            m_isComperssing = false;
        }

        private void Decompress()
        {
            // A random name only: GetTempFileName would leave an empty file in the system temp folder.
            String path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PriteZa", System.IO.Path.GetRandomFileName());
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            FileStream fs = null;
            try
            {

                fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                fs.Write(m_compressedData, 0, m_compressedData.Length);

                fs.Seek(0, SeekOrigin.Begin);

                // Reads straight from the file just written; the inner data was saved with
                // UseCompression false, so the nested constructor takes the plain branch.
                var compressionStream = new GZipStream(fs, CompressionMode.Decompress);
                
                
                BinaryFormatter bf = new BinaryFormatter();

                SceneImage img = (SceneImage)bf.Deserialize(compressionStream);

                // Adopts the inner object's lists by reference instead of copying them.
                Assign(img);

                m_compressedData = null;
            }
            finally
            {
                if ( fs != null )
                {
                    fs.Close();
                    fs.Dispose();
                }
                try
                {
                    File.Delete(path);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// UseCompression is not copied, so it stays true as read from the outer data.
        /// </summary>
        private void Assign(SceneImage image)
        {
            Settings = image.Settings;
            Lights = image.Lights;
            Textures = image.Textures;
            ReflectionMaps = image.ReflectionMaps;
            BumpMaps = image.BumpMaps;
            DrawingObjects = image.DrawingObjects;
            Sky = image.Sky;
            Viewpoints = image.Viewpoints;
        }

        protected SceneImage(SerializationInfo info, StreamingContext context)
        {
            this.m_infoEx = new SerializationInfoEx(info);
            // A missing UseCompression entry counts as false and selects the plain branch.
            this.UseCompression = this.m_infoEx.GetValue<bool>("UseCompression", false);
            if ( this.UseCompression )
            {
                m_compressedData = (byte[])info.GetValue("m_compressedData", typeof(byte[]));
                Decompress();
            }
            else
            {
                // Settings, lights, textures and both map lists fall back to fresh empty objects
                // when their entry is missing or null, because this overload only accepts a value
                // that is a T.
                this.Settings = this.m_infoEx.GetValue<SceneSettingsImage>("Settings", new SceneSettingsImage());

                this.Lights = this.m_infoEx.GetValue<List<LightImage>>("Lights", new List<LightImage>());
                this.Textures = this.m_infoEx.GetValue<TextureListImage>("Textures", new TextureListImage());
                // DrawingObjects and the viewpoints use the plain GetValue, which throws
                // SerializationException when the entry is missing, so these two are required.
                this.DrawingObjects = (List<DrawingObjectImage>)info.GetValue("DrawingObjects", typeof(List<DrawingObjectImage>));
                // The delegate overload returns the stored Sky, even null, whenever the key
                // exists; only a missing Sky key calls NoSkyCallback.
                this.Sky = this.m_infoEx.GetValue<SkyImage>("Sky", NoSkyCallback);
                // The key Viewpoins must match GetObjectData exactly; changing either spelling
                // stops saved scenes from loading.
                this.Viewpoints = (List<ViewpointImage>)info.GetValue("Viewpoins", typeof(List<ViewpointImage>));
                this.ReflectionMaps = this.m_infoEx.GetValue<TextureListImage>("ReflectionMaps", new TextureListImage());
                this.BumpMaps = this.m_infoEx.GetValue<TextureListImage>("BumpMaps", new TextureListImage());

                // GlobalHighlight is only read, never written here; a non-empty value overrides
                // the GlobalAmbient just read with Settings.
                var hightlight = this.m_infoEx.GetValue<Color>("GlobalHighlight", Color.Empty);
                if ( hightlight != Color.Empty )
                {
                    this.Settings.GlobalAmbient = hightlight;
                }
            }
            // Cleared last because NoSkyCallback, called above, still needs it.
            this.m_infoEx = null;
        }

        /// <summary>
        /// Used only as the Sky fallback: copies a WorldBox entry's fields into a WorldBoxSkyImage,
        /// or returns null when that entry is absent or not a WorldBoxImage, leaving the scene
        /// without a sky.
        /// </summary>
        private SkyImage NoSkyCallback()
        {
            WorldBoxImage worldBoxImage = this.m_infoEx.GetValue<WorldBoxImage>("WorldBox");
            if ( worldBoxImage != null )
            {
                return new WorldBoxSkyImage()
                {
                    Enabled = worldBoxImage.Enabled,
                    Center = worldBoxImage.Center,
                    Size = worldBoxImage.Size,
                    Color = worldBoxImage.Color,
                    PX = worldBoxImage.PX,
                    NX = worldBoxImage.NX,
                    PY = worldBoxImage.PY,
                    NY = worldBoxImage.NY,
                    PZ = worldBoxImage.PZ,
                    NZ = worldBoxImage.NZ,
                };
            }
            return null;
        }

        #region ISerializable Members

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId="0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId="1")]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Stays false when compression is off, when Compress is already running, or when it
            // runs out of memory; each case writes the plain entries.
            bool isCompressSuccess = false;
            if ( this.UseCompression && !m_isComperssing )
            {
                try
                {
                    Compress();
                    info.AddValue("m_compressedData", m_compressedData);
                    info.AddValue("UseCompression", true);
                    isCompressSuccess = true;
                }
                catch (OutOfMemoryException)
                {
                    // Nothing has been added to info yet, since AddValue follows Compress, so the
                    // fallback below writes a complete uncompressed set.
                    isCompressSuccess = false;
                }
            }
            if ( !isCompressSuccess )
            {

                info.AddValue("Settings", this.Settings);

                info.AddValue("Lights", Lights);
                info.AddValue("Textures", Textures);
                info.AddValue("DrawingObjects", DrawingObjects);

                info.AddValue("Sky", Sky);
                info.AddValue("Viewpoins", Viewpoints);
                // Written as false here, also on the nested call from Compress, so the inner
                // stream never asks for a second decompression.
                info.AddValue("UseCompression", false);
                info.AddValue("ReflectionMaps", this.ReflectionMaps);
                info.AddValue("BumpMaps", this.BumpMaps); 
            }
        }

        #endregion


        #region IDisposable Members

        /// <summary>
        /// Only the three List properties are cleared and set to null; texture lists, Sky and
        /// Settings remain referenced.
        /// </summary>
        public void Dispose()
        {
            if ( DrawingObjects != null )
            {
                DrawingObjects.Clear();
                DrawingObjects = null;
            }
            if ( Lights != null )
            {
                Lights.Clear();
                Lights = null;
            }
            if (Viewpoints != null)
            {
                Viewpoints.Clear();
                Viewpoints = null;
            }
        }

        #endregion
    }
}
