/*
 * Draws a line list from a LinesResource into the viewport's LDR render target, transformed by
 * Transform combined with the jitter-free view-projection. Unbound projection mode is on by
 * default. It selects the unbound matrix and pushes the viewport's minimum depth to 1.
 * IsZBufferEnabled only decides whether the depth view is bound. Lines must be set before drawing,
 * and Cleanup resets shaders, targets and topology afterwards.
 */
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;
using GalmeRel;
using DeviceContext = SharpDX.Direct3D11.DeviceContext;
using Viewport = SharpDX.Viewport;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
	public class Lines3DEffect : GuiDrawingEffect
	{

		/// <summary>
		/// Gets or sets the transform of the Lines3D
		/// </summary>
		public Float4x4 Transform { get; set; }

		/// <summary>
		/// Gets or set it the projection matrix is unbound (true) or normal (false)
		/// </summary>
		public bool IsUnboundProjectionMode { get; set; } = true;

		/// <summary>
		/// Gets or set it the Lines3D should be camera-faced or not
		/// </summary>
		public bool IsCameraFaced { get; set; }

		/// <summary>
		/// Gets or sets the lines resource (vertex-buffer)
		/// </summary>
		public LinesResource Lines { get; set; }

		protected override string ProfileText => "Lines 3D";
		
		/// <inheritdoc />
		public Lines3DEffect(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
			FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken,
			int viewportIndex, GuiRenderPool pool, float zOrder) : base(stageResources, commonData, profilingSession,
			cancellationToken, viewportIndex, pool, zOrder)
		{
		}

		/// <inheritdoc />
		protected override void PerformDrawing()
		{
			var dx = m_stageResources.DeviceContext;

			Viewport viewport = GetScreenBufferViewport();

			RenderTargetView targetRtv = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();

			Float4x4 viewProjMatrixNoJitter = IsUnboundProjectionMode ? m_commonData.ViewProjMatrixNoJitterUnbound[m_viewportIndex] : m_commonData.ViewProjMatrixNoJitter[m_viewportIndex];

			// One combined matrix goes to the shader, so the vertex shader needs a single multiply
			// per vertex.
			Float4x4 finalTransform = Transform * viewProjMatrixNoJitter;

			// The constants are uploaded before the pipeline is bound; the GUI constant buffer
			// bound to the vertex shader below then carries this matrix.
			m_stageResources.SetupPerDrawConstants(Float4.Zero, finalTransform);

			dx.InputAssembler.PrimitiveTopology = PrimitiveTopology.LineList;
			dx.InputAssembler.InputLayout = m_stageResources.ColoredLinesLayout;
			dx.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(Lines.VertexBuffer, Lines.StrideBytes, 0));
			dx.VertexShader.SetConstantBuffer(0, m_stageResources.GuiConstants);
			dx.VertexShader.Set(m_stageResources.ColoredLinesVS);
			dx.Rasterizer.State = m_stageResources.CwRasterizerState;

			if (IsUnboundProjectionMode)
			{
				// This is the same depth remap as for the colored mesh: with MinDepth 1, every
				// line's depth lands at the top of the viewport range.
				viewport.MinDepth = 1;
			}

			dx.Rasterizer.SetViewport(viewport);
			dx.PixelShader.Set(m_stageResources.ColoredLinesPS);
			// Less-equal is set in both branches. When no depth view is bound there is no buffer
			// for the test to use, so the lines draw over earlier content.
			dx.OutputMerger.DepthStencilState = m_stageResources.DepthLessEqualState;
			if (IsZBufferEnabled)
			{
				DepthStencilView depthStencilView = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
				dx.OutputMerger.SetTargets(depthStencilView, targetRtv);
			}
			else
			{
				dx.OutputMerger.SetTargets(targetRtv);
			}
			dx.OutputMerger.BlendState = m_stageResources.BlendState;
			dx.OutputMerger.BlendFactor = new RawColor4(0, 0, 0, 0);
			dx.OutputMerger.BlendSampleMask = int.MaxValue;

			// This is a non-indexed draw of VertexCount vertices. A line list uses two per
			// segment, so 10 vertices give 5 lines.
			D3D11Tools.DrawAndReportToProfiler(dx, Lines.VertexCount, 0, m_profilingSession);

			D3D11Tools.Cleanup(dx, m_stageResources, CleanupTargets.VsPsTargetsTopology);
		}
	}
} 
