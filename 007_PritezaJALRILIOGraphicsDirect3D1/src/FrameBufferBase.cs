/*
 * Manages the back buffers behind one or more viewports and copies them to GDI+ bitmaps. Derived
 * classes supply the per-viewport textures, the render target views and the begin/end frame hooks;
 * this base keeps the viewport list and view flags. Update stores new viewports or flags and then
 * calls the derived UpdateInternal, but only when one of them changed, so derived buffers rebuild
 * on demand. CopyToBitmap reads each viewport's back buffer back to the CPU through a staging
 * texture and converts its RGBA rows into the bitmap's pixel layout. GetDeviceStats formats a swap
 * chain description into a one-line status string for derived classes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using SharpDX;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{

    /// <summary>
    /// Base implementation of a class that manages back-buffers.
    /// </summary>
    public abstract class FrameBufferBase : IFrameBuffer
    {
        /// <summary>
        /// Kept private here; supplies the device for the staging textures and the immediate
        /// context used to copy and map in CopyToBitmap.
        /// </summary>
        private readonly GraphicsDeviceManager m_graphicsDeviceManager;
        /// <summary>
        /// Protected so derived classes can read the current flags while rebuilding; Update
        /// replaces it before UpdateInternal runs.
        /// </summary>
        protected RenderViewFlags m_flags;

        public abstract void OnBeginRender(ulong frameIndex);

        public abstract void OnEndRender(ulong frameIndex, FrameCancellationToken cancellationToken);

        public abstract Texture2D GetBackBufferTexture(int viewportIndex);

        public abstract RenderTargetView GetBackBufferRTV(int viewportIndex);

        public abstract string DeviceStatistics { get; }

        /// <summary>
        /// Called by Update after Viewports and m_flags already hold the new values, so
        /// implementations rebuild from those members.
        /// </summary>
        protected abstract void UpdateInternal();

        public abstract void Dispose();

        public GalmeRel.Rectangle[] Viewports { get; set; }

        protected FrameBufferBase(GraphicsDeviceManager graphicsDeviceManager, GalmeRel.Rectangle[] viewports, RenderViewFlags flags)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
            Viewports = viewports;
            m_flags = flags;
        }

        public void Update(GalmeRel.Rectangle[] viewports, UInt32 flags)
        {
            var flagsEnum = (RenderViewFlags)flags;
            // Viewports are compared by reference. Editing the same array's rectangles in place
            // and passing it again does not trigger UpdateInternal; only a different array
            // instance or a different flag value does. The raw uint is cast to RenderViewFlags
            // without validation.
            if (Viewports != viewports || flagsEnum != m_flags)
            {
                Viewports = viewports;
                m_flags = flagsEnum;
                UpdateInternal();
            }
        }

        /// <summary>
        /// Reads the back buffer through a CPU-readable staging copy and writes it into bmp, which
        /// must cover every viewport at its position and use 24 bpp RGB or 32 bpp ARGB.
        /// </summary>
        public void CopyToBitmap(Bitmap bmp)
        {
            if (bmp == null)
            {
                throw new ArgumentNullException(nameof(bmp));
            }

            var context = m_graphicsDeviceManager.ResourceManager.Context;
            // Each viewport is copied into its own rectangle of bmp, and the bounds check runs
            // before any GPU work for that viewport. Example: a viewport with X=100 and Width=640
            // needs bmp.Width of at least 740.
            for (var viewportIndex = 0; viewportIndex < Viewports.Length; ++viewportIndex)
            {
                if (bmp.Width < Viewports[viewportIndex].X + Viewports[viewportIndex].Width || bmp.Height < Viewports[viewportIndex].Y + Viewports[viewportIndex].Height)
                {
                    throw new ArgumentException("The dimensions between bitmap and view should match.", nameof(bmp));
                }

                // The staging description keeps the back buffer's size, format and sampling but
                // drops all bind flags and allows CPU reads. This is what lets MapSubresource
                // expose the memory, since a Default-usage texture cannot be mapped for reading.
                var textureDesc = GetBackBufferTexture(viewportIndex).Description;
                textureDesc.CpuAccessFlags = CpuAccessFlags.Read;
                textureDesc.Usage = ResourceUsage.Staging;
                textureDesc.BindFlags = BindFlags.None;

                using (var texture = new Texture2D(m_graphicsDeviceManager.ResourceManager.Device, textureDesc))
                {
                    // Copies the whole back buffer, not just the viewport; the viewport is
                    // selected later by the source offset used when reading rows.
                    context.CopyResource(GetBackBufferTexture(viewportIndex), texture);
                    var dataBox = context.MapSubresource(texture, 0, 0, MapMode.Read, SharpDX.Direct3D11.MapFlags.None, out var dataStream);
                    // Only the viewport's rectangle of bmp is locked, so Scan0 points at that
                    // rectangle's top-left pixel and each row is written at y × Stride from there.
                    var rectBitmap = bmp.LockBits(new System.Drawing.Rectangle(Viewports[viewportIndex].X, Viewports[viewportIndex].Y, Viewports[viewportIndex].Width, Viewports[viewportIndex].Height),
                        ImageLockMode.WriteOnly, bmp.PixelFormat);

                    // Source rows are read at 4 bytes per pixel, which matches the only source
                    // formats accepted below.
                    var rowByte = new byte[Viewports[viewportIndex].Width * 4];
                    // Throws ArgumentOutOfRangeException before the row loop for any bitmap format
                    // other than 24 bpp RGB and 32 bpp ARGB.
                    var nbBytes = GetNumberBytes(bmp.PixelFormat);
                    var outputRowBytes = new byte[Viewports[viewportIndex].Width * nbBytes];

                    for (var y = 0; y < Viewports[viewportIndex].Height; ++y)
                    {
                        // The source address is the mapped base + RowPitch × (viewport Y + y) +
                        // viewport X × 4. RowPitch is used because it can exceed width × 4 due to
                        // padding. Example: with RowPitch 2560 and a viewport at (10, 20), row y=0
                        // starts at offset 2560 × 20 + 40 = 51240.
                        Marshal.Copy(dataBox.DataPointer + dataBox.RowPitch * (Viewports[viewportIndex].Y + y) + Viewports[viewportIndex].X * 4, rowByte, 0, rowByte.Length);

                        switch (textureDesc.Format)
                        {
                            case Format.R8G8B8A8_UNorm:
                            case Format.R8G8B8A8_UNorm_SRgb:
                                switch (bmp.PixelFormat)
                                {
                                    case PixelFormat.Format24bppRgb:
                                        for (var x = 0; x < Viewports[viewportIndex].Width; ++x)
                                        {
                                            // GDI+ 24 bpp stores each pixel as blue, green, red in
                                            // memory, so source bytes 2, 1, 0 are written in that
                                            // order and alpha is dropped. Example: R=200, G=100,
                                            // B=50, A=255 becomes the bytes 50, 100, 200.
                                            outputRowBytes[x * nbBytes] = rowByte[x * 4 + 2];
                                            outputRowBytes[x * nbBytes + 1] = rowByte[x * 4 + 1];
                                            outputRowBytes[x * nbBytes + 2] = rowByte[x * 4];
                                        }
                                        break;
                                    case PixelFormat.Format32bppArgb:
                                        for (var x = 0; x < Viewports[viewportIndex].Width; ++x)
                                        {
                                            // 32 bpp ARGB is laid out as B, G, R, A in memory, so
                                            // only red and blue swap and alpha is kept as is.
                                            outputRowBytes[x * 4] = rowByte[x * 4 + 2];
                                            outputRowBytes[x * 4 + 1] = rowByte[x * 4 + 1];
                                            outputRowBytes[x * 4 + 2] = rowByte[x * 4];
                                            outputRowBytes[x * 4 + 3] = rowByte[x * 4 + 3];
                                        }
                                        break;
                                    default:
                                        throw new ArgumentOutOfRangeException();
                                }
                                break;
                            // Back buffers in any format other than the two 8-bit RGBA formats
                            // throw on the first row. sRGB data is copied as stored, without
                            // conversion.
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        Marshal.Copy(outputRowBytes, 0, rectBitmap.Scan0 + y * rectBitmap.Stride, outputRowBytes.Length);
                    }

                    // Unmaps once all rows of this viewport are read; the using block then
                    // disposes the staging texture.
                    context.UnmapSubresource(texture, 0);
                    bmp.UnlockBits(rectBitmap);
                }
            }
        }

        private static int GetNumberBytes(PixelFormat pixelFormat)
        {
            switch (pixelFormat)
            {
                case PixelFormat.Format24bppRgb: return 3;
                case PixelFormat.Format32bppArgb: return 4;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Example: enableVSync false with a 1920x1080 R8G8B8A8_UNorm swap chain at 1 sample,
        /// quality 0 gives "D3D11 Vsync on (1920x1080), R8G8B8A8_UNorm (MS1, Q0)".
        /// </summary>
        protected static string GetDeviceStats(SwapChainDescription swapChain, bool enableVSync)
        {
            var buffer = new StringBuilder();
            buffer.Append("D3D11 Vsync ");
            buffer.Append(enableVSync ? "off" : "on");
            buffer.AppendFormat(" ({0}x{1}), ", swapChain.ModeDescription.Width, swapChain.ModeDescription.Height);
            // Enum.GetName yields the format's identifier, or null for an unnamed value, and
            // Append adds nothing for null.
            buffer.Append(Enum.GetName(typeof(Format), swapChain.ModeDescription.Format));
            buffer.AppendFormat(" (MS{0}, Q{1})", swapChain.SampleDescription.Count, swapChain.SampleDescription.Quality);
            return buffer.ToString();
        }
    }
}
