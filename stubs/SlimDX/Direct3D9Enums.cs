// Stand-in for SlimDX (SlimDX.Direct3D9 enumerations): only the members that VeltaZa (017) names.
// Nothing here reaches a driver; the values only need to be distinct (flags: distinct bits).
using System;

namespace SlimDX.Direct3D9
{
    /// <summary>
    /// Members after Unknown are numbered 1, 2, 3 and onward in the order written. SlimDX gives
    /// each format its Direct3D 9 code instead, so a numeric value from this enum means nothing to
    /// a real device or file.
    /// </summary>
    public enum Format
    {
        Unknown = 0,
        R8G8B8, A8R8G8B8, X8R8G8B8, R5G6B5, X1R5G5B5, A1R5G5B5, A4R4G4B4, R3G3B2, A8, A8R3G3B2,
        X4R4G4B4, A2B10G10R10, A8B8G8R8, X8B8G8R8, G16R16, A2R10G10B10, A16B16G16R16,
        D16Lockable, D32, D15S1, D24S8, D24X8, D24X4S4, D16, D32SingleLockable, D24SingleS8, D32Lockable,
        R16F, G16R16F, A16B16G16R16F, R32F, G32R32F, A32B32G32R32F,
        Dxt1, Dxt2, Dxt3, Dxt4, Dxt5,
    }

    /// <summary>The enum value of a counted type is its sample count (0, 2..16); NonMaskable is 1.</summary>
    public enum MultisampleType
    {
        None = 0,
        NonMaskable = 1,
    }

    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3, NullReference = 4 }

    [Flags]
    public enum CreateFlags
    {
        None = 0,
        SoftwareVertexProcessing = 0x20,
        HardwareVertexProcessing = 0x40,
        MixedVertexProcessing = 0x80,
        Multithreaded = 0x4,
        FpuPreserve = 0x2,
        PureDevice = 0x10,
    }

    [Flags]
    public enum Usage
    {
        None = 0,
        RenderTarget = 0x1,
        DepthStencil = 0x2,
        WriteOnly = 0x8,
        Dynamic = 0x200,
        AutoGenerateMipMap = 0x400,
    }

    public enum Pool { Default = 0, Managed = 1, SystemMemory = 2, Scratch = 3 }

    [Flags]
    public enum LockFlags { None = 0, ReadOnly = 0x10, NoSystemLock = 0x800, Discard = 0x2000 }

    [Flags]
    public enum ClearFlags { None = 0, Target = 1, ZBuffer = 2, Stencil = 4 }

    public enum ResourceType { Surface = 1, Volume = 2, Texture = 3, VolumeTexture = 4, CubeTexture = 5, VertexBuffer = 6, IndexBuffer = 7 }

    /// <summary>
    /// Render states are numbered from 0 in the order written, unlike SlimDX, where each member
    /// carries its Direct3D 9 code.
    /// </summary>
    public enum RenderState
    {
        ZEnable, FillMode, ShadeMode, ZWriteEnable, AlphaTestEnable, SourceBlend, DestinationBlend, CullMode,
        ZFunc, AlphaRef, AlphaFunc, AlphaBlendEnable, SpecularEnable, StencilEnable, StencilFail, StencilZFail,
        StencilPass, StencilFunc, StencilRef, StencilMask, Lighting, Ambient, ColorVertex, SpecularMaterialSource,
        ClipPlaneEnable, PointSize, PointSizeMin, PointSpriteEnable, PointScaleEnable, PointScaleA, PointScaleB,
        PointScaleC, MultisampleAntialias, ColorWriteEnable, SlopeScaleDepthBias, AntialiasedLineEnable, DepthBias,
    }

    /// <summary>
    /// Like RenderState, these members and the TextureStage members below count up from 0, not with
    /// the Direct3D 9 codes SlimDX uses.
    /// </summary>
    public enum SamplerState { AddressU, AddressV, AddressW, MagFilter, MinFilter, MipFilter, MaxAnisotropy }

    public enum TextureStage { ColorOperation, ColorArgument1, AlphaOperation, AlphaArgument1, TexCoordIndex, ColorArgument0, AlphaArgument0 }

    public enum TransformState { View = 2, Projection = 3, World = 256 }

    public enum TextureFilter { None = 0, Point = 1, Linear = 2, Anisotropic = 3 }

    public enum TextureAddress { Wrap = 1, Mirror = 2, Clamp = 3 }

    public enum TextureOperation { Disable = 1, SelectArg1 = 2, Modulate = 4, BlendTextureAlpha = 13, BlendCurrentAlpha = 16 }

    public enum TextureArgument { Current = 1, Texture = 2 }

    public enum FillMode { Point = 1, Wireframe = 2, Solid = 3 }

    public enum ShadeMode { Flat = 1, Gouraud = 2 }

    public enum Cull { None = 1, Clockwise = 2, Counterclockwise = 3 }

    public enum Compare { Never = 1, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }

    public enum Blend { Zero = 1, One, SourceColor, InverseSourceColor, SourceAlpha, InverseSourceAlpha }

    public enum StencilOperation { Keep = 1, Zero, Replace, IncrementSaturate, DecrementSaturate, Invert, Increment, Decrement }

    [Flags]
    public enum StencilCaps { Keep = 0x1, Zero = 0x2, Replace = 0x4, Increment = 0x40, Decrement = 0x80 }

    [Flags]
    public enum TextureCaps { Alpha = 0x4, CubeMap = 0x800 }

    [Flags]
    public enum VertexProcessingCaps { TextureGeneration = 0x1, TextureGenerationSphere = 0x100 }

    [Flags]
    public enum ColorWriteEnable { Red = 1, Green = 2, Blue = 4, Alpha = 8, All = 15 }

    public enum ColorSource { Material = 0, Color1 = 1, Color2 = 2 }

    public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3, TriangleList = 4, TriangleStrip = 5, TriangleFan = 6 }

    [Flags]
    public enum VertexFormat { None = 0, Position = 0x2, PositionRhw = 0x4, Normal = 0x10, Diffuse = 0x40, Texture1 = 0x100 }

    public enum DeclarationType { Float1 = 0, Float2, Float3, Float4, Color, Unused = 17 }

    public enum DeclarationMethod { Default = 0 }

    public enum DeclarationUsage { Position = 0, Normal = 3, TextureCoordinate = 5, Tangent = 6, Binormal = 7, Color = 10 }

    public enum LightType { Point = 1, Spot = 2, Directional = 3 }

    public enum CubeMapFace { PositiveX = 0, NegativeX, PositiveY, NegativeY, PositiveZ, NegativeZ }

    [Flags]
    public enum Channel { Red = 1, Blue = 2, Green = 4, Alpha = 8 }

    [Flags]
    public enum Filter { Default = -1, None = 1, Point = 2, Linear = 3 }

    public enum ImageFileFormat { Bmp = 0, Jpg = 1, Tga = 2, Png = 3, Dds = 4 }

    public enum ParameterType { Void = 0, Bool, Int, Float, String, Texture, Texture1D, Texture2D, Texture3D, TextureCube }

    [Flags]
    public enum ShaderFlags { None = 0 }

    [Flags]
    public enum MeshFlags { Use32Bit = 0x1, Managed = 0x220 }

    [Flags]
    public enum TangentOptions { None = 0 }

    [Flags]
    public enum Present { None = 0 }

    public enum PresentInterval { Default = 0, One = 1, Immediate = unchecked((int)0x80000000) }

    [Flags]
    public enum SpriteFlags { None = 0, AlphaBlend = 0x10, SortTexture = 0x40 }

    [Flags]
    public enum DrawTextFormat
    {
        Top = 0, Left = 0, Center = 0x1, Right = 0x2, Bottom = 0x8, WordBreak = 0x10, ExpandTabs = 0x40, NoClip = 0x100,
    }

    public enum FontWeight { Normal = 400, Bold = 700 }

    public enum CharacterSet { Default = 1 }

    public enum Precision { Default = 0, TrueType = 4 }

    public enum FontQuality { Default = 0, ClearTypeNatural = 6 }

    public enum PitchAndFamily { Default = 0 }
}
