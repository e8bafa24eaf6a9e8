/*
 * Copies the contents of a window, or of the whole desktop, into a GDI+ Image through raw GDI
 * calls, and measures the display scaling factor. Every public capture method reduces to
 * CaptureWindow(IntPtr). That method copies from the window's device context into a memory bitmap
 * and frees the GDI handles it created before returning. Handles are passed to native code as
 * 32-bit integers.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Priteza.Framework.Util
{
    public sealed class ImageCapturer
    {
        private static class NativeGdi
        {
            [DllImport("GDI32.dll")]
            public static extern bool BitBlt(int hdcDest,
                    int nXDest, int nYDest, int nWidth, int nHeight,
                    int hdcSrc, int nXSrc, int nYSrc, int dwRop);

            [DllImport("GDI32.dll")]
            public static extern int CreateCompatibleBitmap(int hdc,
                    int nWidth, int nHeight);

            [DllImport("GDI32.dll")]
            public static extern int CreateCompatibleDC(int hdc);

            [DllImport("GDI32.dll")]
            public static extern bool DeleteDC(int hdc);

            [DllImport("GDI32.dll")]
            public static extern bool DeleteObject(int hObject);

            [DllImport("GDI32.dll")]
            public static extern int GetDeviceCaps(int hdc, int nIndex);

            [DllImport("GDI32.dll")]
            public static extern int SelectObject(int hdc, int hgdiobj);
        }

        private static class NativeUser
        {
            [DllImport("User32.dll")]
            public static extern int GetDesktopWindow();

            [DllImport("User32.dll")]
            public static extern int GetWindowDC(int hWnd);

            [DllImport("User32.dll")]
            public static extern int ReleaseDC(int hWnd, int hDC);
        }

        /// <summary>
        /// Device-capability index for the device height in raster lines, passed to GetDeviceCaps.
        /// </summary>
        private const int VERTRES = 10;
        private ImageCapturer() { }

        /// <summary>
        /// Capture desktop screen and returns an Image object.
        /// </summary>
        public static Image CaptureScreen()
        {
            return CaptureWindow(new IntPtr(NativeUser.GetDesktopWindow()));
        }
        /// <summary>
        /// Capture all window controls of specified Form
        /// </summary>
        /// <param name="form">Source form</param>
        public static Image CaptureWindow(Form form)
        {
            return CaptureWindow(form.Handle);
        }
        /// <summary>
        /// Capture all window controls of specified window handle
        /// </summary>
        /// <param name="handle">Source window handle</param>
        public static Image CaptureWindow(IntPtr handle)
        {
            // The window DC obtained here, plus the memory DC and bitmap created from it, are all
            // released below.
            var hdcSrc = NativeUser.GetWindowDC(handle.ToInt32());
            var hdcDest = NativeGdi.CreateCompatibleDC(hdcSrc);
            // The bitmap is sized from device capabilities of the source DC (index 8 and VERTRES)
            // rather than from the window's own bounds.
            var hBitmap = NativeGdi.CreateCompatibleBitmap(hdcSrc, NativeGdi.GetDeviceCaps(hdcSrc, 8), NativeGdi.GetDeviceCaps(hdcSrc, 10));
            // The bitmap must be selected into the memory DC before BitBlt, so that the copy lands
            // in it.
            NativeGdi.SelectObject(hdcDest, hBitmap);
            NativeGdi.BitBlt(hdcDest, 0, 0, NativeGdi.GetDeviceCaps(hdcSrc, 8), NativeGdi.GetDeviceCaps(hdcSrc, 10), hdcSrc, 0, 0, 0x00CC0020);
            // Image.FromHbitmap makes its own copy, which is why the HBITMAP can be deleted right
            // after.
            var image = Image.FromHbitmap(new IntPtr(hBitmap));
            NativeGdi.DeleteDC(hdcDest);
            NativeGdi.DeleteObject(hBitmap);
            NativeUser.ReleaseDC(handle.ToInt32(), hdcSrc);
            return image;
        }

        /// <summary>
        /// Device-capability index for the physical desktop height, compared with VERTRES below.
        /// </summary>
        const int DESKTOPVERTRES = 117;
        public static float GetScreenScalingFactor()
        {
            // Determine current system DPI scaling factor
            int dc, logicalScreenHeight, physicalScreenHeight;
            IntPtr screenHwnd = IntPtr.Zero;

            // A zero window handle gives a DC for the entire screen.
            dc = NativeUser.GetWindowDC(screenHwnd.ToInt32());
            if (dc != 0)
            {
                try
                {
                    logicalScreenHeight = NativeGdi.GetDeviceCaps(dc, VERTRES);
                    physicalScreenHeight = NativeGdi.GetDeviceCaps(dc, DESKTOPVERTRES);
                    // The factor is physical height over logical height: 1080 physical against 864
                    // logical gives 1.25. A zero DC skips this and yields 1.
                    return (float)physicalScreenHeight / (float)logicalScreenHeight;
                }
                finally
                {
                    screenHwnd = IntPtr.Zero;
                    NativeUser.ReleaseDC(screenHwnd.ToInt32(), dc);
                }
            }
            return 1f;
        }
    }
}
