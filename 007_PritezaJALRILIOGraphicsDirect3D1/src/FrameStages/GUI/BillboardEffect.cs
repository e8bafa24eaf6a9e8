using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using SharpDX.Mathematics.Interop;
using System;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;
using GalmeRel;
using Buffer = SharpDX.Direct3D11.Buffer;
using DeviceContext = SharpDX.Direct3D11.DeviceContext;
using Viewport = SharpDX.Viewport;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
	/// <summary>
	/// Describes a billboard quad with a background image and a text
	/// </summary>
	public class BillboardEffect : GuiDrawingEffect
	{
		/// <summary>
		/// Gets or sets if the quad can be picked by a mouse click
		/// </summary>
		public bool IsPickable { get; set; }

		/// <summary>
		/// Gets or set the width of the quad
		/// </summary>
		public int QuadWidth { get; set; }

		/// <summary>
		/// Gets or set the height of the quad
		/// </summary>
		public int QuadHeight { get; set; }

		/// <summary>
		/// Gets or set the color of the text
		/// </summary>
		public Float4 ForegroundColor { get; set; }

		/// <summary>
		/// Gets or set the background color of the quad; a zero alpha is replaced by white when a background is drawn
		/// </summary>
		public Float4 BackgroundColor { get; set; }

		/// <summary>
		/// Gets or set the background image of the quad texture.
		/// </summary>
		public Texture2DResource BackgroundTexture { get; set; }

		/// <summary>
		/// Gets or set the text to draw on the quad
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Gets or set the font to use for drawing text
		/// </summary>
		public FontResource Font { get; set; }

		/// <summary>
		/// Gets or set the font scale
		/// </summary>
		public float FontScale { get; set; } = 1;

		/// <summary>
		/// Gets or set if the alpha channel must be used in channels blending
		/// </summary>
		public bool IsAlphaBlendUsed { get; set; }

		/// <summary>
		/// Gets or set the transform to apply to the quad (world-view-projection matrix)
		/// </summary>
		public Float4x4 WvpTransform { get; set; }

		/// <inheritdoc />
		protected override string ProfileText => "Billboard";

		/// <inheritdoc />
		public BillboardEffect(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
			FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken,
			int viewportIndex, GuiRenderPool pool, float zOrder) : base(stageResources, commonData, profilingSession,
			cancellationToken, viewportIndex, pool, zOrder)
		{
			// Default quad size is 100 by 100 units when the caller sets none.
			QuadWidth = 100;
			QuadHeight = 100;
		}

		/// <inheritdoc />
		protected override void PerformDrawing()
		{
			var dx = m_stageResources.DeviceContext;

			Viewport viewport = GetScreenBufferViewport();

			RenderTargetView targetRtv = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();

			DepthStencilView depthStencil;
			DepthStencilState depthState;
			// With the z-buffer off no depth view is bound, so the billboard draws over everything
			// regardless of depth.
			if (IsZBufferEnabled)
			{
				depthState = m_stageResources.DepthLessEqualState;
				depthStencil = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
			}
			else
			{
				depthState = m_stageResources.DepthDisabledState;
				depthStencil = null;
			}

			dx.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleStrip;
			dx.InputAssembler.InputLayout = m_stageResources.TextVertexLayout;
			// Stride of 20 bytes per vertex for the text vertex buffer; the background and text
			// paths rebind their own buffers below.
			dx.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(m_stageResources.TextVertexBuffer, 20, 0));
			dx.VertexShader.SetConstantBuffer(0, m_stageResources.GuiConstants);
			dx.Rasterizer.State = m_stageResources.CwRasterizerState;
			dx.Rasterizer.SetViewport(viewport);
			dx.PixelShader.SetConstantBuffer(0, m_stageResources.GuiConstants);
			dx.OutputMerger.DepthStencilState = depthState;
			dx.OutputMerger.SetTargets(depthStencil, targetRtv);
			dx.OutputMerger.BlendState = IsAlphaBlendUsed ? m_stageResources.AlphaBlendState : m_stageResources.BlendState;
			dx.OutputMerger.BlendFactor = new RawColor4(0, 0, 0, 0);
			dx.OutputMerger.BlendSampleMask = int.MaxValue;

			// Draw background
			if (BackgroundTexture != null || BackgroundColor.A > 0)
			{
				// A background with a texture but zero alpha gets opaque white so the texture
				// shows unchanged; this overwrites the property for later frames.
				if (BackgroundColor.W == 0f)
					BackgroundColor = new Float4(1, 1, 1, 1);
				dx.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(m_stageResources.QuadVertexBuffer, 20, 0));
				dx.InputAssembler.InputLayout = m_stageResources.QuadLayout;

				var pos = new Float3[4];
				var uv = new Float2[4];

				// Quad is centred on the origin, e.g. 100x100 spans -50..50 on both axes, drawn as
				// a four-vertex triangle strip.
				pos[0] = new Float3(-QuadWidth / 2.0f, -QuadHeight / 2.0f, 0);
				pos[1] = new Float3(-QuadWidth / 2.0f, QuadHeight / 2.0f, 0);
				pos[2] = new Float3(QuadWidth / 2.0f, -QuadHeight / 2.0f, 0);
				pos[3] = new Float3(QuadWidth / 2.0f, QuadHeight / 2.0f, 0);

				// V is flipped so the image's top row sits at the quad's positive Y edge.
				uv[0] = new Float2(0, 1);
				uv[1] = new Float2(0, 0);
				uv[2] = new Float2(1, 1);
				uv[3] = new Float2(1, 0);

				m_stageResources.SetupQuadBuffer(pos, uv);
				dx.VertexShader.Set(m_stageResources.QuadVS);
				dx.PixelShader.Set(m_stageResources.QuadPS);
				dx.PixelShader.SetShaderResource(0, BackgroundTexture?.ShaderResourceView);
				m_stageResources.SetupPerDrawConstants(BackgroundColor, WvpTransform);

				D3D11Tools.DrawAndReportToProfiler(dx, 4, 0, m_profilingSession);
			}

			// Draw Text
			if (!String.IsNullOrWhiteSpace(Text))
			{
				// Text is cut to 1024 characters so the text vertex and index buffers are never
				// overrun.
				var usedText = Text.Length > 1024 ? Text.Substring(0, 1024) : Text;
				new Glyph.VertexDataBuilder(Font.Glyph, ' ').BuildTriangleList(usedText, true, out Float2[] text, out Float2[] uv,
					out int[] indices, FontScale);

				m_stageResources.SetupTextVertexBuffer(text, uv, indices);
				m_stageResources.SetupPerDrawConstants(ForegroundColor, WvpTransform);
				dx.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
				dx.InputAssembler.InputLayout = m_stageResources.TextVertexLayout;
				// Indices are 16-bit, so the text mesh must stay within 65536 vertices; the
				// 1024-character cap keeps it there.
				dx.InputAssembler.SetIndexBuffer(m_stageResources.TextIndexBuffer, Format.R16_UInt, 0);
				dx.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(m_stageResources.TextVertexBuffer, 20,
					0));
				dx.VertexShader.Set(m_stageResources.TextVS);
				dx.VertexShader.SetConstantBuffer(0, m_stageResources.GuiConstants);
				// Text uses the counter-clockwise rasterizer state, unlike the background quad, to
				// match the glyph winding.
				dx.Rasterizer.State = m_stageResources.CcwRasterizerState;
				dx.PixelShader.SetShaderResource(0, Font.ShaderResourceView);
				dx.PixelShader.SetSampler(0, m_stageResources.AnisotropicWrapSampler);
				dx.PixelShader.Set(m_stageResources.TextPS);

				// Two triangles of three indices per character, e.g. 10 characters give 60
				// indices; whitespace characters are counted too.
				int textElementsCount = usedText.Length * 3 * 2;

				D3D11Tools.DrawIndexedAndReportToProfiler(dx, textElementsCount, 0, 0, m_profilingSession);
			}

			D3D11Tools.Cleanup(dx, m_stageResources, CleanupTargets.VsHsDsGsPsTargetsTopology);
		}
	}
} 
