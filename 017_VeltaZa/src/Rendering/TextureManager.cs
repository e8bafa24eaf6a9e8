/*
 * Caches Direct3D 9 textures by name for the renderer and counts how many callers hold each one.
 * Every getter first looks the name up in m_textures; on a miss it builds the texture from a file,
 * an embedded resource, a stream, a Bitmap, float colors or an empty cube or volume, registers the
 * holder and sets its count. RemoveTexture lowers the count, and RemoveHolderIfNotUsed disposes a
 * holder once its count is zero or less, either at once or, in deferred mode, in the sweep run by
 * ExitDeferredResourcesDisposingMode. All changes to the collection and the counts take a lock on
 * m_texturesUsageCounter. The nested FastAccessBitmapWrapper scans pixels for the alpha test, and
 * Decoder turns image files, including two encoded layouts, into readable streams.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;
using System.IO;
using System.Reflection;
using VeltaZa.Core;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using Device = SlimDX.Direct3D9.Device;
using Format = SlimDX.Direct3D9.Format;
using Texture = SlimDX.Direct3D9.Texture;
using GalmeRel;

namespace VeltaZa.Rendering
{
    /// <summary>
    /// Менеджер управления текстурами.
    /// </summary>
    public class TextureManager : IDisposable
    {
        /// <summary>
        ///Путь к текстурам в сборке
        /// </summary>
        private const string EMBEDDED_TEXTURES_PATH = "VeltaZa.Resources.Textures";
        /// <summary>
        ///Имя основной текстуры
        /// </summary>
        private const string DEFAULT_TEXTURE_NAME = "default.jpg";
        /// <summary>
        /// Имя текстуры отражения
        /// </summary>
        private const string CHROME_TEXTURE_NAME = "gl_light_chr.bmp";
        /// <summary>
        /// Имя кубической текстуры для отражения
        /// </summary>
        private const string ENVIRONMET_MAP_TEXTURE_NAME = "cubemap.dds";
        /// <summary>
        /// Имя текстуры спекуляров используемой при отражении
        /// </summary>
        private const string JITTER_TEXTURE_NAME = "jitter";

        /// <summary>
        /// Размер текстуры спекуляров
        /// </summary>
        public const int JITTER_SIZE = 32;

        /// <summary>
        /// Divisor for the jitter grid in GetJitterTexture: a base coordinate such as (ww*2+0.5)/8
        /// with ww=1 gives 2.5/8 = 0.3125, and each random offset stays within ±1/8.
        /// </summary>
        private const int JITTER_SAMPLES = 8;


        /// <summary>
        /// Менеджер графического устройства
        /// </summary>
        private readonly GraphicsDeviceManager m_manager;

        /// <summary>
        /// коллекция текстур
        /// </summary>
        private readonly TextureCollection m_textures;

        /// <summary>
        /// Number of outstanding gets per holder. New holders are added with 0 and then
        /// incremented. The dictionary is also the lock object for every read and write of
        /// m_textures, so the two stay in step.
        /// </summary>
        private readonly Dictionary<BaseTextureHolder, int> m_texturesUsageCounter;

        /// <summary>
        /// Номер очередной окружающей текстуры (используется для создания имен новых окружающих текстур)
        /// </summary>
        private long m_environmentMapNameCounter;

        /// <summary>
        /// Filled lazily by DefaultTexture and cleared by Dispose, so the next access loads it
        /// again.
        /// </summary>
        private Texture2DHolder m_defaultTexture;

        /// <summary>
        /// Текстура reflecton
        /// </summary>
        private Texture2DHolder m_chromeTexture;

        /// <summary>
        /// Кубическая текстура для отражения
        /// </summary>
        private CubeTextureHolder m_chromeCubeTexture;

        /// <summary>
        /// Режиме работы (замедленное удаление ресурсов) в котором работает менеджер
        /// </summary>
        private bool m_isDeferredResourcesDisposingMode;


        /// <summary>
        /// Получает основную текстуру
        /// </summary>
        public Texture2DHolder DefaultTexture
        {
            // The first access loads the texture through GetTexture, which sets its count to 1.
            // Later accesses return the cached holder without raising the count, and RemoveTexture
            // ignores this name, so the holder stays until Dispose.
            get { return m_defaultTexture ?? (m_defaultTexture = GetTexture(DEFAULT_TEXTURE_NAME, false)); }
        }

        /// <summary>
        /// текстура отражения
        /// </summary>
        public Texture2DHolder ChromeTexture
        {
            // The name ends in .bmp, so HasAlphaChannel returns true and loading goes through the
            // pixel scan that decides the holder's alpha flag.
            get { return m_chromeTexture ?? (m_chromeTexture = GetTexture(CHROME_TEXTURE_NAME, false)); }
        }

        /// <summary>
        /// кубическая текстура для Envirometn mapping
        /// </summary>
        public CubeTextureHolder ChromeCubeTexture
        {
            // Loads the cube map from a file of that name if it exists, otherwise from the
            // embedded resource, and caches it like the other built-ins.
            get { return m_chromeCubeTexture ?? (m_chromeCubeTexture = GetTextureCube(ENVIRONMET_MAP_TEXTURE_NAME)); }
        }

        /// <summary>
        /// No device work is done here. Textures are created on demand by the getters, so the
        /// manager's Direct3D9 device must exist before the first get.
        /// </summary>
        public TextureManager(GraphicsDeviceManager manager)
        {
            m_manager = manager;
            // The getters treat a null result from this collection's name indexer as "not loaded
            // yet".
            m_textures = new TextureCollection();
            m_texturesUsageCounter = new Dictionary<BaseTextureHolder, int>();
        }

        /// <summary>
        /// Возвращает формат, в котором должна быть загружена текстура
        /// </summary>
        /// <param name="alpha">
        /// Определяет, содержит ли текстура альфа-канал
        /// </param>
        /// <returns> Формат в котором должна быть загружена текстура
        /// </returns>
        public Format GetTextureFormat(bool alpha)
        {
            // DXT1 is chosen only for textures without alpha. Textures with alpha try DXT5, DXT3,
            // DXT4 and DXT2 in that order. Example: alpha=false with DXT1 supported gives Dxt1,
            // and alpha=true on the same device gives Dxt5 when that is listed.
            if (!alpha && m_manager.Direct3D9.SupportedTextureFormats.Contains(Format.Dxt1))
            {
                return Format.Dxt1;
            }

            if (m_manager.Direct3D9.SupportedTextureFormats.Contains(Format.Dxt5))
            {
                return Format.Dxt5;
            }

            if (m_manager.Direct3D9.SupportedTextureFormats.Contains(Format.Dxt3))
            {
                return Format.Dxt3;
            }

            if (m_manager.Direct3D9.SupportedTextureFormats.Contains(Format.Dxt4))
            {
                return Format.Dxt4;
            }

            if (m_manager.Direct3D9.SupportedTextureFormats.Contains(Format.Dxt2))
            {
                return Format.Dxt2;
            }

            // With no DXT format available, the first format the device lists is used.
            if (m_manager.Direct3D9.SupportedTextureFormats.Count > 0)
            {
                return m_manager.Direct3D9.SupportedTextureFormats[0];
            }

            // Reached only when the device lists no texture formats at all.
            return Format.Unknown;
        }

        /// <summary>
        /// Определяет содержит ли текстура альфа-канал
        /// </summary>
        /// <param name="textureFileName">Имя текстуры</param>
        /// <returns>true, если ткстура содержит альфу</returns>
        private bool HasAlphaChannel(string textureFileName)
        {
            // Any name not ending in .jpg (case-insensitive) counts as possibly having alpha. For
            // example, "wall.png" and "x.dds" give true, while "wall.JPG" and "rock_bh16.jpg" give
            // false.
            return !textureFileName.EndsWith(".jpg", StringComparison.InvariantCultureIgnoreCase)
                   && !textureFileName.EndsWith("_bh16.jpg", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Возвращает формат, в котором должна быть загружена текстура - окружающая текстура.
        /// </summary>
        public Format GetEnvironmentMapFormat()
        {
            // Prefers 32-bit A8R8G8B8 among the formats the device accepts for render-target cube
            // textures, then falls back to the first listed format, then to Unknown.
            if (m_manager.Direct3D9.SupportedRtCubeTextureFormats.Contains(Format.A8R8G8B8))
            {
                return Format.A8R8G8B8;
            }

            if (m_manager.Direct3D9.SupportedRtCubeTextureFormats.Count > 0)
            {
                return m_manager.Direct3D9.SupportedRtCubeTextureFormats[0];
            }

            return Format.Unknown;
        }

        /// <summary>
        /// Intentionally empty, like OnLoadContent below: textures are created lazily by the
        /// getters and released through RemoveTexture, the deferred sweep or Dispose.
        /// </summary>
        public void OnUnloadContent()
        {
        }

        public void OnLoadContent(Device device)
        {
        }

        /// <summary>
        /// Удаляет текстуру из менеджера
        /// </summary>
        /// <param name="holder"> Объект-оболочка текстуры
        /// </param>
        public void RemoveTexture(BaseTextureHolder holder)
        {
            // Null and the three built-in names return before taking the lock, so the counts of
            // built-ins never drop through this method.
            if (holder == null
                || holder.Name == DEFAULT_TEXTURE_NAME
                || holder.Name == CHROME_TEXTURE_NAME
                || holder.Name == ENVIRONMET_MAP_TEXTURE_NAME)
            {
                return;
            }
            lock (m_texturesUsageCounter)
            {
                // A holder that is no longer in the collection is ignored, so a repeated removal
                // after disposal does not touch the counter.
                if (m_textures.Contains(holder))
                {
                    m_texturesUsageCounter[holder]--;
                    // In deferred mode the count drops but the holder stays alive until
                    // ExitDeferredResourcesDisposingMode sweeps it.
                    if (!m_isDeferredResourcesDisposingMode)
                    {
                        RemoveHolderIfNotUsed(holder);
                    }
                }
            }
        }

        /// <summary>
        /// The caller must hold the counter lock. A holder is disposed only if its count is zero or
        /// less and its name is not default, chrome, cube map or jitter. Its counter entry is
        /// removed first, then it is disposed, then it is dropped from the collection.
        /// </summary>
        private void RemoveHolderIfNotUsed(BaseTextureHolder holder)
        {
            if (holder.Name != DEFAULT_TEXTURE_NAME
                && holder.Name != CHROME_TEXTURE_NAME
                && holder.Name != ENVIRONMET_MAP_TEXTURE_NAME
                && holder.Name != JITTER_TEXTURE_NAME
                && m_texturesUsageCounter[holder] <= 0)
            {
                m_texturesUsageCounter.Remove(holder);
                holder.Dispose();
                m_textures.Remove(holder);
            }
        }

        /// <summary>
        /// Получает текстуру по имени
        /// </summary>
        /// <param name="name">
        /// Имя текстуры
        /// </param>
        /// <param name="alpha">
        /// Определяет, содержит ли текстура альфа канал.
        /// </param>
        /// <returns> Объект-оболочка текстуры
        /// </returns>
        public Texture2DHolder GetTexture(string name, bool alpha = false)
        {
            // On a hit, the count goes up and the cached holder is returned; a holder of another
            // type under the same name makes the cast throw InvalidCastException. On a miss, a
            // stream is opened and the stream overload builds and registers the holder. The lock
            // is re-entrant for the same thread, so the nested call does not block.
            lock (m_texturesUsageCounter)
            {
                Texture2DHolder texture = (Texture2DHolder)m_textures[name];
                if (texture == null)
                {
                    //Загружаем текстуру с диска или из сборки
                    Stream stream;
                    // A relative name is checked against the current directory. An existing file
                    // is read through Decoder.GetJpgStream, which also handles the encoded
                    // layouts.
                    if (File.Exists(name))
                    {
                        stream = Decoder.GetJpgStream(name);
                    }
                    else
                    {
                        Assembly assembly = Assembly.GetAssembly(typeof(TextureManager));
                        string textureName = String.Format("{0}.{1}", EMBEDDED_TEXTURES_PATH, name);
                        // Resources are looked up as "VeltaZa.Resources.Textures." plus the name,
                        // for example "VeltaZa.Resources.Textures.default.jpg". A missing resource
                        // gives a null stream, which the stream overload rejects with
                        // FileNotFoundException.
                        stream = assembly.GetManifestResourceStream(textureName);

                    }
                    // The nested call also finds no entry, so it creates the holder and leaves its
                    // count at 1. That is why this branch does not increment.
                    texture = GetTexture(name, stream);
                }
                else
                {
                    m_texturesUsageCounter[texture]++;
                }

                return texture;
            }
        }

        /// <summary>
        /// Получает текстуру по имени
        /// </summary>
        /// <param name="name">
        /// Имя текстуры
        /// </param>
        /// <param name="imageStream"> Поток-изображение текстуры
        /// </param>
        /// <param name="width">
        /// Реальная ширина текстуры с учетом промежутков, создавемых загрузчиком изображений.
        /// </param>
        /// <param name="height">
        /// Реальная высота текстуры с учетом промежутков, создавемых загрузчиком изображений.
        /// </param>
        /// <returns> Объект-оболочка текстуры
        /// </returns>
        public Texture2DHolder GetTexture(string name, System.IO.Stream imageStream, int width = -2, int height = -2)
        {
            // Width and height default to -2 and are passed unchanged to Texture.FromStream. The
            // Bitmap overload passes the bitmap's real size instead.
            lock (m_texturesUsageCounter)
            {
                Texture2DHolder textureHolder = (Texture2DHolder)m_textures[name];
                if (textureHolder == null)
                {
                    if (imageStream == null)
                    {
                        // Thrown before any decoding or device call, so nothing is registered for
                        // a missing image.
                        throw new FileNotFoundException("Can't find " + name);
                    }

                    //Если у изображения маска чуть поярче чем 16,то делаем его черным
                    bool useAlpha = HasAlphaChannel(name);
                    // The _bh16 test is a case-sensitive EndsWith, unlike the case-insensitive
                    // checks in HasAlphaChannel and IsBitmapSupportableFormat.
                    bool bumpWithIllumination = name.EndsWith("_bh16.jpg");
                    // Becomes the holder's third constructor argument. It starts as the alpha
                    // guess from the name and stays true only if the scan below finds a pixel with
                    // alpha under 255. Formats that GDI+ cannot load keep the guess without a
                    // scan.
                    bool memoize = useAlpha;
                    // Since | binds tighter than &&, this reads (useAlpha || bumpWithIllumination)
                    // && supported format. For example, "leaf.png" is scanned, "leaf.dds" is not,
                    // and "rock_bh16.jpg" is scanned even though its alpha guess is false.
                    if (useAlpha | bumpWithIllumination && IsBitmapSupportableFormat(name))
                    {
                        bool alphaCloseToZero = false;
                        // The image is decoded with GDI+, and the wrapper locks its pixels as
                        // 32bpp ARGB for reading and writing.
                        using (var bitmap = (Bitmap)Image.FromStream(imageStream))
                        {
                            using (var fastAccesBitmap = new FastAccessBitmapWrapper(bitmap))
                            {
                                // Columns are the outer loop and rows the inner loop. For an image
                                // that only needs the alpha test, the first pixel with alpha under
                                // 255 ends both loops. A bump image is always walked to the end
                                // because every dark pixel must be cleared.
                                for (int i = 0; i < bitmap.Width; i++)
                                {
                                    for (int j = 0; j < bitmap.Height; j++)
                                    {
                                        var pixel = fastAccesBitmap.GetPixel(i, j);
                                        // Pixels whose red, green and blue are all 16 or less
                                        // become ARGB 0. For example, (12,16,3) is cleared and
                                        // (17,0,0) is kept.
                                        if (bumpWithIllumination && pixel.R <= 16 && pixel.G<=16 && pixel.B<=16)
                                        {
                                            fastAccesBitmap.SetPixel(i, j, Color.FromArgb(0));
                                        }
                                        // This tests the pixel as read, before any SetPixel above.
                                        // A cleared pixel that was opaque therefore does not count
                                        // as alpha.
                                        if (pixel.A < 255)
                                        {
                                            alphaCloseToZero = true;
                                            if (!bumpWithIllumination)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    if (alphaCloseToZero && !bumpWithIllumination)
                                    {
                                        break;
                                    }
                                }
                            }
                            // This runs after the inner using has unlocked the pixels, which
                            // Bitmap.Save needs. The edited bitmap is re-encoded as BMP, the
                            // caller's stream is closed and the new stream takes its place.
                            if (bumpWithIllumination)
                            {
                                var memStream = new MemoryStream();
                                bitmap.Save(memStream, System.Drawing.Imaging.ImageFormat.Bmp);
                                imageStream.Close();
                                imageStream = memStream;
                            }
                        }
                        // memoize ends true only when the name suggested alpha and the scan found
                        // a pixel with alpha under 255.
                        memoize &= alphaCloseToZero;
                    }

                    // Rewinds because Image.FromStream, or Save into the new MemoryStream, left
                    // the position past the start.
                    imageStream.Seek(0, SeekOrigin.Begin);
                    // Level count 0 asks D3DX for the full mip chain in the managed pool with
                    // linear filtering. The compressed format comes from
                    // GetTextureFormat(useAlpha), so a plain .jpg gets DXT1 where the device
                    // supports it.
                    textureHolder = new Texture2DHolder(Texture.FromStream(m_manager.Direct3D9.Device, imageStream, 0, width, height, 0, 0, GetTextureFormat(useAlpha), 
                        SlimDX.Direct3D9.Pool.Managed, SlimDX.Direct3D9.Filter.Linear,
                         SlimDX.Direct3D9.Filter.Linear, 0), name, memoize);
                    // The stream is consumed and closed here, so callers must not reuse it.
                    imageStream.Close();
                    m_textures.Add(textureHolder);
                    // The entry starts at 0 and the shared increment below makes it 1. A cached
                    // hit takes the same increment.
                    m_texturesUsageCounter.Add(textureHolder, 0); 
                }
                m_texturesUsageCounter[textureHolder]++;
                return textureHolder;
            }
        }

        /// <summary>
        /// Определяет, поддерживается ли GDI+ изображение по имени файла
        /// </summary>
        /// <param name="textureFileName">Имя файла текстуры</param>
        /// <returns>true, если GDI+ поддерживает загрузку изображени (BMP, GIF, EXIF, JPG, PNG, or TIFF)</returns>
        private bool IsBitmapSupportableFormat(string textureFileName)
        {
            // Only these six extensions, compared case-insensitively, enable the pixel scan. Names
            // such as ".jpeg" or ".tif" skip it.
            return (textureFileName.EndsWith(".BMP",StringComparison.InvariantCultureIgnoreCase)
                        || textureFileName.EndsWith(".GIF",StringComparison.InvariantCultureIgnoreCase)
                        || textureFileName.EndsWith(".EXIF",StringComparison.InvariantCultureIgnoreCase)
                        || textureFileName.EndsWith(".JPG",StringComparison.InvariantCultureIgnoreCase)
                        || textureFileName.EndsWith(".PNG",StringComparison.InvariantCultureIgnoreCase)
                        || textureFileName.EndsWith(".TIFF",StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Получает текстуру по Bitmap
        /// </summary>
        /// <param name="name">
        /// Имя текстуры
        /// </param>
        /// <param name="bitmap">
        /// Объект, представляющий 2D-графическое изображение.
        /// </param>
        /// <returns> Объект-оболочка текстуры
        /// </returns>
        public Texture2DHolder GetTexture(string name, Bitmap bitmap)
        {
            // On a miss the bitmap is encoded as BMP into memory and passed with its own width and
            // height. The name, not the bitmap's pixel format, decides the alpha handling: a name
            // like "label" with no extension gives alpha true, no scan, memoize true and a
            // DXT5-first format.
            lock (m_texturesUsageCounter)
            {
                Texture2DHolder texture = (Texture2DHolder)m_textures[name];
                if (texture == null)
                {
                    MemoryStream imageStream = new MemoryStream();
                    bitmap.Save(imageStream, System.Drawing.Imaging.ImageFormat.Bmp);
                    imageStream.Seek(0, SeekOrigin.Begin);
                    texture = GetTexture(name, imageStream, bitmap.Width, bitmap.Height);
                }
                else
                {
                    m_texturesUsageCounter[texture]++;
                }

                return texture;
            }
        }

        /// <summary>
        /// Получает текстуру по данным о пикселах и размеру в пикселах
        /// </summary>
        /// <param name="name">
        /// Имя текстуры
        /// </param>
        /// <param name="width">
        /// Ширина текстуры в пикселах
        /// </param>
        /// <param name="height">
        /// Высота текстурыв  пикселах
        /// </param>
        /// <param name="colors">Данные о пикселах</param>
        /// <returns> Объект-оболочка текстуры
        /// </returns>
        public Texture2DHolder GetTexture(string name, Float4[] colors, int width, int height)
        {
            // colors must hold at least width*height entries in row order (index y*width+x). The
            // texture uses 16-bit float RGBA, is not compressed and gets automatic mip generation.
            lock (m_texturesUsageCounter)
            {
                Texture2DHolder texture = (Texture2DHolder)m_textures[name];
                if (texture == null)
                {
                    Texture tex = new Texture(m_manager.Direct3D9.Device, width, height, 0, SlimDX.Direct3D9.Usage.AutoGenerateMipMap,
                        Format.A16B16G16R16F, SlimDX.Direct3D9.Pool.Managed);
                    var texdesc = tex.LockRectangle(0, SlimDX.Direct3D9.LockFlags.None);
                    bool hasAlpha = false;
                    

                    // If the locked level cannot be written, the texture stays unfilled and
                    // hasAlpha stays false.
                    if (texdesc.Data.CanWrite)
                    {
                        texdesc.Data.Seek(0, SeekOrigin.Begin);

                        // Four floats per pixel in X, Y, Z, W order. For example, 2x2 pixels give
                        // 16 floats, 16 halves and 32 bytes, written as one block from the start
                        // of level 0.
                        float[] fData = new float[width*height*4];
                        for (int i = 0; i < width*height; i++)
                        {
                            fData[4*i] = colors[i].X;
                            fData[4*i + 1] = colors[i].Y;
                            fData[4*i + 2] = colors[i].Z;
                            fData[4*i + 3] = colors[i].W;
                            // The holder is flagged as having alpha if any W is below 0.99, so
                            // 0.995 still counts as opaque.
                            hasAlpha |= colors[i].W < 0.99f;
                        }
                        var halfs = SlimDX.Half.ConvertToHalf(fData);
                        Array.Clear(fData,0,fData.Length);
                        texdesc.Data.WriteRange(halfs);

                    }
                    tex.UnlockRectangle(0);
                    // Mip levels are generated after the unlock so they come from the filled top
                    // level.
                    tex.GenerateMipSublevels();

                    // hasAlpha goes into the same constructor slot that the stream overload fills
                    // with memoize.
                    texture = new Texture2DHolder(tex, name, hasAlpha);
                    m_textures.Add(texture);
                    m_texturesUsageCounter.Add(texture, 0);
                    m_texturesUsageCounter[texture]++;
                }
                else
                {
                    m_texturesUsageCounter[texture]++;
                }

                return texture;
            }
        }


        /// <summary>
        /// Получает кубическую текстуру по потоку
        /// </summary>
        /// <param name="stream">
        /// Поток, содержащий данные о пикселах
        /// </param>
        /// <returns> Кубическая текстура
        /// </returns>
        public CubeTextureHolder GetTextureCube(Stream stream)
        {
            // Every call makes a new holder named from the shared counter, starting at
            // "Environment Map #0", so this overload never returns a cached texture. It shares the
            // counter with CreateEnvironmentMap, so their names do not collide. The counter
            // advances even when the stream is null and the call throws.
            lock (m_texturesUsageCounter)
            {
                string name = String.Format("Environment Map #{0}", m_environmentMapNameCounter++);
                if (stream == null)
                {
                    throw new ArgumentNullException("stream");
                }
                CubeTextureHolder texture = new CubeTextureHolder(SlimDX.Direct3D9
                        .CubeTexture.FromStream(m_manager.Direct3D9.Device, stream), name);
                
                // Marked static like the file-based cube textures, unlike the maps from
                // CreateEnvironmentMap.
                texture.IsStatic = true;
                m_textures.Add(texture);
                // This holder starts with a count of 1, like the other getters.
                m_texturesUsageCounter.Add(texture, 1);
                return texture;
            }
        }

        /// <summary>
        /// Получает кубическую текстуру по имени файла
        /// </summary>
        /// <param name="fileName">
        /// Имя файла, содержащего данные о пикселах
        /// </param>
        /// <returns> Кубическая текстура
        /// </returns>
        public CubeTextureHolder GetTextureCube(string fileName)
        {
            // Cached by file name. A miss loads from disk if the file exists, otherwise from the
            // embedded resource under the same prefix as 2D textures. Every call, hit or miss,
            // raises the count once.
            lock (m_texturesUsageCounter)
            {
                CubeTextureHolder texture = (CubeTextureHolder)m_textures[fileName];
                if (texture == null)
                {
                    SlimDX.Direct3D9.CubeTexture d3dTexture;
                    //Загружаем текстуру с диска или из сборки
                    if (File.Exists(fileName))
                    {
                        d3dTexture = SlimDX.Direct3D9.CubeTexture.FromFile(m_manager.Direct3D9.Device, fileName);
                    }
                    else
                    {
                        Assembly assembly = Assembly.GetAssembly(typeof(TextureManager));
                        string textureName = String.Format("{0}.{1}", EMBEDDED_TEXTURES_PATH, fileName);
                        Stream stream = assembly.GetManifestResourceStream(textureName);
                        d3dTexture = SlimDX.Direct3D9.CubeTexture.FromStream(m_manager.Direct3D9.Device, stream);
                    }

                    texture = new CubeTextureHolder(d3dTexture, fileName) {IsStatic = true};
                    m_textures.Add(texture);
                    m_texturesUsageCounter.Add(texture, 0);
                }
                m_texturesUsageCounter[texture]++;
                return texture;
            }
        }
        /// <summary>
        /// Создает новую кубическую текстуру для окружающего отображения
        /// </summary>
        /// <param name="edgeLenght">
        /// Длина ребра куба в пикселах
        /// </param>
        /// <returns> Кубическая текстура
        ///   
        /// </returns>
        /// <remarks>
        ///  Память для текстуры выделяется SlimDX.Direct3D9.Pool.Managed
        ///   
        /// </remarks>
        public CubeTextureHolder CreateEnvironmentMap(int edgeLenght)
        {
            // Creates an empty cube with the given edge length in the format from
            // GetEnvironmentMapFormat, with automatic mips in the managed pool. Each call makes a
            // new uniquely named holder with count 1 and records the edge length on it.
            lock (m_texturesUsageCounter)
            {
                string name = String.Format("Environment Map #{0}", m_environmentMapNameCounter++);
                CubeTextureHolder texture = new CubeTextureHolder(new SlimDX.Direct3D9.CubeTexture(m_manager.Direct3D9.Device,
                        edgeLenght, 0, SlimDX.Direct3D9.Usage.AutoGenerateMipMap, GetEnvironmentMapFormat(),
                        SlimDX.Direct3D9.Pool.Managed), name) { EdgeLenght = edgeLenght };

                m_textures.Add(texture);
                m_texturesUsageCounter.Add(texture, 0);
                m_texturesUsageCounter[texture]++;
                return texture;
            }
        }

        /// <summary>
        /// Disposes each holder in the collection without taking the lock, clears every count and
        /// forgets the three cached built-ins, so their properties would call GetTexture again.
        /// </summary>
        public void Dispose()
        {
            foreach (var texture in m_textures)
            {
                texture.Dispose();
            }
            m_texturesUsageCounter.Clear();
            m_defaultTexture = null;
            m_chromeTexture = null;
            m_chromeCubeTexture = null;
        }

        /// <summary>
        /// Получает объект-оболочку reflection map
        /// </summary>
        /// <param name="stream">Поток, содержащий данные о пикселах</param>
        /// <param name="id">Имя reflection-текстуры</param>
        /// <returns>Объект-оболочка</returns>
        public Texture2DHolder GetReflectionMap(Stream stream, string id)
        {
            // Simply the stream overload with id as the name. The id's ending therefore decides
            // the alpha scan and the _bh16 clearing, and the stream is closed afterwards.
            return GetTexture(id, stream);
        }

        /// <summary>
        /// Получает объект-оболочку bump map
        /// </summary>
        /// <param name="stream">Поток, содержащий данные о пикселах</param>
        /// <param name="id">Имя bump-текстуры</param>
        /// <param name="bumpFactor">Фактор рельефа – сила с которой будет выражен рельеф (на самом деле это коэффициент при интесивности bump-текстуры, при его отрицательности
        /// рельеф будет выражен вогнутым, а не выпуклым)</param>
        /// <param name="isNormalMapCalculated">normal map предварительно рассчитана</param>
        /// <returns>Объект-оболочка</returns>
        public BumpMapHolder GetBumpMap(Stream stream, string id, float bumpFactor, bool isNormalMapCalculated = false)
        {
            // Cached by id. With isNormalMapCalculated the stream is loaded as-is. Otherwise it is
            // read as a height map, turned into a normal map, and each pixel's height is stored in
            // the fourth byte of the result.
            lock (m_texturesUsageCounter)
            {
                BumpMapHolder texture = (BumpMapHolder)m_textures[id];
                if (texture == null)
                {
                    Stream imageStream = stream;
                    Device device = m_manager.Direct3D9.Device;
                    Texture normalTex = null;
                    if (isNormalMapCalculated)
                    {

                        normalTex = Texture.FromStream(device, stream);
                    }
                    else
                    {

                        // The bump factor is scaled by 25 for ComputeNormalMap. For example, 0.4
                        // gives 10, and -0.4 gives -10 and also triggers the height inversion
                        // below.
                        float factor = bumpFactor*25.0f;
                        bool passed = false;

                        Texture offsetTex = null;
                        try
                        {


                            bool isInvert = bumpFactor < 0;
                            // The height map is loaded with one level, no filtering, dynamic use,
                            // system memory and R8G8B8 format, so its texels can be read back raw.
                            // The lock is read-only unless the heights must be inverted.
                            offsetTex = Texture.FromStream(device, imageStream,
                                                                -2,
                                                                -2, 1, SlimDX.Direct3D9.Usage.Dynamic,
                                                                Format.R8G8B8,
                                                                SlimDX.Direct3D9.Pool.SystemMemory,
                                                                SlimDX.Direct3D9.Filter.None,
                                                                SlimDX.Direct3D9.Filter.None, 0);
                            SlimDX.DataRectangle texdesc = offsetTex.LockRectangle(0,
                                                                            isInvert
                                                                                ? SlimDX.Direct3D9.LockFlags.None
                                                                                : SlimDX.Direct3D9.LockFlags.ReadOnly);
                            // The whole locked level, including any row padding, is copied so
                            // heights can be read by Pitch below.
                            int length = (int) texdesc.Data.Length;
                            byte[] array = new byte[length];
                            texdesc.Data.ReadRange(array, 0, length);
                            // The height surface has 3 bytes per pixel in R8G8B8, or 4 where the
                            // loader gave another format; rows are Pitch bytes apart.
                            SlimDX.Direct3D9.SurfaceDescription desc = offsetTex.GetLevelDescription(0);
                            int pixelSize = desc.Format == Format.R8G8B8 ? 3 : 4;
                            if (isInvert)
                            {
                                for (int y = 0; y < desc.Height; y++)
                                {
                                    for (int x = 0; x < desc.Width; x++)
                                    {
                                        // Only the first byte of each pixel is inverted. For
                                        // example, 200 becomes 55, so a height is mirrored as 255
                                        // minus the height.
                                        int i = y*texdesc.Pitch + x*pixelSize;
                                        array[i] = (byte) (255 - array[i]);
                                    }
                                }
                                texdesc.Data.Seek(0, SeekOrigin.Begin);
                                texdesc.Data.Write(array, 0, 4);
                                texdesc.Data.Seek(0, SeekOrigin.Begin);
                            }
                            // The height surface is unlocked before ComputeNormalMap reads it, and
                            // passed is set so the finally block does not unlock it a second time.
                            offsetTex.UnlockRectangle(0);
                            passed = true;

                            // The result has the same size as the height map, in 32-bit A8R8G8B8
                            // with automatic mips in the managed pool.
                            normalTex = new Texture(device, desc.Width, desc.Height, 0,
                                                                SlimDX.Direct3D9.Usage.AutoGenerateMipMap,
                                                                 Format.A8R8G8B8,
                                                                SlimDX.Direct3D9.Pool.Managed);

                            // Normals come from the red channel of the height surface, with the
                            // scaled factor as amplitude.
                            Texture.ComputeNormalMap(normalTex, offsetTex, 0, SlimDX.Direct3D9.Channel.Red, factor);
                            // Level 0 of the normal map stays locked for the copy below and is
                            // unlocked in the finally block.
                            SlimDX.DataRectangle rowRead = normalTex.LockRectangle(0, SlimDX.Direct3D9.LockFlags.None);

                            // The normal map is read with its own length and addressed per row,
                            // 4 bytes per pixel, and the height surface with its own pixel size.
                            int normalLength = (int) rowRead.Data.Length;
                            byte[] dataRead = new byte[normalLength];
                            rowRead.Data.ReadRange(dataRead, 0, normalLength);
                            byte[] dataWrite = new byte[normalLength];
                            // Keeps the three computed normal bytes and puts the height byte,
                            // which is the first byte of that height pixel and inverted if the
                            // factor is negative, in byte 3. In A8R8G8B8 memory order byte 3 is
                            // alpha. For example, height 200 gives alpha 200, or 55 for a negative
                            // factor.
                            for (int y = 0; y < desc.Height; y++)
                            {
                                for (int x = 0; x < desc.Width; x++)
                                {
                                    int i = y*rowRead.Pitch + x*4;
                                    dataWrite[i] = dataRead[i];
                                    dataWrite[i + 1] = dataRead[i + 1];
                                    dataWrite[i + 2] = dataRead[i + 2];
                                    dataWrite[i + 3] = array[y*texdesc.Pitch + x*pixelSize];
                                }
                            }
                            // The whole buffer is written back. Padding bytes past each row stay
                            // zero because dataWrite starts zero-filled.
                            rowRead.Data.Seek(0, SeekOrigin.Begin);
                            rowRead.Data.WriteRange(dataWrite);
                        }
                        finally
                        {
                            // The height surface is always disposed, and unlocked first only if an
                            // exception came before the normal unlock. The normal map is unlocked
                            // here, after the copy.
                            if (offsetTex != null)
                            {
                                if (!passed)
                                {
                                    offsetTex.UnlockRectangle(0);
                                }
                                offsetTex.Dispose();
                            }
                            if (normalTex != null)
                                normalTex.UnlockRectangle(0);
                        }

                        // Mips are built after the unlock, so they are derived from the edited top
                        // level with heights in alpha.
                        normalTex.GenerateMipSublevels();
                    }

                    // The holder keeps the original bump factor, not the value scaled by 25.
                    texture = new BumpMapHolder(normalTex, id, bumpFactor);
                    m_textures.Add(texture);
                    m_texturesUsageCounter.Add(texture, 0);
                }
                m_texturesUsageCounter[texture]++;
                return texture;
            }
        }

        /// <summary>
        /// Получает текстуру с неравномерно распределенным шумом
        /// </summary>
        /// <returns>Текстура</returns>
        private BaseTextureHolder GetJitterTexture()
        {
            // Builds once and caches a 32x32x32 A8R8G8B8 volume of random sample offsets under the
            // jitter name. RemoveHolderIfNotUsed always skips that name, so the volume stays until
            // Dispose. Each call raises its count.
            lock (m_texturesUsageCounter)
            {
                BaseTextureHolder holder = m_textures[JITTER_TEXTURE_NAME];
                if (holder == null)
                {
                    try
                    {
                        // One level of 4 bytes per texel. LockBox supplies the row and slice
                        // pitches used to place each byte.
                        SlimDX.Direct3D9.VolumeTexture tex = new SlimDX.Direct3D9.VolumeTexture(m_manager.Direct3D9.Device, JITTER_SIZE, JITTER_SIZE, JITTER_SIZE
                            , 1, SlimDX.Direct3D9.Usage.None, Format.A8R8G8B8, SlimDX.Direct3D9.Pool.Managed);
                        var textureData = tex.LockBox(0, SlimDX.Direct3D9.LockFlags.None);
                        // A new time-seeded Random means the jitter pattern differs on each build.
                        Random rand = new Random();
                        var array = new byte[textureData.Data.Length];
                        for (int d = 0; d < JITTER_SIZE; d++)
                        {
                            for (int h = 0; h < JITTER_SIZE; h++)
                            {
                                    // One rotation angle is shared by all 32 texels along w for a
                                    // given d and h. Its range is [-2π, 0).
                                    var angle = (float)((rand.NextDouble() - 1.0) * 2.0 * Math.PI);
                                for (int w = 0; w < JITTER_SIZE; w++)
                                {
                                    var pnts = new float[4];
                                    // w from 0 to 31 walks a 4-column by 8-row grid. For example,
                                    // w=5 gives ww=1 and hh=6, so the base points are (2.5/8,
                                    // 6.5/8) and (3.5/8, 6.5/8) before jitter.
                                    var ww = w % 4;
                                    var hh = 7 - w / 4;
                                    pnts[0] = (ww * 2 + 0.5f) / JITTER_SAMPLES;
                                    pnts[1] = (hh + 0.5f) / JITTER_SAMPLES;
                                    pnts[2] = (ww * 2 + 1 + 0.5f) / JITTER_SAMPLES;
                                    pnts[3] = pnts[1];
                                    // Each of the four coordinates is moved by a random amount in
                                    // [-1/8, 1/8).
                                    pnts[0] += ((float)rand.NextDouble() * 2 - 1) / JITTER_SAMPLES;
                                    pnts[1] += ((float)rand.NextDouble() * 2 - 1) / JITTER_SAMPLES;
                                    pnts[2] += ((float)rand.NextDouble() * 2 - 1) / JITTER_SAMPLES;
                                    pnts[3] += ((float)rand.NextDouble() * 2 - 1) / JITTER_SAMPLES;

                                    float[] data = new float[4];

                                    // Each point (u, v) maps to a disk: radius √v, angle 2πu plus
                                    // the row angle. The two points fill the four channels as cos
                                    // and sin pairs.
                                    data[0] = (float)(Math.Sqrt(pnts[1]) * Math.Cos(2.0f * 3.1415926535f * pnts[0] + angle));
                                    data[1] = (float)(Math.Sqrt(pnts[1]) * Math.Sin(2.0f * 3.1415926535f * pnts[0] + angle));
                                    data[2] = (float)(Math.Sqrt(pnts[3]) * Math.Cos(2.0f * 3.1415926535f * pnts[2] + angle));
                                    data[3] = (float)(Math.Sqrt(pnts[3]) * Math.Sin(2.0f * 3.1415926535f * pnts[2] + angle));

                                    // Components in [-1, 1] are moved to [0, 1] and truncated to
                                    // bytes. For example, -1 gives 0, 0 gives 127 and 1 gives 255.
                                    data[0] = (data[0] + 1)/2;
                                    // The grid index w selects the slice, h the row and d the
                                    // texel within the row, four bytes each.
                                    array[w*textureData.SlicePitch + h*textureData.RowPitch + d*4] = (byte) (data[0]*255);
                                    data[1] = (data[1] + 1)/2;
                                    array[w * textureData.SlicePitch + h * textureData.RowPitch + d * 4 + 1] = (byte)(data[1] * 255);
                                    data[2] = (data[2] + 1)/2;
                                    array[w * textureData.SlicePitch + h * textureData.RowPitch + d * 4 + 2] = (byte)(data[2] * 255);
                                    data[3] = (data[3]+1)/2;
                                    array[w * textureData.SlicePitch + h * textureData.RowPitch + d * 4 + 3] = (byte)(data[3] * 255);

                                }
                            }
                        }
                        textureData.Data.Seek(0, SeekOrigin.Begin);
                        // The whole buffer is written in one call after the loops, then the box is
                        // unlocked.
                        textureData.Data.WriteRange(array);
                        tex.UnlockBox(0);
                        holder = new BaseTextureHolder(tex, JITTER_TEXTURE_NAME);
                        m_textures.Add(holder);
                        m_texturesUsageCounter.Add(holder, 0);
                    }
                    catch (Exception)
                    {

                    }

                }
                m_texturesUsageCounter[holder]++;
                return holder;
            }
        }

        /// <summary>
        /// Вход режим работы (замедленное удаление ресурсов)
        /// </summary>
        public void EnterDeferredResourcesDisposingMode()
        {
            // Only sets the flag, without the lock. From now on RemoveTexture lowers counts but
            // leaves disposal to the exit sweep.
            m_isDeferredResourcesDisposingMode = true;
        }

        /// <summary>
        /// Выход из режима работы (замедленное удаление ресурсов)
        /// </summary>
        public void ExitDeferredResourcesDisposingMode()
        {
            // The flag is cleared before the sweep, so later RemoveTexture calls dispose
            // immediately again. The sweep runs under the counter lock.
            m_isDeferredResourcesDisposingMode = false;

            // The loop walks backwards so removals do not shift holders it has not yet visited.
            // Every holder with count zero or less, other than the four built-in names, is
            // disposed, including ones that were never passed to RemoveTexture.
            lock (m_texturesUsageCounter)
            {
                for (int i = m_textures.Count - 1; i >= 0; i--)
                {
                    RemoveHolderIfNotUsed(m_textures[i]);
                }
            }
        }

        /// <summary>
        /// Помощник получения доступа к пикселям Bitmap
        /// </summary>
        public class FastAccessBitmapWrapper : IDisposable
        {
            /// <summary>
            /// Хранит атрибуты прямоугольника пикселей
            /// </summary>
            private readonly System.Drawing.Imaging.BitmapData m_bitmapData;

            /// <summary>
            /// Обертываемый изображение (Bitmap)
            /// </summary>
            private readonly Bitmap m_bitmap;

            /// <summary>
            /// Создает экземпляр и блокирует память пикселей изображения
            /// </summary>
            /// <param name="bitmap">изображение</param>
            /// <exception cref="ArgumentNullException">bitmap не инициализирован</exception>
            public FastAccessBitmapWrapper(Bitmap bitmap)
            {
                // The whole bitmap is locked as 32bpp ARGB for reading and writing. Dispose must
                // run before the bitmap is saved or disposed, because Save needs the bits
                // unlocked.
                if (bitmap == null)
                {
                    throw new ArgumentNullException("bitmap");
                }

                m_bitmap = bitmap;
                m_bitmapData = m_bitmap.LockBits(new Rectangle(0, 0, m_bitmap.Width, m_bitmap.Height),
                                                 System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                 System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }

            /// <summary>
            /// Releases the lock taken in the constructor. The data and Scan0 are not valid
            /// afterwards.
            /// </summary>
            public void Dispose()
            {
                m_bitmap.UnlockBits(m_bitmapData);
            }

            /// <summary>
            /// Возвращает цвет пиксела, определенный системой координат совместимой с растром (экрана, изображения)
            /// </summary>
            /// <param name="x">Координата x</param>
            /// <param name="y">Координата y</param>
            /// <returns>Цвет пиксела</returns>
            public Color GetPixel(int x, int y)
            {
                // Each pixel is 4 bytes and rows are Stride apart. For example, x=3, y=2 and
                // Stride 400 give offset 812. The little-endian Int32 read gives the ARGB value
                // directly. There is no bounds check.
                int position = y * m_bitmapData.Stride + x * 4;
                int argb = System.Runtime.InteropServices.Marshal.ReadInt32(m_bitmapData.Scan0, position);
                return Color.FromArgb(argb);
            }

            /// <summary>
            /// Устанавливает цвет пиксела, определенный системой координат совместимой с растром (экрана, изображения)
            /// </summary>
            /// <param name="x">Координата x</param>
            /// <param name="y">Координата y</param>
            /// <param name="color">Цвет</param>
            public void SetPixel(int x, int y, Color color)
            {
                // Uses the same offset rule as GetPixel and writes the ARGB value in one 32-bit
                // store.
                int position = y * m_bitmapData.Stride + x * 4;
                int argb = color.ToArgb();
                System.Runtime.InteropServices.Marshal.WriteInt32(m_bitmapData.Scan0, position, argb);
            }

            /// <summary>
            /// Возвращает указатель на первую строку растра
            /// </summary>
            public IntPtr Scan0
            {
                // A raw pointer into the locked bits, usable only until Dispose.
                get { return m_bitmapData.Scan0; }
            }
        }

        /// <summary>
        /// Static helpers that turn image files into streams and scale images. Only GetJpgStream is
        /// used by the manager above.
        /// </summary>
        public class Decoder
        {
            /// <summary>
            /// Масштабирует изображение.
            /// </summary>
            /// <param name="img">
            /// Что нужно масштабировать.
            /// </param>
            /// <param name="size">
            /// Размер шаблона для масштабирования.
            /// </param>
            public static System.Drawing.Image ScaleImage(System.Drawing.Image img, System.Drawing.Size size)
            {
                // Returns null for a null image or a zero target size, and the same instance if it
                // already fits. Otherwise it scales by the larger ratio to keep the aspect. For
                // example, 800x600 into 200x200 gives a ratio of 4 and 200x150. The new bitmap
                // belongs to the caller, and the source is not disposed.
                if (img == null) return null;
                if (size.Height == 0 || size.Width == 0) return null;
                if (img.Width <= size.Width && img.Height <= size.Height) return img;

                double coef = Math.Max((double)img.Width / size.Width, (double)img.Height / size.Height);
                System.Drawing.Size scaledSize = coef <= 1 ? img.Size : new System.Drawing.Size((int)(img.Size.Width / coef), (int)(img.Size.Height / coef));
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(scaledSize.Width, scaledSize.Height);
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
                System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, scaledSize.Width, scaledSize.Height);
                graphics.DrawImage(img, rectangle);

                graphics.Dispose();
                return bitmap;

            }

            /// <summary>
            /// Получает данные о пикселах JPEG файла <see cref="System.IO.Stream"/>
            /// </summary>
            /// <param name="name">специальный путь с именем файла</param>
            /// <returns> Поток, содержащий данные о пикселах
            ///   
            /// </returns>
            public static Stream GetJpgStream(string name)
            {
                // Returns null for an empty name or a missing file. Otherwise there are three
                // results: a stream decoded by DecodeSwappedBitsImage when the first 16 bytes
                // equal the marker, a stream decoded byte by byte when the first four bytes match
                // a fixed pattern, or the open file stream itself.
                if (name == "")
                {
                    return null;
                }

                if (!File.Exists(name))
                {
                    return null;
                }

                FileStream fs = null;
                try
                {
                    byte d1, cAdd, eclipse;
                    var marker = new Guid("0A490C08-375D-11DF-BC0A-FF5955D89593");
                    // The whole file is read once just to compare its first 16 bytes with the
                    // Guid's byte form. Files of 16 bytes or fewer skip the check.
                    byte[] data = File.ReadAllBytes(name);
                    if (data.Length > 16)
                    {

                        byte[] markerBytes = marker.ToByteArray();
                        bool isMarkerCorrect = true;
                        for (int i = 0; i < 16; i++)
                        {
                            if (markerBytes[i] != data[i])
                            {
                                isMarkerCorrect = false;
                                break;
                            }
                        }
                        if (isMarkerCorrect)
                        {
                            // This path returns without opening a FileStream.
                            return DecodeSwappedBitsImage(data);
                        }
                    }
                    int engineNumber = 0;
                    // The file is opened again. The buffer is sized to the whole file, but only
                    // the first four bytes are read at this point.
                    fs = new FileStream(name, FileMode.Open, FileAccess.Read);
                    byte[] bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, 4);
                    // The decimal texts of byte 1 then byte 0, and of byte 3 then byte 2, are
                    // joined and compared with fixed strings. For example, bytes 1 and 23 would
                    // give "231".
                    var v1 = bytes[0].ToString();
                    var v2 = bytes[1].ToString();
                    var v3 = bytes[2].ToString();
                    var v4 = bytes[3].ToString();
                    v2 += v1;
                    v4 += v3;
                    if (v2.Equals("24224") && v4.Equals("16240"))
                    {
                        engineNumber = 2;
                    }
                    if (engineNumber == 2)
                    {

                        MemoryStream outStream = new MemoryStream();

                        // The rest of the file fills the buffer after the first four bytes, and
                        // the file is closed before decoding.
                        fs.Read(bytes, 4, (int)fs.Length - 4);
                        fs.Dispose();


                        byte initJpg1 = 0xd8;
                        byte initJpg2 = 0xff;
                        byte initJpg3 = 0xe0;
                        byte initJpg4 = 0xff;
                        // The first four bytes are replaced by the constants above, in this order,
                        // and the loop starts after them.
                        bytes[0] = initJpg2;
                        bytes[1] = initJpg1;
                        bytes[2] = initJpg4;
                        bytes[3] = initJpg3;
                        d1 = 0;
                        cAdd = 0;
                        // The counter d1 runs 1 to 53 and picks cAdd by range. At 53 it resets to
                        // 0 before use, so that byte only has 0x55 applied, and the cycle repeats
                        // every 53 bytes. Each byte has 2*d1 subtracted (wrapping), then is XORed
                        // with d1 and cAdd. For example, d1=1 and input 0x10 give 0x0E, then 0x0F,
                        // then 0x1E.
                        for (int i = 4; i < bytes.Length; i++)
                        {

                            eclipse = bytes[i];

                            d1++;
                            if (d1 > 0 && d1 <= 7) cAdd = 0x11;

                            if (d1 > 7 && d1 <= 23) cAdd = 0xaa;

                            if (d1 > 23 && d1 <= 27) cAdd = 0x32;

                            if (d1 > 27 && d1 <= 49) cAdd = 0xbc;

                            if (d1 > 49 && d1 <= 52) cAdd = 0x45;

                            if (d1 > 52)
                            {
                                cAdd = 0x55;
                                d1 = 0;
                            }
                            eclipse = (byte)(eclipse - (byte)(d1 * 2));
                            eclipse = (byte)(eclipse ^ d1);
                            eclipse = (byte)(eclipse ^ cAdd);
                            bytes[i] = eclipse;

                        }
                        // The decoded bytes are copied into a fresh stream and rewound so loaders
                        // read from the start.
                        outStream.Write(bytes,0,bytes.Length);
                        outStream.Seek(0,SeekOrigin.Begin);
                        return outStream;
                    }
                    // Files with neither layout come back as the open FileStream rewound to 0. The
                    // caller owns it, and GetTexture closes it after loading.
                    fs.Seek(0,SeekOrigin.Begin);
                    return fs;
                }
                catch (FileNotFoundException)
                {
                    // Not-found errors for the file or its directory both become
                    // FileNotFoundException with the path. Other failures go to the handler below.
                    throw new FileNotFoundException("Cannot find image file:" + name);
                }
                catch (DirectoryNotFoundException)
                {
                    throw new FileNotFoundException("Cannot find image file:" + name);
                }
                catch (Exception exc)
                {
                    // Any other exception closes the file if it was opened and is wrapped in
                    // ImageDecoderException with the original as inner exception.
                    fs?.Dispose();
                    throw new ImageDecoderException("Decoding of image failed", exc);
                }
            }

            /// <summary>
            /// The high and low 4 bits of every byte are swapped in place, for example 0x3A to
            /// 0xA3. The returned stream covers only the bytes after the 16-byte marker and cannot
            /// grow; its position 0 is array index 16.
            /// </summary>
            private static Stream DecodeSwappedBitsImage(byte[] bytes)
            {
                for (int x = 0; x < bytes.Length; x++)
                {
                    var cx = (byte)((bytes[x] << 4) | (bytes[x] >> 4));
                    bytes[x] = cx;
                }
                var outStream = new MemoryStream(bytes, 16, bytes.Length - 16);
                outStream.Seek(0,SeekOrigin.Begin);
                return outStream;
            }
        }

        /// <summary>
        /// Исключение, связанное со загрузкой изображения
        /// </summary>
        public class ImageDecoderException : Exception
        {
            /// <summary>
            /// Builds messages like "Decoding of image failed\nbecause of IOException : &lt;inner
            /// message&gt;". exc must not be null, because GetType on null throws
            /// NullReferenceException while the message is built.
            /// </summary>
            public ImageDecoderException(string message, Exception exc)
                : base(
                    string.Format("{0}\nbecause of {1} : {2}", message, exc.GetType().Name, exc.Message),
                    exc)
            {
            }

            /// <summary>
            /// Keeps the message as given, with no inner exception.
            /// </summary>
            public ImageDecoderException(string message)
                : base(message)
            {
                
            }
        }
    }
}
