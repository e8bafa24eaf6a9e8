// Stand-in for SlimDX (SlimDX.DXGI and SlimDX.Direct3D10 enumerations): only the members that
// VeltaZa (017) names; 017 converts Direct3D 9 formats and device types to and from these.
namespace SlimDX.DXGI
{
    public enum Format
    {
        Unknown = 0,
        R32G32B32A32_Typeless, R32G32B32A32_Float, R32G32B32A32_UInt, R32G32B32A32_SInt,
        R32G32B32_Typeless, R32G32B32_Float, R32G32B32_UInt, R32G32B32_SInt,
        R16G16B16A16_Typeless, R16G16B16A16_Float, R16G16B16A16_UNorm, R16G16B16A16_UInt, R16G16B16A16_SNorm, R16G16B16A16_SInt,
        R32G32_Float,
        R10G10B10A2_Typeless, R10G10B10A2_UNorm, R10G10B10A2_UInt,
        R8G8B8A8_Typeless, R8G8B8A8_UNorm, R8G8B8A8_UNorm_SRGB, R8G8B8A8_UInt, R8G8B8A8_SNorm, R8G8B8A8_SInt,
        R16G16_Float, R16G16_UNorm,
        D32_Float, R32_Float, D24_UNorm_S8_UInt, R16_Float, D16_UNorm, A8_UNorm,
        B5G6R5_UNorm, B5G5R5A1_UNorm, B8G8R8A8_UNorm,
    }
}

namespace SlimDX.Direct3D10
{
    public enum DriverType { Hardware = 0, Reference = 1, Null = 2, Software = 3 }
}
