/*
 * Builds Direct3D 11 textures from image files and streams. DDS and HDR data go straight to the
 * native TextureManager loaders. General streams first try a block-compressed texture through
 * TextureManager.CreateBCTexture, using a cache file name from TextureFileCacheManager. If that
 * yields nothing, they fall back to WIC decoding into 32-bit premultiplied RGBA, which is uploaded
 * as an uncompressed texture. Each loader owns one WIC factory shared by every decoder and
 * converter it creates, and Instance lazily builds a single shared loader.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using SharpDX;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using SharpDX.WIC;
using Buffer = System.Buffer;
using Device = SharpDX.Direct3D11.Device;
using Image = System.Drawing.Image;
using PixelFormat = SharpDX.WIC.PixelFormat;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public class TextureLoader
    {
        /// <summary>
        /// One WIC factory per loader, used by every decoder and format converter below.
        /// </summary>
        private readonly SharpDX.WIC.ImagingFactory s_imageFactory = new ImagingFactory();

        private static TextureLoader s_instance;
        public static TextureLoader Instance => s_instance ?? (s_instance = new TextureLoader());

        public Texture2D FromHDRFile(Device device, string path) => TextureManager.LoadHDRFromFile(device, path);

        public unsafe Texture2D FromDDSStream(Device device, Stream ddsStream)
        {
            // The whole stream is copied into a byte array and pinned so the native loader gets a
            // fixed pointer; the length passed is the stream's Length cast through uint.
            fixed (byte* data = ddsStream.ToByteArray())
                return TextureManager.LoadDDSFromMemory(device, data, (ulong)(uint)ddsStream.Length);
        }

        public Texture2D FromDDSFile(Device device, string path) => TextureManager.LoadDDSFromFile(device, path);

        public Texture2D FromStream(Device device, Stream stream, bool isSRGB = false, int mipLevels = 1, CpuAccessFlags cpuAccess = 0, ResourceUsage usage = ResourceUsage.Immutable, bool compress = true, string fileName = "")
        {
            // Overload for callers that do not need the alpha result, which is discarded.
            bool? hasAlphaChannel;
            return FromStream(device, stream, out hasAlphaChannel, isSRGB, mipLevels, cpuAccess, usage, compress, fileName);
        }
        public Texture2D FromStream(Device device, Stream stream, out bool? hasAlphaChannel, bool isSRGB = false, int mipLevels = 1, CpuAccessFlags cpuAccess = 0, ResourceUsage usage = ResourceUsage.Immutable, bool compress = true, string fileName = "")
        {
            // Opaque data is aimed at BC1, and data with alpha at BC3, BC2 or BC1, whichever the
            // device supports first.
            var format = GetTextureFormat(device, isSRGB);
            var alphaFormat = GetTextureAlphaFormat(device, isSRGB);
            return FromStream(device, stream, format, alphaFormat, out hasAlphaChannel, isSRGB, mipLevels, cpuAccess, usage, compress, fileName);
        }
        public Texture2D FromStream(Device device, Stream stream, Format format, Format alphaformat, out bool? hasAlphaChannel, bool isSRGB = false, int mipLevels = 1, CpuAccessFlags cpuAccess = 0, ResourceUsage usage = ResourceUsage.Immutable, bool compress = true, string fileName = "")
        {
            Texture2D tex = null;
            // Stays null when no compressed attempt is made.
            hasAlphaChannel = null;

            // Rewinds so the compressed path reads the image from its start, which requires a
            // seekable stream.
            stream.Seek(0, SeekOrigin.Begin);
            // Compression needs both the flag and BC1 support. Unknown from GetTextureFormat goes
            // straight to the uncompressed path, as does a null result from CreateBCTexture
            // through the ?? below.
            if (compress && format != Format.Unknown)
            {
                var cachedPath = TextureFileCacheManager.Instance.GenerateCacheFileNameForKey(fileName);
                tex = GetCompressedTextureFromStream(device, stream, mipLevels, format, alphaformat, isSRGB, out hasAlphaChannel, cachedPath);
                // The alpha result is stored against the original fileName, even when it is null.
                TextureFileCacheManager.Instance.SetAlphaChannel(fileName, hasAlphaChannel);
            }

            return tex ?? GetUnCompressedTextureFromStream(device, stream, isSRGB, mipLevels, cpuAccess, usage);
        }

        private Texture2D GetUnCompressedTextureFromStream(Device device, Stream stream, bool isSRGB, int mipLevels, CpuAccessFlags cpuAccess, ResourceUsage usage)
        {
            var decoder = GetBitmapDecoder(stream);
            var frame = decoder.GetFrame(0);

            var converter = new FormatConverter(s_imageFactory);

            // Converted to 32bpp premultiplied RGBA so every pixel is 4 bytes, matching the stride
            // and the R8G8B8A8 format used when the texture is built.
            converter.Initialize(frame, PixelFormat.Format32bppPRGBA);

            var texture = CreateTexture2DFromBitmap(device, converter, isSRGB, mipLevels, cpuAccess, usage);

            // Released only after the texture exists, since the pixel copy in
            // CreateTexture2DFromBitmap reads through the converter and the decoder.
            decoder.Dispose();
            converter.Dispose();

            return texture;
        }

        private unsafe Texture2D GetCompressedTextureFromStream
        (
          Device device,
          Stream stream,
          int mipLevels,
          Format format,
          Format alphaformat,
          bool isSRGB,
          out bool? hasAlphaChannel,
          string fileName
        )
        {
            fixed (byte* data = stream.ToByteArray())
                return TextureManager.CreateBCTexture(device, data, (ulong)(uint)stream.Length, mipLevels, (int)format, (int)alphaformat, isSRGB, out hasAlphaChannel, fileName);
        }



        /// <summary>
        /// Tries BC3, then BC2, then BC1 in the requested colour space and returns the first one
        /// usable as a Texture2D, or Unknown if none is.
        /// </summary>
        private Format GetTextureAlphaFormat(Device device, bool isSRgb)
        {
            var format = isSRgb ? Format.BC3_UNorm_SRgb : Format.BC3_UNorm;
            var support = device.CheckFormatSupport(format);
            if (support.HasFlag(FormatSupport.Texture2D))
                return format;

            format = isSRgb ? Format.BC2_UNorm_SRgb : Format.BC2_UNorm;
            support = device.CheckFormatSupport(format);
            if (support.HasFlag(FormatSupport.Texture2D))
                return format;

            format = isSRgb ? Format.BC1_UNorm_SRgb : Format.BC1_UNorm;
            support = device.CheckFormatSupport(format);
            if (support.HasFlag(FormatSupport.Texture2D))
                return format;

            return Format.Unknown;
        }

        private Format GetTextureFormat(Device device, bool isSRgb)
        {
            var format = isSRgb ? Format.BC1_UNorm_SRgb : Format.BC1_UNorm;
            var support = device.CheckFormatSupport(format);
            if (support.HasFlag(FormatSupport.Texture2D))
                return format;
            return Format.Unknown;
        }

        /// <summary>
        /// The caller's description is used as is, so its width, height and format must match a
        /// 4-byte-per-pixel image of the decoded size.
        /// </summary>
        public Texture2D FromStream(Device device, Stream stream, Texture2DDescription desc)
        {
            var decoder = GetBitmapDecoder(stream);
            var frame = decoder.GetFrame(0);

            var converter = new FormatConverter(s_imageFactory);

            converter.Initialize(frame, PixelFormat.Format32bppPRGBA);

            var texture = CreateTexture2DFromBitmap(device, converter, desc);

            decoder.Dispose();
            converter.Dispose();

            return texture;
        }


        public Texture2D CreateTex2DFromFile(Device device, string filename, bool isSRGB = false, int mipLevels = 1, CpuAccessFlags cpuAccess = 0, ResourceUsage usage = ResourceUsage.Immutable)
        {
            var bsource = LoadBitmap(filename);
            return CreateTexture2DFromBitmap(device, bsource, isSRGB, mipLevels, cpuAccess, usage);
        }

        private Texture2D CreateTexture2DFromBitmap(Device device, BitmapSource bsource, bool isSRGB, int mipLevels, CpuAccessFlags cpuAccess, ResourceUsage usage)
        {
            var desc = GetDescription(bsource, isSRGB, mipLevels, cpuAccess, usage);
            return CreateTexture2DFromBitmap(device, bsource, desc);
        }

        private Texture2D CreateTexture2DFromBitmap(Device device, BitmapSource bsource, Texture2DDescription desc)
        {

            // Four bytes per pixel: a 256x128 image has a 1024-byte stride and a 131072-byte
            // staging buffer.
            int stride = bsource.Size.Width * 4;
            using (var buffer = new DataStream(bsource.Size.Height * stride, true, true))
            {
                bsource.CopyPixels(bsource.Size.Width * 4, buffer);
                if (desc.MipLevels == 1)
                {
                    var rect = new DataRectangle(buffer.DataPointer, stride);
                    return new Texture2D(device, desc, new[] { rect });
                }
                else
                {
                    // One entry per level of a full chain, computed as ceil(log2(max(width,
                    // height))) + 1. So 256x128 gives 8 + 1 = 9, and 300x200 gives ceil(8.23) + 1
                    // = 10. Each entry points at the top-level pixels with the same stride.
                    int mipCount = (int)(Math.Ceiling(Math.Log(Math.Max(bsource.Size.Width, bsource.Size.Height), 2)) + 1);

                    var rectangle = new DataRectangle[mipCount];
                    for (var i = 0; i < rectangle.Length; i++)
                    {
                        rectangle[i] = new DataRectangle(buffer.DataPointer, stride);
                    }
                    return new Texture2D(device, desc, rectangle);
                }
            }
        }

        private BitmapDecoder GetBitmapDecoder(Stream stream)
        {
            try
            {
                // CacheOnDemand decodes pixels only when they are requested, so the stream must
                // stay readable until CopyPixels runs.
                return new BitmapDecoder(s_imageFactory, stream, DecodeOptions.CacheOnDemand);
            }
            catch (SharpDX.SharpDXException)
            {
                //Downconvert incompatible image to .bmp
                Image image = Image.FromStream(stream);
                // The BMP copy is written to memory and rewound so the second WIC decoder reads it
                // from the start.
                var bmpStream = new MemoryStream();
                image.Save(bmpStream, ImageFormat.Bmp);
                bmpStream.Seek(0, SeekOrigin.Begin);
                return new BitmapDecoder(s_imageFactory, bmpStream, DecodeOptions.CacheOnDemand);
            }
        }
        private static Texture2DDescription GetDescription
        (
            BitmapSource bsource,
            bool isSRGB,
            int mipLevels,
            CpuAccessFlags cpuAccess,
            ResourceUsage usage
        )
        {
            // More than one mip level adds RenderTarget, because Direct3D 11 only generates
            // mipmaps for resources bound as both shader resource and render target.
            var bindFlags = mipLevels == 1 ? BindFlags.ShaderResource : BindFlags.ShaderResource | BindFlags.RenderTarget;

            // Staging resources cannot be bound to the pipeline, so every bind flag is cleared.
            if (usage == ResourceUsage.Staging)
                bindFlags = BindFlags.None;
            // GenerateMipMaps is requested whenever mipLevels is not 1, including 0, which in
            // Direct3D 11 means a full chain.
            var resOptFlags = mipLevels != 1 ? ResourceOptionFlags.GenerateMipMaps : ResourceOptionFlags.None;

            var desc = new Texture2DDescription()
            {
                Width = bsource.Size.Width,
                Height = bsource.Size.Height,
                ArraySize = 1,
                BindFlags = bindFlags,
                MipLevels = mipLevels,
                Usage = usage,
                CpuAccessFlags = cpuAccess,
                Format = isSRGB ? Format.R8G8B8A8_UNorm_SRgb : Format.R8G8B8A8_UNorm,
                OptionFlags = resOptFlags,
                SampleDescription = new SampleDescription(1, 0)
            };
            return desc;
        }

        private BitmapSource LoadBitmap(string filename)
        {
            // Decodes the first frame of a file and returns the converter itself as the
            // BitmapSource, so pixels are converted when CopyPixels reads them.
            var decoder = new BitmapDecoder(s_imageFactory, filename, DecodeOptions.CacheOnDemand);

            var frame = decoder.GetFrame(0);

            var converter = new FormatConverter(s_imageFactory);

            converter.Initialize(frame, PixelFormat.Format32bppPRGBA);

            return converter;
        }

    }
}
