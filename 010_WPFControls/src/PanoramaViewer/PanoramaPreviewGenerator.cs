using System;
using System.Drawing;
using Priteza.Framework.Panorama;

namespace WPFControls.PanoramaViewer
{
    /// <summary>
    /// This class intended to generate preview image
    /// for panorama image. It uses <see cref="CubicPanoramaViewer"/>
    /// to generate preview based on initial panoramic image.
    /// </summary>
    public class PanoramaPreviewGenerator : IDisposable
    {
        /// <summary>
        /// Viewer to generate snapshot. 
        /// It's here just to use its interface for rotating etc.
        /// </summary>
        readonly CubicPanoramaViewer m_viewer;
        /// <summary>
        /// Initial panoramic image
        /// The idea is to create a preview with provided camera
        /// parameters.
        /// </summary>
        readonly PanoramaImagesSet m_imagesSet;

        /// <summary>
        /// The viewer is used off-screen only to render snapshots; no night set is loaded.
        /// </summary>
        public PanoramaPreviewGenerator( PanoramaImagesSet imagesSet )
        {
            m_viewer = new CubicPanoramaViewer();
            m_imagesSet = imagesSet;
            m_viewer.SetImages( m_imagesSet, null );
        }

        /// <summary>
        /// This method is intended to provide preview image.
        /// </summary>
        public Bitmap GeneratePreview( PreviewParameters paramerters, int width, int height )
        {
            if ( m_imagesSet == null )
            {
                throw new ApplicationException( "Images set is not initialized" );
            }
            if ( width <= 0 )
            {
                throw new ArgumentException( "The width of preview image should be greater then zero." );
            }
            if ( height <= 0 )
            {
                throw new ArgumentException( "The height of preview image should be greater then zero." );
            }
            Bitmap res = new Bitmap( width, height );

            // Snapshot height is height / Ratio, e.g. 200 / 0.5 = 400. A Ratio below 1 gives
            // vertical room to crop from.
            int snapshotWidth = width;
            // Calculate snapshot height - it should be enough
            // to provide Ratio
            int snapshotHeight = ( int ) ( height / paramerters.Ratio );

            m_viewer.CameraFov = paramerters.FOV;
            m_viewer.CameraTilt = 0;
            // Tilt is always level; only pan and field of view come from the parameters.
            m_viewer.CameraPan = paramerters.PanShift;
            m_viewer.ClampPhiAndDelta();
            m_viewer.UpdateCameraTransform();

            using ( Bitmap snapshot = m_viewer.Snapshot( snapshotWidth, snapshotHeight ) )
            {
                // HorizonShift of -1 to 1 selects the crop from top to bottom; with a 400 px
                // snapshot and 200 px output, 0 gives an offset of 100.
                int verticalHeadShift = ( int ) ( ( snapshotHeight - height ) * ( ( paramerters.HorizonShift + 1f ) / 2f ) );
                Rectangle targetRect = new Rectangle( 0, verticalHeadShift, width, height );

                using ( Graphics g = Graphics.FromImage( res ) )
                {
                    // Copies the width × height band starting at verticalHeadShift into the
                    // result.
                    g.DrawImage( snapshot, 0, 0, targetRect, GraphicsUnit.Pixel );
                }
            }

            return res;
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the images set passed to the constructor; the caller must not use it
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            m_imagesSet.Dispose();
        }

        #endregion
    }
}
