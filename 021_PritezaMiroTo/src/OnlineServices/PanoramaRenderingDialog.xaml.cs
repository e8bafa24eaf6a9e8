/*
 * Shows a live preview of a cubic panorama render and picks a file path for it. On load it makes
 * sure a Panoramas folder exists in the current project, gives six 256x256 bitmaps to the cube
 * viewer, and starts a preview renderer obtained through the operation manager. The renderer
 * raises an event for each finished tile of one cube face, and the handler writes that tile's
 * pixels into the matching bitmap. Closing the window stops the renderer unless completion has
 * already cleared the reference. OK creates the chosen file and closes the dialog.
 */
using Priteza.Datamodel.Document;
using Priteza.Framework.Panorama.Rendering;
using Priteza.Framework.Util;
using Priteza.Utils;
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Priteza.MiroTo.OnlineServices
{
    /// <summary>
    /// Logique d'interaction pour PanoramaRenderingDialog.xaml
    /// </summary>
    public partial class PanoramaRenderingDialog : Window, IBeginInvoke, ITranslatorProvider
    {
        private const string c_panoramaFileExtension = "vipr";

        /// <summary>
        /// Set in OnLoaded and cleared when rendering completes, so a non-null value means a render
        /// may still be running.
        /// </summary>
        private IPanoramaPreviewRenderer m_panoramaPreviewRenderer;
        /// <summary>
        /// One bitmap per cube face, filled tile by tile as preview pieces arrive.
        /// </summary>
        private WriteableBitmap m_writeableBitmapLeft;
        private WriteableBitmap m_writeableBitmapFront;
        private WriteableBitmap m_writeableBitmapRight;
        private WriteableBitmap m_writeableBitmapBack;
        private WriteableBitmap m_writeableBitmapUp;
        private WriteableBitmap m_writeableBitmapDown;

        public PanoramaRenderingDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bgra32 uses 4 bytes per pixel, and SetBitmapPixel relies on that when it computes byte
        /// offsets.
        /// </summary>
        private static WriteableBitmap CreateWriteableBitmap(System.Drawing.Size size)
        {
            return new WriteableBitmap(size.Width, size.Height, 96, 96, PixelFormats.Bgra32, null);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Generated save paths point into this folder, so it is created on demand.
            string productsFolder = Path.Combine(Priteza.Framework.Get.DocumentManager.CurrentProjectFolder, "Panoramas");
            if (!Directory.Exists(productsFolder))
            {
                Directory.CreateDirectory(productsFolder);
            }

            var imageSize = new System.Drawing.Size(256, 256);
            m_writeableBitmapLeft = CreateWriteableBitmap(imageSize);
            m_writeableBitmapFront = CreateWriteableBitmap(imageSize);
            m_writeableBitmapRight = CreateWriteableBitmap(imageSize);
            m_writeableBitmapBack = CreateWriteableBitmap(imageSize);
            m_writeableBitmapUp = CreateWriteableBitmap(imageSize);
            m_writeableBitmapDown = CreateWriteableBitmap(imageSize);

            // The argument order left, front, right, back, up, down must match the viewer's
            // parameter order, or the faces are swapped.
            CubicPanoramaViewer.SetImages(m_writeableBitmapLeft, m_writeableBitmapFront, m_writeableBitmapRight, m_writeableBitmapBack, m_writeableBitmapUp, m_writeableBitmapDown);

            m_panoramaPreviewRenderer = (IPanoramaPreviewRenderer)Priteza.Framework.Get.OperationManager.Execute("IPanoramaPreviewRenderer MentalRayExporter::GetPanoramaPreviewRenderer()");
            // Handlers are attached before StartRendering so that no early piece or completion is
            // missed.
            m_panoramaPreviewRenderer.PreviewPieceReady += OnPanoramaPreviewPieceReady;
            m_panoramaPreviewRenderer.RenderingCompleted += OnPanoramaPreviewRenderingCompleted;

            // The window passes itself as the last argument and implements IBeginInvoke for it.
            m_panoramaPreviewRenderer.StartRendering(Priteza.Framework.Get.CurLevel, Priteza.Framework.Get.Camera, new System.Drawing.Size(256, 256), this);

            // The '#' characters in the template are the placeholder that GenerateNextFileName
            // fills in to produce the next name.
            textBoxSavePath.Text = FileNameGenerator.GenerateNextFileName(productsFolder + "\\Panorama##." + c_panoramaFileExtension, '#');
        }

        private void OnPanoramaPreviewRenderingCompleted(object sender, EventArgs e)
        {
            m_panoramaPreviewRenderer = null;
        }

        private void OnPanoramaPreviewPieceReady(object sender, PreviewReadyEventArgs e)
        {
            // A piece without pixel data is skipped and leaves the bitmap unchanged.
            if (e.Data == null)
            {
                return;
            }

            WriteableBitmap writeableBitmap;

            switch (e.Piece)
            {
                case PanoramaPiece.LeftImage:
                    writeableBitmap = m_writeableBitmapLeft;
                    break;
                case PanoramaPiece.FrontImage:
                    writeableBitmap = m_writeableBitmapFront;
                    break;
                case PanoramaPiece.RightImage:
                    writeableBitmap = m_writeableBitmapRight;
                    break;
                case PanoramaPiece.BackImage:
                    writeableBitmap = m_writeableBitmapBack;
                    break;
                case PanoramaPiece.UpImage:
                    writeableBitmap = m_writeableBitmapUp;
                    break;
                case PanoramaPiece.DownImage:
                    writeableBitmap = m_writeableBitmapDown;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Lock gives access to the back buffer, and Unlock in the finally block runs even if a
            // write throws.
            writeableBitmap.Lock();

            try
            {
                // The data is row-major with e.Width floats per row. For a 64-wide tile, pixel
                // (3,2) is index 2*64+3 = 131 and lands at (LocationX+3, LocationY+2) in the face.
                GalmeRel.Float4[] floatArray = Utils.Utils.GetArrayFromBytes<GalmeRel.Float4>(e.Data);

                for (int x = 0; x < e.Width; x++)
                {
                    for (int y = 0; y < e.Height; y++)
                    {
                        SetBitmapPixel(writeableBitmap, System.Drawing.Color.FromArgb(floatArray[y * e.Width + x].ToArgb(true)), e.LocationX + x, e.LocationY + y);
                    }
                }

                // Only the tile's rectangle is marked dirty, so WPF refreshes just that region
                // after Unlock.
                writeableBitmap.AddDirtyRect(new Int32Rect(e.LocationX, e.LocationY, e.Width, e.Height));
            }
            finally
            {
                writeableBitmap.Unlock();
            }
        }

        /// <summary>
        /// Writes one 32-bit pixel at byte offset y*stride + x*4. For a 256-wide Bgra32 bitmap with
        /// stride 1024, pixel (10,2) sits at 2048+40 = 2088. On a little-endian machine the ARGB
        /// int lands as B,G,R,A bytes, which matches Bgra32.
        /// </summary>
        private static void SetBitmapPixel(WriteableBitmap bitmap, System.Drawing.Color color, int x, int y)
        {
            int a = (y * bitmap.BackBufferStride) + (x * 4);

            int c = color.ToArgb();

            System.Runtime.InteropServices.Marshal.WriteInt32(bitmap.BackBuffer, a, c);
        }

        /// <summary>
        /// Posts the action to this window's dispatcher without waiting for it to run.
        /// </summary>
        public void BeginInvoke(Action action, DispatcherPriority priority)
        {
            Dispatcher.BeginInvoke(priority, action);
        }

        public bool InvokeRequired
        {
            // Compares the calling thread against this window's Dispatcher.
            get { return !Dispatcher.CheckAccess(); }
        }

        public ITranslator GetTranslator()
        {
            return new StaticFieldTranslator(typeof(Resources.TranslationItems));
        }

        /// <summary>
        /// Stops the renderer only while it is still referenced, because completion sets the
        /// reference to null.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (m_panoramaPreviewRenderer != null)
            {
                m_panoramaPreviewRenderer.StopRendering();
            }
        }

        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // File.Create makes an empty file, or truncates an existing one, and the using block
            // closes the stream at once.
            using (File.Create(textBoxSavePath.Text)) { }
            Close();
        }

        private void BrowseButtonClick(object sender, RoutedEventArgs e)
        {
            // Existence checks and prompts are turned off, so any typed path is accepted as it
            // stands. The dialog opens on the current text box path, expanded to a full path.
            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
            {
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.CheckPathExists = false;
                saveFileDialog.OverwritePrompt = false;
                saveFileDialog.CreatePrompt = false;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.Filter = string.Format("*.{0}|*.{0}", c_panoramaFileExtension);
                saveFileDialog.DefaultExt = c_panoramaFileExtension;
                saveFileDialog.FileName = Path.GetFullPath(textBoxSavePath.Text);

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    textBoxSavePath.Text = saveFileDialog.FileName;
                }
            }
        }

        private void OptionsButtonClick(object sender, RoutedEventArgs e)
        {

        }
    }
}
