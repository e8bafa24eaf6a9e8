// Stand-in for SlimDX (SlimDX.Direct3D9 and D3DX): only the members that VeltaZa (017) calls.
// This machine has no Direct3D 9 renderer: the device is a plain one that lets the engine run. It
// keeps the states and resources it is handed (buffers, textures and surfaces hold their bytes);
// clearing, drawing and presenting draw nothing, and effects compile to nothing: of an effect's text
// only its techniques, passes and their annotations are read.
using System;

namespace SlimDX.Direct3D9
{
    /// <summary>
    /// A Device keeps render, sampler and texture-stage states, transforms, lights and render
    /// targets in dictionaries keyed by state and index; each getter gives the stored value or a
    /// zero, identity or back-buffer default. Reset takes the first PresentParameters, or a fresh
    /// one, and builds a swap chain whose single back buffer is at least 1x1. It also clears the
    /// render targets and sizes the viewport to match. Surfaces, volumes and buffers own byte
    /// arrays sized from Plain.BytesPerPixel, and every lock hands out a DataStream over that same
    /// array, so written bytes stay without an unlock. Effects come from EffectSource, whose
    /// technique and pass nodes and annotation values EffectHandle wraps.
    /// </summary>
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

    /// <summary>The result of a call the plain device accepts.</summary>
    internal static class Plain
    {
        internal static Result Ok => new Result(0);

        /// <summary>Bytes of one pixel of a format (block-compressed formats: rounded up to a whole byte).</summary>
        internal static int BytesPerPixel(Format format)
        {
            switch (format)
            {
                case Format.A8: case Format.R3G3B2: case Format.Dxt1: case Format.Dxt2: case Format.Dxt3: case Format.Dxt4: case Format.Dxt5:
                    return 1;
                case Format.R5G6B5: case Format.X1R5G5B5: case Format.A1R5G5B5: case Format.A4R4G4B4: case Format.A8R3G3B2: case Format.X4R4G4B4:
                case Format.D16Lockable: case Format.D15S1: case Format.D16: case Format.R16F:
                    return 2;
                case Format.R8G8B8:
                    return 3;
                case Format.A16B16G16R16: case Format.A16B16G16R16F: case Format.G32R32F:
                    return 8;
                case Format.A32B32G32R32F:
                    return 16;
                default:
                    return 4;
            }
        }
    }

    /// <summary>The Direct3D 9 object: it sees one plain adapter, which takes every format.</summary>
    public class Direct3D : ComObject
    {
        public int AdapterCount => 1;

        public bool CheckDeviceFormat(int adapter, DeviceType deviceType, Format adapterFormat, Usage usage, ResourceType resourceType, Format checkFormat)
        {
            return true;
        }

        public bool CheckDeviceMultisampleType(int adapter, DeviceType deviceType, Format surfaceFormat, bool windowed, MultisampleType multisampleType, out int qualityLevels)
        {
            qualityLevels = 1;
            return multisampleType == MultisampleType.None || multisampleType == MultisampleType.NonMaskable;
        }

        public DisplayMode GetAdapterDisplayMode(int adapter)
        {
            return new DisplayMode { Format = Format.X8R8G8B8 };
        }
    }

    /// <summary>
    /// A Direct3D 9 device with nothing behind it: it keeps the states, transforms, lights, targets
    /// and resources it is handed and gives them back; clearing, drawing and presenting draw nothing.
    /// </summary>
    public class Device : ComObject
    {
        private readonly System.Collections.Generic.Dictionary<RenderState, object> m_renderStates = new System.Collections.Generic.Dictionary<RenderState, object>();
        private readonly System.Collections.Generic.Dictionary<(int, SamplerState), object> m_samplerStates = new System.Collections.Generic.Dictionary<(int, SamplerState), object>();
        private readonly System.Collections.Generic.Dictionary<(int, TextureStage), object> m_textureStageStates = new System.Collections.Generic.Dictionary<(int, TextureStage), object>();
        private readonly System.Collections.Generic.Dictionary<TransformState, Matrix> m_transforms = new System.Collections.Generic.Dictionary<TransformState, Matrix>();
        private readonly System.Collections.Generic.Dictionary<int, Light> m_lights = new System.Collections.Generic.Dictionary<int, Light>();
        private readonly System.Collections.Generic.Dictionary<int, Surface> m_renderTargets = new System.Collections.Generic.Dictionary<int, Surface>();
        private PresentParameters m_presentParameters;
        private SwapChain m_swapChain;

        public Device(Direct3D direct3D, int adapter, DeviceType deviceType, IntPtr controlHandle, CreateFlags createFlags, params PresentParameters[] presentParameters)
        {
            this.Direct3D = direct3D;
            this.Capabilities = new Capabilities(adapter, deviceType);
            this.Reset(presentParameters);
        }

        public Direct3D Direct3D { get; }
        public Capabilities Capabilities { get; }
        public Surface DepthStencilSurface { get; set; }
        public Viewport Viewport { get; set; }
        public VertexShader VertexShader { get; set; }
        public PixelShader PixelShader { get; set; }
        public VertexFormat VertexFormat { get; set; }
        public VertexDeclaration VertexDeclaration { get; set; }
        public IndexBuffer Indices { get; set; }
        public Material Material { get; set; }

        public Result SetRenderState(RenderState state, int value) { m_renderStates[state] = value; return Plain.Ok; }
        public Result SetRenderState(RenderState state, bool value) { m_renderStates[state] = value ? 1 : 0; return Plain.Ok; }
        public Result SetRenderState(RenderState state, float value) { m_renderStates[state] = value; return Plain.Ok; }
        public Result SetRenderState<T>(RenderState state, T value) where T : struct { m_renderStates[state] = value; return Plain.Ok; }
        /// <summary>
        /// A state never set reads as 0 here, whereas Direct3D starts every render state at its own
        /// default, such as counter-clockwise culling.
        /// </summary>
        public int GetRenderState(RenderState state) => m_renderStates.TryGetValue(state, out object value) ? Convert.ToInt32(value) : 0;
        public T GetRenderState<T>(RenderState state) where T : struct => m_renderStates.TryGetValue(state, out object value) ? (T)value : default(T);
        public Result SetSamplerState(int sampler, SamplerState type, int value) { m_samplerStates[(sampler, type)] = value; return Plain.Ok; }
        public Result SetSamplerState(int sampler, SamplerState type, float value) { m_samplerStates[(sampler, type)] = value; return Plain.Ok; }
        public Result SetSamplerState<T>(int sampler, SamplerState type, T value) where T : struct { m_samplerStates[(sampler, type)] = value; return Plain.Ok; }
        public int GetSamplerState(int sampler, SamplerState type) => m_samplerStates.TryGetValue((sampler, type), out object value) ? Convert.ToInt32(value) : 0;
        public T GetSamplerState<T>(int sampler, SamplerState type) where T : struct => m_samplerStates.TryGetValue((sampler, type), out object value) ? (T)value : default(T);
        public Result SetTextureStageState(int stage, TextureStage type, int value) { m_textureStageStates[(stage, type)] = value; return Plain.Ok; }
        public Result SetTextureStageState(int stage, TextureStage type, float value) { m_textureStageStates[(stage, type)] = value; return Plain.Ok; }
        public Result SetTextureStageState<T>(int stage, TextureStage type, T value) where T : struct { m_textureStageStates[(stage, type)] = value; return Plain.Ok; }
        public int GetTextureStageState(int stage, TextureStage type) => m_textureStageStates.TryGetValue((stage, type), out object value) ? Convert.ToInt32(value) : 0;
        public T GetTextureStageState<T>(int stage, TextureStage type) where T : struct => m_textureStageStates.TryGetValue((stage, type), out object value) ? (T)value : default(T);
        public Result SetTransform(TransformState state, Matrix value) { m_transforms[state] = value; return Plain.Ok; }
        public Matrix GetTransform(TransformState state) => m_transforms.TryGetValue(state, out Matrix value) ? value : Matrix.Identity;
        public Result SetTexture(int sampler, BaseTexture texture) => Plain.Ok;
        public Result SetLight(int index, Light light) { m_lights[index] = light; return Plain.Ok; }
        public Light GetLight(int index) => m_lights.TryGetValue(index, out Light value) ? value : default(Light);
        public Result EnableLight(int index, bool enable) => Plain.Ok;
        public Result SetClipPlane(int index, Plane plane) => Plain.Ok;
        public Result SetRenderTarget(int index, Surface target) { m_renderTargets[index] = target; return Plain.Ok; }
        public Surface GetRenderTarget(int index) => m_renderTargets.TryGetValue(index, out Surface value) ? value : index == 0 ? GetBackBuffer(0, 0) : null;
        /// <summary>
        /// Raw bytes are copied as far as both surfaces reach, whatever their sizes and formats;
        /// Direct3D fails the call unless the two match in size and format.
        /// </summary>
        public Result GetRenderTargetData(Surface renderTarget, Surface destination) => Surface.Copy(renderTarget, destination);
        /// <summary>
        /// Both indices are ignored, so every back buffer of every swap chain is the one surface.
        /// Direct3D gives separate buffers when BackBufferCount is above one.
        /// </summary>
        public Surface GetBackBuffer(int swapChain, int backBuffer) => m_swapChain.GetBackBuffer(backBuffer);
        public SwapChain GetSwapChain(int swapChain) => m_swapChain;
        public Result StretchRectangle(Surface source, Surface destination, TextureFilter filter) => Plain.Ok;
        public Result StretchRectangle(Surface source, System.Drawing.Rectangle sourceRectangle, Surface destination, System.Drawing.Rectangle destinationRectangle, TextureFilter filter) => Plain.Ok;
        public Result ColorFill(Surface surface, Color4 color) => Plain.Ok;
        public Result Clear(ClearFlags clearFlags, Color4 color, float zdepth, int stencil) => Plain.Ok;
        public Result Clear(ClearFlags clearFlags, int color, float zdepth, int stencil) => Plain.Ok;
        public Result SetStreamSource(int stream, VertexBuffer streamData, int offsetInBytes, int stride) => Plain.Ok;
        public Result DrawPrimitives(PrimitiveType primitiveType, int startIndex, int primitiveCount) => Plain.Ok;
        public Result DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertexIndex, int minimumVertexIndex, int numberOfVertices, int startIndex, int primitiveCount) => Plain.Ok;
        public Result BeginScene() => Plain.Ok;
        public Result EndScene() => Plain.Ok;

        /// <summary>
        /// Reset here keeps render, sampler and texture-stage states, transforms and lights, and it
        /// accepts live default-pool resources. Direct3D loses all device state on Reset and fails
        /// it while default-pool resources are still held.
        /// </summary>
        public Result Reset(params PresentParameters[] presentParameters)
        {
            m_presentParameters = presentParameters != null && presentParameters.Length > 0 ? presentParameters[0] : new PresentParameters();
            m_swapChain = new SwapChain(this, m_presentParameters);
            m_renderTargets.Clear();
            this.Viewport = new Viewport { Width = Math.Max(1, m_presentParameters.BackBufferWidth), Height = Math.Max(1, m_presentParameters.BackBufferHeight) };
            return Plain.Ok;
        }

        /// <summary>
        /// Always Ok: the device is never lost here, whereas Direct3D reports DeviceLost or
        /// DeviceNotReset after losing the device.
        /// </summary>
        public Result TestCooperativeLevel() => Plain.Ok;
        public Result EvictManagedResources() => Plain.Ok;
    }

    /// <summary>What the plain device reports: a shader model 3 device that has every capability flag.</summary>
    public class Capabilities
    {
        internal Capabilities(int adapterOrdinal, DeviceType deviceType)
        {
            this.AdapterOrdinal = adapterOrdinal;
            this.DeviceType = deviceType;
        }

        public int AdapterOrdinal { get; }
        public DeviceType DeviceType { get; }
        public StencilCaps StencilCaps => (StencilCaps)(-1);
        public TextureCaps TextureCaps => (TextureCaps)(-1);
        public VertexProcessingCaps VertexProcessingCaps => (VertexProcessingCaps)(-1);
        public int SimultaneousRTCount => 4;
        public int MaxPixelShader30InstructionSlots => 32768;
        public int MaxAnisotropy => 16;
        public int MaxTextureWidth => 8192;
        public int MaxTextureHeight => 8192;
        public int MaxActiveLights => 8;
        public Version PixelShaderVersion => new Version(3, 0);
    }

    public struct DisplayMode
    {
        public Format Format { get; set; }
    }

    /// <summary>A device-bound resource of the plain device: its bytes live in memory.</summary>
    public class Resource : ComObject
    {
        internal Resource()
        {
        }

        internal Pool Pool { get; set; }

        public bool IsDefaultPool => this.Pool == Pool.Default;
    }

    public class BaseTexture : Resource
    {
        internal BaseTexture()
        {
        }

        /// <summary>
        /// No lower mip level is filled here; Direct3D builds them from the top level.
        /// </summary>
        public void GenerateMipSublevels()
        {
        }

        /// <summary>The first level's bytes as they are held (no image file encoding).</summary>
        public static DataStream ToStream(BaseTexture texture, ImageFileFormat format)
        {
            Surface level = (texture as Texture)?.GetSurfaceLevel(0);
            return new DataStream(level != null ? (byte[])level.Bytes.Clone() : new byte[0]);
        }
    }

    public class Texture : BaseTexture
    {
        private readonly Surface[] m_levels;

        public Texture(Device device, int width, int height, int levelCount, Usage usage, Format format, Pool pool)
        {
            this.Pool = pool;
            // A levelCount of 0 gives one level here, whereas Direct3D makes the full chain down
            // to 1x1, so 256x64 would get 9 levels.
            int count = levelCount > 0 ? levelCount : 1;
            m_levels = new Surface[count];
            for (int i = 0; i < count; i++)
            {
                m_levels[i] = new Surface(Math.Max(1, width >> i), Math.Max(1, height >> i), format, pool);
            }
        }

        /// <summary>A texture read from an image stream: its size is the image's, its bytes the stream's.</summary>
        public static Texture FromStream(Device device, System.IO.Stream stream) => FromStream(device, stream, 0, 0, 0, 1, Usage.None, Format.A8R8G8B8, Pool.Managed, Filter.None, Filter.None, 0);

        public static Texture FromStream(Device device, System.IO.Stream stream, int width, int height, int levelCount, Usage usage, Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey) => FromStream(device, stream, 0, width, height, levelCount, usage, format, pool, filter, mipFilter, colorKey);

        public static Texture FromStream(Device device, System.IO.Stream stream, int sizeInBytes, int width, int height, int levelCount, Usage usage, Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey)
        {
            // Only the image's size is read, through System.Drawing, so a DDS stream throws here.
            // The levels start as zero bytes, and sizeInBytes, the filters and the color key are
            // ignored. D3DX loads the pixels, DDS included.
            if (width <= 0 || height <= 0)
            {
                using (var image = System.Drawing.Image.FromStream(stream))
                {
                    width = width > 0 ? width : image.Width;
                    height = height > 0 ? height : image.Height;
                }
            }
            return new Texture(device, width, height, levelCount, usage, format == Format.Unknown ? Format.A8R8G8B8 : format, pool);
        }

        /// <summary>
        /// Nothing is written into the target texture here; D3DX fills it with normals computed
        /// from the source's heights.
        /// </summary>
        public static Result ComputeNormalMap(Texture texture, Texture sourceTexture, int flags, Channel channel, float amplitude) => Plain.Ok;

        public Surface GetSurfaceLevel(int level) => m_levels[level];

        public SurfaceDescription GetLevelDescription(int level) => m_levels[level].Description;

        public DataRectangle LockRectangle(int level, LockFlags flags) => m_levels[level].LockRectangle(flags);

        public Result UnlockRectangle(int level) => Plain.Ok;
    }

    public class CubeTexture : BaseTexture
    {
        public CubeTexture(Device device, int edgeLength, int levelCount, Usage usage, Format format, Pool pool)
        {
            this.Pool = pool;
        }

        public static CubeTexture FromFile(Device device, string fileName)
        {
            // The file is opened, so a missing one still throws, but none of it is read; every
            // cube comes back alike.
            using (var stream = System.IO.File.OpenRead(fileName))
            {
                return FromStream(device, stream);
            }
        }

        public static CubeTexture FromStream(Device device, System.IO.Stream stream) => new CubeTexture(device, 1, 1, Usage.None, Format.A8R8G8B8, Pool.Managed);
    }

    public class VolumeTexture : BaseTexture
    {
        private readonly int m_rowPitch;
        private readonly int m_slicePitch;
        private readonly byte[] m_bytes;

        public VolumeTexture(Device device, int width, int height, int depth, int levelCount, Usage usage, Format format, Pool pool)
        {
            this.Pool = pool;
            // There is one level only: levelCount is ignored, LockBox gives the same box for any
            // level, and rows are not padded.
            m_rowPitch = width * Plain.BytesPerPixel(format);
            m_slicePitch = m_rowPitch * height;
            m_bytes = new byte[m_slicePitch * depth];
        }

        public DataBox LockBox(int level, LockFlags flags) => new DataBox(m_rowPitch, m_slicePitch, new DataStream(m_bytes));

        public Result UnlockBox(int level) => Plain.Ok;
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
        internal Surface(int width, int height, Format format, Pool pool)
        {
            this.Pool = pool;
            this.Description = new SurfaceDescription { Width = width, Height = height, Format = format };
            // The pitch is width times BytesPerPixel with no row padding, and a DXT format counts
            // one byte per pixel. Direct3D may pad rows and gives DXT pitches per row of 4x4
            // blocks.
            this.Bytes = new byte[width * height * Plain.BytesPerPixel(format)];
        }

        internal byte[] Bytes { get; }

        public SurfaceDescription Description { get; }

        public static Surface CreateRenderTarget(Device device, int width, int height, Format format, MultisampleType multisampleType, int multisampleQuality, bool lockable) => new Surface(width, height, format, Pool.Default);

        public static Surface CreateDepthStencil(Device device, int width, int height, Format format, MultisampleType multisampleType, int multisampleQuality, bool discard) => new Surface(width, height, format, Pool.Default);

        public static Surface CreateOffscreenPlain(Device device, int width, int height, Format format, Pool pool) => new Surface(width, height, format, pool);

        /// <summary>Copies the bytes of the source into the destination as far as both reach (no filtering).</summary>
        public static Result FromSurface(Surface destination, Surface source, Filter filter, int colorKey) => Copy(source, destination);

        internal static Result Copy(Surface source, Surface destination)
        {
            Buffer.BlockCopy(source.Bytes, 0, destination.Bytes, 0, Math.Min(source.Bytes.Length, destination.Bytes.Length));
            return Plain.Ok;
        }

        public DataRectangle LockRectangle(LockFlags flags) => new DataRectangle(this.Description.Width * Plain.BytesPerPixel(this.Description.Format), new DataStream(this.Bytes));

        public Result UnlockRectangle() => Plain.Ok;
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
        private readonly Surface m_backBuffer;

        public SwapChain(Device device, PresentParameters presentParameters)
        {
            m_backBuffer = new Surface(Math.Max(1, presentParameters.BackBufferWidth), Math.Max(1, presentParameters.BackBufferHeight), presentParameters.BackBufferFormat == Format.Unknown ? Format.X8R8G8B8 : presentParameters.BackBufferFormat, Pool.Default);
        }

        public Surface GetBackBuffer(int index) => m_backBuffer;

        public Result Present(Present flags) => Plain.Ok;
    }

    /// <summary>A vertex buffer: locking hands out a stream over its bytes, which keep what is written.</summary>
    public class VertexBuffer : Resource
    {
        private readonly byte[] m_bytes;

        public VertexBuffer(Device device, int sizeInBytes, Usage usage, VertexFormat format, Pool pool)
        {
            this.Pool = pool;
            m_bytes = new byte[sizeInBytes];
        }

        public DataStream Lock(int offset, int size, LockFlags flags) => PlainBuffer.Lock(m_bytes, offset, size);

        public Result Unlock() => Plain.Ok;
    }

    public class IndexBuffer : Resource
    {
        private readonly byte[] m_bytes;

        public IndexBuffer(Device device, int sizeInBytes, Usage usage, Pool pool, bool sixteenBit)
        {
            this.Pool = pool;
            m_bytes = new byte[sizeInBytes];
        }

        public DataStream Lock(int offset, int size, LockFlags flags) => PlainBuffer.Lock(m_bytes, offset, size);

        public Result Unlock() => Plain.Ok;
    }

    internal static class PlainBuffer
    {
        internal static void CopyIndices(IndexBuffer source, IndexBuffer destination)
        {
            DataStream from = source.Lock(0, 0, LockFlags.ReadOnly);
            DataStream to = destination.Lock(0, 0, LockFlags.None);
            var bytes = new byte[Math.Min(from.Length, to.Length)];
            from.Read(bytes, 0, bytes.Length);
            to.Write(bytes, 0, bytes.Length);
        }

        /// <summary>A stream over the bytes from offset on; size 0 means to the end, as in Direct3D.</summary>
        internal static DataStream Lock(byte[] bytes, int offset, int size)
        {
            return new DataStream(bytes, offset, size > 0 ? size : bytes.Length - offset);
        }
    }

    public class VertexDeclaration : ComObject
    {
        public VertexDeclaration(Device device, VertexElement[] elements)
        {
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

    /// <summary>
    /// An effect of the plain device. It compiles no shader (nothing is drawn); from the effect's
    /// text it reads what the engine looks up by index or name: the techniques, their passes and
    /// the annotations of both. An effect holds no parameters: looking one up gives null, and
    /// values set through a null handle go nowhere.
    /// </summary>
    public class Effect : ComObject
    {
        private readonly EffectSource.Node[] m_techniques;

        private Effect(Device device, EffectSource.Node[] techniques)
        {
            this.Device = device;
            m_techniques = techniques;
        }

        public static Effect FromString(Device device, string sourceData, Macro[] preprocessorDefines, Include includeFile, string skipConstants, ShaderFlags flags, EffectPool pool, out string compilationErrors)
        {
            // The macros, include handler, flags and pool are ignored, and no preprocessor runs,
            // so a # directive outside a pass body throws NotSupportedException. Errors throw
            // instead of landing in compilationErrors, which is always empty; D3DX runs the
            // preprocessor and reports its errors in that string.
            compilationErrors = string.Empty;
            return new Effect(device, EffectSource.ReadTechniques(sourceData));
        }

        /// <summary>As D3DX, the memory holds the effect's text.</summary>
        public static Effect FromMemory(Device device, byte[] memory, Macro[] preprocessorDefines, Include includeFile, string skipConstants, ShaderFlags flags, EffectPool pool, out string compilationErrors)
        {
            return FromString(device, System.Text.Encoding.UTF8.GetString(memory), preprocessorDefines, includeFile, skipConstants, flags, pool, out compilationErrors);
        }

        public Device Device { get; }
        public EffectDescription Description => new EffectDescription { Techniques = m_techniques.Length };
        public EffectHandle Technique { get; set; }

        /// <summary>
        /// Always 0 passes, whereas Direct3D returns the pass count of the current technique; a
        /// loop bounded by this result runs no pass.
        /// </summary>
        public int Begin(FX flags) => 0;
        public Result BeginPass(int pass) => Plain.Ok;
        public Result EndPass() => Plain.Ok;
        public Result End() => Plain.Ok;
        public Result OnLostDevice() => Plain.Ok;
        public Result OnResetDevice() => Plain.Ok;

        public EffectHandle GetTechnique(int index) => index >= 0 && index < m_techniques.Length ? new EffectHandle(m_techniques[index]) : null;
        public EffectHandle GetTechnique(string name) => Array.Find(m_techniques, t => t.Name == name) is EffectSource.Node technique ? new EffectHandle(technique) : null;
        public TechniqueDescription GetTechniqueDescription(EffectHandle technique) => new TechniqueDescription { Name = technique.Node.Name, Passes = technique.Node.Children.Count };
        public EffectHandle GetPass(EffectHandle technique, int index) => index >= 0 && index < technique.Node.Children.Count ? new EffectHandle(technique.Node.Children[index]) : null;
        public PassDescription GetPassDescription(EffectHandle pass) => new PassDescription { Name = pass.Node.Name };
        public EffectHandle GetParameter(EffectHandle parameter, string name) => null;
        public EffectHandle GetParameter(EffectHandle parameter, int index) => null;
        public EffectHandle GetParameterElement(EffectHandle parameter, int index) => null;
        public ParameterDescription GetParameterDescription(EffectHandle parameter) => new ParameterDescription();
        public EffectHandle GetAnnotation(EffectHandle handle, string name) => handle?.Node != null && handle.Node.Annotations.TryGetValue(name, out object value) ? new EffectHandle(value) : null;

        public string GetString(EffectHandle parameter) => parameter?.Value as string;
        public Result SetString(EffectHandle parameter, string value) => Plain.Ok;
        public BaseTexture GetTexture(EffectHandle parameter) => null;
        public Result SetTexture(EffectHandle parameter, BaseTexture value) => Plain.Ok;
        public T GetValue<T>(EffectHandle parameter) where T : struct => parameter?.Value is object value && !(value is string) ? (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture) : default(T);
        public T[] GetValue<T>(EffectHandle parameter, int count) where T : struct => new T[count];
        public Result SetValue<T>(EffectHandle parameter, T value) where T : struct => Plain.Ok;
        public Result SetValue<T>(EffectHandle parameter, T[] values) where T : struct => Plain.Ok;
    }

    /// <summary>
    /// Reads the techniques of an effect's text: <c>technique Name &lt; annotations &gt; { pass name
    /// &lt; annotations &gt; { states } }</c>, annotations being <c>type name = "text" | number;</c>.
    /// Comments are skipped; any other declaration is refused, as the plain effect holds none.
    /// </summary>
    internal static class EffectSource
    {
        internal class Node
        {
            public string Name;
            public readonly System.Collections.Generic.Dictionary<string, object> Annotations = new System.Collections.Generic.Dictionary<string, object>();
            public readonly System.Collections.Generic.List<Node> Children = new System.Collections.Generic.List<Node>();
        }

        private static readonly System.Text.RegularExpressions.Regex s_token = new System.Text.RegularExpressions.Regex(
            @"//[^\n]*|/\*.*?\*/|(""[^""]*""|[A-Za-z_][A-Za-z0-9_]*|[-+]?[0-9]*\.?[0-9]+(?:[eE][-+]?[0-9]+)?f?|\S)", System.Text.RegularExpressions.RegexOptions.Singleline);

        public static Node[] ReadTechniques(string text)
        {
            var tokens = new System.Collections.Generic.List<string>();
            foreach (System.Text.RegularExpressions.Match match in s_token.Matches(text ?? string.Empty))
            {
                if (match.Groups[1].Success)
                    tokens.Add(match.Groups[1].Value);
            }

            var techniques = new System.Collections.Generic.List<Node>();
            int at = 0;
            while (at < tokens.Count)
            {
                techniques.Add(ReadBlock(tokens, ref at, "technique", true));
            }
            return techniques.ToArray();
        }

        private static Node ReadBlock(System.Collections.Generic.List<string> tokens, ref int at, string keyword, bool hasPasses)
        {
            if (tokens[at] != keyword)
                throw new NotSupportedException($"The plain effect holds techniques and their passes only; found '{tokens[at]}'.");
            // The word after the keyword is always taken as the name, whereas HLSL lets a
            // technique or pass go unnamed. For example, "technique {" takes "{" as the name and
            // then fails with FormatException at the next token.
            var node = new Node { Name = tokens[at + 1] };
            at += 2;
            if (tokens[at] == "<")
            {
                at++;
                while (tokens[at] != ">")
                {
                    // type name = value ;
                    string value = tokens[at + 3];
                    // Quoted values stay strings and all others go through float.Parse, so an int
                    // annotation reads back as a float and a bool such as true throws
                    // FormatException. D3DX keeps bool, int and float annotations apart.
                    node.Annotations[tokens[at + 1]] = value.StartsWith("\"") ? (object)value.Trim('"') : float.Parse(value.TrimEnd('f'), System.Globalization.CultureInfo.InvariantCulture);
                    at += 5;
                }
                at++;
            }
            Expect(tokens, ref at, "{");
            if (hasPasses)
            {
                while (tokens[at] != "}")
                    node.Children.Add(ReadBlock(tokens, ref at, "pass", false));
                at++;
            }
            else
            {
                // The render states of a pass are not read: nothing is drawn.
                for (int depth = 1; depth > 0; at++)
                    depth += tokens[at] == "{" ? 1 : tokens[at] == "}" ? -1 : 0;
            }
            return node;
        }

        private static void Expect(System.Collections.Generic.List<string> tokens, ref int at, string token)
        {
            if (tokens[at] != token)
                throw new FormatException($"'{token}' expected in the effect, found '{tokens[at]}'.");
            at++;
        }
    }

    public class EffectPool : ComObject
    {
        public EffectPool()
        {
        }
    }

    /// <summary>Names a technique, pass, parameter or annotation of an effect.</summary>
    public class EffectHandle : IDisposable
    {
        internal EffectHandle(object target)
        {
            this.Value = target;
        }

        /// <summary>The technique or pass named.</summary>
        internal EffectSource.Node Node => this.Value as EffectSource.Node;

        /// <summary>The value of an annotation named, or the technique or pass.</summary>
        internal object Value { get; }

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

    /// <summary>A font of the plain device: drawing text draws nothing and reports no characters drawn.</summary>
    public class Font : ComObject
    {
        public Font(Device device, System.Drawing.Font font)
        {
        }

        public Font(Device device, int height, int width, FontWeight weight, int mipLevels, bool isItalic, CharacterSet characterSet, Precision precision, FontQuality quality, PitchAndFamily pitchAndFamily, string faceName)
        {
        }

        public int DrawString(Sprite sprite, string text, System.Drawing.Rectangle rectangle, DrawTextFormat format, Color4 color) => 0;
        public int DrawString(Sprite sprite, string text, int x, int y, Color4 color) => 0;
        public Result OnLostDevice() => Plain.Ok;
        public Result OnResetDevice() => Plain.Ok;
    }

    public class Sprite : ComObject
    {
        public Sprite(Device device)
        {
        }

        public Result Begin(SpriteFlags flags) => Plain.Ok;
        public Result End() => Plain.Ok;
        public Result OnLostDevice() => Plain.Ok;
        public Result OnResetDevice() => Plain.Ok;
    }

    /// <summary>A mesh of the plain device: its vertex and index buffers hold what is written into them.</summary>
    public class Mesh : ComObject
    {
        private readonly VertexElement[] m_declaration;
        private readonly int m_vertexCount;
        private readonly int m_faceCount;

        public Mesh(Device device, int faceCount, int vertexCount, MeshFlags options, VertexElement[] vertexDeclaration)
        {
            this.Device = device;
            this.CreationOptions = options;
            m_declaration = vertexDeclaration;
            m_faceCount = faceCount;
            m_vertexCount = vertexCount;
            this.BytesPerVertex = VertexSize(vertexDeclaration);
            this.VertexBuffer = new VertexBuffer(device, vertexCount * this.BytesPerVertex, Usage.None, VertexFormat.None, Pool.Managed);
            this.IndexBuffer = new IndexBuffer(device, faceCount * 3 * ((options & MeshFlags.Use32Bit) != 0 ? 4 : 2), Usage.None, Pool.Managed, (options & MeshFlags.Use32Bit) == 0);
        }

        public static Mesh FromStream(Device device, System.IO.Stream stream, MeshFlags flags) => throw new NotSupportedException("The plain Direct3D 9 device reads no .x mesh files.");

        public static Mesh CreateText(Device device, System.Drawing.Font font, string text, float deviation, float extrusionDepth) => throw new NotSupportedException("The plain Direct3D 9 device makes no text meshes.");

        public Device Device { get; }
        public MeshFlags CreationOptions { get; }
        public int BytesPerVertex { get; }
        public VertexBuffer VertexBuffer { get; }
        public IndexBuffer IndexBuffer { get; }

        public Mesh Clone(Device device, MeshFlags flags, VertexElement[] elements)
        {
            // Only the indices are copied, so the clone's vertex buffer starts zeroed; D3DX copies
            // the vertices into the new declaration.
            var clone = new Mesh(device, m_faceCount, m_vertexCount, flags, elements);
            PlainBuffer.CopyIndices(this.IndexBuffer, clone.IndexBuffer);
            return clone;
        }

        /// <summary>
        /// Returns the same mesh with no tangents or normals written; D3DX computes them into a new
        /// mesh.
        /// </summary>
        public Mesh ComputeTangentFrame(int textureInSemantic, int textureInIndex, int partialOutSemanticU, int partialOutIndexU, int partialOutSemanticV, int partialOutIndexV, int normalOutSemantic, int normalOutIndex, TangentOptions options, float partialEdgeThreshold, float singularPointThreshold, float normalEdgeThreshold) => this;
        public Result DrawSubset(int subset) => Plain.Ok;

        public bool Intersects(Ray ray, out float distance, out int faceIndex, out IntersectInformation[] hits)
        {
            distance = 0;
            faceIndex = -1;
            hits = new IntersectInformation[0];
            return false;
        }

        public DataStream LockVertexBuffer(LockFlags flags) => this.VertexBuffer.Lock(0, 0, flags);
        public Result UnlockVertexBuffer() => Plain.Ok;
        public DataStream LockIndexBuffer(LockFlags flags) => this.IndexBuffer.Lock(0, 0, flags);
        public Result UnlockIndexBuffer() => Plain.Ok;

        private static int VertexSize(VertexElement[] elements)
        {
            int size = 0;
            foreach (VertexElement element in elements)
            {
                if (element.Stream == 0xFF)
                    break;
                size = Math.Max(size, element.Offset + DeclarationTypeSize(element.Type));
            }
            return size;
        }

        private static int DeclarationTypeSize(DeclarationType type)
        {
            switch (type)
            {
                case DeclarationType.Float1: return 4;
                case DeclarationType.Float2: return 8;
                case DeclarationType.Float3: return 12;
                case DeclarationType.Float4: return 16;
                case DeclarationType.Unused: return 0;
                // Types not listed count 4 bytes, though the four-component short and half-float
                // types take 8. For example, Float3 at offset 0 and Short4 at offset 12 give a
                // 16-byte vertex here instead of 20.
                default: return 4;
            }
        }
    }

    public class RenderToSurface : ComObject
    {
        public RenderToSurface(Device device, int width, int height, Format format, Format depthStencilFormat)
        {
        }
    }

    public class RenderToEnvironmentMap : ComObject
    {
        public RenderToEnvironmentMap(Device device, int size, int mipLevels, Format format, Format depthStencilFormat)
        {
        }

        public Result BeginCube(CubeTexture texture) => Plain.Ok;
        public Result Face(CubeMapFace face, Filter mipFilter) => Plain.Ok;
        public Result End(Filter mipFilter) => Plain.Ok;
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
