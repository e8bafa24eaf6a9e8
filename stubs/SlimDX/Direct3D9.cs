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
        public static Result DeviceNotReset => new Result(unchecked((int)0x88760869));
        public static Result OutOfVideoMemory => new Result(unchecked((int)0x8876017C));
        public static Result WasStillDrawing => new Result(unchecked((int)0x8876021C));
    }

    /// <summary>The single place that reports the missing renderer.</summary>
    internal static class NoRenderer
    {
        internal static Direct3D9Exception Exception()
        {
            Result.SetLast(ResultCode.NotAvailable);
            return new Direct3D9Exception(ResultCode.NotAvailable, "Direct3D 9 is not available on this machine: no renderer, no adapter.");
        }
    }

    /// <summary>The Direct3D 9 object; on this machine it sees no adapter.</summary>
    public class Direct3D : ComObject
    {
        public int AdapterCount => 0;

        public bool CheckDeviceFormat(int adapter, DeviceType deviceType, Format adapterFormat, Usage usage, ResourceType resourceType, Format checkFormat)
        {
            return false;
        }

        public bool CheckDeviceMultisampleType(int adapter, DeviceType deviceType, Format surfaceFormat, bool windowed, MultisampleType multisampleType, out int qualityLevels)
        {
            qualityLevels = 0;
            return false;
        }

        public DisplayMode GetAdapterDisplayMode(int adapter)
        {
            throw NoRenderer.Exception();
        }
    }

    /// <summary>A Direct3D 9 device. Creating one fails here, so no instance ever exists.</summary>
    public class Device : ComObject
    {
        public Device(Direct3D direct3D, int adapter, DeviceType deviceType, IntPtr controlHandle, CreateFlags createFlags, params PresentParameters[] presentParameters)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public Direct3D Direct3D => throw NoRenderer.Exception();
        public Capabilities Capabilities => throw NoRenderer.Exception();
        public Surface DepthStencilSurface { get => throw NoRenderer.Exception(); set => throw NoRenderer.Exception(); }
        public Viewport Viewport { get => throw NoRenderer.Exception(); set => throw NoRenderer.Exception(); }
        public VertexShader VertexShader { get => throw NoRenderer.Exception(); set => throw NoRenderer.Exception(); }
        public PixelShader PixelShader { get => throw NoRenderer.Exception(); set => throw NoRenderer.Exception(); }
        public VertexFormat VertexFormat { get => throw NoRenderer.Exception(); set => throw NoRenderer.Exception(); }
        public VertexDeclaration VertexDeclaration { get => throw NoRenderer.Exception(); set => throw NoRenderer.Exception(); }
        public IndexBuffer Indices { get => throw NoRenderer.Exception(); set => throw NoRenderer.Exception(); }
        public Material Material { get => throw NoRenderer.Exception(); set => throw NoRenderer.Exception(); }

        public Result SetRenderState(RenderState state, int value) => throw NoRenderer.Exception();
        public Result SetRenderState(RenderState state, bool value) => throw NoRenderer.Exception();
        public Result SetRenderState(RenderState state, float value) => throw NoRenderer.Exception();
        public Result SetRenderState<T>(RenderState state, T value) where T : struct => throw NoRenderer.Exception();
        public int GetRenderState(RenderState state) => throw NoRenderer.Exception();
        public T GetRenderState<T>(RenderState state) where T : struct => throw NoRenderer.Exception();
        public Result SetSamplerState(int sampler, SamplerState type, int value) => throw NoRenderer.Exception();
        public Result SetSamplerState(int sampler, SamplerState type, float value) => throw NoRenderer.Exception();
        public Result SetSamplerState<T>(int sampler, SamplerState type, T value) where T : struct => throw NoRenderer.Exception();
        public int GetSamplerState(int sampler, SamplerState type) => throw NoRenderer.Exception();
        public T GetSamplerState<T>(int sampler, SamplerState type) where T : struct => throw NoRenderer.Exception();
        public Result SetTextureStageState(int stage, TextureStage type, int value) => throw NoRenderer.Exception();
        public Result SetTextureStageState(int stage, TextureStage type, float value) => throw NoRenderer.Exception();
        public Result SetTextureStageState<T>(int stage, TextureStage type, T value) where T : struct => throw NoRenderer.Exception();
        public int GetTextureStageState(int stage, TextureStage type) => throw NoRenderer.Exception();
        public T GetTextureStageState<T>(int stage, TextureStage type) where T : struct => throw NoRenderer.Exception();
        public Result SetTransform(TransformState state, Matrix value) => throw NoRenderer.Exception();
        public Matrix GetTransform(TransformState state) => throw NoRenderer.Exception();
        public Result SetTexture(int sampler, BaseTexture texture) => throw NoRenderer.Exception();
        public Result SetLight(int index, Light light) => throw NoRenderer.Exception();
        public Light GetLight(int index) => throw NoRenderer.Exception();
        public Result EnableLight(int index, bool enable) => throw NoRenderer.Exception();
        public Result SetClipPlane(int index, Plane plane) => throw NoRenderer.Exception();
        public Result SetRenderTarget(int index, Surface target) => throw NoRenderer.Exception();
        public Surface GetRenderTarget(int index) => throw NoRenderer.Exception();
        public Result GetRenderTargetData(Surface renderTarget, Surface destination) => throw NoRenderer.Exception();
        public Surface GetBackBuffer(int swapChain, int backBuffer) => throw NoRenderer.Exception();
        public SwapChain GetSwapChain(int swapChain) => throw NoRenderer.Exception();
        public Result StretchRectangle(Surface source, Surface destination, TextureFilter filter) => throw NoRenderer.Exception();
        public Result StretchRectangle(Surface source, System.Drawing.Rectangle sourceRectangle, Surface destination, System.Drawing.Rectangle destinationRectangle, TextureFilter filter) => throw NoRenderer.Exception();
        public Result ColorFill(Surface surface, Color4 color) => throw NoRenderer.Exception();
        public Result Clear(ClearFlags clearFlags, Color4 color, float zdepth, int stencil) => throw NoRenderer.Exception();
        public Result Clear(ClearFlags clearFlags, int color, float zdepth, int stencil) => throw NoRenderer.Exception();
        public Result SetStreamSource(int stream, VertexBuffer streamData, int offsetInBytes, int stride) => throw NoRenderer.Exception();
        public Result DrawPrimitives(PrimitiveType primitiveType, int startIndex, int primitiveCount) => throw NoRenderer.Exception();
        public Result DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertexIndex, int minimumVertexIndex, int numberOfVertices, int startIndex, int primitiveCount) => throw NoRenderer.Exception();
        public Result BeginScene() => throw NoRenderer.Exception();
        public Result EndScene() => throw NoRenderer.Exception();
        public Result Reset(params PresentParameters[] presentParameters) => throw NoRenderer.Exception();
        public Result TestCooperativeLevel() => throw NoRenderer.Exception();
        public Result EvictManagedResources() => throw NoRenderer.Exception();
    }

    public class Capabilities
    {
        public int AdapterOrdinal { get; }
        public DeviceType DeviceType { get; }
        public StencilCaps StencilCaps { get; }
        public TextureCaps TextureCaps { get; }
        public VertexProcessingCaps VertexProcessingCaps { get; }
        public int SimultaneousRTCount { get; }
        public int MaxPixelShader30InstructionSlots { get; }
        public int MaxAnisotropy { get; }
        public int MaxTextureWidth { get; }
        public int MaxTextureHeight { get; }
        public int MaxActiveLights { get; }
        public Version PixelShaderVersion { get; }
    }

    public struct DisplayMode
    {
        public Format Format { get; set; }
    }

    /// <summary>A device-bound resource.</summary>
    public class Resource : ComObject
    {
        internal Resource()
        {
        }

        public bool IsDefaultPool => throw NoRenderer.Exception();
    }

    public class BaseTexture : Resource
    {
        internal BaseTexture()
        {
        }

        public void GenerateMipSublevels() => throw NoRenderer.Exception();

        public static DataStream ToStream(BaseTexture texture, ImageFileFormat format) => throw NoRenderer.Exception();
    }

    public class Texture : BaseTexture
    {
        public Texture(Device device, int width, int height, int levelCount, Usage usage, Format format, Pool pool)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public static Texture FromStream(Device device, System.IO.Stream stream) => throw NoRenderer.Exception();

        public static Texture FromStream(Device device, System.IO.Stream stream, int width, int height, int levelCount, Usage usage, Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey) => throw NoRenderer.Exception();

        public static Texture FromStream(Device device, System.IO.Stream stream, int sizeInBytes, int width, int height, int levelCount, Usage usage, Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey) => throw NoRenderer.Exception();

        public static Result ComputeNormalMap(Texture texture, Texture sourceTexture, int flags, Channel channel, float amplitude) => throw NoRenderer.Exception();

        public Surface GetSurfaceLevel(int level) => throw NoRenderer.Exception();

        public SurfaceDescription GetLevelDescription(int level) => throw NoRenderer.Exception();

        public DataRectangle LockRectangle(int level, LockFlags flags) => throw NoRenderer.Exception();

        public Result UnlockRectangle(int level) => throw NoRenderer.Exception();
    }

    public class CubeTexture : BaseTexture
    {
        public CubeTexture(Device device, int edgeLength, int levelCount, Usage usage, Format format, Pool pool)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public static CubeTexture FromFile(Device device, string fileName) => throw NoRenderer.Exception();

        public static CubeTexture FromStream(Device device, System.IO.Stream stream) => throw NoRenderer.Exception();
    }

    public class VolumeTexture : BaseTexture
    {
        public VolumeTexture(Device device, int width, int height, int depth, int levelCount, Usage usage, Format format, Pool pool)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public DataBox LockBox(int level, LockFlags flags) => throw NoRenderer.Exception();

        public Result UnlockBox(int level) => throw NoRenderer.Exception();
    }

    /// <summary>A locked box of a volume: its row and slice pitches and the stream over its bytes.</summary>
    public class DataBox
    {
        public DataBox(int rowPitch, int slicePitch, DataStream data)
        {
            this.RowPitch = rowPitch;
            this.SlicePitch = slicePitch;
            this.Data = data;
        }

        public int RowPitch { get; }

        public int SlicePitch { get; }

        public DataStream Data { get; }
    }

    public class Surface : Resource
    {
        internal Surface()
        {
        }

        public SurfaceDescription Description => throw NoRenderer.Exception();

        public static Surface CreateRenderTarget(Device device, int width, int height, Format format, MultisampleType multisampleType, int multisampleQuality, bool lockable) => throw NoRenderer.Exception();

        public static Surface CreateDepthStencil(Device device, int width, int height, Format format, MultisampleType multisampleType, int multisampleQuality, bool discard) => throw NoRenderer.Exception();

        public static Surface CreateOffscreenPlain(Device device, int width, int height, Format format, Pool pool) => throw NoRenderer.Exception();

        public static Result FromSurface(Surface destination, Surface source, Filter filter, int colorKey) => throw NoRenderer.Exception();

        public DataRectangle LockRectangle(LockFlags flags) => throw NoRenderer.Exception();

        public Result UnlockRectangle() => throw NoRenderer.Exception();
    }

    public struct SurfaceDescription
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public Format Format { get; set; }
        public MultisampleType MultisampleType { get; set; }
    }

    public class SwapChain : ComObject
    {
        public SwapChain(Device device, PresentParameters presentParameters)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public Surface GetBackBuffer(int index) => throw NoRenderer.Exception();

        public Result Present(Present flags) => throw NoRenderer.Exception();
    }

    public class VertexBuffer : Resource
    {
        public VertexBuffer(Device device, int sizeInBytes, Usage usage, VertexFormat format, Pool pool)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public DataStream Lock(int offset, int size, LockFlags flags) => throw NoRenderer.Exception();

        public Result Unlock() => throw NoRenderer.Exception();
    }

    public class IndexBuffer : Resource
    {
        public IndexBuffer(Device device, int sizeInBytes, Usage usage, Pool pool, bool sixteenBit)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public DataStream Lock(int offset, int size, LockFlags flags) => throw NoRenderer.Exception();

        public Result Unlock() => throw NoRenderer.Exception();
    }

    public class VertexDeclaration : ComObject
    {
        public VertexDeclaration(Device device, VertexElement[] elements)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }
    }

    public class VertexShader : ComObject
    {
        internal VertexShader()
        {
        }
    }

    public class PixelShader : ComObject
    {
        internal PixelShader()
        {
        }
    }

    /// <summary>Options of Effect.Begin.</summary>
    [Flags]
    public enum FX
    {
        None = 0,
        DoNotSaveState = 1,
    }

    /// <summary>Supplies the files an effect includes; passed as null by VeltaZa.</summary>
    public interface Include
    {
    }

    public class Effect : ComObject
    {
        internal Effect()
        {
        }

        public static Effect FromString(Device device, string sourceData, Macro[] preprocessorDefines, Include includeFile, string skipConstants, ShaderFlags flags, EffectPool pool, out string compilationErrors) => throw NoRenderer.Exception();

        public static Effect FromMemory(Device device, byte[] memory, Macro[] preprocessorDefines, Include includeFile, string skipConstants, ShaderFlags flags, EffectPool pool, out string compilationErrors) => throw NoRenderer.Exception();

        public Device Device => throw NoRenderer.Exception();
        public EffectDescription Description => throw NoRenderer.Exception();
        public EffectHandle Technique { get => throw NoRenderer.Exception(); set => throw NoRenderer.Exception(); }

        public int Begin(FX flags) => throw NoRenderer.Exception();
        public Result BeginPass(int pass) => throw NoRenderer.Exception();
        public Result EndPass() => throw NoRenderer.Exception();
        public Result End() => throw NoRenderer.Exception();
        public Result OnLostDevice() => throw NoRenderer.Exception();
        public Result OnResetDevice() => throw NoRenderer.Exception();

        public EffectHandle GetTechnique(int index) => throw NoRenderer.Exception();
        public EffectHandle GetTechnique(string name) => throw NoRenderer.Exception();
        public TechniqueDescription GetTechniqueDescription(EffectHandle technique) => throw NoRenderer.Exception();
        public EffectHandle GetPass(EffectHandle technique, int index) => throw NoRenderer.Exception();
        public PassDescription GetPassDescription(EffectHandle pass) => throw NoRenderer.Exception();
        public EffectHandle GetParameter(EffectHandle parameter, string name) => throw NoRenderer.Exception();
        public EffectHandle GetParameter(EffectHandle parameter, int index) => throw NoRenderer.Exception();
        public EffectHandle GetParameterElement(EffectHandle parameter, int index) => throw NoRenderer.Exception();
        public ParameterDescription GetParameterDescription(EffectHandle parameter) => throw NoRenderer.Exception();
        public EffectHandle GetAnnotation(EffectHandle handle, string name) => throw NoRenderer.Exception();

        public string GetString(EffectHandle parameter) => throw NoRenderer.Exception();
        public Result SetString(EffectHandle parameter, string value) => throw NoRenderer.Exception();
        public BaseTexture GetTexture(EffectHandle parameter) => throw NoRenderer.Exception();
        public Result SetTexture(EffectHandle parameter, BaseTexture value) => throw NoRenderer.Exception();
        public T GetValue<T>(EffectHandle parameter) where T : struct => throw NoRenderer.Exception();
        public T[] GetValue<T>(EffectHandle parameter, int count) where T : struct => throw NoRenderer.Exception();
        public Result SetValue<T>(EffectHandle parameter, T value) where T : struct => throw NoRenderer.Exception();
        public Result SetValue<T>(EffectHandle parameter, T[] values) where T : struct => throw NoRenderer.Exception();
    }

    public class EffectPool : ComObject
    {
        public EffectPool()
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }
    }

    /// <summary>Names a technique, pass, parameter or annotation of an effect.</summary>
    public class EffectHandle : IDisposable
    {
        internal EffectHandle()
        {
        }

        public void Dispose()
        {
        }
    }

    public struct EffectDescription
    {
        public int Parameters { get; set; }
        public int Techniques { get; set; }
    }

    public struct TechniqueDescription
    {
        public string Name { get; set; }
        public int Passes { get; set; }
    }

    public struct PassDescription
    {
        public string Name { get; set; }
    }

    public struct ParameterDescription
    {
        public string Name { get; set; }
        public string Semantic { get; set; }
        public ParameterType Type { get; set; }
        public int Rows { get; set; }
        public int Columns { get; set; }
        public int Elements { get; set; }
        public int StructMembers { get; set; }
    }

    /// <summary>A preprocessor definition handed to the effect compiler.</summary>
    public struct Macro : IEquatable<Macro>
    {
        public string Name { get; set; }
        public string Definition { get; set; }

        public bool Equals(Macro other) => this.Name == other.Name && this.Definition == other.Definition;

        public override bool Equals(object obj) => obj is Macro other && this.Equals(other);

        public override int GetHashCode() => ((this.Name?.GetHashCode() ?? 0) * 397) ^ (this.Definition?.GetHashCode() ?? 0);

        public static bool operator ==(Macro left, Macro right) => left.Equals(right);

        public static bool operator !=(Macro left, Macro right) => !left.Equals(right);
    }

    public class Font : ComObject
    {
        public Font(Device device, System.Drawing.Font font)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public Font(Device device, int height, int width, FontWeight weight, int mipLevels, bool isItalic, CharacterSet characterSet, Precision precision, FontQuality quality, PitchAndFamily pitchAndFamily, string faceName)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public int DrawString(Sprite sprite, string text, System.Drawing.Rectangle rectangle, DrawTextFormat format, Color4 color) => throw NoRenderer.Exception();
        public int DrawString(Sprite sprite, string text, int x, int y, Color4 color) => throw NoRenderer.Exception();
        public Result OnLostDevice() => throw NoRenderer.Exception();
        public Result OnResetDevice() => throw NoRenderer.Exception();
    }

    public class Sprite : ComObject
    {
        public Sprite(Device device)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public Result Begin(SpriteFlags flags) => throw NoRenderer.Exception();
        public Result End() => throw NoRenderer.Exception();
        public Result OnLostDevice() => throw NoRenderer.Exception();
        public Result OnResetDevice() => throw NoRenderer.Exception();
    }

    public class Mesh : ComObject
    {
        public Mesh(Device device, int faceCount, int vertexCount, MeshFlags options, VertexElement[] vertexDeclaration)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public static Mesh FromStream(Device device, System.IO.Stream stream, MeshFlags flags) => throw NoRenderer.Exception();

        public static Mesh CreateText(Device device, System.Drawing.Font font, string text, float deviation, float extrusionDepth) => throw NoRenderer.Exception();

        public Device Device => throw NoRenderer.Exception();
        public MeshFlags CreationOptions => throw NoRenderer.Exception();
        public int BytesPerVertex => throw NoRenderer.Exception();
        public VertexBuffer VertexBuffer => throw NoRenderer.Exception();
        public IndexBuffer IndexBuffer => throw NoRenderer.Exception();

        public Mesh Clone(Device device, MeshFlags flags, VertexElement[] elements) => throw NoRenderer.Exception();
        public Mesh ComputeTangentFrame(int textureInSemantic, int textureInIndex, int partialOutSemanticU, int partialOutIndexU, int partialOutSemanticV, int partialOutIndexV, int normalOutSemantic, int normalOutIndex, TangentOptions options, float partialEdgeThreshold, float singularPointThreshold, float normalEdgeThreshold) => throw NoRenderer.Exception();
        public Result DrawSubset(int subset) => throw NoRenderer.Exception();
        public bool Intersects(Ray ray, out float distance, out int faceIndex, out IntersectInformation[] hits) => throw NoRenderer.Exception();
        public DataStream LockVertexBuffer(LockFlags flags) => throw NoRenderer.Exception();
        public Result UnlockVertexBuffer() => throw NoRenderer.Exception();
        public DataStream LockIndexBuffer(LockFlags flags) => throw NoRenderer.Exception();
        public Result UnlockIndexBuffer() => throw NoRenderer.Exception();
    }

    public class RenderToSurface : ComObject
    {
        public RenderToSurface(Device device, int width, int height, Format format, Format depthStencilFormat)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }
    }

    public class RenderToEnvironmentMap : ComObject
    {
        public RenderToEnvironmentMap(Device device, int size, int mipLevels, Format format, Format depthStencilFormat)
        {
            this.Dispose();
            throw NoRenderer.Exception();
        }

        public Result BeginCube(CubeTexture texture) => throw NoRenderer.Exception();
        public Result Face(CubeMapFace face, Filter mipFilter) => throw NoRenderer.Exception();
        public Result End(Filter mipFilter) => throw NoRenderer.Exception();
    }

    /// <summary>One hit of a ray on a mesh face, with its barycentric coordinates.</summary>
    public struct IntersectInformation
    {
        public int FaceIndex { get; set; }
        public float U { get; set; }
        public float V { get; set; }
        public float Distance { get; set; }
    }

    public struct Material
    {
        public Color4 Diffuse { get; set; }
        public Color4 Ambient { get; set; }
        public Color4 Specular { get; set; }
        public Color4 Emissive { get; set; }
        public float Power { get; set; }
    }

    public struct Light
    {
        public LightType Type { get; set; }
        public Color4 Diffuse { get; set; }
        public Color4 Specular { get; set; }
        public Color4 Ambient { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Direction { get; set; }
        public float Range { get; set; }
        public float Falloff { get; set; }
        public float Attenuation0 { get; set; }
        public float Attenuation1 { get; set; }
        public float Attenuation2 { get; set; }
        public float Theta { get; set; }
        public float Phi { get; set; }
    }

    public struct Viewport
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float MinZ { get; set; }
    }

    /// <summary>One element of a vertex declaration.</summary>
    public struct VertexElement
    {
        /// <summary>The element that ends every declaration (stream 0xFF, type Unused).</summary>
        public static readonly VertexElement VertexDeclarationEnd = new VertexElement(0xFF, 0, DeclarationType.Unused, DeclarationMethod.Default, DeclarationUsage.Position, 0);

        public VertexElement(short stream, short offset, DeclarationType type, DeclarationMethod method, DeclarationUsage usage, byte usageIndex)
        {
            this.Stream = stream;
            this.Offset = offset;
            this.Type = type;
            this.Method = method;
            this.Usage = usage;
            this.UsageIndex = usageIndex;
        }

        public short Stream { get; set; }
        public short Offset { get; set; }
        public DeclarationType Type { get; set; }
        public DeclarationMethod Method { get; set; }
        public DeclarationUsage Usage { get; set; }
        public byte UsageIndex { get; set; }
    }

    /// <summary>How a device or swap chain presents.</summary>
    public class PresentParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public Format BackBufferFormat { get; set; }
        public IntPtr DeviceWindowHandle { get; set; }
        public int BackBufferCount { get; set; }
        public bool Windowed { get; set; }
        public bool EnableAutoDepthStencil { get; set; }
        public Format AutoDepthStencilFormat { get; set; }
        public MultisampleType Multisample { get; set; }
        public int MultisampleQuality { get; set; }
        public PresentInterval PresentationInterval { get; set; }

        public PresentParameters Clone()
        {
            return (PresentParameters)this.MemberwiseClone();
        }
    }
}
