// Stand-in for SharpDX.Direct3D9 (enumerations only): the members that the Direct3D 11 render system
// (007, Util) names. Format values are the D3DFORMAT codes.
namespace SharpDX.Direct3D9
{
    public enum Format
    {
        Unknown = 0,
        R8G8B8 = 20, A8R8G8B8 = 21, X8R8G8B8 = 22, R5G6B5 = 23, X1R5G5B5 = 24, A1R5G5B5 = 25,
        A4R4G4B4 = 26, R3G3B2 = 27, A8 = 28, A8R3G3B2 = 29, X4R4G4B4 = 30, A2B10G10R10 = 31,
        A8B8G8R8 = 32, X8B8G8R8 = 33, G16R16 = 34, A2R10G10B10 = 35, A16B16G16R16 = 36,
        D16Lockable = 70, D32 = 71, D15S1 = 73, D24S8 = 75, D24X8 = 77, D24X4S4 = 79, D16 = 80,
        D32SingleLockable = 82, D24SingleS8 = 83, D32Lockable = 84,
        R16F = 111, G16R16F = 112, A16B16G16R16F = 113, R32F = 114, G32R32F = 115, A32B32G32R32F = 116,
    }

    /// <summary>The value of a counted type is its sample count; NonMaskable is 1.</summary>
    public enum MultisampleType
    {
        None = 0,
        NonMaskable = 1,
    }

    public enum DeviceType
    {
        Hardware = 1,
        Reference = 2,
        Software = 3,
        NullReference = 4,
    }
}
