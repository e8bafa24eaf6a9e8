/*
 * Draws one mesh with a single color, an optional texture and a chosen sampler into the viewport's
 * LDR render target, using the shared GUI stage resources. When UnoccludedAreas has entries,
 * PerformDrawing first draws each area's mesh into the stencil buffer with reference 1 and no
 * pixel shader. It then draws the main mesh with a stencil-equal state, so that first pass limits
 * where the mesh lands. Mesh must be set before drawing, while Texture may be null. Pipeline state
 * is reset through D3D11Tools.Cleanup at the end.
 */
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using System.Collections.Generic;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;
using GalmeRel;
using DeviceContext = SharpDX.Direct3D11.DeviceContext;
using Viewport = SharpDX.Viewport;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Spatial;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
	/// <summary>
	/// Describes a colored mesh
	/// </summary>
	public class ColoredMeshEffect : GuiDrawingEffect
	{
		/// <summary>
		/// Gets or sets the mesh transform
		/// </summary>
		public Float4x4 Transform { get; set; }

		/// <summary>
		/// Gets or sets the mesh color
		/// </summary>
		public Float4 Color { get; set; }

		/// <summary>
		/// Gets or sets the mesh resource
		/// </summary>
		public MeshResource Mesh { get; set; }

		/// <summary>
		/// Gets or sets the mesh texture
		/// </summary>
		public Texture2DResource Texture { get; set; }

		/// <summary>
		/// Gets or sets the visible areas to generate the stencil-buffer
		/// </summary>
		public List<UnoccludedArea> UnoccludedAreas { get; }

		/// <summary>
		/// Gets or set it the projection matrix is unbound (true) or normal (false)
		/// </summary>
		public bool IsUnboundProjectionMode { get; set; }

		/// <summary>
		/// Gets or set it the texture-sampler must use anisotropic filtering (true) or linear interpolation.
		/// </summary>
		public bool IsAnisotropeTextureFiltering { get; set; }

		/// <inheritdoc />
		protected override string ProfileText => "Colored Mesh";

		/// <inheritdoc />
		public ColoredMeshEffect(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
			FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken,
			int viewportIndex, GuiRenderPool pool, float zOrder) : base(stageResources, commonData, profilingSession,
			cancellationToken, viewportIndex, pool, zOrder)
		{
			// The identity default leaves the mesh in its own coordinates until a caller sets a
			// transform. The list is created once here, and callers change only its contents.
			Transform = Float4x4.Identity;
			UnoccludedAreas = new List<UnoccludedArea>();
		}

		/// <inheritdoc />
		protected override void PerformDrawing()
		{
			// Picks the unbound or the normal jitter-free view-projection for this viewport; the
			// same flag also changes the viewport depth range below.
			Float4x4 viewProjMatrixNoJitter = IsUnboundProjectionMode ? m_commonData.ViewProjMatrixNoJitterUnbound[m_viewportIndex] : m_commonData.ViewProjMatrixNoJitter[m_viewportIndex];

			var dx = m_stageResources.DeviceContext;

			Viewport viewport = GetScreenBufferViewport();

			RenderTargetView targetRtv = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();

			if (IsUnboundProjectionMode)
			{
				// Depth is mapped to MinDepth + z * (MaxDepth - MinDepth), so raising MinDepth to
				// 1 pushes the mesh to the top of the range, exactly 1 when MaxDepth is 1.
				viewport.MinDepth = 1;
			}

			dx.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
			dx.InputAssembler.InputLayout = m_stageResources.ColoredMeshLayout;
			dx.VertexShader.Set(m_stageResources.ColoredMeshVS);
			dx.VertexShader.SetConstantBuffer(0, m_stageResources.GuiConstants);
			dx.Rasterizer.State = m_stageResources.CwRasterizerState;
			dx.Rasterizer.SetViewport(viewport);
			// The depth view is bound even when IsZBufferEnabled is false; in that case the
			// DepthDisabledState chosen further down switches depth testing off instead.
			dx.OutputMerger.SetTargets(m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV(), targetRtv);
			dx.OutputMerger.BlendFactor = new RawColor4(0, 0, 0, 0);
			dx.OutputMerger.BlendSampleMask = int.MaxValue;

			bool useStencil = UnoccludedAreas.Count > 0;

			// Generate visible areas in stencil-buffer
			if (useStencil)
			{
				// With no pixel shader bound, the area draws write no color and only update
				// depth-stencil through the replace state, storing reference 1 where they pass.
				dx.PixelShader.Set(null);
				dx.OutputMerger.DepthStencilState = m_stageResources.DepthLessEqualStencilAlwaysReplaceState;
				dx.OutputMerger.DepthStencilReference = 1;
				dx.OutputMerger.BlendState = m_stageResources.BlendState;
				for (int i = 0; i < UnoccludedAreas.Count; i++)
				{
					dx.InputAssembler.SetIndexBuffer(UnoccludedAreas[i].Mesh.IndexBuffer, UnoccludedAreas[i].Mesh.IndicesFormat, 0);
					dx.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(UnoccludedAreas[i].Mesh.VertexBuffer, UnoccludedAreas[i].Mesh.StrideBytes, 0));

					// Area transforms use the first camera's first view-projection matrix, not the
					// per-viewport jitter-free matrix used for the main mesh.
					Float4x4 transform = UnoccludedAreas[i].Transform * m_commonData.CameraRenderSet[0].ViewProjMatrices[0];
					m_stageResources.SetupPerDrawConstants(Float4.Zero, transform);

					D3D11Tools.DrawIndexedAndReportToProfiler(dx, UnoccludedAreas[i].Mesh.IndexCount, 0, 0, m_profilingSession);
				}
			}

			Float4x4 finalTransform = Transform * viewProjMatrixNoJitter;

			m_stageResources.SetupPerDrawConstants(Color, finalTransform);

			dx.InputAssembler.SetIndexBuffer(Mesh.IndexBuffer, Mesh.IndicesFormat, 0);
			dx.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(Mesh.VertexBuffer, Mesh.StrideBytes, 0));
			dx.PixelShader.Set(m_stageResources.ColoredMeshPS);
			dx.PixelShader.SetConstantBuffer(0, m_stageResources.GuiConstants);

			if (IsAnisotropeTextureFiltering)
				dx.PixelShader.SetSampler(0, m_stageResources.AnisotropicWrapSampler);
			else
				dx.PixelShader.SetSampler(0, m_stageResources.LinearWrapSampler);

			dx.PixelShader.SetShaderResource(0, Texture?.ShaderResourceView);

			DepthStencilState depthStencilState;
			// There are three outcomes. With the Z-buffer off, DepthDisabledState ignores the
			// stencil. With it on and areas present, the stencil is tested for equality. With it
			// on and no areas, plain less-equal depth is used.
			if (!IsZBufferEnabled)
				depthStencilState = m_stageResources.DepthDisabledState;
			else
				depthStencilState = useStencil ? m_stageResources.DepthLessEqualStencilEqualKeepState : m_stageResources.DepthLessEqualState;
			dx.OutputMerger.DepthStencilState = depthStencilState;
			// Reference 0 replaces the 1 used by the area pass, so the equal test compares stored
			// stencil values against 0.
			dx.OutputMerger.DepthStencilReference = 0;
			// Color.A of 0.5 selects alpha blending. Color.A of 1 with a null texture, or a
			// texture without alpha, draws with the opaque state.
			dx.OutputMerger.BlendState = Color.A < 1 || (Texture != null && Texture.HasAlphaChannel) ? m_stageResources.AlphaBlendState : m_stageResources.BlendState;

			D3D11Tools.DrawIndexedAndReportToProfiler(dx, Mesh.IndexCount, 0, 0, m_profilingSession);

			D3D11Tools.Cleanup(dx, m_stageResources, CleanupTargets.VsPsTargets);
		}
	}
} 
