/*
 * Bit flags combined with bitwise OR. Each of the 22 non-None members is a distinct power of two,
 * from 0x1 up to 0x200000. For example, DiffuseMap | NormalMap | AlphaTest is 0x23. The five
 * shadow levels are separate bits, so nothing here stops more than one from being set at once.
 */
using System;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    [Flags]
    public enum ShaderFeatures
    {
        None                    = 0x0,
        DiffuseMap              = 0x0001,
        NormalMap               = 0x0002,
        Parallax                = 0x0004,
        ReflectionMap           = 0x0008,
        GlossinessMap           = 0x0010,
        AlphaTest               = 0x0020,
        Displacement            = 0x0040,
        PlaneReflection         = 0x0080,
        CubeReflectionMap       = 0x0100,
        Instancing              = 0x0200,
        SpecRT                  = 0x0400,
        ClipPlaneTest           = 0x0800,
        OutputReflDofDist       = 0x1000,
        CamPos                  = 0x2000,
        Velocity                = 0x4000,
        IES                     = 0x8000,
        OutputNormal            = 0x10000,
        ShadowsHard             = 0x20000,
        ShadowsLQ               = 0x40000,
        ShadowsMQ               = 0x80000,
        ShadowsHQ               = 0x100000,
        ShadowsUltraHQ          = 0x200000,
    }
}
