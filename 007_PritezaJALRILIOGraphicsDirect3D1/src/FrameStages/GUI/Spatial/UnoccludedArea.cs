/*
 * Pairs a mesh with a transform matrix; sequential layout keeps the fields in the declared order.
 */
using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Spatial
{
    [StructLayout(LayoutKind.Sequential)]
    public struct UnoccludedArea
    {
        public MeshResource Mesh;
        public Float4x4 Transform;
    }
}
