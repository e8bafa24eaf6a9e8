/*
 * Holds the shaders, input layouts, constant buffers and dynamic vertex and index buffers that GUI
 * drawing uses. Shaders and layouts are created on their first get and cached, and the console
 * font is also allocated on first use. The Setup methods refill the dynamic buffers with
 * WriteDiscard before each draw. Dispose releases the font, layouts and buffers, then frees only
 * the shader tokens that were actually allocated.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using GalmeRel;
using SharpDX;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Buffer = SharpDX.Direct3D11.Buffer;
using SharpShaderMacro = SharpDX.Direct3D.ShaderMacro;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
    /// <summary>
    /// Shaders, input layouts and dynamic buffers of the GUI stage. Text and quads are drawn from
    /// vertices of position (x, y, z) and texture coordinate (u, v), 20 bytes each.
    /// </summary>
    public sealed class GuiFrameStageResources : Direct3D11FrameStageResources
    {
        /// <summary>Most characters one text draw can hold.</summary>
        public const int MAX_TEXT_CHARACTERS = 1024;

        /// <summary>
        /// Position (12 bytes) plus texture coordinate (8 bytes), matching the layout from
        /// CreateTexturedLayout.
        /// </summary>
        private const int TEXT_VERTEX_STRIDE = 20;
        /// <summary>
        /// Position (12 bytes) plus a four-float color (16 bytes), matching ColoredLinesLayout.
        /// </summary>
        private const int COLORED_LINES_VERTEX_STRIDE = 28;

        /// <summary>
        /// Each token stays null until its shader property is first read, and Dispose frees only
        /// tokens that are not null.
        /// </summary>
        private ICachedResourceToken m_textVSToken;
        private ICachedResourceToken m_textPSToken;
        private ICachedResourceToken m_quadVSToken;
        private ICachedResourceToken m_quadPSToken;
        private ICachedResourceToken m_bgPSToken;
        private ICachedResourceToken m_coloredMeshVSToken;
        private ICachedResourceToken m_coloredMeshPSToken;
        private ICachedResourceToken m_coloredLinesVSToken;
        private ICachedResourceToken m_coloredLinesPSToken;
        private ICachedResourceToken m_fullScreenTriangleVSToken;
        private ICachedResourceToken m_fxaaPSQualityToken;

        private InputLayout m_textVertexLayout;
        private InputLayout m_quadLayout;
        private InputLayout m_coloredMeshLayout;
        private InputLayout m_coloredLinesLayout;

        /// <summary>
        /// Null until ConsoleFont is first read; Dispose frees the font only when this key is set.
        /// </summary>
        private string m_consoleFontKey;

        public Buffer GuiConstants { get; }
        public Buffer FxaaConstants { get; }
        public Buffer TextVertexBuffer { get; }
        public Buffer TextIndexBuffer { get; }
        public Buffer QuadVertexBuffer { get; }

        /// <summary>
        /// The first get allocates the token from the cache and stores it; later gets reuse the
        /// token to look up the shader.
        /// </summary>
        public VertexShader TextVS => ResourceManager.VertexShadersCache[m_textVSToken ?? (m_textVSToken = ResourceManager.VertexShadersCache.Allocate("GUI.hlsl", "TextVS"))];
        public PixelShader TextPS => ResourceManager.PixelShadersCache[m_textPSToken ?? (m_textPSToken = ResourceManager.PixelShadersCache.Allocate("GUI.hlsl", "TextPS"))];
        public VertexShader QuadVS => ResourceManager.VertexShadersCache[m_quadVSToken ?? (m_quadVSToken = ResourceManager.VertexShadersCache.Allocate("GUI.hlsl", "QuadVS"))];
        public PixelShader QuadPS => ResourceManager.PixelShadersCache[m_quadPSToken ?? (m_quadPSToken = ResourceManager.PixelShadersCache.Allocate("GUI.hlsl", "QuadPS"))];
        public PixelShader BgPS => ResourceManager.PixelShadersCache[m_bgPSToken ?? (m_bgPSToken = ResourceManager.PixelShadersCache.Allocate("GUI.hlsl", "BgPS"))];
        public VertexShader ColoredMeshVS => ResourceManager.VertexShadersCache[m_coloredMeshVSToken ?? (m_coloredMeshVSToken = ResourceManager.VertexShadersCache.Allocate("GUI.hlsl", "ColoredMeshVS"))];
        public PixelShader ColoredMeshPS => ResourceManager.PixelShadersCache[m_coloredMeshPSToken ?? (m_coloredMeshPSToken = ResourceManager.PixelShadersCache.Allocate("GUI.hlsl", "ColoredMeshPS"))];
        public VertexShader ColoredLinesVS => ResourceManager.VertexShadersCache[m_coloredLinesVSToken ?? (m_coloredLinesVSToken = ResourceManager.VertexShadersCache.Allocate("GUI.hlsl", "ColoredLinesVS"))];
        public PixelShader ColoredLinesPS => ResourceManager.PixelShadersCache[m_coloredLinesPSToken ?? (m_coloredLinesPSToken = ResourceManager.PixelShadersCache.Allocate("GUI.hlsl", "ColoredLinesPS"))];
        public VertexShader FullScreenTriangleVS => ResourceManager.VertexShadersCache[m_fullScreenTriangleVSToken ?? (m_fullScreenTriangleVSToken = ResourceManager.VertexShadersCache.Allocate("FullScreenTriangle.hlsl", "FullScreenTriangleVS"))];
        /// <summary>
        /// The pixel shader is compiled with an FXAA_PRESET macro, so its cache entry differs from
        /// an entry without the macro.
        /// </summary>
        public PixelShader FxaaPSQuality => ResourceManager.PixelShadersCache[m_fxaaPSQualityToken ?? (m_fxaaPSQualityToken = ResourceManager.PixelShadersCache.Allocate("FXAA.hlsl", "FxaaPS", new[] { new SharpShaderMacro("FXAA_PRESET", "5") }))];

        public InputLayout TextVertexLayout => m_textVertexLayout ?? (m_textVertexLayout = CreateTexturedLayout("TextVS"));
        public InputLayout QuadLayout => m_quadLayout ?? (m_quadLayout = CreateTexturedLayout("QuadVS"));

        /// <summary>
        /// Offsets 0, 12, 24 and 32 make each vertex 44 bytes: position, normal, a two-float
        /// texture coordinate and tangent.
        /// </summary>
        public InputLayout ColoredMeshLayout => m_coloredMeshLayout ?? (m_coloredMeshLayout = CreateLayout("ColoredMeshVS", new[]
        {
            new InputElement("position", 0, Format.R32G32B32_Float, 0, 0),
            new InputElement("normal", 0, Format.R32G32B32_Float, 12, 0),
            new InputElement("texCoord", 0, Format.R32G32_Float, 24, 0),
            new InputElement("tangent", 0, Format.R32G32B32_Float, 32, 0)
        }));

        public InputLayout ColoredLinesLayout => m_coloredLinesLayout ?? (m_coloredLinesLayout = CreateLayout("ColoredLinesVS", new[]
        {
            new InputElement("position", 0, Format.R32G32B32_Float, 0, 0),
            new InputElement("color", 0, Format.R32G32B32A32_Float, 12, 0)
        }));

        /// <summary>Font of the console and the diagnostic texts, allocated on first use.</summary>
        public FontResource ConsoleFont
        {
            get
            {
                // The font is loaded and registered only once. Later reads look it up again by the
                // stored key.
                if (m_consoleFontKey == null)
                    AssetManager.AllocateFont(GlyphLoader.LoadFromAssemblyEmbededResources(new Font(FontFamily.GenericMonospace, 10)), out m_consoleFontKey);
                return (FontResource)AssetManager.Find(m_consoleFontKey);
            }
        }

        public GuiFrameStageResources(Direct3D11ResourceManager resourceManager, Direct3D11AssetManager assetManager)
            : base(resourceManager, assetManager)
        {
            var device = resourceManager.Device;
            GuiConstants = CreateDynamicBuffer(device, Direct3D11.FrameStages.GUI.GuiConstants.SIZE_OF, BindFlags.ConstantBuffer, "GuiConstants");
            // 16 bytes, exactly the one Float4 that SetupFxaaConstants writes.
            FxaaConstants = CreateDynamicBuffer(device, 16, BindFlags.ConstantBuffer, "GuiFxaaConstants");
            // Four vertices per character: 1024 * 4 * 20 = 81920 bytes.
            TextVertexBuffer = CreateDynamicBuffer(device, MAX_TEXT_CHARACTERS * 4 * TEXT_VERTEX_STRIDE, BindFlags.VertexBuffer, "GuiTextVertexBuffer");
            // Six 16-bit indices per character: 1024 * 6 * 2 = 12288 bytes.
            TextIndexBuffer = CreateDynamicBuffer(device, MAX_TEXT_CHARACTERS * 6 * sizeof(ushort), BindFlags.IndexBuffer, "GuiTextIndexBuffer");
            QuadVertexBuffer = CreateDynamicBuffer(device, 4 * TEXT_VERTEX_STRIDE, BindFlags.VertexBuffer, "GuiQuadVertexBuffer");
        }

        /// <summary>Writes the color and the world-view-projection transform of the next draw.</summary>
        public void SetupPerDrawConstants(Float4 color, Float4x4 worldViewProj)
        {
            var constants = new GuiConstants { gBgColor = color, gWorldViewProj = worldViewProj };
            // WriteDiscard drops the previous contents, so every field of the constants is written
            // on each call.
            var box = DeviceContext.MapSubresource(GuiConstants, 0, MapMode.WriteDiscard, SharpDX.Direct3D11.MapFlags.None);
            Marshal.StructureToPtr(constants, box.DataPointer, false);
            DeviceContext.UnmapSubresource(GuiConstants, 0);
        }

        /// <summary>Writes the inverse size of the viewport for the FXAA shader.</summary>
        public void SetupFxaaConstants(Viewport viewport)
        {
            // The reciprocal pixel size, for example 1/1920 and 1/1080, padded to 16 bytes with
            // zeros.
            var constants = new Float4(1.0f / viewport.Width, 1.0f / viewport.Height, 0.0f, 0.0f);
            var box = DeviceContext.MapSubresource(FxaaConstants, 0, MapMode.WriteDiscard, SharpDX.Direct3D11.MapFlags.None);
            Marshal.StructureToPtr(constants, box.DataPointer, false);
            DeviceContext.UnmapSubresource(FxaaConstants, 0);
        }

        /// <summary>Writes text glyph vertices, at depth 0, and their 16-bit indices.</summary>
        public void SetupTextVertexBuffer(Float2[] positions, Float2[] texCoords, int[] indices)
        {
            // Limits of 4096 vertices and 6144 indices; texCoords must hold at least as many
            // entries as positions.
            if (positions.Length > MAX_TEXT_CHARACTERS * 4 || indices.Length > MAX_TEXT_CHARACTERS * 6)
                throw new ArgumentException("Text is longer than " + MAX_TEXT_CHARACTERS + " characters.", nameof(positions));

            var vertexBox = DeviceContext.MapSubresource(TextVertexBuffer, 0, MapMode.WriteDiscard, SharpDX.Direct3D11.MapFlags.None);
            using (var stream = new DataStream(vertexBox.DataPointer, MAX_TEXT_CHARACTERS * 4 * TEXT_VERTEX_STRIDE, false, true))
            {
                for (int i = 0; i < positions.Length; i++)
                {
                    // Text lies at depth 0; each vertex is written as a Float3 position followed
                    // by a Float2 texture coordinate, 20 bytes in total.
                    stream.Write(new Float3(positions[i].X, positions[i].Y, 0));
                    stream.Write(texCoords[i]);
                }
            }
            DeviceContext.UnmapSubresource(TextVertexBuffer, 0);

            var indexBox = DeviceContext.MapSubresource(TextIndexBuffer, 0, MapMode.WriteDiscard, SharpDX.Direct3D11.MapFlags.None);
            using (var stream = new DataStream(indexBox.DataPointer, MAX_TEXT_CHARACTERS * 6 * sizeof(ushort), false, true))
            {
                for (int i = 0; i < indices.Length; i++)
                    stream.Write((ushort)indices[i]);
            }
            DeviceContext.UnmapSubresource(TextIndexBuffer, 0);
        }

        /// <summary>Writes the four vertices of a quad drawn as a triangle strip.</summary>
        public void SetupQuadBuffer(Float3[] positions, Float2[] texCoords)
        {
            var box = DeviceContext.MapSubresource(QuadVertexBuffer, 0, MapMode.WriteDiscard, SharpDX.Direct3D11.MapFlags.None);
            using (var stream = new DataStream(box.DataPointer, 4 * TEXT_VERTEX_STRIDE, false, true))
            {
                // Reads exactly four entries from each array, so both arrays need at least four.
                for (int i = 0; i < 4; i++)
                {
                    stream.Write(positions[i]);
                    stream.Write(texCoords[i]);
                }
            }
            DeviceContext.UnmapSubresource(QuadVertexBuffer, 0);
        }

        public override void Dispose()
        {
            if (m_consoleFontKey != null)
                AssetManager.Free(m_consoleFontKey);

            m_textVertexLayout?.Dispose();
            m_quadLayout?.Dispose();
            m_coloredMeshLayout?.Dispose();
            m_coloredLinesLayout?.Dispose();

            GuiConstants.Dispose();
            FxaaConstants.Dispose();
            TextVertexBuffer.Dispose();
            TextIndexBuffer.Dispose();
            QuadVertexBuffer.Dispose();

            // Vertex shader tokens go back to the vertex shader cache, and pixel shader tokens to
            // the pixel shader cache below.
            foreach (var token in new[] { m_textVSToken, m_quadVSToken, m_coloredMeshVSToken, m_coloredLinesVSToken, m_fullScreenTriangleVSToken })
            {
                if (token != null)
                    ResourceManager.VertexShadersCache.Free(token);
            }
            foreach (var token in new[] { m_textPSToken, m_quadPSToken, m_bgPSToken, m_coloredMeshPSToken, m_coloredLinesPSToken, m_fxaaPSQualityToken })
            {
                if (token != null)
                    ResourceManager.PixelShadersCache.Free(token);
            }
        }

        /// <summary>
        /// Position and texture coordinate at offsets 0 and 12, the 20-byte vertex used by text and
        /// quads.
        /// </summary>
        private InputLayout CreateTexturedLayout(string vertexShaderEntryPoint)
        {
            return CreateLayout(vertexShaderEntryPoint, new[]
            {
                new InputElement("position", 0, Format.R32G32B32_Float, 0, 0),
                new InputElement("texCoord", 0, Format.R32G32_Float, 12, 0)
            });
        }

        private InputLayout CreateLayout(string vertexShaderEntryPoint, InputElement[] elements)
        {
            // The vertex shader bytecode from GUI.hlsl supplies the input signature the layout
            // must match, and it is disposed once the layout exists.
            using (var bytecode = ResourceManager.GetVertexShaderBytecode("GUI.hlsl", vertexShaderEntryPoint))
            {
                return new InputLayout(ResourceManager.Device, bytecode, elements) { DebugName = "Gui" + vertexShaderEntryPoint + "Layout" };
            }
        }

        /// <summary>
        /// Dynamic usage with CPU write access lets the Setup methods map these buffers with
        /// WriteDiscard.
        /// </summary>
        private static Buffer CreateDynamicBuffer(SharpDX.Direct3D11.Device device, int sizeInBytes, BindFlags bindFlags, string debugName)
        {
            return new Buffer(device, new BufferDescription
            {
                SizeInBytes = sizeInBytes,
                Usage = ResourceUsage.Dynamic,
                BindFlags = bindFlags,
                CpuAccessFlags = CpuAccessFlags.Write,
                OptionFlags = ResourceOptionFlags.None
            }) { DebugName = debugName };
        }
    }
}
