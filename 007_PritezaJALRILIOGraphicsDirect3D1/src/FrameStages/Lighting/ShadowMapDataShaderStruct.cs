using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    /// <summary>
    /// Two 64-byte matrices plus four floats make 144 bytes; dummyShadowMap pads the end to a
    /// 16-byte multiple.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ShadowMapDataShaderStruct
    {
        public Float4x4 lightViewProjMatrix;    //camera view space to light clip space
        public Float4x4 lightViewMatrix;
        public float lightNear; //ZNear of light
        public float lightFar; //ZFar of light
        public Float2 dummyShadowMap;
    };
}
