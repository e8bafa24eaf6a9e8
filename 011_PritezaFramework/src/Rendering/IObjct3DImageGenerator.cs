/*
 * Renders an Object3D into a file of a given size through two start methods, one of them named for
 * a separate thread. It raises Preview and Progress events, can be stopped, and can show its
 * render settings.
 */
using System;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Rendering
{
    public interface IObjct3DImageGenerator
    {
        event EventHandler<ReportRenderingPrevewEventArgs> Preview;
        event EventHandler<RenderTaskProgressChangedEventArgs> Progress;

        void StartRenderInSeparateThread(Object3D object3D, System.Drawing.Size size, string filename);

        void StartRender(Object3D object3D, System.Drawing.Size size, string filename);
        void StopRender();

        void ShowRednderSettings();
    }
}
