/*
 * Builds and owns the GPU resources for a bokeh depth-of-field pass used in reflection blending:
 * per-viewport render textures, immutable constant buffers of sample offsets, and four pixel
 * shaders compiled from one HLSL file. The constructor allocates everything through the shared
 * resource manager's caches and keeps only tokens, so the public getters resolve the actual
 * textures and shaders through those caches on each access. Dispose returns every token and
 * disposes the constant buffers. The allocator class creates an instance only when the view's
 * flags request bokeh blending, and turns any construction exception into a logged failure.
 */
using System;
using System.IO;
using SharpDX.D3DCompiler;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Views;
using GalmeRel;
using Buffer = SharpDX.Direct3D11.Buffer;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
	public class ReflectionBlendBokehExternalResources : Direct3D11ExternalResources
	{
		private readonly ICachedResourceToken m_cocMap_PSToken;
		public PixelShader CoCMap_PS => m_resourceManager.PixelShadersCache[m_cocMap_PSToken];

		private readonly ICachedResourceToken m_depthOfField_PSToken;
		public PixelShader DepthOfField_PS => m_resourceManager.PixelShadersCache[m_depthOfField_PSToken];

		private readonly ICachedResourceToken m_depthOfFieldMin_PSToken;
		public PixelShader DepthOfFieldMin_PS => m_resourceManager.PixelShadersCache[m_depthOfFieldMin_PSToken];

		private readonly ICachedResourceToken m_depthOfFieldFinal_PSToken;
		public PixelShader DepthOfFieldFinal_PS => m_resourceManager.PixelShadersCache[m_depthOfFieldFinal_PSToken];

		public readonly Buffer[,] OffsetConstants;
		/// <summary>
		/// Counts the second dimension of OffsetConstants, which holds one buffer per blur
		/// direction, so this is 4.
		/// </summary>
		public int NumberDrawPasses => OffsetConstants.GetUpperBound(1) + 1;

		private readonly ICachedResourceToken[] m_cocTextureTokens;
		/// <summary>
		/// The index must be below the separated-buffer count computed in the constructor, not
		/// necessarily below the number of viewports.
		/// </summary>
		public RenderTexture2D GetCoCTexture(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_cocTextureTokens[viewportIndex]];

		private readonly ICachedResourceToken[] m_workTexture1Tokens;
		public RenderTexture2D GetWork1Texture(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_workTexture1Tokens[viewportIndex]];

		private readonly ICachedResourceToken[] m_workTexture2Tokens;
		public RenderTexture2D GetWork2Texture(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_workTexture2Tokens[viewportIndex]];

		public ReflectionBlendBokehExternalResources(Direct3D11ResourceManager resourceManager, Rectangle[] viewports, bool isSimultaneousViewportsPass)
			: base(resourceManager, viewports)
		{
			int numberViewports = GetNumberSeparatedBuffers(viewports, isSimultaneousViewportsPass);

			m_cocTextureTokens = new ICachedResourceToken[numberViewports];
			m_workTexture1Tokens = new ICachedResourceToken[numberViewports];
			m_workTexture2Tokens = new ICachedResourceToken[numberViewports];

			for (int i = 0; i < numberViewports; i++)
			{
				//Allocate RenderTextures
				RenderBuffer2DDescription desc = GetCoCDesc(viewports, i, isSimultaneousViewportsPass);
				// Each viewport takes three consecutive indices, one per texture: viewport 1 gets
				// 3 for CoC and 4 and 5 for the work textures, so no two textures of this object
				// share an index.
				m_cocTextureTokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc, (i * 3) + 0, "Bokeh:CoC");

				// The two work textures reuse the HDR render chain's buffer description, so they
				// match that chain's size and format rather than the single-channel CoC layout.
				desc = HdrRenderChainExternalResources.GetBufferDesc(viewports, i, isSimultaneousViewportsPass);
				m_workTexture1Tokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc, (i * 3) + 1, "Bokeh:Work#1");
				m_workTexture2Tokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc, (i * 3) + 2, "Bokeh:Work#2");
			}

			//Create Offset Constant buffers

			float[] directions = new[] { 0.0f, -MathF.PI / 2, 3 * MathF.PI / 4, -MathF.PI / 4 };
			// The NUMBER_SAMPLES shader macro is built from this same value, so the shaders'
			// sample count always matches the number of entries written into each buffer.
			int numberSamples = 8;

			// Each sample takes two floats plus two padding ints, 16 bytes, so 8 samples give 64 +
			// 64 = 128 bytes, exactly what the write loop below produces per buffer.
			int constantsSize = sizeof(float) * 2 * numberSamples + 2 * sizeof(int) * numberSamples;
			// Immutable buffers can only receive data at creation, so the offsets are computed
			// first and passed to the Buffer constructor through the stream.
			BufferDescription bufferDesc = new BufferDescription
			{
				SizeInBytes = constantsSize,
				Usage = ResourceUsage.Immutable,
				BindFlags = BindFlags.ConstantBuffer,
				CpuAccessFlags = CpuAccessFlags.None
			};

			// Indexed as [viewport, direction], so each viewport gets its own offsets for each of
			// the four angles, scaled by that viewport's aspect ratio.
			OffsetConstants = new Buffer[numberViewports, directions.Length];
			using (var stream = new SharpDX.DataStream(constantsSize, true, true))
			{
				for (int i = 0; i < numberViewports; i++)
				{
					for (int j = 0; j < directions.Length; j++)
					{
						// One stream is reused for every buffer; rewinding before writing
						// overwrites the previous buffer's data, which works because each pass
						// writes the full 128 bytes.
						stream.Seek(0, SeekOrigin.Begin);
						foreach (var point in MakeOffsets(directions[j], viewports[i].Width, viewports[i].Height, numberSamples))
						{
							stream.Write(point.X);
							stream.Write(point.Y);
							// Add two integers to ensure proper alignment of float2 array.
							stream.Write(0);
							stream.Write(0);
						}

						// Rewinds again so the Buffer constructor reads the data from the start of
						// the stream.
						stream.Seek(0, SeekOrigin.Begin);
						OffsetConstants[i, j] = new Buffer(resourceManager.Device, stream, bufferDesc) { DebugName = "BokehConstants" };
					}
				}
			}

			var sampleCountDefine = new[] { new ShaderMacro("NUMBER_SAMPLES", numberSamples) };

			m_cocMap_PSToken = m_resourceManager.PixelShadersCache.Allocate("LightingBlend_DOFBokeh.hlsl", "CoCMap_PS", sampleCountDefine);
			m_depthOfField_PSToken = m_resourceManager.PixelShadersCache.Allocate("LightingBlend_DOFBokeh.hlsl", "DepthOfField_PS", sampleCountDefine);
			m_depthOfFieldMin_PSToken = m_resourceManager.PixelShadersCache.Allocate("LightingBlend_DOFBokeh.hlsl", "DepthOfFieldMin_PS", sampleCountDefine);
			m_depthOfFieldFinal_PSToken = m_resourceManager.PixelShadersCache.Allocate("LightingBlend_DOFBokeh.hlsl", "DepthOfFieldFinal_PS", sampleCountDefine);
		}

		private static RenderBuffer2DDescription GetCoCDesc(Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
		{
			RenderBuffer2DDescription desc = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
			// The CoC map needs only a single 8-bit normalized channel; it also gets UAV binding,
			// unlike the work textures.
			desc.ResourceFormat = SharpDX.DXGI.Format.R8_UNorm;
			desc.RtvFormat = SharpDX.DXGI.Format.R8_UNorm;
			desc.SrvFormat = SharpDX.DXGI.Format.R8_UNorm;
			desc.UavFormat = SharpDX.DXGI.Format.R8_UNorm;
			desc.BindFlags = BindFlags.RenderTarget | BindFlags.ShaderResource | BindFlags.UnorderedAccess;
			return desc;
		}

		/// <summary>
		/// Returns numSamples points spread evenly along a line through the origin at the given
		/// angle, with the X component divided by the aspect ratio. Example: angle 0 on a 1920x1080
		/// viewport gives dirMax = (0.5 / 1.777…, 0) = (0.28125, 0), and 8 samples run from
		/// (-0.28125, 0) to (0.28125, 0) in steps of 1/7 of the span. numSamples must be at least
		/// 2, or t divides by zero.
		/// </summary>
		private static Float2[] MakeOffsets(float angle, int viewportWidth, int viewportHeight, int numSamples)
		{
			var result = new Float2[numSamples];

			// This vector points in the direction of maximum DOF blur.
			float aspectRatio = (float)viewportWidth / (float)viewportHeight;
			float length = 0.5f;
			Float2 dirMax = new Float2(length * MathF.Cos(angle), length * MathF.Sin(angle));
			// Dividing X by width/height shortens horizontal offsets on wide viewports, so the
			// sampled span covers a similar pixel distance on both axes.
			dirMax = new Float2(dirMax.X / aspectRatio, dirMax.Y);

			for (int i = 0; i < numSamples; i++)
			{
				// Parameterize from -maxdir to +maxdir.
				float t = i / ((float)numSamples - 1);

				// At i = 0 t is 0 and the result is -dirMax; at i = numSamples - 1 t is 1 and the
				// result is +dirMax.
				result[i] = MathF.Lerp(-dirMax, dirMax, t);
			}

			return result;
		}

		public override void Dispose()
		{
			for (int i = 0; i < m_cocTextureTokens.Length; i++)
			{
				m_resourceManager.RenderTexture2DCache.Free(m_cocTextureTokens[i]);
				m_cocTextureTokens[i] = null;
			}
			// Both work-texture arrays are created with the same length in the constructor, so one
			// loop frees both.
			for (int i = 0; i < m_workTexture1Tokens.Length; i++)
			{
				m_resourceManager.RenderTexture2DCache.Free(m_workTexture1Tokens[i]);
				m_workTexture1Tokens[i] = null;

				m_resourceManager.RenderTexture2DCache.Free(m_workTexture2Tokens[i]);
				m_workTexture2Tokens[i] = null;
			}

			for (int i = 0; i < OffsetConstants.GetLength(0); i++)
			{
				for (int j = 0; j < OffsetConstants.GetLength(1); j++)
				{
					OffsetConstants[i, j].Dispose();
					OffsetConstants[i, j] = null;
				}
			}

			m_resourceManager.PixelShadersCache.Free(m_cocMap_PSToken);
			m_resourceManager.PixelShadersCache.Free(m_depthOfField_PSToken);
			m_resourceManager.PixelShadersCache.Free(m_depthOfFieldMin_PSToken);
			m_resourceManager.PixelShadersCache.Free(m_depthOfFieldFinal_PSToken);
		}
	}

	public class ReflectionBlendBokehExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
	{
		private readonly Direct3D11ResourceManager m_resourceManager;

		public ReflectionBlendBokehExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
		{
			this.m_resourceManager = resourceManager;
		}

		/// <summary>
		/// Returns false with a null result both when the bokeh flag is absent and when
		/// construction throws; only the exception message is logged.
		/// </summary>
		public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
		{
			try
			{
				if (AreResourcesAvailable(info))
				{
					// Parallel viewport mode is passed on as the simultaneous flag, which affects
					// how many separate buffers and what descriptions the constructor computes.
					bool isSimultaneousViewportsPass = (info.ViewportsPassMode == ViewportsPassMode.Parallel);
					externalResources = new ReflectionBlendBokehExternalResources(m_resourceManager, info.Viewports,
						isSimultaneousViewportsPass);
					return true;
				}
			}
			catch (Exception ex)
			{
				Tools.VE2Logger.WriteLine("ReflectionBlendBokehExternalResources creation failed. Error: " + ex.Message);
			}

			externalResources = null;
			return false;
		}

		protected override bool AreResourcesAvailable(IRenderViewInfo info) => ((RenderViewFlags) info.Flags).HasReflectionBlendingBokehFlag();

		protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources) => resources is ReflectionBlendBokehExternalResources;
	}
}
