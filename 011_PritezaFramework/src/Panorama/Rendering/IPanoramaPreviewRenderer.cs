using System;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D;

namespace Priteza.Framework.Panorama.Rendering
{
    /// <summary>
    /// Renders a cube preview in pieces. Listen to PreviewPieceReady for each piece, and treat
    /// RenderingCompleted as the end of the run.
    /// </summary>
    public interface IPanoramaPreviewRenderer
    {
        /// <summary>
        /// An event for notifying the viewer, each time, that a new preview piece is ready and waiting to be used. 
        /// </summary>
        event EventHandler<PreviewReadyEventArgs> PreviewPieceReady; 

        /// <summary>
        /// An event for notifying the viewing entity, that the rendering is completed. The target may use this notice to stop
        /// communicating with this interface.
        /// </summary>
        event EventHandler RenderingCompleted;

        /// <summary>
        /// Starts the rendering of all 6 faces of the cube simultaneously.
        /// </summary>
        /// <param name="level">The level with everything that should be rendered.</param>
        /// <param name="camera">Allows to define the camera position and view.</param>
        /// <param name="imageSize">The requested size of the preview.</param>
        /// <param name="beginInvoke">In some views, the termination related to actual OpenGL operations is not permitted (for example, when called from the rendering thread). That is why a special callback exists, that allows to use Control.BeginInvoke from the UI thread in this case.</param>
        void StartRendering(Level level, Camera camera, Size imageSize, IBeginInvoke beginInvoke);

        /// <summary>
        /// Asks the object, to stop the rendering in progress. May occur asynchronously, or may be called, for example, on the destructor only.
        /// </summary>
        void StopRendering();
    }
}
