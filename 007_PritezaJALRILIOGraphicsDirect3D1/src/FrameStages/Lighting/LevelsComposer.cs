/*
 * Composes the lit HDR image of one lighting level with its reflections by drawing full-screen
 * triangles into the viewport's HDR render chain. PerformDrawing picks the level's render set and
 * scans its visible opaque entities for reflectivity, plane reflection and glossiness. It then
 * chooses a blend path: a plain Blend, a summed-area-table box blur (GenerateSat, then Blend with
 * the table), or a bokeh depth-of-field path (RenderCoCMap, then one RenderBokehIteration per
 * pass). Each pass loads the same four float constants, binds HDR and G-buffer views, draws three
 * vertices and then clears the VS/PS bindings.
 */
using System;
using System.Drawing;
using SharpDX;
using SharpDX.D3DCompiler;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.LevelsBlending;
using Priteza.JALRILIO.Profiling;
using Buffer = SharpDX.Direct3D11.Buffer;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
	/// <summary>
	/// Drawing effect for one viewport and one lighting level; the constructor only stores the
	/// settings that the passes read later.
	/// </summary>
	public class LevelsComposer : LightingDrawingEffect
	{
		private readonly LevelsBlendingTechnique m_levelsBlendingTechnique;
		/// <summary>
		/// These four values go to SetupCommonFloat4Constants in this order in every pass, so the
		/// pixel shaders receive them as one float4 in constant buffer slot 0.
		/// </summary>
		private readonly float m_roughnessCurve;
		private readonly float m_dofCurve;
		private readonly float m_maxCoC;
		private readonly float m_maxDofDistance;
		/// <summary>
		/// Used only by GenerateSat, not by the common constants.
		/// </summary>
		private readonly float m_satLuminanceCatOff;

		protected override string ProfileText { get { return "Levels Composer"; } }

		public LevelsComposer(
			LightingFrameStageResources stageResources,
			Direct3D11FrameStagesCommonData commonData,
			FrameProfiler.FrameProfilingSession profilingSession,
			Views.FrameCancellationToken cancellationToken,
			LightingLevel level,
			Int32 viewportIndex,
			LevelsBlendingTechnique levelsBlendingTechnique,
			Single roughnessCurve,
			Single dofCurve,
			Single maxCoC,
			Single maxDofDistance,
			Single satLuminanceCatOff)
			: base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, level)
		{
			m_levelsBlendingTechnique = levelsBlendingTechnique;
			m_roughnessCurve = roughnessCurve;
			m_dofCurve = dofCurve;
			m_maxCoC = maxCoC;
			m_maxDofDistance = maxDofDistance;
			m_satLuminanceCatOff = satLuminanceCatOff;
		}

		/// <summary>
		/// Returns without drawing if the level is PlaneReflectionLevel2, if the level has no
		/// render set for this viewport, if cancellation is requested during the scan, or if no
		/// visible opaque entity has positive reflectivity.
		/// </summary>
		protected override void PerformDrawing()
		{
			RenderSet? renderSetOptional = null;
			// Any level value not listed leaves renderSetOptional null, so the check below
			// returns.
			switch (m_level)
			{
				case LightingLevel.Camera:
					renderSetOptional = m_commonData.CameraRenderSet[m_viewportIndex];
					break;
				case LightingLevel.PlaneReflectionLevel1:
					renderSetOptional = m_commonData.PlaneReflectionsLevel1RenderSet[m_viewportIndex];
					break;
				case LightingLevel.PlaneReflectionLevel2:
					return;
			}

			if (!renderSetOptional.HasValue)
				return;

			Boolean isReflectivePresent = false;
			Boolean hasPlaneReflection = false;
			Boolean hasGlossiness = false;
			RenderSet renderSet = renderSetOptional.Value;

			foreach (var sm in renderSet.Opaque)
			{
				if (m_cancellationToken.IsCancellationRequested)
					return;
				foreach (var entity in sm.Value)
				{
					if (m_cancellationToken.IsCancellationRequested)
						return;
					// An entity whose index is beyond the visibility array counts as visible; only
					// an in-range false flag skips it.
					if (renderSetOptional.Value.VisibilityFlags.Length > entity.Index)
					{
						if (!renderSetOptional.Value.VisibilityFlags[entity.Index])
							continue;
					}

					if (entity.Reflectivity > 0.0f)
						isReflectivePresent = true;
					if (entity.HasPlaneReflection)
						hasPlaneReflection = true;
					// Glossiness is only tracked on plane-reflective entities, whose reflection the
					// box blur softens.
					if (entity.HasPlaneReflection)
					{
						// Example: a plane-reflective entity with no normal map and Glossiness 0.5
						// sets hasGlossiness; the same entity with a normal map never does,
						// whatever its glossiness.
						if (entity.NormalMap == null && ( entity.Glossiness < 1.0f || entity.GlossinessMap != null ))
							hasGlossiness = true;
					}
				}
			}

			if (!isReflectivePresent)
				return;

			switch (m_levelsBlendingTechnique)
			{
				case LevelsBlendingTechnique.Simple:
					Blend(m_stageResources.BlendSimplePS, null, null);
					break;
				case LevelsBlendingTechnique.SATBoxLQ:
				case LevelsBlendingTechnique.SATBoxMQ:
				case LevelsBlendingTechnique.SATBoxHQ:

					// Uses the simple blend when level 1 has no level-2 render set, at level 2, or
					// when no visible plane-reflective entity is glossy. So the SAT blur runs only
					// for the camera level, or for level 1 with a level-2 set, and only when
					// hasGlossiness is true.
					if (m_level == LightingLevel.PlaneReflectionLevel1 && !m_commonData.PlaneReflectionsLevel2RenderSet[m_viewportIndex].HasValue
						|| (m_level == LightingLevel.PlaneReflectionLevel2
						|| (!hasPlaneReflection || (hasPlaneReflection && !hasGlossiness))))
					{
						// Jumps into the Simple case so the fallback uses exactly the same Blend
						// call.
						goto case LevelsBlendingTechnique.Simple;
					}
					else
					{
						PixelShader ps = m_commonData.ReflectionBlendSatBoxExternalResources.BlendSATBoxPS;
						ReflectionBlendSatBoxExternalResources resources = m_commonData.ReflectionBlendSatBoxExternalResources;
						// The SAT view is taken before GenerateSat fills the texture. Blend binds
						// it to SRV slot 3 and the viewport's offset constants to buffer slot 1.
						var sat = resources.GetSatTexture(m_viewportIndex).GetSRV();
						GenerateSat(resources);
						Blend(ps, resources.OffsetConstants[m_viewportIndex], sat);
					}
					break;
				case LevelsBlendingTechnique.Bokeh:
					// Same level rule as the SAT cases, but bokeh does not depend on the
					// glossiness scan.
					if (m_level == LightingLevel.PlaneReflectionLevel1 && !m_commonData.PlaneReflectionsLevel2RenderSet[m_viewportIndex].HasValue || m_level == LightingLevel.PlaneReflectionLevel2)
					{
						goto case LevelsBlendingTechnique.Simple;
					}
					else
					{
						BlendBokeh();
					}
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// The CoC map is written first because every iteration samples it in SRV slot 3. All
		/// passes sit inside one profiler block.
		/// </summary>
		private void BlendBokeh()
		{
			m_profilingSession.BeginBlock("Bokeh", BlockSeverity.Low, GetLevelRenderColor(m_level));
			var resources = m_commonData.ReflectionBlendBokehExternalResources;

			RenderCoCMap();
			for (Int32 x = 0; x < resources.NumberDrawPasses; x++)
			{
				RenderBokehIteration(x);
			}

			m_profilingSession.EndBlock();
		}

		/// <summary>
		/// Full-screen pass that reads the HDR source (slot 0) and G-buffer 0 (slot 1) and writes
		/// the viewport's CoC texture with the plain blend state.
		/// </summary>
		private void RenderCoCMap()
		{
			m_profilingSession.BeginBlock("CoC", BlockSeverity.Low, GetLevelRenderColor(m_level));

			var context = m_stageResources.DeviceContext;
			Viewport screenViewport = GetScreenBufferViewport();

			var resources = m_commonData.ReflectionBlendBokehExternalResources;

			var sourceSrv = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetSourceSRV();

			var gBuffer0Srv = m_commonData.GBufferExternalResources.GetBuffer0(m_viewportIndex).GetSRV();

			m_stageResources.SetupCommonFloat4Constants(m_roughnessCurve, m_dofCurve, m_maxCoC, m_maxDofDistance);

			// No input layout or vertex buffer is bound, and three vertices are drawn, so
			// FullScreenTriangleVS has to derive positions from the vertex index.
			context.InputAssembler.InputLayout = null;
			context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));

			context.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
			context.Rasterizer.State = m_stageResources.CwRasterizerState;
			context.Rasterizer.SetViewport(screenViewport);

			context.PixelShader.SetConstantBuffer(0, m_stageResources.CommonFloat4Constants);
			context.PixelShader.SetShaderResources(0, sourceSrv, gBuffer0Srv);
			context.PixelShader.SetSamplers(0, m_stageResources.PointClampSampler, m_stageResources.LinearClampSampler);
			context.PixelShader.Set(resources.CoCMap_PS);

			// With DepthAlwaysState, depth testing passes for every pixel of the full-screen
			// triangle.
			context.OutputMerger.DepthStencilState = m_stageResources.DepthAlwaysState;
			context.OutputMerger.SetTargets(resources.GetCoCTexture(m_viewportIndex).GetRTV());
			context.OutputMerger.BlendState = m_stageResources.BlendState;

			D3D11Tools.DrawAndReportToProfiler(context, 3, 0, m_profilingSession);

			D3D11Tools.Cleanup(context, m_stageResources, CleanupTargets.VsPsTargets);

			m_profilingSession.EndBlock();
		}

		/// <summary>
		/// Ping-pongs between two work textures. Even passes read the HDR source and write Work1.
		/// Odd passes read Work1 and write Work2, except the last pass, which also reads Work2 in
		/// slot 4 and alpha-blends into the HDR chain target with DepthOfFieldFinal_PS. Example
		/// with NumberDrawPasses 4: pass 0 writes Work1, pass 1 writes Work2, pass 2 rewrites Work1
		/// from the source, and pass 3 composes the result.
		/// </summary>
		private void RenderBokehIteration(Int32 iterationIndex)
		{
			m_profilingSession.BeginBlock("Iteration#" + iterationIndex, BlockSeverity.Low, GetLevelRenderColor(m_level));

			var context = m_stageResources.DeviceContext;
			Viewport screenViewport = GetScreenBufferViewport();

			var resources = m_commonData.ReflectionBlendBokehExternalResources;

			ShaderResourceView sourceSRV;
			ShaderResourceView offsetSrv;
			ShaderResourceView gBuffer0Srv = m_commonData.GBufferExternalResources.GetBuffer0(m_viewportIndex).GetSRV();
			ShaderResourceView gBuffer2Srv = m_commonData.GBufferExternalResources.GetBuffer2(m_viewportIndex).GetSRV();

			RenderTargetView targetRTV;

			// Each pass gets its own offset constant buffer, indexed by viewport and iteration,
			// which is bound to buffer slot 1.
			Buffer offsetCB = resources.OffsetConstants[m_viewportIndex, iterationIndex];

			BlendState blendState;
			PixelShader ps;

			if (iterationIndex % 2 == 0)
			{
				sourceSRV = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetSourceSRV();
				offsetSrv = null;
				targetRTV = resources.GetWork1Texture(m_viewportIndex).GetRTV();
				blendState = m_stageResources.BlendState;
				ps = m_commonData.ReflectionBlendBokehExternalResources.DepthOfField_PS;
			}
			else
			{
				sourceSRV = resources.GetWork1Texture(m_viewportIndex).GetSRV();
				if (iterationIndex == resources.NumberDrawPasses - 1)
				{
					offsetSrv = resources.GetWork2Texture(m_viewportIndex).GetSRV();
					targetRTV = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();
					blendState = m_stageResources.ComposerBlendAlphaBlendState;
					ps = m_commonData.ReflectionBlendBokehExternalResources.DepthOfFieldFinal_PS;
				}
				else
				{
					offsetSrv = null;
					targetRTV = resources.GetWork2Texture(m_viewportIndex).GetRTV();
					if (iterationIndex == 1)
					{
						blendState = m_stageResources.BlendState;
						ps = m_commonData.ReflectionBlendBokehExternalResources.DepthOfField_PS;
					}
					else
					{
						// An odd pass other than 1 that is not the last pass throws here, so only
						// pass 1 may be an odd intermediate pass.
						throw new NotImplementedException("Use blend state with MIN operation.");
					}
				}
			}

			m_stageResources.SetupCommonFloat4Constants(m_roughnessCurve, m_dofCurve, m_maxCoC, m_maxDofDistance);

			context.InputAssembler.InputLayout = null;
			context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));

			context.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
			context.Rasterizer.State = m_stageResources.CwRasterizerState;
			context.Rasterizer.SetViewport(screenViewport);

			context.PixelShader.SetConstantBuffers(0, m_stageResources.CommonFloat4Constants, offsetCB);

			// Slots are 0 source, 1 G-buffer 0, 2 G-buffer 2, 3 CoC map, and 4 Work2, which is
			// null except in the final pass.
			context.PixelShader.SetShaderResources(0,
				sourceSRV,
				gBuffer0Srv,
				gBuffer2Srv,
				resources.GetCoCTexture(m_viewportIndex).GetSRV(),
				offsetSrv);

			context.PixelShader.SetSamplers(0, m_stageResources.PointClampSampler, m_stageResources.LinearClampSampler);
			context.PixelShader.Set(ps);

			context.OutputMerger.DepthStencilState = m_stageResources.DepthAlwaysState;
			context.OutputMerger.DepthStencilReference = 0xff;
			context.OutputMerger.SetTargets(targetRTV);
			context.OutputMerger.BlendState = blendState;
			context.OutputMerger.BlendFactor = new Color4(0.0f);
			context.OutputMerger.BlendSampleMask = Int32.MaxValue;

			D3D11Tools.DrawAndReportToProfiler(context, 3, 0, m_profilingSession);

			D3D11Tools.Cleanup(context, m_stageResources, CleanupTargets.VsPsTargets);

			m_profilingSession.EndBlock();
		}

		/// <summary>
		/// Builds a summed-area table of the HDR source in the viewport's SAT texture. SatGenerator
		/// runs three compute shaders over two work textures, and GetSatSize derives the table size
		/// from the screen viewport. The luminance cut-off is passed to the generator.
		/// </summary>
		private void GenerateSat(SatExternalResources satExternalResources)
		{
			RenderTexture2D sat = satExternalResources.GetSatTexture(m_viewportIndex);
			RenderTexture2D work1 = satExternalResources.GetSatWork1Texture(m_viewportIndex);
			RenderTexture2D work2 = satExternalResources.GetSatWork2Texture(m_viewportIndex);

			m_profilingSession.BeginBlock("Generate SAT", BlockSeverity.Low, GetLevelRenderColor(m_level));

			DeviceContext context = m_stageResources.DeviceContext;
			Viewport screenViewport = GetScreenBufferViewport();
			ShaderResourceView sourceSRV = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetSourceSRV();

			SatResources satResources = new SatResources
			{
				SAT = sat,
				Work1 = work1,
				Work2 = work2,
				TranslateInputCS = satExternalResources.SatTranslateInputCS,
				SumSegmentsCS = satExternalResources.SatSumSegmentsCS,
				OffsetSegmentsCS = satExternalResources.SatOffsetSegmentsCS,
				Sampler = m_stageResources.LinearClampCmpAlwaysSampler,
				InputSRV = sourceSRV,
				ConstantsBuffer = m_stageResources.SatConstants
			};

			Int32 width;
			Int32 height;
			SAT.SatGenerator.GetSatSize(screenViewport.Width, screenViewport.Height, out width, out height);

			SAT.SatGenerator.GenerateSAT(context, satResources, width, height, m_satLuminanceCatOff, m_profilingSession);

			m_profilingSession.EndBlock();
		}

		/// <summary>
		/// Final composite shared by the simple and SAT paths. The simple path passes null for
		/// constant buffer 1 and SRV slot 3; the SAT path passes its offset constants and the SAT
		/// view.
		/// </summary>
		private void Blend(PixelShader ps, Buffer cBuffer1, ShaderResourceView texture3SRV)
		{
			m_profilingSession.BeginBlock("Blend", BlockSeverity.Low, GetLevelRenderColor(m_level));

			var context = m_stageResources.DeviceContext;
			Viewport screenViewport = GetScreenBufferViewport();

			// Target and source come from the same render chain: the pass reads the chain's source
			// view and alpha-blends into its target view.
			RenderTargetView targetRTV = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();
			var sourceSrv = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetSourceSRV();
			var gBuffer0Srv = m_commonData.GBufferExternalResources.GetBuffer0(m_viewportIndex).GetSRV();
			var gBuffer2Srv = m_commonData.GBufferExternalResources.GetBuffer2(m_viewportIndex).GetSRV();

			m_stageResources.SetupCommonFloat4Constants(m_roughnessCurve, m_dofCurve, m_maxCoC, m_maxDofDistance);

			context.InputAssembler.InputLayout = null;
			context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));

			context.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
			context.Rasterizer.State = m_stageResources.CwRasterizerState;
			context.Rasterizer.SetViewport(screenViewport);

			context.PixelShader.SetConstantBuffers(0, m_stageResources.CommonFloat4Constants, cBuffer1);
			context.PixelShader.SetShaderResources(0,
				sourceSrv,
				gBuffer0Srv,
				gBuffer2Srv,
				texture3SRV);
			context.PixelShader.SetSamplers(0, m_stageResources.PointClampSampler, m_stageResources.LinearClampSampler);
			context.PixelShader.Set(ps);

			context.OutputMerger.SetTargets(targetRTV);
			context.OutputMerger.BlendState = m_stageResources.ComposerBlendAlphaBlendState;
			context.OutputMerger.BlendFactor = new Color4(0.0f);
			context.OutputMerger.BlendSampleMask = Int32.MaxValue;

			D3D11Tools.DrawAndReportToProfiler(context, 3, 0, m_profilingSession);

			D3D11Tools.Cleanup(context, m_stageResources, CleanupTargets.VsPsTargets);

			m_profilingSession.EndBlock();
		}
	}
}
