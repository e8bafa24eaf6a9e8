/*
 * Represents one variant of a panorama: a preview stream, a day face set, an optional night face
 * set and optional strip previews, with a descriptor that records their stream lengths. The face
 * sets can only be assigned from outside; readers get clones through GetImages and GetNightImages,
 * so they can consume and rewind their copies without moving the stored streams. UpdateDescriptor
 * writes the lengths of every present stream, in a fixed order, into Descriptor, and
 * GeneratePanoramaPreview calls it after it adds a strip preview. Descriptor must be assigned
 * before either of these runs.
 */
namespace Priteza.Framework.Panorama
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.IO.Compression;
    using Priteza.Framework.Util;
    using GalmeRel;
    using System.Drawing.Imaging;
    using System.Security.Cryptography;
    using Newtonsoft.Json;
    using System.Xml.Serialization;
    using Priteza.Framework.Panorama.Rendering;

    public class PanoramaVariation : IDisposable
    {
        #region Properties

        /// <summary>
        /// Each face is drawn as a 256-pixel square, so a strip preview is 1536 by 256 pixels.
        /// </summary>
        private const int PreviewSideSize = 256;
        private const int PreviewQuality = 50;

        public Priteza.Framework.Util.IClonableReadOnlyStream<Stream> Preview;

        /// <summary>
        /// Backing field of Images; the class reads it directly instead of through the private
        /// getter.
        /// </summary>
        PanoramaImagesSet fv576Zfv576Z;

        public PanoramaImagesSet Images
        {
            private get { return fv576Zfv576Z; }
            set { fv576Zfv576Z = value; }
        }

        /// <summary>
        /// Returns a new clone on each call, so the caller owns it; a stereo set clones as a stereo
        /// set.
        /// </summary>
        public PanoramaImagesSet GetImages()
        {
            return fv576Zfv576Z.Clone();
        }

        /// <summary>
        /// Night face set; null means the variation has no night variant.
        /// </summary>
        private PanoramaImagesSet gul;

        public PanoramaImagesSet NightImages
        {
            private get { return gul; }
            set { gul = value; }
        }

        public PanoramaImagesSet GetNightImages()
        {
            if (gul == null) return null;
            return gul.Clone();
        }

        public PanoramaVariationDescriptor Descriptor { get; set; }
        public Priteza.Framework.Util.IClonableReadOnlyStream<Stream> PanoramaPreview;
        public Priteza.Framework.Util.IClonableReadOnlyStream<Stream> PanoramaNightPreview;
        public string Name { get; set; }
        public bool VrStereo { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Preview and Images must be set; the night strip preview is disposed only when night
        /// images exist.
        /// </summary>
        public void Dispose()
        {
            Preview.Dispose();
            Images.Dispose();

            if (PanoramaPreview != null)
                PanoramaPreview.Dispose();

            if (NightImages != null)
            {
                NightImages.Dispose();

                if (PanoramaNightPreview != null)
                    PanoramaNightPreview.Dispose();
            }
        }

        /// <summary>
        /// Order is preview, day faces (6, or 12 for stereo), day strip preview if present, night
        /// faces, then night strip preview if present; for example, a mono day-only variation with
        /// a strip preview gives 1 + 6 + 1 = 8 entries.
        /// </summary>
        public void UpdateDescriptor()
        {
            List<int> imagesLengths = new List<int>();
            imagesLengths.Add((int)Preview.AsIoStream.Length);
            imagesLengths.AddRange(fv576Zfv576Z.GetImagesLength());

            if (PanoramaPreview != null)
            {
                imagesLengths.Add((int)PanoramaPreview.AsIoStream.Length);
            }

            if (gul != null)
            {
                imagesLengths.AddRange(gul.GetImagesLength());

                if (PanoramaNightPreview != null)
                {
                    imagesLengths.Add((int)PanoramaNightPreview.AsIoStream.Length);
                }
            }

            this.Descriptor.ImagesLengths = imagesLengths;
        }

        /// <summary>
        /// Pravi preview u kome su svih sest strana panorame poredjane jedna do druge.
        /// </summary>
        public void GeneratePanoramaPreview(bool day)
        {
            // Works on a clone so the stored streams keep their positions; when day is false,
            // night images must be set.
            PanoramaImagesSet images = day ? this.GetImages() : this.GetNightImages();

            Bitmap preview = new Bitmap(PreviewSideSize * 6, PreviewSideSize);
            Graphics graph = Graphics.FromImage(preview);

            // The strip runs left, front, right, back, top, bottom, unlike the storage order; each
            // face is scaled into its square at x = 256 times its slot, and a stereo set
            // contributes only its left-eye faces.
            using (var image = new Bitmap(images.Left.AsIoStream))
            {
                graph.DrawImage(image, 0, 0, PreviewSideSize, PreviewSideSize);
            }

            using (var image = new Bitmap(images.Front.AsIoStream))
            {
                graph.DrawImage(image, PreviewSideSize, 0, PreviewSideSize, PreviewSideSize);
            }

            using (var image = new Bitmap(images.Right.AsIoStream))
            {
                graph.DrawImage(image, PreviewSideSize * 2, 0, PreviewSideSize, PreviewSideSize);
            }

            using (var image = new Bitmap(images.Back.AsIoStream))
            {
                graph.DrawImage(image, PreviewSideSize * 3, 0, PreviewSideSize, PreviewSideSize);
            }

            using (var image = new Bitmap(images.Top.AsIoStream))
            {
                graph.DrawImage(image, PreviewSideSize * 4, 0, PreviewSideSize, PreviewSideSize);
            }

            using (var image = new Bitmap(images.Bottom.AsIoStream))
            {
                graph.DrawImage(image, PreviewSideSize * 5, 0, PreviewSideSize, PreviewSideSize);
            }

            // The graphics object is released before the bitmap is encoded.
            graph.Dispose();

            if (day)
            {
                PanoramaPreview = PanoramaFile.ClonableReadOnlyStreamFromImage(preview, PreviewQuality);
            }
            else
            {
                PanoramaNightPreview = PanoramaFile.ClonableReadOnlyStreamFromImage(preview, PreviewQuality);
            }
            preview.Dispose();

            // The lengths are rebuilt because a strip preview was added or replaced.
            UpdateDescriptor();
        }

        #endregion
    }
}
