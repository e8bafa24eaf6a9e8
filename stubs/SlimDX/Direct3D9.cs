// Stand-in for SlimDX (SlimDX.Direct3D9 and D3DX): only the members that VeltaZa (017) calls.
// This machine has no Direct3D 9 renderer: creating a device throws Direct3D9Exception with
// ResultCode.NotAvailable, so no device-bound object can come into being.
using System;

namespace SlimDX.Direct3D9
{
    public class Direct3D9Exception : SlimDXException
    {
        public Direct3D9Exception(Result result)
            : base(result)
        {
        }

        public Direct3D9Exception(Result result, string message)
            : base(result, message)
        {
        }
    }

    public static class ResultCode
    {
        public static Result NotAvailable => new Result(unchecked((int)0x8876086A));
        public static Result DeviceLost => new Result(unchecked((int)0x88760868));
        public static Result OutOfVideoMemory => new Result(unchecked((int)0x8876017C));
        public static Result WasStillDrawing => new Result(unchecked((int)0x8876021C));
    }

    public class Direct3D : ComObject { }
    public class Device : ComObject { }
    public class Capabilities { }
    public struct DisplayMode { }
    public class Resource : ComObject { }
    public class BaseTexture : Resource { }
    public class Texture : BaseTexture { }
    public class CubeTexture : BaseTexture { }
    public class VolumeTexture : BaseTexture { }
    public class Surface : Resource { }
    public struct SurfaceDescription { }
    public class SwapChain : ComObject { }
    public class VertexBuffer : Resource { }
    public class IndexBuffer : Resource { }
    public class VertexDeclaration : ComObject { }
    public class VertexShader : ComObject { }
    public class PixelShader : ComObject { }
    public class Effect : ComObject { }
    public class EffectPool : ComObject { }
    public class EffectHandle { }
    public struct Macro { }
    public class Font : ComObject { }
    public class Sprite : ComObject { }
    public class Mesh : ComObject { }
    public class RenderToSurface : ComObject { }
    public class RenderToEnvironmentMap : ComObject { }
    public struct PassDescription { }
    public struct TechniqueDescription { }
    public struct ParameterDescription { }
    public struct IntersectInformation { }
    public struct Material { }
    public struct Light { }
    public struct Viewport { }
    public struct VertexElement { }
    public class PresentParameters { }
}
