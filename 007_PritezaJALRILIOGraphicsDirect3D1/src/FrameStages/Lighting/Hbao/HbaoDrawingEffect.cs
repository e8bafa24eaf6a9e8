namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao
{
	using global::SharpDX;
	using global::SharpDX.Direct3D;
	using global::SharpDX.Direct3D11;
	using Profiling;
	using GalmeRel;
	using static Profiling.FrameProfiler;
	using Views;
	using Buffer = global::SharpDX.Direct3D11.Buffer;

	/// <summary>
	/// Defines object that performs calculating lighting.
	/// </summary>
	public class HbaoDrawingEffect : LightingDrawingEffect
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HbaoDrawingEffect"/> class.
		/// </summary>
		/// <param name="stageResources">The lighting stage resources.</param>
		/// <param name="commonData">The common stage data.</param>
		/// <param name="profilingSession">The profiling session.</param>
		/// <param name="cancellationToken">The frame cancellation token.</param>
		/// <param name="viewportIndex">The viewport index.</param>
		/// <param name="level">The lighting level.</param>
		public HbaoDrawingEffect(
			LightingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
			FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken,
			int viewportIndex, LightingLevel level) :
			base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, level)
		{
		}

		/// <summary>
		/// Gets the profile text.
		/// </summary>
		protected override string ProfileText { get { return "HBAO"; } }

		/// <summary>
		/// Performs the drawing.
		/// </summary>
		protected override void PerformDrawing()
		{
			DeviceContext deviceContext = this.m_stageResources.DeviceContext;
			// Both the albedo pass and the AO pass use the full screen-buffer viewport.
			Viewport viewport = GetScreenBufferViewport();

			RenderTexture2D buffer0 = m_commonData.GBufferExternalResources.GetBuffer0(m_viewportIndex);
			// The albedo and global ambient are written into the GI map first, so the AO composite
			// later multiplies into that result.
			this.ProcessAlbedoWithGlobalAmbient(buffer0);
			RenderTexture2D zBuffer = m_commonData.HbaoExternalResources.GetZBuffer(m_viewportIndex);
			RenderTexture2D zBuffer2 = m_commonData.HbaoExternalResources.GetZBuffer2(m_viewportIndex);
			RenderTexture2D intermediateBuffer = m_commonData.HbaoExternalResources.GetIntermediateBuffer(m_viewportIndex);
			RenderTexture2D linearizedDepth;
			ShaderResourceView depthSRV;
			// Without a shared linear depth buffer the HBAO pass linearizes the hardware depth
			// itself; with one, depthSRV stays null, and this null is what makes RenderAO skip
			// linearization.
			if (m_commonData.LinearDepthExternalResources == null)
			{
				linearizedDepth = m_commonData.HbaoExternalResources.GetLinDepthBuffer(m_viewportIndex);
				depthSRV = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetSRV();
			}
			else
			{
				linearizedDepth = m_commonData.LinearDepthExternalResources.GetBuffer(m_viewportIndex);
				depthSRV = null;
			}
			HbaoResources resources = m_commonData.HbaoExternalResources.HbaoResources;
			RenderTargetView aoGiMapRtv = m_commonData.HbaoExternalResources.GetGiMap(m_viewportIndex).GetRTV();
			float cameraAov = m_commonData.HbaoParameters.Value.cameraAOV;
			// The scene scale is fixed here and feeds the radius and blur-depth threshold in
			// UpdateSceneScaleConstants.
			const float sceneScale = 100.0f;

			HbaoRenderTargets renderTargets = new HbaoRenderTargets()
			{
				AOZBuffer = zBuffer,
				AOZBuffer2 = zBuffer2,
				IntermediateAOBuffer = intermediateBuffer,
				LinDepthBuffer = linearizedDepth
			};
			// Only the first projection matrix of the viewport is used; it is inverted in place
			// before being passed down.
			Float4x4 projMatrix = m_commonData.CameraRenderSet[m_viewportIndex].ProjMatrices[0];
			projMatrix.Invert();
			HbaoDrawingEffect.RenderAO(
				deviceContext, viewport,
				cameraAov, ref projMatrix, sceneScale,
				aoGiMapRtv, depthSRV,
				m_stageResources.PerStageConstants, renderTargets, resources,
				m_commonData.HbaoParameters.Value, m_profilingSession);

			D3D11Tools.Cleanup(deviceContext, m_stageResources, CleanupTargets.VsPsTargets);
			// The GI map that now holds the composited AO is published for later lighting passes.
			m_commonData.GiMapSRV = m_commonData.HbaoExternalResources.GetGiMap(m_viewportIndex).GetSRV();
		}

		/// <summary>
		/// Combines albedo and global ambient.
		/// </summary>
		/// <param name="gBufferAlbedo">The G-Bufer albedo.</param>
		private void ProcessAlbedoWithGlobalAmbient(RenderTexture2D gBufferAlbedo)
		{
			this.m_profilingSession.BeginBlock("Process Albedo With Global Ambient", BlockSeverity.Medium, ProfileColor);
			this.m_stageResources.SetupCommonFloat4Constants(this.m_commonData.GlobalAmbient, 0, 0, 0);

			DeviceContext deviceContext = this.m_stageResources.DeviceContext;
			Viewport viewport = GetScreenBufferViewport();

			deviceContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
			deviceContext.InputAssembler.InputLayout = null;
			// No vertex buffer or input layout is bound; the full-screen triangle vertex shader
			// builds its three vertices from the vertex index.
			deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));
			deviceContext.VertexShader.Set(this.m_stageResources.FullScreenTriangleVS);

			deviceContext.Rasterizer.State = this.m_stageResources.CwRasterizerState;
			deviceContext.Rasterizer.SetViewport(viewport);

			deviceContext.PixelShader.SetConstantBuffer(0, this.m_stageResources.CommonFloat4Constants);
			deviceContext.PixelShader.SetShaderResource(0, gBufferAlbedo.GetSRV());
			deviceContext.PixelShader.Set(this.m_commonData.HbaoExternalResources.ComposeAlbedoAndGlobalAmbientPS);

			deviceContext.OutputMerger.DepthStencilState = this.m_stageResources.DepthDisabledState;
			deviceContext.OutputMerger.SetTargets(m_commonData.HbaoExternalResources.GetGiMap(m_viewportIndex).GetRTV());
			deviceContext.OutputMerger.BlendState = this.m_stageResources.BlendState;
			deviceContext.OutputMerger.BlendFactor = default(Color4);
			deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;

			D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, this.m_profilingSession);
			D3D11Tools.Cleanup(deviceContext, this.m_stageResources, CleanupTargets.VsPsTargets);

			this.m_profilingSession.EndBlock();
		}

		#region Direct Render System Port
		/// <summary>
		/// Renders ambient occlusion.
		/// </summary>
		/// <param name="pDeviceContext">The Direct3D device context.</param>
		/// <param name="fullVeiwport">The full viewport.</param>
		/// <param name="fovyRad">The FOV angle in radians.</param>
		/// <param name="projInv">The projection inversed matrix.</param>
		/// <param name="sceneScale">The scene scale.</param>
		/// <param name="pOutputColorRTV">The output output color render target view.</param>
		/// <param name="pNonLinearDepthSRV">A non linear depth shader resource view.</param>
		/// <param name="pPerStageBuffer">The per stage constant buffer.</param>
		/// <param name="renderTargets">The render targets.</param>
		/// <param name="resources">The HBAO resources.</param>
		/// <param name="parameters">The HBAO parameters.</param>
		/// <param name="profilingSession">The profiling session.</param>
		private static void RenderAO(
			DeviceContext pDeviceContext,
			Viewport fullVeiwport,
			float fovyRad,
			ref Float4x4 projInv,
			float sceneScale,
			RenderTargetView pOutputColorRTV,
			ShaderResourceView pNonLinearDepthSRV,
			Buffer pPerStageBuffer,
			HbaoRenderTargets renderTargets,
			HbaoResources resources,
			HbaoParameters parameters,
			FrameProfilingSession profilingSession)
		{
			// The order matters: parameters, camera, resolution and field of view must all be
			// stored before the Update calls that derive values from them, and the buffer upload
			// must come last.
			resources.ConstantBuffer.SetAOParameters(parameters);
			resources.ConstantBuffer.SetCameraParameters(ref projInv, sceneScale);
			resources.ConstantBuffer.SetFullResolution(fullVeiwport.Width, fullVeiwport.Height);
			resources.ConstantBuffer.SetFovy(fovyRad);

			resources.ConstantBuffer.UpdateAOResolutionConstants(parameters.resolutionMode);
			resources.ConstantBuffer.UpdateSceneScaleConstants();
			resources.ConstantBuffer.UpdateSubresource(pDeviceContext);

			SetFullscreenState(pDeviceContext, fullVeiwport, pPerStageBuffer, resources);

			// Intermediate targets are cleared each frame; the linear depth buffer is cleared only
			// when this pass writes it, so a shared buffer is left untouched.
			pDeviceContext.ClearRenderTargetView(renderTargets.IntermediateAOBuffer.GetRTV(), Color4.Black);
			pDeviceContext.ClearRenderTargetView(renderTargets.AOZBuffer.GetRTV(), Color4.Black);
			pDeviceContext.ClearRenderTargetView(renderTargets.AOZBuffer2.GetRTV(), Color4.Black);
			if (pNonLinearDepthSRV != null)
			{
				pDeviceContext.ClearRenderTargetView(renderTargets.LinDepthBuffer.GetRTV(), Color4.Black);
			}

			if (pNonLinearDepthSRV != null)
			{
				profilingSession.BeginBlock("[HBAO] STEP 1: Linearize depth", BlockSeverity.Medium, Util.Brown);
				RenderLinearDepthPS(pDeviceContext, fullVeiwport, pNonLinearDepthSRV, renderTargets, resources, parameters, profilingSession);
				profilingSession.EndBlock();
			}

			profilingSession.BeginBlock("[HBAO] STEP 2: HBAO", BlockSeverity.Medium, Util.Brown);
			RenderHBAOCS(pDeviceContext, resources, parameters, renderTargets, profilingSession);
			profilingSession.EndBlock();

			profilingSession.BeginBlock("[HBAO] STEP 3: Horizontal Blur", BlockSeverity.Medium, Util.Brown);
			RenderBlurXCS(pDeviceContext, fullVeiwport, resources, parameters, renderTargets, profilingSession);
			profilingSession.EndBlock();

			profilingSession.BeginBlock("[HBAO] STEP 4: Vertical Blur", BlockSeverity.Medium, Util.Brown);
			RenderBlurYCS(pDeviceContext, fullVeiwport, resources, renderTargets, profilingSession);
			// The UAVs and SRVs are unbound so that the composite pixel shader can read AOZBuffer2
			// without it still being bound for writing.
			UnbindCSResources(pDeviceContext);
			profilingSession.EndBlock();

			// With no output target the AO result stays in AOZBuffer2 and nothing is composited.
			if (pOutputColorRTV != null)
			{
				profilingSession.BeginBlock("[HBAO] STEP 5: Compositing", BlockSeverity.Medium, Util.Brown);
				RenderCompositePS(pDeviceContext, pOutputColorRTV, fullVeiwport, resources, parameters, renderTargets, profilingSession);
				profilingSession.EndBlock();
			}
		}

		/// <summary>
		/// Calculates the linear depth.
		/// </summary>
		/// <param name="pDeviceContext">The Direct3D device context.</param>
		/// <param name="fullViewport">The full viewport.</param>
		/// <param name="pNonLinearDepthSRV">The non linear depth shader resource view.</param>
		/// <param name="renderTargets">The render targets.</param>
		/// <param name="resources">The HBAO resources.</param>
		/// <param name="options">The HBAO parameters.</param>
		/// <param name="profilingSession">The profiling session.</param>
		private static void RenderLinearDepthPS(
			DeviceContext pDeviceContext,
			Viewport fullViewport,
			ShaderResourceView pNonLinearDepthSRV,
			HbaoRenderTargets renderTargets,
			HbaoResources resources,
			HbaoParameters options,
			FrameProfilingSession profilingSession)
		{
			// Depth is written through a full-screen draw into the linear depth buffer with no
			// depth-stencil view.
			pDeviceContext.OutputMerger.SetTargets((DepthStencilView)null, renderTargets.LinDepthBuffer.GetRTV());
			pDeviceContext.PixelShader.SetConstantBuffer(1, resources.ConstantBuffer.GetCB());
			pDeviceContext.PixelShader.SetShaderResource(0, pNonLinearDepthSRV);

			if (options.resolutionMode == HbaoResolutionModes.FULL_RES_AO)
			{
				pDeviceContext.PixelShader.Set(resources.LinearizeDepthPS);
				D3D11Tools.DrawAndReportToProfiler(pDeviceContext, 3, 0, profilingSession);
			}
			else
			{
				// In half-resolution mode the downsample shader reads the non-linear depth and
				// writes into the bound linear depth buffer.
				pDeviceContext.PixelShader.Set(resources.DownsampleDepthPS);
				pDeviceContext.PixelShader.SetShaderResource(0, pNonLinearDepthSRV);
				pDeviceContext.PixelShader.SetSamplers(0, resources.SamplerState_PointClamp);

				Viewport currentViewport = fullViewport;
				// The viewport is halved so that the draw covers only the half-size AO area.
				currentViewport.Width /= 2;
				currentViewport.Height /= 2;
				pDeviceContext.Rasterizer.SetViewport(currentViewport);
				D3D11Tools.DrawAndReportToProfiler(pDeviceContext, 3, 0, profilingSession);
			}
		}

		/// <summary>
		/// Renders the HBAO compute shaders.
		/// </summary>
		/// <param name="pDeviceContext">The Direct3D device context.</param>
		/// <param name="resources">The HBAO resources.</param>
		/// <param name="options">The HBAO parameters.</param>
		/// <param name="renderTargets">The render targets.</param>
		/// <param name="profilingSession">The profiling session.</param>
		private static void RenderHBAOCS(
			DeviceContext pDeviceContext,
			HbaoResources resources,
			HbaoParameters options,
			HbaoRenderTargets renderTargets,
			FrameProfilingSession profilingSession)
		{
			// Render targets are unbound first so the compute shader can bind textures as UAVs and
			// SRVs without read/write conflicts.
			pDeviceContext.OutputMerger.SetTargets(new RenderTargetView[2]);

			// Each thread group covers 320 pixels along one row.
			const uint BLOCKDIM_X = 320U;
			int width = resources.ConstantBuffer.GetAOWidth();
			int height = resources.ConstantBuffer.GetAOHeight();

			ShaderResourceView linDepthSrv = renderTargets.LinDepthBuffer.GetSRV();
			RenderTexture2D aoZBuffer2 = renderTargets.AOZBuffer2;
			RenderTexture2D intermediateAOBuffer = renderTargets.IntermediateAOBuffer;

			ComputeShader hbaoXCS = resources.GetHbaoXCS(resources.ConstantBuffer.GetHBAOShaderId());
			ComputeShader hbaoYCS = resources.GetHbaoYCS(resources.ConstantBuffer.GetHBAOShaderId());

			pDeviceContext.ComputeShader.Set(hbaoXCS);
			pDeviceContext.ComputeShader.SetConstantBuffer(1, resources.ConstantBuffer.GetCB());
			pDeviceContext.ComputeShader.SetUnorderedAccessView(0, intermediateAOBuffer.GetUAV());
			pDeviceContext.ComputeShader.SetShaderResource(0, linDepthSrv);
			pDeviceContext.ComputeShader.SetSamplers(0, resources.SamplerState_PointClamp);
			// The X pass dispatches one group row per AO row and writes into the intermediate
			// buffer; a 1920-pixel row needs 6 groups.
			D3D11Tools.DispatchAndReportToProfiler(pDeviceContext, (int)iDivUp((uint)width, BLOCKDIM_X), height, 1, profilingSession);

			pDeviceContext.ComputeShader.Set(hbaoYCS);
			pDeviceContext.ComputeShader.SetUnorderedAccessView(0, aoZBuffer2.GetUAV());
			pDeviceContext.ComputeShader.SetShaderResource(1, intermediateAOBuffer.GetSRV());
			// The Y pass swaps axes, so groups run down columns, one per AO column; it reads the
			// intermediate buffer from slot 1 and writes to AOZBuffer2.
			D3D11Tools.DispatchAndReportToProfiler(pDeviceContext, (int)iDivUp((uint)height, BLOCKDIM_X), width, 1, profilingSession);
		}

		/// <summary>
		/// Renders the horizontal blur compute shader.
		/// </summary>
		/// <param name="pDeviceContext">The Direct3D device context.</param>
		/// <param name="fullViewport">The full viewport.</param>
		/// <param name="resources">The HBAO resources.</param>
		/// <param name="options">The HBAO parameters.</param>
		/// <param name="renderTargets">The render targets.</param>
		/// <param name="profilingSession">The profiling session.</param>
		private static void RenderBlurXCS(
			DeviceContext pDeviceContext,
			Viewport fullViewport,
			HbaoResources resources,
			HbaoParameters options,
			HbaoRenderTargets renderTargets,
			FrameProfilingSession profilingSession)
		{
			pDeviceContext.OutputMerger.SetTargets(new RenderTargetView[2]);

			SamplerState[] samplerStates = new SamplerState[2];
			samplerStates[0] = resources.SamplerState_PointClamp;
			samplerStates[1] = resources.SamplerState_LinearClamp;

			ShaderResourceView[] aSRVs = new ShaderResourceView[2];
			aSRVs[0] = renderTargets.AOZBuffer2.GetSRV();
			aSRVs[1] = renderTargets.LinDepthBuffer.GetSRV();

			int BlurShaderId = resources.ConstantBuffer.GetBlurShaderId();

			// In half-resolution mode the horizontal blur also upsamples, which is why it is
			// dispatched at full viewport size.
			ComputeShader blurCS = options.resolutionMode == HbaoResolutionModes.HALF_RES_AO ?
				resources.GetUpsampleAndBlurXCS(BlurShaderId) :
				resources.GetBlurXCS(BlurShaderId);

			pDeviceContext.ComputeShader.Set(blurCS);
			pDeviceContext.ComputeShader.SetConstantBuffers(1, resources.ConstantBuffer.GetCB());
			pDeviceContext.ComputeShader.SetUnorderedAccessView(0, renderTargets.AOZBuffer.GetUAV());
			pDeviceContext.ComputeShader.SetShaderResources(0, aSRVs);
			pDeviceContext.ComputeShader.SetSamplers(0, samplerStates);

			const uint BLOCKDIM_X = 320U;
			// The group count follows the full viewport, not the AO size, because the blur output
			// is full resolution.
			uint numGroupsX = iDivUp((uint)fullViewport.Width, BLOCKDIM_X);
			uint numGroupsY = (uint)fullViewport.Height;

			D3D11Tools.DispatchAndReportToProfiler(pDeviceContext, (int)numGroupsX, (int)numGroupsY, 1, profilingSession);
		}

		/// <summary>
		/// Renders the vertical blur compute shader.
		/// </summary>
		/// <param name="pDeviceContext">The Direct3D device context.</param>
		/// <param name="fullViewport">The full viewport.</param>
		/// <param name="resources">The HBAO resources.</param>
		/// <param name="m_RTs">The render targets.</param>
		/// <param name="profilingSession">The profiling session.</param>
		private static void RenderBlurYCS(
			DeviceContext pDeviceContext,
			Viewport fullViewport,
			HbaoResources resources,
			HbaoRenderTargets m_RTs,
			FrameProfilingSession profilingSession)
		{
			SamplerState[] samplerStates = new SamplerState[2];
			samplerStates[0] = resources.SamplerState_PointClamp;
			samplerStates[1] = resources.SamplerState_LinearClamp;

			ShaderResourceView shaderResourceView = null;
			// Slot 0 is cleared before AOZBuffer2 is bound as a UAV, since the previous pass left
			// it bound as an SRV.
			pDeviceContext.ComputeShader.SetShaderResource(0, shaderResourceView);

			int BlurShaderId = resources.ConstantBuffer.GetBlurShaderId();
			pDeviceContext.ComputeShader.Set(resources.GetBlurYCS(BlurShaderId));
			pDeviceContext.ComputeShader.SetUnorderedAccessView(0, m_RTs.AOZBuffer2.GetUAV());
			pDeviceContext.ComputeShader.SetShaderResource(0, m_RTs.AOZBuffer.GetSRV());
			pDeviceContext.ComputeShader.SetSamplers(0, samplerStates);

			const uint BLOCKDIM_X = 320U;
			// The vertical blur swaps axes: groups cover the height in 320-pixel runs, with one
			// group per column.
			uint numGroupsX = iDivUp((uint)fullViewport.Height, BLOCKDIM_X);
			uint numGroupsY = (uint)fullViewport.Width;

			D3D11Tools.DispatchAndReportToProfiler(pDeviceContext, (int)numGroupsX, (int)numGroupsY, 1, profilingSession);
		}

		/// <summary>
		/// Renders HBAO composite pixel shader.
		/// </summary>
		/// <param name="pDeviceContext">The Direct3D device context.</param>
		/// <param name="pOutputColorRTV">The output color render target view.</param>
		/// <param name="fullViewport">The full viewport.</param>
		/// <param name="resources">The HBAO resources.</param>
		/// <param name="options">The HBAO parameters.</param>
		/// <param name="m_RTs">The render targets.</param>
		/// <param name="profilingSession">The profiling session.</param>
		private static void RenderCompositePS(
			DeviceContext pDeviceContext,
			RenderTargetView pOutputColorRTV,
			Viewport fullViewport,
			HbaoResources resources,
			HbaoParameters options,
			HbaoRenderTargets m_RTs,
			FrameProfilingSession profilingSession)
		{
			pDeviceContext.Rasterizer.SetViewport(fullViewport);
			pDeviceContext.OutputMerger.SetTargets(pOutputColorRTV);

			pDeviceContext.PixelShader.Set(resources.BlurCompositePS);
			pDeviceContext.PixelShader.SetShaderResource(0, m_RTs.AOZBuffer2.GetSRV());
			pDeviceContext.PixelShader.SetSamplers(0, resources.SamplerState_PointClamp);
			// Without blending the blend state stays disabled from SetFullscreenState, so the
			// composite overwrites the output instead of multiplying it.
			if (options.useBlending)
			{
				pDeviceContext.OutputMerger.SetBlendState(resources.BlendState_Multiply);
			}

			D3D11Tools.DrawAndReportToProfiler(pDeviceContext, 3, 0, profilingSession);
		}

		/// <summary>
		/// Unbind HBAO resources from Direct3D device context.
		/// </summary>
		/// <param name="pDeviceContext">The Direct3D device context.</param>
		private static void UnbindCSResources(DeviceContext pDeviceContext)
		{
			pDeviceContext.ComputeShader.SetUnorderedAccessView(0, null);
			ShaderResourceView[] shaderResourceViews = new ShaderResourceView[2];
			pDeviceContext.ComputeShader.SetShaderResources(0, shaderResourceViews);
			pDeviceContext.ComputeShader.Set(null);
		}

		/// <summary>
		/// Setups the fullscreen state.
		/// </summary>
		/// <param name="pDeviceContext">The Direct3D device context.</param>
		/// <param name="m_FullViewport">The full viewport.</param>
		/// <param name="pPerStageBuffer">The per stage constant buffer.</param>
		/// <param name="resources">The HBAO resources.</param>
		private static void SetFullscreenState(
			DeviceContext pDeviceContext,
			Viewport m_FullViewport,
			Buffer pPerStageBuffer,
			HbaoResources resources)
		{
			// Predication is turned off so that no earlier predicate can skip these draws and
			// dispatches.
			pDeviceContext.SetPredication(null, false);

			pDeviceContext.InputAssembler.InputLayout = null;
			pDeviceContext.Rasterizer.State = resources.RasterizerState_Fullscreen_NoScissor;
			pDeviceContext.Rasterizer.SetViewport(m_FullViewport);

			pDeviceContext.VertexShader.Set(resources.FullScreenTriangleVS);
			pDeviceContext.HullShader.Set(null);
			pDeviceContext.DomainShader.Set(null);
			pDeviceContext.GeometryShader.Set(null);
			pDeviceContext.ComputeShader.Set(null);

			pDeviceContext.PixelShader.SetSampler(0, resources.SamplerState_PointClamp);
			pDeviceContext.PixelShader.SetConstantBuffer(1, resources.ConstantBuffer.GetCB());
			pDeviceContext.VertexShader.SetConstantBuffer(0, pPerStageBuffer);

			pDeviceContext.OutputMerger.SetDepthStencilState(resources.DepthStencilState_Disabled);
			pDeviceContext.OutputMerger.SetBlendState(resources.BlendState_Disabled);
		}

		/// <summary>
		/// Divides and rounds up.
		/// </summary>
		/// <param name="a">An dividend value.</param>
		/// <param name="b">An divisor value.</param>
		/// <returns>The rounded up divided value.</returns>
		private static uint iDivUp(uint a, uint b)
		{
			// Rounds up so that a partial last group still covers the remaining pixels; 1000 / 320
			// gives 4. A zero divisor throws.
			if (a % b == 0)
			{
				return a / b;
			}
			else
			{
				return a / b + 1;
			}
		}
		#endregion
	}
}
