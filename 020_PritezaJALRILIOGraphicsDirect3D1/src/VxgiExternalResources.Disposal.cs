/*
 * Implements disposal for the partial resource class: the sealed public Dispose runs
 * Dispose(true), which calls DisposeGraphicsResources, and then suppresses finalization.
 */
using System;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
    internal unsafe partial class VxgiExternalResources : Direct3D11ExternalResources, IDisposable
    {
        protected virtual unsafe void Dispose(bool disposing)
        {
            // Resources are released only on the explicit disposing path; Dispose(false) does
            // nothing.
            if (disposing) { DisposeGraphicsResources(); }
        }
        public sealed override unsafe void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
