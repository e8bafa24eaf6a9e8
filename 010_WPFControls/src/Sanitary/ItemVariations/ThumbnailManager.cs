/*
 * Builds thumbnail images for sanitary variation items. Material and sticker variations are drawn
 * by adding the item's 3D object to one lazily created static viewer, taking a 100×100 snapshot
 * and then removing the object. Other variation types use SanitaryVariationManager.BuildPreview,
 * scaled so the shorter side becomes 80 pixels. In both paths the drawing bitmap is converted to a
 * WPF ImageSource and then disposed. Null is returned when no 3D object or preview is produced.
 */
namespace WPFControls.Sanitary.ItemVariations
{
    using System;
    using System.Drawing;
    using Priteza.Datamodel.Architect.SanitaryObjects;
    using Priteza.Framework.Sanitary.Variation;
    using Priteza.Geom3D.Objects3d;
    using System.Windows.Media;
    using File = System.IO.File;
    using Path = System.IO.Path;
    using Priteza.Utils.WPF;
    using NineRays.Obfuscator;
    using NineRays.Priteza.UI.WPF;


    /// <summary>
    /// Provides access to sanitary object variation thumbnails.
    /// </summary>
    public static class ThumbnailManager
    {
        #region Public interface...
        /// <summary>
        /// Creates the variation thumbnail.
        /// </summary>
        /// <param name="variationItem">The variation item.</param>
        /// <param name="sanitaryObject"></param>
        /// <returns></returns>
        public static ImageSource CreateVariationThumbnail(ISanitaryVariationItem variationItem, ISanitary sanitaryObject)
        {
            // Only variationItem is checked; sanitaryObject is passed on as given.
            if (variationItem == null)
                throw new ArgumentNullException("variationItem");
            Bitmap preview;
            if (variationItem.VariationType == SanitaryVariationTypes.Material ||
                variationItem.VariationType == SanitaryVariationTypes.Sticker)
            {
                var bitmap = RenderPreviewPicture(variationItem, sanitaryObject);
                // The bitmap is converted before it is disposed, and imageSource keeps the result.
                ImageSource imageSource = bitmap == null ? null : bitmap.ToImageSource();
                if (bitmap != null)
                    bitmap.Dispose();
                return imageSource;
            }
            else
            {

                // Non-rendered types take the preview bitmap from SanitaryVariationManager.
                preview = SanitaryVariationManager.BuildPreview(variationItem, sanitaryObject);
                // The scaled copy is converted, and the full-size preview is disposed afterwards.
                ImageSource image = preview == null ? null : ScaleDownThumbnail(preview).ToImageSource();
                if (preview != null)
                    preview.Dispose();
                return image;
            }
        }
        #endregion

        #region Static Members...
        /// <summary>
        /// Snapshot size in pixels for the rendered material and sticker thumbnails.
        /// </summary>
        private const int m_defaultWidth = 100;
        private const int m_defaultHeight = 100;

        private static Bitmap ScaleDownThumbnail(Image image)
        {
            // The ratio scales the shorter side to 80 pixels, and results are truncated to int.
            // For example, 200×160 gives a ratio of 2 and a 100×80 result, while a smaller 40×60
            // image is enlarged to 80×120.
            var ratio = Math.Min(image.Width, image.Height) / 80.0;
            return new Bitmap(image, (int)(image.Width / ratio), (int)(image.Height / ratio));
        }

        /// <summary>
        /// Created on first access through Object3DViewer and kept for the lifetime of the process.
        /// </summary>
        private static NRViewer3D m_object3DViewer;

        private static NRViewer3D Object3DViewer
        {
            get
            {
                if (m_object3DViewer == null)
                {
                    // Draft quality with an 80×88 size.
                    var viewer3D = new NRViewer3D(false)
                    {
                        Quality = NRViewer3D.QualityType.Draft,
                        Size = new Size(80, 88)
                    };
                    m_object3DViewer = viewer3D;
                    // Eye tilt and pan are each π/8, which is 22.5 degrees.
                    m_object3DViewer.EyesTilt = Math.PI / 8;
                    m_object3DViewer.EyesPan = -Math.PI / 8;
                    // An alpha of 0 makes the white background transparent.
                    m_object3DViewer.BackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
                    var camera = m_object3DViewer.Camera;
                    // The camera is placed at the origin, tilted by −π/8 and panned by +π/8, then
                    // moved 1850 units backwards along its view direction before being assigned
                    // back to the viewer.
                    camera.Location = Priteza.Geom3D.Point3D.Zero;
                    camera.Tilt = camera.Tilt -Math.PI / 8;
                    camera.Pan = camera.Pan + Math.PI / 8;
                    camera.MoveForward(-1850);
                    m_object3DViewer.Camera.Assign(camera);
                }
                return m_object3DViewer;
            }
        }

        private static Bitmap RenderPreviewPicture(ISanitaryVariationItem variationItem, ISanitary sanitaryObject)
        {
            // An item without a 3D object yields no thumbnail.
            Object3D o = variationItem.GetObject3D(sanitaryObject);
            if (o == null)
                return null;
            // Each render adds its object to the shared viewer and removes it after the snapshot.
            Object3DViewer.Add(o);
            try
            {
                return Object3DViewer.Snapshot(m_defaultWidth, m_defaultHeight, 1, 1);
            }
            finally
            {
                // This runs in finally, so a snapshot that throws still leaves the shared viewer
                // without the object.
                Object3DViewer.Objects.Remove(o);
            }
        }
        #endregion

    }
}
